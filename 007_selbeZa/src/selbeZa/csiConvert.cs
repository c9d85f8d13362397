using System.Data;

namespace selbeZa
{
    /// <summary>
    /// importazione ed esportazione della tabella di un tipo di oggetto da e verso un file
    /// (csiObject.loadExternalData e saveExternalData). Il convertitore di base non conosce alcun
    /// formato e restituisce false.
    /// </summary>
    public class csiConvert
    {
        protected csiComponent component;

        public csiConvert(csiComponent component)
        {
            this.component = component;
        }

        /// <summary>
        /// aggiunge al modello gli oggetti del tipo letti dal file
        /// </summary>
        public virtual bool Import(int ot_type, string filename)
        {
            return false;
        }

        /// <summary>
        /// scrive nel file gli oggetti del tipo
        /// </summary>
        public virtual bool Export(int ot_type, string filename)
        {
            return false;
        }

        /// <summary>
        /// crea un oggetto del tipo con i valori dati per colonna e lo aggiunge al modello
        /// </summary>
        protected bool addObject(int ot_type, string[] columns, string[] values)
        {
            csiObject obj = component.getObject(ot_type, 0);
            if (obj == null)
                return false;
            obj.createDataRow();
            obj.setDefault();
            DataTable dt = component.getDataTable(ot_type);
            for (int i = 1; i <= columns.Length && i <= values.Length; i++)
            {
                if (dt != null && !dt.Columns.Contains(columns[i - 1]))
                    continue;
                if (columns[i - 1].Equals("ID"))
                    continue;
                obj.setVar(columns[i - 1], values[i - 1]);
            }
            return component.addNewObject(obj);
        }
    }
}
