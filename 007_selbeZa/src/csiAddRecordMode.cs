using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Microsoft.Win32;

namespace selbeZa
{
  /// <summary>
  /// Modo di visualizzazione di un oggetto csi all'interno di una tabella dinamica
  /// </summary>
  public class csiRefreshMode
  {
    /// <summary>
    /// stabilisce se aggiornare i campi estesi della tabella dinamica
    /// </summary>
    public bool bExtension = false;
    /// <summary>
    /// stabilisce se aggiornare la vista in 2D
    /// </summary>
    public bool bDraw2D = false;
    /// <summary>
    /// stabilisce se aggiornare la vista in 3D
    /// </summary>
    public bool bDraw3D = false;

    public csiRefreshMode(bool bExtension, bool bDraw2D, bool bDraw3D)
    {
      this.bExtension = bExtension;
      this.bDraw2D = bDraw2D;
      this.bDraw3D = bDraw3D;
    }

    public bool isRefreshDrawMode()
    {
      // True when at least one of the 2D or 3D views must be redrawn. The extension flag is not
      // considered.
      return (bDraw2D || bDraw3D);
    }

  }





  /// <summary>
  /// Modo di visualizzazione della classe csiComponentView che controlla la generazione delle viste 2D e 3D  per individuare gli oggetti da disegnare
  /// </summary>
  public partial class csiDrawMode
  {
    /// <summary>
    /// Vista di appartenenza solo se la classe csiDrawMode viene passata all'oggetto csiObject altrimenti è nullo
    /// </summary>
    public IEdsDrawView view;
    /// <summary>
    /// Tipologia di viste
    /// </summary>
    public int drawmode;
    /// <summary>
    /// modalità all'interno della tipologia di viste
    /// </summary>
    public int viewmode;

    /// <summary>
    /// eventuale vista associata
    /// </summary>
    public IEdsView associateView = null;

    public string tags = "";



    public string viewmodeName;
    /// <summary>
    /// stabilisce se visualizzare gli elementi figli
    /// </summary>
    public bool bShowChildreen;

    /// <summary>
    /// tipologia di disegno per i contenituri in base al drawmode
    /// </summary>
    public bool bShowContainer;

    public object viewObjectOptions;

    public csiRifInfo rif;

    /// <summary>
    /// determina se disegnare oggetti di qualità alta, media o bassa
    /// </summary>
    public int qualitymode;

    /// <summary>
    /// modifica allo stato corrente del componente in base al modo qualitymode
    /// </summary>
    public bool bOnlyModified;

    /// <summary>
    /// oggetto che partecipa alla formazione del disegno di un oggetto
    /// </summary>
    public csiObject parent;

    /// <summary>
    /// numero intero che permette di stabilire se sia attivo un layout o meno
    /// </summary>
    public int curLayOut;
    /// <summary>
    /// informazioni per plottare
    /// </summary>
    public bool bReference;
    /// <summary>
    /// informazioni per plottare, indica se si sta plottando
    /// </summary>
    public bool bSimulate;


    /// <summary>
    /// layer di assegnazione
    /// </summary>
    public string EsportaLayer = "Standard";

    /// <summary>
    /// Tooltip da visualizzare in descrizioni di ordine superiore rispetto all'oggetto
    /// </summary>
    public string tooltip = "";

    /// <summary>
    /// costruttore default
    /// </summary>
    public csiDrawMode()
    {
    }


