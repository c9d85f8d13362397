/*
 * Models a polyline or polygon whose vertices are topographic points named, in order, in the Punti
 * text, plus a Chiusa flag. Coordinates are never stored. loadCoords resolves the names on every
 * call, and both drawing and isPointInternal go through it. Points enter Punti in two ways.
 * setLocation snaps each picked location to an existing point after removing the territory's
 * reference offset. add matches the given coordinates directly. The territory cached by init
 * supplies that offset through getRif, so init must have run before getRif is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiPoligonaleTopografica : csiElement
	{
		/// <summary>
		/// Cached in init from the type-113 object with index 1; both getRif overloads delegate to
		/// it.
		/// </summary>
		private csiTerritorio territorio;

		#region costruttori e overrides
		public csiPoligonaleTopografica(csiComponent component) : base(component, 0)
		{
		}

		public csiPoligonaleTopografica(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiPoligonaleTopografica(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// Values are first copied from the object component.getObject returns for this type.
			// The fresh name from getNextName is set afterwards, so it replaces any copied Nome.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
		}

		public override void init()
		{
			base.init();
			territorio = (csiTerritorio)component.getObject(113, 1);
		}
		#endregion

		#region Metodi: Generali
		/// <summary>
		/// accede alla funzione di restituzione del nome dell'oggetto
		/// </summary>
		/// <returns>restituisce una stringa che identifica univocamente l'oggetto</returns>
		public override string objectName()
		{
			return "PoligonaleTopografica";
		}

		// specifica nome della lista degli elementi
		public override string objectListName()
		{
			return "Poligonale";
		}

		// accede alla funzione di restituzione del tipo dell'oggetto
		public override int csiType()
		{
			return 524;
		}

		public override int csiParent()
		{
			return 113;
		}

		public override int getIcon(int mode)
		{
			return 1138;
		}

		public override csiRifInfo getRif()
		{
			// Depends on territorio, which only init assigns.
			return territorio.getChildRif();
		}

		public override csiRifInfo getRif(double x, double y)
		{
			return territorio.getChildRif(x, y);
		}

		public override string[] getHideProperties()
		{
			// Tipologia is hidden from the property grid for this element.
			return new string[] { "Tipologia" };
		}

		public override string getGeometryType(string viewtype)
		{
			return "lineare";
		}

		/// <summary>
		/// accede alla funzione di controllo di un oggetto 
		/// </summary>
		/// <param name="mode">modalit&#224; di controllo</param>
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override string getTooltip(csiDrawMode mode)
		{
			// When Nome is just the ID, e.g. ID 12 with Nome "12", the tooltip reads "Poligonale
			// 12"; any other name is shown as is.
			if (Nome.Equals(ID.ToString()))
				return "Poligonale " + Nome;
			else
				return Nome;
		}

		#endregion

		#region Variabili Oggetto: Categoria Generale
		[System.ComponentModel.Category("A) Generale")]
		public string Nome
		{
			get => getVarS("Nome");
			set => setVar("Nome", value);
		}

		/// <summary>
		/// Vertex names in order. setLocation and add separate them with spaces, while loadCoords
		/// also accepts ';' and ','.
		/// </summary>
		[System.ComponentModel.Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
		 System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter)),
		 System.ComponentModel.DisplayName("Punti")
		,System.ComponentModel.Description("Punti topografici")
		,System.ComponentModel.Category("A) Generale")]
		public string Punti
		{
			get => getVarS("Punti");
			set => setVar("Punti", value);
		}

		/// <summary>
		/// Passed to polylineEnd when drawing. setLocation sets it when the last pick repeats the
		/// first.
		/// </summary>
		[System.ComponentModel.Description("Indica se la poligonale è chiusa")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
		public bool Chiusa
		{
			get => getVarB("Chiusa");
			set => setVar("Chiusa", value);
		}

		#endregion

		#region Metodi: Disegno

		/// <summary>
		/// restituisce le coordinate dei punti topografici della poligonale
		/// </summary>
		public override point3D[] loadCoords(int drawmode)
		{
			var vis = new System.Collections.Generic.List<point3D>();
			string[] ss;
			csiPuntoTopografico p;

			// Example: "A;B C" gives lookups of A, B and C. Names with no matching point are
			// skipped, so the result can be shorter than the list, or empty.
			ss = Punti.Split(new char[] { ' ', ';', ',' });
			if (!Equals(ss, null))
			{
				for (int i = 1; i <= ss.Length; i++)
				{
					p = (csiPuntoTopografico)component.getObject(523, "Nome", ss[i - 1]);
					// Z is carried along, though drawing passes only x and y.
					if (!Equals(p, null))
						vis.Add(new point3D(p.X, p.Y, p.Z));
				}
			}
			return vis.ToArray();
		}

		/// <summary>
		/// Disegna l'oggetto nella posizione o nella forma definita
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			component.getDrawObject(mode.view);
			mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
			var sOldLayer = mode.view.changeLayer(getLayerName(mode));

			switch (mode.drawmode)
			{
				case DrawMode.Normal:
					drawNormalPunto(mode);
					break;
			}

			mode.view.changeLayer(sOldLayer);
		}

		private void drawNormalPunto(csiDrawMode mode)
		{
			// Coordinates are reloaded on every draw and kept in the inherited coords field.
			coords = loadCoords(mode.drawmode);
			// With no resolved points nothing is drawn, not even the tooltip or the link.
			if (coords.Length > 0)
			{
				var cColor = csiColor.foreground;
				// When Stile names a known style, its ColoreLineaPianta replaces the foreground
				// colour.
				var stile = component.getStile(Stile);
				if (stile != null)
					cColor = stile.ColoreLineaPianta;

				mode.cadView().setColor(cColor);
				mode.view.setTooltip(getTooltip(mode));
				mode.view.setLink(getLink());

				// The vertex count is given before the vertices are added, and polylineEnd
				// receives Chiusa.
				mode.cadView().polylineStart(cColor, "VUOTO", coords.Length);
				foreach (point3D p in coords)
					mode.cadView().polylineAdd(p.x, p.y);

				mode.cadView().polylineEnd(Chiusa);
			}
		}

		/// <summary>
		/// inserisce il nuovo punto geometrico
		/// </summary>
		/// <param name="req">richiesta di creazione dell'oggetto</param>
		public override bool newGraphObject(csiNewObjectRequest req)
		{
			// Interactive creation is handed to csiRappresentazioneMultiLinea, along with this
			// element and the request.
			return csiRappresentazioneMultiLinea.newGraphObject(this, req);
		}

		/// <summary>
		/// inserisce il nuovo punto
		/// </summary>
		/// <param name="X">array che contiene le coordinate degli estremi orizzontali su cui piazzare l'oggetto</param>
		/// <param name="Y">array che contiene le coordinate degli estremi verticali su cui piazzare l'oggetto</param>
		/// <param name="Z">array che contiene le coordinate degli estremi in profondit&#224; su cui piazzare l'oggetto</param>
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
		{
			point3D p;
			string ss0 = "", s_punti = "";
			csiPuntoTopografico pnt;

			// At least two picked locations are required.
			if (X.Length < 2)
			{
				csiActionCommand.ShowMessage(component, this, "Impossibile creare l'elemento:\r\nselezionare almeno due punti topografici con OSnap attivo");
				return false;
			}
			var rif = getRif();

			for (int i = 1; i <= X.Length; i++)
			{
				// Each pick is shifted by the reference origin from getRif before it is matched
				// against stored points.
				p = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);
				// Matching uses a tolerance argument of 1. A single unmatched pick aborts the
				// whole operation and leaves Punti unchanged.
				pnt = csiPuntoTopografico.find(component, p, 1);
				if (Equals(pnt, null))
				{
					csiActionCommand.ShowMessage(component, this, "Impossibile creare l'elemento:\r\nselezionare almeno due punti topografici con OSnap attivo");
					return false;
				}
				// Example: picks on A, B, C, A give Punti "A B C" and set Chiusa to true. Picks on
				// A, B, C give "A B C" and leave Chiusa as it was.
				if (i == 1)
				{
					ss0 = pnt.Nome;
					s_punti = ss0;
				}
				else if (i == X.Length)
				{
					if (pnt.Nome.Equals(ss0))
						Chiusa = true;
					else
						s_punti = s_punti + " " + pnt.Nome;
				}
				else
					s_punti = s_punti + " " + pnt.Nome;
			}

			// Punti is written only after every pick has matched.
			Punti = s_punti;
			return true;
		}

		/// <summary>
		/// aggiunge un nuovo oggetto
		/// </summary>
		/// <returns></returns>
		public static csiPoligonaleTopografica add(csiComponent component, point3D[] points)
		{
			// Built with the constructor that skips init, then given a data row before setDefault
			// fills its values.
			var g = new csiPoligonaleTopografica(component);
			g.createDataRow();
			g.setDefault();
			g.Punti = "";
			for (int i = 1; i <= points.Length; i++)
			{
				// Coordinates are matched as given, with tolerance geometry.PREC and no reference
				// offset. Unmatched points are dropped without a message.
				csiPuntoTopografico pt = csiPuntoTopografico.find(component, points[i - 1], geometry.PREC);
				if (!Equals(pt, null))
				{
					if (g.Punti.Equals(""))
						g.Punti += pt.Nome;
					else
						g.Punti = g.Punti + " " + pt.Nome;
				}
			}
			// Registered with the component only after Punti is complete.
			component.addNewObject(g);
			return g;
		}

		/// <summary>
		/// vengono generati i comandi standard per l'oggetto
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Entries are keyed by title, so every title must be unique for Dictionary.Add.
			var comms = new Dictionary<string, csiActionCommand>();
			var comm = new csiActionCommand(component, this);

			// Proprietà
			comm.cmd = csiCommandType.taskProperties;
			comm.ot_type = csiType();
			comm.objID = ID;
			comm.title = "Proprietà";
			comm.icon = 14;
			comm.bCADView = true;
			comm.bDataListView = true;
			comms.Add(comm.title, comm);

			// Disegna, Aggiorna and Localizza are offered only when View2D.Disable is false or
			// missing.
			if (!csiConfig.getValue("View2D.Disable", false))
			{
				// Disegna
				comm = new csiActionCommand(component, this);
				comm.cmd = csiCommandType.newGraphObject;
				comm.ot_type = csiType();
				comm.objID = ID;
				comm.title = "Disegna";
				comm.icon = 1058;
				comms.Add(comm.title, comm);

				// aggiorna
				comm = new csiActionCommand(component, this);
				// Aggiorna and Localizza share updateGraphObject and differ in their CAD command:
				// setLocation or goToGraphObject.
				comm.cmd = csiCommandType.updateGraphObject;
				comm.cmd_cad = csiCADViewCommand.setLocation;
				comm.ot_type = csiType();
				comm.objID = ID;
				comm.title = "Aggiorna";
				comm.icon = 1087;
				comm.bCADView = true;
				comm.bDataEditView = true;
				comm.drawmode = DrawMode.AspectLayer;
				comms.Add(comm.title, comm);

				// localizza
				comm = new csiActionCommand(component, this);
				comm.cmd = csiCommandType.updateGraphObject;
				comm.cmd_cad = csiCADViewCommand.goToGraphObject;
				comm.ot_type = csiType();
				comm.objID = ID;
				comm.title = "Localizza";
				comm.icon = 10;
				comm.bDataEditView = true;
				comm.bDataListView = true;
				comms.Add(comm.title, comm);
			}
			return comms;
		}

		public bool isPointInternal(point3D pt)
		{
			// Tests x and y against the polygon formed by the resolved vertices. Z and Chiusa are
			// not consulted.
			return geometry.isPointInArea(loadCoords(0), pt.x, pt.y);
		}

		#endregion

	}
}
