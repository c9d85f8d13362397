/*
 * Models a radiator as a flow terminal whose nominal and effective output come from a catalogue
 * type (Q50 per element, exponent n, water content, shapes) multiplied by the number of elements.
 * The getters for Q50, n, H2O, Lt and Qnom re-read the type on each access and write the result
 * back into the object's variables, so stored values follow the current type. The required load
 * Qfab is entered by the user or estimated from a floor area in calc. Qcalc, Gcalc and DTcalc are
 * only read here, and getCheck and getVerifica test them against Qfab. Two commands, Dimensiona
 * and Carico termico, hand off to separate calculation objects, and getShape2D draws a rectangle
 * in plan or a block in the schema view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using Microsoft.Win32;

namespace selbeZa
{
  public class csiCalorifero : csiFlowTerminal
  {
    //------- costanti per accedere alle categorie delle proprietà
    public const string catTipologia = "K) Tipologia";
    public const string catProgetto = "P) Progetto";
    public const string catCalcolo = "T) Calcolo";
    
    /// <summary>
    /// This overload always passes index 0 and does not call init, unlike the overload that takes
    /// an index.
    /// </summary>
    public csiCalorifero(csiComponent component) : base(component,0) { }
    public csiCalorifero(csiComponent component, int index) : base(component, index) { init(); }
    /// <summary>
    /// bInit lets a caller build the object without running init.
    /// </summary>
    public csiCalorifero(csiComponent component, int index, bool bInit) : base(component,index) { if (bInit) init(); }
    public override void setDefault()
    {
      // Order matters: base defaults come first, then values are copied from the template object
      // of type 535, and only then is Nome assigned, so the copied name is replaced by the next
      // free name with prefix T.
      base.setDefault();
      copyFrom(component.getObject(csiType()));
      Nome = component.getNextName(csiType(), "T");
      // A zero element count is replaced with 5; any non-zero count copied from the template is
      // kept.
      if (Elementi == 0) Elementi = 5;
    }
    public override void init()
    {
      base.init();
    }
    public override string objectName() { return "Calorifero"; }
    public override string objectListName() { return "Caloriferi"; }
    public override int csiType() { return 535; }
    public override int getIcon(int mode) { return 1130; }
    public override string getTooltip(csiDrawMode mode)
    {
      string tt = objectName() + "." + Nome;
      // Only drawmode 2 adds the elevation, with at most two decimals, e.g. Z=12.5 cm.
      if (mode.drawmode == 2)
        tt = tt + " (Z=" + getZ(mode.drawmode).ToString("0.##") + " cm)";
      // The result of getTipologia is dereferenced directly, so building the tooltip requires a
      // type to be assigned.
      tt = tt + "\r\n" + getTipologia().Nome + " (" + getTipologia().Descrizione + ")";
      tt = tt + "\r\nQfab/Qcalc=" + Qfab.ToString("0") + "/" + Qcalc.ToString("0") + " W Elementi=" + Elementi.ToString();
      return tt;
    }
    
    /// <summary>
    /// Verifica se l'oggetto è utilizzabile
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public override csiCheck getCheck(csiObject.checkMode mode)
    {
      // Outside verify mode, a radiator with Qfab equal to 0 fails before the base checks run; in
      // verify mode only the base checks apply.
      if (mode != csiObject.checkMode.verify)
      {
        if (Qfab == 0) return csiCheck.getFalse("Fabbisogno termico non impostato");
        return base.getCheck(mode);
      }
      return base.getCheck(mode);
    }

    public override void copyFrom(csiObject csiObj)
    {
      base.copyFrom(csiObj);
      // The source must be a csiCalorifero, because a different type makes this cast throw. Only
      // Elementi and Qfab are copied here; everything else comes from base.copyFrom.
      csiCalorifero csiObj1 = (csiCalorifero)csiObj;
      Elementi = csiObj1.Elementi;
      Qfab = csiObj1.Qfab;
    }

    public override string[] getHideProperties()
    {
      // Tipo is hidden in addition to whatever the base already hides.
      List<string> hide = new List<string>(base.getHideProperties());
      hide.Add("Tipo");
      return hide.ToArray();
    }

    public override int[] getArrayDim(int drawmode)
    {
      // The dimensions are Elementi by 1, e.g. 10 elements give {10, 1}.
      return new int[] { Elementi, 1 };
    }

    public override bool isRotation(string viewtype)
    {
      return true;
    }

    public override bool HasEtichette()
    {
      return true;
    }

    public override string getGeometryType(string viewtype)
    {
      // Plan view treats the radiator as an area, and schema and 3D treat it as a point; any other
      // view name yields an empty string.
      if (viewtype.Equals("pianta"))
        return "areale";
      else if (viewtype.Equals("schema") || viewtype.Equals("3D"))
        return "puntuale";
      return "";
    }

    public override bool newGraphObject(csiObject.csiNewObjectRequest req)
    {
      return csiRappresentazionePunto.newGraphObject(this, req); 
    }

    public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
    {
      // A new graphic object gets the Calorifero style and a default type before it is created.
      if (req.ac.csiObj != null)
      {
        req.ac.csiObj.setVar("Stile", "Calorifero");
        req.ac.csiObj.setVar("Tipologia", "TESI2-H900");
      }
    }

    public override void initResult()
    {
      // Only Qcalc is reset here; Gcalc and DTcalc keep their stored values.
      setVar("Qcalc", 0);
    }

    public point3D getImpiantoPoint()
    {
      return new point3D(getX(0), getY(0), getZ(0));
    }

    public virtual ICsiElementoImpianto getImpiantoNext()
    {
      // The next element is the type-549 object whose Origine equals this object's link name,
      // while getImpiantoPrevious matches on Recapito instead. A null lookup stays null through
      // the interface cast.
      ICsiElementoImpianto csiObj = (ICsiElementoImpianto)component.getObject(549, "Origine", getLinkName());
      return csiObj;
    }
    public virtual ICsiElementoImpianto getImpiantoPrevious()
    {
      ICsiElementoImpianto csiObj = (ICsiElementoImpianto)component.getObject(549, "Recapito", getLinkName());
      return csiObj;
    }

    public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
    {
      double ret = 0;
      // Only Q is answered, with the nominal power Qnom; any other name gives 0, and dir and end
      // are not used.
      if (Name.Equals("Q")) return Qnom;
      return ret;
    }
    
    private int getNumDiramazioniCollegate()
    {
      // Counting needs a positive link type; otherwise 0 is returned.
      int linktype = getLinkType();
      if (linktype > 0) return component.getDataCount(linktype, "Origine", getTooltip(null));
      return 0;
    }

    public csiImpianto getImpianto() { return (csiImpianto)component.getObject(801, 1); }

      
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      // In mode 0 the list view shows these columns, in this order.
      if (ac.cmd == 1)
      {
        if (ac.mode == 0)
          ac.columns = "Nome;Tipologia;Elementi;Qfab;Qcalc;Gcalc;DTcalc";
      }
      return ac;
    }

    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> commands = base.getCommands();
      // The base may return null, in which case a new dictionary is started.
      if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
      //---------------------------------------
      csiActionCommand ac = new csiActionCommand(component, this);
      // Command numbers continue after the base commands: with 3 base entries, Dimensiona gets 4
      // and Carico termico gets 5. Titles are the dictionary keys, so a base command with the same
      // title would make Add throw.
      ac.cmd = commands.Count + 1;
      ac.bSend2obj = true;
      ac.icon = 1130;
      ac.bCADView = true;
      ac.title = "Dimensiona";
      ac.bDataEditView = true;
      ac.bDataListView = true;
      commands.Add(ac.title, ac);
      //---------------------------------------
      ac = new csiActionCommand(component, this);
      ac.cmd = commands.Count + 1;
      ac.bSend2obj = true;
      ac.icon = 1133;
      ac.bCADView = true;
      ac.title = "Carico termico";
      ac.bDataEditView = true;
      ac.bDataListView = true;
      commands.Add(ac.title, ac);
      //---------------------------------------
      return commands;
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      // getCommands is rebuilt on every call and the action number is mapped back to a title
      // through it, so the numbering there must stay consistent with the numbers handed out
      // earlier.
      string key = component.getCommandKey(getCommands(), action);

      if (key.Equals("Dimensiona"))
      {
        // Dimensiona passes this radiator's Qfab (as Qamb) and its type to calculation object
        // 3287, loads the type parameters into it and switches to it with command 6. True is
        // returned even when that object is missing, so the base never handles this key.
        csiCalcCalorifero csiObj = (csiCalcCalorifero)component.getObject(3287, 1);
        if (csiObj != null)
        {
          csiObj.Qamb = Qfab;
          csiObj.Tipologia = Tipologia;
          csiObj.loadParametriTipologia();
          csiActionCommand ac = new csiActionCommand(component, this);
          ac.cmd = 6;
          ac.ot_type = csiObj.csiType();
          component.switchCommand(ac);
        }
        return true;
      }
      else if (key.Equals("Carico termico"))
      {
        // Carico termico opens calculation object 3286 the same way, without passing any values.
        csiCalcCarichiTermici csiObj = (csiCalcCarichiTermici)component.getObject(3286,1);
        if (csiObj!=null) 
        {
          csiActionCommand ac = new csiActionCommand(component, this);
          ac.cmd = 6;
          ac.ot_type = csiObj.csiType();
          component.switchCommand(ac);
        }
        return true;
      }
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
    {
      // In drawmode 0 only the first X and Y are stored; Z and any further points are ignored and
      // the base is not called.
      if (mode.drawmode == 0)
      {
        setX(mode.drawmode, X[0]);
        setY(mode.drawmode, Y[0]);
        return true;
      }
      return base.setLocation(mode, X, Y, Z, ref req, index);
    }

    public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
    {
      // Style and type may both be null, and each use below checks them and falls back to
      // defaults.
      csiStile stile = component.getStile(getVarS("Stile"), objectName());
      csiTipologia _tipologia = component.getTipologia(Tipologia, false);
      csiShape2D sh = new csiShape2D(this);
      if (mode.drawmode == 0)
      {
        // Without a type the plan rectangle is 0.1 by 1. With a type, width is the element width
        // and length is the element length times Elementi, in metres: 0.08 m elements with
        // Elementi 10 give 0.8 m.
        double w = 0.1; double l = 1;// default
        string fill = "-";
        if(rotZ!=0) fill="|";
        fill = "SOLIDO";
        csiColor fillcolor = csiColor.foreground;
        // A style overrides both the fill pattern and its colour.
        if (stile != null)
        {
          fillcolor = stile.ColoreRiempimentoPianta;
          fill = stile.RiempimentoPianta;
        }
        if (_tipologia != null)
        {
          w = _tipologia.Forma3D.getLarghezza(uSdM_L.m);
          l = _tipologia.Forma3D.getLunghezza(uSdM_L.m)*Elementi;
        }
        sh.setRectangle(fill, fillcolor, w, l, "");
        if (stile != null)
          sh.color = stile.ColoreLineaPianta;
      }
      else if (mode.drawmode == 4)
      {
        string bname = "nodo.dwg";
        double bscale = 1;
        // Schema view uses the style's block and scale only when VistaSchema is Blocco; otherwise
        // it uses nodo.dwg at scale 1.
        if (stile!=null && stile.VistaSchema.Equals("Blocco"))
        {
          bname = stile.BloccoSchema;
          bscale = stile.ScalaBloccoSchema;
        }
        // An empty block name or the unassigned marker draws nothing, and null is returned.
        if (bname.Equals("") || bname.Equals("(non assegnato)")) return null;
        string blockfile = component.getBlocksPath() + bname;
        // A name without an extension is resolved inside a folder of the same name.
        if (System.IO.Path.GetExtension(bname).Equals(""))
        {
          if (mode.drawmode == 0)
          {
            if (!Disabilitato)
              blockfile = component.getBlocksPath() + bname + "\\" + bname + ".xy.dwg";
            else
              blockfile = component.getBlocksPath() + bname + "\\" + bname + ".xy.inactive.dwg";
          }
          else
            blockfile = component.getBlocksPath() + bname + "\\" + bname + ".symbol.dwg";
        }
        // A missing block file also returns null instead of a shape.
        if (!System.IO.File.Exists(blockfile)) return null;
        sh.setBlock(blockfile, bscale, bscale, 0, "");
      }
      // Other drawmodes reach this point with an empty shape that still gets a tooltip, a link and
      // a position.
      sh.setTooltip(getTooltip(mode));
      sh.setLink(csiType(),ID);
      // Rotation is applied only in plan view, and before the translation.
      if (mode.drawmode == 0 && isRotation("pianta") && getRotZ() != 0)
        sh.rotate(getRotZ());
      // When rif is given, it offsets the object's own coordinates.
      if (rif == null)
        sh.translate(getX(mode.drawmode), getY(mode.drawmode));
      else
        sh.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode));
      return sh;
    }
    
    public void OnChangeTipo()
    {
    }

    public int getLinkType() { return 0; }

    public csiGeneratoreCalore getGeneratore()
    {
      return null;
    }


    public override csiVerifica getVerifica(int mode)
    {
      csiVerifica ver = new csiVerifica("Non disponibile",false);
      // The check passes when computed power covers the need, e.g. Qcalc 1650 against Qfab 1620.
      // Because initResult sets Qcalc to 0, any positive Qfab fails until Qcalc is stored again.
      ver.bResult = Qcalc >= Qfab;
      ver.status = "OK";
      if (Qcalc < Qfab)
        ver.status = "Potenza termica di calcolo < Fabbisogno termico " + Qcalc.ToString("0") + "<" + Qfab.ToString("0");
      return ver;     
    }
    /// <summary>
    /// Calcola la potenza nominale in funzione dei parametri della tipologia e del numero di elementi
    /// </summary>
    /// <returns></returns>
    public double calcQnom()
    {
      double r = 0;
      // This assigns the shared _tipologia field as a side effect. The type only gates the result,
      // and the power itself comes from Q50: 100 W per element times 5 elements gives 500 W, and
      // no type gives 0.
      _tipologia = getTipologia();
      if (_tipologia!=null)
        r = this.Q50*this.Elementi;
      return r;
    }
    /// <summary>
    /// Calcola la potenza effettiva in funzione della temperatura 
    /// </summary>
    /// <param name="Tmax">temperatura di mezzo</param>
    /// <param name="DT">salto termico</param>
    /// <param name="Ta">temperatura di calcolo ambiente da riscaldare</param>
    /// <returns></returns>
    public double calcQeff(double Tmax, double DT, double Ta)
    {
      double r = 0;
      _tipologia = getTipologia();
      if (_tipologia != null)
      {
        // The mean water temperature minus the room temperature drives the output through exponent
        // n. With Tmax 70, DT 10 and Ta 20, Tm is 65 and DTs is 45; with Q50 100, n 1.3 and 5
        // elements, r is 100 × 0.9^1.3 × 5 ≈ 436 W. If Ta exceeds Tm, DTs is negative and Math.Pow
        // with a non-integer n returns NaN.
        double Tm = Tmax - DT / 2; //in gradiC
        double DTs = Tm - Ta;
        r = this.Q50 * Math.Pow(DTs / 50.0, this.n) * this.Elementi;
      }
      return r;
    }

    public override double calc(object sender, string varname, double value)
    {
      // Only Qfab is computed. The user enters a floor area (default 20, range [1,100]) and the
      // result is area × 2.7 × 30, so 20 gives 1620 W. An empty answer keeps the current value,
      // and other variable names return value unchanged.
      if (varname.Equals("Qfab"))
      {
        string S = csiActionCommand.getInputNumber(component, this, "Superficie vano mq", "[1,100]", "20",200);
        if (!S.Equals(""))
        {
          double L = Convert.ToDouble(S) * 2.7 * 30;
          return L;
        }
        else
          return value;
      }

      return value;
    }

    //----------------------------------------------------- Proprietà

    [SdMAttribute(uSdM.cm,uSdM.cm)]
    [System.ComponentModel.DisplayName("Larghezza totale")]
    [System.ComponentModel.Description("larghezza totale del radiatore")]
    [System.ComponentModel.Category("C) Geometria")]
    public double Lt { get {
      // Length is the type's 2D shape length times Elementi, written back on each read; getShape2D
      // uses Forma3D instead. Without a type, the last stored value is returned.
      _tipologia=getTipologia();
      if (!Equals(_tipologia, null))
        return setVarD("Lt",_tipologia.Forma2D.getLunghezza(uSdM_L.m) * this.Elementi);
      return getVarD("Lt"); //se la tipologia non esiste...(temporaneo, in fase di formazione)
    } }
    
    [SdMAttribute(uSdM.W, uSdM.W)]
    [RangeAttribute("[0;1000]")]
    [System.ComponentModel.Description("Potenza emessa per elemento con DT=50°C \r\n(da tabelle del costruttore secondo le EN442)")]
    [System.ComponentModel.Category(catTipologia)]
    public double Q50 { 
      get {
        // The stored value is read first, replaced by the type's Q50 when a type exists, and then
        // written back, so a stored value only survives while no type is assigned.
        double v = getVarD("Q50");
        csiTipologia _tipologia = getTipologia();
        if (!Equals(_tipologia, null)) v = _tipologia.getParameter("Q50");
        return setVarD("Q50", v);
      }
    }

    [RangeAttribute("[1.2;1.4]")]
    [System.ComponentModel.Description("Valore dell'esponente n\r\n(da tabelle del costruttore mediamente 1.3)")]
    [System.ComponentModel.Category(catTipologia)]
    public double n {
      get {
        // This follows the same pattern as Q50, for the exponent used in calcQeff.
        double v = getVarD("n");
        csiTipologia _tipologia=getTipologia();
        if (!Equals(_tipologia, null)) v = _tipologia.getParameter("n");
        return setVarD("n",v);
      } 
    }
  
    [SdMAttribute(uSdM.litri, uSdM.litri)]
    [System.ComponentModel.DisplayName("Contenuto d'acqua")]
    [System.ComponentModel.Description("Contenuto d'acqua del radiatore")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [System.ComponentModel.Category(catTipologia)]
    public double H2O {
      get {
        // This follows the same type-first pattern; the water content is taken from the type as
        // is, not multiplied by Elementi.
        _tipologia = getTipologia();
        if (!Equals(_tipologia, null))
          return setVarD("H2O", _tipologia.getParameter("H2O"));
        return getVarD("H2O"); //se la tipologia non esiste...(temporaneo, in fase di formazione)
      }
    }

    /// <summary>
    /// Elementi scales Qnom, calcQeff, Lt and the length of the plan rectangle.
    /// </summary>
    [System.ComponentModel.Description("Numero di elementi")]
    [Refresh(true,true,true)]
    [System.ComponentModel.Category(catProgetto)]
    public int Elementi { get { return getVarI("Elementi"); } set { setVar("Elementi", value); } }

    /// <summary>
    /// Qfab must be non-zero to pass getCheck, and getVerifica compares Qcalc against it; calc can
    /// fill it from a floor area.
    /// </summary>
    [SdMAttribute(uSdM.W, uSdM.W)]
    [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
    [System.ComponentModel.DisplayName("Fabbisogno termico")]
    [System.ComponentModel.Description("Fabbisogno termico in funzione dell'ambiente da riscaldare pari a:\r\nfabbisogno termico del vano se è presente un solo calorifero\r\nfabbisogno parziale se ne sono presenti più di uno")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [System.ComponentModel.Category(catProgetto)]
    public double Qfab { get { return getVarD("Qfab"); } set { setVar("Qfab", value); } }

    /// <summary>
    /// Qnom is recomputed from calcQnom on every read and stored, so it follows Q50 and Elementi.
    /// </summary>
    [SdMAttribute(uSdM.W,uSdM.W)]
    [System.ComponentModel.DisplayName("Potenza termica nominale")]
    [System.ComponentModel.Description("Potenza termica nominale nelle condizioni di prova del costruttore")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [System.ComponentModel.Category(catProgetto)]
    public double Qnom { get { return setVarD("Qnom", calcQnom()); } }

    /// <summary>
    /// Qcalc, Gcalc and DTcalc have no setter here and are read from stored variables; only Qcalc
    /// is reset, by initResult.
    /// </summary>
    [SdMAttribute(uSdM.W, uSdM.W)]
    [System.ComponentModel.DisplayName("Potenza termica effettiva")]
    [System.ComponentModel.Description("Potenza termica effettiva risultante dal calcolo dell'impianto in funzione della effettiva portata circolante")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [System.ComponentModel.Category(catCalcolo)]
    public double Qcalc { get
    {      
      return getVarD("Qcalc");
    } }

    [SdMAttribute(uSdM.litri_h, uSdM.litri_h)]
    [System.ComponentModel.DisplayName("Portata")]
    [System.ComponentModel.Description("Portata risultante dal calcolo dell'impianto")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [System.ComponentModel.Category(catCalcolo)]
    public double Gcalc { get
    {
      return getVarD("Gcalc");
    }
    }

    [SdMAttribute(uSdM.gradoc, uSdM.grado_c)]
    [System.ComponentModel.DisplayName("DT")]
    [System.ComponentModel.Description("DT effettivo risultante dal calcolo dell'impianto")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [System.ComponentModel.Category(catCalcolo)]
    public double DTcalc { get
    {
      return getVarD("DTcalc");
    }
    }
  }
}
