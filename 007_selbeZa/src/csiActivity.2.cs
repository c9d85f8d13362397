/*
 * Models a schedule activity of type 380 whose fields live in the component's variable store, read
 * through getVarS and written through setVar. Shared static fields configure every instance at
 * once: _linkProcess is the link stamped on new and imported activities, _ListofTipoResources
 * lists which resource types can attach, and _ListofRisks feeds the risk drop-down. getCommands
 * builds a command set keyed by title, and ExecuteAction turns the action number back into a title
 * to open costs, associated resources or a risk document. calc derives duration and cost either
 * from delegates or from linked rows of type 396, and draw renders the activity as a bar whose
 * width follows its duration. Activities round-trip through a semicolon-separated text file via
 * loadExternalData and saveExternalData.
 */
using DocumentFormat.OpenXml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;

namespace selbeZa
{
  /// <summary>
  /// attività
  /// </summary>
  public class csiActivity : csiWp
  {
    /// <summary>
    /// Property-grid converter that offers a fixed list of values. Only a property named "Rischi"
    /// gets entries, taken from the static _ListofRisks; any other property gets null.
    /// </summary>
    public class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }

      /// <summary>
      /// Returning true makes the listed values exclusive, so the grid offers a drop-down choice
      /// instead of free text.
      /// </summary>
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        return true;
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Rischi"))
          return new TypeConverter.StandardValuesCollection(_ListofRisks);
        else
          return null;
      }

    }

    /// <summary>
    /// These three statics are what objectName, objectListName and getIcon return. set can replace
    /// them, which changes every activity at once.
    /// </summary>
    public static string _objectName = "Activity";
    public static string _objectListName = "Activity";
    public static int _getIcon = 390;
    // lista dei tipi di risorse associabili
    public static string[,] _ListofTipoResources = null;
    /// <summary>
    /// setDefault and loadExternalData assign this link to activities. Before importing,
    /// loadExternalData also deletes the existing activities that carry it.
    /// </summary>
    static public string _linkProcess = "";
    static public System.Data.DataTable _data = null;
    static public string[] _ListofRisks = null;

    /// <summary>
    /// This constructor skips init, while the indexed constructor below runs it.
    /// </summary>
    public csiActivity(csiComponent component) : base(component, 0)
    {
    }

    public csiActivity(csiComponent component, int index) : base(component, index)
    {
      init();
    }

    /// <summary>
    /// Defaults are copied from the component's object of the same type. The link is then forced to
    /// the current _linkProcess.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
      copyFrom(component.getObject(csiType()));
      Link = _linkProcess;
    }

    public override void init()
    {
      base.init();
    }

    public override string objectName()
    {
      return _objectName;
    }

    public override string objectListName()
    {
      return _objectListName;
    }

    /// <summary>
    /// icona di un oggetto X
    /// </summary>
    public override int getIcon(int mode)
    {
      return _getIcon;
    }

    override public int csiType()
    {
      return 380;
    }

    public override string getName()
    {
      return Codice;
    }

    public override string getPropKeyName()
    {
      return "Codice";
    }
    /// <summary>
    /// copia un oggetto di classe attività
    /// </summary>
    /// <param name="csiObj">oggetto da copiare</param>
    override public void copyFrom(csiObject csiObj)
    {
      base.copyFrom(csiObj);
      // The cast throws InvalidCastException if the source is not an activity. An empty
      // description falls back to the title.
      csiActivity csiAct = (csiActivity)csiObj;
      Descrizione = csiAct.Descrizione;
      if (Descrizione.Equals("")) Descrizione = Titolo;
    }

    /// <summary>
    /// metodo che gestisce l'evento associato alla proprietà con attributo editor
    /// </summary>
    /// <param name="sender">oggetto sorgente</param>
    /// <param name="varname">nome della proprietà</param>
    /// <param name="value">valore della proprietà</param>
    /// <returns>valore cambiato della proprietà</returns>
    public override string find(object sender, string varname, string value)
    {
      // The edsFindObjectEditor on Classificazione routes here. The user picks from base types
      // whose Categoria starts with "Lavorazioni", and the chosen Nome becomes the value.
      // Cancelling or picking an empty name yields "" instead of the previous value. Any other
      // property keeps its value.
      if (varname.Equals("Classificazione"))
      {
        csiTipo csiTipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", 262,
          "Categoria Like 'Lavorazioni%'", true, null, false);

        if (csiTipo != null && !csiTipo.Nome.Equals("")) return csiTipo.Nome;
        else return "";

      }
      return value;

    }

    override public double calc(object sender, string varname, double value)
    {
      // Delegates take priority: fDurata computes Durata from Costo, and fCosto computes Costo
      // from Durata. Only when no delegate is set are values taken from linked rows of type 396.
      if (varname.Equals("Durata") && !Equals(fDurata, null))
      {
        return fDurata(Costo);
      }
      else
        if (varname.Equals("Costo") && !Equals(fCosto, null))
      {
        return fCosto(Durata);
      }
      else
      if (varname.Equals("Durata"))
      {
        // Duration is the second element that getStatisticData2 returns over the linked rows' Ore
        // field, divided by 8. A value of 40 gives 5. With no linked rows or a null result, the
        // incoming value is kept.
        if (component.getDataCount(396, "Link", getLink()) > 0)
        {
          double[] ore = component.getStatisticData2(396, "Ore", "Link", getLink());
          if (!Equals(ore, null)) return ore[1] / 8;
          else return value;
        }
        else return value;
      }
      else
      if (varname.Equals("Costo"))
      {
        // Cost uses the second element of the Importo statistics with no scaling. It falls back to
        // the incoming value in the same cases as duration.
        if (component.getDataCount(396, "Link", getLink()) > 0)
        {
          double[] importo = component.getStatisticData2(396, "Importo", "Link", getLink());
          if (!Equals(importo, null)) return importo[1];
          else return value;
        }
        else return value;
      }
      else return (value);
    }

    /// <summary>
    /// imposta l'elemento da usare nei legami
    /// </summary>
    public static void set(string oname, string olistname, int icon)
    {
      // These fields are static, so this renames and re-icons the activity type for all instances.
      _objectName = oname;
      _objectListName = olistname;
      _getIcon = icon;
    }

    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> cmds = base.getCommands();
      csiActionCommand cmd = null;

      // lista associata alle tipologie di oggetti che fanno da risorsa

      if (!Equals(_ListofTipoResources, null))
      {
        // Each row of _ListofTipoResources holds the resource type name in column 0, its
        // association table in column 1 and the owning object name in column 2. A row becomes a
        // command only if it is owned by this object name, its type name resolves to a non-zero
        // type, and that type has an object.
        for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
        {
          string resParentName = _ListofTipoResources[i - 1, 2];
          if (!resParentName.Equals(objectName())) continue;
          string tiporisorsa = _ListofTipoResources[i - 1, 0];
          int restype = component.getCsiTypeByName(tiporisorsa);
          if (restype == 0) continue;
          csiObject csiObj = component.getObject(restype);
          if (!Equals(csiObj, null))
          {
            cmd = new csiActionCommand(component, this);
            // Command numbers follow insertion order (Count + 1), and titles are dictionary keys.
            // A resource list name equal to "Costi", "Rischi" or a base-class title therefore
            // makes Add throw ArgumentException.
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;         // come lista
            cmd.icon = csiObj.getIcon(0);
            cmd.ot_type = csiObj.csiType();
            cmd.title = csiObj.objectListName();
            cmds.Add(cmd.title, cmd);
          }

        }
      }

      cmd = new csiActionCommand(component, this);
      cmd.cmd = cmds.Count + 1;
      cmd.bSend2obj = true;
      cmd.bDataEditView = true;
      cmd.bDataListView = true;         // come lista
      cmd.icon = 1319;
      // "Costi" targets type 396, the same rows that calc reads for duration and cost.
      cmd.ot_type = 396;
      cmd.title = "Costi";
      cmds.Add(cmd.title, cmd);

      cmd = new csiActionCommand(component, this);
      cmd.cmd = cmds.Count + 1;
      cmd.bSend2obj = true;
      cmd.bCADView = true;
      cmd.bDataEditView = true;
      cmd.bDataListView = true;         // come lista
      cmd.icon = 1089;
      // "Rischi" targets this activity's own type and ID and asks for a view refresh.
      // ExecuteAction intercepts it to open the risk document.
      cmd.ot_type = csiType();
      cmd.objID = ID;
      cmd.title = "Rischi";
      cmd.bRefreshView = true;


      cmds.Add(cmd.title, cmd);





      return cmds;
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      // The action number is turned back into a command title, which the branches below compare
      // with the titles set in getCommands.
      string comando = component.getCommandKey(getCommands(), action);

      if (comando.Equals("Costi"))
      {
        // The activity's link is handed to csiActivityCost through its static _linkActivity before
        // switching to the type 396 view with command 54.
        csiActivityCost._linkActivity = this.getLink();
        csiActionCommand cmd = new csiActionCommand(component, this);
        cmd.cmd = 54;
        cmd.title = "Costi";
        cmd.ot_type = 396;
        cmd.csiObj = this;
        component.switchCommand(cmd);

        return true;
      }
      else

      if (!Equals(_ListofTipoResources, null))
      {
        // The resource branch does not return. After showing associations, control still reaches
        // the Rischi check and then the base ExecuteAction.
        for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
        {
          string resParentName = _ListofTipoResources[i - 1, 2];
          if (!resParentName.Equals(objectName())) continue;
          string tiporisorsa = _ListofTipoResources[i - 1, 0];
          string tipotabella = _ListofTipoResources[i - 1, 1];
          int restype = component.getCsiTypeByName(tiporisorsa);
          if (restype == 0) continue;
          csiObject csiObj = component.getObject(restype);
          if (!Equals(csiObj, null)) if (comando.Equals(csiObj.objectListName()))
            {
              // Associations are queried by resource object name, table type and the key
              // objectName + "." + getName(), for example "Activity.A1" for code A1 under the
              // default names. The Link1 values of the matches form the selection "associazioni",
              // which is shown in the resource's edit view.
              csiObject[] associazioni = component.queryAssociazioni(csiObj.objectName(), tipotabella, objectName() + "." + getName());
              if (associazioni.Length > 0)
              {
                List<string> items = component.getSelectionByAssociazioni(associazioni, "Link1");
                if (items.Count > 0)
                {
                  component.addSelection("associazioni", items);
                  csiActionCommand.ShowDataEditSelection(component, this, csiObj.csiType(), "associazioni");
                }
                else csiActionCommand.ShowMessage(component, this, "Non sono presenti elementi");

              }
              else csiActionCommand.ShowMessage(component, this, "Non sono presenti elementi");
            }

        }
      }

      // The match uses Contains, not Equals, so any command title containing "Rischi" lands here.
      // This branch always returns true.
      if (comando.Contains("Rischi"))
      {
        csiTipo csiTipo = component.getTipo("Lavorazioni", Classificazione);
        if (!Equals(csiTipo, null))
        {

          // The template is the .docx in the safety folder named after the classification type.
          // printTemplate returns a document path, and that document is opened only if the file
          // exists.
          string filename = component.getSicurezzaPath("") + csiTipo.Nome + ".docx";
          if (!filename.Equals("") && File.Exists(filename))
          {
            filename = csiTipo.printTemplate(filename, 0);
            if (File.Exists(filename))
            {

              csiActionCommand cmd = new csiActionCommand(component, this);
              cmd.ShowDocumentEditor(filename, false);
            }

          }
          else csiActionCommand.ShowMessage(component, this, "Impossibile visualizzare il documento rischi");
        }
        else csiActionCommand.ShowMessage(component, this, "Classificazione non corretta. Impossibile visualizzare i rischi");

        return true;
      }
      else return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Description("Classificazione dell'attività"), Category("A) Generale")]
    [Position(0, -1, 0)]
    public string Classificazione
    {
      get
      {
        return getVarS("Classificazione");
      }
      set
      {
        setVar("Classificazione", value);
      }
    }


    [TypeConverter(typeof(edsMultilineStringConverter)),
    Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Description("Descrizione"), Category("A) Generale")]
    public string Descrizione
    {
      get
      {
        return getVarS("Descrizione");
      }
      set
      {
        setVar("Descrizione", value);
      }
    }

    /// <summary>
    /// carica le attività da un file di testo
    /// </summary>
    public override bool loadExternalData(string filename)
    {
      // The import first deletes every activity whose Link equals _linkProcess, then adds one
      // activity for each valid line.
      System.IO.StreamReader fs = new System.IO.StreamReader(filename);
      string line = fs.ReadLine();
      component.clearData(csiType(), "Link", _linkProcess);

      while (!Equals(line, null))
      {
        // An empty line stops the import. A line of only spaces is different: it trims to "",
        // splits into one field and is skipped. Lines starting with # or // are comments, which
        // also skips the #WBS header that saveExternalData writes.
        if (line.Equals("")) break;
        line = line.Trim();
        if (line.StartsWith("#") || line.StartsWith("//") ) { line = fs.ReadLine(); continue; }
        string[] words = line.Split(';');
        // Lines with fewer than five fields are skipped. The sixth field, Classificazione, is
        // optional.
        if (words.Length < 5) { line = fs.ReadLine(); continue; }
        string codice = "";
        string descrizione = "";
        double costo = 0;
        string classificazione = "";
        DateTime di = DateTime.Today;
        DateTime de = DateTime.Today;
        de = de.AddDays(1);
        // Codice;Descrizione;Data_Ini;Data_Fine;Importo;Classificazione
        try
        {
          codice = (words[0]);
          codice = codice.Trim();
          descrizione = (words[1]);
          //parte da un Kick-off
          if (words[2].StartsWith("KO+")) di = getAbsDateTimeIni(words[2]);
          else
            di = DateTime.Parse(words[2]);
          if (words[3].EndsWith("gg")) de = getAbsDateTimeEnd(di, words[3]);
          else
            de = DateTime.Parse(words[3]);
          costo = Convert.ToDouble(words[4]);
          if (words.Length > 5) classificazione = words[5];
        }
        catch
        {
          line = fs.ReadLine();
          continue;
        }
        csiActivity csiAct = (csiActivity)add(component, csiType(), codice, descrizione, di, de, costo);
        if (!Equals(csiAct, null))
        {
          csiAct.Link = _linkProcess;
          // Codes whose getLevel is 1 or less become grouping rows.
          csiAct.Raggruppamento = getLevel(codice) <= 1;
          csiAct.Classificazione = classificazione;
          csiAct.onAfterInsert("listloading");
        }
        line = fs.ReadLine();

      }

      fs.Close();
      return true;
    }

    public override bool saveExternalData(string filename, string filter)
    {
      char sep = ';';
      StreamWriter fs = new StreamWriter(filename);
      // loadExternalData treats the "#WBS" header as a comment, so a saved file can be imported
      // again.
      fs.WriteLine("#WBS");

      csiObject[] list = component.getObjects(csiType());
      if (!Equals(list, null))
        for (int i = 1; i <= list.GetLength(0); i++)
        {
          csiActivity csiAct = (csiActivity)list[i - 1];
          // The title is written in the second column. The classification column appears only when
          // it is non-empty, matching the loader's optional sixth field. Dates use
          // ToShortDateString in the current culture, which DateTime.Parse reads back under the
          // same culture.
          if (csiAct.Classificazione == "")
            fs.WriteLine(csiAct.Codice + sep + csiAct.Titolo + sep +
             csiAct.DataInizio.ToShortDateString() + sep + csiAct.DataFine.ToShortDateString() + sep + csiAct.Costo.ToString());
          else
            fs.WriteLine(csiAct.Codice + sep + csiAct.Titolo + sep +
             csiAct.DataInizio.ToShortDateString() + sep + csiAct.DataFine.ToShortDateString() + sep + csiAct.Costo.ToString() + sep +
             csiAct.Classificazione);

        }
      fs.Close();
      return true;
    }

    /// <summary>
    /// draw
    /// </summary>
    /// <param name="mode"></param>
    public override void draw(csiDrawMode mode)
    {
      IEdsCADView odcad = mode.cadView();
      csiObject project = component.getDrawObject(odcad);
      csiRifInfo rifi = project.getChildRif(this);
      // Height is the fixed scale sc2 and width is Durata times sc. A 5-day activity with sc 2 is
      // 10 units wide.
      double kh = rifi.sc2;
      double kw = Durata * rifi.sc;

      odcad.setTooltip(getTooltip(mode));
      odcad.setLink(getLink());
      csiTipo csiTipo = component.getTipo("Lavorazioni", Classificazione);
      string shx = "X";
      // If the classification resolves to a Lavorazioni type, the fill pattern string changes from
      // "X" to "//".
      if (!Equals(csiTipo, null))
      {
        shx = "//";
      }
      odcad.addRectangle(csiColor.byLayer, shx, rifi.x, rifi.y, kw, kh, 0);
      odcad.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
      string txt = Durata.ToString() + "gg";
      // The label shrinks to fit. With kh 10, a text of n characters needs width n × 10/4 × 0.8 =
      // 2n. So "5gg" needs 6, "5" alone needs 2, and narrower bars get no label. Text height is
      // kh/4, centred a third of the way up the bar.
      if (kw < txt.Length * kh / 4 * 0.8) txt = Durata.ToString();
      if (kw < txt.Length * kh / 4 * 0.8) txt = "";
      odcad.addText(rifi.x + kw / 2, rifi.y + kh / 3, txt, kh / 4);
      // Justification and color are reset to defaults so later drawing on the shared view is not
      // affected.
      odcad.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
      odcad.setColor(csiColor.byLayer);
    }
  }
}
