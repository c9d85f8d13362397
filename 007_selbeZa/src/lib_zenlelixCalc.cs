/*
 * Three calculator objects derived from csiCalcObject keep their inputs and results as named
 * variables, reading them with getVarD/getVarI/getVarS/getVarB and writing them with setVar, and
 * compute their results in recalc. The first builds a ZonaTermica from surface areas and
 * transmittances and stores the winter heat load it returns. The second passes cable count, cable
 * section and an allowance flag to libf_Electr.DiamMinCorrugato and stores a rounded minimum
 * conduit diameter. The third sends position, tilt, peak power, azimuth and losses to
 * PVCalc.Service and stores yearly and monthly production. Description, category, unit and range
 * attributes drive how descriptor-based editors show the properties, and result properties are
 * read-only views of variables that only recalc writes.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Drawing.Design;
using Google.Maps;
using Google.Maps.StaticMaps;

namespace selbeZa
{
    public class csiCalcCarichiTermici : csiCalcObject
    {
        /// <summary>
        /// Category labels used by CategoryAttribute to group the properties; the letter prefix on
        /// each label orders the groups when they are sorted by name.
        /// </summary>
        const string catSupOpacheV = "B.1) Superfici opache verticali";
        const string catSupOpacheH = "B.2) Superfici opache orizzontali";
        const string catSupTrasparenti = "C) Superfici trasparenti";
        const string catCarichiTermici = "R) Carichi termici";

        public csiCalcCarichiTermici(csiComponent component) : base(component)
        {
        }

        public csiCalcCarichiTermici(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// bInit is not read, so this constructor behaves exactly like the two-argument one and
        /// never calls init.
        /// </summary>
        public csiCalcCarichiTermici(csiComponent component, int index, bool bInit) : base(component, index)
        {

        }

        /// <summary>
        /// After the base defaults, each opaque transmittance is set to 1.5 and the window
        /// transmittance to 3.0. These values go through the range-checked setters and fall inside
        /// [0;5] and [0;10], so they are stored rather than rejected.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            UParetiPerimetrali = 1.5;
            UParetiVanoScala = 1.5;
            USolaiCantina = 1.5;
            USolaiSottotetto = 1.5;
            USolaiTerreno = 1.5;
            UCopertura = 1.5;
            UFinestre = 3.0;
        }

        public override string objectName()
        {
            return "CalcCarichiTermici";
        }

        public override int csiType()
        {
            return 3286;
        }

        public override int getIcon(int mode)
        {
            return 1133;
        }

        /// <summary>
        /// The name argument is ignored, so every change recomputes. The zone is built with a fixed
        /// locality string and the current volume and surface, then Te and Ti are copied in.
        /// Surface and volume are assigned again after construction. Vertical walls use a constant
        /// 0.3 and orientation "N", horizontal slabs use 0.4, and windows use "N". Always returns
        /// true.
        /// </summary>
        public override bool recalc(string name)
        {

            ZonaTermica zonaT = new ZonaTermica("Napoli", Volume, Superficie);
            zonaT.Te = Te;
            zonaT.Ti = Ti;
            zonaT.Superficie = Superficie;
            zonaT.Volume = Volume;
            zonaT.addElementoOpacoV("V1", "Pareti perimetrali", ParetiPerimetrali, 0.3, UParetiPerimetrali, "N", "");
            zonaT.addElementoOpacoV("V2", "Pareti vano scala", ParetiVanoScala, 0.3, UParetiVanoScala, "N", "");
            zonaT.addElementoOpacoH("H1", "Solai cantina", SolaiCantina, 0.4, USolaiCantina, "");
            zonaT.addElementoOpacoH("H2", "Solai sottotetto", SolaiSottotetto, 0.4, USolaiSottotetto, "");
            zonaT.addElementoOpacoH("H3", "Solai terreno", SolaiTerreno, 0.4, USolaiTerreno, "");
            zonaT.addElementoOpacoH("H4", "Copertura", Copertura, 0.4, UCopertura, "");
            zonaT.addElementoTrasparente("F1", "Finestre", Finestre, UFinestre, "N", "");
            // The log file path is the component temp path plus getActiveFileName(2) plus ".log".
            // It is written before getQti is called.
            zonaT.save(component.getTempPath() + component.getActiveFileName(2) + ".log");
            double Qti = zonaT.getQti();
            setVar("Qti", Qti);
            // The guard stops a division by zero. When Superficie is 0, Qtis is not written and
            // keeps whatever value it held before. Example: Qti = 3000 W and Superficie = 100 m²
            // give Qtis = 30 W/m².
            if (Superficie > 0)
            {
                setVar("Qtis", Qti / Superficie);
            }

            return true;
        }

        /// <summary>
        /// Each input below follows the same pattern. The setter asks checkRange whether the value
        /// fits the RangeAttribute interval. If it fits, the value is stored; if not, showRange is
        /// called and the old value stays.
        /// </summary>
        [DescriptionAttribute("Superficie"),
         CategoryAttribute(csiCalcCarichiTermici.catGenerale)]
        [SdM(uSdM.mq, uSdM.mq)]
        [RangeAttribute("[0;1000]")]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set { if (checkRange("Superficie", value)) { setVar("Superficie", value); } else { showRange("Superficie"); } }
        }

        [DescriptionAttribute("Volume"),
         CategoryAttribute(csiCalcCarichiTermici.catGenerale)]
        [SdM(uSdM.mc, uSdM.mc)]
        [RangeAttribute("[0;1000]")]
        public double Volume
        {
            get { return getVarD("Volume"); }
            set { if (checkRange("Volume", value)) { setVar("Volume", value); } else { showRange("Volume"); } }
        }

        /// <summary>
        /// The accepted interval is [18;27]. A value such as 30 is rejected and the previous Ti is
        /// kept.
        /// </summary>
        [DisplayName("Temperatura interna"),
        Description("Temperatura interna di progetto"),
         CategoryAttribute(csiCalcCarichiTermici.catGenerale)]
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[18;27]")]
        public double Ti
        {
            get { return getVarD("Ti"); }
            set { if (checkRange("Ti", value)) { setVar("Ti", value); } else { showRange("Ti"); } }
        }

        /// <summary>
        /// The accepted interval [-20;45] covers both winter and summer design temperatures.
        /// Out-of-range input leaves the stored Te unchanged.
        /// </summary>
        [DisplayName("Temperatura esterna"),
        Description("Temperatura esterna di progetto"),
         CategoryAttribute(csiCalcCarichiTermici.catGenerale)]
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[-20;45]")]
        public double Te
        {
            get { return getVarD("Te"); }
            set { if (checkRange("Te", value)) { setVar("Te", value); } else { showRange("Te"); } }
        }


        [DescriptionAttribute("Superficie di pareti perimetrali"),
         DisplayName("Superficie pareti"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheV)]
        [SdM(uSdM.mq, uSdM.mq)]
        [RangeAttribute("[0;1000]")]
        public double ParetiPerimetrali
        {
            get { return getVarD("ParetiPerimetrali"); }
            set { if (checkRange("ParetiPerimetrali", value)) { setVar("ParetiPerimetrali", value); } else { showRange("ParetiPerimetrali"); } }
        }

        /// <summary>
        /// Opaque transmittances are limited to [0;5]. The unit attribute given is W_mK.
        /// </summary>
        [DescriptionAttribute("Trasmittanza unitaria delle pareti perimetrali"),
         DisplayName("Trasmittanza pareti"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheV)]
        [SdM(uSdM.W_mK, uSdM.W_mK)]
        [RangeAttribute("[0;5]")]
        public double UParetiPerimetrali
        {
            get { return getVarD("UParetiPerimetrali"); }
            set { if (checkRange("UParetiPerimetrali", value)) { setVar("UParetiPerimetrali", value); } else { showRange("UParetiPerimetrali"); } }
        }


        [DescriptionAttribute("Superficie di pareti verso vano scala"),
         DisplayName("Superficie pareti vano scala"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheV)]
        [SdM(uSdM.mq, uSdM.mq)]
        [RangeAttribute("[0;1000]")]
        public double ParetiVanoScala
        {
            get { return getVarD("ParetiVanoScala"); }
            set { if (checkRange("ParetiVanoScala", value)) { setVar("ParetiVanoScala", value); } else { showRange("ParetiVanoScala"); } }
        }

        [DescriptionAttribute("Trasmittanza unitaria delle pareti verso vani scale"),
         DisplayName("Trasmittanza pareti vano scala"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheV)]
        [SdM(uSdM.W_mK, uSdM.W_mK)]
        [RangeAttribute("[0;5]")]
        public double UParetiVanoScala
        {
            get { return getVarD("UParetiVanoScala"); }
            set { if (checkRange("UParetiVanoScala", value)) { setVar("UParetiVanoScala", value); } else { showRange("UParetiVanoScala"); } }
        }

        [DescriptionAttribute("Superficie di solai verso cantina/garage"),
         DisplayName("Superficie solai cantina/garage"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheH)]
        [SdM(uSdM.mq, uSdM.mq)]
        [RangeAttribute("[0;1000]")]
        public double SolaiCantina
        {
            get { return getVarD("SolaiCantina"); }
            set { if (checkRange("SolaiCantina", value)) { setVar("SolaiCantina", value); } else { showRange("SolaiCantina"); } }
        }

        [DescriptionAttribute("Trasmittanza unitaria di solai verso cantina/garage"),
         DisplayName("Trasmittanza solai cantina/garage"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheH)]
        [SdM(uSdM.W_mK, uSdM.W_mK)]
        [RangeAttribute("[0;5]")]
        public double USolaiCantina
        {
            get { return getVarD("USolaiCantina"); }
            set { if (checkRange("USolaiCantina", value)) { setVar("USolaiCantina", value); } else { showRange("USolaiCantina"); } }
        }

        [DescriptionAttribute("Superficie di solai confinanti verso il sottotetto"),
        DisplayName("Superficie solai sottotetto"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheH)]
        [SdM(uSdM.mq, uSdM.mq)]
        [RangeAttribute("[0;1000]")]
        public double SolaiSottotetto
        {
            get { return getVarD("SolaiSottotetto"); }
            set { if (checkRange("SolaiSottotetto", value)) { setVar("SolaiSottotetto", value); } else { showRange("SolaiSottotetto"); } }
        }

        [DescriptionAttribute("Trasmittanza unitaria di solai confinanti verso il sottotetto"),
        DisplayName("Trasmittanza solai sottotetto"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheH)]
        [SdM(uSdM.W_mK, uSdM.W_mK)]
        [RangeAttribute("[0;5]")]
        public double USolaiSottotetto
        {
            get { return getVarD("USolaiSottotetto"); }
            set { if (checkRange("USolaiSottotetto", value)) { setVar("USolaiSottotetto", value); } else { showRange("USolaiSottotetto"); } }
        }

        [DescriptionAttribute("Superficie di solai verso terra o esterno"),
         DisplayName("Superficie solai verso terra"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheH)]
        [SdM(uSdM.mq, uSdM.mq)]
        [RangeAttribute("[0;1000]")]
        public double SolaiTerreno
        {
            get { return getVarD("SolaiTerreno"); }
            set { if (checkRange("SolaiTerreno", value)) { setVar("SolaiTerreno", value); } else { showRange("SolaiTerreno"); } }
        }

        [DescriptionAttribute("Trasmittanza unitaria di solai confinanti verso terra o esterno"),
         DisplayName("Trasmittanza solai verso terra"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheH)]
        [SdM(uSdM.W_mK, uSdM.W_mK)]
        [RangeAttribute("[0;5]")]
        public double USolaiTerreno
        {
            get { return getVarD("USolaiTerreno"); }
            set { if (checkRange("USolaiTerreno", value)) { setVar("USolaiTerreno", value); } else { showRange("USolaiTerreno"); } }
        }

        [DescriptionAttribute("Superficie di copertura"),
         DisplayName("Superficie copertura"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheH)]
        [SdM(uSdM.mq, uSdM.mq)]
        [RangeAttribute("[0;1000]")]
        public double Copertura
        {
            get { return getVarD("Copertura"); }
            set { if (checkRange("Copertura", value)) { setVar("Copertura", value); } else { showRange("Copertura"); } }
        }

        [DescriptionAttribute("Trasmittanza unitaria della copertura"),
         DisplayName("Trasmittanza copertura"),
         CategoryAttribute(csiCalcCarichiTermici.catSupOpacheH)]
        [SdM(uSdM.W_mK, uSdM.W_mK)]
        [RangeAttribute("[0;5]")]
        public double UCopertura
        {
            get { return getVarD("UCopertura"); }
            set { if (checkRange("UCopertura", value)) { setVar("UCopertura", value); } else { showRange("UCopertura"); } }
        }

        [DescriptionAttribute("Superficie finestrate"),
         DisplayName("Superficie finestrate"),
         CategoryAttribute(csiCalcCarichiTermici.catSupTrasparenti)]
        [SdM(uSdM.mq, uSdM.mq)]
        [RangeAttribute("[0;1000]")]
        public double Finestre
        {
            get { return getVarD("Finestre"); }
            set { if (checkRange("Finestre", value)) { setVar("Finestre", value); } else { showRange("Finestre"); } }
        }

        /// <summary>
        /// Windows accept a wider interval, [0;10], than the opaque transmittances, so the default
        /// of 3.0 and higher glazing values are still stored.
        /// </summary>
        [DescriptionAttribute("Trasmittanza unitaria delle finestrature"),
         DisplayName("Trasmittanza finestrature"),
         CategoryAttribute(csiCalcCarichiTermici.catSupTrasparenti)]
        [SdM(uSdM.W_mK, uSdM.W_mK)]
        [RangeAttribute("[0;10]")]
        public double UFinestre
        {
            get { return getVarD("UFinestre"); }
            set { if (checkRange("UFinestre", value)) { setVar("UFinestre", value); } else { showRange("UFinestre"); } }
        }

        /// <summary>
        /// This property has no setter. Its value comes only from recalc and stays unchanged
        /// between recalculations.
        /// </summary>
        [DescriptionAttribute("Carico termico invernale"),
         DisplayName("Carico termico invernale"),
         CategoryAttribute(csiCalcCarichiTermici.catCarichiTermici)]
        [SdM(uSdM.W, uSdM.W)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qti
        {
            get { return getVarD("Qti"); }
        }

        /// <summary>
        /// Only updated when Superficie &gt; 0 during recalc. With a zero surface it keeps the
        /// result of an earlier calculation.
        /// </summary>
        [DescriptionAttribute("Carico termico specifica invernale"),
        DisplayName("Carico termico specifico invernale"),
         CategoryAttribute(csiCalcCarichiTermici.catCarichiTermici)]
        [SdM(uSdM.W_mq, uSdM.W_mq)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qtis
        {
            get { return getVarD("Qtis"); }
        }


    }

    public class csiCalcCorrugato : csiCalcObject
    {

        public csiCalcCorrugato(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Unlike the one-argument constructor, this one always runs init, so a zero NumCavi is
        /// raised to 3.
        /// </summary>
        public csiCalcCorrugato(csiComponent component, int index) : base(component, index)
        {

            init();
        }

        /// <summary>
        /// init runs only when bInit is true. With false, NumCavi keeps whatever the stored
        /// variable holds, including 0.
        /// </summary>
        public csiCalcCorrugato(csiComponent component, int index, bool bInit) : base(component, index)
        {

            if (bInit == true) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// After base initialisation, a stored count of exactly 0 is replaced by 3. Any other
        /// value, negatives included, is left as it is.
        /// </summary>
        public override void init()
        {
            base.init();
            if (NumCavi == 0)
            {
                NumCavi = 3;
            }
        }

        public override string objectName()
        {
            return "CalcCorrugato";
        }

        public override int csiType()
        {
            return 3290;
        }

        public override int getIcon(int mode)
        {
            return 1303;
        }

        public override bool recalc(string name)
        {
            double Dmin = libf_Electr.DiamMinCorrugato(NumCavi, ExtConvert.ToDouble(Sezione), Maggiorazione);
            setVar("Dmin", (int)Math.Round(Dmin));

            return true;
        }


        /// <summary>
        /// The allowed cable sections in mm², kept as strings. The converter offers them as
        /// choices, and the Sezione getter uses the first entry as its fallback.
        /// </summary>
        public static string[] _ListofSezione = { "1.5", "2.5", "4", "6" };


        /// <summary>
        /// Standard values are both supported and exclusive, so an editor that honours the
        /// converter offers a fixed drop-down. For any property other than Sezione the list is
        /// null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }


            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The match is on the property name, so the converter only works for a property
                // called exactly "Sezione". context and its PropertyDescriptor are dereferenced
                // without checks.
                if (context.PropertyDescriptor.Name.Equals("Sezione"))
                    return new StandardValuesCollection(_ListofSezione);
                else
                    return null;

            }
        }


        public const string catGenerale = "A) Generale";


        /// <summary>
        /// The setter has no range check, so zero or negative counts are stored as given.
        /// </summary>
        [DescriptionAttribute("Numero di cavi unipolari in rame"),
        DisplayName("Numero di cavi"),
        CategoryAttribute(catGenerale)]

        public int NumCavi
        {
            get { return getVarI("NumCavi"); }
            set { setVar("NumCavi", (int)value); }
        }

        [DescriptionAttribute("Sezione del cavo: 1.5,2.5,4,6 mmq"),
     DisplayName("Sezione cavo"),
     CategoryAttribute(catGenerale)]
        [SdM(uSdM.mmq, uSdM.mmq)]
        [TypeConverter(typeof(csiCalcCorrugato.objStringConverter))]
        public string Sezione
        {
            get
            {
                // getCheckString is given "1.5", the first list entry, as its fallback value.
                return getCheckString("Sezione", _ListofSezione[0]);
            }
            set
            {
                // Any string is stored without being checked against _ListofSezione. Parsing
                // happens later, in recalc.
                setVar("Sezione", value);

            }
        }

        [DescriptionAttribute("Considera la maggiorazione per curve e/o lunghezze superiori a 10 metri"),
       DisplayName("Maggiorazione curve"),
       CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Maggiorazione
        {
            get { return getVarB("Maggiorazione"); }
            set { setVar("Maggiorazione", value); }
        }

        /// <summary>
        /// Diameter in mm, written only by recalc as a rounded integer.
        /// </summary>
        [DescriptionAttribute("Diametro minimo del corrugato"),
        DisplayName("Diametro minimo corrugato"),
        CategoryAttribute(catGenerale)]
        [SdM(uSdM.mm, uSdM.mm)]
        public int Dmin
        {
            get { return getVarI("Dmin"); }

        }
    }

    public class csiCalcFotovoltaico : csiCalcObject
    {
        public csiCalcFotovoltaico(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Always runs init, so a zero Potenza is raised to 3.
        /// </summary>
        public csiCalcFotovoltaico(csiComponent component, int index) : base(component, index)
        {

            init();
        }

        /// <summary>
        /// init runs only when bInit is true.
        /// </summary>
        public csiCalcFotovoltaico(csiComponent component, int index, bool bInit) : base(component, index)
        {

            if (bInit == true) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// After base initialisation, a stored peak power of exactly 0 becomes 3 kW. Non-zero
        /// values, negatives included, are kept.
        /// </summary>
        public override void init()
        {
            base.init();
            if (Potenza == 0)
            {
                Potenza = 3;
            }
        }

        public override string objectName()
        {
            return "CalcFotovoltaico";
        }

        public override int csiType()
        {
            return 3315;
        }

        public override int getIcon(int mode)
        {
            return 1305;
        }

        /// <summary>
        /// Returns true, unlike the other two classes, which do not override this method.
        /// </summary>
        public override bool isCalcObj()
        {
            return true;
        }

        /// <summary>
        /// Converts Orientamento to degrees with south as 0, east as negative and west as positive.
        /// Example: "Sud-Ovest" gives 45 and "Est" gives -90. Any other string, including one
        /// outside _ListofOrientamento, returns 0, the same as "Sud".
        /// </summary>
        double getAzimuth()
        {
           
            if (Orientamento.Equals("Sud")) return 0;
            if (Orientamento.Equals("Est")) return -90;
            if (Orientamento.Equals("Ovest")) return 90;
            if (Orientamento.Equals("Sud-Est")) return -45;
            if (Orientamento.Equals("Sud-Ovest")) return 45;
            return 0;
        }

        /// <summary>
        /// Returns an efficiency factor from tilt and orientation. Any tilt up to 15 gives 0.90
        /// whatever the orientation. Tilts above 15 and up to 45 use the first table, and steeper
        /// tilts use the second. Example: tilt 30 with "Est" gives 0.75, and tilt 60 with "Ovest"
        /// gives 0.80. An orientation that matches none of the five strings falls through to 0.00.
        /// </summary>
        double getRendimentoPannello(string orientation, double tilt)
        {
            if (tilt <= 15) return 0.90;

            if (tilt <= 45)
            {
                if (orientation.Equals("Sud")) return 1.00;
                if (orientation.Equals("Est")) return 0.75;
                if (orientation.Equals("Ovest")) return 0.85;
                if (orientation.Equals("Sud-Est")) return 0.95;
                if (orientation.Equals("Sud-Ovest")) return 0.99;
            }
            else
            {
                if (orientation.Equals("Sud")) return 0.70;
                if (orientation.Equals("Est")) return 0.50;
                if (orientation.Equals("Ovest")) return 0.80;
                if (orientation.Equals("Sud-Est")) return 0.65;
                if (orientation.Equals("Sud-Ovest")) return 0.70;
            }

            return 0.00;
        }


        /// <summary>
        /// The order of these checks matters because the zone strings overlap. "Centro Sud Italia"
        /// contains both "Centro" and "Sud", so it must be tested first to get 2.5. Likewise
        /// "Centro Nord Italia" contains "Nord", so it must be tested before the plain "Nord"
        /// check. Example: "Sud Italia" skips the first three tests and returns 3.0. Contains is
        /// case-sensitive, and a string with no match returns 0.0.
        /// </summary>
        double getESHinvernale(string zone)
        {
            if (zone.Contains("Centro Sud")) return 2.5;
            if (zone.Contains("Centro Nord")) return 2.0;

            if (zone.Contains("Centro")) return 2.5;
            if (zone.Contains("Sud")) return 3.0;
            if (zone.Contains("Nord")) return 2.0;

            return 0.0;
        }

        /// <summary>
        /// Same overlap-sensitive order as the winter table, with summer values. Example: "Centro
        /// Italia" returns 4.5 and "Nord Italia" returns 4.0.
        /// </summary>
        double getESHestiva(string zone)
        {
            if (zone.Contains("Centro Sud")) return 4.5;
            if (zone.Contains("Centro Nord")) return 4.0;

            if (zone.Contains("Centro")) return 4.5;
            if (zone.Contains("Sud")) return 5.0;
            if (zone.Contains("Nord")) return 4.0;
            
            return 0.0;
        }


        /// <summary>
        /// Zeroes the annual total and all twelve monthly values, so stale production figures are
        /// not shown after inputs change.
        /// </summary>
        public override void initResult()
        {
            setVar("Produzione", 0);
            setVar("ProduzioneGen", 0);
            setVar("ProduzioneFeb", 0);
            setVar("ProduzioneMar", 0);
            setVar("ProduzioneApr", 0);
            setVar("ProduzioneMag", 0);
            setVar("ProduzioneGiu", 0);
            setVar("ProduzioneLug", 0);
            setVar("ProduzioneAgo", 0);
            setVar("ProduzioneSet", 0);
            setVar("ProduzioneOtt", 0);
            setVar("ProduzioneNov", 0);
            setVar("ProduzioneDic", 0);
        }

        public override bool recalc(string name)
        {

            if (!ExtStrings.existsString(name, new string[] { "Nome", "Descrizione" })) initResult();

            if (name.Equals("@calc"))
            {
                PVCalc rsPVCalc = null;
                
                try {
           
                    // Latitude and longitude come from a LatLon parsed anew from the stored
                    // string. Tilt, peak power, the azimuth from getAzimuth and the loss
                    // percentage are passed unchanged.
                    rsPVCalc = (PVCalc)PVCalc.Service(PosizioneGeo.lat, PosizioneGeo.lon, Inclinazione, Potenza, getAzimuth(), Perdite);
                }
                catch
                {
                    // Any exception from the request or from the cast shows the message and
                    // returns false. Because initResult has already run, every production value is
                    // left at 0.
                    csiActionCommand.ShowMessage(this.component, this, "Impossibile contattare il server");
                    return false;
                }

                // A null response skips the copy. The results stay zeroed and the method still
                // returns true.
                if (rsPVCalc != null)
                {
                    
                    // E_y is the yearly total. monthly.@fixed is indexed 0 to 11 for January to
                    // December, so the response must contain at least twelve monthly entries.
                    setVar("Produzione", rsPVCalc.outputs.totals.@fixed.E_y);
                    setVar("ProduzioneGen", rsPVCalc.outputs.monthly.@fixed[0].E_m);
                    setVar("ProduzioneFeb", rsPVCalc.outputs.monthly.@fixed[1].E_m);
                    setVar("ProduzioneMar", rsPVCalc.outputs.monthly.@fixed[2].E_m);
                    setVar("ProduzioneApr", rsPVCalc.outputs.monthly.@fixed[3].E_m);
                    setVar("ProduzioneMag", rsPVCalc.outputs.monthly.@fixed[4].E_m);
                    setVar("ProduzioneGiu", rsPVCalc.outputs.monthly.@fixed[5].E_m);
                    setVar("ProduzioneLug", rsPVCalc.outputs.monthly.@fixed[6].E_m);
                    setVar("ProduzioneAgo", rsPVCalc.outputs.monthly.@fixed[7].E_m);
                    setVar("ProduzioneSet", rsPVCalc.outputs.monthly.@fixed[8].E_m);
                    setVar("ProduzioneOtt", rsPVCalc.outputs.monthly.@fixed[9].E_m);
                    setVar("ProduzioneNov", rsPVCalc.outputs.monthly.@fixed[10].E_m);
                    setVar("ProduzioneDic", rsPVCalc.outputs.monthly.@fixed[11].E_m);
                }
            }
            return true;
        }

        public const string catCalcolo = "C) Calcolo";
        public const string catProduzione = "P) Produzione";

        /// <summary>
        /// Stored as a string. The getter builds a new LatLon from that string on every read, so
        /// changing a returned instance does not update the stored value until it is assigned back.
        /// </summary>
        [DescriptionAttribute("Latitudine e longitudine"),
         DisplayName("Latitudine e longitudine"),
         CategoryAttribute(catGenerale)]
        [Editor(typeof(edsLatLonEditor), typeof(UITypeEditor))]

        public LatLon PosizioneGeo
        {
            get { return new LatLon( getVarS("PosizioneGeo")); }
            set { setVar("PosizioneGeo", value.ToString()); }
        }

        /// <summary>
        /// No range check, so negative or zero power is stored. init only replaces an exact 0.
        /// </summary>
        [DescriptionAttribute("Potenza di picco"),
         DisplayName("Potenza di picco"),
         CategoryAttribute(catGenerale)]
        [SdM(uSdM.kW, uSdM.kW)]
        public double Potenza
        {
            get { return getVarD("Potenza"); }
            set { setVar("Potenza", value); }
        }

        /// <summary>
        /// Choice lists for the converter. The orientation strings are the same ones getAzimuth and
        /// getRendimentoPannello compare against, and the position strings contain the substrings
        /// the ESH tables search for.
        /// </summary>
        public static string[] _ListofPosizione = { "Centro Italia", "Centro Sud Italia", "Sud Italia", "Centro Nord Italia", "Nord Italia" };
        public static string[] _ListofOrientamento = { "Sud-Est", "Sud-Ovest", "Sud", "Est","Ovest" };


        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }


            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Picks the list by property name. Names other than "Posizione" and "Orientamento" get
            /// null, and context is dereferenced without checks.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                    return new StandardValuesCollection(_ListofPosizione);
                else if (context.PropertyDescriptor.Name.Equals("Orientamento"))
                    return new StandardValuesCollection(_ListofOrientamento);
                else
                    return null;

            }
        }

        [DescriptionAttribute("Orientamento" ),
        DisplayName("Orientamento"),
        CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(csiCalcFotovoltaico.objStringConverter))]
        public string Orientamento
        {
            get
            {
                return getCheckString("Orientamento", _ListofPosizione[0]);
            }
            // Any string is stored without being checked against the list. An unknown value
            // reaches getAzimuth and becomes 0.
            set
            {
                setVar("Orientamento", value);
            }
        }


        [DescriptionAttribute("Tilt 0°=pannello orizzontale"),
        DisplayName("Inclinazione pannelli"),
        CategoryAttribute(catGenerale)]
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        public double Inclinazione
        {
            get
            {
                return getVarD("Inclinazione");
            }
            // Stored without a range check and passed unchanged to the service as the tilt.
            set
            {
                
                setVar("Inclinazione", value);

            }
        }


        /// <summary>
        /// No range check; the number is sent to the service as given.
        /// </summary>
        [DescriptionAttribute("Perdite di efficienza in %"),
         DisplayName("% Perdite"),
         CategoryAttribute(catGenerale)]
        
        public double Perdite
        {
            get { return getVarD("Perdite"); }
            set { setVar("Perdite", value); }
        }


        //---------------------------------- PRODUZIONE


        [DescriptionAttribute("Produzione annuale"), DisplayName("Annuale"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double Produzione
        {
            // All the production properties are read-only. They are 0 after any input change and
            // hold the service figures only after a successful "@calc" recalculation.
            get { return getVarD("Produzione"); }
        }

        [DescriptionAttribute("Produzione annuale"), DisplayName("Gennaio"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneGen
        {
            get { return getVarD("ProduzioneGen"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Febbraio"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneFeb
        {
            get { return getVarD("ProduzioneFeb"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Marzo"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneMar
        {
            get { return getVarD("ProduzioneMar"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Aprile"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneApr
        {
            get { return getVarD("ProduzioneApr"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Maggio"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneMag
        {
            get { return getVarD("ProduzioneMag"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Giugno"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneGiu
        {
            get { return getVarD("ProduzioneGiu"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Luglio"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneLug
        {
            get { return getVarD("ProduzioneLug"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Agosto"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneAgo
        {
            get { return getVarD("ProduzioneAgo"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Settembre"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneSet
        {
            get { return getVarD("ProduzioneSet"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Ottobre"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneOtt
        {
            get { return getVarD("ProduzioneOtt"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Novembre"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneNov
        {
            get { return getVarD("ProduzioneNov"); }
        }
        [DescriptionAttribute("Produzione annuale"), DisplayName("Dicembre"), CategoryAttribute(catProduzione)]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double ProduzioneDic
        {
            get { return getVarD("ProduzioneDic"); }
        }

    }
    


}
