/*
 * Holds the input gathered by the program's wizards and builds new tipologie from existing ones.
 * Most classes are field bags with defaults: span data, plant counts, building parameters with
 * presets chosen by setTipo, terrain corners in local, global or geographic form, and network
 * settings whose Tipo and Ambito defaults are read from the DefNet, AcqNet and FgnNet lists.
 * csiWizardTipologia.create copies a base tipologia, prompts for name, description, listed
 * properties and parameters, and adds the result to the component. It returns null as soon as any
 * answer comes back empty.
 */
using System;
using System.Windows.Forms;

namespace selbeZa
{
    /// <summary>
    /// Parametri del wizard per il calcolo delle luci in un solaio
    /// </summary>
    public class csiWizardDataSezioneSolaio
    {
        /// <summary>
        /// Luci delle campate
        /// </summary>
        public double[] LuciCampate;
        /// <summary>
        /// Sbalzo di sinistra
        /// </summary>
        public double SbalzoSx;
        /// <summary>
        /// Sbalzo di destra
        /// </summary>
        public double SbalzoDx;
        /// <summary>
        /// Numero di campate
        /// </summary>
        public int NumCampate = 1;
        /// <summary>
        /// Tipologia di muro
        /// </summary>
        public string tMuro = "";
        /// <summary>
        /// Tipologia di solaio
        /// </summary>
        public string tSolaio = "";
        /// <summary>
        /// Tipologia di trave
        /// </summary>
        public string tTrave = "";

        /// <summary>
        /// Leaves LuciCampate null and both overhangs at 0; a caller must allocate the array, and
        /// nothing here ties its length to NumCampate.
        /// </summary>
        public csiWizardDataSezioneSolaio()
        {
        }
    }

    public class csiWizardDataImpianto : csiObject
    {
        /// <summary>
        /// Starts at 0, which equals modalita.schema.
        /// </summary>
        public int mode;
        /// <summary>
        /// valori di mode: 0 schematico, 1 modello (frmWizardImp)
        /// </summary>
        public static class modalita
        {
            public const int schema = 0;
        }
        /// <summary>
        /// NumMontantiAntincendio and the two flags below start at 0 and false, while the counts
        /// after them start at 1.
        /// </summary>
        public int NumMontantiAntincendio;
        public bool bPompaggioAntincendio;
        public bool bCentralizzato;
        public int NumPiani = 1;
        public int NumPluviali = 1;
        public int NumColonneScarico = 1;
        public int NumMontantiIdrico = 1;
        public int NumMontantiTermico = 1;
        public int NumMontantiGas = 1;
        public int NumCamini = 1;
        public double H = 5;
        public double SuperficieMassetti = 100;
        public string TipoFognatura = "mista";
        public string TipoImpianto = "fanghi attivi";
        /// <summary>
        /// abEq and the BOD, Cidr, Azoto, Fosforo and SST values are preset numbers; nothing in
        /// this class checks their ranges.
        /// </summary>
        public int abEq = 1000;
        public double BOD = 1000;
        public double Cidr = 160;
        public double Azoto = 2.2;
        public double Fosforo = 2;
        public double SST = 90;

        public csiWizardDataImpianto(csiComponent component)
            : base(component)
        {
        }
    }
    /// <summary>
    /// Dati del wizard di ambiente
    /// </summary>
    public class csiWizardDataEdiMod : csiObject
    {
        /// <summary>
        /// Fields without an initializer start at false or 0; of these, setTipo changes only
        /// bInterrato and bMansarda.
        /// </summary>
        public bool bInterrato;
        public bool bMansarda;
        public bool bMakeMuri;
        public int nNegozi;
        public int nBox;
        public int nCantinole;
        public double SupCommUnità;
        public double PrezzoUnità;
        public double RnUnità;
        public int iTipoCopertura;
        public double copHGronda;
        public bool bImpiantoCentralizzato;
        public bool bMakeMassetti;
        public bool bCondominio;

        public String Tipo = "";
        public String Nome = "";
        public String Descrizione = "";
        public String Indirizzo = "";
        public double ediLx = 10;
        public double ediLy = 10;
        public double ediElevation = 5.40;
        public int nPiani = 2;
        public double hPiano = 270;
        public double hInterrato = 400;
        public double hMansarda = 200;
        public int nAscensori = 1;
        public int nScale = 1;

