namespace melnoMex
{
    using System;
    using System.Windows.Forms;
    using selbeZa;
    using System.Collections.Generic;

    /// <summary>
    /// ACTIVESHAPE Wizard della rete in dotNet
    /// </summary>
    public class frmWizardDefNet : System.Windows.Forms.Form
	{
        /// <summary>
        /// Oggetto di riferimento per la creazione del wizard (che contiene i dati definiti dall'utente)
        /// </summary>
        public csiObject csiObj = null;

        /// <summary>
        /// Riferimento al componente di riferimento dell'oggetto
        /// </summary>
        public csiComponent component = null;

        /// <summary>
        /// Dati del wizard del drenaggio di riferimento
        /// </summary>
        public csiWizardDataDefNet data = null;

        /// <summary>
        /// Canale di default
        /// </summary>
        public selbeZa.csiCanale canaleDefault = null;
        #region VARIABILI DI WINDOWS
        private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button SkypButton;
		private System.Windows.Forms.Button PreviousButton;
		private System.Windows.Forms.Button EndButton;
		private System.Windows.Forms.Button NextButton;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.TabControl WizardTabControl;
		private System.Windows.Forms.TabPage StartTabPage;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TabPage ReteTabPage;
		private System.Windows.Forms.TextBox NomeTextBox;
		private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox TipoComboBox;
        private System.Windows.Forms.TabPage TipologieTabPage;
        private System.Windows.Forms.Label TipologieProgettoLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label CategorieProgettoLabel;
        private System.Windows.Forms.ComboBox CategorieProgettoComboBox;
        private System.Windows.Forms.Button SelezioneTipologieButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage CanaleTabPage;
        private System.Windows.Forms.TabPage ReadyTabPage;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TabPage CalcoloTabPage;
        private System.Windows.Forms.GroupBox LegPio1GroupBox;
        private System.Windows.Forms.NumericUpDown LegPio1n_NumericUpDown;
        private System.Windows.Forms.NumericUpDown LegPio1a_NumericUpDown;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox LegPio3GroupBox;
        private System.Windows.Forms.NumericUpDown LegPio3m_NumericUpDown;
        private System.Windows.Forms.NumericUpDown LegPio3b_NumericUpDown;
        private System.Windows.Forms.NumericUpDown LegPio3a_NumericUpDown;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox LegPio2GroupBox;
        private System.Windows.Forms.NumericUpDown LegPio2to_NumericUpDown;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown LegPio2n1_NumericUpDown;
        private System.Windows.Forms.NumericUpDown LegPio2n_NumericUpDown;
        private System.Windows.Forms.NumericUpDown LegPio2a1_NumericUpDown;
        private System.Windows.Forms.NumericUpDown LegPio2a_NumericUpDown;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label LegPioLabel;
        private System.Windows.Forms.ComboBox LegPioComboBox;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox CategoriaComboBox;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox TipoCanaleComboBox;
        private System.Windows.Forms.GroupBox DatiPioggiaCorrivazioneGroupBox;
        private System.Windows.Forms.NumericUpDown TrNumericUpDown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox DatiPioggiaInvasoGroupBox;
        private System.Windows.Forms.NumericUpDown WpNumericUpDown;
        private System.Windows.Forms.Label label25;
        private System.ComponentModel.IContainer components = null;
		#endregion

		/// <summary>
		/// Costruttore
		/// </summary>
		public frmWizardDefNet()
		{
			//
			// Necessario per il supporto di Progettazione di Windows Form
			//
			InitializeComponent();
		}

		private void frmWizardDefNet_Load(object sender, System.EventArgs e)
		{
			component = csiObj.component;
			data = csiObj.getWizardData() as csiWizardDataDefNet;

			NomeTextBox.Text = data.Nome;
			TipoComboBox.Text = data.Tipo;

			LegPioComboBox.SelectedIndex = 0;

			canaleDefault = component.getObject(127) as selbeZa.csiCanale;
			if (!Equals(canaleDefault, null))
			{
				canaleDefault.createDataRow(false);
				canaleDefault.init();
				canaleDefault.setDefault();
			}
			data.canale = canaleDefault;

			TipoCanaleComboBox.Items.Clear();
			csiObject[] foc = component.getObjectsFS((int)edsObjList.ListTipologie, "Categoria LIKE 'Manufatti.canali%'", "");
			if (Equals(foc, null) && !Equals(component.cmpTipologie, null))
				foc = (csiObject[])component.cmpTipologie.getObjectsFS((int)edsObjList.ListTipologie, "Categoria LIKE 'Manufatti.canali%'", "");
			if (!Equals(foc, null))
				foreach (csiObject oc in foc)
					TipoCanaleComboBox.Items.Add(oc);
			if (TipoCanaleComboBox.Items.Count > 0)
				TipoCanaleComboBox.SelectedIndex = 0;

			LoadData();
            
			if (!data.bCalc)
			{
				LegPioLabel.Visible = false;
				LegPioComboBox.Visible = false;
				LegPio1GroupBox.Visible = false;
                LegPio2GroupBox.Visible = false;
                LegPio3GroupBox.Visible = false;
			}

			checkButtons();
		}

		private void LoadData()
		{
			try
			{
                WpNumericUpDown.Value = System.Convert.ToInt16(data.canale.getVarD("Wp"));
                

                LegPioComboBox.Items.Clear();
                LegPioComboBox.Items.AddRange((object[])selbeZa.LegPio._ListofTipoLeggePioggia);
                LegPioComboBox.SelectedIndex = data.legpio;

                LegPio1a_NumericUpDown.Value = System.Convert.ToDecimal(data.legpio1_a);
                LegPio1n_NumericUpDown.Value = System.Convert.ToDecimal(data.legpio1_n);

                LegPio2a_NumericUpDown.Value = System.Convert.ToDecimal(data.legpio2_a);
                LegPio2n_NumericUpDown.Value = System.Convert.ToDecimal(data.legpio2_n);
                LegPio2to_NumericUpDown.Value = System.Convert.ToDecimal(data.legpio2_to);
                LegPio2a1_NumericUpDown.Value = System.Convert.ToDecimal(data.legpio2_a1);
                LegPio2n1_NumericUpDown.Value = System.Convert.ToDecimal(data.legpio2_n1);

                LegPio3a_NumericUpDown.Value = System.Convert.ToDecimal(data.legpio3_a);
                LegPio3b_NumericUpDown.Value = System.Convert.ToDecimal(data.legpio3_b);
                LegPio3m_NumericUpDown.Value = System.Convert.ToDecimal(data.legpio3_m);

            }
            catch (System.Exception ) {
			}
        }

