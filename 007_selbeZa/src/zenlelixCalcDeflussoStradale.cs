/*
 * Computes rainfall runoff along one stretch of road and stores discharge Q and liquid-film depth
 * y. The inputs are rain intensity j, length L, width b and two slopes. setDefault seeds a new
 * object from an existing one of the same type and fills any zero inputs with defaults. Action 99
 * runs recalc, which passes the inputs to libf_Qstrade and writes the two results.
 */
using System;

namespace selbeZa
{
  public class csiCalcDeflussoStradale : csiCalcObject
  {
    /// <summary>
    /// Category names shared by the input and output properties below.
    /// </summary>
    public const string catTroncoStradale = "B) Tronco stradale";
    public const string catDeflusso = "C) Deflusso";

    public csiCalcDeflussoStradale(csiComponent component)
    : base(component, 0)
    { }
    /// <summary>
    /// Neither this constructor nor the single-argument one calls init. Only the bInit overload
    /// can.
    /// </summary>
    public csiCalcDeflussoStradale(csiComponent component, int index)
      : base(component, index) { }
    public csiCalcDeflussoStradale(csiComponent component, int index, bool bInit)
      : base(component, index)
    {
      if (bInit)
        init();
    }
    public override void setDefault()
    {
      base.setDefault();
      // Values are first copied from an existing object of this type, then the name is replaced by
      // the next free one. Only inputs still zero after the copy get the fixed defaults.
      copyFrom(component.getObject(csiType()));
      Nome = component.getNextName(csiType(), "");
      // Zero counts as unset: j becomes 65, L 100, b 8, Il 1.0 and It 2.5. A real zero therefore
      // cannot survive setDefault.
      if (j == 0)
        j = 65;
      if (L == 0)
        L = 100;
      if (b == 0)
        b = 8;
      if (Il == 0)
        Il = 1.0;
      if (It == 0)
        It = 2.5;
    }
    public override string objectName() { return "CalcDeflussoStradale"; }
    public override int csiType()
    {
      return 3257;
    }
    public override int getIcon(int mode)
    {
      return 1223;
    }
    public override csiCheck getCheck(csiObject.checkMode mode)
    {
      // On insert the name must be unique among objects of this type and must not be empty. The
      // uniqueness test runs first.
      if (mode == csiObject.checkMode.insert)
      {
        if (component.getDataCount(csiType(), "Nome", Nome) > 0)
          return csiCheck.getFalse("Nome già utilizzato");
        if (Nome.Equals(""))
          return csiCheck.getFalse("Nome non assegnato");
        csiCheck.getTrue();
      }
      return csiCheck.getTrue();
    }
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      string s = component.getCommandKey(getCommands(), action);
      // Action 99 recalculates, passing param3. Any other action goes to the base class.
      if (action == 99)
        return recalc(param3);
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      if (ac.cmd == 1)
      {
        if (ac.mode == 0)
          ac.columns = "Nome;Descrizione;L;Q";
      }
      return ac;
    }
    public override bool recalc(string name)
    {
      // If any input is zero, the calculation is skipped and false is returned, leaving Q and y as
      // they were.
      if (L != 0 && b != 0 && j != 0 && Il != 0 && It != 0)
      {
        double Q = libf_Qstrade.calcQ_Strada(L, b, j);
        // Slopes are held in percent and divided by 100 here, so Il 1.0 becomes 0.01 and It 2.5
        // becomes 0.025.
        double y = libf_Qstrade.calc_hVeloStrada(b, Il / 100.0, It / 100.0, j);
        setVar("Q", Q);
        setVar("y", y);
        return true;
      }
      return false;
    }

    //Properties
    //parametri generali
    [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
    [System.ComponentModel.DisplayName("Intensità di pioggia")]
    [System.ComponentModel.Description("Intensità di pioggia nel brevissimo periodo")]
    [System.ComponentModel.Category("A) Generale")]
    public double j
    {
      get { return getVarD("j"); }
      set { setVar("j", value); }
    }
    //parametri di tronco
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [System.ComponentModel.DisplayName("Lunghezza tronco")]
    [System.ComponentModel.Description("Lunghezza del tronco stradale")]
    [System.ComponentModel.Category(catTroncoStradale)]
    public double L
    {
      get { return getVarD("L"); }
      set { setVar("L", value); }
    }
    [SdMAttribute(uSdM.m, uSdM.yd)]
    [System.ComponentModel.DisplayName("Larghezza falda stradale")]
    [System.ComponentModel.Description("Larghezza della falda stradale tipicamente:\r\nin rettilineo metà della carreggiata\r\nin curva larghezza carreggiata")]
    [System.ComponentModel.Category(catTroncoStradale)]
    public double b
    {
      get { return getVarD("b"); }
      set { setVar("b", value); }
    }
    [System.ComponentModel.DisplayName("Pendenza longitudinale")]
    [System.ComponentModel.Description("Pendenza longitudinale del tronco stradale [%]")]
    [System.ComponentModel.Category(catTroncoStradale)]
    public double Il
    {
      get { return getVarD("Il"); }
      set { setVar("Il", value); }
    }
    [System.ComponentModel.DisplayName("Pendenza trasversale")]
    [System.ComponentModel.Description("Pendenza trasversale del tronco stradale [%]")]
    [System.ComponentModel.Category(catTroncoStradale)]
    public double It
    {
      get { return getVarD("It"); }
      set { setVar("It", value); }
    }
    //parametri di output
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [System.ComponentModel.DisplayName("Portata")]
    [System.ComponentModel.Description("Portata")]
    [System.ComponentModel.Category(catDeflusso)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Q
    {
      // Read-only here, like y. Only recalc writes Q and y.
      get { return getVarD("Q"); }
    }
    [SdMAttribute(uSdM.mm, uSdM.inch)]
    [System.ComponentModel.DisplayName("Altezza velo liquido")]
    [System.ComponentModel.Description("Altezza del velo liquido sulla strada")]
    [System.ComponentModel.Category(catDeflusso)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double y
    {
      get { return getVarD("y"); }
    }
  }
}
