/*
 * Describes one application package to its host: version, code, title, splash image, icon and
 * driver name, plus per-extension answers about whether a module is enabled, its menu group,
 * archive mode, wizard, main object type, import/export options and usage-slot index. Most answers
 * come from fixed substring or exact matches on ext, checked top to bottom so the first match
 * wins. Licensed answers pass a feature name to getFlag, so they change with the config bitmask
 * and the funzioni names set in the constructor. The host calls onOpen and onClose around a module
 * session; getIndex routes both to the same slot of the usage arrays.
 */
using System;

namespace selbeZa
{
    public class appSoftcatStudio : zenlelixApp
    {
        public override string getVersion() { return "4.0.12.1"; }
        public override int getCode() { return 121; }
        public override string getAppTitle() { return "SofTCatStudio 2024"; }
        /// <summary>
        /// Only an ext containing "fgn" (so both "fgn" and "prffgn") gets a suffix, and only when
        /// exactly one of the two sewer features is licensed. With Fogne on and Profili fognatura
        /// off, "fgn" gives "SofTCatStudio 2024 - Fogne". With both on or both off, the plain title
        /// is returned.
        /// </summary>
        public override string getAppTitle(string ext)
        {
            if (ext.Contains("fgn"))
            {
                if (getFlag("Fogne") && !getFlag("Profili fognatura"))
                    return getAppTitle() + " - Fogne";
                if (!getFlag("Fogne") && getFlag("Profili fognatura"))
                    return getAppTitle() + " - Profili fognatura";
           }
            return getAppTitle();
        }

