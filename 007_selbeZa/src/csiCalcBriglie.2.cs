/*
 * Sizes the briglie for a stream reach. From channel width, Manning-Strickler roughness and
 * discharge it computes uniform-flow depth, velocity and flow regime, then the compensation slope
 * from the bed material. From that it computes the number of briglie needed to bring the reach
 * slope down to that compensation slope. Every input and result property reads or writes the
 * object's named variable store through getVarD/setVar, so the read-only properties only show what
 * recalc last wrote. init fills roughness, grain size and specific weight only where they are
 * still zero, and ExecuteAction runs recalc on action 99.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
  public class csiCalcBriglie : csiCalcObject
  {
    #region Gruppo Variabili
    /// <summary>
    /// Category labels for the property grid, where the letter prefix sets the group order; the
    /// attributes below repeat the same literal strings, so editing a constant here does not move
    /// any property.
    /// </summary>
    public const string catMaterialeAlveo = "B) Materiale alveo";
    public const string catTratto = "C) Tratto";
    public const string catMotoUniforme = "D) Moto uniforme";
    public const string catBriglia = "E) Briglia";
    public const string catSistemazione = "F) Sistemazione";
    #endregion
    /// <summary>
    /// Uses index 0 and does not call init, so the default roughness, d50 and gamma are not applied
    /// by this constructor.
    /// </summary>
    public csiCalcBriglie(csiComponent component) : base(component, 0)
    {
    }
    public csiCalcBriglie(csiComponent component, int index) : base(component, index)
    {
      init();
    }
    public csiCalcBriglie(csiComponent component, int index, bool bInit) : base(component, index)
    {
      if (bInit) init();
    }

    /// <summary>
    /// Copies the values of the object of this type returned by the component, then takes the next
    /// free name for this type so the duplicate-name check in getCheck passes.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
      copyFrom(component.getObject(csiType()));
      Nome = component.getNextName(csiType(), "");
    }
    public override void init()
    {
      base.init();
      //----- Default
      if (Scabrezza == 0d) Scabrezza = 0.035;
      if (d50 == 0d) d50 = 0.05;
      if (gamma == 0d) gamma = 2600d;
    }

    public override string objectName()
    {
      return "CalcBriglie";
    }
    public override int csiType()
    {
      return 3321;
    }

    public override int getIcon(int mode)
    {
      return 1321;
    }
    /// <summary>
    /// On insert it rejects a name already used by an object of this type, then an empty name;
    /// other modes, and inserts passing both tests, return true.
    /// </summary>
    public override csiCheck getCheck(checkMode mode)
    {
      if (mode == checkMode.insert)
      {
        if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
        if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
        csiCheck.getTrue();
      }
      return csiCheck.getTrue();
    }
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      string sKey = component.getCommandKey(getCommands(), action);

      // Action 99 recomputes with param3 as the name; every other action is handled by the base
      // class.
      if (action == 99) return recalc(param3);

      else return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      // For command 1 in mode 0 the list shows the Nome and Descrizione columns; other commands
      // pass through unchanged.
      if (ac.cmd == 1)
      {
        if (ac.mode == 0) ac.columns = "Nome;Descrizione";
      }
      return ac;
    }

    public override bool recalc(string name)
    {
      // Nothing is computed, and the stored results stay as they were, unless both width and
      // discharge are positive.
      if (Larghezza > 0 && Q > 0)
      {
        sezIdr sezione = new sezRett("R", Larghezza, 3, 0,  sezIdr.TipoFormulaPL.MS, Scabrezza);

        // The reach slope is kept in percent and divided by 100 here, so 2 % becomes a slope of
        // 0.02.
        VerIdr vIdr = new VerIdr(sezione, iTratto / 100, Q);
        setVar("h", vIdr.hu);
        setVar("V", vIdr.sez.getVu(vIdr.hu, vIdr.pend));
        // Uniform depth above critical depth is labelled corrente lenta, below it corrente veloce,
        // and equal to it critical state.
        if (vIdr.hu > vIdr.hc) setVar("Corrente", "corrente lenta");
        else if (vIdr.hu < vIdr.hc) setVar("Corrente", "corrente veloce");
        else setVar("Corrente", "corrente in stato critico");

        double iComp = libf_Idrogeologia.calc_pendenzaCompensazioneBriglia(gamma, d50, vIdr);
        // The compensation slope comes back as a fraction and is stored in percent, the same unit
        // as iTratto.
        setVar("ic", iComp * 100);

        // Drop to remove over the reach divided by one briglia height: with Ltratto 500 m, iTratto
        // 4 %, iComp 0.01 and Hbriglia 3 m this gives 500 × (0.04 − 0.01) / 3 = 5.
        double NBrig = Ltratto * (iTratto / 100 - iComp) / Hbriglia;
        setVar("Nbriglie", NBrig);
        // Refreshes the object so the new results appear in the views.
        refresh();
      }

      return false;
    }
    #region Variabili Esterne
    //----- Gruppo Materiale di Alveo
    [SdMAttribute(uSdM.m, uSdM.yd)]
    [DisplayName("d50"), Description("Dimensioni del materiale di alveo"), Category("B) Materiale alveo")]
    public double d50
    {
      get { return getVarD("d50"); }
      set { setVar("d50", value); }
    }
    [SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
    [DisplayName("Peso specifico materiale"), Description("Peso specifico del materiale di alveo"), Category("B) Materiale alveo")]
    public double gamma
    {
      get { return getVarD("gamma"); }
      set { setVar("gamma", value); }
    }

    //----- Gruppo Tratto
    public static string[] _ListofTipoSezione = new string[] { "Rettangolare" };
    [DisplayName("Sezione"), Category("C) Tratto")]
    [TypeConverter(typeof(objStringConverter))]
    public string Sezione
    {
      // Falls back to the first entry of _ListofTipoSezione, which is the only section type
      // offered.
      get { return getCheckString("Sezione", _ListofTipoSezione[0]); }
      set { setVar("Sezione", value); }
    }
    [SdMAttribute(uSdM.m, uSdM.yd)]
    [DisplayName("Larghezza"), Description("Larghezza della sezione"), Category("C) Tratto")]
    public double Larghezza
    {
      get { return getVarD("Larghezza"); }
      set { setVar("Larghezza", value); }
    }
    [DisplayName("Scabrezza"), Description("Scabrezza formula di Manning-Strickler"), Category("C) Tratto")]
    public double Scabrezza
    {
      get { return getVarD("Scabrezza"); }
      set { setVar("Scabrezza", value); }
    }
    [DisplayName("Lunghezza tratto"), Description("Lunghezza del tratto"), Category("C) Tratto")]
    public double Ltratto
    {
      get { return getVarD("Ltratto"); }
      set { setVar("Ltratto", value); }
    }
    [DisplayName("Pendenza tratto"), Description("Pendenza del tratto in %"), Category("C) Tratto")]
    public double iTratto
    {
      get { return getVarD("iTratto"); }
      set { setVar("iTratto", value); }
    }

    //----- Gruppo Moto Uniforme
    [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
    [DisplayName("Portata"), Description("Portata nel torrente"), Category("D) Moto uniforme")]
    public double Q
    {
      get { return getVarD("Q"); }
      set { setVar("Q", value); }
    }
    [DisplayName("Tipo di corrente"), Description("Tipo di corrente nel torrente"), Category("D) Moto uniforme")]
    public string Corrente
    {
      get { return getVarS("Corrente"); }
    }
    [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
    [DisplayName("Velocità"), Description("Velocità del torrente"), Category("D) Moto uniforme")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double V
    {
      get { return getVarD("V"); }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Tirante"), Description("Velocità del torrente"), Category("D) Moto uniforme")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double h
    {
      get { return getVarD("h"); }
    }

    //----- Gruppo Briglia
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Altezza briglia"), Description("Altezza della briglia"), Category("E) Briglia")]
    public double Hbriglia
    {
      get { return getVarD("Hbriglia"); }
      set { setVar("Hbriglia", value); }
    }

    //----- Gruppo Sistemazione
    [DisplayName("Pendenza compensazione"), Description("Pendenza di compensazione in %"), Category("F) Sistemazione")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double ic
    {
      get { return getVarD("ic"); }
    }
    [DisplayName("Numero briglie"), Description("Numero di briglie"), Category("F) Sistemazione")]
    public int Nbriglie
    {
      get { return getVarI("Nbriglie"); }
    }
    #endregion

    /// <summary>
    /// Turns Sezione into a drop-down that accepts only the entries of _ListofTipoSezione, since
    /// the values are exclusive.
    /// </summary>
    private class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        return true;
      }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Sezione")) return new StandardValuesCollection(_ListofTipoSezione);
        return null;
      }
    }
  }
}
