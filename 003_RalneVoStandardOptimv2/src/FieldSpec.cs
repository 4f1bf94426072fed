/*
 * Groups a field's name, its runtime Type and its value, held as an object.
 */
using System;

namespace RalneVo.StandardOptim.v2 {
    public struct FieldSpec {
        public string name;
        public Type type;
        public object value;
    }    
}
