namespace selbeZa
{
    /// <summary>
    /// Implementata dalla finestra principale: viste, editor e dialoghi le comunicano un evento
    /// (topic, es. "edit.activate", "cad.selection", "activate") con l'oggetto o il componente e la
    /// vista che lo hanno generato, e la finestra aggiorna il menu.
    /// </summary>
    public interface ICsiMenu
    {
        /// <summary>
        /// Aggiorna il menu per l'evento topic. o e' un csiObject, un csiComponent o null; view e'
        /// la vista che ha generato l'evento o null.
        /// </summary>
        void updateMenu(string topic, object o = null, object view = null);
    }
}
