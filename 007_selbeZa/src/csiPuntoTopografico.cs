/*
 * Models a topographic survey point: a point annotation whose parent is the first territory
 * object, and whose name, type and elevation are set on creation. When a point is placed, its
 * elevation comes from the picked entity or from the territory surface, and the user may be asked
 * to confirm it. In GIS setups the CAD and geographic coordinates are then kept in step through
 * csiGeoreferenziazione. The static fields territorio and rif are shared by every instance: init
 * fills territorio once, draw fills rif once, and initStatic clears both. Inserting or removing a
 * point, or editing X, Y or Z, makes the territory rebuild its points with createPoints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.IO;
using selbeZa;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// classe di oggetto Punto topografico
    /// </summary>
    public class csiPuntoTopografico : csiAnnotation
    {
        /// <summary>
        /// Choices shown for Tipo by objStringConverter. Element 0, "generico", is the fallback
        /// that init and the Tipo getter use when no type is stored.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "generico", "stazione", "battuto", "fiduciale" };

        /// <summary>
        /// When true, add returns an existing point lying within tolleranzaXYselezione in plan
        /// instead of creating another one at the same spot.
        /// </summary>
        public static bool bCheckNear = true;

        /// <summary>
        /// This constructor does not run init, so territorio is not looked up here. The static add
        /// method uses it and then calls createDataRow and setDefault itself.
        /// </summary>
        public csiPuntoTopografico(csiComponent component) : base(component, 0)
        {
        }
        public csiPuntoTopografico(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Passing bInit false builds the object without running init or touching the static
        /// territorio.
        /// </summary>
        public csiPuntoTopografico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// The values of the object the component returns for this type are copied first. Nome,
        /// Tipologia and Tipo are then overwritten, so these three never carry over from that
        /// object.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));
            // getNextName is given an empty prefix, so the generated name has no "Sondaggio"-style
            // prefix.
            setVar("Nome", component.getNextName(csiType(), ""));
            setVar("Tipologia", "");

            setVar("Tipo", "generico");
        }
        public override void init()
        {
            base.init();

            // territorio is static, so only the first init looks up the territory object at index
            // 1. Later instances reuse it until initStatic clears it.
            if (territorio == null)
                territorio = (csiTerritorio)component.getObject(csiDefine.OT_TERRITORIO, 1);

            // An empty stored Tipo is replaced by "generico", so the type dropdown always shows a
            // valid entry.
            if (Tipo == "") Tipo = _ListofTipo[0];
        }
        /// <summary>
        /// Clears both shared statics, so the next init fetches the territory again and the next
        /// CAD draw recomputes rif.
        /// </summary>
        public override void initStatic()
        {
            territorio = null;

            rif = null;
        }

        public override string objectName()
        {
            return "PuntoTopografico";
        }
        public override string getNewCommand()
        {
            return "pt";
        }
        public override string objectListName()
        {
            return "PuntiTopografici";
        }
        public override int csiType()
        {
            return csiDefine.OT_PUNTOTOPOGRAFICO;
        }
        public override int csiParent()
        {
            return csiDefine.OT_TERRITORIO;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("Punto"))
                return "Punti";

            return base.getDefaultClass(tipo);
        }
        public override int getIcon(int mode)
        {
            return 460;
        }
        public override string[] getNewObjectList(int drawmode)
        {
            // Only CAD mode offers these three creation modes. setLocation compares req.query
            // against these exact strings, so the texts must stay identical in both places.
            if (drawmode == csiDefine.DM_CAD)
            {
                return new string[] { "Crea con quota", "Crea da entità", "Crea da layer" };
            }

            return null;
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            // Shows the name and the Z of coordinate set 0 with at most two decimals, for example
            // "P3 (125.4)".
            return Nome + " (" + getZ(0).ToString("0.##") + ")";
        }
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        /// <summary>
        /// Hides the base class's hidden properties plus eight more. Lat and Lng are removed
        /// afterwards, so they stay visible even if the base list hides them.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> listaEscludi = new List<string>(base.getHideProperties());
            listaEscludi.AddRange(new string[] {
                "Piano", "rotZ", "Tipologia", "Costo", "TipoElemento", "Coordinate", "CoordinateLatLng", "CoordinateLog" } );

            listaEscludi.Remove("Lat");
            listaEscludi.Remove("Lng");
            return listaEscludi.ToArray();
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta")) return "puntuale";

            return "";
        }

        /// <summary>
        /// Points inserted while loading do not trigger a rebuild, so createPoints is not run once
        /// per loaded point. Without a territory nothing is rebuilt.
        /// </summary>
        public override void onAfterInsert(string mode)
        {
            if (mode.Equals("loading")) return;
            if (territorio == null) return;

            territorio.createPoints();
        }
        public override void onAfterRemove()
        {
            if (territorio == null) return;

            territorio.createPoints();
        }

        public override string[] getTemaProperties()
        {
            return new string[] { "(non assegnato)", "ID", "Z" };
        }

        public override string getFilterExportData(int mode)
        {
            return "Coordinate XYZ|*.xyz|Coordinate LatLng|*.latlng";
        }
        public override string getFilterImportData(int mode)
        {
            return "Coordinate XYZ|*.xyz|Coordinate LatLng|*.latlng";
        }
        /// <summary>
        /// After an import, and only when GIS is active, every point of this type is georeferenced
        /// again. For .xyz files X, Y and Z go to updateObjByCAD; for .latlng files Lat, Lng and Z
        /// go to updateObjByGIS. Any other extension leaves the points unchanged.
        /// </summary>
        public override void postLoadExternalData(string filename)
        {
            if (isGis() == false) return;

            csiObject[] objs = component.getObjects(csiType());
            if (objs != null)
            {
                foreach (csiObject csiobj in objs)
                {
                    if (filename.EndsWith(".xyz")) //coordinate xyz cad
			        {
                        csiGeoreferenziazione.updateObjByCAD(component, csiobj,
                            new point3D(csiobj.getVarD("X"), csiobj.getVarD("Y"), csiobj.getVarD("Z")));
                    }
                    else if (filename.EndsWith(".latlng")) //coordinate lat lng gis
			        {
                        csiGeoreferenziazione.updateObjByGIS(component, csiobj,
                            new point3D(csiobj.getVarD("Lat"), csiobj.getVarD("Lng"), csiobj.getVarD("Z")));
                    }
                }
            }
        }

        /// <summary>
        /// GIS behaviour needs two things: the application's GIS flag for this extension, and a
        /// component that csiGeoreferenziazione can georeference.
        /// </summary>
        public override bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(getExt())
                && csiGeoreferenziazione.canGeoreference(component);
        }
        public override void updateObjByGIS(point3D toPt)
        {
            csiGeoreferenziazione.updateObjByGIS(component, this, toPt);
        }
        public override void updateObjByCAD(point3D toPt)
        {
            csiGeoreferenziazione.updateObjByCAD(component, this, toPt);
        }

        /// <summary>
        /// "Crea punti da modello" is always appended, and "Acquisisci elevazioni online" only when
        /// isGis is true. Each cmd is menu.Count + 1 at the moment it is added, so the numbers
        /// depend on how many commands the base class returns.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> menu = base.getCommands();

            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = menu.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Crea punti da modello";
            ac.bRefreshView = true;
            ac.icon = 1163;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataTreeView = false;
            menu.Add(ac.title, ac);

            if (isGis())
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = menu.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Acquisisci elevazioni online";
                ac.bRefreshView = true;
                ac.bListAction = true;
                ac.bNoObjAction = true;
                ac.bDataTreeView = false;

                menu.Add(ac.title, ac);
            }

            return menu;
        }
        /// <summary>
        /// For command 1 in mode 0 this sets the list columns. With the GIS flag on, Lat and Lng
        /// are inserted between Y and Z.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                if (getApp().getFlagGIS(getExt()))
                {
                    ac.columns = defs.CP_Nome 
                        + ";" + defs.CP_X
                        + ";" + defs.CP_Y
                        + ";" + defs.CP_Lat
                        + ";" + defs.CP_Lng
                        + ";" + defs.CP_Z
                        + ";" + defs.CP_Tipo
                        + ";" + defs.CP_Tags;
                }
                else 
                ac.columns = defs.CP_Nome
                    + ";" + defs.CP_X
                    + ";" + defs.CP_Y
                    + ";" + defs.CP_Z
                    + ";" + defs.CP_Tipo
                    + ";" + defs.CP_Tags;
            }
            return ac;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommands is rebuilt on every call, so whether the elevation command exists
            // depends on isGis at execution time. The two checks below match text inside the
            // command key, not the cmd number.
            string cmd = component.getCommandKey(getCommands(), action);

            //crea punti da modello
            if (cmd.Contains("Crea punti da modello"))
            {
                component.makePoints();
                return true;
            }

            //acquisizione elevazioni online
            if (cmd.Contains("elevazioni"))
            {
                component.getElevations();
                return true;
            }

            // Action 99 whose param3 names the X, Y or Z property makes the territory regenerate
            // its points. Any other property name or action goes to the base class.
            if (action == 99)
            {
                if (param3.Equals(defs.CP_X) || param3.Equals(defs.CP_Y) || param3.Equals(defs.CP_Z))
                {
                    territorio.createPoints();

                    return true;
                }
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// The block defaults to "puntoCroce.dwg" at scale 1. It is replaced by the style's plan
        /// block and scale when the style's plan view is "Blocco". An empty block name or "(non
        /// assegnato)" returns null. Outside CAD mode the shape is returned without a block.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiStile stile = component.getStile(Stile);
            string nomeblocco = "puntoCroce.dwg";
            double dblscale = 1.0;
            if (stile != null && stile.VistaPianta.Equals("Blocco"))
            {
                nomeblocco = stile.BloccoPianta;
                dblscale = stile.ScalaBloccoPianta;
            }

            csiShape2D sr = new csiShape2D(this);

            if (nomeblocco.Equals("") || nomeblocco.Equals("(non assegnato)"))
            {
                return null;
            }
            if (mode.drawmode == csiDefine.DM_CAD)
            {
                string blockfile = component.getBlocksPath() + nomeblocco;
                // A block name without an extension is treated as a folder. For example, "Croce"
                // resolves to the blocks path plus "Croce\Croce.xy.dwg".
                if (Path.GetExtension(nomeblocco).Equals(""))
                {
                    blockfile = component.getBlocksPath() + nomeblocco + "\\" + nomeblocco + ".xy.dwg";
                }

                // A missing block file yields null, and draw then skips the point.
                if (!File.Exists(blockfile)) return null;

                sr.setBlock(blockfile, dblscale, dblscale, 0.0, "");
                sr.setTooltip(getTooltip(mode));
                sr.setLink(csiType(), ID);
                // The block is placed at the coordinates of set 0, scaled by _xyCm().
                sr.translate(getX(0) * _xyCm(), getY(0) * _xyCm());
            }

            return sr;
        }
        public override void draw(csiDrawMode mode)
        {
            // The view's current draw object is read before the layer switch. It is used to
            // compute the shared rif the first time a CAD draw runs.
            csiObject oldrif = component.getDrawObject(mode.view);
            string sLayer = getLayerName(mode);

            mode.view.addLayer(sLayer, csiColor.foreground, 0, true);
            string oldlayer = mode.view.changeLayer(sLayer);
            if (mode.drawmode == csiDefine.DM_CAD)
            {
                // rif is static, so the first CAD draw computes it and every later point reuses it
                // until initStatic resets it.
                if (rif == null)
                {
                    rif = getRif(oldrif);
                }

                csiShape2D sr = getShape2D(mode, rif);
                if (sr != null)
                {
                    sr.draw(mode.cadView());
                }
            }
            else if (mode.drawmode == csiDefine.DM_GIS)
            {
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());

                Bitmap icon = null;

                csiStile pStyle = component.getStile(Stile);
                if (pStyle != null)
                {
                    if (!pStyle.ImmagineMappa.Equals(""))
                    {
                        // If the map image cannot be loaded, the failure is swallowed and the
                        // point is still added with icon left null.
                        try
                        {
                            icon = (Bitmap)Image.FromFile(component.getMapImagesPath() + pStyle.ImmagineMappa);
                        }
                        catch
                        {

                        }
                    }
                }
                mode.gisView().addPoint(getX(csiDefine.DM_GIS), getY(csiDefine.DM_GIS), icon);
            }

            // Restores the layer that was active before this point was drawn, for both CAD and
            // GIS.
            mode.view.changeLayer(oldlayer);
        }
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        /// <summary>
        /// Z is taken from the argument only for "Crea da entità" and "Crea da layer" queries.
        /// Otherwise it is the territory surface height at the new position, rounded to two
        /// decimals, for example 123.456 becoming 123.46. "Crea con quota" then prompts with that
        /// value as the default; an empty answer keeps it.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiObject origin = component.getDrawObject(mode.view);
            getRif(origin);

            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);

            //quota
            if (req != null && req.bQuery && (req.query.Equals("Crea da entità") || req.query.Equals("Crea da layer")))
            {
                setZ(mode.drawmode, Z);
            }
            else
            {
                double asl = territorio.quotaDefault;

                asl = Math.Round(territorio.getZ(getX(mode.drawmode), getY(mode.drawmode), uSdM.m, false), 2);

                setZ(mode.drawmode, asl);
            }
            if (req != null && req.bQuery && req.query.Equals("Crea con quota"))
            {
                string quota = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", ExtConvert.ToString(getZ(mode.drawmode)), 100);
                if (!quota.Equals(""))
                    setZ(mode.drawmode, ExtConvert.ToDouble(quota));
            }

            // In CAD mode the point is georeferenced only when isGis is true. In GIS mode the
            // geographic input is always pushed through updateObjByGIS.
            if (mode.drawmode == csiDefine.DM_CAD)
            {
                if (isGis())
                {
                    csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));
                }

            }
            else if (mode.drawmode == csiDefine.DM_GIS)
            {
                csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));
            }

            return true;
        }

        /// <summary>
        /// With bCheckNear set and the default tolerance of 0.1, a request at (10.05, 10.05) next
        /// to an existing point at (10, 10) is about 0.071 away. That point is returned unchanged,
        /// ignoring Name and pt.z. An empty Name keeps the generated one.
        /// </summary>
        public static csiPuntoTopografico add(csiComponent component, string Name, point3D pt)
        {
            csiPuntoTopografico pnt;

            if (bCheckNear)
            {
                pnt = find(component, pt, tolleranzaXYselezione);
                if (pnt != null) return pnt;
            }

            pnt = new csiPuntoTopografico(component);
            pnt.createDataRow();
            pnt.setDefault();

            if (!Name.Equals("")) pnt.Nome = Name;

            pnt.setX(0, pt.x);
            pnt.setY(0, pt.y);
            pnt.setZ(0, pt.z);

            component.addNewObject(pnt);

            return pnt;
        }
        /// <summary>
        /// Scans all points in order and returns the first whose plan distance from pt is strictly
        /// less than prec; Z is not considered. Returns null when the component has no points or
        /// none is close enough.
        /// </summary>
        public static csiPuntoTopografico find(csiComponent component, point3D pt, double prec)
        {
            csiObject[] pnts;
            pnts = component.getObjects(csiDefine.OT_PUNTOTOPOGRAFICO);
            if (pnts != null)
            {
                for (int i = 1; i <= pnts.Length; i++)
                {
                    csiPuntoTopografico pnt;

                    pnt = (csiPuntoTopografico)pnts[i - 1];
                    if (Math.Sqrt(Math.Pow((pnt.getX(0) - pt.x), 2) + Math.Pow((pnt.getY(0) - pt.y), 2)) < prec)
                    {
                        return pnt;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Looks the point up by its Nome value.
        /// </summary>
        public static csiPuntoTopografico find(csiComponent component, string Nome)
        {
            return (csiPuntoTopografico)component.getObject(csiDefine.OT_PUNTOTOPOGRAFICO, "Nome", Nome);
        }

        [DescriptionAttribute("Tipo di punto")]
        [CategoryAttribute(csiPropertiesTextUI._catObjGENERALI_Nome)]
        [TypeConverterAttribute(typeof(csiPuntoTopografico.objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get
            {
                // Returns the stored Tipo, or "generico" when none is stored.
                return getCheckString("Tipo", _ListofTipo[0]);
            }

            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// Shared by all instances. territorio is filled by init, rif by draw, and both are cleared
        /// by initStatic.
        /// </summary>
        public static csiTerritorio territorio = null;
        public static csiRifInfo rif = null;
        /// <summary>
        /// The plan distance add passes to find when bCheckNear is on, in the units of coordinate
        /// set 0.
        /// </summary>
        public static double tolleranzaXYselezione = 0.1;

        /// <summary>
        /// Makes Tipo an exclusive dropdown limited to _ListofTipo. Any other property using this
        /// converter gets no list.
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiPuntoTopografico._ListofTipo);

                return null;
            }
        }
    }
}
