namespace selbeZa
{
    /// <summary>
    /// risultati della verifica del paramento del muro di sostegno a una quota (z, p, M, T, N, armature),
    /// letti da csiMuroSostegno come verifiche del paramento
    /// </summary>
    public class csiParamentoMuroSostegno : csiStrutturaAMensolaMuroSostegno
    {
        public csiParamentoMuroSostegno(csiComponent component) : base(component, 0)
        {
        }

        public csiParamentoMuroSostegno(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "ParamentoMuroSostegno";
        }

        public override int csiType()
        {
            return (int)csiTypes.VerificaParamento;
        }
    }
}
