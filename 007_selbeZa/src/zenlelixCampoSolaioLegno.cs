/*
 * Models a timber floor bay for the host object framework. The constructors optionally run init,
 * and the overrides supply the type code, names and the list of properties hidden in the grid. The
 * remaining methods read the assigned tipologia to give the self weight, the section dimensions,
 * the default elementary loads and a cross-section drawing. Geometry comes from geometry.calcDim
 * over loadCoords, and its first value serves as the span both in getLuce and in the drawing. The
 * Geometria properties each take their value from a tipologia parameter through setVarD, so they
 * follow whichever tipologia is assigned.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Security.Permissions;

namespace selbeZa
{
public class csiCampoSolaioLegno : csiCampoSolaio 
{
    #region START_EDITABLE

    /// <summary>
    /// The single-argument form never runs init, the two-argument form always does, and the
    /// three-argument form runs it only when bInit is true.
    /// </summary>
    public csiCampoSolaioLegno(csiComponent component)	: base(component)
	{}

	public csiCampoSolaioLegno(csiComponent component, int index)	: base(component, index)
	{
		init();
	}

	public csiCampoSolaioLegno(csiComponent component, int index, bool bInit): base(component, index)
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
		return "CampoSolaioLegno";
    }

    public override string objectListName()
    {
        return "CampiSolaioLegno";
    }

	public override string getName()
	{
        return Nome;
    }

    public override int csiType()
    {
        return (int)csiTypeManager.ot_type.CAMPO_LEGNO;
    }

    public override bool isSingle()
    {
        return true;
    }

    public override string[] getHideProperties()
    {
        List<string> hide = new List<string>(base.getHideProperties());
        // Inclinations, rotation, height, floor and E are hidden on top of whatever the base class
        // hides; names already in the base list are not de-duplicated.
        hide.AddRange(new string[] { "InclX", "InclY", "rotZ", 
        "H", "Piano", "E"
        });

        return hide.ToArray();
    }

    public override double getLuce(uSdM_L u)
    {
        // calcDim may return null, which yields a span of 0 instead of an exception; otherwise the
        // first dimension is taken as the span.
        double[] ret = geometry.calcDim(loadCoords(0));
        if (ret != null) return ret[0];
        return 0;
    }

	#endregion END_EDITABLE

    public override double getPesoProprio()
    {
        double G1 = 0.0D;
        
        // With no tipologia the self weight is 0; with any tipologia it is the fixed 0.200,
        // whatever that tipologia's parameters are.
        if (Object.Equals(getTipologia(), null)) return G1;

        G1 = 0.200D;

        return G1;
    }

    public override void createAnalisiCarichi(string tipo)
    {
        // Default-linked elementary loads are cleared first, so repeated calls replace the two
        // loads below rather than stacking them; the plaster value is 0.015 m × 19 kN/m³ = 0.285.
        component.clearData((int)csiTypeManager.ot_type.CARICO_ELEMENTARE, "Link", csiCaricoElementare.LinkDefault);

        this.getTipologia();

        csiCaricoElementare.add(component, "pavimentazione", 0.4, csiCaricoElementare.LinkDefault);
        csiCaricoElementare.add(component, "intonaco 1.5cm a 19kN/mc", 0.285, csiCaricoElementare.LinkDefault);
    }

    public override double[] getDimCalcSezione()
    {
		// Gives main beam height, spacing and width plus a trailing 0; each (double) cast unboxes,
		// so every parameter must be stored as a boxed double or the cast throws.
		csiTipologia tipologia = getTipologia();
		return new double[] {
			(double)tipologia.getParameter("trave_h"), 
			(double)tipologia.getParameter("trave_It"), 
			(double)tipologia.getParameter("trave_b"), 
			0
		};
    }

    public override double[] getDimDrawSezione()
    {
		// The drawing set extends the calculation set with plank thickness and secondary beam
		// height, spacing and width, seven values in this fixed order.
		csiTipologia tipologia = getTipologia();
		return new double[] {
			(double)tipologia.getParameter("trave_h"), 
			(double)tipologia.getParameter("trave_It"), 
			(double)tipologia.getParameter("trave_b"), 
			(double)tipologia.getParameter("assito_h"), 
			(double)tipologia.getParameter("travesec_h"), 
			(double)tipologia.getParameter("travesec_It"), 
			(double)tipologia.getParameter("travesec_b")
		};
    }

    public static csiCampoSolaioLegno add(csiComponent component)
	{
		// Builds a new bay by creating its data row, applying defaults to it, and only then adding
		// it to the component.
		csiCampoSolaioLegno campo = new csiCampoSolaioLegno(component);
		campo.createDataRow();
		campo.setDefault();
		component.addNewObject(campo);
		return(campo);

	}

	#region START_PROPERTIES
	#region C) Geometria
    #region Trave piana
    [DisplayName("Larghezza assito"), Description("Larghezza assito"), Category("C) Geometria")]
    public double AssitoB { get { return setVarD("AssitoB", getParamDTipologia("assito_b")); } }
    [DisplayName("Spessore assito"), Description("Spessore assito"), Category("C) Geometria")]
    public double AssitoH { get { return setVarD("AssitoH", getParamDTipologia("assito_h")); } }
    #endregion

    #region Trave
    [DisplayName("Interasse travi principali"), Description("Interasse travi principali"), Category("C) Geometria")]
    public double TraveIt { get { return setVarD("TraveIt", getParamDTipologia("trave_It")); } }
    [DisplayName("Larghezza travi principali"), Description("Larghezza travi principali"), Category("C) Geometria")]
    public double TraveB { get { return setVarD("TraveB", getParamDTipologia("trave_b")); } }
    [DisplayName("Altezza travi principali"), Description("Altezza travi principali"), Category("C) Geometria")]
    public double TraveH { get { return setVarD("TraveH", getParamDTipologia("trave_h")); } }
    #endregion

    #region Traversa
    [DisplayName("Interasse travi secondarie"), Description("Interasse travi secondarie"), Category("C) Geometria")]
    public double TraveSecIt { get { return setVarD("TraveSecIt", getParamDTipologia("travesec_It")); } }
    [DisplayName("Larghezza travi secondarie"), Description("Larghezza travi secondarie"), Category("C) Geometria")]
    public double TraveSecB { get { return setVarD("TraveSecB", getParamDTipologia("travesec_b")); } }
    [DisplayName("Altezza travi secondarie"), Description("Altezza travi secondarie"), Category("C) Geometria")]
    public double TraveSecH { get { return setVarD("TraveSecH", getParamDTipologia("travesec_h")); } }
    #endregion
    #endregion
    #endregion

    #region START_DRAW
    public override void drawSezioneTrasversale(csiDrawMode mode)
    {
        //Localizzazione nel DXF.
        csiRifInfo rif0 = this.getRif();

        // The outline width is the span L from the first calcDim value of the coordinates for this
        // draw mode; X shifts it from the reference origin and H gives its height.
        double L = geometry.calcDim(loadCoords(mode.drawmode))[0];

        mode.view.setTooltip(this.objectName() + Nome);
        mode.view.setLink(csiType(), ID);

        // Misuro la penna, imposto il colore e abbasso lo spessore
        double store = mode.cadView().getPenWidth();
        // Draws a closed rectangle, e.g. rif0.x = 0, X = 2, L = 4 and H = 0.3 give corners at x 2
        // and 6 and heights 0 and 0.3.
        mode.cadView().polyline3DStart(csiColor.foreground, "VUOTO", 4);
        mode.cadView().polyline3DAdd(rif0.x + X + 0, 0, 0);
        mode.cadView().polyline3DAdd(rif0.x + X + L, 0, 0);
        mode.cadView().polyline3DAdd(rif0.x + X + L, H, 0);
        mode.cadView().polyline3DAdd(rif0.x + X + 0, H, 0);
        mode.cadView().polyline3DEnd(true);

        // Imposto il valore della penna originale
        mode.cadView().setPenWidth(store);
    }

    #endregion
}
}
