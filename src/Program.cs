using System;
using System.Windows.Forms;

namespace AlriRen
{
	static class Program
	{
		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// The form runs the whole job queue from its timer, so the app lives as long as this
			// form.
			Application.Run(new frmJalnoTo());
		} //Method
	}
}
