using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
namespace selbeZa
{
    public class csiStrutturaRF : csiObject
    {
        /// <summary>
        /// The letter prefixes make alphabetical category sorting in the grid follow A, B.1, B.2,
        /// C, D, R.
        /// </summary>
        public const string catGenerale       = "A) Generale";
        public const string catStruttura      = "B.1) Struttura - geometria";
        public const string catStrutturaProtezione       = "B.2) Struttura - protezione";
        public const string catRischio        = "C) Rischio";
        public const string catRischioT       = "D) Rischi tollerabili";
        public const string catRisultati      = "R) Risultati";
        /// <summary>
        /// Entry k pairs with _Cd[k] through getCD, so both arrays must keep the same order and
        /// length when edited.
        /// </summary>
        public static string[] _ListofPosizione ={
            "Struttura circondata da oggetti di altezza maggiore",
            "Struttura circondata da oggetti di altezza uguale o minore",
            "Struttura isolata non ci sono oggetti nelle vicinanze",
            "Struttura isolata sulla cima di una collina o montagna"
        };
        /// <summary>
        /// Position factors, matched to _ListofPosizione by position: four labels, four factors.
        /// </summary>
        private double[] _Cd = { .25,.5,1,2 };
        /// <summary>
        /// The import file picks one of these by a zero-based index; each entry pairs with the same
        /// position in _Pb.
        /// </summary>
        public static string[] _ListofPb={
            "No LPS",
            "LPS classe IV",
            "LPS classe III",
            "LPS classe II",
            "LPS classe I",
            "Captatori: classe I;calate: ferri d'armatura",
            "Captatori: schermo metallico continuo;calate: ferri d'armatura"
        };
        /// <summary>
        /// Seven factors for the seven labels of _ListofPb, same order.
        /// </summary>
        private double[] _Pb = { 1, .2, .1, .05, .02, .01, .001 };
        /// <summary>
        /// Paired by position with _PEb, which is declared after the converter class.
        /// </summary>
        public static string[] _ListofPEb=
        {
            "Nessun SPD",
            "LPL III-IV",
            "LPL II",
            "LPL I",
            "SPD a protezione rinforzata (1,5x)",
            "SPD a protezione rinforzata (2x)",
            "SPD a protezione rinforzata (3x)"
        };
        /// <summary>
        /// Gives the grid a fixed drop-down list; because the values are exclusive, only listed
        /// labels can be picked. The list is chosen by the name of the property being edited, so
        /// renaming CD, Pb or PEb drops its list.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(
                  ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(
                  ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(
                  ITypeDescriptorContext context)
            {
                if(context.PropertyDescriptor.Name.Equals("CD"))
                    return new TypeConverter.StandardValuesCollection(csiStrutturaRF._ListofPosizione);
                if (context.PropertyDescriptor.Name.Equals("Pb"))
                    return new TypeConverter.StandardValuesCollection(csiStrutturaRF._ListofPb);
                if(context.PropertyDescriptor.Name.Equals("PEb"))
                    return new TypeConverter.StandardValuesCollection(csiStrutturaRF._ListofPEb);
                // Any other property gets no standard values.
                return null;
            }
        }
        /// <summary>
        /// Seven factors for the seven labels of _ListofPEb, same order.
        /// </summary>
        private double[] _PEb = { 1, .05, .02, .01, .005, .002, .001 };
        public csiStrutturaRF(csiComponent component):base(component)
        {
        }
        public csiStrutturaRF(csiComponent component, int index): base(component,index)
        {
        }
        /// <summary>
        /// Only this overload can call init at construction; the other two constructors do not call
        /// it themselves, so the cached factors stay unwritten until init or a setter runs.
        /// </summary>
        public csiStrutturaRF(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            // Base defaults come first, so the factors below are looked up from the labels as they
            // stand after that.
            base.init();
            setVar("cCD", getCD());
            setVar("cPb", getPB());
            setVar("cPEb", getPEB());
            // Same type and ID that the "Dati di progetto" command opens.
            component.setCurrentObject(3131, 1);
        }
        public override string objectName()
        {
            return "StrutturaRF";
        }
        public override int csiType()
        {
            return 560;
        }
        public override bool isSingle()
        {
            return true;
        }
        public override int getIcon(int mode)
        {
            return 1195;
        }
        #region properties A) Generale
        [EditorAttribute(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverterAttribute(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione{
            get{ return getVarS("Descrizione");}
            set{ setVar("Descrizione", value);}
        }
        /// <summary>
        /// When true, calcAM uses a distance of 350 instead of 500.
        /// </summary>
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        [DisplayName("Versione italiana")]
        [Description("Versione italiana della norma")]
        [Category(catGenerale)]
        public bool VersIta
        {
            get { return getVarB("VersIta"); }
            set { setVar("VersIta", value); }
        }
        /// <summary>
        /// Multiplied by areas in square metres and by 1E-06 in calcND and calcNM, which matches
        /// the per-square-kilometre unit in the description.
        /// </summary>
        [DisplayName("Densità di fulmini al suolo")]
        [Description("Densità di fulmini al suolo 1/kmq*anno")]
        [Category(catGenerale)]
        public double NG
        {
            get { return getVarD("NG"); }
            set { setVar("NG", value); }
        }
        [DisplayName("Posizione")]
        [Description("Posizione della struttura")]
        [Category(catGenerale)]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string CD
        {
            // The first label is passed to getCheckString as the fallback for this variable.
            get { return getCheckString("CD", _ListofPosizione[0]); }
            set
            {
                // The label must be stored before getCD runs, because getCD reads it back through
                // this property.
                setVar("CD", value);
                setVar("cCD", getCD()); 
            }
        }
        /// <summary>
        /// Hidden, read-only cache of the position factor; in this class it is written only by init
        /// and the CD setter.
        /// </summary>
        [Browsable(false)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Category(catStruttura)]
        public double cCD
        {
            get { return getVarD("cCD"); }
        }
        #endregion
        #region properties B.1) Struttura - geometria
        /// <summary>
        /// L and W feed both calcAD and calcAM; H and HP are used only in calcAD.
        /// </summary>
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della struttura")]
        [Category(catStruttura)]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }
        [DisplayName("Larghezza")]
        [Description("Larghezza della struttura")]
        [Category(catStruttura)]
        public double W
        {
            get { return getVarD("W"); }
            set { setVar("W", value); }
        }
        [DisplayName("Altezza")]
        [Description("Altezza della struttura")]
        [Category(catStruttura)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }
        [DisplayName("Altezza protusione")]
        [Description("Altezza protusione della struttura")]
        [Category(catStruttura)]
        public double HP
        {
            get { return getVarD("HP"); }
            set { setVar("HP", value); }
        }
        #endregion
        #region properties B.2) Struttura - protezione
        [DisplayName("Protezione")]
        [Description("Impianti di protezione")]
        [Category(catStrutturaProtezione)]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string Pb
        {
            get { return getCheckString("Pb", _ListofPb[0]); }
            set {
                // Stored first for the same reason as in CD: getPB reads the label back through
                // Pb.
                setVar("Pb", value);
                setVar("cPb", getPB()); 
            }
        }
        /// <summary>
        /// Hidden cache of the protection factor, written by init and the Pb setter.
        /// </summary>
        [Browsable(false)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Category(catStrutturaProtezione)]
        public double cPb
        {
            get { return getVarD("cPb"); }
        }
        [DisplayName("Collegamenti")]
        [Description("Collegamenti equipotenziali")]
        [Category(catStrutturaProtezione)]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string PEb
        {
            get { return getCheckString("PEb", _ListofPEb[0]); }
            set { 
                // Stored before getPEB reads it back through PEb.
                setVar("PEb", value);
                setVar("cPEb", getPEB());
            }
        }
        /// <summary>
        /// Hidden cache of the bonding factor, written by init and the PEb setter.
        /// </summary>
        [Browsable(false)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Category(catStrutturaProtezione)]
        public double cPEb
        {
            get { return getVarD("cPEb"); }
        }
        #endregion
        #region properties C) Rischio
        /// <summary>
        /// The C) inputs are only stored by this class; it never reads them back except through the
        /// properties themselves.
        /// </summary>
        [DisplayName("LPS")]
        [Description("LPS o schermatura esterna")]
        [Category(catRischio)]
        public int Ks1
        {
            get { return getVarI("Ks1"); }
            set { setVar("Ks1", value); }
        }
        [DisplayName("Numero di persone")]
        [Description("Totale persone nella struttura")]
        [Category(catRischio)]
        public int R1nt
        {
            get { return getVarI("R1nt"); }
            set { setVar("R1nt", value); }
        }
        [DisplayName("% vittime")]
        [Description("Percentuale media di vittime da danni fisici nell'area circostante la struttura")]
        [Category(catRischio)]
        public int R1Lfe
        {
            get { return getVarI("R1Lfe"); }
            set { setVar("R1Lfe", value); }
        }
        [DisplayName("Tempo di presenza")]
        [Description("Tempo di presenza di persone nell'area a rischio,circostante la struttura [h/anno]")]
        [Category(catRischio)]
        public int R1te
        {
            get { return getVarI("R1te"); }
            set { setVar("R1te", value); }
        }
        [DisplayName("Utenti serviti")]
        [Description("Numero totale utenti serviti")]
        [Category(catRischio)]
        public int R2nt
        {
            get { return getVarI("R2nt"); }
            set { setVar("R2nt", value); }
        }
        [DisplayName("Valore struttura")]
        [Description("Valore totale della struttura e del suo contenuto")]
        [Category(catRischio)]
        public int R3ct
        {
            get { return getVarI("R3ct"); }
            set { setVar("R3ct", value); }
        }
        [DisplayName("Valore struttura e impianti")]
        [Description("Valore totale della struttura (animali,edificio,contenuto,impianti interni e attività svolte)")]
        [Category(catRischio)]
        public int R4ct
        {
            get { return getVarI("R4ct"); }
            set { setVar("R4ct", value); }
        }
        [DisplayName("% valore economico danneggiato")]
        [Description("Perentuale media del valore economico dei beni danneggiati da danni fisici nell'area circostante la struttura")]
        [Category(catRischio)]
        public int R4Lfe
        {
            get { return getVarI("R4Lfe"); }
            set { setVar("R4Lfe", value); }
        }
        [DisplayName("Valore beni esterni")]
        [Description("Valore totale dei beni nella zona a rischio esterna alla struttura")]
        [Category(catRischio)]
        public int R4ce
        {
            get { return getVarI("R4ce"); }
            set { setVar("R4ce", value); }
        }
        #endregion
        #region properties D) Rischi tollerabili
        /// <summary>
        /// calculate compares the summed R1 with this value; a total equal to it counts as passing.
        /// </summary>
        [DisplayName("R1")]
        [Description("Valore tollerabile del rischio di perdita di vite umane (inclusi danni permanenti)")]
        [Category(catRischioT)]
        public double R1t
        {
            get { return getVarD("R1t"); }
            set { setVar("R1t", value); }
        }
        [DisplayName("R2")]
        [Description("Valore tollerabile del rischio di perdita di servizio pubblico")]
        [Category(catRischioT)]
        public double R2t
        {
            get { return getVarD("R2t"); }
            set { setVar("R2t", value); }
        }
        [DisplayName("R3")]
        [Description("Valore tollerabile del rischio di patrimonio culturale insostituibile")]
        [Category(catRischioT)]
        public double R3t
        {
            get { return getVarD("R3t"); }
            set { setVar("R3t", value); }
        }
        [DisplayName("R4")]
        [Description("Valore tollerabile del rischio di perdita economica")]
        [Category(catRischioT)]
        public double R4t
        {
            get { return getVarD("R4t"); }
            set { setVar("R4t", value); }
        }
        #endregion
        #region properties R) Risultati
        /// <summary>
        /// Every read recomputes the area and returns what setVarD gives back after storing it, so
        /// the stored Ad refreshes whenever the grid shows it.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area diretta")]
        [Description("Area diretta di raccolta fulmini")]
        [Category(catRisultati)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Ad
        {
            get { return setVarD("Ad",calcAD()); }
        }
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area in prossimità")]
        [Description("Area di raccolta fulmini in prossimità della struttura")]
        [Category(catRisultati)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Am
        {
            get { return setVarD("Am", calcAM()); }
        }
        [DisplayName("Frequenza fulminazione diretta")]
        [Description("Frequenza di fulminazione diretta della struttura")]
        [Category(catRisultati)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Nd
        {
            // calcND calls calcAD and getCD itself, so Nd does not depend on Ad having been read
            // first.
            get { return setVarD("Nd", calcND()); }
        }
        [DisplayName("Frequenza fulminazione indiretta")]
        [Description("Frequenza di fulminazione indiretta della struttura")]
        [Category(catRisultati)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Nm
        {
            get { return setVarD("Nm", calcNM()); }
        }
        /// <summary>
        /// R1 to R4 only read what calculate last stored, so they stay stale after input changes
        /// until it runs again.
        /// </summary>
        [DisplayName("Rischio R1")]
        [Description("Rischio di perdita di vite umane (inclusi danni permanenti)")]
        [Category(catRisultati)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        public double R1
        {
            get { return getVarD("R1"); }
        }
        [DisplayName("Rischio R2")]
        [Description("Rischio di perdita di servizio pubblico")]
        [Category(catRisultati)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        public double R2
        {
            get { return getVarD("R2"); }
        }
        [DisplayName("Rischio R3")]
        [Description("Rischio di patrimonio culturale insostituibile")]
        [Category(catRisultati)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        public double R3
        {
            get { return getVarD("R3"); }
        }
        [DisplayName("Rischio R4")]
        [Description("Rischio di perdita economica")]
        [Category(catRisultati)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        public double R4
        {
            get { return getVarD("R4"); }
        }
        /// <summary>
        /// Set by calculate: "-" when the total is zero, "SI" when it is within the tolerable
        /// value, "NO" otherwise.
        /// </summary>
        [Browsable(false)]
        [Category(catRisultati)]
        public string verR1
        {
            get { return getVarS("verR1"); }
        }
        [Browsable(false)]
        [Category(catRisultati)]
        public string verR2
        {
            get { return getVarS("verR2"); }
        }
        [Browsable(false)]
        [Category(catRisultati)]
        public string verR3
        {
            get { return getVarS("verR3"); }
        }
        [Browsable(false)]
        [Category(catRisultati)]
        public string verR4
        {
            get { return getVarS("verR4"); }
        }
        #endregion
        /// <summary>
        /// Each lookup subtracts one from what ExtStrings.indexOf returns and indexes the parallel
        /// factor array, so the label/factor pairing depends on that helper's numbering.
        /// </summary>
        public double getCD(){ return _Cd[ExtStrings.indexOf(CD,_ListofPosizione)-1]; }
        public double getPB() { return _Pb[ExtStrings.indexOf(Pb, _ListofPb) - 1]; }
        public double getPEB() { return _PEb[ExtStrings.indexOf(PEb, _ListofPEb) - 1]; }
        /// <summary>
        /// Larger of the rectangle-plus-surround area and the circle around the protrusion, both in
        /// square metres. Example: L=20, W=10, H=10, HP=0 gives 200 + 1800 + 9π·100 ≈ 4827.4; a
        /// tall protrusion wins only when 9π·HP² exceeds that.
        /// </summary>
        public double calcAD() //calcolo area diretta di attrazione
        {
            return Math.Max(
                L*W + 6*H*(L+W) + Math.PI*9*H*H,
                Math.PI*9*HP*HP
                );
        }
        /// <summary>
        /// Band of width HH around the outline plus a circle of radius HH. Example: L=20, W=10,
        /// HH=500 gives 2·500·30 + π·250000 ≈ 815398 m²; with VersIta, HH=350 gives 21000 +
        /// π·122500 ≈ 405845.
        /// </summary>
        public double calcAM() //Calcolo area in prossimità della struttura di attrazione indiretto
        {
            double HH = 500;
            if (VersIta) HH = 350;
            return 2*HH*(L+W)+Math.PI*HH*HH;
        }
        /// <summary>
        /// 1E-06 converts square metres to square kilometres. Example: NG=4, Ad≈4827.4, factor .5
        /// gives 4·4827.4·.5·1E-06 ≈ 0.00965 per year.
        /// </summary>
        public double calcND() //numero di fulmini per anno su struttura di attrazione diretto
        {
            return NG*calcAD()*getCD()*1E-06;
        }
        /// <summary>
        /// No position factor here. Example: NG=4, Am≈815398 gives about 3.26 per year.
        /// </summary>
        public double calcNM() //numero di fulmini per anno su struttura di attrazione indiretto
        {
            return NG*calcAM()*1E-06;
        }
        /// <summary>
        /// Builds one structure from a 17-field import line; fields map in order to the properties
        /// below, with list choices given as zero-based indexes.
        /// </summary>
        public static void add(csiComponent component, string[] parameters) //aggiunge struttura
        {
            csiStrutturaRF rf = new csiStrutturaRF(component);
            rf.createDataRow();
            rf.setDefault();
            try
            {
                //legge struttura
                rf.NG = Convert.ToInt32(parameters[0]);
                // An index outside the list raises an out-of-range error, which the catch below
                // turns into the format message.
                rf.CD = _ListofPosizione[Convert.ToInt16(parameters[1])];
                rf.L = Convert.ToDouble(parameters[2]);
                rf.W = Convert.ToDouble(parameters[3]);
                rf.H = Convert.ToDouble(parameters[4]);
                rf.HP = Convert.ToDouble(parameters[5]);
                rf.Pb = _ListofPb[Convert.ToInt16(parameters[6])];
                rf.PEb = _ListofPEb[Convert.ToInt16(parameters[7])];
                rf.Ks1 = Convert.ToInt32(parameters[8]);
                rf.R1nt = Convert.ToInt32(parameters[9]);
                rf.R1Lfe = Convert.ToInt32(parameters[10]);
                
                // Field 11 is not read, so R1te keeps its default.
                rf.R2nt = Convert.ToInt32(parameters[12]);
                rf.R3ct = Convert.ToInt32(parameters[13]);
                rf.R4ct = Convert.ToInt32(parameters[14]);
                rf.R4Lfe = Convert.ToInt32(parameters[15]);
                rf.R4ce = Convert.ToInt32(parameters[16]);
            }
            catch
            {
                throw new Exception("formato struttura errata");
            }
            // Reached only when every field parsed, so a bad line adds no structure.
            component.addNewObject(rf);
        }
        /// <summary>
        /// Replaces the structure (type 560, this class's csiType) and the related types 561, 562,
        /// 563 and 574 with the contents of a space-separated text file.
        /// </summary>
        public static void importFromLARS3(csiComponent component, string filename) //inporta file LARS
        {
            // Data is cleared before reading, so an exception part-way leaves only the objects
            // added from earlier lines.
            component.clearData(560);
            component.clearData(561);
            component.clearData(562);
            component.clearData(563);
            component.clearData(574);
            String line;
            StreamReader file = new StreamReader(filename);
            while ((line = file.ReadLine()) != null)
            {
                // Splits on single spaces, so doubled spaces or trailing blanks add empty fields
                // and change the count that routes the line.
                string[] parameters = line.Split(' ');
                // A line whose field count matches none of these is skipped silently.
                if (parameters.Length == 17)  //struttura
                    add(component,parameters);
                if (parameters.Length == 15) //linea esterna
                    csiLineaRF.add(component,parameters);
                if (parameters.Length == 11) //zona
                    csiZonaEsternaRF.add(component,parameters);
                if (parameters.Length == 27) //zona interna
                    csiZonaInternaRF.add(component, parameters);
                if (parameters.Length == 14) //impianto interno (non utilizzato)
                    csiImpiantoInternoRF.add(component,parameters);
            }
            file.Close();
        }
        /// <summary>
        /// Builds one risk row per zone and per risk kind, totals them, stores the verdicts and
        /// returns the component's messages.
        /// </summary>
        public List<csiObjectMsgLink> calculate(int mode) //calcola
        {
            component.clearMessages();
            component.addMessage("Valutazione rischio fulminazione...");
            component.executeProcessLabel = "Valutazione rischi";
            component.executeProcess = 10;
            // Removes the previous risk rows, the same type the "Rischi" command shows, so
            // repeated runs do not pile up.
            component.clearData(589);
            csiObject[] aObjects = component.getObjects(561);
            csiObject[] zObjects = component.getObjects(562);
            csiObject[] zIObjects = component.getObjects(563);
            csiObject[] iObjects = component.getObjects(574);
            csiRischiRF rischio = null;
            double[] tR = { 0, 0, 0, 0 };
            //update
            double ra, rb, rc, rm, ru, rv, rw, rz;
            int i;
            // Types 561 and 574 are refreshed once, before any zone is evaluated.
            if (aObjects != null)
            {
                foreach (csiObject o in aObjects)
                    o.forcesUpdate();
            }
            if (iObjects != null)
            {
                foreach (csiObject o in iObjects)
                    o.forcesUpdate();
            }
            //calcolo
            for (i = 1; i <= 4; i++ )
            {
                if (zObjects != null)
                {
                    // The foreach casts each element; external zones contribute only Ra, with the
                    // other seven components passed as zero.
                    foreach (csiZonaEsternaRF z in zObjects)
                    {
                        ra = z.calcRa(i);
                        rischio = csiRischiRF.add(component, "R" + i.ToString(), z.Descrizione, ra, 0, 0, 0, 0, 0, 0, 0);
                        component.addMessage("Zona: " + z.Descrizione + " R" + i.ToString() + ": " + rischio.R.ToString("E"));
                        component.addMessage(" -Ra: " + ra.ToString("E"));
                        // The total adds the row's own R as computed by csiRischiRF, not the ra
                        // value directly.
                        tR[i - 1] += rischio.R;
                    }
                }
                if (zIObjects != null)
                {
                    foreach (csiZonaInternaRF z in zIObjects)
                    {
                        // This sits inside the i loop, so each internal zone is updated four times
                        // per calculation.
                        z.forcesUpdate();
                        ra = z.calcRa(i);
                        rb = z.calcRb(i);
                        rc = z.calcRc(i);
                        rm = z.calcRm(i);
                        ru = z.calcRu(i);
                        rv = z.calcRv(i);
                        rw = z.calcRw(i);
                        rz = z.calcRz(i);
                        rischio = csiRischiRF.add(component, "R" + i.ToString(), z.Descrizione, ra, rb, rc, rm, ru, rv, rw, rz);
                        component.addMessage("Zona: " + z.Descrizione + " R" + i.ToString() + ": " + rischio.R.ToString("E"));
                        component.addMessage(" -Ra: " + ra.ToString("E"));
                        component.addMessage(" -Rb: " + rb.ToString("E"));
                        component.addMessage(" -Rc: " + rc.ToString("E"));
                        component.addMessage(" -Rm: " + rm.ToString("E"));
                        component.addMessage(" -Ru: " + ru.ToString("E"));
                        component.addMessage(" -Rv: " + rv.ToString("E"));
                        component.addMessage(" -Rw: " + rw.ToString("E"));
                        component.addMessage(" -Rz: " + rz.ToString("E"));
                        tR[i - 1] += rischio.R;
                    }
                }
            }
            // Totals stay zero when there are no zones, which gives the "-" verdicts below.
            setVar("R1", tR[0]);
            setVar("R2", tR[1]);
            setVar("R3", tR[2]);
            setVar("R4", tR[3]);
            // Each verdict uses the tolerable value of the same kind: tR[0] against R1t, and so
            // on.
            if (tR[0] == 0) setVar("verR1", "-");
            else if (tR[0] <= R1t) setVar("verR1", "SI"); else setVar("verR1", "NO");
            if (tR[1] == 0) setVar("verR2", "-");
            else if (tR[1] <= R2t) setVar("verR2", "SI"); else setVar("verR2", "NO");
            if (tR[2] == 0) setVar("verR3", "-");
            else if (tR[2] <= R3t) setVar("verR3", "SI"); else setVar("verR3", "NO");
            if (tR[3] == 0) setVar("verR4", "-");
            else if (tR[3] <= R4t) setVar("verR4", "SI"); else setVar("verR4", "NO");

            component.executeProcess = 100;
            component.executeProcessLabel = "";
            // Counts cover all messages added since clearMessages at the start, including any
            // raised by the zone calculations.
            int countW = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int countE = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (countW > 0 || countE > 0)
                component.addWarning("WARNING(" + countW.ToString() + ") ERROR(" + countE.ToString() + "): sono presenti warning/errori");
            else component.addWarning("Calcolo eseguito");
            return component.messages;
        }
        /// <summary>
        /// Keys are the titles, and ExecuteAction dispatches by the key string, so changing a title
        /// changes which branch runs; a duplicate title would make Dictionary.Add throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands() //comandi
        {
            Dictionary<string, csiActionCommand> actionCmd = new Dictionary<string, csiActionCommand>();
            csiActionCommand action = null;
            action = new csiActionCommand(component, this);
            action.cmd = (int)csiCommand.cmdType.showDialog;
            action.ot_type = this.csiType();
            // Targets this object's own type and ID, so the dialog edits this structure.
            action.objID = this.ID;
            action.title = "Proprietà";
            action.icon = 14;
            action.bCADView = true;
            action.bDataListView = true;
            action.bGISView = true;
            action.bDataTreeView = true;
            actionCmd.Add(action.title, action);
            action = new csiActionCommand(component, this);
            action.cmd = (int)csiCommand.cmdType.showDialog;
            action.ot_type = 3131;
            action.objID = 1;
            action.title = "Dati di progetto";
            action.icon = 342;
            action.bDataEditView = true;
            actionCmd.Add(action.title, action);
            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            // Two commands precede this one, so cmd is 3; inserting a command earlier changes this
            // number.
            action.cmd = actionCmd.Count + 1;
            action.ot_type = this.csiType();
            action.objID = 1;
            action.icon = 1055;
            action.bDataEditView = true;
            action.title = "Calcola";
            actionCmd.Add(action.title, action);
            action = new csiActionCommand(component, this);
            // Shows the type 589 rows that calculate creates.
            action.cmd = (int)csiCommand.cmdType.showData;
            action.ot_type = 589;
            action.title = "Rischi";
            action.icon = 1061;
            action.bDataEditView = true;
            actionCmd.Add(action.title, action);
            return actionCmd;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command table is rebuilt on each call and the action number mapped back to its
            // title.
            string key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Importa"))
            {
                string filename = csiActionCommand.OpenFileDialog(component, this, "Seleziona File LARS", "Project file|*.project", "");
                // An empty filename from the dialog means nothing was chosen; the branch still
                // returns true.
                if (!filename.Equals(""))
                {
                    //importa dati
                    try
                    {
                        importFromLARS3(component, filename);
                    }
                    catch (Exception e)
                    {
                        // Import errors, including the generic format message from add, are shown
                        // to the user instead of propagating.
                        csiActionCommand.ShowMessage(component, this, "Errore di importazione: " + e.Message);
                    }
                }
                return true;
            }
            if(key.Equals("Calcola"))
            {
                csiActionCommand action1 = new csiActionCommand(component, sender);
                // Runs calculate through CalculateProcess, passing 0 as its mode.
                action1.CalculateProcess("Calcola rischio", new executeProcess2DelegateI(calculate), 0);
                return true;
            }
            // Titles handled by neither branch, such as "Proprietà", "Dati di progetto" and
            // "Rischi", go to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }//ExecuteAction
    }//end class
}//end namespace
