using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace selbeZa
{
    /// <summary>
    /// Oggetti appartenenti al componente RoadNet
    /// </summary>
    public class csiRoadNet : csiComponent
    {
        private csiTerritorio territorio = null;
        private csiReteStradale rete = null;

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="path">Nome file</param>
        public csiRoadNet(string path) :
            base(path, "")
        {
        }

        /// <summary>
        /// Registrazione degli oggetti
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();

            registerObject(new csiReteStradale(this));
            registerObject(new csiSezioneStradale(this));
            registerObject(new csiElementoSezioneStradale(this));
            registerObject(new csiStratoSezioneStradale(this));

            // registra gli oggetti propri dei sottocomponenti
            foreach (ISubComponent subComp in this.subComponents)
                if (!object.Equals(subComp, null))
                {
                    subComp.setComponent(this);

                    subComp.registerObjects();
                }

            createDataSet();
            warnings = new List<csiObjectMsgLink>();
        }


        /// <summary>
        /// Restituisce l'oggetto specificato
        /// </summary>
        /// <param name="ot_type">tipo oggetto</param>
        /// <param name="index">indice dell'oggetto</param>
        /// <param name="bInit">inizializzazione dell'oggetto</param>
        /// <returns></returns>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject obj = null;

            switch (ot_type)
            {
                case 3183:
                    obj = new csiReteStradale(this, index);
                    break;
                case 588:
                    obj = new csiSezioneStradale(this, index);
                    break;
                case 600:
                    obj = new csiElementoSezioneStradale(this, index);
                    break;
                case 601:
                    obj = new csiStratoSezioneStradale(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }

            if (!object.Equals(obj, null))
                obj.createDataRow();

            return obj;
        }

        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "ReteStradale";
        }

        public override int getCodeApp()
        {
            return 95;
        }

        public override string getDriverName()
        {
            return "RoadNet";
        }

        public override int getRootImage()
        {
            return 1251;
        }

        /// <summary>
        /// Attiva comando
        /// </summary>
        /// <param name="sender">Oggetto che ha scatenato l'azione</param>
        /// <param name="action">Azione</param>
        /// <param name="param1">Primo parametro (default=0)</param>
        /// <param name="param2">Secondo parametro (default=0)</param>
        /// <param name="param3">Terzo parametro (default="")</param>
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
#if !BATCH
            // avvia la gestione del comando
            csiActionCommand ac = new csiActionCommand(this, sender);

            base.ExecuteAction(sender, action, param1, param2, param3);
