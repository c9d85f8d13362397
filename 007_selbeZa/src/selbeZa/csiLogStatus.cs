namespace selbeZa
{
    /// <summary>
    /// livelli di csiComponent.addLog (un messaggio è registrato se il livello non supera loglevel)
    /// </summary>
    public enum csiLogStatus
    {
        debug = 4
    }
}
