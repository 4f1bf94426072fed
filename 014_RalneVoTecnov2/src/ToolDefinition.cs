/*
 * Collects field definitions in order, then builds new Tool records whose fields hold default
 * values chosen by each field's type. AddField is accepted only until the first NewTool call,
 * which freezes the definition so that every tool built from it has the same field set. Strings
 * start as Length spaces, arrays as Length zeroed elements, and scalars as zero. Fields are keyed
 * by their name lower-cased with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace RalneVo.Tecno.v2
{
    class ToolDefinition
    {
        /// <summary>
        /// Field definitions in the order they were added; NewTool builds the fields in this same
        /// order.
        /// </summary>
        private System.Collections.ArrayList fieldDefArray;
        /// <summary>
        /// True until the first NewTool call; after that AddField throws.
        /// </summary>
        private bool defining;
        public ToolDefinition()
        {
            this.fieldDefArray = new System.Collections.ArrayList();
            this.defining = true;
        }
        /// <summary>
        /// Appends a field definition, but throws once any tool has been built, so all fields must
        /// be added before the first NewTool.
        /// </summary>
        public void AddField(ToolFieldDefinition f)
        {
            if(this.defining)
            {
                this.fieldDefArray.Add(f);
            }
            else
            {
                throw new System.Exception("Can't add field definition");
            }
        }
        public Tool NewTool()
        {
            // Freezing here keeps any later tool consistent with this one and with the fields
            // built below.
            this.defining = false;
            Dictionary<String, ToolField> fieldDict =
                new Dictionary<string, ToolField>(fieldDefArray.Count);
            for(int i=0; i < fieldDefArray.Count; i++)
            {
                ToolFieldDefinition fd = (ToolFieldDefinition) this.fieldDefArray[i];
                ToolField newTF;
                // Dispatches on the full type name; for example, typeof(int[]).ToString() is
                // "System.Int32[]". Any other type, such as Boolean, raises ArgumentException.
                switch(fd.Type.ToString())
                {
                    case "System.String":
                        // For example, a string field with Length 8 starts as eight spaces.
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, new string(' ', fd.Length));
                        break;
                    case "System.Byte":
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, (byte) 0);
                        break;
                    case "System.Byte[]":
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, new Byte[fd.Length]);
                        break;
                    case "System.Int16":
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, (Int16) 0);
                        break;
                    case "System.Int16[]":
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, new Int16[fd.Length]);
                        break;
                    case "System.Int32":
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, (Int32) 0);
                        break;
                    case "System.Int32[]":
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, new Int32[fd.Length]);
                        break;
                    case "System.Single":
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, (Single) 0);
                        break;
                    case "System.Single[]":
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, new Single[fd.Length]);
                        break;
                    case "System.Double":
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, (Double) 0);
                        break;
                    case "System.Double[]":
                        newTF = new ToolField(fd.Name, fd.Type, fd.Meaning, new Double[fd.Length]);
                        break;
                    default:
                        throw new System.ArgumentException();
                }
                // Because keys are lower-cased, names that differ only in case, such as "Speed"
                // and "SPEED", collide, and Add throws ArgumentException.
                fieldDict.Add(newTF.Name.ToLower(CultureInfo.InvariantCulture), newTF);
            }
            return new Tool(this, fieldDict);
        }
    }
}
