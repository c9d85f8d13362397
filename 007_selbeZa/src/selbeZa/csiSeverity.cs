namespace selbeZa
{
    /// <summary>
    /// livelli dei messaggi della simulazione (csiComponent.addLog)
    /// </summary>
    public enum csiSeverity
    {
        sim_sev_debug = csiLogStatus.debug
    }
}
