/*
 * Models an electrical installation as numbered devices and containers joined by cables and tubes,
 * groups end devices into circuits, and computes each circuit's load, current and voltage drop.
 * Callers fill the lists through the add methods, which reuse an existing entry with the same
 * linkName, and register circuits whose Origine names a device's linkName. Calculate logs the
 * input and runs checkTerminali, which finds devices with no outgoing cable and attaches each one
 * to the circuit reached by walking cables backwards. Only if every such device was attached does
 * it run calcCircuiti, which walks the same cable paths again to store load, current and drop on
 * each cable and the worst values on each circuit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class ImpEleNet
    {

        /// <summary>
        /// Node used for both devices and containers; num is the 1-based number given by
        /// addNodoDispositivo or addNodoContenitore within its own list, so a device and a
        /// container can share the same num.
        /// </summary>
        public class Nodo
        {
            public int num;//numero dispositivo
            /// <summary>
            /// Contact position from which calcCircuiti starts the backward cable search; it stays
            /// 0 unless assigned elsewhere.
            /// </summary>
            public int pos;
            public tNodo tipo;

            public double Pmax;//potenza massima per i terminali
            public double Imax;//corrente massima per i terminali
            public double Vmin;

            public string linkName;
            public string linkType;

            public bool bCalc;
            /// <summary>
            /// Set by checkTerminali for every device: true when no cable has this device as num1.
            /// </summary>
            public bool bTerminale; //è terminale
            /// <summary>
            /// 1-based index into Circuiti, 0 meaning not attached; checkTerminali resets it, and
            /// calcCircuiti also writes it on every device along each path, not only on terminals.
            /// </summary>
            public int circuito;//circuito di cui fa parte un terminale

            public Nodo(int num, tNodo tipo, double Pmax, double Imax)
            {
                this.num = num;
                this.tipo = tipo;
                this.Pmax = Pmax;
                this.Imax = Imax;
            }

            /// <summary>
            /// Returns the part of linkName before the first underscore, since the substring length
            /// reduces to p: "A_1" gives "A", a name without underscore is returned whole, and a
            /// leading underscore gives an empty string.
            /// </summary>
            public string getLinkName()
            {
                int p = this.linkName.IndexOf('_');
                if (p >= 0)
                    return this.linkName.Substring(0, this.linkName.Length - (this.linkName.Length - p));
                else
                    return this.linkName;
            }

            /// <summary>
            /// True for interruttore, deviatore and invertitore only; bipolare is not included.
            /// </summary>
            public bool isComando()
            {
                return this.tipo == tNodo.interruttore || this.tipo == tNodo.deviatore || this.tipo == tNodo.invertitore;
            }
        }

        /// <summary>
        /// Kinds for both lists: the add methods put interruttore, deviatore, invertitore,
        /// magnetotermico, morsetto, presa and lampada kinds into Dispositivi, and cassetta_*,
        /// punto_luce, quadro and contatore into Contenitori.
        /// </summary>
        public enum tNodo {
          interruttore
            ,bipolare
            ,deviatore
            ,invertitore
            ,morsetto
            ,presa
            , presa10
            , presa16
            ,lampada
            ,magnetotermico
            ,differenziale
            , cassetta_derivazione
            , cassetta_comando
            , punto_luce
            , cassetta_presa
            , quadro
            , contatore
        };
        /// <summary>
        /// tipo di sistema elettrico  monofase=2.000 trifase=1.732
        /// </summary>
        public int tipo;

        /// <summary>
        /// A device number paired with a contact position; checkTerminali builds it from a cable's
        /// num1/pos1 and matches it against another cable's num2/pos2.
        /// </summary>
        public struct Contatto
        {
            public int num;
            public int pos;

            public Contatto(int num, int pos)
            {
                this.num = num;
                this.pos = pos;
            }
        }

        /// <summary>
        /// tensione nominale
        /// </summary>
        public double Vn=220;
        /// <summary>
        /// fattore di carico
        /// </summary>
        public double cosfi=0.95;

        /// <summary>
        /// Cables refer to these devices by num in num1 and num2, resolved with findDispositivo.
        /// </summary>
        public List<Nodo> Dispositivi;

        /// <summary>
        /// Each cable's di holds the section passed as Area to addCavo; getRcavo and getXcavo
        /// recognize only 1.5, 2.5, 4 and 6.
        /// </summary>
        public List<Tratto> Cavi;//sezione in mmq

        public List<Nodo> Contenitori;

        public List<Tratto> Tubi;//sezione in mm

        /// <summary>
        /// Position in this list plus one is the circuit number stored in Nodo.circuito and
        /// Tratto.circuito, so entries must keep their order between checkTerminali and
        /// calcCircuiti.
        /// </summary>
        public List<Circuito> Circuiti;

        /// <summary>
        /// One cable or tube running from (num1, pos1) to (num2, pos2); the backward walks go from
        /// the num2 side to the num1 side, so num1 is the end towards the origin. Pd, Ib and dv are
        /// written by calcCircuiti.
        /// </summary>
        public class Tratto
        {
            public int num;
            public int num1;
            public int pos1;
            public int num2;
            public int pos2;
            public csiColor color;

            public double di;
            public double L;

            public double dv;
            public int circuito;
            public double Pd;
            public double Ib;
            public string linkName;
            public string linkType;
            public bool bCalc;

            public Tratto(int num,int num1, int pos1, int num2, int pos2, double L, double D)
            {
                this.num = num;
                this.num1 = num1;
                this.pos1 = pos1;
                this.num2 = num2;
                this.pos2 = pos2;
                this.L = L;
                this.di = D;
            }

            public string getLinkName()
            {
                int p = this.linkName.IndexOf('_');
                if (p >= 0)
                    return this.linkName.Substring(0, this.linkName.Length - (this.linkName.Length - p));
                else
                    return this.linkName;
            }

            /// <summary>
            /// Stores the drop as k*(R/1000*cosfi + X/1000*senfi)*L*I. Example: k 2, cosfi 0.95
            /// (senfi ≈ 0.312), section 2.5 (R 8.01, X 0.155), L 20, I 10 gives
            /// 2*(0.00761+0.0000484)*20*10 ≈ 3.06.
            /// </summary>
            public void calcPerdite(double k,double cosfi,double I)
            {
                double senfi = Math.Sin(Math.Acos(cosfi));
                this.dv =k*((getRcavo(this.di) / 1000) * cosfi + (getXcavo(this.di) / 1000) * senfi) * L * I;
            }
        }

        /// <summary>
        /// Origine is matched against a device's linkName to find where the circuit starts;
        /// Terminali, Pmax, Ib, dv and Lmax are filled by checkTerminali and calcCircuiti.
        /// </summary>
        public class Circuito
        {
            public string Origine;
            public string linkName;
            public List<Nodo> Terminali;
            public double Pmax;
            public double Ib;
            public double dv;
            public double Lmax;
            public Circuito(string Origine, string linkName)
            {
                this.Origine = Origine;
                this.linkName = linkName;
                this.Terminali = new List<Nodo>();
            }

            /// <summary>
            /// Replaces Pmax with the sum of the terminals' Pmax; with no terminals the result is
            /// 0.
            /// </summary>
            public void calcPotenza()
            {
                this.Pmax = 0;
                foreach (Nodo nodo in this.Terminali)
                    this.Pmax += nodo.Pmax;
            }
        }

        public ImpEleNet()
        {
            init();
        }

        /// <summary>
        /// Replaces all five lists with new empty ones, discarding any previous network; the
        /// constructor calls it so the lists are ready after construction.
        /// </summary>
        public void init()
        {
            this.Dispositivi = new List<Nodo>();
            this.Cavi = new List<Tratto>();
            this.Contenitori = new List<Nodo>();
            this.Tubi = new List<Tratto>();
            this.Circuiti = new List<Circuito>();
        }

        /// <summary>
        /// List.Find returns the first match, or null when none matches, so callers have to check
        /// the result.
        /// </summary>
        public Nodo findDispositivo(int num)
        {
            return this.Dispositivi.Find(nodo => nodo.num == num);
        }

        /// <summary>
        /// string.Equals is an exact, case-sensitive comparison, and the first matching device
        /// wins.
        /// </summary>
        public Nodo findDispositivoByLinkName(string linkName)
        {
            return this.Dispositivi.Find(nodo => nodo.linkName.Equals(linkName));
        }

        public Nodo findContenitore(int num)
        {
            return this.Contenitori.Find(nodo => nodo.num == num);
        }

        public Nodo findContenitoreByLinkName(string linkName)
        {
            return this.Contenitori.Find(nodo => nodo.linkName.Equals(linkName));
        }

        public Tratto findCavo(int num)
        {
            return this.Cavi.Find(tratto => tratto.num == num);
        }

        /// <summary>
        /// Returns only the first cable leaving num, whatever its position.
        /// </summary>
        public Tratto findCavoByOrigine(int num)
        {
            return this.Cavi.Find(tratto => tratto.num1 == num);
        }

        /// <summary>
        /// First cable ending exactly at contact (num, pos); calcCircuiti chains these calls to
        /// climb from a terminal towards the origin.
        /// </summary>
        public Tratto findCavoByRecapito(int num,int pos)
        {
            return this.Cavi.Find(tratto => tratto.num2 == num && tratto.pos2==pos);
        }

        public Tratto findCavoByLinkName(string linkName)
        {
            return this.Cavi.Find(tratto => tratto.linkName.Equals(linkName)); 
        }

        public Tratto findTuboByLinkName(string linkName)
        {
            return this.Tubi.Find(tratto => tratto.linkName.Equals(linkName));
        }

        /// <summary>
        /// Returns only interruttore nodes, whereas isComando also accepts deviatore and
        /// invertitore.
        /// </summary>
        public List<Nodo> getDispositiviComando()
        {
            return this.Dispositivi.FindAll(nodo => nodo.tipo==tNodo.interruttore);
        }

        public List<Nodo> getCassetteComando()
        {
            return this.Contenitori.FindAll(nodo => nodo.tipo==tNodo.cassetta_comando);
        }

        public List<Nodo> getCassetteDerivazione()
        {
            return this.Contenitori.FindAll(nodo => nodo.tipo==tNodo.cassetta_derivazione);
        }

        public List<Nodo> getCassettePresa()
        {
            return this.Contenitori.FindAll(nodo => nodo.tipo==tNodo.cassetta_presa);
        }

        public List<Nodo> getQuadri()
        {
            return this.Contenitori.FindAll(nodo => nodo.tipo == tNodo.quadro);
        }

        public List<Nodo> getContatori()
        {
            return this.Contenitori.FindAll(nodo => nodo.tipo == tNodo.contatore);
        }

        /// <summary>
        /// No duplicate check: repeated calls add separate circuits, and getCircuitoByOrigine picks
        /// the first one whose Origine matches. The argument order is linkName then Origine, the
        /// reverse of the Circuito constructor.
        /// </summary>
        public Circuito addCircuito(string linkName, string Origine)
        {
            Circuito crc = new Circuito(Origine,linkName);

            this.Circuiti.Add(crc);
            return crc;
        }

        /// <summary>
        /// An existing device with this linkName is returned unchanged, ignoring the new type and
        /// ratings; otherwise num is Count+1, so the first device gets 1 and the second 2, unique
        /// while nothing is removed from the list.
        /// </summary>
        public Nodo addNodoDispositivo(string linkName, string linkType, tNodo tipoNodo, double Pmax,double Imax)
        {
            Nodo nodo = this.findDispositivoByLinkName(linkName);
            if(nodo==null)
            {
                nodo = new Nodo(this.Dispositivi.Count + 1, tipoNodo, Pmax,Imax);
                nodo.linkName = linkName;
                nodo.linkType = linkType;
                this.Dispositivi.Add(nodo);
            }
            return nodo;
        }

        /// <summary>
        /// Same reuse by linkName as for devices, with numbering from Contenitori.Count+1 and Pmax
        /// and Imax fixed at 0.
        /// </summary>
        public Nodo addNodoContenitore(string linkName, string linkType, tNodo tipoNodo)
        {
            Nodo nodo = this.findContenitoreByLinkName(linkName);
            if(nodo==null)
            {
                nodo = new Nodo(this.Contenitori.Count + 1, tipoNodo, 0,0);
                nodo.linkName = linkName;
                nodo.linkType = linkType;
                this.Contenitori.Add(nodo);
            }
            return nodo;
        }

        public Nodo addInterruttore(string linkName,string linkType)
        {
            return this.addNodoDispositivo(linkName, linkType, tNodo.interruttore, 0,0);
        }

        public Nodo addDeviatore(string linkName, string linkType)
        {
            return this.addNodoDispositivo(linkName, linkType, tNodo.deviatore,0,0);
        }

        public Nodo addInvertitore(string linkName, string linkType)
        {
            return this.addNodoDispositivo(linkName, linkType, tNodo.invertitore,0,0);
        }

        public Nodo addMagnetotermico(string linkName, string linkType)
        {
            return this.addNodoDispositivo(linkName, linkType, tNodo.magnetotermico,0,0);
        }

        public Nodo addPresa(string linkName, string linkType, double Pmax, double Imax)
        {
            return this.addNodoDispositivo(linkName, linkType, tNodo.presa, Pmax,Imax);
        }

        /// <summary>
        /// Imax is fixed at 10 here and at 16 in addPresa16; only Pmax comes from the caller.
        /// </summary>
        public Nodo addPresa10(string linkName, string linkType, double Pmax)
        {
            return this.addNodoDispositivo(linkName, linkType, tNodo.presa10, Pmax,10);
        }

        public Nodo addPresa16(string linkName, string linkType, double Pmax)
        {
            return this.addNodoDispositivo(linkName, linkType, tNodo.presa16, Pmax,16);
        }

        public Nodo addLampada(string linkName, string linkType, double Pmax)
        {
            return this.addNodoDispositivo(linkName, linkType, tNodo.lampada, Pmax,0);
        }

        public Nodo addCassettaDerivazione(string linkName,string linkType)
        {
            return this.addNodoContenitore(linkName, linkType, tNodo.cassetta_derivazione);
        }

        public Nodo addCassettaComando(string linkName, string linkType)
        {
            return this.addNodoContenitore(linkName, linkType, tNodo.cassetta_comando);
        }

        public Nodo addCassettaPrese(string linkName, string linkType)
        {
            return this.addNodoContenitore(linkName, linkType, tNodo.cassetta_presa);
        }

        public Nodo addQuadro(string linkName, string linkType)
        {
            return this.addNodoContenitore(linkName, linkType, tNodo.quadro);
        }

        public Nodo addContatore(string linkName, string linkType)
        {
            return this.addNodoContenitore(linkName, linkType, tNodo.contatore);
        }

        public Nodo addPuntoLuce(string linkName, string linkType)
        {
            return this.addNodoContenitore(linkName, linkType, tNodo.punto_luce);
        }

        public Nodo addMorsetto(string linkName, string linkType)
        {
            return this.addNodoDispositivo(linkName, linkType, tNodo.morsetto,0,0);
        }

        /// <summary>
        /// A cable already stored with this linkName is returned as it is, even if the given
        /// endpoints differ; otherwise it gets number Cavi.Count+1.
        /// </summary>
        public Tratto addCavo(int num1, int pos1, int num2, int pos2,double L, double Area, string linkName)
        {
            Tratto tratto = this.findCavoByLinkName(linkName);
            if (tratto != null)
                return tratto;

            tratto = new Tratto(this.Cavi.Count + 1, num1, pos1, num2, pos2, L,Area);
            tratto.linkName = linkName;
            this.Cavi.Add(tratto);
            return tratto;
        }

        /// <summary>
        /// Same reuse by linkName in Tubi; tubes carry no contact positions, so both positions are
        /// 0 and D is stored in di.
        /// </summary>
        public Tratto addTubo(int num1, int num2, double L, double D, string linkName)
        {
            Tratto tratto = this.findTuboByLinkName(linkName);
            if (tratto != null)
                return tratto;

            tratto = new Tratto(this.Tubi.Count + 1, num1, 0, num2,0, L, D);
            tratto.linkName = linkName;
            this.Tubi.Add(tratto);
            return tratto;
        }

        /// <summary>
        /// Collects every cable whose num1 is num, regardless of position; an empty result is what
        /// checkTerminali treats as a terminal.
        /// </summary>
        private Tratto[] findCaviOutFromDispositivo(int num)
        {
            List<Tratto> list = new List<Tratto>();
            for(int i=1;i<=this.Cavi.Count;i++)
            {
                if (this.Cavi[i - 1].num1 == num)
                    list.Add(this.Cavi[i-1]);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns the num1/pos1 contact of every cable whose num2/pos2 equals the given contact;
        /// several cables can end at one contact, and the list is empty when none do.
        /// </summary>
        private List<Contatto> findPreviousContatti(Contatto contatto)
        {
            List<Contatto> list = new List<Contatto>();
            for (int i = 1; i <= this.Cavi.Count; i++)
            {
                if (this.Cavi[i - 1].num2 == contatto.num && this.Cavi[i - 1].pos2==contatto.pos)
                    list.Add(new Contatto(this.Cavi[i - 1].num1, this.Cavi[i - 1].pos1));
            }
            return list;
        }

        /// <summary>
        /// Returns the 1-based index of the first circuit whose Origine equals device num's
        /// linkName, or 0 when the device is absent or no circuit starts there; a match at
        /// Circuiti[2] returns 3.
        /// </summary>
        private int getCircuitoByOrigine(int num)
        {
            Nodo origine = this.findDispositivo(num);
            if(origine != null)
            {
                for(int i=1;i<=this.Circuiti.Count;i++)
                {
                    if (this.Circuiti[i - 1].Origine.Equals(origine.linkName))
                        return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Ricerca tutti i terminali non associati ad alcun circuito
        /// </summary>
        private List<int> checkTerminali()
        {
            // Numbers of terminals that could not be attached; Calculate skips calcCircuiti when
            // this list is not empty.
            List<int> erroreTerminaliSenzaCircuito=new List<int>();

            // Every device's circuito is reset before the search; the circuits' Terminali lists
            // are not cleared here.
            foreach (Nodo dispositivo in this.Dispositivi)
            {
                dispositivo.circuito = 0;
                dispositivo.bTerminale = (this.findCaviOutFromDispositivo(dispositivo.num).Length == 0);
            }

            // Each terminal's walk starts at contact (num, 0) and climbs one cable at a time,
            // following only the first predecessor when several cables end at the same contact.
            List<Nodo> TerminaliToCheck = this.Dispositivi.FindAll(nodo => nodo.bTerminale);
            foreach (Nodo terminale in TerminaliToCheck)//controllo tutti i terminali
            {
                double Pmax = terminale.Pmax;
                List<Contatto> Precedenti = this.findPreviousContatti(new Contatto(terminale.num, 0));
                int cic = 0;
                while (Precedenti.Count > 0)//esaminare tutti i precendenti
                {
                    Contatto pre = Precedenti[0];
                    Nodo Attuale = this.findDispositivo(pre.num);
                    // Pmax adds up the terminal and every device passed on the way, including the
                    // origin device itself.
                    Pmax += Attuale.Pmax;

                    // Stops at the first device that is a circuit origin; that circuit's Pmax is
                    // overwritten with this path's sum, so it ends up with the value of the last
                    // terminal attached to it.
                    int crc = this.getCircuitoByOrigine(pre.num);
                    if (crc > 0)
                    {
                        terminale.circuito = crc;
                        this.Circuiti[crc - 1].Terminali.Add(terminale);
                        this.Circuiti[crc - 1].Pmax = Pmax;
                        break;
                    }
                    // Continues from the upstream device at the same position the cable left it
                    // from, so a position links the incoming and outgoing cable of one conductor:
                    // after a cable from (5,2) to (9,0) the next step looks for cables ending at
                    // (5,2).
                    Precedenti = this.findPreviousContatti(new Contatto(Attuale.num,pre.pos));
                    // After 101 steps without reaching an origin the path is treated as circular;
                    // the terminal stays at circuito 0, so it also gets the message below and
                    // appears twice in the list.
                    cic++;
                    if(cic>100)
                    {
                        Log.add("Il terminale: " + terminale.linkName + "(" + terminale.linkType + ") porta ad un riferimento circolare ");
                        erroreTerminaliSenzaCircuito.Add(terminale.num);
                        break;
                    }
                }
                // Also catches a terminal with no incoming cable, for which the loop never runs.
                if(terminale.circuito==0)
                {
                    Log.add("Il terminale: " +terminale.linkName+"("+terminale.linkType+") non appartiene ad un circuito");
                    erroreTerminaliSenzaCircuito.Add(terminale.num);
                }
            }

            return erroreTerminaliSenzaCircuito;
        }

        /// <summary>
        /// Factor for the voltage drop: tipo 0 gives 2 and tipo 1 gives 1.73; any other value
        /// throws, which aborts calcCircuiti at its first cable.
        /// </summary>
        private double getk()
        {
            switch (this.tipo)
            {
                case 0://monofase
                    return 2;
                case 1://trifase
                    return 1.73;
                default:
                    throw new Exception("tipo non valido");
            }
        }

        /// <summary>
        /// Factor in the current formula: 1 for tipo 0 and 1.73 for tipo 1, so 2000 W at tipo 0
        /// with Vn 220 and cosfi 0.95 gives 2000/(1*220*0.95) ≈ 9.57 A.
        /// </summary>
        private double getkca()
        {
            switch (this.tipo)
            {
                case 0://monofase
                    return 1;
                case 1://trifase
                    return 1.73;
                default:
                    throw new Exception("tipo non valido");
            }
        }

        /// <summary>
        /// Same formula as Tratto.calcPerdite, but with section and length passed in and the result
        /// returned instead of stored.
        /// </summary>
        public static double calcPerditeCavo(double k, double cosfi, double I, double sezione,double L)
        {
            double senfi = Math.Sin(Math.Acos(cosfi));
            double dV = k * ((getRcavo(sezione) / 1000) * cosfi + (getXcavo(sezione) / 1000) * senfi)*L * I;
            return dV;
        }
        /// <summary>
        /// Tabella 41.a - Resistenze e riattanze di transormatori 50Hz
        /// </summary>
        public static double getRcavo(double Smmq)
        {
            // Exact double comparison: only 1.5, 2.5, 4 and 6 are recognized; any other section,
            // such as 10 or 2.49, gives 0 and so contributes no resistive drop.
            if (Smmq == 1.5)
                return 14.9;
            if (Smmq == 2.5)
                return 8.01;
            if (Smmq == 4)
                return 5.57;
            if (Smmq == 6)
                return 3.71;
            return 0;
        }

        /// <summary>
        /// Reactance for the same four sections; any other section gives 0, as in getRcavo.
        /// </summary>
        public static double getXcavo(double Smmq)
        {
            if (Smmq == 1.5)
                return 0.168;
            if (Smmq == 2.5)
                return 0.155;
            if (Smmq == 4)
                return 0.143;
            if (Smmq == 6)
                return 0.135;
            return 0;
        }

        /// <summary>
        /// Requires checkTerminali to have filled Terminali and circuito first. Pd is a running
        /// total over a circuit's terminals in list order, so cables on a later terminal's path get
        /// that terminal's Pmax plus all earlier ones, overwriting values set earlier on shared
        /// cables.
        /// </summary>
        public void calcCircuiti()
        {
            Log.add("CALCOLO CIRCUITI");
            for(int c=1;c<=this.Circuiti.Count;c++)
            {
                Log.add("Circuito: " + this.Circuiti[c - 1].linkName + " a partire da: " + this.Circuiti[c - 1].Origine +  " Numero di terminali: " + this.Circuiti[c - 1].Terminali.Count.ToString());
                double maxPmax = 0;
                double AdV = 0;
                double Lmax = 0;
                double maxIb = 0;
                List<Nodo> TerminaliToCheck = this.Circuiti[c - 1].Terminali;
                double Pd = 0;
                foreach (Nodo terminale in TerminaliToCheck)
                {
                    Pd += terminale.Pmax;
                    Log.add("-terminale: " + terminale.linkName+" Pmax: "+ExtConvert.ToString(terminale.Pmax));
                    double AL = 0;//lunghezza cavi
                    double AdVc = 0;//perdite cavi

                    if (terminale.circuito > 0)
                    {
                        // Starts from the cable ending at the terminal's own pos. Unlike
                        // checkTerminali, the climb does not stop at the origin; it goes on until
                        // no cable ends at the contact, with no step limit.
                        Tratto TrattoTerminale = this.findCavoByRecapito(terminale.num, terminale.pos);
                        while (TrattoTerminale != null)//risalgo cavo per cavo verso l'origine aggiornando d e L
                        {
                            TrattoTerminale.Pd=Pd;
                            // Current from the running power, e.g. Pd 2000 at tipo 0 gives about
                            // 9.57 A; the largest value over the circuit becomes its Ib.
                            TrattoTerminale.Ib=TrattoTerminale.Pd/(this.getkca()*this.Vn*this.cosfi);
                            if (TrattoTerminale.Ib > maxIb)
                                maxIb = TrattoTerminale.Ib;
                            TrattoTerminale.calcPerdite(this.getk(), this.cosfi, TrattoTerminale.Ib);
                            AL = AL + TrattoTerminale.L;
                            // Assigned, not added, so after the climb it holds the drop of the
                            // last cable visited, the one furthest up, while AL is the total
                            // length walked.
                            AdVc = TrattoTerminale.dv;

                            TrattoTerminale.circuito = c;
                            // When a cable end is not a device, findDispositivo returns null and
                            // the exception is swallowed; if num1 is the missing one, num2 is not
                            // marked either.
                            try
                            {
                                this.findDispositivo(TrattoTerminale.num1).circuito = c;
                                this.findDispositivo(TrattoTerminale.num2).circuito = c;
                            }
                            catch { }
                            Log.add("-cavo: " + TrattoTerminale.linkName + " L=" + TrattoTerminale.L.ToString() 
                                + " d=" + TrattoTerminale.di.ToString()
                                + " Pd=" + ExtConvert.ToString(TrattoTerminale.Pd)
                                + " Ib=" + ExtConvert.ToString(TrattoTerminale.Ib)
                                + " dv="+ExtConvert.ToString(TrattoTerminale.dv));
                           TrattoTerminale = this.findCavoByRecapito(TrattoTerminale.num1,TrattoTerminale.pos1);
                        }
                    }
                    // After the last terminal this is the sum of all terminals' Pmax, which
                    // replaces the value stored by checkTerminali.
                    maxPmax = Pd;
                    // Strictly greater, so Lmax is the path length of the terminal with the
                    // largest drop and stays 0 if every drop is 0.
                    if (AdVc > AdV)
                    {
                        Lmax = AL;
                        AdV = AdVc;
                    }
                }
                this.Circuiti[c - 1].Pmax = maxPmax;
                this.Circuiti[c - 1].Ib = maxIb;
                this.Circuiti[c - 1].dv = AdV;
                this.Circuiti[c - 1].Lmax = Lmax;
            }
        }

        private void check()
        {

        }

        /// <summary>
        /// Results end up in the Nodo, Tratto and Circuito fields; problems are reported only
        /// through the log.
        /// </summary>
        public void Calculate()
        {
            Log.add("->Calculate()");
            this.check();

            Log.add("############################## DATI DI INPUT");
            Log.add("Numero di circuiti: " + this.Circuiti.Count.ToString());
            Log.add("Numero di contenitori: " + this.Contenitori.Count.ToString());
            Log.add("Numero di tratti di tubo: " + this.Tubi.Count.ToString());

            List<Nodo> cassette = this.getCassetteComando();
            Log.add("Numero di cassette comando: "+cassette.Count.ToString());
            cassette = this.getCassetteDerivazione();
            Log.add("Numero di cassette derivazione: "+cassette.Count.ToString());
            cassette = this.getCassettePresa();
            Log.add("Numero di cassette presa: " + cassette.Count.ToString());

            Log.add("############ LISTA DISPOSITIVI");
            foreach (Nodo nodo in this.Dispositivi)
            {
                Log.add("#" + nodo.num.ToString() + " " + nodo.linkName + "(" + nodo.linkType + ")");
            }

            Log.add("############ LISTA CAVI");
            foreach (Tratto tratto in this.Cavi)
            {
                // Each cable's num1 and num2 must name existing devices, since linkType is read
                // directly from the lookup result.
                Log.add("#" + tratto.num.ToString() + " " + tratto.linkName + " "
                    + "#" + tratto.num1.ToString() + "(" + this.findDispositivo(tratto.num1).linkType+");" + tratto.pos1.ToString() + "->"
                    + "#" + tratto.num2.ToString() + "(" + this.findDispositivo(tratto.num2).linkType + ");"+tratto.pos2.ToString());
            }

            for(int c=1;c<=this.Circuiti.Count;c++)
            {
                Circuito CrcA = this.Circuiti[c - 1];
                Log.add("Circuito: " + CrcA.linkName);
                // A missing origin is only logged; checkTerminali then cannot attach that
                // circuit's terminals and reports them instead.
                Nodo DispA = this.findDispositivoByLinkName(CrcA.Origine);
                if (DispA == null)
                {
                    Log.add("L'origine del circuito non è presente");
                }
            }

            // calcCircuiti runs only when every terminal was attached, so all its climbs start
            // from terminals that reached an origin.
            List<int> erroreTerminaliSenzaCircuito = this.checkTerminali();
            if (erroreTerminaliSenzaCircuito.Count > 0)
            {
                Log.add("Alcuni dispositivi terminali non sono corretti");
            }
            else
            {
                this.calcCircuiti();
            }
            Log.add("<-Calculate()");
        }
    }
}
