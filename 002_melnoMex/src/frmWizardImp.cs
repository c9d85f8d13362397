/*
 * Edits the wizard settings of one network object in a Windows Forms dialog with one tab per
 * network type. On load, the object's type decides which single tab page stays. The object's
 * wizard data is then copied into that tab's controls. OK copies the controls back into the same
 * data object through onUpdate, hands it to the object with setWizardData and closes. Cancel only
 * closes. The caller must assign csiObj before the form loads, because the load handler reads it
 * at once.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using selbeZa;
using selbeZa.Defines;
using selbeZa.Collections;
using selbeZa.Defaults;
using selbeZa.Reti;


namespace melnoMex
{
	/// <summary>
	/// Descrizione di riepilogo per frmWizardImp.
	/// </summary>
	public class frmWizardImp : Form
	{
        /// <summary>
        /// Input object for the dialog; its csiType() picks the surviving tab and the branch in
        /// both the load handler and onUpdate.
        /// </summary>
        public csiObject csiObj;
        public csiComponent component;
        /// <summary>
        /// Wizard data read from csiObj at load, changed in place by onUpdate and passed back to
        /// csiObj on OK.
        /// </summary>
        public csiWizardDataImpianto data;

		private Panel panel1;
		private Panel panel3;
		private TabControl WizardTabControl;
		private Button btnOK;
		private Button btnCancel;
		private TabPage tabFirestop;
		private GroupBox ImpAnt_AlimentazioneGroupBox;
		private RadioButton AcquedottoRadioButton;
		private Label label50;
		private RadioButton GruppoPompaggioRadioButton;
		private Label label51;
		private TextBox ImpAntLaTextBox;
		private TabPage tabReflux;
		private TabPage tabElektrico;
		private TabPage tabIdrosan;
		private TabPage tabMeteor;
		private TabPage tabGasflux;
		private TabPage tabCamini;
		private TabPage tabThermo;
		private Label label4;
		private NumericUpDown numSupCopertura;
		private Label label3;
		private NumericUpDown numPluviali;
		private Label lblPluviali;
		private Label label1;
		private NumericUpDown numPianiMeteor;
		private Label lblColonneScarico;
		private NumericUpDown numColonneScarico;
		private Label label5;
		private NumericUpDown numPianiReflux;
		private Label lblMontanti;
		private NumericUpDown numMontanti;
		private Label label8;
		private NumericUpDown numPianiIdroSan;
		private NumericUpDown numMontantiTermico;
		private Label lblMontantiTermico;
		private Label label10;
		private NumericUpDown numPianiThermo;
        private GroupBox grpModalitaMeteor;
        private RadioButton rbtnModelloMeteor;
        private RadioButton rbtnSchematicoMeteor;
        private GroupBox groupBox1;
        private RadioButton rbtnModelloReflux;
        private RadioButton rbtnSchematicoReflux;
        private GroupBox groupBox2;
        private RadioButton rbtnModelloIdrico;
        private RadioButton rbtnSchematicoIdrico;
        private GroupBox groupBox3;
        private RadioButton rbtnModelloTermico;
        private RadioButton rbtnSchematicoTermico;
        private GroupBox groupBox4;
        private RadioButton rbtnModelloGas;
        private RadioButton rbtnSchematicoGas;
        private Label lblMontantiGas;
        private NumericUpDown numMontantiGas;
        private Label label6;
        private NumericUpDown numPianiGasflux;
        private GroupBox groupBox5;
        private RadioButton rbtnModelloFumi;
        private RadioButton rbtnSchematicoFumi;
        private Label lblCamini;
        private NumericUpDown numCamini;
        private Label label7;
        private NumericUpDown numPianiCamini;
		private Label label2;
		private NumericUpDown numPianiFireStop;
		private NumericUpDown numMontantiAntincendio;
		private Label label9;
		private NumericUpDown numHPresa;
		private CheckBox checkCentralizzatoTermico;
		private CheckBox checkCentralizzatoIdrico;
		private TabPage tabDepurazione;
		private Label label13;
		private NumericUpDown numCidr;
		private Label label12;
		private NumericUpDown numBOD;
		private Label label11;
		private NumericUpDown numAbEq;
		private GroupBox groupBox7;
		private RadioButton radioFiltriPerc;
		private RadioButton radioFanghiAttivi;
		private GroupBox groupBox6;
		private RadioButton radioFgnSeparata;
		private RadioButton radioFgnMista;
		private Label label16;
		private NumericUpDown numSST;
		private Label label15;
		private NumericUpDown numFosforo;
		private Label label14;
		private NumericUpDown numAzoto;
		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Only builds the controls; no data is read here, so csiObj may be set after construction
		/// as long as it is set before the form is shown.
		/// </summary>
		public frmWizardImp()
		{
			//
			// Necessario per il supporto di Progettazione Windows Form
			//
			InitializeComponent();
		}


		/// <summary>
		/// Removes every tab whose type differs from the object's type, so for the nine types
		/// tested exactly one page remains. The electrical page has no controls and no data branch
		/// below. For any other type no page is left and SelectedTab below has nothing to show.
		/// </summary>
		private void frmWizardEdiMod_Load(object sender, EventArgs e)
		{
			component = csiObj.component;
			
			if (csiObj.csiType()!=csiComponentType.Rete_Antincendio)
				WizardTabControl.TabPages.Remove(this.tabFirestop);
			if (csiObj.csiType()!=csiComponentType.Rete_ImpiantoElettrico)
				WizardTabControl.TabPages.Remove(this.tabElektrico);
			if (csiObj.csiType()!=csiComponentType.Rete_Idrico)
				WizardTabControl.TabPages.Remove(this.tabIdrosan);
			if (csiObj.csiType()!=csiComponentType.Rete_Termica_Acqua_Surriscaldata)
				WizardTabControl.TabPages.Remove(this.tabThermo);
			if (csiObj.csiType() != csiComponentType.Rete_Gas)
				WizardTabControl.TabPages.Remove(this.tabGasflux);
			if (csiObj.csiType()!=csiComponentType.Rete_Meteor)
				WizardTabControl.TabPages.Remove(this.tabMeteor);
			if (csiObj.csiType() != csiComponentType.Rete_Fumi)
				WizardTabControl.TabPages.Remove(this.tabCamini);
			if (csiObj.csiType() != csiComponentType.Rete_Scarico_Reflui)
				WizardTabControl.TabPages.Remove(this.tabReflux);
            if (csiObj.csiType() != csiComponentType.Rete_Fognatura)
                WizardTabControl.TabPages.Remove(this.tabDepurazione);
			// Mono does not show the page left in place of the selected one that was removed.
			WizardTabControl.SelectedTab.Show();

			// The cast requires getWizardData to return a csiWizardDataImpianto; any other type
			// makes the cast throw before any control is filled.
			data= (csiWizardDataImpianto)csiObj.getWizardData();

			if (csiObj.csiType()==csiComponentType.Rete_Meteor)
			{
				// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
				// so stored values must fit the designer ranges: floors 1..10 and rainwater pipes
				// 0..10 here.
				numPianiMeteor.Value = data.NumPiani;
				numPluviali.Value = data.NumPluviali;
				// The covered-area control is hidden (Visible = false in the designer) but is
				// still loaded and saved, so the stored area (0..1000) survives the round trip.
				numSupCopertura.Value = (decimal)data.SuperficieMassetti;
				// Mode 0 selects the schema radio; any other stored value selects the model radio.
				// Checking the model radio raises CheckedChanged, which hides the count field.
				if (data.mode==0) rbtnSchematicoMeteor.Checked=true;
				else rbtnModelloMeteor.Checked=true;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Scarico_Reflui)
			{
				numPianiReflux.Value = data.NumPiani;
				numColonneScarico.Value = data.NumColonneScarico;
				if (data.mode==0) rbtnSchematicoReflux.Checked=true;
				else rbtnModelloReflux.Checked=true;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Idrico)
			{
				numPianiIdroSan.Value = data.NumPiani;
                numMontanti.Value = data.NumMontantiIdrico;
				// bCentralizzato is the same field used by the thermal branch; only one branch
				// runs per object.
				checkCentralizzatoIdrico.Checked = data.bCentralizzato;
				if (data.mode==0) rbtnSchematicoIdrico.Checked=true;
				else rbtnModelloIdrico.Checked=true;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Termica_Acqua_Surriscaldata)
			{
				numPianiThermo.Value = data.NumPiani;
				numMontantiTermico.Value = data.NumMontantiTermico;
				checkCentralizzatoTermico.Checked = data.bCentralizzato;
				if (data.mode==0) rbtnSchematicoTermico.Checked=true;
				else rbtnModelloTermico.Checked=true;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Gas)
			{
				numPianiGasflux.Value = data.NumPiani;
				numMontantiGas.Value = data.NumMontantiGas;
				if (data.mode==0) rbtnSchematicoGas.Checked=true;
				else rbtnModelloGas.Checked=true;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Fumi)
			{
				numPianiCamini.Value = data.NumPiani;
				numCamini.Value = data.NumCamini;
				if (data.mode==0) rbtnSchematicoFumi.Checked=true;
				else rbtnModelloFumi.Checked=true;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Antincendio)
			{
				numPianiFireStop.Value = data.NumPiani;
				numMontantiAntincendio.Value = data.NumMontantiAntincendio;
				// Radio buttons in the same group box uncheck each other, so the pump radio ends
				// up checked when bPompaggioAntincendio is true; onUpdate reads it back from the
				// pump radio.
				AcquedottoRadioButton.Checked = !data.bPompaggioAntincendio;
				// H must lie in 0..20, the range of numHPresa.
				numHPresa.Value =  Convert.ToDecimal(data.H);
			}
            else if (csiObj.csiType() == csiComponentType.Rete_Fognatura)
            {
                // DEPURAZIONE:
                radioFgnMista.Checked = data.TipoFognatura.Equals("mista");
                // Equals is an exact, case-sensitive match. Any text other than "mista" selects
                // separate sewers, and any text other than "fanghi attivi" selects percolating
                // filters.
                radioFgnSeparata.Checked = !radioFgnMista.Checked;
                radioFanghiAttivi.Checked = data.TipoImpianto.Equals("fanghi attivi");
                radioFiltriPerc.Checked = !radioFanghiAttivi.Checked;
                // Ranges enforced by the Value setters: inhabitants 100..100000, BOD 0..1000,
                // hydraulic load 100..10000, nitrogen 0..10000, phosphorus 0..100, suspended
                // solids 0..1000.
                numAbEq.Value = data.abEq;
                numBOD.Value = Convert.ToDecimal(data.BOD);
                numCidr.Value = Convert.ToDecimal(data.Cidr);
                numAzoto.Value = Convert.ToDecimal(data.Azoto);
                numFosforo.Value = Convert.ToDecimal(data.Fosforo);
                numSST.Value = Convert.ToDecimal(data.SST);
            }
		}
      
		/// <summary>
		/// Mirror of the load handler: it writes back only the fields of the branch for the current
		/// type, leaving every other field of data as it was read.
		/// </summary>
		private void onUpdate()
		{
			if (csiObj.csiType()==csiComponentType.Rete_Meteor)
			{
                // Convert.ToInt16 on these integer-stepped controls is exact, because their values
                // are whole numbers no greater than 10.
                data.NumPiani = Convert.ToInt16(numPianiMeteor.Value);
                data.NumPluviali = Convert.ToInt16(numPluviali.Value);
                data.SuperficieMassetti = Convert.ToDouble(numSupCopertura.Value);
                // Schema is stored as 0 and model as 1, matching the test in the load handler. Any
                // other stored mode is normalised to 1 here.
                if (rbtnSchematicoMeteor.Checked == true) data.mode = 0;
                else data.mode = 1;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Scarico_Reflui)
			{
				data.NumPiani = Convert.ToInt16(numPianiReflux.Value);
				data.NumColonneScarico= Convert.ToInt16(numColonneScarico.Value);
				if (rbtnSchematicoReflux.Checked==true) data.mode=0;
				else data.mode=1;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Idrico)
			{
				data.NumPiani = Convert.ToInt16(numPianiIdroSan.Value);
				data.NumMontantiIdrico= Convert.ToInt16(numMontanti.Value);
				data.bCentralizzato = checkCentralizzatoIdrico.Checked;
				if (rbtnSchematicoIdrico.Checked==true) data.mode=0;
				else data.mode=1;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Termica_Acqua_Surriscaldata)
			{
				data.NumPiani = Convert.ToInt16(numPianiThermo.Value);
				data.NumMontantiTermico= Convert.ToInt16(numMontantiTermico.Value);
				data.bCentralizzato = checkCentralizzatoTermico.Checked;
				if (rbtnSchematicoTermico.Checked==true) data.mode=0;
				else data.mode=1;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Gas)
			{
				data.NumPiani = Convert.ToInt16(numPianiGasflux.Value);
				data.NumMontantiGas= Convert.ToInt16(numMontantiGas.Value);
				if (rbtnSchematicoGas.Checked==true) data.mode=0;
				else data.mode=1;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Fumi)
			{
				data.NumPiani = Convert.ToInt16(numPianiCamini.Value);
				data.NumCamini= Convert.ToInt16(numCamini.Value);
				if (rbtnSchematicoFumi.Checked==true) data.mode=0;
				else data.mode=1;
			}
			else if (csiObj.csiType()==csiComponentType.Rete_Antincendio)
			{
				data.NumPiani = Convert.ToInt16(numPianiFireStop.Value);
				data.NumMontantiAntincendio = Convert.ToInt16(numMontantiAntincendio.Value);
				// Stored from the pump radio, the opposite of the aqueduct radio used at load, so
				// the flag round-trips unchanged.
				data.bPompaggioAntincendio = GruppoPompaggioRadioButton.Checked;
				data.H=Convert.ToDouble(numHPresa.Value);
			}
            else if (csiObj.csiType() == csiComponentType.Rete_Fognatura)
            {
                // DEPURAZIONE:
                if (radioFgnMista.Checked) data.TipoFognatura = "mista";
                else data.TipoFognatura = "separata";

                // These literals must match the strings compared in the load handler, or a saved
                // selection would reload as the other option.
                if (radioFanghiAttivi.Checked) data.TipoImpianto = "fanghi attivi";
                else data.TipoImpianto = "filtri percolatori";
                data.abEq = Convert.ToInt32(numAbEq.Value);
                data.BOD = Convert.ToDouble(numBOD.Value);
                data.Cidr = Convert.ToDouble(numCidr.Value);
                // numAzoto keeps two decimal places, so a value such as 2.2 reaches data as 2.2
                // rather than being rounded.
                data.Azoto = Convert.ToDouble(numAzoto.Value);
                data.Fosforo = Convert.ToDouble(numFosforo.Value);
                data.SST = Convert.ToDouble(numSST.Value);
            }
		}

		/// <summary>
		/// onUpdate must run before setWizardData so the object receives the edited values. btnOK's
		/// DialogResult is OK, so ShowDialog reports OK.
		/// </summary>
		private void EndButton_Click(object sender, EventArgs e)
		{
			onUpdate();
			csiObj.setWizardData(data);
			Close();
		}

        /// <summary>
        /// Skips onUpdate and setWizardData, so nothing is written back to csiObj.
        /// </summary>
        private void SkypButton_Click(object sender, EventArgs e)
		{
			Close();
		}

        /// <summary>
        /// Wired to the model radio's CheckedChanged. The event fires on both check and uncheck, so
        /// the rainwater-pipe count is hidden in model mode and shown again in schema mode.
        /// </summary>
        private void rbtnPlanimetricoMeteor_CheckedChanged(object sender, EventArgs e)
        {
            lblPluviali.Visible = !rbtnModelloMeteor.Checked;
            numPluviali.Visible = !rbtnModelloMeteor.Checked;
        }

        private void rbtnModelloReflux_CheckedChanged(object sender, EventArgs e)
        {
            // The same pattern as the rainwater tab: the drain-column count is only visible in
            // schema mode. The value is still saved by onUpdate while hidden.
            lblColonneScarico.Visible = !rbtnModelloReflux.Checked;
            numColonneScarico.Visible = !rbtnModelloReflux.Checked;
        }

        private void rbtnModelloIdrico_CheckedChanged(object sender, EventArgs e)
        {
            // Riser count for the water tab, visible only in schema mode.
            lblMontanti.Visible = !rbtnModelloIdrico.Checked;
            numMontanti.Visible = !rbtnModelloIdrico.Checked;
        }

        private void rbtnModelloTermico_CheckedChanged(object sender, EventArgs e)
        {
            // Riser count for the thermal tab, visible only in schema mode.
            lblMontantiTermico.Visible = !rbtnModelloTermico.Checked;
            numMontantiTermico.Visible = !rbtnModelloTermico.Checked;
        }

        private void rbtnModelloGas_CheckedChanged(object sender, EventArgs e)
        {
            // Riser count for the gas tab, visible only in schema mode.
            lblMontantiGas.Visible = !rbtnModelloGas.Checked;
            numMontantiGas.Visible = !rbtnModelloGas.Checked;
        }

        private void rbtnModelloFumi_CheckedChanged(object sender, EventArgs e)
        {
            // Chimney count for the flue tab, visible only in schema mode.
            lblCamini.Visible = !rbtnModelloFumi.Checked;
            numCamini.Visible = !rbtnModelloFumi.Checked;
        }

		/// <summary>
		/// Pulire le risorse in uso.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is null unless the designer adds components to it; the
			// controls themselves are released by base.Dispose.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.WizardTabControl = new System.Windows.Forms.TabControl();
			this.tabReflux = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbtnModelloReflux = new System.Windows.Forms.RadioButton();
			this.rbtnSchematicoReflux = new System.Windows.Forms.RadioButton();
			this.lblColonneScarico = new System.Windows.Forms.Label();
			this.numColonneScarico = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.numPianiReflux = new System.Windows.Forms.NumericUpDown();
			this.tabIdrosan = new System.Windows.Forms.TabPage();
			this.checkCentralizzatoIdrico = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbtnModelloIdrico = new System.Windows.Forms.RadioButton();
			this.rbtnSchematicoIdrico = new System.Windows.Forms.RadioButton();
			this.lblMontanti = new System.Windows.Forms.Label();
			this.numMontanti = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.numPianiIdroSan = new System.Windows.Forms.NumericUpDown();
			this.tabMeteor = new System.Windows.Forms.TabPage();
			this.grpModalitaMeteor = new System.Windows.Forms.GroupBox();
			this.rbtnModelloMeteor = new System.Windows.Forms.RadioButton();
			this.rbtnSchematicoMeteor = new System.Windows.Forms.RadioButton();
			this.label4 = new System.Windows.Forms.Label();
			this.numSupCopertura = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.numPluviali = new System.Windows.Forms.NumericUpDown();
			this.lblPluviali = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.numPianiMeteor = new System.Windows.Forms.NumericUpDown();
			this.tabThermo = new System.Windows.Forms.TabPage();
			this.checkCentralizzatoTermico = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.rbtnModelloTermico = new System.Windows.Forms.RadioButton();
			this.rbtnSchematicoTermico = new System.Windows.Forms.RadioButton();
			this.numMontantiTermico = new System.Windows.Forms.NumericUpDown();
			this.lblMontantiTermico = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.numPianiThermo = new System.Windows.Forms.NumericUpDown();
			this.tabFirestop = new System.Windows.Forms.TabPage();
			this.numMontantiAntincendio = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.numPianiFireStop = new System.Windows.Forms.NumericUpDown();
			this.ImpAnt_AlimentazioneGroupBox = new System.Windows.Forms.GroupBox();
			this.numHPresa = new System.Windows.Forms.NumericUpDown();
			this.label51 = new System.Windows.Forms.Label();
			this.ImpAntLaTextBox = new System.Windows.Forms.TextBox();
			this.label50 = new System.Windows.Forms.Label();
			this.GruppoPompaggioRadioButton = new System.Windows.Forms.RadioButton();
			this.AcquedottoRadioButton = new System.Windows.Forms.RadioButton();
			this.tabGasflux = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.rbtnModelloGas = new System.Windows.Forms.RadioButton();
			this.rbtnSchematicoGas = new System.Windows.Forms.RadioButton();
			this.lblMontantiGas = new System.Windows.Forms.Label();
			this.numMontantiGas = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.numPianiGasflux = new System.Windows.Forms.NumericUpDown();
			this.tabCamini = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.rbtnModelloFumi = new System.Windows.Forms.RadioButton();
			this.rbtnSchematicoFumi = new System.Windows.Forms.RadioButton();
			this.lblCamini = new System.Windows.Forms.Label();
			this.numCamini = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.numPianiCamini = new System.Windows.Forms.NumericUpDown();
			this.tabElektrico = new System.Windows.Forms.TabPage();
			this.tabDepurazione = new System.Windows.Forms.TabPage();
			this.label16 = new System.Windows.Forms.Label();
			this.numSST = new System.Windows.Forms.NumericUpDown();
			this.label15 = new System.Windows.Forms.Label();
			this.numFosforo = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.numAzoto = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.numCidr = new System.Windows.Forms.NumericUpDown();
			this.label12 = new System.Windows.Forms.Label();
			this.numBOD = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.numAbEq = new System.Windows.Forms.NumericUpDown();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.radioFiltriPerc = new System.Windows.Forms.RadioButton();
			this.radioFanghiAttivi = new System.Windows.Forms.RadioButton();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.radioFgnSeparata = new System.Windows.Forms.RadioButton();
			this.radioFgnMista = new System.Windows.Forms.RadioButton();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.WizardTabControl.SuspendLayout();
			this.tabReflux.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numColonneScarico)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiReflux)).BeginInit();
			this.tabIdrosan.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMontanti)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiIdroSan)).BeginInit();
			this.tabMeteor.SuspendLayout();
			this.grpModalitaMeteor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSupCopertura)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPluviali)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiMeteor)).BeginInit();
			this.tabThermo.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMontantiTermico)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiThermo)).BeginInit();
			this.tabFirestop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMontantiAntincendio)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiFireStop)).BeginInit();
			this.ImpAnt_AlimentazioneGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHPresa)).BeginInit();
			this.tabGasflux.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMontantiGas)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiGasflux)).BeginInit();
			this.tabCamini.SuspendLayout();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCamini)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiCamini)).BeginInit();
			this.tabDepurazione.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numFosforo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numAzoto)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCidr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBOD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numAbEq)).BeginInit();
			this.groupBox7.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
            this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 407);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(419, 45);
			this.panel1.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(272, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(71, 35);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Annulla";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.SkypButton_Click);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(349, 3);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(66, 35);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.EndButton_Click);
			// 
			// panel3
			// 
			this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panel3.Controls.Add(this.WizardTabControl);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Margin = new System.Windows.Forms.Padding(0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(419, 407);
			this.panel3.TabIndex = 2;
			// 
			// WizardTabControl
			// 
			this.WizardTabControl.Controls.Add(this.tabReflux);
			this.WizardTabControl.Controls.Add(this.tabIdrosan);
			this.WizardTabControl.Controls.Add(this.tabMeteor);
			this.WizardTabControl.Controls.Add(this.tabThermo);
			this.WizardTabControl.Controls.Add(this.tabFirestop);
			this.WizardTabControl.Controls.Add(this.tabGasflux);
			this.WizardTabControl.Controls.Add(this.tabCamini);
			this.WizardTabControl.Controls.Add(this.tabElektrico);
			this.WizardTabControl.Controls.Add(this.tabDepurazione);
			this.WizardTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WizardTabControl.Location = new System.Drawing.Point(0, 0);
			this.WizardTabControl.Margin = new System.Windows.Forms.Padding(0);
			this.WizardTabControl.Name = "WizardTabControl";
			this.WizardTabControl.Padding = new System.Drawing.Point(0, 0);
			this.WizardTabControl.SelectedIndex = 0;
			this.WizardTabControl.Size = new System.Drawing.Size(419, 407);
			this.WizardTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.WizardTabControl.TabIndex = 0;
			this.WizardTabControl.TabStop = false;
			// 
			// tabReflux
			// 
			this.tabReflux.Controls.Add(this.groupBox1);
			this.tabReflux.Controls.Add(this.lblColonneScarico);
			this.tabReflux.Controls.Add(this.numColonneScarico);
			this.tabReflux.Controls.Add(this.label5);
			this.tabReflux.Controls.Add(this.numPianiReflux);
			this.tabReflux.Location = new System.Drawing.Point(4, 22);
			this.tabReflux.Name = "tabReflux";
			this.tabReflux.Padding = new System.Windows.Forms.Padding(3);
			this.tabReflux.Size = new System.Drawing.Size(411, 381);
			this.tabReflux.TabIndex = 10;
			this.tabReflux.Text = "Scarico reflue";
			this.tabReflux.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbtnModelloReflux);
			this.groupBox1.Controls.Add(this.rbtnSchematicoReflux);
			this.groupBox1.Location = new System.Drawing.Point(17, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(243, 45);
			this.groupBox1.TabIndex = 29;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Modalità di utilizzo";
			// 
			// rbtnModelloReflux
			// 
			this.rbtnModelloReflux.AutoSize = true;
			this.rbtnModelloReflux.Location = new System.Drawing.Point(118, 19);
			this.rbtnModelloReflux.Name = "rbtnModelloReflux";
			this.rbtnModelloReflux.Size = new System.Drawing.Size(62, 17);
			this.rbtnModelloReflux.TabIndex = 28;
			this.rbtnModelloReflux.Text = "Modello";
			this.rbtnModelloReflux.UseVisualStyleBackColor = true;
			this.rbtnModelloReflux.CheckedChanged += new System.EventHandler(this.rbtnModelloReflux_CheckedChanged);
			// 
			// rbtnSchematicoReflux
			// 
			this.rbtnSchematicoReflux.AutoSize = true;
			this.rbtnSchematicoReflux.Checked = true;
			this.rbtnSchematicoReflux.Location = new System.Drawing.Point(15, 19);
			this.rbtnSchematicoReflux.Name = "rbtnSchematicoReflux";
			this.rbtnSchematicoReflux.Size = new System.Drawing.Size(64, 17);
			this.rbtnSchematicoReflux.TabIndex = 27;
			this.rbtnSchematicoReflux.TabStop = true;
			this.rbtnSchematicoReflux.Text = "Schema";
			this.rbtnSchematicoReflux.UseVisualStyleBackColor = true;
			// 
			// lblColonneScarico
			// 
			this.lblColonneScarico.AutoSize = true;
			this.lblColonneScarico.Location = new System.Drawing.Point(15, 86);
			this.lblColonneScarico.Name = "lblColonneScarico";
			this.lblColonneScarico.Size = new System.Drawing.Size(147, 13);
			this.lblColonneScarico.TabIndex = 20;
			this.lblColonneScarico.Text = "Numero di colonne di scarico:";
			// 
			// numColonneScarico
			// 
			this.numColonneScarico.Location = new System.Drawing.Point(188, 84);
			this.numColonneScarico.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numColonneScarico.Name = "numColonneScarico";
			this.numColonneScarico.Size = new System.Drawing.Size(75, 20);
			this.numColonneScarico.TabIndex = 19;
			this.numColonneScarico.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(14, 59);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(83, 13);
			this.label5.TabIndex = 18;
			this.label5.Text = "Numero di piani:";
			// 
			// numPianiReflux
			// 
			this.numPianiReflux.Location = new System.Drawing.Point(112, 57);
			this.numPianiReflux.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numPianiReflux.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numPianiReflux.Name = "numPianiReflux";
			this.numPianiReflux.Size = new System.Drawing.Size(75, 20);
			this.numPianiReflux.TabIndex = 17;
			this.numPianiReflux.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			// 
			// tabIdrosan
			// 
			this.tabIdrosan.Controls.Add(this.checkCentralizzatoIdrico);
			this.tabIdrosan.Controls.Add(this.groupBox2);
			this.tabIdrosan.Controls.Add(this.lblMontanti);
			this.tabIdrosan.Controls.Add(this.numMontanti);
			this.tabIdrosan.Controls.Add(this.label8);
			this.tabIdrosan.Controls.Add(this.numPianiIdroSan);
			this.tabIdrosan.Location = new System.Drawing.Point(4, 22);
			this.tabIdrosan.Name = "tabIdrosan";
			this.tabIdrosan.Size = new System.Drawing.Size(411, 381);
			this.tabIdrosan.TabIndex = 12;
			this.tabIdrosan.Text = "Idrico";
			this.tabIdrosan.UseVisualStyleBackColor = true;
			// 
			// checkCentralizzatoIdrico
			// 
			this.checkCentralizzatoIdrico.AutoSize = true;
			this.checkCentralizzatoIdrico.Location = new System.Drawing.Point(236, 67);
			this.checkCentralizzatoIdrico.Name = "checkCentralizzatoIdrico";
			this.checkCentralizzatoIdrico.Size = new System.Drawing.Size(86, 17);
			this.checkCentralizzatoIdrico.TabIndex = 33;
			this.checkCentralizzatoIdrico.Text = "Centralizzato";
			this.checkCentralizzatoIdrico.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rbtnModelloIdrico);
			this.groupBox2.Controls.Add(this.rbtnSchematicoIdrico);
			this.groupBox2.Location = new System.Drawing.Point(17, 11);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(243, 45);
			this.groupBox2.TabIndex = 30;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Modalità di utilizzo";
			// 
			// rbtnModelloIdrico
			// 
			this.rbtnModelloIdrico.AutoSize = true;
			this.rbtnModelloIdrico.Location = new System.Drawing.Point(118, 19);
			this.rbtnModelloIdrico.Name = "rbtnModelloIdrico";
			this.rbtnModelloIdrico.Size = new System.Drawing.Size(62, 17);
			this.rbtnModelloIdrico.TabIndex = 28;
			this.rbtnModelloIdrico.Text = "Modello";
			this.rbtnModelloIdrico.UseVisualStyleBackColor = true;
			this.rbtnModelloIdrico.CheckedChanged += new System.EventHandler(this.rbtnModelloIdrico_CheckedChanged);
			// 
			// rbtnSchematicoIdrico
			// 
			this.rbtnSchematicoIdrico.AutoSize = true;
			this.rbtnSchematicoIdrico.Checked = true;
			this.rbtnSchematicoIdrico.Location = new System.Drawing.Point(15, 19);
			this.rbtnSchematicoIdrico.Name = "rbtnSchematicoIdrico";
			this.rbtnSchematicoIdrico.Size = new System.Drawing.Size(64, 17);
			this.rbtnSchematicoIdrico.TabIndex = 27;
			this.rbtnSchematicoIdrico.TabStop = true;
			this.rbtnSchematicoIdrico.Text = "Schema";
			this.rbtnSchematicoIdrico.UseVisualStyleBackColor = true;
			// 
			// lblMontanti
			// 
			this.lblMontanti.AutoSize = true;
			this.lblMontanti.Location = new System.Drawing.Point(18, 98);
			this.lblMontanti.Name = "lblMontanti";
			this.lblMontanti.Size = new System.Drawing.Size(101, 13);
			this.lblMontanti.TabIndex = 24;
			this.lblMontanti.Text = "Numero di montanti:";
			// 
			// numMontanti
			// 
			this.numMontanti.Location = new System.Drawing.Point(123, 96);
			this.numMontanti.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numMontanti.Name = "numMontanti";
			this.numMontanti.Size = new System.Drawing.Size(75, 20);
			this.numMontanti.TabIndex = 23;
			this.numMontanti.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(19, 68);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(83, 13);
			this.label8.TabIndex = 22;
			this.label8.Text = "Numero di piani:";
			// 
			// numPianiIdroSan
			// 
			this.numPianiIdroSan.Location = new System.Drawing.Point(121, 66);
			this.numPianiIdroSan.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numPianiIdroSan.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numPianiIdroSan.Name = "numPianiIdroSan";
			this.numPianiIdroSan.Size = new System.Drawing.Size(75, 20);
			this.numPianiIdroSan.TabIndex = 21;
			this.numPianiIdroSan.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			// 
			// tabMeteor
			// 
			this.tabMeteor.Controls.Add(this.grpModalitaMeteor);
			this.tabMeteor.Controls.Add(this.label4);
			this.tabMeteor.Controls.Add(this.numSupCopertura);
			this.tabMeteor.Controls.Add(this.label3);
			this.tabMeteor.Controls.Add(this.numPluviali);
			this.tabMeteor.Controls.Add(this.lblPluviali);
			this.tabMeteor.Controls.Add(this.label1);
			this.tabMeteor.Controls.Add(this.numPianiMeteor);
			this.tabMeteor.Location = new System.Drawing.Point(4, 22);
			this.tabMeteor.Name = "tabMeteor";
			this.tabMeteor.Size = new System.Drawing.Size(411, 381);
			this.tabMeteor.TabIndex = 13;
			this.tabMeteor.Text = "Acque meteoriche";
			this.tabMeteor.UseVisualStyleBackColor = true;
			// 
			// grpModalitaMeteor
			// 
			this.grpModalitaMeteor.Controls.Add(this.rbtnModelloMeteor);
			this.grpModalitaMeteor.Controls.Add(this.rbtnSchematicoMeteor);
			this.grpModalitaMeteor.Location = new System.Drawing.Point(20, 9);
			this.grpModalitaMeteor.Name = "grpModalitaMeteor";
			this.grpModalitaMeteor.Size = new System.Drawing.Size(243, 45);
			this.grpModalitaMeteor.TabIndex = 28;
			this.grpModalitaMeteor.TabStop = false;
			this.grpModalitaMeteor.Text = "Modalità di utilizzo";
			// 
			// rbtnModelloMeteor
			// 
			this.rbtnModelloMeteor.AutoSize = true;
			this.rbtnModelloMeteor.Location = new System.Drawing.Point(118, 19);
			this.rbtnModelloMeteor.Name = "rbtnModelloMeteor";
			this.rbtnModelloMeteor.Size = new System.Drawing.Size(62, 17);
			this.rbtnModelloMeteor.TabIndex = 28;
			this.rbtnModelloMeteor.Text = "Modello";
			this.rbtnModelloMeteor.UseVisualStyleBackColor = true;
			this.rbtnModelloMeteor.CheckedChanged += new System.EventHandler(this.rbtnPlanimetricoMeteor_CheckedChanged);
			// 
			// rbtnSchematicoMeteor
			// 
			this.rbtnSchematicoMeteor.AutoSize = true;
			this.rbtnSchematicoMeteor.Checked = true;
			this.rbtnSchematicoMeteor.Location = new System.Drawing.Point(15, 19);
			this.rbtnSchematicoMeteor.Name = "rbtnSchematicoMeteor";
			this.rbtnSchematicoMeteor.Size = new System.Drawing.Size(64, 17);
			this.rbtnSchematicoMeteor.TabIndex = 27;
			this.rbtnSchematicoMeteor.TabStop = true;
			this.rbtnSchematicoMeteor.Text = "Schema";
			this.rbtnSchematicoMeteor.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(223, 140);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(21, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "mq";
			this.label4.Visible = false;
			// 
			// numSupCopertura
			// 
			this.numSupCopertura.Location = new System.Drawing.Point(128, 138);
			this.numSupCopertura.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numSupCopertura.Name = "numSupCopertura";
			this.numSupCopertura.Size = new System.Drawing.Size(89, 20);
			this.numSupCopertura.TabIndex = 5;
			this.numSupCopertura.Visible = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(17, 140);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(105, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Superficie copertura:";
			this.label3.Visible = false;
			// 
			// numPluviali
			// 
			this.numPluviali.Location = new System.Drawing.Point(112, 93);
			this.numPluviali.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numPluviali.Name = "numPluviali";
			this.numPluviali.Size = new System.Drawing.Size(77, 20);
			this.numPluviali.TabIndex = 3;
			// 
			// lblPluviali
			// 
			this.lblPluviali.AutoSize = true;
			this.lblPluviali.Location = new System.Drawing.Point(17, 95);
			this.lblPluviali.Name = "lblPluviali";
			this.lblPluviali.Size = new System.Drawing.Size(93, 13);
			this.lblPluviali.TabIndex = 2;
			this.lblPluviali.Text = "Numero di pluviali:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(17, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(83, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Numero di piani:";
			// 
			// numPianiMeteor
			// 
			this.numPianiMeteor.Location = new System.Drawing.Point(112, 60);
			this.numPianiMeteor.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numPianiMeteor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numPianiMeteor.Name = "numPianiMeteor";
			this.numPianiMeteor.Size = new System.Drawing.Size(77, 20);
			this.numPianiMeteor.TabIndex = 0;
			this.numPianiMeteor.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// tabThermo
			// 
			this.tabThermo.Controls.Add(this.checkCentralizzatoTermico);
			this.tabThermo.Controls.Add(this.groupBox3);
			this.tabThermo.Controls.Add(this.numMontantiTermico);
			this.tabThermo.Controls.Add(this.lblMontantiTermico);
			this.tabThermo.Controls.Add(this.label10);
			this.tabThermo.Controls.Add(this.numPianiThermo);
			this.tabThermo.Location = new System.Drawing.Point(4, 22);
			this.tabThermo.Name = "tabThermo";
			this.tabThermo.Size = new System.Drawing.Size(411, 381);
			this.tabThermo.TabIndex = 16;
			this.tabThermo.Text = "Termico";
			this.tabThermo.UseVisualStyleBackColor = true;
			// 
			// checkCentralizzatoTermico
			// 
			this.checkCentralizzatoTermico.AutoSize = true;
			this.checkCentralizzatoTermico.Location = new System.Drawing.Point(239, 61);
			this.checkCentralizzatoTermico.Name = "checkCentralizzatoTermico";
			this.checkCentralizzatoTermico.Size = new System.Drawing.Size(86, 17);
			this.checkCentralizzatoTermico.TabIndex = 32;
			this.checkCentralizzatoTermico.Text = "Centralizzato";
			this.checkCentralizzatoTermico.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.rbtnModelloTermico);
			this.groupBox3.Controls.Add(this.rbtnSchematicoTermico);
			this.groupBox3.Location = new System.Drawing.Point(24, 7);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(243, 45);
			this.groupBox3.TabIndex = 31;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Modalità di utilizzo";
			// 
			// rbtnModelloTermico
			// 
			this.rbtnModelloTermico.AutoSize = true;
			this.rbtnModelloTermico.Location = new System.Drawing.Point(118, 19);
			this.rbtnModelloTermico.Name = "rbtnModelloTermico";
			this.rbtnModelloTermico.Size = new System.Drawing.Size(62, 17);
			this.rbtnModelloTermico.TabIndex = 28;
			this.rbtnModelloTermico.Text = "Modello";
			this.rbtnModelloTermico.UseVisualStyleBackColor = true;
			this.rbtnModelloTermico.CheckedChanged += new System.EventHandler(this.rbtnModelloTermico_CheckedChanged);
			// 
			// rbtnSchematicoTermico
			// 
			this.rbtnSchematicoTermico.AutoSize = true;
			this.rbtnSchematicoTermico.Checked = true;
			this.rbtnSchematicoTermico.Location = new System.Drawing.Point(15, 19);
			this.rbtnSchematicoTermico.Name = "rbtnSchematicoTermico";
			this.rbtnSchematicoTermico.Size = new System.Drawing.Size(64, 17);
			this.rbtnSchematicoTermico.TabIndex = 27;
			this.rbtnSchematicoTermico.TabStop = true;
			this.rbtnSchematicoTermico.Text = "Schema";
			this.rbtnSchematicoTermico.UseVisualStyleBackColor = true;
			// 
			// numMontantiTermico
			// 
			this.numMontantiTermico.Location = new System.Drawing.Point(128, 91);
			this.numMontantiTermico.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numMontantiTermico.Name = "numMontantiTermico";
			this.numMontantiTermico.Size = new System.Drawing.Size(77, 20);
			this.numMontantiTermico.TabIndex = 7;
			// 
			// lblMontantiTermico
			// 
			this.lblMontantiTermico.AutoSize = true;
			this.lblMontantiTermico.Location = new System.Drawing.Point(21, 93);
			this.lblMontantiTermico.Name = "lblMontantiTermico";
			this.lblMontantiTermico.Size = new System.Drawing.Size(101, 13);
			this.lblMontantiTermico.TabIndex = 6;
			this.lblMontantiTermico.Text = "Numero di montanti:";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(21, 62);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(83, 13);
			this.label10.TabIndex = 5;
			this.label10.Text = "Numero di piani:";
			// 
			// numPianiThermo
			// 
			this.numPianiThermo.Location = new System.Drawing.Point(128, 58);
			this.numPianiThermo.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numPianiThermo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numPianiThermo.Name = "numPianiThermo";
			this.numPianiThermo.Size = new System.Drawing.Size(77, 20);
			this.numPianiThermo.TabIndex = 4;
			this.numPianiThermo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// tabFirestop
			// 
			this.tabFirestop.Controls.Add(this.numMontantiAntincendio);
			this.tabFirestop.Controls.Add(this.label9);
			this.tabFirestop.Controls.Add(this.label2);
			this.tabFirestop.Controls.Add(this.numPianiFireStop);
			this.tabFirestop.Controls.Add(this.ImpAnt_AlimentazioneGroupBox);
			this.tabFirestop.Location = new System.Drawing.Point(4, 22);
			this.tabFirestop.Name = "tabFirestop";
			this.tabFirestop.Size = new System.Drawing.Size(411, 381);
			this.tabFirestop.TabIndex = 9;
			this.tabFirestop.Text = "Antincendio";
			this.tabFirestop.UseVisualStyleBackColor = true;
			// 
			// numMontantiAntincendio
			// 
			this.numMontantiAntincendio.Location = new System.Drawing.Point(133, 43);
			this.numMontantiAntincendio.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numMontantiAntincendio.Name = "numMontantiAntincendio";
			this.numMontantiAntincendio.Size = new System.Drawing.Size(77, 20);
			this.numMontantiAntincendio.TabIndex = 9;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(26, 45);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(101, 13);
			this.label9.TabIndex = 8;
			this.label9.Text = "Numero di montanti:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(26, 14);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(83, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "Numero di piani:";
			// 
			// numPianiFireStop
			// 
			this.numPianiFireStop.Location = new System.Drawing.Point(133, 11);
			this.numPianiFireStop.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numPianiFireStop.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numPianiFireStop.Name = "numPianiFireStop";
			this.numPianiFireStop.Size = new System.Drawing.Size(77, 20);
			this.numPianiFireStop.TabIndex = 6;
			this.numPianiFireStop.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// ImpAnt_AlimentazioneGroupBox
			// 
			this.ImpAnt_AlimentazioneGroupBox.Controls.Add(this.numHPresa);
			this.ImpAnt_AlimentazioneGroupBox.Controls.Add(this.label51);
			this.ImpAnt_AlimentazioneGroupBox.Controls.Add(this.ImpAntLaTextBox);
			this.ImpAnt_AlimentazioneGroupBox.Controls.Add(this.label50);
			this.ImpAnt_AlimentazioneGroupBox.Controls.Add(this.GruppoPompaggioRadioButton);
			this.ImpAnt_AlimentazioneGroupBox.Controls.Add(this.AcquedottoRadioButton);
			this.ImpAnt_AlimentazioneGroupBox.Location = new System.Drawing.Point(29, 83);
			this.ImpAnt_AlimentazioneGroupBox.Name = "ImpAnt_AlimentazioneGroupBox";
			this.ImpAnt_AlimentazioneGroupBox.Size = new System.Drawing.Size(349, 131);
			this.ImpAnt_AlimentazioneGroupBox.TabIndex = 0;
			this.ImpAnt_AlimentazioneGroupBox.TabStop = false;
			this.ImpAnt_AlimentazioneGroupBox.Text = "Alimentazione";
			// 
			// numHPresa
			// 
			this.numHPresa.Location = new System.Drawing.Point(189, 37);
			this.numHPresa.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.numHPresa.Name = "numHPresa";
			this.numHPresa.Size = new System.Drawing.Size(77, 20);
			this.numHPresa.TabIndex = 10;
			this.numHPresa.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			// 
			// label51
			// 
			this.label51.AutoSize = true;
			this.label51.Location = new System.Drawing.Point(18, 97);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(184, 13);
			this.label51.TabIndex = 5;
			this.label51.Text = "Lunghezza tratto di alimentazione [m]:";
			// 
			// ImpAntLaTextBox
			// 
			this.ImpAntLaTextBox.Location = new System.Drawing.Point(208, 94);
			this.ImpAntLaTextBox.Name = "ImpAntLaTextBox";
			this.ImpAntLaTextBox.Size = new System.Drawing.Size(58, 20);
			this.ImpAntLaTextBox.TabIndex = 4;
			this.ImpAntLaTextBox.Text = "10";
			// 
			// label50
			// 
			this.label50.AutoSize = true;
			this.label50.Location = new System.Drawing.Point(34, 39);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(132, 13);
			this.label50.TabIndex = 3;
			this.label50.Text = "Pressione disponibile [bar]:";
			// 
			// GruppoPompaggioRadioButton
			// 
			this.GruppoPompaggioRadioButton.AutoSize = true;
			this.GruppoPompaggioRadioButton.Location = new System.Drawing.Point(21, 66);
			this.GruppoPompaggioRadioButton.Name = "GruppoPompaggioRadioButton";
			this.GruppoPompaggioRadioButton.Size = new System.Drawing.Size(126, 17);
			this.GruppoPompaggioRadioButton.TabIndex = 1;
			this.GruppoPompaggioRadioButton.Text = "Gruppo di pompaggio";
			this.GruppoPompaggioRadioButton.UseVisualStyleBackColor = true;
			// 
			// AcquedottoRadioButton
			// 
			this.AcquedottoRadioButton.AutoSize = true;
			this.AcquedottoRadioButton.Checked = true;
			this.AcquedottoRadioButton.Location = new System.Drawing.Point(21, 19);
			this.AcquedottoRadioButton.Name = "AcquedottoRadioButton";
			this.AcquedottoRadioButton.Size = new System.Drawing.Size(80, 17);
			this.AcquedottoRadioButton.TabIndex = 0;
			this.AcquedottoRadioButton.TabStop = true;
			this.AcquedottoRadioButton.Text = "Acquedotto";
			this.AcquedottoRadioButton.UseVisualStyleBackColor = true;
			// 
			// tabGasflux
			// 
			this.tabGasflux.Controls.Add(this.groupBox4);
			this.tabGasflux.Controls.Add(this.lblMontantiGas);
			this.tabGasflux.Controls.Add(this.numMontantiGas);
			this.tabGasflux.Controls.Add(this.label6);
			this.tabGasflux.Controls.Add(this.numPianiGasflux);
			this.tabGasflux.Location = new System.Drawing.Point(4, 22);
			this.tabGasflux.Name = "tabGasflux";
			this.tabGasflux.Size = new System.Drawing.Size(411, 381);
			this.tabGasflux.TabIndex = 14;
			this.tabGasflux.Text = "Gas";
			this.tabGasflux.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.rbtnModelloGas);
			this.groupBox4.Controls.Add(this.rbtnSchematicoGas);
			this.groupBox4.Location = new System.Drawing.Point(17, 14);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(243, 45);
			this.groupBox4.TabIndex = 35;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Modalità di utilizzo";
			// 
			// rbtnModelloGas
			// 
			this.rbtnModelloGas.AutoSize = true;
			this.rbtnModelloGas.Location = new System.Drawing.Point(118, 19);
			this.rbtnModelloGas.Name = "rbtnModelloGas";
			this.rbtnModelloGas.Size = new System.Drawing.Size(62, 17);
			this.rbtnModelloGas.TabIndex = 28;
			this.rbtnModelloGas.Text = "Modello";
			this.rbtnModelloGas.UseVisualStyleBackColor = true;
			this.rbtnModelloGas.CheckedChanged += new System.EventHandler(this.rbtnModelloGas_CheckedChanged);
			// 
			// rbtnSchematicoGas
			// 
			this.rbtnSchematicoGas.AutoSize = true;
			this.rbtnSchematicoGas.Checked = true;
			this.rbtnSchematicoGas.Location = new System.Drawing.Point(15, 19);
			this.rbtnSchematicoGas.Name = "rbtnSchematicoGas";
			this.rbtnSchematicoGas.Size = new System.Drawing.Size(64, 17);
			this.rbtnSchematicoGas.TabIndex = 27;
			this.rbtnSchematicoGas.TabStop = true;
			this.rbtnSchematicoGas.Text = "Schema";
			this.rbtnSchematicoGas.UseVisualStyleBackColor = true;
			// 
			// lblMontantiGas
			// 
			this.lblMontantiGas.AutoSize = true;
			this.lblMontantiGas.Location = new System.Drawing.Point(18, 101);
			this.lblMontantiGas.Name = "lblMontantiGas";
			this.lblMontantiGas.Size = new System.Drawing.Size(101, 13);
			this.lblMontantiGas.TabIndex = 34;
			this.lblMontantiGas.Text = "Numero di montanti:";
			// 
			// numMontantiGas
			// 
			this.numMontantiGas.Location = new System.Drawing.Point(123, 99);
			this.numMontantiGas.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numMontantiGas.Name = "numMontantiGas";
			this.numMontantiGas.Size = new System.Drawing.Size(75, 20);
			this.numMontantiGas.TabIndex = 33;
			this.numMontantiGas.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(19, 71);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(83, 13);
			this.label6.TabIndex = 32;
			this.label6.Text = "Numero di piani:";
			// 
			// numPianiGasflux
			// 
			this.numPianiGasflux.Location = new System.Drawing.Point(121, 69);
			this.numPianiGasflux.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numPianiGasflux.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numPianiGasflux.Name = "numPianiGasflux";
			this.numPianiGasflux.Size = new System.Drawing.Size(75, 20);
			this.numPianiGasflux.TabIndex = 31;
			this.numPianiGasflux.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			// 
			// tabCamini
			// 
			this.tabCamini.Controls.Add(this.groupBox5);
			this.tabCamini.Controls.Add(this.lblCamini);
			this.tabCamini.Controls.Add(this.numCamini);
			this.tabCamini.Controls.Add(this.label7);
			this.tabCamini.Controls.Add(this.numPianiCamini);
			this.tabCamini.Location = new System.Drawing.Point(4, 22);
			this.tabCamini.Name = "tabCamini";
			this.tabCamini.Size = new System.Drawing.Size(411, 381);
			this.tabCamini.TabIndex = 15;
			this.tabCamini.Text = "Smaltimento fumi";
			this.tabCamini.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.rbtnModelloFumi);
			this.groupBox5.Controls.Add(this.rbtnSchematicoFumi);
			this.groupBox5.Location = new System.Drawing.Point(8, 3);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(243, 45);
			this.groupBox5.TabIndex = 34;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Modalità di utilizzo";
			// 
			// rbtnModelloFumi
			// 
			this.rbtnModelloFumi.AutoSize = true;
			this.rbtnModelloFumi.Location = new System.Drawing.Point(118, 19);
			this.rbtnModelloFumi.Name = "rbtnModelloFumi";
			this.rbtnModelloFumi.Size = new System.Drawing.Size(62, 17);
			this.rbtnModelloFumi.TabIndex = 28;
			this.rbtnModelloFumi.Text = "Modello";
			this.rbtnModelloFumi.UseVisualStyleBackColor = true;
			this.rbtnModelloFumi.CheckedChanged += new System.EventHandler(this.rbtnModelloFumi_CheckedChanged);
			// 
			// rbtnSchematicoFumi
			// 
			this.rbtnSchematicoFumi.AutoSize = true;
			this.rbtnSchematicoFumi.Checked = true;
			this.rbtnSchematicoFumi.Location = new System.Drawing.Point(15, 19);
			this.rbtnSchematicoFumi.Name = "rbtnSchematicoFumi";
			this.rbtnSchematicoFumi.Size = new System.Drawing.Size(64, 17);
			this.rbtnSchematicoFumi.TabIndex = 27;
			this.rbtnSchematicoFumi.TabStop = true;
			this.rbtnSchematicoFumi.Text = "Schema";
			this.rbtnSchematicoFumi.UseVisualStyleBackColor = true;
			// 
			// lblCamini
			// 
			this.lblCamini.AutoSize = true;
			this.lblCamini.Location = new System.Drawing.Point(6, 83);
			this.lblCamini.Name = "lblCamini";
			this.lblCamini.Size = new System.Drawing.Size(91, 13);
			this.lblCamini.TabIndex = 33;
			this.lblCamini.Text = "Numero di camini:";
			// 
			// numCamini
			// 
			this.numCamini.Location = new System.Drawing.Point(103, 81);
			this.numCamini.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numCamini.Name = "numCamini";
			this.numCamini.Size = new System.Drawing.Size(75, 20);
			this.numCamini.TabIndex = 32;
			this.numCamini.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(5, 56);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(83, 13);
			this.label7.TabIndex = 31;
			this.label7.Text = "Numero di piani:";
			// 
			// numPianiCamini
			// 
			this.numPianiCamini.Location = new System.Drawing.Point(103, 54);
			this.numPianiCamini.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numPianiCamini.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numPianiCamini.Name = "numPianiCamini";
			this.numPianiCamini.Size = new System.Drawing.Size(75, 20);
			this.numPianiCamini.TabIndex = 30;
			this.numPianiCamini.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			// 
			// tabElektrico
			// 
			this.tabElektrico.Location = new System.Drawing.Point(4, 22);
			this.tabElektrico.Name = "tabElektrico";
			this.tabElektrico.Size = new System.Drawing.Size(411, 381);
			this.tabElektrico.TabIndex = 11;
			this.tabElektrico.Text = "Elettrico";
			this.tabElektrico.UseVisualStyleBackColor = true;
			// 
			// tabDepurazione
			// 
			this.tabDepurazione.Controls.Add(this.label16);
			this.tabDepurazione.Controls.Add(this.numSST);
			this.tabDepurazione.Controls.Add(this.label15);
			this.tabDepurazione.Controls.Add(this.numFosforo);
			this.tabDepurazione.Controls.Add(this.label14);
			this.tabDepurazione.Controls.Add(this.numAzoto);
			this.tabDepurazione.Controls.Add(this.label13);
			this.tabDepurazione.Controls.Add(this.numCidr);
			this.tabDepurazione.Controls.Add(this.label12);
			this.tabDepurazione.Controls.Add(this.numBOD);
			this.tabDepurazione.Controls.Add(this.label11);
			this.tabDepurazione.Controls.Add(this.numAbEq);
			this.tabDepurazione.Controls.Add(this.groupBox7);
			this.tabDepurazione.Controls.Add(this.groupBox6);
			this.tabDepurazione.Location = new System.Drawing.Point(4, 22);
			this.tabDepurazione.Name = "tabDepurazione";
			this.tabDepurazione.Padding = new System.Windows.Forms.Padding(3);
			this.tabDepurazione.Size = new System.Drawing.Size(411, 381);
			this.tabDepurazione.TabIndex = 17;
			this.tabDepurazione.Text = "Depurazione";
			this.tabDepurazione.UseVisualStyleBackColor = true;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(16, 287);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(226, 13);
			this.label16.TabIndex = 45;
			this.label16.Text = "Carico specifico di solidi sospesi totali [g/ab d]:";
			// 
			// numSST
			// 
			this.numSST.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numSST.Location = new System.Drawing.Point(247, 285);
			this.numSST.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numSST.Name = "numSST";
			this.numSST.Size = new System.Drawing.Size(75, 20);
			this.numSST.TabIndex = 44;
			this.numSST.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(16, 261);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(174, 13);
			this.label15.TabIndex = 43;
			this.label15.Text = "Carico specifico fosforo  [g P/ab d]:";
			// 
			// numFosforo
			// 
			this.numFosforo.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numFosforo.Location = new System.Drawing.Point(247, 259);
			this.numFosforo.Name = "numFosforo";
			this.numFosforo.Size = new System.Drawing.Size(75, 20);
			this.numFosforo.TabIndex = 42;
			this.numFosforo.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(16, 235);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(216, 13);
			this.label14.TabIndex = 41;
			this.label14.Text = "Carico specifico composti azotati [g N/ab d]:";
			// 
			// numAzoto
			// 
			this.numAzoto.DecimalPlaces = 2;
			this.numAzoto.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numAzoto.Location = new System.Drawing.Point(247, 233);
			this.numAzoto.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numAzoto.Name = "numAzoto";
			this.numAzoto.Size = new System.Drawing.Size(75, 20);
			this.numAzoto.TabIndex = 40;
			this.numAzoto.Value = new decimal(new int[] {
            22,
            0,
            0,
            65536});
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(16, 209);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(174, 13);
			this.label13.TabIndex = 39;
			this.label13.Text = "Carico idraulico specifico [litri/ab d]:";
			// 
			// numCidr
			// 
			this.numCidr.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numCidr.Location = new System.Drawing.Point(247, 207);
			this.numCidr.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numCidr.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.numCidr.Name = "numCidr";
			this.numCidr.Size = new System.Drawing.Size(75, 20);
			this.numCidr.TabIndex = 38;
			this.numCidr.Value = new decimal(new int[] {
            160,
            0,
            0,
            0});
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(16, 182);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(202, 13);
			this.label12.TabIndex = 37;
			this.label12.Text = "Carico organico specifico [g BOD5/ab d]:";
			// 
			// numBOD
			// 
			this.numBOD.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numBOD.Location = new System.Drawing.Point(247, 180);
			this.numBOD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numBOD.Name = "numBOD";
			this.numBOD.Size = new System.Drawing.Size(75, 20);
			this.numBOD.TabIndex = 36;
			this.numBOD.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(16, 75);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(99, 13);
			this.label11.TabIndex = 35;
			this.label11.Text = "Abitanti equivalenti:";
			// 
			// numAbEq
			// 
			this.numAbEq.Increment = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.numAbEq.Location = new System.Drawing.Point(137, 73);
			this.numAbEq.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.numAbEq.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.numAbEq.Name = "numAbEq";
			this.numAbEq.Size = new System.Drawing.Size(75, 20);
			this.numAbEq.TabIndex = 34;
			this.numAbEq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.radioFiltriPerc);
			this.groupBox7.Controls.Add(this.radioFanghiAttivi);
			this.groupBox7.Location = new System.Drawing.Point(19, 113);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(243, 45);
			this.groupBox7.TabIndex = 33;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Tipo di impianto";
			// 
			// radioFiltriPerc
			// 
			this.radioFiltriPerc.AutoSize = true;
			this.radioFiltriPerc.Location = new System.Drawing.Point(118, 19);
			this.radioFiltriPerc.Name = "radioFiltriPerc";
			this.radioFiltriPerc.Size = new System.Drawing.Size(95, 17);
			this.radioFiltriPerc.TabIndex = 28;
			this.radioFiltriPerc.Text = "Filtri percolatori";
			this.radioFiltriPerc.UseVisualStyleBackColor = true;
			// 
			// radioFanghiAttivi
			// 
			this.radioFanghiAttivi.AutoSize = true;
			this.radioFanghiAttivi.Checked = true;
			this.radioFanghiAttivi.Location = new System.Drawing.Point(15, 19);
			this.radioFanghiAttivi.Name = "radioFanghiAttivi";
			this.radioFanghiAttivi.Size = new System.Drawing.Size(89, 17);
			this.radioFanghiAttivi.TabIndex = 27;
			this.radioFanghiAttivi.TabStop = true;
			this.radioFanghiAttivi.Text = "A fanghi attivi";
			this.radioFanghiAttivi.UseVisualStyleBackColor = true;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.radioFgnSeparata);
			this.groupBox6.Controls.Add(this.radioFgnMista);
			this.groupBox6.Location = new System.Drawing.Point(19, 15);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(243, 45);
			this.groupBox6.TabIndex = 32;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Tipo di fognatura";
			// 
			// radioFgnSeparata
			// 
			this.radioFgnSeparata.AutoSize = true;
			this.radioFgnSeparata.Location = new System.Drawing.Point(118, 19);
			this.radioFgnSeparata.Name = "radioFgnSeparata";
			this.radioFgnSeparata.Size = new System.Drawing.Size(68, 17);
			this.radioFgnSeparata.TabIndex = 28;
			this.radioFgnSeparata.Text = "Separata";
			this.radioFgnSeparata.UseVisualStyleBackColor = true;
			// 
			// radioFgnMista
			// 
			this.radioFgnMista.AutoSize = true;
			this.radioFgnMista.Checked = true;
			this.radioFgnMista.Location = new System.Drawing.Point(15, 19);
			this.radioFgnMista.Name = "radioFgnMista";
			this.radioFgnMista.Size = new System.Drawing.Size(50, 17);
			this.radioFgnMista.TabIndex = 27;
			this.radioFgnMista.TabStop = true;
			this.radioFgnMista.Text = "Mista";
			this.radioFgnMista.UseVisualStyleBackColor = true;
			// 
			// frmWizardImp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(419, 452);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmWizardImp";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Wizard per la creazione dell\'impianto";
			this.Load += new System.EventHandler(this.frmWizardEdiMod_Load);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.WizardTabControl.ResumeLayout(false);
			this.tabReflux.ResumeLayout(false);
			this.tabReflux.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numColonneScarico)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiReflux)).EndInit();
			this.tabIdrosan.ResumeLayout(false);
			this.tabIdrosan.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMontanti)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiIdroSan)).EndInit();
			this.tabMeteor.ResumeLayout(false);
			this.tabMeteor.PerformLayout();
			this.grpModalitaMeteor.ResumeLayout(false);
			this.grpModalitaMeteor.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSupCopertura)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPluviali)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiMeteor)).EndInit();
			this.tabThermo.ResumeLayout(false);
			this.tabThermo.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMontantiTermico)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiThermo)).EndInit();
			this.tabFirestop.ResumeLayout(false);
			this.tabFirestop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMontantiAntincendio)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiFireStop)).EndInit();
			this.ImpAnt_AlimentazioneGroupBox.ResumeLayout(false);
			this.ImpAnt_AlimentazioneGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHPresa)).EndInit();
			this.tabGasflux.ResumeLayout(false);
			this.tabGasflux.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMontantiGas)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiGasflux)).EndInit();
			this.tabCamini.ResumeLayout(false);
			this.tabCamini.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCamini)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPianiCamini)).EndInit();
			this.tabDepurazione.ResumeLayout(false);
			this.tabDepurazione.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numFosforo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numAzoto)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCidr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBOD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numAbEq)).EndInit();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.ResumeLayout(false);

        }
		#endregion

	}
}
