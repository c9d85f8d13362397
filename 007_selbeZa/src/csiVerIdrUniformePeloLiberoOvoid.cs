/*
 * Variant of csiVerIdrUniformePeloLiberoCirc that keeps its behaviour except createSez, which
 * builds a sezOvoid from Nome, D, the formula type from Formula and K, and setDefault, which sets
 * h to 0.5 after the base defaults.
 */
namespace selbeZa
{
    public class csiVerIdrUniformePeloLiberoOvoid : csiVerIdrUniformePeloLiberoCirc
    {
        public csiVerIdrUniformePeloLiberoOvoid(csiComponent component) : base(component, 0) { }
        public csiVerIdrUniformePeloLiberoOvoid(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// None of these constructors calls init; they only pass component and index to the base.
        /// </summary>
        public csiVerIdrUniformePeloLiberoOvoid(csiComponent component, int index, bool bInit) : base(component, index)
        { }

        public override void setDefault()
        {
            base.setDefault();
            h = 0.5;
        }

        public override string objectName()
        {
            return "VerIdrUniformePeloLiberoOvoid";
        }

        public override int csiType()
        {
            return 3260;
        }

        public override int getIcon(int mode)
        {
            return 78;
        }

        public override void createSez()
        {
            sez = new sezOvoid(Nome, D, DefNet.getTipoFormula(Formula), K) ;
        }

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }
    }
}
