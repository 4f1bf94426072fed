using System.Collections.Generic;
using System.IO;
using System.Xml;

using RalneVo.ClassLibraries;

namespace RalneVo.FictitiousFields.v2
{
    /// <summary>
    /// The fictitious fields of the machine: working areas that are not among its own fields but
    /// work like one of them (SimilFields) moved by an offset. They are read from
    /// FictitiousFields.xml in the Tecno folder, one Field element each, whose attributes are
    /// named like the FieldsData properties (flags 0 or 1), and are found by their Value, the
    /// number that lists and programs store for the field.
    /// </summary>
    public class Fields
    {
        private const string FIELDS_FILENAME = "FictitiousFields.xml";

        public List<FieldsData> FictitiousFields = new List<FieldsData>();

        /// <summary>
        /// Reads the fields of the file; without a file there are none.
        /// </summary>
        public void LoadFields()
        {
            FictitiousFields.Clear();
            string fileName = Path.Combine(PrinefenIni.GetDirTecno(), FIELDS_FILENAME);
            if (!File.Exists(fileName))
                return;

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            XmlReader reader = XmlReader.Create(fileName, settings);
            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element || reader.Name != "Field")
                        continue;
                    FieldsData field = new FieldsData();
                    field.Name = reader.GetAttribute("Name");
                    field.Value = int.Parse(reader.GetAttribute("Value"));
                    field.SimilFields = reader.GetAttribute("SimilFields");
                    field.OffsetX = Conversion.StringToDouble(reader.GetAttribute("OffsetX"));
                    field.OffsetY = Conversion.StringToDouble(reader.GetAttribute("OffsetY"));
                    field.OffsetZ = Conversion.StringToDouble(reader.GetAttribute("OffsetZ"));
                    field.PullingReferences = reader.GetAttribute("PullingReferences") == "1";
                    field.MirrorField = reader.GetAttribute("MirrorField") == "1";
                    field.RealReferences = reader.GetAttribute("RealReferences") == "1";
                    FictitiousFields.Add(field);
                }
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// The field whose Value is value, or null.
        /// </summary>
        public FieldsData GetFictitiusField(int value)
        {
            foreach (FieldsData field in FictitiousFields)
            {
                if (field.Value == value)
                    return field;
            }
            return null;
        }

        public bool ExistFictitusField(int value)
        {
            return GetFictitiusField(value) != null;
        }

        /// <summary>
        /// The name of the field whose Value is value, or "" when there is none.
        /// </summary>
        public string FictitusFieldName(int value)
        {
            FieldsData field = GetFictitiusField(value);
            return field == null ? "" : field.Name;
        }
    }
}
