using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace lorveTro
{
    /// <summary>
    /// Finestra della vista CAD: ospita il controllo di disegno e la vista edsCADView che vi disegna l'oggetto
    /// </summary>
    public class frmCAD : Form
    {
        //
        // Variabili di stato
        //
        public static bool bMenu = true;

        public Form mainForm = null;
        public edsCADView edsCAD;

        private vdControls.vdFramedControl vdFramedControl1;

        public frmCAD()
        {
            InitializeComponent();
        }

        void frmCAD_Load(object sender, EventArgs e)
        {
            edsCAD.setDraw(vdFramedControl1.BaseControl, null, this);
            edsCAD.component.addRefView(edsCAD);
            // le opzioni della vista (csiCadInfo) sono per tipo di oggetto: la prima vista del tipo le crea
            csiCadInfo info = (csiCadInfo)edsCAD.component.getObject(301, "objType", edsCAD.ot_type.ToString());
            if (info == null)
            {
                info = new csiCadInfo(edsCAD.component);
                info.createDataRow();
                info.setDefault();
                info.objType = edsCAD.ot_type;
                edsCAD.component.addNewObject(info);
            }
            edsCAD.getData(info);
            // la vista carica il disegno dell'oggetto (ot_type, objID) e lo rigenera dal modello
            edsCAD.bCmdRegen = true;
            edsCAD.bCmdZoomExtend = true;
            edsCAD.regen();
            Text = edsCAD.getTitle();
            makeToolBarChildreen();
        }

        void frmCAD_Activated(object sender, EventArgs e)
        {
            //Carica i comandi del prodotto dipendenti dalla vista
            makeToolBarChildreen();
        }

        /// <summary>
        /// menu Crea: una voce per ogni figlio che l'oggetto disegnato può creare nel modo di disegno corrente
        /// (come makeToolBarChildreen della mappa), con i tag che onCreate della vista e il gestore dei comandi leggono
        /// </summary>
        private void makeToolBarChildreen()
        {
            csiDrawMode dm = edsCAD.getCsiDrawMode();
            if (dm == null) return;

            csiObject obj = edsCAD.csiObjDraw;
            if (obj == null) return;

            csiTaskManager.menu.mnuCadCreate.items.Clear();
            foreach (string child in edsCAD.getObjectChildreen(obj))
            {
                // name;ot_type;listName;icon[;newCommand], come li fa getObjectChildreen
                string[] t = child.Split(';');
                if (t.Length < 4) continue;

                int ot_type = Convert.ToInt16(t[1]);
                csiObjectAccess acc = edsCAD.component.getAccessChildObject(edsCAD.ot_type, ot_type);
                if (!Object.Equals(acc, null) && !acc.bDrawNew) continue;
                csiObject clobj = edsCAD.component.getObject(ot_type);
                if (clobj == null) continue;
                if (obj.isEnabledChild(clobj.objectName(), dm) == false) continue;

                Bitmap icon0 = csiComponent.getImage("_" + t[3]);
                Bitmap icon1 = csiComponent.getImage("_" + t[3] + "l");
                if (icon1 == null) icon1 = icon0;
                csiMenu mgChild = new csiMenu(clobj.objectName(), "CadCreate", icon0, icon1);

                // "cmd;ot_type;0;titolo", che onCreate passa a executeCommand
                string newObject = clobj.getNewObjectName();
                if (clobj.isEnabledCommand(newObject, dm))
                    mgChild.items.Add(new csiMenu(newObject, "CadCreate." + csiActionCommand.cmd_INSERT_NEWOBJECT + ";" + t[1] + ";0;" + newObject, icon0, icon1));
                if (clobj.isEnabledCommand("Visualizza lista", dm))
                    mgChild.items.Add(new csiMenu("Visualizza lista", "CadViewList." + t[1] + "." + t[2], csiComponent.getImage("list16"), csiComponent.getImage("list32")));
                if (clobj.isEnabledCommand("Cambia valori di default", dm))
                    mgChild.items.Add(new csiMenu("Cambia valori di default", "CadChangeDefault." + t[1], csiComponent.getImage("_14"), csiComponent.getImage("_14l")));

                csiTaskManager.menu.mnuCadCreate.items.Add(mgChild);
            }

            (csiTaskManager.mainForm as ICsiMenu).updateMenu("cad.create", edsCAD.component, edsCAD);
        }

        void frmCAD_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (edsCAD.component != null)
                edsCAD.component.delRefView(edsCAD);
        }

        /// <summary>
        /// menu Selezione: i comandi dell'oggetto selezionato (getObjectCommands, con più oggetti quelli della
        /// selezione multipla) con i tag "CadSelectionAction.<titolo>" che onChildAction della vista esegue, ed
        /// Elimina (Cad.Erase), come il menu di selezione della mappa; vuoto senza selezione
        /// </summary>
        private void makeSelectionCommands()
        {
            csiTaskManager.menu.mnuCadSelection.items.Clear();
            string[] sel = edsCAD.getSelectionList(true);
            csiObject obj = sel.Length > 0 ? edsCAD.getTypeSelObject() : null;
            if (obj != null)
            {
                Dictionary<string, csiActionCommand> commands = obj.getCommands();
                List<csiMenu> groups = new List<csiMenu>();
                foreach (string cmd in edsCAD.getObjectCommands(obj, sel.Length > 1))
                {
                    // i comandi di un gruppo vengono come "gruppo.titolo"
                    string title = commands.ContainsKey(cmd) ? cmd : cmd.Substring(cmd.IndexOf('.') + 1);
                    csiActionCommand ac = commands[title];
                    if (!ac.bCADView) continue;
                    Bitmap icon0 = csiComponent.getImage("_" + ac.icon);
                    Bitmap icon1 = csiComponent.getImage("_" + ac.icon + "l");
                    if (icon1 == null) icon1 = icon0;
                    csiMenu item = new csiMenu(title, "CadSelectionAction." + title, icon0, icon1);
                    if (ac.menu_group.Equals(""))
                    {
                        csiTaskManager.menu.mnuCadSelection.items.Add(item);
                        continue;
                    }
                    csiMenu mg = groups.Find(g => g.text == ac.menu_group);
                    if (mg == null)
                    {
                        mg = new csiMenu(ac.menu_group, ac.menu_group, icon0, icon1);
                        groups.Add(mg);
                    }
                    mg.items.Add(item);
                }
                foreach (csiMenu g in groups) csiTaskManager.menu.mnuCadSelection.items.Add(g);
                csiTaskManager.menu.mnuCadSelection.items.Add(new csiMenu("Elimina", "Cad.Erase", csiComponent.getImage("_13"), csiComponent.getImage("_13l")));
            }
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("cad.selection", obj != null ? (object)obj : edsCAD.component, edsCAD);
        }

        void BaseControl_MouseDown(object sender, MouseEventArgs e)
        {
            // i clic che un comando attende (scelta di punti) sono suoi
            if (edsCAD.isOpenLoops()) return;
            VectorDraw.Geometry.gPoint p = vdFramedControl1.BaseControl.ActiveDocument.CCS_CursorPos();
            edsCAD.OnMouseDown((short)(e.Button == MouseButtons.Left ? 1 : e.Button == MouseButtons.Right ? 2 : 0), p.x, p.y);
            makeSelectionCommands();
        }

        void BaseControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            edsCAD.OnKeyPress((short)e.KeyChar);
            // Esc svuota la selezione
            if (e.KeyChar == 27) makeSelectionCommands();
        }

        public vdControls.vdFramedControl getCsiDraw()
        {
            return vdFramedControl1;
        }

        public void toogleCommandLine()
        {
            vdFramedControl1.CommandLine.Visible = !vdFramedControl1.CommandLine.Visible;
        }

        /// <summary>
        /// archivio delle tipologie del modello
        /// </summary>
        public void changeTipologie()
        {
            csiActionCommand.ShowListEditor(edsCAD.component, edsCAD, 208, "Tipologie", false);
        }

        private void InitializeComponent()
        {
            this.vdFramedControl1 = new vdControls.vdFramedControl();
            this.SuspendLayout();
            // 
            // vdFramedControl1
            // 
            this.vdFramedControl1.DisplayPolarCoord = false;
            this.vdFramedControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vdFramedControl1.HistoryLines = ((uint)(3u));
            this.vdFramedControl1.LoadCommandstxt = false;
            this.vdFramedControl1.LoadMenutxt = false;
            this.vdFramedControl1.Name = "vdFramedControl1";
            this.vdFramedControl1.PropertyGridWidth = ((uint)(0u));
            this.vdFramedControl1.TabIndex = 0;
            this.vdFramedControl1.BaseControl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BaseControl_KeyPress);
            this.vdFramedControl1.BaseControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BaseControl_MouseDown);
            // 
            // frmCAD
            // 
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.vdFramedControl1);
            this.Name = "frmCAD";
            this.Text = "CAD";
            this.Load += new System.EventHandler(this.frmCAD_Load);
            this.Activated += new System.EventHandler(this.frmCAD_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmCAD_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
