namespace selbeZa
{
    /// <summary>
    /// Stile della penna nelle viste di disegno
    /// </summary>
    public enum PenStyle
    {
        solid,
        dash,
        dot,
        dashDot,
        invisible,
        dashdot = dashDot,
        CONTINOUS = solid
    }

    /// <summary>
    /// Giustificazione orizzontale del testo (def: quella della vista)
    /// </summary>
    public enum HTextJustifyStyle
    {
        none,
        left,
        center,
        right,
        def = none
    }

    /// <summary>
    /// Giustificazione verticale del testo (def: quella della vista)
    /// </summary>
    public enum VTextJustifyStyle
    {
        none,
        baseline,
        bottom,
        center,
        top,
        def = none
    }

    /// <summary>
    /// Operazione di modifica di una polilinea richiesta dalla vista
    /// </summary>
    public enum csiPolylineOperation
    {
        rOpRemoveVertex
    }

    /// <summary>
    /// Posizione di vista di una forma 3D
    /// </summary>
    public enum ViewMode
    {
        view3D,
        planeXY,
        planeYZ,
        Analisi
    }

    /// <summary>
    /// Tipo di serie di un grafico
    /// </summary>
    public enum csiChartType
    {
        Line,
        Column,
        FastLine,
        Point,
        Bar,
        PointLine
    }

    /// <summary>
    /// Trasformazione applicata a una forma (trasformShape)
    /// </summary>
    public enum trasformOp
    {
        translate,
        scale,
        rotateX,
        rotateY,
        rotateZ
    }

    /// <summary>
    /// Unità angolare: radianti, gradi centesimali, gradi sessadecimali
    /// </summary>
    public enum mAngle
    {
        rad,
        cent,
        sessadec
    }

    /// <summary>
    /// Modo di scrittura di una proprietà
    /// </summary>
    public enum writeMode
    {
        manuale,
        automatico
    }

    /// <summary>
    /// Tipo di evento sugli oggetti del modello
    /// </summary>
    public enum event_type
    {
        addObject,
        removeObject,
        changeProperty
    }

    /// <summary>
    /// Modo di presentazione delle icone
    /// </summary>
    public enum iconMode
    {
        List
    }

    /// <summary>
    /// Chiavi di riferimento dei parametri di calcolo
    /// </summary>
    public enum enKeyList
    {
        REFKEY_CUSTOM
    }

    /// <summary>
    /// Moduli applicativi: il nome è quello della classe del componente senza il prefisso csi
    /// (csiTaskManager.getComponentAutomatic crea selbeZa.csi + nome)
    /// </summary>
    public enum csiModules
    {
        Library,
        AcqNet,
        BuildMod,
        DefNet,
        DepMod,
        FgnNet,
        HECRAS,
        IrrNet,
        RetiDeflusso,
        RetiPressione,
        RoadNet,
        EdiMod
    }

    /// <summary>
    /// Stato del modello per cui si aggiornano le viste (csiComponent.UpdateViews)
    /// </summary>
    public enum componentState
    {
        modified,
        active
    }
}
