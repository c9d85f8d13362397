using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing.Design;
using Newtonsoft.Json;

namespace selbeZa
{
    /// <summary>
    /// Base class for the polyline elements: overridable hooks such as getTipiOrigine,
    /// getTipoElementiInterni, getNumSalti and getZini return empty lists or zeros here, so the
    /// origin/recipient linking, internal-element handling and drop handling below only do work
    /// when a subclass supplies values.
    /// </summary>
    public class csiEMTrasporto : csiDistributionElement, ICsiPolyline
    {
        /// <summary>
        /// Static, so the reference that draw computes with getRif(parent) in draw modes 0 and 4
        /// when it is null is then shared by every instance until initStatic sets it back to null.
        /// </summary>
        public static csiRifInfo rif = null;
        /// <summary>
        /// Shared territory object used for every terrain z lookup; init reloads it when it is null
        /// or when the active file name no longer matches _fileNamePrjTerritorio.
        /// </summary>
        public static csiTerritorio territorio = null;
        /// <summary>
        /// Active file name the cached territorio was loaded for; compared in init to detect a
        /// project change.
        /// </summary>
        public static string _fileNamePrjTerritorio = "";
        /// <summary>
        /// Static display options: draw copies them from the view option object when the drawn
        /// parent has this element's type, and csiViewOption starts from StileVertice; makeVertex
        /// applies StileVertice to each vertex it creates.
        /// </summary>
        public static bool bVisualizzaVertici = false;
        public static string StileVertice = "StileVertice";
        /// <summary>
        /// Gates the "Disegna 3D" entry in getCommands, together with the View3D.Disable
        /// configuration value.
        /// </summary>
        public static bool bDisegna3D;
        /// <summary>
        /// Prompt defaults kept as text; makeSezioni and addSezione show them and overwrite them
        /// with the answer, so the last answer becomes the next default for every instance.
        /// </summary>
        public static string strLen = "20";
        public static string strNpunti = "2";
        public static bool bLengthAutom = true;
        public static bool bPendAutom = true;
        public bool bRecalcQuote = true;
        /// <summary>
        /// Planimetric tolerance used by getNota to match a note position, by splitByProg for the
        /// split, and by "Disegna sezione" to snap a click to a vertex.
        /// </summary>
        public static double tolleranzaXYselezione = 1;
        public static double tolleranzaXYcalcolo = 0.1;
        public const string catDatiSimul = "S.1) Dati Simulazione";
        public const string catRisultatiSimul = "S.2) Risultati Simulazione";
        public const string catBilancioSimul = "S.3) Bilancio Simulazione";
        public csiSezioneTracciato sezioneTracciato = null;
        public int curPoint = 0;
        public double[] _affondamenti = null;
        public csiObject[] elemEsterni = null;
        /// <summary>
        /// Cache of linked internal objects: draw and removeFromDraw fill it only when it is null,
        /// while checkElementiInterni, onRemoving and onExpandVertex overwrite it; after the
        /// per-type loops of the last two it holds only the last type's objects.
        /// </summary>
        public csiObject[] elemInterni = null;
        /// <summary>
        /// Value lists shown by objStringConverter and enforced by the Origine and Recapito getters
        /// when bImpianti is true; null disables the check.
        /// </summary>
        public static string[] _ListofOrigini = null;
        public static string[] _ListofRecapiti = null;
        /// <summary>
        /// When non-null, drawProfilo takes the colour and pen style of each drawn line from it
        /// instead of the current CAD colour.
        /// </summary>
        public csiProfilo.ViewOption profiloViewOptions = null;
        /// <summary>
        /// Profile points scaled into drawing coordinates by the last drawProfilo call; every
        /// profile line is drawn from this array.
        /// </summary>
        public point3D[] rifcoords = null;
        /// <summary>
        /// Set by drawProfilo to the profile object currently drawn in the CAD view, when that
        /// object has the profile type.
        /// </summary>
        public static csiProfilo currentProfilo = null;
        /// <summary>
        /// When true, enables origin/recipient validation in getCheck, auto-linking in setLocation,
        /// the swap in invertVertex and list enforcement in the Origine and Recapito getters.
        /// </summary>
        protected bool bImpianti = false;

        public csiEMTrasporto(csiComponent component) : base(component)
        {
        }

        public csiEMTrasporto(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// With bInit true the constructor also runs init after the base constructor, so the
        /// territory cache is ready before first use.
        /// </summary>
        public csiEMTrasporto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit) init();
        }

        /// <summary>
        /// Base initialisation runs first; the territory is then fetched as object 1 of the
        /// territory type and cached statically with the file name it belongs to.
        /// </summary>
        public override void init()
        {
            base.init();

            // Reloads only on a null cache or a different active file, so repeated init calls
            // within one project reuse the same object.
            if (territorio == null || !_fileNamePrjTerritorio.Equals(component.getActiveFileName(0)))
            {
                territorio = (csiTerritorio)component.getObject(OT.OT_TERRITORIO, 1);
                _fileNamePrjTerritorio = component.getActiveFileName(0);
            }
        }

        /// <summary>
        /// Clears both static caches, so the next init reloads the territory and the next plan or
        /// layout draw recomputes the reference.
        /// </summary>
        public override void initStatic()
        {            
            territorio = null;
            rif = null;
        }

