/*
 * Models a slab field whose joist-and-infill layout comes from the parameters of its linked
 * tipologia (It, Lt, Ht, Hc). getPesoProprio, getDimCalcSezione, the geometry properties and
 * drawSezioneTrasversale all read from getTipologia. getLuce and the section drawing take the span
 * from the first dimension that geometry.calcDim derives from the stored coordinates. init fills
 * the shared list of lattice girders, and find lets the user pick one from the category
 * 'Materiali.solai.tralicci'. New fields are built through add, which creates the data row before
 * setDefault writes into it and only then registers the object.
 */
using System;

namespace selbeZa
{
    public class csiCampoSolaioLC : csiCampoSolaio
    {
        /// <summary>
        /// Static, so one list is shared by every instance; each init passes the current list back
        /// to fillStringList to be refilled.
        /// </summary>
        public static string[] _ListofTralicci = null;

        /// <summary>
        /// Unlike the indexed overloads, this one does not call init; add uses it and creates the
        /// data row itself.
        /// </summary>
        public csiCampoSolaioLC(csiComponent component) : base(component) { }

        public csiCampoSolaioLC(csiComponent component, int index) : base(component, index) { init(); }

        public csiCampoSolaioLC(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) { init(); } }

        public override void setDefault()
        {
            base.setDefault();
            this.Stile = "CampoSolaioLC";
        }

        public override void init()
        {
            base.init();
            _ListofTralicci = component.fillStringList(_ListofTralicci, 208, "Nome", "Categoria", "Tralicci", true);
        }

        public override string objectName()
        {
            return ("CampoSolaioLC");
        }

        public override string objectListName()
        {
            return ("CampiSolaioLC");
        }

        public override string getName()
        {
            return (this.Nome);
        }

