using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.Remoting.Messaging;

namespace selbeZa
{
    /**
    * @ingroup Net
    * @brief Gestione del componente unificato di nome "Apparecchiatura".
    * Tramite questo componente
    * le loro variazioni vengono associate come specifiche nel tipo che le contraddistingue.
    * 
    * <BR><BR>I parametri caratteristici sono considerati:
    * - in elenco sotto il nodo Generale
    */
    public class zenlelixApparecchiatura : zenlelixElementoInterno
    {
        /// <summary>
        /// The order matters: the first entry is the default Funzione when none is stored.
        /// </summary>
        public static string[] _ListofApparecchiaturaAcqNet =
            { "sfiato",
              "scarico",
              "valvola a saracinesca",
              "valvola a farfalla",
              "valvola di ritegno",
              "valvola di regolazione",
              "idrante",
              "venturimetro",
              "riduttore di pressione" };

        /// <summary>
        /// The irrigation network offers only the hydrant outlet, which is the only function that
        /// gets a throw radius.
        /// </summary>
        public static string[] _ListofApparecchiaturaIrrNet = { "bocca di idrante" };

        /// <summary>
        /// Static and shared by all instances; init swaps it by application extension, so the last
        /// init decides the list for everyone.
        /// </summary>
        public static string[] _ListofApparecchiatura = _ListofApparecchiaturaAcqNet;

        /// <summary>
        /// Static, so the last picked function is offered again as the default for the next new
        /// fitting.
        /// </summary>
        private static string curTipo = "sfiato";

        public zenlelixApparecchiatura(zenlelixComponent component) : base(component)
        {
        }
        /**
           * @brief Costruttore
           * @param [in] component componente di appartenenza
           * @param [in] index indice nella lista
           * @param [in] bInit se inizializzare l'oggetto
        */
        public zenlelixApparecchiatura(zenlelixComponent component, int index, bool bInit) : base(component, index, bInit)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // Irrigation projects use the single hydrant list; any other extension uses the
            // water-network list.
            if (getExt()=="irrnet")
                _ListofApparecchiatura = _ListofApparecchiaturaIrrNet;
            else
                _ListofApparecchiatura = _ListofApparecchiaturaAcqNet;
        }
        /**
        * @brief Restituisce il nome dell'oggetto
        * @return Il nome dell'oggetto
        */
        public override string objectName()
        {
            return "Apparecchiatura";
        }
        public override string objectListName()
        {
            return "Apparecchiatura";
        }
        /**
        * @brief Restituisce il codice del tipo dell'oggetto
        * @return Il codice del tipo
        */
         public override int zenlelixType()
        {
            return 151;
        }
        
        /**
         * @brief Restituisce l'indice delle icona da associare all'oggetto.
         * Questa restituisce l'indice delle icone indipendenti dallo stato
         * @return L'indice da associare all'oggetto
        */
        public override int getIcon(int mode)
        {
            return 299;
        }

