/*
 * Drives the computo panel, a single object of type 248 that builds, totals, prints and exchanges
 * the project's computo. getCommands builds the panel menu keyed by title, and ExecuteAction maps
 * the chosen action back to one of those titles to pick the work to run. generateComputo discards
 * earlier voci, creates new ones from every enabled criterion (type 168), then recomputes the
 * voci, the summary and the per-category totals in that order. The component's data tables are the
 * shared state throughout. The "Importo" variable caches a total that update and makeVoci refresh
 * and the Importo property reads back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;

namespace selbeZa
{
  /// <summary>
  /// isSingle returns true for this class, so printElaborato can fetch it as object 248 at index 1.
  /// </summary>
  public class csiPannelloComputo : csiObject
  {
    /// <summary>
    /// The leading letters make the property grid's alphabetical category sort show these groups in
    /// this order.
    /// </summary>
    public const string catRiepilogo = "A) Riepilogo";
    public const string catGenerazione = "G) Generazione automatica";
    public const string catStatistiche = "S) Statistiche";

    //Constructors
    public csiPannelloComputo(csiComponent component) : base(component, 0) { }
    public csiPannelloComputo(csiComponent component, int index) : base(component, index) { }
    public csiPannelloComputo(csiComponent component, int index, bool bInit) : base(component, index) { }
    
    // Redefinable object methods
    public override void setDefault()
    {
      base.setDefault();
    }
    public override bool isSingle()
    {
      return true;
    }

    public override int getIcon(int mode)
    {
      return 270;
    }

    public override string objectName()
    {
      return "PannelloComputo";
    }
    public override string objectListName()
    {
      return "PannelliComputo";
    }
    public override int csiType()
    {
      return 248;
    }

    //Methods
    public virtual void update()
    {
      // Category totals are rebuilt before the summary. The second element of the statistic array
      // returned for voci (type 102) becomes the cached Importo. If no statistic comes back, the
      // old value stays.
      csiVoceCategoriaComputo.makeComputo(component, 0);
      csiVoceSommario.makeSommario(component, 0);

      double[] dp = (double[])component.getStatisticData(102, "Importo");
      if (dp != null)
        setVar("Importo", dp[1]);
    }

    public override string[] getHideProperties()
    {
      // Starts from the base list, so properties the base class hides stay hidden as well.
      List<string> aList = new List<string>(base.getHideProperties());
      aList.AddRange
      (
        new string[] 
        {
           "Selezione"
        }
      );
      return aList.ToArray();
    }

    // Menu of pannello computo
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      // Entries are keyed by title, and ExecuteAction matches these exact strings, so renaming a
      // title changes dispatch. A duplicate title would make Dictionary.Add throw.
      Dictionary<string, csiActionCommand> aList = 
        new Dictionary<string, csiActionCommand>();
      csiActionCommand aCommand;

      aCommand = new csiActionCommand(component, this);
      // Commands sent back to this object take cmd = current count + 1. Aggiorna gets 1. Genera
      // voci gets 5. Azzera voci gets 9 when the extension is not "computo" and 7 when it is.
      aCommand.cmd = aList.Count + 1;
      aCommand.bSend2obj = true;
      aCommand.bRefreshView = false;
      aCommand.title = "Aggiorna";
      aCommand.bDataEditView = true;
      aCommand.icon = 1087;
      aList.Add(aCommand.title, aCommand);

      if (!getExt().Equals("computo"))
      {
        // Gestione dati generali
        aCommand = new csiActionCommand(component, this);
        aCommand.cmd = 1;
        // ot_type holds the object type the command targets. These are the same type numbers
        // passed to getObjects elsewhere.
        aCommand.ot_type = 101;
        aCommand.title = "Elenco prezzi";
        aCommand.bDataEditView = true;
        aCommand.icon = 259;
        aCommand.bRO = true;
        aList.Add(aCommand.title, aCommand);
      }
      else
      {
        // Gestione dati generali
        aCommand = new csiActionCommand(component, this);
        aCommand.cmd = 6;
        aCommand.ot_type = 3131;
        aCommand.objID = 1;
        aCommand.title = "Dati progetto";
        aCommand.bDataEditView = true;
        aCommand.icon = 478;
        aList.Add(aCommand.title, aCommand);
      }

      aCommand = new csiActionCommand(component, this);
      aCommand.cmd = 1;
      aCommand.ot_type = 121;
      aCommand.title = "Categorie Computo";
      aCommand.bDataEditView = true;
      aCommand.icon = 1037;
      aList.Add(aCommand.title, aCommand);

      // Gestione dei criteri del computo
      if (!getExt().Equals("computo"))
      {
        aCommand = new csiActionCommand(component, this);
        aCommand.cmd = 1;
        aCommand.ot_type = 168;
        aCommand.title = "Criteri computo";
        aCommand.bDataEditView = true;
        aCommand.icon = 390;
        aList.Add(aCommand.title, aCommand);

        aCommand = new csiActionCommand(component, this);
        aCommand.bSend2obj = true;
        aCommand.cmd = aList.Count + 1;
        aCommand.title = "Genera voci";
        aCommand.bDataEditView = true;
        aCommand.icon = 1055;
        aList.Add(aCommand.title, aCommand);
      }

      aCommand = new csiActionCommand(component, this);
      aCommand.cmd = 1;
      aCommand.ot_type = 102;
      aCommand.title = "Voci computo";
      aCommand.bDataEditView = true;
      aCommand.icon = 270;
      aCommand.bRO = true;
      aList.Add(aCommand.title, aCommand);

      aCommand = new csiActionCommand(component, this);
      aCommand.cmd = 1;
      aCommand.ot_type = 122;
      aCommand.title = "Sommario";
      aCommand.bDataEditView = true;
      aCommand.icon = 1286;
      aList.Add(aCommand.title, aCommand);

      aCommand = new csiActionCommand(component, this);
      aCommand.cmd = 1;
      aCommand.ot_type = 189;
      aCommand.title = "Capitoli";
      aCommand.bDataEditView = true;
      aCommand.icon = 114;
      aList.Add(aCommand.title, aCommand);

      aCommand = new csiActionCommand(component, this);
      aCommand.cmd = aList.Count + 1;
      aCommand.bSend2obj = true;
      aCommand.ot_type = csiType();
      // objID ties the command to this panel instance.
      aCommand.objID = ID;
      aCommand.title = "Azzera voci";
      aCommand.bDataTreeView = false;
      aList.Add(aCommand.title, aCommand);
      return aList;
    }

    // Excute the selecterd action
    public override bool ExecuteAction(object sender,
       int action, int param1, int param2, string param3)
    {
      // The menu is rebuilt on every call, so the key lookup matches the entries for the current
      // file extension.
      string key = component.getCommandKey(getCommands(), action);
      if (key.Equals("Aggiorna" ))
      {
        // Aggiorna and Genera voci do not return here. After their work they fall through to
        // base.ExecuteAction.
        update();
      }
      else if( key.Equals("Genera voci" ))
      {
        makeVoci();
      }
      else if (key.Contains("EXCEL"))
      {
        // The component is saved first. The export runs only when the dialog returns a non-null,
        // non-empty name.
        component.Save();
        string sAux = csiActionCommand.SaveFileDialog( component, sender, "Salva file", "File Excel|*.xls");
        if (!Object.Equals(sAux, null) && !sAux.Equals(""))
        {
          csiActionCommand.exportExcel( component, this, 0);
        }
        return true;
      }
      else if (key.Contains("Azzera voci"))
      {
        // Voci are reset only after the user confirms. The branch returns true either way.
        if (csiActionCommand.ShowQueryYesNo(component, this, "Sei sicuro di voler azzerare le voci?"))
          azzeraVoci();

        return true;
      }
      
      return base.ExecuteAction( sender, action, param1, param2, param3);
    }

    /// <summary>
    /// Criteria are processed in the order getObjects returns them. Voci created by one criterion
    /// are not removed by the next. When no criteria exist, a message is shown and the method
    /// returns before any totals are recomputed.
    /// </summary>
    public static void generateComputo(csiComponent component, bool bEsploraDati)
    {
      component.addCommentMessage("Generazione computo");
      // Cancellazione dei dati di computo precedenti
      csiVoceComputo.clear(component, false);
      csiObject[] criterio = component.getObjects(168);
      if (criterio != null && criterio.Length > 0)
      {
        foreach (csiCriterioComputo criterioComputo in criterio)
        {

          // A disabled criterion is logged and skipped.
          if (criterioComputo.Disabilitato)
          {
            component.addCommentMessage("Criterio <" + criterioComputo.Descrizione + "> disabilitato");
            continue;
          }
          csiComponent cmp2find = criterioComputo.getComponent();
          if (component != null)
          {
            // The element type is resolved by name on the criterion's own component. A result of 0
            // or less skips the criterion with no message.
            int elementCsiType = cmp2find.getCsiTypeByName(criterioComputo.Elemento);
            if (elementCsiType > 0)
            {
              // Trova oggetti del tipo "Elemento" con "Filtro" sullo stesso componente del criterio
              csiObject[] o = null;
              csiVoceComputo voceComputo = null;
              component.addCommentMessage("GENERAZIONI VOCI CRITERIO <"
                + criterioComputo.Descrizione + "> Filtro <" + criterioComputo.Filtro + ">");
              // In normal mode, elements of the resolved type are read, filtered by Filtro when it
              // is not empty. In "Esplora dati" mode, objects of type 210 whose Tipo equals the
              // criterion's Elemento are read. A null result skips the criterion; only normal mode
              // logs it.
              if (!bEsploraDati)
              {
                if (!criterioComputo.Filtro.Equals(""))
                {
                  o = cmp2find.getObjects(elementCsiType, criterioComputo.Filtro);
                }
                else
                {
                  o = cmp2find.getObjects(elementCsiType);
                }

                if (o == null)
                {
                  component.addCommentMessage("Non esistono elementi da computare!");
                  continue;
                }
              }
              else
              {
                o = cmp2find.getObjects(210, "Tipo",
                  criterioComputo.Elemento);
                if (o == null)
                  continue;
              }

              csiTipologia tipologiaCorrente;

              // With no article on the criterion, voci are derived from the elements themselves in
              // two passes, shown in the next steps.
              if (criterioComputo.Articolo.ToLower().Equals(""))
              {
                // Generazione di voci di computo come sommatoria delle voci con lo
                // stesso articolo
                List<csiTipologia> aList = new List<csiTipologia>();
                foreach (csiObject aObject in o)
                {
                  if (aObject.isDisabilitato())
                    continue;
                  tipologiaCorrente = aObject.getTipologia();
                  if (tipologiaCorrente != null)
                  {
                    // An element that has its own article is not given a voce here. Its tipologia
                    // is queued, once per distinct Articolo, and the first tipologia seen for an
                    // article is the one kept.
                    string articolo = ((IComputable)aObject).getArticolo();
                    if (!articolo.Equals(""))
                    {
                      // crea lista per articolo
                      if (aList.Find(p => p.Articolo.Equals(articolo)) == null)
                        aList.Add(tipologiaCorrente);
                      continue;
                    }

                    // An element without an article gets its own voce, priced from the price-list
                    // entry found by its tipologia's name. If no such entry exists, no voce is
                    // made.
                    csiVoceElencoPrezzi aVoceEP = csiVoceElencoPrezzi.getVoceEP(component, tipologiaCorrente.Nome);
                    if (aVoceEP != null)
                    {
                      voceComputo = csiVoceComputo.add(component, 
                        criterioComputo.Categoria, aVoceEP.Articolo, aVoceEP.Descrizione, 0);
                      if (voceComputo != null)
                      {
                        voceComputo.Automatica = true;
                        ((IComputable)aObject).addRigoComputo(component, voceComputo, criterioComputo);
                      }
                    }
                  }
                }
                //generazione per liste per articolo
                foreach (csiTipologia tipologia in aList)
                {
                  csiVoceElencoPrezzi aVoceEP = csiVoceElencoPrezzi.getVoceEP(component, tipologia);
                  if (aVoceEP != null)
                  {
                    voceComputo = csiVoceComputo.add(component, 
                      criterioComputo.Categoria, aVoceEP.Articolo, aVoceEP.Descrizione, 0);
                    if (voceComputo != null)
                    {
                      voceComputo.Automatica = true;
                      foreach (csiObject aObject in o)
                      { 
                        if (aObject.isDisabilitato())
                          continue;
                        tipologiaCorrente = aObject.getTipologia();
                        if (tipologiaCorrente != null && tipologiaCorrente.Nome.Equals(tipologia.Nome))
                        {
                          ((IComputable)aObject).addRigoComputo(component, voceComputo, criterioComputo);
                        }
                      }
                    }
                  }
                }
              }
              else
              {
                if (!bEsploraDati)
                {
                  // Generazione di voci di computo per il criterioCOmputo.Articolo specificato come filtro
                  // di tipologie
                  csiVoceElencoPrezzi aVoceEP = csiVoceElencoPrezzi.getVoceEP(component, criterioComputo.Articolo);
                  if (aVoceEP != null)
                  {
                    voceComputo = csiVoceComputo.add(component,
                      criterioComputo.Categoria, aVoceEP.Articolo, aVoceEP.Descrizione, 0);
                    if (voceComputo != null)
                    {
                      voceComputo.Automatica = true;
                      foreach (csiObject aObject in o)
                      {
                        if (!aObject.isDisabilitato())
                        {
                          // Aggiungiamo il rigo di computo <==== Nuovo sistema di calcolo
                          ((IComputable)aObject).addRigoComputo(component, voceComputo, criterioComputo);
                        }
                        else
                        {
                          component.addCommentMessage("Elemento <"
                            + aObject.getName() + "> disabilitato");
                        }
                      }
                    }
                  }
                }
                else
                {
                  // Generazione di voci di computo per la tipologia specificata
                  // come filtro 
                  foreach (csiObject aObject in o)
                  {
                    if (!aObject.isDisabilitato())
                    {
                      // In "Esplora dati" mode, each enabled element creates its own voce from the
                      // criterion.
                      voceComputo = csiVoceComputo.add(component, (IComputable)aObject, criterioComputo);
                      if (voceComputo != null)
                        voceComputo.Automatica = true;
                    }
                  }

                }
              }
            }
          }
        }
      }
      else
      {
        csiActionCommand.ShowMessage(component, component, "Non esistono criteri per la generazione delle voci!");
        return;
      }
      {
        component.addCommentMessage("generate " + component.getDataCount(102) + " voci");
      }

      // Voci are updated first, so the summary and the category totals are computed from their
      // current quantities.
      csiVoceComputo.update(component);
      csiVoceSommario.makeSommario(component, 0);
      csiVoceCategoriaComputo.makeComputo(component, 0);

    }

    public void azzeraVoci()
    {
      // Rows are fetched from the whole component (type 103) and not per voce, so every row ends
      // with its dimensions at 0.
      csiObject[] voci = component.getObjects(102);
      if (voci != null)
      {
        foreach (csiObject voceCsi in voci)
        {
          csiVoceComputo voce = voceCsi as csiVoceComputo;
          csiObject[] righiCsi = component.getObjects(103);
          if (righiCsi!= null)
          {
            foreach (csiObject rigoCsi in righiCsi)
            {
              csiRigoComputo rigo = rigoCsi as csiRigoComputo;
              rigo.NPS = 0;
              rigo.Lung = 0;
              rigo.Larg = 0;
              rigo.Alt = 0;
              // Qta is recomputed through getQta after the dimensions are zeroed, so the stored
              // quantity follows the new values.
              rigo.setVar("Qta", rigo.getQta());
            }
          }
          voce.Quantita = 0;
        }
      }
      // update recomputes category totals, the summary and Importo from the zeroed quantities.
      update();
    }

    public void makeVoci()
    {
      bool bEsploraDati = false;
      // Only the second entry of _ListofSelezione selects data-exploration mode. Any other value
      // generates from the whole model.
      bEsploraDati = Selezione.Equals( _ListofSelezione[1]);
      generateComputo(component, bEsploraDati);
      
      // Unlike update, the cached Importo here is read from the summary statistics (type 122).
      double[] dp = (double[])component.getStatisticData(122, "Importo");
      if (dp != null)
        setVar("Importo", dp[1]);
    }

    public void generaRighiStampa(string tipo)
    {
      // Print rows (type 292) are cleared first, so repeated prints do not pile up.
      component.clearData(292);
      csiObject[] exVoci = component.getObjects(102);
      if (exVoci != null)
      {
        int rigoIndex = 0;
        double impIndex = 0.0;
        for (int j = 1; j <= exVoci.Length; j++)
        {
          csiVoceComputo aRigo = exVoci[j - 1] as csiVoceComputo;

          // Each voce gets its 1-based position, the number of rows already written and the
          // running total of earlier amounts. For example, if voce 1 adds 3 rows with Importo 100,
          // voce 2 starts at row 3 with 100 carried.
          csiObject[] oRighi =
            csiPrintRigoComputo.add(component, aRigo, j, rigoIndex, impIndex);
          if (oRighi != null)
          {
            rigoIndex += oRighi.Length;
            impIndex += aRigo.Importo;
          }
        }
      }
    }

    public bool exportComputo(string filename, string filter)
    {
      DataSet aDataSet = component.getDataSet(csiType());
      DataTable aDataTable107 = component.getDataTable(107);
      DataTable aDataTable121 = component.getDataTable(121);
      DataTable aDataTable101 = component.getDataTable(101);
      DataTable aDataTable168 = component.getDataTable(168);
      DataTable aDataTable102 = component.getDataTable(102);
      DataTable aDataTable122 = component.getDataTable(122);
      // Each table is written in turn into the same stream. Each table's output is wrapped in the
      // DataSet-named root element.
      StreamWriter aStreamWriter = new StreamWriter(filename);
      aDataTable107.WriteXml(aStreamWriter);
      aDataTable121.WriteXml(aStreamWriter);
      aDataTable101.WriteXml(aStreamWriter);
      aDataTable168.WriteXml(aStreamWriter);
      aDataTable102.WriteXml(aStreamWriter);
      aDataTable122.WriteXml(aStreamWriter);
      aStreamWriter.Close();

      StreamReader aReader = new StreamReader(filename);
      string fileTemp = aReader.ReadToEnd();
      aReader.Close();
      // The per-table DataSet wrappers, including empty ones, are stripped. The whole text is then
      // wrapped in one EdiModDataSet root with an XML declaration, so the file has a single root.
      fileTemp = fileTemp.Replace("<" + aDataSet.DataSetName + ">", "");
      fileTemp = fileTemp.Replace("</" + aDataSet.DataSetName + ">", "");
      fileTemp = fileTemp.Replace("<" + aDataSet.DataSetName + " />", "");
      fileTemp = fileTemp.Insert(0, "<?xml version=\"1.0\" standalone=\"yes\"?>\n\r<EdiModDataSet>");
      fileTemp = fileTemp + "</EdiModDataSet>";
      aStreamWriter = new StreamWriter(filename);
      aStreamWriter.Write(fileTemp);
      aStreamWriter.Close();

      return true;
    }

    public bool importComputo(string filename)
    {
      return true;
    }

    public static void LoadXPWE(csiComponent component, string filename)
    {
      // The component's whole dataset is emptied before loading. A file that fails to load
      // therefore leaves the component empty.
      component.csiDataSet.Clear();
      csiObject aObject;

      XmlDocument aXmlDocument = new XmlDocument();
      // With no resolver, external entities and DTDs referenced by the file are not fetched.
      aXmlDocument.XmlResolver = null;
      aXmlDocument.Load(filename);

      // Categorie
      XmlNodeList elemList = aXmlDocument.SelectNodes("PweDocumento/PweDatiGenerali/PweDGCapitoliCategorie/PweDGSuperCategorie/DGSuperCategorieItem"); // get a list of all elements
      for (int i = 0; i < elemList.Count; i++)
      {
        aObject = new csiCategoriaElemento(component);
        aObject.createDataRow();

        // Estrazione degli attributi di nodo
        XmlNode metaData = elemList[i];
        // Only names that match a property of the object are copied. Child elements are applied
        // after attributes, so a child wins over an attribute of the same name.
        foreach (XmlAttribute prop in metaData.Attributes)
        {
          if (aObject.getPropertyIndex(prop.Name) >= 0)
            aObject.setVar(prop.Name, prop.Value);
        }
        // Estrazione dei nodi figli
        foreach (XmlNode prop in metaData.ChildNodes)
        {
          if (aObject.getPropertyIndex(prop.Name) >= 0)
            aObject.setVar(prop.Name, prop.InnerText);
        }
        component.addNewObject(aObject);
      }

      // EP
      elemList = aXmlDocument.SelectNodes("PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem"); // get a list of all elements
      for (int i = 0; i < elemList.Count; i++)
      {
        aObject = new csiVoceElencoPrezzi(component);
        aObject.createDataRow();

        // Estrazione degli attributi di nodo
        XmlNode metaData = elemList[i];
        foreach (XmlAttribute prop in metaData.Attributes)
        {
          if (aObject.getPropertyIndex(prop.Name) >= 0)
            aObject.setVar(prop.Name, prop.Value);
        }
        // Estrazione dei nodi figli
        foreach (XmlNode prop in metaData.ChildNodes)
        {
          if (aObject.getPropertyIndex(prop.Name) >= 0)
            aObject.setVar(prop.Name, prop.InnerText);
        }
        component.addNewObject(aObject);
      }
      // Misurazioni
      elemList = aXmlDocument.SelectNodes("PweDocumento/PweMisurazioni/PweVociComputo/VCItem"); // get a list of all elements
      for (int i = 0; i < elemList.Count; i++)
      {
        aObject = new csiVoceComputo(component);
        aObject.createDataRow();

        // Estrazione degli attributi di nodo
        XmlNode metaData = elemList[i];
        foreach (XmlAttribute prop in metaData.Attributes)
        {
          if (aObject.getPropertyIndex(prop.Name) >= 0)
            aObject.setVar(prop.Name, prop.Value);
        }
        // Estrazione dei nodi figli
        foreach (XmlNode prop in metaData.ChildNodes)
        {
          if (aObject.getPropertyIndex(prop.Name) >= 0)
            aObject.setVar(prop.Name, prop.InnerText);
        }
        component.addNewObject(aObject);
      }
      component.FileName = filename;
    }

    public static int exportComputo2Excel(csiComponent component, string filename, int mode)
    {
      // A helper executable from the bin folder is started with a fixed token, the active file
      // name and the target file name, each file name quoted. Its result code is returned as is.
      int nReturn = csiActionCommand.ShellCommand(component,
       component,
       component.getBinPath() + "Cmp2Xls.exe",
       "_240364 \"" + component.getActiveFileName(0) + "\" \"" + filename + "\"", false);

      return nReturn;
    }

    public static int exportComputo2Xpwe(csiComponent component, string filename, int mode)
    {
      int nReturn = csiActionCommand.ShellCommand(component,
       component,
       component.getBinPath() + "Cmp2Xpwe.exe",
       "_240364 \"" + component.getActiveFileName(0) + "\" \"" + filename + "\"", false);

      return nReturn;
    }
    public static int importComputoFromXpwe(csiComponent component, string filename, int mode)
    {
      // Same call shape as the exports, but with the executable and the final flag that differ.
      int nReturn = csiActionCommand.ShellCommand(component,
       component,
       component.getBinPath() + "Xpwe2Cmp.exe",
       "_240364 \"" + component.getActiveFileName(0) + "\" \"" + filename + "\"", true);

      return nReturn;
    }

    public override string printDocument(int index, string title, int mode)
    {
      string otDir = component.getOutputPath();
      // The template path is output folder + model extension without its first character +
      // "\object.Template.<index>.docx". For example, an extension ".cmp" with index 3 gives
      // "cmp\object.Template.3.docx" under the output folder.
      string csiTypeName = component.getModelExt().Substring(1);
      string templateName = otDir + csiTypeName + "\\object.Template." + index.ToString() + ".docx";

      csiActionCommand aCommand = new csiActionCommand(component, this);

      // Indexes outside 1–5 print nothing. The method always returns an empty string.
      switch (index)
      {
        case 1:
          aCommand.PrintProcess(title, printStima, templateName, mode);
          break;
        case 2:
          aCommand.PrintProcess(title, printComputoMetrico, templateName, mode);
          break;
        case 3:
          aCommand.PrintProcess(title, printComputoMetricoEstimativo, templateName, mode);
          break;
        case 4:
          aCommand.PrintProcess(title, printComputoMetricoOfferta, templateName, mode);
          break;
        case 5:
          aCommand.PrintProcess(title, printSommario, templateName, mode);
          break;
      }
      return "";
    }

    public string printStima(string template, int mode)
    {
      return printElaborato(template, mode, "Stima");
    }

    public string printComputoMetrico(string template, int mode)
    {
      generaRighiStampa("computo metrico");
      return printElaborato(template, mode, "Computo metrico");
    }

    public string printComputoMetricoEstimativo(string template, int mode)
    {
      generaRighiStampa("computo metrico estimativo");
      return printElaborato(template, mode, "Computo metrico estimativo");
    }

    public string printComputoMetricoOfferta(string template, int mode)
    {
      // This produces the same rows and the same title as index 3.
      generaRighiStampa("computo metrico estimativo");
      return printElaborato(template, mode, "Computo metrico estimativo");
    }

    public string printSommario(string template, int mode)
    {
      return printElaborato(template, mode, "Sommario");
    }

    public string printElaborato(string template, int mode, string title)
    {
      csiPannelloComputo pannelloComputo;
      pannelloComputo = (csiPannelloComputo)component.getObject(248, 1);
      csiPrintDocument printDoc = new csiPrintDocument(component, pannelloComputo.objectName(), 1);
      // A template that fails to open ends the print with an empty result.
      if (!printDoc.open(template))
        return "";
      // Mode 0 uses the configured view format (default pdf). Any other mode uses the edit format
      // (default docx).
      if (mode == 0)
        printDoc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
      else
        printDoc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

      // The target file name is built from the active file's folder and base name, plus the title
      // and the chosen extension.
      string outPath = component.getActiveFileName(3) + component.getActiveFileName(2) + "." +title + "." + printDoc.formatExt;
      printDoc.open(template);
      printDoc.testConditionalBlocks();
      // The progress steps 30, 60, 80 and 100 follow the four processing stages in order.
      printDoc.setProcess(30);
      printDoc.expandBlocks();
      printDoc.setProcess(60);
      printDoc.expandTables(true);
      printDoc.setProcess(80);
      printDoc.convertText();
      printDoc.setProcess(100);
      printDoc.close();

      try
      {
        // The generated file is copied over any existing target and the temporary file is deleted.
        // If either step throws, the temporary output path is returned instead.
        File.Copy(printDoc.getOutput(), outPath, true);
        File.Delete(printDoc.getOutput());
        return outPath;
      }
      catch
      {
        return printDoc.getOutput();
      }
    }

    // Properties

    [DisplayName("Articoli di progetto")]
    [Description("Numero articoli relativi all'elenco prezzi di progetto")]
    [Category(catRiepilogo)]
    public int Articoli
    {
      get
      {
        // Reading the property stores the current price-list count in the variable and returns it.
        return setVarI("Articoli", (int)component.getDataCount(101));
      }
    }

    [DisplayName("Voci nel computo")]
    [Description("Numero voci di computo")]
    [Category(catRiepilogo)]
    public int VociComputo
    {
      get
      {
        return setVarI("VociComputo", (int)component.getDataCount(102));
      }
    }

    [DisplayName("Voci in sommario")]
    [Description("Numero voci di sommario")]
    [Category(catRiepilogo)]
    public int VociSommario
    {
      get
      {
        return setVarI("VociSommario", (int)component.getDataCount(122));
      }
    }

    [Description("Importo")]
    [Category(catRiepilogo)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Importo
    {
      // Read-only. The value is set only by update and makeVoci.
      get { return getVarD("Importo"); }
    }

    [Description("Seleziona tutto il modello o una parte di esso")]
    [Category(catGenerazione)]
    [TypeConverter(typeof(objStringConverter))]
    public string Selezione
    {
      // The first list entry is used as the default when nothing valid is stored.
      get { return getCheckString("Selezione", _ListofSelezione[0]); }
      set { this.setVar("Selezione", value); }
    }

    /// <summary>
    /// Order matters: makeVoci compares against index 1 to choose data-exploration mode.
    /// </summary>
    public static string[] _ListofSelezione = { "Tutto il modello", "Esplora dati" };
    /// <summary>
    /// Exclusive standard values limit Selezione to a drop-down of the list entries. Any other
    /// property gets no list.
    /// </summary>
    public class objStringConverter : StringConverter
    {
      public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }

      public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        return true;
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if ( context.PropertyDescriptor.Name.Equals("Selezione"))
          return new TypeConverter.StandardValuesCollection(_ListofSelezione);
        
        return null;
      }
    }

    public override void onDataEditShow()
    {
      // The offer appears only for a standard computo that has no price-list entries yet. Any
      // failure of the automatic setup is shown as a message, not rethrown.
      if (component.IsComputoStandard() && component.getDataCount( 101) == 0)
      {
        if (csiActionCommand.ShowQueryYesNo(component, this, "Il computo non è configurato! Vuoi configurare il computo automaticamente? Verranno creati: un elenco prezzi che si basa sulle tipologie utilizzate, le categorie di computo ed i criteri di computo"))
          try
          {
            component.makeStandardComputo();
            csiActionCommand.ShowMessage(component, this, "Computo configurato con successo. Addesso è possibile generare le voci con il comando 'Genera voci'");
          }
          catch (Exception ex)
          {
            csiActionCommand.ShowMessage(component, this, "Impossibile configurato il computo: " + ex.Message);
          }
      }
    }

  }
}
