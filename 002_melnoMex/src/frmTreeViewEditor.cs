using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Albero del modello: un ramo per ogni classe di dati che il modello espone
    /// (getDataTypesExplore) e che il modello accetta (canAddNode). Ogni nodo porta il suo
    /// csiDataNode nel Tag; il doppio clic apre la lista della classe.
    /// </summary>
    public partial class frmTreeViewEditor : Form, IEdsView
    {
        /// <summary>
        /// Off when the main window shows the commands in its own ribbon.
        /// </summary>
        public static bool bMenu = true;

        public csiComponent component = null;

        public frmTreeViewEditor()
        {
            InitializeComponent();
        }

        private void frmTreeViewEditor_Load(object sender, EventArgs e)
        {
            createTree();
        }

        /// <summary>
        /// Rebuilds the tree under one root named after the model file.
        /// </summary>
        public void createTree()
        {
            csiTreeView.BeginUpdate();
            csiTreeView.Nodes.Clear();
            TreeNode root = new TreeNode(component.getActiveFileName(2));
            int[] types = component.getDataTypesExplore();
            if (types != null)
            {
                foreach (int ot_type in types)
                {
                    csiObject obj = component.getObject(ot_type);
                    if (obj == null)
                        continue;
                    string caption = obj.objectName();
                    csiDataNode node = new csiDataNode(1, "DataList." + ot_type.ToString(), 0, caption, "", 0, caption);
                    if (!component.canAddNode(node))
                        continue;
                    TreeNode tn = new TreeNode(caption + " (" + component.getDataCount(ot_type).ToString() + ")");
                    tn.Tag = node;
                    root.Nodes.Add(tn);
                }
            }
            csiTreeView.Nodes.Add(root);
            root.Expand();
            csiTreeView.SelectedNode = root;
            csiTreeView.EndUpdate();
        }

        /// <summary>
        /// Each activation makes the model the active domain, shows the Progetto tab and fills its
        /// Azioni with the model's exports (getExportTask), as the list window does for its own.
        /// </summary>
        private void frmTreeViewEditor_Activated(object sender, EventArgs e)
        {
            csiActionCommand.SetActiveDomain(component, this);
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("tree.activate", component, this);
            csiTaskManager.menu.mnuTreeCmd.items.Clear();
            csiTaskManager.menu.mnuTreeCmd.items.AddRange(component.getExportTask());
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("tree.commands", component, this);
        }

        private void csiTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            csiDataNode node = e.Node.Tag as csiDataNode;
            if (node != null && node.ot_type > 0)
                csiActionCommand.ShowListEditor(component, this, node.ot_type, node.caption, false);
        }

        /// <summary>
        /// True when the window may close: a modified model is saved (Sì), left as it is (No),
        /// or the closing is stopped (Annulla).
        /// </summary>
        public bool checkModified()
        {
            if (component == null || !component.isModified())
                return true;
            DialogResult r = MessageBox.Show("Salvare le modifiche a " + component.getActiveFileName(2) + "?", Text, MessageBoxButtons.YesNoCancel);
            if (r == DialogResult.Cancel)
                return false;
            if (r == DialogResult.Yes)
                component.Save();
            return true;
        }

        private void frmTreeViewEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && !checkModified())
            {
                e.Cancel = true;
                return;
            }
            if (component != null)
                component.delRefView(this);
        }

        #region Metodi Implements Interface EdsView

        public void ToogleMDI()
        {
            if (this.MdiParent == null)
                this.MdiParent = (Form)csiTaskManager.mainForm;
            else
                this.MdiParent = null;
        }

        public void ActivateView()
        {
            this.Focus();
            frmTreeViewEditor_Activated(this, EventArgs.Empty);
        }

        public void OnSaveAsProject()
        {
        }

        public int getObjType()
        {
            return 0;
        }

        public void CloseView()
        {
            this.Close();
        }

        public void deleteCsiRef(csiComponent component)
        {
            this.Close();
        }

        public object getComponent()
        {
            return component;
        }

        public int getTypeView()
        {
            return 0;
        }

        public void RefreshView(csiObject obj)
        {
            RefreshView();
        }

        /// <summary>
        /// Rebuilds the tree, so the counts follow the model.
        /// </summary>
        public void RefreshView()
        {
            createTree();
        }

        public void regen()
        {
            RefreshView();
        }

        public void redraw()
        {
            csiTreeView.Refresh();
        }

        public void getData(csiObject csiObj)
        {
        }

        public void getData(csiOpenViewInfo obj)
        {
        }

        public void setData(csiObject csiObj)
        {
        }

        public IEdsView getAssociateView()
        {
            return null;
        }

        #endregion
    }
}
