/*
 * Models a chlorination stage whose inputs and results all live in the base class's named variable
 * store. Values are read through getVarD, getVarI and getVarS and written through setVar. init
 * fills missing inputs with defaults, and recalc drives the computation: it clears the three check
 * strings, refreshes Qmedia and Qmax from the plant, then stops for "Nome", resets every input for
 * "@default", or runs the "@calc" formulas. Derived values have getters only and change only when
 * recalc stores them, so after an input changes, recalc must run before the results are current.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
namespace selbeZa
{
    public class zenlelixDepClorazione : zenlelixElementoDep
    {
        /// <summary>
        /// These strings match the Category attribute texts used on the properties below.
        /// </summary>
        public const string catIpoclururo = "F) Ipocloruro di sodio";
        public const string catStoccaggio = "F.1) Serbatoio di stoccaggio ipoclorito";
        public const string catMiscelazione = "F.2) Vaschetta di miscelazione";
        public const string catContatto = "F.3) Vasca di contatto";
        #region Constructors
        /// <summary>
        /// This constructor does not call init, so the stored inputs keep whatever the base
        /// constructor left.
        /// </summary>
        public zenlelixDepClorazione(zenlelixComponent component) : base(component)
        {
        }
        public zenlelixDepClorazione(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller skip init, for instance when values will be supplied afterwards.
        /// </summary>
        public zenlelixDepClorazione(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        #endregion
        #region Input parameters
        #region F) Ipocloruro di sodio
        /// <summary>
        /// Each property reads and writes the store under a key equal to its own name, and recalc
        /// uses the same keys, so renaming a key here breaks the link with recalc.
        /// </summary>
        [DisplayName("Dosaggio"), Description("Dosaggio di ipocloruro di sodio in mg/l"), Category("F) Ipocloruro di sodio")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double dosaggio
        {
            get { return getVarD("dosaggio"); }
            set { setVar("dosaggio", value); }
        }
        [DisplayName("Concentrazione soluzione"), Description("Concentrazione della soluzione di ipocloruro di sodio in %"), Category("F) Ipocloruro di sodio")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double concentrazione
        {
            get { return getVarD("concentrazione"); }
            set { setVar("concentrazione", value); }
        }
        [DisplayName("Diluizione soluzione"), Description("Diluizione della soluzione al %"), Category("F) Ipocloruro di sodio")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double diluizione
        {
            get { return getVarD("diluizione"); }
            set { setVar("diluizione", value); }
        }
        #endregion
        #region F.1) Serbatoio di stoccaggio ipoclorito
        [DisplayName("Portata soluzione"), Description("Portata della soluzione litri/h"), Category("F.1) Serbatoio di stoccaggio ipoclorito")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Qsol
        {
            get { return getVarD("Qsol"); }
        }
        [DisplayName("Portata soluzione diluita"), Description("Portata della soluzione diluita litri/h"), Category("F.1) Serbatoio di stoccaggio ipoclorito")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Qsold
        {
            get { return getVarD("Qsold"); }
        }
        [SdM(uSdM.gg), DisplayName("Periodo stoccaggio"), Description("Periodo di stoccaggio"), Category("F.1) Serbatoio di stoccaggio ipoclorito")]
        public int Tstoc
        {
            get { return getVarI("Tstoc"); }
            set { setVar("Tstoc", value); }
        }
        [SdM(uSdM.mc), DisplayName("Volume minimo"), Description("Volume minimo di stoccaggio"), Category("F.1) Serbatoio di stoccaggio ipoclorito")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double VStoc_min
        {
            get { return getVarD("VStoc_min"); }
        }
        [SdM(uSdM.mc), DisplayName("Volume stoccaggio"), Description("Volume di stoccaggio"), Category("F.1) Serbatoio di stoccaggio ipoclorito")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double VStoc
        {
            get { return getVarD("VStoc"); }
            set { setVar("VStoc", value); }
        }

        #endregion
        #region F.2) Vaschetta di miscelazione
        [SdM(uSdM.sec), DisplayName("Tempo contatto"), Description("Tempo di contatto"), Category("F.2) Vaschetta di miscelazione")]
        public int Tcontatto
        {
            get { return getVarI("Tcontatto"); }
            set { setVar("Tcontatto", value); }
        }
        [SdM(uSdM.mc), DisplayName("Volume utile"), Description("Volume utile della vaschetta di miscelazione"), Category("F.2) Vaschetta di miscelazione")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Vmisc_min
        {
            get { return getVarD("Vmisc_min"); }
        }
        [SdM(uSdM.m), DisplayName("Altezza vasca"), Description("Altezza assegnata alla vaschetta di miscelazione"), Category("F.2) Vaschetta di miscelazione")]
        public double Hmisc
        {
            get { return getVarD("Hmisc"); }
            set { setVar("Hmisc", value); }
        }
        [SdM(uSdM.mq), DisplayName("Superficie minima"), Description("Superficie minima della vaschetta di miscelazione"), Category("F.2) Vaschetta di miscelazione")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Smisc_min
        {
            get { return getVarD("Smisc_min"); }
        }
        [SdM(uSdM.m), DisplayName("Lato vasca"), Description("Lato della vaschetta quadrata di miscelazione assegnato"), Category("F.2) Vaschetta di miscelazione")]
        public double Latomisc
        {
            get { return getVarD("Latomisc"); }
            set { setVar("Latomisc", value); }
        }

        [SdM(uSdM.W_mc), DisplayName("Potenza specifica"), Description("Potenza specifica del dispositivo di miscelazione"), Category("F.2) Vaschetta di miscelazione")]
        public double Pspec
        {
            get { return getVarD("Pspec"); }
            set { setVar("Pspec", value); }
        }
        [DisplayName("Rendimento gruppo"), Description("Rendimento del gruppo miscelatore-motore"), Category("F.2) Vaschetta di miscelazione")]
        public double Etamisc
        {
            get { return getVarD("Etamisc"); }
            set { setVar("Etamisc", value); }
        }
        [SdM(uSdM.kW), DisplayName("Potenza assorbita"), Description("Potenza assorbita del dispositivo di miscelazione"), Category("F.2) Vaschetta di miscelazione")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Pass
        {
            get { return getVarD("Pass"); }
        }
        [SdM(uSdM.kW), DisplayName("Potenza installata"), Description("Potenza installata del dispositivo di miscelazione"), Category("F.2) Vaschetta di miscelazione")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Pinst
        {
            get { return getVarD("Pinst"); }
            set { setVar("Pinst", value); }
        }
        #endregion
        #region F.3) Vasca di contatto
        [SdM(uSdM.min), DisplayName("Tempo detenzione"), Description("Tempo di detenzone"), Category("F.3) Vasca di contatto")]
        public int Tdetenzione
        {
            get { return getVarI("Tdetenzione"); }
            set { setVar("Tdetenzione", value); }
        }
        [SdM(uSdM.mc), DisplayName("Volume utile"), Description("Volume utile della vasca di contatto"), Category("F.3) Vasca di contatto")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Vcont_min
        {
            get { return getVarD("Vcont_min"); }
        }
        [SdM(uSdM.m), DisplayName("Altezza massima"), Description("Altezza massima della vasca"), Category("F.3) Vasca di contatto")]
        public double Hcont
        {
            get { return getVarD("Hcont"); }
            set { setVar("Hcont", value); }
        }
        [SdM(uSdM.mq), DisplayName("Superficie minima"), Description("Superficie minima della vaschetta di miscelazione"), Category("F.3) Vasca di contatto")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Scont_min
        {
            get { return getVarD("Scont_min"); }
        }
        [DisplayName("Numero canali"), Description("Numero di canali della vasca con funzionamento a pistone"), Category("F.3) Vasca di contatto")]
        public int NumCanali
        {
            get { return getVarI("NumCanali"); }
            set { setVar("NumCanali", value); }
        }
        /// <summary>
        /// Lcanale and Bcanale are independent inputs; the code derives neither from the other, and
        /// Verifica2 multiplies both by NumCanali.
        /// </summary>
        [SdM(uSdM.m), DisplayName("Lunghezza canale"), Description("Lunghezza del canale L/B=18"), Category("F.3) Vasca di contatto")]
        public double Lcanale
        {
            get { return getVarD("Lcanale"); }
            set { setVar("Lcanale", value); }
        }
        [SdM(uSdM.m), DisplayName("Larghezza canale"), Description("Larghezza del canale L/B=18"), Category("F.3) Vasca di contatto")]
        public double Bcanale
        {
            get { return getVarD("Bcanale"); }
            set { setVar("Bcanale", value); }
        }
        #endregion
        #region C) Ingressi
        /// <summary>
        /// Refreshed at the start of every recalc from getImpianto().Qn; Qmax comes from
        /// getImpianto().Qdep.
        /// </summary>
        [SdM(uSdM.mc_h), DisplayName("Portata media"), Description("Portata media pari a Qn"), Category("C) Ingressi")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Qmedia
        {
            get { return getVarD("Qmedia"); }
        }
        [SdM(uSdM.mc_h), DisplayName("Portata massima"), Description("Portata massima pari a k*Qn"), Category("C) Ingressi")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
        }
        #endregion
        #endregion

        #region Variables
        #region V) Verifiche
        [DisplayName("Vaschetta miscelazione"), Description("Verifica superficie della vaschetta di miscelazione"), Category("V) Verifiche")]
        public string Verifica1
        {
            get { return getVarS("Verifica1"); }
        }
        [DisplayName("Vasca di contatto"), Description("Verifica superficie della vasca di contatto"), Category("V) Verifiche")]
        public string Verifica2
        {
            get { return getVarS("Verifica2"); }
        }
        [DisplayName("Verifica flusso"), Description("Verifica della velocità del flusso in tempo di pioggia della vasca di contatto"), Category("V) Verifiche")]
        public string Verifica3
        {
            get { return getVarS("Verifica3"); }
        }
        #endregion
        #endregion
        #region common
        public override void setDefault()
        {
            base.setDefault();
            // After the base defaults, values are copied from the object the component returns for
            // this element's type number, 273.
            copyFrom(component.getObject(zenlelixType()));
        }
        public override void init()
        {
            base.init();
            // init only replaces values that are not positive, so values already set survive.
            // Tstoc is replaced only when exactly zero, and diluizione, Latomisc, NumCanali,
            // Lcanale and Bcanale are not set here.
            if (dosaggio <= 0) dosaggio = 3;
            if (concentrazione <= 0) concentrazione = 12;
            if (Tstoc == 0) Tstoc = 15;
            if (Tcontatto <= 0) Tcontatto = 30;
            // miscelazione
            if (Hmisc <= 0) Hmisc = 1.5;
            if (Etamisc <= 0) Etamisc = 0.85;
            if (Pspec <= 0) Pspec = 140;
            // vasca di detenzione
            if (Tdetenzione <= 0) Tdetenzione = 20;
            if (Hcont <= 0) Hcont = 1.8;
        }

        public override string objectName()
        {
            return "DepClorazione";
        }

        public override int zenlelixType()
        {
            return 273;
        }
        public override int getIcon(int mode)
        {
            return 1308;
        }
        public override string getTooltip(zenlelixDrawMode mode)
        {
            // Only the first two checks appear in the tooltip.
            string tooltip = "Clorazione";
            tooltip += "\nVaschetta di miscelazione: " + Verifica1;
            tooltip += "\nVasca di contatto: " + Verifica2;
            return tooltip;
        }
        public override string[] getHideProperties()
        {
            // The base list is copied and Verifica3 is added, so the flow check is kept out of the
            // property display even though "@calc" still computes it.
            List<string> properties = new List<string>(base.getHideProperties());
            properties.Add("Verifica3");
            return properties.ToArray();
        }

        #region calcoli

        public override bool recalc(string name)
        {
            // The checks are reset before branching, so a "Nome" call leaves all three at "-".
            setVar("Verifica1", "-");
            setVar("Verifica2", "-");
            setVar("Verifica3", "-");
            limiti = getLimiti();
            setVar("Qmedia", getImpianto().Qn);
            setVar("Qmax", getImpianto().Qdep);
            // A rename returns after refreshing the flows, without recomputing anything.
            if (name.Equals("Nome")) return true;
            else if (name.Equals("@default"))
            {
                // Unlike init, this branch overwrites every input unconditionally, including
                // diluizione and the tank geometry, and then recurses into "@calc".
                dosaggio = 3;
                concentrazione = 12;
                diluizione = 3;
                Tstoc = 15;
                Tcontatto = 30;
                //vaschetta
                Latomisc = 2;
                Hmisc = 1.5;
                Etamisc = 0.85;
                Pspec = 140;
                //vasca di contatto
                Tdetenzione = 20;
                Hcont = 1.8;
                NumCanali = 2;
                Lcanale = 3;
                Bcanale = 12;
                return recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                // in L/h
                double Qsol = (Qmax * dosaggio / 1000) / (concentrazione / 100);
                // The locals shadow the properties of the same names. With the defaults and Qmax =
                // 100, the first line gives Qsol = (100·3/1000)/(12/100) = 2.5, and then Qsold =
                // 2.5·12/3 = 10.
                double Qsold = Qsol * concentrazione / diluizione;
                // Continuing with Tstoc = 15 gives 2.5·24·15/1000 = 0.9, so VStoc is later stored
                // as 1.08.
                double VStoc_min = Qsol * 24 * Tstoc / 1000;
                // With Tcontatto = 30 the result is 100/3600·30 ≈ 0.833, and dividing by Hmisc 1.5
                // gives Smisc_min ≈ 0.556.
                double Vmisc_min = Qmax / 3600 * Tcontatto;
                double Smisc_min = Vmisc_min / Hmisc;
                // With Tdetenzione = 20 the result is 100/60·20 ≈ 33.3, and dividing by Hcont 1.8
                // gives Scont_min ≈ 18.5.
                double Vcont_min = Qmax / 60 * Tdetenzione;
                double Scont_min = Vcont_min / Hcont;
                // With Pspec = 140 and Etamisc = 0.85: 0.833·140/1000/0.85 ≈ 0.137, so Pinst
                // becomes about 0.206.
                double Pass = Vmisc_min * Pspec / 1000 / Etamisc;

                // Qmax is divided by the section Bcanale·Hcont, then by 3600, then scaled by 100.
                // The defaults give 100/21.6/3600·100 ≈ 0.129, so Verifica3 fails the threshold of
                // 5. A zero in a double divisor yields infinity or NaN rather than an exception,
                // and a NaN comparison is false.
                double vl = (Qmax / (Bcanale * Hcont)) / 3600 * 100;
                // These calls store the locals under the property names, which is how the
                // read-only getters above receive their values.
                setVar("Qsol", Qsol);
                setVar("Qsold", Qsold);
                setVar("VStoc_min", VStoc_min);
                setVar("VStoc", VStoc_min * 1.2);
                setVar("Vmisc_min", Vmisc_min);
                setVar("Smisc_min", Smisc_min);
                setVar("Scont_min", Scont_min);
                setVar("Vcont_min", Vcont_min);
                setVar("Pass", Pass);
                setVar("Pinst", Pass * 1.5);

                // Compares the square side squared with the minimum surface. The default 2 gives 4
                // ≥ 0.556, so the check passes. checkVerifica receives the condition together with
                // a text for each outcome.
                checkVerifica("Verifica1", (Latomisc * Latomisc >= Smisc_min),
                      String.Format("Sup({0})>={1}", ExtConvert.ToString(Latomisc * Latomisc), ExtConvert.ToString(Smisc_min)),
                      String.Format("Non verificato Sup({0})<{1}", ExtConvert.ToString(Latomisc * Latomisc), ExtConvert.ToString(Smisc_min)));
                // Compares the total channel area with Scont_min. The defaults give 3·12·2 = 72 ≥
                // 18.5, so the check passes.
                checkVerifica("Verifica2", (Lcanale * Bcanale * NumCanali >= Scont_min),
                      String.Format("Sup({0})>={1}", ExtConvert.ToString(Lcanale * Bcanale * NumCanali), ExtConvert.ToString(Scont_min)),
                      String.Format("Non verificato Sup({0})<{1}", ExtConvert.ToString(Lcanale * Bcanale * NumCanali), ExtConvert.ToString(Scont_min)));
                // Uses the fixed threshold 5, formatted through ExtConvert in both messages.
                checkVerifica("Verifica3", (vl >= 5),
                      String.Format("Verificato Vp({0})>={1}", ExtConvert.ToString(vl), ExtConvert.ToString(5d)),
                      String.Format("Non verificato Vp({0})<{1}", ExtConvert.ToString(vl), ExtConvert.ToString(5d)));
                return true;
            }
            else return recalc("@calc");
        }
        #endregion
        #endregion common
    }
}
