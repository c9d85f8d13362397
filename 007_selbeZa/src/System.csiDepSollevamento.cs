using System;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDepSollevamento : csiElementoDep
    {
        /// <summary>
        /// Pump operating modes. recalc only tests for the text "rotazione", so entry 1 selects the
        /// shared start volume, and entry 0 is the default.
        /// </summary>
        public static string[] _ListofTipoFunzionamentoPompe = new string[] { "avvio in sequenza","rotazione ciclica" };

        /// <summary>
        /// Closed drop-down of the mode list for TipoFunzionamentoPompe. Any other property gets
        /// null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoFunzionamentoPompe"))
                    return new StandardValuesCollection(_ListofTipoFunzionamentoPompe);
                return null;
            }
        }

        public csiDepSollevamento(csiComponent component) : base(component) { }
        /// <summary>
        /// This indexed constructor does not call init, unlike the three-argument form with bInit
        /// true.
        /// </summary>
        public csiDepSollevamento(csiComponent component, int index)
            : base(component, index)
        {

        }

        public csiDepSollevamento(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Values are copied from the object the component returns for this type code after the
            // base defaults are applied.
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "DepSollevamento"; }

        public override int csiType() { return (int)csiObjects.sollev; }

        public override int getIcon(int mode) { return 300; }

        public override string getTooltip(csiDrawMode mode)
        {
            string info = "Sollevamento";
            return info;
        }

        public override bool recalc(string name)
        {
            impianto = getImpianto();

            // ingressi
            setVar("Qmedia", impianto.Qn);
            // Peak flow is the plant's k times Qn. Both flow properties are read-only and are set
            // here.
            setVar("Qmax", impianto.k*impianto.Qn);

            if (name.Equals("Nome")) return true;

            if (name.Equals("@default"))
            {
                // Starting values: Qal of -2 puts the inlet 2 m down, the outlet is at 0, the sump
                // is 2 by 2 m, and there is 0.5 m between pump start and stop levels.
                nPompe = 2;
                nAvviamenti = 10;
                Qal = -2.0;
                Qul = 0.0;
                Lung = 2.0;
                Larg = 2.0;
                DL = 0.5;

                return recalc("@calc");
            }
            else if (name.Equals("@calc"))
            { 
                // H here is the value stored by an earlier pass; it is rewritten further down from
                // the new depth, so a depth change reaches DH on the next recalc. percH 10 with H
                // 5 gives DH 5.5.
                setVar("DH", H*(1.0+percH/100.0));
                // calcolo altezza minima
                double Sup=Lung*Larg;
                // Volume per pump cycle for the allowed starts: Qmax 120 with 10 starts gives
                // 120/40 = 3 m3.
                double Vmin = Qmax/(4*nAvviamenti); // m3 avviamenti per ora
                double DLmin=Vmin/1.0; // calcolo a partire dal liquami minimo sul fondo
                // Under rotation the cycle volume is shared among the pumps (3/2 = 1.5). Any mode
                // text without "rotazione" keeps the full volume.
                if (TipoFunzionamentoPompe.Contains("rotazione"))
                    DLmin=Vmin/nPompe;   // teniamo vuota una pompa
                // Each pump beyond the first adds Sup*DL of volume. DLmin is a volume here and
                // becomes a height only on the next line: with Sup 4, DL 0.5 and 2 pumps in
                // sequence, 3 + 2 = 5 m3, so Altmin is 1.25 m.
                DLmin = DLmin+(nPompe-1)*Sup*DL; // aumento eccedenza per le pompe maggiori di quella minima
                double Altmin=DLmin/Sup;
                setVar("Altmin", Altmin);
                double Fbordo = 0.6; // m
                // Depth adds 0.6 m of freeboard and the inlet depth as a positive number: 1.25 +
                // 0.6 + 2 = 3.85 m.
                double alt = Altmin+Fbordo+Math.Abs(Qal);
                setVar("Alt", alt);

                //verifica tempo massimo di detenzione
                setVar("H", alt+DHs+Qul); // altezza tota
                // H is sump depth plus the stored DHs plus Qul with its sign. tmax is the minutes
                // needed to fill one cycle volume at average flow: 3/60*60 = 3 min for Qmedia 60.
                double tmax=(Vmin/Qmedia)*60.0;

                // calcolo delle potenze
                double PassUnit = 1.30*Qmax*DH/219.6;              // kW
                // Installed power is 1.4 times absorbed power. Qmax 120 and DH 5 give
                // 1.3*120*5/219.6, about 3.55 kW absorbed and 4.97 kW installed.
                double PinstUnit = 1.40*PassUnit; // St. Louis

                setVar("tmax", tmax);
                setVar("Pass", PassUnit);
                setVar("Pinst", PinstUnit);

                // consumo annuale
                double OreAnno = 18.43*365; // 18.43 ore di marcia al giorno
                // OreAnno is 18.43*365 = 6,726.95 h, so 3.55 kW gives about 23,880 kWh a year.
                // Espec divides that by impianto.ab.
                double EnAnno = PassUnit*OreAnno;
                double Espec = EnAnno/impianto.ab;
                setVar("Etot", EnAnno);
                setVar("Espec", Espec);

                // The only check in this class: the cycle-fill time must be at most 10 minutes.
                checkVerifica("Verifica1", tmax <= 10.0,
                    string.Format("Verificato tmax({0})<={1}", ExtConvert.ToString(tmax),ExtConvert.ToString(10.0)),
                    string.Format("Non verificato tmax({0})>{1}", ExtConvert.ToString(tmax), ExtConvert.ToString(10.0)));
            } else
                return recalc("@calc");
            return true;
        }
        #region Dati Generali

        /// <summary>
        /// No setter here. recalc reads this value into H, but no code in this class writes it.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Perdita di carico")]
        [Description("Perdita di carico a partire dal sollevamento fino all'uscita\nPerdite di tutte le tubazioni in pressione: distribuite,di imbocco e di sbocco")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DHs { get { return getVarD("DHs"); } }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata media")]
        [Description("Portata media pari a Qn")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmedia { get { return getVarD("Qmedia"); } }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata massima")]
        [Description("Portata massima")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax { get { return getVarD("Qmax"); } }

        /// <summary>
        /// Its sign is dropped when it is added to the sump depth, so -2 and 2 give the same Alt.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota arrivo liquami")]
        [Description("Quota di arrivo dei liquami nella vasca\nConsiderata negativa perchè al di sotto del piano campagna")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qal { get { return getVarD("Qal"); } set { setVar("Qal", value); } }

        /// <summary>
        /// Added to H with its sign.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota uscita liquami")]
        [Description("Quota di uscita dei liquami nella vasca\nConsiderata negativa perchè al di sotto del piano campagna")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qul { get { return getVarD("Qul"); } set { setVar("Qul", value); } }
        
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota geodetica necessaria")]
        [Description("Quota geodetica necessaria valutata al livello minimo della vasca di aspirazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H { get { return getVarD("H"); } }

        /// <summary>
        /// The percentage added on top of H to get DH: 10 means DH = 1.1*H.
        /// </summary>
        [DisplayName("Perdita di carico %")]
        [Description("Perdita di carico totale in % sulla quota geodetica disponibile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double percH { get { return getVarD("percH"); } set { setVar("percH", value); } }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Prevalenza impianto")]
        [Description("Prevalenza impianto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH { get { return getVarD("DH"); } }

        #endregion

        #region Pompe

        /// <summary>
        /// The getter passes entry 0 to getCheckString as the default.
        /// </summary>
        [DisplayName("Funzionamento")]
        [Description("Tipo funzionamento")]
        [Category("P) Pompe")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoFunzionamentoPompe { get { return getCheckString("TipoFunzionamentoPompe", _ListofTipoFunzionamentoPompe[0]); } set { setVar("TipoFunzionamentoPompe", value); } }

        /// <summary>
        /// Each pump past the first adds Sup*DL of sump volume, and under rotation the pump count
        /// also divides the cycle volume. It does not enter the power figures.
        /// </summary>
        [DisplayName("Numero di pompe")]
        [Description("Numero di pompe sommerse funzionanti in in parallelo")]
        [Category("P) Pompe")]
        public int nPompe { get { return getVarI("nPompe"); } set { setVar("nPompe", value); } }

        /// <summary>
        /// Sets the cycle volume Qmax/(4*nAvviamenti), so more starts give a smaller sump.
        /// </summary>
        [DisplayName("Numero di avviamenti orari")]
        [Description("Numero massimo di avviamenti orari per ciascuna pompa")]
        [Category("P) Pompe")]
        public int nAvviamenti { get { return getVarI("nAvviamenti"); } set { setVar("nAvviamenti", value); } }

        #endregion

        #region Vasca di Aspirazione

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della vasca")]
        [Category("F) Vasca di aspirazione")]
        public double Lung { get { return getVarD("Lung"); } set { setVar("Lung", value); } }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza")]
        [Description("Larghezza della vasca")]
        [Category("F) Vasca di aspirazione")]
        public double Larg { get { return getVarD("Larg"); } set { setVar("Larg", value); } }

        /// <summary>
        /// Needed volume divided by Lung*Larg.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza minima")]
        [Description("Altezza minima della vasca")]
        [Category("F) Vasca di aspirazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Altmin { get { return getVarD("Altmin"); } }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza della vasca")]
        [Category("F) Vasca di aspirazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Alt { get { return getVarD("Alt"); } }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Differenza di livello")]
        [Description("Differenza livello attacco/stacco pompa")]
        [Category("F) Vasca di aspirazione")]
        public double DL { get { return getVarD("DL"); } set { setVar("DL", value); } }

        /// <summary>
        /// In minutes, computed from the cycle volume and Qmedia.
        /// </summary>
        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Tempo massimo di detenzione")]
        [Description("tempo massimo di detenzione")]
        [Category("F) Vasca di aspirazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tmax { get { return getVarD("tmax"); } }
        #endregion

        #region Potenze e consumi

        /// <summary>
        /// Computed from Qmax and DH only.
        /// </summary>
        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza assorbita")]
        [Description("Potenza assorbita dalle pompe")]
        [Category("T) Potenze e consumi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pass { get { return getVarD("Pass"); } }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza installata")]
        [Description("Potenza installata delle pompe")]
        [Category("T) Potenze e consumi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pinst { get { return getVarD("Pinst"); } }

        [SdMAttribute(uSdM.kWh, uSdM.kWh)]
        [DisplayName("Energia totale")]
        [Description("Energia totale media annuale")]
        [Category("T) Potenze e consumi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Etot { get { return getVarD("Etot"); } }

        [DisplayName("Consumo specifico")]
        [Description("Consumo specifico kWh/ab/anno")]
        [Category("T) Potenze e consumi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Espec { get { return getVarD("Espec"); } }
        #endregion
        #region Verifiche

        /// <summary>
        /// Holds the text set by checkVerifica for the test tmax &lt;= 10.
        /// </summary>
        [DisplayName("Tempo di detenzione")]
        [Description("Tempo di detenzione da non superare per evitare fenomeni di setticizzazione")]
        [Category("V) Verifiche")]
        public string Verifica1 { get { return getVarS("Verifica1"); } }
        #endregion
    }
}
