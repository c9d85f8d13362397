/*
 * Stores one time step of a rainfall–runoff balance per object and shows the whole set as a table
 * and as charts. Static add overloads create and fill a record and register it with the component.
 * Each record holds time in seconds, minutes and hours, plus intensities, head, flows, step
 * volumes, running totals and their balance. The static flags are shared by every instance.
 * Together they decide which properties are hidden, which table columns are listed and which
 * charts are offered. Charts gather every stored record of this type from the component.
 */
using System;
using System.Collections.Generic;
using selbeZa;
using System.ComponentModel;


namespace selbeZa
{
  public class csiAfflussoDeflusso : csiObject
  {
    /// <summary>
    /// The flags are static, so changing one alters hiding, table columns and charts for every
    /// instance at once. By default intensity data is shown, while head, volume, infiltration and
    /// outflow details are hidden.
    /// </summary>
    public static bool bPioggia = true;
    public static bool bTirante = false;
    public static bool bVolume = false;
    public static bool bInfiltrazione = false;
    /// <summary>
    /// bUscita is read only by getHideProperties, so the table columns include Qout, Vout and
    /// SumVout whatever its value.
    /// </summary>
    public static bool bUscita = false;
    public static string parent = "";
    public static string data = "";


    /// <summary>
    /// Unlike the index constructors, this one skips init. The add overloads use it and then call
    /// createDataRow and setDefault themselves.
    /// </summary>
    public csiAfflussoDeflusso(csiComponent component)
    : base(component, 0)
    { }
    /// <summary>
    /// Always runs init after the base constructor.
    /// </summary>
    public csiAfflussoDeflusso(csiComponent component, int index)
      : base(component, index)
    {
      init();
    }
    /// <summary>
    /// With bInit false the object is built without init, which the index-only constructor always
    /// calls.
    /// </summary>
    public csiAfflussoDeflusso(csiComponent component, int index, bool bInit)
      : base(component, index)
    {
      if (bInit)
        init();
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
      return "AfflussoDeflusso";
    }
    public override int csiType()
    {
      return 612;
    }
    public override int getIcon(int mode)
    {
      return 1037;
    }
    public override csiCheck getCheck(csiObject.checkMode mode)
    {
      return csiCheck.getTrue();
    }
    /// <summary>
    /// Names are collected first from the flags and then from the extension. A name can appear
    /// twice, for example h and Htot when bTirante is false and the extension contains inv.
    /// </summary>
    public override string[] getHideProperties()
    {
      List<string> ls = new List<string>();
      if (!bUscita)
        ls.AddRange(new string[] { "Qout", "Vout", "SumVout" });
      if (!bInfiltrazione)
        ls.AddRange(new string[] { "Qinf", "Vinf", "SumVinf" });
      if (!bPioggia)
        ls.AddRange(new string[] { "it", "it_netta" });
      if (!bTirante)
        ls.AddRange(new string[] { "h", "Htot" });
      if (!bVolume)
        ls.AddRange(new string[] { "W" });

      // inv is tested first, so an extension containing both inv and lamina gets only the inv
      // names. Either extension rule hides its names whatever the flags say.
      if (getExt().Contains("inv"))
        ls.AddRange(new string[] { "h", "Htot", "W" });
      else if (getExt().Contains("lamina"))
        ls.AddRange(new string[] { "h", "H", "W" });


      return ls.ToArray();
    }

