/*
 * Declares a plant element with no calculation of its own; its type code, the name
 * "DepStrippaggioAzoto" and the DepStrippaggio list icon identify it. The public territorio and
 * impianto fields start as null and are not assigned anywhere in this class.
 */
using System.Windows.Forms;

namespace selbeZa
{
    public class zenlelixDepStrippaggioAzoto : zenlelixElementoDep
    {
        public zenlelixTerritorio territorio = null;
        public zenlelixObject impianto = null;
        #region ---- costanti ----
        /// <summary>
        /// Category labels in the same "letter) name" form as the Category attributes on the other
        /// elements' properties.
        /// </summary>
        public const string catAdduzione = "E) Adduzione";
        public const string catGriglia = "G) Griglia";
        public const string catVerifiche = "V) Verifiche";
        #endregion

        #region ---- inizializzazione ----

        public zenlelixDepStrippaggioAzoto(zenlelixComponent component) : base(component) { }

        public zenlelixDepStrippaggioAzoto(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixDepStrippaggioAzoto(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
        {
            base.init();
        }
        #endregion

        #region ---- oggetti ----
        public override string objectName()
        {
            return "DepStrippaggioAzoto";
        }

        public override int zenlelixType()
        {
            return (int)zenlelixDepTypes.DepStrippaggioAzoto;
        }

        public override int getIcon(int mode)
        {
            return (int)zenlelixListImages.DepStrippaggio;
        }
        #endregion

    }
}