        /// <summary>
        /// Sums four powers of two into one bitmask: 8192 + 131072 + 2 + 16 = 139282.
        /// </summary>
        public override long getTestFlags()
        {
            return Convert.ToInt64(Math.Pow(2, 13)) + Convert.ToInt64(Math.Pow(2, 17)) + 2 + 16;
        }
        /// <summary>
        /// Free only when no config bit is set; the constructor starts config at 1, so a freshly
        /// built instance is not free until config is cleared.
        /// </summary>
        public override bool isFree()
        {
            return config == 0;
        }
        public override bool isFree(long flags)
        {
            return (flags == 0);
        }
        /// <summary>
        /// In csiApp, getFlag(name) uses the index that ExtStrings.indexOfContain finds for the
        /// name in funzioni as the bit position, so inserting or reordering names here changes
        /// which config bit each feature reads.
        /// </summary>
        public appSoftcatStudio()  : base("SofTCat Studio")
        {
            config = 1;
            funzioni = new string[] { "Fogne", "Canali", "Condotte","Profili acquedotto","Profili fognatura","Legge di pioggia","Condotte interrate","Muri di sostegno in c.a.","Solai in c.a.","Millesimi 3D",
                "Stime 3D","Gestione Studio","Gestione Cantiere","DTM","Reflux","IdroSan","Thermo","Apertura vani","Firestop","Solai in legno","Camini","Gasflux",
                "Capriate in acciaio","Verifiche idrauliche","Blocchi di ancoraggio","Meteor","Progetto stradale","Gestione Impresa","Elektrico","Solai in acciaio",
                "Invarianza","Lamina","Depura","Supporto GIS", "Supporto OFFICE", "Supporto BIM","Profili rapidi"};

            // The four usage arrays share slots by index and hold 64 entries each, more than the
            // 0..32 range getIndex returns. They must be allocated here because onOpen and onClose
            // index into them directly.
            mod_opened = new ushort[64];
            mod_closed = new ushort[64];
            mod_elapsed = new UInt32[64];
            mod_start = new DateTime[64];
        }
        public override bool isMultiDomain()
        {
            return true;
        }
        /// <summary>
        /// Checks run in order and the first match returns, mixing Contains with Equals, so order
        /// decides overlaps. For example, "studiotools" returns true before the later "studio"
        /// check can gate it on Gestione Studio, and "anaprz" returns true before "ana". There are
        /// three kinds of answer: always true, gated by a licensed feature, or gated by bTest. An
        /// ext that matches nothing is disabled.
        /// </summary>
        public override bool getDomainEnabled(string ext)
        {
            if (ext.Contains("hydrocalc"))
                return true;
            if (ext.Contains("geocalc"))
                return true;
            if (ext.Contains("impcalc"))
                return true;
            if (ext.Contains("strucalc"))
                return true;
            if (ext.Contains("topocalc"))
                return true;
            if (ext.Contains("anaprz"))
                return true;
            if (ext.Contains("dicho"))
                return true;
            if (ext.Contains("chrono"))
                return true;
            if (ext.Contains("gara"))
                return true;
            if (ext.Contains("fulm"))
                return true;
            if (ext.Contains("pos"))
                return true;
            if (ext.Contains("computo"))
                return true;
            if (ext.Contains("studiotools"))
                return true;
            if (ext.Contains("sollgn"))
                return getFlag("Solai in legno");
            if (ext.Contains("solacc"))
                return getFlag("Solai in acciaio");
            // These use Equals, not Contains, so "prffgn" does not fall into the Fogne branch and
            // reaches its own Profili fognatura check just below.
            if (ext.Equals("fgn"))
                return getFlag("Fogne");
            if (ext.Equals("prffgn"))
                return getFlag("Profili fognatura");
            if (ext.Equals("acq"))
                return getFlag("Condotte");
            if (ext.Equals("prfacq"))
                return getFlag("Profili acquedotto");
            if (ext.Equals("def"))
                return getFlag("Canali");
            if (ext.Contains("blanc"))
                return getFlag("Blocchi di ancoraggio");
            if (ext.Contains("condint"))
                return getFlag("Condotte interrate");
            if (ext.Contains("inv"))
                return getFlag("Invarianza");
            if (ext.Contains("lamina"))
                return getFlag("Lamina");
            if (ext.Contains("legpio"))
                return getFlag("Legge di pioggia");
            if (ext.Contains("dep"))
                return getFlag("Depura");
            if (ext.Contains("studio"))
                return getFlag("Gestione Studio");
            if (ext.Contains("muro"))
                return getFlag("Muri di sostegno");
            if (ext.Contains("dtm"))
                return getFlag("DTM");
            if (ext.Contains("veridr"))
                return getFlag("Verifiche idrauliche");
            if (ext.Contains("capriata"))
                return getFlag("Capriate in acciaio");
            if (ext.Contains("pozz"))
                return getFlag("Disegno pozzetti");
            if (ext.Contains("cantiere"))
                return getFlag("Gestione Cantiere");
            if (ext.Contains("impresa"))
                return getFlag("Gestione Impresa");
            if (ext.Contains("apevani"))
                return getFlag("Apertura vani");
            if (ext.Contains("road"))
                return getFlag("Progetto stradale");
            if (ext.Contains("reflux"))
                return getFlag("Reflux");
            if (ext.Contains("idrosan"))
                return getFlag("IdroSan");
            if (ext.Contains("thermo"))
                return getFlag("Thermo");
            if (ext.Contains("gasflux"))
                return getFlag("Gasflux");
            if (ext.Contains("camini"))
                return getFlag("Camini");
            if (ext.Contains("meteor"))
                return getFlag("Meteor");
            if (ext.Contains("firestop"))
                return getFlag("Firestop");
            if (ext.Contains("elektrico"))
                return getFlag("Elektrico");
            if (ext.Contains("solca"))
                return getFlag("Solai in c.a.");
            if (ext.Contains("stima"))
                return getFlag("Stime 3D");
            if (ext.Contains("tabmil") || ext.Contains("condo"))
                return getFlag("Millesimi 3D");
            // "edi" must be an exact match, so "edimur" skips this and later lands on its own
            // bTest check. Any one of the three building-services features enables it.
            if (ext.Equals("edi"))
                return (getFlag("Reflux") || getFlag("IdroSan") || getFlag("Thermo"));
            if (ext.Equals("piano"))
                return false;
            if (ext.Contains("mapps"))
                return true;
            // The generic archive names come after the specific modules so that longer names
            // containing them, such as "anaprz", are settled first.
            if (ext.Contains("ana"))
                return true;
            if (ext.Contains("btip"))
                return true;
            if (ext.Contains("tip"))
                return true;
            if (ext.Contains("prz"))
                return true;
            if (ext.Contains("comuni"))
                return false;
            if (ext.Contains("terrain"))
                return true;
            // This group is only enabled when bTest is set. getDomainTest lists the same names as
            // test modules.
            if (ext.Contains("pozz"))
                return bTest;
            if (ext.Contains("prfcor"))
                return bTest;
            if (ext.Contains("briglie"))
                return bTest;
            if (ext.Contains("carinc"))
                return bTest;
            if (ext.Contains("paratia"))
                return bTest;
            if (ext.Contains("plinto"))
                return bTest;
            if (ext.Contains("pali"))
                return bTest;
            // This is a catch-all for remaining "prf" names. "prffgn" and "prfacq" were already
            // settled by exact matches and "prfcor" by bTest, so only other prf-prefixed names
            // reach this flag.
            if (ext.Contains("prf"))
                return getFlag("Profili rapidi");
            if (ext.Equals("urban"))
                return true;
            if (ext.Equals("irrigo"))
                return bTest;
            if (ext.Equals("edimur"))
                return bTest;
            return false;
        }

