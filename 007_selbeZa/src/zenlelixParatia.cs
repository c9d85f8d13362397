/*
 * Models a single retaining-wall element inside a zenlelixComponent data model, with geometry,
 * soil references and result values all stored as named variables behind property-grid properties
 * with units, ranges and pick lists. init resolves the territory object, makes sure two base
 * coordinates exist and refills the shared soil-name list. getCommands builds a menu keyed by
 * title, and ExecuteAction turns an action code back into a title and forwards it to the project
 * object found by getProgetto. printDocument runs template-based report processes. draw chooses
 * between plan and CAD rendering, and in CAD mode drawSezione lays out the section from
 * Dislivello, Spessore, HParatia and the curb sizes.
 */
using DocumentFormat.OpenXml.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    public class zenlelixParatia:zenlelixElement
    {
        /// <summary>
        /// Static and shared by every instance. The first entry is the default returned by the Tipo
        /// getter, and the exact string "Rettangolare" is what getHideProperties compares against.
        /// </summary>
        public static string[] _ListofTipo = { "Rettangolare", "Pali" };

        /// <summary>
        /// Category labels for the property grid; the leading letter makes the categories appear in
        /// this order when the grid sorts them by name.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catTerreno = "B) Caratteristiche terreno";
        private const string catGeometria = "C) Geometria";
        private const string catRisultati = "R) Risultati";
        private const string catVerifiche = "V) Verifiche";

        Muro muro = null;

        /// <summary>
        /// Only getGlobalCoords assigns this field, from getProgetto; every other method calls
        /// getProgetto directly.
        /// </summary>
        zenlelixProgettoParatia progetto = null;
        /// <summary>
        /// Assigned only in init. getRif, getRif(x, y) and getZo dereference it, so those need an
        /// instance built through a constructor that ran init.
        /// </summary>
        zenlelixTerritorio territorio = null;

        public bool bCalculate = false;

        /// <summary>
        /// Skips init, so territorio stays null and coords are not loaded until init, setDefault or
        /// draw fill them.
        /// </summary>
        public zenlelixParatia(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixParatia(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets the caller build the object and defer the territory lookup and coordinate
        /// loading.
        /// </summary>
        public zenlelixParatia(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            // Takes the otTerritorio object with index 1. The as cast yields null when that object
            // is not a zenlelixTerritorio.
            territorio = component.getObject((int)zenlelixObject.objectType.otTerritorio, 1) as zenlelixTerritorio;
            coords = loadCoords(0);
            // When stored coordinates are missing or have fewer than two points, a default segment
            // from (0,0) to (1000,0) is written and saved, so the next loadCoords(0) returns it
            // and getBasePoint has a point to return.
            if (coords == null || coords.Length < 2)
            {
                coords = new point3D[2];
                coords[0] = new point3D(0, 0);
                coords[1] = new point3D(1000, 0);
                saveCoords(0, coords);
            }

            // _ListofTerreni is static, so each init refreshes the list for every instance from
            // the current material objects.
            _ListofTerreni = component.fillStringList(_ListofTerreni, (int)zenlelixObject.objectType.otMateriale, "Nome", "Categoria", "Terreni", true);
        }

        /// <summary>
        /// Replaces the coordinates with the default segment, saves it, and then seeds Dislivello
        /// and Lunghezza through their range-checked setters, the same path UI edits take.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            coords = new point3D[2];
            coords[0] = new point3D(0, 0, 0);
            coords[1] = new point3D(1000, 0, 0);
            saveCoords(0, coords);
            Dislivello = 3;
            Lunghezza = 10;
        }

        /// <summary>
        /// Together with getCheck, this limits the model to one element of this type.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// The position, style and Lunghezza fields are always hidden; the rest depends on Tipo.
        /// With "Rettangolare" the pile fields DiamPali and IntPali are hidden, and with any other
        /// value, such as "Pali", Spessore is hidden instead.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] { "Piano", "X", "Y", "Z", "X2", "Y2", "rotZ", "Tipologia", "Stile", "Lunghezza" });

            if (Tipo == "Rettangolare")
                l.AddRange(new string[] { "DiamPali", "IntPali" });
            else
                l.Add("Spessore");

            return l.ToArray();
        }

        public override string objectName()
        {
            return "Paratia";
        }

        public override int zenlelixType()
        {
            return (int)zenlelixObject.objectType.otParatia;
        }
        public override int getIcon(int mode)
        {
            return 197;
        }

        public override string getName()
        {
            return Nome;
        }

        /// <summary>
        /// Needs coords already filled by init, setDefault or draw.
        /// </summary>
        public override point3D getBasePoint()
        {
            return coords[0];
        }

        /// <summary>
        /// The territory as parent matches getRif and getRif(x, y), which delegate to the
        /// territorio field.
        /// </summary>
        public override int zenlelixParent()
        {
            return (int)zenlelixObject.objectType.otTerritorio;
        }

        public override zenlelixRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override zenlelixRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        /// <summary>
        /// The converter limits the choice to _ListofTipo. A change of value alters what
        /// getHideProperties hides, and so which geometry fields the grid shows.
        /// </summary>
        [DisplayName("Tipo"), Description("Tipo"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter)), Refresh(true,false,false)]
        public string Tipo
        {
            get => getCheckString("Tipo", _ListofTipo[0]);
            set => setVar("Tipo", value);
        }

        /// <summary>
        /// When true, getCommands appends the extra "Tiranti" command at the end of the menu.
        /// </summary>
        [DisplayName("Tiranti"), Description("Presenza di tiranti"), Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter)), Refresh(true,false,false)]
        public bool Tiranti
        {
            get => getVarB("Tiranti");
            set => setVar("Tiranti", value); 
        }

        /// <summary>
        /// Feeds getHTot and almost every coordinate in drawSezione, where it is also the
        /// horizontal extent of the drawn ground on each side.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Range("[0.5;10]"), DisplayName("Dislivello"), Description("Dislivello"), Category(catGeometria)]
        public double Dislivello
        {
            get => getVarD("Dislivello");
            set => setVarRange("Dislivello", value);
        }

        /// <summary>
        /// Kept as stored data only; getHideProperties always hides it from the grid.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Range("[0;5]"), DisplayName("Lunghezza"), Description("Lunghezza"), Category(catGeometria)]
        public double Lunghezza
        {
            get => getVarD("Lunghezza");
            set => setVarRange("Lunghezza", value);
        }

        /// <summary>
        /// Used by drawSezione as the drawn wall width. It is hidden whenever Tipo is not
        /// "Rettangolare".
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Range("[0.1;1]"), DisplayName("Spessore"), Description("Spessore"), Category(catGeometria)]
        public double Spessore
        {
            get => getVarD("Spessore");
            set => setVarRange("Spessore", value);
        }

        /// <summary>
        /// Unlike the other geometry values, it has no Range attribute and is written with plain
        /// setVar, not setVarRange.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), DisplayName("Diametro"), Description("Diametro dei pali"), Category(catGeometria)]
        public double DiamPali
        {
            get => getVarD("DiamPali");
            set => setVar("DiamPali", value);
        }

        [SdM(uSdM.m, uSdM.ft), Range("[0.1;1]"), DisplayName("Interasse pali"), Description("Interasse pali"), Category(catGeometria)]
        public double IntPali
        {
            get => getVarD("IntPali");
            set => setVarRange("IntPali", value);
        }

        /// <summary>
        /// Added to Dislivello in getHTot. In drawSezione it is the height of the hatched curb
        /// drawn at the top of the wall.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Range("[0.1;1]"), DisplayName("Altezza cordolo"), Description("Altezza cordolo"), Category(catGeometria)]
        public double HCordolo
        {
            get => getVarD("HCordolo");
            set => setVarRange("HCordolo", value);
        }

        [SdM(uSdM.m, uSdM.ft), Range("[0.1;1]"), DisplayName("Larghezza cordolo"), Description("Larghezza cordolo"), Category(catGeometria)]
        public double BCordolo
        {
            get => getVarD("BCordolo");
            set => setVarRange("BCordolo", value);
        }

        /// <summary>
        /// Static pick list of soil names, filled by init and read by the outer objStringConverter
        /// for the TerrenoMonte and TerrenoValle names.
        /// </summary>
        static public string[] _ListofTerreni = null;

        /// <summary>
        /// Holds the Nome of a survey object. getStratiMonte and the groundwater getters look it
        /// up, and find handles this name by letting the user pick a survey from a list.
        /// </summary>
        [DisplayName("Terreno di monte"), Description("Terreno di monte"), Category(catTerreno)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TerrenoMonte
        {
            get => getVarS("TerrenoMonte");
            set => setVar("TerrenoMonte", value);
        }

        /// <summary>
        /// Holds a survey Nome that getStratiValle resolves into its soil layers.
        /// </summary>
        [DisplayName("Terreno di valle"), Description("Terreno di valle"), Category(catTerreno)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TerrenoValle
        {
            get => getVarS("TerrenoValle");
            set => setVar("TerrenoValle", value);
        }

        [Range("[0;30]"), DisplayName("Inclinazione a monte"), Description("Inclinazione del terreno di monte [°]"), Category(catTerreno)]
        public double InclMonte
        {
            get => getVarD("InclMonte");
            set => setVarRange("InclMonte", value);
        }

        [Range("[0;30]"), DisplayName("Inclinazione a valle"), Description("Inclinazione del terreno di valle [°]"), Category(catTerreno)]
        public double InclValle
        {
            get => getVarD("InclValle");
            set => setVarRange("InclValle", value);
        }

        /// <summary>
        /// Read-only and computed on each read: the text is "Assente" unless the survey named by
        /// TerrenoMonte exists and has Falda set, in which case it reports depth Zw. For example,
        /// Zw 2.5 gives "Falda a profondità 2.5 metri". The text is stored under "FaldaValle"
        /// through setVarS, and its return value is what the getter yields.
        /// </summary>
        [DisplayName("Falda a monte"), Description("Caratteristiche della falda a monte"), Category(catTerreno)]
        public string FaldaValle
        {
            get
            {
                string faldaMonte = "Assente";
                zenlelixSondaggio sonda = component.getObject((int)zenlelixObject.objectType.otSondaggio, "Nome", TerrenoMonte) as zenlelixSondaggio;
                if (!Equals(sonda, null))
                    if (sonda.Falda)
                        faldaMonte = "Falda a profondità " + sonda.Zw + " metri";

                return setVarS("FaldaValle", faldaMonte);
            }
        }

        /// <summary>
        /// Same pattern as the getter above, with the result stored under the "FaldaMonte"
        /// variable.
        /// </summary>
        [DisplayName("Falda a valle"), Description("Caratteristiche della falda a monte"), Category(catTerreno)]
        public string FaldaMonte
        {
            get
            {
                string faldaValle = "Assente";
                zenlelixSondaggio sonda = component.getObject((int)zenlelixObject.objectType.otSondaggio, "Nome", TerrenoMonte) as zenlelixSondaggio;
                if (!Equals(sonda, null))
                    if (sonda.Falda)
                        faldaValle = "Falda a profondità " + sonda.Zw + " metri";

                return setVarS("FaldaMonte", faldaValle);
            }
        }

        /// <summary>
        /// In the results category. drawSezione uses it as the total wall height only when it is
        /// above zero; otherwise the wall is drawn from Dislivello.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Range("[0.5;10]"), DisplayName("Altezza paratia"), Description("Altezza paratia"), Category(catRisultati)]
        public double HParatia
        {
            get => getVarD("HParatia");
            set => setVarRange("HParatia", value);
        }

        /// <summary>
        /// Returning true for both supported and exclusive makes the grid show a drop-down that
        /// accepts only list entries. Property names other than the three handled get null, meaning
        /// no list.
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("TerrenoMonte"))
                    return new TypeConverter.StandardValuesCollection(_ListofTerreni);
                else if (context.PropertyDescriptor.Name.Equals("TerrenoValle"))
                    return new TypeConverter.StandardValuesCollection(_ListofTerreni);
                else
                    return null;
            }
        }

        /// <summary>
        /// The mode argument is ignored. Insertion is refused as soon as any otParatia data row
        /// exists, which keeps the element single.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (component.getDataCount((int)zenlelixObject.objectType.otParatia) > 0)
                return zenlelixCheck.getFalse("Impossibile inserire più di un muro in questa versione");
            else
                return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// The names and their order match the Vista values draw compares against, and draw maps
        /// viewmode 1 to 5 onto them in this order. Draw modes other than CAD get null.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            if (drawmode == (int)zenlelixDrawMode.drawmodeCAD)
            {
                List<string> l = new List<string>();
                l.Add("Sezione");
                l.Add("Armature");
                l.Add("Ver.Locale");
                l.Add("Ver.Strutturale");
                l.Add("Ver.Globale");
                return l;
            }

            return null;
        }

        /// <summary>
        /// Returns the same class name whatever tipo is passed.
        /// </summary>
        public override object getDefaultClass(string tipo)
        {
            return "Muri esterni";
        }

        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            return "Muro " + Nome;
        }

        /// <summary>
        /// Display settings object handed out by getViewOptionObject for 3D views; draw casts
        /// mode.viewObjectOptions back to this type. The constructor starts on the "Sezione" view
        /// with every diagram switched on.
        /// </summary>
        public class ViewOption
        {
            private zenlelixComponent component = null;
            private zenlelixParatia paratia = null;

            public ViewOption(zenlelixComponent component, zenlelixParatia paratia)
            {
                this.component = component;
                this.paratia = paratia;

                Vista = "Sezione";
                Inviluppo = true;
                DiagrammaPressioni = true;
                DiagrammaMomenti = true;
                DiagrammaTagli = true;

                // _ListofCombinazioni is static, so each new ViewOption refreshes the list shared
                // by all of them.
                _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, (int)zenlelixObject.objectType.otCombinazioneCarico, "Nome", false);
            }

            [Description("Vista della sezione"), Category("W) Visualizzazione")]
            [TypeConverter(typeof(objStringConverter))]
            public string Vista { get; set; }

            [Description("Visualizza diagramma pressioni"), Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaPressioni { get; set; }
            [Description("Visualizza diagramma momenti"), Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaMomenti { get; set; }
            [Description("Visualizza diagramma tagli"), Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaTagli { get; set; }
            [Description("Visualizza inviluppo"), Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool Inviluppo { get; set; }
            [Description("Combinazione"), Category("D) Calcolo")]
            [TypeConverter(typeof(objStringConverter))]
            public string Combinazione { get; set; }
            /// <summary>
            /// Left false by the constructor. Only draw with viewmode 1 turns it on.
            /// </summary>
            [Description("Visualizza il riempimento del muro"), Category("W) Visualizzazione")]
            public bool viewRiempimento { get; set; }

            public static string[] _ListofViste = { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale" };
            public static string[] _ListofCombinazioni = null;

            /// <summary>
            /// These are public fields, not properties, so the property grid does not list them.
            /// draw sets them all to true for viewmode 1, and drawSezione reads viewCarichi.
            /// </summary>
            public bool viewFondazione = true;
            public bool viewTerreno = true;
            public bool viewCarichi = true;
            public bool viewMisure = true;

            /// <summary>
            /// Shadows the outer converter inside ViewOption and offers a list only for the
            /// Combinazione property.
            /// </summary>
            class objStringConverter : StringConverter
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
                    if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                        return new TypeConverter.StandardValuesCollection(_ListofCombinazioni);
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// Only 3D views get an options object; every other view type gets null. Each call builds a
        /// fresh ViewOption with default settings.
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            if (view.getTypeView() == EdsViewType.v3D)
                return new ViewOption(component, this);

            return null;
        }

        /// <summary>
        /// Returns a new point with pt's coordinates unchanged. Its only side effect is to refresh
        /// the progetto field.
        /// </summary>
        public override point3D getGlobalCoords(zenlelixDrawMode mode, zenlelixObject zenlelixObj, point3D pt)
        {
            point3D ptPos = new point3D(pt.x, pt.y, pt.z);

            progetto = getProgetto();

            return ptPos;
        }

        /// <summary>
        /// Builds a cmdNew command around the object of this type at index 0. That object gets a
        /// new data row and defaults, and is named after its own ID. The result is false when
        /// switchCommand returns an object and true when it returns null.
        /// </summary>
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            base.newGraphObject(req);

            zenlelixActionCommand cmd = new zenlelixActionCommand();
            cmd.cmd = zenlelixActionCommand.cmdNew;
            cmd.target = req.view;
            cmd.zenlelixObj = component.getObject(zenlelixType(), 0);
            cmd.zenlelixObj.createDataRow();
            cmd.zenlelixObj.setDefault();
            cmd.zenlelixObj.setVar("Nome", cmd.zenlelixObj.getVarI("ID"));
            cmd.ot_type = zenlelixType();
            cmd.component = component;
            if (!Equals(component.switchCommand(req.view, cmd), null))
                return false;

            return true;
        }

        /// <summary>
        /// Ignores x and y; every position gets the same territory height.
        /// </summary>
        public double getZo(double x, double y)
        {
            return getZo();
        }

        /// <summary>
        /// Reads the territory height at the origin in centimetres, so territorio must have been
        /// set by init.
        /// </summary>
        public double getZo()
        {
            return territorio.getZ(0, 0, uSdM.cm, false);
        }

        public double getH(double x, double y)
        {
            return 0;
        }

        /// <summary>
        /// Total height to the top of the curb; for example, HCordolo 0.3 and Dislivello 3 give
        /// 3.3.
        /// </summary>
        public double getHTot()
        {
            return HCordolo + Dislivello;
        }

        /// <summary>
        /// Gives the 1-based position of ferro among the bars linked to this element with the same
        /// Posizione, in the order getObjects returns them. For example, if three bars match and
        /// ferro is the second by ID, the result is 2. It returns 0 when there are no bars or none
        /// has ferro's ID.
        /// </summary>
        public int getNumFerro(zenlelixFerroCA ferro)
        {
            zenlelixObject[] ferri = component.getObjects((int)zenlelixObject.objectType.otFerroCA,
                                                   "Link", getLink(),
                                                   "Posizione", ferro.Posizione, false);

            if (!Equals(ferri, null))
            {
                for (int i=1; i <= ferri.Length; i++)
                {
                    zenlelixFerroCA obj = (zenlelixFerroCA)ferri[i-1];
                    if (obj.ID == ferro.ID)
                        return i;
                }
            }

            return 0;
        }

        public zenlelixProgettoParatia getProgetto()
        {
            // Takes the otProgettoParatia object with index 1. The as cast gives null when it is
            // absent or of another type.
            return component.getObject((int)zenlelixObject.objectType.otProgettoParatia, 1) as zenlelixProgettoParatia;
        }

        /// <summary>
        /// Resolves the survey by the name in TerrenoMonte, then returns the soil layers whose
        /// Sondaggio field equals that survey's Nome. It returns null when no survey has that name.
        /// </summary>
        public zenlelixObject[] getStratiMonte()
        {
            zenlelixSondaggio sondaggio = component.getObject((int)zenlelixObject.objectType.otSondaggio, "Nome", TerrenoMonte) as zenlelixSondaggio;
            if (sondaggio != null)
                return component.getObjects((int)zenlelixObject.objectType.otStratoTerreno, "Sondaggio", sondaggio.Nome);
            return null;
        }

        /// <summary>
        /// Same lookup as getStratiMonte, driven by TerrenoValle.
        /// </summary>
        public zenlelixObject[] getStratiValle()
        {
            zenlelixSondaggio sondaggio = component.getObject((int)zenlelixObject.objectType.otSondaggio, "Nome", TerrenoValle) as zenlelixSondaggio;
            if (sondaggio != null)
                return component.getObjects((int)zenlelixObject.objectType.otStratoTerreno, "Sondaggio", sondaggio.Nome);
            return null;
        }

        /// <summary>
        /// Commands are keyed by title, and Dictionary.Add throws on a duplicate key, so none of
        /// these titles may already be in the base dictionary. Entries with bSend2obj take cmd =
        /// l.Count + 1 at the moment they are built. If the base leaves n entries after "Disegna"
        /// is removed, Carichi gets n+2, Armature n+4 and Calcola n+5. Because these codes depend
        /// on the base count, ExecuteAction resolves actions by title through getCommandKey rather
        /// than by fixed numbers.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> l = base.getCommands();
            zenlelixActionCommand v = null;

            l.Remove("Disegna");
            v = new zenlelixActionCommand(component, this);
            v.cmd = zenlelixActionCommand.cmdNewEdsView;
            v.ot_type = zenlelixType();
            v.objID = this.ID;
            v.drawmode = (int) zenlelixDrawMode.drawmodeCAD;
            v.icon = 294;
            v.bDataEditView = true;
            v.title = "Sezione";
            l.Add(v.title, v);
            
            v = new zenlelixActionCommand(component, this);
            v.bSend2obj = true;
            v.cmd = l.Count + 1;
            v.ot_type = zenlelixType();
            v.objID = this.ID;
            v.icon = 147;
            v.title = "Carichi";
            v.bDataEditView = true;
            v.bCADView = true;
            v.bRO = true;
            v.bDataTreeView = false;
            l.Add(v.title, v);

            v = new zenlelixActionCommand(component, this);
            v.cmd = zenlelixActionCommand.cmdSwitchCommand;
            v.ot_type = (int)zenlelixObject.objectType.otProgettoParatia;
            v.objID = 1;
            v.icon = 35;
            v.title = "Progetto";
            v.bDataEditView = true;
            v.bCADView = true;
            l.Add(v.title, v);

            v = new zenlelixActionCommand(component, this);
            v.bSend2obj = true;
            v.cmd = l.Count + 1;
            v.ot_type = zenlelixType();
            v.objID = this.ID;
            v.icon = 1077;
            v.title = "Armature";
            v.bDataEditView = true;
            v.bCADView = true;
            v.bRO = true;
            v.bDataTreeView = false;
            l.Add(v.title, v);

            v = new zenlelixActionCommand(component, this);
            v.bSend2obj = true;
            v.cmd = l.Count + 1;
            v.ot_type = zenlelixType();
            v.objID = this.ID;
            v.icon = 1055;
            v.title = "Calcola";
            v.bCADView = true;
            v.bDataTreeView = false;
            l.Add(v.title, v);

            // Added last, so its presence does not shift the codes computed for the earlier
            // entries. It targets the otPutrella type with command 1.
            if (Tiranti)
            {
                v = new zenlelixActionCommand(component, this);
                v.cmd = 1;
                v.ot_type = (int)zenlelixObject.objectType.otPutrella;
                v.icon = 97;
                v.title = "Tiranti";
                v.bDataEditView = true;
                v.bCADView = true;
                v.bDataTreeView = true;
                l.Add(v.title, v);
            }

            return l;
        }

        /// <summary>
        /// Rebuilds the command dictionary on each call so the action code maps to the same titles
        /// getCommands produced. cmdOTSpecialProgram goes to recalc; Carichi, Armature and Calcola
        /// are forwarded to the project object. An exception from calculate is shown as a message
        /// instead of propagating, and the method returns false on every path.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);

            if (action == zenlelixActionCommand.cmdOTSpecialProgram)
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
                    getProgetto().calculate();
                }
                catch (Exception e)
                {
                    zenlelixActionCommand.ShowMessage(component, this, e.Message);
                }
            }

            return false;
        }

        public override bool recalc(string name)
        {
            return false;
        }

        public bool checkCalcolo(ViewOption options)
        {
            return true;
        }

        /// <summary>
        /// The base implementation runs first, and any value it changes is returned as is. For the
        /// soil names, the user picks a survey from a list; cancelling returns "", which clears the
        /// field. "tipoQ" selects a load condition the same way, and any other name gets its value
        /// back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            string ret = base.find(sender, varname, value);

            if (!ret.Equals(value))
                return ret;

            if (varname.Equals("TerrenoMonte") || varname.Equals("TerrenoValle") || varname.Equals("TerrenoFond"))
            {
                zenlelixSondaggio sondaggio = zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)zenlelixObject.objectType.otSondaggio, "", true) as zenlelixSondaggio;

                if (!Equals(sondaggio, null))
                    return sondaggio.Nome;
                else
                    return "";
            }
            if (varname.Equals("tipoQ"))
            {
                zenlelixCondizioneCarico tipo = zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)zenlelixObject.objectType.otCondizioneCarico, "", true) as zenlelixCondizioneCarico;

                if (!Equals(tipo, null))
                    return tipo.Nome;
                else
                    return "";
            }

            return value;
        }

        /// <summary>
        /// The template path is the output path, the model extension without its first character,
        /// and "\object.Template.&lt;index&gt;.docx". Index 1 prints the calculation report; index
        /// 2 first updates the usage of tipologie and then prints the materials report. Other
        /// indexes do nothing, and the return value is always "".
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            string path = component.getOutputPath();
            string doc = path + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";

            switch (index)
            {
                case 1: cmd.PrintProcess(title, printRelazioneCalcolo, doc, mode);
                    break;
                case 2: component.UpdateUtilizzoTipologie();
                        cmd.PrintProcess(title, printRelazioneMateriali, doc, mode);
                    break;
            }

            return "";
        }

        /// <summary>
        /// Mode 0 takes the view format from the configuration, defaulting to pdf; any other mode
        /// takes the edit format, defaulting to docx. The final file name joins two parts of the
        /// active file name with ".Relazione di calcolo." and the chosen extension.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            zenlelixPrintDocument doc = new zenlelixPrintDocument(component, this.objectName(), 1);
            if (mode == 0)
                doc.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

            string filename = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + doc.formatExt;

            // The document is generated in the "muro" subfolder of the output path; each
            // processing step is preceded by a progress update that ends at 100.
            if (doc.open(template, component.getOutputPath() + "muro\\"))
            {
                doc.setProcess(30);
                doc.testConditionalBlocks();
                doc.setProcess(50);
                doc.expandBlocks();
                doc.setProcess(60);
                doc.expandTables(true);
                doc.setProcess(80);
                doc.convertText();
                doc.trim();
                doc.setProcess(100);
                doc.close();

                // The generated file is copied over any existing file with the final name, then
                // the temporary one is deleted. If either step throws, the temporary path is
                // returned instead, so callers get a path to an existing file in both cases.
                try
                {
                    System.IO.File.Copy(doc.getOutput(), filename, true);
                    System.IO.File.Delete(doc.getOutput());
                    return filename;
                }
                catch
                {
                    return doc.getOutput();
                }
            }
            else
            {
                // On open failure, the progress label and a progress of 100 tell the print process
                // to stop, and the empty string signals that no file was made.
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
        }

        /// <summary>
        /// Follows the same step order as printRelazioneCalcolo, but ignores the result of open and
        /// returns the generated path directly, without copying it to a final name.
        /// </summary>
        public string printRelazioneMateriali(string template, int mode)
        {
            zenlelixPrintDocument doc = new zenlelixPrintDocument(component, "ImpiantoScaricoAcqueMeteoriche", 1);
            if (mode == 0)
                doc.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

            doc.open(template);

            doc.setProcess(30);
            doc.testConditionalBlocks();
            doc.setProcess(50);
            doc.expandBlocks();
            doc.setProcess(60);
            doc.expandTables(true);
            doc.setProcess(80);
            doc.convertText();
            doc.trim();
            doc.setProcess(100);
            doc.close();

            return doc.getOutput();
        }

        public override void draw(zenlelixDrawMode mode)
        {
            // Coordinates are reloaded for the current draw mode on every call. A null result
            // aborts before any layer change, so no layer needs restoring.
            coords = loadCoords(mode.drawmode);
            if (coords == null) return;

            zenlelixObject drawObj = component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            // The previous layer is kept so it can be restored once drawing ends, leaving later
            // objects on the layer they expect.
            string layerBack = mode.view.changeLayer(getLayerName(mode));

            if (mode.drawmode == (int)zenlelixDrawMode.drawmodePlanimetric)
            {
                drawPlanimetria(mode);
            }
            else if (mode.drawmode == (int) zenlelixDrawMode.drawmodeCAD)
            {
                if (mode.bShowChildreen)
                {
                    // mode.viewObjectOptions must hold a ViewOption here, or the cast throws.
                    // Viewmodes 1 to 5 force the matching Vista, and viewmode 1 also turns every
                    // section layer back on. Any other viewmode keeps the Vista already chosen in
                    // the options.
                    ViewOption v = (ViewOption)mode.viewObjectOptions;
                    if (mode.viewmode == 1)
                    {
                        v.Vista = "Sezione";

                        v.viewFondazione = true;
                        v.viewTerreno = true;
                        v.viewCarichi = true;
                        v.viewRiempimento = true;
                        v.viewMisure = true;
                    }
                    else if (mode.viewmode == 2) v.Vista = "Armature";
                    else if (mode.viewmode == 3) v.Vista = "Ver.Locale";
                    else if (mode.viewmode == 4) v.Vista = "Ver.Strutturale";
                    else if (mode.viewmode == 5) v.Vista = "Ver.Globale";

                    // Vista holds one string, so at most one of these independent tests calls its
                    // drawer.
                    if (v.Vista.Equals("Sezione")) drawSezione(mode, v);
                    if (v.Vista.Equals("Armature")) drawArmature(mode, v);
                    if (v.Vista.Equals("Ver.Locale")) drawVLocale(mode, v);
                    if (v.Vista.Equals("Ver.Strutturale")) drawVStrutturale(mode, v);
                    if (v.Vista.Equals("Ver.Globale")) drawVGlobale(mode, v);
                }
            }

            mode.view.changeLayer(layerBack);
        }

        public void drawPlanimetria(zenlelixDrawMode mode)
        {
            double defscale = 20;
            IEdsCADView view = mode.cadView();
            string solidRender = "SOLIDO";

            zenlelixColor color = zenlelixColor.foreground;
            double delta = getLunghezza(mode.drawmode);
        }

        /// <summary>
        /// Places the wall face at x = 0, the low side from -Dislivello to 0 at y = 0, and the
        /// upper ground at y = Dislivello. Reading the rectangle arguments as corner, width and
        /// height, the wall runs from y = -(dx3 - Dislivello) up to Dislivello - HCordolo, and the
        /// curb sits on top up to Dislivello, flush with the wall's right face. For example,
        /// Dislivello 3, HParatia 5 and HCordolo 0.3 give a wall from -2 to 2.7 and a curb from 2.7
        /// to 3. With HParatia 0 the wall starts at 0.
        /// </summary>
        public void drawSezione(zenlelixDrawMode mode, ViewOption options)
        {
            IEdsCADView view = mode.cadView();
            double TextHeight = 0.1;

            double dx = Dislivello;
            double dx1 = Dislivello;
            double dx2 = Dislivello;
            double dx3 = Dislivello;

            zenlelixColor color = zenlelixColor.foreground;

            if (this.HParatia > 0) dx3 = HParatia;
            view.setLink("");
            view.setTextHeight(TextHeight);
            view.setMisure(1, 2);

            view.addText(-dx / 2, Dislivello * 1.2, "VALLE", TextHeight);
            view.addText(dx / 2, Dislivello * 1.2, "MONTE", TextHeight);

            view.addLine(-dx, 0, 0, 0);

            view.setPenStyle(PenStyle.invisible);
            view.addRectangle(zenlelixColor.white, "//", -dx, -0.05, dx, 0.05, 0);
            view.setPenStyle(PenStyle.solid);


            view.addLine(0 + Spessore, Dislivello, dx2 + Spessore, Dislivello);
            view.setPenStyle(PenStyle.invisible);
            view.addRectangle(zenlelixColor.white, "//", 0 + Spessore, Dislivello - 0.05, dx2, 0.05, 0);
            view.setPenStyle(PenStyle.solid);

            view.addRectangle(zenlelixColor.acqua, "SOLIDO", 0, -(dx3 - Dislivello), Spessore, dx3 - HCordolo, 0);
            view.addRectangle(zenlelixColor.acqua, "\\", Spessore - BCordolo, Dislivello - HCordolo, BCordolo, HCordolo, 0);

            // Dimension chains stand left of the section at multiples of -dx. The first splits the
            // height into wall and curb, the next gives the whole height, and, when HParatia is
            // set, two more give the total wall height and the part below the low ground.
            view.misureV(-2 * dx, 0, Dislivello, new double[] {Dislivello - HCordolo, HCordolo});
            view.misureV(-2.1 * dx, 0, Dislivello, new double[] {Dislivello});

            if (HParatia > 0)
            {
                view.misureV(-2.2 * dx, -(HParatia - Dislivello), Dislivello, new double[] {HParatia});
                view.misureV(-2.1 * dx, -(HParatia - Dislivello), Dislivello, new double[] {HParatia - Dislivello});
            }

            view.misureH(0, 0, -0.2, new double[] {Spessore});
            view.misureH(Spessore - BCordolo, Dislivello, 0.1, new double[] { BCordolo });


            // One label per soil layer with its s, gamma, fi and c values is written at a fixed
            // point on each side of the wall.
            zenlelixObject[] stratiMonte = getStratiMonte();
            if (stratiMonte != null)
            {
                foreach (var obj in stratiMonte)
                {
                    zenlelixStratoTerreno strato = obj as zenlelixStratoTerreno;
                    view.addText(dx2 / 2, Dislivello / 2, string.Format("s={0} g={1} fi={2} c={3}", strato.s, strato.gamma, strato.fi, strato.c), 0);
                }
            }

            zenlelixObject[] stratiValle = getStratiValle();
            if (stratiValle != null)
            {
                foreach (var obj in stratiValle)
                {
                    zenlelixStratoTerreno strato = obj as zenlelixStratoTerreno;
                    view.addText(-dx, -0.5, string.Format("s={0} g={1} fi={2} c={3}", strato.s, strato.gamma, strato.fi, strato.c), 0);
                }
            }

            if (options.viewCarichi)
                drawSezioneCarichi(mode, options);
        }


        public void drawSezioneParatia(zenlelixDrawMode mode, ViewOption options)
        {
            
        }

        public void drawSezioneCarichi(zenlelixDrawMode mode, ViewOption options)
        {
            
        }

        /// <summary>
        /// Draws the boundary line and then step hatch strokes. dx is the stroke width and m the
        /// slope; each stroke starts on the line at x1 + (i-1)*dx and ends one dx to the right,
        /// spess below the start height. For example, (0,0) to (4,2) with step 4 gives dx 1 and m
        /// 0.5, and the first two strokes are (0,0) to (1,-spess) and (1,0.5) to (2,0.5-spess). x2
        /// equal to x1 makes m infinite or NaN, and step must be above zero for dx to be finite.
        /// </summary>
        public void drawStrato(IEdsCADView cadView, double x1, double y1, double x2, double y2, int step, double spess)
        {
            double dx = (x2 - x1) / step;
            double m = (y2 - y1) / (x2 - x1);

            cadView.addLine(x1, y1, x2, y2);

            for (int i = 1; i <= step; i++)
                cadView.addLine(x1 + (i - 1) * dx, y1 + (i - 1) * dx * m,
                                x1 + i * dx, y1 + (i - 1) * dx * m - spess);
        }


        public void drawVLocale(zenlelixDrawMode mode, ViewOption options)
        {
            
        }

        public void drawVStrutturale(zenlelixDrawMode mode, ViewOption options)
        {
            
        }

        public void drawVGlobale(zenlelixDrawMode mode, ViewOption options)
        {
            
        }

        public void drawArmature(zenlelixDrawMode mode, ViewOption options)
        {
            
        }

    }
}
