/*
 * Models one profile segment between two stakes, PicIni and PicEnd, and holds its length, its
 * start and end section areas, its cut and fill volumes and nine elementary volumes. It exposes
 * these as property-grid properties and uses them to build bill-of-quantities entries and rows.
 * calcolaVolumi resolves Link1 and Link2 to two linked objects and branches on their shared type
 * code. It fills AreaIni, AreaEnd and the volumes through Movimenti_Terra, and in some branches
 * caches the two excavation sections in sez1 and sez2. addRigoComputo reruns calcolaVolumi and
 * reads those cached sections, so row descriptions for elementary volumes depend on that run. The
 * static calcAree splits the area between a design line and the terrain into cut and fill for the
 * road branch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Registers as type 483 with parent type 5026; every value below is read and written through
    /// the base variable bag via getVarS, getVarD and setVar.
    /// </summary>
    public class zenlelixTrattoProfilo : zenlelixObject, IComputable
    {
        /// <summary>
        /// Static, so one array is shared by every instance and the last init to run decides its
        /// contents.
        /// </summary>
        public static string[] _ListofProfili;
        /// <summary>
        /// Excavation sections from the last calcolaVolumi run that reached a section-based branch;
        /// they stay null until then and are never cleared, so a later run that returns early
        /// leaves the earlier pair in place.
        /// </summary>
        private zenlelixSezioneScavo sez1;
        private zenlelixSezioneScavo sez2;

        /// <summary>
        /// Gives the property grid a closed drop-down list: both overrides return true, so typed
        /// values outside the list are rejected.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                //true significa che abbiamo una lista di valori da mostrare
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                //true significa che non è possibile mostrare valori fuori dalla lista
                return true;
            }

            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only a property named "Profilo" gets a list, and it comes from
                // zenlelixPicchettoProfilo._ListofProfili; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Profilo"))
                {
                    return new StandardValuesCollection(zenlelixPicchettoProfilo._ListofProfili);
                }

                return null;
            }
        }

        /// <summary>
        /// Uses index 0 and does not call init, so _ListofProfili is not refreshed by this
        /// constructor.
        /// </summary>
        public zenlelixTrattoProfilo (zenlelixComponent component) : base(component, 0) { }
        public zenlelixTrattoProfilo (zenlelixComponent component, int index) : base(component, index) {
            init();
        }
        /// <summary>
        /// With bInit false the object is built without init, leaving the shared profile list as it
        /// was.
        /// </summary>
        public zenlelixTrattoProfilo(zenlelixComponent component, int index, bool bInit) : base(component, index) {
            if (bInit)
            {
                init();
            }
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // _ListofProfili is static, so every instance shares it and each init refreshes it. It
            // is filled from the "Nome" values of type 5026, the same type returned by
            // zenlelixParent.
            _ListofProfili = base.component.fillStringList(_ListofProfili, 5026, "Nome", false);
        }

        /// <summary>
        /// Identity used by the framework: the parent relation pairs this object's Profilo with the
        /// parent's Nome, the same field that fills _ListofProfili.
        /// </summary>
        public override string objectName() { return "TrattoProfilo"; }
        public override string objectListName() { return "TrattiProfilo"; }
        public override int zenlelixType() { return 483; }
        public override int zenlelixParent() { return 5026; }
        public override string[] zenlelixParentRelation() { return new string[] { "Profilo", "Nome" }; }
        public override int getIcon(int mode) { return 172; }

        /// <summary>
        /// Always returns an empty article code.
        /// </summary>
        public string getArticolo() { return ""; }

        /// <summary>
        /// Builds three lines, for example "Tratto A-B", then "L=" and the length, then the cut and
        /// fill volumes, with numbers formatted by ExtConvert.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            string desc = "Tratto " + this.PicIni + "-" + this.PicEnd;
            desc = desc + "\nL=" + ExtConvert.ToString(this.Lunghezza);
            desc = desc + "\nVscavo=" + ExtConvert.ToString(this.Vscavo) + " Vriporto=" + ExtConvert.ToString(this.Vriporto);
            return desc;
        }

        /// <summary>
        /// Picks hidden properties by project extension: "road" hides four volumes, "prf" hides all
        /// nine elementary volumes, and any other extension hides none and returns an empty array.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>();
            if (getExt().Equals("road"))
            {
                //progetto stradale escludo pose, rinfianchi sottofondi ecc
                lst.AddRange(new string[] { "Vposa", "Vrinfianco", "Vricoprimento", "Vrinterro"});
            }
            else if (getExt().Equals("prf"))
            {
                //progetto ferroviario escludo pose, rinfianchi sottofondi ecc
                lst.AddRange(new string[] { "Vposa", "Vrinfianco", "Vricoprimento", "Vrinterro", "Vfondazione", "Vmisto", "Vbase", "Vbinder", "Vusura" });
            }
            return lst.ToArray();
        }

        public override bool canSaveExternalData(int mode) { return true; }

        //--computo---------------------------------------------------------------------
        public virtual double resolveCriterioComputo(zenlelixCriterioComputo criterio)
        {
            // Evaluates the criterion's Qtà expression against this object; any exception is
            // swallowed and yields 0, which addVoceComputo treats as no quantity.
            double qta = 0d;
            try
            {
                qta = zenlelixParser.resolveExpression(component, this, criterio.Qtà);
            }
            catch
            {
            }
            return qta;
        }

        public virtual zenlelixVoceComputo addVoceComputo(zenlelixComponent cmpComponent, zenlelixCriterioComputo criterio)
        {
            // Rounds to two decimals before the test, so a quantity of 0.004 becomes 0 and no
            // entry is created.
            double qta = Math.Round(resolveCriterioComputo(criterio), 2);
            if (qta > 0d)
            {
                string categoria = criterio.Categoria;
                string articolo = criterio.Articolo;
                // Looks up the price-list item of type 101 whose Articolo matches; without it
                // nothing is added and null is returned even for a positive quantity.
                zenlelixVoceElencoPrezzi prezzo = (zenlelixVoceElencoPrezzi)cmpComponent.getObject(101, "Articolo", criterio.Articolo);
                if (prezzo == null) { return null; }

                // The entry is tagged "Tratto" and takes its unit of measure from the price-list
                // item.
                zenlelixVoceComputo voce = zenlelixVoceComputo.add(cmpComponent, categoria, articolo, "Tratto", qta);
                if (voce != null)
                {
                    voce.setVar("UnMisura", prezzo.UnMisura);
                }
                return voce;
            }
            return null;
        }

        /// <summary>
        /// Example: Ai 2.5, Ae 3 and length 10 give the third line "(2.5+3) / 2 x 10", because
        /// "0.##" drops trailing zeros.
        /// </summary>
        private string getDescrizioneVolume(double Ai, double Ae)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Profilo: " + this.Profilo + " da pic: " + this.PicIni + " a pic: " + this.PicEnd + " ");
            sb.AppendLine("Volume = (Ai+Af) / 2 x L ");
            sb.AppendLine("(" + Ai.ToString("0.##") + "+" + Ae.ToString("0.##") + ") / 2 x " + this.Lunghezza.ToString("0.##"));
            return sb.ToString();
        }

        public virtual zenlelixRigoComputo addRigoComputo(zenlelixComponent component, zenlelixVoceComputo voce, zenlelixCriterioComputo criterio)
        {
            // The three dimensions are always passed as 0; only qta carries the measured amount.
            double dim1 = 0d;
            double dim2 = 0d;
            double dim3 = 0d;
            double qta = 0d;
            // Fallback for any Qtà that is neither "Vscavo" nor an elementary volume name: the row
            // gets only the length and qta 0.
            string desc = "-Tratto L=" + this.Lunghezza.ToString("0.##");
            // Matching is exact string equality, so an expression such as "Vscavo*1.1" falls to
            // the fallback. "Vscavo" uses the stored areas and volume without recalculating.
            if (criterio.Qtà.Equals("Vscavo"))
            {
                desc = getDescrizioneVolume(this.AreaIni, this.AreaEnd);
                qta = this.Vscavo;
            }
            else
            {
                //volumi elementari: l'indice corrisponde a quello delle aree della sezione
                string[] volumi = new string[] { "Vposa", "Vrinfianco", "Vricoprimento", "Vrinterro", "Vfondazione", "Vmisto", "Vbase", "Vbinder", "Vusura" };
                // The index picks both the section area and the property. For example, "Vbase"
                // gives 6, so it reads Aree[6] of both sections and the Vbase value.
                int idx = Array.IndexOf(volumi, criterio.Qtà);
                if (idx >= 0)
                {
                    // Recalculates first so the volume read below is current. If no sections are
                    // found, sez1 and sez2 keep any earlier pair, or stay null and leave qta at 0.
                    calcolaVolumi();
                    if (sez1 != null && sez2 != null)
                    {
                        desc = getDescrizioneVolume(sez1.Aree[idx], sez2.Aree[idx]);
                        qta = getVarD(volumi[idx]);
                    }
                }
            }
            return zenlelixRigoComputo.add(component, voce, desc, dim1, dim2, dim3, qta);
        }

        /// <summary>
        /// Adds a "Proprietà" command, code 6, shown in the CAD, data-list and GIS views. The title
        /// is the key, so Dictionary.Add throws if the base already returned a command with that
        /// title.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmds = base.getCommands();
            if (cmds == null)
            {
                cmds = new Dictionary<string, zenlelixActionCommand>();
            }
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bGISView = true;
            cmds.Add(cmd.title, cmd);
            return cmds;
        }

        /// <summary>
        /// Read-only here; the profile name is set elsewhere through the variable bag.
        /// </summary>
        [Description("Profilo"), Category("A) Generale")]
        public string Profilo { get { return getVarS("Profilo"); } }
        /// <summary>
        /// Link1 and Link2 are resolved by zenlelixObjectLink in calcolaVolumi; their type codes
        /// choose which calculation branch runs.
        /// </summary>
        [Browsable(false)]
        public string Link1 { get { return getVarS("Link1"); } set { setVar("Link1", value); } }
        /// <summary>
        /// Read as a position on the linked object: a plain integer index, or in the type 115
        /// branch a "p" prefix whose number is divided by 100, so "p250" means 2.5.
        /// </summary>
        [Browsable(false)]
        public string Link1Pos { get { return getVarS("Link1Pos"); } set { setVar("Link1Pos", value); } }
        [Browsable(false)]
        public string Link2 { get { return getVarS("Link2"); } set { setVar("Link2", value); } }
        [Browsable(false)]
        public string Link2Pos { get { return getVarS("Link2Pos"); } set { setVar("Link2Pos", value); } }
        [Description("Picchetto iniziale"), Category("A) Generale")]
        public string PicIni { get { return getVarS("PicIni"); } }
        [Description("Picchetto finale"), Category("A) Generale")]
        public string PicEnd { get { return getVarS("PicEnd"); } }
        /// <summary>
        /// Used as L in every volume calculation of calcolaVolumi.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Description("Lunghezza"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza { get { return getVarD("Lunghezza"); } set { setVar("Lunghezza", value); } }
        /// <summary>
        /// Can be negative: the road branch stores cut minus fill, and the type 660 branch negates
        /// the area when the grade line lies above the ground.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Area sezione iniziale"), 
            Description("Area della sezione nel picchetto iniziale"), Category("A) Generale")]
        public double AreaIni { get { return getVarD("AreaIni"); } set { setVar("AreaIni", value); } }
        [SdM(uSdM.mq, uSdM.mq), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Area sezione finale"),
            Description("Area della sezione nel picchetto finale"), Category("A) Generale")]
        public double AreaEnd { get { return getVarD("AreaEnd"); } set { setVar("AreaEnd", value); } }
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume di scavo"), 
            Description("Volume di scavo"), Category("A) Generale")]
        public double Vscavo { get { return getVarD("Vscavo"); } set { setVar("Vscavo", value); } }
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume di riporto"), 
            Description("Volume di riporto"), Category("A) Generale")]
        public double Vriporto { get { return getVarD("Vriporto"); } set { setVar("Vriporto", value); } }
        //inserisco i volumi automatici
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume di posa"), 
            Description("Volume di posa"), Category("V) Volumi di scavo elementari")]
        public double Vposa { get { return getVarD("Vposa"); } set { setVar("Vposa", value); } }
        /// <summary>
        /// The nine elementary volumes, from Vposa to Vusura, follow the same order as the Aree
        /// indices 0 to 8 of an excavation section and the volumi array in addRigoComputo.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume di rinfianco"), 
            Description("Volume di rinfianco"), Category("V) Volumi di scavo elementari")]
        public double Vrinfianco { get { return getVarD("Vrinfianco"); } set { setVar("Vrinfianco", value); } }
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume di ricoprimento"), 
            Description("Volume di ricoprimento"), Category("V) Volumi di scavo elementari")]
        public double Vricoprimento { get { return getVarD("Vricoprimento"); } set { setVar("Vricoprimento", value); } }
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume di rinterro"), 
            Description("Volume di rinterro"), Category("V) Volumi di scavo elementari")]
        public double Vrinterro { get { return getVarD("Vrinterro"); } set { setVar("Vrinterro", value); } }
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume strato di fondazione"),
            Description("Volume relativo allo strato di fondazione"), Category("V) Volumi di scavo elementari")]
        public double Vfondazione { get { return getVarD("Vfondazione"); } set { setVar("Vfondazione", value); } }
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume strato di misto"),
            Description("Volume relativo allo strato di misto"), Category("V) Volumi di scavo elementari")]
        public double Vmisto { get { return getVarD("Vmisto"); } set { setVar("Vmisto", value); } }
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume di strato di base"),
            Description("Volume relativo allo strato di base"), Category("V) Volumi di scavo elementari")]
        public double Vbase { get { return getVarD("Vbase"); } set { setVar("Vbase", value); } }
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume strato di binder"),
            Description("Volume relativo allo strato di binder"), Category("V) Volumi di scavo elementari")]
        public double Vbinder { get { return getVarD("Vbinder"); } set { setVar("Vbinder", value); } }
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Volume strato di usura"),
            Description("Volume relativo allo strato di usura"), Category("V) Volumi di scavo elementari")]
        public double Vusura { get { return getVarD("Vusura"); } set { setVar("Vusura", value); } }

        /// <summary>
        /// Calcola le aree di scavo e di riporto comprese tra la linea di progetto e la linea di terreno.
        /// </summary>
        /// <param name="progetto">linea di progetto</param>
        /// <param name="terreno">linea di terreno</param>
        /// <returns></returns>
        public static double[] calcAree(point2D[] progetto, point2D[] terreno)
        {
            // Index 0 collects cut, where the terrain lies above the design line, and index 1
            // collects fill.
            double[] aree = new double[2]; //scavo riporto

            //cerco il massimo e il minimo delle progressive
            List<double> xvals = new List<double>();
            foreach (point2D p in progetto)
            {
                xvals.Add(p.x);
            }
            // The design line's extent bounds the calculation; an empty design array makes Min
            // throw InvalidOperationException.
            double xini = xvals.Min();
            double xend = xvals.Max();

            //aggiungo x appartenenti al terreno tra xini e xend
            foreach (point2D p in terreno)
            {
                // Only terrain vertices strictly inside the design extent become breakpoints, so
                // terrain beyond the ends is ignored.
                if (p.x > xini && p.x < xend) { xvals.Add(p.x); }
            }
            //aggiungo intersezioni di progetto e terreno presenti tra xini e xend
            point2D[] interse = geometry.intersecaPolilinee(progetto, terreno);
            if (interse != null)
            {
                foreach (point2D p in interse)
                {
                    if (p.x > xini && p.x < xend) { xvals.Add(p.x); }
                }
            }
            //sort dei risultati
            xvals.Sort();
            //elimino le ripetizioni
            xvals = xvals.Distinct().ToList();
            //devo avere almeno 2 elementi
            //passo 1 due 4
            //coppia 0=[1,2]
            //coppia 1=[2,3]
            //coppia 2=[3,4]
            for (int i = 2; i <= xvals.Count; i++)
            {
                // For i from 2 to Count, the slice runs from xvals[i-2] to xvals[i-1]; with four
                // breakpoints that is three slices.
                double prgI = xvals[i - 2];
                double prgF = xvals[i - 1];

                //sto su un conio || tronco
                double areaTR = geometry.getAreaProfilo(progetto, prgI, prgF);
                double areaTE = geometry.getAreaProfilo(terreno, prgI, prgF);
                // Each slice goes wholly to one side. For example, a terrain area of 5 against a
                // design area of 3 adds 2 to cut, while equal areas add 0 to fill.
                if (areaTE > areaTR)
                {
                    //siamo nel scavo
                    aree[0] += (areaTE - areaTR);
                }
                else
                {
                    //siamo nel riporto
                    aree[1] += (areaTR - areaTE);
                }
            }
            return aree;
        }
        //--calcoli automatici---------------------------------------------------------
        public void calcolaVolumi()
        {
            //leggo le sezioni 
            zenlelixObject o1 = zenlelixObjectLink.getZenlelixObject(component, this.Link1);
            zenlelixObject o2 = zenlelixObjectLink.getZenlelixObject(component, this.Link2);
            if (o1 == null || o2 == null) { return; }

            // Both linked objects must share the same type code; a mixed pair matches no branch
            // and nothing changes.
            if (o1.zenlelixType() == 115 && o2.zenlelixType() == 115)
            {
                //sono dentro scavi di scarico
                zenlelixCollettoreScarico col1 = (zenlelixCollettoreScarico)o1;
                zenlelixCollettoreScarico col2 = (zenlelixCollettoreScarico)o2;
                if (col1 == null || col2 == null) { return; }
                // Each collector's elemInterni is reloaded from the type 116 objects whose Link
                // equals the collector's link before any section is taken from it.
                col1.elemInterni = component.getObjects(116, "Link", col1.getLink());
                col2.elemInterni = component.getObjects(116, "Link", col2.getLink());

                zenlelixSezioneScavo s1 = null, s2 = null;
                //leggo le sezioni s1 ed s2
                if (!this.Link1Pos.StartsWith("p")) { s1 = col1.getSezioneScavo(Convert.ToInt16(this.Link1Pos)); }
                else { s1 = col1.getSezioneScavo((Convert.ToDouble(this.Link1Pos.Substring(1)) / 100d)); }

                if (!this.Link2Pos.StartsWith("p")) { s2 = col2.getSezioneScavo(Convert.ToInt16(this.Link2Pos)); }
                else { s2 = col2.getSezioneScavo((Convert.ToDouble(this.Link2Pos.Substring(1)) / 100d)); }

                if (s1 != null && s2 != null)
                {
                    // Areas are computed on both sections before Ascavo and Aree are read, and the
                    // pair is cached for addRigoComputo.
                    s1.calcolaAree();
                    s2.calcolaAree();
                    sez1 = s1;
                    sez2 = s2;
                    //aree sezioni
                    this.AreaIni = s1.Ascavo;
                    this.AreaEnd = s2.Ascavo;
                    //Volumi
                    this.Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(this.AreaIni, this.AreaEnd, this.Lunghezza);
                    this.Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(this.AreaIni, this.AreaEnd, this.Lunghezza);
                    //volumi elementari di scavo
                    this.Vposa = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[0], s2.Aree[0], this.Lunghezza);
                    this.Vrinfianco = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[1], s2.Aree[1], this.Lunghezza);
                    this.Vricoprimento = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[2], s2.Aree[2], this.Lunghezza);
                    this.Vrinterro = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[3], s2.Aree[3], this.Lunghezza);
                    this.Vfondazione = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[4], s2.Aree[4], this.Lunghezza);
                    this.Vmisto = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[5], s2.Aree[5], this.Lunghezza);
                    this.Vbase = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[6], s2.Aree[6], this.Lunghezza);
                    this.Vbinder = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[7], s2.Aree[7], this.Lunghezza);
                    this.Vusura = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[8], s2.Aree[8], this.Lunghezza);
                    return;
                } // if (s1 != null && s2 != null)
            } // collettori di scarico
            else if (o1.zenlelixType() == 124 && o2.zenlelixType() == 124)
            {
                //sono dentro vasche
                zenlelixCondotta cnd1 = (zenlelixCondotta)o1;
                zenlelixCondotta cnd2 = (zenlelixCondotta)o2;
                if (cnd1 == null || cnd2 == null) { return; }
                zenlelixSezioneScavo s1 = cnd1.getSezioneScavo(Convert.ToInt16(this.Link1Pos));
                zenlelixSezioneScavo s2 = cnd2.getSezioneScavo(Convert.ToInt16(this.Link2Pos));
                if (s1 != null && s2 != null)
                {
                    s1.calcolaAree();
                    s2.calcolaAree();
                    sez1 = s1;
                    sez2 = s2;
                    //aree sezioni
                    this.AreaIni = s1.Ascavo;
                    this.AreaEnd = s2.Ascavo;
                    //Volumi
                    this.Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(this.AreaIni, this.AreaEnd, this.Lunghezza);
                    this.Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(this.AreaIni, this.AreaEnd, this.Lunghezza);
                    //volumi elementari di scavo
                    this.Vposa = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[0], s2.Aree[0], this.Lunghezza);
                    this.Vrinfianco = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[1], s2.Aree[1], this.Lunghezza);
                    this.Vricoprimento = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[2], s2.Aree[2], this.Lunghezza);
                    this.Vrinterro = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[3], s2.Aree[3], this.Lunghezza);
                    this.Vfondazione = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[4], s2.Aree[4], this.Lunghezza);
                    this.Vmisto = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[5], s2.Aree[5], this.Lunghezza);
                    this.Vbase = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[6], s2.Aree[6], this.Lunghezza);
                    this.Vbinder = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[7], s2.Aree[7], this.Lunghezza);
                    this.Vusura = Movimenti_Terra.calcVscavoSezioniRagguagliate(s1.Aree[8], s2.Aree[8], this.Lunghezza);
                    return;
                }
            }
            else if (o1.zenlelixType() == 171 && o2.zenlelixType() == 171)
            {
                //sono dentro trincee
                zenlelixTrinceaScavo cnd1 = (zenlelixTrinceaScavo)o1;
                zenlelixTrinceaScavo cnd2 = (zenlelixTrinceaScavo)o2;
                if (cnd1 != null && cnd2 != null)
                {
                    //aree sezioni
                    AreaIni = cnd1.getAreaScavo(Convert.ToInt32(this.Link1Pos));
                    AreaEnd = cnd2.getAreaScavo(Convert.ToInt32(this.Link2Pos));
                    this.Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(this.AreaIni, this.AreaEnd, this.Lunghezza);
                    this.Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(this.AreaIni, this.AreaEnd, this.Lunghezza);
                    return;
                }
            } //trincee
            else if (o1.zenlelixType() == 484 && o2.zenlelixType() == 484)
            {
                //sono sulle sezioni di tracciato
                zenlelixSezioneTracciato s1 = (zenlelixSezioneTracciato)o1;
                zenlelixSezioneTracciato s2 = (zenlelixSezioneTracciato)o2;
                if (s1 != null && s2 != null)
                {
                    zenlelixEMTrasporto et = (zenlelixEMTrasporto)zenlelixObjectLink.getZenlelixObject(component, s1.LinkET);
                    if (et != null)
                    {
                        //lettura profilo del terreno
                        point2D[] pterre = s1.getProfiloTerreno(uSdM_L.m, uSdM_L.m);
                        point2D[] pterre2 = s2.getProfiloTerreno(uSdM_L.m, uSdM_L.m);
                        //lettura quota progetto tracciato
                        double qprg1 = et.getQuotaProgettoTracciato(s1.Progressiva);
                        double qprg2 = et.getQuotaProgettoTracciato(s2.Progressiva);
                        double[] areaScaR1 = null;
                        double[] areaScaR2 = null;

                        if (et.zenlelixType() == 192)
                        {
                            //strada 
                            zenlelixSezioneStradale sz1 = (zenlelixSezioneStradale)component.getObject(588, "Nome", s1.SezioneTipo);
                            zenlelixSezioneStradale sz2 = (zenlelixSezioneStradale)component.getObject(588, "Nome", s2.SezioneTipo);
                            point2D[] ppro1 = sz1.calcSagoma(qprg1, pterre);
                            point2D[] ppro2 = sz2.calcSagoma(qprg2, pterre2);
                            if (ppro1 != null && ppro2 != null)
                            {
                                //calcolo delle aree
                                areaScaR1 = zenlelixTrattoProfilo.calcAree(ppro1, pterre);
                                areaScaR2 = zenlelixTrattoProfilo.calcAree(ppro2, pterre2);

                                // The stored areas are net values. For example, cut 12 and fill 4
                                // give 8.
                                this.AreaIni = areaScaR1[0] - areaScaR1[1];
                                this.AreaEnd = areaScaR2[0] - areaScaR2[1];

                                if (areaScaR1 != null && areaScaR2 != null)
                                {
                                    //Volumi
                                    this.Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(areaScaR1[0], areaScaR2[0], this.Lunghezza);
                                    // Fill areas are passed negated, so fill 4 goes in as -4;
                                    // elementary volumes are not computed for roads.
                                    this.Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(-areaScaR1[1], -areaScaR2[1], this.Lunghezza);
                                    return;
                                }
                            }
                            else
                            {
                                // If either outline cannot be built, the method throws with both
                                // template names instead of returning, so callers receive the
                                // exception.
                                throw new Exception("Impossibile generare le sagome: " + sz1.Nome + " - " + sz2.Nome);
                            }
                        } // strada
                        else if (et.zenlelixType() == 115)
                        {
                            //sottoservizi
                            zenlelixCollettoreScarico col1 = (zenlelixCollettoreScarico)zenlelixObjectLink.getZenlelixObject(component, o1.getVarS("LinkET"));
                            zenlelixCollettoreScarico col2 = (zenlelixCollettoreScarico)zenlelixObjectLink.getZenlelixObject(component, o2.getVarS("LinkET"));
                            if (col1 == null || col2 == null) { return; }
                            col1.elemInterni = component.getObjects(116, "Link", col1.getLink());
                            col2.elemInterni = component.getObjects(116, "Link", col2.getLink());

                            zenlelixSezioneScavo s11 = null, s22 = null;
                            //leggo le sezioni s1 ed s2
                            s11 = col1.getSezioneScavo(o1.getVarD("LocalProg"));
                            s22 = col2.getSezioneScavo(o2.getVarD("LocalProg"));

                            if (s11 != null && s22 != null)
                            {
                                s11.calcolaAree();
                                s22.calcolaAree();
                                sez1 = s11;
                                sez2 = s22;
                                //aree sezioni
                                this.AreaIni = s11.Ascavo;
                                this.AreaEnd = s22.Ascavo;
                                //Volumi
                                this.Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(this.AreaIni, this.AreaEnd, this.Lunghezza);
                                this.Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(this.AreaIni, this.AreaEnd, this.Lunghezza);
                                //volumi elementari di scavo
                                this.Vposa = Movimenti_Terra.calcVscavoSezioniRagguagliate(s11.Aree[0], s22.Aree[0], this.Lunghezza);
                                this.Vrinfianco = Movimenti_Terra.calcVscavoSezioniRagguagliate(s11.Aree[1], s22.Aree[1], this.Lunghezza);
                                this.Vricoprimento = Movimenti_Terra.calcVscavoSezioniRagguagliate(s11.Aree[2], s22.Aree[2], this.Lunghezza);
                                this.Vrinterro = Movimenti_Terra.calcVscavoSezioniRagguagliate(s11.Aree[3], s22.Aree[3], this.Lunghezza);
                                this.Vfondazione = Movimenti_Terra.calcVscavoSezioniRagguagliate(s11.Aree[4], s22.Aree[4], this.Lunghezza);
                                this.Vmisto = Movimenti_Terra.calcVscavoSezioniRagguagliate(s11.Aree[5], s22.Aree[5], this.Lunghezza);
                                this.Vbase = Movimenti_Terra.calcVscavoSezioniRagguagliate(s11.Aree[6], s22.Aree[6], this.Lunghezza);
                                this.Vbinder = Movimenti_Terra.calcVscavoSezioniRagguagliate(s11.Aree[7], s22.Aree[7], this.Lunghezza);
                                this.Vusura = Movimenti_Terra.calcVscavoSezioniRagguagliate(s11.Aree[8], s22.Aree[8], this.Lunghezza);
                                return;
                            } // if (s11 != null && s22 != null)
                        } // sottoservizi
                    } // if (et != null)
                } // if (s1 != null && s2 != null)
            } // sezioni
            else if (o1.zenlelixType() == 660 && o2.zenlelixType() == 660)
            {
                // Grade-line case: the stakes of type 467 named PicIni and PicEnd give the ground
                // height Qt and the progressiva at each end.
                zenlelixPicchettoProfilo p1 = (zenlelixPicchettoProfilo)component.getObject(467, "Nome", PicIni);
                zenlelixPicchettoProfilo p2 = (zenlelixPicchettoProfilo)component.getObject(467, "Nome", PicEnd);
                if (p1 != null && p2 != null)
                {
                    zenlelixLivellettaProfilo l1 = o1 as zenlelixLivellettaProfilo;
                    zenlelixLivellettaProfilo l2 = o2 as zenlelixLivellettaProfilo;
                    double y1 = p1.Qt;
                    double y2 = p2.Qt;
                    double y3 = l1.getProgIni();
                    double y4 = l2.getProgIni();
                    double x1 = p1.Progressiva;
                    double x2 = p2.Progressiva;
                    // Grade-line height at the stake is Qini plus the slope over the distance from
                    // the grade's start. For example, Qini 100, start 0, stake at 50 and Pendenza
                    // 2 give 101.
                    double x3 = l1.Qini + ((x1 - y3) * (l1.Pendenza / 100));
                    double x4 = l2.Qini + ((x2 - y4) * (l2.Pendenza / 100));
                    double h = l1.Hprg;
                    // Grade at or below ground: h stays Hprg unless the whole depth fits under the
                    // ground, in which case h grows to the full difference y1 - x3.
                    if (x3 <= y1)
                    {
                        //mi trovo sotto
                        if (x3 + l1.Hprg <= y1)
                        {
                            h = y1 - x3;
                        }
                        // Area is Bprg + (Bprg + 2·tan(Aprg°))·h/2. For example, Bprg 2, Aprg 45
                        // and h 1.5 give 2 + 4·1.5/2 = 5.
                        AreaIni = l1.Bprg + ((l1.Bprg + (2 * Math.Tan(l1.Aprg * Math.PI / 180.0))) * h / 2);
                    }
                    else
                    {
                        //mi trovo sopra
                        if (x3 - l1.Hprg > y1)
                        {
                            h = y1 - x3;
                        }
                        AreaIni = l1.Bprg + ((l1.Bprg + (2 * Math.Tan(l1.Aprg * Math.PI / 180.0))) * h / 2);
                        AreaIni *= -1; //segno negativo
                    }
                    // The end area repeats the same steps with the second grade line and the
                    // second stake.
                    h = l2.Hprg;
                    if (x4 <= y2)
                    {
                        //mi trovo sotto
                        if (x4 + l2.Hprg <= y2)
                        {
                            h = y2 - x4;
                        }
                        AreaEnd = l2.Bprg + ((l2.Bprg + (2 * Math.Tan(l2.Aprg * Math.PI / 180.0))) * h / 2);
                    }
                    else
                    {
                        //mi trovo sopra
                        if (x4 - l2.Hprg > y2)
                        {
                            h = y2 - x4;
                        }
                        AreaEnd = l2.Bprg + ((l2.Bprg + (2 * Math.Tan(l2.Aprg * Math.PI / 180.0))) * h / 2);
                        AreaEnd *= -1; //segno negativo
                    }
                    //calcolo i volumi
                    this.Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(this.AreaIni, this.AreaEnd, this.Lunghezza);
                    this.Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(this.AreaIni, this.AreaEnd, this.Lunghezza);
                }
            } //livellette degli scavi
        }
        //-----------------------------------------------------------------------------
    }
}
