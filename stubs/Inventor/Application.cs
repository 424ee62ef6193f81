// Stand-in for the Inventor CAD application (not the real one): only the types and members that
// src/ calls. There is no window and no renderer. Documents are built in memory; a part file (.ipt)
// is plain text, one named work point a line: "NAME X Y Z".
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Inventor
{
	public enum DocumentTypeEnum { kPartDocumentObject, kAssemblyDocumentObject }

	[ProgId("Inventor.Application")]
	public class Application
	{
		public Application()
		{
			Documents = new Documents(this);
		}

		public bool Ready { get { return true; } }
		public bool Visible { get; set; }
		public bool SilentOperation { get; set; }
		public int Width { get; set; }
		public int Left { get; set; }
		public int Top { get; set; }
		// There is no main window to own the form.
		public int MainFrameHWND { get { return 0; } }
		public View ActiveView { get; } = new View();
		public Documents Documents { get; }
		public Document ActiveDocument { get; internal set; }
		public FileLocations FileLocations { get; } = new FileLocations();
		public TransientGeometry TransientGeometry { get; } = new TransientGeometry();
		public TransientObjects TransientObjects { get; } = new TransientObjects();

		public void Quit()
		{
			Documents.CloseAll(false);
		}
	}

	public class View
	{
		public void Fit() { }
		public void Update() { }
	}

	/// <summary>
	/// Workspace and templates are the folder named by INVENTOR_WORKSPACE, else the temp folder.
	/// </summary>
	public class FileLocations
	{
		public string Workspace { get; } = Environment.GetEnvironmentVariable("INVENTOR_WORKSPACE") ?? Path.GetTempPath();
		public string TemplatesPath { get { return Workspace; } }
	}

	public class TransientObjects
	{
		public ObjectCollection CreateObjectCollection() { return new ObjectCollection(); }
	}

	public class ObjectCollection
	{
		internal readonly List<object> Items = new List<object>();
		public void Add(object Item) { Items.Add(Item); }
	}

	public class Documents
	{
		private readonly Application oApp;
		private readonly List<Document> oOpen = new List<Document>();
		internal Documents(Application oApplication) { oApp = oApplication; }

		/// <summary>The template is not read; the new document becomes the active one.</summary>
		public Document Add(DocumentTypeEnum DocumentType, string TemplateFileName, bool CreateVisible)
		{
			Document oDoc;
			if (DocumentType == DocumentTypeEnum.kAssemblyDocumentObject) oDoc = new AssemblyDocument(oApp);
			else oDoc = new PartDocument(new WorkPoint[0]);
			oOpen.Add(oDoc);
			oApp.ActiveDocument = oDoc;
			return oDoc;
		}

		internal void Close(Document oDoc)
		{
			oOpen.Remove(oDoc);
			oApp.ActiveDocument = oOpen.Count > 0 ? oOpen[oOpen.Count - 1] : null;
		}

		public void CloseAll(bool UnreferencedOnly)
		{
			oOpen.Clear();
			oApp.ActiveDocument = null;
		}
	}
}
