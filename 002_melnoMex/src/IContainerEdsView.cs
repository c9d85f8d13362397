using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Finestra MDI che ospita una vista: quando è attiva, la vista attiva del task manager è
    /// quella che restituisce getEdsView.
    /// </summary>
    public interface IContainerEdsView
    {
        IEdsView getEdsView();
    }
}