        /// <summary>
        /// Maps the two property names to their default library paths; any other name falls through
        /// to the base class.
        /// </summary>
        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("TipologiaScavo")) return "Territorio.sezioniscavo";
            else if (tipo.Equals("Terreno")) return "Territorio.terreni";
            else
                return base.getDefaultClass(tipo);
        }

        /// <summary>
        /// Order matters: base defaults first, then copyFrom overwrites them with the values of the
        /// type's template object, then the next free name is assigned so the copy does not keep
        /// the template's name.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override String objectName() { return "EMTrasporto"; }

        public override int csiType() { return OT.OT_TRASPORTO; }

        public override int csiParent() { return OT.OT_TERRITORIO; }

        public override string[] csiParentRelation() { return new String[] { "$ID", "1" }; }

        /// <summary>
        /// Section type passed to every section created by makeSezioni, addSezione and
        /// addSezioneTracciato; empty here.
        /// </summary>
        public virtual string getSezioneTipo()
        {
            return "";
        }
        /// <summary>
        /// The element is linear in plan, profile, schema, map and 3D views; any other view name
        /// gets an empty geometry type.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta") || viewtype.Equals("profilo") || viewtype.Equals("schema") || viewtype.Equals("mappa") || viewtype.Equals("3D"))
                return "lineare";
            else
                return "";
        }

        /// <summary>
        /// These labels must match the texts tested in newGraphObject and setLocation: "Crea da
        /// polilinee" is checked as a prefix, so both polyline options take that path, and "3D" in
        /// the query selects the 3D import.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            if (drawmode == 0)
                return new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno", "Crea da polilinee", "Crea da polilinee 3D" };
            else
                return new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno" };
        }

        /// <summary>
        /// Builds a fresh option object each time, seeded from the static flag; draw reads the
        /// edited values back from mode.viewObjectOptions.
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            csiViewOption vo = new csiViewOption();
            vo.VisualizzaVerticiInterni = bVisualizzaVertici;

            return vo;
        }

        /// <summary>
        /// Property-grid object for the element's view options; the attributes give the labels and
        /// categories shown to the user.
        /// </summary>
        public class csiViewOption
        {
            public bool _VisualizzaVerticiInterni = false;
            public string _StileVertice = "";

            /// <summary>
            /// Starts the style from the static StileVertice, so the grid shows the last style
            /// applied by draw.
            /// </summary>
            public csiViewOption()
            {
                _StileVertice = csiEMTrasporto.StileVertice;
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza vertici interni")]
            [Description("Visualizza i vertici interni")]
            [Category("B) Planimetria")]
            public bool VisualizzaVerticiInterni
            {
                get { return _VisualizzaVerticiInterni; }
                set { _VisualizzaVerticiInterni = value; }
            }


            [Description("Stile applicato al vertice")]
            [Category("A) Generale")]
            public string StileVertice
            {
                get { return _StileVertice; }
                set { _StileVertice = value; }
            }

        }

        /// <summary>
        /// Runs the base check first and returns its failure unchanged; the extra checks run only
        /// with bImpianti and in verify mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode )
        {
            csiCheck ret = base.getCheck(mode);

            if (!ret.bResult) 
                return ret;

            if (bImpianti)
            {
                // "(non assegnato)" is treated like an empty value; note that reading Origine may
                // first replace an unlisted value with the first list entry.
                if (mode == checkMode.verify && (Origine.Equals("") || Origine.Equals("(non assegnato)")))
                    return csiCheck.getFalse("Origine mancante");

                if (mode == checkMode.verify && (Recapito.Equals("") || Recapito.Equals("(non assegnato)")))
                    return csiCheck.getFalse("Recapito mancante");

                // An element whose origin and recipient are the same name fails verification.
                if (mode == checkMode.verify && Origine.Equals(Recapito))
                    return csiCheck.getFalse("Origine e recapito coincidono");
            }

            return csiCheck.getTrue();
        }

        /// <summary>
        /// csiObj must be a csiEMTrasporto: otherwise the as-cast yields null and reading Tipologia
        /// throws a NullReferenceException.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiEMTrasporto obj = csiObj as csiEMTrasporto;
            Tipologia = obj.Tipologia;
        }

        /// <summary>
        /// Both overloads return the same fixed reference info, independent of any point, so
        /// coordinates in setLocation are shifted by these fixed values.
        /// </summary>
        public override csiRifInfo getRif()
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        /// <summary>
        /// Adds X, Y, Z and rotZ to the base hidden list; Piano is also hidden unless the extension
        /// is "reflux" or "meteor".
        /// </summary>
        public override String[] getHideProperties()
        {
            List<String> names = new List<String>(base.getHideProperties());
            names.AddRange(new String[] { "X", "Y", "Z", "rotZ" });
            if (!getExt().Equals("reflux") && !getExt().Equals("meteor"))
                names.Add("Piano");
            return names.ToArray();
        }

        /// <summary>
        /// True only when the application GIS flag for this extension is set and the component can
        /// be georeferenced.
        /// </summary>
        public override bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }
        /// <summary>
        /// Both sync methods pass the current coords array; coords must already be loaded.
        /// </summary>
        public override void updateObjByGIS()
        {
            csiGeoreferenziazione.updateObjByGIS(component, this, coords);
        }

        public override void updateObjByCAD()
        {
            csiGeoreferenziazione.updateObjByCAD(component, this, coords);
        }

        public override bool useTags()
        {
            return true;
        }

        /// <summary>
        /// Escapes text for a single-quoted filter literal by doubling quotes: "a'b" becomes
        /// "a''b"; null becomes an empty string.
        /// </summary>
        private static string escapeFiltro(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// Two paths: the polyline options start a multi-selection command, every other option
        /// starts a line-drawing command on a prepared template object; the return value is false
        /// when switchCommand returns a command and true when it returns null.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            if (req != null && req.query.StartsWith("Crea da polilinee"))
            {
                // The request travels with the command, so the object created afterwards can read
                // its query.
                csiActionCommand ac = new csiActionCommand();
                ac.cmd = 120;
                ac.target = req.view;
                ac.ot_type = csiType();
                ac.component = component;
                ac.req = req;
                csiActionCommand ret = component.switchCommand(req.view, ac);

                // esegue un comando multiselezione che al termine richiama un comando che crea l'oggetto
                // in base alla proprio query
                if (ret != null)
                    return false;
                else
                    return true;
            }
            else
            {
                // innesco il comando assegnato
                csiActionCommand ac = new csiActionCommand();
                ac.cmd = 16; // disegna linea di progetto
                ac.target = req.view;
                // The template object at index 0 of the type gets a fresh data row and defaults,
                // so the new element starts from defaults rather than from this instance.
                ac.csiObj = component.getObject(csiType(), 0);
                ac.csiObj.createDataRow();
                ac.csiObj.setDefault();
                // A Tipologia of "(non assegnato)" or "0" is replaced by the component's default
                // tipologia name when one exists; otherwise it stays unassigned.
                if (ac.csiObj.getVarS("Tipologia").Equals("(non assegnato)") || ac.csiObj.getVarS("Tipologia").Equals("0"))
                {
                    csiTipologia ct = component.getDefaultTipologia(csiType());
                    string defTipologia = "";
                    if (ct != null)
                    {
                        defTipologia = ct.Nome;
                        ac.csiObj.setVar("Tipologia", defTipologia);
                    }
                }
                // Gives this instance the style named after objectName() when its style is empty
                // or unassigned.
                if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
                    Stile = objectName();
                // A zero gradient is replaced by 1 so the drawn element starts with a non-zero
                // pendenza.
                if (ac.csiObj.getVarD("pendenza") == 0)
                    ac.csiObj.setVar("pendenza", 1);
                ac.ot_type = csiType();
                ac.component = component;
                // bQuery tells setLocation to branch on req.query; req.ac links the request back
                // to its command.
                req.bQuery = true;
                ac.req = req;
                req.ac = ac;

                // The request is also kept in the static csiProduct.req before the hooks run.
                csiProduct.req = req;
                if (ac != null && ac.csiObj != null)
                    ac.csiObj.onBeforeGraphCreate(req);

                // onAfterGraphCreate runs on both outcomes, so the before/after hooks always come
                // in pairs once the command is switched.
                if (component.switchCommand(req.view, ac) != null)
                {
                    if (ac != null && ac.csiObj != null)
                        ac.csiObj.onAfterGraphCreate(req);
                    return false;
                }
                else
                {
                    if (ac != null && ac.csiObj != null)
                        ac.csiObj.onAfterGraphCreate(req);
                    return true;
                }
            }
        }

        /// <summary>
        /// Receives the picked points for a draw mode, converts them to stored vertices and sets
        /// elevations; plan and map modes (0, 10) create geometry, mode 4 stores flat schema
        /// geometry, mode 2 edits depths from a profile view. Always returns true.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            point3D[] pt = null;
            // The object drawn in the view; it must be non-null in modes 0 and 10, where its type
            // is read.
            csiObject parent = component.getDrawObject(mode.view);
            csiRifInfo ri = getRif();
            if (mode.drawmode == 0 || mode.drawmode == 10)
            {
                {
                    if (parent.csiType() == OT.OT_PIANO)
                        Piano = parent.getName();

                    // Default vertex z used by the 2D polyline import and by the fallback
                    // initQuote call; getZini returns 1 unless overridden.
                    double defZini = getZini();

                    pt = new point3D[X.Length];
                    // The sum of the Z values decides whether a polyline is treated as 3D: all
                    // zeros, or values that cancel out, fall back to the 2D path.
                    double sommaZ = 0;
                    if (Z != null)
                    {
                        foreach (double dem in Z)
                            sommaZ += dem;
                    }

                    if (req != null && req.bQuery && req.query.StartsWith("Crea da polilinee"))
                    {
                        // 3D import needs non-zero Z, "3D" in the query and a loaded territory;
                        // otherwise the 2D import gives every vertex the constant defZini.
                        if (Z != null && sommaZ != 0 && req.query.Contains("3D") && territorio != null)
                        {
                            for (int i = 1; i <= X.Length; i++)
                            {
                                // ri.z is overwritten with the terrain z under each vertex, and
                                // the stored z is the polyline Z minus that terrain z, so each
                                // vertex keeps its own offset.
                                ri.z = territorio.getZ(X[i - 1] - ri.x, Y[i - 1] - ri.y, uSdM.m, false);
                                pt[i - 1] = new point3D(X[i - 1] - ri.x, Y[i - 1] - ri.y, Z[i - 1] - ri.z);
                            }
                            saveCoords(mode.drawmode, pt);
                        }
                        else
                        {
                            for (int i = 1; i <= X.Length; i++)
                                    pt[i - 1] = new point3D(X[i - 1] - ri.x, Y[i - 1] - ri.y, defZini);
                            saveCoords(mode.drawmode, pt);
                        }
                    }
                    else
                    {
                        // Interactive drawing: vertices are saved with z 0 first, then synced to
                        // GIS or CAD, then the chosen option fills the z values.
                        for (int i = 1; i <= X.Length; i++)
                            pt[i - 1] = new point3D(X[i - 1] - ri.x, Y[i - 1] - ri.y, 0);
                        saveCoords(mode.drawmode, pt);

                        // In plan mode the CAD-to-GIS sync only runs when isGis() is true; in map
                        // mode the GIS-to-CAD sync always runs.
                        if (mode.drawmode == 0)
                        {
                            if (isGis())
                                csiGeoreferenziazione.updateObjByCAD(component, this, pt);
                        }
                        else if (mode.drawmode == 10)
                            csiGeoreferenziazione.updateObjByGIS(component, this, pt);

                        // inserisco la quota del terreno
                        if (req != null && req.bQuery && req.query.Equals("Crea con quota iniziale e pendenza"))
                        {
                            // Both prompts must return non-empty text; an empty answer leaves
                            // every z at 0 set above.
                            string strQini = csiActionCommand.getInputNumber(component, this, "Quota iniziale", "", "0", 300);
                            string strPend = csiActionCommand.getInputNumber(component, this, "Pendenza[%]", "", "0", 300);
                            if (!strQini.Equals("") && !strPend.Equals(""))
                            {
                                double dQini = ExtConvert.ToDouble(strQini);
                                double dPend = ExtConvert.ToDouble(strPend);
                                initQuoteIP(dQini, dPend);
                            }
                        }
                        else if (req != null && req.bQuery && req.query.Equals("Crea con quota iniziale e finale"))
                        {
                            // Start and end elevations go to initQuoteIF, which derives pendenza
                            // from them.
                            string strQini = csiActionCommand.getInputNumber(component, this, "Quota iniziale", "", "0", 200);
                            string strQfin = csiActionCommand.getInputNumber(component, this, "Quota finale", "", "0", 200);
                            if (!strQini.Equals("") && !strQfin.Equals(""))
                            {
                                double dQini = ExtConvert.ToDouble(strQini);
                                double dQfin = ExtConvert.ToDouble(strQfin);
                                initQuoteIF(dQini, dQfin);
                            }
                        }
                        else if (req != null && req.bQuery && req.query.Equals("Crea parallela al terreno"))
                        {
                            // The answer becomes the same z for every vertex through initQuotePA;
                            // with no matching query the else branch below calls
                            // initQuote(defZini).
                            string strZini = csiActionCommand.getInputNumber(component, this, "Affondamento", "", "1", 200);
                            if (!strZini.Equals(""))
                            {
                                double dZini = ExtConvert.ToDouble(strZini);
                                initQuotePA(dZini);
                            }
                        }
                        else
                            initQuote(defZini);
                    }
                }
            }
            else if (mode.drawmode == 4)
            {
                // Schema mode stores the points flat with z 0 and sets no elevations.
                pt = new point3D[X.Length];
                for (int i = 1; i <= X.Length; i++)
                    pt[i - 1] = new point3D(X[i - 1] - ri.x, Y[i - 1] - ri.y, 0);
                saveCoords(mode.drawmode, pt);
            }
            else if (mode.drawmode == 2)
            {
                // Profile mode: X is ignored and each Y is converted back to an elevation, from
                // which the depth under the terrain is recomputed.
                csiProfilo prf = (csiProfilo)component.getDrawObject(mode.view);
                if (prf != null)
                {
                    pt = loadCoords(mode.drawmode);
                    // Length taken before editing, used by calc_pendenza_media below.
                    double L = getLunghezza(mode.drawmode);
                    double qini = 0;
                    double qfin = 0;
                    for (int i = 1; i <= X.Length; i++)
                    {
                        // Example: terrain 100, profile elevation 98, label containing "fondo" and
                        // Larghezza 0.5 give deltaz = 2 - 0.5 = 1.5.
                        double zt = territorio.getZ(pt[i - 1].x, pt[i - 1].y, uSdM.m, false);
                        double z = prf.invPrfY(Y[i - 1]);
                        double deltaz = zt - z;

                        // The offset depends on the tooltip label, so picking the bottom or axis
                        // line of the profile shifts the stored depth by that line's distance.
                        deltaz = deltaz + getOffsetQuota(mode.tooltip, uSdM_L.m);

                        coords[i - 1].z = deltaz;

                        if (i == 1)
                            qini = z;
                        else if (i == X.Length)
                            qfin = z;
                    }
                    // After saving, pendenza is recomputed from the end vertices, and Qini and
                    // Qend take the first and last elevations read from the profile.
                    saveCoords(mode.drawmode, pt);

                    setVar("pendenza", calc_pendenza_media(pt, L));
                    setVar("Qini", qini);
                    setVar("Qend", qfin);
                }
            }

            // Auto-linking also runs when either network setting "usaNodi" resolves true, not only
            // with bImpianti.
            if (bImpianti || csiParser.resolveB(component, "Acquedotto.usaNodi") || csiParser.resolveB(component, "Fognatura.usaNodi"))
            {
                pt = loadCoords(mode.drawmode);
                if (pt != null && pt.Length >= 2)
                {
                    // The origin is the nearest element of the origin types to the first vertex,
                    // the recipient the nearest of the recipient types to the last vertex; with
                    // empty type lists nothing is assigned.
                    csiProduct elemnear = getNearestElem(mode.drawmode, getTipiOrigine().ToArray(), pt[0].x, pt[0].y);
                    if (elemnear != null)
                        Origine = elemnear.getLinkName();

                    elemnear = getNearestElem(mode.drawmode, getTipiRecapito().ToArray(), pt[coords.Length - 1].x, pt[coords.Length - 1].y);
                    if (elemnear != null)
                        Recapito = elemnear.getLinkName();
                }
            }

            return true;
        }

        /// <summary>
        /// Links an internal element to a vertex, storing the vertex number as plain text in
        /// LinkPos.
        /// </summary>
        public void inserisciElemento(csiElementoInterno elem, int iVertice)
        {
            elem.Link = getLink();
            elem.LinkPos = iVertice.ToString();
        }

        /// <summary>
        /// Splits the element at a progressive via csiRappresentazioneMultiLinea.splitByProg; this
        /// object keeps the first part and the returned object holds the rest; internal elements
        /// past the cut are moved to the new object with their positions rebased.
        /// </summary>
        public virtual csiProduct splitByProg(csiDrawMode mode, double prog, double PREC)
        {
            // Counts are read before the split; only the after values are used below.
            double Ltotprima = getLunghezza(mode.drawmode);
            int numVertexPrima = csiRappresentazioneMultiLinea.getNumVertex(this);

            csiProduct csiPr = csiRappresentazioneMultiLinea.splitByProg(this, mode, prog, tolleranzaXYselezione);
            if (csiPr != null)
            {
                double Ltotdopo = getLunghezza(mode.drawmode);
                int numVertexDopo = csiRappresentazioneMultiLinea.getNumVertex(this);
                //oggetto dopo
                double L2d = csiPr.getLunghezza(mode.drawmode);
                int numVertexDopo2 = csiRappresentazioneMultiLinea.getNumVertex(csiPr);

                // Each internal element's LinkPos starts with 'v' (vertex number) or 'p'
                // (progressive times 100); other forms are left alone.
                csiObject[] elemi = getElementiInterni(mode);
                if (elemi != null && elemi.Length != 0)
                {
                    foreach (csiObject elem in elemi)
                    {
                        // posiziono sull'elemento post split
                        string LinkOrig = elem.Link;
                        string sLinkPosIni = elem.getVarS("LinkPos");
                        // Example: the first part ends with 4 vertices and an element sits at
                        // "v6": 6 > 3, so it moves to the new object at 6 - 3 + 1 = "v4", or "v1"
                        // when that exceeds the new object's vertex count.
                        if (!sLinkPosIni.Equals("") && sLinkPosIni.Length > 0 && sLinkPosIni[0] == 'v')
                        {
                            // Convert.ToInt16 throws for non-numeric text or values above 32767.
                            int linkPosIni = Convert.ToInt16(sLinkPosIni.Substring(1));
                            if (linkPosIni > numVertexDopo - 1)
                            {
                                elem.Link = csiPr.getLink();      //cambio di elemento Link
                                double LinkPosNew = linkPosIni - (numVertexDopo - 1) + 1;
                                if (LinkPosNew > 0 && LinkPosNew <= numVertexDopo2)
                                    elem.setVar("LinkPos", "v" + LinkPosNew.ToString());
                                else
                                    elem.setVar("LinkPos", "v1");
                            }
                        }
                        else if (!sLinkPosIni.Equals("") && sLinkPosIni.Length > 0 && sLinkPosIni[0] == 'p')
                        {
                            // Example: "p2500" reads as 25; if the first part is now 20 long the
                            // element moves to the new object as (25 - 20) * 100 = "p500";
                            // ToString("#") writes the value rounded to a whole number.
                            double linkPosIni = Convert.ToDouble(sLinkPosIni.Substring(1)) / 100;
                            if (linkPosIni > Ltotdopo)
                            {
                                elem.Link = csiPr.getLink();      //cambio di elemento Link
                                double LinkPosNew = (linkPosIni-Ltotdopo) * 100;
                                elem.setVar("LinkPos", "p" + LinkPosNew.ToString("#"));
                            }
                        }
                    }
                }
            }
            return csiPr;
        }

        /// <summary>
        /// Any exception, including a failed cast to ICsiElementoImpianto, yields null.
        /// </summary>
        public ICsiElementoImpianto getOrigine()
        {
            try
            {
                return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiOrigine().ToArray(), Origine);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup for the recipient, over the recipient types; failures yield null.
        /// </summary>
        public ICsiElementoImpianto getRecapito()
        {
            try
            {
                return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), Recapito);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds default geometry that joins the origin to the recipient; runs only in plan (0) or
        /// schema (4) mode and only when both names are assigned.
        /// </summary>
        public virtual void createConnessioni(csiDrawMode mode, bool bForce)
        {
            if (mode.drawmode != 0 && mode.drawmode != 4)
                return;

            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)"))
            {
                if (coords == null)
                    coords = loadCoords(mode.drawmode);

                // Existing geometry with at least two vertices is kept unless bForce is set.
                if (bForce || coords == null ||coords.Length < 2)
                {
                    ICsiElementoImpianto cOrigine = getOrigine();
                    ICsiElementoImpianto cRecapito = getRecapito();
                    if (cOrigine != null && cRecapito != null)
                    {
                        csiPiano cPiano = (csiPiano)getObjPiano();

                        // Both elements are expected to be csiBuildingElement; otherwise these
                        // as-casts give null.
                        csiBuildingElement bl1 = cOrigine as csiBuildingElement;
                        csiBuildingElement bl2 = cRecapito as csiBuildingElement;

                        List<point3D> lp = new List<point3D>();
                        // The geometry type is asked for the view matching the draw mode, so an
                        // element can be a point in one view and a line in another.
                        string mop = "schema";
                        if (mode.drawmode == 0)
                            mop = "pianta";
                        // A point element contributes its own position; a linear one contributes
                        // its first vertex, and only when it has at least two.
                        if (bl1.getGeometryType(mop).Equals("puntuale"))
                            lp.Add(new point3D(bl1.getX(mode.drawmode), bl1.getY(mode.drawmode), bl1.getZ(mode.drawmode)));
                        else if (bl1.getGeometryType(mop).Equals("lineare"))
                        {
                            point3D[] pts = bl1.loadCoords(mode.drawmode);
                            if (pts != null && pts.Length >= 2)
                                lp.Add(pts[0]);
                        }

                        if (bl2.getGeometryType(mop).Equals("puntuale"))
                            lp.Add(new point3D(bl2.getX(mode.drawmode), bl2.getY(mode.drawmode), bl2.getZ(mode.drawmode)));
                        else if (bl2.getGeometryType(mop).Equals("lineare"))
                        {
                            point3D[] pts = bl2.loadCoords(mode.drawmode);
                            if (pts != null && pts.Length >= 2)
                                lp.Add(pts[0]);
                        }

                        // A third point is put halfway at the origin's z: origin (0,0) and
                        // recipient (10,4) give the polyline (0,0), (5,2), (10,4).
                        if (lp.Count == 2)
                        {
                            double zlevel = bl1.getZ(mode.drawmode);
                            point3D mp = new point3D((lp[0].x + lp[1].x) / 2, (lp[0].y + lp[1].y) / 2, zlevel);
                            lp.Insert(1, mp);
                            saveCoords(mode.drawmode, lp.ToArray());
                        }
                    }
                }
            }
        }

        #region "esegue modifiche agli elementi polilinea in pianta o profilo"

        public point3D getVertex(int index)
        {
            return csiRappresentazioneMultiLinea.getVertex(this, index);
        }

        /// <summary>
        /// After the vertex order is reversed, bImpianti elements also swap Origine and Recapito so
        /// the ends keep their links.
        /// </summary>
        public virtual void invertVertex()
        {
            csiRappresentazioneMultiLinea.invertVertex(this);

            if (bImpianti)
            {
                string ori = getVarS("Origine");
                string rec = getVarS("Recapito");
                setVar("Origine", rec);
                setVar("Recapito", ori);
            }
        }

        #endregion

        /// <summary>
        /// Default per-progressive parameter value; 0 here.
        /// </summary>
        public virtual double getParamByProg(double prog, string param)
        {
            return 0;
        }

        /// <summary>
        /// Returns null only when elemInterni is null; otherwise an array, possibly empty. Only 'p'
        /// positions count, compared as read against the open range (prog1, prog2), so elements
        /// exactly at either bound are left out.
        /// </summary>
        public virtual csiObject[] getElementiInterni(double prog1, double prog2)
        {
            List<csiObject> ret = new List<csiObject>();
            if (Equals(elemInterni, null))
                return null;

            foreach (csiObject elem in elemInterni)
            {
                if (elem.getVarS("LinkPos").StartsWith("p"))
                {
                    string sProg = elem.getVarS("LinkPos").Substring(1);
                    if (!sProg.Equals(""))
                    {
                        double progElem = Convert.ToDouble(sProg);
                        if (progElem > prog1 && progElem < prog2)
                            ret.Add(elem);
                    }
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Terrain z under the point at the given progressive; territorio must be loaded.
        /// </summary>
        public virtual double getQuotaTerreno(double prog)
        {
            point3D pt = csiRappresentazioneMultiLinea.getPointByProg(this, prog, false);
            double zT = territorio.getZ(pt.x, pt.y, uSdM.m, false);
            return zT;
        }

        /// <summary>
        /// Elevation at a progressive: terrain z minus the interpolated vertex z; for example
        /// terrain 100 and z 2.5 give 97.5.
        /// </summary>
        public virtual double getQuotaProgetto(double prog)
        {
            double z = csiRappresentazioneMultiLinea.getZByProg(this, prog, false);
            point3D pt = csiRappresentazioneMultiLinea.getPointByProg(this, prog, false);
            double zT = territorio.getZ(pt.x, pt.y, uSdM.m, false);
            return zT - z;
        }

        /// <summary>
        /// Percent gradient between two 1-based vertices. Example: progs 0 and 50, elevations 100 -
        /// 2 = 98 and 99 - 2 = 97: (97 - 98) / 50 = -0.02, returned as 2, so a falling element
        /// gives a positive value.
        /// </summary>
        public virtual double getPend(int v1, int v2)
        {
            point3D[] pts = loadCoords(0);
            double pend = 0;
            double prog1 = csiRappresentazioneMultiLinea.getProg(this, v1, false);
            double prog2 = csiRappresentazioneMultiLinea.getProg(this, v2, false);
            // Equal progressives return 0 instead of dividing by zero.
            if (prog2 - prog1 == 0)
                return pend;

            double zT1 = territorio.getZ(pts[v1 - 1].x, pts[v1 - 1].y, uSdM.m, false);
            double zT2 = territorio.getZ(pts[v2 - 1].x, pts[v2 - 1].y, uSdM.m, false);
            double z1 = pts[v1 - 1].z;
            double z2 = pts[v2 - 1].z;
            double q1 = zT1 - z1;
            double q2 = zT2 - z2;
            pend = (q2 - q1) / (prog2 - prog1);
            return -pend * 100;
        }

        /// <summary>
        /// Read-only length; the computed value is passed through setVarD and its result returned,
        /// so each read also updates the stored Lunghezza variable.
        /// </summary>
        [SdMAttribute(uSdM.m,uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category("C) Geometria")]
        public double Lunghezza
        {
            get { return setVarD("Lunghezza", getLunghezza(false)); }
        }

        /// <summary>
        /// Supplies an exclusive drop-down for Origine and Recapito from the static lists; any
        /// other property gets no standard values.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "Origine")
                    return new StandardValuesCollection(_ListofOrigini);
                else if (context.PropertyDescriptor.Name == "Recapito")
                    return new StandardValuesCollection(_ListofRecapiti);
                else
                    return null;
            }

        }
        /// <summary>
        /// Writes go straight to the data row; reads may correct the value.
        /// </summary>
        [Description("Origine")]
        [Category("B) Posizione")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Origine
        {
            set { setVar("Origine", value); }
            get
            {
                string value = getVarS("Origine");

                if (bImpianti)
                {
                    // Without a list the stored value is returned as is.
                    if (_ListofOrigini == null) return value;

                    // A value missing from the list is replaced by the first entry and written
                    // back, so merely reading the property can change the data.
                    if (!ExtStrings.existsString(value, _ListofOrigini))
                    {
                        setVar("Origine", _ListofOrigini[0]);
                        return _ListofOrigini[0];
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Same rules as Origine, checked against _ListofRecapiti.
        /// </summary>
        [Description("Recapito")]
        [Category("B) Posizione")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                string value = getVarS("Recapito");

                if (bImpianti)
                {
                    if (_ListofRecapiti == null) return value;

                    if (!ExtStrings.existsString(value, _ListofRecapiti))
                    {
                        setVar("Recapito", _ListofRecapiti[0]);
                        return _ListofRecapiti[0];
                    }
                }
                return value;
            }
            set { setVar("Recapito", value); }
        }

        /// <summary>
        /// Setting Qini stores it, shifts the depths through onQini and then refreshes and redraws.
        /// </summary>
        [DisplayName("Quota iniziale")]
        [Description("Quota iniziale [m.s.l.m]")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qini
        {
            set {
                setVar("Qini", value);
                onQini(value);
                refresh();
                redraw();
            }
            // The getter recomputes from the geometry and writes the result back, so the stored
            // variable follows the vertices.
            get { 
                return setVarD("Qini", getQini()); 
            }
        }

        /// <summary>
        /// Setting Qend works like Qini through onQend.
        /// </summary>
        [DisplayName("Quota finale")]
        [Description("Quota finale [m.s.l.m]")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qend
        {
            set
            {
                setVar("Qend", value);
                onQend(value);
                refresh();
                redraw();
            }
            get
            {
                return setVarD("Qend", getQend()); 
            }
        }

        /// <summary>
        /// The setter stores the gradient and lets onPendenza recompute the depths; the getter
        /// reads the stored value only.
        /// </summary>
        [DisplayName("Pendenza media")]
        [Description("Pendenza media dell'elemento tra i due estremi [%]")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double pendenza
        {
            set {
                setVar("pendenza", value);
                onPendenza();
            }
            get { return getVarD("pendenza"); }
        }

        /// <summary>
        /// End minus start elevation: Qini 100 and Qend 98 give -2; the value is also written back.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Dislivello")]
        [Description("Dislivello")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Dislivello
        {
            get
            {
                return setVarD("Dislivello", getQend() - getQini());
            }
        }

        /// <summary>
        /// Hidden from the grid; the FilterColor attribute marks it for colour filtering.
        /// </summary>
        [Browsable(false)]
        [FilterColor(true)]
        public int Verifica
        {
            get { return getVarI("Verifica"); }
        }

        /// <summary>
        /// Gathers the objects of every internal type linked to this element; when none are found
        /// elemInterni keeps its previous value.
        /// </summary>
        public virtual void checkElementiInterni()
        {
            List<int> tipoElems = getTipoElementiInterni();
            if (tipoElems.Count > 0)
            {
                csiObject[] elems;
                List<csiObject> selems = new List<csiObject>();
                for (int i = 1; i <= tipoElems.Count; i++)
                {
                    elems = component.getObjects(tipoElems[i - 1], "Link", getLink());
                    if (!Equals(elems, null))
                        selems.AddRange(elems);
                }
                if (selems.Count > 0)
                    elemInterni = selems.ToArray();
            }
        }

        /// <summary>
        /// Clears the list type OT_ELEMINTERNI and refills it with every internal object linked to
        /// this element; each object must be a csiProduct.
        /// </summary>
        public void makeElementiInterni()
        {
            component.clearData(OT.OT_ELEMINTERNI);

            List<int> tipoElems = getTipoElementiInterni();
            if (tipoElems.Count > 0)
            {
                for (int i = 1; i <= tipoElems.Count; i++)
                {
                    csiObject[] elems = component.getObjects(tipoElems[i - 1], "Link", getLink());
                    if (!Equals(elems, null))
                    {
                        foreach(csiObject el in elems)
                            csiProduct.add(component, (csiProduct)el);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal objects whose types the drawn parent allows to show, or null when
        /// there is no parent, no type or no object.
        /// </summary>
        public csiObject[] getElementiInterni(csiDrawMode mode)
        {
            csiObject parent = component.getDrawObject(mode.view);
            if (parent != null)
            {
                List<int> tipoElems = getTipoElementiInterni();
                if (tipoElems.Count > 0)
                {
                    csiObject[] elems;
                    List<csiObject> selems = new List<csiObject>();
                    for (int i = 1; i <= tipoElems.Count; i++)
                    {
                        bool bShow = true;
                        // Without an access entry the type is shown; with one its bDrawShow
                        // decides.
                        csiObjectAccess acco = component.getAccessChildObject(parent.csiType(), tipoElems[i - 1]);
                        if (!Equals(acco, null))
                            bShow = acco.bDrawShow;
                        if (bShow)
                        {
                            elems = component.getObjects(tipoElems[i - 1], "Link", getLink());
                            if (!Equals(elems, null))
                                selems.AddRange(elems);
                        }
                    }
                    if (selems.Count > 0)
                        return selems.ToArray();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns label texts for the part between two vertices. Example: L 50 and a 2% gradient
        /// give DY 1, so "L=50", "I=2%", "DY=1".
        /// </summary>
        public virtual string[] getLivInfo(int v1, int v2)
        {
            point3D[] coords = loadCoords(0);
            double prog1 = csiRappresentazioneMultiLinea.getProg(this, v1, false);
            double prog2 = csiRappresentazioneMultiLinea.getProg(this, v2, false);

            double L = prog2 - prog1;      //lunghezza
            double pend = getPend(v1, v2);      //pendenza in scala naturale
            double DY = pend / 100 * L;

            String sL = "L="+L.ToString("0.##");
            String spend = "I="+pend.ToString("0.##")+"%";
            String sDY = "DY="+DY.ToString("0.##");

            return new string[] { sL, spend, sDY};
        }

        /// <summary>
        /// Formats stored Qo, V and Gr with at most two decimals and fixed unit suffixes.
        /// </summary>
        public virtual string[] getIdroInfo()
        {
            double Qo = getVarD("Qo");
            double V = getVarD("V");
            double Gr = getVarD("Gr");

            string sQo = "Qo=" + Qo.ToString("0.##") + "mc/s";
            string sV = "V=" + V.ToString("0.##") + "m/s";
            string sGr = "Gr=" + Gr.ToString("0.##") + "%";

            return new String[] { sQo, sV, sGr };
        }

        public virtual string getProgInfo(double prog, String name)
        {
            return "";
        }

        /// <summary>
        /// Gradient from the end vertices only. Example: terrain 100 and 99, z 2 at both ends, L
        /// 50, no drops: -(97 - 98 - 0) / 50 * 100 = 2.
        /// </summary>
        public double calc_pendenza_media(point3D[] coords, double L)
        {
            double val = 0;
            double x = 0, y = 0;
            if (coords != null && coords.Length >= 2)
            {
                // Drops from getNumSalti are subtracted from the elevation difference; the base
                // returns 0.
                double n_salti = getNumSalti(coords.Length, false);
                double qiniT = territorio.getZ(x + coords[0].x, y + coords[0].y, uSdM.m, false);
                double qfinT = territorio.getZ(x + coords[coords.Length - 1].x, y + coords[coords.Length - 1].y, uSdM.m, false);
                double yini = qiniT - coords[0].z;
                double yfin = qfinT - coords[coords.Length - 1].z;
                val = -Math.Round((yfin - yini - n_salti) / L * 100, 2);
            }
            return val;
        }

        public virtual csiSezioneTracciato getSezione()
        {                       
            return (csiSezioneTracciato)component.getObject(OT.OT_SEZIONE, 1);
        }

        /// <summary>
        /// Returns the description of the first note object of this element within the tolerance
        /// square of (x, y) in both axes, or an empty string.
        /// </summary>
        public string getNota(double x,double y)
        {
            csiObject[] vns = component.getObjectsFS(109, "Tipo='Nota' AND Elemento='" + escapeFiltro(getLinkName()) + "'","");
            if (vns != null)
            {
                foreach (csiObject vn in vns)
                {
                    double nx = vn.getVarD("X");
                    double ny = vn.getVarD("Y");
                    if (Math.Abs(x - nx) <= tolleranzaXYselezione && Math.Abs(y - ny) <= tolleranzaXYselezione)
                        return vn.getVarS("Descrizione");
                }
            }
            return "";
        }

        /// <summary>
        /// Points of a cross line on a 1-based segment: pos is a fraction of the segment length and
        /// L the line length split into numPoints - 1 steps; returns null when seg is not below the
        /// vertex count.
        /// </summary>
        public point3D[] getSection(int seg, double pos, double L, int numPoints)
        {
            double dY = L / (numPoints - 1);
            coords = loadCoords(0);
            if (seg >= coords.Length)
                return null;

            int nseq1_v=seg;
            int nseq2_v=seg+1;

            double alfa = geometry.calcAngle(coords[nseq1_v - 1].x, coords[nseq1_v - 1].y, coords[nseq2_v - 1].x, coords[nseq2_v - 1].y);
            // The angle from calcAngle is converted from degrees to radians here.
            alfa = alfa * 0.017453292519943295;
            double d_AB = geometry.calcDist(coords[nseq1_v - 1], coords[nseq2_v - 1]);
            point3D[] coord_asse_1 = new point3D[numPoints];

            for (int i = 1; i <= numPoints; i++)
            {
                // Along-segment offset: pos 0.5 on a 40 m segment gives 20; the cross offsets
                // start at -L/2 + dY and step by dY.
                double dx = pos * d_AB;
                double dy = (-L / 2) + (i * dY);
                coord_asse_1[i - 1] = new point3D(dx, dy);
            }

            // Local points are turned by the segment angle and placed relative to the segment's
            // first vertex.
            for (int i = 1; i <= numPoints; i++)
                coord_asse_1[i - 1] = geometry.trasformCoords(coords[nseq1_v - 1], alfa, coord_asse_1[i - 1]);

            return coord_asse_1;
        }

        /// <summary>
        /// Example: with Larghezza 0.8 a label containing "fondo" gives -0.8 and one containing
        /// "asse" gives -0.4; other labels, or no shape, give 0.
        /// </summary>
        public double getOffsetQuota(string label, uSdM_L u)
        {
            double offsetZ = 0;
            if (Tipologia != null && (label.Contains("fondo") || label.Contains("asse")))
            {
                csiForma2D fxy = getTipologia().Forma2D;
                if (fxy != null)
                {
                    if (label.Contains("fondo"))
                        offsetZ = -fxy.Larghezza;
                    else if (label.Contains("asse"))
                        offsetZ = -fxy.Larghezza / 2;
                }
            }
            return offsetZ;
        }

        /// <summary>
        /// Returns null for a null or empty type list, otherwise all linked objects of those types,
        /// possibly none.
        /// </summary>
        public csiObject[] getElementiInterni(int[] ot_types)
        {
            if (Equals(ot_types, null) || ot_types.Length == 0)
                return null;

            List<csiObject> arr = new List<csiObject>();
            for (int i = 1; i <= ot_types.Length; i++)
            {
                csiObject[] tt = component.getObjects(ot_types[i - 1], "Link", getLink());
                if (tt != null)
                    arr.AddRange(tt);
            }
            return arr.ToArray();
        }

        /// <summary>
        /// Finds other elements of the same type touching this one's first vertex (pos other than
        /// 1) or last vertex (pos 1); conf 0 tests their first vertex, conf 1 their last, using
        /// Equal2D within prec. Returns null when none match.
        /// </summary>
        public virtual csiObject[] getElementiConfluenti(int conf, int pos, double prec)
        {
            {
                csiObject[] arr = component.getObjects(csiType());
                if (!Equals(arr, null))
                {
                    coords = loadCoords(0);
                    if (Equals(coords, null))
                        return null;
                    point3D point = coords[0];

                    if (pos == 1)
                        point = coords[coords.Length - 1];

                    List<csiObject> new_arr = new List<csiObject>();
                    foreach (csiObject obj in arr)
                    {
                        if (obj.ID == ID) continue;
                        csiEMTrasporto obj2 = (csiEMTrasporto)obj;
                        // Loads each candidate's coords into its own field, replacing whatever it
                        // held.
                        obj2.coords = obj2.loadCoords(0);

                        if (Equals(obj2.coords, null))
                            continue;
                        if (conf == 0 && obj2.coords[0].Equal2D(point, prec))
                            new_arr.Add(obj2);
                        else if (conf == 1 && obj2.coords[obj2.coords.Length-1].Equal2D(point, prec))
                            new_arr.Add(obj2);
                    }
                    if (new_arr.Count > 0)
                        return new_arr.ToArray();
                }
            }

            return null;
        }

        public virtual csiObject[] getPozzetti(double prog1, double prog2)
        {
            return null;
        }

        /// <summary>
        /// Default vertex z for 2D import and the step used by "Sposta su" and "Sposta giù".
        /// </summary>
        public virtual double getZini() { return 1; }

        public virtual double getDeltaZ() { return 0.1; }

        public virtual int getTipoRecapito() { return 0; }

        /// <summary>
        /// Empty type lists here; getNearestElem then returns null, so no automatic linking
        /// happens.
        /// </summary>
        public virtual List<int> getTipiOrigine() 
        { 
            //debba essere overridden
            return new List<int>(); 
        }
        public virtual List<int> getTipiRecapito() 
        {
            //debba essere overridden
            return new List<int>(); 
        }
        //lista dei tipi oggetto degli elementi interni
        public virtual List<int> getTipoElementiInterni() 
        { 
            //debba essere overridden
            return new List<int>(); 
        }

        //lista dei tipi oggetto degli elementi esterni
        public virtual List<int> getTipoElementiEsterni() 
        { 
            //debba essere overridden
            return new List<int>(); 
        }

        /// <summary>
        /// Width of the tipologia shape in metres; throws when there is no tipologia or shape.
        /// </summary>
        public virtual double getLargXY()
        {
            return getTipologia().Forma2D.getLarghezza(uSdM_L.m);
        }

        /// <summary>
        /// Both length overloads ignore their argument and return the same polyline length.
        /// </summary>
        public override double getLunghezza(int drawmode)
        {
            return csiRappresentazioneMultiLinea.getLunghezza(this);
        }

        public virtual double getLunghezza(bool b3D)
        {
            return csiRappresentazioneMultiLinea.getLunghezza(this);
        }

        /// <summary>
        /// Linear search by stored X and Y; only elements closer than 1e9 can win, and type 0
        /// returns null.
        /// </summary>
        public csiProduct getNearestElem(int ot_type, double x, double y)
        {
            double dnearest = 1000000000;
            double d;
            csiProduct ret = null;
            if (ot_type == 0)
                return ret;

            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                csiProduct elem = (csiProduct)component.getObject(ot_type, i);
                d = geometry.calcDist(x, y, elem.getVarD("X"), elem.getVarD("Y"));
                if (d < dnearest)
                {
                    dnearest = d;
                    ret = elem;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same search across several types; the first element found at the smallest distance is
        /// kept over later ties.
        /// </summary>
        public csiProduct getNearestElem(int[] ot_types, double x, double y)
        {
            double dnearest = 1000000000;
            double d;
            csiProduct ret = null;
            if (ot_types == null || ot_types.Length == 0)
                return ret;

            for (int j = 1; j <= ot_types.Length; j++)
            {
                int ot_type = ot_types[j - 1];

                for (int i = 1; i <= component.getDataCount(ot_type); i++)
                {
                    csiProduct elem = (csiProduct)component.getObject(ot_type, i);
                    d = geometry.calcDist(x, y, elem.getVarD("X"), elem.getVarD("Y"));
                    if (d < dnearest)
                    {
                        dnearest = d;
                        ret = elem;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Like the previous overload, but positions come from getX and getY for the given draw
        /// mode.
        /// </summary>
        public csiProduct getNearestElem(int drawmode, int[] ot_types, double x, double y)
        {
            double dnearest = 1000000000;
            double d;
            csiProduct ret = null;
            if (ot_types == null || ot_types.Length == 0)
                return ret;

            for (int j = 1; j <= ot_types.Length; j++)
            {
                int ot_type = ot_types[j - 1];

                for (int i = 1; i <= component.getDataCount(ot_type); i++)
                {
                    csiProduct elem = (csiProduct)component.getObject(ot_type, i);
                    d = geometry.calcDist(x, y, elem.getX(drawmode), elem.getY(drawmode));
                    if (d < dnearest)
                    {
                        dnearest = d;
                        ret = elem;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// No excavation type by default.
        /// </summary>
        public virtual csiTipo getTipologiaScavo()
        {            
            return null; 
        }

        /// <summary>
        /// Largest positive value of the water-table height from interpolaFalda minus the depth
        /// term at any vertex; 0 when none is positive.
        /// </summary>
        public double getHwMax()
        {
            double hwmax = 0;

            coords = loadCoords(0);

            // Vertex coordinates are shifted by the territory origin before querying it.
            double x = territorio.getX(0);
            double y = territorio.getY(0);

            for (int i = 1; i <= coords.Length; i++)
            {
                double xp = x + coords[i - 1].x;
                double yp = y + coords[i - 1].y;

                // Terrain z is taken in centimetres rounded to two decimals, and the vertex z is
                // divided by 100 before subtracting.
                double zp = Math.Round(territorio.getZ( xp, yp, uSdM.cm, false),2);
                double prof = zp - coords[i - 1].z / 100;

                double hw = territorio.interpolaFalda(xp, yp);

                double dhw = hw - prof;
                if (dhw > hwmax)
                    hwmax = dhw;
            }
            return hwmax;
        }

        /// <summary>
        /// Hook called after a vertex insertion; empty here.
        /// </summary>
        public virtual void onInsertedVertex(int numVertexAfter)
        {
        }

        /// <summary>
        /// Events of type 116 are ignored for property changes and removals; every other event goes
        /// to the base class.
        /// </summary>
        public override void onEvent(csiObjectEvent objEvent)
        {
            if (objEvent.type == event_type.changeProperty)
            {
                switch (objEvent.ot_type_event)
                {
                    case 116: break;
                    default: base.onEvent(objEvent); break;
                }
            }
            else if (objEvent.type == event_type.removeObject)
            {
                switch (objEvent.ot_type_event)
                {
                    case 116: return;
                }
                base.onEvent(objEvent);
            }
        }

        /// <summary>
        /// Redraws every view of this element with all three refresh flags set.
        /// </summary>
        public virtual void OnChangeBasePoint()
        {
            component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }

        /// <summary>
        /// Cleans up before removal: internal objects linked here are deleted, external objects
        /// lose this link, and alignment data is cleared. Always returns 0.
        /// </summary>
        public override int onRemoving()
        {
            int ret = 0;
            List<int> tipoELEM= getTipoElementiInterni();
            for (int i = 1; i <= tipoELEM.Count; i++)
            {
                elemInterni = component.getObjects(tipoELEM[i - 1], "Link", getLink());
                if (!Equals(elemInterni, null))
                {
                    foreach (csiObject ob in elemInterni)
                    {
                        // Only objects with a position and a Link starting with this link are
                        // deleted.
                        if (ob.getVarS("LinkPos").Equals("")) continue;
                        if (!ob.getVarS("Link").StartsWith(getLink())) continue;
                        component.removeObject(ob.csiType(), ob.ID);
                    }
                }
            }

            tipoELEM = getTipoElementiEsterni();
            for (int i = 1; i <= tipoELEM.Count; i++)
            {
                csiObject obj=component.getObject(tipoELEM[i - 1]);
                if (obj == null)
                    continue;
                // When the external type has a LinkPos property, only objects with an empty
                // LinkPos are selected.
                if (obj.getPropertyIndex("LinkPos") >= 0)
                    elemEsterni = component.getObjects(tipoELEM[i - 1], "Link LIKE '%" + getLink() + ".%' AND LinkPos=''");
                else
                    elemEsterni = component.getObjects(tipoELEM[i - 1], "Link LIKE '%" + getLink() + ".%'");

                if (!Equals(elemEsterni, null))
                {
                    foreach (csiObject ob in elemEsterni)
                    {
                        string lk = ob.getVarS("Link");
                        // Links are ';'-separated: with this link L1, "L1;L2" becomes "L2"; if
                        // that finds nothing ";L1" is removed, so "L2;L1" becomes "L2"; a single
                        // link is cleared.
                        if (lk.Contains(";"))
                        {
                            string nlk = lk.Replace(getLink() + ";", "");
                            if (!nlk.Equals(lk))
                                ob.setVarS("Link",nlk);
                            else
                            {
                                nlk = lk.Replace(";" + getLink(), "");
                                if (!nlk.Equals(lk))
                                    ob.setVarS("Link", nlk);
                            }
                        }
                        else
                            ob.setVarS("Link", "");
                    }
                }
            }

            // Passing null clears the alignment objects without touching any view.
            removeTracciati(null);

            return ret;
        }

        /// <summary>
        /// Renumbers vertex positions after vertices were added; nothing happens when the count is
        /// unchanged. Example: an element at 3 moves to 3 + (3 - 1) = 5, and positions above
        /// numVertexBefore are left as they are.
        /// </summary>
        public virtual void onExpandVertex(int numVertexBefore)
        {
            coords = loadCoords(0);
            if (numVertexBefore == coords.Length) return;
            List<int> elemINT = getTipoElementiInterni();
            for (int i = 1; i <= elemINT.Count; i++)
            {
                elemInterni = component.getObjects(elemINT[i - 1], "Link", getLink());
                if (!Equals(elemInterni, null))
                {
                    foreach (csiObject ob in elemInterni)
                    {
                        if (ob.getVarS("LinkPos").Equals("")) continue;
                        if (!ob.getVarS("Link").StartsWith(getLink())) continue;

                        int linkPos = ob.getVarI("LinkPos");
                        if (linkPos > numVertexBefore) continue;
                        int LinkNew = linkPos + (linkPos - 1);
                        ob.setVar("LinkPos", LinkNew);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the shape and passes recalcQuote the depth that puts the first vertex at Qini:
        /// terrain 100 and Qini 98 give 2. Does nothing while coords is null.
        /// </summary>
        public virtual void onQini(double Qini)
        {
            if (coords != null)
            {
                double zT = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                recalcQuote(zT-Qini);
            }
        }

        /// <summary>
        /// The end elevation is raised by pendenza times length and turned into a depth against the
        /// terrain at the first vertex.
        /// </summary>
        public virtual void onQend(double Qend)
        {
            if (coords != null)
            {
                double zend = Qend + pendenza / 100 * getLunghezza(false);
                double zT = territorio.getZ(coords[0].x,coords[0].y, uSdM.m, false);
                recalcQuote(zT - zend);
            }
        }

        /// <summary>
        /// Recomputes depths keeping the first vertex's depth fixed, then refreshes and redraws.
        /// </summary>
        public virtual void onPendenza()
        {
            if (coords == null)
                coords = loadCoords(0);

            if (coords != null)
            {
                recalcQuote(coords[0].z);
                refresh();
                redraw();
            }
        }

        /// <summary>
        /// Returns the base listeners unchanged.
        /// </summary>
        public override List<csiObjectEvent> getListener()
        {
            List<csiObjectEvent> ret = base.getListener();

            return ret;
        }

        /// <summary>
        /// Builds the menu as title to command; each sent command gets the number co.Count + 1 at
        /// insertion, so the numbers depend on insertion order, and ExecuteAction rebuilds this
        /// dictionary to map an action back to its title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> co = base.getCommands();
            if (Equals(co, null))
                co = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;

            // The tipologia entry edits the shape of the tipologia, not this element.
            csiTipologia tipologia = getTipologia();
            if (!Equals(tipologia, null))
            {
                ac = new csiActionCommand(tipologia.component, this);
                ac.cmd = 30; // cmd_datafromto
                ac.ot_type = OT.OT_FORMA;
                ac.objID = tipologia.ID;
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.title = "Parametri tipologia";
                ac.bMultipleAction = false;

                co.Add(ac.title, ac);
            }

            // 3D drawing is offered only when the static flag is on and 3D views are not disabled
            // in configuration.
            if (bDisegna3D && !csiConfig.getValue("View3D.Disable", false))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 5; // cmd_disegna
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.drawmode = 1;           // finestra 3d
                ac.title = "Disegna 3D";
                co.Add(ac.title, ac);
            }

            // Multi-line editing commands are added here, so their titles share the dictionary and
            // ExecuteAction tries them first.
            csiRappresentazioneMultiLinea.getCommands(this, co);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = co.Count + 1;
            ac.bRefreshView = false;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Crea punti topografici da vertici";
            ac.bRefreshView = false;
            co.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = co.Count + 1;
            ac.bRefreshView = false;
            ac.icon = 328;
            ac.bDataListView = true;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Disegna profilo";
            ac.bMultipleAction = false;
            ac.bGISView = true;
            co.Add(ac.title, ac);

            // Cad-action commands store the next number in action instead of cmd.
            ac = new csiActionCommand(component, this);
            ac.cmd = 17;               //attivazione comando cad principale e assegnazione azione cad locale
            ac.cmd_cad = 4;            // disegna sezione
            ac.action = co.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 287;
            ac.drawmode = 3;
            ac.bGISView = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Disegna sezione";
            ac.bMultipleAction = false;
            ac.menu_group = "Sezioni";

            co.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = co.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 169;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta su";
            ac.bGISView = true;

            co.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = co.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 170;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta giù";
            ac.bGISView = true;

            co.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = co.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.icon = 1208;
            ac.title = "Allinea al precedente";

            co.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = co.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.icon = 1322;
            ac.title = "Allinea al successivo";

            co.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = co.Count + 1;
            ac.bRefreshView = false;
            ac.ot_type = csiType();
            ac.title = "Assegna quota iniziale e finale";
            ac.icon = 1078;
            ac.bCADView = true;
            ac.bGISView = true;
            co.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = co.Count + 1;
            ac.bRefreshView = false;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.icon = 1208;
            ac.title = "Reset quote";

            co.Add(ac.title, ac);

            // The alignment commands are only added for road-type elements.
            if (csiType() == OT.OT_STRADA)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = co.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.icon = 446;
                ac.title = "Genera tracciato planimetrico";
                ac.menu_group = "Tracciato";
                ac.bCADView = true;
                ac.bGISView = true;

                co.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                ac.cmd = co.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.icon = 446;
                ac.title = "Genera tracciato altimetrico";
                ac.menu_group = "Tracciato";
                ac.bCADView = true;
                ac.bGISView = true;

                co.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                ac.cmd = co.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.icon = 13;
                ac.title = "Elimina tracciati";
                ac.menu_group = "Tracciato";
                ac.bCADView = true;

                co.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                ac.cmd = co.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.icon = 13;
                ac.title = "Elimina tracciato altimetrico";
                ac.menu_group = "Tracciato";
                ac.bCADView = true;

                co.Add(ac.title, ac);
            }

            int otype = csiType();
            string ext = getExt();
            bool b1 = otype == OT.OT_STRADA || otype == OT.OT_ALVEO || otype == OT.OT_CONDOTTA || otype == OT.OT_REFLUA;
            bool b3 = ext.Equals("prfacq") || ext.Equals("prffgn") || ext.Equals("prfcor") || ext.Equals("briglie") || ext.Equals("road");
            // && binds before ||: the sections menu appears when the EI flag for longitudinal
            // profiles is on, or in SS for the listed types with one of the listed extensions, for
            // example a road-type element with extension "road".
            bool b2 = csiTaskManager.isEI() && csiTaskManager.app.getFlag("Profili longitudinali") || csiTaskManager.isSS() && b1 && b3;

            if (b2)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = co.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.icon = 446;
                ac.title = "Genera sezioni";
                ac.menu_group = "Sezioni";
                ac.bCADView = true;
                ac.bGISView = true;

                co.Add(ac.title, ac);

                // For riverbed elements "Aggiungi sezione" is a CAD action that picks two points;
                // for others it is a sent command that prompts for a progressive.
                if (otype == OT.OT_ALVEO)
                {
                    ac = new csiActionCommand(component, this);
                    ac.cmd = 17;               //attivazione comando cad principale e assegnazione azione cad locale
                    ac.cmd_cad = 0;            // inserimento sezione alveo
                    ac.action = co.Count + 1;
                    ac.bRefreshView = false;
                    ac.bCADView = true;
                    ac.icon = 287;
                    ac.bGISView = true;
                    ac.ot_type = csiType();
                    ac.objID = ID;
                    ac.title = "Aggiungi sezione";
                    ac.bMultipleAction = false;
                    ac.menu_group = "Sezioni";

                    co.Add(ac.title, ac);
                }
                else
                {
                    ac = new csiActionCommand(component, this);
                    ac.cmd = co.Count + 1;
                    ac.bSend2obj = true;
                    ac.bRefreshView = false;
                    ac.bCADView = true;
                    ac.icon = 287;
                    ac.bGISView = true;
                    ac.ot_type = csiType();
                    ac.objID = ID;
                    ac.title = "Aggiungi sezione";
                    ac.bMultipleAction = false;
                    ac.menu_group = "Sezioni";

                    co.Add(ac.title, ac);
                }

                ac = new csiActionCommand(component, this);
                ac.cmd = co.Count + 1;
                ac.bSend2obj = true;
                ac.bRefreshView = false;
                ac.bCADView = true;
                ac.icon = 287;
                ac.bGISView = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Rinomina sezioni";
                ac.bMultipleAction = false;
                ac.menu_group = "Sezioni";

                co.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                ac.cmd = co.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.icon = 264;
                ac.title = "Lista sezioni";
                ac.menu_group = "Sezioni";
                ac.bCADView = true;
                ac.bGISView = true;

                co.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                ac.cmd = co.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.icon = 13;
                ac.title = "Elimina sezioni";
                ac.menu_group = "Sezioni";
                ac.bCADView = true;
                ac.bGISView = true;

                co.Add(ac.title, ac);
            }

            // insertElementiInterni adds one "Inserisci" entry per available internal type and
            // returns true only when there are internal types; the "Elementi interni" list entry
            // is added under the same condition.
            if (insertElementiInterni(co))
            if (getTipoElementiInterni().Count > 0)
            {
                ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = co.Count + 1;
                ac.bRefreshView = false;
                ac.bCADView = true;
                ac.icon = 264;
                ac.ot_type = csiType();
                ac.title = "Elementi interni";
                ac.bMultipleAction = false;
                ac.bGISView = true;

                co.Add(ac.title, ac);
            }

            return co;
        }

        /// <summary>
        /// Each entry is titled "Inserisci " plus the object name, the same text ExecuteAction
        /// rebuilds to find the type; types without a template object get no entry.
        /// </summary>
        public virtual bool insertElementiInterni(Dictionary<string, csiActionCommand> commands)
        {
            if (getTipoElementiInterni().Count > 0)
            {
                foreach (int t in getTipoElementiInterni())
                {
                    csiObject o = component.getObject(t);
                    if (o != null)
                    {
                        csiActionCommand ac = new csiActionCommand(component, this);
                        ac.bSend2obj = true;
                        ac.cmd = commands.Count + 1;
                        ac.bRefreshView = false;
                        ac.bCADView = true;
                        ac.icon = o.getIcon(0);
                        ac.menu_group = "Inserisci";
                        ac.ot_type = o.csiType();
                        ac.title = "Inserisci " + o.objectName();
                        ac.bMultipleAction = false;

                        commands.Add(ac.title, ac);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dispatches by title: the action number is mapped to a key through a fresh getCommands,
        /// multi-line editing gets the first try, and unmatched keys go to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key=component.getCommandKey(getCommands(), action);

            if(csiRappresentazioneMultiLinea.ExecuteAction(this,key, sender, param1, param2, param3))
                    return true;

            // Prompts for the depth offsets at both ends, prefilled with terrain minus z minus
            // shape height, then derives pendenza and recomputes the depths.
            if (key.StartsWith("Assegna"))
            {
                if (coords == null)
                    coords = loadCoords(0);
                // When the static territory is not loaded, the parent is used as territory.
                if (territorio == null)
                    territorio = (csiTerritorio)getParent();

                double x = 0;
                double y = 0;
                double quotaIni = territorio.getZ(x + coords[0].x,y+ coords[0].y, uSdM.m, false);
                double quotaFin = territorio.getZ(x + coords[coords.Length - 1].x,  y+coords[coords.Length - 1].y, uSdM.m, false);

                csiForma2D fw = getTipologia().Forma2D;
                if (fw == null)
                    return true;

                // Example: terrain 100, z 98, height 0.5 give an initial offset of 1.5.
                double offsetAffondamento = quotaIni - coords[0].z - fw.getAltezza(uSdM_L.m);
                double offsetAffondamentoFin = quotaFin - coords[coords.Length-1].z - fw.getAltezza(uSdM_L.m);

                string s1 = offsetAffondamento.ToString("0.##");
                string s2 = offsetAffondamentoFin.ToString("0.##");
                s1 = csiActionCommand.getInputNumber(component, this, "Q iniziale", "", s1, 0);
                // A null answer ends the command without changes; empty answers also change
                // nothing.
                if (Equals(s1, null))
                    return true;
                s2 = csiActionCommand.getInputNumber(component, this, "Q finale", "", s2, 0);
                if (Equals(s2, null))
                    return true;

                if (!s1.Equals("") && !s2.Equals(""))
                {
                    offsetAffondamento = Convert.ToDouble(s1);
                    offsetAffondamentoFin = Convert.ToDouble(s2);

                    quotaIni = territorio.getZ(x + coords[0].x, y + coords[0].y, uSdM.m, false);
                    double quotiniico = quotaIni - (offsetAffondamento + fw.getAltezza(uSdM_L.m));

                    // Example: offsets 1.5 and 2.0 on length 50 give pendenza (1.5 - 2.0) / 50 *
                    // 100 = -1.
                    pendenza = (offsetAffondamento-offsetAffondamentoFin) / Lunghezza * 100;

                    recalcQuote(quotaFin - offsetAffondamentoFin);
                    
                    // The redraw only happens when the sender is the CAD view class.
                    if(sender.GetType().Name.Equals("edsCADView"))
                        redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            else if (key.StartsWith("Crea punti"))
            {
                makePoints(this);
                return true;
            }
            else if (key.Equals("Genera sezioni"))
            {
                // Section generation runs through CalculateProcess with makeSezioni, which returns
                // its message list.
                IEdsCADView cadView = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                    cadView = (IEdsCADView)sender;
                csiActionCommand ac = new csiActionCommand(component, sender);
                ac.CalculateProcess("Generazione sezioni su " + getLinkName(), new executeProcess2DelegateRefresh(makeSezioni), getLink(), cadView);

                return true;
            }
            else if (key.Equals("Elimina sezioni"))
            {
                IEdsCADView cadView = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                    cadView = (IEdsCADView)sender;

                // Riverbed sections are removed by link; otherwise sections linked to this element
                // and to each of its alignment objects go, and those objects are removed from the
                // view.
                if (csiType() == OT.OT_ALVEO)
                {
                    component.removeObjects(OT.OT_SEZIONEALVEO, "Link", getLink());
                }
                else
                {
                    component.removeObjects(OT.OT_SEZIONE, "Link", getLink());
                    csiObject[] tabs = component.getObjects(OT.OT_ELEMENTOTRACCIATO, "Elemento", getLinkName());
                    if (tabs != null)
                    {
                        foreach (csiObject tabella in tabs)
                        {
                            component.removeObjects(OT.OT_SEZIONE, "Link", tabella.getLink());
                            if (cadView != null)
                                tabella.removeFromDraw(cadView);
                        }
                    }
                }
                if (cadView != null)
                    cadView.regen();
                return true;
            }
            else if (key.Equals("Lista sezioni"))
            {
                // Opens the data list of sections linked to this element, using the riverbed
                // section type for riverbed elements.
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 54; // cmd_datalist2
                ac.ot_type = OT.OT_SEZIONE;
                if (csiType() == selbeZa.OT.OT_ALVEO)
                    ac.ot_type = OT.OT_SEZIONEALVEO;
                ac.link = getLink();
                component.handleCommand(ac);

                return true;
            }
            else if (key.Equals("Genera tracciato planimetrico"))
            {
                IEdsCADView cadView = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                    cadView = (IEdsCADView)sender;
                csiActionCommand ac = new csiActionCommand(component, sender);
                ac.CalculateProcess("Generazione tracciato", new executeProcess2DelegateRefresh(makeTracciatoPlanimetrico), getLink(), cadView);

                return true;
            }
            else if (key.Equals("Genera tracciato altimetrico"))
            {
                IEdsCADView cadView = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                    cadView = (IEdsCADView)sender;
                csiActionCommand ac = new csiActionCommand(component, sender);
                ac.CalculateProcess("Generazione tracciato", new executeProcess2DelegateRefresh(makeTracciatoAltimetrico), getLink(), cadView);
                return true;
            }            
            else if (key.Equals("Aggiungi sezione"))
            {
                // For riverbeds param3 must hold exactly two points; otherwise the single-point
                // overload prompts for a progressive.
                if (csiType() == OT.OT_ALVEO)
                {
                    if (!param3.Equals(""))
                    {
                        point3D[] pt3d = point3D.getList3D(param3);
                        if (pt3d != null && pt3d.Length == 2)
                            addSezione((IEdsCADView)sender, new point2D(pt3d[0].x, pt3d[0].y),new point2D(pt3d[1].x, pt3d[1].y));
                    }
                }
                else
                    addSezione((IEdsCADView)sender, new point2D(0,0));

                return true;
            }
            else if (key.Equals("Rinomina sezioni"))
            {
                renameSezioniTracciato((IEdsCADView)sender);

                return true;
            }
            else if (key.StartsWith("Inserisci"))
            {
                // Finds the internal type whose "Inserisci" title matches the key, inserts an
                // object of it and redraws; with no match the base class handles the key.
                foreach (int t in getTipoElementiInterni())
                {
                    csiObject o = component.getObject(t);
                    if (o != null)
                        if (("Inserisci " + o.objectName()).Equals(key))
                        {
                            component.ExecuteAction(sender, OT.OT_ACT_INSERTOBJ, t, csiType(), ID + "");
                            csiActionCommand.Redraw(component, sender, csiType(), ID, true);
                            return true;
                        }
                }
                return base.ExecuteAction(sender, action, param1, param2, param3);
            }
            else if (key.Equals("Sposta su"))
            {
                // Raises the element by subtracting getDeltaZ from each stored z: 2.0 becomes 1.9
                // with the default 0.1; "Sposta giù" adds it.
                coords = loadCoords(0);
                foreach (point3D cc in coords)
                    cc.z -= getDeltaZ();
                saveCoords(0, coords);

                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (key.Equals("Sposta giù"))
            {
                coords = loadCoords(0);
                foreach (point3D cc in coords)
                    cc.z += getDeltaZ();
                saveCoords(0, coords);

                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (key.Equals("Disegna sezione"))
            {
                // param3 carries the clicked point as "x;y"; the click becomes a progressive and
                // the shared section object is opened for it.
                if (!param3.Equals(""))
                {
                    double prog = -1;
                    csiProfilo prf = null;
                    string[] pt = param3.Split(';');
                    if (pt.Length == 2)
                    {
                        point3D pp = new point3D(Convert.ToDouble(pt[0]), Convert.ToDouble(pt[1]));
                        IEdsCADView cadView = null;
                        csiDrawMode mode = null;
                        try
                        {
                            cadView = (IEdsCADView)sender;
                            mode = cadView.getCsiDrawMode();
                        }
                        catch (Exception excpt) { return true; }

                        // In plan mode the clicked point is used as is; in profile mode its x
                        // becomes a progressive through invPrfX and then a plan point; other modes
                        // stop here.
                        if (mode.drawmode == 0)
                        {
                        }
                        else if (mode.drawmode == 2 && cadView.getObjectDraw() != null)
                        {
                            prf = cadView.getObjectDraw() as csiProfilo;
                            prog = prf.invPrfX(pp.x);
                            pp = csiRappresentazioneMultiLinea.getPointByProg(this, prog, false);
                        }
                        else
                            return true;

                        coords = loadCoords(0);
                        // A click within the tolerance of the nearest vertex snaps to that
                        // vertex's progressive; otherwise the point is projected with
                        // getProgByPoint.
                        int vertexIndex= csiRappresentazioneMultiLinea.getNearestVertex(this, pp.x, pp.y);
                        if (vertexIndex >= 1)
                        {
                            double dx = geometry.getDist(coords[vertexIndex - 1], pp,true);
                            if (dx <= tolleranzaXYselezione)
                                prog = csiRappresentazioneMultiLinea.getProg(this, vertexIndex, false);
                        }


                        if (prog == -1)
                            prog = csiRappresentazioneMultiLinea.getProgByPoint(this, mode, pp.x, pp.y, true);

                        // Only progressives between 0 and the element length open the section.
                        if (prog != -1 && prog >= 0 && prog <= getLunghezza(0))
                        {
                            // The first section object works as a shared viewer: it is relinked
                            // and moved to the progressive each time.
                            csiSezioneTracciato sez = (csiSezioneTracciato)component.getObject(OT.OT_SEZIONE, 1);
                            if (!Equals(sez, null))
                            {
                                csiSezioneTracciato.profilo = prf;
                                sez.setLink(getLink(), vertexIndex.ToString());
                                sez.Progressiva = Math.Round(prog, 2);

                                if (prf != null)
                                {
                                    csiPicchettoProfilo pic = (csiPicchettoProfilo)component.getObjectF(OT.OT_PICCHETTOPROFILO, "Profilo='" + escapeFiltro(prf.Nome) + "' AND Tratto='" + escapeFiltro(Nome) + "'AND Progressiva=" + prog);
                                    if (pic != null)
                                    {
                                        csiTrattoProfilo ytf = (csiTrattoProfilo)component.getObjectF(OT.OT_TRATTO, "Profilo='" + escapeFiltro(prf.Nome) + "' AND PicIni='" + escapeFiltro(pic.Nome) + "'");
                                        if (ytf != null)
                                        {
                                            // A positive initial area of the matching profile
                                            // stretch goes to AreaScavo, otherwise its absolute
                                            // value goes to AreaRiporto.
                                            if (ytf.AreaIni > 0)
                                                sez.setVar("AreaScavo", ytf.AreaIni);
                                            else
                                                sez.setVar("AreaRiporto", Math.Abs(ytf.AreaIni));
                                        }
                                    }
                                }

                                csiActionCommand ac = new csiActionCommand(component, this);
                                ac.cmd = 5;
                                ac.ot_type = sez.csiType();
                                ac.objID = sez.getID();
                                ac.title = "Sezione trasversale";
                                ac.drawmode = 3;
                                ac.bRefreshView = true;
                                component.switchCommand(ac);
                            }
                        }
                        return true;
                    }
                        return true;
                }
            }
            else if (key.Equals("Elimina tracciati"))
            {
                // The sender must be the CAD view class: with another sender cadView stays null
                // and the redraw call throws.
                IEdsCADView cadView = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                    cadView = (IEdsCADView)sender;
                removeTracciati(cadView);
                cadView.redraw();
                return true;
            }
            else if (key.Equals("Elimina tracciato altimetrico"))
            {
                IEdsCADView cadView = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                    cadView = (IEdsCADView)sender;
                removeTracciatoAltimetrico(cadView);
                cadView.redraw();
                return true;
            }
            else if (key.Equals("Visualizza sezioni trasversali"))
            {
                // This branch and "Reset quote" do not return here; they continue to the final
                // check and end in base.ExecuteAction.
                csiObject vsez = component.getObject(OT.OT_SEZIONE, 1);
                if (vsez != null)
                    vsez.draw(((IEdsCADView)sender).getCsiDrawMode());
            }
            else if (key.Equals("Annotazioni"))
            {
                // Builds position labels "Vertice 1", "Vertice 2" and so on for the annotation
                // editor and sets this element as default link.
                if (coords == null)
                    coords = loadCoords(0);

                string[] posizioni = new string[coords.Length];
                for (int i = 1; i <= coords.Length; i++)
                    posizioni[i - 1] = "Vertice " + i;

                csiAnnotazione.setPosizioni(posizioni);
                csiAnnotazione._DefaultLink = getLink();
                
                // apre annotazioni in edit
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 54; // cmd_datalist2
                ac.ot_type = OT.OT_ANNOTAZIONE;
                ac.title = "Annotazioni";

                component.switchCommand(ac);
                return true;
            }
            else if (key.Equals("Reset quote"))
            {
                // Runs only from a CAD view whose drawn object is a profile; the direct cast
                // throws for another object type.
                IEdsCADView cadView = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    cadView = (IEdsCADView)sender;
                    csiProfilo prfT = (csiProfilo)component.getDrawObject(cadView);
                    if (prfT != null)
                    {
                        recalcQuote();
                        redraw(cadView.getCsiDrawMode());
                    }
                }
            }
            else if (key.Equals("Allinea al precedente"))
            {
                // Moves this element so its start continues from the end of the previous element
                // in the profile, then applies that element's gradient.
                IEdsCADView cadView = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    cadView = (IEdsCADView)sender;
                    csiProfilo prfT = (csiProfilo)component.getDrawObject(cadView);
                    if (prfT != null)
                    {
                        csiEMTrasporto precedente = (csiEMTrasporto)prfT.getPrecElemento(this);
                        if (precedente != null)
                        {
                            csiDrawMode mode = cadView.getCsiDrawMode();
                            precedente.elemInterni = precedente.getElementiInterni(mode);

                            coords = loadCoords(0);
                            precedente.coords = precedente.loadCoords(0);
                            if (coords != null && precedente.coords != null && Tipologia != null && getTipologia().Forma2D != null)
                            {
                                double prH = getTipologia().Forma2D.getAltezza(uSdM_L.m);
                                // The previous element's last z and its drops set the offset
                                // passed to initQuoteIP as start value.
                                double quotiniPrec = precedente.coords[precedente.coords.Length-1].z;

                                double zterq = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                                double offsetquotini = zterq - quotiniPrec - prH;
                                double salti = precedente.getNumSalti(precedente.coords.Length, true);
                                offsetquotini = offsetquotini - salti;

                                initQuoteIP(offsetquotini, precedente.pendenza);
                                saveCoords(0, coords);
                                redraw(mode);
                            }

                        }
                    }
                }
                return true;
            }
            else if (key.Equals("Allinea al successivo"))
            {
                // Aligns the end of this element with the start of the next one in the profile,
                // keeping this element's gradient.
                IEdsCADView cadView = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    cadView = (IEdsCADView)sender;
                    csiProfilo prfT = (csiProfilo)component.getDrawObject(cadView);
                    if (prfT != null)
                    {
                        csiEMTrasporto succedente= (csiEMTrasporto)prfT.getSuccElemento(this);
                        if (succedente != null)
                        {
                            csiDrawMode mode = cadView.getCsiDrawMode();
                            succedente.elemInterni = succedente.getElementiInterni(mode);

                            coords = loadCoords(0);
                            succedente.coords = succedente.loadCoords(0);
                            if (coords != null && succedente.coords != null && Tipologia != null && getTipologia().Forma2D != null)
                            {
                                double prH = getTipologia().Forma2D.getAltezza(uSdM_L.m);
                                double quotiniSucc = succedente.coords[0].z;

                                double zter = territorio.getZ(coords[coords.Length-1].x, coords[coords.Length - 1].y, uSdM.m, false);
                                double offsetquotini = zter - quotiniSucc - prH;
                                double quotfin = offsetquotini + (pendenza*Lunghezza/100);

                                initQuoteIF(quotfin, offsetquotini);
                                saveCoords(0, coords);
                                redraw(mode);
                            }

                        }
                    }
                }
                return true;
            }
            else if (key.Equals("Elementi interni"))
            {
                // Collects the internal objects into the list type filtered by this link and shows
                // them in a list editor.
                int[] ss = getTipoElementiInterni().ToArray();
                if (ss != null && ss.Length > 0)
                {
                    csiActionCommand ac = new csiActionCommand(component, this);
                    component.makeElements(component, ss, "LINK='" + getLink() + "'", true);
                    ac.ShowListEditor("Elementi interni a " + getLinkName(), OT.OT_ELEMINTERNI, true);
                }
                return true;
            }
            
            // Opens the longitudinal profile named by a type prefix plus Nome, creating it when
            // missing.
            if (key.Equals("Disegna profilo"))
            {
                string strNome = "_elemento" + Nome;
                if (csiType() == OT.OT_CONDOTTA)
                    strNome = "_collettore" + Nome;
                else if (csiType() == OT.OT_REFLUA)
                    strNome = "_condotta" + Nome;
                else if (csiType() == OT.OT_CANALE)
                    strNome = "_canale" + Nome;
                else if (csiType() == OT.OT_STRADA)
                    strNome = "_strada" + Nome;
                else if (csiType() == OT.OT_ALVEO)
                    strNome = "_alveo" + Nome;

                csiProfilo pr = (csiProfilo)component.getObject(OT.OT_PROFILO, "Nome", strNome);
                // An existing profile whose first element is not this object is deleted and
                // rebuilt.
                if (pr != null && (pr.Elementi == null || pr.Elementi[0] == null || pr.Elementi[0].objID != this.ID))
                {
                    component.removeObject(OT.OT_PROFILO, pr.ID);
                    pr = null;
                }

                if (pr == null)
                {
                    pr = new csiProfilo(component);
                    pr.createDataRow();
                    pr.setDefault();
                    // Profile Tipo and element list depend on the element type and extension; the
                    // fallback branch sets no elements.
                    if (getExt().Equals("prfcor") && (csiType() == OT.OT_CONDOTTA || csiType() == OT.OT_CANALE || csiType() == OT.OT_ALVEO))
                    {
                        pr.Nome = strNome;
                        pr.Tipo = 6;// profilo idraulico
                        pr.setElements(getLink());
                    }
                    else if (csiType() == OT.OT_CONDOTTA)
                    {
                        pr.Nome = strNome;
                        pr.Tipo = 1;
                        pr.setElements(getLink());
                    }
                    else if (csiType() == OT.OT_REFLUA)
                    {
                        pr.Nome = strNome;
                        pr.Tipo = 2;
                        pr.setElements(getLink());
                    }
                    else if (csiType() == OT.OT_CANALE)
                    {
                        pr.Nome = strNome;
                        pr.Tipo = 3;
                        pr.setElements(getLink());
                    }
                    else if (csiType() == OT.OT_STRADA)
                    {
                        pr.Nome = strNome;
                        pr.Tipo = 4;
                        pr.setElements(getLink());
                    }
                    else if (csiType() == OT.OT_ALVEO)
                    {
                        pr.Nome = strNome;
                        pr.Tipo = 8;
                        pr.setElements(getLink());
                    }
                    else
                    {
                        pr.Nome = strNome;
                        pr.Tipo = 0;
                    }

                    pr.Descrizione = "Profilo " + pr.Nome;

                    component.addNewObject(pr);
                }

                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = pr.csiType();
                ac.objID = pr.ID;
                ac.drawmode = 2;
                component.switchCommand(ac);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Disables commands that do not apply to the view: altimetric edits in plan (0), profile
        /// and alignment generation in profile (2), splitting in section view (3). A null title is
        /// enabled.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            if (title == null)
                return true;

            if (mode.drawmode == 0)
            {
                if (title.Equals("Sposta su")) return false;
                else if (title.Equals("Sposta giù")) return false;
                else if (title.Equals("Aumenta pendenza")) return false;
                else if (title.Equals("Diminuisci pendenza")) return false;
                else if (title.Equals("Reset quote")) return false;
                else if (title.Equals("Allinea al precedente")) return false;
                else if (title.Equals("Allinea al successivo")) return false;
                else if (title.Equals("Collega al precedente")) return false;
                else if (title.Equals("Assegna quota iniziale e finale")) return false;
            }
            else if (mode.drawmode == 2)
            {
                if (title.Equals("Disegna profilo")) return false;
                else if (title.Equals("Genera tracciato planimetrico")) return false;
                else if (title.Equals("Genera sezioni")) return false;
                else if (title.Equals("Elimina sezioni")) return false;
                else if (title.Equals("Elimina tracciati")) return false;
                else if (title.Equals("Elimina tracciato altimetrico")) return false;
            }
            else if (mode.drawmode == 3)
            {
                if (title.Equals("Dividi")) return false;
            }
            
            return true;
        }

        /// <summary>
        /// Lets each alignment object clean up and leave the view, then clears both alignment data
        /// sets for this element; clearing errors are ignored.
        /// </summary>
        public void removeTracciati(IEdsCADView cadView)
        {
            csiObject[] tabs = component.getObjects(OT.OT_ELEMENTOTRACCIATO, "Elemento", getLinkName());
            if (tabs != null)
            {
                foreach (csiObject tabella in tabs)
                {
                    tabella.onRemoving();
                    if (cadView != null) tabella.removeFromDraw(cadView);
                }
            }

            try
            {
                component.clearData(OT.OT_ELEMENTOTRACCIATO, "Elemento", getLinkName());
                component.clearData(OT.OT_ELEMENTOTRACCIATOALTIMETRICO, "Elemento", getLinkName());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears only the vertical alignment data; errors are ignored.
        /// </summary>
        public void removeTracciatoAltimetrico(IEdsCADView cadView)
        {
            try
            {
                component.clearData(OT.OT_ELEMENTOTRACCIATOALTIMETRICO, "Elemento", getLinkName());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Children are removed from the view too, loading them first when the cache is empty.
        /// </summary>
        public override void removeFromDraw(IEdsDrawView cadview)
        {
            base.removeFromDraw(cadview);

            if (Equals(elemInterni, null))
                elemInterni = getElementiInterni(cadview.getCsiDrawMode());
            if (!Equals(elemInterni, null))
            {
                foreach (csiObject child in elemInterni)
                    child.removeFromDraw(cadview);
            }
        }

        /// <summary>
        /// Hook that fills profile stake data; empty here.
        /// </summary>
        public virtual void fillDataPic(ref csiProfilo.dataPic pic,double prog)
        {

        }

        /// <summary>
        /// Sets depths from a start value and a gradient. Example: Qini 100, height 0.5, Pend 1, a
        /// vertex at progressive 40 with terrain 103: zi 100.5, drop 0.4, elevation 100.1, stored z
        /// 2.9.
        /// </summary>
        public virtual void initQuoteIP(double Qini, double Pend)
        {
            if (coords == null)
                coords = loadCoords(0);

            double zT = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
            double zti = territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false);
            double prH = 0;
            // A missing tipologia or shape leaves the height at 0.
            try
            {
                prH = getTipologia().Forma2D.getAltezza(uSdM_L.m);
            }
            catch (Exception e) { }

            double zi = Qini + prH;

            // Stored first, because the loop reads pendenza through the property getter.
            setVar("pendenza", Pend);

            double zt_ini = zT - zi;

            for (int i = 1; i <= coords.Length; i++)
            {
                double vzT = territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m, false);

                double curProg=csiRappresentazioneMultiLinea.getProg(this, i, false);
                double salto = curProg * pendenza / 100;
                double vzef = zi - salto;
                coords[i - 1].z = vzT - vzef;
            }
            saveCoords(0, coords);
        }

        /// <summary>
        /// Like initQuoteIP, with the gradient derived from start and end: 100 and 99 on length 50
        /// give 2.
        /// </summary>
        public virtual void initQuoteIF(double Qini, double Qend)
        {
            if (coords == null)
                coords = loadCoords(0);

            double zT = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
            double zti = territorio.getZ(coords[coords.Length-1].x, coords[coords.Length-1].y, uSdM.m, false);
            double prH = 0;
            try
            {
                prH = getTipologia().Forma2D.getAltezza(uSdM_L.m);
            }
            catch (Exception e) { }

            double zi = Qini + prH;

            setVar("pendenza", (Qini - Qend) / Lunghezza * 100);


            double zt_ini = zT - Qini;

            for (int i = 1; i <= coords.Length; i++)
            {
                double vzT = territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m, false);

                double curProg = csiRappresentazioneMultiLinea.getProg(this, i, false);
                double salto = curProg * pendenza / 100;
                double vzef = zi - salto;
                coords[i - 1].z = vzT - vzef;
            }
            saveCoords(0, coords);
        }

        /// <summary>
        /// Puts the same z on every vertex, so the element keeps a constant depth under the
        /// terrain.
        /// </summary>
        public virtual void initQuotePA(double zi)
        {
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
                coords[i - 1].z = zi;
            saveCoords(0, coords);
        }

        /// <summary>
        /// Copies the previous element's last z to this element's first vertex, adds that element's
        /// drops when non-zero and saves; returns false when an element or its geometry is missing.
        /// </summary>
        public virtual bool collegaAlPrecedente(csiEMTrasporto precElem, bool bInverted)
        {
            if (precElem == null)
                return false;
            precElem.coords = precElem.loadCoords(0);
            if (precElem.coords == null)
                return false;
            coords = loadCoords(0);
            if (coords == null)
                return false;

            coords[0].z = precElem.coords[precElem.coords.Length-1].z;

            double salti = precElem.getNumSalti(precElem.coords.Length - 1, true);
            if(salti!=0)
                coords[0].z = coords[0].z + salti;

            saveCoords(0, coords);
            return true;
        }

        /// <summary>
        /// Start elevation: terrain minus first z. Without a territory and with an empty Piano it
        /// uses the plane's quota_pc instead; otherwise 0, also when there is no geometry.
        /// </summary>
        public virtual double getQini()
        {
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return 0;
            if (territorio != null)
                return territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false) - coords[0].z;
            else
            {
                if(Piano.Equals(""))
                {
                    csiObject pc = getObjPiano();
                    if (pc != null)
                        return pc.getVarD("quota_pc") - coords[0].z;
                }
            }
            return 0;
        }

        /// <summary>
        /// End elevation: terrain minus last z minus the drops up to the last vertex; the fallback
        /// matches getQini.
        /// </summary>
        public virtual double getQend()
        {
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return 0;
            if (territorio != null)
                return territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false) - coords[coords.Length-1].z - getNumSalti(coords.Length, true);
            else
            {
                if (Piano.Equals(""))
                {
                    csiObject pc = getObjPiano();
                    if (pc != null)
                        return pc.getVarD("quota_pc") - coords[coords.Length - 1].z;
                }
            }
            return 0;
        }

        /// <summary>
        /// Elevation change to a progressive: prog 30 with pendenza 2 and no drops gives -0.6.
        /// </summary>
        public virtual double getDZ(double prog, bool bIncludeSaltoFinale)
        {
            return (-prog * pendenza/100 - getNumSalti(prog, bIncludeSaltoFinale));
        }

        /// <summary>
        /// The gradient is set first, then Qini and Qend, and each property setter recomputes the
        /// depths in that order.
        /// </summary>
        public void setQiniQend(double Qini, double Qend)
        {
            pendenza = (Qini - Qend) / Lunghezza * 100;
            this.Qini = Qini;
            this.Qend = Qend;
        }

        /// <summary>
        /// Reads start and end elevations off a grade line given as (progressive, elevation)
        /// points. Example: points (0,100) and (100,98), progIni 20, length 50: 99.6 and 98.6, then
        /// setQiniQend.
        /// </summary>
        public virtual void setLivelletta(double progIni,point3D[] points)
        { 
            double progEnd=progIni+getLunghezza(false);

            bool bI=false;
            bool bE=false;

            double qlivIni=0;
            double qlivEnd=0;
            for (int iP = 1; iP < points.Length; iP++)
            {
                // Stops once both ends are found; when either end lies outside the points nothing
                // is set.
                if (bI && bE)
                    break;

                if (!bI && progIni >= points[iP-1].x && progIni <= points[iP].x)
                {
                    double x = points[iP].x - points[iP-1].x;
                    double y = points[iP].y - points[iP-1].y;
                    if (points[iP].x != points[iP - 1].x)
                        qlivIni = points[iP-1].y + (y / x) * (progIni - points[iP - 1].x);
                    else
                        qlivIni = points[iP - 1].y;
                    bI = true;
                }
                if (!bE && progEnd >= points[iP - 1].x && progEnd <= points[iP].x)
                {
                    double x = points[iP].x - points[iP - 1].x;
                    double y = points[iP].y - points[iP - 1].y;
                    if (points[iP].x != points[iP - 1].x)
                    {
                        qlivIni = points[iP - 1].y + (y / x) * (progIni - points[iP - 1].x);
                        qlivEnd = points[iP - 1].y + (y / x) * (progEnd - points[iP - 1].x);
                    }
                    else
                        qlivEnd = points[iP - 1].y;

                    bE = true;
                }
            }

            if (bI && bE)
                setQiniQend(qlivIni, qlivEnd);
        }

        /// <summary>
        /// Drop hooks default to none, so every drop term above is 0 unless overridden.
        /// </summary>
        public virtual int getNumSalti()
        {
            return 0;
        }

        public virtual double getSalto(int i)
        {
            return 0;
        }

        public virtual double getNumSalti(int v, bool bIncludiSaltoVertice)
        {
            return 0;
        }

        public virtual double getNumSalti(double prog, bool bIncludiSaltoProg)
        {
            return 0;
        }

        /// <summary>
        /// Point along the straight chord from first to last vertex, with z from Qini and the
        /// gradient; null with fewer than two vertices.
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            point3D[] pts = loadCoords(0);
            if (pts != null && pts.Length >= 2)
            {
                int n = pts.Length;
                double alfa = geometry.calcAngle(pts[0].x, pts[0].y, pts[n - 1].x, pts[n - 1].y);
                double qini = getQini();
                return new point3D(pts[0].x + prog * Math.Cos(alfa), pts[0].y + prog * Math.Sin(alfa), qini + prog * pendenza / 100);
            }
            else
                return null;
        }

        /// <summary>
        /// Width, minimum radius and alignment progressive default to 0.
        /// </summary>
        public virtual double getLarghezza()
        {
            return 0;
        }

        public virtual double getRmin()
        {
            return 0;
        }

        public double getProgTracciatoByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            return 0;
        }

        /// <summary>
        /// Checks that the progressive lies on a straight ("Rettifilo") vertical element followed
        /// by another straight one, showing message #1 or #2 when not.
        /// </summary>
        public void inserisciRaccordoAltimetrico(double prog, double Rv)
        {
            csiElementoTracciatoAltimetrico eta = getElementoTracciatoAltimetricoByProg(prog);
            if (eta == null || eta.Tipo != "Rettifilo")
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo alla progressiva(#1): " + ExtConvert.ToString(prog));
            }
            else
            {
                csiElementoTracciatoAltimetrico etaNext = getNextElementoTracciatoAltimetrico(eta);
                if (etaNext == null || etaNext.Tipo != "Rettifilo")
                    csiActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo alla progressiva(#2): " + ExtConvert.ToString(prog));
            }
        }

        /// <summary>
        /// Builds a clothoid of parameter A toward the curve radius and places it at the end of the
        /// given straight; its centre C is the intersection of a parallel to the straight offset by
        /// DR and a perpendicular through the straight's end offset by -xM.
        /// </summary>
        public void inserisciClotoideRC(csiElementoTracciato rettifilo, csiElementoTracciato curva, double A)
        {
            Clotoide clot = new Clotoide(A, curva.Raggio);
            clot.calc(10);
            double L = clot.getL();
            double xM = clot.M.x;
            double DR = clot.DR;

            retta rRettifilo = new retta(rettifilo.xT1, rettifilo.yT1, rettifilo.xT2, rettifilo.yT2, false);
            retta rPerp = new retta(false);
            rPerp.rettaPerp(rettifilo.xT2, rettifilo.yT2, rRettifilo);
            retta rParPerp = new retta(false);
            rParPerp.rettaParall(rPerp, -xM);
            retta rParRett = new retta(false);
            rParRett.rettaParall(rRettifilo, DR);
            point3D C = rParRett.interseca2(rParPerp);

            csiElementoTracciato clotoide = csiElementoTracciato.add(component, getLinkName(), "clotoide", rettifilo.ProgIni + rettifilo.Lunghezza, L, curva.Raggio, curva);
            clotoide.A = A;
            clotoide.setVar("xC", C.x);
            clotoide.setVar("yC", C.y);
            clotoide.setVar("alfaC", rRettifilo.incl);
        }

        /// <summary>
        /// Rebuilds the horizontal alignment: one prompted radius per inner vertex, a circular
        /// curve between straights, optional clothoids for roads, then progressives recomputed;
        /// returns the message list.
        /// </summary>
        public List<csiObjectMsgLink> makeTracciatoPlanimetrico(string objLink, IEdsCADView cadView)
        {
            coords = loadCoords(0);
            // One radius per inner vertex: 5 vertices give 3 radii; fewer than 2 vertices give a
            // negative size and throw.
            double[] raggi = new double[coords.Length - 2];
            for (int i = 1; i <= raggi.Length; i++)
                raggi[i - 1] = getRmin();

            string nomeElemento = getLinkName();
            component.clearMessages();

            // Existing radii are reused as defaults only when the count of circular curves equals
            // the count of inner vertices.
            csiObject[] arr = component.getObjects(OT.OT_ELEMENTOTRACCIATO, "Elemento", nomeElemento, "Tipo", "curva circolare", false);
            if (arr != null && arr.Length == raggi.Length)
            {
                for (int i = 1; i <= raggi.Length; i++)
                    raggi[i - 1] = arr[i - 1].getVarD("Raggio");
                component.addMessage("RIELABORAZIONE TRACCIATO");
            }
            else
                component.addMessage("NUOVO TRACCIATO");

            component.clearData(OT.OT_ELEMENTOTRACCIATO, "Elemento", nomeElemento);

            for (int i = 2; i <= coords.Length - 1; i++)
            {
                point3D ptA = coords[i - 2];
                point3D ptP = coords[i - 1];
                point3D ptB = coords[i];
                double R = raggi[i - 2];
                double A1 = 0;
                double A2 = 0;

                // An empty radius answer removes every alignment object and stops the procedure.
                string sR = csiActionCommand.getInputNumber(component, this, " Raggio " + i.ToString() + " vertice", "", ExtConvert.ToString(R), 300);
                if (sR.Equals(""))
                {
                    removeTracciati(cadView);
                    component.addMessage("Procedura interrotta");
                    return component.messages;
                }
                R = ExtConvert.ToDouble(sR);

                if (csiType() == OT.OT_STRADA)
                {
                    double Vmax = getVarD("Vmax");
                    double semiLarghezza = getLarghezza() / 2;
                    double Imax = getVarD("Imax");
                    double qmax1 = getVarD("sopraelev_max");
                    double qmax2 = getVarD("sopraelev_max");
                    double Amin = Strade.getAminClotodide1(R, Vmax, semiLarghezza, Imax, qmax1, qmax2);
                    string sA = Amin.ToString("#.##");
                    string intervallo;
                    string risposta = csiActionCommand.getInputList(component, this, " Si vuole inserire la clotoide?", new string[] { "SI", "NO" }, "NO", 300);
                    if (risposta.Equals("SI"))
                    {
                        // Re-asks the radius until it is at least the minimum clothoid parameter,
                        // or an empty answer ends the loop.
                        while (Amin > R)
                        {
                            csiActionCommand.ShowMessage(component, this, "Il valore minimo della clotoide " + Amin.ToString("#.##") + " è maggiore del raggio. E' necessario aumentare il raggio almeno pari al valore " + Amin.ToString("#.##"));
                            sR = csiActionCommand.getInputNumber(component, this, " Raggio " + i.ToString() + " vertice", "", ExtConvert.ToString(R), 300);
                            if (sR.Equals(""))
                                break;
                            R = ExtConvert.ToDouble(sR);
                        }
                        intervallo = "[" + Amin.ToString("#.##") + ";" + R.ToString("#.##") + "]";
                        sA = csiActionCommand.getInputNumber(component, this, "Parametro A della clotoide di entrata " + intervallo, intervallo, sA, 500);
                        if (!string.IsNullOrEmpty(sA))
                            A1 = ExtConvert.ToDouble(sA);
                        sA = csiActionCommand.getInputNumber(component, this, "Parametro A della clotoide di uscita " + intervallo, intervallo, sA, 500);
                        if (!string.IsNullOrEmpty(sA))
                            A2 = ExtConvert.ToDouble(sA);
                    }
                }

                Strade.CurvaResult res;
                double alfaC = 0;
                double alfaV = Strade.getAngoloVertice(ptA, ptP, ptB);
                retta r1 = new retta(ptA, ptP, true);
                retta r2 = new retta(ptP, ptB, true);

                if (A1 == 0 && A2 == 0)
                {
                    // A negative vertex angle swaps A and B, and the tangent points are swapped
                    // back below.
                    if (alfaV >= 0)
                        res = Strade.calcCurvaCircolare(ptA, ptP, ptB, R);
                    else
                        res = Strade.calcCurvaCircolare(ptB, ptP, ptA, R);

                    if (res.bOK)
                    {
                        component.addMessage("A" + ExtConvert.ToString(ptA) + " P" + ExtConvert.ToString(ptP) + " B" + ExtConvert.ToString(ptB) + "R=" + ExtConvert.ToString(R) + " alfaC=" + ExtConvert.ToString(alfaC) + " alfaV=" + ExtConvert.ToString(alfaV));
                        component.addMessage("=>> C" + ExtConvert.ToString(res.O));

                        point3D C = res.O;
                        alfaC = res.alfaC;
                        point3D T1, T2;
                        if (alfaV >= 0)
                        {
                            T1 = res.T1;
                            T2 = res.T2;
                        }
                        else
                        {
                            T1 = res.T2;
                            T2 = res.T1;
                        }

                        double progRett1 = 0;
                        double LRett1 = geometry.calcDist(T1, ptA);
                        double progCurva = progRett1 + LRett1;
                        // Arc length from the angle in degrees: 30 and R 100 give 52.36.
                        double LCurva = alfaC * Math.PI / 180 * R;
                        double progRett2 = geometry.calcDist(T2, ptP);
                        double LRett2 = geometry.calcDist(T2, ptB);

                        csiElementoTracciato rett1 = null;
                        csiElementoTracciato curva = null;
                        csiElementoTracciato rett2 = null;

                        // The first inner vertex creates the first straight; later vertices extend
                        // the last stored element to T1 when it is a straight.
                        if (i == 2)
                        {
                            rett1 = csiElementoTracciato.add(component, nomeElemento, "rettifilo", progRett1, LRett1, 0, null);
                            rett1.setVar("xT1", ptA.x);
                            rett1.setVar("yT1", ptA.y);
                            rett1.setVar("xT2", T1.x);
                            rett1.setVar("yT2", T1.y);
                            component.addMessage("Primo rettifilo Prog=" + ExtConvert.ToString(progRett1) + " L=" + ExtConvert.ToString(LRett1));
                        }
                        else
                        {
                            int nEl = component.getDataCount(OT.OT_ELEMENTOTRACCIATO);
                            rett1 = (csiElementoTracciato)component.getObject(OT.OT_ELEMENTOTRACCIATO, nEl);
                            if (rett1 != null && rett1.Tipo.Equals("rettifilo"))
                            {
                                rett1.setVar("xT2", T1.x);
                                rett1.setVar("yT2", T1.y);
                                component.addMessage("Modifico rettifilo L=" + ExtConvert.ToString(LRett1));
                            }
                        }

                        curva = csiElementoTracciato.add(component, nomeElemento, "curva circolare", progCurva, LCurva, R, null);
                        curva.setVar("xC", C.x);
                        curva.setVar("yC", C.y);
                        curva.setVar("alfaC", alfaC);
                        curva.setVar("xT1", T1.x);
                        curva.setVar("yT1", T1.y);
                        curva.setVar("xT2", T2.x);
                        curva.setVar("yT2", T2.y);
                        curva.setVar("Raggio", R);
                        curva.updateLunghezza();
                        component.addMessage("Curva Prog=" + ExtConvert.ToString(progCurva) + " L=" + ExtConvert.ToString(LCurva) + " R=" + R.ToString());

                        rett2 = csiElementoTracciato.add(component, nomeElemento, "rettifilo", progRett2, LRett2, 0, null);
                        rett2.setVar("xT1", T2.x);
                        rett2.setVar("yT1", T2.y);
                        rett2.setVar("xT2", ptB.x);
                        rett2.setVar("yT2", ptB.y);
                        component.addMessage("Rettifilo Prog=" + ExtConvert.ToString(progRett2) + " L=" + ExtConvert.ToString(LRett2));
                    }
                    else
                    {
                        component.addError("Impossibile calcolare la curva circolare nel vertice: " + (i - 1).ToString());
                    }
                }
                else
                {
                    res = Strade.calcCurvaCircolareConClotoidi(ptA, ptP, ptB, R, A1, A2);
                    if (res.bOK)
                    {
                        component.addMessage("A" + ExtConvert.ToString(ptA) + " P" + ExtConvert.ToString(ptP) + " B" + ExtConvert.ToString(ptB) + "R=" + ExtConvert.ToString(R) + " alfaC=" + ExtConvert.ToString(alfaC) + " alfaV=" + ExtConvert.ToString(alfaV));
                        component.addMessage("=>> A 1° Clotoide=" + ExtConvert.ToString(A1) + " A 2° Clotoide=" + ExtConvert.ToString(A2));
                        component.addMessage("=>> C=" + ExtConvert.ToString(res.O) + " T1=" + ExtConvert.ToString(res.T1clot) + " T2=" + ExtConvert.ToString(res.T2clot));

                        point3D C = res.O;
                        alfaC = res.alfaC;
                        point3D T1 = res.T1clot;
                        point3D T2 = res.T2clot;

                        double progRett1 = 0;
                        double LRett1 = geometry.calcDist(T1, ptA);
                        double progCurva = progRett1 + LRett1;
                        double LCurva = alfaC * Math.PI / 180 * R;
                        double LRett2 = geometry.calcDist(T2, ptB);
                        // Clothoid length A² / R: A 60 and R 100 give 36.
                        double LClot1 = A1 * A1 / R;
                        double LClot2 = A2 * A2 / R;

                        csiElementoTracciato rett1 = null;
                        csiElementoTracciato clot1 = null;
                        csiElementoTracciato curva = null;
                        csiElementoTracciato clot2 = null;
                        csiElementoTracciato rett2 = null;

                        if (i == 2)
                        {
                            rett1 = csiElementoTracciato.add(component, nomeElemento, "rettifilo", progRett1, LRett1, 0, null);
                            rett1.setVar("xT1", ptA.x);
                            rett1.setVar("yT1", ptA.y);
                            rett1.setVar("xT2", T1.x);
                            rett1.setVar("yT2", T1.y);
                            component.addMessage("Primo rettifilo Prog=" + ExtConvert.ToString(progRett1) + " L=" + ExtConvert.ToString(LRett1));
                        }
                        else
                        {
                            int nEl = component.getDataCount(OT.OT_ELEMENTOTRACCIATO);
                            rett1 = (csiElementoTracciato)component.getObject(OT.OT_ELEMENTOTRACCIATO, nEl);
                            if (rett1 != null && rett1.Tipo.Equals("rettifilo"))
                            {
                                rett1.setVar("xT2", T1.x);
                                rett1.setVar("yT2", T1.y);
                                component.addMessage("Modifico rettifilo L=" + ExtConvert.ToString(LRett1));
                            }
                        }

                        if (A1 > 0)
                        {
                            clot1 = csiElementoTracciato.add(component, getLinkName(), "clotoide", rett1.ProgIni + rett1.Lunghezza, LClot1, R, null);
                            clot1.A = A1;
                            clot1.setVar("xC", res.O.x);
                            clot1.setVar("yC", res.O.y);
                            clot1.setVar("alfaC", r1.incl);
                            clot1.setVar("xT1", res.T1clot.x);
                            clot1.setVar("yT1", res.T1clot.y);
                            clot1.setVar("xT2", res.C1.x);
                            clot1.setVar("yT2", res.C1.y);
                            clot1.InvertX = false;
                            clot1.InvertY = Strade.getInvertY(res.caso, 0);
                        }

                        curva = csiElementoTracciato.add(component, nomeElemento, "curva circolare", progCurva, LCurva, R, null);
                        curva.setVar("xC", C.x);
                        curva.setVar("yC", C.y);
                        curva.setVar("alfaC", alfaC);
                        curva.setVar("xT1", res.C1.x);
                        curva.setVar("yT1", res.C1.y);
                        curva.setVar("xT2", res.C2.x);
                        curva.setVar("yT2", res.C2.y);
                        curva.updateLunghezza();
                        component.addMessage("Curva Prog=" + ExtConvert.ToString(progCurva) + " L=" + ExtConvert.ToString(LCurva) + " R=" + R.ToString());

                        if (A2 > 0)
                        {
                            clot2 = csiElementoTracciato.add(component, getLinkName(), "clotoide", rett1.ProgIni + rett1.Lunghezza + LCurva, LClot2, R, null);
                            clot2.A = A2;
                            clot2.setVar("xC", res.O.x);
                            clot2.setVar("yC", res.O.y);
                            clot2.setVar("alfaC", r2.incl + 180);
                            clot2.setVar("xT1", res.T2clot.x);
                            clot2.setVar("yT1", res.T2clot.y);

                            // The exit clothoid's end point is computed in its local frame and
                            // turned to global coordinates.
                            Clotoide clot = new Clotoide(A2, R);
                            int nPassi = 10;
                            clot.calc(nPassi);
                            SistemaRiferimento2D sr = new SistemaRiferimento2D(clot2.xT1, clot2.yT1, clot2.alfaC, false, true);
                            double dTau = clot.getTau() / nPassi;
                            point2D ptFine = new point2D(0, 0);
                            clot.calc(nPassi * dTau, nPassi, true);
                            ptFine.x = clot.getX(clot.getTau());
                            ptFine.y = clot.getY(clot.getTau());
                            sr.Local2Global(ptFine);
                            clot2.setVar("xT2", ptFine.x);
                            clot2.setVar("yT2", ptFine.y);
                            clot2.InvertX = true;
                            clot2.InvertY = Strade.getInvertY(res.caso, 1);
                        }

                        rett2 = csiElementoTracciato.add(component, nomeElemento, "rettifilo", rett1.ProgIni + rett1.Lunghezza + LCurva + 2 * LClot2, LRett2, 0, null);
                        rett2.setVar("xT1", res.T2clot.x);
                        rett2.setVar("yT1", res.T2clot.y);
                        rett2.setVar("xT2", ptB.x);
                        rett2.setVar("yT2", ptB.y);
                        component.addMessage("Rettifilo Prog=" + ExtConvert.ToString(rett2.ProgIni) + " L=" + ExtConvert.ToString(rett2.Lunghezza));
                    }
                    else
                    {
                        component.addError("Impossibile calcolare la curva circolare e le clotoidi nel vertice: " + (i - 1).ToString() + "=> " + res.msg + " caso: " + res.caso.ToString());
                    }
                }
            }

            // Progressives are rebuilt in stored order from each length: lengths 30, 52.4, 20
            // start at 0, 30 and 82.4.
            double prog = 0;
            arr = component.getObjects(OT.OT_ELEMENTOTRACCIATO, "Elemento", nomeElemento);
            if (arr != null && arr.Length != 0)
            {
                for (int i = 1; i <= arr.Length; i++)
                {
                    csiElementoTracciato et = arr[i - 1] as csiElementoTracciato;
                    et.setVar("ProgIni", prog);
                    et.updateLunghezza();
                    prog += et.Lunghezza;
                }
            }

            if (cadView != null)
                cadView.setObjectSel(this);
            return component.messages;
        }

        /// <summary>
        /// One straight grade line per horizontal element, from the terrain at its ends; the main
        /// object's Zini is added to the start elevation.
        /// </summary>
        public List<csiObjectMsgLink> makeTracciatoAltimetrico(string objLink, IEdsCADView cadView)
        {
            component.clearMessages();
            string nomeElemento = getLinkName();
            double prog = 0;
            double Zini = component.getMainObject().getVarD("Zini");
            csiObject[] arr = component.getObjects(OT.OT_ELEMENTOTRACCIATO, "Elemento", nomeElemento);
            if (arr != null && arr.Length != 0)
            {
                for (int i = 1; i <= arr.Length; i++)
                {
                    csiElementoTracciato et = arr[i - 1] as csiElementoTracciato;
                    et.setVar("ProgIni", prog);
                    et.updateLunghezza();

                    double zIni = 0;
                    double zFin = 0;
                    double pend = 0;
                    // Elements with InvertX read their ends swapped.
                    if (!et.InvertX)
                    {
                        zIni = territorio.getZ(et.xT1, et.yT1, uSdM.m, false);
                        zFin = territorio.getZ(et.xT2, et.yT2, uSdM.m, false);
                    }
                    else
                    {
                        zIni = territorio.getZ(et.xT2, et.yT2, uSdM.m, false);
                        zFin = territorio.getZ(et.xT1, et.yT1, uSdM.m, false);
                    }
                    // Gradient in percent: terrain 100 to 101 over 50 gives 2.
                    pend = (zFin - zIni) / et.Lunghezza * 100;

                    csiElementoTracciatoAltimetrico eta = csiElementoTracciatoAltimetrico.add(component, nomeElemento, "Livelletta", prog, prog + et.Lunghezza, Zini + zIni, pend, 0);
                    if (eta != null)
                    {
                        eta.setVar("Lunghezza", et.Lunghezza);
                        eta.recalc("Lunghezza");
                        component.addMessage("Livelletta a prog=" + ExtConvert.ToString(prog) + " quota=" + ExtConvert.ToString(Zini + zIni + prog * pend / 100));
                    }
                    prog += et.Lunghezza;
                }
            }
            return component.messages;
        }

        /// <summary>
        /// Walks the elements adding lengths in returned order; a progressive on a boundary belongs
        /// to the earlier element: lengths 30 and 20 place 30 in the first and 30.01 in the second.
        /// </summary>
        public csiElementoTracciato getElementoTracciatoByProg(double prog)
        {
            double progIni = 0;
            double progFin;
            csiObject[] arr = component.getObjects(OT.OT_ELEMENTOTRACCIATO, "Elemento", getLinkName());
            if (arr != null)
            {
                foreach (csiObject o in arr)
                {
                    csiElementoTracciato et = (csiElementoTracciato)o;
                    progFin = progIni + et.Lunghezza;
                    if (prog >= progIni && prog <= progFin)
                        return et;
                    progIni = progFin;
                }
            }
            return null;
        }

        public csiElementoTracciatoAltimetrico getElementoTracciatoAltimetricoByProg(double prog)
        {
            double progIni = 0;
            double progFin;
            csiObject[] arr = component.getObjects(OT.OT_ELEMENTOTRACCIATOALTIMETRICO, "Elemento", getLinkName());
            if (arr != null)
            {
                foreach (csiObject o in arr)
                {
                    csiElementoTracciatoAltimetrico eta = (csiElementoTracciatoAltimetrico)o;
                    progFin = progIni + eta.Lunghezza;
                    if (prog >= progIni && prog <= progFin)
                        return eta;
                    progIni = progFin;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the element after emt in the order getObjects gives, or null when it is last or
        /// missing.
        /// </summary>
        public csiElementoTracciato getNextElementoTracciato(csiElementoTracciato emt)
        {
            csiObject[] arr = component.getObjects(OT.OT_ELEMENTOTRACCIATO, "Elemento", emt.Elemento);
            if (arr != null)
            {
                for (int i = 1; i <= arr.Length; i++)
                {
                    csiElementoTracciato et = arr[i - 1] as csiElementoTracciato;
                    if (et.ID == emt.ID && i < arr.Length)
                        return arr[i] as csiElementoTracciato;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the list sorted by ProgIni, so next means the element with the next start
        /// progressive.
        /// </summary>
        public csiElementoTracciatoAltimetrico getNextElementoTracciatoAltimetrico(csiElementoTracciatoAltimetrico emta)
        {
            csiObject[] arr = component.getObjectsFS(OT.OT_ELEMENTOTRACCIATOALTIMETRICO, "Elemento='" + escapeFiltro(emta.Elemento) + "'", "ProgIni");
            if (arr != null)
            {
                for (int i = 1; i <= arr.Length; i++)
                {
                    csiElementoTracciatoAltimetrico eta = arr[i - 1] as csiElementoTracciatoAltimetrico;
                    if (eta.ID == emta.ID && i < arr.Length)
                        return arr[i] as csiElementoTracciatoAltimetrico;
                }
            }
            return null;
        }

        /// <summary>
        /// Previous element in ProgIni order, or null for the first.
        /// </summary>
        public csiElementoTracciatoAltimetrico getPreviousElementoTracciatoAltimetrico(csiElementoTracciatoAltimetrico emta)
        {
            csiObject[] arr = component.getObjectsFS(OT.OT_ELEMENTOTRACCIATOALTIMETRICO, "Elemento='" + escapeFiltro(emta.Elemento) + "'", "ProgIni");
            if (arr != null)
            {
                for (int i = 1; i <= arr.Length; i++)
                {
                    csiElementoTracciatoAltimetrico eta = arr[i - 1] as csiElementoTracciatoAltimetrico;
                    if (eta.ID == emta.ID && i > 1)
                        return arr[i - 2] as csiElementoTracciatoAltimetrico;
                }
            }
            return null;
        }

        /// <summary>
        /// Elevation from the vertical element whose range holds the progressive: start 0,
        /// elevation 100, gradient -2 give 99.5 at 25; 0 when none covers it, or the geometry value
        /// when there is no list.
        /// </summary>
        public double getQuotaProgettoTracciato(double prog)
        {
            string nomeElemento = getLinkName();
            double quota = 0;
            csiObject[] arr = component.getObjects(OT.OT_ELEMENTOTRACCIATOALTIMETRICO, "Elemento", nomeElemento);
            if (arr != null)
            {
                foreach (csiObject o in arr)
                {
                    csiElementoTracciatoAltimetrico eta = (csiElementoTracciatoAltimetrico)o;
                    if (prog >= eta.ProgIni && prog <= eta.ProgEnd)
                        return eta.QuotaIni + (prog - eta.ProgIni) * eta.Pendenza / 100;
                }
            }
            else
                quota = getQuotaProgetto(prog);
            return quota;
        }

        /// <summary>
        /// Returns the second entry of the length statistics for the alignment elements, or 0
        /// without statistics.
        /// </summary>
        public double getLunghezzaByTracciato()
        {
            double[] stat = component.getStatisticData2(OT.OT_ELEMENTOTRACCIATO, "Lunghezza", "Elemento", getLinkName());
            if (stat != null)
                return stat[1];
            else
                return 0;
        }

        /// <summary>
        /// Creates sections at every alignment element's start and end plus at each step, or along
        /// the plain polyline when there is no alignment, then renames them and updates altimetry.
        /// </summary>
        public List<csiObjectMsgLink> makeSezioni(string objLink, IEdsCADView cadView)
        {
            csiObject[] arr = component.getObjects(OT.OT_ELEMENTOTRACCIATO, "Elemento", getLinkName());
            component.clearMessages();
            double prog = 0;
            string sProgIni = "0";
            string sProgFin = "0";
            string sPasso = "30";
            double L = getLunghezzaByTracciato();
            // Without alignment length the polyline length sets the default end.
            if (L == 0)
                L = getLunghezza(0);
            sProgFin = ExtConvert.ToString(L);

            // Any empty answer stops with the current messages and nothing removed.
            sProgIni = csiActionCommand.getInputNumber(component, this, "Da prog[m]", "", sProgIni, 250);
            if (sProgIni == "")
                return component.messages;
            sProgFin = csiActionCommand.getInputNumber(component, this, "a prog[m]", "", sProgFin, 250);
            if (sProgFin == "")
                return component.messages;
            sPasso = csiActionCommand.getInputNumber(component, this, "passo[m]", "", sPasso, 250);
            if (sPasso == "")
                return component.messages;
            strLen = csiActionCommand.getInputNumber(component, this, "larghezza sezione[m]", "", strLen, 300);
            if (strLen == "")
                return component.messages;
            strNpunti = csiActionCommand.getInputNumber(component, this, "Numero di punti per lato", "", strNpunti, 300);
            if (strNpunti == "")
                return component.messages;

            double progIni = ExtConvert.ToDouble(sProgIni);
            double progFin = ExtConvert.ToDouble(sProgFin);
            double passo = ExtConvert.ToDouble(sPasso);
            double len = ExtConvert.ToDouble(strLen);
            // Convert.ToInt16 throws for text that is not a whole number in range.
            int npunti = Convert.ToInt16(strNpunti);

            component.addMessage("Generazione sezioni da prog[m]: " + progIni.ToString());
            component.addMessage("Generazione sezioni a prog[m]: " + progFin.ToString());
            component.addMessage("Passo[m]: " + passo.ToString());
            component.addMessage("Lunghezza della sezione[m]: " + len.ToString());
            component.addMessage("Numero di punti: " + npunti.ToString());

            // Sections of this element from an earlier run are cleared first.
            if (csiType() == OT.OT_ALVEO)
                component.clearData(OT.OT_SEZIONEALVEO, "LinkET", getLink());
            else
                component.clearData(OT.OT_SEZIONE, "LinkET", getLink());

            if (arr != null && arr.Length != 0)
            {
                csiElementoTracciato et = null;
                csiElementoTracciato etPrec = null;
                foreach (csiObject o in arr)
                {
                    et = o as csiElementoTracciato;
                    csiSezioneTracciato.add(component, component.getNextName(OT.OT_SEZIONE, Nome + "."), et.getLink(), Math.Round(et.ProgIni, 2), len, npunti, getSezioneTipo(), getLink());
                    csiSezioneTracciato.add(component, component.getNextName(OT.OT_SEZIONE, Nome + "."), et.getLink(), Math.Round(et.ProgIni + et.Lunghezza, 2), len, npunti, getSezioneTipo(), getLink());
                }

                if (passo > 0)
                {
                    // Example: 0 to 100 with step 30: 100/30 rounds to 3, plus 1 gives 4 sections
                    // at 0, 30, 60, 90; a value past progFin ends the loop.
                    int nsez = Convert.ToInt16((progFin - progIni) / passo) + 1;
                    for (int i = 1; i <= nsez; i++)
                    {
                        prog = progIni + (i - 1) * passo;
                        if (prog > progFin)
                            break;

                        et = getElementoTracciatoByProg(prog);
                        // When the step crosses into a new element, a section is also placed at
                        // the end of the previous one.
                        if (et != null && etPrec != null && et.ID != etPrec.ID)
                            csiSezioneTracciato.add(component, component.getNextName(OT.OT_SEZIONE, Nome + "."), etPrec.getLink(), Math.Round(etPrec.ProgIni + etPrec.Lunghezza, 2), len, npunti, getSezioneTipo(), getLink());

                        if (et != null)
                            csiSezioneTracciato.add(component, component.getNextName(OT.OT_SEZIONE, Nome + "."), et.getLink(), prog, len, npunti, getSezioneTipo(), getLink());
                        else
                            component.addMessage("Elemento del tracciato non trovato alla prog: " + ExtConvert.ToString(prog));
                        etPrec = et;
                    }

                    if (et != null && csiSezioneTracciato.find(component, et.getLink(), Math.Round(et.ProgIni + et.Lunghezza, 2)) == null)
                        csiSezioneTracciato.add(component, component.getNextName(OT.OT_SEZIONE, Nome + "."), et.getLink(), Math.Round(et.ProgIni + et.Lunghezza, 2), len, npunti, getSezioneTipo(), getLink());
                }
            }
            else
            {
                if (passo > 0)
                {
                    csiSezioneTracciato sez = null;
                    // Without alignment there is no + 1: 0 to 100 with step 30 gives 0, 30, 60,
                    // then a final section at the rounded length when none exists there.
                    int nsez = Convert.ToInt16((progFin - progIni) / passo);
                    for (int i = 1; i <= nsez; i++)
                    {
                        prog = progIni + (i - 1) * passo;
                        if (csiType() == OT.OT_ALVEO)
                            sez = csiSezioneAlveo.add(component, Nome + "." + i.ToString(), getLink(), prog, len, npunti, getSezioneTipo(), getLink());
                        else
                            sez = csiSezioneTracciato.add(component, Nome + "." + i.ToString(), getLink(), prog, len, npunti, getSezioneTipo(), getLink());
                        if (sez != null)
                            sez.redraw();
                    }

                    if (csiType() != OT.OT_ALVEO)
                    {
                        if (csiSezioneTracciato.find(component, getLink(), Math.Round(Lunghezza, 2)) == null)
                        {
                            sez = csiSezioneTracciato.add(component, Nome + "." + (nsez + 1).ToString(), getLink(), Math.Round(Lunghezza, 2), len, npunti, getSezioneTipo(), getLink());
                            if (sez != null)
                                sez.redraw();
                        }
                    }
                    else
                    {
                        if (csiSezioneAlveo.find(component, getLink(), Math.Round(Lunghezza, 2)) == null)
                        {
                            sez = csiSezioneAlveo.add(component, Nome + "." + (nsez + 1).ToString(), getLink(), Math.Round(Lunghezza, 2), len, npunti, getSezioneTipo(), getLink());
                            if (sez != null)
                                sez.redraw();
                        }
                    }
                }
            }

            // Only non-riverbed sections are renamed and get altimetry updates.
            int nGenerate = 0;
            if (csiType() != OT.OT_ALVEO)
            {
                renameSezioniTracciato(cadView);
                csiSezioneTracciato.updateAltimetria(component, OT.OT_SEZIONE);
                nGenerate = component.getDataCount(OT.OT_SEZIONE, "LinkET", getLink());
            }
            else
                nGenerate = component.getDataCount(OT.OT_SEZIONEALVEO, "LinkET", getLink());

            component.addMessage("Generate " + nGenerate.ToString() + " sezioni");

            // The alignment objects are redrawn and the element reselected in the view.
            if (cadView != null)
            {
                if (arr != null)
                {
                    foreach (csiObject o in arr)
                        o.draw(cadView.getCsiDrawMode());
                }
                cadView.setObjectSel(this);
            }
            return component.messages;
        }

        /// <summary>
        /// Prompts for progressive, width and points per side, then adds one section, linked to the
        /// alignment element at that progressive when the road has one; an empty answer cancels.
        /// </summary>
        public virtual void addSezione(IEdsCADView view, point2D pt)
        {
            string sProg = "0";
            double prog = 0;
            csiDrawMode mode = view.getCsiDrawMode();
            csiSezioneTracciato sez = null;

            sProg = csiActionCommand.getInputNumber(component, this, "Progressiva[m]", "]0;" + ExtConvert.ToString(Lunghezza) + "]", sProg, 250);
            if (sProg == "")
                return;
            strLen = csiActionCommand.getInputNumber(component, this, "larghezza sezione[m]", "", strLen, 250);
            if (strLen == "")
                return;
            strNpunti = csiActionCommand.getInputNumber(component, this, "Numero di punti per lato", "", strNpunti, 250);
            if (strNpunti == "")
                return;

            double len = ExtConvert.ToDouble(strLen);
            int npunti = Convert.ToInt16(strNpunti);

            if (csiType() == OT.OT_STRADA)
            {
                if (component.getDataCount(OT.OT_ELEMENTOTRACCIATO, "Elemento", getLinkName()) > 0)
                {
                    prog = ExtConvert.ToDouble(sProg);
                    csiElementoTracciato et = getElementoTracciatoByProg(prog);
                    if (et != null)
                        sez = csiSezioneTracciato.add(component, Nome, et.getLink(), prog, len, npunti, getSezioneTipo(), getLink());
                }
                else
                {
                    prog = ExtConvert.ToDouble(sProg);
                    if (!sProg.Equals(""))
                        sez = csiSezioneTracciato.add(component, Nome, getLink(), prog, len, npunti, getSezioneTipo(), getLink());
                }
            }
            else
            {
                prog = ExtConvert.ToDouble(sProg);
                if (!sProg.Equals(""))
                {
                    if (csiType() == OT.OT_ALVEO)
                        sez = csiSezioneAlveo.add(component, Nome, getLink(), prog, len, npunti, getSezioneTipo(), getLink());
                    else
                        sez = csiSezioneTracciato.add(component, Nome, getLink(), prog, len, npunti, getSezioneTipo(), getLink());
                }
            }

            if (sez != null)
                sez.draw(mode);
        }

        /// <summary>
        /// Two-point variant used for riverbeds; empty here.
        /// </summary>
        public virtual void addSezione(IEdsCADView view, point2D pt1, point2D pt2)
        {
        }

        /// <summary>
        /// Without alignment the section links to this element with an empty progressive; with
        /// alignment it needs an element at the progressive, else returns null.
        /// </summary>
        public csiSezioneTracciato addSezioneTracciato(double progressiva, double len, int punti)
        {
            csiSezioneTracciato sez = null;
            if (component.getDataCount(OT.OT_ELEMENTOTRACCIATO, "Elemento", getLinkName()) == 0)
                sez = csiSezioneTracciato.add(component,Nome, getLink(), "", len, punti, getSezioneTipo());
            else
            {
                csiElementoTracciato etr = getElementoTracciatoByProg(progressiva);
                if (etr != null)
                    sez = csiSezioneTracciato.add(component, Nome, etr.getLink(), progressiva, len, punti, getSezioneTipo(), getLink());
            }

            return sez;
            
        }

        /// <summary>
        /// Names sections by progressive order as Nome.1, Nome.2; the first pass gives each a
        /// temporary "_" name, so the second never assigns a name still held by another section in
        /// the list.
        /// </summary>
        public void renameSezioniTracciato(IEdsCADView view)
        {
            csiObject[] arr = component.getObjectsFS(OT.OT_SEZIONE, "LinkET='" + getLink() + "'", "Progressiva");
            if (arr != null && arr.Length != 0)
            {
                for (int i = 1; i <= arr.Length; i++)
                    arr[i - 1].setVar("Nome", "_" + Nome + "." + i.ToString());
                for (int i = 1; i <= arr.Length; i++)
                    arr[i - 1].setVar("Nome", Nome + "." + i.ToString());
            }
        }

        /// <summary>
        /// Creates one vertex object per coordinate with LinkPos 1..n and name getName() + ".i",
        /// placed at the reference plus the vertex x and y.
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo rif = getRif();
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice vert = new csiVertice(component);
                vert.createDataRow();
                vert.setDefault();
                vert.Stile = StileVertice;
                vert.Link = getLink();
                vert.LinkPos = i.ToString();
                vert.Nome = getName() + "." + i.ToString();
                vert.setVar("X", rif.x + coords[i - 1].x);
                vert.setVar("Y", rif.y + coords[i - 1].y);

                component.addNewObject(vert);
            }
        }

        /// <summary>
        /// Opens a data view of the vertex objects titled with the element name.
        /// </summary>
        public virtual void showVertex()
        {
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = OT.OT_VERTICE;
            ac.title = "Vertici di " + objectName()+"."+getName();

            component.switchCommand(ac);
        }

        /// <summary>
        /// Places every section object in the named table at steps of 25 along x.
        /// </summary>
        private void insertSezioniTracciatoInVista(string tavName)
        {
            csiTavola tav = (csiTavola)component.getObject(OT.OT_VISTA, "Nome", tavName);
            if (tav != null)
            {
                double curPosX = 0;                  //posizione relativa per inserimento sezioni nelle viste
                double curPosY = 0;
                double deltaposY = 0;
                double deltaposX = 25;

                csiObject[] arr = component.getObjects(OT.OT_SEZIONE);
                if (arr != null)
                {
                    foreach (csiObject o in arr)
                    {
                        csiVista.add(component, tav.getLink(), o.objectName(), o.ID, o.getName(), "3", "", curPosX, curPosY, 1, 1, 0);
                        curPosX = curPosX + deltaposX;
                        curPosY = curPosY + deltaposY;
                    }
                }
            }
        }

        /// <summary>
        /// Shape building is delegated; the rif argument is not passed on in 2D.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape2D(this, mode, null);
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape3D(this, mode, rif);
        }

        /// <summary>
        /// Draws every vertex object, or with bOnlyInternal skips the first and last; with one or
        /// none nothing is drawn.
        /// </summary>
        public virtual void drawVertex(csiDrawMode mode,bool bOnlyInternal)
        {
            int n = component.getDataCount(OT.OT_VERTICE);
            if (n <= 1)
                return;

            int start = 1;
            int end= n;

            if(bOnlyInternal)
            {
                start = 2;
                end = n - 1;
            }

            for (int i = start; i <= end; i++)
                ((csiVertice)component.getObject(OT.OT_VERTICE, i)).draw(mode);
        }

        /// <summary>
        /// Renders the element for the draw mode, then its internal objects with mode.parent set to
        /// this, always restoring the original layer at the end.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            coords = loadCoords(mode.drawmode);
            // A linear element without geometry first tries to build one from its origin and
            // recipient.
            if (getGeometryType("pianta").Equals("lineare") && (coords == null || coords.Length < 2)) 
                createConnessioni(mode, false);

            if (Equals(coords, null) || coords.Length < 2)
                return;

            // Disabled elements are not drawn under extension "dep".
            if (Disabilitato && getExt().Equals("dep"))
                return;

            csiObject parent = component.getDrawObject(mode.view);

            // The view options are copied into the static fields only when the drawn parent is of
            // this same type.
            if (parent.csiType() == csiType())
            {
                csiEMTrasporto.csiViewOption ov1 = (csiEMTrasporto.csiViewOption)mode.viewObjectOptions;
                if (!Equals(ov1, null))
                {
                    bVisualizzaVertici = ov1.VisualizzaVerticiInterni;
                    StileVertice = ov1.StileVertice;
                }
            }

            if (elemInterni == null) elemInterni = getElementiInterni(mode);

            string nomelayer = getLayerName(mode);
            
            mode.view.addLayer(nomelayer, csiColor.foreground, 0, true);
            string curlayer = mode.view.changeLayer(nomelayer);

            component.drawReferences(mode,getLink());

            // pianta
            if (mode.drawmode == 0)
            {
                if (!mode.viewmodeName.Equals("Planimetria"))
                {
                    if (rif == null)
                        rif = getRif(parent);

                    // disegna il tracciato stradale
                    csiShape2D shape = getShape2D(mode, rif);
                    if (shape != null)
                        shape.draw(mode.cadView());

                }

                // Vertex objects are rebuilt from scratch on each draw for this one type before
                // the inner ones are drawn.
                if (bVisualizzaVertici  && csiType()==OT.OT_REFLUA)
                {
                    component.clearData(155);
                    makeVertex();
                    drawVertex(mode,true);
                }

                // With extension "road", the plan also shows the alignment and the sections.
                if (getExt().Equals("road"))
                {
                    drawTracciato(mode);
                    drawSezioni(mode);
                }
            }
            else if (mode.drawmode == 1)
            {
                csiRifInfo rifChild = getRif(parent);
                csiShape3D shape3D = getShape3D(mode, rifChild);
                if (shape3D != null)
                    shape3D.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == 2)
            {  

                // Road profiles use the vertical alignment when horizontal alignment objects
                // exist.
                if (csiType() == OT.OT_STRADA)
                {
                    if (component.getDataCount(OT.OT_ELEMENTOTRACCIATO, "Elemento", getLinkName()) > 0)
                        drawProfiloTracciato(mode, parent.getChildRif(this));
                    else
                        drawProfilo(mode, parent.getChildRif(this));
                }
                else
                    drawProfilo(mode, parent.getChildRif(this));
            }
            // sezioni
            else if (mode.drawmode == 3)
            {
                drawSezione(mode, parent.getChildRif(), 0, 0, null,"");
            }
            else if (mode.drawmode == 4)
            {
                if (rif == null)
                    rif = getRif(parent);

                // disegna il tracciato stradale
                csiShape2D shape = getShape2D(mode, rif);
                if (shape != null)
                    shape.draw(mode.cadView());
            }
            else if (mode.drawmode == 10)
            {
                // Map mode colour and thickness come from the style, defaulting to water colour
                // and 1.
                csiColor c = csiColor.acqua;
                double thick = 1;
                csiStile sty = component.getStile(Stile);
                if (sty != null)
                {
                    c = sty.ColoreMappa;
                    thick = sty.DimMappa;
                }

                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                mode.gisView().addPolyline(c, (int)thick, point2D.getList2D(coords, 1, 1));
            }

            // Children read mode.parent to know which element they are drawn for.
            mode.parent = this;

            if (elemInterni != null)
            {
                foreach (csiObject child in elemInterni)
                    if (((csiProduct)child).canDraw(mode))
                        ((csiProduct)child).draw(mode);
            }

            mode.view.changeLayer(curlayer); // setta il layer originariamente presente nel CAD
        }

        /// <summary>
        /// Alignment objects are drawn in Pos order.
        /// </summary>
        public virtual void drawTracciato(csiDrawMode mode)
        {
            csiObject[] arr = component.getObjectsFS(OT.OT_ELEMENTOTRACCIATO,"Elemento='" + escapeFiltro(getLinkName())+"'","Pos");
            if (arr != null)
            {
                foreach (csiObject o in arr)
                    o.draw(mode);
            }
        }

        public virtual void drawSezioni(csiDrawMode mode)
        {
            csiObject[] arr = component.getObjects(OT.OT_SEZIONE, "Link", getLink());
            if (arr != null)
            {
                foreach (csiObject o in arr)
                    o.draw(mode);
            }
        }

        /// <summary>
        /// Returns false when there is no vertical alignment object to draw.
        /// </summary>
        public virtual bool drawProfiloTracciato(csiDrawMode mode, csiRifInfo rif)
        {
            csiObject[] arr = component.getObjects(OT.OT_ELEMENTOTRACCIATOALTIMETRICO, "Elemento", getLinkName());
            if (arr != null && arr.Length != 0)
            {
                foreach (csiObject o in arr)
                    o.draw(mode);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Turns each vertex into a profile point (progressive, elevation) scaled by rif, inserting
        /// drops at manholes and vertices, then draws the lines enabled in the view options from
        /// those points.
        /// </summary>
        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            IEdsCADView cadsel = mode.cadView();
            csiObject target = (csiObject)cadsel.getObjectDraw();

            csiProfilo.ViewOption vo = (csiProfilo.ViewOption)mode.viewObjectOptions;

            csiTipologia tipologia = getTipologia();
            csiForma2D fw = tipologia != null ? tipologia.Forma2D : null;
            csiStile s = component.getStile(Stile);
            // Without a tipologia or style nothing is drawn and rifcoords keeps its previous
            // points.
            if (tipologia==null || s == null) 
                return;

            if (target != null && target.csiType() == selbeZa.OT.OT_PROFILO)
                currentProfilo = (csiProfilo)target;

            List<point3D> res = new List<point3D>();
            double x, y, zT;
            double L = Lunghezza;
            int n_salti = getNumSalti();

            if (rif.alfa != 180)
            {                                      //se non invertita la progressiva
                for (int i = 1; i <= coords.Length; i++)
                {                       //per ogni vertice
                    double n_sal = getNumSalti(i, false);
                    x = csiRappresentazioneMultiLinea.getProg(this, i, false);
                    zT = territorio.getZ( coords[i - 1].x, coords[i - 1].y, uSdM.m, false);           //terreno nel vertice
                    y = zT - coords[i - 1].z;

                    // With drops at this vertex, each manhole with a non-zero drop between the
                    // previous and current vertex adds a vertical step to the line.
                    if (i > 1 && n_sal > 0)
                    {
                        double prog_prec=csiRappresentazioneMultiLinea.getProg(this, i - 1, false);                 //prog. precedente
                        csiObject[] pozzetti = getPozzetti(prog_prec, x);

                        if (pozzetti == null || pozzetti.Length == 0)
                            res.Add(new point3D(rif.x + x * rif.sc, rif.y + (y - n_sal) * rif.sc2));
                        else
                        {
                            double z_prec = getRif(coords[i - 2].x, coords[i - 2].y).z;
                            double z_prec2 = z_prec - coords[i - 2].z - getNumSalti(i - 1, false);

                            double ddelta = 0;
                            for (int j = 1; j <= pozzetti.Length; j++)
                            {
                                if (pozzetti[j - 1].getVarD("salto") == 0) continue;

                                double x1 = ((csiPozzetto)pozzetti[j - 1]).getProg();

                                // Example: previous prog 10, manhole at 15, pendenza 2, start 99:
                                // 98.9 before the step; a 0.5 drop gives 98.4, and later manholes
                                // start 0.5 lower.
                                double z1 = z_prec2 - (x1 - prog_prec) * pendenza / 100 - ddelta;
                                double z2 = z1 - pozzetti[j - 1].getVarD( "salto");
                                res.Add(new point3D(rif.x + x1 * rif.sc, rif.y + z1 * rif.sc2));
                                res.Add(new point3D(rif.x + x1 * rif.sc, rif.y + z2 * rif.sc2));
                                ddelta = ddelta + pozzetti[j - 1].getVarD("salto");
                            }

                            res.Add(new point3D(rif.x + x * rif.sc, rif.y + (y - n_sal) * rif.sc2));
                        }
                    }
                    else
                        res.Add(new point3D(rif.x + x * rif.sc, rif.y + (y - n_sal) * rif.sc2));


                    //comunque se è una condotta eseguo salti
                    if (n_salti > 0 && i >= 1 && i <= coords.Length)
                    {
                        // A vertex drop adds a second point straight below the vertex.
                        double dz = getSalto(i);
                        if(dz!=0)
                            res.Add(new point3D(rif.x + x * rif.sc, rif.y + (y - n_sal-dz) * rif.sc2));
                    }
                }
            }
            else
            {                                                                   // se invertita la progressiva
                // Reversed progressive: vertices run last to first and x is the length minus the
                // progressive.
                for (int i = coords.Length; i >= 1; i--)
                {
                    double n_sal = getNumSalti(i, false);
                    x = L - csiRappresentazioneMultiLinea.getProg (this, i, false);
                    zT = getRif(coords[i - 1].x, coords[i - 1].y).z;
                    y = zT - coords[i - 1].z;
                    res.Add(new point3D(rif.x + x * rif.sc, rif.y + (y - n_sal) * rif.sc2));

                    if (n_salti > 0 && i >= 1 && i <= coords.Length)
                    {
                        double dz = getSalto(i);
                        if (dz != 0)
                            res.Add(new point3D(rif.x + x * rif.sc, rif.y + (y - n_sal - dz) * rif.sc2));
                    }
                }
            }

            rifcoords = res.ToArray();

            if (vo.bFondoProgetto)
            {
                csiColor tempColor = cadsel.getColor();

                mode.tags = "fondo";

                cadsel.setTooltip(getTooltip(mode));
                cadsel.setLink(csiType(), ID);

                if (!Equals(profiloViewOptions, null))
                {
                    cadsel.setColor(profiloViewOptions.colFP);
                    cadsel.setPenStyle(profiloViewOptions.psFP);
                }

                cadsel.polyline3DStart(csiColor.black, "VUOTO", rifcoords.Length);
                foreach (point3D pt3d in rifcoords)
                {
                    // The bottom line is lowered by the shape height, except for channels, where
                    // it is the computed point.
                    double dth=pt3d.y - fw.getAltezza(uSdM_L.m) * rif.sc2;
                    if (csiType() == OT.OT_CANALE)
                        dth = pt3d.y;
                    cadsel.polyline3DAdd(pt3d.x, dth , pt3d.z);
                }
                cadsel.polyline3DEnd(false);

                cadsel.setColor(tempColor);
                cadsel.setPenStyle(PenStyle.solid);
            }

            // The top line is the computed point, raised by the shape height for channels.
            if (vo.bCieloProgetto)
            {
                csiColor tempColor = cadsel.getColor();

                mode.tags = "cielo";

                cadsel.setTooltip(getTooltip(mode));
                cadsel.setLink(csiType(), ID);

                if (!Equals(profiloViewOptions, null))
                {
                    cadsel.setColor(profiloViewOptions.colCP);
                    cadsel.setPenStyle(profiloViewOptions.psCP);
                }

                cadsel.polyline3DStart(csiColor.black, "VUOTO", rifcoords.Length);
                foreach (point3D pt3d in rifcoords)
                {
                    double dth=pt3d.y;
                    if (csiType()==OT.OT_CANALE)
                        dth=pt3d.y + fw.getAltezza(uSdM_L.m) * rif.sc2;
                    cadsel.polyline3DAdd(pt3d.x, dth, pt3d.z);
                }
                cadsel.polyline3DEnd(false);

                cadsel.setColor(tempColor);
                cadsel.setPenStyle(PenStyle.solid);
            }

            // The axis line is offset by half the shape width, downward except for channels.
            if (vo.bAsseProgetto)
            {
                csiColor tempColor = cadsel.getColor();

                mode.tags = "asse";

                cadsel.setTooltip(getTooltip(mode));
                cadsel.setLink(csiType(), ID);

                if (!Equals(profiloViewOptions, null))
                {
                    cadsel.setColor(profiloViewOptions.colAP);
                    cadsel.setPenStyle(profiloViewOptions.psAP);
                }

                cadsel.polyline3DStart(csiColor.black, "VUOTO", rifcoords.Length);
                foreach (point3D pt3d in rifcoords)
                {
                    double dth=pt3d.y - fw.Larghezza / 2 * rif.sc2;
                    if (csiType() == OT.OT_CANALE)
                        dth = pt3d.y + fw.Larghezza / 2 * rif.sc2;
                    cadsel.polyline3DAdd(pt3d.x, dth, pt3d.z);
                }
                cadsel.polyline3DEnd(false);

                cadsel.setColor(tempColor);
                cadsel.setPenStyle(PenStyle.solid);
            }

            if (vo.bhu)
            {
                csiColor tempColor = cadsel.getColor();

                mode.tags = "hu";

                cadsel.setTooltip(getTooltip(mode));
                cadsel.setLink(csiType(), ID);

                if (!Equals(profiloViewOptions, null))
                {
                    cadsel.setColor(profiloViewOptions.colhu);
                    cadsel.setPenStyle(profiloViewOptions.pshu);
                }

                cadsel.polyline3DStart(csiColor.black, "VUOTO", rifcoords.Length);
                foreach (point3D pt3d in rifcoords)
                {
                    double dth=pt3d.y - fw.getAltezza(uSdM_L.m) * rif.sc2;
                    if (csiType() == OT.OT_CANALE)
                        dth = pt3d.y;
                    // The h value is divided by 100 before scaling; hc below is added as stored.
                    dth = dth + getVarD("h") / 100 * rif.sc2;
                    cadsel.polyline3DAdd(pt3d.x, dth,pt3d.z);
                }
                cadsel.polyline3DEnd(false);

                cadsel.setColor(tempColor);
                cadsel.setPenStyle(PenStyle.solid);
            }

            if (vo.bhc)
            {
                csiColor tempColor = cadsel.getColor();

                mode.tags = "hc";

                cadsel.setTooltip(getTooltip(mode));
                cadsel.setLink(csiType(), ID);

                if (!Equals(profiloViewOptions, null))
                {
                    cadsel.setColor(profiloViewOptions.colhc);
                    cadsel.setPenStyle(profiloViewOptions.pshc);
                }

                cadsel.polyline3DStart(csiColor.black, "VUOTO", rifcoords.Length);
                foreach (point3D pt3d in rifcoords)
                {
                    double dth=pt3d.y - fw.getAltezza(uSdM_L.m) * rif.sc2;
                    if (csiType() == OT.OT_CANALE)
                        dth = pt3d.y;
                    dth = dth + getVarD("hc") * rif.sc2;
                    cadsel.polyline3DAdd(pt3d.x, dth, pt3d.z);
                }
                cadsel.polyline3DEnd(false);

                cadsel.setColor(tempColor);
                cadsel.setPenStyle(PenStyle.solid);
            }
        }

        //params passati all'interno della funzione
        // prog = progressiva
        // QP_asse = quota progetto
        // selSeztionTipo se si vuolevisualizzare un type diverso dalla sezione selezionata
        public virtual point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno,string selSezoneTipo)
        {
            // Draws a cross-section for the shape type found by prefix of Forma2D.Tipo; the closed
            // shapes return one point at (0, Qp_asse), polygonal or unknown shapes return null.
            csiForma2D fw = getTipologia().Forma2D;
            IEdsCADView cad = mode.cadView();
            if (fw.Tipo.StartsWith("Circolare") || fw.Tipo.StartsWith("Ovoidale"))
            {
                cad.setColor(csiColor.acqua);

                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip(getTooltip(mode));

                double diam = fw.getDiametro(uSdM_L.m);
                double diamint = fw.getDiametroInterno(uSdM_L.m);
                double pessiore = fw.getSpessore(uSdM_L.m);
                // Outer and inner circles share a centre half a diameter below the reference
                // point.
                cad.addCircle(rif.x, rif.y - diam / 2 * rif.sc, diam / 2 * rif.sc);
                cad.addCircle(rif.x, rif.y - diam / 2 * rif.sc, diamint / 2 * rif.sc);
                
                // Block attributes carry the tipologia name and the elevation at the progressive
                // with two decimals.
                double Qprog = getQuotaProgetto(Prog);                
                System.Collections.Generic.Dictionary<string, string> vv = new Dictionary<string, string>();
                vv.Add("Tipologia.Nome", getTipologia().Nome);
                vv.Add("Qprogetto", Qprog.ToString("0.##"));
                cad.addBlock3d(rif.x, rif.y, 0, component.getBlocksPath() + "sezione_progetto.dwg", 1, 1, 0, getLink(),false, vv);

                cad.setColor(csiColor.foreground);

                return new point3D[] { new point3D(0, Qp_asse, 0) };
            }
            else if (fw.Tipo.StartsWith("Scatolare"))
            {
                mode.cadView().setColor(csiColor.acqua);
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip(getTooltip(mode));

                double lar = fw.getLunghezza(uSdM_L.m);
                double alt = fw.getAltezza(uSdM_L.m);
                double ALT = fw.getAltezzaLorda(uSdM_L.m);
                double sp = fw.getSpessore(uSdM_L.m);
                // Box outer and inner outlines are drawn as two closed polylines.
                List<point2D[]> res = Shape.getScatolarePoints(new point2D(rif.x, rif.y - (ALT - sp) * rif.sc), lar * rif.sc, alt * rif.sc, sp * rif.sc);

                if (res != null)
                {
                    cad.polylineStart(csiColor.foreground, "VUOTO", res[0].Length);
                    foreach (point2D pt in res[0])
                        cad.polylineAdd(pt.x, pt.y);
                    cad.polylineEnd(true);
                    cad.polylineStart(csiColor.foreground, "VUOTO", res[1].Length);
                    foreach (point2D pt in res[1])
                        cad.polylineAdd(pt.x, pt.y);
                    cad.polylineEnd(true);
                }

                double Qprog = getQuotaProgetto(Prog);
                Dictionary<string, string> vv = new Dictionary<string, string>();
                vv.Add("Tipologia.Nome", getTipologia().Nome);
                vv.Add("Qprogetto", Qprog.ToString("0.##"));
                cad.addBlock3d(rif.x, rif.y, 0, component.getBlocksPath() + "sezione_progetto2.dwg", 1, 1, 0, getLink(), false, vv);

                mode.cadView().setColor(csiColor.foreground);

                return new point3D[] { new point3D(0, Qp_asse, 0) };
            }
            else if (fw.Tipo.StartsWith("Rettangolare") || fw.Tipo.StartsWith("U"))
            {
                mode.cadView().setColor(csiColor.acqua);
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip(getTooltip(mode));

                double lar = fw.getLunghezza(uSdM_L.m);
                double radius = lar / 2;
                double alt = fw.getAltezza(uSdM_L.m);
                double path = fw.getSpessore(uSdM_L.m);
                // Rectangular and U shapes use the trapezoid builder with zero inclination.
                point2D[] trapezio = Shape.getTrapeziaPoints(new point2D(rif.x, rif.y - (alt + path) * rif.sc), lar * rif.sc, alt * rif.sc, 0, path * rif.sc);
                if (trapezio != null)
                {
                    mode.cadView().polylineStart(csiColor.foreground, "//", trapezio.Length);
                    foreach (point2D pt in trapezio)
                        mode.cadView().polylineAdd(pt.x, pt.y);
                    mode.cadView().polylineEnd(true);
                }
                mode.cadView().setColor(csiColor.foreground);

                return new point3D[] { new point3D(0, Qp_asse, 0) };
            }
            else if (fw.Tipo.StartsWith("Trapezia"))
            {
                mode.cadView().setColor(csiColor.acqua);
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip(getTooltip(mode));

                double lar = fw.getLunghezza(uSdM_L.m);
                double len = lar / 2;
                double alt = fw.getAltezza(uSdM_L.m);
                double inc = fw.getInclinazione();
                double path = fw.getSpessore(uSdM_L.m);
                point2D[] trapezio = Shape.getTrapeziaPoints(new point2D(rif.x, rif.y - (alt + path) * rif.sc), lar * rif.sc, alt * rif.sc, inc, path * rif.sc);
                if (trapezio != null)
                {
                    mode.cadView().polylineStart(csiColor.foreground, "//", trapezio.Length);
                    foreach (point2D pt in trapezio)
                        mode.cadView().polylineAdd(pt.x, pt.y);
                    mode.cadView().polylineEnd(true);
                }
                mode.cadView().setColor(csiColor.foreground);

                return new point3D[] { new point3D(0, Qp_asse, 0) };
            }
            else
            {
                point3D[] ps = null;

                if (fw.Tipo.StartsWith("Poligonale"))
                    ps = fw.Punti;

                if (!Equals(ps, null) && ps.Length != 0)
                {
                    mode.cadView().setColor(csiColor.acqua);

                    mode.view.setLink(csiType(), ID);
                    mode.view.setTooltip(getTooltip(mode));

                    mode.cadView().polyline3DStart(csiColor.grey, "VUOTO", ps.Length);
                    for (int i = 1; i <= ps.Length; i++)
                    {
                        double dy = ps[i - 1].y * rif.sc;
                        // Channel points are shifted down by the shape Lunghezza before scaling.
                        if (csiType() == OT.OT_CANALE)
                            dy = (ps[i - 1].y - fw.Lunghezza) * rif.sc;
                        mode.cadView().polylineAdd(rif.x + ps[i - 1].x * rif.sc, rif.y + dy);
                    }
                    mode.cadView().polylineEnd(false);

                    mode.cadView().setColor(csiColor.foreground);
                }
                return null;
            }
        }

        /// <summary>
        /// Adds a topographic point with the terrain z at every vertex with no point found within
        /// 1; needs a territory and at least two vertices.
        /// </summary>
        public static void makePoints(csiProduct elem)
        {
            csiTerritorio tr = (csiTerritorio)elem.component.getTerritorio();
            if (tr == null)
                return;

            point3D[] pt = elem.loadCoords(0);
            if (pt != null && pt.Length >= 2)
            {
                foreach (point3D cc in pt)
                {
                    csiPuntoTopografico pp = csiPuntoTopografico.find(elem.component, cc, 1);
                    if (pp == null)
                    {
                        double zT = 0;

                        //prendi la z dal territorio in questo punto
                        zT = tr.getZ(cc.x, cc.y, uSdM.m, false);

                        point3D pr = new point3D(cc.x, cc.y, zT);

                        pp = csiPuntoTopografico.add(elem.component, "", pr);

                        if (pp != null && pp.isGis())
                            csiGeoreferenziazione.updateObjByCAD(elem.component, pp, pr);
                    }
                }
            }
        }

        /// <summary>
        /// No derived value: the input is returned unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            return value;
        }

    }
}
