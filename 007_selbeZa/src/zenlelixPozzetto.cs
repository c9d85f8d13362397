/*
 * Models a point element in a plant network that can stand alone, sit at the start or end of one
 * or more linear transport elements, or be attached to one element at a vertex or at a distance
 * along it. Link holds the attachment. It is either one object link, or a ';'-separated list whose
 * items carry an ".I" or ".E" end marker (built by findElements). LinkPos holds "N" or "vN" for a
 * 1-based vertex and "pX" for a progressive. Drawing dispatches on the draw mode to a CAD block, a
 * 3D solid, a section rectangle in a profile or a map point. Moving the element either drags the
 * connected polyline ends or re-snaps it to a vertex or progressive. All instances share the
 * static territorio, rif, bHautom/DHAutom and bNotUseQt/quotaRif state, and drawProfilo must store
 * rif before getSezione reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using evtaTix.zenlelix.interfaces;
namespace selbeZa
{
    public class zenlelixPozzetto : zenlelixBuildingElement, IZenlelixElementoImpianto, IZenlelixPolyline
    {

        /// <summary>
        /// Shared by every instance: set by init (TERRITORIO object 1) or lazily by getQt, and
        /// cleared by initStatic. getRif, getRif(x,y) and calcAltezzaAutom dereference it with no
        /// null check, so one of those setters must have run first.
        /// </summary>
        public static zenlelixTerritorio territorio;
        /// <summary>
        /// Reference frame of the profile currently being drawn. drawProfilo stores its argument
        /// here, and getSezione reads the origin x,y and the scales sc (horizontal) and sc2
        /// (vertical) from it. Because it is static, the last drawn profile wins for all instances.
        /// </summary>
        public static zenlelixRifInfo rif;

        /// <summary>
        /// Lista delle funzioni di un pozzetto da visualizzare in un comboBox
        /// </summary>
        public static string[] _ListofFunzione;
        /// <summary>
        /// When bHautom is true, drawProfilo replaces Altezza with calcAltezzaAutom before drawing.
        /// DHAutom is the extra height term that calculation adds in both the internal and the
        /// external case.
        /// </summary>
        public static bool bHautom;
        public static double DHAutom;
        public const string catDatiSimul = "S.1) Dati Simulazione";
        public const string catRisultatiSimul = "S.2) Risultati Simulazione";
        public const string catBilancioSimul = "S.3) Bilancio Simulazione";
        /// <summary>
        /// When true, getSezione tops the section at quotaRif + Z instead of the terrain elevation
        /// qt + Z.
        /// </summary>
        public static bool bNotUseQt;
        public static double quotaRif;

        #region Constructor/Destructor

        /// <summary>
        /// Costruttore di default di un pozzetto
        /// </summary>
        /// <param name="component">componente runtime di collegamento</param>
        public zenlelixPozzetto(zenlelixComponent component)
            : base(component)
        {
        }

        /// <summary>
        /// Costruttore di un pozzetto
        /// </summary>
        /// <param name="component">componente runtime di collegamento</param>
        /// <param name="index">indice iniziale nell'array del componente</param>
        public zenlelixPozzetto(zenlelixComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Costruttore di un pozzetto
        /// </summary>
        /// <param name="component">componente runtime di collegamento</param>
        /// <param name="index">indice iniziale nell'array del componente</param>
        public zenlelixPozzetto(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            // init runs only on request here. The other constructors leave it to the caller, so
            // territorio may still be unset for objects built through them.
            if (bInit) init();
        }

        /// <summary>
        /// Values are layered in three steps: base defaults, then values copied from the object
        /// that component.getObject returns for this type, then a fresh name from getNextName.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }

        /// <summary>
        /// Chiamato nel costruttore dopo aver assegnato 
        /// </summary>
        public override void init()
        {
            base.init();

            // Only the first initialised instance fetches the territory object. Later instances
            // reuse the static value until initStatic clears it.
            if (territorio == null)
                territorio = (zenlelixTerritorio)component.getObject((int)ot.TERRITORIO, 1);
        }

        /// <summary>
        /// Resetting both statics forces the next init or getQt to fetch the territory again and
        /// drawProfilo to supply a new frame.
        /// </summary>
        public override void initStatic()
        {
            territorio = null;
            rif = null;
        }

        #endregion

        #region zenlelixObject

        public override string objectName()
        {
            return "Pozzetto";
        }

        public override string objectListName()
        {
            return "Pozzetti";
        }

        /// <summary>
        /// ritorna il codice di tipo del zenlelixObject
        /// </summary>
        /// <returns>codice ot del zenlelixObject</returns>
        public override int zenlelixType()
        {
            return (int)ot.POZZETTO;
        }

        public override int zenlelixParent()
        {
            return (int)ot.TERRITORIO;
        }

        public override string[] zenlelixParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        /// <summary>
        /// Restituisce l'indice dell'icona da visualizzare in albero
        /// </summary>
        /// <param name="mode">1 -> nodo abilitato / 0 -> nodo disabilitato</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return (int)ImageIndex.POZZETTO;
        }
        /// <summary>
        /// The cast throws InvalidCastException if the source is not a zenlelixPozzetto. Funzione,
        /// Link and LinkPos are copied so the copy keeps the same function and the same attachment
        /// as the source.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            var s = (zenlelixPozzetto)zenlelixObj;
            Funzione = s.Funzione;
            Link = s.Link;
            LinkPos = s.LinkPos;
        }

        public override string getShapes()
        {
            return "Circolare;Rettangolare";
        }

        public override bool HasEtichette()
        {
            return true;
        }

        public override string[] getHideProperties()
        {
            // Coordinate and CoordinateLog are always hidden. Piano is hidden when existsString
            // matches the extension against "acq;fgn;prfacq;prffgn". Posizione is hidden only for
            // exactly "firestop", and Tipologia for the reflux/meteor/firestop/idrosan group.
            var lst = new System.Collections.Generic.List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "Coordinate", "CoordinateLog" });

            if (getExt().existsString("acq;fgn;prfacq;prffgn")) lst.Add("Piano");

            if (getExt().Equals("firestop")) lst.Add("Posizione");
            if (getExt().existsString("reflux;meteor;firestop;idrosan")) lst.Add("Tipologia");

            return lst.ToArray();
        }

        /// <summary>
        /// A failing base check is returned unchanged. Otherwise the result is always true, so this
        /// class adds no checks of its own.
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            var c = base.getCheck(mode);
            if (c.bResult == false) return c;

            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// Plain string equality between the plane's Nome and the Piano property, so it is
        /// case-sensitive and an empty Piano matches only a plane whose Nome is empty.
        /// </summary>
        public override bool isInPiano(zenlelixObject piano)
        {
            return (piano.getVarS("Nome").Equals(Piano));
        }

        //---Georeferenziazione---//
        public override bool isGis()
        {
            // Both conditions must hold: the application's GIS flag for this extension, and the
            // component's ability to georeference.
            return zenlelixTaskManager.app.getFlagGIS(getExt()) && zenlelixGeoreferenziazione.canGeoreference(component);
        }

        public override void updateObjByGIS(point3D toPt)
        {
            zenlelixGeoreferenziazione.updateObjByGIS(component, this, toPt);
        }

        public override void updateObjByCAD(point3D toPt)
        {
            zenlelixGeoreferenziazione.updateObjByCAD(component, this, toPt);
        }
        public override bool useTags()
        {
            return true;
        }

        #endregion

        #region proprietà private di utilità

        public override double getRotZ()
        {
            return rotZ;
        }

        /// <summary>
        /// Writes through setVar directly, so unlike the rotZ property setter it skips the
        /// [-360;360] range check and the redraw.
        /// </summary>
        public override void setRotZ(double rotZ)
        {
            setVar("rotZ", rotZ);
        }

        /// <summary>
        /// getDx and getDy always return zero offsets. getShape2D_XZ adds them when translating the
        /// shape, so they currently leave its position unchanged.
        /// </summary>
        public double getDx(zenlelixDrawMode mode)
        {
            return 0.0;
        }

        public double getDy(zenlelixDrawMode mode)
        {
            return 0.0;
        }

        /// <summary>
        /// Builds the four corners of the element's section in profile drawing space: a box centred
        /// on the progressive, as wide as the tipologia, from bottom elevation qf up to the terrain
        /// (or quotaRif) plus Z. It requires the static rif to be set, which drawProfilo does
        /// before calling it.
        /// </summary>
        private point3D[] getSezione(double prog)
        {
            // The width falls back to 0.4 m when there is no tipologia, Tipologia is empty or the
            // tipologia has no Forma2D. Otherwise the Forma2D height in metres is used as the
            // width.
            double largh = 0.4;
            zenlelixTipologia tip = getTipologia();
            if ((tip != null) && (!Tipologia.Equals("")))
            {
                var forma2D = tip.Forma2D;
                if (forma2D != null) largh = forma2D.getAltezza(uSdM_L.m);
            }

            var v_bl = new point3D[4];
            for (int i = 1; i <= 4; i++) v_bl[i - 1] = new point3D(0.0, 0.0, 0.0);

            double w;
            double x_c;
            double y_min; double y_max;

            // Example: largh 0.4, rif.sc 10, rif.x 100 and prog 12 give w 4 and x_c 220, so the
            // corners sit at x 218 and 222. The y values use sc2, which lets vertical and
            // horizontal scales differ.
            w = largh * rif.sc;
            x_c = rif.x + prog * rif.sc;
            y_min = rif.y + qf * rif.sc2;
            y_max = rif.y + (qt + Z) * rif.sc2;
            // With bNotUseQt set, the top no longer follows the terrain at X,Y but the shared
            // reference elevation quotaRif.
            if (bNotUseQt) y_max = rif.y + (quotaRif + Z) * rif.sc2;

            // Corners go in order bottom-left, bottom-right, top-right, top-left, which
            // drawProfilo passes on as a polyline.
            v_bl[0].x = x_c - w / 2.0;
            v_bl[0].y = y_min;
            v_bl[1].x = x_c + w / 2.0;
            v_bl[1].y = y_min;
            v_bl[2].x = x_c + w / 2.0;
            v_bl[2].y = y_max;
            v_bl[3].x = x_c - w / 2.0;
            v_bl[3].y = y_max;

            return v_bl;
        }

        #endregion
        #region Rappresentazione

        //ritorna lo shape bidimensionale relativo al nodo
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            // Builds the plan-view block for the element. If Link and LinkPos are both set, it
            // first recomputes X, Y and rotation from the linked product, so the symbol follows
            // its host polyline.
            var shape = new zenlelixShape2D(this);

            string tooltip = getTooltip(mode);
            double rappSc = 1.0;
            string sBlockName = "pozzetto.dwg";
            // A style can override the block file (default "pozzetto.dwg") and its scale (default
            // 1.0). The same scale is used on both axes.
            var s = component.getStile(Stile);
            if (s != null)
            {
                sBlockName = s.getBloccoName(mode, "pozzetto.dwg");
                rappSc = s.getScalaBlocco(mode, 5);
            }
            // Only the function "presa" changes the colour.
            if (Funzione.Equals("presa")) shape.color = zenlelixColor.acqua;

            string blockName = component.getBlocksPath() + sBlockName;
            // A block name without an extension is treated as a folder. For "pz" in NORMAL mode
            // the file is blocks/pz/pz.xy.dwg, or pz.xy.inactive.dwg when Disabilitato is set, and
            // any other mode uses pz.symbol.dwg.
            if (System.IO.Path.GetExtension(sBlockName).Equals(""))
            {
                if (mode.drawmode == (int)eDrawMode.NORMAL)
                {
                    if (!Disabilitato)
                        blockName = component.getBlocksPath() + sBlockName + "\\" + sBlockName + ".xy.dwg";
                    else
                        blockName = component.getBlocksPath() + sBlockName + "\\" + sBlockName + ".xy.inactive.dwg";

                }
                else
                {
                    blockName = component.getBlocksPath() + sBlockName + "\\" + sBlockName + ".symbol.dwg";
                }
            }

            // A missing block file yields null, which draw tolerates by drawing nothing.
            if (!System.IO.File.Exists(blockName)) return null;

            shape.setBlock(blockName, rappSc, rappSc, 0, "");

            //--se link valorizzato ricalcolo anche X Y
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0"))
            {
                zenlelixProduct prodotto = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
                var coords = prodotto.loadCoords(mode.drawmode);

                // "v3" and "3" both resolve to vertex 3, which reads coords[2]. A vertex beyond
                // getNumVertex makes the whole shape null. Non-numeric text makes Convert.ToInt16
                // throw FormatException.
                if (LinkPos[0] != 'p')
                {
                    string t = LinkPos;
                    if (t[0] == 'v') t = t.Substring(1);

                    // The vertex branch assigns the X and Y properties, while the progressive
                    // branch below writes the same values through setVar.
                    int nVertex = Convert.ToInt16(t);

                    if (nVertex <= zenlelixRappresentazioneMultiLinea.getNumVertex(prodotto))
                    {
                        setRotZ(zenlelixRappresentazioneMultiLinea.getRotZVertex(prodotto, nVertex));
                        X = coords[nVertex - 1].x;
                        Y = coords[nVertex - 1].y;
                        tooltip += "\r\n su vertice " + prodotto.Nome + "." + LinkPos;
                    }
                    else
                        return null;
                }
                else
                {
                    // "p12.5" places the element 12.5 along the product. Its rotation follows the
                    // tangent there, and it keeps the previous rotation when no tangent is
                    // returned.
                    double s1 = Convert.ToDouble(LinkPos.Substring(1));
                    var pt_p1 = zenlelixRappresentazioneMultiLinea.getPointByProg(prodotto, s1);
                    var ret = zenlelixRappresentazioneMultiLinea.getTangenteByProg(prodotto, s1);
                    if (ret != null) setRotZ(ret.incl);

                    setVar("X", pt_p1.x);
                    setVar("Y", pt_p1.y);
                    tooltip += "\r\n su progressiva " + s1.ToString("0.##") + " di " + prodotto.Nome;
                }
            }

            shape.setLink(zenlelixType(), ID);
            shape.setTooltip(tooltip);
            // The rotation is applied before the translation, so the block turns first and is then
            // moved to X,Y for the current draw mode.
            if (getRotZ() != 0.0)
                shape.rotate(component.getAlfaTXT(getRotZ()));
            shape.translate(getX(mode.drawmode), getY(mode.drawmode));

            return shape;
        }

        //ritorna lo shape bidimensionale che rappresenta il nodo in XZ
        public zenlelixShape2D getShape2D_XZ(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            var tip = getTipologia();
            if (tip == null) return null;

            // The section shape comes from the tipologia. Without a tipologia nothing is drawn in
            // XZ.
            var shape = tip.getShape2D(mode, null);
            shape.setTooltip(getTooltip(mode));
            shape.setLink(zenlelixType(), ID);

            // Here LinkPos is parsed as a plain vertex number and mode.parent must be a
            // zenlelixProduct. X and Y are overwritten with the scaled progressive and elevation.
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
                shape.setTooltip("Pozzetto " + LinkPos);

                var c = ((zenlelixProduct)mode.parent).loadCoords(mode.drawmode);
                X = c[Convert.ToInt16(LinkPos) - 1].x * rif.sc;
                Y = c[Convert.ToInt16(LinkPos) - 1].z * rif.sc2;
            }

            // Without a frame only the zero offsets are applied, so X and Y are ignored and the
            // shape stays at its own origin.
            if (rif == null)
                shape.translate(getDx(mode), getDy(mode));
            else
                shape.translate(rif.x + X + getDx(mode), rif.y + Y + getDy(mode));

            return shape;
        }


        //ritorna lo shape tridimensionale relativo al nodo
        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            return zenlelixRappresentazionePunto.getShape3D(this, mode, rif);
        }

        /// <summary>
        /// Draws the element on its own layer for the view's draw mode and then restores the
        /// previous layer, so callers keep drawing on their own layer.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            // An element attached to a vertex or progressive is skipped when the mode has no
            // parent object. It is only drawn when a parent is supplied in the mode.
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0") && mode.parent == null) return;

            var parent = component.getDrawObject(mode.view);
            string oldLayer = "";
            string sLayer = getLayerName(mode);
            mode.view.addLayer(sLayer, zenlelixColor.foreground, 0, true);
            oldLayer = mode.view.changeLayer(sLayer);

            // References are drawn in every mode except the map.
            if (mode.drawmode != (int)eDrawMode.MAP)
                component.drawReferences(mode, getLink());

            if ((mode.drawmode == (int)eDrawMode.NORMAL) ||
                (mode.drawmode == (int)eDrawMode.NORMALSYM))//normal view
            {
                var shape = getShape2D(mode, null);
                if (shape != null) shape.draw(mode.view as IEdsCADView);
            }
            else if (mode.drawmode == (int)eDrawMode.NORMAL3D)//Solid3d view
            {
                // The 3D frame is computed only while the static rif is still null, so a frame
                // left by an earlier profile drawing is reused here.
                if (rif == null) rif = getRif(parent);
                var s3d = getShape3D(mode, rif);
                if (s3d != null) s3d.drawSolid(mode.view as IEdsCADView);
            }
            else if (mode.drawmode == (int)eDrawMode.XZ)//XZ view
            {
                // The XZ view always takes a fresh child frame from the drawn parent and
                // overwrites the shared static with it.
                rif = parent.getChildRif(this);
                drawProfilo(mode, rif);
            }
            else if (mode.drawmode == (int)eDrawMode.MAP)//Map simple view
            {
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());

                // If the style's map image is missing or cannot be loaded, the exception is
                // swallowed and the point is added without a bitmap.
                Bitmap bmp = null;
                var s = component.getStile(Stile);
                if ((s != null) && (!s.ImmagineMappa.Equals("")))
                {
                    try
                    {
                        bmp = (Bitmap)Bitmap.FromFile(component.getMapImagesPath() + s.ImmagineMappa);
                    }
                    catch
                    {
                    }
                }
                mode.gisView().addPoint(getX(mode.drawmode), getY(mode.drawmode), bmp);
            }

            mode.view.changeLayer(oldLayer);
        }

        /// <summary>
        /// Draws the section rectangle in a profile view. An internal element uses its vertex or
        /// progressive along the host, an external one uses progressive 0, and an element that is
        /// neither draws nothing.
        /// </summary>
        public void drawProfilo(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            point3D[] pts = null;
            zenlelixPozzetto.rif = rif;
            // Automatic height runs before the section is built, because qf and so the bottom of
            // the rectangle depend on Altezza.
            if (bHautom) Altezza = calcAltezzaAutom();
            var tooltip = getTooltip(mode);

            var p_bl = getElemento();
            if (isInterno())
            {
                // -1 is a "no position" marker. Only a progressive actually found produces a
                // section.
                double prog = -1.0;
                if (isOnVertice())
                {
                    int v_i = getVertice();
                    prog = zenlelixRappresentazioneMultiLinea.getProg(p_bl, v_i);
                    tooltip += "\r\n su vertice " + v_i.ToString() + "\r\ndi " + p_bl.objectName() + "." + p_bl.Nome;
                }
                else
                {
                    prog = getProg();
                    tooltip += "\r\n alla progressiva " + prog.ToString("0.##") + "\r\ndi " + p_bl.objectName() + "." + p_bl.Nome;
                }
                if (prog != -1.0) pts = getSezione(prog);
            }
            else if (isEsterno())
            {
                // For an external element the tooltip gets the position label, and the section
                // sits at the frame origin.
                tooltip += "\r\n" + Posizione;
                pts = getSezione(0.0);
            }
            if (pts != null)
            {
                mode.view.setTooltip(tooltip);
                mode.view.setLink(zenlelixType(), ID);
                (mode.view as IEdsCADView).polyline3DStart(zenlelixColor.grey, "/", pts.Length);

                foreach (var pt in pts)
                    (mode.view as IEdsCADView).polyline3DAdd(pt.x, pt.y, pt.z);
                (mode.view as IEdsCADView).polyline3DEnd(true);
            }
        }

        #endregion

        #region Gestione coordinate
        /// <summary>
        /// Both overloads delegate to the shared territorio and assume it is set.
        /// </summary>
        public override zenlelixRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override zenlelixRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        //ritorna il punto base dell'oggetto con le coordinate assolute
        public override point3D getAbsPoint()
        {
            // The default frame has zero offsets, so with no territory the base point comes back
            // unchanged except for z + Z. Example: base (5,7,0), frame offset (100,200,10) and Z
            // 1.5 give (105,207,11.5).
            var r = new zenlelixRifInfo(0, 0, 0, 1, 0);
            if (territorio != null)
                r = getRif(territorio);

            point3D p = getBasePoint();
            p.x = p.x + r.x;
            p.y = p.y + r.y;
            p.z = p.z + r.z + Z;

            return p;
        }

        [System.ComponentModel.Browsable(false)]
        [SdMAttribute(uSdM.grado_sd, uSdM.grado_sd)]
        [DisplayName("Rotazione")]
        [System.ComponentModel.Description("Rotazione Z-Z del punto base")]
        [System.ComponentModel.Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Range("[-360;360]")]
        public double rotZ
        {
            // An out-of-range value is not stored. showRange is called instead and no redraw
            // happens.
            get { return getVarD("rotZ"); }
            set
            {
                if (checkRange("rotZ", value))
                {
                    setVar("rotZ", value);
                    redraw();
                }
                else
                    showRange("rotZ");
            }
        }

        //restituisce il punto base (spiazzamento dal punto origine dell'oggetto)
        public override point3D getBasePoint()
        {
            // Point 0 of the object's coordinates is the base point.
            return getPoint(0);//il punto della polyline contenuto in X e Y
        }

        [System.ComponentModel.Description("Posizione")]
        [System.ComponentModel.Category("B) Posizione")]
        public string Posizione
        {
            // Each read recomputes the label with getLabelPosizione and stores it under
            // "Posizione" through setVarS, which supplies the returned value.
            get
            {
                return setVarS("Posizione", zenlelixPozzetto.getLabelPosizione(this));
            }
        }
        #endregion

        #region Gestione creazione
        /// <summary>
        /// Gives the new object the style named "Pozzetto", the same text objectName returns.
        /// </summary>
        public override void onBeforeGraphCreate(zenlelixObject.zenlelixNewObjectRequest req)
        {
            if (req.ac.zenlelixObj != null)
                req.ac.zenlelixObj.setVar("Stile", objectName());
        }

        /// <summary>
        /// Builds command 8 for the view around a fresh object of this type (index 0). The object
        /// gets a data row and defaults, and it is pre-linked to the parent when the parent is a
        /// suitable transport element.
        /// </summary>
        public override bool newGraphObject(zenlelixNewObjectRequest req)
        {
            zenlelixActionCommand ac = new zenlelixActionCommand();
            ac.cmd = 8;
            ac.target = req.view;
            ac.zenlelixObj = component.getObject(zenlelixType(), 0);
            ac.zenlelixObj.createDataRow();
            ac.zenlelixObj.setDefault();
            ac.ot_type = zenlelixType();

            if (checkParentEMTrasporto(req.objParent))
            {
                ac.zenlelixObj.setVar("Link", req.objParent.getLink());
            }
            ac.component = component;

            // Lets the new object set its style before the command is switched on the view.
            if (ac.zenlelixObj != null && ac.zenlelixObj != null)
            {
                req.ac = new zenlelixActionCommand();
                req.ac.zenlelixObj = ac.zenlelixObj;
                ac.zenlelixObj.onBeforeGraphCreate(req);
            }
            // A non-null return from switchCommand makes this method report false, and a null
            // return gives true.
            if (component.switchCommand(req.view, ac) != null)
                return false;

            return true;
        }

        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
        {
            zenlelixRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }

        /// <summary>
        /// Places the element for one picked point and then resolves the attachment. With Link set
        /// and LinkPos empty, it snaps to a vertex or asks for a progressive, and a cancelled
        /// prompt returns false. In every other case Link is rebuilt from coinciding polyline ends
        /// by findElements.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double X, double Y, double Z, ref zenlelixNewObjectRequest req, int index)
        {          
            zenlelixProduct p_bl = null;
            var parent = component.getDrawObject(mode.view);
            if (mode.drawmode == (int)eDrawMode.NORMAL)
            {
                getRif(parent);

                this.X = X;
                this.Y = Y;
                // In plan view, picking inside a floor object also assigns that floor's name to
                // Piano.
                if (parent.zenlelixType() == (int)ot.PIANO)
                    Piano = parent.getName();

                if (isGis()) zenlelixGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));
            }
            else if (mode.drawmode == (int)eDrawMode.MAP)//Map view
            {
                setX(mode.drawmode, X);
                setY(mode.drawmode, Y);
                this.Z = Z;
                // In map mode the GIS coordinates are the source, and the CAD position is updated
                // from them.
                zenlelixGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));
            }
            else if (mode.drawmode == (int)eDrawMode.NORMALSYM)
            {
                this.XLog = X;
                this.YLog = Y;

                // In the symbolic view Y selects the floor: the first PIANO object whose "Z"
                // matches Y gives Piano its name.
                var parent_piani = component.getObject((int)ot.PIANO);
                if (parent_piani != null)
                {
                    var p = parent_piani.selectObject("Z", Y);
                    if (p != null)
                        Piano = p.getVarS("Nome");
                }
            }
            else if ((mode.drawmode == (int)eDrawMode.XZ) &&
                     (parent.zenlelixType() == (int)ot.PROFILO))
            {
                // In a profile, the picked X is mapped back to a distance along the linked
                // product. It snaps to a vertex only within tolerazaXYselezione, and then LinkPos
                // is stored as a bare vertex number.
                if (!Link.Equals("")) p_bl = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
                if (p_bl != null)
                {
                    var prf = (zenlelixProfilo)parent;
                    var prog_p = prf.getProgElem(p_bl);
                    // Example: invPrfX(X) 135 with the element starting at profile progressive 100
                    // (prog_p[1]) gives 35 along the element.
                    var prog_vertex = prf.invPrfX(X) - prog_p[1];
                    p_bl.coords = p_bl.loadCoords(mode.drawmode);
                    var v_int = zenlelixRappresentazioneMultiLinea.getVertexByProg(p_bl, prog_vertex, false, zenlelixEMTrasporto.tolleranzaXYselezione);
                    if ((v_int > 0) && (v_int <= p_bl.coords.Length))
                    {
                        this.X = p_bl.coords[v_int - 1].x;
                        this.Y = p_bl.coords[v_int - 1].y;
                        LinkPos = ((int)v_int).ToString();
                    }
                }
            }

            if ((!Link.Equals("")) && (!Link.Equals("0")) && (LinkPos.Equals("")))
            {
                p_bl = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
                if (p_bl != null)
                {
                    if (parent.zenlelixType() == (int)ot.PROFILO)
                    {
                        var prf = (zenlelixProfilo)parent;
                        // The prompt defaults to the picked profile progressive. An empty answer
                        // aborts the placement with false.
                        var str = zenlelixActionCommand.getInputNumber(component, this, "progressiva", "", prf.invPrfX(X).ToString("0.##"), 0);
                        if (!str.Equals(""))
                        {
                            var prog = Convert.ToDouble(str);
                            LinkPos = "p" + prog.ToString("0.##");

                            var pt_p1 = zenlelixRappresentazioneMultiLinea.getPointByProg(p_bl, prog);
                            this.X = pt_p1.x;
                            this.Y = pt_p1.y;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        // getIndexVertex returns 0 when no vertex lies within tolerance. In that
                        // case the user is asked for a progressive near the picked point,
                        // otherwise a result of 3 becomes "v3".
                        LinkPos = (zenlelixRappresentazioneMultiLinea.getIndexVertex(p_bl, this.X, this.Y, zenlelixEMTrasporto.tolleranzaXYselezione)).ToString();
                        if (LinkPos.Equals("0"))
                        {
                            var prog = zenlelixRappresentazioneMultiLinea.getProgByPoint(p_bl, mode, this.X, this.Y, true);
                            var str = zenlelixActionCommand.getInputNumber(component, this, "progressiva", "", prog.ToString("0.##"), 0);
                            if (!str.Equals(""))
                            {
                                prog = Convert.ToDouble(str);
                                LinkPos = "p" + prog.ToString("0.##");

                                var pt_p1 = zenlelixRappresentazioneMultiLinea.getPointByProg(p_bl, prog);
                                this.X = pt_p1.x;
                                this.Y = pt_p1.y;
                            }
                            else
                                return false;
                        }
                        else
                            LinkPos = "v" + LinkPos;
                    }
                }
            }
            else
            {
                // findElements clears Link first, so an existing Link is replaced by the ends
                // found at the current X,Y, or by "" if none match.
                findElements();
            }

            return true;
        }

        /// <summary>
        /// Moves an internal element along its host in a profile using two picked X values.
        /// External elements cannot be moved this way and only get a message. The method returns
        /// true in every case.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixNewObjectRequest req, int index)
        {
            if (isInterno())
            {
                if (mode.drawmode == (int)eDrawMode.XZ) //XZ view
                {
                    var parent = (zenlelixObject)mode.view.getObjectDraw();
                    if (parent.zenlelixType() == (int)ot.PROFILO)
                    {
                        var prf = (zenlelixProfilo)parent;
                        // Example: X[0] 40 and X[1] 60 give 50. If invPrfX(50) is 125 and the
                        // element starts at profile progressive 100, p is 25 and LinkPos becomes
                        // "p25".
                        var prg = (X[1] + X[0]) / 2;
                        var p = prf.invPrfX(prg);

                        var el = getElemento();
                        if (el != null)
                        {
                            var progr = prf.getProgElem(el);
                            p -= progr[1];
                            // A progressive past the element's length leaves the position
                            // unchanged.
                            if (p <= zenlelixRappresentazioneMultiLinea.getLunghezza(el))
                            {
                                LinkPos = "p" + p.ToString("0.##");
                                setPoint(mode.drawmode, zenlelixRappresentazioneMultiLinea.getPointByProg(el, p));
                                prf.redraw(mode);
                            }

                        }
                    }
                }
            }
            else
            {
                zenlelixActionCommand.ShowMessage(component, this, "Impossibile spostare un pozzetto esterno");
            }
            return true;
        }

        //Operazioni su vertici
        public void setFirstPointVertex(zenlelixDrawMode mode, int index)
        {

        }

        /// <summary>
        /// These polyline vertex operations have empty bodies, getVertex returns null,
        /// getNearestVertex returns 0 and checkOperation returns "". Vertex editing therefore has
        /// no effect on this element.
        /// </summary>
        public void moveVertex(zenlelixDrawMode mode, int index, double dx, double dy)
        {

        }
        public void removeVertex(int index)
        {

        }

        public point3D getVertex(int index)
        {
            return null;
        }
        public void insertVertex(zenlelixDrawMode mode, int index, double x, double y)
        {

        }
        public void insertVertexRelative(zenlelixDrawMode mode, int index, double dx, double dy)
        {

        }

        public void invertVertex()
        {

        }
        public int getNearestVertex(zenlelixDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            return 0;
        }

        public string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
        {
            return "";
        }


        #endregion

        #region Gestione editor proprietà

        /// <summary>
        /// Length is always 0 for this element, whether or not b3D is set.
        /// </summary>
        public double getLunghezza(bool b3D)
        {
            return 0.0;
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [System.ComponentModel.Description("Altezza")]
        [System.ComponentModel.Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota terreno")]
        [System.ComponentModel.Description("Quota del terreno")]
        [System.ComponentModel.Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qt
        {
            // Reading recomputes the terrain elevation at X,Y with getQt, stores it under "qt" and
            // returns what setVarD gives back.
            get { return setVarD("qt", getQt()); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota fondo")]
        [System.ComponentModel.Description("Quota fondo")]
        [System.ComponentModel.Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qf
        {
            // Bottom elevation is terrain plus Z minus height. Example: terrain 100, Z 0.5 and
            // Altezza 2 give 98.5.
            get { return setVarD("qf", getQt() + Z - Altezza); }
        }

        [System.ComponentModel.Description("Funzione")]
        [System.ComponentModel.Category("A) Generale")]
        [TypeConverter(typeof(zenlelixPozzetto.objStringConverter))]
        [Refresh(true, false, false)]
        public string Funzione
        {
            get
            {
                // Without a function list the property reads "(non assegnato)". Otherwise the
                // first list entry is passed to getCheckString with the stored value.
                if (_ListofFunzione != null)
                    return getCheckString("Funzione", _ListofFunzione[0]);
                return "(non assegnato)";
            }
            set
            {
                // The value is stored before the hook runs, so an override of OnChangeFunzione
                // sees the new value.
                setVar("Funzione", value);
                OnChangeFunzione();
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata entrante")]
        [System.ComponentModel.Description("Portata entrante")]
        [System.ComponentModel.Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qe
        {
            get { return getVarD("Qe"); }
            set { setVar("Qe", value); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata incidente")]
        [System.ComponentModel.Description("Portata incidente")]
        [System.ComponentModel.Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qinc
        {
            get { return getVarD("Qinc"); }
            set { setVar("Qinc", value); }
        }

        #endregion

        #region Gestione Interfacce
        /// <summary>
        /// ritorna il punto base del pozzetto/colonnina
        /// </summary>
        /// <returns></returns>
        public point3D getImpiantoPoint(int drawmode)
        {
            // The network point uses the element's coordinates for the given draw mode.
            return new point3D(getX(drawmode), getY(drawmode), getZ(drawmode));
        }

        /// <summary>
        /// ritorna una proprietà di rete (per ora solo "Qfwd")
        /// </summary>
        /// <param name="Name">nome della proprietà (Qfwd):QPREV</param>
        /// <param name="dir">direzione 0=PREV,1=NEXT</param>
        /// <param name="end"></param>
        /// <returns></returns>
        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            // Network queries return neutral values: 0 for properties, null for next and previous
            // and "" for the floor name.
            return 0;
        }

        /// <summary>
        /// ritorna  il prossimo nodo attraverso il tronco (oppure null)
        /// </summary>
        /// <returns></returns>
        public IZenlelixElementoImpianto getImpiantoNext()
        {
            return null;
        }

        /// <summary>
        /// ritorna  il nodo precedente attraverso il tronco (oppure null)
        /// </summary>
        /// <returns></returns>
        public IZenlelixElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        /// <summary>
        /// ritorna il nome del piano (utile per le query e per il filtro)
        /// </summary>
        /// <returns></returns>
        public string getNomePiano()
        {
            return "";
        }

        #endregion

        #region eventi onBeforeChange

        /// <summary>
        /// Empty hook called by the Funzione setter after the value is stored. Derived classes
        /// override it to react to the change.
        /// </summary>
        public virtual void OnChangeFunzione()
        {
        }
        #endregion
        #region Comandi+Azioni
        /// <summary>
        /// An external element drags the ends of linked polylines and of nearby polylines from
        /// fromPt to toPt, then looks for attachments if it had none. An internal element re-snaps
        /// to a vertex of its host, or else to the nearest progressive.
        /// </summary>
        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
            if (!isInterno())
            {
                updateElementiCollegati(mode, fromPt, toPt);
                updateElementiVicini(mode, fromPt, toPt, zenlelixEMTrasporto.tolleranzaXYselezione);
                if (Link.Equals("")) findElements();
            }
            else
            {
                var p_bl = getElemento();
                if (p_bl == null) return;

                // A result of "0" means no vertex lies within tolerance. A progressive of 0 or
                // less from getProgByPoint leaves LinkPos and the point unchanged.
                var v = zenlelixRappresentazioneMultiLinea.getIndexVertex(p_bl, toPt.x, toPt.y, zenlelixEMTrasporto.tolleranzaXYselezione).ToString();
                if (v.Equals("0"))
                {
                    var p = zenlelixRappresentazioneMultiLinea.getProgByPoint(p_bl, mode, toPt.x, toPt.y, true);
                    if (p > 0)
                    {
                        LinkPos = "p" + p.ToString("0.##");
                        setPoint(mode.drawmode, zenlelixRappresentazioneMultiLinea.getPointByProg(p_bl, p));
                    }
                }
                else
                {
                    LinkPos = "v" + v;
                }
            }
        }

        /// <summary>
        /// Pasted copies rebuild Link from the polyline ends at their new position.
        /// </summary>
        public override void onPasteClipboard()
        {
            findElements();
        }

        /// <summary>
        /// Computes the automatic height. For an internal element it combines terrain, the host's
        /// elevation offsets, the host's section height, DHAutom and the host's drops up to the
        /// position. For an external element it is the highest connected pipe top plus DHAutom. The
        /// stored "salto" is added at the end, and "qt" is stored as a side effect.
        /// </summary>
        public double calcAltezzaAutom()
        {
            double prog = 0.0, delta = 0.0, fondo0 = 0.0;
            double qt = 0;
            double H = 0;
            double h2 = 0;
            zenlelixProduct parent_0 = null;
            double salti = 0;

            if (isInterno())
            {
                parent_0 = getElemento();
                if (parent_0 == null) return 0.0;
                // Coordinates are loaded for draw mode 0 and kept on the host, so later vertex
                // lookups see these values.
                parent_0.coords = parent_0.loadCoords(0);

                int v_i = 0;
                string pos = LinkPos;
                if (pos[0] != 'p')
                {
                    if (pos[0] == 'v') pos = pos.Substring(1);
                    v_i = Convert.ToInt16(pos);
                    // A vertex outside 1..coords.Length makes the height 0. For a progressive the
                    // vertex is looked up with tolerance 1.0.
                    if ((v_i < 1) || (v_i > parent_0.coords.Length)) return 0.0;

                    prog = zenlelixRappresentazioneMultiLinea.getProg(parent_0, v_i);
                }
                else
                {
                    // The host must be a zenlelixEMTrasporto, or the cast throws
                    // InvalidCastException.
                    var p0 = (zenlelixEMTrasporto)parent_0;
                    p0.checkElementiInterni();
                    pos = pos.Substring(1);
                    prog = Convert.ToDouble(pos);
                    v_i = (int)zenlelixRappresentazioneMultiLinea.getVertexByProg(parent_0, prog, false, 1.0);
                }

                // delta0 is the terrain elevation minus the host's first vertex z. delta is the
                // host's getDZ at the progressive.
                var delta0 = territorio.getZ(parent_0.coords[0].x, parent_0.coords[0].y, uSdM.m) - parent_0.coords[0].z;
                delta = ((zenlelixEMTrasporto)parent_0).getDZ(prog);
                qt = territorio.getZ(this.X, this.Y, uSdM.m);

                fondo0 = 0;
                if (parent_0.Tipologia != null)
                {
                    var forma2D = parent_0.getTipologia().Forma2D;
                    if (forma2D != null) fondo0 = forma2D.getAltezza(uSdM_L.m);
                }

                //Controllo se ci sono elementi interni    
                var p = (zenlelixEMTrasporto)parent_0;
                p.checkElementiInterni();
                if (v_i > 0)
                    salti = ((zenlelixEMTrasporto)parent_0).getNumSalti((int)v_i);
                else
                    salti = ((zenlelixEMTrasporto)parent_0).getNumSalti(prog);

                // Example: qt 105, delta0 1.5, delta 0.5, fondo0 0.4, DHAutom 0.2 and salti 0 give
                // H = 105 - 2 + 0.4 + 0.2 = 103.6.
                H = qt - (delta0 + delta) + fondo0 + DHAutom + salti;
            }
            else
            {
                // An unattached external element gets height 0, and "qt" is not stored in that
                // case.
                if (Link.Equals("")) return 0.0;
                var qt0 = getZmax();
                qt = territorio.getZ(this.X, this.Y, uSdM.m);
                H = qt0 + DHAutom;
            }
            // The local qt, not the qt property, is stored here, so the property value is
            // overwritten with the terrain at X,Y.
            h2 = getVarD("salto");
            setVar("qt", qt);
            return H + h2;
        }
        /// <summary>
        /// Resolves Link as a single object link. Without a link the result is null.
        /// </summary>
        public zenlelixProduct getElemento()
        {
            if (!Link.Equals(""))
                return (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
            return null;
        }
        /// <summary>
        /// Ritorna una stringa contenente la descrizione
        /// del posizionamento del pozzetto
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static string getLabelPosizione(zenlelixPozzetto e)
        {
            // Builds the position label. A multi-link gives "confluenza di: …" followed by each
            // linked element. With a LinkPos it names the host and the progressive or vertex. A
            // single end link names the start or end of the element. "isolato" is the fallback.
            string posizione = "isolato";
            if (e.Link.Contains(";"))
            {
                string[] ls = e.Link.Split(';');
                posizione = "confluenza di: ";
                // Links that no longer resolve are skipped, and a comma is added only after
                // resolved entries that are not the last.
                for (int i = 1; i <= ls.Length; i++)
                {
                    var l = zenlelixObjectLink.getZenlelixObject(e.component, ls[i - 1]);
                    if (l != null)
                    {
                        posizione += l.objectName() + " " + l.getVarS("Nome");
                        if (i < ls.Length) posizione += ",";
                    }
                }
            }
            else if (!e.Link.Equals("") && !e.LinkPos.Equals(""))
            {
                zenlelixObject p_bl = zenlelixObjectLink.getZenlelixObject(e.component, e.Link);
                if (p_bl != null)
                {
                    string pos = e.LinkPos;
                    // "p12.5" yields "… alla prog 12.5", while "v3" and "3" both yield "… su
                    // vertice 3".
                    if (pos[0] == 'p')
                    {
                        double prog = Convert.ToDouble(pos.Substring(1));
                        posizione = p_bl.objectName() + " " + p_bl.getVarS("Nome") + " alla prog " + prog.ToString("0.##");
                    }
                    else
                    {
                        if (pos[0] == 'v') pos = pos.Substring(1);
                        posizione = p_bl.objectName() + " " + p_bl.getVarS("Nome") + " su vertice " + pos;
                    }
                }
            }
            else if (!e.Link.Equals(""))
            {
                zenlelixObject p_bl = zenlelixObjectLink.getZenlelixObject(e.component, e.Link);
                if (p_bl != null)
                {
                    posizione = p_bl.objectName() + " " + p_bl.getVarS("Nome");
                    // getPos reads the end marker of the link. A marker other than "I" or "E"
                    // keeps just the element's name.
                    string s = zenlelixObjectLink.getPos(e.component, e.Link);
                    if (s.Equals("I")) posizione = "Estremo iniziale di " + posizione;
                    else if (s.Equals("E")) posizione = "Estremo finale di " + posizione;
                }
            }

            // When the expression Acquedotto.usaNodi resolves true, an isolated element gets an
            // empty label instead of "isolato".
            if (posizione == "isolato")
                if (zenlelixParser.resolveB(e.component, "Acquedotto.usaNodi"))
                    posizione = "";

            return posizione;
        }

        /// <summary>
        /// Linear scan returning the first element of the given type whose XY distance from pt is
        /// under prec, or null. Every object of that type must be a zenlelixPozzetto, or the cast
        /// throws.
        /// </summary>
        public static zenlelixPozzetto find(zenlelixComponent component, int ot_type, point3D pt, double prec)
        {
            var data = component.getObjects(ot_type);
            if (data != null)
            {
                for (int r = 1; r <= data.Length; r++)
                {
                    var pz = (zenlelixPozzetto)data[r - 1];

                    // Example: element at (3,4), pt at (0,0) and prec 5.1 give distance 5, so it
                    // matches. With prec 5 it does not, because the comparison is strict.
                    if (System.Math.Sqrt(System.Math.Pow(pz.X - pt.x, 2.0f) +
                                 System.Math.Pow(pz.Y - pt.y, 2.0f)) < prec) return pz;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds Link from scratch. Every EMSCARICO, TRONCO_ACQ and FOGNATURA object with at
        /// least two coordinates whose first or last point coincides in 2D with X,Y is appended.
        /// Example result: "L1.I;L2.E". LinkPos is left as it is.
        /// </summary>
        public void findElements()
        {
            Link = "";

            int n = 1;
            point3D pt = new point3D(X, Y, Z);
            int[] types = new int[] { (int)ot.EMSCARICO, (int)ot.TRONCO_ACQ, (int)ot.FOGNATURA};

            for (int t = 1; t <= types.Length; t++)
            {
                var data = component.getObjects(types[t - 1]);
                if (data != null)
                {
                    for (int r = 1; r <= data.Length; r++)
                    {
                        var row = (zenlelixProduct)data[r - 1];
                        row.coords = row.loadCoords(0);
                        if ((row.coords != null) && (row.coords.Length >= 2))
                        {
                            // The start point is tested first, so a polyline whose two ends both
                            // match is recorded only once, with ".I".
                            if (row.coords[0].Equal2D(pt, n))
                            {
                                if (Link.Equals("")) Link += row.getLink() + ".I";
                                else
                                    Link += ";" + row.getLink() + ".I";
                            }
                            else if (row.coords[row.coords.Length - 1].Equal2D(pt, n))
                            {
                                if (Link.Equals("")) Link += row.getLink() + ".E";
                                else
                                    Link += ";" + row.getLink() + ".E";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Terrain elevation at X,Y in metres. It fetches the territory lazily and returns 0 when
        /// there is none.
        /// </summary>
        public double getQt()
        {
            double quota = 0.0;
            if (territorio == null)
                territorio = (zenlelixTerritorio)component.getTerritorio();
            if (territorio != null)
                quota = territorio.getZ(X, Y, uSdM.m);
            return quota;
        }

        /// <summary>
        /// Highest top among linked transport elements: the first vertex z plus section height for
        /// a start link, and the last vertex z plus section height plus drops for an end link. Each
        /// linked object must be a zenlelixEMTrasporto.
        /// </summary>
        private double getZmax()
        {
            string[] ls = Link.Split(';');
            double zmax = -1e+09;
            foreach (string l in ls)
            {
                var el = (zenlelixEMTrasporto)zenlelixObjectLink.getZenlelixObject(component, l);
                if (el != null)
                {
                    double fondo = 0.0;
                    if (el.Tipologia != null)
                    {
                        var forma2D = el.getTipologia().Forma2D;
                        if (forma2D != null) fondo = forma2D.getAltezza(uSdM_L.m);
                    }
                    el.coords = el.loadCoords(0);
                    string pos = zenlelixObjectLink.getPos(component, l);
                    if (pos.Equals("I"))
                    {
                        if (el.coords[0].z + fondo > zmax) zmax = el.coords[0].z + fondo;
                    }
                    else if (pos.Equals("E"))
                    {
                        el.checkElementiInterni();
                        double salti = el.getNumSalti(zenlelixRappresentazioneMultiLinea.getNumVertex(el));
                        if (el.coords[el.coords.Length - 1].z + fondo + salti > zmax)
                            zmax = el.coords[el.coords.Length - 1].z + fondo + salti;
                    }
                }
            }
            // The -1e9 marker survives only when no link resolved to an end, and then 0 is
            // returned.
            if (zmax == -1e+09) zmax = 0.0;
            return zmax;
        }

        /// <summary>
        /// Type.IsSubclassOf excludes zenlelixEMTrasporto itself, so only derived types that accept
        /// this element type as internal qualify. The type name string must match the real
        /// namespace. Otherwise Type.GetType returns null and IsSubclassOf throws.
        /// </summary>
        public bool checkParentEMTrasporto(zenlelixObject objParent)
        {
            if (objParent == null) return false;

            if (objParent.GetType().IsSubclassOf(Type.GetType("selbeZa.zenlelixEMTrasporto")) &&
                ((zenlelixEMTrasporto)objParent).getTipoElementiInterni().Contains(zenlelixType()))
                return true;

            return false;
        }

        /// <summary>
        /// Moves the first or last coordinate of any TRONCO_ACQ or EMSCARICO element lying within
        /// prec of fromPt to toPt, saves it for draw mode 0 and redraws it. It returns whether any
        /// element changed. The start end wins when both ends are close.
        /// </summary>
        public bool updateElementiVicini(zenlelixDrawMode mode, point3D fromPt, point3D toPt, double prec)
        {
            bool bUpdated = false;
            int[] types = new int[] { (int)ot.TRONCO_ACQ, (int)ot.EMSCARICO };

            for (int t = 1; t <= types.Length; t++)
            {
                // Objects are fetched by 1-based index up to getDataCount for each type.
                for (int r = 1; r <= component.getDataCount(types[t - 1]); r++)
                {
                    bool bMod = false;
                    var el = (zenlelixEMTrasporto)component.getObject(types[t - 1], r, false);
                    el.coords = el.loadCoords(0);
                    if (el.coords != null)
                    {
                        if (geometry.getDist(el.coords[0], fromPt, false) < prec)
                        {
                            el.coords[0] = new point3D(toPt);
                            bMod = true;
                        }
                        else if (geometry.getDist(el.coords[el.coords.Length - 1], fromPt, false) < prec)
                        {
                            el.coords[el.coords.Length - 1] = new point3D(toPt);
                            bMod = true;
                        }
                        if (bMod) el.saveCoords(0, el.coords);
                    }
                    if (bMod)
                    {
                        bUpdated = true;
                        el.redraw(mode);
                    }
                }
            }
            return bUpdated;
        }

        /// <summary>
        /// Propagates a move to linked polylines. With no LinkPos, every end link moves its tagged
        /// start or end to ptTo. Otherwise LinkPos must be a bare vertex number on the single
        /// linked product.
        /// </summary>
        public void updateElementiCollegati(zenlelixDrawMode mode, point3D ptFrom, point3D ptTo)
        {
            if (Link.Equals("")) return;

            if (LinkPos.Equals(""))
            {
                string[] ls = Link.Split(';');
                for (int i = 1; i <= ls.Length; i++)
                {
                    var prodotto = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, ls[i - 1]);
                    if (prodotto != null)
                    {
                        var coords = prodotto.loadCoords(0);
                        string pos = zenlelixObjectLink.getPos(component, ls[i - 1]);
                        // A link with no "I" or "E" marker still causes the unchanged coordinates
                        // to be saved and redrawn.
                        if (pos.Equals("I")) coords[0] = new point3D(ptTo);
                        else if (pos.Equals("E")) coords[coords.Length - 1] = new point3D(ptTo);
                        prodotto.saveCoords(0, coords);
                        prodotto.redraw(mode);
                    }
                }
                return;
            }

            var p_bl = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
            if (p_bl != null)
            {
                var coords = p_bl.loadCoords(mode.drawmode);
                int nVertex = Convert.ToInt16(LinkPos);
                // Only vertices 1 to coords.Length - 1 are moved. Coordinates are read for the
                // current mode but saved for draw mode 0.
                if ((nVertex > 0) && (nVertex < coords.Length))
                {
                    coords[nVertex - 1] = new point3D(ptTo);
                    p_bl.saveCoords(0, coords);
                    p_bl.redraw(mode);
                }
            }
        }

        /// <summary>
        /// Drops links whose targets no longer exist. A multi-link keeps only the resolvable
        /// entries, and a dead single link clears both Link and LinkPos.
        /// </summary>
        public override void updateLink()
        {
            if (Link.Contains(";"))
            {
                string newLink = "";
                string[] ls = Link.Split(';');
                for (int i = 1; i <= ls.Length; i++)
                {
                    if (zenlelixObjectLink.getZenlelixObject(component, ls[i - 1]) != null)
                    {
                        if (!newLink.Equals("")) newLink += ";";
                        newLink += ls[i - 1];
                    }
                }
                Link = newLink;
                return;
            }

            if (!Link.Equals("") && zenlelixObjectLink.getZenlelixObject(component, Link) == null)
                Link = LinkPos = "";
        }

        /// <summary>
        /// Makes the Funzione property an exclusive drop-down filled from the static
        /// _ListofFunzione. Other properties get no standard values.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Funzione"))
                {
                    return new TypeConverter.StandardValuesCollection(zenlelixPozzetto._ListofFunzione);
                }
                return null;
            }
        }


        #endregion

        #region Gestione Comandi+Azioni

        public override bool isEnabledCommand(string title, zenlelixDrawMode mode)
        {
            if (title != null)
            {
                // Creating inlets, drawing profiles and labels are disabled in the XZ view, and
                // Insert is disabled in the "Definizione profili" view mode.
                if (title.Equals("Crea immissione") && mode.drawmode == (int)eDrawMode.XZ) return false;
                if (title.Equals("Disegna profilo") && mode.drawmode == (int)eDrawMode.XZ) return false;
                if (title.Equals("Etichette") && mode.drawmode == (int)eDrawMode.XZ) return false;
                if (title.Equals("Insert") && mode.viewmodeName.Equals("Definizione profili")) return false;
            }
            return base.isEnabledCommand(title, mode);
        }

        /// <summary>
        /// For the fgn, prffgn, acq, prfacq and irrnet extensions, the existing "Aggiorna" command
        /// is flagged as an internal-element command. "Aggiorna collegamenti" is added, and
        /// "Modifica progressiva" is added too when LinkPos contains 'p'.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            var commands = base.getCommands();
            if (commands == null)
                commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand c;
            var ext = getExt();
            if ((ext.Equals("fgn")) || 
                (ext.Equals("prffgn")) || 
                (ext.Equals("acq")) || 
                (ext.Equals("prfacq")) ||
                (ext.Equals("irrnet")))
            {
                if (commands.TryGetValue("Aggiorna", out c))
                    c.bIsElementoInterno = true;

                c = new zenlelixActionCommand(component, this); 
                c.bSend2obj = true;
                // Command numbers follow the dictionary size. With 5 base commands, the first
                // added one gets 6 and the next gets 7.
                c.cmd = commands.Count + 1;
                c.bCADView = true;
                c.bDataEditView = true; 
                c.icon = 461;
                c.ot_type = zenlelixType();
                c.objID = ID;
                c.title = "Aggiorna collegamenti"; 
                c.bRefreshView = false;
                // Dictionary.Add throws on a duplicate key, so the base commands must not already
                // use these titles.
                commands.Add(c.title, c);

                if (!LinkPos.Equals("") && LinkPos.Contains("p"))
                {
                    c = new zenlelixActionCommand(component, this);
                    c.bSend2obj = true;
                    c.cmd = commands.Count + 1;
                    c.bCADView = true;
                    c.bDataEditView = true;
                    c.icon = 1288;
                    c.ot_type = zenlelixType();
                    c.objID = ID;
                    c.title = "Modifica progressiva";
                    c.bRefreshView = false;
                    commands.Add(c.title, c);
                }
            }
            return commands;
        }

        /// <summary>
        /// Maps the action number back to its title through getCommands and handles the titles
        /// added here plus the vertex and progressive stepping ones. Anything else goes to the base
        /// class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string title = component.getCommandKey(getCommands(), action);

            if (title.Equals("Aggiorna collegamenti"))
            {
                findElements();
                return true;
            }
            else if (title.Equals("Modifica progressiva"))
            {
                if (!LinkPos.Equals("") && LinkPos.StartsWith("p"))
                {
                    string pro = LinkPos.Substring(1);
                    ExtConvert.ToDouble(pro);
                    // The current progressive text is offered as the default answer. An empty
                    // answer leaves LinkPos unchanged.
                    pro = zenlelixActionCommand.getInputNumber(component, this, "Nuova progressiva[m]:", "[0,1000]", pro, 250);
                    if (!pro.Equals(""))
                    {
                        // The entered text is stored as typed after the "p". Any exception while
                        // redrawing the linked object is swallowed.
                        LinkPos = "p" + pro;
                        try
                        {
                            var cl = zenlelixObjectLink.getZenlelixObject(component,Link);
                            if (cl!=null) cl.redraw(sender as IEdsCADView);
                        }
                        catch{}
                    }
                }
                return true;
            }
            else if (title.Contains("precedente vertice") || title.Contains("riduci"))
            {
                // Only a sender whose type is named edsCADView supplies its own draw mode. Any
                // other sender gets a new default mode.
                if (sender.GetType().Name.Equals("edsCADView"))
                    prevPos((sender as IEdsCADView).getZenlelixDrawMode());
                else
                    prevPos(new zenlelixDrawMode());
                return true;
            }
            else if (title.Contains("prossimo vertice") || title.Contains("aumenta"))
            {
                if (sender.GetType().Name.Equals("edsCADView"))
                    nextPos((sender as IEdsCADView).getZenlelixDrawMode());
                else
                    nextPos(new zenlelixDrawMode());
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Steps an internal element backwards along its host: one vertex back, or a fixed step
        /// back in progressive. Nothing changes at vertex 1 or below progressive 0. After a change
        /// the element is removed from the view and the host is redrawn.
        /// </summary>
        public void prevPos(zenlelixDrawMode mode)
        {
            if (isInterno())
            {
                var prodotto = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
                if (prodotto != null)
                {
                    prodotto.loadCoords(mode.drawmode);
                    string pos = LinkPos;

                    if (pos[0] != 'p')
                    {
                        if (pos[0] == 'v') pos = pos.Substring(1);

                        int nVertex = Convert.ToInt16(pos);

                        // The new vertex is stored as a bare number, so "v4" becomes "3".
                        if (nVertex > 1)
                            LinkPos = (nVertex - 1).ToString();
                        else
                            return;
                    }
                    else//progressiva
                    {
                        // Example: "p2500" becomes 25, minus 10 gives 15, and the result is stored
                        // as "p1500".
                        var prog = Convert.ToDouble(pos.Substring(1)) / 100.0;
                        prog -= 10.0;
                        if (prog >= 0)
                            LinkPos = "p" + (prog * 100.0).ToString("0.##");
                        else
                            return;
                    }

                    if (!object.Equals(mode, null))
                    {
                        removeFromDraw(mode.view);
                        prodotto.redraw(mode);
                    }
                }
            }
        }

        /// <summary>
        /// Steps forward: vertex n becomes n+1 while n is below the coordinate count. For a
        /// progressive, "p2500" becomes 25 + 10 = 35, which is compared with getLunghezza and then
        /// stored as "p3500". Only the host is redrawn.
        /// </summary>
        public void nextPos(zenlelixDrawMode mode)
        {
           
            if (isInterno())
            {
                var prodotto = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
                if (prodotto != null)
                {
                    var coords = prodotto.loadCoords(mode.drawmode);
                    string pos = LinkPos;

                    if (pos[0] != 'p')
                    {
                        if (pos[0] == 'v') pos = pos.Substring(1);

                        int nVertex = Convert.ToInt16(pos);

                        if (nVertex < coords.Length)
                            LinkPos = (nVertex + 1).ToString();
                        else
                            return;
                    }
                    else//progressiva
                    {
                        var prog = Convert.ToDouble(pos.Substring(1)) / 100.0;
                        prog += 10.0;
                        if (prog <= prodotto.getLunghezza(mode.drawmode))
                            LinkPos = "p" + (prog * 100.0).ToString("0.##");
                        else
                            return;
                    }

                    if (!object.Equals(mode, null))
                    {
                        prodotto.redraw(mode);
                    }
                }
            }
        }
        #endregion

    }
}
