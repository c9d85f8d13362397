/*
 * Defines csiTipoAssociazione as a csiObject whose four string properties (Nome, Descrizione,
 * Classe1, Classe2) are kept as named variables through getVarS and setVar. The overrides supply
 * its object name, list name and type code, and its check accepts the object in every mode. Only
 * the constructor that takes an index calls init.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace selbeZa
{
    public class csiTipoAssociazione : csiObject
    {
        /// <summary>
        /// Passes index 0 to the base constructor and, unlike the indexed constructor, does not
        /// call init.
        /// </summary>
        public csiTipoAssociazione(csiComponent component)
            : base(component, 0)
        {
        }
        public csiTipoAssociazione(csiComponent component, int index)
            : base(component, index)
        {
            this.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "TipoAssociazione";
        }
        public override string objectListName()
        {
            return "TipiAssociazione";
        }
        public override int csiType()
        {
            return 163;
        }
        /// <summary>
        /// Returns csiCheck.getTrue whatever the mode, so values such as an empty Nome or Classe1
        /// pass this check.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Returns an empty string, so any list or control that shows this object through ToString
        /// displays nothing instead of Nome.
        /// </summary>
        public override string ToString()
        {
            return "";
        }

        /// <summary>
        /// Nome dell'elemento
        /// </summary>
        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
        {
            // The key string must stay identical to the one in the setter, or values that are
            // written will not be read back.
            get { return this.getVarS("Nome"); }
            set { this.setVar("Nome", value); }
        }
        /// <summary>
        /// Descrizione
        /// </summary>
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return this.getVarS("Descrizione"); }
            set { this.setVar("Descrizione", value); }
        }
        /// <summary>
        /// Classe di cui può far parte l'associazione a sinistra
        /// </summary>
        [Description("Classe di cui può far parte l'associazione a sinistra")]
        [Category("A) Generale")]
        public string Classe1
        {
            get { return this.getVarS("Classe1"); }
            set { this.setVar("Classe1", value); }
        }
        /// <summary>
        /// Classe di cui può far parte l'associazione a destra
        /// </summary>
        [Description("Classe di cui può far parte l'associazione a destra")]
        [Category("A) Generale")]
        public string Classe2
        {
            get { return this.getVarS("Classe2"); }
            set { this.setVar("Classe2", value); }
        }
    }
}
