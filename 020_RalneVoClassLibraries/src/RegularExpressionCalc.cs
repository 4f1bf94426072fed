/*
 * Evaluates by recursive descent over one shared position: Sum takes + and -, Product takes * and
 * /, and Factor takes signs, brackets and numbers. Operators of one level fold left to right, so
 * "8-2-1" gives 5 and "2+3*4" gives 14. Malformed input throws FormatException.
 */
using System;
using System.Globalization;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Value of an arithmetic expression (numbers, + - * /, signs and brackets) with the usual precedence
    /// </summary>
    public static class RegularExpressionCalc
    {
        public static double EvaluateWithPrec(string expression)
        {
            // Spaces are removed first, so "1 2" reads as the number 12.
            string text = expression.Replace(" ", "");
            int pos = 0;
            double value = Sum(text, ref pos);
            // Sum stops at any character it cannot use, such as an unmatched ')' or a letter; any
            // text left over means the expression is malformed.
            if (pos != text.Length)
                throw new FormatException("Invalid expression: " + expression);
            return value;
        }

        private static double Sum(string text, ref int pos)
        {
            double value = Product(text, ref pos);
            while (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
            {
                char op = text[pos++];
                double right = Product(text, ref pos);
                value = op == '+' ? value + right : value - right;
            }
            return value;
        }

        private static double Product(string text, ref int pos)
        {
            double value = Factor(text, ref pos);
            while (pos < text.Length && (text[pos] == '*' || text[pos] == '/'))
            {
                char op = text[pos++];
                double right = Factor(text, ref pos);
                // Division by zero gives infinity or NaN rather than throwing.
                value = op == '*' ? value * right : value / right;
            }
            return value;
        }

        private static double Factor(string text, ref int pos)
        {
            if (pos >= text.Length)
                throw new FormatException("Invalid expression: " + text);
            // Signs bind tighter than * and / and may repeat: "--3" gives 3 and "-2*3" gives -6.
            if (text[pos] == '+' || text[pos] == '-')
            {
                char sign = text[pos++];
                double value = Factor(text, ref pos);
                return sign == '-' ? -value : value;
            }
            if (text[pos] == '(')
            {
                pos++;
                double value = Sum(text, ref pos);
                if (pos >= text.Length || text[pos] != ')')
                    throw new FormatException("Invalid expression: " + text);
                pos++;
                return value;
            }
            int start = pos;
            // Commas count as decimal marks, like points; a run such as "1.2.3" is taken whole and
            // then fails in double.Parse.
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.' || text[pos] == ','))
                pos++;
            // An exponent is read only after at least one digit or point, so "2e3" gives 2000,
            // while a bare "e" is rejected below.
            if (pos < text.Length && (text[pos] == 'E' || text[pos] == 'e') && pos > start)
            {
                pos++;
                if (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
                    pos++;
                while (pos < text.Length && char.IsDigit(text[pos]))
                    pos++;
            }
            if (pos == start)
                throw new FormatException("Invalid expression: " + text);
            return double.Parse(text.Substring(start, pos - start).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
