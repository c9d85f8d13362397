/*
 * Represents a technical requirement of type 474 that belongs to a technical element of type 473,
 * stored as text fields in the component's variable store. The ElementoTecnico property holds the
 * parent link, and find fills it by letting the user pick an element in a list editor. The static
 * add creates a requirement, fills its fields and registers it with the component. Requirements
 * are named and keyed by Titolo.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
  /// <summary>
  /// classe per le lavorazioni desunte dalle specifiche di tipo tabellare
  /// </summary>
  public class csiRequisitoTecnico : csiObject
  {
    /// <summary>
    /// None of the constructors calls init.
    /// </summary>
    public csiRequisitoTecnico(csiComponent component) : base(component, 0)
    {
    }
    public csiRequisitoTecnico(csiComponent component, int index) : base(component, index)
    {

    }

    public csiRequisitoTecnico(csiComponent component, int index, bool bInit) : base(component, index)
    {

    }

    public override string objectName()
    {
      return "RequisitoTecnico";
    }

    public override string objectListName()
    {
      return "Requisiti";
    }

    public override int csiType()
    {
      return 474;
    }

    public override int csiParent()
    {
      return 473;
    }
    /// <summary>
    /// csiParentRelation names this object's ElementoTecnico property together with the parent's
    /// Titolo field, which matches the value find stores.
    /// </summary>
    public override string[] csiParentRelation()
    {
      return new string[] { "ElementoTecnico", "Titolo" };
    }
    /// <summary>
    /// icona di un oggetto X
    /// </summary>
    public override int getIcon(int mode)
    {
      return 1190;
    }

    public override string getName()
    {
      return Titolo;
    }

    public override string getPropKeyName()
    {
      return "Titolo";
    }
    /// <summary>
    /// The check result is csiCheck.getTrue() whatever the mode.
    /// </summary>
    public override csiCheck getCheck(checkMode mode)
    {
      return csiCheck.getTrue();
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
      // The editor on ElementoTecnico routes here. Picking an element returns its Titolo, so the
      // stored link is the element's title. Cancelling or choosing an untitled element keeps the
      // previous value, and other properties are returned unchanged.
      if (varname.Equals("ElementoTecnico"))
      {
        csiElementoTecnico csiObj = (csiElementoTecnico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 473, "", true);
        if (csiObj != null && !csiObj.Titolo.Equals("")) return csiObj.getVarS("Titolo");
        else return value;
      }
      return value;
    }

    public static csiRequisitoTecnico add(csiComponent component, string titolo, string tipologia, string descrizione, string prestazioni, string prestazioniMinime, string norme)
    {
      // The row is created and defaulted before the fields are set. addNewObject registers the
      // requirement only after all fields are filled.
      csiRequisitoTecnico csiLav = new csiRequisitoTecnico(component);
      csiLav.createDataRow();
      csiLav.setDefault();
      csiLav.Titolo = titolo;
      csiLav.Descrizione = descrizione;
      csiLav.Prestazioni = prestazioni;
      csiLav.PrestazioniMinime = prestazioniMinime;
      csiLav.Norme = norme;
      component.addNewObject(csiLav);
      return csiLav;
    }


    [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Description("ElementoTecnico"), DisplayName("Elemento tecnico"), Category("A) Generale")]
    public string ElementoTecnico
    {
      get
      {
        return getVarS("ElementoTecnico");
      }
      set
      {
        setVar("ElementoTecnico", value);
      }
    }
    [Description("Titolo"), Category("A) Generale")]
    public string Titolo
    {
      get
      {
        return getVarS("Titolo");
      }
      set
      {
        setVar("Titolo", value);
      }
    }
    [TypeConverter(typeof(edsMultilineStringConverter)), Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("A) Generale"), Description("Descrizione")]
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
    [TypeConverter(typeof(edsMultilineStringConverter)), Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("A) Generale"), Description("Prestazioni")]
    public string Prestazioni
    {
      get
      {
        return getVarS("Prestazioni");
      }
      set
      {
        setVar("Prestazioni", value);
      }
    }
    [TypeConverter(typeof(edsMultilineStringConverter)), Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("A) Generale"), Description("Prestazioni minime da garantire")]
    public string PrestazioniMinime
    {
      get
      {
        return getVarS("PrestazioniMinime");
      }
      set
      {
        setVar("PrestazioniMinime", value);
      }
    }
    [TypeConverter(typeof(edsMultilineStringConverter)), Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("A) Generale"), Description("Norme")]
    public string Norme
    {
      get
      {
        return getVarS("Norme");
      }
      set
      {
        setVar("Norme", value);
      }
    }
  }
}
