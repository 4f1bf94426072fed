using System;
using System.Xml;

namespace RalneVo.ProgList.v2
{
	/// <summary>
	/// Summary description for Cella.
	/// </summary>
	public class CellData
	{
		public ColumnData column;

		bool active = false;
		public bool Active 
		{
			get{return active;}
			set
			{
				// se cambia mi serve il redraw 
				if (value != active)
					redraw = true;

				active = value;
			}
		}

		public bool disabled;
		public bool redraw;
		public string header;
		public string type;
		public object value;
		public object processedValue;
		public object tag;
		public RowData row;
		public int col;

		public CellData(ColumnData col)
		{
			this.column = col;
			this.type = col.colType;
			this.header = col.Caption;
		
			if (col.dataType == ColumnData.dttVariable)
				disabled = true;
		}

		public CellData Copy()
		{
			CellData c = new CellData(column);

			c.active = active;
			c.disabled = disabled;
			c.header = header;
			c.type = type;
			c.processedValue = processedValue;

			if (value != null)
			{
				switch(type)
				{
					case "System.Boolean":
						c.value = (bool)value;
						break;
					case "System.Int16":
						c.value = (short)value;
						break;
					case "System.Int32":
						c.value = (int)value;
						break;
					case "System.UInt16":
						c.value = (ushort)value;
						break;
					case "System.UInt32":
						c.value = (uint)value;
						break;
					case "System.Single":
						c.value = (Single)value;
						break;
					case "System.Double":
						c.value = (double)value;
						break;
					case "System.TimeSpan":
						c.value = (TimeSpan)value;
						break;
					case "System.String":
						c.value = (string)value;
						break;
				}
			}

			return c;
		}

		public void Write(XmlWriter writer, string[] sa, ref int pos)
		{
			if (column.saveToFile == true)
			{
				// se è abilitata la visualizzazione in metri scrivo
				// come reale non come stringa.
				string s = "";

				if (ColumnData.EnabledListDimensions
					&& (column.dataType == ColumnData.dttLength
					|| column.dataType == ColumnData.dttHeight
					|| column.dataType == ColumnData.dttDepth
					|| column.dataType == ColumnData.dttOffPezzoX
					|| column.dataType == ColumnData.dttOffPezzoY
					|| column.dataType == ColumnData.dttOffPezzoZ ))
				{
					if (value.GetType().ToString() == "System.Double")
					{
						s = TypeConversion.ValueToString(column.colType, value);
					}
					else
					{
						s = value.ToString();
					}
				}
				else
				{
					s = TypeConversion.ValueToString(column.colType, value);
				}

				if (column.msgStart != 0)
				{
					// se c'è un messaggio associato
					// la stringa è presa dal tag (vedi Lister.CreateColumn()) e non dal value
					// il value è un intero e rappresenta uno dei String.type
					s = (tag).ToString();
				}

				if (column.dataType == ColumnData.dttVariable)
				{
					// se sono variabili e il valore è diverso da 0 lo scrivo 
					// con l'indice proveniente dalla legenda

					if (pos < sa.Length && sa[pos] != "")
					{
						writer.WriteStartElement("Cell");
						writer.WriteAttributeString("Name", column.name);
						writer.WriteAttributeString("DataType", column.dataType.ToString());
						writer.WriteAttributeString("Index", sa[pos].Split('=')[0]);
						writer.WriteString(s);
						writer.WriteEndElement();
					}
					pos++;
				}
				else
				{
					writer.WriteStartElement("Cell");
					writer.WriteAttributeString("Name", column.name);
					writer.WriteAttributeString("DataType", column.dataType.ToString());
					writer.WriteString(s);
					writer.WriteEndElement();
				}
			}
		}
	}
}
