/*
 * Represents one calculation point along a floor section, holding its position, internal forces
 * and moment envelopes, and tied to a parent object of type 579 through the Sezione name.
 * getSezione resolves that parent, and the other methods delegate to it: checkActionCommand sets
 * the title and columns of the results table from the parent's Combinazione value, and
 * ExecuteAction asks the parent to recalculate. draw marks the point as a circle on its own layer
 * and restores the layer that was active before.
 */
namespace selbeZa {

public class csiSezioneCalcoloSolaioLegno : csiObject
{
	public const string catGenerale = "A) Calcolo";
   public const string catCalcolo = "C) Calcolo";
   public const string catInviluppo = "I) Inviluppo";

	/// <summary>
	/// Unlike the other two constructors, this one never calls init.
	/// </summary>
	public csiSezioneCalcoloSolaioLegno(csiComponent component) : base(component) {
	}
   public csiSezioneCalcoloSolaioLegno(csiComponent component, int index) : base(component, index) {
      // Always initialises, whereas the three-argument overload lets the caller choose.
      init();
	}
	public csiSezioneCalcoloSolaioLegno(csiComponent component, int index, bool bInit) : base(component, index) {
		if (bInit) init();
	}
   public override void setDefault() {
      base.setDefault();
   }
   public override void init() {
      base.init();
   }
	public override string objectName() {
		return "SezioneCalcoloSolaioLegno";
	}
  	public override string objectListName() {
		return "SezioniCalcoloSolaiLegno";
	}
	public override int csiType() { return 626; }
	public override int getIcon(int mode) {
		return 181;
	}
	
	// link alla struttura
	public override int csiParent() { return 579; }
	public override string[] csiParentRelation() {return new string[] {"Sezione", "Nome"};}

   public csiSezioneSolaio getSezione() {
      // Looks up the parent by its "Nome" matching this object's Sezione.
      csiSezioneSolaio sec = (csiSezioneSolaio)component.getObject(579, "Nome", Sezione);
      if (!object.Equals(sec, null)) return sec;
      else return (csiSezioneSolaio)component.getCurrentObject2(579);
   }
   
   public override csiActionCommand checkActionCommand(csiActionCommand ac) {
      // Only command 1 is changed; other commands, or a missing parent, return ac unchanged.
      if (ac.cmd == 1) {
         csiSezioneSolaio sec = getSezione();
         if (!object.Equals(sec, null)) {
            // Combinazione 4 and 5 give the ultimate-state envelope, whose columns add the shifted
            // and ultimate moments; the result is mode 1.
            if (sec.Combinazione == 4 || sec.Combinazione == 5) {
               if (sec.Combinazione == 4) 
                  ac.title = "Inviluppo SLU-U";
               else if (sec.Combinazione == 5)
                  ac.title = "Inviluppo SLU-Us";
               ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
               ac.mode = 1;
            } else {
               
               // Any other Combinazione value reaches this branch, but a title is set only for 1,
               // 2 and 3. Other values keep the title that ac already had, while columns and mode
               // 2 are still applied.
               if (sec.Combinazione == 1) 
                  ac.title = "Inviluppo SLE-Qp";
               else if (sec.Combinazione == 2)
                  ac.title = "Inviluppo SLE-F";
               else if (sec.Combinazione == 3)
                  ac.title = "Inviluppo SLE-R";

               ac.columns = "Tratto;Ascissa;Afi;InvInf;Afs;InvSup;TMax";
                  
               ac.mode = 2;
			   }
         }
      }
      return ac;
   }

	public override bool ExecuteAction(object csiViewOptionObject) {
	   csiSezioneSolaio csiObj = getSezione();
	   if (!object.Equals(csiObj, null)) {
	      // The recalculation runs on the parent section, not on this point.
	      csiObj.calculate();
	   }
		// Returns true even when no parent was found and nothing ran.
		return true;
	}

   [System.ComponentModel.Browsable(false)]
   [System.ComponentModel.Description("Sezione")]
   [System.ComponentModel.Category(catGenerale)]
	[Position(1)]
	[RefKey(2, "Sezione.Nome")]
   public string Sezione {
		get {return getVarS("Sezione");}
		set {setVar("Sezione", value);}
	}
	
	[SdM(uSdM.m, uSdM.inch)]
   [System.ComponentModel.Description("Progressiva")]
   [System.ComponentModel.Category(catCalcolo)]
   [Position(2)]
   public double Progressiva {
		get {return getVarD("Progressiva");}
		set {setVar("Progressiva", value);}
	}
	
