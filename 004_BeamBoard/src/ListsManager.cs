/*
 * Puts each open ListUserCtrl on its own closable tab and keeps the lists in _lists; each tab is
 * matched to its list by the list id stored in the tab's Tag. A tab tagged -1 marks the
 * manufacturer page. AddList builds the tab and its panel, selects it and adds a first row.
 * Closing goes through CloseList, which drops the list and hides the control once no list and no
 * manufacturer tab remain. When the user closes a tab, the list may cancel; if it closes, cut and
 * panel state on BeamMainForm1 is reset, so that field must be set first.
 */
#region usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

#endregion

namespace BeamBoard
{
    public class ListsManager : Control
    {
        #region  Fields (4)

        /// <summary>
        /// Tag value that marks the manufacturer tab; list ids are compared with it, so no list may
        /// use this id.
        /// </summary>
        private const int MANUFACTURER_ID = -1;
        public BeamMainForm BeamMainForm1;
        /// <summary>
        /// Open lists in the order they were added; GetListByIndex reads this list, while
        /// GetActiveList goes through the selected tab.
        /// </summary>
        private readonly List<ListUserCtrl> _lists = new List<ListUserCtrl>(); 
        private readonly List<string> _disableFields = new List<string>();
        private bool _registerSpoilboardEvent;
        /// <summary>
        /// Makes AddList call Show for the first list only and just set Visible for later ones.
        /// </summary>
        private bool firstRun = true;
        private TabItem tabManufacturer;
        private IContainer components = null;
        private DevComponents.DotNetBar.TabControl tabControl1;

        #endregion Fields

        #region delegates and events -----------------------------

        public delegate void ListAdding(ListUserCtrl newList);

        public delegate void NotifyChangeList();

        public event NotifyChangeList OnNotifyChangedList;
        public event ListAdding BeforeListAdding;

        #endregion delegates and events ----------------------------

        #region  Properties (4)

