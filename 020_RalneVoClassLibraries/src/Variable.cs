using System.Collections.Generic;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Type of a program variable. The callers name each type in three ways: each name of a type has the same value.
    /// </summary>
    public enum enVarType
    {
        varREAL = 0,
        varINTEGER = 1,
        varSTRING = 2,
        VALDOUBLE = varREAL,
        VALSTRING = varSTRING,
        TypDouble = varREAL,
        TypInt = varINTEGER,
        TypString = varSTRING
    }

    /// <summary>
    /// A variable of a program (#number=value {description})
    /// </summary>
    public class Variable
    {
        public int number;
        public string Value = string.Empty;
        public string Description = string.Empty;
        public enVarType KindOf;
    }

    public class VariableList : List<Variable>
    {
    }
}
