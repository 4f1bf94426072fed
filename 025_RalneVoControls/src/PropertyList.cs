using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace RalneVo.Controls
{
	/// <summary>
	/// Type of the value of a Property: the text typed in is read as this type
	/// </summary>
	public enum PropertyType
	{
		Char,
		Short,
		Int,
		Float,
		Double,
		String,
		Text = String
	}

	/// <summary>
	/// How a Property is edited: typed in, or chosen from a list (the value is then the index)
	/// </summary>
	public enum PropertyEdit
	{
		Edit,
		Combo
	}

	public class PropertyValueChangedEventArgs : EventArgs
	{
		private int _id;
		private object _value;

		public PropertyValueChangedEventArgs(int id, object value)
		{
			_id = id;
			_value = value;
		}

		public int ID { get { return _id; } }
		public object Value { get { return _value; } }
	}

	public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);

	/// <summary>
	/// A new value about to be taken: set Cancel (and Message) to refuse it
	/// </summary>
	public class PropertyValueValidateEventArgs : CancelEventArgs
	{
		private int _id;
		private object _value;
		private string _message = "";

		public PropertyValueValidateEventArgs(int id, object value)
		{
			_id = id;
			_value = value;
		}

		public int ID { get { return _id; } }
		public object Value { get { return _value; } }
		public string Message { get { return _message; } set { _message = value; } }
	}

	public delegate void PropertyValueValidateEventHandler(object sender, PropertyValueValidateEventArgs e);

	/// <summary>
	/// A row of a PropertyList: a caption and its value
	/// </summary>
	public class Property
	{
		private PropertyList _list;
		private int _id;
		private string _name;
		private PropertyType _type;
		private PropertyEdit _edit;
		private object _value;
		private int _readPswLevel;
		private int _writePswLevel;
		private Color _captionBackColor = Color.Empty;
		private Color _captionTextColor = Color.Empty;
		private Color _backColor = Color.Empty;
		private Color _textColor = Color.Empty;
		internal Label Caption;
		internal Control Editor;
		private bool _filling;

		internal Property(PropertyList list, int id, string name, PropertyType type, PropertyEdit edit)
		{
			_list = list;
			_id = id;
			_name = name;
			_type = type;
			_edit = edit;

			Caption = new Label();
			Caption.Text = name;
			Caption.AutoEllipsis = true;
			Caption.TextAlign = ContentAlignment.MiddleLeft;
			Caption.Click += delegate { Selected = true; };
			Caption.DoubleClick += delegate { _list.RaiseDoubleClick(); };
			if (edit == PropertyEdit.Combo)
			{
				ComboBox cb = new ComboBox();
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
				cb.FlatStyle = FlatStyle.Flat;
				cb.SelectedIndexChanged += delegate { if (!_filling) Commit(); };
				Editor = cb;
			}
			else
			{
				TextBox tb = new TextBox();
				tb.BorderStyle = BorderStyle.None;
				// Multiline only so that the box fills the height of its row
				tb.Multiline = true;
				tb.WordWrap = false;
				tb.Validating += delegate { Commit(); };
				tb.KeyDown += delegate(object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; Commit(); } };
				Editor = tb;
			}
			Editor.Enter += delegate { Selected = true; };
			Editor.DoubleClick += delegate { _list.RaiseDoubleClick(); };
		}

		public int ID { get { return _id; } }
		public string Name { get { return _name; } }
		public PropertyType Type { get { return _type; } }

		/// <summary>
		/// The value: for a combo the index of the chosen item
		/// </summary>
		public object Value
		{
			get { return _value; }
			set
			{
				_value = value;
				ShowValue();
			}
		}

		/// <summary>
		/// The items a combo property chooses among
		/// </summary>
		public void SetComboItems(string[] items)
		{
			ComboBox cb = Editor as ComboBox;
			if (cb == null)
				return;
			_filling = true;
			cb.Items.Clear();
			cb.Items.AddRange(items);
			_filling = false;
			ShowValue();
		}

		/// <summary>
		/// Password level needed to see the value
		/// </summary>
		public int ReadPswLevel
		{
			get { return _readPswLevel; }
			set { _readPswLevel = value; Refresh(); }
		}

		/// <summary>
		/// Password level needed to change the value
		/// </summary>
		public int WritePswLevel
		{
			get { return _writePswLevel; }
			set { _writePswLevel = value; Refresh(); }
		}

		public Color CaptionBackColor { get { return _captionBackColor; } set { _captionBackColor = value; Refresh(); } }
		public Color CaptionTextColor { get { return _captionTextColor; } set { _captionTextColor = value; Refresh(); } }
		public Color BackColor { get { return _backColor; } set { _backColor = value; Refresh(); } }
		public Color TextColor { get { return _textColor; } set { _textColor = value; Refresh(); } }

		public bool Selected
		{
			get { return _list.SelectedProperty == this; }
			set
			{
				if (value)
					_list.Select(this);
				else if (Selected)
					_list.Select(null);
			}
		}

		internal bool CanRead { get { return _readPswLevel <= _list.PasswordLevel; } }
		internal bool CanWrite { get { return _list.Editable && CanRead && _writePswLevel <= _list.PasswordLevel; } }

		/// <summary>
		/// Colours and read-only state from the list and the password levels
		/// </summary>
		internal void Refresh()
		{
			bool selected = Selected;
			Caption.BackColor = selected ? _list.SelectedBackColor : (_captionBackColor.IsEmpty ? _list.BackColor : _captionBackColor);
			Caption.ForeColor = selected ? _list.SelectedTextColor : (_captionTextColor.IsEmpty ? _list.ForeColor : _captionTextColor);
			Editor.BackColor = _backColor.IsEmpty ? _list.PropertyBackColor : _backColor;
			Editor.ForeColor = _textColor.IsEmpty ? _list.ForeColor : _textColor;
			if (Editor is TextBox)
				((TextBox)Editor).ReadOnly = !CanWrite;
			else
				Editor.Enabled = CanWrite;
			ShowValue();
		}

		private void ShowValue()
		{
			_filling = true;
			if (!CanRead)
				Editor.Text = "*****";
			else if (Editor is ComboBox)
			{
				ComboBox cb = (ComboBox)Editor;
				int i;
				cb.SelectedIndex = (_value != null && int.TryParse(_value.ToString(), out i) && i >= 0 && i < cb.Items.Count) ? i : -1;
			}
			else
				Editor.Text = _value == null ? "" : Convert.ToString(_value, CultureInfo.CurrentCulture);
			_filling = false;
		}

		/// <summary>
		/// True when the editor holds something else than the value
		/// </summary>
		internal bool Pending
		{
			get
			{
				if (!CanWrite)
					return false;
				if (Editor is ComboBox)
					return _value == null ? ((ComboBox)Editor).SelectedIndex >= 0 : ((ComboBox)Editor).SelectedIndex.ToString() != _value.ToString();
				return Editor.Text != (_value == null ? "" : Convert.ToString(_value, CultureInfo.CurrentCulture));
			}
		}

		/// <summary>
		/// Takes the edited value when it reads as the property's type and the list's owner accepts it;
		/// otherwise says why and shows the value again.
		/// </summary>
		internal bool Commit()
		{
			if (!Pending)
				return true;
			object newValue;
			string message;
			if (Editor is ComboBox)
				newValue = ((ComboBox)Editor).SelectedIndex;
			else if (!Parse(Editor.Text, out newValue, out message))
			{
				Refuse(message);
				return false;
			}
			PropertyValueValidateEventArgs e = new PropertyValueValidateEventArgs(_id, newValue);
			_list.RaiseValidate(e);
			if (e.Cancel)
			{
				Refuse(e.Message);
				return false;
			}
			_value = newValue;
			ShowValue();
			_list.RaiseChanged(new PropertyValueChangedEventArgs(_id, newValue));
			return true;
		}

		private void Refuse(string message)
		{
			ShowValue();
			MessageBox.Show(_list, message, _name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}

		private bool Parse(string text, out object value, out string message)
		{
			value = null;
			message = "";
			try
			{
				switch (_type)
				{
					case PropertyType.Char:
						value = byte.Parse(text, CultureInfo.CurrentCulture);
						break;
					case PropertyType.Short:
						value = short.Parse(text, CultureInfo.CurrentCulture);
						break;
					case PropertyType.Int:
						value = int.Parse(text, CultureInfo.CurrentCulture);
						break;
					case PropertyType.Float:
						value = float.Parse(text, CultureInfo.CurrentCulture);
						break;
					case PropertyType.Double:
						value = double.Parse(text, CultureInfo.CurrentCulture);
						break;
					default:
						value = text;
						break;
				}
				return true;
			}
			catch (FormatException ex)
			{
				message = ex.Message;
			}
			catch (OverflowException ex)
			{
				message = ex.Message;
			}
			return false;
		}
	}

	/// <summary>
	/// A titled group of properties
	/// </summary>
	public class Category
	{
		private PropertyList _list;
		private string _name;
		internal ArrayList Items = new ArrayList();
		internal Label Caption;

		internal Category(PropertyList list, string name)
		{
			_list = list;
			_name = name;
			Caption = new Label();
			Caption.Text = name;
			Caption.Font = new Font(list.Font, FontStyle.Bold);
			Caption.TextAlign = ContentAlignment.MiddleLeft;
			Caption.DoubleClick += delegate { _list.RaiseDoubleClick(); };
		}

		public string Name { get { return _name; } }

		public Property CreateProperty(int id, string name, PropertyType type, PropertyEdit edit)
		{
			Property p = new Property(_list, id, name, type, edit);
			Items.Add(p);
			_list.Added(p);
			return p;
		}
	}

	/// <summary>
	/// A list of named values in two columns (caption, value), grouped in categories, with typed editing.
	/// </summary>
	public class PropertyList : UserControl
	{
		private Panel _rows;
		private ArrayList _items = new ArrayList();		// Property or Category, in display order
		private Hashtable _byId = new Hashtable();
		private Property _selected;
		private int _updating;
		private bool _editable = true;
		private int _passwordLevel;
		private Color _propertyBackColor = Color.Empty;
		private Color _categoryBackColor = SystemColors.ControlLight;
		private Color _categoryTextColor = SystemColors.ControlText;
		private Color _selectedBackColor = SystemColors.Highlight;
		private Color _selectedTextColor = SystemColors.HighlightText;
		private bool _showCategoryGrid = true;
		private int _splitPosition = 120;
		private int _splitWidth = 1;

		public event PropertyValueChangedEventHandler PropertyValueChanged;
		public event PropertyValueValidateEventHandler PropertyValueValidate;

		public PropertyList()
		{
			_rows = new Panel();
			_rows.Dock = DockStyle.Fill;
			_rows.AutoScroll = true;
			_rows.BackColor = SystemColors.ControlDark;
			Controls.Add(_rows);
		}

		#region Appearance
		public Color GridColor { get { return _rows.BackColor; } set { _rows.BackColor = value; } }
		public Color PropertyBackColor { get { return _propertyBackColor.IsEmpty ? SystemColors.Window : _propertyBackColor; } set { _propertyBackColor = value; RefreshItems(); } }
		public void ResetPropertyBackColor() { PropertyBackColor = Color.Empty; }
		public Color CategoryBackColor { get { return _categoryBackColor; } set { _categoryBackColor = value; RefreshItems(); } }
		public Color CategoryTextColor { get { return _categoryTextColor; } set { _categoryTextColor = value; RefreshItems(); } }
		public Color SelectedBackColor { get { return _selectedBackColor; } set { _selectedBackColor = value; RefreshItems(); } }
		public Color SelectedTextColor { get { return _selectedTextColor; } set { _selectedTextColor = value; RefreshItems(); } }

		/// <summary>
		/// Grid lines between the rows of a category too
		/// </summary>
		public bool ShowCategoryGrid { get { return _showCategoryGrid; } set { _showCategoryGrid = value; LayoutRows(); } }

		// The list has neither a help pane nor a toolbar: these only keep what the owner sets
		[DefaultValue(false)]
		public bool HelpVisible { get; set; }
		[DefaultValue(false)]
		public bool ToolbarVisible { get; set; }

		// The split is moved by VerticalSplitPosition and AutoSizeSplit; the owners all keep the user from dragging it
		public bool VerticalSplitEnable { get; set; }
		public int VerticalSplitPosition { get { return _splitPosition; } set { _splitPosition = value; LayoutRows(); } }
		public int VerticalSplitWidth { get { return _splitWidth; } set { _splitWidth = value; LayoutRows(); } }

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			RefreshItems();
		}
		#endregion

		#region Behaviour
		/// <summary>
		/// The values may be changed
		/// </summary>
		public bool Editable { get { return _editable; } set { _editable = value; RefreshItems(); } }

		/// <summary>
		/// Level of the user: properties with a higher read or write level are hidden or read-only
		/// </summary>
		public int PasswordLevel { get { return _passwordLevel; } set { _passwordLevel = value; RefreshItems(); } }
		#endregion

		#region Items
		public Property CreateProperty(int id, string name, PropertyType type)
		{
			return CreateProperty(id, name, type, PropertyEdit.Edit);
		}

		public Property CreateProperty(int id, string name, PropertyType type, PropertyEdit edit)
		{
			Property p = new Property(this, id, name, type, edit);
			_items.Add(p);
			Added(p);
			return p;
		}

		public Category CreateCategory(string name)
		{
			Category c = new Category(this, name);
			_items.Add(c);
			_rows.Controls.Add(c.Caption);
			LayoutRows();
			return c;
		}

		internal void Added(Property p)
		{
			_byId[p.ID] = p;
			_rows.Controls.Add(p.Caption);
			_rows.Controls.Add(p.Editor);
			p.Refresh();
			LayoutRows();
		}

		public Property GetItemByID(int id)
		{
			return (Property)_byId[id];
		}

		/// <summary>
		/// The first property shown, or null
		/// </summary>
		public Property FirstItem
		{
			get
			{
				foreach (Property p in Properties())
					return p;
				return null;
			}
		}

		public void Clear()
		{
			_selected = null;
			_items.Clear();
			_byId.Clear();
			while (_rows.Controls.Count > 0)
				_rows.Controls[0].Dispose();
		}

		private IEnumerable Properties()
		{
			foreach (object o in _items)
			{
				if (o is Property)
					yield return o;
				else
					foreach (Property p in ((Category)o).Items)
						yield return p;
			}
		}

		internal Property SelectedProperty { get { return _selected; } }

		internal void Select(Property p)
		{
			Property old = _selected;
			if (old == p)
				return;
			_selected = p;
			if (old != null)
			{
				// The value typed in the row left is taken before the row shows its value again
				old.Commit();
				old.Refresh();
			}
			if (p != null)
			{
				p.Refresh();
				if (!p.Editor.Focused && p.Editor.CanFocus)
					p.Editor.Focus();
			}
		}

		/// <summary>
		/// Takes the values being edited
		/// </summary>
		/// <returns>false when one of them is refused</returns>
		public bool AcceptChanges()
		{
			foreach (Property p in Properties())
				if (!p.Commit())
					return false;
			return true;
		}
		#endregion

		#region Layout
		public void BeginUpdate()
		{
			_updating++;
			_rows.SuspendLayout();
		}

		public void EndUpdate()
		{
			if (_updating > 0)
				_updating--;
			_rows.ResumeLayout();
			LayoutRows();
		}

		/// <summary>
		/// Puts the split just after the longest caption
		/// </summary>
		public void AutoSizeSplit()
		{
			int w = 0;
			using (Graphics g = CreateGraphics())
				foreach (Property p in Properties())
					w = Math.Max(w, (int)g.MeasureString(p.Name, Font).Width + 8);
			if (w > 0)
				VerticalSplitPosition = Math.Min(w, Math.Max(ClientSize.Width - 40, 20));
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutRows();
		}

		private void LayoutRows()
		{
			if (_updating > 0 || _rows == null)
				return;
			int h = Font.Height + 5;
			int width = _rows.ClientSize.Width;
			int y = _rows.AutoScrollPosition.Y;
			foreach (object o in _items)
			{
				if (o is Property)
					y = Place((Property)o, y, h, width, 1);
				else
				{
					Category c = (Category)o;
					c.Caption.BackColor = _categoryBackColor;
					c.Caption.ForeColor = _categoryTextColor;
					c.Caption.SetBounds(0, y, width, h);
					y += h + 1;
					foreach (Property p in c.Items)
						y = Place(p, y, h, width, _showCategoryGrid ? 1 : 0);
				}
			}
		}

		private int Place(Property p, int y, int h, int width, int gap)
		{
			int split = Math.Max(0, Math.Min(_splitPosition, width - _splitWidth));
			p.Caption.SetBounds(0, y, split, h);
			p.Editor.SetBounds(split + _splitWidth, y, Math.Max(width - split - _splitWidth, 0), h);
			return y + h + gap;
		}

		private void RefreshItems()
		{
			foreach (Property p in Properties())
				p.Refresh();
			LayoutRows();
		}
		#endregion

		internal void RaiseDoubleClick()
		{
			OnDoubleClick(EventArgs.Empty);
		}

		internal void RaiseValidate(PropertyValueValidateEventArgs e)
		{
			if (PropertyValueValidate != null)
				PropertyValueValidate(this, e);
		}

		internal void RaiseChanged(PropertyValueChangedEventArgs e)
		{
			if (PropertyValueChanged != null)
				PropertyValueChanged(this, e);
		}
	}
}
