/*
 * Describes one field of a tool record: its name, its type, an optional meaning text and, for
 * strings and arrays only, a length. The four constructors cover each combination of meaning and
 * length. Those without a length reject strings and arrays, and those with a length reject every
 * other type, so Length is -1 exactly for scalar fields. ToolDefinition reads these properties
 * when it builds default field values.
 */
using System;

namespace RalneVo.Tecno.v2
{
    class ToolFieldDefinition
    {
        private string _name;
        private Type _type;
        private int _length;
        private string _comment;
        private string _mean;

        public ToolFieldDefinition(string name, Type type, string Mean)
        {
            this._name = name;
            this._type = type;
            this._mean = Mean;
            // String is checked by name because it is not an array type, yet it still needs a
            // length.
            if(type.IsArray || type.ToString() == "System.String")
            {
                throw new ArgumentException("Length required for arrays and strings");
            }
            // -1 marks a scalar field that has no length.
            this._length = -1;
        }
        /// <summary>
        /// Same checks as above, but Meaning becomes the empty string instead of null.
        /// </summary>
        public ToolFieldDefinition(string name, Type type )
        {
            this._name = name;
            this._type = type;
            this._mean = "";
            if (type.IsArray || type.ToString() == "System.String")
            {
                throw new ArgumentException("Length required for arrays and strings");
            }
            this._length = -1;
        }
        
        /// <summary>
        /// The length is stored without a range check; NewTool uses it as the string's space count
        /// or the array's element count, so a negative value makes that allocation fail.
        /// </summary>
        public ToolFieldDefinition(string name, Type type, string Mean, int length )
        {
            this._name = name;
            this._type = type;
            this._mean = Mean;
            if(type.IsArray || type.ToString() == "System.String")
            {
                this._length = length;
            }
            else
            {
                throw new ArgumentException("Length not allowed for type " + type.ToString());
            }
        }

        /// <summary>
        /// Same as the constructor with a meaning, but Meaning is the empty string.
        /// </summary>
        public ToolFieldDefinition(string name, Type type, int length)
        {
            this._name = name;
            this._type = type;
            this._mean = "";
            if (type.IsArray || type.ToString() == "System.String")
            {
                this._length = length;
            }
            else
            {
                throw new ArgumentException("Length not allowed for type " + type.ToString());
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }

        public Type Type
        {
            get
            {
                return this._type;
            }
        }

        public int Length
        {
            get
            {
                return this._length;
            }
        }
        public string Meaning
        {
            get
            {
                return this._mean;
            }
        }
        /// <summary>
        /// The only settable property; no constructor assigns it, so it stays null until set.
        /// </summary>
        public string Comment
        {
            get
            {
                return this._comment;
            }
            set
            {
                this._comment = value;
            }
        }
    }
}
