/*
 * Saves an Inventor document to a path plus an extension with the SaveAs copy flag set, after
 * first deleting any file already there.
 */
using Inventor;
using System.IO;

namespace AlriRen
{
    class clsSaveAs
    {
        internal void doSaveCopyAs(Inventor.Document oDoc, string sPathAndName, string sFormat)
        {
            if (File.Exists(sPathAndName + sFormat))
                File.Delete(sPathAndName + sFormat);
            oDoc.SaveAs(sPathAndName + sFormat, true);

            
        }
       

    }
}
