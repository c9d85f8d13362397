namespace melnoMex
{
    /// <summary>
    /// Tipi (csiType) delle classi di servizio che i comandi cercano nel modello.
    /// </summary>
    public enum csi_ot_types
    {
        /// <summary>
        /// No class of the program declares the sandbox register: the code matches no type, so
        /// the lookup through the register is never taken.
        /// </summary>
        csi_ot_regsandbox = -1,
        csi_ot_dlistinfo = 256 + 46,    // csiDataListInfo
        csi_ot_deditinfo = 256 + 47     // csiDataEditInfo
    }

    /// <summary>
    /// Tipo di riferimento di una proprietà (RefKey): da esso la lista sceglie la colonna.
    /// </summary>
    public enum dsType
    {
        None = 0,           // plain text column
        List = 1,           // refValue "a;b;c": the allowed values
        Condition = 2,      // refValue "Table.Column": values from that table
        I_List = 3          // values given by the object's getList
    }

    /// <summary>
    /// Tipi delle liste dell'archivio tipologie lette dai wizard.
    /// </summary>
    public enum edsObjList
    {
        ListTipologie = 208,                    // csiy.TIPOLOGIA
        ListTipologieCanaleModello1 = 7101,     // csiy.CATEGORIA_TIPOLOGIA
        ListCategoriaTipologieModello1 = 7101   // csiy.CATEGORIA_TIPOLOGIA
    }

    /// <summary>
    /// Modo di importazione dei dati di un oggetto (getFilterImportData).
    /// </summary>
    public enum edsMatrButt
    {
        MTDefault = 0
    }

    /// <summary>
    /// Tipo di vista restituito da getTypeView.
    /// </summary>
    public enum csiViews
    {
        vt_DataList = 2     // the list views that csiObject.refresh updates (getTypeView() == 2)
    }

    /// <summary>
    /// Azioni che i form inviano agli oggetti con ExecuteAction.
    /// </summary>
    public enum commands
    {
        /// <summary>
        /// Sent by the data editor after a property changed, with the property name as the text
        /// parameter; no object of the tree handles it, so the base ExecuteAction answers false.
        /// </summary>
        changePropertyValue = 1000,
        /// <summary>
        /// Copy and paste buttons of the data editor: copy, then changeObject with the type and ID
        /// of the object copied; paste with the type of the object that receives the values. They
        /// are the component's clipboard actions (clear, copy, paste), as the list sends them.
        /// </summary>
        copy = 181,
        changeObject = 192,
        paste = 191
    }
}
