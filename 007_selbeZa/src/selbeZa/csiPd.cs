namespace selbeZa
{
    /// <summary>
    /// Voce di una scomposizione per codice a livelli (elementi tecnici, articoli di regolamento),
    /// come csiWp lo è per le lavorazioni: ordinamento e livelli da csiCodeTaxonomyItem.
    /// </summary>
    public class csiPd : csiCodeTaxonomyItem
    {
        public csiPd(csiComponent component, int index) : base(component, index)
        {
        }

        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
    }
}