		private void checkButtons()
		{
			PreviousButton.Enabled = (WizardTabControl.SelectedIndex > 0);
			NextButton.Enabled = (WizardTabControl.SelectedIndex < (WizardTabControl.TabCount-1));
			EndButton.Enabled = (WizardTabControl.SelectedIndex == (WizardTabControl.TabCount-1));
		}

		private void onUpdate()
		{
				data.Nome = NomeTextBox.Text;
				data.Tipo = TipoComboBox.Text;
            try
            {
                if (TipoCanaleComboBox.SelectedItem != null)
                    data.canale.Tipologia = ((csiTipologia)TipoCanaleComboBox.SelectedItem).Nome;

                if (data.bCalc)
                {
                    if (TipoCanaleComboBox.SelectedItem != null)
                        canaleDefault.Tipologia = component.getTipologia(TipoCanaleComboBox.Text).Nome;

                    canaleDefault.Wp = Convert.ToDouble(WpNumericUpDown.Value);
                    component.setDefaultObject(canaleDefault);
                    if (LegPioComboBox.SelectedIndex >= 0)
                        data.legpio = LegPioComboBox.SelectedIndex;
                    else
                        data.legpio = 0;

                    data.legpio1_a = Convert.ToDouble(LegPio1a_NumericUpDown.Value);
                    data.legpio1_n = Convert.ToDouble(LegPio1n_NumericUpDown.Value);

                    data.legpio2_a = Convert.ToDouble(LegPio2a_NumericUpDown.Value);
                    data.legpio2_n = Convert.ToDouble(LegPio2n_NumericUpDown.Value);
                    data.legpio2_to = Convert.ToDouble(LegPio2to_NumericUpDown.Value);
                    data.legpio2_a1 = Convert.ToDouble(LegPio2a1_NumericUpDown.Value);
                    data.legpio2_n1 = Convert.ToDouble(LegPio2n1_NumericUpDown.Value);

                    data.legpio3_a = Convert.ToDouble(LegPio3a_NumericUpDown.Value);
                    data.legpio3_b = Convert.ToDouble(LegPio3b_NumericUpDown.Value);
                    data.legpio3_m = Convert.ToDouble(LegPio3m_NumericUpDown.Value);
                }
            }catch  {
				}
        }

		// Chiamata su selezione tab di inizio (StartTabPage) del Wizard
		private void onStartPage()
		{
		}

		// Chiamata su selezione tab (RetePage) del Wizard
		private void onRetePage()
		{
		}


		// Chiamata su selezione tab (TipologiePage) del Wizard
		private void onTipologiePage()
		{
			LoadCategorieProgetto();
		}

		// Chiamata su selezione tab del calcolo (CalcoloPage) del Wizard
		private void onCalcoloPage()
		{
			if (!data.bCalc)
            {
                DatiPioggiaInvasoGroupBox.Visible = false;
                DatiPioggiaCorrivazioneGroupBox.Visible = false;
                LegPioLabel.Visible = false;
				LegPioComboBox.Visible = false;
				LegPio1GroupBox.Visible = false;
                LegPio2GroupBox.Visible = false;
                LegPio3GroupBox.Visible = false;
            }
			else
			{
                DatiPioggiaInvasoGroupBox.Visible = true;
                DatiPioggiaCorrivazioneGroupBox.Visible = false;
                LegPioComboBox.Visible = true;
				LegPioLabel.Visible = LegPioComboBox.Visible;
				LegPio1GroupBox.Visible = LegPioComboBox.Visible && LegPioComboBox.SelectedIndex == 0;
                LegPio2GroupBox.Visible = LegPioComboBox.Visible && LegPioComboBox.SelectedIndex == 1;
                LegPio3GroupBox.Visible = LegPioComboBox.Visible && LegPioComboBox.SelectedIndex == 2;
            }
		}
        
		// Chiamata su selezione tab (CanalePage) del Wizard
		private void onCanalePage()
		{
			LoadTipologieCanale();
		}

		// Chiamata su selezione tab (SimulazionePage) del Wizard
		private void onSimulazionePage()
		{
		}

		// Chiamata su selezione tab (ReadyPage) del Wizard
		private void onReadyPage()
		{
		}


		private void LoadTipologieCanale()
		{
			if ((!Equals(component, null)))
			{
				CategoriaComboBox.Items.Clear();
				csiObject[] fo = component.getObjectsFS((int)edsObjList.ListTipologieCanaleModello1, "Descrizione LIKE 'Manufatti.canali%'", "");
				if (Equals(fo, null) && !Equals(component.cmpTipologie, null))
					fo = (csiObject[])component.cmpTipologie.getObjectsFS((int)edsObjList.ListTipologieCanaleModello1, "Descrizione LIKE 'Manufatti.canali%'", "");
				if (!Equals(fo, null))
					foreach (csiObject o in fo)
						CategoriaComboBox.Items.Add(o);
				if (CategoriaComboBox.Items.Count > 0)
					CategoriaComboBox.SelectedIndex = 0;
			}
		}

		private void LoadCategorieProgetto()
		{
			if ((!Equals(component, null)))
			{
				CategorieProgettoComboBox.Items.Clear();
				string[] fo = new string[0];
                fo = component.fillStringList(fo, (int)edsObjList.ListCategoriaTipologieModello1, "Descrizione", false);
                List<string> fo1 = new List<string>(fo);
                fo1.Remove("(non assegnato)");

				CategorieProgettoComboBox.Items.AddRange((object[])fo1.ToArray());
				if (CategorieProgettoComboBox.Items.Count > 0)
					CategorieProgettoComboBox.SelectedIndex = 0;
				CategorieProgettoLabel.Text = "Categorie(" + fo.Length.ToString() + "):";
				int tc = component.getDataCount((int)edsObjList.ListTipologie);
                TipologieProgettoLabel.Text = "Tipologie(" + tc.ToString() + "):";
            }
		}


