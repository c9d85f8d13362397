/*
 * Checks stormwater hydraulic invariance for a transformed area. From the before and after
 * surfaces it works out a minimum detention volume, sizes a throttled outlet pipe and, when
 * VerificaSign is set, checks a rainfall-based volume. Every value lives in the base object's
 * named variable store through getVarD/setVar, and the output properties have no setters, so only
 * recalc writes them. recalc takes a property name: "St" only toggles VerificaSign, "Do" only
 * recomputes the outlet flow Qo, and any other name reruns the whole chain. VerificaSign also
 * picks the edit template and which properties are hidden.
 */
using selbeZa.CAD.Mono;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixCalcInvarianza : zenlelixCalcObject
    {
        /// <summary>
        /// The letter prefixes make the property groups come out in A to G order when categories
        /// are sorted by name.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catStatoAnte = "B) Stato ante operam";
        public const string catStatoPost = "C) Stato post operam";
        public const string catTrasform = "D) Indici di trasformazione area";
        public const string catLaminazione = "E) Vasca di laminazione";
        public const string catTubo = "F) Tubazione di scarico";
        public const string catPeriodoT = "G) Verifica per trasformazioni significative";

        public zenlelixCalcInvarianza(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixCalcInvarianza(zenlelixComponent component, int index) : base(component, index)
        {
        }
        /// <summary>
        /// This is the only constructor that runs init, and only when bInit is true; the other two
        /// leave the variable store as the base constructor sets it.
        /// </summary>
        public zenlelixCalcInvarianza(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // Seeds this instance from the object the component returns for this type, then gives
            // it the next free name. The zero checks below fill only the fields that are still
            // zero after that copy.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
            // The defaults are consistent: St 10000 equals SupAgr 5000 plus AreeImp 5000, so the
            // total-area check in recalc passes. SupT, Wo, hmax and Do get no default and stay 0.
            if (St == 0) setVar("St", 10000);
            if (SupAgr == 0) setVar("SupAgr", 5000);
            if (AreeImp == 0) setVar("AreeImp", 5000);
            if (SupImp == 0) setVar("SupImp", 1000);
            if (SupPerm == 0) setVar("SupPerm", 2000);
            if (SupNT == 0) setVar("SupNT", 4000);
            if (Qamm == 0) setVar("Qamm", 10);
        }
        public override string objectName()
        {
            return "CalcInvarianza";
        }
        public override int zenlelixType()
        {
            return 3270;
        }
        public override int getIcon(int mode)
        {
            return 1166;
        }
        public override string getDataEditTemplate(int mode)
        {
            string tmp = component.getDataEditTemplateFilename(this, mode);
            // An empty filename is returned unchanged. Otherwise the suffix "_1" selects the
            // simple layout and "_2" the layout that also shows the significant-transformation
            // group.
            if (!tmp.Equals(""))
            {
                if (!VerificaSign)
                    tmp = ExtPath.AppendTo(tmp, "_1");
                else
                    tmp = ExtPath.AppendTo(tmp, "_2");
            }
            return tmp;
        }
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // Names are validated only on insert. A duplicate name is reported before an empty
            // one.
            if (mode == zenlelixObject.checkMode.insert)
            {
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                    return zenlelixCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals(""))
                    return zenlelixCheck.getFalse("Nome non assegnato");
                zenlelixCheck.getTrue();
            }
            return zenlelixCheck.getTrue();
        }
        public override string[] getHideProperties()
        {
            List<string> hides = new List<string>(base.getHideProperties());
            // The base hide list is kept, and the inputs and results of the
            // significant-transformation check are added to it while VerificaSign is false.
            if (!VerificaSign)
                hides.AddRange(new string[] { "Tr", "a", "n", "tp", "phi", "hp", "Vp", "Ve", "Vs", "Vlam", "Verifica3" });
            return hides.ToArray();
        }
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;St;Verificato";
            }
            return ac;
        }
        public override bool recalc(string name)
        {
            // A change to St only sets VerificaSign, with a strict threshold: St 10000 gives false
            // and St 10001 gives true. It returns before any volume is recomputed.
            if (name.Equals("St"))
            {
                VerificaSign = St > 10000;
                return true;
            }
            if (name.Equals("Do"))
            {
                // Qo in L/s is 600 times the pipe area (Do in mm converted to m) times
                // sqrt(19.62·hmax). For example, Do 100 and hmax 1 give 600 × 0.007854 × 4.429 ≈
                // 20.9. Verifica2 is not refreshed here; it uses this Qo on the next full recalc.
                setVar("Qo", 600 * (Math.PI * Math.Pow(Do / 1000, 2) / 4) * Math.Sqrt(19.62 * hmax));
                return true;
            }
            // These fixed coefficients are used only in the Ws formula below.
            double dNaturalita = 50;
            double dKimp = 15;
            double dECprev = 0.48;
            // Returning here keeps the divisions by St below from dividing by zero.
            if (St == 0) return false;
            // This is an exact floating-point comparison. On a mismatch it shows the message and
            // returns true without touching any output, so the previous results stay stored.
            if (St != (SupAgr + AreeImp))
            {
                zenlelixActionCommand.ShowMessage(component, this, "La superficie totale deve essere pari alla somma di quella agricola e di quella permeabile");
                return true;
            }
            // Weighted surfaces for the before and after states, using 0.9 for impervious and 0.2
            // for pervious area. With the defaults, dSmpIMP = 4500 + 1000 = 5500 and dSmpPR = 900
            // + 400 = 1300.
            double dSmpIMP = 0.9 * AreeImp + 0.2 * SupAgr;
            double dSmpPR = 0.9 * SupImp + 0.2 * SupPerm;
            // Fractions of the total area. With the defaults, dST100 is 0 because SupT has no
            // default, and dSTinalt = 4000/10000 = 0.4.
            double dST100 = SupT / St;
            double dSTinalt = SupNT / St;

            {
                // The order matters because W reads the Ws just stored and Verifica1 reads that W.
                // With the defaults, 50 × (1300/5500)^(1/0.52) ≈ 3.12, and subtracting 15 × 0 and
                // 50 × 0.4 gives Ws ≈ −16.9. Since St is 10000, W has the same value.
                setVar("Ws", dNaturalita * Math.Pow(dSmpPR / dSmpIMP, 1 / (1 - dECprev)) - dKimp * dST100 - dNaturalita * dSTinalt);
                setVar("W", Ws * St / 10000);
                setVar("Verifica1", Wo >= W);
            }
            // Outlet sizing runs only when both inputs are positive; hmax has no default, so it is
            // skipped until hmax is set. Qmax = Qamm·St/10000; with Qamm 10 and St 10000 that is
            // 10 L/s. With hmax 1, the required area is 10000/(0.6 × 4.429) ≈ 3763 mm², so Dmax ≈
            // 69.2 mm.
            if (Qamm > 0 && hmax > 0)
            {
                setVar("Qmax", Qamm * St / 10000);
                double dAreaReq = ((1000 * Qmax) / (0.6 * Math.Sqrt(19.62 * hmax)));
                setVar("Dmax", Math.Sqrt(4 * dAreaReq / Math.PI));
                setVar("Verifica2", Qo <= Qmax);
            }
            // Each step reads the value stored just before it, so the order matters. phi is
            // dSmpPR/St. hp = a·tp^n is in mm, and Vp converts it to m³ over St. Vs converts Qo
            // from L/s to m³ over tp hours, which is why it is multiplied by 3600. For example, a
            // 60, n 0.5 and tp 1 give hp = 60 mm.
            if (VerificaSign)
            {
                setVar("phi", dSmpPR / St);
                setVar("hp", a * Math.Pow(tp, n));
                setVar("Vp", (hp / 1000) * St);
                setVar("Ve", Vp * phi);
                setVar("Vs", (Qo / 1000) * tp * 3600);
                setVar("Vlam", Ve - Vs);
                setVar("Verifica3", Wo >= Vlam);
            }
            return true;
        }
        #region Properties
        [SdM(uSdM.mq, uSdM.ftsq), DisplayName("Superficie territoriale"), Description("Superficie territoriale pari alla somma del terreno agricolo e delle aree impermeabili "), Category(catGenerale)]
        public double St { get { return getVarD("St"); } set { setVar("St", value); } }
        [SdM(uSdM.mq, uSdM.ftsq), DisplayName("Aree impermeabili"), Description("Aree impermeabili"), Category(catStatoAnte)]
        public double AreeImp { get { return getVarD("AreeImp"); } set { setVar("AreeImp", value); } }
        [SdM(uSdM.mq, uSdM.ftsq), DisplayName("Aree permeabili"), Description("Aree permeabili"), Category(catStatoAnte)]
        public double SupAgr { get { return getVarD("SupAgr"); } set { setVar("SupAgr", value); } }
        [SdM(uSdM.mq, uSdM.ftsq), DisplayName("Aree impermeabili"), Description("Superficie impermeabili\n\rstrade,marciapiedi,pascheggi,piste ciclabili,ecc."), Category(catStatoPost)]
        public double SupImp { get { return getVarD("SupImp"); } set { setVar("SupImp", value); } }
        [SdM(uSdM.mq, uSdM.ftsq), DisplayName("Aree permeabili"), Description("Superficie permeabili\n\rverde,aiule,parchi,ecc."), Category(catStatoPost)]
        public double SupPerm { get { return getVarD("SupPerm"); } set { setVar("SupPerm", value); } }
        [SdM(uSdM.mq, uSdM.ftsq), DisplayName("Aree oggetto di trasformazione"), Description("Terreno oggetto di significative trasformazioni"), Category(catTrasform)]
        public double SupT { get { return getVarD("SupT"); } set { setVar("SupT", value); } }
        [SdM(uSdM.mq, uSdM.ftsq), DisplayName("Aree inalterate"), Description("Terreno non oggetto di significative trasformazioni"), Category(catTrasform)]
        public double SupNT { get { return getVarD("SupNT"); } set { setVar("SupNT", value); } }

        /// <summary>
        /// The calculated properties from here on have no setter and change only when recalc stores
        /// them.
        /// </summary>
        [DisplayName("Volume minimo specifico"), Description("Volume minimo specifico calcolato"), Category(catLaminazione), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ws { get { return getVarD("Ws"); } }
        [DisplayName("Volume minimo"), Description("Volume minimo calcolato"), Category(catLaminazione), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double W { get { return getVarD("W"); } }
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume di progetto"), Description("Volume di progetto"), Category(catLaminazione)]
        public double Wo { get { return getVarD("Wo"); } set { setVar("Wo", value); } }
        [DisplayName("Verifica"), Description("Verifica Volume vasca"), Category(catLaminazione), TypeConverter(typeof(edsBooleanConverter))]
        public bool Verifica1 { get { return getVarB("Verifica1"); } }

        [SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha), DisplayName("Portata ammissibile"), Description("Portata ammissibile specifica"), Category(catTubo)]
        public double Qamm { get { return getVarD("Qamm"); } set { setVar("Qamm", value); } }
        [SdM(uSdM.m, uSdM.ft), DisplayName("Battente massimo"), Description("Battente massimo sul tubo di scarico"), Category(catTubo)]
        public double hmax { get { return getVarD("hmax"); } set { setVar("hmax", value); } }
        [SdM(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Portata massima"), Description("Portata massima scaricabile"), Category(catTubo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax { get { return getVarD("Qmax"); } }
        [SdM(uSdM.mm, uSdM.mm), DisplayName("Diametro massimo"), Description("Diametro massimo da utilizzare per la strozzatura"), Category(catTubo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Dmax { get { return getVarD("Dmax"); } }
        [SdM(uSdM.mm, uSdM.mm), DisplayName("Diametro di progetto"), Description("Diametro di progetto adottato per la strozzatura\nDeve essere inferiore a quello massimo"), Category(catTubo)]
        public double Do { get { return getVarD("Do"); } set { setVarD("Do", value); } }
        [SdM(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Portata scaricata"), Description("Portata scaricata"), Category(catTubo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo { get { return getVarD("Qo"); } }
        [DisplayName("Verifica"), Description("Verifica che la portata scaricata non sia superiore a quella massima scaricabile"), Category(catTubo), TypeConverter(typeof(edsBooleanConverter))]
        public bool Verifica2 { get { return getVarB("Verifica2"); } }

        #region Periodo ritorno
        /// <summary>
        /// Besides being edited directly, this is overwritten from St whenever recalc is called
        /// with "St".
        /// </summary>
        [DisplayName("Trasformazione significativa"), Description("Verifica per trasformazioni significative"), Category(catGenerale), TypeConverter(typeof(edsBooleanConverter))]
        public bool VerificaSign { get { return getVarB("VerificaSign"); } set { setVarB("VerificaSign", value); } }

        [SdM(uSdM.anno, uSdM.anno), DisplayName("Tempo di ritorno"), Description("Tempo di ritorno"), Category(catPeriodoT)]
        public double Tr { get { return getVarD("Tr"); } set { setVar("Tr", value); } }
        [SdM(uSdM.mm_h, uSdM.mm_h), DisplayName("Legge di pioggia coeff.a"), Description("Legge di pioggia coeff.a"), Category(catPeriodoT)]
        public double a { get { return getVarD("a"); } set { setVar("a", value); } }
        [DisplayName("Legge di pioggia coeff.n"), Description("Legge di pioggia coeff.n"), Category(catPeriodoT)]
        public double n { get { return getVarD("n"); } set { setVar("n", value); } }       
        [SdM(uSdM.ore, uSdM.ore), DisplayName("Durata di pioggia"), Description("Durata di pioggia critica per la verifica"), Category(catPeriodoT)]
        public double tp { get { return getVarD("tp"); } set { setVar("tp", value); } }
        [DisplayName("Coeff.di afflusso medio"), Description("Coeff.di afflusso medio dell'area trasformata"), Category(catPeriodoT), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double phi { get { return getVarD("phi"); } }
        [SdM(uSdM.mm, uSdM.mm), DisplayName("Altezza di pioggia h"), Description("Altezza di pioggia h"), Category(catPeriodoT), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hp { get { return getVarD("hp"); } }
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume piovuto"), Description("Volume piovuto durante la pioggia critica"), Category(catPeriodoT), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vp { get { return getVarD("Vp"); } }
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume effluente"), Description("Volume che arriva alla vasca"), Category(catPeriodoT), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ve { get { return getVarD("Ve"); } }
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume scaricato"), Description("Volume scaricato attraverso il tubo"), Category(catPeriodoT), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vs { get { return getVarD("Vs"); } }
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume da laminare"), Description("Volume da laminare"), Category(catPeriodoT), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vlam { get { return getVarD("Vlam"); } }
        [DisplayName("Verifica"), Description("Verifica Volume da laminare<=Volume di progetto"), Category(catPeriodoT), TypeConverter(typeof(edsBooleanConverter))]
        public bool Verifica3 { get { return getVarB("Verifica3"); } }
        #endregion

        #endregion
    }
}