	[SdM(uSdM.m, uSdM.inch)]
   [System.ComponentModel.Description("Tratto")]
   [System.ComponentModel.Category(catCalcolo)]
   public int Tratto {
		get {return getVarI("Tratto");}
		set {setVar("Tratto", value);}
	}

	[SdM(uSdM.m, uSdM.inch)]
   [System.ComponentModel.Description("Ascissa")]
   [System.ComponentModel.Category(catCalcolo)]
   public double Ascissa {
		get {return getVarD("Ascissa");}
		set {setVar("Ascissa", value);}
	}
	
	[SdM(uSdM.m, uSdM.inch)]
   [System.ComponentModel.Description("Posizione")]
   [System.ComponentModel.Category(catCalcolo)]
   [Position(0)]
   public int Posizione {
		get {return getVarI("Posizione");}
		set {setVar("Posizione", value);}
	}
	
	[SdM(uSdM.kNm, uSdM.kNm)]
   [System.ComponentModel.Description("Momento")]
   [System.ComponentModel.Category(catCalcolo)]
   [Position(0)]
   public double Momento {
		get {return getVarD("Momento");}
		set {setVar("Momento", value);}
	}
	
	[SdM(uSdM.kN, uSdM.kN)]
   [System.ComponentModel.Description("Taglio")]
   [System.ComponentModel.Category(catCalcolo)]
   [Position(0)]
   public double Taglio {
		get {return getVarD("Taglio");}
		set {setVar("Taglio", value);}
	}

	[SdM(uSdM.kNm, uSdM.kNm)]
   [System.ComponentModel.Description("Inviluppo inferiore")]
   [System.ComponentModel.Category(catInviluppo)]
	public double InvInf {
		get {return getVarD("InvInf");}
		set {setVar("InvInf", value);}
	}
	
	[SdM(uSdM.kNm, uSdM.kNm)]
   [System.ComponentModel.Description("Momento ultimo inferiore")]
   [System.ComponentModel.Category(catInviluppo)]
	public double MuInf {
		get {return getVarD("MuInf");}
		set {setVar("MuInf", value);}
	}
	
	[SdM(uSdM.kNm, uSdM.kNm)]
   [System.ComponentModel.Description("Inviluppo superiore")]
   [System.ComponentModel.Category(catInviluppo)]
	public double InvSup {
		get {return getVarD("InvSup");}
		set {setVar("InvSup", value);}
	}
	
	[SdM(uSdM.kNm, uSdM.kNm)]
   [System.ComponentModel.Description("Momento ultimo superiore")]
   [System.ComponentModel.Category(catInviluppo)]
	public double MuSup {
		get {return getVarD("MuSup");}
		set {setVar("MuSup", value);}
	}

   //==================================== DRAW ==========================================

   public override void draw(csiDrawMode mode) {
         csiObject obj = component.getDrawObject(mode.view);
         // The layer is created before it is made active, and the name returned by changeLayer is
         // kept so it can be restored at the end of the method.
         mode.view.addLayer(getLayerName(mode), csiColor.byLayer, 0 , true);
         string previous_layer = mode.view.changeLayer(getLayerName(mode));
         if (mode.drawmode == 0) { // preparo 
            mode.view.setLink(this.csiType(), this.ID);
            // The preparation pass draws at Progressiva as given, while the display pass below
            // multiplies it by 100.
            mode.view.setTooltip("X=" + Progressiva.ToString("0.##"));
            mode.cadView().addCircle(Progressiva, 0, 1);
         } else if (mode.drawmode == 1) { // creazione grafica
         } else if (mode.drawmode == 2 && mode.bShowChildreen) {
            mode.view.setLink(this.csiType(), this.ID);
            // Every value in the tooltip is formatted to two decimals.
            mode.view.setTooltip("X=" + ExtStrings.ToString(Progressiva,2) + "/" + ExtStrings.ToString(Ascissa,2) + " M=" + ExtStrings.ToString(Momento,2) + " T=" + ExtStrings.ToString(Taglio,2)); 
            mode.cadView().addCircle(Progressiva*100, 0, 1);
         } 
         // Runs for every draw mode, so the caller's layer comes back even when nothing was drawn.
         mode.view.changeLayer(previous_layer);
   }

}

}
