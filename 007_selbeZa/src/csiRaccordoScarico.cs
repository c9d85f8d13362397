/*
 * Represents a drain fitting of type 456 that is a siphon box or one of two branch fittings. init
 * overwrites the static type list held by csiFlowFitting with three drain choices, so the change
 * affects every fitting that reads that list. The new-object menu entries arrive as query text
 * that onBeforeGraphCreate maps to a style. setTipoByTipologia sets Tipo from keywords found in
 * the type description.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
  public class csiRaccordoScarico : csiFlowFitting
  {
    public csiRaccordoScarico(csiComponent component) : base(component) { }
    public csiRaccordoScarico(csiComponent component, int index) : base(component, index) { }
    public csiRaccordoScarico(csiComponent component, int index,bool bInit) : base(component, index) { if (bInit) init(); }

    public static string[] _ListofTipoScarico = new string[] { "Cassetta sifonata", "Braga 45", "Braga Y" };
    public override void init() { base.init(); csiFlowFitting._ListofTipo = _ListofTipoScarico; }
    public override void setDefault() { base.setDefault(); }
    public override string objectName() { return "RaccordoScarico"; }
    public override string objectListName() { return "RaccordiScarico"; }
    public const int _csiType = 456;
    public override int csiType() { return 456; }
    public override int getIcon(int mode) { return 1068; }

    public void setTipoByTipologia()
    {
      // The description is upper-cased and tested in order, so BRAGA45 wins over SIFONATA, and
      // without a keyword Tipo is left unchanged. A type must be assigned, since its Descrizione
      // is read directly.
      string Descr = getTipologia().Descrizione.ToUpper();
      if (Descr.Contains("BRAGA45"))
        Tipo = "Curva 45°";
      else if (Descr.Contains("BRAGAY"))
        Tipo = "Pezzo a T";
      else if (Descr.Contains("SIFONATA"))
        Tipo = "Cassetta";
    }

    public override string getNewObjectName() { return "Crea cassetta sifonata"; }
    public override string[] getNewObjectList(int drawmode) { return new string[] { "Crea braga 45", "Crea braga Y" }; }

    public override string[] getHideProperties() {
      List<string> hide = new List<string>(base.getHideProperties());
      // Tipo and Tipologia are hidden on top of the base list.
      hide.AddRange(new string[] { "Tipo" ,  "Tipologia"});
      return hide.ToArray();
    }

    public override bool isRotation(string viewtype)
    {
      if (viewtype.Equals("pianta")) return true;
      return false;
    }
    public int getTipoDiramazione() { return 420; }

    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      if (ac.cmd == 1)
      {
        if (ac.mode == 0)
          ac.columns = "Nome;Tipologia;Tipo;Piano";
      }
      return ac;
    }

    public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
    {
      if (req.ac.csiObj != null)
      {
        // An empty query or the default entry gives CassettaSifonata. The entries from
        // getNewObjectList, e.g. Crea braga Y, match by case-sensitive substring.
        if (req.query.Equals("") || req.query.Contains("cassetta sifonata"))
        {
          req.ac.csiObj.setVar("Stile", "CassettaSifonata");
        }
        else if (req.query.Contains("braga 45"))
        {
          req.ac.csiObj.setVar("Stile", "braga45");
        }
        else if (req.query.Contains("braga Y"))
        {
          req.ac.csiObj.setVar("Stile", "bragaY");
        }
      }
    }
  }

}
