using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
  /// <summary>
  /// Classe che definisce il nodo di una rete
  /// </summary>
  public class NetNode
  {
    public string Name; // Nome del nodo

    public NetNode(string Nome)
    {
      Name = Nome;
    }
  }
  /// <summary>
  /// Classe che definisce l'arco di una rete
  /// </summary>
  public class NetArc
  {
    public string Name; // Nome dell'arco
    /// <summary>
    /// Flow runs from Node1 to Node2: an arc's downstream neighbour is the arc whose Node1 equals
    /// its Node2.
    /// </summary>
    public string Node1; // Nome del primo nodo
    public string Node2; // Nome del secondo nodo
    public double L; // Lunghezza
    public double w; // Peso diretto
    /// <summary>
    /// Sum of w over all arcs upstream, filled by Calcola and zero until then.
    /// </summary>
    public double wMonte; // Peso dei nodi a monte (deve essere calcolato)
    public NetArc(string Name, string Node1, string Node2, double L, double w)
    {
      this.Name = Name;
      this.Node1 = Node1;
      this.Node2 = Node2;
      this.L = L;
      this.w = w;
    }
  }
  /// <summary>
  /// Builds an upstream table over the arcs and sums each arc's upstream weights. Calcola must run
  /// after adding arcs and before reading wMonte or calling isMonte.
  /// </summary>
  public class Net
  {
    public bool bIsCalc; // E' stato fatto il calcolo
    private int nCiclo;
    public List<NetNode> Nodi; // Lista dei Nodi
    public List<NetArc> Archi; // Lista degli Archi

    /// <summary>
    /// Flat row-major n×n table: entry (i, j) is 1 when arc j is arc i itself or lies upstream of
    /// it. It is sized from Archi.Count, so arcs must not be added between Calcola and its readers.
    /// </summary>
    private byte[] Incidenza;
    private int[] Percorsi;

    private const int MAXITE = 200;
    private const int Err_Internal = 1; // Errore interno
    private const int Err_BiforcateStructure = 2; // E' stata evidenziata una struttura biforcata
    /// <summary>
    /// Costruttore
    /// </summary>
    public Net()
    {
      //--------------------------------
      // Inizializza le liste
      //--------------------------------
      Nodi = new List<NetNode>();
      Archi = new List<NetArc>();

    }
    private void setError(int errno)
    {
    }
    private void initMatrix()
    {
      //--------------------------------
      // Inizializza la matrice di incidenza
      //--------------------------------
      int i;
      int n = Archi.Count;
      Incidenza = new byte[n * n];
      Percorsi = new int[n];

      for (i = 0; i < n; i++)
      {
        Percorsi[i] = 0;
      }
      for (i = 0; i < n * n; i++)
      {
        Incidenza[i] = 0;
      }
    }
    private void makeMatrix()
    {
      //---------------------------------------------------
      // calcola la matrice di incidenza
      //---------------------------------------------------
      int i, j, k;
      int lp;
      int n = Archi.Count;

      for (i = 0; i < n; i++)
      {
        for (j = 0; j < n; j++)
        {
          if (i == j)
            setMatrix(i, j, 1);
          else
            setMatrix(i, j, 0);
        }
      }
      // Starts a walk from each head arc, where no arc ends at its Node1, and follows the first
      // arc leaving each Node2 downstream.
      for (i = 0; i < n; i++)
      {
        if (isTerminale(i, 1))
        {
          for (j = 0; j < n; j++)
          {
            setMatrix(i, j, 0);
          }
          // Assegna se stesso
          setMatrix(i, i, 1);
          //
          string NodeName = Archi[i].Node2;
          k = 0;
          lp = 0;
          Percorsi[k] = i;
          // A closed loop keeps the walk going until k reaches n and writing Percorsi[k] throws
          // IndexOutOfRangeException.
          while (lp != -1)
          {
            lp = findArc(NodeName, 1);
            if (lp == -1)
              break;
            k++;
            if (k > n)
              setError(Err_Internal);
            Percorsi[k] = lp;
            NodeName = Archi[lp].Node2;
          }
          if (k != -1)
          {
            // Every arc later on the path gets each earlier one marked upstream. Walks from
            // different heads that meet downstream write into the same rows, and since entries are
            // set to 1 rather than added, a shared upstream arc is counted once.
            for (j = 0; j <= k; j++)
            {
              for (lp = j + 1; lp <= k; lp++)
              {
                setMatrix(Percorsi[j], Percorsi[lp], 0);
                setMatrix(Percorsi[lp], Percorsi[j], 1);
              }
            }
          }
        }
      }
    }
    private void check()
    {
      // Controlla se la struttura è biforcata
      //------------------------------------------
      for (int i = 1; i <= Archi.Count; i++)
      {
        // A node left by more than one arc is a bifurcation, and the walk follows only the first
        // such arc.
        if (NVolteArcMonte(Archi[i - 1].Node1) > 1)
          setError(Err_BiforcateStructure);
      }
    }
    private int isMonte(int c, string NodeName)
    {
      // The node is located through the first arc leaving it, else the first arc reaching it, and
      // the answer is then read from row c of the table.
      int n = findArc(NodeName, 1);
      if (n == -1)
        n = findArc(NodeName, 2);
      if (n == -1) return 0;
      if ((c == n) && Archi[c].Node1 == NodeName)
        return 1;
      if (getMatrix(c, n) > 0) return 1;
      return 0;
    }
    private int NVolteArcMonte(string s)
    {
      int n = 0;
      for (int i = 1; i <= Archi.Count; i++)
      {
        if (Archi[i - 1].Node1 == s) n++;
      }
      return n;
    }
    private bool isTerminale(int t, int pos)
    {
      // Ritorna se un arco è terminale
      int np;
      if (pos == 1)
        np = findArc(Archi[t].Node1, 2);
      else
        np = findArc(Archi[t].Node2, 1);
      if (np == -1)
        return true;
      return false;
    }
    private int findArc(string s, int pic)
    {
      // trova l'arco associato al nodo iniziale o finale
      for (int i = 0; i < Archi.Count; i++)
      {
        NetArc ar = Archi[i];
        // Returns the first match: pic 1 matches the start node and 2 the end node.
        if ((pic == 1) && (ar.Node1 == s))
          return i;
        if ((pic == 2) && (ar.Node2 == s))
          return i;
      }
      return -1;
    }
    private int findArc(string Name)
    {
      // Ritorna la posizione dell'arco 
      for (int i = 1; i <= Archi.Count; i++)
      {
        if (Archi[i - 1].Name.Equals(Name))
          return i - 1;
      }
      return -1;
    }

    private int getMatrix(int i, int j)
    {
      return Incidenza[i * Archi.Count + j];
    }
    private void setMatrix(int i, int j, int v)
    {
      Incidenza[i * Archi.Count + j] = (byte)v;
    }
    private int getNTrattiMonte(int c)
    {
      // Ritorna il numero dei tratti a monte
      int nMonte = 0;
      for (int i = 0; i < Archi.Count; i++)
      {
        // The diagonal is counted too, so a head arc gives 1.
        if (getMatrix(c, i) > 0)
          nMonte++;
      }
      return nMonte;
    }
    private void calcolaArc(int i)
    {
      NetArc a = Archi[i];

      a.wMonte = 0;
      for (int j = 0; j < Archi.Count; j++)
      {
        // The diagonal is skipped so the arc's own w is not counted twice in w + wMonte.
        if ((getMatrix(i, j) > 0) && (i != j))
        {
          NetArc a2 = Archi[j];
          a.wMonte = a.wMonte + a2.w;
        }
      }
    }
    /// <summary>
    /// Calcola i valori degli archi (wMonte) mediante una procedura iterativa.
    /// </summary>
    public void Calcola()
    {
      //--------------------------------
      // Esegue il calcolo degli archi
      //--------------------------------
      bIsCalc = false;

      initMatrix();
      makeMatrix();
      check();

      nCiclo = 0;
      // Arcs are visited by increasing count of upstream arcs. Each sum uses only direct weights
      // w, so the order does not change the results, and nCiclo ends equal to the number of arcs
      // because every count lies between 1 and n.
      for (int i = 1; i <= Archi.Count; i++)
      {
        for (int j = 0; j < Archi.Count; j++)
        {
          if (getNTrattiMonte(j) == i)
          {
            nCiclo++;
            calcolaArc(j);
          }
        }
      }
      bIsCalc = true;
    }
    /// <summary>
    /// Ritorna se un dato nodo di nome Node è stato già inserito nella lista dei nodi
    /// </summary>
    /// <param name="Name">Nome del nodo</param>
    /// <returns></returns>
    public bool findNode(string Name)
    {
      foreach (NetNode n in Nodi)
      {
        if (n.Name.Equals(Name))
          return true;
      }
      return false;
    }
    /// <summary>
    /// Ritorna il puntatore di un arco corrispondente ad un nome
    /// </summary>
    /// <param name="Name">nome dell'arco</param>
    /// <returns></returns>
    public NetArc getArc(string Name)
    {
      foreach (NetArc a in Archi)
      {
        if (a.Name.Equals(Name))
          return a;
      }
      return null;
    }
    /// <summary>
    /// Ritorna il peso dell'arco
    /// </summary>
    /// <param name="Name">nome dell'arco</param>
    /// <returns></returns>
    public double getFluxArc(string Name)
    {
      NetArc arc = getArc(Name);
      // An unknown name gives 0 rather than an exception.
      if (!object.Equals(arc, null))
        return arc.w + arc.wMonte;
      else
        return 0;
    }
    /// <summary>
    /// Aggiunge un Arco alla rete
    /// </summary>
    /// <param name="Name">Nome dell'arco</param>
    /// <param name="Node1">Nome del primo Nodo</param>
    /// <param name="Node2">Nome del secondo Nodo</param>
    /// <param name="w">peso diretto</param>
    public void addArc(string Name, string Node1, string Node2, double w)
    {
      // Nodes are deduplicated by name but arcs are not: a repeated arc name adds a second arc,
      // and getArc finds only the first. L is always 0.
      if (!findNode(Node1))
        Nodi.Add(new NetNode(Node1));
      if (!findNode(Node2))
        Nodi.Add(new NetNode(Node2));
      Archi.Add(new NetArc(Name, Node1, Node2, 0, w));
    }
    /// <summary>
    /// Controlla se un nome di NODO è a monte rispetto al nome ARCO dato
    /// </summary>
    /// <param name="NodeName">nome del nodo</param>
    /// <param name="ArcName">nome dell'arco</param>
    /// <returns></returns>
    public bool isMonte(string NodeName, string ArcName)
    {
      int n = findArc(ArcName);
      if (n == -1) return false;
      // Reads the table built by Calcola, which is null before the first Calcola.
      return isMonte(n, NodeName) == 1;
    }
    /// <summary>
    /// Scrive un file di report
    /// </summary>
    /// <param name="filename">Nome del file</param>
    /// <param name="mode">Modalità  0 --> tutti gli archi</param>
    public void report(string filename, int mode)
    {
      // An existing file with this name is overwritten.
      StreamWriter sw = new StreamWriter(filename);
      foreach (NetArc arc in Archi)
      {
        // One line per arc, name;Node1;Node2;w;wMonte;w+wMonte, with numbers to two decimals in
        // the current culture's format.
        sw.WriteLine(arc.Name + ";" + arc.Node1 + ";" + arc.Node2 + ";" + arc.w.ToString("0.00") + ";" + arc.wMonte.ToString("0.00") + ";" + (arc.w + arc.wMonte).ToString("0.00"));
      }
      sw.Close();
    }
  }
}
