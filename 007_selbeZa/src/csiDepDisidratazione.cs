/*
 * Defines a dehydration stage of the plant model that adds no variables of its own. Construction,
 * defaults and behaviour come from csiElementoDep, and this class only supplies its object name,
 * type code and icon.
 */
using System;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiDepDisidratazione : csiElementoDep
    {
        #region costructors

        public csiDepDisidratazione(csiComponent component) : base(component) { }
        /// <summary>
        /// Only the constructors that take an index run init. The one-argument constructor skips
        /// it, and in the three-argument form bInit decides.
        /// </summary>
        public csiDepDisidratazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDepDisidratazione(csiComponent component, int index, bool bInit) : base(component, index)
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
            return "DepDisidratazione";
        }

        public override Int32 csiType()
        {
            return (int)csiObjType.obtDepDehydration;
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
