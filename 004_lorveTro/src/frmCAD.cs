using System;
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
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmCAD_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
