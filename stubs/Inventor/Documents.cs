// Stand-in for the Inventor CAD application's documents (not the real one): only the members that
// src/ calls. A part file (.ipt) is plain text, one named work point a line: "NAME X Y Z"; its
// extent is the box around its work points and its origin. An assembly or an export is saved as
// text, one line per placed part: the part file, a tab, then the 3x4 transformation by rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Inventor
{
	public enum DerivedComponentOptionEnum { kDerivedIncludeAll }

	public abstract class Document
	{
		internal abstract IEnumerable<string> OccurrenceLines();

		public void SaveAs(string FileName, bool SaveCopyAs)
		{
			File.WriteAllLines(FileName, OccurrenceLines());
		}
	}

	public class AssemblyDocument : Document
	{
		internal AssemblyDocument(Application oApp)
		{
			Parent = oApp;
			ComponentDefinition = new AssemblyComponentDefinition(this);
		}

		public Application Parent { get; }
		public string FullFileName { get; set; }
		public AssemblyComponentDefinition ComponentDefinition { get; }

		internal override IEnumerable<string> OccurrenceLines()
		{
			return ComponentDefinition.Occurrences.Select(oOcc => oOcc.sFileName + "\t" + oOcc.oTrans);
		}

		public void Save() { SaveAs(FullFileName, false); }
		public void Close(bool SkipSave) { Parent.Documents.Close(this); }
	}

	public class PartDocument : Document
	{
		internal readonly List<string> sDerivedLines = new List<string>();

		internal PartDocument(IEnumerable<WorkPoint> oPoints)
		{
			ComponentDefinition = new PartComponentDefinition(this, oPoints);
		}

		/// <summary>Reads a part file; throws when it is missing.</summary>
		internal static PartDocument Open(string sFile)
		{
			var oPoints = new List<WorkPoint>();
			foreach (string sLine in File.ReadAllLines(sFile))
			{
				string[] s = sLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (s.Length == 4)
					oPoints.Add(new WorkPoint(s[0], new Point(double.Parse(s[1], CultureInfo.InvariantCulture),
						double.Parse(s[2], CultureInfo.InvariantCulture), double.Parse(s[3], CultureInfo.InvariantCulture))));
			}
			return new PartDocument(oPoints);
		}

		public PartComponentDefinition ComponentDefinition { get; }

		internal override IEnumerable<string> OccurrenceLines() { return sDerivedLines; }
	}

	public class PartComponentDefinition
	{
		internal PartComponentDefinition(PartDocument oDoc, IEnumerable<WorkPoint> oPoints)
		{
			Document = oDoc;
			WorkPoints = new WorkPoints(oPoints);
			ReferenceComponents = new ReferenceComponents(oDoc);
			Extent = Box.Around(oPoints.Select(oWP => oWP.Point).Concat(new[] { new Point(0, 0, 0) }));
		}

		internal Box Extent { get; }
		public PartDocument Document { get; }
		public WorkPoints WorkPoints { get; }
		public ReferenceComponents ReferenceComponents { get; }
	}

	public class AssemblyComponentDefinition
	{
		internal AssemblyComponentDefinition(AssemblyDocument oDoc)
		{
			Parent = oDoc;
			WorkPoints = new WorkPoints(new[] { new WorkPoint("Center Point", new Point(0, 0, 0)) });
		}

		public AssemblyDocument Parent { get; }
		public Application Application { get { return Parent.Parent; } }
		public ComponentOccurrences Occurrences { get; } = new ComponentOccurrences();
		public WorkPoints WorkPoints { get; }
		public WorkAxes WorkAxes { get; } = new WorkAxes();

		/// <summary>The box around all occurrences; throws while there is none.</summary>
		public Box RangeBox
		{
			get { return Box.Around(Occurrences.SelectMany(oOcc => new[] { oOcc.RangeBox.MinPoint, oOcc.RangeBox.MaxPoint })); }
		}

		/// <summary>Gives each occurrence the matrix at the same place in the second collection.</summary>
		public void TransformOccurrences(ObjectCollection Occurrences, ObjectCollection Transformations, bool IgnoreConstraints)
		{
			for (int i = 0; i < Occurrences.Items.Count; i++)
				((ComponentOccurrence)Occurrences.Items[i]).oTrans = ((Matrix)Transformations.Items[i]).Copy();
		}
	}

	public class ComponentOccurrences : IEnumerable<ComponentOccurrence>
	{
		private readonly List<ComponentOccurrence> oList = new List<ComponentOccurrence>();

		/// <summary>Reads the part file; throws when it is missing.</summary>
		public ComponentOccurrence Add(string FullDocumentName, Matrix Position)
		{
			var oOcc = new ComponentOccurrence(FullDocumentName, PartDocument.Open(FullDocumentName).ComponentDefinition, Position.Copy());
			oList.Add(oOcc);
			return oOcc;
		}

		public IEnumerator<ComponentOccurrence> GetEnumerator() { return oList.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ComponentOccurrence
	{
		internal readonly string sFileName;
		internal Matrix oTrans;

		internal ComponentOccurrence(string sFile, PartComponentDefinition oDef, Matrix oMatrix)
		{
			sFileName = sFile;
			Definition = oDef;
			oTrans = oMatrix;
		}

		public bool Grounded { get; set; }
		public PartComponentDefinition Definition { get; }
		public Matrix Transformation { get { return oTrans.Copy(); } }

		/// <summary>The part's extent under the occurrence's transformation.</summary>
		public Box RangeBox
		{
			get
			{
				Box oExt = Definition.Extent;
				var oCorners = from dX in new[] { oExt.MinPoint.X, oExt.MaxPoint.X }
							   from dY in new[] { oExt.MinPoint.Y, oExt.MaxPoint.Y }
							   from dZ in new[] { oExt.MinPoint.Z, oExt.MaxPoint.Z }
							   select oTrans.Apply(new Point(dX, dY, dZ));
				return Box.Around(oCorners);
			}
		}

		/// <summary>Gives a work point of the part in assembly space.</summary>
		public void CreateGeometryProxy(object Geometry, out object Result)
		{
			Result = new WorkPointProxy(oTrans.Apply(((WorkPoint)Geometry).Point));
		}
	}

	public class WorkPoint
	{
		internal WorkPoint(string sWPName, Point oPoint) { Name = sWPName; Point = oPoint; }
		internal string Name { get; }
		public Point Point { get; }
	}

	public class WorkPointProxy
	{
		internal WorkPointProxy(Point oPoint) { Point = oPoint; }
		public Point Point { get; }
	}

	public class WorkPoints
	{
		private readonly List<WorkPoint> oList;
		internal WorkPoints(IEnumerable<WorkPoint> oPoints) { oList = oPoints.ToList(); }

		public WorkPoint this[int Index] { get { return oList[Index - 1]; } }

		/// <summary>Throws for a name the part lacks.</summary>
		public WorkPoint this[string Name]
		{
			get
			{
				WorkPoint oWP = oList.Find(o => o.Name == Name);
				if (oWP == null) throw new ArgumentException("No work point " + Name);
				return oWP;
			}
		}
	}

	public class WorkAxis
	{
		internal WorkAxis(double dX, double dY, double dZ) { Line = new Line(new UnitVector(dX, dY, dZ)); }
		public Line Line { get; }
	}

	/// <summary>The origin axes X, Y and Z, counted from 1.</summary>
	public class WorkAxes
	{
		private readonly WorkAxis[] oAxes = { new WorkAxis(1, 0, 0), new WorkAxis(0, 1, 0), new WorkAxis(0, 0, 1) };
		public WorkAxis this[int Index] { get { return oAxes[Index - 1]; } }
	}

	public class ReferenceComponents
	{
		internal ReferenceComponents(PartDocument oDoc) { DerivedAssemblyComponents = new DerivedAssemblyComponents(oDoc); }
		public DerivedAssemblyComponents DerivedAssemblyComponents { get; }
	}

	public class DerivedAssemblyComponents
	{
		private readonly PartDocument oPart;
		internal DerivedAssemblyComponents(PartDocument oDoc) { oPart = oDoc; }

		/// <summary>Reads the saved assembly; throws when it is missing.</summary>
		public DerivedAssemblyDefinition CreateDefinition(string FullDocumentName)
		{
			return new DerivedAssemblyDefinition(File.ReadAllLines(FullDocumentName));
		}

		/// <summary>Brings the assembly's occurrences into the part.</summary>
		public DerivedAssemblyComponent Add(DerivedAssemblyDefinition Definition)
		{
			oPart.sDerivedLines.AddRange(Definition.sLines);
			return new DerivedAssemblyComponent();
		}
	}

	public class DerivedAssemblyDefinition
	{
		internal readonly string[] sLines;
		internal DerivedAssemblyDefinition(string[] sFileLines) { sLines = sFileLines; }

		public DerivedComponentOptionEnum InclusionOption { get; set; }
		public bool KeepSeams { get; set; }
	}

	public class DerivedAssemblyComponent
	{
		internal DerivedAssemblyComponent() { }

		/// <summary>Nothing to cut: Add already copied the occurrences into the part.</summary>
		public void BreakLinkToFile() { }
	}
}
