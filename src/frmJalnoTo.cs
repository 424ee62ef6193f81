/*
 * Watches the configured XML folder for job files, keeps a queue of their names, and on each timer
 * tick runs the first queued job in a single Inventor session. An XML file is held back while a
 * file with the same base name and the ".err" extension exists, and is queued again when that
 * error file is deleted. A job reads its XML into clsConfigGlobals, builds a male and/or female
 * assembly with clsCarrier, derives a part from each, exports that part, zips the exports and then
 * moves the XML into a dated subfolder. Inventor is started on the first job and stopped once the
 * queue is empty and no job runs. All queue changes happen on the form's thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Ionic.Zip;

using Inventor;

namespace AlriRen
{
	public partial class frmJalnoTo : Form
	{
		//für IntPtr yourForm = SetWindowLong(yourForm.Handle, AlriRen.frmJalnoTo.GWL_HWNDPARENT, apprunning.MainFrameHWND);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLong")]
		public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
		/// <summary>
		/// Index passed to SetWindowLong in doJob to make Inventor's main window the owner of this
		/// form, so the form stays above Inventor.
		/// </summary>
		public static readonly int GWL_HWNDPARENT = -8;


		/// <summary>
		/// Null means no Inventor session is held; doJob starts one on demand and timerJobs_Tick
		/// stops it and sets this back to null.
		/// </summary>
		private Inventor.Application _oApp = null;
		/// <summary>
		/// Document that saveFile exports; set to the active document right after each derived part
		/// is created.
		/// </summary>
		private Inventor.Document _oDoc = null;

		/// <summary>
		/// Assembly being built by cfgMale or cfgFemale; each method saves and closes it before
		/// returning.
		/// </summary>
		private AssemblyDocument oAssyDoc = null;

		/// <summary>
		/// A separate instance from Settings.Default, which the checkbox binding in the designer
		/// uses; LoadUserSettings and SaveUserSettings read and write this one.
		/// </summary>
		Properties.Settings mySettings = new Properties.Settings();


		private FileSystemWatcher FSW = null;
		private FileSystemWatcher FSWdel = null;

		/// <summary>
		/// Supplies _sPathXML, _sPathZIP, _sCadFilePath and _sCAD; _sPathXML and _sPathZIP are
		/// joined directly to file names, so they must end with a backslash.
		/// </summary>
		private clsQSsettings myQSsettings = null;
		private clsIVcontrol clsIVcont = null;

		private string sAppPath = "";
		
		/// <summary>
		/// File names without path, relative to _sPathXML; index 0 is always the job being worked
		/// on.
		/// </summary>
		private List<string> sListJobs = null;
		private bool bJobAtWork = false;

		/// <summary>
		/// Inventor workspace with a trailing backslash, set when Inventor is started; the
		/// temporary assemblies are saved here.
		/// </summary>
		private string sProjectPath = "";
		private string sFileNameKonfig = "";
		private string sFormatKonfig = "";
		private string sFileNameMale = "";
		private string sFileNameFemale = "";

		//Ende Male
		private string sEndPiceMaleStart1 = "";
		private string sEndPiceMaleStart2 = "";

		private string sEndPiceMaleEnd1 = "";
		private string sEndPiceMaleEnd2 = "";

		//Ende Female
		private string sEndPiceFemaleStart1 = "";
		private string sEndPiceFemaleStart2 = "";

		private string sEndPiceFemaleEnd1 = "";
		private string sEndPiceFemaleEnd2 = "";

		//Conductor
		private string sBodyMale = "";
		private string sBodyFemale = "";
		private string sWallMale = "";
		private string sWallFemale = "";

		/// <summary>
		/// Set from the XML in doJob and reset only in finishJob.
		/// </summary>
		private bool bHasMale = false;
		private bool bHasFemale = false;
		private bool bHas2ndRow = false;

		private double dRestCarrier = 0;

		private clsConfigGlobals clsCfgGlobals = null;

		public frmJalnoTo()
		{
			InitializeComponent();
		}

		#region Forms-Verhalten
		private void frmJalnoTo_Load(object sender, EventArgs e)
		{
			sAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";

			myQSsettings = new clsQSsettings();
			// An empty result means success; otherwise the returned text names what could not be
			// found and is shown in the message.
			string sLoadResault = myQSsettings._Initialize();
			if (sLoadResault != "")
			{
				MessageBox.Show(sLoadResault + " could not be found" +
								"\n\nPlease check the File 'JalnoToSettings.txt' in the Install-Dir of this Application"
								, "JalnoTo Controller"
								, MessageBoxButtons.OK
								, MessageBoxIcon.Error);
				// Closing from Load leaves the watchers, queue and timer unset, which is why Shown
				// checks IsDisposed.
				Close();
			}
			else
			{
				// Created queues a new XML file; Deleted removes it from the queue.
				FSW = new FileSystemWatcher(myQSsettings._sPathXML.TrimEnd('\\'), "*.xml");
				FSW.Created += FSW_Created;
				FSW.Deleted += FSW_Deleted;

				// Deleting an error file re-queues the XML with the same base name.
				FSWdel = new FileSystemWatcher(myQSsettings._sPathXML.TrimEnd('\\'), "*.err");
				FSWdel.Deleted += FSWdel_Deleted;
				// The events come on the form's thread, the only one that reads and changes sListJobs.
				FSW.SynchronizingObject = this;
				FSWdel.SynchronizingObject = this;

				FSW.EnableRaisingEvents = true;
				FSWdel.EnableRaisingEvents = true;

				// Because the watcher events are marshalled to this thread, none can run before
				// Load returns, so the list exists before any handler uses it.
				sListJobs = new List<string>();
				fillListAtStart();

				clsIVcont = new clsIVcontrol();
			}//END If
		}//Sub

		private void frmJalnoTo_Shown(object sender, EventArgs e)
		{
			// Under Mono, Shown still comes after the Close in a failed Load.
			if (IsDisposed) return;
			LoadUserSettings();
			clsIVcont = new clsIVcontrol();

			lblNumJobs.Text = sListJobs.Count.ToString();
			Refresh();

			// The timer, at 5000 ms, starts only here, after settings are loaded and the count is
			// shown.
			timerJobs.Enabled = true;
		}//Sub

		private void frmJalnoTo_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Settings are saved first; a running Inventor has silent mode switched off and is
			// then quit.
			SaveUserSettings();
			if (_oApp != null)
			{
				_oApp.SilentOperation = false;
				_oApp.Quit();
				_oApp = null;
				clsIVcont = null;
			}//END If
		}//Sub

		private void btnStop_Click(object sender, EventArgs e)
		{
			Close();
		}//Sub
		#endregion

		#region FileSystemWatcher
		private void FSW_Created(object sender, FileSystemEventArgs e)
		{
			System.Diagnostics.Debug.Print("*** neue Datei: " + e.Name);
			// Blocks the UI for one second, then lets pending messages, including other watcher
			// events and timer ticks, run before this handler continues.
			System.Threading.Thread.Sleep(1000);
			System.Windows.Forms.Application.DoEvents();

			// Duplicates are ignored, and a file whose ".err" partner exists is skipped; for
			// example "A12.xml" is not queued while "A12.err" is present.
			if (!sListJobs.Contains(e.Name))
			{
				if (!File.Exists(myQSsettings._sPathXML + Path.ChangeExtension(e.Name, ".err")))
					sListJobs.Add(e.Name);
			}//END If
		}//Sub

		private void FSW_Deleted(object sender, FileSystemEventArgs e)
		{
			try
			{
				// List.Remove returns false for a name that is not queued.
				sListJobs.Remove(e.Name);
			}
			catch { }
		}//Sub

		private void FSWdel_Deleted(object sender, FileSystemEventArgs e)
		{
			System.Diagnostics.Debug.Print("*** err Datei gelöscht: " + e.Name);

			// Replace changes every ".err" in the name, so "job.err" maps to "job.xml"; the XML is
			// queued only if it still exists and is not already queued.
			if (!sListJobs.Contains(e.Name.Replace(".err", ".xml")))
			{
				if (File.Exists(myQSsettings._sPathXML + e.Name.Replace(".err", ".xml")))
					sListJobs.Add(e.Name.Replace(".err", ".xml"));
			}//END If
		}//Sub

		private void fillListAtStart()
		{
			DirectoryInfo di = new DirectoryInfo(myQSsettings._sPathXML);
			FileInfo[] files = di.GetFiles("*.xml");
			// Same filter as FSW_Created, without the delay; the queue order follows the order
			// GetFiles returns.
			for (int i = 0; i <= files.Length - 1; i += 1)
			{
				System.Diagnostics.Debug.Print(files[i].Name);

				if (!sListJobs.Contains(files[i].Name))
				{
					if (!File.Exists(myQSsettings._sPathXML + Path.ChangeExtension(files[i].Name, ".err")))
						sListJobs.Add(files[i].Name);
				}//END If
			}//Next
		}//Sub
		#endregion
		
		private void timerJobs_Tick(object sender, EventArgs e)
		{
			lblNumJobs.Text = sListJobs.Count.ToString();
			Refresh();

			// Only one job runs at a time; bJobAtWork is cleared by finishJob, by the early
			// return when the part check fails or by a failed job below.
			if ((sListJobs.Count > 0) && (!bJobAtWork))
			{
				try
				{
					lblJobsAtWork.Text = sListJobs[0];
					lblStatus.Text = "Job in Arbeit...";
					Refresh();
					bJobAtWork = true;
					doJob(sListJobs[0]);
				}
				catch
				{
					// Any exception from doJob rebuilds the queue from the folder, so the failed
					// XML is queued again if it is still there and has no ".err" partner.
					sListJobs.Clear();
					fillListAtStart();
					bJobAtWork = false;
				}//try
			}//END If

			if ((sListJobs.Count == 0) && (!bJobAtWork))
			{
				// RecreateHandle gives the form a new native window, so the ownership set on the
				// old handle through SetWindowLong no longer applies.
				if (_oApp != null)
				{
					try
					{
						clsIVcont.stopInventor();
						_oApp = null;
					}
					catch { }

					RecreateHandle();
				}//END If
			}//END If
		}//Sub


		private void doJob(string sXMLname)
		{
			// Hidden while a job runs; each return path shown here makes it visible again.
			btnStop.Visible = false;

			clsChkConfiguration clsChkConfig;

			if (_oApp == null)
			{
				lblStatus.Text = "Inventor startet...";
				Refresh();
				int iWidth;

				if (!clsIVcont.getInvenorApp(myQSsettings._sCAD))
				{
					MessageBox.Show("Inventor Start failed - restart JalnoTo Controller"
					, "Error"
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error);
					btnStop.Visible = true;
					return;
				}//END If

				_oApp = clsIVcont._oIVapp;

				// The width is read before the form's window is reparented and written back after
				// Inventor is moved to the form's Left and Top.
				iWidth = _oApp.Width;
				SetWindowLong(this.Handle, GWL_HWNDPARENT, _oApp.MainFrameHWND);
				_oApp.Left = this.Left;
				_oApp.Top = this.Top;
				_oApp.Width = iWidth;
				sProjectPath = _oApp.FileLocations.Workspace + @"\";
				try
				{
					_oApp.ActiveView.Fit();
					_oApp.ActiveView.Update();
				}
				catch { }
			}//END If

			clsChkConfig = new clsChkConfiguration();
			// On a failed check the first queued job is dropped without being moved or zipped.
			if (!clsChkConfig.chkParts(_oApp, myQSsettings._sPathXML + sXMLname, myQSsettings._sCadFilePath))
			{
				//Problem passiert
				sListJobs.Remove(sListJobs[0]);
				bJobAtWork = false;

				btnStop.Visible = true;
				return;
			}//END If


			lblStatus.Text = "auf Job warten...";
			Refresh();

			//neues Handling so koennen wir spaeter an weitere Variable einfach kommen
			clsCfgGlobals = new clsConfigGlobals();
			// Reads the job XML into clsCfgGlobals; its fields drive both the male and the female
			// part below.
			clsCfgGlobals._getNameAndFormat(myQSsettings._sPathXML + sXMLname, true);

			sFileNameKonfig = clsCfgGlobals._sFileNameKonfig;
			sFormatKonfig = clsCfgGlobals._sFormatKonfig;
			sFileNameMale = clsCfgGlobals._sFileNameMale;
			sFileNameFemale = clsCfgGlobals._sFileNameFemale;

			if (clsCfgGlobals._sValMale == "1") bHasMale = true;
			if (clsCfgGlobals._sValFemale == "1") bHasFemale = true;
			dRestCarrier = clsCfgGlobals._dRest;

			// Keeps Inventor from showing dialogs while the parts are built and exported; switched
			// back off after the female part.
			_oApp.SilentOperation = true;

			lblNumJobs.Text = sListJobs.Count.ToString();
			lblStatus.Text = "Job in Arbeit...";
			Refresh();

			if (bHasMale)
			{
				// Each side runs in the same order: build and save the assembly, derive a part
				// from it, export the part from _oDoc as workspace plus name plus sFormatKonfig,
				// close every document without saving, then delete the temporary assembly.
				cfgMale(myQSsettings._sPathXML + sXMLname);
				createDerivedPart(sProjectPath + clsCfgGlobals._sFileNameMale + ".iam", sFileNameMale);
				try
				{
					_oApp.ActiveView.Fit();
					_oApp.ActiveView.Update();
				}
				catch { }

				_oDoc = _oApp.ActiveDocument;

				saveFile(_oApp.FileLocations.Workspace + @"\" + sFileNameMale, sFormatKonfig);
				_oApp.Documents.CloseAll(false);
				File.Delete(_oApp.FileLocations.Workspace + @"\" + sFileNameMale + ".iam");

			}//END If


			lblNumJobs.Text = sListJobs.Count.ToString();
			Refresh();

			if (bHasFemale)
			{
				cfgFemale(myQSsettings._sPathXML + sXMLname);
				createDerivedPart(sProjectPath + clsCfgGlobals._sFileNameFemale + ".iam", sFileNameFemale);
				try
				{
					_oApp.ActiveView.Fit();
					_oApp.ActiveView.Update();
				}
				catch { }

				_oDoc = _oApp.ActiveDocument;

				saveFile(_oApp.FileLocations.Workspace + @"\" + sFileNameFemale, sFormatKonfig);
				_oApp.Documents.CloseAll(false);
				File.Delete(_oApp.FileLocations.Workspace + @"\" + sFileNameFemale + ".iam");

			}//END If

			_oApp.SilentOperation = false;

			lblNumJobs.Text = sListJobs.Count.ToString();
			Refresh();


			//ZIP
			using (var zip = new ZipFile())
			{
				if (bHasMale)
					zip.AddFile(_oApp.FileLocations.Workspace + @"\" + sFileNameMale + sFormatKonfig, "");

				if (bHasFemale)
					zip.AddFile(_oApp.FileLocations.Workspace + @"\" + sFileNameFemale + sFormatKonfig, "");

				// Entries go to the archive root because of the empty directory argument; the
				// archive is named after sFileNameKonfig.
				zip.Save(myQSsettings._sPathZIP + sFileNameKonfig + ".zip");
			}

			// The exported files are deleted only after the archive has been saved.
			if (bHasMale)
				File.Delete(_oApp.FileLocations.Workspace + @"\" + sFileNameMale + sFormatKonfig);

			if (bHasFemale)
				File.Delete(_oApp.FileLocations.Workspace + @"\" + sFileNameFemale + sFormatKonfig);


			finishJob();

			lblNumJobs.Text = sListJobs.Count.ToString();
			Refresh();

			btnStop.Visible = true;
		}//Sub

		private void cfgMale(string sXMLname)
		{
			oAssyDoc = (AssemblyDocument)_oApp.Documents.Add(
				Inventor.DocumentTypeEnum.kAssemblyDocumentObject,
				_oApp.FileLocations.TemplatesPath + @"\ECS.iam",
				this.chkModelVisible.Checked);
			// Saving under this name puts the assembly where createDerivedPart later looks for it
			// through sProjectPath.
			oAssyDoc.FullFileName = sProjectPath + clsCfgGlobals._sFileNameMale + ".iam";

			clsCarrier clsCar = new clsCarrier();
			clsCar._AddCarrierAndPins(_oApp, oAssyDoc.ComponentDefinition, clsCfgGlobals.cListCarrierMale, myQSsettings._sCadFilePath);
			try
			{
				_oApp.ActiveView.Fit();
				_oApp.ActiveView.Update();
			}
			catch { }
			
			clsCar._addEndPieces(_oApp
									, oAssyDoc.ComponentDefinition
									, myQSsettings._sCadFilePath
									, clsCfgGlobals._sEndPiceMaleStart
									, clsCfgGlobals._sEndPiceMaleEnd
									, clsCfgGlobals._sDcoMale);
			clsCar._addMetalProtection(_oApp
									, oAssyDoc.ComponentDefinition
									, myQSsettings._sCadFilePath
									, clsCfgGlobals._sProtectionMaleUp
									, clsCfgGlobals._sProtectionMaleDown);

			try
			{
				_oApp.ActiveView.Fit();
				_oApp.ActiveView.Update();
			}
			catch { }

			oAssyDoc.Save();
			oAssyDoc.Close(true);
		}//Sub

		private void cfgFemale(string sXMLname)
		{
			oAssyDoc = (AssemblyDocument)_oApp.Documents.Add(
				Inventor.DocumentTypeEnum.kAssemblyDocumentObject,
				_oApp.FileLocations.TemplatesPath + @"\ECS.iam",
				this.chkModelVisible.Checked);
			oAssyDoc.FullFileName = sProjectPath + clsCfgGlobals._sFileNameFemale + ".iam";
			clsCarrier clsCar = new clsCarrier();
			clsCar._AddCarrierAndPins(_oApp, oAssyDoc.ComponentDefinition, clsCfgGlobals.cListCarrierFemale, myQSsettings._sCadFilePath);
			try
			{
				_oApp.ActiveView.Fit();
				_oApp.ActiveView.Update();
			}
			catch { }
			
			clsCar._addEndPieces(_oApp
									, oAssyDoc.ComponentDefinition
									, myQSsettings._sCadFilePath
									, clsCfgGlobals._sEndPiceFemaleStart
									, clsCfgGlobals._sEndPiceFemaleEnd
									, clsCfgGlobals._sDcoFemale);

			try
			{
				_oApp.ActiveView.Fit();
				_oApp.ActiveView.Update();
			}
			catch { }
			
			clsCar._addMetalProtection(_oApp
									, oAssyDoc.ComponentDefinition
									, myQSsettings._sCadFilePath
									, clsCfgGlobals._sProtectionFemaleUp
									, clsCfgGlobals._sProtectionFemaleDown);

			// Only the female assembly gets _rotate_Y_180, after its protection parts are added
			// and before it is saved.
			clsCar._rotate_Y_180(oAssyDoc);

			oAssyDoc.Save();
			oAssyDoc.Close(true);
		}//Sub

		private void createDerivedPart(string sNameAssy, string sNameDer)
		{
			// The part document is always created visible, while the assemblies follow the
			// checkbox.
			PartDocument oPartDoc = (PartDocument)_oApp.Documents.Add(DocumentTypeEnum.kPartDocumentObject,
				_oApp.FileLocations.TemplatesPath + @"\ECS.ipt", true);
			try
			{
				_oApp.ActiveView.Fit();
				_oApp.ActiveView.Update();
			}
			catch { }

			DerivedAssemblyDefinition objDerDef = oPartDoc.ComponentDefinition.ReferenceComponents.DerivedAssemblyComponents.CreateDefinition(sNameAssy);

			objDerDef.InclusionOption = Inventor.DerivedComponentOptionEnum.kDerivedIncludeAll;
			objDerDef.KeepSeams = false;

			DerivedAssemblyComponent objDerComp = oPartDoc.ComponentDefinition.ReferenceComponents.DerivedAssemblyComponents.Add(objDerDef);

			// Severe the link from the source assembly.
			objDerComp.BreakLinkToFile();
		}//Sub

		private void saveFile(string sPathAndFileName, string sFormat)
		{
			clsSaveAs clsSAs = new clsSaveAs();
			clsSAs.doSaveCopyAs(_oDoc, sPathAndFileName, sFormat);
			clsSAs = null;
		} //Sub

		private void finishJob()
		{
			DateTime dDat = DateTime.Now;

			// The "{0,0:00}" format pads to two digits, so month 3 and day 7 give a folder like
			// "<year>_03_07\" under _sPathXML.
			string sDir = myQSsettings._sPathXML +
				dDat.Year.ToString() + "_" +
				string.Format("{0,0:00}", dDat.Month) + "_" +
				string.Format("{0,0:00}", dDat.Day) + @"\";

			if (!System.IO.Directory.Exists(sDir)) System.IO.Directory.CreateDirectory(sDir);

			// File.Move throws if the target exists, so an older copy of the same job name is
			// deleted first.
			if (File.Exists(sDir + sListJobs[0])) File.Delete(sDir + sListJobs[0]);

			File.Move(myQSsettings._sPathXML + sListJobs[0], sDir + sListJobs[0]);

			if (sListJobs.Count > 0)
			{
				lblJobsAtWork.Text = sListJobs[0];
				lblStatus.Text = "Job erledigt";
			}
			else
			{
				lblJobsAtWork.Text = "-";
				lblStatus.Text = "auf Job warten...";
			}//END If

			Refresh();

			// Clears the per-job state so the next job starts with no male or female part
			// selected.
			sFileNameKonfig = "";
			sFormatKonfig = "";
			sFileNameMale = "";
			sFileNameFemale = "";

			bHasMale = false;
			bHasFemale = false;

			// Clearing this lets the next timer tick start another job.
			bJobAtWork = false;
		}//Sub


		private void LoadUserSettings()
		{
			// Called from Shown, so the saved position overrides the location set by the designer.
			chkModelVisible.Checked = mySettings.chkModelVisible;
			this.Top = mySettings.Top;
			this.Left = mySettings.Left;
		}//Sub

		private void SaveUserSettings()
		{
			mySettings.chkModelVisible = chkModelVisible.Checked;
			mySettings.Top = this.Top;
			mySettings.Left = this.Left;
			mySettings.Save();
		}//Sub
	}//Class
}//NameSpace
