/*
 * Models a graph whose nodes and edges carry integer numbers, optional link text and
 * semicolon-separated data, kept in the public `nodi` and `archi` lists in insertion order. The
 * add methods fill those lists. The degree, lookup and link queries scan them linearly. The three
 * matrix builders read the queries back while treating node numbers 1..n as row positions, so they
 * expect nodes numbered consecutively from 1. The tooltip methods pair field names from `nodoData`
 * or `arcoData` with each item's values, and `print` dumps any built matrix to the console.
 */
using System;
using System.Collections.Generic;


namespace selbeZa
{
    public class Grafo
    {
        public List<Nodo> nodi = null;
        public List<Arco> archi = null;
        /// <summary>
        /// Filled by `makeMatriceAdiacenza`, with `listaAdiacenza` filled by `makeListaAdiacenza`;
        /// each stores the array it returns.
        /// </summary>
        int[,] mAdiacenza = null;
        int[,] listaAdiacenza = null;
        int[,] mIncidenza = null;
        /// <summary>
        /// Field-name header for node tooltips, separated by ';'; `arcoData` plays the same role
        /// for edges.
        /// </summary>
        public string nodoData = "";
        public string arcoData = "";
        public Grafo()
        {
            nodi = new List<Nodo>();
            archi = new List<Arco>();
        }
        public int getNumNodi()
        {
            return nodi.Count;
        }
        public int getNumArchi()
        {
            return archi.Count;
        }

        /// <summary>
        /// Adds one node for each number from `num1` to `num2` inclusive, so `addNodi(1, 3)` adds
        /// nodes 1, 2 and 3; nothing is added when `num1 &gt; num2`.
        /// </summary>
        public void addNodi(int num1, int num2)
        {
            for (int a = num1; a <= num2; a++)
            {
                addNodo(a, "");
            }

        }
        public Nodo addNodo(int num)
        {
            return addNodo(num, "");
        }
        public Nodo addNodo(int num, string link)
        {
            Nodo n = new Nodo(num, null, link);
            nodi.Add(n);
            return n;
        }

        /// <summary>
        /// Adds one edge from `nodo` to each listed number, each with weight 0 and empty link.
        /// </summary>
        public void addArchi(int nodo, int[] nodi)
        {
            foreach (int nod in nodi)
            {
                addArco(nodo, nod);
            }

        }
        public Arco addArco(int nodo1, int nodo2)
        {
            return addArco(nodo1, nodo2, 0, "");
        }
        public Arco addArco(int nodo1, int nodo2, double peso)
        {
            return addArco(nodo1, nodo2, peso, "");
        }
        public Arco addArco(int nodo1, int nodo2, double peso, string link)
        {
            Arco n = new Arco(nodo1, nodo2, peso, link, "");
            archi.Add(n);
            return n;
        }

        /// <summary>
        /// Counts every edge touching `nodo` once, so a self-loop adds 1 and parallel edges each
        /// add 1.
        /// </summary>
        public int getGradoNodo(int nodo)
        {
            int grado = 0;
            foreach (Arco arco in archi)
            {
                if (arco.nodo1 == nodo || arco.nodo2 == nodo)
                {
                    grado++;
                }
            }
            return grado;
        }
        public int getMaxGrado()
        {
            int gradoMax = 0;
            foreach (Nodo n in nodi)
            {
                int grado = getGradoNodo(n.num);
                if (grado > gradoMax)
                {
                    gradoMax = grado;
                }
            }
            return gradoMax;

        }
        /// <summary>
        /// Returns the first node with that number, or null if none matches.
        /// </summary>
        public Nodo findNodo(int num)
        {
            foreach (Nodo nodo in nodi)
            {
                if (nodo.num == num)
                {
                    return nodo;
                }
            }
            return null;
        }

        public class Nodo
        {
            public int num;
            public string link;
            public point3D point;
            public string data;
            public Nodo(int num, point3D point, string link, string data="") 
            {
                this.num = num;
                this.point = point;
                this.link = link;
                this.data = data;
            }
        }
        /// <summary>
        /// Builds "num=&gt;&gt;link" and, only when the header and the node's data split into the
        /// same number of fields, appends one "name=value" line per field. For example, with
        /// `nodoData` "a;b" and data "1;2", node 5 with link "x" gives "5=&gt;&gt;x\na=1\nb=2".
        /// </summary>
        public string getTooltip(Nodo nodo)
        {
            string tooltip = nodo.num.ToString() + "=>>" + nodo.link;
            string[] dati = nodoData.Split(';');
            string[] valori = nodo.data.Split(';');
            if (dati != null && valori != null && dati.Length == valori.Length)
            {
                if (dati.Length > 0)
                {
                    tooltip += "\n";
                }
                for (int a = 1; a <= dati.Length; a++)
                {
                    tooltip += dati[a - 1] + "=" + valori[a - 1];
                    if (a < dati.Length)
                    {
                        tooltip += "\n";

                    }
                }
            }
            return tooltip;
        }

