/*
 * Defines two collections: ToolList, a growable array of Tool objects with synchronized and
 * read-only wrappers, and ToolImageCollection, a string-keyed dictionary of ToolImage objects that
 * it loads and saves as files in the directory returned by PrinefenIni.GetDirTecno(). ToolList
 * keeps its items in the first m_count slots of a backing array, grows that array by doubling, and
 * counts every change in m_version so that open enumerators fail once the list is modified. The
 * wrapper classes hold a reference to another ToolList and forward calls to it, either under a
 * shared lock or with all changes refused. ToolImageCollection reads the XML file if it exists.
 * Otherwise it converts the legacy binary file: it reads the binary file, copies tool codes from
 * the assigned DBTools, writes the XML file, and then loads that XML file again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using RalneVo.ClassLibraries;


namespace RalneVo.Tecno.v2
{
    /// <summary>
    /// Typed list that behaves like ArrayList but holds only Tool items. It implements IList
    /// through explicit members that cast to Tool, so adding a value of another type through the
    /// non-generic interface throws InvalidCastException.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ToolList : IList, ICloneable
    {
        // strongly typed enumerator returned by GetEnumerator
        public interface IToolListEnumerator
        {
            /// <summary>
            /// Item at the enumerator's current position; reading it before the first MoveNext or
            /// after the last one throws through the list indexer.
            /// </summary>
            Tool Current
            {
                get;
            }
            /// <summary>
            /// Returns false once the position passes the last item.
            /// </summary>
            bool MoveNext();
            /// <summary>
            /// Puts the position back before the first item.
            /// </summary>
            void Reset();
        }

        /// <summary>
        /// Backing store. Only indices 0 to m_count-1 hold live items, and Capacity is this array's
        /// length.
        /// </summary>
        private Tool[] m_array;
        /// <summary>
        /// Number of live items. Add returns it as the new item's index before incrementing it.
        /// </summary>
        private int m_count = 0;
        /// <summary>
        /// Not serialized, so a deserialized list restarts at version 0. Enumerators only compare
        /// versions for equality, so the starting value does not matter.
        /// </summary>
        [NonSerialized()]
        private int m_version = 0; // this is used to keep track of changes to the array, to enable the
        // GetEnumerator methods to return invalid... when ... changes with iteration

        // used with Capacity and NormalSize methods
        private const int DEFAULT_CAPACITY = 16;

        /// <summary>
        /// Returns a wrapper that locks list.SyncRoot around each overridden call. Wrapping a list
        /// that is already synchronized reuses that list's root, so both wrappers share one lock.
        /// </summary>
        public static ToolList Synchronized(ToolList list)
        {
            // synchronized ToolList's have to have a root object that can be checked from other
            // thread's requests
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            return new SyncToolList(list);
        }

        /// <summary>
        /// Returns a live view, not a copy. Changes made later to the wrapped list show through,
        /// but calls that modify the list through the view throw NotSupportedException.
        /// </summary>
        public static ToolList ReadOnly(ToolList list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            return new ReadOnlyToolList(list);
        }

        // constructors
        public ToolList()
        {
            // The default constructor starts with room for 16 items, so the first 16 calls to Add
            // never reallocate.
            m_array = new Tool[DEFAULT_CAPACITY];
        }

        /// <summary>
        /// A capacity of 0 is allowed. The first Add then grows the array to DEFAULT_CAPACITY,
        /// because EnsureCapacity treats an empty array as a special case.
        /// </summary>
        public ToolList(int capacity)
        {
            m_array = new Tool[capacity];
        }

        /// <summary>
        /// Sizes the array to the exact count and then appends. If c is empty, the array has length
        /// 0 and AddRange's "&gt;=" test still calls EnsureCapacity(0), which allocates 16 slots.
        /// </summary>
        public ToolList(ToolList c)
        {
            m_array = new Tool[c.Count];
            AddRange(c);
        }

        /// <summary>
        /// Same pattern as the copy constructor, but copies from a plain array. Passing null throws
        /// when a.Length is read.
        /// </summary>
        public ToolList(Tool[] a)
        {
            m_array = new Tool[a.Length];
            AddRange(a);
        }

        // this constructor is used when creating read-only or ? versions of the list
        // so we do not want to do anything with the internal array
        protected ToolList(Tag t)
        {
            // The wrappers use this constructor. They leave the base array null and route their
            // overridden members to the wrapped list, so base code that reads m_array directly
            // would fail on a wrapper.
            m_array = null;
        }


        // Base operations with an array which do not require deep knowledge of it.
        // Very convienient to have in a base class.
        public virtual int Count { get { return m_count; } }

        // copies the complete ToolList into the given array, starting at index 0 of the
        // target array.
        public virtual void CopyTo(Tool[] array)
        {
            // Copies to the start of the array and shares the bounds check of the two-argument
            // overload.
            this.CopyTo(array, 0);
        }

        // copies the complete ToolList into the given array, starting at the given
        // index of the target array.
        public virtual void CopyTo(Tool[] array, int start)
        {
            // Room left in the target is its upper bound + 1 - start. For example, a 10-slot array
            // with start 4 has room for 6 items, so a list of 7 items throws before anything is
            // copied.
            if (m_count > array.GetUpperBound(0) + 1 - start)
            {
                throw new System.ArgumentException("Destination array was not long enough.");
            }
            Array.Copy(m_array, 0, array, start, m_count);
        }

        // this method returns true if access to the current instance is synchronized
        public virtual bool IsSynchronized
        {
            // Passes through the backing array's flag, which is false for .NET arrays, so a plain
            // ToolList reports itself as not synchronized.
            get { return m_array.IsSynchronized; }
        }

        // this method returns an object useable when synchronizing
        // access to the current instance
        public virtual object SyncRoot
        {
            get { return this; }
        }

        // This property provides the ability to access a specific element in the collection by using the following syntax: myCollection[index].
        public virtual Tool this[int index]
        {
            // Only indices below m_count are valid, even when the backing array has spare capacity
            // beyond them.
            get
            {
                ValidateIndex(index); // throws
                return m_array[index];
            }
            set
            {
                ValidateIndex(index); // throws
                // Replacing an item also bumps the version, so an open enumerator throws on its
                // next MoveNext.
                ++m_version;
                m_array[index] = value;
            }
        }

        // Adds an object to the end of the ToolList.
        // Returns the index the item was added at.
        public virtual int Add(Tool item)
        {
            // Grows only when every slot is full. A full list of 16 doubles to 32, and the item
            // then goes into slot m_count.
            if (m_count == m_array.Length)
            {
                EnsureCapacity(m_count + 1);
            }
            m_array[m_count] = item;
            m_version++;

            return m_count++;
        }

        // Removes all elements from the ToolList.
        public virtual void Clear()
        {
            // Resets to a new 16-slot array instead of nulling the old slots, so any capacity set
            // earlier is discarded.
            ++m_version;
            m_array = new Tool[DEFAULT_CAPACITY];
            m_count = 0;
        }

        // Creates a shallow copy of the ToolList.
        public virtual object Clone()
        {
            // The clone is sized to exactly Count, so its array is full and its count equals the
            // array length. It shares the same Tool instances.
            ToolList newColl = new ToolList(Count);
            CopyTo(newColl.m_array, 0);
            // This is correct only because the new array was created with exactly Count slots.
            newColl.m_count = newColl.m_array.Length;
            // The clone starts at the source's version. Enumerators belong to a single list, so
            // the two versions never get compared.
            newColl.m_version = m_version;
            return newColl;
        }

        // Determines whether a given element is in the ToolList.
        public virtual bool Contains(Tool item)
        {
            // Compares using each stored element's Equals method, so a stored null element throws
            // when the loop reaches it. Without an Equals override this means reference identity.
            for (int i = 0; i != m_count; ++i)
                if (m_array[i].Equals(item))
                    return true;
            return false;
        }

        // Returns the zero-based index of the first occurrence of a value in the ToolList.
        // The list is searched forwards from beginning to end.
        public virtual int IndexOf(Tool item)
        {
            // Forward linear search that returns the first match, or -1. It has the same equality
            // rules and null behaviour as Contains.
            for (int i = 0; i != m_count; ++i)
                if (m_array[i].Equals(item))
                    return i;
            return -1;
        }

        // Inserts an element into the ToolList at the specified index
        public virtual void Insert(int index, Tool item)
        {
            // Passing true allows index == Count, which appends at the end. Anything beyond that
            // throws ArgumentOutOfRangeException.
            ValidateIndex(index, true); // throws

            if (m_count == m_array.Length)
            {
                EnsureCapacity(m_count + 1);
            }
            // Shifts the tail up by one slot to open a gap. For example, inserting at 1 into
            // [A,B,C] moves B and C to slots 2 and 3 before the new item is written to slot 1.
            if (index < m_count)
            {
                Array.Copy(m_array, index, m_array, index + 1, m_count - index);
            }
            m_array[index] = item;
            m_count++;
            m_version++;
        }

        // Removes the first occurrence of a specific object from the ToolList.
        public virtual void Remove(Tool item)
        {
            // Removes only the first match found by IndexOf. A missing item throws instead of
            // being ignored as ArrayList does.
            int i = this.IndexOf(item);
            if (i < 0) throw new System.ArgumentException("Cannot remove the specified item because it was not found in the specified Collection.");

            // The version is bumped here and again inside RemoveAt. Any bump is enough to stop
            // open enumerators.
            ++m_version;
            RemoveAt(i);
        }

        // Removes the element at the specified index of the ToolList.
        public virtual void RemoveAt(int index)
        {
            // Index must be in 0..Count-1. An empty list rejects every index.
            ValidateIndex(index); // throws

            // After the decrement, m_count is the index of the old last slot. The tail is shifted
            // down over the removed item only when the removed item was not the last one.
            m_count--;
            if (index < m_count)
            {
                Array.Copy(m_array, index + 1, m_array, index, m_count - index);
            }
            // Copies a one-element array holding null into the freed trailing slot, so the array
            // no longer references the removed Tool.
            Tool[] temparray = new Tool[1];
            Array.Copy(temparray, 0, m_array, m_count, 1);
            m_version++;
        }

        // Is this ToolList a fixed size.
        public virtual bool IsFixedSize { get { return false; } }

        // Is this ToolList readonly.
        public virtual bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Each call returns a new enumerator that records the current version.
        /// </summary>
        public virtual IToolListEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        private void ValidateIndex(int i)
        {
            ValidateIndex(i, false);
        }

        /// <summary>
        /// With allowEqualEnd the upper limit is Count, which is valid for insertion. Otherwise it
        /// is Count-1, which is valid for reads, writes and removals.
        /// </summary>
        private void ValidateIndex(int i, bool allowEqualEnd)
        {
            int max = (allowEqualEnd) ? (m_count) : (m_count - 1);
            if (i < 0 || i > max)
                throw new System.ArgumentOutOfRangeException("Index was out of range.  Must be non-negative and less than the size of the collection.", i, "Specified argument was out of the range of valid values.");
        }

        /// <summary>
        /// Doubles the current length, starting at 16 if the array is empty, and uses min instead
        /// if doubling is still too small. For example, a length of 16 with min 40 gives 40, not
        /// 32.
        /// </summary>
        private void EnsureCapacity(int min)
        {
            int newCapacity = ((m_array.Length == 0) ? DEFAULT_CAPACITY : m_array.Length * 2);
            if (newCapacity < min) newCapacity = min;
            this.Capacity = newCapacity;
        }

        // Read/Write property returning/setting the current capacity of ToolList.
        public virtual int Capacity
        {
            // Reports the allocated length, which can exceed Count.
            get
            {
                return m_array.Length;
            }
            set
            {
                // Capacity can never drop below the number of live items. A request smaller than
                // Count is raised to Count.
                if (value < m_count) value = m_count;

                if (value != m_array.Length)
                {
                    // A positive new size reallocates the array and copies the live items into it.
                    if (value > 0)
                    {
                        Tool[] temparray = new Tool[value];
                        Array.Copy(m_array, temparray, m_count);
                        m_array = temparray;
                    }
                    else
                    {
                        // A requested size of 0 can only get here when Count is 0, and it produces
                        // a new 16-slot array. TrimToSize on an empty list therefore leaves
                        // capacity at 16.
                        m_array = new Tool[DEFAULT_CAPACITY];
                    }
                }
            }
        }

        // Adds the elements of another ToolList to the current ToolList.
        public virtual int AddRange(ToolList x)
        {
            // Uses ">=", so a range that exactly fills the array also grows it. For example, 10
            // items plus 6 more in a 16-slot array grows the array to 32.
            if ((m_count + x.Count) >= m_array.Length)
                EnsureCapacity(m_count + x.Count);
            x.CopyTo(m_array, m_count);
            m_count += x.Count;
            m_version++;

            return m_count;
        }

        // Adds the elements of a Array to the current ToolList.
        public virtual int AddRange(Tool[] x)
        {
            // Same growth rule as the ToolList overload. The returned value is the new Count, not
            // the index of the first added item.
            if ((m_count + x.Length) >= m_array.Length)
                EnsureCapacity(m_count + x.Length);
            Array.Copy(x, 0, m_array, m_count, x.Length);
            m_count += x.Length;
            m_version++;

            return m_count;
        }

        // Sets the capacity to the actual number of elements.
        public virtual void TrimToSize()
        {
            // Shrinks the array to the live count by going through the Capacity setter, which
            // applies its own rules.
            this.Capacity = m_count;
        }

        #region Explicit Implementation of IList
        /// <summary>
        /// Reads the list through its public Count and indexer, so bounds checks apply on every
        /// access. It compares the version it recorded at creation with the list's current version.
        /// </summary>
        private class Enumerator : System.Collections.IEnumerator, IToolListEnumerator
        {
            private ToolList m_collection;
            private int m_index;
            private int m_version;

            internal Enumerator(ToolList tc)
            {
                m_collection = tc;
                m_index = -1;
                // Records the version at creation. Any Add, Insert, Remove, set or Clear on the
                // list after this point makes MoveNext throw.
                m_version = tc.m_version;
            }

            public Tool Current
            {
                // Uses the checked indexer, so Current throws ArgumentOutOfRangeException instead
                // of returning stale data when positioned outside the list.
                get { return m_collection[m_index]; }
            }

            public bool MoveNext()
            {
                // Only MoveNext checks the version. Reading Current after a modification goes
                // through the indexer without raising InvalidOperationException.
                if (m_version != m_collection.m_version)
                {
                    throw new System.InvalidOperationException("Collection was modified; enumeration operation may not execute.");
                }
                ++m_index;
                return (m_index < m_collection.Count) ? true : false;
            }

            public void Reset()
            {
                // Reset does not record the version again, so a list modified during enumeration
                // keeps failing after a reset.
                m_index = -1;
            }

            object System.Collections.IEnumerator.Current
            {
                get { return Current; }
            }
        }
        /// <summary>
        /// Copies from a clone taken at the moment of the call, so the target array receives Tool
        /// references even when it is typed as object.
        /// </summary>
        void System.Collections.ICollection.CopyTo(System.Array array, int start)
        {
            // Unlike the typed CopyTo, this has no explicit length check. Array.Copy itself throws
            // if the target is too small.
            ToolList copy = (ToolList)Clone();
            Array.Copy(copy.m_array, 0, array, start, copy.m_count);
        }

        // This property provides the ability to access a specific element in the collection by using the following syntax: myCollection[index].
        // Read/write property still requires cast in client code.
        object System.Collections.IList.this[int i]
        {
            // Goes through the typed indexer, so validation and version bumping still apply. The
            // setter's cast throws InvalidCastException for non-Tool values.
            get { return this[i]; }
            set { this[i] = (Tool)value; }
        }

        // Adds an object to the end of the ToolList.
        int System.Collections.IList.Add(object x)
        {
            // The cast throws InvalidCastException before anything is added if x is not a Tool.
            return this.Add((Tool)x);
        }

        // Determines whether a given element is in the ToolList.
        bool System.Collections.IList.Contains(object x)
        {
            return this.Contains((Tool)x);
        }

        // Returns the zero-based index of the first occurrence of a value in the ToolList.
        int System.Collections.IList.IndexOf(object x)
        {
            return this.IndexOf((Tool)x);
        }

        // Inserts an element into the ToolList at the specified index
        void System.Collections.IList.Insert(int pos, object x)
        {
            this.Insert(pos, (Tool)x);
        }

        // Removes the first occurrence of a specific object from the ToolList.
        void System.Collections.IList.Remove(object x)
        {
            this.Remove((Tool)x);
        }

        // Removes the element at the specified index of the ToolList.
        void System.Collections.IList.RemoveAt(int pos)
        {
            this.RemoveAt(pos);
        }

        /// <summary>
        /// The cast succeeds for the list's own enumerator because Enumerator implements both
        /// interfaces.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (System.Collections.IEnumerator)this.GetEnumerator();
        }
        #endregion


        #region Nested class to support Synchronized ToolList instances.
        /// <summary>
        /// Locks m_root around each member it overrides.
        /// </summary>
        private class SyncToolList : ToolList
        {
            private ToolList m_collection;
            private object m_root;

            // constructor
            internal SyncToolList(ToolList list)
                : base(Tag.Default)
            {
                // Uses the wrapped list's root, which is the list itself for a plain ToolList.
                // Code that locks on the original list therefore also excludes this wrapper.
                m_root = list.SyncRoot;
                m_collection = list;
            }

            // Methods & Properties

            public override void CopyTo(Tool[] array)
            {
                lock (m_root) { m_collection.CopyTo(array); }
            }

            public override void CopyTo(Tool[] array, int start)
            {
                lock (m_root) { m_collection.CopyTo(array, start); }
            }

            public override int Count
            {
                // Reads the count under the lock. The value can be out of date as soon as the lock
                // is released.
                get { int c; lock (m_root) { c = m_collection.Count; } return c; }
            }

            public override bool IsSynchronized
            {
                get { return true; }
            }

            public override object SyncRoot
            {
                get { return m_root; }
            }

            public override Tool this[int i]
            {
                get { Tool tool; lock (m_root) { tool = m_collection[i]; } return tool; }
                set { lock (m_root) { m_collection[i] = value; } }
            }

            public override int Add(Tool x) { int i; lock (m_root) { i = m_collection.Add(x); } return i; }
            public override void Clear() { lock (m_root) { m_collection.Clear(); } }
            public override bool Contains(Tool x) { bool b; lock (m_root) { b = m_collection.Contains(x); } return b; }
            public override int IndexOf(Tool x) { int i; lock (m_root) { i = m_collection.IndexOf(x); } return i; }
            public override void Insert(int pos, Tool x) { lock (m_root) { m_collection.Insert(pos, x); } }
            public override void Remove(Tool x) { lock (m_root) { m_collection.Remove(x); } }
            public override void RemoveAt(int pos) { lock (m_root) { m_collection.RemoveAt(pos); } }

            public override bool IsFixedSize
            {
                get { return m_collection.IsFixedSize; }
            }

            public override bool IsReadOnly
            {
                get { return m_collection.IsReadOnly; }
            }

            public override IToolListEnumerator GetEnumerator()
            {
                // The lock is held only while the enumerator is created. Iterating does not lock,
                // so callers must lock SyncRoot for the whole loop if other threads write to the
                // list.
                IToolListEnumerator tc; lock (m_root) { tc = m_collection.GetEnumerator(); } return tc;
            }

            public override int Capacity
            {
                get { int c; lock (m_root) { c = m_collection.Capacity; } return c; }
                set { lock (m_root) { m_collection.Capacity = value; } }
            }

            public override int AddRange(ToolList x) { int i; lock (m_root) { i = m_collection.AddRange(x); } return i; }
            public override int AddRange(Tool[] x) { int i; lock (m_root) { i = m_collection.AddRange(x); } return i; }
            #endregion
        }

        #region Nested class to support readonly ToolList instances
        /// <summary>
        /// Forwards every read to the wrapped list and throws NotSupportedException for every
        /// overridden mutator.
        /// </summary>
        private class ReadOnlyToolList : ToolList
        {
            /// <summary>
            /// The wrapped list, held by reference. Changes made through it remain visible through
            /// this view.
            /// </summary>
            private ToolList m_collection;

            // constructor
            internal ReadOnlyToolList(ToolList list)
                : base(Tag.Default) { m_collection = list; }

            // Methods & Properties

            public override void CopyTo(Tool[] array) { m_collection.CopyTo(array); }
            public override void CopyTo(Tool[] array, int start) { m_collection.CopyTo(array, start); }
            public override int Count { get { return m_collection.Count; } }
            public override bool IsSynchronized { get { return m_collection.IsSynchronized; } }
            public override object SyncRoot { get { return m_collection.SyncRoot; } }

            public override Tool this[int i]
            {
                get { return m_collection[i]; }
                set { throw new System.NotSupportedException("This is a Read Only Collection and can not be modified"); }
            }

            public override int Add(Tool x) { throw new System.NotSupportedException("This is a Read Only Collection and can not be modified"); }
            public override void Clear() { throw new System.NotSupportedException("This is a Read Only Collection and can not be modified"); }
            public override bool Contains(Tool x) { return m_collection.Contains(x); }
            public override int IndexOf(Tool x) { return m_collection.IndexOf(x); }
            public override void Insert(int pos, Tool x) { throw new System.NotSupportedException("This is a Read Only Collection and can not be modified"); }
            public override void Remove(Tool x) { throw new System.NotSupportedException("This is a Read Only Collection and can not be modified"); }
            public override void RemoveAt(int pos) { throw new System.NotSupportedException("This is a Read Only Collection and can not be modified"); }
            /// <summary>
            /// Reports a fixed size even though the wrapped list can still change size when
            /// modified directly.
            /// </summary>
            public override bool IsFixedSize { get { return true; } }
            public override bool IsReadOnly { get { return true; } }
            /// <summary>
            /// Returns the wrapped list's own enumerator, so changes made to the wrapped list also
            /// invalidate enumerations started through this view.
            /// </summary>
            public override IToolListEnumerator GetEnumerator() { return m_collection.GetEnumerator(); }
            public override int Capacity { get { return m_collection.Capacity; } set { throw new System.NotSupportedException("This is a Read Only Collection and can not be modified"); } }
            public override int AddRange(ToolList x) { throw new System.NotSupportedException("This is a Read Only Collection and can not be modified"); }
            public override int AddRange(Tool[] x) { throw new System.NotSupportedException("This is a Read Only Collection and can not be modified"); }
        }
        #endregion


        /// <summary>
        /// Marker type whose only purpose is to select the protected constructor that leaves the
        /// array unallocated.
        /// </summary>
        protected enum Tag
        {
            Default
        }
    }



    /// <summary>
    /// Dictionary of ToolImage objects keyed by string, built on DictionaryBase. Every insertion,
    /// removal or replacement first passes through the type and key checks in the On* overrides.
    /// </summary>
    public class ToolImageCollection : System.Collections.DictionaryBase
    {

        /// <summary>
        /// Header at the start of the legacy binary file: an 8-character id, a double, then three
        /// fields stored as 32-bit integers although they are held in memory as long.
        /// </summary>
        internal struct fileToolsImageHeader
        {
            // header file
            public string fileID;
            /// <summary>
            /// A release number, compared with nothing in this file.
            /// </summary>
            public double releaseID;
            /// <summary>
            /// Byte position where the first record starts. LoadBinaryFile seeks there before
            /// reading records.
            /// </summary>
            public long offsetRecord;
            /// <summary>
            /// Number of records that LoadBinaryFile reads after seeking to offsetRecord.
            /// </summary>
            public long numRecord;
            /// <summary>
            /// Size of one record. The loading code does not use it, because each ToolImage reads
            /// its own record.
            /// </summary>
            public long sizeRecord;

            public fileToolsImageHeader(
                string fileID,
                double releaseID,
                long offsetRecord,
                long numRecord,
                long sizeRecord
                )
            {
                this.fileID = fileID;
                this.releaseID = releaseID;
                this.offsetRecord = offsetRecord;
                this.numRecord = numRecord;
                this.sizeRecord = sizeRecord;
            }

            /// <summary>
            /// Reads the fields in the order Write writes them. Any exception, such as a file too
            /// short to hold a header, shows a message box and returns false instead of throwing.
            /// </summary>
            public bool Read(System.IO.BinaryReader br)
            {
                try
                {
                    // ReadChars counts characters in the reader's encoding, so the stored id must
                    // be exactly 8 characters for the rest of the header to line up.
                    fileID = new string(br.ReadChars(8));
                    releaseID = br.ReadDouble();
                    // Each 32-bit integer is widened into a long field, so values written by Write
                    // read back unchanged.
                    offsetRecord = br.ReadInt32();
                    numRecord = br.ReadInt32();
                    sizeRecord = br.ReadInt32();
                }
                catch (System.Exception ee)
                {
                    MessageBox.Show(ee.ToString());
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Stores the given values in the struct first and then writes them, so the struct
            /// matches what was written. Each long is cast to int, so values outside the Int32
            /// range are truncated when written.
            /// </summary>
            public bool Write(System.IO.BinaryWriter bw, string fileID, double releaseID, long offsetRecord, long numRecord, long sizeRecord)
            {
                this.fileID = fileID;
                this.releaseID = releaseID;
                this.offsetRecord = offsetRecord;
                this.numRecord = numRecord;
                this.sizeRecord = sizeRecord;

                try
                {
                    // Writes as many characters as the id contains. Only an id of exactly 8
                    // characters can be read back by Read.
                    bw.Write(fileID.ToCharArray());
                    bw.Write(releaseID);
                    bw.Write((int)offsetRecord);
                    bw.Write((int)numRecord);
                    bw.Write((int)sizeRecord);
                }
                catch (System.Exception ee)
                {
                    MessageBox.Show(ee.ToString());
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Writes the values currently held in the struct, using the same layout and error
            /// handling as the overload with parameters.
            /// </summary>
            public bool Write(System.IO.BinaryWriter bw)
            {
                try
                {
                    bw.Write(fileID.ToCharArray());
                    bw.Write(releaseID);
                    bw.Write((int)offsetRecord);
                    bw.Write((int)numRecord);
                    bw.Write((int)sizeRecord);
                }
                catch (System.Exception ee)
                {
                    MessageBox.Show(ee.ToString());
                    return false;
                }
                return true;
            }
        };

        /// <summary>
        /// Release number of the image file format, a double to match the header's releaseID field.
        /// </summary>
        private const double TOOLIMAGE_relaseID = 1.0;
        private const string TOOLIMAGE_filename_OLD = "ToolIcon.bin"; //vecchio sistema, ormai in disuso
        private const string TOOLIMAGE_filename_NEW = "ToolIcon.xml";
        /// <summary>
        /// Eight characters long, which matches the fixed id width that the header's Read expects.
        /// </summary>
        private const string TOOLIMAGE_textHeader = "BMPTOOLS";
        /// <summary>
        /// Must be set through DBTool before LoadFile has to convert the binary file. Without it,
        /// CreateAssociation leaves every image's codes unset.
        /// </summary>
        private DBTools _dbTools = null;

        /// <summary>
        /// Counter for suffixes that make keys unique. It is shared by all keys and is reset
        /// neither by Clear nor by loading, so suffix numbers keep growing for the life of the
        /// instance.
        /// </summary>
        private int _imgCount;

        public ToolImageCollection()
        {
        }

        /// <summary>
        /// Set-only, so the collection can use the database but never hands it back.
        /// </summary>
        public DBTools DBTool { set { _dbTools = value; } }

        /// <summary>
        /// Add a ToolImage to this collection.
        /// </summary>
        /// <param name="aToolImage"></param>
        public void Add(ToolImage aToolImage)
        {
            // Suffixes are built on the original key. If the key "A" is taken and the counter is
            // 0, the image is renamed "A_1". If that is also taken, it becomes "A_2", and so on.
            // The image's Key property is changed in place.
            string keyName = aToolImage.Key + "_";
            // Make the key unique by appending a counter.
            while (Dictionary.Contains(aToolImage.Key))
            {
                // Incremented before each retry. A key that is free on the first check leaves the
                // counter unchanged.
                _imgCount++;
                aToolImage.Key = keyName + _imgCount.ToString();
            }
            Dictionary.Add(aToolImage.Key, aToolImage);
        }

        /// <summary>
        /// Remove a ToolImage via its Key.
        /// </summary>
        /// <param name="key"></param>
        public void Remove(string key)
        {
            // DictionaryBase does nothing when the key is absent.
            Dictionary.Remove(key);
        }

        /// <summary>
        /// Is the given key found in this collection?
        /// </summary>
        public bool Contains(string key)
        {
            return Dictionary.Contains(key);
        }

        /// <summary>
        /// Gets the ToolImage with the specified key.
        /// </summary>
        public ToolImage this[string key]
        {
            get
            {
                // Returns null for an unknown key instead of throwing, so callers must check the
                // result.
                if (Dictionary.Contains(key))
                    return (ToolImage)Dictionary[key];
                // key not found in the dictionary...
                return null;
            }
        }

        /// <summary>
        /// Gets the ICollection that represents 
        /// the Keys in this instance. (Not a copy.)
        /// </summary>
        public ICollection Keys
        {
            // A live view of the underlying Hashtable. It changes as the collection changes and
            // must not be enumerated while items are added or removed.
            get { return Dictionary.Keys; }
        }

        /// <summary>
        /// Gets the ICollection that represents 
        /// the Values in this instance. (Not a copy.)
        /// </summary>
        public ICollection Values
        {
            get { return Dictionary.Values; }
        }

        /// <summary>
        /// Return an array of Strings that represent the
        /// Keys in this instance. (Copied to a new array.)
        /// </summary>
        public string[] KeysArray
        {
            get
            {
                // Copies the keys into a new array in the Hashtable's enumeration order, which is
                // not sorted and is not insertion order.
                string[] nameList = new string[Dictionary.Count];
                int ndx = 0;
                // The cast inside foreach is always valid here, because OnValidate only admits
                // string keys.
                foreach (string k in Dictionary.Keys)
                {
                    nameList[ndx] = k;
                    ndx++;
                }
                return nameList;
            }
        }

        //------------------------------------------------------
        //	LoadFile
        // carica i dati dal file
        //------------------------------------------------------
        public bool LoadFile()
        {
            // Clears first, so the collection is empty if loading fails.
            Dictionary.Clear();
            // Full path of the legacy binary file. It is used only to create the XML file when
            // that file does not exist yet.
            string filePath = PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + TOOLIMAGE_filename_OLD;

            // Path of the XML file. It is the file loaded in every successful case.
            string filePath_NEW = PrinefenIni.GetDirTecno() + System.IO.Path.DirectorySeparatorChar + TOOLIMAGE_filename_NEW;

            //se non esiste il file 
            if (!System.IO.File.Exists(filePath_NEW))
            {
                // carico quello vecchio e genero quello nuovo
                if (!(System.IO.File.Exists(filePath) && LoadBinaryFile(filePath)))
                    return false;

                // Codes are copied from the database before writing, so the new XML file stores
                // them with each image.
                CreateAssociation();
                // Creates the XML file once. Later calls find it and skip the binary conversion.
                WriteFile();
                // Empties the collection so that the reload below does not run into every key
                // already being present, which would make Add give each image a suffixed duplicate
                // key.
                Dictionary.Clear();
            }

            // In both cases the collection ends up holding what the XML file contains. Returns
            // false if a ToolImage element fails to read, keeping the entries read before that
            // element.
            return LoadXmlFile(filePath_NEW);
        }

        //------------------------------------------------------
        //	CreateAssociation
        // crea l'associazione di codici utensili all'immagine.
        // Tale codici sono in ToolImg.dbf
        //------------------------------------------------------
        private void CreateAssociation()
        {
            // Without DBTools it shows a message and returns. LoadFile continues, so the XML file
            // is still written, just without codes.
            if (_dbTools == null)
            {
                MessageBox.Show("ToolImageCollection Error : Tools Data not Assigned!");
                return;
            }
            string id;
            ToolImage ti;
            foreach (DictionaryEntry di in Dictionary)
            {
                ti = (ToolImage)di.Value;

                // For each image, scans the tools for the first one whose codBmp equals the image
                // key. An image renamed with a suffix by Add matches only a tool whose codBmp
                // includes that suffix.
                foreach (Tool t in _dbTools.Tools)
                {
                    // Unboxing casts: the fields must hold a string and Int16 values. Other stored
                    // types throw InvalidCastException, and a null codBmp never matches a key.
                    id = (string)t["codBmp"].Value;
                    if (id == ti.Key)
                    {
                        // These three codes are copied together. An image with no matching tool
                        // keeps whatever codes it already had.
                        ti.CodWork = (Int16)t["codWork"].Value;
                        ti.CodSide = (Int16)t["codSide"].Value;
                        ti.CodSubWork = (Int16)t["codSubWork"].Value;
                        break;
                    }
                }
            }
        }
        //------------------------------------------------------
        //	WriteFile
        //------------------------------------------------------
        public bool WriteFile()
        {

            // The directory is created here if it does not exist, so a first save works on a fresh
            // installation.
            string modificationDir = PrinefenIni.GetDirTecno();
            string filePath = modificationDir + System.IO.Path.DirectorySeparatorChar + TOOLIMAGE_filename_NEW;

            //verifico se quella directory esiste o devo crearla il file non esiste
            if (!System.IO.Directory.Exists(modificationDir))
                System.IO.Directory.CreateDirectory(modificationDir);

            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = false;

            // XmlWriter.Create overwrites an existing file at this path.
            XmlWriter writer = XmlWriter.Create(filePath, settings);

            try
            {
                // Root element. LoadXmlFile looks for it by this exact name, and each ToolImage
                // writes its own child element.
                writer.WriteStartElement("ToolImages");

                foreach (DictionaryEntry di in Dictionary)
                {
                    ((ToolImage)di.Value).Write(writer);
                }

                writer.WriteEndElement();
            }
            finally
            {
                writer.Close();
            }

            // Returns true whenever it finishes. Errors from creating the file or writing surface
            // as exceptions, not as false.
            return true;
        }

 
        /// <summary>
        /// Rebuilds the collection from the image files in one directory, without recursion. It
        /// returns false, leaving the collection unchanged, only when the directory is missing.
        /// </summary>
        public bool CreateFromDir(string dir)
        {
            if (!System.IO.Directory.Exists(dir))
                return false;

            // Clears only after the directory is known to exist.
            Dictionary.Clear();
            System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(dir);
            foreach (System.IO.FileSystemInfo fi in dirInfo.GetFileSystemInfos())
            {
                // Skips subdirectories and any entry marked hidden or system. Every other file is
                // attempted.
                if ((fi.Attributes & (System.IO.FileAttributes.Directory | System.IO.FileAttributes.Hidden | System.IO.FileAttributes.System)) == 0)
                {
                    // The key is the file name without extension, so a file named DRILL.bmp gets
                    // the key DRILL. Files whose Icon comes back null are skipped, and duplicate
                    // names get suffixed keys through Add.
                    ToolImage ti = new ToolImage(fi.FullName, System.IO.Path.GetFileNameWithoutExtension(fi.FullName));
                    if (ti.Icon != null)
                        Add(ti);
                }
            }
            return true;
        }

        //------------------------------------------------------
        //	LoadBinaryFile
        //------------------------------------------------------
        private bool LoadBinaryFile(string sFile)
        {
            // Open the file using a stream reading
            System.IO.FileStream stream =
                new System.IO.FileStream(sFile, System.IO.FileMode.Open,
                System.IO.FileAccess.Read, System.IO.FileShare.Read);

            // Read in the file.
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);

            // The stream is opened before this try, so a missing or locked file throws out of the
            // method instead of returning false.
            try
            {
                // Seeks to the start, because the header sits at byte 0 of the file.
                reader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

                fileToolsImageHeader fh;
                fh = new fileToolsImageHeader();
                if (!fh.Read(reader))
                    return false;


                int i;
                if (fh.numRecord > 0)
                {
                    // The records are read from offsetRecord, not from wherever the header read
                    // stopped.
                    reader.BaseStream.Seek(fh.offsetRecord, System.IO.SeekOrigin.Begin);

                    // Stops at the first record that fails and returns false. Records added before
                    // that one stay in the collection.
                    for (i = 0; i < fh.numRecord; ++i)
                    {
                        ToolImage tools = new ToolImage();
                        if (!tools.Read(reader))
                            return false;

                        Add(tools);
                    }
                }
            }
            finally
            {
                // Close and deallocate
                reader.Close();
                stream.Close();
            }

            return true;
        }
        //------------------------------------------------------
        //	LoadXmlFile
        // carica i dati dal file
        //------------------------------------------------------
        private bool LoadXmlFile(string _fileName)
        {
            // Whitespace nodes are skipped, so indentation between elements does not end the inner
            // loop early.
            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            XmlReader reader = XmlReader.Create(_fileName, settings);

            try
            {
                // Scans the document for the ToolImages root. Nodes other than elements are
                // ignored.
                while (reader.Read())
                {
                    // Process only the elements.
                    if (reader.NodeType == XmlNodeType.Element)
                        if (reader.Name == "ToolImages")
                        {
                            // Reads consecutive ToolImage elements. The loop ends at the first
                            // node that is not a ToolImage start element, such as the end tag of
                            // ToolImages, so each ToolImage.Read must leave the reader where the
                            // next Read call reaches the following sibling.
                            while (reader.Read() && (reader.NodeType == XmlNodeType.Element && reader.Name == "ToolImage"))
                            {
                                ToolImage tools = new ToolImage();
                                if (!tools.Read(reader))
                                    return false;

                                Add(tools);
                            }
                            // If the reader was left on an attribute, this returns it to its
                            // element before the outer loop continues.
                            reader.MoveToElement();
                        }
                }
            }
            finally
            {
            	reader.Close();
            }

            // A file with no ToolImages element also returns true and leaves the collection empty.
            return true;

        }

	#region DictionaryBase Overrides

    /// <summary>
    /// DictionaryBase calls this after OnValidate and before adding to the Hashtable, so throwing
    /// here stops the insert. The key must be a string accepted by ToolImage.OkKey.
    /// </summary>
    protected override void OnInsert(object key, object Value)
    {
        // An exact type comparison. It works for keys because string is sealed.
        if (key.GetType() != System.Type.GetType("System.String"))
            throw new ArgumentException("image key must be of type String.", "OnInsert");

        string k = (string)key;

        if (!ToolImage.OkKey( k)) 
            throw new ArgumentException("image key must be no more than " +
                         "8" +
                         " characters in length.", "OnInsert");

        // Type.GetType with a name that has no assembly qualification resolves only within the
        // executing assembly or mscorlib. Together with the exact comparison, this admits only
        // ToolImage itself and rejects subclasses.
        if (Value.GetType() != System.Type.GetType("RalneVo.Tecno.v2.ToolImage"))
            throw new ArgumentException("image value must be of type ToolImage.", "OnInsert");
    }

    /// <summary>
    /// Runs before a key that exists is removed. It checks only the key, because any stored value
    /// already passed OnInsert.
    /// </summary>
    protected override void OnRemove(object key, object Value)
    {
        if (key.GetType() != System.Type.GetType("System.String"))
            throw new ArgumentException("image key must be of type String.", "OnRemove");

        string k = (string)key;

        if (!ToolImage.OkKey(k))
            throw new ArgumentException("image key must be no more than " +
                         "8" +
                         " characters in length.", "OnRemove");
    }

    /// <summary>
    /// Runs when a value is replaced through the IDictionary indexer, since this class's own
    /// indexer has only a getter. It applies the same key and type checks as OnInsert to the new
    /// value.
    /// </summary>
    protected override void OnSet(object key, object oldValue, object newValue)
    {
        if (key.GetType() != System.Type.GetType("System.String"))
            throw new ArgumentException("image key must be of type String.", "key");

        string k = (string)key;

        if (!ToolImage.OkKey(k))
            throw new ArgumentException("image key must be no more than " +
                         "8" +
                         " characters in length.", "OnSet");

        if (newValue.GetType() != System.Type.GetType("RalneVo.Tecno.v2.ToolImage"))
            throw new ArgumentException("newValue must be of type ToolImage.", "OnSet");
    }

    /// <summary>
    /// DictionaryBase runs this before each insert, remove and set. A null value throws
    /// NullReferenceException at the GetType call instead of an ArgumentException.
    /// </summary>
    protected override void OnValidate(object key, object Value)
    {
        if (key.GetType() != System.Type.GetType("System.String"))
            throw new ArgumentException("image key must be of type String.", "description");

        string k = (string)key;

        if (!ToolImage.OkKey(k))
            throw new ArgumentException("image key must be no more than " +
                        32 +
                        " characters in length.", "OnValidate");

        if (Value.GetType() != System.Type.GetType("RalneVo.Tecno.v2.ToolImage"))
            throw new ArgumentException("Value must be of type ToolImage.", "OnValidate");
    }
	#endregion
    }
}
