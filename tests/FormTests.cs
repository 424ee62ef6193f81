using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using Xunit;

namespace AlriRen.Tests
{
	public class FormTests
	{
		[Fact]
		public void StartQueuesTheJobsOrClosesOnAMissingFolder()
		{
			// The .err beside b.xml keeps b.xml out of the queue, so only a.xml is counted.
			new TestFolders().WithJobFiles("a.xml", "b.xml", "b.err");
			using (var frm = new frmJalnoTo())
			{
				frm.Show();
				Assert.Equal("1", frm.Controls["lblNumJobs"].Text);
				frm.Close();
			}

			// The zip setting now names a folder that does not exist.
			new TestFolders("/nothing/here/");
			int iBoxes = 0;
			// Message boxes are modal and would block the test, so this timer closes each one and
			// counts it.
			using (var oTimer = new Timer { Interval = 200 })
			{
				oTimer.Tick += (s, e) =>
				{
					Form oBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
					if (oBox != null) { iBoxes++; oBox.Close(); }
				};
				oTimer.Start();
				Assert.Equal("The Path \\", new clsQSsettings()._Initialize());
				var frm = new frmJalnoTo();
				frm.Show();
				Assert.True(frm.IsDisposed);
			}
			// The unresolved folder once for each start, then the form's "could not be found".
			Assert.Equal(3, iBoxes);
		}

		[Fact]
		public void QueueFollowsTheJobFolder()
		{
			var oDirs = new TestFolders().WithJobFiles("a.xml", "b.xml", "b.err");
			using (var frm = new frmJalnoTo())
			{
				frm.Show();
				// With the job timer off, no job starts, so changes to the list can only come from
				// the folder itself.
				TestFolders.Field<Timer>(frm, "timerJobs").Enabled = false;
				var sListJobs = TestFolders.Field<List<string>>(frm, "sListJobs");

				File.WriteAllText(oDirs.sJobs + "c.xml", "");
				Assert.True(TestFolders.PumpUntil(() => sListJobs.Contains("c.xml"), 10));
				File.Delete(oDirs.sJobs + "a.xml");
				Assert.True(TestFolders.PumpUntil(() => !sListJobs.Contains("a.xml"), 10));
				File.Delete(oDirs.sJobs + "b.err");
				// Removing b.err lets b.xml in, leaving b.xml and c.xml.
				Assert.True(TestFolders.PumpUntil(() => sListJobs.Contains("b.xml"), 10));
				Assert.Equal(2, sListJobs.Count);
				frm.Close();
			}
		}

		[Fact]
		public void JobBuildsExportsZipsAndArchives()
		{
			var oDirs = new TestFolders();
			File.WriteAllText(oDirs.sJobs + "job.xml", TestFolders.sJobXml);
			// Finished jobs are moved into a subfolder of the job folder named after today's date.
			string sArchived = oDirs.sJobs + DateTime.Now.ToString("yyyy_MM_dd") + "/job.xml";
			using (var frm = new frmJalnoTo())
			{
				frm.Show();
				// A job that fails, here for want of the zip folder, is tried again once it is back.
				Directory.Delete(oDirs.sZips);
				Assert.True(TestFolders.PumpUntil(() => File.Exists(oDirs.sWorkspace + "/f.stp"), 30));
				Directory.CreateDirectory(oDirs.sZips);
				// With the queue empty again the CAD application is quit.
				Assert.True(TestFolders.PumpUntil(() => File.Exists(sArchived)
					&& TestFolders.Field<Inventor.Application>(frm, "_oApp") == null, 30));
				frm.Close();
			}
			Assert.False(File.Exists(oDirs.sJobs + "job.xml"));
			// The exported files are moved out of the workspace into the zip.
			Assert.Empty(Directory.GetFiles(oDirs.sWorkspace));
			using (ZipFile oZip = ZipFile.Read(oDirs.sZips + "demo.zip"))
			{
				Assert.Equal(new[] { "m.stp", "f.stp" }, oZip.Entries.Select(e => e.FileName));
				string[] sMale = new StreamReader(oZip["m.stp"].OpenReader()).ReadToEnd().Trim().Split('\n');
				// Two carriers, a pin on P1 of the first and on p1 and p2 of the second, none on p9.
				Assert.Equal(new[] { "CARRIER", "PIN", "CARRIER", "PIN", "PIN", "END", "END", "DCO", "PROT", "PROT" },
					sMale.Select(s => Path.GetFileNameWithoutExtension(s.Split('\t')[0].Replace('\\', '/'))));
				// The first row reads R00 R01 R02 T0, so the female carrier has X reversed and is
				// moved 20 along X.
				Assert.Contains("CARRIER.ipt\t-1 0 0 20 ", new StreamReader(oZip["f.stp"].OpenReader()).ReadToEnd());
			}
		}

		[Fact]
		public void CheckBoxAndPositionComeBackAtTheNextStart()
		{
			new TestFolders();
			bool bVisible;
			using (var frm = new frmJalnoTo())
			{
				frm.Show();
				var chk = (CheckBox)frm.Controls.Find("chkModelVisible", true)[0];
				bVisible = !chk.Checked;
				chk.Checked = bVisible;
				// The position is checked again at the next start, together with the check box.
				frm.Left = 123;
				frm.Top = 77;
				frm.Close();
			}
			using (var frm = new frmJalnoTo())
			{
				frm.Show();
				Assert.Equal(bVisible, ((CheckBox)frm.Controls.Find("chkModelVisible", true)[0]).Checked);
				Assert.Equal(123, frm.Left);
				Assert.Equal(77, frm.Top);
				frm.Close();
			}
		}
	}
}
