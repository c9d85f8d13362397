/*
 * Holds one ultimate-limit-state check point of a steel floor section at span Tratto and abscissa
 * x. fill pulls moment, shear and load from a SolaioInAcciaio result and stores them. It also
 * stores plastic bending and shear resistances computed from the profile's Wply and Avz, the
 * section's fyk and the first material factor, then writes a verdict string. draw marks the point
 * as a small circle in the CAD or graph view. All displayed properties are read-only views over
 * stored variables.
 */
using selbeZa;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiSezioneVerificaSolaioAcciaioSLU : csiObject
    {
        const string catPosizione = "B) Posizione";
        public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component) : base(component)
        {
        }
        public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();    
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();            
        }
        public override string objectName() { return "SezioneVerificaSolaioAcciaioSLU"; }
        public override string objectListName() { return "SezioniVerificaSolaiAcciaioSLU"; }
        public override int csiType() { return (int)OType.otSezioneVerificaSolaioAcciaioSLU; }
        public override int getIcon(int mode)
        {
            return 1103;
        }

        public override int csiParent() { return (int)OType.otSezioneVerificaSolaioAcciaio; }
        public override string[] csiParentRelation() { return new string[] { "Sezione", "Nome" }; }

        public csiSezioneSolaioAcciaio getSezione()
        {
            // The parent section is looked up by the stored Sezione name; if none is found, the
            // current object of that type is used instead.
            csiSezioneSolaioAcciaio sez = (csiSezioneSolaioAcciaio) component.getObject((int)OType.otSezioneVerificaSolaioAcciaio, "Nome", Sezione);
            if (!object.Equals(sez, null))
                return sez;
            return (csiSezioneSolaioAcciaio)component.getCurrentObject2((int)OType.otSezioneVerificaSolaioAcciaio);
        }

        public csiProgettoSolaioAcciaio getProgetto()
        {
            return (csiProgettoSolaioAcciaio)component.getObject((int)csiComponent.eType.Root, 1);
        }

        const string catSezione = "C) Sezione";
        const string catCarichi = "D) Carichi";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
        const string catResistenza = "U) Resistenza";
        const string catVerifica = "V) Verifica";

        public void fill(SolaioInAcciaio solaio,int t, double x)
        {
            csiSezioneSolaioAcciaio sez = getSezione();
            // Nothing is stored when the section or its profile typology is missing, so earlier
            // values remain.
            if (sez == null) return;
            csiTipologia tip = component.getTipologia(sez.Profilato, false);
            if (tip == null) return;

            // Only the first factor returned by getGammaMatSLU is used for both resistances.
            double gamma = sez.getGammaMatSLU()[0];
            double _Wply = tip.getParameter("Wply");
            double _Avz = tip.getParameter("Avz");

            verStruct vsrc=  solaio.getVerificaSLU(t, x);
            if (!object.Equals(vsrc, null))
            {
                setVar("Tratto", t);
                setVar("x", Math.Round(x, 2));
                // The result's section must be a sezStructProfilato, otherwise the cast throws.
                sezStructProfilato sezp = (sezStructProfilato)vsrc.sez;
                setVar("Base", Math.Round(sezp.profilato.getb(), 2));
                setVar("H", Math.Round(sezp.profilato.geth(), 2));
                setVar("Q", Math.Round(solaio.getQ(t), 2));
                setVar("M", Math.Round(vsrc.My, 2));
                setVar("T", Math.Round(vsrc.T, 2));
                // Plastic bending resistance: Wply = 100, fyk = 235 and gamma = 1.05 give
                // 100·1000·235/1.05/1e6 = 22.38.
                setVar("Mrd", _Wply * 1000 * sez.fyk / gamma/1000000);
                // Shear resistance is Avz·fyk·100 divided by gamma·√3, then by 1000: Avz = 10, fyk
                // = 235 and gamma = 1.05 give 235000/1.8187/1000 ≈ 129.22.
                setVar("Vrd", _Avz*(sez.fyk*100)/(gamma*Math.Sqrt(3))/1000);
                string verstring = "";
                // M, T, Mrd and Vrd are read back from the values just stored, so these
                // comparisons must follow the setVar calls. Both failures together give "M>Mrd
                // T>Trd".
                if (M > Mrd)
                    verstring += "M>Mrd";
                if (T > Vrd)
                    verstring += " T>Trd";
                if (verstring.Equals(""))
                    verstring = "sezione verificata";
                setVar("Verifica", verstring);
            }
      }

        public override void draw(csiDrawMode mode)
        {
            component.getDrawObject(mode.view);
            // The current layer is saved and restored at the end, so drawing this point leaves the
            // view's active layer as it was.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);

            string layerName = mode.view.changeLayer(getLayerName(mode));

            if (mode.drawmode == csiDrawMode.csiDrawModeType.run2CAD)
            {
                mode.view.setLink(this.csiType(), ID);
                mode.view.setTooltip("X="+ x.ToString("0.##"));
                // In CAD mode the point is a circle of radius 1 at (x, 0).
                mode.cadView().addCircle (this.x, 0, 1);
            }
            else if (mode.drawmode == csiDrawMode.csiDrawModeType.run2UI)
            {
            }
            else if (mode.drawmode == csiDrawMode.csiDrawModeType.run2Graph)
            {
                // In graph mode a point is drawn only when child objects are shown. Its abscissa
                // is scaled by 100, and the tooltip adds M and T.
                if (mode.bShowChildreen == true)
                {
                    mode.view.setLink(this.csiType(), ID);
                    mode.view.setTooltip("X=" + ExtStrings.ToString(x, 2) + " M=" + ExtStrings.ToString(M, 2) +" T=" + ExtStrings.ToString(T,2));
                    mode.cadView().addCircle(this.x*100, 0, 1);
                }
            }
            mode.view.changeLayer(layerName);
        }


        [Browsable(false), Description("Sezione"), Position(1, -1), RefKey(2, "Sezione.Nome")]
        public string Sezione { get { return getVarS("Sezione"); } }
        [Category(catPosizione), Description("Tratto"), SdM(uSdM.m, uSdM.inch)]
        public int Tratto { get { return getVarI("Tratto"); } }
        [Category(catPosizione), Description("Ascissa parziale del tratto"), SdM(uSdM.m, uSdM.inch)]
        public double x { get { return getVarD("x"); } }

        [Category(catSezione), Description("Base della sezione di verifica"), SdM(uSdM.cm, uSdM.inch)]
        public double Base { get { return getVarD("Base"); } }
        [Category(catSezione), Description("Altezza totale della sezione di verifica"), SdM(uSdM.cm, uSdM.inch)]
        public double H { get { return getVarD("H"); } }

        [Category(catCarichi), Description("Carico distribuito"), SdM(uSdM.kN_mq, uSdM.kN_mq)]
        public double Q { get { return getVarD("Q"); } }

        [Category(catSollecitazioni), Description("Momento flettente del calcolo elastico"), SdM(uSdM.kNm, uSdM.kNm)]
        public double M { get { return getVarD("M"); } }
        [Category(catSollecitazioni), Description("Taglio di calcolo elastico"), SdM(uSdM.kN, uSdM.kN)]
        public double T { get { return getVarD("T"); } }


        [Category(catResistenza), DisplayName("Mrd"), Description("Resistenza di calcolo a flessione"), SdM(uSdM.N_mmq, uSdM.N_mmq),TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mrd { get { return getVarD("Mrd"); } }
        [Category(catResistenza), DisplayName("Vrd"), Description("Resistenza di calcolo a taglio"), SdM(uSdM.N_mmq, uSdM.N_mmq), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vrd { get { return getVarD("Vrd"); } }

        [Category(catVerifica), Description("Verifica sigma<=fmt tau<=fvd")]
        public string Verifica { get { return getVarS("Verifica"); } }


    }
}