        /// <summary>
        /// Unlike getDomainEnabled, every check here is an exact match, so only these whole names
        /// count as test modules and any variant returns false.
        /// </summary>
        public override bool getDomainTest(string ext)
        {
            if (ext.Equals("road"))
                return true;
            if (ext.Equals("pozz"))
                return true;
            if (ext.Equals("curricula"))
                return true;
            if (ext.Equals("pianoman"))
                return true;
            if (ext.Equals("prfcor"))
                return true;
            if (ext.Equals("briglie"))
                return true;
            if (ext.Equals("carinc"))
                return true;
            if (ext.Equals("paratia"))
                return true;
            if (ext.Equals("plinto"))
                return true;
            if (ext.Equals("pali"))
                return true;
            if (ext.Equals("irrigo"))
                return true;
            if (ext.Equals("edimur"))
                return true;
            return false;
        }

        /// <summary>
        /// Returns a comma-joined group label, with "Sconosciuto" when nothing matches. The first
        /// branch works by prefix and the later ones mostly by substring. For example, "solca"
        /// starts with "sol" and goes to Strutture,Geotecnica, and "prfacq" contains "acq" and goes
        /// to Idraulica. Only the exact name "prf" reaches Topografia,Strade.
        /// </summary>
        public override string getGroup(string ext)
        {
            if (ext.Equals("apevani") || ext.Equals("geocalc") || ext.Equals("strucalc") || ext.Equals("capriata") || ext.StartsWith("sol") || ext.StartsWith("stru") ||
                ext.StartsWith("muro") || ext.StartsWith("blanc") || ext.StartsWith("condint") || ext.StartsWith("paratia") || ext.StartsWith("edimur") || ext.StartsWith("plinto") || ext.StartsWith("pali"))
                return "Strutture,Geotecnica";
            else if (ext.Contains("veridr") || ext.Contains("pozz") || ext.Contains("hydrocalc") || ext.Contains("lamina") || ext.Contains("legpio") || ext.Contains("inv") || ext.Contains("dep") || ext.Contains("acq") 
                || ext.Contains("fgn") || ext.Contains("def") || ext.Contains("prfcor") || ext.Contains("briglie")||ext.Contains("irrigo"))
                return "Idraulica";
            else if (ext.Equals("anaprz") || ext.Equals("impresa") || ext.Equals("cantiere") || ext.Contains("studio") || ext.Contains("dicho") || ext.Contains("pos") || ext.Contains("gara") || ext.Contains("chrono") ||
              ext.Contains("computo") || ext.Contains("tabmil") || ext.Contains("condo") || ext.Contains("stima"))
                return "Gestione";
            else if (ext.Equals("fulm") || ext.Equals("impcalc") || ext.Equals("idrosan") || ext.Equals("meteor") || ext.Contains("reflux") || ext.Contains("thermo") || ext.Contains("camini") || ext.Contains("gasflux") || ext.Contains("firestop") ||ext.Contains("elektrico") || ext.Contains("depura"))
                return "Impianti";
            else if (ext.Equals("dtm") || ext.Equals("road") || ext.Contains("topocalc") || ext.Equals("prf"))
                return "Topografia,Strade";
            else if (ext.Equals("carinc"))
                return "Antincendio";
            else if (ext.Equals("piano") || ext.Equals("edi")|| ext.Equals("terrain"))
                return "Modelli";
            else if (ext.Equals("ana") || ext.Equals("tip") || ext.Equals("prz") || ext.Equals("btip"))
                return "Archivi";
            else return "Sconosciuto";
        }

