using System;
using System.Collections.Generic;
using System.Xml;

using RalneVo.ClassLibraries;

namespace RalneVo.WorkBed.v2
{
    /// <summary>
    /// Where the rails and pods of the bench stand for one piece: the X of each rail, in the order
    /// of the bench's rails, and on each rail its pods (kind, Y, angle). In a list file and in a
    /// program's .xmlven file it is one Bench element:
    /// &lt;Bench Row="1" Position="1"&gt;&lt;Rail X="250"&gt;&lt;Pod Type="1" Y="100" Angle="0" /&gt;&lt;/Rail&gt;&lt;/Bench&gt;
    /// Row 0 is the list's own positioning; Position counts a row's positionings from 1.
    /// </summary>
    public class BenchPosition
    {
        private class Pod
        {
            public int Type;
            public double Y;
            public double Angle;
        }

        private class Rail
        {
            public double X;
            public List<Pod> Pods = new List<Pod>();
        }

        private List<Rail> _rails = new List<Rail>();

        public BenchPosition Clone()
        {
            BenchPosition copy = new BenchPosition();
            foreach (Rail rail in _rails)
            {
                Rail railCopy = new Rail();
                railCopy.X = rail.X;
                foreach (Pod pod in rail.Pods)
                    railCopy.Pods.Add(new Pod { Type = pod.Type, Y = pod.Y, Angle = pod.Angle });
                copy._rails.Add(railCopy);
            }
            return copy;
        }

        /// <summary>
        /// Reads the Bench element the reader stands on into benchData, and its Row attribute, when
        /// there is one, into row. The reader is left on the element's end, so the caller's next
        /// Read goes on after it. False when a value is not a number or a pod stands outside a rail.
        /// </summary>
        public bool LoadBench(XmlReader reader, ref BenchPosition benchData, ref int row)
        {
            if (benchData == null)
                benchData = new BenchPosition();
            benchData._rails.Clear();
            try
            {
                string rowValue = reader.GetAttribute("Row");
                if (rowValue != null)
                    row = int.Parse(rowValue);
                if (reader.IsEmptyElement)
                    return true;

                Rail rail = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Bench")
                        return true;
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Rail")
                        rail = null;
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;
                    if (reader.Name == "Rail")
                    {
                        rail = new Rail();
                        rail.X = Conversion.StringToDouble(reader.GetAttribute("X"));
                        benchData._rails.Add(rail);
                        if (reader.IsEmptyElement)
                            rail = null;
                    }
                    else if (reader.Name == "Pod")
                    {
                        if (rail == null)
                            return false;
                        Pod pod = new Pod();
                        pod.Type = int.Parse(reader.GetAttribute("Type"));
                        pod.Y = Conversion.StringToDouble(reader.GetAttribute("Y"));
                        pod.Angle = Conversion.StringToDouble(reader.GetAttribute("Angle"));
                        rail.Pods.Add(pod);
                    }
                }
            }
            catch (FormatException)
            {
            }
            catch (ArgumentNullException)
            {
            }
            return false;
        }

        /// <summary>
        /// Writes benchData as a Bench element with the row it belongs to and its position number.
        /// </summary>
        public bool SaveBench(XmlWriter writer, BenchPosition benchData, int row, int position)
        {
            if (benchData == null)
                return false;
            writer.WriteStartElement("Bench");
            writer.WriteAttributeString("Row", row.ToString());
            writer.WriteAttributeString("Position", position.ToString());
            foreach (Rail rail in benchData._rails)
            {
                writer.WriteStartElement("Rail");
                writer.WriteAttributeString("X", Conversion.DoubleToString(rail.X));
                foreach (Pod pod in rail.Pods)
                {
                    writer.WriteStartElement("Pod");
                    writer.WriteAttributeString("Type", pod.Type.ToString());
                    writer.WriteAttributeString("Y", Conversion.DoubleToString(pod.Y));
                    writer.WriteAttributeString("Angle", Conversion.DoubleToString(pod.Angle));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            return true;
        }
    }
}
