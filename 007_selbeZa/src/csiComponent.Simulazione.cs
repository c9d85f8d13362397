using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    public partial class csiComponent
    {
        #region "Simulazione"

        /// <summary>
        /// tipo degli oggetti registrazione della simulazione (csiSimulRec)
        /// </summary>
        private const int SIMULREC_TYPE = 178;

        /// <summary>
        /// true se e' attivo l'ambiente di simulazione
        /// </summary>
        public static bool bAmbienteSimulazione = false;

        /// <summary>
        /// true se e' attivo il tempo reale
        /// </summary>
        public static bool bRealTime = false;

        /// <summary>
        /// true mentre e' in esecuzione il collegamento agli eventi in tempo reale
        /// </summary>
        public bool bEvHubRun = false;

        /// <summary>
        /// true se e' attivo l'ambiente di simulazione
        /// </summary>
        public bool IsActiveAmbienteSimulazione()
        {
            return bAmbienteSimulazione;
        }

        /// <summary>
        /// istante della registrazione: data + ora
        /// </summary>
        private static DateTime getSimulTime(DateTime data, string ora)
        {
            TimeSpan ts;
            if (ora != null && TimeSpan.TryParse(ora, CultureInfo.InvariantCulture, out ts))
                return data.Date + ts;
            return data;
        }

        /// <summary>
        /// tutte le registrazioni: quelle del modello e quelle caricate da file (csiSimulRec.bdata)
        /// </summary>
        private List<csiSimulRec> getAllSimulRec()
        {
            List<csiSimulRec> v = new List<csiSimulRec>();
            if (getDataTable(SIMULREC_TYPE) != null)
            {
                foreach (csiObject o in getObjects(SIMULREC_TYPE))
                {
                    csiSimulRec r = o as csiSimulRec;
                    if (r != null)
                        v.Add(r);
                }
            }
            foreach (csiSimulRecStruct s in csiSimulRec.bdata)
            {
                csiSimulRec r = new csiSimulRec(this);
                r.createDataRow();
                r.data = s.data;
                r.ora = s.ora;
                r.Link = s.link;
                r.var = s.var;
                r.value = s.value;
                v.Add(r);
            }
            return v;
        }

        /// <summary>
        /// registrazioni dell'elemento (nome di collegamento) e della variabile ("" tutte)
        /// </summary>
        public csiObject[] getSimulRec(string link, string var)
        {
            List<csiObject> v = new List<csiObject>();
            foreach (csiSimulRec r in getAllSimulRec())
            {
                if ((link == null || link.Equals("") || r.Link.Equals(link)) && (var == null || var.Equals("") || r.var.Equals(var)))
                    v.Add(r);
            }
            return v.ToArray();
        }

        /// <summary>
        /// registrazioni fra due istanti; mode: "[[" dall'inizio compreso alla fine esclusa,
        /// "[]" entrambi compresi, "]]" inizio escluso e fine compresa, "][" entrambi esclusi
        /// </summary>
        public csiObject[] getSimulRec(DateTime start, DateTime end, string mode, string link, string var)
        {
            bool bStart = mode == null || mode.Length < 1 || mode[0] == '[';
            bool bEnd = mode != null && mode.Length > 1 && mode[1] == ']';
            List<csiSimulRec> v = new List<csiSimulRec>();
            foreach (csiSimulRec r in getAllSimulRec())
            {
                DateTime t = getSimulTime(r.data, r.ora);
                if ((bStart ? t < start : t <= start) || (bEnd ? t > end : t >= end))
                    continue;
                if ((link == null || link.Equals("") || r.Link.Equals(link)) && (var == null || var.Equals("") || r.var.Equals(var)))
                    v.Add(r);
            }
            v.Sort((a, b) => getSimulTime(a.data, a.ora).CompareTo(getSimulTime(b.data, b.ora)));
            return v.ToArray();
        }

        /// <summary>
        /// grafico nel tempo della variabile registrata per l'oggetto; ascisse in ore dalla prima registrazione
        /// </summary>
        public csiChartData getSimulChartData(csiChartMode mode, csiObject obj, string var)
        {
            csiChartData chart = new csiChartData();
            chart.Title = obj.getLinkName() + " - " + var;
            csiSeriesDataChart series = new csiSeriesDataChart(var + "(t)", "t(ore)", var, csiChartType.Line);
            csiObject[] recs = getSimulRec(DateTime.MinValue, DateTime.MaxValue, "[]", obj.getLinkName(), var);
            if (recs.Length > 0)
            {
                DateTime t0 = getSimulTime(((csiSimulRec)recs[0]).data, ((csiSimulRec)recs[0]).ora);
                foreach (csiSimulRec r in recs)
                {
                    double y;
                    if (double.TryParse(r.value, NumberStyles.Any, CultureInfo.InvariantCulture, out y))
                        series.addPoint((getSimulTime(r.data, r.ora) - t0).TotalHours, y);
                }
            }
            chart.addSeries(series);
            return chart;
        }

        /// <summary>
        /// tabella dei valori registrati per l'oggetto: una riga per istante, una colonna per variabile
        /// </summary>
        public DataTable getSimulDataTable(csiObject obj, string[] vars)
        {
            DataTable t = new DataTable(obj.getLinkName());
            t.Columns.Add("Data", typeof(DateTime));
            foreach (string var in vars)
                t.Columns.Add(var, typeof(double));
            Dictionary<DateTime, DataRow> rows = new Dictionary<DateTime, DataRow>();
            foreach (csiSimulRec r in getSimulRec(DateTime.MinValue, DateTime.MaxValue, "[]", obj.getLinkName(), ""))
            {
                if (!t.Columns.Contains(r.var))
                    continue;
                DateTime time = getSimulTime(r.data, r.ora);
                DataRow row;
                if (!rows.TryGetValue(time, out row))
                {
                    row = t.NewRow();
                    row["Data"] = time;
                    t.Rows.Add(row);
                    rows[time] = row;
                }
                double y;
                if (double.TryParse(r.value, NumberStyles.Any, CultureInfo.InvariantCulture, out y))
                    row[r.var] = y;
            }
            return t;
        }

        /// <summary>
        /// riproduce le registrazioni dell'intervallo [start, end): assegna i valori agli elementi
        /// collegati; bUpdate aggiorna le viste
        /// </summary>
        public void play_simulate(DateTime start, DateTime end, bool bUpdate)
        {
            string link = null;
            csiObject target = null;
            foreach (csiSimulRec r in getSimulRec(start, end, "[[", "", ""))
            {
                if (!r.Link.Equals(link))
                {
                    link = r.Link;
                    target = csiObjectLink.getCsiObjectByName(this, link);
                }
                // a recorded variable that the element's table has no column for is not shown
                if (target != null && getDataTable(target.csiType()).Columns.Contains(r.var))
                    target.setVar(r.var, r.value);
            }
            if (bUpdate)
                RegenViews(0);
        }

        /// <summary>
        /// attiva l'ambiente di simulazione e riproduce le registrazioni dell'intervallo
        /// </summary>
        public void rec_simulate(DateTime start, DateTime end, bool bUpdate)
        {
            bAmbienteSimulazione = true;
            play_simulate(start, end, bUpdate);
        }

        /// <summary>
        /// inizializza i risultati di calcolo degli oggetti
        /// </summary>
        public void initResult(csiObject[] objs)
        {
            if (objs == null)
                return;
            foreach (csiObject o in objs)
            {
                if (o != null)
                    o.initResult();
            }
        }

        #endregion

        #region "Configurazioni del modello"

        private const int CONFIGURAZIONE_TYPE = 156;
        private const int VOCECONFIGURAZIONE_TYPE = 170;
        private const int PARAMETROCONFIGURAZIONE_TYPE = 253;
        private const int VOCECONFRONTO_TYPE = 285;

        /// <summary>
        /// valori originali degli elementi cambiati da ogni configurazione: tipo, ID, proprieta', valore
        /// </summary>
        private Dictionary<string, List<object[]>> configurationBackup = new Dictionary<string, List<object[]>>();

        /// <summary>
        /// copia dei dati del modello originale
        /// </summary>
        private DataSet modelTable = null;

        /// <summary>
        /// memorizza i dati del modello originale
        /// </summary>
        public void makeModelTable()
        {
            modelTable = csiDataSet.Copy();
        }

        /// <summary>
        /// elementi del tipo selezionati dal filtro: nomi separati da spazio, oppure una condizione
        /// ("*" tutti)
        /// </summary>
        private csiObject[] getConfigurationElements(int ot_type, string filtro)
        {
            filtro = (filtro ?? "").Trim();
            if (filtro.Equals("*"))
                return getObjects(ot_type);
            if (filtro.IndexOfAny(new char[] { '=', '<', '>', '\'' }) >= 0)
                return getObjectsFS(ot_type, filtro, "") ?? new csiObject[0];
            List<csiObject> v = new List<csiObject>();
            csiObject proto = getCsiObject(ot_type);
            string key = proto != null ? proto.getPropKeyName() : "Nome";
            foreach (string nome in filtro.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                csiObject o = getObject(ot_type, key, nome);
                if (o != null)
                    v.Add(o);
            }
            return v.ToArray();
        }

        /// <summary>
        /// applica al modello le voci della configurazione, memorizzando i valori originali
        /// </summary>
        public void setConfigurationModel(string configurazione)
        {
            List<object[]> backup = new List<object[]>();
            configurationBackup[configurazione] = backup;
            if (getDataTable(VOCECONFIGURAZIONE_TYPE) == null)
                return;
            foreach (csiObject voce in getObjects(VOCECONFIGURAZIONE_TYPE, "Configurazione", configurazione) ?? new csiObject[0])
            {
                int ot_type = getCsiTypeByName(voce.getVarS("TipoElemento"));
                if (ot_type == 0)
                    continue;
                string op = voce.getVarS("TipoOperazione");
                string prop = voce.getVarS("Proprietà");
                string valore = voce.getVarS("Valore");
                if (op.Contains("Disabilita"))
                    prop = "Disabilitato";
                else if (op.Contains("tipologia"))
                    prop = "Tipologia";
                string originale = null;
                foreach (csiObject o in getConfigurationElements(ot_type, voce.getVarS("Filtro")))
                {
                    string old = o.getVarS(prop);
                    if (originale == null)
                        originale = old;
                    backup.Add(new object[] { ot_type, o.ID, prop, old });
                    double d = o.getVarD(prop);
                    double x = convertToDouble(valore);
                    if (op.Contains("Disabilita"))
                        o.setVar(prop, true);
                    else if (op.StartsWith("Aumenta"))
                        o.setVar(prop, d + x);
                    else if (op.StartsWith("Diminuisci"))
                        o.setVar(prop, d - x);
                    else if (op.StartsWith("Moltiplica"))
                        o.setVar(prop, d * x);
                    else if (op.StartsWith("Dividi"))
                    {
                        if (x != 0)
                            o.setVar(prop, d / x);
                    }
                    else
                        o.setVar(prop, valore);
                }
                voce.setVar("ValoreOriginale", originale ?? "");
            }
        }

        /// <summary>
        /// rimette i valori originali cambiati dalla configurazione; i risultati di calcolo restano
        /// </summary>
        public void restoreModel(string configurazione)
        {
            List<object[]> backup;
            if (!configurationBackup.TryGetValue(configurazione, out backup))
                return;
            for (int i = backup.Count - 1; i >= 0; i--)
            {
                object[] b = backup[i];
                int ot_type = (int)b[0];
                int index = getIndexObject(ot_type, (int)b[1]);
                if (index == 0)
                    continue;
                csiObject o = getObject(ot_type, index);
                if (o != null)
                    o.setVar((string)b[2], (string)b[3]);
            }
            configurationBackup.Remove(configurazione);
        }

        /// <summary>
        /// prepara il raffronto: una voce di confronto per ogni parametro di configurazione;
        /// false se non ci sono parametri
        /// </summary>
        public bool startResult()
        {
            if (getDataTable(VOCECONFRONTO_TYPE) == null || getDataTable(PARAMETROCONFIGURAZIONE_TYPE) == null)
                return false;
            clearData(VOCECONFRONTO_TYPE);
            csiObject[] pars = getObjects(PARAMETROCONFIGURAZIONE_TYPE);
            foreach (csiObject p in pars)
                csiVoceConfronto.add(this, new string[] { p.getVarS("TipoElemento") + "." + p.getVarS("Elemento") + "." + p.getVarS("Proprietà") });
            return pars.Length > 0;
        }

        /// <summary>
        /// scrive nel campo Valore&lt;caso&gt; delle voci di confronto il valore attuale dei parametri
        /// </summary>
        public void retrieveResult(int caso)
        {
            csiObject[] pars = getObjects(PARAMETROCONFIGURAZIONE_TYPE);
            csiObject[] voci = getObjects(VOCECONFRONTO_TYPE);
            for (int i = 0; i < pars.Length && i < voci.Length; i++)
            {
                int ot_type = getCsiTypeByName(pars[i].getVarS("TipoElemento"));
                string value = "";
                foreach (csiObject o in getConfigurationElements(ot_type, pars[i].getVarS("Elemento")))
                {
                    value = o.getVarS(pars[i].getVarS("Proprietà"));
                    break;
                }
                voci[i].setVar("Valore" + caso.ToString(), value);
            }
        }

        #endregion
    }
}
