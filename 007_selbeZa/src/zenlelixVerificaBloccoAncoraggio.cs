/*
 * Models one anchor-block check for a pressurised pipe. Each input and result lives as a named
 * variable in the object's data, and the public properties expose these variables to a property
 * grid grouped by the cat* captions. recalc reads the GEO load combination fetched in init, so
 * init must run first. recalc derives the hydrostatic thrust for the chosen position, the block
 * geometry and weight, the passive earth thrust and the bearing limit, then compares design
 * actions with resistances for sliding, overturning and bearing, storing each ratio and a verdict
 * string. getCommands builds commands keyed by title and ExecuteAction dispatches on those titles,
 * while draw and printRelazioneCalcolo render the stored values as drawings and a report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Property values are read and written through getVar/setVar, so a read-only property below
    /// shows only what recalc last stored under its name.
    /// </summary>
    public class csiVerificaBloccoAncoraggio : csiObject
    {
        /// <summary>
        /// Category captions for the property grid; the letter prefixes make the alphabetical
        /// category sort follow A, C, D, E, G, R, V, and each property names one of these in its
        /// Category attribute.
        /// </summary>
        protected const String catGenerale = "A) Generali";
        protected const String catTubazione = "C) Tubazione";
        protected const String catBlocco = "D) Blocco";
        protected const String catTerreno = "E) Terreno";
        protected const String catCalcoli = "G) Calcoli";
        protected const String catRisultanti = "R) Risultanti";
        protected const String catVerificaScorrimento = "V.1) Verifica scorrimento";
        protected const String catVerificaRibaltamento = "V.2) Verifica ribaltamento";
        protected const String catVerificaCaricoLimite = "V.3) Verifica carico limite";
        /// <summary>
        /// Static, so one terrain name list is shared by every instance; each call to init refills
        /// it.
        /// </summary>
        protected static String[] _ListofTerreni = null;
        /// <summary>
        /// The four positions offered for TipoPosizione by objStringConverter.
        /// calcSpintaIdrostatica and draw test these exact strings, so renaming an entry here needs
        /// the same change there.
        /// </summary>
        protected static String[] _ListofTipoPosizione = { "curva", "riduzione", "estremità", "diramazione" };

        /// <summary>
        /// Both references are set only in init; recalc dereferences combGEO, so an instance built
        /// with the one-argument constructor, or with bInit false, needs init before recalc.
        /// </summary>
        protected csiProgettoBlocchiAncoraggio progetto;
        protected csiCombinazioneCaricoGEO combGEO;
        public csiVerificaBloccoAncoraggio(csiComponent component):base(component,0)
        {
        }
        public csiVerificaBloccoAncoraggio(csiComponent component, int index) : base(component, index)
        {
            // Runs init at construction, so progetto and combGEO are available to recalc right
            // away.
            init();
        }
        public csiVerificaBloccoAncoraggio(csiComponent component, int index,bool bInit) : base(component, index)
        {
            // With bInit false the object is built without init, and combGEO stays null until init
            // is called.
            if (bInit)
            {
                init();
            }

        }
        /// <summary>
        /// Inizializzazioni
        /// </summary>
        public override void init()
        {
            base.init();
            // Refills the shared static terrain list from the 'Terreni' category, handing the
            // current array to fillStringList.
            _ListofTerreni = component.fillStringList(_ListofTerreni, 208 , "Nome", "Categoria", "Terreni", false);
            // Fetches the project object and the GEO load combination, both with index 1; the
            // combination supplies the partial factors that recalc hands to SL.
            progetto = (csiProgettoBlocchiAncoraggio)component.getObject((int)csiTypeName.PROGETTO_BLOCCHI_ANCORAGGIO,1);
            combGEO = (csiCombinazioneCaricoGEO)component.getObject(140, 1);   //Recupero combinazione carico GEO
        }

        /// <summary>
        /// default di un verifica
        /// </summary>

        public override void setDefault()
        {
            base.setDefault();
            // Copies the values of the stored default object of this type, the one prepared by the
            // static setDefault, and then assigns a generated name with the 'VER' prefix.
            copyFrom(component.getObject(this.csiType()));         //copia da default
            Nome = component.getNextName(this.csiType(), "VER");   //sequenza
        }
        /// <summary>
        /// setDefault
        /// </summary>
        /// <param name="component">container componente</param>
        static public void setDefault(csiComponent component)
        {
            // Prepares the per-type default object that instance setDefault copies from. It gets a
            // data row, is initialised and defaulted, and receives a 500 mm diameter before it is
            // registered as the default. If no object of this type exists, the method does
            // nothing.
            csiVerificaBloccoAncoraggio aProp = (csiVerificaBloccoAncoraggio)component.getObject((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO);
            if (!Object.Equals(aProp, null))
            {
                aProp.createDataRow(false);
                aProp.init();
                aProp.setDefault();
                aProp.diametro = 500;
                component.setDefaultObject(aProp);
            }
        }
        /// <summary>
        /// ©objectName
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "VerificaBloccoAncoraggio";
        }
        /// <summary>
        /// ©csiType
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return (int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO;
        }
        /// <summary>
        /// ©getIcon
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return (int)csiIcon.ICON_VERIFICA_BLOCCO_ANCORAGGIO;
        }
        /// <summary>
        /// Check
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, a name already used by an object of this type is rejected; in every mode
            // an empty name is rejected. The duplicate test runs first, so an empty name on insert
            // gets the duplicate message only when another object already has an empty name.
            if ((mode == checkMode.insert) && (component.getDataCount(this.csiType(), "Nome", Nome) > 0))
            {
                return csiCheck.getFalse("Verifica già presente. Modificare il nome");
            }
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }

        /// <summary>
        /// copyFrom
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            // After the base copy, the listed properties are copied one by one. A new property
            // that should be carried over by setDefault or by a copy must be added here.
            base.copyFrom(csiObj);      // giro standard
            // An object of another type makes this cast throw InvalidCastException. A null object
            // passes the cast and then fails on the first property read.
            csiVerificaBloccoAncoraggio vbA = (csiVerificaBloccoAncoraggio)csiObj;
            Link = vbA.Link;
            Nome = vbA.Nome;
            Descrizione = vbA.Descrizione;
            h = vbA.h;
            H = vbA.H;
            Ss = vbA.Ss;
            Si = vbA.Si;
            hs = vbA.hs;
            hi = vbA.hi;
            Lmax = vbA.Lmax;
            Lmin = vbA.Lmin;
            Pc = vbA.Pc;
            diametro = vbA.diametro;
            alfa = vbA.alfa;
            diametro2 = vbA.diametro2;
            Terreno = vbA.Terreno;
            descTerreno = vbA.descTerreno;
            phi = vbA.phi;
            gamma_t = vbA.gamma_t;
            fa = vbA.fa;
            Kp = vbA.Kp;
        }

        /// <summary>
        /// getDataEditTemplate
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override String getDataEditTemplate(int mode)
        {
            // Makes object 1 of this type the current one before the template file name is looked
            // up.
            component.setCurrentObject((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, 1);
            return component.getDataEditTemplateFilename(this, mode);
        }


        /// <summary>
        /// getDefaultClass su richiesta di una proprieta
        /// </summary>
        /// <param name="tipo">nome proprieta</param>
        /// <returns></returns>
        public override Object getDefaultClass(string tipo)
        {
            // Restituisce nome categoria terreni
            if (tipo.Equals("Terreno")) return "Territorio.terreni";
            // Only the 'Terreno' property gets its own default class, the terrain category path;
            // every other name falls through to the base class.
            return base.getDefaultClass(tipo);
        }
        /// <summary>
        /// getArchivioMode implementa instradamento archivio
        /// </summary>
        /// <param name="key">nome proprieta</param>
        /// <returns></returns>
        public override int getArchivioMode(string key)
        {
            // Properties whose names start with 'Terreno' are routed to the typologies archive;
            // every other key gets 0.
            if (key.StartsWith("Terreno")) return component.dbmTipologie;
            return 0;
        }

        /// <summary>
        /// Opens a selection list for the property being edited and returns the value to store.
        /// Names starting with 'Tubazione' offer pipe materials and return the chosen name. Names
        /// starting with 'Terreno' also copy the chosen soil's description, friction angle,
        /// cohesion and unit weight ('ps') into this object. Cancelling either list returns an
        /// empty string, and any other name returns value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Tubazione"))
            {
                csiTipologia tipo = (csiTipologia)((csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista Tipologie", (int)csiTypeName.TIPO_ANAGRAFICA, "Categoria Like 'Materiali.Tubazioni.%'", true, component.getCmpArchivio("tipologie"), false)));
                if (!Object.Equals(tipo, null)) return tipo.Nome;
                else return "";
            }
            else if (varname.StartsWith("Terreno"))
            {
                // Picks a soil from the 'Terreni' category of the base types. No archive is passed
                // here, unlike the pipe lookup above.
                csiTipo tipo = (csiTipo)((csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista Tipologie", (int)csiTipologieModel.TIPOLOGIE_TRATTENUTE_TERRENO, "Categoria='Terreni'", true, null, false)));
                if (!Object.Equals(tipo, null))
                {
                    descTerreno = tipo.Descrizione;
                    // phi is kept in degrees, since calcQlim converts it with PI/180.
                    phi = tipo.getParameter("phi");
                    coesione = tipo.getParameter("coesione");
                    gamma_t = tipo.getParameter("ps");
                    return tipo.Nome;
                }
                else return "";
            }
            return value;
        }

        /// <summary>
        /// getPropKeyName
        /// </summary>
        /// <returns></returns>
        public override String getPropKeyName()
        {
            // The name is the key property; getCheck enforces that it is non-empty and, on insert,
            // unique.
            return "Nome";
        }
        /// <summary>
        /// add
        /// </summary>
        /// <returns></returns>
        static public csiVerificaBloccoAncoraggio add(csiComponent component, String Nome)
        {
            // Uses the two-argument constructor, so init runs and combGEO is ready before the
            // object is defaulted and registered.
            csiVerificaBloccoAncoraggio csi = new csiVerificaBloccoAncoraggio(component, 0);
            csi.createDataRow();
            csi.setDefault();
            // An empty Nome keeps the 'VER' name produced by setDefault; a null Nome throws on
            // Equals.
            if (!Nome.Equals("")) csi.Nome = Nome;
            component.addNewObject(csi);
            return csi;
        }
        /// <summary>
        /// comandi
        /// </summary>
        /// <returns></returns>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            // Titles serve as dictionary keys and as the keys ExecuteAction matches. A title
            // already present in the base dictionary would make Add throw ArgumentException, and
            // renaming a title needs the same change in ExecuteAction.
            Dictionary<String, csiActionCommand> commands = base.getCommands();
            if (commands == null) commands = new Dictionary<String, csiActionCommand>();
            csiActionCommand objAction;
            objAction = new csiActionCommand(component, this);
            objAction.cmd = (int)actionCommand.CMD_PROPRIETA;
            objAction.ot_type = csiType();
            objAction.objID = ID;
            objAction.title = "Proprietà";
            objAction.icon = (int)csiIcon.ICON_PROPRIETA;
            objAction.bCADView = true;
            objAction.bDataListView = true;
            // 'Proprietà' is added first, so it is always counted when the numbered commands below
            // take commands.Count + 1.
            commands.Add(objAction.title, objAction);

            objAction = new csiActionCommand(component, this);
            objAction.bSend2obj = true;         // invio al componente
            // The number depends only on how many commands precede it. With an empty base
            // dictionary it is 2, because 'Proprietà' is already added. ExecuteAction rebuilds
            // this dictionary on each call, so the numbering comes out the same every time.
            objAction.cmd = commands.Count + 1;       // comando
            objAction.bRefreshView = false;      // richiesta refresh immagine
            objAction.ot_type = csiType();
            objAction.title = "Aggiorna";
            objAction.icon = (int)csiIcon.ICON_CALCOLA;
            objAction.bDataEditView = true;
            objAction.bCADView = true;
            commands.Add(objAction.title, objAction);


            objAction = new csiActionCommand(component, this);
            // The three drawing commands share CMD_DRAW and differ only in drawmode, which draw
            // uses to choose plan, section or 3D output.
            objAction.cmd = (int)actionCommand.CMD_DRAW;
            objAction.ot_type = csiType();
            objAction.objID = ID;
            objAction.title = "Disegna planimetria";
            objAction.icon = (int)csiIcon.ICON_DRAW;
            objAction.bDataEditView = true;
            objAction.bDataListView = true;
            objAction.drawmode = (int)csiMode.MODE_DRAW_SCHEMA;
            objAction.bCADView = true;
            commands.Add(objAction.title, objAction);

            objAction = new csiActionCommand(component, this);
            objAction.cmd = (int)actionCommand.CMD_DRAW;
            objAction.ot_type = csiType();
            objAction.objID = ID;
            objAction.title = "Disegna sezione";
            objAction.icon = (int)csiIcon.ICON_VERIFICA_BLOCCO_ANCORAGGIO;
            objAction.bDataEditView = true;
            objAction.bDataListView = true;
            objAction.drawmode = (int)csiMode.MODE_DRAW_SEZIONE;
            objAction.bCADView = true;
            commands.Add(objAction.title, objAction);

            objAction = new csiActionCommand(component, this);
            objAction.cmd = (int)actionCommand.CMD_DRAW;
            objAction.ot_type = csiType();
            objAction.objID = ID;
            objAction.drawmode = (int)csiMode.MODE_DRAW_3D;
            objAction.title = "Disegna 3D";
            objAction.icon = (int)csiIcon.ICON_VIS_PROSPETTICA;
            objAction.bDataEditView = true;
            objAction.bDataListView = true;
            // The 3D command is not flagged for the CAD view, unlike the plan and section
            // commands.
            commands.Add(objAction.title, objAction);
            // OPZIONI MATERIALI
            objAction = new csiActionCommand(component, this);
            objAction.cmd = (int)actionCommand.CMD_PROPRIETA;
            // Targets the single material-options object (index 1), whose concrete choice
            // getPesoCls reads to get the unit weight.
            objAction.ot_type = (int)csiTypeName.OT_OPZIONI_MATERIALI; objAction.objID = 1;
            objAction.bNoObjAction = true;
            objAction.bListAction = true;
            objAction.icon = (int)csiIcon.ICON_CLS;
            objAction.title = "Opzioni materiali";
            objAction.bCADView = true;
            commands.Add(objAction.title, objAction);

            // 'Salva verifica' is offered only outside the 'Library' driver and only for the
            // object with index 1. Its number follows the count, so it comes after every command
            // above.
            if ((!component.getDriverName().Equals("Library")) && (index == 1))
            {
                objAction = new csiActionCommand(component, this);
                objAction.bSend2obj = true;         // invio al componente
                objAction.cmd = commands.Count + 1;       // comando
                objAction.bRefreshView = false;      // richiesta refresh immagine
                objAction.bDataEditView = true;
                objAction.icon = (int)csiIcon.ICON_SAVE;
                objAction.ot_type = csiType();
                objAction.objID = ID;
                objAction.title = "Salva verifica";
                commands.Add(objAction.title, objAction);
            }

            return commands;
        }

        public override Boolean ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // The title for the incoming action is looked up first. CMD_CHANGED is tested before
            // any title, so a property change always recalculates, passing param3 as the name.
            string commandKey = component.getCommandKey(getCommands(), action);
            if (action == (int)actionCommand.CMD_CHANGED)
            {
                recalc(param3);
                return true;
            }
            else if (commandKey.Equals("Reset"))
            {
                // The name is cleared before recalc, and recalc computes nothing while the name is
                // empty.
                Nome = "";
                recalc("@reset");
                return true;
            }
            else if (commandKey.Equals("Aggiorna"))
            {
                // Recalculates, then refreshes the edit views so the new results become visible.
                recalc("@refresh");
                component.UpdateDataEditViews(this);
                return true;
            }
            else if (commandKey.StartsWith("Salva"))
            {
                return true;
            }
            else if (commandKey.StartsWith("Progetta"))
            {
                progettaBlocco();
                return true;
            }

            // Every title not matched above, including the drawing and property commands, is
            // passed to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // proprietà
            if ((ac.cmd == (int)csiCase.CASE_MODE) && (ac.mode == (int)csiCase.CASE_FALSE))
            {
                // For the list mode, the columns are the name, the description, the diameter and
                // the three verdict strings written by recalc.
                ac.columns= "Nome;Descrizione;diametro;VerScorrimento;VerRibaltamento;VerPortante";
            }
            return ac;
        }

        public void onChangeTipoTerreno()
        {
        }
        public void onChangeTubazione()
        {
        }
        public void onChangeTipoCondotta()
        {
        }
        /// <summary>
        /// calcQlim carico limite della fondazione
        /// </summary>
        /// <returns></returns>
        public double calcQlim()
        {
            // phi is converted from degrees to radians. The block depth H, the width Lmax and the
            // length hi are passed as the foundation data, together with soil weight and cohesion.
            return selbeZa.Qlim.Qlim_BrinchHansen_Vesic_Beer(gamma_t, H, phi * Math.PI / 180d, coesione, Lmax, hi);
        }
        /// <summary>
        /// calcMStab momento stabilizzante
        /// </summary>
        /// <param name="bSL"></param>
        /// <returns></returns>
        public double calcMStab(bool bSL)
        {
            // Sums the stabilising moments: passive thrust Sp times H/3, plus the weight of each
            // block part times its centroid arm. With bSL true, the sum is passed to SL.toRd with
            // the favourable, permanent and overturning options.
            double Mstab = 0;
            // Weights are the two volume parts times the concrete unit weight: k 1 is the upper
            // part and k 2 the lower part.
            double Gsup = getVolumeBlocco(1) * getPesoCls();    //PESO TRAPEZIO SUPERIORE
            double Ginf = getVolumeBlocco(2) * getPesoCls();    //PESO TRAPEZIO INFERIORE
            // The arms are trapezoid centroid distances from the Lmax edge, h/3·(a+2b)/(a+b). With
            // hs 0.5, Lmax 2 and Lint 1.5, the upper arm is 0.5/3·5/3.5 ≈ 0.238, a little under
            // the 0.25 of a rectangle because the shape narrows. Lint is the stored value, which
            // recalc writes before calling this.
            double xSup = hs / 3d * (Lmax + 2d * Lint) / (Lmax + Lint);     //BARICENTRO TRAPEZIO SUPERIORE
            double xInf = hi / 3d * (Lmax + 2d * Lmin) / (Lmax + Lmin);     //BARICENTRO TRAPEZIO INFERIORE
            if (!bSL)
                Mstab = Sp * H / 3d + Gsup * xSup + Ginf * xInf;
            else
                Mstab = SL.toRd(Sp * H / 3d + Gsup * xSup + Ginf * xInf, SL.tA.favorevole, SL.dA.permanente, SL.tR.ribaltamento);
            return Mstab;
        }
        /// <summary>
        /// calcMrib momento ribaltante
        /// </summary>
        /// <param name="bSL"></param>
        /// <returns></returns>
        public double calcMrib(bool bSL)
        {
            // The stored thrust R acts at half the block height. With R 100 and block height 1.1,
            // the unfactored moment is 55. With bSL true, R is first passed to SL.toEd as an
            // unfavourable permanent action.
            if (!bSL)
                return R * getHBlocco() / 2d;
            return SL.toEd(R, SL.tA.sfavorevole, SL.dA.permanente) * getHBlocco() / 2d;
        }
        /// <summary>
        /// calcSpintaIdrostatica secondo il tipo di posizione
        /// </summary>
        /// <returns></returns>
        public double calcSpintaIdrostatica()
        {
            // Positions are matched with Contains, in this order: 'diramazione' and 'estremità'
            // use the branch formula, 'riduzione' uses both diameters, and 'curva' uses the bend
            // angle alfa. A value that matches none returns 0.
            double spinta = 0;
            if (TipoPosizione.Contains("diramazione") || TipoPosizione.Contains("estremità"))
                spinta = BloccoAncoraggio.calcSpintaDiramazione(diametro, Pc);
            else if (TipoPosizione.Contains("riduzione"))
                spinta = BloccoAncoraggio.calcSpintaCambioDiametro(diametro, diametro2, Pc);
            else if (TipoPosizione.Contains("curva"))
                spinta = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(diametro, Pc, alfa);
            return spinta;
        }
        /// <summary>
        /// calcSpintaPassiva del terreno sul blocco
        /// </summary>
        /// <returns></returns>
        public double calcSpintaPassiva()
        {
            // Passive earth thrust over the band from cover depth r down to block depth H, across
            // width Lmax: 0.5·γ·(H²−r²)·Lmax·Kp plus the cohesion term 2·c·(H−r)·Lmax·√Kp. With γ
            // 18, H 2, r 1, Lmax 2, Kp 3 and no cohesion, the result is 0.5·18·3·2·3 = 162. A
            // negative Kp makes Math.Sqrt return NaN, and NaN carries into the sum.
            return 0.5 * gamma_t * (Math.Pow(H, 2d) - Math.Pow(r, 2d)) * Lmax * Kp + 2d * coesione * (H - r) * Lmax * Math.Sqrt(Kp);
        }


        /// <summary>
        /// Dati di input
        /// </summary>
        [Description("Nome della verifica")]
        [Position(1, 1)]
        [Category(catGenerale)]
        public String Nome
        {
            get
            {
                // Each property reads and writes the data variable with its own name, which is
                // what copyFrom, recalc and the drawings work with.
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione della verifica")]
        [Category(catGenerale)]
        public String Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        /// <summary>
        /// Checks that store true here are collected by printRelazioneCalcolo through the filter
        /// InRelazione='True'.
        /// </summary>
        [DisplayName("Includi in relazione")]
        [Description("Include la verifica nella relazione")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public Boolean InRelazione
        {
            get
            {
                return getVarB("InRelazione");
            }
            set
            {
                setVar("InRelazione", value);
            }
        }
        /// <summary>
        /// h is the pipe depth and H the block depth; the names differ only by case. The section
        /// drawing places the pipe with h and the block base with H.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità di posa")]
        [Description("Profondità di posa del tubo")]
        [Category(catTubazione)]
        public double h
        {
            get
            {
                return getVarD("h");
            }
            set
            {
                setVar("h", value);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità di posa")]
        [Description("Profondità di posa del blocco")]
        [Category(catBlocco)]
        public double H
        {
            get
            {
                return getVarD("H");
            }
            set
            {
                setVar("H", value);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore superiore")]
        [Description("Spessore superiore del blocco")]
        [Category(catBlocco)]
        public double Ss
        {
            get
            {
                return getVarD("Ss");
            }
            set
            {
                setVar("Ss", value);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore inferiore")]
        [Description("Spessore inferiore del blocco")]
        [Category(catBlocco)]
        public double Si
        {
            get
            {
                return getVarD("Si");
            }
            set
            {
                setVar("Si", value);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza massima")]
        [Description("Larghezza massima del blocco")]
        [Category(catBlocco)]
        public double Lmax
        {
            get
            {
                return getVarD("Lmax");
            }
            set
            {
                setVar("Lmax", value);
            }
        }
        /// <summary>
        /// Lint has no setter. recalc stores it from Lmax, Lmin, hs and hi, and getVolumeBlocco,
        /// calcMStab and the drawings read that stored value.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza intermedia")]
        [Description("Larghezza intermedia del blocco")]
        [Category(catBlocco)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lint
        {
            get
            {
                return getVarD("Lint");
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza minima")]
        [Description("Larghezza minima del blocco")]
        [Category(catBlocco)]
        public double Lmin
        {
            get
            {
                return getVarD("Lmin");
            }
            set
            {
                setVar("Lmin", value);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità superiore")]
        [Description("Profondità superiore del blocco (min)")]
        [Category(catBlocco)]
        public double hs
        {
            get
            {
                return getVarD("hs");
            }
            set
            {
                setVar("hs", value);
            }
        }
        /// <summary>
        /// hi is the length of the lower trapezoid and hs that of the upper one. recalc divides by
        /// hi when deriving Lint, so hi 0 gives infinity or NaN rather than an exception.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità inferiore")]
        [Description("Profondità inferiore del blocco (max)")]
        [Category(catBlocco)]
        public double hi
        {
            get
            {
                return getVarD("hi");
            }
            set
            {
                setVar("hi", value);
            }
        }
        [DisplayName("Coefficiente di attrito")]
        [Description("Coefficiente di attrito blocco/cls")]
        [Category(catBlocco)]
        public double fa
        {
            get
            {
                return getVarD("fa");
            }
            set
            {
                setVar("fa", value);
            }
        }
        /// <summary>
        /// Read-only: recalc stores here the unit weight returned by getPesoCls.
        /// </summary>
        [SdM(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico")]
        [Description("Peso specifico")]
        [Category(catBlocco)]
        public double gamma_cls
        {
            get
            {
                return getVarD("gamma_cls");
            }
        }
        /// <summary>
        /// This property and the other read-only results below are written by recalc. They hold
        /// whatever was stored earlier until recalc runs for a named check with a positive
        /// diameter.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [Description("Area di base del blocco")]
        [Category(catCalcoli)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Area
        {
            get
            {
                return getVarD("Area");
            }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [Description("Volume del blocco")]
        [Category(catCalcoli)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get
            {
                return getVarD("Volume");
            }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso")]
        [Description("Peso del blocco")]
        [Category(catCalcoli)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G
        {
            get
            {
                return getVarD("G");
            }
        }

        [DisplayName("Tipo di posizione")]
        [Description("Tipo di posizione del blocco sulla condotta")]
        [Category(catTubazione)]
        [TypeConverter(typeof(objStringConverter))]
        public String TipoPosizione
        {
            get
            {
                // The stored value is read through getCheckString, with 'curva', the first list
                // entry, passed as the fallback.
                return getCheckString("TipoPosizione", _ListofTipoPosizione[0]);
            }
            set
            {
                setVar("TipoPosizione", value);
            }
        }

        [SdM(uSdM.bar, uSdM.bar)]
        [DisplayName("Pressione")]
        [Description("Pressione di collaudo")]
        [Category(catTubazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pc
        {
            get
            {
                return getVarD("Pc");
            }
            set
            {
                setVar("Pc", value);
            }
        }

        /// <summary>
        /// Entered in millimetres. Every geometric use divides by 1000 to get metres.
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro")]
        [Description("Diametro esterno")]
        [Category(catTubazione)]
        public double diametro
        {
            get
            {
                return getVarD("diametro");
            }
            set
            {
                setVar("diametro", value);
            }
        }
        /// <summary>
        /// Bend angle in degrees. drawPlanimetriaTubo converts it with PI/180, and only the 'curva'
        /// position passes it to the thrust formula.
        /// </summary>
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Angolo di curvatura")]
        [Description("Eventuale angolo di curvatura")]
        [Category(catTubazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double alfa
        {
            get
            {
                return getVarD("alfa");
            }
            set
            {
                setVar("alfa", value);
            }
        }
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro secondario")]
        [Description("Diametro in caso di riduzione/diramazione")]
        [Category(catTubazione)]
        public double diametro2
        {
            get
            {
                return getVarD("diametro2");
            }
            set
            {
                setVar("diametro2", value);
            }
        }
        /// <summary>
        /// Weight per metre. recalc spreads it, together with the water weight, over the mean width
        /// (Lint+Lmin)/2.
        /// </summary>
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Peso tubazione")]
        [Description("Peso della tubazione")]
        [Category(catTubazione)]
        public double Pt
        {
            get
            {
                return getVarD("Pt");
            }
            set
            {
                setVar("Pt", value);
            }
        }

        /// <summary>
        /// Stored by recalc as H minus the block height, i.e. the soil cover above the block.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza ricoprimento")]
        [Description("Altezza di ricoprimento")]
        [Category(catCalcoli)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double r
        {
            get
            {
                return getVarD("r");
            }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Risultante spinta idrostatica")]
        [Description("Risultante spinta idrostatica")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double R
        {
            get
            {
                return getVarD("R");
            }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Risultante spinta passiva")]
        [Description("Risultante spinta passiva del terreno")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Sp
        {
            get
            {
                return getVarD("Sp");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Risultante forza di attrito")]
        [Description("Risultante forza di attrito sul piano di posa: G x fa")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double At
        {
            get
            {
                // Recomputed on every read as the stored G times fa and written back with setVarD;
                // the getter returns the value setVarD gives back.
                return setVarD("At", G * fa);
            }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico totale in fondazione")]
        [Description("Carico totale in fondazione(Pesi blocco,tubo,acqua)")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Wtot
        {
            get
            {
                return getVarD("Wtot");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Risultante forze stabilizzanti")]
        [Description("Risultante forze stabilizzanti At+Sp")]
        [Category(catVerificaScorrimento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Stab
        {
            get
            {
                // Like At, recomputed on every read from At and the stored Sp, then written back.
                return setVarD("Stab", At + Sp);
            }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento ribaltante")]
        [Description("Momento ribaltante pari a R * Hblocco / 2")]
        [Category(catVerificaRibaltamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mr
        {
            get
            {
                return getVarD("Mr");
            }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Ed")]
        [Description("Azione di ribaltamento pari a Mr*G1sfav")]
        [Category(catVerificaRibaltamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Edrib
        {
            get
            {
                return getVarD("Edrib");
            }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento stabilizzante")]
        [Description("Momento stabilizzante")]
        [Category(catVerificaRibaltamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mstab
        {
            get
            {
                return getVarD("Mstab");
            }
        }
        [DisplayName("Rd")]
        [Description("Resistenza al ribaltamento pari a Mstab*G1sfav/gammaR")]
        [Category(catVerificaRibaltamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rdrib
        {
            get
            {
                return getVarD("Rdrib");
            }
        }
        [DisplayName("Considera spinta terreno")]
        [Description("Considera spinta terreno: blocco portante")]
        [Category(catTerreno)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public Boolean UsaSpintaTerreno
        {
            get
            {
                return getVarB("UsaSpintaTerreno");
            }
            set
            {
                setVar("UsaSpintaTerreno", value);
            }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Terreno")]
        [Category(catTerreno)]
        public String Terreno
        {
            get
            {
                return getVarS("Terreno");
            }
            set
            {
                // The value is stored before onChangeTipoTerreno runs, so that handler sees the
                // new terrain name.
                setVar("Terreno", value);
                onChangeTipoTerreno();
            }
        }
        [DisplayName("Descrizione")]
        [Description("Terreno")]
        [Category(catTerreno)]
        public String descTerreno
        {
            get
            {
                return getVarS("descTerreno");
            }
            set
            {
                setVar("descTerreno", value);
            }
        }

        [DisplayName("Angolo di attrito")]
        [Description("Angolo di attrito")]
        [Category(catTerreno)]
        public double phi
        {
            get
            {
                return getVarD("phi");
            }
            set
            {
                setVar("phi", value);
            }
        }
        [DisplayName("Coesione")]
        [Description("Coesione")]
        [Category(catTerreno)]
        public double coesione
        {
            get
            {
                return getVarD("coesione");
            }
            set
            {
                setVar("coesione", value);
            }
        }

        [DisplayName("Coefficiente di Spinta passiva")]
        [Description("Coefficiente di spinta passiva")]
        [Category(catTerreno)]
        public double Kp
        {
            get
            {
                return getVarD("Kp");
            }
            set
            {
                setVar("Kp", value);
            }
        }
        [SdM(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico")]
        [Description("Peso specifico")]
        [Category(catTerreno)]
        public double gamma_t
        {
            get
            {
                return getVarD("gamma_t");
            }
            set
            {
                setVar("gamma_t", value);
            }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Pressione massima sul terreno")]
        [Description("Pressione massima sul terreno")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double sigmat_max
        {
            get
            {
                // Stored by recalc as Wtot divided by the base area and by 1000.
                return getVarD("sigmat_max");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Ed")]
        [Description("Ed scorrimento R*G1sfav")]
        [Category(catVerificaScorrimento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Edscor
        {
            get
            {
                return getVarD("Edscor");
            }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Rd")]
        [Description("Rd scorrimento (Sp*G1fav+At*G1fav)/gammaR")]
        [Category(catVerificaScorrimento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rdscor
        {
            get
            {
                return getVarD("Rdscor");
            }
        }
        [DisplayName("Coefficiente")]
        [Description("Coefficiente di scorrimento Rd/Ed")]
        [Category(catVerificaScorrimento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fcScorrimento
        {
            get
            {
                return getVarD("fcScorrimento");
            }
        }
        [DisplayName("Verifica")]
        [Description("Verifica a scorrimento Rd/Ed>=1")]
        [Category(catVerificaScorrimento)]
        public string VerScorrimento
        {
            get
            {
                // Holds 'Soddisfatta' or 'Rd<Ed' as written by recalc. The same string appears in
                // the list columns chosen in checkActionCommand.
                return getVarS("VerScorrimento");
            }
        }
        [DisplayName("Coefficiente")]
        [Description("Coefficiente di ribaltamento Rd/Ed")]
        [Category(catVerificaRibaltamento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fcRibaltamento
        {
            get
            {
                return getVarD("fcRibaltamento");
            }
        }
        [DisplayName("Verifica")]
        [Description("Verifica a ribaltamento Rd/Ed>=1")]
        [Category(catVerificaRibaltamento)]
        public string VerRibaltamento
        {
            get
            {
                return getVarS("VerRibaltamento");
            }
        }
        /// <summary>
        /// Browsable(false) hides this from the grid, but recalc still computes and stores it.
        /// </summary>
        [SdM(uSdM.kg_cmq, uSdM.kg_cmq)]
        [Browsable(false)]
        [DisplayName("Tensione max nel cls")]
        [Description("Tensione massima nel calcestruzzo")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double sigma_cls
        {
            get
            {
                return getVarD("sigma_cls");
            }
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Carico limite della fondazione")]
        [Description("Carico limite della fondazione valutata con Brinch Hansen")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qlim
        {
            get
            {
                return getVarD("Qlim");
            }
        }
        [DisplayName("Ed")]
        [Description("Ed carico limite")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Edqlim
        {
            get
            {
                return getVarD("Edqlim");
            }
        }
        [DisplayName("Rd")]
        [Description("Rd carico limite")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rdqlim
        {
            get
            {
                return getVarD("Rdqlim");
            }
        }
        [DisplayName("Verifica a capacità portante")]
        [Description("Verifica a capacità portante del terreno Qlim/sigmat_max")]
        [Category(catVerificaCaricoLimite)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fsPortante
        {
            get
            {
                // The ratio Rdqlim/Edqlim from recalc, which drawVerifica prints with one decimal.
                return getVarD("fsPortante");
            }
        }
        [DisplayName("Verifica")]
        [Description("Verifica capacita portante Rd/Ed>=1")]
        [Category(catVerificaCaricoLimite)]
        public string VerPortante
        {
            get
            {
                return getVarS("VerPortante");
            }
        }

        /// <summary>
        /// recalc
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override Boolean recalc(String name)
        {
            // '@create' returns before anything is read, so creating the object never runs a
            // calculation.
            if (name.Equals("@create"))
            {
                return true;
            }
            // An unnamed check that has a Link is reloaded first.
            if (Nome.Equals("") && (!Link.Equals(""))) reload();
            // Results are computed only for a named check with a positive diameter. Otherwise
            // every stored result is left as it was, and true is still returned.
            if (!Nome.Equals("") && (diametro > 0))
            {
                // The factors from combGEO are handed to SL before any toEd or toRd call in this
                // pass.
                SL.setGammaA(combGEO.G1_fav, combGEO.G1_sfav,1,1,1,1);  //La combinazione Sismica non crea problemi, aumenta la forza di un fattore unitario
                SL.setGammaR(combGEO.TauBlk, combGEO.RibBlk, combGEO.QlimBlk);
                // Width at depth hs, interpolated linearly from Lmax at 0 to Lmin at hi. With Lmax
                // 2, Lmin 1, hs 0.5 and hi 1, Lint = 2 − 1·0.5 = 1.5. This local shadows the
                // read-only property.
                double Lint = Lmax - (Lmax - Lmin) * hs / hi;       //LARGHEZZA INTERMEDIA
                // calcMStab also reads the stored Lint, so this store must stay ahead of both
                // calls.
                setVarD("Lint", Lint);                  // letta da getVolumeBlocco
                double Volume = getVolumeBlocco(0);     //VOLUME
                double Hblocco = getHBlocco();          //ALTEZZA DEL BLOCCO
                double gamma_cls = getPesoCls();        //PESO SPECIFICO DEL CLS DA DOC. RIFERIMENTO O ARCHIVIO MATERIALI
                double R = calcSpintaIdrostatica();     //SPINTA DELLA TUBAZIONE IN PRESSIONE
                // With the volume 1.15 from the getVolumeBlocco example and 22 kN/m³, G = 25.3.
                double G = Volume * gamma_cls;          //PESO DEL METRO SVILUPPO DEL BLOCCO
                double Sp = calcSpintaPassiva();        //SPINTA PASSIVA DEL TERRENO SUL BLOCCO
                double gamma_h2o = 10;                  //PESO SPECIFICO DELL'ACQUA
                // The diameter is converted from mm to metres. 500 mm gives π·0.25/4 ≈ 0.196 m²,
                // so W2 ≈ 1.96 with the water weight of 10.
                double Acond = Math.PI * Math.Pow(diametro / 1000d, 2.0) / 4d; //area interna condotta
                double W1 = Pt;                         //PESO DEL TUBO DA DOC. RIFERIMENTO
                double W2 = gamma_h2o * Acond;          //PESO DELL'ACQUA DENTRO IL TUBO, STAZIONARIETA'
                // Pipe and water weight per metre are multiplied by the mean width (Lint+Lmin)/2
                // and added to the block weight. With G 25.3, W1+W2 3, Lint 1.5 and Lmin 1, Wtot =
                // 25.3 + 3·1.25 = 29.05.
                double Wtot = G + (W1 + W2) * (Lint + Lmin) / 2;    //PESO COMPLESSIVO IN FONDAZIONE
                double Mstab = calcMStab(false);        //MOMENTO STABILIZZANTE DOVUTO ALLE SPINTE VERTICALI
                double Mr = calcMrib(false);            //MOMENTO RIBALTANTE DOVUTO ALLA PRESSIONE IDROSTATICA
                double Qlim = calcQlim();               //CARICO LIMITE FONDAZIONE BH
                double sigma_cls = R / (Lint * diametro);   //TENSIONE SUL CAL

                // The same lower-trapezoid area used in getVolumeBlocco: (2+1)·1/2 = 1.5 with the
                // figures above.
                double Area = (Lmax + Lmin) * hi / 2;       //AREA DI BASE DEL BLOCCO
                // Total load over base area, divided by 1000: 29.05/1.5/1000 ≈ 0.0194.
                double sigmat_max = Wtot / Area / 1000;     //PRESSIONE SUL TERRENO
                //SALVATAGGIO VARIABILI
                setVarD("gamma_cls", gamma_cls);
                // Once stored, these values are what the read-only properties return; the checks
                // below read several of them back through those properties.
                setVarD("Area", Area);
                setVarD("R", R);
                setVarD("Sp", Sp);
                setVarD("Wtot", Wtot);
                setVarD("Mr", Mr);
                setVarD("Mstab", Mstab);

                setVarD("Qlim", Qlim);
                setVarD("sigma_cls", sigma_cls);

                // Cover above the block: H 2 and block height 1.1 give r 0.9.
                setVarD("r", H - Hblocco);                  //ALTEZZA DI RINTERRO
                setVarD("Volume", Volume);
                setVarD("G", G);
                setVarD("sigmat_max", sigmat_max);
                //VERIFICA A SCORRIMENTO

                setVarD("Edscor",SL.toEd(R, SL.tA.sfavorevole,SL.dA.permanente));
                // Sliding: the design action is the factored thrust R. The resistance is passive
                // thrust plus friction At, factored as favourable for sliding. At reads the G
                // stored just above.
                setVarD("Rdscor", SL.toRd(Sp + At, SL.tA.favorevole, SL.dA.permanente, SL.tR.scorrimento));
                // The ratio is read back through the properties just stored: Rd 120 over Ed 100
                // gives 1.2, while Rd 90 over Ed 100 gives 0.9. With Edscor 0, double division
                // yields infinity, or NaN when Rdscor is also 0.
                setVarD("fcScorrimento", Rdscor / Edscor);
                // A ratio of 1 or more is 'Soddisfatta'. NaN fails the comparison, so it gives
                // 'Rd<Ed'.
                setVar("VerScorrimento",(fcScorrimento >= 1) ? "Soddisfatta" : "Rd<Ed");
                //VERIFICA A RIBALTAMENTO
                setVarD("Edrib",calcMrib(true));
                // Overturning factors the same two moments that are stored unfactored as Mr and
                // Mstab.
                setVarD("Rdrib",calcMStab(true));
                setVarD("fcRibaltamento", Rdrib / Edrib);
                setVar("VerRibaltamento", (fcRibaltamento >= 1) ? "Soddisfatta" : "Rd<Ed");
                //VERIFICA A PORTANZA
                setVarD("Edqlim", SL.toEd(sigmat_max,SL.tA.sfavorevole,SL.dA.permanente));
                // Bearing: the design action is the factored ground pressure sigmat_max. The
                // resistance is Qlim passed to SL.toRd with the bearing option.
                setVarD("Rdqlim", SL.toRd(Qlim, SL.tR.carico_limite));
                // The verdict below follows the same >= 1 rule as the other two checks.
                setVarD("fsPortante", Rdqlim / Edqlim);
                setVar("VerPortante", (fsPortante >= 1) ? "Soddisfatta" : "Rd<Ed");

            }
            // Returns true on every path, whether or not anything was computed.
            return true;
        }
        /// <summary>
        /// recalc sull'edit di un parametro
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override double calc(object sender, string varname, double value)
        {
            // Returns defaults for h1, h and L1 derived from Lmax. Any other variable name returns
            // the value passed in unchanged.
            if (varname.Equals("h1")) return BloccoAncoraggio.getDefaulth1(Lmax);
            else if (varname.Equals("h")) return BloccoAncoraggio.getDefaulth(Lmax);
            else if (varname.Equals("L1")) return BloccoAncoraggio.getDefaultL1(Lmax);
            return value;
        }
        /// <summary>
        /// progetta blocco
        /// </summary>
        /// <returns></returns>

        public void progettaBlocco()
        {
        }
        //                            VARIE    
        /// <summary>
        /// getVertice
        /// </summary>
        /// <returns></returns>
        public int getVertice()
        {
            // Returns the third dot-separated part of Link as a number: 'a.b.7' gives 7, and a
            // Link with fewer than three parts gives 0. A non-numeric or out-of-range third part
            // makes Convert.ToInt16 throw.
            char[] delimiters = { '.' };
            String[] parts = Link.Split(delimiters);
            if(parts.Length>2)
                return Convert.ToInt16( parts[2]);
            return 0 ;
        }
        /// <summary>
        /// getPesoCls
        /// </summary>
        public double getPesoCls()
        {
            // This value applies unless the material options exist and name a concrete type that
            // is found; in that case the type's 'ps' parameter replaces it.
            double gamma_cls = 22;  //kN/mc
            //Il peso specifico del CLS viene preso dalle opzioni materiali: Calcestruzzi-ARMATA oppure CLS fb20
            csiOpzioniMateriali opt = (csiOpzioniMateriali)component.getObject((int)csiTypeName.OT_OPZIONI_MATERIALI, 1);  //unico opzioniMateriali
            if (opt != null)
            {
                csiTipo tipoCLS =  component.getTipo("Calcestruzzi",opt.Calcestruzzo);//opzioniMateriali.Calcestruzzo="Calcestruzzo_XXX"
                if (tipoCLS != null)
                {
                    gamma_cls = tipoCLS.getParameter("ps");
                }
            }
            return gamma_cls;
        }
        /// <summary>
        /// getHBlocco
        /// </summary>
        /// <returns></returns>
        public double getHBlocco()
        {
            // Block height in metres: lower thickness plus pipe diameter plus upper thickness. Si
            // 0.3, diametro 500 and Ss 0.3 give 1.1.
            return Ss + diametro / 1000d + Si;
        }
        /// <summary>
        /// getVolumeBlocco
        /// </summary>
        /// <returns></returns>
        public double getVolumeBlocco(int k)
        {
            // k 1 returns the upper part, k 2 the lower part, and any other k the sum. The lower
            // part is the Lmax–Lmin trapezoid over hi times Si; with Lmax 2, Lmin 1, hi 1 and Si
            // 0.3 that is 1.5·0.3 = 0.45. The upper part is the Lmax–Lint trapezoid over hs times
            // diameter plus Ss; with Lint 1.5, hs 0.5, 500 mm and Ss 0.3 that is 0.875·0.8 = 0.7.
            // The total is 1.15.
            double Area, Area2, Volume, Volume2;
            Area = (Lmax + Lmin) * hi / 2;          //AREA DI BASE DEL BLOCCO (TRAPEZIO INFERIORE)
            Area2 = (Lmax + Lint) * hs / 2;         //AREA DI BASE DEL BLOCCO (TRAPEZIO SUPERIORE)
            Volume = Area * Si;                     //VOLUME DAL TRAPEZIO INFERIORE
            Volume2 = Area2 * (Ss + diametro / 1000d);  //VOLUME DAL TRAPEZIO SUPERIORE
            if (k == 1) return Volume2;
            else if (k == 2) return Volume;

            return (Volume + Volume2);
        }
        /// <summary>
        /// reload
        /// </summary>
        /// <returns></returns>
        public void reload()
        {
        }

        /// <summary>
        /// printDocument
        /// </summary>
        /// <param name="index"></param>
        /// <param name="title"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override String printDocument(int index, String title, int mode)
        {
            String path = component.getOutputPath();
            // The template path is the output folder, then the model extension without its first
            // character, then 'object.Template.<index>.docx'.
            String template = path + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";
            csiActionCommand c = new csiActionCommand(component, this);
            // Only index 1 produces a report. The method returns an empty string in every case.
            if (index == 1)
            {
                c.PrintProcess(title, printRelazioneCalcolo, template, mode);
            }
            return "";
        }
        /// <summary>
        /// stampaRelazioniCalcolo
        /// </summary>
        /// <param name="template"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public string printRelazioneCalcolo(String template, int mode)
        {
            // The document is opened as a calculation report. The view mode uses the configured
            // view format (default pdf), every other mode the edit format (default docx).
            csiPrintDocument c = new csiPrintDocument(component, "VerificaBloccoAncoraggio", (int)csiCase.CASE_PRINT_RELAZIONE_CALCOLO);
            //Formato di stampa
            if (mode == (int)csiCase.CASE_VIEW)
                c.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                c.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            // The output name joins two parts of the active file name with '.Relazione di
            // calcolo.' and the chosen extension.
            String output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + c.formatExt;

            // If the template cannot be opened, nothing is produced and an empty string is
            // returned.
            if (c.open(template))
            {
                // Processing runs as conditional blocks, block expansion, tables, text conversion
                // and trimming, with progress reported at 30, 50, 60, 80 and 100.
                c.setProcess(30);
                //Gestisco blocchi di testo condizionali
                c.testConditionalBlocks();
                //Espando i blocchi di testo
                c.setProcess(50);
                c.expandBlocks();
                //Espando le tabelle
                c.setProcess(60);
                c.expandTables(true);
                //Converto il testo
                c.setProcess(80);
                c.convertText();

                //Taglio la testa e la coda
                c.trim();

                c.setProcess(100);
                //Concateno altre parti di documento (documenti collegati ad altri oggetti)
                csiObject[] objs = component.getObjectsFS((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, "InRelazione='True'", "");
                if (objs != null)
                {
                    foreach (var obj in objs)
                    {
                        String ifile = obj.getDataEditTemplate(0);
                        if (System.IO.File.Exists(ifile))
                        {
                            var x = new csiPrintDocument(component, obj.objectName(), obj.index);
                            x.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));    //Forzo il formato di open
                            x.open(ifile);
                            x.expandTables(true);
                            x.convertText();
                            x.close();
                            c.appendDocument(x.getOutput());
                        }
                    }
                }


                // The main document is closed only after all appendices have been added.
                c.close();
                
                try
                {
                    // The result is copied over any existing output file, and the temporary file
                    // is then deleted. If either step throws, the temporary path is returned
                    // instead, even when the copy has already succeeded.
                    System.IO.File.Copy(c.getOutput(), output, true);  //Sostituisce automaticamente
                    System.IO.File.Delete(c.getOutput());
                    return output;
                }
                catch
                {
                    return c.getOutput();            //In caso di problemi apro il file dalla tmp
                }

            }

            return "";
        }
        //                            DRAW
        /// <summary>
        /// draw
        /// </summary>
        /// <param name="mode"></param>

        public override void draw(csiDrawMode mode)
        {
            component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            // changeLayer returns the previous layer, which is restored at the end so that later
            // drawing keeps its layer.
            String l = mode.view.changeLayer(getLayerName(mode));      // Memo layer corrente e se diverso setto quello del sottosistema
            component.drawReferences(mode, getLink());
            // Plan mode picks one schema per position using exact string comparison. A position
            // that matches none draws only the references.
            if (mode.drawmode == (int)csiMode.MODE_DRAW_SCHEMA)
            {
                if (TipoPosizione.Equals("curva"))
                    drawSchemaCurva(mode);
                else if (TipoPosizione.Equals("estremità"))
                    drawSchemaEstremita(mode);
                else if (TipoPosizione.Equals("riduzione"))
                    drawSchemaRiduzione(mode);
                else if (TipoPosizione.Equals("diramazione"))
                    drawSchemaDiramazione(mode);
            }
            else if (mode.drawmode == (int)csiMode.MODE_DRAW_3D)
            {
                double Hblocco = getHBlocco();
                // Three stacked prisms. The lower one is the Lmax–Lmin trapezoid over hi, from z 0
                // to Si. Above it are two Lmax–Lint prisms over hs: one for the pipe band up to Si
                // plus the diameter, and one up to the block height.
                csiShape3D p1 = createBlockPart(Lmax, Lmin, hi, 0, Si, csiColor.blue);
                csiShape3D p2 = createBlockPart(Lmax, Lint, hs, Si, Si + diametro / 1000, csiColor.green);
                csiShape3D p3 = createBlockPart(Lmax, Lint, hs, Si + diametro / 1000, Hblocco, csiColor.red);

                p1.drawSolid(mode.cadView());
                p2.drawSolid(mode.cadView());
                p3.drawSolid(mode.cadView());

                //DISEGNA TUBO

                csiShape3D sh = new csiShape3D();
                sh.setLink((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, ID);
                sh.setTooltip("Tubo");
                sh.setColor(0, 255, 0);                 // Colore
                System.Collections.Generic.List<point3D> arrpts = new System.Collections.Generic.List<point3D>();
                // The pipe runs along Y from −2 to 2, centred at x = hs + radius and z = Si +
                // radius. With hs 0.5, 500 mm and Si 0.3, that is x 0.75 and z 0.55.
                arrpts.Add(new point3D(hs + diametro / 2 / 1000, -2, Si + diametro / 2 / 1000));  // XYZ x diametro esterno
                arrpts.Add(new point3D(hs + diametro / 2 / 1000, 2, Si + diametro / 2 / 1000));  // XYZ x diametro esterno
                sh.makePipeXY(arrpts.ToArray(), (diametro / 2 / 1000), getLayerName(mode));
                sh.drawSolid(mode.cadView());
            }
            else if ((mode.drawmode == (int)csiMode.MODE_DRAW_SEZIONE) && (TipoPosizione.Equals("curva")))
            {
                //***********Quote Terreno********
                double terreno_len = 3.2;

                // The section view is drawn only for the 'curva' position. 3.2 is passed as the
                // ground level, 4 as the ground length and 0 as the section offset.
                drawSezioneTerreno(mode, terreno_len, 4, 0);        //SEZIONE TERRENO
                drawSezioneBlocco(mode, terreno_len, 4, 0);          //SEZIONE BLOCCO
                drawSezioneTubo(mode, terreno_len, 4, 0);                //SEZIONE TUBO
                drawVerifica(mode);                                //VERIFICA BLOCCO
            }

            mode.view.changeLayer(l);
        }

        /// <summary>
        /// Builds a trapezoidal prism: the wide edge Lmax lies at x 0 and the narrow edge at x =
        /// Lx, both centred on y 0, between heights zMin and zMax. The parameters shadow the
        /// properties, so the caller decides which widths are used.
        /// </summary>
        private csiShape3D createBlockPart(double Lmax, double Lmin, double Lx, double zMin, double zMax, csiColor color)
        {
            //DISEGNA BLOCCO TRAPEZOIDALE
            csiShape3D p = new csiShape3D();
            p.color = color;
            p.setLink((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, ID);
            p.setTooltip("Blocco");
            // Points 1–4 form the bottom face and 5–8 the top face in the same order; the faces
            // refer to the points by insertion order, counting from 1.
            p.addPoint(0, -Lmax / 2, zMin);
            p.addPoint(Lx, -Lmin / 2, zMin);
            p.addPoint(Lx, Lmin / 2, zMin);
            p.addPoint(0, Lmax / 2, zMin);
            p.addPoint(0, -Lmax / 2, zMax);
            p.addPoint(Lx, -Lmin / 2, zMax);
            p.addPoint(Lx, Lmin / 2, zMax);
            p.addPoint(0, Lmax / 2, zMax);
            // The first four faces join each bottom edge to the matching top edge. The last two
            // are the bottom and top caps.
            p.addFace(1, 2, 6, 5);
            p.addFace(2, 3, 7, 6);
            p.addFace(4, 3, 7, 8);
            p.addFace(4, 1, 5, 8);
            p.addFace(1, 2, 3, 4);
            p.addFace(5, 6, 7, 8);
            return p;
        }

        /// <summary>
        /// The curve plan shows the title, the block plan, the pipe plan and the verdict text. Its
        /// cross-section is drawn by the section mode instead.
        /// </summary>
        public void drawSchemaCurva(csiDrawMode mode)
        {
            drawPlanimetriaTerreno(mode);          //PIANTA SEZIONE TERRENO
            drawPlanimetriaBlocco(mode);          //PIANTA BLOCCO
            drawPlanimetriaTubo(mode);            //PIANTA TUBO
            drawVerifica(mode);                //VERIFICA BLOCCO
        }
        /// <summary>
        /// The end, reduction and branch schemas draw the same steps. Unlike the curve schema, they
        /// add a cross-section at x offset 6 in place of the pipe plan.
        /// </summary>
        public void drawSchemaEstremita(csiDrawMode mode)
        {
            double terreno_len = 3.2;

            drawPlanimetriaTerreno(mode);          //PIANTA SEZIONE TERRENO
            drawPlanimetriaBlocco(mode);          //PIANTA BLOCCO
            drawSezioneTerreno(mode, terreno_len, 4, 6);        //SEZIONE TERRENO
            drawSezioneBlocco(mode, terreno_len, 4, 6);          //SEZIONE BLOCCO
            drawVerifica(mode);                //VERIFICA BLOCCO
        }
        public void drawSchemaRiduzione(csiDrawMode mode)
        {
            double terreno_len = 3.2;
            drawPlanimetriaTerreno(mode);          //PIANTA SEZIONE TERRENO
            drawPlanimetriaBlocco(mode);          //PIANTA BLOCCO
            drawSezioneTerreno(mode, terreno_len, 4, 6);        //SEZIONE TERRENO
            drawSezioneBlocco(mode, terreno_len, 4, 6);          //SEZIONE BLOCCO
            drawVerifica(mode);                //VERIFICA BLOCCO
        }


        public void drawSchemaDiramazione(csiDrawMode mode)
        {
            double terreno_len = 3.2;
            drawPlanimetriaTerreno(mode);          //PIANTA SEZIONE TERRENO
            drawPlanimetriaBlocco(mode);          //PIANTA BLOCCO
            drawSezioneTerreno(mode, terreno_len, 4, 6);        //SEZIONE TERRENO
            drawSezioneBlocco(mode, terreno_len, 4, 6);          //SEZIONE BLOCCO
            drawVerifica(mode);                //VERIFICA BLOCCO
        }

        public void drawPlanimetriaTerreno(csiDrawMode mode)
        {
            //TITOLO PIANTA
            csiShape2D p = new csiShape2D();
            p.color = csiColor.foreground;
            // The plan title is placed at (3, 3.8), the same spot the section title uses before
            // the section is shifted right.
            p.addText(3, 3.8, "PIANTA", 0.10, 0, "");
            p.draw(mode.cadView());
        }


        public void drawPlanimetriaBlocco(csiDrawMode mode)
        {
            csiShape2D p = new csiShape2D();
            p.setLink((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, ID);
            p.setTooltip("Blocco");

            // Lower plan outline: width Lmax at x 0 narrowing to Lmin at x = hi, closed, then
            // shifted by (1, 1.5) like the other plan shapes.
            p.setPolyline("", csiColor.foreground,
                 new point3D[] {new point3D(0,-Lmax/2),
                                 new point3D(0,Lmax/2),
                                 new point3D(hi,Lmin/2),
                                 new point3D(hi,-Lmin/2)},
                 true,0,"");
            p.translate(1d, 1.5d);
            //--------------  QUOTE
            p.addMisureH(0, 0, -0.1, new double[] { hi }, "Profondità inferiore blocco [hi]", "");
            p.addMisureV(0, 0, -0.1, new double[] { Lmax }, "Lunghezza massima [Lmax]", "");
            // Offsetting by (Lmax−Lmin)/2 starts the Lmin dimension at the edge of the narrow
            // side.
            p.addMisureV(hi, (Lmax - Lmin) / 2, 0.2, new double[] { Lmin }, "Lunghezza minima [Lmin]", "");
            //---------------------

            p.draw(mode.cadView());

            csiShape2D s2 = new csiShape2D();
            s2.setLink((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, ID);
            s2.setTooltip("Blocco");
            // Outline of the upper part, Lmax narrowing to Lint over hs. It is hatched and shifted
            // like the lower outline, so the two overlap from the same origin.
            s2.setPolyline("//", csiColor.foreground, new point3D[] {
                    new point3D(0,-Lmax/2),
                    new point3D(0,Lmax/2),
                    new point3D(hs,Lint/2),
                    new point3D(hs,-Lint/2)},
                    true, 0, "");
            s2.translate(1d, 1.5d);
            s2.draw(mode.cadView());

        }
        public void drawPlanimetriaTubo(csiDrawMode mode)
        {
            double r1, r2, r3, r4;              //RAGGI:1)INTERNO DELLA MAGGIORAZIONE
            // Radii scale from the diameter in metres. The arcs are centred at twice the diameter
            // and span from 180−alfa to 180+alfa degrees; with alfa 30 they cover 150° to 210°,
            // opening toward negative x.
            r1 = diametro / 1000;
            point2D centro = new point2D(r1 * 2, 0);
            r2 = 1.0 * r1;              //2)ESTERNO DELLA MAGGIORAZIONE
            r3 = 1.4 * r1;              //3)INTERNO DEL TUBO
            r4 = 1.6 * r1;              //4)ESTERNO DEL TUBO
            double L1 = 2 * r1;         //DIST. ESTREMA FORO
            // The end points lie at distance L1 on the two rays at ±alfa from the negative x axis.
            // pF and pF2 lie on the same rays at r2, and dashed lines join each pair.
            point2D pE = new point2D(centro.x - L1 * Math.Cos(alfa * Math.PI / 180), centro.y + L1 * Math.Sin(alfa * Math.PI / 180)); //ESTREMO SUPERIORE
            point2D pE2 = new point2D(centro.x - L1 * Math.Cos(alfa * Math.PI / 180), centro.y - L1 * Math.Sin(alfa * Math.PI / 180));   //ESTREMO INFERIORE
            point2D pF = new point2D(centro.x - r2 * Math.Cos(alfa * Math.PI / 180), centro.y + r2 * Math.Sin(alfa * Math.PI / 180));    //FORO SUPERIORE
            point2D pF2 = new point2D(centro.x - r2 * Math.Cos(alfa * Math.PI / 180), centro.y - r2 * Math.Sin(alfa * Math.PI / 180));   //FORO INFERIORE

            //struttura
            csiShape2D s = new csiShape2D();
            s.setLink((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, ID);
            s.setTooltip("Tubo");
            double alfa2 = (180 + alfa) * Math.PI / 180;
            double alfa3 = (180 - alfa) * Math.PI / 180;
            s.addArc(centro.x, centro.y, r2, alfa3, alfa2, PenStyle.solid, "", csiColor.blue);        //ARCO ESTERNO MAGGIORAZIONE
            s.addArc(centro.x, centro.y, L1, alfa3, alfa2, PenStyle.solid, "", csiColor.blue);       //ARCO ESTERNO
            s.addArc(centro.x, centro.y, r3, alfa3, alfa2, PenStyle.solid, "", csiColor.blue);         //ARCO INTERNO
            s.addArc(centro.x, centro.y, r4, alfa3, alfa2, PenStyle.solid, "", csiColor.blue);         //ARCO ESTERNO TUBO
            s.addLine(pF.x, pF.y, pE.x, pE.y, PenStyle.dash, "", "", csiColor.blue);
            s.addLine(pF2.x, pF2.y, pE2.x, pE2.y, PenStyle.dash, "", "", csiColor.blue);


            // Shifted by hi so that the pipe plan sits at the narrow end of the block plan.
            s.translate(hi, 1.5);
            s.draw(mode.cadView());

        }



        /// <summary>
        /// The frame rectangle is added only when _xSezione is not zero, which is the case for the
        /// schemas that draw the section beside the plan. The ground line runs from x 1 to 5 at
        /// _quota_terreno, and the whole shape is then moved right by _xSezione.
        /// </summary>
        public void drawSezioneTerreno(csiDrawMode mode, double _quota_terreno, double _len_terreno, double _xSezione)
        {

            csiShape2D s = new csiShape2D();
            if (_xSezione != 0)
                s.addRect(0, 0, "Sezione", _xSezione, (_len_terreno), 0, "");

            s.addLine(1, _quota_terreno, 5, _quota_terreno, PenStyle.solid, "Terreno", "");

            s.addText(3, 3.8, "SEZIONE TRASVERSALE", 0.1, 0, "");

            s.addText(_len_terreno, _quota_terreno, "Quota terreno", 0.05, 0, "");
            s.translate(_xSezione, 0);

            s.draw(mode.cadView());


        }
        public void drawSezioneBlocco(csiDrawMode mode, double _quota_terreno, double _len_terreno, double _xSezione)
        {

            // The pipe diameter is converted to metres here so that the three stacked rectangles
            // line up with the stored block dimensions.
            double diam = diametro / 1000;

            //*** SEZIONE BLOCCO TRAPEZOIDALE INFERIORE
            csiShape2D s = new csiShape2D();
            s.setLink((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, ID);
            s.setTooltip("Blocco");
            // The block section is drawn as three stacked rectangles: the lower part over hi, then
            // the pipe band and the upper part over hs.
            s.setPolyline("//", csiColor.foreground, new point3D[] {
                new point3D(0,0),
                new point3D(hi,0),
                new point3D(hi,Si),
                new point3D(0,Si)},
            true, 0, "");

            // Each rectangle is moved so that its base lies H below the ground level. With the
            // ground at 3.2 and H 2, the base sits at y 1.2.
            s.translate(_xSezione + 1, _quota_terreno - H);
            //---------------------QUOTE----------------------
            s.addMisureH(0, 0, -0.1, new double[] { hi }, "Profondità inferiore blocco [hi]", "");
            s.addMisureH(0, 0, -0.2, new double[] { hs }, "Profondità superiore blocco [hs]", "");
            s.addMisureV(0, 0, -0.5, new double[] { H }, "Profondità di posa del blocco [H]", "");        //VERT E.
            s.addMisureV(0, Si, -0.2, new double[] { h }, "Profondità di posa del tubo [h]", "");
            // The stacked dimension lists Si, the diameter, Ss and the cover r. Once recalc has
            // stored r, they add up to H.
            s.addMisureV(0, 0, -0.1, new double[] { Si, diam, Ss, r }, "Spessore inferiore blocco,diametro,spessore superiore blocco,rinterro", "");
            s.draw(mode.cadView());
            //*** SEZIONE BLOCCO TRAPEZOIDALE SUPERIORE
            csiShape2D s2 = new csiShape2D();
            s2.setLink((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, ID);
            s2.setTooltip("Blocco");
            s2.setPolyline("//", csiColor.foreground, new point3D[] {
                new point3D(0,Si),
                new point3D(hs,Si),
                new point3D(hs,Si+diam),
                new point3D(0,Si+diam)},
            true, 0, "");

            s2.translate(_xSezione + 1, _quota_terreno - H);
            s2.draw(mode.cadView());

            //*** SEZIONE BLOCCO TRAPEZOIDALE SUPERIORE 2
            csiShape2D s3 = new csiShape2D();
            s3.setLink((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, ID);
            s3.setTooltip("Blocco");
            s3.setPolyline("//", csiColor.foreground, new point3D[] {
                new point3D(0,Si+diam),
                new point3D(hs,Si+diam),
                new point3D(hs,Si+diam+Ss),
                new point3D(0,Si+diam+Ss)},
            true, 0, "");

            s3.translate(_xSezione + 1, _quota_terreno - H);
            s3.draw(mode.cadView());
        }
        public void drawSezioneTubo(csiDrawMode mode, double _quota_terreno, double _len_terreno, double _xSezione)
        {

            //*****Diametro del tubo************
            double diam = diametro / 1000;
            // This local radius shadows the cover property r.
            double r = diam / 2;    //RAGGIO DEL TUBO


            csiShape2D s = new csiShape2D();
            s.setLink((int)csiTypeName.OT_VERIFICA_BLOCCO_ANCORAGGIO, ID);
            s.setTooltip("Tubo DN" + diametro.ToString());
            s.addCircle(0, 0, r, PenStyle.solid, "Tubo", csiColor.blue);


            // The centre x lies just past the upper part, at 1 + hs + radius from the section
            // origin. The centre y is the ground level minus the pipe depth h plus the radius:
            // ground 3.2, h 1.5 and 500 mm give y 1.95.
            s.translate(_xSezione + 1 + hs + diam / 2, _quota_terreno - h + diam / 2);

            s.draw(mode.cadView());
        }
        public void drawVerifica(csiDrawMode mode)
        {
            //*****Stampo verifiche blocco********
            double textheight = 0.1;
            double xstart = 0;
            // Four lines are printed from y 5 downward, two text heights apart. The ratios have
            // one decimal, so 0.96 shows as 1.0 even though its verdict is 'Rd<Ed'.
            double ystart = 5;
            csiShape2D s = new csiShape2D();
            s.addText(xstart, ystart, "Verifica BLOCCO: " + Nome, textheight, 0, "");
            s.addText(xstart, ystart - 2 * textheight, "Verifica a scorrimento: " + fcScorrimento.ToString("0.0"), textheight, 0, "");
            s.addText(xstart, ystart - 4 * textheight, "Verifica a ribaltamento: " + fcRibaltamento.ToString("0.0"), textheight, 0, "");
            s.addText(xstart, ystart - 6 * textheight, "Verifica a portanza: " + fsPortante.ToString("0.0"), textheight, 0, "");
            s.draw(mode.cadView());
        }

        /// <summary>
        /// CLASSE PER CONVERTER 
        /// </summary>
        public class objStringConverter : StringConverter
        {
            /// <summary>
            /// Supported and exclusive standard values make the grid show a closed drop-down list.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only TipoPosizione gets the position list; for any other property the method
                // returns null.
                if (context.PropertyDescriptor.Name.Equals("TipoPosizione"))
                {
                    return new StandardValuesCollection(_ListofTipoPosizione);
                }
                return null;
            }
            public objStringConverter() : base() { }
        }
    }

}
