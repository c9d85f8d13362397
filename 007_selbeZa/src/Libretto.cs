/*
 * Keeps a survey field book as a list of points and a list of readings. Each reading is stamped
 * with the station or alignment that was set most recently. setStazione must therefore come before
 * addLetturaCelerimetrica, and setAllineamento before addSquadro, because readings copy the
 * current names when they are added. Every call that names a point appends a new Punto, so one
 * name can appear several times in punti.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class Libretto
    {
        public List<Punto> punti;
        public List<Lettura> letture;

        /// <summary>
        /// Current station and alignment names, copied into each new reading; only setStazione and
        /// setAllineamento change them.
        /// </summary>
        string curStazione = "";
         string curOrgAllineamento = "";
        string curRifAllineamento = "";
        public enum tOp
        {
            osservazione_celerimetrica,
            squadro,
        }
        public Libretto()
        {
             punti = new List<Punto>();
             letture = new List<Lettura>();
        }

        /// <summary>
        /// Adds a point with known coordinates, marked bNoto, holding a new point3D built from pt.
        /// </summary>
        public void addPuntoNoto(string Nome, point3D pt)
        {
            Punto p = new Punto();
            p.nome = Nome;
            p.pt = new point3D(pt);
            p.bNoto = true;
            punti.Add(p);
        }

        /// <summary>
        /// Adds an unknown point at the origin with bNoto false; no check is made for an existing
        /// name.
        /// </summary>
        public void addPunto(string Nome)
        {
            Punto p = new Punto();
            p.nome = Nome;
            p.pt = new point3D(0, 0, 0);
            p.bNoto = false;
            punti.Add(p);
        }
        public void setStazione( string Stazione)
        {
            curStazione = Stazione;
            this.addPunto(Stazione);
        }
        public void setAllineamento( string Origine, string Riferimento)
        {
            curOrgAllineamento = Origine;
            curRifAllineamento = Riferimento;
            addPunto(Origine);
            addPunto(Riferimento);

        }

        public void addLetturaCelerimetrica(string Punto, double azimut, double distanza)
        {
            Lettura r = new Lettura(tOp.osservazione_celerimetrica);
            r.stazione = curStazione;
            r.punto = Punto;
            r.azimut = azimut;
            r.distanza = distanza;
            letture.Add(r);
            this.addPunto(Punto);
        }

        /// <summary>
        /// Offset reading: chainage along the current origin–reference alignment plus the
        /// perpendicular offset, stamped with that alignment.
        /// </summary>
        public void addSquadro(string Punto, double progressiva, double squadro)
        {
            Lettura r = new Lettura(tOp.squadro);
            r.origine = curOrgAllineamento;
            r.riferimento = curRifAllineamento;
            r.punto = Punto;
            r.progressiva = progressiva;
            r.squadro = squadro;
            letture.Add(r);
            this.addPunto(Punto);
        }


        public void elabora()
        {
        }

        public class Punto
        {
            public string nome;
            public point3D pt;
            public bool bAltimetrico;
            public bool bNoto;
        }

        /// <summary>
        /// One reading. tipo tells which fields are filled: stazione, azimut and distanza for
        /// tachymetric readings; origine, riferimento, progressiva and squadro for offsets.
        /// </summary>
        public class Lettura
        {
            public tOp tipo;

            public string stazione;
            public string origine;
            public string riferimento;
            public string punto;

            public double azimut;
            public double distanza;
            public double progressiva;
            public double squadro;

            public Lettura(tOp tipo)
            {
                this.tipo = tipo;
            }

        }
    }
}
