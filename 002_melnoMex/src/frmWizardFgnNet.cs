/*
 * A tab-based wizard that shows the default settings of a network held by csiObj, lets the user
 * step through its pages, and writes the edited values back. Load takes the component and wizard
 * data from csiObj, prepares a default collector object and fills the controls. Next and Previous
 * first copy the controls into data through onUpdate and then change page. Each page change runs a
 * per-page handler, chosen by tab name, that refills lists or shows and hides controls. End hands
 * data back through setWizardData, while Skip only closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using selbeZa;

namespace melnoMex
{
	/// <summary>
	/// Descrizione di riepilogo per frmWizardFgnNet.
	/// </summary>
	public class frmWizardFgnNet : System.Windows.Forms.Form
	{
		/// <summary>
		/// Must be set by the caller before the form is shown, because Load dereferences it
		/// straight away to get component and data.
		/// </summary>
		public selbeZa.csiObject csiObj;
		public selbeZa.csiComponent component;
		public selbeZa.csiWizardDataFgnNet data;
		/// <summary>
		/// Fetched in Load and also stored in data.collettore there, so onUpdate can reach the
		/// collector through either name.
		/// </summary>
		public selbeZa.csiCollettoreScarico collettoreDefault = null;
		/// <summary>
		/// Maps the display name (third field of a standard.txt line) to the full file path built
		/// from the second field. LoadTipologieStandard fills it and btnLoadStdTipologie_Click
		/// reads it.
		/// </summary>
		private Dictionary<String, String> defaultTipologie = new Dictionary<String, String>();

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button NextButton;
		private System.Windows.Forms.Button PreviousButton;
		private System.Windows.Forms.Button EndButton;
		private System.Windows.Forms.Button SkypButton;
		private System.Windows.Forms.TabControl WizardTabControl;
		private System.Windows.Forms.TabPage StartTabPage;
		private System.Windows.Forms.TabPage ReadyTabPage;
		private System.Windows.Forms.TabPage ReteTabPage;
		private System.Windows.Forms.TextBox NomeTextBox;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ComboBox AmbitoComboBox;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox TipoComboBox;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TabPage CollettoreTabPage;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.ComboBox TipoCollettoreComboBox;
		private System.Windows.Forms.GroupBox DatiPioggiaInvasoGroupBox;
		private System.Windows.Forms.NumericUpDown WpNumericUpDown;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.GroupBox DatiNeraGroupBox;
		private System.Windows.Forms.NumericUpDown DotazioneNumericUpDown;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox ImportComboBox;
		private System.Windows.Forms.CheckBox TipologieExtCheckBox;
		private System.Windows.Forms.CheckBox AnagraficaExtCheckBox;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.ComboBox CategoriaComboBox;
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
		private System.Windows.Forms.Label MetodoLabel;
		private System.Windows.Forms.ComboBox MetodoComboBox;
		private System.Windows.Forms.Label KpLabel;
		private System.Windows.Forms.NumericUpDown KpNumericUpDown;
		private System.Windows.Forms.GroupBox DatiPioggiaCorrivazioneGroupBox;
		private System.Windows.Forms.NumericUpDown TrNumericUpDown;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabPage TipologieTabPage;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button SelezioneTipologieButton;
		private System.Windows.Forms.Label CategorieProgettoLabel;
		private System.Windows.Forms.ComboBox CategorieProgettoComboBox;
		private System.Windows.Forms.Label TipologieProgettoLabel;
		private System.Windows.Forms.Button btnLoadStdTipologie;
		private System.Windows.Forms.ComboBox cmbStdTipologie;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmWizardFgnNet()
		{

			//
			// Necessario per il supporto della finestra di progettazione
			//
			InitializeComponent();
		}


		private void frmWizardFgnNet_Load(object sender, System.EventArgs e)
		{
			// These two assignments must come first, since every later step and every page handler
			// reads component or data.
			component = (csiComponent)csiObj.component;
			data = (csiWizardDataFgnNet)csiObj.getWizardData();
			NomeTextBox.Text = data.Nome;
			TipoComboBox.Text = data.Tipo;
			AmbitoComboBox.Items.Clear();
			// Replaces the designer's three items with the list from FgnNet. Setting Text on a
			// DropDownList selects an item only when that text is in the list.
			AmbitoComboBox.Items.AddRange(FgnNet._ListofAmbito);
			AmbitoComboBox.Text = data.Ambito;
			// When the object is null, data.collettore becomes null too. LoadData's first getVarD
			// call then throws and is swallowed, so every control keeps its designer value.
			collettoreDefault = (csiCollettoreScarico)component.getObject(115);
			if (!Object.Equals(collettoreDefault, null))
			{
				collettoreDefault.createDataRow(false);
				collettoreDefault.init();
				collettoreDefault.setDefault();
			}
			data.collettore = collettoreDefault;
			LoadData();
			LoadTipologieStandard();
			checkButtons();
			// Models whose extension starts with ".prffgn" lose the CALCOLO page and every
			// calculation group, including those placed on the COLLETTORE page.
			if (component.getModelExt().StartsWith(".prffgn"))
			{
				WizardTabControl.TabPages.Remove(CalcoloTabPage);
				DatiNeraGroupBox.Visible = false;
				DatiPioggiaInvasoGroupBox.Visible = false;
				LegPioLabel.Visible = false;
				LegPioComboBox.Visible = false;
				LegPio1GroupBox.Visible = false;
				LegPio2GroupBox.Visible = false;
				LegPio3GroupBox.Visible = false;
				DatiPioggiaCorrivazioneGroupBox.Visible = false;
			}
		}

		//Metodi, Eventi e ... che NON richiedono modifiche
		private void	LoadData()
		{
			// One try covers every step, so the first exception skips all later lines. For
			// example, a data.legpio outside the list makes SelectedIndex throw, and the rain-law
			// values, Metodo and Kp keep their designer defaults. NumericUpDown.Value also throws
			// when a value lies outside that control's Minimum or Maximum.
			try
			{
				// Convert.ToInt16 rounds a double to the nearest integer, so a stored Wp of 30.6
				// is shown as 31.
				WpNumericUpDown.Value = Convert.ToInt16(data.collettore.getVarD("Wp"));
				TrNumericUpDown.Value = Convert.ToInt16(data.collettore.getVarD("Tr"));
				DotazioneNumericUpDown.Value = Convert.ToInt16(data.Dotazione);
				LegPioComboBox.Items.Clear();
				// Discards the designer's three law names before loading the list from LegPio.
				LegPioComboBox.Items.AddRange(LegPio._ListofTipoLeggePioggia);
				LegPioComboBox.SelectedIndex = data.legpio;
				LegPio1a_NumericUpDown.Value=System.Convert.ToDecimal(data.legpio1_a);
				LegPio1n_NumericUpDown.Value=System.Convert.ToDecimal(data.legpio1_n);
				LegPio2a_NumericUpDown.Value=System.Convert.ToDecimal(data.legpio2_a);
				LegPio2n_NumericUpDown.Value=System.Convert.ToDecimal(data.legpio2_n);
				LegPio2to_NumericUpDown.Value=System.Convert.ToDecimal(data.legpio2_to);
				LegPio2a1_NumericUpDown.Value=System.Convert.ToDecimal(data.legpio2_a1);
				LegPio2n1_NumericUpDown.Value=System.Convert.ToDecimal(data.legpio2_n1);
				LegPio3a_NumericUpDown.Value=System.Convert.ToDecimal(data.legpio3_a);
				LegPio3b_NumericUpDown.Value=System.Convert.ToDecimal(data.legpio3_b);
				LegPio3m_NumericUpDown.Value=System.Convert.ToDecimal(data.legpio3_m);
				// Items are appended without a Clear, so this must run only once; Load is its only
				// caller.
				MetodoComboBox.Items.AddRange(csiCalcoloReteFognatura.__ListofMetodo);
				MetodoComboBox.Text = data.Metodo;
				KpNumericUpDown.Value=System.Convert.ToDecimal(data.Kp);
			}
			catch (Exception)
			{
			}
		}

		private void checkButtons()
		{
			// With six pages at index 0, Previous and End are disabled and Next is enabled. At
			// index 5, Next is disabled and End is enabled, so the wizard can be finished only
			// from the last page.
			PreviousButton.Enabled = (WizardTabControl.SelectedIndex > 0);
			NextButton.Enabled = (WizardTabControl.SelectedIndex < (WizardTabControl.TabCount - 1));
			EndButton.Enabled = (WizardTabControl.SelectedIndex == (WizardTabControl.TabCount - 1));
		}



		private void onUpdate()
		{
			// The three network fields are always copied. Everything else is copied only when
			// data.bCalc is set, and a failure in the try silently skips the remaining
			// assignments.
			data.Nome = NomeTextBox.Text;
			data.Tipo = TipoComboBox.Text;
			data.Ambito = AmbitoComboBox.Text;
			try
			{
				// Items in this combo are the csiObject entries added by
				// CategoriaComboBox_SelectedIndexChanged, and each is cast to csiTipologia here.
				if (TipoCollettoreComboBox.SelectedItem != null) data.collettore.Tipologia = ((csiTipologia)TipoCollettoreComboBox.SelectedItem).Nome;
				if (data.bCalc)
				{
					// Looks up the type by its displayed text. A null result leaves
					// collettoreDefault.Tipologia as it was.
					csiTipologia t=component.getTipologia(TipoCollettoreComboBox.Text);
	                if(t!=null)collettoreDefault.Tipologia = t.Nome;
	                collettoreDefault.Wp = System.Convert.ToDouble(WpNumericUpDown.Value);
	                collettoreDefault.tr = (int)System.Convert.ToInt16(TrNumericUpDown.Value);
	                data.Dotazione = System.Convert.ToDouble(DotazioneNumericUpDown.Value);
	                // Hands the updated collector back to the component once Wp and tr hold the
	                // current control values.
	                component.setDefaultObject(collettoreDefault);
					data.Metodo = MetodoComboBox.Text;
					// No selection (-1) is stored as law 0.
					if (LegPioComboBox.SelectedIndex >= 0) data.legpio = LegPioComboBox.SelectedIndex;
					else data.legpio = 0;
					data.legpio1_a = System.Convert.ToDouble(LegPio1a_NumericUpDown.Value);
					data.legpio1_n = System.Convert.ToDouble(LegPio1n_NumericUpDown.Value);
					data.legpio2_a = System.Convert.ToDouble(LegPio2a_NumericUpDown.Value);
					data.legpio2_n = System.Convert.ToDouble(LegPio2n_NumericUpDown.Value);
					data.legpio2_to = System.Convert.ToDouble(LegPio2to_NumericUpDown.Value);
					data.legpio2_a1 = System.Convert.ToDouble(LegPio2a1_NumericUpDown.Value);
					data.legpio2_n1 = System.Convert.ToDouble(LegPio2n1_NumericUpDown.Value);
					data.legpio3_a = System.Convert.ToDouble(LegPio3a_NumericUpDown.Value);
					data.legpio3_b = System.Convert.ToDouble(LegPio3b_NumericUpDown.Value);
					data.legpio3_m = System.Convert.ToDouble(LegPio3m_NumericUpDown.Value);
					data.Kp = System.Convert.ToDouble(KpNumericUpDown.Value);
				}
			}
			catch
			{}
		}


		//Metodi, Eventi da sviluppare per la parte specifica
		private void NextButton_Click(object sender, System.EventArgs e)
		{
			// Saves before moving so the page being left is not lost. Setting SelectedIndex raises
			// SelectedIndexChanged, so the new page's handler runs before the buttons are
			// re-evaluated.
			onUpdate();
			WizardTabControl.SelectedIndex = (WizardTabControl.SelectedIndex +1);
			checkButtons();
		}

		private void PreviousButton_Click(object sender, System.EventArgs e)
		{
			onUpdate();
			// Hides the page being left, moves back one index and makes the new current page
			// visible.
			WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Visible = false;
			WizardTabControl.SelectedIndex = (WizardTabControl.SelectedIndex-1);
			WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Visible = true;
			checkButtons();
		}


		private void EndButton_Click(object sender, System.EventArgs e)
		{
			// Only this path calls setWizardData. SkypButton_Click closes without it.
			csiObj.setWizardData(data);
			Close();
		}

		private void SkypButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void TipoComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// onRetePage has an empty body. The selected Tipo text is read later by onCalcoloPage.
			onRetePage();
		}

		private void LegPioComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		    // Only the group matching the selected law is shown. When the combo itself is hidden,
		    // all three groups stay hidden.
		    LegPio1GroupBox.Visible = LegPioComboBox.Visible && LegPioComboBox.SelectedIndex == 0;
		    LegPio2GroupBox.Visible = LegPioComboBox.Visible && LegPioComboBox.SelectedIndex == 1;
		    LegPio3GroupBox.Visible = LegPioComboBox.Visible && LegPioComboBox.SelectedIndex == 2;
		}

		private void CategoriaComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		    TipoCollettoreComboBox.Items.Clear();
			// Single quotes are doubled so the text can sit inside the quoted filter, e.g. l'acqua
			// becomes 'l''acqua'. When the component returns null, not an empty array, the same
			// filter is retried on cmpTipologie.
			string categoria = CategoriaComboBox.Text.Replace("'", "''");
			csiObject[] items = component.getObjectsFS(208, "Categoria = '" + categoria + "'");
			if (Object.Equals(items, null) && !Object.Equals(component.cmpTipologie, null))
				items = component.cmpTipologie.getObjectsFS(208, "Categoria = '" + categoria + "'");
			if (!Object.Equals(items, null))
			{
				foreach (csiObject obj in items)
					TipoCollettoreComboBox.Items.Add(obj);
			}
			// Selects the first type automatically, so onUpdate sees a SelectedItem whenever the
			// list is non-empty.
			if (TipoCollettoreComboBox.Items.Count > 0) TipoCollettoreComboBox.SelectedIndex = 0;
		}

		private void LoadCategorieProgetto()
		{
			if (component != null)
			{
				CategorieProgettoComboBox.Items.Clear();
				string[] items = new string[] { };
				// Fills the list with the Descrizione values of the 226 objects.
				items = component.fillStringList(items, 226, "Descrizione", false);
				List<String> list = new List<String>(items);
				// Remove drops only the first "(non assegnato)" entry.
				list.Remove("(non assegnato)");
				CategorieProgettoComboBox.Items.AddRange(list.ToArray());
				if (CategorieProgettoComboBox.Items.Count > 0) CategorieProgettoComboBox.SelectedIndex = 0;
				// The count uses items.Length, taken before the removal. Five descriptions
				// including the placeholder therefore show "Categorie(5):" with four entries in
				// the list.
				CategorieProgettoLabel.Text = "Categorie(" + items.Length.ToString() + "):";
			    int iCount = component.getDataCount(208);
			    TipologieProgettoLabel.Text = "Tipologie di progetto(" + iCount.ToString() + "):";
			}
		}

		private void LoadTipologieCollettore()
		{
			if (component != null)
			{
				CategoriaComboBox.Items.Clear();
				// Takes only the 226 objects whose Descrizione starts with "Materiali.tubazioni",
				// falling back to cmpTipologie when the first call returns null.
				csiObject[] items = component.getObjectsFS(226, "Descrizione LIKE 'Materiali.tubazioni%'");
				if (Object.Equals(items, null) && !Object.Equals(component.cmpTipologie, null))
					items = component.cmpTipologie.getObjectsFS(226, "Descrizione LIKE 'Materiali.tubazioni%'");
				if (!Object.Equals(items, null))
				{
					foreach (csiObject obj in items)
						CategoriaComboBox.Items.Add(obj);
				}
				// Selecting index 0 raises CategoriaComboBox_SelectedIndexChanged, which refills
				// the type list for that category.
				if (CategoriaComboBox.Items.Count > 0) CategoriaComboBox.SelectedIndex = 0;
			}
		}

		private void SelezioneTipologieButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlgFileOpenLog = new OpenFileDialog();
			dlgFileOpenLog.FileName = "";
			dlgFileOpenLog.DefaultExt = "xml";
			csiObject obj = (csiObject)component.getObject(208);
			// Without a 208 object the dialog is never shown.
			if (obj == null) return;
			dlgFileOpenLog.Filter = obj.getFilterImportData(0);
			if (!obj.getDefaultImportDataFolder(0).Equals("")) dlgFileOpenLog.InitialDirectory = obj.getDefaultImportDataFolder(0);
			dlgFileOpenLog.Title = "Selezionare file da cui importare i dati";
			if (dlgFileOpenLog.ShowDialog() == DialogResult.OK)
			{
				csiActionCommand cmd = new csiActionCommand(component, this);
				try
				{
					if (obj != null)
					{
						// Categories are reloaded only when loadExternalData reports success.
						// Exceptions are shown through cmd.ShowError and the form stays open.
						if (obj.loadExternalData(dlgFileOpenLog.FileName))
							LoadCategorieProgetto();
					}							
				}
				catch (Exception ex)
				{
					cmd.ShowError("Impossibile importare i dati: " + ex.Message);
				}
			}
		}

        //Metodi, Eventi da sviluppare per la parte specifica

#region Gestione pagine

        private void onStartPage()
		{
		}

        private void onRetePage()
        {
		}

        private void onTipologiePage()
        {
            LoadCategorieProgetto();
        }

        private void onCalcoloPage()
		{
		    // With bCalc off, every calculation control is hidden. Otherwise "nera" hides the
		    // method and rain-law controls, "bianca" hides Dotazione and Kp, and "mista" shows
		    // both sets.
		    if(!data.bCalc)
		    {
		        DatiNeraGroupBox.Visible = false;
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
				MetodoComboBox.Visible = !TipoComboBox.Text.Equals("nera");
				MetodoLabel.Visible = MetodoComboBox.Visible;
				DatiNeraGroupBox.Visible = !TipoComboBox.Text.Equals("bianca");
				// The Invaso group appears for any method whose text contains "Invaso". The
				// Corrivazione group below appears only for the exact text "Corrivazione".
				DatiPioggiaInvasoGroupBox.Visible = !TipoComboBox.Text.Equals("nera") && MetodoComboBox.Text.Contains("Invaso");
				DatiPioggiaCorrivazioneGroupBox.Visible = !TipoComboBox.Text.Equals("nera") && MetodoComboBox.Text.Equals("Corrivazione");
				LegPioComboBox.Visible = !TipoComboBox.Text.Equals("nera");
				LegPioLabel.Visible = LegPioComboBox.Visible;
				LegPio1GroupBox.Visible = LegPioComboBox.Visible && LegPioComboBox.SelectedIndex == 0;
				LegPio2GroupBox.Visible = LegPioComboBox.Visible && LegPioComboBox.SelectedIndex == 1;
				LegPio3GroupBox.Visible = LegPioComboBox.Visible && LegPioComboBox.SelectedIndex == 2;
				KpNumericUpDown.Visible = !TipoComboBox.Text.Equals("bianca");
				KpLabel.Visible = KpNumericUpDown.Visible;
				// Falls back to the first method when none is selected.
				if(MetodoComboBox.SelectedIndex==-1) MetodoComboBox.SelectedIndex=0;
			}
		}

		private void onCollettorePage()
		{
			LoadTipologieCollettore();
		}

		private void onSimulazionePage()
		{
		}

		private void onReadyPage()
		{
		}

#endregion Gestione pagine

		private void WizardTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Dispatch uses each page's Name as set in InitializeComponent, so a renamed page
			// silently gets no tutor change and no handler.
			switch (WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Name)
			{
				case "StartTabPage":
					csiActionCommand.HideTutor(component, this);
					onStartPage();
					break;
				case "ReteTabPage":
					csiActionCommand.ShowTutor(component, this, "wizard.fognatura.rete", false);
					onRetePage();
					break;
				case "TipologieTabPage":
					csiActionCommand.ShowTutor(component, this, "wizard.fognatura.tipologie", false);
					onTipologiePage();
					break;
				case "CalcoloTabPage":
					csiActionCommand.ShowTutor(component, this, "wizard.fognatura.calcolo", false);
					onCalcoloPage();
					break;
				case "CollettoreTabPage":
					csiActionCommand.ShowTutor(component, this, "wizard.fognatura.collettore", false);
					onCollettorePage();
					break;
				case "SimulazioneTabPage":
					csiActionCommand.HideTutor(component, this);
					onSimulazionePage();
					break;
				case "ReadyTabPage":
					csiActionCommand.HideTutor(component, this);
					onReadyPage();
					break;
			}
		}

		private void LoadTipologieStandard()
		{
		    // Clears the designer's four entries, so only names read from the file remain.
		    cmbStdTipologie.Items.Clear();
		    // The path from getTipologiesPath is joined directly to "standard\", so it must
		    // already end with a separator. A line such as fgn;pvc.xml;PVC adds the key PVC mapped
		    // to that folder's standard\pvc.xml.
		    String strPath = component.getTipologiesPath() + @"standard\standard.txt";
		    String[] items = null;
		    try
		    {
		        // Any read failure leaves items null, and both the combo and the dictionary stay
		        // empty.
		        items = File.ReadAllLines(strPath);
		    }
		    catch
		    {
		    }
		    if (items != null)
		    {
		        foreach (String str in items)
		        {
					String[] sub_items = str.Split(';');
					// Only lines with exactly three fields whose first field is "fgn" are used. A
					// display name repeated in the file makes Dictionary.Add throw, and that
					// exception is not caught inside this method.
					if (sub_items != null && sub_items.Length == 3)
		            {
	                    if (sub_items[0] == "fgn")
	                    {
	                        defaultTipologie.Add(sub_items[2], component.getTipologiesPath() + @"standard\" + sub_items[1]);
	                        cmbStdTipologie.Items.Add(sub_items[2]);
	                    }
		            }
		        }
		        if (cmbStdTipologie.Items.Count > 0) cmbStdTipologie.SelectedIndex = 0;
		    }
		}

		private void btnLoadStdTipologie_Click(object sender, EventArgs e)
		{
			csiObject obj = (csiObject)component.getObject(208);
            if (obj != null)
            {
                String strFile = "";
                // Text that is not a key in defaultTipologie does nothing.
                if (defaultTipologie.TryGetValue(cmbStdTipologie.Text, out strFile))
                {
                    // A missing file is reported, and nothing is loaded.
                    if (!File.Exists(strFile))
                    {
                        csiActionCommand.ShowMessage(component, this, "File standard non trovato: " + strFile);
                        return;
                    }
                    try
                    {
                        if (obj.loadExternalData(strFile))
                            LoadCategorieProgetto();
                    }
                    catch (Exception ex)
                    {
                        csiActionCommand.ShowMessage(component, this, "Impossibile importare i dati: " + ex.Message);
                    }
                }
            }
		}

		/// <summary>
		/// Disposes the designer's component container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Builds every control and its designer value. These values remain on screen whenever
        /// LoadData stops early. Decimal arrays ending in 65536 encode scale 1 and those ending in
        /// 131072 encode scale 2, so {1,0,0,65536} is 0.1 and {1,0,0,131072} is 0.01. For example,
        /// Kp ranges from 1 to 10 in steps of 0.1 with default 3, and the n, m, b and n1
        /// coefficients range from 0.1 to 1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWizardFgnNet));
            this.panel1 = new System.Windows.Forms.Panel();
            this.SkypButton = new System.Windows.Forms.Button();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.EndButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.WizardTabControl = new System.Windows.Forms.TabControl();
            this.StartTabPage = new System.Windows.Forms.TabPage();
            this.ImportComboBox = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.ReteTabPage = new System.Windows.Forms.TabPage();
            this.label32 = new System.Windows.Forms.Label();
            this.AnagraficaExtCheckBox = new System.Windows.Forms.CheckBox();
            this.TipologieExtCheckBox = new System.Windows.Forms.CheckBox();
            this.NomeTextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.AmbitoComboBox = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.TipoComboBox = new System.Windows.Forms.ComboBox();
            this.TipologieTabPage = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnLoadStdTipologie = new System.Windows.Forms.Button();
            this.cmbStdTipologie = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TipologieProgettoLabel = new System.Windows.Forms.Label();
            this.CategorieProgettoLabel = new System.Windows.Forms.Label();
            this.CategorieProgettoComboBox = new System.Windows.Forms.ComboBox();
            this.SelezioneTipologieButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.CalcoloTabPage = new System.Windows.Forms.TabPage();
            this.KpNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.KpLabel = new System.Windows.Forms.Label();
            this.MetodoLabel = new System.Windows.Forms.Label();
            this.MetodoComboBox = new System.Windows.Forms.ComboBox();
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
            this.CollettoreTabPage = new System.Windows.Forms.TabPage();
            this.DatiPioggiaCorrivazioneGroupBox = new System.Windows.Forms.GroupBox();
            this.TrNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.CategoriaComboBox = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.TipoCollettoreComboBox = new System.Windows.Forms.ComboBox();
            this.DatiPioggiaInvasoGroupBox = new System.Windows.Forms.GroupBox();
            this.WpNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label25 = new System.Windows.Forms.Label();
            this.DatiNeraGroupBox = new System.Windows.Forms.GroupBox();
            this.DotazioneNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.ReadyTabPage = new System.Windows.Forms.TabPage();
            this.label14 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.WizardTabControl.SuspendLayout();
            this.StartTabPage.SuspendLayout();
            this.ReteTabPage.SuspendLayout();
            this.TipologieTabPage.SuspendLayout();
            this.CalcoloTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KpNumericUpDown)).BeginInit();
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
            this.CollettoreTabPage.SuspendLayout();
            this.DatiPioggiaCorrivazioneGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrNumericUpDown)).BeginInit();
            this.DatiPioggiaInvasoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WpNumericUpDown)).BeginInit();
            this.DatiNeraGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DotazioneNumericUpDown)).BeginInit();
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
            this.panel1.Location = new System.Drawing.Point(0, 407);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(419, 45);
            this.panel1.TabIndex = 0;
            // 
            // SkypButton
            // 
            this.SkypButton.Location = new System.Drawing.Point(4, 3);
            this.SkypButton.Name = "SkypButton";
            this.SkypButton.Size = new System.Drawing.Size(71, 35);
            this.SkypButton.TabIndex = 3;
            this.SkypButton.Text = "Salta";
            this.SkypButton.UseVisualStyleBackColor = true;
            this.SkypButton.Click += new System.EventHandler(this.SkypButton_Click);
            // 
            // PreviousButton
            // 
            this.PreviousButton.Location = new System.Drawing.Point(110, 3);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(70, 35);
            this.PreviousButton.TabIndex = 2;
            this.PreviousButton.Text = "< Indietro ";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // EndButton
            // 
            this.EndButton.Location = new System.Drawing.Point(341, 3);
            this.EndButton.Name = "EndButton";
            this.EndButton.Size = new System.Drawing.Size(66, 35);
            this.EndButton.TabIndex = 1;
            this.EndButton.Text = "Fine";
            this.EndButton.UseVisualStyleBackColor = true;
            this.EndButton.Click += new System.EventHandler(this.EndButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Location = new System.Drawing.Point(186, 3);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(67, 35);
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
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(419, 407);
            this.panel3.TabIndex = 2;
            // 
            // WizardTabControl
            // 
            this.WizardTabControl.Controls.Add(this.StartTabPage);
            this.WizardTabControl.Controls.Add(this.ReteTabPage);
            this.WizardTabControl.Controls.Add(this.TipologieTabPage);
            this.WizardTabControl.Controls.Add(this.CalcoloTabPage);
            this.WizardTabControl.Controls.Add(this.CollettoreTabPage);
            this.WizardTabControl.Controls.Add(this.ReadyTabPage);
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
            this.WizardTabControl.SelectedIndexChanged += new System.EventHandler(this.WizardTabControl_SelectedIndexChanged);
            // 
            // StartTabPage
            // 
            this.StartTabPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("StartTabPage.BackgroundImage")));
            this.StartTabPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.StartTabPage.Controls.Add(this.ImportComboBox);
            this.StartTabPage.Controls.Add(this.label13);
            this.StartTabPage.Location = new System.Drawing.Point(4, 22);
            this.StartTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.StartTabPage.Name = "StartTabPage";
            this.StartTabPage.Size = new System.Drawing.Size(411, 381);
            this.StartTabPage.TabIndex = 0;
            this.StartTabPage.Text = "AVVIO";
            this.StartTabPage.UseVisualStyleBackColor = true;
            // 
            // ImportComboBox
            // 
            this.ImportComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.ImportComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ImportComboBox.FormattingEnabled = true;
            this.ImportComboBox.Items.AddRange(new object[] {
            "Nuovo",
            "Importa da EvnoVo",
            "Importa da Excel",
            "Importa da Dxf/Dwg"});
            this.ImportComboBox.Location = new System.Drawing.Point(260, 334);
            this.ImportComboBox.Name = "ImportComboBox";
            this.ImportComboBox.Size = new System.Drawing.Size(143, 21);
            this.ImportComboBox.TabIndex = 3;
            this.ImportComboBox.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(3, 335);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(177, 20);
            this.label13.TabIndex = 1;
            this.label13.Text = "CREA LA TUA RETE";
            // 
            // ReteTabPage
            // 
            this.ReteTabPage.Controls.Add(this.label32);
            this.ReteTabPage.Controls.Add(this.AnagraficaExtCheckBox);
            this.ReteTabPage.Controls.Add(this.TipologieExtCheckBox);
            this.ReteTabPage.Controls.Add(this.NomeTextBox);
            this.ReteTabPage.Controls.Add(this.label16);
            this.ReteTabPage.Controls.Add(this.label12);
            this.ReteTabPage.Controls.Add(this.AmbitoComboBox);
            this.ReteTabPage.Controls.Add(this.label11);
            this.ReteTabPage.Controls.Add(this.TipoComboBox);
            this.ReteTabPage.Location = new System.Drawing.Point(4, 22);
            this.ReteTabPage.Name = "ReteTabPage";
            this.ReteTabPage.Size = new System.Drawing.Size(411, 381);
            this.ReteTabPage.TabIndex = 3;
            this.ReteTabPage.Text = "RETE";
            this.ReteTabPage.UseVisualStyleBackColor = true;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.Location = new System.Drawing.Point(44, 10);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(304, 13);
            this.label32.TabIndex = 59;
            this.label32.Text = "QUALI SONO I VALORI DI DEFAULT DELLA RETE?";
            // 
            // AnagraficaExtCheckBox
            // 
            this.AnagraficaExtCheckBox.AutoSize = true;
            this.AnagraficaExtCheckBox.Location = new System.Drawing.Point(231, 348);
            this.AnagraficaExtCheckBox.Name = "AnagraficaExtCheckBox";
            this.AnagraficaExtCheckBox.Size = new System.Drawing.Size(159, 17);
            this.AnagraficaExtCheckBox.TabIndex = 53;
            this.AnagraficaExtCheckBox.Text = "Usa archivio ANAGRAFICA ";
            this.AnagraficaExtCheckBox.UseVisualStyleBackColor = true;
            this.AnagraficaExtCheckBox.Visible = false;
            // 
            // TipologieExtCheckBox
            // 
            this.TipologieExtCheckBox.AutoSize = true;
            this.TipologieExtCheckBox.Location = new System.Drawing.Point(21, 348);
            this.TipologieExtCheckBox.Name = "TipologieExtCheckBox";
            this.TipologieExtCheckBox.Size = new System.Drawing.Size(148, 17);
            this.TipologieExtCheckBox.TabIndex = 52;
            this.TipologieExtCheckBox.Text = "Usa archivio TIPOLOGIE ";
            this.TipologieExtCheckBox.UseVisualStyleBackColor = true;
            this.TipologieExtCheckBox.Visible = false;
            // 
            // NomeTextBox
            // 
            this.NomeTextBox.Location = new System.Drawing.Point(122, 33);
            this.NomeTextBox.Name = "NomeTextBox";
            this.NomeTextBox.Size = new System.Drawing.Size(246, 20);
            this.NomeTextBox.TabIndex = 35;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(27, 36);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(52, 16);
            this.label16.TabIndex = 34;
            this.label16.Text = "Nome:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(27, 97);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 13);
            this.label12.TabIndex = 22;
            this.label12.Text = "Ambito:";
            // 
            // AmbitoComboBox
            // 
            this.AmbitoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AmbitoComboBox.FormattingEnabled = true;
            this.AmbitoComboBox.Items.AddRange(new object[] {
            "Condominiale",
            "Urbano",
            "Intercomunale"});
            this.AmbitoComboBox.Location = new System.Drawing.Point(122, 94);
            this.AmbitoComboBox.Name = "AmbitoComboBox";
            this.AmbitoComboBox.Size = new System.Drawing.Size(151, 21);
            this.AmbitoComboBox.TabIndex = 21;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(27, 66);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 13);
            this.label11.TabIndex = 20;
            this.label11.Text = "Tipologia:";
            // 
            // TipoComboBox
            // 
            this.TipoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoComboBox.FormattingEnabled = true;
            this.TipoComboBox.Items.AddRange(new object[] {
            "nera",
            "bianca",
            "mista"});
            this.TipoComboBox.Location = new System.Drawing.Point(122, 63);
            this.TipoComboBox.Name = "TipoComboBox";
            this.TipoComboBox.Size = new System.Drawing.Size(151, 21);
            this.TipoComboBox.TabIndex = 19;
            this.TipoComboBox.SelectedIndexChanged += new System.EventHandler(this.TipoComboBox_SelectedIndexChanged);
            // 
            // TipologieTabPage
            // 
            this.TipologieTabPage.Controls.Add(this.label7);
            this.TipologieTabPage.Controls.Add(this.label6);
            this.TipologieTabPage.Controls.Add(this.btnLoadStdTipologie);
            this.TipologieTabPage.Controls.Add(this.cmbStdTipologie);
            this.TipologieTabPage.Controls.Add(this.label3);
            this.TipologieTabPage.Controls.Add(this.TipologieProgettoLabel);
            this.TipologieTabPage.Controls.Add(this.CategorieProgettoLabel);
            this.TipologieTabPage.Controls.Add(this.CategorieProgettoComboBox);
            this.TipologieTabPage.Controls.Add(this.SelezioneTipologieButton);
            this.TipologieTabPage.Controls.Add(this.label2);
            this.TipologieTabPage.Location = new System.Drawing.Point(4, 22);
            this.TipologieTabPage.Margin = new System.Windows.Forms.Padding(2);
            this.TipologieTabPage.Name = "TipologieTabPage";
            this.TipologieTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.TipologieTabPage.Size = new System.Drawing.Size(411, 381);
            this.TipologieTabPage.TabIndex = 10;
            this.TipologieTabPage.Text = "TIPOLOGIE";
            this.TipologieTabPage.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(97, 340);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(228, 13);
            this.label7.TabIndex = 85;
            this.label7.Text = "DI PROGETTO O QUELLE CONDIVISE";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(46, 317);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(319, 13);
            this.label6.TabIndex = 84;
            this.label6.Text = "O SELEZIONARE SUCCESSIVAMENTE LE TIPOLOGIE";
            // 
            // btnLoadStdTipologie
            // 
            this.btnLoadStdTipologie.Location = new System.Drawing.Point(136, 123);
            this.btnLoadStdTipologie.Name = "btnLoadStdTipologie";
            this.btnLoadStdTipologie.Size = new System.Drawing.Size(159, 21);
            this.btnLoadStdTipologie.TabIndex = 83;
            this.btnLoadStdTipologie.Text = "Carica";
            this.btnLoadStdTipologie.UseVisualStyleBackColor = true;
            this.btnLoadStdTipologie.Click += new System.EventHandler(this.btnLoadStdTipologie_Click);
            // 
            // cmbStdTipologie
            // 
            this.cmbStdTipologie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStdTipologie.FormattingEnabled = true;
            this.cmbStdTipologie.Items.AddRange(new object[] {
            "pvc",
            "pead",
            "ghisa",
            "acciaio"});
            this.cmbStdTipologie.Location = new System.Drawing.Point(18, 96);
            this.cmbStdTipologie.Name = "cmbStdTipologie";
            this.cmbStdTipologie.Size = new System.Drawing.Size(368, 21);
            this.cmbStdTipologie.TabIndex = 82;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(77, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(230, 13);
            this.label3.TabIndex = 81;
            this.label3.Text = "1) CARICARE TIPOLOGIE STANDARD:";
            // 
            // TipologieProgettoLabel
            // 
            this.TipologieProgettoLabel.AutoSize = true;
            this.TipologieProgettoLabel.Location = new System.Drawing.Point(145, 19);
            this.TipologieProgettoLabel.Name = "TipologieProgettoLabel";
            this.TipologieProgettoLabel.Size = new System.Drawing.Size(118, 13);
            this.TipologieProgettoLabel.TabIndex = 70;
            this.TipologieProgettoLabel.Text = "Tipologie di progetto(0):";
            // 
            // CategorieProgettoLabel
            // 
            this.CategorieProgettoLabel.AutoSize = true;
            this.CategorieProgettoLabel.Location = new System.Drawing.Point(15, 253);
            this.CategorieProgettoLabel.Name = "CategorieProgettoLabel";
            this.CategorieProgettoLabel.Size = new System.Drawing.Size(67, 13);
            this.CategorieProgettoLabel.TabIndex = 67;
            this.CategorieProgettoLabel.Text = "Categorie(0):";
            // 
            // CategorieProgettoComboBox
            // 
            this.CategorieProgettoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategorieProgettoComboBox.FormattingEnabled = true;
            this.CategorieProgettoComboBox.Location = new System.Drawing.Point(96, 249);
            this.CategorieProgettoComboBox.Name = "CategorieProgettoComboBox";
            this.CategorieProgettoComboBox.Size = new System.Drawing.Size(240, 21);
            this.CategorieProgettoComboBox.TabIndex = 66;
            // 
            // SelezioneTipologieButton
            // 
            this.SelezioneTipologieButton.Location = new System.Drawing.Point(163, 197);
            this.SelezioneTipologieButton.Name = "SelezioneTipologieButton";
            this.SelezioneTipologieButton.Size = new System.Drawing.Size(100, 35);
            this.SelezioneTipologieButton.TabIndex = 61;
            this.SelezioneTipologieButton.Text = "Seleziona...";
            this.SelezioneTipologieButton.UseVisualStyleBackColor = true;
            this.SelezioneTipologieButton.Click += new System.EventHandler(this.SelezioneTipologieButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(59, 167);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(297, 13);
            this.label2.TabIndex = 60;
            this.label2.Text = "2) O SELEZIONARE LE TIPOLOGIE DESIDERATE:";
            // 
            // CalcoloTabPage
            // 
            this.CalcoloTabPage.Controls.Add(this.KpNumericUpDown);
            this.CalcoloTabPage.Controls.Add(this.KpLabel);
            this.CalcoloTabPage.Controls.Add(this.MetodoLabel);
            this.CalcoloTabPage.Controls.Add(this.MetodoComboBox);
            this.CalcoloTabPage.Controls.Add(this.LegPio1GroupBox);
            this.CalcoloTabPage.Controls.Add(this.LegPio3GroupBox);
            this.CalcoloTabPage.Controls.Add(this.LegPio2GroupBox);
            this.CalcoloTabPage.Controls.Add(this.LegPioLabel);
            this.CalcoloTabPage.Controls.Add(this.LegPioComboBox);
            this.CalcoloTabPage.Location = new System.Drawing.Point(4, 22);
            this.CalcoloTabPage.Margin = new System.Windows.Forms.Padding(2);
            this.CalcoloTabPage.Name = "CalcoloTabPage";
            this.CalcoloTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.CalcoloTabPage.Size = new System.Drawing.Size(411, 381);
            this.CalcoloTabPage.TabIndex = 8;
            this.CalcoloTabPage.Text = "CALCOLO";
            this.CalcoloTabPage.UseVisualStyleBackColor = true;
            // 
            // KpNumericUpDown
            // 
            this.KpNumericUpDown.DecimalPlaces = 2;
            this.KpNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.KpNumericUpDown.Location = new System.Drawing.Point(154, 245);
            this.KpNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.KpNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.KpNumericUpDown.Name = "KpNumericUpDown";
            this.KpNumericUpDown.Size = new System.Drawing.Size(66, 20);
            this.KpNumericUpDown.TabIndex = 61;
            this.KpNumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // KpLabel
            // 
            this.KpLabel.AutoSize = true;
            this.KpLabel.Location = new System.Drawing.Point(29, 245);
            this.KpLabel.Name = "KpLabel";
            this.KpLabel.Size = new System.Drawing.Size(107, 13);
            this.KpLabel.TabIndex = 60;
            this.KpLabel.Text = "Coefficiente di punta:";
            // 
            // MetodoLabel
            // 
            this.MetodoLabel.AutoSize = true;
            this.MetodoLabel.Location = new System.Drawing.Point(29, 24);
            this.MetodoLabel.Name = "MetodoLabel";
            this.MetodoLabel.Size = new System.Drawing.Size(46, 13);
            this.MetodoLabel.TabIndex = 59;
            this.MetodoLabel.Text = "Metodo:";
            // 
            // MetodoComboBox
            // 
            this.MetodoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MetodoComboBox.FormattingEnabled = true;
            this.MetodoComboBox.Location = new System.Drawing.Point(125, 20);
            this.MetodoComboBox.Name = "MetodoComboBox";
            this.MetodoComboBox.Size = new System.Drawing.Size(153, 21);
            this.MetodoComboBox.TabIndex = 58;
            // 
            // LegPio1GroupBox
            // 
            this.LegPio1GroupBox.Controls.Add(this.LegPio1n_NumericUpDown);
            this.LegPio1GroupBox.Controls.Add(this.LegPio1a_NumericUpDown);
            this.LegPio1GroupBox.Controls.Add(this.label22);
            this.LegPio1GroupBox.Controls.Add(this.label23);
            this.LegPio1GroupBox.Location = new System.Drawing.Point(26, 97);
            this.LegPio1GroupBox.Name = "LegPio1GroupBox";
            this.LegPio1GroupBox.Size = new System.Drawing.Size(367, 61);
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
            this.LegPio1n_NumericUpDown.Location = new System.Drawing.Point(305, 28);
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
            this.LegPio1n_NumericUpDown.Size = new System.Drawing.Size(47, 20);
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
            this.LegPio1a_NumericUpDown.Location = new System.Drawing.Point(125, 28);
            this.LegPio1a_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio1a_NumericUpDown.Name = "LegPio1a_NumericUpDown";
            this.LegPio1a_NumericUpDown.Size = new System.Drawing.Size(66, 20);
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
            this.label22.Location = new System.Drawing.Point(222, 31);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(75, 13);
            this.label22.TabIndex = 8;
            this.label22.Text = "Coefficiente n:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(17, 31);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(100, 13);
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
            this.LegPio3GroupBox.Location = new System.Drawing.Point(26, 103);
            this.LegPio3GroupBox.Name = "LegPio3GroupBox";
            this.LegPio3GroupBox.Size = new System.Drawing.Size(367, 91);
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
            this.LegPio3m_NumericUpDown.Location = new System.Drawing.Point(295, 60);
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
            this.LegPio3m_NumericUpDown.Size = new System.Drawing.Size(47, 20);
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
            this.LegPio3b_NumericUpDown.Location = new System.Drawing.Point(100, 60);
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
            this.LegPio3b_NumericUpDown.Size = new System.Drawing.Size(47, 20);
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
            this.LegPio3a_NumericUpDown.Location = new System.Drawing.Point(121, 32);
            this.LegPio3a_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio3a_NumericUpDown.Name = "LegPio3a_NumericUpDown";
            this.LegPio3a_NumericUpDown.Size = new System.Drawing.Size(66, 20);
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
            this.label24.Location = new System.Drawing.Point(217, 65);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(72, 13);
            this.label24.TabIndex = 10;
            this.label24.Text = "Esponente m:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(15, 62);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(75, 13);
            this.label20.TabIndex = 8;
            this.label20.Text = "Coefficiente b:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(15, 33);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(100, 13);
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
            this.LegPio2GroupBox.Location = new System.Drawing.Point(26, 93);
            this.LegPio2GroupBox.Name = "LegPio2GroupBox";
            this.LegPio2GroupBox.Size = new System.Drawing.Size(367, 107);
            this.LegPio2GroupBox.TabIndex = 55;
            this.LegPio2GroupBox.TabStop = false;
            this.LegPio2GroupBox.Text = "Parametri legge";
            // 
            // LegPio2to_NumericUpDown
            // 
            this.LegPio2to_NumericUpDown.Location = new System.Drawing.Point(179, 14);
            this.LegPio2to_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2to_NumericUpDown.Name = "LegPio2to_NumericUpDown";
            this.LegPio2to_NumericUpDown.Size = new System.Drawing.Size(47, 20);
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
            this.label10.Location = new System.Drawing.Point(125, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 13);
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
            this.LegPio2n1_NumericUpDown.Location = new System.Drawing.Point(303, 81);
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
            this.LegPio2n1_NumericUpDown.Size = new System.Drawing.Size(47, 20);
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
            this.LegPio2n_NumericUpDown.Location = new System.Drawing.Point(303, 47);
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
            this.LegPio2n_NumericUpDown.Size = new System.Drawing.Size(47, 20);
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
            this.LegPio2a1_NumericUpDown.Location = new System.Drawing.Point(123, 80);
            this.LegPio2a1_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2a1_NumericUpDown.Name = "LegPio2a1_NumericUpDown";
            this.LegPio2a1_NumericUpDown.Size = new System.Drawing.Size(66, 20);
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
            this.LegPio2a_NumericUpDown.Location = new System.Drawing.Point(123, 47);
            this.LegPio2a_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2a_NumericUpDown.Name = "LegPio2a_NumericUpDown";
            this.LegPio2a_NumericUpDown.Size = new System.Drawing.Size(66, 20);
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
            this.label19.Location = new System.Drawing.Point(18, 83);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(102, 13);
            this.label19.TabIndex = 24;
            this.label19.Text = "Coefficiente a\' [mm]:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(222, 83);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(72, 13);
            this.label18.TabIndex = 10;
            this.label18.Text = "Esponente n\':";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(222, 50);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(70, 13);
            this.label17.TabIndex = 8;
            this.label17.Text = "Esponente n:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(17, 50);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 13);
            this.label15.TabIndex = 6;
            this.label15.Text = "Coefficiente a [mm]:";
            // 
            // LegPioLabel
            // 
            this.LegPioLabel.AutoSize = true;
            this.LegPioLabel.Location = new System.Drawing.Point(29, 60);
            this.LegPioLabel.Name = "LegPioLabel";
            this.LegPioLabel.Size = new System.Drawing.Size(88, 13);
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
            this.LegPioComboBox.Location = new System.Drawing.Point(125, 56);
            this.LegPioComboBox.Name = "LegPioComboBox";
            this.LegPioComboBox.Size = new System.Drawing.Size(153, 21);
            this.LegPioComboBox.TabIndex = 24;
            this.LegPioComboBox.SelectedIndexChanged += new System.EventHandler(this.LegPioComboBox_SelectedIndexChanged);
            // 
            // CollettoreTabPage
            // 
            this.CollettoreTabPage.Controls.Add(this.DatiPioggiaCorrivazioneGroupBox);
            this.CollettoreTabPage.Controls.Add(this.label33);
            this.CollettoreTabPage.Controls.Add(this.CategoriaComboBox);
            this.CollettoreTabPage.Controls.Add(this.label31);
            this.CollettoreTabPage.Controls.Add(this.label26);
            this.CollettoreTabPage.Controls.Add(this.TipoCollettoreComboBox);
            this.CollettoreTabPage.Controls.Add(this.DatiPioggiaInvasoGroupBox);
            this.CollettoreTabPage.Controls.Add(this.DatiNeraGroupBox);
            this.CollettoreTabPage.Location = new System.Drawing.Point(4, 22);
            this.CollettoreTabPage.Name = "CollettoreTabPage";
            this.CollettoreTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.CollettoreTabPage.Size = new System.Drawing.Size(411, 381);
            this.CollettoreTabPage.TabIndex = 7;
            this.CollettoreTabPage.Text = "COLLETTORE";
            this.CollettoreTabPage.UseVisualStyleBackColor = true;
            // 
            // DatiPioggiaCorrivazioneGroupBox
            // 
            this.DatiPioggiaCorrivazioneGroupBox.Controls.Add(this.TrNumericUpDown);
            this.DatiPioggiaCorrivazioneGroupBox.Controls.Add(this.label1);
            this.DatiPioggiaCorrivazioneGroupBox.Location = new System.Drawing.Point(21, 203);
            this.DatiPioggiaCorrivazioneGroupBox.Name = "DatiPioggiaCorrivazioneGroupBox";
            this.DatiPioggiaCorrivazioneGroupBox.Size = new System.Drawing.Size(367, 36);
            this.DatiPioggiaCorrivazioneGroupBox.TabIndex = 64;
            this.DatiPioggiaCorrivazioneGroupBox.TabStop = false;
            // 
            // TrNumericUpDown
            // 
            this.TrNumericUpDown.Location = new System.Drawing.Point(183, 14);
            this.TrNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.TrNumericUpDown.Name = "TrNumericUpDown";
            this.TrNumericUpDown.Size = new System.Drawing.Size(59, 20);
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
            this.label1.Location = new System.Drawing.Point(28, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Tempo di ruscellamento [min]:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(25, 60);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(55, 13);
            this.label33.TabIndex = 63;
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
            this.CategoriaComboBox.Location = new System.Drawing.Point(86, 57);
            this.CategoriaComboBox.Name = "CategoriaComboBox";
            this.CategoriaComboBox.Size = new System.Drawing.Size(302, 21);
            this.CategoriaComboBox.TabIndex = 62;
            this.CategoriaComboBox.SelectedIndexChanged += new System.EventHandler(this.CategoriaComboBox_SelectedIndexChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.Location = new System.Drawing.Point(36, 19);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(337, 13);
            this.label31.TabIndex = 58;
            this.label31.Text = "QUALI SONO I VALORI DI DEFAULT DEL COLLETTORE?";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(26, 87);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(53, 13);
            this.label26.TabIndex = 57;
            this.label26.Text = "Tipologia:";
            // 
            // TipoCollettoreComboBox
            // 
            this.TipoCollettoreComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoCollettoreComboBox.FormattingEnabled = true;
            this.TipoCollettoreComboBox.Location = new System.Drawing.Point(86, 84);
            this.TipoCollettoreComboBox.Name = "TipoCollettoreComboBox";
            this.TipoCollettoreComboBox.Size = new System.Drawing.Size(302, 21);
            this.TipoCollettoreComboBox.TabIndex = 56;
            // 
            // DatiPioggiaInvasoGroupBox
            // 
            this.DatiPioggiaInvasoGroupBox.Controls.Add(this.WpNumericUpDown);
            this.DatiPioggiaInvasoGroupBox.Controls.Add(this.label25);
            this.DatiPioggiaInvasoGroupBox.Location = new System.Drawing.Point(21, 161);
            this.DatiPioggiaInvasoGroupBox.Name = "DatiPioggiaInvasoGroupBox";
            this.DatiPioggiaInvasoGroupBox.Size = new System.Drawing.Size(367, 36);
            this.DatiPioggiaInvasoGroupBox.TabIndex = 55;
            this.DatiPioggiaInvasoGroupBox.TabStop = false;
            // 
            // WpNumericUpDown
            // 
            this.WpNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.WpNumericUpDown.Location = new System.Drawing.Point(183, 14);
            this.WpNumericUpDown.Name = "WpNumericUpDown";
            this.WpNumericUpDown.Size = new System.Drawing.Size(59, 20);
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
            this.label25.Location = new System.Drawing.Point(28, 16);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(148, 13);
            this.label25.TabIndex = 6;
            this.label25.Text = "Volume piccoli invasi [mc/ha]:";
            // 
            // DatiNeraGroupBox
            // 
            this.DatiNeraGroupBox.Controls.Add(this.DotazioneNumericUpDown);
            this.DatiNeraGroupBox.Controls.Add(this.label4);
            this.DatiNeraGroupBox.Location = new System.Drawing.Point(21, 111);
            this.DatiNeraGroupBox.Name = "DatiNeraGroupBox";
            this.DatiNeraGroupBox.Size = new System.Drawing.Size(367, 43);
            this.DatiNeraGroupBox.TabIndex = 54;
            this.DatiNeraGroupBox.TabStop = false;
            // 
            // DotazioneNumericUpDown
            // 
            this.DotazioneNumericUpDown.DecimalPlaces = 2;
            this.DotazioneNumericUpDown.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.DotazioneNumericUpDown.Location = new System.Drawing.Point(142, 15);
            this.DotazioneNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.DotazioneNumericUpDown.Name = "DotazioneNumericUpDown";
            this.DotazioneNumericUpDown.Size = new System.Drawing.Size(100, 20);
            this.DotazioneNumericUpDown.TabIndex = 49;
            this.DotazioneNumericUpDown.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Dotazione [l/abxgg]:";
            // 
            // ReadyTabPage
            // 
            this.ReadyTabPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ReadyTabPage.BackgroundImage")));
            this.ReadyTabPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ReadyTabPage.Controls.Add(this.label14);
            this.ReadyTabPage.Location = new System.Drawing.Point(4, 22);
            this.ReadyTabPage.Name = "ReadyTabPage";
            this.ReadyTabPage.Size = new System.Drawing.Size(411, 381);
            this.ReadyTabPage.TabIndex = 6;
            this.ReadyTabPage.Text = "PRONTO";
            this.ReadyTabPage.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(26, 349);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(218, 24);
            this.label14.TabIndex = 2;
            this.label14.Text = "LA RETE E\' PRONTA!";
            // 
            // frmWizardFgnNet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 452);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWizardFgnNet";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard per la creazione della rete";
            this.Load += new System.EventHandler(this.frmWizardFgnNet_Load);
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
            ((System.ComponentModel.ISupportInitialize)(this.KpNumericUpDown)).EndInit();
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
            this.CollettoreTabPage.ResumeLayout(false);
            this.CollettoreTabPage.PerformLayout();
            this.DatiPioggiaCorrivazioneGroupBox.ResumeLayout(false);
            this.DatiPioggiaCorrivazioneGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrNumericUpDown)).EndInit();
            this.DatiPioggiaInvasoGroupBox.ResumeLayout(false);
            this.DatiPioggiaInvasoGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WpNumericUpDown)).EndInit();
            this.DatiNeraGroupBox.ResumeLayout(false);
            this.DatiNeraGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DotazioneNumericUpDown)).EndInit();
            this.ReadyTabPage.ResumeLayout(false);
            this.ReadyTabPage.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
