namespace selbeZa{
    /// <summary> Classe dell'oggetto Impianto Elettrico. </summary>
    public class csiImpiantoElettrico : csiImpianto{
        #region Costanti
        /// <summary> Categoria Statistiche output. </summary>
        private const string catStatistiche = "S) Statistiche";
        /// <summary> Categoria Statistiche dispositivi output. </summary>
        private const string catStatDispositivi = "S.1) Dispositivi";
        /// <summary> Categoria Verifica output. </summary>
        private const string catVerifica = "V) Verifica";
        #endregion
        #region Variabili
        /// <summary> Array dei piani. </summary>
        private csiObject[] piani;
        /// <summary> Array dei contatori elettrici. </summary>
        private csiObject[] contatori;
        /// <summary> Array dei quadri elettrici. </summary>
        private csiObject[] quadri;
        /// <summary> Array delle diramazioni elettriche. </summary>
        private csiObject[] diramazioni;
        /// <summary> Array delle colonne montanti elettriche. </summary>
        private csiObject[] montanti;
        /// <summary> Array delle scatole di derivazione. </summary>
        private csiObject[] cassette;
        /// <summary> Array dei punti luce. </summary>
        private csiObject[] puntiluce;
        /// <summary> Array dei cavi elettrici. </summary>
        private csiObject[] cavi;
        /// <summary> Array di dispositivi elettrici. </summary>
        private csiObject[] dispositivi;
        /// <summary> Array dei circuiti elettrici. </summary>
        private csiObject[] circuiti;
        #endregion
        #region constructor
        /// <summary> Costruttore. </summary>
        /// <param name="component">Componente.</param>
        public csiImpiantoElettrico(csiComponent component)
            : base(component,0)
        { }

        /// <summary> Costruttore. </summary>
        /// <param name="component">Componente.</param>
        /// <param name="index">Indice del database.</param>
        public csiImpiantoElettrico(csiComponent component, int index)
            : base(component, index)
        {

        }

        /// <summary> Costruttore. </summary>
        /// <param name="component">Componente.</param>
        /// <param name="index">Indice del database.</param>
        /// <param name="bInit">Effettua inizializzazione.</param>
        public csiImpiantoElettrico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Only this constructor can run init(), and only when bInit is true. The other two
            // constructors never call it.
            if (bInit == true)
            {
                init();
            }
        }

        /// <summary> Metodo per registrare gli oggetti nel componente. </summary>
        /// <param name="component">Componente.</param>
        public static void registerObjects(csiComponent component)
        {
            // The plant object and the circuit object are registered without a default material.
            // Devices, cables, branches and risers each get a default material path and code.
            component.registerObject(new csiImpiantoElettrico(component));
            component.registerObject(new csiDispositivoElettrico(component),"Materiali.impiantoBT.dispositivi", "magnetotermico");
            component.registerObject(new csiFascioCaviElettrico(component), "Materiali.impiantoBT.cavi", "NVK01");
            component.registerObject(new csiDiramazioneElettrico(component), "Materiali.impiantoBT.tubazioni", "Guaina16");
            // Risers share the same default tubing material as branches.
            component.registerObject(new csiColonnaMontanteElettrico(component), "Materiali.impiantoBT.tubazioni", "Guaina16");
            component.registerObject(new csiCircuitoElettrico(component));
        }


