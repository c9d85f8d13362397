/*
 * Read-only verification record for a steel floor section. It is linked to a parent of type 595 by
 * matching its own Sezione field against the parent's Nome.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Sezione di verifica del solaio in acciaio: scheda in sola lettura legata per Sezione al Nome della sezione di solaio.
    /// </summary>
    public class csiSezioneVerificaSolaioAcciaio : csiObject
    {
        public const int ot_type = 629;
        /// <summary>
        /// Unlike the other two constructors, this one never calls init. The three-argument form
        /// lets the caller choose.
        /// </summary>
        public csiSezioneVerificaSolaioAcciaio(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioAcciaio(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override string objectName() { return "SezioneVerificaSolaioAcciaio"; }
        public override string objectListName() { return "SezioniVerificaSolaiAcciaio"; }
        public override int csiType() { return ot_type; }
        public override int getIcon(int mode) { return 1103; }
        public override int csiParent() { return 595; }
        public override string[] csiParentRelation() { return new string[] { "Sezione", "Nome" }; }

        /// <summary>
        /// Browsable(false) hides the link field from property grids, but it can still be read and
        /// set from code.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione { get { return getVarS("Sezione"); } set { setVar("Sezione", value); } }
    }
}
