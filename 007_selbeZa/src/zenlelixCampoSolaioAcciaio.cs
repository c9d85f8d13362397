/*
 * Describes a steel-beam floor field in terms of the typology assigned to it and that typology's
 * "profilato" profile. The read-only properties read typology parameters or shape sizes and store
 * them through setVarS or setVarD. getPesoProprio derives self weight from the profile weight and
 * the beam spacing, and createAnalisiCarichi rebuilds the standard permanent-load list. It adds a
 * tile load, plus a concrete-fill load when there is room for it, only when the typology has
 * tav_h. getDimCalcSezione and getDimDrawSezione feed section sizes to calculation and drawing,
 * and drawSezioneTrasversale outlines the field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCampoSolaioAcciaio : csiCampoSolaio
    {
        #region Costruttore, inizializzazione, descrizione
        public csiCampoSolaioAcciaio(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Unlike the one-argument form used by add, this constructor always runs init.
        /// </summary>
        public csiCampoSolaioAcciaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCampoSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index)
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
        public override string objectName() { return "CampoSolaioAcciaio"; }
        public override string objectListName() { return "CampoSolaioAcciaio"; }
        public override string getName()
        {
            return Nome;
        }
        public override int csiType() { return 559; }
        public override bool isSingle() { return true; }
        #endregion

        #region Proprietà campo solaio in acciaio
        /// <summary>
        /// Adds the position, inclination, height and storey fields to the base hidden list, so the
        /// grid does not show them for this field type.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hideProperties = new List<string>(base.getHideProperties());
            hideProperties.AddRange(new string[] { "InclX", "InclY", "rotZ", "H", "Piano", "E", "X", "Y", "Z", "XLog", "YLog", "ZLog" });
            return hideProperties.ToArray();
        }
        [DisplayName("Profilato")]
        [Description("Profilato")]
        [Category("C) Geometria")]
        public string Profilato
        {
            get { return setVarS("Profilato", getParamSTipologia("profilato")); }
        }
        [DisplayName("Interasse travi")]
        [Description("Interasse travi")]
        [Category("C) Geometria")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double TraveIt
        {
            get { return setVarD("TraveIt", getParamDTipologia("trave_It")); }
        }
        [DisplayName("Larghezza travi")]
        [Description("Larghezza travi")]
        [Category("C) Geometria")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double TraveB
        {
            get { return setVarD("TraveB", getTipologia().Forma2D.getLunghezza(uSdM_L.m)); }
        }
        [DisplayName("Altezza travi")]
        [Description("Altezza travi")]
        [Category("C) Geometria")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double TraveH
        {
            get { return setVarD("TraveH", getTipologia().Forma2D.getLarghezza(uSdM_L.cm)); }
        }
        [DisplayName("Altezza tavelloni")]
        [Description("Altezza degli eventuali tavelloni")]
        [Category("C) Geometria")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double tav_h
        {
            get { return setVarD("tav_h", getParamDTipologia("tav_h")); }
        }
        [DisplayName("Peso specifico tavelloni")]
        [Description("Peso specifico eventuali tavelloni")]
        [Category("C) Geometria")]
        public double tav_ps
        {
            get { return setVarD("tav_ps", getParamDTipologia("tav_ps")); }
        }
        [DisplayName("Peso specifico calcestruzzo")]
        [Description("Peso specifico eventuale calcestruzzo")]
        [Category("C) Geometria")]
        public double cls_ps
        {
            get { return setVarD("cls_ps", getParamDTipologia("cls_ps")); }
        }
        public override double getLuce(uSdM_L u)
        {
            // The span is the first value calcDim gives for coordinate set 0, or 0 when calcDim
            // returns null.
            double[] dim = geometry.calcDim(loadCoords(0));
            if (dim != null) return dim[0];
            else return 0.0;
        }
        /// <summary>
        /// Returns the fallback 0.2 when there is no typology, no profile is found, or the spacing
        /// is not positive. Otherwise it is the profile weight times 9.81 / 1000, divided by the
        /// spacing in metres. Example: Peso 20 and trave_It 80 give It 0.8 and 20 × 9.81 / 1000 /
        /// 0.8 ≈ 0.245.
        /// </summary>
        public override double getPesoProprio()
        {
            double peso = 0.2;
            double It = 0.0;
            csiTipologia tip = getTipologia();
            if (object.Equals(tip, null)) return peso;
            csiTipologia prof = component.getTipologia(tip.getParameterS("profilato"), true);
            if (object.Equals(prof, null)) return peso;
            It = tip.getParameter("trave_It") / 100; // cm to m
            if (It > 0.0) peso = prof.Peso*9.81/1000 / It; // kg/m to kN/m
            return peso;
        }
        /// <summary>
        /// Rows of type 199 linked to LinkDefault are cleared first, so repeated calls do not pile
        /// up loads. Pavement (0.40), bedding mortar (2 × 19 / 100 = 0.38) and plaster (1.5 × 19 /
        /// 100 = 0.285) are always added. The layer loads depend on the typology.
        /// </summary>
        public override void createAnalisiCarichi(string tipo) 
        {
            // carichi portanti
            component.clearData(199, "Link", csiCaricoElementare.LinkDefault);
            // carichi permanenti
            csiTipologia tip = getTipologia();
            // pavimentazione
            csiCaricoElementare.add(component, "pavimentazione", 0.40, csiCaricoElementare.LinkDefault);
            // malta di allettamento
            csiCaricoElementare.add(component, "malta di allettamento 2cm a 19kN/mc", 0.38, csiCaricoElementare.LinkDefault);
            // su tavellonature in laterizio
            if (tip != null)
            {
                double tav_h = tip.getParameter("tav_h");
                // Tiles are added only for a positive tav_h, with load tav_h / 100 × tav_ps.
                // Example: tav_h 4 and a tav_ps parameter of 800 give 8, then 0.32.
                if (tav_h > 0.0)
                {
                    double tav_ps = tip.getParameter("tav_ps") / 100; ;
                    double cls_ps = tip.getParameter("cls_ps") / 100; ;
                    // tavelloni
                    csiCaricoElementare.add(component, "tavelloni " + tav_h.ToString() + "cm a " + tav_ps.ToString() + "kN/mc", tav_h / 100.0 * tav_ps, csiCaricoElementare.LinkDefault);
                    // The fill depth is the typology width in metres minus tav_h, and only a
                    // positive result adds a concrete layer.
                    double cls_h = tip.Forma2D.getLarghezza(uSdM_L.m) - tav_h;
                    if (cls_h > 0.0)
                    {
                        // cls alleggerito
                        csiCaricoElementare.add(component, "cls alleggerito " + cls_h.ToString() + "cm a " + cls_ps.ToString() + "kN/mc", cls_h / 100.0 * cls_ps, csiCaricoElementare.LinkDefault);
                    }
                }
            }
            // intonaco
            csiCaricoElementare.add(component, "intonaco 1.5cm a 19kN/mc", 0.285, csiCaricoElementare.LinkDefault);
        }
        /// <summary>
        /// Returns width, spacing, length and 0, with the sizes taken from the typology's own shape
        /// in metres.
        /// </summary>
        public override double[] getDimCalcSezione()
        {
            csiTipologia tip = getTipologia();
            return new double[] { tip.Forma2D.getLarghezza(uSdM_L.m), tip.getParameter("trave_It"), tip.Forma2D.getLunghezza(uSdM_L.m), 0.0 };
        }
        /// <summary>
        /// Uses the same order as getDimCalcSezione, but takes the sizes from the profile's shape
        /// and adds tav_h as a fifth entry. Returns null when the profile typology is not found.
        /// </summary>
        public override double[] getDimDrawSezione()
        {
            csiTipologia tip = getTipologia();
            csiTipologia prof = component.getTipologia(tip.getParameterS("profilato"), true);
            if (prof == null) return null;
            return new double[] { prof.Forma2D.getLarghezza(uSdM_L.m), tip.getParameter("trave_It"), prof.Forma2D.getLunghezza(uSdM_L.m), 0.0, tip.getParameter("tav_h") };
        }
        #endregion
        /// <summary>
        /// Builds the field without init, creates its row before setDefault writes into it, and
        /// then hands it to the component.
        /// </summary>
        public static csiCampoSolaioAcciaio add(csiComponent component)
        {
            csiCampoSolaioAcciaio elm = new csiCampoSolaioAcciaio(component);
            elm.createDataRow();
            elm.setDefault();
            component.addNewObject(elm);
            return elm;
        }
        #region Disegni
        /// <summary>
        /// Draws a closed rectangle on layer "VUOTO" with style 4, from x to x + L and from height
        /// 0 to H, shifted by the reference x. The pen width is saved beforehand and restored
        /// afterwards.
        /// </summary>
        public override void drawSezioneTrasversale(csiDrawMode mode)
        {
            csiRifInfo rif = getRif();
            double L = geometry.calcDim(loadCoords(mode.drawmode))[0];
            mode.view.setTooltip(objectName() + Nome);
            mode.view.setLink(csiType(), ID);
            // space = 4, dashed = 2, continua = 1
            double pen_w = mode.cadView().getPenWidth();
            mode.cadView().polyline3DStart(csiColor.byLayer, "VUOTO", 4);
            mode.cadView().polyline3DAdd(rif.x + getX(mode.drawmode) + 0.0, 0.0, 0.0);
            mode.cadView().polyline3DAdd(rif.x + getX(mode.drawmode) + L, 0.0, 0.0);
            mode.cadView().polyline3DAdd(rif.x + getX(mode.drawmode) + L, H, 0.0);
            mode.cadView().polyline3DAdd(rif.x + getX(mode.drawmode) + 0.0, H, 0.0);
            mode.cadView().polyline3DEnd(true);
            mode.cadView().setPenWidth(pen_w);
        } 
        #endregion
    }
}
