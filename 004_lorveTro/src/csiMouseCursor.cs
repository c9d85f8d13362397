namespace lorveTro
{
    /// <summary>
    /// cursore della vista CAD (setMousePointer): Dialog durante la scelta dei punti
    /// </summary>
    public enum csiMouseCursor
    {
        Dialog = 0,
        Default = 1
    }

    /// <summary>
    /// codici usati dalla vista CAD: tipi di oggetto (come csiObject.csiType()) e azione di selezione
    /// </summary>
    public enum typeObject
    {
        // azione del componente sulla selezione del disegno (ExecuteAction): proprieta' degli oggetti selezionati
        cmp_action = 190,
        cmp_model = 149,
        cmp_product = 210,
        cmp_dtm = 256
    }

    /// <summary>
    /// comandi dell'azione cmp_action
    /// </summary>
    public enum typeCommand
    {
        Select = 0
    }
}

// namespaces delle librerie originali che la vista nomina soltanto in un using
namespace melnoMexGlobal
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace galsaRix
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace DotNetCadControl.Enum
{
    internal static class NamespacePlaceholder
    {
    }
}
