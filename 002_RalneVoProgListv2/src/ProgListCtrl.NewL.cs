using System.Windows.Forms;

namespace RalneVo.ProgList.v2
{
    public partial class ProgListCtrl : UserControl
    {
        /// <summary>
        /// The rows of the started list for the executor: one line of MxLister columns, the program and its variables per row
        /// </summary>
        public bool NewL(out object[,] MxLister, out string[] NameProg, out string[] sVariables)
        {
            int count = _executionsList.Count;
            MxLister = new object[count, ColumnData.MxListerColumns];
            NameProg = new string[count];
            sVariables = new string[count];
            for (int n = 0; n < count; n++)
            {
                object[] rowData;
                string listName;
                if (!GetExecRowInfo(n + 1, out rowData, out listName, out NameProg[n], out sVariables[n]))
                    return false;
                for (int col = 0; col < rowData.Length; col++)
                    MxLister[n, col] = rowData[col];
            }
            _mxListerRow = count;
            return true;
        }
    }
}
