using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Scheda di verifica di un impianto, allegata alla dichiarazione di rispondenza che ha lo
    /// stesso Codice. Le prove delle sottoclassi prendono l'esito da _ListofEsitoProva; la scheda
    /// entra nella stampa della dichiarazione solo se Presente.
    /// </summary>
    public class csiVerificaImpianto : csiObject
    {
        public const string catGenerale = "A) Generale";

        public static string[] _ListofEsitoProva = { "Non eseguita", "Positiva", "Negativa", "Non applicabile" };

        public csiVerificaImpianto(csiComponent component, int index) : base(component, index)
        {
        }

        [DisplayName("Codice")]
        [Description("Codice della dichiarazione di rispondenza")]
        [Category(catGenerale)]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }

        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Presente")]
        [Description("Impianto presente: la verifica è allegata alla dichiarazione")]
        [Category(catGenerale)]
        public bool Presente
        {
            get { return getVarB("Presente"); }
            set { setVar("Presente", value); }
        }
    }
}
