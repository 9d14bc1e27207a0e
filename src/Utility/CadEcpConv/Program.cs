using System;
using System.Windows.Forms;

namespace Obmenix.Mems.Utility.CadEcpConv
{
	internal static class Program
	{
		/// <summary>
		/// Starts the main window; the form reads its command-line argument (an .ecp path) itself.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new CadEcpConvForm());
		}
	}
}
