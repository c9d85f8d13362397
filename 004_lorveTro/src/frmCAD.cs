using System;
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

        void BaseControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            edsCAD.OnKeyPress((short)e.KeyChar);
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
