using System;
using System.Windows.Forms;

namespace BraneRa
{
	internal static class Program
	{
		/// <summary>
		/// Runs the main window with the command-line arguments.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm(args));
		}
	}
}
