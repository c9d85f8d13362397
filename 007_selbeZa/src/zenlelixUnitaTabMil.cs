/*
 * Represents one unit's row in a millesimal table. It is a record of type 3011 whose parent type
 * is 3009, related through the fields Tabella and Nome and listed under the name Unita. Besides
 * the name and the table it holds Millesimi and the unit measures in the same category. Each of
 * these is a double, read and written by name through getVarD and setVar with no range check.
 * importFrom seeds a row from a zenlelixUnitaImmobiliare.
 */
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    public class zenlelixUnitaTabMil : zenlelixObject
    {
        #region costruttori

        /// <summary>
        /// Uses the single-argument base constructor rather than passing an index explicitly.
        /// </summary>
        public zenlelixUnitaTabMil(zenlelixComponent component) : base(component) { }
        public zenlelixUnitaTabMil(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixUnitaTabMil(zenlelixComponent component, int index, bool bInit) : base(component, index)
        { }

        #endregion

        #region override
        public override string objectName() { return "UnitaMillesimi"; }
        public override string objectListName() { return "Unita"; }
        public override int zenlelixType() { return 3011; }
        public override int zenlelixParent() { return 3009;  }
        /// <summary>
        /// Names the fields Tabella and Nome as the relation to parent type 3009; both are plain
        /// string properties below.
        /// </summary>
        public override string[] zenlelixParentRelation() { return new string[] { "Tabella", "Nome" }; }

        /// <summary>
        /// Copies only Nome. Tabella, Millesimi and every measure keep whatever values the row
        /// already had.
        /// </summary>
        public void importFrom(zenlelixUnitaImmobiliare unita)
        {
            Nome = unita.Nome;
        }

        #endregion

        #region proprieta

        [DescriptionAttribute("Nome"),
        CategoryAttribute("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value);  }

        }

        [DescriptionAttribute("Tabella"),
        CategoryAttribute("A) Generale")]
        public string Tabella
        {
            get { return getVarS("Tabella"); }
            set { setVar("Tabella", value); }
        }

        /// <summary>
        /// Stored as an unrestricted double; the setter accepts any value, including negatives.
        /// </summary>
        [DescriptionAttribute("Millesimi"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Millesimi
        {
            get { return getVarD("Millesimi"); }
            set { setVar("Millesimi", value); }

        }

        /// <summary>
        /// The SdM attribute tags the value with unit uSdM.mq for both of its arguments; the setter
        /// itself does no conversion.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq),
        DisplayName("Sup.interna"),
        DescriptionAttribute("Superficie interna"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double SupInterna
        {
            get { return getVarD("SupInterna"); }
            set { setVar("SupInterna", value); }

        }

        [SdMAttribute(uSdM.mq, uSdM.mq),
        DisplayName("Sup.virtuale"),
        DescriptionAttribute("Superficie virtuale"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double SupVirtuale
        {
            get { return getVarD("SupVirtuale"); }
            set { setVar("SupVirtuale", value); }

        }

        [SdMAttribute(uSdM.mq, uSdM.mq),
        DisplayName("Sup.radiante"),
        DescriptionAttribute("Superficie radiante"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double SupRadiante
        {
            get { return getVarD("SupRadiante"); }
            set { setVar("SupRadiante", value); }

        }

        /// <summary>
        /// Tagged with uSdM.m, unlike the surface fields, which are tagged uSdM.mq.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m),
        DisplayName("Distanza impianto"),
        DescriptionAttribute("Distanza dall'impianto di condizionamento"),
        CategoryAttribute("M) Coefficienti Millesimi"),
        TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double DistanzaImpianto
        {
            get { return getVarD("DistanzaImpianto"); }
            set { setVar("DistanzaImpianto", value); }

        }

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
        DescriptionAttribute("Quota media dal piano campagna"),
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
