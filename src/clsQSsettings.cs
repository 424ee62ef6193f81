using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Security.AccessControl;

namespace AlriRen
{
    /// <summary>
    /// Reads the tool's path settings from JalnoToSettings.txt next to the executable.
    /// </summary>
    class clsQSsettings
    {
        /// <summary>
        /// Windows API to look up UNC remote name from local mapping (mapped via net use command)
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        private static extern int WNetGetConnection(
           string localName,
            System.Text.StringBuilder remoteName,
            ref int remoteSize);


        string sAppPath = "";
        internal string _sAppPath
        {  get { return sAppPath; } }
             
        string sCadFilePath = "";
        internal string _sCadFilePath
        { get { return sCadFilePath; } }

        string sCAD = "";
        internal string _sCAD
        { get { return sCAD; } }

        string sPathXML = "";
        internal string _sPathXML
        { get { return sPathXML; } }

        string sPathZIP = "";
        internal string _sPathZIP
        { get { return sPathZIP; } }

        string sUserPropName = "";
        internal string _sUserPropName
        { get { return sUserPropName; } }
              

        /// <summary>
        /// Returns an empty string on success, otherwise the start of a message naming the first
        /// path or file that does not exist.
        /// </summary>
        internal string _Initialize()
        {
            sAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            getAppSettings();

            if (chkPath(sPathXML) == false)
                return "The Path " + sPathXML;

            if (chkPath(sPathZIP) == false)
                return "The Path " + sPathZIP;

            if (chkFile(sCAD) == false)
                return "The File " + sCAD;
            return "";

        }

        /// <summary>
        /// The file must list, one per line in this order: the CAD executable, the CAD file folder,
        /// the XML folder, the ZIP folder and the user property name; a missing line leaves null
        /// and the trailing separator check throws.
        /// </summary>
        private void getAppSettings()
        {
            StreamReader sRdr = new StreamReader(_sAppPath + "\\JalnoToSettings.txt");
            sCAD = sRdr.ReadLine();
            sCadFilePath = sRdr.ReadLine();
            sPathXML = sRdr.ReadLine();
            sPathZIP = sRdr.ReadLine();
            sUserPropName = sRdr.ReadLine();
            sRdr.Close();
            // Converted before the separator is appended, because an unresolved path comes back as
            // an empty string and would then become a bare "\".
            sPathXML = ConvertToUNC(sPathXML);
            sPathZIP = ConvertToUNC(sPathZIP);
            if (sCadFilePath.EndsWith("\\")==false)
                sCadFilePath = sCadFilePath + "\\";
            if (sPathXML.EndsWith("\\") == false)
                sPathXML = sPathXML + "\\";
            if (sPathZIP.EndsWith("\\") == false)
                sPathZIP = sPathZIP + "\\";
        }

        private bool chkPath(string sPathName)
        {
            // A bare "\" is a path that did not resolve (see getAppSettings), not the drive root.
            if (sPathName != "\\" && Directory.Exists(sPathName))
                return true;
            return false;
        }

        private bool chkFile(string sFileName)
        {
            if ( File.Exists(sFileName)  )
                return true;
            return false;
        }
        /// <summary>
        /// Returns the network path for a mapped drive, the trimmed input for a local one, and an
        /// empty string if the path is blank, missing or inaccessible.
        /// </summary>
        internal static string ConvertToUNC(string sPath)
        {

            if (sPath.Trim().Length == 0) return "";
            else
            {
                string retVal;
                //TESTE, OB PFAD EXISTIERT
                DirectoryInfo di = new System.IO.DirectoryInfo(sPath);
                try
                {
                    if (di.Exists == true)
                    {
                        // Reading the folder throws when the user has no rights, which lands in the
                        // catch and gives an empty result.
                        di.EnumerateFileSystemInfos().Any();

                        StringBuilder sb = new StringBuilder(500);
                        int size = sb.Capacity;

                        // look up the UNC path from the local path
                        string sDrive = sPath.Substring(0, 2);
                        int error = WNetGetConnection(sDrive, sb, ref size);
                        retVal = sb.ToString();
                        if (retVal.Length > 0)
                        {
                            //then it is a mapped drive
                            string path = retVal + sPath.Substring(2);
                            return path.Trim();
                        }
                        else
                        {
                            //it was already a valid path, ie local path
                            return sPath.Trim();
                        }
                    }

                    MessageBox.Show("Der angegebene Pfad ist nicht existent oder es bestehen keine Zugriffsrechte.", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " - Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    
                }
                catch
                {
                }
                return "";
            }
        }
    }
}
