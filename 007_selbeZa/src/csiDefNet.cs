/*
 * Serves as the drainage-network component: it registers and builds the network object types,
 * checks the channels, runs the network calculation through a DefNet engine, imports standard and
 * SWMM files, and exports Excel, SWMM and HEC-RAS models. calculate turns the channels into DefNet
 * nodes, sections and reaches, runs the engine, then copies results back onto each channel by
 * index and applies velocity and freeboard limits. The SWMM and HEC-RAS exports share private
 * fields: a make method loads the territory, options and object arrays and creates the model, then
 * calls helper steps in a fixed order that pass values to each other through those fields.
 * Messages, warnings and errors collected along the way decide whether a calculation may go on and
 * what its outcome text says.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;

namespace selbeZa
{
    /// <summary>
    /// Componente per la progettazione delle reti di drenaggio
    /// </summary>
    public class csiDefNet : csiComponent
    {
        /// <summary>
        /// Territory that supplies ground elevations through getZ when SWMM junctions are placed;
        /// importStandardFiles, makeModelSWMM and makeModelHECRAS each assign it.
        /// </summary>
        private csiTerritorio territorio;
        /// <summary>
        /// Network record at index 1, assigned by importStandardFiles.
        /// </summary>
        private csiReteDeflusso rete;

        //modelli di simulazione
        private SWMM swmm;
        /// <summary>
        /// Models under construction: each make method creates a new one and its private helper
        /// steps add to it, so a helper works only after its make method has created the model.
        /// </summary>
        private HECRAS hecras;

        /// <summary>
        /// Rain stations, drainage areas and channels read by the export steps; stazioni is loaded
        /// in makeModelRainSWMM, the other two in makeModelSWMM or makeModelHECRAS, and each helper
        /// tests the array for null before iterating.
        /// </summary>
        private csiObject[] stazioni;
        private csiObject[] areeColanti;
        private csiObject[] canali;

        //valori per costruire il modello di simulazione
        private string curRainGage = "";
        /// <summary>
        /// curRainGage, set by makeModelRainSWMM, is the gage that makeModelSubcatchmentSWMM gives
        /// to every subcatchment, so the rain step has to run first; lp holds the rain-law object
        /// at index 1 read in that step.
        /// </summary>
        private csiLeggePioggia lp;
        private csiCalcoloReteDeflusso calcOptions;
        /// <summary>
        /// Plan and steady-flow settings loaded by makeModelHECRAS and dereferenced by
        /// makePlanHECRAS and makeFlowHECRAS, so both objects must exist when a HEC-RAS export
        /// runs.
        /// </summary>
        private csiHecRasPlan hecrasPlan;
        private csiHecRasSteadyFlow hecrasSteadyFlow;

        /// <summary>
        /// Project object cached by initProgetto.
        /// </summary>
        private csiProgettoReteDeflusso progetto;

        /// <summary>
        /// Action code that ExecuteAction answers by running check instead of passing it on to the
        /// base component.
        /// </summary>
        private const int ACT_CHECKRETE = 2001;

        /// <exclude />
        public csiDefNet(string path)
            : base(path, "")
        {
        }

        /// <summary>
        /// Registers the base object types first, then one prototype of each network object type;
        /// the pump and spillway prototypes also get a material or structure path and a label.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();

            registerObject(new csiReteDeflusso(this));
            registerObject(new csiSollevamento(this), "Materiali.apparecchiature.pompe", "Sollevamento");
            registerObject(new csiScaricatore(this), "Manufatti.scaricatori", "Scolmatore");
            registerObject(new csiCalcoloReteDeflusso(this));
            registerObject(new csiLeggePioggia(this));
            registerObject(new csiCalcoloReteDeflusso(this));
            registerObject(new csiProgettoReteDeflusso(this));
            registerObject(new csiHecRasPlan(this));
            registerObject(new csiHecRasSteadyFlow(this));
            registerObject(new csiHecRasJunction(this));
            registerObject(new csiHecRasStation(this));
            registerObject(new csiMassimiAnnualiPioggia(this));
            registerObject(new csiStatisticaPioggia(this));
            registerObject(new csiProbabilitaPioggia(this));
            registerObject(new csiDatoEventoPioggia(this));

            // wizardData is cleared before the sub-components register, and further down it is
            // recreated as csiWizardDataDefNet only if nothing assigned it in between.
            if (this.wizardData != null) this.wizardData = null;
            // Only an instance whose runtime type is exactly csiDefNet binds and registers its
            // sub-components and creates the dataset here; a derived class skips this block. Null
            // entries in subComponents are passed over.
            if (this.GetType().Name.Equals("csiDefNet"))
            {
                foreach (ISubComponent csiSub in subComponents)
                {
                    if (csiSub != null)
                    {
                        csiSub.setComponent(this);
                        csiSub.registerObjects();
                    }
                }
                createDataSet();
            }
            if (wizardData == null)
                wizardData = new csiWizardDataDefNet(this);

            // Each registration starts with an empty warning list.
            warnings = new List<csiObjectMsgLink>();
        }
        /// <exclude />
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            // Builds a new object of the requested type code at the given index; codes not listed
            // fall back to the base component, and bInit reaches only the pump and spillway
            // constructors. Every non-null result gets its data row created before it is returned.
            csiObject o = null;

            switch (ot_type)
            {
                case csiType.CSIRETEDEFLUSSO: o = new csiReteDeflusso(this, index); break;
                case csiType.CSISOLLEVAMENTO: o = new csiSollevamento(this, index, bInit); break;
                case csiType.CSISCOLMATORE: o = new csiScaricatore(this, index, bInit); break;
                case csiType.CSILEGGEPIOGGIA: o = new csiLeggePioggia(this, index); break;
                case csiType.CSICALCOLORETEDEFLUSSO: o = new csiCalcoloReteDeflusso(this, index); break;
                case csiType.CSIPROGETTORETEDEFLUSSO: o = new csiProgettoReteDeflusso(this, index); break;
                case csiType.CSISTATIONHECRAS: o = new csiHecRasStation(this, index); break;
                case csiType.CSISTATIONJUNCTION: o = new csiHecRasJunction(this, index); break;
                case csiType.CSIMASSIMIANNUALIPIOGGIA: o = new csiMassimiAnnualiPioggia(this, index); break;
                case csiType.CSISTATISTICAPIOGGIA: o = new csiStatisticaPioggia(this, index); break;
                case csiType.CSIPROBABILITAPIOGGIA: o = new csiProbabilitaPioggia(this, index); break;
                case csiType.csiDATOEVENTOPIOGGIA: o = new csiDatoEventoPioggia(this, index); break;

                default: o = base.getObject(ot_type, index, bInit); break;
            }
            if (o != null)
                o.createDataRow();
            return o;
        }
        /// <exclude />
        public override string getVersion()
        {
            return "1.0.1";
        }
        /// <exclude />
        public override string getInfo()
        {
            return "ReteDeflusso";
        }
        /// <exclude />
        public override int getCodeApp()
        {
            return 28;
        }
        /// <exclude />
        public override string getDriverName()
        {
            return "DefNet";
        }
        /// <exclude />
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand Command = new csiActionCommand(this, sender);
            // The check action runs check and returns without reaching the base handler; every
            // other action is forwarded with its parameters unchanged.
            if (action == ACT_CHECKRETE)
            {
                check();                
                return;
            }
            base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <exclude />
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);

            //ci assicuriamo che ci sia un solo record nelle tabelle in base ai parametri impostati nella ReteDeflusso
            checkSingleObj(5017);
            checkSingleObj(3122);
            checkSingleObj(3133);
            checkSingleObj(3198);
            checkSingleObj(1208);
            checkSingleObj(1209);
            // Makes record 1 of type 5017 current and then clears the modified flag, so opening a
            // file, whose single-record checks above may have touched the tables, does not leave
            // it marked as changed.
            setCurrentObject(5017, 1);
            setModified(false);
        }
        /// <exclude />
        public override csiObject getMainObject()
        {
            // Objects are addressed with 1-based indexes here and in the loops below, so index 1
            // is the first network record.
            return this.getObject(csiType.CSIRETEDEFLUSSO, 1);
        }
        /// <summary>
        /// Restituisce rete di deflusso
        /// </summary>
        public csiReteDeflusso getRete()
        {
            return (csiReteDeflusso)this.getObject(csiType.CSIRETEDEFLUSSO, 1);
        }
        /// <summary>
        /// restituisce il calcolo degli elementi della rete
        /// </summary>
        /// <returns>calcolo</returns>
        public csiCalcoloReteDeflusso getCalcoloRete()
        {
            return (csiCalcoloReteDeflusso)this.getObject(csiType.CSICALCOLORETEDEFLUSSO, 1);
        }
        /// <summary>
        /// restituisce il nome della rete di deflusso
        /// </summary>
        public string getNomeRete()
        {
            // Throws NullReferenceException when there is no network record, because Nome is read
            // without a null check.
            csiReteDeflusso rete = (csiReteDeflusso)this.getMainObject();
            return rete.Nome;
        }
        /// <exclude />
        public override void importFrom(string filename, int mode)
        {
        }
        /// <summary>
        /// Calcola le statistiche della rete
        /// </summary>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            // Result layout: [0] total length, [1] total Ac, [2] Ac-weighted mean Phi, [3] channel
            // count, [4] pump count, [5] spillway count, [6] and [7] slope bounds. Example:
            // channels with Ac 2, Phi 0.5 and Ac 6, Phi 0.3 give stats[2] = (1 + 1.8) / 8 = 0.35.
            double[] stats = new double[8];
            for (int i = 0; i < stats.Length; i++) stats[i] = 0;

            csiObject[] arr = getObjects(csiType.CSICANALE);
            if (arr != null)
            {
                // foreach casts every element to csiCanale, so the array must hold only channels.
                foreach (csiCanale c in arr)
                {
                    stats[0] += c.Lunghezza;
                    stats[1] += c.Ac;
                    stats[2] += c.Ac * c.Phi;
                    if (c.pendenza < stats[6]) stats[6] = c.pendenza;
                    if (c.pendenza > stats[7]) stats[7] = c.pendenza;
                }
                // The division happens only when total Ac is positive, so a network with no
                // drained area keeps stats[2] at the plain sum instead of NaN.
                if (stats[1] > 0)
                    stats[2] = stats[2] / stats[1];
                stats[3] = arr.Length;
            }
            csiObject[] arr1 = getObjects(csiType.SOLLEVAMENTO);
            if (arr1 != null)
            {
                stats[4] = arr1.Length;
            }
            csiObject[] arr2 = getObjects(csiType.SCARICATORE);
            if (arr2 != null)
            {
                stats[5] = arr2.Length;
            }
            return stats;
        }

        /// <summary>
        /// Controlla la rete
        /// </summary>
        /// <returns>messages di controlli or null</returns>
        public List<csiObjectMsgLink> check()
        {
            // Earlier messages are discarded, so the returned list holds only the results of this
            // check.
            clearMessages();
            if (getDataCount(csiType.CSICANALE) == 0) addCheckMessage("Non sono presenti canali");
            // Every channel from 1 to count runs its input-mode check; a failed check adds a
            // message naming the object and linked to its type and ID, while a null check is
            // ignored.
            for (int n = 1; n <= getDataCount(csiType.CSICANALE); n++)
            {
                csiObject o = this.getObject(csiType.CSICANALE, n);
                csiCheck c = o.getCheck(csiObject.checkMode.input);
                if (c != null)
                {
                    if (!c.bResult)
                    {
                        addCheckMessage(o.objectName() + "." + o.getName() + ": " + c.status, o.csiType(), o.ID);
                    }
                }
            }

            // The closing comment depends only on the count of checkmodel messages; other message
            // types do not change it.
            if (getCountMessages(csiObjectMsgLink.Tipo.checkmodel) == 0)
                addCommentMessage("CONTROLLO EFFETTUATO");
            else
                addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");

            return messages;
        }
        /// <summary>
        /// Controlla correttezza del recapito del singolo canale o rete
        /// </summary>
        public bool checkRecapito(string recapito)
        {
            // Expects the form Type.Name: Pozzetto.P1 splits into two parts, maps to the manhole
            // type and is true only if a manhole named P1 exists. Any other type word, a value
            // with more or fewer than one dot, or the unassigned marker gives false; a null
            // argument throws.
            if (recapito.Equals("(non assegnato)")) return false;
            string[] p = recapito.Split(new char[] { '.' });
            if (p.Length != 2) return false;
            int tipo = 0;
            if (p[0].Equals("Pozzetto")) tipo = csiType.POZZETTO;
            return (tipo != 0) ? getDataCount(tipo, "Nome", p[1]) > 0 : false;
        }
        /// <exclude />
        public DefNet makeNet()
        {
            return null;
        }

        /// <exclude />
        public override void importStandardFiles(string path)
        {
            // Each standard file is read from path only when it exists; a missing file is skipped
            // silently, and a failed load adds a warning and moves on to the next file. The
            // territory, network, calculation and rain-law loads are also skipped when their
            // object is null.
            territorio = (csiTerritorio)this.getTerritorio();
            rete = getRete();
            csiCalcoloReteDeflusso c = getCalcoloRete();
            csiLeggePioggia lp = (csiLeggePioggia)getObject(csiType.CSILEGGEPIOGGIA, 1);

            clearMessages();
            string fileName = path + "\\territorio.txt";
            if (File.Exists(fileName))
            {
                if (territorio != null && !territorio.loadExternalData(fileName))
                    addWarning("Impossibile caricare i dati del territorio");
            }

            fileName = path + "\\rete.txt";
            if (File.Exists(fileName))
            {
                if (rete != null && !rete.loadExternalData(fileName))
                    addWarning("Impossibile caricare i dati della rete");
            }

            fileName = path + "\\calcolo.txt";
            if (File.Exists(fileName))
            {
                if (c != null && !c.loadExternalData(fileName))
                    addWarning("Impossibile caricare i dati del calcolo");
            }

            fileName = path + "\\legge_pioggia.txt";
            if (File.Exists(fileName))
            {
                if (lp != null && !lp.loadExternalData(fileName))
                    addWarning("Impossibile caricare i dati della legge di pioggia");
            }

            fileName = path + "\\tipologie_sezioni.xml";
            if (File.Exists(fileName))
            {
                if (!getObject(csiType.TIPOLOGIA).loadExternalData(fileName))
                    addWarning("Impossibile caricare i dati delle tipologie");
            }
            // Points, channels and profiles are cleared unconditionally before their files are
            // read, so they end up empty whenever the matching file is missing.
            clearData(csiType.PUNTOTOPOGRAFICO);
            clearData(csiType.CSICANALE);
            clearData(csiType.PROFILO);

            fileName = path + "\\punti.txt";
            if (File.Exists(fileName))
            {
                if (!getObject(csiType.PUNTOTOPOGRAFICO).loadExternalData(fileName))
                    addWarning("Impossibile caricare i dati dei punti topografici");
            }

            fileName = path + "\\canali.txt";
            if (File.Exists(fileName))
            {
                if (!getObject(csiType.CSICANALE).loadExternalData(fileName))
                    addWarning("Impossibile caricare i dati dei canali");
            }

            fileName = path + "\\profili.txt";
            if (File.Exists(fileName))
            {
                // The profile at index 0 is switched to PERCORSO_SINGLE before its data is loaded.
                csiProfilo profilo = (csiProfilo)getObject(csiType.PROFILO, 0);
                if (profilo != null)
                {
                    profilo.Tipo = csiProfilo.PERCORSO_SINGLE;
                    if (!profilo.loadExternalData(fileName))
                        addWarning("Impossibile caricare i dati dei profili");
                }
            }
        }

        /// <exclude />
        public override void export2Kml(string filename)
        {
            XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8);
            if (writer == null)
                return;
            writer.Close();
        }

        /// <exclude />
        public override void export2Excel(string filename)
        {
            // Saves first so the external converter reads the current state from the active file
            // on disk; the converter is started from the bin folder with a fixed leading argument,
            // then the active file and the target, both quoted so paths may contain spaces.
            Save();
            csiActionCommand.ShellCommand(this, this, getBinPath() + "Def2Xls.exe", "_240364 \"" + this.getActiveFileName(0) + "\" \"" + filename + "\"", false);
        }

        /// <exclude />
        private SWMM makeModelSWMM()
        {
            // Loads the shared inputs into fields before creating the model, because the helper
            // steps read territorio, canali and areeColanti rather than taking parameters.
            territorio = (csiTerritorio)this.getTerritorio();
            calcOptions = (csiCalcoloReteDeflusso)getObject(csiType.CSICALCOLORETEDEFLUSSO, 1);
            areeColanti = getObjects(csiType.CSIAREACOLANTE);
            canali = getObjects(csiType.CSICANALE);

            swmm = new SWMM();
            swmm.title = "EXPORT FROM EVNOVO RETI DI BONIFICA: "+getActiveFileName(0);

            // Order matters: the rain step sets curRainGage, and the links step writes each
            // channel's start junction into canale.Origine; the subcatchment step then uses both
            // as rain gage and outlet.
            makeModelRainSWMM();
            makeModelLinksSWMM();
            makeModelSubcatchmentSWMM();

            return swmm;
        }

        private void fill(SWMM swmm)
        {
            // Existing rain stations, drainage areas, channels and paths are cleared before the
            // imported objects are added, so an exception part-way leaves the network partly
            // rebuilt.
            clearData(csiType.STAZIONEPIOGGIA);
            clearData(csiType.CSIAREACOLANTE);
            clearData(csiType.CSICANALE);
            clearData(csiType.PATHFORMAQUOTATA);

            foreach(SWMM.RainGage raingage in swmm.raingages)
            {
                csiStazionePioggia.add(this, raingage.name);
            }
            foreach(SWMM.Subcatchment subcatchments in swmm.subcatchments)
            {
                // Subcatchment vertices are passed through point3D.toScale with factor 100 before
                // the drainage area is created from them.
                csiAreaColante.add(this, subcatchments.Name, point3D.toScale(subcatchments.vertices.ToArray(), 100));
            }
            foreach(SWMM.Conduit conduit in swmm.conduits)
            {
                swmm.getLinkPolyline(conduit);
            }
        }

        /// <summary>
        /// Imports the swmm file in the network
        /// </summary>
        public bool ImportFromSwmmInp(string filename)
        {

            // Reading happens outside the try block, so a missing or unreadable file throws to the
            // caller instead of returning false.
            string[] lines = System.IO.File.ReadAllLines(filename);
            if (lines != null)
            {

                SWMM swmm = new SWMM();
                try
                {
                    // Any exception while parsing or filling returns false; because fill clears
                    // data first, a failure inside it can leave the network emptied.
                    swmm.import(lines);
                    fill(swmm);
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Saves the model as a SWMM model in inp format.
        /// </summary>
        /// <param name="filename"></param>
        public bool SaveAsSWMMInp(string filename)
        {
            // Model building sits outside the try, so its exceptions reach the caller; only a
            // failure while formatting the inp lines returns false, and writing the file can throw
            // as well.
            SWMM swmm = makeModelSWMM();
            string[] lines = null;
            try
            {
                lines = swmm.getAsInpFile();;

            }
            catch (Exception ex)
            {
                return false;
            }            
            if(lines!=null)
            {
                File.WriteAllLines(filename, lines);
            }
            return true;
        }
        private void makeModelRainSWMM()
        {
            // Rain stations are loaded here rather than in makeModelSWMM; lp is the rain-law
            // object at index 1.
            stazioni = getObjects(csiType.STAZIONEPIOGGIA);
            lp = (csiLeggePioggia)getObject(csiType.CSILEGGEPIOGGIA, 1);
            if (lp != null)
            {
                // definiamo i parametri
                double dur = 6;
                // dur and dt are the storm duration and time step passed to Ietogramma; dt also
                // becomes the recording interval of the gage.
                double dt = 1;

                // Only the first two law types in LegPio's list set a gage; any other description,
                // or a missing rain law, leaves curRainGage as it was, which is empty on first
                // use.
                if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[0]))
                {
                    // The monomial law uses a and n to build a rectangular hyetograph; each entry
                    // of its F map becomes one TIME point of series TS1, with the key written as
                    // text.
                    LeggePioggia lp1 = new LeggePioggia(lp.a, lp.n);
                    Ietogramma ginput = new Ietogramma(dur, dt, lp1, Ietogramma.IetoType.rett);

                    foreach(var d in ginput.F)
                    {
                        swmm.addTimeSerieTIME("TS1",d.Key.ToString(), d.Value);
                    }
                    curRainGage = "LP_Monomia";
                    // The interval is dt formatted with at most two decimals, so dt = 1 gives "1".
                    swmm.addRainGageTimeSeries(curRainGage, "INTENSITY", dt.ToString("0.##"), 1, "TS1");
                }
                else if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[1]))
                {
                    curRainGage = "LP_2Tratti";
                    swmm.addRainGageTimeSeries(curRainGage, "INTENSITY", dt.ToString(), 1, "TS1");
                }
            }
            // Every rain station becomes an extra gage named after the station, with a fixed 0:15
            // interval and no series name.
            if(stazioni!=null)
            {
                foreach(csiStazionePioggia st in stazioni)
                {
                    swmm.addRainGageTimeSeries(st.Nome, "INTENSITY", "0:15", 1, "");
                }
            }
        }
        private void makeModelSubcatchmentSWMM()
        {
            // The subarea and Horton parameters are fixed defaults shared by every subcatchment;
            // name, outlet, area, imperv and width are overwritten for each object.
            string name = "";
            string rainGage = curRainGage;
            string outlet = "";
            double area = 0;
            double imperv = 0;
            double width = 0;
            double slope = 0.01;
            double curbLen = 0;
            double nImperv = .01;
            double sNImperv = .1;
            double nPerv = .05;
            double sNperv = .05;
            double maxRate = 25;
            string outName = "OUTLET";
            double maxRateH = 3.0;
            double minRateH = .5,
                decay = 4,
                dryTime = 7,
                maxInfilH = 0;

            // Names of channels that already received a drainage area, so the second pass adds no
            // second subcatchment for them.
            List<string> processati = new List<string>();

            if (areeColanti != null)
            {
                foreach (csiAreaColante ac in areeColanti)
                {
                    //determiniamo il pozzetto o canale recapito dS(area colante)
                    if (!ac.Recapito.Equals("") && !ac.Recapito.Equals("(non assegnato)"))
                    {
                        // The area's Recapito is resolved as a channel link name; areas that point
                        // to anything else or do not resolve are skipped. outlet is the channel's
                        // Origine, which makeModelLinksSWMM sets to the start junction name, so
                        // links must be built first.
                        csiCanale c = (csiCanale)getElementByLinkName(csiType.CSICANALE, ac.Recapito);
                        if (c != null)
                        {
                            name = ac.Nome;
                            outlet = c.Origine;
                            area = ac.Superficie;
                            // Phi 0.6 gives imperv 0.4; width is the square root of the area, so a
                            // surface of 400 gives 20.
                            imperv = 1 - ac.Phi;
                            width = Math.Sqrt(ac.Superficie);
                            slope = 0.01d;

                            swmm.addSubcatchment(name, rainGage, outlet, area, imperv, width, slope, curbLen, ac.getLinkName());
                            swmm.addSubarea(name, nImperv, sNImperv, nPerv, sNperv, maxRate, outName);
                            swmm.addInfiltrationHorton(name, maxRateH, minRateH, decay, dryTime, maxInfilH);
                            processati.Add(c.Nome);
                        }
                    }
                }
            }
            //aggiungiamo per i canali che non hanno area colante
            if (canali != null)
            {
                foreach (csiObject oc in canali)
                {
                    csiCanale ch = (csiCanale)oc;
                    // A channel with its own Ac and no area from the first pass gets a
                    // subcatchment named after it plus _Ac, such as C1_Ac, with imperv Phi * 100
                    // (Phi 0.6 gives 60) and width sqrt(Ac).
                    if (ch.Ac > 0 && !processati.Contains(ch.Nome))
                    {
                        name = ch.Nome+"_Ac";
                        outlet = ch.Origine;
                        area = ch.Ac;
                        imperv = ch.Phi * 100;
                        width = Math.Sqrt(ch.Ac);
                        slope = 0.01d;

                        swmm.addSubcatchment(name, rainGage, outlet, area, imperv, width, slope, curbLen, ch.getLinkName());
                        swmm.addSubarea(name, nImperv, sNImperv, nPerv, sNperv, maxRate, outName);
                        swmm.addInfiltrationHorton(name, maxRateH, minRateH, decay, dryTime, maxInfilH);
                    }
                }
            }
        }
        private void makeModelLinksSWMM()
        {
            // n counts channels from 1 and names new junctions: the third channel gets 3i at its
            // start and 3e at its end.
            int n = 0;
            string unitkms = "Kms";
            if (canali != null)
            {
                // foreach casts each entry to csiCanale, and getTipologia must return a
                // csiTipologia with a Forma2D, otherwise the cast or the dereference throws.
                foreach (csiCanale canale in canali)
                { 
                    n++;
                    csiTipologia td = (csiTipologia)canale.getTipologia();
                    csiForma2D sd = td.Forma2D;
                    canale.coords = canale.loadCoords(0);
                    //here the crossection
                    string crossSectionType = "";
                    double curbLength = 0;
                    // Section height and width in metres come from the type's 2D shape; a zero
                    // height only warns, and the channel is still exported.
                    double maxDepth = sd.getAltezza(uSdM_L.m);
                    double width = sd.getLunghezza(uSdM_L.m);
                    if(maxDepth == 0)
                    {
                        addWarning("Il progetto del canale: "+canale.Nome+" ha altezza nulla");
                    }
                    double roughness = canale.getTipologia().getParameter(unitkms);
                    // A zero Manning coefficient (parameter Kms) adds an error and returns, so
                    // this channel and every channel after it get no junctions or conduits.
                    if (roughness == 0) { addError("coefficiente di Manning non corretto nel canale: " + canale.Nome); return; }

                    point3D fv = csiRappresentazioneMultiLinea.getFirstVertex(canale);
                    if (fv != null)
                    //here the junction in the first vertex
                    {
                        // Ground elevation comes from the territory, which must be loaded. invert
                        // = ground − vertex z − depth and topElevation = ground − invert; ground
                        // 10, vertex z 1 and depth 2 give invert 7 and top 3.
                        double z = territorio.getZ(fv.x, fv.y, uSdM.m);
                        double x = 0;
                        double x2 = 0;
                        double x3 = 0;
                        double invert = z - fv.z-maxDepth;
                        double topElevation = z - invert;
                        crossSectionType = "";
                        // An existing junction within 0.1 of the vertex is reused, so channels
                        // sharing an endpoint connect to one node; otherwise a new junction and
                        // its coordinates are added.
                        SWMM.Junction startJunction = swmm.findJunction(fv.x, fv.y, 0.1);
                        string junctionFrom = "";
                        if (startJunction == null)
                        {
                            junctionFrom = n.ToString()+"i";
                            //here the junction
                            crossSectionType = canale.getLinkName();
                            swmm.addJunction(junctionFrom, invert, topElevation,  x,  x2,  x3, crossSectionType);
                            swmm.addCoord(junctionFrom, fv.x, fv.y);
                        }
                        else
                        {
                            junctionFrom = startJunction.Name;
                        }
                        //here the conduit and his offset at the begin
                        double z1 = z - canale.coords[0].z;
                        double offsetFrom = 0;
                        // With ELEV link offsets the conduit offset is the absolute invert
                        // elevation computed above; otherwise it stays 0, placing the conduit at
                        // the junction invert.
                        if (swmm.options.LINK_OFFSETS.StartsWith("ELEV"))
                        {
                            offsetFrom = invert;
                        }
                        crossSectionType = "";
                        //here the junction at the end
                        point3D ev = csiRappresentazioneMultiLinea.getLastVertex(canale);
                        // The end junction, conduit, vertices and cross-section are added only
                        // when the channel has a last vertex; the start junction may already have
                        // been created without them.
                        if (ev != null)
                        {
                            double z2 = territorio.getZ(ev.x, ev.y, uSdM.m);
                            double invertJunctionOut = z2 - ev.z - maxDepth;
                            double topQuote = z2 - invertJunctionOut;
                            x = 0;
                            x2 = 0;
                            x3 = 0;
                            SWMM.Junction endJunction = swmm.findJunction(ev.x, ev.y, 0.1);
                            string junctionTo = "";
                            if (endJunction == null)
                            {
                                junctionTo = n.ToString()+"e";
                                //here the junction
                                crossSectionType = canale.getLinkName();
                                swmm.addJunction(junctionTo, invertJunctionOut, topQuote, x, x2, x3, crossSectionType);
                                swmm.addCoord(junctionTo, ev.x, ev.y);
                            }
                            else
                            {
                                junctionTo = endJunction.Name;
                            }
                            double zq = z2 - canale.coords[canale.coords.Length - 1].z;
                            double offsetTo = 0;
                            if (swmm.options.LINK_OFFSETS.StartsWith("ELEV"))
                            {
                                offsetTo = invertJunctionOut;
                            }
                            swmm.addConduit(canale.Nome, junctionFrom,
                                junctionTo, canale.Lunghezza,
                                roughness, offsetFrom, offsetTo,
                                curbLength, canale.getLinkName());
                            // Stores the start junction name on the channel object itself, where
                            // it stays after the export; makeModelSubcatchmentSWMM reads it as the
                            // outlet.
                            canale.Origine = junctionFrom;
                            //here the vertex
                            for (int i = 2; i <= csiRappresentazioneMultiLinea.getNumVertex(canale) - 1; i++)
                            {
                                // Vertices are 1-based and the loop skips the first and last,
                                // which are the junctions, so a five-vertex channel adds vertices
                                // 2 to 4.
                                point3D vertexpoint = canale.getVertex(i);
                                if (vertexpoint != null)
                                {
                                    swmm.addVertex(canale.Nome, vertexpoint.x, vertexpoint.y);
                                }
                            }
                            // Every conduit is written as an open rectangular section with the
                            // type's height and width, whatever shape the type has.
                            swmm.addXSectionRectangularOpen(canale.Nome, maxDepth, width);


                        }

                    }
                }
            }
            return;
        }
        private HECRAS makeModelHECRAS()
        {
            // Loads the shared fields before the steps, which read them instead of taking
            // parameters.
            territorio = (csiTerritorio)this.getTerritorio();
            calcOptions = (csiCalcoloReteDeflusso)getObject(csiType.CSICALCOLORETEDEFLUSSO, 1);
            hecrasPlan = (csiHecRasPlan)getObject(csiType.CSIHECRASPLAN, 1);
            hecrasSteadyFlow = (csiHecRasSteadyFlow)getObject(csiType.CSIHECRASSTEADYFLOW, 1);
            areeColanti = getObjects(csiType.CSIAREACOLANTE);
            canali = getObjects(csiType.CSICANALE);

            hecras = new HECRAS();
            hecras.project.title = "EXPORT FROM EVNOVO RETI DI BONIFICA: "+getActiveFileName(0);

            // The plan refers to geometry g01 and flow f01, which the two following steps create
            // under those identifiers.
            makePlanHECRAS();
            makeFlowHECRAS();
            makeGeometryHECRAS();

            return hecras;
        }

        private void fill(HECRAS swmm)
        {
            clearData(csiType.STAZIONEPIOGGIA);
            clearData(csiType.CSIAREACOLANTE);
            clearData(csiType.CSICANALE);
            clearData(csiType.PATHFORMAQUOTATA);
            foreach (HECRAS.Geom.Reach reach in hecras.geoms[0].reachs)
            {

            }
        }
        /// <summary>
        /// Imports the HEC-RAS project in the network
        /// </summary>
        public bool ImportFromHecRasPrj(string filename)
        {

            string[] lines = System.IO.File.ReadAllLines(filename);
            if (lines != null)
            {

                HECRAS swmm = new HECRAS();
                try
                {
                    fill(swmm);
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Saves the model as a HEC-RAS project with its geometry, flow and plan files.
        /// </summary>
        /// <param name="filename"></param>
        public bool SaveAsHecRasPrj(string filename)
        {
            // All four texts are built inside the try, so a formatting failure returns false
            // before any file is written; building the model itself is outside it.
            HECRAS hecras = makeModelHECRAS();
            string[] lines = null;
            string[] linesGeom = null;
            string[] linesFlow = null;
            string[] linesPlan = null;
            try
            {
                lines = hecras.getAsPrjFile();
                linesPlan = hecras.getCurPlan().getAsStrings();
                linesGeom = hecras.getCurGeom().getAsStrings();
                linesFlow = hecras.getCurFlow().getAsStrings();
            }
            catch (Exception ex)
            {
                return false;
            }
            //save the prj with his file
            if(lines!=null)
            {
                File.WriteAllLines(filename, lines);
            }
            //save the geometry file .g01
            if(linesGeom!=null)
            {
                // Each part file goes beside the project by swapping the extension for the part's
                // file value, so net.prj with g01 becomes net.g01.
                File.WriteAllLines(Path.ChangeExtension(filename,hecras.getCurGeom().file), linesGeom);
            }
            if (linesFlow != null)
            {
                File.WriteAllLines(Path.ChangeExtension(filename, hecras.getCurFlow().file), linesFlow);
            }
            if (linesPlan != null)
            {
                File.WriteAllLines(Path.ChangeExtension(filename, hecras.getCurPlan().file), linesPlan);
            }
            return true;
        }
        private void makePlanHECRAS()
        {
            // Plan p01 ties geometry g01 and flow f01 together; hecrasPlan must be non-null.
            hecras.addPlan("p01", hecrasPlan.PlanTitle, hecrasPlan.ShortIdentifier, hecrasPlan.TypeFlow, "g01", "f01");
        }
        private void makeFlowHECRAS()
        {
            hecras.addSteadyFlow("f01", hecrasSteadyFlow.Title);
        }
        private void makeGeometryHECRAS()
        {
            // Adds geometry g01 and reads it back as the current geometry that reaches and
            // stations are attached to.
            hecras.addGeometry("g01");
            HECRAS.Geom curgeom = hecras.getCurGeom();
            if (canali != null)
            {
                foreach (csiCanale canale in canali)
                {
                    csiTipologia td = (csiTipologia)canale.getTipologia();
                    if (td != null)
                    {
                        point3D[] arr = null;
                        if (arr != null)
                        {
                            canale.coords = canale.loadCoords(0);
                            canale.coords = point3D.toScale(canale.coords, 0.01);
                            curgeom.addReach(canale.Nome, canale.Categoria, point2D.getList2D(canale.coords, 1, 1), "");
                            ///make station
                            double curChannnelDistance = 10;
                            int nSubVertex = 5;
                            double cumulativeDistance = 1;
                            point2D[] arr2d = point2D.getList2D(arr, 1, 1);
                            double minx = arr2d.Min(p => p.x);
                            for(int i=1;i <= arr2d.Length; i++)
                            {
                                arr2d[i-1].x += Math.Abs(minx);
                            }
                            for (int i = 1; i < canale.coords.Length; i++)
                            {
                                HECRAS.Geom.Station station = new HECRAS.Geom.Station( cumulativeDistance.ToString(), canale.Nome);
                                point3D[] pxyz = canale.getSection(i, 0, curChannnelDistance, nSubVertex);
                                station.setCutLine(pxyz);
                                station.setCrossSection(arr2d);
                                station.setMainChannel(arr[0].x, arr[arr.Length - 1].x);
                                station.setManning(0.07, 0.04, 0.07);
                                curgeom.stations.Add(station);
                                cumulativeDistance ++;

                                HECRAS.Geom.Station station2 = new HECRAS.Geom.Station(cumulativeDistance.ToString(), canale.Nome);
                                pxyz = canale.getSection(i, .5, curChannnelDistance, nSubVertex);
                                station2.setCutLine(pxyz);
                                station2.setCrossSection(arr2d);
                                station2.setMainChannel(arr[0].x, arr[arr.Length-1].x);
                                station2.setManning(0.07, 0.04, 0.07);
                                curgeom.stations.Add(station2);
                                cumulativeDistance++;

                                HECRAS.Geom.Station station3 = new HECRAS.Geom.Station(cumulativeDistance.ToString(), canale.Nome);
                                pxyz = canale.getSection(i, 1, curChannnelDistance, nSubVertex);
                                station3.setCutLine(pxyz);
                                station3.setCrossSection(arr2d);
                                station3.setMainChannel(arr[0].x, arr[arr.Length - 1].x);
                                station3.setManning(0.07, 0.04, 0.07);
                                curgeom.stations.Add(station3);
                                cumulativeDistance++;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// crea una csiDefNet input di Ed3 partendo dai valori dell'albero di calcolo
        /// </summary>
        /// <returns>DefNet</returns>
        public DefNet saveNet(int mode)
        {
            // Builds a DefNet from the channels with no calculation settings: channel n gets start
            // node n_1 and end node n_2 at its first and last vertex, x and y divided by 100 and z
            // unchanged, and one reach between them with slope divided by 100 and zero area data.
            DefNet net = new DefNet();

            for (int n = 1; n <= getDataCount(csiType.CSICANALE); n++)
            {
                csiCanale ch = (csiCanale)this.getObject(csiType.CSICANALE, n);
                string objName = ch.objectName() + "." + ch.Nome;

                point3D p1 = csiRappresentazioneMultiLinea.getFirstVertex(ch);
                ///creiamo i picchetto(intesa come nodi di rete)
                string num1 = n.ToString() + "_1";
                string num2 = n.ToString() + "_2";
		        // The first vertex is dereferenced without a check, so a channel without vertices
		        // throws here.
		        DefNet.Picchetto ip = net.AddNodo(num1, p1.x/100, p1.y/100, p1.z);
		        if (ip != null) {
                    point3D p2 = csiRappresentazioneMultiLinea.getLastVertex(ch);
			        if (p2 != null) {
                        //aggiungo nodi finali
				        DefNet.Picchetto fp = net.AddNodo(num2, p2.x/100, p2.y/100, p2.z);
				        if (fp != null) {
					        //numero iniziale dei tratti
                            int nt = net.getTrattiCount();
					        //aggiungiamo i tratti
					        try {
                                // A reach that is rejected (null) or throws ends the build and
                                // returns the net built so far, without reporting which channel
                                // stopped it.
                                if (net.AddTratto(ch.Nome, ip.Nome, fp.Nome, ch.getTipologia().Nome, ch.pendenza / 100, ch.Lunghezza, 0, 0, 0, 0) == null)
						            return net;						
					        } catch (Exception) {
						        return net;
					        }
				        }							
			        }			
		        }
	        }
            return net;
        }

        /// <summary>
        /// Esegue il calcolo (dove mode=1 verifica con esito), solleva APP_Exception
        /// </summary>
        public List<csiObjectMsgLink> calculate(int mode)
        {
            // The message list is reset at the start; each early exit below returns it with the
            // reason recorded as an error.
            clearMessages();
            // The defaults GS and Kgs stay in effect when c.Formula matches none of the four
            // listed formulas.
            string formula = "GS", unitkms="Kgs";
            List<string> lpTipoSez = new List<string>();

            csiReteDeflusso rete = (csiReteDeflusso)getObject(csiType.CSIRETEDEFLUSSO, 1);
            if (rete == null)
            {
                addError("Impossibile trovare la rete!");
                return messages;
            }
            csiLeggePioggia lp = (csiLeggePioggia)getObject(csiType.CSILEGGEPIOGGIA, 1);
            if (lp == null)
            {
                addError("Impossibile trovare la legge di pioggia!");
                return messages;
            }

            clearMessages();
            addMessage("#PARAMETRI DELLA RETE");
            csiCalcoloReteDeflusso c = (csiCalcoloReteDeflusso)getObject(csiType.CSICALCOLORETEDEFLUSSO, 1);
            // A missing calculation object returns null rather than the message list.
            if (c == null)
                return null;
            int nc = getDataCount(csiType.CSICANALE);
            if (nc == 0)
            {
                addError("Non sono presenti canali!");
                return messages;
            }

            // The formula index picks both the code passed to section definitions and the type
            // parameter read as roughness: index 1, for instance, gives MS and parameter Kms.
            if (c.Formula.Equals(DefNet._ListofFormula[0]))
            {
                formula = "GS";
                unitkms = "Kgs";
            }
            else if (c.Formula.Equals(DefNet._ListofFormula[1]))
            {
                formula = "MS";
                unitkms = "Kms";
            }
            else if(c.Formula.Equals(DefNet._ListofFormula[2]))
            {
                formula = "CB";
                unitkms = "Kcb";
            }
            else if (c.Formula.Equals(DefNet._ListofFormula[3]))
            {
                formula = "CK";
                unitkms = "Kck";
            }
            // bCalculate stays false on every early exit and turns true only after the run and the
            // checks finish.
            bCalculate = false;
            addMessage("Metodo di calcolo: " + c.Metodo);
            if (c.Metodo.Equals("Razionale")) addMessage("Formula per il calcolo delle portate: " + c.FormulaQ);
            addMessage("Formula di resistenza: " + c.Formula);
            // Clears the 2D views of the channels before the new results are produced.
            ClearViews(csiType.CSIVIEW2D, csiType.CSICANALE);

            //costruzione modello di calcolo
            executeProcess = 0;
            // executeProcess and its label report progress in steps of 0, 30, 60, 80 and 100.
            executeProcessLabel = "Creazione modello di calcolo";
            DefNet net = null;
            ///creo un oggetto rete
            try
            {
                // A failure constructing the calculation engine is reported as an error and ends
                // the run.
                net = new DefNet(true);
            }
            catch (Exception e)
            {
                addError("Impossibile usare il modulo di calcolo: " + e.Message);
                return messages;
            }

            net.setPrecisione(c.Precisione);
            addMessage("Precisione: " + c.Precisione.ToString());

            // The method can be chosen only when isEI is true; otherwise Razionale is used
            // whatever c.Metodo says. An unknown method adds an error, which stops the run at the
            // error check after the model is built.
            if (csiTaskManager.isEI())
            {
                if (c.Metodo.Equals("Invaso-Iannelli")) net.setMetodoIannelli(c.Cotecchia);
                else if (c.Metodo.Equals("Invaso")) net.setMetodoInvaso();
                else if (c.Metodo.Equals("Corrivazione")) net.setMetodoCorrivazione();
                else if (c.Metodo.Equals("Razionale")) net.setMetodoRazionale();
                else addError("Metodo di calcolo <" + c.Metodo + "> non previsto in questa versione");
            }
            else
                net.setMetodoRazionale();
            // Rain-law errors, like method errors, do not return at once; the three-parameter and
            // VAPI laws need isEI and also add an error unless the method is Corrivazione.
            if (lp.Descrizione.Equals("monomia ad un tratto"))
            {
                net.setLeggePioggiaMonomia1(lp.a, lp.n);
                addMessage("Legge di pioggia monomia: a=" + lp.a.ToString() + " n=" + lp.n.ToString());
            }
            else if (lp.Descrizione.Equals("monomia a due tratti"))
            {
                net.setLeggePioggiaMonomia2(lp.a, lp.n, lp.to, lp._a, lp._n);
                addMessage("Legge di pioggia binomia: a=" + lp.a.ToString() + " n=" + lp.n.ToString() + " a'=" + lp._a.ToString() + " n'=" + lp._n.ToString());
            }
            else if (csiTaskManager.isEI() && lp.Descrizione.Equals("a tre parametri"))
            {
                net.setLeggePioggia3Parametri(lp.a, lp.b, lp.m);
                if (!c.Metodo.Equals("Corrivazione")) addError("Legge di pioggia a 3 parametri disponibile solo per il metodo della Corrivazione");
            }
            else if (csiTaskManager.isEI() && lp.Descrizione.Equals("vapi"))
            {
                net.setLeggePioggiaVAPI(lp.Compartimento, lp.ValoriVAPI);
                if (!c.Metodo.Equals("Corrivazione")) addError("Legge di pioggia VAPI disponibile solo per il metodo della Corrivazione");
            }
            else
                addError("Legge di pioggia non supportata");
            // The Puppini and Fantoli flags are always passed on but reported only when true.
            net.setPuppini(lp.Puppini);
            if (lp.Puppini)
                addMessage("Puppini attivo");
            net.setFantoli(lp.Fantoli);
            if(lp.Fantoli)
                addMessage("Fantoli attivo");

            // Channel n gets nodes n_1 and n_2 at its unscaled first and last vertex; a channel
            // missing either vertex, or whose node is rejected, is skipped without a message and
            // is caught later by the reach-count check.
            for (int n = 1; n <= getDataCount(csiType.CSICANALE); n++)
            {
                csiCanale qi = (csiCanale)this.getObject(csiType.CSICANALE, n);
                csiForma2D sez = qi.getTipologia().Forma2D;
                string objName = qi.objectName() + "." + qi.Nome;
                
		        point3D p1 = csiRappresentazioneMultiLinea.getFirstVertex(qi);
                if (p1 != null)
                {
                    string num1 = n.ToString() + "_1";
                    string num2 = n.ToString() + "_2";
                    ///creiamo i picchetto(intesa come nodi di rete)
                    DefNet.Picchetto i_p = net.AddNodo(num1, p1.x, p1.y, p1.z);
                    if (i_p != null)
                    {
                        point3D p2 = csiRappresentazioneMultiLinea.getLastVertex(qi);
                        if (p2 != null)
                        {
                            //aggiungo nodi finali
                            DefNet.Picchetto f_p = net.AddNodo(num2, p2.x, p2.y, p2.z);
                            if (f_p != null)
                            {
                                //numero iniziale dei tratti
                                int nt = net.getTrattiCount();

                                //aggiungiamo i tratti

                                csiTipologia td = (csiTipologia)qi.getTipologia();
                                // Each section type is defined once, keyed by type name in
                                // lpTipoSez; later channels of the same type reuse it.
                                if (!lpTipoSez.Contains(td.Nome))
                                {
                                    double k = td.getParameter(unitkms);
                                    // A zero roughness adds an error and skips this channel's
                                    // reach; the name is not remembered, so every channel of that
                                    // type repeats the error.
                                    if (k == 0)
                                    {
                                        addError("La tipologia " + td.Nome + " non ha un coefficiente di scabrezza valido", csiType.TIPOLOGIA, qi.getTipologia().ID);
                                        continue;
                                    }
                                    // A trapezoid's inclination in degrees becomes its tangent, so
                                    // 45 gives 1. Polygonal sections need the shape's points; an
                                    // unsupported type adds an error but is still recorded as
                                    // processed.
                                    if (sez.Tipo.Equals("Scatolare")) net.AddSezioneScat(td.Nome, sez.getLunghezza(uSdM_L.m), sez.getAltezza(uSdM_L.m), formula, k);
                                    else if (sez.Tipo.Equals("Trapezia")) net.AddSezioneTrap(td.Nome, sez.getLunghezza(uSdM_L.m), sez.getAltezza(uSdM_L.m), Math.Tan(sez.getInclinazione() * Math.PI / 180), formula, k);
                                    else if (sez.Tipo.StartsWith("Rettangolare")) net.AddSezioneRett(td.Nome, sez.getLunghezza(uSdM_L.m), sez.getAltezza(uSdM_L.m), formula, k);
                                    else if (sez.Tipo.StartsWith("Poligonale") && td.Forma2D != null && td.Forma2D.Punti != null)
                                        net.AddSezioneGenerica(td.Nome, td.Forma2D.Punti, formula, k);
                                    else addError("La tipologia " + sez.Tipo + " non è supportata", csiType.TIPOLOGIA, qi.getTipologia().ID);
                                    lpTipoSez.Add(td.Nome);
                                }
                                try
                                {
                                    double ac = qi.Ac;
                                    double phi = qi.Phi;
                                    double wp = qi.Wp;
                                    double tr = qi.tr;
                                    // With the automatic flags on, the measured length and slope
                                    // overwrite the calculation values stored on the channel.
                                    if (rete.LungCalcAutom) qi.lunghezza_calc = qi.Lunghezza;
                                    if (rete.PendCalcAutom) qi.pendenza_calc = qi.pendenza;
                                    // The calculation slope must lie in (0, 10], so 0 or 12 adds
                                    // an error; it is passed divided by 100, so 2 becomes 0.02.
                                    if (qi.pendenza_calc <= 0 || qi.pendenza_calc > 10)
                                        addError("La pendenza di calcolo non è corretta", csiType.CSICANALE, qi.ID);
                                    if (ac == 0) addWarning("Canale <" + qi.Nome + "> con Ac=0", qi.csiType(), qi.ID);
                                    // A rejected or throwing reach ends the whole calculation at
                                    // once with an error linked to the channel.
                                    if (net.AddTratto(qi.Nome, i_p.Nome, f_p.Nome, qi.getTipologia().Nome, qi.pendenza_calc / 100, qi.lunghezza_calc, ac, phi, wp, tr) == null)
                                    {
                                        addError("Impossibile inserire il canale <" + qi.Nome + ">", qi.csiType(), qi.ID);
                                        return messages;
                                    }
                                }
                                catch (Exception e)
                                {
                                    addError("Impossibile inserire il canale <" + qi.Nome + ">: " + e.Message, qi.csiType(), qi.ID);
                                    return messages;
                                }
                                // Intermediate vertices 2 to count−1 are attached to the reach by
                                // channel name.
                                for (int j = 2; j <= csiRappresentazioneMultiLinea.getNumVertex(qi) - 1; j++)
                                {
                                    p2 = qi.getVertex(j);
                                    if (p2 != null)
                                    {
                                        net.AddVerticeTratto(qi.Nome, new point3D(p2.x, p2.y, p2.z));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            addMessage("Numero di canali: "+ nc.ToString());
            // A failed verify-mode check on any channel is reported as an error.
            for (int n = 1; n <= getDataCount(csiType.CSICANALE); n++)
            {
                csiObject canale = this.getObject(csiType.CSICANALE, n);
                csiCheck ck = canale.getCheck(csiObject.checkMode.verify);
                if (ck != null && !ck.bResult)
                {
                    addError(canale.objectName() + "." + canale.getName() + ": " + ck.status, canale.csiType(), canale.ID);
                }
            }

            // Mode 1 stops on any warning or error; other modes stop only on errors, and both
            // record the outcome in c.verifica.
            if (mode == 1)
            {
                if (getCountMessages(csiObjectMsgLink.Tipo.warning) != 0 ||
                    getCountMessages(csiObjectMsgLink.Tipo.error) != 0)
                {
                    executeProcess = 100;
                    c.verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
                    addCommentMessage(c.verifica);
                    return messages;
                }
            }
            if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                executeProcess = 100;
                c.verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                addCommentMessage(c.verifica);
                return messages;
            }
            // Results are read back by channel index, so the engine must hold exactly one reach
            // per channel; a channel skipped without an error makes the counts differ, and this
            // throws instead of returning messages.
            if (nc != net.Tratti.Count)
                throw new ApplicationException("Errore durante la generazione del modello");
            //calcolo modello
            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            addMessage("#CALCOLO");

            try
            {
                // The log goes to the temp folder as the active file name plus _Rete.log, after a
                // failure as well as after success.
                net.Calculate();
                net.saveLog(getTempPath() + getActiveFileName(csiString.ONLY_NAME) + "_Rete.log");
            }
            catch (Exception e)
            {
                int cst = 0, cid = 0;
                // The engine's err names the failing reach; the channel with that Nome supplies
                // type and ID so the error links to it, otherwise both stay 0.
                if (!net.err.objName.Equals(""))
                {
                    //trovo l'oggetto che ha generato l'errore
                    csiObject oc = this.getObject(csiType.CSICANALE, "Nome", net.err.objName);
                    if (oc != null)
                    {
                        cst = oc.csiType();
                        cid = oc.ID;
                    }
                }
                // Non-convergence and the two insufficient-section codes get specific texts; any
                // other failure reports the exception message.
                if (net.err.errno == DefNet.Err.NonConverge)
                {
                    addError("Non converge nel tratto: <" + net.err.objName + "> " + net.err.msg, cst, cid);
                }
                else if (net.err.errno == DefNet.Err.SezInsuffQPioggia)
                {
                    addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, cst, cid);
                }
                else if (net.err.errno == DefNet.Err.SezInsuffQmax)
                {
                    addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, cst, cid);
                }
                else
                {
                    addError("Errore di calcolo: " + e.Message);
                }
                net.saveLog(getTempPath() + getActiveFileName(csiString.ONLY_NAME) + "_Rete.log");
                return messages;
            }

            //verifiche idrauliche su canali
            executeProcess = 60;
            executeProcessLabel = "Calcolo portate";
            addMessage("#VERIFICHE CANALI");
            // Results are copied by index n, relying on reach n matching channel n as the count
            // check required; the flow and derived values are stored on the channel and a summary
            // line is added.
            for (int n = 1; n <= getDataCount(csiType.CSICANALE); n++)
            {
                csiCanale ci = (csiCanale)this.getObject(csiType.CSICANALE, n);
                ci.Qo = net.getQtotTratto(n);
                ci.setVarD("u", net.getUTratto(n));
                ci.setVarD("tc", net.getDurataCriticaTratto(n));
                ci.setVarD("intensità", net.getIntensitàTratto(n));
                ci.setVarD("SumAc", net.getSumAcTratto(n));
                ci.setVarD("AvgPhi", net.getAvgPhiTratto(n));
                ci.setVarD("Wo", net.getWoTratto(n));
                addMessage("Canale<" + ci.Nome + "> Q/Qmax=" + ci.Qo.ToString("0.####") + "/" +
                    ci.Qmax.ToString("0.####") + " mc/s Ac/Actot=" + ci.Ac.ToString("0.####") +
                    "/" + ci.SumAc.ToString("0.####"));
            }

            //calcoli su canali
            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";
            for (int n = 1; n <= getDataCount(csiType.CSICANALE); n++)
            {
                csiProduct p = (csiProduct)this.getObject(csiType.CSICANALE, n);

                csiVerifica vf = p.getVerifica(0);
                if (vf != null)
                {
                    // Each limit applies only when positive. The first violated limit replaces the
                    // status and marks failure, later ones are appended; V 2.345 with Vmax 2 gives
                    // V>Vmax(2.35>2).
                    if (c.Vmax > 0 && p.getVarD("V") > c.Vmax)
                    {
                        string s = "V>Vmax(" + p.getVarD("V").ToString("0.##") + ">" + c.Vmax.ToString() + ")";
                        if (vf.bResult)
                        {
                            vf.bResult = false;
                            vf.status = s;
                        }
                        else
                        {
                            vf.status += " " + s;
                        }
                    }
                    if (c.Fmin > 0 && p.getVarD("Franco") < c.Fmin)
                    {
                        string s = "Franco<Fmin(" + p.getVarD("Franco").ToString("0.##") + "<" + c.Fmin.ToString() + ")";
                        if (vf.bResult)
                        {
                            vf.bResult = false;
                            vf.status = s;
                        }
                        else
                        {
                            vf.status += " " + s;
                        }
                    }
                    // The final status is stored on the channel; a failing channel becomes a
                    // warning and a passing one runs veridr.
                    p.setVarS("VerificaIdraulica", vf.status);
                    if (!vf.bResult)
                    {
                        addWarning(p.objectName() + "." + p.Nome + ": " + vf.status, p.csiType(), p.ID);
                    }
                    else
                    {
                        ((csiCanale)p).veridr();
                    }
                }
            }
            executeProcess = 100;
            executeProcessLabel = "";
            int warn = getCountMessages(csiObjectMsgLink.Tipo.warning);
            int err = getCountMessages(csiObjectMsgLink.Tipo.error);
            if (err > 0 && warn > 0)
            {
                c.verifica = "ATTENZIONE " + err.ToString() + " errori " + warn.ToString() + " avvertenze";
            }
            if (err > 0)
            {
                c.verifica = "ATTENZIONE " + err.ToString() + " errori";
            }
            if (warn > 0)
            {
                c.verifica = "ATTENZIONE " + warn.ToString() + " avvertenze";
            }
            else
            {
                c.verifica = "Verifica OK";
                addMessage("Calcolo effettuato con successo");
            }
            // Reached only when the engine ran and every channel was processed, marking the
            // results as current.
            bCalculate = true;
            return messages;
        }



        /// <exclude />
        public void initProgetto()
        {
            // Caches the project object at index 1 in the progetto field.
            progetto = (csiProgettoReteDeflusso)getObject(csiType.CSIPROGETTORETEDEFLUSSO, 1);
        }
        public void definisciProfili()
        {
        }

    }
}
