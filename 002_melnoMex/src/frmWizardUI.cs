/*
 * Dialog that describes a unit as a set of rooms, each a checkbox paired with an area spinner, and
 * on OK turns that description into room objects inside csiObj.component. Load fills the building
 * list from the component and restores the last confirmed choices from static fields; picking a
 * building runs changeEdificio, which refills the floor and scale lists. update keeps the
 * spinners' enabled state and the net-area total in step with the checkboxes, and the preset
 * buttons load fixed layouts through resetVani followed by update. btnOK_Click copies the form
 * back into the statics, rebuilds the unit's rooms and recomputes its surfaces; closing the form
 * any other way removes csiObj from its component.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public partial class frmWizardUI : Form
    {
        /// <summary>
        /// Unit being edited, assigned by the caller; it is cast to csiUnitaImmobiliare on OK, so
        /// any other runtime type throws InvalidCastException there.
        /// </summary>
        public csiObject csiObj = null;

        /// <summary>
        /// Room flags are static, so they outlive the form: the last layout confirmed with OK
        /// pre-fills every later wizard in the same process, and Load only reads them back when
        /// csiObj is set.
        /// </summary>
        private static bool bIngresso = false;
        private static bool bSoggiorno = false;
        private static bool bSoggiornoAC = false;
        private static bool bCucina = false;
        private static bool bBagno1 = false;
        private static bool bBagno2 = false;
        private static bool bLetto1 = false;
        private static bool bLetto2 = false;
        private static bool bLetto3 = false;
        private static bool bDisimpegno = false;
        private static bool bCorridoio = false;
        private static bool bRipostiglio = false;
        private static bool bBalconi = false;

        /// <summary>
        /// Net areas in square metres, kept static like the flags and fed back into the spinners on
        /// Load. They are written only from spinner values, which stay within the NumericUpDown
        /// default range of 0 to 100 because the designer sets no Maximum, so assigning them back
        /// cannot throw.
        /// </summary>
        private static float mqIngresso = 0;
        private static float mqSoggiorno = 0;
        private static float mqSoggiornoAC = 0;
        private static float mqCucina = 0;
        private static float mqBagno1 = 0;
        private static float mqBagno2 = 0;
        private static float mqLetto1 = 0;
        private static float mqLetto2 = 0;
        private static float mqLetto3 = 0;
        private static float mqDisimpegno = 0;
        private static float mqCorridoio = 0;
        private static float mqRipostiglio = 0;
        private static float mqBalconi = 0;
        /// <summary>
        /// Seeds numPrezzo on Load, and only when the unit's extension is "stima"; its default is
        /// well below the spinner's 1000000 maximum.
        /// </summary>
        private static float Prezzo = 100000;

        /// <summary>
        /// Last floor and scale names confirmed with OK; an empty string means none yet, and
        /// changeEdificio then picks the first real entry.
        /// </summary>
        private static string Piano = "";
        private static string Scala = "";

        /// <summary>
        /// Per-instance flag, unlike the statics; it stays false until btnOK_Click has finished,
        /// and FormClosed deletes csiObj while it is false.
        /// </summary>
        bool bInsert = false;

        public frmWizardUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Needs csiObj set by the caller before the form is shown. With null, every list stays
        /// as the designer filled it.
        /// </summary>
        private void frmWizardUI_Load(object sender, EventArgs e)
        {
            if (csiObj != null)
            {
                // Names of every object of type 408 in the component become the building choices,
                // replacing the designer's fixed list.
                csiObject[] objs = csiObj.component.getObjects(408);
                cmbEdifici.Items.Clear();
                foreach (csiObject o in objs) cmbEdifici.Items.Add(o.getVarS("Nome"));
                // Items were just cleared, so the index is -1 and setting it to 0 raises
                // SelectedIndexChanged, which runs changeEdificio and fills the name, floor and
                // scale fields.
                if (cmbEdifici.Items.Count > 0) cmbEdifici.SelectedIndex = 0;
                else
                {
                    MessageBox.Show("Non sono presenti edifici");
                    // Close does not leave this method, so the restores below still run on a form
                    // that is closing.
                    Close();
                }

                // CheckedChanged fires only when a value really changes, so restoring false onto
                // an unchecked box raises no event; update at the end of this block covers that.
                chkIngresso.Checked = bIngresso;
                chkSoggiorno.Checked = bSoggiorno;
                chkSoggiornoAC.Checked = bSoggiornoAC;
                chkCucina.Checked = bCucina;
                chkBagno1.Checked = bBagno1;
                chkBagno2.Checked = bBagno2;
                chkLetto1.Checked = bLetto1;
                chkLetto2.Checked = bLetto2;
                chkLetto3.Checked = bLetto3;
                chkDisimpegno.Checked = bDisimpegno;
                chkCorridoio.Checked = bCorridoio;
                chkRipostiglio.Checked = bRipostiglio;
                chkBalconi.Checked = bBalconi;

                numIngresso.Value = (decimal)mqIngresso;
                numSoggiorno.Value = (decimal)mqSoggiorno;
                numSoggiornoAC.Value = (decimal)mqSoggiornoAC;
                numCucina.Value = (decimal)mqCucina;
                numBagno1.Value = (decimal)mqBagno1;
                numBagno2.Value = (decimal)mqBagno2;
                numLetto1.Value = (decimal)mqLetto1;
                numLetto2.Value = (decimal)mqLetto2;
                numLetto3.Value = (decimal)mqLetto3;
                numDisimpegno.Value = (decimal)mqDisimpegno;
                numCorridoio.Value = (decimal)mqCorridoio;
                numRipostiglio.Value = (decimal)mqRipostiglio;
                numBalconi.Value = (decimal)mqBalconi;

                // getExt decides the mode: with "stima" the price row is shown and later used for
                // the unit price, otherwise it stays hidden.
                lblPrezzo.Visible = csiObj.getExt().Equals("stima");
                numPrezzo.Visible = csiObj.getExt().Equals("stima");
                if (csiObj.getExt().Equals("stima")) numPrezzo.Value = Convert.ToDecimal(Prezzo);
                // Needed because the restores above may raise no change events, leaving spinners
                // enabled by their designer default and the total stale.
                update();
            }
        }

        /// <summary>
        /// Writes the chosen building into csiObj, then rebuilds both lists from objects filtered
        /// by that building. Each list starts with "(non assegnato)" at index 0, so a real entry is
        /// at index 1 or later.
        /// </summary>
        private void changeEdificio()
        {
            if (csiObj != null) csiObj.setVar("Edificio", cmbEdifici.Text);
            txtNome.Text = csiObj.getVarS("Nome");
            csiObject[] pianos = csiObj.component.getObjects(400, "Edificio", csiObj.getVarS("Edificio"));
            cmbPiani.Items.Clear();
            cmbPiani.Items.Add("(non assegnato)");
            if (pianos != null)
            {
                foreach (csiObject o in pianos) cmbPiani.Items.Add(o.getVarS("Nome"));
            }

            // IndexOf returns -1 when the saved name is missing from this building, which clears
            // the selection and leaves the combo Text empty; that empty text is what OK then
            // stores. A saved "(non assegnato)" is always found at index 0.
            if (!Piano.Equals("")) cmbPiani.SelectedIndex = cmbPiani.Items.IndexOf(Piano);
            else
            {
                // With no saved name the first real entry is preferred, falling back to the
                // placeholder when the building has none.
                if (cmbPiani.Items.Count > 1) cmbPiani.SelectedIndex = 1;
                else cmbPiani.SelectedIndex = 0;
            }

            // Same pattern as the floor list, using objects of type 544 filtered by building.
            csiObject[] scales = csiObj.component.getObjects(544, "Edificio", csiObj.getVarS("Edificio"));
            cmbScale.Items.Clear();
            cmbScale.Items.Add("(non assegnato)");
            if (scales != null)
            {
                foreach (csiObject o in scales) cmbScale.Items.Add(o.getVarS("Nome"));
            }

            if (!Scala.Equals("")) cmbScale.SelectedIndex = cmbScale.Items.IndexOf(Scala);
            else
            {
                if (cmbScale.Items.Count > 1) cmbScale.SelectedIndex = 1;
                else cmbScale.SelectedIndex = 0;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // bInsert is still false here, so the FormClosed handler runs its own removal after
            // this Close.
            if (csiObj != null) csiObj.component.removeObject(csiObj.csiType(), csiObj.ID);
            Close();
        }

        /// <summary>
        /// btnOK has DialogResult.OK in the designer, so the form closes once this handler returns;
        /// bInsert is set only as its last step.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Refreshes the total label and spinner states before the values are saved.
            update();

            // Saving the combo text lets the next wizard find the same entry by name, even for a
            // different building whose list holds that name.
            Piano = cmbPiani.Text;
            Scala = cmbScale.Text;

            bIngresso = chkIngresso.Checked;
            bSoggiorno = chkSoggiorno.Checked;
            bSoggiornoAC = chkSoggiornoAC.Checked;
            bCucina = chkCucina.Checked;
            bBagno1 = chkBagno1.Checked;
            bBagno2 = chkBagno2.Checked;
            bLetto1 = chkLetto1.Checked;
            bLetto2 = chkLetto2.Checked;
            bLetto3 = chkLetto3.Checked;
            bDisimpegno = chkDisimpegno.Checked;
            bRipostiglio = chkRipostiglio.Checked;
            bCorridoio = chkCorridoio.Checked;
            bBalconi = chkBalconi.Checked;

            mqIngresso = (float)numIngresso.Value;
            mqSoggiorno = (float)numSoggiorno.Value;
            mqSoggiornoAC = (float)numSoggiornoAC.Value;
            mqCucina = (float)numCucina.Value;
            mqBagno1 = (float)numBagno1.Value;
            mqBagno2 = (float)numBagno2.Value;
            mqLetto1 = (float)numLetto1.Value;
            mqLetto2 = (float)numLetto2.Value;
            mqLetto3 = (float)numLetto3.Value;
            mqDisimpegno = (float)numDisimpegno.Value;
            mqRipostiglio = (float)numRipostiglio.Value;
            mqCorridoio = (float)numCorridoio.Value;
            mqBalconi = (float)numBalconi.Value;

            // Name, floor and scale are copied before the rooms are built, because every room
            // below is filed under ui.Piano and ui.Nome.
            csiUnitaImmobiliare ui = (csiUnitaImmobiliare)csiObj;
            ui.Nome = txtNome.Text;
            ui.Piano = cmbPiani.Text;
            ui.Scala = cmbScale.Text;
            // With "condo" SupComm keeps its current value; otherwise it is recomputed here,
            // before the old rooms are removed, and that value is what ui.calc receives further
            // down.
            if (csiObj.getExt().Equals("condo"))
            {
            }
            else
            {
                ui.SupComm = ui.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.commerciale);
            }

            // Room objects of type 407 whose "Unita" equals the unit name are deleted first, so
            // pressing OK again replaces the rooms instead of adding duplicates. Objects filed
            // under another name are left alone.
            csiObj.component.removeObjects(407, "Unita", ui.Nome);
            // Each checked room below gets a rectangle sized to its area by getCoords, is placed
            // on the unit's floor and tied to the unit's name, and receives the same fixed
            // descriptive attributes, with Utilizzazione copied from the room's Tipo.
            csiVano vano;
            if (bIngresso)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqIngresso), "Ingresso", "", ui.Nome);
                vano.SupVano = mqIngresso;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bSoggiorno)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqSoggiorno), "Soggiorno", "", ui.Nome);
                vano.SupVano = mqSoggiorno;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bSoggiornoAC)
            {
                // The kitchen-corner living room is stored with the same "Soggiorno" type as the
                // plain one, so two such rooms differ only by area.
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqSoggiornoAC), "Soggiorno", "", ui.Nome);
                vano.SupVano = mqSoggiornoAC;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bCucina)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqCucina), "Cucina", "", ui.Nome);
                vano.SupVano = mqCucina;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bBagno1)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqBagno1), "Bagno", "", ui.Nome);
                vano.SupVano = mqBagno1;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bBagno2)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqBagno2), "Bagno", "", ui.Nome);
                vano.SupVano = mqBagno2;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bLetto1)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqLetto1), "Camera", "", ui.Nome);
                vano.SupVano = mqLetto1;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bLetto2)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqLetto2), "Camera", "", ui.Nome);
                vano.SupVano = mqLetto2;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bLetto3)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqLetto3), "Camera", "", ui.Nome);
                vano.SupVano = mqLetto3;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bDisimpegno)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqDisimpegno), "Disimpegno", "", ui.Nome);
                vano.SupVano = mqDisimpegno;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bRipostiglio)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqRipostiglio), "Ripostiglio", "", ui.Nome);
                vano.SupVano = mqRipostiglio;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bCorridoio)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqCorridoio), "Corridoio", "", ui.Nome);
                vano.SupVano = mqCorridoio;
                vano.AltezzaInterna = "da 270 a 300 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }
            if (bBalconi)
            {
                vano = csiVano.add(csiObj.component, "", ui.Piano, getCoords(mqBalconi), "Balcone", "", ui.Nome);
                vano.SupVano = mqBalconi;
                // Balconies are the one room type given a different internal-height string from
                // the rest.
                vano.AltezzaInterna = "inferiore a 200 cm";
                vano.Orientamento = "W";  // orientamento del vano
                vano.Prospetto = "su strade normali";  // caratteristiche del prospetto del vano
                vano.Luminosità = "vano con luce diretta";
                vano.Utilizzazione = vano.Tipo;
            }

            // Receives the SupComm worked out before the rooms were rebuilt; the surface values
            // are then read fresh, now that the new rooms exist.
            ui.calc(this, "SupComm", ui.SupComm);
            // Gross area comes straight from its spinner and is not derived from the rooms.
            ui.SupUtileLorda = Convert.ToDouble(numSupLorda.Value);
            ui.SupMuri = ui.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.muri);
            ui.SupPrincipale = ui.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.principale);
            ui.SupSecondaria = ui.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.secondaria);
            ui.SupOrnamento = ui.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.ornamento);
            ui.SupServizio = ui.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.servizio);
            ui.SupComm = ui.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.commerciale);
            if (csiObj.getExt().Equals("stima"))
            {
                ui.Prezzo = Convert.ToDouble(numPrezzo.Value);
                // The guard avoids dividing by zero when no commercial surface results; with a
                // price of 120000 and a SupComm of 60, Pu is 2000.
                if(ui.SupComm>0) ui.Pu = ui.Prezzo / ui.SupComm;
            }
            ui.Destinazione = "abitazioni residenziali";
            ui.setDefaultPosizionePiano();
            ui.Funzionalità = "normale";

            // The unit becomes the component's current object before its default tables are set.
            ui.component.setCurrentObject(ui);
            ui.setDefaultTabelle();
            // Marks the unit as kept, so the FormClosed handler that follows leaves it in the
            // component.
            bInsert = true;
        }

        /// <summary>
        /// Builds an axis-aligned rectangle with the requested area: the width is sqrt(mq) rounded
        /// with Math.Round's default to-even rule, and the depth is mq divided by that width. The
        /// eight points are the corners and edge midpoints, in order around the outline starting at
        /// the origin. For mq = 24, sqrt 4.899 rounds to 5 and the depth is 4.8, giving (0,0),
        /// (2.5,0), (5,0), (5,2.4), (5,4.8), (2.5,4.8), (0,4.8), (0,2.4).
        /// </summary>
        private selbeZa.point3D[] getCoords(float mq)
        {
            // To-even rounding matters at midpoints: mq = 6.25 gives sqrt 2.5, which rounds to 2,
            // so the depth is 3.125.
            float sqrt = (float)Math.Round(Math.Sqrt(mq),0);
            // When mq is 0 the width rounds to 0 and 0/0 gives NaN. Below 0.25 the width still
            // rounds to 0 and the division gives infinity.
            float mt = mq / sqrt;
            selbeZa.point3D[] coords = new point3D[8];
            //Nord
            coords[0] = new point3D(0, 0);
            coords[1] = new point3D(sqrt / 2, 0);
            coords[2] = new point3D(sqrt, 0);
            coords[3] = new point3D(sqrt, mt / 2);
            //Sud
            coords[4] = new point3D(sqrt, mt);
            coords[5] = new point3D(sqrt / 2, mt);
            coords[6] = new point3D(0, mt);
            coords[7] = new point3D(0, mt / 2);
            return coords;
        }

        /// <summary>
        /// Unchecks and zeroes every room; each assignment can raise the change handlers. Price and
        /// gross area are left for the caller to set.
        /// </summary>
        private void resetVani()
        {
            chkIngresso.Checked = false;
            numIngresso.Value = 0;

            chkSoggiorno.Checked = false;
            numSoggiorno.Value = 0;

            chkSoggiornoAC.Checked = false;
            numSoggiornoAC.Value = 0;

            chkCucina.Checked = false;
            numCucina.Value = 0;

            chkBagno1.Checked = false;
            numBagno1.Value = 0;

            chkBagno2.Checked = false;
            numBagno2.Value = 0;

            chkLetto1.Checked = false;
            numLetto1.Value = 0;

            chkLetto2.Checked = false;
            numLetto2.Value = 0;

            chkLetto3.Checked = false;
            numLetto3.Value = 0;

            chkDisimpegno.Checked = false;
            numDisimpegno.Value = 0;

            chkRipostiglio.Checked = false;
            numRipostiglio.Value = 0;

            chkCorridoio.Checked = false;
            numCorridoio.Value = 0;

            chkBalconi.Checked = false;
            numBalconi.Value = 0;
        }

        /// <summary>
        /// Disables each spinner whose room is unchecked and sums only the checked rooms for the
        /// total label. Unchecking a room removes it from the sum but keeps its value, so
        /// rechecking restores it.
        /// </summary>
        private void update()
        {
            numIngresso.Enabled = chkIngresso.Checked;
            numSoggiorno.Enabled = chkSoggiorno.Checked;
            numSoggiornoAC.Enabled = chkSoggiornoAC.Checked;
            numCucina.Enabled = chkCucina.Checked;
            numBagno1.Enabled = chkBagno1.Checked;
            numBagno2.Enabled = chkBagno2.Checked;
            numLetto1.Enabled = chkLetto1.Checked;
            numLetto2.Enabled = chkLetto2.Checked;
            numLetto3.Enabled = chkLetto3.Checked;
            numDisimpegno.Enabled = chkDisimpegno.Checked;
            numRipostiglio.Enabled = chkRipostiglio.Checked;
            numCorridoio.Enabled = chkCorridoio.Checked;
            numBalconi.Enabled = chkBalconi.Checked;

            float mq = 0;
            if (chkIngresso.Checked) mq += (float)numIngresso.Value;
            if (chkSoggiorno.Checked) mq += (float)numSoggiorno.Value;
            if (chkSoggiornoAC.Checked) mq += (float)numSoggiornoAC.Value;
            if (chkCucina.Checked) mq += (float)numCucina.Value;
            if (chkBagno1.Checked) mq += (float)numBagno1.Value;
            if (chkBagno2.Checked) mq += (float)numBagno2.Value;
            if (chkLetto1.Checked) mq += (float)numLetto1.Value;
            if (chkLetto2.Checked) mq += (float)numLetto2.Value;
            if (chkLetto3.Checked) mq += (float)numLetto3.Value;
            if (chkDisimpegno.Checked) mq += (float)numDisimpegno.Value;
            if (chkRipostiglio.Checked) mq += (float)numRipostiglio.Value;
            if (chkCorridoio.Checked) mq += (float)numCorridoio.Value;
            if (chkBalconi.Checked) mq += (float)numBalconi.Value;
            // The "##.00" pattern keeps every integer digit, so 142 shows as "142.00", while a
            // total of 0 shows as ".00". The separator follows the current culture.
            lblMq.Text = mq.ToString("##.00");
        }

        /// <summary>
        /// Keeps the total label current while an area is edited.
        /// </summary>
        private void num_ValueChanged(object sender, EventArgs e)
        {
            update();
        }

        /// <summary>
        /// Keeps the total and the enabled spinners in step with the room checkboxes.
        /// </summary>
        private void change_Click(object sender, EventArgs e)
        {
            update();
        }

        /// <summary>
        /// Runs on every close; unless OK finished, the unit handed in is removed from its
        /// component.
        /// </summary>
        private void frmWizardUI_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (csiObj != null && !bInsert) csiObj.component.removeObject(csiObj.csiType(), csiObj.ID);
        }

        /// <summary>
        /// Changing the building reloads the unit name and both the floor and scale lists for that
        /// building.
        /// </summary>
        private void cmbEdifici_SelectedIndexChanged(object sender, EventArgs e)
        {
            changeEdificio();
        }

        /// <summary>
        /// Preset for the 60 mq button: the checked net areas add up to 24 + 8 + 16 + 4 = 52, gross
        /// area is 60, and the price of 120000 works out to 2000 per gross square metre. The price
        /// is set even when its spinner is hidden; it is read only in "stima" mode.
        /// </summary>
        private void btnApp1_Click(object sender, EventArgs e)
        {
            resetVani();
            chkSoggiornoAC.Checked = true;
            numSoggiornoAC.Value = 24;
            chkBagno1.Checked = true;
            numBagno1.Value = 8;
            chkLetto1.Checked = true;
            numLetto1.Value = 16;
            chkDisimpegno.Checked = true;
            numDisimpegno.Value = 4;

            numPrezzo.Value = 120000;
            numSupLorda.Value = 60;

            update();
        }

        /// <summary>
        /// Preset for the 90 mq button: net areas add up to 6 + 20 + 12 + 8 + 4 + 16 + 14 + 4 = 84
        /// against 90 gross, and 180000 / 90 gives 2000 per square metre.
        /// </summary>
        private void btnApp2_Click(object sender, EventArgs e)
        {
            resetVani();
            chkIngresso.Checked = true;
            numIngresso.Value = 6;
            chkSoggiorno.Checked = true;
            numSoggiorno.Value = 20;
            chkCucina.Checked = true;
            numCucina.Value = 12;
            chkBagno1.Checked = true;
            numBagno1.Value = 8;
            chkBagno2.Checked = true;
            numBagno2.Value = 4;
            chkLetto1.Checked = true;
            numLetto1.Value = 16;
            chkLetto2.Checked = true;
            numLetto2.Value = 14;
            chkDisimpegno.Checked = true;
            numDisimpegno.Value = 4;

            numPrezzo.Value = 180000;
            numSupLorda.Value = 90;

            update();
        }

        /// <summary>
        /// Preset for the 120 mq button: net areas add up to 112 against 120 gross, and 216000 /
        /// 120 gives 1800 per square metre.
        /// </summary>
        private void btnApp3_Click(object sender, EventArgs e)
        {
            resetVani();
            chkIngresso.Checked = true;
            numIngresso.Value = 6;
            chkSoggiorno.Checked = true;
            numSoggiorno.Value = 26;
            chkCucina.Checked = true;
            numCucina.Value = 16;
            chkBagno1.Checked = true;
            numBagno1.Value = 8;
            chkBagno2.Checked = true;
            numBagno2.Value = 4;
            chkLetto1.Checked = true;
            numLetto1.Value = 18;
            chkLetto2.Checked = true;
            numLetto2.Value = 16;
            chkCorridoio.Checked = true;
            numCorridoio.Value = 8;
            chkDisimpegno.Checked = true;
            numDisimpegno.Value = 6;
            chkRipostiglio.Checked = true;
            numRipostiglio.Value = 4;

            numPrezzo.Value = 216000;
            numSupLorda.Value = 120;

            update();
        }

        /// <summary>
        /// Preset for the 150 mq button, the only one that uses the third bedroom: net areas add up
        /// to 142 against 150 gross, and 255000 / 150 gives 1700 per square metre. Every room value
        /// stays within the spinners' default maximum of 100.
        /// </summary>
        private void btnApp4_Click(object sender, EventArgs e)
        {
            resetVani();
            chkIngresso.Checked = true;
            numIngresso.Value = 12;
            chkSoggiorno.Checked = true;
            numSoggiorno.Value = 30;
            chkCucina.Checked = true;
            numCucina.Value = 12;
            chkBagno1.Checked = true;
            numBagno1.Value = 12;
            chkBagno2.Checked = true;
            numBagno2.Value = 6;
            chkLetto1.Checked = true;
            numLetto1.Value = 20;
            chkLetto2.Checked = true;
            numLetto2.Value = 16;
            chkLetto3.Checked = true;
            numLetto3.Value = 14;
            chkCorridoio.Checked = true;
            numCorridoio.Value = 10;
            chkDisimpegno.Checked = true;
            numDisimpegno.Value = 6;
            chkRipostiglio.Checked = true;
            numRipostiglio.Value = 4;

            numPrezzo.Value = 255000;
            numSupLorda.Value = 150;

            update();
        }
    }
}
