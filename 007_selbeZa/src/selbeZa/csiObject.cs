namespace selbeZa
{
    public partial class csiObject
    {
        /// <summary>
        /// tipi di oggetto dell'impianto termico (uguali a csiType() delle classi)
        /// </summary>
        public static class enumElements
        {
            public const int Piano = csiComponent.csiOTType.Piano;
            public const int Vano = csiComponent.csiOTType.Vano;
            public const int CollettoreTermico = 481;
            public const int Calorifero = 535;
            public const int Generatore = 542;
            public const int Raccordo = (int)csiNType.n_FittingRaccordo;
            public const int PannelloRadiante = 552;
            public const int ImpiantoTermico = 801;
            public const int DiramazioneTermica = (int)csiClass.DiramazioneTerm;
            public const int ColonnaMontanteTermico = (int)csiClassID.MontanteTerm;
        }

        /// <summary>azioni inviate agli elementi dell'impianto (ExecuteAction)</summary>
        public enum action
        {
            Verifica = 1001
        }

        /// <summary>modi della verifica (getVerifica)</summary>
        public static class verificaMode
        {
            public const int idraulica = 0;
        }

        /// <summary>tipi di riferimento delle proprieta' (RefKeyAttribute.refType)</summary>
        public enum csiRefType
        {
            ref_table = 2
        }
    }
}
