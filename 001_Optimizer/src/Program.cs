/*
 * Starts the Windows Forms application with visual styles and runs MainForm until that form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Optimizer
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run( new MainForm() );
		}
	}
}
