/*
 * Represents one entry of a price analysis (type 133), linked to its type-132 parent by matching
 * Articolo values and tying a quantity to an elementary price (type 131). The parent's update
 * queries statistics on the Importo field of these rows, and its Costi is derived from that. Most
 * displayed values are not kept independently; each read resolves PrezzoElementare from its stored
 * name and takes unit, category and price from it. init refreshes two static name lists, shared by
 * every instance, which the nested converter offers as fixed choices.
 */
namespace selbeZa
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;

    public class zenlelixVoceAnalisiPrezzo : zenlelixObject
    {

        /// <summary>
        /// Both lists are static, so all instances share them and every init call replaces them;
        /// they stay null until the first init.
        /// </summary>
        public static string[] _ListofPrezzi = null;
        public static string[] _ListofAnalisi = null;


        public zenlelixVoceAnalisiPrezzo(zenlelixComponent component) : base(component, 0)
        {

        }

        /// <summary>
        /// Unlike the parent analysis class, this two-argument constructor always runs init,
        /// refreshing the shared lists.
        /// </summary>
        public zenlelixVoceAnalisiPrezzo(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixVoceAnalisiPrezzo(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }


        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
        }


        public override void init()
        {
            base.init();
            // The current arrays are passed in and replaced by the results: analysis Articolo
            // names from type 132 and elementary price descriptions from type 131.
            _ListofAnalisi = component.fillStringList(_ListofAnalisi, 132, "Articolo", false);
            _ListofPrezzi = component.fillStringList(_ListofPrezzi, 131, "Descrizione", false);
        }

        public override string objectName()
        {
            return "VoceAnalisiPrezzo";
        }

        public override string objectListName()
        {
            return "VociAnalisiPrezzo";
        }

        public override int zenlelixType()
        {
            return 133;
        }

        public override int zenlelixParent()
        {
            return 132;
        }

        /// <summary>
        /// Parent and child are related by equal Articolo values on both sides.
        /// </summary>
        public override string[] zenlelixParentRelation()
        {
            return new string[] { "Articolo", "Articolo" };
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override int getArchivioMode(string key)
        {
            // Keys beginning with PrezzoElementare use the component's dbmPrezzi mode; every other
            // key gets 0.
            if(key.StartsWith("PrezzoElementare"))
                return component.dbmPrezzi;
            return 0;
        }


        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixVoceAnalisiPrezzo o1 = (zenlelixVoceAnalisiPrezzo)zenlelixObj;
            this.Articolo = o1.Articolo;
            this.Quantità = o1.Quantità;
            // Copies the stored name string rather than reading the PrezzoElementare property,
            // whose getter would run a lookup and rewrite the value.
            setVar("PrezzoElementare", o1.getVarS("PrezzoElementare"));
        }

        /// <summary>
        /// Drop-down lists limited to the shared static arrays: analysis names for Articolo,
        /// elementary price descriptions for PrezzoElementare, and null for any other property.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            // Methods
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
                if (context.PropertyDescriptor.Name.Equals("Articolo"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofAnalisi);
                }
                if (context.PropertyDescriptor.Name.Equals("PrezzoElementare"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofPrezzi);
                }
                return null;
            }
        }

        [Browsable(false), Description("Articolo"), Category("A) Generale"), TypeConverter(typeof(zenlelixVoceAnalisiPrezzo.objStringConverter))]
        public string Articolo
        {
            get
            {
                return getVarS("Articolo");
            }
            set
            {
                setVar("Articolo", value);
            }
        }

        [Browsable(false), Description("Articolo del prezzo elementare"), Category("A) Generale"), Position(0, -1)]
        public string ArticoloPE
        {
            get
            {
                return setVarS("ArticoloPE", PrezzoElementare.Articolo);
            }
        }


        [Description("Categoria"), Category("A) Generale")]
        public string Categoria
        {
            get
            {
                // Each PrezzoElementare read repeats the lookup, so this getter resolves it twice.
                if (!object.Equals(PrezzoElementare, null))
                    return setVarS("Categoria", PrezzoElementare.Categoria);
                else return setVarS("Categoria", "(non assegnato)");
            }
        }

        [Editor(typeof(edsSelectObjectEditor), typeof(UITypeEditor)), TypeConverter(typeof(ExpandableObjectConverter)), DisplayName("Prezzo elementare"), Description("Prezzo elementare"), Category("A) Generale")]
        public zenlelixPrezzoElementare PrezzoElementare
        {
            get
            {
                zenlelixPrezzoElementare o1;
                string s1 = getVarS("PrezzoElementare");
                // An empty, "0" or "(non assegnato)" name selects the type-131 object at index 1;
                // any other name is looked up by Descrizione.
                if (s1.Equals("") || s1.Equals("0") || s1.Equals("(non assegnato)"))
                {
                    o1 = (zenlelixPrezzoElementare)component.getObject(131, 1);
                }
                else
                {
                    o1 = (zenlelixPrezzoElementare)component.getObject(131,"Descrizione", s1);
                }
                // Writes the resolved object's name back, so the stored value matches the object
                // actually returned.
                setVar("PrezzoElementare", o1.getName());
                return o1;
            }
            set
            {
                // A null assignment is ignored; otherwise Descrizione is overwritten with the same
                // name.
                if (!object.Equals(value, null))
                {
                    setVar("PrezzoElementare", value.getName());
                    Descrizione = value.getName();
                }
            }
        }

        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                // A stored "0" is replaced by the elementary price's name before it is returned.
                if(getVarS("Descrizione").Equals("0"))
                {
                    setVar("Descrizione", PrezzoElementare.getName());
                }
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [DisplayName("Unità di misura"), Description("Unità di misura"), Category("A) Generale")]
        public string UnMisura
        {
            get
            {
                if (!object.Equals(PrezzoElementare, null))
                    return setVarS("UnMisura", PrezzoElementare.UnMisura);
                else return setVarS("UnMisura", Prezzi._UnMisura[0]);
            }
        }

        [Description("Quantità"), Category("A) Generale")]
        public double Quantità
        {
            get
            {
                return getVarD("Quantità");
            }
            set
            {
                setVar("Quantità", value);
            }
        }

        [Description("Prezzo"), Category("A) Generale")]
        public double Prezzo
        {
            get
            {
                return setVarD("Prezzo", PrezzoElementare.Prezzo);
            }
        }

        [Description("Importo"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Importo
        {
            get
            {
                // Uses the elementary price directly rather than the Prezzo property; Quantità 3
                // at 12.5 gives 37.5.
                return setVarD("Importo", Quantità * PrezzoElementare.Prezzo);
            }
        }
    }

}
