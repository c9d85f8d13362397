/*
 * Models a floor bay (type 559) whose properties are read from an assigned typology and from a
 * steel profile typology named by that typology's "profilato" parameter. The typology parameters
 * feed the self-weight per area, the elementary load breakdown, the section dimension arrays and a
 * group of read-only geometry properties, each of which stores the value it computes. The bay's
 * own span comes from its coordinates through geometry.calcDim. The static add factory builds,
 * defaults and registers a new bay. The cross-section drawing outlines a rectangle of that span
 * and height H.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCampoSolaioAcciaio : csiCampoSolaio
    {
        public csiCampoSolaioAcciaio(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Unlike the single-argument constructor used by add, this one runs init right away.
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

        public override string objectName()
        {
            return "CampoSolaioAcciaio";
        }

        public override string objectListName()
        {
            return "CampoSolaioAcciaio";
        }

        public override string getName()
        {
            return Nome;
        }

        public override int csiType()
        {
            return 559;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Adds the placement and coordinate fields to whatever the base class already hides, so
        /// they do not show in the property grid for this bay.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> props = new List<string>(base.getHideProperties());
            props.AddRange(new string[] { "InclX", "InclY", "rotZ", "H", "Piano", "E", "X", "Y", "Z", "XLog", "YLog", "ZLog" });
            return props.ToArray();
        }

        /// <summary>
        /// The unit argument is not used; the span is the first value calcDim returns for the
        /// coordinates at draw mode 0, and 0 when calcDim returns null.
        /// </summary>
        public override double getLuce(uSdM_L u)
        {
            var dims = geometry.calcDim(loadCoords(0));
            if (dims != null) return dims[0];
            return 0;
        }

        /// <summary>
        /// Falls back to 0.2 when there is no typology, no profile, or a spacing that is not
        /// positive. Otherwise the profile weight is multiplied by 9.81, divided by 1000 and then
        /// divided by the spacing in metres: with Peso 20 and trave_It 100 (cm) the spacing is 1
        /// and the result is 0.1962.
        /// </summary>
        public override double getPesoProprio()
        {
            double peso = 0.2;
            double interasse = 0;
            csiTipologia tipo = getTipologia();
            if (Equals(tipo, null)) return peso;
            csiTipologia profilo = component.getTipologia(tipo.getParameterS("profilato"), true);
            if (Equals(profilo, null)) return peso;
            interasse = tipo.getParameter("trave_It") / 100;
            if (interasse > 0) peso = profilo.Peso * 9.81 / 1000d / interasse;
            return peso;
        }

        /// <summary>
        /// Clears the existing elementary loads (type 199) that carry the default link and then
        /// rebuilds the list, so calling it twice does not duplicate rows.
        /// </summary>
        public override void createAnalisiCarichi(string tipo)
        {
            component.clearData(199, "Link", csiCaricoElementare.LinkDefault);
            csiTipologia tipologia = getTipologia();
            csiCaricoElementare.add(component, "pavimentazione", 0.4, csiCaricoElementare.LinkDefault);
            csiCaricoElementare.add(component, "malta di allettamento 2cm a 19kN/mc", 0.38, csiCaricoElementare.LinkDefault);
            if (tipologia != null)
            {
                double tav_h = tipologia.getParameter("tav_h");
                // Tiles and lightweight concrete are added only when the typology gives a positive
                // tav_h. The densities are divided by 100, so tav_h 8 with tav_ps 800 gives 8
                // kN/m³ and a load of 0.08 × 8 = 0.64.
                if (tav_h > 0)
                {
                    double tav_ps = tipologia.getParameter("tav_ps") / 100;
                    double cls_ps = tipologia.getParameter("cls_ps") / 100;
                    csiCaricoElementare.add(component, "tavelloni " + tav_h.ToString() + "cm a " + tav_ps.ToString() + "kN/mc", tav_h / 100 * tav_ps, csiCaricoElementare.LinkDefault);
                    // The concrete layer takes the section width read in uSdM_L.m minus tav_h, and
                    // that layer is added only when the difference is positive.
                    double gapH = tipologia.Forma2D.getLarghezza(uSdM_L.m) - tav_h;
                    if (gapH > 0) csiCaricoElementare.add(component, "cls alleggerito " + gapH.ToString() + "cm a " + cls_ps.ToString() + "kN/mc", gapH / 100 * cls_ps, csiCaricoElementare.LinkDefault);
                }
            }
            csiCaricoElementare.add(component, "intonaco 1.5cm a 19kN/mc", 0.285, csiCaricoElementare.LinkDefault);
        }

        /// <summary>
        /// The array holds typology width, beam spacing, typology length and a 0 placeholder, in
        /// that order.
        /// </summary>
        public override double[] getDimCalcSezione()
        {
            csiTipologia tipo = getTipologia();
            return new double[] {
                tipo.Forma2D.getLarghezza(uSdM_L.m),
                tipo.getParameter("trave_It"),
                tipo.Forma2D.getLunghezza(uSdM_L.m),
                0
            };
        }

        /// <summary>
        /// Uses the profile's own shape rather than the typology's and appends tav_h as a fifth
        /// entry. It returns null when the named profile cannot be found.
        /// </summary>
        public override double[] getDimDrawSezione()
        {
            csiTipologia tipo = getTipologia();
            csiTipologia profilo = component.getTipologia(tipo.getParameterS("profilato"), true);
            if (profilo == null) return null;
            return new double[] {
                profilo.Forma2D.getLarghezza(uSdM_L.m),
                tipo.getParameter("trave_It"),
                profilo.Forma2D.getLunghezza(uSdM_L.m),
                0,
                tipo.getParameter("tav_h")
            };
        }

        /// <summary>
        /// Uses the constructor that skips init. It creates the data row before setDefault writes
        /// into it, then hands the bay to the component.
        /// </summary>
        public static csiCampoSolaioAcciaio add(csiComponent component)
        {
            csiCampoSolaioAcciaio campo = new csiCampoSolaioAcciaio(component);
            campo.createDataRow();
            campo.setDefault();
            component.addNewObject(campo);
            return campo;
        }

        #region Proprietà specifiche

        [DisplayName("Profilato")]
        [Description("Profilato")]
        [Category("C) Geometria")]
        public string Profilato
        {
            // Each property below is read-only: its getter computes the value from the typology
            // and stores it through setVarS or setVarD before returning it.
            get { return setVarS("Profilato", getParamSTipologia("profilato")); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Interasse travi")]
        [Description("Interasse travi")]
        [Category("C) Geometria")]
        public double TraveIt
        {
            get { return setVarD("TraveIt", getParamDTipologia("trave_It")); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Larghezza travi")]
        [Description("Larghezza travi")]
        [Category("C) Geometria")]
        public double TraveB
        {
            // The width comes from the typology's length in metres, while TraveH below reads the
            // typology's width in centimetres.
            get { return setVarD("TraveB", getTipologia().Forma2D.getLunghezza(uSdM_L.m)); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Altezza travi")]
        [Description("Altezza travi")]
        [Category("C) Geometria")]
        public double TraveH
        {
            get { return setVarD("TraveH", getTipologia().Forma2D.getLarghezza(uSdM_L.cm)); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Altezza tavelloni")]
        [Description("Altezza degli eventuali tavelloni")]
        [Category("C) Geometria")]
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

        #endregion

        #region Disegno

        /// <summary>
        /// The tooltip and link tie the drawn shape to this bay's type and ID so the view can
        /// select it.
        /// </summary>
        public override void drawSezioneTrasversale(csiDrawMode mode)
        {
            csiRifInfo rif = getRif();
            double[] dims = geometry.calcDim(loadCoords(mode.drawmode));
            double w = dims[0];
            mode.view.setTooltip(objectName() + Nome);
            mode.view.setLink(csiType(), ID);
            // The pen width is saved here and restored after the polyline, because drawing may
            // change it.
            double penWidth = mode.cadView().getPenWidth();
            mode.cadView().polyline3DStart(csiColor.byLayer, "VUOTO", 4);
            mode.cadView().polyline3DAdd(rif.x + getX(mode.drawmode) + 0, 0, 0);
            mode.cadView().polyline3DAdd(rif.x + getX(mode.drawmode) + w, 0, 0);
            mode.cadView().polyline3DAdd(rif.x + getX(mode.drawmode) + w, H, 0);
            mode.cadView().polyline3DAdd(rif.x + getX(mode.drawmode) + 0, H, 0);
            mode.cadView().polyline3DEnd(true);
            mode.cadView().setPenWidth(penWidth);
        }

        #endregion
    }
}
