/*
 * Stores one lightning-risk row per risk and zone. add writes the eight components given by the
 * caller, plus their sum R, into a new row and registers that row with the component. R is stored
 * at creation rather than computed when read. Apart from Nome, every property only reads a stored
 * field back.
 */
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// rischio di una zona per la protezione dai fulmini (CEI EN 62305-2): le componenti Ra, Rb, Rc, Rm,
    /// Ru, Rv, Rw, Rz e il rischio R, loro somma. Nome è il rischio (R1...R4), Zona la zona.
    /// </summary>
    public class csiRischiRF : csiObject
    {
        public const int ot_type = 589;

        public csiRischiRF(csiComponent component) : base(component, 0)
        {
        }

        public csiRischiRF(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "RischiRF";
        }

        public override string objectListName()
        {
            return "Rischi";
        }

        public override int csiType()
        {
            return ot_type;
        }

        /// <summary>
        /// aggiunge il rischio Nome della zona con le sue componenti
        /// </summary>
        public static csiRischiRF add(csiComponent component, string Nome, string Zona,
            double Ra, double Rb, double Rc, double Rm, double Ru, double Rv, double Rw, double Rz)
        {
            // The row is created and given its defaults before any field is written. It is added
            // to the component only once it is complete.
            csiRischiRF r = new csiRischiRF(component, 0);
            r.createDataRow();
            r.setDefault();
            r.Nome = Nome;
            r.setVar("Zona", Zona);
            r.setVar("Ra", Ra);
            r.setVar("Rb", Rb);
            r.setVar("Rc", Rc);
            r.setVar("Rm", Rm);
            r.setVar("Ru", Ru);
            r.setVar("Rv", Rv);
            r.setVar("Rw", Rw);
            r.setVar("Rz", Rz);
            // R is the plain sum of the eight components. For example, Ra 1e-6, Rb 2e-6 and the
            // rest 0 give R = 3e-6.
            r.setVar("R", Ra + Rb + Rc + Rm + Ru + Rv + Rw + Rz);
            component.addNewObject(r);
            // The newly added row is returned to the caller.
            return r;
        }

        [DisplayName("Nome"), Description("Rischio (R1 perdita di vite umane, R2 di servizio pubblico, R3 di patrimonio culturale, R4 economico)"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        [DisplayName("Zona"), Description("Zona"), Category("A) Generale")]
        public string Zona { get { return getVarS("Zona"); } }

        [DisplayName("R"), Description("Rischio: somma delle componenti"), Category("B) Rischio")]
        public double R { get { return getVarD("R"); } }

        [DisplayName("Ra"), Category("B) Rischio")]
        public double Ra { get { return getVarD("Ra"); } }
        [DisplayName("Rb"), Category("B) Rischio")]
        public double Rb { get { return getVarD("Rb"); } }
        [DisplayName("Rc"), Category("B) Rischio")]
        public double Rc { get { return getVarD("Rc"); } }
        [DisplayName("Rm"), Category("B) Rischio")]
        public double Rm { get { return getVarD("Rm"); } }
        [DisplayName("Ru"), Category("B) Rischio")]
        public double Ru { get { return getVarD("Ru"); } }
        [DisplayName("Rv"), Category("B) Rischio")]
        public double Rv { get { return getVarD("Rv"); } }
        [DisplayName("Rw"), Category("B) Rischio")]
        public double Rw { get { return getVarD("Rw"); } }
        [DisplayName("Rz"), Category("B) Rischio")]
        public double Rz { get { return getVarD("Rz"); } }
    }
}
