using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;


namespace selbeZa
{
    /// <summary>
    ///     Calcolo verifica invarianza idraulica
    ///     Legge Regionale n°12 del 11.03.2015
    /// </summary>

    public class csiCalcInvarianza : csiCalcObject
    {
        /// <summary>
        /// Category labels are prefixed with letters so the property grid sorts the groups in
        /// calculation order. The public catGenerale is also used by csiCalcPortataBacino.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catStatoAnte = "B) Stato ante operam";
        public const string catStatoPost = "C) Stato post operam";
        public const string catTrasform = "D) Indici di trasformazione area";
        public const string catLaminazione = "E) Vasca di laminazione";
        public const string catTubo = "F) Tubazione di scarico";
        public const string catPeriodoT = "G) Verifica per trasformazioni significative";

        #region costruttori

        public csiCalcInvarianza(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCalcInvarianza(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Only this overload runs init(), which fills in the defaults and a new name. The other
        /// two leave the values as loaded.
        /// </summary>
        public csiCalcInvarianza(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        #region interfaccia

        /// <summary>
        /// Imposta i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Starts from the values of the stored object of the same type, then gives an unnamed one a new
            // name so the insert check does not reject it as a duplicate.
            copyFrom(component.getObject(csiType()));
            if (Nome.Equals(""))
                Nome = component.getNextName(csiType(), "");
            // A zero is treated as "not set" and replaced. An explicit zero cannot survive init.
            // With these defaults St = SupAgr + AreeImp (10000 = 5000 + 5000), so recalc passes
            // its area check.
            if (St == 0) setVar("St", 10000);
            if (SupAgr == 0) setVar("SupAgr", 5000);
            if (AreeImp == 0) setVar("AreeImp", 5000);
            if (SupImp == 0) setVar("SupImp", 1000);
            if (SupPerm == 0) setVar("SupPerm", 2000);
            if (SupNT == 0) setVar("SupNT", 4000);
            if (Qamm == 0) setVar("Qamm", 10);
            
        }

        #endregion

        #region pubbliche

        public override string objectName()
        {
            return "CalcInvarianza";
        }

        public override int csiType()
        {
            return 3270;
        }

        public override int getIcon(int mode)
        {
            return 1166;
        }

        public override string getDataEditTemplate(int mode)
        {
            string t = component.getDataEditTemplateFilename(this, mode);
            // The edit form depends on the branch: the suffix "_1" gives the plain check and "_2"
            // adds section G. An empty filename is returned unchanged.
            if (!t.Equals(""))
            {
                if (!VerificaSign)
                    t = ExtPath.AppendTo(t, "_1");
                else
                    t = ExtPath.AppendTo(t, "_2");
            }
            return t;
        }

        /// <summary>
        ///     Check for new object and exit database
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // cerco un oggetto con lo stesso nome
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Ritorna le proprietà da nascondere nel property_grid
        /// </summary>
        /// <returns>La lista delle proprietà nascoste</returns>
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>(base.getHideProperties());
            // These are the inputs and results of the significant-transformation check (section
            // G). They are shown only when VerificaSign is set, which recalc("St") ties to St >
            // 10000.
            if (!VerificaSign) lst.AddRange(new[] { "Tr", "a", "n", "tp", "phi", "hp", "Vp", "Ve", "Vs", "Vlam", "Verifica3" });
            return lst.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Columns shown in the list view for command 1, mode 0.
                if (ac.mode == 0)
                    ac.columns = "Nome;St;Verificato";
            }
            return ac;
        }

        #endregion

        #region ricalcolo

