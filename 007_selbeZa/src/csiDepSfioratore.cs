/*
 * Models an overflow element that takes the rain flow and the maximum downstream flow from the
 * plant, and stores its own weir length, width and slope as named variables. recalc refreshes both
 * flows on every call and applies default dimensions for @default. It then ends in @calc, which
 * returns true without further computation. ExecuteAction sends action 99 to recalc, with param3
 * as the branch name, followed by refresh; every other action goes to the base class.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDepSfioratore : csiElementoDep
    {
        #region Costanti

        public const string catSfioratore = "D) Sfioratore";
        public static sezCirc sez = null;
        #endregion

        #region costructors

        public csiDepSfioratore(csiComponent component) : base(component) { }
        public csiDepSfioratore(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDepSfioratore(csiComponent component, int index, bool bInit) : base(component, index)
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
            return "DepSfioratore";
        }

        public override Int32 csiType()
        {
            return (int)csiObjType.obtDepOverflow;
        }

        #endregion

        #region Metodi da ridefinire

        public override int getIcon(int mode)
        {
            return (int)csiSymbol.scvSfioratoreRetSecPrimVasca;
        }

        public override string[] getHideProperties()
        {
            // Returns the base class's hidden list unchanged, as a new array.
            List<String> l = new List<String>(base.getHideProperties());
            return l.ToArray();
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // The tooltip text is fixed, whatever the draw mode.
            return "Sfioratore";
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);
            // Action 99 recalculates with param3 as the branch name, for example @default to reset
            // the dimensions. It then refreshes the element and reports the action as handled.
            if (action == 99)
            {
                recalc(param3);
                refresh();
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool recalc(string name)
        {
            // Both flows are overwritten from the plant before any branch is chosen. Values set
            // through the Qpioggia and Qmax setters last only until the next recalc.
            this.setVar("Qpioggia", this.getImpianto().Qtot);
            this.setVar("Qmax", this.getImpianto().Qdep);

            if (name.Equals("@default"))
            {
                // The default weir is 10 m long and 2 m wide with a slope of 0.3 percent; @calc
                // then runs.
                Lunghezza = 10;
                Larghezza = 2;
                Pendenza = 0.3;
                return recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                // @calc adds no computation beyond the flow refresh at the top.
                return true;
            }

            // Any other name, including an unknown one, is handled as @calc.
            return recalc("@calc");
        }

        #endregion

        #region Proprietà 

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName(@"Portata di pioggia")]
        [Description(@"Portata di pioggia")]
        [Category(@"C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Qpioggia
        {
            get
            {
                return this.getVarD("Qpioggia");
            }
            set
            {
                this.setVar("Qpioggia", value);
            }
        }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName(@"Portata massima a valle")]
        [Description(@"Portata massima a valle")]
        [Category(@"C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Qmax
        {
            get
            {
                return this.getVarD("Qmax");
            }
            set
            {
                this.setVar("Qmax", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName(@"Lunghezza")]
        [Description(@"Lunghezza")]
        [Category(@"D) Sfioratore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get
            {
                return this.getVarD("Lunghezza");
            }
            set
            {
                this.setVar("Lunghezza", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName(@"Larghezza")]
        [Description(@"Larghezza")]
        [Category(@"D) Sfioratore")]
        public double Larghezza
        {
            get
            {
                return this.getVarD("Larghezza");
            }
            set
            {
                this.setVar("Larghezza", value);
            }
        }

        [DisplayName(@"Pendenza")]
        [Description(@"Pendenza %")]
        [Category(@"D) Sfioratore")]
        public double Pendenza
        {
            get
            {
                return this.getVarD("Pendenza");
            }
            set
            {
                this.setVar("Pendenza", value);
            }
        }

        #endregion

        #region Proprietà di verifica Sfioratore

        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName(@"Velocità massima")]
        [Description(@"Velocità massima")]
        [Category(@"V) Verifiche")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Vg
        {
            get
            {
                return this.getVarD("Vg");
            }
            set
            {
                this.setVar("Vg", value);
            }
        }

        #endregion
    }
}