        public string Categoria = "";
        public string Struttura = "";
        public double hSolaio = 30;
        public int nUnità = 4;
        public int nImmobili = 4;
        public bool uiPT = true;
        public string NomeUnità = "A1";
        public string DescrizioneUnità = "Appartamento";
        public string PianoUnità = "Piano1";
        public string InternoUnità = "1";
        public int copNumMasettiX = 2;
        public int copNumMasettiY = 2;
        public double copHColmo = 150;
        public double copLCornicione = 50;
        public bool bMakeUnità = true;
        public bool bMakeVaniUnità = true;
        public bool bMakeAscensoriScale = true;
        public bool bMakeCopertura = true; 
        public bool bMakeFaldeTetto = true;

        public csiWizardDataEdiMod(csiComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// Applies a preset for four Tipo strings, matched by exact, case-sensitive Equals. Any
        /// other value is stored in Tipo but leaves Descrizione and the dimensions untouched. A
        /// null Tipo throws at the first Equals.
        /// </summary>
        public void setTipo(String Tipo)
        {
            this.Tipo = Tipo;
            // Example: "Edificio multipiano" gives ediLx 18, ediLy 10, 4 floors, 8 units, hPiano
            // 270 and hSolaio 30, with bInterrato and bMansarda false.
            if (Tipo.Equals("Edificio multipiano"))
            {
                this.Descrizione = Tipo;
                this.ediLx = 18;
                this.ediLy = 10;
                this.nPiani = 4;
                this.bInterrato = false;
                this.bMansarda = false;
                this.nUnità = 8;
                this.hPiano = 270;
                this.hSolaio = 30;
            }
            else if (Tipo.Equals("Casa singola"))
            {
                this.Descrizione = Tipo;
                this.ediLx = 18;
                this.ediLy = 10;
                this.nPiani = 3;
                this.bInterrato = true;
                this.bMansarda = true;
                this.nUnità = 1;
                this.hPiano = 270;
                this.hSolaio = 30;
            }
            else if( Tipo.Equals("Case associate"))
            {
                this.Descrizione = Tipo;
                this.ediLx = 18;
                this.ediLy = 10;
                this.nPiani = 2;
                this.bInterrato = false;
                this.bMansarda = false;
                this.nUnità = 2;
                this.hPiano = 270;
                this.hSolaio = 30;
            }
            else if (Tipo.Equals("Capannone"))
            {
                // Sets only the 35 x 15 footprint, one floor and hPiano 450; bInterrato,
                // bMansarda, nUnità and hSolaio keep whatever they held, including values left by
                // an earlier setTipo call.
                this.Descrizione = Tipo;
                this.ediLx = 35;
                this.ediLy = 15;
                this.nPiani = 1;
                this.hPiano = 450;
            }
        }
    }

    /// <summary>
    /// Dati del wizard di ambiente
    /// </summary>
    public class csiWizardDataTerrain : csiObject
    {
        /// <summary>
        /// Records which setter last filled coords: 0 for setLocal, 1 for setGlobal and 2 for
        /// setGeo.
        /// </summary>
        public int syscoord;
        /// <summary>
        /// coords and geo hold four corners each, in the order the setters write them.
        /// </summary>
        public point3D[] coords;
        public point2D[] geo;
        public string Comune = "NAPOLI";
        public string template = "";
        public string raster = "";
        public string dem = "";
        public string terreno = "";
        public GIS.worldData rasterWorld;
        public GIS.worldData demWorld;
        public double dAb;
        public bool bFalda;
        public double Zw;
        public bool bMapOnline;

