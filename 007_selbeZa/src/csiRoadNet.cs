/*
 * Registers and builds the road-network object types (network, section, section element, section
 * layer) and wires sub-components into registration, schema set-up and loading. registerObjects
 * must run before the data set is used, because it creates the data set only after every type,
 * including those added by sub-components, is registered. Load checks and selects the first
 * project, territory and network. AnalisiTracciati walks every road axis and fills the shared
 * message list with a text report comparing straights, curves, clothoids and grades against limits
 * computed by Strade.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiRoadNet : csiComponent
    {
        /// <summary>
        /// Filled lazily by AnalisiTracciati with the object at index 1, then reused on later calls
        /// while it stays non-null.
        /// </summary>
        private csiTerritorio territorio;
        private csiReteStradale rete;
        /// <summary>
        /// The base receives the path and an empty string as its second argument.
        /// </summary>
        public csiRoadNet(string path) : base(path, "")
        {
        }
        /// <summary>
        /// The base types are registered first, then the four road-network prototypes, then each
        /// sub-component's types.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiReteStradale(this));
            registerObject(new csiSezioneStradale(this));
            registerObject(new csiElementoSezioneStradale(this));
            registerObject(new csiStratoSezioneStradale(this));
            foreach (ISubComponent subComponent in this.subComponents)
            {
                // Null entries in subComponents are skipped here and in every other loop over
                // them.
                if (!object.Equals((object)subComponent, (object)null))
                {
                    // setComponent comes before the sub-component's own registerObjects, so the
                    // owner is already set when it registers.
                    subComponent.setComponent(this);
                    subComponent.registerObjects();
                }
            }
            // Runs after all registrations, including the sub-components', and the warnings list
            // is recreated each time registration runs.
            this.createDataSet();
            this.warnings = new List<csiObjectMsgLink>();
        }
        /// <summary>
        /// The four road-network types are created here with the given index, and bInit is
        /// forwarded only to the base for every other type.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject sObject = (csiObject)null;
            switch (ot_type)
            {
                case (int)sysobjs.rete_stradale:          sObject = new csiReteStradale(this, index); break;
                case (int)sysobjs.sezione_stradale:       sObject = new csiSezioneStradale(this, index); break;
                case (int)sysobjs.elemento_sezionestrad:  sObject = new csiElementoSezioneStradale(this, index); break;
                case (int)sysobjs.strato_sezionestrad:    sObject = new csiStratoSezioneStradale(this, index); break;
                default: sObject = base.getObject(ot_type, index, bInit); break;
            }
            // The base may return null for an unknown type, so createDataRow is called only on a
            // real object.
            if (!object.Equals((object)sObject, (object)null))
            {
                sObject.createDataRow();
            }
            return sObject;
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
        /// Parameters are passed to the base implementation unchanged.
        /// </summary>
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand csiActionCommand = new csiActionCommand(this, sender);
            base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// The base load runs first so the single-object checks and sub-components see the loaded
        /// data.
        /// </summary>
        public override void Load(string filename, bool bNew)
        {
            base.Load(filename, bNew);

            this.checkSingleObj((int)sysobjs.progetto);
            this.checkSingleObj((int)sysobjs.territorio);
            this.checkSingleObj((int)sysobjs.rete_stradale);
            this.checkSingleObj((int)sysobjs.analisi);

            // Sub-components are notified with bNew after the single-object checks, so they run
            // against the checked set of objects.
            foreach (ISubComponent subComponent in this.subComponents)
            {
                if (!object.Equals((object)subComponent, (object)null))
                {
                    subComponent.OnLoad(bNew);
                }
            }

            // Index 1 is selected as current for project, territory and network; the analysis
            // object is checked above but not selected.
            setCurrentObject((int)sysobjs.progetto, 1);
            setCurrentObject((int)sysobjs.territorio, 1);
            setCurrentObject((int)sysobjs.rete_stradale, 1);
            
            // Clears the modified flag last, so the document loads as unmodified whatever the
            // preceding steps changed.
            this.setModified(false);
        }

        public override void initializeAccessSchema(string schemaName)
        {
            // Each non-null sub-component gets the parameterless overload after the base has set
            // up the named schema.
            base.initializeAccessSchema(schemaName);
            foreach (ISubComponent subComponent in this.subComponents)
            {
                if (!object.Equals((object)subComponent, (object)null))
                {
                    subComponent.initializeAccessSchema();
                }
            }
        }

        #region analisi
        /// <summary>
        /// The shared messages list is cleared and refilled, so the returned list is the same
        /// instance the next call overwrites.
        /// </summary>
        public List<csiObjectMsgLink> AnalisiTracciati(int mode)
        {
            if (object.Equals(rete, null))
            {
                rete = (csiReteStradale)getObject((int)sysobjs.rete_stradale, 1);
            }
            if (object.Equals(territorio, null))
            {
                territorio = (csiTerritorio)getObject((int)sysobjs.territorio, 1);
            }

            messages.Clear();
                        
            addMessage("#### ANALISI DELLA RETE");
            csiObject[] assi = getObjects((int)sysobjs.strada);
            if (assi != null && assi.Length > 0)
            {
                addMessage("Numero di assi stradali: " + assi.Length.ToString());
                addMessage("");
                // The loop counts from 1 for the report and reads index i-1; with three axes the
                // report shows "Assi stradale: 1" to "3".
                for (int i = 1; i <= assi.Length; i++)
                {

                    csiStrada strada = assi[i - 1] as csiStrada;
                    double L = strada.getLunghezzaByTracciato();

                    addMessage("Assi stradale: " + i.ToString());
                    addMessage("Lunghezza asse: " + ExtConvert.ToString(((csiProduct)strada).getLunghezza(0)));
                    // A length of zero or less is reported as an axis with no alignment defined.
                    if (L > 0)
                    {
                        addMessage("Lunghezza tracciato: " + ExtConvert.ToString(L));
                    }
                    else
                    {
                        addMessage("L'asse non ha un tracciato definito");
                    }
                    addMessage("Vmin/Vmax: [" + ExtConvert.ToString(strada.Vmin) + "," + ExtConvert.ToString(strada.Vmax) + "]");

                    //Analisi del tracciato planimetrico/altimetrico
                    csiObject[] elementi = getObjects((int)sysobjs.elemento_tracciato, "Elemento", strada.getLinkName());
                    // Horizontal elements are those whose "Elemento" field matches the axis link
                    // name.
                    if (elementi != null && elementi.Length > 0)
                    {
                        addMessage("* ELEMENTI DI TRACCIATO PLANIMETRICO: " + elementi.Length.ToString());
                        for (int j = 1; j <= elementi.Length; j++)
                        {
                            csiElementoTracciato elemento = elementi[j - 1] as csiElementoTracciato;
                            addMessage("** Elemento #" + j.ToString() + ": " + elemento.Tipo);
                            // "rettifilo" must match exactly, while curves and clothoids match by
                            // prefix; any other type prints only its header line.
                            if (elemento.Tipo.Equals("rettifilo"))
                            {
                                addMessage("Lunghezza: " + ExtConvert.ToString(elemento.Lunghezza));
                                // The lower bound comes from Vmin and the upper from Vmax, and
                                // both ends of the range pass.
                                double Lmin = Strade.getLRmin(strada.Vmin);
                                double Lmax = Strade.getLRmax(strada.Vmax);
                                // For example, with Lmin 50 and Lmax 2000, a straight of 30
                                // reports the minimum message and one of 2000 reports within
                                // limits.
                                if (elemento.Lunghezza >= Lmin && elemento.Lunghezza <= Lmax)
                                {
                                    addMessage("La lunghezza è nei limiti: [" + ExtConvert.ToString(Lmin) + "," + ExtConvert.ToString(Lmax) + "]");
                                }
                                else
                                {
                                    // Both checks are separate ifs, but when Lmin is not above
                                    // Lmax only one of them can match.
                                    if (elemento.Lunghezza < Lmin)
                                    {
                                        addMessage("La lunghezza è inferiore al valore minimo: " + ExtConvert.ToString(Lmin));
                                    }
                                    if (elemento.Lunghezza > Lmax)
                                    {
                                        addMessage("La lunghezza è superiore al valore massimo: " + ExtConvert.ToString(Lmax));
                                    }
                                }
                            }
                            else if (elemento.Tipo.StartsWith("curva"))
                            {
                                addMessage("Raggio: " + ExtConvert.ToString(elemento.Raggio) + " Lunghezza: " + ExtConvert.ToString(elemento.Lunghezza));
                                // The minimum radius depends only on the axis type and setting,
                                // and a radius exactly equal to it passes.
                                double rmin = Strade.getRmin(strada.Tipo, strada.Ambito);
                                if ((elemento.Raggio >= rmin))
                                {
                                    addMessage("Il raggio è nei limiti: >=" + ExtConvert.ToString(rmin));
                                }
                                else
                                {
                                    addMessage("Il raggio è inferiore a quello minimo: " + ExtConvert.ToString(rmin));
                                }
                            }
                            else if (elemento.Tipo.StartsWith("clotoide"))
                            {
                                addMessage("Raggio: " + ExtConvert.ToString(elemento.Raggio) + " Lunghezza: " + ExtConvert.ToString(elemento.Lunghezza) + " Parametro A: " + ExtConvert.ToString(elemento.A));
                                // The minimum A is computed per element from its radius, the axis
                                // Vmax, half the axis width, Imax and sopraelev_max, and an equal
                                // A passes.
                                double A1 = Strade.getAminClotodide1(elemento.Raggio, strada.Vmax, strada.getLarghezza() / 2, strada.Imax, strada.sopraelev_max, strada.sopraelev_max);
                                if ((elemento.A >= A1))
                                {
                                    addMessage("Il parametro A è nei limiti: >=" + ExtConvert.ToString(A1));
                                }
                                else
                                {
                                    addMessage("Il parametro A è inferiore a quello minimo: >=" + ExtConvert.ToString(A1));
                                }
                            }
                        }
                    }

                    // Vertical elements are found with the same "Elemento" link-name filter as the
                    // horizontal ones.
                    elementi = getObjects((int)sysobjs.elemento_tracciato_altimetrico, "Elemento", strada.getLinkName());
                    if (elementi != null && elementi.Length > 0)
                    {
                        addMessage("* ELEMENTI DI TRACCIATO ALTIMETRICO: " + elementi.Length.ToString());
                        // Computed once per axis, outside the loop, because it depends only on the
                        // axis type and setting.
                        double Imax = Strade.getImax(strada.Tipo, strada.Ambito);
                        for (int j = 1; j <= elementi.Length; j++)
                        {
                            csiElementoTracciatoAltimetrico elemento = elementi[j - 1] as csiElementoTracciatoAltimetrico;
                            addMessage("** Elemento #" + j.ToString() + ": " + elemento.Tipo);
                            if (elemento.Tipo.Equals("livelletta"))
                            {
                                addMessage("Lunghezza: " + ExtConvert.ToString(elemento.Lunghezza));
                                // A grade equal to Imax passes, though the message prints the
                                // bound with "<".
                                if (elemento.Pendenza <= Imax)
                                {
                                    addMessage("La pendenza è nei limiti: <" + ExtConvert.ToString(Imax));
                                }
                                else
                                {
                                    addMessage("La pendenza è superiore al valore massimo: " + ExtConvert.ToString(Imax));
                                }
                            }
                            else if (elemento.Tipo.StartsWith("curva"))
                            {
                                // Vertical curves are only reported, with no limit check.
                                addMessage("Raggio: " + ExtConvert.ToString(elemento.Raggio) + " Lunghezza: " + ExtConvert.ToString(elemento.Lunghezza));
                                // non abbiamo il valore minimo per curve sul tracciato altimetrico
                            }
                        }
                    }
                    // The blank line separates one axis report from the next.
                    addMessage("");
                }
            }
            else
            {
                // Reached when getObjects returns null or an empty array.
                addMessage("Non sono presenti assi stradali");
            }
            return messages;
        }

        public double[] calcStatisticheRete(csiReteStradale rete)
        {
            double[] res = new double[1];
            return res;
        }

        /// <summary>
        /// Returns the warnings list after clearing it, so callers get an empty list that is the
        /// same instance registerObjects created.
        /// </summary>
        public List<csiObjectMsgLink> check()
        {
            warnings.Clear();
            return warnings;
        }
        public bool calculate(int mode)
        {
            return false;
        }
        #endregion
    }
}