        /// <summary> Metodo per ottenere l'oggetto Impianto Elettrico. </summary>
        /// <param name="component">Componente.</param>
        /// <param name="ot_type">Tipo dell'oggetto.</param>
        /// <param name="index">Indice dell'oggetto.</param>
        /// <param name="bInit">Effettua l'inizializzazione.</param>
        /// <returns></returns>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            csiObject obj = null;
            switch (ot_type)
            {
                case 534: obj = new csiDispositivoElettrico(component, index); break;
                case 598: obj = new csiFascioCaviElettrico(component, index); break;
                case 599: obj = new csiDiramazioneElettrico(component, index); break;
                case 602: obj = new csiColonnaMontanteElettrico(component, index); break;
                case 604: obj = new csiCircuitoElettrico(component, index); break;
                // This code must match csiType(), which returns 814 for this class.
                case 814: obj = new csiImpiantoElettrico(component, index); break;
            }
            // An unknown ot_type leaves obj null, so createDataRow is skipped and null is returned
            // to the caller.
            if (!object.ReferenceEquals(obj, null))
                obj.createDataRow();
            return obj;
        }

        #endregion
        #region Properties csiImpiantoElettrico
        /// <summary> Metodo per ottenere il nome dell'oggetto. </summary>
        /// <returns>Nome.</returns>
        public override string objectName()
        {
            return "ImpiantoElettrico";
        }

        /// <summary> Metodo per ottenere il nome della lista dell'oggetto. </summary>
        /// <returns>Nome della lista.</returns>
        public override string objectListName()
        {
            return "ImpiantiElettrici";
        }

        /// <summary> Metodo per ottenere il tipo dell'oggetto Impianto Elettrico. </summary>
        /// <returns>Tipo dell'oggetto.</returns>
        public override int csiType()
        {
            return 814;
        }

        /// <summary> Metodo per ottenere la variabile dell'icona. </summary>
        /// <param name="mode">Modalità di disegno.</param>
        /// <returns>Numero dell'icona.</returns>
        public override int getIcon(int mode)
        {
            return 1276;
        }

        /// <summary> Metodo per ottenere se l'oggetto può disegnare i piani.
        /// Sempre false. </summary>
        /// <param name="mode">Modalità di disegno.</param>
        /// <returns>Se può disegnare i piani.</returns>
        public override bool drawPiani(csiDrawMode mode)
        {
            return false;
        }

        /// <summary> Metodo per ottenere se l'oggetto può contenere altri oggetti di calcolo.
        /// Sempre true, cioè può contenere oggetti di calcolo. </summary>
        /// <returns>Se può contenere oggetti di calcolo.</returns>
        public override bool isComputo() // può contenere oggetti di calcolo
        {
            return true;
        }

        /// <summary> Metodo per ottenere i comandi dell'oggetto Impianto Elettrico. </summary>
        /// <returns>Elenco comandi, nome e classe che richiamano il metodo eseguirne la comanda.</returns>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> list = base.getCommands();
            // The base may return null, so an empty dictionary is used in that case.
            if (object.ReferenceEquals(list, null))
                list = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            // Dictionary.Remove returns false on a missing key, so this does not throw when the
            // base has no "Disegna 3D" entry.
            list.Remove("Disegna 3D");
            return list;
        }

        /// <summary> Metodo per eseguire il comando. </summary>
        /// <param name="sender">Chiamante.</param>
        /// <param name="action">Azione.</param>
        /// <param name="param1">Parametro numero 1.</param>
        /// <param name="param2">Parametro numero 2.</param>
        /// <param name="param3">Parametro numero 3.</param>
        /// <returns>True se esegue il comando. False altrimenti.</returns>
        public override bool ExecuteAction(System.Object sender, int action, int param1, int param2, string param3)
        {
            string command = component.getCommandKey(getCommands(),action);
            // This is a prefix match, so any command key beginning with "Circuiti" opens the list
            // editor for type 604, which getObject maps to csiCircuitoElettrico. All other
            // commands fall through to the base.
            if (command.StartsWith("Circuiti"))
            {
                csiActionCommand.ShowListEditor(component, this, 604, "Circuiti", true);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary> Oggetti nel TreeView. </summary>
        static System.Collections.Generic.List<string> _listTree =
            new System.Collections.Generic.List<string>{
            };
        #endregion // Properties
        #region Esegue il check
        /// <summary> Check degli elementi di calcolo progettuale da eseguire prima del computo.
        /// Verifica ogni elemento contenuto nell'oggetto corrente per avvisare dei problemi prima
        /// della stampa del report. Esegue il comando di check di ogni elemento e stampa a video
        /// gli avvisi e gli errori di ogni elemento verificato. Controlla il numero di messaggi
        /// e comunica il risultato finale, preceduto da un riepilogo. </summary>
        /// <param name="mode">Tipo di check da fare.
        /// <para>0) verify.</para></param>
        /// <returns>Messaggi.</returns>
        public override System.Collections.Generic.List<csiObjectMsgLink> check(int mode)
        {
            // mode: 0=verify
            int[] listObjects = { 502, 603, 505, 602, 599, 504 };
            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;
            // Messages are cleared first so that the counts below and the returned list cover only
            // this run.
            component.clearMessages();
            // The total counts every record of every listed type, disabled ones included, and is
            // taken before any check runs so the label can show "done/total".
            int objectCount = 0;
            // Type codes are walked with 1-based counters, and the same 1-based j is passed as the
            // record index to component.getObject, so these indices must not be turned 0-based
            // without changing that call as well.
            for (int i = 1; i <= listObjects.Length; i++)
                objectCount += component.getDataCount(listObjects[i - 1]);
            csiDrawMode dmode = new csiDrawMode();
            int objectLoop = 0;
            for (int i = 1; i <= listObjects.Length; i++)
            {
                int n = component.getDataCount(listObjects[i - 1]);
                for (int j = 1; j <= n; j++)
                {
                    // Every type code in listObjects must give a csiProduct, otherwise this
                    // cast throws and stops the whole check.
                    csiProduct obj = (csiProduct)component.getObject(listObjects[i - 1], j, true);
                    // Disabled elements are skipped entirely: they get no check, no warning, and
                    // no step in objectLoop.
                    if (!obj.Disabilitato)
                    {
                        csiCheck check = obj.getCheck(csiObject.checkMode.verify);
                        // A null result means the element has no check. It still counts as
                        // processed below.
                        if (!object.ReferenceEquals(check, null))
                        {
                            if (!check.bResult)
                                component.addWarning("Warning: " + obj.getTooltip(dmode) + " " + check.status, obj.csiType(), obj.ID);
                        }
                        objectLoop++;
                        component.executeProcessLabel = "Check elementi (" + objectLoop.ToString() + "/" + objectCount.ToString() + ")";
                        // Progress runs from 10 at the start towards 80, and the last 20 are left
                        // for the summary. For example, 35 of 70 elements gives 10 + 0.5 × 100 ×
                        // 0.7 = 45. Convert.ToInt16 rounds to the nearest integer (halves go to
                        // the even one) rather than truncating. This line runs only after
                        // objectLoop has been incremented, so objectCount is at least 1 here and
                        // the division is never by zero.
                        component.executeProcess = 10 + System.Convert.ToInt16(System.Convert.ToDouble(objectLoop) / (double)objectCount * 100 * 0.7);
                    }
                }
                // The per-type summary line is written only for types that have records, and its
                // count n includes disabled elements.
                if (n > 0) component.addMessage(component.getObject(listObjects[i - 1]).objectListName() + " n." + n.ToString());
            }
            // Counted after the loop and before the final line is added, so the final line does
            // not count itself. Its text reports both counts even when only one of them is
            // non-zero.
            int warnings = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int errors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (warnings > 0 || errors > 0) component.addWarning("WARNING(" + warnings.ToString() + ") ERROR(" + errors.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");
            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;
            // This returns the component's shared message list, not a copy made here.
            return component.messages;
        }
        #endregion

        #region Output
        /// <summary> Metodo per ottenere il numero dei punti luce. </summary>
        [System.ComponentModel.DisplayName("Punti luce")]
        [System.ComponentModel.Description("Numero di punti luce")]
        [System.ComponentModel.Category(catStatistiche)]
        public int PuntiLuce
        {
            get
            {
                // Every statistic getter queries the component again on each read. None of them
                // caches a count in this class.
                return setVarI("PuntiLuce", component.getDataCount(504));
            }
        }
        /// <summary> Metodo per ottenere il numero delle cassette di comando. </summary>
        [System.ComponentModel.DisplayName("Cassette comando")]
        [System.ComponentModel.Description("Numero di cassette comando")]
        [System.ComponentModel.Category(catStatistiche)]
        public int CassetteComando
        {
            get
            {
                // The filter string must match the stored Tipo text exactly, so a renamed type
                // value silently counts 0. The same applies to the other box counts.
                return setVarI("CassetteComando", component.getDataCount(502, "Tipo='Comando'"));
            }
        }
        /// <summary> Metodo per ottenere il numero delle cassette di presa. </summary>
        [System.ComponentModel.DisplayName("Cassette presa")]
        [System.ComponentModel.Description("Numero di cassette presa")]
        [System.ComponentModel.Category(catStatistiche)]
        public int CassettePresa
        {
            get
            {
                return setVarI("CassettePresa", component.getDataCount(502, "Tipo='Prese'"));
            }
        }
        /// <summary> Metodo per ottenere il numero delle scatole di derivazione. </summary>
        [System.ComponentModel.DisplayName("Scatole di derivazione")]
        [System.ComponentModel.Description("Numero di scatole di derivazione")]
        [System.ComponentModel.Category(catStatistiche)]
        public int ScatoleDerivazione
        {
            get
            {
                return setVarI("ScatoleDerivazione", component.getDataCount(502, "Tipo='Derivazione'"));
            }
        }
        /// <summary> Metodo per ottenere il numero dei quadri elettrici. </summary>
        [System.ComponentModel.DisplayName("Quadri")]
        [System.ComponentModel.Description("Numero di quadri")]
        [System.ComponentModel.Category(catStatistiche)]
        public int Quadri
        {
            get
            {
                return setVarI("Quadri", component.getDataCount(505));
            }
        }
        /// <summary> Metodo per ottenere il numero delle diramazioni elettriche. </summary>
        [System.ComponentModel.DisplayName("Numero diramazioni")]
        [System.ComponentModel.Description("Numero di diramazioni")]
        [System.ComponentModel.Category(catStatistiche)]
        public int NumDiramazioni
        {
            get
            {
                return setVarI("NumDiramazioni", component.getDataCount(599));
            }
        }
        /// <summary> Metodo per ottenere la lunghezza totale delle diramazioni. </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Lunghezza diramazioni")]
        [System.ComponentModel.Description("Lunghezza delle diramazioni")]
        [System.ComponentModel.Category(catStatistiche)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LenDiramazioni
        {
            get
            {
                var data = component.getStatisticData2(599, "lunghezza_calc");
                // The statistic is used only when the returned array has at least two entries, and
                // its second entry is the value taken. A null or shorter array gives a length of
                // 0.
                if (!object.ReferenceEquals(data, null) && data.Length > 1)
                    return setVarD("LenDiramazioni", data[1]);
                else
                    return setVarD("LenDiramazioni", 0);
            }
        }
        /// <summary> Metodo per ottenere il numero dei dispositivi. </summary>
        [System.ComponentModel.DisplayName("Dispositivi")]
        [System.ComponentModel.Description("Numero di dispositivi")]
        [System.ComponentModel.Category(catStatistiche)]
        public int Dispositivi
        {
            get
            {
                return setVarI("Dispositivi", component.getDataCount(534));
            }
        }
        /// <summary> Metodo per ottenere il numero degli interuttori quadro. </summary>
        [System.ComponentModel.DisplayName("Interruttori di quadro")]
        [System.ComponentModel.Description("Numero di interruttori di quadro")]
        [System.ComponentModel.Category(catStatDispositivi)]
        public int InterruttoriQuadro
        {
            get
            {
                // Devices are counted by exact Tipo value through the column/value overload, not a
                // filter string, so these texts must match the stored values exactly.
                return setVarI("InterruttoriQuadro", component.getDataCount(534, "Tipo", "Quadro-interruttore"));
            }
        }
        /// <summary> Metodo per ottenere il numero degli interuttori nella cassetta. </summary>
        [System.ComponentModel.DisplayName("Interruttori cassette")]
        [System.ComponentModel.Description("Numero di interruttori nelle cassette")]
        [System.ComponentModel.Category(catStatDispositivi)]
        public int InterruttoriCassette
        {
            get
            {
                return setVarI("InterruttoriCassette", component.getDataCount(534, "Tipo", "Frutto-interruttore"));
            }
        }
        /// <summary> Metodo per ottenere il numero delle prese nella cassetta. </summary>
        [System.ComponentModel.DisplayName("Prese cassette")]
        [System.ComponentModel.Description("Numero di prese nelle cassette")]
        [System.ComponentModel.Category(catStatDispositivi)]
        public int PreseCassette
        {
            get
            {
                return setVarI("PreseCassette", component.getDataCount(534, "Tipo", "Frutto-presa elettrica"));
            }
        }
        /// <summary> Metodo per ottenere il numero dei corpi illuminanti. </summary>
        [System.ComponentModel.DisplayName("Lampade")]
        [System.ComponentModel.Description("Numero di corpi illuminanti")]
        [System.ComponentModel.Category(catStatDispositivi)]
        public int Lampade
        {
            get
            {
                return setVarI("Lampade", component.getDataCount(534, "Tipo", "Lampada"));
            }
        }
        /// <summary> Metodo per ottenere il numero dei morsetti. </summary>
        [System.ComponentModel.DisplayName("Morsetti")]
        [System.ComponentModel.Description("Numero di morsetti")]
        [System.ComponentModel.Category(catStatDispositivi)]
        public int Morsetti
        {
            get
            {
                return setVarI("Morsetti", component.getDataCount(534, "Tipo", "Morsetto"));
            }
        }
        /// <summary> Metodo per ottenere il numero dei cavi elettrici. </summary>
        [System.ComponentModel.DisplayName("Cavi")]
        [System.ComponentModel.Description("Numero di cavi")]
        [System.ComponentModel.Category(catStatistiche)]
        public int Cavi
        {
            get
            {
                return setVarI("Cavi", component.getDataCount(598));
            }
        }
        /// <summary> Metodo per ottenere il numero dei circuiti. </summary>
        [System.ComponentModel.DisplayName("Circuiti")]
        [System.ComponentModel.Description("Numero di circuiti")]
        [System.ComponentModel.Category(catStatistiche)]
        public int Circuiti
        {
            get
            {
                return setVarI("Circuiti", component.getDataCount(604));
            }
        }
        /// <summary> Metodo per ottenere il risultato della verifica. </summary>
        [System.ComponentModel.Description("Verifica")]
        [System.ComponentModel.Category(catVerifica)]
        public string Verifica
        {
            get
            {
                // This is only read here. Nothing in this class writes "Verifica", and check()
                // reports through component messages instead.
                return getVarS("Verifica");
            }
        }
        #endregion //Output
    } // end class csiImpiantoElettrico
} // end namespace selbeZa