        public override int csiType()
        {
            return 556;
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Traliccio"))
            {
                csiTipologia selected = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this,
                                                                            "Seleziona tipologia", 208, "Categoria='Materiali.solai.tralicci'", true, component.getCmpArchivio("tipologie"), false);
                if (selected != null)
                {
                    return (selected.Nome);
                }
                return ("");
            }
            return (base.find(sender, varname, value));
        }

        /// <summary>
        /// Returns the first calculated dimension, divided by 100 for metres, so 450 gives 4.5 in m
        /// and stays 450 for any other unit; 0 when calcDim yields null.
        /// </summary>
        public override double getLuce(uSdM_L u)
        {
            double[] dims = geometry.calcDim(this.loadCoords(0));
            if (dims != null)
            {
                if (u == uSdM_L.m)
                    return (dims[0] / 100.0);
                return (dims[0]);
            }
            return (0.0);
        }

        /// <summary>
        /// Self-weight from the tipologia values, converted by /100: It=50, Lt=10, Ht=20, Hc=4 give
        /// b=0.5, bo=0.1, hcan=0.4, pbp=2, pvot=2*0.64=1.28, psol=0.04*25=1.0, ptra=2*0.02*25=1.0,
        /// total 3.28. Returns 0 without a tipologia, and an interaxis of 0 is replaced by 0.5.
        /// </summary>
        public override double getPesoProprio()
        {
            double peso = 0;
            double ydouble = 8.0;
            double yconcrete = 25.0;

            csiTipologia tip = this.getTipologia();
            if (Equals(tip, null))
            {
                return (peso);
            }
            double b = tip.getParameter("It") / 100.0;
            double bo = tip.getParameter("Lt") / 100.0;
            double Ht = tip.getParameter("Ht") / 100.0;
            double Hc = tip.getParameter("Hc") / 100.0;
            if (b == 0) b = 0.5;

            // hcan is the gap between joists and divides pvot, so It must exceed Lt; equal values
            // make it zero and the double division gives a non-finite result instead of throwing.
            double hcan = b - bo;
            double pbp = 1.0 / b;
            double pvot = (1.0 - pbp * bo) / hcan * ((1.0 * hcan * Ht) * ydouble);
            double psol = 1.0 * Hc * yconcrete;
            double ptra = pbp * (1.0 * bo * Ht) * yconcrete;


            peso = pvot + psol + ptra;
            return (peso);
        }

        public override void createAnalisiCarichi(string tipo)
        {
            // clearData gets the same LinkDefault link that the three add calls use, and then the
            // fixed loads are added; the two layer weights are thickness times 19, 0.02*19=0.38
            // and 0.015*19=0.285.
            component.clearData(199, "Link", csiCaricoElementare.LinkDefault);

            csiTipologia tip = this.getTipologia();

            csiCaricoElementare.add(component, "pavimentazione", 0.4, csiCaricoElementare.LinkDefault);
            csiCaricoElementare.add(component, "malta di allettamento 2cm a 19kN/mc", 0.38, csiCaricoElementare.LinkDefault);
            csiCaricoElementare.add(component, "intonaco 1.5cm a 19kN/mc", 0.285, csiCaricoElementare.LinkDefault);
        }

        /// <summary>
        /// Returns Ht, It, Lt, Hc in that order, in the tipologia's own units, without the /100
        /// conversion used by getPesoProprio.
        /// </summary>
        public override double[] getDimCalcSezione()
        {
            csiTipologia tip = this.getTipologia();
            double[] dimsec = new double[]{tip.getParameter("Ht"),
                                          tip.getParameter("It"),
                                          tip.getParameter("Lt"),
                                          tip.getParameter("Hc")
                                         };
            return (dimsec);
        }

        public static csiCampoSolaioLC add(csiComponent component)
        {
            csiCampoSolaioLC campo = new csiCampoSolaioLC(component);
            campo.createDataRow();
            campo.setDefault();
            component.addNewObject(campo);
            return (campo);
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Interasse travetto")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double B { get { return (this.getTipologia().getParameter("It")); } }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Larghezza travetto")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double bo { get { return (this.getTipologia().getParameter("Lt")); } }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Altezza soletta/cappa")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hs { get { return (this.getTipologia().getParameter("Hc")); } }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Traliccio")]
        [System.ComponentModel.Category("F) Armature")]
        public string Traliccio { get { return (this.getVarS("Traliccio")); } set { this.setVar("Traliccio", value); } }


        /// <summary>
        /// The span comes from calcDim on the coordinates for the current draw mode, and every x is
        /// offset by the reference x of the object's floor plus getX.
        /// </summary>
        public override void drawSezioneTrasversale(csiDrawMode mode)
        {
            csiRifInfo rif = this.getRif(this.getObjPiano());
            double[] dims = geometry.calcDim(this.loadCoords(mode.drawmode));
            double luce = dims[0];

            mode.view.setTooltip(this.objectName() + this.Nome);
            mode.view.setLink(this.csiType(), this.ID);

            double w;
            w = mode.cadView().getPenWidth();

            // Closed outline of the whole section, from x=0 to luce and from y=0 to H.
            mode.cadView().polyline3DStart(csiColor.byLayer, "VUOTO", 4);
            mode.cadView().polyline3DAdd(rif.x + this.getX(mode.drawmode) + 0, 0, 0);
            mode.cadView().polyline3DAdd(rif.x + this.getX(mode.drawmode) + luce, 0, 0);
            mode.cadView().polyline3DAdd(rif.x + this.getX(mode.drawmode) + luce, this.H, 0);
            mode.cadView().polyline3DAdd(rif.x + this.getX(mode.drawmode) + 0, this.H, 0);
            mode.cadView().polyline3DEnd(true);

            // The pen width read before the outline is written back after it.
            mode.cadView().setPenWidth(w);

            double Lp;
            double Hp;
            Lp = this.B - this.bo;
            Hp = this.H - this.Hs;
            double ripetizioni;
            // One void rectangle is drawn per full interaxis, because the loop runs while i is at
            // most luce/B: luce 470 and B 50 give 9.4 and so 9 rectangles, each B-bo wide and H-Hs
            // high at x=(i-1)*B.
            ripetizioni = (luce) / this.B;
            for (int i = 1; i <= ripetizioni; i++)
            {
                mode.cadView().addRectangle(csiColor.byLayer, "//", rif.x + this.getX(mode.drawmode) + (i - 1) * this.B, 0, Lp, Hp, 0);
            }

        }
    }
}
