/*
 * Edits a collection of tool icons shown in a four-level tree: machining-type, side and
 * sub-operation nodes built from the tree configuration file and the tool-definition file, with
 * icon leaves under the sub-operation their codes name or under a separate unassigned root.
 * ReLoadTree, reached through ToolImages, builds the tree; it loads both files and reads localized
 * text, so TreeConfFileName, ToolTecnoFileName and Language must be set first. Load then recolours
 * icons in use, moves used icons out of the unassigned root and highlights the current one. Button
 * and double-click handlers change imgColl and the tree nodes together, set collChanged and
 * refresh the buttons through updateBtnAbilitation. Choosing an icon with OK or a double-click
 * moves it under the codes of the tool in ToolStart and raises ClickOk, while Cancel raises
 * ClickCancel.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Xml;
using Infragistics.Win.UltraWinTree;

using RalneVo.ClassLibraries;

namespace RalneVo.Tecno.v2
{
	/// <summary>
	/// Riepilogo per ToolImageCollEdit.
	/// </summary>
	public class ToolImageCollEdit : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Button btnCanc;
		private System.Windows.Forms.Button btnReturn;
		private System.Windows.Forms.Button btnModify;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ImageList imgList;

		/// <summary>
		/// Key of the root that holds icons with no placement; it equals what Codified returns for
		/// the single element "0", so it follows the same "_TPA_" scheme as the category nodes.
		/// </summary>
		private const string UNASSIGNED_KEY = "_TPA_0";
		/// <summary>
		/// Key that AddImage gives to an icon created for a new tool, where no edit dialog is
		/// shown.
		/// </summary>
		private const string N_I_KEY = "NEWICON";

        /// <summary>
        /// Key of the icon last associated in IconAssociation or produced by CopyImage; IsFreeImage
        /// reports it as used, and the double-click handler and updateBtnAbilitation allow OK on
        /// it. ResetAssociation clears it.
        /// </summary>
        private string tmpSelected = null;
        /// <summary>
        /// Key the tool held when the latest association was made; IsFreeImage reports it as free,
        /// so the tool's previous icon can be picked again even though the tool list still names
        /// it.
        /// </summary>
        private string tmpFree = null;

		private const string TOOLS_LANG_FILENAME = "ToolTecno.xmlng";
        
		/// <summary>
		/// Folder prefix joined to image names from the tool-definition file before they are passed
		/// to Utility.GetTecnoImage.
		/// </summary>
		private string pathImage = @"\UTE\TREE\";

		/// <summary>
		/// Set by Cancel and cleared by OK, Load and double-click; while it is true,
		/// SelectedToolImageKey ignores the tree selection and reports the key of _imgRelease.
		/// </summary>
		private bool _bCancel = false;
		private Tool toolStart;
		/// <summary>
		/// Leaf last chosen through the SelectedToolImageKey setter; IconAssociation resets its red
		/// marking when another icon is associated, and its key is reported after Cancel.
		/// </summary>
		private UltraTreeNode _imgRelease = null;
		/// <summary>
		/// Set by every edit of the collection and reset by ReLoadTree; callers read and clear it
		/// through CollectionChanged.
		/// </summary>
		private bool collChanged = false;
		private TpaLanguage lang;
		private TpaLanguage langTecno;
		/// <summary>
		/// Makes the Language setter take effect on its first assignment only.
		/// </summary>
		private bool languageSet = false;
		private ToolImageCollection imgColl = null;
		private DBTools tools;
		private ToolImageEdit edit = null;
		/// <summary>
		/// Both paths are reloaded from disk by every lookup method, not cached.
		/// </summary>
		private string sTreeConf = null;
		private string sToolTecno = null;

		private System.Windows.Forms.Button btnCut;
		private System.Windows.Forms.Button btnPaste;
		private Infragistics.Win.UltraWinTree.UltraTree treeToolImage;
		private System.Windows.Forms.Button btnCopy;
		/// <summary>
		/// Node and image held between Cut and Paste; Paste reinserts these same objects and then
		/// clears both, and Paste is enabled only while _clipBoardTree is set.
		/// </summary>
		private UltraTreeNode _clipBoardTree = null;
		private ToolImage _clipBoardImage = null;
		/// <summary>
		/// Static, so they are shared by every instance; ImgCopyProcedure is set when a copy starts
		/// and cleared when ClickOk or ClickCancel fires with a handler attached.
		/// </summary>
		public static bool ToolCopyProcedure = false;
		public static bool ImgCopyProcedure = false;

		/// <summary>
		/// Variabile di progettazione richiesta.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ToolImageCollEdit()
		{
			InitializeComponent();

            // At design time the licence is checked for this assembly name.
            if (LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Designtime)
                TpaLicense.Validate("RalneVo.Tecno.v2");

			// A single edit dialog is created once and reused for Add and Modify; langTecno
			// supplies the localized captions of the category nodes.
			edit = new ToolImageEdit();
			langTecno = new TpaLanguage();
			langTecno.OpenRead(TpaIni.GetDirTecno() + "\\" + TOOLS_LANG_FILENAME);
			// Nothing is selected yet, so this leaves every button disabled.
			updateBtnAbilitation();
		}

		#region LoadEvent
		private void ToolImageCollEdit_Load(object sender, System.EventArgs e)
		{
			// Resets any earlier Cancel, so the key read just below comes from the current tree
			// selection or from _imgRelease.
			_bCancel = false;
			this.UpdateColors();

			// Colours must be set before used icons are moved out of the unassigned root, because
			// moved nodes keep their appearance.
			this.CheckUnAssigned();
			ToolImage image = imgColl[SelectedToolImageKey];
			if (image != null && image.CodWork >= 0)
			{ 
				int itmp = image.CodWork;
				string cod1 = itmp.ToString();
				itmp = image.CodSide;
				string cod2 =  itmp.ToString();
				itmp = image.CodSubWork;
				string cod3 = itmp.ToString();

				// Example: codes 3, 1 and 2 give "_TPA_3", "_TPA_3_1" and "_TPA_3_1_2", the path
				// of keys down to the image leaf.
				string key1 = Codified(new string[]{cod1});
				string key2 = Codified(new string[]{cod1, cod2});
				string key3 = Codified(new string[]{cod1, cod2, cod3});
				// A work code of "0" means the icon sits directly under the unassigned root
				// instead of a category path.
				UltraTreeNode current = cod1 != "0" ? treeToolImage.Nodes[key1].Nodes[key2].Nodes[key3].Nodes[image.Key]:
					treeToolImage.Nodes[UNASSIGNED_KEY].Nodes[image.Key];

				// Red, or purple while selected, is the marking used throughout for icons that a
				// tool uses.
				current.Override.NodeAppearance.BackColor = Color.Red;
				current.Override.SelectedNodeAppearance.BackColor = Color.Purple;
				treeToolImage.ActiveNode = current;
				current.Selected = true;				
			}
		}

		#endregion
		#region Buttons

       
		#region Button Events
		//Add
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// GetInfoNode returns -1 for all three codes when the selection is at level 0 or 1;
			// AddImage then ignores them and places the icon under the unassigned root because the
			// level is not above 1.
			int work, side, subWork;
			UltraTreeNode sel = treeToolImage.SelectedNodes[0];
			GetInfoNode(sel, out work, out side, out subWork);
			AddImage(false, sel.Level, side, work, subWork);
		}

		//Modify 
		private void btnModify_Click(object sender, System.EventArgs e)
		{
			ManageToolImageModify(false);
		}

		//Remove
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			UltraTreeNode sel = treeToolImage.SelectedNodes[0];
			// An icon referenced by a tool, or just associated, cannot be removed; message 44 is
			// shown instead.
			if (!IsFreeImage(sel.Key))
			{
				MessageBox.Show(this, lang.GetMessage(44), this.Parent.Text, 
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// The collection entry and the tree node are removed together so the two stay in step.
			imgColl.Remove(sel.Key);
			treeToolImage.SelectedNodes[0].Remove();
			collChanged = true;
		}

		//Return
		private void btnReturn_Click(object sender, System.EventArgs e)
		{
			// Clearing the cancel flag makes SelectedToolImageKey report the tree selection after
			// the icon has been associated.
			_bCancel = false;
			treeToolImage.CollapseAll();
			IconAssociation();
		}

		//Cancel
		private void btnCanc_Click(object sender, System.EventArgs e)
		{
			// With the flag set, SelectedToolImageKey falls back to _imgRelease for the
			// ClickCancel handler.
			_bCancel = true;
			treeToolImage.CollapseAll();
			OnCancel();	
		}

		//Cut
		private void btnCut_Click(object sender, System.EventArgs e)
		{
			UltraTreeNode selectdNode = treeToolImage.SelectedNodes[0];
			string key;
			if (selectdNode.Level != 1)
			{
				string cod1 = UnCodified(selectdNode.Parent.Parent.Parent.Key)[0];
				string cod2 = UnCodified(selectdNode.Parent.Parent.Key)[1];
				string cod3 = UnCodified(selectdNode.Parent.Key)[2];
				key = selectdNode.Key;			
			}
			// The removed node object and image are kept as they are, not copied, so that Paste
			// can reinsert them.
			this._clipBoardTree = selectdNode;
			_clipBoardImage = imgColl[selectdNode.Key];
			
			// Cut removes immediately; the icon exists only on the clipboard until Paste.
			imgColl.Remove(selectdNode.Key);
			treeToolImage.SelectedNodes[0].Remove();
			updateBtnAbilitation();
			collChanged = true;
		}

		//Copy
		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			this.CopyImage();			
		}

		//Paste
		private void btnPaste_Click(object sender, System.EventArgs e)
		{
			UltraTreeNode selectdNode = treeToolImage.SelectedNodes[0];
			string cod2,cod3;
			// updateBtnAbilitation enables Paste at level 0 only on the unassigned root, so cases
			// 0 and 1 both land under that root and cases 2 and 3 under a sub-operation.
			switch (selectdNode.Level)
			{
				// Pasting onto the unassigned root zeroes all three codes and appends the node as
				// its child.
				case 0:
					_clipBoardImage.CodWork = 0;
					_clipBoardImage.CodSide = 0;
					_clipBoardImage.CodSubWork = 0;

					imgColl.Add(_clipBoardImage);
					selectdNode.Nodes.Add(_clipBoardTree);
					treeToolImage.SelectedNodes[0].Selected = false;
					treeToolImage.ActiveNode = _clipBoardTree;
					_clipBoardTree.Selected = true;
					break;
				// A leaf under the unassigned root receives the pasted node as a sibling, also
				// with zeroed codes.
				case 1:
					_clipBoardImage.CodWork = 0;
					_clipBoardImage.CodSide = 0;
					_clipBoardImage.CodSubWork = 0;

					imgColl.Add(_clipBoardImage);
					selectdNode.Parent.Nodes.Add(_clipBoardTree);
					treeToolImage.SelectedNodes[0].Selected = false;
					treeToolImage.ActiveNode = _clipBoardTree;
					_clipBoardTree.Selected = true;
					break;
				// Codes come from the selected sub-operation node and its ancestors: "_TPA_3_1_2"
				// under "_TPA_3_1" under "_TPA_3" gives work 3, side 1, sub-operation 2.
				case 2:
					cod2 = UnCodified(selectdNode.Parent.Key)[1];
					cod3 = UnCodified(selectdNode.Key)[2];
					_clipBoardImage.CodWork = Int32.Parse(UnCodified(selectdNode.Parent.Parent.Key)[0]);
					_clipBoardImage.CodSide = Int32.Parse(cod2);
					_clipBoardImage.CodSubWork = Int32.Parse(cod3);

					imgColl.Add(_clipBoardImage);
					selectdNode.Nodes.Add(_clipBoardTree);
					treeToolImage.SelectedNodes[0].Selected = false;
					treeToolImage.ActiveNode = _clipBoardTree;
					_clipBoardTree.Selected = true;
					break;
				// For a leaf the same codes are read one level higher and the node is added beside
				// it.
				case 3:
					cod2 = UnCodified(selectdNode.Parent.Parent.Key)[1];
					cod3 = UnCodified(selectdNode.Parent.Key)[2];
					_clipBoardImage.CodWork = Int32.Parse(UnCodified(selectdNode.Parent.Parent.Parent.Key)[0]);
					_clipBoardImage.CodSide = Int32.Parse(cod2);
					_clipBoardImage.CodSubWork = Int32.Parse(cod3);

					imgColl.Add(_clipBoardImage);
					selectdNode.Parent.Nodes.Add(_clipBoardTree);
					treeToolImage.SelectedNodes[0].Selected = false;
					treeToolImage.ActiveNode = _clipBoardTree;
					_clipBoardTree.Selected = true;
					break;
			}
			// Emptying the clipboard lets one cut be pasted once, and updateBtnAbilitation then
			// disables Paste.
			this._clipBoardTree = null;
			_clipBoardImage = null;
			updateBtnAbilitation();
			collChanged = true;
		}

		//TreeToolImage
		private void treeToolImage_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			// Every selection change recomputes which buttons apply to the new node.
			updateBtnAbilitation();
		}

		//TreeToolImage_DoubleClick
		private void treeToolImage_DoubleClick(object sender, System.EventArgs e)
		{
			// The event arguments are cast to MouseEventArgs to read the click position; clicks
			// within 18 pixels of the right edge are ignored.
			MouseEventArgs me = (MouseEventArgs)e;
			if (me.X > this.treeToolImage.Width - 18)
				return;
			if (treeToolImage.SelectedNodes.Count > 0)
			{
				// Acts only when the selected node is also the active one.
				if (treeToolImage.SelectedNodes[0] != treeToolImage.ActiveNode)
					return;
				// An icon is associated on double-click when it is unassigned, is the tool's
				// current icon, was just associated, or is a free leaf under a sub-operation;
				// category nodes never qualify.
				if (treeToolImage.SelectedNodes[0].Level == 1 && treeToolImage.SelectedNodes[0].Parent.Key == UNASSIGNED_KEY)
				{
					_bCancel = false;
					IconAssociation();
				}
				else if ((string)toolStart["codBmp"].Value == treeToolImage.SelectedNodes[0].Key)
				{
					_bCancel = false;
					IconAssociation();
				}
				else if (tmpSelected != null && tmpSelected == treeToolImage.SelectedNodes[0].Key)
				{
					_bCancel = false;
					IconAssociation();
				}
				else if (treeToolImage.SelectedNodes[0].Level == 3 && IsFreeImage(treeToolImage.SelectedNodes[0].Key))
				{
					_bCancel = false;
					IconAssociation();

				}
			}
		}
		#endregion

		#region Add
		/// <summary>
		/// Returns the key of the added icon; when the dialog is not confirmed nothing is added and
		/// the key of the fresh ToolImage is returned unchanged.
		/// </summary>
		public string AddImage(bool isNewTool, int selLevel, int side, int work, int subWork)
		{
			string cod1, cod2, cod3;
			ToolImage ti = new ToolImage();
			
			cod1 = Codified(new string[]{work.ToString()});
			cod2 = Codified(new string[]{work.ToString(),side.ToString()});
			cod3 = Codified(new string[]{work.ToString(),side.ToString(),subWork.ToString()});
			
			// Se la tool è in primo livello inserisco direttamente in IMAGENOTASSIGNED
			UltraTreeNode parent = (selLevel > 1) ? 
				treeToolImage.Nodes[cod1].Nodes[cod2].Nodes[cod3] : treeToolImage.Nodes[UNASSIGNED_KEY];
			
			// Set delle caratteristiche di edit di ToolImage
			edit.ImageCollection = imgColl;
			// The private AddImage reads edit.IconImage back, so for a new tool the icon set here
			// is the one stored.
			edit.IconImage = ti.Icon;
			edit.IconName = "";
			edit.AllowEditName = true;
			
			// For a new tool the dialog is skipped and the icon is stored under N_I_KEY.
			if (isNewTool)
			{
				ti.Key = N_I_KEY;
				AddImage(ti, parent, side, work, subWork);
			}
			else if (edit.ShowDialog(this) == DialogResult.OK)
			{					
				ti.Key = edit.IconName;
				AddImage(ti, parent, side, work, subWork);
			}
			return ti.Key;
		}
		#endregion
		#region CopyImage
		/// <summary>
		/// CopyImage
		/// </summary>
		public string CopyImage(string key, int side, int work, int subWork)
		{
			string cod1 = Codified(new string[]{work.ToString()});
			string cod2 = Codified(new string[]{work.ToString(), side.ToString()});
			string cod3 = Codified(new string[]{work.ToString(), side.ToString(), subWork.ToString()});
			UltraTreeNode copyTreeNode = treeToolImage.Nodes[cod1].Nodes[cod2].Nodes[cod3].Nodes[key];
			this._clipBoardImage = imgColl[key];
			ToolImage copyImage = new ToolImage();
			copyImage.Clone(this._clipBoardImage);
			copyImage.Key = copyImage.Key + "_COPY";
			// A stale image already stored under the copy key, such as one from an earlier copy,
			// is dropped before the new icon is added.
			if (imgList.Images.ContainsKey(copyImage.Key))
				imgList.Images.RemoveByKey(copyImage.Key);
			_clipBoardTree = copyTreeNode;
			// The node is cloned so the original leaf stays in place; the clone's key and text
			// become the copy key.
			UltraTreeNode newitemnode = (UltraTreeNode)_clipBoardTree.Clone();
			newitemnode.Key = newitemnode.Key + "_COPY";
			newitemnode.Text = newitemnode.Key;
			switch (newitemnode.Level)
			{
				case 0:
					copyImage.CodWork = 0;
					copyImage.CodSide = 0;
					copyImage.CodSubWork = 0;
					imgColl.Add(copyImage);
					copyTreeNode.Nodes.Add(newitemnode);
					break;
				case 1:
					copyImage.CodWork = 0;
					copyImage.CodSide = 0;
					copyImage.CodSubWork = 0;
					imgColl.Add(copyImage);
					copyTreeNode.Parent.Nodes.Add(newitemnode);
					break;
				case 2:
					cod2 = UnCodified(copyTreeNode.Parent.Key)[1];
					cod3 = UnCodified(copyTreeNode.Key)[2];
					copyImage.CodWork = Int32.Parse(UnCodified(copyTreeNode.Parent.Parent.Key)[0]);
					copyImage.CodSide = Int32.Parse(cod2);
					copyImage.CodSubWork = Int32.Parse(cod3);
			
					imgColl.Add(copyImage);
					copyTreeNode.Nodes.Add(newitemnode);
					break;
				// For a leaf the codes come from its ancestors: parent "_TPA_3_1_2" gives side 1
				// and sub-operation 2, and "_TPA_3_1" gives work 3 at index 0.
				case 3:
					cod2 = UnCodified(copyTreeNode.Parent.Parent.Key)[1];
					cod3 = UnCodified(copyTreeNode.Parent.Key)[2];
					copyImage.CodWork = Int32.Parse(UnCodified(copyTreeNode.Parent.Parent.Key)[0]);
					copyImage.CodSide = Int32.Parse(cod2);
					copyImage.CodSubWork = Int32.Parse(cod3);
			
					imgColl.Add(copyImage);
					newitemnode.Key = copyImage.Key;
					newitemnode.Text = copyImage.Key;
					copyTreeNode.Parent.Nodes.Add(newitemnode);
					break;
			}
			// The icon is registered after the switch, under the final copy key.
			imgList.Images.Add(copyImage.Key, copyImage.Icon);

			collChanged = true;
			// The clipboard fields serve only as scratch here and are cleared, so a pending Paste
			// is dropped.
			_clipBoardTree = null;
			this._clipBoardImage = null;
			return copyImage.Key;
		}
		#endregion
		#region TreeFocus
		public void TreeFocus()
		{
			treeToolImage.Focus();
		}
		#endregion
		#region ReLoadTree
		/// <summary>
		/// Rebuilds everything from col: it clears images and nodes, builds the category skeleton
		/// from the configuration files, inserts every image and makes sure the unassigned root
		/// exists even when no image needed it.
		/// </summary>
		public void ReLoadTree(ToolImageCollection col)
		{
			imgColl = col;
			imgList.Images.Clear();
			treeToolImage.ImageList = imgList;
			// BeginUpdate and EndUpdate hold back repainting while nodes are cleared and rebuilt.
			treeToolImage.BeginUpdate();
			treeToolImage.Nodes.Clear();
			CreateTreeStructure();

			// A null collection leaves just the category skeleton and the unassigned root.
			if (imgColl != null)
			{
				foreach (string k in imgColl.Keys)
				{
					InsertInTreeView(imgColl[k]);
				}
			}

			if (!treeToolImage.Nodes.Exists(UNASSIGNED_KEY))
			{
				imgList.Images.Add(UNASSIGNED_KEY, Tecno.v2.Properties.Resources.Question);
				UltraTreeNode ndUnAssigned = treeToolImage.Nodes.Add(UNASSIGNED_KEY, 
					lang.GetMessage("!54UnAssigned"));
				ndUnAssigned.LeftImages.Add(imgList.Images[UNASSIGNED_KEY]);
			}
			
			treeToolImage.EndUpdate();
			// The tree now matches the given collection, so it starts out unchanged.
			collChanged = false;
		}
		#endregion
		#region ResetAssociation
		public void ResetAssociation()
		{
			// IsFreeImage then decides from the tool list alone.
			tmpFree = null;
			tmpSelected = null;
		}
		#endregion

		#endregion
		#region Properties

       
		#region ToolTecno_File_Name
		/// <summary>
		/// ToolTecnoFileName
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string ToolTecnoFileName
		{
			// Path of the tool-definition XML that every Get* lookup reads; it must be set before
			// ReLoadTree.
			set{sToolTecno = value;}
		}

		#endregion
		#region TreeConf_File_Name
		/// <summary>
		/// TreeConfFileName
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string TreeConfFileName
		{
			// Path of the tree configuration read by CreateTreeStructure and the IsEnable* checks.
			set{sTreeConf = value;}
		}
		#endregion
		#region SelectedToolImageKey
		/// <summary>
		/// SelectedToolImageKey
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string SelectedToolImageKey
		{
			get 
			{ 
				// Example: after Cancel with _imgRelease on leaf "T10" this returns "T10" whatever
				// is selected, and with no _imgRelease it returns an empty string.
				if (!_bCancel)
				{
					if (treeToolImage.SelectedNodes != null && treeToolImage.SelectedNodes.Count > 0)
						return treeToolImage.SelectedNodes[0].Key;
				}
				if (_imgRelease == null)
					return "";
				else
					return _imgRelease.Key;
				
			}
			set
			{
				// Only keys present in imgList are searched, and only at the fourth level, so a
				// key under the unassigned root is not found and the selection stays as it was;
				// any other key, null included, clears the selection and collapses the tree.
				if (value != null && imgList.Images.ContainsKey(value))
				{
					foreach(UltraTreeNode n in treeToolImage.Nodes)
					{
						foreach(UltraTreeNode nC in n.Nodes)
						{
							foreach(UltraTreeNode nc in nC.Nodes)
							{
								foreach(UltraTreeNode ncc in nc.Nodes)
								{
									if (ncc.Key == value)
									{
										// Expanding the three ancestors lets BringIntoView scroll
										// to the leaf.
										n.Expanded = nC.Expanded = nc.Expanded = true;
										if (treeToolImage.SelectedNodes.Count > 0)
											treeToolImage.SelectedNodes[0].Selected = false;
										ncc.Selected = true;
										ncc.BringIntoView();
										_imgRelease = ncc;
										treeToolImage.ActiveNode = ncc;
										updateBtnAbilitation();
										return;
									}
								}
							}
						}
					}
				}
				else
				{
					_imgRelease = null;
					treeToolImage.ActiveNode = null;
					if (treeToolImage.SelectedNodes.Count > 0)
						treeToolImage.SelectedNodes[0].Selected = false;
					updateBtnAbilitation();
					treeToolImage.CollapseAll();				
				}
			}
		}
		#endregion
		#region ToolStart
		/// <summary>
		/// ToolStart
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Tool ToolStart
		{
			set
			{
				// The tool's codBmp, codWork, codSide and codSubWork fields are read later, and
				// the OK button depends on codBmp, so the buttons are refreshed at once.
				toolStart = value; updateBtnAbilitation();
			}
		}
		#endregion
		#region Images
		/// <summary>
		/// ToolImages
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public ToolImageCollection ToolImages
		{
			get 
			{ 
				return imgColl;
			}
			set
			{
				// Assigning a collection always rebuilds the whole tree.
				ReLoadTree(value);
			}
		}
		#endregion
		#region Tools
		/// <summary>
		/// Tools
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public DBTools Tools
		{
			set
			{
				tools = value;
			}
		}
		#endregion
		#region Language
		/// <summary>
		/// Language
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public TpaLanguage Language{
			set
			{
				// Later assignments are ignored, so switching language at run time has no effect.
				if (!languageSet)
				{
					lang = value;
					// Applies the messages to this control's texts and passes the language to the
					// edit dialog; the unassigned root's caption also depends on it.
					lang.ApplyMessagesToControl(this);
					edit.Language = this.lang;
					languageSet = true;
				}
			}
		}
		#endregion
		#region Collection_Changed
		/// <summary>
		/// CollectionChanged
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool CollectionChanged{
			// Writable so the caller can clear the flag after saving.
			get { return collChanged; } set { collChanged = value; }
		}
		#endregion

		#endregion


		#region Event
		#region BtnReturn event



		/// <summary>
		/// Evento riporta l'oggetto selezionato (fusione dell'evento selezione e tasto OK cliccato)
		/// </summary>
		[Category("Action")]
        public event EventHandler ClickOk;

        /// <summary>
        /// Raises ClickOk only when a node is selected, otherwise shows error message 42 titled
        /// with message 8; the copy flag is cleared only when a handler is attached.
        /// </summary>
        private void OnReturn()
		{
			if (treeToolImage.SelectedNodes != null && treeToolImage.SelectedNodes.Count > 0)
			{
							if (ClickOk != null)
							{
                                ClickOk(this, new EventArgs());
								ImgCopyProcedure = false;
							}
			}
			else
			{
				MessageBox.Show(this, lang.GetMessage(42), lang.GetMessage(8),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}
		#endregion
		#region BtnCancel

		/// <summary>
		/// Evento annulla l'operazione in corso
		/// </summary>
		[Category("Action")]
		public event EventHandler ClickCancel;

		/// <summary>
		/// Raises ClickCancel; as with OnReturn, ImgCopyProcedure is cleared only when a handler is
		/// attached.
		/// </summary>
		private void OnCancel()
		{
			if (ClickCancel != null)
			{
				ClickCancel(this, new EventArgs());
				ImgCopyProcedure = false;
			}

		}
		#endregion
		#endregion





		#region Methods
		#region Copy Image method
		/// <summary>
		/// CopyImage
		/// </summary>
		private void CopyImage()
		{

			UltraTreeNode selectdNode = treeToolImage.SelectedNodes[0];
			UltraTreeNode heldTree = _clipBoardTree;
			ToolImage heldImage = _clipBoardImage;
			// Remains set until ClickOk or ClickCancel fires, and meanwhile keeps
			// updateBtnAbilitation from enabling OK just because a leaf is the tool's current
			// icon.
			ImgCopyProcedure = true;
			string cod1, cod2, cod3;
			if (selectdNode.Level != 1)
			{
				cod1 = UnCodified(selectdNode.Parent.Parent.Parent.Key)[0];
				cod2 = UnCodified(selectdNode.Parent.Parent.Key)[1];
				cod3 = UnCodified(selectdNode.Parent.Key)[2];
			}
			string key = selectdNode.Key;
			this._clipBoardTree = selectdNode;
			UltraTreeNode newitemnode = (UltraTreeNode)_clipBoardTree.Clone();
			newitemnode.Key = newitemnode.Key + "_COPY";
			newitemnode.Text = newitemnode.Key;
			this._clipBoardImage = imgColl[selectdNode.Key];
			ToolImage copyImage = new ToolImage();
			copyImage.Clone(_clipBoardImage);
			copyImage.Key = copyImage.Key + "_COPY";
			// Replaces an icon already stored under the copy key so that imgList.Add does not
			// duplicate the key.
			if(imgList.Images.ContainsKey(copyImage.Key))
				imgList.Images.RemoveByKey(copyImage.Key);
			imgList.Images.Add(copyImage.Key, copyImage.Icon);
			switch (newitemnode.Level)
			{
				case 0:
					copyImage.CodWork = 0;
					copyImage.CodSide = 0;
					copyImage.CodSubWork =0;
					imgColl.Add(copyImage);
					selectdNode.Nodes.Add(newitemnode);
					break;
				case 1:
					copyImage.CodWork = 0;
					copyImage.CodSide = 0;
					copyImage.CodSubWork =0;
					imgColl.Add(copyImage);
					selectdNode.Parent.Nodes.Add(newitemnode);
					break;
				case 2:
					cod2 = UnCodified(selectdNode.Parent.Key)[1];
					cod3 = UnCodified(selectdNode.Key)[2];
					copyImage.CodWork = Int32.Parse(UnCodified(selectdNode.Parent.Parent.Key)[0]);
					copyImage.CodSide = Int32.Parse(cod2);
					copyImage.CodSubWork = Int32.Parse(cod3);
			
					imgColl.Add(copyImage);
					selectdNode.Nodes.Add(newitemnode);
					break;
				case 3:					
					cod2 = UnCodified(selectdNode.Parent.Parent.Key)[1];
					cod3 = UnCodified(selectdNode.Parent.Key)[2];
					copyImage.CodWork = Int32.Parse(UnCodified(selectdNode.Parent.Parent.Key)[0]);
					copyImage.CodSide = Int32.Parse(cod2);
					copyImage.CodSubWork = Int32.Parse(cod3);
			
					imgColl.Add(copyImage);
					newitemnode.Key = copyImage.Key;
					newitemnode.Text = copyImage.Key;
					selectdNode.Parent.Nodes.Add(newitemnode);
					break;
			}

			// The selection moves to the copy, so the dialog below edits the copy and not the
			// source.
			treeToolImage.SelectedNodes[0].Selected = false;
			treeToolImage.ActiveNode = newitemnode;
			newitemnode.Selected = true;
			// The clone carries the source's red in-use marking, which is reset because the copy
			// is not yet used.
			newitemnode.Override.NodeAppearance.Reset();
			newitemnode.Override.SelectedNodeAppearance.Reset();
			_clipBoardTree = heldTree;
			this._clipBoardImage = heldImage;
			updateBtnAbilitation();
			collChanged = true;
			// Renaming in the dialog also rekeys the node, which is why tmpSelected is read from
			// the node afterwards.
			ManageToolImageModify(true);
			tmpSelected = newitemnode.Key;
		}
		#endregion

		#region AddImage
		/// <summary>
		/// Stores the dialog's icon and the given codes in ti, adds it to imgColl and imgList, and
		/// appends a leaf keyed and labelled with ti.Key under rootInsert, which becomes active and
		/// selected.
		/// </summary>
		private void AddImage(ToolImage ti, UltraTreeNode rootInsert, int side, int work, int subWork)
		{
			ti.Icon = edit.IconImage;
			ti.CodWork = work;
			ti.CodSide = side;
			ti.CodSubWork = subWork;
			imgColl.Add(ti);
			// An older image under the same key is replaced, so re-adding a name shows the new
			// icon.
			if (imgList.Images.ContainsKey(ti.Key))
				imgList.Images.RemoveByKey(ti.Key);
			imgList.Images.Add(ti.Key, ti.Icon);

			UltraTreeNode newNode = rootInsert.Nodes.Add(ti.Key, ti.Key);
			newNode.LeftImages.Add(imgList.Images[ti.Key]);
			treeToolImage.ActiveNode = newNode;
			newNode.Selected = true;
			treeToolImage.Focus();
			collChanged = true;
		}
		#endregion

		#region CreateTreeStructure()
		/// <summary>
		/// Builds the three category levels from enabled entries in the tree configuration; each
		/// value name is mapped to a numeric id through the tool-definition file, and that id forms
		/// the node key and selects its image and localized caption.
		/// </summary>
		private void CreateTreeStructure()
		{
			//caricamento stringa dei lavori
			XmlDocument xmlDocTreeConf = new XmlDocument();
			xmlDocTreeConf.Load(sTreeConf);

			// Only codWork entries with enabled='1' are used; side and sub-operation entries are
			// filtered the same way below.
			string nodesPath = "//tooltree/node[@name='codWork' and @enabled='1']";
		   
			foreach(XmlNode node in xmlDocTreeConf.SelectNodes(nodesPath))
			{					
				// Entries without a value attribute get no node, and neither do their children.
				if (node.Attributes["value"] != null)
				{
					string workname = node.Attributes["value"].Value;
					int work = GetWorkId(workname);

					Image imgWork;
					string imgWorkName, messageWork;
					string keyWork;

					UltraTreeNode ndWork;

					string wkstr = work.ToString();
					imgWork = GetWorkImage( work );
					imgWorkName = GetWorkImageName( work );
					messageWork = GetWorkMessage( work );
					// Category images are stored once per image name, because several nodes can
					// share one.
					if ( !imgList.Images.ContainsKey( imgWorkName ) )
						imgList.Images.Add( imgWorkName, imgWork );

					keyWork = Codified(new string[]{wkstr});
					ndWork = treeToolImage.Nodes.Add(keyWork, messageWork);
					ndWork.LeftImages.Add(imgList.Images[imgWorkName]);
					// Relative path, evaluated against the current work element, so only its own
					// side entries match.
					nodesPath = "node[@name='codSide' and @enabled='1']";
					foreach(XmlNode node2 in node.SelectNodes(nodesPath))
					{

						if (node2.Attributes["value"] != null)
						{
							string sidename = node2.Attributes["value"].Value;
							int side = GetSideId(sidename);

							Image imgSide;
							string imgSideName, messageSide;
							string keySide;

							UltraTreeNode ndSide;

							string sdstr = side.ToString();
							imgSide = GetSideImage( side );
							imgSideName = GetSideImageName( side );
							messageSide = GetSideMessage( side );
							if ( !imgList.Images.ContainsKey( imgSideName ) )
								imgList.Images.Add( imgSideName, imgSide );

							keySide = Codified(new string[]{wkstr});
							keySide = Codified(new string[]{wkstr,sdstr});
							ndSide = treeToolImage.Nodes[keyWork].Nodes.Add(keySide, messageSide);
							ndSide.LeftImages.Add(imgList.Images[imgSideName]);
							nodesPath ="node[@name='codSubWork' and @enabled='1']";
							foreach(XmlNode node3 in node2.SelectNodes(nodesPath))
							{					
								if (node3.Attributes["value"] != null)
								{
									string swname = node3.Attributes["value"].Value;
									int sw = GetSubWorkId(swname);
																
									Image imgSubWork;
									string imgSubWorkName = null, messageSubWork;
									string keySubWork;

									UltraTreeNode ndSubWork;

									string swstr = sw.ToString();
									imgSubWork = GetSubWorkImage( sw );
									imgSubWorkName = GetSubWorkImageName( sw );
									messageSubWork = GetSubWorkMessage(sw);
									if (!imgList.Images.ContainsKey(imgSubWorkName))
										imgList.Images.Add(imgSubWorkName, imgSubWork);

									keySubWork = Codified(new string[]{wkstr});
									keySubWork = Codified(new string[]{wkstr,sdstr});
									keySubWork = Codified(new string[]{wkstr,sdstr,swstr});
									// Example: work id 3, side id 1 and sub-operation id 2 produce
									// nodes "_TPA_3", "_TPA_3_1" and "_TPA_3_1_2", the keys that
									// InsertInTreeView and IconAssociation rebuild with Codified.
									ndSubWork = treeToolImage.Nodes[keyWork].Nodes[keySide].Nodes.Add(keySubWork, messageSubWork);
									ndSubWork.LeftImages.Add(imgList.Images[imgSubWorkName]);
								}
							} //fine foreach subwork								
						}
					} //fine foreach side
				}
			} //fine foreach work
			
		}
		#endregion
		#region BubbleSort()

		/// <summary>
		/// Sorts Nodes in place by their numeric Name, repeating passes until one pass makes no
		/// swap; names 3,1,2 become 1,3,2 and then 1,2,3 in the first pass, and a second pass
		/// confirms the order.
		/// </summary>
		private void BubbleSort(TreeNodeCollection Nodes)
		{
			//riordino in base il codice del lavoro
			bool bDone = true ;
			int wI = 0, wII = 0;
			TreeNode tn;

			while (bDone)
			{
				bDone = false;
				for (int i = 1; i < Nodes.Count; i++)
				{
					// Each Name must parse as an integer, or Int32.Parse throws.
					wI = Int32.Parse(Nodes[i - 1].Name);
					wII = Int32.Parse(Nodes[i].Name);
					if (wII < wI)
					{
						tn = Nodes[i];
						Nodes.Remove(tn);
						Nodes.Insert(i-1, tn);
						bDone = true;
					}							
				}
			}
		}
			
		#endregion
		#region Method InsertInTreeView()
		/// <summary>
		/// Places one image: under its sub-operation when work and side are positive, the
		/// sub-operation is not negative and the whole path exists; otherwise under the unassigned
		/// root, which is created on demand.
		/// </summary>
		private void InsertInTreeView(ToolImage toolImage)
		{
			UltraTreeNode tmp;

			int work = toolImage.CodWork;
			int subWork = toolImage.CodSubWork;
			int side = toolImage.CodSide;


			string wkstr = work.ToString();
			string swstr = subWork.ToString();
			string sdstr = side.ToString();

			// Icons are registered once per key, so a repeated key keeps the first icon.
			if ( !imgList.Images.ContainsKey( toolImage.Key ) )
				imgList.Images.Add( toolImage.Key, toolImage.Icon );
			
			if ( work > 0 && subWork >=0 && side > 0 )
			{
				string keyWork = Codified(new string[]{wkstr});
				string keySide = Codified(new string[]{wkstr,sdstr});
				string keySubWork = Codified(new string[]{wkstr,sdstr,swstr});

				// An image whose path is missing from the configured tree gets no node but stays
				// in imgColl.
				if (!treeToolImage.Nodes.Exists(keyWork)||
					!treeToolImage.Nodes[keyWork].Nodes.Exists(keySide)||
					!treeToolImage.Nodes[keyWork].Nodes[keySide].Nodes.Exists(keySubWork))
					return;

				UltraTreeNode nd = treeToolImage.Nodes[keyWork].Nodes[keySide].Nodes[keySubWork];

				tmp = nd.Nodes.Add(toolImage.Key, toolImage.Key);
				tmp.LeftImages.Add(imgList.Images[toolImage.Key]);

				// Used icons are marked red at insertion; UpdateColors repeats this check on Load.
				if (!IsFreeImage(toolImage.Key))
				{
					tmp.Override.NodeAppearance.BackColor = Color.Red;
					tmp.Override.SelectedNodeAppearance.BackColor = Color.Purple;
					return;
				}
			}
			else
			{
				if (!treeToolImage.Nodes.Exists(UNASSIGNED_KEY))
				{
					imgList.Images.Add(UNASSIGNED_KEY, Tecno.v2.Properties.Resources.Question);
					tmp = treeToolImage.Nodes.Add(UNASSIGNED_KEY, lang.GetMessage("!54UnAssigned") );
					tmp.LeftImages.Add(imgList.Images[UNASSIGNED_KEY]);
				}
				tmp = treeToolImage.Nodes[UNASSIGNED_KEY].Nodes.Add(toolImage.Key, toolImage.Key);
				tmp.LeftImages.Add(imgList.Images[toolImage.Key]);
			}

		}
			
		#endregion

		#region Methods for compatibility

		#region EnableWork
		/// <summary>
		/// Maps the three codes to names through the tool-definition file and reports whether the
		/// tree configuration has the matching enabled work, side and sub-operation chain.
		/// </summary>
		private bool IsEnableSubWork(int work, int side, int subWork)
		{
			XmlDocument  xmlDocTreeConf = new XmlDocument();
			XmlDocument  xmlDocToolTecno = new System.Xml.XmlDocument();
			
			string workname = GetWorkName(work);
			string sidename = GetSideName(side);
			string subworkname = GetSubWorkName(subWork);

			xmlDocTreeConf.Load(sTreeConf);
			string path = "//tooltree/node[@name='codWork' and @value='" + workname + "' and @enabled='1']"
				+ "/node[@name='codSide' and @value='" + sidename + "' and @enabled='1']"
				+ "/node[@name='codSubWork' and @value='" + subworkname + "' and @enabled='1']";

			if (xmlDocTreeConf.SelectNodes(path).Count == 0)
				return false;
			return true;
		}
			
		#endregion
		#region EnableSide
		/// <summary>
		/// Same check as IsEnableSubWork, stopping at the side level.
		/// </summary>
		private bool IsEnableSide(int work, int side)
		{
			XmlDocument  xmlDocTreeConf = new XmlDocument();
			XmlDocument  xmlDocToolTecno = new System.Xml.XmlDocument();
			
			string workname = GetWorkName(work);
			string sidename = GetSideName(side);
			xmlDocTreeConf.Load(sTreeConf);
			string path = "//tooltree/node[@name='codWork' and @value='" + workname + "' and @enabled='1']"
				+ "/node[@name='codSide' and @value='" + sidename + "' and @enabled='1']";

			if (xmlDocTreeConf.SelectNodes(path).Count == 0)
				return false;
			return true;
		}
			
		#endregion
		#region EnableWork
		private bool IsEnableWork(int work)
		{
			XmlDocument  xmlDocTreeConf = new XmlDocument();
			string workname = GetWorkName(work);
			// A code without a name in the tool-definition file counts as not enabled.
			if (workname == "" || workname == null)
				return false;
			
			xmlDocTreeConf.Load(sTreeConf);
			string path = "//tooltree/node[@name='codWork' and @value='" + workname + "' and @enabled='1']";
			if(xmlDocTreeConf.SelectNodes(path).Count == 0)
				return false;
			
			return true;			
		}
			
		#endregion
		#region IsFreeImage()
		/// <summary>
		/// The order of checks matters: the just-associated key is in use, the key recorded in
		/// tmpFree is free, and only then is the tool list searched with a case-sensitive
		/// comparison; Tools must be set before this runs.
		/// </summary>
		private bool IsFreeImage(string name)
		{
			if (name.Equals(tmpSelected))
				return false;
			if (name.Equals(tmpFree))
				return true;
			foreach (Tool to in tools.Tools)
			{
				string s = (string) to["codBmp"].Value;
				if (s.Equals(name))
					return false;
			}
			return true;
		}
			
		#endregion

		#endregion


		#region UpdateColors()
		/// <summary>
		/// Recolours every icon leaf, red (purple when selected) if in use and default if free;
		/// unassigned icons sit at level 1 and the rest at level 3, hence the two branches.
		/// </summary>
		private void UpdateColors()
		{
			foreach (UltraTreeNode parent in treeToolImage.Nodes)
			{				
				if (parent.Key == UNASSIGNED_KEY)
				{
					foreach (UltraTreeNode node in parent.Nodes)
					{
						if (IsFreeImage(node.Key))
						{
							node.Override.ResetNodeAppearance();
							node.Override.ResetSelectedNodeAppearance();
						}
						else
						{
							node.Override.NodeAppearance.BackColor = Color.Red;
							node.Override.SelectedNodeAppearance.BackColor = Color.Purple;
						}
					}
					continue;
				}
				foreach (UltraTreeNode Child in parent.Nodes)
				{										
					foreach (UltraTreeNode GrandChild in Child.Nodes)
					{
						foreach (UltraTreeNode node in GrandChild.Nodes)
						{
							if (IsFreeImage(node.Key))
							{
								node.Override.ResetNodeAppearance();
								node.Override.ResetSelectedNodeAppearance();
							}
							else
							{
									node.Override.NodeAppearance.BackColor = Color.Red;
									node.Override.SelectedNodeAppearance.BackColor = Color.Purple;
							}
						}						
					}
				}				
			}
		}
		#endregion

		#region IconAssociation
		/// <summary>
		/// Assigns the selected leaf to the tool in ToolStart: marks it as used, unmarks
		/// _imgRelease, records the new and previous keys, moves the node under the tool's codes,
		/// updates the image codes and raises ClickOk.
		/// </summary>
		private void IconAssociation()
		{
			UltraTreeNode sel = treeToolImage.SelectedNodes[0];
			sel.Override.NodeAppearance.BackColor = Color.Red;
			sel.Override.SelectedNodeAppearance.BackColor = Color.Purple;
			if (_imgRelease != null && _imgRelease != sel)
			{
				_imgRelease.Override.NodeAppearance.Reset();
				_imgRelease.Override.SelectedNodeAppearance.Reset();
			}
			tmpSelected = sel.Key;
		// True unless both static copy flags are set, so tmpFree normally becomes the tool's
		// current icon key.
		if(!ImgCopyProcedure || !ToolCopyProcedure)
			tmpFree = (string) toolStart["codBmp"].Value;
			// Unboxing with (short) requires these fields to hold Int16 values; any other boxed
			// type throws InvalidCastException.
			int work = (short) toolStart["codWork"].Value;
			int side = (short) toolStart["codSide"].Value;
			int subWork =(short) toolStart["codSubWork"].Value;
			string sWork = work.ToString();
			string sSide = side.ToString();
			string sSubWork = subWork.ToString();

			// NB.: Le foglie del treeview sono del terzo livello (children of children of children)

			// Se la foglia e in UNASSIGNED -> associa la foglia con le informazioni del tool aperto
			if (sel.Level == 1) // e in UnAssigned
			{
				treeToolImage.Nodes[UNASSIGNED_KEY].Nodes.Remove(sel);
			}
			else
			{
				string work1 = UnCodified(sel.Parent.Parent.Parent.Key)[0];
				string side1 = UnCodified(sel.Parent.Parent.Key)[1];
				string subWork1 = UnCodified(sel.Parent.Key)[2];
				// If the leaf is already under the tool's own categories nothing moves; ClickOk is
				// raised and the selection restored.
				if (sWork == work1 && sSide == side1 && sSubWork == subWork1)
				{
					this.OnReturn();
					sel.Selected = true;
					return;
				}
				
				// rimuovo foglia
				string keyWork1 = Codified(new string[]{work1});
				string keySide1 = Codified(new string[]{work1,side1});
				string keySubWork1 = Codified(new string[]{work1,side1,subWork1});
				// The leaf is detached from its old parent before being added under the new one.
				treeToolImage.Nodes[keyWork1].Nodes[keySide1].Nodes[keySubWork1].Nodes.Remove(sel);
			}


			// riposiziono la foglia nella posizione corretta
			string keyWork = Codified(new string[]{sWork});
			string keySide = Codified(new string[]{sWork,sSide});
			string keySubWork = Codified(new string[]{sWork,sSide,sSubWork});

			// The tool's codes must match nodes built by CreateTreeStructure for this path to be
			// found.
			treeToolImage.Nodes[keyWork].Nodes[keySide].Nodes[keySubWork].Nodes.Add(sel);
			sel.Selected = true;

			imgColl[sel.Key].CodWork = work;
			imgColl[sel.Key].CodSide = side;
			imgColl[sel.Key].CodSubWork = subWork;
			collChanged = true;
			OnReturn();
		}
			
		#endregion
		#region GetNodesInfo
		/// <summary>
		/// Level 2 reads its own key and level 3 its parent's: a leaf under "_TPA_3_1_2" gives work
		/// 3, side 1 and sub-operation 2, while levels 0 and 1 give -1 for all three.
		/// </summary>
		private void GetInfoNode(UltraTreeNode sel, out int work, out int side, out int subWork)
		{
			if (sel.Level < 2)
			{work = side = subWork = -1; return;}
			if (sel.Level == 2)
			{
				work = Int32.Parse(UnCodified(sel.Parent.Parent.Key)[0]);
				side = Int32.Parse(UnCodified(sel.Parent.Key)[1]);
				subWork = Int32.Parse(UnCodified(sel.Key)[2]);
				return;
			}
			work = Int32.Parse(UnCodified(sel.Parent.Parent.Parent.Key)[0]);
			side = Int32.Parse(UnCodified(sel.Parent.Parent.Key)[1]);
			subWork = Int32.Parse(UnCodified(sel.Parent.Key)[2]);
		}
			
		#endregion

		#region updateBtnAbilitation()
		private void updateBtnAbilitation()
		{
			UltraTreeNode sel = null;
			if (treeToolImage.SelectedNodes.Count > 0)
				sel = treeToolImage.SelectedNodes[0];
			
			// Every button starts disabled; work and side nodes, and an empty selection, leave
			// them that way.
			btnAdd.Enabled = false;
			btnModify.Enabled = false;
			btnCut.Enabled = false;
			btnCopy.Enabled = false;
			btnPaste.Enabled = false;
			btnRemove.Enabled = false;
			btnReturn.Enabled = false;

			if (sel != null)
			{
				// Nodes that accept new icons, the unassigned root and the sub-operation nodes,
				// allow only Add and Paste.
				if ((sel.Level == 0 && sel.Key == UNASSIGNED_KEY) || sel.Level == 2)
				{
					btnAdd.Enabled = true;
					btnPaste.Enabled = _clipBoardTree != null ? true : false;
					btnCut.Enabled = false;
					btnCopy.Enabled = false;
					btnModify.Enabled = false;
					btnRemove.Enabled = false;
					btnReturn.Enabled = false;
					return;
				}
				// Icon leaves allow every edit, and OK is enabled for a free icon, for the tool's
				// current icon unless a copy is in progress, and for the icon just associated.
				if ((sel.Level == 1 && sel.Parent.Key == UNASSIGNED_KEY) || sel.Level == 3)
				{
					btnAdd.Enabled = true;
					btnPaste.Enabled = _clipBoardTree != null ? true : false;
					btnCut.Enabled = true;
					btnCopy.Enabled = true;
					btnModify.Enabled = true;
					btnRemove.Enabled = true;
					btnReturn.Enabled = IsFreeImage(sel.Key) ? true : false;
					if (treeToolImage.SelectedNodes.Count > 0 && toolStart != null && (String)toolStart["codBmp"].Value == this.treeToolImage.SelectedNodes[0].Key && !ImgCopyProcedure)
					{
						btnReturn.Enabled = true;
					}
					if (tmpSelected == sel.Key)
					{
						btnReturn.Enabled = true;
					}
					// Leaves under a sub-operation can be cut or removed only while free, whereas
					// unassigned leaves keep both enabled.
					if (sel.Level == 3)
					{
						btnCut.Enabled = IsFreeImage(sel.Key) ? true : false;
						btnRemove.Enabled = btnCut.Enabled;
					}
				}
			}
		}

        #endregion
        #region ManageToolImageModify()
	    /// <summary>
	    /// Opens the edit dialog on the selected leaf, taking the key from the node's Text, which
	    /// other methods keep equal to the key; with AllowEdit the dialog receives the collection
	    /// and may rename, otherwise only the icon can change.
	    /// </summary>
	    private void ManageToolImageModify(bool AllowEdit)
        {
			if (treeToolImage.SelectedNodes != null && treeToolImage.SelectedNodes.Count > 0)
			{
				string key = treeToolImage.SelectedNodes[0].Text;
				edit.IconImage = imgColl[key].Icon;
				edit.IconName = key;
				edit.ImageCollection = AllowEdit ? imgColl : null;
				edit.AllowEditName = AllowEdit;
				if (edit.ShowDialog(this) == DialogResult.OK)
				{
					imgColl[key].Icon = edit.IconImage;
					treeToolImage.SelectedNodes[0].LeftImages.Clear();
					treeToolImage.SelectedNodes[0].LeftImages.Add(edit.IconImage);
					collChanged = true;
					// The setter finds leaves only at level 3, so for an unassigned leaf the
					// selection and _imgRelease stay unchanged.
					SelectedToolImageKey = key;
					if (edit.AllowEditName)
					{
						// A rename removes the image and re-adds it under the new key, and the
						// imgList entry is replaced to match.
						ToolImage im = imgColl[key];
						imgColl.Remove(key);
						im.Key = edit.IconName;
						imgColl.Add(im);
						if (imgList.Images.ContainsKey(key))
							imgList.Images.RemoveByKey(key);
						imgList.Images.Add(im.Key, im.Icon);

						// The node's key and text change only when the names differ ignoring case.
						if (!edit.IconName.ToUpper(CultureInfo.InvariantCulture).Equals(key.ToUpper(CultureInfo.InvariantCulture)))
						{
							treeToolImage.SelectedNodes[0].Key = edit.IconName;
							treeToolImage.SelectedNodes[0].Text = edit.IconName;
						}
					}

					TreeFocus();
				}
			}
        }
        #endregion
        #region CheckUnAssigned
        /// <summary>
        /// Moves every unassigned icon that a tool already uses under that tool's categories and
        /// copies the tool's codes into the image; the first tool found with that key decides where
        /// it goes.
        /// </summary>
        private void CheckUnAssigned()
        {			
			UltraTreeNode child;
			string work1, side1, subWork1;
			
			List<UltraTreeNode> unassigned = new List<UltraTreeNode>();
			foreach (UltraTreeNode n in treeToolImage.Nodes[UNASSIGNED_KEY].Nodes)
				unassigned.Add(n);
			foreach (UltraTreeNode ch in unassigned)
			{					
				if (!IsFreeImage(ch.Key))
				{
					treeToolImage.Nodes[UNASSIGNED_KEY].Nodes.Remove(ch);
					child = ch;

					ToolImage image = imgColl[child.Key];

					foreach (Tool t in tools.Tools)
					{
						string codBmp = (String) t["codBmp"].Value;
						if (codBmp == child.Key)
						{
							// The tool's code fields are unboxed as Int16, as in IconAssociation.
							image.CodWork = (Int16) t["codWork"].Value;
							image.CodSide = (Int16) t["codSide"].Value;
							image.CodSubWork = (Int16) t["codSubWork"].Value;

							// Sposto la ToolImage
							work1 = image.CodWork.ToString();
							side1 = image.CodSide.ToString();
							subWork1 = image.CodSubWork.ToString();

							string keyWork1 = Codified(new string[]{work1});
							string keySide1 = Codified(new string[]{work1,side1});
							string keySubWork1 = Codified(new string[]{work1,side1,subWork1});

							treeToolImage.Nodes[keyWork1].Nodes[keySide1].Nodes[keySubWork1].Nodes.Add(child);

							break; // esco dal foreach per risparmiare tempo
						}
					}
				}
			}
        }
        #endregion 

		#region GetWorkName

		/// <summary>
		/// Returns the name attribute of the first codWork substitution whose value equals codWork,
		/// or an empty string when none matches or the attribute is missing.
		/// </summary>
		private string GetWorkName(int codWork)
		{
			XmlDocument  xmlDocToolTecno = new System.Xml.XmlDocument();

			string nameWork ="";
			
			xmlDocToolTecno.Load(sToolTecno);

			string path ="//tecno/tooldef/fielddef[@field='codWork']/subs[@value='" + codWork + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["name"] == null)
					break;
				nameWork = setnode.Attributes["name"].Value;
				break;
			}
			return nameWork;
		}
			
		#endregion
		#region Codwork
		
		/// <summary>
		/// Reverse lookup from name to value; returns -1 when nothing matches or the value
		/// attribute is missing, and a value that is not numeric makes Int32.Parse throw.
		/// </summary>
		private int GetWorkId(string name)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();
			string path;

			int retValue = -1;
			xmlDocToolTecno.Load(sToolTecno);

			path = "//tecno/tooldef/fielddef[@field='codWork']/subs[@name='" + name + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["value"] == null)
					break;
				retValue = Int32.Parse(setnode.Attributes["value"].Value);
				break;
			}
			return retValue;
		}
			
		#endregion
		#region GetWorkImage()
		/// <summary>
		/// The image name comes from the tool-definition file and is resolved under pathImage; an
		/// empty name still goes to GetTecnoImage.
		/// </summary>
		private Image GetWorkImage(int codWork)
		{
			return Utility.GetTecnoImage(pathImage + this.GetWorkImageName(codWork));			
		}
			
		#endregion

		#region GetWorkImageName()
		/// <summary>
		/// Returns the imageName attribute of the matching codWork substitution, or an empty
		/// string.
		/// </summary>
		private string GetWorkImageName(int codWork)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();

			string nameImage = "";
			xmlDocToolTecno.Load(sToolTecno);

			string path ="//tecno/tooldef/fielddef[@field='codWork']/subs[@value='" + codWork + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["imageName"] == null)
					break;
				nameImage = setnode.Attributes["imageName"].Value;
				break;
			}
			return nameImage;
		}
			
		#endregion
		#region GetWorkMessage()

		/// <summary>
		/// Two-step lookup: the substitution's messageId names a message in msgdef, and that
		/// message's id is looked up in langTecno with a "!" prefix; for example id "12" is looked
		/// up as "!12".
		/// </summary>
		private string GetWorkMessage(int codWork)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();
			string msgcode = "";
			string msgname = "";

			xmlDocToolTecno.Load(sToolTecno);

			string path ="//tecno/tooldef/fielddef[@field='codWork']/subs[@value='"+ codWork + "']";			

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["messageId"] == null)
					break;
				msgname = setnode.Attributes["messageId"].Value;
				break;
			}
		
			// lettura del relativo codice della stringa
			path = "//tecno/msgdef/message[@name='" + msgname + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["id"] == null)
					break;
				msgcode = setnode.Attributes["id"].Value;
				break;
			}
		
			return langTecno.GetMessage( "!" + msgcode );
		}
			
		#endregion

		#region GetSideName
		/// <summary>
		/// Same lookup as GetWorkName, over the codSide substitutions.
		/// </summary>
		private string GetSideName(int codSide)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();			
			
			string nameSide ="";
			
			xmlDocToolTecno.Load(sToolTecno);

			string path ="//tecno/tooldef/fielddef[@field='codSide']/subs[@value='" + codSide + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["name"] == null)
					break;
				nameSide = setnode.Attributes["name"].Value;
				break;
			}
			return nameSide;
		}
			
		#endregion
		#region GetSideId
		
		/// <summary>
		/// Same as GetWorkId for sides, with -1 when nothing matches.
		/// </summary>
		private int GetSideId(string nameSide)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();			
			string path;

			int retValue = -1;
			xmlDocToolTecno.Load(sToolTecno);
			
			path = "//tecno/tooldef/fielddef[@field='codSide']/subs[@name='" + nameSide + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["value"] == null)
					break;
				retValue = Int32.Parse(setnode.Attributes["value"].Value);
				break;
			}
			return retValue;
		}
			
		#endregion

		#region GetSideImage()
		/// <summary>
		/// Resolves the side's image name under pathImage.
		/// </summary>
		private Image GetSideImage(int codSide)
		{
			return Utility.GetTecnoImage( this.pathImage + this.GetSideImageName(codSide));			
		}
			
		#endregion
		#region GetSideImageName()
		/// <summary>
		/// Same as GetWorkImageName, over the codSide substitutions.
		/// </summary>
		private string GetSideImageName(int codSide)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();			
	
			string nameImage ="";
			
			xmlDocToolTecno.Load(sToolTecno);

			string path ="//tecno/tooldef/fielddef[@field='codSide']/subs[@value='" + codSide + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["imageName"] == null)
					break;
				nameImage = setnode.Attributes["imageName"].Value;
				break;
			}
			return nameImage;
		}
			
		#endregion
		#region GetSideMessage()
		
		/// <summary>
		/// Same two-step message lookup as GetWorkMessage, for sides.
		/// </summary>
		private string GetSideMessage(int codSide)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();
			string msgcode="";
			string msgname = "";

			xmlDocToolTecno.Load(sToolTecno);

			string path ="//tecno/tooldef/fielddef[@field='codSide']/subs[@value='"+ codSide + "']";
			
			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["messageId"] == null)
					break;
				msgname = setnode.Attributes["messageId"].Value;
				break;
			}
			
			// lettura del relativo codice della stringa
			path = "//tecno/msgdef/message[@name='" + msgname + "']";
			
			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["id"] == null)
					break;
				msgcode = setnode.Attributes["id"].Value;
				break;
			}
			
			return langTecno.GetMessage("!" + msgcode);
		}
			
		#endregion

		#region GetSubWorkName()
		/// <summary>
		/// Same lookup as GetWorkName, over the codSubWork substitutions.
		/// </summary>
		private string GetSubWorkName(int codSubWork)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();			
	
			string nameSubWork ="";

			xmlDocToolTecno.Load(sToolTecno);

			string path ="//tecno/tooldef/fielddef[@field='codSubWork']/subs[@value='" + codSubWork + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["name"] == null)
					break;
				nameSubWork = setnode.Attributes["name"].Value;
				break;
			}
			return nameSubWork;
		}
			
		#endregion
		#region  GetSubWorkId()
		
		/// <summary>
		/// Same as GetWorkId for sub-operations, with -1 when nothing matches.
		/// </summary>
		private int GetSubWorkId(string nameSubWork)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();	
			string path;

			int retValue = -1;

			xmlDocToolTecno.Load(sToolTecno);

			path = "//tecno/tooldef/fielddef[@field='codSubWork']/subs[@name='" + nameSubWork + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["value"] == null)
					break;
				retValue = Int32.Parse(setnode.Attributes["value"].Value);
				break;
			}
			return retValue;
		}
			
		#endregion
		#region GetSubWorkImage()
		/// <summary>
		/// Resolves the sub-operation's image name under pathImage.
		/// </summary>
		private Image GetSubWorkImage(int codSubWork)
		{
			return Utility.GetTecnoImage( this.pathImage + this.GetSubWorkImageName(codSubWork));			
		}
			
		#endregion

		#region GetSubWorkImageName()
		/// <summary>
		/// Same as GetWorkImageName, over the codSubWork substitutions.
		/// </summary>
		private string GetSubWorkImageName(int codSubWork)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();	
	
			string nameImage ="";

			xmlDocToolTecno.Load(sToolTecno);

			string path ="//tecno/tooldef/fielddef[@field='codSubWork']/subs[@value='" + codSubWork + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["imageName"] == null)
					break;
				nameImage = setnode.Attributes["imageName"].Value;
				break;
			}
			return nameImage;
		}
			
		#endregion
		#region GetSubWorkMessage()
		
		/// <summary>
		/// Same two-step message lookup as GetWorkMessage, for sub-operations.
		/// </summary>
		private string GetSubWorkMessage(int codSubWork)
		{
			XmlDocument xmlDocToolTecno = new System.Xml.XmlDocument();	
			string msgcode="";
			string msgname = "";

			xmlDocToolTecno.Load(sToolTecno);

			string path ="//tecno/tooldef/fielddef[@field='codSubWork']/subs[@value='"+ codSubWork + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["messageId"] == null)
					break;
				msgname = setnode.Attributes["messageId"].Value;
				break;
			}
		
			path = "//tecno/msgdef/message[@name='" + msgname + "']";

			foreach (XmlNode setnode in xmlDocToolTecno.SelectNodes(path))
			{
				if (setnode.Attributes["id"] == null)
					break;
				msgcode = setnode.Attributes["id"].Value;
				break;
			}
		
			return langTecno.GetMessage( "!" + msgcode );
		}
		#endregion


		#region Coded/UnCoded
		/// <summary>
		/// Joins the elements with underscores after a "_TPA_" prefix: {"3","1","2"} gives
		/// "_TPA_3_1_2", and an empty array gives "_TPA_".
		/// </summary>
		private string Codified(string[] elements)
		{
			string KeyGiven = "";
			foreach(string str in elements)
			{
				if(KeyGiven != "")
					KeyGiven = KeyGiven + "_" + str;
				else
					KeyGiven = str;
			}
			return "_TPA_" + KeyGiven;
		}

		/// <summary>
		/// Removes every "_TPA_" and splits on underscores, so index 0 is work, 1 side and 2
		/// sub-operation: "_TPA_3_1" gives {"3","1"}.
		/// </summary>
		private string[] UnCodified(string toUnCodify)
		{
			char[] tokenizer = new char[1]{'_'};
			toUnCodify = toUnCodify.Replace("_TPA_", "");
			return toUnCodify.Split(tokenizer);
		}
		#endregion

		#endregion

		#region Dispose e InitializeComponent
		/// <summary>
		/// Liberare le risorse in uso.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer-created components, including the image list, only when
			// disposing managed resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if (edit != null)
				{
					edit.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
			this.panel = new System.Windows.Forms.Panel();
			this.treeToolImage = new Infragistics.Win.UltraWinTree.UltraTree();
			this.btnCut = new System.Windows.Forms.Button();
			this.btnPaste = new System.Windows.Forms.Button();
			this.btnCanc = new System.Windows.Forms.Button();
			this.btnReturn = new System.Windows.Forms.Button();
			this.btnModify = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.btnCopy = new System.Windows.Forms.Button();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeToolImage)).BeginInit();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Controls.Add(this.btnCopy);
			this.panel.Controls.Add(this.treeToolImage);
			this.panel.Controls.Add(this.btnCut);
			this.panel.Controls.Add(this.btnPaste);
			this.panel.Controls.Add(this.btnCanc);
			this.panel.Controls.Add(this.btnReturn);
			this.panel.Controls.Add(this.btnModify);
			this.panel.Controls.Add(this.btnRemove);
			this.panel.Controls.Add(this.btnAdd);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(319, 282);
			this.panel.TabIndex = 0;
			// 
			// treeToolImage
			// 
			this.treeToolImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.treeToolImage.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
			this.treeToolImage.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.treeToolImage.LeftImagesSize = new System.Drawing.Size(32, 32);
			this.treeToolImage.Location = new System.Drawing.Point(0, 0);
			this.treeToolImage.Name = "treeToolImage";
			this.treeToolImage.Size = new System.Drawing.Size(225, 282);
			this.treeToolImage.TabIndex = 8;
			this.treeToolImage.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeToolImage_AfterSelect);
			this.treeToolImage.DoubleClick += new System.EventHandler(this.treeToolImage_DoubleClick);
			// 
			// btnCut
			// 
			this.btnCut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCut.Location = new System.Drawing.Point(231, 112);
			this.btnCut.Name = "btnCut";
			this.btnCut.Size = new System.Drawing.Size(88, 24);
			this.btnCut.TabIndex = 7;
			this.btnCut.Text = "!17Cut";
			this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
			// 
			// btnPaste
			// 
			this.btnPaste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPaste.Location = new System.Drawing.Point(231, 172);
			this.btnPaste.Name = "btnPaste";
			this.btnPaste.Size = new System.Drawing.Size(88, 24);
			this.btnPaste.TabIndex = 6;
			this.btnPaste.Text = "!19Paste";
			this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
			// 
			// btnCanc
			// 
			this.btnCanc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCanc.Location = new System.Drawing.Point(231, 258);
			this.btnCanc.Name = "btnCanc";
			this.btnCanc.Size = new System.Drawing.Size(88, 24);
			this.btnCanc.TabIndex = 5;
			this.btnCanc.Text = "!2Cancel";
			this.btnCanc.Click += new System.EventHandler(this.btnCanc_Click);
			// 
			// btnReturn
			// 
			this.btnReturn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnReturn.Location = new System.Drawing.Point(231, 226);
			this.btnReturn.Name = "btnReturn";
			this.btnReturn.Size = new System.Drawing.Size(88, 24);
			this.btnReturn.TabIndex = 4;
			this.btnReturn.Text = "!1OK";
			this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
			// 
			// btnModify
			// 
			this.btnModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnModify.Location = new System.Drawing.Point(231, 30);
			this.btnModify.Name = "btnModify";
			this.btnModify.Size = new System.Drawing.Size(88, 24);
			this.btnModify.TabIndex = 2;
			this.btnModify.Text = "!6Modify";
			this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRemove.Location = new System.Drawing.Point(231, 60);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(88, 24);
			this.btnRemove.TabIndex = 3;
			this.btnRemove.Text = "!5Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdd.Location = new System.Drawing.Point(231, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(88, 24);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "!4Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// imgList
			// 
			this.imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imgList.ImageSize = new System.Drawing.Size(32, 32);
			this.imgList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// btnCopy
			// 
			this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCopy.Location = new System.Drawing.Point(231, 142);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(88, 24);
			this.btnCopy.TabIndex = 9;
			this.btnCopy.Text = "!18Copy";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// ToolImageCollEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Name = "ToolImageCollEdit";
			this.Size = new System.Drawing.Size(319, 282);
			this.Load += new System.EventHandler(this.ToolImageCollEdit_Load);
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeToolImage)).EndInit();
			this.ResumeLayout(false);

		}




		#endregion
	}
}