        public csiWizardDataTerrain(csiComponent component)
            : base(component)
        {
            // coords must be allocated before setLocal runs, since setLocal writes into it; the
            // default is a flat 1000 x 1000 area at height 0.
            this.coords = new point3D[4];
            this.setLocal(1000, 1000, 0);
            this.geo = new point2D[4];
            this.geo[0] = new point2D(0, 0);
            this.geo[1] = new point2D(0, 0);
            this.geo[2] = new point2D(0, 0);
            this.geo[3] = new point2D(0, 0);
            this.syscoord = 0;
        }
        public void setLocal(double B, double H, double Zm)
        {
            this.setLocal(B, H, Zm, Zm, Zm, Zm);
            this.syscoord = 0;
        }
        /// <summary>
        /// Corners run (0,0), (B,0), (B,H), (0,H), each with its own height; e.g. B=1000, H=500
        /// puts coords[2] at (1000, 500, Z3).
        /// </summary>
        public void setLocal(double B, double H, double Z1, double Z2, double Z3, double Z4)
        {
            this.coords[0] = new point3D(0, 0, Z1);
            this.coords[1] = new point3D(B, 0, Z2);
            this.coords[2] = new point3D(B, H, Z3);
            this.coords[3] = new point3D(0, H, Z4);
            this.syscoord = 0;
        }
        /// <summary>
        /// Copies each point into a new point3D instead of keeping the caller's objects, so later
        /// changes to P1..P4 do not move the terrain.
        /// </summary>
        public void setGlobal(point3D P1, point3D P2, point3D P3, point3D P4)
        {
            this.coords[0] = new point3D(P1.x, P1.y, P1.z);
            this.coords[1] = new point3D(P2.x, P2.y, P2.z);
            this.coords[2] = new point3D(P3.x, P3.y, P3.z);
            this.coords[3] = new point3D(P4.x, P4.y, P4.z);
            this.syscoord = 1;
        }
        public void setGeo(point3D P1, point3D P2, point3D P3, point3D P4, point2D G1, point2D G2, point2D G3, point2D G4)
        {
            // setGlobal stores the corners and sets syscoord to 1; the assignment at the end
            // raises it to 2, so it must stay after this call.
            this.setGlobal(P1, P2, P3, P4);
            this.geo[0] = new point2D(G1.x, G1.y);
            this.geo[1] = new point2D(G2.x, G2.y);
            this.geo[2] = new point2D(G3.x, G3.y);
            this.geo[3] = new point2D(G4.x, G4.y);
            this.syscoord = 2;
        }
    }

    public class csiWizardDataNet : csiObject
    {
        public double terOrgX, terOrgY, Qtm, upperLeftQt, upperRightQt, lowerLeftQt, lowerRightQt;
        public csiElement elem;
        public bool bEdsImport;
        public bool bMakeElem;
        public String Comune = "NAPOLI";
        public double terLx = 1000;
        public double terLy = 1000;
        public String Nome = "Rete";
        public String Tipo = "";
        public String Sfondo = "";
        public double L_elem = 100;
        public string Tipo_elem = "";
        public bool bCalc = true;

        public csiWizardDataNet(csiComponent component)
            : base(component)
        {
            // Reads the first entry of DefNet._ListofTipo, so that list must hold at least one
            // entry when this object is built.
            this.Tipo = DefNet._ListofTipo[0];
            this.Tipo_elem = "canale.default";
        }
    }

    public class csiWizardDataAcqNet : csiObject
    {
        public double terOrgX, terOrgY, Qtm, upperLeftQt, upperRightQt, lowerLeftQt, lowerRightQt;
        public bool bAmbienteSimulazione;
        public csiElement condotta;
        public bool bEdsImport;
        public bool bMakeCondotta;
        public String Comune = "NAPOLI";
        public double terLx = 1000;
        public double terLy = 1000;
        public String Nome = "1";
        /// <summary>
        /// These initializers read index 1 of AcqNet._ListofTipo and AcqNet._ListofAmbito, so both
        /// need at least two entries, or construction fails with an index error.
        /// </summary>
        public String Tipo = AcqNet._ListofTipo[1];
        public String Ambito = AcqNet._ListofAmbito[1];
        public String Sfondo = "";
        public String FormulaScabrezza = "Gauckler-Strickler";
        public double L_cond = 100;
        public string Tipo_cond = "condotta.tipo";
        public bool bCalc = true;

