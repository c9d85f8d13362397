/*
 * Models a price analysis for one article (object type 132), whose cost totals come from the
 * type-133 entry rows that share its Articolo. init calls update, which fills Costi and
 * CostiManodopera from component statistics. The amount getters then build the price from those
 * stored costs and the editable percentages, recomputing on every read. getCommands exposes two
 * commands whose cmd values 1 and 2 match the cases in ExecuteAction. Those cases either open this
 * article's entry list with a prefilled default entry or open the property view. The nested
 * converter supplies the fixed unit choices for UnMisura.
 */
namespace selbeZa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;

    public class zenlelixAnalisiPrezzo : zenlelixObject
    {
        public zenlelixAnalisiPrezzo(zenlelixComponent component) : base(component, 0)
        {

        }

        public zenlelixAnalisiPrezzo(zenlelixComponent component, int index) : base(component, index)
        {

        } 

        /// <summary>
        /// Only this constructor can run init, and so update, at construction; the other two leave
        /// Costi and CostiManodopera unrefreshed until init is called.
        /// </summary>
        public zenlelixAnalisiPrezzo(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) 
                init(); 
        }

        public override void setDefault()
        {
            base.setDefault();
            // Starting percentages are 15% general expenses, 10% profit and 1% safety charges;
            // they survive the copyFrom below because it copies only Articolo.
            SpeseGenerali = 15;
            Utile = 10;
            Sicurezza = 1;
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
        {
            base.init();
            update();
        }

        public override string objectName()
        {
            return "AnalisiPrezzo";
        }

        public override string objectListName()
        {
            return "Analisi Prezzi";
        }

        public override int zenlelixType()
        {
            return 132;
        }

        public override int getIcon(int mode)
        {
            return 1120;
        }

        /// <summary>
        /// Copies just Articolo; the cast throws InvalidCastException if the argument is a
        /// different zenlelixObject subclass.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixAnalisiPrezzo o1 = (zenlelixAnalisiPrezzo)zenlelixObj;
            this.Articolo = o1.Articolo;
            return;
        }

        public override void setPrintObjectOption(int mode, zenlelixPrintDocument print)
        {
            // Limits printing to type-133 rows with this Articolo, treating null as empty and
            // doubling single quotes, so an Articolo of dell'arte becomes the filter
            // Articolo='dell''arte'.
            print.AddBaseFilter(133, "Articolo='" + (Articolo ?? "").Replace("'", "''") + "'");
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            // On insert, any existing type-132 row with the same Articolo rejects the record; the
            // empty-name check after it applies in every mode.
            if ((mode == checkMode.insert) && (component.getDataCount(zenlelixType(),"Articolo", Articolo) > 0))
            {
                return zenlelixCheck.getFalse("Nome articolo già utilizzato");
            } 
            if(Articolo.Equals(""))
            {
                return zenlelixCheck.getFalse("Articolo non assegnato");
            }
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// Refreshes the two stored totals the price getters depend on, each time reading element 1
        /// of the returned array. Both queries cover type-133 rows with this Articolo, and the
        /// second narrows them to category Manodopera. A null result leaves the previous stored
        /// value as it was.
        /// </summary>
        public void update()
        {
            double[] data = component.getStatisticData(133, "Importo", "Articolo", Articolo);
            if (!(data == null))
                setVar("Costi", data[1]);
            data = component.getStatisticData(133, "Importo", "Articolo", Articolo, "Categoria", "Manodopera");
            if (!(data == null))
                setVar("CostiManodopera", data[1]);
        }



        /// <summary>
        /// Builds two commands keyed by title, so the titles must stay distinct or Dictionary.Add
        /// throws. Proprietà carries cmd 2 and only the list-view flag; Visualizza analisi carries
        /// cmd 1 and both view flags.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> l1 = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand c1 = new zenlelixActionCommand(component, this);
            c1.bSend2obj = true;
            c1.cmd = 2;
            c1.ot_type = zenlelixType();
            c1.objID = ID;
            c1.bDataListView = true;
            c1.icon = 14;
            c1.title = "Proprietà";
            l1.Add(c1.title, c1);
            c1 = new zenlelixActionCommand(component, this);
            c1.bSend2obj = true;
            c1.cmd = 1;
            c1.ot_type = zenlelixType();
            c1.objID = ID;
            c1.bDataEditView = true;
            c1.bDataListView = true;
            c1.icon = 264;
            c1.title = "Visualizza analisi";
            l1.Add(c1.title, c1);
            return l1;
        }

        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch(action)
            {
                case 1:
                    // For index 0 both actions report success without doing anything.
                    if (index == 0) 
                        return true;
                    zenlelixVoceAnalisiPrezzo o1 = (zenlelixVoceAnalisiPrezzo)component.getObject(133);
                    if (!object.Equals(o1, null))
                    {
                        // Prepares the default for new entries. setDefault must run before
                        // Articolo is assigned because its copyFrom overwrites Articolo from the
                        // component's type-133 object; in the other order this article's name
                        // would be lost.
                        o1.createDataRow(false);
                        o1.init();
                        o1.setDefault();
                        o1.Articolo = Articolo;
                        component.setDefaultObject(o1);
                    }
                    // Makes this analysis the current type-132 object before switching to the
                    // type-133 list titled Voci analisi.
                    component.setCurrentObject(132, index);
                    zenlelixActionCommand c1 = new zenlelixActionCommand(component, this);
                    c1.cmd = 1;
                    c1.title = "Voci analisi";
                    c1.ot_type = 133;
                    component.switchCommand(c1);
                    return true;
                case 2: 
                    if (index == 0) 
                        return true;
                    // Switches to command 6 for this object's type and ID, titled Proprietà.
                    c1 = new zenlelixActionCommand(component, this);
                    c1.cmd = 6;
                    c1.ot_type = zenlelixType();
                    c1.objID = ID;
                    c1.title = "Proprietà";
                    c1.icon = 14;
                    component.switchCommand(c1);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Turns UnMisura into a drop-down limited to the entries of Prezzi._UnMisura; for any
        /// other property GetStandardValues returns null.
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
                if (context.PropertyDescriptor.Name.Equals("UnMisura"))
                {
                    return new TypeConverter.StandardValuesCollection(Prezzi._UnMisura);
                }
                return null;
            }
        }

        [Browsable(false), Description("Tariffa elenco prezzi"), Category("A) Generale")]
        public string Tariffa
        {
            get
            {
                return getVarS("Tariffa");
            }
            set
            {
                setVar("Tariffa", value);
            }
        }

        [Description("Articolo elenco prezzi"), Category("A) Generale")]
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

        [Description("Analisi disabilitata"), Category("A) Generale"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get
            {
                return getVarB("Disabilitato");
            }
            set
            {
                setVar("Disabilitato", value);
            }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [DisplayName("Unità di misura"), Description("Unità di misura"), TypeConverter(typeof(zenlelixAnalisiPrezzo.objStringConverter)), Category("A) Generale")]
        public string UnMisura
        {
            get
            {
                // Passes the first entry of Prezzi._UnMisura, the same list the converter offers,
                // as the fallback.
                return getCheckString("UnMisura", Prezzi._UnMisura[0]);
            }
            set
            {
                setVar("UnMisura", value);
            }
        }

        [DisplayName("% spese generali"), Description("Spese generali [%]"), Category("A) Generale")]
        public double SpeseGenerali 
        { 
            get
            {
                return getVarD("SpeseGenerali"); 
            }
            set
            {
                setVar("SpeseGenerali", value);
            }  
        }

        [DisplayName("% utile"), Description("Utile d'impresa [%]"), Category("A) Generale")]
        public double Utile
        {
            get
            {
                return getVarD("Utile");
            }
            set
            {
                setVar("Utile", value);
            }
        }

        [DisplayName("% oneri per la sicurezza"), Description("Oneri di sicurezza [%]"), Category("A) Generale")]
        public double Sicurezza
        {
            get
            {
                return getVarD("Sicurezza");
            }
            set
            {
                setVar("Sicurezza", value);
            }
        }

        /// <summary>
        /// Read-only; in this class its stored value changes only through update.
        /// </summary>
        [Description("Costi"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter)), Position(7, 7, 7)]
        public double Costi
        {
            get
            {
                return getVarD("Costi");
            }
        }

        [Browsable(false), Description("Costi della manodopera"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CostiManodopera
        {
            get
            {
                return getVarD("CostiManodopera");
            }
        }

        /// <summary>
        /// Each amount getter below recomputes from Costi and the percentages on every read and
        /// returns its result through setVarD. In the running example, Costi 1000 at 15% gives 150.
        /// </summary>
        [DisplayName("Spese generali"), Description("Importo spese generali"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ImportoSpeseGenerali
        {
            get
            {
                return setVarD("ImportoSpeseGenerali", Costi*SpeseGenerali/100.0);
            }
        }

        /// <summary>
        /// Profit is charged on costs plus general expenses: (1000 + 150) * 10 / 100 = 115.
        /// </summary>
        [DisplayName("Utile"), Description("Importo utile"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ImportoUtile
        {
            get
            {
                return setVarD("ImportoUtile", (Costi+ImportoSpeseGenerali)*Utile/100);
            }
        }

        /// <summary>
        /// Safety charges are a percentage of the finished Prezzo and are not added into it: 1265 *
        /// 1 / 100 = 12.65.
        /// </summary>
        [DisplayName("Oneri sicurezza"), Description("Importo oneri per la sicurezza"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ImportoSicurezza
        {
            get
            {
                return setVarD("ImportoSicurezza", Prezzo * Sicurezza / 100.0);
            }
        }

        /// <summary>
        /// Labour share of costs in percent, so 300 of 1000 gives 30. With Costi zero the double
        /// division yields NaN or infinity instead of throwing.
        /// </summary>
        [DisplayName("% manodopera"), Description("Incidenza della manodopera [%]"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double IncidenzaManodopera
        {
            get
            {
                return setVarD("IncidenzaManodopera", CostiManodopera/Costi*100);
            }
        }

        /// <summary>
        /// 150 + 115 = 265 in the running example.
        /// </summary>
        [Browsable(false), Description("Importo Spese generali + utile"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ImportoSPU
        {
            get
            {
                return setVarD("ImportoSPU", ImportoSpeseGenerali + ImportoUtile);
            }
        }

        /// <summary>
        /// 1000 + 265 = 1265. Reading this runs the whole chain again, computing
        /// ImportoSpeseGenerali twice.
        /// </summary>
        [Description("Prezzo"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Prezzo
        {
            get
            {
                return setVarD("Prezzo", Costi + ImportoSPU);
            }
        }

        [DisplayName("Quantità prevista"), Description("Quantità prevista nel computo necessaria per la simulazione"), Category("A) Generale")]
        public double Qta
        {
            get
            {
                return getVarD("Qta");
            }
            set
            {
                setVar("Qta", value);
            }
        }

        /// <summary>
        /// Qta 2 at Prezzo 1265 gives 2530.
        /// </summary>
        [DisplayName("Importo previsto"), Description("Importo previsto nel computo necessario per la simulazione"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Importo
        {
            get
            {
                return setVarD("Importo", Qta * Prezzo);
            }
        }
    }

}
