/*
 * Edits one csiObject at a time in a PropertyGrid, with behaviour chosen by the mode field and the
 * IsNew flag. Mode 0 walks a filtered DataView by objID, mode 1 walks a selection by position,
 * mode 2 shows a merged object whose edits are copied to every selected object, and mode 3 edits
 * defaultCsiObject. The caller fills config, mode, objID, filter, selection and the flags before
 * showing the form, because frmDataEditor_Load reads them to count objects, pick menus and call
 * SelectObject. Navigation changes objID or index and then calls SelectObject, which reloads
 * csiObj through getObj and binds it to the grid. Window bounds persist per object type in a
 * csiDataEditInfo object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
	/// <summary>
	/// Registered with the component through addRefView on load and removed with delRefView on
	/// close. The IEdsView members below let the component refresh, query, reposition and close
	/// this editor.
	/// </summary>
	public class frmDataEditor : Form, IEdsView
	{
		/// <summary>
		/// Static, so it is shared by every open editor. When false, the action strip stays hidden
		/// and the main strip shows only when IsNew is set or the mode is 2 or 3.
		/// </summary>
		public static bool bMenu = true;

		/// <summary>
		/// Load checks this for null only in its first steps. Later steps and most other methods
		/// use config.component directly, so it has to be set before the form is shown.
		/// </summary>
		public Config config = null;
		
		/// <summary>
		/// ID of the object shown in mode 0. A value of 0 or less makes getObj build a blank object
		/// from the type, and makes Load count a single object.
		/// </summary>
		public int objID=0;
		/// <summary>
		/// Must be 0 to 3. Any other value leaves csiObj unchanged in SelectObject and gives no
		/// title.
		/// </summary>
		public int mode;
		
		public int parentType=0;
		public int parentID=0;

		/// <summary>
		/// 1-based position of the shown object. In mode 0 SelectObject recomputes it from objID;
		/// in modes 1 and 2 it is the position passed to getDataSelection.
		/// </summary>
		public int index;

		public int nDefaultValues;
		public string[] _defaultColumns;
		public string[] _defaultValues;

		/// <summary>
		/// Object shown and validated when IsNew is set, and object edited in mode 3.
		/// </summary>
		public csiObject defaultCsiObject;

		/// <summary>
		/// Row filter for the mode 0 DataView. It must not be null, because getObj and
		/// getObjectIndex call Equals on it. When it is empty, getObject receives an extra true
		/// argument.
		/// </summary>
		public string filter;
		/// <summary>
		/// When not empty, copied into the "Link" variable of each object loaded in modes 0 and 1.
		/// </summary>
		public string Link="";

		/// <summary>
		/// Insertion mode. SelectObject shows defaultCsiObject without loading anything, Accept
		/// validates it, and closing without an OK result asks for confirmation.
		/// </summary>
		public bool IsNew=false;
		/// <summary>
		/// Forced to true on load when the component refuses changes to the object type. It only
		/// disables the grid.
		/// </summary>
		public bool ReadOnly=false;

		/// <summary>
		/// Object currently bound to the grid. Each SelectObject replaces it.
		/// </summary>
		public csiObject csiObj;
		private DataRow datarow=null;
		/// <summary>
		/// Total shown in the title. In mode 0 it is computed once on load, so later additions or
		/// deletions are not reflected.
		/// </summary>
		private int nObjs;
		
		/// <summary>
		/// Created only in mode 0, over the type's DataTable with filter applied. getCount reads
		/// its Count.
		/// </summary>
		private DataView dt;
	
		/// <summary>
		/// Key of the selection read in modes 1 and 2 through getCountSelection, getDataSelection
		/// and getSelectionObjects.
		/// </summary>
		public string selection;

		public int actionDraw = 0;

		/// <summary>
		/// Layout record of type 303 for this object type. Resize and Move keep its bounds in step
		/// with the form; setData and RefreshView apply them back.
		/// </summary>
		private csiDataEditInfo objDataEditInfo = null;
		private static csiObject objCopy = null;
		
		/// <summary>
		/// Filled only in mode 2, with the selected objects. getObj compares them to blank
		/// differing values, and ApplyMultipleModify writes edits into each one.
		/// </summary>
		private csiObject[] objects=null;
		/// <summary>
		/// Names of properties edited in the grid, each listed once. In mode 2 only these are
		/// written back to the selected objects.
		/// </summary>
		private List<string> modified=null;

        /// <summary>
        /// Associated view. When set, execCommand stores it in the command before the command runs.
        /// </summary>
        public IEdsView view = null;

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ContextMenuStrip NavigateContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem NextToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem PreviousToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem FirstToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem LastToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip NewObjectContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem accettaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem annullaToolStripMenuItem;
		/// <summary>
		/// Its SelectedObject is always set to csiObj, both by SelectObject and by RefreshView.
		/// </summary>
		internal System.Windows.Forms.PropertyGrid PropertyGrid;
		private System.Windows.Forms.ToolStrip MainToolStrip;
		private System.Windows.Forms.ToolStripButton ShowHelpToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem UpdateToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator UpdateToolStripSeparator;
		private System.Windows.Forms.ToolStripButton PrintToolStripButton;
		private System.Windows.Forms.ToolStripButton AcceptToolStripButton;
		private System.Windows.Forms.ToolStripButton CancelToolStripButton;
		private System.Windows.Forms.ToolStripSeparator NavigateToolStripSeparator;
		private System.Windows.Forms.ToolStripSeparator NewToolStripSeparator;
		private System.Windows.Forms.ToolStripButton FirstToolStripButton;
		private System.Windows.Forms.ToolStripButton NextToolStripButton;
		private System.Windows.Forms.ToolStripButton PreviousToolStripButton;
		private System.Windows.Forms.ToolStripButton LastToolStripButton;
		private System.Windows.Forms.ContextMenuStrip ModifyContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem ApplicaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripButton SetDefaultToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem statisticheToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem azioniToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem elementiToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton ExtendedToolStripButton;
		private System.Windows.Forms.ToolStripButton ParametersToolStripButton;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel UdM;
		private System.Windows.Forms.ToolStripStatusLabel VarName;
		private System.Windows.Forms.ToolStripButton CalculateToolStripButton;
		private System.Windows.Forms.ToolStripButton DrawToolStripButton;
		private System.Windows.Forms.ToolStripContainer toolStripContainer;
		private System.Windows.Forms.ToolStrip ActionToolStrip;
		private System.Windows.Forms.ToolStripStatusLabel Range;
		private System.Windows.Forms.ToolStripMenuItem jsonToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem jsonToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem associaStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem UDMtoolStripMenuItem;
		private System.Windows.Forms.ToolStripButton btnCopy;
		private System.Windows.Forms.ToolStripButton btnPaste;
		private System.Windows.Forms.ToolStripButton btnTest;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Pairs the component with the object type code. The code drives object lookups, titles,
		/// statistics and the saved window layout.
		/// </summary>
		public class Config
		{
			public csiComponent component;
			public int ot_type = 0;

			public Config(csiComponent component, int ot_type)
			{
				this.component = component;
				this.ot_type = ot_type;
			}
		}

        /// <summary>
        /// Create a new instance of the <see cref="frmDataEditor"/> class
        /// </summary>
		public frmDataEditor()
		{
			// InitializeComponent builds the controls and wires the event handlers. The modified
			// list has to exist before the first grid edit reaches
			// PropertyGrid1_PropertyValueChanged.
			InitializeComponent();
			nDefaultValues=0;
			_defaultColumns=new string[5];
			_defaultValues=new string[5];
			modified=new List<string>();
		}
		
		public int getTypeView()
		{
			 // Fixed code that identifies this editor's kind of view.
			 return 2;
		}

		public void deleteCsiRef(csiComponent component)
		{
			// Closes the editor whatever component is passed.
			this.Close();
		}
		/// <summary>
		/// Toggles between docking inside the main form as an MDI child and floating as a top-level
		/// window.
		/// </summary>
		public void ToogleMDI()
		{
			if (this.MdiParent == null)
				this.MdiParent = (Form)csiTaskManager.mainForm;
			else
				this.MdiParent = null;
		}
		public object getComponent()
		{
			// Before any object is loaded, csiObj is null and the result is null.
			if (csiObj!=null)
				return csiObj.component;
			return null;
		}
		/// <summary>
		/// Jumps to obj by setting objID and reloading without localizing. In modes other than 0,
		/// SelectObject ignores objID, so the reload shows the current position again.
		/// </summary>
		public void RefreshView(csiObject obj) 
		{
			this.objID=obj.ID;
			this.SelectObject(false);
		}
		/// <summary>
		/// Rebinds the grid without reloading csiObj, then reapplies the saved bounds when a layout
		/// record exists.
		/// </summary>
		public void RefreshView() 
		{
		    this.PropertyGrid.SelectedObject=csiObj;
		    if (objDataEditInfo!=null)
				this.SetBounds(objDataEditInfo.X,objDataEditInfo.Y,objDataEditInfo.Width,objDataEditInfo.Height);
		}
		public void ActivateView() 
		{
			this.Focus();
			(csiTaskManager.mainForm as ICsiMenu).updateMenu("edit.activate",csiObj,this);
		}
		public void OnSaveAsProject()
		{
		}
		public void getData(csiObject obj)
		{
			// The cast throws InvalidCastException unless obj is a csiDataEditInfo. The record is
			// kept, so later Resize and Move events update it.
			objDataEditInfo = (csiDataEditInfo)obj;
            objDataEditInfo.X = this.Location.X;
            objDataEditInfo.Y = this.Location.Y;
            objDataEditInfo.Width = this.Size.Width;
            objDataEditInfo.Height = this.Size.Height;
		}
		/// <summary>
		/// Describes this editor so it can be reopened: the "DataEdit" editor key, the type, the
		/// object ID and the current bounds.
		/// </summary>
		public void getData(csiOpenViewInfo obj) 
		{
			obj.editor = "DataEdit";
			obj.objType = this.config.ot_type;
			obj.objID = this.objID;
            obj.X = this.Location.X;
            obj.Y = this.Location.Y;
            obj.Width = this.Size.Width;
            obj.Height = this.Size.Height;
		}
		public void setData(csiObject obj)
		{
			// Reverse of getData: keeps the record and moves and resizes the form to its stored
			// bounds.
			objDataEditInfo = (csiDataEditInfo)obj;
            this.SetBounds(objDataEditInfo.X, objDataEditInfo.Y, objDataEditInfo.Width, objDataEditInfo.Height);
		}
        public void CloseView()
		{
			this.Close();
		}
		public int getObjType() 
		{
			 return config.ot_type;
		}
        public IEdsView getAssociateView()
        {
							return view;
		}
	    /// <summary>
	    /// Looks up key in the object's command dictionary; an unknown key does nothing. Commands
	    /// sent to the object pass CheckAction first, and one that needs a query runs only after a
	    /// Yes answer. Other commands go to the component, or to the named app when action_app is
	    /// set; if that app is not found, nothing happens.
	    /// </summary>
	    public void execCommand(string key)
	    {
		    csiActionCommand obj;
		    Dictionary<string, csiActionCommand> td=this.csiObj.getCommands();
		    if (td.TryGetValue(key,out obj))
		    {
			    if (!Equals(this.view,null))
				    obj.view=this.view;
			    if (obj.bSend2obj)
			    {
				    csiCheck check = this.csiObj.CheckAction(obj);
				    if (check.bResult)
				    {
					    // Messages are cleared before the action so that checkMessages reports
					    // only what this command produced. The label has the form "[file]->key".
					    this.config.component.clearMessages();
					    this.csiObj.ExecuteAction(this, obj.cmd,obj.param1, obj.param2, obj.param3);
					    this.config.component.checkMessages("["+this.config.component.getActiveFileName(2)+"]->"+key);
					    if (obj.bRefreshView)
						    this.RefreshView();
				    }
				    else if (check.bQuery)
				    {
					    if (MessageBox.Show(check.status,key,MessageBoxButtons.YesNo)==DialogResult.Yes)
					    {
						    // After a confirmed query the view is refreshed unconditionally,
						    // unlike the direct path, which obeys bRefreshView.
						    this.csiObj.ExecuteAction(this, obj.cmd,obj.param1, obj.param2, obj.param3);
						    this.RefreshView();
					    }
				    }
				    else
				    {
					    MessageBox.Show("Impossibile eseguire il comando: "+check.status);
				    }

			    }
			    else
			    {
				    if (obj.action_app.Equals(""))
				    {
					    // Command numbers below 1000 go through switchCommand with this editor as
					    // their view. For example, 17 goes to switchCommand and 1200 goes to
					    // ExecuteAction.
					    if (obj.cmd<1000)
					    {
						    obj.view=this;
						    this.config.component.switchCommand(obj);
					    }
					    else
						    this.config.component.ExecuteAction(this,obj.cmd, obj.param1, obj.param2, obj.param3);
				    }
				    else
				    {
					    csiObject app = this.config.component.getApp(obj.action_app);
					    if (!Equals(app,null))
						    app.ExecuteAction(this,obj.cmd, obj.param1, obj.param2, obj.param3);
				    }
			    }
		    }
	    }
	    #region Menu Comandi
        /// <summary>
        /// Fills the Elementi submenu with one entry per access rule flagged bAsChild whose type
        /// resolves to an object. Entries are appended without clearing, and Load builds the
        /// submenu once. The submenu stays disabled when csiObj is null or no entry qualifies.
        /// </summary>
        private void createMenuChildList()
        {
            this.elementiToolStripMenuItem.Enabled=false;
            if (!Equals(csiObj,null))
            {
                List<csiObjectAccess> obja = this.config.component.getAccessObject(this.csiObj.csiType());
                if (!Equals(obja,null))
                {
						for (int i = 1; i <= obja.Count; i++)
                    {
                        csiObjectAccess objatmp = obja[i - 1];
                        if (!objatmp.bAsChild) continue;
						
                        csiObject objchild = this.config.component.getObject(objatmp.ot_type);
                        if (Equals(objchild,null)) continue;

                        ToolStripMenuItem menu = new ToolStripMenuItem(objchild.objectListName(),null, ChildListComponent_Click);
                        // The tag is "type.listName", for example "12.Travi".
                        // ChildListComponent_Click splits it at the dots into the type number and
                        // the list name.
                        menu.Tag = objchild.csiType()+"."+objchild.objectListName();
                            
                        this.elementiToolStripMenuItem.DropDownItems.Add(menu);
                    }
                }
                this.elementiToolStripMenuItem.Enabled = (this.elementiToolStripMenuItem.DropDownItems.Count > 0);
            }
        }
		/// <summary>
		/// Fills the Azioni submenu with one entry per command key. Each entry's tag is the key,
		/// which ActionCommand_Click passes to execCommand.
		/// </summary>
		private void createCommands()
		{
			this.azioniToolStripMenuItem.Enabled=false;
            if (!Equals(this.csiObj,null))
			{
				Dictionary<string, csiActionCommand> comC = this.csiObj.getCommands();
				if (!Equals(comC,null))
				if (comC.Count>0)
				{
					foreach(string key in comC.Keys)
					{
						csiActionCommand objC;
						if (comC.TryGetValue(key,out objC))
						{
							// Command 17 is left out only when it has no app and is not sent to
							// the object.
							if (objC.cmd==17 && objC.action_app.Equals("") && !objC.bSend2obj)
								continue;
							ToolStripMenuItem menu = new ToolStripMenuItem(key,null, ActionCommand_Click);
							menu.Tag = key;
							this.azioniToolStripMenuItem.DropDownItems.Add(menu);
						}
					}
                    this.azioniToolStripMenuItem.Enabled = (this.azioniToolStripMenuItem.DropDownItems.Count > 0);
				}
			}
		}
		/// <summary>
		/// Rebuilds the bottom action strip and the main menu's edit-command list from commands
		/// flagged bDataEditView. It runs on load, on every activation and after grid edits that
		/// force a refresh. Ungrouped commands become both an image button and a top-level menu
		/// entry keyed "EditAction.title". Grouped commands go under one submenu per menu_group,
		/// added after all the ungrouped entries.
		/// </summary>
		private void makeActionCommands()
		{
			if (this.csiObj!=null)
			{
                this.ActionToolStrip.Items.Clear();
				Dictionary<string, csiActionCommand> comC = this.csiObj.getCommands();

				if (comC!=null)
				{
					csiTaskManager.menu.mnuEditCmd.items.Clear();
					if (comC.Count>0)
					{
                        List<csiMenu> lm = new List<csiMenu>();
						foreach(csiActionCommand objC in comC.Values)
						{
							if (!objC.bDataEditView)
								continue;
							if (objC.menu_group.Equals(""))
							{
								ToolStripMenuItem menu = new ToolStripMenuItem(objC.title,null, this.ActionCommand_Click);
                                menu.DisplayStyle = ToolStripItemDisplayStyle.Image;
                                menu.Tag = objC.title;
								menu.ToolTipText = objC.title;

                                // The large icon is the small icon's name with "l" appended. If it
                                // is missing, the small icon is used for both sizes.
                                Bitmap icon = csiComponent.getImage("_" + objC.icon.ToString());
                                Bitmap iconL = csiComponent.getImage("_" + objC.icon.ToString() + "l");
                                if (iconL == null)
                                    iconL = icon;
                                menu.Image = icon;
                                this.ActionToolStrip.Items.Add(menu);
											
								csiTaskManager.menu.mnuEditCmd.items.Add(new csiMenu(objC.title,"EditAction." + objC.title, icon, iconL));
							}
							else
							{
                                // The first command of a group creates the group entry, with that
                                // command's icon and key "0". Later commands with the same group
                                // text join it.
                                csiMenu csmg = lm.Find((g) => g.text == objC.menu_group);
                                if (csmg!=null)
                                {
                                    Bitmap icon = csiComponent.getImage("_" + objC.icon.ToString());
                                    Bitmap iconL = csiComponent.getImage("_" + objC.icon.ToString() + "l");
                                    if (iconL == null)
                                        iconL = icon;
                                    csmg.items.Add(new csiMenu(objC.title, "EditAction." + objC.title, icon, iconL));
                                }
								else
								{
                                    Bitmap icon = csiComponent.getImage("_" + objC.icon.ToString());
                                    Bitmap iconL = csiComponent.getImage("_" + objC.icon.ToString() + "l");
                                    if (iconL == null)
                                        iconL = icon;
                                    csmg = new csiMenu(objC.menu_group, "0", icon, iconL);
                                    csmg.items.Add(new csiMenu(objC.title, "EditAction." + objC.title, icon, iconL));
                                    lm.Add(csmg);
								}
							}
						}
                        foreach (csiMenu g in lm)
								csiTaskManager.menu.mnuEditCmd.items.Add(g);
					}
				}
			}
			// Hidden when bMenu is off or no command qualified. This also covers a null csiObj,
			// which leaves the strip's items in place but skips the rebuild.
			this.ActionToolStrip.Visible = (bMenu && this.ActionToolStrip.Items.Count>0);
			if (this.csiObj != null)
				(csiTaskManager.mainForm as ICsiMenu).updateMenu("edit.commands", this.csiObj.component,this);
		}
		private void AssociationCommand_Click(object sender, EventArgs e)
		{
			// The tag holds the association's "Nome" value, set in createAssociations.
			if (!Equals(this.csiObj,null))
				this.config.component.executeTipoAssociatione(this.csiObj,(string)((ToolStripMenuItem)sender).Tag);
		}

		private void DrawComponent_Click(object sender, EventArgs e)
		{
			// The tag has to hold an integer command number; Convert.ToInt32 throws
			// FormatException otherwise.
			string tag=((ToolStripMenuItem)sender).Tag.ToString();
			this.config.component.ExecuteAction(this, System.Convert.ToInt32(tag), this.config.ot_type, objID, "");
		}

		private void ActionCommand_Click(object sender, EventArgs e)
		{
			string key=(string)((ToolStripMenuItem)sender).Tag;
			this.execCommand(key);
		}
        private void ChildListComponent_Click(object sender, EventArgs e)
        {
            string tag=((ToolStripMenuItem)sender).Tag.ToString();
            string[] valeu=tag.Split(new Char[]{'.'});
            // Runs command 193 with the child type number and the child list name taken from the
            // tag.
            this.config.component.ExecuteAction(this, 193, System.Convert.ToInt32(valeu[0]), 0, valeu[1]);
        }
	

		#endregion
		

		#region Gestione Navigazione, Titolo, Posizioni
		/// <summary>
		/// Mode 0 counts the filtered rows of dt. Every other mode asks for the size of the
		/// selection.
		/// </summary>
		public int getCount()
		{
			if (mode==0)
				return dt.Count;
			else
				return this.config.component.getCountSelection(selection);
		}
			
		/// <summary>
		/// Loads the object for the current position. In modes 1 and 2, getDataSelection returns
		/// "type.ID", for example "12.345", which resolves to getObject(12, "ID", "345"). Mode 2
		/// builds a fresh object of that type and copies the entry into it. Mode 3 returns csiObj
		/// unchanged.
		/// </summary>
		public csiObject getObj()
		{
			if (mode==0)
			{
					if (objID>0)
					{
						if (filter.Equals(""))
							csiObj=this.config.component.getObject(config.ot_type,"ID",objID.ToString(),true);
						else
						{
								csiObj=this.config.component.getObject(config.ot_type,"ID",objID.ToString());
						}
						
					}
					else
					{
						csiObj=this.config.component.getObject(config.ot_type);
                        // A new blank object needs its own data row before the grid can edit it.
                        csiObj.createDataRow();
					}
			}
			else if (mode==1)
            {
                string index= config.component.getDataSelection(selection, this.index);
                string[] val=index.Split (new Char[]{'.'});
				csiObj=this.config.component.getObject(System.Convert.ToInt32(val[0]),"ID",val[1]);
            }
            else if (mode == 2)
            {
                string index = this.config.component.getDataSelection(selection, this.index);
                string[] val = index.Split(new Char[] { '.' });
                csiObject obj = this.config.component.getObject(System.Convert.ToInt32(val[0]), "ID", val[1]);
                
				this.csiObj = this.config.component.getObject(System.Convert.ToInt32(val[0]));
                this.csiObj.createDataRow();
                // The flag is raised only while copying and then lowered again, so only this copy
                // runs with bNotExtendedCopy set.
                this.csiObj.bNotExtendedCopy = true;
                this.csiObj.setDefault();
                this.csiObj.copyFrom(obj);
                this.csiObj.bNotExtendedCopy = false;
                // Each writable, non-ID property is compared as a string with every selected
                // object. Any difference blanks the merged value: " " for String, "0" for Double
                // and Int types, "" for anything else. For example, lengths 2.5, 2.5 and 3.0 show
                // 0, while names that are all "A" keep "A".
                if (objects != null)
                {
                    for (int i = 1; i <= csiObj.getNProperties(); i++)
                    {
                        if (this.csiObj.isReadOnlyProperty(i))
                            continue;
                        string id = this.csiObj.getPropertyName(i);
                        if (id.Equals("ID"))
                            continue;
                        string valN = this.csiObj.getVarS(id);
                        for (int j = 1; j <= objects.Length; j++)
                        {
                            string valT = objects[j - 1].getPropertyValue(i);
                            if (!valT.Equals(valN))
                            {
                                Type idt = this.csiObj.getPropertyType(id);
                                if (idt.Name.Equals("String"))
                                    this.csiObj.setVar(id, " ");
                                else if (idt.Name.Equals("Double"))
                                    this.csiObj.setVar(id, "0");
								else if (idt.Name.Substring(0,3).Equals("Int"))
                                    this.csiObj.setVar(id, "0");
								else
                                    this.csiObj.setVar(id, "");
                            }
                        }
                    }
                }
            }
            return csiObj;
		}
		/// <summary>
		/// In mode 0, a non-single type with a real objID gets a position suffix, for example
		/// "prog.Trave (3/10)". Mode 1 appends "oggetti selezionati" to the count, mode 2 names how
		/// many objects are edited, and mode 3 names the default object.
		/// </summary>
		public void setTitle()
		{
			if (mode==0)
			{
				if (objID>0 && !config.component.getObject(config.ot_type).isSingle())
					this.Text=this.config.component.getActiveFileName(2)+"."+this.config.component.getObject(config.ot_type).objectGoodName()+" ("+this.getObjectIndex()+"/"+nObjs+")";
				else
					this.Text=this.config.component.getActiveFileName(2)+"."+this.config.component.getObject(config.ot_type).objectGoodName();
			}
			else if (mode==1 && !Equals(csiObj,null))
			{
					this.Text=csiObj.objectGoodName()+" ("+ this.getObjectIndex()  +"/"+nObjs+") oggetti selezionati";
			}
            else if (mode == 2)
			{
                if (!Equals(csiObj, null))
                    this.Text = "Modifica multipla di (" + nObjs + ") " + csiObj.objectListName();
            }
            else if (mode == 3)
                this.Text = "Imposta valori di default " + config.component.getObject(config.ot_type).objectGoodName();
		}
		/// <summary>
		/// Mode 0 asks the component for the position of objID. All other modes return the stored
		/// index.
		/// </summary>
		public int getObjectIndex()
		{
			if (mode==0)
			{
				if (filter.Equals(""))
					return config.component.getIndexObject(config.ot_type,objID);
				else
					return config.component.getIndexObject(config.ot_type,objID);

			}
			else
				return index;
		}
		/// <summary>
		/// Reloads and binds csiObj for the current mode, then refreshes the title. With IsNew set,
		/// it shows defaultCsiObject without recalculating it. bLocalize triggers Localize only in
		/// modes 0 and 1, including insertion in those modes.
		/// </summary>
		public void SelectObject(bool bLocalize)
		{
			if (!this.IsNew)
			{
				if (mode==0 || mode==1)
				{
					
					index=this.getObjectIndex();
					// A position past the count, for example 6 of 5, returns early. The previous
					// object and title stay as they were.
					if (index>this.getCount())
						return;

					csiObject oldCsiObj=csiObj;
					
					csiObj=getObj();
					if (csiObj!=null && !Link.Equals(""))
						csiObj.setVar("Link",Link);
					// The first load skips recalc; later loads run recalc(""). An exception is
					// shown in a message box, but the title and grid are still updated.
					try
					{
						if (csiObj!=null)
						{
							if (oldCsiObj == null)
							{
							}
							else
                            csiObj.recalc("");
						}
					}
					catch (Exception e1)
					{
							MessageBox.Show(e1.Message);
					}
					
					setTitle();
					PropertyGrid.SelectedObject=csiObj;
				}
				else if (mode == 2)
				{
					csiObj=getObj();
					// Unlike modes 0 and 1, mode 2 does not catch exceptions from recalc.
					csiObj.recalc("");
					setTitle();
					PropertyGrid.SelectedObject=csiObj;
				}
                else if (mode==3)
					{
					setTitle();
                    csiObj = defaultCsiObject;
					csiObj.recalc("");
					PropertyGrid.SelectedObject = csiObj;
					}
			}
			else
			{
				this.Text="Inserimento <"+config.component.getObject(config.ot_type).objectName()+">";
				
				csiObj=defaultCsiObject;
				PropertyGrid.SelectedObject=csiObj;
			}
			if (bLocalize && mode<2 && !Equals(this.csiObj,null))
					 csiActionCommand.Localize(this.csiObj.component,this,this.csiObj.csiType(),this.csiObj.ID, false);
		}

		/// <summary>
		/// Lists association types whose "Classe1" matches the object name. Each entry reads
		/// "Descrizione Classe2" and is tagged with "Nome". The menu stays hidden when there are
		/// none.
		/// </summary>
		private void createAssociations()
		{
			int nObj=0;
			this.associaStripMenuItem.Visible=false;
			if (!Equals(this.csiObj,null))
			{
				csiObject[] child = this.config.component.getTipoAssociazioni(this.csiObj.objectName(),"Classe1");
				if (!Equals(child,null))
				if (child.Length!=0)
				{
					foreach(csiObject obj in child)
					{
						string desc = obj.getVarS("Descrizione")+" "+obj.getVarS("Classe2");
						ToolStripMenuItem menu = new ToolStripMenuItem(desc,null, this.AssociationCommand_Click);
						menu.Tag = obj.getVarS("Nome");
						this.associaStripMenuItem.DropDownItems.Add(menu);
						nObj++;
					}
				}
			}
			this.associaStripMenuItem.Visible = (nObj > 0);
		}

		/// <summary>
		/// Guarded by the position computed at the last load; with a count of 10 and an index of
		/// 10, nothing happens. Mode 0 asks for the next ID, mode 1 steps the index, and other
		/// modes only reload.
		/// </summary>
		public void goNext()
		{	
			if (index<this.getCount())
			{
				if (mode==0)
					objID=config.component.getNextObject(config.ot_type,objID);
				else if (mode==1)
					index++;
				SelectObject(true);
			}
		}
		public void goPrevious()
		{
			// At position 1 or below, nothing happens.
			if (index>1)
			{
				if (mode==0)
					objID=config.component.getPreviousObject(config.ot_type,objID);
				else if (mode==1)
					index--;
				SelectObject(true);
			}
		}
		/// <summary>
		/// Has no guard. Mode 0 asks for the first ID and mode 1 resets the index to 1; other modes
		/// reload in place.
		/// </summary>
		public void goFirst()
		{
			if (mode==0)
			{
				objID=config.component.getFirstObject(config.ot_type);
			}
			else if (mode==1)
				index=1;
			SelectObject(true);
		}
		public void goLast()
		{
			if (mode==0)
				objID=config.component.getLastObject(config.ot_type);
			else if (mode==1)
				index=this.config.component.getCountSelection(selection);
			SelectObject(true);
		}
		private void toolStripMenuItem2_Click(object sender, System.EventArgs e)
		{
			goNext();
		}

		private void toolStripMenuItem3_Click(object sender, System.EventArgs e)
		{
			goPrevious();
		}

		private void toolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			goFirst();
		}

		private void ultimoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			goLast();
		}
		#endregion

		#region Gestione dei bottoni

		private void AcceptDefObj()
		{
			// Setting OK before Close lets the caller read the outcome.
			DialogResult=DialogResult.OK;
			this.Close();
		}

		private void CancelDefObj()
		{
			DialogResult=DialogResult.Cancel;
			this.Close();
		}
		/// <summary>
		/// Validates defaultCsiObject with an update check. A null or failed check deletes datarow
		/// when set, shows the reason and keeps the form open. On success, OK is set before Close,
		/// so FormClosing does not ask for confirmation, and then every view is refreshed for the
		/// new object.
		/// </summary>
		private void AcceptNewObj()
		{
			csiCheck s=defaultCsiObject.getCheck(csiObject.checkMode.update);
            if (Equals(s,null))
            {
                if (!Equals(this.datarow, null))
                    this.datarow.Delete();
                MessageBox.Show("Impossibile aggiungere l'elemento", "Errore");
            }
			else if (!s.bResult)
			{
				if (!Equals(this.datarow,null))
					datarow.Delete();
				MessageBox.Show("Impossibile aggiungere l'elemento: "+s.status, "Errore");
			}
			else
			{
				DialogResult=DialogResult.OK;
				this.Close();
                config.component.UpdateViews(defaultCsiObject, new csiRefreshMode(true, true, true), false);
			}
		}
		private void CancelNewObj()
		{
			DialogResult=DialogResult.Cancel;
			this.Close();
		}
        /// <summary>
        /// Asks, for example, "Modificare (2) valori ... ai (5) ..." and then copies each modified
        /// property into each object: 2 × 5 = 10 setVar calls. Doubles go through getVarD and
        /// everything else through getVarS. The form closes whether the answer is Yes or No, and
        /// also when nothing was modified.
        /// </summary>
        private void ApplyMultipleModify()
        {
            if (modified.Count > 0)
            {
                if (MessageBox.Show("Modificare (" + modified.Count + ") valori di proprietà ai (" + objects.Length + ") " + csiObj.objectListName() + "?", "Applica modifiche", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    foreach (string prop in modified)
                    {
                        for (int i = 1; i <= objects.Length; i++)
                        {
                            Type tp=this.csiObj.getPropertyType(prop);
                            if (tp.Name.Equals("Double"))
                                objects[i - 1].setVar(prop, this.csiObj.getVarD(prop));
                            else
                                objects[i - 1].setVar(prop, this.csiObj.getVarS(prop));
                            // Marks each changed object so that it is redrawn.
                            objects[i - 1].UpdateDraw = true;
                        }
                    }
                }
            }
            this.Close();
        }
		private void AcceptToolStripButton_Click(object sender, System.EventArgs e)
		{
            // IsNew is tested first, so insertion wins over any mode. In modes 0 and 1 the button
            // does nothing, and Load hides it there.
            if (IsNew)
                AcceptNewObj();
            else if (mode == 2)
                ApplyMultipleModify();
            else if (mode == 3)
                AcceptDefObj();
		}
        
		private void CancelToolStripButton_Click(object sender, System.EventArgs e)
		{
			// Mode 2 closes without copying anything, so the edits to the merged object are
			// dropped.
			if (IsNew)
				CancelNewObj();
            else if (mode == 2)
                this.Close();   
            else if (mode == 3)
                CancelDefObj();
		}

		/// <summary>
		/// Unlike the context-menu handlers, the toolbar navigation handlers also call onExit on
		/// csiObj once the move is done.
		/// </summary>
		private void FirstToolStripButton_Click(object sender, System.EventArgs e)
		{
			goFirst();
			if (csiObj!= null)
				csiObj.onExit();
		}

		private void NextToolStripButton_Click(object sender, System.EventArgs e)
		{
			goNext();		
			if (csiObj!= null)
				csiObj.onExit();
		}

		private void PreviousToolStripButton_Click(object sender, System.EventArgs e)
		{
			goPrevious();
			if (csiObj!= null)
				csiObj.onExit();
		}

		private void LastToolStripButton_Click(object sender, System.EventArgs e)
		{
			goLast();
			if (csiObj!= null)
				csiObj.onExit();
		}
		private void ApplicaToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ApplyMultipleModify();
		}

		private void accettaToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            AcceptNewObj();
		}

		private void annullaToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            CancelNewObj();
		}

		#endregion

		#region Inizializzazione e chiusura form
		
		/// <summary>
		/// General editor help. F1 and the title-bar help button open it, while the toolbar button
		/// asks csiTaskManager for help specific to the object.
		/// </summary>
		private void showHelp()
		{
			csiActionCommand ac = new csiActionCommand(config.component,this);
			ac.ShowHelp(config.component.edsPath+"\\help\\app.dataedit.htm");
		}
        private void ShowHelpToolStripButton_Click(object sender, EventArgs e)
        {
            csiTaskManager.showEditHelp(this.csiObj);
        }

		private void frmDataEditor_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			showHelp();
		}

		private void frmDataEditor_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			showHelp();
		}

		/// <summary>
		/// The order matters. The component registers the view first, then the counts and, in mode
		/// 2, the object list are prepared, because SelectObject and getObj read them. Menus are
		/// built only after csiObj exists, and the saved layout is applied last so that it wins
		/// over the designer size.
		/// </summary>
		private void frmDataEditor_Load(object sender, System.EventArgs e)
		{

			if (config!=null && config.component!=null)
				config.component.ActivateView(this);

			if (mode==0)
			{
				if (this.config!=null && config.component!=null)
				{
					// The view exists only in mode 0. getCount reads it in that mode.
					dt = new DataView(config.component.getDataTable(config.ot_type));
					dt.RowFilter=filter;
				}
			}
			if (this.config!=null && config.component!=null)
				config.component.addRefView(this);
			if (mode==0)
			{
				// A blank new object counts as one, so getCount is not consulted.
				if (objID==0)
					nObjs=1;
				else
					nObjs=getCount();
			}
            else if (mode == 1 || mode == 2)
            {
                nObjs = this.config.component.getCountSelection(this.selection);
            }
            // Loaded before SelectObject because getObj in mode 2 compares against these objects.
            if (mode == 2)
                objects = this.config.component.getSelectionObjects(selection, 0);

			SelectObject(true);
			if (!IsNew)
			{
				// The navigation menu serves modes 0 and 1, the Applica menu serves mode 2, and
				// mode 3 has no context menu. During insertion the Accetta and Annulla menu is
				// used, and DialogResult is reset so closing prompts until an accept succeeds.
				if (mode==0 || mode == 1)
					this.ContextMenuStrip=NavigateContextMenuStrip;
				else if (mode == 2)
					this.ContextMenuStrip = this.ModifyContextMenuStrip;
				else if (mode == 3)
					this.ContextMenuStrip=null;
				
			}
			else
			{
				this.ContextMenuStrip=NewObjectContextMenuStrip;
				DialogResult=DialogResult.None;
			}
          
			if (mode!=2 && mode!=3)
				createCommands();
			if (!IsNew)
			{
				makeActionCommands();
				createAssociations();
			}
			// Navigation is pointless for a single-instance type outside mode 1, and for the
			// merged and default modes, so both its menu items and its buttons are hidden.
			if (this.csiObj!=null)
			if ((this.csiObj.isSingle() && mode!=1) || mode == 2 || mode==3)
			{
				this.UpdateToolStripSeparator.Visible=false;
				this.FirstToolStripMenuItem.Visible=false;
				this.NextToolStripMenuItem.Visible=false;
				this.PreviousToolStripMenuItem.Visible=false;
				this.LastToolStripMenuItem.Visible=false;
				this.FirstToolStripButton.Visible=false;
				this.NextToolStripButton.Visible=false;
				this.PreviousToolStripButton.Visible=false;
				this.LastToolStripButton.Visible=false;
				
			}

			if (IsNew)
			{
				this.FirstToolStripButton.Visible=false;
				this.NextToolStripButton.Visible=false;
				this.PreviousToolStripButton.Visible=false;
				this.LastToolStripButton.Visible=false;
			}

			if (mode!=2 && mode!=3)
				createMenuChildList();
            if (this.csiObj != null)
                ShowHelpToolStripButton.Enabled = (!this.config.component.createHelpObject(this.csiObj, "edit").Equals("") || !this.config.component.createHelpObject(this.csiObj, "object").Equals(""));
            if (this.csiObj != null)
                this.PrintToolStripButton.Enabled = !this.config.component.getDataEditTemplateFilename(this.csiObj, this.mode).Equals("");
			// Looks up the layout record of type 303 keyed by objType. If none exists, one is
			// created from the current bounds, stored, and applied. During insertion an existing
			// record has extended properties switched off.
			objDataEditInfo=(csiDataEditInfo)this.config.component.getObject(303,"objType",config.ot_type.ToString());
			
			if (objDataEditInfo==null)
			{
				objDataEditInfo= new csiDataEditInfo(this.config.component);
				objDataEditInfo.createDataRow();
				objDataEditInfo.setDefault();
				objDataEditInfo.objType=config.ot_type;
				getData(objDataEditInfo);
                this.config.component.addNewObject(objDataEditInfo);
				setData(objDataEditInfo);
			}
			else
			{
				if (this.IsNew)
				objDataEditInfo.ProprietàEstese=false;
				setData(objDataEditInfo);
			}
			if (this.csiObj != null && this.config.component.bTesting)
              this.btnTest.Visible = true;
            else
              this.btnTest.Visible = false;

			
			this.AcceptToolStripButton.Visible=(IsNew  || mode ==2 || mode ==3);
			this.CancelToolStripButton.Visible=(IsNew  || mode ==2 || mode ==3);
			this.NewToolStripSeparator.Visible=IsNew;
			// Overrides the template-based enabling just above: printing is disabled during
			// insertion and in modes 2 and 3.
			this.PrintToolStripButton.Enabled = !IsNew && mode != 2 && mode != 3;

			if (this.csiObj!=null)
			{
				// Calculate and extended properties are offered only when browsing in mode 0, and
				// only for objects that support them.
				this.CalculateToolStripButton.Visible=!IsNew && mode==0 && this.csiObj.isCalcObj();
				this.ExtendedToolStripButton.Visible=!IsNew && mode==0 && this.csiObj.hasExtrasProps();
			}
			if (mode==3)
			{
				this.MaximizeBox=false;
				this.MinimizeBox=false;
				this.FormBorderStyle=FormBorderStyle.SizableToolWindow;
			}
			if (mode==1 || mode==2)
			{
				// Modes 1 and 2 load again through goFirst. In mode 1 this resets the position to
				// 1.
				goFirst();
			}
            if (this.csiObj!=null && !this.config.component.canModifyObject(this.csiObj.csiType()))
				this.ReadOnly=true;

			PropertyGrid.Enabled=!this.ReadOnly;
			
			// The main strip is kept visible whenever it carries Accept and Cancel, even with
			// bMenu off.
			MainToolStrip.Visible = (bMenu || IsNew || mode == 2) || mode == 3;
		}

		#endregion 

		#region Activation + ResizeEvent;
		
		private void frmDataEditor_Activated(object sender, System.EventArgs e)
		{
			config.component.ActivateView(this);
            try
            {
                if (!Equals(this.csiObj,null))
                    this.csiObj.recalc("@activate");
            }
            catch (Exception ex1)
            {
                System.Windows.Forms.MessageBox.Show(ex1.Message);
            }
            this.PropertyGrid.Refresh();
			(csiTaskManager.mainForm as ICsiMenu).updateMenu("edit.activate",this.csiObj,this);
			makeActionCommands();
		}

		private void frmDataEditor_Resize(object sender, System.EventArgs e)
		{
            // Move and Resize both push the current bounds into the layout record, so it always
            // holds the last placement.
            if (!Equals(this.objDataEditInfo,null))
                this.objDataEditInfo.setBound(this.Location.X, this.Location.Y, this.Size.Width, this.Size.Height);
		}

		private void frmDataEditor_Move(object sender, System.EventArgs e)
		{
            if (!Equals(this.objDataEditInfo,null))
                this.objDataEditInfo.setBound(this.Location.X, this.Location.Y, this.Size.Width, this.Size.Height);
		}
		
		#endregion 

		#region Close
		private void frmDataEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Asks only when an insertion ends without an OK result. Answering No cancels the
			// close.
			if (IsNew && DialogResult!=DialogResult.OK)
				if (MessageBox.Show("Uscire senza registrare il nuovo elemento?","ATTENZIONE",
					MessageBoxButtons.YesNo)==DialogResult.No)
						e.Cancel=true;
		}

		private void frmDataEditor_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Unregisters from the component before onExit and the main menu's close notice.
			config.component.delRefView(this);
			if (this.csiObj!=null)
				this.csiObj.onExit();
			(csiTaskManager.mainForm as ICsiMenu).updateMenu("edit.close",this.csiObj,this);
		}
		#endregion

		private void frmDataEditor_Enter(object sender, System.EventArgs e)
		{
			this.PropertyGrid.Refresh();
		}

		private void frmDataEditor_Leave(object sender, System.EventArgs e)
		{
			this.PropertyGrid.Refresh();
		}

		private void PropertyGrid1_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
		{
			// Category rows have no descriptor and leave the status labels as they are.
			if (Equals(e.NewSelection.PropertyDescriptor,null))
				return;
			// A non-zero format shows its unit text. The internal name appears only when it
			// differs from the display name, and the range only when it is not empty.
			uSdM udm=config.component.getPropertyFormat(this.csiObj,e.NewSelection.PropertyDescriptor.Name);
			if (udm!=0)
			    statusStrip1.Items["UdM"].Text= SdM.getString(udm);
			else
			    statusStrip1.Items["UdM"].Text="";
			if (!e.NewSelection.PropertyDescriptor.Name.Equals(e.NewSelection.PropertyDescriptor.DisplayName))
				statusStrip1.Items["VarName"].Text=e.NewSelection.PropertyDescriptor.Name;
			else
				statusStrip1.Items["VarName"].Text="";
			string range=this.csiObj.getRangeAttribute(e.NewSelection.PropertyDescriptor.Name);
			if (!Equals(range,null) && !range.Equals(""))
				statusStrip1.Items["Range"].Text=range;
			else
				statusStrip1.Items["Range"].Text="";
		}
		/// <summary>
		/// Records the edited name for mode 2 and recalculates. It then sends changePropertyValue
		/// and refreshes the views named by the property's refresh flags. When recalc or the action
		/// returns true, or the extension flag is set, the command menus and the grid are rebuilt
		/// so that derived values and available commands show.
		/// </summary>
		private void PropertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
                if (this.csiObj != null)
                {
                    bool bForceRefreshCommand = false;
                    if (!modified.Contains(e.ChangedItem.PropertyDescriptor.Name))
                        modified.Add(e.ChangedItem.PropertyDescriptor.Name);
                    if (this.csiObj.recalc(e.ChangedItem.PropertyDescriptor.Name))
                        bForceRefreshCommand = true;
                    if (this.csiObj.ExecuteAction(this, (int)commands.changePropertyValue, 0, 0, e.ChangedItem.PropertyDescriptor.Name))
                        bForceRefreshCommand = true;
                    csiRefreshMode RefreshView = this.csiObj.getRefreshAttribute(e.ChangedItem.PropertyDescriptor.Name);
                    if (RefreshView.bDraw2D || RefreshView.bDraw3D || RefreshView.bExtension)
                        this.config.component.UpdateViews(this.csiObj, RefreshView, false);
                    if (RefreshView.bExtension)
                        bForceRefreshCommand = true;
                    if (bForceRefreshCommand)
                    {
                        this.makeActionCommands();
                        this.PropertyGrid.Refresh();
                    }
                }
		}

		private void PropertyGrid1_Paint(object sender, PaintEventArgs e)
		{
		}

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Copies the object first, then sends changeObject with its type and ID.
            this.csiObj.component.ExecuteAction(this, (int)commands.copy, 0,0, "");
            this.csiObj.component.ExecuteAction(this, (int)commands.changeObject, this.csiObj.csiType(), this.csiObj.ID, "");
        }

        private void btnPaste_Click(object sender, EventArgs e)
        {
            // Pastes into the current type; the ID argument is 0.
            this.csiObj.component.ExecuteAction(this, (int)commands.paste, this.csiObj.csiType(), 0, "");
        }

        private void UDMtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only when a property with a unit is selected and its value parses as a double.
            // It then shows the conversion table for that value.
            PropertyDescriptor pd=this.PropertyGrid.SelectedGridItem.PropertyDescriptor;
            if (pd != null)
                if (this.csiObj!=null)
            {
                uSdM udm=this.config.component.getPropertyFormat(this.csiObj,pd.Name);
                if( udm!=uSdM.None)
                {
                    uSdM_Type tp=SdM.getType(udm);
                    string val=this.PropertyGrid.SelectedGridItem.Value.ToString();
                    double val1=0;
                    if (double.TryParse(val,out val1))
                    {
                        string conv = SdM.getConversionTable(tp, udm, val1);
                        MessageBox.Show(conv, "Conversioni");
                    }
                 }
            }
        }

		private void ExtendedToolStripButton_Click(object sender, System.EventArgs e)
		{
			// Fetches the layout record again and flips extended properties, then reloads to show
			// the changed property set. Copy and Paste toggle on every click, even when no record
			// is found.
			objDataEditInfo=(csiDataEditInfo)this.config.component.getObject(303,"objType",config.ot_type.ToString());
			if (objDataEditInfo!=null)
			{
				objDataEditInfo.ProprietàEstese=!objDataEditInfo.ProprietàEstese;
				SelectObject(true);
                
			}
            btnCopy.Visible = !btnCopy.Visible;
            btnPaste.Visible = !btnPaste.Visible;
		}

		private void CalculateToolStripButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// "@calc" asks the object for its calculation. Errors are shown, and the grid is
				// refreshed either way.
				this.csiObj.recalc("@calc");
			}
			catch (Exception e1)
			{
					MessageBox.Show(e1.Message);
			}
			PropertyGrid.Refresh();

		}

        private void jsonToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Any error from toJson or the clipboard is ignored. If SetText fails after Clear, the
            // clipboard is left empty.
            try
            {
                string json=this.csiObj.toJson();
                Clipboard.Clear();
                Clipboard.SetText(json);
            }
            catch
            {

            }
        }

        private void UpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // F5 runs a full recalc("") and repaints the grid.
            this.csiObj.recalc("");
            PropertyGrid.Refresh();
        }

        private void PrintToolStripButton_Click(object sender, EventArgs e)
        {
            csiTaskManager.editPrint(this.csiObj,this.mode);
        }

        #region Statistiche

        /// <summary>
        /// Uses the selected row's label as the property name and acts only for Double properties.
        /// stat[0] is the count, stat[1] the sum and stat[2] the mean. For example, a sum of 12.345
        /// shows as "12.35". Mode 3 gets no data, so nothing is shown.
        /// </summary>
        private void statisticheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!Equals(this.PropertyGrid.SelectedGridItem,null))
            {
                string prop=this.PropertyGrid.SelectedGridItem.Label;
                int pos=this.csiObj.getPropertyIndex(prop);
                if (!Equals(pos,-1))
                {
                    if (this.csiObj.getPropertyType(prop).Name.Equals("Double"))
                    {
                        double[] stat=null;
                        if (mode==0)
                            stat=this.config.component.getStatisticData(this.config.ot_type,prop);
                        else if (mode==1 || mode==2)
                            stat=this.config.component.getStatisticSelection(this.selection,prop);
                        if (!Equals(stat,null))
                        {
                            string msg="Somma="+stat[1].ToString("0.##")+" Media="+stat[2].ToString("0.##");
                            System.Windows.Forms.MessageBox.Show(msg, "Statistiche di <" + prop + "> (" + stat[0].ToString()+") elementi");
                        }
                    }
                }
            }
        }

        #endregion

        private void SetDefaultToolStripButton_Click(object sender, EventArgs e)
        {
            // Opens the editor for the default object of this type.
            csiActionCommand cc=new csiActionCommand(this.config.component, this);
            cc.EditDefaultObject(config.ot_type);
        }

		private void btnTest_Click(object sender, System.EventArgs e)
		{
            // Shows the component's test report for the current object. Load makes this button
            // visible only while the component is in testing mode.
            System.Windows.Forms.MessageBox.Show(this.config.component.testObjStandard(this.csiObj));
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on an explicit dispose, not from the finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The PropertyGrid fills the content panel, the main strip is docked left, and the action
		/// and status strips sit at the bottom. Many buttons start hidden and Load reveals them by
		/// mode. The navigation context menu is the default, which Load may replace.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataEditor));
			this.NavigateContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.UpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.UpdateToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.FirstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.NextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PreviousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.statisticheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.associaStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.UDMtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.azioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.elementiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.jsonToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.NewObjectContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.accettaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.annullaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.MainToolStrip = new System.Windows.Forms.ToolStrip();
			this.AcceptToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.CancelToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.NewToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.FirstToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.NextToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.PreviousToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.LastToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.NavigateToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.ShowHelpToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.PrintToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.ExtendedToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.btnCopy = new System.Windows.Forms.ToolStripButton();
			this.btnPaste = new System.Windows.Forms.ToolStripButton();
			this.SetDefaultToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.ParametersToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.btnTest = new System.Windows.Forms.ToolStripButton();
			this.DrawToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.CalculateToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.ModifyContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ApplicaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.jsonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.UdM = new System.Windows.Forms.ToolStripStatusLabel();
			this.VarName = new System.Windows.Forms.ToolStripStatusLabel();
			this.Range = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
			this.ActionToolStrip = new System.Windows.Forms.ToolStrip();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.NavigateContextMenuStrip.SuspendLayout();
			this.NewObjectContextMenuStrip.SuspendLayout();
			this.MainToolStrip.SuspendLayout();
			this.ModifyContextMenuStrip.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer.ContentPanel.SuspendLayout();
			this.toolStripContainer.LeftToolStripPanel.SuspendLayout();
			this.toolStripContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// NavigateContextMenuStrip
			// 
			this.NavigateContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.NavigateContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.UpdateToolStripMenuItem,
			this.UpdateToolStripSeparator,
			this.FirstToolStripMenuItem,
			this.NextToolStripMenuItem,
			this.PreviousToolStripMenuItem,
			this.LastToolStripMenuItem,
			this.toolStripMenuItem1,
			this.statisticheToolStripMenuItem,
			this.toolStripMenuItem3,
			this.associaStripMenuItem,
			this.UDMtoolStripMenuItem,
			this.azioniToolStripMenuItem,
			this.toolStripMenuItem4,
			this.elementiToolStripMenuItem,
			this.toolStripMenuItem5,
			this.jsonToolStripMenuItem1});
			this.NavigateContextMenuStrip.Name = "contextMenuStrip1";
			this.NavigateContextMenuStrip.Size = new System.Drawing.Size(205, 276);
			// 
			// UpdateToolStripMenuItem
			// 
			this.UpdateToolStripMenuItem.Name = "UpdateToolStripMenuItem";
			this.UpdateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.UpdateToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
			this.UpdateToolStripMenuItem.Text = "Aggiorna";
			this.UpdateToolStripMenuItem.Click += new System.EventHandler(this.UpdateToolStripMenuItem_Click);
			// 
			// UpdateToolStripSeparator
			// 
			this.UpdateToolStripSeparator.Name = "UpdateToolStripSeparator";
			this.UpdateToolStripSeparator.Size = new System.Drawing.Size(201, 6);
			// 
			// FirstToolStripMenuItem
			// 
			this.FirstToolStripMenuItem.Name = "FirstToolStripMenuItem";
			this.FirstToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
			this.FirstToolStripMenuItem.Text = "Primo";
			this.FirstToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// NextToolStripMenuItem
			// 
			this.NextToolStripMenuItem.Name = "NextToolStripMenuItem";
			this.NextToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
			this.NextToolStripMenuItem.Text = ">>";
			this.NextToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
			// 
			// PreviousToolStripMenuItem
			// 
			this.PreviousToolStripMenuItem.Name = "PreviousToolStripMenuItem";
			this.PreviousToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
			this.PreviousToolStripMenuItem.Text = "<<";
			this.PreviousToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
			// 
			// LastToolStripMenuItem
			// 
			this.LastToolStripMenuItem.Name = "LastToolStripMenuItem";
			this.LastToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
			this.LastToolStripMenuItem.Text = "Ultimo";
			this.LastToolStripMenuItem.Click += new System.EventHandler(this.ultimoToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(201, 6);
			// 
			// statisticheToolStripMenuItem
			// 
			this.statisticheToolStripMenuItem.Name = "statisticheToolStripMenuItem";
			this.statisticheToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
			this.statisticheToolStripMenuItem.Text = "Statistiche";
			this.statisticheToolStripMenuItem.Click += new System.EventHandler(this.statisticheToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(201, 6);
			// 
			// associaStripMenuItem
			// 
			this.associaStripMenuItem.Name = "associaStripMenuItem";
			this.associaStripMenuItem.Size = new System.Drawing.Size(204, 22);
			this.associaStripMenuItem.Text = "Associa";
			// 
			// UDMtoolStripMenuItem
			// 
			this.UDMtoolStripMenuItem.Name = "UDMtoolStripMenuItem";
			this.UDMtoolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U;
			this.UDMtoolStripMenuItem.Size = new System.Drawing.Size(204, 22);
			this.UDMtoolStripMenuItem.Text = "Unità di misura";
			this.UDMtoolStripMenuItem.Visible = false;
			this.UDMtoolStripMenuItem.Click += new System.EventHandler(this.UDMtoolStripMenuItem_Click);
			// 
			// azioniToolStripMenuItem
			// 
			this.azioniToolStripMenuItem.Name = "azioniToolStripMenuItem";
			this.azioniToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
			this.azioniToolStripMenuItem.Text = "Azioni";
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(201, 6);
			// 
			// elementiToolStripMenuItem
			// 
			this.elementiToolStripMenuItem.Name = "elementiToolStripMenuItem";
			this.elementiToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
			this.elementiToolStripMenuItem.Text = "Elementi";
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(201, 6);
			// 
			// jsonToolStripMenuItem1
			// 
			this.jsonToolStripMenuItem1.Name = "jsonToolStripMenuItem1";
			this.jsonToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.J;
			this.jsonToolStripMenuItem1.Size = new System.Drawing.Size(204, 22);
			this.jsonToolStripMenuItem1.Text = "Json";
			this.jsonToolStripMenuItem1.Visible = false;
			this.jsonToolStripMenuItem1.Click += new System.EventHandler(this.jsonToolStripMenuItem1_Click);
			// 
			// NewObjectContextMenuStrip
			// 
			this.NewObjectContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.NewObjectContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.accettaToolStripMenuItem,
			this.annullaToolStripMenuItem});
			this.NewObjectContextMenuStrip.Name = "NewObjectContextMenuStrip";
			this.NewObjectContextMenuStrip.Size = new System.Drawing.Size(116, 48);
			// 
			// accettaToolStripMenuItem
			// 
			this.accettaToolStripMenuItem.Name = "accettaToolStripMenuItem";
			this.accettaToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
			this.accettaToolStripMenuItem.Text = "Accetta";
			this.accettaToolStripMenuItem.Click += new System.EventHandler(this.accettaToolStripMenuItem_Click);
			// 
			// annullaToolStripMenuItem
			// 
			this.annullaToolStripMenuItem.Name = "annullaToolStripMenuItem";
			this.annullaToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
			this.annullaToolStripMenuItem.Text = "Annulla";
			this.annullaToolStripMenuItem.Click += new System.EventHandler(this.annullaToolStripMenuItem_Click);
			// 
			// PropertyGrid
			// 
			this.PropertyGrid.CategoryForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.PropertyGrid.Name = "PropertyGrid";
			this.PropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.PropertyGrid.Size = new System.Drawing.Size(386, 457);
			this.PropertyGrid.TabIndex = 2;
			this.PropertyGrid.ToolbarVisible = false;
			this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid1_PropertyValueChanged);
			this.PropertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.PropertyGrid1_SelectedGridItemChanged);
			this.PropertyGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.PropertyGrid1_Paint);
			// 
			// MainToolStrip
			// 
			this.MainToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.MainToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.MainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.AcceptToolStripButton,
			this.CancelToolStripButton,
			this.NewToolStripSeparator,
			this.FirstToolStripButton,
			this.NextToolStripButton,
			this.PreviousToolStripButton,
			this.LastToolStripButton,
			this.NavigateToolStripSeparator,
			this.ShowHelpToolStripButton,
			this.PrintToolStripButton,
			this.ExtendedToolStripButton,
			this.btnCopy,
			this.btnPaste,
			this.SetDefaultToolStripButton,
			this.ParametersToolStripButton,
			this.btnTest,
			this.DrawToolStripButton,
			this.CalculateToolStripButton,
			this.toolStripButton1});
			this.MainToolStrip.Location = new System.Drawing.Point(0, 3);
			this.MainToolStrip.Name = "MainToolStrip";
			this.MainToolStrip.Size = new System.Drawing.Size(37, 454);
			this.MainToolStrip.TabIndex = 3;
			this.MainToolStrip.Text = "toolStrip1";
			// 
			// AcceptToolStripButton
			// 
			this.AcceptToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.AcceptToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("AcceptToolStripButton.Image")));
			this.AcceptToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AcceptToolStripButton.Name = "AcceptToolStripButton";
			this.AcceptToolStripButton.Size = new System.Drawing.Size(35, 36);
			this.AcceptToolStripButton.Text = "Accetta inserimento";
			this.AcceptToolStripButton.Click += new System.EventHandler(this.AcceptToolStripButton_Click);
			// 
			// CancelToolStripButton
			// 
			this.CancelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.CancelToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CancelToolStripButton.Image")));
			this.CancelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.CancelToolStripButton.Name = "CancelToolStripButton";
			this.CancelToolStripButton.Size = new System.Drawing.Size(35, 36);
			this.CancelToolStripButton.Text = "Annulla inserimento";
			this.CancelToolStripButton.Click += new System.EventHandler(this.CancelToolStripButton_Click);
			// 
			// NewToolStripSeparator
			// 
			this.NewToolStripSeparator.Name = "NewToolStripSeparator";
			this.NewToolStripSeparator.Size = new System.Drawing.Size(35, 6);
			this.NewToolStripSeparator.Visible = false;
			// 
			// FirstToolStripButton
			// 
			this.FirstToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.FirstToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("FirstToolStripButton.Image")));
			this.FirstToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.FirstToolStripButton.Name = "FirstToolStripButton";
			this.FirstToolStripButton.Size = new System.Drawing.Size(35, 36);
			this.FirstToolStripButton.Text = "Primo";
			this.FirstToolStripButton.Click += new System.EventHandler(this.FirstToolStripButton_Click);
			// 
			// NextToolStripButton
			// 
			this.NextToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.NextToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("NextToolStripButton.Image")));
			this.NextToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.NextToolStripButton.Name = "NextToolStripButton";
			this.NextToolStripButton.Size = new System.Drawing.Size(35, 36);
			this.NextToolStripButton.Text = "Successivo";
			this.NextToolStripButton.Click += new System.EventHandler(this.NextToolStripButton_Click);
			// 
			// PreviousToolStripButton
			// 
			this.PreviousToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.PreviousToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("PreviousToolStripButton.Image")));
			this.PreviousToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.PreviousToolStripButton.Name = "PreviousToolStripButton";
			this.PreviousToolStripButton.Size = new System.Drawing.Size(35, 36);
			this.PreviousToolStripButton.Text = "Precedente";
			this.PreviousToolStripButton.Click += new System.EventHandler(this.PreviousToolStripButton_Click);
			// 
			// LastToolStripButton
			// 
			this.LastToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.LastToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("LastToolStripButton.Image")));
			this.LastToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.LastToolStripButton.Name = "LastToolStripButton";
			this.LastToolStripButton.Size = new System.Drawing.Size(35, 36);
			this.LastToolStripButton.Text = "Ultimo";
			this.LastToolStripButton.Click += new System.EventHandler(this.LastToolStripButton_Click);
			// 
			// NavigateToolStripSeparator
			// 
			this.NavigateToolStripSeparator.Name = "NavigateToolStripSeparator";
			this.NavigateToolStripSeparator.Size = new System.Drawing.Size(35, 6);
			this.NavigateToolStripSeparator.Visible = false;
			// 
			// ShowHelpToolStripButton
			// 
			this.ShowHelpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ShowHelpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowHelpToolStripButton.Image")));
			this.ShowHelpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ShowHelpToolStripButton.Name = "ShowHelpToolStripButton";
			this.ShowHelpToolStripButton.Size = new System.Drawing.Size(35, 36);
			this.ShowHelpToolStripButton.ToolTipText = "Visualizza Help";
			this.ShowHelpToolStripButton.Click += new System.EventHandler(this.ShowHelpToolStripButton_Click);
			// 
			// PrintToolStripButton
			// 
			this.PrintToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.PrintToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("PrintToolStripButton.Image")));
			this.PrintToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.PrintToolStripButton.Name = "PrintToolStripButton";
			this.PrintToolStripButton.Size = new System.Drawing.Size(35, 36);
			this.PrintToolStripButton.Text = "Stampa";
			this.PrintToolStripButton.Visible = false;
			this.PrintToolStripButton.Click += new System.EventHandler(this.PrintToolStripButton_Click);
			// 
			// ExtendedToolStripButton
			// 
			this.ExtendedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ExtendedToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ExtendedToolStripButton.Image")));
			this.ExtendedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExtendedToolStripButton.Name = "ExtendedToolStripButton";
			this.ExtendedToolStripButton.Size = new System.Drawing.Size(35, 36);
			this.ExtendedToolStripButton.Text = "Attiva/Disattiva Proprietà estese";
			this.ExtendedToolStripButton.ToolTipText = "Attiva/Disattiva Proprietà estese";
			this.ExtendedToolStripButton.Click += new System.EventHandler(this.ExtendedToolStripButton_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
			this.btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(35, 36);
			this.btnCopy.Text = "Copia dati scheda";
			this.btnCopy.ToolTipText = "Copia dati scheda";
			this.btnCopy.Visible = false;
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// btnPaste
			// 
			this.btnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.Image")));
			this.btnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnPaste.Name = "btnPaste";
			this.btnPaste.Size = new System.Drawing.Size(36, 36);
			this.btnPaste.Text = "Incolla dati scheda";
			this.btnPaste.ToolTipText = "Incolla dati scheda";
			this.btnPaste.Visible = false;
			this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
			// 
			// SetDefaultToolStripButton
			// 
			this.SetDefaultToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SetDefaultToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("SetDefaultToolStripButton.Image")));
			this.SetDefaultToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.SetDefaultToolStripButton.Name = "SetDefaultToolStripButton";
			this.SetDefaultToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.SetDefaultToolStripButton.Text = "SetDefault";
			this.SetDefaultToolStripButton.Visible = false;
			this.SetDefaultToolStripButton.Click += new System.EventHandler(this.SetDefaultToolStripButton_Click);
			// 
			// ParametersToolStripButton
			// 
			this.ParametersToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ParametersToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ParametersToolStripButton.Image")));
			this.ParametersToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ParametersToolStripButton.Name = "ParametersToolStripButton";
			this.ParametersToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.ParametersToolStripButton.Text = "toolStripButton1";
			this.ParametersToolStripButton.ToolTipText = "Modifica parametri";
			this.ParametersToolStripButton.Visible = false;
			// 
			// btnTest
			// 
			this.btnTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnTest.Image = ((System.Drawing.Image)(resources.GetObject("btnTest.Image")));
			this.btnTest.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(36, 36);
			this.btnTest.ToolTipText = "Testa la classe";
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// DrawToolStripButton
			// 
			this.DrawToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.DrawToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("DrawToolStripButton.Image")));
			this.DrawToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DrawToolStripButton.Name = "DrawToolStripButton";
			this.DrawToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.DrawToolStripButton.ToolTipText = "Disegna";
			this.DrawToolStripButton.Visible = false;
			// 
			// CalculateToolStripButton
			// 
			this.CalculateToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.CalculateToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CalculateToolStripButton.Image")));
			this.CalculateToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.CalculateToolStripButton.Name = "CalculateToolStripButton";
			this.CalculateToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.CalculateToolStripButton.ToolTipText = "Calcola";
			this.CalculateToolStripButton.Visible = false;
			this.CalculateToolStripButton.Click += new System.EventHandler(this.CalculateToolStripButton_Click);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(36, 36);
			this.toolStripButton1.Text = "Copia dati scheda";
			this.toolStripButton1.ToolTipText = "Copia dati scheda";
			this.toolStripButton1.Visible = false;
			// 
			// ModifyContextMenuStrip
			// 
			this.ModifyContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.ModifyContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ApplicaToolStripMenuItem,
			this.toolStripMenuItem2,
			this.jsonToolStripMenuItem});
			this.ModifyContextMenuStrip.Name = "NewObjectContextMenuStrip";
			this.ModifyContextMenuStrip.Size = new System.Drawing.Size(116, 70);
			// 
			// ApplicaToolStripMenuItem
			// 
			this.ApplicaToolStripMenuItem.Name = "ApplicaToolStripMenuItem";
			this.ApplicaToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
			this.ApplicaToolStripMenuItem.Text = "Applica";
			this.ApplicaToolStripMenuItem.Click += new System.EventHandler(this.ApplicaToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(115, 22);
			this.toolStripMenuItem2.Text = "Annulla";
			// 
			// jsonToolStripMenuItem
			// 
			this.jsonToolStripMenuItem.Name = "jsonToolStripMenuItem";
			this.jsonToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
			this.jsonToolStripMenuItem.Text = "Json";
			this.jsonToolStripMenuItem.Visible = false;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.UdM,
			this.VarName,
			this.Range});
			this.statusStrip1.Location = new System.Drawing.Point(0, 25);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.statusStrip1.ShowItemToolTips = true;
			this.statusStrip1.Size = new System.Drawing.Size(423, 22);
			this.statusStrip1.TabIndex = 4;
			// 
			// UdM
			// 
			this.UdM.BorderStyle = System.Windows.Forms.Border3DStyle.Raised;
			this.UdM.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.UdM.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.UdM.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.UdM.Name = "UdM";
			this.UdM.Size = new System.Drawing.Size(0, 17);
			this.UdM.ToolTipText = "Unità di misura";
			// 
			// VarName
			// 
			this.VarName.BorderStyle = System.Windows.Forms.Border3DStyle.Raised;
			this.VarName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.VarName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.VarName.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.VarName.Name = "VarName";
			this.VarName.Size = new System.Drawing.Size(0, 17);
			this.VarName.ToolTipText = "Nome della variabile";
			// 
			// Range
			// 
			this.Range.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.Range.Name = "Range";
			this.Range.Size = new System.Drawing.Size(0, 17);
			this.Range.ToolTipText = "Intervallo valori";
			// 
			// toolStripContainer
			// 
			this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.ActionToolStrip);
			this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip1);
			this.toolStripContainer.ContentPanel.Controls.Add(this.pictureBox1);
			this.toolStripContainer.ContentPanel.Controls.Add(this.PropertyGrid);
			this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(386, 457);
			this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer.LeftToolStripPanel.Controls.Add(this.MainToolStrip);
			this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer.Name = "toolStripContainer";
			this.toolStripContainer.Size = new System.Drawing.Size(423, 529);
			this.toolStripContainer.TabIndex = 5;
			this.toolStripContainer.Text = "toolStripContainer1";
			// 
			// ActionToolStrip
			// 
			this.ActionToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.ActionToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.ActionToolStrip.Location = new System.Drawing.Point(3, 0);
			this.ActionToolStrip.Name = "ActionToolStrip";
			this.ActionToolStrip.Size = new System.Drawing.Size(111, 25);
			this.ActionToolStrip.TabIndex = 4;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new System.Drawing.Point(286, 406);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(88, 53);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Visible = false;
			// 
			// frmDataEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(423, 529);
			this.ContextMenuStrip = this.NavigateContextMenuStrip;
			this.Controls.Add(this.toolStripContainer);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDataEditor";
			this.ShowIcon = false;
			this.Text = "edsDataEditor";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmDataEditor_HelpButtonClicked);
			this.Activated += new System.EventHandler(this.frmDataEditor_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDataEditor_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDataEditor_FormClosed);
			this.Load += new System.EventHandler(this.frmDataEditor_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmDataEditor_HelpRequested);
			this.Enter += new System.EventHandler(this.frmDataEditor_Enter);
			this.Leave += new System.EventHandler(this.frmDataEditor_Leave);
			this.Move += new System.EventHandler(this.frmDataEditor_Move);
			this.Resize += new System.EventHandler(this.frmDataEditor_Resize);
			this.NavigateContextMenuStrip.ResumeLayout(false);
			this.NewObjectContextMenuStrip.ResumeLayout(false);
			this.MainToolStrip.ResumeLayout(false);
			this.MainToolStrip.PerformLayout();
			this.ModifyContextMenuStrip.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer.ContentPanel.ResumeLayout(false);
			this.toolStripContainer.LeftToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.LeftToolStripPanel.PerformLayout();
			this.toolStripContainer.ResumeLayout(false);
			this.toolStripContainer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
