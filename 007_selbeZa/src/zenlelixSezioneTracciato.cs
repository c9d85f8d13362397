/*
 * Builds, stores, edits and draws a cross-section taken perpendicular to a linked element at a
 * given progressive. The static add methods create an instance, sample terrain points across the
 * element with getModelloTerreno, save them as coordinates and register the object with the
 * component. Drawing works in two modes: drawmode 0 draws the section trace in plan, and drawmode
 * 3 draws a scaled section sheet. In drawmode 3, drawTerreno fills pTerreno, and the width of that
 * profile then sizes the title block drawn by drawCartiglio; drawProgetto and drawSezioneScavo
 * follow. The elem cache, the geometry lines r, s and t, and territorio are instance state shared
 * between these methods, so the calls that set them must run before the calls that read them.
 */
using System;
using Microsoft.Win32;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    // 484
    public class csiSezioneTracciato : csiAnnotation
    {
        /// <summary>
        /// Set in draw: the point on the linked element at Progressiva, with the same plan position
        /// as pto but z taken from the terrain model.
        /// </summary>
        public point3D qto;
        /// <summary>
        /// Set in draw: the point on the linked element at Progressiva; for transport elements its
        /// z is then replaced with the design elevation of the route.
        /// </summary>
        public point3D pto;
        /// <summary>
        /// Excavation section chosen by drawSezioneScavo; nothing in this class resets it, so once
        /// found it is reused by every later draw of this instance.
        /// </summary>
        private csiSezioneScavo _sezScavo = null;
        #region construction
        /// <summary>
        /// Does not call init; the static add methods use this overload and then call createDataRow
        /// and setDefault themselves.
        /// </summary>
        public csiSezioneTracciato(csiComponent component) : base(component) { }
        public csiSezioneTracciato(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// Runs init only when bInit is true, so a caller can attach to an existing row without
        /// re-initialising it.
        /// </summary>
        public csiSezioneTracciato(csiComponent component, int index, bool bInit)
            : base(component, index) { if (bInit) init(); }
        /// <summary>
        /// Defaults give a 1:200 sheet with datum 0 and a 20 m wide band; at Scala 200, SezX turns
        /// 1 m into 0.5 drawing units.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            Scala = 200;
            Fondamentale = 0;
            Larghezza = 20;
        }
        public override void init()
        {
            base.init();
        }
        #endregion

        /// <summary>
        /// Fetches the territory lazily as object 113/1 and does nothing if territorio is already
        /// set; draw reassigns the field on every call anyway.
        /// </summary>
        public void checkTerritorio()
        {
            if (territorio != null)
                return;
            territorio = (csiTerritorio)component.getObject(113, 1);
        }

        #region object utility

        // deve sempre restituire il nome della classe pubblica (ossia quella che eredita da csiObject)
        public override string objectName()
        {
            return "SezioneTracciato";
        }
        public override string objectListName()
        {
            return "SezioniTracciato";
        }
        /// <summary>
        /// This type code is the one passed to getObjects, getObject and getNextName throughout the
        /// class to find sections.
        /// </summary>
        public override int csiType()
        {
            return 484;
        }
        /// <summary>
        /// The same icon is returned for every mode, so getCommands sets the "Riferimenti" icon to
        /// 287 through getIcon(4).
        /// </summary>
        public override int getIcon(int mode)
        {
            return 287;
        }
        public override string getGeometryType(string viewtype)
        {
            return "lineare";
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Builds "Sezione &lt;Nome&gt;(&lt;Progressiva&gt;)", then adds the linked object's Tipo
        /// on a new line when Link resolves to type 198, then the description when it is not empty;
        /// resolving Link also overwrites the cached elem field.
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            string tooltip = "Sezione " + Nome + "(" + ExtConvert.ToString(Progressiva) + ")";
            if (Link != "")
            {
                elem = csiObjectLink.getCsiObject(component, Link);
                if (elem != null && elem.csiType() == 198)
                {
                    tooltip = tooltip + "\n" + elem.getVarS("Tipo");
                }
            }
            if (!Descrizione.Equals(""))
                tooltip = tooltip + "\n" + Descrizione;
            return tooltip;
        }
        /// <summary>
        /// Hides plan-placement properties inherited from the base; for the "road" extension it
        /// also hides Profilo and every property of the three reference groups, so references can
        /// be edited only outside road projects.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hp = new List<string>(base.getHideProperties());
            hp.AddRange(new string[] { "Tipologia", "Lunghezza", "Stile","Disabilitato",
                    "X", "Y", "Z", "XLog", "YLog", "ZLog", "Piano", "rotZ", "CoordinateLog" });
            if (getExt() == "road")
            {
                hp.Add("Profilo");
                hp.AddRange(new string[] { "Rif1_scostamento", "Rif1_quota", "Rif1_stile",
                        "Rif2_scostamento", "Rif2_quota","Rif2_stile",
                        "Rif3_scostamento", "Rif3_quota","Rif3_stile"});
            }
            return hp.ToArray();
        }
        public override bool HasEtichette()
        {
            return true;
        }
        /// <summary>
        /// Only in section view (drawmode 3) does it convert a drawing position back to metres and
        /// elevation; e.g. Scala 200, Fondamentale 100, x 5, y 10 gives XX = 5/(100/200) = 10 and
        /// YY = 10*200/100 + 100 = 120.
        /// </summary>
        public override string getLabelCoords(csiDrawMode mode, double x, double y)
        {
            if (mode.drawmode == 3)
            {
                double XX = invSezX(x);
                double YY = invSezY(y);
                return " [" + XX.ToString("0.##") + "," + YY.ToString("0.##") + "]";
            }
            return "";
        }
        public override bool includiInTavola()
        {
            return true;
        }
        /// <summary>
        /// Builds the transform that children use to draw into this section: x origin SezX(0) = 0
        /// and scale 1/Scala*100 drawing units per metre (0.5 at Scala 200), with the y origin set
        /// to the design elevation at LocalProg in section units.
        /// </summary>
        public override csiRifInfo getChildRif()
        {
            if (Scala == 0)
                Scala = 200;
            // Scala is checked for zero just above, so this division always has a nonzero divisor.
            csiRifInfo rifForward = new csiRifInfo(SezX(0), 0, 0, 1 / (Scala) * 100, 0);
            checkTerritorio();
            elem = getElemento();
            // For these four element types the y origin is the element's own design elevation at
            // LocalProg, converted through SezY so that it sits above the datum line.
            if (elem != null && (elem.csiType() == 192 || elem.csiType() == 127 || elem.csiType() == 124 || elem.csiType() == 115))
            {
                csiEMTrasporto elem_emt = (csiEMTrasporto)elem;
                double qp = elem_emt.getQuotaProgetto(LocalProg);
                rifForward.y = SezY(qp);
            }

            // For type 192 the y origin is then replaced with the elevation that the altimetric
            // element of the same name gives at LocalProg.
            if (elem != null && elem.csiType() == 192)
            {
                csiEMTrasporto elem_emt = (csiEMTrasporto)elem;
                elem_emt.coords = elem.loadCoords(0);
                point3D p = new point3D(elem_emt.coords[0].x, elem_emt.coords[0].y, 0);
                point3D q = new point3D(p.x, p.y, territorio.getZ(p.x, p.y, uSdM.m, false));
                double qp = csiElementoTracciatoAltimetrico.getQuotaProgetto(component, elem_emt.Nome, LocalProg);
                rifForward.y = SezY(qp);
            }
            else if (elem != null && elem.csiType() == 198)
            {
                rifForward.y = SezY(0);
            }
            return rifForward;
        }
        /// <summary>
        /// The base save runs first; after it, when the element is of type 254, each saved point is
        /// passed to the territory's updateZ.
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            base.saveCoords(drawmode, coords);
            if (getElemento() != null && getElemento().csiType() == 254)
            {
                if (territorio == null)
                    territorio = (csiTerritorio)component.getTerritorio();
                foreach (point3D pt in coords) { 
                    territorio.updateZ(pt); 
                }
            }
        }
        /// <summary>
        /// Changing Progressiva rebuilds the section through onMove, which removes this object;
        /// objects whose csiType is 576 skip the rebuild.
        /// </summary>
        public override bool recalc(string name)
        {
            base.recalc(name);

            if (name == nameof(Progressiva) && this.csiType() != 576)
            {
                onMove();
            }
            return true;
        }

        /// <summary>
        /// For any variable whose name ends in "_quota", the value is linearly interpolated from
        /// the nearest earlier and later sections on the same profile that hold a non-negative
        /// value; e.g. pk 100 → 50 and pk 200 → 60 at Progressiva 150 give 55.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.EndsWith("_quota"))
            {
                double value2 = 0;

                csiSezioneTracciato prev_sz = getPreviousWithQuotaRif(varname);
                csiSezioneTracciato next_sz = getNextWithQuotaRif(varname);
                if (prev_sz != null && next_sz != null)
                {
                    double pk1, pk2, qt1, qt2;
                    pk1 = prev_sz.getVarD(nameof(Progressiva));
                    pk2 = next_sz.getVarD(nameof(Progressiva));
                    qt1 = prev_sz.getVarD(varname);
                    qt2 = next_sz.getVarD(varname);
                    // With a missing neighbour or two neighbours at the same progressive, value2
                    // stays 0, so the method returns 0 and not the value passed in.
                    if (pk2 - pk1 != 0)
                        value2 = qt1 + (qt2 - qt1) / (pk2 - pk1) * (Progressiva - pk1);
                }
                return Math.Round(value2, 2);
            }
            else
                return value;
        }
        public override string primaryKey()
        {
            return "";
        }
        /// <summary>
        /// Creates a section at vertex LinkPos of the element named by Link; LinkPos must parse as
        /// a number, because it is used both for the progressive and as the vertex index for the
        /// terrain model.
        /// </summary>
        public static csiSezioneTracciato add(csiComponent component, string Nome, string Link, string LinkPos,
            double Larghezza, int N, string SezioneTipo)
        {
            csiSezioneTracciato data = new csiSezioneTracciato(component);
            data.createDataRow();

            data.setDefault();
            // The name is the next free name that starts with Nome plus a dot.
            data.Nome = component.getNextName(484, Nome + ".");
            data.Link = Link;
            data.LinkPos = LinkPos;
            // Link and LinkET start out equal, so onMove and the navigation methods rebuild and
            // search against the same element that the section was cut from.
            data.LinkET = Link;
            data.Larghezza = Larghezza;
            data.SezioneTipo = SezioneTipo;
            csiEMTrasporto elem_emt = (csiEMTrasporto)csiObjectLink.getCsiObject(component, Link);
            if (elem_emt != null)
            {
                // The vertex progressive is divided by 100 before storing, and LocalProg starts
                // out equal to Progressiva.
                data.Progressiva = csiRappresentazioneMultiLinea.getProg(elem_emt, Convert.ToInt16(LinkPos), true) / 100;
                data.LocalProg = data.Progressiva;
            }
            // These reads are kept for the getters' side effect: each calls setVarS with the
            // resolved name, or "(non assegnato)", so the values land in the object's variables.
            string elemento = data.Elemento;
            string profilo = data.Profilo;
            // Uses the vertex overload with half the width on each side, so the section spans
            // Larghezza in total and has 2N+1 points.
            data.coords = data.getModelloTerreno(Convert.ToInt32(LinkPos), N, Larghezza / 2);
            data.saveCoords(0, data.coords);

            component.addNewObject(data);
            return data;
        }
        /// <summary>
        /// Creates a section at a progressive along the element named by LinkET, or returns the
        /// section that already exists for the same LinkET and LocalProg.
        /// </summary>
        public static csiSezioneTracciato add(csiComponent component, string Nome, string Link, double localprog,
            double Larghezza, int N, string SezioneTipo, string LinkET)
        {
            // The lookup compares LocalProg as text made by localprog.ToString(), so the match
            // depends on both values formatting the same way.
            csiSezioneTracciato check_data = (csiSezioneTracciato)component.getObject(484,
                        "LinkET", LinkET, "LocalProg", localprog.ToString());
            if (check_data != null)
                return check_data;

            csiSezioneTracciato data = new csiSezioneTracciato(component);
            data.createDataRow();

            data.setDefault();
            // The name is Nome when one is given; otherwise it is the next free name among
            // sections that share LinkET, or among all sections when LinkET is empty.
            if (Nome != "")
                data.Nome = Nome;
            else
            {
                if (!LinkET.Equals(""))
                {
                    data.Nome = component.getNextNameF(484, "", "LinkET", LinkET);
                }
                else
                    data.Nome = component.getNextName(484, "");
            }
            data.Link = Link;
            data.LinkPos = "";
            data.LinkET = LinkET;
            data.Larghezza = Larghezza;
            data.LocalProg = localprog;
            data.Progressiva = localprog;
            data.SezioneTipo = SezioneTipo;
            // The progressive overload returns a reversed array and fills points only for known
            // element type names; for other types every entry stays null.
            data.coords = data.getModelloTerreno(localprog, N, Larghezza / 2);
            string elemento = data.Elemento;
            string profilo = data.Profilo;

            // The object is saved and registered only when at least two points exist and the first
            // one is not null; otherwise it is neither saved nor added, and null is returned.
            if (data.coords != null && data.coords.Length >= 2 && data.coords[0] != null)
            {
                data.saveCoords(0, data.coords);
                component.addNewObject(data);
                return data;
            }
            else
                return null;
        }

        /// <summary>
        /// Replaces this section with a new one built by the LinkET element at LocalProg, using
        /// width 20 and N = 2; only the old name is set on the new object here.
        /// </summary>
        public void onMove()
        {
            csiEMTrasporto elem_emt = (csiEMTrasporto)csiObjectLink.getCsiObject(component, LinkET);
            if (elem_emt != null)
            {
                string nome = Nome;
                double progr = LocalProg;
                double largh = 20;
                int N = 2;
                // Removal comes before creation, because otherwise the duplicate check in add
                // (matching LinkET and LocalProg) could return this object again.
                component.removeObject(csiType(), ID);
                csiSezioneTracciato sezione = elem_emt.addSezioneTracciato(progr, largh, N);
                if (sezione != null)
                    sezione.Nome = nome;
            }
        }
        /// <summary>
        /// Sets the list columns for commands 1 and 54: mode 0 is the general list, and mode 1 is
        /// the reference list opened by the "Riferimenti" command built in getCommands.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 || ac.cmd == 54)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Progressiva;QuotaTer;QuotaPrg;Larghezza;SezioneTipo;AreaScavo;AreaRiporto;Profilo;Elemento";
                else if (ac.mode == 1)
                    ac.columns = "Nome;Descrizione;Profilo;Progressiva;QuotaTer;QuotaPrg;Rif1_quota;Rif2_quota;Rif3_quota;PosLivelloSuperiore";
            }

            return ac;
        }
        /// <summary>
        /// Returns the base commands plus this class's commands, keyed by title; Dictionary.Add
        /// throws on a repeated key, so every title must stay unique, including against titles the
        /// base already added.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> actions = base.getCommands();
            if (object.Equals(actions, null))
                actions = new Dictionary<string, csiActionCommand>();

            csiActionCommand act = null;

            act = new csiActionCommand(component, this);
            act.cmd = 5;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Disegna Sezione";
            act.icon = 287;
            act.drawmode = 3;
            act.bMultipleAction = false;
            act.bCADView = true;
            act.bDataEditView = true;
            act.bDataListView = true;
            actions.Add(act.title, act);

            act = new csiActionCommand(component, this);
            // Commands numbered actions.Count + 1 get a number that depends on how many entries
            // were added before them; ExecuteAction turns the number back into a title with
            // getCommandKey and dispatches on the title text.
            act.cmd = actions.Count + 1;
            act.bDataEditView = true;
            act.bSend2obj = true;
            act.ot_type = csiType();
            act.objID = ID;
            act.icon = 264;
            act.title = "Tabella dati";
            act.bCADView = true;
            actions.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = actions.Count + 1;
            act.bDataListView = true;
            act.bSend2obj = true;
            act.ot_type = csiType();
            act.objID = ID;
            act.icon = 1078;
            act.title = "Aggiorna altimetria";
            act.bDataListView = true;
            act.bNoObjAction = true;
            actions.Add(act.title, act);

            // The excavation-parameter command exists only when the element is of type 192 and has
            // an excavation typology; it opens object type 208 with that typology's ID, not this
            // section.
            elem = getElemento();
            if (elem != null && elem.csiType() == 192)
            {
                csiEMTrasporto elem_emt = (csiEMTrasporto)elem;
                if (!object.Equals(elem_emt, null) && !object.Equals(elem_emt.getTipologiaScavo(), null))
                {
                    act = new csiActionCommand(component, this);
                    act.cmd = 30;
                    act.ot_type = 208;
                    act.objID = elem_emt.getTipologiaScavo().ID;
                    act.icon = 1110;
                    act.bDataEditView = true;
                    act.bCADView = true;
                    act.title = "Parametri sezione tipo scavo";
                    act.bMultipleAction = false;
                    actions.Add(act.title, act);
                }
            }

            act = new csiActionCommand(component, this);
            act.cmd = 26;
            act.ot_type = csiType();
            act.objID = ID;
            act.icon = 264;
            act.title = "Modifica forma da coordinate";
            act.text = "metri";
            act.bMultipleAction = false;
            actions.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            act.cmd = actions.Count + 1;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Infittisci i vertici";
            act.bRefreshView = false;
            actions.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            act.cmd = actions.Count + 1;
            act.bRefreshView = false;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Crea punti topografici da vertici";
            act.bRefreshView = false;
            actions.Add(act.title, act);

            // Sezioni stradali road
            if (getExt().Equals("road"))
            {
                act = new csiActionCommand(component, this);
                act.bSend2obj = true;
                act.cmd = actions.Count + 1;
                act.ot_type = csiType();
                act.objID = ID;
                act.title = "Sezione stradale";
                act.icon = 1329;
                act.bDataEditView = true;
                act.bCADView = true;
                actions.Add(act.title, act);
            }

            // The test uses Contains here but Equals for "Sezione stradale" above, so an extension
            // that merely contains "road" gets neither command.
            if (!getExt().Contains("road"))
            {
                act = new csiActionCommand(component, this);
                act.cmd = 1;
                act.bRO = true;
                act.ot_type = csiType();
                act.objID = ID;
                act.mode = 1;
                act.title = "Riferimenti";
                act.icon = 460;
                act.icon = getIcon(4);
                act.bDataListView = true;
                act.bListAction = true;
                act.bNoObjAction = true;
                actions.Add(act.title, act);
            }
            return actions;
        }
        /// <summary>
        /// In plan view (drawmode 0) "Sezione stradale" is disabled; in section view (drawmode 3)
        /// five commands are disabled by title; all other titles are enabled.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            if (mode.drawmode == 0)
            {
                if (title.Equals("Sezione stradale"))
                    return false;
            }
            if (mode.drawmode == 2)
            {
            }
            else if (mode.drawmode == 3)
            {
                if (title.Equals("Dividi")) return false;
                if (title.Equals("Tipologia")) return false;
                if (title.Equals("Disegna Sezione")) return false;
                if (title.Equals("Etichette")) return false;
                if (title.Equals("Aggiorna")) return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the title for the action number and dispatches on prefixes and substrings of that
        /// title; titles that match nothing go to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string commandkey = component.getCommandKey(getCommands(), action);
            if (commandkey.StartsWith("Tabella"))
            {
                // The table is stored in the static _data, so every section shares the last table
                // built; saveData runs only when the data sheet returns true.
                _data = createData();
                loadData(_data);
                if (csiActionCommand.ShowDataSheet(component, this, "Dati sezione", _data,
                    null, csiType(), ID))
                    saveData(_data);
                return true;
            }
            else if (commandkey.Contains("altimetria"))
            {
                // Elevations are refreshed before areas, and both calls cover every section of the
                // type, not just this one.
                this.updateAltimetria();
                updateAree(component);
                return true;
            }
            else if (commandkey.StartsWith("Crea punti"))
            {
                makePoints(this);
                return true;
            }
            else if (commandkey.Equals("Infittisci i vertici"))
            {
                // Vertex densification saves new coordinates and then redraws; the command was
                // built with bRefreshView false, so the redraw is done here.
                expandVertex(this);
                redraw();
                return true;
            }
            else if (commandkey.Equals("Sezione stradale"))
            {
                csiActionCommand.ShowDataEdit(component, this, 588, SezioneTipo);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Returns the first section whose LocalProg equals prog to two decimals and that has a
        /// Link; it matches when Link equals linkElemento, or when Link resolves to type 198 whose
        /// Elemento equals the link name of linkElemento's object.
        /// </summary>
        public static csiSezioneTracciato find(csiComponent component, string linkElemento, double prog)
        {
            csiObject[] objs = component.getObjects(484);
            foreach (csiObject obj in objs)
            {
                if (Math.Round(obj.getVarD("LocalProg"), 2) == Math.Round(prog, 2) && !obj.Link.Equals(""))
                {
                    csiObject profilo = csiObjectLink.getCsiObject(component, linkElemento);
                    csiObject sz = csiObjectLink.getCsiObject(component, obj.Link);
                    if (linkElemento.Equals(obj.Link))
                        return (csiSezioneTracciato)obj;
                    else if (sz.csiType() == 198 &&
                         ((csiElementoTracciato)sz).Elemento.Equals(profilo.getLinkName()))
                        return (csiSezioneTracciato)obj;
                }
            }
            return null;
        }
        /// <summary>
        /// Range version of find: bounds are rounded to two decimals and inclusive, the linking
        /// rules are the same, and the result is an empty array when nothing matches.
        /// </summary>
        public static csiObject[] find(csiComponent component, string linkElemento, double progIni, double progEnd)
        {
            List<csiObject> objs_array = new List<csiObject>();
            csiObject[] objs = component.getObjects(484);
            foreach (csiObject obj in objs)
            {
                double l_prog = Math.Round(obj.getVarD("LocalProg"), 2);
                if (l_prog >= Math.Round(progIni, 2) && l_prog <= Math.Round(progEnd, 2))
                {
                    if (!obj.Link.Equals(""))
                    {
                        csiObject profilo = csiObjectLink.getCsiObject(component, linkElemento);
                        csiObject sz = csiObjectLink.getCsiObject(component, obj.Link);
                        if (linkElemento.Equals(obj.Link))
                            objs_array.Add(obj);
                        else if (sz.csiType() == 198 &&
                                ((csiElementoTracciato)sz).Elemento.Equals(profilo.getLinkName()))
                            objs_array.Add(obj);
                    }
                }
            }
            return objs_array.ToArray();
        }
        /// <summary>
        /// For SezioneTipo it opens a selector over type 588 objects and returns the chosen name,
        /// or "" on cancel; any other variable keeps its value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals(nameof(SezioneTipo)))
            {
                csiSezioneStradale sz = (csiSezioneStradale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 588, "", true);
                if (sz != null)
                    return sz.Nome;
                else
                    return "";
            }
            else
                return value;
        }


        /// <summary>
        /// Returns the first section on profile linkProfilo whose rounded Progressiva lies in [prog
        /// - tolleranza, prog + tolleranza]; e.g. prog 100 and tolerance 0.5 accept 99.5 to 100.5
        /// inclusive.
        /// </summary>
        public static csiObject findPNear(csiComponent component, string linkProfilo, double prog, double tolleranza)
        {
            csiObject[] objs = component.getObjects(484, "LinkProfilo", linkProfilo);
            foreach (csiObject obj in objs)
            {
                double l_prog = Math.Round(obj.getVarD("Progressiva"), 2);
                if (l_prog >= Math.Round(prog - tolleranza, 2) && l_prog <= Math.Round(prog + tolleranza, 2))
                {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the sections of the same profile from the end until it finds this one by link,
        /// then walks back to the nearest earlier section whose varname is &gt;= 0; a negative
        /// value counts as "not set".
        /// </summary>
        public csiSezioneTracciato getPreviousWithQuotaRif(string varname)
        {
            // Single quotes in the profile link are doubled so that the value stays one quoted
            // literal in the filter text.
            string where = "LinkProfilo='" + (LinkProfilo ?? "").Replace("'", "''") + "'";
            // "Progressiva" is passed as the third argument, and the interpolation in calc reads
            // earlier positions as lower progressives.
            csiObject[] objset = component.getObjectsFS(csiType(), where, "Progressiva");
            if (objset != null)
            {
                for (int i = objset.Length; i >= 1; i--)
                {
                    if (objset[i - 1].getLink() == getLink())
                    {
                        for (int j = i - 1; j >= 1; j--)
                        {
                            double quota_rif = objset[j - 1].getVarD(varname);
                            if (quota_rif >= 0)
                                return (csiSezioneTracciato)objset[j - 1];
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Forward version of getPreviousWithQuotaRif: after finding this section it returns the
        /// nearest later section whose varname is &gt;= 0, or null.
        /// </summary>
        public csiSezioneTracciato getNextWithQuotaRif(string varname)
        {
            string where = "LinkProfilo='" + (LinkProfilo ?? "").Replace("'", "''") + "'";
            csiObject[] objset = component.getObjectsFS(csiType(), where, "Progressiva");
            if (objset != null)
            {
                for (int i = 1; i <= objset.Length; i++)
                {
                    if (objset[i - 1].getLink() == getLink())
                    {
                        for (int j = i + 1; j <= objset.Length; j++)
                        {
                            double quota_rif = objset[j - 1].getVarD(varname);
                            if (quota_rif >= 0)
                                return (csiSezioneTracciato)objset[j - 1];
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Converts a horizontal distance in metres to drawing units: xm/Scala*100, so 10 m at
        /// Scala 200 gives 5.
        /// </summary>
        public double SezX(double xm)
        {
            double x1 = xm / Scala * 100;
            x1 = x1 + 0;
            return x1;
        }
        /// <summary>
        /// Inverse of SezX: 5 drawing units at Scala 200 give 5/(100/200) = 10 m.
        /// </summary>
        public double invSezX(double xcm)
        {
            double x1 = xcm;
            x1 = x1 / (100 / Scala);
            return x1;
        }

        /// <summary>
        /// Converts an elevation to drawing units measured from the datum: (ym -
        /// Fondamentale)/Scala*100, so 110 m with datum 100 at Scala 200 gives 5, and the datum
        /// itself sits at y = 0.
        /// </summary>
        public double SezY(double ym)
        {
            double y1 = (ym - Fondamentale) / Scala * 100;
            y1 = y1 + 0;
            return y1;
        }
        /// <summary>
        /// Inverse of SezY: scales back to metres and then adds the datum.
        /// </summary>
        public double invSezY(double ycm)
        {
            double y1 = ycm;
            y1 = y1 * Scala / 100;
            y1 = y1 + Fondamentale;
            return y1;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Gives the point at signed offset x from the axis by intersecting a line parallel to r at
        /// distance x with the perpendicular s; r and s must already be set by the vertex overload
        /// of getModelloTerreno.
        /// </summary>
        public point3D getModelPoint(double x)
        {
            retta r1 = new retta(false);
            r1.rettaParall(r, x);
            point3D pm = r1.interseca2(s);

            return pm;
        }
        /// <summary>
        /// Resolves Link once and caches it in elem; other methods also assign elem directly, and
        /// setLink does not clear the cache.
        /// </summary>
        public csiObject getElemento()
        {
            if (elem == null)
                elem = csiObjectLink.getCsiObject(component, Link);
            return elem;
        }
        public void setLink(string Link, string LinkPos)
        {
            this.Link = Link;
            this.LinkPos = LinkPos;
        }
        #endregion

        #region sezione tracciato
        /// <summary>
        /// Both columns are created without a type, so they hold strings; saveData relies on this
        /// when it casts each cell to string.
        /// </summary>
        public static DataTable createData()
        {
            DataTable dt = new DataTable();
            dt.TableName = "Sezione";
            dt.Columns.Clear();
            dt.Columns.Add(new DataColumn("Prog"));
            dt.Columns.Add(new DataColumn("Qt"));
            return dt;
        }
        /// <summary>
        /// Fills one row per vertex with its distance from the axis point (rounded to 2 decimals)
        /// and its z; nothing is added when the axis point cannot be found.
        /// </summary>
        public virtual void loadData(DataTable dt)
        {
            point3D pto_sez = getPuntoAsse();
            if (pto_sez == null)
                return;

            int iVertice = 0;

            string[] riga = new string[2];
            List<point2D> pt = new List<point2D>();
            coords = loadCoords(0);
            if (coords != null)
            {
                for (int i = 1; i <= coords.Length; i++)
                {
                    // iVertice keeps the 1-based index of the last vertex at distance 0; if none
                    // is exactly 0 it stays 0 and every distance stays positive.
                    double dist = Math.Round(geometry.calcDist(coords[i - 1], pto_sez), 2);
                    if (dist == 0)
                        iVertice = i;
                    pt.Add(new point2D(dist, coords[i - 1].z));
                }
            }

            for (int k = 1; k <= pt.Count; k++)
            {
                // Vertices before the axis vertex get negative distances; e.g. distances 10, 5, 0,
                // 5, 10 with iVertice 3 become -10, -5, 0, 5, 10.
                if (k < iVertice)
                    riga[0] = ExtConvert.ToString(-pt[k - 1].x);
                else
                    riga[0] = ExtConvert.ToString(pt[k - 1].x);
                riga[1] = ExtConvert.ToString(pt[k - 1].y);
                // The same array can be reused for every row because Rows.Add copies its values
                // into the new row.
                dt.Rows.Add(riga);
            }
        }
        /// <summary>
        /// Reads the table back, but writes only the Qt column into the vertex z values, and only
        /// when the row count equals the vertex count; edited distances are not applied, and the
        /// coordinates are saved either way.
        /// </summary>
        public virtual void saveData(DataTable dt)
        {
            point3D pto_sez = getPuntoAsse();
            List<point2D> pt = new List<point2D>();
            coords = loadCoords(0);

            for (int i = 1; i <= dt.Rows.Count; i++)
            {
                string v1 = (string)dt.Rows[i - 1][0];
                string v2 = (string)dt.Rows[i - 1][1];
                point2D p = new point2D(ExtConvert.ToDouble(v1), ExtConvert.ToDouble(v2));
                pt.Add(p);
            }

            if (coords.Length == pt.Count)
            {
                for (int i = 1; i <= pt.Count; i++)
                    coords[i - 1].z = pt[i - 1].y;
            }
            saveCoords(0, coords);
        }
        /// <summary>
        /// Inserts the midpoint (x, y and z) between each pair of consecutive vertices, so n
        /// vertices become 2n-1; e.g. 3 vertices become 5.
        /// </summary>
        public static void expandVertex(csiProduct elem)
        {
            List<point3D> coords = new List<point3D>();
            elem.coords = elem.loadCoords(0);
            int ii = elem.coords.Length;
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i < elem.coords.Length)
                {
                    point3D vi = elem.coords[i - 1];
                    point3D vi1 = elem.coords[i];
                    point3D vm = new point3D((vi.x + vi1.x) / 2, (vi.y + vi1.y) / 2, (vi.z + vi1.z) / 2);
                    coords.Add(vi);
                    coords.Add(vm);
                }
                else
                    coords.Add(elem.coords[i - 1]);
            }
            elem.saveCoords(0, coords.ToArray());
        }
        /// <summary>
        /// Creates a topographic point at each vertex that has no point found there with tolerance
        /// 1, with z taken from the terrain model; returns early without a territory or with fewer
        /// than two vertices.
        /// </summary>
        public static void makePoints(csiProduct elem)
        {
            csiTerritorio territorio = (csiTerritorio)elem.component.getTerritorio();
            if (territorio == null)
                return;
            point3D[] coords = elem.loadCoords(0);
            if (coords == null || coords.Length < 2)
                return;
            foreach (point3D pt in coords)
            {
                csiPuntoTopografico ptop = csiPuntoTopografico.find(elem.component, pt, 1);
                if (ptop == null)
                {
                    double Z = 0;
                    Z = territorio.getZ(pt.x, pt.y, uSdM.m, false);
                    point3D newpt = new point3D(pt.x, pt.y, Z);
                    ptop = csiPuntoTopografico.add(elem.component, "", newpt);
                    // Georeferenced points are also pushed to the CAD georeferencing with the new
                    // position.
                    if (ptop != null && ptop.isGis())
                        csiGeoreferenziazione.updateObjByCAD(elem.component, ptop, newpt);
                }
            }
        }
        /// <summary>
        /// Objects whose csiType is 576 turn their own vertices into topographic points carrying
        /// the vertex z; every other type refreshes the elevations of all sections of its type.
        /// </summary>
        public void updateAltimetria()
        {
            if (this.csiType() == 576)
            {
                point3D[] coords = loadCoords(0);
                foreach (point3D p in coords)
                {
                    csiPuntoTopografico pt = csiPuntoTopografico.add(this.component, "", p);
                    if (pt != null)
                        pt.Z = p.z;
                }
            }
            else
            {
                updateAltimetria(this.component, this.csiType());
            }
        }
        /// <summary>
        /// For each section whose element is of type 198, writes the design and terrain elevations
        /// at LocalProg taken from that element's transport element; sections linked to other types
        /// keep their stored values.
        /// </summary>
        public static void updateAltimetria(csiComponent component, int ot_type)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    // The cast requires every object of ot_type to be a csiSezioneTracciato or a
                    // subclass.
                    csiSezioneTracciato sez = (csiSezioneTracciato)obj;
                    csiObject el = sez.getElemento();
                    if (el != null)
                    {
                        if (el.csiType() == 198)
                        {
                            csiElementoTracciato eta = (csiElementoTracciato)el;
                            csiEMTrasporto EMT = eta.getElemento();
                            if (EMT != null)
                            {
                                obj.setVar("QuotaPrg", EMT.getQuotaProgetto(sez.LocalProg));
                                obj.setVar("QuotaTer", EMT.getQuotaTerreno(sez.LocalProg));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets both areas to zero, then copies the area from the type 483 object whose PicIni (or,
        /// failing that, PicEnd) is this section's name: positive values are excavation, and other
        /// values are stored negated as fill; e.g. AreaIni -3.2 gives AreaRiporto 3.2.
        /// </summary>
        public static void updateAree(csiComponent component)
        {
            csiObject[] objs = component.getObjects(484);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiSezioneTracciato sz = (csiSezioneTracciato)obj;
                    sz.setVar("AreaScavo", 0);
                    sz.setVar("AreaRiporto", 0);
                    csiTrattoProfilo ptr = (csiTrattoProfilo)(component.getObject(483, "PicIni", sz.Nome));
                    if (ptr != null)
                    {
                        if (ptr.AreaIni > 0)
                            sz.setVar("AreaScavo", ptr.AreaIni);
                        else
                            sz.setVar("AreaRiporto", -ptr.AreaIni);
                    }
                    else
                    {
                        ptr = (csiTrattoProfilo)(component.getObject(483, "PicEnd", sz.Nome));
                        if (ptr != null)
                        {
                            if (ptr.AreaEnd > 0)
                                sz.setVar("AreaScavo", ptr.AreaEnd);
                            else
                                sz.setVar("AreaRiporto", -ptr.AreaEnd);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the 3D point on the element's axis at LocalProg, using the multiline helper for
        /// transport-like types and the element's own method for type 198; other types or no
        /// element give null.
        /// </summary>
        public point3D getPuntoAsse()
        {
            // coordinate 3D del punto di progetto sull'asse
            csiObject el = getElemento();

            if (el == null)
                return null;
            if (el.csiType() == 192 || el.csiType() == 127 || el.csiType() == 254 || el.csiType() == 115)
            {
                csiEMTrasporto elem_emt = (csiEMTrasporto)el;
                point3D pto_sez = csiRappresentazioneMultiLinea.getPointByProg(elem_emt, LocalProg, true);
                return pto_sez;

            }
            else if (el.csiType() == 198)
            {
                csiElementoTracciato elem_et = (csiElementoTracciato)el;
                point3D pto_sez = elem_et.getPointByProg(LocalProg, true);
                return pto_sez;
            }
            return null;
        }
        /// <summary>
        /// Samples 2N+1 terrain points across segment v of the element (v is 1-based), spaced Lm/N
        /// apart; e.g. N 2 and Lm 10 give offsets -10, -5, 0, 5, 10.
        /// </summary>
        public point3D[] getModelloTerreno(int v, int N, double Lm)
        {
            if (territorio == null)
                territorio = (csiTerritorio)component.getTerritorio();

            double dX = 0; double dY = 0;
            point3D[] coords = new point3D[2 * N + 1];
            double l = Lm / N;
            elem = getElemento();
            point3D[] ptts = elem.loadCoords(0);
            if (ptts == null)
                return null;

            foreach (point3D p in ptts)
            {
                p.x += dX;
                p.y += dY;
            }

            // Inner vertices use the segment that starts at v with the perpendicular at its start;
            // the last vertex uses the previous segment with the perpendicular at its end.
            if (v < ptts.Length)
            {
                r = new retta(ptts[v - 1], ptts[v], true);
                s = new retta(false);
                s.rettaPerp(r.x1, r.y1, r);
            }
            else
            {
                r = new retta(ptts[v - 2], ptts[v - 1], true);
                s = new retta(false);
                s.rettaPerp(r.x2, r.y2, r);
            }
            // Index N+1 is the axis (lx = 0); lower indices are negative offsets and higher ones
            // positive; entries where getModelPoint returns null stay null.
            for (int i = 1; i <= 2 * N + 1; i++)
            {
                double lx = 0;
                if (i <= N)
                    lx = -l * (N - (i - 1));
                else if (i > N + 1)
                    lx = l * (i - (N + 1));
                point3D pm = getModelPoint(lx);
                if (pm != null)
                    coords[i - 1] = new point3D(pm.x, pm.y, territorio.getZ(pm.x, pm.y, uSdM.m, false));
            }

            return coords;
        }
        /// <summary>
        /// Progressive version of the terrain sampler: the element's runtime type name picks how
        /// the tangent and the cross line are built at prog; names that match no branch leave all
        /// 2N+1 entries null.
        /// </summary>
        public point3D[] getModelloTerreno(double prog, int N, double Lm)
        {
            if (territorio == null)
                territorio = (csiTerritorio)component.getTerritorio();

            point3D[] coords = new point3D[2 * N + 1];
            double l = Lm / N;
            elem = getElemento();
            if (elem == null)
                return null;
                // Transport-like types: the cross line s passes through the point at prog
                // perpendicular to the tangent there, and each sample is a parallel of the tangent
                // at offset lx intersected with s.
                if (elem.GetType().Name.Equals("csiStrada") ||
                    elem.GetType().Name.Equals("csiCanale") ||
                    elem.GetType().Name.Equals("csiCollettoreScarico") ||
                    elem.GetType().Name.Equals("csiCondotta") || 
                    elem.GetType().Name.Equals("pelleTro"))
                {
                    csiEMTrasporto elem_emt = (csiEMTrasporto)elem;
                    elem_emt.coords = elem_emt.loadCoords(0);
                    retta ret = csiRappresentazioneMultiLinea.getTangenteByProg(elem_emt, prog, false);
                    if (ret != null)
                    {
                        point3D p0=csiRappresentazioneMultiLinea.getPointByProg(elem_emt, prog, false);
                        s = new retta(false);
                        s.rettaPerp(p0.x, p0.y, ret);
                        for (int i = 1; i <= 2 * N + 1; i++)
                        {
                            double lx = 0;
                            if (i <= N)
                                lx = -l * (N - (i - 1));
                            else if (i > N + 1)
                                lx = l * (i - (N + 1));
                            retta retPar = new retta(false);
                            retPar.rettaParall(ret, lx);
                            point3D pm = retPar.interseca2(s);
                            if (pm != null)
                                coords[i - 1] = new point3D(pm.x, pm.y, territorio.getZ(pm.x, pm.y, uSdM.m, false));
                        }
                    }
                    
                }
                // This test is a separate if, and the csiElementoTracciato branch below is its
                // else, so it is tested only when the name is not csiProfilo or csiTrinceaScavo.
                if (elem.GetType().Name.Equals("csiProfilo") ||
                    elem.GetType().Name.Equals("csiTrinceaScavo"))
                {
                    csiProduct elem_prf = (csiProduct)elem;
                    elem_prf.coords = elem_prf.loadCoords(0);
                    retta ret = csiRappresentazioneMultiLinea.getTangenteByProg(elem_prf, prog, true);
                    if (ret != null)
                    {
                        point3D p0 = csiRappresentazioneMultiLinea.getPointByProg(elem_prf, prog, false);
                        s = new retta(false);
                        s.rettaPerp(p0.x, p0.y, ret);
                        for (int i = 1; i <= 2 * N + 1; i++)
                        {
                            double lx = 0;
                            if (i <= N)
                                lx = -l * (N - (i - 1));
                            else if (i > N + 1)
                                lx = l * (i - (N + 1));
                            retta retPar = new retta(false);
                            retPar.rettaParall(ret, lx);
                            point3D pm = retPar.interseca2(s);
                            if (pm != null)
                                coords[i - 1] = new point3D(pm.x, pm.y, territorio.getZ(pm.x, pm.y, uSdM.m, false));
                        }
                    }
                    
                }
                else if (elem.GetType().Name.Equals("csiElementoTracciato"))
                {
                    l = Lm / N;
                    csiElementoTracciato elem_et = (csiElementoTracciato)elem;
                    // Straight: the cross point is T1 moved by (prog - ProgIni) along the
                    // direction T1→T2; e.g. ProgIni 100 and prog 130 put it 30 m from T1.
                    if (elem_et.Tipo.Equals("rettifilo"))
                    {
                        r = new retta(elem_et.xT1, elem_et.yT1, elem_et.xT2, elem_et.yT2, true);
                        double alfa = geometry.calcAngle(elem_et.xT1, elem_et.yT1, elem_et.xT2, elem_et.yT2);
                        s = new retta(false);
                        s.rettaPerp(r.x1 + (prog - elem_et.ProgIni) * Math.Cos(alfa),
                            r.y1 + (prog - elem_et.ProgIni) * Math.Sin(alfa), r);
                        for (int i = 1; i <= 2 * N + 1; i++)
                        {
                            double lx = 0;
                            if (i <= N)
                                lx = -l * (N - (i - 1));
                            else if (i > N + 1)
                                lx = l * (i - (N + 1));
                            retta retPar = new retta(false);
                            retPar.rettaParall(r, lx);
                            point3D pm = retPar.interseca2(s);
                            coords[i - 1] = new point3D(pm.x, pm.y, territorio.getZ(pm.x, pm.y, uSdM.m, false));
                        }

                    }
                    else if (elem_et.Tipo.Equals("curva circolare"))
                    {
                        point3D p=elem_et.getPointByProg(prog, false);
                        r = new retta(elem_et.xC, elem_et.yC, p.x, p.y, false);
                        t = new retta(false);
                        t.rettaPerp(p.x, p.y, r);
                        for (int i = 1; i <= 2 * N + 1; i++)
                        {
                            double lx = 0;
                            if (i <= N)
                                lx = -l * (N - (i - 1));
                            else if (i > N + 1)
                                lx = l * (i - (N + 1));
                            retta retPar = new retta(false);
                            retPar.rettaParall(t, lx);
                            point3D pm = retPar.interseca2(r);
                            coords[i - 1] = new point3D(pm.x, pm.y, territorio.getZ(pm.x, pm.y, uSdM.m, false));
                        }
                    }
                    else if (elem_et.Tipo.Equals("clotoide"))
                    {
                        // Clothoid: prog_clo is the arc length from the start, or from the end
                        // when InvertX is set; delta = L²/(2A²), e.g. L 20 and A 40 give 0.125.
                        double prog_clo = Math.Round(prog, 2) - Math.Round(elem_et.ProgIni, 2);
                        if (elem_et.InvertX)
                            prog_clo = Math.Round(elem_et.ProgIni + elem_et.Lunghezza, 2) - Math.Round(prog, 2);
                        Clotoide clo = new Clotoide(elem_et.A, elem_et.Raggio);
                        SistemaRiferimento2D rf = new SistemaRiferimento2D(elem_et.xT1, elem_et.yT1, elem_et.alfaC, false, false);
                        double delta = prog_clo * prog_clo / (2 * elem_et.A * elem_et.A);

                        clo.calc(delta, 10, elem_et.InvertY);
                        point2D l_pt = new point2D(clo.P.x, clo.P.y);
                        rf.Local2Global(l_pt);

                        // A second clothoid point a small step further along gives a chord used as
                        // the tangent t, and t2 is its perpendicular through the first point.
                        clo.calc(delta + clo.getTau() / 10, 10, elem_et.InvertY);
                        point2D l_pt2 = new point2D(clo.P.x, clo.P.y);
                        rf.Local2Global(l_pt2);

                        t = new retta(l_pt, l_pt2, false);
                        retta t2 = retta.createPerp(new point3D(l_pt.x, l_pt.y, 0), t);
                        for (int i = 1; i <= 2 * N + 1; i++)
                        {
                            double lx = 0;
                            if (i <= N)
                                lx = -l * (N - (i - 1));
                            else if (i > N + 1)
                                lx = l * (i - (N + 1));
                            retta retPar = new retta(false);
                            retPar.rettaParall(t, lx);
                            point3D pm = retPar.interseca2(t2);
                            coords[i - 1] = new point3D(pm.x, pm.y, territorio.getZ(pm.x, pm.y, uSdM.m, false));
                        }
                    }

                }
            // The array is reversed before returning, so index 0 holds the sample built with the
            // largest positive offset and the last index the most negative one; the vertex
            // overload does not reverse.
            List<point3D> l_coords = new List<point3D>(coords);
            l_coords.Reverse();
            return l_coords.ToArray();
        }

        /// <summary>
        /// Returns (offset, elevation) pairs of the terrain across the section, in metres or
        /// centimetres per axis, and also stores them in pTerreno, which drawSezione reads to size
        /// the title block.
        /// </summary>
        public virtual point2D[] getProfiloTerreno(uSdM_L ux, uSdM_L uz)
        {
            double fx = 1;
            double fz = 1;
            if (ux == uSdM_L.cm)
                fx = 100;
            if (uz == uSdM_L.cm)
                fz = 100;

            coords = loadCoords(0);
            // Without stored coordinates, or with a single one, the model is rebuilt at LocalProg
            // and offsets are computed as multiples of Larghezza/(2N), e.g. -10, -5, 0, 5, 10 for
            // width 20 and N 2.
            if (coords == null || coords.Length == 1)
            {
                mTerreno = getModelloTerreno(LocalProg, N, Larghezza / 2);
                if (object.Equals(mTerreno, null))
                    return null;
                pTerreno = new point2D[mTerreno.Length];
                double l = Larghezza / (2 * N);
                for (int i = 1; i <= pTerreno.Length; i++)
                {
                    double lx = 0;
                    if (i <= N)
                        lx = -l * (N - (i - 1));
                    else if (i > N + 1)
                        lx = l * (i - (N + 1));
                    pTerreno[i - 1] = new point2D(lx * fx, mTerreno[i - 1].z * fz);
                }
            }
            else
            {
                checkTerritorio(); // inits terreno
                int j = 0;

                // In centimetre mode the loaded points are scaled in place before distances are
                // measured, so the distances and the territory lookup (unit cm) are both in
                // centimetres.
                if (ux == uSdM_L.cm)
                {
                    foreach (point3D pt in coords)
                    {
                        pt.x *= 100;
                        pt.y *= 100;
                    }
                }
                // The middle vertex, coords[Length/2], is the centre; e.g. index 2 of 5 points, or
                // index 2 of 4.
                point3D p0 = coords[coords.Length / 2];
                pTerreno = new point2D[coords.Length];
                uSdM u = uSdM.m;
                if (ux == uSdM_L.cm) u = uSdM.cm;

                for (int i = 1; i <= coords.Length; i++)
                {
                    double delta = Math.Round(geometry.calcDist(p0, coords[i - 1]), 2);
                    if (delta == 0)
                        j = i;
                    // Elevations come from the territory at each vertex and not from the stored z,
                    // so edits made through saveData do not show up here.
                    double z = territorio.getZ(coords[i - 1].x, coords[i - 1].y, u, false);
                    if (uz == uSdM_L.cm) z *= 100;
                    pTerreno[i - 1] = new point2D(delta, z);
                }
                // Points before the last vertex found at distance 0 get negative offsets; with no
                // such vertex every offset stays positive.
                if (j > 0)
                {
                    for (int i = 1; i < j; i++)
                        pTerreno[i - 1].x *= -1;
                }
            }
            return pTerreno;
        }

        /// <summary>
        /// Shared by every instance; holds the last table built by the "Tabella dati" command.
        /// </summary>
        static public System.Data.DataTable _data = null;
        /// <summary>
        /// Options for PosLivelloSuperiore; the first entry is the default returned by its getter.
        /// </summary>
        static public string[] _ListofPosLivelloSuperiore = { "Terreno", "Riferimento 1", "Riferimento 2", "Riferimento 3" };
        /// <summary>
        /// Cached linked element; getElemento, getTooltip, getChildRif, getModelloTerreno and draw
        /// all assign it.
        /// </summary>
        private csiObject elem = null;
        /// <summary>
        /// Vertex index taken from LinkPos in draw, or picked by drawSezioneScavo.
        /// </summary>
        int v = 0;
        /// <summary>
        /// Half the number of terrain samples; with the default 2, getProfiloTerreno builds 5
        /// points.
        /// </summary>
        int N = 2;
        protected point3D[] mTerreno = null;
        protected point2D[] pTerreno = null;

        /// <summary>
        /// Axis line set by getModelloTerreno and read by getModelPoint.
        /// </summary>
        private retta r = null;
        /// <summary>
        /// Cross line perpendicular to the axis, intersected with parallels to produce the sample
        /// points.
        /// </summary>
        private retta s = null;
        private retta t = null;

        /// <summary>
        /// Title-block dimensions in drawing units: LIniCrt is the label margin on each side, hCrt
        /// the row height, HCrt the total height and hCar the text height; 4 rows of 1.5 give 6,
        /// and 5 rows give 7.5 for road.
        /// </summary>
        private double LIniCrt = 5;
        private double hCrt = 1.5;
        private double HCrt = 6;
        private double hCar = 0.25;

        /// <summary>
        /// Terrain model used for every elevation lookup; set by checkTerritorio, draw, saveCoords
        /// or the terrain samplers.
        /// </summary>
        protected csiTerritorio territorio = null;
        /// <summary>
        /// Static and shared by every section; while it is null, the navigation methods fall back
        /// to the base behaviour.
        /// </summary>
        static public csiProfilo profilo = null;
        #endregion

        #region objStringConverter
        /// <summary>
        /// Turns the matching string properties into closed drop-down lists: style lists for names
        /// ending in "_stile", the four positions for PosLivelloSuperiore, typologies for
        /// TipologiaDefault, and null for anything else.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipologiaDefault"))
                    return new TypeConverter.StandardValuesCollection(csiProduct._ListofTipologie);
                else if (context.PropertyDescriptor.Name.EndsWith("_stile"))
                    return new TypeConverter.StandardValuesCollection(csiProduct._ListofStili);
                else if (context.PropertyDescriptor.Name.Equals(nameof(PosLivelloSuperiore)))
                    return new TypeConverter.StandardValuesCollection(_ListofPosLivelloSuperiore);
                else
                    return null;
            }
        }
        #endregion

        #region variabili
        /// <summary>
        /// The "A)", "R.x)" and "X)" prefixes fix the order in which the property grid lists
        /// categories, since it sorts them alphabetically.
        /// </summary>
        private const string catRif1 = "R.1) Riferimento1";
        private const string catRif2 = "R.2) Riferimento2";
        private const string catRif3 = "R.3) Riferimento3";
        private const string catMontaggio = "X) Montaggio";
        #endregion

        #region properties

        /// <summary>
        /// Read-only link to the profile; it filters the neighbour search in calc and gives the
        /// Profilo display name.
        /// </summary>
        [Browsable(false)]
        public string LinkProfilo { get { return getVarS(nameof(LinkProfilo)); } }

        /// <summary>
        /// Link to the element the section was generated from; add uses it to spot duplicates, and
        /// onMove and the navigation methods use it to rebuild or find sections.
        /// </summary>
        [Browsable(false)]
        public string LinkET { get { return getVarS(nameof(LinkET)); } set { setVar(nameof(LinkET), value); } }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS(nameof(Descrizione)); }
            set { setVar(nameof(Descrizione), value); }
        }

        /// <summary>
        /// Read-only display value; each read stores the resolved profile name, or "(non
        /// assegnato)", through setVarS.
        /// </summary>
        [Description("Profilo"), Category("A) Generale")]
        public string Profilo
        {
            get
            {
                csiObject profilo = csiObjectLink.getCsiObject(component, LinkProfilo);
                if (profilo != null)
                    return setVarS(nameof(Profilo), profilo.getVarS("Nome"));
                else
                    return setVarS(nameof(Profilo), "(non assegnato)");
            }
        }

        /// <summary>
        /// Like Profilo, but resolved from LinkET, so it names the element the section belongs to.
        /// </summary>
        [Description("Elemento"), Category("A) Generale")]
        public string Elemento
        {
            get
            {
                csiObject sz = csiObjectLink.getCsiObject(component, LinkET);
                if (sz != null)
                    return setVarS(nameof(Elemento), sz.getVarS("Nome"));
                else
                    return setVarS(nameof(Elemento), "(non assegnato)");
            }
        }
        
        /// <summary>
        /// Changing it triggers recalc, which rebuilds the section; getFirst and getLast also
        /// overwrite it.
        /// </summary>
        [Description("Progressiva rispetto al tracciato"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Progressiva { get { return getVarD("Progressiva"); } set { setVar("Progressiva", value); } }

        /// <summary>
        /// Progressive along the linked element, used for elevations, axis points and the
        /// excavation section; add sets it equal to Progressiva.
        /// </summary>
        [DisplayName("Progressiva locale"), Description("Progressiva locale"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LocalProg { get { return getVarD(nameof(LocalProg)); } set { setVar(nameof(LocalProg), value); } }

        /// <summary>
        /// Read-only here; the static updateAltimetria writes it.
        /// </summary>
        [DisplayName("Quota terreno"), Description("Quota del terreno in asse"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QuotaTer { get { return getVarD("QuotaTer"); } }

        [DisplayName("Quota progetto"), Description("Quota del progetto in asse"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QuotaPrg { get { return getVarD("QuotaPrg"); } }

        /// <summary>
        /// Name of a type 588 object, picked through the find override and passed to the element's
        /// drawSezione.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Sezione tipo"), Description("Sezione tipo")]
        [Category("A) Generale")]
        public string SezioneTipo
        {
            get
            {
                return getVarS(nameof(SezioneTipo));
            }
            set
            {
                setVar(nameof(SezioneTipo), value);
            }
        }

        /// <summary>
        /// A stored 0 is replaced by 200 and written back on read, so SezX and SezY never divide by
        /// a zero read through this getter.
        /// </summary>
        [Description("Scala distanze"), Category("A) Generale")]
        public double Scala
        { get { double scl = getVarD(nameof(Scala)); if (scl == 0) setVar(nameof(Scala), 200); return getVarD(nameof(Scala)); } set { setVar(nameof(Scala), value); } }
        /// <summary>
        /// Datum elevation: SezY subtracts it, so in the section drawing y = 0 is at this
        /// elevation.
        /// </summary>
        [Description("Fondamentale"), Category("A) Generale")]
        public double Fondamentale { get { return getVarD(nameof(Fondamentale)); } set { setVar(nameof(Fondamentale), value); } }
        [Description("Larghezza della fascia trasversale"), Category("A) Generale")]
        public double Larghezza { get { return getVarD(nameof(Larghezza)); } set { setVar(nameof(Larghezza), value); } }

        /// <summary>
        /// Written by updateAree from the type 483 objects and shown in the title block.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Scavo"), Description("Area di scavo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AreaScavo { get { return getVarD(nameof(AreaScavo)); } }

        [SdM(uSdM.mc, uSdM.mc), DisplayName("Riporto"), Description("Area di riporto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AreaRiporto { get { return getVarD(nameof(AreaRiporto)); } }

        /// <summary>
        /// Chooses the elevation that drawSezione hands to drawSezioneScavo through mode.rif.z;
        /// "Terreno" is the default.
        /// </summary>
        [DisplayName("Posizione del livello superiore"), Description("Posizione del livello superiore")]
        [Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string PosLivelloSuperiore
        {
            get
            {
                return getCheckString(nameof(PosLivelloSuperiore), _ListofPosLivelloSuperiore[0]);
            }
            set
            {
                setVar("PosLivelloSuperiore", value);
            }
        }

        /// <summary>
        /// Horizontal offset in metres; drawRiferimenti places the reference block at SezX of this
        /// value.
        /// </summary>
        [DisplayName("Scostamento"), Description("Scostamento del riferimento1"), Category(catRif1)]
        public double Rif1_scostamento { get { return getVarD("Rif1_scostamento"); } set { setVar("Rif1_scostamento", value); } }

        /// <summary>
        /// Elevation of the reference block; calc interpolates it from neighbouring sections, which
        /// treat a negative value as unset.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Quota")]
        [Description("Quota del riferimento1"), Category(catRif1)]
        public double Rif1_quota { get { return getVarD("Rif1_quota"); } set { setVar("Rif1_quota", value); } }

        [DisplayName("Stile"), Description("Stile"), Category(catRif1), TypeConverter(typeof(objStringConverter))]
        public string Rif1_stile
        {
            get
            {
                // Every read refreshes the shared static style list and falls back to its first
                // entry when no style is stored.
                csiProduct._ListofStili = getStili();
                if (csiProduct._ListofStili != null) 
                    return getCheckString("Rif1_stile", csiProduct._ListofStili[0]); 
                else return "(non assegnato)";
            }
            set { setVar("Rif1_stile", value); }
        }

        [DisplayName("Scostamento"), Description("Scostamento del riferimento2"), Category(catRif2)]
        public double Rif2_scostamento { get { return getVarD("Rif2_scostamento"); } set { setVar("Rif2_scostamento", value); } }

        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Quota"), Description("Quota del riferimento2"), Category(catRif2)]
        public double Rif2_quota { get { return getVarD("Rif2_quota"); } set { setVar("Rif2_quota", value); } }

        [DisplayName("Stile"), Description("Stile"), Category(catRif2), TypeConverter(typeof(objStringConverter))]
        public string Rif2_stile
        {
            get
            {
                csiProduct._ListofStili = getStili();
                if (csiProduct._ListofStili != null)
                    return getCheckString("Rif2_stile", csiProduct._ListofStili[0]);
                else return "(non assegnato)";
            }
            set { setVar("Rif2_stile", value); }
        }

        [DisplayName("Scostamento"), Description("Scostamento del riferimento3"), Category(catRif3)]
        public double Rif3_scostamento { get { return getVarD("Rif3_scostamento"); } set { setVar("Rif3_scostamento", value); } }

        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Quota")]
        [Description("Quota del riferimento3"), Category(catRif3)]
        public double Rif3_quota { get { return getVarD("Rif3_quota"); } set { setVar("Rif3_quota", value); } }

        [DisplayName("Stile"), Description("Stile"), Category(catRif3), TypeConverter(typeof(objStringConverter))]
        public string Rif3_stile
        {
            get
            {
                csiProduct._ListofStili = getStili();
                if (csiProduct._ListofStili != null) 
                    return getCheckString("Rif3_stile", csiProduct._ListofStili[0]); 
                else return "(non assegnato)";
            }
            set { setVar("Rif3_stile", value); }
        }

        /// <summary>
        /// When true, drawSezione skips the title block, and drawTerreno and drawProgetto skip
        /// their text rows.
        /// </summary>
        [DisplayName("Nascondi cartiglio"), Description("Nascondi cartiglio"), Category(catMontaggio), TypeConverter(typeof(edsBooleanConverter))]
        public bool HideCartiglio { get { return getVarB("HideCartiglio"); } set { setVar("HideCartiglio", value); } }

        /// <summary>
        /// Only drawSezione checks this; the type 198 branch of draw draws the terrain regardless.
        /// </summary>
        [DisplayName("Nascondi terreno"), Description("Nascondi terreno"), Category(catMontaggio), TypeConverter(typeof(edsBooleanConverter))]
        public bool HideTerreno { get { return getVarB("HideTerreno"); } set { setVar("HideTerreno", value); } }
        #endregion

        #region draw
        /// <summary>
        /// Draws on the object's own layer and switches back to the previous one at the end; the
        /// branch depends on the linked element's type, and drawmode picks plan (0) or section
        /// sheet (3).
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject drawobj = component.getDrawObject(mode.view);
            string layerName = this.getLayerName(mode);
            mode.view.addLayer(layerName, csiColor.foreground, 0, true);
            string oldLayer = mode.view.changeLayer(layerName);

            // The territory is always fetched again as object 113/1, so the drawing never depends
            // on a territory left over from an earlier call.
            territorio = (csiTerritorio)component.getObject(113, 1);
            elem = csiObjectLink.getCsiObject(component, Link);
            if (elem == null)
                return;

            // Transport-like elements need a non-negative Progressiva, but type 254 is drawn
            // whatever the progressive.
            if ((this.Progressiva >= 0 && (elem.csiType() == 192 || elem.csiType() == 127 || elem.csiType() == 124 || elem.csiType() == 115)) ||
                elem.csiType() == 254)
            {
                if (!LinkPos.Equals(""))
                    v = Convert.ToInt16(LinkPos);

                csiEMTrasporto elem_emt = (csiEMTrasporto)elem;
                elem_emt.coords = elem.loadCoords(mode.drawmode);
                pto = csiRappresentazioneMultiLinea.getPointByProg(elem_emt, this.Progressiva, false);
                qto = new point3D(pto.x, pto.y, territorio.getZ(pto.x, pto.y, uSdM.m, false));
                // In this branch pto carries the design elevation of the route and qto the
                // terrain, so the two can differ in z.
                pto.z = elem_emt.getQuotaProgettoTracciato(this.Progressiva);
                if (mode.drawmode == 0)
                    drawPianta(mode);
                else if (mode.drawmode == 3)
                    drawSezione(mode);
            }
            // This if is separate from the one above, and its else-if below applies only when this
            // test fails.
            if (this.Progressiva >= 0 && (elem.csiType() == 5026 || elem.csiType() == 171))
            {
                if (!LinkPos.Equals(""))
                    v = Convert.ToInt16(LinkPos);

                csiProduct elem_prf = (csiProduct)elem;
                elem_prf.coords = elem.loadCoords(mode.drawmode);

                pto = csiRappresentazioneMultiLinea.getPointByProg(elem_prf, this.Progressiva, false);
                qto = new point3D(pto.x, pto.y, territorio.getZ(pto.x, pto.y, uSdM.m, false));
                // Products of these types have no design elevation, so pto takes the terrain
                // elevation.
                pto.z = qto.z;

                if (mode.drawmode == 0)
                    drawPianta(mode);
                else if (mode.drawmode == 3)
                    drawSezione(mode);
            }
            else if (elem.csiType() == 198)
            {
                // For type 198 the point comes from the section's own first vertex, and the plan
                // view draws the section's stored polyline.
                csiElementoTracciato elem_et = (csiElementoTracciato)elem;
                pto = new point3D(getX(0), getY(0));
                qto = new point3D(pto.x, pto.y, territorio.getZ(pto.x, pto.y, uSdM.m, false));
                pto.z = qto.z;

                if (mode.drawmode == 0)
                {
                    coords = loadCoords(0);
                    if (coords != null)
                    {
                        mode.view.setTooltip(getTooltip(mode));
                        mode.view.setLink(this.getLink());
                        mode.cadView().polyline3DStart(csiColor.foreground, "", coords.Length);
                        foreach (point3D d in coords)
                            mode.cadView().polyline3DAdd(d.x, d.y, d.z);
                        mode.cadView().polyline3DEnd(false);
                    }
                }
                else if (mode.drawmode == 3)
                {
                    drawTerreno(mode);

                    // The title block is 20 m wide unless a terrain profile exists; e.g. offsets
                    // from -10 to 10 give dX 20.
                    double dX = 20;
                    if (pTerreno != null)
                        dX = pTerreno[pTerreno.Length - 1].x - pTerreno[0].x;
                    drawCartiglio(mode, dX);
                    drawProgetto(mode);
                }
            }
            mode.view.changeLayer(oldLayer);
        }
        /// <summary>
        /// Draws the stored trace in the style's plan colour, or the foreground colour without a
        /// style, and writes the name at the first vertex with height 1.
        /// </summary>
        private void drawPianta(csiDrawMode mode)
        {
            csiColor clr = csiColor.foreground;
            csiStile stl = component.getStile(this.Stile);
            double fH = 1;

            if (stl != null)
            {
                clr = stl.ColoreLineaPianta;
            }

            coords = loadCoords(mode.drawmode);
            if (coords != null)
            {
                mode.cadView().setColor(clr);

                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(this.getLink());
                mode.cadView().polyline3DStart(clr, "", coords.Length);
                foreach (point3D p in coords) mode.cadView().polyline3DAdd(p.x, p.y, p.z);
                mode.cadView().polyline3DEnd(false);
                mode.view.setLink(this.getLink());
                mode.cadView().addText(coords[0].x, coords[0].y, Nome, fH);
                mode.cadView().setColor(csiColor.foreground);
            }
        }
        /// <summary>
        /// The terrain is drawn first because it fills pTerreno, whose span sizes the title block;
        /// the design section, the excavation and the reference blocks follow in that order.
        /// </summary>
        private void drawSezione(csiDrawMode mode)
        {
            if (Larghezza == 0)
                Larghezza = 20;

            if (!HideTerreno)
                drawTerreno(mode);

            double dX = 20;
            if (pTerreno != null)
                dX = pTerreno[pTerreno.Length - 1].x - pTerreno[0].x;

            if (!HideCartiglio)
                drawCartiglio(mode, dX);
            drawProgetto(mode);

            // Elements other than types 192 and 254 are cast to csiEMTIInterrato, and the
            // excavation's upper level is chosen from PosLivelloSuperiore; it stays 0 for any
            // other value.
            if (elem.csiType() != 192 && !(elem.csiType() == 254))
            {
                csiEMTIInterrato elem_inv = (csiEMTIInterrato)elem;
                mode.rif = new csiRifInfo(0, 0, 0, 1, 0);
                if (PosLivelloSuperiore.Equals("Terreno"))
                    mode.rif.z = elem_inv.getQuotaTerreno(LocalProg);
                else if (PosLivelloSuperiore.Equals("Riferimento 1"))
                    mode.rif.z = Rif1_quota;
                else if (PosLivelloSuperiore.Equals("Riferimento 2"))
                    mode.rif.z = Rif2_quota;
                else if (PosLivelloSuperiore.Equals("Riferimento 3"))
                    mode.rif.z = Rif3_quota;

                drawSezioneScavo(mode);
            }

            drawRiferimenti(mode);
        }
        /// <summary>
        /// Draws the terrain in section units as a green polyline with a vertical line from the
        /// datum (y = 0) to each point; with the title block shown, it also writes offsets in row
        /// 1, elevations in row 3 and segment lengths in row 2.
        /// </summary>
        public void drawTerreno(csiDrawMode mode)
        {
            pTerreno = getProfiloTerreno(uSdM_L.m, uSdM_L.m);
            if (pTerreno == null)
                return;
            IEdsCADView view = mode.cadView();
            view.setColor(csiColor.green);
            ((IEdsDrawView)view).setLink(this.csiType(), 1);
            view.polyline3DStart(csiColor.green, "VUOTO", pTerreno.Length);
            for (int i = 1; i <= pTerreno.Length; i++) view.polyline3DAdd(SezX(pTerreno[i - 1].x), SezY(pTerreno[i - 1].y), 0);
            view.polyline3DEnd(false);
            view.setColor(csiColor.foreground);
            for (int i = 1; i <= pTerreno.Length; i++) view.addLine(SezX(pTerreno[i - 1].x), 0, SezX(pTerreno[i - 1].x), SezY(pTerreno[i - 1].y));

            if (!HideCartiglio)
            {
                view.setRotation(90);
                for (int i = 1; i <= pTerreno.Length; i++)
                {
                    // Row k's text sits at -hCrt*k + hCar, e.g. -1.25 for row 1 and -4.25 for row
                    // 3 with the default sizes.
                    view.addText(SezX(pTerreno[i - 1].x), -hCrt * 1 + hCar, pTerreno[i - 1].x.ToString("0.00"), hCar);
                    view.addText(SezX(pTerreno[i - 1].x), -hCrt * 3 + hCar, pTerreno[i - 1].y.ToString("0.00"), hCar);
                    if (i < pTerreno.Length)
                    {
                        view.addLine(SezX(pTerreno[i - 1].x), -hCrt * 2, SezX(pTerreno[i - 1].x), -hCrt * 1);
                        view.addLine(SezX(pTerreno[i].x), -hCrt * 2, SezX(pTerreno[i].x), -hCrt * 1);
                    }
                }
                view.setRotation(0);
                for (int i = 1; i <= pTerreno.Length; i++)
                    if (i < pTerreno.Length)
                        view.addText(SezX((pTerreno[i - 1].x + pTerreno[i].x) / 2), -hCrt * 1.5 - hCar, (pTerreno[i].x - pTerreno[i - 1].x).ToString("0.00"), hCar);
            }
        }
        /// <summary>
        /// Draws the title block below the datum line, centred on the axis; e.g. SezL 20 at Scala
        /// 200 gives xm -5, xp 5 and a rectangle from -10 that is 20 wide.
        /// </summary>
        public void drawCartiglio(csiDrawMode mode, double SezL)
        {
            double xm = -SezX(SezL / 2);
            double xp = SezX(SezL / 2);
            double Lunghezza = SezX(SezL);
            // Objects whose csiType is 576 start the block at the axis and extend it to the right
            // over the full length.
            if (csiType() == 576)
            {
                xm = -SezX(0);
                xp = SezX(SezL);
                Lunghezza = SezX(SezL);
            }
            // HCrt is reset on every call, so the road height of 7.5 does not carry over to other
            // sections.
            HCrt = 6;
            if (getExt().Equals("road")) HCrt = 7.5;

            IEdsCADView view = mode.cadView();
            ((IEdsDrawView)view).setLink(this.csiType(), 1);
            view.addRectangle(csiColor.foreground, "VUOTO", xm - LIniCrt, -HCrt, 2 * LIniCrt + Lunghezza, HCrt, 0);
            view.addLine(xm - LIniCrt, -hCrt * 1, xp + LIniCrt, -hCrt * 1);
            view.addLine(xm - LIniCrt, -hCrt * 2, xp + LIniCrt, -hCrt * 2);
            view.addLine(xm - LIniCrt, -hCrt * 3, xp + LIniCrt, -hCrt * 3);
            if (getExt().Equals("road"))
            {
                view.addLine(xm - LIniCrt, -hCrt * 4, xp + LIniCrt, -hCrt * 4);
                view.addLine(xm - LIniCrt, -hCrt * 5, xp + LIniCrt, -hCrt * 5);
            }

            view.addText(xm - LIniCrt, -hCrt * 1 + hCar, "PROGRESSIVE", hCar);
            view.addText(xm - LIniCrt, -hCrt * 2 + hCar, "DISTANZE", hCar);
            view.addText(xm - LIniCrt, -hCrt * 3 + hCar, "QUOTE TERRENO", hCar);
            view.addText(xm - LIniCrt, -hCrt * 4 + hCar, "QUOTE PROGETTO", hCar);
            if (getExt().Equals("road"))
                view.addText(xm - LIniCrt, -hCrt * 5 + hCar, "QUOTE FONDO PROGETTO", hCar);


            // Header lines sit above the datum at odd multiples of hCar; the areas are
            // right-justified at the right edge, and justification is reset to default afterwards.
            string txt = "";
            view.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
            txt = "FONDAMENTALE " + Fondamentale.ToString("0.00");
            view.addText(xm - LIniCrt, hCar * 1, txt, hCar);
            txt = "SCALA 1/" + Scala.ToString("#.##");
            view.addText(xm - LIniCrt, hCar * 3, txt, hCar);
            view.addText(xm - LIniCrt, hCar * 5, "PROGRESSIVA: " + ExtConvert.ToString(this.Progressiva), hCar);
            view.addText(xm - LIniCrt, hCar * 7, "SEZIONE: " + this.Nome, hCar);

            view.setTextJustify(HTextJustifyStyle.right, VTextJustifyStyle.def);
            view.addText(xp + LIniCrt, hCar * 3 + hCar, "AREA SCAVO: " + ExtConvert.ToString(this.AreaScavo), hCar);
            view.addText(xp + LIniCrt, hCar * 1 + hCar, "AREA RIPORTO: " + ExtConvert.ToString(this.AreaRiporto), hCar);
            view.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
        }
        /// <summary>
        /// Lets the element draw its own design section, passing the child transform, LocalProg,
        /// the design elevation and the terrain profile, then writes the returned point elevations
        /// as a title-block row.
        /// </summary>
        public void drawProgetto(csiDrawMode mode)
        {
            point3D[] pts = null;
            double quota_prg = 0;

            if (elem.csiType() == 192 || elem.csiType() == 127 || elem.csiType() == 254 || elem.csiType() == 124 ||
                elem.csiType() == 115)
            {
                csiEMTrasporto elem_emt = (csiEMTrasporto)elem;
                csiRifInfo child_rif = getChildRif();
                // The element gets a reference to this section before drawing, so its drawSezione
                // can reach this section.
                elem_emt.sezioneTracciato = this;
                pts = elem_emt.drawSezione(mode, child_rif, LocalProg, elem_emt.getQuotaProgettoTracciato(LocalProg), pTerreno, SezioneTipo);
            }
            else if (elem.csiType() == 198)
            {
                // For type 198 the transport element is looked up by name, and its elevation comes
                // from the altimetric element; quota_prg stays 0 in the other branch.
                int eltype = csiElementoTracciato.getElementoType(component);
                csiEMTrasporto elem_EMT = (csiEMTrasporto)component.getElementoByLinkName(new int[] { eltype }, ((csiElementoTracciato)elem).Elemento);
                if (elem_EMT != null)
                {
                    quota_prg = csiElementoTracciatoAltimetrico.getQuotaProgetto(component, ((csiElementoTracciato)elem).Elemento, this.LocalProg);
                    pts = elem_EMT.drawSezione(mode, getChildRif(), LocalProg, quota_prg, pTerreno, SezioneTipo);
                }
            }
            if (pts != null && !HideCartiglio)
            {
                IEdsCADView view = mode.cadView();
                // Design elevations go in row 4, or row 5 for road, where row 4 gets quota_prg
                // written at pts[4], so road sections need at least five returned points.
                int rig = 4;
                if (getExt().Equals("road")) rig = 5;
                view.setRotation(90);
                for (int i = 1; i <= pts.Length; i++)
                    view.addText(SezX(pts[i - 1].x), -hCrt * rig + hCar, pts[i - 1].y.ToString("0.00"), hCar);

                if (getExt().Equals("road"))
                    view.addText(SezX(pts[4].x), -hCrt * 4 + hCar, (quota_prg).ToString("0.00"), hCar);

                view.setRotation(0);
            }
        }
        /// <summary>
        /// Draws the trench of a buried element: the bottom line, one horizontal line per layer
        /// widened by the side slope, and the two side walls.
        /// </summary>
        public void drawSezioneScavo(csiDrawMode mode)
        {
            csiEMTIInterrato elem_inv = (csiEMTIInterrato)elem;
            if (_sezScavo == null && elem_inv != null)
            {
                // At LocalProg 0 the first vertex's excavation section is used; otherwise the
                // nearer of the two vertices around LocalProg is used, e.g. prog1 40, prog2 60 and
                // LocalProg 52 pick v2.
                if (Math.Round(LocalProg, 2) == 0)
                    _sezScavo = elem_inv.getSezioneScavo(1);
                else
                {
                    int v1 = csiRappresentazioneMultiLinea.getPreviousVertexByProg(elem_inv, LocalProg, false);
                    if (v1 > 0 && v1 < csiRappresentazioneMultiLinea.getNumVertex(elem_inv))
                    {
                        int v2 = v1 + 1;
                        double prog1 = csiRappresentazioneMultiLinea.getProg(elem_inv, v1, false);
                        double prog2 = csiRappresentazioneMultiLinea.getProg(elem_inv, v2, false);
                        if (Math.Abs(LocalProg - prog1) < Math.Abs(LocalProg - prog2))
                            v = v1;
                        else
                            v = v2;

                        _sezScavo = elem_inv.getSezioneScavo(v);
                    }

                }
            }

            if (_sezScavo != null)
            {

                if (elem_inv.TipologiaScavo == null)
                    return;
                csiTipologia TipScavo = elem_inv.getTipologia();
                double zTerreno = 0;
                if (mode.rif != null)
                    zTerreno = mode.rif.z;
                else
                    zTerreno = elem_inv.getQuotaTerreno(LocalProg);
                double zProgetto = elem_inv.getQuotaProgetto(LocalProg);
                double BasePosa = TipScavo.Forma2D.getAltezza(uSdM_L.m);
                double Spessore = TipScavo.Forma2D.getSpessore(uSdM_L.m);
                double distSez = 0;

                double H = 0;
                // The pipe height H depends on the shape: BasePosa for circular and ovoid shapes,
                // plus twice the thickness for box shapes, plus one thickness for rectangular and
                // trapezoidal shapes.
                if (TipScavo.Forma2D.Tipo.StartsWith("Circolare") || TipScavo.Forma2D.Tipo.StartsWith("Ovoidale"))
                    H = BasePosa;
                else if (TipScavo.Forma2D.Tipo.StartsWith("Scatolare"))
                    H = BasePosa + 2 * Spessore;
                else if (TipScavo.Forma2D.Tipo.StartsWith("Rettangolare"))
                    H = BasePosa + Spessore;
                else if (elem_inv.getTipologia().Forma2D.Tipo.StartsWith("Trapezia"))
                    H = BasePosa + Spessore;
                double zIntradosso = 0, zEstradosso = 0;
                double zFilo = 0;
                // With distSez 0, the top of the pipe (zFilo) is the design elevation for both the
                // "fgn" and "acq" extensions; for other extensions the three elevations stay 0.
                if (getExt().Equals("fgn"))
                {
                    zFilo = zProgetto - distSez;
                    zIntradosso = zFilo - H;
                    zEstradosso = zIntradosso + Spessore;
                }
                else if (getExt().Equals("acq"))
                {
                    zFilo = zProgetto - distSez;
                    zIntradosso = zFilo - H;
                    zEstradosso = zIntradosso + Spessore;
                }
                IEdsCADView view = mode.cadView();
                // Depth from the upper level to the top of the pipe, in cm; drawing stops when the
                // top of the pipe is more than 0.5 cm above the upper level.
                double dist = (zTerreno - zFilo) * 100;
                if (dist < -0.5) return;

                csiTipo tip = component.getTipo("Sezioni scavo", elem_inv.TipologiaScavo);
                if (tip == null) return;
                // Parameters of the excavation type: Bo is the bottom width in cm, beta the wall
                // angle in degrees, and the layer thicknesses are in cm.
                double sz_b = tip.getParameter("Bo");
                double beta = tip.getParameter("beta");
                double sz_usura = tip.getParameter("sp_usura");
                double sz_binder = tip.getParameter("sp_binder");
                double sz_base = tip.getParameter("sp_base");
                double sz_misto = tip.getParameter("sp_misto");
                double sz_fondaz = tip.getParameter("sp_fondazione");
                double sz_tubazin = tip.getParameter("sp_ricoprimento");
                double sz_letto = tip.getParameter("sp_posa");
                double spessore_ric = sz_tubazin + sz_fondaz + sz_misto + sz_base + sz_binder + sz_usura;
                // Backfill is the depth left after the cover and paving layers; e.g. a depth of
                // 150 cm with 60 cm of layers gives 90 cm.
                double riempimento = (zTerreno - zFilo) * 100 - spessore_ric;
                // Full wall height in cm: bedding plus pipe plus depth, so the walls run from
                // z_fondo up to the upper level when zIntradosso = zFilo - H.
                double sz_posa = sz_letto + H * 100 + riempimento + spessore_ric;
                double sz_h = sz_posa * Math.Tan((beta * Math.PI) / 180.0);
                double distSezioneCurr = 0;
                double curr = 0;
                double z_fondo = zIntradosso - sz_letto / 100;
                double prevSezio = z_fondo;
                curr = prevSezio;

                // From here on, width and wall offset are in metres.
                double measure = sz_b / 100;
                sz_h = sz_h / 100;

                // Each layer line is drawn at the running height curr and extends beyond the
                // bottom width on each side by (curr - z_fondo)*tan(beta); with beta 0 every line
                // is Bo/100 wide.
                if (sz_letto > 0)
                {
                    curr = curr + sz_letto / 100;
                    distSezioneCurr = (curr - prevSezio) * Math.Tan((beta * Math.PI) / 180.0);
                    view.setTooltip("Strato di posa " + sz_letto.ToString("#") + "cm");
                    view.addLine(SezX(-measure / 2 - distSezioneCurr), SezY(curr), SezX(-measure / 2 + measure + distSezioneCurr), SezY(curr));
                }

                // The pipe layer is always drawn; the other layers are drawn only when their
                // thickness is positive, stacked upward in a fixed order.
                curr = curr + H;
                distSezioneCurr = (curr - prevSezio) * Math.Tan((beta * Math.PI) / 180.0);
                view.setTooltip("Filo superiore progetto");
                view.addLine(SezX(-measure / 2 - distSezioneCurr), SezY(curr), SezX(-measure / 2 + measure + distSezioneCurr), SezY(curr));
                if (sz_tubazin > 0)
                {
                    curr = curr + sz_tubazin / 100;
                    distSezioneCurr = (curr - prevSezio) * Math.Tan((beta * Math.PI) / 180.0);
                    view.setTooltip("Strato di ricoprimento " + sz_tubazin.ToString("#") + "cm");
                    view.addLine(SezX(-measure / 2 - distSezioneCurr), SezY(curr), SezX(-measure / 2 + measure + distSezioneCurr), SezY(curr));
                }

                if (riempimento > 0)
                {

                    curr = curr + riempimento / 100;
                    distSezioneCurr = (curr - prevSezio) * Math.Tan((beta * Math.PI) / 180.0);
                    view.setTooltip("Strato di rinterro " + riempimento.ToString("#") + "cm");
                    view.addLine(SezX(-measure / 2 - distSezioneCurr), SezY(curr), SezX(-measure / 2 + measure + distSezioneCurr), SezY(curr));
                }
                if (sz_fondaz > 0)
                {
                    curr = curr + sz_fondaz / 100;
                    distSezioneCurr = (curr - prevSezio) * Math.Tan((beta * Math.PI) / 180.0);
                    view.setTooltip("Strato di fondazione " + sz_fondaz.ToString("#") + "cm");
                    view.addLine(SezX(-measure / 2 - distSezioneCurr), SezY(curr), SezX(-measure / 2 + measure + distSezioneCurr), SezY(curr));
                }
                if (sz_misto > 0)
                {
                    curr = curr + sz_misto / 100;
                    distSezioneCurr = (curr - prevSezio) * Math.Tan((beta * Math.PI) / 180.0);
                    view.setTooltip("Strato di misto " + sz_misto.ToString("#") + "cm");
                    view.addLine(SezX(-measure / 2 - distSezioneCurr), SezY(curr), SezX(-measure / 2 + measure + distSezioneCurr), SezY(curr));
                }
                if (sz_base > 0)
                {
                    curr = curr + sz_base / 100;
                    distSezioneCurr = (curr - prevSezio) * Math.Tan((beta * Math.PI) / 180.0);
                    view.setTooltip("Strato di base " + sz_base.ToString("#") + "cm");
                    view.addLine(SezX(-measure / 2 - distSezioneCurr), SezY(curr), SezX(-measure / 2 + measure + distSezioneCurr), SezY(curr));
                }
                if (sz_binder > 0)
                {
                    curr = curr + sz_binder / 100;
                    distSezioneCurr = (curr - prevSezio) * Math.Tan((beta * Math.PI) / 180.0);
                    view.setTooltip("Strato di binder " + sz_binder.ToString("#") + "cm");
                    view.addLine(SezX(-measure / 2 - distSezioneCurr), SezY(curr), SezX(-measure / 2 + measure + distSezioneCurr), SezY(curr));
                }
                if (sz_usura > 0)
                {
                    curr = curr + sz_usura / 100;
                    distSezioneCurr = (curr - prevSezio) * Math.Tan((beta * Math.PI) / 180.0);
                    view.setTooltip("Strato di usura " + sz_usura.ToString("#") + "cm");
                    view.addLine(SezX(-measure / 2 - distSezioneCurr), SezY(curr), SezX(-measure / 2 + measure + distSezioneCurr), SezY(curr));
                }
                // The bottom and walls are drawn from the left bottom corner at -Bo/200 and linked
                // to the buried element, not to this section.
                distSezioneCurr = -measure / 2;
                curr = z_fondo;

                ((IEdsDrawView)view).setLink(elem_inv.csiType(), elem_inv.ID);

                view.setTooltip("Fondo scavo a quota: " + curr.ToString("#.00"));
                view.addLine(SezX(distSezioneCurr), SezY(curr), SezX(distSezioneCurr + measure), SezY(curr));

                ((IEdsDrawView)view).setLink(elem_inv.csiType(), elem_inv.ID);
                view.setTooltip("Tipo scavo: " + elem_inv.TipologiaScavo);
                // Each wall rises sz_posa/100 m and moves outward by sz_h; e.g. beta 45° makes the
                // outward offset equal to the rise.
                view.addLine(SezX(distSezioneCurr), SezY(curr), SezX(distSezioneCurr - sz_h), SezY(curr + sz_posa / 100));

                ((IEdsDrawView)view).setLink(elem_inv.csiType(), elem_inv.ID);
                view.setTooltip("Tipo scavo: " + elem_inv.TipologiaScavo);
                view.addLine(SezX(distSezioneCurr + measure), SezY(curr), SezX(distSezioneCurr + measure + sz_h), SezY(curr + sz_posa / 100));
            }

        }
        /// <summary>
        /// For each reference whose style is set and known, inserts the style's section block at
        /// (scostamento, quota) in section units, scaled by SezX(1), which is 0.5 at Scala 200.
        /// </summary>
        public void drawRiferimenti(csiDrawMode mode)
        {
            IEdsCADView view = mode.cadView();
            if (!Rif1_stile.Equals("") && !Rif1_stile.Equals("(non assegnato)"))
            {
                csiStile st = component.getStile(Rif1_stile);
                if (st != null)
                {
                    // The style's block name is prefixed with the component's blocks path before
                    // the empty-name check.
                    string blockname = component.getBlocksPath() + st.BloccoSezione;
                    if (!blockname.Equals(""))
                    {
                        view.setTooltip(Rif1_stile);
                        view.addBlock3d(SezX(Rif1_scostamento), SezY(Rif1_quota), 0, blockname, SezX(1), SezX(1), 0, "", false);
                    }
                }
            }

            if (!Rif2_stile.Equals("") && !Rif2_stile.Equals("(non assegnato)"))
            {
                csiStile st = component.getStile(Rif2_stile);
                if (st != null)
                {
                    string blockname = component.getBlocksPath() + st.BloccoSezione;
                    if (!blockname.Equals(""))
                    {
                        view.setTooltip(Rif2_stile);
                        view.addBlock3d(SezX(Rif2_scostamento), SezY(Rif2_quota), 0, blockname, SezX(1), SezX(1), 0, "", false);
                    }
                }
            }

            if (!Rif3_stile.Equals("") && !Rif3_stile.Equals("(non assegnato)"))
            {
                csiStile st = component.getStile(Rif3_stile);
                if (st != null)
                {
                    string blockname = component.getBlocksPath() + st.BloccoSezione;
                    if (!blockname.Equals(""))
                    {
                        view.setTooltip(Rif3_stile);
                        view.addBlock3d(SezX(Rif3_scostamento), SezY(Rif3_quota), 0, blockname, SezX(1), SezX(1), 0, "", false);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// When a shared profile is set, the next section is the one on LinkET at the profile's
        /// next pic after LocalProg; otherwise the base order applies.
        /// </summary>
        public override csiObject getNext()
        {
            if (profilo != null)
            {
                csiProfilo.dataPic pic = profilo.getNextPic(LocalProg);
                if (pic != null)
                {
                    csiSezioneTracciato s = find(component, LinkET, pic.Progressiva);
                    if (s != null)
                        return s;
                }
            }
            return base.getNext();
        }
        /// <summary>
        /// Mirror of getNext, using the profile's previous pic.
        /// </summary>
        public override csiObject getPrevious()
        {
            if (profilo != null)
            {
                csiProfilo.dataPic pic = profilo.getPreviousPic(LocalProg);
                if (pic != null)
                {
                    csiSezioneTracciato s = find(component, LinkET, pic.Progressiva);
                    if (s != null)
                        return s;
                }
            }
            return base.getPrevious();
        }
        /// <summary>
        /// With at most one section of this type, it moves that single object to the profile's
        /// first pic by setting Progressiva instead of looking for another section.
        /// </summary>
        public override csiObject getFirst()
        {
            if (profilo != null && component.getDataCount(csiType()) <= 1)
            {
                csiProfilo.dataPic pic = profilo.getFirstPic(LocalProg);
                if (pic != null)
                {
                    csiSezioneTracciato s = (csiSezioneTracciato)component.getObject(484, 1);
                    if (!object.Equals(s, null))
                    {
                        s.Progressiva = pic.Progressiva;
                        return s;

                    }
                }
            }
            return base.getFirst();
        }
        /// <summary>
        /// Mirror of getFirst: the single section is moved to the profile's last pic.
        /// </summary>
        public override csiObject getLast()
        {
            if (profilo != null && component.getDataCount(csiType()) <= 1)
            {
                csiProfilo.dataPic pic = profilo.getLastPic(LocalProg);
                if (pic != null)
                {
                    csiSezioneTracciato s = (csiSezioneTracciato)component.getObject(484, 1);
                    if (!object.Equals(s, null))
                    {
                        s.Progressiva = pic.Progressiva;
                        return s;
                    }
                }
            }
            return base.getLast();
        }
    }
}