        /// <summary>
        /// Unboxes every tab's Tag as int, so each tab must carry an int tag, as AddList stores.
        /// </summary>
        internal bool IsManufacturerOpen
        {
            get
            {
                foreach (var tab in tabControl1.Tabs)
                {
                    if ((int)((TabItem)tab).Tag == MANUFACTURER_ID)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool RegisterSpoilboardEvent
        {
            get { return _registerSpoilboardEvent; }
            set { _registerSpoilboardEvent = value; }
        }

        public int ListsCount
        {
            get { return _lists.Count; }
        }

        /// <summary>
        /// Has only a setter, which makes the form the parent of this control's own parent; so the
        /// control must already have a parent.
        /// </summary>
        public BeamMainForm MainForm
        {
            set { Parent.Parent = value; }
        }

        #endregion Properties

        #region main methods -------------------------------------

        /// <summary>
        /// Order matters here. The list joins _lists before BeforeListAdding fires, so handlers see
        /// it counted. The tab is added and selected before AddRow, so the list is showing when its
        /// first row is added. Any exception is written to the debug log with its message and stack
        /// trace and is not rethrown.
        /// </summary>
        internal void AddList(ListUserCtrl newList)
        {
            try
            {
                if (BeamMainForm1.AG_bDebug) BeamMainForm1.Funzioni.ScriveDebug("ListsManager", 1, 0, "AddList", "", "", 1, BeamMainForm1.AG_sLingua, false);
                TabItem tabItem1 = new TabItem();
                _lists.Add(newList);
                if (BeamMainForm1.AG_bDebug) BeamMainForm1.Funzioni.ScriveDebug("ListsManager", 2, 0, "AddList", "", "", 1, BeamMainForm1.AG_sLingua, false);
                if (BeforeListAdding != null)
                    BeforeListAdding(newList);
                if (BeamMainForm1.AG_bDebug) BeamMainForm1.Funzioni.ScriveDebug("ListsManager", 3, 0, "AddList", "", "", 1, BeamMainForm1.AG_sLingua, false);
                // CloseList, tab closing and IsManufacturerOpen all find this list again by this
                // id.
                tabItem1.Tag = newList.id;
                tabItem1.CloseButtonVisible = true;
                tabItem1.AttachedControl = GetNewPanel();
                tabItem1.AttachedControl.Controls.Add(newList);
                tabItem1.Text = newList.Text;
                newList.Font = BeamMainForm1.AG_fontBarraMessaggi;                
                newList.ResizeList();
                newList.Dock = DockStyle.Fill;
                newList.TabItem = tabItem1;
                if (BeamMainForm1.AG_bDebug) BeamMainForm1.Funzioni.ScriveDebug("ListsManager", 4, 0, "AddList", "", "", 1, BeamMainForm1.AG_sLingua, false);
                tabControl1.SelectedTabFont = BeamMainForm1.AG_fontBarraMessaggi;
                tabControl1.Font = BeamMainForm1.AG_fontBarraMessaggi;
                tabControl1.Tabs.Add(tabItem1);
                if (BeamMainForm1.AG_bDebug) BeamMainForm1.Funzioni.ScriveDebug("ListsManager", 5, 0, "AddList", "", "", 1, BeamMainForm1.AG_sLingua, false);
                if (firstRun)
                {
                    Show();
                    firstRun = false;
                }
                else
                {
                    Visible = true;
                }
                if (BeamMainForm1.AG_bDebug) BeamMainForm1.Funzioni.ScriveDebug("ListsManager", 6, 0, "AddList", "", "", 1, BeamMainForm1.AG_sLingua, false);
                tabControl1.SelectedTab = tabItem1;
                newList.Refresh();
                if (BeamMainForm1.AG_bDebug) BeamMainForm1.Funzioni.ScriveDebug("ListsManager", 7, 0, "AddList", "", "", 1, BeamMainForm1.AG_sLingua, false);
                if ((tabItem1.Text != null) && (BeamMainForm1._edt != null))
                {
                    tabItem1.Text.IndexOf("New ");                                  
                }
                newList.programList.AddRow();                
                if (BeamMainForm1.AG_bDebug) BeamMainForm1.Funzioni.ScriveDebug("ListsManager", 8, 0, "AddList", "", "", 1, BeamMainForm1.AG_sLingua, false);
            }
            catch(Exception e)
            {
                BeamMainForm1.Funzioni.ScriveDebug("ListsManager", 1, 0, "AddList-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }

        }

        internal ListUserCtrl GetListByIndex(int index)
        {
            // Returns null for an index past the end.
            if (_lists.Count <= index)
            {
                return null;
            }
            return _lists[index];
        }

        internal ListUserCtrl GetListByID(int ID)
        {
            // Returns null when no tab is selected, or the selected tab has no panel, even if a
            // list with this id exists.
            if ((tabControl1.SelectedTab != null) && (tabControl1.SelectedTab.AttachedControl != null))
            {
                for (int i = 0; i < _lists.Count; i++)
                {
                    if (_lists[i].id == ID)
                    {
                        return _lists[i];
                    }
                }
            }
            return null;
        }

        internal ListUserCtrl GetActiveList()
        {
            // Takes the active list to be the first control on the selected tab's panel. An empty
            // panel gives null; if that control is another type, the cast throws, is caught and
            // also gives null.
            if ((tabControl1.SelectedTab == null) || (tabControl1.SelectedTab.AttachedControl == null) 
                || (tabControl1.SelectedTab.AttachedControl.Controls.Count == 0))
            {
                return null;
            }
            try
            {
                return (ListUserCtrl) tabControl1.SelectedTab.AttachedControl.Controls[0];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// CloseWoSave runs on the list first, then CloseList removes it and its tab.
        /// </summary>
        internal void CloseListWoSave(ListUserCtrl list)
        {
            list.CloseWoSave();
            CloseList(list, true);
        }

        /// <summary>
        /// Finds the tab whose Tag equals the list id; if none matches, nothing changes, not even
        /// _lists. tabRemoved says whether this method removes the tab itself. When the last list
        /// goes and no manufacturer tab is open, the control hides.
        /// </summary>
        internal void CloseList(ListUserCtrl list, bool tabRemoved)
        {
            for (int i = 0; i < tabControl1.Tabs.Count; i++)
            {
                TabItem tab = tabControl1.Tabs[i];
                if ((int) tab.Tag == list.id)
                {
                    _lists.Remove(list);
                    if (tabRemoved)
                    {
                        tabControl1.Tabs.Remove(tab);
                    }
                    // Both break and return end the loop; they differ only in whether Visible is
                    // set to false first.
                    if (_lists.Count != 0 || IsManufacturerOpen) break;
                    Visible = false;
                    return ;
                }
            }
        }
        internal void CloseAllLists()
        {
            // Walks backwards because CloseList removes each entry from _lists; going forwards
            // would skip every other list.
            for (int i = _lists.Count - 1; i >= 0; i--)
            {
                ListUserCtrl ctlr = _lists[i];
                ctlr.CloseWoSave();
                CloseList(ctlr, true);
            }
        }

        #endregion 

        #region utulity methods ----------------------------------

        private string GetRefString()
        {
            string retVal = "";
            foreach (string str in _disableFields)
            {
                retVal += str + ";";
            }
            return retVal;
        }

        private void UpdateMaskField(bool abilitation, string references)
        {
            foreach (string riferimento in references.Split(new[] { ';' }))
            {
                if (_disableFields.Contains(riferimento) & abilitation)
                {
                    _disableFields.Remove(riferimento);
                }
                if ((!_disableFields.Contains(riferimento)) && (!abilitation))
                {
                    _disableFields.Add(riferimento);
                }
            }
        }

        /// <summary>
        /// Each list gets a new panel, styled here, whose font follows AG_fontBarraMessaggi on
        /// BeamMainForm1.
        /// </summary>
        private TabControlPanel GetNewPanel()
        {
            TabControlPanel panel = new TabControlPanel
                      {
                          Dock = DockStyle.Fill, 
                          Location = new Point(0, 26),
                          Name = "tabControlPanel1", 
                          Padding = new Padding(1), 
                          Size = new Size(735, 69)
                      };

            panel.Style.BackColor1.Color = Color.FromArgb(142, 179, 231);
            panel.Style.BackColor2.Color = Color.FromArgb(223, 237, 254);
            panel.Style.Border = eBorderType.SingleLine;
            panel.Style.BorderColor.Color = Color.FromArgb(59, 97, 156);
            panel.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
            panel.Style.GradientAngle = 90;
            panel.TabIndex = 1;
            panel.Font = BeamMainForm1.AG_fontBarraMessaggi;
            return panel;
        }


        #endregion 

        #region Constructor --------------------------------------

        public ListsManager()
        {
            InitializeComponent();
        }

        #endregion Constructor  

        #region Events Management (5) ----------------------------

        private void tabControl1_TabItemClose(object sender, TabStripActionEventArgs e)
        {
            // Acts on the selected tab, not on a tab taken from e.
            if (tabControl1.SelectedTab != null)
            {
                TabItem tab = tabControl1.SelectedTab;
                // For the manufacturer tab, its page is disposed and cleared and the control hides
                // if no lists are open; the list logic below is skipped.
                if ((int)tab.Tag == MANUFACTURER_ID)
                {
                    if (tabManufacturer != null)
                    {
                        tabManufacturer.Dispose();
                        tabManufacturer = null;
                    }
                    if (_lists.Count == 0)
                        this.Visible = false;
                    return; 
                }

                ListUserCtrl list = GetListByID((int) tab.Tag);
                // The list decides: a true result from ListClosing cancels the close and keeps the
                // tab.
                e.Cancel = list.ListClosing(BeamMainForm1);
                if (!e.Cancel)
                {
                    // Passes false so CloseList leaves the tab in the collection and the tab
                    // control, which has AutoCloseTabs set, closes it.
                    CloseList(list, false);
                    // After a list closes, the count of new documents drops by one and the manual
                    // cuts, the row counter and the editor panels are reset.
                    BeamMainForm1._newDocuments--;
                    BeamMainForm1.ResetCutsMan();
                    BeamMainForm1.AG_nRigaPannelloTagliMan = 0;
                    BeamMainForm1.RigaMatriceEsecuzione();
                    BeamMainForm1._edt.ResetPannelloTagli();
                    BeamMainForm1._edt.ResetPannello();
                }
            }
        }

        private void tabControl1_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            // Passes every selection change, including to or from the manufacturer tab, on to
            // subscribers.
            if (OnNotifyChangedList != null)
                OnNotifyChangedList();
        }

        private void ListClosing(object sender, FormClosingEventArgs e)
        {
            // Stops at the first list that cancels, so the lists after it are not asked.
            foreach (ListUserCtrl list in _lists)
            {
                e.Cancel = list.ListClosing((BeamMainForm) Parent.Parent);
                if (e.Cancel)
                    break;
            }
        }
        #endregion

        #region Designer ---------------------------------------

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            ((ISupportInitialize)(this.tabControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.AutoCloseTabs = true;
            this.tabControl1.CanReorderTabs = true;
            this.tabControl1.CloseButtonOnTabsVisible = true;
            this.tabControl1.CloseButtonVisible = true;
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = -1;
            this.tabControl1.Size = new Size(673, 444);
            this.tabControl1.Style = eTabStripStyle.Office2007Document;
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabLayoutType = eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Text = "tabControl1";
            this.tabControl1.TabItemClose += new TabStrip.UserActionEventHandler(this.tabControl1_TabItemClose);
            this.tabControl1.SelectedTabChanged += new TabStrip.SelectedTabChangedEventHandler(this.tabControl1_SelectedTabChanged);
            // 
            // ListsManager
            // 
            this.ClientSize = new Size(673, 444);
            this.Controls.Add(this.tabControl1);
            this.Name = "ListsManager";
            this.Text = "ListsManager";
            ((ISupportInitialize)(this.tabControl1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
