/*
 * Runs an ultimate-limit-state shear check on a rectangular reinforced-concrete section, both with
 * and without stirrups. init creates the stirrup object from the stored Staffe text. recalc builds
 * a sezRettCA, assigns material values on sezStructCA, and computes the shear limits from the
 * axial load N and the stirrup area and spacing. It stores a text result for the case without
 * stirrups and a number for the case with them.
 */
using System;
using zenlelixPlex;
using System.ComponentModel;
using zenlelixMaps.Geo;
using sdObjDetail;

namespace selbeZa
{
    public class zenlelixCalcSLURettCAT : zenlelixCalcRettCA
    {
        /// <summary>
        /// Created in init from the stored Staffe value, so it is null until init has run.
        /// </summary>
        private zenlelixStaffeCA iStaffe;
        public zenlelixCalcSLURettCAT(zenlelixComponent component) : base(component) { }
        public zenlelixCalcSLURettCAT(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixCalcSLURettCAT(zenlelixComponent component, int index, bool bInit) : base(component, index) { }

        public override void init()
        {
            base.init();
            iStaffe = new zenlelixStaffeCA(this,"Staffe", getVarS("Staffe"), false);
        }


        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CalcSLURettCAT";
        }

        public override int zenlelixType()
        {
            return 3310;
        }

        public override bool recalc(string name)
        {
            if (name.StartsWith("@create")) return false;

            if (Base == 0 || Altezza == 0) return false; 
            sezRettCA sez = new sezRettCA(Nome, Base, Altezza);
            sez.setAfTesa(Aft.area);
            sez.setAfCompressa(Afc.area);
            sezStructCA.Rb_primo = fcd * 10;
            sezStructCA.Ra_star = fyd * 10;
            sezStructCA.Ea = Es * 10;
            sezStructCA.copriferro = c;
            sezStructCA.copriferro2 = c2;
            // Besides the scaled values above, the unscaled characteristic and design strengths
            // are also assigned for the shear calculation.
            sezStructCA.fck = fck;
            sezStructCA.fcd = fcd;
            sezStructCA.fyk = fyk;
            sezStructCA.fyd = fyd;
            try
            {
                double ff = iStaffe.area;
                double passo = iStaffe.passo;
                // Unlike the bending checks, nothing here tests for a nonzero load; the shear
                // limits are always computed.
                double Vrd = 0, Vrd_def = 0, Vrd_ver = 0, Vrd_ver_fe = 0, Vrd_stampo_fe = 0;
 
                try
                {
                    // N is scaled by 1000, so N = 150 gives 150000; the call returns the check
                    // value and outputs a limit through Vrd_def.
                    Vrd_ver = sez.calcTlim(N * 1000, out Vrd_def);
                    // The stirrup case runs only when the stirrup area is positive; otherwise
                    // Vrd_stampo_fe stays 0 and Vrd is stored as 0.
                    if (ff > 0) Vrd_stampo_fe = sez.calcTlim(N * 1000, ff, passo, out Vrd, out Vrd_ver_fe);
                }
                catch
                {
                    zenlelixActionCommand.ShowMessage(component, this, "Errore di calcolo");
                    return false;
                }

                // A zero check value means the section needs shear reinforcement, and the text
                // then shows the limit, so Vrd_def = 85000 gives "Vrd<85"; otherwise the text is
                // the value divided by 1000 with up to two decimals.
                if (Vrd_ver == 0) setVar("Vrd_NoFe", "Occorre armare a taglio\r\nVrd<" + (Vrd_def / 1000).ToString("0.##"));
                else setVar("Vrd_NoFe", (Vrd_ver / 1000).ToString("0.##"));

                

                // Divided by 1000 and rounded to 2 decimals.
                setVar("Vrd", Math.Round(Vrd_stampo_fe / 1000, 2));
            }
            catch
            {
            }
            return true;
        }

        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Area di ferro tesa")]
        [Category("E) Armature")]
        public zenlelixStaffeCA Staffe
        {
            // The setter discards assignments, so edits go through the expanded object's own
            // members.
            get { return iStaffe; }
            set { return; }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico assiale")]
        [Description("Carico assiale applicato")]
        [Category("F) Sollecitazioni")]
        public double N
        {
            get { return getVarD(); }
            set { setVar(value); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Vrd senza armatura a taglio")]
        [Description("Resistenza a taglio per sezioni non armate")]
        [Category("G) Verifiche")]
        public string Vrd_NoFe
        {
            // A string because it may hold either a number or the reinforcement message.
            get { return getVarS("Vrd_NoFe"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Vrd con armatura a taglio")]
        [Description("Resistenza a taglio per sezioni armate a taglio")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double Vrd
        {
            get { return getVarD(); }
        }
    }
}
