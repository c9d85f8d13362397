/*
 * Defines csiPrestazione, a service record attached to an incarico: csiParent names type 344, and
 * csiParentRelation links this object's Incarico value to Num. init refreshes two static lists:
 * _ListofIncarichi, filled by fillStringList for type 339 and field Num, and
 * _ListofTipoPrestazione, built from the rows that getDataTable(341) returns. The nested
 * objStringConverter offers those lists, and csiComponent._ListofAnagrafica, as closed drop-downs.
 * Because the lists are static, each init call replaces them for all instances.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiPrestazione : csiObject
    {
        /// <summary>
        /// Leaves init, and with it the static lists, untouched.
        /// </summary>
        public csiPrestazione(csiComponent component) : base(component) { }
        public csiPrestazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiPrestazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            // Unlike csiIncarico.init, this override makes no base.init call.
            component.updateAnagrafica("Nominativo", false);

            // 339 is the code csiIncarico.csiType returns; the list is rebuilt with field name
            // "Num", matching the RefKey on Incarico.
            _ListofIncarichi = component.fillStringList(_ListofIncarichi, 339, "Num");

            System.Data.DataTable dtbl = component.getDataTable(341);
            // When no table comes back, _ListofTipoPrestazione keeps the array from an earlier
            // call, or stays null.
            if (!Object.Equals(dtbl, null))
            {
                _ListofTipoPrestazione = new string[dtbl.Rows.Count];
                // i runs from 1 to Count and indexes with i - 1, filling slots 0 to Count-1; a
                // table with no rows gives an empty array. Columns PrestazioneBase "A" and Opera
                // "B" give the entry "A di B"; a DBNull cell makes the string cast throw.
                for (int i = 1; i <= dtbl.Rows.Count; i++)
                {
                    _ListofTipoPrestazione[i - 1] = (string)dtbl.Rows[i - 1]["PrestazioneBase"] + " di " + (string)dtbl.Rows[i - 1]["Opera"];
                }
            }
        }
        public override string objectName()
        {
            return "Prestazione";
        }
        public override int csiType()
        {
            return 340;
        }
        public override int csiParent()
        {
            // 344 is the type code of csiIncaricoParziale.
            return 344;
        }
        public override string[] csiParentRelation()
        {
            // Pairs this object's Incarico property with the Num field, the same link that
            // RefKey(2, "Incarico.Num") declares.
            string[] pr = { "Incarico", "Num" };
            return pr;
        }
        public override int getIcon(int mode)
        {
            return 264;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        [Description("Incarico"), Category("A) Generale"), RefKey(2, "Incarico.Num"), TypeConverter(typeof(objStringConverter))]
        public string Incarico
        {
            // If init has not filled the list, or it is empty, the getter returns an empty string
            // and never calls getCheckString.
            get { if (_ListofIncarichi != null && _ListofIncarichi.Length > 0) return getCheckString("Incarico", _ListofIncarichi[0]); else return ""; }
            set { setVar("Incarico", value); }
        }

        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Tipo di prestazione"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string TipoPrestazione
        {
            // Read with getVarS, so unlike Incarico it gets no first-entry argument from its list.
            get { return getVarS("TipoPrestazione"); }
            set { setVar("TipoPrestazione", value); }
        }

        [Description("Soggetto che ha svolto la prestazione (anche se non in qualità di titolare dell’incarico)"), Category("A) Generale"), RefKey(2, "Anagrafica.Nominativo"), TypeConverter(typeof(objStringConverter))]
        public string Esecutore
        {
            get { return getVarS("Esecutore"); }
            set { setVar("Esecutore", value); }
        }
        [Description("Importo"), Category("A) Generale")]
        public double Importo
        {
            get { return getVarD("Importo"); }
            set { setVar("Importo", value); }
        }

        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), Description("Data iniziale"), Category("A) Generale")]
        public DateTime DataIni
        {
            get { return getVarDateTime("DataIni"); }
            set { setVar("DataIni", value); }
        }

        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), Description("Data finale"), Category("A) Generale")]
        public DateTime DataFin
        {
            get { return getVarDateTime("DataFin"); }
            set { setVar("DataFin", value); }
        }

        [Description("Percentuale svolta (qualora la prestazione non abbia data fine  perché ancora in corso)"), Category("A) Generale")]
        public double PercSvolta
        {
            get { return getVarD("PercSvolta"); }
            set { setVar("PercSvolta", value); }
        }

        [Description("Percentuale di pertinenza (es. per prestazioni svolte in qualità di Collaboratore o Associato)"), Category("A) Generale")]
        public double PercPertinenza
        {
            get { return getVarD("PercPertinenza"); }
            set { setVar("PercPertinenza", value); }
        }

        /// <summary>
        /// Only init fills these, so they stay null until some instance has run it.
        /// </summary>
        public static string[] _ListofIncarichi;
        public static string[] _ListofTipoPrestazione;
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
                // Esecutore uses the shared anagrafica list, while Incarico and TipoPrestazione
                // use whatever arrays init last stored.
                if (context.PropertyDescriptor.ComponentType.Name == "csiPrestazione")
                {
                    if (context.PropertyDescriptor.Name == "Esecutore")
                    {
                        return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                    }
                    if (context.PropertyDescriptor.Name == "Incarico")
                    {
                        return new StandardValuesCollection(_ListofIncarichi);
                    }
                    if (context.PropertyDescriptor.Name == "TipoPrestazione")
                    {
                        return new StandardValuesCollection(_ListofTipoPrestazione);
                    }
                }
                return null;
            }
        }
    }
}
