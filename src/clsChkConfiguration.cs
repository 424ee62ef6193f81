/*
 * Checks that every part named in a configuration XML exists as an .ipt file under a project
 * folder. chkParts collects the twelve fixed part names through clsConfigGlobals. chkAllIDs then
 * adds the ID of each non-excluded element below the root, and chkIfPartsThere tests each name,
 * writing any missing files to a report. sListParts and sListMissing are rebuilt by every chkParts
 * call and shared by the helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using Inventor;

namespace AlriRen
{
    class clsChkConfiguration
    {
        /// <summary>
        /// Names are kept in the order found, and duplicates are allowed: the fixed part nodes are
        /// not in the exclude list, so the ID walk adds them a second time.
        /// </summary>
        internal List<string> sListParts = null;
        internal List<string> sListMissing = null;
        internal List<string> sListExclude = null;
        /// <summary>
        /// Needs sListParts to exist first, as chkParts arranges; otherwise each add fails inside
        /// the try in chkID and is silently dropped.
        /// </summary>
        internal void chkAllIDs(string sXML)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(sXML);
            sListExclude = new List<string>();
            sListExclude.Add("configurationname");
            sListExclude.Add("namemale");
            sListExclude.Add("namefemale");
            sListExclude.Add("fileformat");
            sListExclude.Add("usermail");
            sListExclude.Add("lang");
            sListExclude.Add("connectortype");
            sListExclude.Add("connectortypemale");
            sListExclude.Add("connectortypefemale");
            sListExclude.Add("malepart");
            sListExclude.Add("femalepart");

            // Selects the root element daten; chkParts has already loaded the same file through
            // /daten paths before calling this, so the root is present.
            XmlNode xNodeDaten = xDoc.SelectSingleNode("daten");

            foreach (XmlNode xNodeChild in xNodeDaten.ChildNodes)
            {
                chkID(xNodeChild);

            }
            xDoc = null;
        }
        private void chkID(XmlNode xNodeAdd)
        {
            // Text nodes and elements without an ID attribute throw in the try below and are
            // passed over, while their children are still walked.
            if (xNodeAdd.NodeType == XmlNodeType.Comment) return;
            // Names are compared lower-cased, so LANG is excluded too; returning here also skips
            // every child of the excluded element.
            if (sListExclude.Contains(xNodeAdd.Name.ToLower())) return;

            try
            {
                string sID = xNodeAdd.Attributes["ID"].Value;
                addToList(sID);
            }
            catch
            {
            }
            try
            {
                foreach (XmlNode xNode in xNodeAdd.ChildNodes)
                    chkID(xNode);
            }
            catch
            {
            }
        }
        internal bool chkParts(Inventor.Application oAp, String sXML, String sPrjPath)
        {
            sListParts = new List<string>();
            sListMissing = new List<string>();
            clsConfigGlobals oCfg = new clsConfigGlobals();
            try
            {
                // Any missing required node throws here, which ends the whole check with false.
                oCfg._getNameAndFormat(sXML);
            }
            catch
            {
                return false;
            }
            addToList(oCfg._sEndPiceMaleStart);
            addToList(oCfg._sEndPiceMaleEnd);
            addToList(oCfg._sEndPiceFemaleStart);
            addToList(oCfg._sEndPiceFemaleEnd);

            addToList(oCfg._sProtectionMaleUp);
            addToList(oCfg._sProtectionMaleDown);
            addToList(oCfg._sProtectionFemaleUp);
            addToList(oCfg._sProtectionFemaleDown);

            addToList(oCfg._sDcoMale);
            addToList(oCfg._sDcoFemale);
            addToList(oCfg._sPfoMale);
            addToList(oCfg._sPfoFemale);

            oCfg = null;

            chkAllIDs(sXML);
            
            chkIfPartsThere(sPrjPath);

            if (sListMissing.Count > 0)
            {
                // The report goes next to the configuration, for example "a.xml" or "a.XML" gives "a.err".
                writeReport(Path.ChangeExtension(sXML, ".err"));
                return false;
            }
           else
            {
                return true;
            }
        }
        private void addToList(string sName)
        {
            if (sName != "0" && sName != "")
                sListParts.Add(sName);
        }
        private void chkIfPartsThere(string sPath)
        {
            for (int i = 0; i < sListParts.Count; i++)
            {
                // sPath is joined without a separator, so it must end in one: C:\prj\ with A12
                // tests C:\prj\A12.ipt.
                if (File.Exists(sPath + sListParts[i] + ".ipt") == false)
                {
                    // Keeps one report line per file, even though a name can appear more than once
                    // in sListParts.
                    if (sListMissing.Contains("MISSING FILE: " + sPath + sListParts[i] + ".ipt") == false)
                        sListMissing.Add("MISSING FILE: " + sPath + sListParts[i] + ".ipt");
                }
            }
        }
        private void writeReport(string sRepName)
        {
            // Overwrites any existing report and writes it in the system's default encoding.
            System.IO.StreamWriter oWrtr = new System.IO.StreamWriter(sRepName, false, System.Text.Encoding.Default);
            for (int i = 0; i < sListMissing.Count; i++)
                oWrtr.WriteLine(sListMissing[i]);
            oWrtr.Close();
            oWrtr = null;
        }


    }


}
