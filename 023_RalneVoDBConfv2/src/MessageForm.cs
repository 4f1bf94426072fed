using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalneVo.DBConf.v2
{
	/// <summary>
	/// Window with one tab per machine, where the host puts the message lists of its machines.
	/// </summary>
	public class MessageForm : Form
	{
		public TabControl tab;

		public MessageForm()
		{
			this.tab = new TabControl();
			this.tab.Dock = DockStyle.Fill;
			this.Controls.Add(this.tab);
			this.Size = new Size(640, 400);
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
		}
	}
}
