/*
 * A WinForms user control that lists the tools of a DBTools collection in an Infragistics tree.
 * The branch layout comes from the tree XML document, and labels, images and leaf display formats
 * are looked up in the tecno XML document. Init loads whichever collaborators were not assigned
 * beforehand, fills the message table and rebuilds the tree. It does this by recursing over the
 * branch definitions while carrying a stack of select fields; each leaf branch lists the tools
 * whose fields match every entry on that stack. Tool nodes are tagged with NodeToolStruct and
 * branch nodes with their XmlNode, and the methods tell the two apart by the tag's type name. In
 * configuring mode branches become check boxes that write their enabled flag back into the tree
 * XML. Machine tabs filter tools by nRecord. Cut, Copy and Paste share clipTool.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTabControl;
using RalneVo.ClassLibraries;
using RalneVo.DBConf.v2;

namespace RalneVo.Tecno.v2
{
	/// <summary>
	/// Summary description for ToolTree.
	/// </summary>
	public class ToolTree : System.Windows.Forms.UserControl
	{
		#region Constants

		/// <summary>
		/// File names joined to PrinefenIni.GetDirTecno() in Init, used only when the matching
		/// language or document was not assigned before Init runs.
		/// </summary>
		private const string TOOLTREE_FILENAME = "ToolTree.xml";
		private const string TOOLTECNO_FILENAME = "ToolTecno.xml";
		private const string TOOLS_LANG_FILENAME = "ToolTecno.xmlng";

		#endregion

		#region Private variables

		/// <summary>
		/// Holds the fielddef/subs definitions, the msgdef messages and the toolview display
		/// formats, all queried by XPath.
		/// </summary>
		private XmlDocument			xtecno;
		/// <summary>
		/// The /tooltree/node hierarchy; in configuring mode tree_AfterCheck edits its enabled
		/// attributes in place.
		/// </summary>
		private XmlDocument			xtree;
		/// <summary>
		/// Maps message names from msgdef to integer ids for lang.GetMessage; Init fills it only
		/// while it is empty.
		/// </summary>
		private Hashtable			messages;
		private bool				configuring;
		private bool				configChanged;
		/// <summary>
		/// True while Init rebuilds, so tree_AfterCheck and tabs_SelectedTabChanged ignore the
		/// events raised by programmatic changes.
		/// </summary>
		private bool				doingInit;
		private Line				line;
		/// <summary>
		/// 0 means no machine filter; any other value is compared with each tool's nRecord field in
		/// RecurseNode.
		/// </summary>
		private int					currentMachineID;
		private DBTools				tools;
		private ToolImageCollection toolImages;
		private PrinefenLanguage			lang;
		private bool				allowDragDrop;
		private bool				allowMachineSelect;
		/// <summary>
		/// Cut stores the original tool here and Copy stores a clone; Paste hands out a fresh clone
		/// each time, so one clip can be pasted many times.
		/// </summary>
		private Tool				clipTool;
		/// <summary>
		/// Assigned only in OnSelect, so it is null after a branch is selected.
		/// </summary>
		private Tool				selectedTool;

		private Infragistics.Win.UltraWinTree.UltraTree tree;
		private Infragistics.Win.UltraWinTabControl.UltraTabStripControl tabs;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Struct definitions

		/// <summary>
		/// One level of the branch filter. name is the tool field. valStr is the raw value
		/// attribute of the tree node, used to match toolview entries. val is the value from the
		/// matching subs definition, or empty, and is what tool fields are compared against.
		/// </summary>
		private struct SelectField
		{
			public SelectField( string name, string valStr, string val )
			{
				this.name = name;
				this.valStr = valStr;
				this.val = val;
			}

			public string name;
			public string valStr;
			public string val;
		}

		/// <summary>
		/// Tag of a tool leaf node: node is the toolview entry that formats its label in
		/// UpdateNode, tool is the displayed tool.
		/// </summary>
		private struct NodeToolStruct
		{
			public NodeToolStruct( XmlNode n, Tool t )
			{
				node = n;
				tool = t;
			}

			public XmlNode node;
			public Tool tool;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// ToolTree class constructor.
		/// </summary>
		public ToolTree()
		{
			InitializeComponent();

			// The control starts with no tabs, because Init builds machine tabs only when the tab
			// collection is empty.
			tabs.Tabs.Clear();

			messages = new Hashtable();
		}

		/// <summary>
		/// Dispose the resources used by ToolTree.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}


		/// <summary>
		/// True if the control is in configuring mode, false otherwise.
		/// </summary>
		[DefaultValue(false)]
		[Category("Behavior")]
		public bool Configuring
		{
			get
			{
				return configuring;
			}
			set
			{
				configuring = value;
			}
		}

		/// <summary>
		/// True if drag and drop of the tools is allowed, false if not.
		/// </summary>
		[DefaultValue(false)]
		[Category("Behavior")]
		public bool AllowDragDrop
		{
			get
			{
				return allowDragDrop;
			}
			set
			{
				allowDragDrop = value;
			}
		}

		/// <summary>
		/// Gets/Sets the ID of the currently selected machine.
		/// If the ToolTree is not configured to allow machine selection
		/// this is always 0.
		/// </summary>
		[Browsable(false)]
		public int SelectedMachineID
		{
			get
			{
				return currentMachineID;
			}
			set
			{
				// Tab keys are machine IDs written by Init; while tabs exist, an ID with no
				// matching tab leaves currentMachineID unchanged.
				if( tabs.Tabs.Count > 0 )
				{
					foreach( UltraTab tab in tabs.Tabs )
					{
						if( int.Parse( tab.Key ) == value )
						{
							currentMachineID = value;
							tab.Selected = true;
						}
					}
				}
				else
				{
					currentMachineID = value;
				}
			}
		}

		/// <summary>
		/// True if the ToolTree is configured to allow machine selection, false if not.
		/// </summary>
		[DefaultValue(false)]
		[Category("Behavior")]
		public bool AllowMachineSelect
		{
			get
			{
				return allowMachineSelect;
			}
			set
			{
				allowMachineSelect = value;
				// Turning selection off removes the tabs but keeps currentMachineID, so the last
				// machine filter still applies until the ID is set again.
				if( !allowMachineSelect && tabs.Tabs.Count > 0 )
				{
					tabs.Tabs.Clear();
				}
			}
		}

		/// <summary>
		/// True if configuration has changed, false otherwise.
		/// </summary>
		[Browsable(false)]
		public bool ConfigurationChanged
		{
			get
			{
				return configChanged;
			}
			set
			{
				configChanged = value;
			}
		}

		/// <summary>
		/// Gets/Sets the DBTools instance.
		/// </summary>
		[Browsable(false)]
		public DBTools Tools
		{
			get
			{
				return tools;
			}
			set
			{
				tools = value;
			}
		}

		/// <summary>
		/// Gets/Sets the ToolImageCollection instance.
		/// </summary>
		[Browsable(false)]
		public ToolImageCollection ToolImages
		{
			get
			{
				return toolImages;
			}
			set
			{
				toolImages = value;
			}
		}

		/// <summary>
		/// Sets the PrinefenLanguage instance used by ToolTree.
		/// </summary>
		[Browsable(false)]
		public PrinefenLanguage Language
		{
			set
			{
				lang = value;
			}
		}

		/// <summary>
		/// Gets/Sets the DBConf Line instance.
		/// </summary>
		[Browsable(false)]
		public Line Line
		{
			get
			{
				return line;
			}
			set
			{
				line = value;
			}
		}

		/// <summary>
		/// Gets/Sets the XmlDocument that contains the definition of the
		/// procedure and the tool fields.
		/// </summary>
		[Browsable(false)]
		public XmlDocument XmlTecno
		{
			get
			{
				return xtecno;
			}
			set
			{
				xtecno = value;
			}
		}

		/// <summary>
		/// Gets/Sets the XmlDocument that contains the definition of the tree.
		/// </summary>
		[Browsable(false)]
		public XmlDocument XmlTree
		{
			get
			{
				return xtree;
			}
			set
			{
				xtree = value;
				// A newly assigned document has no pending edits, so the change flag is reset.
				configChanged = false;
			}
		}

		/// <summary>
		/// True if a tool can be added to the DBTools instance, false otherwise.
		/// </summary>
		[Browsable(false)]
		public bool CanAdd
		{
			get
			{
				if( tree.SelectedNodes.Count > 0 )
				{
					UltraTreeNode node = tree.SelectedNodes[0];

					// A branch qualifies only when its name attribute is "codSubWork". The cast to
					// XmlNode is reached only for non-tool tags, because || stops at the first
					// true test.
					if( node.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" ||
						((XmlNode) node.Tag).Attributes[ "name" ].Value == "codSubWork" )
					{
						return Enabled;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// True if the selected tool can be modified, false otherwise.
		/// </summary>
		[Browsable(false)]
		public bool CanModify
		{
			get
			{
				if( tree.SelectedNodes.Count > 0 )
				{
					UltraTreeNode node = tree.SelectedNodes[0];

					// Only tool nodes can be modified; CanDelete, CanCut and CanCopy reuse this
					// result.
					if( node.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
					{
						return Enabled;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// True if the selected tool can be deleted, false otherwise.
		/// </summary>
		[Browsable(false)]
		public bool CanDelete
		{
			get
			{
				return CanModify;
			}
		}

		/// <summary>
		/// True if the selected tool can be cut from the DBTools instance, false otherwise.
		/// </summary>
		[Browsable(false)]
		public bool CanCut
		{
			get
			{
				return CanModify;
			}
		}

		/// <summary>
		/// True if the current tool can be copied, false otherwise.
		/// </summary>
		[Browsable(false)]
		public bool CanCopy
		{
			get
			{
				return CanModify;
			}
		}

		/// <summary>
		/// True if a tool can be pasted, false otherwise.
		/// </summary>
		[Browsable(false)]
		public bool CanPaste
		{
			get
			{
				if( clipTool != null )
				{
					if( CanAdd )
					{
						// The clipped tool must already carry the value of every select field on
						// the current path. For example, if the path requires a field to equal "2"
						// and the clip holds "3", pasting is refused.
						ArrayList selFields = GetCurrentSelectFields();
						foreach( SelectField @field in selFields )
						{
							if( clipTool[@field.name].Value.ToString() != @field.val )
							{
								return false;
							}
						}

						return Enabled;
					}					
				}

				return false;
			}
		}

		/// <summary>
		/// Gets/Sets the currently selected tool.
		/// </summary>
		[Browsable(false)]
		public Tool SelectedTool
		{
			get
			{
				return selectedTool;
			}
			set
			{
				// The tool is found by reference; a tool with no node, such as one filtered out by
				// machine, is ignored.
				UltraTreeNode node = FindNode( value );

				if( node != null )
				{
					tree.ActiveNode = node;
					node.Selected = true;
				}
			}
		}

		/// <summary>
		/// Initializes ToolTree.
		/// Creates the XmlDocument and the DBTools instance (if they
		/// havent been created already) and loads the various files
		/// needed.
		/// </summary>
		/// <returns>True is successfull, false otherwise.</returns>
		public bool Init()
		{
			// Keeps check-state assignments from counting as configuration changes and keeps the
			// tab selection below from re-entering Init.
			doingInit = true;

			if( line == null )
			{
				PrinefenLanguage dbConfLang = new PrinefenLanguage();
				dbConfLang.OpenRead( PrinefenIni.GetDirWsc() + "\\DBConf.xmlng" );
				line = new Line( dbConfLang );
				line.Load();
			}

			// Tabs are built once, only outside configuring mode and only when machine selection
			// is allowed. A machine gets a tab only if it is enabled and both ToolMin and ToolMax
			// are nonzero.
			if( line.Machines.Count > 0 && !configuring && allowMachineSelect )
			{
				if( tabs.Tabs.Count == 0 )
				{
					if( line.Machines.Count > 1 )
					{
						foreach( Machine m in line.Machines.Values )
						{
							if( m.Enabled && m.ToolMin != 0 && m.ToolMax != 0 )
							{
								tabs.Tabs.Add( m.ID.ToString(), m.Name );
							}
						}

						if( tabs.Tabs.Count > 0 )
						{
							// The first tab becomes the current machine. If no machine qualifies,
							// currentMachineID keeps its previous value.
							currentMachineID = int.Parse( tabs.Tabs[0].Key );
							tabs.Tabs[0].Selected = true;
						}
					}
					else
					{
						// With a single machine no tabs are shown and the filter is cleared, so
						// every tool is listed.
						currentMachineID = 0;
					}
				}
			}

			// Each collaborator is created only when it was not assigned from outside, so a host
			// can share one instance between several controls.
			if( tools == null )
			{
				tools = new DBTools();
				tools.Load();
			}

			if( lang == null )
			{
				lang = new PrinefenLanguage();
				lang.OpenRead( PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + TOOLS_LANG_FILENAME );
			}

			if( xtecno == null )
			{
				xtecno = new XmlDocument();
				xtecno.Load( PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + TOOLTECNO_FILENAME );
			}

			if( xtree == null )
			{
				xtree = new XmlDocument();
				xtree.Load( PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + TOOLTREE_FILENAME );
			}

			// Must follow the tools step, because the image collection is bound to the tools
			// instance before loading.
			if( toolImages == null )
			{
				toolImages = new ToolImageCollection();
				toolImages.DBTool = tools;
				toolImages.LoadFile();
			}

			configChanged = false;

			if( messages.Count == 0 )
			{
				// Hashtable.Add throws if two message definitions share a name; id must parse as
				// an integer.
				foreach( XmlNode messageDef in xtecno.SelectNodes( "/tecno/msgdef/message" ) )
				{
					messages.Add( messageDef.Attributes[ "name" ].Value,
						int.Parse( messageDef.Attributes[ "id" ].Value ) );
				}
			}

			// The whole tree and its selection are discarded on every call, so node references
			// held from before become stale.
			tree.BeginUpdate();

			tree.Nodes.Clear();
			tree.SelectedNodes.Clear();

			foreach( XmlNode branchNode in xtree.SelectNodes( "/tooltree/node" ) )
			{
				// Each top-level branch starts with an empty select field stack.
				RecurseNode( branchNode, tree.Nodes, new ArrayList(3) );
			}

			// Applies the ascending sort that RecurseNode set on leaf branches.
			tree.RefreshSort();
			tree.EndUpdate();

			doingInit = false;

			return true;
		}

		/// <summary>
		/// Adds a node for one branch element and pushes its select field. It then recurses into
		/// the child node elements with the same list and pops the field afterwards, so the list
		/// always holds the path from the root to the current branch. Outside configuring mode a
		/// disabled branch is skipped together with all of its descendants.
		/// </summary>
		private void RecurseNode( XmlNode node, TreeNodesCollection nodeColl, ArrayList selFields )
		{
			bool enabled = ( node.Attributes[ "enabled" ].Value == "1" );

			if( configuring || enabled )
			{
				string nodeName = node.Attributes[ "name" ].Value;
				string nodeValue = node.Attributes[ "value" ].Value;
				string nodeValueVal = "";

				UltraTreeNode newNode = nodeColl.Add();
				newNode.Tag = node;

				// Finds the subs definition for this field and value. For example, name
				// "codSubWork" with value "A" queries
				// /tecno/tooldef/fielddef[@field='codSubWork']/subs[@name='A'].
				XmlNode subDef = xtecno.SelectSingleNode( "/tecno/tooldef/fielddef[@field='" + nodeName +
					"']/subs[@name='" + nodeValue + "']" );

				if( subDef != null )
				{
					XmlAttribute msgAttr = subDef.Attributes[ "messageId" ];
					string msgId = ( msgAttr != null ) ? msgAttr.Value : null;
					if( msgId != null )
					{
						// The message name must exist in msgdef; otherwise the lookup yields null
						// and unboxing it throws.
						newNode.Text = lang.GetMessage( (int) messages[msgId] );
					}

					XmlAttribute imageAttr = subDef.Attributes[ "imageName" ];
					string imageName = ( imageAttr != null ) ? imageAttr.Value : null;
					if( imageName != null )
					{
						newNode.LeftImages.Add( Utility.GetTecnoImage(
							"\\UTE\\TREE\\" + subDef.Attributes[ "imageName" ].Value ) );
					}

					// This value is what a tool's field must equal to appear under the branch.
					nodeValueVal = subDef.Attributes[ "value" ].Value;
				}
				else
				{
					// Without a subs definition the raw value becomes the label, and val stays
					// empty, so only tools whose field text is empty match.
					newNode.Text = nodeValue;
				}

				// Add returns the index of the pushed entry, used to pop it once the children are
				// done.
				int count = selFields.Add( new SelectField( nodeName, nodeValue, nodeValueVal ) );

				if( configuring )
				{
					// Every branch shown in configuring mode gets a check box mirroring its
					// enabled flag; doingInit keeps these assignments from setting configChanged.
					newNode.Override.NodeStyle = NodeStyle.CheckBox;

					if( enabled )
					{
						newNode.CheckedState = System.Windows.Forms.CheckState.Checked;
					}
					else
					{
						newNode.CheckedState = System.Windows.Forms.CheckState.Unchecked;
					}
				}
				else
				{
					// Only branch elements with no child XML nodes receive tools.
					if( node.ChildNodes.Count == 0 )
					{
						newNode.Nodes.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;

						string allSelFields = "";
						foreach( SelectField f in selFields )
						{
							// For fields a and b with raw values 1 and 2 this builds "@a='1' and
							// @b='2' and "; cutting the last four characters removes the trailing
							// "and ".
							allSelFields += "@" + f.name + "='" + f.valStr + "' and ";
						}
						allSelFields = allSelFields.Substring( 0, allSelFields.Length - 4 );

						// The first toolview entry matching the whole path supplies the display
						// format for every tool under this branch.
						XmlNode toolViewNode = xtecno.SelectSingleNode( "/tecno/toolview/tool[" + 
							allSelFields + "]" );

						foreach( Tool t in tools.Tools )
						{
							bool addTool = true;
							
							// A tool is listed only if every field on the path equals the stored
							// val, compared as strings.
							foreach( SelectField field in selFields )
							{
								if( t[field.name].Value.ToString() != field.val )
								{
									addTool = false;
									break;
								}
							}

							if( addTool )
							{
								// nRecord is parsed as a short and compared with the selected
								// machine; an ID of 0 shows tools of all machines.
								if( ( currentMachineID == 0 ) || 
									( currentMachineID == short.Parse( t["nRecord"].Value.ToString() ) ) )
								{
									UltraTreeNode toolNode = newNode.Nodes.Add();
									toolNode.Tag = new NodeToolStruct( toolViewNode, t );
									UpdateNode( toolNode );
								}
							}
						}
					}
				}

				foreach( XmlNode childNode in node.SelectNodes( "node" ) )
				{
					RecurseNode( childNode, newNode.Nodes, selFields  );
				}

				// Pops this branch's field, so sibling branches see only their own path.
				selFields.RemoveAt( count );
			}
		}

		/// <summary>
		/// Updates the currently selected tool node.
		/// </summary>
		public void UpdateCurrentNode()
		{
			if( tree.SelectedNodes.Count > 0 )
			{
				UpdateNode( tree.SelectedNodes[0] );
			}
		}

		/// <summary>
		/// Builds the label from the display children of the toolview entry. Each child adds its
		/// prefix, the tool field value and its suffix, followed by a space, and the result is
		/// trimmed. For example, prefix "D", value "10" and suffix "mm" give "D10mm". The icon is
		/// replaced only when the trimmed codBmp value names a loaded image; otherwise the old
		/// image stays.
		/// </summary>
		private void UpdateNode( UltraTreeNode n )
		{
			if( n.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
			{
				Tool t = ((NodeToolStruct) n.Tag).tool;
				XmlNode node = ((NodeToolStruct) n.Tag).node;
				string nodeText = "";

				foreach( XmlNode childnode in node.SelectNodes( "display" ) )
				{
					if( childnode.Attributes[ "prefix" ] != null )
					{
						nodeText += (string) childnode.Attributes[ "prefix" ].Value;
					}
					if( childnode.Attributes[ "field" ] != null )
					{
						nodeText += t[ childnode.Attributes[ "field" ].Value ].Value.ToString();
					}
					if( childnode.Attributes[ "suffix" ] != null )
					{
						nodeText += (string) childnode.Attributes[ "suffix" ].Value;
					}

					nodeText += " ";
				}

				n.Text = nodeText.Trim();

				string imageName = t[ "codBmp" ].Value.ToString().Trim();

				if( toolImages.Contains( imageName ) )
				{
					n.LeftImages.Clear();
					n.LeftImages.Add( toolImages[ imageName ].Icon );
				}
			}
		}

		/// <summary>
		/// Removes the currently selected node.
		/// </summary>
		public void RemoveCurrentNode()
		{
			if( tree.SelectedNodes.Count > 0 )
			{
				// Cut calls this only on tool nodes, which always sit under a branch, so the
				// parent exists there and takes over the selection.
				UltraTreeNode parent = tree.SelectedNodes[0].Parent;
				tree.SelectedNodes[0].Remove();
				parent.Selected = true;
			}
		}

		/// <summary>
		/// Removes all brances that contain no leafs.
		/// </summary>
		public void RemoveEmptyBranches()
		{
			RemoveEmptyBranchesRecurse( tree.Nodes );
		}

		private void RemoveEmptyBranchesRecurse( TreeNodesCollection nodes )
		{
			// The nodes are copied to an array first, because removing items while enumerating the
			// live collection would break the enumeration.
			UltraTreeNode[] nodeArray = new UltraTreeNode[nodes.Count];
			nodes.CopyTo( nodeArray, 0 );

			foreach( UltraTreeNode n in nodeArray )
			{
				if( n.Tag.GetType().ToString() != "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
				{
					// Tool nodes are never removed. A branch goes if it is empty, or if it becomes
					// empty once its own empty branches are gone. For example, if branch A holds
					// only an empty branch B, B is removed and then A.
					if( n.Nodes.Count == 0 )
					{
						nodes.Remove( n );
					}
					else
					{
						RemoveEmptyBranchesRecurse( n.Nodes );
						if( n.Nodes.Count == 0 )
						{
							nodes.Remove( n );
						}
					}
				}
			}
		}

		/// <summary>
		/// Update all tool images.
		/// </summary>
		public void UpdateToolsImages()
		{			
			foreach( UltraTreeNode node in tree.Nodes )
			{
				UpdateToolsImagesRecurse( node );
			}
		}

		/// <summary>
		/// Tool nodes live only under branches, so the recursion descends through branches only.
		/// </summary>
		private void UpdateToolsImagesRecurse( UltraTreeNode n )
		{
			if( n.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
			{
				Tool t = ((NodeToolStruct) n.Tag).tool;

				string imageName = t[ "codBmp" ].Value.ToString().Trim();

				if( toolImages.Contains( imageName ) )
				{
					n.LeftImages.Clear();
					n.LeftImages.Add( toolImages[ imageName ].Icon );
				}
			}
			else
			{
				if( n.Nodes.Count > 0 )
				{
					foreach( UltraTreeNode child in n.Nodes )
					{
						UpdateToolsImagesRecurse( child );
					}
				}
			}
		}

		/// <summary>
		/// Adds a tool to the DBTools instance.
		/// </summary>
		/// <returns>The new tool.</returns>
		public Tool AddTool()
		{
			if( tree.SelectedNodes.Count > 0 )
			{
				ArrayList selFields = GetCurrentSelectFields();
				// Every select field on the current path is copied into the new tool, so the tool
				// passes the leaf filter of the branch it was created from; no tree node is added
				// here.
				Tool t = tools.NewTool();
				foreach( SelectField field in selFields )
				{
					t[field.name].Value = field.val;
				}

				return t;
			}
			return null;
		}

		/// <summary>
		/// Makes sure the specified tool is visible.
		/// </summary>
		/// <param name="t">The tool to ensure visible.</param>
		public void EnsureToolVisible( Tool t )
		{
			EnsureToolVisibleRecurse( tree.Nodes, t );
		}

		/// <summary>
		/// Depth-first search by reference that stops at the first match; the boolean result tells
		/// each outer level to stop as well.
		/// </summary>
		private bool EnsureToolVisibleRecurse( TreeNodesCollection nodes, Tool t )
		{
			foreach( UltraTreeNode node in nodes )
			{
				if( node.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
				{
					if( ((NodeToolStruct) node.Tag).tool == t )
					{
						tree.ActiveNode = node;
						node.BringIntoView();
						node.Selected = true;
						return true;
					}
				}
				else
				{
					if( node.Nodes.Count > 0 )
					{
						if( EnsureToolVisibleRecurse( node.Nodes, t ) )
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Cuts the currently selected tool from the current tree and the tools
		/// instance.
		/// </summary>
		public void Cut()
		{
			if( tree.SelectedNodes.Count > 0 )
			{
				if( tree.SelectedNodes[0].Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
				{
					// Cut keeps the original object, removes it from the tool collection and drops
					// its node.
					clipTool = ((NodeToolStruct) tree.SelectedNodes[0].Tag).tool;
					tools.Tools.Remove( clipTool );
					RemoveCurrentNode();
				}
			}
		}

		/// <summary>
		/// Copies the currently selected tool.
		/// </summary>
		public void Copy()
		{
			// The static flag is set on every call, whether or not a tool node is selected.
			ToolImageCollEdit.ToolCopyProcedure = true;

			if( tree.SelectedNodes.Count > 0 )
			{
				if( tree.SelectedNodes[0].Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
				{
					clipTool = ((NodeToolStruct) tree.SelectedNodes[0].Tag).tool.Clone();
				}
			}
		}

		/// <summary>
		/// Pastes the last copied or cut tool.
		/// </summary>
		/// <returns>The pasted tool.</returns>
		public Tool Paste()
		{
			// Each paste yields a new clone; CanPaste reports false while clipTool is null.
			return clipTool.Clone();
		}

		/// <summary>
		/// Walks the XML ancestors from the selected branch, or from a tool's parent branch, until
		/// it reaches an element not named node. The list is therefore ordered leaf to root, the
		/// reverse of RecurseNode's, which does not matter for field matching. It needs a selected
		/// node; callers check SelectedNodes first.
		/// </summary>
		private ArrayList GetCurrentSelectFields()
		{
			// get a clone of the select fields of the current node
			XmlNode node;

			if( tree.SelectedNodes[0].Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
			{
				node = (XmlNode) tree.SelectedNodes[0].Parent.Tag;
			}
			else
			{
				node = (XmlNode) tree.SelectedNodes[0].Tag;
			}

			ArrayList selFields = new ArrayList(3);
			while( node.Name == "node" )
			{
				string name = node.Attributes[ "name" ].Value;
				string val = node.Attributes[ "value" ].Value;
				string valVal = "";

				XmlNode subDef = xtecno.SelectSingleNode( "/tecno/tooldef/fielddef[@field='" + name +
					"']/subs[@name='" + val + "']" );
				if( subDef != null )
				{
					valVal = subDef.Attributes[ "value" ].Value;
				}

				selFields.Add( new SelectField( name, val, valVal ) );

				node = node.ParentNode;
			}

			return selFields;
		}

		/// <summary>
		/// Blocks the specified tool, it will be displayed red in the tree.
		/// </summary>
		/// <param name="t">The tool to block.</param>
		public void BlockTool( Tool t )
		{
			// Red marks a blocked tool; IsToolBlocked and tree_SelectionDragStart both test for
			// exactly Color.Red, so the colour must change in all three places together.
			SetToolBgRecurse( tree.Nodes, t, Color.Red, Color.Purple );
		}

		/// <summary>
		/// Unblocks the blocked tool.
		/// </summary>
		/// <param name="t">The blocked tool.</param>
		public void UnBlockTool( Tool t )
		{
			SetToolBgRecurse( tree.Nodes, t, 
				SystemColors.ControlLightLight, SystemColors.Highlight );
		}

		/// <summary>
		/// Recolours only the first node that holds the tool and returns whether it was found, so
		/// outer levels stop searching.
		/// </summary>
		private bool SetToolBgRecurse( TreeNodesCollection nodes, Tool t, Color c1, Color c2 )
		{
			bool result = false;

			foreach( UltraTreeNode node in nodes )
			{
				if( node.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
				{
					if( ((NodeToolStruct) node.Tag).tool != t )
					{
						continue;
					}

					node.Override.NodeAppearance.BackColor = c1;
					node.Override.SelectedNodeAppearance.BackColor = c2;
					result = true;
					break;					
				}
				else
				{
					if( node.Nodes.Count > 0 )
					{
						if( SetToolBgRecurse( node.Nodes, t, c1, c2 ) )
						{
							result = true;
							break;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Gets whether the specified tool is blocked or not.
		/// </summary>
		/// <returns>True if the tool is blocked, false otherwise.</returns>
		public bool IsToolBlocked( Tool t )
		{
			return IsToolBlockedRecurse( tree.Nodes, t );
		}

		private bool IsToolBlockedRecurse( TreeNodesCollection nodes, Tool t )
		{
			bool result = false;

			foreach( UltraTreeNode node in nodes )
			{
				if( node.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
				{
					if( ((NodeToolStruct) node.Tag).tool != t )
					{
						continue;
					}

					if( node.Override.NodeAppearance.BackColor == Color.Red )
					{
						result = true;
						break;
					}
				}
				else
				{
					if( node.Nodes.Count > 0 )
					{
						if( IsToolBlockedRecurse( node.Nodes, t ) )
						{
							result = true;
							break;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Makes the specified tool visible or hides it.
		/// </summary>
		/// <param name="t">The tool to show/hide.</param>
		/// <param name="show">True to show, false to hide.</param>
		public void ToolShow( Tool t, bool show )
		{
			ToolShowRecurse( tree.Nodes, t, show );
		}

		private bool ToolShowRecurse( TreeNodesCollection nodes, Tool t, bool show )
		{
			bool result = false;
			// Records the last branch visited at this level; when the tool is found inside a
			// branch, the loop breaks there, so this is the branch on the tool's path.
			UltraTreeNode parentNode = null;

			foreach( UltraTreeNode node in nodes )
			{
				if( node.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
				{
					if( ((NodeToolStruct) node.Tag).tool != t )
					{
						continue;
					}

					node.Visible = show;
					result = true;
					break;
				}
				else
				{
					parentNode = node;
					
					if( node.Nodes.Count > 0 )
					{
						if( ToolShowRecurse( node.Nodes, t, show ) )
						{
							result = true;
							break;
						}
					}
				}
			}

			if( parentNode != null )
			{
				// A branch stays visible only if its XML entry is enabled and it has at least one
				// visible child. Because each recursion level repeats this on return, branches
				// along the whole path are recomputed. If the tool is not found, the last branch
				// of the level is still recomputed.
				bool parentVisible = false;

				if( ((XmlNode) parentNode.Tag).Attributes[ "enabled" ].Value == "1" &&
					parentNode.Nodes.Count > 0 )
				{
					foreach( UltraTreeNode n in parentNode.Nodes )
					{
						if( n.Visible )
						{
							parentVisible = true;
							break;
						}
					}
				}

				parentNode.Visible = parentVisible;
			}

			return result;
		}

		/// <summary>
		/// Returns the node associated with a tool.
		/// </summary>
		/// <param name="t">The tool to find.</param>
		/// <returns>The found node, null if not found.</returns>
		private UltraTreeNode FindNode( Tool t )
		{
			return FindNodeRecurse( tree.Nodes, t );
		}

		/// <summary>
		/// Recursion method for FindNode method.
		/// </summary>
		private UltraTreeNode FindNodeRecurse( TreeNodesCollection nodes, Tool t )
		{
			foreach( UltraTreeNode node in nodes )
			{
				if( node.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
				{
					if( ((NodeToolStruct) node.Tag).tool != t )
					{
						continue;
					}

					return node;
				}
				else
				{
					if( node.Nodes.Count > 0 )
					{
						UltraTreeNode found = FindNodeRecurse( node.Nodes, t );
						if( found != null )
						{
							return found;
						}
					}
				}
			}

			return null;		
		}

		/// <summary>
		/// Expands all tree nodes.
		/// </summary>
		public void ExpandAll()
		{
			tree.ExpandAll();
		}

		/// <summary>
		/// Hides all tree nodes.
		/// </summary>
		public void HideAllNodes()
		{
			HideAllNodesRecurse( tree.Nodes );		
		}

		/// <summary>
		/// Recursion method for HideAllNodes method.
		/// </summary>
		/// <param name="nodes"></param>
		public void HideAllNodesRecurse( TreeNodesCollection nodes )
		{			
			// Hides every branch and tool; ToolShow can later reveal single tools, recomputing the
			// branches on their path.
			foreach( UltraTreeNode node in nodes )
			{
				node.Visible = false;

				if( node.Nodes.Count > 0 )
				{
					HideAllNodesRecurse( node.Nodes );
				}
			}
		}

		/// <summary>
		/// Occurs when a tool has been selected.
		/// </summary>
		[Category("Action")]
		public event ToolTree.ToolEventHandler ToolSelect;

		private void OnSelect( Tool t )
		{
			// Stored before the event is raised, so handlers reading SelectedTool already see the
			// new value.
			selectedTool = t;

			if( ToolSelect != null )
			{
				ToolSelect( this, new ToolEventArgs( t ) );
			}
		}

		/// <summary>
		/// Occurs when a tool has been double clicked.
		/// </summary>
		[Category("Action")]
		public event ToolTree.ToolEventHandler ToolDoubleClick;

		private void OnDoubleClick( Tool t )
		{
			if( ToolDoubleClick != null )
			{
				ToolDoubleClick( this, new ToolEventArgs( t ) );
			}
		}

		/// <summary>
		/// Occurs when a machine has been selected.
		/// </summary>
		[Category("Action")]
		public event ToolTree.MachineEventHandler SelectedMachineChanged;

		private void OnMachineSelected( int machineID )
		{
			if( SelectedMachineChanged != null )
			{
				SelectedMachineChanged( this, machineID );
			}
		}

		/// <summary>
		/// Delegate for tool events.
		/// </summary>
		public delegate void ToolEventHandler( object sender, ToolEventArgs e );

		/// <summary>
		/// Delegate for machine events.
		/// </summary>
		public delegate void MachineEventHandler( object sender, int machineID );

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// The tree is the tab strip's shared control, so one tree serves every machine tab and the
		/// tabs only change the filter used by Init.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
			Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
			this.tree = new Infragistics.Win.UltraWinTree.UltraTree();
			this.tabs = new Infragistics.Win.UltraWinTabControl.UltraTabStripControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			((System.ComponentModel.ISupportInitialize)(this.tree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabs)).BeginInit();
			this.tabs.SuspendLayout();
			this.ultraTabSharedControlsPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tree
			// 
			this.tree.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.HideSelection = false;
			this.tree.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tree.LeftImagesSize = new System.Drawing.Size(32, 32);
			this.tree.Location = new System.Drawing.Point(0, 0);
			this.tree.Name = "tree";
			_override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.SingleAutoDrag;
			_override1.Sort = Infragistics.Win.UltraWinTree.SortType.None;
			this.tree.Override = _override1;
			this.tree.Size = new System.Drawing.Size(158, 147);
			this.tree.TabIndex = 0;
			this.tree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.tree_AfterSelect);
			this.tree.SelectionDragStart += new System.EventHandler(this.tree_SelectionDragStart);
			this.tree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tree_KeyDown);
			this.tree.DoubleClick += new System.EventHandler(this.tree_DoubleClick);
			this.tree.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.tree_AfterCheck);
			// 
			// tabs
			// 
			this.tabs.Controls.Add(this.ultraTabSharedControlsPage1);
			this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabs.Location = new System.Drawing.Point(0, 0);
			this.tabs.Name = "tabs";
			this.tabs.SharedControls.AddRange(new System.Windows.Forms.Control[] {
				this.tree});
			this.tabs.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.tabs.Size = new System.Drawing.Size(160, 168);
			this.tabs.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.StateButtons;
			this.tabs.TabIndex = 1;
			this.tabs.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.BottomLeft;
			this.tabs.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabs_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Controls.Add(this.tree);
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(1, 1);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(158, 147);
			// 
			// ToolTree
			// 
			this.Controls.Add(this.tabs);
			this.Name = "ToolTree";
			this.Size = new System.Drawing.Size(160, 168);
			((System.ComponentModel.ISupportInitialize)(this.tree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabs)).EndInit();
			this.tabs.ResumeLayout(false);
			this.ultraTabSharedControlsPage1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Private control event handlers

		private void tree_AfterSelect( object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			if( e.NewSelections.Count > 0 )
			{
				UltraTreeNode node = e.NewSelections[ 0 ];

				// Selecting a branch raises ToolSelect with null.
				if( node.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
				{
					OnSelect( ((NodeToolStruct) node.Tag).tool );
				}
				else
				{
					OnSelect( null );
				}
			}
		}

		/// <summary>
		/// Writes "1" or "0" into the enabled attribute of the branch's XML node and marks the
		/// configuration as changed; xtree is only edited in memory here.
		/// </summary>
		private void tree_AfterCheck(object sender, NodeEventArgs e)
		{
			if( !doingInit )
			{
				configChanged = true;

				string val;
				if( e.TreeNode.CheckedState == System.Windows.Forms.CheckState.Checked )
					val = "1";
				else
					val = "0";

				((XmlNode) e.TreeNode.Tag).Attributes[ "enabled" ].Value = val;
			}
		}

		private void tree_DoubleClick(object sender, System.EventArgs e)
		{
			if( tree.SelectedNodes.Count > 0 )
			{
				UltraTreeNode node = tree.SelectedNodes[ 0 ];
				UltraTreeNode nodeAtCursor = tree.GetNodeFromPoint( tree.PointToClient( Control.MousePosition ) );

				// A double click counts only when the pointer is over the selected node, so
				// double-clicking elsewhere does not act on the previous selection.
				if( nodeAtCursor == node )
				{
					if( node.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
					{
						OnDoubleClick( ((NodeToolStruct) node.Tag).tool );
					}
				}
			}		
		}

		private void tree_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter on a selected tool node raises the same event as a double click.
			if( e.KeyCode == Keys.Enter )
			{
				if( tree.SelectedNodes.Count > 0 )
				{
					UltraTreeNode node = tree.SelectedNodes[ 0 ];

					if( node.Tag.GetType().ToString() == "RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
					{
						OnDoubleClick( ((NodeToolStruct) node.Tag).tool );
					}
				}
			}
		}

		private void tree_SelectionDragStart(object sender, EventArgs e)
		{
			if( allowDragDrop )
			{
				// Only unblocked tool nodes can be dragged; the drag carries the tool object under
				// the "RalneVo.Tecno.v2.Tool" format as a copy.
				if( tree.ActiveNode.Tag.GetType().ToString() ==
					"RalneVo.Tecno.v2.ToolTree+NodeToolStruct" )
				{
					if( tree.ActiveNode.Override.NodeAppearance.BackColor != Color.Red )
					{
						DataObject data = new DataObject( "RalneVo.Tecno.v2.Tool",
							((NodeToolStruct) tree.ActiveNode.Tag).tool );

						DoDragDrop( data, DragDropEffects.Copy );
					}
				}
			}
		}
		
		private void tabs_SelectedTabChanged( object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
			// Ignored during Init, so the first-tab selection made there does not recurse.
			if( !doingInit )
			{
				currentMachineID = int.Parse( e.Tab.Key );

				// Rebuilds the tree for the new machine, clears the selection through
				// OnSelect(null), then reports the machine change.
				Init();
				OnSelect( null );
				OnMachineSelected( currentMachineID );
			}
		}

		#endregion
	}
}
