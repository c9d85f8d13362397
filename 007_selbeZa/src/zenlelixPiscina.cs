/*
 * Three model classes share the same framework base types. zenlelixPiscina and zenlelixRecinzione
 * are drawable elements: newGraphObject hands a freshly defaulted instance to
 * component.switchCommand, coordinates are stored through saveCoords and read back with loadCoords
 * into the shared coords field, and draw switches to a layer named after objectName, builds a
 * zenlelixShape2D in getShape2D, draws it, and restores the previous layer.
 * zenlelixCalcoloReteDeflusso is a single settings object with no drawing. It exposes calculation
 * properties to a property grid, can read some of them from a key=value text file, and offers
 * commands whose "Calcola" action runs the network calculation on the owning component.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace selbeZa
{
    //----------------------------- zenlelixPiscina
    public class zenlelixPiscina : zenlelixElement
    {
        /// <summary>
        /// Set by init from component.getObject(113, 1), the same type that zenlelixParent reports.
        /// getRif(x, y) falls back to component.getTerritorio() when it is null, but getRif() uses
        /// it directly, so init must have run first.
        /// </summary>
        public zenlelixTerritorio territorio = null;
        /// <summary>
        /// Written by draw on every call and read by the following getShape2D, so the two must be
        /// called in that order for the fill choice to match the current view.
        /// </summary>
        private bool bDrawAsSame = false;
            
        // costruttore
        public zenlelixPiscina(zenlelixComponent component) : base(component) { }
        /// <summary>
        /// The index constructors run init, so territorio is already set; pass bInit false to the
        /// three-argument form to defer that.
        /// </summary>
        public zenlelixPiscina(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixPiscina(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        // funzioni
        public override void setDefault()
        {
            base.setDefault();
            // The template object of this type overrides the base defaults. Nome is assigned
            // afterwards so the copied name is replaced by one from getNextName.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }
        public override void init()
        {
            base.init();
            territorio = (zenlelixTerritorio)component.getObject(113, 1);
        }
        public override string objectName() { return "Piscina"; }
        public override int zenlelixType() { return 3179; }
        public override int getIcon(int mode) { return 1187; }
        public override int zenlelixParent() { return 113; }
        public override string[] zenlelixParentRelation() { return new[] { "$ID", "1" }; }
        /// <summary>
        /// Children are placed relative to the territorio's reference point.
        /// </summary>
        public override zenlelixRifInfo getRif() { return territorio.getChildRif(); }
        public override zenlelixRifInfo getRif(double x, double y)
        {
            if (territorio == null) territorio = (zenlelixTerritorio)component.getTerritorio();
            return territorio.getChildRif(x, y);
        }
        // disegno
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            // The request's view must implement IEdsCADView; otherwise v is null and the next line
            // throws.
            IEdsCADView v = req.view as IEdsCADView;
            zenlelixObjectLink src = new zenlelixObjectLink(v.getZenlelixObject());

            zenlelixActionCommand cmd = new zenlelixActionCommand();
            cmd.cmd = 24;
            cmd.filter = "pr";
            cmd.target = req.view;
            // The command carries a new instance built with createDataRow and then setDefault, in
            // that order, so the template copy and the new name land in its data row.
            cmd.zenlelixObj = component.getObject(zenlelixType(), 0);
            cmd.zenlelixObj.createDataRow();
            cmd.zenlelixObj.setDefault();
            cmd.ot_type = zenlelixType();
            cmd.component = component;

            // Returns false when switchCommand returns an object and true when it returns null.
            if (!Object.Equals(component.switchCommand(req.view, cmd), null))
                return false;

            return true;
        }
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            // Always reads the coordinate set stored under index 0, whatever the draw mode, and
            // replaces the coords field. Missing coordinates or a missing tipologia yield null,
            // which drawContainer skips.
            coords = loadCoords(0);
            if (Object.Equals(coords, null)) return null;

            zenlelixTipologia tip = getTipologia();
            if (Object.Equals(tip, null)) return null;

            zenlelixShape2D shp = new zenlelixShape2D((zenlelixObject)this);
            shp.setTooltip(getTooltip(mode));
            shp.setLink(zenlelixType(), ID);
            shp.color = zenlelixColor.black;

            // Copies the points into new point3D objects so that shifting them below leaves coords
            // untouched.
            point3D[] p3D = new point3D[coords.Length];
            // riallinea i punti
            for (int i = 1; i <= p3D.Length; i++)
                p3D[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);

            // Moves every point so the first one sits at the origin. Iterating in reverse makes
            // p3D[0] the last point changed, so every other point subtracts its original values.
            // Example: (5,5),(8,5),(8,9) become (0,0),(3,0),(3,4).
            foreach (point3D p in p3D.Reverse())
            {
                p.x -= p3D[0].x;
                p.y -= p3D[0].y;
            }

            // The outline is filled only in high quality and only when the view is not showing an
            // object of this same type. Otherwise it is drawn hollow.
            if (mode.qualitymode == (int)zenlelixDrawQuality.drawHigh && !bDrawAsSame)
                shp.setPolyline("SOLIDO", zenlelixColor.black, p3D, true, 0, "");
            else
                shp.setPolyline("VUOTO", zenlelixColor.black, p3D, true, 0, "");

            // Puts the first point at rif plus the object's X,Y. With a null rif the shape stays
            // relative to its first point.
            if (!Object.Equals(rif, null)) shp.translate(rif.x + X, rif.y + Y);

            return shp;
        }
        public override void draw(zenlelixDrawMode mode)
        {
            // A disabled object draws nothing and does not even create its layer.
            if (Disabilitato) return;

            bDrawAsSame = component.getDrawObject(mode.view).zenlelixType() == zenlelixType();

            mode.view.addLayer(objectName(), zenlelixColor.foreground, 0, true);
            // changeLayer returns the previous layer name, which is restored at the end so later
            // objects are not drawn on this layer.
            string oldLayerName = mode.view.changeLayer(objectName());

            // Only the viewWEB and viewSSS view modes draw anything; any other mode just switches
            // the layer and restores it.
            if (mode.viewmode == zenlelixDrawMode.zenlelixDrawView.viewWEB || mode.viewmode == zenlelixDrawMode.zenlelixDrawView.viewSSS)
            {
                if (bDrawAsSame) component.drawReferences(mode, getLink());

                if (mode.bShowContainer)
                {
                    // In full redraws the container is always drawn. In only-modified redraws it
                    // is drawn only when UpdateDraw is set, after the graphics already linked to
                    // this type and ID are removed so they are not duplicated.
                    if (!mode.bOnlyModified)
                        drawContainer(mode);
                    else if (mode.bOnlyModified && UpdateDraw)
                    {
                        mode.view.removeLink(zenlelixType(), ID);
                        drawContainer(mode);
                    }
                }
            }

            mode.view.changeLayer(oldLayerName);
        }
        public void drawContainer(zenlelixDrawMode mode)
        {
            zenlelixObject contObj = component.getDrawObject(mode.view);

            // Only the model draw method produces a shape, positioned from the reference of the
            // view's current draw object.
            if (mode.drawmode == (int)zenlelixDrawMode.zenlelixDrawMethod.drawModel)
            {
                zenlelixShape2D shp = getShape2D(mode, getRif(contObj));
                if (!Object.Equals(shp, null)) shp.draw(mode.cadView());
            }
        }
    }

    //----------------------------- zenlelixRecinzione
    public class zenlelixRecinzione : zenlelixElement
    {
        // costruttore
        public zenlelixRecinzione(zenlelixComponent component) : base(component) { }
        /// <summary>
        /// The index constructors run init; the bInit form lets the caller skip it.
        /// </summary>
        public zenlelixRecinzione(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixRecinzione(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        // funzioni
        public override void setDefault()
        {
            base.setDefault();
            // Same order as in zenlelixPiscina: template values first, then a name from
            // getNextName.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }
        public override string objectName() { return "Recinzione"; }
        public override int zenlelixType() { return 3183; }
        public override int getIcon(int mode) { return 1185; }

        // disegno
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand();
            // Unlike zenlelixPiscina, this command gets no filter and takes no object from the
            // view.
            cmd.cmd = 16;
            cmd.target = req.view;
            cmd.zenlelixObj = component.getObject(zenlelixType(), 0);
            cmd.zenlelixObj.createDataRow();
            cmd.zenlelixObj.setDefault();
            // When the defaulted instance has no tipologia, given as "(non assegnato)" or "0", the
            // component's default tipologia name is stored. If there is none, the value is left as
            // it was.
            if (cmd.zenlelixObj.getVarS("Tipologia").Equals("(non assegnato)") ||
                cmd.zenlelixObj.getVarS("Tipologia").Equals("0"))
            {
                //--- cerca tipologia di default
                zenlelixTipologia tip = component.getDefaultTipologia(zenlelixType());
                string tipIden = "";
                if (!Object.Equals(tip, null))
                {
                    tipIden = tip.Nome;
                    cmd.zenlelixObj.setVar("Tipologia", tipIden);
                }

            }
            cmd.ot_type = zenlelixType();
            cmd.component = component;

            if (!Object.Equals(component.switchCommand(req.view, cmd), null))
                return false;

            return true;
        }
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            // Points are stored relative to the reference returned by getRif. Example: X=110, Y=40
            // with rif (100,30) is saved as (10,10).
            zenlelixRifInfo rif = getRif();
            coords = new point3D[X.Length];
            // A null Z array stores z as 0. X, Y and Z must be at least as long as X, because X
            // alone sets the number of points.
            if (!Object.Equals(Z, null))
            {
                for (int i = 1; i <= X.Length; i++)
			        coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                // Saved under mode.drawmode, the same index that draw later passes to loadCoords.
                saveCoords(mode.drawmode, coords);
            }
	        else
	        {
		        for (int i = 1; i <= X.Length; i++)
			        coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0.0);
                saveCoords(mode.drawmode, coords);
	        }            
            return true;
        }
        public override zenlelixShape2D getShape2D(zenlelixDrawMode drawmode, zenlelixRifInfo rif)
        {
            // Uses the coords field without loading it, so draw or setLocation must have filled it
            // first.
            zenlelixTipologia tip = getTipologia();
            if (Object.Equals(tip, null)) return null;

            // The width of the tipologia's 2D shape, in centimetres, is passed as the width of the
            // drawn line or block.
            double larghezza2D = tip.Forma2D.getLarghezza(uSdM_L.cm);
            string blockName = "recinzione.dwg";
            zenlelixShape2D shp = new zenlelixShape2D((zenlelixObject)this);
            shp.setTooltip(getTooltip(drawmode));
            shp.setLink(zenlelixType(), ID);
            shp.color = zenlelixColor.black;

            // Copies and shifts the points to start at the origin exactly as in
            // zenlelixPiscina.getShape2D, leaving coords unchanged.
            point3D[] p3D = new point3D[coords.Length];
            // riallinea i punti
            for (int i = 1; i <= p3D.Length; i++)
                p3D[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);

            foreach (point3D p in p3D.Reverse())
            {
                p.x -= p3D[0].x;
                p.y -= p3D[0].y;
            }

            if (blockName.Equals("(non assegnato)"))
                shp.setPolyline("SOLIDO", zenlelixColor.black, p3D, false, larghezza2D, "");
            else
                shp.setPolyBlock(component.getBlocksPath() + blockName, p3D, larghezza2D, false);

            if (!Object.Equals(rif, null)) shp.translate(rif.x + X, rif.y + Y);

            return shp;
        }
        public override void draw(zenlelixDrawMode mode)
        {
            // Loads the coordinates for the current draw method. If none are stored, it returns
            // before any layer is created or switched.
            coords = loadCoords(mode.drawmode);
            if (Object.Equals(coords, null)) return;

            zenlelixObject contObj = component.getDrawObject(mode.view);

            mode.view.addLayer(objectName(), zenlelixColor.foreground, 0, true);
            string oldLayerName = mode.view.changeLayer(objectName());

            // Only the model draw method produces a shape, positioned from the view's draw object
            // reference.
            if (mode.drawmode == (int)zenlelixDrawMode.zenlelixDrawMethod.drawModel)
            {
                zenlelixShape2D shp = getShape2D(mode, getRif(contObj));
                if (!Object.Equals(shp, null)) shp.draw(mode.cadView());
            }

            mode.view.changeLayer(oldLayerName);
        }
    }

    //----------------------------- zenlelixCalcoloReteDeflusso
    public class zenlelixCalcoloReteDeflusso : zenlelixObject
    {
        /// <summary>
        /// These category names match the Category attributes of the verification and state
        /// properties below.
        /// </summary>
        public const string catVerifiche = "V) Verifiche";
        public const string catStato = "S) Stato";

        // costruttore
        public zenlelixCalcoloReteDeflusso(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCalcoloReteDeflusso(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixCalcoloReteDeflusso(zenlelixComponent component, int index, bool bInit) : base(component, index) { }
        //funzioni
        public override void setDefault()
        {
            base.setDefault();
            // The default precision of 0.001 lies inside the [0.0001;0.1] Range of Precisione.
            Precisione = 0.001;
        }
        public override string objectName() { return "CalcoloReteDeflusso"; }
        public override int zenlelixType() { return 3133; }
        public override bool isSingle() { return true; }

        /// <summary>
        /// Cotecchia is hidden unless Metodo is exactly "Invaso-Iannelli", and FormulaQ unless it
        /// is exactly "Razionale". Any other method hides both.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>();
                
            if (!Metodo.Equals("Invaso-Iannelli")) l.AddRange(new string[] { "Cotecchia" });
            if (!Metodo.Equals("Razionale")) l.AddRange(new string[] { "FormulaQ" });
            
            return l.ToArray();
        }
        public override bool loadExternalData(string filename)
        {
            // Returns false only when the file does not exist. Any existing file returns true,
            // even if no line is recognised.
            if (!File.Exists(filename)) return false;

            // caricamento comandi e parametri da file esterno
            FileInfo fi = new System.IO.FileInfo(filename);
            long l = fi.Length;
            System.IO.StreamReader sr = new System.IO.StreamReader(filename);

            string str = sr.ReadLine();
            int cnt = 0;
            while (!Object.Equals(str, null))
            {
                // Empty lines and lines whose first character is '#' are skipped.
                if (str.Equals("") || str[0] == '#')
                { str = sr.ReadLine();continue; }

                // Splitting on '=' with empty entries removed means only lines with exactly two
                // parts are used. "Metodo=" and "a=b=c" are ignored. Keys and values are not
                // trimmed, so "Metodo = X" does not match.
                string[] s = str.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

                if (s.Length == 2)
                {
                    string key = s[0];
                    string value = s[1];

                    if (key.Equals("Metodo"))
                        setVar("Metodo", value);
                    else if (key.Equals("Formula"))
                        Formula = value;
                    else if (key.StartsWith("Precisione"))
                        Precisione = Convert.ToDouble(value);

                    cnt++;
                }

                str = sr.ReadLine();
            }
            sr.Close();

            return true;
        }
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Commands are keyed by title, and Add throws on a duplicate, so each title must be
            // unique.
            Dictionary<string, zenlelixActionCommand> dct = new Dictionary<string, zenlelixActionCommand>();

            // "Calcola" is sent back to this object (bSend2obj), where ExecuteAction recognises it
            // by title.
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = 1;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Calcola";
            cmd.bDataEditView = true;
            dct.Add(cmd.title, cmd);

            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3122;
            // Opens the first object of type 3122, which must exist because its ID is read here.
            cmd.objID = component.getObject(cmd.ot_type, 1).ID;
            cmd.title = "Legge di pioggia";
            cmd.icon = 1180;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            dct.Add(cmd.title, cmd);

            // stazioni di pioggia
            if (zenlelixTaskManager.isEI() && getApp().getFlag("legge di pioggia"))
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = 5012;
                cmd.title = "Stazioni di pioggia";

                cmd.icon = 86;
                cmd.bCADView = true;
                cmd.bDataEditView = true;
                dct.Add(cmd.title, cmd);
            }

            return dct;
        }
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command set with the same conditions as the menu, so the action number
            // maps back to the same title.
            string sTitle = component.getCommandKey(getCommands(), action);

            if (sTitle.Equals("Calcola"))
            {
                // The calculation assumes the component is a zenlelixDefNet; the returned message
                // list is not used here.
                List<zenlelixObjectMsgLink> lstAll = ((zenlelixDefNet)component).calculate(0);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        //--------------------------------------------- PROPERTIES
        class objStringConverter : System.ComponentModel.StringConverter
        {
            /// <summary>
            /// Supported and exclusive together make the grid offer a closed drop-down list.
            /// </summary>
            public override Boolean GetStandardValuesSupported(
                  System.ComponentModel.ITypeDescriptorContext context)
            { return true; }
            public override Boolean GetStandardValuesExclusive(
                  System.ComponentModel.ITypeDescriptorContext context)
            { return true; }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection
                   GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The list is chosen by property name. Metodo follows the same isEI choice as its
                // getter, and any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(DefNet._ListofFormula);
                else if (context.PropertyDescriptor.Name.Equals("FormulaQ"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(DefNet._ListofFormulaQ);
                else if (context.PropertyDescriptor.Name.Equals("Metodo"))
                {
                    if (zenlelixTaskManager.isEI())
                        return new System.ComponentModel.TypeConverter.StandardValuesCollection(DefNet._ListofMetodo);
                    else
                        return new System.ComponentModel.TypeConverter.StandardValuesCollection(DefNet._ListofMetodoSS);
                }
                else
                    return null;
            }
        }

        [System.ComponentModel.Description("Metodo di calcolo")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string Metodo
        {
            get {
                // The fallback passed to getCheckString is the first entry of the method list for
                // the current mode.
                if (zenlelixTaskManager.isEI())
                    return getCheckString("Metodo", DefNet._ListofMetodo[0]);
                else
                    return getCheckString("Metodo", DefNet._ListofMetodoSS[0]);
            }
            set { setVar("Metodo", value); }
        }

        [System.ComponentModel.DisplayName("Coefficiente di Cotecchia")]
        [System.ComponentModel.Description("Coefficiente di Cotecchia per il metodo di Iannelli")]
        [System.ComponentModel.Category("D) Calcolo")]
        [Range("[0.27;0.33]")]
        [zenlelixFlags(true, true)]
        public double Cotecchia { get { return getVarD("Cotecchia"); } set { setVarRange("Cotecchia", value); } }

        [System.ComponentModel.DisplayName("Formula di resistenza")]
        [System.ComponentModel.Description("Formula di resistenza")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
        [zenlelixFlags(true, true)]
        public string Formula { get {
            // The fallback passed to getCheckString is the first formula in DefNet._ListofFormula.
            return getCheckString("Formula", DefNet._ListofFormula[0]);
        } set { setVar("Formula", value); } }

        [System.ComponentModel.DisplayName("Calcolo tempo di corrivazione")]
        [System.ComponentModel.Description("Formula per il calcolo del tempo di corrivazione")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string FormulaQ
        {
            get
            {
                // The fallback passed to getCheckString is the first entry in
                // DefNet._ListofFormulaQ.
                return getCheckString("FormulaQ", DefNet._ListofFormulaQ[0]);
            }
            set { setVar("FormulaQ", value); }
        }

        [Range("[0.0001;0.1]")]
        [System.ComponentModel.Description("Precisione di calcolo")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Precisione
        {
            get
            {
                double prec = getVarD("Precisione");
                // When the stored value is 0 the getter writes 0.001 back but still returns 0 for
                // this call. The next read returns 0.001.
                if (prec == 0) setVar("Precisione", 0.001);
                return prec;
            }
            set
            {
                setVarRange("Precisione", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Franco minimo")]
        [System.ComponentModel.Description("Franco minimo")]
        [System.ComponentModel.Category("V) Verifiche")]
        public double Fmin { get { return getVarD("Fmin"); } set { setVar("Fmin", value); } }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [System.ComponentModel.DisplayName("Velocità massima")]
        [System.ComponentModel.Description("Verifica velocità massima")]
        [System.ComponentModel.Category("V) Verifiche")]
        public double Vmax { get { return getVarD("Vmax"); } set { setVar("Vmax", value); } }

        [System.ComponentModel.DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica elementi")]
        [System.ComponentModel.Category("S) Stato")]
        [Position(0, 1)]
        public string verifica { get
            {
                string s = getVarS("verifica");
                // A stored "0" or an empty value is shown as "non disponibile". Any other text is
                // shown as stored.
                if (s.Equals("0") || s.Equals("")) return "non disponibile";
                else return s;
            } set { setVar("verifica", value); } }
    }
}
