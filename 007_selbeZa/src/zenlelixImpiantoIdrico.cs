/*
 * Models a building's water supply network and runs its checks, calculations and printed reports.
 * The class keeps its design parameters and element counts in named variables. It also loads the
 * network's elements into arrays that stay in place between calculation stages. calculate runs
 * three stages in a fixed order, each only if the one before returned true: flows in the upper
 * network from branches up to risers, collectors and generators, then a Hardy Cross solution of
 * the lower network for each intake well, then pressure checks at each fixture. check validates
 * the elements beforehand, and printDocument hands one of three report builders to
 * csiActionCommand.PrintProcess.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Gestione dell'impianto idrico
    /// </summary>
    public class csiImpiantoIdrico : csiImpianto
    {
        #region Parametri dell'impianto
        /// <summary>
        /// Velocità massima nelle diramazioni
        /// </summary>
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Vmax diramazioni")]
        [Description("Velocità massima nelle diramazioni")]
        [Category("D) Calcolo")]
        public double VmaxDir
        {
            // There is no backing field: reads and writes go through the named variable "VmaxDir"
            // using getVarD and setVar. A stored zero counts as unset, and init replaces it with a
            // default.
            get { return getVarD("VmaxDir"); }
            set { setVar("VmaxDir", value); }
        }

        /// <summary>
        /// Velocità massima nelle montanti
        /// </summary>
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Vmax montanti")]
        [Description("Velocità massima nelle montanti")]
        [Category("D) Calcolo")]
        public double VmaxCol
        {
            // Stored under "VmaxCol" in the same variable store. init sets it to 2.0 whenever it
            // reads back as zero.
            get { return getVarD("VmaxCol"); }
            set { setVar("VmaxCol", value); }
        }

        /// <summary>
        /// Velocità massima nelle adduzioni
        /// </summary>
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Vmax adduzioni")]
        [Description("Velocità massima nelle adduzioni")]
        [Category("D) Calcolo")]
        public double VmaxAdd
        {
            // Stored under "VmaxAdd". init sets it to 2.0 whenever it reads back as zero.
            get { return getVarD("VmaxAdd"); }
            set { setVar("VmaxAdd", value); }
        }

        /// <summary>
        /// Pressione minima all'apparecchio
        /// </summary>
        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Pressione minima all'apparecchio")]
        [Category("D) Calcolo")]
        public double Pmin
        {
            // Stored under "Pmin". init sets it to 5.0 whenever it reads back as zero, so an
            // explicit zero never survives an init.
            get { return getVarD("Pmin"); }
            set { setVar("Pmin", value); }
        }

        /// <summary>
        /// Pressione massima all'apparecchio
        /// </summary>
        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Pressione massima all'apparecchio")]
        [Category("D) Calcolo")]
        public double Pmax
        {
            // Stored under "Pmax". init sets it to 10 whenever it reads back as zero.
            get { return getVarD("Pmax"); }
            set { setVar("Pmax", value); }
        }
        #endregion

        #region Statistiche
        /// <summary>
        /// Numero di unità ACS
        /// </summary>
        [Description("Numero di unità ACS")]
        [Category("E) Elementi")]
        public int ACS
        {
            // Each read recounts the elements with getDataCount and passes the count through
            // setVarI. The count is taken live from the component, never from a cached field.
            get { return setVarI("ACS",component.getDataCount(542)); }
        }

        /// <summary>
        /// Numero di colonne montanti
        /// </summary>
        [Description("Numero di colonne montanti")]
        [Category("E) Elementi")]
        public int Montanti
        {
            // Counts riser objects, the same type that getOrigine maps to "Montante" and that
            // calculate casts to csiColonnaMontante.
            get { return setVarI("Montanti", component.getDataCount(463)); }
        }

        /// <summary>
        /// Numero di collettori di distribuzione
        /// </summary>
        [Description("Numero di collettori di distribuzione")]
        [Category("E) Elementi")]
        public int Collettori
        {
            // Counts collector objects, the type that getOrigine maps to "Collettore" and that
            // calculate casts to csiCollettoreIdrico.
            get { return setVarI("Collettori", component.getDataCount(480)); }
        }

        /// <summary>
        /// Lunghezza delle diramazioni
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza delle diramazioni")]
        [Category("E) Elementi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Diramazioni
        {
            get {
                // Only element 1 of the statistic array is used as the branch length. A null
                // array, or one with fewer than two entries, gives 0.
                double[] s = component.getStatisticData2(479, "lunghezza_calc");
                if ((!Equals(s, null)) && (s.Length>1))
                {
                    return setVarD("Diramazioni", s[1]);
                }
                return setVarD("Diramazioni", 0);
            }            
        }

        /// <summary>
        /// Numero di sanitari
        /// </summary>
        [Description("Numero di sanitari")]
        [Category("E) Elementi")]
        public int Sanitari
        {
            // Counts every fixture object, the type that calcolaPressioniReteSuperiore casts to
            // csiIdrosanitario.
            get { return setVarI("Sanitari", component.getDataCount(411)); }
        }

        /// <summary>
        /// Numero di WC
        /// </summary>
        [Description("Numero di WC")]
        [Category("E) Elementi")]
        public int WC
        {
            // Same element type as Sanitari, filtered with a LIKE pattern, so every fixture whose
            // Tipo starts with "WC" counts, whatever follows.
            get { return setVarI("WC", component.getDataCount(411,"Tipo LIKE 'WC%'")); }
        }

        /// <summary>
        /// Numero di lavabi
        /// </summary>
        [Description("Numero di lavabi")]
        [Category("E) Elementi")]
        public int Lavabi
        {
            // Prefix match as in WC: any Tipo beginning with "Lavabo" is counted.
            get { return setVarI("Lavabi", component.getDataCount(411, "Tipo LIKE 'Lavabo%'")); }
        }
        #endregion

        #region Variabili di calcolo
        /// <summary>
        /// These arrays hold the elements loaded by the calculation stages. initRisultati resets
        /// the values of whatever they held from the previous run, and calcolaReteSuperiore refills
        /// them. They are null until a stage assigns them.
        /// </summary>
        csiObject[] diramazioni;
        csiObject[] collettori;
        csiObject[] montanti;
        csiObject[] generatori;
        csiObject[] pozzetti;
        csiObject[] condotte;
        #endregion

        /// <summary>
        /// Crea un impianto nel componente csiEditor passato come riferimento
        /// </summary>
        /// <param name="component">Riferimento al componente csiEditor</param>
        public csiImpiantoIdrico(csiComponent component) : base(component, 0) { }

        /// <summary>
        /// Recupera l'impianto di indice index
        /// </summary>
        /// <param name="component">Riferimento al componente csiEditor</param>
        /// <param name="index">Indice dell'impianto</param>
        public csiImpiantoIdrico(csiComponent component, int index) : base(component, index) { init(); }

        /// <summary>
        /// Recupera l'impianto di indice index
        /// </summary>
        /// <param name="component">Riferimento al componente csiEditor</param>
        /// <param name="index">Indice dell'impianto</param>
        /// <param name="bInit">Inizializza la classe</param>
        public csiImpiantoIdrico(csiComponent component, int index, bool bInit) : base(component, index) {
            // init runs whatever bInit holds, so this overload behaves the same as the
            // two-argument constructor. Only the single-argument constructor skips init.
            init();
        }

        /// <summary>
        /// Inizializza l'impianto
        /// </summary>
        public override void init()
        {
            // base.init runs before the defaults are tested, so the zero checks below see whatever
            // state the base initialisation leaves.
            base.init();

            // Each parameter that reads as exactly zero gets its default. Non-zero values,
            // including negative ones, are kept as they are.
            if (VmaxDir == 0) VmaxDir = 1.5;
            if (VmaxCol == 0) VmaxCol = 2.0;
            if (VmaxAdd == 0) VmaxAdd = 2.0;
            if (Pmin == 0) Pmin = 5.0;
            if (Pmax == 0) Pmax = 10;

            // Set through the type name, so this flag is shared by every csiEMTrasporto rather
            // than belonging to this plant. It is forced to false on every init.
            csiEMTrasporto.bLengthAutom = false;
        }

        /// <summary>
        /// Riceve i dati dalla maschera di wizard
        /// </summary>
        /// <returns></returns>
        public override object getWizardData()
        {
            // The wizard form data is built from the component on every call; no instance is kept
            // here.
            return new csiWizardDataImpianto(component);
        }

        /// <summary>
        /// Imposta i dati dopo la creazione mediante wizard
        /// </summary>
        /// <param name="data"></param>
        public override void setWizardData(object data)
        {
            // A direct cast, so passing anything other than a csiWizardDataImpianto throws
            // InvalidCastException before any data is cleared.
            csiWizardDataImpianto wizardData = (csiWizardDataImpianto)data;

            // Mode 0 selects "Schema"; every other value, not only 1, selects "Modello".
            if (wizardData.mode == 0)
            {
                setVar("Modalita", "Schema");
            } else
            {
                setVar("Modalita","Modello");
            }

            // Existing elements of these types are removed before floors and schema elements are
            // added. Running the wizard again therefore replaces the project contents instead of
            // appending to them.
            component.clearData(400);
            component.clearData(407);
            component.clearData(463);
            component.clearData(124);
            component.clearData(542);
            component.clearData(479);
            component.clearData(411);
            component.clearData(143);

            // The loop is one-based, and names follow the zero-based floor number. For example,
            // NumPiani = 3 gives "PianoTerra", "Piano1" and "Piano2". Zero or a negative count
            // adds no floors.
            for (int i=1;i<=wizardData.NumPiani;i++)
            {
                string s = "Piano" + (i-1).ToString();
                if (i == 1) s = "PianoTerra";
                csiPiano Piano = csiPiano.add(component, s);
                // Only the ground floor is marked external, and every floor is marked internal.
                Piano.bEsterno = (i == 1);
                Piano.bInterno = true;                
            }

            // Only schema mode seeds risers and wells. Model mode leaves the cleared types empty
            // after the floors are created.
            if (Modalita.Equals("Schema"))
            {                                
                for (int i = 1; i <= wizardData.NumMontantiIdrico; i++)
                {
                    // Each riser is added with an empty name, NumMontantiIdrico times.
                    csiColonnaMontante.addToSchema(component, "");
                }

                csiPozzettoAcquedotto.addsToSchema(component);
            }
        }

        /// <summary>
        /// A static list, so one instance is shared by every csiImpiantoIdrico.
        /// isCondottaLinkToPozzetto uses it as its visited set. A caller must clear it before each
        /// top-level call, as calcolaReteInferiore does, or pipes visited during an earlier search
        /// block later ones.
        /// </summary>
        static List<string> _listTree = new List<string>();

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName() { return "ImpiantoIdrico"; }

        /// <summary>
        /// Restituisce il nome della lista degli oggetti
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "ImpiantiIdrici"; }

        /// <summary>
        /// Restituisce il tipo indice dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return 806; }

        /// <summary>
        /// Indice relativo all'icona da mostrare nella lista delle proprietà
        /// </summary>
        /// <param name="mode">Modo di visualizzazione</param>
        /// <returns></returns>
        public override int getIcon(int mode) { return 441; }

        /// <summary>
        /// Esegue il controllo del progetto
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override List<csiObjectMsgLink> check(int mode)
        {
            //Lista degli oggetti da controllare
            int[] iList = new int[] { 411, 480, 479, 463, 124,143};
            // Progress starts at 10, and the per-element loop below moves it up to at most 80
            // before it is set to 100 at the end.
            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;

            //Resetta i messaggi
            component.clearMessages();

            //Conta gli oggetti
            int n = 0; for (int i = 1; i <= iList.Length; i++) { n += component.getDataCount(iList[i - 1]); }

            //Verifica la validità degli elementi
            csiDrawMode dm = new csiDrawMode();
            // k counts only enabled elements, while n counts every element. With disabled elements
            // present, the progress therefore stops short of 80.
            int k = 0;
            for (int i=1;i<=iList.Length;i++)
            {
                // The count is read again for each type and used for both the loop bound and the
                // summary message. getObject is addressed one-based, from 1 to count.
                int count = component.getDataCount(iList[i - 1]);

                for (int c=1;c<=count;c++)
                {
                    // Every type in iList is cast to csiProduct. A type added to the list must
                    // derive from it.
                    csiProduct a = (csiProduct)component.getObject(iList[i - 1], c);
                    // Disabled elements get no check, no origin/destination test and no progress
                    // step.
                    if (!a.Disabilitato)
                    {
                        // A null check result is treated as passing. Only an explicit failing
                        // result adds a warning.
                        csiCheck check = a.getCheck(csiObject.checkMode.verify);
                        if (!Equals(check, null) && (!check.bResult))
                        {
                            component.addWarning("Warning: " + a.getTooltip(dm) + " " + check.status, a.csiType(), a.ID);
                        }

                        //Controllo origine uguale a recapito
                        if (iList[i - 1] == 479)
                        {
                            // For branch and pipe types, equal "Origine" and "Recapito" strings
                            // are reported as an error rather than a warning. calculate counts
                            // this as an error in its summary, and calcolaReteSuperiore aborts on
                            // the same condition for collector branches.
                            if (a.getVarS("Origine").Equals(a.getVarS("Recapito")))
                            {
                                component.addError(new csiObjectMsgLink("La diramazione "+a.getName()+" ha origine e recapito coincidenti", a.csiType(), a.ID));
                            }
                        } else if (iList[i - 1] == 124)
                        {
                            if (a.getVarS("Origine").Equals(a.getVarS("Recapito")))
                            {
                                component.addError(new csiObjectMsgLink("La condotta " + a.getName() + " ha origine e recapito coincidenti", a.csiType(), a.ID));
                            }
                        }

                        // Progress is 10 plus 70 percent of the fraction done. For example, k = 5
                        // of n = 10 gives 10 + Convert.ToInt16(35.0) = 45. n is non-zero whenever
                        // this line runs, because k > 0 implies at least one counted element.
                        k++;
                        component.executeProcessLabel = "Check elementi (" + k.ToString() + "/" + n.ToString() + ")";
                        component.executeProcess = 10 + (Convert.ToInt16((Convert.ToDouble(k) / n) * 100 * 0.7));
                    }
                }

                //Stampa lista conteggi
                if (count > 0)
                {
                    // The single-argument getObject is used only to obtain the list name for the
                    // summary line, for example a count message per element type.
                    component.addMessage(component.getObject(iList[i - 1]).objectListName() + " n." + count.ToString());
                }
            }

            //Verifica esistenza di un pozzetto di presa
            int np = component.getDataCount(143, "Funzione", "presa");
            // The count looks only at wells whose "Funzione" equals "presa".
            component.executeProcessLabel = "Check pozzetti(" + np.ToString() + ")";
            // Both zero and more than one intake well raise this warning. The check requires
            // exactly one.
            if (np != 1)
            {
                component.addWarning("Warning: deve esistere un pozzetto di presa");
            }

            //Conta gli allarmi
            int nWarn = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            // The totals include every warning and error added above, including the per-element
            // ones, because clearMessages ran at the start.
            int nErrors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            // The final line is added as a warning in both outcomes, so it is counted in any later
            // message count.
            if ((nWarn > 0) || (nErrors > 0))
            {
                component.addWarning("WARNING(" + nWarn.ToString() + ") ERROR(" + nErrors.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            }
            else
            {
                component.addWarning("Controllo elementi di progetto superato");
            }

            //Termina la procedura di controllo
            component.executeProcessLabel = "Controllo effettuato";            
            component.executeProcess = 100;

            // Returns the component's own message list rather than a copy built here.
            return component.messages;
        }

        /// <summary>
        /// A depth-first search that reports whether pipe c is connected to well p, directly or
        /// through a chain of pipes that meet at shared wells. It returns true as soon as either
        /// end of a pipe resolves to a well with p's name. Visited pipes are tracked in the static
        /// _listTree, which the caller must clear first.
        /// </summary>
        public bool isCondottaLinkToPozzetto(csiCondotta c, csiPozzettoAcquedotto p)
        {
            // The pipe is marked visited before its neighbours are explored, so a loop of pipes
            // can't send the recursion back into c.
            _listTree.Add(c.Nome);

            //Recupera i pozzetti collegati alla condotta
            csiPozzettoAcquedotto POri = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int [] { 143 }, c.Origine);
            // Wells are compared by Nome, not by reference. Two different wells with the same name
            // would count as a match.
            if ((!Equals(POri,null)) && (POri.Nome.Equals(p.Nome))) return true;

            csiPozzettoAcquedotto PRec = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[] { 143 }, c.Recapito);
            if ((!Equals(PRec, null)) && (PRec.Nome.Equals(p.Nome))) return true;

            //Recupera le condotte collegate ai pozzetti
            if (!Equals(POri, null))
            {
                // From the origin well, every pipe that starts or ends there is explored. Pipes
                // already in _listTree are skipped, which keeps the search finite on networks with
                // cycles.
                csiObject[] la = component.getObjects(124, "Origine", POri.getLinkName());
                if (!Equals(la, null))
                {
                    foreach (csiObject a in la)
                    {
                        // The visited test uses the "Nome" variable, and the recursive call adds
                        // the same name on entry. The Add after a false result is therefore a
                        // repeat entry that only grows the list.
                        if (_listTree.IndexOf(a.getVarS("Nome"))==-1)
                        {
                            if (isCondottaLinkToPozzetto((csiCondotta)a, p)) { return true; }
                            _listTree.Add(a.getVarS("Nome"));
                        }
                    }
                }

                la = component.getObjects(124, "Recapito", POri.getLinkName());
                if (!Equals(la, null))
                {
                    foreach (csiObject a in la)
                    {
                        if (_listTree.IndexOf(a.getVarS("Nome"))==-1)
                        {
                            if (isCondottaLinkToPozzetto((csiCondotta)a, p)) { return true; }
                            _listTree.Add(a.getVarS("Nome"));
                        }
                    }
                }
            }

            // The destination well is explored in the same way, after every branch from the origin
            // well has failed.
            if (!Equals(PRec, null))
            {
                csiObject[] la = component.getObjects(124, "Origine", PRec.getLinkName());
                if (!Equals(la, null))
                {
                    foreach (csiObject a in la)
                    {
                        if (_listTree.IndexOf(a.getVarS("Nome"))==-1)
                        {
                            if (isCondottaLinkToPozzetto((csiCondotta)a, p)) { return true; }
                            _listTree.Add(a.getVarS("Nome"));
                        }
                    }
                }

                la = component.getObjects(124, "Recapito", PRec.getLinkName());
                if (!Equals(la, null))
                {
                    foreach (csiObject a in la)
                    {
                        if (_listTree.IndexOf(a.getVarS("Nome"))==-1)
                        {
                            if (isCondottaLinkToPozzetto((csiCondotta)a, p)) { return true; }
                            _listTree.Add(a.getVarS("Nome"));
                        }
                    }
                }
            }
            // Reached when neither end is p and no unvisited neighbouring pipe leads to it. Pipes
            // with no resolvable well at either end always end here.
            return false;
        }

        /// <summary>
        /// Restituisce l'oggetto associato ad origine
        /// </summary>
        /// <param name="origine">Descrizione stringa dell'origine nel formato Montante.montante_01</param>
        /// <returns></returns>
        public csiElement getOrigine(string origine)
        {
            // The literal "(non assegnato)" marks an unset link and yields null without a lookup.
            if (origine.Equals("(non assegnato)")) return null;
            // The text must split into exactly two parts on '.'. For example,
            // "Montante.montante_01" gives the type "Montante" and the name "montante_01", while a
            // name that itself contains a dot yields null.
            string[] sOri = origine.Split('.');
            if (sOri.Length != 2) return null;

            int iType = 0;
            string Nome = sOri[1];
            // Only the prefixes Montante, Generatore and Collettore are recognised, each tied to
            // its element type. Any other prefix leaves iType at 0 and returns null.
            if (sOri[0].Equals("Montante")) iType = 463;
            else if (sOri[0].Equals("Generatore")) iType = 542;
            else if (sOri[0].Equals("Collettore")) iType = 480;

            // The element is found by its "Nome" variable within the chosen type. The cast to
            // csiElement throws if the object found is not one.
            if (iType != 0) return (csiElement)component.getObject(iType,"Nome",Nome);

            return null;
        }

        /// <summary>
        /// Restituisce l'oggetto associato a recapito
        /// </summary>
        /// <param name="recapito">Descrizione stringa del recapito nel formato Montante.montante_01</param>
        /// <returns></returns>
        public csiElement getRecapito(string recapito)
        {
            // Same "(non assegnato)" and two-part rules as getOrigine.
            if (recapito.Equals("(non assegnato)")) return null;
            string[] sOri = recapito.Split('.');
            if (sOri.Length != 2) return null;

            int iType = 0;
            string Nome = sOri[1];
            // Collettore sets the collector type here, and no later branch in the else-chain
            // matches "Collettore", so the value is kept.
            if (sOri[0].Equals("Collettore")) iType = 480;
            // Fixture prefixes all map to the same fixture type. "WC" and "Lavatrice" match by
            // prefix, after length guards that stop Substring from throwing on short text, so for
            // example "WC sospeso.wc_01" resolves. The other fixture words must match exactly.
            if (sOri[0].Equals("Generatore")) iType = 542;
            else if (sOri[0].Length > 1 && sOri[0].Substring(0,2).Equals("WC")) iType = 411;
            else if (sOri[0].Equals("Bidet")) iType = 411;
            else if (sOri[0].Equals("Lavabo")) iType = 411;
            else if (sOri[0].Equals("Vasca")) iType = 411;
            else if (sOri[0].Equals("Doccia")) iType = 411;
            else if (sOri[0].Equals("Lavello")) iType = 411;
            else if (sOri[0].Equals("Lavastoviglie")) iType = 411;
            else if (sOri[0].Length > 8 && sOri[0].Substring(0, 9).Equals("Lavatrice")) iType = 411;


            // As in getOrigine, the lookup is by "Nome" within the chosen type, and an
            // unrecognised prefix returns null.
            if (iType != 0) return (csiElement)component.getObject(iType, "Nome", Nome);

            return null;
        }

        /// <summary>
        /// Richiama i commandi dell'impianto
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Adds no commands of its own. The result is the base dictionary, or a new empty one
            // when the base returns null, so callers never receive null.
            Dictionary<string, csiActionCommand> list = base.getCommands();
            
            if (Equals(list, null))
            {
                list = new Dictionary<string, csiActionCommand>();
            }            
            
            return list;
        }

        public override string printDocument(int index, string title, int mode)
        {
            // Builds the path to a Word template named after the report index, under the output
            // path and a folder named from the model extension minus its first character. For
            // example, index 2 reads "object.Template.2.docx".
            csiActionCommand ac = new csiActionCommand(component, this);
            string path = component.getOutputPath();
            string template = path + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            // Indices 1, 2 and 3 choose the calculation report, the materials report and the
            // declaration of conformity. Any other index prints nothing. The method always returns
            // an empty string, whatever the print produced.
            switch (index)
            {
                case 1: ac.PrintProcess(title,printRelazioneCalcolo, template, mode); break;
                // The materials report refreshes type usage before printing. printRelazioneCalcolo
                // does the same internally.
                case 2: component.UpdateUtilizzoTipologie(); ac.PrintProcess(title,printRelazioneMateriali, template, mode); break;
                case 3: ac.PrintProcess(title, printDichiarazioneConformità, template, mode); break;
            }
            
            return "";
        }

        public string printRelazioneCalcolo (string template, int mode)
        {
            // The report is built from the first object of this plant's type (806, as returned by
            // csiType), not necessarily from this instance.
            csiImpiantoIdrico imp = (csiImpiantoIdrico)component.getObject (806, 1);
            // An uncalculated plant asks for confirmation. Answering no returns an empty string
            // and produces no file.
            if (!imp.Calcolato)
            {
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?")) return "";
            }

            // Both the component's and the optional type catalogue's usage data are refreshed so
            // the report reflects the current project.
            component.UpdateUtilizzoTipologie();
            if (component.cmpTipologie != null)
            {
                component.cmpTipologie.UpdateUtilizzoTipologie();
            }

            csiPrintDocument p = new csiPrintDocument(component, imp.objectName(), 1);
            // Mode 0 takes the view format from configuration, defaulting to "pdf". Every other
            // mode takes the edit format, defaulting to "docx".
            if (mode == 0) p.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else p.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // The output file name joins two parts of the active file name and a fixed report
            // title. For example, with format "pdf" it ends in ".Relazione di calcolo.pdf".
            string outputFile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + p.formatExt;

            // The template is processed in a fixed order: conditional blocks, block expansion,
            // table expansion, then text conversion and trimming. setProcess reports 30 to 100
            // along the way, and close finishes the temporary output.
            p.open(template);
            p.setProcess(30);
            p.testConditionalBlocks();
            p.setProcess(50);
            p.expandBlocks();
            p.setProcess(60);
            p.expandTables(true);
            p.setProcess(80);
            p.convertText();
            p.trim();
            p.setProcess(100);
            p.close();

            try
            {
                // The temporary output is copied over any existing file with the final name, and
                // then deleted.
                File.Copy(p.getOutput(), outputFile, true);
                File.Delete(p.getOutput());
                return outputFile;
            } catch 
            {
                // If the copy or the delete throws, the temporary output path is returned instead.
                // The caller still gets a usable document location.
                return p.getOutput();
            }
        }

        public string printRelazioneMateriali(string template, int mode)
        {

            // Same pipeline as the calculation report, but without the calculated-state prompt or
            // the type usage refresh. printDocument does that refresh before calling this method.
            csiPrintDocument p = new csiPrintDocument(component, "ImpiantoIdrico", 1);
            if (mode == 0) p.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else p.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // Named like the calculation report, but with the title ".Relazione dei materiali.".
            string outputFile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione dei materiali." + p.formatExt;


                // Template steps and progress values match printRelazioneCalcolo.
                p.open(template);
                p.setProcess(30);
                p.testConditionalBlocks();
                p.setProcess(50);
                p.expandBlocks();
                p.setProcess(60);
                p.expandTables(true);
                p.setProcess(80);
                p.convertText();
                p.trim();
                p.setProcess(100);
                p.close();

                try
                {
                    // Same copy-then-delete handling: on any exception the temporary output path
                    // is returned.
                    File.Copy(p.getOutput(), outputFile, true);
                    File.Delete(p.getOutput());
                    return outputFile;
                }
                catch
                {
                    return p.getOutput();
                }
        }

        public string printDichiarazioneConformità(string template, int mode)
        {
            // The print document is opened with the name "DichiarazioneConformità" rather than the
            // plant's object name.
            csiPrintDocument p = new csiPrintDocument(component, "DichiarazioneConformità", 1);
            if (mode == 0) p.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else p.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string outputFile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Dichiarazione di conformità." + p.formatExt;

                // Unlike the two reports above, this pipeline goes straight from conditional
                // blocks to table expansion, with no expandBlocks step.
                p.open(template);
                p.setProcess(30);
                p.testConditionalBlocks();
                p.setProcess(50);
                p.expandTables(true);
                p.setProcess(80);
                p.convertText();
                p.trim();
                p.setProcess(100);
                p.close();

                try
                {
                    // Same copy-then-delete handling, with the temporary output path returned on
                    // failure.
                    File.Copy(p.getOutput(), outputFile, true);
                    File.Delete(p.getOutput());
                    return outputFile;
                }
                catch
                {
                    return p.getOutput();
                }
        }
        #region Metodo calculate

        /// <summary>
        /// Esegue i calcoli di verifica
        /// </summary>
        /// <param name="mode">Modo di esecuzione</param>
        /// <returns></returns>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // The plant is marked uncalculated while the stages run, and cached results from the
            // last run are reset first.
            Calcolato = false;
            initRisultati();

            //Reset dei messeggi
            component.clearMessages();
            component.addMessage("A) Calcolo fabbisogno portate impianto interno");
            component.executeProcessLabel = "Calcolo fabbisogno portate impianto interno";
            component.executeProcess = 10;
            // Each stage runs only if the previous one returned true. A failure in the upper
            // network skips both the lower network and the pressure checks.
            if (calcolaReteSuperiore())
            {
                component.executeProcess = 50;
                component.executeProcessLabel = "Calcolo rete esterna di adduzione";
                component.addMessage("B) Calcolo rete esterna di adduzione");
                // calcolaReteInferiore relies on the riser flows Qo set by calcolaReteSuperiore,
                // because it adds them to the wells before solving.
                if (calcolaReteInferiore())
                {
                    component.executeProcess = 80;
                    component.executeProcessLabel = "Calcolo pressioni agli utilizzatori";
                    component.addMessage("C) Calcolo pressioni agli utilizzatori");
                    // The pressure check reads fixture properties that depend on heads set by the
                    // lower network stage, so it only runs after that stage succeeds.
                    calcolaPressioniReteSuperiore();
                }
            }

            component.executeProcess = 100;
            component.executeProcessLabel = "";

            //Riporta l'esito dei calcoli
            int nWarn = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int nErrors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            // As in check, the summary is added as a warning in both outcomes.
            if ((nWarn > 0) || (nErrors > 0))
            {
                component.addWarning("WARNING(" + nWarn.ToString() + ") ERROR(" + nErrors.ToString() + "): sono presenti warning/errori");
            }
            else
            {
                component.addWarning("Verifica eseguita");
            }
            // The plant is marked calculated even when a stage stopped early or errors were
            // reported. Callers have to read the messages to know whether the results are valid.
            Calcolato = true;
            return component.messages;
        }
        
        /// <summary>
        /// Zeros the result variables of elements loaded by a previous run. Arrays that are still
        /// null are skipped, so on the first run nothing is reset here.
        /// </summary>
        public void initRisultati ()
        {
            // Branches reset "UC", collectors reset "UCf" and "UCc", risers reset "UC" and "Qo",
            // and pipes reset "DH", "Qo" and "V".
            if (!Equals(this.diramazioni,null))
            {
                for (int i=1;i<=this.diramazioni.Length;i++)
                {
                    this.diramazioni[i - 1].setVar("UC", 0);
                }
            }

            if (!Equals(this.collettori, null))
            {
                for (int i=1;i<=this.collettori.Length;i++)
                {
                    this.collettori[i - 1].setVar("UCf", 0);
                    this.collettori[i - 1].setVar("UCc", 0);
                }
            }

            if (!Equals(this.montanti, null))
            {
                for (int i=1;i<=this.montanti.Length;i++)
                {
                    this.montanti[i - 1].setVar("UC", 0);                    
                    this.montanti[i - 1].setVar("Qo", 0);
                }
            }

            if (!Equals(this.condotte,null))
            {
                for (int i=1;i<=this.condotte.Length;i++)
                {
                    this.condotte[i - 1].setVar("DH", 0);
                    this.condotte[i - 1].setVar("Qo", 0);
                    this.condotte[i - 1].setVar("V", 0);
                }

                
            }
        }

        ///
        /// <summary>
        /// Verifica della rete dal punto di consegna fino ai montanti ed ai recapiti singoli (D.1)
        /// </summary>
        /// <returns></returns>
        public bool calcolaReteSuperiore()
        {
            //Inizializzazione
            component.executeProcessLabel = "Inizializzazione";


            // Loads the elements this stage works on into the shared fields. With no branches the
            // stage stops and the whole calculation ends after its summary.
            this.diramazioni = component.getObjects(479, true);
            this.collettori = component.getObjects(480);
            this.montanti = component.getObjects(463, false);
            this.pozzetti = component.getObjects(143, false);

            //Verifica la presenza delle dirmamazioni
            if (Equals(this.diramazioni,null)) { component.addWarning("Non sono presenti diramazioni"); return false;  }
            component.addMessage("Numero di diramazioni: " + diramazioni.Length.ToString());
            
            //Elenca il numero di collettori
            if (!Equals(this.collettori,null)) component.addMessage("Numero di collettori: " + collettori.Length.ToString());

            //Inizializza i pozzetti
            component.executeProcessLabel = "Inizializza pozzetti";
            // Intake wells have "Q" zeroed. Delivery wells have both "H" and "Q" zeroed, so the
            // flows added later for risers and branches start from nothing.
            if (!Equals(this.pozzetti, null))
            {
                for (int i=1;i<=this.pozzetti.Length;i++)
                {
                    csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)this.pozzetti[i - 1];
                    if (p.Funzione.Equals("presa")) p.setVar("Q", 0);
                    if (p.Funzione.Equals("erogazione"))
                    {
                        p.setVar("H", 0);
                        p.setVar("Q", 0);
                    }
                }
            }

            //Calcolo delle portate sui montanti
            component.executeProcessLabel = "Calcolo Q montanti";
            // totUCf and totQ are reused later for the generator totals, so they are zeroed again
            // there.
            double totUCf = 0;
            double totQ = 0;
            if (!Equals(this.montanti,null))
            {
                for (int i=1;i<=this.montanti.Length;i++)
                {
                    csiColonnaMontante montante = (csiColonnaMontante)this.montanti[i - 1];
                    montante.UC = 0;

                    // A riser's UC is the sum of the UC of the branches whose Origine is the
                    // riser's link name.
                    csiObject[] diramazioniListMontante = component.getObjects(479, "Origine", montante.getLinkName());
                    //Somma le portate delle diramazioni                            
                    if (!Equals(diramazioniListMontante, null))
                    {
                        for (int k = 1; k <= diramazioniListMontante.Length; k++)
                        {
                            csiDiramazioneIdrico diramazione = (csiDiramazioneIdrico)diramazioniListMontante[k - 1];
                            // Cold water branches take "UCf" from their plant property, and hot
                            // water branches take "UCc". A branch of any other type adds its
                            // current UC unchanged.
                            if (diramazione.Tipo.Equals("acqua fredda"))
                            {
                                diramazione.UC = diramazione.getImpiantoProperty("UCf");
                            } else if (diramazione.Tipo.Equals("acqua calda"))
                            {
                                diramazione.UC = diramazione.getImpiantoProperty("UCc");
                            }
                                
                            montante.UC += diramazione.UC;
                            component.executeProcessLabel = "Calcolo Q montanti " + i.ToString() + "/" + montanti.Length.ToString();
                        }
                    }

                    totUCf += montante.UC;
                    totQ += montante.Qo;

                    diramazioniListMontante = null;
                }
                component.addMessage("Numero di montanti: " + montanti.Length.ToString() + " UC totale[l/s]: " + totUCf.ToString("0.##")+" Q[l/s]: "+totQ.ToString());
            }

            //Calcolo delle portate sui collettori
            this.collettori = component.getObjects(480, false);
            // Collectors are reloaded here, which replaces the array loaded at the start of this
            // method.
            component.executeProcessLabel = "Calcolo Q collettori";
            double totUCf1 = 0;
            double totUCc = 0;
            totQ = 0;
            if (!Equals(this.collettori, null))
            {
                for (int i = 1; i <= this.collettori.Length; i++)
                {
                    csiCollettoreIdrico collettore = (csiCollettoreIdrico)this.collettori[i - 1];
                    collettore.UCf = 0;
                    collettore.UCc = 0;

                    csiObject[] diramazioniListCollettori = component.getObjects(479, "Origine", collettore.getLinkName());
                    //Somma le portate delle diramazioni                            
                    if (!Equals(diramazioniListCollettori, null))
                    {
                        for (int k = 1; k <= diramazioniListCollettori.Length; k++)
                        {
                            csiDiramazioneIdrico diramazione = (csiDiramazioneIdrico)diramazioniListCollettori[k - 1];
                            // A collector branch whose origin equals its destination ends this
                            // stage with an error and returns false, so no further stage runs.
                            if (diramazione.Origine.Equals(diramazione.Recapito))
                            {
                                component.addError(new csiObjectMsgLink("La diramazione "+diramazione.Nome + " ha origine e recapito coincidenti", diramazione.csiType() , diramazione.ID));
                                return false;
                            }
                            // Cold and hot totals are kept apart on the collector, in UCf and UCc.
                            // Branches of other types add to neither.
                            if (diramazione.Tipo.Equals("acqua fredda"))
                            {
                                diramazione.UC = diramazione.getImpiantoProperty("UCf");
                                collettore.UCf += diramazione.UC;
                            }
                            else if (diramazione.Tipo.Equals("acqua calda"))
                            {
                                diramazione.UC = diramazione.getImpiantoProperty("UCc");
                                collettore.UCc += diramazione.UC;
                            }
                            component.executeProcessLabel = "Calcolo Q collettori " + i.ToString() + "/" + collettori.Length.ToString();
                        }
                    }

                    totUCf1 += collettore.UCf;
                    totUCc += collettore.UCc;
                    totQ += collettore.Qo;

                    diramazioniListCollettori = null;
                }
                component.addMessage("Numero di collettori: " + collettori.Length.ToString() + " UC totale[l/s]: " + (totUCf1+totUCc).ToString("0.##"));
            }

            //Calcolo delle portate sui generatori
            this.generatori = component.getObjects(542, false);
            // Generators sum both UC and Qo of the branches leaving them. Only hot water branches
            // have their UC refreshed here; others keep their current value.
            component.executeProcessLabel = "Calcolo Q generatori";
            totUCf = 0;
            totQ = 0;
            if (!Equals(this.generatori, null))
            {
                for (int i = 1; i <= this.generatori.Length; i++)
                {
                    csiGeneratoreCalore generatore = (csiGeneratoreCalore)this.generatori[i - 1];
                    // Both totals are zeroed before summing, so repeated runs don't accumulate.
                    generatore.UC = 0;
                    generatore.Qo = 0;

                    csiObject[] diramazioniList = component.getObjects(479, "Origine", generatore.getLinkName());
                    //Somma le portate delle diramazioni                            
                    if (!Equals(diramazioniList, null))
                    {
                        for (int k = 1; k <= diramazioniList.Length; k++)
                        {
                            csiDiramazioneIdrico diramazione = (csiDiramazioneIdrico)diramazioniList[k - 1];
                            if (diramazione.Tipo.Equals("acqua calda"))
                            {
                                diramazione.UC = diramazione.getImpiantoProperty("UCc");
                            }

                            generatore.UC += diramazione.UC;
                            generatore.Qo += diramazione.Qo;
                            component.executeProcessLabel = "Calcolo Q generatori " + i.ToString() + "/" + generatori.Length.ToString();
                        }
                    }

                    totUCf += generatore.UC;
                    totQ += generatore.Qo;

                    diramazioniList = null;
                }
                component.addMessage("Numero di generatori: " + this.generatori.Length.ToString() + " UC totale[l/s]: " + totUCf.ToString("0.##"));
            }


            //Calcolo della portata di pompaggio delle diramazioni
            if (!Equals(this.diramazioni, null))
            {
                for (int i = 1; i <= diramazioni.Length; i++)
                {
                    csiDiramazioneIdrico diramazione = (csiDiramazioneIdrico)diramazioni[i - 1];
                    // A branch that got no UC from the loops above takes it from the element it
                    // feeds. That is a collector's cold total UCf, or a generator's UC and Qo,
                    // which is why collectors and generators are summed first. For example, a
                    // branch feeding a collector with UCf = 12 gets UC = 12.
                    if (diramazione.UC == 0)
                    {
                        // The destination is looked up again by type and "ID". If nothing is
                        // found, the branch keeps UC = 0.
                        ICsiElementoImpianto e = diramazione.getRecapito();
                        csiObject a = component.getObject(e.csiType(), "ID", e.getObjID().ToString());
                        if (!Equals(a, null))
                        {
                            if (a.csiType() == 480)
                            {
                                diramazione.UC = a.getVarD("UCf");
                            }
                            else if (a.csiType()==542)
                            {
                                diramazione.UC = a.getVarD("UC");
                                diramazione.Qo = a.getVarD("Qo");
                            }
                        }
                    }

                    //Trasferimento della portata al pozzetto
                    if (diramazione.Origine.StartsWith("Pozzetto"))
                    {
                        // Branches whose Origine text starts with "Pozzetto" write their current
                        // Qo into that well's "Q". This is the Qo held before the recalculation in
                        // the next loop.
                        ICsiElementoImpianto e = diramazione.getOrigine();
                        csiObject a = component.getObject(e.csiType(), "ID", e.getObjID().ToString());
                        if (!Equals(a, null)) a.setVar("Q", diramazione.Qo);
                    }
                }
            }

            //Calcolo della portata di pompaggio
            if (!Equals(this.diramazioni, null))
            {
                for (int i = 1; i <= diramazioni.Length; i++)
                {
                    // Each branch's flow Qo is recomputed from its UC, and its velocity "V" from
                    // that flow and its diameter. getVerifica then decides whether a warning is
                    // added. A null result adds nothing.
                    csiDiramazioneIdrico diramazione = (csiDiramazioneIdrico)diramazioni[i - 1];

                    //Calcolo portata istantanea
                    diramazione.Qo = libf_QBianche.calcQDiramazione(diramazione.UC, 0);

                    //Calcolo della velocità
                    diramazione.setVar("V", libf_QBianche.calcVmaxDiramazione(diramazione.Qo, diramazione.diametro));

                    //Verifica
                    csiVerifica v = diramazione.getVerifica();
                    if (!Equals(v, null))
                    {
                        if (!v.bResult)
                        {
                            component.addWarning("Warning: " + diramazione.getLinkName() + " " + v.status, diramazione.csiType(), diramazione.ID);
                        }
                    }
                    
                    component.executeProcessLabel = "Verifica diramazioni " + i.ToString() + "/" + diramazioni.Length.ToString();
                }
            }

            //Calcolo della portata di pompaggio dei montanti
            if (!Equals(this.montanti,null))
            {
                for (int i=1;i<=this.montanti.Length;i++)
                {
                    // Risers get the same flow, velocity and verification treatment. Their Qo is
                    // what calcolaReteInferiore later adds to the riser's origin well.
                    csiColonnaMontante montante = (csiColonnaMontante)this.montanti[i - 1];

                    //Calcolo portata istantanea
                    montante.Qo = libf_QBianche.calcQDiramazione(montante.UC, 0);

                    //Calcolo della velocità
                    montante.setVar("V", libf_QBianche.calcVmaxDiramazione(montante.Qo, montante.diametro));

                    //Verifica
                    csiVerifica v = montante.getVerifica();
                    if (!Equals(v, null))
                    {
                        if (!v.bResult)
                        {
                            component.addWarning("Warning: " + montante.getLinkName() + " " + v.status, montante.csiType(), montante.ID);
                        }
                    }

                    component.executeProcessLabel = "Verifica montanti " + i.ToString() + "/" + montanti.Length.ToString();
                }
            }
            
            // Only the riser field is cleared. A later initRisultati therefore resets the risers'
            // values only if another stage assigns the field again.
            this.montanti = null;
            return true;
        }

        /// <summary>
        /// Calcola la rete di adduzione
        /// </summary>
        /// <returns></returns>
        public bool calcolaReteInferiore()
        {
            // The mode value passed to getX, getY, getZ and getLunghezza is 4 by default and 0 in
            // "Modello" mode.
            int hdxMode = 4;
            if (Modalita == "Modello") hdxMode = 0;

            // Pipes and wells are reloaded into the shared fields, so initRisultati can reset pipe
            // results on the next run.
            this.condotte = component.getObjects(124);
            this.pozzetti = component.getObjects(143);


            // An empty well array stops the stage with an error. A null array does not, and the
            // stage goes on.
            if (!Equals(this.pozzetti,null))
            {
                if (this.pozzetti.Length == 0) { component.addError("Error: Non sono presenti pozzetti impossibile calcolare la rete inferiore"); return false; }
            }

            // A local array that hides the montanti field, which calcolaReteSuperiore set to null.
            csiObject[] montanti = component.getObjects(463);

            //Assegna le interferenze di pompaggio dai montanti ai pozzetti
            component.executeProcessLabel = "Assegna Q montanti ai pozzetti";
            double totQ = 0;
            if (!Equals(montanti,null))
            {
                for (int i=1;i<=montanti.Length;i++)
                {
                    // Each riser's flow is added to the Q of its origin well. calcolaReteSuperiore
                    // zeroed that Q first, so the totals are per run.
                    csiColonnaMontante montante = (csiColonnaMontante)montanti[i - 1];
                    csiPozzettoAcquedotto pozzo = montante.getOrigine();
                    if (Equals(pozzo,null)) {
                        component.addError("Warning: la colonna montante " + montante.Nome + " non ha un origine valida");
                    } else
                    {
                        // A non-delivery origin is reported with addError, though the text says
                        // "Warning", and the flow is still added to that well.
                        if (!pozzo.Funzione.Equals("erogazione"))
                        {
                            component.addError("Warning: la colonna montante " + montante.Nome + " ha come origine un pozzetto non di erogazione");
                        }
                        pozzo.Q += montante.Qo;
                        totQ += pozzo.Q;
                    }
                }   
            }

            //Recupera i pozzetti di presa
            csiObject[] pLg = component.getObjects(143, "Funzione", "presa");

            //Hardy cross per tutti i pozzetti di presa
            if (!Equals(pLg, null))
            {
                // One Hardy Cross network is built and solved separately for each intake well.
                component.addMessage("Numero di linee: " + pLg.Length.ToString());
                for (int i=1;i<=pLg.Length;i++)
                {
                    int waterLink = 0;
                    //Recupera il pozzetto di provenienza
                    csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)pLg[i-1];
                    component.addMessage("Linea("+p.Nome + "): H[mca]="+p.H.ToString("0.##"));
                    component.executeProcessLabel = "Calcolo linea: " + p.Nome;                    

                    //Hardy cross
                    AcqNet hdx = new AcqNet(true);

                    //Rugosità dei tubi
                    double rugosita = 1.0;

                    //Crea le condotte tra l condotte
                    if (!Equals(condotte,null))
                    {
                        // Every pipe is tested against the current intake well. Pipes that are not
                        // connected get an empty Link, so the result loop below skips them.
                        for (int c=1;c<=condotte.Length;c++)
                        {
                            csiCondotta condotta = (csiCondotta)condotte[c - 1];
                            // The shared visited list must be emptied before each top-level
                            // search, or pipes seen for an earlier pipe would block this one.
                            _listTree.Clear();
                            if (isCondottaLinkToPozzetto(condotta,p))
                            {
                                // Zero marks "no node yet". Ends without a usable well are given a
                                // junction node below.
                                int nOri = 0;
                                int nRec = 0;

                                //Recupera il nodo o il serbatoio dell'origine della condotta
                                csiPozzettoAcquedotto Ori = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[] { 143 }, condotta.Origine);
                                if (!Equals(Ori,null))
                                {
                                    // An intake well becomes a node of type H, given its head H. A
                                    // delivery well becomes a node of type Q, given its
                                    // accumulated Q. The node number returned is stored in the
                                    // well's Link.
                                    if (Ori.Funzione.Equals("presa"))
                                    {
                                        nOri = hdx.addNodoH((double)Ori.getX(hdxMode), (double)Ori.getY(hdxMode), (double)Ori.getZ(hdxMode), (double)Ori.H, rugosita, Ori.Nome + "[presa]");
                                        Ori.Link = nOri.ToString();
                                    }
                                    else if (Ori.Funzione.Equals("erogazione"))
                                    {
                                        nOri = hdx.addNodoQ((double)Ori.getX(hdxMode), (double)Ori.getY(hdxMode), (double)Ori.getZ(hdxMode), (double)Ori.Q,rugosita, Ori.Nome + "[erogazione]");
                                        Ori.Link = nOri.ToString();
                                    }
                                }

                                //Recupera il nodo o il serbatoio del rechapito della condotta
                                csiPozzettoAcquedotto Rec = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[] { 143 }, condotta.Recapito);
                                if (!Equals(Rec, null))
                                {
                                    if (Rec.Funzione.Equals("presa"))
                                    {
                                        nRec = hdx.addNodoH((double)Rec.getX(hdxMode), (double)Rec.getY(hdxMode), (double)Rec.getZ(hdxMode), (double)Rec.H, rugosita, Rec.Nome + "[presa]");
                                        Rec.Link = nRec.ToString();
                                    }
                                    else if (Rec.Funzione.Equals("erogazione"))
                                    {
                                        nRec = hdx.addNodoQ((double)Rec.getX(hdxMode), (double)Rec.getY(hdxMode), (double)Rec.getZ(hdxMode), (double)Rec.Q,rugosita, Rec.Nome + "[erogazione]");
                                        Rec.Link = nRec.ToString();
                                    }
                                }

                                //Se non esistono recupera una giunzione
                                if (nOri == 0)
                                {
                                    // Ends without a well get a zero-flow junction at the pipe's
                                    // first or last vertex, named "*".
                                    nOri = hdx.addNodoQ(csiRappresentazioneMultiLinea.getFirstVertex(condotta), 0, rugosita, "*");
                                }

                                // The destination end gets its junction at the last vertex, in the
                                // same way.
                                if (nRec == 0)
                                {
                                    nRec = hdx.addNodoQ(csiRappresentazioneMultiLinea.getLastVertex(condotta),  0, rugosita, "*");
                                }

                                // A pipe whose stored length is zero or negative is reported and
                                // left out of the network. Its Link keeps whatever value it had
                                // before.
                                if (condotta.lunghezza_calc <= 0)
                                {
                                    component.addError(new csiObjectMsgLink("Error: la lunghezza della condotta " + condotta.Nome + " non è valida", condotta.csiType(), condotta.ID));
                                }
                                else
                                {
                                    // In model mode the stored length is replaced by one measured
                                    // in the chosen mode before it is used. The test above still
                                    // uses the earlier value.
                                    if (Modalita == "Modello")
                                    {
                                        condotta.lunghezza_calc = condotta.getLunghezza(hdxMode);
                                    }
                                    double lunghezza = condotta.lunghezza_calc;

                                    // Diameter and wall thickness are divided by 1000 before they
                                    // are passed. The tratto number returned is stored as text in
                                    // the pipe's Link, so results can be mapped back.
                                    waterLink = hdx.addTratto(nOri, nRec, lunghezza, condotta.diametro / 1000, (condotta.spessore/1000), 0.002, 0);
                                    // Link is overwritten for each intake well. Results therefore
                                    // have to be read inside this same iteration, as the loop
                                    // below does.
                                    condotta.Link = waterLink.ToString();
                                    component.addMessage("Condotta: " + condotta.Nome);
                                }
                            } else
                            {
                                condotta.Link = "";
                            }
                        }
                    }

                    //Esegue il calcolo delle portate con il metodo di Hardy Cross
                    if (hdx.Tratti.Count > 0)
                    {
                        try
                        {
                            hdx.Calculate();
                        }
                        catch (Exception e)
                        {
                            component.addError("Errore interno di calcolo: " + e.Message);
                            hdx.saveLog(this.component.getTempPath() + this.component.getActiveFileName(2) + "_line" + i.ToString() + ".dat");
                            return false;
                        }
                        // The log is also saved after a successful solve, with the same per-line
                        // name.
                        hdx.saveLog(this.component.getTempPath() + this.component.getActiveFileName(2) + "_line" + i.ToString() + ".dat");


                        //Recupero delle pressioni e delle portate nelle condotte
                        if (!Equals(condotte,null))
                        {
                            for (int c=1;c<=condotte.Length;c++)
                            {
                                csiCondotta condotta = (csiCondotta)condotte[c - 1];
                                // Only pipes linked into the current network are updated.
                                if (!condotta.Link.Equals(""))
                                {
                                    // Convert.ToInt16 limits tratto numbers to the Int16 range. A
                                    // number above 32767 would throw OverflowException here.
                                    int link = Convert.ToInt16(condotta.Link);
                                    condotta.HIni = hdx.getTrattoHIni(link);
                                    condotta.HEnd = hdx.getTrattoHEnd(link);
                                    // DH is the end head minus the start head, so it is negative
                                    // when the head drops along the pipe.
                                    condotta.DH = condotta.HEnd - condotta.HIni;
                                    condotta.Qo = hdx.getTrattoQ(link);
                                    condotta.setVar("V", hdx.getTrattoV(link));

                                    csiPozzettoAcquedotto Ori = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[] { 143 }, condotta.Origine);
                                    if (!Equals(Ori,null))
                                    {
                                        // An intake origin takes the pipe's flow as its Q, and a
                                        // delivery origin takes the pipe's start head as its H.
                                        if (Ori.Funzione.Equals("presa"))
                                        {
                                            Ori.setVar("Q", condotta.Qo);
                                        }else if (Ori.Funzione.Equals("erogazione"))
                                        {
                                            Ori.setVar("H", condotta.HIni);
                                        }
                                    }
                                    csiPozzettoAcquedotto Rec = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[] { 143 }, condotta.Recapito);
                                    if (!Equals(Rec, null))
                                    {
                                        // Only delivery wells at the destination end take a head,
                                        // HEnd. An intake well at the destination is left
                                        // unchanged.
                                        if (Rec.Funzione.Equals("erogazione"))
                                        {
                                            Rec.setVar("H", condotta.HEnd);
                                        }
                                    }
                                }
                            }

                        }
                    }

                    // The solver is dropped after each intake well, so every line is solved
                    // independently.
                    hdx = null;
                }

                //Recupero delle adduzioni ai montanti
                if (!Equals(montanti, null))
                {
                    // Riser start heads are copied from their delivery wells after all lines are
                    // solved. This happens only when intake wells exist.
                    for (int i = 1; i <= montanti.Length; i++)
                    {                        
                        csiColonnaMontante montante = (csiColonnaMontante)montanti[i - 1];
                        csiPozzettoAcquedotto pozzo = montante.getOrigine();
                        if (Equals(pozzo, null))
                        {
                            component.addError("Warning: la colonna montante " + montante.Nome + " non ha un origine valida");
                        }
                        else
                        {
                            if (!pozzo.Funzione.Equals("erogazione"))
                            {
                                component.addError("Warning: la colonna montante " + montante.Nome + " ha come origine un pozzetto non di erogazione");
                            }
                            else
                            {
                                // A riser whose origin is not a delivery well keeps its previous
                                // HIni.
                                montante.HIni = pozzo.H;
                            }                            
                        }
                    }
                }
            }
            // Returns true whenever the solver never threw, even if pipes or risers were reported
            // as errors.
            return true;
        }

        /// <summary>
        /// Fixtures are checked one by one: their cold and hot pressures "Pf" and "Pc" are read
        /// from plant properties, then each is verified. The method always returns true, so
        /// calculate never stops here.
        /// </summary>
        public bool calcolaPressioniReteSuperiore()
        {
            component.executeProcessLabel = "Verifica pressioni alle utenze";
            // Fixtures are addressed one-based, from 1 to the count taken at the start.
            int count = component.getDataCount(411);
            for (int i=1;i<=count;i++)
            {
                csiIdrosanitario s = (csiIdrosanitario)component.getObject(411, i);
                
                // Pf and Pc are refreshed before getVerifica runs, so the verification uses the
                // heads from the lower network stage.
                s.Pf = s.getImpiantoProperty("Pf");
                s.Pc = s.getImpiantoProperty("Pc");

                // A null verification adds nothing. Only an explicit failing result adds a warning
                // tied to the fixture.
                csiVerifica v = s.getVerifica();

                component.executeProcessLabel = "Verifica pressioni alle utenze: " + i.ToString()+"/"+count.ToString();
                if (!Equals(v, null))
                {
                    if (!v.bResult)
                    {
                        component.addWarning("Warning: " + s.getLinkName() + " " + v.status, s.csiType(), s.ID);
                    }
                }
            }
            
            // Failing fixtures only add warnings, which calculate counts in its final summary.
            return true;
        }

        #endregion
    }
}
