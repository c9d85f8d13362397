using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Studio tecnico (tipo 3091, oggetto principale del modello): l'intestatario è il Nominativo della sua anagrafica
    /// </summary>
    public class csiStudioTecnico : csiObject
    {
        public csiStudioTecnico(csiComponent component) :
            base(component, 0)
        {
        }
        public csiStudioTecnico(csiComponent component, int index) :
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
            return 3091;
        }
    }
}
