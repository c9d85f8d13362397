using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Dizionario a più valori per chiave: Add accoda il valore alla lista della chiave
    /// (una chiave ripetuta in una sezione di IniFile.loadKeySection non va persa)
    /// </summary>
    public class ExtDictionary<TKey, TValue> : Dictionary<TKey, List<TValue>>
    {
        public void Add(TKey key, TValue value)
        {
            List<TValue> list;
            if (!TryGetValue(key, out list))
            {
                list = new List<TValue>();
                base.Add(key, list);
            }
            list.Add(value);
        }
    }

    /// <summary>
    /// Raccolta dei profili temporali (pattern) di un modello: i file la dichiarano e non ne leggono membri
    /// </summary>
    public class PatternCollection
    {
    }
}
