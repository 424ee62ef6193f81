using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AlriRen.Tests
{
	/// <summary>
	/// Temporary part, job, zip and CAD workspace folders with small part files, and the
	/// JalnoToSettings.txt beside AlriRen.exe that names them.
	/// </summary>
	class TestFolders
	{
		internal readonly string sRoot = Path.Combine(Path.GetTempPath(), "JalnoToTest" + Guid.NewGuid().ToString("N"));
		internal string sParts { get { return sRoot + "/parts/"; } }
		internal string sJobs { get { return sRoot + "/jobs/"; } }
		internal string sZips { get { return sRoot + "/zips/"; } }
		internal string sWorkspace { get { return sRoot + "/ws"; } }

		// Both sides, two male carriers with pins on p1, p2 and on p9, which the carrier lacks.
		internal const string sJobXml = @"<daten>
  <configurationname ID='demo' /><fileformat ID='stp' /><namemale ID='m' /><namefemale ID='f' />
  <malepart ID='1' /><femalepart ID='1' /><usermail ID='x@y' />
  <endpiecemalestart ID='END' /><endpiecemaleend ID='END' /><endpiecefemalestart ID='END' /><endpiecefemaleend ID='0' />
  <metalprotectionmaleup ID='PROT' /><metalprotectionmaledown ID='PROT' /><metalprotectionfemaleup ID='0' /><metalprotectionfemaledown ID='PROT' />
  <dcomale ID='DCO' /><dcofemale ID='DCO' /><pfomale ID='PFO' /><pfofemale ID='0' />
  <carriermale ID='CARRIER'><P1 ID='PIN' /><p2 ID='0' /></carriermale>
  <carriermale ID='CARRIER'><p1 ID='PIN' /><p2 ID='PIN' /><p9 ID='PIN' /></carriermale>
  <carrierfemale ID='CARRIER'><p2 ID='PIN' /></carrierfemale>
</daten>";

		internal TestFolders(string sZipSetting = null)
		{
			foreach (string s in new[] { sParts, sJobs, sZips, sWorkspace })
				Directory.CreateDirectory(s);
			File.WriteAllLines(Path.GetDirectoryName(typeof(frmJalnoTo).Assembly.Location) + "/JalnoToSettings.txt",
				new[] { typeof(Inventor.Application).Assembly.Location, sParts, sJobs, sZipSetting ?? sZips, "Ersteller" });
			Environment.SetEnvironmentVariable("INVENTOR_WORKSPACE", sWorkspace);
			// Carrier 40 long, 20 wide; end piece 6 long reaching 4 below the carriers.
			File.WriteAllText(sParts + "CARRIER.ipt", "p1 10 0 8\np2 30 0 8\nedge 40 10 8\nedge2 0 -10 0\n");
			File.WriteAllText(sParts + "PIN.ipt", "tip 2 2 12\n");
			File.WriteAllText(sParts + "END.ipt", "outer 6 8 -4\nlower 0 -8 -4\n");
			File.WriteAllText(sParts + "DCO.ipt", "top 4 4 3\n");
			File.WriteAllText(sParts + "PFO.ipt", "top 4 4 3\n");
			File.WriteAllText(sParts + "PROT.ipt", "cover 20 10 12\n");
		}

		internal TestFolders WithJobFiles(params string[] sNames)
		{
			foreach (string s in sNames)
				File.WriteAllText(sJobs + s, "");
			return this;
		}

		internal static T Field<T>(frmJalnoTo frm, string sName)
		{
			return (T)typeof(frmJalnoTo).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
		}

		/// <summary>Runs the form's messages until bDone holds or the seconds are over.</summary>
		internal static bool PumpUntil(Func<bool> bDone, int iSeconds)
		{
			DateTime dEnd = DateTime.Now.AddSeconds(iSeconds);
			while (!bDone() && DateTime.Now < dEnd)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			return bDone();
		}
	}
}
