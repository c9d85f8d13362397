/*
 * Models an excavation trench as a polyline whose vertex z values hold depth below the terrain,
 * not elevation. The design elevation at a vertex is the terrain height from territorio.getZ minus
 * that depth. recalcQuote is the central step: it rewrites every depth from a starting depth and
 * the average slope pendenza. The start and end elevation setters, onPendenza, setLocation and the
 * edit commands all feed into it. draw picks a rendering by draw mode: a 2D shape, one 3D solid
 * per segment, an elevation profile, or a GIS polyline. Commands built in getCommands are run by
 * title in ExecuteAction, and most methods share the coords and territorio fields, reloading them
 * lazily when they are null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Depths are persisted through saveCoords(0, ...) and reloaded with loadCoords(0), so the
    /// coords field acts as a cache shared by drawing, elevation and command code.
    /// </summary>
    public class csiTrinceaScavo : csiAnnotation, ICsiPolyline
    {
        /// <summary>
        /// Trench vertices; z is depth below terrain, since getQini returns terrain minus z: a
        /// vertex with terrain 100 and z 2 lies at elevation 98.
        /// </summary>
        public point3D[] coords;
        /// <summary>
        /// Index of the first vertex of the segment being drawn in the 3D loop of draw.
        /// </summary>
        public int curPoint = 0;
        public double[] _affondamenti = null;
        /// <summary>
        /// Terrain surface used for every elevation query; init takes the first Territorio object,
        /// and several methods refetch it with getTerritorio before use.
        /// </summary>
        public csiTerritorio territorio = null;
        /// <summary>
        /// Profile-space points from the last drawProfilo call, in the order they were drawn.
        /// </summary>
        public point3D[] rifcoords = null;
        public csiProfilo.ViewOption profiloViewOptions = null;

        //costruttori
        public csiTrinceaScavo(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Loads the terrain through init; the single-argument constructor skips this, leaving
        /// territorio null until a method refetches it.
        /// </summary>
        public csiTrinceaScavo(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiTrinceaScavo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // Object index 1 of the Territorio type becomes the terrain reference.
            territorio = (csiTerritorio)component.getObject((int)csiComponent.csiType.Territorio, 1);
        }

        public override object getDefaultClass(string tipo)
        {
            // Maps property names to their lookup class; any other name falls back to the base
            // mapping.
            if (tipo.Equals("TipologiaScavo"))
                return "SezioniScavo";
            else if (tipo.Equals("Terreno"))
                return "Terreni";
            return base.getDefaultClass(tipo);
        }

        public override bool includiInTavola() { return true; }

        public override void setDefault()
        {
            base.setDefault();
            // Copies the component's stored object of this type first, then assigns a fresh name
            // and the trench style.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            setVar("Stile", "TrinceaScavo");
            // After the copy, a zero slope becomes 1 percent and an empty excavation type becomes
            // R300ter.
            if (pendenza == 0) pendenza = 1;
            if (TipologiaScavo.Equals("")) setVar("TipologiaScavo", "R300ter");
        }

        //interfacce
        public override string objectName() { return "TrinceaScavo"; }

        public override int csiType() { return (int)csiComponent.csiType.TrinceaScavo; }

        public override int csiParent() { return (int)csiComponent.csiType.Territorio; }

        public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }

        public override int getIcon(int mode) { return CsiImageManager.defTrinceaScavo; }

        public override string getGeometryType(string viewtype) { return "lineare"; }

        public override string getTooltip(csiDrawMode mode)
        {
            string msg = "";
            // Views at or below csiConsole get the excavation type, its description, length and
            // slope, e.g. "L=42.5 m I=1%"; other views get only the name.
            csiTipo tipscavo = component.getTipo("Sezioni scavo", TipologiaScavo);
            if (mode.viewmode <= (int)csiViewMode.csiConsole)
            {
                if (tipscavo != null)
                {
                    msg = msg + "TrinceaScavo " + tipscavo.Nome + "\r\n";
                    msg = msg + tipscavo.Descrizione + "\r\n";
                }
                else
                    msg += "Tipologia di scavo non assegnata!\r\n";
                msg = msg + "L=" + getLunghezza(mode.drawmode).ToString("0.##") + " m I=" + pendenza.ToString("0.##") + "%\r\n";
            }
            else
            {
                msg = msg + "TrinceaScavo " + Nome + "\r\n";
            }
            return msg;
        }

        //calcola i riferimenti
        public override csiRifInfo getRif()
        {
            // The reference comes from the terrain, so territorio must already be loaded; the
            // overload below refetches it when null.
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            if (Equals(territorio, null))
                territorio = (csiTerritorio)component.getTerritorio();
            return territorio.getChildRif(x, y);
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Only the base check can fail; a passing base check is replaced by a plain true
            // result.
            csiCheck ck = base.getCheck(mode);
            if (!ck.bResult) return ck;
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        public override double getLunghezza(int drawmode) { return csiRappresentazioneMultiLinea.getLunghezza(this); }

        public override string[] getHideProperties()
        {
            List<string> ls = new List<string>(base.getHideProperties());
            // Hides placement and generic fields on top of whatever the base already hides.
            ls.AddRange(new string[] { "Piano", "rotZ", "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", 
                                       "X", "Y", "Z", "X2", "Y2", "XLog", "YLog", "CoordinateLog" });
            return ls.ToArray();
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("TipologiaScavo"))
            {
                // Opens the type list filtered to the 'Sezioni scavo' category; cancelling keeps
                // the current value, otherwise the chosen type's Nome becomes the new value.
                csiTipo tipscavo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase,
                    this, "Seleziona", (int)csiComponent.csiType.Tipi, "Categoria='Sezioni scavo'", true);
                if (tipscavo != null) return tipscavo.getVarS("Nome");
                else return value;
            }
            else
                return base.find(sender, varname, value);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape2D(this, mode, rif);
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape3D(this, mode, rif);
        }

        public override void draw(csiDrawMode mode)
        {
            // Coordinates are reloaded for the current draw mode on every draw, and nothing is
            // drawn when there are none.
            coords = loadCoords(mode.drawmode);
            if (coords == null) return;

            csiObject cad = component.getDrawObject(mode.view);

            //crea il layer e attiva
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            // changeLayer returns the previously active layer, which is restored at the end so
            // later drawing goes back to it.
            string lay = mode.view.changeLayer(getLayerName(mode));

            if (mode.drawmode == (int)csiDrawTopologyMode.none)
            {
                csiShape2D shp = getShape2D(mode, getRif(cad));
                if (shp != null)
                    shp.draw(mode.cadView());
            }
            else if (mode.drawmode == (int)csiDrawTopologyMode.polyline3D)
            {
                // One solid per segment, so n vertices give n-1 passes. curPoint is set to the
                // segment's start index before each getShape3D call; the arguments are otherwise
                // identical, so curPoint is the only input that changes between passes.
                for (int i = 1; i < coords.Length; i++)
                {
                    curPoint = i - 1;
                    csiShape3D shp = getShape3D(mode, getRif(cad));
                    if (shp != null)
                        shp.drawSolid(mode.cadView());
                }
            }
            else if (mode.drawmode == (int)csiDrawTopologyMode.profile)
            {
                // Profile and section reference systems come from the drawing object; drawSezione
                // is empty here and can be overridden.
                drawProfilo(mode, cad.getChildRif(this));
            }
            else if (mode.drawmode == (int)csiDrawTopologyMode.transversalsection)
            {
                drawSezione(mode, cad.getChildRif());
            }
            else if (mode.drawmode == (int)csiDrawMapMode.gis)
            {
                IEdsGISView giscad = mode.gisView();
                if (giscad != null)
                {
                    // The map colour is the style's ColoreMappa when the style exists, else the
                    // foreground colour; coordinates are flattened to 2D for the GIS polyline.
                    csiColor col = csiColor.foreground;
                    csiStile sty = component.getStile(Stile);
                    if (sty != null) col = sty.ColoreMappa;
                    giscad.setTooltip(getTooltip(mode));
                    giscad.setLink(getLink());
                    giscad.addPolyline(col, 1, point2D.getList2D(coords, 1, 1));
                }
            }
            mode.view.changeLayer(lay);
        }

        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            // Uses the coords already loaded by draw. Each vertex becomes a profile point: x is
            // the progressive distance scaled by rif.sc, and y is terrain minus depth (the design
            // elevation) scaled by rif.sc2, both offset by rif.x and rif.y.
            IEdsCADView cad = mode.cadView();
            csiProfilo.ViewOption opt = (csiProfilo.ViewOption)mode.viewObjectOptions;
            csiTipologia tip = getTipologia();
            // Returns without drawing when there is no typology or no terrain.
            if (tip == null) return;
            territorio = (csiTerritorio)component.getTerritorio();
            if (territorio == null) return;
            List<point3D> list = new List<point3D>();
            double xp;
            double zt;
            double zfp;
            double prg = getLunghezza(mode.drawmode);
            csiColor prev_color;
            // An alfa of 180 mirrors the profile: vertices are visited from last to first and x is
            // measured back from the end, so with a total length of 120 a vertex at progressive 30
            // is placed at 90.
            if (rif.alfa != 180)
            {
                for (int i = 1; i <= coords.Length; i++)
                {
                    xp = csiRappresentazioneMultiLinea.getProg(this, i);
                    zt = territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m);
                    zfp = zt - coords[i - 1].z;
                    list.Add(new point3D(rif.x + xp * rif.sc, rif.y + (zfp) * rif.sc2));
                }
            }
            else
            {
                for (int i = coords.Length; i >= 1; i--)
                {
                    xp = prg - csiRappresentazioneMultiLinea.getProg(this, i);
                    zt = territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m);
                    zfp = zt - coords[i - 1].z;
                    list.Add(new point3D(rif.x + xp * rif.sc, rif.y + (zfp) * rif.sc2));
                }
            }
            rifcoords = list.ToArray();
            // The current colour is saved so the optional profile view colour and pen apply only
            // to this polyline; afterwards the colour is restored and the pen reset to solid.
            prev_color = cad.getColor();
            //disegna la trincea
            if (opt != null)
            {
                cad.setColor(opt.colFS);
                cad.setPenStyle(opt.psFS);
            }
            cad.setTooltip(getTooltip(mode));
            cad.setLink((int)csiType(), ID);
            // Open 3D polyline with as many points as rifcoords; polyline3DEnd(false) finishes it
            // without closing.
            cad.polyline3DStart(csiColor.foreground, "VUOTO", rifcoords.Length);
            foreach (point3D pt in rifcoords)
            {
                cad.polyline3DAdd(pt.x, pt.y, pt.z);
            }
            cad.polyline3DEnd(false);
            cad.setColor(prev_color);
            cad.setPenStyle(PenStyle.solid);
        }

        public virtual void drawSezione(csiDrawMode mode, csiRifInfo rif) { }


        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            // The shared multiline helper writes the geometry, and depths are recomputed only when
            // it succeeds.
            bool b = csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z, false);
            if (b)
            {
                coords = loadCoords(mode.drawmode);
                if ((coords != null) && (coords.Length > 0))
                    recalcQuote(coords[0].z);
                // In model mode a georeferenced object's GIS copy is updated from the CAD
                // coordinates; in GIS mode the object is updated from the GIS coordinates instead.
                if (mode.drawmode == (int)csiDrawMode.csiModel)
                {
                    if (isGis())
                        csiGeoreferenziazione.updateObjByCAD(component, this, coords);
                }
                else if (mode.drawmode == (int)csiDrawMode.csiGIS)
                    //se viene modificato lo posiziona sul GIS
                    csiGeoreferenziazione.updateObjByGIS(component, this, coords);

            }
            return b;
        }

        public override bool newGraphObject(csiNewObjectRequest req) { return csiRappresentazioneMultiLinea.newGraphObject(this, req); }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiGraphicTool.Select)
            {
                //per ottimizzare il caricamento modifica la lista delle colonne da caricare nella grid
                if (ac.mode <= (int)csiViewMode.csiConsole)
                    ac.columns = "Nome;Lunghezza;pendenza;Stile";
            }
            return ac;
        }

        //proprietà della classe
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Tipologia scavo")]
        [Description("Sezione tipo scavo")]
        [Category("C) Geometria")]
        [Position(-1, 1, 0)]
        public string TipologiaScavo
        {
            get { return getVarS("TipologiaScavo"); }
            set { setVar("TipologiaScavo", value); }
        }

        [DisplayName("Quota iniziale")]
        [Description("Quota iniziale [m.s.l.m]")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qini
        {
            // Recomputes the start elevation from the geometry on each read, stores it through
            // setVarD and returns its result.
            get { return setVarD("Qini", getQini()); }
            set
            {
                // Stores the value, then shifts depths so the first vertex sits at this elevation,
                // and only then refreshes and redraws so the views show the new depths.
                setVar("Qini", value);
                onQini(value);
                refresh();
                redraw();
            }
        }

        [DisplayName("Quota finale")]
        [Description("Quota finale [m.s.l.m]")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qend
        {
            // Same as Qini but at the last vertex.
            get { return setVarD("Qend", getQend()); }
            set
            {
                // The end elevation is applied by back-computing the start elevation over the
                // whole length; see onQend.
                setVar("Qend", value);
                onQend(value);
                refresh();
                redraw();
            }
        }

        [DisplayName("Pendenza media")]
        [Description("Pendenza media [%]")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pendenza
        {
            // Average slope in percent; recalcQuote lowers the design elevation by pendenza/100
            // per metre of progressive distance.
            get { return getVarD("pendenza"); }
            set { setVarRange("pendenza", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            // Recomputed from the geometry on each read and stored through setVarD.
            get { return setVarD("Lunghezza", getLunghezza(0)); }
        }

        //metodi nuovi 
        public virtual void OnChangeBasePoint()
        {
            component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }

        //metodi del comando Sposta quota
        public virtual void onQini(double Qini)
        {
            if (coords != null)
            {
                // The first vertex's depth becomes terrain minus the requested elevation: terrain
                // 100 and Qini 98 give depth 2, which recalcQuote then carries along the slope.
                // Nothing happens while coords is null.
                double Zt = territorio.getZ(coords[0].x, coords[0].y, uSdM.m);
                recalcQuote(Zt - Qini);
            }
        }
        public virtual void onQend(double Qend)
        {
            if (coords != null)
            {
                // The start elevation is the end elevation plus the drop over the whole length:
                // Qend 95, pendenza 2 and length 100 give 97, so the first depth becomes terrain
                // minus 97.
                double Z = Qend + pendenza / 100 * getLunghezza(false);

                double Zt = territorio.getZ(coords[0].x, coords[0].y, uSdM.m);
                recalcQuote(Zt - Z);
            }
        }
        public virtual void onPendenza()
        {
            // Keeps the first vertex's current depth and derives all the others from the current
            // slope.
            if (coords == null) coords = loadCoords(0);
            if (coords != null)
            {
                recalcQuote(coords[0].z);
                refresh();
                redraw();
            }
        }

        public point3D getPointByProg(double prog, bool b3D)
        {
            // This local array hides the field. The point lies on the straight line from the first
            // to the last vertex, not along intermediate vertices; its z starts at getQini and
            // changes by pendenza/100 per unit of prog. Returns null with fewer than two vertices.
            point3D[] coords = loadCoords(0);
            if ((coords != null) && (coords.Length >= 2))
            {
                int n = coords.Length;
                double alfa = geometry.calcAngle(coords[0].x, coords[0].y, coords[n - 1].x, coords[n - 1].y);
                double Z = getQini();
                return new point3D(
                    coords[0].x + prog * Math.Cos(alfa),
                    coords[0].y + prog * Math.Sin(alfa), Z + prog * pendenza / 100.0);
            }
            return null;
        }
        public virtual double getQuotaProgetto(double prog)
        {
            // Z is the depth interpolated at prog along the polyline; subtracting it from the
            // terrain at the matching point gives the design elevation.
            double Z = csiRappresentazioneMultiLinea.getZByProg(this, prog, false);
            point3D pt = csiRappresentazioneMultiLinea.getPointByProg(this, prog, false);
            double Zt = territorio.getZ(pt.x, pt.y, uSdM.m);
            return Zt - Z;
        }
        public csiTipo getTipologiaScavo()
        {
            return component.getTipo("Sezioni scavo", TipologiaScavo);
        }

        public void fillDataPic(ref csiProfilo.dataPic pic, double prog)
        {
            // The position comes from the straight-line getPointByProg and its z is replaced by
            // the design elevation; Qt is the terrain elevation there, rounded to 2 decimals.
            if (territorio == null) territorio = (csiTerritorio)component.getTerritorio();
            pic.ptXY = getPointByProg(prog, false);
            if (pic.ptXY != null) pic.ptXY.z = getQuotaProgetto(prog);
            pic.Qt = Math.Round(territorio.getZ(pic.ptXY.x, pic.ptXY.y, uSdM.m), 2);
            pic.Qfp = pic.ptXY.z;
            pic.link = new csiObjectLink(getLink());

            //carico la tipologia HGL
            csiTipologia tip = getTipologia();
            csiForma2D forma = tip.Forma2D;
            // Without a 2D shape the pic keeps only position, terrain elevation and link; the
            // elevation layers below stay unset.
            if (forma == null) return;

            //trovo lo spessore della trincea
            double sp = 0;
            double sp_pos = 0;
            // sp_tub is the shape's thickness in metres; sp_pos is the sp_posa parameter divided
            // by 100, and 0 when no excavation type is found.
            double sp_tub = forma.getSpessore(uSdM_L.m);
            if (getTipologiaScavo() != null) sp_pos = getTipologiaScavo().getParameter("sp_posa") / 100;

            //eBase - spessore del rinterro sopra la tubazione
            if (forma.Tipo.StartsWith("Circolare") || forma.Tipo.StartsWith("Ovoidale"))
                sp = forma.getAltezzaNetta(uSdM_L.m);

            double Qfp = getQuotaProgetto(prog);

            // Layers stack downward from the design elevation Qcp. Example: Qcp 98, sp_tub 0.05,
            // sp 0.40 and sp_pos 0.10 give Qsc 97.55, Qfp 97.50 (replacing the value set above),
            // Qap 97.80 and Qfs 97.40.
            pic.Qcp = Qfp;
            pic.Qsc = pic.Qcp - sp_tub - sp;
            pic.Qfp = pic.Qsc - sp_tub;
            pic.Qap = pic.Qcp - sp / 2;
            pic.Qfs = pic.Qfp - sp_pos;
        }

        public virtual double getQini() //quota montante
        {
            // Design elevation at the first vertex (terrain minus depth); 0 when there are no
            // coordinates or no terrain.
            if (coords == null) coords = loadCoords(0);
            if (coords == null) return 0;
            if (territorio != null)
                return territorio.getZ(coords[0].x, coords[0].y, uSdM.m) - coords[0].z;
            else
                return 0;
        }
        public virtual double getQend() //quota avallante
        {
            // Same rule at the last vertex.
            if (coords == null) coords = loadCoords(0);
            if (coords == null) return 0;
            if (territorio != null)
                return territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m) - coords[coords.Length - 1].z;
            else
                return 0;
        }
        public virtual double getLunghezza(bool b3D)
        {
            return csiRappresentazioneMultiLinea.getLunghezza((csiProduct)this);
        }
        public csiProduct getNearestElem(int ot_type, double x, double y)
        {
            // Scans objects 1 to count of type ot_type, measuring planar distance from (x, y) to
            // each object's first point; among equally near objects the first wins. Returns null
            // for type 0 or when no objects exist, and the 1e9 starting limit excludes anything
            // farther away than that.
            double cdis, mdis = 1e9;
            csiProduct mp = null;
            if (ot_type == 0) return mp;
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                csiProduct cp = (csiProduct)component.getObject(ot_type, i);
                cdis = geometry.calcDist(x, y, cp.getX(0), cp.getY(0));
                if (cdis < mdis)
                {
                    mdis = cdis;
                    mp = cp;
                }
            }
            return mp;
        }
        public virtual double getZini()
        {
            return 1;
        }
        #region "quote objects"
        ///identificazione dei parametri forma2d
        public virtual double getLargXY()
        {
            // Width of the typology's 2D shape, in metres.
            return getTipologia().Forma2D.getLarghezza(uSdM_L.m);
        }

        //calcolo l'area di scavo relativa a un vertice poligonale
        public double getAreaScavo(int i)
        {
            // i is a 1-based vertex index, and that vertex's z is the excavation depth; Bo is
            // divided by 100 and beta is in degrees.
            if (Equals(coords, null)) coords = loadCoords(0);
            csiTipo ts = component.getTipo("Sezioni scavo", TipologiaScavo);
            if (ts != null)
            {
                double b0 = ts.getParameter("Bo") / 100; //larghezza scavo alla base
                double beta = ts.getParameter("beta"); //angolo inclinazione delle pareti di scavo

                //area di controllo
                double Ac = coords[i - 1].z * b0;
                // Vertical walls give depth times base width. Inclined walls widen the top by
                // depth·tan(beta) on each side and use the trapezoid area: b0 0.6, depth 2 and
                // beta 45 give a top width of 4.6 and an area of 5.2.
                if (beta > 0) //scavo inclinato
                {
                    double B0 = b0 + 2 * coords[i - 1].z * Math.Tan(ts.getParameter("beta") * Math.PI / 180); //larghezza superiore
                    Ac = (b0 + B0) * coords[i - 1].z / 2;
                }
                return Ac;
            }
            else return 0;
        }

        //ricalcola le quote modificando le quote dei nodi e della pendenza
        public override void recalcQuote(double ZIni)
        {
            // Every vertex first gets ZIni; the first keeps it, and each later one is rewritten so
            // the design elevation falls from the start by pendenza/100 per unit of progressive
            // distance.
            if (coords == null) coords = loadCoords(0);

            //quota di scavo
            for (int i = 1; i <= coords.Length; i++)
                coords[i - 1].z = ZIni;

            double xt, yt, Zt, Zip;
            territorio = (csiTerritorio)component.getTerritorio();

            //Quote coords
            xt = coords[0].x;
            yt = coords[0].y;
            Zt = territorio.getZ(xt, yt, uSdM.m);
            // Zip is the design elevation at the first vertex; the terrain is refetched just above
            // so the latest surface is used.
            Zip = Zt - ZIni;
            for (int i = 2; i <= coords.Length; i++)
            {
                //distanza progressiva
                double xp = csiRappresentazioneMultiLinea.getProg(this, i);
                double x = coords[i - 1].x;
                double y = coords[i - 1].y;
                double Z = territorio.getZ(x, y, uSdM.m);
                // Example: terrain 100 at the start and ZIni 2 give Zip 98; with pendenza 1, a
                // vertex at progressive 50 with terrain 99 gets elevation 97.5 and depth 1.5.
                double zip = Zip - xp * pendenza / 100;
                coords[i - 1].z = Z - zip; //la quota segue l'andamento del territorio perpendicolarmente
            }

            // The recomputed depths are persisted here, so callers do not save them again.
            saveCoords(0, coords);
        }
        public virtual double getPend(int v1, int v2)
        {
            // v1 and v2 are 1-based vertex indices, and elevations are terrain minus depth. The
            // percentage is negated so a descending run is positive, matching recalcQuote:
            // elevation 98 at progressive 0 and 97.5 at 50 give 1. Coincident progressives return
            // 0.
            if (Equals(coords, null)) coords = loadCoords(0);
            double pend = 0; //pendenza
            double dist1 = csiRappresentazioneMultiLinea.getProg(this, v1);
            double dist2 = csiRappresentazioneMultiLinea.getProg(this, v2);
            if (dist2 - dist1 == 0) return pend;

            double Zt1 = territorio.getZ(coords[v1 - 1].x, coords[v1 - 1].y, uSdM.m);
            double Zt2 = territorio.getZ(coords[v2 - 1].x, coords[v2 - 1].y, uSdM.m);
            double Z1 = coords[v1 - 1].z;
            double Z2 = coords[v2 - 1].z;
            double dz1 = Zt1 - Z1;
            double dz2 = Zt2 - Z2;

            pend = (dz2 - dz1) / (dist2 - dist1) * 100;

            //modifica del segno della pendenza
            pend = -pend;
            return pend;
        }

        public virtual string getLivInfo(int v1, int v2)
        {
            if (Equals(coords, null)) coords = loadCoords(0);
            double dist1 = csiRappresentazioneMultiLinea.getProg(this, v1);
            double dist2 = csiRappresentazioneMultiLinea.getProg(this, v2);
            double L = dist2 - dist1;

            double pend = getPend(v1, v2);
            // DY is the elevation change implied by the slope over the span: L 50 and I 1% give
            // DY=0.5.
            double Dy = pend / 100 * L;

            string info = "L=" + L.ToString("0.##") + " I=" + pend.ToString("0.##") + "% DY=" + Dy.ToString("0.##");
            return info;
        }
        #endregion

        #region sezioni trasversali
        public virtual ISezioneEMTrasporto getSezione()
        {
            // Always the first SezioneEMTrasporto object of the component.
            return (ISezioneEMTrasporto)component.getObject((int)csiComponent.csiType.SezioneEMTrasporto, 1);
        }

        #endregion

        #region IPolyline INTERFACE
        /// <summary>
        /// Only setting the first vertex is supported, through the area helper; every other vertex
        /// operation below throws NotSupportedException, so callers must expect that exception.
        /// </summary>
        public void setFirstPointVertex(csiDrawMode mode, int index) { csiRappresentazioneArea.setFirstPointVertex(this, mode, index); }
        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotSupportedException();
        }
        public void removeVertex(int index)
        {
            throw new NotSupportedException();
        }
        public point3D getVertex(int index)
        {
            throw new NotSupportedException();
        }
        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            throw new NotSupportedException();
        }
        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotSupportedException();
        }
        public void invertVertex()
        {
            throw new NotSupportedException();
        }
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotSupportedException();
        }
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region comandi
        //comandi specifici
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Finishing an edit of 'pendenza' reapplies the slope from the first vertex's current
            // depth, and redraw errors are swallowed. Any EditFinish returns true, whichever field
            // was edited.
            if (action == (int)csiGraphicTool.EditFinish)
            {
                if (param3.Equals("pendenza"))
                {
                    coords = loadCoords(0);
                    if (!Equals(coords, null))
                    {
                        recalcQuote(coords[0].z);
                        try
                        {
                            redraw(((IEdsCADView)sender).getCsiDrawMode());
                        }
                        catch { };
                    }
                    return true;
                }
                else return true;
            }
            else
            {
                // The action number is mapped back to a command title using the list from
                // getCommands, so matching below is by title.
                string cmd = component.getCommandKey(getCommands(), action);
                if (cmd.Equals("Sposta su"))
                {
                    coords = loadCoords(0);
                    // Since z is depth, subtracting 0.10 raises the trench by 0.10 m at every
                    // vertex and the next command lowers it; the differences between vertex depths
                    // are kept.
                    foreach (point3D pt in coords) pt.z -= 0.10;
                    saveCoords(0, coords);
                    if (sender is IEdsCADView) redraw(((IEdsCADView)sender).getCsiDrawMode());
                    return true;
                }
                else if (cmd.Equals("Sposta giù"))
                {
                    coords = loadCoords(0);
                    foreach (point3D pt in coords) pt.z += 0.10;
                    saveCoords(0, coords);
                    if (sender is IEdsCADView) redraw(((IEdsCADView)sender).getCsiDrawMode());
                    return true;
                }
                else if (cmd.Equals("Reset quote"))
                {
                    coords = loadCoords(0);
                    // Discards manual depth changes by deriving all depths again from the first
                    // vertex's depth and the slope.
                    recalcQuote(coords[0].z);
                    if (sender is IEdsCADView) redraw(((IEdsCADView)sender).getCsiDrawMode());
                    return true;
                }
                else if (cmd.Equals("Sezione trasversale"))
                {
                    if (!param3.Equals(""))
                    {
                        // param3 is "x;y", parsed with the current culture. A positive
                        // nearest-vertex index is passed to the first section object, and the view
                        // switches to transversal-section mode. A non-empty param3 returns true;
                        // an empty one falls through to the base action.
                        string[] s = param3.Split(';');
                        if (s.Length == 2)
                        {
                            int n = csiRappresentazioneMultiLinea.getNearestVertex(this, Convert.ToDouble(s[0]), Convert.ToDouble(s[1]));
                            if (n > 0)
                            {
                                ISezioneEMTrasporto sez = getSezione();
                                if (!Equals(sez, null))
                                {
                                    sez.setLink(getLink(), n.ToString());
                                    csiActionCommand newAc = new csiActionCommand(component, this);
                                    newAc.cmd = 5;
                                    newAc.ot_type = sez.csiType();
                                    newAc.objID = sez.getID();
                                    newAc.title = "Sezione trasversale";
                                    newAc.drawmode = (int)csiDrawTopologyMode.transversalsection;
                                    component.switchCommand(newAc);
                                }
                                return true;
                            }
                        }
                        return true;
                    }
                }

                else if (cmd.Equals("Visualizza sezioni trasversali"))
                {
                    // Draws the first section object and then still passes the action on to the
                    // base class.
                    csiObject sez = component.getObject((int)csiComponent.csiType.SezioneEMTrasporto, 1);
                    if (!Equals(sez, null))
                        sez.draw(((IEdsCADView)sender).getCsiDrawMode());
                }
                else if (cmd.Equals("Disegna profilo"))
                {
                    // The profile is looked up by a name built from the concrete type and Nome. A
                    // missing one is created with that name and a Tipo code (1 for collettore up
                    // to 5 for trincea, otherwise 0), linked to this element and added; command 5
                    // then opens it in profile mode.
                    string prename = "";
                    if (csiType() == (int)csiComponent.csiType.Collettore)
                        prename = "_collettore" + Nome;
                    else if (csiType() == (int)csiComponent.csiType.ntCondotta)
                        prename = "_condotta" + Nome;
                    else if (csiType() == (int)csiComponent.csiType.ntCanale)
                        prename = "_canale" + Nome;
                    else if (csiType() == (int)csiComponent.csiType.ntStrade)
                        prename = "_strada" + Nome;
                    else if (csiType() == (int)csiComponent.csiType.TrinceaScavo)
                        prename = "_trincea" + Nome;
                    else
                        prename = "_elemento" + Nome;

                    csiProfilo profilo = (csiProfilo)component.getObject((int)csiComponent.csiType.ProfiloFS, "Nome", prename);
                    if (Equals(profilo, null))
                    {
                        profilo = new csiProfilo(component);
                        profilo.createDataRow();
                        profilo.setDefault();
                        if (csiType() == (int)csiComponent.csiType.Collettore)
                        {
                            profilo.Nome = "_collettore" + Nome;
                            profilo.Tipo = 1;
                        }
                        else if (csiType() == (int)csiComponent.csiType.ntCondotta)
                        {
                            profilo.Nome = "_condotta" + Nome;
                            profilo.Tipo = 2;
                        }
                        else if (csiType() == (int)csiComponent.csiType.ntCanale)
                        {
                            profilo.Nome = "_canale" + Nome;
                            profilo.Tipo = 3;
                        }
                        else if (csiType() == (int)csiComponent.csiType.ntStrade)
                        {
                            profilo.Nome = "_strada" + Nome;
                            profilo.Tipo = 4;
                        }
                        else if (csiType() == (int)csiComponent.csiType.TrinceaScavo)
                        {
                            profilo.Nome = "_trincea" + Nome;
                            profilo.Tipo = 5;
                        }
                        else
                        {
                            profilo.Nome = "_elemento" + Nome;
                            profilo.Tipo = 0;
                        }

                        profilo.Descrizione = "Profilo " + profilo.Nome;
                        profilo.setElements(getLink());
                        component.addNewObject(profilo);
                    }
                    csiActionCommand acProfilo = new csiActionCommand(component, this);
                    acProfilo.cmd = 5;
                    acProfilo.ot_type = profilo.csiType();
                    acProfilo.objID = profilo.ID;
                    acProfilo.drawmode = (int)csiDrawTopologyMode.profile;
                    component.switchCommand(acProfilo);
                    return true;
                }
                return base.ExecuteAction(sender, action, param1, param2, param3);
            }
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Base commands come first, and each command added here except the first gets cmd =
            // current count + 1. With 3 base commands and a known excavation type, 'Parametri
            // tipologia' is added first and 'Disegna profilo' gets cmd 5. Dictionary.Add throws if
            // a title already exists.
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (Equals(list, null)) list = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;

            //visualizza il dataeditor delle tipologie
            csiTipo tipscavo = component.getTipo("Sezioni scavo", TipologiaScavo);
            if (tipscavo != null)
            {
                ac = new csiActionCommand(component, this);
                // Opens the excavation type's parameters in the options editor; added only when
                // the type exists.
                ac.cmd = (int)csiGraphicTool.Options;
                ac.ot_type = (int)csiComponent.csiType.Tipi;
                ac.objID = tipscavo.ID;
                ac.icon = CsiImageManager.defTipologia;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                ac.bGISView = true;
                ac.title = "Parametri tipologia";
                ac.bMultipleAction = false;
                list.Add(ac.title, ac);
            }

            //visualizza profilo FS
            ac = new csiActionCommand(component, this);
            // This command and the three below are matched by title in ExecuteAction.
            ac.bSend2obj = true;
            ac.cmd = list.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.icon = CsiImageManager.defPerfil;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Disegna profilo";
            ac.bMultipleAction = false;
            list.Add(ac.title, ac);

            //sposta cavo su e giù
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = list.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.icon = CsiImageManager.defSpostaSu;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta su";
            list.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = list.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.icon = CsiImageManager.defSpostaGiu;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta giù";
            list.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = list.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.icon = CsiImageManager.defAutoQuote;
            ac.title = "Reset quote";
            list.Add(ac.title, ac);

            return list;
        }

        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            // Vertical moves and reset are disabled in model and GIS draw modes, and drawing the
            // profile is disabled while already in the profile view; everything else defers to the
            // base.
            if (!Equals(title, null))
            {
                if ((title.Equals("Sposta su")) &&
                    ((mode.drawmode == (int)csiDrawMode.csiModel) || (mode.drawmode == (int)csiDrawMode.csiGIS)))
                    return false;
                if ((title.Equals("Sposta giù")) &&
                    ((mode.drawmode == (int)csiDrawMode.csiModel) || (mode.drawmode == (int)csiDrawMode.csiGIS)))
                    return false;
                if ((title.Equals("Reset quote")) &&
                    ((mode.drawmode == (int)csiDrawMode.csiModel) || (mode.drawmode == (int)csiDrawMode.csiGIS)))
                    return false;
                if ((title.Equals("Disegna profilo")) && (mode.drawmode == (int)csiDrawTopologyMode.profile))
                    return false;
            }
            return base.isEnabledCommand(title, mode);
        }
        #endregion

    }
}
