/*
 * Models a building as a polygon footprint stored in the component's data, with floors (type 400),
 * staircases (544), lifts (545) and real-estate units (406) kept as separate objects and linked to
 * it by name. The wizard path runs getWizardData to fill a static, shared data object.
 * setWizardData then calls clearData on the related tables and rebuilds the footprint, floors,
 * stairs, lift and units from that data. Geometry helpers derive extents, area, perimeter and
 * height from the saved coordinates and from floor statistics, and draw renders the footprint and
 * then each child type. Properties are edited in a property grid, where the nested converter
 * supplies drop-down lists, some chosen through static fields that all instances share, and the
 * "stima" extension enables the valuation ratings and coefficients.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Xml;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.Text;
using selbeZa;

namespace selbeZa
{
/// <summary>
/// Building object registered as type 408 with parent type 113. The territorio field caches that
/// parent object and is read by getZo, so init, setWizardData, getViewName or draw must assign it
/// before getZo runs.
/// </summary>
public class zenlelixEdificio: 
  zenlelixFacilityPart, IZenlelixPolyline, IZenlelixObject, IZenlelixViewObject
{
  /// <summary>
  /// Cached parent object of type 113, reassigned by several methods just before they use it rather
  /// than set once.
  /// </summary>
  private        zenlelixTerritorio          territorio;

  /// <summary>
  /// Builds the object without calling init, so territorio and coords stay unset until a later init
  /// or wizard call.
  /// </summary>
  public         zenlelixEdificio(zenlelixComponent component)
    : base(component)
  {
  }

  /// <summary>
  /// Builds the object for an existing row index and always runs init to load the parent, the
  /// footprint and the defaults.
  /// </summary>
  public         zenlelixEdificio(zenlelixComponent component, int index)
    : base(component,index)
  {
    init();
  }

  /// <summary>
  /// Same as the index constructor, but init runs only when bInit is true, so callers can skip the
  /// loading.
  /// </summary>
  public         zenlelixEdificio(zenlelixComponent component, int index, bool bInit)
    : base(component,index)
  {
    if (bInit)
      init();
  }

  /// <summary>
  /// Loads the parent territory and the footprint stored at index 0. For the "stima" extension it
  /// also prepares the building coefficients and fills any still-unassigned rating.
  /// </summary>
  public override void   init()
  {
    territorio = (zenlelixTerritorio)component.getObject(113, 1);
    coords = loadCoords(0);
    component.setDefault(this);
    if (getExt().Equals("stima"))
    {
      zenlelixProgettoStiImm.setEDICoeff(component);
      // The three building ratings use the building coefficient labels and the four environment
      // ratings use the territory labels. Each takes the label getCoeffLabel returns for 1.0, and
      // only while it still reads "(non assegnato)", so a value already chosen survives a reload.
      if (DotazioniEdificio.Equals("(non assegnato)"))
        DotazioniEdificio = zenlelixCoefficienteEdificioStiImm.getCoeffLabel(component, "Dotazioni", 1.0);
      if (StatoEdificio.Equals("(non assegnato)"))
        StatoEdificio = zenlelixCoefficienteEdificioStiImm.getCoeffLabel(component, "Stato", 1.0);
      if (TipologiaEdificio.Equals("(non assegnato)"))
        TipologiaEdificio = zenlelixCoefficienteEdificioStiImm.getCoeffLabel(component, "Tipologia", 1.0);
      if (ServiziAmbiente.Equals("(non assegnato)"))
        ServiziAmbiente = zenlelixCoefficienteTerritorioStiImm.getCoeffLabel(component, "Servizi", 1.0);
      if (ParcheggiAmbiente.Equals("(non assegnato)"))
        ParcheggiAmbiente = zenlelixCoefficienteTerritorioStiImm.getCoeffLabel(component, "Parcheggi", 1.0);
      if (VerdeAmbiente.Equals("(non assegnato)"))
        VerdeAmbiente = zenlelixCoefficienteTerritorioStiImm.getCoeffLabel(component, "Verde", 1.0);
      if (LivelloAmbiente.Equals("(non assegnato)"))
        LivelloAmbiente = zenlelixCoefficienteTerritorioStiImm.getCoeffLabel(component, "Ambiente", 1.0);
    }
  }

  /// <summary>
  /// Starts from the base defaults, copies every field from the component's current object of this
  /// type, takes the next free name for this type and resets CoeffGlobale to 1.0. The name is
  /// assigned only after copyFrom returns.
  /// </summary>
  public override void   setDefault()
  {
    base.setDefault();
    copyFrom(component.getObject(zenlelixType()));
    Nome = component.getNextName(zenlelixType(), "");
    CoeffGlobale = 1.0;
  }

  public override bool   showWizard()
  {
    return bShowWizard;
  }

  /// <summary>
  /// The wizard data lives in the static _data, shared by every building. On the first call it is
  /// created, named after active file part 2 and handed to the subcomponent when there is exactly
  /// one. Later calls refresh it from this building's current properties.
  /// </summary>
  public override object getWizardData()
  {
    if (_data==null)
    {
      _data = new zenlelixWizardDataEdiMod(component);
      _data.Nome = component.getActiveFileName(2);
      if (component.subComponents.Count==1 && !Equals(component.subComponents[0], null))
        component.subComponents[0].initWizardData(_data);
    }
    else
    {
      _data.Nome = Nome;
      _data.Descrizione = Descrizione;
      _data.bCondominio = Condominio;
      _data.Tipo = Tipo;
      _data.Struttura = Struttura;
      _data.ediLx = Lunghezza;
      _data.ediLy = Larghezza;
      // nPiani counts every floor row of the component, including basement and attic rows that
      // setWizardData created earlier; lifts and stairs are always re-enabled on refresh.
      _data.nPiani = component.getDataCount(400);
      _data.bMakeAscensoriScale = true;
    }
    return _data;
  }

  /// <summary>
  /// Rebuilds the building from wizard data. It first calls clearData on every related type, so
  /// repeated runs start from empty tables. It then writes the name, footprint and attributes, and
  /// creates basement, floors, attic, stairs, lift and units in that order.
  /// </summary>
  public override void   setWizardData(object data)
  {
    territorio = (zenlelixTerritorio)component.getTerritorio();
    _data = (zenlelixWizardDataEdiMod)data;
    double quota = 0.0;
    component.clearData(405);
    component.clearData(401);
    component.clearData(402);
    component.clearData(403);
    component.clearData(400);
    component.clearData(406);
    component.clearData(544);
    component.clearData(545);
    Nome = _data.Nome;
    Descrizione = _data.Descrizione;
    Indirizzo = _data.Indirizzo;
    // Without a territory the rectangle starts at half its own size. With a territory it is
    // centred in it: territory length 40 and building length 10 give x0 = 15, so the footprint
    // spans 15 to 25.
    double x0 = _data.ediLx/2.0;
    double y0 = _data.ediLy/2.0;
    if (territorio!=null)
    {
      x0 = (territorio.Lunghezza-_data.ediLx)/2.0;
      y0 = (territorio.Larghezza-_data.ediLy)/2.0;
    }
    // Four corners in order around the rectangle, starting at (x0, y0). They are saved before
    // QuotaPC is computed because getZo reads the coords field.
    coords = new point3D[4];
    coords[0] = new point3D(x0, y0, 0.0);
    coords[1] = new point3D(x0+_data.ediLx, y0, 0.0);
    coords[2] = new point3D(x0+_data.ediLx, y0+_data.ediLy, 0.0);
    coords[3] = new point3D(x0, y0+_data.ediLy, 0.0);
    saveCoords(0, coords);
    Condominio = _data.bCondominio;
    Categoria = _data.Categoria;
    Tipo = _data.Tipo;
    Struttura = _data.Struttura;
    // getZo relies on territorio, which is assigned at the top of this method; with no territory
    // the ground level is 0.
    if (territorio!=null)
      QuotaPC = getZo(coords[0].x, coords[0].y);
    else
      QuotaPC = 0.0;

    zenlelixPiano piano;
    // The basement sits below level 0: hInterrato 300 gives h 3.0 and quota_pc -3.0.
    if (_data.bInterrato)
    {
      piano = new zenlelixPiano(component);
      piano.createDataRow();
      piano.setDefault();
      piano.Nome = "Interrato";
      piano.h = _data.hInterrato/100.0;
      piano.hSolaio = _data.hSolaio/100.0;
      piano.quota_pc = -_data.hInterrato/100.0;
      piano.saveCoords(0, coords);
      component.addNewObject(piano);
    }
    // Floors stack up from quota 0, each raising the quota by its height plus its slab: hPiano 300
    // and hSolaio 30 give quotas 0, 3.3 and 6.6 for three floors. Floor 1 is named "PianoTerra"
    // and floor p is named "Piano"+(p-1).
    for (int p=1; p<=_data.nPiani; p++)
    {
      piano = new zenlelixPiano(component);
      piano.createDataRow();
      piano.setDefault();
      if (p==1)
        piano.Nome = "PianoTerra";
      else
        piano.Nome = "Piano"+(p-1).ToString();
      piano.h = _data.hPiano/100.0;
      piano.quota_pc = quota;
      piano.hSolaio = _data.hSolaio/100.0;
      piano.saveCoords(0, coords);
      component.addNewObject(piano);
      quota += piano.h+piano.hSolaio;
    }
    // The attic starts at the quota reached after the last regular floor and reads back the
    // footprint saved above instead of using coords.
    if (_data.bMansarda)
    {
      piano = new zenlelixPiano(component);
      piano.createDataRow();
      piano.setDefault();
      piano.Nome = "Mansarda";
      piano.h = _data.hMansarda/100.0;
      piano.hSolaio = _data.hSolaio/100.0;
      piano.quota_pc = quota;
      piano.saveCoords(0, loadCoords(0));
      component.addNewObject(piano);
    }

    if (_data.bMakeAscensoriScale)
    {
      // A staircase is created only when exactly one is requested. It runs from the floor object
      // at index 1 to the one at index nPiani, both referenced by name.
      if (_data.nScale==1)
      {
        zenlelixVanoScala scala = new zenlelixVanoScala(component);
        scala.createDataRow();
        scala.setDefault();
        scala.Tipologia = component.getDefaultTipologia(scala.zenlelixType()).Nome;
        scala.daPiano = component.getObject(400, 1).getVarS("Nome");
        scala.aPiano = component.getObject(400, _data.nPiani).getVarS("Nome");
        component.addNewObject(scala);
      }
      // A lift is added only when there is exactly one lift and exactly one staircase.
      if (_data.nAscensori==1 && _data.nScale==1)
      {
        zenlelixVanoAscensore ascensore = new zenlelixVanoAscensore(component);
        ascensore.createDataRow();
        ascensore.setDefault();
        ascensore.Nome = "A";
        ascensore.Tipologia = component.getDefaultTipologia(ascensore.zenlelixType()).Nome;
        ascensore.daPiano = component.getObject(400, 1).getVarS("Nome");
        ascensore.aPiano = component.getObject(400, _data.nPiani).getVarS("Nome");
        component.addNewObject(ascensore);
      }
    }

    // A single unit takes all its data from the wizard fields and gets a main surface of 0. Its
    // staircase is set to "A" only when there is one staircase.
    if (_data.bMakeUnità && _data.nUnità==1)
    {
      zenlelixUnitaImmobiliare unita = new zenlelixUnitaImmobiliare(component);
      unita.createDataRow();
      unita.setDefault();
      unita.Nome = _data.NomeUnità;
      unita.Descrizione = _data.DescrizioneUnità;
      unita.Piano = _data.PianoUnità;
      unita.Interno = _data.InternoUnità;
      if (_data.nScale==1)
        unita.Scala = "A";
      unita.SupPrincipale = 0.0;
      unita.SupComm = _data.SupCommUnità;
      unita.Prezzo = _data.PrezzoUnità;
      unita.Rn = _data.RnUnità;
      component.addNewObject(unita);
    }
    else if (_data.bMakeUnità && _data.nUnità>1)
    {
      // Each unit gets an equal share of the gross floor area: 10 x 12 over 3 floors for 6 units
      // gives 60.
      double supUnita = _data.ediLx*_data.ediLy*_data.nPiani/_data.nUnità;
      // When the ground floor holds no units (uiPT false), units per floor are computed over one
      // floor fewer.
      double unitaPerPiano = _data.nUnità/_data.nPiani;
      if (!_data.uiPT)
        unitaPerPiano = _data.nUnità/(_data.nPiani-1);
      double unitaPerScala = unitaPerPiano/_data.nScale;
      for (int s=1; s<=_data.nScale; s++)
      {
        // Staircases are lettered from character code 65, 'A', so s = 1 gives 'A' and s = 2 gives
        // 'B'.
        char scala = System.Convert.ToChar(65+(s-1));
        // Each staircase receives nUnità/nScale units, numbered from 1 within it.
        for (int u=1; u<=_data.nUnità/_data.nScale; u++)
        {
          zenlelixUnitaImmobiliare unita = new zenlelixUnitaImmobiliare(component);
          unita.createDataRow();
          unita.setDefault();
          unita.Nome = scala.ToString()+u.ToString();
          unita.Descrizione = "Unità n°"+u.ToString()+" scala "+scala.ToString();
          // The floor index is u/unitaPerScala rounded up. With 2 units per staircase per floor, u
          // = 1 and u = 2 give 1, and u = 3 gives 2. When the ground floor has no units, every
          // index moves up by one.
          int nPiano = System.Convert.ToInt16(Math.Truncate(u/unitaPerScala));
          if (u%unitaPerScala>0.0)
            nPiano++;
          if (!_data.uiPT)
            nPiano++;
          // Index 1 maps to "PianoTerra" and index n to "Piano"+(n-1). A unit whose index exceeds
          // nPiani is not created at all.
          if (nPiano==1)
            unita.Piano = "PianoTerra";
          else if (nPiano<=1 || nPiano>_data.nPiani)
            continue;
          else
            unita.Piano = "Piano"+(nPiano-1).ToString();
          unita.Interno = u.ToString();
          unita.Scala = scala.ToString();
          unita.setVar("SupVirtuale", supUnita);
          unita.Tabelle = "A";
          unita.SupPrincipale = supUnita;
          unita.SupComm = supUnita;
          component.addNewObject(unita);
        }
      }
    }

    // Cellars, shops and boxes are added through the shared add helper, all on "PianoTerra" and
    // linked to this building's name, whichever unit branch ran above.
    if (_data.bMakeUnità)
    {
      for (int c=1; c<=_data.nCantinole; c++)
        zenlelixUnitaImmobiliare.add(component, "C"+c.ToString(), "Cantinola n°"+c.ToString(), Nome, "1", "PianoTerra", "");
      for (int n=1; n<=_data.nNegozi; n++)
        zenlelixUnitaImmobiliare.add(component, "N"+n.ToString(), "Negozio n°"+n.ToString(), Nome, "1", "PianoTerra", "");
      for (int b=1; b<=_data.nBox; b++)
        zenlelixUnitaImmobiliare.add(component, "Box"+b.ToString(), "Box n°"+b.ToString(), Nome, "1", "PianoTerra", "");
    }
    // When there is exactly one subcomponent, it applies the same wizard data once the building is
    // complete.
    if (component.subComponents.Count==1)
      component.subComponents[0].applyWizardData(_data);
  }

  public override bool   includiInTavola()
  {
    return false;
  }

  /// <summary>
  /// Copies the descriptive and valuation fields from another building. When the component is not
  /// loading, this building has a name, and the source has a saved ID and a name, the user is asked
  /// whether to also copy the floors and staircases.
  /// </summary>
  public override void   copyFrom(zenlelixObject zenlelixObj)
  {
    base.copyFrom(zenlelixObj);
    zenlelixEdificio edi = (zenlelixEdificio)zenlelixObj;
    Anno = edi.Anno;
    Indirizzo = edi.Indirizzo;
    setVar("Comune", edi.Comune);
    setVar("Prov", edi.Prov);
    Categoria = edi.Categoria;
    Struttura = edi.Struttura;
    Tipo = edi.Tipo;
    Costruttore = edi.Costruttore;
    Nord = edi.Nord;
    Lat = edi.Lat;
    Long = edi.Long;
    Descrizione = edi.Descrizione;
    LivelloAmbiente = edi.LivelloAmbiente;
    VerdeAmbiente = edi.VerdeAmbiente;
    ParcheggiAmbiente = edi.ParcheggiAmbiente;
    ServiziAmbiente = edi.ServiziAmbiente;
    DotazioniEdificio = edi.DotazioniEdificio;
    StatoEdificio = edi.StatoEdificio;
    TipologiaEdificio = edi.TipologiaEdificio;
    // While this building has no name the method stops here, so no floors get linked to an empty
    // name.
    if (Nome.Equals(""))
      return;
    if (!zenlelixComponent.bLoading && edi.ID!=0 && !edi.Nome.Equals(""))
    {
      // The source's floors are found by their "Edificio" field matching the source name.
      zenlelixObject[] piani = component.getObjects(400, "Edificio", edi.Nome);
      if (piani!=null && piani.Length!=0)
      {
        if (zenlelixActionCommand.ShowQueryYesNo(component, this, "Copiare anche i piani("+piani.Length.ToString()+") e le scale?"))
        {
          foreach (zenlelixObject obj in piani)
          {
            zenlelixPiano piano = obj as zenlelixPiano;
            // Each floor is recreated with its footprint, quota, height and slab, then linked to
            // this building; a null result leaves that floor unlinked.
            zenlelixPiano nuovo = zenlelixPiano.add(component, piano.Nome, piano.loadCoords(0), piano.quota_pc, piano.h, piano.hSolaio);
            if (nuovo!=null)
              nuovo.Edificio = Nome;
          }
          // Staircases are copied by name only, and only after the user accepted and the source
          // had at least one floor.
          zenlelixObject[] scale = component.getObjects(544, "Edificio", edi.Nome);
          if (scale!=null && scale.Length!=0)
          {
            foreach (zenlelixObject obj in scale)
            {
              zenlelixVanoScala scala = obj as zenlelixVanoScala;
              zenlelixVanoScala nuova = zenlelixVanoScala.add(component, scala.Nome);
              if (nuova!=null)
                nuova.Edificio = Nome;
            }
          }
        }
      }
    }
  }

  public override bool   isSingle()
  {
    return true;
  }

  public override string objectName()
  {
    return "Edificio";
  }

  public override int    zenlelixType()
  {
    return 408;
  }

  public override int    getIcon(int mode)
  {
    return 194;
  }

  public override string getGeometryType(string viewtype)
  {
    return "areale";
  }

  public override int    zenlelixParent()
  {
    return 113;
  }

  /// <summary>
  /// With a territory, the territory's drawing is used. Otherwise the shared CAD name is used. An
  /// empty name falls back to active file parts 3 and 2 plus ".Edificio.dwg". A name with a
  /// directory is returned as is, and a bare name is placed under parts 3 and 2 plus a backslash.
  /// </summary>
  public override string getViewName(zenlelixDrawMode mode)
  {
    territorio = (zenlelixTerritorio)component.getTerritorio();
    if (territorio!=null)
      return territorio.getViewName(mode);
    string cad = component.getSharedCad(this, mode);
    if (cad.Equals(""))
      return component.getActiveFileName(3)+component.getActiveFileName(2)+".Edificio.dwg";
    if (!Path.GetDirectoryName(cad).Equals(""))
      return cad;
    return component.getActiveFileName(3)+component.getActiveFileName(2)+"\\"+cad;
  }

  /// <summary>
  /// On insert, a name already used by another building fails first; an empty name then fails in
  /// every mode.
  /// </summary>
  public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
  {
    if (mode==zenlelixObject.checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome)>0)
      return zenlelixCheck.getFalse("Nome già utilizzato");
    if (Nome.Equals(""))
      return zenlelixCheck.getFalse("Nome non assegnato");
    return zenlelixCheck.getTrue();
  }

  /// <summary>
  /// Reading Altezza here also stores the recomputed height.
  /// </summary>
  public override string getTooltip(zenlelixDrawMode mode)
  {
    return Nome+"("+Altezza.ToString()+" m)";
  }

  public const string catGenerale = "A) Generale";

  [Description("Indirizzo")]
  [Category("B) Posizione")]
  [Json(true)]
  public string Indirizzo
  {
    get { return getVarS("Indirizzo"); }
    set { setVar("Indirizzo",value); }
  }

  [Description("Comune")]
  [Category("B) Posizione")]
  public string Comune
  {
    get { return getVarS("Comune"); }
    set { setVar("Comune",value);   }
  }

  [Description("Provincia")]
  [Category("B) Posizione")]
  public string Prov
  {
    get { return getVarS("Prov"); }
    set { setVar("Prov",value);   }
  }

  [Description("Anno di costruzione")]
  [Category("E) Anagrafica")]
  [Json(true)]
  public int    Anno
  {
    get { return getVarI("Anno"); }
    set { setVar("Anno",value);   }
  }

  /// <summary>
  /// Supplies property-grid drop-down lists chosen by property name. Both overrides return true, so
  /// the lists are exclusive and only listed values can be picked.
  /// </summary>
  private        class             objStringConverter
    : StringConverter
  {
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      if (context.PropertyDescriptor.Name.Equals("Copertura"))
      {
        return new TypeConverter.StandardValuesCollection(_ListofTipoCopertura);
      }
      else if (context.PropertyDescriptor.Name.Equals("Forma"))
      {
        return new TypeConverter.StandardValuesCollection(_ListofTipoForma);
      }
      else if (context.PropertyDescriptor.Name.Equals("Categoria"))
      {
        return new TypeConverter.StandardValuesCollection(Edifici._ListofCategoria);
      }
      else if (context.PropertyDescriptor.Name.Equals("Tipo"))
      {
        // The Tipo list follows the static _Categoria last set through any building's Categoria
        // setter, not this instance's value. A category outside the first three falls through to
        // null.
        if (_Categoria.Equals(Edifici._ListofCategoria[0]))
          return new TypeConverter.StandardValuesCollection(Edifici._ListofTipoResidenziale);
        else if (_Categoria.Equals(Edifici._ListofCategoria[1]))
          return new TypeConverter.StandardValuesCollection(Edifici._ListofTipoTerziario);
        else if (_Categoria.Equals(Edifici._ListofCategoria[2]))
          return new TypeConverter.StandardValuesCollection(Edifici._ListofTipoIndustriale);
      }
      else if (context.PropertyDescriptor.Name.Equals("Struttura"))
      {
        return new TypeConverter.StandardValuesCollection(Edifici._ListofTipologiaEdilizia);
      }
      else if (context.PropertyDescriptor.Name.Equals("Comune"))
      {
        // For Comune, a reference type of 2 means the reference value is split on '.', and its
        // first two parts name the table and column whose values are offered.
        zenlelixObject obj = (zenlelixObject)context.Instance;
        int type = obj.getRefTypeAttribute(context.PropertyDescriptor.Name);
        string val = obj.getRefValueAttribute(context.PropertyDescriptor.Name);
        if (type == 2)
        {
          string[] table = val.Split('.');
          return new TypeConverter.StandardValuesCollection(obj.component.getDataColumnsValues(table[0],table[1]));
        }
      }
      else if (context.PropertyDescriptor.Name.Equals("LivelloAmbiente"))
      {
        return new TypeConverter.StandardValuesCollection(_ListofLivelloAmbiente);
      }
      else if (context.PropertyDescriptor.Name.Equals("ParcheggiAmbiente"))
      {
        return new TypeConverter.StandardValuesCollection(_ListofParcheggiAmbiente);
      }
      else if (context.PropertyDescriptor.Name.Equals("VerdeAmbiente"))
      {
        return new TypeConverter.StandardValuesCollection(_ListofVerdeAmbiente);
      }
      else if (context.PropertyDescriptor.Name.Equals("ServiziAmbiente"))
      {
        return new TypeConverter.StandardValuesCollection(_ListofServiziAmbiente);
      }
      else if (context.PropertyDescriptor.Name.Equals("StatoEdificio"))
      {
        return new TypeConverter.StandardValuesCollection(_ListofStatoEdificio);
      }
      else if (context.PropertyDescriptor.Name.Equals("TipologiaEdificio"))
      {
        return new TypeConverter.StandardValuesCollection(_ListofTipologiaEdificio);
      }
      else if (context.PropertyDescriptor.Name.Equals("DotazioniEdificio"))
      {
        return new TypeConverter.StandardValuesCollection(_ListofDotazioneEdificio);
      }
      return null;
    }
  }

  public static  bool        bDisegna3D = true;

  [Description("Categoria")]
  [Category("D) Caratteristiche")]
  [TypeConverter(typeof(objStringConverter))]
  [Json(true)]
  public string Categoria 
  {
    get { return getCheckString("Categoria",Edifici._ListofCategoria[0]); }
    // Setting the category also updates the static _Categoria read by the converter and clears
    // Tipo, so a type must be chosen again from the matching list.
    set { setVar("Categoria",value); _Categoria = value; setVar("Tipo",""); }
  }

  public static string[]     _ListofTipoCopertura = { "piana", "falde inclinate" };
  public static string[]     _ListofTipoForma = { "semplice", "composta" };
  [Description("Tipo")]
  [Category("D) Caratteristiche")]
  [TypeConverter(typeof(objStringConverter))]
  [Json(true)]
  public string Tipo 
  {
    // The default type comes from the list of the current category. For a category outside the
    // first three entries the getter returns "".
    get 
    { 
      if (Categoria.Equals(Edifici._ListofCategoria[0]))
        return getCheckString("Tipo",Edifici._ListofTipoResidenziale[0]);
      else
      if (Categoria.Equals(Edifici._ListofCategoria[1]))
        return getCheckString("Tipo",Edifici._ListofTipoTerziario[0]);
      else
      if (Categoria.Equals(Edifici._ListofCategoria[2]))
        return getCheckString("Tipo",Edifici._ListofTipoIndustriale[0]);
      return "";
    }
    set { setVar("Tipo",value); }
  }

  [Description("Struttura")]
  [Category("D) Caratteristiche")]
  [TypeConverter(typeof(objStringConverter))]
  [Json(true)]
  public string Struttura
  {
    get { return getCheckString("Struttura",Edifici._ListofTipologiaEdilizia[0]); }
    set { setVar("Struttura",value); }
  }

  [Description("L'edificio ha un condominio proprio")]
  [Category("A) Generale")]
  [TypeConverter(typeof(edsBooleanConverter))]
  [Json(true)]
  public bool   Condominio
  {
    get { return getVarB("Condominio"); }
    set { setVar("Condominio",value);   }
  }

  [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
  [Description("Costruttore")]
  [Category("E) Anagrafica")]
  public string Costruttore
  {
    get { return getVarS("Costruttore"); }
    set { setVar("Costruttore",value);   }
  } 

  [Description("Direzione del NORD (°)")]
  [Category("B) Posizione")]
  [Json(true)]
  public double Nord
  {
    get { return getVarD("Nord"); }
    set { setVar("Nord",value);   }
  }

  [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
  [TypeConverter(typeof(edsMultilineStringConverter))]
  [Json(true)]
  [Description("Descrizione")]
  [Category("A) Generale")]
  public string Descrizione
  {
    get { return getVarS("Descrizione"); }
    set { setVar("Descrizione",value);   }
  }
  
  [SdM(uSdM.m, uSdM.m)]
  [DisplayName("Quota piano campagna")]
  [Description("Quota s.l.m. di imposta del piano campagna")]
  [Category("B) Posizione")]
  [TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double QuotaPC
  {
    get { return getVarD("QuotaPC"); }
    set { setVar("QuotaPC",value);   }
  }

  [Description("Latitudine su mappa")]
  [Category("B) Posizione")]
  [Extended(true)]
  [Json(true)]
  public double Lat
  {
    get { return getVarD("Lat"); }
    set { setVar("Lat",value);   }
  }

  [Description("Longitudine su mappa")]
  [Category("B) Posizione")]
  [Extended(true)]
  [Json(true)]
  public double Long
  {
    get { return getVarD("Long"); }
    set { setVar("Long",value);   }
  }

  [SdM(uSdM.m, uSdM.ft)]
  [Description("Lunghezza lungo la direzione X")]
  [Category("C) Geometria")]
  [TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double Lunghezza
  {
    get { double[] fd=getDim(); return fd[0]; }
  }

  [SdM(uSdM.m, uSdM.ft)]
  [Description("Lunghezza lungo la direzione Y")]
  [Category("C) Geometria")]
  [TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double Larghezza
  {
    get { double[] fd=getDim(); return fd[1]; }
  }

  [SdM(uSdM.mq, uSdM.ftsq)]
  [Description("Superficie")]
  [Category("C) Geometria")]
  [TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double Superficie
  {
    get { return getSuperficie(); }
  }

  [SdM(uSdM.m, uSdM.ft)]
  [Description("Altezza massima")]
  [Category("C) Geometria")]
  [TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double Altezza
  {
    get { return setVarD("Altezza",getAltezza()); }
  }

  [Description("Tipo di copertura")]
  [Category("D) Caratteristiche")]
  [TypeConverter(typeof(objStringConverter))]
  [RefKey(1,"piana;falde inclinate")]
  public string Copertura
  {
    // Returns the stored value only when it appears in _ListofTipoCopertura; otherwise it returns
    // "piana".
    get { string str=getVarS("Copertura");
      for (int i=1; i<=_ListofTipoCopertura.Length; i++)
      if (_ListofTipoCopertura[i-1]==str)
        return str;
    return _ListofTipoCopertura[0]; }
    // A value not in _ListofTipoCopertura is ignored and the stored value is kept.
    set { for (int i=1; i<=_ListofTipoCopertura.Length; i++)
          if (_ListofTipoCopertura[i-1]==value)
            setVar("Copertura",_ListofTipoCopertura[i-1]); }
  }

  public static string[] _ListofLivelloAmbiente = null;
  [DisplayName("Livello ambiente")]
  [Description("Caratteristiche dell'ambiente")]
  [Category("D) Caratteristiche")]
  [Position(0,1,0)]
  [TypeConverter(typeof(objStringConverter))]
  public string LivelloAmbiente
  {
    // An unset rating reads as "(non assegnato)", the marker init looks for when assigning default
    // labels.
    get { return getCheckString("LivelloAmbiente","(non assegnato)"); }
    set { setVar("LivelloAmbiente",value); }
  }

  public static string[] _ListofParcheggiAmbiente = null;
  [DisplayName("Disponibilità parcheggi")]
  [Description("Prossimità ai mezzi pubblici e ai parcheggi")]
  [Category("D) Caratteristiche")]
  [Position(0,1,0)]
  [TypeConverter(typeof(objStringConverter))]
  public string ParcheggiAmbiente
  {
    get { return getCheckString("ParcheggiAmbiente","(non assegnato)"); }
    set { setVar("ParcheggiAmbiente",value); }
  }

  public static string[] _ListofVerdeAmbiente = null;
  [DisplayName("Vicinanza al verde")]
  [Description("Prossimità al verde")]
  [Category("D) Caratteristiche")]
  [Position(0,1,0)]
  [TypeConverter(typeof(objStringConverter))]
  public string VerdeAmbiente
  {
    get { return getCheckString("VerdeAmbiente","(non assegnato)"); }
    set { setVar("VerdeAmbiente",value); }
  }

  public static string[] _ListofServiziAmbiente = null;
  [DisplayName("Presenza di servizi commerciali e pubblici")]
  [Description("Prossimità ai servizi commerciali e ai servizi pubblici")]
  [Category("D) Caratteristiche")]
  [Position(0,1,0)]
  [TypeConverter(typeof(objStringConverter))]
  public string ServiziAmbiente
  {
    get { return getCheckString("ServiziAmbiente","(non assegnato)"); }
    set { setVar("ServiziAmbiente",value); }
  }

  [DisplayName("Coeff.alfa")]
  [Description("Coefficiente alfa che dipende dalle caratteristiche del territorio circostante")]
  [Category("D) Caratteristiche")]
  [TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double CoeffAlfa
  {
    // Recomputed from the territory ratings on every read and stored under "CoeffAlfa".
    get { return setVarD("CoeffAlfa",zenlelixProgettoStiImm.calcCoeffTerritorio(component,this)); }
  }

  public static    string[]     _ListofStatoEdificio = null;
  [DisplayName("Stato")]
  [Description("Stato di conservazione")]
  [Category("D) Caratteristiche")]
  [Position(0,1,0)]
  [TypeConverter(typeof(objStringConverter))]
  public  string StatoEdificio
  {
    get { return getCheckString("StatoEdificio","(non assegnato)"); }
    set { setVar("StatoEdificio",value); }
  }

  public static    string[]     _ListofTipologiaEdificio = null;
  [DisplayName("Tipologia")]
  [Description("Tipologia dell'edificio")]
  [Category("D) Caratteristiche")]
  [Position(0,1,0)]
  [TypeConverter(typeof(objStringConverter))]
  public  string TipologiaEdificio
  {
    get { return getCheckString("TipologiaEdificio","(non assegnato)"); }
    set { setVar("TipologiaEdificio",value); }
  }

  public static    string[]     _ListofDotazioneEdificio = null;
  [DisplayName("Dotazioni")]
  [Description("Caratteristiche delle dotazioni comuni")]
  [Category("D) Caratteristiche")]
  [Position(0,1,0)]
  [TypeConverter(typeof(objStringConverter))]
  public  string DotazioniEdificio
  {
    get { return getCheckString("DotazioniEdificio","(non assegnato)"); }
    set { setVar("DotazioniEdificio",value); }
  }

  [DisplayName("Coeff.beta")]
  [Description("Coefficiente beta che dipende dalle caratteristiche dell'edificio")]
  [Category("D) Caratteristiche")]
  [TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double CoeffBeta
  {
    // Recomputed from the building ratings on every read and stored under "CoeffBeta".
    get { return setVarD("CoeffBeta",zenlelixProgettoStiImm.calcCoeffEdificio(component,this)); }
  }

  /// <summary>
  /// Always hides the base properties that do not apply to a building. Outside the "stima"
  /// extension it also hides all seven ratings and the three coefficients.
  /// </summary>
  public override string[] getHideProperties()
  {
    List<string> hidelist=new List<string>();
    hidelist.AddRange(
      new string[] {
        "Tipologia",
        "Costo",
        "Tags", 
        "TipoElemento", 
        "Disabilitato",
        "Stile", 
        "X", "Y", "Z", 
        "XLog", "YLog", "ZLog", 
        "X2", "Y2", "CoordinateLog",
        "Lng"
        });
    if (getExt().Equals("stima")==false)
    {
      hidelist.AddRange(
      new string[] {
        "DotazioniEdificio",
        "StatoEdificio",
        "LivelloAmbiente",
        "ParcheggiAmbiente",
        "VerdeAmbiente",
        "ServiziAmbiente",
        "TipologiaEdificio",
        "CoeffAlfa",
        "CoeffBeta",
        "CoeffGlobale"
        });
    }
    return hidelist.ToArray();
  }

  [DisplayName("Ascensore")]
  [Description("Ascensore: indica se presente o no")]
  [Category("D) Caratteristiche")]
  [TypeConverter(typeof(edsBooleanConverter))]
  public bool Ascensore
  {
    get { return getVarB("Ascensore"); }
    set { setVar("Ascensore",value);   }
  }

  /// <summary>
  /// Stored as entered; setDefault resets it to 1.0.
  /// </summary>
  [DisplayName("Coeff.Globale")]
  [Description("Coeff.Globale")]
  [Category("D) Caratteristiche")]
  public double CoeffGlobale
  {
    get { return getVarD("CoeffGlobale"); }
    set { setVar("CoeffGlobale",value);   }
  }

  public const string catPosizione = "B) Posizione";
  public const string catGeometria = "C) Geometria";
  public const string catCaratteristiche = "D) Caratteristiche";
  public const string catAnagrafica = "E) Anagrafica";
  public const string catMillesimi = "M) Tabelle millesimali";
  public const string catStime = "S) Stime";
               
  public static string[]     _ListofPiani = null;
  public static string[]     _ListofVani  = null;
                  
  /// <summary>
  /// Shared by all instances and read by the converter to pick the Tipo list.
  /// </summary>
  public static string       _Categoria = "Residenziale";
                      
  /// <summary>
  /// Static, so the data last shown or applied is reused by the next getWizardData call of any
  /// building.
  /// </summary>
  public static zenlelixWizardDataEdiMod _data = null;
  /// <summary>
  /// Returned by showWizard.
  /// </summary>
  public static bool         bShowWizard = true;

  /// <summary>
  /// For "condo" and "stima", new buildings are created through the wizard shown by
  /// onAlternativeNewObject.
  /// </summary>
  public          override bool isAlternativeNew()
  {
    return (getExt().Equals("condo")||getExt().Equals("stima"));
  }
  
  public override void onAlternativeNewObject()
  {
    zenlelixActionCommand.ShowWizard(component, this, zenlelixType(), 0);
  }

  public          override bool canLoadExternalData(int mode)
  {
    return true;
  }

  public override string     getFilterImportData(int mode)
  {
    return "File edifici (.xlsx)|*.xlsx";
  }

  /// <summary>
  /// Accepts only an existing file whose extension is exactly ".xlsx". The comparison is
  /// case-sensitive, so ".XLSX" is rejected, and the file's content is not read here.
  /// </summary>
  public override bool loadExternalData(string filename)
  {
    if (!File.Exists(filename))
      return false;
    string ext=Path.GetExtension(filename);
    if (!ext.Equals(".xlsx"))
      return false;
    return true;
  }

  /// <summary>
  /// Writes one element named "Edificio" with four child elements.
  /// </summary>
  public          override void exportModel(XmlWriter writer, string format)
  {
    writer.WriteStartElement(objectName());
    writer.WriteElementString("Nome",Nome);
    writer.WriteElementString("Descrizione",Descrizione);
    writer.WriteElementString("Indirizzo",Indirizzo);
    writer.WriteElementString("Comune",Comune);
    writer.WriteEndElement();
  }

  /// <summary>
  /// Writes the XML of the info, territory and building tables, plus each optional related table
  /// that exists, into one file. It then rewrites the file: the root tags named after the building
  /// DataSet are removed and all the content is wrapped in a single EdiModDataSet root after an XML
  /// declaration.
  /// </summary>
  public              bool exportEdificio(string filename, string filter)
  {
    DataSet ds=component.getDataSet(zenlelixType());
    DataTable info=component.getDataTable(255);
    DataTable ter=component.getDataTable(113);
    DataTable edi=component.getDataTable(408);
    DataTable scheda=component.getDataTable(114);
    DataTable centralizzata=component.getDataTable(523);
    DataTable unitaImmobiliare=component.getDataTable(406);
    DataTable pianiEdificio=component.getDataTable(400);
    DataTable vanoScala=component.getDataTable(544);
    DataTable vanoAscensore=component.getDataTable(545);
    DataTable vano=component.getDataTable(407);
    DataTable opening=component.getDataTable(904);
    StreamWriter writer = new StreamWriter(filename);
    info.WriteXml(writer); 
    ter.WriteXml(writer);
    edi.WriteXml(writer);
    if (opening!=null)
      opening.WriteXml(writer);
    if (centralizzata!=null)
      centralizzata.WriteXml(writer);
    if (scheda!=null)
      scheda.WriteXml(writer);
    if (unitaImmobiliare!=null)
      unitaImmobiliare.WriteXml(writer);
    if (pianiEdificio!=null)
      pianiEdificio.WriteXml(writer);
    if (vanoScala!=null)
      vanoScala.WriteXml(writer);
    if (vanoAscensore!=null)
      vanoAscensore.WriteXml(writer);
    if (vano!=null)
    {
      vano.WriteXml(writer);
      // Openings (type 405) are written only when the room table exists.
      DataTable aperture=component.getDataTable(405);
      if (aperture!=null)
        aperture.WriteXml(writer);
    }
    writer.Close();

    // The whole file is read into memory; the three Replace calls remove opening, closing and
    // empty root tags.
    StreamReader reader=new StreamReader(filename);
    string xml=reader.ReadToEnd();
    reader.Close();
    xml=xml.Replace("<"+ds.DataSetName+">","");
    xml=xml.Replace("</"+ds.DataSetName+">","");
    xml=xml.Replace("<"+ds.DataSetName+" />","");
    xml=xml.Insert(0,"<?xml version=\"1.0\" standalone=\"yes\"?>\n\r<EdiModDataSet>");
    xml+="</EdiModDataSet>";
    writer=new StreamWriter(filename);
    writer.Write(xml);
    writer.Close();
    return true;
  }

  /// <summary>
  /// Floors and units are emitted as the JSON children "Piani" and "UnitaImmobiliari".
  /// </summary>
  public          override StringBuilder childrenToJson(StringBuilder strJson)
  {
    strJson=component.childrenToJson(strJson,"Piani",400,"","");
    strJson=component.childrenToJson(strJson,"UnitaImmobiliari",406,"","");
    return strJson;
  }

  public         void        saveCoordsPiani(point3D[] coords)
  {
  }


  /// <summary>
  /// Refreshes the static list of floor names from type 400; checkVani does the same for type 407.
  /// </summary>
  public static void checkPiani(zenlelixComponent component)
  {
    _ListofPiani=component.fillStringList(_ListofPiani,400,"Nome",true);
  }

  public static void checkVani(zenlelixComponent component)
  {
    _ListofVani=component.fillStringList(_ListofVani,407,"Nome",true);
  }

  /// <summary>
  /// The file opened by the "Apri" command: active file part 3, then the building name and ".edi".
  /// </summary>
  public         string getPath()
  {
    return component.getActiveFileName(3)+Nome+".edi";
  }

  public         string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
  {
    return "";
  }

  /// <summary>
  /// Returns the extent along x, y and z and refreshes the coords field. Corners (15,14), (25,14),
  /// (25,26), (15,26) give {10, 12, 0}. With no coordinates it returns {0, 0, 1000, 1000}, whose
  /// first two values Lunghezza and Larghezza read.
  /// </summary>
  public         double[] getDim()
  {
    coords=loadCoords(0);
    if (coords==null) 
      return new double[] {0, 0, 1000, 1000 };
    // The ±1.0E+9 starting values assume every coordinate lies within that range.
    double xmin=1.0E+9, ymin=1.0E+9, zmin=1.0E+9, xmax=-1.0E+9, ymax=-1.0E+9, zmax=-1.0E+9;
    foreach (point3D pt in coords)
    {
      if (pt.x<xmin) xmin=pt.x; if (pt.x>xmax) xmax=pt.x;
      if (pt.y<ymin) ymin=pt.y; if (pt.y>ymax) ymax=pt.y;
      if (pt.z<zmin) zmin=pt.z; if (pt.z>zmax) zmax=pt.z;
    }
    return new double[] {xmax-xmin, ymax-ymin, zmax-zmin} ;
  }

  /// <summary>
  /// Calcola la superficie in mq
  /// </summary>
  public override double      getSuperficie()
  {
    // Applies geometry.calcArea with 0.01 to the footprint reloaded from storage, not to the
    // cached coords.
    return geometry.calcArea(loadCoords(0), 0.01);
  }

  public        double getZo(double x, double y)
  {
    return getZo();
  }

  /// <summary>
  /// Returns {xmin, ymin, xmax, ymax} of the footprint, or null when there are no coordinates.
  /// </summary>
  public         double[] getBounds()
  {
    coords=loadCoords(0);
    if (coords==null) return null;
    double xmin=1.0E+9, ymin=1.0E+9, xmax=-1.0E+9, ymax=-1.0E+9;
    foreach (point3D pt in coords)
    {
      if (pt.x<xmin) xmin=pt.x; if (pt.x>xmax) xmax=pt.x;
      if (pt.y<ymin) ymin=pt.y; if (pt.y>ymax) ymax=pt.y;
    }
    return new double[] {xmin, ymin, xmax, ymax};
  }

  /// <summary>
  /// Runs calcGeometriaPoligono on the coords field and passes elements 1 and 2 of its result to
  /// territorio.getZ in metres. No coordinates or a null result give 0.
  /// </summary>
  public         double getZo() 
  {
    if (coords==null) 
      return 0;
    double[] b = geometry.calcGeometriaPoligono(coords);
    if (Equals(b, null)) return 0.0;
    return territorio.getZ(b[1], b[2], uSdM.m, false);
  }

  /// <summary>
  /// getH and getHgronda both return Altezza times 100.
  /// </summary>
  public         double getH(double x, double y)
  {
    return Altezza*100.0;
  }

  public         double getHgronda()
  {
    return Altezza*100.0;
  }

  public         double getHfondazione()
  {
    return 0.0;
  }

  /// <summary>
  /// Restituisce in ordine crescente il valore della quota in cm dei piani
  /// </summary>
  public         double[] getQuotePiani()
  {
    // Reads every floor object of the component, not only this building's; with no floors the
    // array is empty.
    List<double> plist=new List<double>();
    zenlelixObject[] pl=component.getObjects(400);
    if (pl!=null)
      foreach (zenlelixObject piano in pl)
        plist.Add(piano.getVarD("quota_pc"));
    plist.Sort();
    return plist.ToArray();
  }

  public         point3D    getChangePositionPoint(string oldPos, string newPos)
  {
    point3D pt=new point3D(0,0,0);
    zenlelixRifInfo oldref=null, newRef=null;
    oldref = getChildRif();
    newRef = getChildRif();
    if (!Equals(newRef, null) && !Equals(oldref, null))
    {
      pt.x=newRef.x-oldref.x;
      pt.y=newRef.y-oldref.y;
    }
    return pt;
  }

  /// <summary>
  /// Sums the segment lengths between consecutive points without closing the polygon, then divides
  /// by 100: points (0,0), (300,0), (300,400) give 700 and return 7.0. With b3D, each segment also
  /// includes its z difference.
  /// </summary>
  public         double  getLunghezza(bool b3D)
  {
    double        d = 0.0;
    if (coords==null) coords=loadCoords(0);
    if (Equals(coords,null)) return d;
    for (int i = 1; i < coords.Length; i++) 
    {
      if (b3D) 
        d += Math.Sqrt(Math.Pow(coords[i].y - coords[i-1].y, 2.0) + Math.Pow(coords[i].x - coords[i-1].x, 2.0) + Math.Pow(coords[i].z - coords[i-1].z, 2.0));
      else
        d += Math.Sqrt(Math.Pow(coords[i].y - coords[i-1].y, 2.0) + Math.Pow(coords[i].x - coords[i-1].x, 2.0));
    }
    return (d / 100.0);
  }

  /// <summary>
  /// Restituisce l'altezza massima dell'edificio in base ai dati dei piani
  /// </summary>
  public         double getAltezza()
  {
    // Adds element 1 of the height statistics to element 1 of the slab statistics and divides by
    // 100; any exception while reading them yields 0.
    try
    {
      double[] h = component.getStatisticData(400,"h");
      double[] hsol = component.getStatisticData(400,"hSolaio");
      return (h[1]+hsol[1])/100.0;
    }
    catch
    {
      return 0.0;
    }
  }

  /// <summary>
  /// Removes the floors and staircases whose "Edificio" field equals this name, notifying the
  /// component before each removal, and returns the total number of rows removed.
  /// </summary>
  public override int    onRemoving()
  {
    int            nrows=0;
    component.onRemoving(400,"Edificio",Nome);
    nrows+=component.removeObjects(400,"Edificio",Nome);
    component.onRemoving(544,"Edificio",Nome);
    nrows+=component.removeObjects(544,"Edificio",Nome);
    return nrows;
  }

  /// <summary>
  /// When the view's current draw object is of type 112, only "Definisci sagoma" stays enabled.
  /// </summary>
  public override bool  isEnabledCommand(string title, zenlelixDrawMode mode)
  {
    zenlelixObject obj = component.getDrawObject(mode.view);
    if (Equals(obj, null)==false && obj.zenlelixType()==112)
      return title.Equals("Definisci sagoma");
    return true;
  }

  /// <summary>
  /// Restituisce la lista dei comandi per questo oggetto
  /// </summary>
  public override Dictionary<string, zenlelixActionCommand>  getCommands()
  {
    // ExecuteAction maps an action number back to one of these titles through getCommandKey, and
    // Dictionary.Add throws on a duplicate title. The "edimur" extension drops "Unità immobiliari"
    // and "Scale" and gets "Calcolo" instead.
    Dictionary<string, zenlelixActionCommand> list = new Dictionary<string,zenlelixActionCommand>();
    zenlelixActionCommand a2 = new zenlelixActionCommand(component, this);
    a2.cmd = 112;
    a2.ot_type = zenlelixType();
    a2.objID = ID;
    a2.title = "Wizard";
    a2.icon = 446;
    list.Add(a2.title, a2);
    a2 = new zenlelixActionCommand(component, this);
    a2.cmd = 6;
    a2.ot_type = zenlelixType();
    a2.objID = ID;
    a2.title = "Proprietà";
    a2.icon = 14;
    a2.bCADView = true;
    a2.bDataListView = true;
    list.Add(a2.title, a2);
    a2 = new zenlelixActionCommand(component, this);
    a2.cmd = 17;
    a2.cmd_cad = 6;
    a2.ot_type = zenlelixType();
    a2.objID = ID;
    a2.title = "Aggiorna";
    a2.icon = 1087;
    a2.bCADView = true;
    a2.bDataEditView = true;
    a2.drawmode = 1;
    list.Add(a2.title, a2);
    a2 = new zenlelixActionCommand(component, this);
    a2.cmd = 1;
    a2.ot_type = 400;
    a2.title = "Piani";
    a2.bDataEditView = true;
    a2.bDataListView = true;
    a2.icon = 129;
    list.Add(a2.title, a2);
    if (getExt()!="edimur")
    {
      a2 = new zenlelixActionCommand(component, this);
      a2.cmd = 1;
      a2.ot_type = 406;
      a2.title = "Unità immobiliari";
      a2.bDataEditView = true;
      a2.bDataListView = true;
      a2.icon = 140;
      list.Add(a2.title, a2);
      a2 = new zenlelixActionCommand(component, this);
      a2.cmd = 1;
      a2.ot_type = 544;
      a2.title = "Scale";
      a2.bDataEditView = true;
      a2.bDataListView = true;
      a2.icon = 1032;
      list.Add(a2.title, a2);
    }
    if (component.getDriverName().Equals("multimodel"))
    {
      a2.cmd = list.Count+1;
      a2.bSend2obj = true;
      a2.icon = 321;
      a2.ot_type = zenlelixType();
      a2.objID = ID;
      a2.title = "Apri";
      a2.bDataListView = true;
      a2.bDataEditView = true;
      list.Add(a2.title, a2);
    }
    if (getExt().Equals("edimur"))
    {
      a2 = new zenlelixActionCommand(component, this);
      a2.cmd = 6;
      a2.ot_type = 3326;
      a2.objID = 0;
      a2.icon = 1055;
      a2.title = "Calcolo";
      a2.bDataEditView = true;
      a2.bDataTreeView = true;
      list.Add(a2.title, a2);
    }
    return list;
  }

  public override string[]        getNewObjectList(int drawmode)
  {
    if (drawmode==0)
      return new string[] {"Crea da polilinee","Definisci sagoma"};
    return null;
  }

  /// <summary>
  /// Esegue i comandi dell'oggetto
  /// </summary>
  public override bool  ExecuteAction(object sender, int action, int param1, int param2, string param3)
  {
    // "Apri" opens the building's .edi file through command 57, or reports that the file does not
    // exist. "Definisci sagoma" stores param3 as the coordinates. Any other key goes to the base
    // class.
    string key = component.getCommandKey(getCommands(),action);
    if (key.Equals("Computo"))
      zenlelixPannelloComputo.generateComputo(component, false);
    else if (key.Equals("Apri"))
    {
      string path=getPath();
      if (!File.Exists(path))
      {
        zenlelixActionCommand.ShowMessage(component,this,"Il file <"+path+"> non esiste");      
      }
      else
      {
        zenlelixActionCommand ac=new zenlelixActionCommand(component,this);
        ac.cmd=57;
        ac.filename = path;
        component.switchCommand(ac);
      }
    }
    else if (key.Equals("Definisci sagoma"))
    {
      // A null or empty param3 leaves the shape unchanged but still returns true.
      if (param3!=null && param3!="")
      {
        setVar("Coordinate",param3);
        redraw();
      }
      return true;
    }
    return base.ExecuteAction(sender, action, param1, param2, param3);
  }

  /// <summary>
  /// For list commands in mode 0, the data list shows these five columns.
  /// </summary>
  public override zenlelixActionCommand   checkActionCommand(zenlelixActionCommand ac)
  {
    if (ac.cmd==1 && ac.mode==0)
    {
      ac.columns="Nome;Descrizione;Categoria;Tipo;Struttura";
    }
    return ac; 
  }

  /// <summary>
  /// Takes the component's type-408 object at index 0, gives it a new row and defaults, and keeps
  /// the generated name when Nome is empty.
  /// </summary>
  public          static zenlelixEdificio add(zenlelixComponent component, string Nome)
  {
    zenlelixEdificio edi=(zenlelixEdificio)component.getObject(408, 0);
    edi.createDataRow();
    edi.setDefault();
    if (Nome!="") edi.Nome = Nome;
    component.addNewObject(edi);
    return edi;
  }

  public override string getName()
  {
    return Nome;
  }

  /// <summary>
  /// For "Definisci sagoma", the polyline the user picks becomes the footprint only when it has at
  /// least three points, yet the request counts as handled either way. Other requests go to the
  /// shared area representation.
  /// </summary>
  public override bool    newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
  {
    if (req.query.Equals("Definisci sagoma"))
    {
      string handle = "";
      point3D[] pt = (req.view as IEdsCADView).selectObjectPolyline("Seleziona una polilinea", false, out handle);
      if (pt!=null && pt.Length>=3)
        saveCoords(0,pt);
      return true;
    }
    return zenlelixRappresentazioneArea.newGraphObject(this, req);
  }

  public override bool  setLocation(zenlelixDrawMode mode,
      double[] X, double[] Y, double[] Z, 
      ref zenlelixObject.zenlelixNewObjectRequest req, int index)
  {
    return zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
  }

  public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
  {
    return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
  }

  /// <summary>
  /// Disegna questo oggetto in CAD con metodi comuni a tutti gli object
  /// </summary>
  public override void  draw(zenlelixDrawMode mode)
  {
    // Draws the footprint in drawmode 0. Then, when children are shown, draws each object of each
    // accessible child type on its own layer.
    if (territorio==null)
      territorio=(zenlelixTerritorio)component.getObject(113, 1);
    zenlelixObject active=component.getDrawObject(mode.view);
    bool bActive = active.zenlelixType()==zenlelixType();
    bool bDrawEdificio=true;
    // When a building is the view's active object and drawmode is 0, children are hidden.
    if (bActive && mode.drawmode==0)
      mode.bShowChildreen=false;
    if (bDrawEdificio)
    {
      if (mode.drawmode==0)
      {
        zenlelixRappresentazioneArea.draw(this, mode, false);
      }
    }
    if (mode.bShowChildreen)
    {
      List<zenlelixObjectAccess> accessList = component.getAccessObject(zenlelixType());
      if (accessList!=null)
      {
        for (int i=1; i<=accessList.Count; i++)
        {
          zenlelixObjectAccess access = accessList[i-1];
          // bDrawShow gates children in drawmode 0 and bDraw3DShow in drawmode 1; any other
          // drawmode passes both tests.
          if ((access.bDrawShow || mode.drawmode!=0) && (access.bDraw3DShow || mode.drawmode!=1))
          {
            for (int j=1; j<=component.getDataCount(access.ot_type); j++)
            {
              zenlelixObject child = component.getObject(access.ot_type, j);
              // Objects of type 433 are never drawn from here.
              if (child.zenlelixType()!=433)
              {
                mode.view.changeLayer(child.objectListName());
                // Each child gets a new draw mode whose child and container flags come from its
                // access entry.
                zenlelixDrawMode childMode = new zenlelixDrawMode(mode.view, mode.drawmode, access.bShowChildreen, access.bShowContainer, mode.viewmode, mode.viewmodeName);
                child.draw(childMode);
              }
            }
          }
        }
      }
    }
    // Records for this type whether children were shown, as 0 or 1.
    mode.cadView().setViewMode(zenlelixType(), System.Convert.ToInt16(mode.bShowChildreen));
  }

  /// <summary>
  /// Draws the 2D shape on a layer named "Edificio", then switches back to the layer name that
  /// changeLayer returned.
  /// </summary>
  public void             drawEdificio(zenlelixDrawMode mode)
  {
    mode.view.addLayer(objectName(),zenlelixColor.foreground, 0, true);
    string name=mode.view.changeLayer(objectName());
    zenlelixObject zenlelixO = component.getDrawObject(mode.view);
    if (mode.drawmode==0)
    {
      zenlelixShape2D shape2d=getShape2D(mode, getRif(zenlelixO));
      if (Equals(shape2d,null)==false)
        shape2d.draw(mode.cadView());
    }
    mode.view.changeLayer(name);
  }

  public override zenlelixRifInfo getRif()
  {
    throw new Exception("zenlelixEdificio.getRif()");
  }

  public override zenlelixRifInfo getRif(double x, double y)
  {
    throw new Exception("zenlelixEdificio.getRif(x,y)");
  }

  public override zenlelixRifInfo  getChildRif()
  {
    throw new Exception("zenlelixEdificio.getChildRif()");
  }

  /// <summary>
  /// Trova un oggetto a partire da un valore di default
  /// </summary>
  public override string find(object sender, string varname, string value)
  {
    // For Costruttore, the user picks from the anagrafica list and the chosen Nominativo is
    // returned, or "" when nothing is chosen. Any other variable keeps its given value.
    if (varname.Equals("Costruttore"))
    {
      zenlelixAnagrafica ana=(zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"),this,"Seleziona da lista anagrafica",
        100,"",true,
        component.getCmpArchivio("anagrafica"),false);
      if (!Equals(ana, null)) 
        return ana.Nominativo;
      else return "";
    }
    return value; 
  }

  public string          getShapeType()
  {
    return "Rettangolare";
  }

  public string          getShapesType()
  {
    return "Rettangolare";
  }

  public uSdM_L          getUnit()
  {
    return uSdM_L.m;
  }

  public bool            bViewOrigin()
  {
    return true;
  }
}
}
