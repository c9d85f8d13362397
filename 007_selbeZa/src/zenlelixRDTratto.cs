/*
 * Models one reach of a drainage network as a polyline whose vertices are kept as a
 * semicolon-separated coordinate string in the object's data row, with the hydraulic properties of
 * its cross-section. loadCoords parses that string into the per-instance coords cache and
 * saveCoords writes it back, and most geometric helpers refresh or lazily fill that cache before
 * reading vertices. Moving, splitting or redrawing the polyline updates the stored string, the
 * links to the origin and destination nodes found by name or by position, and an automatically
 * computed length. A section object built from the shape yields the maximum flow, and simulation
 * results are read back for tooltips, profiles and charts.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using csiObjType = selbeZa.csiComponent.csiType;

namespace selbeZa
{
	#region "RDTratto"
	/// <summary>
	/// Tratto di rete di deflusso
	/// </summary>	
	public class csiRDTratto : csiObject, ICsiPolyline, ICsiObject, ICsiSezIdr
	{
		/// <summary>
		/// Static, so one network reference is shared by every reach; init fills it once, while
		/// getTooltip and recalc reassign it from getRete on each call.
		/// </summary>
		static csiRDRete rete;								// thread di Rete
		/// <summary>
		/// Per-instance cache of the parsed vertices. loadCoords overwrites it whenever the stored
		/// string is non-empty, so any call to loadCoords also changes what later helpers read from
		/// this field.
		/// </summary>
		point3D[] coords;									// coordinate calcolate e messe in memoria								
		
		#region "CATEGORIES"
		const string catGenerale = "A) Generale";
		const string catPosizione = "B) Posizione";
		const string catGeometria = "G) Geometria";
		const string catRisultati = "R) Risultati";
		#endregion
		
		#region "_List_"
		/// <summary>
		/// Style names for the Stile drop-down, filled by init through component.fillStringList;
		/// while still null, the Stile getter reports "(non assegnato)".
		/// </summary>
		private static string[] _ListofStili = null;
		/// <summary>
		/// Allowed values for Tipo; the first entry is the value the Tipo getter falls back to.
		/// </summary>
		private static string[] _ListofTipo = new string[] { "collettore", "pompa", "derivatore", "sfioratore", "terminale" };
		#endregion
		
		// ---------------------------------------------------------------		
		//                              oggetto
		// ---------------------------------------------------------------	
		private class objStringConverter : StringConverter
		{
			/// <summary>
			/// Drop-down converter: standard values are offered and exclusive, so the grid accepts
			/// only listed entries for Stile, Forma and Tipo. Any other property name gets null
			/// from GetStandardValues.
			/// </summary>
			public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Stile")) return new StandardValuesCollection(_ListofStili);
				else if (context.PropertyDescriptor.Name.Equals("Forma")) return new StandardValuesCollection(SWMM._ListofShapesRD);
				else if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
				else return null;
			}
		}
		/// <summary>
		/// Only the three-argument constructor with bInit true runs init; the other two leave the
		/// style list and the network reference untouched.
		/// </summary>
		public csiRDTratto(csiComponent component) : base(component) {}		
		public csiRDTratto(csiComponent component, int index) : base(component, index) {}
		public csiRDTratto(csiComponent component, int index, Boolean bInit) : base(component, index) { if (bInit) init(); }		

		/// <summary>
		/// Assegna un insieme di valori di default all'oggetto
		/// </summary>
		public override void setDefault()
		{
			// Base defaults are applied first, then the name from getNextName, a length of 100,
			// the first shape in SWMM._ListofShapesRD and the "Tratto" style.
			base.setDefault();
			
			Nome = component.getNextName(csiType(), "Nome", "");			
			Lunghezza = 100;
			Forma = SWMM._ListofShapesRD[0];
			Stile = "Tratto";
		}

		/// <summary>
		/// Inizializza l'oggetto (prepara i dati da exporre all'interfaccia utente)
		/// </summary>
		public override void init()
		{
			// Base init runs first, so the data row is ready before the style list and the
			// defaults below are read.
			base.init();

			// The style list must be filled before Stile is read on the next line, because the
			// Stile getter depends on _ListofStili.
			_ListofStili = component.fillStringList(_ListofStili, (int)csiObjType.Ext_Stile, "Nome", "Elemento", objectName(), true);			
			// Covers both an empty stored style and the placeholder the getter returns while no
			// style list exists.
			if (Stile.Equals("") || Stile.Equals("(non assegnato)")) setVar("Stile", "Tratto");
			
			// Zero is taken as "unset": roughness becomes 100 and height 0.4, so createSez and
			// recalc never start from a zero value.
			if (Scabrezza == 0) Scabrezza = 100;
			if (Altezza == 0) Altezza = 0.4;
			
			// Assigned only the first time, since the field is static and shared by all reaches.
			if (rete == null) rete = (csiRDRete)component.getMainObject();
		}

		/// <summary>
		/// Nome dell'oggetto
		/// </summary>
		public override string objectName() { return "RDTratto"; }
		public override string objectListName() { return "Tratti"; }

		// ---------------------------------------------------------------
		//                               classe
		// ---------------------------------------------------------------
		public override int csiType() { return (int)csiObjType.RD_Tratto; }		
		public override int csiParent() { return (int)csiObjType.RD_Rete; }
		public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }

		/// <summary>
		/// Icona rappresentativa
		/// </summary>
		public override int getIcon(int mode) { return (int)csiIcon.RD_Tratto; }

		/// <summary>
		/// Nome visibile dell'oggetto utilizzato nelle grid csiDataEditor e al pari di quello definito in getPropName()
		/// </summary>
		public override string getName() { return Nome; }

		/// <summary>
		/// Il nome che contraddistingue univocamente l'oggetto 
		/// </summary>
		public override string getPropKeyName() { return "Nome"; }

		// ---------------------------------------------------------------
		//                            rappresentazione
		// ---------------------------------------------------------------
		public override string getTooltip(csiDrawMode mode)
		{
			// Refreshed here because the tooltip reads rete.UdmQ below and the static field may
			// still be null if init never ran.
			rete = getRete();

			string s;
			// First line shows the name and the origin and destination node names, e.g. "Tratto.T1
			// (N1-N2)".
			s = "Tratto." + Nome + " (" + Origine + "-" + Recapito + ")";
			s += "\nLunghezza:" + Lunghezza.ToString("0.##") + " m";
			s += "\nPendenza:" + Pendenza.ToString("0.##") + " %";
			s += "\n" + Forma + ": Altezza=" + Altezza.ToString("0.##") + " m";
			// Width is added only for shapes in this semicolon list, matching the shapes for which
			// createSez passes Larghezza.
			if (ExtStrings.existsString(Forma, "Rettangolare;Trapezia;Scatolare"))
			{
				s += "\n" + Forma + ": Larghezza=" + Larghezza.ToString("0.##") + " m";
			}
			// Result values are shown only when the stored flow ResQ is positive, so reaches with
			// no simulation result show geometry alone.
			if (ResQ > 0) s += "\nQ:" + ResQ.ToString("0.###") + " " + rete.UdmQ + " V:" + ResV.ToString("0.##") + " m/s h:" + Resh.ToString("0.##") + " m";
			return s;
		}

		/// <summary>
		/// Restituisce le proprietà da nascondere
		/// </summary>		
		public override string[] getHideProperties()
		{
			// Copies the base list so the entries added below depend only on the current Forma.
			List<string> list = new List<string>(base.getHideProperties());
			// Shapes described by height alone hide Larghezza; PendSponde is hidden for every
			// shape except Trapezia.
			if (ExtStrings.existsString(Forma, "Circolare;Ovoidale;Svizzera")) list.Add("Larghezza");
			if (Forma != "Trapezia") list.Add("PendSponde");
			return list.ToArray();
		}

		/// <summary>
		/// Crea l'oggetto sezione al momento presente
		/// </summary>
		public sezIdr createSez()
		{
			// The flow-formula type comes from the main network object, the same object getRete
			// returns.
			sezIdr.TipoFormulaPL tipoFormula = (component.getMainObject() as csiRDRete).getTipoFormula();
			// Every section gets the name "X" and the same roughness; only Rettangolare, Trapezia
			// and Scatolare also use Larghezza, and only Trapezia uses PendSponde.
			switch (Forma)
			{
				case "Circolare": return new sezCirc("X", Altezza, tipoFormula, Scabrezza);
				case "Ovoidale": return new sezOvoid("X", Altezza, tipoFormula, Scabrezza);
				case "Svizzera": return new sezSwiss("X", Altezza, tipoFormula, Scabrezza);
				case "Rettangolare": return new sezRett("X", Larghezza, Altezza, 0, tipoFormula, Scabrezza);
				case "Trapezia": return new sezTrap("X", Larghezza, Altezza, PendSponde, tipoFormula, Scabrezza);
				case "Scatolare": return new sezScat("X", 0, Larghezza, Altezza, 0, 0, tipoFormula, Scabrezza, Scabrezza);
				// An unknown Forma yields null, which recalc checks before computing Qmax.
				default: return null;
			}
		}

		/// <summary>
		/// Ricalcolo al cambio di una proprietà
		/// </summary>
		public override Boolean recalc(string name)
		{
			// Refreshes the shared network reference, because Qmax below needs rete.getkQ().
			rete = getRete();
			// Only a change to the section geometry, the roughness or an activation ("@activate")
			// triggers a new Qmax; other property names fall through and still return true.
			if (ExtStrings.existsString(name, "@activate;Forma;Altezza;Larghezza;PendSponde;Scabrezza"))
			{
				var sez = createSez();
				// Pendenza is a percentage, so dividing by 100 gives the slope as a fraction: a 1
				// % slope becomes 0.01 before it reaches getQuMax, and the result is scaled by the
				// network factor getkQ.
				if (sez != null && rete != null) setVar("Qmax", sez.getQuMax(Pendenza / 100) * rete.getkQ());
			}
			return true;
		}

		/// <summary>
		/// Get ottenere la lista di nuovi oggetti da creare con click destro
		/// </summary>
		public override string getNewObjectName() { return "Crea tratto"; }

		public override string[] getNewObjectList(int drawmode)
		{
			// Extra creation entries exist only in simulation mode; otherwise null means no list.
			if ((component as csiRetiDeflusso).IsSimulation()) return new string[] { "Crea tratto pompa", "Crea tratto valvola" };
			return null;
		}

		// ---------------------------------------------------------------
		//                              coordinate
		// ---------------------------------------------------------------

		/// <summary>
		/// Ottiene le coordinate del tratto nel drawmode corrisondente
		/// </summary>
		public override point3D[] loadCoords(int drawmode)
		{
			// Draw modes 0 and 3 share the "Coordinate" string and mode 10 uses
			// "CoordinateLatLng"; any other mode leaves strCoord null and returns the cache as it
			// is.
			string[] str = null;
			string strCoord = null;
			if (drawmode == 0 || drawmode == 3)
				strCoord = getVarS("Coordinate");
			else if (drawmode == 10)
				strCoord = getVarS("CoordinateLatLng");

			// An empty or missing string does not clear the cache: the previously parsed coords
			// are returned, which may be null or may come from another draw mode.
			if (strCoord == null || strCoord.Equals("")) return coords;
			// The string is a flat list x;y;z;x;y;z…, three parts per vertex.
			str = strCoord.Split(';');
			// Fewer than six parts means less than two vertices; null is returned and the cache is
			// left as it was.
			if (str.Length < 6) return null;
			// The vertex count is the part count divided by three: "0;0;0;1000;1000;0" has 6 parts
			// and gives 2 vertices.
			coords = new point3D[str.Length / 3];
			// i points at the x part of each triple (1-based) and j counts vertices; for 6 parts
			// the loop runs with i = 1 and i = 4, filling coords[0] and coords[1].
			for (int i = 1, j = 1; i <= str.Length; i += 3, j++)
			{
				object obj;
				double x, y, z;
				obj = Convert.ToDouble(str[i - 1], component.csiCulture);
				// Each component is parsed with the component culture and rounded to 6 decimals,
				// so a read-back value may differ slightly from the saved double.
				x = Math.Round((double)obj, 6);
				obj = Convert.ToDouble(str[i], component.csiCulture);
				y = Math.Round((double)obj, 6);
				obj = Convert.ToDouble(str[i + 1], component.csiCulture);
				z = Math.Round((double)obj, 6);

				coords[j - 1] = new point3D(x, y, z);
			}
			return coords;
		}
	
		/// <summary>
		/// Salva le coordinate del tratto sul nuovo drawmode
		/// </summary>
		public override void saveCoords(int drawmode, point3D[] coords)
		{
			// Without a data row there is nowhere to store the string, so nothing is written and
			// coords is not touched.
			if (row == null) return;
			
			string strStringCoord = "";			
			for (int i = 1; i <= coords.Length; i++)
			{
				if (i > 1) strStringCoord += ";";
				// ToString() uses the current culture, while loadCoords parses with
				// component.csiCulture. Both cultures must agree on the decimal separator, and
				// it must not be ';', or the string cannot be read back.
				strStringCoord += coords[i - 1].x.ToString() + ";" + coords[i - 1].y.ToString() + ";" + coords[i - 1].z.ToString();
			}
			
			// Only modes 0 and 10 are stored; for any other draw mode, including 3 which
			// loadCoords reads, the built string is discarded.
			if (drawmode == 0)
				setVar("Coordinate", strStringCoord);
			else if (drawmode == 10)
				setVar("CoordinateLatLng", strStringCoord);
		}
		
		/// <summary>
		/// Restituisce una stringa extra rappresentativa delle coordinate
		///</summary>
		public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
		{
			// The reference of the object drawn in this view is subtracted from the query point,
			// so the hit test runs in the polyline's own coordinates.
			csiObject obj = component.getDrawObject(mode.view);
			csiRifInfo rif = getRif(obj);
			
			// Uses the cached coords with a square tolerance of 5 units; a hit yields the 1-based
			// vertex number as the label, a miss an empty string.
			int index = getIndexVertex(coords, x - rif.x, y - rif.y, 5);
			if (index > 0) return index.ToString();
			else return "";
		}

		/// <summary>
		/// Copia un tratto a partire da un oggetto studiolibrary
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			// Base copy first, then X, Y and Z; these setters shift this object's own current
			// vertices, which are replaced right after by the source vertices.
			base.copyFrom(csiObj);
			csiRDTratto copyobj = (csiRDTratto)csiObj;

			// Setting X, Y and Z translates any vertices already held by this object so that their
			// first vertex matches the source's.
			setVar("X", copyobj.X);
			setVar("Y", copyobj.Y);
			setVar("Z", copyobj.Z);

			// The source's drawmode-0 vertices become this object's vertices and are saved back
			// into its own row.
			coords = copyobj.loadCoords(0);
			if (!Equals(coords, null)) saveCoords(0, coords);
			else
			{
				// When the source has no geometry, a default two-point line from (0,0,0) to
				// (1000,1000,0) is written between the syncronize(false) and syncronize(true)
				// calls, then parsed back into coords.
				syncronize(false);
				setVar("Coordinate", "0;0;0;1000;1000;0");
				coords = loadCoords(0);
				syncronize(true);
			}
		}

		// ---------------------------------------------------------------
		//                               oggetto
		// ---------------------------------------------------------------
		
		/// <summary>
		/// Restituisce il tipo di geometria
		/// </summary>
		public override string getGeometryType(string viewtype)
		{
			return "lineare";
		}
		
		/// <summary>
		/// Verifica di validità dell'oggetto
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// The duplicate-name test runs only in insert mode, where any existing reach with the
			// same name counts; the empty-name test applies to every mode.
			if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già presente");
			if (Nome.Equals("")) return csiCheck.getFalse("Nome mancante");

			return csiCheck.getTrue();
		}

		/// <summary>
		/// Trova le etichette relative al senso per origine e recapito
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			// For Origine and Recapito a node picker replaces the default search; cancelling it
			// keeps the current value.
			if (varname.Equals("Origine") || varname.Equals("Recapito"))
			{
				// The picker lists only RD_Nodo objects.
				csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona nodo", (int)csiObjType.RD_Nodo, "", true);
				if (obj != null) return obj.getVarS("Nome");
				else return value;
			}
			else return base.find(sender, varname, value);
		}

		// ---------------------------------------------------------------
		//                        metodi ICsiObject
		// ---------------------------------------------------------------
		
		/// <summary>
		/// Imposta la posizione dell'oggetto
		/// </summary>			
		public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
		{
			// Tolerance used when matching endpoints to nodes below.
			double prec = 1;
			// The reference is built with zero offsets here, so subtracting rif.x and rif.y leaves
			// the input coordinates unchanged.
			csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);

			//Memorizza coordinate polilinea
			coords = new point3D[X.Length];
			// Only x and y come from the input arrays; the Z array is not read.
			for (int i = 1; i <= X.Length; i++) coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);
			saveCoords(mode.drawmode, coords);

			// In CAD mode the geographic copy is updated only when isGis is true; in GIS mode (10)
			// the CAD copy is always updated.
			if (mode.drawmode == 0) {
				if (isGis()) csiGeoreferenziazione.updateObjByCAD(component, this, coords);
			}
			else if (mode.drawmode == 10) {
				csiGeoreferenziazione.updateObjByGIS(component, this, coords);
			}

			// Endpoint nodes are linked only when the polyline has at least two vertices.
			if (coords != null && coords.Length > 1)
			{
				// Reloaded from drawmode 0 so node matching always works on the CAD vertices,
				// whichever mode was edited.
				coords = loadCoords(0);

				csiObject obj = null;
				// Endpoints are scaled by toScale(0.01, 1) before searching with tolerance prec; a
				// node found at the first vertex becomes the origin, one at the last vertex the
				// destination, and a miss keeps the old name.
				obj = csiRDNodo.find(component, (int)csiObjType.RD_Nodo, coords[0].toScale(0.01, 1), prec);
				if (obj != null) Origine = obj.getVarS("Nome");
				obj = csiRDNodo.find(component, (int)csiObjType.RD_Nodo, coords[X.Length - 1].toScale(0.01, 1), prec);
				if (obj != null) Recapito = obj.getVarS("Nome");
			}

			csiRDRete rete = (csiRDRete)component.getObject((int)csiObjType.RD_Rete, 1);
			// Length is recomputed from the CAD polyline only when the first network object has
			// LungCalcAutom set.
			if (rete!=null && rete.LungCalcAutom) Lunghezza = geometry.calcLenPolilinea(loadCoords(0));

			return true;
		}

		/// <summary>
		/// Imposta la nuova posizione dell'oggetto
		/// </summary>			
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
		{
			// rif is obtained here but not used in the steps below.
			csiRifInfo rif = getRif();

			if (mode.drawmode == 0 || mode.drawmode == 10)
			{
				// Ricava coordinate originali da aggiornare
				point3D[] prevcoords = loadCoords(mode.drawmode);

				//Memorizza coordinate polilinea
				coords = new point3D[X.Length];
				// Unlike the other setLocation overload, z is forced to 0 for every new vertex.
				for (int i = 1; i <= X.Length; i++) coords[i - 1] = new point3D(X[i - 1], Y[i - 1], 0);
				// The new vertices are stored before the node checks below, which compare against
				// prevcoords read earlier.
				saveCoords(mode.drawmode, coords);

				// The origin node follows the first vertex only when the vertex count is unchanged
				// and the first vertex moved; adding or removing vertices never drags a node.
				if (prevcoords != null && X.Length == prevcoords.Length && (X[0] != prevcoords[0].x || Y[0] != prevcoords[0].y))
				{
					//Muove nodo origine                    
					csiRDNodo nodo = csiRDNodo.find(component, Origine);
					if (nodo != null)
					{
						nodo.X = X[0];
						nodo.Y = Y[0];												
						nodo.redraw();
						nodo.updateLink(mode);
					}
				}

				// Same rule for the destination: it is moved only when the count is unchanged and
				// the last vertex differs in x or y.
				if (prevcoords != null && X.Length == prevcoords.Length && (X[X.Length - 1] != prevcoords[X.Length - 1].x || Y[X.Length - 1] != prevcoords[X.Length - 1].y))
				{
					//Muove nodo recapito                    
					csiRPNodo nodo = csiRPNodo.find(component, Recapito);
					if (nodo != null)
					{
						nodo.X = X[X.Length - 1];
						nodo.Y = Y[X.Length - 1];						
						nodo.redraw();
						nodo.updateLink(mode);
					}
				}

				// Length is recomputed from the edited draw mode's vertices when the network has
				// automatic length enabled.
				csiRDRete rete = (csiRDRete)component.getObject((int)csiObjType.RD_Rete, 1);
				if (rete!=null && rete.LungCalcAutom) Lunghezza = geometry.calcLenPolilinea(loadCoords(mode.drawmode));

				if (mode.drawmode == 0) {
					if (isGis()) csiGeoreferenziazione.updateObjByCAD(component, this, coords);
				}
				else if (mode.drawmode == 10) {
					csiGeoreferenziazione.updateObjByGIS(component, this, coords);
				}

				// No previous coordinates means the polyline was just created; its endpoints are
				// then matched to nodes and the object redrawn.
				if (prevcoords == null)
				{
					double prec = 1;
					// Node matching reads the CAD coordinates (mode 0) and, unlike the other
					// overload, compares them without scaling, with tolerance 1.
					coords = loadCoords(0);
					if (coords != null && coords.Length >= 2)
					{
						int n = coords.Length;
						csiRDNodo node1 = csiRDNodo.find(component, (int)csiObjType.RD_Nodo, new point3D(coords[0].x, coords[0].y), prec);
						if (node1 != null) Origine = node1.Nome;
						csiRDNodo node2 = csiRDNodo.find(component, (int)csiObjType.RD_Nodo, new point3D(coords[n - 1].x, coords[n - 1].y), prec);
						if (node2 != null) Recapito = node2.Nome;
					}
					redraw();
				}
			}

			return true;
		}

		/// <summary>
		/// Genera le polilinea che rappresentano il grafo del tratto
		/// </summary>		
		public override Boolean newGraphObject(csiNewObjectRequest req)
		{
			// The new reach is prepared as an empty object of this type with a fresh data row and
			// defaults, then handed to the view through switchCommand.
			csiActionCommand acNewObject = new csiActionCommand();
			acNewObject.cmd = 16;
			acNewObject.target = req.view;
			acNewObject.csiObj = component.getObject(csiType(), 0);
			// A data row must exist before setDefault, because setDefault writes through setVar.
			acNewObject.csiObj.createDataRow();
			acNewObject.csiObj.setDefault();
			acNewObject.ot_type = csiType();			
			acNewObject.component = component;
			// A non-null result from switchCommand is reported as failure (false); null counts as
			// success.
			if (component.switchCommand(req.view, acNewObject) != null) return false;		
			return true;
		}

		/// <summary>
		/// Imposta la linea per render e dxf
		/// </summary>
		public void setLine(point3D pt1, point3D pt2)
		{
			// Builds a fresh two-vertex polyline from copies of both points, so later edits to pt1
			// or pt2 do not reach the stored vertices.
			coords = new point3D[2];
			coords[0] = new point3D(pt1);
			coords[1] = new point3D(pt2);
			saveCoords(0, coords);
		}

		//-----------------------------------------------------
		//                ICsiPolyline
		//-----------------------------------------------------
		#region ICsiPolyline
	   
		/// <summary>
		/// Cambia il punto base dell'oggetto secondo il punto passato
		/// </summary>
 		public virtual void changePuntoBase(point3D pto)
		{
			// Each addition goes through the X, Y or Z setter, which translates every vertex and
			// saves, so the coordinate string is written three times.
			X += pto.x;
			Y += pto.y;
			Z += pto.z;
		}

		/// <summary>
		/// Sposta l'oggetto di dx e dy
		/// </summary>
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			// The translation runs between syncronize(false) and syncronize(true); both the X and
			// the Y setter shift every vertex.
			syncronize(false);
			X += dx;
			Y += dy;
			syncronize(true);
		}

        /// <summary>
        /// Sposta il vertice della polilinea
        /// </summary>
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy) {
			// The index is 1-based: index 1 moves coords[0].
			coords = loadCoords(mode.drawmode);
			if (Equals(coords, null)) return;
			// Offsets are added in the stored coordinate space of the given draw mode before
			// saving back to the same mode.
			coords[index -1].x += dx;
			coords[index - 1].y += dy;
			saveCoords(mode.drawmode, coords);
		}

		/// <summary>
		/// Rimuove il vertice passato
		/// </summary>
		public virtual void removeVertex(int index) {
			// Vertex removal works on the CAD coordinates (mode 0) only.
			coords = loadCoords(0);
			if (Equals(coords, null)) return;
			// The vertex is removed and the list passed through Polygon.trasform2Standard before
			// saving.
			coords = Polygon.removeVertex(coords, index);
			coords = Polygon.trasform2Standard(coords);
			saveCoords(0, coords);
		}
		
		/// <summary>
		/// Inserisce il vertice dopo quello indicato
		/// </summary>
		public virtual void insertVertex(csiDrawMode mode, int index, double x, double y) {
			// The point arrives in view coordinates and is made local by subtracting the object
			// reference.
			coords = loadCoords(mode.drawmode);
			if (Equals(coords, null)) return;
			// The inserted vertex is placed after the 1-based index, then the list is normalised
			// with trasform2Standard.
			csiRifInfo rif = getRif();
			coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
			coords = Polygon.trasform2Standard(coords);
			saveCoords(mode.drawmode, coords);
		}

		/// <summary>
		/// Inserisce il vertice dopo quello posizionando in modo relativo
		/// </summary>
		public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy) {
			coords = loadCoords(mode.drawmode);
			if (Equals(coords, null)) return;
			// Out-of-range indexes return without any change.
			if (index < 1 || index > coords.Length) return;

			// The new vertex lies at the given offset from vertex index; here the list is not
			// normalised before saving.
			double x = coords[index - 1].x + dx;
			double y = coords[index - 1].y + dy;
			coords = Polygon.insertVertex(coords, index, x, y);
			saveCoords(mode.drawmode, coords);
		}

		/// <summary>
		/// Inverte il senso della polilinea
		/// </summary>
		public virtual void invertVertex() {			
			// Reverses the CAD vertex order; Origine and Recapito are left unchanged.
			coords = loadCoords(0);
			// Array.Reverse works in place on the cached array, which is then saved.
			Array.Reverse(coords);
			saveCoords(0, coords);
		}

		/// <summary>
		/// Imposta il vertice di partenza nell'elenco delle coordinate
		/// </summary>
		public virtual void setFirstPointVertex(csiDrawMode mode, int index) {
			// Rotates the vertex list so that the 1-based index becomes the first vertex.
			coords = loadCoords(mode.drawmode);
			if (Equals(coords, null)) return;
			
			// Vertices from index to the end come first, then those before it: with 4 vertices and
			// index 3 the new order is 3, 4, 1, 2.
			List<point3D> list = new List<point3D>();
			for(int i = index; i <= coords.Length; i++)
			{
				list.Add(new point3D(coords[i - 1]));
			}
			for (int i = 1; i < index; i++)
			{
				list.Add(new point3D(coords[i - 1]));
			}
			saveCoords(mode.drawmode, list.ToArray());
		}

		/// <summary>
		/// Verifica se esiste un operazione fra tutti gli oggetti selezionati
		/// </summary>
		public virtual String checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			// An empty string is returned for every operation.
			return "";
		}

		/// <summary>
		/// Restituisce l'oggetto nodo origine
		/// </summary>
		public csiObject getNode1() { return component.getObject((int)csiObjType.RD_Nodo, "Nome", Origine); }

		/// <summary>
		/// Restituisce l'oggetto nodo recapito
		/// </summary>
		public csiObject getNode2() { return component.getObject((int)csiObjType.RD_Nodo, "Nome", Recapito); }

		#endregion
		
		//---------------------------------------------------------------------
		//                        Interfaccia utente
		//---------------------------------------------------------------------        
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Titles are the dictionary keys, so each must differ from every title the base
			// already added, since Dictionary.Add throws on a duplicate key.
			Dictionary<string, csiActionCommand> list = base.getCommands();
			// A null base result is replaced by an empty dictionary so the entries below can be
			// added.
			if (list == null) list = new Dictionary<string, csiActionCommand>();

			//proprietà
			csiActionCommand ac = new csiActionCommand(component, this);
			ac.cmd = 6;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Proprietà";
			ac.icon = (int)csiIcon.dsFormProp;
			ac.bCADView = true;
			ac.bDataListView = true;
			list.Add(ac.title, ac);

			//aggiorna
			ac = new csiActionCommand(component, this);
			ac.cmd = 17;
			ac.cmd_cad = 6;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Aggiorna";
			ac.icon = (int)csiIcon.dsFormToolArticolo;
			ac.bCADView = true;
			ac.bDataEditView = true;
			ac.drawmode = 1;
			list.Add(ac.title, ac);

			//localizza
			ac = new csiActionCommand(component, this);
			ac.cmd = 17;
			ac.cmd_cad = 15;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Localizza";
			ac.icon = (int)csiIcon.dsFormToolLocalizza;
			ac.bDataEditView = true;
			ac.bDataListView = true;
			list.Add(ac.title, ac);

			// Polyline editing commands are offered only when the View2D.Disable setting is false,
			// so the count-based values further down shift with this setting.
			if (!csiConfig.getValue("View2D.Disable", false))
			{
				ac = new csiActionCommand(component, this);
				ac.cmd = 17;
				ac.cmd_cad = 7;
				ac.action = -1;
				ac.bMultipleAction = false;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Modifica forma da polilinea";
				list.Add(ac.title, ac);

				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = -2;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Aumenta vertici";
				ac.bRefreshView = false;
				list.Add(ac.title, ac);

				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = -3;
				ac.bRefreshView = false;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Inverti direzione";
				ac.bRefreshView = false;
				list.Add(ac.title, ac);

				ac = new csiActionCommand(component, this);
				ac.cmd = 17;
				ac.cmd_cad = 5;
				// The action value is one more than the commands already listed; with an empty
				// base list and the 2D commands enabled, Dividi gets 7.
				ac.action = list.Count + 1;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Dividi";
				list.Add(ac.title, ac);
			}

			// Always offered, whatever the View2D setting.
			ac = new csiActionCommand(component, this);
			ac.cmd = 26;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.icon = (int)csiIcon.dsFormToolEdit;
			ac.title = "Modifica da coordinate";
			ac.scala = 100;
			ac.scala2 = 1;
			ac.text = "metri";
			ac.bMultipleAction = false;
			list.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = -4;
			ac.icon = (int)csiIcon.dsFormToolEdit;
			ac.bMultipleAction = false;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Visualizza coordinate";
			ac.bRefreshView = false;
			list.Add(ac.title, ac);

			//tratti
			ac = new csiActionCommand(component, this);
			ac.cmd = 1;
			ac.bRO = true;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.mode = 0;
			ac.title = "Tutti i tratti";
			ac.menu_group = "Tabelle";
			ac.icon = (int)csiIcon.dsFormToolEdit;
			ac.bDataListView = true;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			ac.filter = "";
			list.Add(ac.title, ac);

			//collettori
			ac = new csiActionCommand(component, this);
			ac.cmd = 1;
			ac.bRO = true;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.mode = 1;
			ac.title = "Tratti collettore";
			ac.menu_group = "Tabelle";
			ac.icon = (int)csiIcon.dsFormToolEdit;
			ac.bDataListView = true;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			ac.filter = "Tipo='collettore'";
			list.Add(ac.title, ac);

			//pompe
			ac = new csiActionCommand(component, this);
			ac.cmd = 1;
			ac.bRO = true;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.mode = 2;
			ac.title = "Tratti pompa";
			ac.menu_group = "Tabelle";
			ac.icon = (int)csiIcon.dsFormToolEdit;
			ac.bDataListView = true;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			ac.filter = "Tipo='pompa'";
			list.Add(ac.title, ac);

			//disegna profilo
			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			// The command number depends on how many entries precede it: with an empty base list
			// and 2D commands enabled it is 13.
			ac.cmd = list.Count + 1;
			ac.bRefreshView = false;
			ac.bCADView = true;
			ac.icon = (int)csiIcon.dsRETVisProfiloLibero;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Disegna profilo";
			ac.bMultipleAction = false;
			ac.bGISView = true;
			list.Add(ac.title, ac);

			# region "Simulazione"
			//grafico idraulico
			if ((component as csiRetiDeflusso).IsSimulation())
			{
				// The chart command exists only in simulation mode, which is also where the stored
				// results are produced.
				ac = new csiActionCommand(component, this);
				ac.cmd = 12;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Grafico";
				ac.icon = (int)csiIcon.dsFormStrutturale;
				ac.bDataEditView = true;
				ac.bCADView = true;
				ac.bDataListView = true;
				ac.bGISView = true;
				list.Add(ac.title, ac);
			}
			# endregion

			// ExecuteAction rebuilds this dictionary on each call to map an action back to its
			// title.
			return list;
		}

		/// <summary>
		/// Esegue un comando interfaccia utente implementato nella classe
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The incoming action number is turned back into a title through the freshly built
			// command list, so titles, not numbers, choose the branches below.
			string cmdstr = component.getCommandKey(getCommands(), action);
			// The profile object is named "_tratto" plus the reach name and is reused when it
			// still points to this reach.
			if (cmdstr.Equals("Disegna profilo"))
			{
				//profilo su polilinea
				string name = "_tratto" + Nome;
				csiProfilo profilo = (csiProfilo)component.getObject((int)csiObjType.Ext_Profilo, "Nome", name);
				// An existing profile whose first element is missing or belongs to another object
				// is deleted, so a stale profile with the same name is rebuilt instead of shown.
				if (profilo != null && (profilo.Elementi == null || profilo.Elementi[0] == null || profilo.Elementi[0].objID != ID))
				{
					component.removeObject((int)csiObjType.Ext_Profilo, profilo.ID);
					profilo = null;
				}

				// A new free profile gets a data row, defaults, the name, its type and this reach
				// as its element before it is added to the component.
				if (profilo == null)
				{
					profilo = new csiProfilo(component);
					profilo.createDataRow();
					profilo.setDefault();
					profilo.Nome = name;
					profilo.Tipo = (int)csiObjType.Ext_ProfiloLibero;
					profilo.setElements(this.getLink());
					profilo.Descrizione = "Profilo " + profilo.Nome;
					component.addNewObject(profilo);
				}

				// Opens the profile with draw mode 2, the mode in which draw calls drawProfilo.
				csiActionCommand ac = new csiActionCommand(component, this);
				ac.cmd = 5;
				ac.ot_type = profilo.csiType();
				ac.objID = profilo.ID;
				ac.drawmode = 2;
				component.switchCommand(ac);

				return true;
			}
			else if (cmdstr.Equals("Dividi"))
			{
				// A split needs an interior vertex, so polylines with fewer than three vertices
				// are refused with a message.
				if (getNumVertex() < 3) {
					csiActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
					return true;
				}

				// param3 is expected as "x;y"; when it is empty, execution leaves this branch and
				// reaches base.ExecuteAction at the end.
				if (!param3.Equals(""))
				{
					// Anything other than exactly two parts is ignored, but the action is still
					// reported as handled.
					string[] arr = param3.Split(';');
					if (arr.Length == 2)
					{
						// The coordinates are parsed with the current culture and matched against
						// the cached coords; the nearest vertex, 1-based, becomes the split point.
						int i = getNearestVertex(coords, Convert.ToDouble(arr[0]), Convert.ToDouble(arr[1]));
						if (i >= 1)
						{
							splitByVertex((sender as IEdsCADView).getCsiDrawMode(), i);
							return true;
						}
					}
					// Reached also when no vertex was found or the format was wrong; true means
					// handled, with no change.
					return true;
				}
			}
			else if (action == 99)
			{
				// Action 99 is reported as not handled and skips base.ExecuteAction.
				return false;
			}
			else if (action == -1)
			{
				// The raw string is stored as the drawmode-0 coordinates without checking its
				// format; loadCoords parses it later.
				setVar("Coordinate", param3);
				return true;
			}
			else if (action == -2)
			{
				// Inserts midpoints between every pair of vertices, then asks the view to redraw
				// this object.
				expandVertex();

				csiActionCommand.Redraw(component, sender, csiType(), ID, false);
				return true;
			}
			else if (action == -3)
			{
				invertVertex();

				csiActionCommand.Redraw(component, sender, csiType(), ID, false);
				return true;
			}
			else if (action == -4)
			{
				// The vertex table is emptied before new vertex objects are made, so repeated use
				// does not pile up old vertices.
				component.clearData(getTypeVertex());
				makeVertex();
				showVertex();
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Override dei comandi relativi all'editor di tabelle
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Only table commands (cmd 1) are changed; mode 0 gets the short column set, mode 1
			// the hydraulic results, and any other mode keeps its columns.
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)  ac.columns = "Nome;Tipo;Origine;Recapito";
				else if (ac.mode == 1)  ac.columns = "Nome;Tipo;Origine;Recapito;Pendenza;Forma;Altezza;Qmax;resQ;resV;resh";
			}

			return ac;
		}
		
		//---------------------------------------------------------------------
		//                        utilizzo
		//---------------------------------------------------------------------

		/// <summary>
		/// Aggiunta
		/// </summary>
		public static csiRDTratto add(csiComponent component, string Nome, string Origine, string Recapito, List<point3D> vertices)
		{
			// Factory: the data row must exist before setDefault and the property setters write to
			// it.
			csiRDTratto tratto = new csiRDTratto(component);
			tratto.createDataRow();
			tratto.setDefault();
			tratto.Nome = Nome;
			tratto.Origine = Origine;
			tratto.Recapito = Recapito;
			tratto.Stile = "Tratto";
			// Only drawmode-0 coordinates are stored; an empty vertex list produces an empty
			// coordinate string.
			tratto.saveCoords(0, vertices.ToArray());

			// The reach is added to the component after all fields are set.
			component.addNewObject(tratto);
			return tratto;
		}
		
		//--------------------------------------------------
		//                        risorse 
		//--------------------------------------------------

		/// <summary>
		/// Combina le famiglie di polilinea composito necessarie al disegno
		/// </summary>                 
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			// Colour falls back to by-layer unless the style was defined for this element type.
			csiColor colore = csiColor.byLayer;			
			csiShape2D shape = new csiShape2D(this);
			shape.setLink(csiType(), ID);
			shape.setTooltip(getTooltip(mode));
			
			// Style colour is used only when the style exists and its Elemento matches
			// objectName(), "RDTratto".
			csiStile stile = component.getStile(Stile);
			if (stile != null && stile.Elemento != null && stile.Elemento.Equals(objectName())) colore = stile.ColoreLineaPianta;
			shape.color = colore;

			// Vertices are read for the current draw mode; without coordinates no shape is
			// returned at all.
			coords = loadCoords(mode.drawmode);
			if (coords != null)
			{
				shape.setPolyline("", csiColor.foreground, coords, false, 0, "");
				// Pump reaches get a blue circle of radius 2000 at half the 3D length, placed by
				// getPointByProg along the plan geometry.
				if (Tipo == "pompa")
				{
					// The midpoint coordinates are multiplied by 100 before being passed to
					// addCircle, while the radius is passed as is.
					double r = 2000;
					point3D pt = getPointByProg(getLunghezza() / 2, false);
					if (pt != null) shape.addCircle(pt.x * 100, pt.y * 100, r, PenStyle.solid, "", csiColor.blue);
				}
			}
			else return null;
			return shape;
		}
		
		/// <summary>
		/// Disegna i simboli geometrici
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			// The object drawn in this view supplies the reference for both plan and profile
			// drawing.
			csiObject obj = component.getDrawObject(mode.view);
			// The reach's layer is created and made current; the previous layer is restored at the
			// end.
			mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
			string prevlayer = mode.view.changeLayer(getLayerName(mode));

			//riferimenti
			component.drawReferences(mode, getLink());

			// Plan view (mode 0) draws the 2D shape, profile view (mode 2) the longitudinal
			// profile; other modes draw only the references.
			if (mode.drawmode == 0)
			{
				csiRifInfo rif = getRif(obj);
				csiShape2D shape = getShape2D(mode, rif);
				if(shape!=null) shape.draw(mode.cadView());
			}
			else if (mode.drawmode == 2)
			{
				// The profile reference is the child reference of this reach inside the drawn
				// profile object.
				drawProfilo(mode, obj.getChildRif(this));
			}

			// Restores the layer that was current before this draw call.
			mode.view.changeLayer(prevlayer);
		}

		/// <summary>
		/// Disegna il profilo dell'oggetto
		/// </summary>
		public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
		{
			// Draws bottom, crown and water-level lines along the profile from the axis line
			// computed first.
			IEdsCADView view = mode.cadView();
			csiObject profilo = (csiObject)view.getObjectDraw();
			csiProfilo.ViewOption options = (csiProfilo.ViewOption)mode.viewObjectOptions;
			csiStile stile = component.getStile(Stile);
			// The start elevation comes from the origin node, while the slope comes from Qini,
			// Qend and Lunghezza, so the line may not end at the destination node's elevation.
			double qini = getElevation(Origine);
			double qend = getElevation(Recapito);
			// Negative slope as a fraction: with Qini 10, Qend 9 and Lunghezza 100, getPendenza is
			// 1 and ipsol is -0.01.
			double ipsol = -getPendenza() / 100;

			double altezza = getVarD("Altezza");
			double tirante = getVarD("Tirante");

			//fondo
			List<point3D> pts = new List<point3D>();
			double prog, x, y;
			double lungth = Lunghezza;

			// Vertices come from the CAD coordinates; progressives come from
			// csiRappresentazioneMultiLinea.getProg.
			coords = loadCoords(0);
			// With a reference angle other than 180 the profile runs from the origin; with 180 it
			// is drawn mirrored from the end.
			if (rif.alfa != 180)
			{
				for (int i = 1; i <= coords.Length; i++)
				{
					// Each vertex lies at its progressive along the reach; e.g. with origin
					// elevation 10 and ipsol -0.01, a vertex at progressive 50 sits at elevation
					// 9.5.
					prog = csiRappresentazioneMultiLinea.getProg(this, i, false);
					y = qini + prog * ipsol;
					pts.Add(new point3D(rif.x + prog * rif.sc, rif.y + y * rif.sc2));
				}
			}
			else
			{
				// Mirrored case: vertices run from last to first with the progressive measured
				// from the far end.
				for (int i = coords.Length; i >= 1; i--)
				{
					// prog is the distance from the end of the reach; its elevation is obtained by
					// subtracting prog times ipsol from qini.
					prog = lungth - csiRappresentazioneMultiLinea.getProg(this, i, false);
					y = qini - prog * ipsol;
					pts.Add(new point3D(rif.x + prog * rif.sc, rif.y + y * rif.sc2));
				}
			}
			// These points form the axis of the conduit; the lines below offset it vertically.
			point3D[] ptm = pts.ToArray();

			//fondo
			options.bAsseProgetto = true;
			// The previous colour is saved and restored after the optional lines.
			csiColor cprev = view.getColor();
			// Each line is drawn only when its option in the profile view is set; mode.tags names
			// the line for the tooltip and link.
			if (options.bFondoProgetto)
			{
				csiColor c = csiColor.red;
				mode.tags = "fondo";
				view.setTooltip(getTooltip(mode));
				(view as IEdsDrawView).setLink(csiType(), ID);
				view.polyline3DStart(csiColor.foreground, "VUOTO", ptm.Length);
				foreach (point3D pt in ptm)
				{
					// The bottom lies half the section height below the axis, scaled by the
					// vertical factor sc2.
					var yn = pt.y - altezza / 2 * rif.sc2;
					view.polyline3DAdd(pt.x, yn, pt.z);
				}
				view.polyline3DEnd(false);
			}

			//cielo
			if (options.bCieloProgetto)
			{
				csiColor c = csiColor.red;
				mode.tags = "cielo";
				view.setTooltip(getTooltip(mode));
				(view as IEdsDrawView).setLink(csiType(), ID);
				view.polyline3DStart(csiColor.foreground, "VUOTO", ptm.Length);
				foreach (point3D pt in ptm)
				{
					// The crown lies half the section height above the axis.
					var yn = pt.y + altezza / 2 * rif.sc2;
					view.polyline3DAdd(pt.x, yn, pt.z);
				}
				view.polyline3DEnd(false);
			}

			//tirante
			if (options.bh)
			{
				csiColor c = csiColor.red;				
				mode.tags = "tirante";
				view.setTooltip(getTooltip(mode));
				(view as IEdsDrawView).setLink(csiType(), ID);
				view.polyline3DStart(csiColor.foreground, "VUOTO", ptm.Length);
				foreach (point3D pt in ptm)
				{
					// The water line is drawn at Tirante above the axis, using the "Tirante" value
					// read at the start.
					var yn = pt.y + tirante * rif.sc2;
					view.polyline3DAdd(pt.x, yn, pt.z);
				}
				view.polyline3DEnd(false);
			}

			// Colour and pen style are reset so later drawing is not affected by this profile.
			view.setColor(cprev);
			view.setPenStyle(PenStyle.solid);
		}

		/// <summary>
		/// Restituisce i parametri di un grafico modulare evolvente di tipo 2d
		/// </summary>
		public override string[] getChartList()
		{
			// The order matches getChartData: chart mode 1 is flow, 2 depth, 3 velocity, 4 volume.
			return new string[] { "Portata", "Tirante", "Velocità", "Volume" };
		}

		/// <summary>
		/// Restituisce un oggetto dati per il grafico modulare evolutivo 2d
		/// </summary>
		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData cd = null;			
			// Chart modes 1 to 4 map to the stored results ResQ, Resh, ResV and ResVol; any other
			// mode returns null.
			if (mode.mode == 1) cd = component.getSimulChartData(mode, this, "ResQ");
			else if (mode.mode == 2) cd = component.getSimulChartData(mode, this, "Resh");
			else if (mode.mode == 3) cd = component.getSimulChartData(mode, this, "ResV");
			else if (mode.mode == 4) cd = component.getSimulChartData(mode, this, "ResVol");
			return cd;
		}

		
		//-----------------------------------------------------------------------------
		//                                metodi               	
		//-----------------------------------------------------------------------------

		/// <summary>
		/// Restitusice il pointer alla rete
		/// </summary>		
		private csiRDRete getRete()
		{
			// Casts the component's main object; the result is whatever getMainObject returns for
			// this component.
			return (csiRDRete)component.getMainObject();
		}

		/// <summary>
		/// Restituisce la portata del tratto
		/// </summary>
		public virtual double getQe()
		{
			// The reach's inflow is read from its origin node's Qe; a missing or unknown origin
			// gives 0.
			csiObject obj = component.getObject((int)csiObjType.RD_Nodo, "Nome", Origine);
			if (obj != null) return (obj as csiRDNodo).Qe;
			else return 0;
		}

		/// <summary>
		/// Restituisce il nodo origine
		/// </summary>
		public csiRDNodo getOrigine()
		{
			// The as-cast returns null when no node is found or the object is not a csiRDNodo.
			csiObject obj = component.getObject((int)csiObjType.RD_Nodo, "Nome", Origine);
			return obj as csiRDNodo;
		}

		/// <summary>
		/// Restituisce il nodo recapito
		/// </summary>
		public csiRDNodo getRecapito()
		{
			csiObject obj = component.getObject((int)csiObjType.RD_Nodo, "Nome", Recapito);
			return obj as csiRDNodo;
		}

		/// <summary>
		/// Restituisce la quota del nodo dal nome
		/// </summary>
		public double getElevation(string nodename)
		{
			// Only nodes of type RD_Nodo report an elevation; any other node type or a missing
			// node gives 0.
			csiRDNodo node = csiRDNodo.find(component, nodename);
			if (node != null)
			{
				if (node.csiType() == (int)csiObjType.RD_Nodo) return node.Elevazione;
			}
			return 0;
		}

		/// <summary>
		/// Restituisce vero se l'oggetto ha la geometria georeferenziata
		/// </summary>
		public virtual bool isGis()
		{
			// Geometry counts as georeferenced only when the application GIS flag for this
			// extension is set and the component can be georeferenced.
			var _isGis = csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
			return _isGis;
		}

		/// <summary>
		/// Restituisce la lunghezza del tratto
		/// </summary>
		public virtual double getLunghezza() { return getLunghezza(true); }
		/// <summary>
		/// Sums segment lengths over the cached vertices, loading drawmode 0 only when the cache is
		/// empty; 2D uses x and y, 3D adds z.
		/// </summary>
		public virtual double getLunghezza(bool b3D)
		{
			double lun = 0;
			// A cache filled from another draw mode is used as it is, so the length follows
			// whatever coordinates were loaded last.
			if (Equals(coords, null)) coords = loadCoords(0);
			if (Equals(coords, null)) return lun;

			for (int i = 1; i < coords.Length; i++)
			{
				// Example: from (0,0,0) to (3,4,12) the 2D length is 5 and the 3D length is 13.
				if (b3D) lun += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
				else lun += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
			}
			return lun;
		}
		
		/// <summary>
		/// Calcola la geometria della polilinea
		/// </summary>
		public double[] calcGeometry(point3D[] points)
		{			
			// Null points give null; otherwise the x and y values go to
			// geometry.calcGeometriaPolilinea in vertex order and z is dropped.
			if (Equals(points, null)) return null;			
			double[] pXi = new double[points.Length];
			double[] pYi = new double[points.Length];
			for (int i = 1; i <= points.Length; i++)
			{
				pXi[i - 1] = points[i - 1].x;
				pYi[i - 1] = points[i - 1].y;
			}
			return geometry.calcGeometriaPolilinea(pXi, pYi);			
		}

		//------------------------------------------------
		//         Gestione dei vertici
		//------------------------------------------------

		/// <summary>
		/// Restituisce l'indice del veretice nella coordinata passata, restituisce zero se non appartiene all'oggetto
		/// </summary>
		public int getIndexVertex(point3D[] coords, double x, double y, double eps)
		{
			// Returns the first vertex, 1-based, whose x and y both differ by at most eps, so the
			// tolerance window is square; 0 means no vertex matched.
			if (Equals(coords, null) || coords.Length == 0) return 0;

			for (int i = 1; i <= coords.Length; i++)
			{
				double difX = Math.Abs(coords[i - 1].x - x);
				double difY = Math.Abs(coords[i - 1].y - y);
				// Earlier vertices win when several lie inside the window.
				if (difX <= eps && difY <= eps) return i;
			}
			return 0;
		}

		/// <summary>
		/// Restituisce il vertice più vicino
		/// </summary>
		public int getNearestVertex(point3D[] coords, double x, double y)
		{
			// Returns the 1-based index of the closest vertex, or 0 for a null or empty array.
			if (Equals(coords, null) || coords.Length == 0) return 0;
			point3D mypt = new point3D(x, y, 0);
			int ind = 1;
			double lenmin = geometry.getDist(mypt, coords[0], true);
			for (int i = 2; i <= coords.Length; i++)
			{
				double len = geometry.getDist(mypt, coords[i - 1], true);
				// Strict comparison keeps the earliest vertex when two lie at the same distance.
				if (len < lenmin)
				{
					lenmin = len;
					ind = i;
				}
			}
			return ind;
		}

		/// <summary>
		/// Restituisce il vertice più vicino
		/// </summary>
		public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			// Local points are used as is; otherwise the drawn object's reference is subtracted to
			// bring the point into polyline coordinates.
			if (bLocal)
				return getNearestVertex(coords, x, y);
			else
			{
				csiObject iostestata = component.getDrawObject(mode.view);
				csiRifInfo rif = getRif(iostestata);	
				return getNearestVertex(coords, x - rif.x, y - rif.y);
			}
		}

		/// <summary>
		/// Ottiene la progressiva alla quale si proietta il punto x, y sul tratto
		/// </summary>
		public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
		{
			// Estimates the progressive of a point from its nearest vertex: the vertex progressive
			// plus the point distance projected on the adjacent segment's direction.
			double prog = 0;
			// loadCoords here also refreshes the coords field used by the formulas below.
			int ind = getNearestVertex(mode, loadCoords(mode.drawmode), x, y, bLocal);
			// No coordinates or no vertex found gives progressive 0.
			if (ind == 0) return prog;

			//distanza tra punti
			double len = geometry.getDist(x, y, coords[ind - 1].x, coords[ind - 1].y);
			//angolo per xy
			double beta = 0;
			// The first vertex uses the direction toward the second, the last vertex the direction
			// toward the previous one.
			if (ind == 1)
			{
				beta = geometry.calcAngle(coords[ind - 1].x, coords[ind - 1].y, coords[ind].x, coords[ind].y);
				prog = getProg(ind, false) + len * Math.Cos(beta);
			}
			else if (ind == getNumVertex())
			{
				beta = geometry.calcAngle(coords[ind - 1].x, coords[ind - 1].y, coords[ind - 2].x, coords[ind - 2].y);
				prog = getProg(ind, false) + len * Math.Cos(beta);
			}
			else
			{
				// For an interior vertex, the neighbour nearer to the point picks which adjacent
				// segment's direction is used.
				double len1 = geometry.getDist(x, y, coords[ind - 2].x, coords[ind - 2].y);
				double len2 = geometry.getDist(x, y, coords[ind].x, coords[ind].y);
				// A tie between the two distances uses the previous vertex.
				if (len2 < len1) beta = geometry.calcAngle(coords[ind - 1].x, coords[ind - 1].y, coords[ind].x, coords[ind].y);
				else beta = geometry.calcAngle(coords[ind - 1].x, coords[ind - 1].y, coords[ind - 2].x, coords[ind - 2].y);
				prog = getProg(ind, false) + len * Math.Cos(beta);
			}
			return prog;
		}		

		/// <summary>
		/// Divide la polilinea a partire dall'indice passato
		/// </summary>
		public void splitByVertex(csiDrawMode mode, int i)
		{
			//clona
			csiElement newpol = (csiElement)clone();
			if (!Equals(newpol, null))
			{
				// The clone gets defaults and then every value of this reach, including X, Y and
				// Z, before its own vertex list is set.
				newpol.setDefault();
				newpol.copyFrom(this);
				// This call also refreshes this object's coords, which the old part uses below.
				newpol.coords = loadCoords(mode.drawmode);

				//nuova
				List<point3D> listpoint = new List<point3D>();
				// The new reach takes vertices i to the end; with 5 vertices and i = 3 it gets 3,
				// 4 and 5.
				for (int k = i; k <= newpol.coords.Length; k++) listpoint.Add(new point3D(newpol.coords[k - 1]));
				newpol.saveCoords(mode.drawmode, listpoint.ToArray());
				component.addNewObject(newpol);

				//chiude vecchia
				listpoint.Clear();
				// This reach keeps vertices 1 to i, so vertex i is shared by both parts: 1, 2 and
				// 3 in the example.
				for (int k = 1; k <= i; k++) listpoint.Add(new point3D(coords[k - 1]));
				saveCoords(mode.drawmode, listpoint.ToArray());
			}
		}

		/// <summary>
		/// Verifica se il punto è il vertice di partenza del tratto CAD
		/// </summary>
		public bool isStartVertex(double x, double y)
		{
			// Tolerance of 0.01 on each axis, matching CAD coordinates (mode 0).
			double eps = 0.01;	//1mm
			coords = loadCoords(0);
			if (Equals(coords, null) || coords.Length == 0) return false;

			// The point counts as the start only when both x and y are within eps of the first
			// vertex.
			double difX = Math.Abs(coords[0].x - x);
			double difY = Math.Abs(coords[0].y - y);
			if (difX > eps || difY > eps) return false;

			return true;
		}

		/// <summary>
		/// Verifica se il punto è il vertice di arrivo del tratto CAD
		/// </summary>
		public bool isEndVertex(double x, double y)
		{
			double eps = 0.01;	//1mm
			coords = loadCoords(0);
			if (Equals(coords, null) || coords.Length == 0) return false;

			// Same square-window test as isStartVertex, against the last vertex.
			double difX = Math.Abs(coords[coords.Length - 1].x - x);
			double difY = Math.Abs(coords[coords.Length - 1].y - y);
			if (difX > eps || difY > eps) return false;

			return true;
		}

		/// <summary>
		/// Restituisce la rotazione del vettore passato sul tratto nel punto indicato 
		/// </summary>
		/// <param name="i">Vertice relativo</param>
		/// <param name="pos">Posizione Start,1,2 oppure End</param>
		public double getRotZVertex(int i, int pos)
		{
			// rot1 is the incoming segment direction and rot2 the outgoing one, both in degrees
			// from Atan2, for the 1-based vertex i.
			double rot1 = 0;
			double rot2 = 0;
			if (Equals(coords, null)) coords = loadCoords(0);
			// rot1 stays 0 for the first vertex and also for the last vertex, because the
			// condition needs a vertex after i.
			if ((i > 1) && (coords.Length >= i+1)) rot1 = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
			// rot2 exists for every vertex except the last.
			if (i < coords.Length) rot2 = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI;
			// pos 0 prefers rot1 and falls back to rot2: for (0,0),(10,0),(10,10) and i = 2, rot1
			// is 0 so 90 is returned; pos 3 gives rot2 - rot1.
			if (pos == 0)
			{
				if (rot1 != 0) return rot1;
				else if (rot2 != 0) return rot2;
				else return 0;
			}
			else if (pos == 1) return rot1;
			else if (pos == 2) return rot2;
			else if (pos == 3) return rot2 - rot1;
			return 0;
		}

		/// <summary>
		/// Restituisce le coordinate del primo vertice
		/// </summary>
		public point3D getFirstVertex()
		{
			// Returns the cached point itself, not a copy, so changing it changes the cached
			// vertex.
			if (Equals(coords, null)) coords = loadCoords(0);
			if (Equals(coords, null)) return null;
			return coords[0];
		}

		/// <summary>
		/// Restituisce le coordinate dell'ultimo vertice
		/// </summary>
		public point3D getLastVertex()
		{
			if (Equals(coords, null)) coords = loadCoords(0);
			if (Equals(coords, null)) return null;
			// The last cached vertex, loading drawmode 0 when the cache is empty.
			return coords[coords.Length - 1];
		}

		/// <summary>
		/// Restituisce le coordinate del vertice i-esimo
		/// </summary>
		public point3D getVertex(int i)
		{
			if (Equals(coords, null)) coords = loadCoords(0);
			if (Equals(coords, null)) return null;
			// The index is 1-based.
			return coords[i - 1];
		}

		/// <summary>
		/// Restituisce il numero dei vertici
		/// </summary>
		public int getNumVertex()
		{
			// Zero when no coordinates can be loaded.
			if (Equals(coords, null)) coords = loadCoords(0);
			if (Equals(coords, null)) return 0;
			return coords.Length;
		}

		/// <summary>
		/// Evento disparato dopo l'esplosione dei vertici
		/// </summary>
		public virtual void onExpandVertex(int numVertexBefore)
		{

		}

		/// <summary>
		/// Raddoppia il numero dei vertici
		/// </summary>
		public void expandVertex()
		{
			// Puts a midpoint between each pair of consecutive vertices, so n vertices become 2n -
			// 1: 3 vertices become 5.
			List<point3D> list = new List<point3D>();
			coords = loadCoords(0);
			int n = coords.Length;
			// Each vertex except the last is followed by the midpoint toward the next vertex; the
			// last vertex is added alone.
			for (int i = 1; i <= coords.Length; i++)
			{
				if (i < coords.Length)
				{
					point3D pt1 = coords[i - 1];
					point3D pt2 = coords[i];
					point3D pt3 = new point3D((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2, (pt1.z + pt2.z) / 2);
					list.Add(pt1);
					list.Add(pt3);
				}
				else
					list.Add(coords[i - 1]);
			}
			// The original point objects are reused in the new list, and only drawmode 0 is
			// updated.
			saveCoords(0, list.ToArray());
			// The hook receives the vertex count before expansion.
			onExpandVertex(n);
		}

		/// <summary>
		/// Ottiene la progressiva relativa al vertice indicato
		/// </summary>
		public double getProg(int v, Boolean b3D)
		{
			// Cumulative length from the first vertex to the 1-based vertex v.
			double prog = 0; 
			if (Equals(coords, null)) coords = loadCoords(0);
			// Example: for (0,0),(3,4),(3,10), v = 1 gives 0, v = 2 gives 5 and v = 3 gives 11; a
			// v beyond the vertex count gives the total length.
			for (int i = 1; i <= coords.Length; i++)
			{
				if (i > 1) prog += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
				if (i == v) break;
			}
			return prog;
		}

		/// <summary>
		/// Ottiene l'indice del vertice della polilinea alla qual corrisponde la progressiva passata
		/// </summary>
		public int getVertexByProg(double prog, Boolean b3D)
		{
			// Reads the cached coords without loading them, so the cache must already be filled.
			double prog0 = 0;
			for (int i = 1; i <= coords.Length; i++)
			{
				if (i > 1) prog0 += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
				// Returns the 1-based vertex whose cumulative length is within geometry.PREC of
				// prog, or 0 when none is.
				if (Math.Abs(prog - prog0) < geometry.PREC) return i;
			}
			return 0;
		}

		/// <summary>
		/// Ottiene la coordinate dell'oggetto relative all'ascissa passata
		/// </summary>
		public point3D getPointByProg(double prog, Boolean b3D)
		{			
			// Reads the cached coords without loading them; the point is interpolated in x and y
			// only.
			double prog0 = 0;			
			for (int i = 1; i <= coords.Length; i++)
			{				
				if (i > 1) prog0 += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
				// Stops at the first vertex whose cumulative length passes prog, then moves along
				// the segment from the previous vertex.
				if ((prog0-prog) > 0)
				{
					// a is the remaining distance on that segment: for (0,0),(10,0),(10,10) and
					// prog 15, vertex 3 is reached at 20, so a = 15 - 10 = 5 and the point is
					// (10,5).
					var a = prog - getProg(i - 1, b3D);
					point3D pt = new point3D(0,0);
					// The segment direction from Atan2 gives the step in x and y.
					double beta = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);
					pt.x = coords[i - 2].x + a * Math.Cos(beta);
					pt.y = coords[i - 2].y + a * Math.Sin(beta);
					return pt;					
				}				
			}
			// A progressive at or beyond the total length returns the first vertex with z 0.
			return new point3D(coords[0].x, coords[0].y, 0);			
		}

		/// <summary>
		/// Ottiene l'elenco dei tratti in arrivo al punto indicato
		/// </summary>
		public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
		{
			// Lists elements touching pt: "I." plus the name when it starts there, "E." plus the
			// name when it ends there.
			List<String> list = new List<string>();

			if (!Equals(elements, null))
			{
				for (int i = 1; i <= elements.Length; i++)
				{
					csiElement el = (csiElement)elements[i - 1];
					// The element named excludeName is skipped, typically the reach itself.
					if (el.Nome.Equals(excludeName)) continue;

					// Each element's cache is refreshed from its drawmode-0 coordinates before
					// testing.
					el.coords = el.loadCoords(0);
					// The start is tested first, so an element whose two ends both touch pt is
					// listed only with "I.".
					if (el.coords[0].Equal2D(pt, prec))
						list.Add("I." + el.getName());
					else if (el.coords[el.coords.Length - 1].Equal2D(pt, prec))
						list.Add("E." + el.getName());
				}
			}
			return list.ToArray();
		}

		//---------------------------------------------------------------------
		//                        vertici
		//---------------------------------------------------------------------

		/// <summary>
		/// Tipo vertice
		/// </summary>
		public virtual int getTypeVertex()
		{
			// Vertex objects of this type are cleared, created and listed by the -4 action.
			return (int)csiObjType.RD_Vertex;
		}

		/// <summary>
		/// Crea i nuovi vertici da coordinate
		/// </summary>
		public virtual void makeVertex() {
			// Creates one vertex object per CAD vertex, linked back to this reach by getLink and
			// its 1-based position.
			csiRifInfo rif = getRif();
			coords = loadCoords(0);
			for (int i = 1; i <= coords.Length; i++) {
				csiVertice ver = new csiVertice(component);
				ver.createDataRow();
				ver.setDefault();
				// Each vertex gets the default tipologia for its type.
				ver.Tipologia = component.getDefaultTipologia(ver.csiType()).Nome;
				ver.Link = this.getLink();
				ver.LinkPos = i.ToString();
				ver.Nome = Nome + "." + i.ToString();
				// The reference is added to the local coordinates and the sum divided by 100: a
				// vertex at local x 250 with rif.x 0 gets X = 2.5.
				ver.X = (rif.x + coords[i - 1].x) / 100;
				ver.Y = (rif.y + coords[i - 1].y) / 100;
				component.addNewObject(ver);				
			}
		}

		/// <summary>
		/// Mostra i vertici
		/// </summary>
		public virtual void showVertex()
		{			
			// Opens the table of vertex objects with a title built from the object name and the
			// reach name.
			csiActionCommand acGeo = new csiActionCommand(component, this);
			acGeo.cmd = 1;
			acGeo.ot_type = getTypeVertex();
			acGeo.title = "Vertici di " + this.objectGoodName() + "."+Nome;
			component.switchCommand(acGeo);
		}

		/// <summary>
		/// Disegna i vertici
		/// </summary>
		public virtual void drawVertex(csiDrawMode mode, Boolean bOnlyInternal)
		{
			// Counts every object of the vertex type in the component, not only those linked to
			// this reach.
			int n = component.getDataCount(getTypeVertex());
			if (n <= 1) return;

			int start = 1; int end = n;
			// With bOnlyInternal the first and last vertices are skipped; fewer than two vertices
			// draw nothing.
			if (bOnlyInternal)
			{
				start = 2; end = n - 1;
			}
			for (int i = start; i <= end; i++) ((csiVertice)component.getObject(getTypeVertex(), i)).draw(mode);
		}

		/// <summary>
		/// Restituisce il punto di riferimento esterno
		/// </summary>
		public override point3D getBasePoint()
		{
			// The base point is the first vertex, through the X, Y and Z getters.
			return new point3D(X, Y, Z);
		}

		/// <summary>
		/// Evento disparato quando cambia il punto base
		/// </summary>
		public virtual void OnChangeBasePoint()
		{
			// Marks the object for redrawing after its vertices were translated.
			UpdateDraw = true;
		}

		/// <summary>
		/// Restituisce il rettangolo esterno
		/// </summary>
		public double[] getBounds()
		{
			// Bounds are [minX, minY, maxX, maxY], starting from ±1e10 so any vertex replaces
			// them.
			double[] b = new double[] { 10000000000, 10000000000, -10000000000, -10000000000 };

			// Based on CAD coordinates only.
			coords = loadCoords(0);
			foreach (point3D pt in coords)
			{
				if (pt.x < b[0]) b[0] = pt.x;
				if (pt.x > b[2]) b[2] = pt.x;
				if (pt.y < b[1]) b[1] = pt.y;
				if (pt.y > b[3]) b[3] = pt.y;
			}						
			return b;
		}

		/// <summary>
		/// Cambiamento del rettangolo esterno durante una modifica dei vertici
		/// </summary>
		public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
		{
			// Sets the same redraw flag as the parameterless overload; the points are not used.
			UpdateDraw = true;
		}


        //---------------------------------------------------------------------
        //          ICsiSezIdr
        //---------------------------------------------------------------------
        /// <summary>
        /// Restituisce la sezione per la scabrezza
        /// </summary>        
        public double[] getScabParams() {
            // Scabrezza sits at index 1 between fixed values.
            double[] scab = new double[4] { 70, Scabrezza, 100, 150 };
            return scab;
        }

        /// <summary>
        /// Restituisce la sezione per il calcolo idraulico
        /// </summary>        
        public double[] getSezParams() {
            // Both dimensions are divided by 1000 before they are returned.
            return new double[2] { Altezza / 1000, Larghezza / 1000 };
        }

        /// <summary>
        /// Restituisce il valore della sezione di piena sezione tubi
        /// </summary>
        public double[] getDefParams() {
            // Aggregates the catchments draining into this reach's origin node: total area,
            // area-weighted phi, and plain means of Wp and Tr.
            double area = 0;
            double phi = 0;
            double wp = 0;
            double tr = 0;
            // When no catchment drains here the result stays {0, 1, 0, 0}.
            double[] _def = new double[] { 0, 1, 0, 0 };
            // Catchments are matched when their Recapito equals this reach's Origine.
            csiObject[] objs = component.getObjects((int)csiObjType.RD_Bacino, "Recapito", Origine);
            if (objs != null && objs.Length > 0) {
                for (int i = 1; i <= objs.Length; i++) {
                    csiRDBacino bacino = objs[i - 1] as csiRDBacino;
                    // phi collects area times phi so it can be divided by the total area below.
                    area += bacino.Area;
                    phi += (bacino.Area * bacino.Phi);
                    wp += bacino.Wp;
                    tr += bacino.Tr;
                }
                // Averages are taken only when the total area is positive; with zero area phi, Wp
                // and Tr stay as sums.
                if (area > 0) {
                    phi = phi / area;
                    wp = wp / objs.Length;
                    tr = tr / objs.Length;
                }
            }
            
            _def[0] = area;
            _def[1] = phi;
            _def[2] = wp;
            _def[3] = tr;

            return _def;
        }

        /// <summary>
        /// Restituisce la pendenza del tratto
        /// </summary>
        public double getPendenza() {
            // Slope in percent from the start and end levels: Qini 10, Qend 9 and Lunghezza 100
            // give 1; a zero length makes the double division return an infinite or NaN value
            // instead of throwing.
            return (this.Qini - this.Qend) / this.Lunghezza * 100;
        }

        /// <summary>
        /// Restituisce la quota del terreno
        /// </summary>        
        public double getQt(double prog) {
            csiRDNodo nodo = (csiRDNodo)getNode1();
            // Ground level at progressive prog from the origin node's elevation and the percent
            // slope; 0 when there is no origin node.
            if (nodo != null) return nodo.Elevazione - prog * this.Pendenza / 100;
            else return 0;
        }

        /// <summary>
        /// Restituisce la quota del profilo idraulico
        /// </summary>        
        public double getQp(double prog) {
            // Level at progressive prog from Qini and the percent slope.
            return this.Qini + prog * this.Pendenza / 100;
        }

        /// <summary>
        /// Restituisce l'altezza media della sezione
        /// </summary>        
        public double getHProgetto() {
            return Altezza;
        }

        /// <summary>
        /// Restituisce il tirante idrico in una determinata sezione
        /// </summary>        
        public double getTiranteIdrico(double prog) {
            // The stored depth Resh is returned for any progressive; prog is not used.
            return Resh;
        }

        /// <summary>
        /// Restituisce la forma della sezione trasversale
        /// </summary>        
        public string getSezIdrForma() {
            return Forma;
        }

        /// <summary>
        /// Restituisce i parametri della sezione trasversale
        /// </summary>        
        public double[] getSezIdrParameters() {
            return new double[]{Altezza, Larghezza, PendSponde};
        }

        /// <summary>
        /// Imposta la sezione
        /// </summary>        
        public void setSezIdr(string forma, double[] parameters) {
            Forma = forma;
            // Parameters are optional and positional: height, then width, then side slope; missing
            // ones keep their values and null or empty changes only Forma.
            if (parameters != null && parameters.Length > 0) {
                Altezza = parameters[0];
                if (parameters.Length > 1) Larghezza = parameters[1];
                if (parameters.Length > 2) PendSponde = parameters[2];
            }
        }
        
		//-----------------------------------------------------------------------------
		//                                Proprietà teorica dell'oggetto
		//-----------------------------------------------------------------------------        
		#region "propietà"
		#region "GENERALE"
		/// <summary>
		/// Nome
		/// </summary>
		[Description("Nome")]
		[Category(catGenerale)]
		[Position(1, 1, 1)]
		[Json(true)]
		public string Nome
		{
            get { return getVarS("Nome"); }
			// The name is written only when checkPrimaryKey accepts it; otherwise showPrimaryKey
			// is called and the old name stays.
			set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
		}
		
		/// <summary>
		/// Stile
		/// </summary>
		[Description("Stile")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Stile
		{
			// Until init fills the style list, the getter reports "(non assegnato)"; afterwards
			// getCheckString receives the stored style and falls back to the first list entry.
			get { if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); else return "(non assegnato)"; }
			// Every change redraws the reach so the style's colour is applied.
			set { setVar("Stile", value); redraw(); }
		}
		
		/// <summary>
		/// Nodo origine senso acqua
		/// </summary>
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Origine")]
		[Category(catGenerale)]
		public string Origine
		{
            // Stored as a node name; getOrigine, getQe and getElevation look nodes up by this
            // string.
            get { return getVarS("Origine"); }
            set { setVar("Origine", value); }
		}
		
		/// <summary>
		/// Nodo recapito senso acqua
		/// </summary>
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Recapito")]
		[Category(catGenerale)]
		public string Recapito
		{
			get { return getVarS("Recapito"); }
			set { setVar("Recapito", value); }
		}

		/// <summary>
		/// Lunghezza 
		/// </summary>
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza")]
		[Description("Length of the conduit")]
		[Category(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Lunghezza
		{
			// Can be overwritten by setLocation when the network computes lengths automatically.
			get { return getVarD("Lunghezza"); }
			set { setVar("Lunghezza", value); }
		}
		#endregion

		#region "RELATIVO"
		/// <summary>
		/// Coordinata X relativa
		/// </summary>
		[SdM(uSdM.cm, uSdM.inch)]
		[Decimal(2)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Description("Coordinata relativa X del punto base")]
		[Category(catPosizione)]
		[Position(0, -1, 0)]
		[Extended(true)]
		public double X
		{
			// X is the first vertex's x; 0 when no vertices exist.
			get { if (Equals(coords, null)) coords = loadCoords(0); if (Equals(coords, null)) return 0; if (coords.Length == 0) return 0;  return coords[0].x; }
			// The setter translates the whole polyline: every vertex moves by the difference
			// between the new value and the first vertex's x.
			set { if (Equals(coords, null)) coords = loadCoords(0); if (Equals(coords, null)) return; if (coords.Length == 0) return;
					 // Example: first vertex x 10 and new X 15 give d = 5, so every vertex's x
					 // grows by 5 and drawmode 0 is saved.
					 double d = value - coords[0].x;
					foreach (point3D pt in coords) pt.x += d;
					saveCoords(0, coords);
					OnChangeBasePoint();
			}
		}

		/// <summary>
		/// Coordinata Y relativa
		/// </summary>		
		[SdM(uSdM.cm, uSdM.inch)]
		[Decimal(2)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Description("Coordinata relativa Y del punto base")]
		[Category(catPosizione)]
		[Position(0, -1, 0)]
		[Extended(true)]
		public double Y
		{
			// Same rule as X for the y axis.
			get { if (Equals(coords, null)) coords = loadCoords(0); if (Equals(coords, null)) return 0; if (coords.Length == 0) return 0; ; return coords[0].y; }
			set { if (Equals(coords, null)) coords = loadCoords(0); if (Equals(coords, null)) return; if (coords.Length == 0) return;
					double d = value - coords[0].y;
					foreach (point3D pt in coords) pt.y += d;
					saveCoords(0, coords);
					OnChangeBasePoint();
			}
		}

		/// <summary>
		/// Coordinata Z relativa
		/// </summary>		
		[Description("Coordinata relativa Z del punto base")]
		[Category(catPosizione)]
		[Position(0, -1, 0)]
		[Extended(true)]		
		public double Z
		{
			// Same rule as X for z; every vertex's z is shifted.
			get { if (Equals(coords, null)) coords = loadCoords(0); if (Equals(coords, null)) return 0; if (coords.Length == 0) return 0; ; return coords[0].z; }
			set { if (Equals(coords, null)) coords = loadCoords(0); if (Equals(coords, null)) return; if (coords.Length == 0) return;
					double d = value - coords[0].z;
					foreach (point3D pt in coords) pt.z += d;
					saveCoords(0, coords);
					OnChangeBasePoint();
			}
		}

		/// <summary>
		/// Punto Base
		/// </summary>
		[SdM(uSdM.cm, uSdM.inch)]
		[Description("Coordinate assolute del punto base")]
		[Category(catPosizione)]
		[Position(0, -1, 0)]
		[Extended(true), Browsable(false)]
		public string PuntoBase
		{
			get
			{
				// Absolute base point: a second reference is taken at the object's position and
				// added to the relative X, Y and Z, each printed with two decimals.
				csiRifInfo rif = getRif();
				// The position passed in is the object reference plus the relative coordinates.
				csiRifInfo rifAssoluti = getRif(rif.x + X, rif.y + Y);
				double x = rifAssoluti.x + X;
				double y = rifAssoluti.y + Y;
				double z = rifAssoluti.z + Z;
				string cCoordinate = "(" + x.ToString("0.00") + "," + y.ToString("0.00") + ","+ z.ToString("0.00") + ")";
				return cCoordinate;
			}
		}
		#endregion

		#region "GEOMETRIA"
		/// <summary>
		/// Coordinate
		/// </summary>		
		[SdM(uSdM.cm, uSdM.inch)]
		[Description("Coordinate")]
		[Category("C) Geometria")]
		[Position(0, 1, 0)]
		[Extended(true)]
		[Json(true)]
		public point3D[] Coordinate
		{
			// Read-only view that also refreshes the coords cache from drawmode 0.
			get { return loadCoords(0); }
		}
		#endregion

		#region "Proprietà Idrauliche"
		/// <summary>
		/// Tipo
		/// </summary>
		[Description("Tipo")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Tipo
		{
			// Falls back to "collettore", the first entry of _ListofTipo.
			get { return getCheckString("Tipo", _ListofTipo[0]); }
			set { setVar("Tipo", value); }
		}

		/// <summary>
		/// Forma
		/// </summary>
		[Editor(typeof(edsSezIdrEditor), typeof(UITypeEditor))]
		[Description("Forma della sezione trasversale")]
		[Category(catGenerale)]
		[Refresh(true, false, false)]
		public string Forma
		{
			// Checked against SWMM._ListofShapesRD, the same list used for the drop-down and for
			// the default in setDefault.
			get { return getCheckString("Forma", SWMM._ListofShapesRD); }
			set { setVar("Forma", value); }
		}

		/// <summary>
		/// Scabrezza
		/// </summary>
		[Description("coefficiente di scabrezza di Manning")]
		[Category(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(3)]
		public double Scabrezza
		{
			get { return getVarD("Scabrezza"); }
			set { setVar("Scabrezza", value); }
		}
		#endregion

		#region "POSIZIONE"

		[DisplayName("Quota iniziale")]
		[Description("Quota iniziale nell'origine")]
		[Category(catPosizione)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qini
		{
			get { return getVarD("Qini"); }
			set { setVar("Qini", value); }
		}		

		[DisplayName("Quota finale")]
		[Description("Quota finale nel recapito")]
		[Category(catPosizione)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qend
		{
			get { return getVarD("Qend"); }
			set { setVar("Qend", value); }
		}
		
		[DisplayName("Pendenza %")]
		[Description("Pendenza in %")]
		[Category(catPosizione)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pendenza
		{
			// Recomputed from Qini, Qend and Lunghezza on every read and passed through setVarD,
			// so the stored value follows the current levels.
			get { return setVarD("Pendenza", getPendenza()); }
		}

		#endregion

		#region "GEOMETRIA"
		/// <summary>
		/// Altezza 
		/// </summary>
		[Description("Altezza")]
		[Category(catGeometria)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Altezza
		{
			get { return getVarD("Altezza"); }
			set { setVar("Altezza", value); }
		}

		/// <summary>
		/// Larghezza 
		/// </summary>
		[Description("Larghezza")]
		[Category(catGeometria)]
		public double Larghezza
		{
			get { return getVarD("Larghezza"); }
			set { setVar("Larghezza", value); }
		}

		/// <summary>
		/// Inclinazione delle pareti
		/// </summary>
		[DisplayName("Pendenza sponde")]
		[Description("Pendenza sponde h/v")]
		[Category(catGeometria)]
		public double PendSponde
		{
			get { return getVarD("PendSponde"); }
			set { setVar("PendSponde", value); }
		}
		#endregion

		#region "RISULTATI"

		/// <summary>
		/// Massima portata smaltibile
		/// </summary>
		[DisplayName("Portata massima")]
		[Description("Portata massima")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Qmax
		{
			// Read-only here; recalc writes it through setVar after any section or roughness
			// change.
			get { return getVarD("Qmax"); }
		}

		/// <summary>
		/// Portata di calcolo
		/// </summary>
		[DisplayName("Portata")]
		[Description("Portata")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ResQ
		{
			// Read-only result; a positive value makes the tooltip show flow, velocity and depth.
			get { return getVarD("ResQ"); }
		}

		/// <summary>
		/// Velocità nel tratto
		/// </summary>
		[DisplayName("Velocità")]
		[Description("Velocità")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ResV
		{
			get { return getVarD("ResV"); }
		}

		/// <summary>
		/// Tirante idrico di calcolo
		/// </summary>
		[DisplayName("Tirante idrico")]
		[Description("Tirante idrico")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Resh
		{
			get { return getVarD("Resh"); }
		}

		/// <summary>
		/// Volume invasato nel punto più sfavorevole
		/// </summary>
		[DisplayName("Volume")]
		[Description("Volume")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ResVol
		{
			get { return getVarD("ResVol"); }
		}
		#endregion
		#endregion
	}
	#endregion
}
