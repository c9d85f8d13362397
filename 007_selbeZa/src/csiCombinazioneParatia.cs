/*
 * Holds one load-combination record for a paratia together with the results calculated for it,
 * storing every value in the underlying data row through setVar and the getVar helpers inherited
 * from csiObject. The editable inputs are Nome, Disabilitato, Analisi, Verifica and Combinazione;
 * Combinazione names a record from the list with type code 140, whose entries the code casts to
 * csiCombinazioneCaricoGEO. init fills the shared static _ListofCombinazioni, which the
 * Combinazione getter uses as its fallback list. getHideProperties decides which result properties
 * the grid hides, from Analisi, Verifica and the csiParatia object. reset sets the calculated
 * results back to zero, and add builds, initialises and registers a new record in a fixed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
  public class csiCombinazioneParatia : csiObject
  {
    /// <summary>
    /// Category captions for the property grid groups; the leading letter and number keep the
    /// groups in the intended order when the grid sorts categories by name.
    /// </summary>
    private const string catKSpinte = "K) Coeff. di Spinta";
    private const string catInerzie = "I) Inerzie";
    private const string catPesi = "P) Pesi";
    private const string catSpinteH = "S.1) Componente orizzontale spinte";
    private const string catSpinteV = "S.2) Componente verticale spinte";
    private const string catRisultanti = "T.1) Risultanti";
    private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
    private const string catVerifiche = "V) Verifiche";
    public static string[] _ListofAnalisi;
    /// <summary>
    /// Shared by every instance and overwritten each time any instance runs init; it stays null
    /// until the first init call, which changes how the Combinazione getter behaves.
    /// </summary>
    public static string[] _ListofCombinazioni;

    /// <summary>
    /// Does not call init, so _ListofCombinazioni is left as it is; add uses this constructor and
    /// prepares the row itself.
    /// </summary>
    public csiCombinazioneParatia(csiComponent component)
      : base(component, 0)
    {
    }

    /// <summary>
    /// Unlike the one-argument constructor, this one always calls init, which refreshes the shared
    /// combination list.
    /// </summary>
    public csiCombinazioneParatia(csiComponent component, int index)
      : base(component, index)
    {
      this.init();
    }

    /// <summary>
    /// Lets the caller skip init, for example when the shared list has already been filled and does
    /// not need rebuilding.
    /// </summary>
    public csiCombinazioneParatia(csiComponent component, int index, bool bInit)
      : base(component, index)
    {
      if (!bInit)
        return;
      this.init();
    }

    public override void setDefault()
    {
      base.setDefault();
      // After the base defaults, stores false explicitly, so a new record starts enabled rather
      // than with an empty stored value.
      this.Disabilitato = false;
    }

    public override void init()
    {
      base.init();
      // Rebuilds the static list from the Descrizione field of the type 140 records and assigns
      // the result back to the same field, so every instance sees the latest list.
      csiCombinazioneParatia._ListofCombinazioni = this.component.fillStringList(csiCombinazioneParatia._ListofCombinazioni, 140, "Descrizione", false);
    }

    public override string objectName()
    {
      return "CombinazioneParatia";
    }

    public override int csiType()
    {
      return 503;
    }

    public override csiCheck getCheck(csiObject.checkMode mode)
    {
      // The duplicate test runs only in insert mode and comes first. Inserting a name that another
      // record of this type already has reports it as already used, even when the name is empty.
      // In every other mode only an empty name is rejected.
      if (mode == csiObject.checkMode.insert && this.component.getDataCount(this.csiType(), "Nome", (object) this.Nome) > 0)
        return csiCheck.getFalse("Nome già utilizzato");
      return this.Nome.Equals("") ? csiCheck.getFalse("Nome non assegnato") : csiCheck.getTrue();
    }

    public override string find(object sender, string varname, string value)
    {
      // Only the Combinazione field has a lookup; for any other field the incoming value is
      // returned unchanged.
      if (!varname.Equals("Combinazione"))
        return value;
      csiCombinazioneCaricoGEO byListEditor = (csiCombinazioneCaricoGEO) csiActionCommand.SelectByListEditor(this.component, (object) this, "Seleziona da lista", 140, "", true);
      // When the selection yields nothing, the result is an empty string rather than the previous
      // value.
      return byListEditor == null ? "" : byListEditor.Nome;
    }

    public override string[] getHideProperties()
    {
      // Starts from the base list and copies it, so the base array is never modified.
      List<string> stringList = new List<string>((IEnumerable<string>) base.getHideProperties());
      // These five results are hidden in every case, whatever the analysis or check type.
      stringList.AddRange((IEnumerable<string>) new string[5]
      {
        "AltezzaC",
        "QQ1",
        "QQ2",
        "SpintaN_H",
        "SpintaN_V"
      });
      // flag1 and flag2 record whether groundwater is present upstream and downstream; num counts
      // the records of type 136 linked to the wall.
      bool flag1 = false;
      bool flag2 = false;
      int num = 0;
      // Reads object 651 at index 1 and casts it to csiParatia. When it is null, both flags stay
      // false and num stays 0, so the water and surcharge results are hidden as well.
      csiParatia @object = (csiParatia) this.component.getObject(651, 1);
      if (@object != null)
      {
        // Any value other than exactly "Assente" counts as groundwater being present, because the
        // comparison is exact and case-sensitive.
        flag1 = !@object.FaldaMonte.Equals("Assente");
        flag2 = !@object.FaldaValle.Equals("Assente");
        num = this.component.getDataCount(136, "Link", (object) @object.getLink());
      }
      // A static analysis hides the inertias, the seismic coefficient and the seismic thrust
      // components. Example: statica together with ribaltamento and no csiParatia found adds
      // 5+7+2+2+5 = 21 names to the base list.
      if (this.Analisi == "statica")
        stringList.AddRange((IEnumerable<string>) new string[7]
        {
          "InerziaGmV",
          "InerziaGmH",
          "InerziaPptV",
          "InerziaPptH",
          "ksisma",
          "SpintaS_H",
          "SpintaS_V"
        });
      // For the ribaltamento check the design resistance and design action are hidden, while k
      // stays visible.
      if (this.Verifica == "ribaltamento")
        stringList.AddRange((IEnumerable<string>) new string[2]
        {
          "Rd",
          "Ed"
        });
      // The water thrust is hidden only when neither side has groundwater; groundwater on just one
      // side keeps both components visible.
      if (!flag1 && !flag2)
        stringList.AddRange((IEnumerable<string>) new string[2]
        {
          "SpintaW_H",
          "SpintaW_V"
        });
      // With no linked type 136 records, the surcharge thrust components and the surcharge weight
      // Ppq are hidden.
      if (num == 0)
        stringList.AddRange((IEnumerable<string>) new string[5]
        {
          "SpintaQm_H",
          "SpintaQm_V",
          "SpintaQv_H",
          "SpintaQv_V",
          "Ppq"
        });
      // The result can hold duplicate names, for example when the base list already hides one of
      // these properties.
      return stringList.ToArray();
    }

    public static csiCombinazioneParatia add(
      csiComponent component,
      string Nome,
      string Verifica,
      string Analisi,
      string comb)
    {
      // Uses the constructor that skips init, so creating a record does not rebuild the shared
      // combination list.
      csiCombinazioneParatia combinazioneParatia = new csiCombinazioneParatia(component);
      // The row is created before setDefault and the setters below, because all of them store
      // their values through setVar.
      combinazioneParatia.createDataRow();
      combinazioneParatia.setDefault();
      // Goes through the Nome setter, so a name that fails checkPrimaryKey shows the key message
      // and is left unset before the record is added.
      combinazioneParatia.Nome = Nome;
      combinazioneParatia.Verifica = Verifica;
      combinazioneParatia.Analisi = Analisi;
      combinazioneParatia.Combinazione = comb;
      // The record becomes part of the component only here, after its fields are set.
      component.addNewObject((csiObject) combinazioneParatia);
      return combinazioneParatia;
    }

    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      // Only command 1 in mode 0 gets this column list; any other command is returned unchanged.
      if (ac.cmd == 1 && ac.mode == 0)
        ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k";
      return ac;
    }

    public override csiParameter.ParametersList getParameters()
    {
      // Titled with Nome and returned empty when no linked combination is found.
      csiParameter.ParametersList parametersList = new csiParameter.ParametersList(this.Nome);
      csiCombinazioneCaricoGEO @object = (csiCombinazioneCaricoGEO) this.component.getObject(140, "Nome", (object) this.Combinazione);
      // When the named type 140 record exists, its parameters replace the local list entirely.
      return @object != null ? @object.getParameters() : parametersList;
    }

    /// <summary>
    /// Writes 0 into every calculated result listed below, so a new calculation does not show
    /// values left over from an earlier run.
    /// </summary>
    public void reset()
    {
      this.setVar("ka", (object) 0);
      this.setVar("kp", (object) 0);
      this.setVar("ksisma", (object) 0);
      this.setVar("Gm", (object) 0);
      this.setVar("Ppt", (object) 0);
      this.setVar("InerziaGmV", (object) 0);
      this.setVar("InerziaPptV", (object) 0);
      this.setVar("InerziaGmH", (object) 0);
      this.setVar("InerziaPptH", (object) 0);
      this.setVar("SpintaTm_H", (object) 0);
      this.setVar("SpintaTv_H", (object) 0);
      this.setVar("SpintaQm_H", (object) 0);
      this.setVar("SpintaQv_H", (object) 0);
      this.setVar("SpintaC_H", (object) 0);
      this.setVar("SpintaA_H", (object) 0);
      this.setVar("SpintaP_H", (object) 0);
      this.setVar("SpintaW_H", (object) 0);
      this.setVar("SpintaS_H", (object) 0);
      this.setVar("SpintaG_H", (object) 0);
      this.setVar("SpintaTm_V", (object) 0);
      this.setVar("SpintaTv_V", (object) 0);
      this.setVar("SpintaQm_V", (object) 0);
      this.setVar("SpintaQv_V", (object) 0);
      this.setVar("SpintaC_V", (object) 0);
      this.setVar("SpintaA_V", (object) 0);
      this.setVar("SpintaP_V", (object) 0);
      this.setVar("SpintaS_V", (object) 0);
      this.setVar("SpintaG_V", (object) 0);
      this.setVar("Snv", (object) 0);
      this.setVar("Taglio", (object) 0);
      this.setVar("QQ1", (object) 0);
      this.setVar("QQ2", (object) 0);
      this.setVar("Rd", (object) 0);
      this.setVar("Ed", (object) 0);
      this.setVar("k", (object) 0);
    }

    [Category("A) Generale")]
    [Description("Nome")]
    [Position(1, 1, 1)]
    public string Nome
    {
      get
      {
        return this.getVarS("Nome");
      }
      set
      {
        // A name that fails checkPrimaryKey is not stored; showPrimaryKey is called instead and
        // the old name stays in place.
        if (this.checkPrimaryKey("Nome", (object) value))
          this.setVar("Nome", (object) value);
        else
          this.showPrimaryKey("Nome");
      }
    }

    [Category("A) Generale")]
    [Description("Abilita/Disabilita la combinazione")]
    [Extended(true)]
    [TypeConverter(typeof (edsBooleanConverter))]
    public bool Disabilitato
    {
      get
      {
        string varS = this.getVarS("Disabilitato");
        // An empty or "0" stored value reads as false without calling getVarB; any other stored
        // value is converted by getVarB.
        return varS.Equals("0") || varS.Equals("") ? false : this.getVarB("Disabilitato");
      }
      set
      {
        this.setVar("Disabilitato", (object) value);
      }
    }

    [Category("A) Generale")]
    [Description("Tipo di analisi")]
    [TypeConverter(typeof (csiCombinazioneParatia.objStringConverter))]
    public string Analisi
    {
      get
      {
        // Falls back to the first entry of Paratia._ListofAnalisi through getCheckString. The same
        // list feeds the dropdown in objStringConverter, so the default is always one of the
        // choices offered.
        return this.getCheckString("Analisi", Paratia._ListofAnalisi[0]);
      }
      set
      {
        this.setVar("Analisi", (object) value);
      }
    }

    [Category("A) Generale")]
    [Description("Tipo di verifica")]
    [TypeConverter(typeof (csiCombinazioneParatia.objStringConverter))]
    public string Verifica
    {
      get
      {
        // Falls back to the first entry of Paratia._ListofVerifica; getHideProperties compares
        // this value with "ribaltamento".
        return this.getCheckString("Verifica", Paratia._ListofVerifica[0]);
      }
      set
      {
        this.setVar("Verifica", (object) value);
      }
    }

    [Category("A) Generale")]
    [Description("Combinazione")]
    [Editor(typeof (edsFindObjectEditor), typeof (UITypeEditor))]
    public string Combinazione
    {
      get
      {
        // Before any init has filled the shared list, or when that list is empty, the raw stored
        // value is returned. Otherwise getCheckString is given the first description in the list
        // as its fallback.
        return csiCombinazioneParatia._ListofCombinazioni == null || csiCombinazioneParatia._ListofCombinazioni.Length == 0 ? this.getVarS("Combinazione") : this.getCheckString("Combinazione", csiCombinazioneParatia._ListofCombinazioni[0]);
      }
      set
      {
        // Stores the name without checking it against the list; find and the edsFindObjectEditor
        // offer the lookup.
        this.setVar("Combinazione", (object) value);
      }
    }

    /// <summary>
    /// None of the result properties from here on has a setter, so the grid shows them read-only.
    /// In this class only reset writes them.
    /// </summary>
    [Category("K) Coeff. di Spinta")]
    [DisplayName("Coeff. spinta attiva statica")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Decimal(3)]
    [Description("Coeff. spinta attiva in condizioni statiche")]
    public double ka
    {
      get
      {
        return this.getVarD("ka");
      }
    }

    [Category("K) Coeff. di Spinta")]
    [DisplayName("Coeff. spinta passiva statica")]
    [Description("Coeff. spinta passiva in condizioni statiche")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Decimal(3)]
    public double kp
    {
      get
      {
        return this.getVarD("kp");
      }
    }

    [Category("K) Coeff. di Spinta")]
    [DisplayName("Coeff. spinta attiva sismica")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Decimal(3)]
    [Description("Coeff. spinta attiva in condizioni sismiche")]
    public double ksisma
    {
      get
      {
        return this.getVarD("ksisma");
      }
    }

    /// <summary>
    /// The SdM attribute gives the unit as kN for both of its arguments, as on the other force
    /// results.
    /// </summary>
    [Description("Peso della paratia")]
    [DisplayName("Peso paratia")]
    [SdM(uSdM.kN, uSdM.kN)]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Category("P) Pesi")]
    public double Gm
    {
      get
      {
        return this.getVarD("Gm");
      }
    }

    [Description("Peso del terreno stabilizzante")]
    [DisplayName("Peso terreno")]
    [SdM(uSdM.kN, uSdM.kN)]
    [Category("P) Pesi")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double Ppt
    {
      get
      {
        return this.getVarD("Ppt");
      }
    }

    /// <summary>
    /// Hidden by getHideProperties when no type 136 record is linked to the wall, and reset does
    /// not write it.
    /// </summary>
    [Category("P) Pesi")]
    [SdM(uSdM.kN, uSdM.kN)]
    [Description("Peso del sovraccarico stabilizzante")]
    [DisplayName("Peso sovraccarico")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double Ppq
    {
      get
      {
        return this.getVarD("Ppq");
      }
    }

    /// <summary>
    /// The four inertia results are hidden for a statica analysis.
    /// </summary>
    [Description("Componente verticale dell'inerzia della paratia")]
    [DisplayName("Inerzia paratia verticale")]
    [SdM(uSdM.kN, uSdM.kN)]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Category("I) Inerzie")]
    public double InerziaGmV
    {
      get
      {
        return this.getVarD("InerziaGmV");
      }
    }

    [Category("I) Inerzie")]
    [SdM(uSdM.kN, uSdM.kN)]
    [DisplayName("Inerzia terrapieno verticale")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Description("Componente verticale dell'inerzia del terrapieno")]
    public double InerziaPptV
    {
      get
      {
        return this.getVarD("InerziaPptV");
      }
    }

    [Description("Componente orizzontale dell'inerzia della paratia")]
    [DisplayName("Inerzia paratia orizzontale")]
    [SdM(uSdM.kN, uSdM.kN)]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Category("I) Inerzie")]
    public double InerziaGmH
    {
      get
      {
        return this.getVarD("InerziaGmH");
      }
    }

    [SdM(uSdM.kN, uSdM.kN)]
    [DisplayName("Inerzia terrapieno orizzontale")]
    [Description("Componente orizzontale dell'inerzia del terrapieno")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Category("I) Inerzie")]
    public double InerziaPptH
    {
      get
      {
        return this.getVarD("InerziaPptH");
      }
    }

    [Category("S.1) Componente orizzontale spinte")]
    [SdM(uSdM.kN, uSdM.kN)]
    [Description("Componente orizzontale spinta del terreno di monte")]
    [DisplayName("Spinta terreno monte")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double SpintaTm_H
    {
      get
      {
        return this.getVarD("SpintaTm_H");
      }
    }

    [SdM(uSdM.kN, uSdM.kN)]
    [Description("Componente orizzontale spinta del terreno di valle")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Category("S.1) Componente orizzontale spinte")]
    [DisplayName("Spinta terreno valle")]
    public double SpintaTv_H
    {
      get
      {
        return this.getVarD("SpintaTv_H");
      }
    }

    /// <summary>
    /// The surcharge thrust components, both horizontal and vertical, share the type 136 visibility
    /// rule with Ppq.
    /// </summary>
    [DisplayName("Spinta sovraccarico a monte")]
    [Category("S.1) Componente orizzontale spinte")]
    [Description("Componente orizzontale spinta del sovraccarico a monte")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [SdM(uSdM.kN, uSdM.kN)]
    public double SpintaQm_H
    {
      get
      {
        return this.getVarD("SpintaQm_H");
      }
    }

    [Category("S.1) Componente orizzontale spinte")]
    [Description("Componente orizzontale spinta del sovraccarico a valle")]
    [DisplayName("Spinta sovraccarico a valle")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [SdM(uSdM.kN, uSdM.kN)]
    public double SpintaQv_H
    {
      get
      {
        return this.getVarD("SpintaQv_H");
      }
    }

    [SdM(uSdM.kN, uSdM.kN)]
    [Description("Componente orizzontale spinta coesione")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Category("S.1) Componente orizzontale spinte")]
    [DisplayName("Spinta coesione")]
    public double SpintaC_H
    {
      get
      {
        return this.getVarD("SpintaC_H");
      }
    }

    /// <summary>
    /// The two SpintaN components are among the properties getHideProperties hides in every case.
    /// </summary>
    [Category("S.1) Componente orizzontale spinte")]
    [SdM(uSdM.kN, uSdM.kN)]
    [Description("Componente orizzontale spinta negativa")]
    [DisplayName("Spinta negativa")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double SpintaN_H
    {
      get
      {
        return this.getVarD("SpintaN_H");
      }
    }

    [Category("S.1) Componente orizzontale spinte")]
    [DisplayName("Spinta attiva")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [SdM(uSdM.kN, uSdM.kN)]
    [Description("Componente orizzontale della spinta attiva")]
    public double SpintaA_H
    {
      get
      {
        return this.getVarD("SpintaA_H");
      }
    }

    [Category("S.1) Componente orizzontale spinte")]
    [SdM(uSdM.kN, uSdM.kN)]
    [Description("Componente orizzontale della spinta passiva")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [DisplayName("Spinta passiva")]
    public double SpintaP_H
    {
      get
      {
        return this.getVarD("SpintaP_H");
      }
    }

    /// <summary>
    /// Hidden only when neither FaldaMonte nor FaldaValle is present. It has no vertical
    /// counterpart property, although getHideProperties also lists SpintaW_V.
    /// </summary>
    [Category("S.1) Componente orizzontale spinte")]
    [DisplayName("Spinta idrostatica")]
    [Description("Spinta idrostatica")]
    [SdM(uSdM.kN, uSdM.kN)]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double SpintaW_H
    {
      get
      {
        return this.getVarD("SpintaW_H");
      }
    }

    /// <summary>
    /// The seismic thrust components, horizontal and vertical, are hidden for a statica analysis.
    /// </summary>
    [SdM(uSdM.kN, uSdM.kN)]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Description("Componente orizzontale spinta sismica")]
    [Category("S.1) Componente orizzontale spinte")]
    [DisplayName("Spinta sismica")]
    public double SpintaS_H
    {
      get
      {
        return this.getVarD("SpintaS_H");
      }
    }

    [Category("S.1) Componente orizzontale spinte")]
    [Description("Componente orizzontale spinta globale")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [DisplayName("Spinta globale")]
    [SdM(uSdM.kN, uSdM.kN)]
    public double SpintaG_H
    {
      get
      {
        return this.getVarD("SpintaG_H");
      }
    }

    [Description("Componente verticale spinta del terreno di monte")]
    [DisplayName("Spinta terreno monte")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [SdM(uSdM.kN, uSdM.kN)]
    [Category("S.2) Componente verticale spinte")]
    public double SpintaTm_V
    {
      get
      {
        return this.getVarD("SpintaTm_V");
      }
    }

    [Category("S.2) Componente verticale spinte")]
    [Description("Componente verticale spinta del terreno di valle")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [SdM(uSdM.kN, uSdM.kN)]
    [DisplayName("Spinta terreno valle")]
    public double SpintaTv_V
    {
      get
      {
        return this.getVarD("SpintaTv_V");
      }
    }

    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [SdM(uSdM.kN, uSdM.kN)]
    [Category("S.2) Componente verticale spinte")]
    [Description("Componente verticale spinta del sovraccarico a monte")]
    [DisplayName("Spinta sovraccarico a monte")]
    public double SpintaQm_V
    {
      get
      {
        return this.getVarD("SpintaQm_V");
      }
    }

    [Category("S.2) Componente verticale spinte")]
    [Description("Componente verticale spinta del sovraccarico a valle")]
    [SdM(uSdM.kN, uSdM.kN)]
    [DisplayName("Spinta sovraccarico a valle")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double SpintaQv_V
    {
      get
      {
        return this.getVarD("SpintaQv_V");
      }
    }

    [Description("Componente verticale spinta coesione")]
    [SdM(uSdM.kN, uSdM.kN)]
    [Category("S.2) Componente verticale spinte")]
    [DisplayName("Spinta coesione")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double SpintaC_V
    {
      get
      {
        return this.getVarD("SpintaC_V");
      }
    }

    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [SdM(uSdM.kN, uSdM.kN)]
    [Description("Componente verticale spinta negativa")]
    [Category("S.2) Componente verticale spinte")]
    [DisplayName("Spinta negativa")]
    public double SpintaN_V
    {
      get
      {
        return this.getVarD("SpintaN_V");
      }
    }

    [DisplayName("Spinta attiva")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Category("S.2) Componente verticale spinte")]
    [Description("Componente verticale della spinta attiva")]
    [SdM(uSdM.kN, uSdM.kN)]
    public double SpintaA_V
    {
      get
      {
        return this.getVarD("SpintaA_V");
      }
    }

    [Category("S.2) Componente verticale spinte")]
    [Description("Componente verticale della spinta passiva")]
    [SdM(uSdM.kN, uSdM.kN)]
    [DisplayName("Spinta passiva")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double SpintaP_V
    {
      get
      {
        return this.getVarD("SpintaP_V");
      }
    }

    [SdM(uSdM.kN, uSdM.kN)]
    [Description("Componente verticale spinta sismica")]
    [Category("S.2) Componente verticale spinte")]
    [DisplayName("Spinta sismica")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double SpintaS_V
    {
      get
      {
        return this.getVarD("SpintaS_V");
      }
    }

    [Description("Componente verticale spinta globale")]
    [SdM(uSdM.kN, uSdM.kN)]
    [Category("S.2) Componente verticale spinte")]
    [DisplayName("Spinta globale")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double SpintaG_V
    {
      get
      {
        return this.getVarD("SpintaG_V");
      }
    }

    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Category("T.1) Risultanti")]
    [Description("Risultante delle forze orizzontali")]
    [DisplayName("Forze orizzontali")]
    [SdM(uSdM.kN, uSdM.kN)]
    public double Snv
    {
      get
      {
        return this.getVarD("Snv");
      }
    }

    [SdM(uSdM.kN, uSdM.kN)]
    [Description("Risultante delle forze verticali")]
    [Category("T.1) Risultanti")]
    [DisplayName("Forze verticali")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double Taglio
    {
      get
      {
        return this.getVarD("Taglio");
      }
    }

    /// <summary>
    /// QQ1 and QQ2 use the kNm unit marker instead of kN and are always hidden by
    /// getHideProperties.
    /// </summary>
    [DisplayName("Pressione max")]
    [Description("Pressione max sul terreno di fondazione\r\nverifica portanza")]
    [SdM(uSdM.kNm, uSdM.kNm)]
    [Category("T.2) Pressioni sul terreno di fondazione")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double QQ1
    {
      get
      {
        return this.getVarD("QQ1");
      }
    }

    [Category("T.2) Pressioni sul terreno di fondazione")]
    [SdM(uSdM.kNm, uSdM.kNm)]
    [Description("Pressione min sul terreno di fondazione\r\nverifica portanza")]
    [DisplayName("Pressione min")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double QQ2
    {
      get
      {
        return this.getVarD("QQ2");
      }
    }

    /// <summary>
    /// Always hidden by getHideProperties, and it has no SdM unit attribute.
    /// </summary>
    [Category("V) Verifiche")]
    [DisplayName("Altezza critica")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Description("Altezza critica in caso di presenza di coesione")]
    public double AltezzaC
    {
      get
      {
        return this.getVarD("AltezzaC");
      }
    }

    /// <summary>
    /// Rd and Ed are hidden when Verifica is ribaltamento, and both appear among the default list
    /// columns.
    /// </summary>
    [Description("Resistenza di progetto")]
    [Category("V) Verifiche")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double Rd
    {
      get
      {
        return this.getVarD("Rd");
      }
    }

    [Category("V) Verifiche")]
    [Description("Azione di progetto")]
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    public double Ed
    {
      get
      {
        return this.getVarD("Ed");
      }
    }

    /// <summary>
    /// Listed among the default columns and never hidden by getHideProperties.
    /// </summary>
    [TypeConverter(typeof (edsLibraryDoubleConverter))]
    [Description("Coefficiente di sicurezza per la verifica")]
    [Category("V) Verifiche")]
    [DisplayName("Coefficiente di Sicurezza")]
    public double k
    {
      get
      {
        return this.getVarD("k");
      }
    }

    /// <summary>
    /// Serves both Analisi and Verifica, choosing the list by the name of the property being
    /// edited.
    /// </summary>
    private class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        // Returning true makes the grid accept only values from the list, so no free text can be
        // typed.
        return true;
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        // Analisi gets Paratia._ListofAnalisi and Verifica gets Paratia._ListofVerifica; for any
        // other property name the method returns null.
        return context.PropertyDescriptor.Name.Equals("Analisi") ? new TypeConverter.StandardValuesCollection((ICollection) Paratia._ListofAnalisi) : (context.PropertyDescriptor.Name.Equals("Verifica") ? new TypeConverter.StandardValuesCollection((ICollection) Paratia._ListofVerifica) : (TypeConverter.StandardValuesCollection) null);
      }
    }
  }
}
