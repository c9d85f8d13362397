/*
 * Defines csiObject records for the component: unit and room rows of a Millesimi table, MCA
 * characteristics, and building and territory coefficients. Each property keeps its value as a
 * named variable through the base class's getVarS, getVarD, getVarB and setVar, keyed by the
 * property's own name, so the classes hold no fields and their attributes only steer grouping,
 * conversion and display in a property grid. Unit and room rows take their identifying fields from
 * existing units, rooms or outdoor areas through importFrom. The coefficient classes seed a
 * default list with checkCoeff, which adds only missing description and type pairs, and
 * getCoeffLabel maps a type and value back to a description.
 */
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using text = DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Spreadsheet;
using edsLibrary.Files;
using edsLibrary.Crittografia;
using System.Runtime.Remoting.Contexts;
using edsLibrary.Provvigioni.Xml;
using System.Drawing.Drawing2D;
using selbeZa;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace selbeZa
{
	/// <summary>
	/// Row of a Millesimi table for one unit. csiType and csiParent return fixed codes, and
	/// csiParentRelation names the Tabella and Nome fields. Its numeric fields are plain doubles
	/// read with getVarD, with no range check in their setters.
	/// </summary>
	public class csiUnitaTabMil : csiObject
	{
        public csiUnitaTabMil(csiComponent component) : base(component) { }
        public csiUnitaTabMil(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// The bInit flag is accepted but not passed on, so this overload builds the object exactly
        /// like the two-argument form.
        /// </summary>
        public csiUnitaTabMil(csiComponent component, int index, bool bInit) : base(component, index) { }

        override public string objectName() { return "UnitaMillesimi"; }

        override public string objectListName() { return "Unita"; }

        /// <summary>
        /// These are fixed type codes; csiVanoTabMil returns its own type code but the same parent
        /// code.
        /// </summary>
        override public int csiType() { return 3011; }
        override public int csiParent() { return 3009; }
        override public string[] csiParentRelation() { return new string[] { "Tabella", "Nome" }; }

        public void importFrom(csiUnitaImmobiliare unita)
        {
            Nome = unita.Nome;
        }

		[System.ComponentModel.Description("Nome")]
		[System.ComponentModel.Category("A) Generale")] 
		public string Nome
		{
			// The variable key matches the property name, here and in every property below, so
			// renaming a key changes which stored variable is read.
			get { return getVarS("Nome"); }
			set { setVar("Nome", value); }
		}
		
		[System.ComponentModel.Description("Tabella")]
		[System.ComponentModel.Category("A) Generale")]
		public string Tabella
		{
			get { return getVarS("Tabella"); }
			set { setVar("Tabella", value); }
		}
		
		[System.ComponentModel.Description("Millesimi")]
		[System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Millesimi
		{
			get { return getVarD("Millesimi"); }
			set { setVar("Millesimi", value); }
		}

        [SdM(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.DisplayName("Sup.interna")]
        [System.ComponentModel.Description("Superficie interna")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupInterna
        {
            get { return getVarD("SupInterna"); }
            set { setVar("SupInterna", value); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.DisplayName("Sup.virtuale")]
        [System.ComponentModel.Description("Superficie virtuale")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVirtuale
        {
            get { return getVarD("SupVirtuale"); }
            set { setVar("SupVirtuale", value); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.DisplayName("Sup.radiante")]
        [System.ComponentModel.Description("Superficie radiante")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupRadiante
        {
            get { return getVarD("SupRadiante"); }
            set { setVar("SupRadiante", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Distanza impianto")]
        [System.ComponentModel.Description("Distanza dall'impianto di condizionamento")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DistanzaImpianto
        {
            get { return getVarD("DistanzaImpianto"); }
            set { setVar("DistanzaImpianto", value); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.DisplayName("Volume")]
        [System.ComponentModel.Description("Volume")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get { return getVarD("Volume"); }
            set { setVar("Volume", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Quota")]
        [System.ComponentModel.Description("Quota media dal piano campagna")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double quota_pc
        {
            get { return getVarD("quota_pc"); }
            set { setVar("quota_pc", value); }
        }
    }

    /// <summary>
    /// Row of a Millesimi table for a room or an outdoor area. It has its own type code but the
    /// same parent code and parent relation as csiUnitaTabMil. Besides Nome, it stores the owning
    /// unit and a type text, which importFrom fills from either source.
    /// </summary>
    public class csiVanoTabMil : csiObject
    {
        public csiVanoTabMil(csiComponent component) : base(component) { }
        public csiVanoTabMil(csiComponent component, int index) : base(component, index) { }
        public csiVanoTabMil(csiComponent component, int index, bool bInit) : base(component, index) { }

        override public string objectName() { return "VanoMillesimi"; }

        override public string objectListName() { return "Vani"; }

        override public int csiType() { return 3010; }
        override public int csiParent() { return 3009; }
        override public string[] csiParentRelation() { return new string[] { "Tabella", "Nome" }; }

        public void importFrom(csiVano vano)
        {
            // Copies the room's Nome, Unita and Tipo as strings. As in the unit import, the
            // measurements are left untouched.
            Nome = vano.Nome;
            Unita = vano.Unita;
            Tipo = vano.Tipo;
        }

        public void importFrom(csiAreaEsterna area)
        {
            // An outdoor area has no owning unit here, so Unita is cleared to an empty string
            // rather than kept from a previous value. Tipo is read from the Nome of the area's
            // tipologia object, so a null tipologia would throw NullReferenceException.
            Nome = area.Nome;
            Unita = "";
            Tipo = area.getTipologia().Nome;
        }

        [System.ComponentModel.Description("Nome")]
		[System.ComponentModel.Category("A) Generale")] 
		public string Nome
		{
			get { return getVarS("Nome"); }
			set { setVar("Nome", value); }
		}

        [System.ComponentModel.Description("Tabella")]
        [System.ComponentModel.Category("A) Generale")]
        public string Tabella
		{
			get { return getVarS("Tabella"); }
			set { setVar("Tabella", value); }
		}

        [System.ComponentModel.Description("Unità")]
        [System.ComponentModel.Category("A) Generale")]
        public string Unita 
		{
			get { return getVarS("Unita"); }
			set { setVar("Unita", value); }
		}

        [System.ComponentModel.Description("Tipo")]
        [System.ComponentModel.Category("A) Generale")]
        public string Tipo 
		{
			get { return getVarS("Tipo"); }
			set { setVar("Tipo", value); }
		}

        [System.ComponentModel.Description("Millesimi")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Millesimi
		{
			get { return getVarD("Millesimi"); }
			set { setVar("Millesimi", value); }
		}

        [SdM(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.DisplayName("Superficie")]
        [System.ComponentModel.Description("Superficie")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Sup
        {
            get { return getVarD("Sup"); }
            set { setVar("Sup", value); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.DisplayName("Superficie virtuale")]
        [System.ComponentModel.Description("Superficie virtuale")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVirtuale
        {
            get { return getVarD("SupVirtuale"); }
            set { setVar("SupVirtuale", value); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [System.ComponentModel.DisplayName("Superficie radiante")]
        [System.ComponentModel.Description("Superficie radiante")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupRadiante
        {
            get { return getVarD("SupRadiante"); }
            set { setVar("SupRadiante", value); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.DisplayName("Volume")]
        [System.ComponentModel.Description("Volume")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get { return getVarD("Volume"); }
            set { setVar("Volume", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Quota")]
        [System.ComponentModel.Description("Quota dal piano campagna")]
        [System.ComponentModel.Category("M) Coefficienti Millesimi")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double quota_pc
        {
            get { return getVarD("quota_pc"); }
            set { setVar("quota_pc", value); }
        }

        
    }

    /// <summary>
    /// Characteristic record identified by Codice. Through the nested converter, its Tipo is
    /// limited in the property grid to the shared StiImm._ListofMCATipoCar list.
    /// </summary>
    public class csiCaratteristicaMCA : csiObject
    {
        /// <summary>
        /// Converter that turns Tipo into a drop-down. Because standard values are both supported
        /// and exclusive, the property grid offers only the listed entries and no free text.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The list is returned only when the property being edited is Tipo on a
                // csiCaratteristicaMCA. For any other property or component type the method
                // returns null, so no list is offered.
                if (context.PropertyDescriptor.ComponentType.Name == "csiCaratteristicaMCA" &&
                    context.PropertyDescriptor.Name == "Tipo") return new System.ComponentModel.TypeConverter.StandardValuesCollection(StiImm._ListofMCATipoCar);
                else return null;
            }
        }
        
        public csiCaratteristicaMCA(csiComponent component) : base(component, 0) { }
        public csiCaratteristicaMCA(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this overload runs init() after the base constructor. The other two skip it, and
        /// the one-argument form passes index 0.
        /// </summary>
        public csiCaratteristicaMCA(csiComponent component, int index, bool bInit) : base(component, index) { init(); }

        override public string objectName() { return "CaratteristicaMCA"; }

        override public int csiType() { return 3160; }

        public override csiCheck getCheck(checkMode mode)
        {
            // The checks run in order. On insert, a Codice already present among records of this
            // type fails first; after that, an empty Codice fails in any mode. For example,
            // inserting with Codice "" while another record already has "" reports the duplicate
            // message, not the missing one.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Codice", this.Codice) > 0) return csiCheck.getFalse("Codice già utilizzato");
            if (this.Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");
            return csiCheck.getTrue();
        }

        public override int getIcon(int mode)
        {
            // Returns 1038 whatever the mode, as the two coefficient classes do.
            return 1038;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the source is not a csiCaratteristicaMCA.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            // Base fields are copied before the cast, so base.copyFrom has already run on this
            // object when the cast is reached.
            base.copyFrom(csiObj);

            csiCaratteristicaMCA csiCaratteristicaMCA = (csiCaratteristicaMCA)csiObj;

            // Codice is copied only when the source belongs to another component. Within the same
            // component, getCheck rejects a repeated Codice on insert, so the copy keeps its own
            // code while every other field listed here is taken over.
            if (!csiCaratteristicaMCA.component.Equals(this.component)) this.Codice = csiCaratteristicaMCA.Codice;
            this.Descrizione = csiCaratteristicaMCA.Descrizione;
            this.Criterio = csiCaratteristicaMCA.Criterio;
            this.Disabilitato = csiCaratteristicaMCA.Disabilitato;
            this.Tipo = csiCaratteristicaMCA.Tipo;
            this.Formula = csiCaratteristicaMCA.Formula;
        }

        public static String[] _ListofDominio = new String[] { "Unità immobiliare", "Edificio", "Territorio" };

        [System.ComponentModel.Description("Codice")]
        [System.ComponentModel.Category("A) Generale")]
        public System.String Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value);  }
        }

        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public System.String Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Criterio di valutazione del prezzo marginale")]
        [System.ComponentModel.Category("A) Generale")]
        public System.String Criterio
        {
            get { return getVarS("Criterio"); }
            set { setVar("Criterio", value); }
        }

        [System.ComponentModel.Description("Caratteristica disabilitata")]
        [System.ComponentModel.Category("A) Generale")]
        [Extended(true)]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }


        [System.ComponentModel.Description("Tipo di caratteristica")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public System.String Tipo
        {
            // getCheckString receives the first entry of StiImm._ListofMCATipoCar as its second
            // argument, from the same list the converter offers.
            get { return getCheckString("Tipo", StiImm._ListofMCATipoCar[0]); }
            set { setVar("Tipo", value); }
        }
        
        [System.ComponentModel.Description("Valore in funzione del tipo:\n\r-PREZZO\n\r-Valore costante")]
        [System.ComponentModel.Category("A) Generale")]
        public System.String Formula
        {
            get { return getVarS("Formula"); }
            set { setVar("Formula", value); }
        }
    }

    /// <summary>
    /// Building coefficient record, type code 3053, with a Tipo from a fixed list of three, a
    /// Descrizione and a Valore. Its static methods seed default entries and turn values back into
    /// labels.
    /// </summary>
    public class csiCoefficienteEdificioStiImm : csiObject
    {
        public csiCoefficienteEdificioStiImm(csiComponent component) : base(component, 0) { }
        public csiCoefficienteEdificioStiImm(csiComponent component, int index) : base(component, index) { }
        public csiCoefficienteEdificioStiImm(csiComponent component, int index, bool bInit) : base(component, index) { }


        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Unlike the converter in csiCaratteristicaMCA, this one checks only the property
                // name, so any property named Tipo that uses it gets the three coefficient types.
                if (context.PropertyDescriptor.Name == "Tipo") return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoCoefficiente);
                else return null;
            }
        }

        /// <summary>
        /// Reverse lookup: asks the component for objects of type 3053 with the given Tipo and with
        /// Valore matching value.ToString(), then returns the Descrizione of the first one. With
        /// the seeded defaults, ("Stato", 0.95) yields "mediocre". A null or empty result yields
        /// "(non assegnato)". The value is matched by the string that ToString produces, which
        /// follows the current culture's number format.
        /// </summary>
        public static String getCoeffLabel(csiComponent component, String tipo, double value)
        {
            csiObject[] coeffs = component.getObjects(3053, "Tipo", tipo, "Valore", value.ToString(), false);
            if (coeffs != null && coeffs.Length > 0) return coeffs[0].getVarS("Descrizione");
            else return "(non assegnato)";
        }

        public static void checkCoeff(csiComponent component)
        {
            // Seeds eleven defaults: four for Stato, four for Tipologia and three for Dotazioni.
            // Each group has 1.00 as its neutral entry, and all values lie between 0.90 and 1.02,
            // inside the ]0;2] range of Valore. Existing entries are kept, so calling this again
            // does not reset values a user has edited.
            checkCoefficienteEdificio(component, "ottimo", "Stato", 1.02);
            checkCoefficienteEdificio(component, "normale", "Stato", 1.00);
            checkCoefficienteEdificio(component, "mediocre", "Stato", 0.95);
            checkCoefficienteEdificio(component, "degradato", "Stato", 0.90);

            checkCoefficienteEdificio(component, "lusso", "Tipologia", 1.02);
            checkCoefficienteEdificio(component, "signorile", "Tipologia", 1.01);
            checkCoefficienteEdificio(component, "civile", "Tipologia", 1.00);
            checkCoefficienteEdificio(component, "economico", "Tipologia", 0.98);

            checkCoefficienteEdificio(component, "elevate", "Dotazioni", 1.01);
            checkCoefficienteEdificio(component, "normali", "Dotazioni", 1.00);
            checkCoefficienteEdificio(component, "carenti", "Dotazioni", 0.99);
        }

        public override string objectName() { return "CoefficienteEdificioStiImm"; }

        public override int csiType() { return 3053; }

        public override csiCheck getCheck(checkMode mode)
        {
            // Same order as the characteristic check, but on Descrizione: on insert, a duplicate
            // description fails before an empty one fails in any mode. Duplicates are counted by
            // Descrizione alone, whatever the Tipo.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", this.Descrizione) > 0) return csiCheck.getFalse("Descrizione già utilizzata");
            if (this.Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue();
        }
        
        public override bool canLoadExternalData(int mode)
        {
            // Returns true for every mode.
            return true;
        }

        public override int getIcon(int mode)
        {
            return 1038;
        }

        /// <summary>
        /// Looks up an entry by Descrizione and Tipo together and creates one only when none
        /// exists, so an existing entry's Valore stays unchanged. The data row is created first,
        /// then setDefault runs, and the three fields are assigned last, so they are the final
        /// values written before addNewObject.
        /// </summary>
        public static void checkCoefficienteEdificio(csiComponent component, String Descrizione, String Tipo, double value)
        {
            csiCoefficienteEdificioStiImm cef = (csiCoefficienteEdificioStiImm)component.getObject(3053, "Descrizione", Descrizione, "Tipo", Tipo);
            if (object.Equals(cef, null))
            {
                cef = new csiCoefficienteEdificioStiImm(component);
                cef.createDataRow();
                cef.setDefault();
                cef.Descrizione = Descrizione;
                cef.Tipo = Tipo;
                cef.Valore = value;
                component.addNewObject(cef);
            }
        }
        
        /// <summary>
        /// Allowed Tipo values. The first entry, Stato, is what the getter returns for any stored
        /// value outside this list. The RefKey attribute on Tipo lists the same three names in the
        /// same order as one semicolon-separated string.
        /// </summary>
        private static String[] _ListofTipoCoefficiente = { "Stato", "Tipologia", "Dotazioni" };
        
        [System.ComponentModel.Description("Tipo di coefficiente")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Stato;Tipologia;Dotazioni")]
        public System.String Tipo
        {
            get 
            { 
                // The stored text is returned only when it exactly equals a listed type; an empty
                // or unknown value reads as "Stato". For example, stored "Dotazioni" returns
                // "Dotazioni", but stored "dotazioni" returns "Stato", because == compares strings
                // ordinally and case matters.
                String Tipo = getVarS("Tipo");
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                {
                    if (_ListofTipoCoefficiente[i-1] == Tipo) return Tipo;
                }
                return _ListofTipoCoefficiente[0]; 
            }
            set 
            { 
                // Writes only values that exactly match a listed type. Anything else, such as
                // "stato" or "", is dropped silently and the previously stored value stays.
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                {
                    if (_ListofTipoCoefficiente[i-1] == value) setVar("Tipo", _ListofTipoCoefficiente[i-1]);
                }
            }
        }

        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public System.String Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        
        [System.ComponentModel.Description("Valore")]
        [System.ComponentModel.Category("A) Generale")]
        [Range("]0;2]")]
        public double Valore
        {
            get { return getVarD("Valore"); }
            // The Range attribute declares ]0;2], which in this bracket notation excludes 0 and
            // includes 2. A value that checkRange rejects is not stored; showRange is called
            // instead and the old value remains.
            set { if (checkRange("Valore", value)) setVar("Valore", value); else showRange("Valore"); }
        }
    }

    /// <summary>
    /// Territory coefficient record, type code 3054. It is built like the building coefficients but
    /// has four types: Ambiente, Parcheggi, Verde and Servizi.
    /// </summary>
    public class csiCoefficienteTerritorioStiImm : csiObject
    {
        public csiCoefficienteTerritorioStiImm(csiComponent component) : base(component, 0) { }
        public csiCoefficienteTerritorioStiImm(csiComponent component, int index) : base(component, index) { }
        public csiCoefficienteTerritorioStiImm(csiComponent component, int index, bool bInit) : base(component, index) { }


        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Offers the four territory types for any property named Tipo that uses this
                // converter.
                if (context.PropertyDescriptor.Name == "Tipo") return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoCoefficiente);
                else return null;
            }
        }

        public static void checkCoeff(csiComponent component)
        {
            // Seeds thirteen defaults: four for Ambiente and three each for Parcheggi, Verde and
            // Servizi. The descriptions "ottimo", "medio" and "carente" recur under three types.
            // checkCoefficienteTerritorio looks up Descrizione and Tipo together, so each pair is
            // checked and added on its own.
            checkCoefficienteTerritorio(component, "di pregio", "Ambiente", 1.02);
            checkCoefficienteTerritorio(component, "buono", "Ambiente", 1.01);
            checkCoefficienteTerritorio(component, "normale", "Ambiente", 1.00);
            checkCoefficienteTerritorio(component, "degradato", "Ambiente", 0.98);

            checkCoefficienteTerritorio(component, "ottimo", "Parcheggi", 1.01);
            checkCoefficienteTerritorio(component, "medio", "Parcheggi", 1.00);
            checkCoefficienteTerritorio(component, "carente", "Parcheggi", 0.99);

            checkCoefficienteTerritorio(component, "ottimo", "Verde", 1.01);
            checkCoefficienteTerritorio(component, "medio", "Verde", 1.00);
            checkCoefficienteTerritorio(component, "carente", "Verde", 0.99);

            checkCoefficienteTerritorio(component, "ottimo", "Servizi", 1.01);
            checkCoefficienteTerritorio(component, "medio", "Servizi", 1.00);
            checkCoefficienteTerritorio(component, "carente", "Servizi", 0.99);
        }
        
        public override string objectName() { return "CoefficienteTerritorioStiImm"; }

        public override int csiType() { return 3054; }

        public override csiCheck getCheck(checkMode mode)
        {
            // Duplicates are counted by Descrizione alone, so on insert a description already used
            // under any Tipo is reported as taken. An empty Descrizione then fails in any mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", this.Descrizione) > 0) return csiCheck.getFalse("Descrizione già utilizzata");
            if (this.Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue();
        }
        
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 1038;
        }

        /// <summary>
        /// Same reverse lookup as the building version, on type code 3054. With the seeded
        /// defaults, ("Parcheggi", 1.01) returns "ottimo", while ("Ambiente", 0.97) returns "(non
        /// assegnato)" because no entry has that value.
        /// </summary>
        public static String getCoeffLabel(csiComponent component, String tipo, double value)
        {
            csiObject[] coeffs = component.getObjects(3054, "Tipo", tipo, "Valore", value.ToString(), false);
            if (coeffs != null && coeffs.Length > 0) return coeffs[0].getVarS("Descrizione");
            else return "(non assegnato)";
        }

        /// <summary>
        /// Creates the entry only when no object with this Descrizione and Tipo exists, in the same
        /// order as the building version: row first, then defaults, then Descrizione, Tipo and
        /// Valore. An existing entry is left as it is.
        /// </summary>
        public static void checkCoefficienteTerritorio(csiComponent component, String Descrizione, String Tipo, double value)
        {
            csiCoefficienteTerritorioStiImm cef = (csiCoefficienteTerritorioStiImm)component.getObject(3054, "Descrizione", Descrizione, "Tipo", Tipo);
            if (object.Equals(cef, null))
            {
                cef = new csiCoefficienteTerritorioStiImm(component);
                cef.createDataRow();
                cef.setDefault();
                cef.Descrizione = Descrizione;
                cef.Tipo = Tipo;
                cef.Valore = value;
                component.addNewObject(cef);
            }
        }
        
        private static String[] _ListofTipoCoefficiente = { "Ambiente", "Parcheggi", "Verde", "Servizi" };

        [System.ComponentModel.Description("Tipo di coefficiente")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Ambiente;Parcheggi;Verde;Servizi")]
        public System.String Tipo
        {
            get 
            { 
                // An unknown or empty stored value reads as "Ambiente", the first list entry.
                String Tipo = getVarS("Tipo");
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                {
                    if (_ListofTipoCoefficiente[i-1] == Tipo) return Tipo;
                }
                return _ListofTipoCoefficiente[0]; 
            }
            set 
            { 
                // Only exact matches are stored. For example, "Verde" is written, while "verde"
                // leaves the old value in place.
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                {
                    if (_ListofTipoCoefficiente[i-1] == value) setVar("Tipo", _ListofTipoCoefficiente[i-1]);
                }
            }
        }
        
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public System.String Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [System.ComponentModel.Description("Valore")]
        [System.ComponentModel.Category("A) Generale")]
        [Range("]0;2]")]
        public double Valore
        {
            get { return getVarD("Valore"); }
            // Same ]0;2] check as the building coefficient. Every seeded value, from 0.98 to 1.02,
            // passes it.
            set { if (checkRange("Valore", value)) setVar("Valore", value); else showRange("Valore"); }
        }
    }
}
