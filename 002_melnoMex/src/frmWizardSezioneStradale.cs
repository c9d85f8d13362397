/*
 * Modal dialog that fills an already-created road cross-section object (csiObj) with layered
 * elements built from per-side widths and layer heights. On load it fills the platform list and
 * runs updateDefault, which picks preset widths and a generated name from the prefix of the
 * selected platform text; any wired width edit refreshes the total-width label through updateL. OK
 * casts csiObj to csiSezioneStradale and adds the median and right-side elements from x = 0 toward
 * positive x, then the left-side elements from x = 0 toward negative x, each side closed by a
 * zero-size slope element, and finally stores the object's width. Cancel removes csiObj from its
 * component instead. csiObj must be assigned before the form loads, since Load reads from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public class frmWizardSezioneStradale : Form
    {
        /// <summary>
        /// Object being built; set by the caller before showing the form. OK requires it to be a
        /// csiSezioneStradale, otherwise the cast throws.
        /// </summary>
        public selbeZa.csiObject csiObj;

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBoxSx;
        private System.Windows.Forms.GroupBox groupBoxDx;
        private System.Windows.Forms.NumericUpDown numMarciapiedeSx;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numBanchinaISx;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numMarciapiedeDx;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numBanchinaIDx;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numCorsia2Sx;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numCorsia1Sx;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numBanchinaESx;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numCorsia2Dx;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numCorsia1Dx;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numBanchinaEDx;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numSpartitraffico;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtNome;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cmbPiattaforma;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cmbPosizione;
        private System.Windows.Forms.Label lblLarghezzaTotale;
        private System.Windows.Forms.NumericUpDown numHCSx;
        private System.Windows.Forms.NumericUpDown numHBiSx;
        private System.Windows.Forms.NumericUpDown numHMSx;
        private System.Windows.Forms.NumericUpDown numHBeSx;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown numHMDx;
        private System.Windows.Forms.NumericUpDown numHBeDx;
        private System.Windows.Forms.NumericUpDown numHCDx;
        private System.Windows.Forms.NumericUpDown numHBiDx;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown numHSpart;
        private System.Windows.Forms.NumericUpDown numCorsia3Sx;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.NumericUpDown numCorsia3Dx;
        private System.Windows.Forms.Label label21;

        bool bInsert = false;

        private System.ComponentModel.IContainer components = null;

        public frmWizardSezioneStradale()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Discards the object the wizard was filling by removing it from its component by type and
        /// ID, so backing out leaves nothing behind; the null check still lets the form close when
        /// no object was assigned.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (csiObj != null)
                csiObj.component.removeObject(csiObj.csiType(), csiObj.ID);
            Close();
        }

        /// <summary>
        /// Runs before the dialog closes with DialogResult.OK, which is set on btnOK. Each element
        /// is added only when its width is above zero; the controls' minimum is 0, so a zero width
        /// simply omits that element without shifting later ones. Every element gets y equal to
        /// minus its layer height.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            selbeZa.csiSezioneStradale ss = (selbeZa.csiSezioneStradale)(this.csiObj);

            ss.Nome = txtNome.Text;
            
            double spessore, hstrato;

            // xP is the running horizontal offset; yP keeps the y of the last element added, which
            // the closing slope reuses.
            double xP = 0, yP = 0;

            // The median goes first at x = 0, so the whole right carriageway sits to its right;
            // the left side later restarts at 0 without it.
            spessore = (double)numSpartitraffico.Value;
            if (spessore > 0 )
            {
                hstrato = (double)this.numHSpart.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(),"spartitraffico" , xP, yP, spessore, hstrato, 0);
                xP += spessore;
            }

            spessore = (double)numBanchinaIDx.Value;
            if (spessore > 0)
            {
                hstrato = (double)this.numHBiDx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "banchina", xP, yP, spessore, hstrato, 0);
                xP += spessore;
            }

            // The three right lanes all take their height from numHCDx, the single lane-height
            // control on this side.
            spessore = (double)numCorsia1Dx.Value;
            if (spessore > 0)
            {
                hstrato = (double)this.numHCDx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "corsia", xP, yP, spessore, hstrato, 0);
                xP += spessore;
            }

            spessore = (double)numCorsia2Dx.Value;
            if (spessore > 0)
            {
                hstrato = (double)this.numHCDx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "corsia", xP, yP, spessore, hstrato, 0);
                xP += spessore;
            }

            spessore = (double)numCorsia3Dx.Value;
            if (spessore > 0)
            {
                hstrato = (double)this.numHCDx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "corsia", xP, yP, spessore, hstrato, 0);
                xP += spessore;
            }

            spessore = (double)numBanchinaEDx.Value;
            if (spessore > 0)
            {
                hstrato = (double)this.numHBeDx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "banchina", xP, yP, spessore, hstrato, 0);
                xP += spessore;
            }

            spessore = (double)numMarciapiedeDx.Value;
            if (spessore > 0)
            {
                hstrato = (double)this.numHMDx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "marciapiede", xP, yP, spessore, hstrato, 0);
                xP += spessore;
            }

            // Zero-width, zero-height slope with 45 as its last argument, at the outer edge and at
            // the y of the last element added (0 if every right width was 0). With A1 defaults,
            // 2.6 + 0.7 + 3.75 + 3.75 + 3 puts it at x = 13.8, y = -0.1.
            csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "scarpata", xP, yP, 0, 0, 45);

            // Reset so the left side starts again at the axis, independently of the right.
            xP = 0;
            yP = 0;

            spessore = (double)numBanchinaISx.Value;
            if (spessore > 0)
            {
                // On this side the offset is decreased before adding, so the x passed is the
                // element's leftmost edge: with A1 defaults the inner shoulder gets x = -0.7 and
                // the first lane x = -4.45.
                xP += -spessore;
                hstrato = (double)this.numHBiSx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "banchina", xP, yP, spessore, hstrato, 0);
            }

            spessore = (double)numCorsia1Sx.Value;
            if (spessore > 0)
            {
                xP += -spessore;
                // The three left lanes share numHCSx for their height, mirroring the right side.
                hstrato = (double)this.numHCSx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "corsia", xP, yP, spessore, hstrato, 0);
            }

            spessore = (double)numCorsia2Sx.Value;
            if (spessore > 0)
            {
                xP += -spessore;
                hstrato = (double)this.numHCSx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "corsia", xP, yP, spessore, hstrato, 0);
            }

            spessore = (double)numCorsia3Sx.Value;
            if (spessore > 0)
            {
                xP += -spessore;
                hstrato = (double)this.numHCSx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "corsia", xP, yP, spessore, hstrato, 0);
            }

            spessore = (double)numBanchinaESx.Value;
            if (spessore > 0)
            {
                xP += -spessore;
                hstrato = (double)this.numHBeSx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "banchina", xP, yP, spessore, hstrato, 0);
            }

            spessore = (double)numMarciapiedeSx.Value;
            if (spessore > 0)
            {
                xP += -spessore;
                hstrato = (double)this.numHMSx.Value;
                yP = -hstrato;
                csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "marciapiede", xP, yP, spessore, hstrato, 0);
            }

            // Left slope at the leftmost offset; with A1 defaults that is x = -11.2, y = -0.1.
            csiElementoSezioneStradale.add(csiObj.component, ss.getLink(), "scarpata", xP, yP, 0, 0, 45);

            // The stored width comes from the object's own getLarghezza over the elements just
            // added, not from getLarghezzaTotale.
            ss.setVar("Larghezza", ss.getLarghezza());

            this.bInsert = true;
        }

        /// <summary>
        /// Setting SelectedIndex on either combo raises SelectedIndexChanged, which already runs
        /// updateDefault, so updateDefault can run three times here. txtNome is loaded from the
        /// object's Nome before the last run, which replaces it with a generated name unless the
        /// platform is D1, E1 or unmatched. The 0.2 heights set below are overwritten by
        /// updateDefault, except numHSpart, which keeps 0.2.
        /// </summary>
        private void frmWizardSezioneStradale_Load(object sender, EventArgs e)
        {
            this.cmbPiattaforma.Items.Clear();
            // The SelectedIndex = 0 on the next line requires this list to be non-empty.
            this.cmbPiattaforma.Items.AddRange(selbeZa.Strade._ListofPiattaformaStrada);
            this.cmbPiattaforma.SelectedIndex = 0;

            this.cmbPosizione.SelectedIndex = 0;

            this.numHBiSx.Value = (decimal)0.2;
            this.numHBiDx.Value = (decimal)0.2;
            this.numHBeSx.Value = (decimal)0.2;
            this.numHBeDx.Value = (decimal)0.2;

            this.numHCSx.Value = (decimal)0.2;
            this.numHCDx.Value = (decimal)0.2;

            this.numHMSx.Value = (decimal)0.2;
            this.numHMDx.Value = (decimal)0.2;

            this.numHSpart.Value = (decimal)0.2;

            this.txtNome.Text = csiObj.getVarS("Nome");

            updateDefault();
        }

        private void cmbPosizione_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.updateDefault();
        }

        /// <summary>
        /// Sums all thirteen width controls, median included; heights do not count. A1 defaults
        /// give 0.7 + 3.75 + 3.75 + 3 on each side plus 2.6, for a total of 25.
        /// </summary>
        private double getLarghezzaTotale()
        {
            double L = 0;

            L+= (double)numBanchinaISx.Value;
            L+= (double)numCorsia1Sx.Value;
            L+= (double)numCorsia2Sx.Value;
            L+= (double)numCorsia3Sx.Value;
            L+= (double)numBanchinaESx.Value;
            L+= (double)numMarciapiedeSx.Value;

            L+= (double)numSpartitraffico.Value;

            L+= (double)numBanchinaIDx.Value;
            L+= (double)numCorsia1Dx.Value;
            L+= (double)numCorsia2Dx.Value;
            L+= (double)numCorsia3Dx.Value;
            L+= (double)numBanchinaEDx.Value;
            L+= (double)numMarciapiedeDx.Value;
            
            return L;
        }

        /// <summary>
        /// Definisce le dimensioni di default della sezione stradale in base alla piattaforma scelta
        /// </summary>
        private void updateDefault()
        {
            // Starts from the current text so that branches which generate no name keep what the
            // user typed.
            string nome = txtNome.Text;
            double BI = 0;
            double B1 = 0;
            double B2 = 0;
            double B3 = 0;
            double BE = 0;
            double MA = 0;
            double BI2 = 0;
            double B12 = 0;
            double B22 = 0;
            double B32 = 0;
            double BE2 = 0;
            double MA2 = 0;
            double SPART = 0;

            // The preset is chosen by the leading characters of the platform text; each matched
            // branch asks the component's getNextName for a name with that prefix. Values not set
            // stay 0, so C and F platforms get one lane per side and no median, while D1, E1 and
            // any other text leave every width at 0.
            if (cmbPiattaforma.Text.StartsWith("A1"))
            {
                nome = csiObj.component.getNextName(csiObj.csiType(), "A1_");
                BE = 3;
                B1 = 3.75;
                B2 = 3.75;
                BI = 0.7;
                SPART = 2.6;
                BI2 = 0.7;
                B12 = 3.75;
                B22 = 3.75;
                BE2 = 3;
            }
            else if (cmbPiattaforma.Text.StartsWith("A2"))
            {
                nome = csiObj.component.getNextName(csiObj.csiType(), "A2_");
                BE = 3;
                B1 = 3.75;
                B2 = 3.75;
                B3 = 3.75;
                BI = 0.7;
                SPART = 2.6;
                BI2 = 0.7;
                B12 = 3.75;
                B22 = 3.75;
                B32 = 3.75;
                BE2 = 3;
            }
            else if (cmbPiattaforma.Text.StartsWith("B1"))
            {
                nome = csiObj.component.getNextName(csiObj.csiType(), "B1_");
                BE = 1.75;
                B1 = 3.75;
                B2 = 3.75;
                BI = 0.5;
                SPART = 2.5;
                BI2 = 0.5;
                B12 = 3.75;
                B22 = 3.75;
                BE2 = 1.75;
            }
            else if (cmbPiattaforma.Text.StartsWith("C1"))
            {
                nome = csiObj.component.getNextName(csiObj.csiType(), "C1_");
                BE = 1.5;
                B1 = 3.75;
                B12 = 3.75;
                BE2 = 1.5;

            }
            else if (cmbPiattaforma.Text.StartsWith("C2"))
            {
                nome = csiObj.component.getNextName(csiObj.csiType(), "C2_");
                BE = 1.25;
                B1 = 3.50;
                B12 = 3.50;
                BE2 = 1.25;
            }
            else if(cmbPiattaforma.Text.StartsWith("D1") || cmbPiattaforma.Text.StartsWith("E1"))
            { 
            }
            else if (cmbPiattaforma.Text.StartsWith("F1"))
            {
                nome = csiObj.component.getNextName(csiObj.csiType(), "F1_");
                BE = 1;
                B1 = 3.50;
                B12 = 3.50;
                BE2 = 1;
            }
            else if (cmbPiattaforma.Text.StartsWith("F2"))
            {
                nome = csiObj.component.getNextName(csiObj.csiType(), "F2_");
                BE = 1;
                B1 = 3.25;
                B12 = 3.25;
                BE2 = 1;
            }

            txtNome.Text = nome;

            // Left controls take the first set of values and right controls the set whose names
            // end in 2; sidewalk widths are 0 in every branch.
            numBanchinaISx.Value = (decimal)BI;
            numCorsia1Sx.Value = (decimal)B1;
            numCorsia2Sx.Value = (decimal)B2;
            numCorsia3Sx.Value = (decimal)B3;
            numBanchinaESx.Value = (decimal)BE;
            numMarciapiedeSx.Value = (decimal)MA2;

            numBanchinaIDx.Value = (decimal)BI2;
            numCorsia1Dx.Value = (decimal)B12;
            numCorsia2Dx.Value = (decimal)B22;
            numCorsia3Dx.Value = (decimal)B32;
            numBanchinaEDx.Value = (decimal)BE2;
            numMarciapiedeDx.Value = (decimal)MA;

            numSpartitraffico.Value = (decimal)SPART;

            // Heights are reset on every call, so a platform or position change also discards
            // edited heights; numHSpart is not touched here.
            numHBiSx.Value = (decimal)0.1;
            numHBiDx.Value = (decimal)0.1;
            numHBeSx.Value = (decimal)0.1;
            numHBeDx.Value = (decimal)0.1;

            numHCSx.Value = (decimal)0.4;
            numHCDx.Value = (decimal)0.4;

            numHMSx.Value = (decimal)0.1;
            numHMDx.Value = (decimal)0.1;

            // Refreshes the label once all widths are in place.
            this.updateL();
        }

        private void updateL()
        {
            // "#.##" drops trailing zeros, so 25.00 shows as 25 and 13.80 as 13.8; a total of 0
            // produces no digits at all.
            this.lblLarghezzaTotale.Text = "Larghezza totale: " + this.getLarghezzaTotale().ToString("#.##") + " metri";
        }

        /// <summary>
        /// Each width handler below only refreshes the total-width label.
        /// </summary>
        private void numBanchinaISx_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        private void numBanchinaIDx_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        private void numCorsia1Sx_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        private void numCorsia1Dx_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        private void numCorsia2Sx_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        private void numCorsia2Dx_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        private void numBanchinaESx_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        private void numBanchinaEDx_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        private void numMarciapiedeSx_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        private void numMarciapiedeDx_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        private void numSpartitraffico_ValueChanged(object sender, EventArgs e)
        {
            this.updateL();
        }

        /// <summary>
        /// Reapplies the presets of the new platform, overwriting any widths, heights and name
        /// already edited.
        /// </summary>
        private void cmbPiattaforma_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.updateDefault();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Width controls accept 0 to 1,000,000 with two decimals; height controls accept 0 to 10
        /// with two decimals and a step of 0.1 (decimal bits with scale 1). Only btnOK carries
        /// DialogResult.OK, so closing through it returns OK after btnOK_Click has run.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBoxSx = new System.Windows.Forms.GroupBox();
            this.numCorsia3Sx = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.numHMSx = new System.Windows.Forms.NumericUpDown();
            this.numHBeSx = new System.Windows.Forms.NumericUpDown();
            this.numHCSx = new System.Windows.Forms.NumericUpDown();
            this.numHBiSx = new System.Windows.Forms.NumericUpDown();
            this.numCorsia2Sx = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.numCorsia1Sx = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.numBanchinaESx = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numMarciapiedeSx = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numBanchinaISx = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBoxDx = new System.Windows.Forms.GroupBox();
            this.numCorsia3Dx = new System.Windows.Forms.NumericUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.numHMDx = new System.Windows.Forms.NumericUpDown();
            this.numCorsia2Dx = new System.Windows.Forms.NumericUpDown();
            this.numHBeDx = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numHCDx = new System.Windows.Forms.NumericUpDown();
            this.numCorsia1Dx = new System.Windows.Forms.NumericUpDown();
            this.numHBiDx = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numBanchinaEDx = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.numMarciapiedeDx = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numBanchinaIDx = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numSpartitraffico = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtNome = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbPiattaforma = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cmbPosizione = new System.Windows.Forms.ComboBox();
            this.lblLarghezzaTotale = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.numHSpart = new System.Windows.Forms.NumericUpDown();
            this.groupBoxSx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia3Sx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHMSx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHBeSx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHCSx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHBiSx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia2Sx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia1Sx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBanchinaESx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMarciapiedeSx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBanchinaISx)).BeginInit();
            this.groupBoxDx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia3Dx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHMDx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia2Dx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHBeDx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHCDx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia1Dx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHBiDx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBanchinaEDx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMarciapiedeDx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBanchinaIDx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpartitraffico)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHSpart)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(304, 350);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Annulla";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(211, 350);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBoxSx
            // 
            this.groupBoxSx.Controls.Add(this.numCorsia3Sx);
            this.groupBoxSx.Controls.Add(this.label20);
            this.groupBoxSx.Controls.Add(this.label17);
            this.groupBoxSx.Controls.Add(this.numHMSx);
            this.groupBoxSx.Controls.Add(this.numHBeSx);
            this.groupBoxSx.Controls.Add(this.numHCSx);
            this.groupBoxSx.Controls.Add(this.numHBiSx);
            this.groupBoxSx.Controls.Add(this.numCorsia2Sx);
            this.groupBoxSx.Controls.Add(this.label9);
            this.groupBoxSx.Controls.Add(this.numCorsia1Sx);
            this.groupBoxSx.Controls.Add(this.label7);
            this.groupBoxSx.Controls.Add(this.numBanchinaESx);
            this.groupBoxSx.Controls.Add(this.label4);
            this.groupBoxSx.Controls.Add(this.numMarciapiedeSx);
            this.groupBoxSx.Controls.Add(this.label2);
            this.groupBoxSx.Controls.Add(this.numBanchinaISx);
            this.groupBoxSx.Controls.Add(this.label5);
            this.groupBoxSx.Location = new System.Drawing.Point(12, 93);
            this.groupBoxSx.Name = "groupBoxSx";
            this.groupBoxSx.Size = new System.Drawing.Size(275, 190);
            this.groupBoxSx.TabIndex = 15;
            this.groupBoxSx.TabStop = false;
            this.groupBoxSx.Text = "Lato sinistro";
            // 
            // numCorsia3Sx
            // 
            this.numCorsia3Sx.DecimalPlaces = 2;
            this.numCorsia3Sx.Location = new System.Drawing.Point(133, 112);
            this.numCorsia3Sx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numCorsia3Sx.Name = "numCorsia3Sx";
            this.numCorsia3Sx.Size = new System.Drawing.Size(84, 20);
            this.numCorsia3Sx.TabIndex = 134;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(20, 114);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(69, 13);
            this.label20.TabIndex = 133;
            this.label20.Text = "3° Corsia [m]:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(229, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(35, 13);
            this.label17.TabIndex = 132;
            this.label17.Text = "H [m]:";
            // 
            // numHMSx
            // 
            this.numHMSx.DecimalPlaces = 2;
            this.numHMSx.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHMSx.Location = new System.Drawing.Point(223, 163);
            this.numHMSx.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numHMSx.Name = "numHMSx";
            this.numHMSx.Size = new System.Drawing.Size(46, 20);
            this.numHMSx.TabIndex = 122;
            // 
            // numHBeSx
            // 
            this.numHBeSx.DecimalPlaces = 2;
            this.numHBeSx.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHBeSx.Location = new System.Drawing.Point(223, 138);
            this.numHBeSx.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numHBeSx.Name = "numHBeSx";
            this.numHBeSx.Size = new System.Drawing.Size(46, 20);
            this.numHBeSx.TabIndex = 121;
            // 
            // numHCSx
            // 
            this.numHCSx.DecimalPlaces = 2;
            this.numHCSx.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHCSx.Location = new System.Drawing.Point(223, 86);
            this.numHCSx.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numHCSx.Name = "numHCSx";
            this.numHCSx.Size = new System.Drawing.Size(46, 20);
            this.numHCSx.TabIndex = 120;
            // 
            // numHBiSx
            // 
            this.numHBiSx.DecimalPlaces = 2;
            this.numHBiSx.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHBiSx.Location = new System.Drawing.Point(223, 34);
            this.numHBiSx.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numHBiSx.Name = "numHBiSx";
            this.numHBiSx.Size = new System.Drawing.Size(46, 20);
            this.numHBiSx.TabIndex = 119;
            // 
            // numCorsia2Sx
            // 
            this.numCorsia2Sx.DecimalPlaces = 2;
            this.numCorsia2Sx.Location = new System.Drawing.Point(133, 86);
            this.numCorsia2Sx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numCorsia2Sx.Name = "numCorsia2Sx";
            this.numCorsia2Sx.Size = new System.Drawing.Size(84, 20);
            this.numCorsia2Sx.TabIndex = 118;
            this.numCorsia2Sx.ValueChanged += new System.EventHandler(this.numCorsia2Sx_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(20, 88);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(69, 13);
            this.label9.TabIndex = 117;
            this.label9.Text = "2° Corsia [m]:";
            // 
            // numCorsia1Sx
            // 
            this.numCorsia1Sx.DecimalPlaces = 2;
            this.numCorsia1Sx.Location = new System.Drawing.Point(133, 60);
            this.numCorsia1Sx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numCorsia1Sx.Name = "numCorsia1Sx";
            this.numCorsia1Sx.Size = new System.Drawing.Size(84, 20);
            this.numCorsia1Sx.TabIndex = 116;
            this.numCorsia1Sx.ValueChanged += new System.EventHandler(this.numCorsia1Sx_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(20, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(69, 13);
            this.label7.TabIndex = 115;
            this.label7.Text = "1° Corsia [m]:";
            // 
            // numBanchinaESx
            // 
            this.numBanchinaESx.DecimalPlaces = 2;
            this.numBanchinaESx.Location = new System.Drawing.Point(133, 138);
            this.numBanchinaESx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numBanchinaESx.Name = "numBanchinaESx";
            this.numBanchinaESx.Size = new System.Drawing.Size(84, 20);
            this.numBanchinaESx.TabIndex = 114;
            this.numBanchinaESx.ValueChanged += new System.EventHandler(this.numBanchinaESx_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 140);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 13);
            this.label4.TabIndex = 113;
            this.label4.Text = "Banchina esterna [m]:";
            // 
            // numMarciapiedeSx
            // 
            this.numMarciapiedeSx.DecimalPlaces = 2;
            this.numMarciapiedeSx.Location = new System.Drawing.Point(133, 163);
            this.numMarciapiedeSx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numMarciapiedeSx.Name = "numMarciapiedeSx";
            this.numMarciapiedeSx.Size = new System.Drawing.Size(84, 20);
            this.numMarciapiedeSx.TabIndex = 112;
            this.numMarciapiedeSx.ValueChanged += new System.EventHandler(this.numMarciapiedeSx_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 166);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 111;
            this.label2.Text = "Marciapiede [m]:";
            // 
            // numBanchinaISx
            // 
            this.numBanchinaISx.DecimalPlaces = 2;
            this.numBanchinaISx.Location = new System.Drawing.Point(133, 34);
            this.numBanchinaISx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numBanchinaISx.Name = "numBanchinaISx";
            this.numBanchinaISx.Size = new System.Drawing.Size(84, 20);
            this.numBanchinaISx.TabIndex = 110;
            this.numBanchinaISx.ValueChanged += new System.EventHandler(this.numBanchinaISx_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 13);
            this.label5.TabIndex = 109;
            this.label5.Text = "Banchina interna [m]:";
            // 
            // groupBoxDx
            // 
            this.groupBoxDx.Controls.Add(this.numCorsia3Dx);
            this.groupBoxDx.Controls.Add(this.label21);
            this.groupBoxDx.Controls.Add(this.label18);
            this.groupBoxDx.Controls.Add(this.numHMDx);
            this.groupBoxDx.Controls.Add(this.numCorsia2Dx);
            this.groupBoxDx.Controls.Add(this.numHBeDx);
            this.groupBoxDx.Controls.Add(this.label10);
            this.groupBoxDx.Controls.Add(this.numHCDx);
            this.groupBoxDx.Controls.Add(this.numCorsia1Dx);
            this.groupBoxDx.Controls.Add(this.numHBiDx);
            this.groupBoxDx.Controls.Add(this.label8);
            this.groupBoxDx.Controls.Add(this.numBanchinaEDx);
            this.groupBoxDx.Controls.Add(this.label6);
            this.groupBoxDx.Controls.Add(this.numMarciapiedeDx);
            this.groupBoxDx.Controls.Add(this.label3);
            this.groupBoxDx.Controls.Add(this.numBanchinaIDx);
            this.groupBoxDx.Controls.Add(this.label1);
            this.groupBoxDx.Location = new System.Drawing.Point(305, 93);
            this.groupBoxDx.Name = "groupBoxDx";
            this.groupBoxDx.Size = new System.Drawing.Size(275, 190);
            this.groupBoxDx.TabIndex = 16;
            this.groupBoxDx.TabStop = false;
            this.groupBoxDx.Text = "Lato destro";
            // 
            // numCorsia3Dx
            // 
            this.numCorsia3Dx.DecimalPlaces = 2;
            this.numCorsia3Dx.Location = new System.Drawing.Point(134, 112);
            this.numCorsia3Dx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numCorsia3Dx.Name = "numCorsia3Dx";
            this.numCorsia3Dx.Size = new System.Drawing.Size(84, 20);
            this.numCorsia3Dx.TabIndex = 136;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(21, 114);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(69, 13);
            this.label21.TabIndex = 135;
            this.label21.Text = "3° Corsia [m]:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(225, 18);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(35, 13);
            this.label18.TabIndex = 133;
            this.label18.Text = "H [m]:";
            // 
            // numHMDx
            // 
            this.numHMDx.DecimalPlaces = 2;
            this.numHMDx.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHMDx.Location = new System.Drawing.Point(223, 163);
            this.numHMDx.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numHMDx.Name = "numHMDx";
            this.numHMDx.Size = new System.Drawing.Size(46, 20);
            this.numHMDx.TabIndex = 126;
            // 
            // numCorsia2Dx
            // 
            this.numCorsia2Dx.DecimalPlaces = 2;
            this.numCorsia2Dx.Location = new System.Drawing.Point(134, 87);
            this.numCorsia2Dx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numCorsia2Dx.Name = "numCorsia2Dx";
            this.numCorsia2Dx.Size = new System.Drawing.Size(86, 20);
            this.numCorsia2Dx.TabIndex = 120;
            this.numCorsia2Dx.ValueChanged += new System.EventHandler(this.numCorsia2Dx_ValueChanged);
            // 
            // numHBeDx
            // 
            this.numHBeDx.DecimalPlaces = 2;
            this.numHBeDx.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHBeDx.Location = new System.Drawing.Point(223, 139);
            this.numHBeDx.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numHBeDx.Name = "numHBeDx";
            this.numHBeDx.Size = new System.Drawing.Size(46, 20);
            this.numHBeDx.TabIndex = 125;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(21, 89);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(69, 13);
            this.label10.TabIndex = 119;
            this.label10.Text = "2° Corsia [m]:";
            // 
            // numHCDx
            // 
            this.numHCDx.DecimalPlaces = 2;
            this.numHCDx.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHCDx.Location = new System.Drawing.Point(223, 87);
            this.numHCDx.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numHCDx.Name = "numHCDx";
            this.numHCDx.Size = new System.Drawing.Size(46, 20);
            this.numHCDx.TabIndex = 124;
            // 
            // numCorsia1Dx
            // 
            this.numCorsia1Dx.DecimalPlaces = 2;
            this.numCorsia1Dx.Location = new System.Drawing.Point(134, 63);
            this.numCorsia1Dx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numCorsia1Dx.Name = "numCorsia1Dx";
            this.numCorsia1Dx.Size = new System.Drawing.Size(86, 20);
            this.numCorsia1Dx.TabIndex = 118;
            this.numCorsia1Dx.ValueChanged += new System.EventHandler(this.numCorsia1Dx_ValueChanged);
            // 
            // numHBiDx
            // 
            this.numHBiDx.DecimalPlaces = 2;
            this.numHBiDx.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHBiDx.Location = new System.Drawing.Point(223, 39);
            this.numHBiDx.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numHBiDx.Name = "numHBiDx";
            this.numHBiDx.Size = new System.Drawing.Size(46, 20);
            this.numHBiDx.TabIndex = 123;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(21, 67);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(69, 13);
            this.label8.TabIndex = 117;
            this.label8.Text = "1° Corsia [m]:";
            // 
            // numBanchinaEDx
            // 
            this.numBanchinaEDx.DecimalPlaces = 2;
            this.numBanchinaEDx.Location = new System.Drawing.Point(134, 138);
            this.numBanchinaEDx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numBanchinaEDx.Name = "numBanchinaEDx";
            this.numBanchinaEDx.Size = new System.Drawing.Size(86, 20);
            this.numBanchinaEDx.TabIndex = 116;
            this.numBanchinaEDx.ValueChanged += new System.EventHandler(this.numBanchinaEDx_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(21, 140);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 13);
            this.label6.TabIndex = 115;
            this.label6.Text = "Banchina esterna [m]:";
            // 
            // numMarciapiedeDx
            // 
            this.numMarciapiedeDx.DecimalPlaces = 2;
            this.numMarciapiedeDx.Location = new System.Drawing.Point(134, 162);
            this.numMarciapiedeDx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numMarciapiedeDx.Name = "numMarciapiedeDx";
            this.numMarciapiedeDx.Size = new System.Drawing.Size(86, 20);
            this.numMarciapiedeDx.TabIndex = 114;
            this.numMarciapiedeDx.ValueChanged += new System.EventHandler(this.numMarciapiedeDx_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 163);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 13);
            this.label3.TabIndex = 113;
            this.label3.Text = "Marciapiede [m]:";
            // 
            // numBanchinaIDx
            // 
            this.numBanchinaIDx.DecimalPlaces = 2;
            this.numBanchinaIDx.Location = new System.Drawing.Point(134, 39);
            this.numBanchinaIDx.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numBanchinaIDx.Name = "numBanchinaIDx";
            this.numBanchinaIDx.Size = new System.Drawing.Size(86, 20);
            this.numBanchinaIDx.TabIndex = 112;
            this.numBanchinaIDx.ValueChanged += new System.EventHandler(this.numBanchinaIDx_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 111;
            this.label1.Text = "Banchina interna [m]:";
            // 
            // numSpartitraffico
            // 
            this.numSpartitraffico.DecimalPlaces = 2;
            this.numSpartitraffico.Location = new System.Drawing.Point(131, 302);
            this.numSpartitraffico.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numSpartitraffico.Name = "numSpartitraffico";
            this.numSpartitraffico.Size = new System.Drawing.Size(107, 20);
            this.numSpartitraffico.TabIndex = 120;
            this.numSpartitraffico.ValueChanged += new System.EventHandler(this.numSpartitraffico_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(17, 304);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(86, 13);
            this.label11.TabIndex = 119;
            this.label11.Text = "Spartitraffico [m]:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(22, 9);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(38, 13);
            this.label12.TabIndex = 122;
            this.label12.Text = "Nome:";
            // 
            // txtNome
            // 
            this.txtNome.Location = new System.Drawing.Point(91, 6);
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(89, 20);
            this.txtNome.TabIndex = 121;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(22, 40);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(63, 13);
            this.label14.TabIndex = 125;
            this.label14.Text = "Piattaforma:";
            // 
            // cmbPiattaforma
            // 
            this.cmbPiattaforma.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPiattaforma.FormattingEnabled = true;
            this.cmbPiattaforma.Location = new System.Drawing.Point(91, 37);
            this.cmbPiattaforma.Name = "cmbPiattaforma";
            this.cmbPiattaforma.Size = new System.Drawing.Size(489, 21);
            this.cmbPiattaforma.TabIndex = 126;
            this.cmbPiattaforma.SelectedIndexChanged += new System.EventHandler(this.cmbPiattaforma_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(22, 67);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(55, 13);
            this.label16.TabIndex = 129;
            this.label16.Text = "Posizione:";
            // 
            // cmbPosizione
            // 
            this.cmbPosizione.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPosizione.FormattingEnabled = true;
            this.cmbPosizione.Items.AddRange(new object[] {
            "sezione in trincea",
            "sezione in rilevato",
            "sezione a mezza costa"});
            this.cmbPosizione.Location = new System.Drawing.Point(92, 64);
            this.cmbPosizione.Name = "cmbPosizione";
            this.cmbPosizione.Size = new System.Drawing.Size(184, 21);
            this.cmbPosizione.TabIndex = 130;
            this.cmbPosizione.SelectedIndexChanged += new System.EventHandler(this.cmbPosizione_SelectedIndexChanged);
            // 
            // lblLarghezzaTotale
            // 
            this.lblLarghezzaTotale.AutoSize = true;
            this.lblLarghezzaTotale.Location = new System.Drawing.Point(322, 309);
            this.lblLarghezzaTotale.Name = "lblLarghezzaTotale";
            this.lblLarghezzaTotale.Size = new System.Drawing.Size(108, 13);
            this.lblLarghezzaTotale.TabIndex = 131;
            this.lblLarghezzaTotale.Text = "Larghezza totale: ? m";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(22, 326);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(35, 13);
            this.label19.TabIndex = 133;
            this.label19.Text = "H [m]:";
            // 
            // numHSpart
            // 
            this.numHSpart.DecimalPlaces = 2;
            this.numHSpart.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHSpart.Location = new System.Drawing.Point(66, 324);
            this.numHSpart.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numHSpart.Name = "numHSpart";
            this.numHSpart.Size = new System.Drawing.Size(46, 20);
            this.numHSpart.TabIndex = 133;
            // 
            // frmWizardSezioneStradale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 385);
            this.Controls.Add(this.numHSpart);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.lblLarghezzaTotale);
            this.Controls.Add(this.cmbPosizione);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.cmbPiattaforma);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtNome);
            this.Controls.Add(this.numSpartitraffico);
            this.Controls.Add(this.groupBoxDx);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.groupBoxSx);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWizardSezioneStradale";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard Sezione Stradale";
            this.Load += new System.EventHandler(this.frmWizardSezioneStradale_Load);
            this.groupBoxSx.ResumeLayout(false);
            this.groupBoxSx.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia3Sx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHMSx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHBeSx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHCSx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHBiSx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia2Sx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia1Sx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBanchinaESx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMarciapiedeSx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBanchinaISx)).EndInit();
            this.groupBoxDx.ResumeLayout(false);
            this.groupBoxDx.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia3Dx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHMDx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia2Dx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHBeDx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHCDx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorsia1Dx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHBiDx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBanchinaEDx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMarciapiedeDx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBanchinaIDx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpartitraffico)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHSpart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
