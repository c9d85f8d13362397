using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiRDNodo : csiObject
	{
		static string[] _ListofStili = null;
        private const string catGenerale = "A) Generale";
        private const string catPosizione = "B) Posizione";
        private const string catPozzetto = "C) Pozzetto";
        private const string catScaricatore = "C) Scaricatore";
        private const string catVasca= "D) Vasca";
		private const string catRisultati = "R) Risultati";

        public csiRDNodo(csiComponent component) : base(component) { }
        public csiRDNodo(csiComponent component, int index) : base(component, index) { init(); }
		public csiRDNodo(csiComponent component, int index, bool bInit) : base(component, index) 
		{
			if (bInit) init();
		}
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Stile"))
					return new TypeConverter.StandardValuesCollection(csiRDNodo._ListofStili);
				else if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new TypeConverter.StandardValuesCollection(csiRDNodo._ListofTipo);
				else if (context.PropertyDescriptor.Name.Equals("QScar"))
					return new TypeConverter.StandardValuesCollection(csiRDNodo._ListofQScar);
				else if (context.PropertyDescriptor.Name.Equals("FormaVasca"))
					return new TypeConverter.StandardValuesCollection(csiRDNodo._ListofForma);
				else
					return null;
			}
		}
		static string[] _ListofTipo = new string[] { "pozzetto", "vasca", "scaricatore", "terminale" };
		static string[] _ListofQScar = new string[] { "Q nota", "%Q in arrivo", "kQn", "Qp-kQn" };
		static string[] _ListofForma = new string[] { "Rettangolare", "Circolare" };
        public override void setDefault()
		{ 
            base.setDefault();
            Nome = component.getNextName(csiType(), "Nome", "");
            Stile = "Nodo";

        }
        public override void init()
        {
            base.init();
			// Load spt names
			_ListofStili = component.fillStringList(_ListofStili, (int)uOBJ.SPT, "Nome", "Elemento", objectName(), true);

			if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
				setVar("Stile", "Nodo");
        }
        public override string objectName() { return "RDNodo"; }
        public override string objectListName() { return "Nodi"; }
        public override int csiType() { return (int)uOBJ.RDNODO; }
        public override int getIcon(int mode) { return (int)uICO.RDNODO; }
        public override string getPropKeyName() { return "Nome"; }
        public override string getTooltip(csiDrawMode mode) 
        {
            string ret = objectGoodName() + "." + Nome + " Z=" + Elevazione.ToString("0.##");
			double[] dati = getDatiArea();
			if (dati[0] != 0) ret += "\nArea: " + (dati[0] / 1000).ToString("0.##") + " ha";
			return ret;
        }
        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>(base.getHideProperties());

			csiRetiDeflusso rd = (csiRetiDeflusso)component;
			bool sim = (rd).IsSimulation();
			if (!sim)
			{
				hide.AddRange (new string[] { "LivIniziale", "SuppAltezza", "AreaAllagabile" });
				hide.AddRange (new string[] { "ResLivello", "ResCarico", "ResVolume", "ResAfflussoLat", "ResAfflussoTot", "ResOverflow" });
				if (Tipo.Equals("pozzetto"))
					hide.AddRange(new string[] { "QScar", "Q", "Qs", "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
				else if (Tipo.Equals("vasca"))
				{
					hide.AddRange(new string[] { "QScar", "Q", "Qs" });
					if (FormaVasca == "Rettangolare")
						hide.AddRange(new string[] { "DiamVasca" });
					else
						hide.AddRange(new string[] { "LungVasca", "LargVasca" });
				}
				else if (Tipo.Equals("scaricatore"))
					hide.AddRange(new string[] { "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
			}
			else
			{
				hide.AddRange(new string[] { "QScar", "Q", "Qs" });
				if (Tipo.Equals("pozzetto"))
					hide.AddRange(new string[] { "QScar", "Q", "Qs", "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
				else if (Tipo.Equals("vasca")) {
					hide.AddRange(new string[] { "QScar", "Q", "Qs" });
					if (FormaVasca == "Rettangolare")
						hide.AddRange(new string[] { "DiamVasca" });
					else
						hide.AddRange(new string[] { "LungVasca", "LargVasca" });
				}
				else if (Tipo.Equals("scaricatore"))
					hide.AddRange(new string[] { "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
			}

			return hide.ToArray();
        }
		public override string getNewObjectName() { return "Crea nodo"; }
        public override string[] getNewObjectList(int drawmode) 
		{
			csiRetiDeflusso rd = (csiRetiDeflusso)component;
			if (rd.IsSimulation()) return new string[]{"Crea nodo vasca", "Crea nodo scaricatore", "Crea nodo emissario"} ;
			return new string[]{"Crea nodo vasca", "Crea nodo scaricatore"} ; 
		}
		public static csiRDNodo find(csiComponent component, int ot_type, point3D pt, double prec)
		{
            csiObject[] objs = component.getObjects(ot_type);
            if (!Object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiRDNodo obj = (csiRDNodo)objs[i - 1];
                    double dist = Math.Sqrt(Math.Pow(obj.X - pt.x, 2) + Math.Pow(obj.Y - pt.y, 2));
                    if (dist < prec) return obj;
                }
            }
			return null;
		}
		public static csiRDNodo find(csiComponent component, string Nome)
		{
			return (csiRDNodo)component.getObject((int)uOBJ.RDNODO, "Nome", Nome);
		}

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già presente");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome mancante");
            else
                return csiCheck.getTrue();
        }

        public virtual void setZ(double z) { }
        public virtual double getZ() { return 0; }

		public virtual bool isGis()
		{
			return csiTaskManager.app.getFlagGIS(this.getExt()) && csiGeoreferenziazione.canGeoreference(component);
		}

		#region new
        public static csiRDNodo add(csiComponent component, string Nome, double X, double Y, string Description, string Tag, double InvertEl, double MaxDepth, double InitialDepth, double SurchargeDepth, double PondedArea)
		{
			csiRDNodo nodo = new csiRDNodo(component);
			nodo.createDataRow();
			nodo.setDefault();
			nodo.Nome = Nome;
			nodo.Stile = "Nodo";
			nodo.X = X;
			nodo.Y = Y;
			nodo.Descrizione = Description;
			nodo.Tag = Tag;
			nodo.Elevazione = InvertEl;
			nodo.MaxAltezza = MaxDepth;
			nodo.LivIniziale = InitialDepth;
			nodo.SuppAltezza = SurchargeDepth;
			nodo.AreaAllagabile = PondedArea;

			component.addNewObject(nodo);
			return nodo;
		}
		#endregion
		
		public double[] getDatiArea()
		{
			double sup = 0;

			// Aree di scarico
			csiObject[] areas = this.component.getObjects((int)uOBJ.RDBACINO, "Scarico", this.Nome);
			if (areas != null && areas.Length > 0)
			{
				foreach (csiRDBacino a in areas)
					sup += a.Area;
			}
			return new double[] { sup, 0d };
		}

		#region recalc
		public override bool recalc(string name)
		{
			setVar("SupVasca", getSuperficie());
			setVar("VolVasca", SupVasca * (LivelloMax - LivelloMin));
			return true;
		}
		public double getSuperficie()
		{
			if (FormaVasca == _ListofForma[0])
				return LungVasca * LargVasca;
			return Math.PI * DiamVasca * DiamVasca / 4;
		}
		#endregion

		#region categorized_properties
		[Description("Nome"), Category(catGenerale), Position(1, 1, 1), Json(true)]
        public string Nome { get { return getVarS("Nome"); } set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); } }
		[Description("Stile"), Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Stile
		{
			get
			{
				if (_ListofStili != null)
					return getCheckString("Stile", _ListofStili[0]);
				return "(non assegnato)";
			}
			set
			{
				setVar("Stile", value);
				redraw();
			}
		}
		[SdM(uSdM.m, uSdM.ft), DisplayName("X"), Category(catPosizione), Description("Coordinata X")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double X { get { return getVarD("X"); } set { setVar("X", value); } }
        [SdM(uSdM.m, uSdM.ft), DisplayName("Y"), Category(catPosizione), Description("Coordinata Y")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }
        [Description("Descrizione"), Category(catGenerale), Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
		[Description("Tag"), Category(catGenerale)]
		public string Tag { get { return getVarS("Tag"); } set { setVar("Tag", value); } }
		[Description("Tipo"), Category(catGenerale), TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Elevazione"), Category(catPosizione), Description("Elevazione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Elevazione { get { return getVarD("Elevazione"); } set { setVar("Elevazione", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Altezza massima"), Category(catPozzetto), Description("Altezza massima")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double MaxAltezza { get { return getVarD("MaxAltezza"); } set { setVar("MaxAltezza", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Livello iniziale"), Category(catPozzetto), Description("Livello iniziale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double LivIniziale { get { return getVarD("LivIniziale"); } set { setVar("LivIniziale", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Supplemento di profondità"), Category(catPozzetto), Description("Supplemento di profondità")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SuppAltezza { get { return getVarD("SuppAltezza"); } set { setVar("SuppAltezza", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Area allagabile"), Category(catPozzetto), Description("Area allagabile")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double AreaAllagabile { get { return getVarD("AreaAllagabile"); } set { setVar("AreaAllagabile", value); } }
		[SdM(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Portata in tempo secco"), Category(catPozzetto), Description("Portata nel periodo secco")]
		public double Qe { get { return getVarD("Qe"); } set { setVar("Qe", value); } }
		[DisplayName("Tipo portata"), Category(catScaricatore), Description("Tipo di portata scaricata"), TypeConverter(typeof(objStringConverter))]
		public string QScar { get { return getCheckString("QScar", _ListofQScar[0]); } set { setVar("QScar", value); } }
		[DisplayName("Quantità da scaricare"), Category(catScaricatore), Description(
			"-Qnota->valore in [mc/s]\r\n" +
			"-%Q->valore in % sulla portata di pioggia in arrivo\r\n" +
			"-kQn->numero di volte Qn\n" +
			"-Qp-kQn->numero di volte Qn")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Q { get { return getVarD("Q"); } set { setVar("Q", value); } }
		[SdM(uSdM.mc_sec, uSdM.mc_sec), DisplayName("Quantità scaricata"), Category(catScaricatore), Description("")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qs { get { return getVarD("Qs"); } }
		[SdM(uSdM.m, uSdM.ft), Category(catVasca), Description("Livello della vasca")]
		public double Livello { get { return getVarD("Livello"); } set { setVar("Livello", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Livello minimo"), Category(catVasca), Description("Livello minimo della vasca")]
		public double LivelloMin { get { return getVarD("LivelloMin"); } set { setVar("LivelloMin", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Livello massimo"),Category(catVasca), Description("Livello massimo della vasca")]
		public double LivelloMax { get { return getVarD("LivelloMax"); } set { setVar("LivelloMax", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Livello"), Category(catRisultati), Description("Livello massimo")]
		public double ResLivello { get { return getVarD("ResLivello"); } set { setVar("ResLivello", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Carico"), Category(catRisultati), Description("Carico massimo")]
		public double ResCarico { get { return getVarD("ResCarico"); } set { setVar("ResCarico", value); } }
		[SdM(uSdM.mc, uSdM.mc), DisplayName("Volume"), Category(catRisultati), Description("Volume massimo")]
		public double ResVolume { get { return getVarD("ResVolume"); } set { setVar("ResVolume", value); } }
		[SdM(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Afflusso laterale"), Category(catRisultati), Description("Afflusso laterale")]
		public double ResAfflussoLat { get { return getVarD("ResAfflussoLat"); } set { setVar("ResAfflussoLat", value); } }
		[SdM(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Afflusso totale"), Category(catRisultati), Description("Afflusso totale")]
		public double ResAfflussoTot { get { return getVarD("ResAfflussoTot"); } set { setVar("ResAfflussoTot", value); } }
		[SdM(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Overflow"), Category(catRisultati), Description("Overflow")]
		public double ResOverflow { get { return getVarD("ResOverflow"); } set { setVar("ResOverflow", value); } }
		[DisplayName("Forma"), Category(catVasca), Description("Forma della luce"), TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string FormaVasca { get { return getCheckString("FormaVasca", _ListofForma[0]); } set { setVar("FormaVasca", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Lunghezza"), Category(catVasca), Description("Lunghezza")]
		public double LungVasca { get { return getVarD("LungVasca"); } set { setVar("LungVasca", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Larghezza"), Category(catVasca), Description("Larghezza")]
		public double LargVasca { get { return getVarD("LargVasca"); } set { setVar("LargVasca", value); } }
		[SdM(uSdM.m, uSdM.ft), DisplayName("Diametro"), Category(catVasca), Description("Diametro della luce circolare")]
		public double DiamVasca { get { return getVarD("DiamVasca"); } set { setVar("DiamVasca", value); } }
		[SdM(uSdM.mq, uSdM.ftsq), DisplayName("Superficie"), Category(catVasca), Description("Superficie della vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SupVasca { get { return getVarD("SupVasca"); } }
		[SdM(uSdM.mc, uSdM.mc), DisplayName("Volume"), Category(catVasca), Description("Volume della vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double VolVasca { get { return getVarD("VolVasca"); } }
		#endregion

		#region Transformation et Draw
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			X += dx;
			Y += dy;
		}
		public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiObject layer = component.getDrawObject(mode.view);
            if (mode.drawmode == (int)csiDrawMode.cad) // CAD
            {
                setX(mode.drawmode, X);
                setY(mode.drawmode, Y);
                double z = 0;
#if (CSIGIS)
                if (Z != 0) z = Z;
#endif
                setZ(z );

				if (isGis())
					csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));

            }
            if (mode.drawmode == (int)csiDrawMode.gis) // GIS
            {
                setX(mode.drawmode, X);
                setY(mode.drawmode, Y);
                double z = 0;

                setZ(z);

				csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));
            }

            if (req != null && req.bQuery && (req.query.Equals("Crea da entità") || req.query.Equals("Crea da layer")))
                setZ(Z);
            else
            {
                double z = 0;
#if (CSIGIS)
                if (Z != 0) z = Z;
#endif
                setZ(z );
            }
            if (req != null && req.bQuery && req.query.Equals("Crea con quota"))
            {
                string z = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", ExtConvert.ToString(getZ()), 100);
                if (!z.Equals(""))
                {
                    setZ(ExtConvert.ToDouble(z));
                    redraw(mode);
                }
            }
            return true;
        }
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            req.ac = new csiActionCommand();
            req.ac.cmd = (int)uCMD.CAD_NEW_OBJECT;
            req.ac.target = req.view;
            req.ac.csiObj = component.getObject(this.csiType(), 0);
            req.ac.csiObj.createDataRow();
            req.ac.csiObj.setDefault();
            req.ac.ot_type = this.csiType();
            req.ac.req = req;
            req.ac.component = component;

            if (req.ac != null && req.ac.csiObj != null)
                req.ac.csiObj.onBeforeGraphCreate(req);

            component.switchCommand(req.view, req.ac);

            if (req.ac != null && req.ac.csiObj != null)
                req.ac.csiObj.onAfterGraphCreate(req);

            return true;
        }
        public void updateLink(csiDrawMode mode)
        {
            string Nome = this.Nome;
            string filterNome = Nome.Replace("'", "''");
            int[] types = new int[] { (int)uOBJ.RDCONDOTTO};
			for (int i = 1; i <= types.Length; i++)
			{
				csiObject[] objs = component.getObjectsFS(types[i - 1], "Origine='" + filterNome + "' OR Recapito='" + filterNome + "'", "");
				if (objs != null)
				{
					foreach (csiObject obj in objs)
					{
						if (obj.getVarS("Origine").Equals(Nome))
						{
							point3D[] coords = obj.loadCoords(mode.drawmode);
							if (coords != null && coords.Length >= 2)
							{
								coords[0] = new point3D(this.getX(mode.drawmode), this.getY(mode.drawmode));
								obj.saveCoords(mode.drawmode, coords);
								obj.redraw();
							}
						}
						else if (obj.getVarS("Recapito").Equals(Nome))
						{
							point3D[] coords = obj.loadCoords(mode.drawmode);
							if (coords != null && coords.Length >= 2)
							{
								coords[coords.Length - 1] = new point3D(this.getX(mode.drawmode), this.getY(mode.drawmode));
								obj.saveCoords(mode.drawmode, coords);
								obj.redraw();
							}
						}
					}
				}
			}
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.query != null)
            {
                if (req.query.Contains("vasca"))
                {
                    Tipo = "vasca";
                    Stile = "NodoVasca";
                }
                else if (req.query.Contains("scaricatore"))
                {
                    Tipo = "scaricatore";
                    Stile = "NodoScaricatore";
                }
                else if (req.query.Contains("emissario"))
                {
                    Tipo = "emissario";
                    Stile = "NodoEmissario";
                }
                else
                {
                    Tipo = "pozzetto";
                }
            }
        }
        public override void onAfterGraphCreate(csiNewObjectRequest req)
        {
            string z = "0";
            z = csiActionCommand.getInputNumber(component, this, "Elevazione", "", z, 250);
            if (z != string.Empty)
            {
                Elevazione=Convert.ToDouble(z);
                redraw();
            }
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (cmds == null) cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)uCMD.DATA_OBJECT_PROP;
            cmd.ot_type = csiType();
            cmd.objID = this.ID;
            cmd.title = "Proprietà";
            cmd.icon = (int)uICO.PROP;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)uCMD.CROSS_ONOBJECT;
            cmd.cmd_cad = (int)uCMD.SET_DATA;
            cmd.ot_type = csiType();
            cmd.objID = this.ID;
            cmd.title = "Aggiorna";
            cmd.icon = (int)uICO.UPDATE;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.drawmode = 1;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)uCMD.CROSS_ONOBJECT;
            cmd.cmd_cad = (int)uCMD.TO_DRAW;
            cmd.ot_type = csiType();
            cmd.objID = this.ID;
            cmd.title = "Localizza";
            cmd.icon = (int)uICO.LOC;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd); 

			cmd = new csiActionCommand(component, this);
			cmd.cmd = (int)uCMD.DATA_LIST;
            cmd.bRO = true;
			cmd.ot_type = csiType();
			cmd.objID = this.ID;
			cmd.mode = 0;
			cmd.title = "Tutti i nodi";
            cmd.menu_group = "Tabelle";
			cmd.icon = (int)uICO.LIST;
			cmd.bDataListView = true;
			cmd.bListAction = true;
			cmd.bNoObjAction = true;
			cmd.filter = "";
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = (int)uCMD.DATA_LIST;
            cmd.bRO = true;
			cmd.ot_type = csiType();
			cmd.objID = this.ID;
			cmd.mode = 1;
			cmd.title = "Nodi pozzetto";
            cmd.menu_group = "Tabelle";
            cmd.icon = (int)uICO.LIST;
			cmd.bDataListView = true;
			cmd.bListAction = true;
			cmd.bNoObjAction = true;
			cmd.filter = "Tipo='pozzetto'";
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = (int)uCMD.DATA_LIST;
            cmd.bRO = true;
			cmd.ot_type = csiType();
			cmd.objID = this.ID;
			cmd.mode = 2;
			cmd.title = "Nodi vasca";
            cmd.menu_group = "Tabelle";
            cmd.icon = (int)uICO.LIST;
			cmd.bDataListView = true;
			cmd.bListAction = true;
			cmd.bNoObjAction = true;
			cmd.filter = "Tipo='vasca'";
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = (int)uCMD.DATA_LIST;
            cmd.bRO = true;
			cmd.ot_type = csiType();
			cmd.objID = this.ID;
			cmd.mode = 3;
			cmd.title = "Nodi scaricatori";
            cmd.menu_group = "Tabelle";
            cmd.icon = (int)uICO.LIST;
			cmd.bDataListView = true;
			cmd.bListAction = true;
			cmd.bNoObjAction = true;
			cmd.filter = "Tipo='scaricatore'";
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = (int)uCMD.DATA_LIST;
            cmd.bRO = true;
			cmd.ot_type = csiType();
			cmd.objID = this.ID;
			cmd.mode = 4;
			cmd.title = "Nodi emissari";
            cmd.menu_group = "Tabelle";
            cmd.icon = (int)uICO.LIST;
			cmd.bDataListView = true;
			cmd.bListAction = true;
			cmd.bNoObjAction = true;
			cmd.filter = "Tipo='emissario'";
			cmds.Add(cmd.title, cmd);

			csiRetiDeflusso rd = (csiRetiDeflusso)component;
			bool sim = (rd).IsSimulation();
			if (sim)
			{
				cmd = new csiActionCommand(component, this);
				cmd.cmd = (int)uCMD.LOAD;
				cmd.ot_type = csiType();
				cmd.objID = this.ID;
				cmd.title = "Grafico";
				cmd.icon = (int)uICO.LOAD2;
				cmd.bDataEditView = true;
				cmd.bCADView = true;
				cmd.bDataListView = true;
				cmd.bGISView = true;
				cmds.Add(cmd.title, cmd);
			}
			return cmds;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)uCMD.DATA_LIST)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;X;Y;Tipo;Elevazione";
                else if (ac.mode == 1)
                    ac.columns = "Nome;X;Y;Tipo;Elevazione;Qe";
                else if (ac.mode == 2)
                    ac.columns = "Nome;X;Y;Tipo;Elevazione;Livello;LivelloMin;LivelloMax";
                else if (ac.mode == 3)
                    ac.columns = "Nome;X;Y;Tipo;Elevazione;QScar;Q;Qs";
                else if (ac.mode == 4)
                    ac.columns = "Nome;X;Y;Tipo;Elevazione";
            }
            return ac;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiStile stile = component.getStile(Stile);
            string block = "SwmmNode.dwg";
			double scale = 1;
            if (stile != null)
            {
                if (stile.VistaPianta.Equals("Blocco"))
                {
                    block = stile.BloccoPianta;
					scale = stile.ScalaBloccoPianta;
                }
            }

            csiShape2D shape = new csiShape2D(this);

            if (block.Equals("") || block.Equals("(non assegnato)")) return null;
			else
			{
				if (mode.drawmode == (int)csiDrawMode.cad)
				{
					string file = component.getBlocksPath() + block;
					if (System.IO.Path.GetExtension(block).Equals(""))  file = component.getBlocksPath() + block + "\\" + block + ".xy.dwg";
					if (!System.IO.File.Exists(file)) return null;
					shape.setBlock(file, scale, scale, 0, "");
                    shape.setTooltip(getTooltip(mode));
                    shape.setLink(csiType(), ID);
                    shape.translate(X, Y);
				}
			}
			return shape;
        }
        public override void draw(csiDrawMode mode)
        {
            csiObject layer = component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldlayer = mode.view.changeLayer(getLayerName(mode));

            component.drawReferences(mode, getLink());

			if (mode.drawmode == (int)csiDrawMode.cad)
			{
				csiRifInfo rif = getRif(layer);
				csiShape2D sh = (csiShape2D)getShape2D(mode, rif);
				if (!Object.Equals(sh, null))
                    sh.draw(mode.cadView());
			}
			else if (mode.drawmode == (int)csiDrawMode.gis)
			{
				mode.view.setTooltip(getTooltip(mode));
				mode.view.setLink(getLink());
				System.Drawing.Bitmap bm = null;
				csiStile s = component.getStile(this.Stile);
				if (s != null && !s.ImmagineMappa.Equals(""))
				{
					try
					{
						System.Drawing.Image img = System.Drawing.Image.FromFile(component.getMapImagesPath() + s.ImmagineMappa);
						bm = (System.Drawing.Bitmap)img;
                    }
					catch { }
				}
				mode.gisView().addPoint(getX((int)csiDrawMode.gis), getY((int)csiDrawMode.gis), bm);
			}
            mode.view.changeLayer(oldlayer);
        }

		#region Chartable Interface Implementation
		public override string[] getChartList()
		{
			return new string[]{
				"Livello", "Carico", "Volume", "Afflusso laterale", "Afflusso totale", "Overflow"
		};
		}
		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData dat = null;
			if (mode.mode == 1)
				dat = component.getSimulChartData(mode, this, "ResLivello");
			else if (mode.mode == 2)
				dat = component.getSimulChartData(mode, this, "ResCarico");
			else if (mode.mode == 3)
				dat = component.getSimulChartData(mode, this, "ResVolume");
			else if (mode.mode == 4)
				dat = component.getSimulChartData(mode, this, "ResAfflussoLat");
			else if (mode.mode == 5)
				dat = component.getSimulChartData(mode, this, "ResAfflussoTot");
			else if (mode.mode == 6)
				dat = component.getSimulChartData(mode, this, "ResOverflow");
			return dat;
		}
		#endregion
		#endregion

    }
}
