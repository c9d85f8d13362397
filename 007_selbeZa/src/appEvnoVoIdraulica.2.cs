/*
 * Describes one hydraulics application to the host framework: its version, title, code and start
 * image, the feature lists that getFlag is queried against, and, for each file extension, whether
 * a domain, wizard, archive mode or import/export path is offered. Almost every per-extension
 * answer is built from getFlag checks on the leading codes of the constructor's feature labels, so
 * renaming a code in those lists changes the answers. Extensions are matched by substring in most
 * methods but by exact text in getGroup, existWizard and the 'pozz' case of getDomainTest, so one
 * extension string can be read differently by different methods. Most methods that take ext
 * dereference it at once, so a null ext throws.
 */
using System;
using DocumentFormat.OpenXml.Packaging;
using Google.Maps;

namespace selbeZa
{
	public class appEvnoVoIdraulica:zenlelixApp
	{
		public override string getVersion()
		{
			return "8.0.12.2";
		}

		public override int getCode()
		{
			return 120;
		}

		public override string getAppTitle()
		{
			return "EvnoVo Idraulica 2024";
		}

		public override long getTestFlags()
		{
			// long.MaxValue has all 63 value bits set and only the sign bit clear.
			return long.MaxValue;
		}

		public appEvnoVoIdraulica():base("EvnoVo Idraulica")
		{
			config=1;
			code="EvnoVoIdraulica";
			// Each label starts with the code passed to getFlag in the methods below, and the rest
			// is its description; getDomainEnabled, for example, asks for FGN.17 when ext contains
			// 'can' and for ACQ.5 as one of the options for 'dtm'.
			funzioni = new string[] {
				"FGN.1 Modellatore reti fino a 300 collettori",
				"FGN.2 Solutore di calcolo per reti fino a 300 collettori",
				"FGN.3 Estensione del modellatore per reti illimitate",
				"FGN.4 Estensione del solutore di calcolo per reti illimitate",
				"FGN.5 DTM",
				"FGN.6 Profili longitudinali",
				"FGN.7 Progettazione",
				"FGN.8 Computo",
				"FGN.9 Simulazione",
				"FGN.10 EXCEL",
				"FGN.11 CAD3D",
				"FGN.12 GIS",
				"FGN.13 BIM",
				"FGN.14 Verifica statica delle condotte",
				"FGN.15 Elaborazione legge di pioggia",
				"FGN.16 Estensione a trapezie",
				"FGN.17 Estensione reti di canali",
				"FGN.18 Esportazione SWMM",
                "ACQ.1 Modellatore reti fino a 300 condotte",
				"ACQ.2 Solutore di calcolo reti fino a 300 condotte",
				"ACQ.3 Estensione del modellatore per reti illimitate",
				"ACQ.4 Estensione del solutore di calcolo per reti illimitate",
				"ACQ.5 DTM",
				"ACQ.6 profili longitudinali",
				"ACQ.7 Progettazione",
				"ACQ.8 Computo",
				"ACQ.9 Simulazione",
				"ACQ.10 EXCEL",
				"ACQ.11 CAD3D",
				"ACQ.12 GIS",
				"ACQ.13 BIM",
				"ACQ.14 Verifica statica delle condotte",
				"ACQ.15 Blocchi di ancoraggio",
				"DTM.1 Elaborazione DTM",
				"VERIDR.1 Verifiche idrauliche",
				"CONDINT.1 Calcolo delle condotte interrate",
				"LEGPIO.1 Elaborazione Legge di pioggia",
				"BLANC.1 Progetto e verifica di blocchi di ancoraggio",
				"INV.1 Invarianza idrologica e idraulica",
				"LAM.1 Laminazione",
				"DEPURA.1 Progetto impianti di depurazione",
				"ACQ.16 Esportazione in EPANET",
				"FGN.19 Vasca di laminazione",
				"PRFRAP Profili Rapidi"
			};	
			
			// A second catalogue using PL. and PR. prefixes and module codes without a number
			// suffix; PRFRAP appears in both lists.
			funzioni2025 = new string[] {
				"PL.1 Modellatore fognatura fino a 300 elementi",
				"PL.2 Modellatore reti di bonifica fino a 300 elementi",
				"PL.3 Modellatore idraulico",
				"PL.4 Solutore per reti a pelo libero",
				"PL.5 Estensione per modelli illimitati",
				"PL.6 DTM",
				"PL.7 Profili longitudinali",
				"PL.8 Progettazione",
				"PL.9 Computo",
				"PL.10 Simulazione",
				"PL.11 EXCEL",
				"PL.12 CAD3D",
				"PL.13 GIS",
				"PL.14 BIM",
				"PL.15 Esportazione SWMM",
				"PL.16 Estensione a trapezie",
				"PL.17 Verifica statica delle condotte",
				"PL.18 Elaborazione legge di pioggia",
				"PL.19 Vasca di laminazione",
				"PR.1 Modellatore acquedotto fino a 300 elementi",
				"PR.2 Modellatore reti di bonifica fino a 300 elementi",
				"PR.3 Modellatore idrico",
				"PR.4 Solutore per reti in pressione",
				"PR.5 Estensione per reti illimitate",
				"PR.6 DTM",
				"PR.7 profili longitudinali",
				"PR.8 Progettazione",
				"PR.9 Computo",
				"PR.10 Simulazione",
				"PR.11 EXCEL",
				"PR.12 CAD3D",
				"PR.13 GIS",
				"PR.14 BIM",
				"PR.15 Esportazione in EPANET",
				"PR.16 Verifica statica delle condotte",
				"PR.17 Blocchi di ancoraggio",
				"DTM Elaborazione DTM",
				"VERIDR Verifiche idrauliche",
				"CONDINT Calcolo delle condotte interrate",
				"LEGPIO Elaborazione Legge di pioggia",
				"BLANC Progetto e verifica di blocchi di ancoraggio",
				"INV Invarianza idrologica e idraulica",
				"LAM Laminazione",
				"DEPURA Progetto impianti di depurazione",
				"PRFRAP Profili rapidi"
			};
		}
		
