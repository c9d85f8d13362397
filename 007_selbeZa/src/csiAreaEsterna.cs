using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace selbeZa
{
	/// <summary>
	/// Area esterna
	/// </summary>
	public class csiAreaEsterna : csiAnnotation
	{

		#region private data
		private const string catDeflusso = "D) Caratteristiche di deflusso";
		private const string catUrbanistica = "U) Caratteristiche urbanistiche";
		private const string catPrezzi = "P) Prezzi";
		private const string catSuperfici = "S) Superfici";
		private const string catCatastale = "T) Dati catastali";
		/// <summary>
		/// Possibili tipologie area esterna
		/// </summary>
		public static string[] _ListofTipoArea = new string[] { "Area verde", "Cortile", "Parcheggio", "Strada", "Porticato", "Marciapiedi" };
		/// <summary>
		/// Possibili recapiti. Calcolati dinamicamente. Forzabili
		/// </summary>
		internal static string[] _ListofRecapiti = new string[] { "(non assegnato)" };
		/// <summary>
		/// Possibili classi. Le compila l'utente
		/// </summary>
		public static string[] _ListofUtilizzazione = null;
		/// <summary>
		/// Funzione chiamata durante init per la lista dei recapiti.
		/// Invoke(AreaEsterna.Nome)
		/// </summary>
		public static getListS getRecapiti;
        #endregion
        private csiTerritorio territorio;
        #region init
        /// <summary>
        /// costruttore di default
        /// </summary>
        /// <param name="component"></param>
		public csiAreaEsterna(csiComponent component) : base( component)
		{
		}
		/// <summary>
		/// Costruttore. Da utilizzare quando creo nuovi oggetti
		/// </summary>
		/// <param name="component"></param>
		/// <param name="index"></param>
        public csiAreaEsterna(csiComponent component, int index) : base(component, index)
		{
			// Only the constructors taking an index run init; the one-argument constructor leaves
			// the object uninitialised.
			init();
		}
		/// <summary>
		/// Costruttore. Inizializzazione da chiamare dipo aver inserito i dati
		/// </summary>
		/// <param name="component"></param>
		/// <param name="index"></param>
		/// <param name="bInit"></param>
        public csiAreaEsterna(csiComponent component, int index, bool bInit) : base(component, index)
		{
			init();
		}
		/// <summary>
		/// stringa utilizzata nelle liste per visualizzare la lista degli oggetti
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// An unnamed object lists as an empty string.
			if (this.Nome.Equals(""))
				return "";
			// The "Area" prefix is added only when the name is still the bare ID. The "#.##"
			// format prints nothing for zero, so an empty area shows as "Name()".
			if (this.Nome.Equals(ID))
				return "Area "+Nome+"("+ getSuperficie().ToString("#.##")+")";
			return Nome + "("+ getSuperficie().ToString("#.##")+")";

		}
		/// <summary>
		/// Costruttore. Inizializzazione da chiamare dipo aver inserito i dati
		/// </summary>
		public override void init()
		{
			base.init();
            territorio = (csiTerritorio)component.getObject(113, 1);
            coords = loadCoords(0);
			// In "condo" mode the recapito list is left as it was and only the usage classes are
			// set.
			if (getExt().Equals("condo"))
				_ListofUtilizzazione = csiCalcoloTabMil._ListofUtilizzazioneAreaEsterna;
			else
			{
				DataTable dt = component.getDataTable(116);
				if (dt != null)
				{
					// Slot 0 is always "(non assegnato)". Slots 1..n are "PozzettoFogna." plus
					// each row name, so 3 rows give 4 entries. The list is static and shared by
					// every area, so the last area initialised sets it.
					_ListofRecapiti = new string[dt.Rows.Count + 1];
					_ListofRecapiti[0] = "(non assegnato)";
					for (int i = 1; i <= dt.Rows.Count; i++)
						_ListofRecapiti[i] = "PozzettoFogna." + (string)dt.Rows[i - 1]["Nome"];
					// When the delegate is set, it replaces the list built from the table
					// entirely.
					if (getRecapiti != null)
						_ListofRecapiti = getRecapiti(Nome);
				}
				else
					_ListofRecapiti = new string[] { "(non assegnato)" };
			}

			// Called last, once territorio, coords and the lists are in place.
			component.setDefault(this);

		}

		/// <summary>
		/// impostazioni di default
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
            
			copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            
            
        }
        #endregion
        #region csiObject implementation
        /// <summary>
        /// nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
		{
			return "AreaEsterna";
		}
		/// <summary>
		/// A partire da CAD 4 la lista degli oggetti è riferita al nome plurale dell'oggetto
		/// </summary>
		/// <returns></returns>
		public override string objectListName()
		{
			return "Aree Esterne";
		}
		/// <summary>
		/// 114
		/// </summary>
		/// <returns></returns>
		public override int csiType()
		{
			return 114;
		}
		/// <summary>
		/// 113
		/// </summary>
		/// <returns></returns>
		public override int csiParent()
		{
			return 113;
		}
        /// <summary>
        /// Il simbolo, o la parola "USER" per disegnarlo
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override string getBlockRef(int mode)
		{
			// -1 asks for user drawing and 0 for the block file; any other mode gets an empty
			// string.
			if (mode == -1) return "USER";
			if (mode == 0) return component.getBlocksPath() + "area_esterna.dwg";
			return "";
		}
        /// <summary>
        /// Numero dell'immagine nella library a 1024 immagini
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 0x179;
        }
		/// <summary>
		/// Se serve restituisce il nome dell'oggetto per disegnarlo nel tooltip del csiGrafico
		/// </summary>
		/// <returns></returns>
		public override string getName()
		{
			return "Area " + Nome;
		}
		/// <summary>
		/// Per il disegno grafico
		/// </summary>
		/// <returns></returns>
		public override double getSuperficie()
		{
			return SupArea;
		}
		/// <summary>
		/// Restituisce il tipo di geometria per il disegno grafico, solitamente aerale
		/// </summary>
		/// <param name="viewtype"></param>
		/// <returns></returns>
		public override string getGeometryType(string viewtype)
		{
            if (viewtype.Equals("pianta") || viewtype.Equals("mappa"))
				return "areale";
			if (viewtype.Equals("schema"))
				return "puntuale";
			return "";
		}
		/// <summary>
		/// Serve per visualizzare l'oggetto corrispondente nella vista in base al piano
		/// </summary>
		/// <param name="piano"></param>
		/// <returns></returns>
		public override bool isInPiano(csiObject piano)
		{
			return (piano.getVarS("Nome").Equals(Piano));
		}

		/// <summary>
		/// Tipo e nome dell'oggetto, con recapito e superficie
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		public override string getTooltip(csiDrawMode mode)
		{
			string s = "";
			s = s + this.objectName() + " " + this.Nome;
			if(getExt().Equals("condo"))
				s = s + "\nSup=" + getSuperficie().ToString("0.##") + " mq Coeff=" + CoeffGlobale.ToString();
			else
			{
				s = s + "\n->"+Recapito;
				s = s + "\nS=" + getSuperficie().ToString("0.##") + " mq";
			}
			return s;
		}
		/// <summary>
		/// Restituisce il rif del territorio (riferimento locale planimetrico)
		/// </summary>
		/// <returns></returns>
		public override csiRifInfo getRif()
		{
			if(territorio != null)
				return territorio.getChildRif();
			// Without a territory the reference falls back to a fixed default instead of failing.
			return new csiRifInfo(0, 0, 0, 1, 0);
		}

		/// <summary>
		/// Come sopra, ma con specificato un punto di riferimento
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public override csiRifInfo getRif(double x, double y)
		{
			if (territorio != null)
				return territorio.getChildRif(x, y);
			return new csiRifInfo(0, 0, 0, 1, 0);
		}

		/// <summary>
		/// Esegue controllo generico dell'oggetto
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			csiCheck bRet = base.getCheck(mode);
			if (!bRet.bResult)
				return bRet;

			return csiCheck.getTrue();
		}

		/// <summary>
		/// Copia le caratteristiche da un altro oggetto dello stesso tipo
		/// Utile per riempire una riga di database con le tabelle di default
		/// </summary>
		/// <param name="csiObj"></param>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException if the source is not an area of this type.
			csiAreaEsterna obj = (csiAreaEsterna)csiObj;
			Recapito = obj.Recapito;
			Phi = obj.Phi;
		}
		/// <summary>
		/// Restituisce la lista dei comandi che possono aggiungere nuovi oggetti
		/// Se la lista è nulla non aggiunge un sottomenu
		/// Se la lista contiene oggetti aggiunge un sotto menu con le voci indicate
		/// Per le voci "Vertici","Esplodi polilinea","Crea da polilinee","Aggiungi file DXF" la selezione viene switchata nel relativo comando
		/// Altrimenti viene chiamato impostaOggetto per impostare il nuovo oggetto tipo
		/// </summary>
		/// <param name="drawmode"></param>
		/// <returns></returns>
		public override string[] getNewObjectList(int drawmode)
		{
			if (drawmode == 0)
				return new string[] { "Crea da polilinee" };
			return null;
		}
		/// <summary>
		/// Ricalcola i coefficienti millesimali e la superficie virtuale
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public override bool recalc(string name)
		{
			if (getExt().Equals("condo"))
			{
				csiCalcoloTabMil calcolo = (csiCalcoloTabMil)component.getObject(3006, 1);
				if (calcolo != null)
				{
					calcolo.calcCoeffAreaEsterna(this);
					// Stored only when a calculation object of type 3006 exists. The method always
					// returns false.
					setVar("SupVirtuale", SupArea * CoeffGlobale);
				}
			}
			return false;
		}
		/// <summary>
		/// Calcola la superficie dalle coordinate
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="varname"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override double calc(object sender, string varname, double value)
		{
			if (varname.Equals("superficie"))
			{
				coords = loadCoords(0);
				// Needs at least three points to form a polygon. Otherwise the passed value is
				// returned unchanged, so a manually entered surface is kept.
				if (coords != null && coords.Length >= 3)
					return csiRappresentazioneArea.getSuperficie(coords, 0.01);
			}
			return value;
		}
		/// <summary>
		/// Proprietà nascoste in base all'estensione
		/// </summary>
		/// <returns></returns>
		public override string[] getHideProperties()
		{
			List<string> list = new List<string>(base.getHideProperties());
			list.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "XLog", "YLog", "ZLog", "X", "Y", "Z", "CoordinateLog", "rotZ" });
			list.Remove("XLog");
			list.Remove("YLog");
			if (!getExt().Equals("meteor"))
				list.AddRange(new string[] { "Recapito", "Phi" });
			// Contains is used here while the later "condo" check uses Equals, so the two can
			// disagree for extensions that merely contain "condo".
			if (!getExt().Equals("stima") && !getExt().Contains("condo"))
				list.AddRange(new string[] { "Utilizzazione", "CoeffUtilizzazione" });
			if (!getExt().Equals("stima"))
				list.AddRange(new string[] { "DatiCatastali", "Prezzo" });
			if (!getExt().Equals("condo"))
				list.AddRange(new string[] { "CoeffGlobale", "SupVirtuale", "Tabelle", "Utilizzazione", "CoeffUtilizzazione" });
			return list.ToArray();
		}
		/// <summary>
		/// Ricerca dei dati catastali da lista
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="varname"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("DatiCatastali"))
			{
				csiDatiCatastali dati = (csiDatiCatastali)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 222, "", true);
				if (dati != null)
					return dati.Comune + "." + dati.Foglio + "." + dati.Particella;
				return "";
			}
			return base.find(sender, varname, value);
		}
		#endregion
		#region gestione Caratteristiche di deflusso
		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola. Qui viene chiesto il recapito
		/// </summary>
		[Category(catDeflusso), Description("Recapito")]
		[TypeConverter(typeof(objStringConverter)), Position(-1,1,0)]
		public string Recapito
		{
			// The default is the first list entry, "(non assegnato)" unless the delegate supplied
			// another list.
			get { return getCheckString("Recapito", _ListofRecapiti[0] ); }
			set { setVar("Recapito", value); }
		}
		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category(catDeflusso), DisplayName("Coefficiente di deflusso"), Description("Coeff. di afflusso [0;1]\n1=aree assolutamente impermeabili/pavimentate\n0.1 aree verdi")]
		public double Phi
		{
			get { return getVarD("Phi"); }
			set { setVar("Phi", value); }
		}
		#endregion

		#region gestione tabelle millesimali
		/// <summary>
		/// Serve per compilare la combo box delle casistiche
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			/// <summary>
			/// Exclusive values restrict the grid to the listed entries instead of free text.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			/// <summary>
			/// Lista dei valori ammessi per recapito e utilizzazione
			/// </summary>
			/// <param name="context"></param>
			/// <returns></returns>
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name == "Recapito")
					return new StandardValuesCollection(_ListofRecapiti);
				if (context.PropertyDescriptor.Name == "Utilizzazione")
					return new StandardValuesCollection(_ListofUtilizzazione);

				return null;
			}
		}


		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category("K) Caratteristiche"), Description("Caratteristica di utilizzazione")]
		[TypeConverter(typeof(objStringConverter)), Position(0,1,0)]
		public string Utilizzazione
		{
			get { return getCheckString("Utilizzazione", "(non assegnato)"); }
			set { setVar("Utilizzazione", value); }
		}

		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category("K) Caratteristiche"), Description("Coefficiente di utilizzazione")]
		[RangeAttribute("]0;2]"), FilterColor(true)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double CoeffUtilizzazione
		{
			get { return getVarD("CoeffUtilizzazione"); }
			set { setVar("CoeffUtilizzazione", value); }
		}

		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category("M) Tabelle millesimali"), Description("Coeff.globale")]
		[RangeAttribute("]0;2]"), FilterColor(true)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double CoeffGlobale
		{
			get { return getVarD("CoeffGlobale"); }
			set { setVar("CoeffGlobale", value); }
		}
		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category("M) Tabelle millesimali"), Description("Superficie virtuale dell'area")]
		[SdMAttribute(uSdM.mq, uSdM.ftsq)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SupVirtuale
		{
			get
			{
				// Reading the value also stores it. For example, SupArea 120 with CoeffGlobale 0.5
				// stores and returns 60.
				double sup = this.SupArea * this.CoeffGlobale;
				setVar("SupVirtuale", sup);
				return sup;
			}
		}
		/// <summary>
		/// Lista delle tabelle utilizzate
		/// </summary>
		[Category("M) Tabelle millesimali"), Description("Tabelle")]
		public string Tabelle
		{
			get { return getVarS("Tabelle"); }
			set { setVar("Tabelle", value); }
		}
		#endregion

		#region gestione stime
		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category(catSuperfici), DisplayName("Superficie"), Description("Superficie  dell'area. Può essere impostata a piacere, ma se si usa il pulsante a destra si calcola la superficie immessa graficamente")]
		[SdMAttribute(uSdM.mq, uSdM.ftsq)]
		[Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupArea
		{
			get { return getVarD("SupArea"); }
			set { setVar("SupArea", value); }
		}

		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category(catCatastale), Description("Dati Catastali")]
		[Extended(true)]
		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string DatiCatastali
		{
			get { return getVarS("DatiCatastali"); }
			set { setVar("DatiCatastali", value); }
		}

		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category(catPrezzi), Description("Prezzo di vendita [euro]")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Prezzo
		{
			get { return getVarD("Prezzo"); }
			set { setVar("Prezzo", value); }
		}
		#endregion
		/// <summary>
		/// Gestisce le liste delle comande da visualizzare all'utente
		/// </summary>
		/// <param name="ac"></param>
		/// <returns></returns>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
			    if (getExt().Equals("meteor"))
			    {
			        if (ac.mode == 0)
			            ac.columns = "Nome;SupArea;Recapito;Phi";
				}
				else if (getExt().Equals("stima"))
				{
					if (ac.mode == 0)
						ac.columns = "Nome;SupArea;Prezzo";
				}
				else
				{
					if (ac.mode == 0)
						ac.columns = "Nome;SupArea";

				}
			}
			return ac;
		}

        /// <summary>
        /// Indica se l'oggetto è georeferenziabile
        /// </summary>
        /// <returns></returns>
        public override bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }
        /// <summary>
        /// Aggiorna nel DB le coordinate di un oggetto già salvato
        /// </summary>
        public override void updateObjByGIS()
        {
            csiGeoreferenziazione.updateObjByGIS(component, this, coords);
        }

        /// <summary>
        /// Aggiorna le coordinate dell'oggetto dal CAD
        /// </summary>
        public override void updateObjByCAD()
        {
            csiGeoreferenziazione.updateObjByCAD(component, this, coords);
        }

        /// <summary>
		/// Da chiamare prima di cancellare l'oggetto. Ritorna se non si vuole procedere con la rimozione.
		/// </summary>
		/// <returns></returns>
		public override int onRemoving()
		{
			if (getExt().Equals("condo"))
			{
				try
				{
					csiObject[] objs = component.getObjects(406);
					if (objs != null)
					{
						foreach (csiObject obj in objs)
						{
							csiUnitaImmobiliare ui = obj as csiUnitaImmobiliare;
							// Each unit drops its link to this area before removal. Any failure is
							// ignored and 0 is always returned, so removal is never blocked.
							ui.removeAreaEsterna(getLinkName());
						}
					}
				}
				catch
				{ }
			}
			return 0;
		}

		/// <summary>
		/// Gestione degli eventi attivati
		/// </summary>
		/// <returns></returns>
		public override List<csiObjectEvent> getListener()
		{
			List<csiObjectEvent> eventList = base.getListener();
			// Subscribes to Nome changes on type 116 so that onEvent can follow outlet renames.
			eventList.Add(new csiObjectEvent(event_type.changeProperty, csiType(), 116, nameof(Nome)));
			return eventList;
		}
		/// <summary>
		/// Gestisce l'evento di aggiornamento di recapito
		/// </summary>
		/// <param name="objEvent"></param>
		public override void onEvent(csiObjectEvent objEvent)
		{
			if (objEvent.ot_type_event == 116)
			{
				if (objEvent.type == event_type.changeProperty && objEvent.name.Equals(nameof(Nome)))
				{
					// The outlet is matched with the same "PozzettoFogna." prefix used when
					// building the list. A renamed outlet updates only the areas that pointed at
					// its old name.
					if (this.Recapito.Equals("PozzettoFogna." + objEvent.oldValue))
						this.Recapito = "PozzettoFogna." + objEvent.newValue;
				}
				// Type 116 events are fully handled here and never reach the base class.
				return;
			}
			base.onEvent(objEvent);
		}
		/// <summary>
		/// Solo per calcoli automatici
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="Z"></param>
		/// <param name="req"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
		{
			if (base.setLocation(mode, X, Y, Z, ref req, index))
			{
				// Surface is recomputed from the drawing only in draw mode 0 and only after the
				// base accepted the location.
				if (mode.drawmode == 0)
					SupArea = calc(this, "superficie", 0);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Callback prima di creare l'oggetto grafico
		/// </summary>
		/// <param name="req"></param>
		public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
		{
			setVar("Stile", objectName());
		}
	}
}
