/*
 * Represents one stretch of a profile between two stakes and computes its excavation and fill
 * volumes from the two objects that Link1 and Link2 point to. calcolaVolumi chooses a branch by
 * the csiType the two linked objects share. It takes a cross-section area at each end and stores
 * AreaIni, AreaEnd, Vscavo and Vriporto, plus nine per-layer volumes in the branches that use
 * excavation sections, all over Lunghezza. The bill-of-quantities methods read those stored
 * values: resolveCriterioComputo evaluates a criterion, addVoceComputo turns a positive quantity
 * into an entry, and addRigoComputo writes a row describing the end areas and length. A static
 * list of profile names is shared by every instance and refreshed whenever init runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Every value except sez1 and sez2 is stored through getVarS/getVarD/setVar of the base
    /// csiObject, so the properties below read and write stored variables rather than fields.
    /// </summary>
    public class csiTrattoProfilo : csiObject, IComputable
    {
        /// <summary>
        /// The two excavation sections found by the last calcolaVolumi run; addRigoComputo reads
        /// their Aree arrays right after calling it. Only the branches for linked types 115 and 124
        /// assign them; every other branch leaves whatever an earlier call stored, null at first.
        /// </summary>
        private csiSezioneScavo sez1 = null;
        private csiSezioneScavo sez2 = null;

        // this is a public static variable (attention: it is static because the same element is shared by all the instance of the class)
        // we use this element to store the values of the profiles
        public static string[] _ListofProfili;

        #region "Costruttori"

        /// <summary>
        /// Unlike the other two constructors this one passes index 0 and never calls init, so the
        /// shared profile list is not refreshed.
        /// </summary>
        public csiTrattoProfilo(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Always runs init after the base constructor, which refreshes the static _ListofProfili
        /// for all instances.
        /// </summary>
        public csiTrattoProfilo(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// bInit lets a caller skip init, for example to avoid rebuilding the shared profile list
        /// for every object in a batch.
        /// </summary>
        public csiTrattoProfilo(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #endregion

        #region "Metodi pubblici"

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // The current array is passed in and the result replaces it, so whichever instance
            // calls init last decides the list every instance sees.
            _ListofProfili = component.fillStringList(_ListofProfili, 5026, "Nome", false);
        }

        public override string objectName() { return "TrattoProfilo"; }

        public override string objectListName() { return "TrattiProfilo"; }

        /// <summary>
        /// csiType and csiParent are the numeric type codes the component uses to find objects;
        /// 5026 here matches the type init reads profile names from.
        /// </summary>
        public override int csiType() { return 483; }

        public override int csiParent() { return 5026; }

        /// <summary>
        /// Pairs this object's Profilo value with the Nome of the parent-type object, the same
        /// field init collects into the name list.
        /// </summary>
        public override string[] csiParentRelation() { return new string[] { "Profilo", "Nome" }; }

        public override int getIcon(int mode)
        {
            return 172;
        }

        /// <summary>
        /// Always returns an empty string; no article is derived from the stretch itself.
        /// </summary>
        public string getArticolo()
        {
            return "";
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            // Built from stored values only, without recomputation; e.g. stakes "P1" and "P2" give
            // a first line "Tratto P1-P2" followed by the L line and the Vscavo/Vriporto line.
            string tooltip = "Tratto " + PicIni + "-" + PicEnd;
            tooltip += "\nL=" + ExtConvert.ToString(Lunghezza);
            tooltip += "\nVscavo=" + ExtConvert.ToString(Vscavo) + " Vriporto=" + ExtConvert.ToString(Vriporto);
            return tooltip;
        }

        // This method can be used to hide properties: for instance, we want to hide some columns in the grid to list or 
        // see properties, depending on the extension of the element
        public override string[] getHideProperties()
        {
            List<string> alist = new List<string>();
            // For "road" only the four pipe-bedding volumes are hidden; for "prf" all nine
            // per-layer volumes are hidden; any other extension hides nothing and returns an empty
            // array.
            if (getExt().Equals("road"))
                alist.AddRange(new string[] { "Vposa", "Vrinfianco", "Vricoprimento", "Vrinterro" });
            else if (getExt().Equals("prf"))
                alist.AddRange(new string[] { "Vposa", "Vrinfianco", "Vricoprimento", "Vrinterro", "Vfondazione", "Vmisto", "Vbase", "Vbinder", "Vusura" });
            return alist.ToArray();

        }

        // This function indicates to the property grid/ data list component whether to save or not successive modifications
        // The data list needs this permission because modified properties are pushed to data records in real-time
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        #region "Computo"
        /// <summary>
        /// Evaluates the criterion's Qtà expression against this object, so a bare name such as
        /// "Vscavo" reads that stored property.
        /// </summary>
        public virtual double resolveCriterioComputo(csiCriterioComputo criterio)
        {
            double qtà = 0;
            try
            {
                // Any exception from parsing or evaluation is swallowed and the quantity stays 0,
                // which makes addVoceComputo return null instead of failing.
                qtà = csiParser.resolveExpression(component, this, criterio.Qtà);
            }
            catch { }

            return qtà;
        }

        public virtual csiVoceComputo addVoceComputo(csiComponent cmpComponent, csiCriterioComputo criterio)
        {
            // Rounded to two decimals before the sign test, so a quantity of 0.004 becomes 0 and
            // produces no entry, while negative quantities are also rejected.
            double quantità = Math.Round(resolveCriterioComputo(criterio), 2);
            if (quantità > 0)
            {
                string sCategoria = criterio.Categoria;
                string sArticolo = criterio.Articolo;

                // The price-list article is looked up among objects of type 101 by its Articolo
                // field; without a matching article no entry is created.
                csiVoceElencoPrezzi article = (csiVoceElencoPrezzi)cmpComponent.getObject(101, "Articolo", criterio.Articolo);
                if (Equals(article, null))
                    return null;

                // add can return null; the unit of measure is copied from the article only when an
                // entry was actually created.
                csiVoceComputo voce = csiVoceComputo.add(cmpComponent, sCategoria, sArticolo, "Tratto", quantità);
                if (!Equals(voce, null))
                    voce.setVar("UnMisura", article.UnMisura);

                return voce;
            }

            return null;
        }

        /// <summary>
        /// Produces three lines: stretch and stakes, the formula text, then the formula with
        /// numbers in "0.##" format, so areas 12.345 and 3 with L 20 print as "(12.35+3) / 2 x 20".
        /// </summary>
        private string getDescrizioneVolume(double Ai, double Ae)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine("Profilo: " + Profilo + " da pic: " + PicIni + " a pic: " + PicEnd + " ");
            builder.AppendLine("Volume = (Ai+Af) / 2 x L ");
            builder.AppendLine("(" + Ai.ToString("0.##") + "+" + Ae.ToString("0.##") + ") / 2 x " + Lunghezza.ToString("0.##"));
            return builder.ToString();
        }

        /// <summary>
        /// pDa, pA and psv are always passed as 0; the row carries its quantity in progressiva and
        /// its explanation in descrizione.
        /// </summary>
        public virtual csiRigoComputo addRigoComputo(csiComponent component, csiVoceComputo voce, csiCriterioComputo criterio)
        {
            double pDa = 0;
            double pA = 0;
            double psv = 0;
            double progressiva = 0;
            // Kept when Qtà names no known volume, and also when calcolaVolumi leaves sez1 or sez2
            // null; progressiva then stays 0.
            string descrizione = @"-Tratto L=" + Lunghezza.ToString("0.##");
            // Qtà is compared as an exact string, so an expression such as "Vscavo*2" falls
            // through every branch to the default text.
            if (criterio.Qtà.Equals("Vscavo"))
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.AppendLine("Profilo: " + Profilo + " da pic: " + PicIni + " a pic: " + PicEnd + " ");
                builder.AppendLine("Volume = (Ai+Af) / 2 x L ");
                builder.AppendLine("(" + AreaIni.ToString("0.##") + "+" + AreaEnd.ToString("0.##") + ") / 2 x " + Lunghezza.ToString("0.##"));
                descrizione = builder.ToString();
                // Vscavo uses the stored AreaIni, AreaEnd and Vscavo as they are; unlike the
                // branches below it does not call calcolaVolumi first.
                progressiva = Vscavo;
            }
            else if (criterio.Qtà.Equals("Vposa"))
            {
                // Recomputes so that sez1 and sez2 hold the sections of the current links before
                // their Aree are read.
                calcolaVolumi();
                if (sez1 != null && sez2 != null)
                {
                    // Each layer reads the same Aree slot calcolaVolumi used for it: Vposa 0,
                    // Vrinfianco 1, Vricoprimento 2, Vrinterro 3, Vfondazione 4, Vmisto 5, Vbase
                    // 6, Vbinder 7, Vusura 8.
                    descrizione = getDescrizioneVolume(sez1.Aree[0], sez2.Aree[0]);
                    progressiva = Vposa;
                }
            }
            else if (criterio.Qtà.Equals("Vrinfianco"))
            {
                calcolaVolumi();
                if (sez1 != null && sez2 != null)
                {
                    descrizione = getDescrizioneVolume(sez1.Aree[1], sez2.Aree[1]);
                    progressiva = Vrinfianco;
                }
            }
            else if (criterio.Qtà.Equals("Vricoprimento"))
            {
                calcolaVolumi();
                if (sez1 != null && sez2 != null)
                {
                    descrizione = getDescrizioneVolume(sez1.Aree[2], sez2.Aree[2]);
                    progressiva = Vricoprimento;
                }
            }
            else if (criterio.Qtà.Equals("Vrinterro"))
            {
                calcolaVolumi();
                if (sez1 != null && sez2 != null)
                {
                    descrizione = getDescrizioneVolume(sez1.Aree[3], sez2.Aree[3]);
                    progressiva = Vrinterro;
                }
            }
            else if (criterio.Qtà.Equals("Vfondazione"))
            {
                calcolaVolumi();
                if (sez1 != null && sez2 != null)
                {
                    descrizione = getDescrizioneVolume(sez1.Aree[4], sez2.Aree[4]);
                    progressiva = Vfondazione;
                }
            }
            else if (criterio.Qtà.Equals("Vmisto"))
            {
                calcolaVolumi();
                if (sez1 != null && sez2 != null)
                {
                    descrizione = getDescrizioneVolume(sez1.Aree[5], sez2.Aree[5]);
                    progressiva = Vmisto;
                }
            }
            else if (criterio.Qtà.Equals("Vbase"))
            {
                calcolaVolumi();
                if (sez1 != null && sez2 != null)
                {
                    descrizione = getDescrizioneVolume(sez1.Aree[6], sez2.Aree[6]);
                    progressiva = Vbase;
                }
            }
            else if (criterio.Qtà.Equals("Vbinder"))
            {
                calcolaVolumi();
                if (sez1 != null && sez2 != null)
                {
                    descrizione = getDescrizioneVolume(sez1.Aree[7], sez2.Aree[7]);
                    progressiva = Vbinder;
                }
            }
            else if (criterio.Qtà.Equals("Vusura"))
            {
                calcolaVolumi();
                if (sez1 != null && sez2 != null)
                {
                    descrizione = getDescrizioneVolume(sez1.Aree[8], sez2.Aree[8]);
                    progressiva = Vusura;
                }
            }

            // Every path reaches this call, so a row is always added to voce even when its
            // quantity is 0.
            csiRigoComputo rigo = csiRigoComputo.add(component, voce, descrizione, pDa, pA, psv, progressiva);
            return rigo;
        }
        #endregion

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // Starts an empty dictionary when the base class supplies none.
            if (Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd;

            // Properties
            cmd = new csiActionCommand(component, this);
            // Command codes, icon and type id are passed on as numbers; this object's csiType and
            // ID tell the command which object it acts on.
            cmd.cmd = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bGISView = true;
            // Keyed by its title; Dictionary.Add throws ArgumentException if the base class
            // already added a "Proprietà" entry.
            cmds.Add(cmd.title, cmd);

            return cmds;
        }




        #endregion

        #region "Proprietà oggetto"

        /// <summary>
        /// Read-only here; it is the value csiParentRelation links to a parent's Nome.
        /// </summary>
        [Description("Profilo")]
        [CategoryAttribute("A) Generale")]
        public string Profilo
        {
            get { return getVarS("Profilo"); }
        }

        /// <summary>
        /// Reference to the object at the start of the stretch, resolved by
        /// csiObjectLink.getCsiObject in calcolaVolumi; if it resolves to nothing, no volume is
        /// computed.
        /// </summary>
        [Browsable(false)]
        public string Link1
        {
            get { return getVarS("Link1"); }
            set { setVar("Link1", value); }
        }

        /// <summary>
        /// Position inside the Link1 object: a plain integer is parsed as an Int16 section index,
        /// while a value starting with "p" is read as a number divided by 100, e.g. "p250" gives
        /// 2.5; the type-171 branch parses it as Int32 instead.
        /// </summary>
        [Browsable(false)]
        public string Link1Pos
        {
            get { return getVarS("Link1Pos"); }
            set { setVar("Link1Pos", value); }
        }

        [Browsable(false)]
        public string Link2
        {
            get { return getVarS("Link2"); }
            set { setVar("Link2", value); }
        }

        [Browsable(false)]
        public string Link2Pos
        {
            get { return getVarS("Link2Pos"); }
            set { setVar("Link2Pos", value); }
        }

        [Description("Picchetto iniziale")]
        [CategoryAttribute("A) Generale")]
        public string PicIni
        {
            get { return getVarS("PicIni"); }
        }

        [Description("Picchetto finale")]
        [CategoryAttribute("A) Generale")]
        public string PicEnd
        {
            get { return getVarS("PicEnd"); }
        }

        /// <summary>
        /// L in every volume calculation; calcolaVolumi never sets it, so it must be stored before
        /// volumes are computed.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Description("Lunghezza")]
        [CategoryAttribute("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        /// <summary>
        /// Written by calcolaVolumi; in the type-484 road case it is net cut minus fill, and in the
        /// type-660 case it is made negative when the design level is above the ground level.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Area sezione iniziale"), Description("Area della sezione nel picchetto iniziale")]
        [CategoryAttribute("A) Generale")]
        public double AreaIni
        {
            get { return getVarD("AreaIni"); }
            set { setVar("AreaIni", value); }
        }

        [SdM(uSdM.mq, uSdM.mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Area sezione finale"), Description("Area della sezione nel picchetto finale")]
        [CategoryAttribute("A) Generale")]
        public double AreaEnd
        {
            get { return getVarD("AreaEnd"); }
            set { setVar("AreaEnd", value); }
        }

        /// <summary>
        /// Stored by calcolaVolumi and shown by getTooltip; addRigoComputo uses the stored value
        /// without recomputing it.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume di scavo"), Description("Volume di scavo")]
        [CategoryAttribute("A) Generale")]
        public double Vscavo
        {
            get { return getVarD("Vscavo"); }
            set { setVar("Vscavo", value); }
        }

        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume di riporto"), Description("Volume di riporto")]
        [CategoryAttribute("A) Generale")]
        public double Vriporto
        {
            get { return getVarD("Vriporto"); }
            set { setVar("Vriporto", value); }
        }

        // Volumi di scavo suddivisi nelle rispettive aree
        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume di posa"), Description("Volume di posa")]
        [CategoryAttribute("V) Volumi di scavo elementari")]
        public double Vposa
        {
            get { return getVarD("Vposa"); }
            set { setVar("Vposa", value); }
        }

        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume di rinfianco"), Description("Volume di rinfianco")]
        [CategoryAttribute("V) Volumi di scavo elementari")]
        public double Vrinfianco
        {
            get { return getVarD("Vrinfianco"); }
            set { setVar("Vrinfianco", value); }
        }

        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume di ricoprimento"), Description("Volume di ricoprimento")]
        [CategoryAttribute("V) Volumi di scavo elementari")]
        public double Vricoprimento
        {
            get { return getVarD("Vricoprimento"); }
            set { setVar("Vricoprimento", value); }
        }

        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume di rinterro"), Description("Volume di rinterro")]
        [CategoryAttribute("V) Volumi di scavo elementari")]
        public double Vrinterro
        {
            get { return getVarD("Vrinterro"); }
            set { setVar("Vrinterro", value); }
        }

        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume strato di fondazione"), Description("Volume relativo allo strato di fondazione")]
        [CategoryAttribute("V) Volumi di scavo elementari")]
        public double Vfondazione
        {
            get { return getVarD("Vfondazione"); }
            set { setVar("Vfondazione", value); }
        }

        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume strato di misto"), Description("Volume relativo allo strato di misto")]
        [CategoryAttribute("V) Volumi di scavo elementari")]
        public double Vmisto
        {
            get { return getVarD("Vmisto"); }
            set { setVar("Vmisto", value); }
        }

        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume di strato di base"), Description("Volume relativo allo strato di base")]
        [CategoryAttribute("V) Volumi di scavo elementari")]
        public double Vbase
        {
            get { return getVarD("Vbase"); }
            set { setVar("Vbase", value); }
        }

        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume strato di binder"), Description("Volume relativo allo strato di binder")]
        [CategoryAttribute("V) Volumi di scavo elementari")]
        public double Vbinder
        {
            get { return getVarD("Vbinder"); }
            set { setVar("Vbinder", value); }
        }

        [SdM(uSdM.mc, uSdM.mc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Volume strato di usura"), Description("Volume relativo allo strato di usura")]
        [CategoryAttribute("V) Volumi di scavo elementari")]
        public double Vusura
        {
            get { return getVarD("Vusura"); }
            set { setVar("Vusura", value); }
        }

        #endregion

        #region "Metodi privati"
        /// <summary>
        /// Splits the area between a design polyline and a ground polyline into [0], where the
        /// ground gives the larger value, and [1], where the design does, summing absolute
        /// differences over x intervals. Throws InvalidOperationException from Min when progetto is
        /// empty.
        /// </summary>
        public static double[] calcAree(point2D[] progetto, point2D[] terreno)
        {
            // Both totals start at 0 and are only ever increased, so both entries are
            // non-negative.
            double[] risultato = new double[2];
            List<double> values = new List<double>();

            foreach (point2D punto in progetto)
                values.Add(punto.x);

            // Only the span of the design polyline is considered; ground points and intersections
            // outside it are ignored.
            double valMin = values.Min();
            double valMax = values.Max();

            // The comparison is strict, so points exactly at valMin or valMax are not added again,
            // though duplicates are removed later anyway.
            foreach (point2D punto in terreno)
                if (punto.x > valMin && punto.x < valMax)
                    values.Add(punto.x);

            // Adding intersections splits intervals where the two lines cross, so within each
            // interval one line stays on one side of the other and the difference is not cancelled
            // out.
            point2D[] interPunti = geometry.intersecaPolilinee(progetto, terreno);
            if (interPunti != null)
            {
                foreach (point2D punto in interPunti)
                    if (punto.x > valMin && punto.x < valMax)
                        values.Add(punto.x);
            }    

            // Sorted first so that consecutive entries form adjacent intervals; duplicates are
            // then dropped so that no interval has zero width.
            values.Sort();

            values = values.Distinct().ToList();

            // Walks consecutive pairs: design x 0 and 10, ground x 4 and a crossing at 6 give
            // 0,4,6,10 and the intervals [0,4], [4,6], [6,10]. With a single distinct x the loop
            // never runs and both totals stay 0.
            for (int i = 2; i <= values.Count; i++)
            {
                double programmaIni = values[i - 2];
                double programmaFin = values[i - 1];

                double yProgettoIni = geometry.getAreaProfilo(progetto, programmaIni, programmaFin);
                double yTerrenoIni = geometry.getAreaProfilo(terreno, programmaIni, programmaFin);

                // Each interval counts entirely toward one total; a tie goes to [1] and adds 0.
                if (yTerrenoIni > yProgettoIni)
                    risultato[0] += yTerrenoIni - yProgettoIni;
                else
                    risultato[1] += yProgettoIni - yTerrenoIni;
            }

            return risultato;
        }

        /// <summary>
        /// Both linked objects must resolve and share one of the handled types; a mixed pair
        /// matches no branch and leaves every stored value unchanged.
        /// </summary>
        public void calcolaVolumi()
        {
            csiObject objIni = csiObjectLink.getCsiObject(component, Link1);
            csiObject objEnd = csiObjectLink.getCsiObject(component, Link2);

            // With a missing link the stored areas and volumes from an earlier run are kept.
            if (objIni == null || objEnd == null)
                return;

            // in caso di fognatura carichiamo i Volumi di Scavo suddivisi nelle rispettive aree
            if (objIni.csiType() == 115 && objEnd.csiType() == 115)
            {
                // Caso fognatura
                csiCollettoreScarico collIni = (csiCollettoreScarico)objIni;
                csiCollettoreScarico collEnd = (csiCollettoreScarico)objEnd;

                if (Equals(collIni, null) || Equals(collEnd, null))
                    return;

                // The collector's internal elements are reloaded from type-116 objects whose Link
                // equals the collector's link before any section is taken from it.
                collIni.elemInterni = component.getObjects(116, "Link", collIni.getLink());
                collEnd.elemInterni = component.getObjects(116, "Link", collEnd.getLink());

                sez1 = null;
                sez2 = null;

                // The "p" prefix selects the overload taking a double position; otherwise the text
                // is parsed as an Int16 index, and Convert throws FormatException or
                // OverflowException on text that is not a number or exceeds the Int16 range.
                if (!Link1Pos.StartsWith("p"))
                    sez1 = collIni.getSezioneScavo(Convert.ToInt16(Link1Pos));
                else
                    sez1 = collIni.getSezioneScavo((Convert.ToDouble(Link1Pos.Substring(1)) / 100));

                if (!Link2Pos.StartsWith("p"))
                    sez2 = collEnd.getSezioneScavo(Convert.ToInt16(Link2Pos));
                else
                    sez2 = collEnd.getSezioneScavo((Convert.ToDouble(Link2Pos.Substring(1)) / 100));

                // If either section is missing, nothing is written and the earlier volumes remain.
                if (sez1 != null && sez2 != null)
                {
                    sez1.calcolaAree();
                    sez2.calcolaAree();

                    // calcolaAree must run first so that Ascavo and Aree reflect the current
                    // section.
                    AreaIni = sez1.Ascavo;
                    AreaEnd = sez2.Ascavo;

                    // The same end areas feed both the excavation and the fill calculation; which
                    // part each keeps is decided inside Movimenti_Terra.
                    Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);

                    // The nine Aree slots are combined pairwise, start with end, using the same
                    // length.
                    Vposa = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[0], sez2.Aree[0], Lunghezza);
                    Vrinfianco = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[1], sez2.Aree[1], Lunghezza);
                    Vricoprimento = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[2], sez2.Aree[2], Lunghezza);
                    Vrinterro = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[3], sez2.Aree[3], Lunghezza);
                    Vfondazione = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[4], sez2.Aree[4], Lunghezza);
                    Vmisto = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[5], sez2.Aree[5], Lunghezza);
                    Vbase = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[6], sez2.Aree[6], Lunghezza);
                    Vbinder = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[7], sez2.Aree[7], Lunghezza);
                    Vusura = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[8], sez2.Aree[8], Lunghezza);
                }
            }
            else if (objIni.csiType() == 124 && objEnd.csiType() == 124)
            {
                // Caso condotta in Tratto di strada
                csiCondotta condIni = (csiCondotta)objIni;
                csiCondotta condEnd = (csiCondotta)objEnd;

                if (Equals(condIni, null) || Equals(condEnd, null))
                    return;

                // Unlike the type-115 branch, positions are always parsed as Int16 indexes, and
                // sez1 and sez2 are assigned directly without being cleared first.
                sez1 = condIni.getSezioneScavo(Convert.ToInt16(Link1Pos));
                sez2 = condEnd.getSezioneScavo(Convert.ToInt16(Link2Pos));

                if (sez1 != null && sez2 != null)
                {
                    sez1.calcolaAree();
                    sez2.calcolaAree();

                    AreaIni = sez1.Ascavo;
                    AreaEnd = sez2.Ascavo;

                    Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);

                    Vposa = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[0], sez2.Aree[0], Lunghezza);
                    Vrinfianco = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[1], sez2.Aree[1], Lunghezza);
                    Vricoprimento = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[2], sez2.Aree[2], Lunghezza);
                    Vrinterro = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[3], sez2.Aree[3], Lunghezza);
                    Vfondazione = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[4], sez2.Aree[4], Lunghezza);
                    Vmisto = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[5], sez2.Aree[5], Lunghezza);
                    Vbase = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[6], sez2.Aree[6], Lunghezza);
                    Vbinder = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[7], sez2.Aree[7], Lunghezza);
                    Vusura = Movimenti_Terra.calcVscavoSezioniRagguagliate(sez1.Aree[8], sez2.Aree[8], Lunghezza);
                }
            }
            else if (objIni.csiType() == 171 && objEnd.csiType() == 171)
            {
                // Caso trinceaScavo
                csiTrinceaScavo trincIni = (csiTrinceaScavo)objIni;
                csiTrinceaScavo trincEnd = (csiTrinceaScavo)objEnd;

                if (trincIni != null && trincEnd != null)
                {
                    // Here the position is parsed as Int32 and only two areas are taken; no
                    // section is stored and the per-layer volumes are not touched.
                    AreaIni = trincIni.getAreaScavo(Convert.ToInt32(Link1Pos));
                    AreaEnd = trincEnd.getAreaScavo(Convert.ToInt32(Link2Pos));
                    Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                }
            }
            else if (objIni.csiType() == 484 && objEnd.csiType() == 484)
            {
                // Caso sezioni di tracciato
                csiSezioneTracciato sezIni = (csiSezioneTracciato)objIni;
                csiSezioneTracciato sezEnd = (csiSezioneTracciato)objEnd;

                if (sezIni != null && sezEnd != null)
                {
                    // The design object is resolved from the start section's LinkET only; the end
                    // section is assumed to share it.
                    csiEMTrasporto trasp = (csiEMTrasporto)csiObjectLink.getCsiObject(component, sezIni.LinkET);

                    if (trasp != null)
                    {
                        point2D[] profiloIni = sezIni.getProfiloTerreno(uSdM_L.m, uSdM_L.m);
                        point2D[] profiloEnd = sezEnd.getProfiloTerreno(uSdM_L.m, uSdM_L.m);

                        // Design levels at each section's Progressiva, used by the road case as
                        // the reference for the template; the type-115 sub-branch below does not
                        // use them.
                        double prgIni = trasp.getQuotaProgettoTracciato(sezIni.Progressiva);
                        double prgEnd = trasp.getQuotaProgettoTracciato(sezEnd.Progressiva);

                        double[] area1 = null;
                        double[] area2 = null;

                        if (trasp.csiType() == 192)
                        {
                            // Caso strada
                            csiSezioneStradale sezStrIni = (csiSezioneStradale)component.getObject(588, "Nome", sezIni.SezioneTipo);
                            csiSezioneStradale sezStrEnd = (csiSezioneStradale)component.getObject(588, "Nome", sezEnd.SezioneTipo);

                            // Builds the road template at the design level against the ground
                            // profile; both ground profiles are in metres.
                            point2D[] profiloStradaIni = sezStrIni.calcSagoma(prgIni, profiloIni);
                            point2D[] profiloStradaEnd = sezStrEnd.calcSagoma(prgEnd, profiloEnd);

                            // Without both templates an exception carrying the two template names
                            // is thrown, so callers of calcolaVolumi must expect it.
                            if(profiloStradaIni!=null && profiloStradaEnd!=null)
                            {
                                area1 = calcAree(profiloStradaIni, profiloIni);
                                area2 = calcAree(profiloStradaEnd, profiloEnd);

                                // Net area, cut minus fill; e.g. cut 5.2 and fill 1.7 give 3.5.
                                AreaIni = area1[0] - area1[1];
                                AreaEnd = area2[0] - area2[1];

                                if (area1 != null && area2 != null)
                                {
                                    Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(area1[0], area2[0], Lunghezza);
                                    // The fill totals from calcAree are non-negative and are
                                    // passed negated here, while the cut totals go in unchanged.
                                    Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(area1[1] * -1, area2[1] * -1, Lunghezza);
                                }
                            }    
                            else
                            {
                                throw new Exception("Impossibile generare le sagome: " + sezStrIni.Nome + " - " + sezStrEnd.Nome);
                            }    
                        }
                        else if (trasp.csiType() == 115)
                        {
                            // Caso fognatura
                            csiCollettoreScarico collIni = (csiCollettoreScarico)csiObjectLink.getCsiObject(component, sezIni.getVarS("LinkET"));
                            // The collectors are resolved through each section's own LinkET value,
                            // unlike the start-only resolution of trasp above.
                            csiCollettoreScarico collEnd = (csiCollettoreScarico)csiObjectLink.getCsiObject(component, sezEnd.getVarS("LinkET"));

                            if (Equals(collIni, null) || Equals(collEnd, null))
                                return;

                            collIni.elemInterni = component.getObjects(116, "Link", collIni.getLink());
                            collEnd.elemInterni = component.getObjects(116, "Link", collEnd.getLink());

                            csiSezioneScavo sezIniC = null;
                            csiSezioneScavo sezEndC = null;

                            // Sections are picked by the double LocalProg position stored on each
                            // section; the results go to locals, not to sez1 and sez2.
                            sezIniC = collIni.getSezioneScavo(sezIni.getVarD("LocalProg"));
                            sezEndC = collEnd.getSezioneScavo(sezEnd.getVarD("LocalProg"));

                            if (sezIniC != null && sezEndC != null)
                            {
                                sezIniC.calcolaAree();
                                sezEndC.calcolaAree();

                                AreaIni = sezIniC.Ascavo;
                                AreaEnd = sezEndC.Ascavo;

                                Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                                Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);

                                Vposa = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezIniC.Aree[0], sezEndC.Aree[0], Lunghezza);
                                Vrinfianco = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezIniC.Aree[1], sezEndC.Aree[1], Lunghezza);
                                Vricoprimento = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezIniC.Aree[2], sezEndC.Aree[2], Lunghezza);
                                Vrinterro = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezIniC.Aree[3], sezEndC.Aree[3], Lunghezza);
                                Vfondazione = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezIniC.Aree[4], sezEndC.Aree[4], Lunghezza);
                                Vmisto = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezIniC.Aree[5], sezEndC.Aree[5], Lunghezza);
                                Vbase = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezIniC.Aree[6], sezEndC.Aree[6], Lunghezza);
                                Vbinder = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezIniC.Aree[7], sezEndC.Aree[7], Lunghezza);
                                Vusura = Movimenti_Terra.calcVscavoSezioniRagguagliate(sezIniC.Aree[8], sezEndC.Aree[8], Lunghezza);
                            }
                        }
                    }
                }
            }
            else if (objIni.csiType() == 660 && objEnd.csiType() == 660)
            {
                // The stake objects are found among type-467 objects by the names in PicIni and
                // PicEnd; if either is missing, nothing is computed.
                csiPicchettoProfilo cpIni = (csiPicchettoProfilo)component.getObject(467, "Nome", PicIni);
                csiPicchettoProfilo cpEnd = (csiPicchettoProfilo)component.getObject(467, "Nome", PicEnd);

                if (cpIni != null && cpEnd != null)
                {
                    // Cast with as, so a null result shows up as a NullReferenceException on the
                    // next member access rather than as an InvalidCastException.
                    csiLivellettaProfilo llpIni = objIni as csiLivellettaProfilo;
                    csiLivellettaProfilo llpEnd = objEnd as csiLivellettaProfilo;
                    double qIni = cpIni.Qt;
                    double qEnd = cpEnd.Qt;
                    double prgIni = llpIni.getProgIni();
                    double prgEnd = llpEnd.getProgIni();
                    double prgIniP = cpIni.Progressiva;
                    double prgEndP = cpEnd.Progressiva;
                    // quote progetto del piano campagna
                    double qProgIni = llpIni.Qini + (prgIniP - prgIni) * llpIni.Pendenza / 100;
                    // The design level at each stake comes from the grade's start level plus the
                    // slope percentage times the distance from the grade's start, e.g. Qini 100,
                    // distance 50 and Pendenza 2 give 101.
                    double qProgEnd = llpEnd.Qini + (prgEndP - prgEnd) * llpEnd.Pendenza / 100;

                    // Hprg is reset to the start grade's value here and to the end grade's value
                    // before the end area is computed.
                    double Hprg = llpIni.Hprg;

                    // The design level at or below the ground means cut: the depth is clamped to
                    // qIni - qProgIni when the ground is at or above design level plus Hprg.
                    if (qProgIni <= qIni)
                    {
                        if (qProgIni + llpIni.Hprg <= qIni)
                            Hprg = qIni - qProgIni;
                        // Area = Bprg + (Bprg + 2 tan(Aprg°)) × Hprg / 2; with Bprg 1, Aprg 45 and
                        // Hprg 2 this gives 1 + 3 × 2 / 2 = 4.
                        AreaIni = llpIni.Bprg + (llpIni.Bprg + 2 * Math.Tan(llpIni.Aprg * Math.PI / 180.0)) * Hprg / 2;
                    }
                    else
                    {
                        // The design level above the ground means fill; here the adjusted Hprg is
                        // qIni - qProgIni, which is negative.
                        if (qProgIni - llpIni.Hprg > qIni)
                            Hprg = qIni - qProgIni;
                        AreaIni = llpIni.Bprg + (llpIni.Bprg + 2 * Math.Tan(llpIni.Aprg * Math.PI / 180.0)) * Hprg / 2;
                        //area negativa rinterro
                        AreaIni *= -1;
                    }

                    // Same rules as for the start stake, applied to the end grade and its stake.
                    Hprg = llpEnd.Hprg;
                    if (qProgEnd <= qEnd)
                    {
                        if (qProgEnd + llpEnd.Hprg <= qEnd)
                            Hprg = qEnd - qProgEnd;
                        AreaEnd = llpEnd.Bprg + (llpEnd.Bprg + 2 * Math.Tan(llpEnd.Aprg * Math.PI / 180.0)) * Hprg / 2;
                    }
                    else
                    {
                        if (qProgEnd - llpEnd.Hprg > qEnd)
                            Hprg = qEnd - qProgEnd;
                        AreaEnd = llpEnd.Bprg + (llpEnd.Bprg + 2 * Math.Tan(llpEnd.Aprg * Math.PI / 180.0)) * Hprg / 2;
                        //area negativa rinterro
                        AreaEnd *= -1;
                    }
                    // The signed end areas go to both calculations, so a cut end paired with a
                    // fill end is split inside Movimenti_Terra.
                    Vscavo = Movimenti_Terra.calcVscavoSezioniRagguagliate(AreaIni, AreaEnd, Lunghezza);
                    Vriporto = Movimenti_Terra.calcVriportoSezioniRagguagliate(
                        AreaIni, AreaEnd, Lunghezza);

                }
            }
        }
        #endregion

        #region "Metodi internal"
        // the following class is used to populate the drop-down list of the variable in the grid

        private class objStringConverter : StringConverter
        {
            // this method asks for the availability of a list
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            // only the values in the drop-down list are allowed
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            // Actually, this method returns the list of all of the elements shown in the drop-down part
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Offers the names from csiPicchettoProfilo's static list, not from this class's
                // list; a property with another name gets null.
                if (context.PropertyDescriptor.Name.Equals("Profilo"))
                    return new StandardValuesCollection(csiPicchettoProfilo._ListofProfili);

                return null;
            }
        }
        #endregion
    }
}