        // Chiamata su click del pulsante NextButton.
        private void NextButton_Click(object sender, System.EventArgs e)
		{
			// salva i dati
			onUpdate();
			// va avanti
			WizardTabControl.SelectedIndex = (WizardTabControl.SelectedIndex + 1);
			checkButtons();
		}

		// Chiamata su click del pulsante PreviousButton
		private void PreviousButton_Click(object sender, System.EventArgs e)
		{
			// salva i dati
			onUpdate();
			// va indietro
			WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Visible = false;
			WizardTabControl.SelectedIndex = (WizardTabControl.SelectedIndex - 1);
			WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Visible = true;
			checkButtons();
		}

		private void EndButton_Click(object sender, System.EventArgs e)
		{
			csiObj.setWizardData(data);

			// termina
			Close();
		}

		// Chiamata su click del pulsante SkypButton
		private void SkypButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void LegPioComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (data.bCalc)
            {
                LegPio1GroupBox.Visible = LegPioComboBox.SelectedIndex == 0;
                LegPio2GroupBox.Visible = LegPioComboBox.SelectedIndex == 1;
                LegPio3GroupBox.Visible = LegPioComboBox.SelectedIndex == 2;
            }
		}

		private void SelezioneTipologieButton_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
			ofd.FileName = "";
			ofd.DefaultExt = "xml";
			csiObject o = component.getObject((int)edsObjList.ListTipologie);
			if (Equals(o, null))
				return;
			ofd.Filter = o.getFilterImportData((int)edsMatrButt.MTDefault);
			if (!o.getDefaultImportDataFolder((int)edsMatrButt.MTDefault).Equals(""))
				ofd.InitialDirectory = o.getDefaultImportDataFolder((int)edsMatrButt.MTDefault);
			ofd.Title = "Selezionare file da cui importare i dati";
			if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				csiActionCommand ac = new csiActionCommand(component, this);
				try
				{
					if (!Equals(o, null))
					{
						if (o.loadExternalData(ofd.FileName))
							LoadCategorieProgetto();
					}
				}
				catch (System.Exception ex)
				{
                    ac.ShowError("Impossibile importare i dati: " + ex.Message);
				}
				
			}
		}

		private void CategorieProgettoComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
        }

		private void CategoriaComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TipoCanaleComboBox.Items.Clear();
			string categoria = CategoriaComboBox.Text.Replace("'", "''");
			csiObject[] foc = component.getObjectsFS((int)edsObjList.ListTipologie, "Categoria = '" + categoria + "'", "");
            if (Equals(foc, null) && !Equals(component.cmpTipologie, null))
				foc = (csiObject[])component.cmpTipologie.getObjectsFS((int)edsObjList.ListTipologie, "Categoria = '" + categoria + "'", "");
			if (!Equals(foc, null))
			foreach (csiObject oc in foc)
						TipoCanaleComboBox.Items.Add(oc);
			if (TipoCanaleComboBox.Items.Count > 0)
				TipoCanaleComboBox.SelectedIndex = 0;
		}

        private void WizardTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			System.String PageName = WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Name;

			switch (PageName)
			{
				case "TipologieTabPage":
                    selbeZa.csiActionCommand.ShowTutor(component,this, "wizard.retedeflusso.tipologie",false);
					onTipologiePage();
                    break;
				case "ReteTabPage":
                    selbeZa.csiActionCommand.ShowTutor(component,this, "wizard.retedeflusso.rete",false);
					onRetePage();
                    break;
				case "CalcoloTabPage":
                    selbeZa.csiActionCommand.ShowTutor(component, this, "wizard.retedeflusso.calcolo", false);
					onCalcoloPage();
                    break;
				case "CanaleTabPage":
                    selbeZa.csiActionCommand.ShowTutor(component, this, "wizard.retedeflusso.collettore", false);
					onCanalePage();
                    break;
                case "SimulazioneTabPage":
                    selbeZa.csiActionCommand.HideTutor(component, this);
                    onSimulazionePage();
                    break;
                case "ReadyTabPage":
                    selbeZa.csiActionCommand.HideTutor(component, this);
                    onReadyPage();
                    break;
                case "StartTabPage":
                    selbeZa.csiActionCommand.HideTutor(component, this);
                    onStartPage();
					break;
			}
		}
        #region Codice generato da Progettazione Windows Form
        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWizardDefNet));
            this.panel1 = new System.Windows.Forms.Panel();
            this.SkypButton = new System.Windows.Forms.Button();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.EndButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.WizardTabControl = new System.Windows.Forms.TabControl();
            this.StartTabPage = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.ReteTabPage = new System.Windows.Forms.TabPage();
            this.NomeTextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.TipoComboBox = new System.Windows.Forms.ComboBox();
            this.TipologieTabPage = new System.Windows.Forms.TabPage();
            this.TipologieProgettoLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.CategorieProgettoLabel = new System.Windows.Forms.Label();
            this.CategorieProgettoComboBox = new System.Windows.Forms.ComboBox();
            this.SelezioneTipologieButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.CalcoloTabPage = new System.Windows.Forms.TabPage();
            this.LegPio1GroupBox = new System.Windows.Forms.GroupBox();
            this.LegPio1n_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio1a_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.LegPio3GroupBox = new System.Windows.Forms.GroupBox();
            this.LegPio3m_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio3b_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio3a_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label24 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.LegPio2GroupBox = new System.Windows.Forms.GroupBox();
            this.LegPio2to_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.LegPio2n1_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio2n_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio2a1_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio2a_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.LegPioLabel = new System.Windows.Forms.Label();
            this.LegPioComboBox = new System.Windows.Forms.ComboBox();
            this.CanaleTabPage = new System.Windows.Forms.TabPage();
            this.label33 = new System.Windows.Forms.Label();
            this.CategoriaComboBox = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.TipoCanaleComboBox = new System.Windows.Forms.ComboBox();
            this.DatiPioggiaCorrivazioneGroupBox = new System.Windows.Forms.GroupBox();
            this.TrNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.DatiPioggiaInvasoGroupBox = new System.Windows.Forms.GroupBox();
            this.WpNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label25 = new System.Windows.Forms.Label();
            this.ReadyTabPage = new System.Windows.Forms.TabPage();
            this.label14 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.WizardTabControl.SuspendLayout();
            this.StartTabPage.SuspendLayout();
            this.ReteTabPage.SuspendLayout();
            this.TipologieTabPage.SuspendLayout();
            this.CalcoloTabPage.SuspendLayout();
            this.LegPio1GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio1n_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio1a_NumericUpDown)).BeginInit();
            this.LegPio3GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3m_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3b_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3a_NumericUpDown)).BeginInit();
            this.LegPio2GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2to_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2n1_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2n_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2a1_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2a_NumericUpDown)).BeginInit();
            this.CanaleTabPage.SuspendLayout();
            this.DatiPioggiaCorrivazioneGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrNumericUpDown)).BeginInit();
            this.DatiPioggiaInvasoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WpNumericUpDown)).BeginInit();
            this.ReadyTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SkypButton);
            this.panel1.Controls.Add(this.PreviousButton);
            this.panel1.Controls.Add(this.EndButton);
            this.panel1.Controls.Add(this.NextButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 489);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(545, 55);
            this.panel1.TabIndex = 3;
            // 
            // SkypButton
            // 
            this.SkypButton.Location = new System.Drawing.Point(5, 4);
            this.SkypButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.SkypButton.Name = "SkypButton";
            this.SkypButton.Size = new System.Drawing.Size(95, 43);
            this.SkypButton.TabIndex = 3;
            this.SkypButton.Text = "Salta";
            this.SkypButton.UseVisualStyleBackColor = true;
            this.SkypButton.Click += new System.EventHandler(this.SkypButton_Click);
            // 
            // PreviousButton
            // 
            this.PreviousButton.Location = new System.Drawing.Point(147, 4);
            this.PreviousButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(93, 43);
            this.PreviousButton.TabIndex = 2;
            this.PreviousButton.Text = "< Indietro ";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // EndButton
            // 
            this.EndButton.Location = new System.Drawing.Point(455, 4);
            this.EndButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.EndButton.Name = "EndButton";
            this.EndButton.Size = new System.Drawing.Size(88, 43);
            this.EndButton.TabIndex = 1;
            this.EndButton.Text = "Fine";
            this.EndButton.UseVisualStyleBackColor = true;
            this.EndButton.Click += new System.EventHandler(this.EndButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Location = new System.Drawing.Point(248, 4);
            this.NextButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(89, 43);
            this.NextButton.TabIndex = 0;
            this.NextButton.Text = "Avanti >";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // panel3
            // 
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel3.Controls.Add(this.WizardTabControl);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(545, 544);
            this.panel3.TabIndex = 4;
            // 
            // WizardTabControl
            // 
            this.WizardTabControl.Controls.Add(this.StartTabPage);
            this.WizardTabControl.Controls.Add(this.ReteTabPage);
            this.WizardTabControl.Controls.Add(this.TipologieTabPage);
            this.WizardTabControl.Controls.Add(this.CalcoloTabPage);
            this.WizardTabControl.Controls.Add(this.CanaleTabPage);
            this.WizardTabControl.Controls.Add(this.ReadyTabPage);
            this.WizardTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardTabControl.Location = new System.Drawing.Point(0, 0);
            this.WizardTabControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.WizardTabControl.Name = "WizardTabControl";
            this.WizardTabControl.Padding = new System.Drawing.Point(0, 0);
            this.WizardTabControl.SelectedIndex = 0;
            this.WizardTabControl.Size = new System.Drawing.Size(545, 544);
            this.WizardTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.WizardTabControl.TabIndex = 0;
            this.WizardTabControl.TabStop = false;
            this.WizardTabControl.SelectedIndexChanged += new System.EventHandler(this.WizardTabControl_SelectedIndexChanged);
            // 
            // StartTabPage
            // 
            this.StartTabPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("StartTabPage.BackgroundImage")));
            this.StartTabPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.StartTabPage.Controls.Add(this.label13);
            this.StartTabPage.Location = new System.Drawing.Point(4, 25);
            this.StartTabPage.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.StartTabPage.Name = "StartTabPage";
            this.StartTabPage.Size = new System.Drawing.Size(537, 515);
            this.StartTabPage.TabIndex = 0;
            this.StartTabPage.Text = "AVVIO";
            this.StartTabPage.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(11, 437);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(216, 25);
            this.label13.TabIndex = 1;
            this.label13.Text = "CREA LA TUA RETE";
            // 
            // ReteTabPage
            // 
            this.ReteTabPage.Controls.Add(this.NomeTextBox);
            this.ReteTabPage.Controls.Add(this.label16);
            this.ReteTabPage.Controls.Add(this.label11);
            this.ReteTabPage.Controls.Add(this.TipoComboBox);
            this.ReteTabPage.Location = new System.Drawing.Point(4, 25);
            this.ReteTabPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ReteTabPage.Name = "ReteTabPage";
            this.ReteTabPage.Size = new System.Drawing.Size(537, 515);
            this.ReteTabPage.TabIndex = 3;
            this.ReteTabPage.Text = "RETE";
            this.ReteTabPage.UseVisualStyleBackColor = true;
            // 
            // NomeTextBox
            // 
            this.NomeTextBox.Location = new System.Drawing.Point(151, 16);
            this.NomeTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NomeTextBox.Name = "NomeTextBox";
            this.NomeTextBox.Size = new System.Drawing.Size(327, 22);
            this.NomeTextBox.TabIndex = 35;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(24, 20);
            this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(63, 20);
            this.label16.TabIndex = 34;
            this.label16.Text = "Nome:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(24, 53);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(70, 17);
            this.label11.TabIndex = 20;
            this.label11.Text = "Tipologia:";
            // 
            // TipoComboBox
            // 
            this.TipoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoComboBox.FormattingEnabled = true;
            this.TipoComboBox.Items.AddRange(new object[] {
            "rete di drenaggio",
            "rete di bonifica",
            "rete di bonifica meccanica"});
            this.TipoComboBox.Location = new System.Drawing.Point(151, 49);
            this.TipoComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TipoComboBox.Name = "TipoComboBox";
            this.TipoComboBox.Size = new System.Drawing.Size(219, 24);
            this.TipoComboBox.TabIndex = 19;
            // 
            // TipologieTabPage
            // 
            this.TipologieTabPage.Controls.Add(this.TipologieProgettoLabel);
            this.TipologieTabPage.Controls.Add(this.label7);
            this.TipologieTabPage.Controls.Add(this.label6);
            this.TipologieTabPage.Controls.Add(this.CategorieProgettoLabel);
            this.TipologieTabPage.Controls.Add(this.CategorieProgettoComboBox);
            this.TipologieTabPage.Controls.Add(this.SelezioneTipologieButton);
            this.TipologieTabPage.Controls.Add(this.label2);
            this.TipologieTabPage.Location = new System.Drawing.Point(4, 25);
            this.TipologieTabPage.Name = "TipologieTabPage";
            this.TipologieTabPage.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.TipologieTabPage.Size = new System.Drawing.Size(537, 515);
            this.TipologieTabPage.TabIndex = 11;
            this.TipologieTabPage.Text = "TIPOLOGIE";
            this.TipologieTabPage.UseVisualStyleBackColor = true;
            // 
            // TipologieProgettoLabel
            // 
            this.TipologieProgettoLabel.AutoSize = true;
            this.TipologieProgettoLabel.Location = new System.Drawing.Point(241, 176);
            this.TipologieProgettoLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.TipologieProgettoLabel.Name = "TipologieProgettoLabel";
            this.TipologieProgettoLabel.Size = new System.Drawing.Size(88, 17);
            this.TipologieProgettoLabel.TabIndex = 70;
            this.TipologieProgettoLabel.Text = "Tipologie(0):";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(119, 318);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(319, 17);
            this.label7.TabIndex = 69;
            this.label7.Text = "OPPURE UTILIZZARE QUELLE CONDIVISE";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(114, 289);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(344, 17);
            this.label6.TabIndex = 68;
            this.label6.Text = "POTETE SELEZIONARLE SUCCESSIVAMENTE";
            // 
            // CategorieProgettoLabel
            // 
            this.CategorieProgettoLabel.AutoSize = true;
            this.CategorieProgettoLabel.Location = new System.Drawing.Point(35, 140);
            this.CategorieProgettoLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CategorieProgettoLabel.Name = "CategorieProgettoLabel";
            this.CategorieProgettoLabel.Size = new System.Drawing.Size(91, 17);
            this.CategorieProgettoLabel.TabIndex = 67;
            this.CategorieProgettoLabel.Text = "Categorie(0):";
            // 
            // CategorieProgettoComboBox
            // 
            this.CategorieProgettoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategorieProgettoComboBox.FormattingEnabled = true;
            this.CategorieProgettoComboBox.Location = new System.Drawing.Point(143, 136);
            this.CategorieProgettoComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CategorieProgettoComboBox.Name = "CategorieProgettoComboBox";
            this.CategorieProgettoComboBox.Size = new System.Drawing.Size(318, 24);
            this.CategorieProgettoComboBox.TabIndex = 66;
            this.CategorieProgettoComboBox.SelectedIndexChanged += new System.EventHandler(this.CategorieProgettoComboBox_SelectedIndexChanged);
            // 
            // SelezioneTipologieButton
            // 
            this.SelezioneTipologieButton.Location = new System.Drawing.Point(232, 71);
            this.SelezioneTipologieButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.SelezioneTipologieButton.Name = "SelezioneTipologieButton";
            this.SelezioneTipologieButton.Size = new System.Drawing.Size(133, 43);
            this.SelezioneTipologieButton.TabIndex = 61;
            this.SelezioneTipologieButton.Text = "Seleziona...";
            this.SelezioneTipologieButton.UseVisualStyleBackColor = true;
            this.SelezioneTipologieButton.Click += new System.EventHandler(this.SelezioneTipologieButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(131, 31);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(343, 17);
            this.label2.TabIndex = 60;
            this.label2.Text = "SELEZIONATE LE TIPOLOGIE DI PROGETTO:";
            // 
            // CalcoloTabPage
            // 
            this.CalcoloTabPage.Controls.Add(this.LegPio1GroupBox);
            this.CalcoloTabPage.Controls.Add(this.LegPio3GroupBox);
            this.CalcoloTabPage.Controls.Add(this.LegPio2GroupBox);
            this.CalcoloTabPage.Controls.Add(this.LegPioLabel);
            this.CalcoloTabPage.Controls.Add(this.LegPioComboBox);
            this.CalcoloTabPage.Location = new System.Drawing.Point(4, 25);
            this.CalcoloTabPage.Name = "CalcoloTabPage";
            this.CalcoloTabPage.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.CalcoloTabPage.Size = new System.Drawing.Size(537, 515);
            this.CalcoloTabPage.TabIndex = 12;
            this.CalcoloTabPage.Text = "CALCOLO";
            this.CalcoloTabPage.UseVisualStyleBackColor = true;
            // 
            // LegPio1GroupBox
            // 
            this.LegPio1GroupBox.Controls.Add(this.LegPio1n_NumericUpDown);
            this.LegPio1GroupBox.Controls.Add(this.LegPio1a_NumericUpDown);
            this.LegPio1GroupBox.Controls.Add(this.label22);
            this.LegPio1GroupBox.Controls.Add(this.label23);
            this.LegPio1GroupBox.Location = new System.Drawing.Point(35, 70);
            this.LegPio1GroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio1GroupBox.Name = "LegPio1GroupBox";
            this.LegPio1GroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio1GroupBox.Size = new System.Drawing.Size(489, 132);
            this.LegPio1GroupBox.TabIndex = 57;
            this.LegPio1GroupBox.TabStop = false;
            this.LegPio1GroupBox.Text = "Parametri legge";
            // 
            // LegPio1n_NumericUpDown
            // 
            this.LegPio1n_NumericUpDown.DecimalPlaces = 2;
            this.LegPio1n_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LegPio1n_NumericUpDown.Location = new System.Drawing.Point(407, 35);
            this.LegPio1n_NumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio1n_NumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio1n_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio1n_NumericUpDown.Name = "LegPio1n_NumericUpDown";
            this.LegPio1n_NumericUpDown.Size = new System.Drawing.Size(63, 22);
            this.LegPio1n_NumericUpDown.TabIndex = 51;
            this.LegPio1n_NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LegPio1a_NumericUpDown
            // 
            this.LegPio1a_NumericUpDown.DecimalPlaces = 2;
            this.LegPio1a_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio1a_NumericUpDown.Location = new System.Drawing.Point(167, 34);
            this.LegPio1a_NumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio1a_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio1a_NumericUpDown.Name = "LegPio1a_NumericUpDown";
            this.LegPio1a_NumericUpDown.Size = new System.Drawing.Size(88, 22);
            this.LegPio1a_NumericUpDown.TabIndex = 50;
            this.LegPio1a_NumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(296, 38);
            this.label22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(98, 17);
            this.label22.TabIndex = 8;
            this.label22.Text = "Coefficiente n:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(23, 38);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(132, 17);
            this.label23.TabIndex = 6;
            this.label23.Text = "Coefficiente a [mm]:";
            // 
            // LegPio3GroupBox
            // 
            this.LegPio3GroupBox.Controls.Add(this.LegPio3m_NumericUpDown);
            this.LegPio3GroupBox.Controls.Add(this.LegPio3b_NumericUpDown);
            this.LegPio3GroupBox.Controls.Add(this.LegPio3a_NumericUpDown);
            this.LegPio3GroupBox.Controls.Add(this.label24);
            this.LegPio3GroupBox.Controls.Add(this.label20);
            this.LegPio3GroupBox.Controls.Add(this.label21);
            this.LegPio3GroupBox.Location = new System.Drawing.Point(35, 68);
            this.LegPio3GroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio3GroupBox.Name = "LegPio3GroupBox";
            this.LegPio3GroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio3GroupBox.Size = new System.Drawing.Size(489, 132);
            this.LegPio3GroupBox.TabIndex = 56;
            this.LegPio3GroupBox.TabStop = false;
            this.LegPio3GroupBox.Text = "Parametri legge";
            // 
            // LegPio3m_NumericUpDown
            // 
            this.LegPio3m_NumericUpDown.DecimalPlaces = 2;
            this.LegPio3m_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LegPio3m_NumericUpDown.Location = new System.Drawing.Point(393, 74);
            this.LegPio3m_NumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio3m_NumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio3m_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio3m_NumericUpDown.Name = "LegPio3m_NumericUpDown";
            this.LegPio3m_NumericUpDown.Size = new System.Drawing.Size(63, 22);
            this.LegPio3m_NumericUpDown.TabIndex = 55;
            this.LegPio3m_NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LegPio3b_NumericUpDown
            // 
            this.LegPio3b_NumericUpDown.DecimalPlaces = 2;
            this.LegPio3b_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LegPio3b_NumericUpDown.Location = new System.Drawing.Point(133, 74);
            this.LegPio3b_NumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio3b_NumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio3b_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio3b_NumericUpDown.Name = "LegPio3b_NumericUpDown";
            this.LegPio3b_NumericUpDown.Size = new System.Drawing.Size(63, 22);
            this.LegPio3b_NumericUpDown.TabIndex = 54;
            this.LegPio3b_NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LegPio3a_NumericUpDown
            // 
            this.LegPio3a_NumericUpDown.DecimalPlaces = 2;
            this.LegPio3a_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio3a_NumericUpDown.Location = new System.Drawing.Point(161, 39);
            this.LegPio3a_NumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio3a_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio3a_NumericUpDown.Name = "LegPio3a_NumericUpDown";
            this.LegPio3a_NumericUpDown.Size = new System.Drawing.Size(88, 22);
            this.LegPio3a_NumericUpDown.TabIndex = 52;
            this.LegPio3a_NumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(289, 80);
            this.label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(95, 17);
            this.label24.TabIndex = 10;
            this.label24.Text = "Esponente m:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(20, 76);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(98, 17);
            this.label20.TabIndex = 8;
            this.label20.Text = "Coefficiente b:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(20, 41);
            this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(132, 17);
            this.label21.TabIndex = 6;
            this.label21.Text = "Coefficiente a [mm]:";
            // 
            // LegPio2GroupBox
            // 
            this.LegPio2GroupBox.Controls.Add(this.LegPio2to_NumericUpDown);
            this.LegPio2GroupBox.Controls.Add(this.label10);
            this.LegPio2GroupBox.Controls.Add(this.LegPio2n1_NumericUpDown);
            this.LegPio2GroupBox.Controls.Add(this.LegPio2n_NumericUpDown);
            this.LegPio2GroupBox.Controls.Add(this.LegPio2a1_NumericUpDown);
            this.LegPio2GroupBox.Controls.Add(this.LegPio2a_NumericUpDown);
            this.LegPio2GroupBox.Controls.Add(this.label19);
            this.LegPio2GroupBox.Controls.Add(this.label18);
            this.LegPio2GroupBox.Controls.Add(this.label17);
            this.LegPio2GroupBox.Controls.Add(this.label15);
            this.LegPio2GroupBox.Location = new System.Drawing.Point(35, 68);
            this.LegPio2GroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio2GroupBox.Name = "LegPio2GroupBox";
            this.LegPio2GroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio2GroupBox.Size = new System.Drawing.Size(489, 132);
            this.LegPio2GroupBox.TabIndex = 55;
            this.LegPio2GroupBox.TabStop = false;
            this.LegPio2GroupBox.Text = "Parametri legge";
            // 
            // LegPio2to_NumericUpDown
            // 
            this.LegPio2to_NumericUpDown.Location = new System.Drawing.Point(239, 17);
            this.LegPio2to_NumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio2to_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2to_NumericUpDown.Name = "LegPio2to_NumericUpDown";
            this.LegPio2to_NumericUpDown.Size = new System.Drawing.Size(63, 22);
            this.LegPio2to_NumericUpDown.TabIndex = 56;
            this.LegPio2to_NumericUpDown.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(167, 20);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(63, 17);
            this.label10.TabIndex = 55;
            this.label10.Text = "To [min]:";
            // 
            // LegPio2n1_NumericUpDown
            // 
            this.LegPio2n1_NumericUpDown.DecimalPlaces = 2;
            this.LegPio2n1_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LegPio2n1_NumericUpDown.Location = new System.Drawing.Point(404, 100);
            this.LegPio2n1_NumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio2n1_NumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2n1_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio2n1_NumericUpDown.Name = "LegPio2n1_NumericUpDown";
            this.LegPio2n1_NumericUpDown.Size = new System.Drawing.Size(63, 22);
            this.LegPio2n1_NumericUpDown.TabIndex = 54;
            this.LegPio2n1_NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LegPio2n_NumericUpDown
            // 
            this.LegPio2n_NumericUpDown.DecimalPlaces = 2;
            this.LegPio2n_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LegPio2n_NumericUpDown.Location = new System.Drawing.Point(404, 58);
            this.LegPio2n_NumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio2n_NumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2n_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio2n_NumericUpDown.Name = "LegPio2n_NumericUpDown";
            this.LegPio2n_NumericUpDown.Size = new System.Drawing.Size(63, 22);
            this.LegPio2n_NumericUpDown.TabIndex = 53;
            this.LegPio2n_NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LegPio2a1_NumericUpDown
            // 
            this.LegPio2a1_NumericUpDown.DecimalPlaces = 2;
            this.LegPio2a1_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio2a1_NumericUpDown.Location = new System.Drawing.Point(164, 98);
            this.LegPio2a1_NumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio2a1_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2a1_NumericUpDown.Name = "LegPio2a1_NumericUpDown";
            this.LegPio2a1_NumericUpDown.Size = new System.Drawing.Size(88, 22);
            this.LegPio2a1_NumericUpDown.TabIndex = 52;
            this.LegPio2a1_NumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // LegPio2a_NumericUpDown
            // 
            this.LegPio2a_NumericUpDown.DecimalPlaces = 2;
            this.LegPio2a_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio2a_NumericUpDown.Location = new System.Drawing.Point(164, 58);
            this.LegPio2a_NumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPio2a_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2a_NumericUpDown.Name = "LegPio2a_NumericUpDown";
            this.LegPio2a_NumericUpDown.Size = new System.Drawing.Size(88, 22);
            this.LegPio2a_NumericUpDown.TabIndex = 51;
            this.LegPio2a_NumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(24, 102);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(135, 17);
            this.label19.TabIndex = 24;
            this.label19.Text = "Coefficiente a\' [mm]:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(296, 102);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(95, 17);
            this.label18.TabIndex = 10;
            this.label18.Text = "Esponente n\':";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(296, 62);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(92, 17);
            this.label17.TabIndex = 8;
            this.label17.Text = "Esponente n:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(23, 62);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(132, 17);
            this.label15.TabIndex = 6;
            this.label15.Text = "Coefficiente a [mm]:";
            // 
            // LegPioLabel
            // 
            this.LegPioLabel.AutoSize = true;
            this.LegPioLabel.Location = new System.Drawing.Point(40, 27);
            this.LegPioLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LegPioLabel.Name = "LegPioLabel";
            this.LegPioLabel.Size = new System.Drawing.Size(117, 17);
            this.LegPioLabel.TabIndex = 25;
            this.LegPioLabel.Text = "Legge di pioggia:";
            // 
            // LegPioComboBox
            // 
            this.LegPioComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LegPioComboBox.FormattingEnabled = true;
            this.LegPioComboBox.Items.AddRange(new object[] {
            "monomia ad un tratto",
            "monomia a due tratti",
            "legge a tre parametri"});
            this.LegPioComboBox.Location = new System.Drawing.Point(168, 25);
            this.LegPioComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.LegPioComboBox.Name = "LegPioComboBox";
            this.LegPioComboBox.Size = new System.Drawing.Size(203, 24);
            this.LegPioComboBox.TabIndex = 24;
            this.LegPioComboBox.SelectedIndexChanged += new System.EventHandler(this.LegPioComboBox_SelectedIndexChanged);
            // 
            // CanaleTabPage
            // 
            this.CanaleTabPage.Controls.Add(this.label33);
            this.CanaleTabPage.Controls.Add(this.CategoriaComboBox);
            this.CanaleTabPage.Controls.Add(this.label31);
            this.CanaleTabPage.Controls.Add(this.label26);
            this.CanaleTabPage.Controls.Add(this.TipoCanaleComboBox);
            this.CanaleTabPage.Controls.Add(this.DatiPioggiaCorrivazioneGroupBox);
            this.CanaleTabPage.Controls.Add(this.DatiPioggiaInvasoGroupBox);
            this.CanaleTabPage.Location = new System.Drawing.Point(4, 25);
            this.CanaleTabPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CanaleTabPage.Name = "CanaleTabPage";
            this.CanaleTabPage.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CanaleTabPage.Size = new System.Drawing.Size(537, 515);
            this.CanaleTabPage.TabIndex = 7;
            this.CanaleTabPage.Text = "CANALE";
            this.CanaleTabPage.UseVisualStyleBackColor = true;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(24, 74);
            this.label33.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(73, 17);
            this.label33.TabIndex = 70;
            this.label33.Text = "Categoria:";
            // 
            // CategoriaComboBox
            // 
            this.CategoriaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategoriaComboBox.FormattingEnabled = true;
            this.CategoriaComboBox.Items.AddRange(new object[] {
            "Nera",
            "Bianca",
            "Mista"});
            this.CategoriaComboBox.Location = new System.Drawing.Point(106, 70);
            this.CategoriaComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CategoriaComboBox.Name = "CategoriaComboBox";
            this.CategoriaComboBox.Size = new System.Drawing.Size(401, 24);
            this.CategoriaComboBox.TabIndex = 69;
            this.CategoriaComboBox.SelectedIndexChanged += new System.EventHandler(this.CategoriaComboBox_SelectedIndexChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.Location = new System.Drawing.Point(39, 23);
            this.label31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(378, 17);
            this.label31.TabIndex = 68;
            this.label31.Text = "QUALI SONO I VALORI DI DEFAULT DEL CANALE?";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(26, 107);
            this.label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(70, 17);
            this.label26.TabIndex = 67;
            this.label26.Text = "Tipologia:";
            // 
            // TipoCanaleComboBox
            // 
            this.TipoCanaleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoCanaleComboBox.FormattingEnabled = true;
            this.TipoCanaleComboBox.Items.AddRange(new object[] {
            "Nera",
            "Bianca",
            "Mista"});
            this.TipoCanaleComboBox.Location = new System.Drawing.Point(106, 103);
            this.TipoCanaleComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TipoCanaleComboBox.Name = "TipoCanaleComboBox";
            this.TipoCanaleComboBox.Size = new System.Drawing.Size(401, 24);
            this.TipoCanaleComboBox.TabIndex = 66;
            // 
            // DatiPioggiaCorrivazioneGroupBox
            // 
            this.DatiPioggiaCorrivazioneGroupBox.Controls.Add(this.TrNumericUpDown);
            this.DatiPioggiaCorrivazioneGroupBox.Controls.Add(this.label1);
            this.DatiPioggiaCorrivazioneGroupBox.Location = new System.Drawing.Point(19, 250);
            this.DatiPioggiaCorrivazioneGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DatiPioggiaCorrivazioneGroupBox.Name = "DatiPioggiaCorrivazioneGroupBox";
            this.DatiPioggiaCorrivazioneGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DatiPioggiaCorrivazioneGroupBox.Size = new System.Drawing.Size(489, 44);
            this.DatiPioggiaCorrivazioneGroupBox.TabIndex = 71;
            this.DatiPioggiaCorrivazioneGroupBox.TabStop = false;
            // 
            // TrNumericUpDown
            // 
            this.TrNumericUpDown.Location = new System.Drawing.Point(244, 17);
            this.TrNumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TrNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.TrNumericUpDown.Name = "TrNumericUpDown";
            this.TrNumericUpDown.Size = new System.Drawing.Size(79, 22);
            this.TrNumericUpDown.TabIndex = 49;
            this.TrNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(37, 20);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "Tempo di ruscellamento [min]:";
            // 
            // DatiPioggiaInvasoGroupBox
            // 
            this.DatiPioggiaInvasoGroupBox.Controls.Add(this.WpNumericUpDown);
            this.DatiPioggiaInvasoGroupBox.Controls.Add(this.label25);
            this.DatiPioggiaInvasoGroupBox.Location = new System.Drawing.Point(19, 198);
            this.DatiPioggiaInvasoGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DatiPioggiaInvasoGroupBox.Name = "DatiPioggiaInvasoGroupBox";
            this.DatiPioggiaInvasoGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DatiPioggiaInvasoGroupBox.Size = new System.Drawing.Size(489, 44);
            this.DatiPioggiaInvasoGroupBox.TabIndex = 65;
            this.DatiPioggiaInvasoGroupBox.TabStop = false;
            // 
            // WpNumericUpDown
            // 
            this.WpNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.WpNumericUpDown.Location = new System.Drawing.Point(244, 17);
            this.WpNumericUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.WpNumericUpDown.Name = "WpNumericUpDown";
            this.WpNumericUpDown.Size = new System.Drawing.Size(79, 22);
            this.WpNumericUpDown.TabIndex = 49;
            this.WpNumericUpDown.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(37, 20);
            this.label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(192, 17);
            this.label25.TabIndex = 6;
            this.label25.Text = "Volume piccoli invasi [mc/ha]:";
            // 
            // ReadyTabPage
            // 
            this.ReadyTabPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ReadyTabPage.BackgroundImage")));
            this.ReadyTabPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ReadyTabPage.Controls.Add(this.label14);
            this.ReadyTabPage.Location = new System.Drawing.Point(4, 25);
            this.ReadyTabPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ReadyTabPage.Name = "ReadyTabPage";
            this.ReadyTabPage.Size = new System.Drawing.Size(537, 515);
            this.ReadyTabPage.TabIndex = 6;
            this.ReadyTabPage.Text = "PRONTO";
            this.ReadyTabPage.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(11, 415);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(269, 29);
            this.label14.TabIndex = 2;
            this.label14.Text = "LA RETE E\' PRONTA!";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // frmWizardDefNet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 544);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "frmWizardDefNet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard per la creazione della rete";
            this.Load += new System.EventHandler(this.frmWizardDefNet_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.WizardTabControl.ResumeLayout(false);
            this.StartTabPage.ResumeLayout(false);
            this.StartTabPage.PerformLayout();
            this.ReteTabPage.ResumeLayout(false);
            this.ReteTabPage.PerformLayout();
            this.TipologieTabPage.ResumeLayout(false);
            this.TipologieTabPage.PerformLayout();
            this.CalcoloTabPage.ResumeLayout(false);
            this.CalcoloTabPage.PerformLayout();
            this.LegPio1GroupBox.ResumeLayout(false);
            this.LegPio1GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio1n_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio1a_NumericUpDown)).EndInit();
            this.LegPio3GroupBox.ResumeLayout(false);
            this.LegPio3GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3m_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3b_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3a_NumericUpDown)).EndInit();
            this.LegPio2GroupBox.ResumeLayout(false);
            this.LegPio2GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2to_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2n1_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2n_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2a1_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2a_NumericUpDown)).EndInit();
            this.CanaleTabPage.ResumeLayout(false);
            this.CanaleTabPage.PerformLayout();
            this.DatiPioggiaCorrivazioneGroupBox.ResumeLayout(false);
            this.DatiPioggiaCorrivazioneGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrNumericUpDown)).EndInit();
            this.DatiPioggiaInvasoGroupBox.ResumeLayout(false);
            this.DatiPioggiaInvasoGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WpNumericUpDown)).EndInit();
            this.ReadyTabPage.ResumeLayout(false);
            this.ReadyTabPage.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
	}
}
