using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// One design condition of a flue-gas system: heating power at the firebox, design flue-gas
    /// temperature and design outside temperature, each shown with its unit in the property editor.
    /// </summary>
    public class csiCondizioneImpiantoSF : csiCondition
    {
        /// <summary>
        /// costruttore della condizione impianto SF
        /// </summary>
        /// <param name="component">Componente relativo alla condizione</param>
        public csiCondizioneImpiantoSF(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// costruttore della condizione impianto SF
        /// </summary>
        /// <param name="component">Componente relativo alla presa</param>
        /// <param name="index">Indice progressivo per elementi appartenenti allo stesso componente</param>
        public csiCondizioneImpiantoSF(csiComponent component, int index)
            : base(component, index)
        {
            // Unlike the single-argument constructor, this one always calls init().
            init();
        }

        /// <summary>
        /// costruttore della condizione impianto SF
        /// </summary>
        /// <param name="component">Componente relativo alla presa</param>
        /// <param name="index">Indice progressivo per elementi appartenenti allo stesso componente</param>
        /// <param name="bInit">Inizializza condizione</param>
        public csiCondizioneImpiantoSF(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Passing false leaves initialisation to the caller.
            if (bInit) init();
        }


        /// <summary>
        /// setta le variabili predefinite
        /// </summary>
        public override void setDefault()
        {
            // Adds no defaults of its own beyond the base.
            base.setDefault();
        }

        /// <summary>
        /// inizializza gli elenchi statici delle variabili se non inizializzati e setta i parametri predefiniti
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// nome dell'oggetto
        /// </summary>
        /// <returns>Ritorna il nome dell'oggetto</returns>
        public override string objectName()
        {
            return "CondizioneImpiantoSF";
        }

        /// <summary>
        /// nome della lista di oggetti di questo tipo
        /// </summary>
        /// <returns>Ritorna il nome della lista di oggetti di questo tipo</returns>
        public override string objectListName()
        {
            return "Condizioni";
        }

        /// <summary>
        /// tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            return 245;
        }

        /// <summary>
        /// Icona da visualizzare sull'albero in base al modo
        /// </summary>
        /// <param name="mode">modo (Calcolato/Non calcolato)</param>
        public override int getIcon(int mode)
        {
            // The same icon is returned whatever the mode.
            return 264;
        }

        /// <summary>
        /// aggiunge un oggetto al database
        /// </summary>
        /// <param name="component">componente contenente l'oggetto</param>
        /// <param name="Nome">Nome dell'oggetto</param>
        /// <param name="Descrizione">Descrizione dell'oggetto</param>
        /// <param name="Pw">Potenza al focolare</param>
        /// <param name="Tfumi">Temperatura fumi</param>
        /// <param name="Te">Temperatura esterna</param>
        public static csiCondizioneImpiantoSF add(csiComponent component, string Nome, string Descrizione, double Pw, double Tfumi, double Te)
        {
            // This constructor skips init(), so the data row is created and the defaults are set
            // explicitly before any value is assigned.
            csiCondizioneImpiantoSF dato = new csiCondizioneImpiantoSF(component);
            dato.createDataRow();
            // Defaults come before the assignments below, so the given values overwrite them.
            dato.setDefault();

            dato.Nome = Nome;
            dato.Descrizione = Descrizione;

            dato.Pw = Pw;
            dato.Tfumi = Tfumi;
            dato.Te = Te;

            // The object is handed to the component only after all its values are set.
            component.addNewObject(dato);

            return dato;
        }

        /// <summary>
        /// Potenza al focolare
        /// </summary>
        /// <value>Impostazione e restituzione della variabile</value>
        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [Description("Potenza al focolare")]
        [Category("A) Generale")]
        public double Pw
        {
            // Stored under the string key "Pw", so renaming the property does not change the
            // stored key.
            get { return getVarD("Pw"); }
            set { setVar("Pw", value); }
        }

        /// <summary>
        /// Temperatura fumi di progetto
        /// </summary>
        /// <value>Impostazione e restituzione della variabile</value>
        [SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura fumi di progetto")]
        [Category("A) Generale")]
        public double Tfumi
        {
            // Stored under the key "Tfumi", in degrees Celsius.
            get { return getVarD("Tfumi"); }
            set { setVar("Tfumi", value); }
        }

        /// <summary>
        /// Temperatura esterna di progetto
        /// </summary>
        /// <value>Impostazione e restituzione della variabile</value>
        [SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura esterna di progetto")]
        [Category("A) Generale")]
        public double Te
        {
            // Stored under the key "Te", in degrees Celsius.
            get { return getVarD("Te"); }
            set { setVar("Te", value); }
        }
    }
}