        /**
         * @brief Restituisce la descrizione dell'oggetto
         * @return La descrizione
        */
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            string s = "";
			s += Funzione;
			// Head-loss data is shown only for valves, hydrants and Venturi meters. "idrante" does
			// not match "bocca di idrante", which gets no data line.
			if (Funzione.StartsWith("valvola") || Funzione.StartsWith("idrante") || Funzione.StartsWith("venturimetro"))
                s += "\n\rDN=" + DN.ToString() + " K=" + K.ToString() + " DY=" + DY.ToString();
            return s;
        }

        #region OVERRIDE DA ELEMENTO INTERNO
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] { nameof(X2), nameof(Y2), nameof(Piano) });
            // Gittata is shown only for hydrant outlets; every other function hides it.
            if (Funzione!="bocca di idrante")
                l.Add(nameof(Gittata));
            return l.ToArray();
        }
        //
        // predispone il comando in funzione della modalità
        // 
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == (int)edsLibraryApi.eListEditorActions.GESTISCI)
            {
                if (ac.mode==0)
                    ac.columns = "Nome;Funzione;Posizione;Stile;Tipologia";   // permettendo poi all'utente di 
                                                                              // personalizzarle con layout
                else if (ac.mode==1)
                    ac.columns = "Nome;Funzione;Posizione;Stile;Tipologia;DY;K;DYc";   // permettendo poi all'utente di 
                                                                                       // personalizzarle con layout
            }
            return ac;
        }
        /**
         * @brief Costruisce i comandi specifici per ogni tipo di opera
         * 
         * @returns restituisce nella variabile cmd l'elenco dei comandi come dict<key,value>
         */
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmd = base.getCommands();
            if (object.Equals(cmd, null)) cmd = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac;

            zenlelixTipologia tipologia = getTipologia();
            // The parameters command is added only when a typology is assigned.
            if (tipologia != null)
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = (int)edsLibraryApi.eExecAction.TIPOLOGIA_PARAMETRI;
                ac.ot_type = tipologia.zenlelixType();
                ac.objID = tipologia.ID;
                ac.title = "Parametri apparecchiatura";
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                cmd.Add(ac.title, ac);
            }
            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.mode = 1;
            ac.title = "Perdite";
            ac.icon = 299;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            cmd.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            // The command id is the count plus one, so it shifts if the base set grows;
            // ExecuteAction therefore finds the command by its title key, not by number.
            ac.cmd = cmd.Count + 1;
            ac.bCADView = true;
            ac.icon = 1218;
            ac.ot_type = zenlelixType();
            ac.title = "Attiva/Disattiva";
            ac.bRefreshView = false;
            // Adding a title that is already in the dictionary throws, so the base must not supply
            // these titles.
            cmd.Add(ac.title, ac);

            return cmd;
        }
        /**
         * @brief Esegue il comando
         * @param [in] sender da dove è stato chiamato
         * @param [in] action specifica del comando da eseguire
         * @param [in] param1 eventuale parametro opzionale
         * @param [in] param2 eventuale parametro opzionale
         * @param [in] param3 eventuale parametro opzionale
         * @returns torna il valore true corretta esecuzione false viceversa
         */
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(this.getCommands(), action);
            if (key.Equals("Attiva/Disattiva"))
            {
                // The toggle just flips the flag and redraws; a disabled hydrant outlet loses its
                // throw circle.
                Disabilitato = !Disabilitato;
                redraw();
                return true;   // comando eseguito correttamente
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /**
         * @brief verifica se un oggetto è disegnabile nelle modalità definite in mode
         * @param [in] mode modalità di disegno
         * @returns dice se disegnabile o no
         */
        public override bool canDraw(zenlelixDrawMode mode)
        {
            return true;
        }

        public override void onBeforeGraphCreate(zenlelixObject.zenlelixNewObjectRequest req)
        {
            // An empty answer keeps the current function. The list shown depends on the static
            // list chosen at init.
            curTipo = zenlelixActionCommand.getInputList(component, this, "Apparecchiatura", _ListofApparecchiatura, curTipo, 200);
            if (curTipo != "")
                Funzione = curTipo;
            // Functions with no case here, such as "idrante" and "bocca di idrante", keep the
            // style they already had.
            switch (Funzione)
            {
                case "sfiato":
                    Stile = "Sfiato";
                    break;
                case "scarico":
                    Stile = "Scarico";
                    break;
                case "valvola a saracinesca":
                    Stile = "Valvola";
                    break;
                case "valvola a farfalla":
                    Stile = "ValvolaFarfalla";
                    break;
                case "valvola di ritegno":
                    Stile = "ValvolaRitegno";
                    break;
                case "valvola di regolazione":
                    Stile = "ValvolaFarfalla";
                    break;
                case "venturimetro":
                    Stile = "Apparecchiatura";
                    break;
                case "riduttore di pressione":
                    Stile = "RiduttorePressione";
                    break;
            }
        }

		public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
		{
			zenlelixShape2D pts = base.getShape2D(mode, rif);
            // The throw circle is centred on the symbol origin with radius Gittata, and is drawn
            // only for an enabled hydrant outlet.
            if (Funzione == "bocca di idrante" && !Disabilitato)
			{
			pts.addCircle(0, 0, Gittata, PenStyle.solid, "Gittata=" + Gittata.ToString(), zenlelixColor.blue);
		}
			return pts;
		}
		#endregion

		#region PROPERTY
		private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals(nameof(Funzione)))
                    return new StandardValuesCollection(_ListofApparecchiatura);
                return null;

            }
        }

        [Description("Funzione dell'apparecchiatura")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Funzione
        {
            // A value that is missing or not in the list falls back to the first entry of the
            // current list.
            get { return getCheckString(nameof(Funzione), _ListofApparecchiatura[0]); }
            set { setVar(nameof(Funzione), value); }
        }

        [DisplayName("Coeff.K di perdita")]
        [Description("Coeff. di perdita in funzione della velocità nella espressione DY=K*V^2/2g")]
        [Category("D) Calcolo")]
        public double K
        {
            get { return getVarD(nameof(K)); }
            set { setVar(nameof(K), value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("DY")]
        [Description("Aliquota della perdita di carico costante ed indipendente dalla velocità")]
        [Category("D) Calcolo")]
        public double DY
        {
            get { return getVarD(nameof(DY)); }
            set { setVar(nameof(DY), value); }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro nominale della apparecchiatura come da tipologia")]
        [Category("D) Calcolo")]
        public double DN
        {
            get
            {
                // DN is always read from the typology and written back to the stored value; with
                // no typology it is stored as 0.
                zenlelixTipologia tp = getTipologia();
                if (tp != null)
                    return setVarD("DN", tp.getParameter("DN"));
                return setVarD("DN", 0);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("DY di calcolo")]
        [Description("Predita di carico effettiva")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DYc
        {
            // Read-only here; the value is filled in elsewhere.
            get { return getVarD(nameof(DYc)); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Gittata")]
        [Description("Valore del raggio della gittata")]
        [Category("D) Calcolo")]
        public double Gittata
        {
            get { return getVarD(nameof(Gittata)); }
            set { setVar(nameof(Gittata), value); }
        }
        #endregion
    }
}