        public csiWizardDataAcqNet(csiComponent component)
            : base(component)
        {
        }
    }
    public class csiWizardDataFgnNet : csiObject
    {
        public double terOrgX, terOrgY, Qtm, upperLeftQt, upperRightQt, lowerLeftQt, lowerRightQt;
        public csiElement collettore;
        public bool bAmbienteSimulazione;
        public int legpio;
        public bool bEdsImport;
        public bool bMakeCollettore;
        public bool bMakePioggia;
        public String Comune = "NAPOLI";
        public double terLx = 1000;
        public double terLy = 1000;
        public double dAb = 1000;
        public String Nome = "1";
        /// <summary>
        /// Read during construction: FgnNet._ListofTipo needs at least one entry and
        /// FgnNet._ListofAmbito at least two.
        /// </summary>
        public String Tipo = FgnNet._ListofTipo[0];
        public String Ambito = FgnNet._ListofAmbito[1];
        public String Sfondo = "";
        public double Dotazione = 300;
        public double Kp = 3;
        public double Cp = 0.8;
        public double L_coll = 100;
        public double I_coll = 1;
        public string Tipo_coll = "collettore.tipo";
        public String Metodo = "(non assegnato)";
        /// <summary>
        /// Each legpio group keeps its own coefficients; legpio2 adds a second a1/n1 pair and
        /// legpio2_to, and csiWizardDataDefNet repeats the same defaults.
        /// </summary>
        public double legpio1_a = 62;
        public double legpio1_n = 0.65;
        public double legpio2_a = 62;
        public double legpio2_n = 0.65;
        public double legpio2_a1 = 62;
        public double legpio2_n1 = 0.55;
        public double legpio2_to = 6;
        public double legpio3_a = 62;
        public double legpio3_b = 0.1;
        public double legpio3_m = 0.4;
        public bool bCalc = true;

        public csiWizardDataFgnNet(csiComponent component)
            : base(component)
        {
        }
    }
    public class csiWizardDataDefNet : csiObject
    {
        public double terOrgX, terOrgY, Qtm, upperLeftQt, upperRightQt, lowerLeftQt, lowerRightQt;
        public csiElement canale;
        public int legpio;
        public bool bEdsImport;
        public bool bMakeCanale;
        public bool bMakePioggia;
        public String Comune = "NAPOLI";
        public double terLx = 1000;
        public double terLy = 1000;
        public String Nome = "Rete";
        /// <summary>
        /// As in csiWizardDataNet, DefNet._ListofTipo must hold at least one entry before this
        /// object is created.
        /// </summary>
        public String Tipo = DefNet._ListofTipo[0];
        public String Sfondo = "";
        public double L_can = 100;
        public double I_can = 1;
        public string Tipo_can = "canale.tipo";
        public double legpio1_a = 62;
        public double legpio1_n = 0.65;
        public double legpio2_a = 62;
        public double legpio2_n = 0.65;
        public double legpio2_a1 = 62;
        public double legpio2_n1 = 0.55;
        public double legpio2_to = 6;
        public double legpio3_a = 62;
        public double legpio3_b = 0.1;
        public double legpio3_m = 0.4;
        public bool bCalc = true;

        public csiWizardDataDefNet(csiComponent component)
            : base(component)
        {
        }
    }

    /// <summary>
    /// Dati delle tipologie usate in Wizard
    /// </summary>
    public class csiWizardTipologia
    {
        public String title;
        public String baseName;
        public String[] props;
        public String[] parameters;
        public int icon;