		#region  gestione costruttore multidominio
		
		public override bool isMultiDomain()
		{
			return true;
		}

		/// <summary>
		/// The chain runs top to bottom and the first Contains match wins, so a key that contains a
		/// shorter one must stay above it: 'pressnet' and 'defnet' return their flags before the
		/// 'net' test returns false, and 'prfcor' is tested before 'prf'. For example, "defnet"
		/// gives getFlag("FGN.9") and "xnet" gives false. Some extensions accept any of several
		/// flags: 'dtm' is enabled by DTM.1, FGN.5 or ACQ.5. 'pozz' and 'hecras' follow
		/// zenlelixTaskManager.test and 'prfcor' follows bTest instead of getFlag. 'comuni' and any
		/// unmatched text give false.
		/// </summary>
		public override bool getDomainEnabled(string ext)
		{
			if(ext.Contains("fgn"))return getFlag("FGN.1");
			else if(ext.Contains("acq"))return getFlag("ACQ.1");
			else if(ext.Contains("can"))return getFlag("FGN.17");
			else if(ext.Contains("dtm"))return getFlag("DTM.1") || getFlag("FGN.5") || getFlag("ACQ.5");
			else if(ext.Contains("blanc"))return getFlag("BLANC.1") || getFlag("ACQ.15");
			else if(ext.Contains("veridr"))return getFlag("VERIDR.1");
			else if(ext.Contains("inv"))return getFlag("INV.1");
			else if(ext.Contains("condint"))return getFlag("CONDINT.1") || getFlag("FGN.14") || getFlag("ACQ.14");
			else if(ext.Contains("pozz"))return zenlelixTaskManager.test;
			else if(ext.Contains("dep"))return getFlag("DEPURA.1");
			else if(ext.Contains("lamina"))return getFlag("LAM.1");
			else if(ext.Contains("legpio"))return getFlag("LEGPIO.1");
			else if(ext.Contains("hecras"))return zenlelixTaskManager.test;
			else if(ext.Contains("mapps"))return true;
			else if(ext.Contains("ana"))return true;
			else if(ext.Contains("tip"))return true;
			else if(ext.Contains("btip"))return true;
			else if(ext.Contains("prz"))return true;
			else if(ext.Contains("comuni"))return false;
			else if(ext.Contains("terrain"))return true;
			else if(ext.Contains("pressnet"))return getFlag("ACQ.9");
			else if(ext.Contains("defnet"))return getFlag("FGN.9");
			else if(ext.Contains("net"))return false;
			else if(ext.Contains("prfcor"))return bTest;
			else if(ext.Contains("irrnet"))return bTest;
			else if(ext.Contains("prf"))return getFlag("PRFRAP");
			else return false;
	    }

