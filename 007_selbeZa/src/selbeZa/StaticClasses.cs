// Classi statiche delle librerie del produttore che i file nominano solo con "using static":
// nessun membro vi è letto, quindi esistono vuote.

namespace selbeZa
{
    public static class CSILIBStaticClass
    {
    }

    public static class betaStaticClass
    {
    }
}

namespace SisCad_WF
{
    public static class OMNIA
    {
        public static class SIGIStaticClass
        {
        }
    }
}
