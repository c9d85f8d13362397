/*
 * Models a typology category made of a Descrizione key, the Elemento it applies to and a Rischi
 * text, all kept in the object's data fields through getVarS/setVar. setDefault copies values from
 * the component's object for this type, then picks the first key of zenlelixTipologia.elementi as
 * Elemento. In the property grid, Elemento is edited through a private converter whose exclusive
 * dropdown lists those same keys. getCheck rejects an empty Descrizione and, on insert, a
 * Descrizione the component already holds.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Categoria tipologia.
    /// </summary>
    public class zenlelixCategoriaTipologia : zenlelixObject
    {
        /// <summary>
        /// Order matters here: base defaults come first, then the copied values, and then Elemento
        /// is overwritten with the first dictionary key. The copied Elemento therefore survives
        /// only when elementi is null or empty.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Copies Descrizione and Elemento from the object the component returns for this type
            // code; copyFrom casts it, so that object must be a zenlelixCategoriaTipologia.
            copyFrom(this.component.getObject(zenlelixType()));

            // inizializza la proprieta Elemento (spesso necessaria)
            if (zenlelixTipologia.elementi != null && zenlelixTipologia.elementi.Keys.Count > 0)
            {
               // A Keys collection has no indexer, so the loop takes the first key in enumeration
               // order and breaks at once.
               foreach(string key in zenlelixTipologia.elementi.Keys)
               {
                   Elemento = key;
                   break;
               }
            }
                
        }

        #region zenlelixCategoriaTipologia implementation

        #region zenlelixCategoriaTipologia constructors
        public zenlelixCategoriaTipologia(zenlelixComponent component) : base(component, 0) { }

        public zenlelixCategoriaTipologia(zenlelixComponent component, int index) : base(component, index) { }
        #endregion

        #region zenlelixCategoriaTipologia properties (objectName,objectListName,zenlelixType,getPropKeyName,getIcon,setDefaults)
        /// <summary>
        /// reinterpretazione del nome
        /// </summary>
        public override string objectName() { return "CategoriaTipologia"; }

        /// <summary>
        /// reinterpretazione del nome delle istanze
        /// </summary>
        public override string objectListName() { return "Categorie Tipologia"; }

        /// <summary>
        /// reinterpretazione del tipo
        /// </summary>
        public override int zenlelixType() { return (int)zenlelixObjectTypes.zenlelixCategoriaTipologia; }

        /// <summary>
        /// reinterpretazione del valore per differenziare le istanze
        /// </summary>
        /// <returns></returns>
        public override string getPropKeyName() { return "Descrizione"; }

        /// <summary>
        /// reinterpretazione del valore per l'accesso all'icona
        /// </summary>
        public override int getIcon(int mode) { return 1037; }
        #endregion

        #region zenlelixCategoriaTipologia general methods (check,copyFrom,toString)	
        /// <summary>
        /// reinterpretazione del metodo per la copia degli oggetti
        /// </summary>
        /// <param name="zenlelixObj"></param>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // Rischi is not among the copied fields, so it keeps its own value.
            zenlelixCategoriaTipologia tmp = (zenlelixCategoriaTipologia)zenlelixObj;
            Descrizione = tmp.Descrizione;
            Elemento = tmp.Elemento;
        }

        /// <summary>
        /// reinterpretazione del metodo per il controllo della validità dell'istanza
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // Applies the same two rules as the other category types: a duplicate Descrizione is
            // rejected only on insert, and an empty Descrizione in every mode. Elemento and Rischi
            // are not checked.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            else
                return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// reinterpretazione del metodo per la stringa informativa
        /// </summary>
        public override string ToString()
        {
            return Descrizione;
        }
        #endregion

        #region staic methods
        /// <summary>
        /// Unlike the price-list category's add, this does not look up an existing object, so each
        /// call adds a new instance.
        /// </summary>
        public static zenlelixCategoriaTipologia add(zenlelixComponent component, string Descrizione, string Elemento)
        {
            zenlelixCategoriaTipologia el = new zenlelixCategoriaTipologia(component);
            el.createDataRow();
            el.setDefault();
            el.Descrizione = Descrizione;
            // Assigned after setDefault, so the caller's Elemento wins over the first dictionary
            // key chosen there.
            el.Elemento = Elemento;
            component.addNewObject(el);
            return el;
        }
        #endregion

        #region zenlelixCategoriaTipologia specific properties

        /// <summary>
        /// Descrizione
        /// </summary>
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return (string)getVarS("Descrizione"); }
            set
            {
                setVar("Descrizione", value);
            }
        }

        /// <summary>
        /// Elemento
        /// </summary>
        [Description("Definisce il tipo di elemento a cui è applicabile la tipologia")]
        [DisplayName("Applicabile a")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Elemento
        {
            // "(non assegnato)" is passed to getCheckString as the fallback text. It is not one of
            // the dropdown values unless elementi happens to contain that key.
            get { return getCheckString("Elemento", "(non assegnato)"); }
            set
            {
                setVar("Elemento", value);
            }
        }

        /// <summary>
        /// Rischi
        /// </summary>
        [Description("Rischi")]
        public string Rischi
        {
            // Rischi has no Category attribute, so the property grid shows it in its default
            // category rather than under "A) Generale".
            get { return (string)getVarS("Rischi"); }
            set
            {
                setVar("Rischi", value);
            }
        }

        // convertitore per tipo di elemento
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// This and GetStandardValuesExclusive both return true, so the grid shows a dropdown
            /// and accepts only the listed values.
            /// </summary>
            public override bool GetStandardValuesSupported(
               System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(
                System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// The property name is tested because the converter is chosen per property by
            /// attribute. Any name other than Elemento gets null, meaning no standard values.
            /// </summary>
            public override TypeConverter.StandardValuesCollection
               GetStandardValues(
                  System.ComponentModel.ITypeDescriptorContext context)
            {
                // The dropdown lists the keys of zenlelixTipologia.elementi and is exclusive, so
                // only those keys can be typed in the grid.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new StandardValuesCollection(zenlelixTipologia.elementi.Keys);
                else
                    return null;
            }
        }

        #endregion

        #endregion
    }
}
