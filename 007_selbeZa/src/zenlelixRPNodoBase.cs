/*
 * Base for the point objects of types 1101, 1104 and 1105. It keeps name, style, description, tag
 * and plan coordinates as object variables, shows them in a property grid through attributes and
 * converters, and exposes read-only pressure and quality results. New names are drawn from those
 * three types together, and find(component, Nome) searches all three in turn. Styles come from a
 * static list that init fills and every instance shares; both the Stile getter and the nested
 * converter read it. Drawing uses a block shape in CAD mode 0 and a bitmap point in GIS mode 10,
 * and every move runs updateLink so the ends of type 1106 objects that name this node follow it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using csiExt;

namespace selbeZa
{
    public class csiRPNodoBase:csiObject
    {
        /// <summary>
        /// The letter prefixes set the order in which the property grid shows categories when it
        /// sorts them alphabetically, so Geometria (C) appears before Caratteristiche idrauliche
        /// (D) even though it is declared after it.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPositione = "B) Posizione";
        public const string catIdrauliche = "D) Caratteristiche idrauliche";
        public const string catGeometria = "C) Geometria";
        public const string catRisultati = "R) Risultati";

        /// <summary>
        /// The setter stores a value only when checkPrimaryKey accepts it. Otherwise it calls
        /// showPrimaryKey and the old name stays; the setter itself throws nothing.
        /// </summary>
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        public string Nome { get { return getVarS("Nome"); } set { if (checkPrimaryKey("Nome", value))setVar("Nome", value); else showPrimaryKey("Nome"); } }
        /// <summary>
        /// Because this list is static, one list serves every instance. It is null until the first
        /// init runs, and each later init replaces it.
        /// </summary>
        public static string[] _ListofStili = null;

        /// <summary>
        /// While the list is still null, the getter returns the placeholder "(non assegnato)"
        /// without reading the stored value. Otherwise getCheckString is given the list's first
        /// entry as its default. Setting a style redraws the object at once.
        /// </summary>
        [Description("Stile")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String Stile { get { if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); else return "(non assegnato)"; } set { setVar("Stile", value); redraw(); } }

        [DisplayName("Coordinate?")]
        [Description("Ha le corrdinate")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Extended(true)]
        public Boolean HasCoords { get { return getVarB("HasCoords"); } set { setVar("HasCoords", value); } }

        /// <summary>
        /// X and Y are the plan coordinates that find measures distance from, getShape2D moves the
        /// block to, and moveLocation shifts.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X")]
        [Description("Coordinata X")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double X { get { return getVarD("X"); } set { setVar("X", value); } }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y")]
        [Description("Coordinata Y")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }

        /// <summary>
        /// Latitude and longitude have no variables of their own. They are read and written through
        /// getX/getY with mode 10, the same mode that draw uses to place the point in the GIS view.
        /// </summary>
        [DisplayName("Latitudine")]
        [Description("Latitudine")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Lat { get { return getX(10); } set { setX(10, value); } }

        [DisplayName("Longitudine")]
        [Description("Longitudine")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Lng { get { return getY(10); } set { setY(10, value); } }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public String Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

        [Description("Tag")]
        [Category(catGenerale)]
        public String Tag { get { return getVarS("Tag"); } set { setVar("Tag", value); } }

        /// <summary>
        /// This property has only a getter, so the property grid shows the result as read-only; the
        /// same holds for Qh2o.
        /// </summary>
        [DisplayName("Pressione")]
        [Description("Pressione")]
        [Category(catRisultati)]
        public Double Pr { get { return getVarD("Pr"); } }

        [DisplayName("Qualità")]
        [Description("Qualità")]
        [Category(catRisultati)]
        public Double Qh2o { get { return getVarD("Qh2o"); } }

        /// <summary>
        /// Unlike the index constructors, this one never calls init, so the style list is not
        /// refreshed and a blank style is not replaced.
        /// </summary>
        public csiRPNodoBase(csiComponent component) :
            base(component)
        {
        }

        public csiRPNodoBase(csiComponent component, int index)
            : base(component, index)
        {
            // init runs right after base construction, so the shared style list is loaded before
            // Stile is first read.
            init();
        }

        public csiRPNodoBase(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // init runs only when bInit is true; otherwise the object is built exactly as with the
            // two-argument constructor.
            if (bInit)
                init();
        }




        public override void setDefault()
        {
            // The order of steps matters: base defaults come first, then the coordinates flag,
            // then the name, then the style.
            base.setDefault();
            HasCoords = true;
            // While csiComponent.bLoading is set, no name is generated, so an object being loaded
            // keeps its stored name. getNextName considers types 1101, 1104 and 1105 together.
            if (!csiComponent.bLoading)
                this.Nome = component.getNextName(new int[] { 1101, 1104, 1105 }, "Nome", "");
            Stile = objectName();
        }

        public override void init()
        {
            base.init();
            // The current list is passed in and the result is stored back, so every instance sees
            // the newest list. A blank or placeholder style is then reset to objectName() through
            // setVar, which avoids the redraw that the Stile setter would trigger.
            _ListofStili = this.component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
            if (this.Stile.Equals("") || this.Stile.Equals("(non assegnato)"))
                setVar("Stile", objectName());
        }

        //overrides

        public override String getName() { return Nome; }
        /// <summary>
        /// Nome is the key that the Nome setter guards with checkPrimaryKey.
        /// </summary>
        public override String getPropKeyName() { return "Nome"; }
        public override csiCheck getCheck(checkMode mode)
        {

            // The duplicate test runs only in insert mode and counts rows of this object's own
            // type with the same name, so any count above zero fails. The empty-name test runs in
            // every mode, after the duplicate test.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già presente");
            if (Nome.Equals("")) return csiCheck.getFalse("Nome non presente");
            return csiCheck.getTrue();
        }

        //finder
        public static csiRPNodo find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            // The objects are scanned in list order and the first one close enough is returned.
            // The result is null when the type has no objects or none is near. Every object is
            // cast to csiRPNodo, and Z is ignored.
            csiObject[] objs = component.getObjects(ot_type);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    // Every object of ot_type is cast to csiRPNodo, so ot_type must be a node
                    // type.
                    csiRPNodo node = (csiRPNodo)objs[i - 1];
                    // This is the plan distance. For example, a node at (3,4) with pt at (0,0)
                    // gives distance 5, which matches with prec 6 but not with prec 5, because the
                    // test is strict.
                    double dist = Math.Sqrt(Math.Pow(node.X - pt.x, 2) + Math.Pow(node.Y - pt.y, 2));
                    if (dist < prec)
                        return node;
                }
            }
            return null;
        }

        public static csiRPNodo find(csiComponent component, string Nome)
        {
            // The three types are tried in the order 1101, 1104, 1105, and the first match is
            // returned. If no type matches, casting the last null result gives null.
            csiObject obj = component.getObject(1101, "Nome", Nome);
            if (obj != null) return (csiRPNodo)obj;
            obj = component.getObject(1104, "Nome", Nome);
            if (obj != null) return (csiRPNodo)obj;
            obj = component.getObject(1105, "Nome", Nome);
            return (csiRPNodo)obj;
        }

        public override string getStyle() { return Stile; }

        //linker

        public virtual void setZ(double z) { }
        /// <summary>
        /// The base node has no elevation: setZ discards its value and getZ reports 0. The setZ
        /// calls in setLocation therefore change something only in subclasses that override both.
        /// </summary>
        public virtual double getZ() { return 0.0; }

        /// <summary>
        /// This is true only when the application's GIS flag for this object's extension is set and
        /// the component can be georeferenced. setLocation uses it to decide whether a CAD
        /// placement is also passed to updateObjByCAD.
        /// </summary>
        public virtual bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // When there is no style, or the style's plan view is not "Blocco", the default block
            // EpanetNode.dwg is used at scale 1.
            csiStile stl = component.getStile(Stile);
            String bloccoPianta = "EpanetNode.dwg";
            double scalaBlocco = 1;
            if (stl != null)
            {
                if (stl.VistaPianta.Equals("Blocco"))
                {
                    bloccoPianta = stl.BloccoPianta;
                    scalaBlocco = stl.ScalaBloccoPianta;
                }
            }
            csiShape2D shp = new csiShape2D(this);
            // A blank or placeholder block name means there is nothing to draw, so null is
            // returned and draw skips the object.
            if (bloccoPianta.Equals("") || bloccoPianta.Equals("(non assegnato)")) return null;
            // Only CAD mode 0 loads a block. Any other mode receives an empty shape that is still
            // tied to this object.
            if (mode.drawmode == 0)
            {
                string blockFileName = component.getBlocksPath() + bloccoPianta;
                // A name without an extension is treated as a folder holding a file of the same
                // name: "ABC" becomes the blocks path plus ABC\ABC.xy.dwg. A name with an
                // extension is taken directly from the blocks path.
                if (System.IO.Path.GetExtension(bloccoPianta).Equals(""))
                    blockFileName = component.getBlocksPath() + bloccoPianta + "\\" + bloccoPianta + ".xy.dwg";
                // If the block file is missing, the result is null rather than an error, and
                // nothing is drawn.
                if (!System.IO.File.Exists(blockFileName)) return null;
                shp.setBlock(blockFileName, scalaBlocco, scalaBlocco, 0, "");
                shp.setTooltip(getTooltip(mode));
                shp.setLink(this.csiType(), this.ID);
                shp.translate(X, Y);
            }
            return shp;
        }

        //graphs


        public override void draw(csiDrawMode mode)
        {
            csiObject drawObj = component.getDrawObject(mode.view);
            // The object draws on its own layer, and the layer that was active on entry is saved
            // so it can be restored at the end. References are drawn before the shape in both
            // modes.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0,true);
            String lay = mode.view.changeLayer(getLayerName(mode));
            component.drawReferences(mode, getLink());
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(drawObj);
                csiShape2D shp = getShape2D(mode, rif);
                if (shp != null)
                    shp.draw(mode.cadView());
            }
            else
                if (mode.drawmode == 10)
                {
                    // In GIS mode 10 the node becomes a point at its mode-10 coordinates, the same
                    // ones that Lat and Lng expose. The style's map image is used as the point's
                    // icon when one is set.
                    mode.view.setTooltip(getTooltip(mode));
                    mode.view.setLink(getLink());

                    Bitmap bmp = null;
                    csiStile stl = component.getStile(Stile);
                    if (stl != null && !stl.ImmagineMappa.Equals(""))
                    {
                        // Any failure while loading the image, such as a missing file, leaves bmp
                        // null, and the point is then added without an image.
                        try
                        {
                            Image img = System.Drawing.Image.FromFile(component.getMapImagesPath() + stl.ImmagineMappa);
                            bmp = (Bitmap)img;
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    mode.gisView().addPoint(this.getX(10), this.getY(10), bmp);
                }
            // This restores the layer saved on entry. It sits after both branches so that neither
            // leaves the view on this object's layer.
            mode.view.changeLayer(lay);
        }

        //move

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // Both plan coordinates are shifted by the deltas. updateLink then moves the matching
            // end vertices of the type 1106 objects for mode.drawmode; without that call, those
            // objects would stay at the old position.
            X += dx;
            Y += dy;
            updateLink(mode);
        }


        //new

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // This builds an insertion command (cmd 8) for the request's view around a fresh
            // object of this type taken at index 0. The object gets a data row and its defaults
            // before anything reads it.
            req.ac = new csiActionCommand();
            req.ac.cmd = 8;
            req.ac.target = req.view;
            req.ac.csiObj = component.getObject(csiType(), 0);
            req.ac.csiObj.createDataRow();
            req.ac.csiObj.setDefault();
            req.ac.ot_type = csiType();
            req.ac.req = req;
            req.ac.component = component;

            // The before-create hook always runs before switchCommand. The after-create hook runs
            // only when switchCommand returns non-null, and false is then returned; a null result
            // skips the hook and returns true.
            if (req.ac != null && req.ac.csiObj != null)
                req.ac.csiObj.onBeforeGraphCreate(req);
            if (component.switchCommand(req.view, req.ac) != null)
            {
                if (req.ac != null && req.ac.csiObj != null)
                    req.ac.csiObj.onAfterGraphCreate(req);
                return false;// continua l'esecuzione perchè il comando potrebbe essere ri-partito
            }
            return true;
        }


        // dopo il nuovo da CAD
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            //imposta la location in base al modo d'inserimento attivo (setLocation/addPath)

            csiObject drawObj = component.getDrawObject(mode.view);
            csiRifInfo rif = null;
            // Modes 0 (CAD) and 10 (GIS) both store X and Y under the current mode and then pass
            // the point to csiGeoreferenziazione. The CAD branch does so only when isGis() holds;
            // the GIS branch always does.
            if (mode.drawmode == 0)
            {
                this.setX(mode.drawmode, X);
                this.setY(mode.drawmode, Y);
                double z = 0;
                z = 0;
                setZ(z);
                if (isGis())
                    csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));
            }
            if (mode.drawmode == 10)
            {
                this.setX(mode.drawmode, X);
                this.setY(mode.drawmode, Y);
                double z = 0;
                z = 0;
                setZ(z);
                csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));
            }

            // The picked Z is used as elevation only for the queries "Crea da entità" and "Crea da
            // layer"; every other case sets elevation to 0.
            if (req != null && req.bQuery && (req.query.Equals("Crea da entità") || req.query.Equals("Crea da layer")))
                this.setZ(Z);
            else
            {
                double z = 0;
                z = 0;
                setZ(z);
            }
            // With "Crea con quota", the user is asked for an elevation, prefilled with the
            // current getZ(). An empty answer keeps the value already set.
            if (req != null && req.bQuery && req.query.Equals("Crea con quota"))
            {
                String qta = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", ExtConvert.ToString(this.getZ()), 100);
                if (!qta.Equals(""))
                    setZ(ExtConvert.ToDouble(qta));
            }
            return true;
        }

        //update 

        public void updateLink(csiDrawMode mode)
        {
            String Nome = this.Nome;
            // The name is read once, and its single quotes are doubled so it can sit inside the
            // quoted filter: ab'c becomes ab''c. A null name is treated as an empty string.
            String nomeFiltro = (Nome ?? "").Replace("'", "''");
            // The loop runs over this one-element array, so only objects of type 1106 are updated.
            int[] types = new int[] { 1106 };

            for (int i = 1; i <= types.Length; i++)
            {
                csiObject[] tratti = component.getObjectsFS(types[i - 1], "StartNode='" + nomeFiltro + "' OR EndNode='" + nomeFiltro + "'", "");
                if (tratti != null)
                {
                    foreach (csiObject tratto in tratti)
                    {
                        // The start check comes first, so an object that both starts and ends at
                        // this node has only its first vertex moved.
                        if (tratto.getVarS("StartNode").Equals(Nome))
                        {
                            point3D[] coords = tratto.loadCoords(mode.drawmode);
                            // Objects with no stored vertices, or fewer than two, are left
                            // unchanged.
                            if (coords != null && coords.Length >= 2)
                            {
                                // The first vertex takes this node's coordinates for the active
                                // mode; the list is then saved and the object redrawn.
                                coords[0] = new point3D(this.getX(mode.drawmode), this.getY(mode.drawmode));
                                tratto.saveCoords(mode.drawmode, coords);
                                tratto.redraw();
                            }
                        }
                        else
                            if (tratto.getVarS("EndNode").Equals(Nome))
                            {
                                point3D[] coords = tratto.loadCoords(mode.drawmode);
                                if (coords != null && coords.Length >= 2)
                                {
                                    // Only the last vertex is replaced; any vertices in between
                                    // keep their positions.
                                    coords[coords.Length - 1] = new point3D(this.getX(mode.drawmode), this.getY(mode.drawmode));
                                    tratto.saveCoords(mode.drawmode, coords);
                                    tratto.redraw();
                                }
                            }
                    }
                }
            }
        }

        //commands

        public override Dictionary<String, csiActionCommand> getCommands()
        {
            // The method starts from the base commands, or from an empty dictionary when the base
            // returns null. Each addition is keyed by its title, so Dictionary.Add throws if the
            // base already holds a command with that title.
            Dictionary<String, csiActionCommand> cmds = base.getCommands();
            if (cmds == null)
                cmds = new Dictionary<String, csiActionCommand>();

            csiActionCommand ui = new csiActionCommand(component, this);
            ui.cmd = 6;
            ui.ot_type = csiType();
            ui.objID = ID;
            ui.title = "Proprietà";
            ui.icon = 14;
            ui.bCADView = true;
            ui.bDataListView = true;
            ui.bGISView = true;
            cmds.Add(ui.title, ui);

            // Aggiorna and Localizza both use cmd 17. They differ in cmd_cad (6 versus 15) and in
            // the views that show them, and only Aggiorna sets drawmode 1.
            ui = new csiActionCommand(component, this);
            ui.cmd = 17;
            ui.cmd_cad = 6;
            ui.ot_type = csiType();
            ui.objID = ID;
            ui.title = "Aggiorna";
            ui.icon = 1087;
            ui.bCADView = true;
            ui.bDataEditView = true;
            ui.bGISView = true;
            ui.drawmode = 1;
            cmds.Add(ui.title, ui);

            ui = new csiActionCommand(component, this);
            ui.cmd = 17;
            ui.cmd_cad = 15;
            ui.ot_type = csiType();
            ui.objID = ID;
            ui.title = "Localizza";
            ui.icon = 320;
            ui.bDataEditView = true;
            ui.bDataListView = true;
            cmds.Add(ui.title, ui);

            // Grafico is offered only when the component, used as a csiRetiPressione, reports
            // IsSimulation().
            if ((component as csiRetiPressione).IsSimulation())
            {
                ui = new csiActionCommand(component, this);
                ui.cmd = 12;
                ui.ot_type = csiType();
                ui.objID = ID;
                ui.title = "Grafico";
                ui.icon = 250;
                ui.bDataEditView = true;
                ui.bCADView = true;
                ui.bDataListView = true;
                ui.bGISView = true;
                cmds.Add(ui.title, ui);
            }
            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String command = component.getCommandKey(getCommands(), action);
            // Every action is passed unchanged to the base implementation.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// This converter turns Stile into a closed drop-down that takes its values from the shared
        /// static style list and rejects typed text. For any other property it supplies no list.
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
                if (context.PropertyDescriptor.Name.Equals("Stile"))
                {
                    return new StandardValuesCollection(csiRPNodoBase._ListofStili);
                }
                else return null;
            }
        }


    }
}
