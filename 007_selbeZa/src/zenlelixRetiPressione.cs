using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;

// Elementi e funzioni di base 
namespace selbeZa
{
    #region Components

    /**
     * \brief Componente Reti in pressione
     *
     * <div style="background-color:#f8f8f8; border-left:1px #7F9DB9 solid; color:#7F9DB9">
     *   <ul>
     *     <li><b>Path</b>: "Acquedotto" </li>
     *     <li><b>Tag</b>: none </li>
     *   </ul>
     * </div>
     * 
     * Il componente rappresenta l'oggetto sorgente di una rete in pressione 
     * per lo studio idraulico
     *
    */
    public class zenlelixRetiPressione : zenlelixComponent
    {
        zenlelixRPRete rete;

        /// <summary>
        /// The path is passed to the base with an empty second argument. Everything else the
        /// component needs is set up later in registerObjects.
        /// </summary>
        public zenlelixRetiPressione(string path):
            base(path, "")
        {}

        /**
        * \brief Registrazione degli oggetti del componente
        * 
        * Crea i sottocomponenti da elementi figli e registra tutti gli oggetti 
        */
        public override void registerObjects()
        {
            // Order matters here. The base registers first, then this component's own object
            // kinds, then the child subcomponents. createDataSet runs only after all of them, so
            // the dataset gets columns for every kind registered above.
            base.registerObjects();
            registerObject(new zenlelixRPRete(this));
            registerObject(new zenlelixRPNodo(this));
            registerObject(new zenlelixRPTratto(this));
            registerObject(new zenlelixRPPattern(this));
            registerObject(new zenlelixRPControllo(this));
            registerObject(new zenlelixRPCurva(this));
            registerObject(new zenlelixRPQualita(this));

            // Any wizard data is dropped once registration starts.
            if (wizardData != null) wizardData = null;

            // sottocomponenti figli
            foreach (ISubComponent subcomp in subComponents)
            {
                if (subcomp != null)
                {
                    // Each child is bound to this component before it registers, so its objects
                    // register against this component.
                    subcomp.setComponent(this);
                    subcomp.registerObjects();
                }
            }

            // mappa le colonne nel dataset
            createDataSet();

            // Starts every registration with an empty warning list.
            warnings = new System.Collections.Generic.List<zenlelixObjectMsgLink>();
        }

        /**
         * \brief ritorna l'ID dell'immagine del componente
         * \return ID dell'immagine del componente
         */
        public override int getRootImage()
        {
            return 176;
        }

        /**
        * \brief Crea una istanza di un oggetto di tipo ot_type 
        *
        * Crea una istanza di un oggetto del componente indicanto il tipo con codice ot_type
        *
        * \param ot_type Identificativo del tipo di oggetto. Useful constant: #OT_TEXT, #OT_SYMBOL, #OT_ARC, #OT_BLOCK, #OT_LINE, #OT_POINT, #OT_DIM, #OT_ELLIPSE, #OT_POLYGON, #OT_POLYLINE, #OT_DUCT, #OT_REGION, #OT_SOLID, #OT_IMAGE
        * \param index Indice dell'oggetto: 
        *              0 crea un oggetto prototipo con i campi realtivi al singolo oggetto, 
        *              -1 crea un proggetto proto tipo con i cmapi strutturali di tipo UDT 
        * \param bInit : TRUE: inizializza l'oggetto, FALSE: non inizializza l'oggetto ed evita loop ricorsivo
        * \return L'oggetto di tipo zenlelixObject o null se il tipo non esiste.
        */
        public override zenlelixObject getObject(int ot_type, int index, bool bInit)
        {
            zenlelixObject obj = null;
            // Only patterns, curves and quality objects are built here. Every other kind,
            // including the network, nodes and pipes, comes from the base class.
            switch (ot_type)
            {
                case (int)objectType.OT_RPPATTERN:
                    obj = new zenlelixRPPattern(this, index);
                    break;
                case (int)objectType.OT_RPCURVA:
                    obj = new zenlelixRPCurva(this, index);
                    break;

                case (int)objectType.OT_RPQUALITA:
                    obj = new zenlelixRPQualita(this, index);
                    break;

                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }

            // Every object returned, whether built here or by the base, gets a data row. An
            // unknown type returns null and gets no row.
            if (!object.Equals(obj, null))
                obj.createDataRow();

            return obj;
        }

        /**
        * \brief Ritorna la versione del Componente.
        *  
        * Ritorna la versione del componente.
        *
        * \return La versione del componente
        */
        public override string getVersion()
        {
            return "1.0.1";
        }

