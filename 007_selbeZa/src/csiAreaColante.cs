using edsLibrary;
using edsLibrary.Geometry;
using edsLibrary.SistemiDiRiferimento;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace selbeZa
{
	public class csiAreaColante : csiAnnotation, ICsiPolyline, ICsiObject
	{
		/// <summary>
		/// Does not call init, so territorio and the shared lists stay as they were until
		/// checkTerritorio, checkRecapiti or init run.
		/// </summary>
		public csiAreaColante(csiComponent component) : base(component)
		{
		}

		public csiAreaColante(csiComponent component, int index) : base(component, index)
		{
		}

		/// <summary>
		/// Runs init only when bInit is true, so a caller can build the object first and load the
		/// territory and lists later.
		/// </summary>
		public csiAreaColante(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		/// <summary>
		/// Applies the base defaults, then copies values from the object that component.getObject
		/// returns for this type, then assigns the next free "A" name and the AreaColante style.
		/// Name and style are written after the copy, so they win over whatever the copy set.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();

			// copyFrom casts its argument to csiAreaColante, so the object returned here must be
			// of this class or the cast throws InvalidCastException.
			copyFrom(component.getObject(csiType()));

			Nome = component.getNextName(csiType(), "A");
			Stile = "AreaColante";
		}

		public override void init()
		{
			// Caches the territory and refreshes the shared recapiti list before any drawing or
			// tooltip needs them.
			base.init();
			checkTerritorio();
			checkRecapiti();
			// Only in the EI task with extension "inv" is the rain-station list rebuilt, with
			// "LeggePioggia" put in front of the stations found.
			if (csiTaskManager.isEI() && getExt().Equals("inv"))
			{
				string[] strings0 = component.fillStringList(_ListofStazioniPioggia, 5012, "Nome", false); // Stazioni Pioggia
				List<string> liststrings0;
				// A null result becomes an empty list, so the Insert at index 0 below still works
				// and the array ends up holding just "LeggePioggia".
				if (strings0 != null)
				{
					liststrings0 = new List<string>(strings0);
				}
				else
				{
					liststrings0 = new List<string>();
				}
				liststrings0.Insert(0,"LeggePioggia");

				_ListofStazioniPioggia = liststrings0.ToArray();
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

		public override int csiType()
		{
			return CMP.AREACOLANTE;
		}



		public override int csiParent()
		{
			return CMP.ZONE;
		}

		public override string[] csiParentRelation()
		{
			return new string[] { "$ID", "1" };
		}

		public override int getIcon(int mode)
		{
			return IMGRES.AREACOLANTE;
		}

		/// <summary>
		/// checkTerritorio runs first because an instance built without init has no cached
		/// territory yet.
		/// </summary>
		public override csiRifInfo getRif()
		{
			checkTerritorio();
			return territorio.getChildRif();
		}

		public override csiRifInfo getRif(double x, double y)
		{
			checkTerritorio();
			return territorio.getChildRif(x, y);
		}

		/// <summary>
		/// Only the new-network-point draw mode offers an entry ("Crea da polilinee"). Every other
		/// mode gets null.
		/// </summary>
		public override string[] getNewObjectList(int drawmode)
		{
			switch (drawmode)
			{
                case (int)csiEventLogger.enhDrawMode.DM_pnt_netw_new: return new string[] { "Crea da polilinee"};
				default: return null;
			}
		}

		public override bool HasEtichette()
		{
			return true;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}


        /// <summary>
        /// Plan ("pianta") and map ("mappa") views treat the object as an area ("areale"). Any
        /// other view gets an empty string.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta") || viewtype.Equals("mappa"))
            {
                return "areale";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Starts from the base list and adds the common hidden names. In the simulation
        /// environment Phi, Wp and Abitanti are also hidden. With "inv" the network fields are
        /// hidden as well, and otherwise only Tipo is added. Names that appear in more than one
        /// group are kept twice.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> listHide = new List<string>(base.getHideProperties());
            listHide.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "rotZ", "Piano", "X", "Y", "Z"});
            if (csiComponent.bAmbienteSimulazione)
            {
                listHide.AddRange(new string[] { "Phi", "Wp", "Abitanti" });
            }
            if (getExt().Equals("inv"))
            {
                listHide.AddRange(new string[] { "Stile", "X", "Y", "Z", "Wp", "Abitanti", "Recapito" });
            }
            else
            {
                listHide.AddRange(new string[] { "Tipo" });
            }
            return listHide.ToArray();
        }

        /// <summary>
        /// Returns an empty string while the simulation environment is active. Otherwise, for
        /// example, name A3 with area 1234.6, Phi 0.5 and Wp 40 gives "A3 (S=1235 mq Phi=0.5
        /// Wp=40)". A second line "-&gt;" plus the recapito follows when Recapito is not empty.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
		{
			string msg = "";
			if (!component.IsActiveAmbienteSimulazione())
			{
				double d_superficie = getSuperficie();
				msg = this.Nome + " (S=" + d_superficie.ToString("0") + " mq";
				msg += " Phi=" + Phi.ToString("0.##");
				msg += " Wp=" + Wp.ToString("0.##") + ")";
				if (!this.Recapito.Equals(""))
				{
					msg += "\r\n->" + Recapito;
				}
			}
			return msg;
		}

		/// <summary>
		/// The cast rejects a source of another class with InvalidCastException. Only Phi and Wp
		/// are copied on top of whatever the base copy handles.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiAreaColante ared = (csiAreaColante)csiObj;
			Phi = ared.Phi;
			Wp = ared.Wp;
		}

		/// <summary>
		/// For Tipo, opens a list editor over the base types filtered to category
		/// 'Zone.Territorio'. It returns the chosen type's Nome, or an empty string when nothing is
		/// picked. Any other variable gets its value back unchanged.
		/// </summary>
		public override string find(Object sender, string varname, string value)
		{
			if (varname.Equals("Tipo"))
			{
				csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Zone.Territorio'", true);
				if (tipo != null) return tipo.getVarS("Nome");
				return "";
			}
			else
			{
				return value;
			}
		}

		/// <summary>
		/// Any variable name containing "Abitanti" is computed as the inhabitants the territory
		/// counts inside polygon 0. The result is 0 when no territory is cached. Other names return
		/// value unchanged.
		/// </summary>
		public override double calc(Object sender, string varname, double value)
		{
			if (varname.Contains("Abitanti"))
			{
				double d = 0;
				if (territorio != null)
				{
					d = territorio.getNumAbitanti(loadCoords(0));
				}
				return d;
			}
			return value;
		}


        public override string[] getTemaProperties()
        {
            return new string[] { "(non assegnato)", "ID", "Superficie" };
        }

        /// <summary>
        /// GIS mode needs both the application's GIS flag for this extension and a component that
        /// can be georeferenced.
        /// </summary>
        public override bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }
        public override void updateObjByGIS()
        {
            csiGeoreferenziazione.updateObjByGIS(component, this, coords);
        }
        public override void updateObjByCAD()
        {
            csiGeoreferenziazione.updateObjByCAD(component, this, coords);
        }






        #region properties
        [Description("Recapito"),
		   Category("A) Generale"),
		   Position(-1, 1, 0),
		   TypeConverter(typeof(objStringConverter))]
		public string Recapito
		{
			get
			{
                // Every read refreshes the shared list. With no candidates the getter reports
                // "(non assegnato)" without reading the stored value. Otherwise it passes the
                // variable name and the first list entry to getCheckString.
                checkRecapiti();
                if (csiAreaColante._ListofRecapiti == null || csiAreaColante._ListofRecapiti.Length == 0) return "(non assegnato)";
                return getCheckString("Recapito", csiAreaColante._ListofRecapiti[0]);
            }
			set
			{
				setVar("Recapito", value);
			}
		}

		[SdMAttribute(uSdM.mq, uSdM.ftsq)]
		[Description("Superficie"),
		   Category("C) Geometria"),
		   Position(-1, 1),
		   TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Superficie
		{
			get
			{
				// Outside "inv" the stored area is recomputed from polygon 0 (tolerance argument
				// 0.01) on every read, so a value written through the setter is overwritten on the
				// next read. In "inv" the stored value is returned as it was set.
				if (!getExt().Equals("inv")) setVarD("Superficie", csiRappresentazioneArea.getSuperficie(this.loadCoords(0), 0.01));
				return getVarD("Superficie");
			}
			set
			{
				setVar("Superficie", value);
			}
		}

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tipo di area"),
           Category("A) Generale"),
           Position(-1, 1, 0)]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Perimetro"),
		   Category("C) Geometria"),
		   Position(0, 1),
		   TypeConverter(typeof(edsLibraryDoubleConverter)),
		   Extended(true)]
		public double Perimetro
		{
			get
			{
				// Read-only: the perimeter of polygon 0 is recomputed and stored on every read.
				return setVarD("Perimetro", csiRappresentazioneArea.getPerimetro(loadCoords(0)));
			}
		}

		
		[DisplayName(""),
		   Description("Coeff. di deflusso/% di area impermeabile"),
		   Category("P) Stima massime portate rete"),
		   FilterColor(true)]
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

		[Range("[0;100]"),
		   SdMAttribute(uSdM.mc_ha, uSdM.mc_ha),
		   DisplayName("Piccoli invasi"),
		   Description("Volume piccoli invasi"),
		   Category("P) Stima massime portate rete"),
		   Position(-1,-1,0),
		   FilterColor(true)]
		public double Wp
		{
			get
			{
				return getVarD("Wp");
			}
			set
			{
				// Wp and Tc are written through setVarRange, while Phi and Abitanti use plain
				// setVar.
				setVarRange("Wp", value);
			}
		}
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)),
		   FilterColor(true),
		   Description("Abitanti"),
		   Category("P) Stima massime portate rete")]
		public int Abitanti
		{
			get
			{
				return getVarI("Abitanti");
			}
			set
			{
				setVar("Abitanti", value);
			}
		}

		[SdMAttribute(uSdM.min, uSdM.min),
		   DisplayName("Tempo di corrivazione"),
		   Description("Tempo di corrivazione"),
		   Category("P) Stima massime portate rete")]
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
		/// Fetches the territory only while none is cached. A null result leaves territorio null,
		/// so the next call tries again.
		/// </summary>
		private void checkTerritorio()
		{
			if (territorio == null)
			{
				territorio = (csiTerritorio)component.getTerritorio();
			}
		}

		private void checkRecapiti()
		{
			// Overwrites the static list shared by all instances, so whatever the last caller
			// obtained is what every area and the property converter see.
			csiAreaColante._ListofRecapiti = component.getList(csiType(), "recapiti", this);
		}

		/// <summary>
		/// Builds a row, applies defaults (which give a generated name), and then uses Name only
		/// when no existing area already has it. If the name is a duplicate, the generated name is
		/// kept. Coordinates are saved before the object is registered with addNewObject.
		/// </summary>
		public static csiAreaColante add(csiComponent component, string Name, point3D[] coords)
		{
			csiAreaColante ared = new csiAreaColante(component);
			ared.createDataRow();
			ared.setDefault();
			if (object.Equals(component.getObject(ared.csiType(), "Nome", Name), null))
			{
				ared.Nome = Name;
			}
			ared.saveCoords(0, coords);
			component.addNewObject(ared);
			return ared;
		}

		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
		{
			return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
		}
		public override bool newGraphObject(csiNewObjectRequest req)
		{
			return csiRappresentazioneArea.newGraphObject(this, req);
		}

		public override double getSuperficie() { return csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01); }

		/// <summary>
		/// aggiorna i dati di simulazione
		/// </summary>
		/// <param name="component"></param>
		public static void getSimulData(csiComponent component)
		{
			// For each area, the values of its simulation records are summed per Var name, and
			// unrecognised names are ignored. For example, records rainfall 2, rainfall 3 and
			// runoff 1 give rainfall_tot 5, runoff_tot 1, evap_tot 0 and infil_tot 0. An area with
			// no records gets all four totals set to 0.
			csiObject[] objsAreeColanti = component.getObjects(CMP.AREACOLANTE);
			if (objsAreeColanti != null)
			{
				foreach (csiObject obj in objsAreeColanti)
				{
					double d_runoff = 0.0;
					double d_rainfall = 0.0;
					double d_evap = 0.0;
					double d_infil = 0.0;


					csiObject[] objsVar = component.getSimulRec(obj.getLinkName(), "");
					if (objsVar != null)
					{
						foreach (csiObject objVar in objsVar)
						{
							string sVar = objVar.getVarS("Var");
							double value = objVar.getVarD("Value");
							if (sVar.Equals("rainfall"))
							{
								d_rainfall += value;
							}
							else if (sVar.Equals("runoff"))
							{
								d_runoff += value;
							}
							else if (sVar.Equals("evap"))
							{
								d_evap += value;
							}
							else if (sVar.Equals("infil"))
							{
								d_infil += value;
							}
						}
					}


					obj.setVar("rainfall_tot", d_rainfall);
					obj.setVar("runoff_tot", d_runoff);
					obj.setVar("evap_tot", d_evap);
					obj.setVar("infil_tot", d_infil);
				}
			}
		}
		//***********************************************************************
		// Disegno
		//***********************************************************************
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			return csiRappresentazioneArea.getShape2D(this, mode, rif);
		}
		public override void draw(csiDrawMode mode)
		{
			csiRappresentazioneArea.draw(this, mode, false);
		}



        #region import dati esterni
        public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		public override string getFilterImportData(int mode)
		{
			return "File di testo|*.csv;*.dat;*.txt";
		}


        public override  bool loadExternalData(string filename)
		{
			// Reads a text file whose first line is skipped. Each later non-blank line that does
			// not start with '#' is split on ';'. Lines with at least five fields are read as:
			// name; comma-separated x,y pairs; recapito, or '?' for the nearest one; Phi; Wp.
			// Lines with fewer fields are passed over. The method returns true after the loop
			// ends.
			System.IO.StreamReader sr = new System.IO.StreamReader(filename);
			string line;
			//linee di commento
			line = sr.ReadLine();
			// prima linea di dati (argomenti)
			line = sr.ReadLine();
			while (!object.Equals(line, null))
			{
				if (line.Equals("") || line.Trim().Equals("") || line[0] == '#')
				{
					line = sr.ReadLine();
				}
				else
				{
                    string[] args = line.Split(new char[] { ';' });
					if (args.Length >= 5)
					{
						csiAreaColante newAreaCol = (csiAreaColante)component.getObject(CMP.AREACOLANTE, 0);
						newAreaCol.createDataRow();
						newAreaCol.setDefault();

						newAreaCol.Nome = args[0];
						string[] tmp = args[1].Split(new char[] { ',' });
						// At least two points are required, as an even count of four or more
						// values. Otherwise the whole import stops here.
						if (tmp.Length < 4 || tmp.Length % 2 != 0)
						{
							break;
						}

						point3D[] newLine = new point3D[tmp.Length / 2];
						int count = 0;
						for (int i = 1; i <= tmp.Length; i = i + 2)
						{
							newLine[count] = new point3D(Convert.ToDouble(tmp[i - 1]) * 100, Convert.ToDouble(tmp[i]) * 100);
							// The origin shift applies only when this instance already cached a
							// territory through init or checkTerritorio.
							if (territorio != null)
							{
								newLine[count].x -= territorio.getX(0);
								newLine[count].y -= territorio.getY(0);
							}
							count++;
						}

						newAreaCol.saveCoords(0, newLine);

						if (!args[2].Equals("?"))
						{
							newAreaCol.Recapito = args[2];
						}
						else
						{
							// '?' picks the recapito whose element midpoint lies closest to the
							// new polygon's centroid, using the coordinates just saved.
							newAreaCol.Recapito = newAreaCol.getRecapito();
						}

						newAreaCol.Phi = Convert.ToDouble(args[3]);
						newAreaCol.Wp = Convert.ToDouble(args[4]);
                        component.addNewObject(newAreaCol);
					}
					line = sr.ReadLine();
				}
			}
			sr.Close();
			return true;
		}
        #endregion

        /// <summary>
        /// Sets the columns of the list view (ELENCO mode) according to the extension: one column
        /// set for "inv", another for "fgn". Other commands and modes pass through unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)CMD.LIST)
            {
                if (getExt().Equals("inv"))
                {
                    if (ac.mode == (int)csiCommand.showMode.ELENCO)
                    {
						ac.columns = "Nome;Tipo;Phi;Superficie;Tc";
                    }
                }
                else if (getExt().Equals("fgn"))
                {
                    if (ac.mode == (int)csiCommand.showMode.ELENCO)
                    {
                        ac.columns = "Nome;Recapito;Superficie;Phi;Wp;Abitanti";
                    }
                }
            }
            return ac;
        }
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> lstCmd = base.getCommands();
            // A null base dictionary is replaced by an empty one, so the "inv" removal and callers
            // never see null.
            if (lstCmd == null) lstCmd = new Dictionary<string, csiActionCommand>();
            if (getExt().Equals("inv"))
            {
                lstCmd.Remove("Localizza");
            }
            return lstCmd;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
            // For CALL, when automatic update is on and the getRecapiti delegate is set, the
            // object named by Recapito is asked to recalculate "@Ac" with this area as sender.
            // CALL returns true whether or not anything was updated.
            if (action == (int)CMD.CALL)
            {
                //aggiorna portate superfici scolanti al nodo verifica
                if (csiAreaColante.bUpdateAut && getRecapiti != null)
                {
                    csiObject objNodoVerifica = csiObjectLink.getCsiObjectByKeyName(component, this.Recapito);
                    if (!object.Equals(objNodoVerifica, null))
                    {
                        objNodoVerifica.calc(this, "@Ac", 0.0);
                    }
                }
                return true;
            }

			// The command key is looked up and its result discarded. Every action other than CALL
			// goes to the base implementation.
			component.getCommandKey(getCommands(), action);
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public string getRecapito()
		{
			double dist = -1;
			// Starts from the first shared entry and returns it unchanged when the area has no
			// coordinates.
			string recap = _ListofRecapiti[0];
			point3D[] coords = loadCoords(0);
			if (coords == null) return recap;
			point3D b = csiRappresentazioneArea.getBaricentro(coords);
			// Checks every candidate. Only those resolving to a type 115 element, handled as
			// csiEMTrasporto, take part. The point at half of Lunghezza, scaled by the same factor
			// 100 used on import, is compared with the area centroid. The strictly nearest
			// candidate wins, so ties keep the earlier one. For example, distances 30 and 12
			// select the second.
			for (int i = 1; i <= _ListofRecapiti.Length; i++)
			{
                csiObject obj = component.getElementByLinkName(115, _ListofRecapiti[i - 1]);
                if (!object.Equals(obj, null) && obj.csiType() == 115)
                {
                    csiEMTrasporto em = (csiEMTrasporto)obj;
					point3D m = csiRappresentazioneMultiLinea.getPointByProg(em, em.Lunghezza * 100.0 / 2.0, false);
					double dist2 = geometry.calcDist(b, m);
					if (dist == -1 || dist2 < dist)
					{
						dist = dist2;
						recap = _ListofRecapiti[i - 1];
					}
				}
			}
			return recap;
		}



		#region ICsiPolyline Members

		public void setFirstPointVertex(csiDrawMode mode, int index)
		{
			csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
		}

		public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
            throw new NotImplementedException();
        }

        public void removeVertex(int index)
		{
            throw new NotImplementedException();
		}

		public point3D getVertex(int index)
		{
            throw new NotImplementedException();
        }

        public void insertVertex(csiDrawMode mode, int index, double x, double y)
		{
		throw new NotImplementedException();
		}

		public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
		{
            throw new NotImplementedException();
        }

        public void invertVertex()
		{
            throw new NotImplementedException();
        }

        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
            throw new NotImplementedException();
        }

		public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			throw new NotImplementedException();
		}

		public double getLunghezza(Boolean b3D)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region editor
		/// <summary>
		/// Turns Recapito and StazionePioggia into drop-down lists limited to the static arrays,
		/// because the values are exclusive. Any other property gets null.
		/// </summary>
		private class objStringConverter : System.ComponentModel.StringConverter
		{
			public override Boolean GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			public override Boolean GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Recapito"))
				{
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofRecapiti);
                }
                else if (context.PropertyDescriptor.Name.Equals("StazionePioggia"))
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofStazioniPioggia);
                }
                return null;
			}
		}
		#endregion

		#region variabili private
		/// <summary>
		/// Territory cached per instance by init or checkTerritorio, and used for reference frames,
		/// inhabitant counts and the import origin.
		/// </summary>
		private csiTerritorio territorio;
		#endregion
        #region variabili pubbliche
        public static getListS getRecapiti;
        public static string[] _ListofRecapiti = null;
        public static string[] _ListofStazioniPioggia = null;
        /// <summary>
        /// Shared switch. When false, CALL no longer asks the recapito object to recalculate.
        /// </summary>
        public static bool bUpdateAut = true;
        private const string catMaxQRete = "P) Stima massime portate rete";

        private const string catDatiSimul = "S.1) Dati Simulazione";
        private const string catRisultatiSimul = "S.2) Risultati Simulazione";
        private const string catBilancioSimul = "S.3) Bilancio Simulazione";
        #endregion
    }
}
