/*
 * Base class for plant compartments drawn as a point symbol. init takes the territory from the
 * component and the plant object, and location, moving and shape are handed to
 * csiRappresentazionePunto. Subclasses get helpers that write a pass/fail text into a named
 * variable, lookups for the plant and limits objects, and a default 5 × 5 symbol through
 * getW/getH. Action 99 recalculates with param3, and the added Imposta default command
 * recalculates with the name "@default"; both are followed by refresh.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
  public class csiElementoDep : csiProduct
	{
    #region Verifica
    /// <summary>
    /// Several constants share the label F) Vasca, and G) and U) each have two labels, so those
    /// groups merge or sit side by side in the property grid.
    /// </summary>
    public const string catGenerale = "A) Generale";
    public const string catIngressi = "C) Ingressi";
    public const string catGeometria = "D) Geometria";
    public const string catAdduzione = "E) Adduzione";
    public const string catGriglia = "G) Griglia";
    public const string catNitrificazione = "G) Nitrificazione";
    public const string catVascaDissabbiatura = "F) Vasca";
    public const string catVascaSedimentazione = "F) Vasca";
    public const string catVascaDigestione = "F) Vasca";
    public const string catVascaOssidazione = "F) Vasca";
    public const string catVascaAspirazione = "F) Vasca di aspirazione";
    public const string catPompe = "P) Pompe";
    public const string catContatto = "Q) Vasca di contatto";
    public const string catSabilizzazione = "R) Vasca di stabilizzazione";
    public const string catAerazione = "S) Sistema di aerazione";
    public const string catEnergia = "T) Potenze e consumi";
    public const string catUscite = "U) Uscite";
    public const string catRiepilogo = "U) Riepilogo";
    public const string catVerifiche = "V) Verifiche";
    #endregion
    /// <summary>
    /// Set by init only while still null; getRif and getRif(x, y) use it, so init must have run
    /// before they are called.
    /// </summary>
    public csiTerritorio territorio = null;
		/// <summary>
		/// Reloaded through getImpianto on every init.
		/// </summary>
		public csiImpiantoDepurazione impianto=null;
    public csiDepLimiti limiti=null;

		/// <summary>
		/// Does not call init, so territorio and impianto stay null until init runs.
		/// </summary>
		public csiElementoDep(csiComponent component) : base(component) { }
		public csiElementoDep(csiComponent component, int index) : base(component, index) {init();}
		public csiElementoDep(csiComponent component, int index,bool bInit) : base(component, index) {if (bInit) init();}

		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
			if (territorio == null) territorio = (csiTerritorio)component.getTerritorio();
			impianto = getImpianto();
		}
		public override string getTooltip(csiDrawMode mode)
		{
			string sIm = "Comparto di " + objectName();
			return sIm;
		}
		public override csiRifInfo getRif()
		{
			return territorio.getChildRif();
		}
		public override csiRifInfo getRif(double x, double y)
		{
			return territorio.getChildRif(x, y);
		}
		public override bool isSingle() { return true; }
		/// <summary>
		/// Hides location, style and name fields on top of the base list, then removes XLog and
		/// YLog so they stay visible; List.Remove drops only the first match, so a copy already in
		/// the base list stays hidden.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> lstHide = new List<string>(base.getHideProperties());
			lstHide.AddRange(new string[] { "Tipologia","X","Y","Z","X2","Y2","rotZ","ZLog","Stile","XLog","YLog","Nome" });
			lstHide.Remove("XLog");
			lstHide.Remove("YLog");

      return lstHide.ToArray();
		}
		public override bool isCalcObj() { return false; }

		//--------------------------
		//CARICO GLI OGGETTI UTILI
		//--------------------------
		public csiImpiantoDepurazione getImpianto()
		{
			// Returns the object of type 5037 at index 1 cast to csiImpiantoDepurazione; an object
			// of another type there makes the cast throw.
			return (csiImpiantoDepurazione)component.getObject(5037, 1);
    }

    public csiDepLimiti getLimiti()
    {
      return (csiDepLimiti)component.getObject(293, 1);
    }
		/// <summary>
		/// Writes Verificato or Non verificato into the named variable; the overload below takes
		/// custom texts.
		/// </summary>
		public void checkVerifica(string verifica, bool bVerifica)
		{
			if (bVerifica)
				setVar(verifica, "Verificato");
			else
				setVar(verifica, "Non verificato");
		}
		public void checkVerifica(string verifica, bool bVerifica, string verOK, string verKO)
		{
			if (bVerifica)
				setVar(verifica, verOK);
			else
				setVar(verifica, verKO);
		}
		/// <summary>
		/// Size of the rectangle drawn in draw mode 0; subclasses override getW and getH to size
		/// their symbol.
		/// </summary>
		public virtual double getW()
		{
			return 5d;
		}
		public virtual double getH()
		{
			return 5d;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
      Dictionary<string, csiActionCommand> ret = base.getCommands();
      if (Equals(ret, null)) ret = new Dictionary<string, csiActionCommand>();
			// The command carries this object's type and ID so the click is routed back here, and
			// it appears both in the data editor and in the CAD view.
			csiActionCommand ac = new csiActionCommand(component, this);
			ac.cmd = ret.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.icon = 446;
			ac.title = "Imposta default";
			ac.bDataEditView = true;
			ac.bCADView = true;
			ret.Add(ac.title, ac);
			return ret;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string sKey = component.getCommandKey(getCommands(), action);

			// Action 99 is tested before the command title, so it is handled here whatever title
			// it maps to.
			if (action == 99)
			{
				recalc(param3);
				refresh();
				return true;
			}
			else if (sKey.Equals("Imposta default"))
			{
				recalc("@default");
				refresh();
				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override bool newGraphObject(csiObject.csiNewObjectRequest req)
		{
			return csiRappresentazionePunto.newGraphObject(this, req);
		}
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
		}
		public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
		{
			return csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
		}
		/// <summary>
		/// Only the first entry of the arrays is used, and Z is ignored.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
    {
			setX(mode.drawmode, X[0]);
			setY(mode.drawmode, Y[0]);
			return true;
		}
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			return csiRappresentazionePunto.getShape2D(this, mode, rif);
		}

		/// <summary>
		/// Draws on the object's own layer and switches back to the previous layer at the end. Mode
		/// 0 draws a getW × getH rectangle at X, Y labelled with the object name and sets tooltip
		/// and link. Mode 4 draws the shape from getShape2D with the draw object's reference, and
		/// other modes draw only the references.
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			csiObject objGraph = component.getDrawObject(mode.view);
			string layer = getLayerName(mode);
			mode.view.addLayer(layer, csiColor.foreground, 0, true);
			string oldLayer = mode.view.changeLayer(layer);
			component.drawReferences(mode,getLink());

			if (mode.drawmode == 0)
			{
				mode.view.setTooltip(getTooltip(mode));
        mode.view.setLink(getLink());
        mode.cadView().addRectangle(csiColor.acqua, "//", X, Y, getW(), getH(), 0d);
				mode.cadView().addText(getX(0), getY(0), objectName(), 1d);
			}
			else if (mode.drawmode == 4)
			{
				csiRifInfo rif = getRif(objGraph);
        csiShape2D sh = getShape2D(mode, rif);
				if (sh != null) sh.draw(mode.cadView());
			}
			mode.view.changeLayer(oldLayer);
    }
  }
}
