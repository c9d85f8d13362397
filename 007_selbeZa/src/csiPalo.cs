/*
 * Models a pile as an element with a diameter, a length and stored result values (normal force and
 * the two shear components). setDefault copies from the component's object of this type, then
 * takes the next free name. Under the "pali" extension it also takes diameter and length from the
 * type-654 csiPalificata. The volume comes from the cylinder formula, and the insert check rejects
 * duplicate or empty names.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPalo : csiElement
    {

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Diametro")]
        [Description("Diametro del palo")]
        [Category("G) Geometria")]
        public double Diametro
        {
            // Used together with Lunghezza in getVolume.
            get { return this.getVarD("Diametro"); }
            set { this.setVar("Diametro", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Diametro del palo")]
        [Category("G) Geometria")]
        public double Lunghezza
        {
            get { return this.getVarD("Lunghezza"); }
            set { this.setVar("Lunghezza", value); }
        }

        [Description("Sforzo normale [kN]")]
        [Category("R) Risultati")]
        public double N
        {
            // Results are only stored and read back here; nothing in this class computes them.
            get { return this.getVarD("N"); }
            set { this.setVar("N", value); }
        }
        [Description("Componente del taglio lungo X [kN]")]
        [Category("R) Risultati")]
        public double Tx
        {
            get { return this.getVarD("Tx"); }
            set { this.setVar("Tx", value); }
        }
        [Description("Componente del taglio lungo Y [kN]")]
        [Category("R) Risultati")]
        public double Ty
        {
            get { return this.getVarD("Ty"); }
            set { this.setVar("Ty", value); }
        }

        private class objStringConverter : StringConverter   
        {                                                    
                                                             
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;   

            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;   
            }


            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;   
            }
        }

        private const string catGenerale = "A) Generale";
        private const string catGeometria = "G) Geometria";
        private const string catRisultati = "R) Risultati";
        #region csiObject

        public csiPalo(csiComponent component)
            : base(component, 0)
        {
        }

        public csiPalo(csiComponent component, int index)
            : base(component, index)
        {
            // The two-argument constructor always runs init; the three-argument one runs it only
            // when bInit is true.
            init();
        }

        public csiPalo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            // The order matters: copyFrom sets Nome to the ID, and the next free name then
            // overwrites it before the pile group values are applied.
            base.setDefault();
            this.copyFrom(component.getObject(this.csiType()));
            this.Nome = component.getNextName(this.csiType(), "");

            if (getExt().Equals("pali"))
            {
                // When no csiPalificata exists at index 1, the values copied from the template
                // object stay in place.
                csiPalificata pali = (csiPalificata)component.getObject(654, 1);
                if (pali != null)
                {
                    this.Diametro = pali.DiamPali;
                    this.Lunghezza = pali.Lunghezza;
                }
            }
        }

        public override void init()
        {
            base.init();

            // Every init also calls csiEdificio.checkPiani on the component.
            csiEdificio.checkPiani(component);
        }


        public override void copyFrom(csiObject csiObj)
        {
            // The direct cast requires a csiPalo argument, so any other type throws
            // InvalidCastException. Base copyFrom is not called, and Diametro and Lunghezza are
            // not copied.
            csiPalo pal = (csiPalo)csiObj;
            this.Nome = this.ID.ToString();
            // The copy lands one unit further along X and Y than the source, with the same
            // rotation and type.
            this.X = pal.X + 1;
            this.Y = pal.Y + 1;
            this.setRotZ(pal.getRotZ());
            this.Tipologia = pal.Tipologia;
        }

        public override string objectName()
        {
            return "Palo";
        }
        public override string objectListName()
        {
            return "Pali";
        }
        public override int csiType()
        {
            return 657;
        }
        public override int csiParent()
        {
            return 113;
        }
        public override string getBlockRef(int drawnum)
        {
            return component.getBlocksPath() + "Palo.dwg";
        }
        public override int getIcon(int mode)
        {
            return 71;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            return "Palo " + this.Nome;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Duplicate names are rejected only in insert mode, while an empty name is rejected in
            // every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            if ((Nome.Equals("")))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }
        #endregion


        public override double getVolume()
        {
            // Cylinder volume L·πD²/4: with a diameter of 0.6 and a length of 10 this gives about
            // 0.2827 × 10 ≈ 2.83.
            return Lunghezza * (Math.PI * Diametro * Diametro / 4);
        }
        public override double getLunghezza(int drawmode)
        {
            return Lunghezza;
        }


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                // For command 1 in mode 0 the listed columns are the name, the position and the
                // two dimensions.
                ac.columns = "Nome;X;Y;Diametro;Lunghezza";

            }
            return ac;
        }
    }
}