        /// <summary>
        /// Maps an extension and archive kind ("anagrafica", "tipologie", "prezzi") to a mode
        /// number, with -1 when none applies. The first matching line wins. For example,
        /// "studiotools" with "anagrafica" returns 1 on the first line, before the "studio" branch
        /// could return 2, and "cantiere" with "prezzi" returns 2.
        /// </summary>
        public override int getModeArchivio(string ext, string tipoArchivio)
        {
            if ((ext.Contains("dicho") || ext.Contains("studiotools") || ext.Contains("pos")) && tipoArchivio.Equals("anagrafica")) return 1;
            if ((ext.Contains("strucalc") || ext.Contains("geocalc")) && tipoArchivio.Equals("tipologie")) return 2;
            if ((ext.Contains("impcalc") || ext.Contains("condint") || ext.Contains("veridr")) && tipoArchivio.Equals("tipologie")) return 1;
            if ((ext.Contains("fgn") || ext.Contains("acq") || ext.Contains("def")) && tipoArchivio.Equals("tipologie")) return 3;
            if (ext.Contains("cantiere"))
            {
                if (tipoArchivio.Equals("anagrafica"))
                    return 3;
                if (tipoArchivio.Equals("prezzi"))
                    return 2;
            }
            else if (ext.Contains("studio") || ext.Contains("impresa") || ext.Contains("condo") || ext.Contains("stima"))
            {
                
                if (tipoArchivio.Equals("anagrafica"))
                    return 2;
                if (tipoArchivio.Equals("prezzi"))
                    return 2;
            }
            else
            {
                // This line is reached only when ext contains neither "cantiere" nor any of the
                // studio/impresa/condo/stima names. It matches ".dep" with its leading dot.
                if ((ext.Contains("meteor") || ext.Contains("reflux") || ext.Contains("thermo") || ext.Contains("idrosan") || ext.Contains("firestop") || ext.Contains("camini") || ext.Contains("gasflux") || ext.Contains(".dep")) && tipoArchivio.Equals("tipologie")) return 1;
                if (ext.EndsWith("mapps") && tipoArchivio.Equals("anagrafica"))
                    return 2;
            }
            return -1;
        }
        /// <summary>
        /// ot_type 113 selects one list of extensions and every other value selects the second
        /// list. Both match by substring, so "prfacq" contains "acq" and gets a wizard either way.
        /// </summary>
        public override bool existWizard(int ot_type,string ext)
        {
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

        /// <summary>
        /// Returns the main object type code for the first substring that matches, or 0. Because
        /// "idr" is a bare substring, both "idrosan" and "veridr" give 806.
        /// </summary>
        public override int getTypeMainObject(string ext)
        {
            if (ext.Contains("fgn")) return 5000;
            if (ext.Contains("acq")) return 5020;
            if (ext.Contains("def")) return 5017;
            if (ext.Contains("reflux")) return 805;
            if (ext.Contains("meteor")) return 804;
            if (ext.Contains("idr")) return 806;
            if (ext.Contains("thermo")) return 801;
            if (ext.Contains("gasflux")) return 811;
            if (ext.Contains("camini")) return 822;
            if (ext.Contains("firestop")) return 820;
            if (ext.Contains("edi")) return 408;
            if (ext.Contains("dep")) return 5037;
            if (ext.Contains("studio")) return 3091;
            if (ext.Contains("impresa")) return 382;
            if (ext.Contains("road")) return 3183;
            return 0;
        }

        public override string getImageName()
        {
            return "SoftcatStudio_start";
        }

        /// <summary>
        /// The splash image is 600 by 346, overriding the base 200 by 200.
        /// </summary>
        public override int getImageWidth()
        {
            return 600;
        }

        public override int getImageHeight()
        {
            return 346;
        }

        public override string getIconName()
        {
            return "softcat";
        }

        public override string getDriverName()
        {
            return "Library";
        }

        /// <summary>
        /// The ext argument is ignored here, so Excel import follows the license flag alone for
        /// every module.
        /// </summary>
        public override bool getFlagImportExcel(string ext)
        {
            return getFlag("Importazione da EXCEL");
        }
        /// <summary>
        /// Only the exact string ".computo", with its dot, allows Excel export; "computo" without
        /// the dot returns false.
        /// </summary>
        public override bool getFlagExportExcel(string ext)
        {
            if (ext.Equals(".computo"))
                return true;
            return false;
        }

        public override bool getFlagAdvancedImportCAD(string ext)
        {
            if (ext.Contains("condo") || ext.Contains("stima"))
                return true;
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
        /// BIM import is offered for every extension, whatever the license flags say.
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

        /// <summary>
        /// Each listed extension family also needs the Supporto GIS feature; without it the result
        /// is always false.
        /// </summary>
        public override bool getFlagGIS(string ext)
        {
            if (ext.Contains("fgn") && getFlag("Supporto GIS"))
                return true;
            if (ext.Contains("acq") && getFlag("Supporto GIS"))
                return true;
            if (ext.Contains("def") && getFlag("Supporto GIS"))
                return true;
            if (ext.Contains("road") && getFlag("Supporto GIS"))
                return true;
            if (ext.Contains("dtm") && getFlag("Supporto GIS"))
                return true;
            if (ext.Contains("prfacq") && getFlag("Supporto GIS"))
                return true;
            if (ext.Contains("prffgn") && getFlag("Supporto GIS"))
                return true;
            return false;
        }

        /// <summary>
        /// Picks the usage slot by suffix, so "xyz.fgn" maps to slot 0. Unlisted extensions give -1
        /// and are not tracked. A full suffix is needed, so "invarianza" gives 30 while a bare
        /// "inv" gives -1.
        /// </summary>
        public override int getIndex(string ext)
        {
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

        /// <summary>
        /// Overwrites the slot's start time, so a second open before a close restarts the timing
        /// from now.
        /// </summary>
        public override void onOpen(string ext)
        {
            int a = getIndex(ext);
            if (a != -1)
            {
                mod_start[a] = DateTime.Now;
                mod_opened[a]++;
            }
        }

        public override void onClose(string ext)
        {
            int a = getIndex(ext);
            if (a != -1)
            {
                mod_closed[a]++;
                // Unused slots still hold the default DateTime, which equals DateTime.MinValue. A
                // close with no prior open therefore counts the close but adds no time.
                if (mod_start[a] != DateTime.MinValue)
                {
                    TimeSpan ts = DateTime.Now.Subtract(mod_start[a]);
                    // The cast drops fractions, so a session of 59.9 s adds 59.
                    mod_elapsed[a] += (uint)ts.TotalSeconds;
                }

            }

        }
    }
}