        /// <summary>
        ///     Ricalcolo della finestra, Viene chiamato quando viene modificata una property
        /// </summary>
        /// <param name="name">Nome della property modificata</param>
        /// <returns>True se ricacolata la maschera</returns>
        public override bool recalc(string name)
        {
            // The branches for St and Do return early. Changing either one does not rerun the
            // volume checks in the same call.
            if (name.Equals("St"))
            {
                // A territorial area above 10000 m² (1 ha) switches on the
                // significant-transformation check.
                VerificaSign = (St > 10000);
                return true;
            }

            // capacità scarico
            else if (name.Equals("Do"))
            {
                // Orifice discharge in l/s: 600 = 0.6 discharge coefficient × 1000 l/m³, Do is in
                // mm, and 19.62 = 2g. Example: Do = 100 mm, hmax = 1 m gives 600 × 0.007854 ×
                // 4.429 ≈ 20.9 l/s.
                setVar("Qo", 600 * (Math.PI * Math.Pow(Do / 1000, 2) / 4) * Math.Sqrt(19.62 * hmax));
                return true;
            }

            double k = 50;
            double a = 15;
            double x = 0.48;

            // Guards the divisions by St below. With no area, nothing is recomputed and false is
            // returned.
            if (St == 0) return false;

            // superficie totale pari alla somma di terreno agricolo e aree impermeabili
            if (St != SupAgr + AreeImp)
            {
                csiActionCommand.ShowMessage(component, this, "La superficie totale deve essere pari alla somma di quella agricola e di quella permeabile");
                return true;
            }

            // These are area-weighted sums in m², not coefficients; only their ratio Cp/Cs is
            // used. With the defaults, Cs = 0.9×5000 + 0.2×5000 = 5500 and Cp = 0.9×1000 +
            // 0.2×2000 = 1300.
            double Cs = 0.9 * AreeImp + 0.2 * SupAgr;
            double Cp = 0.9 * SupImp + 0.2 * SupPerm;
            // Fractions of the territorial area. With the defaults, pn = 4000/10000 = 0.4, and pt
            // = 0 while SupT is unset.
            double pt = SupT / St;
            double pn = SupNT / St;

            // 1) volumi di laminazione
            // V = (k Cp ^ 1/(1-x) - aCs+k*(pt+2*pn))  St/10000 
            // k = 50, a = 15, Cs = 0,9 *AreeImp + 0,2Ã—SupristineAree, Cp = 0,9 * AreeImp(post) + 0,2Ã—Aree Permeabili(post), 
            // pt =Superfici territoriali Oggetto di Trasformazione / Superficie Territoriale, 
            // pn = Superfici territoriali Inalterate / Superficie Territoriale, dove "x" è un coefficiente addimensionale costante pari a 0,48 
            setVar("Ws", k * Math.Pow(Cp / Cs, 1 / (1 - x)) - a * pt - k * pn);
            // Ws is per hectare, so St in m² is divided by 10000. Example: Ws = 300 and St = 20000
            // m² give W = 600 m³.
            setVar("W", Ws * St / 10000);
            // The check passes when the design volume is at least the minimum volume.
            setVar("Verifica1", Wo >= W);

            // 2) Verifica portata di scarico
            // qmax viene determinata impostando il tempo di ritorno=50 anni,
            // quindi ricavandone l'intensità di pioggia i=(a/Cn)^1/(1-n)
            // la portata di scarico viene ricavata come Qs[l/s] = Qa × Sf
            // dove Qa è la portata ammissibile riferita alla superficie dell'area di trasformazione 
            if (Qamm > 0 && hmax > 0)
            {
                // Qamm is in l/s per hectare. Example: 10 l/s/ha on 10000 m² gives Qmax = 10 l/s.
                setVar("Qmax", Qamm * St / 10000);
                // per la capacità di convogliamento della rete vedere formula di Chezy in Getto dei liquidi da fori
                // per tubo circolare Qo = 600 * (pi*D^2/4) * sqrt(2gh)
                // dove h è il carico
                double D = 1000 * Qmax / (0.6 * Math.Sqrt(19.62 * hmax));
                // Diameter of a circle with that area. 3763 mm² gives Dmax ≈ 69 mm.
                setVar("Dmax", Math.Sqrt(4 * D / Math.PI));
                // Qo is only refreshed when Do changes. It may be stale if hmax changed
                // afterwards.
                setVar("Verifica2", Qo <= Qmax);

                // nota il diametro massimo dovrà essere inferiore a quello di progetto che si ricaverà dalla tabella di sotto
                // portata ammissibile in scarico in funzione del diametro della condotta e del battente idraulico in centrimetri
                // h in cm
                // https://it.wikipedia.org/wiki/Area_del_cerchio
            }

            // Only runs for sites flagged as significant transformations. Otherwise phi…Verifica3
            // keep their previous stored values.
            if (VerificaSign)
            {
                // 3) Verifica dell'effetto sull'incremento della portata di picco indotto dalle trasformazioni di significativa rilevanza
                // [2616/2011] si distinguono le aree di trasformazione che comportano una variazione dell'indice di permeabilità
                // in modo rilevante.
                // Si utilizzano i metodi della letteratura idrologica per il calcolo delle portate.
                // Progettazione impermeabili
                // Si fa riferimento alle piogge critiche con riduzione di intensità della pioggia in riferimento alla durata
                // solitamente il coefficente è 0,5 
                setVar("phi", Cp / St);
                // this.a is the rainfall-law coefficient property, not the local a = 15 used for
                // Ws. tp is in hours, so hp = a·tp^n is in mm.
                setVar("hp", this.a * Math.Pow(tp, n));
                // hp in mm ÷ 1000 × St in m² gives m³. Example: 40 mm on 10000 m² gives 400 m³.
                setVar("Vp", hp / 1000 * St);
                setVar("Ve", Vp * phi);
                // Qo in l/s ÷ 1000 × tp hours × 3600 gives the m³ discharged during the storm.
                // Example: 20 l/s for 1 h gives 72 m³.
                setVar("Vs", Qo / 1000 * tp * 3600);
                // The basin must store the inflow that the outlet cannot release during the storm.
                // This value can be negative when discharge exceeds inflow.
                setVar("Vlam", Ve - Vs);

                setVar("Verifica3", Wo >= Vlam);
            }

            return true;
        }

