/*
 * Shows the rows of one object type from the component's data set in a DataGridView through a
 * BindingSource, and turns row selections, context menu picks and toolbar clicks into component
 * commands and actions. On load the form finds or creates its csiDataListInfo record, builds typed
 * columns from one object's property attributes in createGrid, then fills the action, child list
 * and association menus and applies the saved view options through RefreshView. The row filter is
 * rebuilt by UpdateFilter from three parts: the parent combo relation, baseFilter, and the user
 * filter kept in objDataListInfo.filtro, which each filter menu handler rewrites before calling
 * RefreshView. The csiObj field is shared state: many handlers overwrite it with the row they last
 * touched, and later code such as createCommands, dataGridView_CellFormatting and
 * CopyLinkToolStripMenuItem_Click reads whatever it holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex {
    public partial class frmDataGridEditor : Form, IEdsListView, IEdsView
    {
        /// <summary>
        /// Model behind the list: data sets, objects, selections and actions all come from it. It
        /// must be assigned before the form loads, because frmDataGridEditor_Load and nearly every
        /// handler use it without a null check.
        /// </summary>
        public csiComponent component;

        public const int ot_main = 99;
        /// <summary>
        /// Object type the list shows. It is passed to every component lookup, and its text form is
        /// the key used to find the csiDataListInfo record through that record's objType field.
        /// </summary>
        public int ot_type = 2;
        public bool newobject = false;
        /// <summary>
        /// When true (the default) the grid is read-only, columns take their position from the list
        /// position attribute, every reference type is shown as plain text, and the cell validation
        /// and value-changed handlers return at once.
        /// </summary>
        public bool bRO = true;
        /// <summary>
        /// Object of the row most recently touched by a handler; with no selection it is the object
        /// at index 0 of the type. createGrid also uses it as the schema for columns, and
        /// dataGridView_CellFormatting and dataGridView_CellValidating look property indexes up on
        /// it whichever row the cell is in.
        /// </summary>
        public csiObject csiObj = null;
        /// <summary>
        /// Index into csiObj.getProperties() of the child field of the parent relation, set by
        /// createGrid only when the component has a current parent. ChangeParentFilter does nothing
        /// while it is -1.
        /// </summary>
        int indexChildField;
        /// <summary>
        /// Index of the second child field, set only when the parent relation has four entries;
        /// ChangeParentFilter reads it only when ComboBoxItem2 holds values.
        /// </summary>
        int indexChildField2;
        public string title;
        /// <summary>
        /// Equality clause built from the parent combo, for example Gruppo='A', with single quotes
        /// doubled. UpdateFilter ignores it while the combo text is "_ALL".
        /// </summary>
        public string relationshipFilter = "";
        /// <summary>
        /// Combined expression last given to bindingSource.Filter. It is returned by getFilter and
        /// passed to printing, export, initLogicalPos and action 199, so those see the same rows as
        /// the grid.
        /// </summary>
        private string filter;
        /// <summary>
        /// Fixed filter part set by the caller. UpdateFilter ANDs it in parentheses after the
        /// relationship clause, and newElement passes it on to csiTaskManager.newElement.
        /// </summary>
        public string baseFilter = "";
        /// <summary>
        /// When not empty it becomes bindingSource.Sort at load. createGrid adds a hidden Pos
        /// column only when this text contains "Pos", and getOrder returns it.
        /// </summary>
        public string baseOrder = "";
        /// <summary>
        /// Copy of objDataListInfo.filtro made by UpdateFilter; UpdateTitle appends it to the
        /// caption after "-&gt;".
        /// </summary>
        public string userFilter = "";
        public string userOrder = "";
        /// <summary>
        /// Column names split on ';' or ','. When not empty, UpdateColumns uses this list instead
        /// of the saved campi, and it matches header text or property name.
        /// </summary>
        public string baseColumns = "";
        public bool bHideParentCombo = false;
        /// <summary>
        /// Second relation values for the parent rows, in the same order as the combo but offset by
        /// one because combo item 0 is "_ALL". With items [_ALL, A, B] and values [a2, b2],
        /// selecting index 2 picks ComboBoxItem2[1], which is b2.
        /// </summary>
        List<object> ComboBoxItem2;
        /// <summary>
        /// Saved view settings for this object type: bounds, filtro, campi and ordinamento. It is
        /// found by objType at load and created and added to the component the first time the type
        /// is listed.
        /// </summary>
        public csiDataListInfo objDataListInfo = null;
        /// <summary>
        /// Object from csiObj.getViewOptionObject; the view option button is shown only when it is
        /// not null.
        /// </summary>
        public object csiViewOptionObject = null;

        /// <summary>
        /// Square of the system drag size centred on the mouse-down point. The drag starts only
        /// after the pointer leaves it; it is Rectangle.Empty when the press missed every row.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        int rowIndexFromMouseDown;

        /// <summary>
        /// When true, a double click makes the clicked row current in the component and closes the
        /// form instead of opening the property editor.
        /// </summary>
        public bool bSelectMode = false;

        /// <summary>
        /// Five filter texts, one per comparison operator, rebuilt by setSelectionFilters each time
        /// the Filtro submenu opens. The matching menu handler copies one of them into
        /// objDataListInfo.filtro.
        /// </summary>
        public string popupFilterE = "";
        public string popupFilterUE = "";
        public string popupFilterLE = "";
        public string popupFilterU = "";
        public string popupFilterL = "";

        /// <summary>
        /// Passed to getDataListTemplateFilename and to the print command, so it selects which
        /// template applies.
        /// </summary>
        public int mode = 0;
        /// <summary>
        /// Shows the activate-all button. When set, the toggle state is read from the first row's
        /// Disabilitato value at load.
        /// </summary>
        public bool bDisabledMode = false;
        /// <summary>
        /// Value handed to component.disableList on the next click of the activate-all button; it
        /// flips after each click, so successive clicks alternate.
        /// </summary>
        bool bDisabled = false;
        /// <summary>
        /// Parent object type from csiParent(); 0 means the type has no parent, and
        /// ChangeParentFilter then does not move the component's current parent.
        /// </summary>
        int parentType = 0;

        /// <summary>
        /// Static, so shared by every list form: when false, both the binding navigator and the
        /// action tool strip stay hidden.
        /// </summary>
        public static bool bMenu = true;
        /// <summary>
        /// One search window shared by all list forms. It is bound to the grid and view of the form
        /// that first opens it, and closed when any list form closes.
        /// </summary>
        public static frmListSearch frmSearch = null;

        /// <summary>
        /// Only builds the designer controls; component, ot_type and the other public fields are
        /// set by the caller before the form is shown, since Load reads them.
        /// </summary>
        public frmDataGridEditor()
        {
            InitializeComponent();
        }

        public int getTypeView()
        {
            return (int)csiViews.vt_DataList;
        }

        /// <summary>
        /// Closes the form whatever component is passed in.
        /// </summary>
        public void deleteCsiRef(csiComponent component)
        {
            this.Close();
        }

        public object getComponent()
        {
            return component;
        }

        /// <summary>
        /// The argument is ignored; any change triggers a full refresh.
        /// </summary>
        public void RefreshView(csiObject obj) {
            RefreshView();
        }
        /// <summary>
        /// Ricalcola le opzioni di visualizzazione e aggiorna i dati
        /// </summary>
        public void RefreshView()
        {
            // The component's synchronize flag is cleared for the whole refresh and set again at
            // the end, so any new refresh step belongs between these two calls.
            component.setSyncronize(false);
            UpdateFilter();
            UpdateSort();
            UpdateColumns();
            UpdateTitle();
            // Restores the bounds saved in the record; together with the Resize and Move handlers,
            // this keeps the window where the record says.
            if ( !object.Equals(objDataListInfo, null) )
                this.SetBounds(objDataListInfo.X, objDataListInfo.Y, objDataListInfo.Width, objDataListInfo.Height);
            component.setSyncronize(true);
        }

        /// <summary>
        /// Moves the form into the main window as an MDI child, or out of it when it already is
        /// one.
        /// </summary>
        public void ToogleMDI()
        {
            if (this.MdiParent == null)
                this.MdiParent = (Form)csiTaskManager.mainForm;
            else this.MdiParent = null;
        }

        public void ActivateView()
        {
            this.Focus();
            ((csiTaskManager.mainForm as ICsiMenu)).updateMenu("list.activate", csiObj, this);
        }

        public void OnSaveAsProject()
        {

        }

        /// <summary>
        /// Copies the current bounds and the sorted column's property name into the record;
        /// ordinamento becomes empty when the grid is not sorted. The cast throws if obj is not a
        /// csiDataListInfo.
        /// </summary>
        public void getData(csiObject obj) {
            objDataListInfo = (csiDataListInfo)obj;
            objDataListInfo.X = Location.X;
            objDataListInfo.Y = Location.Y;
            objDataListInfo.Width = Size.Width;
            objDataListInfo.Height = Size.Height;
            if (! object.Equals(dataGridView.SortedColumn, null) )
                objDataListInfo.ordinamento = dataGridView.SortedColumn.DataPropertyName;
            else objDataListInfo.ordinamento = "";
        }

        /// <summary>
        /// Describes the open view for saving: objID is 0 because the view lists a whole type
        /// rather than one object.
        /// </summary>
        public void getData(csiOpenViewInfo obj)
        {
            obj.editor = "DataList";
            obj.objType = ot_type;
            obj.objID = 0;
            obj.X = this.Location.X;
            obj.Y = this.Location.Y;
            obj.Width = this.Size.Width;
            obj.Height = this.Size.Height;
        }

        public void setData(csiObject obj)
        {
            objDataListInfo = (csiDataListInfo)obj;
            this.SetBounds(objDataListInfo.X, objDataListInfo.Y, objDataListInfo.Width, objDataListInfo.Height);
        }

        /// <summary>
        /// mode is ignored; the last combined filter is returned.
        /// </summary>
        public string getFilter(int mode) {
            return filter;
        }

        public string getOrder(int mode) {
            return baseOrder;
        }

        public void CloseView() {
            this.Close();
        }

        public int getObjType() {
            return ot_type;
        }

        public IEdsView getAssociateView() {
            return null;
        }

        /// <summary>
        /// Reuses the shared search window when it exists; only the first call binds it to this
        /// grid and view.
        /// </summary>
        public void search()
        {
            if (frmSearch == null)
            {
                frmSearch = new frmListSearch();
                frmSearch.MdiParent = this.MdiParent;
                frmSearch.grid = dataGridView;
                frmSearch.view = this;
                frmSearch.Show();
            }
            else frmSearch.Show();
        }

        /// <summary>
        /// Substring test on the saved filter text, so "A=1" also matches inside "AA=10".
        /// objDataListInfo must not be null.
        /// </summary>
        public bool checkFilter(string filter)
        {
            if (objDataListInfo.filtro.Contains(filter)) return true;
            return false;
        }

        /// <summary>
        /// Filters are joined with ';': adding "X=1" and then "Y=2" to an empty filter gives
        /// "X=1;Y=2". The whole text then goes through UpdateFilter to bindingSource.Filter.
        /// </summary>
        public void addFilter(string filter)
        {
            if (objDataListInfo.filtro.Equals("")) objDataListInfo.filtro = filter;
            else objDataListInfo.filtro += ";" + filter;
            UpdateFilter();
        }

        public void removeFilter(string filter)
        {
            if (objDataListInfo.filtro.Contains(filter))
            {
                // Replace removes every occurrence of the text. For "X=1;Y=2;Z=3", removing "Y=2"
                // leaves "X=1;;Z=3", and the next step drops one ';' to give "X=1;Z=3".
                objDataListInfo.filtro = objDataListInfo.filtro.Replace(filter, "");
                if (!objDataListInfo.filtro.Equals(""))
                {
                    // Only the first ";;" is collapsed; removing the first or last entry leaves a
                    // leading or trailing ';', for example ";Y=2".
                    int index = objDataListInfo.filtro.IndexOf(";;");
                    if (index >= 0)
                        objDataListInfo.filtro = objDataListInfo.filtro.Remove(index, 1);
                }
                UpdateFilter();
            }
        }

        /// <summary>
        /// Builds the filter in a fixed order: relationship, then base, then user. With
        /// relationship Gruppo='A', base Tipo=1 and user Val&gt;2 the result is "Gruppo='A' AND
        /// (Tipo=1)  AND (Val&gt;2) "; with the combo on "_ALL" it is "Tipo=1 AND (Val&gt;2) ". The
        /// first part is never wrapped in parentheses.
        /// </summary>
        public void UpdateFilter() {
            if (object.Equals(baseFilter, null)) baseFilter = "";
            if ( !object.Equals(objDataListInfo, null) )
                userFilter = objDataListInfo.filtro;
            else userFilter = "";
            filter = "";
            if (! relationshipFilter.Equals(""))
            {
                if ( !ParentToolStripComboBox.Text.Equals("_ALL") )
                    filter = relationshipFilter;
            }
            if (!baseFilter.Equals(""))
            {
                if (!filter.Equals("")) filter += " AND (" + baseFilter + ") ";
                else filter = baseFilter;
            }
            if (!userFilter.Equals(""))
            {
                if (!filter.Equals("")) filter += " AND (" + userFilter + ") ";
                else filter = userFilter;
            }
            // An invalid expression makes the BindingSource throw; the message is shown and not
            // rethrown, while the filter field already holds the new text.
            try
            {
                bindingSource.Filter = filter;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Errore");
            }
        }

        public void UpdateSort() {

        }

        /// <summary>
        /// The Tag was built in createMenuChildList as "type.list name"; ss[0] becomes the
        /// command's type and ss[1] its title. The clicked row is made current in the component
        /// with its index plus one before command 1 is switched.
        /// </summary>
        void ChildListComponent_Click(object sender, EventArgs e)
        {
            string s = (sender as ToolStripMenuItem).Tag.ToString();
            string[] ss = s.Split('.');
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = Convert.ToInt32(ss[0]);
            cmd.title = ss[1];
            cmd.bRO = bRO;
            csiObj = getObjectByDataView(dataGridView.CurrentRow);
            component.setCurrentObject(csiObj.csiType(), csiObj.index + 1);
            component.switchCommand(cmd);
        }

        /// <summary>
        /// With several rows selected, it walks SelectedRows from last to first and stops at the
        /// first goAction that returns true, meaning a command that is not bMultipleAction. It
        /// therefore runs once for single-object commands and on every row for multiple ones. With
        /// no current row it runs on the type's object from component.getObject(ot_type).
        /// </summary>
        public void execCommand(string key) {
            if (dataGridView.SelectedRows.Count > 1) {
                for (int i = dataGridView.SelectedRows.Count; i > 0; i--) {
                    csiObj = getObjectByDataView(dataGridView.SelectedRows[i-1]);
                    if (goAction(csiObj, key)) {
                        break;
                    }
                }
            }
            else {
                if (dataGridView.CurrentRow != null)
                {
                    csiObj = getObjectByDataView(dataGridView.CurrentRow);
                    if (!object.Equals(csiObj, null)) goAction(csiObj, key);
                }
                else goAction(component.getObject(ot_type), key);
            }
        }

        void execAssociation(string key)
        {
            if (dataGridView.SelectedRows.Count > 1)
            {
                for (int i = dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    csiObj = getObjectByDataView(dataGridView.SelectedRows[i - 1]);
                }
            }
            else
            {
                // For one row the association named by key is executed on that row's object.
                csiObj = getObjectByDataView(dataGridView.CurrentRow);
                if (!object.Equals(csiObj, null)) 
                    component.executeTipoAssociatione(csiObj, key);
            }
        }

        /// <summary>
        /// Before executing, the selected rows are stored under the selection name "selected" as
        /// "type.ID" strings; the key is the tipo associazione's Nome from the item Tag.
        /// </summary>
        void AssociationCommand_Click(object sender, EventArgs e) {
            string key;

            if (dataGridView.SelectedRows.Count >= 1)
            {
                List<string> strs = new List<string>();
                for (int i = dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    csiObj = getObjectByDataView(dataGridView.SelectedRows[i - 1]);
                    strs.Add(csiObj.csiType().ToString() + "." + csiObj.ID.ToString());
                }
                component.addSelection("selected", strs);
            }
            key = (string)((ToolStripMenuItem)sender).Tag;
            execAssociation(key);
        }

        /// <summary>
        /// Refreshes the "selected" selection first so the command sees the rows that are selected
        /// now; the Tag holds the command key.
        /// </summary>
        void ActionCommand_Click(object sender, EventArgs e) {
            string key;

            updateSelection();
            key = (string)((ToolStripMenuItem)sender).Tag;
            execCommand(key);
        }

        /// <summary>
        /// Clears the selection first, so an empty grid selection leaves no stale "selected"
        /// entries. Entries look like "5.42" (type, then ID) and are added from the last selected
        /// row to the first.
        /// </summary>
        public void updateSelection()
        {
            component.removeSelection("selected");
            if (dataGridView.SelectedRows.Count < 1) return;
            List<string> strs = new List<string>();
            for (int i = dataGridView.SelectedRows.Count; i > 0; i--)
            {
                csiObj = getObjectByDataView(dataGridView.SelectedRows[i - 1]);
                strs.Add(csiObj.csiType().ToString() + "." + csiObj.ID.ToString());
            }
            component.addSelection("selected", strs);
        }

        /// <summary>
        /// Looks up key in the object's command table and returns whether the caller should stop:
        /// false when the object is null or the key is missing, otherwise !bMultipleAction.
        /// Commands flagged bSend2obj run on the object after CheckAction; the rest go to the
        /// component or to a named application object.
        /// </summary>
        public bool goAction(csiObject csiObj, string key) {
            if (object.Equals(csiObj, null)) return false;
            Dictionary<string, csiActionCommand> cmds = csiObj.getCommands();
            csiActionCommand cmd = null;            
            if (cmds.TryGetValue(key, out cmd)) {
                // List-level commands keep their own objID; all others are aimed at this row's ID.
                if (!cmd.bListAction) cmd.objID = csiObj.ID;
                if (cmd.bSend2obj) {
                    if (! object.Equals(csiObj,null)) {
                        csiCheck result = csiObj.CheckAction(cmd.cmd);
                        // bResult runs the action at once; bQuery asks the user with result.status
                        // as the question; anything else shows the status as an error and runs
                        // nothing.
                        if (result.bResult) {
                            component.clearMessages();
                            csiObj.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                            // Component messages are cleared before the action and checked after
                            // it under a label such as "[file]->key", so only messages from this
                            // action are reported.
                            component.checkMessages("[" + component.getActiveFileName(2) + "]->" + key);
                            if (cmd.bRefreshView) RefreshView();
                        }
                        else if (result.bQuery)
                        {
                            if (MessageBox.Show(result.status, key, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                            {
                                component.clearMessages();
                                csiObj.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                                component.checkMessages("[" + component.getActiveFileName(2) + "]->" + key);
                                if (cmd.bRefreshView) RefreshView();
                            }
                        }
                        else MessageBox.Show("Impossibile eseguire il comando: " + result.status);
                    }
                }
                else {
                    // Without action_app, codes below 1000 go through switchCommand and higher
                    // codes through component.ExecuteAction; with action_app the named application
                    // object runs it, and nothing happens when that object is not found.
                    if (cmd.action_app.Equals("")) {
                        if (cmd.cmd < 1000) component.switchCommand(cmd);
                        else component.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                    }
                    else {
                        csiObject app_obj = component.getApp(cmd.action_app);
                        if (!object.Equals(app_obj, null)) app_obj.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                    }
                }
            }
            if (cmd != null) return !cmd.bMultipleAction;
            return false;
        }

        /// <summary>
        /// Builds the grid columns from one object's property attributes, then sets up the parent
        /// combo, applies filter and sort, and binds the data. Properties are read by 1-based
        /// index. ID goes hidden at column 0, and each other property goes where its list position
        /// attribute says, with position 0 meaning not shown. If no object can be obtained it
        /// returns with the grid unbound.
        /// </summary>
        public void createGrid() {
            int refType, pos;
            string sRefValue, sDisplayName, propertyName, sRefDescription;
            uSdM msdm;
            bool ro = false;

            // Turned off so only the columns built here appear, not one per data table column.
            dataGridView.AutoGenerateColumns = false;
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn = null;
            // The first stored object (index 1) serves as the schema; when the type has no rows,
            // the object at index 0 is used instead.
            if (component.getDataCount(ot_type) > 0) csiObj = component.getObject(ot_type, 1);
            else csiObj = component.getObject(ot_type, 0);
            if (csiObj == null) return;
            DataGridViewComboBoxColumn dataGridViewComboBoxGridColumn;
            string[] hprop = csiObj.getHideProperties();
            csiObject o;
            for (int i = 1; i <= csiObj.getNProperties(); i++) {
                propertyName = csiObj.getPropertyName(i);
                if (propertyName.Equals("ID")) {
                    dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
                    dataGridViewTextBoxColumn.DataPropertyName = "ID";
                    dataGridViewTextBoxColumn.Visible = false;
                    dataGridViewTextBoxColumn.Name = dataGridViewTextBoxColumn.DataPropertyName;
                    // Inserted at 0 so ID is the first column whatever the property order;
                    // getObjectByDataView reads it through the bound row, so it must stay bound
                    // even though hidden.
                    dataGridView.Columns.Insert(0, dataGridViewTextBoxColumn);
                }
                else if (propertyName.Equals("Pos") && baseOrder.Contains("Pos"))
                {
                    dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
                    dataGridViewTextBoxColumn.DataPropertyName = "Pos";
                    dataGridViewTextBoxColumn.Visible = false;
                    dataGridViewTextBoxColumn.Name = dataGridViewTextBoxColumn.DataPropertyName;
                    dataGridView.Columns.Insert(1, dataGridViewTextBoxColumn);
                }
                else {
                    // Properties named in the hide list or not browsable get no column.
                    if (hprop != null && ExtStrings.existsString(propertyName, hprop)) continue;
                    if (! csiObj.getBrowsableAttribute(i) ) continue;
                    // Editable lists use a separate position attribute, so the same type can show
                    // different columns when modifiable.
                    if (bRO) pos = csiObj.getListPositionAttribute(i);
                    else pos = csiObj.getListModifyPositionAttribute(i);
                    if (pos == 0) continue;
                    sDisplayName = csiObj.getDisplayNameAttribute(i);
                    refType = csiObj.getRefTypeAttribute(i);
                    sRefValue = csiObj.getRefValueAttribute(i);
                    sRefDescription = csiObj.getDescriptionAttribute(i);
                    msdm = csiObj.getSdM(i, 0);
                    ro = csiObj.isReadOnlyProperty(i);
                    // Forcing refType to 0 means read-only lists build only text columns, never
                    // combo columns.
                    if (bRO) refType = 0;
                    if (refType == 0) {
                        dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
                        if (!object.Equals(sDisplayName, null))
                            dataGridViewTextBoxColumn.HeaderText = sDisplayName;
                        else dataGridViewTextBoxColumn.HeaderText = propertyName;
                        // Tooltip is the description, followed by the unit enum name in brackets
                        // when the property has a unit.
                        if (msdm == uSdM.none) dataGridViewTextBoxColumn.ToolTipText = sRefDescription;
                        else dataGridViewTextBoxColumn.ToolTipText = sRefDescription + "[" + msdm.ToString() + "]";
                        dataGridViewTextBoxColumn.DataPropertyName = propertyName;
                        dataGridViewTextBoxColumn.ReadOnly = ro;
                        dataGridViewTextBoxColumn.Name = propertyName;
                        // Positions are 1-based. With 2 columns present, pos 3 inserts at index 2,
                        // while pos 5 exceeds Count+1 and is appended, so a column never lands
                        // past the end.
                        if (pos > 0) {
                            if (pos > dataGridView.Columns.Count+1) dataGridView.Columns.Add(dataGridViewTextBoxColumn);
                            else dataGridView.Columns.Insert(pos-1, dataGridViewTextBoxColumn);
                        }
                        else dataGridView.Columns.Add(dataGridViewTextBoxColumn);
                    }
                    else if (refType == (int)dsType.List) {
                        // Fixed list: the reference value is split on ';', so "A;B;C" gives three
                        // choices. This branch and the two below insert at pos-1 without the bound
                        // check used for text columns.
                        dataGridViewComboBoxGridColumn = new DataGridViewComboBoxColumn();
                        if (!object.Equals(sDisplayName, null)) dataGridViewComboBoxGridColumn.HeaderText = sDisplayName;
                        else dataGridViewComboBoxGridColumn.HeaderText = propertyName;
                        dataGridViewComboBoxGridColumn.DataPropertyName = propertyName;
                        dataGridViewComboBoxGridColumn.ReadOnly = ro;
                        dataGridViewComboBoxGridColumn.Name = propertyName;
                        string[] rv = sRefValue.Split(';');
                        for (int l=1;l<rv.Length+1;l++) {
                            dataGridViewComboBoxGridColumn.Items.Add(rv[l-1]);
                        }
                        if (pos > 0)
                            dataGridView.Columns.Insert(pos-1, dataGridViewComboBoxGridColumn);
                        else dataGridView.Columns.Add(dataGridViewComboBoxGridColumn);
                    }
                    else if (refType == (int)dsType.Condition) {
                        // Reference value "Table.Column": the choices come from that table in the
                        // same data set, showing that column.
                        dataGridViewComboBoxGridColumn = new DataGridViewComboBoxColumn();
                        if (!object.Equals(sDisplayName, null)) dataGridViewComboBoxGridColumn.HeaderText = sDisplayName;
                        else dataGridViewComboBoxGridColumn.HeaderText = propertyName;
                        dataGridViewComboBoxGridColumn.DataPropertyName = propertyName;
                        dataGridViewComboBoxGridColumn.Name = propertyName;
                        dataGridViewComboBoxGridColumn.ReadOnly = ro;
                        string[] cv = sRefValue.Split('.');
                        dataGridViewComboBoxGridColumn.DataSource = component.getDataSet(ot_type).Tables[cv[0]];
                        dataGridViewComboBoxGridColumn.DisplayMember = cv[1];
                        dataGridViewComboBoxGridColumn.ValueMember = dataGridViewComboBoxGridColumn.ValueMember;
                        if (pos > 0)
                            dataGridView.Columns.Insert(pos - 1, dataGridViewComboBoxGridColumn);
                        else dataGridView.Columns.Add(dataGridViewComboBoxGridColumn);
                    }
                    else if (refType == (int)dsType.I_List) {
                        // Choices come from csiObj.getList after init(); filling stops at the end
                        // of the array or at the first null entry.
                        dataGridViewComboBoxGridColumn = new DataGridViewComboBoxColumn();
                        if (!object.Equals(sDisplayName, null)) dataGridViewComboBoxGridColumn.HeaderText = sDisplayName;
                        else dataGridViewComboBoxGridColumn.HeaderText = propertyName;
                        dataGridViewComboBoxGridColumn.DataPropertyName = propertyName;
                        dataGridViewComboBoxGridColumn.Name = propertyName;
                        dataGridViewComboBoxGridColumn.ReadOnly = ro;
                        csiObj.init();
                        string[] rvs = csiObj.getList(sRefValue);
                        for (int l=1;l-1<rvs.Length && !object.Equals(rvs[l-1], null);l++) {
                            dataGridViewComboBoxGridColumn.Items.Add(rvs[l-1]);
                        }
                        if (pos > 0)
                            dataGridView.Columns.Insert(pos-1, dataGridViewComboBoxGridColumn);
                        else dataGridView.Columns.Add(dataGridViewComboBoxGridColumn);
                    }
                }
            }
            bindingNavigator.BindingSource = bindingSource;
            UpdateTitle();
            // An unregistered type throws here; frmDataGridEditor_Load catches it and shows a
            // message instead of the list.
            o = component.getObject( ot_type );
            if (object.Equals(o, null)) throw new Exception("Oggetto non registrato: " + ot_type.ToString());
            parentType = o.csiParent();
            string[] sParentRelation = o.csiParentRelation();
            // The combo is shown only when not hidden by the caller, a parent type exists, the
            // relation is defined, and its first entry does not start with '$'.
            ParentToolStripComboBox.Visible = !bHideParentCombo && parentType > 0 && !object.Equals(sParentRelation, null) && !sParentRelation[0].StartsWith("$");
            if (ParentToolStripComboBox.Visible) {
                // The relation array is [child field, parent field] or, with four entries, [child,
                // parent, child2, parent2].
                string ChildField = o.csiParentRelation()[0];
                string ParentField = o.csiParentRelation()[1];
                string ParentField2 = "";
                string ChildField2 = "";
                ComboBoxItem2 = new List<object>();
                if (o.csiParentRelation().Length == 4) {
                    ChildField2 = o.csiParentRelation()[2];
                    ParentField2 = o.csiParentRelation()[3];
                    indexChildField2 = csiObj.getPropertyIndex(ChildField2);
                }
                // "_ALL" is always item 0; UpdateFilter compares the combo text to it to drop the
                // relationship clause.
                ParentToolStripComboBox.Items.Add("_ALL");
                if (parentType > 0) {
                    DataTable ParentDataTable = component.getDataTable(parentType);
                    if (!object.Equals(ParentDataTable, null)) {
                        // One combo item per parent row, holding that row's parent field value;
                        // the second value goes to ComboBoxItem2 in the same order.
                        foreach (DataRow row in ParentDataTable.Rows) {
                            ParentToolStripComboBox.Items.Add(row[ParentField]);
                            if (!ParentField2.Equals("")) 
                                ComboBoxItem2.Add(row[ParentField2]);
                        }
                    }
                }
                int currentIndex = component.getCurrentObject(parentType);
                if (currentIndex != -1) {
                    if (ParentToolStripComboBox.Items.Count > 0 && currentIndex <= ParentToolStripComboBox.Items.Count) {
                        try {
                            // The component's current parent index is used directly as the combo
                            // index; an out-of-range value is swallowed by the catch. Setting
                            // SelectedIndex raises SelectedIndexChanged and so runs
                            // ChangeParentFilter.
                            ParentToolStripComboBox.SelectedIndex = currentIndex;
                        }
                        catch { }
                    }
                    indexChildField = csiObj.getPropertyIndex(ChildField);
                    // Quotes in the value are doubled for the filter syntax: O'Neil becomes
                    // 'O''Neil'.
                    relationshipFilter = csiObj.getProperties()[indexChildField].Name + "='" + ParentToolStripComboBox.Text.Replace("'", "''") + "'";
                    // When nothing got selected, item 0 ("_ALL") is picked, so the list starts
                    // unfiltered by parent.
                    if (ParentToolStripComboBox.Items.Count > 0 && ParentToolStripComboBox.SelectedIndex == -1) ParentToolStripComboBox.SelectedIndex = 0;
                }
                // For TIPOLOGIA lists the combo reopens on the entry stored in
                // csiTipologia._defaultFilter when the previous list of that type closed.
                if (ot_type == csiComponent.csiType.TIPOLOGIA && ParentToolStripComboBox.Items.Count > 0) {
                    int index = ParentToolStripComboBox.Items.IndexOf(csiTipologia._defaultFilter);
                    if (index >= 0)
                        ParentToolStripComboBox.SelectedIndex = index;
                }
            }
            // The filter is set before the data source is assigned, then the data member is the
            // object's table name inside the component's data set.
            UpdateFilter();
            UpdateSort();
            bindingSource.DataSource = component.getDataSet(ot_type);
            bindingSource.DataMember = csiObj.objectName();
            dataGridView.DataSource = bindingSource;
            dataGridView.ReadOnly = bRO;
        }

        /// <summary>
        /// Rebuilds the Elementi submenu with one item per access entry of the current object's
        /// type marked bAsChild. Each item's Tag is "type.list name", which
        /// ChildListComponent_Click splits. A type that cannot be created throws. The submenu is
        /// enabled only when it has items.
        /// </summary>
        void createMenuChildList()
        {
            elementiToolStripMenuItem.Enabled = false;
            elementiToolStripMenuItem.DropDownItems.Clear();
            if (!object.Equals(csiObj, null))
            {
                List<csiObjectAccess> oaccs = component.getAccessObject(csiObj.csiType());
                if (!object.Equals(oaccs, null))
                {
                    int n_commands = 1;
                    for (int i = 1; i <= oaccs.Count; i++)
                    {
                        csiObjectAccess oacc = oaccs[i - 1];
                        if (!oacc.bAsChild) continue;
                        csiObject obj = component.getObject(oacc.ot_type);
                        if (obj == null) throw new Exception("Impossibile creare l'oggetto: " + oacc.ot_type.ToString());
                        ToolStripMenuItem item = new ToolStripMenuItem(obj.objectListName(), null, ChildListComponent_Click);
                        item.Tag = obj.csiType().ToString() + "." + obj.objectListName();
                        elementiToolStripMenuItem.DropDownItems.Add(item);
                        n_commands++;
                    }
                }
                if (elementiToolStripMenuItem.DropDownItems.Count > 0)
                    elementiToolStripMenuItem.Enabled = true;
                else elementiToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the Azioni submenu from csiObj's commands each time the context menu opens.
        /// Command 17 is never listed; single-object commands are dropped while several rows are
        /// selected, and commands that need an object are dropped when no row is selected. The Tag
        /// holds the dictionary key that execCommand looks up.
        /// </summary>
        void createCommands() {
            azioniToolStripMenuItem.Enabled = false;
            azioniToolStripMenuItem.DropDownItems.Clear();
            if (!object.Equals(csiObj, null)) {
                Dictionary<string, csiActionCommand> cmds = csiObj.getCommands();
                if (cmds != null) {
                    if (cmds.Count > 0) {
                        foreach (string key in cmds.Keys) {
                            csiActionCommand cmd;
                            if (!cmds.TryGetValue(key, out cmd)) continue;
                            if (cmd.cmd == 17) continue;
                            if (!cmd.bMultipleAction && dataGridView.SelectedRows.Count > 1) continue;
                            if (dataGridView.SelectedRows.Count == 0 && !cmd.bNoObjAction) continue;
                            ToolStripMenuItem item = new ToolStripMenuItem(key, null, ActionCommand_Click);
                            item.Tag = key;
                            azioniToolStripMenuItem.DropDownItems.Add(item);
                        }
                        azioniToolStripMenuItem.Enabled = azioniToolStripMenuItem.DropDownItems.Count > 0;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one Associa item per association type where this object's type is Classe1, labelled
        /// with Descrizione and Classe2 and tagged with Nome. Items are not cleared here; in the
        /// code shown it runs once, from Load. The menu stays hidden when none exist.
        /// </summary>
        void createAssociations()
        {
            int nTA = 0;
            associaStripMenuItem.Visible = false;
            if (!object.Equals(csiObj, null))
            {
                csiObject[] tptas = component.getTipoAssociazioni(csiObj.objectName(), "Classe1");
                if (tptas != null)
                {
                    if (tptas.Length > 0)
                    {
                        foreach (csiObject tpta in tptas)
                        {
                            string s = tpta.getVarS("Descrizione") + " " + tpta.getVarS("Classe2");
                            ToolStripMenuItem item = new ToolStripMenuItem(s, null, AssociationCommand_Click);
                            item.Tag = tpta.getVarS("Nome");
                            associaStripMenuItem.DropDownItems.Add(item);
                            nTA++;
                        }
                    }
                }
            }
            associaStripMenuItem.Visible = nTA > 0;
        }

        /// <summary>
        /// Chooses csiObj from the first selected row, or the object at index 0 when nothing is
        /// selected, then rebuilds both the bottom action tool strip and the main menu's list
        /// command entries from that object's commands. Only commands flagged bDataListView appear,
        /// with the same selection rules as createCommands.
        /// </summary>
        void makeActionCommands()
        {
            if (object.Equals(csiObj, null) || dataGridView.SelectedRows.Count == 0) 
                csiObj = component.getObject(ot_type, 0);
            else csiObj = getObjectByDataView(dataGridView.SelectedRows[0]);
            ActionToolStrip.Items.Clear();
            ActionToolStrip.Visible = false;
            if (! object.Equals(csiObj, null) ) {
                csiTaskManager.menu.mnuListCmd.items.Clear();
                Dictionary<string, csiActionCommand> cmds = csiObj.getCommands();
                if (cmds != null) {
                    if (cmds.Count > 0) {
                        List<csiMenu> mnuActs = new List<csiMenu>();
                        foreach (csiActionCommand cmd in cmds.Values) {
                            if (! cmd.bDataListView) continue;
                            if (!cmd.bMultipleAction && dataGridView.SelectedRows.Count > 1) continue;
                            if (dataGridView.SelectedRows.Count == 0 && !cmd.bNoObjAction) continue;
                            ToolStripMenuItem item = new ToolStripMenuItem(cmd.title, null, ActionCommand_Click);
                            item.DisplayStyle = ToolStripItemDisplayStyle.Image;
                            // ActionCommand_Click uses the Tag as the dictionary key, so these
                            // buttons act only when a command's title equals its key.
                            item.Tag = cmd.title;
                            item.ToolTipText = cmd.title;
                            // Icons are looked up as "_" plus the icon value; the large form adds
                            // "l" and falls back to the small one when missing.
                            Bitmap b = csiComponent.getImage("_" + cmd.icon.ToString());
                            item.Image = b;
                            Bitmap l = csiComponent.getImage("_" + cmd.icon.ToString() + "l");
                            if (l == null) l = b;
                            ActionToolStrip.Items.Add(item);
                            // Commands without a group go straight into the list command menu;
                            // grouped ones go under one group entry per menu_group name, which
                            // takes the icon of its first command. All group entries are appended
                            // after the ungrouped commands.
                            if (cmd.menu_group == "")
                                csiTaskManager.menu.mnuListCmd.items.Add(new csiMenu(cmd.title, "ListAction." + cmd.title, b, l));
                            else
                            {
                                csiMenu m = mnuActs.Find(g => g.text == cmd.menu_group);
                                if (m != null)
                                    m.items.Add(new csiMenu(cmd.title, "ListAction." + cmd.title, b, l));
                                else
                                {
                                    m = new csiMenu(cmd.menu_group, "0", b, l);
                                    m.items.Add(new csiMenu(cmd.title, "ListAction." + cmd.title, b, l));
                                    mnuActs.Add(m);
                                }
                            }
                        }
                        foreach (csiMenu m in mnuActs) csiTaskManager.menu.mnuListCmd.items.Add(m);
                    }
                }
            }
            // Shown only when menus are enabled for all lists and at least one command qualified.
            ActionToolStrip.Visible = bMenu & ActionToolStrip.Items.Count > 0;
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("list.commands", component, this);
        }

        /// <summary>
        /// Order matters: the view is registered and the view record found or created before the
        /// grid is built, because createGrid and the later steps read objDataListInfo and component
        /// state. If grid or menu building throws, a message is shown and the rest of the setup is
        /// skipped.
        /// </summary>
        private void frmDataGridEditor_Load(object sender, EventArgs e) {
            component.addRefView(this);
            // The record is found by objType compared as text, so each object type has one saved
            // layout shared by every list of that type.
            objDataListInfo = (csiDataListInfo)component.getObject((int)csi_ot_types.csi_ot_dlistinfo, "objType", ot_type.ToString());
            if ( object.Equals(objDataListInfo, null) ) {
                // First time this type is listed: a new record gets a data row, defaults, the type
                // and the current bounds, and is added to the component so later loads restore it
                // through setData.
                objDataListInfo = new csiDataListInfo(component);
                objDataListInfo.createDataRow();
                objDataListInfo.setDefault();
                objDataListInfo.objType = ot_type;
                getData(objDataListInfo);
                component.addNewObject(objDataListInfo);
            }
            else setData(objDataListInfo);

            try {
                createGrid();
                createCommands();
                createMenuChildList();
                createAssociations();
            }
            catch {
                csiActionCommand.ShowMessage(component, this, "Impossibile visualizzare la lista");
                return;
            }

            if (csiObj != null) {
                // Help is enabled when either a list help or an object help page can be created
                // for the object.
                HelpToolStripButton.Enabled = !component.createHelpObject(csiObj, "list").Equals("") ||
                                              !component.createHelpObject(csiObj, "object").Equals("");
                PrintToolStripButton.Enabled = !(component.getDataListTemplateFilename(csiObj, mode).Equals(""));
                LoadToolStripButton.Visible = csiObj.canLoadExternalData(0);
                ExportToolStripButton.Visible = csiObj.canSaveExternalData(0);
                OpenFTPToolStripButton.Visible = csiObj.canLoadExternalData(1);
                OpenFTPToolStripButton.Visible = false;
                csiViewOptionObject = csiObj.getViewOptionObject(this);
                viewOptionToolStripButton.Visible = ! object.Equals(csiViewOptionObject, null);
                NewToolStripButton.Enabled = component.canInsertNewObject(ot_type) && csiObj.canNew();
                RemoveToolStripButton.Enabled = component.canDeleteObject(ot_type);
                UpToolStripButton.Visible = csiObj.isLogicPos();
                DownToolStripButton.Visible = csiObj.isLogicPos();
                btnExportExcel.Visible = false;

                ReloadToolStripButton.Visible = component.IsExtDBTable(ot_type);

                // Logical positions are initialised over the rows matching the current filter, so
                // that logicUp and logicDown work on set Pos values.
                if (csiObj.isLogicPos())
					component.initLogicalPos(csiObj.csiType(), filter);
            }

            makeActionCommands();                   
            if ( ! baseOrder.Equals("") )
                bindingSource.Sort = baseOrder;
            ActivateAllToolStripButton.Visible = bDisabledMode;
            // The toggle state starts as the negation of the first row's Disabilitato flag.
            if (bDisabledMode && component.getDataCount(ot_type) > 0) {
                csiDataRow cdr = component.getCsiDataRow(ot_type, 1);
                if (!object.Equals(cdr, null))
                    bDisabled = ! cdr.getB("Disabilitato");
            }
            // With only "_ALL" and at most one parent entry, the combo offers no real choice and
            // is hidden.
            if (ParentToolStripComboBox.Visible)
                ParentToolStripComboBox.Visible = ParentToolStripComboBox.Items.Count > 2;
            bindingNavigator.Visible = bMenu;
            // Mirrors the combo into the main menu's list filter entry: one item per combo entry
            // tagged "ListFilter." plus its text, with the entry's caption set to the first item.
            csiMenu m = csiTaskManager.menu.mnuListFilters.items.Find(p => p.tag == "List.Filter");
            if (m != null) {
                m.bEnabled = ParentToolStripComboBox.Items.Count > 0;
                m.items.Clear();
                foreach (object s in ParentToolStripComboBox.Items)
                    m.items.Add(new csiMenu(s.ToString(), "ListFilter." + s.ToString(), csiComponent.getImage("filter16"), csiComponent.getImage("filter32") ) );
                if (ParentToolStripComboBox.Items.Count > 0) {
                    m.text = ParentToolStripComboBox.Items[0].ToString();
                }
            }
            if (!object.Equals(objDataListInfo, null))
                this.RefreshView();
        }

        /// <summary>
        /// Each activation reapplies filter, columns, title and saved bounds from the record, and
        /// marks this view as the active domain and menu target.
        /// </summary>
        private void frmDataGridEditor_Activated(object sender, EventArgs e) {
            if ( ! object.Equals(objDataListInfo, null) )
                RefreshView();
            csiActionCommand.SetActiveDomain(component, this);
            ((csiTaskManager.mainForm as ICsiMenu)).updateMenu("list.activate", csiObj, this);
        }

        /// <summary>
        /// Resize and Move both write the bounds back to the record, so getData and RefreshView see
        /// the window's current place.
        /// </summary>
        private void frmDataGridEditor_Resize(object sender, EventArgs e) {
            if( ! object.Equals(objDataListInfo, null) )
                objDataListInfo.setBound(this.Location.X, this.Location.Y, this.Size.Width, this.Size.Height);
        }

        private void frmDataGridEditor_Move(object sender, EventArgs e) {
            if (!object.Equals(objDataListInfo, null) )
                objDataListInfo.setBound(this.Location.X, this.Location.Y, this.Size.Width, this.Size.Height);
        }

        /// <summary>
        /// For TIPOLOGIA lists the selected parent entry is kept in a static, and createGrid
        /// selects it again next time.
        /// </summary>
        private void frmDataGridEditor_FormClosing(object sender, FormClosingEventArgs e) {
            if (ot_type == csiComponent.csiType.TIPOLOGIA && ParentToolStripComboBox.Items.Count > 0)
                csiTipologia._defaultFilter = (string) ParentToolStripComboBox.SelectedItem;
        }

        /// <summary>
        /// Unregisters from the component, unbinds the grid and closes the shared search window.
        /// </summary>
        private void frmDataGridEditor_FormClosed(object sender, FormClosedEventArgs e) {
            component.delRefView(this);
            suspendData();
            if (frmSearch != null) frmSearch.Close();
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("list.close", csiObj, this);
        }

        private void impostaComeCorrenteToolStripMenuItem_Click(object sender, EventArgs e) {
            // The component receives the grid row position plus one, not the object ID.
            component.setCurrentObject(ot_type, dataGridView.CurrentCell.RowIndex + 1);
        }

        private void ParentToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            ChangeParentFilter();
        }

        /// <summary>
        /// Applies the selected parent entry: makes it the component's current parent by name and
        /// rebuilds relationshipFilter, then filter, sort and title. When the relation has a second
        /// field and a real parent is selected, both fields must match, for example Gruppo='A' AND
        /// Sotto='b2'. Choosing "_ALL" still builds a clause, which UpdateFilter then ignores.
        /// </summary>
        void ChangeParentFilter() {
            if (indexChildField == -1) return;
            if ( !object.Equals(csiObj, null) )
            {
                string ChildField = csiObj.getProperties()[indexChildField].Name;
                string FilterValue = ParentToolStripComboBox.Text;
                if (parentType != 0) {
                    component.setCurrentObjectByName(parentType, FilterValue);
                }
                relationshipFilter = ChildField + "='" + FilterValue.Replace("'", "''") + "'";
                if (ComboBoxItem2 != null && ComboBoxItem2.Count > 0 && ParentToolStripComboBox.SelectedIndex > 0) {
                    string ChildField2 = csiObj.getProperties()[indexChildField2].Name;
                    // SelectedIndex - 1 accounts for "_ALL" at combo index 0; ComboBoxItem2 has no
                    // entry for it.
                    string FilterValue2 = (string)ComboBoxItem2[ParentToolStripComboBox.SelectedIndex - 1];
                    relationshipFilter = ChildField + "='" + FilterValue.Replace("'", "''") + "' AND " + ChildField2 + "='" + FilterValue2?.Replace("'", "''") + "'";
                }
            }
            UpdateFilter();
            UpdateSort();
            UpdateTitle();
        }

        /// <summary>
        /// IndexOf returns -1 for unknown text, which clears the selection. When the index changes,
        /// SelectedIndexChanged already runs ChangeParentFilter, so it runs twice.
        /// </summary>
        public void onChangeMainFilter(string cmd) {
            ParentToolStripComboBox.SelectedIndex = ParentToolStripComboBox.Items.IndexOf(cmd);
            ChangeParentFilter();
        }

        /// <summary>
        /// Menus are rebuilt on each opening so they match the current selection; the Elementi list
        /// is rebuilt only when rows are selected.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e) {
            createCommands();
            if (dataGridView.SelectedRows.Count > 0) createMenuChildList();
        }

        /// <summary>
        /// Several rows are handed over as selection "l1" with action 190; a single row goes to
        /// action 199 with its type, ID and the current filter.
        /// </summary>
        void EditProperty() {
            if (dataGridView.SelectedRows.Count > 1) {
                List<string> strs = new List<string>();
                for (int i = dataGridView.SelectedRows.Count; i > 0; i--) {
                    csiObj = getObjectByDataView(dataGridView.SelectedRows[i-1]);
                    strs.Add(csiObj.csiType().ToString() + "." + csiObj.ID.ToString());
                }
                component.addSelection("l1", strs);
                component.ExecuteAction(this, 190, 0,0, "l1");
            }
            else {
                csiObj = getObjectByDataView(dataGridView.CurrentRow);
                if (! object.Equals(csiObj, null) )
                    component.ExecuteAction(this, 199, csiObj.csiType(), csiObj.ID, filter);
            }
        }

        private void PrintToolStripButton_Click(object sender, EventArgs e) {
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 28;
            cmd.ot_type = ot_type;
            cmd.filter = filter;
            cmd.mode = mode;
            component.switchCommand(cmd);
        }

        /// <summary>
        /// Caption is file name, title and visible row count, e.g. "data.Articoli(12)", plus
        /// "-&gt;" and the user filter when there is one. The count is taken after filtering.
        /// </summary>
        public void UpdateTitle() {
            if (userFilter.Equals(""))
                this.Text = component.getActiveFileName(2) + "." + title + "(" + bindingSource.List.Count.ToString() + ")";
            else this.Text = component.getActiveFileName(2) + "." + title + "(" + bindingSource.List.Count.ToString() + ")->" + userFilter;
        }

        /// <summary>
        /// Shows or hides columns by name lists. baseColumns matches header text or property name;
        /// the saved campi match header text only; an empty campi shows everything except ID and
        /// Pos. ID is hidden in every branch. With campi "Nome;Prezzo" only the columns headed Nome
        /// and Prezzo stay visible.
        /// </summary>
        void UpdateColumns()
        {
            if (! baseColumns.Equals("")) {
                string[] cols = baseColumns.Split(new char[] { ';', ',' });
                for (int i = 1; i <= dataGridView.Columns.Count; i++)
                {
                    bool vis = false;
                    for (int j = 1; j <= cols.Length; j++)
                        if (cols[j-1].Equals(dataGridView.Columns[i - 1].HeaderText) || cols[j-1].Equals(dataGridView.Columns[i-1].DataPropertyName)) {
                            vis = true;
                            break;
                        }
                    if ( dataGridView.Columns[i-1].DataPropertyName.Equals("ID")) dataGridView.Columns[i-1].Visible = false;
                    else dataGridView.Columns[i-1].Visible = vis;
                }
            }
            else {
                if (object.Equals(objDataListInfo, null)) return;
                if (objDataListInfo.campi.Equals(""))
                {
                    foreach (DataGridViewColumn col in dataGridView.Columns)
                    {
                        if (col.DataPropertyName.Equals("ID")) col.Visible = false;
                        else if (col.DataPropertyName.Equals("Pos")) col.Visible = false;
                        else col.Visible = true;
                    }
                }
                else
                {
                    string[] cols = objDataListInfo.campi.Split(new char[] { ';', ',' });                    
                    for (int i = 1; i <= dataGridView.Columns.Count; i++)
                    {
                        bool vis = false;
                        for (int j = 1; j <= cols.Length; j++)
                            if (cols[j - 1].Equals(dataGridView.Columns[i - 1].HeaderText))
                            {
                                vis = true;
                                break;
                            }
                        if (dataGridView.Columns[i - 1].DataPropertyName.Equals("ID")) dataGridView.Columns[i - 1].Visible = false;
                        else dataGridView.Columns[i - 1].Visible = vis;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the ID from the bound DataRowView and fetches the object of this type with that
        /// ID. A null row gives null; a row with no bound item throws, which dataGridView_Click
        /// catches.
        /// </summary>
        public csiObject getObjectByDataView(System.Windows.Forms.DataGridViewRow gridviewrow) {
            if (object.Equals(gridviewrow, null)) return null;
            DataRowView v = (DataRowView)gridviewrow.DataBoundItem;
            DataRow row = v.Row;
            int id = Convert.ToInt32(row["ID"]);
            csiObject o = component.getObject(ot_type, "ID", id.ToString(), false);
            return o;
        }

        /// <summary>
        /// Returns null when no row is selected; otherwise one object per selected row, in
        /// SelectedRows order.
        /// </summary>
        public csiObject[] getObjectsByDataView(System.Windows.Forms.DataGridView gridview)
        {
            if (gridview.SelectedRows.Count == 0) return null;
            csiObject[] list = new csiObject[gridview.SelectedRows.Count];
            for (int i = 1; i <= gridview.SelectedRows.Count; i++) {
                DataRowView v = (DataRowView)gridview.SelectedRows[i - 1].DataBoundItem;
                DataRow row = v.Row;
                int id = Convert.ToInt32(row["ID"]);
                list[i - 1] = component.getObject(ot_type, "ID", id.ToString());
            }
            return list;
        }

        /// <summary>
        /// Runs action 181 once, then action 192 for each selected row, passing the grid position
        /// plus one.
        /// </summary>
        private void CopyMenuItem_Click(object sender, EventArgs e) {
            component.ExecuteAction(this, 181, 0, 0, "");
            for (int i = dataGridView.SelectedRows.Count; i > 0; i--) {
                DataGridViewRow row = dataGridView.SelectedRows[i - 1];
                component.ExecuteAction(this, 192, ot_type, row.Index + 1, "");
            }
        }

        /// <summary>
        /// Copies every selected row as one text line, cells joined by tabs, hidden columns such as
        /// ID included; null values become empty text.
        /// </summary>
        private void CopyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView.SelectedRows.Count == 0) return;
            Clipboard.Clear();
            DataGridViewRow dataGridViewRow = null;
            DataGridViewCell dataGridViewCell = null;
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= dataGridView.SelectedRows.Count; i++) {
                string s = "";
                dataGridViewRow = dataGridView.SelectedRows[i - 1];
                for (int k = 1; k <= dataGridViewRow.Cells.Count; k++) {
                    dataGridViewCell = dataGridViewRow.Cells[k - 1];
                    s += dataGridViewCell.Value?.ToString();
                    if (k < dataGridViewRow.Cells.Count) s += "\t";
                }
                sb.AppendLine(s);
            }
            Clipboard.SetText(sb.ToString());
        }

        /// <summary>
        /// Action 181 first, then action 192 once per selected object with its type and ID, from
        /// the last selected row to the first.
        /// </summary>
        private void CopyToolStripMenuItem_Click_1(object sender, EventArgs e) {
            component.ExecuteAction(this, 181, 0, 0, "");
            for (int i = dataGridView.SelectedRows.Count; i > 0; i--) {
                csiObj = getObjectByDataView(dataGridView.SelectedRows[i-1]);
                component.ExecuteAction(this, 192, csiObj.csiType(), csiObj.ID, "");
            }
        }

        /// <summary>
        /// The dialog is filled with every combo entry; for each entry it returns and each selected
        /// row, a clone gets the parent relation's child field set to that entry and is added. Two
        /// targets and three rows give six new objects.
        /// </summary>
        private void DuplicateElementsToolStripMenuItem_Click(object sender, EventArgs e) {
            frmDuplicateElements frm = new frmDuplicateElements();
            frm.Text = "Duplica " + csiObj.objectListName() + " in:";
            frm.elements = new string[ParentToolStripComboBox.Items.Count];
            ParentToolStripComboBox.Items.CopyTo(frm.elements, 0);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                string pr = component.getObject(ot_type).csiParentRelation()[0];
                if (!object.Equals(pr, null) )
                    if (!pr.Equals("")) {
                        for (int i = 1; i <= frm.elements.Length; i++) {
                            for (int k = dataGridView.SelectedRows.Count; k > 0; k--) {
                                csiObject csiObj = getObjectByDataView(dataGridView.SelectedRows[k - 1]);
                                csiObject newcsiObj = csiObj.clone();
                                newcsiObj.setVar(pr, frm.elements[i - 1]);
                                component.addNewObject(newcsiObj);
                            }
                        }
                    }

            }
        }
        
        /// <summary>
        /// Action 170 is run for each selected object with its type and ID.
        /// </summary>
        private void incollaFormatoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = dataGridView.SelectedRows.Count; i > 0; i--)
            {
                csiObj = getObjectByDataView(dataGridView.SelectedRows[i - 1]);
                component.ExecuteAction(this, 170, csiObj.csiType(), csiObj.ID, "");
            }
        }

        /// <summary>
        /// Action 191 with this list's type; the drop handler below runs the same call.
        /// </summary>
        private void PasteElementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            component.ExecuteAction(this, 191, ot_type, 0, "");
        }

        private void incollaComeGruppoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            component.ExecuteAction(this, 191, ot_type, 0, "");
        }
        
        private void NewToolStripButton_Click(object sender, EventArgs e) {
            newElement();
        }

        /// <summary>
        /// Hands baseFilter along with the type so csiTaskManager.newElement receives the list's
        /// fixed filter.
        /// </summary>
        public void newElement()
        {
            csiTaskManager.newElement(component, ot_type, baseFilter);
        }

        /// <summary>
        /// Reloads the record, stores the current bounds and sort into it, then opens it in the
        /// object editor.
        /// </summary>
        private void OptionToolStripButton_Click(object sender, EventArgs e) {
            objDataListInfo = (csiDataListInfo)component.getObject((int)csi_ot_types.csi_ot_dlistinfo, "objType", ot_type.ToString());
            if (!object.Equals(objDataListInfo, null) ) {
                getData(objDataListInfo);
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.EditObject((int)csi_ot_types.csi_ot_dlistinfo, objDataListInfo.ID, "", false);
            }
        }

        private void UpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RefreshView();
        }

        private void OpenFTPToolStripButton_Click(object sender, EventArgs e)
        {

        }

        private void viewOptionToolStripButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends command 36 for this type through the component.
        /// </summary>
        private void changeDefaultToolStripButton_Click(object sender, EventArgs e)
        {
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 36;
            cmd.ot_type = ot_type;
            component.switchCommand(cmd);
        }

        private void FindToolStripButton_Click(object sender, EventArgs e)
        {
            search();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Export receives the current filter, so it covers the rows matching it.
        /// </summary>
        private void ExportToolStripButton_Click(object sender, EventArgs e)
        {
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.csiObj = csiObj;
            cmd.ot_type = ot_type;
            cmd.filter = filter;
            edsCommandManager.exportData(cmd);
        }

        private void UpToolStripButton_Click(object sender, EventArgs e)
        {
            logicUp();
        }

        /// <summary>
        /// Swaps the Pos values of the current row and the one above it; row 0 has nothing above
        /// and is left alone. With Pos 3 and 2 the rows get 2 and 3, and a grid sorted by Pos shows
        /// them swapped. The (int) casts throw if Pos is not stored as an int.
        /// </summary>
        public void logicUp()
        {
            if (dataGridView.CurrentRow != null)
            {
                if (dataGridView.CurrentRow.Index > 0)
                {
                    DataRowView v1 = (DataRowView)dataGridView.Rows[dataGridView.CurrentRow.Index].DataBoundItem;
                    DataRowView v2 = (DataRowView)dataGridView.Rows[dataGridView.CurrentRow.Index-1].DataBoundItem;
                    if (v1 != null && v2 != null)
                    {
                        int n = (int)v1["Pos"];
                        v1["Pos"] = (int)v2["Pos"];
                        v2["Pos"] = n;
                    }
                }
            }
        }

        private void DownToolStripButton_Click(object sender, EventArgs e)
        {
            logicDown();
        }

        /// <summary>
        /// Mirror of logicUp: swaps Pos with the row below, and the last row is left alone.
        /// </summary>
        public void logicDown()
        {
            if (dataGridView.CurrentRow != null)
            {
                if (dataGridView.CurrentRow.Index < dataGridView.RowCount - 1)
                {
                    DataRowView v1 = (DataRowView)dataGridView.Rows[dataGridView.CurrentRow.Index].DataBoundItem;
                    DataRowView v2 = (DataRowView)dataGridView.Rows[dataGridView.CurrentRow.Index + 1].DataBoundItem;
                    if (v1 != null && v2 != null)
                    {
                        int n = (int)v1["Pos"];
                        v1["Pos"] = (int)v2["Pos"];
                        v2["Pos"] = n;
                    }
                }
            }
        }

        private void ReloadToolStripButton_Click(object sender, EventArgs e)
        {
            component.RefreshExtTable(ot_type);
        }

        private void btnExportExcel_Click(object sender, EventArgs e)
        {
            csiActionCommand.exportExcel(component, this, ot_type);
        }

        private void propertyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditProperty();
        }

        /// <summary>
        /// Sums and finds min, max and average over selected numeric cells and string cells that
        /// parse as numbers. The number of decimals is the longest text after a '.', counting the
        /// dot: "3.25" gives 3, so the format is "0.###". For cells 1.5, 2 and "3.25" it shows
        /// Somma=6.75 Media=2.25 Min=1.5 Max=3.25. Any text with an 'E', parsed or not, switches
        /// the output to exponent format.
        /// </summary>
        private void statisticheToolStripMenuItem_Click(object sender, EventArgs e) {
            if (dataGridView.SelectedCells.Count > 0) {
                int count = 0;
                double valsum = 0.0;
                double valmin = 0.0;
                double valmax = 0.0;                
                int dec = 0;
                foreach (DataGridViewCell cell in dataGridView.SelectedCells) {
                    if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.StartsWith("System.Int")) {
                        double val = 0.0;
                        string s = cell.Value.ToString();
                        int to_dec = 0;
                        if (s.ToUpper().Contains("E")) to_dec = 100;
                        else if (s.Contains("."))
                        {
                            int idx = s.IndexOf(".");
                            to_dec = s.Substring(idx).Length;
                        }
                        if (to_dec > dec) dec = to_dec;
                        if (Double.TryParse(s, out val)) {
                            valsum += val;
                            if (count == 0) {
                                valmin = val;
                                valmax = val;
                            }
                            else {
                                if (val < valmin) valmin = val;
                                if (val > valmax) valmax = val;
                            }
                            count++;
                        }
                    }
                    else if (cell.ValueType.FullName.Equals("System.String"))
                    {
                        double val = 0.0;
                        string s = cell.Value.ToString();
                        int to_dec = 0;
                        if (s.ToUpper().Contains("E")) to_dec = 100;
                        else if (s.Contains("."))
                        {
                            int idx = s.IndexOf(".");
                            to_dec = s.Substring(idx).Length;
                        }
                        if (to_dec > dec) dec = to_dec;
                        if (Double.TryParse(s, out val))
                        {
                            valsum += val;
                            if (count == 0)
                            {
                                valmin = val;
                                valmax = val;
                            }
                            else
                            {
                                if (val < valmin) valmin = val;
                                if (val > valmax) valmax = val;
                            }
                            count++;
                        }
                    }
                }
                // Nothing is shown when no selected cell yielded a number.
                if (count > 0) {
                    double valavg = valsum / count;
                    string f = "0";
                    if (dec == 100) f = "E";
                    else if (dec > 0)
                    {
                        f += ".";
                        for (int d=1;d<=dec;d++) f += "#";
                    }
                    String msg = "Somma=" + valsum.ToString(f) + " Media=" + valavg.ToString(f) + " Min=" + valmin.ToString(f) + " Max=" + valmax.ToString(f);
                    System.Windows.Forms.MessageBox.Show(msg, "Statistiche su (" + count.ToString() + ") elementi");
                }
            }
        }

        /// <summary>
        /// Reloads the record, keeps the current bounds and sort, clears its filter and refreshes;
        /// UpdateFilter then finds an empty user filter.
        /// </summary>
        private void disattivaFiltroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            objDataListInfo = (csiDataListInfo)component.getObject((int)csi_ot_types.csi_ot_dlistinfo, "objType", ot_type.ToString());
            if (!object.Equals(objDataListInfo, null))
            {
                getData(objDataListInfo);
                objDataListInfo.filtro = "";
                this.RefreshView();
            }
        }

        private void filtroToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            setSelectionFilters();
        }

        /// <summary>
        /// Turns the selected cells into filter texts. Double and Int16 cells add one clause to
        /// each of the five operator texts using the formatted cell text unquoted; String cells add
        /// only an equality clause with quotes doubled. Cells of other types add nothing. With
        /// Prezzo 10 and Nome Bob selected, the equality text is "Prezzo=10 AND Nome='Bob'" and the
        /// &gt;= text is "Prezzo&gt;=10".
        /// </summary>
        public void setSelectionFilters() {
            int count = 0;
            popupFilterE = "";
            popupFilterUE = "";
            popupFilterLE = "";
            popupFilterU = "";
            popupFilterL = "";
            foreach (DataGridViewCell cell in dataGridView.SelectedCells) {
                if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.Equals("System.Int16")) {
                    if (!popupFilterE.Equals("")) popupFilterE += " AND ";
                    // EditedFormattedValue is the text as displayed, so a number passed through
                    // dataGridView_CellFormatting enters the filter in that form.
                    popupFilterE += cell.OwningColumn.DataPropertyName + "=" + cell.EditedFormattedValue?.ToString();
                    count++;
                }
                if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.Equals("System.Int16")) {
                    if (!popupFilterUE.Equals("")) popupFilterUE += " AND ";
                    popupFilterUE += cell.OwningColumn.DataPropertyName + ">=" + cell.EditedFormattedValue?.ToString();
                    count++;
                }
                if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.Equals("System.Int16")) {
                    if (!popupFilterU.Equals("")) popupFilterU += " AND ";
                    popupFilterU += cell.OwningColumn.DataPropertyName + ">" + cell.EditedFormattedValue?.ToString();
                    count++;
                }
                if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.Equals("System.Int16")) {
                    if (!popupFilterLE.Equals("")) popupFilterLE += " AND ";
                    popupFilterLE += cell.OwningColumn.DataPropertyName + "<=" + cell.EditedFormattedValue?.ToString();
                    count++;
                }
                if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.Equals("System.Int16")) {
                    if (!popupFilterL.Equals("")) popupFilterL += " AND ";
                    popupFilterL += cell.OwningColumn.DataPropertyName + "<" + cell.EditedFormattedValue?.ToString();
                    count++;
                }
                if (cell.ValueType.FullName.Equals("System.String")) {
                    if (!popupFilterE.Equals("")) popupFilterE += " AND ";
                    popupFilterE += cell.OwningColumn.DataPropertyName + "='" + cell.Value?.ToString().Replace("'", "''") + "'";
                    count++;
                }

            }
            // The tooltips show the exact filter each item will apply.
            attivaFiltroToolStripMenuItem.ToolTipText = popupFilterE;
            FiltroUEToolStripMenuItem1.ToolTipText = popupFilterUE;
            filtroLEToolStripMenuItem1.ToolTipText = popupFilterLE;
            FiltroUToolStripMenuItem1.ToolTipText = popupFilterU;
            filtroLToolStripMenuItem.ToolTipText = popupFilterL;
        }

        private void attivaFiltroToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Same steps as disattivaFiltroToolStripMenuItem_Click, but the equality text from
            // setSelectionFilters becomes the saved filter.
            objDataListInfo = (csiDataListInfo)component.getObject((int)csi_ot_types.csi_ot_dlistinfo, "objType", ot_type.ToString());
            if (objDataListInfo != null)
            {
                getData(objDataListInfo);
                objDataListInfo.filtro = popupFilterE;
                this.RefreshView();
            }
        }

        /// <summary>
        /// Applies the &gt;= text.
        /// </summary>
        private void FiltroUEToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            objDataListInfo = (csiDataListInfo)component.getObject((int)csi_ot_types.csi_ot_dlistinfo, "objType", ot_type.ToString());
            if (!object.Equals(objDataListInfo, null))
            {
                getData(objDataListInfo);
                objDataListInfo.filtro = popupFilterUE;
                this.RefreshView();
            }
        }

        /// <summary>
        /// Applies the &lt;= text.
        /// </summary>
        private void filtroLEToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            objDataListInfo = (csiDataListInfo)component.getObject((int)csi_ot_types.csi_ot_dlistinfo, "objType", ot_type.ToString());
            if (!object.Equals(objDataListInfo, null))
            {
                getData(objDataListInfo);
                objDataListInfo.filtro = popupFilterLE;
                this.RefreshView();
            }
        }

        /// <summary>
        /// Applies the &gt; text.
        /// </summary>
        private void FiltroUToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            objDataListInfo = (csiDataListInfo)component.getObject((int)csi_ot_types.csi_ot_dlistinfo, "objType", ot_type.ToString());
            if (!object.Equals(objDataListInfo, null))
            {
                getData(objDataListInfo);
                objDataListInfo.filtro = popupFilterU;
                this.RefreshView();
            }
        }

        /// <summary>
        /// Applies the &lt; text.
        /// </summary>
        private void filtroLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            objDataListInfo = (csiDataListInfo)component.getObject((int)csi_ot_types.csi_ot_dlistinfo, "objType", ot_type.ToString());
            if (!object.Equals(objDataListInfo, null))
            {
                getData(objDataListInfo);
                objDataListInfo.filtro = popupFilterL;
                this.RefreshView();
            }
        }

        /// <summary>
        /// Passes the current state and then flips it, so each click does the opposite of the
        /// previous one.
        /// </summary>
        private void ActivateAllToolStripButton_Click(object sender, EventArgs e) {
            component.disableList(ot_type, bDisabled);
            bDisabled = !bDisabled;
        }

        private void dataGridView_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicking a row localizes its object; a failed lookup ends the handler before the
                // current object is set.
                csiObj = getObjectByDataView(dataGridView.CurrentRow);
                if (csiObj != null) csiActionCommand.Localize(component, this, csiObj.csiType(), csiObj.ID, false);
            }
            catch 
            {
                return;
            }
            // Here the component gets csiObj.index unchanged, while ChildListComponent_Click
            // passes index + 1.
            if (csiObj != null) component.setCurrentObject(csiObj.csiType(), csiObj.index);
        }

        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// The caption count follows deletions; when the grid empties, the action tools are rebuilt
        /// for the case with no selection.
        /// </summary>
        private void dataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e) {
            UpdateTitle();
            if (dataGridView.Rows.Count == 0) {
                makeActionCommands();
            }
        }

        /// <summary>
        /// Replaces each shown value with text: null becomes "(null)", dates the short date form,
        /// and properties with a double or boolean converter go through it. Columns whose property
        /// is not found on csiObj are left as they are.
        /// </summary>
        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            if (object.Equals(csiObj, null)) return;
            string propertyName = dataGridView.Columns[e.ColumnIndex].DataPropertyName;
            int index = csiObj.getPropertyIndex(propertyName);
            if (index == -1) return;
            string value = "(null)";
            if (e.Value != null) {
                if (e.Value.GetType().FullName.Equals("System.DateTime"))
                    value = ((DateTime) e.Value).ToShortDateString();
                else value = e.Value.ToString();
            }
            string converter = csiObj.getConverterAttribute(propertyName);
            if (converter != null) {
                if (converter.Contains("edsLibraryDoubleConverter")) {
                    int dec = csiObj.getDec(propertyName);
                    value = edsLibraryDoubleConverter.ConvertTo(propertyName, value, dec);
                }
                else if (converter.Contains("edsBooleanConverter"))
                    value = edsBooleanConverter.ConvertTo(propertyName, value);
            }
            e.Value = value;
        }

        /// <summary>
        /// Only in editable lists. For the primary key column the new text is checked by the
        /// object; on failure it shows its message and e.Cancel keeps the cell in edit.
        /// </summary>
        private void dataGridView_CellValidating(object sender, System.Windows.Forms.DataGridViewCellValidatingEventArgs e) {
            if (bRO) return;
            if (object.Equals(csiObj, null)) return;
            string propertyName = dataGridView.Columns[e.ColumnIndex].DataPropertyName;
            int index = csiObj.getPropertyIndex(propertyName);
            if (index == -1) return;
            // getPropertyIndex is 0-based into getProperties(), while the attribute getters take
            // the 1-based index used in createGrid, hence the + 1.
            if (csiObj.isReadOnlyProperty(index + 1)) return;
            if (propertyName.Equals(csiObj.primaryKey())) {
                if (!csiObj.checkPrimaryKey(propertyName, e.FormattedValue)) {
                    csiObj.showPrimaryKey(propertyName);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// In editable lists, a changed cell tells the other views to refresh according to the
        /// property's refresh attribute.
        /// </summary>
        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (bRO) return;
            if (object.Equals(csiObj, null)) return;
            string propertyName = dataGridView.Columns[e.ColumnIndex].DataPropertyName;
            int index = csiObj.getPropertyIndex(propertyName);
            if (index == -1) return;
            component.UpdateViews(csiObj, csiObj.getRefreshAttribute(propertyName), false);
        }

        /// <summary>
        /// Normal mode opens the property editor; select mode makes the row current and closes the
        /// form.
        /// </summary>
        private void dataGridView_DoubleClick(object sender, EventArgs e) {
            if (! bSelectMode) EditProperty();
            else {
                if (!object.Equals(dataGridView.CurrentRow, null))
                {
                    csiObj = getObjectByDataView(dataGridView.CurrentRow);
                    component.setCurrentObject(csiObj.csiType(), csiObj.index);
                    this.Close();
                }
            }

        }

        /// <summary>
        /// Only acts with more than one row selected; types the component does not allow to modify
        /// are left out, and if none remain a warning is shown instead of action 178.
        /// </summary>
        private void ModifyToolStripMenuItem_Click(object sender, EventArgs e) {
            if (dataGridView.SelectedRows.Count > 1)
            {
                List<string> strs = new List<string>();
                for (int i = dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    csiObj = getObjectByDataView(dataGridView.SelectedRows[i-1]);
                    if (component.canModifyObject(csiObj.csiType())) 
                        strs.Add(csiObj.csiType().ToString() + "." + csiObj.ID.ToString());
                }
                if ( strs.Count == 0 ) {
                    MessageBox.Show("Impossibile modificare gli oggetti selezionati", "Avvertenza");
                }
                else {
                    component.addSelection("l1", strs);
                    component.ExecuteAction(this, 178, 0, 0, "l1");
                }
            }
        }

        private void RemoveToolStripButton_Click(object sender, EventArgs e) {
            removeElement();
        }

        /// <summary>
        /// For several rows: confirm, then for each object ask the object and then the component
        /// whether it can be removed. A result that is bResult or bQuery lets the removal go ahead
        /// without asking. Objects are collected before any deletion, so removing rows does not
        /// shift the list being walked.
        /// </summary>
        public void removeElement()
        {
            if (dataGridView.SelectedRows.Count > 1) {
                if ( MessageBox.Show("Sei sicuro di voler eliminare " + dataGridView.SelectedRows.Count.ToString() + " oggetti?", "Conferma eliminazione", MessageBoxButtons.YesNo) == DialogResult.No ) return;
                int unCheck = 0;
                csiCheck checked_ret = null;
                this.UseWaitCursor = true;
                csiObject[] cs = getObjectsByDataView(dataGridView);
                for (int i = 1; i <= cs.Length; i++) {
                    checked_ret = cs[i-1].canRemove();
                        if (!checked_ret.bResult && !checked_ret.bQuery)
                        {
                            unCheck++;
                        }
                        else
                        {
                            checked_ret = component.canRemove(cs[i-1]);
                            if (!checked_ret.bResult && !checked_ret.bQuery)
                            {
                                unCheck++;
                            }
                            else
                            {
                                cs[i - 1].removeFromDraw();
                                component.removeObject(cs[i - 1].csiType(), cs[i - 1].ID);
                            }
                        }
                }
                this.UseWaitCursor = false;
            }
            else
            {
                // A single delete goes through edsUtility.canRemove, which decides on its own
                // whether to ask.
                csiObj = getObjectByDataView(dataGridView.CurrentRow);
                // Removal draws the object out before removing it from the component by type and
                // ID.
                if (!object.Equals(csiObj, null)) {
                    if (edsUtility.canRemove(component, csiObj)) {
                        csiObj.removeFromDraw();
                        component.removeObject(ot_type, csiObj.ID);
                    }
                }
            }
            // Repaints the grid after removals.
            dataGridView.Refresh();
        }

        private void TagsToolStripMenuItem_Click(object sender, EventArgs e) {
            onTags();
        }

        /// <summary>
        /// Collects the selected objects whose type may be modified and opens the tag editor on
        /// them, or warns when none qualify.
        /// </summary>
        public void onTags() {
            if (dataGridView.SelectedRows.Count > 0) {
                string tags = "";
                List<csiObject> objs = new List<csiObject>();
                for (int i = dataGridView.SelectedRows.Count; i > 0; i--) {                  
                    csiObj = getObjectByDataView(dataGridView.SelectedRows[i-1]);
                    if (component.canModifyObject(csiObj.csiType())) {
                        objs.Add(csiObj);
                        tags = csiObj.getVarS("Tags");
                    }
                }
                if ( objs.Count == 0 ) {
                    MessageBox.Show("Impossibile modificare gli oggetti selezionati", "Avvertenza");
                }
                else {
                    frmTags frm = new frmTags();
                    frm.objs = objs.ToArray();
                    frm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// The action tools follow the first selected row; selecting cells without a whole row
        /// keeps the previous set.
        /// </summary>
        private void dataGridView_SelectionChanged(object sender, EventArgs e) {
            if (dataGridView.SelectedRows.Count > 0) makeActionCommands();
        }

        /// <summary>
        /// Copies "link name.property" for the single selected cell. The object comes from csiObj
        /// as last set, not from the cell's row.
        /// </summary>
        private void CopyLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView.SelectedCells.Count == 1)
            {
                if (csiObj != null)
                {
                    DataGridViewCell cell = dataGridView.SelectedCells[0];
                    int colIndex = cell.ColumnIndex;
                    if (colIndex >= 0 && colIndex < dataGridView.Columns.Count)
                    {
                        string propertyName = dataGridView.Columns[colIndex].DataPropertyName;
                        Clipboard.Clear();
                        Clipboard.SetText(csiObj.getLinkName() + "." + propertyName);
                    }
                }
            }
        }

        private void dataGridView_HelpRequested(object sender, HelpEventArgs hlpevent) {
            showHelp();
        }

        private void HelpToolStripButton_Click(object sender, EventArgs e)
        {
            component.showListHelp(csiObj);
        }

        void showHelp() {
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.ShowHelp(component.edsPath + "\\help\\app.datalist.htm");
        }

        private void frmDataGridEditor_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            showHelp();
        }

        private void CHelpToolStripButton_Click(object sender, EventArgs e)
        {
            csiActionCommand.ShowHelp(component, sender, component.edsPath + "\\help\\app.datalist.html");
        }

        /// <summary>
        /// Having a handler attached stops the DataGridView from showing its default error dialog,
        /// so bad cell values are dropped without notice.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        /// <summary>
        /// The grid is unbound during an import so rows added meanwhile do not redraw it row by
        /// row, and when the window closes so it no longer follows the model's data. resumeData
        /// binds it to the same binding source again.
        /// </summary>
        public void suspendData()
        {
            dataGridView.DataSource = null;
        }

        public void resumeData()
        {
            dataGridView.DataSource = bindingSource;
        }

        /// <summary>
        /// The grid is unbound while the import runs and rebound after it.
        /// </summary>
        private void LoadToolStripButton_Click(object sender, EventArgs e)
        {
            suspendData();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.ot_type = ot_type;
            cmd.csiObj = csiObj;
            edsCommandManager.importData(cmd);
            resumeData();
        }

        private void XmlWriteToolStripButton_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// With the left button held and the pointer outside the drag box, starts a copy drag
        /// carrying the pressed row; DoDragDrop returns only when the drag ends.
        /// </summary>
        private void dataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (dragBoxFromMouseDown != Rectangle.Empty &&
                    !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    DragDropEffects dropEffect = dataGridView.DoDragDrop(
                    dataGridView.Rows[rowIndexFromMouseDown],
                    DragDropEffects.Copy);
                }
            }

        }

        private void dataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // Each press on a row sets the drag box and puts the selected objects into the
            // component through actions 181 and 192, the same steps as the Copy menu.
            rowIndexFromMouseDown = dataGridView.HitTest(e.X, e.Y).RowIndex;
            if (rowIndexFromMouseDown != -1)
            {
                Size dragSize = SystemInformation.DragSize;
                dragBoxFromMouseDown = new Rectangle(
                     new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                component.ExecuteAction(this, 181, 0, 0, "");
                for (int i = dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    csiObj = getObjectByDataView(dataGridView.SelectedRows[i - 1]);
                    component.ExecuteAction(this, 192, csiObj.csiType(), csiObj.ID, "");
                }
            }
            else dragBoxFromMouseDown = Rectangle.Empty;
        }

        /// <summary>
        /// Any drag over the grid is accepted as a copy.
        /// </summary>
        private void dataGridView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Dropping a grid row runs action 191 for this type, the same call as Paste, so what gets
        /// pasted is what the mouse-down step stored, not the row object itself. Errors during the
        /// drop are swallowed.
        /// </summary>
        private void dataGridView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(typeof(System.Windows.Forms.DataGridViewRow)))
                {
                    Point clientPoint = dataGridView.PointToClient(new Point(e.X, e.Y));
                    if (e.Effect == DragDropEffects.Copy)
                    {
                        DataGridViewRow rowToMove = (DataGridViewRow)e.Data.GetData(typeof(System.Windows.Forms.DataGridViewRow));
                        if (rowToMove != null)
                            component.ExecuteAction(this, 191, ot_type, 0, "");
                    }
                }
                else
                {
                }
            }
            catch (Exception)
            {
            }
        }

        private void frmDataGridEditor_Enter(object sender, EventArgs e)
        {
        }

        private void dataGridView_Enter(object sender, EventArgs e)
        {
        }

    }
}
