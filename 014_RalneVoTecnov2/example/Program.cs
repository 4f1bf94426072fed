using System;
using System.Drawing;
using System.Windows.Forms;
using RalneVo.Tecno.v2;

namespace ToolEditorExample
{
	/// <summary>
	/// Opens the tool tree and the tool editor on the tool data shipped in Albatros/System/Tecno:
	/// the tool chosen in the tree is shown in the editor, and OK writes it back to the tool database.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Form form = new Form();
			form.Text = "Tools";
			form.Size = new Size(900, 700);
			ToolTree tree = new ToolTree();
			tree.Dock = DockStyle.Left;
			tree.Width = 300;
			ToolView view = new ToolView();
			view.Dock = DockStyle.Fill;
			form.Controls.Add(view);
			form.Controls.Add(tree);

			tree.Init();
			view.Tools = tree.Tools;
			view.ToolImages = tree.ToolImages;
			view.Init();
			tree.ToolSelect += delegate(object sender, ToolEventArgs e) { view.ShowTool(e.Tool); };
			view.ClickOk += delegate
			{
				view.GetToolData(tree.SelectedTool);
				tree.Tools.Save();
				tree.UpdateCurrentNode();
			};
			tree.ExpandAll();
			Application.Run(form);
		}
	}
}
