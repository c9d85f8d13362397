/*
 * Defines the data objects for a pressurised water network model (node water quality, curves,
 * controls and reactions) and two single-instance project settings objects for anchor blocks and
 * static pipe verification. Each class tells its csiObject base its type code, name and icon, and
 * stores every property by string key through getVar/setVar, with attributes that drive how a
 * property grid shows it. The static add methods build an object in a fixed order: create the data
 * row, apply defaults, assign values, then register it with the component. The quality and
 * reaction add methods first look for an existing object with the same type code and Element.
 * Nested StringConverter classes limit some string properties to lists held in EPANET.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Classe di gestione della qualita dell'acqua in un nodo
    /// </summary>
    public class csiRPQualita : csiObject
	{
		#region Constructors
		/// <summary>
		/// Uses index 0 in the base object.
		/// </summary>
		public csiRPQualita(csiComponent component):base(component,0)
		{
		}
		public csiRPQualita(csiComponent component, int index):base(component,index)
		{
		}
        #endregion

        #region Methods
        public override void setDefault()
		{
			base.setDefault();
		}
		public override void init()
		{
			base.init();
		}
		public override string objectName()
		{
			return "RPQualita";
		}
		public override string objectListName()
		{
			return "Qualita"; 
		}
		public override int csiType()
		{
			return 1110;
		}
		public override int getIcon(int mode)
		{
			return 270;
		}
		/// <summary>
		/// Returns value unchanged whatever varname is, because both branches return the same
		/// thing.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Element"))
			{
				return value;
			}
			else
				return value;
		}
		/// <summary>
		/// Keeps one quality object per Element by looking up type code 1110 before creating
		/// anything. A new object gets every argument. An existing one is updated in place and
		/// returned.
		/// </summary>
		public static csiRPQualita add(csiComponent component, string Element, double InitialQuality, double SourceQuality, string TimePattern, string SourceType)
		{
			csiRPQualita dev = (csiRPQualita)component.getObject(1110,"Element",Element);
			if (dev == null)
			{
				dev = new csiRPQualita(component);
				// The row is created before setDefault and the setters, which store their values
				// through setVar. The object is only passed to addNewObject once it is fully
				// filled.
				dev.createDataRow();
				dev.setDefault();
				dev.Element = Element;
                dev.InitialQuality = InitialQuality;
                dev.SourceQuality = SourceQuality;
				dev.TimePattern = TimePattern;
				dev.SourceType = SourceType;
				component.addNewObject(dev);
			}
			else
			{
                // A zero InitialQuality counts as "not given": add(c, "N1", 0.0, 2.5, "P1",
                // "CONCEN") on an existing N1 keeps its stored initial quality but still
                // overwrites SourceQuality, TimePattern and SourceType.
                if (InitialQuality != 0.0) dev.InitialQuality = InitialQuality;
                dev.SourceQuality = SourceQuality;
                dev.TimePattern = TimePattern;
				dev.SourceType = SourceType;
			}
            
			return dev;
		}
        #endregion

        #region Properties
        /// <summary>
        /// Opens the edsFindObjectEditor from the property grid so an object can be picked for this
        /// field.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Elemento"), Description("Elemento"), Category("A) Generale")]
		public string Element { get { return getVarS("Element"); } set { setVar("Element", value); } }

		[DisplayName("Qualità iniziale"), Description("Qualità iniziale"), Category("A) Generale")]
        public double InitialQuality { get { return getVarD("InitialQuality"); } set { setVar("InitialQuality", value); } }

        [DisplayName("Qualità sorgente"), Description("Qualità sorgente"), Category("A) Generale")]
        public double SourceQuality { get { return getVarD("SourceQuality"); } set { setVar("SourceQuality", value); } }

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Tempo Pattern"), Description("Tempo Pattern"), Category("A) Generale")]
		public string TimePattern { get { return getVarS("TimePattern"); } set { setVar("TimePattern", value); } }

		/// <summary>
		/// The getter passes the first entry of EPANET._ListofSourceTypeQuality to getCheckString
		/// as its default. The converter below supplies the choices for the grid.
		/// </summary>
		[TypeConverter(typeof(objStringConverter))]
		[DisplayName("Tipo sorgente"), Description("Tipo sorgente"), Category("A) Generale")]
		public string SourceType { get { return getCheckString("SourceType", EPANET._ListofSourceTypeQuality[0]); } set { setVar("SourceType", value); } }

		#endregion

		#region Class _ConverterImpianto
		/// <summary>
		/// Because GetStandardValuesSupported and GetStandardValuesExclusive both return true, the
		/// property grid shows a drop-down list and accepts only the values in it.
		/// </summary>
		public class objStringConverter : StringConverter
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
				// Offers the list only when the property being edited is named SourceType. For any
				// other property it returns null, so no list is given.
				if(context.PropertyDescriptor.Name.Equals("SourceType"))return new StandardValuesCollection(EPANET._ListofSourceTypeQuality);
				return null;
			}   
		}
		#endregion
	}

    /// <summary>
    /// Classe di gestione delle curve
    /// </summary>
    public class csiRPCurva : csiObject
    {
        #region Constructors

        public csiRPCurva(csiComponent component) : base(component, 0)
        {
        }
        public csiRPCurva(csiComponent component, int index) : base(component, index)
        {
        }
        /// <summary>
        /// Runs init right after the base constructor when bInit is true. The other constructors
        /// leave it to the caller.
        /// </summary>
        public csiRPCurva(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        #region Methods

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "RPCurva";
        }
        public override string objectListName()
        {
            return "Curve";
        }
        public override int csiType()
        {
            return 1112;
        }
        public override int getIcon(int mode)
        {
            return 1250;
        }
        /// <summary>
        /// Creates a new curve every time, with no lookup by name, so calling it twice with the
        /// same Nome gives two objects. An empty Nome leaves Nome at whatever setDefault gave. Nome
        /// must not be null, since Equals is called on it.
        /// </summary>
        public static csiRPCurva add(csiComponent component, string Nome, string Parameters)
        {
            csiRPCurva dev = new csiRPCurva(component,0);
            dev.createDataRow();
            dev.setDefault();
            if (!Nome.Equals("")) dev.Nome = Nome;
            dev.Parameters = Parameters;
            component.addNewObject(dev);
            return dev;
        }
        /// <summary>
        /// Joins consecutive points that share an ID into one "x;y;x;y" string per curve. For
        /// example, (A,1,2), (A,3,4), (B,5,6) gives add(A, "1;2;3;4") and then add(B, "5;6").
        /// Because grouping depends on order, the same ID appearing again later starts a second
        /// curve with that name. An empty list adds nothing.
        /// </summary>
        public static void fill(csiComponent component, System.Collections.Generic.List<EPANET.Curve> curves)
        {
            string prevID = "";
            string points = "";
            foreach (EPANET.Curve c in curves)
            {
                // The ID has changed and points are pending, so the previous curve is flushed
                // before this point starts a new one.
                if (!c.ID.Equals(prevID) && points!="")
                {
                    add(component, prevID, points);
                    points = "";
                }
                // Puts the separator between pairs, never before the first.
                if (points != "") points += ";";
                // The numbers are formatted with ToString(), so the current culture decides the
                // decimal mark.
                points += c.X.ToString() + ";" + c.Y.ToString();
                prevID = c.ID;
            }
            // Flushes the last group, which the loop never reaches because no further ID change
            // follows it.
            if(points!="") add(component, prevID, points);
        }
        #endregion

        #region Properties

        [DisplayName("Nome"), Description("Nome"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        [DisplayName("Parametri"), Description("Parametri"), Category("A) Generale")]
        public string Parameters { get { return getVarS("Parameters"); } set { setVar("Parameters", value); } }

        #endregion

        #region Class _ConverterImpianto
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returns null for every property, even though the two methods above mark standard
            /// values as supported and exclusive.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Classe di gestione degli elementi e delle caratteristiche di un sistema idraulico a pressione - Controlli
    /// </summary>
    public class csiRPControllo : csiObject
    {
        #region Constructors

        public csiRPControllo(csiComponent component) : base(component, 0)
        {
        }
        public csiRPControllo(csiComponent component, int index) : base(component, index)
        {
        }
        public csiRPControllo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        #region Methods

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "RPControllo";
        }
        public override string objectListName()
        {
            return "Controlli";
        }
        public override int csiType()
        {
            return 1113;
        }
        public override int getIcon(int mode)
        {
            return 270;
        }
        /// <summary>
        /// Always makes a new control without looking for an existing one. It follows the same
        /// create-row, defaults, assign, register order as the other add methods.
        /// </summary>
        public static csiRPControllo add(csiComponent component, string Type, string Description)
        {
            csiRPControllo dev = new csiRPControllo(component, 0);
            dev.createDataRow();
            dev.setDefault();
            dev.Type = Type;
            dev.Description = Description;
            component.addNewObject(dev);
            return dev;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The getter falls back to the first entry of EPANET._ListofControlTypes through
        /// getCheckString. The nested converter lists all the entries for the grid.
        /// </summary>
        [DisplayName("Tipo"), Description("Tipo"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Type { get { return getCheckString("Type", EPANET._ListofControlTypes[0]); } set { setVar("Type", value); } }

        /// <summary>
        /// Uses the text editor and multiline converter so a description can span several lines in
        /// the grid.
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Descrizione"), Description("Descrizione"), Category("A) Generale")]
        public string Description { get { return getVarS("Description"); } set { setVar("Description", value); } }

        #endregion

        #region Class _ConverterImpianto
        public class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Type")) return new StandardValuesCollection(EPANET._ListofControlTypes);
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Classe di gestione delle reazioni di un sistema idraulico a pressione
    /// </summary>
    public class csiRPReazione : csiObject
    {
        #region Constructors
        
        public csiRPReazione(csiComponent component) : base(component, 0)
        {
        }
        public csiRPReazione(csiComponent component, int index) : base(component, index)
        {
        }

        #endregion

        #region Methods
        
        public override void setDefault()
        {
            base.setDefault();

        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "RPReazione";
        }
        public override string objectListName()
        {
            return "Reazioni";
        }
        public override int csiType()
        {
            return 1114;
        }
        public override int getIcon(int mode)
        {
            return 270;
        }
        /// <summary>
        /// Reports the result of csiCheck.getTrue() for every mode, so this object never depends on
        /// its field values in checks.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Element"))
            {
                return value;
            }
            else
                return value;
        }
        /// <summary>
        /// Keeps one reaction per Element under type code 1114. Unlike the quality add method, an
        /// existing object is returned untouched. For example, add(c, "P1", "BULK", 0.5) when P1
        /// already exists ignores the new Type and Coefficient.
        /// </summary>
        public static csiRPReazione add(csiComponent component, string Element, string Type, double Coefficient)
        {
            csiRPReazione dev = (csiRPReazione)component.getObject(1114, "Element", Element);
            if (dev == null)
            {
                dev = new csiRPReazione(component);
                dev.createDataRow();
                dev.setDefault();
                dev.Element = Element;
                dev.Type = Type;
                dev.Coefficient = Coefficient;
                component.addNewObject(dev);
            }
            return dev;
        }
        #endregion

        #region Properties

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Elemento"), Description("Elemento"), Category("A) Generale")]
        public string Element
        {
            get { return getVarS("Element"); }
            set { setVar("Element", value); }
        }

        /// <summary>
        /// The Type getter defaults to the first entry of EPANET._ListofReactionType. The converter
        /// restricts edits to that list.
        /// </summary>
        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Tipo"), Description("Tipo coefficiente"), Category("A) Generale")]
        public string Type { get { return getCheckString("Type", EPANET._ListofReactionType[0]); } set { setVar("Type", value); } }

        [DisplayName("Coefficiente"), Description("Valore coefficiente"), Category("A) Generale")]
        public double Coefficient { get { return getVarD("Coefficient"); } set { setVar("Coefficient", value); } }

        #endregion

        #region Class _ConverterImpianto
        public class objStringConverter : StringConverter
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
                // Gives the list only for the property named Type and null for any other.
                if (context.PropertyDescriptor.Name.Equals("Type")) return new StandardValuesCollection(EPANET._ListofReactionType);
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds the single set of project parameters for anchor block design: safety factors against
    /// sliding, overturning and bearing capacity, plus the allowable concrete stress. It also adds
    /// editor commands for concrete and load combinations.
    /// </summary>
    public class csiProgettoBlocchiAncoraggio : csiObject
    {
        public const string catGenerale = "A) Generale";

        #region Constructor

        public csiProgettoBlocchiAncoraggio(csiComponent component) : base(component, 0) { }
        public csiProgettoBlocchiAncoraggio(csiComponent component, int index) : base(component, index) { }
        public csiProgettoBlocchiAncoraggio(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #endregion

        #region Methods

        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// After the base init, any safety factor still at zero gets its default: FSs 1.3, FSr 1.5
        /// and etaQlim 3.0. Zero therefore means "unset", so an explicit zero cannot survive init.
        /// sigmac_amm gets no default here.
        /// </summary>
        public override void init()
        {
            base.init();
            if (this.FSs == 0) this.FSs = 1.3;
            if (this.FSr == 0) this.FSr = 1.5;
            if (this.etaQlim == 0) this.etaQlim = 3.0;
        }
        public override string objectName()
        {
            return "ProgettoBlocchiAncoraggio";
        }
        public override int csiType()
        {
            return 5061;
        }
        /// <summary>
        /// Marks the object as single-instance for the component.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }
        public override int getIcon(int mode)
        {
            return 1037;
        }
        /// <summary>
        /// Starts from the base commands, or an empty dictionary if the base returns null, and adds
        /// two commands keyed by their titles. Dictionary.Add throws if the base already has an
        /// entry with either title.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (commands == null) commands = new System.Collections.Generic.Dictionary<string, csiActionCommand>();

            // Every command gets cmd 6, objID 1, icon 35 and bDataEditView set. Only ot_type and
            // title differ between the two.
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 911;
            cmd.objID = 1;
            cmd.title = "Calcestruzzo";
            cmd.icon = 35;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            // cmd is reassigned to a new instance so the first command, already in the dictionary,
            // is not changed.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 140;
            cmd.objID = 1;
            cmd.title = "Combinazione di carico";
            cmd.icon = 35;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            return commands;
        }

        #endregion

        #region properties

        [DisplayName("Fattore sicurezza scorrimento"), Description("Fattore di sicurezza allo scorrimento"), Category(catGenerale)]
        public double FSs { get { return getVarD("FSs"); } set { setVar("FSs", value); } }

        [DisplayName("Fattore sicurezza ribaltamento"), Description("Fattore di sicurezza al ribaltamento"), Category(catGenerale)]
        public double FSr { get { return getVarD("FSr"); } set { setVar("FSr", value); } }

        [DisplayName("Coeff. sicurezza portanza"), Description("Coefficiente di sicurezza alla portanza"), Category(catGenerale)]
        public double etaQlim { get { return getVarD("etaQlim"); } set { setVar("etaQlim", value); } }

        /// <summary>
        /// The SdM attribute gives the unit N_mmq for both of its arguments.
        /// </summary>
        [SdM(uMis.uSdM.N_mmq, uMis.uSdM.N_mmq)]
        [DisplayName("Sigma amm cls"), Description("Sigma ammissibile del calcestruzzo"), Category(catGenerale)]
        public double sigmac_amm { get { return getVarD("sigmac_amm"); } set { setVar("sigmac_amm", value); } }

        #endregion
    }

    /// <summary>
    /// Holds the single set of parameters for the static verification of a pipe. The properties are
    /// grouped by category: rigid pipe at SLU, rigid pipe at TA, and flexible pipe.
    /// </summary>
    public class csiProgettoVerificaStaticaTubo : csiObject
    {
        /// <summary>
        /// The category strings begin with letter and number prefixes, such as "A)" and "C.1)",
        /// which set the order of the groups in the property grid.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catRigidaSLU = "C.1) Verifica Rigida - SLU";
        public const string catRigidaTA = "C.2) Verifica Rigida - TA (Normativa francese)";
        public const string catFlessibile = "C.3) Verifica Flessibile";

        #region Constructor

        public csiProgettoVerificaStaticaTubo(csiComponent component) : base(component, 0) { }
        public csiProgettoVerificaStaticaTubo(csiComponent component, int index) : base(component, index) { }
        public csiProgettoVerificaStaticaTubo(csiComponent component, int index, bool bInit) : base(component, index) {  }

        #endregion

        #region Methods

        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "ProgettoVerificaStaticaTubo";
        }
        public override int csiType()
        {
            return 5004;
        }
        public override bool isSingle()
        {
            return true;
        }
        public override int getIcon(int mode)
        {
            return 1037;
        }

        #endregion

        #region properties

        [SdM(uMis.uSdM.kN_mq, uMis.uSdM.kN_mq)]
        [DisplayName("Classe di resistenza"), Description("Classe di resistenza"), Category(catRigidaSLU)]
        public double ClasseRes { get { return getVarD("ClasseRes"); } set { setVar("ClasseRes", value); } }

        [DisplayName("Coeff. di sicurezza a rottura"), Description("Coefficiente di sicurezza a rottura"), Category(catRigidaSLU)]
        public double CoeffSicR { get { return getVarD("CoeffSicR"); } set { setVar("CoeffSicR", value); } }

        [SdM(uMis.uSdM.MPa, uMis.uSdM.MPa)]
        [DisplayName("Pressione di scoppio"), Description("Pressione idraulica interna di scoppio in assenza di carico esterno"), Category(catRigidaSLU)]
        public double Ps { get { return getCheckDouble("Ps",440.0); } set { setVar("Ps", value); } }
        
        [DisplayName("Coeff. di sicurezza allo scoppio"), Description("Coefficiente di sicurezza allo scoppio"), Category(catRigidaSLU)]
        public double vz { get { return getCheckDouble("vz", 1.0); } set { setVar("vz", value); } }

        [DisplayName("Coeff. di sicurezza allo schiacciamento"), Description("Coefficiente di sicurezza allo schiacciamento"), Category(catRigidaSLU)]
        public double vd { get { return getCheckDouble("vd", 1.0); } set { setVar("vd", value); } }

        [DisplayName("Coeff. momento"), Description("Coefficiente momento Kalfa"), Category(catRigidaTA)]
        public double Kalfa { get { return getVarD("Kalfa"); } set { setVar("Kalfa", value); } }

        [SdM(uMis.uSdM.MPa, uMis.uSdM.MPa)]
        [DisplayName("Sigma limite"), Description("Sigma limite"), Category(catRigidaTA)]
        public double SigmaLimR { get { return getVarD("SigmaLimR"); } set { setVar("SigmaLimR", value); } }

        /// <summary>
        /// Holds a value in per mille, as its description says. DefLimF in the flexible group does
        /// the same.
        /// </summary>
        [DisplayName("Deformazione limite"), Description("Deformazione limite [per mille]"), Category(catRigidaTA)]
        public double DefLimR { get { return getVarD("DefLimR"); } set { setVar("DefLimR", value); } }

        [DisplayName("Coeff. di sicurezza a flessione"), Description("Coefficiente di sicurezza a flessione"), Category(catRigidaTA)]
        public double CoeffSicFlessR { get { return getVarD("CoeffSicFlessR"); } set { setVar("CoeffSicFlessR", value); } }

        /// <summary>
        /// Holds a percentage of the pipe diameter, per its description.
        /// </summary>
        [DisplayName("Inflessione massima"), Description("Inflessione massima [% diametro]"), Category(catFlessibile)]
        public double InflessioneMax { get { return getVarD("InflessioneMax"); } set { setVar("InflessioneMax", value); } }

        [SdM(uMis.uSdM.MPa, uMis.uSdM.MPa)]
        [DisplayName("Sigma limite"), Description("Sigma limite"), Category(catFlessibile)]
        public double SigmaLimF { get { return getVarD("SigmaLimF"); } set { setVar("SigmaLimF", value); } }

        [DisplayName("Deformazione limite"), Description("Deformazione limite [per mille]\n\rAWWA"), Category(catFlessibile)]
        public double DefLimF { get { return getVarD("DefLimF"); } set { setVar("DefLimF", value); } }

        [DisplayName("Corff. di sicurezza a flessione"), Description("Coefficiente di sicurezza a flessione\n\rAWWA"), Category(catFlessibile)]
        public double CoeffSicFlessF { get { return getVarD("CoeffSicFlessF"); } set { setVar("CoeffSicFlessF", value); } }

        #endregion
    }
}