        /**
        * \brief Ritorna la descrizione del Componente.
        *  
        * Ritorna la descirzione del Componente.
        *
        * \return La descrizione del Componente
        */
        public override string getInfo()
        {
            return "Reti in pressione";
        }

        /**
        * \brief Ritorna il codice dell'App.
        *  
        * Ritorna il codice dell'App del Componente.
        *
        * \return Il codice dell'App del Componente.
        */
        public override int getCodeApp()
        {
            return 109;
        }

        /**
       * \brief Ritorna il nome del driver.
       *  
       * Ritorna il nome del driver associato al Componente.
       *
       * Se il Componente ha dati, si basa su un <b>DataSet</b>, e
       * si appoggia ad uno specifico driver a seconda del tipo di database 
       * a cui accede.
       *
       * \return Il nome del Driver
       */
        public override string getDriverName()
        {
            return "RetiPressione";
        }

        /**
        * \brief Ritorna il prefisso degli Oggetti gestiti dal Componente.
        *  
        * Ritorna il prefisso degli Oggetti gestiti dal Componente.
        *
        * Gli Oggetti Di un Componente di norma hanno un prefisso del loro nome
        *  univoco e rappresentativo. 
        *
        * \return il prefisso degli Oggetti.
        */
        public override string getObjectPrefix()
        {
            return "RP";
        }

        /**
        * \brief Ritorna il principale Oggetto del Componete.
        *  
        * Ritorna il principale Oggetto del Componete.
        *
        * \return L'oggetto principale del Componente.
        */
        public override zenlelixObject getMainObject()
        {
            return getRete();
        }

        /**
        * \brief Ritorna l'oggetto Rete del Componente.
        *
        * \return L'oggetto Rete del Componente
        */
        public zenlelixRPRete getRete()
        {
            // The network is always read at index 1. onLoad keeps this component to a single
            // network object.
            return (zenlelixRPRete)getObject((int)objectType.OT_RPRETE, 1);
        }

        /**
        * \brief Determina se il Nodo può essere aggiunto ad un DataNode del TreeView del Component
        */
        public override bool canAddNode(zenlelixDataNode node)
        {
            // These two tree nodes only accept children when the network is a simulation.
            if (node.caption == "Controlli" || node.caption == "Distribuzioni di consumo")
                return IsSimulation();

            return base.canAddNode(node);
        }

        /**
       * \brief Determina se la rete del Component è una simulazione
       */
        public bool IsSimulation()
        {
            zenlelixRPRete rete = (zenlelixRPRete)getObject((int)objectType.OT_RPRETE, 1);
            // With no network object this returns false rather than failing.
            return rete != null && rete.IsSimulation();
        }

        /**
        * \brief Caricamento del componente
        */
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj((int)objectType.OT_RPRETE);
            // Loading, including the single-network check, leaves the component unmodified, so
            // opening a file does not count as an edit.
            setModified(false);
        }

        public override void importFrom(string filename, int mode)
        {
            // Messages are cleared before the import. The mode argument is ignored, and nothing is
            // imported when there is no network.
            clearMessages();
            zenlelixRPRete rete = getRete();
            if (rete != null)
                rete.importINP(filename);
        }
        public override zenlelixMenu[] getExportTask()
        {
            List<zenlelixMenu> menu = new List<zenlelixMenu>(base.getExportTask());

            // The water-network export entry is offered only when the task manager's test flag is
            // set.
            if (zenlelixTaskManager.test)
                menu.Add(new zenlelixMenu("Acquedotto", "ExportAcq"));

            return menu.ToArray();
        }
        public void ExportToAcqNet()
        {
            zenlelixDomainInfo domainTarget = zenlelixTaskManager.findDomain("Acquedotto");
            if (domainTarget != null)
            {
                // The target keeps the active file's name and changes only the extension, e.g.
                // "rete.xyz" becomes "rete.acq".
                String filename = Path.ChangeExtension(getActiveFileName(0), "acq");

                // Answering no to the overwrite prompt ends the export before any component is
                // created.
                if (File.Exists(filename))
                    if (!zenlelixActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?"))
                        return;

                zenlelixComponent cmpTarget = zenlelixTaskManager.CreateNewComponent(domainTarget, filename, false);
                if (cmpTarget != null)
                {
                    makeReteAcq(cmpTarget);
                }
            }
        }
        private void makeReteAcq(zenlelixComponent cmp)
        {
            zenlelixObject[] objects = getObjects((int)objectType.OT_RPTRATTO);
        }
    }
    #endregion
}
