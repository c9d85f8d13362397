/*
 * Defines a drawable area object, type code 530, that belongs under parent type 113. Its
 * attributes (receiving element "Recapito", rain station, Phi, Wp, Abitanti, Tc, surface,
 * perimeter) are kept in the component's variable store through getVar/setVar. Drawing, placement,
 * area, perimeter and centroid work is passed to zenlelixRappresentazioneArea, and geo-referencing
 * to zenlelixGeoreferenziazione. The property grid's choice lists sit in static arrays shared by
 * every instance: init and the Recapito getter refill them, and the nested converter reads them.
 * Objects are created through add or a semicolon-separated text import, and getSimulData later
 * totals simulation records per area.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixAreaColante : zenlelixAnnotation, IZenlelixPolyline
    {
        /// <summary>
        /// Static delegate shared by all instances. Within this class it is only tested for null,
        /// in ExecuteAction action 99, where a null value stops the receiver from being notified.
        /// </summary>
        public static getListS getRecapiti;
        /// <summary>
        /// Shared by every instance and overwritten by checkRecapiti on each Recapito read, so it
        /// always holds the list from the most recent query.
        /// </summary>
        public static string[] _ListofRecapiti = null;
        public static string[] _ListofStazioniPioggia = null;
        /// <summary>
        /// Grid converter that turns Recapito and StazionePioggia into closed dropdowns. Because
        /// both "supported" and "exclusive" return true, only listed values can be chosen.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {				
				// The list is picked by the property's name. Any other property gets null, which
				// means no standard values.
				if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new TypeConverter.StandardValuesCollection(_ListofRecapiti);

				else if (context.PropertyDescriptor.Name.Equals("StazionePioggia"))
					return new TypeConverter.StandardValuesCollection(_ListofStazioniPioggia);

				else return null;
            }
        }

        // Costanti
        private const string catMaxQRete = "P) Stima massime portate rete";

		private const string catDatiSimul = "S.1) Dati Simulazione";
		private const string catRisultatiSimul = "S.2) Risultati Simulazione";
		private const string catBilancioSimul = "S.3) Bilancio Simulazione";

		/// <summary>
		/// Cached lazily by checkTerritorio. calc reads it without calling checkTerritorio, so it
		/// can still be null there.
		/// </summary>
		private zenlelixTerritorio territorio = null;

		/// <summary>
		/// Static switch for every instance. When it is false, action 99 returns true without
		/// notifying the receiving element.
		/// </summary>
		public static bool bUpdateAut = true;

		/// <summary>
		/// Uses index 0 and does not call init, so the shared lists and territorio are left as they
		/// are. The add method creates objects this way.
		/// </summary>
		public zenlelixAreaColante(zenlelixComponent component)
            : base(component, 0)
        {
        }

		public zenlelixAreaColante(zenlelixComponent component, int index) : base(component,index)
        {
        }

        /// <summary>
        /// Only this constructor can run init. The two-argument form never does.
        /// </summary>
        public zenlelixAreaColante(zenlelixComponent component, int index, bool bInit) : base(component, index)
		{
            if (bInit) init();
		}

        /// <summary>
        /// Order matters here. The base defaults are applied first, then Phi and Wp are copied from
        /// the type's template object, and Nome and Stile are set last so they override anything
        /// the copy wrote.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Ingusso nuovi valori preventivi
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "A");
            Stile = "AreaColante";
        }

        /// <summary>
        /// Fetches the territory only once per instance. Later calls reuse the cached reference
        /// even if the component's territory changes.
        /// </summary>
        void checkTerritorio()
        {
            if (territorio == null)
                territorio = (zenlelixTerritorio)component.getTerritorio();
        }
        /// <summary>
        /// Queries the component again on every call, with no caching, because the Recapito getter
        /// calls it on each read.
        /// </summary>
        void checkRecapiti()
        {
            _ListofRecapiti = component.getList(zenlelixType(), "recapiti", this);
        }
        /// <summary>
        /// Runs the base init, then caches the territory and refreshes the receiver list. The
        /// rain-station list is rebuilt only in the EI task with the "inv" extension.
        /// </summary>
        public override void init()
        {
            base.init();
            checkTerritorio();
            checkRecapiti();

            //stazioni pioggia di simulazione
            if (zenlelixTaskManager.isEI() && getExt().Equals("inv"))
            {
                // The previous array is passed in to fillStringList. "LeggePioggia" is then put at
                // index 0, so it is always the first choice. If fillStringList returns null, the
                // list becomes just ["LeggePioggia"].
                string[] rain = component.fillStringList(_ListofStazioniPioggia, 5012, "Nome", false);
                List<string> lst;
                if (rain != null) lst = new List<string>(rain);
                else lst = new List<string>();
                lst.Insert(0, "LeggePioggia");
                _ListofStazioniPioggia = lst.ToArray();
            }
        }

        public override string objectName()
        {
            return "AreaColante";
        }
        public override string objectListName()
        {
            return "AreaColante";
        }
        /// <summary>
        /// The same code is used literally by getSimulData and loadExternalData when they look up
        /// objects of this class.
        /// </summary>
        public override int zenlelixType()
        {
            return 530;
        }
        public override int zenlelixParent()
        {
            return 113;
        }
        public override string[] zenlelixParentRelation()
        {
            return new string[2] { "$ID", "1" };
        }

        public override int getIcon(int mode)
        {
            return 1207;
        }

        /// <summary>
        /// Both getRif overloads depend on a territory object. If getTerritorio returns null, these
        /// calls fail.
        /// </summary>
        public override zenlelixRifInfo getRif()
        {
            checkTerritorio();
            return territorio.getChildRif();
        }
        public override zenlelixRifInfo getRif(double x, double y)
        {
            checkTerritorio();
            return territorio.getChildRif(x, y);
        }

        /// <summary>
        /// Offers the "Crea da polilinee" creation entry only in GIS draw mode. Other modes get
        /// null.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            if (drawmode == (int)zenlelixDrawMode.zenlelixDisegnoGIS)
                return new string[1] {"Crea da polilinee"};
            return null;
        }

        public override bool HasEtichette()
        {
            return true;
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// Returns "areale" for the plan and map views, and an empty string for every other view
        /// type.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta") || 
                viewtype.Equals("mappa")) return "areale";
            return "";
        }

        /// <summary>
        /// Builds the hidden list in layers: base, a fixed set, simulation-only fields, then
        /// extension-specific fields. Tipo is therefore visible only under "inv", while Recapito,
        /// Wp and Abitanti are hidden there.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>(base.getHideProperties());
            hide.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "rotZ", "Piano" ,"X", "Y", "Z" });

			if (zenlelixComponent.bAmbienteSimulazione)
				hide.AddRange(new string[] { "Phi", "Wp", "Abitanti" });

			if (getExt().Equals("inv")) 
				hide.AddRange(new string[] { "Stile", "X", "Y", "Z", "Wp", "Abitanti", "Recapito" });

			else hide.AddRange(new string[] { "Tipo"});

			return hide.ToArray();
        }

        /// <summary>
        /// The tooltip is empty while the simulation environment is active. Otherwise, with
        /// S=1234.6, Phi=0.6 and Wp=40, the first line is "A1 (S=1235 mq Phi=0.6 Wp=40)". Because
        /// the Recapito getter returns "(non assegnato)" when the list is empty, that text can show
        /// on the second line.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string strTip = "";
            if (!component.IsActiveAmbienteSimulazione())
            {
                double S = getSuperficie();
                strTip = Nome + " (S=" + S.ToString("0") + " mq";
                strTip = strTip + " Phi=" + Phi.ToString("0.##");
                strTip = strTip + " Wp=" + Wp.ToString("0.##");
                strTip = strTip + ")";
                if (!Recapito.Equals("")) strTip = strTip + "\r\n->" + Recapito;
            }
            return strTip;
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The cast throws InvalidCastException when the source is not a zenlelixAreaColante.
            zenlelixAreaColante ac = (zenlelixAreaColante)zenlelixObj;
            // Only Phi and Wp are copied beyond what the base copy handles.
            Phi = ac.Phi;
            Wp = ac.Wp;
        }

		/// <summary>
		/// For "Tipo", opens a list editor over cmpTipiBase filtered to Categoria='Zone.Territorio'
		/// and returns the chosen row's Nome, or "" if nothing is chosen. Every other variable
		/// returns value unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Tipo"))
			{
				zenlelixTipo tipo = (zenlelixTipo)zenlelixActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", zenlelixListFilter.zenlelixRowFilter, "Categoria='Zone.Territorio'", true);
				if (tipo != null) return tipo.getVarS("Nome");
				else return "";
			}
			else return value;
		}

		/// <summary>
		/// Any variable name containing "Abitanti" is answered with the territory's population
		/// inside the first coordinate ring. The result is 0 when territorio has not been cached
		/// yet.
		/// </summary>
		public override double calc(object sender, string varname, double value)
		{
			if (varname.Contains("Abitanti"))
			{
				double Abitanti = 0;
				if (territorio != null)
					Abitanti = territorio.getNumAbitanti(loadCoords(0));
				return Abitanti;
			}
			else return value;
		}

		public override string[] getTemaProperties()
        {
            return new string[] { "(non assegnato)", "ID", "Superficie" };
        }

        /// <summary>
        /// Acts as a GIS object only when the application's GIS flag is set for this extension and
        /// the component can be georeferenced.
        /// </summary>
        public override bool isGis()
        {
			return zenlelixTaskManager.app.getFlagGIS(getExt()) &&
				zenlelixGeoreferenziazione.canGeoreference(component);
		}

		public override void updateObjByGIS()
		{
			zenlelixGeoreferenziazione.updateObjByGIS(component, this, coords);
		}

		public override void updateObjByCAD()
		{
			zenlelixGeoreferenziazione.updateObjByCAD(component, this, coords);
		}

		/// <summary>
		/// Crea un nuovo oggetto con le proprietà di default e assegna il nome
		/// </summary>
		/// <returns>AreaColante</returns>		
		public static zenlelixAreaColante add(zenlelixComponent component, string Name, point3D[] coords)
        {
            // createDataRow must come before setDefault, because setDefault writes variables into
            // that row. The requested Name is applied only when no object of type 530 already has
            // that Nome; otherwise the name from getNextName is kept.
            zenlelixAreaColante c = new zenlelixAreaColante(component);
            c.createDataRow();
            c.setDefault();
            if (Equals(component.getObject(c.zenlelixType(), "Nome", Name), null))
                c.Nome = Name;
            c.saveCoords(0, coords);
            component.addNewObject(c);
            return c;
        }

        /// <summary>
        /// The request and index arguments are ignored. Placement always goes through the area
        /// representation with false as its last argument.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            return zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }

        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            return zenlelixRappresentazioneArea.newGraphObject(this, req);
        }

        /// <summary>
        /// Uses the same call and arguments as the Superficie getter on the first coordinate ring.
        /// </summary>
        public override double getSuperficie()
        {
            return zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01);
        }

        //1)somma dio tutti i dati
        public static void getSimulData(zenlelixComponent component)
        {
            // For each type-530 object, fetches its simulation records by link name and sums Value
            // by Var into four totals that restart at zero for each area. For example, rows
            // rainfall 2, rainfall 3 and runoff 1 give 5, 1, 0, 0. Unknown Var names are ignored,
            // and the totals are written even when there are no records.
            zenlelixObject[] areacolante = component.getObjects(530);
			if (areacolante != null)
            {
                foreach (zenlelixObject ac in areacolante)
                {
                    double runoff_tot = 0, rainfall_tot = 0, evap_tot = 0, infil_tot = 0;
                    zenlelixObject[] simul_rec = component.getSimulRec(ac.getLinkName(), "");
					if (simul_rec != null)
                    {
                        foreach (zenlelixObject row in simul_rec)
                        {
                            string var = row.getVarS("Var");
                            double Value = row.getVarD("Value");
                            if (var.Equals("rainfall")) rainfall_tot += Value;
                            else if (var.Equals("runoff")) runoff_tot += Value;
                            else if (var.Equals("evap")) evap_tot += Value;
                            else if (var.Equals("infil")) infil_tot += Value;
                        }
                    }
                    ac.setVar("rainfall_tot", rainfall_tot);
                    ac.setVar("runoff_tot", runoff_tot);
                    ac.setVar("evap_tot", evap_tot);
                    ac.setVar("infil_tot", infil_tot);
                }
            }
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
        }

        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixRappresentazioneArea.draw(this, mode, false);
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

		public override string getFilterImportData(int mode)
		{
			return "File di testo|*.csv;*.dat;*.txt";
		}

		public override bool loadExternalData(string filename)
        {
            int i = 0;
            System.IO.StreamReader sr = new System.IO.StreamReader(filename);
            string str = sr.ReadLine();
            str = sr.ReadLine();
            while (!Equals(str, null))
            {
                i++;
                if (str.Equals("") || str.Trim().Equals("") || str[0] == '#')
                {
                    str = sr.ReadLine();
                    continue;
                }
                string[] st = str.Split(';');
                if (st.Length >= 5)
                {
                    //lettura rete
                    zenlelixAreaColante ac = (zenlelixAreaColante)component.getObject(530, 0);
                    // Takes an instance from getObject(530, 0), then gives it a fresh data row and
                    // defaults before the file's values overwrite them.
                    ac.createDataRow();
                    ac.setDefault();
                    ac.Nome = st[0];

                    string[] coordinate = st[1].Split(',');
                    // A coordinate list with fewer than two points or an odd count ends the whole
                    // import at this line. Later lines are not read.
                    if (coordinate.Length < 4 || coordinate.Length % 2 != 0) break;
                    point3D[] coords = new point3D[coordinate.Length / 2];

                    int j = 0;
                    for (int ind = 1; ind <= coordinate.Length; ind += 2)
                    {
                        // Each coordinate is scaled by 100 and, when a territory is cached,
                        // shifted by its origin. For example, "10,20" with origin (500,500)
                        // becomes (500,1500).
                        coords[j] = new point3D(Convert.ToDouble(coordinate[ind - 1]) * 100, Convert.ToDouble(coordinate[ind]) * 100);
                        if (territorio != null)
                        {
                            coords[j].x -= territorio.getX(0);
                            coords[j].y -= territorio.getY(0);
                        }
                        j++;
                    }
                    ac.saveCoords(0, coords);
                    // "?" asks getRecapito to pick the nearest receiver, which uses whatever
                    // _ListofRecapiti currently holds.
                    if (!st[2].Equals("?")) ac.Recapito = st[2];
                    else
                    {
                        ac.Recapito = ac.getRecapito();
                    }
                    ac.Phi = Convert.ToDouble(st[3]);
                    ac.Wp = Convert.ToDouble(st[4]);
                    component.addNewObject(ac);
                }
                str = sr.ReadLine();
            }
            sr.Close();
            // Fine
            return true;
        }

        /// <summary>
        /// Sets list-view columns only for the View mode of the list command, one column set per
        /// extension ("inv" or "fgn"). Every other command is returned unchanged.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == (int)zenlelixAction.zenlelixListView)
            {
                if (getExt().Equals("inv"))
                {
                    if (ac.mode == (int)zenlelixListAction.View)
                        ac.columns = "Nome;Tipo;Phi;Superficie;Tc";
                }
                else if (getExt().Equals("fgn"))
                {
                    if (ac.mode == (int)zenlelixListAction.View)
                        ac.columns = "Nome;Recapito;Superficie;Phi;Wp;Abitanti";
                }
            } 
            return ac;
        }

		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> lst = base.getCommands();
			if (lst == null) lst = new Dictionary<string, zenlelixActionCommand>();

			// Under "inv", the base "Localizza" command is removed from the returned dictionary.
			if (getExt().Equals("inv"))
				lst.Remove("Localizza");

			return lst;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
			if (action == 99)
			{
				if (bUpdateAut && getRecapiti != null)
				{
					zenlelixObject zenlelixObj = zenlelixObjectLink.getZenlelixObjectByKeyName(component, Recapito);
					if (!Equals(zenlelixObj, null))
						zenlelixObj.calc(this, "@Ac");
				}
				return true;
			}

			string ActKey = component.getCommandKey(getCommands(), action);

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

        /// <summary>
        /// Finds the receiver closest to this area. The centroid of the first ring is compared with
        /// the point halfway along Lunghezza*100 of each listed type-115 element. Distances 50, 20,
        /// 20 select the second name, because ties keep the earlier entry. With no coordinates or
        /// no match, the first list entry is returned.
        /// </summary>
        public string getRecapito()
        {
            double dist = -1;
            string sRecapitoID = _ListofRecapiti[0];
            point3D[] coords = loadCoords(0);
            if (coords == null)
                return sRecapitoID;
            point3D p1 = zenlelixRappresentazioneArea.getBaricentro(coords);
            // Runs i from 1 to Length and indexes with i-1, so every entry, including the first,
            // is tested.
            for (int i = 1; i <= _ListofRecapiti.Length; i++)
            {
                zenlelixObject Obj = component.getElementByLinkName(115, _ListofRecapiti[i - 1]);
                if (!Equals(Obj, null))
                {
                    if (Obj.zenlelixType() == 115)
                    {
                        zenlelixEMTrasporto trasp = (zenlelixEMTrasporto)Obj;
                        point3D p2 = zenlelixRappresentazioneMultiLinea.getPointByProg(trasp, trasp.Lunghezza * 100 / 2, false);
                        double d = geometry.calcDist(p1, p2);
                        if (dist == -1 || d < dist)
                        {
                            dist = d;
                            sRecapitoID = _ListofRecapiti[i - 1];
                        }
                    }
                }
            }
            return sRecapitoID;
        }

        #region Properties

        [Description("Recapito")]
        [Category("A) Generale")]
        [Position(-1, 1)]		
		[TypeConverter(typeof (objStringConverter))]		
		public string Recapito
        {
            // Refreshes the shared list on each read. With a non-empty list, the first entry is
            // passed to getCheckString as the fallback. With a null or empty list, "(non
            // assegnato)" is returned without reading the stored value.
            get
            {
                checkRecapiti();
                if (_ListofRecapiti != null && _ListofRecapiti.Length > 0)
                    return getCheckString("Recapito", _ListofRecapiti[0]);
                return "(non assegnato)";
            }
            set
            {
                setVar("Recapito", value);
            }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category("C) Geometria")]
        [Position(-1,1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            // Outside "inv", the surface is recomputed from the geometry and stored on every read.
            // Under "inv", the stored value is returned unchanged, so it can be set directly.
            get
            {
                if (!getExt().Equals("inv"))
                    setVarD("Superficie", zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01));
                return getVarD("Superficie");
            }
            set
            {
                setVar("Superficie", value);
            }
        }

		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Tipo di area")]
		[Category("A) Generale")]
		[Position(-1, 1)]
		public string Tipo
		{
			get { return getVarS("Tipo"); }
			set { setVar("Tipo", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Perimetro")]
        [Category("C) Geometria")]
        [Position(0, 1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Extended(true)]
        public double Perimetro
        {
            // Recomputed and stored on every read, and the value setVarD returns is what the
            // getter gives back. The property has no setter.
            get
            {
                return setVarD("Perimetro", zenlelixRappresentazioneArea.getPerimetro(loadCoords(0)));
            }
        }

        [DisplayName("")]
        [Description("Coeff. di deflusso/% di area impermeabile")]
        [Category("P) Stima massime portate rete")]
        [FilterColor(true)]
        public double Phi
        {
            get
            {
                return getVarD("Phi");
            }
            set
            {
                setVar("Phi", value);
            }
        }

        [Range("[0;100]")]
        [SdMAttribute(uSdM.mc_ha, uSdM.mc_ha)]
        [DisplayName("Piccoli invasi")]
        [Description("Volume piccoli invasi")]
        [Category("P) Stima massime portate rete")]
        [Position(-1,-1)]
        [FilterColor(true)]
        public double Wp
        {
            get
            {
                return getVarD("Wp");
            }
            set
            {
                // The setter goes through setVarRange, which pairs with the [0;100] Range
                // attribute above.
                setVarRange("Wp", value);
            }
        }

		[Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[FilterColor(true)]
		[Description("Abitanti")]
		[Category("P) Stima massime portate rete")]		
		public int Abitanti
		{
			// Its grid editor is the calculation editor, which is matched by the calc branch for
			// "Abitanti".
			get
			{
				return getVarI("Abitanti");
			}
			set
			{
				setVar("Abitanti", value);
			}
		}

		[SdMAttribute(uSdM.min, uSdM.min)]
		[DisplayName("Tempo di corrivazione")]
		[Description("Tempo di corrivazione")] 
		[Category("P) Stima massime portate rete")]
		public double Tc
		{
			get
			{
				return getVarD("Tc");
			}
			set
			{
				setVarRange("Tc", value);
			}
		}
		#endregion

		/// <summary>
		/// Passes the vertex reordering straight to the area representation.
		/// </summary>
		public void setFirstPointVertex(zenlelixDrawMode mode, int index)
		{
			zenlelixRappresentazioneArea.setFirstPointVertex(this, mode, index);
		}
	}
}
