/*
 * Models a technical element of type 473 in a maintenance manual, arranged in three levels named
 * Opera, Unità and Titolo and ordered by Pos. Elements are created one at a time through the
 * static add, in bulk from an XML manual by loadExternalData, or from a CSV file through the
 * "Importa" command. getCommands exposes the child lists Requisiti, Controlli, Anomalie and
 * Interventi, plus any resource types configured in the static _ListofTipoResources. ExecuteAction
 * runs the import and shows resource associations, then passes every action on to the base class.
 * The Opera and Unità properties resolve the stored ids to the titles of related objects and cache
 * those titles in the variable store.
 */
using DocumentFormat.OpenXml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace selbeZa
{
  /// <summary>
  /// elemento tecnico
  /// </summary>
  public class csiElementoTecnico : csiPd
  {
    // lista dei tipi di risorse associabili
    public static string[,] _ListofTipoResources = null;

    /// <summary>
    /// The first two constructors do not call init. Only the three-argument constructor does, and
    /// only when bInit is true.
    /// </summary>
    public csiElementoTecnico(csiComponent component) : base(component, 0)
    {

    }

    public csiElementoTecnico(csiComponent component, int index) : base(component, index)
    {

    }

    public csiElementoTecnico(csiComponent component, int index, bool bInit) : base(component, index)
    {
      if (bInit) init();
    }

    public override void setDefault()
    {
      base.setDefault();
      // Titolo is cleared before copying from the component's object of this type. Pos then takes
      // the component's next value for "Pos", and Convert.ToInt32 throws FormatException if that
      // value is not a whole number.
      Titolo = "";
      copyFrom(component.getObject(csiType()));
      Pos = Convert.ToInt32(component.getNextName(csiType(), "Pos", ""));
    }

    public override string objectName()
    {
      return "ElementoTecnico";
    }

    public override string objectListName()
    {
      return "Elementitecnici";
    }

    public override int csiType()
    {
      return 473;
    }

    /// <summary>
    /// icona di un oggetto X
    /// </summary>
    public override int getIcon(int mode)
    {
      return 251;
    }

    /// <summary>
    /// The check result is csiCheck.getTrue() whatever the mode.
    /// </summary>
    public override csiCheck getCheck(checkMode mode)
    {
      return csiCheck.getTrue();
    }
    /// <summary>
    /// copia un oggetto di classe elemento tecnico
    /// </summary>
    /// <param name="csiObj">oggetto da copiare</param>
    public override void copyFrom(csiObject csiObj)
    {
      base.copyFrom(csiObj);
      // The cast throws InvalidCastException for any source that is not an element. Ids, title and
      // description are copied explicitly after the base copy.
      csiElementoTecnico csiAct = (csiElementoTecnico)csiObj;
      IdCorpoOpera = csiAct.IdCorpoOpera;
      IdUnitaTecnologica = csiAct.IdUnitaTecnologica;
      Titolo = csiAct.Titolo;
      Descrizione = csiAct.Descrizione;
    }

    /// <summary>
    /// campi da non mostrare nelle proprietà 
    /// </summary>
    public override string[] getHideProperties()
    {
      // Codice and Raggruppamento are hidden in addition to the base class's list.
      List<string> list = new List<string>(base.getHideProperties());
      list.AddRange(new string[] { "Codice", "Raggruppamento"});
      return list.ToArray();
    }

    public static csiElementoTecnico add(csiComponent component, int IdCorpoOpera, int IdUnitaTecnologica, string elemTitolo, string elemText)
    {
      // Pos is one more than the current number of type 473 rows, so with four rows the new
      // element gets 5.
      int pos = component.getDataCount(473);
      csiElementoTecnico csiLav = new csiElementoTecnico(component);
      // loadExternalData follows the same order: createDataRow, then setDefault, then the field
      // assignments, then addNewObject.
      csiLav.createDataRow();
      csiLav.setDefault();
      csiLav.IdCorpoOpera = IdCorpoOpera;
      csiLav.IdUnitaTecnologica = IdUnitaTecnologica;
      csiLav.Titolo = elemTitolo;
      csiLav.Descrizione = elemText;
      csiLav.Pos = ++pos;
      component.addNewObject(csiLav);
      return csiLav;
    }

    /// <summary>
    /// nomi della variabili dei livelli
    /// </summary>
    public override string[] getVarsLevel()
    {
      // Level names pair by position with the icons in getIconsLevel, so both arrays keep three
      // entries in matching order.
      return new string[] { "Opera", "Unità", "Titolo" };
    }

    /// <summary>
    /// nome della variabile Pos
    /// </summary>
    public override string getVarPos()
    {
      return "Pos";
    }

    /// <summary>
    /// icone dei livelli
    /// </summary>
    public override int[] getIconsLevel()
    {
      return new int[] { 251, 1182, getIcon(0) };
    }

    /// <summary>
    /// metodo che consente il caricamento di dati esterni
    /// </summary>
    public override bool canLoadExternalData(int mode)
    {
      return true;
    }

    /// <summary>
    /// metodo che restituisce il filtro di importazione
    /// </summary>
    public override string getFilterImportData(int mode)
    {
      return "XML|*.xml";
    }

    /// <summary>
    /// metodo che carica risorse da external data
    /// </summary>
    /// <param name="filename">nome del file contenente i dati</param>
    /// <returns>true se tutto ok</returns>
    public override bool loadExternalData(string filename)
    {
      // Only names ending in lower-case ".xml" are accepted, because EndsWith here is
      // case-sensitive.
      if (!filename.EndsWith(".xml")) return false;
      XmlDocument doc = new XmlDocument();
      // With XmlResolver set to null, no external resources such as DTDs or entities are fetched
      // during Load.
      doc.XmlResolver = null;
      try
      {
        doc.Load(filename);
      }
      catch (Exception ex)
      {
        // A load failure is reported as a warning and returns false. Existing elements stay
        // untouched, because clearing happens only after a successful load.
        component.addWarning("Errore nel caricamento del manuale: " + ex.Message);
        return false;
      }

      // Existing elements are removed from here on. A document without a ManualeManutenzione root
      // still returns true, with the list now empty.
      component.clearData(473);
      XmlNodeList list = doc.SelectNodes("ManualeManutenzione");
      if (list.Count == 0) return true;
      // The component's progress counter is reset. Its label is updated for each Opera using that
      // node's inner text.
      component.executeProcess = 0;
      component.executeProcessLabel = "Caricamento dati";
      // Expected layout is ManualeManutenzione/Opera[@Nome]/Unità[@Nome]/Elemento[@Titolo], with
      // the element's text as its description. Other child nodes are ignored.
      list = doc.SelectNodes("ManualeManutenzione/Opera");
      foreach (XmlNode node in list)
      {
        string Opera = "";
        string Unità = "";
        string Titolo = "";
        string Descrizione = "";
        // pos restarts at 0 for each Opera and keeps counting across its Unità nodes. An Opera
        // with units of 2 and 3 elements numbers them 1 to 5. Titolo also carries over from the
        // previous Elemento when one lacks the attribute.
        int pos = 0;
        component.executeProcessLabel = "Caricamento dati " + node.InnerText;
        foreach (XmlAttribute attr in node.Attributes)
        {
          if (attr.Name.Equals("Nome")) Opera = attr.Value;
        }
        foreach (XmlNode n in node.ChildNodes)
        {
          if (n.Name.Equals("Unità"))
          {
            foreach (XmlAttribute attr in n.Attributes)
            {
              if (attr.Name.Equals("Nome")) Unità = attr.Value;
            }
            foreach (XmlNode nu in n.ChildNodes)
            {
              if (nu.Name.Equals("Elemento"))
              {
                foreach (XmlAttribute attr in nu.Attributes)
                {
                  if (attr.Name.Equals("Titolo")) Titolo = attr.Value;
                }
                Descrizione = nu.InnerText;
                // Each new element is built from the component's object for type 473 at index 0,
                // then initialized in the same order as add.
                csiElementoTecnico elem = (csiElementoTecnico)component.getObject(473, 0);
                elem.createDataRow();
                elem.setDefault();
                elem.IdCorpoOpera = IdCorpoOpera;
                elem.IdUnitaTecnologica = IdUnitaTecnologica;
                elem.Titolo = Titolo;
                elem.Descrizione = Descrizione;
                elem.Pos = ++pos;
                component.addNewObject(elem);
              }
            }

          }
        }
      }

      return true;
    }

    /// <summary>
    /// restituisce i comandi relativi all'oggetto rappresentato
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> cmds = base.getCommands();
      csiActionCommand cmd = null;


      // "Importa" is numbered after the base commands and sent to the object. The four child-list
      // commands below all use command number 1, target types 474, 487, 476 and 477, and do not
      // set bSend2obj.
      cmd = new csiActionCommand(component, this);
      cmd.cmd = cmds.Count + 1;
      cmd.bSend2obj = true;
      cmd.icon = 1190;
      cmd.bDataEditView = true;
      cmd.bDataListView = true;         // come lista
      cmd.title = "Importa";
      cmds.Add(cmd.title, cmd);

      cmd = new csiActionCommand(component, this);

      cmd.cmd = 1;
      cmd.ot_type = 474;
      cmd.icon = 1190;
      cmd.bDataEditView = true;
      cmd.bDataListView = true;         // come lista
      cmd.title = "Requisiti";
      cmds.Add(cmd.title, cmd);

      cmd = new csiActionCommand(component, this);
      cmd.cmd = 1;
      cmd.ot_type = 487;
      cmd.icon = 1190;
      cmd.bDataEditView = true;
      cmd.bDataListView = true;         // come lista
      cmd.title = "Controlli";
      cmds.Add(cmd.title, cmd);

      cmd = new csiActionCommand(component, this);
      cmd.cmd = 1;
      cmd.ot_type = 476;
      cmd.icon = 1190;
      cmd.bDataEditView = true;
      cmd.bDataListView = true;         // come lista
      cmd.title = "Anomalie";
      cmds.Add(cmd.title, cmd);

      cmd = new csiActionCommand(component, this);
      cmd.cmd = 1;
      cmd.ot_type = 477;
      cmd.icon = 1190;
      cmd.bDataEditView = true;
      cmd.bDataListView = true;         // come lista
      cmd.title = "Interventi";
      cmds.Add(cmd.title, cmd);

      // lista associata alle tipologie di oggetti che fanno da risorsa

      if (!Equals(_ListofTipoResources, null))
      {
        // Column 0 holds the resource type name, column 1 the association table and column 2 the
        // owning object name. Titles are dictionary keys, so a duplicate title makes Add throw
        // ArgumentException.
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

      return cmds;
    }

    /// <summary>
    /// metodo che esegue l'azione sul documento
    /// </summary>
    /// <param name="sender">oggetto sorgente</param>
    /// <param name="action">azione selezionata</param>
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      string comando = component.getCommandKey(getCommands(), action);

      if (comando.Equals("Importa"))
      {
        // The import runs only after a yes answer and a non-empty file choice. The user sees
        // either importCSV's success or failure message or the text of the exception it throws.
        if (csiActionCommand.ShowQueryYesNo(component, this, "Ricreo la lista degli elementi?"))
        {

          string filename = csiActionCommand.OpenFileDialog(component, this, "file da importare", "file csv|*.csv", "");
          if (!Equals(filename, null) && !filename.Equals(""))
          {
            // Each entry pairs an element property name with a CSV column name, for example
            // IdCorpoOpera with "Opera".
            Dictionary<string, string> ColName = new Dictionary<string, string>();
            ColName.Add("Titolo", "Titolo");
            ColName.Add("Descrizione", "Descrizione");
            ColName.Add("IdCorpoOpera", "Opera");
            ColName.Add("IdUnitaTecnologica", "Unità");
            try
            {
              if (csiDataImport.importCSV(filename, component, csiType(), ColName))
                csiActionCommand.ShowMessage(component, this, "Importazione eseguita con successo");
              else
                csiActionCommand.ShowMessage(component, this, "Impossibile eseguire l'importazione");
            }
            catch (Exception ex)
            {
              csiActionCommand.ShowMessage(component, this, "Impossibile eseguire l'importazione: " + ex.Message);
            }
          }
        }

      }


      // The Importa branch does not return, so execution continues into the resource check and
      // always ends in the base ExecuteAction.
      if (!Equals(_ListofTipoResources, null))
      {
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
              // Resource objects are matched with the pattern objectName + ".*" against the key
              // made of this element's object name and getName. When no association or selection
              // item is found, nothing is shown.
              csiObject[] associazioni = component.queryAssociazioni(csiObj.objectName() + ".*", tipotabella, objectName() + "." + getName());
              if (associazioni.Length > 0)
              {
                List<string> items = component.getSelectionByAssociazioni(associazioni, "Link1");
                if (items.Count > 0)
                {
                  component.addSelection("associazioni", items);
                  csiActionCommand.ShowDataEditSelection(component, this, csiObj.csiType(), "associazioni");
                }
              }
            }

        }
      }

      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    /// <summary>
    /// The numeric ids are hidden from the property grid. Users see the derived Opera and Unità
    /// titles instead.
    /// </summary>
    [Browsable(false), Description("Opera"), Category("A) Generale")]
    public int IdCorpoOpera
    {
      get
      {
        return getVarI("IdCorpoOpera");
      }
      set
      {
        setVar("IdCorpoOpera", value);
      }
    }

    [Description("Opera"), Category("A) Generale")]
    public string Opera
    {
      get
      {
        // The getter looks up the type 661 object whose ID equals IdCorpoOpera. It stores that
        // object's Titolo under "Opera" through setVarS and returns the value. There is no setter.
        return setVarS("Opera", this.component.getObject(661, "ID", IdCorpoOpera.ToString()).getVarS("Titolo"));
      }
    }

    [Browsable(false), Description("Unità tecnologica"), Category("A) Generale")]
    public int IdUnitaTecnologica
    {
      get
      {
        return getVarI("IdUnitaTecnologica");
      }
      set
      {
        setVar("IdUnitaTecnologica", value);
      }
    }

    [Description("Unità tecnologica"), Category("A) Generale")]
    public string Unità
    {
      get
      {
        // This is the same lookup against type 472 by IdUnitaTecnologica, cached under "Unità".
        return setVarS("Unità", this.component.getObject(472, "ID", IdUnitaTecnologica.ToString()).getVarS("Titolo"));
      }
    }



    [TypeConverter(typeof(edsMultilineStringConverter)), Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("A) Generale"), Description("Utilizzo corretto")]

    public string Utilizzo
    {
      get
      {
        return getVarS("Utilizzo");
      }
      set
      {
        setVar("Utilizzo", value);
      }
    }
  }

}
