using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// serie temporale di una rete (time series di SWMM): Nome e i valori conservati nella variabile
    /// Serie come "data;valore;data;valore;..." (data ISO, numeri con il punto decimale). add aggiunge
    /// un valore alla serie con quel nome, creandola se manca.
    /// </summary>
    public class csiTimeSerie : csiObject
    {
        public csiTimeSerie(csiComponent component) : base(component, 0)
        {
        }

        public csiTimeSerie(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "SerieTemporale";
        }

        public override string objectListName()
        {
            return "Serie temporali";
        }

        public override int csiType()
        {
            return csiComponent.csiType.TIMESERIE;
        }

        /// <summary>
        /// aggiunge il valore alla serie Nome; la serie è creata se non c'è
        /// </summary>
        public static csiTimeSerie add(csiComponent component, string Nome, DateTime data, double value)
        {
            csiTimeSerie ts = component.getObject(csiComponent.csiType.TIMESERIE, "Nome", Nome) as csiTimeSerie;
            if (ts == null)
            {
                ts = new csiTimeSerie(component, 0);
                ts.createDataRow();
                ts.setDefault();
                ts.Nome = Nome;
                component.addNewObject(ts);
            }
            List<TimeValue> serie = ts.Serie;
            serie.Add(new TimeValue(data, value));
            ts.Serie = serie;
            return ts;
        }

        [DisplayName("Nome"), Description("Nome"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        [Browsable(false)]
        public List<TimeValue> Serie
        {
            get
            {
                List<TimeValue> serie = new List<TimeValue>();
                string[] v = getVarS("Serie").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 1; i + 1 <= v.Length; i += 2)
                    serie.Add(new TimeValue(DateTime.Parse(v[i - 1], CultureInfo.InvariantCulture),
                        Convert.ToDouble(v[i], CultureInfo.InvariantCulture)));
                return serie;
            }
            set
            {
                List<string> v = new List<string>();
                if (value != null)
                    foreach (TimeValue t in value)
                    {
                        v.Add(t.data.ToString("s", CultureInfo.InvariantCulture));
                        v.Add(t.value.ToString(CultureInfo.InvariantCulture));
                    }
                setVar("Serie", string.Join(";", v.ToArray()));
            }
        }
    }
}
