/*
 * Starts the application by running MainForm with visual styles enabled.
 */
using System;
using System.Windows.Forms;

namespace CheckOptimKey {
	static class Program {
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
