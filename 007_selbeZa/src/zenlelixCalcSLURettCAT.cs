/*
 * Computes the shear resistance of a rectangular reinforced concrete section, with and without
 * stirrups, under an axial load N. init builds the csiStaffeCA object from the string stored under
 * Staffe. recalc reads the stirrup area and spacing, passes geometry, bar areas and material
 * values to a sezRettCA, and calls calcTlim once without stirrups and, when the stirrups have
 * area, once with them. The unreinforced result is stored as text and the reinforced one as a
 * number.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using csiCommand.utility;
using selbeZaCA.TypeEditor;
using selbeZa;
using csiCommand;
using System.ComponentModel;






namespace selbeZa
{
    /// <summary>
    /// Calcolo Taglio per sezione rettangolare
    /// </summary>
    public class csiCalcSLURettCAT : csiCalcRettCA
    {
        /// <summary>
        /// Created in init, so init must run before recalc or the Staffe property reads it.
        /// </summary>
        private csiStaffeCA iStaffe;

        public csiCalcSLURettCAT(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcSLURettCAT(csiComponent component, int index) : base(component, index)
        {
        }

        public csiCalcSLURettCAT(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        /// <summary>
        /// Inizializzazione 
        /// </summary>
        public override void init()
        {
            base.init();
            // Rebuilt from the text saved under Staffe each time init runs.
            iStaffe = new csiStaffeCA(this, "Staffe", getVarS("Staffe"), false);
        }

        /// <summary>
        /// Imposta i valori di default della sezione. 
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CalcSLURettCAT";
        }

        public override int csiType()
        {
            return 3310;
        }

        public override bool recalc(string name)
        {
            if (name.StartsWith("@create")) return false;
            if (Base == 0 || Altezza == 0) return false;
            sezRettCA a = new sezRettCA(Nome, Base, Altezza);
            a.setAfTesa(Aft.area);
            a.setAfCompressa(Afc.area);

            sezStructCA.Rb_primo = this.fcd * 10;		//sezione 
            sezStructCA.Ra_star = this.fyd * 10;		//sezione 
            sezStructCA.Ea = this.Es * 10;				//sezione 

            sezStructCA.copriferro = this.c;			//sezione
            sezStructCA.copriferro2 = this.c2;			//sezione

            // Besides the scaled values above, this calculation also passes the unscaled
            // characteristic and design strengths.
            sezStructCA.fck = this.fck;
            sezStructCA.fcd = this.fcd;
            sezStructCA.fyk = this.fyk;
            sezStructCA.fyd = this.fyd;



            try
            {
                double areastaffe = iStaffe.area;
                double passostaffe = iStaffe.passo;
                double Vrd_no;
                double Vrd_si;
                double staffab;
                double staffaso;
                double average;
                try
                {
                    // N is multiplied by 1000 before the call; average comes back through out and
                    // is only used when Vrd_no is zero.
                    Vrd_no = a.calcTlim(N * 1000, out average);

                    // With no stirrup area the reinforced calculation is skipped and Vrd_si is
                    // zero.
                    if (areastaffe > 0)
                        Vrd_si = a.calcTlim(N * 1000, areastaffe, passostaffe, out staffab, out staffaso);
                    else
                        Vrd_si = 0;
                }
                catch
                {
                    // A failure in either calcTlim call shows a message and returns false before
                    // anything is stored.
                    csiActionCommand.ShowMessage(component, this, "Errore di calcolo");
                    return false;
                }


                // A zero resistance stores a message saying shear reinforcement is needed, with
                // average/1000 as the bound. Otherwise the value divided by 1000 is stored as text
                // with up to two decimals, e.g. 123456 becomes "123.46".
                if (Vrd_no == 0)
                    setVar("Vrd_NoFe", "Occorre armare a taglio\r\nVrd<" + (average / 1000).ToString("0.##"));
                else
                    setVar("Vrd_NoFe", (Vrd_no / 1000).ToString("0.##"));

                // Vrd is stored as a number, divided by 1000 and rounded to two decimals, so it is
                // 0 when no stirrups are given.
                setVar("Vrd", Math.Round(Vrd_si / 1000, 2));

            }
            catch { }
            return true;
        }

        #region proprietà

        [Category("E) Armature")]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [Description("Area di ferro tesa")]
        [SdM(uSdM.cmq, uSdM.cmq)]
        public selbeZa.csiStaffeCA Staffe
        {
            get { return iStaffe; }
            // Assignments are ignored; the grid edits the stirrup object in place through its
            // expandable sub-properties.
            set { }
        }



        /// <summary>
        /// Axial load in kN according to its SdM attribute; recalc multiplies it by 1000.
        /// </summary>
        [Category("F) Sollecitazioni")]
        [Description("Carico assiale applicato")]
        [DisplayName("Carico assiale")]
        [SdM(uSdM.kN, uSdM.kN)]
        public double N
        {
            get { return getVarD("N"); }
            set { setVar("N", value); }
        }



        /// <summary>
        /// Vrd_NoFe is a string because it may hold either a number or the message written by
        /// recalc.
        /// </summary>
        [Category("G) Verifiche")]
        [Description("Resistenza a taglio per sezioni non armate")]
        [DisplayName("Vrd senza armatura a taglio")]
        [SdM(uSdM.kN, uSdM.kN)]
        public string Vrd_NoFe
        {
            get { return getVarS("Vrd_NoFe"); }

        }
        [Category("G) Verifiche")]
        [Description("Resistenza a taglio per sezioni armate a taglio")]
        [DisplayName("Vrd con armatura a taglio")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Vrd
        {
            get { return getVarD("Vrd"); }

        }

        #endregion

    }
}
