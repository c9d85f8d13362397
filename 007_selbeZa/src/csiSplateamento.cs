/*
 * Models an excavation platform: a polygon from loadCoords(0) with a single flat level, Quota,
 * from which surface and excavation volume are derived. init binds the csiTerritorio used for
 * reference points and terrain heights, so init must run before getRif or setLocation.
 * ExecuteAction action 99 calls recalc, which stores SupArea and runs calcola. calcola refreshes
 * the DTM, flattens the vertices to Quota and stores the volume returned by calcVolumeSurface.
 * Editing, shapes and normal drawing go through csiRappresentazioneArea. draw switches to the
 * linked type 500 objects when the active draw object is itself of this type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public partial class csiSplateamento : csiAnnotation, ICsiPolyline
    {
        /// <summary>
        /// Set by init and null until then; getRif and setLocation depend on it.
        /// </summary>
        private csiTerritorio territorio = null;

        /// <summary>
        /// Does not call init, so territorio and coords stay unset until init is called.
        /// </summary>
        public csiSplateamento(csiComponent component) : base(component)
        {
        }
        public csiSplateamento(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSplateamento(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
            // The cast requires the type 113 object at index 1 to be a csiTerritorio.
            territorio = (csiTerritorio)component.getObject(113, 1);
            coords = loadCoords(0);
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies values from the object the component returns for this type, then assigns the
            // next free name for the type.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        #region metodi di base per tutti gli oggetti grafici

        public override string ToString() // viene visualizzato nelle liste
        {
            // An empty name gives empty text, and a name equal to the ID gets the "Area " prefix.
            // The "#.##" format prints 40.5 as "40.5" and 40 as "40", but prints nothing for 0,
            // giving for example "Area 5()".
            if (Nome.Equals("")) return "";
            else if (Nome.Equals(ID.ToString())) return "Area " + Nome + "(" + getSuperficie().ToString("#.##") + ")";    // su XML Nome non può essere null
            else return Nome + "(" + getSuperficie().ToString("#.##") + ")";
        }
        public override string objectName()
        {
            return "Splateamento";  // used to edit property grid
        }
        public override string objectListName()
        {
            return "Splateamenti";  // used to edit property grid
        }
        public override int csiType()
        {
            return 172;  // used to edit property grid
        }
        public override int csiParent()
        {
            return 113;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }
        public override string getBlockRef(int mode)
        {
            // Mode -1 gives "USER", mode 0 gives the area_esterna.dwg block in the component's
            // blocks folder, and any other mode gives an empty string.
            if (mode == -1) return "USER";
            else if (mode == 0) return component.getBlocksPath() + "area_esterna.dwg";
            else return "";
        }
        public override int getIcon(int mode)
        {
            return 377;
        }
        public override string getName()
        {
            return objectName() + " " + Nome;
        }

        public override string getGeometryType(string viewtype) // areale, lineare, puntuale
        {
            return "areale";
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // Starts with the type name and Nome, replaced by Nome alone when it differs from the
            // ID. The "0" format rounds surface and volume to whole numbers, so 152.6 shows as
            // 153.
            string tooltip = objectName() + " " + Nome;
            if (!Nome.Equals(ID.ToString())) tooltip = Nome;
            tooltip += "\r\nquota=" + Quota + " m.s.l.m" +
                        "\r\nSup=" + getSuperficie().ToString("0") +
                        "\r\nVol=" + Volume.ToString("0")
                    ;
            return tooltip;
        }
        public override string[] getHideProperties()
        {
            // Appends these names to the base list of hidden properties; names already in the base
            // list are not removed from the additions.
            List<string> allProps = new List<string>(base.getHideProperties());
            string[] remove = { "Piano", "rotZ", "Tipologia", "Costo"
                , "Tags", "TipoElemento", "Disabilitato"
                , "X", "Y", "Z", "X2", "Y2", "XLog", "YLog"
            };
            allProps.AddRange(remove);
            return allProps.ToArray();
        }
        public override string[] getNewObjectList(int drawmode) // lista dei comandi da aggiungere quando si crea un oggetto nuovo
        {
            // Only draw mode 0 offers "Crea da entità"; setLocation checks for that same query
            // string and then takes Z as the level.
            if (drawmode == 0) return new string[] { "Crea da entità" };
            else return null;
        }
        public override string getLayerName(csiDrawMode mode)
        {
            csiStile style = component.getStile(Stile);
            string layer = component.getPrefixLayer() + objectName();
            // The default layer is the prefix plus "Splateamento". A found style with a non-empty
            // Layer replaces it.
            if (style != null && !style.Layer.Equals("")) layer = component.getPrefixLayer() + style.Layer;
            return layer;
        }
        public override csiRifInfo getRif() // Return reference point for relative coordinates in this context
        {
            // Both overloads delegate to territorio and need init to have set it.
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y) // Return reference point for relative coordinates in this context
        {
            return territorio.getChildRif(x, y);
        }
        public override csiCheck getCheck(checkMode mode)
        {
            csiCheck check = base.getCheck(mode);
            if (!check.bResult) return check;
            // Outside delete mode, a computed surface of exactly 0 fails the check with a message.
            // Deleting is never blocked by this rule.
            if (mode != checkMode.delete && getSuperficie() == 0) return csiCheck.getFalse("La superficie dell'elemento è nulla");
            return csiCheck.getTrue();
        }

        #endregion

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires the source to be a csiSplateamento; besides the base fields, Quota
            // is copied.
            csiSplateamento flat = (csiSplateamento)csiObj;
            Quota = flat.Quota;
        }
        public override double getZ(double x, double y)
        {
            // The surface is flat, so every x, y returns Quota.
            return Quota;
        }
        private double getSuperficie()
        {
            // Recomputed from the stored coordinates on every call, with 0.01 passed as the second
            // argument.
            return csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01);
        }
        public void calcola()
        {
            // aggiorna il terrain
            csiDTM dtm = (csiDTM)component.getObject(256, 1);
            // The DTM object (type 256, index 1) is refreshed first when it exists, so the volume
            // uses the current terrain.
            if (dtm != null) dtm.onDTM();
            // Volume is reset first, so it stays 0 when there are no vertices, no result, or no
            // "volume" entry.
            setVar("Volume", 0);
            point3D[] c = loadCoords(0);
            if (c != null && c.Length > 0)
            {
                // Sets every vertex's z to Quota. For example, a level of 12.5 gives each vertex z
                // = 12.5, so the volume is measured against a horizontal plane.
                for (int i = 1; i <= c.Length; i++) c[i - 1].z = Quota;
                // The volume is computed against the "TerraIn" surface, and the "volume" entry of
                // the returned dictionary is stored as text.
                Dictionary<string, string> dic = csiActionCommand.calcVolumeSurface(component, this, "TerraIn", c);
                if (dic != null)
                {
                    string val = "0";
                    if (dic.TryGetValue("volume", out val))
                        setVar("Volume", val);
                }
            }
        }
        // wizard
        public override double calc(object sender, string varname, double value)
        {
            // Wizard hook: SupArea is recomputed from geometry, and any other variable passes its
            // value through.
            if (varname.Equals("SupArea")) return getSuperficie();
            else return value;
        }
        public override bool recalc(string name)
        {
            // Every name except "@activate" recomputes. SupArea is written before calcola
            // refreshes Volume, while activation alone leaves stored values as they are.
            if (!name.Equals("@activate"))
            {
                setVar("SupArea", getSuperficie());
                calcola();
            }
            return true;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For list commands (cmd 1) in mode 0 or 1, shows only name, level, surface and volume
            // columns.
            if (ac.cmd == 1)
            {
                if (ac.mode <= 1)
                {
                    ac.columns = "Nome;Quota;SupArea;Volume";
                }
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> command = base.getCommands();
            // Uses an empty set when the base returns no commands.
            if (object.Equals(command, null)) command = new Dictionary<string, csiActionCommand>();
            // modifca
            csiActionCommand ac;
            // Makes the inherited Disegna command available in the data edit and CAD views as
            // well.
            if (command.TryGetValue("Disegna", out ac))
            {
                ac.bDataEditView = true;
                ac.bCADView = true;
            }
            // triangoli
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // Numbered after the existing entries, so its cmd depends on how many commands the
            // base supplied.
            ac.cmd = command.Count + 1;
            ac.bDataEditView = true;
            ac.icon = 1155;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Triangoli";
            command.Add(ac.title, ac);
            return command;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string com = component.getCommandKey(getCommands(), action);

            // Action 99 is tested before any title. param3 is passed to recalc as the variable
            // name, so "@activate" skips the recomputation.
            if (action == 99) 
            { 
                recalc(param3); 
                return true; 
            }
            else if (com.Equals("Calcola"))
            {
                calcola();
                return true;
            }
            else if (com.Equals("Triangoli"))
            {
                // Opens a list (cmd 1) of type 500 objects whose Link equals this object's link.
                // Execution then continues into base.ExecuteAction, and its result is returned.
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 1;    // list
                ac.filter = "Link='" + getLink() + "'";
                ac.ot_type = 500;
                ac.title = com;
                component.switchCommand(ac);
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) // in screen coords
        {
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }
        public override void draw(csiDrawMode mode) // fornitura di draw object
        {
            // When the view's draw object is of this same type, only the linked type 500 objects
            // are drawn. Otherwise the area is drawn by csiRappresentazioneArea.
            if ((mode.view.getObjectDraw() as csiObject).csiType() == csiType()) // spline draw command
            {
                // trangoli di questo splateamento
                csiObject[] triangoli = component.getObjects(500, "Link", getLink());
                if (triangoli != null)
                {
                    foreach (csiObject obj in triangoli) obj.draw(mode);
                }
            }
            else // metodo di base
            {
                csiRappresentazioneArea.draw(this, mode, false);
            }
        }
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObject obj = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(obj);
            // For "Crea da entità" the supplied Z becomes the level. Otherwise the level follows
            // the terrain height at the object's current X/Y in metres, rounded to 2 decimals, so
            // 103.4567 becomes 103.46.
            if (req.bQuery && req.query.Equals("Crea da entità"))
            {
                setVar("Quota", Z);
            }
            else // update Z during draging
            {
                double quota = territorio.quotaDefault;
                quota = Math.Round(territorio.getZ(getX(mode.drawmode), getY(mode.drawmode), uSdM.m, false), 2);
                setVar("Quota", quota);
            }
            return true;
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazioneArea.newGraphObject(this, req);
        }
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // Sets Stile to "Splateamento" before creation, so getLayerName can find a style of
            // that name.
            setVar("Stile", objectName());
        }
        // variabili override
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        // ------------------------------------------------------------
        // le variabili qui sotto sono specifiche di csiSplateamento
        // ------------------------------------------------------------
        #region var properties
        [Description("Quota di splateamento")]
        [Category("B) Posizione")]
        [SdM(uSdM.m, uSdM.ft)]
        public double Quota
        {
            // Stored as the variable Quota. It is used by getZ, the tooltip and copyFrom, and
            // calcola flattens every vertex to it.
            get { return getVarD("Quota"); }
            set { setVar("Quota", value); }
        }
        [DisplayName("Superficie area")]
        [Description("Superficie  dell'area. Può essere impostata a piacere, ma se si usa il pulsante a destra si calcola la superficie immessa graficamente")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]        // contiene la formula di calcolo
        [SdM(uSdM.mq, uSdM.ftsq)]
        public double SupArea
        {
            // Read-only here. recalc stores the value and calc supplies it on demand.
            get { return getVarD("SupArea"); }
        }
        [DisplayName("Volume di sbancamento")]
        [Description("Volume di calcolo di sbancamento")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]        // contiene la formula di calcolo
        [SdM(uSdM.mc, uSdM.mc)]
        public double Volume
        {
            // Read-only here. Only calcola writes it, resetting it to 0 and then storing the
            // computed volume.
            get { return getVarD("Volume"); }
        }
        #endregion
        // ICsiPolyline

        public void setFirstPointVertex(csiDrawMode mode, int index) // sposta la riga fino al punto index+1 come punto zero (a cui viene anche assegnato il valore zero), index from 0
        {
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }
    }
}
