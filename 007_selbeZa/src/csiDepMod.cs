/*
 * Builds and runs the model of a treatment plant. It registers the plant, network and
 * treatment-stage object types and creates instances on demand from a type code. On load it allows
 * one instance of each stage, and it lets stage nodes be added only when the plant's matching flag
 * is on. calculate takes the plant at index 1 and recalculates each enabled stage of the water
 * line in a fixed order, writing a text report through addMessage. Along the way it totals
 * installed power, annual energy and footprint, and sets flows on the pipes linking the stages. It
 * ends with outlet concentrations and five limit checks, all stored on the plant as named
 * variables.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiDepMod : csiComponent
    {
        #region construction
        /// <summary>
        /// Both references are filled lazily by checkModel and stay null until it runs; calculate
        /// does not read them and fetches the plant itself.
        /// </summary>
        private csiTerritorio territorio = null;
        private csiImpiantoDepurazione impianto = null;
        /// <summary>
        /// Passes the path and an empty second argument to the base component; the object types are
        /// added later by registerObjects.
        /// </summary>
        public csiDepMod(string path)
            : base(path, "")
        {
        }
        /// <summary>
        /// The order is base types, this component's own types, subcomponent types, then the data
        /// set and wizard data. createDataSet is called only once every registration, including
        /// each subcomponent's, has run.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            //registro gli oggetti di questo componente
            registerObject(new csiImpiantoDepurazione(this));
            registerObject(new csiCollettoreScarico(this));
            registerObject(new csiPozzettoFogna(this));
            registerObject(new csiPozzettoAcquedotto(this));
            registerObject(new csiCondotta(this));
            registerObject(new csiSollevamento(this));
            registerObject(new csiScaricatore(this));
            registerObject(new csiVascaAccumulo(this));
            registerObject(new csiDepGrigliatura(this));
            registerObject(new csiDepDissabbiatura(this));
            registerObject(new csiDepSollevamento(this));
            registerObject(new csiDepSedimentazionePrimaria(this));
            registerObject(new csiDepOssidazione(this));
            registerObject(new csiDepFiltroPercolatore(this));
            registerObject(new csiDepSedimentazioneSecondaria(this));
            registerObject(new csiDepClorazione(this));
            registerObject(new csiDepContattoStabilizzazione(this));
            registerObject(new csiDepPreispessimento(this));
            registerObject(new csiDepDigestioneAerobica(this));
            registerObject(new csiDepDigestioneAnaerobica(this));
            registerObject(new csiDepStabilizzazioneChimica(this));
            registerObject(new csiDepNormativa(this));
            registerObject(new csiDepLimiti(this));
            // Any existing wizard data is dropped here, so a fresh csiWizardDataImpianto is built
            // further down once the data set exists, unless something in between has already
            // assigned one.
            if (!Object.Equals(wizardData, null))
                wizardData = null;
            // Each subcomponent is pointed at this component through setComponent before it
            // registers its own objects; null entries in the list are skipped.
            foreach (ISubComponent c in subComponents)
            {
                if (!Object.Equals(c, null))
                {
                    c.setComponent(this);
                    c.registerObjects();
                }
            }
            // Placed after every registerObject call, own and subcomponent, so all types
            // registered so far precede the data set.
            createDataSet();
            // Only created when still null; after the reset above this normally means a new
            // instance tied to this component.
            if (Object.Equals(wizardData, null))
                wizardData = new csiWizardDataImpianto(this);
            // Every registration pass replaces the warnings list with an empty one.
            warnings = new List<csiObjectMsgLink>();

        }
        /// <summary>
        /// Turns a numeric type code into a new instance for the given index. Treatment-stage types
        /// get a third constructor argument of true, and ot_scaricatore is built without the index.
        /// Codes not listed, including ot_condotta, go to the base implementation, which is also
        /// the only place bInit is used. Example: ot_imp_clorazione with index 2 gives new
        /// csiDepClorazione(this, 2, true), followed by createDataRow.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject retVal = null;

            switch ((objects)ot_type)
            {
                case objects.ot_impiantoDepur:
                    retVal = new csiImpiantoDepurazione(this, index);
                    break;

                case objects.ot_colScarico:
                    retVal = new csiCollettoreScarico(this, index);
                    break;

                case objects.ot_pozzettoFogna:
                    retVal = new csiPozzettoFogna(this, index);
                    break;

                case objects.ot_vascaAccumulo:
                    retVal = new csiVascaAccumulo(this, index);
                    break;

                case objects.ot_scaricatore:
                    retVal = new csiScaricatore(this);
                    break;

                case objects.ot_sollevamento:
                    retVal = new csiSollevamento(this, index);
                    break;

                case objects.ot_imp_griglie:
                    retVal = new csiDepGrigliatura(this, index, true);
                    break;
                case objects.ot_imp_vasca_sab:
                    retVal = new csiDepDissabbiatura(this, index, true);
                    break;
                case objects.ot_imp_sollevamento:
                    retVal = new csiDepSollevamento(this, index, true);
                    break;
                case objects.ot_imp_sedimentazione1:
                    retVal = new csiDepSedimentazionePrimaria(this, index, true);
                    break;
                case objects.ot_imp_impianto_biologico:
                    retVal = new csiDepOssidazione(this, index, true);
                    break;
                case objects.ot_imp_sedimentazione2:
                    retVal = new csiDepSedimentazioneSecondaria(this, index, true);
                    break;
                case objects.ot_imp_clorazione:
                    retVal = new csiDepClorazione(this, index, true);
                    break;
                case objects.ot_impStabAC:
                    retVal = new csiDepContattoStabilizzazione(this, index, true);
                    break;
                case objects.ot_impPreisp:
                    retVal = new csiDepPreispessimento(this, index, true);
                    break;
                case objects.ot_impStabAerob:
                    retVal = new csiDepDigestioneAerobica(this, index, true);
                    break;
                case objects.ot_impStabAn:
                    retVal = new csiDepDigestioneAnaerobica(this, index, true);
                    break;
                case objects.ot_impStabChim:
                    retVal = new csiDepStabilizzazioneChimica(this, index, true);
                    break;
                case objects.ot_impnormativa:
                    retVal = new csiDepNormativa(this, index);
                    break;
                default:
                    retVal = base.getObject(ot_type, index, bInit);
                    break;
            }
            // The data row is created for every non-null result, including objects returned by the
            // base class; a null result is returned as is.
            if (!Object.Equals(retVal, null))
                retVal.createDataRow();

            return retVal;
        }
        /// <summary>
        /// After the base load, each stage type is limited to a single object, including one type
        /// given only by its number. The plant at index 1 then becomes both the current object and
        /// mainObject.
        /// </summary>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj((int)objects.ot_impiantoDepur);
            checkSingleObj((int)objects.ot_impnormativa);
            checkSingleObj(293);
            checkSingleObj((int)objects.ot_imp_griglie);
            checkSingleObj((int)objects.ot_imp_vasca_sab);
            checkSingleObj((int)objects.ot_imp_sollevamento);
            checkSingleObj((int)objects.ot_imp_sedimentazione1);
            checkSingleObj((int)objects.ot_imp_impianto_biologico);
            checkSingleObj((int)objects.ot_imp_biofiltri);
            checkSingleObj((int)objects.ot_imp_sedimentazione2);
            checkSingleObj((int)objects.ot_imp_clorazione);
            checkSingleObj((int)objects.ot_impStabAC);
            checkSingleObj((int)objects.ot_impPreisp);
            checkSingleObj((int)objects.ot_impStabAerob);
            checkSingleObj((int)objects.ot_impStabAn);
            checkSingleObj((int)objects.ot_impStabChim);

            setCurrentObject((int)objects.ot_impiantoDepur, 1);
            mainObject = getObject((int)objects.ot_impiantoDepur, 1);
            // Clearing the flag last means the load-time checks and object lookups above do not
            // leave the model marked as modified.
            setModified(false);
        }

        /// <summary>
        /// The base schema is set up first, then each non-null subcomponent initialises its own.
        /// </summary>
        public override void initializeAccessSchema(string schemaName)
        {
            base.initializeAccessSchema(schemaName);
            foreach (ISubComponent rs in subComponents)
                if (!Object.Equals(rs, null))
                    rs.initializeAccessSchema();
        }
        /// <summary>
        /// Fixed identification values reported to the host; getCodeApp only converts the codeApp
        /// member to int.
        /// </summary>
        public override string getVersion()
        {
            return "1.0.1";
        }
        public override string getInfo()
        {
            return "ImpiantoDepurazione";
        }
        public override int getCodeApp()
        {
            return (int)codeApp;
        }
        public override string getDriverName()
        {
            return "DepMod";
        }
        public override int getRootImage()
        {
            return 1311;
        }
        /// <summary>
        /// Looks the main object up by a raw type code at index 1; canAddNode casts whatever this
        /// returns to csiImpiantoDepurazione.
        /// </summary>
        public override csiObject getMainObject()
        {
            return getObject(5037, 1);
        }
        /// <summary>
        /// Each optional stage node is allowed only if the plant's flag for that stage is true.
        /// Example: a node of type ot_impPreisp when Preispessimento is false returns false,
        /// whatever the base rule says.
        /// </summary>
        public override bool canAddNode(csiDataNode node)
        {
            // A direct cast, so a main object of another type throws InvalidCastException; a null
            // result skips all the flag checks.
            csiImpiantoDepurazione imp = (csiImpiantoDepurazione)getMainObject();
            if (!object.Equals(imp, null))
            {
                if (node.ot_type == (int)objects.ot_imp_biofiltri)
                    return imp.FiltriPercolatori;
                if (node.ot_type == (int)objects.ot_imp_strippaggio_azoto)
                    return imp.StrippaggioAzoto;
                if (node.ot_type == (int)objects.ot_imp_disoleazione)
                    return imp.Disoleazione;
                if (node.ot_type == (int)objects.ot_imp_sfioratore)
                    return imp.Sfioratore;
                if (node.ot_type == (int)objects.ot_imp_sedimentazione1)
                    return imp.SedimentazionePrimaria;
                if (node.ot_type == (int)objects.ot_imp_sedimentazione2)
                    return imp.SedimentazioneSecondaria;
                if (node.ot_type == (int)objects.ot_impPreisp)
                    return imp.Preispessimento;
                if (node.ot_type == (int)objects.ot_impStabChim)
                    return imp.StabilizzazioneChimica;
                if (node.ot_type == (int)objects.ot_impStabAerob)
                    return imp.DigestioneAerobica;
                if (node.ot_type == (int)objects.ot_impStabAn)
                    return imp.DigestioneAnaerobica;
                if (node.ot_type == (int)objects.ot_impStabAC)
                    return imp.ContattoStabilizzazione;
                if (node.ot_type == (int)objects.ot_imp_denitrificazione)
                    return imp.Denitrificazione;
                if (node.ot_type == (int)objects.ot_imp_impianto_biologico)
                    return imp.Ossidazione;
            }
            // Reached for node types not listed above, or when there is no main object.
            return base.canAddNode(node);
        }
        /// <summary>
        /// All actions are handled by the base implementation.
        /// </summary>
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand cmd = new csiActionCommand(this, sender);
            base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

        #region Modeler
        /// <summary>
        /// Each reference is fetched only while null, so later calls reuse the same plant (index 1)
        /// and territory (ot_termine, index 1) instances.
        /// </summary>
        public void checkModel()
        {
            if (Object.Equals(impianto, null))
                impianto = (csiImpiantoDepurazione)getObject((int)objects.ot_impiantoDepur, 1);
            if (Object.Equals(territorio, null))
                territorio = (csiTerritorio)getObject((int)objects.ot_termine, 1);
        }
        #region check
        /// <summary>
        /// The list is cleared first, and the confirmation line is added only if no message remains
        /// afterwards. The returned list is the component's own messages collection.
        /// </summary>
        public List<csiObjectMsgLink> check()
        {
            clearMessages();
            if (getCountMessages() == 0)
                addMessage("controllo impianto effettuato");
            return messages;
        }
        #endregion
        #region calculate
        /// <summary>
        /// The report is built in this order: general data, each enabled water-line stage, pipe
        /// flows, the sludge line, totals, outlet concentrations and limit checks. The returned
        /// list is the shared messages collection.
        /// </summary>
        public List<csiObjectMsgLink> calculate(int mode)
        {
            csiImpiantoDepurazione imp = (csiImpiantoDepurazione)getObject((int)objects.ot_impiantoDepur, 1);
            // Returns null, not an empty list, when there is no plant at index 1, so callers must
            // allow for both.
            if (object.Equals(imp, null)) return null;
            // Runs before any stage reference such as oGrigliatura or oOssidazione is read below.
            imp.setModelObjects();
            clearMessages();
            // Stays false for the whole run and is set to true only at the very end, so an
            // exception part way through leaves it false.
            bCalculate = false;
            addMessage("#### C A R A T T E R I S T I C H E   G E N E R A L I");
            addMessage("Tipo di impianto: " + imp.Tipo);
            addMessage("Tipo di fognatura: " + imp.TipoFognatura);
            addMessage("Abitanti equivalenti: " + imp.ab.ToString());
            addMessage("#### C A R A T T E R I S T I C H E   L I Q U A M I   I N   I N G R E S S O");
            addMessage("Carico idraulico[g/l /(abxd)]: " + imp.Cidr.ToString());
            addMessage("Carico organico[gBDO5 /(abxd)]: " + imp.Co.ToString());


            // Progress value and label for the caller, moving through 30, 80 and 100 as the run
            // goes on.
            executeProcess = 30;
            executeProcessLabel = "Calcolo impianto";

            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";
            addMessage("#### L I N E A   A C Q U E");
            // Running totals, in the units of the summary lines: eneElet in kWh per year, pinst in
            // kW and totsurface in m². Each enabled stage adds its share.
            double eneElet = 0;
            double pinst = 0;
            double totsurface = 0;
            double dhperd = 0;

            // Every stage block runs only when the plant flag is on and the stage reference is
            // non-null. Each calls recalc("@calc") before its results are reported.
            if (imp.Grigliatura && imp.oGrigliatura != null)
            {
                imp.oGrigliatura.recalc("@calc");
                addMessage("#### COMPARTO GRIGLIATURA", imp.oGrigliatura);
                addMessage("Adduzione tubazione [mm]: " + ExtConvert.ToString(imp.oGrigliatura.D) + " pendenza [m/m]: " + ExtConvert.ToString(imp.oGrigliatura.Pendenza));
                addMessage("Verifica Qmax: " + imp.oGrigliatura.Verifica1);
                addMessage("Verifica Vmax: " + imp.oGrigliatura.Verifica2);
                addMessage("Verifica Qnera: " + imp.oGrigliatura.Verifica3);
                addMessage("Verifica a griglia pulita: " + imp.oGrigliatura.Verifica4);
                addMessage("Verifica a griglia sporca: " + imp.oGrigliatura.Verifica5);
                // Screening adds a fixed 0.5 kW of power and 10 m² of surface, and no energy.
                eneElet = eneElet + 0;
                pinst = pinst + 0.5;
                totsurface = totsurface + 10;
            }
            if (imp.Dissabbiatura && imp.oDissabiatura != null)
            {
                imp.oDissabiatura.recalc("@calc");
                addMessage("#### COMPARTO DISSABBIATURA", imp.oDissabiatura);
                addMessage("Adduzione tubazione [mm]: " + ExtConvert.ToString(imp.oDissabiatura.D) + " pendenza [m/m]: " + ExtConvert.ToString(imp.oDissabiatura.Pendenza));
                addMessage("Volume di sedimentazione [mc]: " + ExtConvert.ToString(imp.oDissabiatura.Vol));
                addMessage("LxBxH =>" + ExtConvert.ToString(imp.oDissabiatura.Lung) + "x" + ExtConvert.ToString(imp.oDissabiatura.Larg) + "x" + ExtConvert.ToString(imp.oDissabiatura.Alt));
                addMessage("Verifica tempo di detenzione: " + imp.oDissabiatura.Verifica2);
                addMessage("Verifica carico idrico superficiale: " + imp.oDissabiatura.Verifica3);
                addMessage("Verifica potenza specifica in vasca: " + imp.oDissabiatura.Verifica4);
                // Example: W_vasca 2000 gives 2000 / 1000 + 4 = 6 kW added to the installed power.
                pinst = pinst + (imp.oDissabiatura.W_vasca / 1000 + 4);
                eneElet = eneElet + 0;
                totsurface = totsurface + imp.oDissabiatura.Sup;
            }
            // Unlike the other stages, lifting is not recalculated here. After its energy and
            // footprint are added, its DHs variable is set from the plant's calcPdcFromSollev.
            if (imp.Sollevamento && imp.oSollevamento != null)
            {
                addMessage("#### STAZIONE DI SOLLEVAMENTO", imp.oSollevamento);
                eneElet = eneElet + imp.oSollevamento.Etot;
                totsurface = totsurface + imp.oSollevamento.Lung * imp.oSollevamento.Larg;
                imp.oSollevamento.setVar("DHs", imp.calcPdcFromSollev());
            }
            if (imp.SedimentazionePrimaria && imp.oSedimentazione1 != null)
            {
                imp.oSedimentazione1.recalc("@calc");
                addMessage("#### SEDIMENTAZIONE PRIMARIA", imp.oSedimentazione1);
                addMessage("Volume di sedimentazione [mc]: " + ExtConvert.ToString(imp.oSedimentazione1.Vol));
                addMessage("Numero di vasche: " + ExtConvert.ToString((double)imp.oSedimentazione1.nVasche) + ": LxBxH =>" + ExtConvert.ToString(imp.oSedimentazione1.Lung) + "x" + ExtConvert.ToString(imp.oSedimentazione1.Larg) + "x" + ExtConvert.ToString(imp.oSedimentazione1.Alt));
                addMessage("Verifica carico idraulico superficiale: " + imp.oSedimentazione1.Verifica1);
                addMessage("Verifica velocità ascenzionale: " + imp.oSedimentazione1.Verifica2);
                addMessage("Verifica tempo di detenzione minimo: " + imp.oSedimentazione1.Verifica3);
                addMessage("Verifica velocità orizzontale: " + imp.oSedimentazione1.Verifica4);
                addMessage("Verifica massima portata dello stramazzo: " + imp.oSedimentazione1.Verifica5);
                pinst = pinst + 0;
                eneElet = eneElet + 0;
                totsurface = totsurface + imp.oSedimentazione1.Sup;
                // Copied onto the plant as Qfs, which the sludge pipe flow further down adds to
                // Qfs2.
                imp.setVar("Qfs", imp.oSedimentazione1.Qfs);
            }
            if (imp.Ossidazione && imp.oOssidazione != null)
            {
                imp.oOssidazione.recalc("@calc");
                addMessage("#### OSSIDAZIONE", imp.oOssidazione);
                addMessage("Tipologia di aerazione: " + imp.oOssidazione.TipoAerazione);
                addMessage("Concentrazione BOD5: " + imp.oOssidazione.CcBOD5.ToString());
                addMessage("Carico inquinante BOD5: " + imp.oOssidazione.QBOD5.ToString());
                addMessage("Volume vasca [mc]: " + ExtConvert.ToString(imp.oOssidazione.Volume));
                addMessage("Numero di vasche: " + ExtConvert.ToString((double)imp.oOssidazione.nVasche) + ": LxBxH =>" + ExtConvert.ToString(imp.oOssidazione.Lunghezza) + "x" + ExtConvert.ToString(imp.oOssidazione.Larghezza) + "x" + ExtConvert.ToString(imp.oOssidazione.Altezza));
                addMessage("Numero di turbine: " + imp.oOssidazione.NumTurbine.ToString());
                addMessage("Verifica del volume della vasca: " + imp.oOssidazione.Verifica1);
                addMessage("Verifica del fattore di carico volumetrico: " + imp.oOssidazione.Verifica2);
                pinst = pinst + imp.oOssidazione.Pmax;
                eneElet = eneElet + imp.oOssidazione.Etot;
                // Footprint is tanks × length × width. Example: 2 tanks of 10 × 5 add 100 m².
                totsurface = totsurface + imp.oOssidazione.nVasche * imp.oOssidazione.Lunghezza * imp.oOssidazione.Larghezza;
            }
            if (imp.SedimentazioneSecondaria && imp.oSedimentazione2 != null)
            {
                imp.oSedimentazione2.recalc("@calc");
                addMessage("#### SEDIMENTAZIONE SECONDARIA", imp.oSedimentazione2);
                addMessage("Volume di sedimentazione [mc]: " + ExtConvert.ToString(imp.oSedimentazione2.Vol));
                addMessage("Numero di vasche: 1: LxBxH =>" + ExtConvert.ToString(imp.oSedimentazione2.Lung) + "x" + ExtConvert.ToString(imp.oSedimentazione2.Larg) + "x" + ExtConvert.ToString(imp.oSedimentazione2.Alt));
                addMessage("Verifica carico idraulico superficiale: " + imp.oSedimentazione2.Verifica1);
                addMessage("Verifica velocità ascenzionale: " + imp.oSedimentazione2.Verifica2);
                addMessage("Verifica tempo di detenzione minimo: " + imp.oSedimentazione2.Verifica3);
                addMessage("Verifica massima portata dello stramazzo: " + imp.oSedimentazione2.Verifica4);
                pinst = pinst + 0;
                eneElet = eneElet + 0;
                totsurface = totsurface + imp.oSedimentazione2.Sup;
                // Stored on the plant as Qfs2 for the sludge pipe flow below.
                imp.setVar("Qfs2", imp.oSedimentazione2.Qfs2);
            }
            if (imp.Clorazione && imp.oClorazione != null)
            {
                imp.oClorazione.recalc("@calc");
                addMessage("#### CLORAZIONE", imp.oClorazione);
                addMessage("Dosaggio ipoclorito [mg/l]: " + ExtConvert.ToString(imp.oClorazione.dosaggio));
                addMessage("Concentrazione della soluzione ipoclorito [%]: " + ExtConvert.ToString(imp.oClorazione.concentrazione) + " diluita al " + ExtConvert.ToString(imp.oClorazione.diluizione));
                addMessage("Periodo di stoccaggio ipoclorito [gg]: " + ExtConvert.ToString((double)imp.oClorazione.Tstoc));
                addMessage("Volume di stoccaggio ipoclorito [mc]: " + ExtConvert.ToString(imp.oClorazione.VStoc));
                addMessage("Potenza installata per il gruppo di miscelazione [kW]: " + ExtConvert.ToString(imp.oClorazione.Pinst));
                addMessage("Volume minimo vasca di stoccaggio [mc]: " + ExtConvert.ToString(imp.oClorazione.Vcont_min));
                addMessage("Verifica superficie vaschetta di miscelazione: " + imp.oClorazione.Verifica1);
                addMessage("Verifica superficie vasca di contatto: " + imp.oClorazione.Verifica2);
                addMessage("Verifica velocità del flusso nella vasca di contatto: " + imp.oClorazione.Verifica3);
                pinst = pinst + imp.oClorazione.Pinst;
                // Pass is multiplied by the hours in a year. Example: Pass 0.5 gives 0.5 × 24 ×
                // 365 = 4380 kWh per year.
                eneElet = eneElet + imp.oClorazione.Pass * 24 * 365;
                totsurface = totsurface + imp.oClorazione.NumCanali * imp.oClorazione.Lcanale * imp.oClorazione.Bcanale;
            }
            // Pipe flows are set here. Each pipe is found by the link names of its origin and
            // destination objects, and a pipe that is not found (null) is skipped. The flow Qdep ×
            // 1000 / 3600 turns a per-hour volume into a per-second one in litres. Example: Qdep
            // 360 gives 360 × 1000 / 3600 = 100.
            if (imp.SedimentazionePrimaria)
            {
                // Lifting feeds the primary sedimentation well, and the well feeds the primary
                // tank.
                if (imp.Sollevamento && imp.oPozzSed1 != null && imp.SedimentazionePrimaria)
                {
                    csiCondotta cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oSollevamento.getLinkName(), "Recapito", imp.oPozzSed1.getLinkName());
                    if (cond != null) cond.setLocalQ(imp.Qdep * 1000 / 3600, 0.5);
                    cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oPozzSed1.getLinkName(), "Recapito", imp.oSedimentazione1.getLinkName());
                    if (cond != null) cond.setLocalQ(imp.Qdep * 1000 / 3600, 1);
                }
                // Primary tank to the oxidation well, and that well to the oxidation tank.
                if (imp.SedimentazionePrimaria && imp.oPozzOssid != null && imp.Ossidazione)
                {
                    csiCondotta cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oSedimentazione1.getLinkName(), "Recapito", imp.oPozzOssid.getLinkName());
                    if (cond != null) cond.setLocalQ(imp.Qdep * 1000 / 3600, 0.5);
                    cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oPozzOssid.getLinkName(), "Recapito", imp.oOssidazione.getLinkName());
                    if (cond != null) cond.setLocalQ(imp.Qdep * 1000 / 3600, 1);
                }
            }
            else
            {
                // Without primary sedimentation, lifting feeds the oxidation well directly.
                if (imp.Sollevamento && imp.oPozzOssid != null && imp.Ossidazione)
                {
                    csiCondotta cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oSollevamento.getLinkName(), "Recapito", imp.oPozzOssid.getLinkName());
                    if (cond != null) cond.setLocalQ(imp.Qdep * 1000 / 3600, 0.5);
                    cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oPozzOssid.getLinkName(), "Recapito", imp.oOssidazione.getLinkName());
                    if (cond != null) cond.setLocalQ(imp.Qdep * 1000 / 3600, 1);
                }
            }
            // Oxidation to secondary sedimentation, with the same design flow.
            if (imp.Ossidazione && imp.SedimentazioneSecondaria)
            {
                csiCondotta cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oOssidazione.getLinkName(), "Recapito", imp.oSedimentazione2.getLinkName());
                if (cond != null) cond.setLocalQ(imp.Qdep * 1000 / 3600, 1.5);
            }
            // Secondary tank to its well, and the well to chlorination.
            if (imp.SedimentazioneSecondaria && imp.oPozzSed2 != null && imp.Clorazione)
            {
                csiCondotta cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oSedimentazione2.getLinkName(), "Recapito", imp.oPozzSed2.getLinkName());
                if (cond != null) cond.setLocalQ(imp.Qdep * 1000 / 3600, 0.5);
                cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oPozzSed2.getLinkName(), "Recapito", imp.oClorazione.getLinkName());
                if (cond != null) cond.setLocalQ(imp.Qdep * 1000 / 3600, 1);
            }
            // Chlorination to the plant outlet.
            if (imp.Clorazione && imp.oUscita != null)
            {
                csiCondotta cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oClorazione.getLinkName(), "Recapito", imp.oUscita.getLinkName());
                if (cond != null) cond.setLocalQ(imp.Qdep * 1000 / 3600, 1);
            }
            // The return flow from the secondary well goes to the primary well when both
            // sedimentation stages exist, otherwise to the oxidation well. Example: Qn 100 and r
            // 0.5 give 100 × 0.5 × 1000 / 3600 ≈ 13.9.
            if (imp.SedimentazionePrimaria && imp.SedimentazioneSecondaria)
            {
                csiCondotta cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oPozzSed2.getLinkName(), "Recapito", imp.oPozzSed1.getLinkName());
                if (cond != null) cond.setLocalQ(imp.Qn * imp.oSedimentazione2.r * 1000 / 3600, 1.5);
            }
            else if (imp.SedimentazioneSecondaria && imp.Ossidazione && imp.oPozzOssid != null)
            {
                csiCondotta cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oPozzSed2.getLinkName(), "Recapito", imp.oPozzOssid.getLinkName());
                if (cond != null) cond.setLocalQ(imp.Qn * imp.oSedimentazione2.r * 1000 / 3600, 1.5);
            }
            // Sludge goes to anaerobic digestion from the primary tank, or else to aerobic
            // digestion from the secondary tank, never both. The daily total is spread over 24
            // hours and divided by n = 4. Example: Qfs + Qfs2 = 96 gives 96 / 24 / 4 = 1, then 1 ×
            // 1000 / 3600 ≈ 0.278.
            if (imp.SedimentazionePrimaria && imp.DigestioneAnaerobica)
            {
                csiCondotta cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oSedimentazione1.getLinkName(), "Recapito", imp.oDigestioneAnaerobica.getLinkName());
                if (cond != null)
                {
                    double n = 4;
                    double Q = ((imp.Qfs + imp.Qfs2) / 24 / n);
                    cond.setLocalQ(Q * 1000 / 3600, 1.5);
                }
            }
            else if (imp.SedimentazioneSecondaria && imp.DigestioneAerobica)
            {
                csiCondotta cond = (csiCondotta)getObject((int)objects.ot_condotta, "Origine", imp.oSedimentazione2.getLinkName(), "Recapito", imp.oDigestioneAerobica.getLinkName());
                if (cond != null)
                {
                    double n = 4;
                    double Q = ((imp.Qfs + imp.Qfs2) / 24 / n);
                    cond.setLocalQ(Q * 1000 / 3600, 1.5);
                }
            }
            // On the sludge line only anaerobic digestion is recalculated and reported; both
            // digesters' surfaces count toward the total.
            addMessage("#### L I N E A   F A N G H I");
            if (imp.DigestioneAnaerobica && imp.oDigestioneAnaerobica != null)
            {
                imp.oDigestioneAnaerobica.recalc("@calc");
                addMessage("#### DIGESTIONE ANAEROBICA", imp.oDigestioneAnaerobica);
                addMessage("Fango di supero [kg SST/giorno]: " + imp.oDigestioneAnaerobica.Qfs.ToString());
                addMessage("Concentrazione del fango [%]: " + imp.oDigestioneAnaerobica.Cfs.ToString());
                addMessage("Volume del fango giornaliero [mc/giorno]: " + imp.oDigestioneAnaerobica.Vfs.ToString());
                addMessage("Dimensioni digestore primario [Diametro|Altezza|Volume]: " + imp.oDigestioneAnaerobica.Dprim.ToString() + " " + ExtConvert.ToString(imp.oDigestioneAnaerobica.HPrim) + " " + imp.oDigestioneAnaerobica.VminR.ToString());
                addMessage("Dimensioni digestore secondario [Diametro|Altezza|Volume]: " + imp.oDigestioneAnaerobica.Dsec.ToString() + " " + ExtConvert.ToString(imp.oDigestioneAnaerobica.HSec) + " " + imp.oDigestioneAnaerobica.VminRSec.ToString());
                pinst = pinst + imp.oDigestioneAnaerobica.Pinst;
                eneElet = eneElet + imp.oDigestioneAnaerobica.Etot;
                totsurface = totsurface + imp.oDigestioneAnaerobica.SupPrim + imp.oDigestioneAnaerobica.SupSec;
            }
            addMessage("#### R I E P I L O G O");
            // Energy per inhabitant equivalent. Because eneElet is a double, a zero ab gives
            // Infinity, or NaN when the energy is also zero, rather than an exception.
            double consSpec = eneElet / imp.ab;
            // The totals are saved as plant variables (Etot, Ptot, Etotspec, Stot, DHtot) so they
            // remain on the plant after the report.
            imp.setVar("Etot", eneElet);
            imp.setVar("Ptot", pinst);
            imp.setVar("Etotspec", consSpec);
            imp.setVar("Stot", totsurface);
            imp.setVar("DHtot", imp.calcPdcFromSollev());
            addMessage("Perdita di carico totale linea acque [m]: " + ExtConvert.ToString(dhperd));
            addMessage("Superficie totale [mq]: " + ExtConvert.ToString(totsurface));
            addMessage("Potenza installata [kW]: " + ExtConvert.ToString(pinst));
            addMessage("Consumo annuale [kWh/anno]: " + ExtConvert.ToString(eneElet));
            addMessage("Consumo annuale specifico [kWh/anno x ab]: " + ExtConvert.ToString(consSpec));
            // The limits come from the plant and supply both the biological efficiency and the
            // thresholds checked below.
            csiDepLimiti limiti = imp.getLimiti();
            addMessage("#### C O N C E N T R A Z I O N E   I N Q U I N A N T I   I N  U S C I T A");
            // The overall removal is a fixed 0.30 first step plus the biological efficiency
            // applied to the 70% that remains. Example: an efficiency of 0.9 gives 0.30 + 0.9 ×
            // 0.70 = 0.93, so BOD5 at 200 leaves at 200 × 0.07 = 14.
            double Eetabdo = 0.30;
            double Eetacod = limiti.getEtaFanghiAttivi(imp.oOssidazione.Fc);
            double Eetatkn = 0.60;
            double Eetaph = 0.85;
            imp.setVar("CcBOD5_u", imp.CcBOD5 * (1 - (Eetabdo + Eetacod * (1 - Eetabdo))));
            imp.setVar("CcCOD_u", imp.CcCOD * (1 - (Eetabdo + Eetacod * (1 - Eetabdo))));
            // Nitrogen and phosphorus are passed through unchanged (factor 1).
            imp.setVar("Cctkn_u", imp.Cctkn * (1));
            imp.setVar("Ccph_u", imp.Ccph * (1));
            // Suspended solids use 0.60 and 0.85 in the same two-step form: 0.60 + 0.85 × 0.40 =
            // 0.94, so 300 leaves at 300 × 0.06 = 18.
            imp.setVar("Ccsst_u", imp.Ccsst * (1 - (Eetatkn + Eetaph * (1 - Eetatkn))));
            addMessage("Concentrazione BOD5 => " + imp.getVarS("CcBOD5_u"));
            addMessage("Concentrazione COD => " + imp.getVarS("CcCOD_u"));
            addMessage("Concentrazione Azoto => " + imp.getVarS("Cctkn_u"));
            addMessage("Concentrazione Fosforo => " + imp.getVarS("Ccph_u"));
            addMessage("Concentrazione Solidi sospesi totali => " + imp.getVarS("Ccsst_u"));
            addMessage("#### V E R I F I C H E");
            // Each check compares an outlet value stored above with its limit, inclusively, so a
            // value equal to the limit passes. The pass or fail text is stored in Verifica1 to
            // Verifica5.
            imp.checkVerifica("Verifica1", imp.CcBOD5_u <= limiti.ccBOD5, "Verificato BOD5(" + ExtConvert.ToString(imp.CcBOD5_u) + ")<=" + ExtConvert.ToString((double)limiti.ccBOD5), "Non verificato BOD5(" + ExtConvert.ToString(imp.CcBOD5_u) + ")>" + ExtConvert.ToString((double)limiti.ccBOD5));
            imp.checkVerifica("Verifica2", imp.CcCOD_u <= limiti.ccCOD, "Verificato COD(" + ExtConvert.ToString(imp.CcCOD_u) + ")<=" + ExtConvert.ToString((double)limiti.ccCOD), "Non verificato COD(" + ExtConvert.ToString(imp.CcCOD_u) + ")>" + ExtConvert.ToString((double)limiti.ccCOD));
            imp.checkVerifica("Verifica3", imp.Cctkn_u <= limiti.ccNa, "Verificato Azoto(" + ExtConvert.ToString(imp.Cctkn_u) + ")<=" + ExtConvert.ToString(limiti.ccNa), "Non verificato Azoto(" + ExtConvert.ToString(imp.Cctkn_u) + ")>" + ExtConvert.ToString(limiti.ccNa));
            imp.checkVerifica("Verifica4", imp.Ccph_u <= limiti.ccP, "Verificato Fosforo(" + ExtConvert.ToString(imp.Ccph_u) + ")<=" + ExtConvert.ToString(limiti.ccP), "Non verificato Fosforo(" + ExtConvert.ToString(imp.Ccph_u) + ")>" + ExtConvert.ToString(limiti.ccP));
            imp.checkVerifica("Verifica5", imp.Ccsst_u <= limiti.ccSST, "Verificato SST(" + ExtConvert.ToString(imp.Ccsst_u) + ")<=" + ExtConvert.ToString((double)limiti.ccSST), "Non verificato SST(" + ExtConvert.ToString(imp.Ccsst_u) + ")>" + ExtConvert.ToString((double)limiti.ccSST));
            // Reads the five texts back into the report, so it has to come after the checkVerifica
            // calls.
            for (int i = 1; i <= 5; i++)
                addMessage(imp.getVarS("Verifica" + i.ToString()));

            executeProcess = 100;
            executeProcessLabel = "Calcolo terminato";
            int warnings = getCountMessages(csiObjectMsgLink.Tipo.warning);
            int errors = getCountMessages(csiObjectMsgLink.Tipo.error);
            // Marks the run complete only after the verifications have been reported.
            bCalculate = true;
            return messages;

        }
        #endregion
        #endregion
    }
}
