/*
 * Represents one room's row in a millesimal table. It is a record of type 3010 under parent type
 * 3009, related through Tabella and Nome and listed as Vani. It carries the room's name, unit and
 * kind, plus Millesimi and measured quantities, all read and written by name through getVarS,
 * getVarD and setVar. Two importFrom overloads fill the identifying fields from either a
 * zenlelixVano or a zenlelixAreaEsterna.
 */
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    public class zenlelixVanoTabMil : zenlelixObject
    {
        #region costruttori

        /// <summary>
        /// Calls the one-argument base constructor instead of passing an index.
        /// </summary>
        public zenlelixVanoTabMil(zenlelixComponent component) : base(component) { }
        public zenlelixVanoTabMil(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixVanoTabMil(zenlelixComponent component, int index, bool bInit) : base(component, index)
        { }

        #endregion

        #region override
        public override string objectName() { return "VanoMillesimi"; }
        public override string objectListName() { return "Vani"; }
        public override int zenlelixType() { return 3010; }
        public override int zenlelixParent() { return 3009; }
        public override string[] zenlelixParentRelation() { return new string[] { "Tabella", "Nome" }; }

        /// <summary>
        /// Copies only Nome, Unita and Tipo; Tabella and all measures are left untouched.
        /// </summary>
        public void importFrom(zenlelixVano vano)
        {
            Nome = vano.Nome;
            Unita = vano.Unita;
            Tipo = vano.Tipo;
        }

        /// <summary>
        /// For an external area Unita is set to an empty string. Tipo is taken from the name of the
        /// object returned by getTipologia(), so that call must return an object or a
        /// NullReferenceException follows.
        /// </summary>
        public void importFrom(zenlelixAreaEsterna area)
        {
            Nome = area.Nome;
            Unita = "";
            Tipo = area.getTipologia().Nome;
        }

        #endregion

        #region proprieta

        [DescriptionAttribute("Nome"),
        CategoryAttribute("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }

        }

        [DescriptionAttribute("Tabella"),
        CategoryAttribute("A) Generale")]
        public string Tabella
        {
            get { return getVarS("Tabella"); }
            set { setVar("Tabella", value); }
        }

        [DescriptionAttribute("Unità"),
        CategoryAttribute("A) Generale")]
        public string Unita
        {
            get { return getVarS("Unita"); }
            set { setVar("Unita", value); }

        }

        /// <summary>
        /// Free text: the setter accepts any string, including the tipology names written by
        /// importFrom.
        /// </summary>
        [DescriptionAttribute("Tipo"),
        CategoryAttribute("A) Generale")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// There is no range check; the setter stores any double.
        /// </summary>
        [DescriptionAttribute("Millesimi"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Millesimi
        {
            get { return getVarD("Millesimi"); }
            set { setVar("Millesimi", value); }

        }

        [SdMAttribute(uSdM.mq, uSdM.mq),
        DisplayName("Superficie"),
        DescriptionAttribute("Superficie"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Sup
        {
            get { return getVarD("Sup"); }
            set { setVar("Sup", value); }

        }

        [SdMAttribute(uSdM.mq, uSdM.mq),
        DisplayName("Superficie virtuale"),
        DescriptionAttribute("Superficie virtuale"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double SupVirtuale
        {
            get { return getVarD("SupVirtuale"); }
            set { setVar("SupVirtuale", value); }

        }

        [SdMAttribute(uSdM.mq, uSdM.mq),
        DisplayName("Superficie radiante"),
        DescriptionAttribute("Superficie radiante"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double SupRadiante
        {
            get { return getVarD("SupRadiante"); }
            set { setVar("SupRadiante", value); }

        }

        /// <summary>
        /// Tagged uSdM.mc, while Sup, SupVirtuale and SupRadiante use uSdM.mq and quota_pc uses
        /// uSdM.m.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc),
        DisplayName("Volume"),
        DescriptionAttribute("Volume"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get { return getVarD("Volume"); }
            set { setVar("Volume", value); }

        }

        /// <summary>
        /// The stored variable name quota_pc is also the property name. Changing the string key
        /// would read a different stored variable.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m),
        DisplayName("Quota"),
        DescriptionAttribute("Quota dal piano campagna"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double quota_pc
        {
            get { return getVarD("quota_pc"); }
            set { setVar("quota_pc", value); }

        }

        #endregion

    }
}
