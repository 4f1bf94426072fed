// Stand-in for Infragistics.Win.UltraWinTree (third-party control, not served by any registry): a tree
// of keyed nodes on the WinForms TreeView. Each node keeps its children in its own list; the TreeView
// shows the visible ones, in that order; a node shows its first left image and its NodeAppearance
// colours (the selected-node colours are kept, the TreeView draws its own selection). Only the
// members that the parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Imitates the UltraWinTree tree on a WinForms TreeView. Each TreeNodesCollection keeps its
    /// nodes in its own list and copies the visible ones into the TreeView's node list. Changing a
    /// node's NodeStyle, node colours, left images or Visible redraws that node and its children.
    /// Left images are added on demand to one ImageList that the tree keeps, where index 0 is a
    /// blank image, and nodes are sorted only when RefreshSort is called.
    /// </summary>
    public enum SelectType { Default, None, Single, SingleAutoDrag, Extended, ExtendedAutoDrag }

    public enum SortType { Default, None, Ascending, Descending }

    public enum NodeStyle { Default, Standard, CheckBox, CheckBoxTriState, OptionButton, Synchronized }

    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections)
        {
            NewSelections = newSelections;
        }

        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node)
        {
            TreeNode = node;
        }

        public UltraTreeNode TreeNode { get; private set; }
    }

    /// <summary>Columns of a tree in grid view; the TreeView shows only the nodes' text.</summary>
    public class UltraTreeColumnSet
    {
    }

    public class ColumnSettings
    {
        public UltraTreeColumnSet RootColumnSet { get; set; }
    }

    /// <summary>Settings of a tree, a node, or a node's children.</summary>
    public class Override
    {
        private NodeStyle _nodeStyle;

        public Override()
        {
            NodeAppearance = new Appearance();
            SelectedNodeAppearance = new Appearance();
            NodeAppearance.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        /// <summary>
        /// The SelectionType is only stored in this stub, and the TreeView never holds more than
        /// one selected node, unlike UltraTree, where Extended selection keeps several nodes in
        /// SelectedNodes.
        /// </summary>
        public SelectType SelectionType { get; set; }

        public SortType Sort { get; set; }

        public Appearance NodeAppearance { get; private set; }

        public Appearance SelectedNodeAppearance { get; private set; }

        public NodeStyle NodeStyle
        {
            get { return _nodeStyle; }
            set { _nodeStyle = value; OnChanged(); }
        }

        public void ResetNodeAppearance()
        {
            NodeAppearance.Reset();
        }

        public void ResetSelectedNodeAppearance()
        {
            SelectedNodeAppearance.Reset();
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    public class UltraTree : TreeView, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        private readonly TreeNodesCollection _nodes;
        private readonly ImageList _leftImages = new ImageList();
        private readonly Dictionary<Image, int> _leftImageIndex = new Dictionary<Image, int>();

        public UltraTree()
        {
            _nodes = new TreeNodesCollection(this, null);
            Override = new Override();
            ColumnSettings = new ColumnSettings();
            _leftImages.ColorDepth = ColorDepth.Depth32Bit;
            base.AfterSelect += (s, e) =>
            {
                if (AfterSelect != null)
                    AfterSelect(this, new SelectEventArgs(SelectedNodes));
            };
            base.AfterCheck += (s, e) =>
            {
                if (AfterCheck != null && e.Node is UltraTreeNode)
                    AfterCheck(this, new NodeEventArgs((UltraTreeNode)e.Node));
            };
            ItemDrag += (s, e) =>
            {
                if (SelectionDragStart != null)
                    SelectionDragStart(this, EventArgs.Empty);
            };
        }

        public new event AfterNodeSelectEventHandler AfterSelect;

        public new event AfterNodeChangedEventHandler AfterCheck;

        public event EventHandler SelectionDragStart;

        public new TreeNodesCollection Nodes
        {
            get { return _nodes; }
        }

        public Override Override { get; set; }

        public ColumnSettings ColumnSettings { get; private set; }

        /// <summary>The images that the application keeps with the tree; nodes show their LeftImages.</summary>
        public new ImageList ImageList { get; set; }

        public Size LeftImagesSize
        {
            get { return _leftImages.ImageSize; }
            set
            {
                _leftImages.ImageSize = value;
                _leftImageIndex.Clear();
                _leftImages.Images.Clear();
            }
        }

        public Color ImageTransparentColor
        {
            get { return _leftImages.TransparentColor; }
            set { _leftImages.TransparentColor = value; }
        }

        /// <summary>The selected node: the TreeView selects one node at a time.</summary>
        public SelectedNodesCollection SelectedNodes
        {
            get { return new SelectedNodesCollection(this); }
        }

        public UltraTreeNode ActiveNode
        {
            get { return SelectedNode as UltraTreeNode; }
            set { SelectedNode = value; }
        }

        internal TreeNodeCollection ViewNodes
        {
            get { return base.Nodes; }
        }

        public UltraTreeNode GetNodeFromPoint(Point point)
        {
            return GetNodeAt(point) as UltraTreeNode;
        }

        /// <summary>Sorts by text every node list whose Sort (or the tree's) asks for it.</summary>
        public void RefreshSort()
        {
            BeginUpdate();
            _nodes.Sort(Override.Sort);
            EndUpdate();
        }

        /// <summary>The index of the image in the tree's image list; 0 is a blank image.</summary>
        internal int LeftImageIndex(Image image)
        {
            if (_leftImages.Images.Count == 0)
                _leftImages.Images.Add(new Bitmap(_leftImages.ImageSize.Width, _leftImages.ImageSize.Height));
            if (base.ImageList != _leftImages)
                base.ImageList = _leftImages;
            if (image == null)
                return 0;
            int index;
            if (!_leftImageIndex.TryGetValue(image, out index))
            {
                _leftImages.Images.Add(image);
                _leftImageIndex[image] = index = _leftImages.Images.Count - 1;
            }
            return index;
        }
    }

    public class SelectedNodesCollection : IEnumerable
    {
        private readonly UltraTree _tree;
        private readonly UltraTreeNode _node;

        internal SelectedNodesCollection(UltraTree tree)
        {
            _tree = tree;
            _node = tree.SelectedNode as UltraTreeNode;
        }

        public int Count
        {
            get { return _node == null ? 0 : 1; }
        }

        public UltraTreeNode this[int index]
        {
            get
            {
                if (index != 0 || _node == null)
                    throw new ArgumentOutOfRangeException("index");
                return _node;
            }
        }

        public void Clear()
        {
            _tree.SelectedNode = null;
        }

        public IEnumerator GetEnumerator()
        {
            if (_node != null)
                yield return _node;
        }
    }

    public class TreeNodesCollection : IEnumerable
    {
        private readonly UltraTree _tree;
        private readonly UltraTreeNode _parent;
        private readonly List<UltraTreeNode> _items = new List<UltraTreeNode>();

        internal TreeNodesCollection(UltraTree tree, UltraTreeNode parent)
        {
            _tree = tree;
            _parent = parent;
            Override = new Override();
        }

        public Override Override { get; private set; }

        public int Count
        {
            get { return _items.Count; }
        }

        public UltraTreeNode this[int index]
        {
            get { return _items[index]; }
        }

        /// <summary>The node with that key, or null.</summary>
        public UltraTreeNode this[string key]
        {
            get { return _items.Find(n => n.Key == key); }
        }

        internal UltraTree Tree
        {
            get { return _tree ?? (_parent == null ? null : _parent.Tree); }
        }

        internal UltraTreeNode ParentNode
        {
            get { return _parent; }
        }

        private TreeNodeCollection View
        {
            get
            {
                if (_parent != null)
                    return _parent.ViewNodes;
                return _tree.ViewNodes;
            }
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public UltraTreeNode Add()
        {
            return Add(null, string.Empty);
        }

        public UltraTreeNode Add(string key, string text)
        {
            var node = new UltraTreeNode(key, text);
            Add(node);
            return node;
        }

        public void Add(UltraTreeNode node)
        {
            node.Owner = this;
            _items.Add(node);
            if (node.Visible)
                View.Add(node);
            node.ApplyLook();
        }

        public void Clear()
        {
            foreach (UltraTreeNode n in _items)
                n.Owner = null;
            _items.Clear();
            View.Clear();
        }

        public void CopyTo(UltraTreeNode[] array, int index)
        {
            _items.CopyTo(array, index);
        }

        public void Remove(UltraTreeNode node)
        {
            _items.Remove(node);
            if (View.Contains(node))
                View.Remove(node);
            node.Owner = null;
        }

        /// <summary>Shows or hides the node in the TreeView, keeping the order of the list.</summary>
        internal void Show(UltraTreeNode node, bool visible)
        {
            bool shown = View.Contains(node);
            if (visible && !shown)
            {
                int at = 0;
                foreach (UltraTreeNode n in _items)
                {
                    if (n == node)
                        break;
                    if (n.Visible)
                        at++;
                }
                View.Insert(at, node);
                node.ApplyLook();
            }
            else if (!visible && shown)
            {
                View.Remove(node);
            }
        }

        internal void Sort(SortType inherited)
        {
            SortType sort = Override.Sort == SortType.Default ? inherited : Override.Sort;
            if (sort == SortType.Ascending || sort == SortType.Descending)
            {
                _items.Sort((a, b) => string.Compare(a.Text, b.Text, StringComparison.CurrentCulture)
                    * (sort == SortType.Descending ? -1 : 1));
                View.Clear();
                foreach (UltraTreeNode n in _items)
                    if (n.Visible)
                        View.Add(n);
            }
            foreach (UltraTreeNode n in _items)
                n.Nodes.Sort(inherited);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class UltraTreeNode : TreeNode
    {
        private readonly TreeNodesCollection _nodes;
        private bool _visible = true;

        public UltraTreeNode(string key, string text)
            : base(text)
        {
            Key = key;
            _nodes = new TreeNodesCollection(null, this);
            LeftImages = new ImagesCollection(this);
            Override = new Override();
            Override.Changed += (s, e) => ApplyLook();
        }

        public string Key { get; set; }

        public new TreeNodesCollection Nodes
        {
            get { return _nodes; }
        }

        public new UltraTreeNode Parent
        {
            get { return Owner == null ? null : Owner.ParentNode; }
        }

        public new int Level
        {
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }

        public Override Override { get; private set; }

        public ImagesCollection LeftImages { get; private set; }

        internal TreeNodesCollection Owner { get; set; }

        internal UltraTree Tree
        {
            get { return Owner == null ? null : Owner.Tree; }
        }

        internal TreeNodeCollection ViewNodes
        {
            get { return base.Nodes; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (Owner != null)
                    Owner.Show(this, value);
            }
        }

        public bool Selected
        {
            get { return TreeView != null && TreeView.SelectedNode == this; }
            set
            {
                if (value && TreeView != null)
                    TreeView.SelectedNode = this;
                else if (!value && Selected)
                    TreeView.SelectedNode = null;
            }
        }

        /// <summary>
        /// Indeterminate is stored as unchecked here, so it is never read back, unlike UltraTree,
        /// where a CheckBoxTriState node can hold Indeterminate.
        /// </summary>
        public CheckState CheckedState
        {
            get { return Checked ? CheckState.Checked : CheckState.Unchecked; }
            set { Checked = value == CheckState.Checked; }
        }

        public bool Expanded
        {
            get { return IsExpanded; }
            set
            {
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }

        public void BringIntoView()
        {
            EnsureVisible();
        }

        /// <summary>Takes the node out of its list and of the tree.</summary>
        public new void Remove()
        {
            if (Owner != null)
                Owner.Remove(this);
            else
                base.Remove();
        }

        /// <summary>A copy of the node and its children, in no list yet.</summary>
        public override object Clone()
        {
            var copy = new UltraTreeNode(Key, Text);
            copy.Tag = Tag;
            copy.Visible = Visible;
            copy.Override.NodeStyle = Override.NodeStyle;
            copy.Override.NodeAppearance.BackColor = Override.NodeAppearance.BackColor;
            copy.Override.NodeAppearance.ForeColor = Override.NodeAppearance.ForeColor;
            copy.Override.SelectedNodeAppearance.BackColor = Override.SelectedNodeAppearance.BackColor;
            foreach (Image i in LeftImages)
                copy.LeftImages.Add(i);
            foreach (UltraTreeNode child in Nodes)
                copy.Nodes.Add((UltraTreeNode)child.Clone());
            return copy;
        }

        /// <summary>Shows the node's colours, check box and first left image, and those of its children.</summary>
        internal void ApplyLook()
        {
            BackColor = Override.NodeAppearance.BackColor;
            ForeColor = Override.NodeAppearance.ForeColor;
            UltraTree tree = Tree;
            if (tree == null)
                return;
            // Only NodeStyle.CheckBox is acted on, and it turns on CheckBoxes for the whole
            // TreeView, so every node then shows a box and the tree keeps them after the style
            // changes. UltraTree instead draws a check box only on nodes whose style asks for one,
            // and draws option buttons or tri-state boxes for the other styles.
            if (Override.NodeStyle == NodeStyle.CheckBox && !tree.CheckBoxes)
                tree.CheckBoxes = true;
            if (LeftImages.Count > 0)
                ImageIndex = SelectedImageIndex = tree.LeftImageIndex(LeftImages[0]);
            else if (ImageIndex > 0)
                ImageIndex = SelectedImageIndex = 0;
            foreach (UltraTreeNode child in _nodes)
                child.ApplyLook();
        }
    }

    public class ImagesCollection : IEnumerable
    {
        private readonly UltraTreeNode _node;
        private readonly List<Image> _images = new List<Image>();

        internal ImagesCollection(UltraTreeNode node)
        {
            _node = node;
        }

        public int Count
        {
            get { return _images.Count; }
        }

        public Image this[int index]
        {
            get { return _images[index]; }
        }

        /// <summary>Adds an Image or an Icon.</summary>
        public void Add(object image)
        {
            Icon icon = image as Icon;
            _images.Add(icon != null ? icon.ToBitmap() : (Image)image);
            _node.ApplyLook();
        }

        public void Clear()
        {
            _images.Clear();
            _node.ApplyLook();
        }

        public IEnumerator GetEnumerator()
        {
            return _images.GetEnumerator();
        }
    }
}
