/*
 * Defines four record types (quality, curve, control and reaction) that store their values by name
 * through setVar, getVarS and getVarD on the csiObject base. Each type reports a fixed type code,
 * a list name and an icon. Each static add follows the same order: create the data row, apply
 * setDefault, fill the fields, then register the record with component.addNewObject. The quality
 * and reaction add methods first look for an existing record with the same type code and Element,
 * while the curve and control add methods always create a new record. csiRPCurva.fill packs
 * consecutive curve points that share an ID into one semicolon-separated string per curve. Nested
 * StringConverters give the property grid fixed drop-down lists taken from the EPANET arrays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    #region qualita

    /// <summary>
    /// Quality record for one element, keyed by Element, holding initial quality, source quality,
    /// time pattern and source type.
    /// </summary>
    public class csiRPQualita : csiObject
    {
        #region Costruttori

        /// <summary>
        /// Uses index 0; the two-argument overload passes an explicit index to the base.
        /// </summary>
        public csiRPQualita(csiComponent component) : base(component, 0)
        { }

        public csiRPQualita(csiComponent component, int index) : base(component, index)
        { }

        #endregion

        #region default

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        #endregion

        #region Info

        public override string objectName()
        {
            return "RPQualita";
        }

        public override string objectListName()
        {
            return "Qualita";
        }

        /// <summary>
        /// The same code 1110 is passed to component.getObject in add, so the lookup only finds
        /// records of this class while the two numbers match.
        /// </summary>
        public override int csiType()
        {
            return 1110;
        }

        public override int getIcon(int mode)
        {
            return 270;
        }

        #endregion

        /// <summary>
        /// Returns value unchanged for every varname, so the Element branch and the fallthrough
        /// give the same result.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Element"))
                return value;
            return value;
        }

        #region statiche

        /// <summary>
        /// Inserts or updates the quality record for Element and returns it, so repeated calls with
        /// the same Element reuse one record.
        /// </summary>
        public static csiRPQualita add(csiComponent component, string Element, double InitialQuality, double SourceQuality, string TimePattern, string SourceType)
        {
            csiRPQualita obj = (csiRPQualita)component.getObject(1110, "Element", Element);
            // A null result means no record of type 1110 has this Element yet, so a new one is
            // built.
            if (object.Equals(obj, null))
            {

                obj = new csiRPQualita(component);
                // The row is created first, then defaults are applied, then the arguments are set.
                // The record is registered with the component only after it is filled.
                obj.createDataRow();
                obj.setDefault();
                obj.Element = Element;
                obj.InitialQuality = InitialQuality;
                obj.SourceQuality = SourceQuality;
                obj.TimePattern = TimePattern;
                obj.SourceType = SourceType;
                component.addNewObject(obj);
            }
            else
            {
                // On update, an InitialQuality of 0 keeps the stored value while the other three
                // fields are always overwritten. For example, a stored 0.5 stays after a call with
                // 0 and becomes 0.8 after a call with 0.8.
                if(InitialQuality != 0)
                {
                    obj.InitialQuality = InitialQuality;
                }
                obj.SourceQuality = SourceQuality;
                obj.TimePattern = TimePattern;
                obj.SourceType = SourceType;
            }
            return obj;
        }

        #endregion

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Elemento")]
        [Description("Elemento")]
        [Category("A) Generale")]
        public string Element
        {
            get
            {
                return getVarS("Element");
            }
            set
            {
                setVar("Element", value);
            }
        }

        [DisplayName("Qualità iniziale")]
        [Description("Qualità iniziale")]
        [Category("A) Generale")]
        public double InitialQuality
        {
            get
            {
                return getVarD("InitialQuality");
            }
            set
            {
                setVar("InitialQuality", value);
            }
        }

        [DisplayName("Qualità sorgente")]
        [Description("Qualità sorgente")]
        [Category("A) Generale")]
        public double SourceQuality
        {
            get
            {
                return getVarD("SourceQuality");
            }
            set
            {
                setVar("SourceQuality", value);
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tempo Pattern")]
        [Description("Tempo Pattern")]
        [Category("A) Generale")]
        public string TimePattern
        {
            get
            {
                return getVarS("TimePattern");
            }
            set
            {
                setVar("TimePattern", value);
            }
        }

        [DisplayName("Tipo sorgente")]
        [Description("Tipo sorgente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string SourceType
        {
            get
            {
                // Passes the first entry of EPANET._ListofSourceTypeQuality to getCheckString
                // together with the key.
                return getCheckString("SourceType", EPANET._ListofSourceTypeQuality[0]);
            }
            set
            {
                setVar("SourceType", value);
            }
        }

        /// <summary>
        /// Declaring the values both supported and exclusive makes the grid offer a closed
        /// drop-down instead of free text. Any property other than SourceType gets null.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("SourceType"))
                    return new TypeConverter.StandardValuesCollection(EPANET._ListofSourceTypeQuality);
                return null;
            }
        }
    }

    #endregion


    #region Curva

    /// <summary>
    /// Curve record holding a name and its points packed into one Parameters string.
    /// </summary>
    public class csiRPCurva : csiObject
    {

        #region Costruttori

        public csiRPCurva(csiComponent component)
            : base(component, 0)
        { }

        public csiRPCurva(csiComponent component, int index)
            : base(component, index)
        { }

        /// <summary>
        /// Calls init only when bInit is true, after the base constructor has run.
        /// </summary>
        public csiRPCurva(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        #endregion

        #region default

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();

        }

        #endregion

        #region Info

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

        #endregion

        #region statiche

        /// <summary>
        /// Always creates a new record without a lookup, so two calls with the same Nome give two
        /// curves.
        /// </summary>
        public static csiRPCurva add(csiComponent component, string Nome, string Parameters)
        {
            csiRPCurva curvaEpaNet;

            curvaEpaNet = new csiRPCurva(component);
            curvaEpaNet.createDataRow();
            curvaEpaNet.setDefault();
            // An empty Nome leaves whatever setDefault put in Nome. Nome must not be null, because
            // Equals is called on it.
            if (!Nome.Equals(""))
            {
                curvaEpaNet.Nome = Nome;
            }
            curvaEpaNet.Parameters = Parameters;
            component.addNewObject(curvaEpaNet);

            return curvaEpaNet;
        }

        /// <summary>
        /// Groups only adjacent entries with the same ID. For example, points A(0,10), A(1,20),
        /// B(0,5) give "0;10;1;20" for A and "0;5" for B, while an order A, B, A would add two
        /// separate A curves.
        /// </summary>
        public static void fill(csiComponent component,List<EPANET.Curve> curves)
        {
            string str = "";
            string strParameters = "";
            foreach(EPANET.Curve curve in curves)
            {
                // The buffer is flushed when the ID changes. On the first point the buffer is
                // empty, so no curve is added under the initial empty str.
                if (!curve.ID.Equals(str) && !strParameters.Equals(""))
                {
                    //Add
                    add(component, str, strParameters);
                    strParameters = "";
                }
                // A separator goes only between pairs, so the string is X;Y;X;Y with no leading or
                // trailing semicolon.
                if(!strParameters.Equals(""))
                {
                    strParameters += ";";
                }
                // X and Y are written with plain ToString and appended as a pair.
                strParameters += curve.X.ToString() + ";" + curve.Y.ToString();
                str = curve.ID;
            }
            // The loop only flushes on an ID change, so the final curve is added here. An empty
            // list adds nothing.
            if (!strParameters.Equals(""))
            {
                //Last add
                add(component, str, strParameters);
            }
        }
        #endregion

        [DisplayName("Nome")]
        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
        }

        [DisplayName("Parametri")]
        [Description("Parametri")]
        [Category("A) Generale")]
        public string Parameters
        {
            get
            {
                return getVarS("Parameters");
            }
            set
            {
                setVar("Parameters", value);
            }
        }

        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
    #endregion

    #region controllo

    /// <summary>
    /// Control record holding a control type picked from a list and a free-text description.
    /// </summary>
    public class csiRPControllo : csiObject
    {

        #region Costruttori

        public csiRPControllo(csiComponent component)
            : base(component, 0)
        { }

        public csiRPControllo(csiComponent component, int index)
            : base(component, index)
        { }

        public csiRPControllo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        #endregion

        #region default

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();

        }

        #endregion

        #region Info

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

        #endregion

        #region statiche

        /// <summary>
        /// Always adds a new control with no lookup, so identical calls produce separate records.
        /// </summary>
        public static csiRPControllo add(csiComponent component, string Type, string Description)
        {
            csiRPControllo controlloEpaNet;

            controlloEpaNet = new csiRPControllo(component);
            controlloEpaNet.createDataRow();
            controlloEpaNet.setDefault();
            controlloEpaNet.Type = Type;
            controlloEpaNet.Description = Description;
            component.addNewObject(controlloEpaNet);

            return controlloEpaNet;
        }

        #endregion

        [DisplayName("Tipo")]
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Type
        {
            get
            {
                // Passes the first entry of EPANET._ListofControlTypes to getCheckString together
                // with the key.
                return getCheckString("Type", EPANET._ListofControlTypes[0]);
            }
            set
            {
                setVar("Type", value);
            }
        }

        /// <summary>
        /// The multiline converter and text editor let the description span several lines in the
        /// grid.
        /// </summary>
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [DisplayName("Descrizione")]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Description
        {
            get
            {
                return getVarS("Description");
            }
            set
            {
                setVar("Description", value);
            }
        }

        /// <summary>
        /// Gives the Type property a closed drop-down of EPANET._ListofControlTypes and returns
        /// null for any other property.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Type"))
                    return new TypeConverter.StandardValuesCollection(EPANET._ListofControlTypes);
                return null;
            }
        }

    }

    #endregion

    // Reactions
    public class csiRPReazione : csiObject
    {

        #region Costruttori

        /// <summary>
        /// Reaction record linking an element to a reaction type and a coefficient, with type code
        /// 1114.
        /// </summary>
        public csiRPReazione(csiComponent component)
            : base(component, 0)
        { }

        public csiRPReazione(csiComponent component, int index)
            : base(component, index)
        { }

        #endregion

        #region default

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        #endregion

        #region Info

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

        #endregion

        /// <summary>
        /// Returns csiCheck.getTrue() whatever the mode, so this record passes every check.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Element"))
                return value;
            return value;
        }

        #region statiche

        /// <summary>
        /// Unlike the quality add, an existing record with this Element is returned as it is, and
        /// Type and Coefficient from the call are not applied to it.
        /// </summary>
        public static csiRPReazione add(csiComponent component, string Element, string Type, double Coefficient)
        {
            csiRPReazione obj = (csiRPReazione)component.getObject(1114, "Element", Element);
            if (object.Equals(obj, null))
            {

                obj = new csiRPReazione(component);
                obj.createDataRow();
                obj.setDefault();
                obj.Element = Element;
                obj.Type = Type;
                obj.Coefficient = Coefficient;
                component.addNewObject(obj);
            }
            return obj;
        }

        #endregion

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Elemento")]
        [Description("Elemento")]
        [Category("A) Generale")]
        public string Element
        {
            get
            {
                return getVarS("Element");
            }
            set
            {
                setVar("Element", value);
            }
        }

        [DisplayName("Tipo")]
        [Description("Tipo coefficiente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Type
        {
            get
            {
                // Passes the first entry of EPANET._ListofReactionType to getCheckString together
                // with the key.
                return getCheckString("Type", EPANET._ListofReactionType[0]);
            }
            set
            {
                setVar("Type", value);
            }
        }

        [DisplayName("Coefficiente")]
        [Description("Valore coefficiente")]
        [Category("A) Generale")]
        public double Coefficient
        {
            get
            {
                return getVarD("Coefficient");
            }
            set
            {
                setVar("Coefficient", value);
            }
        }

        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            /// <summary>
            /// Offers EPANET._ListofReactionType only for the property named Type and returns null
            /// for any other property.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Type"))
                    return new TypeConverter.StandardValuesCollection(EPANET._ListofReactionType);
                return null;
            }
        }
    }

}