    /// <summary>
    /// Costruttore per le viste
    /// </summary>
    /// <param name="view">vista di appartenenza del comando</param>
    /// <param name="drawmode">tipo di disegno</param>
    /// <param name="bShowChildreen">controlla la visualizzazione degli oggetti</param>
    public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer)
    {
      // Every constructor resets the fields it does not take to the same defaults, including
      // bReference = true.
      this.view = view;
      this.drawmode = drawmode;
      this.bShowChildreen = bShowChildreen;
      this.bShowContainer = bShowContainer;
      this.viewmode = 0;
      this.viewmodeName = "";
      this.viewObjectOptions = null;
      this.rif = null;
      this.qualitymode = 0;
      this.bOnlyModified = false;
      parent = null;
      curLayOut = 0;
      bReference = true;
    }
    /// <summary>
    /// Costruttore per le viste
    /// </summary>
    /// <param name="view">vista di appartenenza del comando</param>
    public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName)
    {
      this.view = view;
      this.drawmode = drawmode;
      this.bShowChildreen = bShowChildreen;
      this.bShowContainer = bShowContainer;
      this.viewmode = viewmode;
      this.viewmodeName = viewmodeName;
      this.viewObjectOptions = null;
      this.rif = null;
      this.qualitymode = 0;
      this.bOnlyModified = false;
      parent = null;
      curLayOut = 0;
      bReference = true;
    }

    public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions)
    {
      this.view = view;
      this.drawmode = drawmode;
      this.bShowChildreen = bShowChildreen;
      this.bShowContainer = bShowContainer;
      this.viewmode = viewmode;
      this.viewmodeName = viewmodeName;
      this.viewObjectOptions = viewObjectOptions;
      this.rif = null;
      this.qualitymode = 0;
      this.bOnlyModified = false;
      parent = null;
      curLayOut = 0;
      bReference = true;
    }
    public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions, int qualitymode)
    {
      this.view = view;
      this.drawmode = drawmode;
      this.bShowChildreen = bShowChildreen;
      this.bShowContainer = bShowContainer;
      this.viewmode = viewmode;
      this.viewmodeName = viewmodeName;
      this.viewObjectOptions = viewObjectOptions;
      this.rif = null;
      this.qualitymode = qualitymode;
      this.bOnlyModified = false;
      parent = null;
      curLayOut = 0;
      bReference = true;
    }
    public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions, int qualitymode, bool bOnlyModified)
    {
      this.view = view;
      this.drawmode = drawmode;
      this.bShowChildreen = bShowChildreen;
      this.bShowContainer = bShowContainer;
      this.viewmode = viewmode;
      this.viewmodeName = viewmodeName;
      this.viewObjectOptions = viewObjectOptions;
      this.rif = null;
      this.qualitymode = qualitymode;
      this.bOnlyModified = bOnlyModified;
      parent = null;
      curLayOut = 0;
      bReference = true;
    }
    /// <summary>
    /// Funzione che estrae una vista CAD a partire dalla vista di appartenenza
    /// </summary>
    /// <returns>Restituisce l'interfaccia della vista CAD se la vista di appartenenza è di questo tipo altrimenti restituisce nullo</returns>
    public IEdsCADView cadView()
    {
      // Returns null when the view is not a CAD view, or when view is null.
      return view as IEdsCADView;
    }
    public IEdsGISView gisView()
    {
      // Returns null when the view is not a GIS view, or when view is null.
      return view as IEdsGISView;
    }

    /// <summary>
    /// Confronto tra due oggetti csiDrawMode al fine di verificare se sono lo stesso
    /// </summary>
    /// <param name="m">oggetto csiDrawMode da confrontare</param>
    /// <returns></returns>
    public bool Equals(csiDrawMode m)
    {
      // Both instances must have a non-null view. Two modes are the same when their views share
      // the csi object and they have the same drawmode and viewmode; the other fields are ignored.
      return ((this.view.getCsiObject() == m.view.getCsiObject()) && (this.drawmode == m.drawmode) && (this.viewmode == m.viewmode));
    }

    /// <summary>
    /// Restituisce la stringa del collegamento tra la tabella dinamica ed il contenitore con il disegno
    /// </summary>
    /// <returns></returns>
    public string getLinkView()
    {
      // With drawmode 3, viewmode 2 and name "Sez" this gives "3.Sez". With viewmode 0 or an empty
      // name it gives just "3".
      if ((viewmode != 0) && !(viewmodeName.Equals("")))
        return drawmode.ToString() + "." + viewmodeName;
      else
        return drawmode.ToString();
    }
    /// <summary>
    /// Restituisce la stringa con i riferimenti della visualizzazione dell'oggetto
    /// </summary>
    /// <returns></returns>
    public string getViewContext()
    {
      // Unlike getLinkView, this always uses the viewmode number, so drawmode 3 with viewmode 2
      // gives "3.2".
      return drawmode.ToString() + "." + viewmode.ToString();
    }


  }


  /// <summary>
  /// Modo di visualizzazione dei grafici di charting API
  /// </summary>
  public struct csiChartMode
  {
    /// <summary>
    /// Vista di appartenenza del tipo IEdsChartView
    /// </summary>
    public IEdsChartView chartView;

    /// <summary>
    /// tipologia di grafico da visualizzare
    /// </summary>
    public int mode;
    /// <summary>
    /// grafici della simulazione di un nodo: portata (Q), prevalenza (H), pressione (Pt)
    /// </summary>
    public enum MODE
    {
      PORTATA = 1,
      PREVALENZA = 2,
      PRESSIONE = 3
    }

    public csiChartMode(IEdsChartView chartView, int mode)
    {
      this.chartView = chartView;
      this.mode = mode;
    }
  }

  /// <summary>
  /// collegamento ad oggetto in una selezione
  /// </summary>
  public class csiObjectInSelection : IComparable<csiObjectInSelection>
  {
    /// <summary>
    /// nome componente
    /// </summary>
    public string nome;
    /// <summary>
    /// tipologia del componente
    /// </summary>
    public int ot_type;
    /// <summary>
    /// identificativo del componente
    /// </summary>
    public int objID;

    /// <summary>
    /// grado di completamento del componente
    /// </summary>
    public double prog;


    /// <summary>
    /// COstruttore di oggetto collegato in una selezione
    /// </summary>
    /// <param name="nome"></param>
    /// <param name="ot_type"></param>
    /// <param name="objID"></param>
    /// <param name="prog"></param>
    public csiObjectInSelection(string nome, int ot_type, int objID, double prog)
    {
      this.nome = nome;
      this.ot_type = ot_type;
      this.objID = objID;
      this.prog = prog;
    }

    public csiObjectInSelection(string nome, string link,double prog)
    {
      this.nome = nome;
      // A link has the form "type.id", so "208.15" gives ot_type 208 and objID 15. With any other
      // number of parts, both fields stay 0. Non-numeric parts make Convert.ToInt32 throw.
      string[] args = link.Split(new char[] { '.' });
      if (args.Length == 2)
      {
        this.ot_type = Convert.ToInt32(args[0]);
        this.objID = Convert.ToInt32(args[1]);
      }

      this.prog = prog;
    }

    /// <summary>
    /// Funzione che restituisce la rappresentazione dell'oggetto i una stringa contenente il suo nome
    /// </summary>
    /// <returns>nome del componente</returns>
    public override string ToString()
    {
      return nome;
    }

    /// <summary>
    /// Funzione che restituisce l'oggetto csiObject a cui è collegato
    /// </summary>
    /// <param name="component">componente in cui si deve effettuare la ricerca</param>
    /// <returns>Restituisce il componente ricercato</returns>
    public csiObject getCsiObject(csiComponent component)
    {
      // The search runs first in the component itself. Only type 208 falls back to cmpTipologie,
      // and only when that is present. The result can still be null.
      csiObject elem = component.getObject(ot_type, "ID", objID.ToString());
      if (object.Equals(elem, null) && (ot_type == 208) && !object.Equals(component.cmpTipologie, null))
        elem = component.cmpTipologie.getObject(ot_type, "ID", objID.ToString());
      return elem;
    }

    /// <summary>
    /// Funzione che restituisce collegamento
    /// </summary>
    /// <returns>Stringa con identificazioner del link</returns>
    public string getLink()
    {
      // Same "type.id" form that the string constructor parses, so a link survives a round trip.
      return ot_type.ToString() + "." + objID.ToString();
    }

    /// <summary>
    /// funzione per verificare se due oggetti di selezione sono uguali in base all'ordinamento
    /// </summary>
    /// <param name="other">oggetto da comparare</param>
    /// <returns>
    /// restituisce:
    /// -1 se l'oggetto è minore di other
    /// +1 se l'oggetto è maggiore di other
    ///  0 se l'oggetto è uguale a other
    /// </returns>
    public int CompareTo(csiObjectInSelection other)
    {
      // Orders by prog alone, so two different objects with equal prog compare as 0.
      if (this.prog < other.prog)
        return -1;
      else
        if (this.prog > other.prog)
          return 1;
        else
          return 0;
    }

    /// <summary>
    /// Funzione che verifica se nell'array elements è contenuto un certo link
    /// </summary>
    /// <param name="elements">array di elementi</param>
    /// <param name="linkentry">link da ricercare</param>
    /// <returns></returns>
    public static bool containsLink(csiObjectInSelection[] elements, string linkentry)
    {
      // A null array is treated as holding no links. The comparison is exact and case-sensitive.
      if (elements != null)
      {
        foreach (csiObjectInSelection elem in elements)
          if (elem.getLink() == linkentry)
            return true;
      }
      return false;
    }
  }
}
