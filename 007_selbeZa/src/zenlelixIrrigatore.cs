/*
 * Defines a point element drawn as a half-transparent filled arc, with Gittata as its radius and
 * TipoAngolo setting its sweep, and checked by comparing its flow Q and ground pressure Pt with
 * the minimums Qmin and Pmin. A new instance comes from component.getObject, then createDataRow
 * and setDefault, and is then registered with addNewObject, as add shows. The interactive creation
 * paths in newGraphObject pass an action command to component.switchCommand and finish in
 * onAfterGraphCreate. Objects can also be placed along a segment, either interactively with a
 * typed step or through MakeByLine. Properties read and write through the object's named variable
 * store rather than through fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace selbeZa
{
	public class csiIrrigatore : csiBuildingElement
	{
		/// <summary>
		/// Set only by init, from the component's csiTERRITORIO object at index 1, so it stays null
		/// after the one-argument constructor or when bInit is false.
		/// </summary>
		private csiTerritorio territorio = null;

		/// <summary>
		/// Choices that objStringConverter offers for Tipo; the first entry is also the fallback
		/// the Tipo getter passes to getCheckString.
		/// </summary>
		public static string[] _ListofTipo = {"statico", "dinamico"};

		/// <summary>
		/// Choices for TipoAngolo; getAngolo turns the numeric entries into degrees and maps any
		/// other value, the last entry included, to 360.
		/// </summary>
		public static string[] _ListofTipoAngolo = {"90", "180", "270", "360", "dinamico"};

		/// <summary>
		/// Supplies the property grid's drop-down lists and picks the list by the name of the
		/// property being edited; because the values are exclusive, the editor accepts only listed
		/// entries.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The match is on the exact property name, and any other property gets null
				// instead of a list.
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new StandardValuesCollection(csiIrrigatore._ListofTipo);
				else if (context.PropertyDescriptor.Name.Equals("TipoAngolo"))
					return new StandardValuesCollection(csiIrrigatore._ListofTipoAngolo);
				else
					return null;
			}
		}

		/// <summary>
		/// Does not call init, so territorio stays null and updateLink is not run.
		/// </summary>
		public csiIrrigatore(csiComponent component)
			: base(component)
		{
		}

		public csiIrrigatore(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public csiIrrigatore(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
				init();
		}

		/// <summary>
		/// Base defaults are applied first and then overridden: the component's next free name for
		/// this type, radius 20, Qmin 3, Pmin 12 and a full 360 sweep.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();

			Nome = component.getNextName(csiType(), "");
			Gittata = 20;
			Qmin = 3;
			Pmin = 12;
			TipoAngolo = "360";
		}

		public override void init()
		{
			base.init();
			territorio = (csiTerritorio)component.getObject((int)csiObjectTypeList.csiTERRITORIO, 1);
			updateLink();
		}

		public override string objectName()
		{
			return "Irrigatore";
		}

		public override string objectListName()
		{
			return "Irrigatori";
		}

		public override int csiType()
		{
			return (int)csiObjectTypeList.csiIRRIGATORE;
		}

		public override int getIcon(int mode)
		{
			return 1334;
		}

		/// <summary>
		/// Example: name A1, enabled, Pt 12.5 and Q 3 give "Irrigatore A1", a line break, then
		/// "P=12.5 mH2O Q=3 l/min"; the "0.##" format drops trailing zeros. Reading Pt also writes
		/// it back to the store.
		/// </summary>
		public override string getTooltip(csiDrawMode mode)
		{
			string tt = objectName() + " " + Nome;
			if (Disabilitato) tt += "(disabilitato)";
			tt += "\r\nP=" + Pt.ToString("0.##") + " mH2O Q=" + Q.ToString("0.##") + " l/min";
			return tt;
		}


		/// <summary>
		/// Adds Coordinate and Piano to whatever the base class already hides.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> l = new List<string>(base.getHideProperties());
			l.AddRange(new string[] { "Coordinate", "Piano" });
			return l.ToArray();
		}

		public override bool hasDisableMode()
		{
			return true;
		}

		public override string getNewObjectName()
		{
			return "Crea irrigatore statico";
		}

		/// <summary>
		/// Only nDisegnaMODE offers these entries. newGraphObject and onAfterGraphCreate compare
		/// the last two texts verbatim with req.query, and any other text, including the first,
		/// goes to the single-object branch.
		/// </summary>
		public override string[] getNewObjectList(int drawmode)
		{
			if (drawmode == (int)csiDrawModeList.nDisegnaMODE)
			{
				return new string[] {"Crea irrigatore dinamico",
									 "Crea irrigatori da nuova linea",
									 "Crea irrigatori da geometria esistente"};
			}
			return null;
		}

		/// <summary>
		/// Beyond what the base copies, only Gittata and TipoAngolo are taken from the source.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiIrrigatore T = (csiIrrigatore)csiObj;
			if (T != null)
			{
				setVar("Gittata", T.Gittata);
				setVar("TipoAngolo", T.TipoAngolo);
			}
		}

		/// <summary>
		/// createDataRow comes before setDefault, the same order newGraphObject uses. Only X and Y
		/// are set from pt, and the gittata argument replaces the default radius of 20.
		/// </summary>
		public static csiIrrigatore add(csiComponent component, point3D pt, double gittata)
		{
			csiIrrigatore T = (csiIrrigatore)component.getObject((int)csiObjectTypeList.csiIRRIGATORE, 0);
			T.createDataRow();
			T.setDefault();
			T.setVar("X", pt.x);
			T.setVar("Y", pt.y);
			T.Gittata = gittata;
			component.addNewObject(T);
			return T;
		}

		/// <summary>
		/// Picks a creation path from req.query. A non-null result from component.switchCommand
		/// makes the method return false; a null result runs onAfterGraphCreate on req.ac's object
		/// and returns true.
		/// </summary>
		public override bool newGraphObject(csiObject.csiNewObjectRequest req)
		{
			if (req != null && req.query.Equals("Crea irrigatori da nuova linea")) //Crea irrigatori da nuova linea
			{
				req.ac = new csiActionCommand();
				req.ac.cmd = (int)csiCommandList.csiCOMMAND_NEW_LINEA;
				req.ac.target = req.view;
				req.ac.ot_type = csiType();
				req.ac.component = component;
				req.ac.ot_type = csiType();
				req.ac.req = req;
				// In the line path this object carries the drawn segment: onAfterGraphCreate reads
				// X, Y, X2 and Y2 from it, which the six-coordinate setLocation writes.
				req.ac.csiObj = component.getObject(csiType(), 0);
				req.ac.csiObj.createDataRow();
				req.ac.csiObj.setDefault();
				if (req.ac != null && req.ac.csiObj != null)
					req.ac.csiObj.onBeforeGraphCreate(req);

				if (component.switchCommand(req.view, req.ac) != null)
					return false;
				else
				{
					if (req.ac != null && req.ac.csiObj != null)
						req.ac.csiObj.onAfterGraphCreate(req);

					return true;
				}
			}
			else if (req != null && req.query.Equals("Crea irrigatori da geometria esistente")) //Crea a partire da entità selezionate
			{
				// This path creates no object; the command carries only the type and the request.
				csiActionCommand ac1 = new csiActionCommand();
				ac1.cmd = (int)csiCommandList.CSI_COMMAND_CREA_DA_ENTITA;
				ac1.target = req.view;
				ac1.ot_type = csiType();
				ac1.component = component;
				ac1.ot_type = csiType();
				ac1.req = req;
				if (ac1 != null && ac1.csiObj != null)
					ac1.csiObj.onBeforeGraphCreate(req);
				if (component.switchCommand(req.view, ac1) != null)
					return false;
				else
				{
					if (req.ac != null && req.ac.csiObj != null)
						req.ac.csiObj.onAfterGraphCreate(req);

					return true;
				}
			}
			else
			{
				req.ac = new csiActionCommand();
				req.ac.cmd = (int)csiCommandList.csiCOMMAND_NEW_OGGETTO;
				req.ac.target = req.view;
				req.ac.csiObj = component.getObject(csiType(), 0);
				req.ac.csiObj.createDataRow();
				req.ac.csiObj.setDefault();
				req.ac.ot_type = csiType();
				req.ac.req = req;
				req.ac.component = component;
				if (req.ac != null && req.ac.csiObj != null)
				{
					// When a parent is given, the new object is linked to it through its Link
					// variable before the create hook runs.
					if (req.objParent != null)
						req.ac.csiObj.setVar("Link", req.objParent.getLink());
					req.ac.csiObj.onBeforeGraphCreate(req);
				}
				if (component.switchCommand(req.view, req.ac) != null)
					return false;
				else
				{
					if (req.ac != null && req.ac.csiObj != null)
						req.ac.csiObj.onAfterGraphCreate(req);

					return true;
				}
			}
		}

		/// <summary>
		/// Stores both ends of a drawn segment, X1/Y1 as the main point and X2/Y2 as the second;
		/// the Z values are ignored.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
		{
			setX(mode.drawmode, X1);
			setY(mode.drawmode, Y1);
			setX2(mode.drawmode, X2);
			setY2(mode.drawmode, Y2);
			return true;
		}

		/// <summary>
		/// Removes this object from the component by its ID instead of placing it; the arrays, req
		/// and index are not used.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
		{
			// Cancella l'oggetto
			component.removeObject(csiType(), ID);
			return true;
		}

		public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
		{
			// Asks for a step, default 4. Objects are placed every step along the segment,
			// starting one step from the first point, while the distance stays within the segment
			// length. Example: length 10 and step 4 give positions 4 and 8, so two objects. An
			// empty answer places none.
			if (req != null && req.query.Equals("Crea irrigatori da nuova linea")) //Crea irrigatori da nuova linea
			{
				string passo = csiActionCommand.getInputNumber(component, this, "Passo", "", "4", 250);
				if (!passo.Equals(""))
				{
					// Crea tutti gli elementi che riesce
					csiDrawMode mode = ((IEdsCADView)req.view).getCsiDrawMode();
					double X1 = getX(mode.drawmode);
					double Y1 = getY(mode.drawmode);
					double X2 = getX2(mode.drawmode);
					double Y2 = getY2(mode.drawmode);
					double dist = geometry.calcDist(X1, Y1, X2, Y2);
					double alfa = geometry.calcAngle(X1, Y1, X2, Y2);
					double delta = System.Convert.ToDouble(passo);
					double s = delta;
					int N = 0;
					while (s <= dist)
					{
						double x = X1 + s * Math.Cos(alfa);
						double y = Y1 + s * Math.Sin(alfa);
						add(component, new point3D(x, y), Gittata);
						N++;
						s += delta;
					}
					// The view is refreshed only when at least one object was added.
					if (N > 0) req.view.RefreshView();
				}
			}
		}

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			// On the base shape, getAngolo degrees are converted to radians for the arc, so
			// TipoAngolo 90 gives pi/2. The label is the link name followed by the radius in
			// metres.
			csiShape2D sh = base.getShape2D(mode, rif);
			if (sh != null)
			{
				sh.fillmode = "SOLIDO";
				sh.fillcolor = csiColor.acqua;
				sh.fillTrasparency = 50;

				sh.addArc(0, 0, Gittata, 0, getAngolo() * Math.PI / 180, PenStyle.solid, getLinkName() + "(" + Gittata.ToString() + "m)", csiColor.acqua);
			}

			return sh;
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Sets the displayed columns only for the attributes command in list view; every other
			// command is returned unchanged.
			if (ac.cmd == (int)csiCommandList.csiCOMMAND_ATTRIBUTI_OGGETTO)
			{
				if (ac.mode == (int)csiPropLayoutMode.propListView)
				{
					ac.columns = "Nome;Tipologia;Lunghezza;Disabilitato;Stile";
				}
			}
			return ac;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// If the base returns no dictionary, an empty one is used. The added entry is keyed by
			// its title, and Dictionary.Add throws if that key already exists.
			Dictionary<string, csiActionCommand> actions = base.getCommands();
			if (actions == null) actions = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac;
			csiTipologia T = getTipologia();
			if (T != null)
			{
				ac = new csiActionCommand(component, this);
				ac.cmd = (int)csiCommandList.csiCOMMAND_OPEN_OGGETTO;
				ac.ot_type = T.csiType();
				ac.objID = T.ID;
				ac.title = "Parametri apparecchiatura";
				ac.icon = (int)cBitmap.hourglass;
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.bCADView = true;
				actions.Add(ac.title, ac);
			}
			return actions;
		}

		private double getAngolo()
		{
			switch (TipoAngolo)
			{
				case "90":
					return 90;
				case "180":
					return 180;
				case "270":
					return 270;
				case "360":
					return 360;
				default:
					return 360;
			}
		}


		/// <summary>
		/// Returns true only when the parent is a subclass of the type found by the name
		/// selbeZa.csiEMTrasporto and its getTipoElementiInterni contains this type. IsSubclassOf
		/// excludes the type itself, so an exact csiEMTrasporto instance gives false. A null parent
		/// also gives false.
		/// </summary>
		public bool checkParentEMTrasporto(csiObject objParent)
		{
			if (object.Equals(objParent, null))
				return false;
			if (objParent.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
			{
				csiEMTrasporto P = (csiEMTrasporto)objParent;
				if (P.getTipoElementiInterni().Contains(csiType()))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Rebuilds Link from empty by checking every csiCONDOTTA and csiPOINT object and comparing
		/// this object's first point with each element's first and last coordinate through Equal2D,
		/// with tipo 1. A match on the first coordinate appends the link with ".I"; otherwise a
		/// match on the last appends ".E". Entries are joined by ";", so getLink values L1 and L2
		/// give "L1.I;L2.E".
		/// </summary>
		public void findElements()
		{
			Link = "";
			int tipo = 1;
			point3D pt = getPoint(0);
			int[] tipi = { (int)csiObjectTypeList.csiCONDOTTA,
						   (int)csiObjectTypeList.csiPOINT };
			for (int i = 1; i <= tipi.Length; i++)
			{
				csiObject[] OBJ = component.getObjects(tipi[i - 1]);
				if (!object.Equals(OBJ, null))
				{
					for (int k = 1; k <= OBJ.Length; k++)
					{
						csiElement E = (csiElement)OBJ[k - 1];
						// Reloads the element's coordinates before comparing, which overwrites its
						// coords field.
						E.coords = E.loadCoords(0);
						if (E.coords[0].Equal2D(pt, tipo))
						{
							if (Link.Equals(""))
								Link += E.getLink() + ".I";
							else
								Link += ";" + E.getLink() + ".I";
						}
						else if (E.coords[E.coords.Length - 1].Equal2D(pt, tipo))
						{
							if (Link.Equals(""))
								Link += E.getLink() + ".E";
							else
								Link += ";" + E.getLink() + ".E";
						}
					}
				}
			}
		}


		public static string getLabelPosizione(csiIrrigatore E)
		{
			String Pos = "isolato";
			if (E.Link.Contains(";"))
			{
				String[] links = E.Link.Split(';');
				Pos = "confluenza di: ";
				for (int i = 1; i <= links.Length; i++)
				{
					csiObject OBJ = csiObjectLink.getCsiObject(E.component, links[i - 1]);
					if (!object.Equals(OBJ, null))
					{
						Pos += OBJ.objectName() + " " + OBJ.getVarS("Nome");
						if (i < links.Length) Pos += ",";
					}
				}
			}
			else if (!E.Link.Equals("") && !E.LinkPos.Equals(""))
			{
				csiObject OBJ = csiObjectLink.getCsiObject(E.component, E.Link);
				if (!object.Equals(OBJ, null))
				{
					Pos = OBJ.objectName() + " " + OBJ.getVarS("Nome") + " su vertice " + E.LinkPos;
				}
			}
			else if (!E.Link.Equals(""))
			{
				csiObject OBJ = csiObjectLink.getCsiObject(E.component, E.Link);
				if (!object.Equals(OBJ, null))
				{
					Pos = OBJ.objectName() + " " + OBJ.getVarS("Nome");
					String Pos1 = csiObjectLink.getPos(E.component, E.Link);
					if (Pos1.Equals("I")) Pos = "Estremo iniziale di " + Pos;
					else if (Pos1.Equals("E")) Pos = "Estremo finale di " + Pos;
				}
			}

			return Pos;
		}

		public override csiVerifica getVerifica(int mode)
		{
			string status = "";
			csiVerifica verifica = new csiVerifica("Verifica soddisfatta", true);
			// A disabled object always passes. Otherwise both sides are rounded to two decimals
			// before comparing, so Q 2.996 against Qmin 3 becomes 3.00 and passes. If both checks
			// fail, the status is "Q<Qmin P<Pmin".
			if (!Disabilitato)
			{
				if (Math.Round(Q, 2) < Math.Round(Qmin, 2))
					status += "Q<Qmin";
				if (Math.Round(Pt, 2) < Math.Round(Pmin, 2))
					status += " P<Pmin";
				if (!status.Equals(""))
				{
					verifica.status = status;
					verifica.bResult = false;
				}
			}
			return verifica;
		}


		// static definitions
		public static csiObject[] MakeByLine(csiComponent component, double gittata,
								   double passo, point3D pt1, point3D pt2)
		{
			// Returns null for a zero step or when the segment is no longer than the step.
			// Otherwise the count is d/passo rounded, and the first object sits on pt1. Example: d
			// 10 and passo 3 give 3.33, so 3 objects at 0, 3 and 6 along the inclination, which is
			// treated as degrees.
			if (passo == 0) return null;
			double d = geometry.calcDist(pt1, pt2);
			if (d > passo)
			{
				List<csiObject> items = new List<csiObject>();
				retta r = new retta(pt1, pt2, true);
				int n = (int)Math.Round(d / passo);
				point3D pt = new point3D(pt1.x, pt1.y);
				for (int i = 1; i <= n; i++)
				{
					items.Add(add(component, pt, gittata));
					pt.x += passo * Math.Cos(r.incl * Math.PI / 180);
					pt.y += passo * Math.Sin(r.incl * Math.PI / 180);
				}
				return items.ToArray();
			}
			else
				return null;
		}

		/// <summary>
		/// Called by the Tipo setter after the value is stored. Both listed types set the same
		/// Stile, and any other value leaves Stile unchanged.
		/// </summary>
		public void onChangeTipo()
		{
			if (Tipo.Equals(_ListofTipo[0]))
			{
				Stile = "Irrigatore";
			}
			else if (Tipo.Equals(_ListofTipo[1]))
			{
				Stile = "Irrigatore";
			}
		}

		public void onChangeTipoAngolo()
		{
			if (Tipo.Equals(_ListofTipoAngolo[0]))
			{

			}
			else if (Tipo.Equals(_ListofTipoAngolo[1]))
			{

			}
		}

		[Description("Posizione")]
		[Category("B) Posizione")]
		public string Posizione
		{
			// Recomputes the label on every read, stores it through setVarS and returns that
			// call's result.
			get { return setVarS("Posizione", getLabelPosizione(this)); }
		}

		[Description("Tipo di idrante")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{
			get 
			{ 
				return getCheckString("Tipo", _ListofTipo[0]); 
			}
			set 
			{ 
				// The value is stored before onChangeTipo runs, because the handler reads it back
				// through the getter.
				setVar("Tipo", value); 
				onChangeTipo();
			}
		}

		[DisplayName("Angolo")]
		[Description("Tipo di idrante")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string TipoAngolo
		{
			get
			{
				return getCheckString("TipoAngolo", _ListofTipoAngolo[0]);
			}
			set
			{
				setVar("TipoAngolo", value);
				onChangeTipoAngolo();
			}
		}

		[SdM(uSdM.m, uSdM.m)]
		[Description("Quota del terreno")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double qt
		{
			get { return getVarD("qt"); }
		}

		[SdM(uSdM.mca, uSdM.mca)]
		[FilterColor(true)]
		[Description("Pressione sul terreno")]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pt
		{
			// Computed as H minus qt on each read and written back to Pt; for example, H 110 and
			// qt 98 give 12.
			get { return setVarD("Pt", H - qt); }
		}

		[Description("Gittata")]
		[SdM(uSdM.m, uSdM.ft)]
		[Category("D) Calcolo")]
		public double Gittata
		{
			get { return getVarD("Gittata"); }
			set { setVar("Gittata", value); }
		}

		[Description("Altezza piezometrica di carico")]
		[SdM(uSdM.m, uSdM.ft)]
		[FilterColor(true)]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double H
		{
			get { return getVarD("H"); }
		}

		[Description("Portata di erogazione")]
		[SdM(uSdM.litri_min, uSdM.litri_min)]
		[FilterColor(true)]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Q
		{
			get { return getVarD("Q"); }
		}

		[Description("Portata di erogazione minima richiesta")]
		[SdM(uSdM.litri_min, uSdM.litri_min)]
		[Category("D) Calcolo")]
		public double Qmin
		{
			get { return getVarD("Qmin"); }
			set { setVar("Qmin", value); }
		}

		[Description("Pressione minima richiesta")]
		[SdM(uSdM.mca, uSdM.mca)]
		[Category("D) Calcolo")]
		public double Pmin
		{
			get { return getVarD("Pmin"); }
			set { setVar("Pmin", value); }
		}

		[Description("Valore di K")]
		[Category("D) Calcolo")]
		public double K
		{
			// Reads the Kidr parameter from getTipologia on every access and stores it as K.
			get { return setVarD("K", getTipologia().getParameter("Kidr")); }
		}

	}
}
