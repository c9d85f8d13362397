namespace selbeZa
{
    /// <summary>
    /// Classe per la gestione della Sezione a T per trave in c.a.
    /// </summary>
    public class sezTravettoCA : sezTCA
    {
        /// <summary>
        /// Adds nothing, but the verStruct copy constructors dispatch on this type name.
        /// </summary>
        public sezTravettoCA(string Nome, double Larg, double Alt, double s_ala, double s_nerv) : 
        base(Nome, Larg, Alt, s_ala, s_nerv)
        {
            
        }
        public sezTravettoCA(sezTravettoCA sez) : base(sez)
        {
            
        }
    }
}
