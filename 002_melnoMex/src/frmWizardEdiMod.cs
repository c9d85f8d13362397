/*
 * Runs a wizard that builds a building description. The user picks one of four building types and
 * fills in that type's pages, and the values go into a shared wizard-data object that is handed
 * back when the wizard ends. On load the form takes its component and data from csiObj, fills
 * every type's controls from data with LoadData, and builds the visible page list through the
 * multipiano radio handler. Each type radio rebuilds WizardTabControl as start, type choice, type
 * page and ready page, then reloads the controls from data. Next and Previous call SaveData before
 * moving, so data follows whichever radio is checked, and updateEdificio keeps the disabled
 * multipiano total-height field in step with the floor, slab and attic inputs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using selbeZa;

namespace melnoMex
{
    public partial class frmWizardEdiMod : Form
    {
        #region "attributi"
        /// <summary>
        /// Must be assigned by the caller before the form loads, because frmWizardEdiMod_Load reads
        /// its component and wizard data and EndButton_Click writes the data back to it.
        /// </summary>
        public csiObject csiObj;
        /// <summary>
        /// Copied from csiObj.component on load; LoadComboTipologia queries it for data rows.
        /// </summary>
        public csiComponent component;
        //
        public csiWizardDataEdiMod data;
        //
        #endregion
        #region "metodi"
        public frmWizardEdiMod()
        {
            //
            InitializeComponent();
        }
        //
        private void LoadComboTipologia(ComboBox cb, string Categoria)
        {
            //
            cb.Items.Clear();
            //
            csiDataRow[] dataRow = component.getCsiDataRows(208, "Categoria", Categoria);
            // The list was cleared first, so the combo holds only the Nome values of the returned
            // rows. When the query gives null, the combo stays empty and no item is selected.
            if (!object.Equals(dataRow, null))
            {
                foreach (csiDataRow item in dataRow)
                    cb.Items.Add(item.getS("Nome"));
            }
            //
            if (cb.Items.Count > 0)
                cb.SelectedIndex = 0;
        }
        //
        private void frmWizardEdiMod_Load(object sender, EventArgs e)
        {
            //
            component = csiObj.component;
            //
            data = (csiWizardDataEdiMod)csiObj.getWizardData();
            //
            if (data.Tipo.Equals(""))
                data.setTipo("Edificio Multipiano");
            //
            LoadData();
            //
            MultipianoRadioButton_CheckedChanged(sender, e);
            // The radio was checked in InitializeComponent before its handler was attached, so the
            // explicit call above is what first builds the page list. That handler leaves page 1
            // selected, and this line moves back to the start page.
            WizardTabControl.SelectedIndex = 0;
            // The roof pages are taken out of all three nested tab controls. Their inputs then
            // keep the values LoadData gave them, and SaveData copies those values back unchanged.
            MultipianoTabControl.TabPages.Remove(CoperturaEdificioTabPage);
            VillaTabControl.TabPages.Remove(CoperturaVillaTabPage);
            SchieraTabControl.TabPages.Remove(CoperturaSchieraTabPage);
            // Derives the multipiano total height from the loaded values. When the floor count is
            // above zero, this replaces the ediElevation that was just loaded.
            updateEdificio();
            // On the start page this leaves Next enabled and Previous and End disabled.
            checkButtons();
        }
        //
        private void LoadData()
        {
            #region edificio multipiano
            //
            // metto il valore di default
            //
            if (data.ediLx == 0)
                data.ediLx = 10;
            //
            if (data.ediLy == 0)
                data.ediLy = 10;
            //
            NomeEdificioTextBox.Text = data.Nome;
            DescrizioneEdificioTextBox.Text = data.Descrizione;
            StrutturaEdificioComboBox.Items.Clear();
            StrutturaEdificioComboBox.Items.AddRange(Edifici._ListofTipologiaEdilizia);
            // The structure and category lists are refilled and reset to their first entry on
            // every call, whatever data.Struttura and data.Categoria hold.
            StrutturaEdificioComboBox.SelectedIndex = 0;
            CategoriaEdificioComboBox.Items.Clear();
            CategoriaEdificioComboBox.Items.AddRange(Edifici._ListofCategoria);
            CategoriaEdificioComboBox.SelectedIndex = 0;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // data must already be in range. That means ediLx and ediLy within 3..200 (a zero was
            // turned into 10 above), ediElevation within 3..50, nUnità within 1..36 and
            // copNumMasettiX/Y within 1..10.
            nPianiEdificioUpDown.Value = data.nPiani;
            hPianoEdificioUpDown.Value = Convert.ToDecimal(data.hPiano);
            ElevationEdificioUpDown.Value = Convert.ToDecimal(data.ediElevation);
            LxEdificioUpDown.Value = Convert.ToDecimal(data.ediLx);
            LyEdificioUpDown.Value = Convert.ToDecimal(data.ediLy);
            nAscensoriEdificioUpDown.Value = data.nAscensori;
            nScaleEdificioUpDown.Value = data.nScale;
            hSolaioEdificioUpDown.Value = Convert.ToDecimal(data.hSolaio);
            hInterratoEdificioUpDown.Value = Convert.ToDecimal(data.hInterrato);
            hMansardaEdificioUpDown.Value = Convert.ToDecimal(data.hMansarda);
            InterratoEdificioCheckBox.Checked = data.bInterrato;
            MansardaEdificioCheckBox.Checked = data.bMansarda;
            nUnitàEdificioUpDown.Value = data.nUnità;
            // The value must lie between -1 and 2 for the three roof items. Setting it raises
            // SelectedIndexChanged, which shows or hides the roof group boxes.
            TipoCoperturaEdificioComboBox.SelectedIndex = data.iTipoCopertura;
            massettiXEdificioUpDown.Value = data.copNumMasettiX;
            massettiYEdificioUpDown.Value = data.copNumMasettiY;
            CopLCornicioneEdificioUpDown.Value = Convert.ToDecimal(data.copLCornicione);
            CopHColmoEdificioUpDown.Value = Convert.ToDecimal(data.copHColmo);
            CopHGrondaEdificioUpDown.Value = Convert.ToDecimal(data.copHGronda);
            //
            #endregion
            #region villa unifamiliare
            //
            NomeVillaTextBox.Text = data.Nome;
            DescrizioneVillaTextBox.Text = data.Descrizione;
            StrutturaVillaComboBox.Items.Clear();
            StrutturaVillaComboBox.Items.AddRange(Edifici._ListofTipologiaEdilizia);
            StrutturaVillaComboBox.SelectedIndex = 0;
            // The villa page always starts from one floor above ground, not from data.nPiani.
            nPianiVillaUpDown.Value = 1;
            hPianoVillaUpDown.Value = Convert.ToDecimal(data.hPiano);
            ElevationVillaUpDown.Value = Convert.ToDecimal(data.ediElevation);
            LxVillaUpDown.Value = Convert.ToDecimal(data.ediLx);
            LyVillaUpDown.Value = Convert.ToDecimal(data.ediLy);
            hSolaioVillaUpDown.Value = Convert.ToDecimal(data.hSolaio);
            hInterratoVillaUpDown.Value = Convert.ToDecimal(data.hInterrato);
            hMansardaVillaUpDown.Value = Convert.ToDecimal(data.hMansarda);
            InterratoVillaCheckBox.Checked = data.bInterrato;
            MansardaVillaCheckBox.Checked = data.bMansarda;
            TipoCoperturaVillaComboBox.SelectedIndex = data.iTipoCopertura;
            //
            #endregion
            #region case schiera
            //
            NomeSchieraTextBox.Text = data.Nome;
            DescrizioneSchieraTextBox.Text = data.Descrizione;
            StrutturaSchieraComboBox.Items.Clear();
            StrutturaSchieraComboBox.Items.AddRange(Edifici._ListofTipologiaEdilizia);
            StrutturaSchieraComboBox.SelectedIndex = 0;
            // The row-house page always starts from two floors above ground.
            nPianiSchieraUpDown.Value = 2;
            hPianoSchieraUpDown.Value = Convert.ToDecimal(data.hPiano);
            ElevationSchieraUpDown.Value = Convert.ToDecimal(data.ediElevation);
            LxSchieraUpDown.Value = Convert.ToDecimal(data.ediLx);
            LySchieraUpDown.Value = Convert.ToDecimal(data.ediLy);
            hSolaioSchieraUpDown.Value = Convert.ToDecimal(data.hSolaio);
            hInterratoSchieraUpDown.Value = Convert.ToDecimal(data.hInterrato);
            hMansardaSchieraUpDown.Value = Convert.ToDecimal(data.hMansarda);
            InterratoSchieraCheckBox.Checked = data.bInterrato;
            MansardaSchieraCheckBox.Checked = data.bMansarda;
            TipoCoperturaSchieraComboBox.SelectedIndex = data.iTipoCopertura;
            //
            #endregion
            #region capannone
            //
            NomeCapannoneTextBox.Text = data.Nome;
            DescrizioneCapannoneTextBox.Text = data.Descrizione;
            StrutturaCapannoneComboBox.Items.Clear();
            StrutturaCapannoneComboBox.Items.AddRange(Edifici._ListofTipologiaEdilizia) ;
            StrutturaCapannoneComboBox.SelectedIndex = 0;
            // The shed page restores only elevation and plan size, because it has no floor, slab
            // or attic controls.
            ElevationCapannoneUpDown.Value = Convert.ToDecimal(data.ediElevation);
            LxCapannoneUpDown.Value = Convert.ToDecimal(data.ediLx);
            LyCapannoneUpDown.Value = Convert.ToDecimal(data.ediLy);
            //
            #endregion
        }
        //
        private string[] getLevelsName()
        {
            //
            List<String> myList = new List<string>();
            //
            if (InterratoEdificioCheckBox.Checked)
                myList.Add("Interrato");
            //
            for (int i = 1; i <= nPianiEdificioUpDown.Value; i++)
            {
                // Names run bottom-up: optional Interrato, PianoTerra for the first floor, Piano1,
                // Piano2 and so on for the rest, optional Mansarda, then a closing "---". With 3
                // floors and Interrato ticked the result is Interrato, PianoTerra, Piano1, Piano2,
                // ---.
                if (i == 1)
                    myList.Add("PianoTerra");
                else
                    myList.Add("Piano" + (i - 1).ToString());
            }
            //
            if (MansardaEdificioCheckBox.Checked)
                myList.Add("Mansarda");
            //
            myList.Add("---");
            //
            return myList.ToArray();
        }
        //
        private int getNumPiani()
        {
            //
            int nPiani = Convert.ToInt16(nPianiEdificioUpDown.Value);
            //
            return nPiani;
        }
        //
        private string[] getLevelsUnit()
        {
            //
            int nPiani = getNumPiani();
            // nUnitàEdificioUpDown cannot go below 1, but nPianiEdificioUpDown has no minimum set
            // and can be 0. The check below answers that case with null instead of dividing by
            // zero.
            int nUnità = Convert.ToInt16(nUnitàEdificioUpDown.Value);
            //
            if (nUnità == 0 || nPiani == 0)
                return null;
            //
            double uPerLev = (double)nUnità / nPiani;
            //
            string[] ret = new string[nUnità];
            //
            for (int i = 1; i <= nUnità; i++)
            {
                // This and the next step make n the ceiling of i / uPerLev. With 6 units on 3
                // floors uPerLev is 2, so units 1-2 go to PianoTerra, 3-4 to Piano1 and 5-6 to
                // Piano2. With 2 units on 4 floors uPerLev is 0.5, so the units go to Piano1 and
                // Piano3.
                int n = Convert.ToInt16(Math.Truncate(i / uPerLev));
                if (i % uPerLev > 0)
                    n = n + 1;
                //
                if (n == 1)
                    ret[i - 1] = "PianoTerra";
                else if (n > 1)
                    ret[i - 1] = "Piano" + (n - 1).ToString();
                else
                {
                    // obbligatorio metterne uno
                    continue;
                }
            }
            //
            return ret;
        }
        //
        private void checkButtons()
        {
            // Indices refer to the current page list, which has four pages after any radio handler
            // runs. On page 0 only Next is enabled; on page 3 only Previous and End are enabled.
            // Next and Previous depend on this to stay inside the list.
            PreviousButton.Enabled = WizardTabControl.SelectedIndex > 0;
            NextButton.Enabled = WizardTabControl.SelectedIndex < (WizardTabControl.TabCount - 1);
            EndButton.Enabled = WizardTabControl.SelectedIndex == (WizardTabControl.TabCount - 1);
        }
        //
        private void SaveData()
        {
            //
            data.Nome = NomeEdificioTextBox.Text;
            // Name and description always come from the multipiano text boxes, whatever type is
            // chosen. Only the branch for the checked radio runs below, so any field it does not
            // assign keeps the value data already held.
            data.Descrizione = DescrizioneEdificioTextBox.Text;
            //
            if (MultipianoRadioButton.Checked)
            {
                #region edificio multipiano
                //
                data.Tipo = "Edificio Multipiano";
                // Integer fields go through Convert.ToInt16. Every source control's maximum is
                // 1000 or less, so the values fit.
                data.nPiani = Convert.ToInt16(nPianiEdificioUpDown.Value);
                data.ediLx = Convert.ToDouble(LxEdificioUpDown.Value);
                data.ediLy = Convert.ToDouble(LyEdificioUpDown.Value);
                data.ediElevation = Convert.ToDouble(ElevationEdificioUpDown.Value);
                data.hPiano = Convert.ToInt16(hPianoEdificioUpDown.Value);
                data.nUnità = Convert.ToInt16(nUnitàEdificioUpDown.Value);
                data.hInterrato = Convert.ToDouble(hInterratoEdificioUpDown.Value);
                data.hMansarda = Convert.ToDouble(hMansardaEdificioUpDown.Value);
                data.bInterrato = InterratoEdificioCheckBox.Checked;
                data.bMansarda = MansardaEdificioCheckBox.Checked;
                data.hSolaio = Convert.ToDouble(hSolaioEdificioUpDown.Value);
                data.nAscensori = Convert.ToInt16(nAscensoriEdificioUpDown.Value);
                data.nScale = Convert.ToInt16(nScaleEdificioUpDown.Value);
                data.Categoria = CategoriaEdificioComboBox.Text;
                data.Struttura = StrutturaEdificioComboBox.Text;
                // uiPT and the box, cellar and shop counts are written only here and in the shed
                // branch, which forces uiPT to true.
                data.uiPT = UnitaPTCheckBox.Checked;
                data.nBox = Convert.ToInt16(nBoxNumericUpDown.Value);
                data.nCantinole = Convert.ToInt16(nCantinoleNumericUpDown.Value);
                data.nNegozi = Convert.ToInt16(nNegoziNumericUpDown.Value);
                // Stores the roof combo index: 0 for "piana", 1 for "2 falde", 2 for "4 falde".
                data.iTipoCopertura = TipoCoperturaEdificioComboBox.SelectedIndex;
                data.copNumMasettiX = Convert.ToInt16(massettiXEdificioUpDown.Value);
                data.copNumMasettiY = Convert.ToInt16(massettiYEdificioUpDown.Value);
                data.copLCornicione = Convert.ToDouble(CopLCornicioneEdificioUpDown.Value);
                data.copHColmo = Convert.ToDouble(CopHColmoEdificioUpDown.Value);
                data.copHGronda = Convert.ToDouble(CopHGrondaEdificioUpDown.Value);
                //
                #endregion
            }
            else if (VillaRadioButton.Checked)
            {
                #region villa unifamiliare
                //
                data.Tipo = "Villa";
                data.nPiani = Convert.ToInt16(nPianiVillaUpDown.Value);
                data.ediLx = Convert.ToDouble(LxVillaUpDown.Value);
                data.ediLy = Convert.ToDouble(LyVillaUpDown.Value);
                data.ediElevation = Convert.ToDouble(ElevationVillaUpDown.Value);
                data.hPiano = Convert.ToInt16(hPianoVillaUpDown.Value);
                // A villa is always stored as one unit, whatever the controls show.
                data.nUnità = 1;
                data.hInterrato = Convert.ToDouble(hInterratoVillaUpDown.Value);
                data.hMansarda = Convert.ToDouble(hMansardaVillaUpDown.Value);
                data.bInterrato = InterratoVillaCheckBox.Checked;
                data.bMansarda = MansardaVillaCheckBox.Checked;
                data.hSolaio = Convert.ToDouble(hSolaioVillaUpDown.Value);
                data.Struttura = StrutturaVillaComboBox.Text;
                data.iTipoCopertura = TipoCoperturaVillaComboBox.SelectedIndex;
                data.copNumMasettiX = Convert.ToInt16(massettiXVillaUpDown.Value);
                data.copNumMasettiY = Convert.ToInt16(massettiYVillaUpDown.Value);
                data.copLCornicione = Convert.ToDouble(CopLCornicioneVillaUpDown.Value);
                data.copHColmo = Convert.ToDouble(CopHColmoVillaUpDown.Value);
                data.copHGronda = Convert.ToDouble(CopHGrondaVillaUpDown.Value);
                //
                #endregion
            }
            else if (CaseAssociateRadioButton.Checked)
            {
                #region case a schiera
                //
                data.Tipo = "Case a schiera";
                data.nPiani = Convert.ToInt16(nPianiSchieraUpDown.Value);
                data.ediLx = Convert.ToDouble(LxSchieraUpDown.Value);
                data.ediLy = Convert.ToDouble(LySchieraUpDown.Value);
                data.ediElevation = Convert.ToDouble(ElevationSchieraUpDown.Value);
                data.hPiano = Convert.ToInt16(hPianoSchieraUpDown.Value);
                data.nUnità = Convert.ToInt16(nUnitàSchieraUpDown.Value);
                data.hInterrato = Convert.ToDouble(hInterratoSchieraUpDown.Value);
                data.hMansarda = Convert.ToDouble(hMansardaSchieraUpDown.Value);
                data.bInterrato = InterratoSchieraCheckBox.Checked;
                data.bMansarda = MansardaSchieraCheckBox.Checked;
                data.hSolaio = Convert.ToDouble(hSolaioSchieraUpDown.Value);
                data.Struttura = StrutturaSchieraComboBox.Text;
                data.iTipoCopertura = TipoCoperturaSchieraComboBox.SelectedIndex;
                data.copNumMasettiX = Convert.ToInt16(massettiXSchieraUpDown.Value);
                data.copNumMasettiY = Convert.ToInt16(massettiYSchieraUpDown.Value);
                data.copLCornicione = Convert.ToDouble(CopLCornicioneSchieraUpDown.Value);
                data.copHColmo = Convert.ToDouble(CopHColmoSchieraUpDown.Value);
                data.copHGronda = Convert.ToDouble(CopHGrondaSchieraUpDown.Value);
                //
                #endregion
            }
            else if (CapannoneRadioButton.Checked)
            {
                #region capannone
                //
                data.Tipo = "Capannone";
                // The shed branch writes fixed values for floors, slab, category, units and uiPT
                // and turns off bMakeAscensoriScale. It leaves ediElevation, the storey heights
                // and the roof fields as data already held them.
                data.nPiani = 1;
                data.ediLx = Convert.ToDouble(LxCapannoneUpDown.Value);
                data.ediLy = Convert.ToDouble(LyCapannoneUpDown.Value);
                data.bMakeAscensoriScale = false;
                data.Struttura = StrutturaCapannoneComboBox.Text;
                data.Categoria = "Industriale";
                data.hSolaio = 30;
                data.nUnità = 1;
                data.uiPT = true;
                //
                #endregion
            }
            //
        }
        //
        #endregion
        #region "controlli"
        //
        private void NextButton_Click(object sender, EventArgs e)
        {
            // Saving before the page changes keeps data matched to the controls of the checked
            // type.
            SaveData();
            //
            WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Visible = false;
            // Needs Next to be disabled on the last page, as checkButtons ensures; otherwise the
            // incremented index would pass the end of the page list.
            WizardTabControl.SelectedIndex = WizardTabControl.SelectedIndex + 1;
            WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Visible = true;
            //
            checkButtons();
        }
        //
        private void PreviousButton_Click(object sender, EventArgs e)
        {
            SaveData();
            //
            WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Visible = false;
            // Needs Previous to be disabled on page 0, as checkButtons ensures.
            WizardTabControl.SelectedIndex = WizardTabControl.SelectedIndex - 1;
            WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Visible = true;
            //
            checkButtons();
        }
        //
        private void EndButton_Click(object sender, EventArgs e)
        {
            // Reads the final control values, then hands data back to the owning object before the
            // form closes.
            SaveData();
            //
            csiObj.setWizardData(data);
            //
            this.Close();
        }
        //
        private void SkypButton_Click(object sender, EventArgs e)
        {
            // Closes without calling SaveData or setWizardData.
            Close();
        }
        //
        private void updateEdificio()
        {
            // Heights are entered in centimetres and the elevation is in metres, hence the
            // divisions by 100. For example, 3 floors of 270 cm with a 30 cm slab give 3 × (2.70 +
            // 0.30) = 9.00 m. With 0 floors the quota is 0 and the field is left unchanged.
            decimal quota = (nPianiEdificioUpDown.Value * (hPianoEdificioUpDown.Value / 100 + hSolaioEdificioUpDown.Value / 100));
            //
            if (quota > 0)
            {
                // An attic adds its own height plus one more slab, so with a 200 cm attic the
                // example becomes 9.00 + 2.30 = 11.30 m.
                if (MansardaEdificioCheckBox.Checked)
                    quota = quota + (hMansardaEdificioUpDown.Value / 100 + hSolaioEdificioUpDown.Value / 100);
                //
                if (quota > ElevationEdificioUpDown.Maximum)
                    quota = ElevationEdificioUpDown.Maximum;
                // Clamped to the control's 3..50 range, because assigning Value outside that range
                // would throw.
                if (quota < ElevationEdificioUpDown.Minimum)
                    quota = ElevationEdificioUpDown.Minimum;
                //
                ElevationEdificioUpDown.Value = quota;
            }
        }

        /// <summary>
        /// This handler and the next four each only recompute the multipiano total height through
        /// updateEdificio.
        /// </summary>
        private void nPianiUpDown_ValueChanged(object sender, EventArgs e)
        {
            updateEdificio();
        }

        private void hPianoUpDown_ValueChanged(object sender, EventArgs e)
        {
            updateEdificio();
        }

        private void hMansardaUpDown_ValueChanged(object sender, EventArgs e)
        {
            updateEdificio();
        }

        private void MansardaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            updateEdificio();
        }

        private void hSolaioUpDown_ValueChanged(object sender, EventArgs e)
        {
            updateEdificio();
        }

        /// <summary>
        /// Shows the flat-roof group only for index 0 and only when data.bMakeMassetti is set. The
        /// pitched-roof group shows for either pitched choice.
        /// </summary>
        private void TipoCoperturaComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CopPianaEdificioGroupBox.Visible = TipoCoperturaEdificioComboBox.SelectedIndex == 0 && data.bMakeMassetti;
            CopInclinataEdificioGroupBox.Visible = TipoCoperturaEdificioComboBox.SelectedIndex > 0;
        }
        //
        private void MultipianoRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            //
            WizardTabControl.TabPages.Clear();
            // Checked is not tested, so this also runs when the radio is cleared by another one
            // being chosen. The page list is rebuilt from scratch so that only this type's page
            // sits between the type page and the ready page, and index 1 keeps the user on the
            // type page.
            WizardTabControl.TabPages.Add(StartTabPage);
            WizardTabControl.TabPages.Add(TipoTabPage);
            WizardTabControl.TabPages.Add(EdificioTabPage);
            WizardTabControl.TabPages.Add(ReadyTabPage);
            WizardTabControl.SelectedIndex = 1;
            //
            data.setTipo("Edificio Multipiano");
            // Reloading overwrites every page's controls from data, so edits made since the last
            // Next or Previous are replaced by the stored values.
            LoadData();
            checkButtons();
        }
        //
        private void VillaRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            //
            WizardTabControl.TabPages.Clear();
            // Same layout as the multipiano handler, with the villa page in third position.
            WizardTabControl.TabPages.Add(StartTabPage);
            WizardTabControl.TabPages.Add(TipoTabPage);
            WizardTabControl.TabPages.Add(VillaTabPage);
            WizardTabControl.TabPages.Add(ReadyTabPage);
            WizardTabControl.SelectedIndex = 1;
            //
            //
            data.setTipo("Casa singola");
            LoadData();
            checkButtons();
        }
        //
        private void SchieraRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            //
            WizardTabControl.TabPages.Clear();
            // Same layout, with the row-house page in third position.
            WizardTabControl.TabPages.Add(StartTabPage);
            WizardTabControl.TabPages.Add(TipoTabPage);
            WizardTabControl.TabPages.Add(CaseAssociateTabPage);
            WizardTabControl.TabPages.Add(ReadyTabPage);
            WizardTabControl.SelectedIndex = 1;
            //
            //
            data.setTipo("Case associate");
            LoadData();
            checkButtons();
        }
        //
        private void CapannoneRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            //
            WizardTabControl.TabPages.Clear();
            // Same layout, with the shed page in third position.
            WizardTabControl.TabPages.Add(StartTabPage);
            WizardTabControl.TabPages.Add(TipoTabPage);
            WizardTabControl.TabPages.Add(CapannoneTabPage);
            WizardTabControl.TabPages.Add(ReadyTabPage);
            WizardTabControl.SelectedIndex = 1;
            //
            //
            data.setTipo("Capannone");
            LoadData();
            checkButtons();
        }

        /// <summary>
        /// Attached to nPianiEdificioUpDown.ValueChanged in InitializeComponent, so a change in
        /// floor count refreshes the total height.
        /// </summary>
        private void nPianiUpDown_ValueChanged_1(object sender, EventArgs e)
        {
            updateEdificio();
        }

        /// <summary>
        /// Attached to the multipiano roof combo. The flat-roof group is always hidden, and the
        /// pitched group shows for index 1 or 2.
        /// </summary>
        private void TipoCoperturaEdificioComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CopPianaEdificioGroupBox.Visible = false;
            CopInclinataEdificioGroupBox.Visible = TipoCoperturaEdificioComboBox.SelectedIndex > 0;
        }

        /// <summary>
        /// Applies the same rule to the villa roof group boxes.
        /// </summary>
        private void TipoCoperturaVillaComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CopPianaVillaGroupBox.Visible = false;
            CopInclinataVillaGroupBox.Visible = TipoCoperturaVillaComboBox.SelectedIndex > 0;
        }

        /// <summary>
        /// Applies the same rule to the row-house roof group boxes.
        /// </summary>
        private void TipoCoperturaSchieraComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CopPianaSchieraGroupBox.Visible = false;
            CopInclinataSchieraGroupBox.Visible = TipoCoperturaSchieraComboBox.SelectedIndex > 0;
        }
    }
        //
        #endregion
}
