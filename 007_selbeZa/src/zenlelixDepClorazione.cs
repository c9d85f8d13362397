using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Component csiDepClorazione in selbeZa.
    /// </summary>
    public class csiDepClorazione : csiElementoDep
    {
        // Categorie di proprietà
        public const string catIpoclururo = "F) Ipocloruro di sodio";
        /// <summary>
        /// The Category attributes below repeat these texts as literals, so changing a constant
        /// does not move any property.
        /// </summary>
        public const string catStoccaggio = "F.1) Serbatoio di stoccaggio ipoclorito";
        public const string catMiscelazione = "F.2) Vaschetta di miscelazione";
        public const string catContatto = "F.3) Vasca di contatto";

        /// <summary>
        /// Costruttore della clorazione di default.
        /// </summary>
        public csiDepClorazione(csiComponent component) : base(component) { }

        /// <summary>
        /// Costruttore della clorazione nell'impianto indicato.
        /// </summary>
        public csiDepClorazione(csiComponent component, int index) : base(component, index)
        {
            // Only this constructor and the bInit overload run init. The two-argument-less one
            // leaves inputs as the base class sets them.
            init();
        }

        /// <summary>
        /// Costruttore della clorazione nell'impianto indicato con possibilità di evitare l'init().
        /// </summary>
        public csiDepClorazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Imposta i dati di defauilt.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Runs after the base defaults, so values taken from the component's stored object of
            // this type override them.
            copyFrom(component.getObject(csiType()));
        }

        /// <summary>
        /// Inizializza i dati.
        /// </summary>
        public override void init()
        {
            base.init();
            // Only values that are zero or negative are replaced, so loaded or copied values
            // survive. diluizione, Latomisc and the channel data get no fallback here.
            if (this.dosaggio <= 0) this.dosaggio = 3;
            if (this.concentrazione <= 0) this.concentrazione = 12;
            // The test here is == 0 instead of <= 0, so a negative storage period is kept.
            if (this.Tstoc == 0) this.Tstoc = 15;
            if (this.Tcontatto <= 0) this.Tcontatto = 30;
            if (this.Hmisc <= 0) this.Hmisc = 1.5;
            if (this.Etamisc <= 0) this.Etamisc = 0.85;
            if (this.Pspec <= 0) this.Pspec = 140;
            if (this.Tdetenzione <= 0) this.Tdetenzione = 20;
            if (this.Hcont <= 0) this.Hcont = 1.8;
        }

        /// <summary>
        /// Nome della tipologia di oggetto in lingua inglese.
        /// </summary>
        public override string objectName()
        {
            return "DepClorazione";
        }

        /// <summary>
        /// Tipo csi dell'oggetto.
        /// </summary>
        public override int csiType()
        {
            // The same value is the key setDefault passes to component.getObject.
            return 273;
        }

        /// <summary>
        /// Restituisce l'indice dell'icona.
        /// </summary>
        public override int getIcon(int mode)
        {
            // The same icon is returned for every mode.
            return 1308;
        }

        /// <summary>
        /// Restituisce la descrizione da visualozzare.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            // Only the mixing and contact area checks appear, and the flow velocity check is left
            // out.
            return "Clorazione" +
                    "\nVaschetta di miscelazione: " + this.Verifica1 +
                    "\nVasca di contatto: " + this.Verifica2;
        }
        
        /// <summary>
        /// Restituisce le proprietà da nascondere.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            // Verifica3 is still calculated in recalc and only hidden from the property grid.
            list.Add("Verifica3");
            return list.ToArray();
        }

        #region Attributes

        /// <summary>
        /// Restituisce il valore della portata media di base.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata media"), Description("Portata media pari a Qn")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmedia
        {
            get { return this.getVarD("Qmedia"); }
        }

        /// <summary>
        /// Restituisce il valore della portata massima di base.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata massima"), Description("Portata massima pari a k*Qn")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get { return this.getVarD("Qmax"); }
        }

        /// <summary>
        /// Restituisce il valore del dosaggio della soluzione di ipolcoruro di sodio in mg/l.
        /// </summary>
        [DisplayName("Dosaggio"), Description("Dosaggio di ipocloruro di sodio in mg/l")]
        [Category("F) Ipocloruro di sodio")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double dosaggio
        {
            get { return this.getVarD("dosaggio"); }
            set { this.setVar("dosaggio", value); }
        }

        /// <summary>
        /// Restituisce la concentrazione della soluzione di ipolcoruro di sodio in %.
        /// </summary>
        [DisplayName("Concentrazione soluzione"), Description("Concentrazione della soluzione di ipocloruro di sodio in %")]
        [Category("F) Ipocloruro di sodio")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double concentrazione
        {
            get { return this.getVarD("concentrazione"); }
            set { this.setVar("concentrazione", value); }
        }

        /// <summary>
        /// Restituisce il valore della diluizione della soluzione di ipolcoruro di sodio in %.
        /// </summary>
        [DisplayName("Diluizione soluzione"), Description("Diluizione della soluzione al %")]
        [Category("F) Ipocloruro di sodio")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double diluizione
        {
            get { return this.getVarD("diluizione"); }
            set { this.setVar("diluizione", value); }
        }

        /// <summary>
        /// Restituisce il valore della portata di solzuione da dosare.
        /// </summary>
        [DisplayName("Portata soluzione"), Description("Portata della soluzione litri/h")]
        [Category("F.1) Serbatoio di stoccaggio ipoclorito")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qsol
        {
            get { return this.getVarD("Qsol"); }
        }

        /// <summary>
        /// Restituisce il valore della portata di solzuione da dosare.
        /// </summary>
        [DisplayName("Portata soluzione diluita"), Description("Portata della soluzione diluita litri/h")]
        [Category("F.1) Serbatoio di stoccaggio ipoclorito")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qsold
        {
            get { return this.getVarD("Qsold"); }
        }

        /// <summary>
        /// Restituisce il valore del periodo di stoccaggio.
        /// </summary>
        [SdM(uSdM.gg, uSdM.gg)]
        [DisplayName("Periodo stoccaggio"), Description("Periodo di stoccaggio")]
        [Category("F.1) Serbatoio di stoccaggio ipoclorito")]
        public int Tstoc
        {
            get { return this.getVarI("Tstoc"); }
            set { this.setVar("Tstoc", value); }
        }

        /// <summary>
        /// Restituisce il valore del volume minimo di stoccaggio.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo"), Description("Volume minimo di stoccaggio")]
        [Category("F.1) Serbatoio di stoccaggio ipoclorito")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VStoc_min
        {
            get { return this.getVarD("VStoc_min"); }
        }

        /// <summary>
        /// Restituisce il valore del volume di stoccaggio.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume stoccaggio"), Description("Volume di stoccaggio")]
        [Category("F.1) Serbatoio di stoccaggio ipoclorito")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VStoc
        {
            get { return this.getVarD("VStoc"); }
            set { this.setVar("VStoc", value); }
        }

        /// <summary>
        /// Restituisce il valore del tempo di contatto.
        /// </summary>
        [SdM(uSdM.sec, uSdM.sec)]
        [DisplayName("Tempo contatto"), Description("Tempo di contatto")]
        [Category("F.2) Vaschetta di miscelazione")]
        public int Tcontatto
        {
            get { return this.getVarI("Tcontatto"); }
            set { this.setVar("Tcontatto", value); }
        }

        /// <summary>
        /// Restituisce il valore del volume utile della vaschetta di misceelazione.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume utile"), Description("Volume utile della vaschetta di miscelazione")]
        [Category("F.2) Vaschetta di miscelazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmisc_min
        {
            get { return this.getVarD("Vmisc_min"); }
        }

        /// <summary>
        /// Restituisce il valore dell'altezza delle vaschetta di miscelazione.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza vasca"), Description("Altezza assegnata alla vaschetta di miscelazione")]
        [Category("F.2) Vaschetta di miscelazione")]
        public double Hmisc
        {
            get { return this.getVarD("Hmisc"); }
            set { this.setVar("Hmisc", value); }
        }

        /// <summary>
        /// Restituisce il valore della superficie delle vaschetta di miscelazione.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie minima"), Description("Superficie minima della vaschetta di miscelazione")]
        [Category("F.2) Vaschetta di miscelazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Smisc_min
        {
            get { return this.getVarD("Smisc_min"); }
        }

        /// <summary>
        /// Restituisce il valore del lato della vaschetta di miscelazione.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lato vasca"), Description("Lato della vaschetta quadrata di miscelazione assegnato")]
        [Category("F.2) Vaschetta di miscelazione")]
        public double Latomisc
        {
            get { return this.getVarD("Latomisc"); }
            set { this.setVar("Latomisc", value); }
        }

        /// <summary>
        /// Restituisce il valore della pptr specifica del dispositivo di miscelazione.
        /// </summary>
        [SdM(uSdM.W_mc, uSdM.W_mc)]
        [DisplayName("Potenza specifica"), Description("Potenza specifica del dispositivo di miscelazione")]
        [Category("F.2) Vaschetta di miscelazione")]
        public double Pspec
        {
            get { return this.getVarD("Pspec"); }
            set { this.setVar("Pspec", value); }
        }

        /// <summary>
        /// Restituisce il valore del rendimento del gruppo di miscelazione.
        /// </summary>
        [DisplayName("Rendimento gruppo"), Description("Rendimento del gruppo miscelatore-motore")]
        [Category("F.2) Vaschetta di miscelazione")]
        public double Etamisc
        {
            get { return this.getVarD("Etamisc"); }
            set { this.setVar("Etamisc", value); }
        }

        /// <summary>
        /// Restituisce il valore della potenza assorbita.
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza assorbita"), Description("Potenza assorbita del dispositivo di miscelazione")]
        [Category("F.2) Vaschetta di miscelazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pass
        {
            get { return this.getVarD("Pass"); }
        }

        /// <summary>
        /// Restituisce il valore della potenza installata.
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza installata"), Description("Potenza installata del dispositivo di miscelazione")]
        [Category("F.2) Vaschetta di miscelazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pinst
        {
            get { return this.getVarD("Pinst"); }
            set { this.setVar("Pinst", value); }
        }

        /// <summary>
        /// Restituisce il valore del tempo di detenzione.
        /// </summary>
        [SdM(uSdM.min, uSdM.min)]
        [DisplayName("Tempo detenzione"), Description("Tempo di detenzone")]
        [Category("F.3) Vasca di contatto")]
        public int Tdetenzione
        {
            get { return this.getVarI("Tdetenzione"); }
            set { this.setVar("Tdetenzione", value); }
        }

        /// <summary>
        /// Restituisce il valore del volume utile della vasca di contatto.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume utile"), Description("Volume utile della vasca di contatto")]
        [Category("F.3) Vasca di contatto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vcont_min
        {
            get { return this.getVarD("Vcont_min"); }
        }

        /// <summary>
        /// Restituisce il valore dell'altezza della vasca di detenzione.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza massima"), Description("Altezza massima della vasca")]
        [Category("F.3) Vasca di contatto")]
        public double Hcont
        {
            get { return this.getVarD("Hcont"); }
            set { this.setVar("Hcont", value); }
        }

        /// <summary>
        /// Restituisce il valore della superficie della vasca di contatto.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie minima"), Description("Superficie minima della vaschetta di miscelazione")]
        [Category("F.3) Vasca di contatto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Scont_min
        {
            get { return this.getVarD("Scont_min"); }
        }

        /// <summary>
        /// Restituisce il valore del numero dei canali.
        /// </summary>
        [DisplayName("Numero canali"), Description("Numero di canali della vasca con funzionamento a pistone")]
        [Category("F.3) Vasca di contatto")]
        public int NumCanali
        {
            get { return this.getVarI("NumCanali"); }
            set { this.setVar("NumCanali", value); }
        }

        /// <summary>
        /// Restituisce il valore della lunghezza del canale.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza canale"), Description("Lunghezza del canale L/B=18")]
        [Category("F.3) Vasca di contatto")]
        public double Lcanale
        {
            get { return this.getVarD("Lcanale"); }
            set { this.setVar("Lcanale", value); }
        }

        /// <summary>
        /// Restituisce il valore della larghezza del canale.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza canale"), Description("Larghezza del canale L/B=18")]
        [Category("F.3) Vasca di contatto")]
        public double Bcanale
        {
            get { return this.getVarD("Bcanale"); }
            set { this.setVar("Bcanale", value); }
        }

        /// <summary>
        /// Restituisce il valore della verifica della vaschetta di miscelazione.
        /// </summary>
        [DisplayName("Vaschetta miscelazione"), Description("Verifica superficie della vaschetta di miscelazione")]
        [Category("V) Verifiche")]
        public string Verifica1
        {
            get { return this.getVarS("Verifica1"); }
        }

        /// <summary>
        /// Restituisce il valore della verifica della vasca di contatto.
        /// </summary>
        [DisplayName("Vasca di contatto"), Description("Verifica superficie della vasca di contatto")]
        [Category("V) Verifiche")]
        public string Verifica2
        {
            get { return this.getVarS("Verifica2"); }
        }

        /// <summary>
        /// Restituisce il valore della verifica della portata in tempo di pioggia della vasca di contatto.
        /// </summary>
        [DisplayName("Verifica flusso"), Description("Verifica della velocità del flusso in tempo di pioggia della vasca di contatto")]
        [Category("V) Verifiche")]
        public string Verifica3
        {
            get { return this.getVarS("Verifica3"); }
        }

        #endregion

        #region Calcoli

        /// <summary>
        /// Esegue il ricalcolo quando la proprietà 'name' cambia.
        /// </summary>
        public override bool recalc(string name)
        {
            // Reset verifica
            this.setVar("Verifica1", "-");
            // The checks are cleared on every call, including the "Nome" early return, so after a
            // rename they read "-" until the next calculation.
            this.setVar("Verifica2", "-");
            this.setVar("Verifica3", "-");

            this.limiti = this.getLimiti();
            // Plant flows are copied in before any branch, so every path, even "Nome", picks up
            // the current Qn and Qdep.
            this.setVar("Qmedia", this.getImpianto().Qn);
            this.setVar("Qmax", this.getImpianto().Qdep);

            if (name.Equals("Nome"))
                return true;
            
            // Unlike init, this overwrites every input unconditionally, including diluizione and
            // the channel and tank sizes that init does not touch.
            if (name.Equals("@default"))
            {
                this.dosaggio = 3;
                this.concentrazione = 12;
                this.diluizione = 3;
                this.Tstoc = 15;
                this.Tcontatto = 30;
                this.Latomisc = 2.0;
                this.Hmisc = 1.5;
                this.Etamisc = 0.85;
                this.Pspec = 140;
                this.Tdetenzione = 20;
                this.Hcont = 1.8;
                this.NumCanali = 2;
                this.Lcanale = 3;
                this.Bcanale = 12;

                // After defaults are applied, the outputs and checks are always recomputed from
                // them.
                return this.recalc("@calc");
            }

            if (name.Equals("@calc")) 
            {
                // Calcolo della portata della soluzione
                double Qsol = (this.Qmax * this.dosaggio / 1000) / (this.concentrazione / 100);
                    
                // Calcolo della portata della soluzione diluita
                double Qsold = Qsol * this.concentrazione / this.diluizione;
                    
                // Calcolo del volume minimo di stoccaggio in m3
                double VStoc_min = Qsol * 24 * this.Tstoc / 1000;
                    
                // Calcolo del volume minimo di di miscelazione in m3
                double Vmisc_min = this.Qmax / 3600 * this.Tcontatto;
                    
                // Calcolo dell'area minima di miscelazione in mq
                double Smisc_min = Vmisc_min / this.Hmisc;
                    
                // Calcolo della potenza assorbita
                double Pass = Vmisc_min * this.Pspec / 1000 / this.Etamisc;
                    
                // Calcolo del volume utile minimo in m3
                double Vcont_min = this.Qmax / 60 * this.Tdetenzione;
                    
                // Calcolo dell'area minima in mq
                double Scont_min = Vcont_min / this.Hcont;

                // Calcolo della velocità di passaggio in cm/s = 100 * Qmax / Scanale / 3600
                double Vp = this.Qmax / (this.Bcanale * this.Hcont) / 3600 * 100;

                this.setVar("Qsol", Qsol);
                this.setVar("Qsold", Qsold);
                this.setVar("VStoc_min", VStoc_min);
                // The tank volume is always 20% over the minimum and is overwritten on every
                // "@calc", so a value typed into VStoc lasts only until the next recalculation. 9
                // m³ gives 10.8 m³.
                this.setVar("VStoc", VStoc_min * 1.2);
                this.setVar("Vmisc_min", Vmisc_min);
                this.setVar("Smisc_min", Smisc_min);
                this.setVar("Scont_min", Vcont_min / this.Hcont);
                this.setVar("Vcont_min", Vcont_min);
                this.setVar("Pass", Pass);
                // Installed power is always 1.5 times the absorbed power and, like VStoc, is
                // overwritten on every "@calc". 1.37 kW gives about 2.06 kW.
                this.setVar("Pinst", Pass * 1.5);

                // The mixing tank is taken as square, so its area is Latomisc². With the defaults,
                // 2*2 = 4 m² is below 8.33/1.5 ≈ 5.56 m².
                this.checkVerifica("Verifica1", Latomisc * Latomisc >= Smisc_min,
                    String.Format("Sup({0})>={1}", ExtConvert.ToString(Latomisc * Latomisc), ExtConvert.ToString(Smisc_min)),
                    String.Format("Non verificato Sup({0})<{1}", ExtConvert.ToString(Latomisc * Latomisc), ExtConvert.ToString(Smisc_min)));

                // The available area is one channel's L*B times the number of channels. With the
                // defaults, 3*12*2 = 72 m² against 333.3/1.8 ≈ 185 m².
                this.checkVerifica("Verifica2", (Lcanale * Bcanale) * NumCanali >= Scont_min,
                    String.Format("Sup({0})>={1}", ExtConvert.ToString((Lcanale * Bcanale) * NumCanali), ExtConvert.ToString(Scont_min)),
                    String.Format("Non verificato Sup({0})<{1}", ExtConvert.ToString((Lcanale * Bcanale) * NumCanali), ExtConvert.ToString(Scont_min)));

                // Still computed and stored even though getHideProperties hides it and getTooltip
                // leaves it out.
                this.checkVerifica("Verifica3", Vp >= 5,
                    String.Format("Verificato Vp({0})>={1}", ExtConvert.ToString(Vp), ExtConvert.ToString(5d)),
                    String.Format("Non verificato Vp({0})<{1}", ExtConvert.ToString(Vp), ExtConvert.ToString(5d)));
                
                return true;
            }

            // Any other property name falls through to a full recalculation, so every edited input
            // refreshes all outputs.
            return this.recalc("@calc");
        }
        #endregion
    }
}
