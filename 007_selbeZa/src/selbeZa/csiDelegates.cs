using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Processi lanciati dai comandi (finestra di esecuzione): restituiscono l'esito
    /// </summary>
    public delegate bool executeProcessDelegate();
    public delegate bool executeProcessDelegateI(int mode);
    public delegate bool executeProcessDelegateS(string parameter);
    public delegate bool executeProcessDelegateSS(string parameter1, string parameter2);
    public delegate bool executeProcessDelegateIS(int mode, string parameters);
    public delegate bool executeProcessDelegateSI(string paramS, int paramI);

    /// <summary>
    /// Calcoli lanciati dai comandi (finestra di calcolo): restituiscono i messaggi del calcolo
    /// </summary>
    public delegate List<csiObjectMsgLink> executeProcess2DelegateI(int mode);
    public delegate List<csiObjectMsgLink> executeProcess2DelegateOI(csiObject csiObj, int mode);
    public delegate List<csiObjectMsgLink> executeProcess2DelegateS(string parameters);
    public delegate List<csiObjectMsgLink> executeProcess2DelegateRefresh(string objLink, IEdsCADView cadView);

    /// <summary>
    /// Caricamento di un documento
    /// </summary>
    public delegate bool loadProcessDelegate(object doc);

    /// <summary>
    /// Simulazione tra due date
    /// </summary>
    public delegate bool simulateProcessDelegate(DateTime DataInizio, DateTime DataFine);

    /// <summary>
    /// Lista di nomi a partire da un nome (es. recapiti di un'area)
    /// </summary>
    public delegate string[] getListS(string name);

    /// <summary>
    /// Funzione double -> double (es. durata dal costo)
    /// </summary>
    public delegate double funcD2D(double value);
}
