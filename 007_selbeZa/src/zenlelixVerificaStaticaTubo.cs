/*
 * Models a static check of a buried pipe as a property-grid object whose values live in the
 * object's variable store, read with getVarX and written with setVar. Inputs come from the user or
 * from reload, which reads pipe geometry, cover, groundwater, soil layer and trench data from the
 * element named by the first two dot-separated parts of Link; an optional third part picks a
 * vertex. recalc drives calc_verificaStaticaTubo, which loads the inputs into CondInt, runs one of
 * four methods chosen from ComportamentoStatico and MetodoCalcolo, and writes CondInt's results
 * back as read-only properties and status strings. The static choice lists are shared by all
 * instances, and the method list is built by onChangeComportamentoStatico, so that method must run
 * before MetodoCalcolo is read. draw renders either a marker on the linked pipe or a trench
 * cross-section with layers, dimensions and info blocks.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using selbeZa.Forms;

namespace selbeZa
{
    /// <summary>
    /// Each property below reads and writes the variable store by a string name, so the name passed
    /// to setVar must match the one its getter reads, or the value is lost.
    /// </summary>
    public class zenlelixVerificaStaticaTubo : zenlelixObject
    {
        /// <summary>
        /// Category captions used by the property attributes below. catCondFlessibile groups De,
        /// Kx, Ka and Da, which feed both flexible methods, and catCondFlessibileAWWA groups Df, FS
        /// and Pv, which getHideProperties shows only for the AWWA method.
        /// </summary>
        public const string catGenerale = "A) Caratteristiche generali";
        public const string catCondotta = "B) Caratteristiche della condotta";
        public const string catCondFlessibile = "B.1) Condotta flessibile";
        public const string catCondFlessibileAWWA = "B.2) Condotta flessibile (AWWA)";
        public const string catTerreno = "C) Caratteristiche del terreno";
        public const string catPosa = "D) Caratteristiche di posa";
        public const string catSovrMobili = "E) Caratteristiche dei sovraccarichi mobili";
        public const string catSovrConc = "E.1) Sovraccarichi concentrati";
        public const string catSovrDistr = "E.2) Sovraccarichi distribuiti";
        public const string catVerifica = "V) Verifica";
        /// <summary>
        /// Soil names. The list is null until init fills it from cmpTipologie, and because it is
        /// static, the init that ran last decides the list every instance sees.
        /// </summary>
        public static string[] _ListofTerreni = null;
        /// <summary>
        /// Index 0 is the free-surface pipe and index 1 the pressurized one. reload picks between
        /// them by element type, and the TipoCondotta getter falls back to index 0 when nothing is
        /// stored.
        /// </summary>
        public static string[] _ListofTipoCondotta = { "Condotta a pelo libero", "Condotta in pressione" };
        /// <summary>
        /// Index 0 is the rigid behaviour. onChangeComportamentoStatico and calcolaRigidezza
        /// compare against or write these exact strings, and getTipoCalcolo matches their literal
        /// text, so renaming an entry changes which calculation runs.
        /// </summary>
        public static string[] _ListofComportamentoStatico = { "Condotta rigida", "Condotta flessibile" };
        /// <summary>
        /// Holds the two methods valid for the current behaviour and is replaced by
        /// onChangeComportamentoStatico. It is null before that method first runs, and the
        /// MetodoCalcolo getter indexes it, so MetodoCalcolo must not be read before then.
        /// </summary>
        public static string[] _ListofMetodoCalcolo = null;
        /// <summary>
        /// The constructors differ only in the index passed to the base and in whether init runs.
        /// Only the overload with bInit true fills the soil list and the method list.
        /// </summary>
        public zenlelixVerificaStaticaTubo(zenlelixComponent component) : base(component, 0) { }
        public zenlelixVerificaStaticaTubo(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixVerificaStaticaTubo(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// The order matters. Base state comes first, then the shared soil list, then the method
        /// list through onChangeComportamentoStatico, which reads both ComportamentoStatico and
        /// MetodoCalcolo. CoeffEla has no setter, so a blank value is replaced with "-" through
        /// setVar.
        /// </summary>
        public override void init()
        {
            base.init();
            // The shared soil list is refilled only when a tipologie component exists. Otherwise
            // the list keeps whatever an earlier instance loaded, possibly null.
            if (component.cmpTipologie != null) _ListofTerreni = component.cmpTipologie.fillStringList(_ListofTerreni, 262, "Nome", "Categoria", "Terreni", false);
            onChangeComportamentoStatico();
            if (CoeffEla.Equals(""))
                setVar("CoeffEla", "-");
        }
        /// <summary>
        /// Starts from the registered default object of this type, then takes a fresh name with the
        /// VER prefix. Flexible and buckling factors that are still 0 get fallback values, so a
        /// stored default holding zeros still gives usable numbers; for example, a copied Kx of 0
        /// becomes 0.1.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // copyFrom also brings over the default object's Nome and Link. The next line replaces
            // the name, but Link keeps the default's value until a caller such as add overwrites
            // it.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "VER");
            if (De == 0) De = 1.5;
            if (Kx == 0) Kx = 0.1;
            if (Ka == 0) Ka = 0.75;
            if (Df == 0) Df = 3.8;
            if (FS == 0) FS = 2.5;
        }
        /// <summary>
        /// Builds the registered default for this type (3124 is also what zenlelixType returns). It
        /// creates a data row, runs init and the instance defaults, then fixes a steel pipe with
        /// diameter 500 and thickness 5 (millimetres per the SdM attributes) and ModuloE 210000,
        /// and registers the result so that later setDefault calls copy from it. When no object is
        /// registered under the type, nothing happens.
        /// </summary>
        public static void setDefault(zenlelixComponent component)
        {
            zenlelixVerificaStaticaTubo obj = (zenlelixVerificaStaticaTubo)component.getObject(3124);
            if (!Object.Equals(obj, null))
            {
                obj.createDataRow(false);
                obj.init();
                obj.setDefault();

                obj.Materiale = "acciaio";
                obj.diametro = 500;
                obj.spessore = 5;
                obj.ModuloE = 210000;
                obj.De = 1.5;
                obj.Kx = 0.1;
                obj.Ka = 0.75;
                obj.Df = 3.8;
                obj.FS = 2.5;

                component.setDefaultObject(obj);
            }
        }
        /// <summary>
        /// Creates a check for one vertex of a buried element. The name and the Link both get
        /// ".vertex" appended: an element named T5 with vertex 3 gives the name T5.3, and
        /// getVertice later reads the 3 back from the Link's third part. setDefault runs before the
        /// name is set, so the generated VER name is replaced.
        /// </summary>
        public static zenlelixVerificaStaticaTubo add(zenlelixComponent component, zenlelixEMTIInterrato elem, int vertex)
        {
            zenlelixVerificaStaticaTubo obj = new zenlelixVerificaStaticaTubo(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Nome = elem.Nome + "." + vertex.ToString();
            obj.Link = elem.getLink() + "." + vertex.ToString();
            component.addNewObject(obj);
            return obj;
        }
        public override string objectName()
        {
            return "VerificaStaticaTubo";
        }
        /// <summary>
        /// The code 3124 also appears literally in the static setDefault and must stay equal to
        /// this value.
        /// </summary>
        public override int zenlelixType()
        {
            return 3124;
        }
        public override int getIcon(int mode)
        {
            return 1119;
        }
        /// <summary>
        /// An insert is refused when another check of this type already uses the name. Only insert
        /// mode tests for duplicates, and any mode refuses an empty name; every other case passes.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Verifica già presente. Modificare il nome");
            else if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato"); // verifica caratteristiche dati
            else return zenlelixCheck.getTrue();
        }
        /// <summary>
        /// Collects the names of grid properties to hide for the current choices. The buckling
        /// inputs are hidden unless the method text contains AWWA, the flexible factors unless the
        /// behaviour contains "flessibile", and the convoy inputs unless calcSovrConc is set. For
        /// example, a rigid pipe with the SLU method and no convoy hides nine names. All matching
        /// uses case-sensitive Contains.
        /// </summary>
        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> listHide = new System.Collections.Generic.List<string>();

            if (!MetodoCalcolo.Contains("AWWA"))
            {
                listHide.Add("Df");
                listHide.Add("FS");
                listHide.Add("Pv");
            }

            if (!ComportamentoStatico.Contains("flessibile"))
            {
                listHide.Add("De");
                listHide.Add("Kx");
                listHide.Add("Ka");
                listHide.Add("Da");
            }

            if (!calcSovrConc)
            {
                listHide.Add("TipoConvoglio");
                listHide.Add("QmaxRuota");
            }

            return listHide.ToArray();
        }
        
        /// <summary>
        /// Copies the listed inputs and the overall verdict from another check. The cast throws
        /// InvalidCastException for a source of another type. The order matters because some
        /// setters have side effects: Tubazione and Classificazione reload values from the
        /// archives, but the fields they touch are copied after them, so the source's values win.
        /// The TipoCondotta setter clears Fatt1, Fatt2 and VerificaPress, which are not copied
        /// back.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixVerificaStaticaTubo obj = (zenlelixVerificaStaticaTubo)zenlelixObj;

            Link = obj.Link;
            Nome = obj.Nome;
            TipoCondotta = obj.TipoCondotta;
            Pe = obj.Pe;
            ComportamentoStatico = obj.ComportamentoStatico;
            // CoeffEla has no setter, and the ComportamentoStatico setter on the line above has
            // just written "-" into it, so the source's coefficient is restored directly through
            // setVar.
            setVar("CoeffEla", obj.CoeffEla);
            MetodoCalcolo = obj.MetodoCalcolo;
            Tubazione = obj.Tubazione;
            Materiale = obj.Materiale;
            diametro = obj.diametro;
            spessore = obj.spessore;
            ModuloE = obj.ModuloE;
            psTubazione = obj.psTubazione;
            Classificazione = obj.Classificazione;
            descTerreno = obj.descTerreno;
            Costipamento = obj.Costipamento;
            Et = obj.Et;
            phi = obj.phi;
            ps = obj.ps;
            Hr = obj.Hr;
            Bo = obj.Bo;
            beta = obj.beta;
            K = obj.K;
            Hw = obj.Hw;
            AmpiezzaAppoggio = obj.AmpiezzaAppoggio;
            De = obj.De;
            Kx = obj.Kx;
            Ka = obj.Ka;
            Da = obj.Da;
            Df = obj.Df;
            FS = obj.FS;
            Pv = obj.Pv;
            FattoreDinamico = obj.FattoreDinamico;
            // setVar skips the TipoConvoglio setter, which would overwrite QmaxRuota with the
            // convoy table value and recompute Qc. Both values are copied from the source on the
            // next lines instead.
            setVar("TipoConvoglio", obj.TipoConvoglio);
            QmaxRuota = obj.QmaxRuota;
            Qc = obj.Qc;
            Qvd = obj.Qvd;
            Ai = obj.Ai;
            Li = obj.Li;
            Qd = obj.Qd;

            // Verifica has no setter, so the verdict text is written straight into the store.
            setVar("Verifica", obj.Verifica);
        }
        public override string getDataEditTemplate(int mode)
        {
            component.setCurrentObject(5004, 1);
            int iTipoResult = getTipoCalcolo();
            mode = iTipoResult;
            recalc("@print");
            return component.getDataEditTemplateFilename(this, mode);
        }
        public override string getTooltip(zenlelixDrawMode mode)
        {
            // Builds a multi-line tooltip with the name, the diameter with no decimals and the
            // cover with two decimals. The verdict line is added only when Verifica is not empty.
            string strResult = "Verifica " + Nome + "\r\n";
            strResult = strResult + "Diametro: " + ExtConvert.ToString(diametro, 0) + " mm\r\n";
            strResult = strResult + "Ricoprimento: " + ExtConvert.ToString(Hr, 2) + " m\r\n";
            if (Verifica != "") strResult = strResult + Verifica + "\r\n";
            return strResult;
        }
        public override object getDefaultClass(string tipo)
        {
            // Soil lookups use the fixed class Territorio.terreni, and every other key goes to the
            // base class.
            if (tipo.Equals("Terreno")) return "Territorio.terreni";
            else return base.getDefaultClass(tipo);
        }
        public override int getArchivioMode(string key)
        {
            // Keys starting with Terreno use the component's tipologie archive mode, and all other
            // keys return 0.
            if (key.StartsWith("Terreno")) return component.dbmTipologie;
            else return 0;
        }
        public override zenlelixTipologia getTipologia()
        {
            // Delegates to the linked buried element, so Link must resolve. getObject returns null
            // otherwise, and this call then throws NullReferenceException.
            return getObject().getTipologia();
        }
        /// <summary>
        /// Handles the search button of the grid fields. Tubazione opens a list of tipologie, and
        /// Terreno or Classificazione opens the soil types. The chosen name is returned, or an
        /// empty string when nothing is selected, and any other variable keeps the value passed in.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Tubazione"))
            {
                // The LIKE filter keeps only tipologie whose category lies under
                // Materiali.Tubazioni., and a null result gives an empty string.
                zenlelixTipologia result = (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista Tipologie", 208, "Categoria Like 'Materiali.Tubazioni.%'", true, component.getCmpArchivio("tipologie"), false);
                if (!Object.Equals(result, null)) return result.Nome; else return "";
            }
            else if (varname.StartsWith("Terreno") || varname.StartsWith("Classificazione"))
            {
                // Soil types come from cmpTipiBase, limited to category Terreni, and the choice is
                // returned by its stored Nome.
                zenlelixTipo result = (zenlelixTipo)zenlelixActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Terreni'", true);
                if (result != null) return result.getVarS("Nome");
                 else return "";
            }
            else
                return value;
        }
        /// <summary>
        /// Extends the base command set, which is keyed by title. ExecuteAction finds the chosen
        /// entry through component.getCommandKey and then compares titles, so the titles, not the
        /// numbers, decide what runs. Dictionary.Add throws ArgumentException if the base set
        /// already uses one of these titles.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, zenlelixActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, zenlelixActionCommand> result = base.getCommands();
            // A null base set is replaced by an empty dictionary, so the additions below always
            // have a target.
            if (Object.Equals(result, null)) result = new System.Collections.Generic.Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand action;

            action = new zenlelixActionCommand(component, this);
            action.cmd = 6;
            action.ot_type = zenlelixType();
            action.objID = ID;
            action.title = "Proprietà";
            action.icon = 14;
            action.bCADView = true;
            action.bDataListView = true;
            result.Add(action.title, action);

            action = new zenlelixActionCommand(component, this);
            action.cmd = 17;
            action.cmd_cad = 6;
            action.ot_type = zenlelixType();
            action.objID = ID;
            action.title = "Aggiorna";
            action.icon = 1087;
            action.bCADView = true;
            action.bDataEditView = true;
            action.bGISView = true;
            action.drawmode = 1;
            result.Add(action.title, action);

            // The commands routed back to ExecuteAction take cmd = result.Count + 1 at the moment
            // they are added, so their numbers shift when the base set or the optional Disegna
            // entry changes size. With an empty base set, Reset gets 3.
            action = new zenlelixActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = result.Count + 1;
            action.bRefreshView = false;
            action.bDataEditView = true;
            action.icon = 1079;
            action.ot_type = zenlelixType();
            action.objID = ID;
            action.title = "Reset";
            result.Add(action.title, action);

            // Disegna is offered only when the View2D.Disable setting is false or missing. Its
            // drawmode 2 matches the value draw tests for the cross-section.
            if (!zenlelixConfig.getValue("View2D.Disable", false))
            {
                action = new zenlelixActionCommand(component, this);
                action.cmd = 5;
                action.ot_type = zenlelixType();
                action.objID = ID;
                action.title = "Disegna";
                action.icon = 1058;
                action.bDataEditView = true;
                action.bDataListView = true;
                action.drawmode = 2;
                result.Add(action.title, action);
            }

            action = new zenlelixActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = result.Count + 1;
            action.bRefreshView = false;
            action.bDataEditView = true;
            action.icon = 1055;
            action.ot_type = zenlelixType();
            action.objID = ID;
            action.title = "Calcolo comportamento statico";
            result.Add(action.title, action);

            // Saving is offered only outside the Library driver and only on the object with index
            // 1.
            if (!component.getDriverName().Equals("Library") && index == 1)
            {
                action = new zenlelixActionCommand(component, this);
                action.bSend2obj = true;
                action.cmd = result.Count + 1;
                action.bRefreshView = false;
                action.bDataEditView = true;
                action.icon = 2;
                action.ot_type = zenlelixType();
                action.objID = ID;
                action.title = "Salva verifica";
                result.Add(action.title, action);
            }

            // Opens object 5004 with index 1, the same object getDataEditTemplate makes current
            // before choosing a template.
            action = new zenlelixActionCommand(component, this);
            action.cmd = 6;
            action.bDataEditView = true;
            action.icon = 1037;
            action.ot_type = 5004;
            action.objID = 1;
            action.title = "Opzioni";
            result.Add(action.title, action);

            return result;
        }
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // For command 1 in mode 0, sets the semicolon-separated columns to name, pipe type,
            // material, diameter, cover and verdict. Every other command passes through unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;TipoCondotta;Materiale;diametro;Hr;Verifica";
            }
            return ac;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The numeric action is mapped back to its title through the same command set that
            // getCommands builds now, so both must agree on which optional entries exist.
            string actionName = component.getCommandKey(getCommands(), action);

            // Reset clears the name and recalculates. Because recalc calls reload whenever Nome is
            // empty and Link is set, this fills the inputs again from the linked element,
            // including reload's fixed factors K, De, Kx, Ka, Da, Df, FS and Pv.
            if (actionName.Equals("Reset"))
            {
                Nome = "";
                recalc("@reset");
                return true;
            }
            else if (actionName.StartsWith("Salva"))
            {
                // Looks for a stored check with the same name. When none exists, or the match has
                // ID 1, a new object is built, initialized, filled from this one and added. Any
                // other match is overwritten in place with copyFrom.
                zenlelixVerificaStaticaTubo verifica = (zenlelixVerificaStaticaTubo)component.getObject(zenlelixType(), "Nome", Nome);
                if (verifica == null || verifica.ID == 1)
                {
                    verifica = new zenlelixVerificaStaticaTubo(component, 0, true);
                    verifica.createDataRow();
                    verifica.setDefault();

                    verifica.copyFrom(this);

                    component.addNewObject(verifica);
                }
                else
                {
                    verifica.copyFrom(this);
                }
                return true;
            }

            else if (actionName.Equals("Calcolo comportamento statico"))
            {
                // The stiffness classification may switch ComportamentoStatico, and with it the
                // method list and the template chosen next time.
                calcolaRigidezza();
                return true;
            }

            // Every other title, including Proprietà, Aggiorna, Disegna and Opzioni, is left to
            // the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Replaces the shared method list to match the behaviour. The exact rigid string gets the
        /// SLU and French-code methods, and any other value gets AWWA and Spangler; a new array is
        /// created on each call.
        /// </summary>
        public void onChangeComportamentoStatico()
        {
            if (ComportamentoStatico.Equals(_ListofComportamentoStatico[0]))
            {
                _ListofMetodoCalcolo = new string[2];
                _ListofMetodoCalcolo[0] = "Criterio di rottura SLU";
                _ListofMetodoCalcolo[1] = "Normativa francese";
            }

            else
            {
                _ListofMetodoCalcolo = new string[2];
                _ListofMetodoCalcolo[0] = "Normativa ANSI-AWWA";
                _ListofMetodoCalcolo[1] = "Metodo di Spangler";
            }
            
            // When ExtStrings.indexOf returns 0 for the current method against the new list, the
            // method is set to the list's first entry. Any other result leaves the stored method
            // as it is.
            if (ExtStrings.indexOf(MetodoCalcolo, _ListofMetodoCalcolo) == 0) MetodoCalcolo = _ListofMetodoCalcolo[0];
        }
        /// <summary>
        /// Pulls pipe data from the tipologia named by Tubazione. Thickness and diameter come in
        /// millimetres from its 2D shape only when it has one, while ModuloE (from parameter Et),
        /// psTubazione (from ps) and Materiale are overwritten whenever the tipologia resolves. A
        /// name that resolves to nothing changes no value.
        /// </summary>
        public void onChangeTubazione()
        {
            zenlelixTipologia elem = component.getTipologia(Tubazione, true);
            if (!Object.Equals(elem, null))
            {
                if (elem.Forma2D != null)
                {
                    spessore = elem.Forma2D.getSpessore(uSdM_L.mm);
                    diametro = elem.Forma2D.getDiametro(uSdM_L.mm);
                }

                ModuloE = elem.getParameter("Et");
                psTubazione = elem.getParameter("ps");
                Materiale = elem.getParameterS("Materiale");
            }
        }
        public void onChangeTipoTerreno()
        {
            // Loads the unit weight, friction angle, elastic modulus and description from the
            // Terreni type named by Classificazione. An unknown name leaves all four unchanged.
            zenlelixTipo elem = component.getTipo("Terreni", Classificazione);
            if (!Object.Equals(elem, null))
            {
                ps = elem.getParameter("ps");
                phi = elem.getParameter("phi");
                Et = elem.getParameter("Et");
                descTerreno = elem.Descrizione;
            }
        }
        /// <summary>
        /// Switching between free-surface and pressurized pipes clears the pressure results Fatt1
        /// and Fatt2 and sets VerificaPress to "-" until the next calculation writes them.
        /// </summary>
        public void onChangeTipoCondotta()
        {
            setVar("Fatt1", 0d);
            setVar("Fatt2", 0d);
            setVar("VerificaPress", "-");
        }
        /// <summary>
        /// Refreshes the inputs from the linked buried element and does nothing when Link resolves
        /// to none. Geometry, cover, groundwater, pipe type, pressure, modulus, soil, trench width
        /// and slope, and the flexible and buckling factors can all be overwritten, so grid edits
        /// to them are lost on each reload.
        /// </summary>
        public void reload()
        {
            zenlelixEMTIInterrato elem = getObject();
            if (elem != null)
            {
                Nome = elem.Nome;

                zenlelixTipologia tipoelem = elem.getTipologia();
                zenlelixTipo tiposezscavo = elem.getTipologiaScavo();

                if (tipoelem != null && tipoelem.Forma2D != null)
                {
                    diametro = tipoelem.Forma2D.getDiametro(uSdM_L.mm);
                    spessore = tipoelem.Forma2D.getSpessore(uSdM_L.mm);
                    Tubazione = tipoelem.Nome;
                    // The material is replaced only when the tipologia gives a non-empty one, so a
                    // material entered by hand survives a tipologia that leaves it blank.
                    if (!tipoelem.getParameterS("materiale").Equals("")) Materiale = tipoelem.getParameterS("materiale");
                }
                // Vertex 0 stands for the whole element, and the cover is then its minimum cover.
                // For vertex n, the coordinates are reloaded and the z value of point n (array
                // index n-1) becomes the cover; for example, vertex 3 reads coords[2].z, and the
                // name gains the suffix .3.
                int iVertice = getVertice();
                if (iVertice == 0) Hr = elem.getRicoprimentoMinimo();
                else
                {
                    elem.coords = elem.loadCoords(0);
                    Hr = elem.coords[iVertice - 1].z;
                    Nome = elem.Nome + "." + iVertice.ToString();
                }
                Hw = elem.getHwMax();

                // Element type 115 is set up as free-surface flow with zero pressure and type 124
                // as pressurized. Any other type keeps its current TipoCondotta and Pe.
                if (elem.zenlelixType() == 115)
                {
                    TipoCondotta = _ListofTipoCondotta[0];
                    Pe = 0;
                }
                
                if (elem.zenlelixType() == 124)
                {
                    TipoCondotta = _ListofTipoCondotta[1];
                    // For the whole element, the operating pressure is the smaller of the start
                    // and end values, so HIni 40 and HEnd 25 give 25. For a single vertex it comes
                    // from getPtubo.
                    if (iVertice == 0) Pe = Math.Min(((zenlelixCondotta)elem).HIni, ((zenlelixCondotta)elem).HEnd);
                    else Pe = ((zenlelixCondotta)elem).getPtubo(iVertice);
                }

                if (!Object.Equals(tipoelem, null))
                {
                    // A zero Et on the tipologia falls back to CondInt's modulus for the current
                    // material, which the lines above have already updated. Without a tipologia,
                    // ModuloE is left unchanged.
                    ModuloE = tipoelem.getParameter("Et");
                    if (ModuloE == 0) ModuloE = CondInt.getModuloE(Materiale);
                }

                // The soil layer is sampled at the element's first point, or at the chosen vertex.
                // When the territory returns a layer, its name, description, friction angle, unit
                // weight and modulus replace the soil inputs.
                point3D coord = new point3D(elem.coords[0].x, elem.coords[0].y, elem.coords[0].z);
                if (getVertice() != 0)
                    coord = elem.getVertex(getVertice());
                StratoTerreno strato = ((zenlelixTerritorio)component.getTerritorio()).getStratoTerreno(coord.x, coord.y, coord.z);

                if (!Object.Equals(strato, null))
                {
                    Classificazione = strato.nome;
                    descTerreno = strato.descrizione;
                    phi = strato.fi;
                    ps = strato.gamma;
                    Et = strato.Et;
                }

                if (!Object.Equals(tiposezscavo, null))
                {
                    // The section's Bo is divided by 100 before it is stored, so 80 becomes 0.8;
                    // draw applies the same scaling.
                    Bo = tiposezscavo.getParameter("Bo") / 100;
                    beta = tiposezscavo.getParameter("beta");
                }

                // Every reload resets these factors to fixed values, replacing anything set in the
                // grid. Kx here is 0.103, while setDefault and the static default use 0.1.
                K = 1;

                De = 1.5;
                Kx = 0.103;
                Ka = 0.75;
                Da = 0;
                Df = 3.8;
                FS = 2.5;
                Pv = 0;
            }
        }

        public override bool recalc(string name)
        {
            if (Nome.Equals("") && !Link.Equals(""))
                reload();

            // Toggling calcSovrConc resets the convoy to the first list entry. The TipoConvoglio
            // setter runs during that assignment and sets its own QmaxRuota and Qc, and the two
            // lines after it then set both to 0.
            if (name.Equals("calcSovrConc"))
            {
                TipoConvoglio = CondInt._ListofTipoConvoglio[0];
                QmaxRuota = 0;
                Qc = 0;
            }

            if (!Nome.Equals("") && diametro > 0)
            {
                zenlelixVerificaStatica verifica = calc_verificaStaticaTubo();
                setVar("Verifica", verifica.status);
            }
            return true;
        }
        /// <summary>
        /// Computes derived loads when asked. Qc comes from CondInt.CalcolaPvc only while
        /// calcSovrConc is set, using cover, diameter and the list positions of the dynamic factor
        /// and convoy minus 1. Qd always comes from CalcolaQd, using cover, diameter, the
        /// distributed load and its footprint. Any other name, or Qc with calcSovrConc off, returns
        /// the value passed in.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qc") && calcSovrConc)
            {
                CondInt.posa_Hr = Hr;
                CondInt.tubaz_De = diametro;
                CondInt.carichi_Fd = ExtStrings.indexOf(FattoreDinamico, CondInt._ListofFattoreDinamico) - 1;
                CondInt.carichi_TipoConvoglio = ExtStrings.indexOf(TipoConvoglio, CondInt._ListofTipoConvoglio) - 1;
                CondInt.carichi_QmaxRuota = QmaxRuota;
                return CondInt.CalcolaPvc();
            }
            else if (varname.Equals("Qd"))
            {
                CondInt.posa_Hr = Hr;
                CondInt.tubaz_De = diametro;
                CondInt.carichi_Pd = Qvd;
                CondInt.carichi_Ai = Ai;
                CondInt.carichi_Li = Li;
                return CondInt.CalcolaQd();
            }
            return value;
        }
        /// <summary>
        /// Maps behaviour and method text to a calculation number. For example, "Condotta
        /// flessibile" with "Metodo di Spangler" gives 4, and a method that matches neither option
        /// of its behaviour gives -1, for which no calculation runs.
        /// </summary>
        public int getTipoCalcolo()
        {
            if (ComportamentoStatico.Equals("Condotta rigida") && MetodoCalcolo.Contains("SLU")) return 1;
            else if (ComportamentoStatico.Equals("Condotta rigida") && MetodoCalcolo.Contains("francese")) return 2;
            else if (ComportamentoStatico.Equals("Condotta flessibile") && MetodoCalcolo.Contains("AWWA")) return 3;
            else if (ComportamentoStatico.Equals("Condotta flessibile") && MetodoCalcolo.Contains("Spangler")) return 4;
            return -1;
        }
        /// <summary>
        /// Loads CondInt with this object's inputs, runs the method chosen by getTipoCalcolo,
        /// copies its results into the store and returns a status with a pass flag. The status
        /// starts as "Non disponibile" and stays so for type -1. Inputs are written into CondInt,
        /// where they remain after the call.
        /// </summary>
        public zenlelixVerificaStatica calc_verificaStaticaTubo()
        {
            zenlelixVerificaStatica result = new zenlelixVerificaStatica();
            result.status = "Non disponibile";

            CondInt.FlagPressione = false;
            // Pressure is used only for pressurized pipes: Pe, declared in mca, is divided by
            // 10.33, so Pe 51.65 gives 5.0. Free-surface pipes get 0 and FlagPressione false.
            if (TipoCondotta.Contains("pressione"))
            {
                CondInt.FlagPressione = true;
                CondInt.tubaz_PressIdr = Pe / 10.33;
            }
            else
            {
                CondInt.FlagPressione = false;
                CondInt.tubaz_PressIdr = 0;
            }

            CondInt.tubaz_ModuloE = ModuloE;

            // A zero pipe modulus stops the run with its own message before any method runs, and a
            // zero soil modulus does the same a few lines later.
            if (CondInt.tubaz_ModuloE == 0)
            {
                result.status = "Modulo_E della tubazione non assegnato";
                return result;
            }

            CondInt.tubaz_Spessore = spessore;
            CondInt.tubaz_De = diametro;
            CondInt.tubaz_ps = psTubazione;
            CondInt.posa_Hr = Hr;
            CondInt.terreno_ModuloE = Et;

            if (CondInt.terreno_ModuloE == 0)
            {
                result.status = "Modulo_E del terreno non assegnato";
                return result;
            }

            CondInt.posa_Hw = Hw;
            // Groundwater counts as present exactly when Hw is positive, which matches Hw's
            // description that 0 means none. The Falda text records the outcome.
            CondInt.posa_Falda = (CondInt.posa_Hw > 0);
            CondInt.posa_Lt = Bo;
            CondInt.posa_It = beta;
            CondInt.terreno_gamma = ps;
            CondInt.terreno_fi = phi;
            CondInt.posa_Coeff_K = K;
            if (CondInt.posa_Falda) setVar("Falda", "presente");
            else setVar("Falda", "assente");
            // The support angle is taken from the text, testing 180 first, then 120, then 90. Text
            // containing none of them leaves posa_a at its previous CondInt value.
            if (AmpiezzaAppoggio.Contains("180")) CondInt.posa_a = 180;
            else if (AmpiezzaAppoggio.Contains("120")) CondInt.posa_a = 120;
            else if (AmpiezzaAppoggio.Contains("90")) CondInt.posa_a = 90;

            // The convoy's list position minus 1 is passed as its index, as in calc.
            CondInt.carichi_TipoConvoglio = ExtStrings.indexOf(TipoConvoglio, CondInt._ListofTipoConvoglio) - 1;
            CondInt.carichi_Qc = Qc;
            CondInt.carichi_Qd = Qd;
            CondInt.carichi_QmaxRuota = QmaxRuota;

            int iTipoResult = getTipoCalcolo();
            // Rigid pipe, ultimate-limit method. The resistance class and safety coefficient, plus
            // the pressure parameters for pressurized pipes only, are read from the
            // ProgettoVerificaStaticaTubo options before CalcoloRigido runs with verification type
            // 0.
            if (iTipoResult == 1) // condotta rigida e champ statico
            {
                CondInt.ClasseRes = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.ClasseRes");
                CondInt.CoeffSicR = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.CoeffSicR");
                if (CondInt.FlagPressione)
                {
                    CondInt.Ps = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.Ps");
                    CondInt.vz = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.vz");
                    CondInt.vd = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.vd");
                }
                CondInt.TipoVerificaRigide = 0;
                CondInt.CalcoloRigido();

                // tipotrincea 0 is reported as a wide trench and any other value as a narrow one;
                // the three later methods repeat this mapping.
                if (CondInt.tipotrincea == 0) setVar("TipoTrincea", "trincea larga");
                else setVar("TipoTrincea", "trincea stretta");
                setVar("Qt", CondInt.Qt);
                setVar("Q", CondInt.Q);
                setVar("Qst", CondInt.Qst);
                setVar("Qver", CondInt.Qver);
                setVar("Pa", CondInt.Pa);
                setVar("Qw", CondInt.Qw);
                setVar("mu", CondInt.mu);

                setVar("VerificaSL", "-");
                if (CondInt.FlagPressione)
                {
                    setVar("Fatt1", CondInt.Fatt1);
                    setVar("Fatt2", CondInt.Fatt2);
                    // The failure text embeds Fatt1 and Fatt2, read back through the properties
                    // just written and formatted with "#.00", so 3.456 gives 3.46 and 0.5 gives
                    // .50.
                    if (CondInt.bVerificaPress) setVar("VerificaPress", "soddisfatta");
                    else setVar("VerificaPress", "non soddisfatta: pe>" + Fatt1.ToString("#.00") + " o Qt>" + Fatt2.ToString("#.00"));
                }
                if (CondInt.bVerifica) setVar("VerificaSL", "soddisfatta");
                else setVar("VerificaSL", "non soddisfatta: mu<CoeffSicR");

                // For free-surface pipes, the status is the SLU text alone. For pressurized pipes
                // it joins both verdicts, such as "SLU soddisfatta-Pressione soddisfatta", and
                // passes only when both checks pass.
                if (!CondInt.FlagPressione)
                {
                    result.status = VerificaSL;
                    result.bResult = CondInt.bVerifica;
                }
                else 
                {
                    result.status = "SLU " + VerificaSL + "-Pressione " + VerificaPress;
                    result.bResult = CondInt.bVerifica && CondInt.bVerificaPress;
                }
            }
            else if (iTipoResult == 2) //  condotta rigida e champ elastico
            {
                // Rigid pipe, French-code method. The limit stress from SigmaLimR is multiplied by
                // 10 before use, so 25 becomes 250; it is read together with the limit strain,
                // Kalfa and the bending safety coefficient. CalcoloRigido then runs with
                // verification type 1 and adds moment, stress, safety and strain results to the
                // shared load outputs.
                CondInt.Kalfa = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.Kalfa");
                CondInt.SigmaMLim = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.SigmaLimR") * 10;
                CondInt.EpsMLim = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.DefLimR");
                CondInt.CoeffSicM = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.CoeffSicFlessR");

                CondInt.TipoVerificaRigide = 1;
                CondInt.CalcoloRigido();

                if (CondInt.tipotrincea == 0) setVar("TipoTrincea", "trincea larga");
                else setVar("TipoTrincea", "trincea stretta");

                setVar("Qt", CondInt.Qt);
                setVar("Q", CondInt.Q);
                setVar("Qst", CondInt.Qst);
                setVar("Qver", CondInt.Qver);
                setVar("Pa", CondInt.Pa);
                setVar("Qw", CondInt.Qw);
                setVar("mu", CondInt.mu);

                setVar("MM", CondInt.MM);
                setVar("SigmaM", CondInt.sigmaM);
                setVar("muM", CondInt.muM);
                setVar("DefM", CondInt.epsM);

                if (CondInt.FlagPressione)
                {
                    setVar("Fatt1", CondInt.Fatt1);
                    setVar("Fatt2", CondInt.Fatt2);
                    if (CondInt.bVerificaPress) setVar("VerificaPress", "soddisfatta");
                    else setVar("VerificaPress", "non soddisfatta: pe>" + Fatt1.ToString("#.00") + " o Qt>" + Fatt2.ToString("#.00"));
                }
                if (!CondInt.FlagPressione)
                {
                    result.status = VerificaSL;
                    result.bResult = CondInt.bVerifica;
                }
                else result.bResult = CondInt.bVerifica && CondInt.bVerificaPress;
            }
            else if (iTipoResult == 3) //  condotta flessibile Awwa
            {
                // Flexible pipe, AWWA method. The limit strain, bending safety, maximum deflection
                // and limit stress (times 10) are read from the options, and the flexible and
                // buckling factors are passed on before CalcoloFlessibileAWWA runs with
                // calcSovrConc as its first argument.
                CondInt.EpsMLim = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.DefLimF");
                CondInt.CoeffSicF = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.CoeffSicFlessF");
                CondInt.DyMax = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.InflessioneMax");
                CondInt.SigmaMLim = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.SigmaLimF") * 10;

                CondInt.tubaz_fattR = De;
                CondInt.tubaz_coeff_Kx = Kx;
                CondInt.tubaz_Ka = Ka;
                CondInt.tubaz_Da = Da;
                CondInt.tubaz_Df = Df;
                CondInt.tubaz_Pv = Pv;

                CondInt.CalcoloFlessibileAWWA(calcSovrConc, true);

                if (CondInt.tipotrincea == 0) setVar("TipoTrincea", "trincea larga");
                else setVar("TipoTrincea", "trincea stretta");

                setVar("Qt", CondInt.Qt);
                setVar("Q", CondInt.Q);
                setVar("Qst", CondInt.Qst);
                setVar("Qver", CondInt.Qver);
                setVar("Pa", CondInt.Pa);
                setVar("Qw", CondInt.Qw);
                setVar("DY", CondInt.DY);
                setVar("DY_D", CondInt.DY_D);

                // SigmaF is stored divided by 100, so 1500 is stored as 15.
                setVar("SigmaF", CondInt.sigmaF / 100);
                setVar("DefF", CondInt.epsF);

                setVar("qa", CondInt.Buckling_qa);
                setVar("q1", CondInt.Buckling_q1);
                setVar("q2", CondInt.Buckling_q2);

                setVar("mu", CondInt.mu);
                // Free-surface pipes get zeroed pressure results and "-" as their pressure
                // verdict, while pressurized pipes get CondInt's values and a verdict from
                // bVerificaPress.
                if (TipoCondotta.Contains("libero"))
                {
                    setVar("muPress", 0);
                    setVar("sigmaPress", 0);
                    setVar("epsPress", 0);
                    setVar("VerificaPress", "-");
                }
                else
                {
                    setVar("muPress", CondInt.muPress);
                    setVar("sigmaPress", CondInt.sigmaPress);
                    setVar("epsPress", CondInt.epsPress);
                    if (CondInt.bVerificaPress) setVar("VerificaPress", "Verifica soddisfatta");
                    else setVar("VerificaPress", "Verifica NON soddisfatta");
                }
                if (CondInt.bVerifica) setVar("VerificaDY", "Verifica soddisfatta");
                else setVar("VerificaDY", "Verifica NON soddisfatta");
                if (CondInt.bVerifica1) setVar("VerificaFless", "Verifica soddisfatta");
                else setVar("VerificaFless", "Verifica NON soddisfatta");
                // The first buckling verdict is shown only when Pv is positive and the second only
                // when CondInt.Wl is positive; otherwise each shows "-".
                if (CondInt.tubaz_Pv > 0)
                {
                    if (CondInt.bVerifica2) setVar("VerificaBuck_q1", "Verifica soddisfatta");
                    else setVar("VerificaBuck_q1", "Verifica NON soddisfatta");
                }
                else
                {
                    setVar("VerificaBuck_q1", "-");
                }
                if (CondInt.Wl > 0)
                {
                    if (CondInt.bVerifica3) setVar("VerificaBuck_q2", "Verifica soddisfatta");
                    else setVar("VerificaBuck_q2", "Verifica NON soddisfatta");
                }
                else
                {
                    setVar("VerificaBuck_q2", "-");
                }
                // The overall pass needs the deflection and bending checks, the pressure check
                // unless the pipe is free-surface, the q1 buckling check unless Pv is 0, and the
                // q2 check unless Wl is 0. Example: a free-surface pipe with Pv 0 and Wl 0 passes
                // when bVerifica and bVerifica1 both hold.
                result.bResult = CondInt.bVerifica && CondInt.bVerifica1 && (CondInt.bVerificaPress || TipoCondotta.Contains("libero")) && (CondInt.bVerifica2 || CondInt.tubaz_Pv == 0) && (CondInt.bVerifica3 || CondInt.Wl == 0);
                if (result.bResult) result.status = "Verifica soddisfatta";
                else result.status = "Verifica non soddisfatta";
            }
            else if (iTipoResult == 4) // condotta flessibile Spangler
            {
                // Flexible pipe, Spangler method. Only the deflection limit and the stress limit
                // (times 10) come from the options, and CalcoloFlessibileSpangler fills the
                // per-section arrays read below.
                CondInt.DyMax = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.InflessioneMax");
                CondInt.SigmaMLim = zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.SigmaLimF") * 10;

                CondInt.tubaz_fattR = De;
                CondInt.tubaz_coeff_Kx = Kx;
                CondInt.tubaz_Ka = Ka;
                CondInt.tubaz_Da = Da;
                CondInt.CalcoloFlessibileSpangler(calcSovrConc, true);

                // For sections 0 to 2, N and M are stored as seven semicolon-joined values each,
                // and sigma as sigmae then sigmai. Each value uses the format "0.##", so 12.345
                // gives 12.35 and 3 gives 3.
                for (int i = 0; i < 3; i++)
                {
                    setVar("N" + i.ToString(), CondInt.N[i].ToString("0.##") + ";" + CondInt.NGc[i].ToString("0.##") + ";" + CondInt.NGw[i].ToString("0.##") + ";" + CondInt.NQ[i].ToString("0.##") + ";" + CondInt.NHt[i].ToString("0.##") + ";" + CondInt.NHo[i].ToString("0.##") + ";" + CondInt.Np[i].ToString("0.##"));
                    setVar("M" + i.ToString(), CondInt.M[i].ToString("0.##") + ";" + CondInt.MGc[i].ToString("0.##") + ";" + CondInt.MGw[i].ToString("0.##") + ";" + CondInt.MQ[i].ToString("0.##") + ";" + CondInt.MHt[i].ToString("0.##") + ";" + CondInt.MHo[i].ToString("0.##") + ";" + CondInt.Mp[i].ToString("0.##"));
                    setVar("sigma" + i.ToString(), CondInt.sigmae[i].ToString("0.##") + ";" + CondInt.sigmai[i].ToString("0.##"));
                }
                // CondInt's Ho is stored under H0, and DY and DY_D under the names Dx and Dx_D.
                setVar("H0", CondInt.Ho);
                setVar("Ht", CondInt.Ht);
                setVar("Gw", CondInt.Gw);
                setVar("Qst", CondInt.Qst);
                setVar("Qt", CondInt.Qt);
                setVar("Qw", CondInt.Qw);
                setVar("Gc", CondInt.Gc);
                setVar("pw", CondInt.pw);
                setVar("Dx", CondInt.DY);
                setVar("Dx_D", CondInt.DY_D);

                // With the convoy calculation on, Qc is refreshed from the value CondInt used.
                if (calcSovrConc) setVar("Qc", CondInt.carichi_Qc);

                if (CondInt.bVerificaDY) setVar("VerificaDY", "Verifica soddisfatta");
                else setVar("VerificaDY", "Verifica NON soddisfatta");

                if (CondInt.bVerificaFless) setVar("VerificaFless", "Verifica soddisfatta");
                else setVar("VerificaFless", "Verifica NON soddisfatta");

                if (CondInt.bVerificaFless_i[0]) setVar("VerificaFless1", "Verifica soddisfatta");
                else setVar("VerificaFless1", "Verifica NON soddisfatta");

                if (CondInt.bVerificaFless_i[1]) setVar("VerificaFless2", "Verifica soddisfatta");
                else setVar("VerificaFless2", "Verifica NON soddisfatta");

                if (CondInt.bVerificaFless_i[2]) setVar("VerificaFless3", "Verifica soddisfatta");
                else setVar("VerificaFless3", "Verifica NON soddisfatta");

                // The overall verdict is bVerifica alone; the deflection and bending flags above
                // only set the displayed texts.
                result.bResult = CondInt.bVerifica;
                if (result.bResult) result.status = "Verifica soddisfatta";
                else result.status = "Verifica NON soddisfatta";
            }

            return result;
        }
        /// <summary>
        /// Classifies the pipe as rigid or flexible through CondInt.CalcRG, using the pipe and soil
        /// moduli, thickness and diameter; a result of 0 means rigid. A zero modulus ends the
        /// method with nothing changed. It writes ComportamentoStatico with setVar, skipping the
        /// setter, then rebuilds the method list itself. CoeffEla gets CondInt.RIG rounded to two
        /// decimals (0.4567 becomes 0.46), and views with code 2 are refreshed.
        /// </summary>
        public void calcolaRigidezza()
        {
            zenlelixVerificaStatica result = new zenlelixVerificaStatica();
            result.status = "Non disponibile";

            CondInt.tubaz_ModuloE = ModuloE;

            if (CondInt.tubaz_ModuloE == 0)
            {
                result.status = "Modulo_E della tubazione non assegnato";
                return;
            }

            CondInt.terreno_ModuloE = Et;

            if (CondInt.terreno_ModuloE == 0)
            {
                result.status = "Modulo_E del terreno non assegnato";
                return;
            }

            CondInt.tubaz_Spessore = spessore;
            CondInt.tubaz_De = diametro;

            if (CondInt.CalcRG() == 0) setVar("ComportamentoStatico", _ListofComportamentoStatico[0]);
            else setVar("ComportamentoStatico", _ListofComportamentoStatico[1]);
            onChangeComportamentoStatico();
            setVar("CoeffEla", Math.Round(CondInt.RIG, 2));
            component.UpdateViews(2);
        }

        /// <summary>
        /// Resolves the element from the first two dot-separated parts of Link, so "A.7.3" looks up
        /// "A.7". With fewer than two parts it returns null, and the cast throws if the linked
        /// object is of another type.
        /// </summary>
        public zenlelixEMTIInterrato getObject()
        {
            string[] t = Link.Split('.');
            if (t.Length >= 2)
                return (zenlelixEMTIInterrato)zenlelixObjectLink.getZenlelixObject(component, t[0] + "." + t[1]);
            return null;
        }
        /// <summary>
        /// Returns the third Link part as a number, so "A.7.3" gives 3; otherwise it returns 0,
        /// meaning the whole element. A non-numeric third part makes Convert.ToInt16 throw
        /// FormatException, and a value past the Int16 range throws OverflowException.
        /// </summary>
        public int getVertice()
        {
            string[] t = Link.Split('.');
            if (t.Length > 2) return Convert.ToInt16(t[2]);
            else return 0;
        }
        /// <summary>
        /// Returns null when no element is linked. It expects the linked element to have a
        /// tipologia.
        /// </summary>
        public zenlelixForma2D getForma2D()
        {
            zenlelixEMTIInterrato obj = getObject();
            if (obj != null) return obj.getTipologia().Forma2D;
            else return null;
        }
        public zenlelixTipo getTipoScavo()
        {
            zenlelixEMTIInterrato obj = getObject();
            // Looks up the element's excavation section by name among the "Sezioni scavo" types;
            // with no linked element it returns null.
            if (obj != null) return component.getTipo("Sezioni scavo", obj.TipologiaScavo);
            else return null;
        }

        /// <summary>
        /// Draws in two cases. When the view's object has type 5000 or 5020, draw mode is 0, the
        /// view is "Verifica statica" and Link is set, the linked pipe gets this check's tooltip
        /// and link. When the view's object is itself a check of this type and draw mode is 2, a
        /// cross-section of trench, pipe, groundwater and layers is drawn with dimensions and info
        /// blocks.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            IEdsCADView cad = mode.cadView();
            zenlelixObject objd = (zenlelixObject)cad.getObjectDraw();
            if (objd.zenlelixType() == 5000 || objd.zenlelixType() == 5020)
                if (mode.drawmode == 0 && mode.viewmodeName.Equals("Verifica statica") && !Link.Equals(""))
                {
                    zenlelixProduct objp = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);

							// getPos gives the position part of Link. Only a position without "p"
							// is read as a 1-based vertex number, and one outside 1 to the point
							// count gets no circle.
							string strPos = zenlelixObjectLink.getPos(component, Link);

                    if (!(strPos.Equals("")) && objp.zenlelixType() == 115 || objp.zenlelixType() == 124)
                    {
                        point3D[] pt = objp.loadCoords(mode.drawmode);
                        point3D pti = null;

                        if (!strPos.Contains("p"))
                        {
                            int iv = Convert.ToInt16(strPos);
                            if (iv >= 1 && iv <= pt.Length) pti = new point3D(pt[iv - 1]);
                        }
                        mode.view.setTooltip(getTooltip(mode));
                        mode.view.setLink(getLink());
                        // The marker is a circle of radius 3 centred on the chosen vertex.
                        if (pti != null) mode.cadView().addCircle(pti.x, pti.y, 3);
                    }
                }
            if (objd.zenlelixType() == zenlelixType() && mode.drawmode == 2)
            {
                // The section goes on this object's own layer, and the previous layer is restored
                // at the end.
                mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
                string oldlayer = mode.view.changeLayer(getLayerName(mode));

                // These locals hide the properties with the same names: De here is the pipe
                // diameter in metres, not the De factor, and Hr is a copy of the cover.
                double W = 0, L = 0, De = 0;
                string Tipologia = "(non assegnato)";

                // A shared shape list holding only the placeholder is replaced by one holding
                // "Circolare cava".
                if (zenlelixForma2D._ListofForme.Length == 1 && zenlelixForma2D._ListofForme[0].Equals("(non assegnato)")) zenlelixForma2D._ListofForme = new string[] { "Circolare cava" };

                zenlelixForma2D Forma = getForma2D();
                if (Forma != null)
                {
                    W = Forma.Larghezza;
                    L = Forma.Lunghezza;
                    De = Forma.Diametro;
                    Tipologia = Forma.Tipo;
                }
                else
                {
                    // Without a linked shape, the pipe is drawn as a hollow circle with diametro
                    // converted from millimetres to metres, so 500 gives 0.5.
                    Tipologia = "Circolare cava";
                    De = diametro / 1000;
                }

                double Hr = this.Hr;

                zenlelixTipo tiposezscavo = getTipoScavo();
                double sp_usura = 0;
                double sp_binder = 0;
                double sp_base = 0;
                double sp_misto = 0;
                double sp_fondazione = 0;
                double sp_ricoprimento = 0;
                double sp_posa = 0;

                // Reading the excavation section also writes Bo and beta into this object through
                // their setters, and divides each layer thickness by 100, so 20 becomes 0.2.
                // Without a section, all thicknesses stay 0.
                if (tiposezscavo != null)
                {
                    Bo = tiposezscavo.getParameter("Bo") / 100;
                    beta = tiposezscavo.getParameter("beta");
                    sp_usura = tiposezscavo.getParameter("sp_usura") / 100;
                    sp_binder = tiposezscavo.getParameter("sp_binder") / 100;
                    sp_base = tiposezscavo.getParameter("sp_base") / 100;
                    sp_misto = tiposezscavo.getParameter("sp_misto") / 100;
                    sp_fondazione = tiposezscavo.getParameter("sp_fondazione") / 100;
                    sp_ricoprimento = tiposezscavo.getParameter("sp_ricoprimento") / 100;
                    sp_posa = tiposezscavo.getParameter("sp_posa") / 100;
                }

                // z3 sums the six layer thicknesses, z2 = Hr - z3 is the remaining cover, and z1 =
                // sp_posa + H + Hr is ground level above the trench bottom at y 0. The sides slope
                // outward by tan(beta), with beta taken as degrees. Example: Bo 0.8, beta 45, Hr
                // 1.5, H 0.5, sp_posa 0.1 and z3 0.4 give z2 1.1, z1 2.1, zz 2.1 and xx 5.0.
                double z3 = sp_ricoprimento + sp_fondazione + sp_misto + sp_base + sp_binder + sp_usura;
                double H = De;
                // Rectangular and box shapes use the width W as their height.
                if (Tipologia.Equals("Rettangolare") || Tipologia.Equals("Scatolare")) H = W;
                double z2 = Hr - z3;
                double z1 = sp_posa + H + z2 + z3;
                double zz = z1 * Math.Tan(beta * Math.PI / 180);
                double y = 0, x = 0;
                double xx = Bo + 2 * zz;

                cad.setTooltip("Terreno");

                // terreno
                cad.addLine(-xx, z1, Bo + xx, z1);
                // The trench bottom runs from 0 to Bo at y 0, and the sloped sides rise from its
                // ends to ground level.
                cad.addLine(x, y, Bo, y);
                cad.addLine(x, y, -zz, z1);
                cad.addLine(Bo, y, Bo + zz, z1);

                // falda
                if (Hw != 0)
                {
                    // Groundwater is a dashed line Hw below ground level; afterwards the colour
                    // and pen return to the defaults.
                    cad.setTooltip("Falda");
                    cad.setPenStyle(PenStyle.dash);
                    cad.setColor(zenlelixColor.acqua);
                    cad.addLine(-xx, z1 - Hw, Bo + xx, z1 - Hw); ;
                    cad.setColor(zenlelixColor.foreground);
                    cad.setPenStyle(PenStyle.solid);
                }

                // tubazione
                cad.setTooltip("Tubo");
                // Circular and ovoid shapes become a circle centred in the trench and resting on
                // the bedding; rectangular and box shapes become a closed polyline L wide and H
                // high.
                if (Tipologia.StartsWith("Circolare") || Tipologia.Equals("Ovoidale")) cad.addCircle(Bo / 2, sp_posa + De / 2, De / 2);
                else if (Tipologia.StartsWith("Rettangolare") || Tipologia.Equals("Scatolare"))
                {
                    cad.polyline3DStart(zenlelixColor.green, "VUOTO", 4);
                    cad.polyline3DAdd(Bo / 2 - L / 2, sp_posa, 0);
                    cad.polyline3DAdd(Bo / 2 + L / 2, sp_posa, 0);
                    cad.polyline3DAdd(Bo / 2 + L / 2, sp_posa + H, 0);
                    cad.polyline3DAdd(Bo / 2 - L / 2, sp_posa + H, 0);
                    cad.polylineEnd(true);
                }

                // Horizontal lines mark the cumulative heights of bedding, pipe top,
                // sp_ricoprimento, the remaining cover z2 and the four upper layers, each widened
                // by the slope at its height. Their sum equals z1, so the last line lies on the
                // ground line.
                y = sp_posa;
                zz = y * Math.Tan(beta * Math.PI / 180);
                cad.addLine(-zz, y, Bo + zz, y);

                y += H;
                zz = y * Math.Tan(beta * Math.PI / 180);
                cad.addLine(-zz, y, Bo + zz, y);

                y += sp_ricoprimento;
                zz = y * Math.Tan(beta * Math.PI / 180);
                cad.addLine(-zz, y, Bo + zz, y);

                y += z2;
                zz = y * Math.Tan(beta * Math.PI / 180);
                cad.addLine(-zz, y, Bo + zz, y);

                y += sp_fondazione;
                zz = y * Math.Tan(beta * Math.PI / 180);
                cad.addLine(-zz, y, Bo + zz, y);

                y += sp_misto;
                zz = y * Math.Tan(beta * Math.PI / 180);
                cad.addLine(-zz, y, Bo + zz, y);

                y += sp_base;
                zz = y * Math.Tan(beta * Math.PI / 180);
                cad.addLine(-zz, y, Bo + zz, y);

                y += sp_binder;
                zz = y * Math.Tan(beta * Math.PI / 180);
                cad.addLine(-zz, y, Bo + zz, y);

                y += sp_usura;
                zz = y * Math.Tan(beta * Math.PI / 180);
                cad.addLine(-zz, y, Bo + zz, y);

                // Vertical dimensions list only non-zero thicknesses and sit left of the last
                // slope offset zz; the single horizontal dimension shows the bottom width Bo.
                cad.setMisure(1, 2);
                cad.setTextHeight(0.05);
                List<double> mv = new List<double>();
                if (sp_posa != 0) mv.Add(sp_posa);
                if (H != 0) mv.Add(H);
                if (sp_ricoprimento != 0) mv.Add(sp_ricoprimento);
                if (z2 != 0) mv.Add(z2);
                if (sp_fondazione != 0) mv.Add(sp_fondazione);
                if (sp_misto != 0) mv.Add(sp_misto);
                if (sp_base != 0) mv.Add(sp_base);
                if (sp_binder != 0) mv.Add(sp_binder);
                if (sp_usura != 0) mv.Add(sp_usura);
                cad.misureV(0, 0, -0.5 - zz, mv.ToArray());
                double[] mh = new double[] { Bo };
                cad.misureH(0, 0, -0.5, mh);

                // Soil data goes on the right and check data on the left at ground level, and pipe
                // data at the pipe centre. Each block carries Link, and its attributes are added
                // right after it.
                cad.addBlock3d(xx, y, 0, component.getBlocksPath() + @"condint\terreno_info.dwg", 0.5, 0.5, 0, Link, false);
                cad.addAttrib("Terreno", descTerreno);
                cad.addAttrib("Costipamento", Costipamento);
                cad.addAttrib("Attrito", phi.ToString());

                cad.addBlock3d(-xx, y, 0, component.getBlocksPath() + @"condint\verifica_info.dwg", 0.5, 0.5, 0, Link, false);
                cad.addAttrib("Nome", Nome);
                cad.addAttrib("ComportamentoStatico", ComportamentoStatico);

                cad.addBlock3d(Bo / 2, sp_posa + De / 2, 0, component.getBlocksPath() + @"condint\tubo_info.dwg", 0.5, 0.5, 0, Link, false);
                cad.addAttrib("Materiale", Materiale);
                cad.addAttrib("Diametro", diametro.ToString());
                cad.addAttrib("Spessore", spessore.ToString());

                // Load blocks appear only for positive loads: the concentrated one 0.2 above
                // ground, the distributed one at ground level.
                if (Qc > 0)
                {
                    cad.addBlock3d(Bo / 2, y + 0.2, 0, component.getBlocksPath() + @"condint\carico_concentrato_info.dwg", 0.5, 0.5, 0, Link, false);
                    cad.addAttrib("CaricoConcentrato", ExtConvert.ToString(Qc, 2));
                }

                if (Qvd > 0)
                {
                    cad.addBlock3d(Bo / 2, y, 0, component.getBlocksPath() + @"condint\carico_distribuito_info.dwg", 0.5, 0.5, 0, Link, false);
                    cad.addAttrib("CaricoDistribuito", ExtConvert.ToString(Qvd, 2));
                }

                mode.view.changeLayer(oldlayer);
            }
        }

        // Caratteristiche generali
        [Description("Nome del tratto"), Category(zenlelixVerificaStaticaTubo.catGenerale)]
        [Position(1, 1)]
        public string Nome
        {
            // An empty name stops recalc from computing the verdict and, when Link is set, makes
            // it reload from the element.
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [DisplayName("Tipo di condotta"), Description("Tipo di condotta"), Category(zenlelixVerificaStaticaTubo.catGenerale), TypeConverter(typeof(objStringConverter))]
        public string TipoCondotta
        {
            // Falls back to the free-surface entry when nothing is stored; the setter clears the
            // pressure results through onChangeTipoCondotta.
            get { return getCheckString("TipoCondotta", _ListofTipoCondotta[0]); }
            set
            {
                setVar("TipoCondotta", value);
                onChangeTipoCondotta();
            }
        }
        [SdM(uSdM.mca, uSdM.mca)]
        [DisplayName("Pressione di esercizio"), Description("Pressione di esercizio"), Category(zenlelixVerificaStaticaTubo.catGenerale), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pe
        {
            // Declared in mca, and divided by 10.33 in calc_verificaStaticaTubo only for
            // pressurized pipes.
            get { return getVarD("Pe"); }
            set { setVar("Pe", value); }
        }
        [DisplayName("Comportamento statico"), Description("Comportamento statico della condotta"), Category(zenlelixVerificaStaticaTubo.catGenerale), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string ComportamentoStatico
        {
            // Defaults to rigid. The setter rebuilds the method list and writes "-" into CoeffEla,
            // so a coefficient from the earlier classification is not shown with the new
            // behaviour.
            get { return getCheckString("ComportamentoStatico", _ListofComportamentoStatico[0]); }
            set
            {
                setVar("ComportamentoStatico", value);
                onChangeComportamentoStatico();
                setVar("CoeffEla", "-");
            }
        }
        [DisplayName("Coeff. di elasticità"), Description("Coeff. di elasticità"), Category(zenlelixVerificaStaticaTubo.catGenerale)]
        public string CoeffEla
        {
            // Read-only in the grid; init, copyFrom, calcolaRigidezza and the ComportamentoStatico
            // setter write it through setVar.
            get { return getVarS("CoeffEla"); }
        }
        [DisplayName("Metodo di calcolo"), Description("Metodo di calcolo"), Category(zenlelixVerificaStaticaTubo.catGenerale), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string MetodoCalcolo
        {
            // Defaults to the first method of the shared list, so onChangeComportamentoStatico
            // must have run before this getter.
            get { return getCheckString("MetodoCalcolo", _ListofMetodoCalcolo[0]); }
            set { setVar("MetodoCalcolo", value); }
        }
        [Description("Rigidità"), Category(zenlelixVerificaStaticaTubo.catGenerale), Browsable(false)]
        public double RIG
        {
            get { return getVarD("RIG"); }
        }
        // Caratteristiche della condotta
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Tubazione"), Category(zenlelixVerificaStaticaTubo.catCondotta)]
        public string Tubazione
        {
            get { return getVarS("Tubazione"); }
            set
            {
                // Setting a pipe name immediately reloads the thickness, diameter, modulus, unit
                // weight and material from that tipologia.
                setVar("Tubazione", value);
                onChangeTubazione();
            }
        }
        [Description("Materiale"), Category(zenlelixVerificaStaticaTubo.catCondotta), TypeConverter(typeof(objStringConverter))]
        public string Materiale
        {
            // Defaults to CondInt's first material; reload's modulus fallback looks up this value.
            get { return getCheckString("Materiale", CondInt._ListofMateriali[0]); }
            set { setVar("Materiale", value); }
        }
        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Diametro"), Category(zenlelixVerificaStaticaTubo.catCondotta)]
        public double diametro
        {
            // In millimetres. recalc computes nothing while this is not positive, and draw divides
            // it by 1000 when no shape is linked.
            get { return getVarD("diametro"); }
            set { setVar("diametro", value); }
        }
        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Spessore"), Category(zenlelixVerificaStaticaTubo.catCondotta), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double spessore
        {
            get { return getVarD("spessore"); }
            set { setVar("spessore", value); }
        }
        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Modulo elastico"), Category(zenlelixVerificaStaticaTubo.catCondotta)]
        public double ModuloE
        {
            get { return getVarD("ModuloE"); }
            set { setVar("ModuloE", value); }
        }
        [SdM(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico"), Description("Peso specifico della tubazione"), Category(zenlelixVerificaStaticaTubo.catCondotta)]
        public double psTubazione
        {
            get { return getVarD("psTubazione"); }
            set { setVar("psTubazione", value); }
        }

        // Caratteristiche della condotta (Condotta flessibile secondo Spangler)
        [Description("Fattore di ritardo\n\rper il calcolo di DY"), Category(zenlelixVerificaStaticaTubo.catCondFlessibile), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double De
        {
            // Passed to CondInt as tubaz_fattR for both flexible methods, with a default of 1.5
            // from setDefault and reload.
            get { return getVarD("De"); }
            set { setVar("De", value); }
        }
        [Description("Coefficiente di inflessione\n\rper il calcolo di DY"), Category(zenlelixVerificaStaticaTubo.catCondFlessibile), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Kx
        {
            get { return getVarD("Kx"); }
            set { setVar("Kx", value); }
        }
        [Description("Parametro Ka\n\rper il calcolo di DY"), Category(zenlelixVerificaStaticaTubo.catCondFlessibile), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ka
        {
            get { return getVarD("Ka"); }
            set { setVar("Ka", value); }
        }
        [Description("Parametro Da\n\rper il calcolo di DY"), Category(zenlelixVerificaStaticaTubo.catCondFlessibile), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Da
        {
            get { return getVarD("Da"); }
            set { setVar("Da", value); }
        }


        // Caratteristiche della condotta (Condotta flessibile secondo Awwa)
        [Description("Fattore di forma\n\rpressione di Buckling"), Category(zenlelixVerificaStaticaTubo.catCondFlessibileAWWA), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Df
        {
            get { return getVarD("Df"); }
            set { setVar("Df", value); }
        }
        [Description("Fattore di progettazione\n\rpressione di Buckling"), Category(zenlelixVerificaStaticaTubo.catCondFlessibileAWWA), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double FS
        {
            get { return getVarD("FS"); }
            set { setVar("FS", value); }
        }
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Depressione interna\n\rpressione di Buckling"), Category(zenlelixVerificaStaticaTubo.catCondFlessibileAWWA), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pv
        {
            // A positive value turns on the q1 buckling verdict and its part in the AWWA pass
            // condition.
            get { return getVarD("Pv"); }
            set { setVar("Pv", value); }
        }
        [Description("Verifica"), Category(zenlelixVerificaStaticaTubo.catVerifica)]
        public string Verifica
        {
            // Read-only; recalc writes the status of the last calculation, which the tooltip and
            // list columns show.
            get { return getVarS("Verifica"); }
        }

        // Caratteristiche del terreno
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Classificazione"), Category(zenlelixVerificaStaticaTubo.catTerreno)]
        public string Classificazione
        {
            get { return getVarS("Classificazione"); }
            set
            {
                // Setting a soil name immediately loads its unit weight, friction angle, modulus
                // and description.
                setVar("Classificazione", value);
                onChangeTipoTerreno();
            }
        }
        [DisplayName("Descrizione"), Description("Terreno"), Category(zenlelixVerificaStaticaTubo.catTerreno)]
        public string descTerreno
        {
            get { return getVarS("descTerreno"); }
            set { setVar("descTerreno", value); }
        }
        [Description("Costipamento del terreno"), Category(zenlelixVerificaStaticaTubo.catTerreno), TypeConverter(typeof(objStringConverter))]
        public string Costipamento
        {
            // Defaults to CondInt's first entry and appears in draw's soil info block.
            get { return getCheckString("Costipamento", CondInt._ListofCostipamento[0]); }
            set { setVar("Costipamento", value); }
        }
        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Modulo elastico"), Description("Modulo elastico"), Category(zenlelixVerificaStaticaTubo.catTerreno)]
        public double Et
        {
            // A value of 0 stops calc_verificaStaticaTubo and calcolaRigidezza with the
            // soil-modulus message.
            get { return getVarD("Et"); }
            set { setVar("Et", value); }
        }
        [DisplayName("Angolo di attrito"), Description("Angolo di attrito"), Category(zenlelixVerificaStaticaTubo.catTerreno)]
        public double phi
        {
            get { return getVarD("phi"); }
            set { setVar("phi", value); }
        }
        [SdM(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico"), Description("Peso specifico"), Category(zenlelixVerificaStaticaTubo.catTerreno)]
        public double ps
        {
            get { return getVarD("ps"); }
            set { setVar("ps", value); }
        }

        // Caratteristiche di posa
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Ricoprimento"), Description("Ricoprimento terreno"), Category(zenlelixVerificaStaticaTubo.catPosa), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hr
        {
            // In metres; reload takes it from the minimum cover or from the chosen vertex's z
            // value.
            get { return getVarD("Hr"); }
            set { setVar("Hr", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza fondo"), Description("Larghezza del fondo trincea"), Category(zenlelixVerificaStaticaTubo.catPosa)]
        public double Bo
        {
            // reload and draw overwrite it from the excavation section, divided by 100.
            get { return getVarD("Bo"); }
            set { setVar("Bo", value); }
        }
        [DisplayName("Inclinazione"), Description("Inclinazione trincea (tangente angolo sulla verticale) [m/m]"), Category(zenlelixVerificaStaticaTubo.catPosa)]
        public double beta
        {
            // draw turns it into a side offset with Math.Tan(beta * Math.PI / 180), treating it as
            // degrees.
            get { return getVarD("beta"); }
            set { setVar("beta", value); }
        }
        [DisplayName("Coefficiente di posa"), Description("Coefficiente di posa (condotta rigida)"), Category(zenlelixVerificaStaticaTubo.catPosa)]
        public double K
        {
            // reload always sets it to 1.
            get { return getVarD("K"); }
            set { setVar("K", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza falda"), Description("Altezza della falda sulla generatrice del tubo\r\nHw=0 falda assente"), Category(zenlelixVerificaStaticaTubo.catPosa)]
        public double Hw
        {
            // Any positive value makes calc_verificaStaticaTubo treat groundwater as present, and
            // draw adds the dashed line for any non-zero value.
            get { return getVarD("Hw"); }
            set { setVar("Hw", value); }
        }
        [DisplayName("Ampiezza di appoggio"), Description("Ampiezza di appoggio 2alfa"), Category(zenlelixVerificaStaticaTubo.catPosa), TypeConverter(typeof(objStringConverter))]
        public string AmpiezzaAppoggio
        {
            // Only text containing 180, 120 or 90 changes the angle passed to CondInt.
            get { return getCheckString("AmpiezzaAppoggio", CondInt._ListofAmpiezzaAppoggio[0]); }
            set { setVar("AmpiezzaAppoggio", value); }
        }
        // Caratteristiche dei sovraccarichi mobili (sovraccarichi concentrati)
        [DisplayName("Fattore dinamico"), Description("Fattore dinamico"), Category(zenlelixVerificaStaticaTubo.catSovrMobili), TypeConverter(typeof(objStringConverter))]
        public string FattoreDinamico
        {
            get { return getCheckString("FattoreDinamico", CondInt._ListofFattoreDinamico[0]); }
            set { setVar("FattoreDinamico", value); }
        }
        [DisplayName("Calcola carico convoglio"), Description("Seleziona per attivare il calcolo del carico per convoglio"), Category(zenlelixVerificaStaticaTubo.catSovrConc), TypeConverter(typeof(edsBooleanConverter)), Refresh(true, false, false)]
        public bool calcSovrConc
        {
            // Toggling it makes recalc reset the convoy, QmaxRuota and Qc; while it is false, the
            // convoy fields are hidden and calc leaves Qc unchanged.
            get { return getVarB("calcSovrConc"); }
            set { setVar("calcSovrConc", value); }
        }
        [DisplayName("Tipo di convoglio"), Description("Tipo di convoglio"), Category(zenlelixVerificaStaticaTubo.catSovrConc), TypeConverter(typeof(objStringConverter))]
        public string TipoConvoglio
        {
            get { return getCheckString("TipoConvoglio", CondInt._ListofTipoConvoglio[0]); }
            set
            {
                // Named convoys set QmaxRuota from a fixed table, so "HT 30" gives 50, while the
                // generic two- and three-axle convoys set 0 to be filled in. Qc is then recomputed
                // through calc, which changes it only when calcSovrConc is set. "(non assegnato)"
                // also forces Qc to 0.
                setVar("TipoConvoglio", value);
                if (value.Equals("(non assegnato)")) QmaxRuota = 0;
                if (value.Equals("LT 3")) QmaxRuota = 5;
                else if (value.Equals("LT 6")) QmaxRuota = 10;
                else if (value.Equals("LT 12")) QmaxRuota = 20;
                else if (value.Equals("HT 26")) QmaxRuota = 35;
                else if (value.Equals("HT 30")) QmaxRuota = 50;
                else if (value.Equals("HT 38")) QmaxRuota = 62.5;
                else if (value.Equals("HT 45")) QmaxRuota = 75;
                else if (value.Equals("HT 60")) QmaxRuota = 100;
                else if (value.Equals("convoglio qualsiasi a 2 assi")) QmaxRuota = 0;
                else if (value.Equals("convoglio qualsiasi a 3 assi")) QmaxRuota = 0;
                setVar("Qc", calc(this, "Qc", getVarD("Qc")));
                if (value.Equals("(non assegnato)")) Qc = 0;
            }
        }
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Qmax ruota"), Description("Qmax ruota nel caso di convogli qualsiasi a 2/3 assi"), Category(zenlelixVerificaStaticaTubo.catSovrConc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QmaxRuota
        {
            get { return getVarD("QmaxRuota"); }
            set { setVar("QmaxRuota", value); }
        }
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Description("Sovraccarico mobile concentrato sulla tubazione"), Category(zenlelixVerificaStaticaTubo.catSovrConc), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qc
        {
            // A positive value draws the concentrated-load block on the section.
            get { return getVarD("Qc"); }
            set { setVar("Qc", value); }
        }

        // Caratteristiche dei sovraccarichi mobili (sovraccarichi distribuiti)
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Sovraccarico verticale"), Description("Sovraccarico verticale mobile distribuito"), Category(zenlelixVerificaStaticaTubo.catSovrDistr), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qvd
        {
            get { return getVarD("Qvd"); }
            set { setVar("Qvd", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza impronta"), Description("Larghezza dell'area di impronta"), Category(zenlelixVerificaStaticaTubo.catSovrDistr), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ai
        {
            get { return getVarD("Ai"); }
            set { setVar("Ai", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza impronta"), Description("Lunghezza dell'area di impronta"), Category(zenlelixVerificaStaticaTubo.catSovrDistr), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Li
        {
            get { return getVarD("Li"); }
            set { setVar("Li", value); }
        }
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Sovraccarico"), Description("Sovraccarico mobile distribuito sulla tubazione"), Category(zenlelixVerificaStaticaTubo.catSovrDistr), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qd
        {
            // calc derives it from Qvd, Ai, Li, the cover and the diameter.
            get { return getVarD("Qd"); }
            set { setVar("Qd", value); }
        }

        // Risultati verifica condotta rigida
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Description("Carico esterno totale"), Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qt
        {
            // The only result with a setter; the calculation writes this and the hidden results
            // below through setVar by the same names.
            get { return getVarD("Qt"); }
            set { setVar("Qt", value); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double mu
        {
            get { return getVarD("mu"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double muPress
        {
            get { return getVarD("muPress"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double sigmaPress
        {
            get { return getVarD("sigmaPress"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double epsPress
        {
            get { return getVarD("epsPress"); }
        }

        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qst
        {
            get { return getVarD("Qst"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qver
        {
            get { return getVarD("Qver"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pa
        {
            get { return getVarD("Pa"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qw
        {
            get { return getVarD("Qw"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gc
        {
            get { return getVarD("Gc"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pw
        {
            get { return getVarD("pw"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gw
        {
            get { return getVarD("Gw"); }
        }
        [Browsable(false)]
        public string TipoTrincea
        {
            get { return getVarS("TipoTrincea"); }
        }
        [Browsable(false)]
        public string Falda
        {
            get { return getVarS("Falda"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fatt1
        {
            // Cleared to 0 with Fatt2 whenever TipoCondotta changes, and set again only by the
            // rigid methods for pressurized pipes.
            get { return getVarD("Fatt1"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fatt2
        {
            get { return getVarD("Fatt2"); }
        }
        [Browsable(false)]
        public string VerificaSL
        {
            get { return getVarS("VerificaSL"); }
        }
        [Browsable(false)]
        public string VerificaPress
        {
            get { return getVarS("VerificaPress"); }
        }
        // Risultati verifica condotta flessibile secondo Spangler
        [Browsable(false)]
        public string VerificaFless
        {
            get { return getVarS("VerificaFless"); }
        }
        [Browsable(false)]
        public string VerificaFless1
        {
            get { return getVarS("VerificaFless1"); }
        }
        [Browsable(false)]
        public string VerificaFless2
        {
            get { return getVarS("VerificaFless2"); }
        }
        [Browsable(false)]
        public string VerificaFless3
        {
            get { return getVarS("VerificaFless3"); }
        }
        [Browsable(false)]
        public string VerificaDY
        {
            get { return getVarS("VerificaDY"); }
        }

        // Risultati verifica condotta flessibile secondo Awwa
        [Browsable(false)]
        public string VerificaBuck_q1
        {
            get { return getVarS("VerificaBuck_q1"); }
        }
        [Browsable(false)]
        public string VerificaBuck_q2
        {
            get { return getVarS("VerificaBuck_q2"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double MM
        {
            get { return getVarD("MM"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SigmaM
        {
            get { return getVarD("SigmaM"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double DefM
        {
            // Strain shown with four decimals, as the attribute requests.
            get { return getVarD("DefM"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double muM
        {
            get { return getVarD("muM"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DY
        {
            get { return getVarD("DY"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DY_D
        {
            get { return getVarD("DY_D"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qa
        {
            get { return getVarD("qa"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double q1
        {
            get { return getVarD("q1"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double q2
        {
            get { return getVarD("q2"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SigmaF
        {
            get { return getVarD("SigmaF"); }
        }
        [Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DefF
        {
            get { return getVarD("DefF"); }
        }

        // Risultati verifica condotta flessibile
        [Category(catVerifica), Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H0
        {
            get { return getVarD("H0"); }
        }
        [Category(catVerifica), Browsable(false), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht
        {
            get { return getVarD("Ht"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string N0
        {
            // The Spangler results for section 0, held as seven semicolon-joined values; N1, N2
            // and M0 to M2 follow the same pattern.
            get { return getVarS("N0"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string N1
        {
            get { return getVarS("N1"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string N2
        {
            get { return getVarS("N2"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string M0
        {
            get { return getVarS("M0"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string M1
        {
            get { return getVarS("M1"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string M2
        {
            get { return getVarS("M2"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string sigma0
        {
            get { return getVarS("sigma0"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string sigma1
        {
            get { return getVarS("sigma1"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string sigma2
        {
            get { return getVarS("sigma2"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string Dx
        {
            // Holds CondInt.DY from the Spangler run, stored through setVar from a number and read
            // here as text.
            get { return getVarS("Dx"); }
        }
        [Category(catVerifica), Browsable(false)]
        public string Dx_D
        {
            get { return getVarS("Dx_D"); }
        }

        /// <summary>
        /// Drop-down converter for the string choices. The values are exclusive, and the list is
        /// chosen by property name.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// MetodoCalcolo gets the shared list as last built by onChangeComportamentoStatico,
            /// and any property name not listed gets null.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "TipoCondotta") return new TypeConverter.StandardValuesCollection(zenlelixVerificaStaticaTubo._ListofTipoCondotta);
                if (context.PropertyDescriptor.Name == "ComportamentoStatico") return new TypeConverter.StandardValuesCollection(zenlelixVerificaStaticaTubo._ListofComportamentoStatico);
                if (context.PropertyDescriptor.Name == "MetodoCalcolo") return new TypeConverter.StandardValuesCollection(zenlelixVerificaStaticaTubo._ListofMetodoCalcolo);
                if (context.PropertyDescriptor.Name == "Materiale") return new TypeConverter.StandardValuesCollection(CondInt._ListofMateriali);
                if (context.PropertyDescriptor.Name == "TipoConvoglio") return new TypeConverter.StandardValuesCollection(CondInt._ListofTipoConvoglio);
                if (context.PropertyDescriptor.Name == "FattoreDinamico") return new TypeConverter.StandardValuesCollection(CondInt._ListofFattoreDinamico);
                if (context.PropertyDescriptor.Name == "AmpiezzaAppoggio") return new TypeConverter.StandardValuesCollection(CondInt._ListofAmpiezzaAppoggio);
                if (context.PropertyDescriptor.Name == "Costipamento") return new TypeConverter.StandardValuesCollection(CondInt._ListofCostipamento);
                return null;
            }
        }
    }
}
