/*
 * Describes the SofTCat Studio product to the host framework by overriding csiApp hooks. It
 * supplies the version, the title, the licensed feature names and, for each domain extension
 * string, whether the domain is enabled or in test, its group, archive mode, wizard support, main
 * object type and import/export switches. Most answers are chains of substring or exact tests on
 * ext where the first match wins, so the order of the tests decides the result. Feature gates call
 * getFlag with a feature name. The constructor also allocates the 64-slot usage arrays that onOpen
 * and onClose fill through getIndex, so every index getIndex returns must stay below 64.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace selbeZa
{
    /*SofTCat Studio Applitation Class */
    public class appSoftcatStudio : csiApp
    {
        
        public override string getVersion()
        {
            return "4.0.12.1";
        }
        public override int getCode()
        {
            return 121;
        }
        public override string getAppTitle()
        {
            return "SofTCatStudio 2024";
        }

        /// <summary>
        /// A suffix is added only when ext contains "fgn" and exactly one of the Fogne and Profili
        /// fognatura features is on. With both features, with neither, or with any other ext, the
        /// plain title "SofTCatStudio 2024" comes back.
        /// </summary>
        public override string getAppTitle(string ext)
        {
            if (ext.Contains("fgn"))
            {
                if (getFlag("Fogne") && !getFlag("Profili fognatura"))
                {
                    return getAppTitle() + " - Fogne";
                }
                if (!getFlag("Fogne") && getFlag("Profili fognatura"))
                {
                    return getAppTitle() + " - Profili fognatura";
                }
            }
            return getAppTitle();
        }

        /* 2^13=8192 S3D studio
           2^17=131072 topocalc
           2 Computi
           16 Imprese */
        public override long getTestFlags()
        {
            // Math.Pow returns a double, which is converted back to int: 8192 here and 131072 on
            // the next line.
            int n1 = Convert.ToInt32(Math.Pow(2, 13));  //S3D studio
            int n2 = Convert.ToInt32(Math.Pow(2, 17));  //topocalc
            // The four values are distinct single bits, so adding them equals OR-ing them: 8192 +
            // 131072 + 2 + 16 = 139282.
            long n3 = (long)(n1+n2+2+16); //S3D studio + topocalc + computi + Imprese
            return n3;
        } 

        public override bool isFree()
        {
            // Since the constructor sets config to 1, this returns false unless config is later
            // set to zero.
            return config == 0;
        }

        public override bool isFree(long flags)
        {
            // Applies the same zero test to a flag word supplied by the caller instead of the
            // instance config.
            return flags == 0;
        }      

        /// <summary>
        /// The getFlag gates in this class pass feature names, and many of them are entries of the
        /// funzioni list set below.
        /// </summary>
        public appSoftcatStudio():base("SofTCat Studio")
        {
            this.config = 1; //SofTCat Studio esegue sempre il modulo principale
            //il codice dell'applicazione
            this.funzioni = new string[] {
                                        "Fogne",
                                        "Canali",
                                        "Condotte",
                                        "Profili acquedotto",
                                        "Profili fognatura",
                                        "Legge di pioggia",
                                        "Condotte interrate",
                                        "Muri di sostegno in c.a.",
                                        "Solai in c.a.",
                                        "Millesimi 3D",
                                        "Stime 3D",
                                        "Gestione Studio",
                                        "Gestione Cantiere",
                                        "DTM",
                                        "Reflux",
                                        "IdroSan",
                                        "Thermo",
                                        "Apertura vani",
                                        "Firestop",
                                        "Solai in legno",
                                        "Camini",
                                        "Gasflux",
                                        "Capriate in acciaio",
                                        "Verifiche idrauliche",
                                        "Blocchi di ancoraggio",
                                        "Meteor",
                                        "Progetto stradale",
                                        "Gestione Impresa",
                                        "Elektrico",
                                        "Solai in acciaio",
                                        "Invarianza",
                                        "Lamina",
                                        "Depura",
                                        "Supporto GIS",
                                        "Supporto OFFICE",
                                        "Supporto BIM",
                                        "Profili rapidi"
                                        };
            // Each usage array has 64 slots indexed by getIndex, whose largest result is 32. New
            // arrays start at zero, and mod_start starts at DateTime.MinValue, which onClose uses
            // to tell that a slot was never opened.
            this.mod_opened = new ushort[64];
            this.mod_closed = new ushort[64];
            this.mod_elapsed = new uint[64];
            this.mod_start = new DateTime[64];
        }

        public override bool isMultiDomain()
        {
            return true;
        }

        /// <summary>
        /// Tests run top to bottom and the first hit decides, mixing Contains and Equals. For
        /// example, "studiotools" returns true at its own test before the "studio" test would gate
        /// it on Gestione Studio, and "anaprz" returns true before the "ana" test is reached.
        /// Anything that matches no test ends up disabled.
        /// </summary>
        public override bool getDomainEnabled(string ext)
        {
            if(ext.Contains("hydrocalc")) return true;
            if (ext.Contains("geocalc")) return true;
            if (ext.Contains("impcalc")) return true;
            if (ext.Contains("strucalc")) return true;
            if (ext.Contains("topocalc")) return true;
            if (ext.Contains("anaprz")) return true;
            if (ext.Contains("dicho")) return true;
            if (ext.Contains("chrono")) return true;
            if (ext.Contains("gara")) return true;
            if (ext.Contains("fulm")) return true;
            if (ext.Contains("pos")) return true;
            if (ext.Contains("computo")) return true;
            if (ext.Contains("studiotools")) return true;

            //---------- Ex moduli calcolo a pagamento
            if (ext.Contains("sollgn")) return getFlag("Solai in legno"); //SofTCat Solai del Millennio

            if (ext.Contains("solacc")) return getFlag("Solai in acciaio"); //SofTCat Solai in Acciaio

            // These are exact matches, unlike the Contains tests around them, so only the bare
            // names are gated by these features; for example, "prfacq" does not hit the "acq"
            // test.
            if (ext.Equals("fgn")) return getFlag("Fogne");
            if (ext.Equals("prffgn")) return getFlag("Profili fognatura");
            if (ext.Equals("acq")) return getFlag("Condotte");
            if (ext.Equals("prfacq")) return getFlag("Profili acquedotto");
            if (ext.Equals("def")) return getFlag("Canali");

            if (ext.Contains("blanc")) return getFlag("Blocchi di ancoraggio"); //Blocchi di ancoraggio

            if (ext.Contains("condint")) return getFlag("Condotte interrate"); //Condotte interrate
            if (ext.Contains("inv")) return getFlag("Invarianza"); //Invarianza idraulica
            if (ext.Contains("lamina")) return getFlag("Lamina"); //SofTCat Lamina
            if (ext.Contains("legpio")) return getFlag("Legge di pioggia"); //Legge di pioggia
            if (ext.Contains("dep")) return getFlag("Depura"); //SofTCat Depura
            if (ext.Contains("studio")) return getFlag("Gestione Studio"); //Gestione Studio
            if (ext.Contains("muro")) return getFlag("Muri di sostegno"); //Muri di sostegno
            if (ext.Contains("dtm")) return getFlag("DTM");
            if (ext.Contains("veridr")) return getFlag("Verifiche idrauliche");
            if (ext.Contains("capriata")) return getFlag("Capriate in acciaio"); //Capriate in acciaio
            if (ext.Contains("pozz")) return getFlag("Disegno pozzetti");
            if (ext.Contains("cantiere")) return getFlag("Gestione Cantiere");
            if (ext.Contains("impresa")) return getFlag("Gestione Impresa");
            if (ext.Contains("apevani")) return getFlag("Apertura vani"); //SofTCat Apertura fori
            if (ext.Contains("road")) return getFlag("Progetto stradale");
            if (ext.Contains("reflux")) return getFlag("Reflux");
            if (ext.Contains("idrosan")) return getFlag("IdroSan");
            if (ext.Contains("thermo")) return getFlag("Thermo");
            if (ext.Contains("gasflux")) return getFlag("Gasflux"); //Gas Flux (distribuzione pratica impianti gas)
            if (ext.Contains("camini")) return getFlag("Camini"); //SofTCat Camini
            if (ext.Contains("meteor")) return getFlag("Meteor");
            if (ext.Contains("firestop")) return getFlag("Firestop"); //Prevenzione incendi - firestop
            if (ext.Contains("elektrico")) return getFlag("Elektrico"); //Prestazioni energetiche edifici - impianti elettrici
            if (ext.Contains("solca")) return getFlag("Solai in c.a.");
            if (ext.Contains("stima")) return getFlag("Stime 3D");
            // Both extensions are gated by the same Millesimi 3D feature.
            if (ext.Contains("tabmil")||ext.Contains("condo")) return getFlag("Millesimi 3D");
            
            // "edi" is enabled when any one of the Reflux, IdroSan or Thermo features is on.
            if (ext.Equals("edi")) return getFlag("Reflux") || getFlag("IdroSan") || getFlag("Thermo");

            //ex moduli distribuzione gratuiti
            if (ext.Equals("piano")) return false;
            // These extensions return true without any feature check, except "piano" and "comuni",
            // which are always off.
            if (ext.Contains("mapps")) return true;
            if (ext.Contains("ana")) return true;
            if (ext.Contains("btip")) return true;
            if (ext.Contains("tip")) return true;
            if (ext.Contains("prz")) return true;
            if (ext.Contains("comuni")) return false;
            if (ext.Contains("terrain")) return true;

            if (ext.Contains("pozz")) return bTest;

            // Extensions from here on are enabled only while the inherited bTest flag is set.
            if (ext.Contains("prfcor")) return bTest; //Profili corsi d'aqua
            if (ext.Contains("briglie")) return bTest; //Profili corsi d'aqua

            if (ext.Contains("carinc")) return bTest; //Carico d'incendio

            if (ext.Contains("paratia")) return bTest; //Calcolo paratie
            if (ext.Contains("plinto")) return bTest; //Calcolo plinti
            if (ext.Contains("pali")) return bTest; //Calcolo pali
            // Reached only by extensions not caught above; names such as prffgn and prfacq were
            // already decided by their exact tests.
            if (ext.Contains("prf")) return getFlag("Profili rapidi"); //Profili rapidi

            if (ext.Equals("urban")) return true;
            if (ext.Equals("irrigo")) return bTest;
            if (ext.Equals("edimur")) return bTest;

            return false; //default
        }

        /// <summary>
        /// This is an exact-name list of domains marked as in test, and every other name returns
        /// false.
        /// </summary>
        public override bool getDomainTest(string ext)
        {
            if (ext.Equals("road")) return true; //Progetto stradale
            if (ext.Equals("pozz")) return true; //Prove estensimetriche
            if (ext.Equals("curricula")) return true; //Curricula azienda
            if (ext.Equals("pianoman")) return true; //Prove estensimetriche
            if (ext.Equals("prfcor")) return true;
            if (ext.Equals("briglie")) return true;
            if (ext.Equals("carinc")) return true;
            if (ext.Equals("paratia")) return true;
            if (ext.Equals("plinto")) return true;
            if (ext.Equals("pali")) return true;
            if (ext.Equals("irrigo")) return true;
            if (ext.Equals("edimur")) return true;
            return false; //default
        }

        /// <summary>
        /// Branches are tried in order and the first match wins, with Equals, StartsWith and
        /// Contains mixed. "solca", "sollgn" and "solacc" all fall into the first branch through
        /// StartsWith("sol"), "prfacq" lands in Idraulica through "acq", and bare "prf" reaches
        /// Topografia,Strade. A result may hold two tags joined by a comma.
        /// </summary>
        public override string getGroup(string ext)
        {
            if (ext.Equals("apevani") || ext.Equals("geocalc") || ext.Equals("strucalc") || ext.Equals("capriata") || ext.StartsWith("sol") || ext.StartsWith("stru") || ext.StartsWith("muro") || ext.StartsWith("blanc") || ext.StartsWith("condint") || ext.StartsWith("paratia") || ext.StartsWith("edimur") || ext.StartsWith("plinto") || ext.StartsWith("pali"))
            {
                //Strutture
                return "Strutture,Geotecnica";
            }
            else if (ext.Contains("veridr") || ext.Contains("pozz") || ext.Contains("hydrocalc") || ext.Contains("lamina") || ext.Contains("legpio") || ext.Contains("inv") || ext.Contains("dep") || ext.Contains("acq") || ext.Contains("fgn") || ext.Contains("def") || ext.Contains("prfcor") || ext.Contains("briglie") || ext.Contains("irrigo"))
            {
                return "Idraulica";
            }
            else if (ext.Equals("anaprz") || ext.Equals("impresa") || ext.Equals("cantiere") || ext.Contains("studio") || ext.Contains("dicho") || ext.Contains("pos") || ext.Contains("gara") || ext.Contains("chrono") || ext.Contains("computo") || ext.Contains("tabmil") || ext.Contains("condo") || ext.Contains("stima"))
            {
                return "Gestione";
            }
            else if (ext.Equals("fulm") || ext.Equals("impcalc") || ext.Equals("idrosan") || ext.Equals("meteor") || ext.Contains("reflux") || ext.Contains("thermo") || ext.Contains("camini") || ext.Contains("gasflux") || ext.Contains("firestop") || ext.Contains("elektrico") || ext.Contains("depura"))
            {
                //Impianti
                return "Impianti";
            }
            else if (ext.Equals("dtm") || ext.Equals("road") || ext.Contains("topocalc") || ext.Equals("prf"))
            {
                //Topografia e strade
                return "Topografia,Strade";
            }
            else if (ext.Equals("carinc"))
            {
                //Antincendio
                return "Antincendio";
            }
            else if (ext.Equals("piano") || ext.Equals("edi") || ext.Equals("terrain"))
            {
                //Modelli
                return "Modelli";
            }
            else if (ext.Equals("ana") || ext.Equals("tip") || ext.Equals("prz") || ext.Equals("btip"))
            {
                //Archivi
                return "Archivi";
            }
            // Fallback for an extension that matches no branch.
            return "Sconosciuto";
        }

        /**
         * 1 - ANAGRAFICA SINGOLA
         * 2 - ANAGRAFICA SINGOLA SENZA TIPO
         * 3 - ANAGRAFICA CANTIERE
        */
        public override int getModeArchivio(string ext, string tipoArchivio)
        {
            // Blocks are tested in sequence. A block whose ext test passes but whose tipoArchivio
            // does not match falls through to later blocks, and -1 means no archive mode. For
            // example, ("fgn","tipologie") returns 3, ("cantiere","prezzi") returns 2 and
            // ("studiotools","anagrafica") returns 1 here.
            if (ext.Contains("dicho") || ext.Contains("studiotools") || ext.Contains("pos"))
            {
                if (tipoArchivio.Equals("anagrafica"))
                {
                    return 1;
                }
            }
            if (ext.Contains("strucalc") || ext.Contains("geocalc"))
            {
                if (tipoArchivio.Equals("tipologie"))
                {
                    return 2;
                }
            }
            if (ext.Contains("impcalc") || ext.Contains("condint") || ext.Contains("veridr"))
            {
                if (tipoArchivio.Equals("tipologie"))
                {
                    return 1;
                }
            }
            if (ext.Contains("fgn") || ext.Contains("acq") || ext.Contains("def"))
            {
                if (tipoArchivio.Equals("tipologie"))
                {
                    return 3;
                }
            }
            // Only one of the cantiere, studio-group or else branches runs. The else branch, with
            // the building-services and mapps tests, is reached only when ext contains none of
            // cantiere, studio, impresa, condo or stima.
            if (ext.Contains("cantiere"))
            {
                if (tipoArchivio.Equals("anagrafica"))
                {
                    return 3;
                }
                else if (tipoArchivio.Equals("prezzi"))
                {
                    return 2;
                }
            }
            else if (ext.Contains("studio") || ext.Contains("impresa") || ext.Contains("condo") || ext.Contains("stima"))
            {
                if (tipoArchivio.Equals("anagrafica"))
                {
                    return 2;
                }
                else if (tipoArchivio.Equals("prezzi"))
                {
                    return 2;
                }
            }
            else
            {
                if (ext.Contains("meteor") || ext.Contains("reflux") || ext.Contains("thermo") || ext.Contains("idrosan") || ext.Contains("firestop") || ext.Contains("camini") || ext.Contains("gasflux") || ext.Contains(".dep"))
                {
                    if (tipoArchivio.Equals("tipologie"))
                    {
                        return 1;
                    }
                }
                // Uses EndsWith, so only extensions finishing in "mapps" qualify, and only for the
                // anagrafica archive.
                if (ext.EndsWith("mapps") && tipoArchivio.Equals("anagrafica"))
                {
                    return 2;
                }
            }
            return -1;
        }

        public override bool existWizard(int ot_type, string ext)
        {
            // The extension list depends on ot_type: type 113 uses the first set of substrings and
            // every other type uses the second. "fgn", "acq" and "def" appear in both sets.
            if (ot_type == 113)
            {
                if (ext.Contains("fgn")) return true;
                if (ext.Contains("acq")) return true;
                if (ext.Contains("def")) return true;
                if (ext.Contains("dtm")) return true;
                if (ext.Contains("road")) return true;
                if (ext.Contains("terrain")) return true;
                if (ext.Contains("edi")) return true;
                if (ext.Contains("irrigo")) return true;
                return false;
            }
            else
            {
                if (ext.Contains("fgn")) return true;
                if (ext.Contains("acq")) return true;
                if (ext.Contains("def")) return true;
                if (ext.Contains("reflux")) return true;
                if (ext.Contains("idrosan")) return true;
                if (ext.Contains("meteor")) return true;
                if (ext.Contains("thermo")) return true;
                if (ext.Contains("gasflux")) return true;
                if (ext.Contains("dep")) return true;
                if (ext.Contains("camini")) return true;
                if (ext.Contains("firestop")) return true;
                if (ext.Contains("edimur")) return true;
                return false;
            }
        }

        public override int getTypeMainObject(string ext)
        {
            // The first match wins. "prfacq" contains "acq" and gets 5020, while "idrosan" and
            // "veridr" contain "idr" and get 806 before the "edi" test. The result is 0 when
            // nothing matches.
            if (ext.Contains("fgn"))
            {
                return 5000;
            }
            if (ext.Contains("acq"))
            {
                return 5020;
            }
            if (ext.Contains("def"))
            {
                return 5017;
            }
            if (ext.Contains("reflux"))
            {
                return 805;
            }
            if (ext.Contains("meteor"))
            {
                return 804;
            }
            if (ext.Contains("idr"))
            {
                return 806;
            }
            if (ext.Contains("thermo"))
            {
                return 801;
            }
            if (ext.Contains("gasflux"))
            {
                return 811;
            }
            if (ext.Contains("camini"))
            {
                return 822;
            }
            if (ext.Contains("firestop"))
            {
                return 820;
            }
            if (ext.Contains("edi"))
            {
                return 408;
            }
            if (ext.Contains("dep"))
            {
                return 5037;
            }
            if (ext.Contains("studio"))
            {
                return 3091;
            }
            if (ext.Contains("impresa"))
            {
                return 382;
            }
            if (ext.Contains("road"))
            {
                return 3183;
            }
            return 0;
        }

        public override string getImageName() { return "SoftcatStudio_start"; }
        public override int getImageWidth() { return 600; }
        public override int getImageHeight() { return 346; }
        public override string getIconName() { return "softcat"; }

        public override string getDriverName()
        {
            return "Library";
        }

        /// <summary>
        /// Excel import ignores ext and depends only on the named feature; the CAD export, GIS, BIM
        /// export, computo and DTM switches below follow the same pattern.
        /// </summary>
        public override bool getFlagImportExcel(string ext)
        {
            return getFlag("Importazione da EXCEL");
        }

        public override bool getFlagExportExcel(string ext)
        {
            // Unlike the other ext tests, this is an exact match that includes the leading dot, so
            // "computo" without the dot returns false.
            if (ext.Equals(".computo")) return true;
            return false;
        }

        public override bool getFlagAdvancedImportCAD(string ext)
        {
            // Advanced CAD import depends only on the condo and stima extensions, with no feature
            // check.
            if (ext.Contains("condo") || ext.Contains("stima")) return true;
            return false;
        }

        public override bool getFlagAdvancedExportCAD(string ext)
        {
            return getFlag("Esportazione avanzata verso cad");
        }

        public override bool getFlagImportGIS(string ext)
        {
            return getFlag("Importazione da GIS");
        }

        public override bool getFlagExportGIS(string ext)
        {
            return getFlag("Esportazione verso GIS");
        }

        /// <summary>
        /// BIM import is always on, whatever the extension or the license flags.
        /// </summary>
        public override bool getFlagImportBIM(string ext)
        {
            return true;
        }

        public override bool getFlagExportBIM(string ext)
        {
            return getFlag("Esportazione BIM");
        }

        public override bool getFlagAdvancedComputo(string ext)
        {
            return getFlag("Computo avanzato");
        }

        public override bool getFlagDTM(string ext)
        {
            return getFlag("DTM");
        }

        public override bool getFlagGIS(string ext)
        {
            // Returns true only when the Supporto GIS feature is on and ext contains one of the
            // listed network, road or terrain names.
            if (ext.Contains("fgn") && getFlag("Supporto GIS")) return true;
            if (ext.Contains("acq") && getFlag("Supporto GIS")) return true;
            if (ext.Contains("def") && getFlag("Supporto GIS")) return true;
            if (ext.Contains("road") && getFlag("Supporto GIS")) return true;
            if (ext.Contains("dtm") && getFlag("Supporto GIS")) return true;
            if (ext.Contains("prfacq") && getFlag("Supporto GIS")) return true;
            if (ext.Contains("prffgn") && getFlag("Supporto GIS")) return true;
            return false;
        }

        public override int getIndex(string ext)
        {
            // EndsWith tests run in order and the first match wins. The returned slot, 0 to 32,
            // indexes the 64-slot usage arrays, and -1 means the extension is not tracked; for
            // example, a name ending in "meteor" yields 25.
            if (ext.EndsWith("fgn")) return 0;
            if (ext.EndsWith("def")) return 1;
            if (ext.EndsWith("acq")) return 2;
            if (ext.EndsWith("prfacq")) return 3;
            if (ext.EndsWith("prffgn")) return 4;
            if (ext.EndsWith("legpio")) return 5;
            if (ext.EndsWith("condint")) return 6;
            if (ext.EndsWith("muro")) return 7;
            if (ext.EndsWith("solca")) return 8;
            if (ext.EndsWith("condo")) return 9;
            if (ext.EndsWith("stima")) return 10;
            if (ext.EndsWith("studio")) return 11;
            if (ext.EndsWith("cantiere")) return 12;
            if (ext.EndsWith("dtm")) return 13;
            if (ext.EndsWith("reflux")) return 14;
            if (ext.EndsWith("idrosan")) return 15;
            if (ext.EndsWith("thermo")) return 16;
            if (ext.EndsWith("apevani")) return 17;
            if (ext.EndsWith("firestop")) return 18;
            if (ext.EndsWith("sollgn")) return 19;
            if (ext.EndsWith("camini")) return 20;
            if (ext.EndsWith("gasflux")) return 21;
            if (ext.EndsWith("capriata")) return 22;
            if (ext.EndsWith("veridr")) return 23;
            if (ext.EndsWith("blanc")) return 24;
            if (ext.EndsWith("meteor")) return 25;
            if (ext.EndsWith("strada")) return 26;
            if (ext.EndsWith("impresa")) return 27;
            if (ext.EndsWith("elektrico")) return 28;
            if (ext.EndsWith("solacc")) return 29;
            if (ext.EndsWith("invarianza")) return 30;
            if (ext.EndsWith("lamina")) return 31;
            if (ext.EndsWith("dep")) return 32;
            return -1;
        }

        public override void onOpen(string ext)
        {
            int i = getIndex(ext);
            if (i != -1)
            {
                // Each open overwrites the start time, so a later close measures from the latest
                // open. The ushort counter wraps past 65535 under C#'s default unchecked
                // arithmetic.
                this.mod_start[i] = DateTime.Now;
                this.mod_opened[i]++;
            }
        }

        public override void onClose(string ext)
        {
            int i = getIndex(ext);
            if (i != -1)
            {
                this.mod_closed[i]++;
                // A slot that was never opened keeps DateTime.MinValue from array creation, so
                // closing it counts the close but adds no time.
                if (this.mod_start[i] != DateTime.MinValue)
                {
                    TimeSpan diff = DateTime.Now.Subtract(this.mod_start[i]);
                    // The uint cast drops fractional seconds; for example, 90.7 seconds adds 90.
                    this.mod_elapsed[i] += (uint)diff.TotalSeconds;
                }
            }
        }
    }
}
