/*
 * Models a polygonal consumption area under the component's zone, tied to a recapito and carrying
 * a user count (Utenza) and a consumption profile. Geometry, drawing and vertex moves go through
 * csiRappresentazioneArea. The territory is read in init and used for reference frames, the import
 * origin and counting inhabitants inside the polygon. The Recapito candidates (the link names of
 * all COLLEGAMENTO objects) and the ProfiloConsumo choices are static arrays shared by all
 * instances and refreshed by init. objStringConverter shows them as exclusive drop-downs. Areas
 * come from drawing or loadExternalData. The "Aggiorna utenze" command recomputes Utenza for every
 * area, and CALL pushes utenze to the recapito object.
 */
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
	public class csiAreaConsumo : csiAnnotation, ICsiPolyline, ICsiObject
	{
		/// <summary>
		/// Unlike the other two constructors, this one never runs init, so territorio stays null
		/// until init runs.
		/// </summary>
		public csiAreaConsumo(csiComponent component) : base(component) { }

		/// <summary>
		/// Always runs init, whereas the three-argument constructor runs it only when bInit is
		/// true.
		/// </summary>
		public csiAreaConsumo(csiComponent component, int index) : base(component, index) { init(); }

		public csiAreaConsumo(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		public override void setDefault()
		{
			base.setDefault();

			copyFrom(component.getObject(csiType()));

			Nome = component.getNextName(csiType(), "A");
			Stile = "AreaConsumo";
		}

		/// <summary>
		/// Reads the territory on every call, rebuilds the shared recapiti list with the "(non
		/// assegnato)" entry first, and refreshes the profile list from list 5074.
		/// </summary>
		public override void init()
		{
			base.init();
			territorio = (csiTerritorio)component.getTerritorio();

			_ListofRecapiti = getRecapitiAreeConsumo(Nome);
			_ListofProfiloConsumi = component.fillStringList(_ListofProfiloConsumi, 5074, "Nome", true);
		}

		public override string objectName()
		{
			return "AreaConsumo";
		}

		public override string objectListName()
		{
			return "AreaConsumo";
		}

		public override int csiType()
		{
			return CMP.AREACONSUMO;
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
			return IMGRES.AREACONSUMO;
		}

		/// <summary>
		/// Dereferences territorio without a check, so init must have run first.
		/// </summary>
		public override csiRifInfo getRif() { return territorio.getChildRif(); }

		public override csiRifInfo getRif(double x, double y) { return territorio.getChildRif(x, y); }
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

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

		public override bool HasEtichette()
		{
			return true;
		}

		public override string[] getNewObjectList(int drawmode)
		{
			switch (drawmode)
			{
				case (int)csiEventLogger.enhDrawMode.DM_pnt_netw_new: return new string[] { "Crea da polilinee" };
				default: return null;
			}
		}

        
        public override string[] getHideProperties()
        {
            List<string> listHide = new List<string>(base.getHideProperties());
            listHide.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "X", "Y", "Z","Piano","rotZ" });
            return listHide.ToArray();
        }

		/// <summary>
		/// For example, name A2 with area 850.4 and Utenza 12 gives "A2 (S=850 mq Utenza=12)". A
		/// line "-&gt;" plus the recapito follows when Recapito is not empty.
		/// </summary>
		public override string getTooltip(csiDrawMode drawmode)
		{
			string msg = "";
			double d_superficie = getSuperficie();
			msg = this.Nome + " (S=" + d_superficie.ToString("0") + " mq Utenza=" + Utenza.ToString() + ")";
			if (!this.Recapito.Equals(""))
			{
				msg += "\r\n->" + Recapito;
			}
			return msg;
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast rejects a source of another class with InvalidCastException. No fields
			// beyond the base copy are transferred.
			csiAreaConsumo s = (csiAreaConsumo)csiObj;
		}

		public override double calc(Object sender, string varname, double value)
		{
			// Any name containing "Utenza" returns the inhabitants counted inside polygon 0. This
			// needs a cached territory, which init provides.
			if (varname.Contains("Utenza"))
			{
				return territorio.getNumAbitanti(loadCoords(0));
			}

            return value;
		}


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

        #region import dati esterni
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
			// The origin is read before the file is opened, so an import needs a cached territory.
			// Lines are read as: name; comma-separated x,y pairs; recapito or '?'; Utenza or '?'.
			// Blank lines, lines starting with '#' and lines with fewer than four fields are
			// skipped.
			double x0 = territorio.getX(0);
			double y0 = territorio.getY(0);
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
					if (args.Length >= 4)
					{
						csiAreaConsumo newAreaCol = (csiAreaConsumo)component.getObject(CMP.AREACONSUMO, 0);
						newAreaCol.createDataRow();
						newAreaCol.setDefault();

						newAreaCol.Nome = args[0];
						string[] tmp = args[1].Split(new char[] { ',' });
						// Fewer than four coordinate values, or an odd count, stops the whole
						// import. The method still returns true.
						if (tmp.Length < 4 || tmp.Length % 2 != 0)
						{
							break;
						}

						point3D[] newLine = new point3D[tmp.Length / 2];
						int count = 0;
						// Pairs are read as tmp[i-1]=x and tmp[i]=y, scaled by 100 and shifted by
						// the territory origin. For example, "3,4" with origin (100,50) gives
						// (200,350).
						for (int i = 1; i <= tmp.Length; i = i + 2)
						{
							newLine[count] = new point3D(Convert.ToDouble(tmp[i - 1]) * 100, Convert.ToDouble(tmp[i]) * 100);
							if (territorio != null)
							{
								newLine[count].x -= x0;
								newLine[count].y -= y0;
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
							newAreaCol.Recapito = newAreaCol.getRecapito();
						}

						if (!args[3].Equals("?"))
						{
							// Convert.ToInt32 accepts only whole numbers, so a value such as
							// "12.5" throws FormatException.
							newAreaCol.Utenza = Convert.ToInt32(args[3]);
						}
						else
						{
							// '?' does not compute Utenza here. It runs CALL, which asks the
							// recapito object to recalculate "@Utenze", before the area is
							// registered.
							newAreaCol.ExecuteAction(this, (int)CMD.CALL, 0, 0, "");
						}

						component.addNewObject(newAreaCol);
					}
					line = sr.ReadLine();
				}
			}
			sr.Close();
			return true;
		}
        #endregion
        #region metodi generali

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }
		public override bool newGraphObject(csiNewObjectRequest req)
		{
			return csiRappresentazioneArea.newGraphObject(this, req);
		}
		public override double getSuperficie()
		{
			return csiRappresentazioneArea.getSuperficie(this.loadCoords(0), 0.01);
		}
		/// <summary>
		/// The "(non assegnato)" placeholder always comes first, followed by the link name of each
		/// COLLEGAMENTO object in the order getObjects returns them.
		/// </summary>
		public string[] getRecapitiAreeConsumo(string Nome)
		{
			List<string> recapiti = new List<string>();
			recapiti.Add("(non assegnato)");
			csiObject[] collegamenti = component.getObjects(CMP.COLLEGAMENTO);
			if (!object.Equals(collegamenti, null))
			{
				foreach (csiObject collegamento in collegamenti)
				{
					recapiti.Add(collegamento.getLinkName());
				}
			}
			return recapiti.ToArray();
		}

		public string getRecapito()
		{
			double dist = -1;
			// With the list from getRecapitiAreeConsumo, this starting value is the placeholder.
			// It is kept when no coordinates exist or no candidate resolves to a type 115 element.
			string recap = _ListofRecapiti[0];
			point3D[] coords = loadCoords(0);
			if (coords == null) return recap;
			point3D b = csiRappresentazioneArea.getBaricentro(coords);
			// Each candidate that resolves to a type 115 element is measured from the polygon
			// centroid to the point at half its Lunghezza (times 100). The strictly nearest one
			// replaces recap, so ties keep the earlier candidate.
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
		#endregion

		#region Drawing

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			return csiRappresentazioneArea.getShape2D(this, mode, rif);
		}
		public override void draw(csiDrawMode mode)
		{
			csiRappresentazioneArea.draw(this, mode, false);
		}
		#endregion

		#region properties
		[SdMAttribute(uSdM.mq, uSdM.ftsq),
		   Description("Superficie"),
		   Category("C) Geometria"),
		   Position(0, 1),
		   TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Superficie
		{
			get
			{
				// Read-only: the area of polygon 0 is recomputed and stored on every read, so the
				// stored value always follows the current shape.
				return setVarD("Superficie", csiRappresentazioneArea.getSuperficie(this.loadCoords(0), 0.01));
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft),
		   Description("Perimetro"),
		   Category("C) Geometria"),
		   Position(0, 1),
		   TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Perimetro
		{
			get
			{
				return setVarD("Perimetro", csiRappresentazioneArea.getPerimetro(this.loadCoords(0)));
			}
		}

		[Description("Recapito"),
		   Category("A) Generale"),
		   Position(-1, 1, 0),
		   TypeConverter(typeof(objStringConverter))]
		public string Recapito
		{
			get
			{
				// The first shared entry is passed to getCheckString when the list exists, and an
				// empty string otherwise.
				if (_ListofRecapiti != null) return getCheckString("Recapito", _ListofRecapiti[0]);
				else return getCheckString("Recapito", "");
			}
			set
			{
				setVar("Recapito", value);
			}
		}

        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)),
           FilterColor(true),
           Description("Utenza: abitanti,addetti,allievi"),
           Category("A) Generale")]
        public int Utenza
		{
			get
			{
				// Read as an integer, although "Aggiorna utenze" stores the count through setVarD.
				return getVarI("Utenza");
			}
			set
			{
				setVar("Utenza", value);
			}
		}
		[Description("ProfiloConsumo"),
		   Category("A) Generale"),
		   TypeConverter(typeof(objStringConverter))]
		public string ProfiloConsumo
		{
			get
			{
				// Same pattern as Recapito: the first profile entry, or an empty string when the
				// list is null, is passed to getCheckString.
				if (_ListofProfiloConsumi != null) return getCheckString("ProfiloConsumo", _ListofProfiloConsumi[0]);
				else return getCheckString("ProfiloConsumo", "");
			}
			set
			{
				setVar("ProfiloConsumo", value);
			}
		}
		#endregion

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> lstCmd = base.getCommands();
			if (lstCmd == null) lstCmd = new Dictionary<string, csiActionCommand>();

			csiActionCommand cmd = new csiActionCommand(component, this);
			// The id is one past the base count, so with three base commands "Aggiorna utenze"
			// gets 4. The dictionary is keyed by title, and Dictionary.Add throws
			// ArgumentException if the base already has that title.
			cmd.cmd = lstCmd.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = 1332;
			cmd.bDataListView = true;
			cmd.title = "Aggiorna utenze";
			cmd.bCADView = true;
			cmd.bListAction = true;
            cmd.bNoObjAction = true;
            lstCmd.Add(cmd.title, cmd);
			return lstCmd;
		}
		/// <summary>
		/// Esegue azione
		/// </summary>
		public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
		{
            // CALL, when bUpdateAut is true, asks the object named by Recapito to recalculate
            // "@Utenze" with this area as sender. CALL returns true even when no object is found.
            if (action == (int)CMD.CALL)
            {
                if (csiAreaConsumo.bUpdateAut)
                {
                    //aggiorna le utenze al recapito
                    csiObject nodoVerifica = csiObjectLink.getCsiObjectByKeyName(component, this.Recapito);
                    if (nodoVerifica != null)
                    {
                        nodoVerifica.calc(this, "@Utenze", 0.0);
                    }
                }
                return true;
            }
			// "Aggiorna utenze" refreshes the territory and then recomputes Utenza for every
			// consumption area, not only this one, as the inhabitants inside each polygon. Without
			// a territory nothing changes, but the result is still true.
			if (component.getCommandKey(getCommands(), action).Equals("Aggiorna utenze"))
			{
				territorio = (csiTerritorio)component.getTerritorio();
				if (territorio != null)
				{
					csiObject[] objs = component.getObjects(CMP.AREACONSUMO);
					if (objs != null)
					{
						foreach (csiObject obj in objs)
						{
							obj.setVarD("Utenza", territorio.getNumAbitanti(obj.loadCoords(0)));
						}
					}
				}
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#region ICsiPolyline Members

		public void setFirstPointVertex(csiDrawMode mode, int index)
		{
			csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
		}

		public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
			// Vertex moves are handed to csiRappresentazioneArea along with this object and the
			// draw mode.
			csiRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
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
		/// Makes Recapito and ProfiloConsumo drop-downs limited to the shared static arrays,
		/// because the values are exclusive. Other properties get null.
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
				else if (context.PropertyDescriptor.Name.Equals("ProfiloConsumo"))
				{
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofProfiloConsumi);
				}
				return null;
			}
		}
		#endregion
		#region variabili private
		/// <summary>
		/// Set by init and refreshed by "Aggiorna utenze". getRif, calc and loadExternalData read
		/// it.
		/// </summary>
		private csiTerritorio territorio;
		#endregion
		#region variabili pubbliche
		/// <summary>
		/// Shared by every instance. Each init rebuilds it, so all areas offer the same candidates.
		/// </summary>
		public static string[] _ListofRecapiti = null;
        public static string[] _ListofProfiloConsumi = null;
        /// <summary>
        /// Shared switch. When false, CALL stops pushing utenze to the recapito object.
        /// </summary>
        public static bool bUpdateAut = true;
		#endregion
	}
}
