/*
 * Tests for the tool editor controls. The first builds the tool tree and checks the leaf texts
 * under each of its two roots. The second shows loaded tools in the tool view's property list and
 * writes edits back into a tool. Both find the control under test by walking all of its
 * descendants.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalneVo.Controls;
using RalneVo.Tecno.v2;
using Xunit;

public class ToolEditorTests
{
    /// <summary>
    /// Walks depth-first, yielding each parent before its children at any depth, so Single() below
    /// sees the whole control hierarchy.
    /// </summary>
    private static IEnumerable<Control> All(Control c)
    {
        foreach (Control child in c.Controls)
        {
            yield return child;
            foreach (Control grandChild in All(child))
                yield return grandChild;
        }
    }

    /// <summary>
    /// Same pre-order walk over tree nodes; a node with no children is a leaf, which is how the
    /// tree test picks out the tool entries.
    /// </summary>
    private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
    {
        foreach (TreeNode n in nodes)
        {
            yield return n;
            foreach (TreeNode child in All(n.Nodes))
                yield return child;
        }
    }

    [Fact]
    public void ToolTreeHangsEachToolUnderTheBranchOfItsKeyFields()
    {
        ToolTree tree = new ToolTree();

        Assert.True(tree.Init());
        // Single fails the test if the tree holds no TreeView or more than one.
        TreeView view = All(tree).OfType<TreeView>().Single();
        Assert.Equal(2, view.Nodes.Count);
        // tree: work (drill, saw) > subwork > tools, each shown as its display fields
        Assert.Equal(new[] { "T1001 Drill D10" }, All(view.Nodes[0].Nodes).Where(n => n.Nodes.Count == 0).Select(n => n.Text));
        Assert.Equal(new[] { "T1002 Blade D300" }, All(view.Nodes[1].Nodes).Where(n => n.Nodes.Count == 0).Select(n => n.Text));
    }

    [Fact]
    public void ToolViewShowsTheFieldsOfTheToolsKindAndWritesEditsBack()
    {
        DBTools db = new DBTools();
        Assert.True(db.Load());
        Tool drill = db.Tools[0];
        ToolView view = new ToolView();
        view.Tools = db;
        view.Init();

        Assert.True(view.ShowTool(drill));
        PropertyList list = All(view).OfType<PropertyList>().Single();
        // items in the order of the drill's view: ID, description, diameter[0], length[0], rotation (a combo), RPMs
        Assert.Equal("Drill D10", list.GetItemByID(1).Value);
        Assert.Equal(10.0, list.GetItemByID(2).Value);
        Assert.Equal("Diameter (mm)", list.GetItemByID(2).Name);
        Assert.Equal(PropertyType.Double, list.GetItemByID(2).Type);
        Assert.Equal(0, list.GetItemByID(4).Value);
        Assert.Equal(PropertyType.Int, list.GetItemByID(4).Type);

        // Item 2 maps to diameter[0] and item 4 to the rotation combo, so after GetToolData the
        // first diameter is 12.5, the other five stay 0, and rotDirection becomes the short 1.
        list.GetItemByID(2).Value = 12.5;
        list.GetItemByID(4).Value = 1;
        view.GetToolData(drill);
        Assert.Equal(new double[] { 12.5, 0, 0, 0, 0, 0 }, (double[])drill["diameter"].Value);
        Assert.Equal((short)1, drill["rotDirection"].Value);
        // The length was not edited, so it keeps its loaded 80.0.
        Assert.Equal(80.0, ((double[])drill["toolLength"].Value)[0]);
        // assigned by the view of this kind of tool
        Assert.Equal((short)1, drill["nTools"].Value);

        // a saw has another view: its second group holds no rotation
        Assert.True(view.ShowTool(db.Tools[1]));
        // The list found for the drill is reused here: the second ShowTool refills the same
        // PropertyList with the saw's names and types.
        Assert.Equal("Blade diameter (mm)", list.GetItemByID(2).Name);
        Assert.Equal(PropertyType.Int, list.GetItemByID(4).Type);
        Assert.Equal("Min RPM", list.GetItemByID(4).Name);
    }
}
