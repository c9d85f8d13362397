/*
 * Read-only verification record for a latero-cement floor section. Its type code comes from
 * csiTypes, and its parent type comes from csiSezioneSolaioLC, matched through Sezione against the
 * parent's Nome.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Sezione di verifica del solaio in latero-cemento: scheda in sola lettura legata per Sezione al Nome della sezione di solaio.
    /// </summary>
    public class csiSezioneVerificaSolaioLC : csiObject
    {
        public const int ot_type = (int)csiTypes.ot_VerificaSolaioLC;
        /// <summary>
        /// This constructor leaves init out. init runs in the index constructor, and in the
        /// three-argument one when bInit is true.
        /// </summary>
        public csiSezioneVerificaSolaioLC(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioLC(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioLC(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override string objectName() { return "SezioneVerificaSolaioLC"; }
        public override string objectListName() { return "SezioniVerificaSolaiLC"; }
        public override int csiType() { return ot_type; }
        public override int getIcon(int mode) { return 1103; }
        public override int csiParent() { return csiSezioneSolaioLC.ot_type; }
        public override string[] csiParentRelation() { return new string[] { "Sezione", "Nome" }; }

        /// <summary>
        /// Browsable(false) hides this field from property grids. It holds the Nome of the parent
        /// section.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione { get { return getVarS("Sezione"); } set { setVar("Sezione", value); } }
    }
}
