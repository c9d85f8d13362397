using System;
namespace selbeZa
{
  /// <summary>
  /// Oggetto per il disegno e la visualizzazioni informazioni geometriche dell'oggetto
  /// </summary>
  public class csiRappresentazione
  {
    /// <summary>
    /// coordinate appartenenti al caricamento
    /// </summary>
    public point3D[] coords;
    /// <summary>
    /// elemento sui cui operare
    /// </summary>
    protected csiObject elem = null;

    /// <summary>
    /// costruttore
    /// </summary>
    /// <param name="elem">oggetto sui cui operare</param>
    public csiRappresentazione(csiObject elem)
    {
      this.elem = elem;
    }

    #region Funzioni per la locazione degli oggetti
    /// <summary>
    /// Restituisce il delta x dell'oggetto
    /// </summary>
    /// <returns></returns>
    public virtual double getDx(csiDrawMode mode)
    {
      return 0;
    }
    /// <summary>
    /// Restituisce il delta y dell'oggetto
    /// </summary>
    /// <returns></returns>
    public virtual double getDy(csiDrawMode mode)
    {
      return 0;
    }

    /// <summary>
    /// Funzione che setta la X e Y dell'oggetto
    /// </summary>
    /// <param name="mode">modalità di visualizzazione per la szione </param>
    /// <param name="X">coordinata X dell'oggetto</param>
    /// <param name="Y">coordinata Y dell'oggetto</param>
    /// <param name="Z">coordinata Z dell'oggetto</param>
    /// <returns></returns>
    public virtual bool setLocation(csiDrawMode mode, double X, double Y, double Z)
    {
      return true;
    }
    /// <summary>
    /// Funzione che setta la X e Y dell'oggetto
    /// </summary>
    /// <param name="mode">modalità di visualizzazione per la szione </param>
    /// <param name="X">coordinata X dell'oggetto</param>
    /// <param name="Y">coordinata Y dell'oggetto</param>
    /// <param name="Z">coordinata Z dell'oggetto</param>
    /// <returns></returns>
    public virtual bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
    {
      return true;
    }
    /// <summary>
    /// Funzione che sposta la location dell'oggetto
    /// </summary>
    /// <param name="mode">modalità di visualizzazione per la szione </param>
    /// <param name="dx">delta x dell'oggetto</param>
    /// <param name="dy">delta y dell'oggetto</param>
    public virtual void moveLocation(csiDrawMode mode, double dx, double dy)
    {
    }

    /// <summary>
    /// Funzione che gestisce la rotazione di un oggetto lungo il suo elemento base (fuso allineato, altezza incisione etc.) in base all'angolo
    /// </summary>
    /// <param name="mode">modalità di visualizzazione per la szione </param>
    /// <param name="angle">valore di rotazione espresso in gradi (-360,360)</param>
    public virtual void rotate(csiDrawMode mode, double angle)
    {
      // The angle is stored as given in "rotZ", with no wrapping into a range.
      elem.setVar("rotZ", angle);
    }

    /// <summary>
    /// Restituisce il punto base dell'oggetto xyz
    /// </summary>
    /// <returns>punto base xyz</returns>
    public virtual point3D getBasePoint()
    {
      // The base point is read from the object's "X", "Y" and "Z" variables.
      return new point3D(elem.getVarD("X"), elem.getVarD("Y"), elem.getVarD("Z"));
    }

    /// <summary>
    /// modifica il punto base del disegno
    /// </summary>
    /// <param name="pto">punto da impostare</param>
    public virtual void changePuntoBase(point3D pto){}

    /// <summary>
    /// Funzione per ottenere il punto utente dell'oggetto
    /// </summary>
    /// <returns></returns>
    public point3D getPoint()
    {
      return getBasePoint();
    }
    #endregion

    #region Funzioni per la gestione delle coordinate del disegno sullo stesso piano

    /// <summary>
    /// Carica in un array di punti le informazioni per effettuare il disegno dell'oggetto
    /// </summary>
    /// <param name="mode">modalità di visualizzazione della vista</param>
    public virtual point3D[] loadCoords(csiDrawMode mode)
    {
      // The parsed points are cached in coords and returned on every later call. The cache is
      // cleared only by assigning coords, which saveCoords does, so edits made directly to the
      // stored string are not seen after the first load.
      if (coords != null)
        return coords;
      else
      {
        string st = "";
        switch(mode.drawmode)
        {
          // Drawmode 4 reads its points from "CoordinateLog". Every other drawmode reads them from
          // "Coordinate".
          case 4: st = elem.getVarS("CoordinateLog"); break;
          default: st = elem.getVarS("Coordinate"); break;
        }
        
        // A missing or empty string returns coords, which is still null at this point, and nothing
        // is cached.
        if (st == null)
          return coords;
        if (st.Equals(""))
          return coords;
        string[] v = st.Split(new char[] { ';' });
        // A list with fewer than 6 values (two points) yields null, and coords stays null. The
        // string is then parsed again on the next call.
        if (v.Length < 6)
          return null;
        else
        {
          coords = new point3D[v.Length / 3];
          // Reads the values three at a time as x, y, z, so "1;2;3;4;5;6" gives the two points
          // (1,2,3) and (4,5,6). Each coordinate is rounded to 6 decimals, so 0.12345678 is stored
          // as 0.123457.
          for (int i = 1, j = 1; i <= v.Length; i += 3, j++)
          {
            double x = ExtConvert.ToDouble(v[i - 1]), y = ExtConvert.ToDouble(v[i]), z = ExtConvert.ToDouble(v[i + 1]);
            coords[j - 1] = new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
          }
          return coords;
        }
      }
    }

    /// <summary>
    /// Funzione per il salvataggio delle coordinate del disegno
    /// </summary>
    /// <param name="mode">modo di visualizzazione del disegno</param>
    /// <param name="coords">array di coordinate da salvare con il disegno</param>
    public virtual void saveCoords(csiDrawMode mode, point3D[] coords)
    {
      string st = "";
      // Writes x;y;z for each point, with ';' between all values and no trailing separator. Two
      // points give "x1;y1;z1;x2;y2;z2", the format loadCoords reads back.
      for (int i = 1; i <= coords.Length; i++)
      {
        if (i > 1)
          st += ";";
        st += ExtConvert.ToString(coords[i - 1].x) + ";" +
          ExtConvert.ToString(coords[i - 1].y) + ";" +
          ExtConvert.ToString(coords[i - 1].z);
      }
      // Always writes to "Coordinate", whatever the mode. The given array becomes the cache
      // directly, so later changes to that array show up in loadCoords.
      elem.setVar("Coordinate", st);
      this.coords = coords;
    }

    #endregion


  }
}
