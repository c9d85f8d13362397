/*
 * Computes design moments, shears and reactions for a single beam span from its end restraints and
 * loads, then draws the beam with its moment and shear diagrams. recalc splits Schema into
 * VincoloA and VincoloB and combines the factored loads into Q and the mid-span force into Fm. It
 * stores these before calling calcSollecitazioni, which reads them back and returns end moments,
 * span moment, end shears and reactions. recalc writes those results, plus the resistances Mrd and
 * Vrd, into the variable store that the read-only properties expose. getM and getT evaluate moment
 * and shear at a position x for the same restraint cases, and draw calls recalc before sampling
 * them.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCalcSchemi : csiCalcObject
    {
        /// <summary>
        /// Category names for the property grid; the letter prefix sets their order under the
        /// grid's alphabetical category sort. catSchema shares its C) prefix with catAcciaio, and
        /// catCarichiQ shares F) with catArmature.
        /// </summary>
        public const string catCls = "B) Calcestruzzo";
        public const string catAcciaio = "C) Acciaio";
        public const string catSchema = "C) Schema";
        public const string catResistenza = "D) Resistenza";
        public const string catCarichiG = "E) Carichi permanenti";
        public const string catCarichiQ = "F) Carichi variabili";
        public const string catArmature = "F) Armature";
        public const string catReazioni = "R) Reazioni vincolari";
        public const string catSollecitazioni = "G) Sollecitazioni";
        public const string catVerificheFlessione = "H) Verifiche a flessione";
        public const string catVerificheTaglio = "I) Verifiche a taglio";

        /// <summary>
        /// Passes index 0 and skips init, unlike the two other constructors.
        /// </summary>
        public csiCalcSchemi(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcSchemi(csiComponent component, int index)
           : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false, init is not called here and is left to the caller.
        /// </summary>
        public csiCalcSchemi(csiComponent component, int index, bool bInit)
           : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CalcSchemi";
        }

        public override int csiType()
        {
            return 3312;
        }

        public override int getIcon(int mode)
        {
            return 183; //analisi        
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Starts from the base class's hidden list and also hides Ls when neither overhang is
        /// enabled. Ls only enters the calculation and the drawing when SbalzoSx or SbalzoDx is
        /// true.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> prop = new List<string>(base.getHideProperties());

            if (SbalzoSx == false && SbalzoDx == false)
            {
                prop.Add("Ls");
            }

            return prop.ToArray();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base may return null; a new dictionary is then used so the draw command can
            // still be added.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (Object.Equals(cmds, null))
            {
                cmds = new Dictionary<string, csiActionCommand>();
            }

            // Builds the Disegna command bound to this object's type and ID. Drawmode 3 is the
            // value draw checks before it builds the beam picture. Dictionary.Add throws if the
            // base already supplied an entry titled Disegna.
            csiActionCommand cmd1 = new csiActionCommand(component, this);
            cmd1.cmd = (int)csiActionCommand.eCommands.cmdDraw;
            cmd1.ot_type = this.csiType();
            cmd1.objID = ID;
            cmd1.title = "Disegna";
            cmd1.icon = (int)csiActionCommand.eIcon.icoDraw;
            cmd1.bDataEditView = true;
            cmd1.bDataListView = true;
            cmd1.drawmode = 3;
            cmds.Add(cmd1.title, cmd1);

            return cmds;
        }

        /// <summary>
        /// Returns seven values in the order Ma_sd, Mab_sd, Mb_sd, Va_sd, Vb_sd, Ra, Rb, which
        /// recalc stores under the same names. Q and Fm are read through the property getters, so
        /// recalc must write them first. Each quantity has two slots: index 0 for the distributed
        /// load Q and index 1 for the mid-span force Fm. Slot 1 is filled only in the
        /// Appoggio-Appoggio case, so in the other cases Fm does not affect the result.
        /// </summary>
        private double[] calcSollecitazioni()
        {
            double[] Ma_sd = new double[2];
            double[] Mab_sd = new double[2];
            double[] Mb_sd = new double[2];
            double[] Va_sd = new double[2];
            double[] Vb_sd = new double[2];
            double[] Ra = new double[2];
            double[] Rb = new double[2];

            //[1] case of G1G2+Q1, [2] case of gsF
            if (SbalzoSx == false && SbalzoDx == false)
            {                            
                // Restraint names come from setVincoli splitting Schema, and matching is exact
                // string equality against _ListofVincolo. Example: Appoggio-Appoggio with Q = 10
                // kN/m and L = 6 m gives Mab = 10·36/8 = 45 kNm and Va = Ra = Rb = 10·6/2 = 30 kN.
                if (VincoloA == csiCalcSchemi._ListofVincolo[0] && VincoloB == csiCalcSchemi._ListofVincolo[0])
                { //appoggio-appoggio                    
                    Ma_sd[0] = Mb_sd[0] = 0;
                    Mab_sd[0] = Q*Math.Pow(L, 2) / 8;
                    Va_sd[0] = Vb_sd[0] = Q*L/2;
                    Ra[0] = Rb[0] = Q*L/2;

                    Ma_sd[1] = Mb_sd[0] = 0;
                    // Mid-span force slot: with Fm = 20 kN and L = 6 m, Mab gets 20·6/4 = 30 kNm,
                    // Va gets 10 kN, Vb gets −10 kN and each reaction gets 10 kN.
                    Mab_sd[1] = Fm*L/4;
                    Va_sd[1] = Fm/2;
                    Vb_sd[1] = -Fm/2;
                    Ra[1] = Rb[1] = Fm/2;
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[1] && VincoloB == csiCalcSchemi._ListofVincolo[1])
                {//incastro-incastro
                    // Both ends get −Q·L²/12 and mid-span gets Q·L²/24; with Q = 10 and L = 6 that
                    // is −30 kNm at each end and 15 kNm at mid-span.
                    Ma_sd[0] = Mb_sd[0] = -Q * Math.Pow(L, 2) / 12;
                    Mab_sd[0] = Q * Math.Pow(L, 2) / 24;
                    Va_sd[0] = Q*L/2;
                    Vb_sd[0] = -Va_sd[0];
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[0] && VincoloB == csiCalcSchemi._ListofVincolo[1])
                {//appoggio-incastro
                    // The reactions split the total load Q·L as 0.375 to A and 0.625 to B; with Q
                    // = 10 and L = 4 that is 15 kN and 25 kN, summing to 40. End B takes −Q·L²/8 =
                    // −20 kNm.
                    Ma_sd[0] = 0;
                    Mb_sd[0] = -Q*Math.Pow(L,2)/8;
                    Mab_sd[0] = Q * Math.Pow(L, 2) / 14.2;
                    Ra[0] = 0.375*Q*L;
                    Rb[0] = 0.625*Q*L;
                    Va_sd[0] = Ra[0];
                    Vb_sd[0] = -Rb[0];
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[1] && VincoloB == csiCalcSchemi._ListofVincolo[0])
                {//incastro-appoggio
                    // Mirror of the previous case: the restrained end A takes −Q·L²/8 and
                    // 0.625·Q·L, and the shear signs are swapped so Va is negative.
                    Ma_sd[0] = -Q * Math.Pow(L, 2) / 8;
                    Mb_sd[0] = 0;
                    Mab_sd[0] = Q * Math.Pow(L, 2) / 14.2;
                    Ra[0] = 0.625 * Q*L;
                    Rb[0] = 0.375 * Q*L;
                    Va_sd[0] = -Ra[0];
                    Vb_sd[0] = Rb[0];
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[1] && VincoloB == csiCalcSchemi._ListofVincolo[2])
                {//incastro-libero
                    // Fixed at A, free at B: the whole load Q·L is taken as shear at A, and the
                    // end moment is −Q·L²/2, e.g. −10·9/2 = −45 kNm for Q = 10 and L = 3.
                    Ma_sd[0] = -Q * Math.Pow(L, 2) / 2;
                    Mb_sd[0] = 0;
                    Mab_sd[0] = 0;
                    Va_sd[0] = Q*L;
                    Vb_sd[0] = 0;                    
                }
                else
                {
                    // Any other restraint pair, such as Appoggio-Libero, throws; recalc catches
                    // the exception and shows its message.
                    throw new Exception("schema non supportato");
                }                
            }
            else if(SbalzoSx == false || SbalzoDx == false)
            {
                if (SbalzoSx == true && SbalzoDx == false)
                {
                    if (VincoloA == csiCalcSchemi._ListofVincolo[0] && VincoloB == csiCalcSchemi._ListofVincolo[0])
                    { //appoggio-appoggio
                        // Left-overhang formulas with both supports Appoggio. Example with Q = 10,
                        // L = 6, Ls = 2: Ra = 10·8/12 ≈ 6.67, Rb = 10·4/12 ≈ 3.33, Ma = −0.5·10·4
                        // = −20 kNm, Mab = 0.5·3.33²/10 ≈ 0.56. With Q = 0 the Mab division is 0/0
                        // and yields NaN.
                        Ra[0] = Q*(L + Ls)/(2*L);
                        Rb[0] = Q*(L-Ls)/(2*L);
                        Ma_sd[0] = -0.5*Q*Ls*Ls;
                        Mab_sd[0] = 0.5*Rb[0]*Rb[0]/Q;
                        Va_sd[0] = -Q*Ls;
                    }
                }
                else if (SbalzoSx == true || SbalzoDx == false)
                {
                    throw new Exception("schema non supportato");
                }
            }

            // Adds slot 0 and slot 1 of each quantity, so the distributed-load and mid-span-force
            // results are superposed; with the numbers above, Mab_sd totals 45 + 30 = 75 kNm.
            double Ma_sd_tot = 0, Mab_sd_tot = 0, Mb_sd_tot=0, Va_sd_tot=0, Vb_sd_tot=0, Ra_tot = 0, Rb_tot = 0;
            for (int k = 1; k <= 2; ++k)
            {
                Ma_sd_tot += Ma_sd[k - 1];
                Mb_sd_tot += Mb_sd[k - 1];
                Mab_sd_tot += Mab_sd[k - 1];
                Va_sd_tot += Va_sd[k - 1];
                Vb_sd_tot += Vb_sd[k - 1];
                Ra_tot += Ra[k - 1];
                Rb_tot += Rb[k - 1];
            }

            return new double[] { Ma_sd_tot, Mab_sd_tot, Mb_sd_tot, Va_sd_tot, Vb_sd_tot,Ra_tot,Rb_tot };
        }

        /// <summary>
        /// Moment at distance x from end A for the current restraint case; draw uses it to sample
        /// the diagram. The Q and L parameters shadow the properties of the same name. Ma_sd, Ra
        /// and Mab_sd in the formulas are the stored results of the last recalc, so recalc must run
        /// first.
        /// </summary>
        private double getM(double Q, double L, double x)
        {
            double Msd = 0;
            if (SbalzoSx == false && SbalzoDx == false)
            {
                if (VincoloA == csiCalcSchemi._ListofVincolo[0] && VincoloB == csiCalcSchemi._ListofVincolo[0])
                { //appoggio-appoggio
                    // Zero at both ends and Q·L²/8 at x = L/2, matching Mab_sd from
                    // calcSollecitazioni.
                    Msd = Q * x * (L-x)/2;
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[1] && VincoloB == csiCalcSchemi._ListofVincolo[1])
                {//incastro-incastro
                    // With Q = 10 and L = 6: x = 0 gives −30, and x = 3 gives −30 + 90 − 45 = 15,
                    // matching the end and mid-span values above.
                    Msd = -Q*L*L/12 + Q*L*x/2 - Q*x*x/2;
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[1] && VincoloB == csiCalcSchemi._ListofVincolo[0])
                {//incastro-appoggio
                    Msd = Ma_sd - Q*x*x/2 + Ra*x;
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[0] && VincoloB == csiCalcSchemi._ListofVincolo[1])
                {//appoggio-incastro
                    Msd = Ra*x - Q*x*x/2;
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[1] && VincoloB == csiCalcSchemi._ListofVincolo[2])
                {//incastro-libero
                    // Zero at the free end x = L and −Q·L²/2 at the fixed end x = 0.
                    Msd = -Q*(L-x)*(L-x)/2;
                }
                else
                {
                    throw new Exception("schema non supportato");
                }
            }
            else if (SbalzoSx == false || SbalzoDx == false)
            {
                if (SbalzoSx == true && SbalzoDx == false)
                {
                    if (VincoloA == csiCalcSchemi._ListofVincolo[0] && VincoloB == csiCalcSchemi._ListofVincolo[0])
                    { //appoggio-appoggio
                        // Only positions up to Ls use the overhang formula; beyond Ls, Msd keeps
                        // its initial 0.
                        if (x<=Ls)
                        {
                            Msd = Q*x/2 + Ra*x - Mab_sd;
                        }
                        else
                        {
                            x = 0;
                        }
                    }
                }
                else if (SbalzoSx == true || SbalzoDx == false)
                {
                    throw new Exception("schema non supportato");
                }
            }

            return Msd;
        }

        /// <summary>
        /// Shear at x for the same restraint cases as getM; draw uses it for the shear diagram. A
        /// case that assigns nothing returns the initial 0.
        /// </summary>
        private double getT(double Q, double L, double x)
        {
            double Vsd = 0;
            if (SbalzoSx == false && SbalzoDx == false)
            {
                if (VincoloA == csiCalcSchemi._ListofVincolo[0] && VincoloB == csiCalcSchemi._ListofVincolo[0])
                { //appoggio-appoggio
                    // Linear from +Q·L/2 at x = 0 to −Q·L/2 at x = L, e.g. 30 kN to −30 kN for Q =
                    // 10 and L = 6. The fixed-fixed case uses the same line.
                    Vsd = Q * (L - 2*x) / 2;
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[1] && VincoloB == csiCalcSchemi._ListofVincolo[1])
                {//incastro-incastro
                    Vsd = Q * (L - 2 * x) / 2;
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[1] && VincoloB == csiCalcSchemi._ListofVincolo[0])
                {//incastro-appoggio
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[0] && VincoloB == csiCalcSchemi._ListofVincolo[1])
                {//appoggio-incastro
                    // Starts at the 3/8·Q·L reaction at A and drops by Q per unit length: Q = 10
                    // and L = 4 give 15 kN at x = 0 and −25 kN at x = 4.
                    Vsd = -Q*x + 3.0/8*Q*L;
                }
                else if (VincoloA == csiCalcSchemi._ListofVincolo[1] && VincoloB == csiCalcSchemi._ListofVincolo[2])
                {//incastro-libero
                    // Largest, Q·L, at the fixed end x = 0, falling to zero at the free end.
                    Vsd = Q * (L - x);
                }
                else
                {
                    throw new Exception("schema non supportato");
                }
            }
            else if (SbalzoSx == false || SbalzoDx == false)
            {
                if (SbalzoSx == true && SbalzoDx == false)
                {
                    if (VincoloA == csiCalcSchemi._ListofVincolo[0] && VincoloB == csiCalcSchemi._ListofVincolo[0])
                    { //appoggio-appoggio
                    }
                }
                else if (SbalzoSx == true || SbalzoDx == false)
                {
                    throw new Exception("schema non supportato");
                }
            }

            return Vsd;
        }

        /// <summary>
        /// Splits Schema at the dash into the two restraint names, e.g. Incastro-Libero gives
        /// VincoloA = Incastro and VincoloB = Libero. A string without exactly one dash leaves both
        /// at their stored values.
        /// </summary>
        private void setVincoli()
        {
            string[] v = Schema.Split('-');
            if (v != null && v.Length==2)
            {
                VincoloA = v[0];
                VincoloB = v[1];
            }
        }

        /// <summary>
        /// Ricalcola i dati nell'oggetto
        /// </summary>
        public override bool recalc(string name)
        {

            // Restraints are refreshed from Schema first so calcSollecitazioni picks the branch
            // for the current schema.
            setVincoli();

            // Example: gG1 = 1.3, G1 = 5, gG2 = 1.5, G2 = 2, gQ1 = 1.5 and Q1 = 3 give Q = 6.5 + 3
            // + 4.5 = 14 kN/m.
            double Q = gG1*G1 + gG2*G2 + gQ1*Q1;
            double Fm = gF2*F2;

            // Stored before calcSollecitazioni runs, because it reads Q and Fm through the
            // property getters rather than taking them as arguments.
            setVar("Q",Q);
            setVar("Fm", Fm);

            try
            {
                double[] res = calcSollecitazioni();
                if (res != null)
                {

                    // Array positions map to names in the order calcSollecitazioni builds them.
                    setVar("Ma_sd", res[0]);
                    setVar("Mab_sd", res[1]);
                    setVar("Mb_sd", res[2]);
                    setVar("Va_sd", res[3]);
                    setVar("Vb_sd", res[4]);
                    setVar("Ra", res[5]);
                    setVar("Rb", res[6]);
                }
            }
            catch (Exception ex)
            {
                // When a schema is unsupported, the message is shown and false is returned. The
                // results and Mrd and Vrd are not rewritten, while Q and Fm have already been
                // stored.
                csiActionCommand.ShowMessage(component, this, ""+"Errore: "+ ex.Message);
                return false;
            }
            
            // The resistances depend only on Wpl and A, not on the schema. Wpl = 100 cm³ gives
            // 100·235/1.05/1000 ≈ 22.38 kNm, and A = 10 cm² gives 10·235/(1.05·1.732)/10 ≈ 129.2
            // kN.
            double Mrd = Wpl * 235 / 1.05 / (1000); //[kNm]
            double Vrd = A * 235 / (1.05 * Math.Sqrt(3)) / (10); //[kN]
            setVar("Mrd", Mrd);
            setVar("Vrd", Vrd);
            
            return false;
        }


        //*********************parte pubblica proprieta
        #region Proprietà
        [DisplayName("SbalzoSx")]
        [Description("Sbalzo a sinistra")]
        [Category(catSchema)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool SbalzoSx
        {
            get
            {
                return getVarB("SbalzoSx");
            }
            set
            {
                setVar("SbalzoSx", (bool)value);
            }
        }

        /// <summary>
        /// The calculation methods compare restraints by index, so the order Appoggio, Incastro,
        /// Libero must be kept. draw compares the literal strings instead.
        /// </summary>
        private static string[] _ListofVincolo = new string[] { "Appoggio", "Incastro", "Libero" };
        /// <summary>
        /// Each schema is two restraint names joined by a dash, the form setVincoli splits.
        /// </summary>
        private static string[] _ListofSchema = new string[] { "Appoggio-Appoggio", "Appoggio-Incastro", "Incastro-Incastro", "Incastro-Libero" };
        /// <summary>
        /// Supplies the dropdown lists for Schema, VincoloA and VincoloB, chosen by the property
        /// name in the context. Exclusive standard values restrict the grid to those entries, and
        /// any other property gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                //true means show a combobox
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Schema"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofSchema);
                }
                else if (context.PropertyDescriptor.Name.Equals("VincoloA"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofVincolo);
                }
                else if (context.PropertyDescriptor.Name.Equals("VincoloB"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofVincolo);
                }

                return null;
            }
        }

        /// <summary>
        /// The setter only stores the text; VincoloA and VincoloB follow on the next recalc through
        /// setVincoli.
        /// </summary>
        [DisplayName("Schema")]
        [Description("Schema A-B")]
        [Category(catSchema)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        public string Schema
        {
            get
            {
                return getCheckString("Schema", _ListofSchema[0]);
            }
            set
            {
                setVar("Schema", value);
            }
        }

        [DisplayName("Vincolo in B")]
        [Description("Vincolo nell'estremo B")]
        [Category(catSchema)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        [Browsable(false)]
        public string VincoloA
        {
            get
            {
                return getCheckString("VincoloA", _ListofVincolo[0]);
            }
            set
            {                
                setVar("VincoloA", value);
            }
        }

        [DisplayName("Vincolo in B")]
        [Description("Vincolo nell'estremo B")]
        [Category(catSchema)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        [Browsable(false)]
        public string VincoloB
        {
            get
            {
                return getCheckString("VincoloB", _ListofVincolo[0]);
            }
            set
            {
                setVar("VincoloB", value);
            }
        }

        [DisplayName("SbalzoDx")]
        [Description("Sbalzo a destra")]
        [Category(catSchema)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool SbalzoDx
        {
            get
            {
                return getVarB("SbalzoDx");
            }
            set
            {
                setVar("SbalzoDx", (bool)value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Luce")]
        [Description("Luce")]
        [Category(catSchema)]
        public double L
        {
            get
            {
                return getVarD("L");
            }
            set
            {
                setVarRange("L", value);
            }
        }

        /// <summary>
        /// One length serves both SbalzoSx and SbalzoDx in calcSollecitazioni, getM and draw.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Luce sbalzo")]
        [Description("Luce sbalzo")]
        [Category(catSchema)]
        public double Ls
        {
            get
            {
                return getVarD("Ls");
            }
            set
            {
                setVarRange("Ls", value);
            }
        }

        /// <summary>
        /// Also drawn by draw as a load band scaled by 1/100.
        /// </summary>
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Permanente strutturale")]
        [Description("Peso proprio permanente strutturale")]
        [Category(catCarichiG)]
        public double G1
        {
            get
            {
                return getVarD("G1");
            }
            set
            {
                setVarRange("G1", value);
            }
        }

        [DisplayName("Coeff.perm.strutturale")]
        [Description("Coefficiente permanente strutturale")]
        [Category(catCarichiG)]
        public double gG1
        {
            get
            {
                return getVarD("gG1");
            }
            set
            {
                setVarRange("gG1", value);
            }
        }

        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Permanente non strutturale")]
        [Description("Peso proprio permanente non strutturale")]
        [Category(catCarichiG)]
        public double G2
        {
            get
            {
                return getVarD("G2");
            }
            set
            {
                setVarRange("G2", value);
            }
        }

        [DisplayName("Coeff.perm.non strutturale")]
        [Description("Coefficiente permanente no strutturale")]
        [Category(catCarichiG)]
        public double gG2
        {
            get
            {
                return getVarD("gG2");
            }
            set
            {
                setVarRange("gG2", value);
            }
        }

        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Carico uniformemente distribuito")]
        [Description("Carico variabile uniformemente distribuito")]
        [Category(catCarichiQ)]
        public double Q1
        {
            get
            {
                return getVarD("Q1");
            }
            set
            {
                setVarRange("Q1", value);
            }
        }

        [DisplayName("Coeff.carico distribuito")]
        [Description("Coeff.carico distribuito")]
        [Category(catCarichiQ)]
        public double gQ1
        {
            get
            {
                return getVarD("gQ1");
            }
            set
            {
                setVarRange("gQ1", value);
            }
        }

        /// <summary>
        /// Hidden from the grid, yet recalc still combines it into Fm = gF2·F2.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Forza centrata")]
        [Description("Carico variabile uniformemente distribuito")]
        [Category(catCarichiQ)]
        [Browsable(false)]
        public double F2
        {
            get
            {
                return getVarD("F2");
            }
            set
            {
                setVarRange("F2", value);
            }
        }

        [DisplayName("Coeff.forza centrata")]
        [Description("Coeff.forza centrata")]
        [Category(catCarichiQ)]
        [Browsable(false)]
        public double gF2
        {
            get
            {
                return getVarD("gF2");
            }
            set
            {
                setVarRange("gF2", value);
            }
        }

        [SdM(uSdM.cm4, uSdM.cm4)]
        [DisplayName("Momento d'inerzia")]
        [Description("Momento d'inerzia")]
        [Category(catResistenza)]
        public double J
        {
            get
            {
                return getVarD("J");
            }
            set
            {
                setVarRange("J", value);
            }
        }

        [SdM(uSdM.cm3, uSdM.cm3)]
        [DisplayName("Modulo plastico")]
        [Description("Modulo di resistenza plastica")]
        [Category(catResistenza)]
        public double Wpl
        {
            get
            {
                return getVarD("Wpl");
            }
            set
            {
                setVarRange("Wpl", value);
            }
        }

        [SdM(uSdM.cmq, uSdM.cmq)]
        [DisplayName("Area a taglio")]
        [Description("Area resistente al taglio")]
        [Category(catResistenza)]
        public double A
        {
            get
            {
                return getVarD("A");
            }
            set
            {
                setVarRange("A", value);
            }
        }

        /// <summary>
        /// Read-only; holds what recalc stored, so it reflects changes to the loads or factors only
        /// after the next recalc.
        /// </summary>
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Carico uniforme")]
        [Description("Carico uniformemente distribuito di progetto")]
        [Category(catVerificheFlessione)]
        public double Q
        {
            get
            {
                return getVarD("Q");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Forza in mezzeria")]
        [Description("Forza in mezzeria di progetto")]
        [Category(catVerificheFlessione)]
        [Browsable(false)]
        public double Fm
        {
            get
            {
                return getVarD("Fm");
            }
        }

        /// <summary>
        /// The result properties from here on have no setters and show what the last successful
        /// recalc stored.
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento nell'appoggio A")]
        [Description("Momento nell'appoggio A")]
        [Category(catVerificheFlessione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]        
        public double Ma_sd
        {
            get
            {
                return getVarD("Ma_sd");
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento max. in mezzeria")]
        [Description("Momento massimo in mezzeria")]
        [Category(catVerificheFlessione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mab_sd
        {
            get
            {
                return getVarD("Mab_sd");
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento nell'appoggio B")]
        [Description("Momento nell'appoggio B")]
        [Category(catVerificheFlessione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mb_sd
        {
            get
            {
                return getVarD("Mb_sd");
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Resistenza amm.a flessione")]
        [Description("Resistenza ammissibile a flessione")]
        [Category(catVerificheFlessione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mrd
        {
            get
            {
                return getVarD("Mrd");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio max. in A")]
        [Description("Taglio massimo all'appoggio A")]
        [Category(catVerificheTaglio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Va_sd
        {
            get
            {
                return getVarD("Va_sd");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio max. in B")]
        [Description("Taglio massimo all'appoggio B")]
        [Category(catVerificheTaglio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vb_sd
        {
            get
            {
                return getVarD("Vb_sd");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Resistenza amm. a taglio")]
        [Description("Resistenza ammissibile a taglio")]
        [Category(catVerificheTaglio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vrd
        {
            get
            {
                return getVarD("Vrd");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Reazione in A")]
        [Description("Reazione vincolare in A")]
        [Category(catReazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ra
        {
            get
            {
                return getVarD("Ra");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Reazione in B")]
        [Description("Reazione vincolare in B")]
        [Category(catReazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rb
        {
            get
            {
                return getVarD("Rb");
            }
        }
        #endregion

        /// <summary>
        /// Only drawmode 3 draws anything beyond setting up the layer. It draws the beam line and
        /// overhangs, the restraint blocks and the load bands for G1, G2 and Q1, then moment and
        /// shear diagrams sampled from getM and getT, with positions in metres along the beam axis.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            mode.view.changeLayer(getLayerName(mode));

            if (mode.drawmode == 3)
            {
                // sx and dx extend the load bands over an enabled overhang; with Ls ≤ 0 the
                // overhang is neither drawn nor loaded.
                double sx=0, dx=0;
                double drawScale = 0.2;
                if (SbalzoSx == true && Ls > 0)
                {
                    sx = Ls;
                }
                if (SbalzoDx == true && Ls>0)
                {
                    dx = Ls;
                }
                // Recomputes first so Q, Ma_sd, Ra and Mab_sd used by getM are current. draw has
                // no catch, so getM or getT throw out of it for an unsupported schema.
                recalc("@draw");
                csiShape2D sh = new csiShape2D();
                if (SbalzoSx == true && Ls>0)
                {
                    sh.addLine(-Ls, 0, 0, 0, PenStyle.solid, "SbalzoSx "+Ls.ToString()+"m",""); //sbalzo sx
                }
                sh.addLine(0,0,L,0,PenStyle.solid,"Luce "+L.ToString()+"m",""); //luce

                if (SbalzoDx == true && Ls > 0)
                {
                    sh.addLine(L, 0, L+Ls, 0, PenStyle.solid, "SbalzoDx " + Ls.ToString() + "m", ""); //sbalzo dx
                }

                // Blocks are chosen by the literal restraint names; a Libero end gets no block.
                if (VincoloA == "Appoggio")
                {
                    sh.addAuxiliaryBlock(0, 0, component.getBlocksPath()+"strucalc\\appoggio.dwg", drawScale,drawScale,0,"","Appoggio"); //appoggio
                }
                else if (VincoloA == "Incastro")
                {
                    sh.addAuxiliaryBlock(0, 0, component.getBlocksPath()+"strucalc\\incastrosx.dwg", drawScale, drawScale, 0, "", "Incastro"); //incastro
                }

                if (VincoloB == "Appoggio")
                {
                    sh.addAuxiliaryBlock(L, 0, component.getBlocksPath()+ "strucalc\\appoggio.dwg", drawScale, drawScale, 0, "", "Appoggio"); //appoggio
                }
                else if (VincoloB == "Incastro")
                {
                    sh.addAuxiliaryBlock(L, 0, component.getBlocksPath() + "strucalc\\incastrodx.dwg", drawScale, drawScale, 0, "", "Incastro"); //incastro
                }

                // Bands sit at heights 0.20, 0.40 and 0.60, start at −sx, span sx + L + dx, and
                // are scaled by 1/100 of the load.
                sh.addRect(-sx, 0.20, "G1=" + G1.ToString("0.##"), sx+L+dx, G1 /100, 0, "").hatchBlock = "|";
                sh.addRect(-sx, 0.40, "G2=" + G2.ToString("0.##"), sx + L+dx, G2 / 100, 0, "").hatchBlock = "|";
                sh.addRect(-sx, 0.60, "Q1=" + Q1.ToString("0.##"), sx + L+dx, Q1 / 100, 0, "").hatchBlock = "|";

                //plot Mx
                double offset = -2;
                // The dashed end markers use the larger of the two end moments, scaled by 1/100
                // like the curve.
                double maxMx = Math.Max(Math.Abs(getM(Q,L,0)),Math.Abs(getM(Q,L,L)));
                sh.addLine(0, offset, L, offset, PenStyle.solid, "", "");
                sh.addLine(0, offset+maxMx/100, 0, offset - maxMx / 100, PenStyle.dash, "", "");
                sh.addLine(L, offset + maxMx / 100, L, offset - maxMx / 100, PenStyle.dash, "", "");
                // Ten chords of length L/10, each labelled with the mean of its end values. For
                // Appoggio-Appoggio with Q = 10 and L = 6, the first chord runs from 0 to 0.6 m,
                // from 0 to 16.2 kNm, and is labelled 8.1.
                int num = 10;
                double step = L / num;
                double start = 0;
                double y0 = getM(Q, L, start); double y1;
                for (int k=1;k<=num;++k)
                {
                    y1 = getM(Q, L, start+step);
                    double val = (y0+y1)/2;
                    // Values are subtracted from the offset, so positive moments plot below the
                    // axis at y = −2, and 100 kNm lies one unit below it.
                    sh.addLine(start, offset-y0 /  100, start + step, offset-y1/100, PenStyle.solid, "M=" + val.ToString("0.##"), "").color=csiColor.red;
                    start += step;
                    y0 = getM(Q, L, start);
                }

                //plot Tx
                offset = -7;
                // The shear diagram repeats the same sampling and scaling on its own axis at y =
                // −7, drawn in green.
                double maxTx = Math.Max(Math.Abs(getT(Q, L, 0)), Math.Abs(getT(Q, L, L)));
                sh.addLine(0, offset, L, offset, PenStyle.solid, "", "");
                sh.addLine(0, offset + maxTx / 100, 0, offset - maxTx / 100, PenStyle.dash, "", "");
                sh.addLine(L, offset + maxTx / 100, L, offset - maxTx / 100, PenStyle.dash, "", "");
                num = 10;
                step = L / num;
                start = 0;
                y0 = getT(Q, L, start); 
                for (int k = 1; k <= num; ++k)
                {
                    y1 = getT(Q, L, start + step);
                    double val = (y0 + y1) / 2;
                    sh.addLine(start, offset - y0 / 100, start + step, offset - y1 / 100, PenStyle.solid, "T=" + val.ToString("0.##"), "").color=csiColor.green; ;
                    start += step;
                    y0 = getT(Q, L, start);
                }


                sh.draw(mode.cadView());
            }
        }

    }
}
