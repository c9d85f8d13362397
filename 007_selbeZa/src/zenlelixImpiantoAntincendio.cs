/*
 * Defines the fire-fighting plant model object: it registers and builds its element types, checks
 * the drawn network, turns condotte, diramazioni and montanti into nodes and tratti of an ImpAnt
 * hydraulic solver, runs it, and writes flows and heads back onto every element. ExecuteAction
 * sets the static bVerificaIdranti flag, calls resetCalcolo and then runs calculate through a
 * csiActionCommand process, so the reset always comes before the solve. Each element stores its
 * solver node or tratto number in iCalc while the network is built, and the write-back loops read
 * those numbers back to fetch results. printRelazioneCalcolo then fills a Word template with the
 * stored values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Plant-level object for a fire hydrant network; all of its properties are stored through
    /// getVar/setVar, so the values computed in calculate persist on the object and feed the
    /// property grid and the printed report.
    /// </summary>
    public class csiImpiantoAntincendio : csiImpianto
    {
        /// <summary>
        /// Category labels for the property grid; the letter prefixes make the grid sort the groups
        /// in the order A, B, C and so on.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catDatiIdranti = "B) Dati idranti";
        private const string catDatiSprincler = "C) Dati sprinkler";
        private const string catDatiRete = "D) Dati rete";
        private const string catProgetto = "E) Progetto";
        private const string catAcquedotto = "F) Acquedotto";
        private const string catGruppoPompaggio = "G) Gruppo pompaggio";
        private const string catRiservaIdrica = "H) Riserva idrica";
        private const string catIdranteSfavorito = "I.1) Idrante più sfavorito";
        private const string catIdranteFavorito = "I.2) Idrante più favorito";
        private const string catRiepilogo = "R) Riepilogo";

        /// <summary>
        /// Value lists for objStringConverter; the first entry of each also serves as the fallback
        /// in the matching property getter.
        /// </summary>
        public static string[] _LivelloRischio = new string[] { "Livello 1", "Livello 2", "Livello 3" };
        public static string[] _TipoImpiantoIdranti = new[] { "rete ordinaria", "rete all'aperto" };
        public static string[] _TipoAlimentazione = new[] { "acquedotto", "gruppo di pompaggio" };

        /// <summary>
        /// Static, so it is shared by every instance; ExecuteAction sets it to false for "Calcola
        /// portate" and to true for "Bilancia rete" just before calculate runs, and calculate reads
        /// it to pick design or verification mode.
        /// </summary>
        public static bool bVerificaIdranti = false;

        /// <summary>
        /// Turns a string property into a closed drop-down list in the property grid, choosing the
        /// list from the name of the property being edited.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returning true restricts the user to the listed values, with no free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Picks the list by property name; any other property gets null, so the converter
            /// should only be attached to the three properties checked here.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoImpiantoIdranti")) return new StandardValuesCollection(_TipoImpiantoIdranti);
                if (context.PropertyDescriptor.Name.Equals("TipoAlimentazione")) return new StandardValuesCollection(_TipoAlimentazione);
                if (context.PropertyDescriptor.Name.Equals("LivelloRischio")) return new StandardValuesCollection(_LivelloRischio);
                return null;
            }
        }

        /// <summary>
        /// Used by registerObjects to build the registration prototype; unlike the other two
        /// constructors it does not call init.
        /// </summary>
        public csiImpiantoAntincendio(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Called by getObject for a plant with a given index; init runs after the base has set the
        /// object up.
        /// </summary>
        public csiImpiantoAntincendio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// The bInit argument is not read; init runs in every case.
        /// </summary>
        public csiImpiantoAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Runs the base initialisation, then gives defaults that calculate depends on.
        /// </summary>
        public override void init()
        {
            base.init();
            // A zero coefficient is replaced with 1, the value for new pipes, before it is handed
            // to the solver in calculate.
            if (CoeffTubiUsati == 0)
            {
                CoeffTubiUsati = 1;
            }

            // forza sempre il tipo di impianto su modello
            setVar("Modalita", "Modello");
        }

        /// <summary>
        /// The singular name is also the document name passed to csiPrintDocument in
        /// printRelazioneCalcolo.
        /// </summary>
        public override string objectName()
        {
            return "ImpiantoAntincendio";
        }

        public override string objectListName()
        {
            return "ImpiantiAntincendio";
        }
        /// <summary>
        /// Type code used by getObject and by the command built in getCommands to route actions
        /// back to this object.
        /// </summary>
        public override int csiType()
        {
            return (int)csiProduct.tipo.IMPIANTOANTINCENDIO;
        }

        public override int getIcon(int mode)
        {
            return (int)csiIcons.tipo.IMPIANTOANTINCENDIO;
        }

        /// <summary>
        /// Adds to the base list the fields that make no sense for the chosen water supply:
        /// Modalita is always hidden, pump and reserve fields are hidden for "acquedotto", and the
        /// presa fields Pacq and Presa_Q are hidden for any other supply.
        /// </summary>
        public override string[] getHideProperties()
        {
            var properties = new List<string>(base.getHideProperties());
            properties.AddRange(new[] { "Modalita" });
            // Exact, case-sensitive match; any value other than "acquedotto" counts as a pumping
            // supply.
            if (TipoAlimentazione == "acquedotto")
            {
                properties.AddRange(new[] { "Qpompe", "Hpompe", "tServizio", "Vmin", "VolRiserva", "Qint" });
            }
            else
            {
                properties.AddRange(new[] { "Pacq", "Presa_Q" });
            }

            return properties.ToArray();
        }
        /// <summary>
        /// Builds the template path from the output path, the model extension without its first
        /// character, and the index; for example index 1 with an "acquedotto" supply gives
        /// "...\object.Template.1a.docx", and any other supply gives "1b.docx".
        /// </summary>
        public override string getDocumentTemplate(int index)
        {
            string path = component.getOutputPath();
            string fileName = path + component.getModelExt().Substring(1) + "\\object.Template." + Convert.ToString(index) + "a.docx";
            if (!TipoAlimentazione.Equals("acquedotto"))
            {
                fileName = path + component.getModelExt().Substring(1) + "\\object.Template." + Convert.ToString(index) + "b.docx";
            }

            return fileName;
        }


        /// <summary>
        /// Registrazione di questo oggetto nel component
        /// </summary>
        /// <param name="component"></param>
        public static void registerObjects(csiComponent component)
        {
            component.registerObject(new csiImpiantoAntincendio(component));
            // Each element type is registered with a library category and a default library item,
            // which the component uses when it creates a new element of that type.
            component.registerObject(new csiColonnaMontanteAntincendio(component), "Materiali.tubazioni", "AZ50");
            component.registerObject(new csiDiramazioneAntincendio(component), "Materiali.tubazioni", "AZ50");
            component.registerObject(new csiValvolaAntincendio(component), "Materiali.valvole", "VAL-DN10");
            component.registerObject(new csiRaccordoAntincendio(component), "Materiali.tubazioni.raccordi.carico", "Giunto16");
            component.registerObject(new csiIdranteAntincendioInterno(component), "Materiali.idranti.interni", "UNI45-15i");
            component.registerObject(new csiPompa(component), "Materiali.apparecchiature.pompe", "Pompa.Default");
            component.registerObject(new csiVascaAccumulo(component), "Manufatti.vasche", "Vasca.Default");
        }

        /// <summary>
        /// Restituisce un oggetto cs
        /// </summary>
        /// <param name="component"></param>
        /// <param name="ot_type"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        /// <returns></returns>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            // Factory for every type this module owns: unknown type codes return null at once, and
            // any object built gets its data row created before it is returned.
            csiObject object2 = null;

            switch (ot_type)
            {
                // The plant itself goes through the constructor that always runs init; the element
                // types receive the caller's bInit.
                case (int)csiProduct.tipo.IMPIANTOANTINCENDIO:
                    object2 = new csiImpiantoAntincendio(component, index);
                    break;

                case (int)csiProduct.tipo.COLONNAANTINCENDIO:
                    object2 = new csiColonnaMontanteAntincendio(component, index, bInit);
                    break;

                case (int)csiProduct.tipo.DIRAMAZIONEANTINCENDIO:
                    object2 = new csiDiramazioneAntincendio(component, index, bInit);
                    break;

                case (int)csiProduct.tipo.VALVOLAANTINCENDIO:
                    object2 = new csiValvolaAntincendio(component, index, bInit);
                    break;
                case (int)csiProduct.tipo.RACCORDOCOLLETTORE:
                    object2 = new csiRaccordoAntincendio(component, index, bInit);
                    break;
                case (int)csiProduct.tipo.IDRANTEANTINCENDIOINTERNO:
                    object2 = new csiIdranteAntincendioInterno(component, index, bInit);
                    break;

                case (int)csiProduct.tipo.POMPA:
                    object2 = new csiPompa(component, index, bInit);
                    break;

                case (int)csiProduct.tipo.VASCA:
                    object2 = new csiVascaAccumulo(component, index, bInit);
                    break;

                default:
                    return null;
            }

            // Only reached with a built object, since the default case has already returned.
            if (!Object.Equals(object2, null))
            {
                object2.createDataRow();
            }

            return object2;
        }

        /// <summary>
        /// The wizard works on a csiWizardDataImpianto bound to the same component.
        /// </summary>
        public override object getWizardData()
        {
            return new csiWizardDataImpianto(component);
        }

        /// <summary>
        /// Starts the project again from the wizard: removes existing floors and network elements,
        /// then creates wd.NumPiani new floors.
        /// </summary>
        public override void setWizardData(object data)
        {
            csiWizardDataImpianto wd = (csiWizardDataImpianto)data;
            // Floors are cleared together with the elements that hang on them, so no element is
            // left pointing at a floor that no longer exists.
            component.clearData(csiPiano._csiType);
            component.clearData((int)csiProduct.tipo.CONDOTTAACQUEDOTTO);
            component.clearData((int)csiProduct.tipo.COLONNAANTINCENDIO);
            component.clearData((int)csiProduct.tipo.SERBATOIO_ACCUMULO);
            component.clearData((int)csiProduct.tipo.POZZETTOANTINCENDIO);
            component.clearData((int)csiProduct.tipo.DIRAMAZIONEANTINCENDIO);
            component.clearData((int)csiProduct.tipo.POZZETTOACQUEDOTTO);


            // Example with NumPiani = 3: floors are named "PianoTerra", "Piano1" and "Piano2";
            // with 0 or fewer no floor is created.
            for (int index = 1; index <= wd.NumPiani; index++)
            {
                string pianoName = "Piano" + Convert.ToString(index - 1);
                if (index == 1)
                    pianoName = "PianoTerra";
                csiPiano piano = csiPiano.add(component, pianoName, null, -1, 0, 0);
                // Only the ground floor is marked as exterior, while every floor is marked as
                // interior.
                piano.bEsterno = (index == 1);
                piano.bInterno = true;
            }
        }

        /// <summary>
        /// Esegui le verifiche preliminari di sensatezza dell'impianto
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override List<csiObjectMsgLink> check(int mode)
        {
            // Element types whose objects are checked one by one; the list also decides which
            // types get a count line in the message list.
            int[] invalidElementType = new[] {
                (int)csiProduct.tipo.CONDOTTAANTINCENDIO,
                (int)csiProduct.tipo.IDRANTEANTINCENDIOESTERNO,
                (int)csiProduct.tipo.POZZETTOACQUEDOTTO,
                (int)csiProduct.tipo.COLONNAANTINCENDIO,
                (int)csiProduct.tipo.DIRAMAZIONEANTINCENDIO,
                (int)csiProduct.tipo.IDRANTEANTINCENDIOINTERNO,
                (int)csiProduct.tipo.VASCA
            };

            component.executeProcessLabel = "Check elementi";
            component.executeProcess = (int)csiTaskManager.process.CHECKING_ELEMENTS;
            component.clearMessages();

            // First pass only counts objects, so the total is known for the progress label.
            int nTaskCount = 0;
            for (var i = 1; i <= invalidElementType.Length; i++)
            {
                nTaskCount += component.getDataCount(invalidElementType[(i) - 1]);
            }
            csiDrawMode drawMode = new csiDrawMode();
            int count = 0;
            // Second pass checks every enabled object and adds a warning, linked to the object,
            // when its check fails.
            for (int i = 1; i <= invalidElementType.Length; i++)
            {
                int objCount = component.getDataCount(invalidElementType[(i) - 1]);
                for (int j = 1; j <= objCount; j++)
                {
                    csiProduct product = (csiProduct)component.getObject(invalidElementType[(i) - 1], j, true);

                    // Disabled objects are skipped and do not advance the count, so the label can
                    // stop below the total when some objects are disabled.
                    if (!product.Disabilitato)
                    {
                        csiCheck check = product.getCheck(csiObject.checkMode.verify);
                        if (!Object.Equals(check, null) && !check.bResult)
                            component.addWarning("Warning: " + product.getLinkName() + " " + check.status, product.csiType(), product.ID);
                        count++;
                        component.executeProcessLabel = "Check elementi (" + Convert.ToString(count) + "/" + Convert.ToString(nTaskCount) + ")";
                        // Progress runs from CHECKING_ELEMENTS up by CHECKING_ELEMENTS_PERC
                        // points; with 5 of 20 objects done the offset is 25% of
                        // CHECKING_ELEMENTS_PERC. nTaskCount cannot be zero here, because this
                        // line only runs inside a non-empty type.
                        component.executeProcess = (int)csiTaskManager.process.CHECKING_ELEMENTS + Convert.ToInt16((Convert.ToDouble(count) / nTaskCount) * 100 * ((int)csiTaskManager.process.CHECKING_ELEMENTS_PERC / 100.0));
                    }
                }

                // The summary line per type is added only for types that have at least one object,
                // using the list name of that type's prototype.
                if (objCount > 0)
                {
                    component.addMessage(component.getObject(invalidElementType[(i) - 1]).objectListName() + " n." + Convert.ToString(objCount));
                }
            }
            // Only pozzetti whose Funzione is "presa" count as a water supply, alongside any
            // vasca.
            int nPresa = component.getDataCount((int)csiProduct.tipo.POZZETTOACQUEDOTTO, "Funzione", "presa");
            int nVasca = component.getDataCount((int)csiProduct.tipo.VASCA);
            component.executeProcessLabel = "Check alimentazione";
            // A supply problem is a warning here; calculate treats the same case as an error and
            // stops.
            if (nPresa == 0 && nVasca == 0)
                component.addWarning("Warning: deve esistere almeno un pozzetto di presa o una vasca di accumulo");

            // The final summary counts the warnings and errors added above; it is itself added as
            // a warning after the counting.
            int warnings = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int errors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (warnings > 0 || errors > 0)
                component.addWarning("WARNING(" + Convert.ToString(warnings) + ") ERROR(" + Convert.ToString(errors) + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");

            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;

            // Returns the component's shared message list, which clearMessages emptied at the
            // start of this method.
            return component.messages;
        }

        /// <summary>
        /// Has an empty body; ExecuteAction calls it before resetCalcolo.
        /// </summary>
        private void updateIdranti()
        {
        }

        /// <summary>
        /// Resetta i dati del calcolo
        /// </summary>
        public override void resetCalcolo()
        {
            // Zeroes every computed value before a new run, so a run that stops early does not
            // leave results from the previous one on the elements or on the plant.
            base.resetCalcolo();

            setVar("Pacq", 0);
            setVar("Presa_Q", 0);
            setVar("Qpompe", 0);
            setVar("Hpompe", 0);


            // Condotte lose their flow, velocity and head loss.
            csiObject[] objList = component.getObjects((int)csiProduct.tipo.CONDOTTAANTINCENDIO);
            if (!Object.Equals(objList, null))
            {
                for (int i = 1; i <= objList.Length; i++)
                {
                    objList[(i) - 1].setVar("Qo", 0.0);
                    objList[(i) - 1].setVar("V", 0.0);
                    objList[(i) - 1].setVar("DH", 0.0);
                }
            }
            // Presa pozzetti keep their assigned head H, which is an input of the solve, and only
            // lose Q; erogazione pozzetti lose both H and Q.
            objList = component.getObjects((int)csiProduct.tipo.POZZETTOACQUEDOTTO);
            if (!Object.Equals(objList, null))
            {
                for (int i = 1; i <= objList.Length; i++)
                {
                    if (objList[(i) - 1].getVarS("Funzione").Equals("presa"))
                        objList[(i) - 1].setVar("Q", 0);
                    if (objList[(i) - 1].getVarS("Funzione").Equals("erogazione"))
                    {
                        objList[(i) - 1].setVar("H", 0);
                        objList[(i) - 1].setVar("Q", 0);
                    }
                }
            }
            // External and internal idranti lose their computed flow and head.
            objList = component.getObjects((int)csiProduct.tipo.IDRANTEANTINCENDIOESTERNO);
            if (!Object.Equals(objList, null))
            {
                for (int i = 1; i <= objList.Length; i++)
                {
                    objList[(i) - 1].setVar("Q", 0.0);
                    objList[(i) - 1].setVar("H", 0.0);
                }
            }
            objList = component.getObjects((int)csiProduct.tipo.IDRANTEANTINCENDIOINTERNO);
            if (!Object.Equals(objList, null))
            {
                for (int i = 1; i <= objList.Length; i++)
                {
                    objList[(i) - 1].setVar("Q", 0.0);
                    objList[(i) - 1].setVar("H", 0.0);
                }
            }

            // The favourable and unfavourable idrante results are cleared too; calculate fills
            // them only in design mode.
            IdranteS = "";
            IdranteS_Htot = 0;
            IdranteS_Pres = 0;
            IdranteS_Q = 0;
            IdranteF = "";
            IdranteF_Htot = 0;
            IdranteF_Pres = 0;
            IdranteF_Q = 0;
        }

        /// <summary>
        /// Calcola le portate in ogni ramo
        /// </summary>
        /// <returns></returns>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Stays false on every early return and on a solver exception; only the end of the
            // method sets it to true, and printRelazioneCalcolo asks before printing when it is
            // false.
            Calcolato = false;

            component.clearMessages();
            component.addMessage("Calcolo rete...");
            component.executeProcessLabel = "Calcolo rete";
            component.executeProcess = (int)csiTaskManager.process.CALCULATING;

            csiCondottaAntincendio condA = null;
            csiPozzettoAcquedotto pozzA = null;
            csiColonnaMontanteAntincendio colM = null;
            csiDiramazioneAntincendio diramA = null;
            csiIdranteAntincendioEsterno idranteE = null;
            csiIdranteAntincendioInterno idranteI = null;
            csiRaccordoAntincendio raccA = null;


            // Condotte and pozzetti are required; if either is missing the run stops here with the
            // messages gathered so far.
            csiObject[] condList = component.getObjects((int)csiProduct.tipo.CONDOTTAANTINCENDIO);
            if (Object.Equals(condList, null) || condList.Length == 0)
            {
                component.addWarning("Error: Non sono presenti condotte impossibile calcolare la rete");
                return component.messages;
            }
            csiObject[] pozzList = component.getObjects((int)csiProduct.tipo.POZZETTOACQUEDOTTO);
            if (Object.Equals(pozzList, null) || pozzList.Length == 0)
            {
                component.addError("Error: Non sono presenti pozzetti impossibile calcolare la rete");
                return component.messages;
            }
            // Only enabled idranti are listed, so the write-back loops at the end update only
            // those; missing idranti give a warning and the run goes on.
            csiObject[] idrantListE = component.getObjects((int)csiProduct.tipo.IDRANTEANTINCENDIOESTERNO, "Disabilitato", "False");
            if (Object.Equals(idrantListE, null) || idrantListE.Length == 0)
            {
                component.addWarning("Warning: Non sono presenti idranti esterni attivi");
            }
            csiObject[] idrantListI = component.getObjects((int)csiProduct.tipo.IDRANTEANTINCENDIOINTERNO, "Disabilitato", "False");
            if (Object.Equals(idrantListI, null) || idrantListI.Length == 0)
            {
                component.addWarning("Warning: Non sono presenti idranti interni attivi");
            }

            // colDic collects, for each montante, the solver nodes where diramazioni leave it, and
            // colDic1 collects the tratti built along it; both are keyed by link name.
            // Dictionary.Add throws if two colonne share a link name.
            csiObject[] colList = component.getObjects((int)csiProduct.tipo.COLONNAANTINCENDIO, false);
            Dictionary<string, List<int>> colDic = new Dictionary<string, List<int>>();
            if (!Object.Equals(colList, null))
                foreach (csiObject co1 in colList)
                {
                    colDic.Add(co1.getLinkName(), new List<int>());
                }
            Dictionary<string, List<int>> colDic1 = new Dictionary<string, List<int>>();
            if (!Object.Equals(colList, null))
                foreach (csiObject co1 in colList)
                {
                    colDic1.Add(co1.getLinkName(), new List<int>());
                }

            // Valvole are fetched but no valve data is passed to the solver in this method.
            csiObject[] diramList = component.getObjects((int)csiProduct.tipo.DIRAMAZIONEANTINCENDIO, false);
            csiObject[] raccList = component.getObjects((int)csiProduct.tipo.RACCORDOCOLLETTORE, false);

            csiObject[] valvList = component.getObjects((int)csiProduct.tipo.VALVOLAANTINCENDIO, false);

            // Ci deve essere o una presa di acquedotto o una vasca di accumulo
            csiPozzettoAcquedotto pozz = (csiPozzettoAcquedotto)component.getObject((int)csiProduct.tipo.POZZETTOACQUEDOTTO, "Funzione", "Presa");
            // The first vasca by index is the pumping reserve; at least one of presa or vasca must
            // exist, and when both exist the presa drives the reporting below.
            csiVascaAccumulo vasca = (csiVascaAccumulo)component.getObject((int)csiProduct.tipo.VASCA, 1);
            csiCondottaAntincendio condP = null;
            csiPompa pompP = null;
            if (Object.Equals(pozz, null) && Object.Equals(vasca, null))
            {
                component.addError("Error: Non è presente nè una presa nè una vasca con pompa: impossibile calcolare la rete");
                return component.messages;
            }
            // The starting head is reported as the presa's H or the vasca's H, formatted to two
            // decimals.
            if (!Object.Equals(pozz, null))
            {
                component.addMessage("Presa(" + pozz.getVarS("Nome") + "): H[mca]=" + pozz.getVarD("H").ToString("0.##"));
                component.executeProcessLabel = "Calcolo rete da: " + pozz.getVarS("Nome");
            }
            else
            {
                component.addMessage("Vasca(" + vasca.getVarS("Nome") + "): H[mca]=" + vasca.getVarD("H").ToString("0.##"));
                component.executeProcessLabel = "Calcolo rete da: " + vasca.getVarS("Nome");
            }

            // One solver instance holds every node and tratto for this run; node and tratto
            // numbers it returns are kept in iCalc of the matching objects.
            ImpAnt ia = new ImpAnt(csiTaskManager.test);
            // The same roughness value is passed to every node added below.
            double coeffRug = 0.01;
            ia.CoeffTubiUsati = CoeffTubiUsati;

            // Assegno inizialmente i nodi alle condotte
            if (condList != null)
            {
                // First pass: each condotta gets an origin and a destination node, then a tratto
                // between them, and a pump if one lies on the condotta.
                for (int i = 1; i <= condList.Length; i++)
                {
                    condA = (csiCondottaAntincendio)condList[(i) - 1];
                    int nodeOrig = 0;
                    int nodeDest = 0;
                    int itratto = 0;
                    double x, y, z;
                    double hinit = 0;
                    double qtratto = 0;
                    double pressione = 0;

                    // The origin may be a pozzetto, an external idrante or a vasca; the recapito
                    // lookup below does not include vasca.
                    csiElement oElem = (csiElement)component.getElementoByLinkName(new[] { (int)csiProduct.tipo.POZZETTOACQUEDOTTO, (int)csiProduct.tipo.IDRANTEANTINCENDIOESTERNO, (int)csiProduct.tipo.VASCA }, condA.Origine, false);
                    if (oElem != null)
                    {
                        x = oElem.getX(0);
                        y = oElem.getY(0);
                        // The node height starts at the floor's quota_pc; pozzetti, vasche and
                        // enabled idranti add their own Z.
                        z = condA.getObjPiano().getVarD("quota_pc");
                        string tipo = "n";
                        if (oElem.csiType() == (int)csiProduct.tipo.IDRANTEANTINCENDIOESTERNO)
                        {
                            idranteE = (csiIdranteAntincendioEsterno)oElem;
                            if (!oElem.Disabilitato)
                            {
                                z = condA.getObjPiano().getVarD("quota_pc") + oElem.Z;
                                tipo = "e";
                                // Qmin is divided by 60, turning l/min into the l/s that the
                                // solver works in; for example 120 l/min gives 2 l/s. K is scaled
                                // the same way below.
                                hinit = idranteE.Qmin / 60;
                                pressione = idranteE.Pmin;
                                nodeOrig = ia.addNodoQ(x, y, z, hinit, coeffRug, tipo + idranteE.Nome);
                                // Aggiungo il nodo dell'idrante all'elenco
                                double kinit = (idranteE.K / 60);
                                // The node number kept is the one returned by addNodoIdrante,
                                // which also receives the minimum pressure Pmin and the scaled K.
                                nodeOrig = ia.addNodoIdrante(x, y, z, hinit, pressione, coeffRug, kinit, idranteE.getLinkName());
                            }
                            else
                            {
                                // A disabled idrante still gives a node, with zero demand, so the
                                // condotta stays connected.
                                nodeOrig = ia.addNodoQ(x, y, z, 0, coeffRug, oElem.getLinkName());
                            }
                        }
                        else if (oElem.csiType() == (int)csiProduct.tipo.POZZETTOACQUEDOTTO)
                        {
                            z = condA.getObjPiano().getVarD("quota_pc") + oElem.Z;
                            // The pozzetto's Funzione decides the node kind: "presa" fixes the
                            // head, "erogazione" takes its Q as a demand, and any other value
                            // gives a zero-demand node.
                            if (oElem.getVarS("Funzione").Equals("presa"))
                            {
                                nodeOrig = ia.addNodoH(x, y, z, oElem.getVarD("H"), coeffRug, oElem.getLinkName());
                                oElem.iCalc = Convert.ToString(nodeOrig);
                            }
                            else if (oElem.getVarS("Funzione").Equals("erogazione"))
                            {
                                nodeOrig = ia.addNodoQ(x, y, z, oElem.getVarD("Q"), coeffRug, oElem.getLinkName());
                                oElem.iCalc = Convert.ToString(nodeOrig);
                            }
                            else
                            {
                                nodeOrig = ia.addNodoQ(x, y, z, 0, coeffRug, oElem.getLinkName());
                                oElem.iCalc = Convert.ToString(nodeOrig);
                            }
                        }
                        else if (oElem.csiType() == (int)csiProduct.tipo.VASCA)
                        {
                            z = condA.getObjPiano().getVarD("quota_pc") + oElem.Z;
                            // A vasca fixes the head at its Livello value.
                            nodeOrig = ia.addNodoH(x, y, z, oElem.getVarD("Livello"), coeffRug, oElem.getLinkName());
                            oElem.iCalc = Convert.ToString(nodeOrig);
                        }

                    }

                    csiElement oElem1 = (csiElement)component.getElementoByLinkName(new[] { (int)csiProduct.tipo.POZZETTOACQUEDOTTO, (int)csiProduct.tipo.IDRANTEANTINCENDIOESTERNO }, condA.Recapito, false);
                    if (oElem1 != null)
                    {
                        x = oElem1.getX(0);
                        y = oElem1.getY(0);
                        // For a destination that is not an idrante, z stays at quota_pc without
                        // the element's Z.
                        z = condA.getObjPiano().getVarD("quota_pc");
                        string tipo = "n";
                        if (oElem1.csiType() == (int)csiProduct.tipo.IDRANTEANTINCENDIOESTERNO)
                        {
                            z = condA.getObjPiano().getVarD("quota_pc") + oElem1.Z;
                            idranteE = (csiIdranteAntincendioEsterno)oElem1;
                            if (!oElem1.Disabilitato)
                            {
                                tipo = "e";
                                hinit = idranteE.Qmin / 60;
                                pressione = idranteE.Pmin;
                                nodeDest = ia.addNodoQ(x, y, z, hinit, coeffRug, tipo + idranteE.Nome);
                                // Aggiungo il nodo dell'idrante all'elenco
                                double kinit = (idranteE.K / 60);
                                nodeDest = ia.addNodoIdrante(x, y, z, hinit, pressione, coeffRug, kinit, idranteE.getLinkName());
                            }
                            else
                            {
                                nodeDest = ia.addNodoQ(x, y, z, 0, coeffRug, oElem1.getLinkName());
                            }
                        }
                        else
                        {
                            // qtratto is still 0 at this point, so a pozzetto recapito becomes a
                            // zero-demand node whatever its Funzione.
                            nodeDest = ia.addNodoQ(x, y, z, qtratto, coeffRug, oElem1.getLinkName());
                        }
                        // Stores the destination node number so the pozzetto and idrante loops
                        // after the solve can read its results.
                        oElem1.iCalc = Convert.ToString(nodeDest);
                    }

                    // A condotta end that does not touch a known element gets a free node at the
                    // polyline's first or last vertex, at z = 0, named after the condotta with
                    // "_1" or "_2".
                    if (nodeOrig == 0)
                    {
                        point3D pt1 = csiRappresentazioneMultiLinea.getFirstVertex(condA);
                        x = pt1.x;
                        y = pt1.y;
                        z = 0;
                        nodeOrig = ia.addNodoQ(x, y, z, 0, coeffRug, condA.getLinkName() + "_1");
                    }
                    if (nodeDest == 0)
                    {
                        point3D pt1 = csiRappresentazioneMultiLinea.getLastVertex(condA);
                        x = pt1.x;
                        y = pt1.y;
                        z = 0;
                        nodeDest = ia.addNodoQ(x, y, z, 0, coeffRug, condA.getLinkName() + "_2");
                    }
                    // A missing or zero Hazen-Williams C falls back to 120, with a warning linked
                    // to the condotta.
                    double khw = condA.getTipologia().getParameter("Khw");
                    if (khw == 0)
                    {
                        khw = 120;
                        component.addWarning(new csiObjectMsgLink("Coefficiente C di Hazen-William non corretto: utilizzato default=120", condA.csiType(), condA.ID));
                    }

                    // Length is the drawn length plus La; diameter and thickness go from mm to m,
                    // so D = 80 mm is passed as 0.08.
                    itratto = ia.addTratto(nodeOrig, nodeDest, condA.Lunghezza + condA.La, (condA.diametro / 1000), condA.spessore / 1000, khw, condA.getLinkName());
                    condA.iCalc = Convert.ToString(itratto);
                    component.addMessage("Condotta: " + condA.Nome + " L=" + ExtConvert.ToString(condA.Lunghezza + condA.La) + "m D=" + Convert.ToString(condA.diametro) + "mm C=" + khw.ToString());

                    // controlla se sulla tratta ci sono valvole o pompe
                    csiObject[] objects = condA.getElementiInterni(new int[] { (int)csiProduct.tipo.POMPA });
                    // Only pumps are looked for among the internal elements; the pump's head curve
                    // is attached to this tratto.
                    if (!Object.Equals(objects, null) && objects.Length > 0)
                    {
                        // condP and pompP are overwritten by each condotta with a pump, so with
                        // several pumps the last one found is used in the reporting below.
                        condP = condA;
                        pompP = (csiPompa)objects[0];
                        point2D[] curva = pompP.getCurva();
                        if (curva != null)
                        {
                            // The pump is placed with half of condA.Lunghezza as its position
                            // argument.
                            ia.setPompa(itratto, condA.Lunghezza / 2, curva);
                        }
                        else
                        {
                            component.addError(new csiObjectMsgLink("Error: La pompa della condotta " + condA.Nome + " non ha una curva corretta", condA.csiType(), condA.ID));
                            return component.messages;
                        }
                    }
                }
            }

            // Assegno i nodi alle diramazioni
            if (diramList != null)
            {
                // Second pass: each diramazione needs a tipologia with a 2D shape, an origin and a
                // recapito; any of these missing stops the whole run with an error.
                for (int i1 = 1; i1 <= diramList.Length; i1++)
                {
                    diramA = (csiDiramazioneAntincendio)diramList[(i1) - 1];
                    int nijk1 = 0;
                    int nijk2 = 0;
                    int itratto1 = 0;
                    double x, y, z;
                    double pitot = 0;
                    double qtratto = 0;
                    double leqTot = 0;

                    csiTipologia tipo = diramA.getTipologia();
                    if (Object.Equals(tipo, null) || Object.Equals(tipo.Forma2D, null))
                    {
                        component.addError(new csiObjectMsgLink("Error: La diramazione " + diramA.Nome + " non ha tipologia assegnata", diramA.csiType(), diramA.ID));
                        return component.messages;
                    }

                    if (diramA.Origine.Equals("(non assegnato)"))
                    {
                        component.addError(new csiObjectMsgLink("Error: La diramazione " + diramA.Nome + " non ha un'origine assegnata", diramA.csiType(), diramA.ID));
                        return component.messages;
                    }
                    if (diramA.Recapito.Equals("(non assegnato)"))
                    {
                        component.addError(new csiObjectMsgLink("Error: La diramazione " + diramA.Nome + " non ha un recapito assegnato", diramA.csiType(), diramA.ID));
                        return component.messages;
                    }

                    // The origin can be a pozzetto, a colonna montante or a raccordo; an origin
                    // found as an idrante interno matches no branch below, so nijk1 stays 0 and
                    // the error check further down stops the run.
                    csiElement oElem = (csiElement)component.getElementoByLinkName(new[] { (int)csiProduct.tipo.POZZETTOACQUEDOTTO, (int)csiProduct.tipo.COLONNAANTINCENDIO, (int)csiProduct.tipo.RACCORDOCOLLETTORE, (int)csiProduct.tipo.IDRANTEANTINCENDIOINTERNO }, diramA.Origine, false);
                    csiDistributionElement elem;

                    if (oElem != null)
                    {
                        x = oElem.getX(0);
                        y = oElem.getY(0);
                        z = diramA.getObjPiano().getVarD("quota_pc") + oElem.getZ(0);
                        string tmpName = "p" + oElem.Nome;
                        if (oElem.csiType() == (int)csiProduct.tipo.COLONNAANTINCENDIO)
                        {
                            // For a montante origin, the branch's own first coordinate sets the
                            // height, so each floor's diramazione joins the montante at its own
                            // level.
                            diramA.coords = diramA.loadCoords(0);
                            if (diramA.coords != null && diramA.coords.Length > 0)
                            {
                                // Nel caso la diramazione sia verticale, considero la quota del suo nodo, non di tutta la colonna
                                z = diramA.coords[0].z;
                            }

                            // The node name joins the montante link name and the height, for
                            // example "COL1_3.5", so branches at different heights on one montante
                            // get distinct names.
                            tmpName = oElem.getLinkName() + "_" + z.ToString("0.##");
                            nijk1 = ia.addNodoQ(x, y, z, 0, coeffRug, tmpName);
                            oElem.iCalc = Convert.ToString(nijk1);
                            List<int> listnodes = null;
                            // The node is recorded under its montante so the montante pass can
                            // chain tratti through it; Contains keeps each node number once.
                            if (colDic.TryGetValue(oElem.getLinkName(), out listnodes))
                                if (!listnodes.Contains(nijk1))
                                    listnodes.Add(nijk1);
                        }
                        else if (oElem.csiType() == (int)csiProduct.tipo.RACCORDOCOLLETTORE)
                        {
                            z = diramA.getObjPiano().getVarD("quota_pc") + oElem.getZ(0);
                            tmpName = oElem.getLinkName();
                            nijk1 = ia.addNodoQ(x, y, z, 0, coeffRug, tmpName);
                            oElem.iCalc = Convert.ToString(nijk1);
                            // A raccordo at the origin adds its equivalent length Leq to this
                            // branch's tratto.
                            leqTot += oElem.getVarD("Leq");
                        }
                        else if (oElem.csiType() == (int)csiProduct.tipo.POZZETTOACQUEDOTTO)
                        {
                            z = diramA.getObjPiano().getVarD("quota_pc") + oElem.getZ(0);
                            tmpName = oElem.getLinkName();
                            nijk1 = ia.addNodoQ(x, y, z, 0, coeffRug, tmpName);
                            oElem.iCalc = Convert.ToString(nijk1);
                        }

                    }
                    // The recapito must be a raccordo or an internal idrante; other types leave
                    // nijk2 at 0.
                    elem = (csiDistributionElement)component.getElementoByLinkName(new[] { (int)csiProduct.tipo.RACCORDOCOLLETTORE, (int)csiProduct.tipo.IDRANTEANTINCENDIOINTERNO }, diramA.Recapito, false);
                    if (elem != null)
                    {
                        x = elem.getX(0);
                        y = elem.getY(0);
                        z = diramA.getObjPiano().getVarD("quota_pc");
                        csiPiano piano = (csiPiano)elem.getObjPiano();
                        // When the element has its own floor, that floor's quota_pc replaces the
                        // branch's floor height.
                        if (piano != null)
                            z = piano.quota_pc + elem.getZ(0);
                        string tmpName = "p" + elem.Nome;
                        if (elem.csiType() == (int)csiProduct.tipo.IDRANTEANTINCENDIOINTERNO)
                        {
                            idranteI = (csiIdranteAntincendioInterno)elem;
                            if (!elem.Disabilitato)
                            {
                                // Same conversion as for external idranti: Qmin and K are divided
                                // by 60, and Pmin is passed as the minimum pressure.
                                qtratto = idranteI.Qmin / 60;
                                pitot = idranteI.Pmin;
                                nijk2 = ia.addNodoQ(x, y, z, qtratto, coeffRug, idranteI.getLinkName());
                                // Aggiungo il nodo dell'idrante all'elenco
                                double k2 = (idranteI.K / 60);
                                nijk2 = ia.addNodoIdrante(x, y, z, qtratto, pitot, coeffRug, k2, idranteI.getLinkName());
                            }
                            else
                            {
                                nijk2 = ia.addNodoQ(x, y, z, 0, coeffRug, elem.getLinkName());
                            }
                        }
                        else if (elem.csiType() == (int)csiProduct.tipo.RACCORDOCOLLETTORE)
                        {
                            nijk2 = ia.addNodoQ(x, y, z, qtratto, coeffRug, elem.getLinkName());
                        }
                        elem.iCalc = Convert.ToString(nijk2);
                    }

                    // Both ends must have become solver nodes; otherwise the run stops with an
                    // error.
                    if (nijk1 == 0 || nijk2 == 0)
                    {
                        component.addError(new csiObjectMsgLink("Error: La diramazione " + diramA.Nome + " non ha origine o recapito corretti", diramA.csiType(), diramA.ID));
                        return component.messages;
                    }
                    // Wall thickness comes from the tipologia's 2D shape, in mm, and is passed to
                    // the solver in m.
                    double spess = tipo.Forma2D.getSpessore(uSdM_L.mm);
                    double khw = tipo.getParameter("Khw");
                    if (khw == 0)
                    {
                        khw = 120;
                        component.addWarning(new csiObjectMsgLink("Coefficiente C di Hazen-William non corretto: utilizzato default=120", condA.csiType(), condA.ID));
                    }
                    // Tiene conto della lunghezza formulaica della diramazione e del contributo dato dai fitting a CARICO TOTALE
                    diramA.lunghezza_calc = diramA.getLunghezza(0);
                    // Example: lunghezza_calc 12 m, La 1.5 m and a raccordo Leq of 2 m give a
                    // tratto length of 15.5 m.
                    itratto1 = ia.addTratto(nijk1, nijk2, (diramA.lunghezza_calc + diramA.La + leqTot), diramA.diametro / 1000, spess / 1000, khw, diramA.getLinkName());
                    diramA.iCalc = Convert.ToString(itratto1);
                    component.addMessage("Diramazione: " + diramA.Nome);
                }
            }

            // Assegno i nodi alle montanti
            if (colList != null)
            {

                // Third pass: each montante is chained from its origin pozzetto through the nodes
                // its diramazioni created, one tratto per step.
                for (int i1 = 1; i1 <= colList.Length; i1++)
                {
                    colM = (csiColonnaMontanteAntincendio)colList[(i1) - 1];
                    int nijk1 = 0;
                    int nijk2 = 0;
                    int itratto1 = 0;

                    if (colM.Origine.Equals("(non assegnato)"))
                    {
                        component.addError(new csiObjectMsgLink("Error: La montante " + colM.Nome + " non ha un'origine assegnata", colM.csiType(), colM.ID));
                        return component.messages;
                    }

                    double x, y, z;
                    // The origin must resolve to a pozzetto; anything else stops the run.
                    csiPozzettoAcquedotto poz = (csiPozzettoAcquedotto)component.getElementoByLinkName(new[] { (int)csiProduct.tipo.POZZETTOACQUEDOTTO }, colM.Origine, false);
                    if (Object.Equals(poz, null))
                    {
                        component.addError(new csiObjectMsgLink("Error: La montante " + colM.Nome + " non ha un'origine errata", colM.csiType(), colM.ID));
                        return component.messages;
                    }
                    // Every montante got a key in colDic earlier, so listIniz is not null; an
                    // empty list means no diramazione starts from this montante, and the run
                    // stops.
                    List<int> listIniz = null;
                    colDic.TryGetValue(colM.getLinkName(), out listIniz);
                    if (listIniz.Count == 0)
                    {
                        component.addError(new csiObjectMsgLink("Error: La montante " + colM.Nome + " non ha nessuna diramazione collegata", colM.csiType(), colM.ID));
                        return component.messages;
                    }
                    // listFina receives the tratto numbers built for this montante, used after the
                    // solve to read its flow and head.
                    List<int> listFina = null;
                    colDic1.TryGetValue(colM.getLinkName(), out listFina);

                    x = colM.getX(0);
                    y = colM.getY(0);
                    z = colM.getZ(0);

                    // The chain starts from the pozzetto's existing node when the condotta pass
                    // created one; otherwise a new node is added at the montante's own
                    // coordinates.
                    ImpAnt.TNodo tmpNodo = ia.findNodo(poz.getLinkName());

                    if (tmpNodo != null)
                    {
                        nijk1 = tmpNodo.num;
                    }
                    else
                    {
                        nijk1 = ia.addNodoQ(x, y, z, 0, coeffRug, colM.getLinkName() + "_" + z.ToString("0.##"));
                    }

                    double lengthTot = 0;

                    // Example: start node 3 and listIniz [7, 9, 12] give tratti 3-7, 7-9 and 9-12,
                    // each with the straight distance between its nodes as length; the list keeps
                    // the order in which diramazioni were processed.
                    for (int i = 1; i <= listIniz.Count; i++)
                    {
                        nijk2 = listIniz[i - 1];
                        // A step whose two nodes coincide adds no tratto, but the chain still
                        // moves on to that node.
                        if (nijk1 != nijk2)
                        {
                            // Calcolo la distanza fra i nodi
                            csiTipologia tipo = colM.getTipologia();
                            if (tipo == null || tipo.Forma2D == null)
                            {
                                component.addError(new csiObjectMsgLink("Error: La montante " + colM.Nome + " non ha nessuna tipologia associata", colM.csiType(), colM.ID));
                                return component.messages;
                            }
                            double spess = tipo.Forma2D.getSpessore(uSdM_L.mm);
                            // The tratto length is the distance between the two nodes as given by
                            // getDistNodi, and the sum is kept as the montante's computed length.
                            double d = ia.getDistNodi(nijk1, nijk2);
                            lengthTot += d;
                            double khw = tipo.getParameter("Khw");
                            if (khw == 0)
                            {
                                khw = 120;
                                component.addWarning(new csiObjectMsgLink("Coefficiente C di Hazen-William non corretto: utilizzato default=120", condA.csiType(), condA.ID));
                            }
                            // Each segment is named after the montante plus its position in the
                            // list, for example "COL1_0", "COL1_1".
                            itratto1 = ia.addTratto(nijk1, nijk2, d, colM.diametro / 1000, spess / 1000, khw, colM.getLinkName() + "_" + Convert.ToString(i - 1));
                            // iCalc for a montante holds tratto numbers joined by ";", for example
                            // "4;5;6", unlike the single number kept for other elements.
                            if (i > 1)
                                colM.iCalc += ";";
                            listFina.Add(itratto1);
                            colM.iCalc += Convert.ToString(itratto1);

                            component.addMessage("Montante: " + colM.Nome + " tratto" + Convert.ToString(i));

                        }

                        nijk1 = nijk2;
                    }

                    colM.lunghezza_calc = lengthTot;
                }
            }

            try
            {

                // Solves the network built above; any exception from here on is caught below, a
                // log is saved and the run stops with Calcolato still false.
                ia.Calculate();

                // Calcolo la prevalenza minima alla presa per avere il contento assegnato all'idrante più sfavorito
                if (pozz != null)
                {
                    // Design mode, for "Calcola portate": the solver works out the head needed at
                    // the presa and reports the favourable and unfavourable idranti.
                    if (!bVerificaIdranti)
                    {
                        double hh = ia.calcHmin();
                        // Both values are rounded to two decimals first, so 42.004 against 42.0
                        // counts as equal and adds no message.
                        if (Math.Round(hh, 2) > Math.Round(pozz.getVarD("H"), 2))
                        {
                            component.addMessage("Hmin alla presa: " + hh.ToString("0.##") + " mca");
                            component.addMessage("Per verificare l'impianto con questa configurazione occorre aumentare il diametro delle tubazioni");
                            // With AssegnaH on, the presa's H is replaced with the computed
                            // minimum and the network is solved again, so the idrante results
                            // below come from the new head.
                            if (AssegnaH)
                            {
                                component.addMessage("Assegno alla presa il valore calcolato");
                                pozz.setVar("H", hh);
                                ia.Calculate();
                            }
                        }

                        // Totals use the presa head: with presa H = 50, node H = 30 and node z =
                        // 5, total losses are 20 and residual pressure 25; flow goes from l/s to
                        // l/min via Math.Abs and × 60.
                        ImpAnt.TNodo nodoS = ia.getIdranteSfavorito();
                        if (nodoS != null)
                        {
                            IdranteS = nodoS.linkName;
                            IdranteS_Htot = pozz.getVarD("H") - nodoS.H;
                            IdranteS_Pres = nodoS.H - nodoS.z;
                            IdranteS_Q = Math.Abs(nodoS.Q) * 60;
                        }

                        ImpAnt.TNodo nodoF = ia.getIdranteFavorito();
                        if (nodoF != null)
                        {
                            IdranteF = nodoF.linkName;
                            IdranteF_Htot = pozz.getVarD("H") - nodoF.H;
                            IdranteF_Pres = nodoF.H - nodoF.z;
                            IdranteF_Q = Math.Abs(nodoF.Q) * 60;
                        }
                    }
                    else
                    {
                        // Verification mode, for "Bilancia rete": initial tratto flows and head
                        // losses are assigned and the solve is run again with idrante calculation
                        // enabled; the favourable and unfavourable idrante fields stay empty in
                        // this mode.
                        ia.AssegnaTrattiQini();
                        ia.CalcolaPerditeCarico();
                        ia.CalcIdranti = true;
                        ia.Calculate();
                    }
                    // Absolute presa flow turned into l/min; for example -2.5 l/s gives 150.
                    Presa_Q = Math.Abs(pozz.getVarD("Q")) * 60;
                }
                else if (vasca != null && pompP != null && condP != null)
                {

                    // La portata in mandata è quella alla fine del tratto
                    // che rappresenta una pompa o una valvola
                    csiPompa pompa = (csiPompa)pompP;
                    // The pump flow is the solved flow of the condotta that carries the pump, when
                    // it has a tratto number, otherwise its stored Qo.
                    double qx = condP.getVarD("Qo");
                    if (!condP.iCalc.Equals(""))
                    {
                        qx = ia.getTrattoQ(Convert.ToInt16(condP.iCalc));
                    }

                    if (!bVerificaIdranti)
                    {
                        double hh = ia.calcHmin();
                        // The same rounded comparison as for the presa, this time against the
                        // pump's stored H.
                        if (Math.Round(hh, 2) > Math.Round(pompa.getVarD("H"), 2))
                        {
                            component.addMessage("Hmin alla pompa: " + hh.ToString("0.##") + " mca");
                            if (AssegnaH)
                            {
                                component.addMessage("Assegno alla pompa una curva compatibile");
                                csiTipologia tipo = pompa.getTipologia();
                                if (tipo == null)
                                {
                                    component.addError(string.Format("La pompa {0} non ha una tipologia assegnata", pompa.Nome));
                                    return component.messages;
                                }
                                // The curve is replaced with one point "Q#H" formatted to two
                                // decimals, for example "2.5#45.3", and the network is solved
                                // again.
                                tipo.setParameter("CurvaPompa", qx.ToString("0.##") + "#" + hh.ToString("0.##"));
                                component.addMessage(string.Format("Punto di funzionamento della pompa: Q[l/s]={0:0.##} H[m]={1:0.##}", qx, hh));
                                ia.Calculate();
                            }
                        }
                        // The pump's working point is stored as the flow qx and the head read from
                        // its curve at that flow.
                        pompa.setVar("Q", qx);
                        pompa.setVar("H", pompa.getHPompa(qx));

                        ImpAnt.TNodo nodoS = ia.getIdranteSfavorito();
                        if (nodoS != null)
                        {
                            IdranteS = nodoS.linkName;
                            // For pumps, totals are measured from the tipologia's H parameter
                            // instead of the presa head.
                            IdranteS_Htot = pompa.getTipologia().getParameter("H") - nodoS.H;
                            IdranteS_Pres = nodoS.H - nodoS.z;
                            IdranteS_Q = Math.Abs(nodoS.Q) * 60;
                        }

                        ImpAnt.TNodo nodoF = ia.getIdranteFavorito();
                        if (nodoF != null)
                        {
                            IdranteF = nodoF.linkName;
                            IdranteF_Htot = pompa.getTipologia().getParameter("H") - nodoF.H;
                            IdranteF_Pres = nodoF.H - nodoF.z;
                            IdranteF_Q = Math.Abs(nodoF.Q) * 60;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // The error text goes to the messages, and the solver log is still written to the
                // temp path under the active file name before returning.
                component.addError("Errore interno di calcolo: " + e.Message);
                // Salvo un file di log
                ia.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
                return component.messages;
            }
            // Salvo un file di log
            ia.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");

            // Reimposto le portate nelle condotte
            if (condList != null)
            {
                // Write-back for condotte: head at both ends, head drop, flow and velocity come
                // from the tratto whose number was stored in iCalc; Convert.ToInt16 throws for
                // values above 32767.
                for (int iCond = 1; iCond <= condList.Length; iCond++)
                {
                    condA = (csiCondottaAntincendio)condList[(iCond) - 1];
                    if (!condA.iCalc.Equals(""))
                    {
                        int nCond = Convert.ToInt16(condA.iCalc);
                        condA.HIni = ia.getTrattoHIni(nCond);
                        condA.HEnd = ia.getTrattoHEnd(nCond);
                        condA.DH = condA.HIni - condA.HEnd;
                        condA.Qo = ia.getTrattoQ(nCond);
                        condA.setVar("V", ia.getTrattoV(nCond));

                        // An origin pozzetto takes the flow if it is a presa, or the start head if
                        // it is an erogazione.
                        csiPozzettoAcquedotto pozza = (csiPozzettoAcquedotto)component.getElementoByLinkName(new[] { (int)csiProduct.tipo.POZZETTOACQUEDOTTO }, condA.Origine, false);
                        if (pozza != null)
                        {
                            if (pozza.Funzione.Equals("presa"))
                                pozza.setVar("Q", condA.Qo);
                            else if (pozza.Funzione.Equals("erogazione"))
                                pozza.setVar("H", condA.HIni);
                        }
                        // A recapito that is an erogazione pozzetto or an external idrante takes
                        // the end head of the condotta.
                        csiElement elem = (csiElement)component.getElementoByLinkName(new[] { (int)csiProduct.tipo.POZZETTOACQUEDOTTO, (int)csiProduct.tipo.IDRANTEANTINCENDIOESTERNO }, condA.Recapito, false);
                        if (elem != null)
                        {
                            if (elem.csiType() == (int)csiProduct.tipo.POZZETTOACQUEDOTTO)
                            {
                                if (elem.getVarS("Funzione").Equals("erogazione"))
                                    elem.setVar("H", condA.HEnd);
                            }
                            else if (elem.csiType() == (int)csiProduct.tipo.IDRANTEANTINCENDIOESTERNO)
                            {
                                elem.setVar("H", condA.HEnd);
                            }
                        }
                    }
                }
            }
            // Reimposto le portate nelle diramazioni
            if (diramList != null)
            {
                // Write-back for diramazioni; only an internal idrante at the recapito gets the
                // end head, and orig is looked up but not used.
                for (int iCond = 1; iCond <= diramList.Length; iCond++)
                {
                    diramA = (csiDiramazioneAntincendio)diramList[(iCond) - 1];
                    if (!diramA.iCalc.Equals(""))
                    {
                        int nCond = Convert.ToInt16(diramA.iCalc);
                        diramA.HIni = ia.getTrattoHIni(nCond);
                        diramA.HEnd = ia.getTrattoHEnd(nCond);
                        diramA.Qo = ia.getTrattoQ(nCond);
                        diramA.setVar("V", ia.getTrattoV(nCond));

                        csiProduct orig = (csiProduct)component.getElementoByLinkName(new[] { (int)csiProduct.tipo.POZZETTOACQUEDOTTO, (int)csiProduct.tipo.COLONNAMONTANTE, (int)csiProduct.tipo.RACCORDO }, diramA.Origine, false);
                        csiProduct recap = (csiProduct)component.getElementoByLinkName(new[] { (int)csiProduct.tipo.RACCORDO, (int)csiProduct.tipo.IDRANTEANTINCENDIOINTERNO }, diramA.Recapito, false);
                        if (recap != null)
                        {
                            if (recap.csiType() == (int)csiProduct.tipo.IDRANTEANTINCENDIOINTERNO)
                            {
                                recap.setVar("H", diramA.HEnd);
                            }
                        }
                    }
                }
            }
            // Reimposto le portate nelle montanti
            if (colList != null)
            {
                // A montante is split into several tratti, so it reports the largest flow among
                // them; HIni is compared against its current value, which is not reset in this
                // loop.
                for (int iCond = 1; iCond <= colList.Length; iCond++)
                {
                    colM = (csiColonnaMontanteAntincendio)colList[(iCond) - 1];
                    colM.Qo = 0;
                    List<int> listiFina = null;
                    if (colDic1.TryGetValue(colM.getLinkName(), out listiFina))
                    {
                        foreach (int ind2 in listiFina)
                        {
                            // Prendo il valore di portata dalla tratta del calcolo più grande
                            double q = ia.getTrattoQ(ind2);
                            if (q > colM.Qo)
                                colM.Qo = q;
                            double htratta = ia.getTrattoHIni(ind2);
                            if (htratta > colM.HIni)
                                colM.HIni = htratta;
                        }
                    }
                }
            }

            // Reimposto le pressioni ai pozzetti e idranti
            if (pozzList != null)
            {
                // Presa pozzetti receive only their node flow, because their head was an input;
                // every other pozzetto receives both head and flow.
                for (int iPoz = 1; iPoz <= pozzList.Length; iPoz++)
                {
                    pozzA = (csiPozzettoAcquedotto)pozzList[(iPoz) - 1];
                    if (!pozzA.iCalc.Equals(""))
                    {
                        int nPoz = Convert.ToInt16(pozzA.iCalc);
                        if (pozzA.Funzione.Equals("presa"))
                            pozzA.setVar("Q", ia.getNodoQ(nPoz));
                        else
                        {
                            pozzA.setVar("H", ia.getNodoH(nPoz));
                            pozzA.setVar("Q", ia.getNodoQ(nPoz));
                        }
                    }
                }
            }
            if (idrantListI != null)
            {
                for (int i = 1; i <= idrantListI.Length; i++)
                {
                    // Only enabled idranti are in this list; each gets its flow in l/min, its
                    // head, the idrante height from getQuotaIdrante, and residual pressures as
                    // head minus qt and head minus qidr.
                    idranteI = (csiIdranteAntincendioInterno)idrantListI[(i) - 1];
                    if (!idranteI.iCalc.Equals(""))
                    {
                        int n = Convert.ToInt16(idranteI.iCalc);
                        idranteI.setVar("Q", ia.getNodoQ(n) * 60);
                        idranteI.setVar("H", ia.getNodoH(n));
                        idranteI.setVar("qidr", idranteI.getQuotaIdrante());
                        idranteI.setVar("pt", idranteI.H - idranteI.qt);
                        idranteI.setVar("pidr", idranteI.H - idranteI.qidr);

                    }
                }
            }

            // Raccordi are fetched again here and only those with a node number get the solved
            // head.
            raccList = component.getObjects((int)csiProduct.tipo.RACCORDOCOLLETTORE);
            if (raccList != null)
            {
                for (int iRacc = 1; iRacc <= raccList.Length; iRacc++)
                {
                    raccA = (csiRaccordoAntincendio)raccList[(iRacc) - 1];
                    if (!raccA.iCalc.Equals(""))
                    {
                        int n = Convert.ToInt16(raccA.iCalc);
                        raccA.setVar("H", ia.getNodoH(n));
                    }
                }
            }

            if (idrantListE != null)
            {
                for (int i = 1; i <= idrantListE.Length; i++)
                {
                    idranteE = (csiIdranteAntincendioEsterno)idrantListE[(i) - 1];
                    if (!idranteE.iCalc.Equals(""))
                    {
                        // External idranti get flow in l/min and head, then their own verification
                        // runs, and a failure adds a warning linked to the idrante.
                        int n = Convert.ToInt16(idranteE.iCalc);
                        idranteE.setVar("Q", ia.getNodoQ(n) * 60);
                        idranteE.setVar("H", ia.getNodoH(n));

                        // verifico
                        csiVerifica verifica = idranteE.getVerifica(0);
                        if (!Object.Equals(verifica, null) && !verifica.bResult)
                            component.addWarning("Warning: " + idranteE.getLinkName() + " " + verifica.status, idranteE.csiType(), idranteE.ID);

                    }
                }
            }

            // Plant summary: with a presa, Pacq stores the absolute value of the presa H passed
            // through SdM.Convert from mmH2O to bar, and Presa_Q stores its flow in l/min.
            if (pozz != null)
            {
                setVar("Pacq", Math.Abs(SdM.Convert(uSdM.mmH2O, uSdM.bar, pozz.getVarD("H"))));
                Presa_Q = Math.Abs(pozz.getVarD("Q")) * 60;
                component.addMessage("Alla presa: Q=" + ExtConvert.ToString(Presa_Q) + " l/min H=" + ExtConvert.ToString(Pacq) + " mca");
            }
            else if (vasca != null && pompP != null && condP != null)
            {
                // With a pump, the reserve volume comes from the vasca, and pump flow (l/min) and
                // head come from the pump.
                setVar("VolRiserva", vasca.getVarD("Volume"));
                setVar("Qpompe", ((csiPompa)pompP).getVarD("Q") * 60);
                setVar("Hpompe", Math.Abs(((csiPompa)pompP).getVarD("H")));

                // Example: tServizio = 60 min and Qpompe = 300 l/min give Vmin = 18 m³; with
                // VolRiserva = 12 m³ the rule below gives Qint = (18 - 12) × 1000 / 60 = 100
                // l/min, and with VolRiserva ≥ 18 it gives 0. When tServizio is 0 and the reserve
                // is short, Qint keeps its previous value.
                setVar("Vmin", tServizio * Qpompe / 1000);
            }

            // Se non c'è abbastanza riserva per l'autonomia assegno una portata di tentativo pari alla 
            // portata di mandata distribuita sulla durata richiesta
            // altrimenti (riserva > 0) calcolo la portata per reintegrare la differenza nel tempo richiesto
            if (VolRiserva >= Vmin)
                setVar("Qint", 0);
            else if (tServizio > 0)
                setVar("Qint", (Vmin - VolRiserva) * 1000 / tServizio);

            component.executeProcess = (int)csiTaskManager.process.TASK_COMPLETE;
            component.executeProcessLabel = "";

            // The closing summary line counts the warnings and errors added during this run.
            int warnings = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int errors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (warnings > 0 || errors > 0)
                component.addWarning("WARNING(" + Convert.ToString(warnings) + ") ERROR(" + Convert.ToString(errors) + "): sono presenti warning/errori");
            else
                component.addWarning("Verifica eseguita");
            // Only a run that reaches this point marks the plant as calculated.
            Calcolato = true;

            return component.messages;
        }

        /// <summary>
        /// Takes the base commands, drops "Verifica" and "Disegna schema", and adds "Calcola
        /// portate" bound to this plant object.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();

            commands.Remove("Verifica");
            commands.Remove("Disegna schema");

            csiActionCommand command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            // The command number is one more than the number of commands left after the removals.
            command.cmd = commands.Count + 1;
            command.ot_type = (int)csiProduct.tipo.IMPIANTOANTINCENDIO;
            command.objID = 1;
            command.icon = (int)csiIcons.tipo.CALCOLA;
            command.bDataEditView = true;
            command.bDataListView = true;
            command.title = "Calcola portate";
            command.bDataTreeView = false;
            commands.Add(command.title, command);
            return commands;
        }

        /// <summary>
        /// Maps the action number back to its command key and handles the two calculation commands
        /// here; all other keys go to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);

            if (cmdKey.Equals("Calcola portate"))
            {
                // The flag is set before resetCalcolo and the process start, because calculate
                // reads it to choose between design and verification.
                bVerificaIdranti = false;
                updateIdranti();
                resetCalcolo();
                csiActionCommand command = new csiActionCommand(component, sender);
                command.CalculateProcess("Calcola portate", new executeProcess2DelegateI(calculate), 0);
                return true;
            }
            if (cmdKey.Equals("Bilancia rete"))
            {
                // "Bilancia rete" runs the same calculate with the verification flag set; the key
                // is matched only if the command list returned by getCommands contains it.
                bVerificaIdranti = true;
                updateIdranti();
                resetCalcolo();
                csiActionCommand command = new csiActionCommand(component, sender);
                command.CalculateProcess("Bilancia rete", new executeProcess2DelegateI(calculate), 0);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Builds the same template path as getDocumentTemplate and prints only for index 1; it
        /// always returns an empty string.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string path = component.getOutputPath();
            string template = path + component.getModelExt().Substring(1) + "\\object.Template." + Convert.ToString(index) + "a.docx";
            if (!TipoAlimentazione.Equals("acquedotto"))
            {
                template = path + component.getModelExt().Substring(1) + "\\object.Template." + Convert.ToString(index) + "b.docx";
            }

            csiActionCommand command = new csiActionCommand(component, this);
            if (index == 1)
                command.PrintProcess(title, printRelazioneCalcolo, template, mode);

            return "";
        }

        /// <summary>
        /// Fills the template with the plant data and returns the path of the file it produced, or
        /// "" if the user stops or the template does not open.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            // A plant not yet calculated can still be printed, but only after the user agrees.
            if (!Calcolato)
            {
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?"))
                    return "";
            }

            // Tipologia usage is refreshed first, both on the component and on its tipologie
            // component when there is one, so the report lists the tipologie in use.
            component.UpdateUtilizzoTipologie();
            if (!Object.Equals(component.cmpTipologie, null))
                component.cmpTipologie.UpdateUtilizzoTipologie();

            csiPrintDocument doc = new csiPrintDocument(component, objectName(), 1);
            if (!doc.open(template)) return "";

            // mode 0 is for viewing and uses the configured view format, pdf by default; any other
            // mode uses the edit format, docx by default.
            if (mode == 0)
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string path = component.getActiveFileName((int)csiUtil.eFileInfo.PATH);
            string fname2 = component.getActiveFileName((int)csiUtil.eFileInfo.FILENAME);
            // The output sits next to the active file, for example "Progetto.Relazione di
            // calcolo.pdf".
            string filename2 = path + fname2 + ".Relazione di calcolo." + doc.formatExt;

            // Template processing runs in this order: conditional blocks, block expansion, tables,
            // text conversion, with progress set to 30, 60, 80 and 100.
            doc.open(template);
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
                // The generated file is copied over any existing report and the temporary output
                // is deleted; if either step fails, the path of the temporary output is returned
                // instead.
                System.IO.File.Copy(doc.getOutput(), filename2, true);
                System.IO.File.Delete(doc.getOutput());
                return filename2;
            }
            catch
            {
                return doc.getOutput();
            }
        }

        /// <summary>
        /// Tipo di attività
        /// </summary>
        [Description("Tipo di attività"), Category(catGenerale)]
        public string Attività { get => getVarS("Attività"); set => setVar("Attività", value); }
        /// <summary>
        /// Normativa di riferimento
        /// </summary>
        [Description("Normativa specifica di riferimento oltre alla UNI 10779"), Category(catGenerale)]
        public string Normativa { get => getVarS("Normativa"); set => setVar("Normativa", value); }
        /// <summary>
        /// Livello di rischio
        /// </summary>
        [DisplayName("Livello di rischio")]
        [Description("Livello di rischio come da UNI 10779\nLivelle1: rischio basso\nLivello2: rischio medio\nLivello3: rischio alto"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string LivelloRischio { get => getCheckString("LivelloRischio", _LivelloRischio[0]); set => setVar("LivelloRischio", value); }

        /// <summary>
        /// Restricted by objStringConverter to the two network kinds; the first one is used as the
        /// fallback value.
        /// </summary>
        [DisplayName("Impianto ad idranti")]
        [Description("Impianto idranti")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoImpiantoIdranti { get => getCheckString("TipoImpiantoIdranti", _TipoImpiantoIdranti[0]); set => setVar("TipoImpiantoIdranti", value); }

        /// <summary>
        /// Controls which fields getHideProperties hides and which template letter, "a" or "b",
        /// getDocumentTemplate and printDocument choose; the fallback is "acquedotto".
        /// </summary>
        [DisplayName("Alimentazione")]
        [Description("Modalità di alimentazione della rete\nAcquedotto: impostare una presa a H assegnata\nPompaggio: impostare una vasca e una condotta con una pompa installata")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoAlimentazione
        {
            get
            {
                return getCheckString("TipoAlimentazione", _TipoAlimentazione[0]);
            }
            set
            {
                setVar("TipoAlimentazione", value);
            }
        }

        /// <summary>
        /// Passed straight to the solver in calculate; init turns a zero into 1.
        /// </summary>
        [DisplayName("Coefficiente tubi usati")]
        [Description("Coefficiente che tiene conto dell'usura dei tubi:\r\n-pari a 1 se i tubi sono nuovi\r\n-minore di 1 in caso di tubi usati tale che Kusato=Knuovo*Coeff\nSi può considerare dopo 5-10 anni una riduzione del coefficiente del 30% ovvero assegnare un valore di 0.7")]
        [Category(catProgetto)]
        public double CoeffTubiUsati { get => getVarD("CoeffTubiUsati"); set => setVar("CoeffTubiUsati", value); }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Description("Velocità massima nelle condotte")]
        [Category(catProgetto)]
        public double Vmax { get => getVarD("Vmax"); set => setVar("Vmax", value); }

        [SdMAttribute(uSdM.kPa_m, uSdM.kPa_m)]
        [Description("Perdita di carico massima ammissibile nelle tubazioni")]
        [Category(catProgetto)]
        public double DHmax { get => getVarD("DHmax"); set => setVar("DHmax", value); }

        /// <summary>
        /// When true, calculate overwrites the presa H or the pump curve with the computed minimum
        /// head and solves again.
        /// </summary>
        [DisplayName("Assegna H automatico")]
        [Description("Assegnazione del valore H di presa/pompa in modo automatico")]
        [Category(catProgetto)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool AssegnaH { get => getVarB("AssegnaH"); set => setVar("AssegnaH", value); }

        /// <summary>
        /// Read-only here; calculate writes it with setVar from the presa head.
        /// </summary>
        [SdMAttribute(uSdM.bar, uSdM.bar)]
        [DisplayName("Pressione disponibile")]
        [Description("Pressione disponibile all'acquedotto")]
        [Category(catAcquedotto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pacq { get => getVarD("Pacq"); }

        /// <summary>
        /// Written by calculate as the absolute presa flow in l/min, and zeroed by resetCalcolo.
        /// </summary>
        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata")]
        [Description("Portata totale erogata alla presa in funzione degli idranti contemporaneamente funzionanti\nLa normativa impone la portata necessaria in relazione al rischio dell'attività ed al carico di incendio")]
        [Category(catAcquedotto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Presa_Q { get => getVarD("Presa_Q"); set => setVar("Presa_Q", value); }

        /// <summary>
        /// Read-only; calculate stores the pump flow times 60, which is also the input for Vmin.
        /// </summary>
        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata pompe")]
        [Description("Portata massima del gruppo di pompaggio")]
        [Category(catGruppoPompaggio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpompe { get => getVarD("Qpompe"); }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Prevalenza pompe")]
        [Description("Prevalenza del gruppo di pompaggio")]
        [Category(catGruppoPompaggio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hpompe { get => getVarD("Hpompe"); }


        /// <summary>
        /// Duration in minutes used to derive Vmin and Qint; when it is 0, Qint is not recomputed
        /// for a short reserve.
        /// </summary>
        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Durata servizio")]
        [Description("Durata minima del servizio")]
        [Category(catRiservaIdrica)]
        public double tServizio { get => getVarD("tServizio"); set => setVar("tServizio", value); }

        /// <summary>
        /// Computed by calculate as tServizio × Qpompe / 1000 (min × l/min / 1000 gives m³).
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo")]
        [Description("Capacità minima della riserva idrica")]
        [Category(catRiservaIdrica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin { get => getVarD("Vmin"); }

        /// <summary>
        /// Copied from the first vasca's Volume on a pumped run.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume disponibile")]
        [Description("Capacità della riserva idrica")]
        [Category(catRiservaIdrica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VolRiserva { get => getVarD("VolRiserva"); }

        /// <summary>
        /// Zero when VolRiserva covers Vmin; otherwise the shortfall in litres spread over
        /// tServizio minutes.
        /// </summary>
        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata di reintegro")]
        [Description("Portata di reintegro")]
        [Category(catRiservaIdrica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qint { get => getVarD("Qint"); }

        /// <summary>
        /// Link name of the idrante node the solver reports as least favourable; cleared by
        /// resetCalcolo and filled only in design mode.
        /// </summary>
        [DisplayName("Idrante")]
        [Description("Idrante più sfavorito")]
        [Category(catIdranteSfavorito)]
        public string IdranteS { get => getVarS("IdranteS"); set => setVar("IdranteS", value); }

        /// <summary>
        /// Presa head, or pump tipologia H, minus the node head.
        /// </summary>
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Perdite totali")]
        [Description("Perdite totali all'idrante più sfavorito")]
        [Category(catIdranteSfavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteS_Htot { get => getVarD("IdranteS_Htot"); set => setVar("IdranteS_Htot", value); }

        /// <summary>
        /// Node head minus node height z.
        /// </summary>
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Pressione residua")]
        [Description("Pressione residua all'idrante più sfavorito")]
        [Category(catIdranteSfavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteS_Pres { get => getVarD("IdranteS_Pres"); set => setVar("IdranteS_Pres", value); }

        /// <summary>
        /// Absolute node flow multiplied by 60.
        /// </summary>
        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata")]
        [Description("Portata all'idrante più sfavorito")]
        [Category(catIdranteSfavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteS_Q { get => getVarD("IdranteS_Q"); set => setVar("IdranteS_Q", value); }

        /// <summary>
        /// The favourable idrante fields follow the same rules as the unfavourable ones, using the
        /// node the solver reports as most favourable.
        /// </summary>
        [DisplayName("Idrante")]
        [Description("Idrante più favorito")]
        [Category(catIdranteFavorito)]
        public string IdranteF { get => getVarS("IdranteF"); set => setVar("IdranteF", value); }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Perdite totali")]
        [Description("Perdite totali all'idrante più favorito")]
        [Category(catIdranteFavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteF_Htot { get => getVarD("IdranteF_Htot"); set => setVar("IdranteF_Htot", value); }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Pressione residua")]
        [Description("Pressione residua all'idrante più favorito")]
        [Category(catIdranteFavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteF_Pres { get => getVarD("IdranteF_Pres"); set => setVar("IdranteF_Pres", value); }

        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata")]
        [Description("Portata all'idrante più favorito")]
        [Category(catIdranteFavorito)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IdranteF_Q { get => getVarD("IdranteF_Q"); set => setVar("IdranteF_Q", value); }
    }

}
