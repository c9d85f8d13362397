using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Classe che implementa le funzioni base del subcomponent di root per una applicazione EDS
    /// è value per tutte le applicazioni basate su EDS Core
    /// </summary>
    public class edsApp : ISubComponent
    {
        private csiComponent component;
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component"></param>
        public edsApp(csiComponent component)
        {
            this.component = component;
        }
        /// <summary>
        /// Recupero dei dati di c alcolo
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public object getCalc(int index)
        {
            return null;
        }
        /// <summary>
        /// Recupero oggetto
        /// </summary>
        /// <param name="ot_type"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        /// <returns></returns>
        public csiObject getObject(int ot_type, int index, bool bInit)
        {
            // Without a component no object can be looked up, so null is returned; bInit is passed
            // on to getObjectAutomatic.
            if (component != null)
            {
                if (bInit) return component.getObjectAutomatic(ot_type, index, true);
                else return component.getObjectAutomatic(ot_type, index, bInit);
            }
            return null;
        }

        /// <summary>
        /// Stringa di stato
        /// </summary>
        /// <returns></returns>
        public string getStatusInfo()
        {
            return "";
        }

        /// <summary>
        /// inizializzazione tabella proprietà estese ai documenti di access
        /// </summary>
        public void initializeAccessSchema()
        {
        }
        /// <summary>
        /// Applicazione dati al wizard
        /// </summary>
        /// <param name="data"></param>
        public void applyWizardData(object data)
        {
        }
        /// <summary>
        /// Inizializzazione dati al wizard
        /// </summary>
        /// <param name="data"></param>
        public void initWizardData(object data)
        {
        }

        /// <summary>
        /// Caricamento/inizializzazione del file in memoria
        /// </summary>
        /// <param name="bNew"></param>
        public void OnLoad(bool bNew)
        {
            // component must be set before loading. Any exception from the conversion is caught
            // and only shown as a message, so OnLoad returns normally even when conversion fails.
            try
            {
                this.component.checkConvertFromOldFile();
            }
            catch
            {
                csiActionCommand.ShowMessage(this.component, this, "Impossibile convertire il file alla nuova versione");
            }
        }
        /// <summary>
        /// Recupero indice oggetto con la proprietà richiesta
        /// </summary>
        /// <param name="csiObj"></param>
        /// <param name="propertyName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string getExtendedProperty(csiObject csiObj, string propertyName, string parameters)
        {
            return null;
        }
        /// <summary>
        /// Eseguzione di una definizione di azione
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Always reports success, for any action and parameters.
            return true;
        }
        /// <summary>
        /// Tipi di dati per l'explore
        /// </summary>
        /// <returns></returns>
        public int[] getDataTypesExplore()
        {
            return null;
        }
        /// <summary>
        /// Prints through the main object named by the application found for this model's
        /// extension. Returns an empty string when no application matches, it has no main object,
        /// the name maps to no type, or object 1 is missing.
        /// </summary>
        public string printDocument(int index, string title, int mode)
        {
            selbeZa.csiApplicationInfo app = selbeZa.csiTaskManager.getDomainApplicationByExt(this.component.getModelExt());
            if (app != null && !app.mainObject.Equals(""))
            {
                int ot_type = this.component.getCsiTypeByName(app.mainObject);
                // Type codes of 0 or less are taken as an unknown name.
                if (ot_type > 0)
                {
                    // Only the first object of the main type, index 1, is printed.
                    selbeZa.csiObject csiObj = this.component.getObjectAutomatic(ot_type, 1); if (csiObj != null)
                    {
                        return csiObj.printDocument(index, title, mode);
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Registrazione degli oggetti
        /// </summary>
        public void registerObjects()
        {
        }
        /// <summary>
        /// Impostazione del componente
        /// </summary>
        /// <param name="component"></param>
        public void setComponent(csiComponent component)
        {
            // Replaces the component used by getObject, OnLoad and printDocument; with null,
            // getObject returns null.
            this.component = component;
        }
        /// <summary>
        /// Impostazioni di default
        /// </summary>
        /// <param name="csiObj"></param>
        public void setDefault(csiObject csiObj)
        {
        }

        /// <summary>
        /// Agggiornamento comandi
        /// </summary>
        /// <param name="csiObj"></param>
        /// <param name="commands"></param>
        public void updateCommands(csiObject csiObj, ref Dictionary<string, csiActionCommand> commands)
        {
        }
        public string getObjectName()
        {
            // Uses the code of the application held statically by csiTaskManager, not one resolved
            // from this component; ToString shows the same value.
            return selbeZa.csiTaskManager.app.code;
        }
        public override string ToString()
        {
            return getObjectName();
        }
    }
}
