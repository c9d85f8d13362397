/*
 * Models one channel of a drainage network and computes its hydraulics from a cross-section built
 * out of its typology's 2D shape, the design discharge Qo and the computed slope pendenza_calc.
 * Almost every hydraulic getter first calls createSez, which rebuilds the shared sez field. The
 * getter then queries that section at the uniform depth h, stores the result by name through
 * setVarD and returns it. veridr recomputes the whole set in one pass when recalc runs, and
 * getVerificaIdraulica compares the resulting freeboard with the network's minimum. The rest
 * covers channel creation and CSV import, vertex elevations derived from terrain and slope, the
 * discharge calculator, the h-Q chart, the water-profile command and tooltip text.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using csiInterface;
using System.IO;

namespace selbeZa
{
    public class csiCanale : csiEMTFluido
    {
        /// <summary>
        /// Section object rebuilt by createSez. createSez never clears it, so a shape type it does
        /// not handle leaves whatever section was built last, or null if none was ever built.
        /// </summary>
        public sezIdr sez;

        #region Proprieta' generali
        /// <summary>
        /// The list of allowed values comes from the static _ListofCategorie through
        /// objStringConverter. The default "(non assegnato)" is the same text getTooltip tests to
        /// decide whether to show the category.
        /// </summary>
        [Description("Categoria")]
        [Category("A) Generale"), TypeConverter(typeof(objStringConverter)), RefKey(2, "CategoriaCanale.Descrizione")]
        public string Categoria { get { return getCheckString("Categoria", "(non assegnato)"); } set { setVar("Categoria", value); } }
        #endregion

        #region Proprieta' geometrica

        [FilterColor(true)]
        [Description("Altezza della sezione")]
        [Category("C) Geometria"), SdM(uSdM.m, uSdM.ft)]
        public double Altezza
        {
            get
            {
                // Height in metres, taken from the typology's 2D shape, or 0 when the typology has
                // no shape. The result of getTipologia() is used without a null check.
                csiForma2D fama = this.getTipologia().Forma2D;
                if (fama != null)
                    return this.setVarD("Altezza", fama.getAltezza(uSdM_L.m));
                return setVarD("Altezza",0);
            }
        }
        #endregion

        #region Proprieta' idrauliche
        /// <summary>
        /// Stored value only. Edits of Qo are intercepted by calc, which can replace the typed
        /// value with a discharge computed from the catchment data.
        /// </summary>
        [FilterColor(true)]
        [Description("Portata di progetto")]
        [Category("D) Caratteristiche idrauliche"), SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [Position(1, 1, 0),Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double Qo { get { return getVarD("Qo"); } set { setVar("Qo", value); } }

        [FilterColor(true)]
        [Description("Velocità")]
        [Category("D) Caratteristiche idrauliche"), SdM(uSdM.m_sec, uSdM.m_sec), Range("[0;20]")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get
            {
                // Reading this.h below runs createSez again and solves the uniform depth for Qo.
                // The slope is passed as a fraction: pendenza_calc 0.5 (%) becomes 0.005.
                this.createSez();
                if (this.sez != null)
                    return this.setVarD("V", this.sez.getVu(this.h, this.pendenza_calc / 100));
                else
                    return 0;
            }
            // Stored through setVarRange, the setter used here by every property that also carries
            // a Range attribute.
            set { setVarRange("V", value); }
        }

        /// <summary>
        /// Roughness coefficient: getK is given the formula name read from the network parameter
        /// CalcoloReteDeflusso.Formula. createSez stores the same value under "K" before building
        /// the section.
        /// </summary>
        [Description("Coeff. di scabrezza. E' possibile modificare il valore dai parametri della tipologia")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        public double K { get { return setVarD("K", getK(csiParser.resolve(this.component, "CalcoloReteDeflusso.Formula"))); } }

        /// <summary>
        /// Full-section capacity from calcQmax, which gives 0 when no section exists or the section
        /// call throws.
        /// </summary>
        [FilterColor(true)]
        [Description("Capacità idraulica massima")]
        [Category("D) Caratteristiche idrauliche"), SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax { get { return setVarD("Qmax", this.calcQmax()); } }

        [Description("Tirante idrico")]
        [Category("V) Verifica"), SdM(uSdM.m, uSdM.ft)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h { 
            // Uniform-flow depth for the design discharge Qo at the computed slope; 0 when no
            // section has been built. Most other hydraulic getters read this property, so each of
            // them repeats this solve.
            get {
                this.createSez();
                if (this.sez != null)
                    return this.setVarD("h", this.sez.gethu(this.Qo, this.pendenza_calc/100));
                else
                    return this.setVarD("h", 0);
            }
        }

        [Description("Carico totale")]
        [Category("V) Verifica"), SdM(uSdM.m, uSdM.ft)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double H
        {
            get
            {
                // Unlike h and V, this getter does not check sez for null after createSez.
                this.createSez();
                return this.setVarD("H", this.sez.getHTot());
            }
        }

        [Description("Corda")]
        [Category("V) Verifica"), SdM(uSdM.m, uSdM.ft)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Corda { 
            get
            {
                // Chord at the current uniform depth h. Chi, Sigma, Ri, Zita and Qc below follow
                // the same pattern, each evaluated at h.
                this.createSez();
                return this.setVarD("Corda", this.sez.getCorda(this.h));
            }
        }

        [Description("Perimetro bagnato")]
        [Category("V) Verifica"), SdM(uSdM.m, uSdM.ft)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Chi { 
            get
            {
                this.createSez();
                return this.setVarD("Chi", this.sez.getChi(this.h));
            }
        }

        [Description("Superficie bagnata")]
        [Category("V) Verifica"), SdM(uSdM.m, uSdM.ft)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Sigma { 
            get
            {
                this.createSez();
                return this.setVarD("Sigma", this.sez.getSigma(this.h));
            }

        }

        [Description("Raggio idraulico")]
        [Category("V) Verifica"), SdM(uSdM.m, uSdM.ft)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Ri { 
            get
            {
                this.createSez();
                return this.setVarD("Ri", this.sez.getRi(this.h));
            }
        }

        [Description("Tirante critico")]
        [Category("V) Verifica"), SdM(uSdM.m, uSdM.ft)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double hc {
            get
            {
                // Critical depth is computed from the discharge Qo, not from h.
                this.createSez();
                return this.setVarD("hc", this.sez.gethc(this.Qo));
            }
        }

        [Description("Velocità critica")]
        [Category("V) Verifica"), SdM(uSdM.m, uSdM.ft)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Vc {
            get
            {
                this.createSez();
                // This getter evaluates getVc at the uniform depth h. veridr instead stores getVc
                // at hc under the same name, so the stored "Vc" depends on which path wrote it
                // last.
                return this.setVarD("Vc", this.sez.getVc(this.h));
            }
        }

        [Description("Numero di Froude")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Froude { 
            get
            {
                this.createSez();
                // The Froude number uses both the depth h and the slope as a fraction.
                return this.setVarD("Froude", this.sez.getFr(this.h, this.pendenza_calc/100));
            }
        }

        [Description("Zita")]
        [Category("V) Verifica"), SdM(uSdM.m, uSdM.ft)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Zita { 
            get
            {
                this.createSez();
                return this.setVarD("Zita", this.sez.getZita(this.h));
            }
        }

        [Description("Portata di stato critico")]
        [Category("V) Verifica"), SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Qc { 
            get
            {
                this.createSez();
                return this.setVarD("Qc", this.sez.getQc(this.h));
            }
        }

        [FilterColor(true)]
        [Description("Franco")]
        [Category("V) Verifica"), SdM(uSdM.m, uSdM.ft)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Franco {
            get
            {
                // Freeboard is the section's total height minus the uniform depth. For example, a
                // 1.00 m tall section carrying flow 0.62 m deep gives 0.38 m. getVerificaIdraulica
                // compares this value with Fmin.
                this.createSez();
                if (!Object.Equals(this.sez, null))
                    return this.setVarD("Franco", this.sez.getHTot() - this.h);
                return setVarD("Franco", 0);
            }
        }

        [DisplayName("Coeff.udometrico")]
        [Description("Coefficiente udometrico [l/s/ha]")]
        [Category("V) Verifica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double u
        {
            // Read-only view of a stored value. calc resets "u" and "tc" to 0 after computing a
            // new Qo.
            get
            {
                return this.getVarD("u");
            }
        }

        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione")]
        [Category("V) Verifica"), SdM(uSdM.min, uSdM.min)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tc
        {
            get
            {
                return this.getVarD("tc");
            }
        }

        [Description("Intensità di pioggia")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double intensità
        {
            get
            {
                return this.getVarD("intensità");
            }
        }

        [Description("Area colante totale")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double SumAc {
            get
            {
                // Read-only stored values. Nothing in this class writes "intensità", "SumAc",
                // "AvgPhi" or "Wo"; they are only read here.
                return this.getVarD("SumAc");
            }
        }

        [Description("Phi medio")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double AvgPhi{
            get
            {
                return this.getVarD("AvgPhi");
            }
        }

        [Description("Volume proprio della rete")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double Wo
        {
            get
            {
                return this.getVarD("Wo");
            }
        }

        /// <summary>
        /// Catchment area in hectares, limited to [0;100]. calc passes it to the discharge
        /// calculator divided by 100, so 25 ha becomes 0.25 (square kilometres).
        /// </summary>
        [FilterColor(true)]
        [DisplayName("Area colante")]
        [Description("Area colante")]
        [Category("D) Dati portata di pioggia"), SdM(uSdM.ha, uSdM.ha)]
        [Position(-1, -1, 0),Decimal(2),Range("[0;100]")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ac { get { return this.getVarD("Ac"); } set { setVarRange("Ac", value); } }

        [FilterColor(true)]
        [DisplayName("Coeff.di afflusso")]
        [Description("Coefficiente di afflusso medio")]
        [Category("D) Dati portata di pioggia"),Range("[0;1]")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Phi { get { return this.getVarD("Phi"); } set { setVarRange("Phi", value); } }

        /// <summary>
        /// Wp and tr are in getHideProperties' list, and both appear only in the mode 2 column set
        /// of checkActionCommand.
        /// </summary>
        [DisplayName("Volume piccoli invasi")]
        [Description("Volume piccoli invasi [mc/ha]\r\nParametro utilizzato con i metodi di invaso/Iannelli")]
        [Category("D) Dati portata di pioggia"),Range("[0;100]")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Wp { get { return this.getVarD("Wp"); } set { setVarRange("Wp", value); } }

        [DisplayName("Tempo di ruscellamento")]
        [Description("Tempo di ruscellamento [min]\r\nParametro utilizzato con i metodi cinematici/corrivazione")]
        [Category("D) Dati portata di pioggia"),Range("[0;60]")]
        [Position(-1, -1, 0)]
        public int tr { get { return this.getVarI("tr"); } set { setVarRange("tr", value); } }
        #endregion

        /// <summary>
        /// Does not call init, so the static category list is not refreshed. add uses this
        /// constructor and relies on createDataRow and setDefault instead.
        /// </summary>
        public csiCanale(csiComponent component)
            : base(component)
        {
        }

        public csiCanale(csiComponent component, int index)
            : base(component, index)
        {
            this.init();
        }

        /// <summary>
        /// bInit lets callers skip the category-list refresh that the two-argument constructor
        /// always performs.
        /// </summary>
        public csiCanale(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
            {
                this.init();
            }
        }

        public override void init()
        {
            base.init();
            // Refills the static category list, shared by all channels, with the "Descrizione"
            // values of object type 3244. That is the same type the "Definisci categorie" command
            // edits.
            _ListofCategorie = component.fillStringList(_ListofCategorie, 3244, "Descrizione",true);
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies the data of the object component.getObject returns for this type, then takes
            // the next free name. The name assignment comes after the copy so the copied name does
            // not survive.
            this.copyFrom(component.getObject(csiType()));
            this.Nome = component.getNextName(this.csiType(), "");
        }
        
        public override string objectName()
        {
            return "Canale";
        }
        
        public override string objectListName()
        {
            return "Canali";
        }

        public override int csiType() { return 127; }

        private const string catDatiQPioggia = "D) Dati portata di pioggia";

        /// <summary>
        /// Static, so every channel shares one category list. It is replaced on each init and read
        /// by objStringConverter.
        /// </summary>
        public static string[] _ListofCategorie;

        public override int getIcon(int mode)
        {
            return 1220;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // The header always names the channel, and adds the category in parentheses when one
            // is assigned. The remaining lines depend on the draw mode and on the "prfcor"
            // extension.
            string s = "Canale " + this.Nome + "\n";
            string ext = this.getExt();
            if (!this.Categoria.Equals("(non assegnato)"))
                s = "Canale " + this.Nome + " (" + this.Categoria + ")\n";
            if (mode.drawmode <= 1)
            {
                if (ext != "prfcor")
                {
                    // In any view mode other than "Verifica idraulica" the tooltip shows typology,
                    // length, nominal slope and rain data. In that mode it shows computed slope,
                    // Qo, V and Franco instead, and reading V and Franco triggers section
                    // computations.
                    if (!mode.viewmodeName.Equals("Verifica idraulica"))
                    {
                        s += Tipologia + "\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
                        s += "\nAc=" + Ac.ToString("0.##") + "ha Phi=" + Phi.ToString("0.##");
                    }
                    else if (mode.viewmodeName.Equals("Verifica idraulica"))
                        s += Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + " m pendenza=" + pendenza_calc.ToString()+"%\r\nQ=" +
                            this.Qo.ToString("0.##") + "mc/s V=" + this.V.ToString("0.##") + "m/s Franco="+this.Franco.ToString("0.##")+" m\r\n";
                }
                else
                {
                    // For the "prfcor" extension only length and design discharge are shown.
                    s += "L=" + Lunghezza.ToString("0.##") + " m\r\nQ=" + this.Qo.ToString("0.##") + " mc/s\r\n";
                }
            }
            else if (mode.drawmode == 2)
            {
                s += Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
            }
            else if (mode.drawmode == 3)
            {
                s += Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
            }
            // Draw modes above 3 get only the header line.
            return s;
        }

        public override string[] getIdroInfo()
        {
            getVarD("Qo");
            getVarD("V");
            getVarD("h");
            // Reading V and h here recomputes them through createSez and the uniform-depth solve
            // rather than using stored values.
            string s = "Qo=" + Qo.ToString("0.##") + "mc/s V=" + V.ToString("0.##") + "m/s h=" + h.ToString("0.##") + "m";
            return new string[] { s };
        }
        
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // A failing base check is returned unchanged. The channel's own checks run only after
            // the base check passes.
            csiCheck cc = base.getCheck(mode);
            if (!cc.bResult)
                return cc;
            // Verify mode tests the nominal slope pendenza, while chart mode below tests the
            // computed slope pendenza_calc, after first rejecting a zero roughness. Every other
            // mode passes.
            if (mode == csiObject.checkMode.verify)
                if (this.pendenza == 0)
                    return csiCheck.getFalse("Pendenza nulla");
            if (mode == csiObject.checkMode.chart)
                if (this.K == 0)
                    return csiCheck.getFalse("Scabrezza non assegnata");
                else if (this.pendenza_calc == 0)
                    return csiCheck.getFalse("Pendenza nulla");
                else
                    return csiCheck.getTrue();
            return csiCheck.getTrue();
        }

        public override bool HasEtichette() { return true; }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when the source is not a csiCanale. Only
            // category and rain data are copied beyond what the base copies.
            csiCanale obj = (csiCanale)csiObj;
            this.Categoria = obj.Categoria;
            this.Ac = obj.Ac;
            this.Phi = obj.Phi;
            this.Wp = obj.Wp;
        }

        public override List<int> getTipoElementiInterni()
        {
            return new List<int>();
        }

        public override object getDefaultClass(string tipo)
        {
            // The same typology class string is used by add to pick the first typology for a new
            // channel.
            if (tipo.Equals("Tipologia"))
                return "Manufatti.canali";
            return base.getDefaultClass(tipo);
        }

        public override string[] getHideProperties()
        {
            List<string> l = new List<string>();
            // Hides point-coordinate and georeferencing properties, since a channel's geometry is
            // held in its coordinate list. Wp and tr are hidden as well.
            l.AddRange(new string[] { "X", "Y", "Z", "XLog", "YLog", "ZLog","CoordinateLog","Piano","rotZ","X2","Y2","Lat","Lng" });
            l.AddRange(new string[] { "Origine", "Recapito", "Wp", "tr" });
            return l.ToArray();
        }

        public override string[] getNewObjectList(int drawmode)
        {
            List<string> lCmd = new List<string>();
            lCmd.AddRange(new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno" });
            // The two polyline creation modes are offered only when csiTaskManager.isEI() is true
            // and the draw mode is 0.
            if (csiTaskManager.isEI())
                if (drawmode == 0)
                    lCmd.AddRange(new string[] { "Crea da polilinee","Crea da polilinee 3D" });
            return lCmd.ToArray();
        }

        public override sezAlveo[] getSezioniAlveo()
        {
            // csiEMTrasporto.territorio is static and shared with other elements, so it is set
            // here only if nobody set it before.
            if (csiEMTrasporto.territorio == null)
                csiEMTrasporto.territorio = (csiTerritorio)this.component.getTerritorio();
            List<sezAlveo> list = new List<sezAlveo>();
            double dprog = lunghezza_calc;
            double pend = pendenza_calc;
            // The channel is split into 100 equal steps. For example, with lunghezza_calc 200 m
            // each step is 2 m.
            double dlength = dprog / 100;
            csiTipologia t = this.getTipologia();
            sezIdr s = null;
            // Only shapes whose type starts with "Rettangolare" or equals "Trapezia" produce
            // sections, both with the GS formula and a fixed 70 in the last argument. Any other
            // shape returns an empty array. The trapezoid's side term is the tangent of the
            // inclination in degrees, so 45° gives 1.
            if (t.Forma2D.Tipo.StartsWith("Rettangolare"))
                s = new sezRett(this.Nome, t.Forma2D.getLunghezza(uSdM_L.m), t.Forma2D.getAltezza(uSdM_L.m), 0, sezIdr.getFormulaPL("GS"), 70);
            else if (t.Forma2D.Tipo.Equals("Trapezia"))
                s = new sezTrap(this.Nome, t.Forma2D.getLunghezza(uSdM_L.m), t.Forma2D.getAltezza(uSdM_L.m), Math.Tan(t.Forma2D.getInclinazione() * Math.PI / 180), sezIdr.getFormulaPL("GS"), 70);
            if (s == null)
                return list.ToArray();
            point3D pIni = this.getBasePoint();
            // Section points are lifted to the terrain elevation at the base point: x stays the
            // section's x, y is 0 and z is that level plus the section's y.
            double startlev = csiEMTrasporto.territorio.getZ(pIni.x, pIni.y, uSdM.m, true);
            point2D[] puntiBase = s.getPoints();
            List<point3D> pts = new List<point3D>();
            foreach (point2D p in puntiBase)
                pts.Add(new point3D(p.x, 0, startlev + p.y));
            sezAlveo main = new sezAlveo();
            main.setCoords(pts.ToArray(), 1);
            main.formula_pl = sezIdr.TipoFormulaPL.GS;
            main.setMainZone(1, pts.Count); 
            // Every zone gets the first entry of the section's S array, and every step length is
            // the same dlength.
            main.setK(s.S[0], s.S[0], s.S[0]); 
            main.setLength(dlength, dlength, dlength);
            list.Add(main);
            // Adds 100 copies after the main section, for 101 sections in all. Copy i is lowered
            // by pend·dlength·(i−1)/100. With 0.5 % and 2 m this is 0.01·(i−1) m, so the first
            // copy sits level with the main section and the last is 0.99 m lower.
            for (int i = 1; i <= 100; i++)
            {
                sezAlveo copia = new sezAlveo(main);
                copia.traslaQuote(-pend * dlength * (i - 1) / 100);
                list.Add(copia);
            };
            return list.ToArray();
        }

        /// <summary>
        /// Metodo per la creazione di un canale 
        /// </summary>
        public static csiCanale add(csiComponent component, string Name, point3D[] coords)
        {
            // Built without init. createDataRow must come before setDefault so the defaults have a
            // row to write into.
            csiCanale obj = new csiCanale(component);

            obj.createDataRow();
            obj.setDefault();
            //controllo per nome univoco
            if (Object.Equals(component.getObject(obj.csiType(), "Nome", Name), null))
                obj.Nome = Name;

            obj.saveCoords(0, coords);
            obj.Tipologia = component.getFirstTipologia(obj.csiType(), "Manufatti.canali").Nome;
            // Coordinates and typology are set before the object is registered with the component.
            component.addNewObject(obj);

            return obj;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Adds five commands keyed by title. Dictionary.Add throws ArgumentException if the
            // base already returned a command with one of these titles.
            Dictionary<string, csiActionCommand> lac = base.getCommands();
            if (Object.Equals(lac, null))
                lac = new Dictionary<string, csiActionCommand>();
            //categorie
            csiActionCommand ac = new csiActionCommand(this.component, this);
            ac.cmd = 1;
            ac.ot_type = 3244; ac.title = "Definisci categorie"; ac.icon = 1037;
            ac.bDataListView = true; ac.bDataTreeView = false; ac.bNoObjAction = true; ac.bListAction = true;
            lac.Add(ac.title, ac);
            //caratteristiche geometriche
            ac = new csiActionCommand(this.component, this);
            ac.cmd = 1; ac.bRO = true;
            // Modes 1 to 3 on these list commands select the column sets defined in
            // checkActionCommand.
            ac.ot_type = csiType(); ac.objID = ID; ac.mode = 1;
            ac.title = "Geometria"; ac.icon = 1020;
            ac.bDataListView = true; ac.bNoObjAction = true; ac.bListAction = true;
            lac.Add(ac.title, ac);
            //dati pioggia
            ac = new csiActionCommand(this.component, this);
            ac.cmd = 1; ac.bRO = true;
            ac.ot_type = csiType(); ac.objID = ID; ac.mode = 2;
            ac.title = "Dati Pioggia"; ac.icon = 1029;
            ac.bDataListView = true; ac.bNoObjAction = true; ac.bListAction = true;
            lac.Add(ac.title, ac);
            //verifiche
            ac = new csiActionCommand(this.component, this);
            ac.cmd = 1; ac.bRO = true;
            ac.ot_type = csiType(); ac.objID = ID; ac.mode = 3;
            ac.title = "Verifiche"; ac.icon = 1209;
            ac.bDataListView = true; ac.bNoObjAction = true; ac.bListAction = true;
            lac.Add(ac.title, ac);
            //scala di deflusso
            ac = new csiActionCommand(this.component, this);
            ac.cmd = 12;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Scala di Deflusso";
            ac.icon = 250;
            ac.bDataEditView = true;
            ac.bCADView = true;
            lac.Add(ac.title, ac);

            //profilo corrente
            if (this.getExt() == "prfcor")
            {
                ac = new csiActionCommand(this.component, this);
                // The command number is one more than the current count, which keeps it distinct
                // from the commands added before it. ExecuteAction finds it by its title.
                ac.cmd = lac.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = (int)OT.OT_PRFCORDATA; ac.icon = 248; ac.title = "Profilo corrente";
                ac.bDataEditView = true; ac.bDataListView = true; ac.bCADView = true;
                lac.Add(ac.title, ac);
            }
            
            return lac;
        }
        
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Fills in the list columns for list commands (cmd 1) according to their mode.
                // Other commands pass through unchanged.
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia";
                else if (ac.mode == 1)
                    ac.columns = "Nome;Tipologia;spessore;Lunghezza;pendenza";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Tipologia;Ac;Phi;Wp;Tr";
                else if (ac.mode == 3)
                    ac.columns = "Nome;Tipologia;lunghezza_calc;pendenza_calc;Qo;V;Qmax;tc;Gr;Verifica";
            }
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command title is looked up for the action number, and the title decides which
            // branch below runs.
            string ckey = component.getCommandKey(this.getCommands(), action);
            //calcoli con progetto variabile
            if (action == 99)
            {
                // Action 99 with "pendenza" recomputes every vertex elevation from the first
                // vertex's current z. param3 is read only for this action.
                if (param3.Equals("pendenza"))
                {
                    this.coords = this.loadCoords(0);
                    if (!Object.Equals(this.coords, null))
                        this.recalcQuote(this.coords[0].z);
                    return true;
                }
            }

            // For titles starting with "Assegna", the current depths of the invert below terrain
            // at both ends are offered as defaults. An empty or cancelled answer to either prompt
            // ends the command without changes.
            if (ckey.StartsWith("Assegna"))
            {
                if (Object.Equals(this.coords, null))
                    coords = this.loadCoords(0);
                if (Object.Equals(csiEMTrasporto.territorio, null))
                    csiEMTrasporto.territorio = (csiTerritorio)this.getParent();

                double qin = csiEMTrasporto.territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                double qfin = csiEMTrasporto.territorio.getZ(coords[this.coords.Length - 1].x, coords[this.coords.Length - 1].y, uSdM.m, false);
                double drin = qin - coords[0].z;
                double drfin = qfin - coords[this.coords.Length - 1].z;
                string strqt = drin.ToString("0.##");
                string strqq = drfin.ToString("0.##");
                strqt = csiActionCommand.getInputNumber(component, this, "Q iniziale", "", strqt);
                if (Object.Equals(strqt, null) || strqt.Equals(""))
                    return true;

                strqq = csiActionCommand.getInputNumber(component, this, "Q finale", "", strqq);
                if (Object.Equals(strqq, null) || strqq.Equals(""))
                    return true;

                if (!strqt.Equals("") && (!strqq.Equals("")))
                {
                    drin = Convert.ToDouble(strqt);
                    drfin = Convert.ToDouble(strqq);
                    qin = csiEMTrasporto.territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                    double ZIni = qin - drin;
                    // Nominal slope becomes the change in depth per length, in percent. For
                    // example, depths 1.5 m and 2.0 m over 100 m give −0.5. recalcQuote then keeps
                    // depth 1.5 m at the start and, where the last vertex's progressive equals
                    // Lunghezza, 2.0 m at the end.
                    this.pendenza = ((drin - drfin) / this.Lunghezza) * 100;
                    this.coords[0].z = ZIni;
                    this.saveCoords(0, this.coords);
                    this.recalcQuote(ZIni);
                    // Redrawing happens only when the sender's type name is edsCADView.
                    if (sender.GetType().Name.Equals("edsCADView"))
                        this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }

                return true;
            }

            if (ckey.Equals("Profilo corrente"))
            {
                // recalc with "@profilo" runs veridr and always returns true, so this block always
                // runs.
                if (this.recalc("@profilo"))
                {
                    //cerco sezione di progetto
                    this.createSez();
                    // The suggested starting depth is half the section's total height. An empty
                    // answer, "0", or a depth at or above the total height ends the command.
                    double dho = this.sez.getHTot() * 0.5;
                    string strho = ExtConvert.ToString(dho);
                    strho = csiActionCommand.getInputNumber(component, this, "Inserire altezza iniziale", "[0.1;" + this.sez.getHTot().ToString() + "]", strho, 300);
                    if (strho.Equals("") || strho.Equals("0")) return true;
                    dho = ExtConvert.ToDouble(strho); if (dho >= this.sez.getHTot()) return true;
                    PrfCor prfCor = new PrfCor();
                    // The water-profile calculation uses the nominal slope pendenza as a fraction,
                    // not pendenza_calc, together with Qo, the section and the length.
                    prfCor.tipocalcolo = 0; prfCor.ho = dho; prfCor.pend = this.pendenza / 100;
                    prfCor.Q = this.Qo;
                    prfCor.sez = this.sez;
                    prfCor.L = this.Lunghezza;
                    prfCor.Calculate();
                    if (prfCor.results.Count > 0)
                    {
                        // Every existing OT_PRFCORDATA row is cleared before the new results are
                        // added, one row per result. The list editor opens even when there are no
                        // results.
                        this.component.clearData((int)OT.OT_PRFCORDATA);
                        foreach (PrfCor.DatiProfilo rigaprofilo in prfCor.results)
                        {
                            csiPrfCorData.add(this.component, rigaprofilo.h, rigaprofilo.E, rigaprofilo.DE, rigaprofilo.J, rigaprofilo.Jm, rigaprofilo.DS, rigaprofilo.S, rigaprofilo.Spinta);
                        }
                    }
                    csiActionCommand.ShowListEditor(this.component, this, (int)OT.OT_PRFCORDATA, ckey, true);
                }
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override double getZini()
        {
            try
            {
                // Uses the network parameter ReteDeflusso.Zini. Any exception from resolving it
                // falls back to the base value.
                return csiParser.resolveD(this.component, "ReteDeflusso.Zini");
            }
            catch { };
            return base.getZini();
        }

        public override void recalcQuote(double ZIni)
        {
            if (Object.Equals(coords, null))
                this.coords = this.loadCoords(0);
            // Needs at least two vertices. The static territorio is reassigned on every call.
            if (this.coords.Length < 2) return;
            //inizializzo territorio
            csiEMTrasporto.territorio = (csiTerritorio)this.component.getTerritorio();
            //recupero coordinate del primo punto: quota iniziale
            double x1 = coords[0].x, y1 = coords[0].y; coords[0].z = ZIni;
            //quota iniziale
            double Zterr0 = csiEMTrasporto.territorio.getZ(x1, y1, uSdM.m, false) - ZIni;
            // Each later vertex keeps a depth below terrain that changes linearly along its
            // progressive by pendenza percent. With depth 1.5 m, pendenza 0.5 and a progressive of
            // 40 m, DZ = 1.5 − 0.2 = 1.3, so z = terrain − 1.3. The loop index is 1-based for
            // getProg.
            for (int i = 2; i <= coords.Length; i++)
            {
                //progressiva del punto corrente
                double dprog=this.getProg(i, false);
                //quota del punto
                double x2 = coords[i - 1].x, y2 = coords[i - 1].y;
                //quota corrente
                double Zterr = csiEMTrasporto.territorio.getZ(x2, y2, uSdM.m, false);
                //delta Z relativo tra terreno e canale
                double DZ=Zterr0-dprog*this.pendenza/100;
                //quota da terreno attuale-delta Z
                coords[i-1].z = Zterr-DZ;
            }
            this.saveCoords(0, this.coords);
        }

        public override bool collegaAlPrecedente(csiEMTrasporto precElem, bool bInverted)
        {
            //inizializzazione
            if (Object.Equals(precElem, null))
                return false;
            // Both coordinate lists are reloaded from storage. Only the first vertex's z is
            // aligned to the previous element's last vertex, and the other vertices are not
            // recomputed.
            precElem.coords = precElem.loadCoords(0);
            if (Object.Equals(precElem.coords, null))
                return false;
            this.coords = this.loadCoords(0);
            if (Object.Equals(this.coords, null))
                return false;
            //recupero coordinate del primo punto
            this.coords[0].z = precElem.coords[precElem.coords.Length - 1].z;
            this.saveCoords(0, this.coords);
            return true;
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica viIdr = null;
            csiVerificaStatica viStatic = null;
            try
            {
                // Any exception from the hydraulic check is swallowed. If it yields no result, the
                // base verification is returned.
                viIdr = this.getVerificaIdraulica(mode);
            }
            catch (Exception)
            {
            }
            if (!Object.Equals(viIdr, null) && (!Object.Equals(viStatic, null)))
            {
                viIdr.status += "-" + viStatic.status;
                return viIdr;
            }
            else if (!Object.Equals(viIdr, null))
                return viIdr;
            else if (!Object.Equals(viStatic, null))
                return viStatic;
            return base.getVerifica(mode);
        }
        #region Esterni
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "File di testo con canali|*.csv;*.dat;*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            double ZIni = 0;
            //inizializzo territorio
            csiEMTrasporto.territorio = (csiTerritorio)this.component.getTerritorio();
            if (Object.Equals(csiEMTrasporto.territorio, null))
                return false;
            //recupero Z iniziale
            ZIni = csiParser.resolveD(this.component, "ReteDeflusso.Zini");
            // The first line is read and discarded as a header. Blank lines and lines beginning
            // with '#' are skipped.
            StreamReader sr = new StreamReader(filename);
            string line = sr.ReadLine();
            line = sr.ReadLine();
            while (!Object.Equals(line, null))
            {
                //controllo se commento
                if (line.Equals("") || line.Trim().Equals("") || line[0] == '#')
                {
                    line = sr.ReadLine();
                    continue;
                }
                string[] arstr = line.Split(';');
                // Fields are separated by ';' in this order: name, coordinates, typology, then
                // optional slope, Ac, Phi, Wp and tr. Lines with fewer than three fields are
                // ignored.
                if (arstr.Length >= 3)
                {
                    // Each imported line works on the object component.getObject returns for this
                    // type, giving it a fresh data row and defaults before the fields are applied.
                    csiCanale ramo = (csiCanale)component.getObject(csiType());
                    ramo.createDataRow();
                    ramo.setDefault();
                    ramo.Nome = arstr[0];
                    string[] pLit = arstr[1].Split(',');
                    // Coordinates are comma-separated x,y pairs with at least two points. For
                    // example, "0,0,100,0" gives (0,0) and (100,0). A short or odd-length list
                    // ends the whole import loop, not just that line.
                    if (pLit.Length < 4 || pLit.Length % 2 != 0) break;
                    point3D[] pol = new point3D[(int)(pLit.Length / 2)];
                    int j = 0;
                    for (int i = 1; i <= pLit.Length; i += 2)
                    {
                        pol[j] = new point3D(Convert.ToDouble(pLit[i - 1]), Convert.ToDouble(pLit[i]));
                        j++;
                    }
                    ramo.saveCoords(0, pol);
                    //controllo se ? presente il link tra le tipoligie dei canali
                    if (arstr[2][0].Equals('?'))
                    {
                        csiTipologia striscia = this.findTipologia(arstr[2].Substring(1));
                        if (!Object.Equals(striscia, null))
                            ramo.setVar("Tipologia", striscia.Nome);
                    }
                    else
                        ramo.setVar("Tipologia", arstr[2]);
                    if (Object.Equals(ramo.Tipologia, null))
                        ramo.setVar("Tipologia", this.component.getDefaultTipologia(ramo.csiType()));
                    if (arstr.Length >= 4) ramo.pendenza = Convert.ToDouble(arstr[3]);
                    if (arstr.Length >= 5) ramo.Ac = Convert.ToDouble(arstr[4]);
                    if (arstr.Length >= 6) ramo.Phi = Convert.ToDouble(arstr[5]);
                    if (arstr.Length >= 7) ramo.Wp = Convert.ToDouble(arstr[6]);
                    if (arstr.Length >= 8) ramo.tr = Convert.ToInt32(arstr[7]);
                    //rielabora le quote
                    ramo.recalcQuote(ZIni);
                    //aggiungo il ramo
                    this.component.addNewObject(ramo);
                }
                line = sr.ReadLine();
            }
            sr.Close();
            return true;
        }
        #endregion

        #region Grafici
        public override string[] getChartList() 
        {
            return new string[] {"h-Q" };
        }
        public override csiChartData getChartData(csiChartMode mode)
        {
            // Returns null when no section can be built. Any mode other than 1 returns an empty
            // chart object.
            createSez();
            //verifico se sez persente
            if (Object.Equals(this.sez, null))
                return null;
            double hTot = sez.getHTot();
            //inizializzo
            csiChartData chDat = new csiChartData();
            csiSeriesDataChart ser = null;
            //scala deflusso
            if (mode.mode == 1)
            {
                chDat.Title = "Scala Deflusso h-Q";
                ser = new csiSeriesDataChart("Scala Deflusso", "Q[mc/s]", "h", csiChartType.Line);
                // The rating curve steps the depth from 0.01 m in 0.01 m increments up to the
                // total height. That gives about 100 points for a 1 m section, with discharge
                // rounded to two decimals on the x axis and depth on the y axis.
                for (double i = 0.01;i <= hTot; i += 0.01)
                {
                    double v=this.sez.getQu(i, this.pendenza_calc / 100);
                    ser.addPoint(Math.Round(v,2), i);
                }
                chDat.addSeries(ser);
            }
            return chDat;
        }
        #endregion

        public override double calc(object sender, string varname, double value)
        {
            //presetta i dati di calcolo della portata con Ac
            if (varname.Equals("Qo"))
            {
                //Metodo di scelta e calcolo nuova Portata generica
                csiCalcPortataBacino cp = (csiCalcPortataBacino)this.component.getObject((int)OT.OT_PORTATABACINOCALC, 1);
                if (cp != null)
                {
                    cp.Descrizione = "Canale: " + this.Nome;
                    string metodo = csiParser.resolve(this.component, "CalcoloReteDeflusso.FormulaQ");
                    cp.Metodo = metodo;
                    csiObject cl = this.component.getObject((int)OT.OT_CURVACARATTERISTICA, 1);
                    if (cl != null){cp.setVar("a", cl.getVarD("a"));cp.setVar("n", cl.getVarD("n"));}
                    // Common inputs are the a and n curve parameters (when a characteristic curve
                    // exists), area in hectares divided by 100, and Phi.
                    cp.setVar("Area", this.Ac/100);
                    cp.setVar("Phi", this.Phi);
                    if (metodo.Equals("Giandotti"))
                    {
                        // Giandotti gets the drop as length times slope and the length in
                        // kilometres rounded to three decimals. For example, 1250 m at 0.8 % gives
                        // H 10 and L 1.25.
                        cp.setVar("H", this.lunghezza_calc*this.pendenza_calc/100);
                        cp.setVar("L", Math.Round(this.lunghezza_calc / 1000, 3));
                    }
                    else if (metodo.Equals("Ventura"))
                        cp.setVar("Im", this.pendenza_calc / 100);
                    else if (metodo.Equals("Pasini"))
                    {
                        cp.setVar("Im", this.pendenza_calc / 100);
                        cp.setVar("L", Math.Round(this.lunghezza_calc / 1000, 3));
                    }
                    else if (metodo.Equals("Kirpich"))
                    {
                        // Kirpich uses the same drop as Zmax with Zo 0, so only the channel's own
                        // fall is counted.
                        cp.setVar("Zmax", this.lunghezza_calc*this.pendenza_calc/100);
                        cp.setVar("Zo", 0);
                        cp.setVar("L", Math.Round(this.lunghezza_calc / 1000, 3));
                    }
                    csiActionCommand.ShowDataEdit(this.component, this, cp.csiType(), cp.ID, true);
                    // tc and u are reset after the calculator dialog, and the returned discharge
                    // is cp.Q as read after ShowDataEdit returns.
                    this.setVar("tc", 0);
                    this.setVar("u", 0);
                    return cp.Q;
                }
                else
                    return value;
            }
            else
                return value;
        }

        #region calcoli esterni

        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            csiVerificaIdraulica vi = new csiVerificaIdraulica();
            double Fmin = 0;
            // Fmin comes from the network parameters. The verification passes only when Franco is
            // at least Fmin and Qo is non-zero.
            Fmin = csiParser.resolveD(this.component, "CalcoloReteDeflusso.Fmin");
            csiParser.resolveD(this.component, "CalcoloReteDeflusso.Vmax");
            vi.Qp = this.Qo;
            vi.Qmax = this.calcQmax();
            vi.bResult = Franco >= Fmin && vi.Qp != 0;
            // A zero discharge is reported first. For example, Fmin 0.2 with Franco 0.15 yields
            // "Franco insufficiente: 0.15<0.2".
            if (vi.Qp == 0)
                vi.status = "Portata di progetto nulla";
            else if (vi.bResult)
                vi.status = "Verifica soddisfatta";
            else
                vi.status = "Franco insufficiente: " + Franco.ToString("0.##") + "<" + Fmin.ToString("0.##");
            // The status text and Qmax are stored so list views can show them.
            this.setVarS("VerificaIdraulica", vi.status);
            this.setVarD("Qmax", vi.Qmax);
            return vi;
        }
        #endregion

        public override bool invalidateCalc(string name)
        {
            // Only names that ExtStrings.existsString matches against "Tipologia" invalidate the
            // calculation.
            if (ExtStrings.existsString(name, "Tipologia"))
                return true;
            return false;
        }

        public override bool recalc(string name)
        {
            // "@activate" recomputes elevations with the parameterless recalcQuote. Any other name
            // reruns veridr. A typology change also clears the component's bCalculate flag.
            if (name.Equals("@activate"))
                this.recalcQuote();
            else this.veridr();
            if (this.component.bCalculate && this.invalidateCalc(name))
                component.bCalculate = false;
            return true;
        }

        #region Privati
        //metodi privati
        public void createSez()
        {
            // The roughness is stored before the section is built, because the constructors below
            // read it back through the K property.
            csiForma2D f2D = this.getTipologia().Forma2D;
            string s = csiParser.resolve(this.component, "CalcoloReteDeflusso.Formula");
            sezIdr.TipoFormulaPL pl = sezIdr.getFormulaPL(s);
            this.setVarD("K", this.getK(s));
            // Shape types starting with "Rettangolare" get side slope 0, "Trapezia" gets the
            // tangent of its inclination, and "Poligonale aperta" gets a general section from the
            // shape's points.
            if (f2D.Tipo.StartsWith("Rettangolare"))
                this.sez = new sezRett("S", f2D.getLunghezza(uSdM_L.m), f2D.getAltezza(uSdM_L.m), 0, pl, this.K);
            else if (f2D.Tipo.Equals("Trapezia"))
                this.sez = new sezTrap("S", f2D.getLunghezza(uSdM_L.m), f2D.getAltezza(uSdM_L.m), Math.Tan(f2D.getInclinazione() * Math.PI / 180), pl, this.K);
            else if (f2D.Tipo.Equals("Poligonale aperta"))
            {
                this.sez = new sezGen("S", pl, this.K);
                ((sezGen)this.sez).setCoords(f2D.Punti,1);
            }
        }

        public double calcQmax()
        {
            this.createSez(); if (this.sez == null) return 0;
            try
            {
                // The slope is passed as a fraction, and any exception from the section gives 0.
                return this.sez.getQuMax(this.pendenza_calc / 100);
            }
            catch { return 0; };
        }
        
        public void veridr()
        {
            this.createSez();
            try
            {
                // Skipped when there is no section or the computed slope is zero.
                if ((this.sez != null) && (this.pendenza_calc != 0))
                {
                    // h is stored first because every later value reads this.h. Each read solves
                    // the depth again. An exception partway through leaves the values stored so
                    // far and drops the rest silently.
                    this.setVarD("h", this.sez.gethu(this.Qo, this.pendenza_calc / 100));
                    this.setVarD("V", this.sez.getVu(this.h, this.pendenza_calc / 100));
                    this.setVarD("H", this.sez.getH(this.h, this.Qo));
                    this.setVarD("Zita", this.sez.getZita(this.h));
                    this.setVarD("Corda", this.sez.getCorda(this.h));
                    this.setVarD("Chi", this.sez.getChi(this.h));
                    this.setVarD("Sigma", this.sez.getSigma(this.h));
                    this.setVarD("Ri", this.sez.getRi(this.h));
                    this.setVarD("hc", this.sez.gethc(Qo));
                    this.setVarD("Vc", this.sez.getVc(this.hc));
                    this.setVarD("Qc", this.sez.getQc(this.h));
                    this.setVarD("Froude", this.sez.getFr(this.h, this.pendenza_calc / 100));
                    this.setVarD("Franco", this.sez.getHTot() - this.h);
                    this.setVarD("Qmax", this.calcQmax());
                }
            }
            catch { };
        }

        #endregion
        /// <summary>
        /// converter degli oggetti stringa
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Makes Categoria a closed drop-down: only entries of the static list are accepted.
            /// Other properties get no standard values.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new TypeConverter.StandardValuesCollection(csiCanale._ListofCategorie);
                return null;
            }
        }

        public override point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno, string selSezioneTipo)
        {
            // Draws the section exactly as the base class does.
            return base.drawSezione(mode, rif, Prog,Qp_asse,terreno,selSezioneTipo);
        }
    }
}