        #endregion


        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Superficie territoriale")]
        [Description("Superficie territoriale pari alla somma del terreno agricolo e delle aree impermeabili ")]
        [Category(catGenerale)]
        public double St
        {
            get { return getVarD("St"); }
            set { setVar("St", value); }
        }

        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree impermeabili")]
        [Description("Aree impermeabili")]
        [Category(catStatoAnte)]
        public double AreeImp
        {
            get { return getVarD("AreeImp"); }
            set { setVar("AreeImp", value); }
        }

        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree permeabili")]
        [Description("Aree permeabili")]
        [Category(catStatoAnte)]
        public double SupAgr
        {
            get { return getVarD("SupAgr"); }
            set { setVar("SupAgr", value); }
        }

        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree impermeabili")]
        [Description("Superficie impermeabili\n\rstrade,marciapiedi,pascheggi,piste ciclabili,ecc.")]
        [Category(catStatoPost)]
        public double SupImp
        {
            get { return getVarD("SupImp"); }
            set { setVar("SupImp", value); }
        }

        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree permeabili")]
        [Description("Superficie permeabili\n\rverde,aiule,parchi,ecc.")]
        [Category(catStatoPost)]
        public double SupPerm
        {
            get { return getVarD("SupPerm"); }
            set { setVar("SupPerm", value); }
        }

        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree oggetto di trasformazione")]
        [Description("Terreno oggetto di significative trasformazioni")]
        [Category(catTrasform)]
        public double SupT
        {
            get { return getVarD("SupT"); }
            set { setVar("SupT", value); }
        }

        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Aree inalterate")]
        [Description("Terreno non oggetto di significative trasformazioni")]
        [Category(catTrasform)]
        public double SupNT
        {
            get { return getVarD("SupNT"); }
            set { setVar("SupNT", value); }
        }