    //Properties
    //Temporali
    [SdMAttribute(uSdM.sec, uSdM.sec)]
    [System.ComponentModel.DisplayName("t(sec)")]
    [System.ComponentModel.Description("passo temporale")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double t
    {
      // Every property in this class is read-only and reads the named variable from the object's
      // data. In this file, values are written only by the add overloads.
      get { return getVarD("t"); }
    }
    [SdMAttribute(uSdM.sec, uSdM.sec)]
    [System.ComponentModel.DisplayName("t(min)")]
    [System.ComponentModel.Description("passo temporale")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double tm
    {
      get { return getVarD("tm"); }
    }
    [SdMAttribute(uSdM.sec, uSdM.sec)]
    [System.ComponentModel.DisplayName("t(ore)")]
    [System.ComponentModel.Description("passo temporale")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double th
    {
      get { return getVarD("th"); }
    }

    //ietogramma
    [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
    [System.ComponentModel.DisplayName("i")]
    [System.ComponentModel.Description("ietogramma")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double it
    {
      get { return getVarD("it"); }
    }
    [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
    [System.ComponentModel.DisplayName("i netta")]
    [System.ComponentModel.Description("ietogramma netto")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double it_netta
    {
      get { return getVarD("it_netta"); }
    }

    //carico e tirante - velocità

    [System.ComponentModel.DisplayName("h")]
    [System.ComponentModel.Description("carico")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double h
    {
      get { return getVarD("h"); }
    }
    [System.ComponentModel.DisplayName("H")]
    [System.ComponentModel.Description("Altezza totale invaso")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double Htot
    {
      get { return getVarD("Htot"); }
    }
    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [System.ComponentModel.DisplayName("W")]
    [System.ComponentModel.Description("volume invasato")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double W
    {
      // No add overload writes W or Htot, so these read whatever the row holds after setDefault.
      get { return getVarD("W"); }
    }

    //Portate
    [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
    [System.ComponentModel.DisplayName("Qin")]
    [System.ComponentModel.Description("portata entrante")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double Qin
    {
      get { return getVarD("Qin"); }
    }
    [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
    [System.ComponentModel.DisplayName("Qinf")]
    [System.ComponentModel.Description("portata infiltrata")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double Qinf
    {
      get { return getVarD("Qinf"); }
    }
    [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
    [System.ComponentModel.DisplayName("Qout")]
    [System.ComponentModel.Description("portata uscente")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double Qout
    {
      get { return getVarD("Qout"); }
    }

    //Volumi in entrata
    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [System.ComponentModel.DisplayName("Volume in entrata")]
    [System.ComponentModel.Description("Volume in entrata nell'intervallo dt")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double Vin
    {
      get { return getVarD("Vin"); }
    }
    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [System.ComponentModel.DisplayName("Volume infiltrato")]
    [System.ComponentModel.Description("Volume infiltrato nell'intervallo dt")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double Vinf
    {
      get { return getVarD("Vinf"); }
    }
    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [System.ComponentModel.DisplayName("Volume in uscita")]
    [System.ComponentModel.Description("Volume in uscita nell'intervallo dt")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double Vout
    {
      get { return getVarD("Vout"); }
    }
    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [System.ComponentModel.DisplayName("Volume entrato")]
    [System.ComponentModel.Description("Volume totale entrato")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double SumVin
    {
      get { return getVarD("SumVin"); }
    }
    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [System.ComponentModel.DisplayName("Volume totale infiltrato")]
    [System.ComponentModel.Description("Volume totale infiltrato")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double SumVinf
    {
      get { return getVarD("SumVinf"); }
    }
    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [System.ComponentModel.DisplayName("Volume uscito")]
    [System.ComponentModel.Description("Volume totale uscito")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double SumVout
    {
      get { return getVarD("SumVout"); }
    }
    [System.ComponentModel.DisplayName("Volume invasato")]
    [System.ComponentModel.Description("Volume totale invasato")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    [DecimalAttribute(6)]
    public double SumDV
    {
      // Not passed in by callers. add derives it from the totals. checkActionCommand never lists
      // it among the table columns.
      get { return getVarD("SumDV"); }
    }

    /// <summary>
    /// This overload has rain and no infiltration. The balance is SumVin minus SumVout, so totals
    /// of 120 in and 80 out give SumDV 40.
    /// </summary>
    public static csiAfflussoDeflusso add(csiComponent component, double t, double it, double it_netta, double h, double Qin, double Qout, double Vin, double Vout, double SumVin, double SumVout)
    {
      csiAfflussoDeflusso od = new csiAfflussoDeflusso(component);
      od.createDataRow();
      od.setDefault();
      od.setVar("t", t);
      // Minutes and hours are derived from the seconds passed in. For example, t = 5400 gives tm =
      // 90 and th = 1.5.
      od.setVar("tm", t / 60.0);
      od.setVar("th", t / 3600.0);
      od.setVar("it", it);
      od.setVar("it_netta", it_netta);
      od.setVar("h", h);
      od.setVar("Qin", Qin);
      od.setVar("Qout", Qout);
      od.setVar("Vin", Vin);
      od.setVar("Vout", Vout);
      od.setVar("SumVin", SumVin);
      od.setVar("SumVout", SumVout);
      od.setVar("SumDV", SumVin - SumVout);
      // The record is handed to the component only after all its values are set, so it arrives
      // complete.
      component.addNewObject(od);
      return od;
    }
    /// <summary>
    /// This overload has both rain and infiltration. The infiltrated total is subtracted from the
    /// balance as well.
    /// </summary>
    public static csiAfflussoDeflusso add(csiComponent component, double t, double it, double it_netta, double h, double Qin, double Qinf, double Qout, double Vin, double Vinf, double Vout, double SumVin, double SumVinf, double SumVout)
    {
      csiAfflussoDeflusso od = new csiAfflussoDeflusso(component);
      od.createDataRow();
      od.setDefault();
      od.setVar("t", t);
      od.setVar("tm", t / 60.0);
      od.setVar("th", t / 3600.0);
      od.setVar("it", it);
      od.setVar("it_netta", it_netta);
      od.setVar("h", h);
      od.setVar("Qin", Qin);
      od.setVar("Qinf", Qinf);
      od.setVar("Qout", Qout);
      od.setVar("Vin", Vin);
      od.setVar("Vinf", Vinf);
      od.setVar("Vout", Vout);
      od.setVar("SumVin", SumVin);
      od.setVar("SumVinf", SumVinf);
      od.setVar("SumVout", SumVout);
      // For example, SumVin 120, SumVout 80 and SumVinf 15 give SumDV 25.
      od.setVar("SumDV", SumVin - SumVout - SumVinf);
      component.addNewObject(od);
      return od;
    }

    /// <summary>
    /// This overload and the next omit it and it_netta, leaving the intensity variables as
    /// setDefault left them. Otherwise each matches the rain overload with the same infiltration
    /// choice.
    /// </summary>
    public static csiAfflussoDeflusso add(csiComponent component, double t, double h, double Qin, double Qout, double Vin, double Vout, double SumVin, double SumVout)
    {
      csiAfflussoDeflusso od = new csiAfflussoDeflusso(component);
      od.createDataRow();
      od.setDefault();
      od.setVar("t", t);
      od.setVar("tm", t / 60.0);
      od.setVar("th", t / 3600.0);
      od.setVar("h", h);
      od.setVar("Qin", Qin);
      od.setVar("Qout", Qout);
      od.setVar("Vin", Vin);
      od.setVar("Vout", Vout);
      od.setVar("SumVin", SumVin);
      od.setVar("SumVout", SumVout);
      od.setVar("SumDV", SumVin - SumVout);
      component.addNewObject(od);
      return od;
    }

    /// <summary>
    /// This overload has infiltration and no rain. The balance subtracts SumVinf as in the second
    /// overload.
    /// </summary>
    public static csiAfflussoDeflusso add(csiComponent component, double t, double h, double Qin, double Qinf, double Qout, double Vin, double Vinf, double Vout, double SumVin, double SumVinf, double SumVout)
    {
      csiAfflussoDeflusso od = new csiAfflussoDeflusso(component);
      od.createDataRow();
      od.setDefault();
      od.setVar("t", t);
      od.setVar("tm", t / 60.0);
      od.setVar("th", t / 3600.0);
      od.setVar("h", h);
      od.setVar("Qin", Qin);
      od.setVar("Qinf", Qinf);
      od.setVar("Qout", Qout);
      od.setVar("Vin", Vin);
      od.setVar("Vinf", Vinf);
      od.setVar("Vout", Vout);
      od.setVar("SumVin", SumVin);
      od.setVar("SumVinf", SumVinf);
      od.setVar("SumVout", SumVout);
      od.setVar("SumDV", SumVin - SumVout - SumVinf);
      component.addNewObject(od);
      return od;
    }

    /// <summary>
    /// Only command 1 in mode 0 is changed: its columns become a semicolon list whose order follows
    /// the flags. Every other command is returned untouched.
    /// </summary>
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      if (ac.cmd == 1)
      {
        if (ac.mode == 0)
        {
          // With the default flags the result is
          // t;tm;th;it;it_netta;Qin;Qout;Vin;Vout;SumVin;SumVout. The last name has no trailing
          // separator.
          string s = "t;tm;th;";
          if (bPioggia)
            s += "it;it_netta;";
          if (bTirante)
            s += "h;Htot;";
          if (bVolume)
            s += "W;";
          s += "Qin;";
          if (bInfiltrazione)
            s += "Qinf;";
          s += "Qout;";
          s += "Vin;";
          if (bInfiltrazione)
            s += "Vinf;";
          s += "Vout;";
          s += "SumVin;";
          if (bInfiltrazione)
            s += "SumVinf;";
          s += "SumVout";
          ac.columns = s;
        }
      }
      return ac;
    }
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      // Returns a single command, code 12, keyed by its title Grafici and tied to this object's
      // type and ID.
      Dictionary<string, csiActionCommand> ls = new Dictionary<string, csiActionCommand>();
      csiActionCommand ac = null;
      ac = new csiActionCommand(component, this);
      ac.cmd = 12;
      ac.ot_type = csiType();
      ac.objID = ID;
      ac.title = "Grafici";
      ac.icon = 250;
      ac.bDataListView = true;
      ac.bNoObjAction = true;
      ac.bListAction = true;
      ls.Add(ac.title, ac);
      return ls;
    }
    /// <summary>
    /// getChartData treats mode.mode as a 1-based index into this list. With the default flags, 1
    /// is i, 2 is Q and 3 is V. Turning bPioggia off shifts every later number down by one.
    /// </summary>
    public override string[] getChartList()
    {
      List<string> ls = new List<string>();
      if (bPioggia)
        ls.Add("i");
      ls.Add("Q");
      ls.Add("V");
      if (bVolume)
        ls.Add("W");
      return ls.ToArray();
    }
    public override csiChartData getChartData(csiChartMode mode)
    {
      csiChartData cd = new csiChartData();
      csiSeriesDataChart c = null;
      // Charts read every object of type 612, the value csiType returns, so each series covers
      // all stored time steps, not only this row.
      csiObject[] ls = component.getObjects(612);
      string[] chartlist = getChartList();
      // An empty list, or a mode past its end, returns an empty chart with no title.
      if (chartlist == null || chartlist.Length == 0 || mode.mode > chartlist.Length)
        return cd;

      string cmdchart = chartlist[mode.mode - 1];

      // The title is set before the null check below, so a missing object list still yields a
      // titled chart with no series.
      if (cmdchart.Equals("i"))
        cd.Title = "Ietogrammi";
      else if (cmdchart.Equals("Q"))
        cd.Title = "Portate";
      else if (cmdchart.Equals("V"))
        cd.Title = "Volumi";
      else if (cmdchart.Equals("W"))
        cd.Title = "Invaso";
      else
        return cd;

      if (ls == null)
        return cd;

      if (cmdchart.Equals("i"))
      {
        // x is the 1-based position of each record in the list from getObjects, not its stored t.
        // Series 1 plots it and series 2 plots it_netta.
        c = new csiSeriesDataChart("1", "t[min]", "i/i netta[mm/h]", csiChartType.Column);
        for (int r = 1; r <= ls.Length; r++)
          c.addPoint(r, ls[r - 1].getVarD("it"));
        cd.addSeries(c);

        c = new csiSeriesDataChart("2", "t[min]", "i/i netta[mm/h]", csiChartType.Column);
        for (int r = 1; r <= ls.Length; r++)
          c.addPoint(r, ls[r - 1].getVarD("it_netta"));
        cd.addSeries(c);
      }
      else if (cmdchart.Equals("Q"))
      {
        c = new csiSeriesDataChart("1", "t[min]", "Qin[mc/s]", csiChartType.Line);
        for (int r = 1; r <= ls.Length; r++)
          c.addPoint(r, ls[r - 1].getVarD("Qin"));
        cd.addSeries(c);

        c = new csiSeriesDataChart("2", "t[min]", "Qout[mc/s]", csiChartType.Line);
        for (int r = 1; r <= ls.Length; r++)
          c.addPoint(r, ls[r - 1].getVarD("Qout"));
        cd.addSeries(c);

        // A third infiltration series is added only when bInfiltrazione is set. The V branch below
        // does the same.
        if (bInfiltrazione)
        {
          c = new csiSeriesDataChart("3", "t[min]", "Qinf[mc/s]", csiChartType.Line);
          for (int r = 1; r <= ls.Length; r++)
            c.addPoint(r, ls[r - 1].getVarD("Qinf"));
          cd.addSeries(c);
        }
      }
      else if (cmdchart.Equals("V"))
      {
        c = new csiSeriesDataChart("1", "t[min]", "Vin[mc/s]", csiChartType.FastLine);
        for (int r = 1; r <= ls.Length; r++)
          c.addPoint(r, ls[r - 1].getVarD("Vin"));
        cd.addSeries(c);
        c = new csiSeriesDataChart("2", "t[min]", "Vout[mc/s]", csiChartType.FastLine);
        for (int r = 1; r <= ls.Length; r++)
          c.addPoint(r, ls[r - 1].getVarD("Vout"));
        cd.addSeries(c);
        if (bInfiltrazione)
        {
          c = new csiSeriesDataChart("3", "t[min]", "Vinf[mc/s]", csiChartType.FastLine);
          for (int r = 1; r <= ls.Length; r++)
            c.addPoint(r, ls[r - 1].getVarD("Vinf"));
          cd.addSeries(c);
        }

      }
      else if (cmdchart.Equals("W"))
      {
        // W is in the chart list only when bVolume is set, so reaching this branch means the W
        // series is always drawn. The h series is added only if bTirante is also set.
        if (bVolume)
        {
          c = new csiSeriesDataChart("1", "t[min]", "W[mc]", csiChartType.FastLine);
          for (int r = 1; r <= ls.Length; r++)
            c.addPoint(r, ls[r - 1].getVarD("W"));
          cd.addSeries(c);
        }
        if (bTirante)
        {
          c = new csiSeriesDataChart("2", "t[min]", "h[m]", csiChartType.FastLine);
          for (int r = 1; r <= ls.Length; r++)
            c.addPoint(r, ls[r - 1].getVarD("h"));
          cd.addSeries(c);
        }
      }
      return cd;

    }
  }
}