#endif
        }

        /// <summary>
        /// Legge il file dal gestore del DB
        /// </summary>
        /// <param name="filename">nome file</param>
        /// <param name="bNew">true se nuovo file</param>
        public override void Load(string filename, bool bNew)
        {
#if !BATCH
            // legge i dati dal DB
            base.Load(filename, bNew);
            // controlla che esistano gli oggetti necessari
            checkSingleObj(255);
            checkSingleObj(113);
            checkSingleObj(3183);
            checkSingleObj(484);
            // carica gli oggetti
            foreach (ISubComponent subComp in this.subComponents)
                if (!object.Equals(subComp, null))
                    subComp.OnLoad(bNew);

            // riprende gli oggetti per visualizzazione
            setCurrentObject(255, 1);
            setCurrentObject(113, 1);
            setCurrentObject(3183, 1);
            setModified(false);
#endif
        }

        /// <summary>
        /// Inizializza elenco permessi di accesso ai dati (dati da visualizzare modificare)
        /// </summary>
        /// <param name="schemaName">Schema di accesso</param>
        public override void initializeAccessSchema(string schemaName)
        {
            base.initializeAccessSchema(schemaName);

            foreach (ISubComponent subComp in this.subComponents)
                if (!object.Equals(subComp, null))
                    subComp.initializeAccessSchema();
        }

        /// <summary>
        /// Operazione di analisi dei tracciati
        /// </summary>
        /// <param name="mode">Tipo di analisi da eseguire</param>
        /// <returns>lista dei messaggi dell'analisi</returns>
        public List<csiObjectMsgLink>AnalisiTracciati(int mode)
        {
            if (object.Equals(rete, null))
                rete = (csiReteStradale)getObject(3183, 1);

            if (object.Equals(territorio, null))
                territorio = (csiTerritorio)getObject(113, 1);

            messages.Clear();

            addMessage("#### ANALISI DELLA RETE");

            csiObject[] strade = getObjects(192);
            if (strade != null && strade.Length > 0)
            {
                addMessage("Numero di assi stradali: " + strade.Length.ToString());
                addMessage("");

                for (int i = 1; i <= strade.Length; i++)
                {
                    csiStrada strada = strade[i - 1] as csiStrada;

                    double lunghTracciato = strada.getLunghezzaByTracciato();

                    addMessage("Assi stradale: " + i.ToString());
                    addMessage("Lunghezza asse: " + ExtConvert.ToString(((csiProduct)strada).getLunghezza(0)));
                    if (lunghTracciato > 0)
                        addMessage("Lunghezza tracciato: " + ExtConvert.ToString(lunghTracciato));
                    else
                        addMessage("L'asse non ha un tracciato definito");

                    addMessage("Vmin/Vmax: [" + ExtConvert.ToString(strada.Vmin) + "," + ExtConvert.ToString(strada.Vmax) + "]");

                    csiObject[] elemTracc = getObjects(198,
                        "Elemento", strada.getLinkName());

                    if (elemTracc != null && elemTracc.Length > 0)
                    {
                        addMessage("* ELEMENTI DI TRACCIATO PLANIMETRICO: " + elemTracc.Length.ToString());

                        for (int k = 1; k <= elemTracc.Length; k++)
                        {
                            csiElementoTracciato elem = elemTracc[k - 1] as csiElementoTracciato;

                            addMessage("** Elemento #" + k.ToString() + ": " + elem.Tipo);

                            if (elem.Tipo.Equals("rettifilo"))
                            {
                                addMessage("Lunghezza: " + ExtConvert.ToString(elem.Lunghezza));
                                double Lrmin = Strade.getLRmin(strada.Vmin);
                                double Lrmax = Strade.getLRmax(strada.Vmax);
                                if (elem.Lunghezza >= Lrmin && elem.Lunghezza <= Lrmax)
                                    addMessage("La lunghezza è nei limiti: [" + ExtConvert.ToString(Lrmin) + "," + ExtConvert.ToString(Lrmax) + "]");
                                else
                                {
                                    if (elem.Lunghezza < Lrmin)
                                        addMessage("La lunghezza è inferiore al valore minimo: " + ExtConvert.ToString(Lrmin));
                                    if (elem.Lunghezza > Lrmax)
                                        addMessage("La lunghezza è superiore al valore massimo: " + ExtConvert.ToString(Lrmax));
                                }
                            }
                            else if (elem.Tipo.StartsWith("curva"))
                            {
                                addMessage("Raggio: " + ExtConvert.ToString(elem.Raggio) + " Lunghezza: " + ExtConvert.ToString(elem.Lunghezza));
                                double rmin = Strade.getRmin(strada.Tipo, strada.Ambito);
                                if (elem.Raggio >= rmin)
                                    addMessage("Il raggio è nei limiti: >=" + ExtConvert.ToString(rmin));
                                else
                                    addMessage("Il raggio è inferiore a quello minimo: " + ExtConvert.ToString(rmin));
                            }
                            else if (elem.Tipo.StartsWith("clotoide"))
                            {
                                addMessage("Raggio: " + ExtConvert.ToString(elem.Raggio) + " Lunghezza: " + ExtConvert.ToString(elem.Lunghezza) + " Parametro A: " + ExtConvert.ToString(elem.A));
                                double amin = Strade.getAminClotodide1(elem.Raggio, strada.Vmax,
                                    strada.getLarghezza() / 2, strada.Imax, strada.sopraelev_max, strada.sopraelev_max);
                                if (elem.A >= amin)
                                    addMessage("Il parametro A è nei limiti: >=" + ExtConvert.ToString(amin));
                                else
                                    addMessage("Il parametro A è inferiore a quello minimo: >=" + ExtConvert.ToString(amin));
                            }
                        }
                    }

                    elemTracc = getObjects(247,
                        "Elemento", strada.getLinkName());

                    if (elemTracc != null && elemTracc.Length > 0)
                    {
                        addMessage("* ELEMENTI DI TRACCIATO ALTIMETRICO: " + elemTracc.Length.ToString());

                        double imax = Strade.getImax(strada.Tipo, strada.Ambito);

                        for (int k = 1; k <= elemTracc.Length; k++)
                        {
                            csiElementoTracciatoAltimetrico elem = elemTracc[k - 1] as csiElementoTracciatoAltimetrico;

                            addMessage("** Elemento #" + k.ToString() + ": " + elem.Tipo);

                            if (elem.Tipo.Equals("livelletta"))
                            {
                                addMessage("Lunghezza: " + ExtConvert.ToString(elem.Lunghezza));
                                if (elem.Pendenza <= imax)
                                    addMessage("La pendenza è nei limiti: <" + ExtConvert.ToString(imax));
                                else
                                    addMessage("La pendenza è superiore al valore massimo: " + ExtConvert.ToString(imax));
                            }
                            else if (elem.Tipo.StartsWith("curva"))
                            {
                                addMessage("Raggio: " + ExtConvert.ToString(elem.Raggio) + " Lunghezza: " + ExtConvert.ToString(elem.Lunghezza));
                            }
                        }
                    }

                    addMessage("");
                }
            }
            else
                addMessage("Non sono presenti assi stradali");

            return messages;
        }

        /// <summary>
        /// Operazione di calcolo delle statistiche della rete
        /// </summary>
        /// <param name="rete">Rete su cui eseguire i calcoli</param>
        /// <returns>Un array di double con le statistiche calcolate</returns>
        public double[] calcStatisticheRete(csiReteStradale rete)
        {
            double[] stats = new double[1];

            return stats;
        }

        /// <summary>
        /// Controlli da fare a tempo di esecuzione
        /// </summary>
        /// <returns>Lista di messaggi con i warning</returns>
        public List<csiObjectMsgLink> check()
        {
            warnings.Clear();

            return warnings;
        }
        /// <summary>
        /// Calcolo del componente (per batch)
        /// </summary>
        /// <param name="mode">Tipo di analisi da eseguire</param>
        /// <returns>false</returns>
        public bool calculate(int mode)
        {
            return false;
        }
    }
}
