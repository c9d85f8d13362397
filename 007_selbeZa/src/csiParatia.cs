/*
 * Represents one wall object with ground on a valle side and a monte side. It keeps its geometry
 * and soil settings as property-grid properties stored through setVar and getVar, and builds the
 * commands offered for it, sending most of them to the project object. It also prints reports from
 * Word templates and picks a drawing routine by draw mode. init must run before anything that
 * reads territorio or coords, such as getZo, getRif, getBasePoint and draw; the one-argument
 * constructor does not call it. Drawing in mode 2 expects the ViewOption created by
 * getViewOptionObject, whose Vista chooses the section routine. The nested string converters feed
 * drop-down lists from static arrays that init and the ViewOption constructor fill from the
 * component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Only one object of this type is allowed per component, as getCheck enforces, and isSingle
    /// reports true.
    /// </summary>
    public class csiParatia : csiElement
    {
        /// <summary>
        /// The letter prefixes keep the property grid's categories in A, B, C, R, V order, because
        /// the grid sorts category names alphabetically.
        /// </summary>
        const String catGenerale = "A) Generale";
        const String catTerreno = "B) Caratteristiche terreno";
        const String catGeometria = "C) Geometria";
        const String catRisultati = "R) Risultati";
        const String catVerifiche = "V) Verifiche";

        /// <summary>
        /// Its first entry is the fallback the Tipo getter passes to getCheckString, and
        /// getHideProperties tests Tipo against the literal "Rettangolare", so renaming an entry
        /// means changing both places.
        /// </summary>
        public static String[] _ListofTipo = { "Rettangolare", "Pali" };
        /// <summary>
        /// Static and shared by every instance; it stays null until init has run on some instance,
        /// and both terrain entries of the outer converter return this same array.
        /// </summary>
        public static String[] _ListofTerreni = null;

        /// <summary>
        /// Holds the display settings of one section view: draw reads Vista to pick the routine,
        /// and drawSezione reads viewCarichi to decide whether loads are drawn.
        /// </summary>
        public class ViewOption
        {
            private csiComponent component;
            private csiParatia paratia;

            /// <summary>
            /// Keeps the component for refreshing the shared combination list; the paratia
            /// reference is stored alongside it.
            /// </summary>
            public ViewOption(csiComponent component, csiParatia paratia)
            {
                this.component = component;
                this.paratia = paratia;
                // The default view is the first list entry, "Sezione", and all three diagram flags
                // plus the envelope flag start on.
                Vista = _ListofViste[0];
                Inviluppo = true;
                DiagrammaPressioni = true;
                DiagrammaMomenti = true;
                DiagrammaTagli = true;
                // Each new ViewOption passes the current static list to the component's
                // fillStringList and stores the result, so every option object sees the list from
                // the latest construction.
                _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 501, "Nome", false);
            }

            /// <summary>
            /// These names appear in the same order as getViewMode's list and as the viewmode
            /// branches 1 to 5 in draw, which compare Vista against these exact strings.
            /// </summary>
            public static String[] _ListofViste = { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale" };
            public static String[] _ListofCombinazioni = null;

            [Description("Vista della sezione")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(objStringConverter))]
            public String Vista
            {
                get;
                set;
            }
            [Description("Visualizza diagramma pressioni")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public Boolean DiagrammaPressioni
            {
                get;
                set;
            }
            [Description("Visualizza diagramma momenti")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public Boolean DiagrammaMomenti
            {
                get;
                set;
            }
            [Description("Visualizza diagramma tagli")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public Boolean DiagrammaTagli
            {
                get;
                set;
            }
            [Description("Visualizza inviluppo")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public Boolean Inviluppo
            {
                get;
                set;
            }
            [Description("Combinazione")]
            [Category("D) Calcolo")]
            [TypeConverter(typeof(objStringConverter))]
            public String Combinazione
            {
                get;
                set;
            }
            [Description("Visualizza il riempimento del muro")]
            [Category("W) Visualizzazione")]
            public Boolean viewRiempimento
            {
                get;
                set;
            }

            /// <summary>
            /// These are plain fields, not properties, so the property grid does not show them;
            /// draw sets all of them, and viewRiempimento, to true when viewmode is 1.
            /// </summary>
            public Boolean viewFondazione = true;
            public Boolean viewTerreno = true;
            public Boolean viewCarichi = true;
            public Boolean viewMisure = true;

            /// <summary>
            /// Inside ViewOption the name objStringConverter binds to this nested class, not to the
            /// outer class of the same name, so Vista and Combinazione both use this one.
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
                    // Only a property named Combinazione gets a list, taken from the static
                    // _ListofCombinazioni; every other property gets null.
                    if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                    {
                        return new StandardValuesCollection(ViewOption._ListofCombinazioni);
                    }
                    return null;
                }
            };
        }

        private Muro muro;
        private csiProgettoParatia progetto;
        /// <summary>
        /// territorio is assigned only in init and is read by getRif, getZo and getZo(x, y);
        /// progetto is refreshed by each getGlobalCoords call.
        /// </summary>
        private csiTerritorio territorio;

        /// <summary>
        /// Skips init, so territorio and coords stay unset until init is called by some other
        /// means.
        /// </summary>
        public csiParatia(csiComponent component) : base(component)
        {
        }

        public csiParatia(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false the caller must call init before using anything that depends on
        /// territorio or coords.
        /// </summary>
        public csiParatia(csiComponent component, int index, Boolean bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public Boolean bCalculate;

        /// <summary>
        /// territorio is looked up first so that methods relying on it work once init returns.
        /// </summary>
        public override void init()
        {
            territorio = (csiTerritorio)component.getObject(113, 1);

            coords = loadCoords(0);
            // When fewer than two coordinates are stored, a default segment from (0,0) to (1000,0)
            // is built and saved back, so later loadCoords calls find it.
            if (coords == null || coords.Length < 2)
            {
                coords = new point3D[2];
                coords[0] = new point3D(0, 0);
                coords[1] = new point3D(1000, 0);
                saveCoords(0, coords);
            }

            // Refreshes the shared soil-name list that the outer converter offers for TerrenoMonte
            // and TerrenoValle.
            _ListofTerreni = component.fillStringList(_ListofTerreni, 208, "Nome", "Categoria", "Terreni", true);
        }

        public override void setDefault()
        {
            // base.setDefault runs first, so the values set below override any the base assigns.
            base.setDefault();

            // Unlike init, this always replaces the stored coordinates, here with an explicit z of
            // 0.
            coords = new point3D[2];
            coords[0] = new point3D(0, 0, 0);
            coords[1] = new point3D(1000, 0, 0);
            saveCoords(0, coords);
            Dislivello = 3;
            Lunghezza = 10;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override String[] getHideProperties()
        {
            // Starts from the base list, always hides position, style and Lunghezza fields, then
            // hides the shape fields that do not apply to the chosen Tipo.
            List<String> lst = new List<String>(base.getHideProperties());
            lst.AddRange(new String[] { "Piano", "X", "Y", "Z", "X2", "Y2", "rotZ", "Tipologia", "Stile", "Lunghezza" });
            // For example, Tipo "Pali" gives the base names, the ten fixed names and Spessore;
            // "Rettangolare" adds DiamPali and IntPali instead.
            if (Tipo == "Rettangolare")
                lst.AddRange(new String[] { "DiamPali", "IntPali" });
            else
                lst.Add("Spessore");
            return lst.ToArray();
        }

        public override String objectName()
        {
            return "Paratia";
        }

        public override int csiType()
        {
            return 651;
        }

        public override int getIcon(int mode)
        {
            return 197;
        }

        public override String getName()
        {
            return Nome;
        }

        public override point3D getBasePoint()
        {
            // Requires coords to be loaded by init, setDefault or draw, because it indexes the
            // array directly.
            return coords[0];
        }

        public override int csiParent()
        {
            return 113;
        }

        public override csiRifInfo getRif()
        {
            // Both overloads delegate to territorio, so they need init to have run first.
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override Object getDefaultClass(String tipo)
        {
            return "Muri esterni";
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            return "Muro " + Nome;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Any existing object of this type in the component makes the check fail, which limits
            // a model to a single wall.
            if (component.getDataCount(csiType()) > 0)
                return csiCheck.getFalse("Impossibile inserire più di un muro in questa versione");
            return csiCheck.getTrue();
        }
        public override List<string> getViewMode(int drawmode)
        {
            // Only draw mode 2 offers named views; every other mode returns null.
            if (drawmode != 2)
                return null;
            return new List<string> { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale" };
        }

        public override object getViewOptionObject(IEdsView view)
        {
            // A new ViewOption is built on every call for a view of type 1, which also refreshes
            // the shared combination list; other view types get null.
            if (view.getTypeView() == 1)
                return new ViewOption(component, this);
            return null;
        }

        public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            // The result is a copy of pt, so local and global coordinates coincide; the call also
            // re-reads the project object into progetto.
            point3D ptGlobal = new point3D(pt.x, pt.y, pt.z);

            progetto = getProgetto();
            return ptGlobal;
        }

        public override Boolean newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // The return value of base.newGraphObject is not used; what this method returns
            // depends only on switchCommand below.
            base.newGraphObject(req);

            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 16;
            cmd.target = req.view;
            // Takes the object of this type at index 0, gives it a new data row and defaults, and
            // names it with its own ID before handing command 16 to the view.
            cmd.csiObj = component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.csiObj.setVar("Nome", cmd.csiObj.getVarI("ID"));
            cmd.ot_type = csiType();
            cmd.component = component;
            // A non-null result from switchCommand makes this return false; a null result returns
            // true.
            if (component.switchCommand(req.view, cmd) != null)
            {
                return false;
            }
            return true;
        }

        public Double getZo(Double x, Double y)
        {
            // The x and y arguments are ignored, so the ground level is the same at every
            // position.
            return getZo();
        }

        public Double getZo()
        {
            // Reads territorio's height at the origin in centimetres.
            return territorio.getZ(0, 0, uSdM.cm, false);
        }

        public Double getH(Double x, Double y)
        {
            return 0;
        }

        public Double getHTot()
        {
            // For example, HCordolo 0.5 and Dislivello 3 give 3.5.
            return HCordolo + Dislivello;
        }

        public int getNumFerro(csiFerroCA ferro)
        {
            // Finds objects of type 119 that match this object's link and the bar's Posizione, in
            // the order the component returns them.
            csiObject[] us = component.getObjects(119, "Link", getLink(), "Posizione", ferro.Posizione, false);
            if (us != null)
                for (int i = 1; i <= us.Length; i++)
                    if (((csiFerroCA)us[i - 1]).ID == ferro.ID)
                        return i;
            return 0;
        }

        public csiProgettoParatia getProgetto()
        {
            // Fetched from the component on every call rather than cached; the cast requires the
            // found object to be a csiProgettoParatia.
            return (csiProgettoParatia)component.getObject(3323, 1);
        }

        public csiObject[] getStratiMonte()
        {
            // Resolves TerrenoMonte to a csiSondaggio by Nome, then returns the type 134 objects
            // whose Sondaggio field equals that name; the result is null when no sondaggio has the
            // name.
            csiSondaggio s = (csiSondaggio)component.getObject(175, "Nome", TerrenoMonte);
            if (s != null)
                return component.getObjects(134, "Sondaggio", s.Nome);
            return null;
        }

        public csiObject[] getStratiValle()
        {
            // Same lookup as getStratiMonte, driven by TerrenoValle.
            csiSondaggio s = (csiSondaggio)component.getObject(175, "Nome", TerrenoValle);
            if (s != null)
                return component.getObjects(134, "Sondaggio", s.Nome);
            return null;
        }
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> cmds = base.getCommands();
            csiActionCommand cmd = null;

            // The base Disegna entry is dropped, and this object's own commands are added after
            // the remaining base entries.
            cmds.Remove("Disegna");

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 5;
            cmd.ot_type = csiType();
            cmd.objID = this.ID;
            cmd.drawmode = 2;
            cmd.icon = 294;
            cmd.bDataEditView = true;
            cmd.title = "Sezione";
            // Entries are keyed by title, so Add throws if the base dictionary already holds a
            // command with one of these titles.
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // Commands flagged bSend2obj take their number from the entry count at the moment they
            // are added. With 3 entries already present, Carichi would get 4. Inserting a command
            // earlier therefore renumbers every later one.
            cmd.cmd = cmds.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = this.ID;
            cmd.icon = 147;
            cmd.title = "Carichi";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bRO = true;
            cmd.bDataTreeView = false;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            // This entry targets the project object with ID 1 rather than the wall itself.
            cmd.ot_type = 3323;
            cmd.objID = 1;
            cmd.icon = 35;
            cmd.title = "Progetto";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = this.ID;
            cmd.icon = 1077;
            cmd.title = "Armature";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bRO = true;
            cmd.bDataTreeView = false;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = this.ID;
            cmd.icon = 1055;
            cmd.title = "Calcola";
            cmd.bCADView = true;
            cmd.bDataTreeView = false;
            cmds.Add(cmd.title, cmd);

            // Added last, so whether Tiranti is on does not change the numbers given to the
            // commands above.
            if (Tiranti)
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = 3331;
                cmd.icon = 97;
                cmd.title = "Tiranti";
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bDataTreeView = true;
                cmds.Add(cmd.title, cmd);
            }
            return cmds;
        }

        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // The dictionary is rebuilt on every call, and the component maps the action number
            // back to a title using the numbering set up in getCommands.
            String key = component.getCommandKey(getCommands(), action);

            // Action 99 is handled before any key comparison and goes to recalc with param3.
            if (action == 99)
            {
                recalc(param3);
            }
            else if (key.Equals("Carichi"))
            {
                getProgetto().VisualizzaCarichi();
            }
            else if (key.Equals("Armature"))
            {
                getProgetto().VisualizzaArmature();
            }
            else if (key.Equals("Calcola"))
            {
                try
                {
                    // Only Calcola catches exceptions, showing the message through ShowMessage;
                    // exceptions from the other branches propagate. The method returns false on
                    // every path.
                    getProgetto().calculate();
                }
                catch (Exception e)
                {
                    csiActionCommand.ShowMessage(component, this, e.Message);
                }
            }
            return false;
        }

        [DisplayName("Tipo")]
        [Description("Tipo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public String Tipo
        {
            set
            {
                setVar("Tipo", value);
            }
            get
            {
                // getCheckString receives _ListofTipo[0], "Rettangolare", as its default value.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
        }

        [DisplayName("Tiranti")]
        [Description("Presenza di tiranti")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public Boolean Tiranti
        {
            set
            {
                setVar("Tiranti", value);
            }
            get
            {
                return getVarB("Tiranti");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.5;10]")]
        [DisplayName("Dislivello")]
        [Description("Dislivello")]
        [Category(catGeometria)]
        public Double Dislivello
        {
            set
            {
                // Properties with a Range attribute are written through setVarRange, while
                // DiamPali, which has none, uses plain setVar.
                setVarRange("Dislivello", value);
            }
            get
            {
                return getVarD("Dislivello");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0;5]")]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(catGeometria)]
        public Double Lunghezza
        {
            set
            {
                setVarRange("Lunghezza", value);
            }
            get
            {
                return getVarD("Lunghezza");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.1;1]")]
        [DisplayName("Spessore")]
        [Description("Spessore")]
        [Category(catGeometria)]
        public Double Spessore
        {
            set
            {
                setVarRange("Spessore", value);
            }
            get
            {
                return getVarD("Spessore");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Diametro")]
        [Description("Diametro dei pali")]
        [Category(catGeometria)]
        public Double DiamPali
        {
            set
            {
                setVar("DiamPali", value);
            }
            get
            {
                return getVarD("DiamPali");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.1;1]")]
        [DisplayName("Interasse pali")]
        [Description("Interasse pali")]
        [Category(catGeometria)]
        public Double IntPali
        {
            set
            {
                setVarRange("IntPali", value);
            }
            get
            {
                return getVarD("IntPali");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.1;1]")]
        [DisplayName("Altezza cordolo")]
        [Description("Altezza cordolo")]
        [Category(catGeometria)]
        public Double HCordolo
        {
            set
            {
                setVarRange("HCordolo", value);
            }
            get
            {
                return getVarD("HCordolo");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.1;1]")]
        [DisplayName("Larghezza cordolo")]
        [Description("Larghezza cordolo")]
        [Category(catGeometria)]
        public Double BCordolo
        {
            set
            {
                setVarRange("BCordolo", value);
            }
            get
            {
                return getVarD("BCordolo");
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Terreno di monte")]
        [Description("Terreno di monte")]
        [Category(catTerreno)]
        public String TerrenoMonte
        {
            set
            {
                setVar("TerrenoMonte", value);
            }
            get
            {
                return getVarS("TerrenoMonte");
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Terreno di valle")]
        [Description("Terreno di monte")]
        [Category(catTerreno)]
        public String TerrenoValle
        {
            set
            {
                setVar("TerrenoValle", value);
            }
            get
            {
                return getVarS("TerrenoValle");
            }
        }

        [Range("[0;30]")]
        [DisplayName("Inclinazione a monte")]
        [Description("Inclinazione del terreno di monte [°]")]
        [Category(catTerreno)]
        public Double InclMonte
        {
            set
            {
                setVarRange("InclMonte", value);
            }
            get
            {
                return getVarD("InclMonte");
            }
        }

        [Range("[0;30]")]
        [DisplayName("Inclinazione a valle")]
        [Description("Inclinazione del terreno di valle [°]")]
        [Category(catTerreno)]
        public Double InclValle
        {
            set
            {
                setVarRange("InclValle", value);
            }
            get
            {
                return getVarD("InclValle");
            }
        }
        [DisplayName("Falda a monte")]
        [Description("Caratteristiche della falda a monte")]
        [Category(catTerreno)]
        public String FaldaValle
        {
            get
            {
                String s = "Assente";
                csiSondaggio sm = (csiSondaggio)component.getObject(175, "Nome", TerrenoMonte);
                if (sm != null && sm.Falda)
                {
                    // For example, a sondaggio with Falda set and Zw 2.5 yields "Falda a
                    // profondità 2.5 metri"; no match or no falda yields "Assente".
                    s = "Falda a profondità " + sm.Zw + " metri";
                }
                return setVarS("FaldaValle", s);
            }
        }

        [DisplayName("Falda a valle")]
        [Description("Caratteristiche della falda a monte")]
        [Category(catTerreno)]
        public String FaldaMonte
        {
            get
            {
                String s = "Assente";
                csiSondaggio sm = (csiSondaggio)component.getObject(175, "Nome", TerrenoMonte);
                if (sm != null && sm.Falda)
                {
                    s = "Falda a profondità " + sm.Zw + " metri";
                }
                return setVarS("FaldaMonte", s);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.5;10]")]
        [DisplayName("Altezza paratia")]
        [Description("Altezza paratia")]
        [Category(catRisultati)]
        public Double HParatia
        {
            set
            {
                setVarRange("HParatia", value);
            }
            get
            {
                return getVarD("HParatia");
            }
        }

        public override Boolean recalc(String name)
        {
            return false;
        }

        public Boolean checkCalcolo(ViewOption options)
        {
            Boolean bRecalc = true;
            return bRecalc;
        }

        public override String find(Object sender, String varname, String value)
        {
            // The base gets the first chance: any change it makes to the value is returned at
            // once, and only an unchanged value falls through to the pick lists below.
            String sNewValue = base.find(sender, varname, value);
            if (!sNewValue.Equals(value))
                return sNewValue;

            if (varname.Equals("TerrenoMonte") || varname.Equals("TerrenoFond"))
            {
                // Offers a list of type 175 objects and returns the chosen one's Nome.
                csiSondaggio ter = (csiSondaggio)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 175, "", true);
                if (ter != null)
                {
                    return ter.Nome;
                }
                // Cancelling the list returns an empty string rather than the previous value, here
                // and for tipoQ.
                return "";
            }
            else if (varname.Equals("tipoQ"))
            {
                // tipoQ picks from type 117 objects and returns the chosen one's Nome.
                csiCondizioneCarico cq = (csiCondizioneCarico)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 117, "", true);
                if (cq != null)
                {
                    return cq.Nome;
                }
                return "";
            }
            return value;
        }

        public override String printDocument(int index, String title, int mode)
        {
            csiActionCommand cmd = new csiActionCommand(component, this);
            String templatePath = component.getOutputPath();
            // The template path is the output path, then the model extension without its first
            // character, then object.Template.<index>.docx. For example, extension ".abc" with
            // index 1 gives <output>abc\object.Template.1.docx.
            String templateName = templatePath + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";

            // Only indexes 1 and 2 print anything, and every index returns an empty string because
            // the output is produced inside PrintProcess.
            switch (index)
            {
                case 1:
                    cmd.PrintProcess(title, printRelazioneCalcolo, templateName, mode);
                    break;
                case 2:
                    // Refreshes tipology usage in the component before the materials report is
                    // built from it.
                    component.UpdateUtilizzoTipologie();
                    cmd.PrintProcess(title, printRelazioneMateriali, templateName, mode);
                    break;
            }
            return "";
        }

        public String printRelazioneCalcolo(String template, int mode)
        {
            csiPrintDocument pd = new csiPrintDocument(component, objectName(), 1);

            // Mode 0 uses the configured view format, defaulting to pdf; any other mode uses the
            // edit format, defaulting to docx.
            if (mode == 0)
            {
                pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            }
            else
            {
                pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }

            // The final name joins active file name parts 3 and 2 with ".Relazione di calcolo."
            // and the chosen extension.
            String formattedName = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + pd.formatExt;
            String returnName;

            if (pd.open(template, component.getOutputPath() + "muro\\"))
            {
                // setProcess reports progress from 30 to 100 between stages, which run in order:
                // conditional blocks, block expansion, tables, text conversion, then trim.
                pd.setProcess(30);
                pd.testConditionalBlocks();

                pd.setProcess(50);
                pd.expandBlocks();

                pd.setProcess(60);
                pd.expandTables(true);

                pd.setProcess(80);
                pd.convertText();
                pd.trim();

                pd.setProcess(100);
                pd.close();
                try
                {
                    // The output is copied over any file of the same name and then deleted; if
                    // either step throws, the original output path is returned instead.
                    File.Copy(pd.getOutput(), formattedName, true);
                    File.Delete(pd.getOutput());
                    returnName = formattedName;
                }
                catch
                {
                    returnName = pd.getOutput();
                }
            }
            else
            {
                // If the template cannot be opened, progress is forced to 100 with a message, and
                // an empty string tells the caller that nothing was produced.
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
            return returnName;
        }

        public String printRelazioneMateriali(String template, int mode)
        {
            // Runs the same stage sequence as the calculation report, but opens the template
            // without an output folder and returns pd's output path without renaming it.
            csiPrintDocument pd = new csiPrintDocument(component, "ImpiantoScaricoAcqueMeteoriche", 1);

            if (mode == 0)
            {
                pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            }
            else
            {
                pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }

            pd.open(template);

            pd.setProcess(30);
            pd.testConditionalBlocks();

            pd.setProcess(50);
            pd.expandBlocks();

            pd.setProcess(60);
            pd.expandTables(true);

            pd.setProcess(80);
            pd.convertText();
            pd.trim();

            pd.setProcess(100);
            pd.close();

            return pd.getOutput();
        }

        public override void draw(csiDrawMode mode)
        {
            // Coordinates are reloaded for the requested draw mode on every call, and nothing is
            // drawn when none are stored.
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;

            component.getDrawObject(mode.view);

            mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
            // Drawing goes to this object's layer; the previous layer, kept in lastLayer, is
            // restored at the end so later objects draw on their own layer.
            string lastLayer = mode.view.changeLayer(this.getLayerName(mode));

            if (mode.drawmode == 0)
            {
                drawPlanimetria(mode);
            }
            else if (mode.drawmode == 1)
            {
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen)
            {
                // The cast requires viewObjectOptions to be the ViewOption made by
                // getViewOptionObject.
                ViewOption options = (ViewOption)mode.viewObjectOptions;

                // Viewmodes 1 to 5 force Vista to the matching name, and viewmode 1 also turns
                // every display flag on. Any other viewmode keeps the Vista already set in the
                // options, for example one chosen in the grid.
                if (mode.viewmode == 1)
                {
                    options.Vista = "Sezione";
                    options.viewFondazione = true;
                    options.viewTerreno = true;
                    options.viewCarichi = true;
                    options.viewRiempimento = true;
                    options.viewMisure = true;
                }

                else if (mode.viewmode == 2)
                {
                    options.Vista = "Armature";
                }

                else if (mode.viewmode == 3)
                {
                    options.Vista = "Ver.Locale";
                }
                else if (mode.viewmode == 4)
                {
                    options.Vista = "Ver.Strutturale";
                }
                else if (mode.viewmode == 5)
                {
                    options.Vista = "Ver.Globale";
                }
                // Separate if tests rather than else-if, but Vista holds a single name, so at most
                // one routine runs.
                if (options.Vista.Equals("Sezione"))
                {
                    drawSezione(mode, options);
                }
                if (options.Vista.Equals("Armature"))
                {
                    drawArmature(mode, options);
                }
                if (options.Vista.Equals("Ver.Locale"))
                {
                    drawVLocale(mode, options);
                }
                if (options.Vista.Equals("Ver.Strutturale"))
                {
                    drawVStrutturale(mode, options);
                }
                if (options.Vista.Equals("Ver.Globale"))
                {
                    drawVGlobale(mode, options);
                }
            }
            mode.view.changeLayer(lastLayer);
        }

        public void drawPlanimetria(csiDrawMode mode)
        {
            IEdsCADView view = mode.cadView();
            csiColor coloreMuro = csiColor.foreground;
            Double L = this.getLunghezza(mode.drawmode);
        }

        public void drawSezione(csiDrawMode mode, ViewOption options)
        {
            // The frame puts the wall's valle face at x = 0 and the valle ground at y = 0, with
            // the monte ground at y = Dislivello. B and b both equal Dislivello, so each ground
            // line extends one Dislivello from the wall.
            IEdsCADView view = mode.cadView();
            Double txtHeight = 0.1;
            Double B = Dislivello;
            Double b = Dislivello;
            Double H = Dislivello;
            csiColor coloreMuro = csiColor.foreground;

            // For example, with Dislivello 3 and HParatia 6, the wall body starts at y = -3 and
            // spans 6 - HCordolo, so with the cordolo on top it reaches y = 3.
            if (HParatia > 0) H = HParatia;

            view.setLink("");
            view.setTextHeight(txtHeight);
            view.setMisure(1, 2);

            // The labels sit at 1.2 times Dislivello, VALLE on the negative-x side and MONTE on
            // the positive-x side.
            view.addText(-B / 2.0, Dislivello * 1.2, "VALLE", txtHeight);
            view.addText(B / 2.0, Dislivello * 1.2, "MONTE", txtHeight);

            view.addLine(-B, 0, 0, 0);
            view.setPenStyle(PenStyle.invisible);
            // The invisible pen draws the hatch band without an outline, and the solid pen is
            // restored right after for the following lines.
            view.addRectangle(csiColor.white, "//", -B, -0.05, B, 0.05, 0);
            view.setPenStyle(PenStyle.solid);

            view.addLine(0 + Spessore, Dislivello, b + Spessore, Dislivello);
            view.setPenStyle(PenStyle.invisible);
            view.addRectangle(csiColor.white, "//", 0 + Spessore, Dislivello - 0.05, b, 0.05, 0);
            view.setPenStyle(PenStyle.solid);

            view.addRectangle(csiColor.acqua, "SOLIDO", 0, -(H - Dislivello), Spessore, H - HCordolo, 0);
            // The cordolo is right-aligned with the wall's monte face, from Spessore - BCordolo,
            // and its top is at Dislivello.
            view.addRectangle(csiColor.acqua, @"\", Spessore - BCordolo, Dislivello - HCordolo, BCordolo, HCordolo, 0);

            // The vertical dimensions are placed at -2.0, -2.1 and -2.2 times B so that the
            // stacked lines sit side by side to the left.
            view.misureV(-2.0 * B, 0, Dislivello, Dislivello - HCordolo, HCordolo);
            view.misureV(-2.1 * B, 0, Dislivello, Dislivello);
            if (HParatia > 0)
            {
                view.misureV(-2.2 * B, -(HParatia - Dislivello), Dislivello, HParatia);
                view.misureV(-2.1 * B, -(HParatia - Dislivello), Dislivello, HParatia - Dislivello);
            }

            view.misureH(0, 0, -0.2, Spessore);

            view.misureH(Spessore - BCordolo, Dislivello, 0.1, BCordolo);

            // Each layer's s, gamma, fi and c are written as text on the monte side; valle layers
            // follow below, on the left.
            csiObject[] stratimonte = getStratiMonte();
            if (stratimonte != null)
            {
                foreach (csiObject oterr in stratimonte)
                {
                    csiStratoTerreno str = oterr as csiStratoTerreno;
                    view.addText(b / 2.0, Dislivello / 2.0, String.Format("s={0} g={1} fi={2} c={3}", str.s, str.gamma, str.fi, str.c), 0);
                }
            }

            csiObject[] strativalle = getStratiValle();
            if (strativalle != null)
            {
                foreach (csiObject oterr in strativalle)
                {
                    csiStratoTerreno str = oterr as csiStratoTerreno;
                    view.addText(-B, -0.5, String.Format("s={0} g={1} fi={2} c={3}", str.s, str.gamma, str.fi, str.c), 0);
                }
            }

            // Loads are drawn only when viewCarichi is set, which viewmode 1 forces on.
            if (options.viewCarichi)
                drawSezioneCarichi(mode, options);
        }

        public void drawSezioneParatia(csiDrawMode mode, ViewOption options)
        {
        }

        public void drawSezioneCarichi(csiDrawMode mode, ViewOption options)
        {
        }

        public void drawStrato(IEdsCADView cadView, Double x1, Double y1, Double x2, Double y2, int step, Double spess)
        {
            // Draws the line and then step hatch strokes. Each stroke starts on the line at the
            // start of its sub-interval and ends at that sub-interval's end, spess below the start
            // height. For example, (0,0) to (4,2) with step 2 and spess 0.1 gives strokes
            // (0,0)-(2,-0.1) and (2,1)-(4,0.9). x2 equal to x1 or a step of 0 makes the divisions
            // infinite or NaN.
            Double x = (x2 - x1) / step;
            Double m = (y2 - y1) / (x2 - x1);
            cadView.addLine(x1, y1, x2, y2);
            for (int i = 1; i <= step; i++)
            {
                cadView.addLine(x1 + (i - 1) * x, y1 + (i - 1) * x * m, x1 + i * x, y1 + (i - 1) * x * m - spess);
            }
        }

        public void drawVLocale(csiDrawMode mode, ViewOption options)
        {
        }
        public void drawVStrutturale(csiDrawMode mode, ViewOption options)
        {
        }
        public void drawVGlobale(csiDrawMode mode, ViewOption options)
        {
        }
        public void drawArmature(csiDrawMode mode, ViewOption options)
        {
        }

        /// <summary>
        /// Exclusive lists, so the grid accepts only listed values. Tipo uses the fixed
        /// _ListofTipo, both terrain names share _ListofTerreni, and any other property gets null.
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
                {
                    return new StandardValuesCollection(_ListofTipo);
                }
                if (context.PropertyDescriptor.Name.Equals("TerrenoMonte"))
                {
                    return new StandardValuesCollection(_ListofTerreni);
                }
                if (context.PropertyDescriptor.Name.Equals("TerrenoValle"))
                {
                    return new StandardValuesCollection(_ListofTerreni);
                }
                return null;
            }
        };
    }
}
