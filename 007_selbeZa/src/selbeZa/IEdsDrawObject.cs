namespace selbeZa
{
    /// <summary>
    /// Oggetto che una vista disegna (csiComponent.getDrawObject)
    /// </summary>
    public interface IEdsDrawObject
    {
    }

    public partial class csiObject : IEdsDrawObject
    {
    }
}