		/// <summary>
		/// Most groups use exact Equals and only the simulator keys use Contains. So 'fgn' gives
		/// "Reti", but ".fgn" with a dot, or any unlisted extension such as 'dtm', falls through to
		/// "Moduli accessori".
		/// </summary>
		public override string getGroup(string ext)
		{
			if(ext.Equals("fgn") || ext.Equals("acq") || ext.Equals("can") || ext.Equals("irrnet") || ext.Equals("net"))
				return "Reti";
			else if(ext.Contains("pressnet") || ext.Contains("defnet") || ext.Contains("hecras"))
				return "Simulatori";
			else if(ext.Equals("terrain"))
				return "Modelli";
			else if(ext.Equals("ana") || ext.Equals("tip") || ext.Equals("btip") || ext.Equals("prz"))
				return "Archivi";
			else
				return "Moduli accessori";
		}
		
		/// <summary>
		/// 'pozz' must match exactly, while 'hecras' and 'net' match as substrings. Any ext
		/// containing "net", such as pressnet, defnet or irrnet, returns true at the 'net' test.
		/// </summary>
		public override bool getDomainTest(string ext)
		{
			if(ext.Equals("pozz"))return true;
			else if(ext.Contains("hecras"))return true;
			else if(ext.Contains("net"))return true;
			else if(ext.Contains("irrnet"))return true;
			return false;
		}

