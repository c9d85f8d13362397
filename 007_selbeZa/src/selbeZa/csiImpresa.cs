using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Impresa (tipo 382, oggetto principale del modello): l'intestatario è il Nominativo della sua anagrafica
    /// </summary>
    public class csiImpresa : csiObject
    {
        public csiImpresa(csiComponent component) :
            base(component, 0)
        {
        }
        public csiImpresa(csiComponent component, int index) :
            base(component, index)
        {
            init();
        }
        [Description("Intestatario")]
        [Category("A) Generale")]
        public string Intestatario
        {
            get { return this.getVarS("Intestatario"); }
            set { this.setVar("Intestatario", value); }
        }
        public override int csiType()
        {
            return 382;
        }
    }
}
