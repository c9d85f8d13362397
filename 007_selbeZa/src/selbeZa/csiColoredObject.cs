namespace selbeZa
{
    /// <summary>
    /// elemento grafico con un colore (le quote con freccia di csiShape2D)
    /// </summary>
    public class csiColoredObject
    {
        public csiColor color = csiColor.foreground;
    }
}
