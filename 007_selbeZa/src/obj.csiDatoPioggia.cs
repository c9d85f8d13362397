/*
 * Defines a rainfall record (type 5041) that belongs to a rain-gauge station object (type 5012),
 * matched through the station's "Nome". The record holds a date, a time string and an intensity
 * `i` in mm/h, all stored with setVar and read back with the getVar methods. `init` fills a static
 * list of station names that every instance shares. The nested converter offers that list as the
 * only allowed values for `Stazione`. The static `add` builds a record in a fixed order (data row,
 * defaults, fields) and only then registers it with the component.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDatoEventoPioggia : csiObject
    { 
        //#####################################################################################################################

        #region Constructors and Destructors...

        //=========================================================================================
        public csiDatoEventoPioggia(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Unlike the single-argument constructor, this one calls init, so the shared station list
        /// is refreshed from the component.
        /// </summary>
        public csiDatoEventoPioggia(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDatoEventoPioggia(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // The station list is rebuilt only when bInit is true; otherwise the list left by an
            // earlier init is used.
            if (bInit) init();
        }
        //=========================================================================================
        public override void setDefault()
        {
            // Base defaults are applied first, then the station is taken from the component's
            // current type-5012 object; if there is none, Stazione keeps whatever the base
            // defaults left.
            base.setDefault();
            //Default: Inserisci la stazione pluviometrica corrente
            var pio = component.getCurrentObject2(5012);
            if (pio != null)
                setVar("Stazione", pio.getVarS("Nome"));
        }
        public override void init()
        {
             base.init();
            // The list is static, so each init overwrites it for every instance; it is rebuilt
            // from the "Nome" field of all type-5012 objects in the component.
            _ListofStazioni = component.fillStringList(_ListofStazioni, 5012, "Nome", false);
        }
        //=========================================================================================
        public override string objectName()
        {
            return "DatoEventoPioggia";
        }
        public override int csiType()
        {
            return 5041;
        }
        public override int getIcon(int mode)
        {
            return 85;
        }
        //=========================================================================================
        public override int csiParent()                                 // Ritorna il TIPO dell'object di RIFERIMENTO (esterno alla lista)
        {
            // 5012 is the same station type used in setDefault and init; csiParentRelation pairs
            // this record's "Stazione" field with the parent's "Nome".
            return 5012;
        }
        public override string[] csiParentRelation()                    // Ritorna il NOME dell'object di RIFERIMENTO (esterno alla lista)
        {
            return new string[] { "Stazione", "Nome" };
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Every record is reported as valid, whatever the check mode.
            return csiCheck.getTrue();
        }

        //#####################################################################################################################
        // METODI STATICI

        public static csiDatoEventoPioggia add(csiComponent component, string stazione, DateTime data, string orario, double i)
        {
            // creazione di un nuovo object con le caratteristiche base dell'object
            csiDatoEventoPioggia s = new csiDatoEventoPioggia(component);       // crea l'object vuoto
            // The data row is created before setDefault and the setters run, because they all
            // store their values through setVar.
            s.createDataRow();
            s.setDefault();      // setta i default

            // I tre attributi necessari
            s.setVar("Stazione", stazione);                                          // 3 Impostazioni necessarie prima dell'inserimento
            // The station passed in has just replaced the one chosen by setDefault; it is written
            // with setVar because the Stazione property has no setter.
            s.Data = data;
            s.Orario = orario;
            s.i = i;
            // The record is handed to the component only after all its fields are set.
            component.addNewObject(s);

            return s;
        }

        //#####################################################################################################################
        //#####################################################################################################################
        //#####################################################################################################################

        #endregion

        //#####################################################################################################################
        #region PROPERTY...
        //=========================================================================================
        // Converte i dati enumerativi dell'object

        public static string[] _ListofStazioni;

        private const string catGenerale = "A) Generale";

        /// <summary>
        /// Returning true from both Supported and Exclusive makes the property grid show a
        /// drop-down and reject typed values.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)               // TRUE sono dati enumerativi (la proprietà deve avere il converter)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)               // TRUE evita l'editing con l'inserimento dell'utente
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)     // creazzione HELP degli array enumerativi
            {
                if (context.PropertyDescriptor.Name.Equals("Stazione"))
                {
                    // The drop-down wraps the list left by the most recent init on any instance.
                    return new StandardValuesCollection(_ListofStazioni);
                }
                return null;
            }
        }

        [Description("Stazione")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Stazione.Nome")]
        public string Stazione
        {
            // The first station name is the fallback when no value is stored; element 0 is read on
            // every call, so the list must already be filled and non-empty.
            get { return getCheckString("Stazione", _ListofStazioni[0]); }
        }

        [Description("Data")]
        [Category(catGenerale)]
        [Position(1, -1)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        [Description("Orario")]
        [Category(catGenerale)]
        [Position(1, -1)]
        public string Orario
        {
            get { return getVarS("Orario"); }
            set { setVar("Orario", value); }
        }

        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Description("intensità di pioggia")]
        [Category(catGenerale)]
        public double i
        {
            // Intensity is stored as a double under the key "i"; the SdM attribute tags it as
            // mm/h.
            get { return getVarD("i"); }
            set { setVar("i", value); }
        }
    }
    #endregion
}
//#####################################################################################################################
