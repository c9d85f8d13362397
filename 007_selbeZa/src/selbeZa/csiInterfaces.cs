using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Oggetto del modello (csiObject e derivati)
    /// </summary>
    public interface ICsiObject
    {
    }

    /// <summary>
    /// Oggetto che ha una propria vista (reti, strutture, territorio, selezioni)
    /// </summary>
    public interface ICsiViewObject
    {
    }

    /// <summary>
    /// Oggetto disegnato come polilinea: vertici, lunghezza e operazioni di modifica
    /// </summary>
    public interface ICsiPolyline
    {
        point3D[] loadCoords(int drawmode);
        double getLunghezza(bool b3D);
        double getProg(int v, bool b3D);
        string checkOperation(csiDrawMode mode, csiPolylineOperation op);
        point3D getVertex(int index);
        void removeVertex(int index);
    }

    /// <summary>
    /// Elemento di un impianto (idrico, termico, elettrico, scarico): percorso tra elementi collegati
    /// </summary>
    public interface ICsiElementoImpianto
    {
        int ID { get; }
        int csiType();
        int getObjID();
        string getLink();
        string getLinkName();
        string getVarS(string varname);
        double getVarD(string varname);
        void setVar(string varname, object value);
        double getX(int drawmode);
        double getY(int drawmode);
        csiCheck getCheck(csiObject.checkMode mode);
        string getNomePiano();
        point3D getImpiantoPoint(int drawmode);
        double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end);
        ICsiElementoImpianto getImpiantoNext();
        ICsiElementoImpianto getImpiantoPrevious();
    }

    /// <summary>
    /// Oggetto che raggruppa altri oggetti
    /// </summary>
    public interface IGroup
    {
        csiObjectInSelection[] getElements();
        void setElements(string selection);
        bool remove(int c);
        bool up(int c);
        bool down(int c);
    }

    /// <summary>
    /// Oggetto contabile con dare e avere
    /// </summary>
    public interface IBill
    {
        string getBillName();
        string getVarDARE();
        string getVarAVERE();
    }

    /// <summary>
    /// Sottocomponente applicativo di un modello (edsApp e le classi delle applicazioni)
    /// </summary>
    public interface ISubComponent
    {
        object getCalc(int index);
        csiObject getObject(int ot_type, int index, bool bInit);
        string getStatusInfo();
        void initializeAccessSchema();
        void applyWizardData(object data);
        void initWizardData(object data);
        void OnLoad(bool bNew);
        string getExtendedProperty(csiObject csiObj, string propertyName, string parameters);
        bool ExecuteAction(object sender, int action, int param1, int param2, string param3);
        int[] getDataTypesExplore();
        string printDocument(int index, string title, int mode);
        void registerObjects();
        void setComponent(csiComponent component);
        void setDefault(csiObject csiObj);
        void updateCommands(csiObject csiObj, ref Dictionary<string, csiActionCommand> commands);
        string getObjectName();
    }

    /// <summary>
    /// Nodo dell'albero dei dati
    /// </summary>
    public interface IDataNode
    {
    }

    /// <summary>
    /// Oggetto modificabile dagli editor di dati
    /// </summary>
    public interface IObjectEditor
    {
        csiSwapData getSwap();
    }

    /// <summary>
    /// Oggetto computabile: genera le righe del computo metrico
    /// </summary>
    public interface IComputable
    {
        string getArticolo();
        double resolveCriterioComputo(csiCriterioComputo criterio);
        csiRigoComputo addRigoComputo(csiComponent component, csiVoceComputo voce, csiCriterioComputo criterio);
    }

    /// <summary>
    /// Oggetto mostrato in un albero a livelli
    /// </summary>
    public interface IEdsTreeObject
    {
        string[] getVarsLevel();
        string getVarPos();
        int[] getIconsLevel();
        void reOrder(int pos);
    }

    /// <summary>
    /// Oggetto con una localizzazione (anagrafiche, cantieri)
    /// </summary>
    public interface IEdsLocation
    {
    }

    /// <summary>
    /// Contenitore di risorse (cantiere)
    /// </summary>
    public interface IEdsResourceContainer
    {
    }

    /// <summary>
    /// Oggetto mobile nel tempo (persone)
    /// </summary>
    public interface IEdsMobileT
    {
    }

    /// <summary>
    /// Sezione di un elemento di trasporto (sezioni stradali, briglie)
    /// </summary>
    public interface ISezioneEMTrasporto
    {
        int csiType();
        int getID();
        void setLink(string Link, string LinkPos);
        void draw(csiDrawMode mode);
    }

    /// <summary>
    /// Oggetto con una sezione idraulica (forma e parametri)
    /// </summary>
    public interface ICsiSezIdr
    {
        string getSezIdrForma();
        double[] getSezIdrParameters();
        void setSezIdr(string forma, double[] parameters);
    }

    /// <summary>
    /// Contenitore di elementi configurabili
    /// </summary>
    public interface IConfigurableContainer
    {
    }

    /// <summary>
    /// Elemento configurabile: parametri di confronto e di modifica della configurazione
    /// </summary>
    public interface IConfigurableElement
    {
        string[] getConfigurationParametersForCompare();
        string[] getConfigurationParametersForModify();
    }

    /// <summary>
    /// Oggetto che partecipa alla simulazione
    /// </summary>
    public interface ISimulationObject
    {
    }

    /// <summary>
    /// Dato convertibile
    /// </summary>
    public interface ICsiConvert
    {
    }

    /// <summary>
    /// Calcolo
    /// </summary>
    public interface ICsiCalc
    {
    }
}
