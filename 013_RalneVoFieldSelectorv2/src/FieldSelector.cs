using System.Windows.Forms;

namespace RalneVo.FieldSelector.v2
{
    /// <summary>
    /// Class for selecting a field. For the selection is used the form DynamicForm. 
    /// </summary>
    public class FieldSelector 
    {
        private FieldsType _fieldsType;
        private string     _selectedField;
        private int        _selectedIndex;
        private FieldForm  _fm;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fieldType">
        /// FieldType - selects the form type for the fields' selection.
        /// </param>
        public FieldSelector(FieldsType fieldType)
        {
            _fieldsType = fieldType;
            _fm         = new DynamicForm();
            _fm.FieldsType = _fieldsType;
        }
        
        /// <summary>
        /// Returns the field type the selector was created with.
        /// </summary>
        public  FieldsType FieldType
        {
            get { return _fieldsType; }
        }

        /// <summary>
        /// Returns SelectedField if the selector selected.
        /// </summary>
        public string SelectedField
        {
            get { return _selectedField; }
        }
        
        /// <summary>
        /// Returns SelectedIndex in fieldNames if the selector selected.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
        }

        /// <summary>
        /// Called for shows field selecting form.
        /// </summary>
        /// <returns>
        /// DialogResult of the form.
        /// </returns>
        public DialogResult ShowFieldSelector()
        {
            _fm.quickClose = false;
            DialogResult dr = _fm.ShowDialog();
            _selectedField  = _fm.SelectedField;
            _selectedIndex  = _fm.SelectedIndex;
            return dr;
        }

        /// <summary>
        /// Checks whether the given name is one of the available area names.
        /// </summary>
        public bool IsOkArea(string fieldName)
        {
            if (_fm.areaNames[0] == null)
            {
                _fm.quickClose = true;
                _fm.ShowDialog();
            }
            bool IsOk = false;
            foreach (string s in _fm.areaNames)
            {
                if (s == fieldName)
                {
                    IsOk = true;
                    break;
                }
            }
            return IsOk;
        }

        /// <summary>
        /// Enumeration - the type of forms for fields.
        /// </summary>
        public enum FieldsType 
        {
            /// <summary>
            /// X:X & AT
            /// </summary>
            TwoXFieldsWithoutY1WithAT,
            /// <summary>
            /// X:X & no AT
            /// </summary>
            TwoXFieldsWithoutY1WithoutAT,
            /// <summary>
            /// X:X & Y1 & AT
            /// </summary>
            TwoXFieldsWithY1WithAT, 
            /// <summary>
            /// X:X & Y1 & no AT
            /// </summary>
            TwoXFieldsWithY1WithoutAT,
            /// <summary>
            /// X:X:X:X & AT
            /// </summary>
            FourFieldsXWithoutY1WithAT, 
            /// <summary>
            /// X:X:X:X & no AT
            /// </summary>
            FourFieldsXWithoutY1WithoutAT,
            /// <summary>
            /// X:X:X:X & Y1 & AT
            /// </summary>
            FourFieldsXWithY1WithAT,
            /// <summary>
            /// X:X:X:X & Y1 & no AT
            /// </summary>
            FourFieldsXWithY1WithoutAT,
            /// <summary>
            /// Y:Y:Y:Y & AT
            /// </summary>
            FourFieldsYWithAT,
            /// <summary>
            /// Y:Y:Y:Y & no AT
            /// </summary>
            FourFieldsYWithoutAT,
            /// <summary>
            /// left-right
            /// </summary>
            TwoXFieldsWithFrontReferenceWithoutY1WithoutAT,
            /// <summary>
            /// left-right with Y1
            /// </summary>
            TwoXFieldsWithY1WithFrontReferenceWithoutAT,
            /// <summary>
            /// one Y - with Y1
            /// </summary>
            OneFieldYWithY1,
            /// <summary>
            /// one Y without Y1
            /// </summary>
            OneFieldYWithoutY1,
            /// <summary>
            /// every field
            /// </summary>
            All
        }

    }
}
