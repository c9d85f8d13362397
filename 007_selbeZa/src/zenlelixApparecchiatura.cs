/*
 * Models a piece of network equipment (air vent, drain, valves, hydrant and so on) as an internal
 * element whose behaviour depends on its Funzione string. init chooses which static function list
 * applies for the network extension, and that list feeds the creation prompt, the Funzione default
 * and the property-grid dropdown. onBeforeGraphCreate sets Funzione and picks the matching drawing
 * Stile. getCommands builds the command set, and ExecuteAction maps an action back to a command
 * title. Funzione also decides which loss fields show in the tooltip and whether the Gittata
 * radius is visible and drawn.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
	public class csiApparecchiatura : csiElementoInterno
	{
        /// <summary>
        /// Function names offered for the default network; the first entry is the fallback value of
        /// Funzione.
        /// </summary>
        public static string[] _ListofApparecchiaturaAcqNet = new string[] {
			"sfiato"
			,"scarico"
			,"valvola a saracinesca"
			,"valvola a farfalla"
			,"valvola di ritegno"
            , "valvola di regolazione" 
			,"idrante"
			,"venturimetro"
			,"riduttore di pressione"
		};
        public static string[] _ListofApparecchiaturaIrrNet = new string[] {
            "bocca di idrante"
		};
        /// <summary>
        /// Shared by every instance: whichever object ran init last decides the list that all
        /// prompts and dropdowns use.
        /// </summary>
        public static string[] _ListofApparecchiatura = _ListofApparecchiaturaAcqNet;
        /// <summary>
        /// Static, so the choice made when creating one item becomes the preselected entry for the
        /// next one.
        /// </summary>
        private static string curTipo = "sfiato";

        public csiApparecchiatura(csiComponent component) : base(component)
		{
		}
        public csiApparecchiatura(csiComponent component, int index, bool bInit) : base(component, index, bInit)
		{
            if (bInit) init();
		}
        override public void init()
        {
            base.init();
            // An extension of "irrnet" switches to the single-entry list, so new items there
            // default to "bocca di idrante".
            if (getExt() == "irrnet")
                _ListofApparecchiatura = _ListofApparecchiaturaIrrNet;
            else
                _ListofApparecchiatura = _ListofApparecchiaturaAcqNet;
        }
        override public string objectName() { return "Apparecchiatura"; }
        override public string objectListName() { return "Apparecchiatura"; }

        override public int csiType() { return 151; }
        override public int getIcon(int mode) { return 299; }

        override public string getTooltip(csiDrawMode drawmode)
        {
            string sTip = "";
            sTip += Funzione;
            // Prefix test, so "bocca di idrante" (which starts with "bocca") gets no DN/K/DY line,
            // while "idrante" does.
            if (Funzione.StartsWith("valvola")  ||
                Funzione.StartsWith("idrante")  ||
                Funzione.StartsWith("venturimetro")) sTip += "\n\rDN=" +DN.ToString() + " K=" + K.ToString() +" DY=" + DY.ToString();
            return sTip;
        }
    	override public string[] getHideProperties()
        {
            List<string> ret = new List<string>(base.getHideProperties());
            ret.AddRange(new string[] { "X2", "Y2", "Piano" });
            // Gittata is only meaningful for "bocca di idrante"; for every other function it stays
            // hidden.
            if (Funzione != "bocca di idrante") ret.Add("Gittata");
            return ret.ToArray();
        }
        override public csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Mode 1 is the read-only "Perdite" list built in getCommands, so it adds the loss
            // columns DY, K and DYc to the plain list columns.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    ac.columns = "Nome;Funzione;Posizione;Stile;Tipologia";
                }
                else if (ac.mode == 1)
                {
                    ac.columns = "Nome;Funzione;Posizione;Stile;Tipologia;DY;K;DYc";
                }
            }
            return ac;
        }
        #region "commands"
        override public Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            // The parameter command only exists when a tipologia is linked, because it opens that
            // tipologia object by its type and ID.
            csiTipologia oTpl = getTipologia();
            if (oTpl != null)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 30;
                ac.ot_type = oTpl.csiType();
                ac.objID = oTpl.ID;
                ac.title = "Parametri apparecchiatura";
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                commands.Add(ac.title, ac);
            }
            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 1;
            ac.title = "Perdite";
            ac.icon = 299;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            commands.Add(ac.title, ac);

            // Titles are the dictionary keys, and ExecuteAction finds the command again by title.
            // The cmd number is taken from the current count: with 4 base commands plus both added
            // above, Count is 6 and cmd becomes 7.
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = commands.Count + 1;
            ac.bCADView = true;
            ac.icon = 1218;
            ac.ot_type = csiType();
            ac.title = "Attiva/Disattiva";
            ac.bRefreshView = false;
            commands.Add(ac.title, ac);

            return commands;
        }
        override public bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command set so the action number resolves against the same numbering
            // that getCommands produced.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Attiva/Disattiva"))
            {
                Disabilitato = !Disabilitato;
                redraw();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region metodi di disegno
        // metodi specifici dell'oggetto
        override public bool canDraw(csiDrawMode mode)
        {
            return true;
        }

        override public void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // Shows the current function list with the last choice preselected. An empty answer
            // leaves Funzione as it was.
            curTipo = csiActionCommand.getInputList(component, this, "Apparecchiatura", _ListofApparecchiatura, curTipo, 200);
            if (curTipo != "")
            {
                Funzione = curTipo;
            }
            // Only Stile is set here. "idrante" and "bocca di idrante" have no case, so their
            // Stile keeps whatever value it already had.
            switch(Funzione)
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
        override public csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D ret = base.getShape2D(mode, rif);
            // A disabled hydrant mouth loses its range circle, which is centred on the element's
            // own origin with radius Gittata.
            if (Funzione == "bocca di idrante" && !Disabilitato)
            {
                ret.addCircle(0.0, 0.0, Gittata, PenStyle.solid, "Gittata=" + Gittata.ToString(), csiColor.blue);                 
            }
            return ret;
        }
        #endregion
        #region "____________ property "+objectName()+" ____________"
        [System.ComponentModel.Description("Funzione dell'apparecchiatura")]
		[System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false) ]
		public string Funzione
		{
			get 
            {
                // Falls back to the first entry of the list currently selected by init when no
                // valid value is stored.
                return getCheckString("Funzione", _ListofApparecchiatura[0]);
			}
			set 
			{	
				setVar("Funzione", value);
			}
		}
		[System.ComponentModel.DisplayName("Coeff.K di perdita")]
		[System.ComponentModel.Description("Coeff. di perdita in funzione della velocità nella espressione DY=K*V^2/2g")]
		[System.ComponentModel.Category("D) Calcolo")]
        public double K
		{
            get { return getVarD("K"); }
            set { setVar("K", value); }
		}
        [SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("DY")]
        [System.ComponentModel.Description("Aliquota della perdita di carico costante ed indipendente dalla velocità")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double DY
        {
            get { return getVarD("DY"); }
            set { setVar("DY", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.Description("Diametro nominale della apparecchiatura come da tipologia")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double DN
        {
            // Read-only: the value always comes from the linked tipologia's DN parameter, or 0.0
            // when there is none. It is written back with setVarD, and the result of that call is
            // returned.
            get 
            {
                csiTipologia tpl = getTipologia();
                if (tpl != null)
                    return setVarD("DN", tpl.getParameter("DN"));
                return setVarD("DN", 0.0); 
            }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("DY di calcolo")]
        [System.ComponentModel.Description("Predita di carico effettiva")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DYc
        {
            // Read-only here; nothing in this class assigns it.
            get { return getVarD("DYc"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Gittata")]
        [System.ComponentModel.Description("Valore del raggio della gittata")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Gittata
        {
            get { return getVarD("Gittata"); }
            set { setVar("Gittata", value); }
        }
        #endregion
  
        /// <summary>
        /// Makes Funzione an exclusive dropdown, so the grid accepts only entries of the static
        /// list currently active. Other properties get no standard values.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true; // true to limit values
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {				
                if (context.PropertyDescriptor.Name.Equals("Funzione")) 
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofApparecchiatura);
                }
                return null;
            }
        }
    }
}
