/*
 * Supplies the lookup tables and formulas for the fee of an engineering service, computed as V * G
 * * Q * P. A caller narrows category, then functional destination, then work through chained
 * lookups. getDestinazione maps a category name to its destinations, getOpera maps a destination
 * to work descriptions, and getGradoComplessità reads G from a description. Q comes from
 * getPercentualeParziale, using the category's position in _Categorie or the amount bands for the
 * two accounting services, and calcP and calcMaxPercSpese derive values from the amount V alone.
 * All state is static: arrays and dictionaries filled when the class is first used and only read
 * afterwards.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Tabelle del D.M. 17/06/2016 (corrispettivi dei servizi di ingegneria e architettura):
    /// categorie, destinazioni funzionali e opere con il grado di complessità G (tavola Z-1), parametri
    /// Q delle prestazioni (tavola Z-2), parametro base P e spese massime. Il compenso di una
    /// prestazione è V * G * Q * P, con V importo delle opere.
    /// </summary>
    public static class CompensiDM17
    {
        /// <summary>
        /// The order matters. Each name's index, 0 to 7, is the number stored in the second column
        /// of destinazioni and the position read from every eight-value array in Q, so inserting or
        /// moving an entry breaks both links.
        /// </summary>
        public static string[] _Categorie = new string[]
        {
            "Edilizia",
            "Strutture",
            "Impianti",
            "Infrastrutture per la mobilità",
            "Idraulica",
            "Tecnologie della informazione e della comunicazione",
            "Paesaggio, ambiente, naturalizzazione, agroalimentare, zootecnica ruralità, foreste",
            "Territorio e urbanistica"
        };

        // destinazione funzionale e indice (da 0) della sua categoria in _Categorie
        private static object[,] destinazioni = new object[,]
        {
            { "Insediamenti produttivi agricoltura-industria-artigianato", 0 },
            { "Industria alberghiera, turismo e commercio e servizi per la mobilità", 0 },
            { "Residenza", 0 },
            { "Sanità, istruzione, ricerca", 0 },
            { "Cultura, vita sociale, sport, culto", 0 },
            { "Sedi amministrative, giudiziarie, delle forze dell'ordine", 0 },
            { "Arredi, forniture, aree esterne pertinenziali allestite", 0 },
            { "Edifici e manufatti esistenti", 0 },
            { "Strutture, opere infrastrutturali puntuali, non soggette ad azioni sismiche", 1 },
            { "Strutture, opere infrastrutturali puntuali", 1 },
            { "Strutture speciali", 1 },
            { "Impianti meccanici a fluido a servizio delle costruzioni", 2 },
            { "Impianti elettrici e speciali a servizio delle costruzioni", 2 },
            { "Impianti industriali, impianti pilota e di depurazione con ridotte problematiche tecniche, discariche inerti", 2 },
            { "Impianti industriali, impianti pilota e di depurazione complessi, discariche con trattamenti e termovalorizzatori", 2 },
            { "Opere elettriche per reti di trasmissione e distribuzione energia e segnali, laboratori con ridotta problematicità tecnica", 2 },
            { "Impianti per la produzione di energia, laboratori complessi", 2 },
            { "Manutenzione", 3 },
            { "Viabilità ordinaria", 3 },
            { "Viabilità speciale", 3 },
            { "Navigazione", 4 },
            { "Opere di bonifica e derivazioni", 4 },
            { "Acquedotti e fognature", 4 },
            { "Sistemi informativi", 5 },
            { "Sistemi e reti di telecomunicazione", 5 },
            { "Sistemi elettronici ed automazione", 5 },
            { "Interventi di sistemazione naturalistica o paesaggistica", 6 },
            { "Interventi del verde e opere per attività ricreativa o sportiva", 6 },
            { "Interventi recupero, riqualificazione ambientale", 6 },
            { "Interventi di sfruttamento di cave e torbiere", 6 },
            { "Interventi di miglioramento e qualificazione della filiera forestale", 6 },
            { "Interventi di miglioramento fondiario agrario e rurale, interventi di pianificazione alimentare", 6 },
            { "Interventi per la valorizzazione e la tutela del territorio", 7 },
            { "Piani attuativi e di recupero", 7 },
            { "Pianificazione generale e di settore", 7 }
        };

        /// <summary>
        /// Built by copying column 0 of destinazioni, so its indices equal that table's rows and
        /// the numbers in the third column of _Opere. Static fields start in textual order, so this
        /// line must stay below destinazioni: placed above it, getColonna would receive null.
        /// </summary>
        public static string[] _Destinazioni = getColonna(destinazioni, 0);

        /// <summary>
        /// opere: ID, identificazione, destinazione funzionale (indice in _Destinazioni, da 0) e grado di complessità G
        /// </summary>
        public static string[,] _Opere = new string[,]
        {
            { "E.01", "Edifici rurali per l'attività agricola con corredi tecnici di tipo semplice, edifici industriali o artigianali di importanza costruttiva corrente", "0", "0.65" },
            { "E.02", "Edifici rurali per l'attività agricola con corredi tecnici di tipo complesso, edifici industriali o artigianali con organizzazione e corredi tecnici di tipo complesso", "0", "0.95" },
            { "E.03", "Ostelli, pensioni, case albergo, ristoranti, motel e stazioni di servizio, negozi, mercati coperti di tipo semplice", "1", "0.95" },
            { "E.04", "Alberghi, villaggi turistici, mercati e centri commerciali complessi", "1", "1.20" },
            { "E.05", "Edifici, pertinenze, autorimesse semplici, senza particolari esigenze tecniche, edifici provvisori di modesta importanza", "2", "0.65" },
            { "E.06", "Edilizia residenziale privata e pubblica di tipo corrente", "2", "0.95" },
            { "E.07", "Edifici residenziali di tipo pregiato", "2", "1.20" },
            { "E.08", "Sedi sanitarie di base, asili nido, scuole materne, elementari e secondarie di dimensione corrente, case di riposo", "3", "0.95" },
            { "E.09", "Scuole secondarie e istituti superiori di grandi dimensioni, case di cura", "3", "1.15" },
            { "E.10", "Poliambulatori, ospedali, istituti di ricerca, centri di riabilitazione, poli scolastici, università", "3", "1.20" },
            { "E.11", "Padiglioni provvisori per esposizioni, opere cimiteriali di tipo normale, case parrocchiali, oratori, stabilimenti balneari, attrezzature per lo sport all'aperto di tipo semplice", "4", "0.95" },
            { "E.12", "Attrezzature per lo sport all'aperto di tipo complesso, palestre e piscine coperte", "4", "1.15" },
            { "E.13", "Biblioteche, cinema, teatri, musei, centri culturali e congressuali, opere cimiteriali monumentali, palazzetti dello sport, stadi, chiese", "4", "1.20" },
            { "E.14", "Edifici provvisori di modesta importanza a servizio di caserme", "5", "0.65" },
            { "E.15", "Caserme con corredi tecnici di importanza corrente", "5", "0.95" },
            { "E.16", "Sedi ed uffici di società, enti e amministrazioni, tribunali, penitenziari, caserme con corredi tecnici di importanza maggiore", "5", "1.20" },
            { "E.17", "Verde ed opere di arredo urbano improntate a grande semplicità, campeggi e simili", "6", "0.65" },
            { "E.18", "Arredamenti con elementi acquistati dal mercato, giardini, parchi gioco, piazze e spazi pubblici all'aperto", "6", "0.95" },
            { "E.19", "Arredamenti con elementi singolari, parchi urbani, giardini e piazze storiche, riqualificazione paesaggistica di aree urbane", "6", "1.20" },
            { "E.20", "Manutenzione straordinaria, ristrutturazione, riqualificazione di edifici e manufatti esistenti", "7", "0.95" },
            { "E.21", "Manutenzione straordinaria, ristrutturazione, riqualificazione di edifici e manufatti di interesse storico artistico non soggetti a tutela", "7", "1.20" },
            { "E.22", "Manutenzione, restauro, risanamento conservativo, riqualificazione di edifici e manufatti di interesse storico artistico soggetti a tutela", "7", "1.55" },
            { "S.01", "Strutture in cemento armato non soggette ad azioni sismiche, riparazione o intervento locale, strutture provvisionali di durata inferiore a due anni", "8", "0.70" },
            { "S.02", "Strutture in muratura, legno, metallo non soggette ad azioni sismiche, riparazione o intervento locale", "8", "0.50" },
            { "S.03", "Strutture in cemento armato e verifiche strutturali relative, strutture provvisionali di durata superiore a due anni", "9", "0.95" },
            { "S.04", "Strutture in muratura, legno, metallo, consolidamento di fondazioni, ponti, paratie e tiranti, consolidamento di pendii di tipo corrente", "9", "0.90" },
            { "S.05", "Dighe, conche, elevatori, opere di ritenuta e di difesa, gallerie, opere sotterranee e subacquee, fondazioni speciali", "10", "1.05" },
            { "S.06", "Opere strutturali di notevole importanza costruttiva e richiedenti calcolazioni particolari", "10", "1.15" },
            { "IA.01", "Impianti idrici, sanitari, di fognatura domestica, reti di combustibili e gas medicali, impianti e reti antincendio", "11", "0.75" },
            { "IA.02", "Impianti di riscaldamento, raffrescamento, climatizzazione, trattamento dell'aria, solare termico", "11", "0.85" },
            { "IA.03", "Impianti elettrici, di illuminazione, telefonici, di rivelazione incendi, fotovoltaici di edifici di importanza corrente", "12", "1.15" },
            { "IA.04", "Impianti elettrici, di illuminazione, telefonici, di sicurezza, fotovoltaici di edifici complessi, cablaggi strutturati, fibra ottica", "12", "1.30" },
            { "IB.04", "Depositi e discariche senza trattamento dei rifiuti", "13", "0.55" },
            { "IB.05", "Impianti per le industrie molitorie, cartarie, alimentari, tessili, del legno, del cuoio e simili", "13", "0.70" },
            { "IB.06", "Impianti dell'industria chimica, siderurgici, officine meccaniche, termovalorizzatori e trattamento dei rifiuti", "14", "0.70" },
            { "IB.07", "Impianti della classe IB.06 di carattere complesso", "14", "0.75" },
            { "IB.08", "Linee e reti per trasmissione e distribuzione di energia elettrica, telegrafia, telefonia", "15", "0.50" },
            { "IB.09", "Centrali idroelettriche ordinarie, stazioni di trasformazione e conversione, impianti di trazione elettrica", "15", "0.60" },
            { "IB.10", "Impianti termoelettrici, dell'elettrochimica e dell'elettrometallurgia, laboratori con ridotta problematicità tecnica", "16", "0.75" },
            { "IB.11", "Campi fotovoltaici, parchi eolici", "16", "0.90" },
            { "IB.12", "Micro centrali idroelettriche, impianti termoelettrici e dell'elettrochimica complessi", "16", "1.00" },
            { "V.01", "Interventi di manutenzione su viabilità ordinaria", "17", "0.40" },
            { "V.02", "Strade, linee tramviarie, ferrovie di tipo ordinario, piste ciclabili", "18", "0.45" },
            { "V.03", "Strade, linee tramviarie, ferrovie con particolari difficoltà di studio, impianti teleferici e funicolari, piste aeroportuali", "19", "0.75" },
            { "D.01", "Opere di navigazione interna e portuali", "20", "0.65" },
            { "D.02", "Bonifiche ed irrigazioni a deflusso naturale, sistemazione di corsi d'acqua e di bacini montani", "21", "0.45" },
            { "D.03", "Bonifiche ed irrigazioni con sollevamento meccanico, derivazioni d'acqua per forza motrice e produzione di energia elettrica", "21", "0.55" },
            { "D.04", "Acquedotti, fognature urbane, condotte subacquee, metanodotti e gasdotti improntati a grande semplicità", "22", "0.65" },
            { "D.05", "Acquedotti, fognature urbane, condotte subacquee, metanodotti e gasdotti con problemi tecnici di tipo speciale", "22", "0.80" },
            { "T.01", "Sistemi informativi, gestione documentale, data center", "23", "0.95" },
            { "T.02", "Reti locali e geografiche, cablaggi strutturati, videosorveglianza, reti wireless", "24", "0.70" },
            { "T.03", "Elettronica industriale, sistemi a controllo numerico, automazione, robotica", "25", "1.20" },
            { "P.01", "Sistemazione di ecosistemi naturali o naturalizzati, aree naturali protette", "26", "0.85" },
            { "P.02", "Opere a verde su piccola o grande scala", "27", "0.85" },
            { "P.03", "Riqualificazione e risanamento di ambiti naturali, rurali, forestali o urbani", "28", "0.85" },
            { "P.04", "Utilizzazione di bacini estrattivi a parete o a fossa", "29", "0.85" },
            { "P.05", "Infrastrutture e sistemi per la filiera del legno", "30", "0.85" },
            { "P.06", "Infrastrutture per il miglioramento fondiario agrario e rurale", "31", "0.85" },
            { "U.01", "Interventi per la valorizzazione e la tutela del territorio", "32", "0.90" },
            { "U.02", "Piani attuativi e di recupero", "33", "0.95" },
            { "U.03", "Strumenti di pianificazione generale e di settore", "34", "1.00" }
        };

        // parametri Q delle prestazioni per categoria: Edilizia, Strutture, Impianti, Mobilità,
        // Idraulica, Tecnologie, Paesaggio, Territorio
        private static Dictionary<string, double[]> Q = new Dictionary<string, double[]>
        {
            { "QaI01", q(0.045) }, { "QaI02", q(0.090) }, { "QaI03", q(0.045) },
            { "QaII01", q(0.040) }, { "QaII02", q(0.080) }, { "QaII03", q(0.040) },
            { "QaIII01", q(0.040) }, { "QaIII02", q(0.040) }, { "QaIII03", q(0.040) },
            { "QaIV01", q(0.050) },
            { "QbI01", new double[] { 0.09, 0.07, 0.07, 0.08, 0.09, 0.08, 0.07, 0.09 } },
            { "QbI02", q(0.010) }, { "QbI03", q(0.020) }, { "QbI04", q(0.030) }, { "QbI05", q(0.010) },
            { "QbI06", q(0.060) }, { "QbI07", q(0.030) }, { "QbI08", q(0.030) }, { "QbI09", q(0.030) },
            { "QbI10", q(0.015) }, { "QbI11", q(0.039) }, { "QbI12", q(0.020) }, { "QbI13", q(0.010) },
            { "QbI14", q(0.010) }, { "QbI15", q(0.005) }, { "QbI16", q(0.010) }, { "QbI17", q(0.010) },
            { "QbI18", q(0.020) }, { "QbI19", q(0.010) }, { "QbI20", q(0.010) },
            { "QbII01", new double[] { 0.23, 0.18, 0.16, 0.22, 0.23, 0.18, 0.23, 0.23 } },
            { "QbII02", q(0.040) }, { "QbII03", q(0.010) }, { "QbII04", q(0.040) },
            { "QbII05", new double[] { 0.07, 0.04, 0.05, 0.05, 0.05, 0.05, 0.05, 0.05 } },
            { "QbII06", q(0.030) }, { "QbII07", q(0.020) }, { "QbII08", q(0.030) }, { "QbII09", q(0.060) },
            { "QbII10", q(0.030) }, { "QbII11", q(0.030) }, { "QbII12", q(0.030) }, { "QbII13", q(0.064) },
            { "QbII14", q(0.090) }, { "QbII15", q(0.120) }, { "QbII16", q(0.180) }, { "QbII17", q(0.050) },
            { "QbII18", q(0.060) }, { "QbII19", q(0.020) }, { "QbII20", q(0.020) }, { "QbII21", q(0.030) },
            { "QbII22", q(0.020) }, { "QbII23", q(0.010) }, { "QbII24", q(0.100) }, { "QbII25", q(0.015) },
            { "QbII26", q(0.010) }, { "QbII27", q(0.010) },
            { "QbIII01", new double[] { 0.07, 0.12, 0.15, 0.04, 0.07, 0.07, 0.07, 0.07 } },
            { "QbIII02", new double[] { 0.13, 0.13, 0.05, 0.08, 0.05, 0.05, 0.05, 0.05 } },
            { "QbIII03", new double[] { 0.04, 0.03, 0.05, 0.04, 0.04, 0.04, 0.04, 0.04 } },
            { "QbIII04", new double[] { 0.02, 0.01, 0.02, 0.03, 0.03, 0.02, 0.02, 0.02 } },
            { "QbIII05", new double[] { 0.02, 0.025, 0.03, 0.02, 0.03, 0.02, 0.02, 0.02 } },
            { "QbIII06", q(0.030) }, { "QbIII07", q(0.100) }, { "QbIII08", q(0.010) }, { "QbIII09", q(0.010) },
            { "QbIII10", q(0.010) }, { "QbIII11", q(0.010) },
            { "QcI01", new double[] { 0.32, 0.38, 0.32, 0.32, 0.32, 0.32, 0.32, 0.32 } },
            { "QcI02", new double[] { 0.03, 0.02, 0.03, 0.03, 0.03, 0.03, 0.03, 0.03 } },
            { "QcI03", q(0.020) }, { "QcI04", q(0.020) }, { "QcI05", q(0.100) }, { "QcI06", q(0.060) },
            { "QcI07", q(0.020) }, { "QcI08", q(0.020) }, { "QcI11", q(0.040) }, { "QcI12", q(0.250) },
            { "QcI13", q(0.040) },
            { "QdI01", q(0.080) }, { "QdI02", q(0.020) },
            { "QdI03", new double[] { 0.20, 0.22, 0.20, 0.20, 0.20, 0.20, 0.20, 0.20 } },
            { "QdI04", q(0.180) }, { "QdI05", q(0.030) },
            { "QeI01", q(0.150) }, { "QeI02", q(0.100) }
        };

        // contabilità dei lavori: parametri Q per scaglioni di importo (fino a 5 M, da 5 a 20 M, oltre)
        private static double[] scaglioni = new double[] { 5000000, 20000000 };
        /// <summary>
        /// Keys here are checked before Q, so QcI09 and QcI10 never reach the per-category table.
        /// Each array has one value per band, which makes one more entry than scaglioni has limits.
        /// </summary>
        private static Dictionary<string, double[]> Qscaglioni = new Dictionary<string, double[]>
        {
            { "QcI09", new double[] { 0.045, 0.035, 0.025 } },
            { "QcI10", new double[] { 0.025, 0.020, 0.015 } }
        };

        /// <summary>
        /// Makes the eight-value row used when a service has the same Q in every category, one slot
        /// per entry of _Categorie. For example, q(0.045) gives 0.045 for Edilizia through
        /// Territorio.
        /// </summary>
        private static double[] q(double v)
        {
            return new double[] { v, v, v, v, v, v, v, v };
        }

        /// <summary>
        /// Copies column c of a two-dimensional table into a string array. The cast requires a
        /// string column; column 1 of destinazioni holds boxed ints and would throw
        /// InvalidCastException.
        /// </summary>
        private static string[] getColonna(object[,] t, int c)
        {
            string[] res = new string[t.GetLength(0)];
            // The loop runs i from 1 to the row count and reads row i - 1, so every row 0 to n-1
            // is read once.
            for (int i = 1; i <= res.Length; i++)
                res[i - 1] = (string)t[i - 1, c];
            return res;
        }

        /// <summary>
        /// destinazioni funzionali della categoria; null se la categoria non c'è
        /// </summary>
        public static string[] getDestinazione(string Categoria)
        {
            // Matching is exact and case-sensitive, so the text must equal an entry of _Categorie.
            int c = Array.IndexOf(_Categorie, Categoria);
            if (c < 0)
                return null;
            List<string> res = new List<string>();
            // Scans every destination and keeps the ones whose stored category index equals c, in
            // table order. For example, "Strutture" has index 1 and returns its three structural
            // destinations. The (int) cast unboxes the int stored in the object table.
            for (int i = 1; i <= destinazioni.GetLength(0); i++)
                if ((int)destinazioni[i - 1, 1] == c)
                    res.Add((string)destinazioni[i - 1, 0]);
            return res.ToArray();
        }

        /// <summary>
        /// opere della destinazione funzionale; null se la destinazione non c'è
        /// </summary>
        public static string[] getOpera(string Destinazione)
        {
            // The destination's index is the join key into the third column of _Opere; an unknown
            // text returns null, not an empty array.
            int d = Array.IndexOf(_Destinazioni, Destinazione);
            if (d < 0)
                return null;
            List<string> res = new List<string>();
            // Column 2 is text, so the index is compared as a string. For example, "Residenza" has
            // index 2 and matches "2", giving the descriptions of E.05, E.06 and E.07. What comes
            // back is column 1, the description, not the ID.
            for (int i = 1; i <= _Opere.GetLength(0); i++)
                if (_Opere[i - 1, 2].Equals(d.ToString()))
                    res.Add(_Opere[i - 1, 1]);
            return res.ToArray();
        }

        /// <summary>
        /// grado di complessità G dell'opera; 0 se l'opera non c'è
        /// </summary>
        public static double getGradoComplessità(string Opera)
        {
            // Lookup is by full description, the same text that getOpera returns, not by ID such
            // as "E.06". The first matching row wins.
            for (int i = 1; i <= _Opere.GetLength(0); i++)
                if (_Opere[i - 1, 1].Equals(Opera))
                    return Convert.ToDouble(_Opere[i - 1, 3], System.Globalization.CultureInfo.InvariantCulture);
            return 0;
        }

        /// <summary>
        /// parametro Q della prestazione per la categoria (frazione); 0 se la prestazione non c'è
        /// </summary>
        public static double getPercentualeParziale(string prestazione, string Categoria)
        {
            // Passes an amount of 0, so a banded service gets the value of its first band.
            return getPercentualeParziale(prestazione, Categoria, 0);
        }

        /// <summary>
        /// parametro Q della prestazione per la categoria; per le prestazioni a scaglioni (contabilità dei
        /// lavori) è la media dei parametri degli scaglioni pesata sulle parti dell'importo
        /// </summary>
        public static double getPercentualeParziale(string prestazione, string Categoria, double Importo)
        {
            double[] qs;
            // The two accounting services take a weighted mean: each band's rate is applied to the
            // part of the amount that falls inside that band.
            if (Qscaglioni.TryGetValue(prestazione, out qs))
            {
                // Zero or negative amounts return the first band's rate directly. This also keeps
                // the division below from running with a zero divisor.
                if (Importo <= 0)
                    return qs[0];
                double somma = 0;
                double da = 0;
                // da is the lower edge of the current band. The last band has no limit in
                // scaglioni, so it runs up to the amount itself.
                for (int i = 1; i <= qs.Length; i++)
                {
                    // For example, QcI09 with amount 8,000,000: band 1 gives a = 5,000,000 and
                    // adds 225,000; band 2 gives a = 8,000,000 and adds 3,000,000 * 0.035 =
                    // 105,000; band 3 gives a = 8,000,000, no more than da, so it adds nothing.
                    // The result is 330,000 / 8,000,000 = 0.04125.
                    double a = i <= scaglioni.Length ? Math.Min(Importo, scaglioni[i - 1]) : Importo;
                    if (a > da)
                        somma += (a - da) * qs[i - 1];
                    // Once the amount has been reached, a stays equal to da, so later bands add
                    // nothing. With 3,000,000 only the first band counts and the result is exactly
                    // 0.045.
                    da = Math.Max(da, a);
                }
                // Dividing by the full amount turns the summed fee into one equivalent rate, so
                // callers multiply it by the amount in the same way as any flat Q.
                return somma / Importo;
            }
            // An unknown service code returns 0, so the resulting fee is 0 with no exception.
            if (!Q.TryGetValue(prestazione, out qs))
                return 0;
            // Category text not found in _Categorie falls back to column 0, the Edilizia value.
            // For services built with q() this changes nothing, because all eight values are
            // equal.
            int c = Array.IndexOf(_Categorie, Categoria);
            return qs[c < 0 ? 0 : c];
        }

        /// <summary>
        /// parametro base P (frazione) per l'importo V delle opere: P = 0,03 + 10 / V^0,4
        /// </summary>
        public static double calcP(double V)
        {
            // A zero or negative amount gives P = 0; the power below would otherwise give infinity
            // or NaN.
            if (V <= 0)
                return 0;
            // For example, V = 1,000,000: V^0.4 = 10^2.4 ≈ 251.19, 10 / 251.19 ≈ 0.0398, so P ≈
            // 0.0698. P falls as V grows, towards 0.03.
            return 0.03 + 10 / Math.Pow(V, 0.4);
        }

        /// <summary>
        /// percentuale massima (frazione) delle spese e oneri accessori: 25% fino a 1 M€, 10% da 25 M€,
        /// interpolata linearmente tra i due importi
        /// </summary>
        public static double calcMaxPercSpese(double V)
        {
            // Both limits are inclusive: exactly 1,000,000 gives 0.25 and exactly 25,000,000 gives
            // 0.10, so the line between them meets both ends with no jump.
            if (V <= 1000000)
                return 0.25;
            if (V >= 25000000)
                return 0.10;
            // For example, V = 13,000,000: (12,000,000 / 24,000,000) * 0.15 = 0.075, so the
            // maximum is 0.25 - 0.075 = 0.175.
            return 0.25 - (V - 1000000) / (25000000 - 1000000) * (0.25 - 0.10);
        }
    }
}
