/*
 * Represents a conduit segment as a polyline between two named nodes, Origine and Recapito. It
 * also holds hydraulic section data (Forma, Altezza, Larghezza, PendSponde, Scabrezza) and
 * simulation results, all read from its data row. Vertex coordinates are stored in the row as a
 * semicolon-separated x;y;z string: loadCoords parses them into the shared coords field and
 * saveCoords writes them back, and most geometry methods reload, edit and save in that order. CAD
 * and GIS edits go through setLocation, which also re-links the endpoint nodes, recomputes
 * Lunghezza when the network asks for it and pushes georeferencing updates. recalc rebuilds a
 * sezIdr from the section fields to refresh Qmax, while getShape2D and drawProfilo render the plan
 * view and the longitudinal profile. init fills the static style list that the Stile getter and
 * its drop-down depend on, and it also caches the static rete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using csiFoundation;

namespace selbeZa
{
	/// <summary>
	/// Tratti dei collettori
	/// </summary>
	public class csiRDTratto : csiObject, ICsiPolyline, ICsiObject, ICsiSezIdr
    {
        /// <summary>
        /// Category names for the property grid; the grid orders categories alphabetically, so the
        /// letter prefix fixes the order of the groups.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catPosizione = "B) Posizione";
        private const string catGeometria = "G) Geometria";
        private const string catRisultati = "R) Risultati";

        // Liste standard
        private static string[] _ListofStili = null;
        /// <summary>
        /// Allowed Tipo values offered by objStringConverter; the first entry, collettore, is
        /// passed as the default to getCheckString in the Tipo getter.
        /// </summary>
        private static string[] _ListofTipo = new string[] { "collettore", "pompa","derivatore", "sfioratore", "terminale"};

        /// <summary>
        /// Static, so a single network object is shared by every segment instance; init sets it
        /// only while it is still null, while getTooltip and recalc overwrite it from getRete on
        /// each call.
        /// </summary>
        private static csiRDRete rete;

        /// <summary>
        /// Coordinate dei vertici del tratto
        /// </summary>
        private point3D[] coords = null;
		
		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="component"></param>
		public csiRDTratto(csiComponent component) : base(component)
		{   
		}

        /// <summary>
        /// Binds the object to the row at index without calling init, so the style list, fallback
        /// style, roughness and height defaults are not applied.
        /// </summary>
        public csiRDTratto(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Same as the index constructor, but when bInit is true it also runs init, so the style
        /// list, fallback Stile, Scabrezza, Altezza and rete are ready right after construction.
        /// </summary>
        public csiRDTratto(csiComponent component, int index, bool bInit): base(component, index)
		{
            if (bInit)
            {
                init();
            }
		}
		
		/// <summary>
		/// Imposta valori di default
		/// </summary>
		public override void setDefault()
		{
            // Base defaults are applied first, so the values set below override anything the base
            // class put in the same fields.
            base.setDefault();

            // Asks the component for the next Nome for objects of this csiType, with Nome as the
            // field and an empty third argument.
            Nome = component.getNextName(csiType(), "Nome", "");
            // A default length of 100, in the metre unit declared on Lunghezza; setLocation may
            // later replace it with the measured polyline length.
            Lunghezza = 100;
            // The first shape of the shared shape list becomes the default section; createSez and
            // getHideProperties then work from this value.
            Forma = SWMM._ListofShapesRD[0];

            // Going through the Stile setter also triggers redraw.
            Stile = "Tratto";
        }

        /// <summary>
        /// Inizializza campi calcolati
        /// </summary>
        public override void init()
        {
            // Base initialisation runs before the style list and the field defaults below.
            base.init();

            // Refreshes the static style list using query code 258, the fields Nome and Elemento
            // and this object's name. Because the list is static, the most recent init decides
            // what every segment's Stile getter and drop-down see.
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);

            // E' OBBLIGATORIO FORNIRE UNO STILE PER TRATTO ALTRIMENTI NON VIENE TROVATO NELLA LISTA
            if (Stile.Equals("") || Stile.Equals("(non assegnato)")) {
                // setVar writes the row field directly and bypasses the Stile setter, so no redraw
                // is triggered during init.
                setVar("Stile", "Tratto");
            }

            // A roughness of 0 is treated as unset and replaced by 100, so a stored value of
            // exactly 0 never survives init.
            if (Scabrezza == 0) {
                Scabrezza = 100;
            }

            // A height of 0 is treated the same way and becomes 0.4, which keeps createSez from
            // building a section with no height.
            if (Altezza == 0)
            {
                Altezza = 0.4;  // 40cm
            }

            // Only the first init that runs on any instance fills the shared rete; the main object
            // is cast straight to csiRDRete.
            if (rete == null)
            {
                rete = (csiRDRete)component.getMainObject();
            }
        }

        public override string objectName() 
		{
            return "RDTratto";
		}

        public override string objectListName()
        {
            return "Tratti";
        }

        /// <summary>
        /// Type code used by getNextName, getCheck, newGraphObject and the list commands to address
        /// the segment rows.
        /// </summary>
        public override int csiType()
		{
            return 1002;
		}

		/// <summary>
		/// Parent type 5076 is the same code that setLocation fetches with getObject and casts to
		/// csiRDRete.
		/// </summary>
		public override int csiParent()
		{
            return 5076;
		}

		public override string[] csiParentRelation()
		{
			return new string[] {"$ID", "1"};
		}

		public override int getIcon(int mode)
		{
			return 1020;
		}

		public override string getName()
		{
			return Nome;
		}

        /// <summary>
        /// Nome is the property key; it matches the duplicate check in getCheck and the
        /// checkPrimaryKey call in the Nome setter.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Nome";
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Refreshes the shared rete, because the flow unit below is read from it.
            rete = getRete();
            // The first line shows the name and the two node names, for example Tratto.T1 (N1-N2)
            // for segment T1 running from N1 to N2.
            string s = "Tratto." + Nome + " (" + Origine + "-" + Recapito + ")";
 
            // Pendenza is recomputed from Qini, Qend and Lunghezza on every read, so the tooltip
            // always shows the current slope.
            s = s + "\nLunghezza:" + Lunghezza.ToString("0.##") + " m";
            s = s + "\nPendenza:" + Pendenza.ToString("0.##") + " %";
            s = s + "\n" + Forma + ": Altezza=" + Altezza.ToString("0.##") + " m";
            // Width is printed only for the shapes listed here; getHideProperties hides it for the
            // three shapes that createSez sizes from Altezza alone.
            if (ExtStrings.existsString(Forma, "Rettangolare;Trapezia;Scatolare")) {
                s = s + "\n" + Forma + ": Larghezza=" + Larghezza.ToString("0.##") + " m";
            }
            // The results line appears only once a positive flow is stored, for example Q:0.125
            // m3/s V:1.2 m/s h:0.3 m, with the flow unit taken from rete.UdmQ.
            if (ResQ > 0)
            {
                s = s + "\nQ:" + ResQ.ToString("0.###") + " " + rete.UdmQ + " V:" + ResV.ToString("0.##") + " m/s h:" + Resh.ToString("0.##") + " m";
            }
         
            return s;
        }

        /// <summary>
        /// Elenco delle proprietà da nascondere alla visualizzazione e ImportExport
        /// </summary>
        public override string[] getHideProperties()
        {
            // Starts from the base list, so fields the base class hides stay hidden and the
            // shape-dependent fields are added on top.
            List<string> list = new List<string>(base.getHideProperties());
            // createSez builds these three shapes from Altezza only, so Larghezza has no effect on
            // them and is hidden.
            if (ExtStrings.existsString(Forma, "Circolare;Ovoidale;Svizzera")) {
                list.Add("Larghezza");
            }
            // Only the trapezoidal section passes PendSponde to its sezIdr, so for every other
            // shape the field is hidden.
            if (Forma != "Trapezia")
            {
                list.Add("PendSponde");
            }
            return list.ToArray();
        }

        public sezIdr createSez() {
            // The formula type comes from the network main object, so every section is built with
            // the same flow formula and with this segment's Scabrezza.
            sezIdr.TipoFormulaPL formulaPL = (component.getMainObject() as csiRDRete).getTipoFormula();

            switch (Forma) {
                case "Circolare":
                    return new sezCirc("X", Altezza, formulaPL, Scabrezza);
                case "Ovoidale":
                    return new sezOvoid("X", Altezza, formulaPL, Scabrezza);
                case "Svizzera":
                    return new sezSwiss("X", Altezza, formulaPL, Scabrezza);
                case "Rettangolare":
                    // The rectangular section passes 0 in the slot where the trapezoid passes
                    // PendSponde.
                    return new sezRett("X", Larghezza, Altezza, 0, formulaPL, Scabrezza);
                case "Trapezia":
                    return new sezTrap("X", Larghezza, Altezza, PendSponde, formulaPL, Scabrezza);
                case "Scatolare":
                    // The box section passes Scabrezza for both roughness arguments. Any Forma
                    // that is not in this switch makes createSez return null, and recalc checks
                    // for that.
                    return new sezScat("X", 0, Larghezza, Altezza, 0, 0, formulaPL, Scabrezza, Scabrezza);
            }

            return null;
        }

        public override bool recalc(string name)
        {
            // Refreshes the shared rete, because its flow factor scales Qmax.
            rete = getRete();

            // Qmax is updated only on activation or when a field that changes the section is
            // edited; any other field name skips the update and still returns true.
            if (ExtStrings.existsString(name, "@activate;Forma;Altezza;Larghezza;PendSponde;Scabrezza"))
            {
                sezIdr sez = createSez();
                if ((sez != null) && (rete != null)) {
                    // Qmax is the section's maximum flow at slope Pendenza / 100, times the
                    // network factor getkQ. For example, Qini 10, Qend 9 and Lunghezza 100 give
                    // Pendenza 1, so a slope of 0.01 is passed.
                    setVar("Qmax", sez.getQuMax(Pendenza / 100) * rete.getkQ());
                }
            }

            return true;
        }

        /// <summary>
        /// Comandi nella pagina dei dati
        /// </summary>
        /// <returns></returns>
        public override string getNewObjectName()
        {
            return "Crea tratto";
        }
        /// <summary>
        /// The extra creation entries appear only when the component reports simulation mode;
        /// component is cast to csiRetiDeflusso for that check.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            if ((component as csiRetiDeflusso).IsSimulation())
            {
                return new string[] { "Crea tratto pompa", "Crea tratto valvola" };
            }
            return null;
        }

        // Caricamento delle coordinate dal database
        public override point3D[] loadCoords(int drawmode)
        {
            // Drawmodes 0 and 3 read the planar Coordinate field and drawmode 10 reads
            // CoordinateLatLng. Any other drawmode leaves str null, so the cached coords array
            // comes back unchanged.
            string[] temp;

            // Non fa il reload se drawmode è 1 o 2 per questa classe
            string str = null;
            if (drawmode == 0 || drawmode == 3) {
                str = getVarS("Coordinate");
            }else if (drawmode == 10) {
                str = getVarS("CoordinateLatLng");
            }
            // Empty storage also returns the cached array, which is still null until coordinates
            // have been loaded or set once.
            if ((str == null) || str.Equals(""))
                return coords;

            temp = str.Split(';');

            // Fewer than six tokens, meaning less than two xyz vertices, gives null; the cached
            // coords keeps its previous value in that case.
            if (temp.Length < 6)
                return null;

            // ...se non ci sono vertici
            coords = new point3D[temp.Length / 3];

            // i walks the tokens three at a time with 1-based indexing and n counts vertices. For
            // example, "0;0;0;1000;1000;0" becomes the two points (0,0,0) and (1000,1000,0).
            int i = 1;
            int n = 1;
            while (i <= temp.Length)
            {
                // Numbers are parsed with component.csiCulture, which decides the decimal
                // separator expected in the stored string.
                double x = Convert.ToDouble(temp[i-1], component.csiCulture);
                double y = Convert.ToDouble(temp[i    ], component.csiCulture);
                double z = Convert.ToDouble(temp[i+1], component.csiCulture);

                // Each value is rounded to six decimals, so a save and load cycle can move a
                // stored position by up to half a millionth.
                coords[n-1] = new point3D(Math.Round(x,6), Math.Round(y,6), Math.Round(z,6));
                i = i + 3;
                n++;
            }

            // The parsed array is also kept in coords, so X, Y, getNumVertex and the other readers
            // reuse it until the next load.
            return coords;
        }

        // Salvataggio delle coordinate nel database
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            // Without a data row there is nothing to write, and the call returns silently.
            if (row == null) {
                return;
            }
            string s = "";
            // Builds "x;y;z;x;y;z..." with a separator only between vertices, the same layout
            // loadCoords splits and reads back in triples.
            for (int i = 1; i <= coords.Length; i++) {
                if (i > 1)
                    s = s + ";";
                s = s + coords[i-1].x.ToString() + ";" 
                      + coords[i-1].y.ToString() + ";"
                      + coords[i-1].z.ToString();
            }
            // Only drawmodes 0 and 10 are persisted; for any other drawmode the string is built
            // and dropped. The parameter shadows the coords field, so the cache is not updated
            // here.
            if (drawmode == 0) {
                setVar("Coordinate", s);
            }else if (drawmode == 10) {
                setVar("CoordinateLatLng", s);
            }
            return;
        }

		public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
		{
			csiObject o = component.getDrawObject(mode.view);
			csiRifInfo rif = getRif(o);

			// The view point is made relative to the reference origin and matched against the
			// cached vertices with a tolerance of 5 on each axis; the 1-based vertex number
			// becomes the label, or an empty string when no vertex is near.
			int i = getIndexVertex(coords, x - rif.x, y - rif.y, 5);
            if (i > 0)
            {
                return i.ToString();
			}
			return "";
		}

		/// <summary>
		/// Copia i dati da un altro oggetto
		/// </summary>
		/// <param name="csiObj"></param>
		public override void copyFrom(csiObject csiObj)
		{
			// The base copy runs first, then the position fields and the polyline are copied
			// separately.
			base.copyFrom(csiObj);
			//Copia solo alcuni dati.
			csiRDTratto p = (csiRDTratto)csiObj;
			this.setVar("X", p.X);
			this.setVar("Y", p.Y);
			this.setVar("Z", p.Z);
			// The source's drawmode 0 polyline is loaded and written into this row, replacing this
			// segment's geometry.
			coords = p.loadCoords(0);
			if (coords != null)
			{
				saveCoords(0, coords);
			}
			else
			{
				// If the source has no geometry, a default two-vertex diagonal from (0,0,0) to
				// (1000,1000,0) is stored while synchronization is off, then reloaded into coords.
				syncronize(false);
                setVar("Coordinate", "0;0;0;1000;1000;0");
                coords = loadCoords(0);
				syncronize(true);
			}
		}

        public override string getGeometryType(string viewtype) {
            // Reports linear geometry for every view type.
            return "lineare";
        }
        
        /// <summary>
		/// Controlla se c'è qualcosa che non va.
		/// Esempio un array senza elementi al suo interno e altro.
		/// </summary>
		/// <returns></returns>
		public override csiCheck getCheck(checkMode mode)
		{
			// Controlla che non ci siano nomi doppi.
			if (mode == checkMode.insert && this.component.getDataCount(this.csiType(), "Nome", Nome) > 0)
			{
				// On insert, any existing row of this type with the same Nome fails the check.
				return csiCheck.getFalse("Nome già presente");
			}
			// Controlla che Nome non sia vuoto.
			if (Nome.Equals(""))
			{
				// An empty Nome fails in every check mode, not only on insert.
				return csiCheck.getFalse("Nome mancante");
			}
			return csiCheck.getTrue();
		}

        public override string find(object sender, string varname, string value)
        {
            // For the two node fields, a list selector over objects of type 1001 opens, and the
            // chosen object's Nome is returned.
            if (varname.Equals("Origine") || varname.Equals("Recapito")) {
                csiObject obj = csiActionCommand.SelectByListEditor(this.component, this, "Seleziona nodo", 1001, "", true);
                if (obj != null) {
                    return obj.getVarS("Nome");
                }
                return value; // ATTENZIONE: Devi ritornare sempre value; null azzera il valore
            }
            // Any other field uses the base class lookup.
            return base.find(sender, varname, value);
        }
        /// <summary>
        /// Setta geometrie nuove
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <returns></returns>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z) {
            // sc is the match tolerance scale passed to csiRDNodo.find when the endpoints are
            // matched to nodes below.
            double sc = 1;
            // rif is a fixed zero origin, so the subtraction in the loop leaves X and Y unchanged;
            // Z is not passed to the points.
            csiRifInfo rif = new csiRifInfo(0,0,0,1,0);

            // Translazione con rif
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++) {
                coords[i - 1] = new point3D(X[i-1] - rif.x, Y[i-1] - rif.y);
            }

            saveCoords(mode.drawmode, coords); // Non deve ricaricare le coordinate

            // In CAD mode the GIS copy is updated only when isGis is true, while drawmode 10
            // always calls updateObjByGIS.
            if (mode.drawmode == 0) {
                if (isGis()) {
                    csiGeoreferenziazione.updateObjByCAD(component, this, coords);
                }
            }else if (mode.drawmode == 10) {
                csiGeoreferenziazione.updateObjByGIS(component, this, coords);
            }
            // Imposta i due nodi
            if ((coords != null) && (coords.Length >= 2)) {
                // Reloads the drawmode 0 coordinates even when drawmode 10 was saved, so the node
                // search works on the planar coordinates.
                coords = loadCoords(0);
                csiObject obj = null;
                // The first vertex, converted with toScale(0.01, 1), is matched against objects of
                // type 1001; a match renames Origine, and no match leaves it as it was.
                obj = csiRDNodo.find(component, 1001, coords[0].toScale(0.01, 1), sc);
                if (obj != null)
                {
                    Origine = obj.getVarS("Nome");
                }
                // The last input vertex is matched the same way to set Recapito.
                obj = csiRDNodo.find(component, 1001, coords[X.Length - 1].toScale(0.01, 1), sc);
                if (obj != null)
                {
                    Recapito = obj.getVarS("Nome");
                }
            }

            // This local rete shadows the static field. Lunghezza is overwritten by the polyline
            // length only when the network has LungCalcAutom set; otherwise the length typed by
            // the user is kept.
            csiRDRete rete = (csiRDRete)component.getObject(5076, 1); // csiMain nel caso di RDRete
            if ((rete != null) && (rete.LungCalcAutom)) {
                Lunghezza = geometry.calcLenPolilinea(loadCoords(0));
            }

            return true;
        }

        /// <summary>
		/// Setta altezza e geometria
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
            csiRifInfo rif = getRif();

            if (mode.drawmode == 0 || mode.drawmode == 10) // Modifica geometria per CAD | GIS
            {
                csiRDRete rete;
                point3D[] coordsOriginala;

                // The geometry before the edit is kept so that the code below can tell which
                // endpoints moved.
                coordsOriginala = loadCoords(mode.drawmode);

                // Nuovi coords
                coords = new point3D[X.Length];
                // The new vertices take X and Y as given, with z forced to 0.
                for (int i = 1; i <= X.Length; i++)
                {
                    // Non tiene conto del rif
                    coords[i - 1] = new point3D(X[i-1], Y[i-1], 0);
                }
                // Save
                saveCoords(mode.drawmode, coords);

                // Aggiorna estremi se esistono
                // NB. il cambiamento di X|Y forza nodi e orientamenti
                if (coordsOriginala != null && X.Length == coordsOriginala.Length)
                {
                    // When the vertex count is unchanged and the first vertex moved, the Origine
                    // node is moved to it, redrawn and its links updated. If the count changed,
                    // both endpoint node updates are skipped.
                    if (X[0] != coordsOriginala[0].x || Y[0] != coordsOriginala[0].y)
                    {
                        csiRDNodo n = csiRDNodo.find(component, Origine);
                        if (n != null)
                        {
                            n.X = X[0];
                            n.Y = Y[0];
                            n.redraw();
                            n.updateLink(mode);
                        }
                    }
                }

                if (coordsOriginala != null && X.Length == coordsOriginala.Length)
                {
                    // Same check for the last vertex: if it moved, the Recapito node follows it.
                    if (X[X.Length - 1] != coordsOriginala[X.Length - 1].x || Y[X.Length - 1] != coordsOriginala[X.Length - 1].y)
                    {
                        csiRDNodo n = csiRDNodo.find(component, Recapito);
                        if (n != null)
                        {
                            n.X = X[X.Length - 1];
                            n.Y = Y[X.Length - 1];
                            n.redraw();
                            n.updateLink(mode);
                        }
                    }
                }

                // With LungCalcAutom on, the length is measured on the coordinates of the drawmode
                // that was just saved.
                rete = (csiRDRete)component.getObject(5076, 1);
                if ((rete != null) && (rete.LungCalcAutom))
                {
                    Lunghezza = geometry.calcLenPolilinea(loadCoords(mode.drawmode));
                }

                // Georeferencing sync follows the same rule as in the four-argument overload: CAD
                // edits update GIS only when isGis is true, and GIS edits always update CAD.
                if (mode.drawmode == 0)
                {
                    if (isGis())
                    {
                        csiGeoreferenziazione.updateObjByCAD(component, this, coords);
                    }
                }
                else if (mode.drawmode == 10)
                {
                    csiGeoreferenziazione.updateObjByGIS(component, this, coords);
                }

                // When there was no earlier geometry, the segment is being drawn for the first
                // time, so its endpoints are matched to nodes at those positions, using scale 1
                // and no 0.01 conversion.
                if (coordsOriginala == null)
                {
                    double scala = 1; // Le coordinate dei nodi sono in metri
                    coords = loadCoords(0);
                    if ((coords != null) && (coords.Length >= 2))
                    {
                        int n = coords.Length;

                        csiRDNodo obj = csiRDNodo.find(component, 1001, new point3D(coords[0].x, coords[0].y), scala);
                        if (obj != null)
                            this.Origine = obj.Nome;

                        csiRDNodo obj2 = csiRDNodo.find(component, 1001, new point3D(coords[n - 1].x, coords[n - 1].y), scala);
                        if (obj2 != null)
                            this.Recapito = obj2.Nome;
                    }
                    redraw();
                }
            }
            return true;
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // Starts command 16 on the requesting view, with a freshly created row for this type
            // that already has its defaults set.
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 16;
            cmd.target = req.view;
            cmd.csiObj = component.getObject(this.csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = this.csiType();
            cmd.component = component;
            // A non-null result from switchCommand is reported as false, and a null result as
            // true.
            if (component.switchCommand(req.view, cmd) != null)
            {
                return false;
            }
            return true;
        }
        public void setLine(point3D pt1,point3D pt2) {
            // Replaces the polyline with copies of the two points and saves it in drawmode 0, so
            // the caller's point objects are not shared with the cache.
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(0, coords);
        }

        public virtual void changePuntoBase(point3D pto)
        {
            // Moves the polyline through the X, Y and Z setters; each one translates every vertex
            // and saves, so this makes three saves.
            this.X = this.X + pto.x;
            this.Y = this.Y + pto.y;
            this.Z = this.Z + pto.z;
        }
        /// <summary>
        /// Muove oggetto
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // The X and Y setters each translate the whole polyline, and synchronization stays off
            // while both run.
            this.syncronize(false);
            this.X = this.X + dx;
            this.Y = this.Y + dy;
            this.syncronize(true);
        }
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            // index is 1-based. The vertex is shifted by dx and dy and the array is saved back in
            // the same drawmode it was loaded from.
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null))
                return;

            coords[index - 1].x = coords[index - 1].x + dx;
            coords[index - 1].y = coords[index - 1].y + dy;

            saveCoords(mode.drawmode, coords);
        }
        public virtual void removeVertex(int index)
        {
            // Works only on the drawmode 0 coordinates; after removal the array goes through
            // Polygon.trasform2Standard before it is saved.
            coords = loadCoords(0);
            if (object.Equals(coords, null))
                return;

            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);

            saveCoords(0, coords);
        }

        /// <summary>
        /// Inserisce un vertice
        /// </summary>
        /// <param name="index"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            // x and y are view coordinates; the reference origin is subtracted before the point is
            // inserted at index, and trasform2Standard is applied afterwards.
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null))
                return;

            csiRifInfo rif = getRif();

            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(mode.drawmode, coords);
        }
        
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy) 
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null))
                return;
            // An index outside 1 to the vertex count does nothing. The new point is the vertex at
            // index shifted by dx and dy, and unlike insertVertex no trasform2Standard is applied.
            if (index < 1 || index > coords.Length)
                return;

            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;

            coords = Polygon.insertVertex(coords, index, x, y);

            saveCoords(mode.drawmode, coords);
        }
        public virtual void invertVertex()
        {
            // Reverses the vertex order, so the first vertex, which X and Y report, becomes the
            // last; Origine and Recapito are left as they are.
            coords = loadCoords(0);
            Array.Reverse(coords);
            saveCoords(0, coords);
        }

        public virtual void setFirstPointVertex(csiDrawMode mode, int index) 
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null))
                return;
            // Rotates the vertex list so that it starts at index. For example, 4 vertices and
            // index 3 give the order 3, 4, 1, 2, while index 1 keeps the order.
            List<point3D> list = new List<point3D>();
            for (int i = index; i <= coords.Length; i++) {
                list.Add(new point3D(coords[i - 1]));
            }
            for (int i = 1; i < index; i++) {
                list.Add(new point3D(coords[i - 1]));
            }
            saveCoords(mode.drawmode, list.ToArray());
        }
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            // Returns an empty string for every polyline operation.
            return "";
        }

        #region GETNODES

        public csiObject getNode1()
        {
            // Looks up the node among objects of type 1001 by the stored name; getQt and getQe
            // test such lookups for null before using them.
            return component.getObject(1001, "Nome", Origine);
        }

        public csiObject getNode2() {
            return component.getObject(1001, "Nome", Recapito);
        }

        #endregion

        #region ACTION

        public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Starts from the base commands, or from an empty dictionary when the base returns
			// none. Entries are keyed by title, and Dictionary.Add throws if a title is already
			// present.
			Dictionary<string, csiActionCommand> list = base.getCommands();
			if (list == null)
			{
				list = new Dictionary<string, csiActionCommand>(); // Lista che viene riempita con i comandi ed eventualmente restituita.
			}
			csiActionCommand ac;

			// Proprietà
			ac = new csiActionCommand(component, this);
			ac.cmd = 6;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Proprietà";
			ac.icon = 14;
			ac.bCADView = true;
			ac.bDataListView = true;
			list.Add(ac.title, ac);

			// Aggiorna
			ac = new csiActionCommand(component, this);
			ac.cmd = 17;
			ac.cmd_cad = 6;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Aggiorna";
			ac.icon = 1087;
			ac.bCADView = true;
			ac.bDataEditView = true;
			ac.drawmode = 1;
			list.Add(ac.title, ac);

            // Localizza
            ac = new csiActionCommand(component, this);
            ac.cmd = 17;
            ac.cmd_cad = 15;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Localizza";
            ac.icon = 320;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            list.Add(ac.title, ac);

			// Modifica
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
				// The negative cmd codes sent to the object match the negative action branches in
				// ExecuteAction: -2 densifies the vertices, -3 reverses them and -4 lists them.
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

				// Dividi
				ac = new csiActionCommand(component, this);
				ac.cmd = 17;
				ac.cmd_cad = 5;
				// action is set to the position this entry takes in the dictionary: the count
				// before adding, plus one.
				ac.action = list.Count + 1;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Dividi";
				list.Add(ac.title, ac);
			}

			// >>Modifica rapida da menu
			ac = new csiActionCommand(component, this);
			ac.cmd = 26;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.icon = 264;
			ac.title = "Modifica da coordinate";
			ac.scala = 100;
			ac.scala2 = 1;
			ac.text = "metri";
			ac.bMultipleAction = false;
			list.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = -4;
			ac.icon = 264;
			ac.bMultipleAction = false;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Visualizza coordinate";
			ac.bRefreshView = false;
			list.Add(ac.title, ac);
			// <<Modifica rapida da menu


            // Tutti
            ac = new csiActionCommand(component, this);
            // Three read-only table commands share cmd 1 and differ only by mode and by Tipo
            // filter; checkActionCommand then picks the column set from the mode.
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 0;
            ac.title = "Tutti i tratti";
            ac.menu_group = "Tabelle";
            ac.icon = 264;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "";
            list.Add(ac.title, ac);
            // Collettore
            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 1;
            ac.title = "Tratti collettore";
            ac.menu_group = "Tabelle";
            ac.icon = 264;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='collettore'";
            list.Add(ac.title, ac);
            // Pompa
            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 2;
            ac.title = "Tratti pompa";
            ac.menu_group = "Tabelle";
            ac.icon = 264;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='pompa'";
            list.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // cmd is the position this entry takes in the dictionary; ExecuteAction recognises it
            // by its title through getCommandKey, not by the number.
            ac.cmd = list.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 328;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Disegna profilo";
            ac.bMultipleAction = false;
            ac.bGISView = true;
            list.Add(ac.title, ac);

            // The chart command is added only in simulation mode, matching the result fields read
            // by getChartData.
            if ((component as csiRetiDeflusso).IsSimulation()) {
                // Grafico
                ac = new csiActionCommand(component, this);
                ac.cmd = 12;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Grafico";
                ac.icon = 250;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                ac.bGISView = true;
                list.Add(ac.title, ac);
            }
 			return list;
		}


		/// <summary>
		/// Gestione dei comandi specifici.
		/// </summary>
		/// <param name="action"></param>
		/// <param name="param1"></param>
		/// <param name="param2"></param>
		/// <param name="param3"></param>
		/// <returns></returns>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned into a command title by rebuilding the command list, so
            // the title-based branches depend on getCommands producing the same list on every
            // call.
            string actionKey = component.getCommandKey(getCommands(), action);
            if (actionKey.Equals("Disegna profilo"))
            {
                // The profile is found by a fixed name built from this segment, for example
                // "_trattoT1" for Nome T1.
                string nomeProfilo = "_tratto"+Nome;
                csiProfilo prf = (csiProfilo)component.getObject(5026, "Nome", nomeProfilo);
                // Se il profilo è di un tratto diverso rimuove e ricrea
                if (prf != null) {
                    // An existing profile whose first element does not point to this segment's ID
                    // is removed and then built again below.
                    if (prf.Elementi == null || prf.Elementi[0] == null || prf.Elementi[0].objID != ID) {
                        component.removeObject(5026, prf.ID);
                        prf = null;
                    }
                }
                if (prf == null) {
                    prf = new csiProfilo(component);
                    prf.createDataRow();
                    prf.setDefault();
                    prf.Nome = nomeProfilo;
                    prf.Tipo = 10;
                    prf.setElements(this.getLink());
                    prf.Descrizione = "Profilo " + prf.Nome;
                    component.addNewObject(prf);
                }
				csiActionCommand c = new csiActionCommand(component, this);
				// Opens the profile in drawmode 2; for this class, draw sends drawmode 2 to
				// drawProfilo.
				c.cmd = 5;
				c.ot_type = prf.csiType();
				c.objID = prf.ID;
				c.drawmode = 2;
				component.switchCommand(c); 
				return true;
            }
			if (actionKey.Equals("Divide"))
			{
                // Segments with fewer than three vertices are refused with a message, and the
                // action still counts as handled.
                if (getNumVertex() < 3)
                {
                	csiActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
					return true;
                }
                // param3 carries "x;y"; the cached vertex nearest to that point becomes the split
                // vertex. The numbers are parsed with the current culture.
                if (!param3.Equals(""))
                {
                    string[] coords = param3.Split(';');
                    if (coords.Length == 2) {
                        int i = getNearestVertex(this.coords, Convert.ToDouble(coords[0]),Convert.ToDouble(coords[1]));
                        if (i >= 1)
                        {
                            splitByVertex(((IEdsCADView)sender).getCsiDrawMode(), i);
                            return true;
                        }
                    }
                    return true;
                }
            }
			else if (action == 99)
			{
				return false;
			}
			else if (action == -1)
			{
				// -1 replaces the stored Coordinate string with param3 as given, without parsing
				// it or refreshing the coords cache.
				setVar("Coordinate", param3);
				return true;
			}
			else if (action == -2)
			{
				// -2 inserts midpoints through expandVertex and then asks the views to redraw this
				// object.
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
				// -4 clears every row of the vertex type, recreates one row per current vertex and
				// opens their table.
				component.clearData(getTypeVertex());
				makeVertex();
				showVertex();
				return true;
			}
			// Any other action falls back to the base handler.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For table commands, mode 0 shows only the name, type and node columns, and mode 1
			// adds slope, section and result columns; any other mode keeps the columns it already
			// has.
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)
				{
					ac.columns = "Nome;Tipo;Origine;Recapito";
				}else if (ac.mode == 1) {
                    ac.columns = "Nome;Tipo;Origine;Recapito;Pendenza;Forma;Altezza;Qmax;resQ;resV;resh";
                }
            }
			return ac;
		}
		#endregion

		// ********************************************
		// Funzioni di classe

		public static csiRDTratto add(csiComponent component, string Nome, string Origine, string Recapito, List<point3D> vertices)
		{
			// Creates a segment with defaults, sets its name, nodes and style, stores the vertices
			// in drawmode 0 and registers it with the component; Nome goes through the setter's
			// primary key check.
			csiRDTratto t = new csiRDTratto(component);
			t.createDataRow();
			t.setDefault();
			t.Nome = Nome;
			t.Origine = Origine;
			t.Recapito = Recapito;
			t.Stile = "Tratto";
			t.saveCoords(0, vertices.ToArray());
			component.addNewObject(t);
			return t;
		}

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // The color defaults to by-layer and is taken from the style only when that style
            // belongs to this object type.
            csiColor color = csiColor.byLayer;
            csiShape2D process = new csiShape2D(this);
            process.setLink(csiType(), ID);
            process.setTooltip(getTooltip(mode));

            // Colori presi da stile
            csiStile stile = component.getStile(Stile);

            // Controlla solo i layer
            if (stile != null && stile.Elemento != null && stile.Elemento.Equals(this.objectName()))
            {
                color = stile.ColoreLineaPianta;
            }

            process.color = color;

			// With no coordinates for the drawmode the method returns null, and draw checks for
			// that.
			coords = loadCoords(mode.drawmode);

			if (coords != null)
			{
                // The polyline is drawn with the foreground color, not with the color stored on
                // process.
                process.setPolyline("", csiColor.foreground, coords, false, 0, "");

                // Pompa
                if (Tipo == "pompa") {
                    // Pump segments get a blue circle of radius 2000 at half the length. The point
                    // is multiplied by 100, the same factor that makeVertex divides by.
                    double rd = 2000;
                    point3D pt = getPointByProg(getLunghezza() / 2, false);
                    if (pt != null) {

                        process.addCircle(pt.x * 100, pt.y * 100, rd, PenStyle.solid, "", csiColor.blue);
                    }
                }
			}   
			else
			{
				return null;
			}
            return process;
        }

        public override void draw(csiDrawMode mode)
        {
            // Registers this object's layer and switches to it, then restores the previous layer
            // at the end. Drawmode 0 draws the plan shape, drawmode 2 the profile, and other
            // drawmodes only the references.
            csiObject drawObject = component.getDrawObject(mode.view);

			// Continuità col vecchio
            mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);

			// Imposta il layer
			string layerBase = mode.view.changeLayer(this.getLayerName(mode));

			// Draw reference. Stampa o disegna graficamente i punti su cui si ancora il processo
			component.drawReferences(mode, this.getLink());
			if (mode.drawmode == 0)
			{
				// Ricava origine
				csiRifInfo rif = this.getRif(drawObject);

				// Ritorna lo shape
				csiShape2D shape = this.getShape2D(mode, rif);
			    if (shape != null) { 
					shape.draw(mode.cadView());
				}
            }
            else if (mode.drawmode == 2)
            {
                // The profile origin comes from the draw object's child reference for this
                // segment.
                csiRifInfo rif = drawObject.getChildRif(this);
                drawProfilo(mode, rif);
            }

			// Draw reference
            mode.view.changeLayer(layerBase);
        }

        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            IEdsCADView view = mode.cadView();
            csiObject drawObject = (csiObject) view.getObjectDraw();

            // viewObjectOptions is cast to csiProfilo.ViewOption, so this drawing path expects a
            // profile view.
            csiProfilo.ViewOption viewOption = (csiProfilo.ViewOption) mode.viewObjectOptions;
            
            csiStile stile = component.getStile(Stile);

            //1) Quote terreno
            // i) estremo Iniziale
            double estremoI_Quota = getElevation(this.Origine);
            double estremoF_Quota = getElevation(this.Recapito);
            double L = Lunghezza;

            // The slope is turned into a negative fraction: Pendenza 1 % becomes -0.01, so the
            // line drops by 1 for every 100 of progressive.
            double Pend_tratto = -this.getPendenza() / 100;
            // Height and water depth are read straight from the row fields Altezza and Tirante;
            // Tirante is a different field from the Resh result.
            double hproj = getVarD("Altezza");
            double hdes = getVarD("Tirante");

            List<point3D> pts = new List<point3D>();
            double prog; double qt; // quota terreno

            coords = loadCoords(0);

            // An alfa of 180 draws the profile mirrored: the vertices are walked backwards and the
            // progressive is measured from the far end.
            if (rif.alfa != 180)
            {
                // 1) Quote terreno
                for (int i = 1; i <= coords.Length; i++)
                {
                    prog = csiRappresentazioneMultiLinea.getProg(this, i, false);

                    // For example, elevation 100, progressive 50 and slope 1 % give qt = 100 - 0.5
                    // = 99.5, plotted at rif.y + 99.5 * sc2.
                    qt = estremoI_Quota + (prog) * (Pend_tratto);

                    pts.Add(new point3D(rif.x + prog * rif.sc, rif.y + qt * rif.sc2));
                }
            }
            else
            {
                for (int i = coords.Length; i >= 1; i--)
                {
                    prog = L - csiRappresentazioneMultiLinea.getProg(this, i, false);

                    // With the progressive counted from the end, the elevation is mirrored, so
                    // with slope 1 % the line rises 0.01 for every unit of prog.
                    qt = estremoI_Quota - (prog) * (Pend_tratto);

                    pts.Add(new point3D(rif.x + prog * rif.sc, rif.y + qt * rif.sc2));
                }
            }

            point3D[] polyline = pts.ToArray();

            // The project axis option is switched on every time a profile is drawn.
            viewOption.bAsseProgetto = true;
            
            // The current view color is saved so it can be restored after the three optional
            // lines.
            csiColor currColor = view.getColor();  // Salva valore corrente
            

            // Invert line: half the height below each axis point, scaled by sc2. For example,
            // Altezza 0.4 puts it 0.2 * sc2 below.
            if (viewOption.bFondoProgetto)
            {
                // Fondo
                csiColor terreno = csiColor.red;
                mode.tags = "fondo";
                view.setTooltip(this.getTooltip(mode));
                ((IEdsDrawView)view).setLink(this.csiType(), this.ID);

                view.polyline3DStart(csiColor.foreground, "VUOTO", polyline.Length);
                foreach (point3D punto in polyline)
                {
                    double zz = (punto.y - (hproj / 2)*rif.sc2); // fondo
                    view.polyline3DAdd(punto.x, zz, punto.z);
                }
                view.polyline3DEnd(false);
            }

            // Crown line: half the height above each axis point, the mirror of the invert line.
            if (viewOption.bCieloProgetto)
            {
                // Cielo
                csiColor terreno = csiColor.red;
                mode.tags = "cielo";
                view.setTooltip(this.getTooltip(mode));
                ((IEdsDrawView)view).setLink(this.csiType(), this.ID);

                view.polyline3DStart(csiColor.foreground, "VUOTO", polyline.Length);
                foreach (point3D punto in polyline)
                {
                    double zz = (punto.y + (hproj / 2)*rif.sc2); // cielo
                    view.polyline3DAdd(punto.x, zz, punto.z);   
                }
                view.polyline3DEnd(false);
            }
           
            // Water line: Tirante times sc2 above each axis point.
            if (viewOption.bh)
            {
                // Tirante
                csiColor terreno = csiColor.red;
                mode.tags = "tirante";
                view.setTooltip(this.getTooltip(mode));
                ((IEdsDrawView)view).setLink(this.csiType(), this.ID);

                view.polyline3DStart(csiColor.foreground, "VUOTO", polyline.Length);
                foreach (point3D punto in polyline)
                {
                    double zz = punto.y + ((hdes)*rif.sc2); // tirante
                    view.polyline3DAdd(punto.x, zz, punto.z);
                }
                view.polyline3DEnd(false);
            }
            // Restores the saved color and a solid pen, so later drawing is not affected.
            view.setColor(currColor);

            // Ripristina colore linea disegno
            view.setPenStyle(PenStyle.solid);
        }

        #region ICsiChartObject

        public override string[] getChartList()
        {
            return new string[] { "Portata", "Tirante", "Velocità", "Volume" };
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData data = null;
            // Chart modes 1 to 4 map to ResQ, Resh, ResV and ResVol, in the order of getChartList;
            // any other mode returns null.
            if (mode.mode == 1)
            {
                data = component.getSimulChartData(mode, this, "ResQ");
            }
            else if (mode.mode == 2)
            {
                data = component.getSimulChartData(mode, this, "Resh");
            }
            else if (mode.mode == 3)
            {
                data = component.getSimulChartData(mode, this, "ResV");
            }
            else if (mode.mode == 4)
            {
                data = component.getSimulChartData(mode, this, "ResVol");
            }
            return data;
        }
        #endregion

        private csiRDRete getRete()
        {
            // Casts the main object directly; getTooltip and recalc refresh the static rete from
            // this call.
            return (csiRDRete)component.getMainObject();
        }

        public virtual double getQe()
        {
            // Returns the inflow Qe of the Origine node, or 0 when no node has that name.
            csiObject o = component.getObject(1001, "Nome", this.Origine);
            if (o != null)
            {
                return (o as csiRDNodo).Qe;
            }
            return 0;
        }

        public csiRDNodo getOrigine()
        {
            return component.getObject(1001, "Nome", this.Origine) as csiRDNodo;
        }

        public csiRDNodo getRecapito()
        {
            return component.getObject(1001, "Nome", this.Recapito) as csiRDNodo;
        }

        public double getElevation(string nodename)
        {
            // Returns 0 both when no node is found and when the object found is not of type 1001.
            csiRDNodo ragg = csiRDNodo.find(this.component, nodename);
            if (ragg != null && ragg.csiType() == 1001)
            {
                return ragg.Elevazione;
            }
            return 0;
        }

        #region ICsiGIS

        public virtual bool isGis()
        {
            // True only when the GIS flag is on for this object's extension and the component can
            // be georeferenced.
            return csiTaskManager.app.getFlagGIS(this.getExt()) && csiGeoreferenziazione.canGeoreference(this.component);
        }

        #endregion

        /// <summary>
        /// Get length of polyline
        /// </summary>
        /// <returns></returns>
        public virtual double getLunghezza()
        {
            // Defaults to the 3D length, which includes the z differences.
            return getLunghezza(true);
        }
        /// <summary>
        /// Get length of polyline
        /// </summary>
        /// <returns></returns>
        public virtual double getLunghezza(bool b3D)
        {
            // Sums the segment lengths. For example, (0,0,0), (3,4,0), (3,4,12) give 5 + 12 = 17
            // in 3D and 5 in 2D. With no coordinates the result is 0.
            double lunghezza = 0;
            if (object.Equals(coords, null))
            {
                coords = loadCoords(0);
            }
            if (object.Equals(coords, null))
                return lunghezza;

            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D)
                {
                    lunghezza += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                }
                else
                {
                    lunghezza += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
                }
            }
            return lunghezza;
        }

        public double[] calcGeometry(point3D[] points) {
            // Only the x and y arrays are passed to geometry.calcGeometriaPolilinea, so z is
            // ignored; null input returns null.
            if (object.Equals(points, null)) {
                return null;
            }
            double[] x = new double[points.Length];
            double[] y = new double[points.Length];
            for (int i = 1; i <= points.Length; i++) {
                x[i - 1] = points[i - 1].x;
                y[i - 1] = points[i - 1].y;
            }
            return geometry.calcGeometriaPolilinea(x, y);
        }

        #region Coords helper
		/// <summary>
		/// Restituisce l'indice nel pline con le coordinate
		/// </summary>
		/// <param name="coords"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="eps"></param>
		/// <returns></returns>
		public int getIndexVertex(point3D[] coords, double x, double y, double eps)
		{
			// Esamina ogni vertice del poloigno
			if (object.Equals(coords, null) || coords.Length == 0)
			{
				return 0;
			}
			// Returns the first vertex, as a 1-based number, that lies within eps on both axes, a
			// square window rather than a circle; 0 means no match, and null or empty arrays also
			// give 0.
			for (int i = 1; i <= coords.Length; i++)
			{
                double diffx = 0;
                double diffy = 0;
                diffx = Math.Abs(coords[i - 1].x - x);
                diffy = Math.Abs(coords[i - 1].y - y);
                if (diffx <= eps && diffy <= eps)
                {
                    return i;
				}
			}
			return 0;
		}
		/// <summary>
		/// Restituisce l'indice nel pline del vertice più vicino alle coordinate
		/// </summary>
		/// <param name="coords"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public int getNearestVertex(point3D[] coords, double x, double y)
		{
			// Esamina ogni vertice del poloigno
			if (object.Equals(coords, null) || coords.Length == 0)
			{
				return 0;
			}
			// Linear scan that keeps the first of equally near vertices, because only a strictly
			// smaller distance replaces it; the result is 1-based and is 0 only for empty input.
			point3D pt = new point3D(x, y, 0);
			int index = 1;
			double dist = geometry.getDist(pt, coords[0], true);
			for (int i = 2; i <= coords.Length; i++)
			{
				double D = geometry.getDist(pt, coords[i-1], true);
				if (D < dist)
				{
					dist = D;
					index = i;
				}
			}
			return index;
		}
		/// <summary>
		/// Restituisce l'indice nel pline del vertice più vicino alle coordinate
		/// </summary>
		/// <param name="coords"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			// With bLocal the coordinates are used as given; otherwise the draw object's reference
			// origin is subtracted before the search.
			if (bLocal)
			{
				return getNearestVertex(coords, x, y);
			}
			csiObject drawObject = component.getDrawObject(mode.view);
			csiRifInfo rif = this.getRif(drawObject);
			return getNearestVertex(coords, x - rif.x, y - rif.y);
		}

        /// <summary>
        /// Restituisce la progressiva del punto di coordinate x,y correggendo la distanza percorsa della componente dovuta 
        /// alla distanza rispetto all'elemento.
        /// Calcola il versore e lo sposta con tale angolo.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bLocal"></param>
        /// <returns></returns>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            double prog = 0;
            // The nearest vertex's progressive is corrected by projecting the point's distance
            // from that vertex onto an adjacent segment direction; n is 0 only without
            // coordinates, and then the result is 0.
            int n = getNearestVertex(mode, this.loadCoords(mode.drawmode), x, y, bLocal);
            if (n == 0)
            {
                return prog;
            }
            double distDaElemento = geometry.getDist(x, y, coords[n - 1].x, coords[n - 1].y);
            double alfa = 0;
            if (n == 1)
            {
                // At the first vertex, the direction of the segment that follows sets the angle.
                alfa = geometry.calcAngle(coords[n - 1].x, coords[n - 1].y, coords[n].x, coords[n].y);
                prog = this.getProg(n, false) + distDaElemento * Math.Cos(alfa);
            }
            else if (n == this.getNumVertex())
            {
                // At the last vertex, the angle points back toward the previous vertex.
                alfa = geometry.calcAngle(coords[n - 1].x, coords[n - 1].y, coords[n - 2].x, coords[n - 2].y);
                prog = this.getProg(n, false) + distDaElemento * Math.Cos(alfa);
            }
            else
            {
                // At an inner vertex, the nearer neighbour decides which adjacent segment sets the
                // angle.
                double dist = geometry.getDist(x, y, coords[n - 2].x, coords[n - 2].y);
                if (geometry.getDist(x, y, coords[n].x, coords[n].y) < dist)
                {
                    alfa = geometry.calcAngle(coords[n - 1].x, coords[n - 1].y, coords[n].x, coords[n].y); // angolo o di rifrazione del segmento avanti
                }
                else
                {
                    alfa = geometry.calcAngle(coords[n - 1].x, coords[n - 1].y, coords[n - 2].x, coords[n - 2].y); // angolo o di incidenza del segmento indietro
                }
                prog = this.getProg(n, false) + distDaElemento * Math.Cos(alfa);
            }
            return prog;
        }

		/// <summary>
		/// Nuovo elemento  da questo vertice in poi (dmodifica questo elemento)
		/// </summary>
		/// <param name="i"></param>
		public void splitByVertex(csiDrawMode mode, int i)
		{
			// Clones this object and copies its data; the clone keeps vertices i to n and is
			// registered, and this object keeps 1 to i, so vertex i belongs to both. For example,
			// with 5 vertices and i = 3 the new element gets 3, 4, 5 and this keeps 1, 2, 3.
			csiElement e = (csiElement)clone();
			if (!object.Equals(e, null))
			{
				e.setDefault();
				e.copyFrom(this);
				e.coords = loadCoords(mode.drawmode);

				List<point3D> list = new List<point3D>();
				for (int n = i; n <= e.coords.Length; n++)
				{
					list.Add(new point3D(e.coords[n - 1]));
				}
				e.saveCoords(mode.drawmode, list.ToArray());
				component.addNewObject(e);

				list.Clear();
				for (int n = 1; n <= i; n++)
				{
					// Reads this object's cached coords, not the array loaded into the clone.
					list.Add(new point3D(coords[n - 1]));
				}
				this.saveCoords(mode.drawmode, list.ToArray());
			}
		}

		/// <summary>
		/// Restituisce vero se è il primo vertice
		/// </summary>
		/// <param name="coords"></param>
		/// <param name="i"></param>
		public bool isStartVertex(double x, double y)
		{
			double prec = 0.01;
			coords = this.loadCoords(0);
			if (object.Equals(coords, null) || coords.Length == 0)
			{
				return false;
			}
			// The first drawmode 0 vertex must match x and y within 0.01 on each axis.
			if (Math.Abs(coords[0].x - x) > prec || Math.Abs(coords[0].y - y) > prec)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Restituisce vero se è l'ultimo vertice
		/// </summary>
		/// <param name="coords"></param>
		/// <param name="i"></param>
		public bool isEndVertex(double x, double y)
		{
			double prec = 0.01;
			coords = this.loadCoords(0);
			if (object.Equals(coords, null) || coords.Length == 0)
			{
				return false;
			}
			// Same 0.01 test against the last drawmode 0 vertex.
			if (Math.Abs(coords[coords.Length - 1].x - x) > prec || Math.Abs(coords[coords.Length - 1].y - y) > prec)
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// Ritorna la rotazione in z del tratto precedente il vertice i
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public double getRotZVertex(int i, int pos)
        {
            // Angles are in degrees via Atan2: eDUE is the segment entering vertex i and eUNO the
            // one leaving it. For example, with (0,0), (1,0), (1,1), (2,1) and i = 2, eDUE is 0
            // and eUNO is 90, so pos 3 gives 90.
            double eUNO;
            double eDUE;
            eDUE = 0;
            eUNO = 0;

            if (object.Equals(coords, null))
            {
                coords = loadCoords(0);
            }
            // eDUE is computed only when at least one vertex follows i, so at the last vertex it
            // stays 0.
            if (i > 1 && coords.Length >= i+1) {
                eDUE = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
            }
            if (i < coords.Length)
            {
                eUNO = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI;
            }
            // pos 0 prefers the entering angle and falls back to the leaving one when it is 0; pos
            // 1 and pos 2 return each angle alone, and pos 3 returns their difference.
            if (pos == 0)
            {
                if (eDUE != 0) return eDUE;
                if (eUNO != 0) return eUNO;
            }
            else if (pos == 1) return eDUE;
            else if (pos == 2) return eUNO;
            else if (pos == 3)
            {
                return eUNO - eDUE;
            }

            return 0;
        }
        public point3D getFirstVertex()
        {
            // The vertex accessors load drawmode 0 only when the cache is null; otherwise they
            // reuse whatever coords was last loaded.
            if (object.Equals(coords, null))
            {
                coords = loadCoords(0);
            }
            if (object.Equals(coords, null))
                return null;
            return coords[0];
        }
        public point3D getLastVertex()
        {
            if (object.Equals(coords, null))
            {
                coords = loadCoords(0);
            }
            if (object.Equals(coords, null))
                return null;
            return coords[coords.Length - 1];
        }
        public point3D getVertex(int i)
        {
            if (object.Equals(coords, null))
            {
                coords = loadCoords(0);
            }
            if (object.Equals(coords, null))
                return null;
            // i is 1-based.
            return coords[i - 1];
        }
        public int getNumVertex()
        {
            if (object.Equals(coords, null))
            {
                coords = loadCoords(0);
            }
            if (object.Equals(coords, null))
            {
                return 0;
            }
            return coords.Length;
        }
        /// <summary>
        /// Hook called after expandVertex with the vertex count from before the expansion; it does
        /// nothing here.
        /// </summary>
        public virtual void onExpandVertex(int numVertexBefore)
        {
        }
        /// <summary>
		/// Infittisce il poliline
		/// </summary>
		/// <param name="coords"></param>
		/// <returns></returns>
		public void expandVertex()
        {
            List<point3D> list = new List<point3D>();

            coords = this.loadCoords(0);
            int numVertexBefore = coords.Length;

			// Adds each segment's midpoint, so n vertices become 2n - 1. For example, (0,0,0),
			// (10,0,0) gain (5,0,0).
			for (int i = 1; i <= coords.Length; i++)
			{
				if (i < coords.Length)
				{
					point3D p1 = coords[i - 1];
					point3D p2 = coords[i];
					point3D p3 = new point3D(((p1.x + p2.x) / 2), ((p1.y + p2.y) / 2), ((p1.z + p2.z) / 2));
					list.Add(p1);
					list.Add(p3);
				}
				else
				{
					list.Add(coords[i - 1]);
                }
			}
            saveCoords(0, list.ToArray());
            // The hook runs after the save, so an override sees the expanded geometry in the row.
            onExpandVertex(numVertexBefore);
        }
		/// <summary>
		/// Dalla distanza al vertice
		/// </summary>
		/// <param name="coords"></param>
		/// <param name="i"></param>
		/// <returns></returns>
		public double getProg(int v, bool b3D)
		{
			// Progressive at the 1-based vertex v, summing segment lengths up to it; v = 1 gives
			// 0, and a v beyond the count gives the total length.
			double prog = 0;
			if (object.Equals(coords, null))
			{
				coords = this.loadCoords(0);
			}
			for (int i = 1; i <= coords.Length; i++)
			{
				if (i > 1)
				{
					prog += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
				}
				if (i == v)
				{
					break;
				}
			}
			return prog;
		}

		/// <summary>
		/// Restituisce il numero del vertice dalla sua progressiva
		/// </summary>
		/// <param name="prog"></param>
		/// <returns></returns>
		public int getVertexByProg(double prog, bool b3D)
		{
			// Returns the first vertex whose progressive is within geometry.PREC of prog, or 0
			// when none is; it uses the cached coords and does not load them.
			double progr = 0;
			for (int i = 1; i <= coords.Length; i++)
			{
				if (i > 1)
				{
					progr += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
				}
				if (Math.Abs(prog - progr) < geometry.PREC)//Aggiunta di elementi in questo ordine per problemi di arrotondamento
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Sostituzione
		/// </summary>
		/// <param name="prog"></param>
		/// <param name="b3D"></param>
		/// <returns></returns>
		public point3D getPointByProg(double prog, bool b3D)
		{
			// Finds the first vertex whose progressive exceeds prog and interpolates along the
			// segment before it. For example, (0,0), (10,0), (10,10) with prog 15 stop at vertex 3
			// (progressive 20) and give (10,5).
			double progr = 0;
			for (int i = 1; i <= coords.Length; i++)
			{
				if (i > 1)
				{
					progr += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
				}
				// Aggiunta il segno in quanto a fine ciclo qualora il prog sia superiore al progressivo totale della retta, ritorna le
				// coordinate del primo vertice del ciclo precedente
				if (progr - prog > 0)
				{
					double progReale = prog - getProg(i - 1, b3D);
					point3D pt = new point3D(0, 0);
					double alfa = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);
					pt.x = (coords[i - 2].x + (progReale) * Math.Cos(alfa));
					pt.y = (coords[i - 2].y + (progReale) * Math.Sin(alfa));
					return pt;
				}
			}
			return new point3D(coords[0].x, coords[0].y, 0);
		}

		public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
		{
			List<string> list = new List<string>();
			if (!object.Equals(elements, null))
			{
				// Lists elements, except the one named excludeName, whose start (prefix "I.") or
				// end (prefix "E.") matches pt within prec in 2D; when both ends match, the start
				// wins. Each element's coords is reloaded from drawmode 0 along the way.
				for (int i = 1; i <= elements.Length; i++)
				{
					csiElement e = (csiElement)elements[i - 1];
					if (!e.Nome.Equals(excludeName))
					{
						e.coords = e.loadCoords(0);
						if (e.coords[0].Equal2D(pt, prec))
						{
							list.Add("I." + e.getName());
						}
						else if (e.coords[e.coords.Length - 1].Equal2D(pt, prec))
						{
							list.Add("E." + e.getName());
						}
					}
				}
			}
			return list.ToArray();
		}

        #endregion

        public virtual int getTypeVertex() {
            // Type code for the vertex rows used by makeVertex, showVertex, drawVertex and the -4
            // action.
            return 154;
        }

		public virtual void makeVertex()
		{
			csiRifInfo rif = this.getRif();
			coords = this.loadCoords(0);
			// Adds one csiVertice row per vertex, named Nome.i and linked to this object with its
			// 1-based position; absolute positions are divided by 100, so rif.x 0 and x 2500 give
			// X 25. Existing rows are not cleared here.
			for (int i = 1; i <= coords.Length; i++)
			{
				csiVertice vertex = new csiVertice(component);
				vertex.createDataRow();
				vertex.setDefault();
				vertex.Tipologia = component.getDefaultTipologia(vertex.csiType()).Nome;
				vertex.Link = getLink();
				vertex.LinkPos = i.ToString();
				vertex.Nome = this.Nome + "." + i.ToString();
				vertex.X = (rif.x + coords[i - 1].x) / 100;
				vertex.Y = (rif.y + coords[i - 1].y) / 100;
				component.addNewObject(vertex);
			}
		}

		public virtual void showVertex()
		{
			csiActionCommand c = new csiActionCommand(component, this);
			// Opens a table of vertex-type rows titled with this object's display name and Nome.
			c.cmd = 1;
			c.ot_type = this.getTypeVertex();
			c.title = "Vertici di " + this.objectGoodName() + "." + this.Nome;
			component.switchCommand(c);
		}
		public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
		{
			// Draws the vertex rows by position 1 to nel; with bOnlyInternal the first and last
			// are skipped, and fewer than two rows draw nothing.
			int nel = component.getDataCount(this.getTypeVertex());
			if (nel <= 1)
				return;
			int jStart = 1;
			int jEnd = nel;
			if (bOnlyInternal)
			{
				jStart = 2;
				jEnd = nel - 1;
			}
			for (int j = jStart; j <= jEnd; j++)
			{
				csiVertice v = (csiVertice)component.getObject(this.getTypeVertex(), j);
				v.draw(mode);
			}
		}

        public override point3D getBasePoint()
        {
            // The base point is the first vertex, read through the X, Y and Z getters.
            return new point3D(this.X, this.Y, this.Z);
        }
        public virtual void OnChangeBasePoint() {
            // Marks the object for redraw after the X, Y or Z setters have moved the polyline.
            UpdateDraw = true;
        }
        public double[] getBounds() {
            // The ±1e10 starting values mean an empty array returns a minimum above its maximum;
            // the order is minx, miny, maxx, maxy.
            double minx = 1e10, miny = 1e10, maxx = -1e10, maxy = -1e10;

            coords = this.loadCoords(0);
            foreach (point3D coord in coords) {
                if (coord.x < minx) minx = coord.x;
                if (coord.x > maxx) maxx = coord.x;
                if (coord.y < miny) miny = coord.y;
                if (coord.y > maxy) maxy = coord.y;
            }
            return new double[] { minx, miny, maxx, maxy };
        }
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            UpdateDraw = true;
        }
        public double[] getScabParams() {
            // Four values, with Scabrezza in second place between the constants 70, 100 and 150.
            return new double[] { 70, Scabrezza, 100, 150 };
        }
        public double[] getSezParams() {
            // Altezza and Larghezza, each divided by 1000.
            return new double[] { Altezza / 1000, Larghezza / 1000 };
        }
        public double[] getDefParams() {
            double[] rif = new double[] { 0, 1 , 0, 0 };
            double area = 0, phi = 0, wp = 0, tr = 0;

            // Combines objects of type 1004 whose Recapito is this segment's Origine: areas are
            // summed, Phi is weighted by area, and Wp and Tr are plain averages. For example,
            // areas 2 and 3 with Phi 0.5 and 0.8 give (1 + 2.4) / 5 = 0.68.
            csiObject[] allbac = component.getObjects(1004, "Recapito", this.Origine);
            if ((allbac != null) && (allbac.Length > 0))
            {
                csiRDBacino bac;
                for (int i = 1; i <= allbac.Length; i++) {
                    bac = allbac[i - 1] as csiRDBacino;
                    area += bac.Area;
                    phi += bac.Area * bac.Phi;
                    wp += bac.Wp;
                    tr += bac.Tr;
                }
                // With a total area of 0 the sums are returned without dividing; with no matches
                // the result is 0, 0, 0, 0, since phi replaces the starting 1.
                if (area > 0) {
                    phi = phi / area;
                    wp = wp / allbac.Length;
                    tr = tr / allbac.Length;
                }
            }
            rif[0] = area;
            rif[1] = phi;
            rif[2] = wp;
            rif[3] = tr;
            return rif;
        }
        public double getPendenza()
        {
            // Slope in percent: 10 and 9.5 over 50 m give 0.5 / 50 * 100 = 1 %. A Lunghezza of 0
            // gives infinity or NaN under double arithmetic.
            return (Qini - Qend) / this.Lunghezza * 100;
        }
        public double getQt(double prog) {
            double qt = 0;

            csiRDNodo rnd = (csiRDNodo)getNode1();
            if (rnd != null)
            {
                // Start node elevation minus prog times the slope fraction; 0 when the Origine
                // node is missing.
                qt = rnd.Elevazione - prog * Pendenza / 100;
            }
            return qt;
        }
        public double getQp(double prog)
        {
            return Qini + prog * Pendenza / 100;
        }
        public double getHProgetto()
        {
            return Altezza;
        }
        public double getTiranteIdrico(double prog)
        {
            // Ignores prog and returns the single stored Resh for the whole segment.
            return Resh;
        }
        public string getSezIdrForma() {
            return this.Forma;
        }
        public double[] getSezIdrParameters() {
            return new double[] { Altezza, Larghezza, PendSponde };
        }
        public void setSezIdr(string forma, double[] parameters) {
            this.Forma = forma;
            // Parameters are positional: height, then width, then side slope. Missing trailing
            // entries leave those fields unchanged, and null or empty input changes only Forma.
            if ((parameters != null) && (parameters.Length > 0)) {
                this.Altezza = parameters[0];
                if (parameters.Length > 1) {
                    this.Larghezza = parameters[1];
                }
                if (parameters.Length > 2)
                {
                    this.PendSponde = parameters[2];
                }
            }
        }
        #region PROPRIETA'

      
        [Category(catGenerale), Description("Nome"), Json(true), Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // The new name is written only when checkPrimaryKey accepts it; otherwise
                // showPrimaryKey is called and the old name stays.
                if (checkPrimaryKey("Nome", value))
                {
                    setVar("Nome", value);
                }
                else
                {
                    showPrimaryKey("Nome");
                }
            }
        }

        [Category(catGenerale), Description("Stile")]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile
        {
            get {
                // Before the static style list is filled, the getter returns "(non assegnato)";
                // init fills the list before it reads Stile.
                if (_ListofStili != null)
                {
                    return getCheckString("Stile", _ListofStili[0]);
                }
                return "(non assegnato)";
            }
            set {
                setVar("Stile", value);
                redraw();
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Origine")]
        [Category(catGenerale)]
        public string Origine
            {
            // Plain name reference with no validation; setLocation, add and the node selector in
            // find are what fill it.
            get {return getVarS("Origine");}
            set { setVar("Origine", value);}
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Recapito")]
        [Category(catGenerale)]
        public string Recapito
        {
             get {return getVarS("Recapito");}
             set { setVar("Recapito", value);}
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Length of the conduit")]
        [Category(catGenerale)]
        public double Lunghezza
        {
            // Overwritten by the measured polyline length in setLocation when the network's
            // LungCalcAutom is on.
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

		#region PUNTO BASE

        [SdM(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Coordinata relativa X del punto base")]
        [Category(catPosizione), Position(0,-1,0)]
        [Extended(true)]
        public double X
        {
			// Loads the drawmode 0 coordinates if none are cached and returns the first vertex's
			// x, or 0 when there is no geometry.
			get {
				if (object.Equals(coords, null)) { 
					coords = this.loadCoords(0);
				}
				if (object.Equals(coords, null)) {
					return 0;
				}
				if (coords.Length == 0)
				{
					return 0;
				}
				return coords[0].x;
			}
			set {
  				if (object.Equals(coords, null)) { 
					coords = this.loadCoords(0);
				}
				if (object.Equals(coords, null)) {
					return;
				}
				if (coords.Length == 0)
				{
					return;
				}

                // Translates every vertex by the difference from the first vertex, then saves in
                // drawmode 0. For example, setting X to 150 when the first x is 100 moves all
                // vertices by +50.
                double deltaX = value - coords[0].x;

                foreach (point3D p in coords)
                {
                    p.x = p.x + deltaX;
                }

                this.saveCoords(0, coords);
                this.OnChangeBasePoint();
			}
		}
        [SdM(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Coordinata relativa Y del punto base")]
		[Category(catPosizione), Position(0,-1,0)]
        [Extended(true)]
        public double Y
        {
			get {
				if (object.Equals(coords, null)) {
					coords = this.loadCoords(0);
				}
				if (object.Equals(coords, null)) {
					return 0;
				}
				if (coords.Length == 0) {
					return 0;
				}
				return coords[0].y;
			}
			set {
				if (object.Equals(coords, null)) {
					coords = this.loadCoords(0);
				}
				if (object.Equals(coords, null)) {
					return;
				}
				if (coords.Length == 0)
				{
					return;
				}

                // The same translation on the y axis: every vertex moves by value minus the first
                // y.
                double deltaY = value - coords[0].y;

                foreach (point3D p in coords)
                {
                    p.y = p.y + deltaY;
                }

                this.saveCoords(0, coords);
                this.OnChangeBasePoint();
            }
		}
		[Description("Coordinata relativa Z del punto base")]
		[Category(catPosizione), Position(0,-1,0)]
		[Extended(true)]
		public double Z
		{
			get
			{
				if (object.Equals(coords, null))
				{
					coords = this.loadCoords(0);
				}
				if (object.Equals(coords, null))
				{
					return 0;
				}
				if (coords.Length == 0)
				{
					return 0;
				}
				return coords[0].z;
			}
			set
			{
				if (object.Equals(coords, null))
				{
					coords = this.loadCoords(0);
				}
				if (object.Equals(coords, null))
				{
					return;
				}
				if (coords.Length == 0)
				{
					return;
				}
                // The same translation on the z axis, so Z changes the whole polyline's height.
                double deltaZ = value - coords[0].z;

                foreach (point3D p in coords)
                {
                    p.z = p.z + deltaZ;
                }

                this.saveCoords(0, coords);
                this.OnChangeBasePoint();
            }
		}
		[SdM(uSdM.cm, uSdM.inch)]
		[Description("Coordinate assolute del punto base")]
		[Category(catPosizione), Position(0,-1,0)]
		[Extended(true)]
		[Browsable(false)]
		public string PuntoBase
		{
			get {
                // Absolute base point as text: the relative X, Y and Z plus the origin of the
                // reference found at that position, with two decimals.
                csiRifInfo rif = getRif();
                csiRifInfo rif2 = getRif(rif.x + X, rif.y + Y);
                double xc = rif2.x + X;
                double yc = rif2.y + Y;
                double zc = rif2.z + Z;
                return "(" + xc.ToString("0.00") + "," + yc.ToString("0.00") + "," + zc.ToString("0.00") + ")";
            }
		}
		#endregion

		#region ALTRO
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Coordinate")]
        [Category("C) Geometria"), Position(0,1,0)]
        [Extended(true)]
        [Json(true)]
        public point3D[] Coordinate
        {
            get { 
				// Read-only; every read parses the drawmode 0 string again and refreshes the
				// cache.
				return loadCoords(0);
            }
        }
		
		[Description("Tipo")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false,false)]
		public string Tipo
		{
			// Falls back to "collettore" through getCheckString.
			get { return getCheckString("Tipo", _ListofTipo[0]); }
			set { setVar("Tipo", value); }
		}
		
		[Editor(typeof(edsSezIdrEditor), typeof(UITypeEditor))]
		[Description("Forma della sezione trasversale")]
		[Category(catGenerale)]
		[Refresh(true, false,false)]
		public string Forma
		{
			// Checked against the shared shape list SWMM._ListofShapesRD, the same list
			// objStringConverter offers.
			get { return getCheckString("Forma", SWMM._ListofShapesRD); }
			set { setVar("Forma", value); }
		}
		
		[Description("coefficiente di scabrezza di Manning")]
		[Category(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(3)]
		public double Scabrezza
        {
            // init replaces a stored 0 with 100, and createSez passes this value to every section.
            get { return getVarD("Scabrezza"); }
            set { setVar("Scabrezza", value); }
        }

        #endregion

        #region POSIZIONE
        [Description("Quota iniziale nell'origine")]
        [DisplayName("Quota iniziale")]
        [Category(catPosizione)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qini
        {
            get { return getVarD("Qini"); }
            set { setVar("Qini", value); }
        }
        [Description("Quota finale nel recapito")]
        [DisplayName("Quota finale")]
        [Category(catPosizione)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qend
        {
            get { return getVarD("Qend"); }
            set { setVar("Qend", value); }
        }
		#endregion

		#region GEOMETRIA
		[Description("Pendenza in %")]
		[DisplayName("Pendenza %")]
		[Category(catPosizione)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pendenza
		{
			get
			{
				// Each read recomputes the slope from Qini, Qend and Lunghezza, stores it in the
				// row through setVarD and returns that call's result.
				return setVarD("Pendenza", getPendenza());
			}
		}
		
		[Description("Altezza")]
        [Category(catGeometria)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }
        [Description("Larghezza")]
        [Category(catGeometria)]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }
        [Description("Pendenza sponde h/v")]
        [DisplayName("Pendenza sponde")]
        [Category(catGeometria)]
        public double PendSponde
        {
            get { return getVarD("PendSponde"); }
            set { setVar("PendSponde", value); }
        }
        #endregion

        #region RISULTATI
		[Description("Portata massima")]
		[DisplayName("Portata massima")]
        [Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Qmax
        {
            // Read-only here; recalc writes it through setVar.
            get { return getVarD("Qmax"); }
        }
		[Description("Portata")]
		[DisplayName("Portata")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ResQ
        {
            // The simulation results are read-only in this class; getChartData and the tooltip
            // read them.
            get { return getVarD("ResQ"); }
        }

		[Description("Velocità")]
		[DisplayName("Velocità")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ResV
        {
            get { return getVarD("ResV"); }
        }

		[Description("Tirante idrico")]
		[DisplayName("Tirante idrico")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Resh
        {
            get { return getVarD("Resh"); }
        }

		[Description("Volume")]
		[DisplayName("Volume")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ResVol
        {
            get { return getVarD("ResVol"); }
        }
        #endregion

        #endregion

        /// <summary>
        /// Converti per offrire lista valori possibili
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Supported and exclusive standard values turn the grid field into a fixed drop-down
            /// list.
            /// </summary>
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
                // The list is chosen by property name; Stile uses the static list filled by init,
                // and any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Stile"))
                {
                    return new StandardValuesCollection(_ListofStili);
                }
                else if (context.PropertyDescriptor.Name.Equals("Forma"))
                {
                    return new StandardValuesCollection(SWMM._ListofShapesRD);
                }else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new StandardValuesCollection(_ListofTipo);
                }
                return null;
            }
        }
    }
 }