        /// <summary>
        /// Keeps the props and parameters arrays by reference, so later changes the caller makes to
        /// them alter what create asks for; either array may be null, and create then skips it.
        /// </summary>
        public csiWizardTipologia(String title, String baseName, String[] props, string[] parameters, int icon)
        {
            this.title = title;
            this.baseName = baseName;
            this.props = props;
            this.parameters = parameters;
            this.icon = icon;
        }
        /// <summary>
        /// Every early return happens before addNewObject is called, so an abandoned wizard adds
        /// neither the tipologia nor a category.
        /// </summary>
        public csiTipologia create(csiComponent component)
        {
            csiTipologia tipologia = null;
            //estraggo la tipologia base dalla quale creare
            csiTipologia baseTipologia = component.getTipologia(this.baseName, true);
            if (baseTipologia == null) return null;
            //chiedo il nome
            String tNome = csiActionCommand.getInputString(component, this, "Nome", "", 250);
            if (tNome.Equals("")) return null;
            //chiedo la descrizione
            String tDescrizione = csiActionCommand.getInputString(component, this, "Descrizione", "", 250);
            if (tDescrizione.Equals("")) return null;
            // Both lookups use the base tipologia's Categoria, first in cmpTipologie and then in
            // the component, and are done before anything is added so the final step can tell
            // whether the component lacks that category.
            csiCategoriaTipologia catOfBase = (csiCategoriaTipologia)component.cmpTipologie.getObject(226, "Descrizione", baseTipologia.Categoria);
            csiCategoriaTipologia catOfNode = (csiCategoriaTipologia)component.getObject(226, "Descrizione", baseTipologia.Categoria);
            tipologia = new csiTipologia(component);
            // setDefault runs before copyFrom so the base's values overwrite the defaults, and
            // Nome and Descrizione are assigned after copyFrom so the copy cannot overwrite the
            // user's answers.
            tipologia.createDataRow();
            tipologia.setDefault();
            tipologia.copyFrom(baseTipologia);
            tipologia.Nome = tNome;
            tipologia.Descrizione = tDescrizione;
            //chiedo le altre proprietà
            if (this.props != null)
                foreach (String prop in this.props)
                {
                    //estraggo il valore
                    String propName = tipologia.getVarS(prop);
                    String propTitle = tipologia.getDescriptionAttribute(prop);
                    Type propType = tipologia.getPropertyType(prop);
                    // Only String and Double properties get a prompt; any other type keeps its
                    // copied value, which is written back unchanged unless it is empty, in which
                    // case create returns null.
                    if (propType.Name.Equals("String"))
                        propName = csiActionCommand.getInputString(component, this, propTitle, propName, 250);
                    else if (propType.Name.Equals("Double"))
                        propName = csiActionCommand.getInputString(component, this, propTitle, propName, 250);
                    if (propName.Equals("")) return null;
                    tipologia.setVarS(prop, propName);
                }
            if (this.parameters != null)
                foreach (String parameter in this.parameters)
                {
                    String parName = tipologia.getParameterS(parameter);
                    String parTitle = parameter;
                    //ottengo il titolo del parametro
                    csiParametro par = (csiParametro)component.getObject(225, "Nome", parameter);
                    if (par != null)
                        parTitle = par.Descrizione;
                    if (par != null && par.Tipo.Equals("double"))
                    {
                        parName = csiActionCommand.getInputString(component, this, parTitle, parName, 250);
                    }
                    else if (par != null && par.Tipo.Contains("string#"))
                    {
                        // For a Tipo such as "string#Muri", the text after the 7-character prefix
                        // becomes the category filter, here Categoria LIKE 'Muri'; an empty
                        // remainder ends create with null.
                        String typeOf = par.Tipo.Substring(7);
                        if (!typeOf.Equals(""))
                        {
                            // Single quotes are doubled so the category stays a valid literal
                            // inside the filter; the chosen tipologia's Nome becomes the parameter
                            // value.
                            csiTipologia tipologiaTmp = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona " + parTitle, 208, "Categoria LIKE '" + typeOf.Replace("'", "''") + "'", false, component.getCmpArchivio("tipologie"), false);
                            if (tipologiaTmp == null) return null;
                            parName = tipologiaTmp.Nome;
                        }
                        else
                            return null;
                    }
                    else if (par != null && par.Tipo.Equals("string"))
                    {
                        parName = csiActionCommand.getInputString(component, this, parTitle, parName, 250);
                    }
                    // An empty value, whether typed by the user or copied from the base, abandons
                    // the new tipologia.
                    if (parName.Equals("")) return null;
                    tipologia.setParameter(parameter, parName);
                }
            component.addNewObject(tipologia);
            //Se esiste cat of Base e NON esiste cat Of Node, allora creo la catOfNode
            if (catOfBase != null && catOfNode == null)
            {
                // Runs only when the base category exists in cmpTipologie but not in the
                // component; the new category is added before copyFrom, so it is registered first
                // and then receives the base's values.
                catOfNode = new csiCategoriaTipologia(component);
                catOfNode.createDataRow();
                catOfNode.setDefault();
                component.addNewObject(catOfNode);
                catOfNode.copyFrom(catOfBase);
            }
            return tipologia;
        }
    }
}
