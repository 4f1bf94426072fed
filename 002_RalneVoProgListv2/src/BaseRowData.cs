/*
 * Holds six public string lists, three for dimensions and three for X, Y and Z offsets, each
 * created empty so callers can add to them without null checks.
 */
using System.Collections.Generic;
namespace RalneVo.ProgList.v2
{
    /// <summary>
    /// Holds string lists for every dimension + offset.
    /// </summary>
    public class BaseRowData
    {
        public List<string> Lengths = new List<string>();
        public List<string> Heights = new List<string>();
        public List<string> Thickness = new List<string>();

        /// <summary>
        /// Nothing here parses these strings or keeps the six lists the same length.
        /// </summary>
        public List<string> OffsetsX = new List<string>();
        public List<string> OffsetsY = new List<string>();
        public List<string> OffsetsZ = new List<string>();
    }
}
