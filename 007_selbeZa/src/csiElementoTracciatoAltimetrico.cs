/*
 * Models one element of a vertical profile: either a constant-slope "Livelletta" or a parabolic
 * "Raccordo", tied to a main element through the link name held in Elemento. Every value lives in
 * the object's variable store through getVar and setVar. Lunghezza, Dislivello and QuotaEnd have
 * no setters; recalc, add and dividi derive them from ProgIni, ProgEnd, QuotaIni, Pendenza and
 * Raggio. getCommands builds the context-menu list, and ExecuteAction maps the chosen action back
 * to a title to shift, tilt, split or join elements. draw samples the element into a polyline on a
 * profile view, and static helpers find the element that covers a given progressive.
 */
namespace selbeZa
{
    //STANDARD
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using selbeZa.CSI_Classes.ObjectView;
    using System.Collections.Generic;

    /// <summary>
    /// The code 247 returned by csiType is also the code the static lookups pass to
    /// component.getObjects, so the two must change together.
    /// </summary>
    public class csiElementoTracciatoAltimetrico : csiObject
    {
        /// <summary>
        /// Order matters: index 0 is the constant-slope type and index 1 the curve type.
        /// getTooltip, getInfo and the Tipo default read them by index, and objStringConverter
        /// offers exactly this list.
        /// </summary>
        public static string[] _ListofElementiTracciato = new string[] { "Livelletta", "Raccordo" };

        /// <summary>
        /// The A), G) and P) prefixes fix the order of the categories, because the property grid
        /// sorts categories alphabetically.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catGeometria = "G) Geometria";
        private const string catProgetto = "P) Progetto";

