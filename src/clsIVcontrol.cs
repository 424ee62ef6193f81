using System;
using Inventor;
using System.Windows.Forms;
using System.Threading;

namespace AlriRen
{
    /// <summary>
    /// Starts, holds and quits one CAD application instance through COM.
    /// </summary>
    class clsIVcontrol
    {
        private Inventor.Application oIVapp;
        internal Inventor.Application _oIVapp
        { get { return oIVapp; } }
        internal bool getInvenorApp(string sIVpath)
        {
            if (!startInventor(sIVpath)) return false;
            return true;
        }

        /// <summary>
        /// A failed COM start returns false at once, so the wait loop only runs with an application.
        /// </summary>
        internal bool startInventor(string sIVpath)
        {
            try
            {
                // CreateObject starts the COM server by its ProgID; under Mono it makes the loaded class with that ProgId.
                oIVapp = Microsoft.VisualBasic.Interaction.CreateObject("Inventor.Application") as Inventor.Application;
            }
            catch
            {
                return false;
            }

           
            bool bInit = false;
            // Polls Ready while pumping messages so the form stays responsive during a slow start.
            while (bInit == false)
            {
                System.Windows.Forms.Application.DoEvents();
                bInit = waitForInventor();
            }
                

            oIVapp.Visible = true;
            return true;
        }
        private bool waitForInventor()
        {
            try
            {
                if (oIVapp.Ready == true) return true;
                return false;
            }
            catch
            {
                // Thrown while the application is still starting up; waits before the next poll.
                Thread.Sleep(2000);
                System.Windows.Forms.Application.DoEvents();
                return false;
            }
        }
        internal void stopInventor()
        {
            // Resets silent mode so a later session does not inherit suppressed dialogs.
            oIVapp.SilentOperation = false;
            try
            {
                oIVapp.Quit();
                oIVapp = null;
            }
            catch
            {
            }
        }
      

    }
}
