/*
 * Runs PipeFunction's folder and database setup, in that order, then sets Windows Forms rendering
 * defaults and runs FormMain.Instance as the main window.
 */
using System;
using System.Windows.Forms;

namespace PipeStudio
{
	internal static class Program
	{
		/// <summary>
		/// Punto di ingresso principale dell'applicazione.
		/// </summary>
		[STAThread]
		static void Main()
		{
			PipeFunction.CreateWorkingFolders();
			PipeFunction.ClearWorkingFolders();
			PipeFunction.CreateWorkingDB();
		
			
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(FormMain.Instance);
		}
	}
}
