/*
 * Estimates a characteristic value of a measured parameter from a table of samples. The samples
 * live in one static DataTable shared by all instances. loadData fills that table from the
 * serialized "data" variable, and the "Misure" command lets the user edit it in a data sheet and
 * writes it back in serialized form. recalc copies the samples into Stat, selects the distribution
 * and value type from the FD and TipoVk texts, calls Stat.calcStat and stores N, Media, COV and
 * Vk. getChartData reruns recalc and plots each sample against Stat.p.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selbeZa;
using System.Data;


namespace selbeZa
{
  public class csiStimaParametriKStat : csiCalcObject
  {
    //
    // array descrizione combinazioni
    public static string[] _ListofTipoVK = new string[] { "popolazione", "media" };
    //
    public static string[] _ListofFD = new string[] { "distribuzione normale della tangente", "distribuzione normale del logaritmo", "distribuzione di student", "metodo 3-sigma", "C.O.V. stimato" };

    /// <summary>
    /// Static, so every instance reads and overwrites the same table, and the last loadData or edit
    /// decides what recalc and the chart see. It stays null until loadData runs.
    /// </summary>
    public static DataTable _data = null;   // campioni misurati TABELLA DATATABLE

      /// <summary>
      /// Unlike the other constructors, this one never calls init, so the shared _data is left as
      /// it is.
      /// </summary>
      public csiStimaParametriKStat(csiComponent component)
         : base(component, 0)
      {
      }

    public csiStimaParametriKStat(csiComponent component, int index)
         : base(component, index)
      {
         init();
      }

    public csiStimaParametriKStat(csiComponent component, int index, bool bInit)
         : base(component, index)
      {
         if (bInit) init();
      }

      public override void setDefault()
      {
        base.setDefault();
    }

      /// <summary>
      /// init calls loadData, so constructing with init fills the shared table from this object's
      /// "data" variable.
      /// </summary>
      public override void init()
      {
         base.init();
      loadData();
      }

      public override string objectName()
      {
         return ("StimaParametriKStat");
      }

      public override int csiType()
      {
         return (3285);
      }

      public override int getIcon(int mode)
      {
         return (291);
      }

      public override csiCheck getCheck(csiObject.checkMode mode)
      {
         return (csiCheck.getTrue());
      }

      //
      // restituisce la lista dei "list" associati a grafici specifici di questo oggetto (per attivare il csiAction)
      public override string[] getChartList()
      {
         return (new string[] { "x-p" });
      }

      // restituisce oggetto csiChartData con dentro le serie, etc.
      // crea il grafico dei punti (x,p)
      public override csiChartData getChartData(csiChartMode mode)
      {
         // Returns null while no table has been loaded. recalc("") runs first so that Stat
         // reflects the current samples and settings before p is evaluated. Only mode 1 adds the
         // x-p point series; any other mode returns a chart with no series.
         if (Object.Equals(_data, null))
            return(null);
         csiChartData chartData = new csiChartData();
         csiSeriesDataChart _SerieDati = null;
         recalc("");
         if (mode.mode == 1)
         {
           chartData.Title = FD;
            _SerieDati = new csiSeriesDataChart("x-p", "x", "p", csiChartType.Point);
            // creo la serie di oggetti
            for (int i = 1; i <= _data.Rows.Count; i++)
            {
              // Each sample comes from the first column. For the tangent and logarithm options it
              // is transformed and rounded to two decimals; for every other option the raw value
              // is plotted. A zero sample under the logarithm option gives -Infinity.
              double c1 = Convert.ToDouble(_data.Rows[i-1][0]);
              double x = c1;
              if (FD.Contains("tangente"))
                x = Math.Round(Math.Tan(c1*180/Math.PI),2);
              else
                if (FD.Contains("logaritmo"))
                      x = Math.Round(Math.Log(c1),2);

              double p = Stat.p(x);
              _SerieDati.addPoint(x, p);
            }
            chartData.addSeries(_SerieDati);
         }
         return (chartData);
      }

      public static DataTable createData()
      {
         DataTable data = new DataTable("Parametri");
       data.Columns.Clear();
       DataColumn c = new DataColumn("Valore");
         data.Columns.Add(c);
       
         return (data);
      }

      //----------------------------------------------------------
      public void loadData()
      {
         // Creates the shared table only once; later calls reuse the same instance and deserialize
         // this object's data into it.
         if (Object.Equals(_data, null))
         {
            DataTable data = createData();
            _data = data;
         }
       
          string serialized = getVarS("data");
          ExtDataSet.deserializeTableFromString(_data, serialized);
         // N is set to the row count after loading, so it matches the table even before recalc
         // runs.
         setVar("N", _data.Rows.Count);
      }


      //----------------------------------------------------------
      public override bool recalc(string name)
      {
      if (name.Equals("@create"))
      {
        //   inizializzazioni particolari
        return (true);
      }

      // With no table or no rows, N and Media are reset to 0 and recalc still succeeds; COV and Vk
      // keep their previous values.
      if (Object.Equals(_data, null) || _data.Rows.Count == 0)
      {
        setVar("N", 0);
        setVar("Media", 0);
        return (true);
      }

       // preparo data e flags di calcolo
       Stat.data.Clear();
       // Stat.data is cleared and refilled from column 0 on every call, in row order.
       for (int i = 1; i <= _data.Rows.Count; i++)
       {
         Stat.data.Add(Convert.ToDouble(_data.Rows[i-1][0]));
       }
         // The substring tests run in this order and the first match wins; each of the five
         // _ListofFD entries contains one of the keys, so the normale default applies only to a
         // text outside that list.
         Stat.distribuzione = Stat.DistribuzioneValore.normale;
         if (FD.Contains("tangente"))
        Stat.distribuzione = Stat.DistribuzioneValore.tangente;
      else
         if (FD.Contains("logaritmo"))
         Stat.distribuzione = Stat.DistribuzioneValore.logaritmo;
         else
         if (FD.Contains("student"))
         Stat.distribuzione = Stat.DistribuzioneValore.student;
         else
         if (FD.Contains("sigma"))
         Stat.distribuzione = Stat.DistribuzioneValore._3sigma;
         else
         if (FD.Contains("C.O.V."))
      {
        // For the estimated C.O.V. option, Stat receives this object's COV property, which has no
        // setter and holds the value stored by a previous recalc.
        Stat.distribuzione = Stat.DistribuzioneValore.cov;
        Stat.COV = COV;
      }

      // Student and 3-sigma accept at most 30 samples: 30 rows pass, while 31 show a message and
      // return false with all outputs unchanged.
      if ((Stat.distribuzione == Stat.DistribuzioneValore.student) || (Stat.distribuzione == Stat.DistribuzioneValore._3sigma))
         if (_data.Rows.Count > 30)
         {
            csiActionCommand.ShowMessage(component, this, "Numero di osservazioni > 30");
            return (false);
         }

      // Any TipoVk containing "media" selects the mean; everything else, including the default
      // "popolazione", selects the population.
      Stat.tipologia = Stat.TipologiaValore.popolazione;
       if (TipoVk.Contains("media"))
        Stat.tipologia = Stat.TipologiaValore.media;

       // Outputs are stored only after calcStat returns, from Stat's media, COV and Vk.
       Stat.calcStat();
       // aggiorna le variabili interne EDS
       setVar("N", _data.Rows.Count);
      setVar("Media", Stat.media);
      setVar("COV", Stat.COV);
      setVar("Vk", Stat.Vk);
         return (true);
      }

      public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
      {
       // Only one command is defined, so cmd.cmd is 1; its title "Misure" is also the key that
       // ExecuteAction tests.
       Dictionary<String, csiActionCommand> cmds = new Dictionary<String, csiActionCommand>();

      csiActionCommand cmd = new csiActionCommand(component, this);
      cmd.cmd = cmds.Count + 1;
         cmd.bDataEditView = true;
      cmd.bSend2obj = true;
      cmd.ot_type = csiType();
         cmd.objID = ID;
         cmd.icon = 345;
         cmd.title = "Misure";
         cmds.Add(cmd.title, cmd);
         return (cmds);
      }

      // callback eseguita da EDS
      public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
      {
      // Matches any command key starting with "Misure", and other actions go to the base class.
      // The edited table is serialized into "data" and N is updated only when ShowDataSheet
      // returns true, but the action reports true either way.
      if (component.getCommandKey(getCommands(), action).StartsWith("Misure"))
      {
        // inizializzo la variabile _data se necessario
        if (Object.Equals(_data, null))
                loadData();

         // visualizzo, modifico i dati
         if (csiActionCommand.ShowDataSheet(component,this, "Misure", _data, null))
         {
            // salvoi in serializzata
            string serialized = ExtDataSet.serializeTable2String(_data);
            setVar("data", serialized);
            setVar("N", _data.Rows.Count);
         }
         return (true);
      }
      else
         return(base.ExecuteAction(sender,action,param1,param2,param3));
      }



      // parametro geotecnico
      [Category("A) Generale"), Description("Nome del parametro geotecnico")]
      public string Parametro
      {
         get
         {
            return (getVarS("Parametro"));
         }
         set
         {
            setVar("Parametro", value);
         }
      }

      // numero di misure
      [Category("A) Generale"), DisplayName("Numero misure"), Description("Numero delle misure da elaborare")]
      public int N
      {
         get
         {
            return (getVarI("N"));
         }
      }
      // tipo k
      [Category("A) Generale"), DisplayName("Tipologia del valore k"), Description("Tipologia del valore caratteristico"), TypeConverter(typeof(objStringConverter))]
      public string TipoVk
      {
         get
         {
            return (getCheckString("TipoVk", _ListofTipoVK[0]));
         }
         set
         {
            setVar("TipoVk", value);
         }
      }

      // Funzione di distribuzione normale
      [Category("A) Generale"), DisplayName("Distribuzione"), Description("Distribuzione"), TypeConverter(typeof(objStringConverter))]
      public string FD
      {
         get
         {
            return (getCheckString("FD", _ListofFD[0]));
         }
         set
         {
            setVar("FD", value);
         }
      }

      // Risultati

      // Valore medio
      [Category("A) Generale"), DecimalAttribute(3), DisplayName("Valore medio"),
       Description("Valore medio del campione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
      public double Media
      {
         get
         {
            return (getVarD("Media"));
         }
      }

      [Category("A) Generale"), DecimalAttribute(3), DisplayName("C.O.V."),
       Description("Coefficiente di variazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
      public double COV
      {
         get
         {
            return (getVarD("COV"));
         }
      }

      // Valore caratteristico
      [Category("A) Generale"), DisplayName("Valore k"),
       Description("Valore caratteristico"), TypeConverter(typeof(edsLibraryDoubleConverter))]
      public double Vk
      {
         get
         {
            return (getVarD("Vk"));
         }
      }

      // data serializzata SOLO per ingresso dati tramite EDS
      [Browsable(false)]
      public string data
      {
         // Hidden from the grid and read-only; this class writes it through setVar in
         // ExecuteAction, and loadData deserializes from it.
         get
         {
            return (getVarS("data"));
         }
      }

      // helper class for the TipoVk and FD lists
      private class objStringConverter : StringConverter
      {
         public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
         {
            // true means show a combobox
            return true;
         }

         public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
         {
            // true will limit to list. false will show the list, but allow free-form entry
            return true;
         }

         /// <summary>
         /// Returns _ListofTipoVK for TipoVk, _ListofFD for FD, and null for any other property.
         /// </summary>
         public override TypeConverter.StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
         {
            // funzione ereditata
            if (context.PropertyDescriptor.Name == "TipoVk")
            {
               return new StandardValuesCollection(_ListofTipoVK);
            }
            else
               if (context.PropertyDescriptor.Name == "FD")
            {
               return new StandardValuesCollection(_ListofFD);
            }
            else
               return null;
         }
      }

   }
}
