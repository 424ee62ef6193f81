using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace AlriRen.Tests
{
	public class PartTests
	{
		[Fact]
		public void PartCheckReportsEachMissingPartOnce()
		{
			var oDirs = new TestFolders();
			string sXml = oDirs.sJobs + "bad.xml";
			File.WriteAllText(sXml, TestFolders.sJobXml.Replace("'DCO'", "'NODCO'").Replace("<p9 ID='PIN' />", "<p9 ID='NOPIN' />"));
			Assert.False(new clsChkConfiguration().chkParts(null, sXml, oDirs.sParts));
			// NODCO stands in two slots; the header elements, usermail among them, are no parts.
			Assert.Equal(new[] { "MISSING FILE: " + oDirs.sParts + "NODCO.ipt", "MISSING FILE: " + oDirs.sParts + "NOPIN.ipt" },
				File.ReadAllLines(oDirs.sJobs + "bad.err"));
			// An upper-case extension gets its report beside it and keeps the configuration.
			File.Copy(sXml, oDirs.sJobs + "UP.XML");
			Assert.False(new clsChkConfiguration().chkParts(null, oDirs.sJobs + "UP.XML", oDirs.sParts));
			Assert.Equal(File.ReadAllText(sXml), File.ReadAllText(oDirs.sJobs + "UP.XML"));
			Assert.True(File.Exists(oDirs.sJobs + "UP.err"));

			File.WriteAllText(sXml, TestFolders.sJobXml);
			Assert.True(new clsChkConfiguration().chkParts(null, sXml, oDirs.sParts));
			// A configuration without a fileformat cannot be read: it fails without a report.
			File.WriteAllText(oDirs.sJobs + "unread.xml", TestFolders.sJobXml.Replace("<fileformat ID='stp' />", ""));
			Assert.False(new clsChkConfiguration().chkParts(null, oDirs.sJobs + "unread.xml", oDirs.sParts));
			Assert.False(File.Exists(oDirs.sJobs + "unread.err"));
		}

		[Fact]
		public void CarriersGoSideBySideWithPinsOnTheirPointsAndAreRecentred()
		{
			var oDirs = new TestFolders();
			var oApp = new Inventor.Application();
			Inventor.AssemblyDocument oAssy = NewAssembly(oApp);
			new clsCarrier()._AddCarrierAndPins(oApp, oAssy.ComponentDefinition,
				new List<clsCarrier> { Carrier("<c ID='CARRIER'><p2 ID='PIN' /><p9 ID='PIN' /></c>"), Carrier("<c ID='CARRIER' />") }, oDirs.sParts);
			// A carrier from 0 to 40 with a pin at 30, none at p9, the next from 40; the whole,
			// 0 to 80 by -10 to 10, is moved by -40 on X.
			Assert.Equal(new[] { "-40 -10 0 0 10 8", "-10 0 8 -8 2 20", "0 -10 0 40 10 8" }, Boxes(oAssy));
		}

		[Fact]
		public void EndPiecesDcoAndProtectionAreSetAndTheFemaleSideTurned()
		{
			var oDirs = new TestFolders();
			var oApp = new Inventor.Application();
			Inventor.AssemblyDocument oAssy = NewAssembly(oApp);
			var oCar = new clsCarrier();
			oCar._AddCarrierAndPins(oApp, oAssy.ComponentDefinition, new List<clsCarrier> { Carrier("<c ID='CARRIER' />") }, oDirs.sParts);
			oCar._addEndPieces(oApp, oAssy.ComponentDefinition, oDirs.sParts, "END", "END", "DCO");
			oCar._addMetalProtection(oApp, oAssy.ComponentDefinition, oDirs.sParts, "PROT", "PROT");
			// The start piece turned half a turn at -20, the end piece at 20, the DCO at their lowest
			// Z, the lower protection turned half a turn.
			Assert.Equal(new[] { "-20 -10 0 20 10 8", "-26 -8 -4 -20 8 0", "20 -8 -4 26 8 0", "0 0 -4 4 4 -1",
				"0 0 0 20 10 12", "-20 -10 0 0 0 12" }, Boxes(oAssy));

			oCar._rotate_Y_180(oAssy);
			Assert.Equal("-20 -10 -8 20 10 0", Boxes(oAssy)[0]);
			Assert.Equal("-4 0 1 0 4 4", Boxes(oAssy)[3]);
		}

		private static Inventor.AssemblyDocument NewAssembly(Inventor.Application oApp)
		{
			return (Inventor.AssemblyDocument)oApp.Documents.Add(Inventor.DocumentTypeEnum.kAssemblyDocumentObject, "", true);
		}

		private static clsCarrier Carrier(string sXml)
		{
			var xDoc = new XmlDocument();
			xDoc.LoadXml(sXml);
			var oCar = new clsCarrier();
			oCar._createCarrier(xDoc.DocumentElement);
			return oCar;
		}

		/// <summary>Each occurrence's range box as "minX minY minZ maxX maxY maxZ".</summary>
		private static string[] Boxes(Inventor.AssemblyDocument oAssy)
		{
			return oAssy.ComponentDefinition.Occurrences.Select(o => string.Join(" ",
				new[] { o.RangeBox.MinPoint, o.RangeBox.MaxPoint }.SelectMany(p => new[] { p.X, p.Y, p.Z })
				.Select(d => (System.Math.Round(d) + 0.0).ToString()))).ToArray();
		}
	}
}
