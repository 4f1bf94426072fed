/*
 * Checks the property list and edit box controls without showing a form. Text typed into a
 * property's editor is parsed into the property's type when changes are accepted. A combo
 * property's value is the index of the chosen item. An edit box's Value follows its text, its
 * decimal digits and its content type.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using RalneVo.Controls;
using Xunit;

public class PropertyListTests
{
    [Fact]
    public void TypedTextIsTakenAsThePropertysType()
    {
        PropertyList list = new PropertyList();
        Category geometry = list.CreateCategory("Geometry");
        Property diameter = geometry.CreateProperty(7, "Diameter", PropertyType.Double, PropertyEdit.Edit);
        diameter.Value = 10.0;
        List<object> changed = new List<object>();
        list.PropertyValueChanged += (s, e) => changed.Add(e.Value);
        // The list's first child is the row of its only property, and that row's single TextBox is
        // the editor.
        TextBox box = list.Controls[0].Controls.OfType<TextBox>().Single();

        // The number is written in the current culture, so the parse works whatever the decimal
        // separator is.
        box.Text = 12.5.ToString(CultureInfo.CurrentCulture);
        Assert.True(list.AcceptChanges());
        Assert.Equal(12.5, diameter.Value);
        Assert.Equal(new object[] { 12.5 }, changed);
        Assert.Same(diameter, list.GetItemByID(7));
        Assert.Same(diameter, list.FirstItem);
    }

    [Fact]
    public void ComboValueIsTheIndexOfTheChosenItem()
    {
        PropertyList list = new PropertyList();
        Property rotation = list.CreateProperty(0, "Rotation", PropertyType.Int, PropertyEdit.Combo);
        rotation.SetComboItems(new[] { "CW", "CCW" });
        rotation.Value = 0;
        ComboBox combo = list.Controls[0].Controls.OfType<ComboBox>().Single();
        Assert.Equal("CW", combo.Text);

        combo.SelectedIndex = 1;
        Assert.Equal(1, rotation.Value);
    }
}

public class EditBoxTests
{
    [Fact]
    public void ValueIsTheNumberInTheBoxAndNullWhenItIsNone()
    {
        EditBox box = new EditBox();
        box.DecimalDigits = 2;
        box.Value = 3.5;
        Assert.Equal(3.5.ToString("F2", CultureInfo.CurrentCulture), box.Text);
        Assert.Equal(3.5, box.Value);

        box.Text = "-1";
        Assert.Equal(-1.0, box.Value);
        // -1 is not a positive number, so the same text gives null once the box takes only
        // positive decimals.
        box.ContentType = EditBoxContentType.DecimalPositiveNumber;
        Assert.Null(box.Value);
        box.Text = "";
        Assert.Null(box.Value);
    }
}
