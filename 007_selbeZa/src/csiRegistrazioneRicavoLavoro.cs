/*
 * Stores one dated income record per object of type 643: date, kind (invoicing or payment), amount
 * and a free-text reference. add creates and registers a payment record in one step. getRicavi
 * collects every such record into a day-indexed series of amounts for one kind, either per record
 * or as a running total. objStringConverter limits Tipo to the two kinds in _ListofTipo.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiRegistrazioneRicavoLavoro : csiObject
    {
        #region Metodi d'inizializzazione dei dati
        public csiRegistrazioneRicavoLavoro(csiComponent component) : base(component, 0) { }
        public csiRegistrazioneRicavoLavoro(csiComponent component, int index) : base(component, index) { init(); }
        public csiRegistrazioneRicavoLavoro(csiComponent component, int index, bool bInit) : base(component, index) {  if (bInit) init(); }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public static csiRegistrazioneRicavoLavoro add(csiComponent component, DateTime data, double importo)
        {
            // The steps run in order: the data row is created and defaults are set before the
            // fields are assigned, and only then is the object handed to the component. Tipo is
            // always set to the payment kind.
            csiRegistrazioneRicavoLavoro ricavo = new csiRegistrazioneRicavoLavoro(component, 0);
            ricavo.createDataRow();
            ricavo.setDefault();
            ricavo.Data = data;
            ricavo.Tipo = csiT.pagamento;
            ricavo.Importo = importo;
            component.addNewObject(ricavo);
            return ricavo;
        }
        #region la parte obbligatoria
        public override int csiType()
        {
            return 643;
        }
        public override string objectName() { return "RegistrazioneRicavoLavoro"; }
        public override int getIcon(int mode)
        {
            return 118;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // Reports a true check in every mode.
            return csiCheck.getTrue();
        }
        #endregion la parte obbligatoria
        #endregion Metodi d'inizializzazione dei dati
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
                // Any property whose name starts with the Tipo key gets the two kinds.
                if (context.PropertyDescriptor.Name.StartsWith(csiT.Tipo))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }
        public static string[] _ListofTipo = new string[] { csiT.fatturazione, csiT.pagamento };
        public static (int, double)[] getRicavi(csiComponent component, bool bPagati, bool bProgressivo, DateTime start)
        {
            // Returns null when the component holds no objects of type 643.
            var objs = component.getObjects(643);
            if (Equals(objs, null) || objs.Length == 0)
                return null;
            var result = new (int, double)[objs.Length];
            double sum = 0;
            for (int i = 1; i <= objs.Length; i++)
            {
                var obj = objs[i - 1] as csiRegistrazioneRicavoLavoro;
                // Day offset from start; dates before start give negative values.
                result[i - 1].Item1 = (obj.Data - start).Days;
                // Records of the other kind stay in the array with amount 0, so every record keeps
                // its day slot.
                if (bPagati)
                {
                    if (obj.Tipo == csiT.pagamento)
                        sum = obj.Importo;
                    else
                        sum = 0.0;
                }
                else
                {
                    if (obj.Tipo == csiT.fatturazione)
                        sum = obj.Importo;
                    else
                        sum = 0.0;
                }
                result[i - 1].Item2 = sum;
            }
            // Tuples sort by day first and by amount second, so records on the same day are
            // ordered by amount.
            Array.Sort(result);
            if (bProgressivo)
            {
                // Builds a running total. The loop walks from the last entry down to the second,
                // and each entry adds the amounts of all earlier entries. Because the loop runs
                // backward, those earlier amounts are still the originals. For example, 10, 0, 5
                // becomes 10, 10, 15. The work grows with the square of the count.
                for (int i = result.Length; i > 1; i--)
                {
                    for (int j = 1; j < i; j++)
                        result[i - 1].Item2 += result[j - 1].Item2;
                }
            }
            return result;
        }
        #region gestione modificatore 'catRicavoLavoro'.
        [Description("Data"), Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [Category("A) Generale")]
        public DateTime Data
        {
            get { return getVarDateTime(csiT.Data); }
            set { setVar(csiT.Data, value); }
        }
        [Description("Tipo ricavo: fatturazione o pagamento"), TypeConverter(typeof(objStringConverter))]
        [Category("A) Generale")]
        public string Tipo
        {
            // The first kind in _ListofTipo is the default argument of getCheckString.
            get { return getCheckString(csiT.Tipo, _ListofTipo[0]); }
            set { setVar(csiT.Tipo, value); }
        }
        [Description("Importo del pagamento (IVA e tasse comprese)")]
        [Category("A) Generale")]
        public Double Importo
        {
            get { return getVarD(csiT.Importo); }
            set { setVar(csiT.Importo, value); }
        }
        [Description("Documento di pagamento: fattura,assegno,bonifico"), TypeConverter(typeof(edsMultilineStringConverter)), Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [Category("A) Generale")]
        public string Riferimento
        {
            get { return getVarS(csiT.Riferimento); }
            set { setVar(csiT.Riferimento, value); }
        }
        #endregion gestione modificatore
    }
}
