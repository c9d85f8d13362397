/*
 * Describes one application to the csiApp host. It supplies the version, numeric code, title,
 * start image, icon and driver name, and the catalogue of licensable feature codes. It also
 * answers, per extension, which document domains are enabled, how they are grouped, whether they
 * are test-only, which wizards and archive modes apply, and which toolbar features are on. Most
 * answers combine an extension test with getFlag on a code that is the leading token of an entry
 * in funzioni, for example "FGN.10" for the EXCEL entry. Methods test extensions differently: some
 * use Contains, some use Equals, and existWizard compares against dotted strings while the others
 * use bare names, so one query string can be handled differently from method to method.
 */
using System;
using System.Windows.Forms;
using csiUtility;


namespace selbeZa
{
	public class appEvnoVoIdraulica : csiApp
	{
		public override String getVersion() { return "8.0.12.1"; }

		public override int getCode() { return 120; }

		public override string getAppTitle() { return "EvnoVo Idraulica 2024"; }

		/// <summary>
		/// long.MaxValue has every bit set except the sign bit, so a test of any bit from 0 to 62
		/// against this value finds it set.
		/// </summary>
		public override long getTestFlags() { return long.MaxValue; }


		public appEvnoVoIdraulica() : base("EvnoVo Idraulica")
		{
		config = (long)(csiModuscriptFormMain.cfg.IDRAULICA);


		//Codice identificativo aPPLICAZIONE
		code = "EvnoVoIdraulica";



		//***Lista delle funzioni supportate
		funzioni = new string[]
			    {
				"FGN.1 Modellatore reti fino a 300 collettori" ,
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

        // Second feature catalogue, using PL and PR codes. The getFlag calls in this class name
        // codes from funzioni, and PRFRAP is the only code found in both lists.
        funzioni2025 = new string[]
                {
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



        /// <summary>
        /// Declares several domains; the per-extension methods below describe each of them
        /// separately.
        /// </summary>
        public override bool isMultiDomain()
        {
            return true;
        }

        /// <summary>
        /// Extensions are matched by substring and the first matching test decides, so order is
        /// binding: "pressnet", "defnet" and "irrnet" must stay ahead of "net", and "prfcor" ahead of "prf".
        /// Unknown extensions are disabled.
        /// </summary>
        public override bool getDomainEnabled( string ext )
        {
            // Each network domain has its own gate: "fgn" needs FGN.1, "acq" needs ACQ.1, and
            // "can" needs FGN.17 rather than a base modeller code.
            if (ext.Contains("fgn"))
            {
                return getFlag("FGN.1");
            }

            if (ext.Contains("acq"))
            {
                return getFlag("ACQ.1");
            }

            if (ext.Contains("can"))
            {
                return getFlag("FGN.17");
            }

            // Some domains open by more than one route: "dtm" is on with the standalone code DTM.1
            // or with the DTM code of either network list (FGN.5, ACQ.5). "blanc" and "condint"
            // below follow the same pattern.
            if (ext.Contains("dtm"))
            {
                return getFlag("DTM.1") || getFlag("FGN.5") || getFlag("ACQ.5");
            }

            if (ext.Contains("blanc"))
            {
                return getFlag("BLANC.1") || getFlag("ACQ.15");
            }
            
            if (ext.Contains("veridr"))
            {
                return getFlag("VERIDR.1");
            }
            
            if (ext.Contains("inv"))
            {
                return getFlag("INV.1");
            }
            
            if (ext.Contains("condint"))
            {
                return getFlag("CONDINT.1") || getFlag("FGN.14") || getFlag("ACQ.14"); ;
            }

            // pozz and hecras follow the static csiTaskManager.test switch, while irrnet and
            // prfcor further down follow the inherited bTest field, so two separate switches are
            // involved.
            if (ext.Contains("pozz"))
            {
                return csiTaskManager.test;
            }

            if (ext.Contains("dep"))
            {
                return getFlag("DEPURA.1");
            }
            
            if (ext.Contains("lamina"))
            {
                return getFlag("LAM.1");
            }

            if (ext.Contains("legpio"))
            {
                return getFlag("LEGPIO.1");
            }

            if (ext.Contains("hecras"))
            {
                return csiTaskManager.test;
            }

            // mapps, ana, tip, btip, prz and terrain return true with no getFlag check; comuni
            // returns false.
            if (ext.Contains("mapps"))
            {
                return true;
            }

            if (ext.Contains("ana"))
            {
                return true;
            }

            if (ext.Contains("tip"))
            {
                return true;
            }

            if ( ext.Contains("btip"))
            {
                return true;
            }

            if (ext.Contains("prz"))
            {
                return true;
            }

            if (ext.Contains("comuni")) 
            { 
                return false;
            }

            if (ext.Contains("terrain"))
            {
                return true;
            }

            // Trace: "pressnet" contains none of the substrings tested above, so it reaches this
            // check and depends on ACQ.9, the simulation code of the ACQ list.
            if (ext.Contains("pressnet"))
            {
                return getFlag("ACQ.9");
            }

            if (ext.Contains("defnet"))
            {
                return getFlag("FGN.9");
            }

            if (ext.Contains("irrnet"))
            {
                return bTest;
            }

            // Any other extension containing "net" that got this far is disabled, including the
            // bare "net".
            if (ext.Contains("net"))
            {
                return false;
            }

            if (ext.Contains("prfcor"))
            {
                return bTest;
            }

            // profili longitudinali
            if (ext.Contains("prf"))
            {
                return getFlag("PRFRAP");
            }

            // default ... spegne
            return false;
        }

        public override string getGroup( string ext )
        {
            // Network names must match exactly, so "fgn" lands in Reti but a longer name
            // containing it falls through; simulators are matched by substring. Example: "dtm"
            // matches nothing and ends in Moduli accessori.
            if (ext.Equals("fgn") || ext.Equals("acq") || ext.Equals("can") || ext.Equals("irrnet") || ext.Equals("net"))
            {
                return "Reti";
            }

            if (ext.Contains("pressnet") || ext.Contains("defnet") || ext.Contains("hecras"))
            {
                return "Simulatori";
            }

            if (ext.Equals("terrain"))
            {
                return "Modelli";
            }

            if (ext.Equals("ana") || ext.Equals("tip") || ext.Equals("btip") || ext.Equals("prz"))
            {
                return "Archivi";
            }

            return "Moduli accessori";
        }
        /// <summary>
        /// pozz must match exactly, while hecras and anything containing "net" (pressnet, defnet,
        /// irrnet, net) are test domains; every other extension gives false.
        /// </summary>
        public override bool getDomainTest( string ext )
        {
            if (ext.Equals("pozz"))
            {
                return true;
            }

            if (ext.Contains("hecras"))
            {
                return true;
            }

            if (ext.Contains("net"))
            {
                return true;
            }

            if (ext.Contains("irrnet"))
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Returns 2 for the anagrafica and tipologie archives of any extension containing fgn, acq
        /// or def, so defnet counts too. Returns 1 only for the territorio archive of fgn, and -1
        /// otherwise. Example: ("acq", "territorio") matches no rule and gives -1.
        /// </summary>
        public override int getModeArchivio( string ext, string tipoArchivio)
        {
            if (ext.Contains("fgn"))
            {
                if (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")) return 2;
            }
            if (ext.Contains("acq"))
            {
                if (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")) return 2;
            }
            if (ext.Contains("def"))
            {
                if (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")) return 2;
            }

            if (ext.Contains("fgn") && tipoArchivio.Equals("territorio")) return 1;

            return -1;
        }
        /// <summary>
        /// Returns an empty string for every type and extension.
        /// </summary>
        public override string newbyConvert( int ot_type, string ext)
        {
            return "";
        }

        /// <summary>
        /// The rule set depends on ot_type. With 113, the dotted extensions .fgn, .acq, .def,
        /// .terrain and .net have a wizard, and .dtm needs DTM.1. With any other type, only .fgn,
        /// .acq, .can and anything containing "dep" do. Example: ".def" gives true with 113 and
        /// false otherwise.
        /// </summary>
        public override bool existWizard(int ot_type, string ext)
        {
            if (ot_type == 113)
                {
                    if (ext.Equals(".fgn"))
                        {
                            return true;
                        }
                    if (ext.Equals(".acq"))
                        {
                            return true;
                        }
                    if (ext.Equals(".def"))
                        {
                            return true;
                        }
                    if (ext.Equals(".dtm"))
                        {
                            return getFlag("DTM.1");
                        }
                    if (ext.Equals(".terrain"))
                        {
                            return true;
                        }
                    if (ext.Equals(".net"))
                		{
			            return true;
	                    }

                }
            else
				{
                if (ext.Equals(".fgn"))
                    {
                    return true;
                    }
                if (ext.Equals(".acq"))
                    {
                    return true;
                    }
                if (ext.Equals(".can"))
                    {
                    return true;
                   }
                if (ext.Contains("dep"))
                    {
                        return true;
                   }

                }

            return false;
        }

        /// <summary>
        /// Main object type by substring: fgn gives 5000, acq 5020, can 5017, and anything else 0.
        /// "defnet" matches none of them and gives 0.
        /// </summary>
        public override int getTypeMainObject( string ext )
        {
            if (ext.Contains("fgn"))
            {
                return 5000;
            }

            if (ext.Contains("acq"))
            {
                return 5020;
            }

            if (ext.Contains("can"))
            {
                return 5017;
            }


            return 0;
        }

        public override string getImageName()
        {
            return "EdsIdraulica_start";
        }

        // dimensioni in pixel dell'immagine di avvio
        public override int getImageWidth()
        {
            return 930;
        }
        public override int getImageHeight()
        {
            return 350;
        }
      
        // nome icona
        public override string getIconName()
        {
            return "fognature";
        }

        // nome driver
        public override string getDriverName()
        {
            return "EvnoVoIdraulica";
        }

        // toolsbar functions
        public override bool getFlagImportExcel( string ext)
        {
            // A false flag does not end the method; the string is still tested against the next
            // substrings, and false comes back when none grants it. Extensions containing def,
            // defnet included, are gated by the FGN code, like fgn.
            if (ext.Contains("fgn")) if (getFlag("FGN.10")) return true;
            if (ext.Contains("acq")) if (getFlag("ACQ.10")) return true;
            if (ext.Contains("def")) if (getFlag("FGN.10")) return true;
            return false;
        }
        public override bool getFlagExportExcel( string ext)
        {
            // Export applies the same codes and order as import.
            if (ext.Contains("fgn")) if (getFlag("FGN.10")) return true;
            if (ext.Contains("acq")) if (getFlag("ACQ.10")) return true;
            if (ext.Contains("def")) if (getFlag("FGN.10")) return true;
            return false;
        }

   
        /// <summary>
        /// CAD import and export need no licence code: any extension containing fgn, acq or def is
        /// enabled.
        /// </summary>
        public override bool getFlagAdvancedImportCAD( string ext)
        {
            if (ext.Contains("fgn")) return true;
            if (ext.Contains("acq")) return true;
            if (ext.Contains("def")) return true;
            return false;
        }
        public override bool getFlagAdvancedExportCAD( string ext)
        {
            if (ext.Contains("fgn")) return true;
            if (ext.Contains("acq")) return true;
            if (ext.Contains("def")) return true;
            return false;
        }


        public override bool getFlagImportGIS( string ext)
        {
                 if (ext.Contains("fgn")) if (getFlag("FGN.12")) return true;
                 if (ext.Contains("acq")) if (getFlag("ACQ.12")) return true;
                 if (ext.Contains("def")) if (getFlag("FGN.12")) return true;
            return false;
        }
        public override bool getFlagExportGIS( string ext)
        {
                 if (ext.Contains("fgn")) if (getFlag("FGN.12")) return true;
                 if (ext.Contains("acq")) if (getFlag("ACQ.12")) return true;
                 if (ext.Contains("def")) if (getFlag("FGN.12")) return true;
            return false;
        }
        /// <summary>
        /// Besides the FGN.12 and ACQ.12 gates, pressnet and swmm turn GIS on with no code.
        /// "defnet" with FGN.12 off falls through every test and gives false, since it contains
        /// neither.
        /// </summary>
        public override bool getFlagGIS(string ext)
        {
            if (ext.Contains("fgn")) if (getFlag("FGN.12")) return true;
            if (ext.Contains("acq")) if (getFlag("ACQ.12")) return true;
            if (ext.Contains("def")) if (getFlag("FGN.12")) return true;
            if (ext.Contains("pressnet")) return true;
            if (ext.Contains("swmm")) return true;
            return false;
        }



        public override bool getFlagImportBIM( string ext)
        {
                 if (ext.Contains("fgn")) if (getFlag("FGN.13")) return true;
                 if (ext.Contains("acq")) if (getFlag("ACQ.13")) return true;
                 if (ext.Contains("def")) if (getFlag("FGN.13")) return true;
            return false;
        }
        /// <summary>
        /// Unlike BIM import, export also accepts pressnet with no code check.
        /// </summary>
        public override bool getFlagExportBIM( string ext)
        {
                 if (ext.Contains("fgn")) if (getFlag("FGN.13")) return true;
                 if (ext.Contains("acq")) if (getFlag("ACQ.13")) return true;
                 if (ext.Contains("def")) if (getFlag("FGN.13")) return true;
            
            if (ext.Contains("pressnet")) return true;
            
            return false;
        }


        /// <summary>
        /// Computo follows FGN.8 for fgn and def, and ACQ.8 for acq.
        /// </summary>
        public override bool getFlagAdvancedComputo( string ext)
        {
                 if (ext.Contains("fgn")) if (getFlag("FGN.8")) return true;
                 if (ext.Contains("acq")) if (getFlag("ACQ.8")) return true;
                 if (ext.Contains("def")) if (getFlag("FGN.8")) return true;
            return false;
        }
        /// <summary>
        /// Narrower than the dtm test in getDomainEnabled: here DTM.1 alone does not turn the
        /// feature on for a network file; only FGN.5 or ACQ.5 does.
        /// </summary>
        public override bool getFlagDTM( string ext)
        {
                 if (ext.Contains("fgn")) if (getFlag("FGN.5")) return true;
                 if (ext.Contains("acq")) if (getFlag("ACQ.5")) return true;
                 if (ext.Contains("def")) if (getFlag("FGN.5")) return true;
            return false;
        }

	}
}
