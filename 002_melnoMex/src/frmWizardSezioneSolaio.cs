/*
 * Collects a section as one to three span lengths, plus optional left and right cantilever lengths
 * and chosen typology names, into a csiWizardDataSezioneSolaio tied to csiObj. csiObj must be set
 * before the form loads, because Load and the typology buttons use it without a check. On Load the
 * form takes the object's existing wizard data, or creates new data if there is none. The checkbox
 * and span-count handlers show or hide the matching inputs. The typology buttons open a
 * category-filtered list editor that depends on the object's command type. OK copies the controls
 * into data through update and returns it with setWizardData; Cancel removes the object from its
 * component.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Wizard Sezione Solaio.
    /// </summary>
    public class frmWizardSezioneSolaio : System.Windows.Forms.Form
    {
        /// <summary>
        /// Oggetto al quale viene collegato il wizard.
        /// </summary>
        public csiObject csiObj;

        /// <summary>
        /// Dati del wizard.
        /// </summary>
        public csiWizardDataSezioneSolaio data;
        private NumericUpDown numCampate;
        private Label label1;
        private CheckBox chkSbalzoSx;
        private CheckBox chkSbalzoDx;
        private Label lblLuceSx;
        private NumericUpDown numLuceSx;
        private NumericUpDown numLuceDx;
        private Label lblLuceDx;
        private NumericUpDown numLuce1;
        private Label lblLuce1;
        private NumericUpDown numLuce2;
        private Label lblLuce2;
        private NumericUpDown numLuce3;
        private Label lblLuce3;
        private Button btnAppoggi;
        private Button btnSolaio;
        private Button btnCancel;
        private Button btnOK;
        /// <summary>
        /// Typologies chosen through the two buttons stay null until a selection returns a value,
        /// so update leaves the matching names in data as they were.
        /// </summary>
        private csiTipologia tMuro = null;
        private csiTipologia tSolaio = null;
        private csiTipologia tTrave = null;
        private Label lblAppoggio;
        private Label lblSolaio;

        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Costruttore.
        /// </summary>
        public frmWizardSezioneSolaio()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // When an object is attached, cancelling removes it from its component, so it does not
            // remain after the wizard closes.
            if (csiObj != null)
                csiObj.component.removeObject(csiObj.csiType(), csiObj.ID);
            Close();
        }

        /// <summary>
        /// The span array is rebuilt with exactly numCampate entries (1 to 3, the designer bounds).
        /// Inputs for spans past the count are never read. For example, a count of 2 with spans
        /// 3.00 and 4.50 gives LuciCampate {3.0, 4.5}, and numLuce3 is ignored even if it holds a
        /// value.
        /// </summary>
        private void update()
        {
            data.NumCampate = (int)numCampate.Value;
            data.LuciCampate = new double[(int)numCampate.Value];
            data.LuciCampate[0] = (double)numLuce1.Value;
            if (data.NumCampate > 1) data.LuciCampate[1] = (double)numLuce2.Value;
            if (data.NumCampate > 2) data.LuciCampate[2] = (double)numLuce3.Value;
            // A cleared checkbox stores 0 whatever the hidden numeric still holds, so a cantilever
            // counts only while its box is checked.
            if (!chkSbalzoSx.Checked) data.SbalzoSx = 0;
            else data.SbalzoSx = (double)numLuceSx.Value;
            if (!chkSbalzoDx.Checked) data.SbalzoDx = 0;
            else data.SbalzoDx = (double)numLuceDx.Value;
            if (tMuro != null) data.tMuro = tMuro.Nome;
            if (tTrave != null) data.tTrave = tTrave.Nome;
            if (tSolaio != null) data.tSolaio = tSolaio.Nome;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // update must run first, because data holds the control values only after that call.
            update();
            csiObj.setWizardData(data);
            Close();
        }

        private void btnAppoggi_Click(object sender, EventArgs e)
        {
            // Only createSolaio picks a beam typology as the support; every other command type
            // picks a wall typology. The label changes only when the editor returns a selection.
            if (csiObj.csiType() == commandType.createSolaio)
            {
                tTrave = (csiTipologia)csiActionCommand.SelectByListEditor(csiObj.component.getCmpBase("tipologie"), this, "Selezionare tipologia di trave",
                                    208, "Categoria = 'Modelli.strutture.travi.ca'", false, csiObj.component.getCmpArchivio("tipologie"), false);
                if (tTrave != null) lblAppoggio.Text = tTrave.Nome;
            }
            else
            {
                tMuro = (csiTipologia)csiActionCommand.SelectByListEditor(csiObj.component.getCmpBase("tipologie"), this, "Selezionare tipologia di muro",
                                    208, "Categoria = 'Modelli.strutture.murature'", false, csiObj.component.getCmpArchivio("tipologie"), false);
              if (tMuro != null)   lblAppoggio.Text = tMuro.Nome;
            }
        }

        private void btnSolaio_Click(object sender, EventArgs e)
        {
            // The floor category follows the command type. For a type other than these three,
            // nothing is chosen and tSolaio keeps its previous value.
            if (csiObj.csiType() == commandType.createSolaioLegno)
            {
                tSolaio = (csiTipologia)csiActionCommand.SelectByListEditor(csiObj.component.getCmpBase("tipologie"), this, "Selezionare tipologia di solaio",
                                    208, "Categoria = 'Modelli.strutture.solai.legno'", false, csiObj.component.getCmpArchivio("tipologie"), false);
                if (tSolaio != null) lblSolaio.Text = tSolaio.Nome;
            }
            else if (csiObj.csiType() == commandType.createSolaioAcciaio)
            {
                tSolaio = (csiTipologia)csiActionCommand.SelectByListEditor(csiObj.component.getCmpBase("tipologie"), this, "Selezionare tipologia di solaio",
                                    208, "Categoria = 'Modelli.strutture.solai.acciaio'", false, csiObj.component.getCmpArchivio("tipologie"), false);
                if (tSolaio != null) lblSolaio.Text = tSolaio.Nome;
            }

            else if (csiObj.csiType() == commandType.createSolaio)
            {
                tSolaio = (csiTipologia)csiActionCommand.SelectByListEditor(csiObj.component.getCmpBase("tipologie"), this, "Selezionare tipologia di solaio",
                                    208, "Categoria = 'Modelli.strutture.solai.laterocemento'", false, csiObj.component.getCmpArchivio("tipologie"), false);
                if (tSolaio != null) lblSolaio.Text = tSolaio.Nome;
            }
        }

        /// <summary>
        /// Inputs are shown for each span up to the count; for example, a value of 2 shows span 2
        /// and hides span 3. Hidden inputs keep their values, but update skips them.
        /// </summary>
        private void numCampate_ValueChanged(object sender, EventArgs e)
        {
            lblLuce2.Visible = (numCampate.Value > 1);
            numLuce2.Visible = numCampate.Value > 1;
            lblLuce3.Visible = (numCampate.Value > 2);
            numLuce3.Visible = numCampate.Value > 2;
        }

        /// <summary>
        /// The cantilever length input follows the checkbox. update reads Checked, not visibility,
        /// to decide whether the length counts.
        /// </summary>
        private void chkSbalzoSx_CheckedChanged(object sender, EventArgs e)
        {
            lblLuceSx.Visible = chkSbalzoSx.Checked;
            numLuceSx.Visible = chkSbalzoSx.Checked;
        }

        private void chkSbalzoDx_CheckedChanged(object sender, EventArgs e)
        {
            lblLuceDx.Visible = chkSbalzoDx.Checked;
            numLuceDx.Visible = chkSbalzoDx.Checked;
        }

        private void frmWizardSezioneSolaio_Load(object sender, EventArgs e)
        {
            // The explicit cast throws if the stored wizard data is of another type. A null result
            // gets fresh data.
            data = (csiWizardDataSezioneSolaio)csiObj.getWizardData();
            if (data == null)
                data = new  csiWizardDataSezioneSolaio();
            // Only createSolaio copies the stored typology names back into the labels. The steel
            // branch returns early, and the wood branch does nothing, so their labels keep the
            // designer text.
            if (csiObj.csiType() == selbeZa.commandType.createSolaioLegno)
            {
            }
            else if (csiObj.csiType() == commandType.createSolaioAcciaio)
            {
                return;
            }
            else if (csiObj.csiType() == selbeZa.commandType.createSolaio)
            {
                lblSolaio.Text = data.tSolaio;
                lblAppoggio.Text = data.tTrave;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.numCampate = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.chkSbalzoSx = new System.Windows.Forms.CheckBox();
            this.chkSbalzoDx = new System.Windows.Forms.CheckBox();
            this.lblLuceSx = new System.Windows.Forms.Label();
            this.numLuceSx = new System.Windows.Forms.NumericUpDown();
            this.numLuceDx = new System.Windows.Forms.NumericUpDown();
            this.lblLuceDx = new System.Windows.Forms.Label();
            this.numLuce1 = new System.Windows.Forms.NumericUpDown();
            this.lblLuce1 = new System.Windows.Forms.Label();
            this.numLuce2 = new System.Windows.Forms.NumericUpDown();
            this.lblLuce2 = new System.Windows.Forms.Label();
            this.numLuce3 = new System.Windows.Forms.NumericUpDown();
            this.lblLuce3 = new System.Windows.Forms.Label();
            this.btnAppoggi = new System.Windows.Forms.Button();
            this.btnSolaio = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblAppoggio = new System.Windows.Forms.Label();
            this.lblSolaio = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numCampate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLuceSx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLuceDx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLuce1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLuce2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLuce3)).BeginInit();
            this.SuspendLayout();
            // 
            // numCampate
            // 
            this.numCampate.Location = new System.Drawing.Point(130, 12);
            this.numCampate.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numCampate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCampate.Name = "numCampate";
            this.numCampate.Size = new System.Drawing.Size(78, 20);
            this.numCampate.TabIndex = 0;
            this.numCampate.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCampate.ValueChanged += new System.EventHandler(this.numCampate_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Numero di campate:";
            // 
            // chkSbalzoSx
            // 
            this.chkSbalzoSx.AutoSize = true;
            this.chkSbalzoSx.Location = new System.Drawing.Point(15, 132);
            this.chkSbalzoSx.Name = "chkSbalzoSx";
            this.chkSbalzoSx.Size = new System.Drawing.Size(102, 17);
            this.chkSbalzoSx.TabIndex = 2;
            this.chkSbalzoSx.Text = "Sbalzo a sinistra";
            this.chkSbalzoSx.UseVisualStyleBackColor = true;
            this.chkSbalzoSx.CheckedChanged += new System.EventHandler(this.chkSbalzoSx_CheckedChanged);
            // 
            // chkSbalzoDx
            // 
            this.chkSbalzoDx.AutoSize = true;
            this.chkSbalzoDx.Location = new System.Drawing.Point(15, 155);
            this.chkSbalzoDx.Name = "chkSbalzoDx";
            this.chkSbalzoDx.Size = new System.Drawing.Size(99, 17);
            this.chkSbalzoDx.TabIndex = 3;
            this.chkSbalzoDx.Text = "Sbalzo a destra";
            this.chkSbalzoDx.UseVisualStyleBackColor = true;
            this.chkSbalzoDx.CheckedChanged += new System.EventHandler(this.chkSbalzoDx_CheckedChanged);
            // 
            // lblLuceSx
            // 
            this.lblLuceSx.AutoSize = true;
            this.lblLuceSx.Location = new System.Drawing.Point(127, 133);
            this.lblLuceSx.Name = "lblLuceSx";
            this.lblLuceSx.Size = new System.Drawing.Size(30, 13);
            this.lblLuceSx.TabIndex = 4;
            this.lblLuceSx.Text = "luce:";
            this.lblLuceSx.Visible = false;
            // 
            // numLuceSx
            // 
            this.numLuceSx.DecimalPlaces = 2;
            this.numLuceSx.Location = new System.Drawing.Point(166, 129);
            this.numLuceSx.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numLuceSx.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLuceSx.Name = "numLuceSx";
            this.numLuceSx.Size = new System.Drawing.Size(78, 20);
            this.numLuceSx.TabIndex = 5;
            this.numLuceSx.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLuceSx.Visible = false;
            // 
            // numLuceDx
            // 
            this.numLuceDx.DecimalPlaces = 2;
            this.numLuceDx.Location = new System.Drawing.Point(166, 152);
            this.numLuceDx.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numLuceDx.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLuceDx.Name = "numLuceDx";
            this.numLuceDx.Size = new System.Drawing.Size(78, 20);
            this.numLuceDx.TabIndex = 7;
            this.numLuceDx.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLuceDx.Visible = false;
            // 
            // lblLuceDx
            // 
            this.lblLuceDx.AutoSize = true;
            this.lblLuceDx.Location = new System.Drawing.Point(127, 156);
            this.lblLuceDx.Name = "lblLuceDx";
            this.lblLuceDx.Size = new System.Drawing.Size(30, 13);
            this.lblLuceDx.TabIndex = 6;
            this.lblLuceDx.Text = "luce:";
            this.lblLuceDx.Visible = false;
            // 
            // numLuce1
            // 
            this.numLuce1.DecimalPlaces = 2;
            this.numLuce1.Location = new System.Drawing.Point(105, 38);
            this.numLuce1.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numLuce1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numLuce1.Name = "numLuce1";
            this.numLuce1.Size = new System.Drawing.Size(78, 20);
            this.numLuce1.TabIndex = 9;
            this.numLuce1.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // lblLuce1
            // 
            this.lblLuce1.AutoSize = true;
            this.lblLuce1.Location = new System.Drawing.Point(17, 40);
            this.lblLuce1.Name = "lblLuce1";
            this.lblLuce1.Size = new System.Drawing.Size(83, 13);
            this.lblLuce1.TabIndex = 8;
            this.lblLuce1.Text = "luce campata 1:";
            // 
            // numLuce2
            // 
            this.numLuce2.DecimalPlaces = 2;
            this.numLuce2.Location = new System.Drawing.Point(105, 64);
            this.numLuce2.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numLuce2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numLuce2.Name = "numLuce2";
            this.numLuce2.Size = new System.Drawing.Size(78, 20);
            this.numLuce2.TabIndex = 11;
            this.numLuce2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLuce2.Visible = false;
            // 
            // lblLuce2
            // 
            this.lblLuce2.AutoSize = true;
            this.lblLuce2.Location = new System.Drawing.Point(17, 66);
            this.lblLuce2.Name = "lblLuce2";
            this.lblLuce2.Size = new System.Drawing.Size(83, 13);
            this.lblLuce2.TabIndex = 10;
            this.lblLuce2.Text = "luce campata 2:";
            this.lblLuce2.Visible = false;
            // 
            // numLuce3
            // 
            this.numLuce3.DecimalPlaces = 2;
            this.numLuce3.Location = new System.Drawing.Point(105, 90);
            this.numLuce3.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numLuce3.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numLuce3.Name = "numLuce3";
            this.numLuce3.Size = new System.Drawing.Size(78, 20);
            this.numLuce3.TabIndex = 13;
            this.numLuce3.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLuce3.Visible = false;
            // 
            // lblLuce3
            // 
            this.lblLuce3.AutoSize = true;
            this.lblLuce3.Location = new System.Drawing.Point(17, 92);
            this.lblLuce3.Name = "lblLuce3";
            this.lblLuce3.Size = new System.Drawing.Size(83, 13);
            this.lblLuce3.TabIndex = 12;
            this.lblLuce3.Text = "luce campata 3:";
            this.lblLuce3.Visible = false;
            // 
            // btnAppoggi
            // 
            this.btnAppoggi.Location = new System.Drawing.Point(20, 190);
            this.btnAppoggi.Name = "btnAppoggi";
            this.btnAppoggi.Size = new System.Drawing.Size(221, 23);
            this.btnAppoggi.TabIndex = 14;
            this.btnAppoggi.Text = "Tipologia appoggio";
            this.btnAppoggi.UseVisualStyleBackColor = true;
            this.btnAppoggi.Click += new System.EventHandler(this.btnAppoggi_Click);
            // 
            // btnSolaio
            // 
            this.btnSolaio.Location = new System.Drawing.Point(20, 250);
            this.btnSolaio.Name = "btnSolaio";
            this.btnSolaio.Size = new System.Drawing.Size(221, 23);
            this.btnSolaio.TabIndex = 15;
            this.btnSolaio.Text = "Tipologia solaio";
            this.btnSolaio.UseVisualStyleBackColor = true;
            this.btnSolaio.Click += new System.EventHandler(this.btnSolaio_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(61, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 30);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Annulla";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(138, 324);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(66, 30);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblAppoggio
            // 
            this.lblAppoggio.AutoSize = true;
            this.lblAppoggio.Location = new System.Drawing.Point(17, 218);
            this.lblAppoggio.Name = "lblAppoggio";
            this.lblAppoggio.Size = new System.Drawing.Size(79, 13);
            this.lblAppoggio.TabIndex = 18;
            this.lblAppoggio.Text = "Non assegnato";
            // 
            // lblSolaio
            // 
            this.lblSolaio.AutoSize = true;
            this.lblSolaio.Location = new System.Drawing.Point(21, 276);
            this.lblSolaio.Name = "lblSolaio";
            this.lblSolaio.Size = new System.Drawing.Size(79, 13);
            this.lblSolaio.TabIndex = 19;
            this.lblSolaio.Text = "Non assegnato";
            // 
            // frmWizardSezioneSolaio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 366);
            this.Controls.Add(this.lblSolaio);
            this.Controls.Add(this.lblAppoggio);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSolaio);
            this.Controls.Add(this.btnAppoggi);
            this.Controls.Add(this.numLuce3);
            this.Controls.Add(this.lblLuce3);
            this.Controls.Add(this.numLuce2);
            this.Controls.Add(this.lblLuce2);
            this.Controls.Add(this.numLuce1);
            this.Controls.Add(this.lblLuce1);
            this.Controls.Add(this.numLuceDx);
            this.Controls.Add(this.lblLuceDx);
            this.Controls.Add(this.numLuceSx);
            this.Controls.Add(this.lblLuceSx);
            this.Controls.Add(this.chkSbalzoDx);
            this.Controls.Add(this.chkSbalzoSx);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numCampate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmWizardSezioneSolaio";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard Solaio";
            this.Load += new System.EventHandler(this.frmWizardSezioneSolaio_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numCampate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLuceSx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLuceDx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLuce1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLuce2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLuce3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
