/*
 * Plain data holder for one settings entry: an index, six face values, five workings values, a
 * unify-change-tool flag and a sorting value. Each property reads and writes its own backing field
 * directly, with no validation or side effects.
 */
namespace Optimizer
{
    /// <summary>
    /// The constructor sets nothing, so a new instance starts with every short at 0 and
    /// UnifyChangeTool false.
    /// </summary>
    internal class SettingsRow
    {
        /// <summary>
        /// Idx is stored as given; nothing here checks that it is unique or in range.
        /// </summary>
        private short idx;
        /// <summary>
        /// Face1 to Face6 each keep one short, and any value, including a negative one, is accepted
        /// unchanged.
        /// </summary>
        private short face1;
        private short face2;
        private short face3;
        private short face4;
        private short face5;
        private short face6;
        /// <summary>
        /// Workings1 to Workings5 follow the same pattern as the faces: one short each, stored as
        /// given.
        /// </summary>
        private short workings1;
        private short workings2;
        private short workings3;
        private short workings4;
        private short workings5;
        /// <summary>
        /// Backing field for UnifyChangeTool, which is the only boolean in the row.
        /// </summary>
        private bool utc;
        /// <summary>
        /// Sorting is an arbitrary short with no range enforced by this class.
        /// </summary>
        private short sorting;

        public SettingsRow()
        {
        }

        public short Idx
        {
            get
            {
                return idx;
            }
            set
            {
                idx = value;
            }
        }
        public short Face1
        {
            get
            {
                return face1;
            }
            set
            {
                face1 = value;
            }
        }
        public short Face2
        {
            get
            {
                return face2;
            }
            set
            {
                face2 = value;
            }
        }
        public short Face3
        {
            get
            {
                return face3;
            }
            set
            {
                face3 = value;
            }
        }
        public short Face4
        {
            get
            {
                return face4;
            }
            set
            {
                face4 = value;
            }
        }
        public short Face5
        {
            get
            {
                return face5;
            }
            set
            {
                face5 = value;
            }
        }
        public short Face6
        {
            get
            {
                return face6;
            }
            set
            {
                face6 = value;
            }
        }
        public short Workings1
        {
            get
            {
                return workings1;
            }
            set
            {
                workings1 = value;
            }
        }
        public short Workings2
        {
            get
            {
                return workings2;
            }
            set
            {
                workings2 = value;
            }
        }
        public short Workings3
        {
            get
            {
                return workings3;
            }
            set
            {
                workings3 = value;
            }
        }
        public short Workings4
        {
            get
            {
                return workings4;
            }
            set
            {
                workings4 = value;
            }
        }
        public short Workings5
        {
            get
            {
                return workings5;
            }
            set
            {
                workings5 = value;
            }
        }
        /// <summary>
        /// The property name differs from its field, utc, so searches must cover both names.
        /// </summary>
        public bool UnifyChangeTool
        {
            get
            {
                return utc;
            }
            set
            {
                utc = value;
            }
        }
        public short Sorting
        {
            get
            {
                return sorting;
            }
            set
            {
                sorting = value;
            }
        }
    }
}
