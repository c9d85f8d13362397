using System;

namespace selbeZa
{
  /// <summary>
  /// Classe che definisce la legge di pioggia relativa ad una località
  /// </summary>
  public class LeggePioggia
  {
    /// <summary>
    /// Instance counterpart of LegPio: each object keeps its own parameters, so several laws can be
    /// used side by side without touching LegPio's static state.
    /// </summary>
    public LegPio.tLegPio tLP;
    public double a = 62, n = 0.65; // Parametri
    public double to; //tempo di passaggio dai coefficienti a,n ai coefficienti a1,n1
    public double a2 = 0.55, n2 = 0.55; //Coeff per Compresi tra t1e to
    public double t1; //tempo di passaggio dai coefficienti a2,n2 ai eoriicienti a,n
    public double b = 0.1, m = 0.4; //Parametri a tre parametri
    public LegPio.tVAPI tV = LegPio.tVAPI.napoli; //Vapi selezionato

    public double Io, dc, C, D, z; //Parametri Vapi: Napoli
    /// <summary>
    /// Area dei puppini ai fini della corsa dell'acqua
    /// </summary>
    /// <param name="puppini">Area dei pupppini</param>
    public double AreaPuppini = 0;
    /// <summary>
    /// Calcola il Fantoli
    /// </summary>
    /// <param name="value">vero se calcolo acqua alta o media</param>
    public bool bFantoli = false;

    public LeggePioggia(double a, double n)
    {
      // One-segment law: to stays 0, so getCoeffA and getCoeffN always start from a and n.
      tLP = LegPio.tLegPio.monomia1;
      this.a = a;
      this.n = n;
    }

    // difiniziione di costruttore
    public LeggePioggia(double a1, double n1, double to, double a2, double n2)
    {
      tLP = LegPio.tLegPio.monomia2;
      //1- press orera / press giornaliera ------> a1 equivalente a 24^n1 x a2 (dove gia'a2 e n2 
      a = a;
      n = n;
      // A non-zero to makes getCoeffA and getCoeffN switch to a2 and n2 for t above it.
      this.to = to;
      //2- trasformazione da cumulata ad incrementale
      a = a2;
      n = n2;

    }

    public LeggePioggia(double a, double b, double m)
    {
      tLP = LegPio.tLegPio.treParams;
      this.a = a;
      this.b = b;
      this.m = m;
    }
    public LeggePioggia(LegPio.tVAPI tV)
    {
      // Only the district is set. Io, dc, C, D and z start at 0 and must be assigned through the
      // public fields before getI is used for Napoli.
      tLP = LegPio.tLegPio.vapi;
      this.tV = tV;
    }

    /// <summary>
    /// Area dei puppini ai fini della corsa dell'acqua
    /// </summary>
    public void setRiduzioneArea()
    {
    }

    /// <summary>
    /// Ritorna il coefficiente "a" in funzione oraria
    /// </summary>
    /// <param name="t">tempo in ore</param>
    /// <returns></returns>

    public double getCoeffA(double t)
    {
      double a = this.a;

      // Above t1 this class always uses a2, whatever to is, so there are at most two coefficient
      // sets.
      if (to != 0.0 && t1 != 0.0)
      {
        if (t <= t1)
          a = this.a;
        else if (t > to)
          a = this.a2;
        else
          a = this.a2;
      }
      else if (to != 0.0)
      {
        if (t <= to)
          a = this.a;
        else
          a = this.a2;

      }
      if (tLP == LegPio.tLegPio.vapi)
      {
        return a;
      }
      if (AreaPuppini == 0)
      {
        return a;
      }
      else
      {
        return a * (1 - 5.2e-2 * (AreaPuppini / 100) + 2.0e-3 * (AreaPuppini / 100) * (AreaPuppini / 100));
      }
    }
    /// <summary>
    /// Ritorna il coefficiente "n" in funzione oraria
    /// </summary>
    /// <param name="t">tempo in ore</param>
    /// <returns></returns>
    public double getCoeffN(double t)
    {
      double n = this.n;

      if (tLP == LegPio.tLegPio.monomia2)
      {
        if (t > to)
          n = n2;
      }
      if (to != 0.0 && t1 != 0.0)
      {
        if (t <= t1)
          n = this.n;
        else if (t > to)
          n = n2;
        else
          n = n2;
      }
      else if (to != 0.0)
      {
        if (t <= to)
          n = this.n;
        else
          n = n2;

      }

      if (tLP == LegPio.tLegPio.vapi)
      {
        return n;
      }
      if (AreaPuppini == 0)
      {
        if (bFantoli)
        {
          return n * 4 / 3;
        }
        return n;
      }
      else
      {
        if (bFantoli)
        {
          return n * 4 / 3 + 1.75e-2 * AreaPuppini / 100;
        }
        else
        {
          return n + 1.75e-2 * AreaPuppini / 100;
        }

      }
    }

    /// <summary>
    /// Calcola l'intensità di pioggia
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public double getI(double t)
    {
      // Same formulas as LegPio.getI, read from this instance's fields.
      if (tLP == LegPio.tLegPio.monomia1 || tLP == LegPio.tLegPio.monomia2)
        return getCoeffA(t) * Math.Pow(t, (getCoeffN(t) - 1.0));
      else if (tLP == LegPio.tLegPio.treParams)
        return a / Math.Pow((b + t), m);
      else if (tLP == LegPio.tLegPio.vapi)
      {
        switch (tV)
        {
          case LegPio.tVAPI.to_mi_ge: // Torino, Milano, Genova
          case LegPio.tVAPI.bz_ve: // Bolzano, Venezia
          case LegPio.tVAPI.bo_an_pi: // Bologna, Ancona, Pisa
          case LegPio.tVAPI.rm_pe: // Roma, Pescara
          case LegPio.tVAPI.bari: // Bari
          case LegPio.tVAPI.basilicata: // Basilicata
          case LegPio.tVAPI.catanzaro: // Catanzaro
          case LegPio.tVAPI.palermo: // Palermo
          case LegPio.tVAPI.cagliari: // Cagliari
            return getCoeffA(t) * Math.Pow(t, (getCoeffN(t) - 1.0));
          case LegPio.tVAPI.napoli: // Napoli
            return (Io / (Math.Pow((1 + (t / dc)), (C - D * z)))); //[mm/h]
        }
      }
      return 0;
    }
  }

}
