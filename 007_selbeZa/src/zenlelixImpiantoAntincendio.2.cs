/*
 * Models a fire-protection plant: it registers its related element types with the component,
 * checks the drawn network, and builds and solves it with an ImpAnt solver. calculate turns each
 * conduit, branch and riser into solver nodes and segments and stores each solver index in the
 * element's iCalc string. After solving it reads results back through those indices into the
 * elements and into the plant's own variables, which the property grid shows by category.
 * ExecuteAction sets the static flag bVerificaIdranti and calls resetCalcolo before each calculate
 * run; the flag picks between the flow calculation and the balancing pass. Printing fills a .docx
 * template chosen by TipoAlimentazione.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.ComponentModel;
using System.Windows.Forms;

using System.Windows;

namespace selbeZa
{
    /// <summary>
    /// Plant object derived from zenlelixImpianto. Every property below reads and writes a named
    /// variable through getVar/setVar rather than a field, so calculate, resetCalcolo and
    /// getHideProperties refer to the same values by their string names.
    /// </summary>
    public class zenlelixImpiantoAntincendio : zenlelixImpianto
    {
        #region costanti property grid
        /// <summary>
        /// Category labels for the property grid. The letter prefix fixes their alphabetical order,
        /// so a new category needs a prefix that sorts where it should appear.
        /// </summary>
        const string catGenerale        = "A) Generale";
        const string catDatiIdranti     = "B) Dati idranti";
        const string catDatiSprincler   = "C) Dati sprinkler";
        const string catDatiRete        = "D) Dati rete";
        const string catProgetto        = "E) Progetto";
        const string catAcquedotto      = "F) Acquedotto";
        const string catGruppoPompaggio = "G) Gruppo pompaggio";
        const string catRiservaIdrica   = "H) Riserva idrica";
        const string catIdranteSfavorito= "I.1) Idrante più sfavorito";
        const string catIdranteFavorito = "I.2) Idrante più favorito";
        const string catRiepilogo       = "R) Riepilogo";
        #endregion

        /// <summary>
        /// Choices that objStringConverter offers for LivelloRischio; element 0 is the fallback the
        /// property passes to getCheckString.
        /// </summary>
        public static string[] _LivelloRischio = new string[] {"Livello 1", "Livello 2", "Livello 3"};
        /// <summary>
        /// Choices for TipoImpiantoIdranti; element 0 is its fallback value.
        /// </summary>
        public static string[] _TipoImpiantoIdranti = new string[] { "rete ordinaria","rete all'aperto"};
        /// <summary>
        /// Choices for TipoAlimentazione. The text "acquedotto" is compared literally in
        /// getHideProperties, getDocumentTemplate and printDocument, so renaming this entry changes
        /// which properties are hidden and which template is picked.
        /// </summary>
        public static string[] _TipoAlimentazione   = new string[] { "acquedotto","gruppo di pompaggio"};

        /// <summary>
        /// Static, so one value is shared by every plant instance. ExecuteAction sets it before
        /// each run: false for "Calcola portate", true for "Bilancia rete". calculate reads it
        /// after the solve to choose between the hydrant-summary branch and the balancing branch.
        /// </summary>
        public static bool   bVerificaIdranti = false;

        #region costruttore
        /// <summary>
        /// Builds an object with no index and without calling init. registerObjects uses this form
        /// for the prototype it registers.
        /// </summary>
        public zenlelixImpiantoAntincendio(zenlelixComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// oggetto impianto antincendio
        /// </summary>
        /// <param name="index"></param>
        public zenlelixImpiantoAntincendio(zenlelixComponent component, int index)
            : base(component, index)
        {
            // init runs after base(component, index) has finished, so the base defaults are in
            // place before the plant-specific ones are applied.
            init();
        }
        /// <summary>
        /// oggetto impianto antincendio
        /// </summary>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        public zenlelixImpiantoAntincendio(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Gets the same defaults as the two-argument form. getObject's switch uses the
            // two-argument form for this type.
            init();
        }
        #endregion

        #region metodi di tdProduct
        /// <summary>
        /// inizializzazione di default dell'oggetto
        /// </summary>
        public override void init()
        {
            // Base defaults come first so the checks below see what base.init left. CoeffTubiUsati
            // is set to 1 only when it reads 0, so a stored non-zero value survives. Modalita is
            // fixed to "Modello" and then hidden by getHideProperties.
            base.init();
            // proprietà comuni
            if (CoeffTubiUsati == 0) CoeffTubiUsati = 1;
            // proprietà impianto antincendio
            setVar("Modalita", "Modello");
        }
        /// <summary>
        /// ritorna il nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            // Also passed to zenlelixPrintDocument in printRelazioneCalcolo as the object name of
            // the report.
            return "ImpiantoAntincendio";
        }
        /// <summary>
        /// ritorna il nome della lista degli oggetti
        /// </summary>
        /// <returns></returns>
        public override string objectListName()
        {
            return "ImpiantiAntincendio";
        }
        /// <summary>
        /// attributo di tipo di oggetto
        /// </summary>
        /// <returns></returns>
        public override int zenlelixType()
        {
            // getObject's switch maps this enum value back to this class, so the two must stay in
            // step.
            return (int)zenlelixEnum.otImpiantoAntincendio;
        }
        /// <summary>
        /// assegna l'icona dell'oggetto
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            // The mode argument is ignored; every mode gets the same icon.
            return (int)zenlelixIcon.icoImpiantoAntincendio;
        }
        #endregion

        #region metodi di zenlelixImpianto
        /// <summary>
        /// ritorna la lista delle proprietà di tipo OT nascoste a seconda del tipo di alimentazione dell'impianto
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            // Starts from the base list so properties hidden by zenlelixImpianto stay hidden, then
            // always adds Modalita.
            List<string> prop = new List<string>(base.getHideProperties());
            prop.AddRange(new string[] { "Modalita" });
            // An "acquedotto" feed hides the pump-group and water-reserve properties. Any other
            // value hides the mains pressure and intake flow instead: for example, "gruppo di
            // pompaggio" hides Pacq and Presa_Q and leaves Qpompe, Hpompe, tServizio, Vmin,
            // VolRiserva and Qint visible.
            if (TipoAlimentazione == "acquedotto")
                prop.AddRange(new string[] { "Qpompe", "Hpompe", "tServizio", "Vmin", "VolRiserva", "Qint" });
            else 
                prop.AddRange(new string[] { "Pacq", "Presa_Q" });

            return prop.ToArray();
        }
        /// <summary>
        /// ritorna il documento template di stampa associato all'oggetto
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override string getDocumentTemplate(int index)
        {
            // templates di stampa nella directory c:\cs\Output\Nome Modello\nomefile.ext
            string output = component.getOutputPath();
            // The path is the output folder, then the model extension without its first character,
            // then "\object.Template." plus the index plus "a.docx". For index 1 the file name is
            // object.Template.1a.docx.
            string file = output + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + "a.docx";

            // Any feed other than "acquedotto" switches to the "b" variant, for example
            // object.Template.1b.docx. printDocument builds the same path with its own code, so a
            // change here must also be made there.
            if (!TipoAlimentazione.Equals("acquedotto"))
                file = output + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + "b.docx";

            return file;
        }
        #endregion

        #region eventi Plugin

        /// <summary>
        /// registra l'oggetto per individuarlo nell'applicazione
        /// </summary>
        /// <param name="component"></param>
        public static void registerObjects(zenlelixComponent component)
        {
            // Registers one prototype per type, each built with the component-only constructor.
            // Every type except the plant gets two extra strings whose handling lies inside
            // registerObject. getObject's switch covers the same eight types, so a type added here
            // also needs a case there.
            component.registerObject(new zenlelixImpiantoAntincendio(component));
            component.registerObject(new zenlelixColonnaMontanteAntincendio(component), "Materiali.tubazioni", "AZ50");
            component.registerObject(new zenlelixDiramazioneAntincendio(component), "Materiali.tubazioni", "AZ50");
            component.registerObject(new zenlelixValvolaAntincendio(component), "Materiali.valvole", "VAL-DN10");
            component.registerObject(new zenlelixRaccordoAntincendio(component), "Materiali.tubazioni.raccordi.carico", "Giunto16");
            component.registerObject(new zenlelixIdranteAntincendioInterno(component), "Materiali.idranti.interni", "UNI45-15i");
            component.registerObject(new zenlelixPompa(component), "Materiali.apparecchiature.pompe", "Pompa.Default");
            component.registerObject(new zenlelixVascaAccumulo(component), "Manufatti.vasche", "Vasca.Default");
        }
        /// <summary>
        /// istanzia langetto da tipo di oggetto
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        /// <returns></returns>
        public static zenlelixObject getObject(zenlelixComponent component, int ot_type, int index, bool bInit)
        {
            // Factory that maps a type code to a new instance with its data row.
            zenlelixObject obj;

            switch (ot_type)
            {
                // The plant is the only case built without bInit; the other seven pass it on to
                // their constructors.
                case (int)zenlelixEnum.otImpiantoAntincendio : obj = new zenlelixImpiantoAntincendio(component, index); break;
                case (int)zenlelixEnum.otColonnaMontanteAntincendio : obj = new zenlelixColonnaMontanteAntincendio(component, index, bInit); break;
                case (int)zenlelixEnum.otDiramazioneAntincendio : obj = new zenlelixDiramazioneAntincendio(component, index, bInit); break;
                case (int)zenlelixEnum.otValvolaAntincendio : obj = new zenlelixValvolaAntincendio(component, index, bInit); break;
                case (int)zenlelixEnum.otRaccordoAntincendio : obj = new zenlelixRaccordoAntincendio(component, index, bInit); break;
                case (int)zenlelixEnum.otIdranteAntincendioInterno : obj = new zenlelixIdranteAntincendioInterno(component, index, bInit); break;
                case (int)zenlelixEnum.otPompa: obj = new zenlelixPompa(component, index, bInit); break;
                case (int)zenlelixEnum.otVascaAccumulo: obj = new zenlelixVascaAccumulo(component, index, bInit); break;

                // An unknown code returns null at once, so only objects the switch actually built
                // reach createDataRow below.
                default: return null;
            }

            // crea la riga dati associata all'oggetto
            if (obj != null)
                obj.createDataRow();

            // Each object returned has had createDataRow called on it.
            return obj;
        }
        #endregion

        #region eventi oggetto impianto

        public override object getWizardData()
        {
            // Returns a new wizard data object each time; setWizardData expects this same type
            // back.
            return new zenlelixWizardDataImpianto(component);
        }
        public override void setWizardData(object data)
        {
            // The cast throws InvalidCastException if data is any other type.
            zenlelixWizardDataImpianto dati = (zenlelixWizardDataImpianto)data;

            // Clears seven element types before the floors are added, so the wizard starts from a
            // network with none of those elements. Existing floors are not cleared here;
            // zenlelixPiano.add is simply called once per floor.
            component.clearData((int)zenlelixEnum.otCondotta);
            component.clearData((int)zenlelixEnum.otPozzetto);
            component.clearData((int)zenlelixEnum.otColonnaMontanteAntincendio);
            component.clearData((int)zenlelixEnum.otIdrante);
            component.clearData((int)zenlelixEnum.otCollettoreAntincendio);
            component.clearData((int)zenlelixEnum.otDiramazioneAntincendio);
            component.clearData((int)zenlelixEnum.otPozzettoAcquedotto);

            // The loop is 1-based. For NumPiani = 3 it adds "PianoTerra", "Piano1" and "Piano2". A
            // NumPiani of 0 or less adds no floor.
            for (int i=1; i<=dati.NumPiani; i++)
            {
                // The i-1 offset makes the first upper floor "Piano1". The name "Piano0" that i ==
                // 1 would get is replaced by "PianoTerra" on the next line.
                string piano = "Piano" + (i-1).ToString();
                if (i == 1) piano = "PianoTerra"; 

                // aggiunge il piano
                zenlelixPiano p = zenlelixPiano.add(component, piano, null);
                // Only the ground floor is marked bEsterno; every floor, including the ground
                // floor, is marked bInterno.
                p.bEsterno = (i == 1);
                p.bInterno = true;
            }
        }
        /// <summary>
        /// fa il check dell'impianto e di tutti gli oggetti contenuti al suo interno
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override List<zenlelixObjectMsgLink> check(int mode)
        {
            // Element types that check visits, in this order. The order sets both the sequence of
            // the per-type count messages and how the progress bar advances.
            int[] ots = new int[] {(int)zenlelixEnum.otCondottaAntincendio,
                                (int)zenlelixEnum.otIdranteAntincendioEsterno,
                                (int)zenlelixEnum.otPozzettoAcquedotto,
                                (int)zenlelixEnum.otColonnaMontanteAntincendio,
                                (int)zenlelixEnum.otDiramazioneAntincendio,
                                (int)zenlelixEnum.otIdranteAntincendioInterno,
                                (int)zenlelixEnum.otVascaAccumulo
            };

            // Progress starts at 10 and the message list is cleared, so the list returned at the
            // end holds only this check's output.
            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;
            component.clearMessages();
            // count is the denominator for the progress bar.
            int count = 0;

            // The first pass only adds up element counts. Disabled elements are included here,
            // although the second pass skips them.
            for (int i = 1; i <= ots.Length; i++)
                count = count + component.getDataCount(ots[i - 1]);

            zenlelixDrawMode Mode = new zenlelixDrawMode();

            // m counts processed elements across all types, while i walks the type list 1-based.
            for (int m = 0, i = 1; i <= ots.Length; i++)
            {
                // n is read again per type; with n = 0 neither the inner loop nor the count
                // message below runs.
                int n = component.getDataCount(ots[i - 1]);
                for (int j = 1; j <= n; j++)
                {
                    // Each element is cast to zenlelixProduct, so every listed type must derive
                    // from it or the cast throws.
                    zenlelixProduct prd = (zenlelixProduct)component.getObject(ots[i - 1], j, true);
                    // Disabled elements are skipped before m++, so they are neither verified nor
                    // counted in progress. With some disabled, progress ends short of 80.
                    if (prd.Disabilitato)
                        continue;
                    // verifica la posa dell'oggetto rispetto all'impiaonto
                    zenlelixCheck ck = prd.getCheck(zenlelixObject.checkMode.verify);
                    // A null result counts as passing. Only a result with bResult false adds a
                    // warning, tagged with the element's type and ID so the message can link back
                    // to it.
                    if (!object.Equals(ck, null))
                        if (!ck.bResult)
                        component.addWarning("Warning: " + prd.getLinkName() + " " + ck.status, prd.zenlelixType(), prd.ID);

                    // Advanced only for enabled elements; it feeds both the label and the
                    // percentage below.
                    m++;
                    component.executeProcessLabel = "Check elementi (" + m.ToString() + "/" + count.ToString() + ")";
                    // Maps the loop onto 10–80. With count = 20 and m = 10: 10 + (10/20 × 100 ×
                    // 0.7) = 10 + 35 = 45. The division never runs when count is 0, because the
                    // inner loop is then empty.
                    component.executeProcess = 10 + Convert.ToInt16((Convert.ToDouble(m) / count) * 100 * 0.7);                    
                }
                // One summary line per type that has elements. The number is n, which includes
                // disabled elements.
                if (n>0)
                    component.addMessage(component.getObject(ots[i - 1]).objectListName() + " n." + n.ToString());
            }

            // check di presenza di presa o vasca
            int countPresa = component.getDataCount((int)zenlelixEnum.otPozzettoAcquedotto, "Funzione", "presa");
            int countVasca = component.getDataCount((int)zenlelixEnum.otVascaAccumulo);
            component.executeProcessLabel = "Check alimentazione";

            // Warns when the network has neither a presa nor a tank, the two feeds calculate
            // accepts.
            if (countPresa == 0 && countVasca == 0)
                component.addWarning("Warning: deve esistere almeno un pozzetto di presa o una vasca di accumulo");

            // trova il totale degli errori
            int count_w = component.getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
            int count_e = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);

            // The closing line is itself added as a warning in both branches. It comes after the
            // totals are read, so it is not included in them.
            if (count_w > 0 || count_e > 0)
                component.addWarning("WARNING(" + count_w.ToString() + ") ERROR(" + count_e.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");

            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;

            // Returns the component's shared message list, not a copy made here.
            return component.messages;
        }

        /// <summary>
        /// aggiorna i dati al termine della verifica idranti
        /// </summary>
        private void updateIdranti()
        {
        }


        /// <summary>
        /// resetta i dati calcolati
        /// </summary>
        public override void resetCalcolo()
        {
            // Zeroes what calculate writes, so an aborted or partial run cannot leave stale
            // results. ExecuteAction calls this before each run.
            base.resetCalcolo();

            // Plant result variables set by calculate; Pacq, Qpompe and Hpompe have getters only,
            // so setVar is the only way to write them.
            setVar("Pacq", 0);
            setVar("Presa_Q", 0);
            setVar("Qpompe", 0);
            setVar("Hpompe", 0);

            // getObjects returns null when a type has no elements; each block then skips its loop.
            zenlelixObject[] objs = component.getObjects((int)zenlelixEnum.otCondottaAntincendio);
            if (!object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    // portate
                    objs[i - 1].setVar("Qo", 0.0);
                    // Velocity and head loss are cleared together with the flow Qo, as calculate
                    // sets all three.
                    objs[i - 1].setVar("V", 0.0);

                    // perdite
                    objs[i - 1].setVar("DH", 0.0);
                }
            }

            objs = component.getObjects((int)zenlelixEnum.otPozzettoAcquedotto);
            if (!object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    // Only presa and erogazione pits hold results. A presa loses Q but keeps H,
                    // which calculate uses as a fixed input head; an erogazione loses both H and
                    // Q.
                    if (objs[i - 1].getVarS("Funzione").Equals("presa"))
                        objs[i - 1].setVar("Q", 0);
                    if (objs[i - 1].getVarS("Funzione").Equals("erogazione"))
                    {
                        objs[i - 1].setVar("H", 0);
                        objs[i - 1].setVar("Q", 0);
                    }
                }
            }

            // idranti esterni
            objs = component.getObjects((int)zenlelixEnum.otIdranteAntincendioEsterno);
            if (!object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    // External hydrant flow and head are set by calculate's readback; clearing
                    // them stops the hydrant verifica from seeing old values.
                    objs[i - 1].setVar("Q", 0.0);
                    objs[i - 1].setVar("H", 0.0);
                }
            }

            // idranti
            objs = component.getObjects((int)zenlelixEnum.otIdranteAntincendioInterno);
            if (!object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    // Same reset for internal hydrants. Their derived qidr, pt and pidr are not
                    // touched here and are rewritten by calculate.
                    objs[i - 1].setVar("Q", 0.0);
                    objs[i - 1].setVar("H", 0.0);
                }
            }

            // The most and least favoured hydrant summary is cleared. calculate refills it only
            // when the solver returns those nodes, and only in the non-balancing branch.
            IdranteS = "";
            IdranteS_Htot = 0;
            IdranteS_Pres = 0;
            IdranteS_Q = 0;
            IdranteF = "";
            IdranteF_Htot = 0;
            IdranteF_Pres = 0;
            IdranteF_Q = 0;
        }

        #region calcolo impianto
        /// <summary>
        /// effettua il calcolo dell'impianto
        /// </summary>
        /// <returns></returns>
        public override List<zenlelixObjectMsgLink> calculate(int mode)
        {
            // Stays false until the last step, so any early return leaves the plant marked not
            // calculated and printRelazioneCalcolo will ask before printing.
            Calcolato = false;

            // The message list starts empty, so the totals at the end count only this run.
            component.clearMessages();
            component.addMessage("Calcolo rete...");

            component.executeProcessLabel = "Calcolo rete";
            component.executeProcess = 10; 
            
            // Declared once and reused as loop variables by the build and readback sections below.
            zenlelixRifInfo          ri  = null;
            zenlelixCondottaAntincendio     c   = null;
            zenlelixPozzettoAcquedotto       p   = null;
            zenlelixColonnaMontanteAntincendio      cm   = null;
            zenlelixDiramazioneAntincendio      d   = null;
            zenlelixIdranteAntincendioEsterno  ie  = null;
            zenlelixIdranteAntincendioInterno  ii  = null;
            zenlelixRaccordoAntincendio      rac = null;

            // recupera tutti gli oggetti del progetto
            zenlelixObject[] condotte = component.getObjects((int)zenlelixEnum.otCondottaAntincendio);
            // With no conduits the run stops. This is reported as a warning, while a missing pit
            // below is reported as an error.
            if (condotte == null || condotte.Length == 0)
            {
                component.addWarning("Error: Non sono presenti condotte impossibile calcolare la rete");
                return component.messages;
            }

            zenlelixObject[] pozzetti = component.getObjects((int)zenlelixEnum.otPozzettoAcquedotto);
            if (pozzetti == null || pozzetti.Length == 0)
            {
                // At least one acquedotto pit is required, even when the feed is a tank.
                component.addError("Error: Non sono presenti pozzetti impossibile calcolare la rete");
                return component.messages;
            }

            // Hydrants are fetched with Disabilitato = "False", so only enabled ones go through
            // the result loops at the end. Having none only warns.
            zenlelixObject[] idraEsterni = component.getObjects((int)zenlelixEnum.otIdranteAntincendioEsterno,"Disabilitato","False");
            if (idraEsterni == null || idraEsterni.Length == 0)
                component.addWarning("Warning: Non sono presenti idranti esterni attivi");

            zenlelixObject[] idraInterni = component.getObjects((int)zenlelixEnum.otIdranteAntincendioInterno, "Disabilitato", "False");
            if (idraInterni == null || idraInterni.Length == 0)
                component.addWarning("Warning: Non sono presenti idranti interni attivi");

            zenlelixObject[] colonne = component.getObjects((int)zenlelixEnum.otColonnaMontanteAntincendio, false);
            // For each riser, keyed by link name, the solver node numbers where branches leave it.
            // The branch loop fills it and the riser loop reads it, so branches must be built
            // before risers. Two risers with the same link name make Dictionary.Add throw
            // ArgumentException.
            Dictionary<string, List<int>> mapColDiram = new Dictionary<string, List<int>>();
            if (colonne != null)
            {
                foreach (zenlelixObject co in colonne) mapColDiram.Add(co.getLinkName(), new List<int>());
            }
            // For each riser, the solver segment numbers created for it. The riser loop fills it
            // and the readback at the end reads it to find each riser's peak flow and head.
            Dictionary<string, List<int>> mapColTratti = new Dictionary<string, List<int>>();
            if (colonne != null)
            {
                foreach (zenlelixObject co in colonne) mapColTratti.Add(co.getLinkName(), new List<int>());
            }

            zenlelixObject[] diramaz = component.getObjects((int)zenlelixEnum.otDiramazioneAntincendio, false);
            zenlelixObject[] roccords = component.getObjects((int)zenlelixEnum.otRaccordoAntincendio, false);
            zenlelixObject[] valvole = component.getObjects((int)zenlelixEnum.otValvolaAntincendio, false);

            // Only the first tank (index 1) is considered, so further tanks do not change the
            // feed.
            zenlelixPozzettoAcquedotto presa = (zenlelixPozzettoAcquedotto)component.getObject((int)zenlelixEnum.otPozzettoAcquedotto, "Funzione", "Presa");
            zenlelixVascaAccumulo vasca = (zenlelixVascaAccumulo)component.getObject((int)zenlelixEnum.otVascaAccumulo, 1);
            // Both are set by the conduit loop when a conduit holds a pump. If several conduits
            // hold pumps, the last one processed wins.
            zenlelixCondottaAntincendio condottaVasca = null;
            zenlelixPompa pompaVasca = null;
            // in assenza di presa cerca vasca
            if (presa == null && vasca == null)
            {
                // A presa or a tank is required; without either the run stops before anything is
                // sent to the solver.
                component.addError("Error: Non è presente nè una presa nè una vasca con pompa: impossibile calcolare la rete");
                return component.messages;
            }

            // assegna le quote libere e query nodi
            if (presa != null)
            {
                // The presa takes precedence. With both a presa and a tank, only the presa is
                // reported here and the presa branch is taken after solving.
                component.addMessage("Presa(" + presa.getVarS("Nome") + "): H[mca]=" + presa.getVarD("H").ToString("0.##"));
                component.executeProcessLabel = "Calcolo rete da: " + presa.getVarS("Nome");
            }
            else
            {
                component.addMessage("Vasca(" + vasca.getVarS("Nome") + "): H[mca]=" + vasca.getVarD("H").ToString("0.##"));
                component.executeProcessLabel = "Calcolo rete da: " + vasca.getVarS("Nome");
            }


            ImpAnt calcImpAnt = new ImpAnt(zenlelixTaskManager.test);

            // The same tolerance is passed to every node added below.
            double Epsilon = 0.01; // in mm
            // The pipe-wear factor is handed to the solver before any segment is added.
            calcImpAnt.CoeffTubiUsati = CoeffTubiUsati;

            if (condotte != null)
            {
                for (int i = 1; i <= condotte.Length; i++)
                {
                    c = (zenlelixCondottaAntincendio)condotte[i - 1];

                    // A value of 0 means no node has been created yet. The checks after the
                    // lookups below test for 0 to decide whether a fallback node is needed.
                    int orig = 0;
                    int recap = 0;
                    int idTratto = 0;
                    double x, y, z;
                    // Q stays 0 throughout this loop, so pits and other non-hydrant delivery ends
                    // get a node with zero demand.
                    double Q = 0;
                    double Qmin = 0;
                    double Pmin = 0;

                    // origine
                    zenlelixElement prd_orig = (zenlelixElement)component.getElementoByLinkName(new int[] { (int)zenlelixEnum.otPozzettoAcquedotto, (int)zenlelixEnum.otIdranteAntincendioEsterno, (int)zenlelixEnum.otVascaAccumulo }, c.Origine, false);
                    if (prd_orig != null)
                    {
                        x = prd_orig.getX(0);
                        y = prd_orig.getY(0);
                        // The default height is the floor's quota_pc. The typed branches below add
                        // the element's own Z to it, except for a disabled hydrant.
                        z = c.getObjPiano().getVarD("quota_pc");
                        string linkName = "n";
                        if (prd_orig.zenlelixType() == (int)zenlelixEnum.otIdranteAntincendioEsterno)
                        {
                            ie = (zenlelixIdranteAntincendioEsterno)prd_orig;
                            // An enabled hydrant gets a minimum flow, a minimum pressure and a K
                            // factor. A disabled one still becomes a zero-demand node, so the
                            // conduit keeps an endpoint.
                            if (!prd_orig.Disabilitato)
                            {
                                z = c.getObjPiano().getVarD("quota_pc") + prd_orig.Z;
                                linkName = "e";
                                // Qmin and K are divided by 60 before reaching the solver, and
                                // solver flows are multiplied by 60 when read back. For example,
                                // Qmin 120 is sent as 2.
                                Qmin = ie.Qmin / 60;
                                Pmin = ie.Pmin;
                                // Two nodes are added: a demand node named "e" plus Nome, and a
                                // hydrant node under the link name. orig keeps the number from the
                                // second call.
                                orig = calcImpAnt.addNodoQ(x, y, z, Qmin, Epsilon, linkName + ie.Nome);
                                double K = ie.K / 60;
                                orig = calcImpAnt.addNodoIdrante(x, y, z, Qmin, Pmin, Epsilon, K, ie.getLinkName());
                            }
                            else
                                orig = calcImpAnt.addNodoQ(x, y, z, 0, Epsilon, prd_orig.getLinkName());
                        }
                        else if (prd_orig.zenlelixType() == (int)zenlelixEnum.otPozzettoAcquedotto)
                        {
                            // Pit nodes sit at the floor height plus the pit's Z.
                            z = c.getObjPiano().getVarD("quota_pc") + prd_orig.Z;
                            // A presa becomes a fixed-head node at its H, an erogazione becomes a
                            // demand node at its Q, and any other Funzione becomes a zero-demand
                            // junction. iCalc keeps the node number for the readback after
                            // solving.
                            if (prd_orig.getVarS("Funzione").Equals("presa"))
                            {
                                orig = calcImpAnt.addNodoH(x, y, z, prd_orig.getVarD("H"), Epsilon, prd_orig.getLinkName());
                                prd_orig.iCalc = orig.ToString();
                            }
                            else if (prd_orig.getVarS("Funzione").Equals("erogazione"))
                            {
                                orig = calcImpAnt.addNodoQ(x, y, z, prd_orig.getVarD("Q"), Epsilon, prd_orig.getLinkName());
                                prd_orig.iCalc = orig.ToString();
                            }
                            else
                            {
                                orig = calcImpAnt.addNodoQ(x, y, z, 0, Epsilon, prd_orig.getLinkName());
                                prd_orig.iCalc = orig.ToString();
                            }
                        }
                        else if (prd_orig.zenlelixType() == (int)zenlelixEnum.otVascaAccumulo)
                        {
                            z = c.getObjPiano().getVarD("quota_pc") + prd_orig.Z;
                            // A tank becomes a fixed-head node at its Livello value, like a presa.
                            orig = calcImpAnt.addNodoH(x, y, z, prd_orig.getVarD("Livello"), Epsilon, prd_orig.getLinkName());
                            prd_orig.iCalc = orig.ToString();
                        }
                    }

                    // recapito
                    zenlelixElement prd_recap = (zenlelixElement)component.getElementoByLinkName(new int[] { (int)zenlelixEnum.otPozzettoAcquedotto, (int)zenlelixEnum.otIdranteAntincendioEsterno }, c.Recapito, false);
                    if (prd_recap != null)
                    {
                        x = prd_recap.getX(0);
                        y = prd_recap.getY(0);
                        z = c.getObjPiano().getVarD("quota_pc");
                        string linkName = "n";
                        // Hydrants are handled as at the origin. A pit at the delivery end becomes
                        // a zero-demand node whatever its Funzione, unlike at the origin.
                        if (prd_recap.zenlelixType() == (int)zenlelixEnum.otIdranteAntincendioEsterno)
                        {
                            z = c.getObjPiano().getVarD("quota_pc") + prd_recap.Z;
                            ie = (zenlelixIdranteAntincendioEsterno)prd_recap;
                            if (!prd_recap.Disabilitato)
                            {
                                linkName = "e";
                                Qmin = ie.Qmin / 60;
                                Pmin = ie.Pmin;
                                recap = calcImpAnt.addNodoQ(x, y, z, Qmin, Epsilon, linkName + ie.Nome);
                                double K = ie.K / 60;
                                recap = calcImpAnt.addNodoIdrante(x, y, z, Qmin, Pmin, Epsilon, K, ie.getLinkName());
                            }
                            else
                                recap = calcImpAnt.addNodoQ(x, y, z, 0, Epsilon, prd_recap.getLinkName());
                        }
                        else
                            recap = calcImpAnt.addNodoQ(x, y, z, Q, Epsilon, prd_recap.getLinkName());

                        // Every delivery end found gets its node number in iCalc, including
                        // hydrants, whose results are read back through it.
                        prd_recap.iCalc = recap.ToString();
                    }

                    // An origin not found becomes a zero-demand node at the conduit's first
                    // vertex, at z = 0 rather than at the floor height, named after the conduit
                    // link name plus "_1".
                    if (orig == 0)
                    {
                        point3D point = zenlelixRappresentazioneMultiLinea.getFirstVertex(c);
                        x = point.x;
                        y = point.y;
                        z = 0;
                        orig = calcImpAnt.addNodoQ(x, y, z, 0, Epsilon, c.getLinkName() + "_1");
                    }

                    // The same fallback for the delivery end uses the last vertex and the suffix
                    // "_2".
                    if (recap == 0)
                    {
                        point3D point = zenlelixRappresentazioneMultiLinea.getLastVertex(c);
                        x = point.x;
                        y = point.y;
                        z = 0;
                        recap = calcImpAnt.addNodoQ(x, y, z, 0, Epsilon, c.getLinkName() + "_2");
                    }

                    // A zero Khw parameter is replaced by 120, with one warning per conduit that
                    // links back to the conduit.
                    double khw = c.getTipologia().getParameter("Khw");
                    if (khw == 0)
                    {
                        khw = 120;
                        component.addWarning(new zenlelixObjectMsgLink("Coefficiente C di Hazen-William non corretto: utilizzato default=120", c.zenlelixType(), c.ID));
                    }

                    // The segment length is Lunghezza + La. Diameter and wall thickness go from mm
                    // to m, for example 50 mm becomes 0.05. The segment number is kept in iCalc.
                    idTratto = calcImpAnt.addTratto(orig, recap, c.Lunghezza + c.La, c.diametro / 1000.0, c.spessore / 1000.0, khw, c.getLinkName());

                    c.iCalc = idTratto.ToString();

                    component.addMessage("Condotta: " + c.Nome + " L=" + ExtConvert.ToString(c.Lunghezza + c.La) + "m D=" + c.diametro.ToString() + "mm C=" + khw.ToString());

                    // in caso di pompa assegnata al tratto
                    object[] objs = c.getElementiInterni(new int[] { (int)zenlelixEnum.otPompa });
                    // The first pump found inside the conduit is attached to the segment at
                    // Lunghezza/2, which does not include La. The conduit and pump are kept for
                    // the tank branch after solving.
                    if (objs != null && objs.Length > 0)
                    {
                        condottaVasca = c;
                        pompaVasca = (zenlelixPompa)objs[0];
                        point2D[] curva = pompaVasca.getCurva();
                        // A pump without a curve stops the whole run with an error; segments
                        // already added stay in the discarded solver.
                        if (curva != null)
                            calcImpAnt.setPompa(idTratto, c.Lunghezza / 2, curva);
                        else
                        {
                            component.addError(new zenlelixObjectMsgLink("Error: La pompa della condotta " + c.Nome + " non ha una curva corretta", c.zenlelixType(), c.ID));
                            return component.messages;
                        }
                    }
                }
            }

            if (diramaz != null)
            {
                for (int i = 1; i <= diramaz.Length; i++)
                {
                    // Branches are built before risers because each riser's node list comes from
                    // the branch origins.
                    d = (zenlelixDiramazioneAntincendio)diramaz[i - 1];

                    int orig = 0;
                    int recap = 0;
                    int idTratto = 0;
                    double x, y, z;
                    double Q = 0;
                    double Qmin = 0;
                    double Pmin = 0;
                    // Equivalent length collects only from a fitting at the branch origin and is
                    // added to the segment length.
                    double Leq = 0;

                    // origine
                    zenlelixTipologia tip = d.getTipologia();
                    // The type and its Forma2D are required, because the wall thickness is read
                    // from Forma2D below.
                    if (tip == null || tip.Forma2D == null)
                    {
                        component.addError(new zenlelixObjectMsgLink("Error: La diramazione " + d.Nome + " non ha tipologia assegnata", d.zenlelixType(), d.ID));
                        return component.messages;
                    }
                    // An unassigned end is stored as the literal "(non assegnato)"; either end
                    // unassigned stops the run.
                    if (d.Origine.Equals("(non assegnato)"))
                    {
                        component.addError(new zenlelixObjectMsgLink("Error: La diramazione " + d.Nome + " non ha un'origine assegnata", d.zenlelixType(), d.ID));
                        return component.messages;
                    }
                    if (d.Recapito.Equals("(non assegnato)"))
                    {
                        component.addError(new zenlelixObjectMsgLink("Error: La diramazione " + d.Nome + " non ha un recapito assegnato", d.zenlelixType(), d.ID));
                        return component.messages;
                    }

                    // The origin can be a pit, a riser, a fitting or an internal hydrant. An
                    // internal hydrant matches none of the cases below and leaves orig at 0, so
                    // the orig/recap check further down reports it as an error.
                    zenlelixElement prd_orig = (zenlelixElement)component.getElementoByLinkName(new int[] {
                        (int)zenlelixEnum.otPozzettoAcquedotto, (int)zenlelixEnum.otColonnaMontanteAntincendio, 
                        (int)zenlelixEnum.otRaccordoAntincendio, (int)zenlelixEnum.otIdranteAntincendioInterno}, d.Origine, false);
                    if (prd_orig != null)
                    {
                        x = prd_orig.getX(0);
                        y = prd_orig.getY(0);
                        // The default height is the floor's quota_pc plus the origin's Z; the
                        // riser case replaces it.
                        z = d.getObjPiano().getVarD("quota_pc") + prd_orig.getZ(0);
                        string linkName = "p" + prd_orig.Nome;

                        if (prd_orig.zenlelixType() == (int)zenlelixEnum.otColonnaMontanteAntincendio)
                        {
                            // For a riser origin the node height is the z of the branch's first
                            // coordinate, when it has coordinates.
                            d.coords = d.loadCoords(0);
                            if (d.coords != null && d.coords.Length > 0)
                                z = d.coords[0].z;

                            // The node is named after the riser link name, "_" and the height with
                            // at most two decimals: a height of 3.5 gives "_3.5" and 3.0 gives
                            // "_3".
                            linkName = prd_orig.getLinkName() + "_" + z.ToString("0.##");
                            orig = calcImpAnt.addNodoQ(x, y, z, 0, Epsilon, linkName);

                            prd_orig.iCalc = orig.ToString();

                            List<int> listDiram = null;
                            // The node number is added once per riser. Its position in the list
                            // follows the order in which branches are processed, and the riser
                            // loop chains its segments in that order.
                            if (mapColDiram.TryGetValue(prd_orig.getLinkName(), out listDiram))
                            {
                                if (!listDiram.Contains(orig))
                                    listDiram.Add(orig);
                            }

                        }
                        else if (prd_orig.zenlelixType() == (int)zenlelixEnum.otRaccordoAntincendio)
                        {
                            // A fitting origin becomes a zero-demand node, and its Leq variable is
                            // added to this branch's length.
                            z = d.getObjPiano().getVarD("quota_pc") + prd_orig.getZ(0);
                            linkName = prd_orig.getLinkName();
                            orig = calcImpAnt.addNodoQ(x, y, z, 0, Epsilon, linkName);

                            prd_orig.iCalc = orig.ToString();
                            Leq += prd_orig.getVarD("Leq");
                        }
                        else if (prd_orig.zenlelixType() == (int)zenlelixEnum.otPozzettoAcquedotto)
                        {
                            // A pit origin becomes a zero-demand node here, whatever its Funzione.
                            z = d.getObjPiano().getVarD("quota_pc") + prd_orig.getZ(0);
                            linkName = prd_orig.getLinkName();
                            orig = calcImpAnt.addNodoQ(x, y, z, 0, Epsilon, linkName);

                            prd_orig.iCalc = orig.ToString();
                        }
                    }

                    // recapito
                    zenlelixDistributionElement prd_recap = (zenlelixDistributionElement)component.getElementoByLinkName(new int[] { 
                        (int)zenlelixEnum.otRaccordoAntincendio, (int)zenlelixEnum.otIdranteAntincendioInterno }, d.Recapito, false);
                    if (prd_recap != null)
                    {
                        x = prd_recap.getX(0);
                        y = prd_recap.getY(0);
                        // The height defaults to the branch's floor. If the delivery element has
                        // its own floor, that floor's quota_pc plus the element's Z is used, so an
                        // end on another floor gets that floor's height.
                        z = d.getObjPiano().getVarD("quota_pc");
                        zenlelixPiano pPiano = (zenlelixPiano)prd_recap.getObjPiano();
                        if (pPiano != null)
                            z = pPiano.quota_pc + prd_recap.getZ(0);

                        string linkName = "p" + prd_recap.Nome;
                        if (prd_recap.zenlelixType() == (int)zenlelixEnum.otIdranteAntincendioInterno)
                        {
                            // Internal hydrants are handled like external ones: Qmin and K divided
                            // by 60, two nodes added, and recap keeps the hydrant node. A disabled
                            // one becomes a zero-demand node.
                            ii = (zenlelixIdranteAntincendioInterno)prd_recap;
                            if (!prd_recap.Disabilitato)
                            {
                                linkName = "i";
                                Qmin = ii.Qmin / 60;
                                Pmin = ii.Pmin;
                                recap = calcImpAnt.addNodoQ(x, y, z, Qmin, Epsilon, ii.getLinkName());
                                double K = ii.K / 60;
                                recap = calcImpAnt.addNodoIdrante(x, y, z, Qmin, Pmin, Epsilon, K, ii.getLinkName());
                            }
                            else
                                recap = calcImpAnt.addNodoQ(x, y, z, 0, Epsilon, prd_recap.getLinkName());
                        }
                        else if (prd_recap.zenlelixType() == (int)zenlelixEnum.otRaccordoAntincendio)
                        {
                            // A fitting end becomes a junction with Q = 0.
                            recap = calcImpAnt.addNodoQ(x, y, z, Q, Epsilon, prd_recap.getLinkName());
                        }

                        prd_recap.iCalc = recap.ToString();
                    }

                    // Both ends must have produced a node; otherwise the run stops here.
                    if (orig == 0 || recap == 0)
                    {
                        component.addError(new zenlelixObjectMsgLink("Error: La diramazione " + d.Nome + " non ha origine o recapito corretti", d.zenlelixType(), d.ID));
                        return component.messages;
                    }
                    // Wall thickness is taken from the type's Forma2D in mm, while conduits use
                    // their own spessore field.
                    double kW = tip.Forma2D.getSpessore(uSdM_L.mm);
                    // in caso di kHw non definito
                    double khw = tip.getParameter("Khw");
                    if (khw == 0)
                    {
                        khw = 120;
                        component.addWarning(new zenlelixObjectMsgLink("Coefficiente C di Hazen-William non corretto: utilizzato default=120", d.zenlelixType(), d.ID));
                    }

                    // lunghezza_calc keeps the geometric length for later use. The segment length
                    // also adds La and Leq: for example 12.4 + 1 + 2 = 15.4 m.
                    d.lunghezza_calc = d.getLunghezza(0);
                    idTratto = calcImpAnt.addTratto(orig, recap, d.lunghezza_calc + d.La + Leq, d.diametro / 1000.0, kW / 1000.0, khw, d.getLinkName());
                    
                    d.iCalc = idTratto.ToString();

                    component.addMessage("Diramazione: " + d.Nome);
                }
            }

            if (colonne != null)
            {
                for (int i = 1; i <= colonne.Length; i++)
                {
                    // Each riser is split into segments between the nodes its branches leave from.
                    cm = (zenlelixColonnaMontanteAntincendio)colonne[i - 1];

                    int prec = 0;
                    int succ = 0;
                    int tratto = 0;
                    double x, y, z;

                    // origine
                    if (cm.Origine.Equals("(non assegnato)"))
                    {
                        component.addError(new zenlelixObjectMsgLink("Error: La montante " + cm.Nome + " non ha un'origine assegnata", cm.zenlelixType(), cm.ID));
                        return component.messages;
                    }

                    // A riser's origin must be an acquedotto pit; any other element stops the run.
                    zenlelixPozzettoAcquedotto prd_orig = (zenlelixPozzettoAcquedotto)component.getElementoByLinkName(new int[] { (int)zenlelixEnum.otPozzettoAcquedotto }, cm.Origine, false);
                    if (prd_orig == null)
                    {
                        component.addError(new zenlelixObjectMsgLink("Error: La montante " + cm.Nome + " non ha un'origine errata", cm.zenlelixType(), cm.ID));
                        return component.messages;
                    }

                    List<int> Diramazioni = null;
                    mapColDiram.TryGetValue(cm.getLinkName(), out Diramazioni);

                    // A riser with no branch leaving it stops the run, as there would be no
                    // segments to build.
                    if (Diramazioni.Count == 0)
                    {
                        component.addError(new zenlelixObjectMsgLink("Error: La montante " + cm.Nome + " non ha nessuna diramazione collegata", cm.zenlelixType(), cm.ID));
                        return component.messages;
                    }

                    List<int> Tratti = null;
                    mapColTratti.TryGetValue(cm.getLinkName(), out Tratti);

                    x = cm.getX(0);
                    y = cm.getY(0);
                    z = cm.getZ(0);
                    // The chain starts at the pit's solver node if a conduit already created it,
                    // and otherwise at a new node at the riser's own position.
                    ImpAnt.TNodo nodo = calcImpAnt.findNodo(prd_orig.getLinkName());
                    if (nodo != null)
                        prec = nodo.num;
                    else
                        prec = calcImpAnt.addNodoQ(x, y, z, 0, Epsilon, cm.getLinkName() + "_" + z.ToString("0.##"));

                    double Ltot = 0;
                    // Links the start node to each branch node in list order. With branch nodes at
                    // z 3 and 6 taken in that order, this gives pit → node(3) → node(6).
                    for (int k = 1; k <= Diramazioni.Count; k++)
                    {
                        succ = Diramazioni[k - 1];
                        // Two equal consecutive nodes are skipped, so no zero-length segment is
                        // created.
                        if (prec != succ)
                        {
                            zenlelixTipologia tip = cm.getTipologia();
                            if (tip == null || tip.Forma2D == null)
                            {
                                component.addError(new zenlelixObjectMsgLink("Error: La montante " + cm.Nome + " non ha nessuna tipologia associata", cm.zenlelixType(), cm.ID));
                                return component.messages;
                            }
                            double kW = tip.Forma2D.getSpessore(uSdM_L.mm);
                            // Segment length is the solver's distance between the two nodes, not a
                            // stored riser length; Ltot sums these lengths.
                            double L = calcImpAnt.getDistNodi(prec, succ);
                            Ltot += L;
                            double khw = tip.getParameter("Khw");
                            if (khw == 0)
                            {
                                khw = 120;
                                component.addWarning(new zenlelixObjectMsgLink("Coefficiente C di Hazen-William non corretto: utilizzato default=120", cm.zenlelixType(), cm.ID));
                            }

                            // Segments are named after the riser link name plus a 0-based suffix.
                            // Each one must have a type with Forma2D, checked inside the loop.
                            tratto = calcImpAnt.addTratto(prec, succ, L, cm.diametro / 1000.0, kW / 1000.0, khw, cm.getLinkName() + "_" + (k - 1).ToString());
                            // iCalc becomes a ";" separated list of segment numbers, such as
                            // "3;7;8". The readback after solving uses mapColTratti instead.
                            if (k > 1) cm.iCalc += ";";
                            Tratti.Add(tratto);
                            cm.iCalc += tratto.ToString();

                            component.addMessage("Montante: " + cm.Nome + " tratto" + k.ToString());
                        }
                        // Moves the start of the next segment to the node just reached, whether or
                        // not a segment was added.
                        prec = succ;
                    }

                    // The calculated riser length is the sum of its segment lengths.
                    cm.lunghezza_calc = Ltot;
                } // fine for montanti
            } // fine if != null

            // Any exception from the solver or the steps after it ends the run with an error,
            // after the solver log has been saved.
            try
            {
                calcImpAnt.Calculate();
                if (presa != null)
                {
                    if (!bVerificaIdranti)
                    {
                        // Compared after rounding both sides to 2 decimals. Hmin 35.004 against H
                        // 35.0 gives 35.00 on both sides, so no message is added.
                        double Hmin = calcImpAnt.calcHmin();
                        if (Math.Round(Hmin, 2) > Math.Round(presa.getVarD("H"), 2))
                        {
                            component.addMessage("Hmin alla presa: " + Hmin.ToString("0.##") + " mca");
                            component.addMessage("Per verificare l'impianto con questa configurazione occorre aumentare il diametro delle tubazioni");
                            // With AssegnaH set, the presa's H input is overwritten with Hmin and
                            // the network is solved again with it.
                            if (AssegnaH)
                            {
                                component.addMessage("Assegno alla presa il valore calcolato");
                                presa.setVar("H", Hmin);
                                calcImpAnt.Calculate();
                            }
                        }
                        // Htot is the presa head minus the node head, and Pres is the node head
                        // minus its height. Presa H 50, node H 38 and z 3 give Htot 12 and Pres
                        // 35; Q is multiplied by 60 as for other flows.
                        ImpAnt.TNodo nodoS = calcImpAnt.getIdranteSfavorito();
                        if (nodoS != null)
                        {
                            IdranteS = nodoS.linkName;
                            IdranteS_Htot = presa.getVarD("H") - nodoS.H;
                            IdranteS_Pres = nodoS.H - nodoS.z;
                            IdranteS_Q = Math.Abs(nodoS.Q) * 60;
                        }
                        ImpAnt.TNodo nodoF = calcImpAnt.getIdranteFavorito();
                        if (nodoF != null)
                        {
                            IdranteF = nodoF.linkName;
                            IdranteF_Htot = presa.getVarD("H") - nodoF.H;
                            IdranteF_Pres = nodoF.H - nodoF.z;
                            IdranteF_Q = Math.Abs(nodoF.Q) * 60;
                        }
                    }
                    else
                    {
                        // Balancing pass: initial segment flows are assigned, head losses are
                        // computed, hydrant mode is switched on and the network is solved a second
                        // time. The hydrant summary stays as resetCalcolo cleared it.
                        calcImpAnt.AssegnaTrattiQini();
                        calcImpAnt.CalcolaPerditeCarico();
                        calcImpAnt.CalcIdranti = true;
                        calcImpAnt.Calculate();
                    }
                    // Uses the presa's stored Q, which is written back by the pit readback later
                    // on and recomputed after that.
                    Presa_Q = Math.Abs(presa.getVarD("Q") * 60);
                }
                else if (vasca != null && pompaVasca != null && condottaVasca != null)
                {
                    // Starts from the conduit's stored Qo and uses the solved segment flow when
                    // the conduit has a segment number. Convert.ToInt16 limits the number to
                    // 32767; a larger one throws OverflowException, which the catch below handles.
                    double Qpompa = condottaVasca.getVarD("Qo");
                    if (!condottaVasca.iCalc.Equals(""))
                        Qpompa = calcImpAnt.getTrattoQ(Convert.ToInt16(condottaVasca.iCalc));
                    if (!bVerificaIdranti)
                    {
                        double Hmin = calcImpAnt.calcHmin();
                        // The pump's H variable is compared with Hmin at 2 decimals, in the same
                        // way as the presa check.
                        if (Math.Round(Hmin, 2) > Math.Round(pompaVasca.getVarD("H"), 2))
                        {
                            component.addMessage("Hmin alla pompa: " + Hmin.ToString("0.##") + " mca");
                            if (AssegnaH)
                            {
                                component.addMessage("Assegno alla pompa una curva compatibile");
                                zenlelixTipologia tip = pompaVasca.getTipologia();
                                if (tip == null)
                                {
                                    component.addError(string.Format("La pompa {0} non ha una tipologia assegnata", pompaVasca.Nome));
                                    return component.messages;
                                }
                                // Stores a single-point curve in the form "Q#H", such as "2.5#40",
                                // in the pump type's CurvaPompa parameter. The numbers are
                                // formatted with the current culture.
                                tip.setParameter("CurvaPompa", Qpompa.ToString("0.##") + "#" + Hmin.ToString("0.##"));
                                component.addMessage(string.Format("Punto di funzionamento della pompa: Q[l/s]={0:0.##} H[m]={1:0.##}", Qpompa, Hmin));
                                calcImpAnt.Calculate();
                            }
                        }
                        // Pump flow and head are taken at the flow found above.
                        pompaVasca.setVar("Q", Qpompa);
                        pompaVasca.setVar("H", pompaVasca.getHPompa(Qpompa));
                        ImpAnt.TNodo nodoS = calcImpAnt.getIdranteSfavorito();
                        if (nodoS != null)
                        {
                            IdranteS = nodoS.linkName;
                            // Here Htot uses the H parameter of the pump type, not the pump's H
                            // variable set just above.
                            IdranteS_Htot = pompaVasca.getTipologia().getParameter("H") - nodoS.H;
                            IdranteS_Pres = nodoS.H - nodoS.z;
                            IdranteS_Q = Math.Abs(nodoS.Q) * 60;
                        }
                        ImpAnt.TNodo nodoF = calcImpAnt.getIdranteFavorito();
                        if (nodoF != null)
                        {
                            IdranteF = nodoF.linkName;
                            IdranteF_Htot = pompaVasca.getTipologia().getParameter("H") - nodoF.H;
                            IdranteF_Pres = nodoF.H - nodoF.z;
                            IdranteF_Q = Math.Abs(nodoF.Q) * 60;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error message carries the exception text. The log is saved before returning,
                // and Calcolato stays false.
                component.addError("Errore interno di calcolo: " + ex.Message);
                // The log path is the temp folder, then the active file name, then the model
                // extension, then ".log".
                calcImpAnt.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
                return component.messages;
            }

            // A successful run saves the log to the same path.
            calcImpAnt.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");

            if (condotte != null)
            {
                for (int i = 1; i <= condotte.Length; i++)
                {
                    c = (zenlelixCondottaAntincendio)condotte[i - 1];
                    // An empty iCalc marks a conduit that got no segment, and it is skipped.
                    if (!c.iCalc.Equals(""))
                    {
                        int n = Convert.ToInt16(c.iCalc);
                        c.HIni = calcImpAnt.getTrattoHIni(n);
                        c.HEnd = calcImpAnt.getTrattoHEnd(n);
                        // Head loss is the start head minus the end head, for example 42.3 − 40.1
                        // = 2.2.
                        c.DH = c.HIni - c.HEnd;
                        c.Qo = calcImpAnt.getTrattoQ(n);
                        c.setVar("V", calcImpAnt.getTrattoV(n));

                        // A presa at the origin takes the conduit flow and an erogazione takes its
                        // start head. The pit readback further down writes these values again from
                        // the node results.
                        zenlelixPozzettoAcquedotto pozOrig = (zenlelixPozzettoAcquedotto)component.getElementoByLinkName(new int[] { (int)zenlelixEnum.otPozzettoAcquedotto }, c.Origine, false);
                        if (pozOrig != null)
                        {
                            if (pozOrig.Funzione.Equals("presa"))
                                pozOrig.setVar("Q", c.Qo);
                            else if (pozOrig.Funzione.Equals("erogazione"))
                                pozOrig.setVar("H", c.HIni);
                        }

                        // Delivery ends get the end head, except pits whose Funzione is not
                        // "erogazione".
                        zenlelixElement elRecap = (zenlelixElement)component.getElementoByLinkName(new int[] { (int)zenlelixEnum.otPozzettoAcquedotto, (int)zenlelixEnum.otIdranteAntincendioEsterno }, c.Recapito, false);
                        if (elRecap != null)
                        {
                            if (elRecap.zenlelixType() == (int)zenlelixEnum.otPozzettoAcquedotto)
                            {
                                if (elRecap.getVarS("Funzione").Equals("erogazione"))
                                    elRecap.setVar("H", c.HEnd);
                            }
                            else if (elRecap.zenlelixType() == (int)zenlelixEnum.otIdranteAntincendioEsterno)
                                elRecap.setVar("H", c.HEnd);
                        }
                    }
                }
            }

            if (diramaz != null)
            {
                for (int i = 1; i <= diramaz.Length; i++)
                {
                    d = (zenlelixDiramazioneAntincendio)diramaz[i - 1];
                    if (!d.iCalc.Equals(""))
                    {
                        int n = Convert.ToInt16(d.iCalc);
                        d.HIni = calcImpAnt.getTrattoHIni(n);
                        d.HEnd = calcImpAnt.getTrattoHEnd(n);
                        d.Qo = calcImpAnt.getTrattoQ(n);
                        d.setVar("V", calcImpAnt.getTrattoV(n));

                        // Among the delivery ends looked up here, only an internal hydrant
                        // receives the branch's end head.
                        zenlelixProduct prd_recap = (zenlelixProduct)component.getElementoByLinkName(new int[] { (int)zenlelixEnum.otRaccordo, (int)zenlelixEnum.otIdranteAntincendioInterno }, d.Recapito, false);
                        if (prd_recap != null)
                        {
                            if (prd_recap.zenlelixType() == (int)zenlelixEnum.otIdranteAntincendioInterno)
                                prd_recap.setVar("H", d.HEnd);
                        }
                    }
                }
            }

            if (colonne != null)
            {
                for (int i = 1; i <= colonne.Length; i++)
                {
                    cm = (zenlelixColonnaMontanteAntincendio)colonne[i - 1];
                    // A riser's flow is the largest flow among its segments: segments carrying
                    // 3.2, 2.1 and 1.0 give 3.2. HIni is raised to the largest segment start head
                    // in the same way.
                    cm.Qo = 0;
                    List<int> Tratti = null;
                    if (mapColTratti.TryGetValue(cm.getLinkName(), out Tratti))
                    {
                        foreach (int tratto in Tratti)
                        {
                            double q = calcImpAnt.getTrattoQ(tratto);
                            if (q > cm.Qo) cm.Qo = q;
                            double h = calcImpAnt.getTrattoHIni(tratto);
                            if (h > cm.HIni) cm.HIni = h;
                        }
                    }
                }
            }

            if (pozzetti != null)
            {
                for (int i = 1; i <= pozzetti.Length; i++)
                {
                    p = (zenlelixPozzettoAcquedotto)pozzetti[i - 1];
                    // Runs after the conduit readback, so these node values are the last ones
                    // written. A presa takes only Q; other pits take both H and Q.
                    if (!p.iCalc.Equals(""))
                    {
                        int n = Convert.ToInt16(p.iCalc);
                        if (p.Funzione.Equals("presa"))
                            p.setVar("Q", calcImpAnt.getNodoQ(n));
                        else
                        {
                            p.setVar("H", calcImpAnt.getNodoH(n));
                            p.setVar("Q", calcImpAnt.getNodoQ(n));
                        }
                    }
                }
            }

            if (idraInterni != null)
            {
                for (int i = 1; i <= idraInterni.Length; i++)
                {
                    ii = (zenlelixIdranteAntincendioInterno)idraInterni[i - 1];
                    if (!ii.iCalc.Equals(""))
                    {
                        int n = Convert.ToInt16(ii.iCalc);
                        // Flow is multiplied back by 60. qidr must be set before pidr is computed:
                        // H 40 and qidr 4.2 give pidr 35.8, and pt uses qt in the same way.
                        ii.setVar("Q", calcImpAnt.getNodoQ(n) * 60);
                        ii.setVar("H", calcImpAnt.getNodoH(n));
                        ii.setVar("qidr", ii.getQuotaIdrante());
                        ii.setVar("pt", ii.H - ii.qt);
                        ii.setVar("pidr", ii.H - ii.qidr);
                    }
                }
            }

            // Fittings are fetched again and take the head of their node.
            roccords = component.getObjects((int)zenlelixEnum.otRaccordoAntincendio);
            if (roccords != null)
            {
                for (int i = 1; i <= roccords.Length; i++)
                {
                    rac = (zenlelixRaccordoAntincendio)roccords[i - 1];
                    if (!rac.iCalc.Equals(""))
                    {
                        int n = Convert.ToInt16(rac.iCalc);
                        rac.setVar("H", calcImpAnt.getNodoH(n));
                    }
                }
            }

            if (idraEsterni != null)
            {
                for (int i = 1; i <= idraEsterni.Length; i++)
                {
                    ie = (zenlelixIdranteAntincendioEsterno)idraEsterni[i - 1];
                    if (!ie.iCalc.Equals(""))
                    {
                        int n = Convert.ToInt16(ie.iCalc);
                        ie.setVar("Q", calcImpAnt.getNodoQ(n) * 60);
                        ie.setVar("H", calcImpAnt.getNodoH(n));
                        // Each hydrant's verifica runs after its Q and H have been set; a failing
                        // result adds a warning linked to the hydrant.
                        zenlelixVerifica ver = ie.getVerifica(0);
                        if (!object.Equals(ver, null))
                            if (!ver.bResult)
                                component.addWarning("Warning: " + ie.getLinkName() + " " + ver.status, ie.zenlelixType(), ie.ID);
                    }
                }
            }

            if (presa != null)
            {
                // The presa head is converted from mmH2O to bar and stored as an absolute value.
                setVar("Pacq", Math.Abs(SdM.Convert(uSdM.mmH2O, uSdM.bar, presa.getVarD("H"))));
                // Recomputed here because the pit readback has just rewritten the presa Q.
                Presa_Q = Math.Abs(presa.getVarD("Q") * 60);
                component.addMessage("Alla presa: Q=" + ExtConvert.ToString(Presa_Q) + " l/min H=" + ExtConvert.ToString(Pacq) + " mca");
            }
            else if (vasca != null && pompaVasca != null && condottaVasca != null)
            {
                // Tank feed: pump flow is multiplied by 60. Vmin = tServizio × Qpompe / 1000, so
                // 60 min at 600 l/min gives 36.
                setVar("VolRiserva", vasca.getVarD("Volume"));
                setVar("Qpompe", pompaVasca.getVarD("Q") * 60);
                setVar("Hpompe", Math.Abs(pompaVasca.getVarD("H")));
                setVar("Vmin", tServizio * Qpompe / 1000);
            }

            // Qint is the refill flow that covers the shortfall over the service time. Vmin 36
            // with VolRiserva 30 and tServizio 60 gives 6 × 1000 / 60 = 100. With a shortfall and
            // tServizio 0, Qint is left as it was.
            if (VolRiserva >= Vmin)
                setVar("Qint", 0);
            else if (tServizio > 0)
                setVar("Qint", (Vmin - VolRiserva) * 1000 / tServizio);

            component.executeProcess = 100;
            component.executeProcessLabel = "";

            // These totals include every warning of this run, such as the Khw defaults and the
            // hydrant verifica results.
            int count_w = component.getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
            int count_e = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);

            if (count_w > 0 || count_e > 0)
                component.addWarning("WARNING(" + count_w.ToString() + ") ERROR(" + count_e.ToString() + "): sono presenti warning/errori");
            else
                component.addWarning("Verifica eseguita");

            // Set only after every step has completed; an early return leaves it false.
            Calcolato = true;
            return component.messages;
        }
        #endregion

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Starts from the base commands, drops "Verifica" and "Disegna schema", and adds
            // "Calcola portate".
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();

            commands.Remove("Verifica");
            commands.Remove("Disegna schema");

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            cmd.bSend2obj = true;
            // The command number follows the entries left after the removals: with five left, the
            // new command gets 6.
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = (int)zenlelixEnum.otImpiantoAntincendio;
            cmd.objID = 1;
            cmd.icon = (int)zenlelixIcon.icoCalcola;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.title = "Calcola portate";
            cmd.bDataTreeView = false;
            // Keyed by title; ExecuteAction compares the key with the same text, so the title and
            // that comparison must match.
            commands.Add(cmd.title, cmd);

            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt on each call, and the action number is mapped back to
            // its title.
            string cmd = component.getCommandKey(getCommands(), action);

            if (cmd.Equals("Calcola portate"))
            {
                // The flag must be set before calculate runs, and resetCalcolo runs first so no
                // old result survives. calculate is handed over as a delegate for CalculateProcess
                // to run.
                bVerificaIdranti = false;
                updateIdranti();
                resetCalcolo();
                zenlelixActionCommand dcmd = new zenlelixActionCommand(component, sender);
                dcmd.CalculateProcess("Calcola portate", new executeProcess2DelegateI(calculate), 0);
                return true;
            }

            if (cmd.Equals("Bilancia rete"))
            {
                // Same sequence with the flag set, which makes calculate take the balancing branch
                // after solving.
                bVerificaIdranti = true;
                updateIdranti();
                resetCalcolo();
                zenlelixActionCommand ecmd = new zenlelixActionCommand(component, sender);
                ecmd.CalculateProcess("Bilancia rete", new executeProcess2DelegateI(calculate), 0);
                return true;
            }

            // Any other command goes to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// genera il documento di stampa richiesto per questo oggetto
        /// </summary>
        /// <param name="title"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override string printDocument(int index, string title, int mode)
        {
            // templates di stampa nella directory c:\cs\Output\Nome Modello\nomefile.ext
            string output = component.getOutputPath();
            // Builds the same template path as getDocumentTemplate.
            string file = output + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + "a.docx";

            if (!TipoAlimentazione.Equals("acquedotto"))
                file = output + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + "b.docx";


            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);

            // Only index 1 starts a print, which goes through PrintProcess to
            // printRelazioneCalcolo. Every index returns an empty string.
            switch (index)
            {
                case 1:
                    cmd.PrintProcess(title, new zenlelixPrintDocument.printDocDelegate(printRelazioneCalcolo), file, mode);
                    break;

            }
            return "";
        }
        public string printRelazioneCalcolo(string template, int mode)
        {
            // A plant not yet calculated asks for confirmation first; answering no returns "" and
            // nothing is printed.
            if (!Calcolato)
                if (!zenlelixActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?"))
                    return "";

            // Type usage is updated on the component and on cmpTipologie when present, before the
            // document is built.
            component.UpdateUtilizzoTipologie();
            if (component.cmpTipologie != null)
                component.cmpTipologie.UpdateUtilizzoTipologie();
            
            zenlelixPrintDocument doc = new zenlelixPrintDocument(component, objectName(), (int)zenlelixEnum.rptRelazioneCalcolo);
            // A template that fails to open returns "" before any output is produced.
            if (!doc.open(template)) return "";
            // Mode 0 uses the configured view format (pdf by default); any other mode uses the
            // edit format (docx by default).
            if (mode == 0)
                doc.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

            // The output name is two parts of the active file name followed by ".Relazione di
            // calcolo." and the extension, for example ending in ".Relazione di calcolo.pdf".
            string outfile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + doc.formatExt;

            doc.open(template);
            // Conditional blocks, block expansion, tables and text conversion run in this order,
            // with progress set to 30, 60, 80 and 100 between them.
            doc.testConditionalBlocks();
            doc.setProcess(30);
            doc.expandBlocks();
            doc.setProcess(60);
            doc.expandTables(true);
            doc.setProcess(80);
            doc.convertText();
            doc.setProcess(100);
            doc.close();
                        
            try
            {
                // The output is copied over any existing file of that name and the temporary file
                // is then deleted. If either step fails, the path of the generated file is
                // returned instead.
                System.IO.File.Copy(doc.getOutput(), outfile, true);
                System.IO.File.Delete(doc.getOutput());
                return outfile;
            }
            catch 
            {
                return doc.getOutput();
            }
        }
        #endregion

        #region proprietà
        [Description("Tipo di attività")]
        [Category(catGenerale)]
        public string Attività
        {
            // Free text, stored as the variable "Attività".
            get { return getVarS("Attività"); }
            set { setVar("Attività", value); }
        }
        [Description("Normativa specifica di riferimento oltre alla UNI 10779")]
        [Category(catGenerale)]
        public string Normativa
        {
            get { return getVarS("Normativa"); }
            set { setVar("Normativa", value); }
        }
        [DisplayName("Livello di rischio")]
        [Description("Livello di rischio come da UNI 10779\nLivelle1: rischio basso\nLivello2: rischio medio\nLivello3: rischio alto")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string LivelloRischio
        {
            // Falls back to "Livello 1" through getCheckString; the dropdown values come from
            // objStringConverter.
            get { return getCheckString("LivelloRischio", _LivelloRischio[0]); }
            set { setVar("LivelloRischio", value); }
        }

        [DisplayName("Impianto ad idranti")]
        [Description("Impianto idranti")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoImpiantoIdranti
        {
            // Falls back to "rete ordinaria".
            get { return getCheckString("TipoImpiantoIdranti", _TipoImpiantoIdranti[0]); }
            set { setVar("TipoImpiantoIdranti", value); }
        }

        [DisplayName("Alimentazione")]
        [Description("Modalità di alimentazione della rete\nAcquedotto: impostare una presa a H assegnata\nPompaggio: impostare una vasca e una condotta con una pompa installata")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoAlimentazione
        {
            // Falls back to "acquedotto". This value decides which properties getHideProperties
            // hides and which template is used for printing.
            get { return getCheckString("TipoAlimentazione", _TipoAlimentazione[0]); }
            set { setVar("TipoAlimentazione", value); }
        }

        [DisplayName("Coefficiente tubi usati")]
        [Description("Coefficiente che tiene conto dell'usura dei tubi:\r\n-pari a 1 se i tubi sono nuovi\r\n-minore di 1 in caso di tubi usati tale che Kusato=Knuovo*Coeff\nSi può considerare dopo 5-10 anni una riduzione del coefficiente del 30% ovvero assegnare un valore di 0.7")]
        [Category(catProgetto)]
        public double CoeffTubiUsati
        {
            // Copied into the solver at the start of calculate; init sets it to 1 when it reads 0.
            get { return getVarD("CoeffTubiUsati"); }
            set { setVar("CoeffTubiUsati", value); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Description("Velocità massima nelle condotte")]
        [Category(catProgetto)]
        public double Vmax
        {
            get { return getVarD("Vmax"); }
            set { setVar("Vmax", value); }
        }
        [SdMAttribute(uSdM.kPa_m, uSdM.kPa_m)]
        [Description("Perdita di carico massima ammissibile nelle tubazioni")]
        [Category(catProgetto)]
        public double DHmax
        {
            get { return getVarD("DHmax"); }
            set { setVar("DHmax", value); }
        }

        [DisplayName("Assegna H automatico")]
        [Description("Assegnazione del valore H di presa/pompa in modo automatico")]
        [Category(catProgetto)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool AssegnaH
        {
            // Lets calculate overwrite the presa H or the pump curve when the required head is
            // higher than the one available.
            get { return getVarB("AssegnaH"); }
            set { setVar("AssegnaH", value); }
        }

        [SdMAttribute(uSdM.bar, uSdM.bar)]
        [DisplayName("Pressione disponibile")]
        [Description("Pressione disponibile all'acquedotto")]
        [Category(catAcquedotto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pacq
        {
            // Getter only; calculate fills it with setVar from the presa head in bar, and
            // resetCalcolo sets it to 0.
            get { return getVarD("Pacq"); }
        }

        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata")]
        [Description("Portata totale erogata alla presa in funzione degli idranti contemporaneamente funzionanti\nLa normativa impone la portata necessaria in relazione al rischio dell'attività ed al carico di incendio")]
        [Category(catAcquedotto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Presa_Q
        {
            // Flow at the presa, written by calculate as the presa Q multiplied by 60.
            get { return getVarD("Presa_Q"); }
            set { setVar("Presa_Q", value); }
        }

        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata pompe")]
        [Description("Portata massima del gruppo di pompaggio")]
        [Category(catGruppoPompaggio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpompe
        {
            // Getter only; written in the tank branch of calculate and read back there to compute
            // Vmin.
            get { return getVarD("Qpompe"); }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Prevalenza pompe")]
        [Description("Prevalenza del gruppo di pompaggio")]
        [Category(catGruppoPompaggio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hpompe
        {
            get { return getVarD("Hpompe"); }
        }

        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Durata servizio")]
        [Description("Durata minima del servizio")]
        [Category(catRiservaIdrica)]
        public double tServizio
        {
            // User input, used for Vmin and as the divisor for Qint.
            get { return getVarD("tServizio"); }
            set { setVar("tServizio", value); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo")]
        [Description("Capacità minima della riserva idrica")]
        [Category(catRiservaIdrica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin
        {
            // Written by calculate as tServizio × Qpompe / 1000.
            get { return getVarD("Vmin"); }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume disponibile")]
        [Description("Capacità della riserva idrica")]
        [Category(catRiservaIdrica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VolRiserva
        {
            // Copied from the tank's Volume variable in the tank branch.
            get { return getVarD("VolRiserva"); }
        }

        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata di reintegro")]
        [Description("Portata di reintegro")]
        [Category(catRiservaIdrica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qint
        {
            // Written by calculate: 0 when the reserve covers Vmin, otherwise the shortfall spread
            // over tServizio.
            get { return getVarD("Qint"); }
        }

        [DisplayName("Idrante")]
        [Description("Idrante più sfavorito")]
        [Category(catIdranteSfavorito)]
        public string IdranteS
        {
            // Link name of the node the solver reports as the least favoured hydrant; empty after
            // resetCalcolo.
            get { return getVarS("IdranteS"); }
            set { setVar("IdranteS", value); }
        }
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Perdite totali")]
        [Description("Perdite totali all'idrante più sfavorito")]
        [Category(catIdranteSfavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteS_Htot
        {
            // Feed head (presa H, or the pump type's H parameter) minus the hydrant node head.
            get { return getVarD("IdranteS_Htot"); }
            set { setVar("IdranteS_Htot", value); }
        }
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Pressione residua")]
        [Description("Pressione residua all'idrante più sfavorito")]
        [Category(catIdranteSfavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteS_Pres
        {
            // Node head minus node height.
            get { return getVarD("IdranteS_Pres"); }
            set { setVar("IdranteS_Pres", value); }
        }
        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata")]
        [Description("Portata all'idrante più sfavorito")]
        [Category(catIdranteSfavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteS_Q
        {
            // Absolute node flow multiplied by 60.
            get { return getVarD("IdranteS_Q"); }
            set { setVar("IdranteS_Q", value); }
        }

        [DisplayName("Idrante")]
        [Description("Idrante più favorito")]
        [Category(catIdranteFavorito)]
        public string IdranteF
        {
            // Link name of the node the solver reports as the most favoured hydrant; empty after
            // resetCalcolo.
            get { return getVarS("IdranteF"); }
            set { setVar("IdranteF", value); }
        }
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Perdite totali")]
        [Description("Perdite totali all'idrante più favorito")]
        [Category(catIdranteFavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteF_Htot
        {
            // Same computation as IdranteS_Htot, for the favoured node.
            get { return getVarD("IdranteF_Htot"); }
            set { setVar("IdranteF_Htot", value); }
        }
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Pressione residua")]
        [Description("Pressione residua all'idrante più favorito")]
        [Category(catIdranteFavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteF_Pres
        {
            // Same computation as IdranteS_Pres, for the favoured node.
            get { return getVarD("IdranteF_Pres"); }
            set { setVar("IdranteF_Pres", value); }
        }
        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata")]
        [Description("Portata all'idrante più favorito")]
        [Category(catIdranteFavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteF_Q
        {
            // Same computation as IdranteS_Q, for the favoured node.
            get { return getVarD("IdranteF_Q"); }
            set { setVar("IdranteF_Q", value); }
        }

        #endregion

        #region conversioni
        /// <summary>
        /// Dropdown converter for the three string properties that use it. Exclusive values mean
        /// the grid accepts only the listed entries.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Chooses the list by property name, so renaming one of these properties requires
                // changing the text here. Any other name returns null.
                if (context.PropertyDescriptor.Name.Equals("TipoImpiantoIdranti"))
                    return new StandardValuesCollection(_TipoImpiantoIdranti);
                else if (context.PropertyDescriptor.Name.Equals("TipoAlimentazione"))
                    return new StandardValuesCollection(_TipoAlimentazione);
                else if (context.PropertyDescriptor.Name.Equals("LivelloRischio"))
                    return new StandardValuesCollection(_LivelloRischio);
                else
                    return null;
            }

        }
        #endregion
    }
}
