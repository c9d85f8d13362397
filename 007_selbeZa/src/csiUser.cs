namespace selbeZa
{
    /// <summary>
    /// Informazioni riguardanti l'utente connesso
    /// </summary>
    public class csiUser
    {
        public csiUser()
        {
            // Names start as empty strings so ToString can call Equals on them; password is left
            // unset and stays null.
            this.Nominativo = "";
            this.username = "";
            this.connect = false;
        }
        /// <summary>
        /// nome e cognome utente
        /// </summary>
        public string Nominativo;
        /// <summary>
        /// nome utente
        /// </summary>
        public string username;
        /// <summary>
        /// password corrente
        /// </summary>
        public string password;
        /// <summary>
        /// utente connesso
        /// </summary>
        public bool connect;

        public override string ToString()
        {
            // Preference order is full name, then username, then a fixed placeholder when both are
            // empty.
            if (!this.Nominativo.Equals("")) return this.Nominativo;
            if (!this.username.Equals("")) return this.username;
            return "(non assegnato)";
        }

    }
}
