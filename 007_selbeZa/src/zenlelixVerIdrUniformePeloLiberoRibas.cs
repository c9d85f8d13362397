/*
 * Models a flow check for a free-surface channel whose section is built as a sezRibas from
 * diameter D, the formula type and roughness K. It reuses the inherited circular-channel behaviour
 * and changes only its identity, its default h and the section type.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// Summary description for zenlelixVerIdrUniformePeloLiberoRibas.
    /// </summary>
    public class zenlelixVerIdrUniformePeloLiberoRibas : zenlelixVerIdrUniformePeloLiberoCirc
    {
        /// <summary>
        /// constructor
        /// </summary>
        public zenlelixVerIdrUniformePeloLiberoRibas(zenlelixComponent component) : base(component, 0) { }

        /// <summary>
        /// constructor
        /// </summary>
        public zenlelixVerIdrUniformePeloLiberoRibas(zenlelixComponent component, int index) : base(component, index) { }

        /// <summary>
        /// constructor
        /// </summary>
        public zenlelixVerIdrUniformePeloLiberoRibas(zenlelixComponent component, int index, bool bInit) : base(component, index)
        { }

        /// <summary>
        /// Valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            // The default value of h is 0.5, set after the base defaults so that it overrides
            // them.
            h = 0.5;
        }

        #region zenlelixObject
        /// <summary>
        /// Object Name
        /// </summary>
        public override string objectName() { return "VerIdrUniformePeloLiberoRibas"; }

        /// <summary>
        /// Object Type
        /// </summary>
        public override int zenlelixType() { return 3330; }

        public override int getIcon(int mode) { return 79; }
        #endregion

        #region code gen.

        #endregion

        #region funzionalità tipiche
        /// <summary>
        /// Create sezione
        /// </summary>
        public override void createSez()
        {
            // The section is built from the object's name, unlike the derived generic and box
            // sections, which use "Sez".
            sez = new sezRibas(Nome, D, DefNet.getTipoFormula(Formula), K);
        }
        #endregion

        #region Drawing calculations
        /// <summary>
        /// Interno
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            base.draw(mode);
        }
        #endregion
    }
  
}
