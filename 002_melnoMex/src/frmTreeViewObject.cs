/*
 * Form that shows the objects of one csi type (ot_type) of a csiComponent as a tree grouped by the
 * variables listed in livelli. Each level holds one node per distinct value of its variable, and
 * every node's Tag keeps the link string of one object with that value. The caller sets component
 * and ot_type before Load, which registers the form with the component and builds the tree through
 * createTree, makeSubTree and makeFilter. Context menu, toolbar and drag-and-drop handlers act
 * through the component and then rebuild the whole tree from scratch. The IEdsView members mostly
 * return fixed values or have empty bodies.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// classe che gestisce il TreeView di ogni oggetto di csi
    /// </summary>
    public partial class frmTreeViewObject : System.Windows.Forms.Form, IEdsView
    {
        /// <summary>
        /// Data source for every query and action; it must be assigned before the form loads, since
        /// Load uses it at once.
        /// </summary>
        public csiComponent component;
        /// <summary>
        /// Names of the variables that define the tree levels, index 0 being the root; filled by
        /// createTree from the first object and read by makeFilter and makeSubTree.
        /// </summary>
        public string[] livelli;

        public int ot_type = 0;
        public int objID = 0;
        /// <summary>
        /// Sample object of ot_type picked by createTree; it supplies the position variable name
        /// for queries and is the object checked for help and external data.
        /// </summary>
        public csiObject csiObj = null;
        internal TreeView dataTreeView;
        private Panel InfoPanel;
        private Label InfoLabel;
        private ToolStrip toolStrip1;
        private ToolStripButton ViewTableToolStripButton;
        private ImageList imageList;
        private ContextMenuStrip nodeContextMenuStrip;
        private ToolStripMenuItem EliminaToolStripMenuItem;
        private ToolStripMenuItem UpdateToolStripMenuItem;
        private ToolStripButton HelpToolStripButton;
        private ToolStripMenuItem NewToolStripMenuItem;
        private ToolStripButton LoadToolStripButton;
        private OpenFileDialog openFileDialog1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #region Metodi
        /// <summary>
        /// Costruttore
        /// </summary>
        public frmTreeViewObject()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion

        #region metodi generali del form
        /// <summary>
        /// Switches between being an MDI child of the main application form and a free-standing
        /// window.
        /// </summary>
        public void ToogleMDI()
        {
            if (this.MdiParent == null)
                this.MdiParent = (Form)csiTaskManager.mainForm;
            else
                this.MdiParent = null;
        }

        /// <summary>
        /// Builds only the root level here and leaves every deeper level to makeSubTree.
        /// </summary>
        public void createTree()
        {
            // reperisce il primo oggetto di tipo ot_Type
            if (component.getDataCount(ot_type) > 0)
                csiObj = component.getObject(ot_type, 1); // il default può avere le variabili nulle
            else
                csiObj = component.getObject(ot_type, 0);
            //===================================================================   

            // verifica se l'oggetto ha widget associati
            int refType;
            int i;
            bool rdonly = false;
            string refValue, dName, dscript;
            uSdM sdm;

            for (i = 1; i <= csiObj.getNProperties(); i++)
            {
                string PropName = csiObj.getPropertyName(i);
                
                // non devo trattare il campo ID quando ho il treeview, si prende il nome campo dal layer
                if (PropName.Equals("ID")) continue;
                
                // non devo trattare il campo Pos quando ho il treeview
                if (PropName.Equals("Pos")) continue;

                if (!csiObj.getBrowsableAttribute(i)) continue;

                dName = csiObj.getDisplayNameAttribute(i);
                refType = csiObj.getRefTypeAttribute(i);
                refValue = csiObj.getRefValueAttribute(i);
                dscript = csiObj.getDescriptionAttribute(i);
                sdm = csiObj.getSdM(i, 0);
                rdonly = csiObj.isReadOnlyProperty(i);
            }//for

            // Each refresh starts from an empty tree and recreates every node, so earlier
            // expansion and selection are not kept.
            this.dataTreeView.Nodes.Clear();

            // Loads every object of ot_type with an empty filter, passing the name returned by
            // getVarPos of the sample object.
            csiObject[] objs = component.getObjectsFS(ot_type, "", ((IEdsTreeObject)csiObj).getVarPos());
            if (objs != null)
            {
                // The level list is read from the first returned object; with no levels the tree
                // stays empty.
                livelli = ((IEdsTreeObject)objs[0]).getVarsLevel();
                if (livelli == null || livelli.Length == 0) return;

                // Crea il menù di livello 0

                // per ogni oggetto crea un TreeNode
                for (int j = 0; j < objs.Length; j++)
                {
                    IEdsTreeObject edsObj = (IEdsTreeObject)objs[j];

                    string Nodename = objs[j].getVarS(livelli[0]);
                    // Root nodes are unique per value: objects whose livelli[0] values are A, A, B
                    // give two nodes, A and B, and A keeps the link of the first object that had
                    // A.
                    if (dataTreeView.Nodes.IndexOfKey(Nodename) == -1)
                    {
                        TreeNode aNode = new TreeNode(Nodename);
                        aNode.Name = Nodename;
                        aNode.Tag = objs[j].getLink();
                        // The image key is "_" plus this level's icon entry; each key's image is
                        // fetched from csiComponent only once and reused from imageList
                        // afterwards.
                        string imageKey = "_" + edsObj.getIconsLevel()[0].ToString();
                        if (imageList.Images.IndexOfKey(imageKey) == -1)
                            imageList.Images.Add(imageKey, (Image)csiComponent.getImage(imageKey));

                        aNode.ImageIndex = imageList.Images.IndexOfKey(imageKey);
                        aNode.SelectedImageIndex = aNode.ImageIndex;
                        dataTreeView.Nodes.Add(aNode);
                    }
                }

                // Adesso i figli
                this.makeSubTree(dataTreeView.Nodes);
            }
        }


        /// <summary>
        /// crea il filtro sql da applicare alla struttura ad albero
        /// </summary>
        /// <param name="node">i figli di livello succesivo che si devono cercare</param>
        /// <returns></returns>
        private string makeFilter(TreeNode node)
        {
            // Resolves the object the node points to; its values on this level and on every
            // ancestor level match the node's path, so they can describe the whole branch.
            csiObject obj = csiObjectLink.getCsiObject(component, (string)node.Tag);
            // A node whose link no longer resolves gives an empty filter.
            if (object.Equals(obj, null)) return "";

            int j = node.Level;
            string sumFilter = "";
            // Walks from the node's own level up to the root, doubling single quotes in each
            // value; a level-1 node with livelli {Zona, Via} and values A and O'Neil gives
            // Via='O''Neil' AND Zona='A'.
            while (j >= 0)
            {
                if (sumFilter.Equals(""))
                    sumFilter = livelli[j] + "='" + (obj.getVarS(livelli[j]) ?? "").Replace("'", "''") + "'";
                else
                    sumFilter = sumFilter + " AND " + livelli[j] + "='" + (obj.getVarS(livelli[j]) ?? "").Replace("'", "''") + "'";
                j--;
            }

            return sumFilter;
        }


        /// <summary>
        /// crea il sottoalbero per ogni nodo
        /// </summary>
        /// <param name="nodes">il nodo precedente di livello -1</param>
        private void makeSubTree(TreeNodeCollection nodes)
        {
            foreach (TreeNode aNode in nodes)
            {
                // All siblings share one level, so reaching the last level ends the loop for the
                // whole collection, and last-level nodes get no children.
                if (aNode.Level >= (livelli.Length - 1)) break;

                string filter = this.makeFilter(aNode);
                // Fetches only the objects inside this node's branch.
                csiObject[] objs = component.getObjectsFS(ot_type, filter, ((IEdsTreeObject)this.csiObj).getVarPos());
                if (!object.Equals(objs, null))
                {
                    foreach (csiObject csiObj in objs)
                    {
                        IEdsTreeObject edsObj = (IEdsTreeObject)csiObj;
                        // The child key is the value of the next level's variable, deduplicated
                        // within this parent only, so equal values under different parents remain
                        // separate nodes.
                        string Nodename = csiObj.getVarS(livelli[aNode.Level + 1]);
                        if (aNode.Nodes.IndexOfKey(Nodename) == -1)
                        {
                            TreeNode aNode2 = new TreeNode(Nodename);
                            aNode2.Name = Nodename;
                            aNode2.Tag = csiObj.getLink();
                            string imageKey = "_" + edsObj.getIconsLevel()[aNode.Level + 1].ToString();
                            if (imageList.Images.IndexOfKey(imageKey) == -1)
                                imageList.Images.Add(imageKey, (Image)csiComponent.getImage(imageKey));

                            aNode2.ImageIndex = imageList.Images.IndexOfKey(imageKey);
                            aNode2.SelectedImageIndex = aNode2.ImageIndex;
                            aNode.Nodes.Add(aNode2);
                        }
                    }
                }
                // Recurses depth first; a node with no children recurses into an empty collection
                // and returns at once.
                this.makeSubTree(aNode.Nodes);
            }
        }




        /// <summary>
        /// aggiorna lo stato del treeview
        /// </summary>
        public void updateTree()
        {
            createTree();
        }


        /// <summary>
        /// carica la maschera di edit corrispondente al nodo attivo
        /// </summary>
        public void updateNode()
        {

            if (this.dataTreeView.SelectedNode != null)
            {
                // Opens the edit mask for the single object linked by the node, even on an upper
                // level where that object stands for a whole group.
                string link = (string)dataTreeView.SelectedNode.Tag;
                csiObject obj = csiObjectLink.getCsiObject(this.component, link);
                if (object.Equals(obj, null) == false)
                {
                    IEdsTreeObject objTree = (IEdsTreeObject)obj;
                    csiActionCommand.ShowDataEdit(this.component, this, obj.csiType(), obj.ID);
                }
            }
        }


        #endregion


        #region Metodi Implements Interface EdsMask

        /// <summary>
        /// metodo chiamato all'attivazione della view
        /// </summary>
        public void ActivateView()
        {
            this.Focus();
        }

        /// <summary>
        /// Operazioni da fare prima del salvataggio del progetto
        /// </summary>
        public void OnSaveAsProject()
        {
        }
        public int getObjType()
        {
            return 0;
        }

        /// <summary>
        /// chiude la maschera
        /// </summary>
        public void CloseView()
        {
            this.Close();
        }

        #endregion

        #region Metodi Implements Interface EdsView

        /// <summary>
        ///rimuove la maschera associata alla finestra
        /// </summary>
        public void deleteCsiRef(csiComponent component)
        {
            // Closes the form whatever component is passed.
            this.Close();
        }

        public object getComponent()
        {
            return this.component;
        }

        /// <summary>
        /// ottiene il tipo relativo alla maschera
        /// </summary>
        /// <returns>tipo finestra</returns>
        public int getTypeView()
        {
            return 0;
        }


        /// <summary>
        /// lancia il refresh del layer
        /// </summary>
        /// <param name="obj">obj csiObject</param>
        public void RefreshView(csiObject obj)
        {
            // Both overloads end in the parameterless RefreshView, which does nothing, so the tree
            // changes only through updateTree.
            this.RefreshView();
        }

        /// <summary>
        /// refresh del layer
        /// </summary>
        public void RefreshView()
        {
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

        #region metodi eventi

        private void ViewTableToolStripButton_Click(object sender, EventArgs e)
        {
            // Sends command 1 for ot_type through the component's handleCommand; the button
            // raising it is set invisible in the designer code.
            csiActionCommand cac = new csiActionCommand(this.component, this);
            cac.cmd = 1;
            cac.ot_type = this.ot_type;
            this.component.handleCommand(cac);
        }
        #endregion

        private void dataTreeView_DoubleClick(object sender, EventArgs e)
        {
            this.updateNode();
        }

        private void EliminaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeView.SelectedNode != null)
            {
                string link = (string)dataTreeView.SelectedNode.Tag;
                // Deletes only the one object linked by the node, identified by the type and ID
                // taken from the link, then rebuilds the tree; an empty link does nothing.
                if (!link.Equals(""))
                {
                    this.component.removeObject(csiObjectLink.getType(link), csiObjectLink.getObjID(link));
                    this.updateTree();
                }

            }
        }

        private void UpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.updateNode();
        }

        private void HelpToolStripButton_Click(object sender, EventArgs e)
        {
            if (!object.Equals(csiObj, null))
            {
                // An empty help string means no help; a string starting with "http" goes to the
                // static ShowHelp with the component and this view, anything else to ShowHelp on a
                // new command object.
                string helpURL = this.component.createHelpObject(csiObj, "object");
                if (!helpURL.Equals(""))
                {
                    if (helpURL.StartsWith("http"))
                    {
                        csiActionCommand.ShowHelp(this.component, this, helpURL);
                    }
                    else
                    {
                        csiActionCommand cac = new csiActionCommand(this.component, this);
                        cac.ShowHelp(helpURL);
                    }
                    
                }
            }
        }

        private void NewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeView.SelectedNode == null) return;

            string link = (string)dataTreeView.SelectedNode.Tag;
            if (link.Equals("")) return;


            // Looks the selected object up again by its ID; if it is gone nothing happens.
            csiObject obj = this.component.getObject(csiObjectLink.getType(link), "ID", csiObjectLink.getObjID(link).ToString());
            if (object.Equals(obj, null)) return;

            IEdsTreeObject objTree = (IEdsTreeObject)obj;

            // The new object is meant to sit right after the selected one: a selected position of
            // 4 gives 5.
            int Pos=obj.getVarI(objTree.getVarPos())+1;

            //Aggiungi con il filtro

            csiObject newObj = component.getDefaultObject2(ot_type);
            IEdsTreeObject objTreeNuovo = (IEdsTreeObject)newObj;

            string[] livelli = objTreeNuovo.getVarsLevel();
            if (!object.Equals(livelli, null))
            {
                // Copies each level variable from the selected object, so the new object falls in
                // the same branch of the tree.
                foreach (string var in livelli)
                    newObj.setVar(var, obj.getVar(var));
            }

            // The prepared object becomes the component's default before action 198 runs.
            component.setDefaultObject(newObj);

            // Comparing the object count before and after action 198 shows whether an object was
            // added.
            int npre = this.component.getDataCount(csiObjectLink.getType(link));
            this.component.ExecuteAction(this, 198, ot_type, 0, "");

            if (this.component.getDataCount(csiObjectLink.getType(link)) > npre)
            {
                // Takes the object at index npre + 1, the last one under the 1-based indexing that
                // createTree also uses, moves it to Pos and rebuilds the tree.
                IEdsTreeObject objLast = (IEdsTreeObject)this.component.getObject(csiObjectLink.getType(link), (npre + 1));
                objLast.reOrder(Pos);
                this.updateTree();
            }
            
        }

        private void dataTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Starts a move drag that carries the TreeNode itself.
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void dataTreeView_DragEnter(object sender, DragEventArgs e)
        {
            // The effect is Move for any data; only a dragged TreeNode whose link resolves also
            // sends action 181 and then action 192 with its type and ID.
            e.Effect = DragDropEffects.Move;

            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeNode tn = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                string link = (string)tn.Tag;
                csiObject obj = csiObjectLink.getCsiObject(component,link);
                if (!object.Equals(obj, null))
                {
                    component.ExecuteAction(this, 181, 0, 0, "");
                    component.ExecuteAction(this, 192, obj.csiType(), obj.ID, "");
                }
            }
        }

        private void dataTreeView_DragDrop(object sender, DragEventArgs e)
        {
            // On drop, action 191 for ot_type follows the actions sent when the drag entered, and
            // the tree is then rebuilt.
            component.ExecuteAction(this, 191, ot_type, 0, "");
            this.updateTree();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer-created components are disposed here.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTreeViewObject));
            this.dataTreeView = new System.Windows.Forms.TreeView();
            this.nodeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.NewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EliminaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.InfoPanel = new System.Windows.Forms.Panel();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ViewTableToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.HelpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.LoadToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.nodeContextMenuStrip.SuspendLayout();
            this.InfoPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataTreeView
            // 
            this.dataTreeView.AllowDrop = true;
            this.dataTreeView.ContextMenuStrip = this.nodeContextMenuStrip;
            this.dataTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataTreeView.ImageIndex = 0;
            this.dataTreeView.ImageList = this.imageList;
            this.dataTreeView.Location = new System.Drawing.Point(0, 25);
            this.dataTreeView.Name = "dataTreeView";
            this.dataTreeView.SelectedImageIndex = 0;
            this.dataTreeView.ShowNodeToolTips = true;
            this.dataTreeView.Size = new System.Drawing.Size(284, 217);
            this.dataTreeView.TabIndex = 9;
            this.dataTreeView.DoubleClick += new System.EventHandler(this.dataTreeView_DoubleClick);
            this.dataTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataTreeView_DragDrop);
            this.dataTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataTreeView_DragEnter);
            this.dataTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.dataTreeView_ItemDrag);
            // 
            // nodeContextMenuStrip
            // 
            this.nodeContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewToolStripMenuItem,
            this.UpdateToolStripMenuItem,
            this.EliminaToolStripMenuItem});
            this.nodeContextMenuStrip.Name = "nodeContextMenuStrip";
            this.nodeContextMenuStrip.Size = new System.Drawing.Size(122, 70);
            // 
            // NewToolStripMenuItem
            // 
            this.NewToolStripMenuItem.Name = "NewToolStripMenuItem";
            this.NewToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.NewToolStripMenuItem.Text = "Nuovo";
            this.NewToolStripMenuItem.Click += new System.EventHandler(this.NewToolStripMenuItem_Click);
            // 
            // UpdateToolStripMenuItem
            // 
            this.UpdateToolStripMenuItem.Name = "UpdateToolStripMenuItem";
            this.UpdateToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.UpdateToolStripMenuItem.Text = "Modifica";
            this.UpdateToolStripMenuItem.Click += new System.EventHandler(this.UpdateToolStripMenuItem_Click);
            // 
            // EliminaToolStripMenuItem
            // 
            this.EliminaToolStripMenuItem.Name = "EliminaToolStripMenuItem";
            this.EliminaToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.EliminaToolStripMenuItem.Text = "Elimina";
            this.EliminaToolStripMenuItem.Click += new System.EventHandler(this.EliminaToolStripMenuItem_Click);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // InfoPanel
            // 
            this.InfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.InfoPanel.Controls.Add(this.InfoLabel);
            this.InfoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.InfoPanel.Location = new System.Drawing.Point(0, 242);
            this.InfoPanel.Name = "InfoPanel";
            this.InfoPanel.Size = new System.Drawing.Size(284, 19);
            this.InfoPanel.TabIndex = 10;
            // 
            // InfoLabel
            // 
            this.InfoLabel.AutoSize = true;
            this.InfoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InfoLabel.Location = new System.Drawing.Point(0, 0);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new System.Drawing.Size(0, 13);
            this.InfoLabel.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ViewTableToolStripButton,
            this.HelpToolStripButton,
            this.LoadToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(284, 25);
            this.toolStrip1.TabIndex = 11;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // ViewTableToolStripButton
            // 
            this.ViewTableToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ViewTableToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ViewTableToolStripButton.Image")));
            this.ViewTableToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ViewTableToolStripButton.Name = "ViewTableToolStripButton";
            this.ViewTableToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.ViewTableToolStripButton.Visible = false;
            this.ViewTableToolStripButton.Click += new System.EventHandler(this.ViewTableToolStripButton_Click);
            // 
            // HelpToolStripButton
            // 
            this.HelpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HelpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("HelpToolStripButton.Image")));
            this.HelpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HelpToolStripButton.Name = "HelpToolStripButton";
            this.HelpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.HelpToolStripButton.ToolTipText = "Help";
            this.HelpToolStripButton.Click += new System.EventHandler(this.HelpToolStripButton_Click);
            // 
            // LoadToolStripButton
            // 
            this.LoadToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LoadToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("LoadToolStripButton.Image")));
            this.LoadToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LoadToolStripButton.Name = "LoadToolStripButton";
            this.LoadToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.LoadToolStripButton.Text = "Importa dati";
            this.LoadToolStripButton.Click += new System.EventHandler(this.LoadToolStripButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // frmTreeViewObject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.dataTreeView);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.InfoPanel);
            this.Name = "frmTreeViewObject";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmTreeViewObject";
            this.Load += new System.EventHandler(this.frmTreeViewObject_Load);
            this.nodeContextMenuStrip.ResumeLayout(false);
            this.InfoPanel.ResumeLayout(false);
            this.InfoPanel.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void frmTreeViewObject_Load(object sender, EventArgs e)
        {
            //SALVO IL RIFERIMENTO DELLA MASCHERA NEL COMPONENT
            component.addRefView(this);

            // createTree sets csiObj, so the help and load checks must follow it.
            this.createTree();

            // Help is enabled when either the "list" or the "object" help string is non-empty, and
            // the load button is shown according to canLoadExternalData(0).
            if (!object.Equals(csiObj, null))
            {
                HelpToolStripButton.Enabled = (!component.createHelpObject(csiObj, "list").Equals("") || !component.createHelpObject(csiObj, "object").Equals(""));
                LoadToolStripButton.Visible = csiObj.canLoadExternalData(0);
            }


        }
    }
}
