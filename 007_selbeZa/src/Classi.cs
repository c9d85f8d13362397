/*
 * Models a building zone and its heating plant. ZonaTermica reads a sectioned text file into lists
 * of ElementoDisperdente walls, floors and windows, plus neighbouring Zona entries. calculate()
 * sums their S·U·dT products into dispersion coefficients, and save() writes those coefficients
 * out. Dlg311 maps an energy index to a letter class, and to a limit value taken from degree-day
 * and S/V tables. ImpiantoCollettore sizes manifold circuits from pdC and, for floor circuits,
 * from the static helpers of PannelloRadiante. Solare keeps a static latitude, longitude and time,
 * which its day-of-year and declination functions share.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// One dispersing surface of a zone. ZonaTermica sets its S, U and dT when it creates the
    /// element through its add methods, then sums the per-element heat terms.
    /// </summary>
    public class ElementoDisperdente
    {
        public enum Tipo { opaco_verticale, opaco_orizzontale, trasparente };
        public string nome, descrizione;
        public Tipo tipo;
        public string orientamento;          // N,NE,E,SE,S,SW,W,NW
        public string confine;
        public double S;    // Superfice trasparente
        public double U;    // kW/m2K
        /// <summary>
        /// The add methods of ZonaTermica overwrite the constructor default of 20 with Te - Ti,
        /// which with the defaults 35 and 27 gives 8.
        /// </summary>
        public double dT;   // Ti-Te     
        public double spess;

        /// <summary>
        /// Starts with zero area and zero transmittance, north orientation, a difference of 20 and
        /// boundary ESTERNO. An element that is not configured further therefore adds zero to every
        /// S·U·dT sum.
        /// </summary>
        public ElementoDisperdente(string nome, string descrizione, ElementoDisperdente.Tipo tipo)
        {
            this.nome = nome; this.descrizione = descrizione; this.tipo = tipo;
            S = 0
            ; U = 0;
            orientamento = "N";
            dT = 20;
            confine = "ESTERNO";
        }

        /// <summary>
        /// Both branches compute the same value, so each of the three kinds returns the negated
        /// product S·U·dT. For example, S=10, U=0.5 and dT=8 give -40. ZonaTermica.getQti adds
        /// these values over all its lists.
        /// </summary>
        public double getQTi()         // Trasmissione unitaria interna
        {
            double QT = 0;
            if (tipo == ElementoDisperdente.Tipo.opaco_verticale || tipo == ElementoDisperdente.Tipo.opaco_orizzontale)
            {
                QT = -S * U * dT;
            }
            else if (tipo == ElementoDisperdente.Tipo.trasparente)
            {
                QT = -S * U * dT;
            }
            return QT;
        }

        /// <summary>
        /// For opaque elements the result depends only on orientation: 12 for N or E, 29 for S and
        /// 35 for W. Any other string, such as NE, gives 0, and transparent elements always give 0.
        /// Area and transmittance are not used, and matching is exact and case-sensitive through
        /// Equals.
        /// </summary>
        public double getQTe()         // Trasmissione unitaria esterna
        {
            double QT = 0;
            if (tipo == ElementoDisperdente.Tipo.opaco_verticale || tipo == ElementoDisperdente.Tipo.opaco_orizzontale)
            {
                if (orientamento.Equals("N") || orientamento.Equals("E"))
                    QT = 12;
                if (orientamento.Equals("S"))
                    QT = 29;
                if (orientamento.Equals("W"))
                    QT = 35;
            }
            else if (tipo == ElementoDisperdente.Tipo.trasparente)
            {
            }
            return QT;
        }
    }

    /// <summary>
    /// A neighbouring zone listed by ZonaTermica, holding a name, a description, whether it is
    /// conditioned and its level index.
    /// </summary>
    public class Zona
    {
        public string nome, descrizione;
        public bool climatizzata;
        public int livello;            // 0-base,  1-...
        
        /// <summary>
        /// Defaults to a conditioned zone at level 0 with empty strings. addZona then overwrites
        /// every field.
        /// </summary>
        public Zona()
        {
            nome = "";
            descrizione = "";
            climatizzata = true;
            livello = 0;            
        }
    }
    
    /// <summary>
    /// Holds the inputs that load or the add methods supply, and the coefficients that calculate
    /// fills in. save writes both, so calculate has to run before save for the TRASMISSIONE section
    /// to reflect the current elements.
    /// </summary>
    public class ZonaTermica
    {
        // Input 
        public string Nome, Comune, Tipologia;
        public double Superficie;       // Totale (m2)
        public double SupUtile;         // [m2]
        public double SupLorda;         // [m2]
        public double VolNetto;         // [m3]
        public double VolLordo;         // [m3]
        public double SupInterna;       // [m2]
        public double SupEsterna;       // [m2]

        public double Volume;           // [m3]
        public int NumPersone;          // Abitanti
        public double PotenzaApparecchi;// W Energia rilasciata da apparecchi
        /// <summary>
        /// Created by init in both constructors. load and the add methods only append to these
        /// lists, so calling load twice adds the same elements again instead of replacing them.
        /// </summary>
        public List<ElementoDisperdente> elementi_opachi_verticali, elementi_opachi_orizzontali, elementi_trasparenti;
        public List<Zona> zone;             // zone confinanti

        /// <summary>
        /// These are filled by calculate, which sets Hd_pt and Ha to zero.
        /// </summary>
        public double Hd_trasp;             // Coefficienti dispersione trasparenti 
        public double Hd_opachi;            // Coefficienti dispersione opachi ambiente esterno
        public double Hd_pt;                // Coefficienti dispersione ponti termici

        public double Hg;                   // Coefficienti dispersione opachi terreno
        public double Hu;                   // Coefficienti dispersione opachi ambiente non climatizzato
        public double Ha;                   // Coefficienti dispersione adiacenze altro edificio

        /// <summary>
        /// calculate sets this at its end to the sum of the four Htr_ fields below.
        /// </summary>
        public double Htr;             // Coefficiente trasmissione per trasparenza
        public double Htr_trasp;                // Coefficienti trasmissione trasparenti 
        public double Htr_opachi;               // Coefficienti trasmissione opachi ambiente esterno
        public double Htr_znc;                  // Coefficienti trasmissioneopachi zona non climatizzata
        public double Htr_pt;                   // Coefficienti trasmissioneponti termici

        /// <summary>
        /// Allocates fresh empty lists and discards any elements already present. Both constructors
        /// call it before anything is added.
        /// </summary>
        public void init()
        {
            elementi_opachi_verticali = new List<ElementoDisperdente>();
            elementi_opachi_orizzontali = new List<ElementoDisperdente>();
            elementi_trasparenti = new List<ElementoDisperdente>();
            zone = new List<Zona>();
        }

        /// <summary>
        /// Ti and Te are read when an element is added, as dT = Te - Ti. Changing them later does
        /// not alter elements that already exist. With the defaults the difference is 8, and save
        /// writes Te as the winter design temperature.
        /// </summary>
        public double Ti = 27;
        public double Te = 35;

        public double Umr_i = 50;          // Umidità relativa interna
        public double Umr_e = 60;

        public ZonaTermica()
        {
            init();
        }
        
        /// <summary>
        /// Sets only Volume, Superficie and Comune; every other numeric input stays zero. getQTe
        /// divides by Volume, so it depends on this value being set.
        /// </summary>
        public ZonaTermica(string Comune, double Volume, double Superficie)
        {
            init();
            this.Volume = Volume; this.Superficie = Superficie; this.Comune = Comune;
        }
        
        /// <summary>
        /// The S argument becomes the element area, and dT is captured from the current Te - Ti.
        /// The new element is returned so the caller can adjust it further.
        /// </summary>
        public ElementoDisperdente addElementoOpacoV(string nome, string descrizione, double S, double spess, double U, string orientamento, string confine)          // Aggiunge un componente opaco        
        {
            ElementoDisperdente element = new ElementoDisperdente(nome, descrizione, ElementoDisperdente.Tipo.opaco_verticale);
            element.S = S;
            element.spess = spess;
            element.U = U; element.dT = Te-Ti; element.orientamento = orientamento; element.confine = confine;
            elementi_opachi_verticali.Add(element);
            return element;
        }

        /// <summary>
        /// Same as addElementoOpacoV but without an orientation. The element keeps the constructor
        /// default N, so its getQTe contributes 12.
        /// </summary>
        public ElementoDisperdente addElementoOpacoH(string nome, string descrizione, double S, double spess, double U, string confine)          // Aggiunge un componente opaco        
        {
            ElementoDisperdente element = new ElementoDisperdente(nome, descrizione, ElementoDisperdente.Tipo.opaco_orizzontale);
            element.S = S;
            element.spess = spess;
            element.U = U; element.dT = Te - Ti; element.confine = confine;
            elementi_opachi_orizzontali.Add(element);
            return element;
        }

        /// <summary>
        /// Transparent elements store no thickness, so spess stays 0. calculate collects all of
        /// them into Hd_trasp whatever their confine.
        /// </summary>
        public ElementoDisperdente addElementoTrasparente(string nome, string descrizione, double S, double U, string orientamento, string confine)          // Aggiunge un componente opaco        
        {
            ElementoDisperdente element = new ElementoDisperdente(nome, descrizione, ElementoDisperdente.Tipo.trasparente);
            element.S = S;
            element.U = U; element.dT = Te - Ti; element.orientamento = orientamento; element.confine = confine;
            elementi_trasparenti.Add(element);
            return element;
        }
        /// <summary>
        /// The local variable named zone shadows the list field, which is why the append goes
        /// through this.zone. Duplicate names are accepted, and getZona returns the first match.
        /// </summary>
        public Zona addZona(string nome, string descrizione, bool climatizzata, int livello)          // Aggiunge un componente opaco        
        {
            Zona zone = new Zona();
            zone.nome = nome;
            zone.descrizione = descrizione;
            zone.climatizzata = climatizzata;
            zone.livello = livello;
            this.zone.Add(zone);
            return zone;
        }

        public double getGG()
        {
            return 100;
        }

        public double getNumOreRiscaldamento()
        {
            return 100;
        }
        
        public double getIsol(string esposizione)
        {
            return 0;
        }

        public double getCs()
        {
            return 0;
        }

        /// <summary>
        /// The first term grows with each opaque element's S·U·dT through getHt and with Volume
        /// through getHv. The second term grows with window area through getQs and with Superficie
        /// through getQi.
        /// </summary>
        public double getQh()
        {
            double ni = 0.95;

            return 0.024 * getGG() * (getHt()+getHv()) + ni * (getQs() + getQi());
        }

        /// <summary>
        /// Divides getQh by Superficie, held in a local named V, and then by 0.9. A Superficie of
        /// zero makes the double division produce infinity or NaN instead of throwing.
        /// </summary>
        public double getEpi()          // Indice della prestazione energetica
        {
            double V = Superficie;
            double n = 0.9;
            return getQh() / V / n;
        }
        /// <summary>
        /// Sums S·U·dT over the vertical and horizontal opaque elements only; transparent elements
        /// are left out here, although getQti includes them. For example, one wall with S=20, U=0.4
        /// and dT=8 gives 64.
        /// </summary>
        public double getHt()
        {
            double H = 0;
            foreach(ElementoDisperdente eli in this.elementi_opachi_verticali)
            {
                H += eli.S * eli.U * eli.dT;
            }
            foreach (ElementoDisperdente eli in this.elementi_opachi_orizzontali)
            {
                H += eli.S * eli.U * eli.dT;
            }
            return H;
        }

        /// <summary>
        /// Adds getQTi from every element in all three lists, so the total is the negated S·U·dT
        /// sum including windows.
        /// </summary>
        public double getQti()
        {
            double QT = 0;
            foreach (ElementoDisperdente eli in this.elementi_opachi_verticali)
            {
                QT += eli.getQTi();
            }
            foreach (ElementoDisperdente eli in this.elementi_opachi_orizzontali)
            {
                QT += eli.getQTi();
            }
            foreach (ElementoDisperdente eli in this.elementi_trasparenti)
            {
                QT += eli.getQTi();
            }
            return QT;
        }

        /// <summary>
        /// With Volume 100, V1 is 30 and V2 is 70, giving 0.34·30·70 = 714. The result grows with
        /// the square of Volume.
        /// </summary>
        public double getHv()
        {
            double V1 = 0.3 * Volume;
            double V2 = Volume * (1 - 0.3);
            return 0.34 * V1 * V2;
        }

        /// <summary>
        /// Weights each window area by getIsol for its orientation, then scales the total by 0.2.
        /// </summary>
        public double getQs()
        {
            double Qs = 0;
            foreach (ElementoDisperdente eli in this.elementi_trasparenti)
            {
                Qs += eli.S * getIsol(eli.orientamento);
            }
            Qs = 0.2 * Qs;
            return Qs;
        }

        /// <summary>
        /// Multiplies 4 per square metre of Superficie by getNumOreRiscaldamento. For example,
        /// Superficie 80 with 100 hours gives 32000.
        /// </summary>
        public double getQi()
        {
            double qi = 4;  // Potenza persona
            double oreAttivazione = getNumOreRiscaldamento();
            return qi * Superficie * oreAttivazione;
        }

        /// <summary>
        /// Adds each element's orientation-based getQTe, 140 per person in NumPersone and
        /// PotenzaApparecchi, then divides the total by Volume. For example, two N walls (12 each),
        /// 3 persons (420) and 500 of appliances give 944, which over a Volume of 200 is 4.72.
        /// </summary>
        public double getQTe()
        {
            double QT = 0;
            foreach (ElementoDisperdente eli in this.elementi_opachi_verticali)
            {
                QT += eli.getQTe();
            }
            foreach (ElementoDisperdente eli in this.elementi_opachi_orizzontali)
            {
                QT += eli.getQTe();
            }
            foreach (ElementoDisperdente eli in this.elementi_trasparenti)
            {
                QT += eli.getQTe();
            }

            // Apporti gratuiti
            QT += NumPersone * 140;

            // Apporti apparecchi
            QT += PotenzaApparecchi;

            QT /= this.Volume;
            
            return QT;
        }

        /// <summary>
        /// Reads a line-oriented file in which bracketed section headers set a block number. Each
        /// following data line is split into fields and handled according to its block and field
        /// count. A line with an unexpected number of fields is skipped without error, and so is
        /// any line starting with ';'.
        /// </summary>
        public void load(string filename)
        {
            int block = 0;

            System.IO.StreamReader f = new System.IO.StreamReader(filename);
            String line;

            while ((line = f.ReadLine()) != null)
            {
                if (line.StartsWith(";"))
                    continue;

                // The empty-line test comes first and resets the block to 0, so data after a blank
                // line is ignored until the next header. Headers are recognised with Contains, so
                // a bracketed token anywhere in a line switches the block. Header lines are never
                // parsed as data.
                if (line.Equals(""))
                {
                    block = 0;
                    continue;
                }
                else if (line.Contains("[CONTESTO]"))
                {
                    block = 1;
                    continue;
                }
                else if (line.Contains("[EDIFICIO]"))
                {
                    block = 2;
                    continue;
                }
                else if (line.Contains("[OPACHE-V]"))
                {
                    block = 3;
                    continue;
                }
                else if (line.Contains("[OPACHE-H]"))
                {
                    block = 4;
                    continue;
                }
                else if (line.Contains("[PONTI_TERMICI]"))
                {
                    block = 5;
                    continue;
                }
                else if (line.Contains("[ZONE]"))
                {
                    block = 6;
                    continue;
                }
                else if (line.Contains("[TRASPARENTI]"))
                {
                    block = 7;
                    continue;
                }
                else if (line.Contains("[OMBREGGIATURE]"))
                {
                    block = 8;
                    continue;
                }
                else if (line.Contains("[IMPIANTO]"))
                {
                    block = 9;
                    continue;
                }
                else if (line.Contains("[GESTIONE]"))
                {
                    block = 10;
                    continue;
                }
                else
                {
                    // Tabs are turned into spaces before eraseMultipleChar and the split on single
                    // spaces, so tab-separated fields are split as well.
                    line = line.Replace('\t', ' ');
                    line = line.eraseMultipleChar(' ');

                    string[] campi = line.Split(' ');

                    // A CONTESTO line must hold exactly a key and a value, for example COMUNE
                    // followed by a name to set Comune. Unknown keys are ignored.
                    if (block == 1 && campi.Length == 2)
                    {
                        if (campi[0].Equals("COMUNE"))
                            this.Comune = campi[1];
                        else if (campi[0].Equals("ZONA"))
                            this.Nome = campi[1];
                        else if (campi[0].Equals("TIPOLOGIA"))
                            this.Tipologia = campi[1];
                    }
                    else if (block == 2 && campi.Length == 8)
                    {
                        if (campi[0].Equals("SUP_UTILE"))
                            SupUtile = System.Convert.ToDouble(campi[1]);
                        else if (campi[0].Equals("SUP_LORDA"))
                            SupLorda = System.Convert.ToDouble(campi[1]);
                        else if (campi[0].Equals("VOLUME_NETTO"))
                            VolNetto = System.Convert.ToDouble(campi[1]);
                        else if (campi[0].Equals("VOLUME_LORDO"))
                            VolLordo = System.Convert.ToDouble(campi[1]);
                        else if (campi[0].Equals("SUP_INTERNA"))
                            SupInterna = System.Convert.ToDouble(campi[1]);
                        else if (campi[0].Equals("SUP_ESTERNA"))
                            SupEsterna = System.Convert.ToDouble(campi[1]);
                    }
                    else if (block == 3 && campi.Length == 8)
                    {
                        // An OPACHE-V line is read in this order: name, description, thickness, U,
                        // S, boundary, orientation, and a last value Ai. Ai, not field 4, is
                        // passed on as the element area.
                        string nome = campi[0], descrizione = campi[1];
                        double spess = System.Convert.ToDouble(campi[2]), U = System.Convert.ToDouble(campi[3]), S = System.Convert.ToDouble(campi[4]);
                        string confine = campi[5], orientamento = campi[6];
                        double Ai = System.Convert.ToDouble(campi[7]);
                        addElementoOpacoV(nome, descrizione, Ai, spess, U, orientamento, confine);
                    }
                    else if (block == 4 && campi.Length == 7)
                    {
                        // An OPACHE-H line has the same layout without the orientation, so the
                        // area value moves to field 6.
                        string nome = campi[0], descrizione = campi[1];
                        double spess = System.Convert.ToDouble(campi[2]), U = System.Convert.ToDouble(campi[3]), S = System.Convert.ToDouble(campi[4]);
                        string confine = campi[5];
                        double Ai = System.Convert.ToDouble(campi[6]);
                        addElementoOpacoH(nome, descrizione, Ai, spess, U, confine);
                    }
                    else if (block == 5 && campi.Length == 6)
                    {
                    }
                    else if (block == 6 && campi.Length == 4)
                    {
                        // A field 2 equal to CLI marks the zone as conditioned, and any other text
                        // means not conditioned. Field 3 goes through ToInt16, so a non-integer or
                        // out-of-range level throws.
                        string nome = campi[0], descrizione = campi[1];
                        bool climatizzata;
                        if (campi[2].Equals("CLI"))
                            climatizzata = true;
                        else
                            climatizzata = false;
                        int livello = System.Convert.ToInt16(campi[3]);
                        addZona(nome, descrizione, climatizzata, livello);
                    }
                    else if (block == 7 && campi.Length == 5)
                    {

                    }
                    else if (block == 8 && campi.Length == 5)
                    {

                    }
                }
            }

            f.Close();
        }
        
        /// <summary>
        /// Linear search by exact, case-sensitive name. Returns the first match, or null when there
        /// is none.
        /// </summary>
        public Zona getZona(string Nome)
        {
            foreach (Zona zo in this.zone)
            {
                if (zo.nome.Equals(Nome))
                    return zo;
            }
            return null;
        }

        /// <summary>
        /// Recomputes every coefficient from scratch, reusing J_sum as the accumulator for each
        /// group, so it can run again after the elements change. Vertical opaque elements are split
        /// by confine: ESTERNO goes to Hd_opachi and any other value to Hu. Horizontal ones are
        /// split on TERRENO between Hg and Hu.
        /// </summary>
        public void calculate()
        {
	        double J_sum;  // Coefficiente dispersione trasmissivo [W/K]


        // Coefficienti di dispersione trasmissivi

        // Componenti trasparenti    Htr_w
	        J_sum = 0;
	        foreach (ElementoDisperdente ei in elementi_trasparenti)
            {			
		        J_sum = J_sum + ei.S * ei.U * ei.dT;
            }
            Hd_trasp = J_sum;
	
	
        // Componenti opachi in contatto con ambiente esterno Htr_op
	        J_sum = 0;
	        foreach (ElementoDisperdente ei in elementi_opachi_verticali)
            {
                // The comparison is exact and case-sensitive, so a confine of esterno is routed to
                // Hu by the loop further down.
                if (ei.confine.Equals("ESTERNO"))
                    J_sum = J_sum + ei.S * ei.U * ei.dT;
            }
            Hd_opachi = J_sum;
	
        // Ponti termici Htr_pt
	        J_sum = 0;
	        Hd_pt = J_sum;
	
        // Componenti opachi in contatto con il terreno Htr_g
	        J_sum = 0;
	        foreach (ElementoDisperdente ei in elementi_opachi_orizzontali)
            {
                    if(ei.confine.Equals("TERRENO"))
                    J_sum = J_sum + ei.S * ei.U * ei.dT;
            }
            Hg = J_sum;

        // Componenti opachi in contatto con un ambiente non climatizzato : Htr_iu
	        J_sum = 0;
	        // These conditions are the complements of the ones above, so each opaque element lands
	        // in exactly one of Hd_opachi, Hg or Hu. For example, a horizontal element with any
	        // confine other than TERRENO, S=30, U=0.5 and dT=8 adds 120 to Hu.
	        foreach (ElementoDisperdente ei in elementi_opachi_orizzontali)
            {
                if (! ei.confine.Equals("TERRENO"))
                    J_sum = J_sum + ei.S * ei.U * ei.dT;
            }
	        foreach (ElementoDisperdente ei in elementi_opachi_verticali)
            {
                if (!ei.confine.Equals("ESTERNO"))
                    J_sum = J_sum + ei.S * ei.U * ei.dT;
            }
            Hu = J_sum;

        // Componenti opachi in contatto con un ambiente confinante Htr_ia
            Ha = 0;

        // Limiti
	        Htr_trasp = Hd_trasp;
	        // Each Htr_ value copies its Hd_ or H counterpart unchanged, and Htr is their sum. For
	        // example, 40 + 64 + 120 + 0 = 224.
	        Htr_opachi = Hd_opachi;
	        Htr_znc = Hu;
	        Htr_pt = Hd_pt;
	        Htr = Htr_trasp+Htr_opachi+Htr_znc+Htr_pt;

        }

        public void report(string filename)
        {

        }
    
        /// <summary>
        /// Writes a header line followed by bracketed sections, each preceded by a blank line
        /// because the section strings begin with a newline. ZONE and OPACHE lines join their
        /// fields with single spaces. The TRASMISSIONE rows print the coefficients left by the last
        /// calculate call, separated by tabs.
        /// </summary>
        public void save(string filename)
        {
            System.IO.StreamWriter f = new System.IO.StreamWriter(filename);
            f.WriteLine("TS11300-Tools");
            f.WriteLine("\n[CONTESTO]");
            f.WriteLine("Destinazione d'uso prevalente=");
            f.WriteLine("Tipologia=" + Tipologia);
            f.WriteLine("Numero di appartamenti=");
            f.WriteLine("Numero di piani riscaldati=");
            f.WriteLine("Numero di piani non riscaldati=");
            f.WriteLine("Comune=" + Comune);
            f.WriteLine("Provincia=");
            f.WriteLine("Zona climatica=");
            f.WriteLine("Temperatura esterna di progetto invernale[°C]=" + Te.ToString());
            f.WriteLine("Inizio periodo convenzionale di riscaldamento=15 ottobre");
            f.WriteLine("Fine periodo convenzionale di riscaldamento=15 aprile");
            f.WriteLine("Numero di giorni di attivazione=183");
            f.WriteLine("Numero di ore di attivazione[ore/gg]=24");

            f.WriteLine("\n[EDIFICIO]");

            f.WriteLine("\n[GESTIONE]");
                        
            f.WriteLine("\n[ZONE]");
            foreach (Zona zo in this.zone)
            {
                // climatizzata is written through bool.ToString, so it appears as True or False.
                f.WriteLine(zo.nome + " " + zo.descrizione + " " + zo.climatizzata.ToString() + " " + zo.livello.ToString());
            }

            f.WriteLine("\n[TRASPARENTI]");

            f.WriteLine("\n[OPACHE-V]");
            foreach (ElementoDisperdente edv in this.elementi_opachi_verticali)
            {
                f.WriteLine(edv.nome + " " + edv.descrizione + " " + edv.confine + " " + edv.orientamento + " " + edv.S.ToString());
            }

            f.WriteLine("\n[OPACHE-H]");
            foreach (ElementoDisperdente edh in this.elementi_opachi_orizzontali)
            {
                f.WriteLine(edh.nome + " " + edh.descrizione + " " + edh.confine + " " + edh.S.ToString());
            }

            f.WriteLine("\n[PONTI TERMICI]");

            f.WriteLine("\n[OMBREGGIAMENTI]");

            f.WriteLine("\n[IMPIANTO]");

            f.WriteLine("\n[TRASMISSIONE]");
            f.WriteLine("Componenti trasparenti=\t" + Hd_trasp.ToString() + "\t0\t0\t0\t" + Htr_trasp.ToString());
            f.WriteLine("Componenti opachi su esterno=\t" + Hd_opachi.ToString() + "\t0\t0\t0\t"+ Htr_opachi.ToString());
            f.WriteLine("Componenti opachi su zone non climatizzate=\t0\t0\t" + Hu.ToString() + "\t0\t" + Htr_znc.ToString());
            f.WriteLine("Ponti termici=\t" + Hd_pt.ToString() + "\t0\t0\t0\t" + Htr_pt.ToString());
            // TOTALI repeats the sums of the rows above. The first column holds the external
            // coefficients, the third Hu, and the last the total of the Htr_ values.
            f.WriteLine("TOTALI=\t" + (Hd_trasp + Hd_opachi + Hd_pt).ToString() + "\t0\t" + Hu.ToString() + "\t0\t" + (Htr_trasp + Htr_opachi + Htr_znc + Htr_pt).ToString());

            f.Close();
        }
 
    }

    /// <summary>
    /// Every value is static, so all instances and callers share the same fields; the constructor
    /// sets nothing.
    /// </summary>
    public class ImpiantoACS
    {
        public static double C = 0;
        public static double tu = 40;    // Temperatura utenza
        public static double tf = 10;    // Temperatura acqua fredda
        public static double tpu = 1.5;  // Persone per uso
        public static double tpr = 2;    // Persone per rinnovo
        public static double Qt=0;           // Fabbisogno giornaliero acs a tu
        public static double Qh=0;           // Fabbisogno annuale giornaliero acs a tu

        public ImpiantoACS()
        {

        }
    }
    
    /// <summary>
    /// Static lookups of the energy class and of the residential limit index, driven by the tables
    /// below.
    /// </summary>
    public class Dlg311
    {
        static double[] GG_zona = new double[] { 600, 601, 900, 901, 1400, 1401, 2100, 2101, 3000, 3001 };
        /// <summary>
        /// Row 0 holds the limits for S/V up to 0.2 and row 1 those for S/V from 0.9. Each row has
        /// ten columns, which getEpi_limiteResid addresses through getIndexGGZona.
        /// </summary>
        static double[,] Epil_resid = {
                    {8.5,8.5,12.8,12.8,21.3,21.3,34,34,46.8,46.8},      // S/V <= 0.2
                    {36,36,48,48,68,68,88,88,116,116}                    // S/V >= 0.9
                };

        /// <summary>
        /// Thresholds are tested in rising order with a strict less-than, so a value exactly on a
        /// boundary falls into the next class: 12.6 gives B. Anything from 62.9 up, including
        /// infinity, gives G. NaN fails every test and also gives G.
        /// </summary>
        public static string getClasse(double Ep)
        {
            if (Ep < 6.3) return "A+";
            if (Ep < 12.6) return "A";
            if (Ep < 18.9) return "B";
            if (Ep < 25.2) return "C";
            if (Ep < 31.5) return "D";
            if (Ep < 44) return "E";
            if (Ep < 62.9) return "F";
            return "G";
        }

        /// <summary>
        /// Maps degree days to an index from 1 to 9 using inclusive upper bounds, where 900+500 is
        /// 1400. For example, 1000 is above 900 and at most 1400, so it returns 4.
        /// </summary>
        public static int getIndexGGZona(double GG)
        {
            if (GG <= 600) return 1;
            if (GG <= 600 + 1) return 2;
            if (GG <= 900) return 3;
            if (GG <= 900 + 500) return 4;
            if (GG <= 900 + 500 + 1) return 5;
            if (GG <= 2100) return 6;
            if (GG <= 2100 + 1) return 7;
            if (GG <= 3000) return 8;
            return 9;
        }

        /// <summary>
        /// For indices 1 and 9 the column index-1 is used directly; otherwise columns index-1 and
        /// index are averaged. S/V then selects row 0 up to 0.2, row 1 from 0.9, and the mean of
        /// both in between. For example, GG 1000 gives index 4, so row 0 averages 12.8 and 21.3 to
        /// 17.05 and row 1 averages 48 and 68 to 58; at S/V 0.5 the result is 37.525.
        /// </summary>
        public static double getEpi_limiteResid(double GG,double SV)
        {
            double Epil_x_SV_0_2 = 0;
            double Epil_x_SV_0_9 = 0;
            int index = getIndexGGZona(GG);

            if (index==1 || index ==9)
            {
                Epil_x_SV_0_2 = Epil_resid[0, index - 1];
                Epil_x_SV_0_9 = Epil_resid[1, index - 1];
            }
            else
            {
                Epil_x_SV_0_2 = (Epil_resid[0, index-1] + Epil_resid[0, index]) / 2;
                Epil_x_SV_0_9 = (Epil_resid[1, index - 1] + Epil_resid[1, index]) / 2;
            }

            if (SV <= 0.2)
                return Epil_x_SV_0_2;
            else if (SV >= 0.9)
                return Epil_x_SV_0_9;
            else
                return (Epil_x_SV_0_2+ Epil_x_SV_0_9) / 2;
        }

        public double getGG()
        {
            return 100;
        }
        
    }

    /// <summary>
    /// lat, lng and t are static and shared by all callers, so setTime affects every later call of
    /// getGiornoGiulianeo and declinazioneSolare.
    /// </summary>
    public class Solare
    {
        /// <summary>
        /// Set once when the class is first used and not refreshed afterwards.
        /// </summary>
        public static DateTime t = DateTime.Now;
        public static double lat;
        public static double lng;               // Latitudine e longitudine
        public static double Ics = 1353; // W/m2 Costante solare

        public static void setLatLong(double vlat, double vlng)
        {
            lat = vlat;
            lng = vlng;
        }
        public static void setTime(DateTime vt)
        {
            t = vt;
        }

        public static DateTime getAlba()
        {
            return DateTime.Now;
        }
        public static DateTime getTramonto()
        {
            return DateTime.Now;
        }
                
        /// <summary>
        /// Day of year computed as 30 days per elapsed month plus a per-month correction. 1 March
        /// gives 30·2+1-1 = 60 and 31 December gives 330+31+4 = 365. The year is not read, so leap
        /// years get the same numbers.
        /// </summary>
        public static int getGiornoGiulianeo()
        {
            int G=0;
            int g = t.Day;    // Giorno del mese
            int m = t.Month;  // Mese

            switch (m)
            {
                case 1: G = 0; break;
                case 2: G = 1; break;
                case 3: G = -1; break;
                case 4: G = 0; break;
                case 5: G = 0; break;
                case 6: G = 1; break;
                case 7: G = 1; break;
                case 8: G = 2; break;
                case 9: G = 3; break;
                case 10: G = 3; break;
                case 11: G = 4; break;
                case 12: G = 4; break;
            }

            return 30 * (m - 1) + g + G;
        }

        /// <summary>
        /// Uses the day from getGiornoGiulianeo, so the result follows the shared t.
        /// </summary>
        public static double declinazioneSolare()
        {
            int g = getGiornoGiulianeo();
            double d = 23.45 * Math.Sin(360 * (284 + g) / 365 * Math.PI / 180);
            return d;
        }        
    }

    /// <summary>
    /// A manifold holding a list of circuits. calcola fills each circuit's flow, unit loss and
    /// head, totals Q and G, and sets each circuit's valve head so it balances against either the
    /// largest head or a given one.
    /// </summary>
    public class ImpiantoCollettore
    {
        public List<Circuito> circuiti = new List<Circuito>();
        public double Q;            // Potenza simultanea
        public double G;            // Portata
        public double H;            // Prevalenza idraulica

        /// <summary>
        /// Candidate inner diameters in ascending order, which calcD scans from the first entry.
        /// </summary>
        public double[] diametri_comm_interni = { 8, 10, 12, 13, 14, 16, 19, 25, 32, 39, 51, 72.1, 84.9, 103 };

        public ImpiantoCollettore()
        {
        }

        public void clear()
        {
            circuiti.Clear();
        }

        public Circuito addCircuitoRadiatore(double Q, double L, double d)
        {
            Circuito c = new Circuito(circuito.radiatore, Q, L, d);
            circuiti.Add(c);
            return c;
        }

        /// <summary>
        /// Stores the extra floor-panel data S, Interasse, di, Rt and Rs that calcola passes on to
        /// PannelloRadiante; La is kept as L.
        /// </summary>
        public Circuito addCircuitoPannelloRadiante(double Q, double La, double d, double S, double Interasse, double di, double Rt, double Rs)
        {
            Circuito ci = new Circuito(circuito.pannello_radiante, Q, La, d);
            ci.S = S;
            ci.Interasse = Interasse;
            ci.di = di;
            ci.Rt = Rt; ci.Rs = Rs;
            circuiti.Add(ci);
            return ci;
        }

        public enum circuito {radiatore, pannello_radiante};
        public enum rugosità { bassa, media, alta };

        /// <summary>
        /// Holds per-circuit inputs and results. Hloc starts at 0 because the constructor does not
        /// set it, so callers set it before calcola when local losses apply. Ta and Ts both default
        /// to 20.
        /// </summary>
        public class Circuito
        {
            public circuito tipo;
            public double Ta=20, Ts=20;
            public double Q;       // W  Potenza termica
            public double L;       // m  Lunghezza del circuito
            public double d;       // mm Diametro nominale interno del tubo
            public double G;       // Portata
            public double r;       // Perdita di carico unitaria
            public double Hloc;    // mmH2O
            public double Hvalv;   // mmH2O
            public double H;       // Prevalenza ( r * L + Hloc + Hsval)
            public double S;       // mq Superficie
            public double Interasse;  // mq Interasse
            public double di;         // m Diametro nominale dell'anima
            public double Rt;         // Circuito
            public double Rs;         // Resistenza termica testa
            public int index;
            
            public Circuito(ImpiantoCollettore.circuito tipo,double Q, double L, double d)
            {
                this.tipo = tipo;
                this.Q = Q;
                this.L = L;
                this.d = d;
            }
        }

        public static double calcV(double G, double diametro)
        {
            return 1.112 * G / (Math.PI * diametro * diametro);
        }

        /// <summary>
        /// Evaluates a power law in flow and diameter, with coefficients chosen by roughness. For
        /// bassa the loss grows with G^1.75 and falls with D^-4.75; for media it uses G^1.87 and
        /// D^-5.01. alta matches no case and yields 0. Viscosity and density come from H2O.vc and
        /// H2O.ro at temperature t, and the result is divided by 100. Doubling G multiplies the
        /// bassa loss by about 3.36.
        /// </summary>
        public static double pdC(rugosità rg,double t,double D, double G)       // Perdita di carico
        {
            double rm = 0;
            double vc = H2O.vc(t);
            double ro = H2O.ro(t);
            switch (rg)
            {
                case rugosità.bassa: rm = 14.7 * Math.Pow(vc, 0.25) * ro * Math.Pow(G, 1.75) * Math.Pow(D, -4.75); break;
                case rugosità.media: rm = 3.3 * Math.Pow(vc, 0.13) * ro * Math.Pow(G, 1.87) * Math.Pow(D, -5.01); break;
            }
            rm /= 100;      // Per metro
            return rm;
        }

        /// <summary>
        /// Walks the diameter list from the first entry. It stops at the first diameter whose loss
        /// exceeds r by at most eps (1), or at the last entry if none does. Since larger diameters
        /// give smaller losses, this picks the smallest listed size that meets the target within
        /// the tolerance. An empty list throws on the first access.
        /// </summary>
        public double calcD(rugosità rg, double t, double r, double G, double[] di)
        {
            double eps = 1;
            int index = 1;

            double e = pdC(rg, t, di[index - 1], G)-r;

            while (e > eps && index < di.Length)
            {
                index++;
                e = pdC(rg, t, di[index - 1], G) - r;
            }
            return di[index - 1];
        }

        /// <summary>
        /// For radiators, Tm - Tr is the temperature drop used for the flow: Q 1163 with a drop of
        /// 10 gives G = 1163/1.163/10 = 100. After all circuits are processed, each gets Hvalv =
        /// Hmax - H, so the circuit with the largest head gets 0 and the others get the difference.
        /// The manifold's H becomes Hmax.
        /// </summary>
        public void calcola(double Tm, double Tr)
        {
            Q = G = 0;

            double Hmax = 0;
            foreach (Circuito ci in circuiti)
            {
                ci.Hvalv = 0;        // Inizializzazione valvole
                if (ci.tipo == circuito.radiatore)
                {
                    ci.G = ci.Q / 1.163 / (Tm - Tr);
                    ci.r = pdC(rugosità.bassa, (Tm + Tr) / 2, ci.d, ci.G);
                    ci.H = ci.r * ci.L + ci.Hloc;
                }
                else if (ci.tipo == circuito.pannello_radiante)
                {
                    // The head of a floor circuit adds the loss over the supply length L at
                    // diameter d and the loss over the coil length S/Interasse at diameter di. r
                    // is then the head per total metre, taken before Hloc is added.
                    ci.G = PannelloRadiante.calcG(ci.Q, ci.S, Tm - Tr, ci.Rt, ci.Rs, ci.Ta, ci.Ts);
                    ci.H = PannelloRadiante.calcPdC(ci.L, rugosità.bassa, (Tm + Tr) / 2, ci.d, ci.G);
                    ci.H += PannelloRadiante.calcPdC(ci.S / ci.Interasse, rugosità.bassa, (Tm + Tr) / 2, ci.di, ci.G);
                    ci.r = ci.H / (ci.L + ci.S / ci.Interasse);
                    ci.H += ci.Hloc;
                }
                if (ci.H > Hmax)
                    Hmax = ci.H;

                Q += ci.Q;
                G += ci.G;
            }
            foreach (Circuito ci in circuiti)
                ci.Hvalv = Hmax - ci.H;

            H = Hmax;
        }

        /// <summary>
        /// Fixes the available head Dh and derives a diameter for each circuit instead of a head. r
        /// is Dh spread over L, and calcD looks for a diameter whose loss is close to r minus
        /// Hloc/L. Every circuit uses the 1.16 constant here. Because r·L equals Dh, H comes out as
        /// Dh + Hloc, and Hvalv is Dh - H rounded to a whole number.
        /// </summary>
        public void calcola(double Tm, double Tr,double Dh)
        {
            Q = G = 0;
            H = Dh;
            foreach (Circuito ci in circuiti)
            {
                ci.Hvalv = 0;        // Inizializzazione valvole

                // Portata
                ci.G = ci.Q / 1.16 / (Tm - Tr);

                // Perdita di carico unitaria
                ci.r = Dh / ci.L;

                // Diametro vero
                ci.d = calcD(rugosità.bassa, (Tm + Tr) / 2, ci.r-ci.Hloc/ci.L,ci.G, diametri_comm_interni);
                
                // Prevalenza reale
                ci.H = ci.r * ci.L + ci.Hloc;

                Q += ci.Q;
                G += ci.G;
            }
            foreach (Circuito ci in circuiti)
                ci.Hvalv = Math.Round(Dh - ci.H,0);
        }
    }

    /// <summary>
    /// Static formulas for radiant floor panels. calcQ multiplies area and temperature difference
    /// by the factors from calcB, calcFp, calcFi, calcFm and calcFd, and calcInterasse reuses the
    /// same factors to pick a spacing.
    /// </summary>
    public class PannelloRadiante
    {
        /*
         * Sd      Spessore sottofondo
         * lm      Conducibilità termica del sottofondo
         * sis     Spessore isolante
         * lis     Conducibilità termica di isolante
         * Rs1     Resistenza termica del rivestimento del soffitto
         * sin     Spessore intonaco
         * lin     Conduttività termica dell’intonaco
        */
        public static double calcRs(double sd,double lm,double sis,double lis,double Rs1,double sin,double lin)
        {
            // Series resistance: each layer adds thickness over conductivity, plus Rs1 and the
            // surface term 1/5.9 ≈ 0.17. A zero conductivity makes its term infinite.
            double a = 5.9;     // W/m2°C  superiore
            return sd / lm + sis / lis + Rs1 + sin / lin + 1 / a;      // m^2K / W
        }

        /*
         * Fattore connesso con la temperatura superficiale.
         * Per le temperature usuali si può considerare: 
         * B = 6,7 
         */
        public static double calcB()
        {
            return 6.7;
        }

        /*
         * lm        Interasse
         * Rp        Resistenza termica unitaria dello strato di isolamento
         * Fp        Fattore di percorso
         */
        public static double calcFp(double lm,double Rp)
        {
            // With lm = 1 and Rp = 0 the numerator equals the denominator, so Fp is 1. A larger Rp
            // or a smaller lm enlarges the denominator and lowers Fp below 1.
            double a = 10.8;         // W/m2 °C wh
            double l1 = 0.045;
            double l2 = 1d;
            return (1/a + l1/l2) / (1/a + l1/lm + Rp);
        }

        /*
         * Fattore correttivo dell’effetto dell’interasse dei tubi
         */
        public static double calcFi(double Interasse,double Rp)
        {
            // Spacings above 0.375 are clamped to 0.375, and the result is scaled by
            // 0.375/Interasse; for example, 0.5 gives C1 = 0.75. C2 comes from the four-point
            // table over Rp. The exponent 1 - Interasse/0.075 is 0 at 0.075, where Fi equals C1,
            // and -4 at the clamp.
            double C1;              // Maggiorazione per scarsa densità dello serpegiare
            // Rp <= 0.2 m2K/W
            // Interasse <= 0.375m

            if (Interasse > 0.375)  // Corregge la maggiorazione per tenere conto di un incremento con funzione lineare
            {
                C1 = 0.375 / Interasse;
                Interasse = 0.375;
            }
            else
                C1 = 1;

            ExtMath.Interpolazione ip = new ExtMath.Interpolazione(new double[] { 0, 0.05, 0.1, 0.15 }, new double[] { 1.23, 1.188, 1.156, 1.134 });
            double C2 = ip.interpolaLIN(Rp);         // effetto della resistenza dello isolante

            double x1 = 1 - Interasse / 0.075;

            return Math.Pow(C2, x1) * C1;
        }

        /*
         * sm  Spessore dello strato di isolamento
         * Rp  Resistenza termica dello strato di isolamento
         * Fm  Coefficiente di influenza dello strato isolante
         */
        public static double calcFm(double Interasse,double Rp,double sm)
        {
            ExtMath.Interpolazione ip = new ExtMath.Interpolazione(new double[] { 0.05, 0.075, 0.1, 0.15, 0.2, 0.225, 0.3, 0.375 },
                                                   new double[] { 0, 0.05, 0.1, 0.15 },
                                                   new double[,] { { 1.069,  1.056, 1.043,  1.037 },
                                                                   { 1.066,  1.053, 1.041,  1.035 },
                                                                   { 1.063,  1.05,  1.039,  1.0335 },
                                                                   { 1.057,  1.046, 1.035,  1.0305 },
                                                                   { 1.051,  1.041, 1.0315, 1.0275 },
                                                                   { 1.048,  1.038, 1.0295, 1.026 },
                                                                   { 1.0395, 1.031, 1.024,  1.021 },
                                                                   { 1.03,   1.024, 1.018,  1.016 } });
            // The result depends only on sm, which calcQ passes in metres. sm = 0.045 gives 1, and
            // sm = 0.035 gives exponent 1 and therefore 1.046.
            double Fm = 1.046;
            double a = 100 * (0.045 - sm);

            return Math.Pow(Fm, a);
        }

        /*
         * Fattore di influenza dello spessore dello strato protettivo massetto.
         */
        public static double calcFd(double Interasse, double Rp, double de)
        {
            // Depends only on de in metres. 0.020 gives 1, and each further 4 mm multiplies the
            // result by 1.04, since 250·0.004 = 1.
            double Fd = 1.04;
            double a = 250 * (de - 0.020);

            return Math.Pow(Fd, a);
        }

        /// <summary>
        /// Logarithmic mean of the differences between te and Ta and between tu and Ta. For
        /// example, te 40, tu 30 and Ta 20 give 10/ln 2 ≈ 14.43. te or tu equal to Ta makes the
        /// logarithm argument infinite or zero.
        /// </summary>
        public static double calcDT(double te,double tu, double Ta)
        {
            return (te - tu) / Math.Log((te - Ta) / (tu - Ta));
        }

        /// <summary>
        /// Bisects between Ta and te for the outlet temperature whose log-mean difference equals
        /// dT. If the midpoint's log mean is below dT the lower bound moves up; otherwise the upper
        /// bound moves down. It stops when the bracket width relative to ta falls below 0.2%, and
        /// returns 0 after more than 1000 iterations.
        /// </summary>
        public static double calcTu (double dT, double Ta, double te)
        {
            int Maxiter = 0;
            double ta = Ta;
            double tz = te;
            double T;

            double deflog = (te - ta) / (Math.Log((te - Ta) / (ta - Ta)));
            while(Math.Abs(tz-ta)/ta>0.002)
            {
                if (Maxiter > 1000)
                {
                    return 0;
                }

                T = (ta + tz) / 2;
                deflog = (te - T) / (Math.Log((te - Ta) / (T - Ta)));
                
                if ((deflog - dT) < 0)
                {
                    ta = T;
                }

                if ((deflog - dT) >= 0)
                {
                    tz = T;
                }
                Maxiter++;
            }

            return (ta + tz) / 2;
        }

        /// <summary>
        /// The surface temperature rises above the room Ta by (Q/S / 8.92) to the power 1/1.1. For
        /// example, 89.2 per square metre gives 10^0.909 ≈ 8.1 degrees above Ta.
        /// </summary>
        public static double calcTp(double Q, double S, double Ta)
        {
            double sq = Q / S;
            return Ta + Math.Pow(sq / 8.92, 0.9090909090909091);
        }

        // Lunghezza del tubo
        public static double calcL(double La, double S, double Interasse)
        {
            return La + S / Interasse;
        }

        /// <summary>
        /// Multiplies the unit loss from ImpiantoCollettore.pdC by the length L, then adds g, which
        /// is 0.
        /// </summary>
        public static double calcPdC(double L, ImpiantoCollettore.rugosità rg, double t, double di, double G)  // Perdita di carico
        {
            double J = ImpiantoCollettore.pdC(rg, t, di, G) * L;
            double g = 0;          // Ossigenazione
            return J + g;
        }

        /// <summary>
        /// sm and de arrive in millimetres and are divided by 1000 before calcFm and calcFd. lm
        /// goes to calcFp and Interasse to calcFi.
        /// </summary>
        public static double calcQ(double S, double Interasse, double lm, double Rp, double sm, double de, double dT)
        {
            double B = calcB();
            double Fp = calcFp(lm, Rp);
            double Fi = calcFi(Interasse,Rp);
            double Fm = calcFm(Interasse, Rp, sm / 1000);
            double Fd = calcFd(Interasse, Rp, de / 1000);
            return S * dT * B * Fp * Fi * Fm * Fd;
        }

        /// <summary>
        /// Tries the spacings in array order. It returns the first one, as {spacing, Dt}, whose
        /// required difference Q/(S·B·factors) is at most 10, and null when none qualifies. Callers
        /// should order the array by preference and check the result for null.
        /// </summary>
        public static double[] calcInterasse(double [] Interassi,double Q, double S, double lm, double Rp, double sm, double de)
        {
            double B = calcB();
            double Fp = calcFp(lm, Rp);
            for (int i = 1; i <= Interassi.Length; i++)
            {
                double Fi = calcFi(Interassi[i - 1], Rp);
                double Fm = calcFm(Interassi[i - 1], Rp, sm / 1000);
                double Fd = calcFd(Interassi[i - 1], Rp, de / 1000);
                double d = Fp * Fi * Fm * Fd;
                double Dt = Q / (S * B * d);
                if (Dt <= 10)
                    return new double[] { Interassi[i - 1], Dt };
            }
            return null;
        }

        /*
         * Rt    Resistenza termica del circuito
         * iRs   Resistenza termica della testa
         * Ta    Temperatura del locale
         * Ts    Temperatura del sottopavimento
         */
        public static double calcG(double Q, double S, double dT, double Rt, double Rs, double Ta,double Ts)
        {
            // The base flow Q/(dT·1.16) is raised by the factor 1 + 1/10.8 + Rt/Rs + S·(Ta -
            // Ts)/(Q·Rs). With the Circuito defaults Ta = Ts = 20 the last term is 0. For example,
            // Q 1160, dT 5 and Rt/Rs 0.5 give 200·1.5926 ≈ 318.5.
            double wh = 10.8;
            double G1 = Q / (dT * 1.16);

            double secondo = 1 / wh + Rt / Rs;
            double terzo = S * (Ta - Ts) / (Q * Rs);
            double G = G1 * (1 + secondo + terzo);
            return G;
        }

        /// <summary>
        /// The inverse of the base flow in calcG: G 200 with dT 5 gives 1160.
        /// </summary>
        public static double calcQt(double G, double dT)
        {
            return dT * G * 1.16;
        }

        /*
         * Funzioni per convertire stringhe
         */

        public static double getQ(string sQ5, string sQ10, double Tm, double dT)
        {
            // Both strings must carry five '#'-separated values, one per temperature in t; empty
            // input or any other count returns 0. For dT from 5 to 10, each point is the Q5 value
            // minus the Q10 value scaled by (dT-5)/5, so dT 7.5 subtracts half of Q10. Outside
            // that range every point is 0. The result is interpolated at Tm with interpolaLIN.
            double[] t = {35, 37.5, 40, 42.5, 45 };

            if (sQ5.Equals("") || sQ10.Equals(""))
                return 0;
            
            string[] campiQ5 = sQ5.Split('#');
            string[] campiQ10 = sQ10.Split('#');

            if (campiQ5.Length != t.Length || campiQ10.Length != t.Length)
                return 0;

            double[] q = new double[campiQ5.Length];
            for (int i = 1; i <= campiQ5.Length; i++)
            {
                if (dT >= 5 && dT <= 10)
                {
                    q[i - 1] = System.Convert.ToDouble(campiQ5[i - 1]) - System.Convert.ToDouble(campiQ10[i - 1]) * (dT - 5) / 5;
                }
                else if (dT < 5)
                {
                    q[i - 1] = 0;
                }
                else if (dT > 10)
                {
                    q[i - 1] = 0;
                }
            }

            ExtMath.Interpolazione interpol = new ExtMath.Interpolazione(t, q);
            return interpol.interpolaLIN(Tm);
        }
    }
}
