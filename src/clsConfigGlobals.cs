/*
 * Loads a configuration XML whose root element daten holds one child element per setting, each
 * carrying its value in an ID attribute. _getNameAndFormat reads these values into private fields,
 * which callers then read through the matching getters; nothing is filled until it runs. Most
 * settings are required, and a missing node throws, while the three connector types are optional.
 * Carrier elements are read only on request and appended to the two carrier lists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;

namespace AlriRen
{
    class clsConfigGlobals
    {
        double dEndPiceMaleEnd1Dist = 0;
        double dEndPiceMaleEnd2Dist = 0;
        double dEndPiceFemaleEnd1Dist = 0;
        double dEndPiceFemaleEnd2Dist = 0;
        /// <summary>
        /// These stay null when the matching optional node is absent; only sConnectorType gets a
        /// default value.
        /// </summary>
        private string sConnectorTypeMale;
        private string sConnectorTypeFemale;
        private string sConnectorType;
        private string sFileNameKonfig;
        internal double _dEndPiceMaleEnd1Dist
        {   get { return dEndPiceMaleEnd1Dist; }    }
        internal double _dEndPiceMaleEnd2Dist
        { get { return dEndPiceMaleEnd2Dist; } }
        internal double _dEndPiceFemaleEnd1Dist
        { get { return dEndPiceFemaleEnd1Dist; } }
        internal double _dEndPiceFemaleEnd2Dist
        { get { return dEndPiceFemaleEnd2Dist; } }

        internal string _sConnectorTypeMale
        { get { return sConnectorTypeMale; } }
        internal string _sConnectorTypeFemale
        { get { return sConnectorTypeFemale; } }
        internal string _sConnectorType
        { get { return sConnectorType; } }

        internal string _sFileNameKonfig
        { get { return sFileNameKonfig; } }
        /// <summary>
        /// Holds the extension with its leading dot once loaded, and stays empty before that.
        /// </summary>
        string sFormatKonfig = "";
        internal string _sFormatKonfig
        {     get { return sFormatKonfig; }      }
        string sFileNameMale = "";
        internal string _sFileNameMale
        { get { return sFileNameMale; } }
        string sFileNameFemale = "";
        internal string _sFileNameFemale
        { get { return sFileNameFemale; } }

        string sValMale = "";
        internal string _sValMale
        { get { return sValMale; } }
        string sValFemale = "";
        internal string _sValFemale
        { get { return sValFemale; } }

        string sEndPiceMaleStart = "";
        internal string _sEndPiceMaleStart
        {
            get { return sEndPiceMaleStart; }
        }
        string sEndPiceMaleEnd = "";
        internal string _sEndPiceMaleEnd
        {
            get { return sEndPiceMaleEnd; }
        }
        string sEndPiceFemaleEnd = "";
        internal string _sEndPiceFemaleEnd
        {
            get { return sEndPiceFemaleEnd; }
        }
        string sEndPiceFemaleStart = "";
        internal string _sEndPiceFemaleStart
        {
            get { return sEndPiceFemaleStart; }
        }

        /// <summary>
        /// Kept as whole nodes rather than only their IDs, so callers can read other attributes of
        /// the end pieces. They belong to the document loaded by the latest call.
        /// </summary>
        internal XmlNode xmlEndPiceMaleStart = null;
        internal XmlNode xmlEndPiceMaleEnd = null;
        internal XmlNode xmlEndPiceFemaleStart = null;
        internal XmlNode xmlEndPiceFemaleEnd = null;

        string sProtectionMaleUp = "";
        internal string _sProtectionMaleUp
        {
            get { return sProtectionMaleUp; }
        }
        string sProtectionMaleDown = "";
        internal string _sProtectionMaleDown
        {
            get { return sProtectionMaleDown; }
        }
        string sProtectionFemaleUp = "";
        internal string _sProtectionFemaleUp
        {
            get { return sProtectionFemaleUp; }
        }
        string sProtectionFemaleDown = "";
        internal string _sProtectionFemaleDown
        {
            get { return sProtectionFemaleDown; }
        }

        string sDcoMale = "";
        internal string _sDcoMale
        {
            get { return sDcoMale; }
        }
        string sDcoFemale = "";
        internal string _sDcoFemale
        {
            get { return sDcoFemale; }
        }
        string sPfoMale = "";
        internal string _sPfoMale
        {
            get { return sPfoMale; }
        }
        string sPfoFemale = "";
        internal string _sPfoFemale
        {
            get { return sPfoFemale; }
        }

        /// <summary>
        /// Created once per object and only ever appended to, so a second load with carriers
        /// switched on adds every carrier again.
        /// </summary>
        internal List<clsCarrier> cListCarrierMale = new List<clsCarrier>();
        internal List<clsCarrier> cListCarrierFemale = new List<clsCarrier>();

        double dRest = 0;
        internal double _dRest
        {
            get { return dRest; }
        }
        /// <summary>
        /// Each required value is read as SelectSingleNode(...).Attributes["ID"].Value. A missing
        /// node or attribute throws NullReferenceException out of the method and leaves the fields
        /// set so far in place. chkParts treats any such exception as an unusable configuration.
        /// </summary>
        internal void _getNameAndFormat(string sXmlName, bool bInclCarriers = false)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(sXmlName);

            XmlNode xNode;

            xNode = xDoc.SelectSingleNode("/daten/configurationname");
            // configurationname is required and read first, so a file without it fails before any
            // other field changes.
            sFileNameKonfig = xNode.Attributes["ID"].Value;
            // Debug.Print is compiled only into DEBUG builds, so these lines log nothing in a
            // release build.
            System.Diagnostics.Debug.Print("ZIP-Name : " + sFileNameKonfig);

            // The default is set before the try, so a missing node or ID attribute, whose
            // exception is swallowed, leaves the value "standard".
            sConnectorType = "standard";
            try
            {
                xNode = xDoc.SelectSingleNode("/daten/connectortype");
                sConnectorType = xNode.Attributes["ID"].Value;
            }
            catch
            {}

            try
            {
                // No default here: the field stays null, or keeps the value from an earlier call
                // on the same object, when the node is absent.
                xNode = xDoc.SelectSingleNode("/daten/connectortypemale");
                sConnectorTypeMale = xNode.Attributes["ID"].Value;
            }
            catch
            {}

            try
            {
                xNode = xDoc.SelectSingleNode("/daten/connectortypefemale");
                sConnectorTypeFemale = xNode.Attributes["ID"].Value;
            }
            catch
            { }


            xNode = xDoc.SelectSingleNode("/daten/fileformat");
            // The dot is added here, so an ID of "stp" gives ".stp", which callers can append
            // directly to a file name.
            sFormatKonfig ="."+ xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("FileType : " + sFormatKonfig);

            xNode = xDoc.SelectSingleNode("/daten/namemale");
            sFileNameMale = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("CAD-Name Stecker : " + sFileNameMale);

            xNode = xDoc.SelectSingleNode("/daten/namefemale");
            sFileNameFemale = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("CAD-Name Buchse : " + sFileNameFemale);

            xNode = xDoc.SelectSingleNode("/daten/malepart");
            sValMale = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("Männchen : " + sValMale);
            xNode = xDoc.SelectSingleNode("/daten/femalepart");
            sValFemale = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("Weibchen : " + sValFemale);



            // The node is stored before its ID is read, so a missing ID attribute leaves this
            // field set while the exception still ends the load.
            xmlEndPiceMaleStart = xDoc.SelectSingleNode("/daten/endpiecemalestart");
            sEndPiceMaleStart = xmlEndPiceMaleStart.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("Endstück Stecker Start : " + sEndPiceMaleStart);

            xmlEndPiceMaleEnd = xDoc.SelectSingleNode("/daten/endpiecemaleend");
            sEndPiceMaleEnd = xmlEndPiceMaleEnd.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("Endstück Stecker End : " + sEndPiceMaleEnd);

            xmlEndPiceFemaleStart = xDoc.SelectSingleNode("/daten/endpiecefemalestart");
            sEndPiceFemaleStart = xmlEndPiceFemaleStart.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("Endstück Buchse Start : " + sEndPiceFemaleStart);

            xmlEndPiceFemaleEnd = xDoc.SelectSingleNode("/daten/endpiecefemaleend");
            sEndPiceFemaleEnd = xmlEndPiceFemaleEnd.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("Endstück Buchse End : " + sEndPiceFemaleEnd);


            // These eight values, together with the four end pieces above, are the twelve part
            // names that chkParts tests for files.
            xNode = xDoc.SelectSingleNode("/daten/metalprotectionmaleup");
            sProtectionMaleUp = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("Männchen Metallprotection up: " + sProtectionMaleUp);
            xNode = xDoc.SelectSingleNode("/daten/metalprotectionmaledown");
            sProtectionMaleDown = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("Männchen Metallprotection down: " + sProtectionMaleDown);

            xNode = xDoc.SelectSingleNode("/daten/metalprotectionfemaleup");
            sProtectionFemaleUp = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("Weibchen Metallprotection up: " + sProtectionFemaleUp);
            xNode = xDoc.SelectSingleNode("/daten/metalprotectionfemaledown");
            sProtectionFemaleDown = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("Weibchen Metallprotection down: " + sProtectionFemaleDown);


            xNode = xDoc.SelectSingleNode("/daten/dcomale");
            sDcoMale = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("DCO Männchen: " + sDcoMale);

            xNode = xDoc.SelectSingleNode("/daten/dcofemale");
            sDcoFemale = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("DCO Weibchen: " + sDcoFemale);

            xNode = xDoc.SelectSingleNode("/daten/pfomale");
            sPfoMale = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("PFO Männchen: " + sPfoMale);

            xNode = xDoc.SelectSingleNode("/daten/pfofemale");
            sPfoFemale = xNode.Attributes["ID"].Value;
            System.Diagnostics.Debug.Print("PFO Weibchen: " + sPfoFemale);

            
            // With bInclCarriers false, both carrier lists are left exactly as they were.
            if (bInclCarriers)
            {
                // SelectNodes returns every matching child in document order, and an empty list
                // when none match, so a file with no carrier elements adds nothing.
                XmlNodeList xNodeListCarrierMale = xDoc.SelectNodes("/daten/carriermale");

                foreach (XmlNode xNodeC in xNodeListCarrierMale)
                {
                    clsCarrier cCarr = new clsCarrier();
                    cCarr._createCarrier(xNodeC);
                    cListCarrierMale.Add(cCarr);
                }

                XmlNodeList xNodeListCarrierFemale = xDoc.SelectNodes("/daten/carrierfemale");

                foreach (XmlNode xNodeC in xNodeListCarrierFemale)
                {
                    clsCarrier cCarr = new clsCarrier();
                    cCarr._createCarrier(xNodeC);                    
                    cListCarrierFemale.Add(cCarr);
                }

            }
            // Drops only the local reference; the node fields set above still refer into this
            // document.
            xDoc = null;
        }
        /// <summary>
        /// Parses with en-US number rules, so the decimal mark is '.' whatever the machine culture:
        /// "12.5" gives 12.5. Text that is not a number throws FormatException.
        /// </summary>
        private double _getDoubleValue(string sValue)
        {
            CultureInfo culInfo = new CultureInfo("en-US");
            NumberFormatInfo numInfo = culInfo.NumberFormat;
            Double dVal = Double.Parse(sValue, numInfo);
            return dVal;
        }   
    }
}
