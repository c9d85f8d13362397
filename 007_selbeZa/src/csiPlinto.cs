/*
 * Models a footing element (Plinto) for a structural design program. Its geometry, cup, pile and
 * soil settings are property-grid properties stored through the base class's named-variable
 * accessors (getVarD, setVar and similar). init must run before the methods that use the territory
 * object. The element then offers its command menu through getCommands, and ExecuteAction maps an
 * action number back to a command title and passes the work to the project object fetched from the
 * component. draw chooses between plan and section routines from the draw mode and a ViewOption
 * instance. printDocument runs a template-based report pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiPlinto : csiElement
    {
        /// <summary>
        /// The letter and number prefixes make an alphabetically sorted property grid show the
        /// groups in the order A, B, C.1, C.2, C.3, R, V.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catTerreno = "B) Caratteristiche terreno";
        private const string catGeometria = "C.1) Geometria";
        private const string catGeometriaBicchiere = "C.2) Geometria bicchiere";
        private const string catGeometriaPali = "C.3) Geometria pali";
        private const string catRisultati = "R) Risultati";
        private const string catVerifiche = "V) Verifiche";

        private Muro muro;
        /// <summary>
        /// Assigned by getGlobalCoords; ExecuteAction declares its own local progetto and does not
        /// read this field.
        /// </summary>
        private csiProgettoPlinto progetto;
        /// <summary>
        /// Set only in init; getRif and getZo dereference it, so they need an instance built with
        /// init, either by the index constructor or with bInit true.
        /// </summary>
        private csiTerritorio territorio;
        public bool bCalculate;

        #region properties
        /// <summary>
        /// Pile layouts offered as strings in the NumPali drop-down. The NumPali getter uses the
        /// first entry, "1", as its fallback. The array is static, so all instances share it.
        /// </summary>
        static public string[] _ListofNumPali = new string[] { "1", "2", "4", "5", "6", "8", "9" };
        /// <summary>
        /// Stays null until the first init fills it. Because it is static, each later init
        /// refreshes the one list shared by every instance.
        /// </summary>
        static public string[] _ListofTerreni = null;

        /// <summary>
        /// Supplies an exclusive drop-down list chosen by the name of the property being edited. In
        /// this class only NumPali uses it, and any other name gets null, which means no list.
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
                // The property name, not the property's type, selects the list.
                if (context.PropertyDescriptor.Name.Equals("NumPali"))
                {
                    return new StandardValuesCollection(_ListofNumPali);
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
        }

        /// <summary>
        /// Toggling Bicchiere changes what getHideProperties returns, so the cup geometry group
        /// appears or disappears.
        /// </summary>
        [DisplayName("Bicchiere")]
        [Description("Plinto con bicchiere")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true)]
        public bool Bicchiere
        {
            get { return getVarB("Bicchiere"); }
            set { setVar("Bicchiere", value); }
        }
        /// <summary>
        /// When false, getHideProperties hides the five pile properties.
        /// </summary>
        [DisplayName("Pali")]
        [Description("Plinto su pali")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true)]
        public bool Pali
        {
            get { return getVarB("Pali"); }
            set { setVar("Pali", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza base del plinto")]
        [Category(catGeometria)]
        public double Lunghezza
        {
            // The X extent of the footing rectangle in drawPlanimetria and of the section outline
            // in drawSezione.
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza")]
        [Description("Larghezza base del plinto")]
        [Category(catGeometria)]
        public double Larghezza
        {
            // The Y extent in plan; both drawings also place their title at Larghezza * 1.5.
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore")]
        [Description("Spessore plinto")]
        [Category(catGeometria)]
        public double Spessore
        {
            // The height of the section outline in drawSezione, below the 0.1 step drawn under the
            // column.
            get { return getVarD("Spessore"); }
            set { setVar("Spessore", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Risega")]
        [Description("Risega plinto")]
        [Category(catGeometria)]
        public double Risega
        {
            get { return getVarD("Risega"); }
            set { setVar("Risega", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza pilastro")]
        [Description("Lunghezza del pilastro")]
        [Category(catGeometria)]
        public double LungPil
        {
            // The drawings centre the column along X, starting at Lunghezza/2 - LungPil/2; with
            // Lunghezza 2 and LungPil 0.4 it runs from 0.8 to 1.2.
            get { return getVarD("LungPil"); }
            set { setVar("LungPil", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza pilastro")]
        [Description("Larghezza del pilastro")]
        [Category(catGeometria)]
        public double LargPil
        {
            // Centred along Y in plan the same way LungPil is along X.
            get { return getVarD("LargPil"); }
            set { setVar("LargPil", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Dx pilastro")]
        [Description("Dx pilastro")]
        [Category(catGeometria)]
        public double DxPil
        {
            get { return getVarD("DxPil"); }
            set { setVar("DxPil", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Dy pilastro")]
        [Description("Dy pilastro")]
        [Category(catGeometria)]
        public double DyPil
        {
            get { return getVarD("DyPil"); }
            set { setVar("DyPil", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Sporgenza magrone")]
        [Description("Sporgenza magrone")]
        [Category(catGeometria)]
        public double Lmagrone
        {
            get { return getVarD("Lmagrone"); }
            set { setVar("Lmagrone", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza magrone")]
        [Description("Altezza magrone")]
        [Category(catGeometria)]
        public double Hmagrone
        {
            get { return getVarD("Hmagrone"); }
            set { setVar("Hmagrone", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza base del bicchiere")]
        [Category(catGeometriaBicchiere)]
        public double LungBic
        {
            get { return getVarD("LungBic"); }
            set { setVar("LungBic", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza")]
        [Description("Larghezza di base del bicchiere")]
        [Category(catGeometriaBicchiere)]
        public double LargBic
        {
            get { return getVarD("LargBic"); }
            set { setVar("LargBic", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore inferiore")]
        [Description("Spessore inferiore del bicchiere")]
        [Category(catGeometriaBicchiere)]
        public double SpessInfBic
        {
            get { return getVarD("SpessInfBic"); }
            set { setVar("SpessInfBic", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore superiore")]
        [Description("Spessore superiore del bicchiere")]
        [Category(catGeometriaBicchiere)]
        public double SpessSupBic
        {
            get { return getVarD("SpessSupBic"); }
            set { setVar("SpessSupBic", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza")]
        [Description("Altezza del bicchiere")]
        [Category(catGeometriaBicchiere)]
        public double AltBic
        {
            get { return getVarD("AltBic"); }
            set { setVar("AltBic", value); }
        }

        [DisplayName("Posizione")]
        [Description("Posizione dei pali")]
        [Category(catGeometriaPali)]
        [TypeConverter(typeof(objStringConverter))]
        public string NumPali
        {
            // Passes the first layout, "1", as the fallback value to getCheckString.
            get { return getCheckString("NumPali", _ListofNumPali[0]); }
            set { setVar("NumPali", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Diametro")]
        [Description("Diametro dei pali")]
        [Category(catGeometriaPali)]
        public double DiamPali
        {
            get { return getVarD("DiamPali"); }
            set { setVar("DiamPali", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.1;1]")]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(catGeometriaPali)]
        public double LungPali
        {
            get { return getVarD("LungPali"); }
            // LungPali, IntPali and RicPali are the only setters that use setVarRange, and each
            // carries a matching Range("[0.1;1]") attribute.
            set { setVarRange("LungPali", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.1;1]")]
        [DisplayName("Interasse")]
        [Description("Interasse pali")]
        [Category(catGeometriaPali)]
        public double IntPali
        {
            get { return getVarD("IntPali"); }
            set { setVarRange("IntPali", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.1;1]")]
        [DisplayName("Ricoprimento")]
        [Description("Ricoprimento pali")]
        [Category(catGeometriaPali)]
        public double RicPali
        {
            get { return getVarD("RicPali"); }
            set { setVarRange("RicPali", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota posa")]
        [Description("Quota di posa")]
        [Category(catTerreno)]
        public double QuotaPosa
        {
            get { return getVarD("QuotaPosa"); }
            set { setVar("QuotaPosa", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Terreno di fondazione")]
        [Description("Terreno di fondazione")]
        [Category(catTerreno)]
        public string Terreno
        {
            // Holds the Nome of a survey object; find fills it from a picker over objects of type
            // 175.
            get { return getVarS("Terreno"); }
            set { setVar("Terreno", value); }
        }

        [Description("Caratteristiche della falda")]
        [Category(catTerreno)]
        public string Falda
        {
            get
            {
                // This text stays the answer when no survey named Terreno exists or when the
                // survey has no water table.
                string sFalda = "Assente";
                // Looks up the type-175 object whose Nome equals the current Terreno, so the text
                // is rebuilt on every read.
                csiSondaggio oSondaggio = (csiSondaggio)component.getObject(175, "Nome", Terreno);
                if (!ReferenceEquals(oSondaggio, null))
                {
                    if (oSondaggio.Falda)
                    {
                        // Zw.ToString() follows the current culture, so a depth of 2.5 may appear
                        // as "2,5" in the text.
                        sFalda = "Falda a profondità " + oSondaggio.Zw.ToString() + " metri";
                    }
                }
                // The getter returns whatever setVarS gives back for the computed text; the
                // property has no setter.
                return setVarS("Falda", sFalda);
            }
        }
        #endregion
        #region costruttori
        /// <summary>
        /// Skips init, so territorio, coords and the shared soil list are left as they are until
        /// something calls init.
        /// </summary>
        public csiPlinto(csiComponent component) : base(component)
        {
        }
        public csiPlinto(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller build the object without the loads that init performs.
        /// </summary>
        public csiPlinto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        /// <summary>
        /// Fetches territory object 1, loads the mode-0 coordinates and refreshes the shared soil
        /// list.
        /// </summary>
        public override void init()
        {
            territorio = (csiTerritorio)component.getObject((int)C.CD_M_TERRITORIO, 1);
            coords = loadCoords(0);
            // With fewer than two stored points, a default segment from (0,0) to (1000,0) is
            // saved, so later code always has coords[0] and coords[1].
            if (coords == null || coords.Length < 2)
            {
                coords = new point3D[2];
                coords[0] = new point3D(0, 0);
                coords[1] = new point3D(1000, 0);
                saveCoords(0, coords);
            }
            // Refills the static list that objStringConverter offers for soil properties.
            _ListofTerreni = component.fillStringList(_ListofTerreni, 208, "Nome", "Categoria", "Terreni", true);
        }
        public override void setDefault()
        {
            // Base defaults run first, then the coordinates are overwritten. Unlike init, this
            // always resets them, here with an explicit z of 0.
            base.setDefault();
            coords = new point3D[2];
            coords[0] = new point3D(0, 0, 0);
            coords[1] = new point3D(1000, 0, 0);
            saveCoords(0, coords);
        }
        public override bool isSingle()
        {
            // Paired with getCheck, which refuses a new instance once one exists.
            return true;
        }
        public override string[] getHideProperties()
        {
            // Copies the base list and adds to it. The positional and style properties are always
            // hidden.
            List<string> lista = new List<string>(base.getHideProperties());
            lista.AddRange(new string[]{ "Piano", "X", "Y", "Z", "X2", "Y2", "rotZ", "Tipologia", "Stile" });
            //Pali
            if (!Pali)
            {
                lista.AddRange(new string[] { "NumPali", "DiamPali", "IntPali", "LungPali", "RicPali" });
            }
            if (!Bicchiere)
            {
                lista.AddRange(new string[] { "LungBic", "LargBic", "SpessInfBic", "SpessSupBic", "AltBic" });
            }
            return lista.ToArray();
        }
        public override string objectName()
        {
            return "Plinto";
        }
        public override int csiType()
        {
            return (int)C.CD_M_PLINTO;
        }
        public override int getIcon(int mode)
        {
            return (int)DC.CD_ICON_PLINTO;
        }
        public override string getName()
        {
            return Nome;
        }
        public override point3D getBasePoint()
        {
            // The base point is always the origin; placement comes from coords instead.
            return new point3D();
        }
        public override int csiParent()
        {
            return (int)C.CD_M_TERRITORIO;
        }
        public override csiRifInfo getRif()
        {
            // Both overloads delegate to the territory, which init must have loaded.
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        public override object getDefaultClass(string tipo)
        {
            // The tipo argument is ignored; the same class name is always returned.
            return "Muri esterni";
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            return "Muro " + Nome;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Fails as soon as any object of this type is in the component, whatever the mode.
            if (component.getDataCount(csiType()) > 0)
            {
                return csiCheck.getFalse("Impossibile inserire più di un muro in questa versione");
            }
            return csiCheck.getTrue();
        }
        public override List<string> getViewMode(int drawmode)
        {
            // Only draw mode 2 has view modes. The five names follow the same order that draw maps
            // onto view modes 1 to 5.
            if (drawmode == 2) //Prospetto
            {
                return new List<string>() { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale" };
            }
            return null;
        }
        public override object getViewOptionObject(IEdsView view)
        {
            // Only view type 1 gets a ViewOption. draw casts mode.viewObjectOptions to ViewOption
            // when it shows children in elevation.
            if (view.getTypeView() == 1) //DataTree view
            {
                return new ViewOption(component, this);
            }
            return null;
        }
        public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            // Returns an unchanged copy of pt; the only side effect is caching the project in the
            // progetto field.
            point3D gpt = new point3D(pt.x, pt.y, pt.z);
            /// cerca progetto padre
            progetto = getProgetto();
            return gpt;
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // After the base handling, a command 16 is built for object index 0 of this type. Its
            // data row is created before setDefault and setVar write to it, and it is named after
            // its own ID.
            base.newGraphObject(req);
            csiActionCommand oCommand = new csiActionCommand();
            oCommand.cmd = 16;
            oCommand.target = req.view;
            oCommand.csiObj = component.getObject(this.csiType(), 0);
            oCommand.csiObj.createDataRow();
            oCommand.csiObj.setDefault();
            oCommand.csiObj.setVar("Nome", oCommand.csiObj.getVarI("ID"));
            oCommand.ot_type = this.csiType();
            /// aggiorna componente
            oCommand.component = this.component;
            /// select edit super object
            if (!ReferenceEquals(component.switchCommand(req.view, oCommand), null))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Ignores x and y; the ground level is taken at the origin only.
        /// </summary>
        public double getZo(double x, double y)
        {
            return getZo();
        }
        public double getZo()
        {
            // The territory's Z at (0,0), requested in centimetres.
            return territorio.getZ(0, 0, uSdM.cm);
        }
        public double getH(double x, double y)
        {
            // Always 0, whatever the coordinates.
            return 0;
        }
        /// <summary>
        /// Gives the 1-based position of ferro among the bar objects that share this element's link
        /// and ferro's Posizione. For example, list IDs 7, 12, 15 and ferro.ID 12 give 2. A null
        /// list or no matching ID gives 0.
        /// </summary>
        public int getNumFerro(csiFerroCA ferro)
        {
            csiObject[] list = component.getObjects((int)C.CD_M_FERRO, "Link", getLink(), "Posizione", ferro.Posizione);
            if (list != null)
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    if (((csiFerroCA)list[i - 1]).ID == ferro.ID)
                    {
                        return i;
                    }
                }
            }
            return 0;
        }
        public csiProgettoPlinto getProgetto()
        {
            // Always project object 1; the result can be null, and the Carichi and Armature
            // branches check for that.
            return (csiProgettoPlinto)component.getObject((int)C.CD_M_PROGETTOPLINTO, 1);
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Adds six commands keyed by title. Dictionary.Add throws if the base dictionary
            // already holds one of these titles.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            csiActionCommand command = new csiActionCommand(component, this);
            //Pianta
            command.cmd = 5;
            command.ot_type = csiType();
            command.objID = ID;
            command.drawmode = (int)DrawMode.PLAN;
            command.icon = (int)DC.CD_ICON_PIANTA;
            command.bDataEditView = true;
            command.title = "Pianta";
            commands.Add(command.title, command);
            //Sezione
            command = new csiActionCommand(component, this);
            command.cmd = 5;
            command.ot_type = csiType();
            command.objID = ID;
            command.drawmode = (int)DrawMode.ELEVATION;
            command.icon = (int)DC.CD_ICON_FACCIATA;
            command.bDataEditView = true;
            command.title = "Sezione";
            commands.Add(command.title, command);
            //Carichi
            command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            // Carichi, Armature and Calcola take Count + 1 when they are added. With an empty base
            // dictionary they get 3, 5 and 6, because Progetto is added in between.
            command.cmd = command.cmd = commands.Count + 1;
            command.ot_type = csiType();
            command.objID = ID;
            command.icon = (int)DC.CD_ICON_LOADS;
            command.title = "Carichi";
            command.bDataEditView = true;
            command.bCADView = true;
            command.bRO = true;
            command.bDataTreeView = false;
            commands.Add(command.title, command);
            //Progetto
            command = new csiActionCommand(component, this);
            // Unlike the other commands, Progetto targets the project object, ID 1, rather than
            // this element.
            command.cmd = (int)E.A_OUT_MAKE_IT;
            command.ot_type = (int)C.CD_M_PROGETTOPLINTO;
            command.objID = 1;
            command.icon = (int)DC.CD_ICON_MODIFY;
            command.title = "Progetto";
            command.bDataEditView = true;
            command.bCADView = true;
            commands.Add(command.title, command);
            //Armature
            command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            command.cmd = command.cmd = commands.Count + 1;
            command.ot_type = csiType();
            command.objID = ID;
            command.icon = (int)DC.CD_ICON_ARMATURE;
            command.title = "Armature";
            command.bDataEditView = true;
            command.bCADView = true;
            command.bRO = true;
            command.bDataTreeView = false;
            commands.Add(command.title, command);
            //Calcolo
            command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            command.cmd = commands.Count + 1;
            command.ot_type = csiType();
            command.objID = ID;
            command.icon = (int)DC.CD_ICON_CALC;
            command.title = "Calcola";
            command.bCADView = true;
            command.bDataTreeView = false;
            commands.Add(command.title, command);
            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command dictionary on each call so the action number can be mapped back
            // to a title.
            string key = component.getCommandKey(getCommands(), action);
            // Action 99 is checked before the title and goes to recalc, which returns false.
            if (action == 99) // Recalc 
            {
                recalc(param3);
            }
            else if (key.Equals("Carichi"))
            {
                csiProgettoPlinto progetto = getProgetto();
                if (progetto != null)
                {
                    progetto.VisualizzaCarichi();
                }
            }
            else if (key.Equals("Armature"))
            {
                csiProgettoPlinto progetto = getProgetto();
                if (progetto != null)
                {
                    progetto.VisualizzaArmature();
                }
            }
            else if (key.Equals("Calcola"))
            {
                // Any exception from fetching the project or from calculate is shown as a message
                // instead of propagating.
                try
                {
                    csiProgettoPlinto progetto = getProgetto();
                    progetto.calculate();
                }
                catch (Exception ex)
                {
                    csiActionCommand.ShowMessage(component, this, ex.Message);
                }
            }
            // Returns false for every action.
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
        #endregion
        #region stampa
        /*
         Template
            1-Relazione di calcolo
            2-Computo metrico	
        */
        public override string find(object sender, string varname, string value)
        {
            // The base lookup runs first; if it changed the value, that result wins.
            string valore = base.find(sender, varname, value);
            if (!valore.Equals(value))
            {
                return valore;
            }
            if (varname.Equals("Terreno"))
            {
                // Opens a list picker over objects of type 175 and returns the chosen Nome, or an
                // empty string when nothing is chosen.
                csiSondaggio sondaggio = (csiSondaggio)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 175, "", true);
                if (!ReferenceEquals(sondaggio, null))
                {
                    return sondaggio.Nome;
                }
                return "";
            }
            if (varname.Equals("tipoQ"))
            {
                // The same pattern for tipoQ, over load-condition objects.
                csiCondizioneCarico caricoCondizione = (csiCondizioneCarico)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)C.CD_M_CONDIZIONECARICO, "", true);
                if (!ReferenceEquals(caricoCondizione, null))
                {
                    return caricoCondizione.Nome;
                }
                return "";
            }
            // Any other variable name gets its value back unchanged.
            return value;
        }
        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand oAction = new csiActionCommand(component, this);
            string outPath = component.getOutputPath();
            // The template lives under the output path, in a folder named after the model
            // extension without its first character, as object.Template.<index>.docx.
            string sFilename = outPath + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";
            // Only indexes 1 and 2 print anything; every case returns an empty string.
            switch (index)
            {
                /// 1-Relazione di calcolo
                case 1:
                    oAction.PrintProcess(title, printRelazioneCalcolo, sFilename, mode);
                    break;
                /// 2-Elenco materiali
                case 2:
                    // Tipology usage is refreshed before the materials report is printed.
                    component.UpdateUtilizzoTipologie();
                    oAction.PrintProcess(title, printRelazioneMateriali, sFilename, mode);
                    break;
            }
            return "";
        }
        /// <summary>
        /// Crea il documento utilizzando il template
        /// </summary>
        /// <param name="template">Percorso completo del template</param>
        /// <returns>Percorso completo del file generato</returns>
        public string printRelazioneCalcolo(string template, int mode)
        {
            // imposto percorso di output
            csiPrintDocument printDocument = new csiPrintDocument(this.component, objectName(), 1);
            // set formato di output per visualizzazione o edit
            if (mode == 0)
            {
                // Mode 0 is for viewing and defaults to pdf; any other mode is for editing and
                // defaults to docx.
                printDocument.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            }
            else
            {
                printDocument.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            // imposto nome file
            string report = this.component.getActiveFileName(3) + this.component.getActiveFileName(2) + ".Relazione di calcolo." + printDocument.formatExt;
            // apro il template
            if (printDocument.open(template, this.component.getOutputPath() + "muro\\"))
            {
                //testo esistenza blocchi condizionali
                printDocument.setProcess(30);
                // Conditional blocks are tested before blocks and tables are expanded. The
                // setProcess values 30, 50, 60, 80 and 100 report progress in that order.
                printDocument.testConditionalBlocks();
                // replace words
                printDocument.setProcess(50);
                printDocument.expandBlocks();
                printDocument.setProcess(60);
                printDocument.expandTables(true);
                // chiudo il documento
                printDocument.setProcess(80);
                // Text conversion and trimming run after all expansion and before close.
                printDocument.convertText();
                printDocument.trim();
                printDocument.setProcess(100);
                printDocument.close();

                try
                {
                    // The generated file is copied over any existing report of the same name, then
                    // the intermediate file is deleted. If either step fails, the intermediate
                    // path is returned.
                    System.IO.File.Copy(printDocument.getOutput(), report, true);
                    System.IO.File.Delete(printDocument.getOutput());
                    return report;
                }
                catch
                {
                    return printDocument.getOutput();
                }
            }
            else
            {
                // When the template cannot be opened, the progress label and value are set to a
                // finished state and an empty path is returned.
                this.component.printProcessLabel = "Impossibile creare il documento";
                this.component.printProcess = 100;
                return "";
            }
        }
        /// <summary>
        /// Crea il documento utilizzando il template
        /// </summary>
        /// <param name="template">Percorso completo del template</param>
        /// <returns>Percorso completo del file generato</returns>
        public string printRelazioneMateriali(string template, int mode)
        {
            // imposto percorso di output
            csiPrintDocument printDocument = new csiPrintDocument(this.component, "ImpiantoScaricoAcqueMeteoriche", 1);
            if (mode == 0)
            {
                printDocument.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            }
            else
            {
                printDocument.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            // apro il template
            printDocument.open(template);
            //testo esistenza blocchi condizionali
            printDocument.setProcess(30);
            printDocument.testConditionalBlocks();
            // replace words
            printDocument.setProcess(50);
            printDocument.expandBlocks();
            printDocument.setProcess(60);
            printDocument.expandTables(true);
            // chiudo il documento
            printDocument.setProcess(80);
            printDocument.convertText();
            printDocument.trim();
            printDocument.setProcess(100);
            printDocument.close();
            return printDocument.getOutput();
        }
        #endregion
        #region grafica
        public override void draw(csiDrawMode mode)
        {
            // Coordinates are reloaded for the current draw mode; with none stored, nothing is
            // drawn and no layer is touched.
            coords = loadCoords(mode.drawmode);
            if (coords == null)
            {
                return;
            }
            component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            // changeLayer returns the previous layer name, which is restored at the end so later
            // drawing goes to the original layer.
            string layerName = mode.view.changeLayer(getLayerName(mode));
            if (mode.drawmode == (int)DrawMode.PLAN) //Planimetria
            {
                drawPlanimetria(mode);
            }
            else if (mode.drawmode == (int)DrawMode.DECK)
            {

            }
            else if (mode.drawmode == (int)DrawMode.ELEVATION)
            {
                if (mode.bShowChildreen)
                {
                    ViewOption viewObj = (ViewOption)(mode.viewObjectOptions);
                    // View modes 1 to 5 overwrite Vista. Only mode 1 also turns on the display
                    // flags, including viewCarichi, which drawSezione reads. Any other view mode
                    // keeps the Vista already stored in the options.
                    if (mode.viewmode == 1)
                    {
                        viewObj.Vista = "Sezione";
                        viewObj.viewFondazione = true;
                        viewObj.viewTerreno = true;
                        viewObj.viewCarichi = true;
                        viewObj.viewRiempimento = true;
                        viewObj.viewMisure = true;
                    }
                    else if (mode.viewmode == 2)
                    {
                        viewObj.Vista = "Armature";
                    }
                    else if (mode.viewmode == 3)
                    {
                        viewObj.Vista = "Ver.Locale";
                    }
                    else if (mode.viewmode == 4)
                    {
                        viewObj.Vista = "Ver.Strutturale";
                    }
                    else if (mode.viewmode == 5)
                    {
                        viewObj.Vista = "Ver.Globale";
                    }
                    // Vista holds one name at a time, so at most one of these routines runs.
                    if (viewObj.Vista.Equals("Sezione"))
                    {
                        drawSezione(mode, viewObj);
                    }
                    if (viewObj.Vista.Equals("Armature"))
                    {
                        drawArmature(mode, viewObj);
                    }
                    if (viewObj.Vista.Equals("Ver.Locale"))
                    {
                        drawVLocale(mode, viewObj);
                    }
                    if (viewObj.Vista.Equals("Ver.Strutturale"))
                    {
                        drawVStrutturale(mode, viewObj);
                    }
                    if (viewObj.Vista.Equals("Ver.Globale"))
                    {
                        drawVGlobale(mode, viewObj);
                    }
                }
            }
            mode.view.changeLayer(layerName);
        }
        public void drawPlanimetria(csiDrawMode mode)
        {
            double TextHeight = 0.1;
            IEdsCADView view = mode.cadView();
            csiColor colore = csiColor.foreground;

            view.setTooltip(getTooltip(mode));
            // The drawing origin moves to the first stored point; it is reset to (0,0) at the end
            // so later drawing is not shifted.
            view.setGlobal(coords[0].x, coords[0].y, 1, 0);
            ((IEdsDrawView)view).setLink(getLink());

            view.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
            // The title sits above the footing at 1.5 times its width.
            view.addText(Lunghezza / 2.0, Larghezza * 1.5, "PIANTA", TextHeight);

            //Plinto
            view.addRectangle(csiColor.grey, "SOLIDO", 0, 0, Lunghezza, Larghezza, 0);
            //Pilastro
            view.addRectangle(csiColor.black, "//", Lunghezza / 2 - LungPil / 2, Larghezza / 2 - LargPil / 2, LungPil, LargPil, 0);

            view.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
            view.setMisure(1, 2);

            //Misure X
            view.misureH(0, -1.2, Lunghezza, new double[] { Lunghezza });
            // The second chain splits Lunghezza into margin, column and margin; with Lunghezza 2
            // and LungPil 0.4 that is 0.8, 0.4 and 0.8, totalling 2.
            view.misureH(0, -1.5, Lunghezza, new double[] { Lunghezza / 2 - LungPil / 2, LungPil, Lunghezza / 2 - LungPil / 2 });
            //Misure Y
            view.misureV(-1.0, 0, Larghezza, new double[] { Larghezza });
            // The same split along Y, drawn further out at -1.3 than the overall dimension at
            // -1.0.
            view.misureV(-1.3, 0, Larghezza, new double[] { Larghezza / 2 - LargPil / 2, LargPil, Larghezza / 2 - LargPil / 2 });

            view.setGlobal(0, 0, 1, 0);
        }

        /// <summary>
        /// Crea la sezione del plinto
        /// </summary>
        /// <param name="mode">Attributì della vista</param>
        public void drawSezione(csiDrawMode mode, ViewOption options)
        {
            double TextHeight = 0.1;
            IEdsCADView view = mode.cadView();
            csiColor colore = csiColor.foreground;

            view.setTooltip(getTooltip(mode));
            view.setGlobal(coords[0].x, coords[0].y, 1, 0);
            ((IEdsDrawView)view).setLink(getLink());

            view.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
            view.addText(Lunghezza / 2.0, Larghezza * 1.5, "SEZIONE X-X", TextHeight);

            // Draws a closed outline: the footing rectangle plus a 0.1-high step under the column.
            // With Lunghezza 2, LungPil 0.4 and Spessore 0.5 the points run (0,0), (2,0), (2,0.5),
            // (1.2,0.5), (1.2,0.6), (0.8,0.6), (0.8,0.5), (0,0.5).
            view.polylineStart(csiColor.red, "//", 8);
            view.polylineAdd(0, 0);
            view.polylineAdd(Lunghezza, 0);
            view.polylineAdd(Lunghezza, Spessore);
            view.polylineAdd(Lunghezza - (Lunghezza / 2 - LungPil / 2), Spessore);
            view.polylineAdd(Lunghezza - (Lunghezza / 2 - LungPil / 2), Spessore + 0.1);
            view.polylineAdd(Lunghezza / 2 - LungPil / 2, Spessore + 0.1);
            view.polylineAdd(Lunghezza / 2 - LungPil / 2, Spessore);
            view.polylineAdd(0, Spessore);
            view.polylineEnd(true);

            // Loads are drawn only when the viewCarichi flag is set.
            if (options.viewCarichi)
            {
                drawSezioneCarichi(mode, options);
            }

            view.setGlobal(0, 0, 1, 0);
        }

        /// <summary>
        /// Disegna paratia in sezione
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="options"></param>
        public void drawSezioneParatia(csiDrawMode mode, ViewOption options)
        {

        }

        /// <summary>
        /// Disegna carichi in sezione
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="options"></param>
        public void drawSezioneCarichi(csiDrawMode mode, ViewOption options)
        {
        }

        /// <summary>
        /// Disegna uno strato tratteggiato
        /// </summary>
        public void drawStrato(IEdsCADView cadView, double x1, double y1, double x2, double y2, int step, double spess)
        {
            double x3, y3;
            // dx is the width of one hatch slot, and d is the slope of the base line, used to
            // place each tick's start on it. With x2 equal to x1 both are double divisions by
            // zero.
            double dx = (x2 - x1) / step;
            double d = (y2 - y1) / (x2 - x1);
            cadView.addLine(x1, y1, x2, y2);
            // Each tick starts on the line and ends one slot to the right and spess lower. From
            // (0,0) to (4,0) with step 4 and spess 0.2, the ticks run (0,0)-(1,-0.2) through
            // (3,0)-(4,-0.2). A step of 0 draws only the base line.
            for (int i = 1; i <= step; i++)
            {
                x3 = x1 + (i-1) * dx;
                y3 = y1 + ((i - 1) * dx) * d;
                cadView.addLine(x3, y3, x3+dx, y3 - spess);
            }
        }

        /// <summary>
        /// Sollecitazioni nella sezione
        /// </summary>
        /// <param name="mode">Attributì della vista</param>
        public void drawVLocale(csiDrawMode mode, ViewOption options)
        {

        }

        /// <summary>
        /// Sollecitazioni nella struttura
        /// </summary>
        /// <param name="mode">Attributì della vista</param>
        public void drawVStrutturale(csiDrawMode mode, ViewOption options)
        {

        }

        /// <summary>
        /// Sollecitazioni nella struttura
        /// </summary>
        /// <param name="mode">Attributì della vista</param>
        public void drawVGlobale(csiDrawMode mode, ViewOption options)
        {

        }

        public void drawArmature(csiDrawMode mode, ViewOption options)
        {

        }
        /// <summary>
        /// Holds the display choices for this element's views. getViewOptionObject creates it, and
        /// draw reads and updates it.
        /// </summary>
        public class ViewOption
        {
            /// <summary>
            /// The five view names in the same order as getViewMode's list.
            /// </summary>
            static public string[] _ListofViste = new string[] { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale" };
            /// <summary>
            /// Static and shared; each constructor call refreshes it.
            /// </summary>
            static public string[] _ListofCombinazioni = null;
            /// <summary>
            /// A drop-down that lists the load combinations only for the Combinazione property.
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
                    if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                    {
                        return new StandardValuesCollection(_ListofCombinazioni);
                    }
                    return null;
                }
            }

            csiComponent component;
            csiPlinto plinto;
            [Description("Vista della sezione")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(objStringConverter))]
            public string Vista { get; set; }

            [Description("Visualizza diagramma pressioni")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaPressioni { get; set; }
            [Description("Visualizza diagramma momenti")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaMomenti { get; set; }
            [Description("Visualizza diagramma tagli")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaTagli { get; set; }
            [Description("Visualizza inviluppo")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool Inviluppo { get; set; }
            [Description("Combinazione")]
            [Category("D) Calcolo")]
            [TypeConverter(typeof(objStringConverter))]
            public string Combinazione { get; set; }
            [Description("Visualizza il riempimento del muro")]
            [Category("W) Visualizzazione")]
            public bool viewRiempimento { get; set; }

            /// <summary>
            /// These four are public fields rather than properties, so a property grid does not
            /// list them. Only draw's view mode 1 sets them.
            /// </summary>
            public bool viewFondazione = true;
            public bool viewTerreno = true;
            public bool viewCarichi = true;
            public bool viewMisure = true;
            /// <summary>
            /// Starts on the section view with all diagrams and the envelope on. viewRiempimento
            /// stays false until view mode 1 sets it.
            /// </summary>
            public ViewOption(csiComponent component, csiPlinto plinto)
            {
                this.component = component;
                this.plinto = plinto;
                this.Vista = "Sezione";
                this.Inviluppo = true;
                this.DiagrammaPressioni = true;
                this.DiagrammaMomenti = true;
                this.DiagrammaTagli = true;
                // Refreshes the shared combinations list each time an options object is built.
                _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, (int)C.CD_C_COMBINAZIONE, "Nome", false);
            }
        }
        #endregion
    }
}
