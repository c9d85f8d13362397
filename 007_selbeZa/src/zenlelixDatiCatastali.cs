/*
 * Keeps one record of cadastral fields as named variables in the csiObject base: each property
 * reads through getVarS or getVarD and writes through setVar under a key equal to its own name.
 * The properties fall into three Category groups: general data, the "Terreno" fields and the
 * "Fabbricato" fields. copyFrom moves every field from another instance through these same
 * setters. ToString builds a short label from the fields, or returns a placeholder when no Comune
 * is set.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiDatiCatastali : csiObject
    {
        /// <summary>
        /// The string argument is not used; the base gets a null component and index 0.
        /// </summary>
        public csiDatiCatastali(string s) : base(null, 0)
        {

        }
        public csiDatiCatastali(csiComponent component) : base(component, 0)
        {

        }
        public csiDatiCatastali(csiComponent component, int index) : base(component, index)
        {

        }
        /// <summary>
        /// bInit is ignored, so this behaves exactly like the two-argument constructor.
        /// </summary>
        public csiDatiCatastali(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }
        public override string objectName()
        {
            return "DatiCatastali";
        }
        public override string objectListName() 
        {
            return "Dati catastali";
        }
        /// <summary>
        /// Fixed type identifier for this class; it is returned as is and never computed.
        /// </summary>
        public override int csiType()
        {
            return 222;
        }
        public override int getIcon(int mode)
        {
            return 1005;
        }
        /// <summary>
        /// Reports the object as checked for every mode, since the mode argument is not read.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Copies all fifteen properties one by one and does not call base.copyFrom, so only these
        /// named variables are transferred.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            // The direct cast throws InvalidCastException when the source is not a
            // csiDatiCatastali, so callers must pass the same type.
            csiDatiCatastali dati = (csiDatiCatastali)csiObj;
            this.Provincia      = dati.Provincia;
            this.Comune         = dati.Comune;
            this.Sezione        = dati.Sezione;
            this.Foglio         = dati.Foglio;
            this.Particella     = dati.Particella;
            this.Subalterno     = dati.Subalterno;
            this.Classe         = dati.Classe;
            this.Superficie     = dati.Superficie;
            this.Qualità        = dati.Qualità;
            this.RedditoDominicale = dati.RedditoDominicale;
            this.RedditoAgrario = dati.RedditoAgrario;
            this.ZonaCensuaria  = dati.ZonaCensuaria;
            this.Categoria      = dati.Categoria;
            this.Consistenza    = dati.Consistenza;
            this.Rendita        = dati.Rendita;
        }
        public override string ToString()
        {
            // Only an empty Comune selects the placeholder. Example: Comune "X", Foglio "12",
            // Particella "34", Subalterno "" gives "X: 12.34.", because the separator before
            // Subalterno is always added.
            if (!Comune.Equals("")) return Comune+": " + Foglio + "."+ Particella + "."+ Subalterno;
            else                    return "(non assegnato)";
        }
        /// <summary>
        /// The letter prefixes in the Category names set the group order in a PropertyGrid, which
        /// sorts categories by name. The "T.1)" and "T.2)" groups therefore follow "T)".
        /// </summary>
        [Description("Provincia"), Category("T) Dati Catastali")]
        public string Provincia
        {
            get { return getVarS("Provincia"); }
            set { setVar("Provincia", value); }
        }
        [Description("Comune"), Category("T) Dati Catastali")]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }
        [Description("Sezione"), Category("T) Dati Catastali")]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }
        [Description("Foglio"), Category("T) Dati Catastali")]
        public string Foglio
        {
            get { return getVarS("Foglio"); }
            set { setVar("Foglio", value); }
        }
        [Description("Particella"), Category("T) Dati Catastali")]
        public string Particella
        {
            get { return getVarS("Particella"); }
            set { setVar("Particella", value); }
        }
        [Description("Subalterno"), Category("T) Dati Catastali")]
        public string Subalterno
        {
            get { return getVarS("Subalterno"); }
            set { setVar("Subalterno", value); }
        }
        [Description("Classe"), Category("T) Dati Catastali")]
        public string Classe
        {
            get { return getVarS("Classe"); }
            set { setVar("Classe", value); }
        }
        /// <summary>
        /// Numeric fields use getVarD, so they are read back as double and not as text.
        /// </summary>
        [Description("Superficie"), Category("T) Dati Catastali")]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set { setVar("Superficie", value); }
        }
        /// <summary>
        /// The variable key keeps the accented character, so any stored data must use the same
        /// spelling.
        /// </summary>
        [Description("Qualità"), Category("T.1) Dati Catastali Terreno")]
        public string Qualità
        {
            get { return getVarS("Qualità"); }
            set { setVar("Qualità", value); }
        }
        [Description("Reddito dominicale"), Category("T.1) Dati Catastali Terreno")]
        public double RedditoDominicale
        {
            get { return getVarD("RedditoDominicale"); }
            set { setVar("RedditoDominicale", value); }
        }
        [Description("Reddito agrario"), Category("T.1) Dati Catastali Terreno")]
        public double RedditoAgrario
        {
            get { return getVarD("RedditoAgrario"); }
            set { setVar("RedditoAgrario", value); }
        }
        [Description("ZonaCensuaria"), Category("T.2) Dati Catastali Fabbricato")]
        public string ZonaCensuaria
        {
            get { return getVarS("ZonaCensuaria"); }
            set { setVar("ZonaCensuaria", value); }
        }
        [Description("Categoria"), Category("T.2) Dati Catastali Fabbricato")]
        public string Categoria
        {
            get { return getVarS("Categoria"); }
            set { setVar("Categoria", value); }
        }
        [Description("Consistenza"), Category("T.2) Dati Catastali Fabbricato")]
        public double Consistenza
        {
            get { return getVarD("Consistenza"); }
            set { setVar("Consistenza", value); }
        }
        [Description("Rendita"), Category("T.2) Dati Catastali Fabbricato")]
        public double Rendita
        {
            get { return getVarD("Rendita"); }
            set { setVar("Rendita", value); }
        }

    }
}
