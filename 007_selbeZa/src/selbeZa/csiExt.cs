namespace selbeZa
{
    /// <summary>
    /// estensioni dei modelli (il nome è l'estensione)
    /// </summary>
    public enum csiExt
    {
        acq,
        anaprz
    }
}