        /// <summary>
        /// Same pairing as the node tooltip, using `arcoData` and a "nodo1-nodo2" prefix.
        /// </summary>
        public string getTooltip(Arco arco)
        {
            string tooltip = arco.nodo1.ToString() + "-" + arco.nodo2.ToString() + "=>>" + arco.link;
            string[] dati = arcoData.Split(';');
            string[] valori = arco.data.Split(';');
            if (dati != null && valori != null && dati.Length == valori.Length)
            {
                if (dati.Length > 0)
                {
                    tooltip += "\n";
                }
                for (int a = 1; a <= dati.Length; a++)
                {
                    tooltip += dati[a - 1] + "=" + valori[a - 1];
                    if (a < dati.Length)
                    {
                        tooltip += "\n";

                    }
                }
            }
            return tooltip;
        }
        public class Arco
        {
            public int nodo1;
            public int nodo2;
            public double peso;
            public string link;
            public string data;
            public Arco(int nodo1, int nodo2, double peso, string link,  string data="")
            {
                this.nodo1 = nodo1;
                this.nodo2 = nodo2;
                this.peso = peso;
                this.link = link;
                this.data = data;
            }
        }
        /// <summary>
        /// Returns 1 if any edge joins the two nodes in either direction, otherwise 0, so matrices
        /// built from it are symmetric.
        /// </summary>
        public int isLinkNodi(int nodo1, int nodo2)
        {
            for (int a = 1; a <= archi.Count; a++)
            {
                if ((archi[a - 1].nodo1 == nodo1 && archi[a - 1].nodo2 == nodo2) || (archi[a - 1].nodo1 == nodo2 && archi[a - 1].nodo2 == nodo1))
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// `arco` is a 1-based index into `archi`. The result is 1 when the node is the edge's
        /// first end and -1 when it is the second end. A self-loop gives 1 because the first end is
        /// checked first.
        /// </summary>
        public int isLinkArco(int nodo, int arco)
        {
            if (archi[arco - 1].nodo1 == nodo)
            {
                return 1;
            }
            else if (archi[arco - 1].nodo2 == nodo)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Cell [a-1, b-1] holds `isLinkNodi(a, b)`, so row a stands for node number a rather than
        /// for the a-th list entry.
        /// </summary>
        public int[,] makeMatriceAdiacenza()
        {
            Grafo gd = this;
            int n = gd.getNumNodi();
            int[,] m = new int[n, n];


            for (int a = 1; a <= gd.nodi.Count; a++)
            {
                for (int b = 1; b <= gd.nodi.Count; b++)
                {
                    m[a - 1, b - 1] = gd.isLinkNodi(a, b);
                }
            }
            mAdiacenza = m;
            return m;
        }
        /// <summary>
        /// Each row lists only the far ends of edges whose first end is that node, skipping
        /// self-loops, and unused slots stay 0. The width is the largest degree counting both ends,
        /// so a row cannot overflow. Example: with 3 nodes and edges (1,2), (1,3), (2,3), the width
        /// is 2 and the rows are [2,3], [3,0], [0,0].
        /// </summary>
        public int[,] makeListaAdiacenza()
        {
            Grafo gd = this;
            int n = gd.getNumNodi();
            int grado = gd.getMaxGrado();
            int[,] m = new int[n, grado];

            for (int a = 1; a <= gd.nodi.Count; a++)
            {
                int g = 0;
                for (int b = 1; b <= gd.archi.Count; b++)
                {
                    if (gd.archi[b - 1].nodo1 == a && gd.archi[b - 1].nodo2 != a)
                    {
                        m[a - 1, g++] = gd.archi[b - 1].nodo2;
                    }
                }
            }
            listaAdiacenza = m;
            return m;
        }

        /// <summary>
        /// Rows are node numbers 1..n and columns are edges in list order; each cell comes from
        /// `isLinkArco`.
        /// </summary>
        public int[,] makeMatriceIncidenza()
        {
            Grafo gd = this;
            int n = gd.getNumNodi();
            int v = gd.getNumArchi();
            int[,] m = new int[n, v];

            for (int a = 1; a <= gd.nodi.Count; a++)
            {
                for (int b = 1; b <= gd.archi.Count; b++)
                {
                    m[a - 1, b - 1] = gd.isLinkArco(a, b);
                }
            }
            return m;
        }

        /// <summary>
        /// Works for any 2D array: `GetUpperBound(d) + 1` is the length of dimension d.
        /// </summary>
        public void print(string title, int[,] m)
        {
            int n = m.GetUpperBound(0) + 1;
            int v = m.GetUpperBound(1) + 1;
            Console.WriteLine(title + "[" + n + "x" + v + "]");
            for (int r = 1; r <= n; r++)
            {
                for (int c = 1; c <= v; c++)
                {
                    Console.Write(m[r - 1, c - 1] + " ");
                }
                Console.WriteLine("");
            }
            Console.WriteLine("---------------------");
        }

    }
}
