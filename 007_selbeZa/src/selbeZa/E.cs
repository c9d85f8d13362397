namespace selbeZa
{
    /// <summary>
    /// comandi del plinto (csiPlinto): il Progetto apre l'editor dell'oggetto progetto, come nel
    /// muro di sostegno e nella paratia (cmd 6)
    /// </summary>
    public enum E
    {
        A_OUT_MAKE_IT = csiActionCommand.cmd_EDIT_OBJECT
    }
}
