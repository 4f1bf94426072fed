/*
 * Read-only window that lists the connected modules. The grid is bound to the IpcManager's module
 * info, Module and State are moved to the first two columns, and every cell is disabled so that
 * rows can be selected but not edited.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Drawing.Printing;

namespace Optimizer
{
    public partial class ModuleInfoForm : System.Windows.Forms.Form
    {
       
        public ModuleInfoForm(IpcManager ipcManager)
        {
            
            this.InitializeComponent();

            // The grid reads its rows and columns from whatever ModulesInfo holds.
            gridModules.DataSource = (ipcManager.ModulesInfo);

            //Spostamento colonne
            gridModules.DisplayLayout.Bands[0].Columns["Module"].Header.VisiblePosition = 0;
            gridModules.DisplayLayout.Bands[0].Columns["State"].Header.VisiblePosition = 1;
  
            // Disabled activation blocks editing and cell entry in every column.
            foreach (UltraGridColumn colonna in this.gridModules.DisplayLayout.Bands[0].Columns)
            {
                colonna.CellActivation = Activation.Disabled; 
            }
            // Selection is limited to one cell or one row at a time, and whole columns cannot be
            // selected.
            gridModules.DisplayLayout.Override.SelectTypeCell = SelectType.Single;
            gridModules.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            gridModules.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
         
        }
    }
    
}