        public csiElementoTracciatoAltimetrico(csiComponent component) : base(component) { }
        public csiElementoTracciatoAltimetrico(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// With bInit true, init runs after the base constructor. The other overloads leave setup
        /// to the caller, as add does with createDataRow and setDefault.
        /// </summary>
        public csiElementoTracciatoAltimetrico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        //init ad default per la CreateDataRow
        public override void init()
        { base.init(); }

        public override void setDefault() { base.setDefault(); }

        //NOME DELL'OGGETTO
        public override string objectName() { return "ElementoTracciatoAltimetrico"; }
        public override string objectListName() { return "ElementiTracciatoAltimetrico"; }
        public override int csiType() { return 247; }//CSI_EM_ELEMENTO_TRACCIATO
        public override int getIcon(int mode) { return 1082; }

        //visibilità analisi
        public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

        /// <summary>
        /// Picks the main-element type code from the exact runtime class name of the component: 192
        /// for csiRoadNet, 127 for csiDefNet, and 0 for any other, including subclasses with other
        /// names. find, getElemento and draw all filter by this code.
        /// </summary>
        public static int getElementoType(csiComponent component)
        {
            if (component.GetType().Name.Equals("csiRoadNet"))
                return 192;
            else if (component.GetType().Name.Equals("csiDefNet"))
                return 127;
            return 0;
        }

        //TOOLTIP sul grafico
        public override string getTooltip(csiDrawMode mode)
        {
            // The length shown is ProgEnd - ProgIni, not the stored Lunghezza; for example ProgIni
            // 100 and ProgEnd 250 give L=150. Tipo is matched ignoring case, and any other value
            // leaves the first part empty.
            string s = "";

            if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
            { //Livelletta
                s += "Livelletta L=" + ExtConvert.ToString(ProgEnd - ProgIni);
            }
            else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
            { //Raccordo
                s += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(ProgEnd - ProgIni);
            }

            // Only the CAD view appends a second line with start elevation and slope.
            if (mode.drawmode == csiDrawMode.Drawmode.CADView)
                s += "\nQuota=" + ExtConvert.ToString(QuotaIni) + " P=" + ExtConvert.ToString(Pendenza) + "%";

            return s;
        }

        //----------------------------------------------------------------------
        //restituisce il descrittore per la ricerca dell'oggetto
        public override string find(object sender, string varname, string value)
        {
            // Only the Elemento property gets a list picker, filtered to the main-element type for
            // this component. A pick that returns null gives an empty string, and any other
            // variable returns the typed value unchanged.
            if (varname.Equals("Elemento"))
            {
                csiEMTrasporto element = (csiEMTrasporto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", getElementoType(component), "", true);
                if (!Object.Equals(element, null))
                    return element.getLinkName();
                else
                    return "";
            }
            return value;
        }
        //----------------------------------------------------------------------

        public override bool recalc(string name)
        {
            // existsString checks name against the semicolon-separated list. Dislivello must be
            // set before QuotaEnd, because QuotaEnd is read back from it. setVar is used because
            // the derived properties have no setters. The base recalc runs in every case.
            if (ExtStrings.existsString(name, "QuotaIni;Pendenza;Lunghezza"))
            {
                setVar("Dislivello", calcDislivello());
                setVar("QuotaEnd", QuotaIni + Dislivello);

                refresh();
            }
            else if (ExtStrings.existsString(name, "ProgIni;ProgEnd"))
            {
                // A change of either progressive first rewrites Lunghezza, which calcDislivello
                // reads. Example: a Livelletta with ProgIni 100, ProgEnd 300, QuotaIni 50 and
                // Pendenza 2 gives Lunghezza 200, Dislivello 4 and QuotaEnd 54.
                setVar("Lunghezza", ProgEnd - ProgIni);
                setVar("Dislivello", calcDislivello());
                setVar("QuotaEnd", QuotaIni + Dislivello);

                refresh();
            }

            return base.recalc(name);
        }

        public override string[] getHideProperties()
        {
            // Raggio is added to what the base hides only for the straight type, matched ignoring
            // case. Curves and any other Tipo keep it visible.
            List<string> lst = new List<string>(base.getHideProperties());

            if (string.Equals(Tipo, "livelletta", StringComparison.OrdinalIgnoreCase))
                lst.Add("Raggio");

            return lst.ToArray();
        }

        //----------------------------------------------------------------------
        public double calcDislivello()
        {
            // Tipo is compared case-sensitively here, so a value that differs only in case falls
            // through to 0. For a Livelletta the drop is length times slope percent: 200 at 2
            // gives 4.
            if (Tipo == "Livelletta")
                return Lunghezza * Pendenza / 100;
            else if (Tipo == "Raccordo")
            {
                // For a Raccordo the rise follows the parabola p·L − L²/(2R), the same curve draw
                // plots; the two QuotaIni terms cancel. Example: Pendenza 2, Lunghezza 100 and
                // Raggio 5000 give 0.02·100 − 10000/10000 = 2 − 1 = 1. A Raggio of 0 makes r
                // infinite under double arithmetic.
                double p = Pendenza / 100;
                double r = 1 / (2 * Raggio);
                return QuotaIni + p * Lunghezza - r * Lunghezza * Lunghezza - QuotaIni;
            }

            return 0;
        }

        //----------------------------------------------------------------------

        public string getInfo(int row)
        {
            // Rows 1 and -1 give the same text, except that row -1 shortens the straight-type
            // label to Liv. Row 2 gives start elevation and slope, and any other row returns an
            // empty string. Values use two decimals except Raggio and QuotaIni.
            string s = "";
            if (row == 1)
            {
                if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                { //Livelletta
                    s += "Livelletta L=" + ExtConvert.ToString(ProgEnd - ProgIni, 2) + " P=" + ExtConvert.ToString(Pendenza, 2) + "% D=" + ExtConvert.ToString(Dislivello, 2) + "";
                }
                else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                { //Raccordo
                    s += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(ProgEnd - ProgIni, 2) + "";
                }
            }
            else if (row == -1)
            {
                if (Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                { //Livelletta
                    s += "Liv L=" + ExtConvert.ToString(ProgEnd - ProgIni, 2) + " P=" + ExtConvert.ToString(Pendenza, 2) + "% D=" + ExtConvert.ToString(Dislivello, 2) + "";
                }
                else if (Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                { //Raccordo
                    s += "Curva R=" + ExtConvert.ToString(Raggio) + " L=" + ExtConvert.ToString(ProgEnd - ProgIni, 2) + "";
                }
            }
            else if (row == 2)
            {
                s += "Quota=" + ExtConvert.ToString(QuotaIni) + " P=" + ExtConvert.ToString(Pendenza, 2) + "%";
            }

            return s;
        }

        //-----------------------------------------------------
        public static double getQuotaProgetto(csiComponent component, string Elemento, double prog)
        {
            double Q = 0;
            // Scans the elements of type 247 whose Elemento equals the given link. It returns the
            // elevation on the first whose closed range [ProgIni, ProgEnd] contains prog, found by
            // straight interpolation from QuotaIni with Pendenza. Example: QuotaIni 50, ProgIni
            // 100, Pendenza 2 and prog 150 give 51. A progressive on a shared end point matches
            // whichever element comes first, and no match returns 0.
            csiObject[] objs = component.getObjects(247, "Elemento", Elemento);
            if ((objs != null) && (objs.Length > 0))
            {
                // The foreach casts each csiObject to this class, so every object returned for
                // code 247 must be of this type or the cast throws.
                foreach (csiElementoTracciatoAltimetrico obj in objs)
                {
                    if ((prog >= obj.ProgIni) && (prog <= obj.ProgEnd))
                        return obj.QuotaIni + (prog - obj.ProgIni) * obj.Pendenza / 100;
                }
            }
            return Q;
        }
        //-----------------------------------------------------
        public static csiElementoTracciatoAltimetrico getElemento(csiComponent component, string Elemento, double prog)
        {
            // Uses the same closed-range search as getQuotaProgetto but returns the element
            // itself. It returns null when the list is empty or no element covers prog.
            csiObject[] objs = component.getObjects(247, "Elemento", Elemento);
            if ((objs != null) && (objs.Length > 0))
            {
                foreach (csiElementoTracciatoAltimetrico obj in objs)
                {
                    if ((prog >= obj.ProgIni) && (prog <= obj.ProgEnd))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }
        //----------------------------------------------------------------------
        public double getRmin(int liv)
        {
            return 40;
        }
        //----------------------------------------------------------------------
        public double getVp()
        {
            // inserisci_raccordo passes this fixed value as the Vp argument to Strade.getDa and
            // Strade.getLraccordo.
            return 80;
        }
        //----------------------------------------------------------------------
        public csiReteStradale getRete()
        {
            // Fetches the object with type 3183 and index 1 and casts it. inserisci_sezione reads
            // LargSezione and NPuntiSezione from it.
            return (csiReteStradale)component.getObject(3183, 1);
        }
        //----------------------------------------------------------------------
        public csiEMTrasporto getElemento()
        {
            // Resolves the main element by matching Elemento against link names of the type chosen
            // by getElementoType. Callers check the result for null.
            return (csiEMTrasporto)component.getElementoByLinkName(new int[] { csiElementoTracciatoAltimetrico.getElementoType(component) }, Elemento);
        }
        //----------------------------------------------------------------------
        //IMPLEMENTAZIONE DELLE AZIONI
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, and Dictionary.Add throws on a duplicate key, so no
            // title here may repeat one from the base list. A null base list starts an empty
            // dictionary.
            Dictionary<string, csiActionCommand> lst = base.getCommands();
            if (Object.Equals(lst, null)) lst = new Dictionary<string, csiActionCommand>();
            csiActionCommand openCmd;

            //modifica comando PROPRIETA
            openCmd = new csiActionCommand(component, this);
            // Proprietà and Aggiorna use the fixed cmd codes 6 and 17. ExecuteAction has no branch
            // for their titles, so they go to the base implementation.
            openCmd.cmd = 6;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.title = "Proprietà";
            openCmd.icon = 14;
            openCmd.bCADView = true;
            openCmd.bDataListView = true;
            lst.Add(openCmd.title, openCmd);

            //modifica comando AGGIORNA
            openCmd = new csiActionCommand(component, this);
            openCmd.cmd = 17;
            openCmd.cmd_cad = 6;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.title = "Aggiorna";
            openCmd.icon = 1087;
            openCmd.bCADView = true;
            openCmd.bDataEditView = true;
            lst.Add(openCmd.title, openCmd);

            openCmd = new csiActionCommand(component, this);
            // These entries set bSend2obj and leave bRefreshView false. Their handlers in
            // ExecuteAction redraw whatever they change.
            openCmd.bSend2obj = true;
            // cmd is lst.Count + 1 at the moment of adding, so the numbers depend on how many
            // commands the base returned. With an empty base list, Sposta su gets 3, Sposta giù
            // gets 4, and so on up to 11 for Inserisci nuova sezione. ExecuteAction rebuilds this
            // list to map the number back to a title, so the order of adds must stay stable.
            openCmd.cmd = lst.Count + 1;
            openCmd.bRefreshView = false;
            openCmd.bCADView = true;
            openCmd.icon = 169;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.title = "Sposta su";
            lst.Add(openCmd.title, openCmd);

            openCmd = new csiActionCommand(component, this);
            openCmd.bSend2obj = true;
            openCmd.cmd = lst.Count + 1;
            openCmd.bRefreshView = false;
            openCmd.bCADView = true;
            openCmd.icon = 170;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.title = "Sposta giù";
            lst.Add(openCmd.title, openCmd);

            openCmd = new csiActionCommand(component, this);
            openCmd.bSend2obj = true;
            openCmd.cmd = lst.Count + 1;
            openCmd.bRefreshView = false;
            openCmd.bCADView = true;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.icon = 1208;
            openCmd.title = "Allinea al precedente";
            lst.Add(openCmd.title, openCmd);


            openCmd = new csiActionCommand(component, this);
            openCmd.bSend2obj = true;
            openCmd.cmd = lst.Count + 1;
            openCmd.bRefreshView = false;
            openCmd.bCADView = true;
            openCmd.icon = 1079;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.title = "Aumenta pendenza";
            lst.Add(openCmd.title, openCmd);

            openCmd = new csiActionCommand(component, this);
            openCmd.bSend2obj = true;
            openCmd.cmd = lst.Count + 1;
            openCmd.bRefreshView = false;
            openCmd.bCADView = true;
            openCmd.icon = 1215;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.title = "Diminuisci pendenza";
            lst.Add(openCmd.title, openCmd);

            openCmd = new csiActionCommand(component, this);
            openCmd.cmd = 17;
            openCmd.cmd_cad = 5;
            // The graphical split uses cmd 17 with a cmd_cad code and carries its number in action
            // rather than cmd. ExecuteAction reads the clicked point for it from param3.
            openCmd.action = lst.Count + 1;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.title = "Dividi da grafico";
            openCmd.icon = 443;
            openCmd.bCADView = true;
            lst.Add(openCmd.title, openCmd);

            openCmd = new csiActionCommand(component, this);
            openCmd.bSend2obj = true;
            openCmd.cmd = lst.Count + 1;
            openCmd.bRefreshView = false;
            openCmd.bDataListView = true;
            openCmd.icon = 443;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.title = "Dividi";
            lst.Add(openCmd.title, openCmd);

            openCmd = new csiActionCommand(component, this);
            openCmd.bSend2obj = true;
            openCmd.cmd = lst.Count + 1;
            openCmd.bRefreshView = false;
            openCmd.bCADView = true;
            openCmd.icon = 1307;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.title = "Inserisci raccordo";
            // This command is also listed for the data list view, but isEnabledCommand disables it
            // there.
            openCmd.bDataListView = true;
            lst.Add(openCmd.title, openCmd);

            openCmd = new csiActionCommand(component, this);
            openCmd.cmd = 17;
            openCmd.cmd_cad = 4;
            // Like Dividi da grafico, this command carries its number in action. ExecuteAction
            // parses param3 as the clicked point.
            openCmd.action = lst.Count + 1;
            openCmd.bRefreshView = false;
            openCmd.bCADView = true;
            openCmd.icon = 287;
            openCmd.ot_type = csiType();
            openCmd.objID = ID;
            openCmd.title = "Inserisci nuova sezione";
            openCmd.bDataListView = true;
            lst.Add(openCmd.title, openCmd);

            return lst;
        }
        //----------------------------------------------------------
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommands is rebuilt on each call, so the action number resolves to the same title
            // as when the menu was built. Titles that are not handled here go to the base
            // implementation.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Sposta su"))
            {
                // The step comes from the main object's deltaZ variable; for example, deltaZ 0.5
                // moves QuotaIni from 50 to 50.5, and recalc moves QuotaEnd with it. sender must
                // be an IEdsCADView, or the cast throws.
                double delta = component.getMainObject().getVarD("deltaZ");
                IEdsCADView cadView = (IEdsCADView)sender;
                csiDrawMode mode = cadView.getCsiDrawMode();
                QuotaIni += delta;
                recalc("QuotaIni");
                // In the CAD view only this element is redrawn. In the data list view, the object
                // that view draws is redrawn instead, when there is one.
                if (mode.drawmode == csiDrawMode.Drawmode.CADView)
                    redraw(mode);
                else if (mode.drawmode == csiDrawMode.Drawmode.DataListView)
                {
                    csiObject draw_obj = (csiObject)cadView.getObjectDraw();
                    if (draw_obj != null) draw_obj.redraw(mode);
                }
                return true;
            }

            else if (cmd.Equals("Sposta giù"))
            {
                // Mirrors Sposta su, with the deltaZ step subtracted.
                double delta = component.getMainObject().getVarD("deltaZ");
                IEdsCADView cadView = (IEdsCADView)sender;
                csiDrawMode mode = cadView.getCsiDrawMode();
                QuotaIni += -delta;
                recalc("QuotaIni");
                if (mode.drawmode == csiDrawMode.Drawmode.CADView)
                    redraw(mode);
                else if (mode.drawmode == csiDrawMode.Drawmode.DataListView)
                {
                    csiObject draw_obj = (csiObject)cadView.getObjectDraw();
                    if (draw_obj != null) draw_obj.redraw(mode);
                }
                return true;
            }

            else if (cmd.Equals("Allinea al precedente"))
            {
                // Sets QuotaIni to the previous element's QuotaEnd so the two meet; with no
                // previous element nothing changes. The redraw is wrapped in try so that a sender
                // that is not a CAD view, or any failure while drawing, is ignored.
                csiEMTrasporto em = getElemento();
                if (em != null)
                {
                    csiElementoTracciatoAltimetrico etPrec = em.getPreviousElementoTracciatoAltimetrico(this);
                    if (etPrec != null)
                    {
                        QuotaIni = etPrec.QuotaEnd;
                        recalc("QuotaIni");
                    }

                    try { redraw(((IEdsCADView)sender).getCsiDrawMode()); }
                    catch { }
                }

                return true;
            }
            else if (cmd.Equals("Aumenta pendenza"))
            {
                // Steps the slope by 0.1 percentage points, for example 2.0 to 2.1. recalc then
                // updates Dislivello and QuotaEnd while QuotaIni stays fixed.
                Pendenza = Pendenza + .1;
                recalc("Pendenza");
                redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }
            else if (cmd.Equals("Diminuisci pendenza"))
            {
                Pendenza = Pendenza - .1;
                recalc("Pendenza");
                redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }
            else if (cmd.Equals("Dividi da grafico"))
            {
                //crea il punto 3D
                point3D pt = new point3D(param3);
                // param3 carries the clicked point as text. The split happens only when the drawn
                // object has type 5026 and is used as a csiProfilo, whose invPrfX turns the
                // drawing x back into a progressive. Both halves are drawn only when dividi
                // succeeded.
                IEdsCADView cadView = (IEdsCADView)sender;
                csiObject pDraw = (csiObject)cadView.getObjectDraw();
                if (pDraw.csiType() == 5026)
                {
                    double prog = (pDraw as csiProfilo).invPrfX(pt.x);
                    csiElementoTracciatoAltimetrico et2 = this.dividi(prog);
                    if (et2 != null)
                    {
                        this.redraw(cadView.getCsiDrawMode());
                        et2.draw(cadView.getCsiDrawMode());
                    }
                }

                return true;

            }
            else if (cmd.Equals("Dividi"))
            {
                // The suggested input is (ProgEnd-ProgIni)/2, and the prompt shows the
                // [ProgIni;ProgEnd] range as a hint. An empty answer cancels, and dividi rejects
                // anything not strictly inside the range.
                string prgstr = ExtConvert.ToString((ProgEnd - ProgIni) / 2);
                prgstr = csiActionCommand.getInputNumber(component, this, "Progressiva", "[" + ExtConvert.ToString(ProgIni) + ";" + ExtConvert.ToString(ProgEnd) + "]", prgstr, 300);
                if (!prgstr.Equals(""))
                {
                    dividi(ExtConvert.ToDouble(prgstr));
                }
                return true;
            }
            else if (cmd.Equals("Inserisci raccordo"))
            {
                IEdsCADView cadView = (IEdsCADView)sender;
                inserisci_raccordo(cadView);
                return true;
            }
            else if (cmd.Equals("Inserisci nuova sezione"))
            {
                // param3 holds the clicked point, parsed the same way as for Dividi da grafico.
                IEdsCADView cadView = (IEdsCADView)sender;
                point3D pt = new point3D(param3);
                inserisci_sezione(cadView, pt);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        //----------------------------------------------------------
        //CONTROLLA SE ENABLED IL COMANDO RIGHT BUTTON
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            //disabilita nell'easy
            if (mode.drawmode == csiDrawMode.Drawmode.DataListView)
            {
                // In the data list view these four commands are disabled: the two that use a
                // clicked point on the profile, Allinea al precedente and Inserisci raccordo.
                // Every other title, and every title in other modes, is enabled.
                if (title.Equals("Allinea al precedente")) return false;
                if (title.Equals("Dividi da grafico")) return false;
                if (title.Equals("Inserisci raccordo")) return false;
                if (title.Equals("Inserisci nuova sezione")) return false;
            }

            return true;
        }
        //----------------------------------------------------------
        //INTERFACCIA API PER LA uCreate.cs
        public static csiElementoTracciatoAltimetrico add(csiComponent component, string Elemento, string Tipo, double ProgIni, double ProgEnd, double QuotaIni, double Pendenza, double Raggio)
        {
            //crea l'oggetto
            csiElementoTracciatoAltimetrico obj = new csiElementoTracciatoAltimetrico(component);

            //CREA LA DATAROW
            obj.createDataRow();

            //prima di tutto mette i valori di default
            obj.setDefault();

            //setta le variabili
            obj.Elemento = Elemento;
            // The given values are written after setDefault so that they override the defaults.
            // The data row is created first because every setter writes into it.
            obj.Tipo = Tipo;
            obj.ProgIni = ProgIni;
            obj.ProgEnd = ProgEnd;
            obj.QuotaIni = QuotaIni;
            obj.Pendenza = Pendenza;
            obj.Raggio = Raggio;

            //inizializza gli eventuali calcoli
            obj.setVar("Lunghezza", ProgEnd - ProgIni);
            // Derived values are set directly, in the same order as recalc: Lunghezza from the
            // progressives, then Dislivello using that Lunghezza, then QuotaEnd. Example: 100 to
            // 300, QuotaIni 50, Pendenza 2 as a Livelletta gives 200, 4 and 54. The object is
            // registered with the component only after it is complete.
            obj.setVar("Dislivello", obj.calcDislivello());
            obj.setVar("QuotaEnd", QuotaIni + obj.Dislivello);

            //aggiunge l'elemento
            component.addNewObject(obj);

            return obj;
        }
        /// <summary>
        /// Divide l'elemento tracciato in 2
        /// </summary>
        /// <param name="prog">Progressiva alla quale spezza l'elemento tracciato</param>
        /// <returns>2° Elemento tracciato vuol dire che è stato spezzato</returns>
        public csiElementoTracciatoAltimetrico dividi(double prog)
        {
            // prog must lie strictly inside the element; an end point or an outside value returns
            // null and changes nothing. The new element copies Elemento, Tipo, Pendenza and Raggio
            // and starts at the straight-line elevation at prog. Example: 100–300, QuotaIni 50,
            // Pendenza 2 and prog 200 give a new element 200–300 starting at 52, and this one then
            // ends at 200 with Lunghezza 100.
            if (prog > ProgIni && prog < ProgEnd)
            {
                csiElementoTracciatoAltimetrico et = csiElementoTracciatoAltimetrico.add(component, Elemento, Tipo, prog, ProgEnd, QuotaIni + (prog - ProgIni) * Pendenza / 100, Pendenza, Raggio);
                if (et != null)
                {
                    ProgEnd = prog;
                    setVar("Lunghezza", ProgEnd - ProgIni);
                    return et;
                }
            }

            return null;
        }
        //--------------------------------------------------------------------
        public void inserisci_raccordo(IEdsCADView cadView)
        {
            // Builds a curve between this element and the next element of the same main element,
            // which must be a Livelletta. deltaP comes from Strade.getDa with the fixed getVp
            // value and this slope, and later feeds the radius formulas.
            double Vp = getVp();
            double deltaP = Strade.getDa(Vp, Pendenza);
            csiEMTrasporto em = getElemento();
            if (em == null)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo");
                return;
            }

            // If there is no main element, or the next element is missing or not exactly
            // "Livelletta", a message is shown and nothing changes.
            csiElementoTracciatoAltimetrico next = em.getNextElementoTracciatoAltimetrico(this);
            if ((next == null) || (!next.Tipo.Equals("Livelletta")))
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo");
                return;
            }

            // The suggested length comes from Strade.getLraccordo with the slopes as fractions (2
            // becomes 0.02), rounded to two decimals. If it is 0, or not shorter than both
            // neighbours, the user is asked, with half the shorter length as the default. An empty
            // answer keeps the computed value, which the next check then rejects.
            double Lvc = Math.Round(Strade.getLraccordo(this.Pendenza / 100, next.Pendenza / 100, Vp), 2);
            if ((Lvc == 0) || (Lvc >= this.Lunghezza) || (Lvc >= next.Lunghezza))
            {
                string prgstr = ExtConvert.ToString(Math.Min(this.Lunghezza, next.Lunghezza) / 2);
                prgstr = csiActionCommand.getInputNumber(component, this, "Lunghezza", "", prgstr, 300);
                if (!prgstr.Equals(""))
                {
                    Lvc = ExtConvert.ToDouble(prgstr);
                }
            }

            if ((Lvc == 0) || (Lvc >= this.Lunghezza) || (Lvc >= next.Lunghezza))
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo");
                return;
            }

            //------------------------------------------------
            double Rvc = 0;
            // Strade.isDosso on the two slopes chooses between calcRvDosso and calcRvSacca. Both
            // get the slope difference in percent, the length and deltaP, and the radius is
            // rounded to a whole number before it is offered for editing.
            if (Strade.isDosso(this.Pendenza, next.Pendenza))
            {
                Rvc = Math.Round(Strade.calcRvDosso(this.Pendenza - next.Pendenza, Lvc, deltaP));
            }
            else
            {
                Rvc = Math.Round(Strade.calcRvSacca(this.Pendenza - next.Pendenza, Lvc, deltaP));
            }

            // An empty answer, or a radius of 0 or less, leaves all elements unchanged.
            string s = csiActionCommand.getInputNumber(component, this, "Raggio del raccordo", "", Rvc.ToString(), 250);
            if (s != "")
            {
                Rvc = ExtConvert.ToDouble(s);
                if (Rvc > 0)
                {
                    //accorcia l'elemento attuale
                    this.ProgEnd = this.ProgEnd - Math.Round(Lvc / 2, 2);
                    // Each neighbour gives up half the curve length, rounded to two decimals.
                    // Example: with Lvc 60, this ProgEnd 300 and next ProgIni 300, this element
                    // ends at 270, the next starts at 330, and the curve spans 270–330. Each
                    // recalc updates that element's length, drop and end elevation.
                    this.recalc("ProgEnd");

                    //accorcia l'elemento successivo
                    next.ProgIni = next.ProgIni + Math.Round(Lvc / 2, 2);
                    next.recalc("ProgIni");

                    //aggiunge il raccordo
                    csiElementoTracciatoAltimetrico etr = csiElementoTracciatoAltimetrico.add(component,
                    this.Elemento,
                    "Raccordo",
                    Math.Round(this.ProgEnd, 2),
                    Math.Round(next.ProgIni, 2),
                    Math.Round(this.QuotaEnd, 2),
                    this.Pendenza,
                    Rvc);

                    //aggiorna le quote del successivo
                    next.setVar("QuotaIni", etr.QuotaEnd);

                    // The curve starts at this element's rounded QuotaEnd with this slope. The
                    // next element is moved to start where the curve ends, so the profile stays
                    // continuous; setVar does not trigger recalc, so recalc is called explicitly.
                    next.recalc("QuotaIni");

                    // Redrawing the main element redraws the profile. With a null view the data
                    // still changes, but nothing is redrawn.
                    if (cadView != null) em.redraw(cadView.getCsiDrawMode());
                }
            }
        }
        //--------------------------------------------------------------------
        public void inserisci_sezione(IEdsCADView cadView, point3D pt)
        {
            // The view's drawn object is read as a csiProfilo to convert the clicked x to a
            // progressive. The plan element at that progressive is found on the main element, and
            // a section is added there with the network's LargSezione and NPuntiSezione and the
            // main element's section type. updateAltimetria then sets its heights before the
            // profile is redrawn; if the main or plan element is missing, nothing happens.
            csiProfilo profilo = cadView.getObjectDraw() as csiProfilo;

            csiReteStradale retest = this.getRete();
            csiEMTrasporto em = this.getElemento();
            if (em != null)
            {
                double prog = profilo.invPrfX(pt.x);
                csiElementoTracciato et = em.getElementoTracciatoByProg(prog);
                if (et != null)
                {
                    csiSezioneTracciato st = csiSezioneTracciato.add(component, em.Nome, et.getLink(), prog, retest.LargSezione, retest.NPuntiSezione, em.getSezioneTipo(), em.getLink());
                    if (st != null)
                    {
                        st.updateAltimetria();
                        profilo.redraw(cadView.getCsiDrawMode());
                    }
                }
            }
        }

        //--------------------------------------------------------------------
        //DEFINIZIONE PROPRIETA

        //--------------------------------
        //GENERALE
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Elemento principale a cui si riferisce l'elemento tracciato")]
        [Category(catGenerale)]
        public string Elemento
        { get { return getVarS("Elemento"); } set { setVar("Elemento", value); } }

        /// <summary>
        /// The getter passes the first list entry as the default to getCheckString.
        /// objStringConverter limits editing to the two list values.
        /// </summary>
        [DisplayName("Tipo di elemento")]
        [Description("Tipo di elemento del tracciato")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        { get { return getCheckString("Tipo", _ListofElementiTracciato[0]); } set { setVar("Tipo", value); } }

        //--------------------------------
        //PROGETTO
        [DisplayName("Progressiva iniziale")]
        [Description("Progressiva iniziale dell'elemento altimetrico")]
        [Category(catProgetto)]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ProgIni
        { get { return getVarD("ProgIni"); } set { setVar("ProgIni", value); } }

        [DisplayName("Progressiva finale")]
        [Description("Progressiva finale dell'elemento altimetrico")]
        [Category(catProgetto)]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ProgEnd
        { get { return getVarD("ProgEnd"); } set { setVar("ProgEnd", value); } }

        [DisplayName("Quota iniziale")]
        [Description("Quota iniziale dell'elemento altimetrico")]
        [Category(catProgetto)]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QuotaIni
        { get { return getVarD("QuotaIni"); } set { setVar("QuotaIni", value); } }

        /// <summary>
        /// Stored in percent, so 2 means 2 per 100. Every formula divides it by 100 before use.
        /// </summary>
        [DisplayName("Pendenza")]
        [Description("Pendenza %")]
        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pendenza
        { get { return getVarD("Pendenza"); } set { setVar("Pendenza", value); } }

        [DisplayName("Pendenza trasversale")]
        [Description("Pendenza trasversale [%] dell'elemento rettifilo o curva")]
        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PendenzaT
        { get { return getVarD("PendenzaT"); } }

        /// <summary>
        /// Lunghezza, Dislivello and QuotaEnd have no setter. recalc, add and dividi write them
        /// through setVar, and they must stay in step with ProgIni, ProgEnd, QuotaIni and Pendenza.
        /// </summary>
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'elemento altimetrico")]
        [Category(catProgetto)]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        { get { return getVarD("Lunghezza"); } }

        [DisplayName("Dislivello")]
        [Description("Dislivello dell'elemento altimetrico")]
        [Category(catProgetto)]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Dislivello
        { get { return getVarD("Dislivello"); } }

        [DisplayName("Quota finale")]
        [Description("Quota finale dell'elemento altimetrico")]
        [Category(catProgetto)]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QuotaEnd
        { get { return getVarD("QuotaEnd"); } }

        /// <summary>
        /// Used only by the Raccordo formulas, where the parabola term is 1/(2·Raggio).
        /// getHideProperties hides it for a Livelletta.
        /// </summary>
        [DisplayName("Raggio di curvatura")]
        [Description("Raggio di curvatura dell'elemento altimetrico")]
        [Category(catProgetto)]
        [SdM(uSdM.m, uSdM.ft)]
        public double Raggio
        { get { return getVarD("Raggio"); } set { setVar("Raggio", value); } }

        /// <summary>
        /// This value and the ones that follow are hidden from the property grid by
        /// Browsable(false). They are read-only here, read straight from the variable store.
        /// </summary>
        [Browsable(false)]
        [Category(catProgetto)]
        public double xC
        { get { return getVarD("xC"); } }

        [Browsable(false)]
        [Category(catProgetto)]
        public double yC
        { get { return getVarD("yC"); } }

        [Browsable(false)]
        [Category(catProgetto)]
        public double alfaC
        { get { return getVarD("alfaC"); } }

        [Browsable(false)]
        [Category(catProgetto)]
        public double xT1
        { get { return getVarD("xT1"); } }

        [Browsable(false)]
        [Category(catProgetto)]
        public double yT1
        { get { return getVarD("yT1"); } }

        [Browsable(false)]
        [Category(catProgetto)]
        public double xT2
        { get { return getVarD("xT2"); } }

        [Browsable(false)]
        [Category(catProgetto)]
        public double yT2
        { get { return getVarD("yT2"); } }

        [Browsable(false)]
        [Category(catProgetto)]
        public int Rettifilo
        { get { return getVarI("Rettifilo"); } }

        //--------------------------------
        public override void draw(csiDrawMode mode)
        {
            // The layer is registered and made current so that drawn items can be picked to reach
            // the properties. The previous layer is restored at the end in every mode.
            csiObject dObj = component.getDrawObject(mode.view);
            IEdsCADView cadView = mode.cadView();

            //AGGIUNGE IL LAYER ALLA LAYERLIST PER POTER ANDARE ALLE PROPRIETA
            string lay = getLayerName(mode);
            mode.view.addLayer(lay, csiColor.foreground, 0, true);
            string oldlay = mode.view.changeLayer(lay);
             
            csiEMTrasporto obj = (csiEMTrasporto)component.getElementoByLinkName(new[] { csiElementoTracciatoAltimetrico.getElementoType(component) }, Elemento);

            if (mode.drawmode == csiDrawMode.Drawmode.CADView)
            {
                // ri supplies the origin (x, y) and the horizontal and vertical scales sc and sc2.
                // These turn progressive and elevation into drawing coordinates for the main
                // element on this drawing object.
                csiRifInfo ri = dObj.getChildRif(obj);

                csiProfilo.ViewOption prfopt = (csiProfilo.ViewOption)mode.viewObjectOptions;

                List<point3D> pts = new List<point3D>();
                // Ten samples are taken at x = 0, l, …, 9l on the same line or parabola that
                // calcDislivello uses, and a final point at the full length is then added.
                // Example: Lunghezza 200 gives l = 20, samples from 0 to 180 and the end point at
                // 200, eleven points in all. The check below holds whenever Lunghezza is positive.
                int nsegment = 10;
                double l = Lunghezza / nsegment;
                double m = Pendenza / 100;
                double r = 1 / (2 * Raggio);

                for (int i = 1; i <= nsegment; i++)
                {
                    double x = (i - 1) * l;
                    double x2 = ProgIni + x;
                    double y = QuotaIni + Pendenza / 100 * x;
                    if (Tipo.Equals("Raccordo"))
                        y = QuotaIni + m * x - r * x * x;
                    pts.Add(new point3D(ri.x + x2 * ri.sc, ri.y + y * ri.sc2));
                }
                if ((nsegment - 1) * l < this.Lunghezza)
                {
                    if (!Tipo.Equals("Raccordo"))
                        pts.Add(new point3D(ri.x + (ProgIni + Lunghezza) * ri.sc, ri.y + (QuotaIni + Pendenza / 100 * Lunghezza) * ri.sc2));
                    else
                        pts.Add(new point3D(ri.x + (ProgIni + Lunghezza) * ri.sc, ri.y + (QuotaIni + m * Lunghezza - r * Lunghezza * Lunghezza) * ri.sc2));
                }

                // The element is drawn only when the profile options ask for the design axis. The
                // tooltip and link tie the polyline to this object, and the colour and pen are
                // reset afterwards.
                if (prfopt.bAsseProgetto)
                {
                    csiColor oldcol = cadView.getColor();
                    string tt = this.getTooltip(mode);
                    cadView.setTooltip(tt);
                    ((IEdsDrawView)cadView).setLink(csiType(), ID);

                    if (prfopt != null)
                    {
                        cadView.setColor(prfopt.colAP);
                        cadView.setPenStyle(prfopt.psAP);
                    }
                    cadView.polyline3DStart(csiColor.foreground, "VUOTO", pts.Count);
                    foreach (point3D pt in pts)
                        cadView.polyline3DAdd(pt.x, pt.y, pt.z);
                    cadView.polyline3DEnd(false);

                    cadView.setColor(oldcol);
                    cadView.setPenStyle(PenStyle.solid);
                }
            }

            mode.view.changeLayer(oldlay);
        }

        //-------------------------------------------------------------------
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Exclusive standard values make the grid show a drop-down limited to the list. For
            /// any property other than Tipo, no list is returned.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofElementiTracciato);


                return null;
            }
        }
    }
}
