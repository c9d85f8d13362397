using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Base dei collegamenti della rete in pressione (condotte, pompe, valvole) fra due nodi, come
    /// csiRPNodoBase lo è per i nodi: nome unico fra i tipi 1106, 1108 e 1107, nodo di origine e
    /// di recapito, lunghezza.
    /// </summary>
    public class csiRPTrattoBase : csiObject
    {
        public const string catGenerale = "A) Generale";
        public const string catGeometria = "C) Geometria";

        [Description("Nome")]
        [Category(catGenerale)]
        public string Nome { get { return getVarS("Nome"); } set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); } }

        [Description("Nodo di origine")]
        [Category(catGenerale)]
        public string Origine { get { return getVarS("Origine"); } set { setVar("Origine", value); } }

        [Description("Nodo di recapito")]
        [Category(catGenerale)]
        public string Recapito { get { return getVarS("Recapito"); } set { setVar("Recapito", value); } }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Length { get { return getVarD("Length"); } set { setVar("Length", value); } }

        public csiRPTrattoBase(csiComponent component) : base(component)
        {
        }

        public csiRPTrattoBase(csiComponent component, int index) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            // Mentre si carica resta il nome salvato; altrimenti un nome nuovo, unico fra i tipi
            // di collegamento 1106, 1108 e 1107.
            if (!csiComponent.bLoading)
                Nome = component.getNextName(new int[] { 1106, 1108, 1107 }, "Nome", "");
        }

        public override String getName() { return Nome; }
        public override String getPropKeyName() { return "Nome"; }

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già presente");
            if (Nome.Equals("")) return csiCheck.getFalse("Nome non presente");
            return csiCheck.getTrue();
        }
    }
}
