/*
 * Declares a nitrogen-stripping stage that takes all its behaviour from csiElementoDep, supplying
 * only its object name, type code and icon. setDefault applies the base defaults and then copies
 * from the component's object with the same type code.
 */
using System;

namespace selbeZa
{
    public class csiDepStrippaggioAzoto : csiElementoDep
    {
        #region Oggetti

        public csiTerritorio territorio = null;
        public csiObject impianto = null;

        #endregion

        #region Costanti

        public const string catAdduzione = "E) Adduzione";
        public const string catGriglia = "G) Griglia";
        public const string catVerifiche = "V) Verifiche";

        #endregion

        #region costructors

        public csiDepStrippaggioAzoto(csiComponent component) : base(component) { }
        public csiDepStrippaggioAzoto(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// With bInit false the element is created without running init. The one-argument
        /// constructor never runs it.
        /// </summary>
        public csiDepStrippaggioAzoto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        #region metodi di base

        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(component.getObject(this.csiType()));
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "DepStrippaggioAzoto";
        }

        public override Int32 csiType()
        {
            return (int)csiObjType.obtDepStrippAmmonia;
        }

        #endregion

        #region Metodi da ridefinire

        public override int getIcon(int mode)
        {
            return (int)csiSymbol.scsdepUp;
        }

        #endregion
    }
}