		/// <summary>
		/// Returns 2 for an 'anagrafica' or 'tipologie' archive under fgn, acq or def, 1 only for a
		/// 'territorio' archive under fgn, and -1 otherwise. tipoArchivio is compared exactly and
		/// ext by substring. A null tipoArchivio throws only when ext contains one of those keys.
		/// </summary>
		public override int getModeArchivio(string ext,string tipoArchivio)
		{
			if(ext.Contains("fgn") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))return 2;
			else if(ext.Contains("acq") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))return 2;
			else if(ext.Contains("def") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))return 2;
			//=========specifici per Territorio
			else if(ext.Contains("fgn") && tipoArchivio.Equals("territorio"))return 1;
			else return -1;
		}

		public override string newbyConvert(int ot_type, string ext)
		{
			return "";
		}

		/// <summary>
		/// With ot_type 113 the ext is compared together with its leading dot, and only '.dtm'
		/// depends on a flag (DTM.1). With any other ot_type, .fgn, .acq and .can match exactly and
		/// any ext containing 'dep' matches. An ext matched by neither branch, e.g. '.def' with
		/// ot_type 200, reaches the final false.
		/// </summary>
		public override bool existWizard(int ot_type,string ext)
		{
			if(ot_type==113)
			{
				if(ext.Equals(".fgn"))return true;//==========disattivabile lasciato per versione base
                else if (ext.Equals(".acq")) return true;
                else if (ext.Equals(".def")) return true;
                else if (ext.Equals(".dtm")) return getFlag("DTM.1");
				else if(ext.Equals(".terrain"))return true;
				else if(ext.Equals(".net"))return true;
			}
			else
			{
				if(ext.Equals(".fgn"))return true;
				else if(ext.Equals(".acq"))return true;
				else if(ext.Equals(".can"))return true;
				else if(ext.Contains("dep"))return true;
			}
			return false;
		}
		
		/// <summary>
		/// Substring tests run in the order fgn, acq, can, and an ext containing none of them gives
		/// 0.
		/// </summary>
		public override int getTypeMainObject(string ext)
		{
            if(ext.Contains("fgn"))return 5000;
            else if(ext.Contains("acq"))return 5020;
            else if (ext.Contains("can")) return 5017;
            else return 0;
        }
		
		public override string getImageName()
		{
			return "EdsIdraulica_start";
		}
		
		public override int getImageWidth()
		{
			return 930;
		}
		
		public override int getImageHeight()
		{
			return 350;
		}
		
		public override string getIconName()
		{
			return "fognature";
		}
		
		public override string getDriverName()
		{
			return "EvnoVoIdraulica";
		}

		/// <summary>
		/// fgn and def need FGN.10 and acq needs ACQ.10. getFlagExportExcel below applies the
		/// identical test, so import and export are always offered together.
		/// </summary>
		public override bool getFlagImportExcel(string ext)
		{
            if (ext.Contains("fgn") && getFlag("FGN.10")) return true;
            else if (ext.Contains("acq") && getFlag("ACQ.10")) return true;
			else if(ext.Contains("def") && getFlag("FGN.10"))return true;
			else return false;
		}

		public override bool getFlagExportExcel(string ext)
		{
            if (ext.Contains("fgn") && getFlag("FGN.10")) return true;
            else if (ext.Contains("acq") && getFlag("ACQ.10")) return true;
			else if(ext.Contains("def") && getFlag("FGN.10"))return true;
			else return false;
		}

		/// <summary>
		/// CAD import is not tied to any flag: any ext containing fgn, acq or def returns true, and
		/// export below follows the same rule.
		/// </summary>
		public override bool getFlagAdvancedImportCAD(string ext)
		{
			if(ext.Contains("fgn"))return true;
            else if (ext.Contains("acq")) return true;
			else if(ext.Contains("def"))return true;
			else return false;
		}
		
		public override bool getFlagAdvancedExportCAD(string ext)
		{
            if (ext.Contains("fgn")) return true;
            else if (ext.Contains("acq")) return true;
			else if(ext.Contains("def"))return true;
			else return false;
		}

		/// <summary>
		/// GIS import and export use the same rule: FGN.12 covers fgn and def, and ACQ.12 covers
		/// acq.
		/// </summary>
		public override bool getFlagImportGIS(string ext)
		{
            if (ext.Contains("fgn") && getFlag("FGN.12")) return true;
            else if (ext.Contains("acq") && getFlag("ACQ.12")) return true;
			else if(ext.Contains("def") && getFlag("FGN.12"))return true;
			else return false;
		}
		
		public override bool getFlagExportGIS(string ext)
		{
            if (ext.Contains("fgn") && getFlag("FGN.12")) return true;
            else if (ext.Contains("acq") && getFlag("ACQ.12")) return true;
			else if(ext.Contains("def") && getFlag("FGN.12"))return true;
			else return false;
		}

		/// <summary>
		/// Unlike the GIS import and export checks, pressnet and swmm extensions are accepted here
		/// without any flag.
		/// </summary>
		public override bool getFlagGIS(string ext)
		{
            if (ext.Contains("fgn") && getFlag("FGN.12")) return true;
            else if (ext.Contains("acq") && getFlag("ACQ.12")) return true;
			else if(ext.Contains("def") && getFlag("FGN.12"))return true;
			else if(ext.Contains("pressnet"))return true;
			else if(ext.Contains("swmm"))return true;
			else return false;
		}

        /// <summary>
        /// FGN.13 covers fgn and def and ACQ.13 covers acq. The export check below also accepts
        /// pressnet without a flag.
        /// </summary>
        public override bool getFlagImportBIM(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.13")) return true;
            else if (ext.Contains("acq") && getFlag("ACQ.13")) return true;
            else if (ext.Contains("def") && getFlag("FGN.13")) return true;
            else return false;
        }

        public override bool getFlagExportBIM(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.13")) return true;
            else if (ext.Contains("acq") && getFlag("ACQ.13")) return true;
            else if (ext.Contains("def") && getFlag("FGN.13")) return true;
			else if(ext.Contains("pressnet"))return true;
			else return false;
		}

		/// <summary>
		/// FGN.8 covers fgn and def and ACQ.8 covers acq; any other ext reaches the final false.
		/// </summary>
		public override bool getFlagAdvancedComputo(string ext)
		{
			if(ext.Contains("fgn") && getFlag("FGN.8"))return true;
            else if (ext.Contains("acq") && getFlag("ACQ.8")) return true;
			else if(ext.Contains("def") && getFlag("FGN.8"))return true;
			return false;
		}

		/// <summary>
		/// The narrower per-network test: FGN.5 for fgn and def, ACQ.5 for acq. getDomainEnabled
		/// also accepts DTM.1 when the dtm domain itself is asked for.
		/// </summary>
		public override bool getFlagDTM(string ext)
		{
            if (ext.Contains("fgn") && getFlag("FGN.5")) return true;
			else if(ext.Contains("acq") && getFlag("ACQ.5"))return true;
			else if(ext.Contains("def") && getFlag("FGN.5"))return true;
			return false;
		}
		#endregion
}
}