        [DisplayName("Volume minimo specifico")]
        [Description("Volume minimo specifico calcolato")]
        [Category(catLaminazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ws
        {
            get { return getVarD("Ws"); }
        }

        [DisplayName("Volume minimo")]
        [Description("Volume minimo calcolato")]
        [Category(catLaminazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double W
        {
            get { return getVarD("W"); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume di progetto")]
        [Description("Volume di progetto")]
        [Category(catLaminazione)]
        public double Wo
        {
            get { return getVarD("Wo"); }
            set { setVar("Wo", value); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica Volume vasca")]
        [Category(catLaminazione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Verifica1
        {
            get { return getVarB("Verifica1"); }
        }

        [SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        [DisplayName("Portata ammissibile")]
        [Description("Portata ammissibile specifica")]
        [Category(catTubo)]
        public double Qamm
        {
            get { return getVarD("Qamm"); }
            set { setVar("Qamm", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Battente massimo")]
        [Description("Battente massimo sul tubo di scarico")]
        [Category(catTubo)]
        public double hmax
        {
            get { return getVarD("hmax"); }
            set { setVar("hmax", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata massima")]
        [Description("Portata massima scaricabile")]
        [Category(catTubo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro massimo")]
        [Description("Diametro massimo da utilizzare per la strozzatura")]
        [Category(catTubo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Dmax
        {
            get { return getVarD("Dmax"); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro di progetto")]
        [Description("Diametro di progetto adottato per la strozzatura\nDeve essere inferiore a quello massimo")]
        [Category(catTubo)]
        public double Do
        {
            get { return getVarD("Do"); }
            set { setVarD("Do", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata scaricata")]
        [Description("Portata scaricata")]
        [Category(catTubo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo
        {
            get { return getVarD("Qo"); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica che la portata scaricata non sia superiore a quella massima scaricabile")]
        [Category(catTubo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Verifica2
        {
            get { return getVarB("Verifica2"); }
        }

        [DisplayName("Trasformazione significativa")]
        [Description("Verifica per trasformazioni significative")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool VerificaSign
        {
            get { return getVarB("VerificaSign"); }
            set { setVarB("VerificaSign", value); }
        }

        [SdM(uSdM.anno, uSdM.anno)]
        [DisplayName("Tempo di ritorno")]
        [Description("Tempo di ritorno")]
        [Category(catPeriodoT)]
        public double Tr
        {
            get { return getVarD("Tr"); }
            set { setVar("Tr", value); }
        }

        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Legge di pioggia coeff.a")]
        [Description("Legge di pioggia coeff.a")]
        [Category(catPeriodoT)]
        public double a
        {
            get { return getVarD("a"); }
            set { setVar("a", value); }
        }

        [DisplayName("Legge di pioggia coeff.n")]
        [Description("Legge di pioggia coeff.n")]
        [Category(catPeriodoT)]
        public double n
        {
            get { return getVarD("n"); }
            set { setVar("n", value); }
        }

        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Durata di pioggia")]
        [Description("Durata di pioggia critica per la verifica")]
        [Category(catPeriodoT)]
        public double tp
        {
            get { return getVarD("tp"); }
            set { setVar("tp", value); }
        }

        [DisplayName("Coeff.di afflusso medio")]
        [Description("Coeff.di afflusso medio dell'area trasformata")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double phi
        {
            get { return getVarD("phi"); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza di pioggia h")]
        [Description("Altezza di pioggia h")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]

        public double hp
        {
            get { return getVarD("hp"); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume piovuto")]
        [Description("Volume piovuto durante la pioggia critica")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vp
        {
            get { return getVarD("Vp"); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume effluente")]
        [Description("Volume che arriva alla vasca")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ve
        {
            get { return getVarD("Ve"); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume scaricato")]
        [Description("Volume scaricato attraverso il tubo")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vs
        {
            get { return getVarD("Vs"); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume da laminare")]
        [Description("Volume da laminare")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vlam
        {
            get { return getVarD("Vlam"); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica Volume da laminare<=Volume di progetto")]
        [Category(catPeriodoT)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Verifica3
        {
            get { return getVarB("Verifica3"); }
        }
    }
}
