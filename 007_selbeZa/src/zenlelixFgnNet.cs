/*
 * Drives a sewer network model inside the host framework. It registers the sewer object types and
 * answers framework hooks such as tree nodes, pick lists, export menus and old-file conversion. It
 * also runs design tools over the collector, manhole and catchment objects. The hydraulic
 * calculation copies collectors into an FgnNet network as nodes, sections and segments, runs it,
 * and writes flows, times and checks back onto each collector. A second path turns the same
 * objects into a SWMM model, writes the .inp file, can launch swmm5 and reloads its output as
 * simulation data; a reverse path rebuilds objects from an .inp file. Fields such as territorio,
 * collettori, pozzetti, swmm and SWMMoptions are filled by an entry method (makeModelSWMM,
 * ExportToDefNet, checkProgetto) before the helpers that read them run.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace selbeZa
{
    /// <summary>
    /// Component for sewer networks. The framework calls its overrides for registration, loading,
    /// tree building, export menus and calculation, and the public tool methods that return message
    /// lists run the design steps.
    /// </summary>
    public class zenlelixFgnNet : zenlelixComponent
    {
        /// <summary>
        /// Action code handled in ExecuteAction, where it runs check() on the network topology and
        /// data; any other unknown code goes to the base class.
        /// </summary>
        const int ACT_CHECKRETE = 2001;
        /// <summary>
        /// Options passed to makeModelSWMM; may be null. makeOptionsSWMM reads "DurataSym" and
        /// makeModelRainGageSWMM reads "tp", "dp" and "formap" from it.
        /// </summary>
        Dictionary<string, string> SWMMoptions;
        /// <summary>
        /// Terrain object used for ground elevations; several entry methods reload it before use,
        /// so the cached value is only trusted right after such a call.
        /// </summary>
        zenlelixTerritorio territorio = null;
        /// <summary>
        /// Main sewer record, set by checkModel, importStandardFiles and checkProgetto.
        /// </summary>
        zenlelixFognatura fognatura = null;
        /// <summary>
        /// Design-parameters record, filled by checkProgetto; the design tools call checkProgetto
        /// first and stop if it returns false.
        /// </summary>
        zenlelixProgettoReteFognatura progetto = null;
        /// <summary>
        /// SWMM model under construction. makeModelSWMM creates it and returns the same instance,
        /// and every make*SWMM helper writes into it, so they only work after that call has
        /// assigned it.
        /// </summary>
        SWMM swmm = null;
        /// <summary>
        /// Rain stations, assigned in ExportToDefNet. While it is null, makeModelSubcatchmentSWMM
        /// falls back to a single gauge built from the rain law.
        /// </summary>
        zenlelixObject[] stazioni = null;
        /// <summary>
        /// Catchment areas read by makeModelSubcatchmentSWMM, loaded in makeModelSWMM.
        /// </summary>
        zenlelixObject[] areeColanti = null;
        /// <summary>
        /// Collectors cached by makeModelSWMM and ExportToDefNet for the SWMM and outflow-network
        /// builders.
        /// </summary>
        zenlelixObject[] collettori = null;
        /// <summary>
        /// Manholes cached for makeModelOutfall and the outflow-network export.
        /// </summary>
        zenlelixObject[] pozzetti = null;
        /// <summary>
        /// Rain law loaded by makeModelRainGageSWMM when the gauge name is "LeggePioggia".
        /// </summary>
        zenlelixLeggePioggia lp = null;
        /// <summary>
        /// Sewer record set by fill when a SWMM file is imported.
        /// </summary>
        zenlelixFognatura rete = null;
        /// <summary>
        /// Calculation settings, loaded by makeModelSWMM and ExportToDefNet; makeRDTratti reads
        /// Formula and Precisione from it, so it must be set before that call.
        /// </summary>
        zenlelixCalcoloReteFognatura calcOptions = null;

        /// <summary>
        /// Passes the file path and an empty second argument to the base component.
        /// </summary>
        public zenlelixFgnNet(string path) : base(path, "") { }
        public override int getRootImage()
        {
            return 177;
        }
        public override string getVersion()
        {
            return "1.0.1";
        }
        public override string getInfo()
        {
            return "Fognatura";
        }
        public override int getCodeApp()
        {
            return 2;
        }
        public override string getDriverName()
        {
            return "FgnNet";
        }
        /// <summary>
        /// Builds the project template list shown to the user: five names, each with the same
        /// description text. Dictionary.Add would throw if a name were repeated, so every key must
        /// stay distinct.
        /// </summary>
        public override Dictionary<string, string> getProjectTemplate()
        {
            Dictionary<string, string> templates = new Dictionary<string, string>();
            templates.Add("Schematico", "Rete schematica con inserimento manuale di lunghezze e pendenze dei collettori. Senza riferimenti a cartografia e senza gestione della altimetria");
            templates.Add("Geometrico", "Rete schematica con inserimento manuale di lunghezze e pendenze dei collettori. Senza riferimenti a cartografia e senza gestione della altimetria");
            templates.Add("Geometrico con cartografia", "Rete schematica con inserimento manuale di lunghezze e pendenze dei collettori. Senza riferimenti a cartografia e senza gestione della altimetria");
            templates.Add("Geometrico con cartografia ed altimetria", "Rete schematica con inserimento manuale di lunghezze e pendenze dei collettori. Senza riferimenti a cartografia e senza gestione della altimetria");
            templates.Add("Geometrico a partire da mappa", "Rete schematica con inserimento manuale di lunghezze e pendenze dei collettori. Senza riferimenti a cartografia e senza gestione della altimetria");
            return templates;
        }
        /// <summary>
        /// Opens the wizard for the terrain first and then for the main sewer record; each step is
        /// skipped when its object is missing.
        /// </summary>
        public override void startWorkflow()
        {
            zenlelixObject terr = getTerritorio();
            zenlelixObject fgn = getObject((int)zenlelixDataSetType.Fognatura, 1);
            if (terr != null)
                zenlelixActionCommand.ShowWizard(this, this, terr.zenlelixType(), terr.ID);
            if (fgn != null)
                zenlelixActionCommand.ShowWizard(this, this, fgn.zenlelixType(), fgn.ID);
        }
        /// <summary>
        /// Runs base loading first so the data set exists, then makes sure each singleton record
        /// type has exactly what checkSingleObj requires.
        /// </summary>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj((int)zenlelixDataSetType.Fognatura);
            checkSingleObj((int)zenlelixDataSetType.ges_GeneraFognatura);
            checkSingleObj((int)zenlelixDataSetType.ges_LeggePioggia);
            checkSingleObj((int)zenlelixDataSetType.ges_CalcoloReteFognatura);
            checkSingleObj((int)zenlelixDataSetType.ges_ProgettoReteFognatura);
            // When a collector object is returned, its type, slope, runoff coefficient, Wp and tr
            // get fixed starting values and it is passed to setDefaultObject, so later collectors
            // start from these numbers.
            zenlelixCollettoreScarico cs = (zenlelixCollettoreScarico)getObject((int)zenlelixDataSetType.fgn_CollettoreScarico);
            if (!object.Equals(cs, null))
            {
                cs.Tipologia = "collettore.default";
                cs.pendenza = .5;
                cs.Phi = 1;
                cs.Wp = 30;
                cs.tr = 5;
                setDefaultObject(cs);
            }
            // Selects the first sewer record as current, then clears the modified flag so that
            // creating the singleton records during load does not mark the document as changed.
            setCurrentObject((int)zenlelixDataSetType.Fognatura, 1);
            setModified(false);
        }
        /// <summary>
        /// The main object is always the sewer record with index 1.
        /// </summary>
        public override zenlelixObject getMainObject()
        {
            return getObject((int)zenlelixDataSetType.Fognatura, 1);
        }
        public zenlelixFognatura getFognatura()
        {
            return (zenlelixFognatura)getObject((int)zenlelixDataSetType.Fognatura, 1);
        }
        public zenlelixCalcoloReteFognatura getCalcoloReteFognatura()
        {
            return (zenlelixCalcoloReteFognatura)getObject((int)zenlelixDataSetType.ges_CalcoloReteFognatura, 1);
        }
        /// <summary>
        /// Reads the name from the main object; the sewer record must exist, because the cast
        /// result is used without a null test.
        /// </summary>
        public string getNomeFognatura()
        {
            zenlelixFognatura fgn;
            fgn = (zenlelixFognatura)getMainObject();
            return fgn.Nome;
        }
        /// <summary>
        /// Copies shared types for collectors, manholes and topographic points through the
        /// single-type overload.
        /// </summary>
        public override void copyTipologieCondivise()
        {
            copyTipologieCondivise((int)zenlelixDataSetType.fgn_CollettoreScarico);
            copyTipologieCondivise((int)zenlelixDataSetType.fgn_PozzettoFogna);
            copyTipologieCondivise((int)zenlelixDataSetType.ext_PuntoTopografico);
        }
        /// <summary>
        /// Returns 18 network statistics. Slots: 0 total length, 1 total Ac, 2 and 3 slope
        /// extremes, 4 manholes, 5 manholes with a drop, 6 collectors, 7 pumps, 8 overflows, 9
        /// area-weighted Phi, 10 total drop, 11 users, 12 sum of length times h/100, 13 largest Qo,
        /// 14 points, 15 catchments, 16 impervious areas, 17 profiles. bEsploraDati picks the
        /// source: all records, or only the linked objects listed in the explore selection.
        /// </summary>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            double[] stats = new double[18];
            zenlelixObject[] els = null;

            // Whole-model mode counts every record of each type directly.
            if (!bEsploraDati)
            {
                els = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
                if (!object.Equals(els, null))
                {
                    foreach (zenlelixCollettoreScarico el in els)
                    {
                        // Slot 9 gathers Ac times Phi and is divided by slot 1 at the end. For
                        // example, Ac 100 with Phi 0.5 and Ac 300 with Phi 0.9 give 50 + 270 =
                        // 320, and 320 / 400 = 0.8.
                        stats[6]++;
                        stats[0] += el.Lunghezza;
                        stats[1] += el.Ac;
                        stats[9] += el.Ac * el.Phi;
                        stats[11] += el.Utenze;
                        // Any exception while adding length times h is swallowed, so the collector
                        // still counts in the other slots.
                        try
                        {
                            stats[12] += el.Lunghezza * el.h / 100;
                        }
                        catch { }
                        // Slots 2 and 3 are compared against their running values, which start at
                        // zero.
                        if (el.pendenza < stats[2]) stats[2] = el.pendenza;
                        if (el.pendenza > stats[3]) stats[3] = el.pendenza;
                        if (el.Qo > stats[13]) stats[13] = el.Qo;
                    }
                }

                els = getObjects((int)zenlelixDataSetType.fgn_PozzettoFogna);
                if (!object.Equals(els, null))
                {
                    foreach (zenlelixPozzettoFogna el in els)
                    {
                        stats[4]++;
                        // Only manholes with a non-zero drop (Salto) add to slots 5 and 10; slot 4
                        // counts all of them.
                        if (el.Salto != 0)
                        {
                            stats[5]++;
                            stats[10] += el.Salto;
                        }
                    }
                }

                // Pumps, overflows, points, catchments and impervious areas only need record
                // counts, not the objects.
                stats[7] = getDataCount((int)zenlelixDataSetType.fgn_Pompa);
                stats[8] = getDataCount((int)zenlelixDataSetType.fgn_Scaricatore);
                stats[14] = getDataCount((int)zenlelixDataSetType.ext_PuntoTopografico);
                stats[15] = getDataCount((int)zenlelixDataSetType.fgn_AreaColante);
                stats[16] = getDataCount((int)zenlelixDataSetType.fgn_AreaImpermeabile);

                els = getObjects((int)zenlelixDataSetType.ext_Profilo);
                if (!object.Equals(els, null))
                {
                    foreach (zenlelixObject el in els)
                    {
                        // Profiles whose name starts with an underscore are left out of slot 17.
                        if (el.getVarS("Nome")[0] == '_')
                            continue;
                        stats[17]++;
                    }
                }
            }
            else
            {
                // Explore mode reads selection records of type ext_Oggetto filtered by
                // TipoElemento and resolves each Link to the real element.
                els = getObjects((int)zenlelixDataSetType.ext_Oggetto, "TipoElemento", "CollettoreScarico");
                if (!object.Equals(els, null))
                {
                    // Slot 6 takes the number of selection records, even those whose link does not
                    // resolve; unresolved links are then skipped for the other sums.
                    stats[6] = els.Length;
                    foreach (zenlelixProduct el0 in els)
                    {
                        zenlelixCollettoreScarico el = (zenlelixCollettoreScarico)zenlelixObjectLink.getZenlelixObject(this, el0.Link);
                        if (object.Equals(el, null)) continue;
                        stats[0] += el.Lunghezza;
                        stats[1] += el.Ac;
                        stats[9] += el.Ac * el.Phi;
                        stats[11] += el.Utenze;
                        try
                        {
                            stats[12] += el.Lunghezza * el.h / 100;
                        }
                        catch { }
                        if (el.pendenza < stats[2]) stats[2] = el.pendenza;
                        if (el.pendenza > stats[3]) stats[3] = el.pendenza;
                        if (el.Qo > stats[13]) stats[13] = el.Qo;
                    }
                }

                els = getObjects((int)zenlelixDataSetType.ext_Oggetto, "TipoElemento", "PozzettoFogna");
                if (!object.Equals(els, null))
                {
                    foreach (zenlelixProduct el0 in els)
                    {
                        zenlelixPozzettoFogna el = (zenlelixPozzettoFogna)zenlelixObjectLink.getZenlelixObject(this, el0.Link);
                        if (object.Equals(el, null)) continue;
                        stats[4]++;
                        if (el.Salto != 0)
                        {
                            stats[5]++;
                            stats[10] += el.Salto;
                        }
                    }
                }

                // In explore mode the remaining slots are the sizes of the filtered selections;
                // slot 16 counts "AreaConsumo" entries.
                els = getObjects((int)zenlelixDataSetType.ext_Oggetto, "TipoElemento", "Pompa");
                if (els != null) stats[7] = els.Length;

                els = getObjects((int)zenlelixDataSetType.ext_Oggetto, "TipoElemento", "Scaricatore");
                if (els != null) stats[8] = els.Length;

                els = getObjects((int)zenlelixDataSetType.ext_Oggetto, "TipoElemento", "PuntoTopografico");
                if (els != null) stats[14] = els.Length;

                els = getObjects((int)zenlelixDataSetType.ext_Oggetto, "TipoElemento", "AreaColante");
                if (els != null) stats[15] = els.Length;

                els = getObjects((int)zenlelixDataSetType.ext_Oggetto, "TipoElemento", "AreaConsumo");
                if (els != null) stats[16] = els.Length;
            }
            // The sum in slot 9 becomes a weighted mean only when there is positive area; with
            // zero area the raw sum, which is then zero, is left as is.
            if (stats[1] > 0) stats[9] /= stats[1];
            return stats;
        }
        public override int getSimulationType()
        {
            return 184;
        }
        public override zenlelixSimulazione getSimulObject()
        {
            return null;
        }
        /// <summary>
        /// Decides whether a tree node is shown, depending on the running product variant (isSS or
        /// isEI) and on feature flags. Nodes not rejected here are passed on to the base rule,
        /// except "Sottoreti", whose answer comes straight from the sewer record.
        /// </summary>
        public override bool canAddNode(zenlelixDataNode node)
        {
            if (zenlelixTaskManager.isSS())
            {
                // Both flags are read once per call and default to false.
                bool bFogne = zenlelixActionCommand.CheckFlag(this, this, "Fogne", false);
                bool bProfiliFogne = zenlelixActionCommand.CheckFlag(this, this, "Profili fognatura", false);
                // Profile, LandXML, profile-section and image nodes need the profile flag.
                if ((node.ot_type == (int)zenlelixDataSetType.ext_Profilo ||
                    node.ot_type == (int)zenlelixDataSetType.url_LandXML ||
                    node.ot_type == (int)zenlelixDataSetType.ext_TrattoProfilo ||
                    node.ot_type == (int)zenlelixDataSetType.url_ImageURL) && !bProfiliFogne) return false;
                if (node.caption.Contains("Movimenti di terra") && !bProfiliFogne) return false;
                if (node.caption.Contains("Relazione") && !bFogne) return false;
                // The user guide node is kept, but when only the profile feature is on it is
                // pointed at the profile guide page by changing node.filename before the base
                // check.
                if (node.caption.Equals("Guida all'uso"))
                {
                    if (bProfiliFogne && !bFogne)
                        node.filename = "indexProfiliFognatura";
                }
            }
            else if (zenlelixTaskManager.isEI())
            {
                // The model extension decides whether CAD nodes appear: they need "dtm" in it.
                string model = getModelExt();
                bool bFlagFogne = zenlelixActionCommand.CheckFlag(this, this, "FGN.7", false);
                // Catchment, impervious-area and Itinero nodes need the FGN.7 flag checked through
                // CheckFlag.
                if ((node.ot_type == (int)zenlelixDataSetType.fgn_AreaColante
                    || node.ot_type == (int)zenlelixDataSetType.fgn_AreaImpermeabile
                    || node.ot_type == (int)zenlelixDataSetType.Itinero) && !bFlagFogne) return false;
                if (node.ot_type == (int)zenlelixDataSetType.gis_TemporaleRif && !app.getFlag("FGN.15")) return false;
                if (node.ot_type == (int)zenlelixDataSetType.ext_Autocad && !model.Contains("dtm")) return false;
                if ((node.ot_type == (int)zenlelixDataSetType.ext_Profilo ||
                    node.ot_type == (int)zenlelixDataSetType.url_LandXML ||
                    node.ot_type == (int)zenlelixDataSetType.ext_TrattoProfilo ||
                    node.ot_type == (int)zenlelixDataSetType.url_ImageURL
                    ) && !app.getFlag("FGN.6")) return false;
                if (node.ot_type == (int)zenlelixDataSetType.ext_RilievoFGN && !zenlelixActionCommand.CheckFlag(this, this, "statica", false)) return false;
                // Terrain profile nodes need FGN.5 in addition to the FGN.6 check above.
                if (node.ot_type == (int)zenlelixDataSetType.ext_Profilo && node.caption.Contains("terreno") && !app.getFlag("FGN.5")) return false;
                if (node.caption.Contains("Movimenti di terra") && !app.getFlag("FGN.6")) return false;
                // Caption tests here are exact matches, while "Movimenti di terra" above matches
                // any caption that contains it.
                if (node.caption.Equals("Relazione") && !app.getFlag("FGN.2")) return false;
                if (node.caption.Equals("Relazione legge di pioggia") && !app.getFlag("FGN.15")) return false;
                if (node.caption.Equals("Tavole grafiche") && !app.getFlag("FGN.8")) return false;
                // Sub-network nodes follow the sottoreti setting of the sewer record and are
                // hidden when that record is missing.
                if (node.caption.Equals("Sottoreti"))
                {
                    zenlelixFognatura fgn = (zenlelixFognatura)getMainObject();
                    if (fgn != null) return fgn.sottoreti;
                    return false;
                }
            }
            return base.canAddNode(node);
        }
        /// <summary>
        /// Dispatches menu actions: the network check runs check(), code 5000 is consumed with no
        /// effect so it never reaches the base, and all other codes go to the base component.
        /// </summary>
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            Dictionary<string, string> ui;

            zenlelixActionCommand cac = new zenlelixActionCommand(this, sender);
            switch (action)
            {
                case ACT_CHECKRETE:
                    check();
                    break;
                case 5000:
                    break;

                default:
                    base.ExecuteAction(sender, action, param1, param2, param3);
                    break;
            }
        }
        /// <summary>
        /// Creates a manhole at x, y. createDataRow and setDefault must come before the assignments
        /// so the defaults do not overwrite the name and position, and addNewObject is last so the
        /// stored record holds them.
        /// </summary>
        public zenlelixPozzettoFogna addPozzetto(string Nome, double x, double y)
        {
            zenlelixPozzettoFogna poz = new zenlelixPozzettoFogna(this);

            poz.createDataRow();
            poz.setDefault();
            poz.Nome = Nome;
            poz.X = x;
            poz.Y = y;
            addNewObject(poz);
            return poz;
        }
        /// <summary>
        /// Creates a collector along coords. The type name is whatever getTipologia returns for the
        /// given name.
        /// </summary>
        public zenlelixCollettoreScarico addCollettore(string Nome, string Tipologia, point3D[] coords)
        {
            zenlelixCollettoreScarico col = new zenlelixCollettoreScarico(this);

            col.createDataRow();
            col.setDefault();
            col.Nome = Nome;
            col.Tipologia = getTipologia(Tipologia, true).Nome;
            col.coords = new point3D[coords.Length];
            // x and y are scaled by 100 while z is copied unchanged; for example (1.5, 2, 3)
            // becomes (150, 200, 3).
            for (int i = 1; i <= coords.Length; i++) col.coords[i - 1] = new point3D(coords[i - 1].x * 100, coords[i - 1].y * 100, coords[i - 1].z);
            // Coordinates are saved in slot 0 before the object is added to the model.
            col.saveCoords(0, col.coords);
            addNewObject(col);
            return col;
        }
        /// <summary>
        /// Creates a pipe type with the given identity, shape, parameters and the category
        /// "Materiali.tubazioni", measured in ml at zero cost.
        /// </summary>
        public zenlelixTipologia creaTipologiaTubazione(string Nome, string Marca, string Modello, string Descrizione,
                string Forma, double D, double B, double H, double spessore, string materiale, string parametri, string color)
        {
            zenlelixTipologia tip = new zenlelixTipologia(this);
            tip.createDataRow();
            tip.setDefault();
            tip.Nome = Nome;
            tip.Marca = Marca;
            tip.Modello = Modello;
            tip.Descrizione = Descrizione;
            tip.setVar("Forma", Forma);
            tip.Udm = "ml";
            tip.Costo = 0;
            tip.Parametri = parametri;
            zenlelixColor clr = new zenlelixColor();
            clr.setByName(color);
            tip.Categoria = "Materiali.tubazioni";
            addNewObject(tip);
            return tip;
        }
        /// <summary>
        /// Fills a pick list. The first entry is always "(non assegnato)". Only the "recapiti"
        /// topic for catchments or impervious areas adds more entries; any other request returns
        /// just that placeholder.
        /// </summary>
        public override string[] getList(int ot_type, string topic, zenlelixObject objRequest)
        {
            List<string> Elenchi = new List<string>();
            Elenchi.Add("(non assegnato)");
            if (topic.Equals("recapiti") && ot_type == (int)zenlelixDataSetType.fgn_AreaColante)
            {
                // Catchments can drain into any collector, listed by link name.
                zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
                if (!object.Equals(objs, null))
                    foreach (zenlelixObject obj in objs)
                        Elenchi.Add(obj.getLinkName());
                // In the simulation environment they can also drain into manholes or into another
                // catchment. The requesting object is left out by name, so objRequest must be
                // given in that mode.
                if (bAmbienteSimulazione)
                {
                    objs = getObjects((int)zenlelixDataSetType.fgn_PozzettoFogna);
                    if (!object.Equals(objs, null))
                        foreach (zenlelixObject obj in objs)
                            Elenchi.Add(obj.getLinkName());
                    objs = getObjects((int)zenlelixDataSetType.fgn_AreaColante);
                    if (!object.Equals(objs, null))
                        foreach (zenlelixObject obj in objs)
                            if (!obj.getName().Equals(objRequest.getName()))
                                Elenchi.Add(obj.getLinkName());
                }
                // Artificial channels are offered with the prefix "Alveo.".
                objs = getObjects((int)zenlelixDataSetType.ext_OpereArtificiali);
                if (!object.Equals(objs, null))
                    foreach (zenlelixObject obj in objs)
                        Elenchi.Add("Alveo." + obj.getVarS("Nome"));
            }
            else if (topic.Equals("recapiti") && ot_type == (int)zenlelixDataSetType.fgn_AreaImpermeabile)
            {
                // Impervious areas can only drain into collectors, written as "CollettoreScarico."
                // followed by the name.
                zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
                if (!object.Equals(objs, null))
                {
                    foreach (zenlelixObject obj in objs)
                        Elenchi.Add("CollettoreScarico." + obj.getVarS("Nome"));
                }
            }
            return Elenchi.ToArray();
        }
        /// <summary>
        /// Loads the sewer and terrain caches only when they are still null, so repeated calls keep
        /// the first objects found.
        /// </summary>
        public void checkModel()
        {
            if (object.Equals(fognatura, null))
                fognatura = (zenlelixFognatura)getObject((int)zenlelixDataSetType.Fognatura, 1);
            if (object.Equals(territorio, null))
                territorio = (zenlelixTerritorio)getObject((int)zenlelixDataSetType.fgn_Territorio, 1);
        }
        /// <summary>
        /// Moves every manhole and collector to the new base point pto, so drawn elements follow a
        /// moved terrain origin.
        /// </summary>
        public override void OnMoveTerritorio(point3D pto)
        {
            zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.fgn_PozzettoFogna);
            if (!object.Equals(objs, null))
            {
                foreach (zenlelixProduct obj in objs)
                    obj.changePuntoBase(pto);
            }
            objs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            if (!object.Equals(objs, null))
            {
                foreach (zenlelixProduct obj in objs)
                    obj.changePuntoBase(pto);
            }
        }
        /// <summary>
        /// Returns the collectors whose last vertex lies at the first vertex of the given
        /// collector, which are the pipes flowing into it. Coordinates are reloaded for every
        /// collector it touches. Records are fetched by index 1 to the count, and the collector
        /// itself is skipped by name.
        /// </summary>
        public List<zenlelixCollettoreScarico> getCollettoriConfluenti(zenlelixCollettoreScarico collettore)
        {
            collettore.coords = collettore.loadCoords(0);
            zenlelixObject[] arcs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            List<zenlelixCollettoreScarico> confluent = new List<zenlelixCollettoreScarico>();

            // A collector with no coordinates has no inflow point, so the list is empty.
            if (collettore.coords == null) return confluent;

            for (int i = 1; i <= arcs.Length; i++)
            {
                zenlelixCollettoreScarico el = (zenlelixCollettoreScarico)getObject((int)zenlelixDataSetType.fgn_CollettoreScarico, i);
                if (el.Nome.Equals(collettore.Nome)) continue;
                el.coords = el.loadCoords(0);
                if (el.coords == null) continue;
                if (zenlelixRappresentazioneMultiLinea.isEndVertex(el,
                    collettore.coords[0].x, collettore.coords[0].y)) confluent.Add(el);
            }
            return confluent;
        }
        /// <summary>
        /// Returns the other collectors whose first vertex coincides with the first vertex of the
        /// given collector, so a non-empty result means more than one pipe leaves the same upstream
        /// node.
        /// </summary>
        public List<zenlelixCollettoreScarico> getCollettoriDivergenti(zenlelixCollettoreScarico collettore)
        {
            collettore.coords = collettore.loadCoords(0);
            zenlelixObject[] arcs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            List<zenlelixCollettoreScarico> divergent = new List<zenlelixCollettoreScarico>();
            if (collettore.coords == null) return divergent;

            for (int i = 1; i <= arcs.Length; i++)
            {
                zenlelixCollettoreScarico el = (zenlelixCollettoreScarico)getObject((int)zenlelixDataSetType.fgn_CollettoreScarico, i);
                if (el.Nome.Equals(collettore.Nome)) continue;
                el.coords = el.loadCoords(0);
                if (el.coords == null) continue;
                if (zenlelixRappresentazioneMultiLinea.isStartVertex(el,
                    collettore.coords[0].x, collettore.coords[0].y)) divergent.Add(el);
            }
            return divergent;
        }
        /// <summary>
        /// Rebuilds the Origine and Recapito node names of all collectors from geometry. Both are
        /// cleared first; each collector fed by others names its upstream node "&lt;name&gt;.monte"
        /// and gives the same name as the outlet of its feeders. Remaining blanks become
        /// "&lt;name&gt;.monte" and "&lt;name&gt;.valle". Example: if A ends where B starts,
        /// A.Recapito and B.Origine both become "B.monte", A.Origine "A.monte" and B.Recapito
        /// "B.valle".
        /// </summary>
        public void makeNodes()
        {
            zenlelixObject[] arcs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            // With no collectors there is nothing to link; a warning is added and the names are
            // left unchanged.
            if (object.Equals(arcs, null) || arcs.Length == 0)
            {
                addWarning("Non sono presenti collettori");
                return;
            }
            foreach (zenlelixCollettoreScarico cs in arcs)
            {
                cs.setVar("Origine", "");
                cs.setVar("Recapito", "");
            }

            for (int i = 1; i <= arcs.Length; i++)
            {
                zenlelixCollettoreScarico arc = (zenlelixCollettoreScarico)arcs[i - 1];
                List<zenlelixCollettoreScarico> confluent = getCollettoriConfluenti(arc);
                List<zenlelixCollettoreScarico> divergent = getCollettoriDivergenti(arc);

                // A collector that has both feeders and other pipes leaving its upstream point is
                // a bifurcation. The method stops at the first one, before the final pass, so the
                // remaining names stay blank.
                if (confluent.Count > 0 && divergent.Count > 0)
                {
                    warnings.Add(new zenlelixObjectMsgLink("Errore di biforcazione a monte del collettore: " + arc.Nome, (int)zenlelixDataSetType.fgn_CollettoreScarico, arc.ID));
                    return;
                }

                if (confluent.Count > 0)
                {
                    foreach (zenlelixCollettoreScarico cs in confluent)
                    {
                        cs.setVar("Recapito", arc.Nome + ".monte");
                    }
                    arc.setVar("Origine", arc.Nome + ".monte");
                }
            }
            // Ends with no feeder or no receiver get names derived from the collector's own name,
            // so every collector ends with two node names.
            foreach (zenlelixCollettoreScarico cs in arcs)
            {
                if (cs.Origine.Equals(""))
                    cs.setVar("Origine", cs.Nome + ".monte");
                if (cs.Recapito.Equals(""))
                    cs.setVar("Recapito", cs.Nome + ".valle");
            }
        }
        /// <summary>
        /// Checks the network: clears messages, rebuilds topology through makeNodes, then runs each
        /// collector's input check and reports failures. Returns the shared message list.
        /// </summary>
        public List<zenlelixObjectMsgLink> check()
        {
            clearMessages();
            addMessage("INIZIO CONTROLLO");
            addMessage("VERIFICA TOPOLOGIA RETE");
            makeNodes();
            addMessage("VERIFICA DATI ELEMENTI");
            zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                {
                    zenlelixCheck chk = obj.getCheck(zenlelixObject.checkMode.input);
                    if (!object.Equals(chk, null))
                        if (!chk.bResult)
                            addCheckMessage(obj.objectName() + "." + obj.getName() + ": " + chk.status, obj.zenlelixType(), obj.ID);
                }

                // The closing comment depends only on how many model-check messages were added,
                // counted by getCountMessages.
                if (getCountMessages(zenlelixObjectMsgLink.Tipo.checkmodel) == 0)
                    addCommentMessage("CONTROLLO DEL MODELLO ESEGUITO");
                else
                    addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");
            }
            else addCheckMessage("NON SONO PRESENTI COLLETTORI");

            return messages;
        }
        /// <summary>
        /// Builds an FgnNet directly from the collectors using ground heights, without running it.
        /// It returns null when the sewer or rain-law record is missing, and returns the partly
        /// built network on the first type with zero roughness.
        /// </summary>
        public FgnNet makeNet()
        {
            string id;
            string formulaR = "GS";
            string KR = "Kgs";

            // X0 and Y0 stay zero here, so ground heights are read at the raw vertex coordinates.
            territorio = (zenlelixTerritorio)getTerritorio();
            double X0 = 0;
            double Y0 = 0;

            clearMessages();
            List<string> tipologie = new List<string>();
            zenlelixFognatura fgn = (zenlelixFognatura)getObject((int)zenlelixDataSetType.Fognatura, 1);
            if (object.Equals(fgn, null)) return null;
            zenlelixLeggePioggia lp = (zenlelixLeggePioggia)getObject((int)zenlelixDataSetType.ges_LeggePioggia, 1);
            if (object.Equals(lp, null)) return null;
            zenlelixCalcoloReteFognatura cp = (zenlelixCalcoloReteFognatura)getObject((int)zenlelixDataSetType.ges_CalcoloReteFognatura, 1);
            // The chosen resistance formula picks both the formula code and the name of the type
            // parameter that holds its roughness. Items 0 to 3 of FgnNet._ListofFormula map to GS,
            // MS, CB and CK; any other value keeps GS.
            if (cp.Formula.Equals(FgnNet._ListofFormula[0]))
            {
                formulaR = "GS";
                KR = "Kgs";
            }
            else if (cp.Formula.Equals(FgnNet._ListofFormula[1]))
            {
                formulaR = "MS";
                KR = "Kms";
            }
            else if (cp.Formula.Equals(FgnNet._ListofFormula[2]))
            {
                formulaR = "CB";
                KR = "Kcb";
            }
            else if (cp.Formula.Equals(FgnNet._ListofFormula[3]))
            {
                formulaR = "CK";
                KR = "Kck";
            }
            point3D node1;
            string node1_id = "";
            string node2_id = "";
            FgnNet net = new FgnNet();
            // Only the Iannelli and K reservoir methods are configured here; any other method only
            // produces a warning and the network keeps its own default.
            if (cp.Metodo.Equals("Invaso-Iannelli")) net.setMetodoIannelli(cp.Cotecchia);
            else if (cp.Metodo.Equals("Invaso-K"))
                net.setMetodoInvasoK(ExtStrings.indexOf(cp.FormulaK, FgnNet._ListofFormulaK));
            else
            {
                addWarning("Metodo non previsto in questa versione");
            }
            // The rain law is chosen by matching the description against the first two entries of
            // LegPio._ListofTipoLeggePioggia; the second form also passes the initial duration and
            // the second pair of coefficients.
            if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[0]))
                net.setLeggePioggiaMonomia1(lp.a, lp.n);
            else if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[1]))
                net.setLeggePioggiaMonomia2(lp.a, lp.n, lp.to, lp._a, lp._n);
            else addWarning("Legge di pioggia non supportata");

            double Kp = 1;
            int i = 1;
            // The count is re-read on each pass and records are fetched by 1-based index.
            while (i <= getDataCount((int)zenlelixDataSetType.fgn_CollettoreScarico))
            {
                zenlelixCollettoreScarico arc = (zenlelixCollettoreScarico)getObject((int)zenlelixDataSetType.fgn_CollettoreScarico, i);
                id = arc.objectName() + "." + arc.Nome;
                node1 = zenlelixRappresentazioneMultiLinea.getFirstVertex(arc);
                if (object.Equals(node1, null))
                {
                    i++;
                    continue;
                }
                // Node ids come from the loop index, so collector i has nodes "i_1" and "i_2"; the
                // two ends of connected collectors are separate nodes at this stage.
                node1_id = i + "_1";
                node2_id = i + "_2";
                // Ground height at the first vertex in metres. The node head hp adds the section
                // height to the vertex z, and zfp is ground minus hp. For example ground 100, z
                // 1.2 and height 0.5 give hp 1.7 and zfp 98.3.
                double y = territorio.getZ(X0 + node1.x, Y0 + node1.y, uSdM.m, false);
                FgnNet.Picchetto nodo1;
                nodo1 = net.AddNodo(node1_id, node1.x, node1.y, y);
                if (!object.Equals(nodo1, null))
                {
                    zenlelixForma2D forma = arc.getTipologia().Forma2D;
                    if (!object.Equals(forma, null))
                    {
                        nodo1.hp = node1.z + forma.getAltezza(uSdM_L.m);
                        nodo1.zfp = y - nodo1.hp;
                        node1 = zenlelixRappresentazioneMultiLinea.getLastVertex(arc);
                        if (object.Equals(node1, null))
                        {
                            i++;
                            continue;
                        }
                        y = territorio.getZ(X0 + node1.x, Y0 + node1.y, uSdM.m, false);
                        FgnNet.Picchetto nodo2;
                        nodo2 = net.AddNodo(node2_id, node1.x, node1.y, y);
                        if (!object.Equals(nodo2, null))
                        {
                            nodo2.hp = node1.z + forma.getAltezza(uSdM_L.m);
                            nodo2.zfp = y - nodo2.hp;
                            int ind = net.getTrattiCount();
                            zenlelixTipologia tp = arc.getTipologia();
                            // Each section is added to the network once per type name; the
                            // tipologie list remembers which names are done.
                            if (!tipologie.Contains(tp.Nome))
                            {
                                double n = (double)tp.getParameter(KR);
                                // A zero roughness stops the build at once and returns the network
                                // with the collectors added so far.
                                if (n == 0)
                                {
                                    warnings.Add(new zenlelixObjectMsgLink("La tipologia " + arc.getTipologia().Nome + " non ha un coefficiente di scabrezza valido", (int)zenlelixDataSetType.fgn_Tipologia, arc.getTipologia().ID));
                                    return net;
                                }
                                // Circular and egg-shaped types are matched by prefix and box
                                // sections by exact name; any other shape adds no section.
                                if (tp.Forma2D.Tipo.StartsWith("Circolare"))
                                    net.AddSezioneCirc(tp.Nome, forma.getDiametroInterno(uSdM_L.m), formulaR, n);
                                else if (tp.Forma2D.Tipo.StartsWith("Ovoidale"))
                                    net.AddSezioneOvoid(tp.Nome, forma.getDiametroInterno(uSdM_L.m), formulaR, n);
                                else if (tp.Forma2D.Tipo.Equals("Scatolare"))
                                {
                                    int tpFondello = 0;
                                    double pendFondo = 0;
                                    double raggioFondello = 0;
                                    double scabrezzaFondello = n;
                                    pendFondo = (double)tp.getParameter("PendFondo");
                                    // Box sections may have a side ("laterale", code 1) or central
                                    // ("centrale", code 2) invert channel. Only then are its
                                    // radius and roughness read, the roughness being n times the
                                    // RSFondello ratio, for example 70 * 0.8 = 56.
                                    if (tp.getParameterS("TipoFondello").Equals("laterale")) tpFondello = 1;
                                    if (tp.getParameterS("TipoFondello").Equals("centrale")) tpFondello = 2;
                                    if (tpFondello != 0)
                                    {
                                        raggioFondello = (double)tp.getParameter("RaggioFondello");
                                        scabrezzaFondello = n * (double)tp.getParameter("RSFondello");
                                    }
                                    net.AddSezioneScat(tp.Nome, tpFondello,
                                        forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m),
                                        pendFondo, raggioFondello, formulaR, n, scabrezzaFondello);
                                }
                                tipologie.Add(tp.Nome);
                            }
                            try
                            {
                                FgnNet.Tratto tr;
                                // Slope is stored in percent and passed as a fraction, Ac is
                                // divided by 10000 and Qn by 1000; tr is fixed at 5 and Kp at 1
                                // here.
                                tr = net.AddTratto(arc.Nome, nodo1.Nome, nodo2.Nome, arc.getTipologia().Nome, (double)arc.pendenza_calc / 100,
                                        arc.lunghezza_calc,
                                        (double)arc.Ac / 10000, arc.Phi, arc.Wp, 5, Kp, (double)arc.Qn / 1000);
                                if (object.Equals(tr, null))
                                    warnings.Add(new zenlelixObjectMsgLink("Impossibile inserire il collettore " + arc.Nome, arc.zenlelixType(), arc.ID));
                                else
                                {
                                    point3D pt = zenlelixRappresentazioneMultiLinea.getFirstVertex(arc);
                                    // The start invert is the interpolated ground height in
                                    // centimetres minus the first vertex z, and the end invert
                                    // drops by length times slope. For example 250 - 40 * 0.5 /
                                    // 100 = 249.8.
                                    double z = territorio.interpolaZ(pt.x, pt.y, uSdM.cm);
                                    tr.zini = z - pt.z;
                                    tr.zend = tr.zini - arc.lunghezza_calc * arc.pendenza_calc / 100;
                                }
                            }
                            catch (Exception e)
                            {
                                warnings.Add(new zenlelixObjectMsgLink("Impossibile inserire il collettore " + arc.Nome + ": " + e.Message, arc.zenlelixType(), arc.ID));
                            }
                            // Interior vertices 2 to n-1 are added as shape points of the segment;
                            // the two ends are already its nodes.
                            int j = 2;
                            while (j <= arc.getNumVertex() - 1)
                            {
                                node1 = arc.getVertex(j);
                                if (object.Equals(node1, null))
                                {
                                    j++;
                                    continue;
                                }
                                net.AddVerticeTratto(arc.Nome, new point3D(node1.x, node1.y, node1.z));
                                j++;
                            }
                        }
                    }
                }
                i++;
            }

            return net;
        }
        /// <summary>
        /// Converts files saved before format 2020 (or with no file info) to the current layout;
        /// the file named "default" is never converted. appVersion must parse as a 16-bit integer.
        /// </summary>
        public override void checkConvertFromOldFile()
        {
            if (!getActiveFileName(2).Equals("default"))
            {
                if (getFileInfo() == null ||
                    Convert.ToInt16(getFileInfo().appVersion) < 2020)
                {
                    zenlelixTerritorio terr = (zenlelixTerritorio)getTerritorio();
                    // The terrain is transformed first, because every geometry conversion below
                    // uses its first corner as origin.
                    terr.trasformTerritorio();

                    // Lines and manholes are rescaled by 0.01 and topographic points and overflows
                    // by 1, each shifted by the terrain origin.
                    trasformMultilinea(0, (int)zenlelixDataSetType.fgn_AreaColante, terr.getX(0), terr.getY(0), .01);
                    trasformMultilinea(0, (int)zenlelixDataSetType.fgn_AreaImpermeabile, terr.getX(0), terr.getY(0), .01);
                    trasformMultilinea(0, (int)zenlelixDataSetType.fgn_CollettoreScarico, terr.getX(0), terr.getY(0), .01);
                    trasformPoints((int)zenlelixDataSetType.fgn_PozzettoFogna, terr.getX(0), terr.getY(0), .01);
                    trasformPoints((int)zenlelixDataSetType.ext_PuntoTopografico, terr.getX(0), terr.getY(0), 1);
                    trasformPoints((int)zenlelixDataSetType.fgn_ScaricatoreCombinato, terr.getX(0), terr.getY(0), .01);
                    trasformPoints((int)zenlelixDataSetType.fgn_Scaricatore, terr.getX(0), terr.getY(0), 1);

                    // Point and manhole styles are loaded from the default file before the Stile
                    // fields are set to those style names.
                    loadFromDefault((int)zenlelixDataSetType.ges_StilePuntoTopografico);
                    loadFromDefault((int)zenlelixDataSetType.ges_StilePozzettoAcque);

                    applyVar((int)zenlelixDataSetType.ext_PuntoTopografico, "Stile", "StilePuntoTopografico");
                    applyVar((int)zenlelixDataSetType.fgn_AreaColante, "Stile", "StileAreaColante");
                    applyVar((int)zenlelixDataSetType.fgn_AreaImpermeabile, "Stile", "StileAreaConsumo");
                    applyVar((int)zenlelixDataSetType.fgn_CollettoreScarico, "Stile", "StileCollettore");
                    applyVar((int)zenlelixDataSetType.fgn_PozzettoFogna, "Stile", "StilePozzetto");

                    zenlelixFognatura fgn = (zenlelixFognatura)getObject((int)zenlelixDataSetType.Fognatura, 1);
                    if (fgn != null)
                    {
                        // Converted networks switch on automatic manhole depth, calculation length
                        // and calculation slope, so the calculation derives these values from
                        // geometry.
                        fgn.pozzHautom = true;
                        fgn.LungCalcAutom = true;
                        fgn.PendCalcAutom = true;
                    }

                    // bConverted records that the data changed, and a message tells the user.
                    bConverted = true;
                    zenlelixActionCommand.ShowMessage(this, this, "File convertito nel formato 2022");
                }
            }
        }
        /// <summary>
        /// Adds export entries on top of the base list: SWMM with FGN.18, IFC with FGN.13, outflow
        /// networks with FGN.9.
        /// </summary>
        public override zenlelixMenu[] getExportTask()
        {
            zenlelixApp app = zenlelixTaskManager.GetApp();
            string model = getModelExt();
            List<zenlelixMenu> menu = new List<zenlelixMenu>(base.getExportTask());
            if (app != null)
            {
                if (app.getFlag("FGN.18"))
                    menu.Add(new zenlelixMenu("SWMM", "ExportSWMM", getImage("swmm16"), getImage("swmm32")));
                if (app.getFlag("FGN.13"))
                    menu.Add(new zenlelixMenu("IFC", "ExportIfc", getImage("ifc16"), getImage("ifc32")));
            }
            if (app.getFlag("FGN.9"))
                menu.Add(new zenlelixMenu("Reti di deflusso", "ExportDefNet", getImage("_177"), getImage("_177l")));
            return menu.ToArray();
        }
        /// <summary>
        /// File dialog filter for importing saved sewer projects.
        /// </summary>
        public override string importMask()
        {
            return "Fognatura Evnovo|*.zenlelix";
        }
        /// <summary>
        /// Imports a folder of fixed-name files into the model. Each file is optional, a failed
        /// load only adds a warning, and all warnings are shown together at the end under
        /// "Importazione".
        /// </summary>
        public override void importStandardFiles(string path)
        {

            territorio = (zenlelixTerritorio)getTerritorio();
            fognatura = getFognatura();
            zenlelixCalcoloReteFognatura calc = (zenlelixCalcoloReteFognatura)getObject((int)zenlelixDataSetType.ges_CalcoloReteFognatura, 1);
            zenlelixLeggePioggia lp = (zenlelixLeggePioggia)getObject((int)zenlelixDataSetType.ges_LeggePioggia, 1);

            clearMessages();

            string filename;
            // File names are joined to path with a backslash.
            filename = path + @"\territorio.txt";
            if (System.IO.File.Exists(filename))
                if (territorio != null)
                    if (!territorio.loadExternalData(filename))
                        addWarning("Impossibile caricare i dati del territorio");

            filename = path + @"\fognatura.txt";
            if (System.IO.File.Exists(filename))
                if (fognatura != null)
                    if (!fognatura.loadExternalData(filename))
                        addWarning("Impossibile caricare i dati della fognatura");

            filename = path + @"\calcolo.txt";
            if (System.IO.File.Exists(filename))
                if (calc != null)
                    if (!calc.loadExternalData(filename))
                        addWarning("Impossibile caricare i dati del calcolo");

            filename = path + @"\legge_pioggia.txt";
            if (System.IO.File.Exists(filename))
                if (lp != null)
                    if (!lp.loadExternalData(filename))
                        addWarning("Impossibile caricare i dati della legge di pioggia");

            filename = path + @"\tipologie.xml";
            if (System.IO.File.Exists(filename))
                if (!getObject((int)zenlelixDataSetType.fgn_Tipologia).loadExternalData(filename))
                    addWarning("Impossibile caricare i dati delle tipologie");

            // Topographic points, points, profile sections and profiles are cleared before the
            // points are loaded, so an import replaces them instead of adding to them.
            clearData((int)zenlelixDataSetType.ext_PuntoTopografico);
            clearData((int)zenlelixDataSetType.ext_Punto);
            clearData((int)zenlelixDataSetType.ext_SezioneProfilo);
            clearData((int)zenlelixDataSetType.ext_Profilo);

            filename = path + @"\punti.txt";
            if (System.IO.File.Exists(filename))
                if (!getObject((int)zenlelixDataSetType.ext_PuntoTopografico).loadExternalData(filename))
                    addWarning("Impossibile caricare i dati dei punti topografici");

            filename = path + @"\pozzetti.txt";
            if (System.IO.File.Exists(filename))
                if (!getObject((int)zenlelixDataSetType.fgn_PozzettoFogna).loadExternalData(filename))
                    addWarning("Impossibile caricare i dati dei pozzetti");

            filename = path + @"\collettori.txt";
            if (System.IO.File.Exists(filename))
                if (!getObject((int)zenlelixDataSetType.fgn_CollettoreScarico).loadExternalData(filename))
                    addWarning("Impossibile caricare i dati dei collettori");

            filename = path + @"\profili.txt";
            if (System.IO.File.Exists(filename))
            {
                // Profiles are loaded through the record with index 0 after setting its Tipo to 1.
                zenlelixProfilo prf = (zenlelixProfilo)getObject((int)zenlelixDataSetType.ext_Profilo, 0);
                if (prf != null)
                {
                    prf.Tipo = 1;
                    if (!prf.loadExternalData(filename))
                        addWarning("Impossibile caricare i dati dei profili");
                }
            }

            checkMessages("Importazione");
        }
        /// <summary>
        /// Imports the points from a LandXML file as topographic points, using the point settings
        /// of the LandXML import record. Returns false only when that record is missing.
        /// </summary>
        public override bool importFromLandXML(string filename)
        {
            zenlelixImportLandXML param = (zenlelixImportLandXML)getObject((int)zenlelixDataSetType.url_ImportLandXML, 1);
            if (param == null) return false;
            LandXML xml = new LandXML();
            // Each point read is added under its own name at its x, y, z.
            xml.read(filename, param.punti, false, false);
            foreach (LandXML.CgPoint p in xml.points)
                zenlelixPuntoTopografico.add(this, p.name, new point3D(p.x, p.y, p.z));
            return true;
        }
        /// <summary>
        /// Creates the KML file with UTF-8 encoding and closes it right away, so no elements are
        /// written.
        /// </summary>
        public override void export2Kml(string filename)
        {
            XmlTextWriter xml = new XmlTextWriter(filename, Encoding.UTF8);
            if (xml == null) return;
            xml.Close();
        }
        /// <summary>
        /// Requires the LandXML export settings record and returns false without it; otherwise
        /// writes a new LandXML object to filename.
        /// </summary>
        public override bool export2LandXML(string filename)
        {
            zenlelixExportLandXML param = (zenlelixExportLandXML)getObject((int)zenlelixDataSetType.url_ExportLandXML, 1);
            if (param == null) return false;
            LandXML xml = new LandXML();
            xml.write(filename);
            return true;
        }
        /// <summary>
        /// Registers every sewer object type with the framework, some with a type category and a
        /// label. Base types are registered first.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new zenlelixFognatura(this));
            registerObject(new zenlelixGeneraFognatura(this));
            registerObject(new zenlelixVascaAccumulo(this), "Manufatti.Vasche", "Vasca");
            registerObject(new zenlelixSollevamento(this), "Materiali.apparecchiature.pompe", "Sollevamento");
            registerObject(new zenlelixScaricatore(this), "Manufatti.scaricatori", "Derivatore");
            registerObject(new zenlelixCalcoloReteFognatura(this));
            registerObject(new zenlelixLeggePioggia(this));
            registerObject(new zenlelixMassimiAnnualiPioggia(this));
            registerObject(new zenlelixStatisticaPioggia(this));
            registerObject(new zenlelixProbabilitaPioggia(this));
            registerObject(new zenlelixDatoEventoPioggia(this));
            registerObject(new zenlelixGeneraPozzetti(this));
            registerObject(new zenlelixProgettoReteFognatura(this));
            registerObject(new zenlelix.fgn.zenlelixGerarchiaTubazioni(this));
            // Wizard data is reset before the sub-components register and recreated at the end.
            if (!Equals(wizardData, null)) wizardData = null;
            // Only when the runtime type is exactly this class do sub-components register and the
            // data set get created, so createDataSet runs after every sub-component has added its
            // tables. Derived classes skip this step here.
            if (GetType().Name.Equals("zenlelixFgnNet"))
            {
                foreach (ISubComponent s in subComponents)
                    if (!Equals(s, null))
                    {
                        s.setComponent(this);
                        s.registerObjects();
                    }
                createDataSet();
            }
            if (Equals(wizardData, null)) wizardData = new zenlelixWizardDataFgnNet(this);
            // Warnings start as a fresh list after every registration.
            warnings = new List<zenlelixObjectMsgLink>();
        }
        /// <summary>
        /// Object factory: maps each sewer data-set type to its wrapper class, with bInit passed to
        /// those that accept it. Other types go to the base factory. A data row is created for any
        /// object returned, including base ones.
        /// </summary>
        public override zenlelixObject getObject(int ot_type, int index, bool bInit)
        {
            zenlelixObject obj = null;
            switch (ot_type)
            {
                case (int)zenlelixDataSetType.Fognatura:
                    obj = new zenlelixFognatura(this, index);
                    break;
                case (int)zenlelixDataSetType.ges_GeneraFognatura:
                    obj = new zenlelixGeneraFognatura(this, index);
                    break;
                case (int)zenlelixDataSetType.fgn_ScaricatoreCombinato:
                    obj = new zenlelixVascaAccumulo(this, index, bInit);
                    break;
                case (int)zenlelixDataSetType.fgn_Pompa:
                    obj = new zenlelixSollevamento(this, index, bInit);
                    break;
                case (int)zenlelixDataSetType.fgn_Scaricatore:
                    obj = new zenlelixScaricatore(this, index, bInit);
                    break;
                case (int)zenlelixDataSetType.ges_GeneraPozzetti:
                    obj = new zenlelixGeneraPozzetti(this, index);
                    break;
                case (int)zenlelixDataSetType.ges_LeggePioggia:
                    obj = new zenlelixLeggePioggia(this, index);
                    break;
                case (int)zenlelixDataSetType.ges_CalcoloReteFognatura:
                    obj = new zenlelixCalcoloReteFognatura(this, index);
                    break;
                case (int)zenlelixDataSetType.gis_MassimiAnnui:
                    obj = new zenlelixMassimiAnnualiPioggia(this, index);
                    break;
                case (int)zenlelixDataSetType.gis_DatiStazione:
                    obj = new zenlelixStatisticaPioggia(this, index);
                    break;
                case (int)zenlelixDataSetType.gis_ProbabilitaEventi:
                    obj = new zenlelixProbabilitaPioggia(this, index);
                    break;
                case (int)zenlelixDataSetType.gis_Eventi:
                    obj = new zenlelixDatoEventoPioggia(this, index);
                    break;
                case (int)zenlelixDataSetType.ges_ProgettoReteFognatura:
                    obj = new zenlelixProgettoReteFognatura(this, index);
                    break;
                case (int)zenlelixDataSetType.ges_GerarchiaFognatura:
                    obj = new zenlelix.fgn.zenlelixGerarchiaTubazioni(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }
            if (!Equals(obj, null)) obj.createDataRow();
            return obj;
        }
        public List<string> checkLimitPendenze()
        {
            return null;
        }
        /// <summary>
        /// Loads the terrain, the sewer record and the design record into the fields used by the
        /// design tools. Returns false as soon as one is missing, leaving the later fields
        /// unchanged.
        /// </summary>
        public bool checkProgetto()
        {
            territorio = (zenlelixTerritorio)getTerritorio();
            if (object.Equals(territorio, null))
                return false;
            fognatura = (zenlelixFognatura)getObject((int)zenlelixDataSetType.Fognatura, 1);
            if (object.Equals(fognatura, null))
                return false;
            progetto = (zenlelixProgettoReteFognatura)getObject((int)zenlelixDataSetType.ges_ProgettoReteFognatura, 1);
            if (object.Equals(progetto, null))
                return false;
            return true;
        }
        /// <summary>
        /// Returns the collectors chosen by the design selection text: "Tutta la rete" gives all
        /// collectors, "Esplora dati" the resolved explore links, and "profilo &lt;name&gt;" the
        /// elements of that profile. Any other text returns null.
        /// </summary>
        public zenlelixObject[] getCollettoriRete()
        {
            zenlelixObject[] objs = null;
            string selezione = zenlelixParser.resolve(this, "ProgettoReteFognatura.Selezione");
            if (selezione.Equals("Tutta la rete"))
            {
                objs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            }
            else if (selezione.Equals("Esplora dati"))
            {
                zenlelixObject[] links = getObjects((int)zenlelixDataSetType.ext_Oggetto, "TipoElemento", "CollettoreScarico");
                if (!object.Equals(links, null) && links.Length != 0)
                {
                    // Each link is resolved in order; a link that no longer resolves leaves a null
                    // entry in the array.
                    objs = new zenlelixObject[links.Length];
                    for (int i = 1; i <= links.Length; i++)
                        objs[i - 1] = zenlelixObjectLink.getZenlelixObject(this, links[i - 1].Link);
                }
            }
            else if (selezione.StartsWith("profilo "))
            {
                // Substring(8) removes the 8-character prefix "profilo ", so "profilo P1" looks up
                // the profile named "P1".
                zenlelixProfilo prf = (zenlelixProfilo)getObject((int)zenlelixDataSetType.ext_Profilo, "Nome", selezione.Substring(8));
                if (!object.Equals(prf, null))
                {
                    objs = new zenlelixObject[prf.Elementi.Length];
                    // Profile elements are fetched by their own type and ID, so the array can hold
                    // more than collectors.
                    for (int i = 1; i <= prf.Elementi.Length; i++)
                        objs[i - 1] = getObject(prf.Elementi[i - 1].ot_type, "ID", prf.Elementi[i - 1].objID.ToString());
                }
            }
            return objs;
        }
        /// <summary>
        /// Places manholes along a profile every passo, measured along its whole length, and
        /// returns how many were added. Lmin keeps a last manhole only if it is farther than Lmin
        /// from the previous one.
        /// </summary>
        int addPozzettiInProfiloPerProgressiva(zenlelixProfilo profilo, double passo, double Lmin)
        {
            double L = profilo.getLunghezza(0);
            int count = 0;
            if (L > 0 && passo > 0)
            {
                double lastProg = 0;
                // Convert.ToInt32 rounds to the nearest integer, ties to even. For L 95 and passo
                // 20, 4.75 becomes 5 and six steps run: manholes at 0, 20, 40, 60 and 80, then the
                // sixth step handles the end.
                int nPozzetti = Convert.ToInt32(L / passo) + 1;
                if (nPozzetti > 1)
                {
                    for (int i1 = 1; i1 <= nPozzetti; i1++)
                    {
                        zenlelixPozzettoFogna poz = null;
                        double progressiva = 0;
                        zenlelixObject elem = null;
                        double prog = (i1 - 1) * passo;
                        // The last step places its manhole at the profile end L, not at prog. For
                        // L 95 the gap is 95 - 80 = 15 > 10, so a sixth manhole goes at 95; for L
                        // 110 the gap would be exactly 10 and no end manhole is placed.
                        if (i1 == nPozzetti || prog > L)
                        {
                            if ((L - lastProg) > Lmin)
                            {
                                // getElemByProg returns the element at a distance along the
                                // profile and the distance inside that element; the manhole name
                                // uses the inner distance rounded to a whole number.
                                elem = profilo.getElemByProg(L, out progressiva);
                                if (elem != null)
                                {
                                    point3D pt = zenlelixRappresentazioneMultiLinea.getPointByProg((zenlelixProduct)elem, progressiva, false);
                                    poz = zenlelixPozzettoFogna.add(this, pt, elem.getLink(), "p" + progressiva.ToString("0"));
                                    count++;
                                }
                            }
                            break;
                        }

                        elem = profilo.getElemByProg(prog, out progressiva);
                        if (elem != null)
                        {
                            point3D pt = zenlelixRappresentazioneMultiLinea.getPointByProg((zenlelixProduct)elem, progressiva, false);
                            poz = zenlelixPozzettoFogna.add(this, pt, elem.getLink(), "p" + progressiva.ToString("0"));
                            count++;
                            // lastProg moves only when a manhole was really placed, so the end-gap
                            // test measures from the last one actually added.
                            lastProg = prog;
                        }
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// Adds manholes to one collector according to criterio: 1 every passo along it, 2 at both
        /// ends and at every interior vertex, 3 at the ends only, 4 at interior vertices only.
        /// Returns how many were created. elements is the set used to look for other collectors
        /// meeting at an end.
        /// </summary>
        int addPozzettiInCollettore(zenlelixObject[] elements, zenlelixProduct elem, int criterio, double passo, int pos, double Lmin, double progIni)
        {
            // delta is the search tolerance at the ends, both for meeting collectors and for
            // existing manholes.
            double delta = 1;
            int count = 0;
            string[] links = null;
            point3D pt = null;
            zenlelixPozzettoFogna poz = null;

            double L = elem.getLunghezza(0);
            int nVertici = zenlelixRappresentazioneMultiLinea.getNumVertex(elem);
            if (criterio == 1 && passo > 0)
            {
                // Same rounding as in the profile version: L 70 with passo 20 gives 3.5, rounded
                // to 4, so five steps; the fifth, at 80, is beyond L and skipped.
                int nPozzetti = Convert.ToInt32(L / passo) + 1;
                if (nPozzetti > 1)
                {
                    for (int i1 = 1; i1 <= nPozzetti; i1++)
                    {
                        double prog = (i1 - 1) * passo;
                        if (prog > L) continue;
                        pt = zenlelixRappresentazioneMultiLinea.getPointByProg(elem, prog, false);
                        poz = zenlelixPozzettoFogna.add(this, pt, elem.getLink(), "p" + prog.ToString("0"));
                        if (poz != null) count++;
                    }
                }
            }
            if (criterio == 2 || criterio == 3)
            {
                // At the first vertex, a free end gets a manhole tied to this collector with the
                // suffix ".I".
                pt = zenlelixRappresentazioneMultiLinea.getVertex(elem, 1);
                links = zenlelixRappresentazioneMultiLinea.getConvergentElements(elements, pt, delta, elem.Nome);
                if (links.Length == 0)
                {
                    poz = zenlelixPozzettoFogna.add(this, new point3D(pt.x, pt.y, pt.z), elem.getLink() + ".I", "");
                    if (poz != null) count++;
                }
                else
                {
                    // Where other collectors meet, a new shared manhole is added only if none
                    // exists within delta; it starts unlinked and findElements connects it to the
                    // collectors there.
                    zenlelixObject near = getNearestElemento((int)zenlelixDataSetType.fgn_PozzettoFogna, pt, delta);
                    if (object.Equals(near, null))
                    {
                        poz = zenlelixPozzettoFogna.add(this, new point3D(pt.x, pt.y, pt.z), "", "");
                        if (poz != null)
                        {
                            poz.findElements();
                            count++;
                        }
                    }
                }
            }
            if (criterio == 2 || criterio == 3)
            {
                // The last vertex follows the same rule, and a free end is tagged ".E".
                pt = zenlelixRappresentazioneMultiLinea.getVertex(elem, nVertici);
                links = zenlelixRappresentazioneMultiLinea.getConvergentElements(elements, pt, delta, elem.Nome);
                if (links.Length == 0)
                {
                    poz = zenlelixPozzettoFogna.add(this, new point3D(pt.x, pt.y, pt.z), elem.getLink() + ".E", "");
                    if (poz != null) count++;
                }
                else
                {
                    zenlelixObject near = getNearestElemento((int)zenlelixDataSetType.fgn_PozzettoFogna, pt, delta);
                    if (object.Equals(near, null))
                    {
                        poz = zenlelixPozzettoFogna.add(this, new point3D(pt.x, pt.y, pt.z), "", "");
                        if (poz != null)
                        {
                            poz.findElements();
                            count++;
                        }
                    }
                }
            }
            if (criterio == 2 || criterio == 4)
            {
                // Interior vertices run from 2 to n-1 and their manholes are named "v" plus the
                // vertex number.
                for (int i1 = 2; i1 < nVertici; i1++)
                {
                    pt = zenlelixRappresentazioneMultiLinea.getVertex(elem, i1);
                    poz = zenlelixPozzettoFogna.add(this, new point3D(pt.x, pt.y, pt.z), elem.getLink(), "v" + i1.ToString());
                    if (poz != null) count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Places manholes on the selected collectors using the design settings, then reports how
        /// many were added. Each call clears messages and needs checkProgetto to succeed.
        /// </summary>
        public List<zenlelixObjectMsgLink> posizionamento_pozzetti(int mode)
        {
            int nPozzetti = 0;
            clearMessages();
            if (!checkProgetto())
            {
                addError("Impossibile inizializzare il progetto");
                return messages;
            }
            string posizione = zenlelixParser.resolve(this, "ProgettoReteFognatura.PosizionePozzetti");
            double passo = zenlelixParser.resolveD(this, "ProgettoReteFognatura.PassoPozzetti");
            int criterio = 0;
            // The position text is matched in this order, so any text containing "Progressiva"
            // becomes criterion 1. Text matching none of the four gives 0, and then
            // addPozzettiInCollettore adds nothing.
            if (posizione.Contains("Progressiva"))
                criterio = 1;
            else if (posizione.Equals("Tutti i vertici"))
                criterio = 2;
            else if (posizione.Contains("estremità"))
                criterio = 3;
            else if (posizione.Contains("interni"))
                criterio = 4;

            string selezione = zenlelixParser.resolve(this, "ProgettoReteFognatura.Selezione");
            int selezione2 = 0;
            // The selection decides the source: whole network, explore data (not supported here),
            // or any other text, which is taken as a profile description.
            if (selezione.Contains("Tutta la rete")) selezione2 = 1;
            else if (selezione.Contains("Esplora dati")) selezione2 = 2;
            else selezione2 = 3;
            if (selezione2 == 1)
            {
                zenlelixObject[] elements = getCollettoriRete();
                if (object.Equals(elements, null) || elements.Length == 0)
                {
                    addError("Non sono presenti collettori");
                    return messages;
                }

                foreach (zenlelixObject obj in elements)
                {
                    zenlelixCollettoreScarico elem = (zenlelixCollettoreScarico)obj;
                    if (elem.Disabilitato)
                        continue;
                    // Disabled collectors are skipped. The whole network uses a minimum end gap of
                    // 10.
                    nPozzetti += addPozzettiInCollettore(elements, elem, criterio, passo, 0, 10, 0);
                }
            }
            else if (selezione2 == 2)
            {
                addMessage("Funzionalità 'esplora rete' non supportata");
            }
            else if (selezione2 == 3)
            {
                // The profile is found by its Descrizione matching the whole selection text.
                zenlelixProfilo prf = (zenlelixProfilo)getObject((int)zenlelixDataSetType.ext_Profilo, "Descrizione", selezione);
                if (prf != null)
                {
                    zenlelixObject[] elements = prf.getObjects();
                    if (object.Equals(elements, null) || elements.Length == 0)
                    {
                        addError("Non sono presenti collettori nel profilo");
                        return messages;
                    }
                    // With the exact "Progressiva" setting, spacing is measured along the whole
                    // profile; otherwise each collector in the profile is handled on its own.
                    if (posizione.Equals("Progressiva"))
                        nPozzetti += addPozzettiInProfiloPerProgressiva(prf, passo, 10);
                    else
                    {
                        if (elements != null && elements.Length != 0)
                        {
                            foreach (zenlelixObject obj in elements)
                            {
                                zenlelixCollettoreScarico elem = (zenlelixCollettoreScarico)obj;
                                if (elem.Disabilitato)
                                    continue;
                                nPozzetti += addPozzettiInCollettore(elements, elem, criterio, passo, 0, 10, 0);
                            }
                        }
                        else
                        {
                            addError("Non sono presenti collettori nel profilo");
                            return messages;
                        }
                    }
                }
                else addError("Il profilo è inesistente");
            }
            if (nPozzetti > 0)
                addMessage("Inseriti " + nPozzetti.ToString() + " pozzetti");
            return messages;
        }
        /// <summary>
        /// Sets collector slopes from the ground along each collector, limited by the design limits
        /// Imin and Imax, and recomputes the heights. A slope is written, and counted, only when it
        /// changes.
        /// </summary>
        public List<zenlelixObjectMsgLink> calcolo_pendenze(int mode)
        {
            clearMessages();
            if (!checkProgetto())
            {
                addError("Impossibile inizializzare il progetto");
                return messages;
            }
            zenlelixObject[] objs = getCollettoriRete();
            if (object.Equals(objs, null) || objs.Length == 0)
            {
                addError("Non sono presenti collettori");
                return messages;
            }

            double X0 = territorio.getX(0);
            double Y0 = territorio.getY(0);
            // Zini is the fixed upstream depth. When it is zero, each collector's own first vertex
            // z is used instead.
            double zmonte_fisso = zenlelixParser.resolveD(this, "ProgettoReteFognatura.Zini");
            bool bZfisso = true;
            double imin = zenlelixParser.resolveD(this, "ProgettoReteFognatura.Imin");
            double imax = zenlelixParser.resolveD(this, "ProgettoReteFognatura.Imax");
            int nPendenze = 0;

            for (int i = 1; i <= objs.Length; i++)
            {
                zenlelixCollettoreScarico el = (zenlelixCollettoreScarico)objs[i - 1];
                if (el.Disabilitato) continue;
                el.coords = el.loadCoords(0);
                if (object.Equals(el.coords, null))
                {
                    addWarning("Warning: collettore " + el.Nome);
                    continue;
                }
                double zMonte = zmonte_fisso;
                if (zmonte_fisso == 0) zMonte = el.coords[0].z;
                // Ground heights at both ends are read in centimetres, shifted by the terrain
                // origin.
                double y0 = territorio.getZ(X0 + el.coords[0].x, Y0 + el.coords[0].y, uSdM.cm, false);
                double y1 = territorio.getZ(X0 + el.coords[el.coords.Length - 1].x, Y0 + el.coords[el.coords.Length - 1].y, uSdM.cm, false);
                double L = el.Lunghezza;
                // Ground slope in percent, rounded to 2 decimals. For example ground 500 then 480
                // over length 1000 gives (480 - 500) / 1000 * 100 = -2.
                double pend = Math.Round(((y1 - y0) / L) * 100, 2);
                // A ground slope of zero or above only adds a warning; the collector is left as it
                // is.
                if (pend >= 0)
                {
                    addWarning(new zenlelixObjectMsgLink("Warning: collettore " + el.Nome + " su tracciato in contropendenza o a pendenza nulla",
                        el.zenlelixType(), el.ID));
                }
                    
                else if (pend < imin)
                {
                    if (el.pendenza != imin)
                    {
                        el.pendenza = imin;
                        el.recalcQuote(zMonte);
                        nPendenze++;
                    }
                }
                else if (pend > imax)
                {
                    if (el.pendenza != imax)
                    {
                        el.pendenza = imax;
                        el.recalcQuote(zMonte);
                        nPendenze++;
                    }
                }
                else
                {
                    if (el.pendenza != pend)
                    {
                        el.pendenza = pend;
                        el.recalcQuote(zMonte);
                        nPendenze++;
                    }
                }
            }

            addMessage("Modificate " + nPendenze.ToString() + " pendenze");
            return messages;
        }
        /// <summary>
        /// Aligns collector heights along every path from an upstream head to the single outlet. It
        /// builds an FgnNet topology, finds head segments and the outlet, and sets each segment's
        /// start height to the end height of the segment above it. It then writes the result back
        /// as the first-vertex depth of each collector.
        /// </summary>
        public List<zenlelixObjectMsgLink> allineamento_collettori(int mode)
        {
            clearMessages();
            if (!checkProgetto())
            {
                addError("Impossibile inizializzare il progetto");
                return messages;
            }
            double X0 = territorio.getX(0);
            double Y0 = territorio.getY(0);
            zenlelixObject[] objs = getCollettoriRete();
            if (object.Equals(objs, null) || objs.Length == 0)
            {
                addError("Non sono presenti collettori");
                return messages;
            }

            // Alignment always uses the GS formula and its Kgs roughness, whatever the calculation
            // settings say.
            string formulaR = "GS";
            string KR = "Kgs";
            double Kp = 1;
            // The peak factor comes from the design record in the EI variant and from the
            // calculation record otherwise.
            if (zenlelixTaskManager.isEI())
                Kp = zenlelixParser.resolveD(this, "ProgettoReteFognatura.Kp");
            else
                Kp = zenlelixParser.resolveD(this, "CalcoloReteFognatura.Kp");

            double zmonte_fisso = zenlelixParser.resolveD(this, "ProgettoReteFognatura.Zini");

            List<string> tipologie = new List<string>();
            FgnNet net = null;
            try
            {
                net = new FgnNet(true);
            }
            catch (Exception e)
            {
                addError("Impossibile usare il modulo di calcolo: " + e.Message);
                return messages;
            }
            string id;
            point3D node1;
            string node1_id = "";
            string node2_id = "";
            for (int i = 1; i <= objs.Length; i++)
            {
                zenlelixCollettoreScarico arc = (zenlelixCollettoreScarico)objs[i - 1];
                id = arc.objectName() + "." + arc.Nome;

                node1 = zenlelixRappresentazioneMultiLinea.getFirstVertex(arc);
                if (object.Equals(node1, null))
                {
                    continue;
                }
                // Here nodes are named after the collector, so each collector has "<name>_1" and
                // "<name>_2".
                node1_id = arc.Nome + "_1";
                node2_id = arc.Nome + "_2";
                FgnNet.Picchetto nodo1;
                nodo1 = net.AddNodo(node1_id, node1.x, node1.y, node1.z);
                if (object.Equals(nodo1, null)) continue;
                node1 = zenlelixRappresentazioneMultiLinea.getLastVertex(arc);
                if (object.Equals(node1, null))
                {
                    continue;
                }
                FgnNet.Picchetto nodo2;
                nodo2 = net.AddNodo(node2_id, node1.x, node1.y, node1.z);
                if (object.Equals(nodo2, null)) continue;
                int ind = net.getTrattiCount();
                zenlelixTipologia tp = arc.getTipologia();
                zenlelixForma2D forma = arc.getTipologia().Forma2D;
                if (!tipologie.Contains(tp.Nome))
                {
                    double n = (double)tp.getParameter(KR);
                    if (n == 0)
                    {
                        addError("La tipologia " + tp.Nome + " non ha un coefficiente di scabrezza valido", (int)zenlelixDataSetType.fgn_Tipologia, arc.getTipologia().ID);
                        continue;
                    }
                    if (forma.Tipo.StartsWith("Circolare"))
                        net.AddSezioneCirc(tp.Nome, forma.getDiametroInterno(uSdM_L.m), formulaR, n);
                    else if (forma.Tipo.StartsWith("Ovoidale"))
                        net.AddSezioneOvoid(tp.Nome, forma.getDiametroInterno(uSdM_L.m), formulaR, n);
                    else if (forma.Tipo.StartsWith("Scatolare"))
                    {
                        int tpFondello = 0;
                        double pendFondo = 0;
                        double raggioFondello = 0;
                        double scabrezzaFondello = n;
                        pendFondo = (double)tp.getParameter("PendFondo");
                        if (tp.getParameterS("TipoFondello").Equals("laterale")) tpFondello = 1;
                        if (tp.getParameterS("TipoFondello").Equals("centrale")) tpFondello = 2;
                        if (tpFondello != 0)
                        {
                            raggioFondello = (double)tp.getParameter("RaggioFondello");
                            scabrezzaFondello = n * (double)tp.getParameter("RSFondello");
                        }
                        net.AddSezioneScat(tp.Nome, tpFondello,
                            forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m),
                            pendFondo, raggioFondello, formulaR, n, scabrezzaFondello);
                    }
                    else addError("La tipologia " + tp.Forma2D + " non è supportata", (int)zenlelixDataSetType.fgn_Tipologia, tp.ID);
                    tipologie.Add(tp.Nome);
                }
                try
                {
                    // Ac is divided by 10000 and Qn by 1000, as in the calculation; a failed
                    // segment ends the whole alignment.
                    double oAc = (double)arc.Ac / 10000;
                    double oPhi = arc.Phi;
                    double oWp = arc.Wp;
                    double oQn = (double)arc.Qn / 1000;
                    double oTr = arc.tr;
                    FgnNet.Tratto tr;
                    tr = net.AddTratto(arc.Nome, nodo1.Nome, nodo2.Nome, arc.getTipologia().Nome, arc.pendenza / 100,
                            arc.Lunghezza,
                            oAc, oPhi, oWp, oTr, Kp, oQn);
                    if (object.Equals(tr, null))
                    {
                        addError("Impossibile inserire il collettore <" + arc.Nome + ">", arc.zenlelixType(), arc.ID);
                        return messages;
                    }
                }
                catch (Exception e)
                {
                    addError("Impossibile inserire il collettore <" + arc.Nome + ">: " + e.Message, arc.zenlelixType(), arc.ID);
                    return messages;
                }
                int j = 2;
                while (j <= arc.getNumVertex() - 1)
                {
                    node1 = arc.getVertex(j);
                    if (object.Equals(node1, null))
                    {
                        j++;
                        continue;
                    }
                    // Interior vertices are divided by 100 in x and y before being added to the
                    // segment.
                    net.AddVerticeTratto(arc.Nome, new point3D(node1.x / 100, node1.y / 100, node1.z));
                    j++;
                }

            }
            // makeNet builds the links between segments, which isCapofogna, isRecapito and
            // findTratto below depend on.
            net.makeNet();

            //Individuazione reti

            double zini;
            // monte keeps the 1-based numbers of head segments. valle is 0 while no outlet has
            // been seen, then the outlet's number, and -1 once a second outlet appears.
            double zend;
            double dvalle = 0;
            List<int> monte = new List<int>();
            int valle = 0;
            for (int i = 1; i <= net.getTrattiCount(); i++)
            {
                if (net.isCapofogna(i - 1))
                    monte.Add(i);
                else if (net.isRecapito(i - 1))
                    if (valle == 0)
                        valle = i;
                    else valle = -1;
            }
            // With several collectors the network needs at least one head and exactly one outlet,
            // otherwise it stops after reporting. A single collector is taken as its own outlet.
            if (objs.Length > 1)
            {
                if (monte.Count < 1)
                    addError("non esistono capifogna");
                if (valle == 0)
                    addError("non esiste un recapito!");
                else if (valle == (-1))
                    addError("esiste più di un recapito!");
                if (monte.Count < 1 || valle <= 0)
                    return messages;
            }
            else
            {
                valle = 1;
                if (monte.Count < 1)
                    return messages;
            }
            // l is the outlet segment; every path must end at its upstream node Pic1.
            FgnNet.Tratto l = net.Tratti[valle - 1];
            addMessage("#INDIVIDUAZIONE PERCORSI");

            // For each head, the path follows findTratto from each segment's downstream node until
            // it reaches the outlet's upstream node or finds no next segment. The lengths are
            // summed and reported as the path length.
            for (int i = 1; i <= monte.Count; i++)
            {
                double ltot = 0;
                FgnNet.Tratto f = net.Tratti[monte[i - 1] - 1];
                addMessage("Percorso" + i.ToString() + ": " + f.Nome + "->" + l.Pic2);
                ltot += f.L;

                while (!f.Pic2.Equals(l.Pic1))
                {
                    int n = net.findTratto(f.Pic2, 1);
                    if (n == (-1))
                    { //tratto non trovato esce dal ciclo while
                        break;
                    }
                    f = net.Tratti[n];
                    ltot += f.L;
                }
                // A path counts as complete only when it reaches the outlet; otherwise an error
                // names the path number.
                if (f.Pic2.Equals(l.Pic1)) f = l;
                if (f.Nome != l.Nome) addError("Errore nel percorso: " + i.ToString());
                else addMessage("L[m]: " + ltot.ToString("0.##"));
            }
            // All computed flags are cleared before alignment, so the first path to reach a
            // segment fixes its heights.
            net.setCalcTratto(false);
            addMessage("#ALLINEAMENTO COLLETTORI");
            for (int i = 1; i <= monte.Count; i++)
            {
                FgnNet.Tratto mt = net.Tratti[monte[i - 1] - 1];
                addMessage("Percorso" + i.ToString() + ": " + mt.Nome + "->" + l.Pic2);

                // The head number is also used as an index into objs, which matches only while
                // every collector became a segment in the same order.
                zenlelixCollettoreScarico arcm = (zenlelixCollettoreScarico)objs[monte[i - 1] - 1];
                point3D pt = arcm.getBasePoint();
                pt.x += X0;
                pt.y += Y0;
                // The head starts at ground minus Zini and drops by Pend times L. For example
                // ground 120, Zini 1.5, Pend 0.01 and L 50 give 118.5 and 118.0.
                double zg = territorio.getZ(pt.x, pt.y, uSdM.cm, false);
                zini = zg - zmonte_fisso;
                zend = zini - mt.Pend * mt.L;
                mt.zini = zini;
                mt.zend = zend;
                addMessage("Tratto: " + mt.Nome + " zi:" + zini.ToString("0.##") + " ze:" + zend.ToString("0.##"));
                mt.bCalc = true;
                dvalle = zend;
                // Each following segment starts at the previous end height. The walk stops at a
                // segment already set by an earlier path, so shared downstream stretches keep the
                // first heights.
                while (!mt.Pic2.Equals(l.Pic1))
                {
                    int n = net.findTratto(mt.Pic2, 1);
                    if (n == (-1))
                    { //tratto non trovato esce dal ciclo while
                        break;
                    }
                    mt = net.Tratti[n];
                    if (mt.bCalc) break;                //nodo non calcolabile esce dal ciclo while
                    zini = dvalle;
                    mt.zini = zini;
                    zend = zini - mt.Pend * mt.L;
                    addMessage("Tratto: " + mt.Nome + " zi:" + zini.ToString("0.##") + " ze:" + zend.ToString("0.##"));
                    mt.bCalc = true;
                    mt.zend = zend;
                    dvalle = zend;
                }
                // The outlet segment is computed once, from the end height of the first path that
                // reaches it.
                if (mt.Pic2.Equals(l.Pic1))
                {
                    mt = l;
                    if (!mt.bCalc)
                    {
                        zini = dvalle;
                        mt.zini = zini;
                        zend = zini - mt.Pend * mt.L;
                        addMessage("Tratto: " + mt.Nome + " zi:" + zini.ToString("0.##") + " ze:" + zend.ToString("0.##"));
                        mt.bCalc = true;
                        mt.zend = zend;
                    }
                }
            }
            // Each collector's first-vertex z becomes the depth of the computed start height below
            // ground, and recalcQuote rebuilds the rest from it. Collector i is read as network
            // segment i.
            for (int i = 1; i <= objs.Length; i++)
            {
                zenlelixCollettoreScarico arc = (zenlelixCollettoreScarico)objs[i - 1];
                point3D pt = arc.getBasePoint();
                pt.x += X0;
                pt.y += Y0;
                double zg = territorio.getZ(pt.x, pt.y, uSdM.cm, false);
                arc.coords[0].z = zg - net.getZiniTratto(i);
                arc.recalcQuote(arc.coords[0].z);
            }
            return messages;
        }
        /// <summary>
        /// Exports the model to a .inp file next to the active file, asking before overwriting, and
        /// reports success.
        /// </summary>
        public void ExportToSWMM()
        {
            string filename = Path.ChangeExtension(getActiveFileName(0), "inp");
            if (File.Exists(filename))
                if (!zenlelixActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return;
            if (SaveAsSWMMInp(filename, null))
                zenlelixActionCommand.ShowMessage(this, this, "Esportazione eseguita con successo in: " + filename);
            return;
        }
        /// <summary>
        /// Reads an .inp file, converts the model to litres per second and replaces the network
        /// objects with it through fill. Any exception while parsing or filling makes it return
        /// false.
        /// </summary>
        public bool ImportFromSwmmInp(string filename)
        {
            string[] linee = File.ReadAllLines(filename);
            if (linee != null)
            {
                SWMM swmm = new SWMM();
                try
                {
                    string[] ids = swmm.import(linee);
                    swmm.changeUDM("LPS");
                    fill(swmm);
                }
                catch (Exception e)
                {
                    return false;
                }
                return true;

            }
            return false;
        }
        /// <summary>
        /// Parses an .inp file and, if parsing succeeds, recreates collectors from its conduit
        /// names only; a parse error returns without changes.
        /// </summary>
        public void createFromSWMMInp(string filename)
        {
            SWMM swmm = new SWMM();
            string[] linee = File.ReadAllLines(filename);
            try
            {
                string[] ids = swmm.import(linee);
            }
            catch (Exception e)
            {
                return;
            }
            getModelSWMM(swmm);
        }
        /// <summary>
        /// Replaces the network with the contents of an imported SWMM model. The affected data sets
        /// are cleared, then terrain, rain, series, patterns, curves, types, collectors, manholes,
        /// outfalls, storages and pumps are created in that order. Types come before collectors so
        /// conduits can refer to them.
        /// </summary>
        void fill(SWMM swmm)
        {
            double Qo = 0;
            rete = getFognatura();
            territorio = (zenlelixTerritorio)getTerritorio();
            territorio.coords = territorio.loadCoords(0);

            clearData((int)zenlelixDataSetType.ext_PuntoTopografico);
            clearData((int)zenlelixDataSetType.fgn_PozzettoFogna);
            clearData((int)zenlelixDataSetType.gis_TemporaleRif);
            clearData((int)zenlelixDataSetType.gis_Eventi);
            clearData((int)zenlelixDataSetType.fgn_AreaColante);
            clearData((int)zenlelixDataSetType.fgn_CollettoreScarico);
            clearData((int)zenlelixDataSetType.fgn_ScaricatoreCombinato);
            clearData((int)zenlelixDataSetType.fgn_Pompa);

            // Imported pipe types go into their own category, which is created on first import.
            if (getObject((int)zenlelixDataSetType.ges_CategoriaTipologia, "Descrizione", "Materiali.Tubazioni.SWMM") == null)
                zenlelixCategoriaTipologia.add(this, "Materiali.Tubazioni.SWMM", "CollettoreScarico");

            // When the model has backdrop limits, the terrain takes those bounds and its corners
            // are reloaded.
            if (swmm.backdrop.bLimits)
            {
                territorio.setDim(swmm.backdrop.xmin, swmm.backdrop.ymin, swmm.backdrop.xmax, swmm.backdrop.ymax, territorio.Quota);
                territorio.coords = territorio.loadCoords(0);
            }

            // Each junction becomes a topographic point at its invert plus its maximum depth.
            foreach (SWMM.Junction j in swmm.junctions)
            {
                zenlelixPuntoTopografico pt = zenlelixPuntoTopografico.add(this, j.Name, new point3D(j.x, j.y, j.Elev + j.Ymax));
                if (pt != null)
                    pt.Stile = "StilePuntoTopografico";
                // Qo tracks the top of the junctions and is then written to all four terrain
                // corners, giving a flat terrain at that height.
                if (j.Elev > Qo) Qo = j.Elev + j.Ymax;
            }

            //do plane
            for (int i = 1; i <= 4; i++)
                territorio.coords[i - 1].z = Qo;
            // The flat corners are saved so later ground lookups use them.
            territorio.saveCoords(0, territorio.coords);

            foreach (SWMM.RainGage rg in swmm.raingages)
            {
                zenlelixStazionePioggia pr = zenlelixStazionePioggia.add(this, rg.name);
                pr.Eventi = rg.Tseries;
            }

            // A time series is kept when its date is empty or parses as a date.
            foreach (SWMM.TimeSerie ts in swmm.timeseries)
            {
                DateTime tempo = DateTime.Today;
                if ((ts.Date.Equals("")) || DateTime.TryParse(ts.Date, out tempo))
                {
                    zenlelixTimeSerie.add(this, ts.Name, ts.getFullDate(), ts.Value);
                }
            }
            // Pattern types are mapped to their local names; unknown types are skipped.
            foreach (SWMM.Pattern ts in swmm.patterns)
            {
                string type = "";
                if (ts.TYPE.Equals("HOURLY")) type = "Orario";
                else if (ts.TYPE.Equals("MONTHLY")) type = "Mensile";
                else if (ts.TYPE.Equals("DAILY")) type = "Giornaliero";
                else if (ts.TYPE.Equals("WEEKEND")) type = "Weekend";
                if (!type.Equals(""))
                    zenlelixTimePattern.add(this, ts.Name, type, ts.Multiplier.ToArray());
            }
            foreach (SWMM.Curve ts in swmm.curves)
            {
                string type = "";
                // Both TYPEn and PUMPn names become "Pump typen"; other curve types are skipped.
                if (ts.TYPE.Equals("TYPE1") || ts.TYPE.Equals("PUMP1")) type = "Pump type1";
                else if (ts.TYPE.Equals("TYPE2") || ts.TYPE.Equals("PUMP2")) type = "Pump type2";
                else if (ts.TYPE.Equals("TYPE3") || ts.TYPE.Equals("PUMP3")) type = "Pump type3";
                else if (ts.TYPE.Equals("TYPE4") || ts.TYPE.Equals("PUMP4")) type = "Pump type4";
                if (!type.Equals(""))
                    zenlelixCurveTab.add(this, ts.Name, type, ts.points.ToArray());
            }

            // Only circular cross sections become types. Each gets the next free "CIRC" name,
            // takes geom1 as diameter, and its conduit is set to refer to it, with the conduit's N
            // as Manning roughness.
            foreach (SWMM.XSection s in swmm.xsections)
            {
                if (s.shape.Equals("CIRCULAR"))
                {
                    string Nome = getNextName((int)zenlelixDataSetType.fgn_Tipologia, "CIRC");
                    zenlelixTipologia tip = zenlelixTipologia.add(this, Nome, "CIRC da swmm", "CollettoreScarico", "Materiali.Tubazioni.SWMM", "Circolare", 0, 0, s.geom1, 0);
                    if (tip != null)
                    {
                        SWMM.Conduit cc = swmm.findConduit(s.link);
                        if (cc != null)
                        {
                            cc.Section = Nome;
                            tip.setParameter("Kms", cc.N);
                        }
                    }
                }
            }
            foreach (SWMM.Conduit c in swmm.conduits)
            {
                point3D[] pts = swmm.getLinkPolyline(c);
                if (pts != null)
                {
                    zenlelixCollettoreScarico col = zenlelixCollettoreScarico.add(this, c.Name, pts);
                    if (col != null)
                    {
                        col.Stile = "StileCollettore";
                        // A conduit without a section keeps the collector's default type.
                        if (!c.Section.Equals(""))
                            col.Tipologia = getTipologia(c.Section, false).Nome;
                        SWMM.Junction n1 = swmm.findJunction(c.Node1);
                        SWMM.Junction n2 = swmm.findJunction(c.Node2);
                        if (n1 != null && n2 != null)
                        {
                            col.coords = col.loadCoords(0);
                            double z1 = n1.Elev + c.Z1;
                            double z2 = n2.Elev + c.Z2;
                            // Slope in percent is minus the drop over length, so a falling conduit
                            // gets a positive value. For example z1 10, z2 9.5 and length 50 give
                            // -((9.5 - 10) / 50 * 100) = 1.
                            double p = -(((z2 - z1) / c.Length) * 100);
                            col.pendenza = p;
                            // The first-vertex depth is the ground height there minus the inlet
                            // invert, and recalcQuote derives the remaining heights from it and
                            // the slope.
                            double zt = territorio.getZ(col.coords[0].x, col.coords[0].y, uSdM.m, true);
                            double zm = zt - z1;
                            col.recalcQuote(zm);
                        }
                    }
                }
            }
            zenlelixPozzettoFogna poz;
            // Junctions become manholes placed at height 0; findElements links each one to the
            // collectors it touches.
            foreach (SWMM.Junction j in swmm.junctions)
            {
                point3D pt = new point3D(j.x, j.y, 0);
                poz = zenlelixPozzettoFogna.add(this, pt, "", "");
                if (poz != null)
                {
                    poz.Nome = j.Name;
                    poz.findElements();
                }
            }
            // Outfalls become outlet manholes. FREE, NORMAL and FIXED map to the three outlet
            // kinds, and only FIXED carries a stage value.
            foreach (SWMM.Outfall o in swmm.outfalls)
            {
                point3D pt = new point3D(o.x, o.y, o.Elev);
                poz = zenlelixPozzettoFogna.add(this, pt, "", "");
                if (poz != null)
                {
                    poz.Nome = o.Name;
                    poz.Funzione = "Recapito";
                    if (o.TYPE.Equals("FREE")) poz.TipoRecapito = "Libero";
                    else if (o.TYPE.Equals("NORMAL")) poz.TipoRecapito = "Normale";
                    else if (o.TYPE.Equals("FIXED"))
                    {
                        poz.TipoRecapito = "Fisso";
                        poz.fixed_stage = o.Stage;
                    }
                    poz.findElements();
                }

            }
            foreach (SWMM.Storage s in swmm.storages)
            {
                zenlelixVascaAccumulo serbatoio = zenlelixVascaAccumulo.add(this, "", s.x, s.y, s.Elev);
            }
            point3D ptIn, ptOut, ptA;
            // Each pump becomes two collectors, "<name>_IN" and "<name>_OUT", meeting at the
            // midpoint of its nodes, with a lifting station there. Nodes (0,0) and (10,4) give the
            // midpoint (5,2).
            foreach (SWMM.Pump p in swmm.pumps)
            {
                SWMM.Node n1 = swmm.findNode(p.Node1);
                SWMM.Node n2 = swmm.findNode(p.Node2);
                if (n1 != null && n2 != null)
                {
                    ptIn = new point3D(n1.x, n1.y);
                    ptOut = new point3D(n2.x, n2.y);
                    ptA = new point3D((n1.x + n2.x) / 2, (n1.y + n2.y) / 2);
                    zenlelixCollettoreScarico.add(this, p.Name + "_IN", new point3D[] { ptIn, ptA });
                    zenlelixCollettoreScarico.add(this, p.Name + "_OUT", new point3D[] { ptA, ptOut });
                    zenlelixSollevamento s = zenlelixSollevamento.add(this, "", ptA.x, ptA.y, ptA.z);
                }
            }
        }
        /// <summary>
        /// Runs a full SWMM simulation: deletes the old report and output, writes a fresh .inp,
        /// runs swmm5 on it and loads the binary output into results. executeProcess and
        /// executeProcessLabel report progress from 0 to 100.
        /// </summary>
        public List<zenlelixObjectMsgLink> simulate(int mode)
        {
            executeProcess = 0;
            executeProcessLabel = "Simulazione in corso...";
            clearMessages();
            string datfile = getActiveFileName(0);
            string processfile = edsPath + "\\SWMM\\swmm5.exe";
            string inp = Path.ChangeExtension(datfile, "inp");
            string rpt = Path.ChangeExtension(datfile, "rpt");
            string outf = Path.ChangeExtension(datfile, "out");
            string inf = Path.ChangeExtension(datfile, "simul");

            addCommentMessage("Eliminazione precedente simulazione");
            // File.Delete does not fail when the file is absent, so a first run goes through.
            File.Delete(rpt);
            File.Delete(outf);

            addCommentMessage("Creazione file .INP");
            executeProcess = 10;
            executeProcessLabel = "Creazione file .INP in corso...";
            try
            {
                // makeModelSWMM also stores this model in the field, which is the one that later
                // loads the output.
                SWMM swmm = makeModelSWMM(null);
                File.WriteAllLines(inp, swmm.getAsInpFile());
            }
            catch (Exception e)
            {
                addError("SWMM di schematizzazione: " + e);
                return messages;
            }

            addCommentMessage("Esecuzione processo esterno swmm5");
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = processfile;
            // The three paths are quoted so folders with spaces survive the command line.
            proc.StartInfo.Arguments = "\"" + inp + "\" \"" + rpt + "\" \"" + outf + "\"";
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardOutput = true;
            executeProcess = 30;
            executeProcessLabel = "Esecuzione processo esterno...";
            addCommentMessage("Module: " + proc.StartInfo.FileName);
            addCommentMessage("Arguments: " + proc.StartInfo.Arguments);
            // Standard output is read to the end before WaitForExit; waiting first can block both
            // sides when the output pipe fills.
            proc.Start();

            // Read the output stream first and then wait. 
            string output = proc.StandardOutput.ReadToEnd();
            addCommentMessage(output);

            // Wait for the process to end.
            proc.WaitForExit();
            // A missing .out file means swmm5 produced no results; the user is pointed to the .rpt
            // file when that exists.
            executeProcess = 80;
            executeProcessLabel = "Processo eseguito...";

            //open the .out file
            if (!File.Exists(outf))
            {
                addCommentMessage("File .out inesistente");
                if (File.Exists(rpt))
                {
                    addCommentMessage("Aprire il file .rpt");
                }
            }
            else
            {
                try
                {
                    // A non-zero code from loadOutput is reported as an error and the results are
                    // not loaded.
                    int err = swmm.loadOutput(File.Open(outf, FileMode.Open));
                    if (err != 0)
                    {
                        addError("SWMM Errore: " + err);
                        return messages;
                    }
                    addCommentMessage("Calcolo con SWMM avvenuto con successo");
                    executeProcess = 85;
                    executeProcessLabel = "Esportazione simulazione...";
                    addCommentMessage("Esportazione simulazione da swmm");

                    executeProcess = 95;
                    executeProcessLabel = "Caricamento simulazione...";
                    addCommentMessage("Caricamento simulazione in EvnoVo");
                    getResultsSWMM(swmm);
                }
                catch (Exception e)
                {
                    addError("Errore: " + e.Message);
                }
            }
            executeProcess = 100;
            executeProcessLabel = "Pronto";
            return messages;
        }
        /// <summary>
        /// Writes the model as an .inp file using the given options. Errors while building the
        /// model are shown to the user and give false.
        /// </summary>
        public bool SaveAsSWMMInp(string filename, Dictionary<string, string> options)
        {
            string[] linee = null;
            try
            {
                SWMM swmm = makeModelSWMM(options);
                linee = swmm.getAsInpFile();
            }
            catch (Exception e)
            {
                zenlelixActionCommand.ShowMessage(this, this, "Errore di schematizzazione del modello: " + e.Message);
                return false;
            }
            if (linee != null)
                File.WriteAllLines(filename, linee);
            else return false;
            return true;
        }
        /// <summary>
        /// Builds a SWMM model from the current objects. It refreshes the cached fields, creates
        /// the model, sets the map from the control-point corners 0 and 2, then calls the helpers
        /// in a fixed order.
        /// </summary>
        SWMM makeModelSWMM(Dictionary<string, string> options)
        {
            territorio = (zenlelixTerritorio)getTerritorio();
            calcOptions = (zenlelixCalcoloReteFognatura)getObject((int)zenlelixDataSetType.ges_CalcoloReteFognatura, 1);

            areeColanti = getObjects((int)zenlelixDataSetType.fgn_AreaColante);
            collettori = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            pozzetti = getObjects((int)zenlelixDataSetType.fgn_PozzettoFogna);

            swmm = new SWMM();
            swmm.title = "EXPORT FROM EVNOVO FOGNATURE: " + getActiveFileName(0);
            SWMMoptions = options;
            point3D[] coords = zenlelixGeoControlPoint.getBounds(this, false);
            if (coords != null && coords.Length == 4)
                swmm.setMap(coords[0].x, coords[0].y, coords[2].x, coords[2].y);
            // Options come first because the link builder reads LINK_OFFSETS.
            makeOptionsSWMM();
            makeModelLinksSWMM();
            // Links run before subcatchments because they write each collector's Origine, which
            // becomes the subcatchment outlet. Outfalls come last and skip names the link step
            // already created.
            makeModelSubcatchmentSWMM();
            makeCurvesSWMM();
            makeTimeSeriesSWMM();
            makePatternsSWMM();
            makeModelOutfall();

            return swmm;
        }
        /// <summary>
        /// Finds a network element near pt within prec, trying manholes, detention tanks, overflows
        /// and pumps in that order; the first match wins.
        /// </summary>
        zenlelixObject findNearestElementi(point3D pt, double prec)
        {
            zenlelixObject elem = zenlelixPozzetto.find(this, (int)zenlelixDataSetType.fgn_PozzettoFogna, pt, prec);
            if (elem == null)
                elem = zenlelixVasca.find(this, (int)zenlelixDataSetType.fgn_VascaLaminazione, pt, prec);
            if (elem == null)
                elem = zenlelixScaricatore.find(this, (int)zenlelixDataSetType.fgn_Scaricatore, pt, prec);
            if (elem == null)
                elem = zenlelixSollevamento.find(this, (int)zenlelixDataSetType.fgn_Pompa, pt, prec);
            return elem;
        }

        /// <summary>
        /// Replaces all collectors with one per conduit name, without geometry.
        /// </summary>
        void getModelSWMM(SWMM swmm)
        {
            clearData((int)zenlelixDataSetType.fgn_CollettoreScarico);
            foreach (SWMM.Conduit c in swmm.conduits)
            {
                zenlelixCollettoreScarico col = zenlelixCollettoreScarico.add(this, c.Name, null);
            }
        }
        /// <summary>
        /// Writes the SWMM results to a .simul text file as "time;name;quantity=value" lines, then
        /// clears the simulation records and reloads them from that file.
        /// </summary>
        void getResultsSWMM(SWMM swmm)
        {
            DateTime st = DateTime.Now;
            st = st.AddHours(ExtDateTime.getHours("0:00"));
            st = st.AddMinutes(ExtDateTime.getMinutes("0"));
            st = st.AddSeconds(swmm.reportStep);

            DateTime dt = DateTime.Now;

            string filename = Path.ChangeExtension(getActiveFileName(0), "simul");
            System.IO.TextWriter t = File.CreateText(filename);
            if (object.Equals(t, null)) return;
            string id, name;
            string _Time = "";
            t.WriteLine("#Simulazione: " + swmm.title);
            t.WriteLine("#Numero subcatchments: " + swmm.subcatchments);
            t.WriteLine("#Numero nodes: " + swmm.nodes);
            t.WriteLine("#Numero links: " + swmm.conduits);
            t.WriteLine("#Numero pollutions: " + swmm.pollulants);
            t.WriteLine("#Numero di periodi di simulazione: " + swmm.Nperiods);
            for (int i = 1; i <= swmm.Nperiods; i++)
            {
                t.WriteLine("#Periodo: " + i);
                // Period i is timed at the report start plus i report steps; with a 300 s step the
                // second period is 600 s after the start.
                dt = swmm.options.REPORT_START_DATE.AddSeconds(swmm.reportStep * i);
                _Time = dt.ToString("dd/MM/yyyy-HH:mm:ss");

                for (int incA = 1; incA <= swmm.subcatchments.Count; incA++)
                {
                    id = swmm.subcIDs[incA - 1].ToString();
                    name = "";
                    // Names come from the model's id-to-name maps. TryGetValue leaves null for an
                    // unknown id, which the prefix tests below allow for.
                    if (swmm.subcNames.Count > 0)
                        swmm.subcNames.TryGetValue(id, out name);

                    double rainfall = swmm.subcResultData[i - 1, incA - 1, 0];
                    double snowDepth = swmm.subcResultData[i - 1, incA - 1, 1];
                    double evaporation = swmm.subcResultData[i - 1, incA - 1, 2];
                    double infiltration = swmm.subcResultData[i - 1, incA - 1, 3];
                    double runOff = swmm.subcResultData[i - 1, incA - 1, 4];
                    double gWFlow = swmm.subcResultData[i - 1, incA - 1, 5];
                    double gWElev = swmm.subcResultData[i - 1, incA - 1, 6];
                    double wSOElev = swmm.subcResultData[i - 1, incA - 1, 7];

                    // Only subcatchments whose name starts with "Area" are written, with values in
                    // invariant culture so the decimal point is fixed.
                    if (name != null && name.StartsWith("Area"))
                    {
                        t.WriteLine(_Time + ";" + name + ";rainfall=" + rainfall.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        t.WriteLine(_Time + ";" + name + ";evap=" + evaporation.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        t.WriteLine(_Time + ";" + name + ";infil=" + infiltration.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        t.WriteLine(_Time + ";" + name + ";runoff=" + runOff.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                for (int incP = 1; incP <= swmm.nodes; incP++)
                {
                    id = swmm.nodesIDs[incP - 1].ToString();
                    name = "";
                    if (swmm.nodeNames.Count > 0)
                        swmm.nodeNames.TryGetValue(id, out name);

                    double depth = swmm.nodesResultData[i - 1, incP - 1, 0];
                    // Node head is divided by 100 before writing.
                    float head = swmm.nodesResultData[i - 1, incP - 1, 1] / 100.0f;
                    double volume = swmm.nodesResultData[i - 1, incP - 1, 2];
                    double flow = swmm.nodesResultData[i - 1, incP - 1, 3];
                    double inflow = swmm.nodesResultData[i - 1, incP - 1, 4];
                    double overflow = swmm.nodesResultData[i - 1, incP - 1, 5];

                    // Only nodes whose name starts with "Pozzetto" and links starting with
                    // "CollettoreScarico" are written.
                    if (name != null && name.StartsWith("Pozzetto"))
                    {
                        t.WriteLine(_Time + ";" + name + ";depth=" + ExtConvert.ToString(depth, 4));
                        t.WriteLine(_Time + ";" + name + ";head=" + ExtConvert.ToString(head, 4));
                        t.WriteLine(_Time + ";" + name + ";volume=" + ExtConvert.ToString(volume, 4));
                        t.WriteLine(_Time + ";" + name + ";latflow=" + ExtConvert.ToString(flow, 4));
                        t.WriteLine(_Time + ";" + name + ";inflow=" + ExtConvert.ToString(inflow, 4));
                        t.WriteLine(_Time + ";" + name + ";overflow=" + ExtConvert.ToString(overflow, 4));
                    }
                }
                for (int incL = 1; incL <= swmm.conduits.Count; incL++)
                {
                    id = swmm.linksIDs[incL - 1].ToString();
                    name = "";
                    if (swmm.linkNames.Count > 0)
                        swmm.linkNames.TryGetValue(id, out name);

                    // Link values go through the model's unit converters before being written,
                    // flow with 5 decimals and the rest with 4.
                    double flow = swmm.getConvSimulMC_SEC(swmm.linksResultData[i - 1, incL - 1, 0]);
                    double depth = swmm.getConvSimulCM(swmm.linksResultData[i - 1, incL - 1, 1]);
                    double velocity = swmm.getConvSimulM_SEC(swmm.linksResultData[i - 1, incL - 1, 2]);
                    double volume = swmm.getConvSimulM_SEC(swmm.linksResultData[i - 1, incL - 1, 3]);
                    double capacity = swmm.getConvSimulM_SEC(swmm.linksResultData[i - 1, incL - 1, 4]);
                    if (name != null && name.StartsWith("CollettoreScarico"))
                    {
                        t.WriteLine(_Time + ";" + name + ";flow=" + ExtConvert.ToString(flow, 5));
                        t.WriteLine(_Time + ";" + name + ";depth=" + ExtConvert.ToString(depth, 4));
                        t.WriteLine(_Time + ";" + name + ";velocity=" + ExtConvert.ToString(velocity, 4));
                        t.WriteLine(_Time + ";" + name + ";volume=" + ExtConvert.ToString(volume, 4));
                        t.WriteLine(_Time + ";" + name + ";capacity=" + ExtConvert.ToString(capacity, 4));
                    }
                }
            }
            t.Close();
            clearData((int)zenlelixDataSetType.ext_Simulazione);
            getObject((int)zenlelixDataSetType.ext_Simulazione).loadExternalData(filename);
        }
        /// <summary>
        /// Adds the rain gauge named raingage and its time series to the SWMM model, unless it
        /// already exists. "LeggePioggia" builds a hyetograph from the rain law; any other name
        /// uses the events of the matching rain station. Every path returns true.
        /// </summary>
        bool makeModelRainGageSWMM(string raingage)
        {
            if (swmm.findRainGage(raingage) != null) return true;
            if (raingage.Equals("LeggePioggia"))
            {
                lp = (zenlelixLeggePioggia)getObject((int)zenlelixDataSetType.ges_LeggePioggia, 1);
                if (lp != null)
                {
                    // The rain duration tp comes from the rain law, and the step dp has a default;
                    // both can be overridden by options.
                    double tp = ExtDateTime.getTotalHours(lp.tp);
                    double dp = 0.08333;
                    string stp = "";
                    string sdp = "";
                    string sformap = "uniforme";
                    if (SWMMoptions != null)
                        SWMMoptions.TryGetValue("tp", out stp);
                    if (stp != null) tp = Convert.ToDouble(stp);
                    if (SWMMoptions != null)
                        SWMMoptions.TryGetValue("dp", out sdp);
                    if (sdp != null) dp = Convert.ToDouble(sdp);
                    if (SWMMoptions != null)
                        SWMMoptions.TryGetValue("formap", out sformap);
                    if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[0]))
                    {
                        LeggePioggia leggePioggia = new LeggePioggia(lp.a, lp.n);
                        Ietogramma ieto = null;
                        // The hyetograph shape is "chicago" or "triangolare" when asked for,
                        // otherwise rectangular.
                        if (sformap != null && sformap == "chicago")
                            ieto = new Ietogramma(tp, dp, leggePioggia, Ietogramma.IetoType.chicago);
                        else if (sformap != null && sformap == "triangolare")
                            ieto = new Ietogramma(tp, dp, leggePioggia, Ietogramma.IetoType.triang);
                        else
                            ieto = new Ietogramma(tp, dp, leggePioggia, Ietogramma.IetoType.rett);
                        // Each hyetograph point is added to the series "TS_LP", and the gauge
                        // reads it as intensity with step dp written as HH:MM.
                        foreach (KeyValuePair<double, double> qc in ieto.F)
                            swmm.addTimeSerieTIME("TS_LP", ExtDateTime.getHHMM(qc.Key), qc.Value);
                        swmm.addRainGageTimeSeries(raingage, "INTENSITY", ExtDateTime.getHHMM(dp), 1.0, "TS_LP");
                    }
                    else if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[1]))
                    {
                        swmm.addRainGageTimeSeries(raingage, "INTENSITY", ExtDateTime.getHHMM(dp), 1.0, "TS_LP");
                    }
                }
            }
            else
            {
                zenlelixStazionePioggia sp = (zenlelixStazionePioggia)getObject((int)zenlelixDataSetType.gis_TemporaleRif, "Nome", raingage);
                if (sp != null)
                {
                    // A station's events go into the series "TS" plus the station name, read as
                    // hourly intensity.
                    string ts = "TS" + raingage;
                    zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.gis_Eventi, "Stazione", sp.Nome);
                    if (objs != null)
                    {
                        for (int i = 1; i <= objs.Length; i++)
                        {
                            zenlelixDatoEventoPioggia obj = (zenlelixDatoEventoPioggia)objs[i - 1];
                            swmm.addTimeSerieTIME(ts, obj.Orario, obj.i);
                        }
                        swmm.addRainGageTimeSeries(sp.Nome, "INTENSITY", "1:00", 1.0, ts);
                    }
                    else
                    {
                        addWarning("Mancano gli eventi nella stazione: " + sp.Nome);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Sets the fixed SWMM run options: litres per second, Horton infiltration, steady routing,
        /// elevation link offsets and 5-minute steps. Start and end are today.
        /// </summary>
        void makeOptionsSWMM()
        {
            string dsym = "6";
            if (SWMMoptions != null)
                SWMMoptions.TryGetValue("DurataSym", out dsym);
            // The duration in hours defaults to "6" when the option is missing.
            if (dsym == null) dsym = "6";
            swmm.options.FLOW_UNITS = "LPS";
            swmm.options.INFILTRATION = "HORTON";
            swmm.options.FLOW_ROUTING = "STEADY";
            swmm.options.LINK_OFFSETS = "ELEVATION";
            swmm.options.FORCE_MAIN_EQUATION = "H-W";
            swmm.options.IGNORE_RAINFALL = false;
            swmm.options.IGNORE_SNOWMELT = false;
            swmm.options.IGNORE_GROUNDWATER = false;
            swmm.options.IGNORE_ROUTING = false;
            swmm.options.IGNORE_QUALITY = false;
            swmm.options.SKIP_STEADY_STATE = false;
            swmm.options.START_DATE = DateTime.Now;
            swmm.options.START_TIME = "00:00:00";
            swmm.options.END_DATE = DateTime.Now;
            // A format on a string argument is ignored, so "6" gives an end time of "6:00:00" on
            // the same day as the start.
            swmm.options.END_TIME = string.Format("{0:2}:00:00", dsym);
            swmm.options.REPORT_START_DATE = swmm.options.START_DATE;
            swmm.options.REPORT_START_TIME = swmm.options.START_TIME;
            swmm.options.REPORT_STEP = "00:05";
            swmm.options.WET_STEP = "00:05";
            swmm.options.DRY_STEP = "00:05";
            swmm.options.ROUTING_STEP = "00:05";
            swmm.options.LENGTHENING_STEP = 0;
            swmm.options.VARIABLE_STEP = 0.75;
            swmm.options.INERTIAL_DAMPING = "NONE";
            swmm.options.NORMAL_FLOW_LIMITED = "BOTH";
            swmm.options.MIN_SURFAREA = 0.0;
            swmm.options.MIN_SLOPE = 0.0;
            swmm.options.TEMPDIR = "";
            return;

        }
        /// <summary>
        /// Copies the stored curves into the SWMM model. "Pump type1" becomes "PUMP1", because
        /// Substring(9) drops the 9-character "Pump type" prefix.
        /// </summary>
        void makeCurvesSWMM()
        {
            string type, name;
            zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.ges_Curva);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                {
                    zenlelixCurveTab ts = obj as zenlelixCurveTab;
                    type = ts.Tipo;
                    if (type.StartsWith("Pump type"))
                        type = "PUMP" + type.Substring(9);
                    if (ts.Curva != null)
                    {
                        SWMM.Curve c = new SWMM.Curve(ts.Nome, type);
                        for (int i = 1; i <= ts.Curva.Count; i++)
                            c.addPoint(ts.Curva[i - 1].value1, ts.Curva[i - 1].value2);
                        swmm.curves.Add(c);
                    }
                }
            }
        }
        /// <summary>
        /// Adds one SWMM time-series entry per stored value, dated with the value's short date
        /// string.
        /// </summary>
        void makeTimeSeriesSWMM()
        {
            string type, name;
            zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.ges_TimeSerie);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                {
                    zenlelixTimeSerie ts = obj as zenlelixTimeSerie;
                    if (ts.Serie != null)
                    {
                        for (int i = 1; i <= ts.Serie.Count; i++)
                        {
                            TimeValue tv = ts.Serie[i - 1];
                            SWMM.TimeSerie s = new SWMM.TimeSerie(ts.Nome, tv.data.ToShortDateString(), "", "0", tv.value);
                            swmm.timeseries.Add(s);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Copies the stored time patterns and their multipliers into the SWMM model, passing the
        /// stored type text unchanged.
        /// </summary>
        void makePatternsSWMM()
        {
            string type, name;
            zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.ges_PeriodoTemporale);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                {
                    zenlelixTimePattern ts = obj as zenlelixTimePattern;
                    type = ts.Tipo;
                    if (ts.Pattern != null)
                    {
                        SWMM.Pattern p = new SWMM.Pattern(ts.Nome, type);
                        for (int i = 1; i <= ts.Pattern.Count; i++)
                            p.Multiplier.Add(ts.Pattern[i - 1].value);
                        swmm.patterns.Add(p);
                    }
                }
            }
        }
        /// <summary>
        /// Gauge name used by catchments; it is set when the rain-law gauge is created.
        /// </summary>
        string curRainGage = "";
        /// <summary>
        /// Creates the rain gauges, then subcatchments. Catchments that drain into a collector mark
        /// that collector as served and add their outline as polygon points. Each collector with
        /// its own Ac that is not served by a catchment becomes a subcatchment draining into the
        /// collector's upstream node.
        /// </summary>
        void makeModelSubcatchmentSWMM()
        {
            string id = "";
            string raingage = curRainGage;
            string outlet = "";
            double area = 0;
            double impr = 0;
            double width = 0;
            double slope = 0.01;
            double curbs = 0;
            double snowpack = 0;
            double imperv_n = 0.01;
            double perv_n = 0.1;
            double imperv_sp = 0.05;
            double perv_sp = 0.05;
            double pctzero = 25.0;
            string route_to = "OUTLET";
            double maxrate = 3d;
            double minrate = 0.5;
            double decay = 4;
            double dryTime = 7;
            double maxInfil = 0;
            string[] vals;
            List<string> listaId = new List<string>();

            // With stations, each gets a gauge and raingage ends holding the last name; otherwise
            // the rain-law gauge is used.
            if (stazioni != null)
            {
                foreach (zenlelixObject obj in stazioni)
                {
                    raingage = obj.getVarS("Nome");
                    if (!makeModelRainGageSWMM(raingage))
                        throw new Exception("Impossibile inserire il raingage: " + raingage);
                }
            }
            else
            {
                raingage = "LeggePioggia";
                if (!makeModelRainGageSWMM(raingage))
                    throw new Exception("Impossibile inserire il raingage: " + raingage);
                curRainGage = raingage;

            }
            if (areeColanti != null)
            {
                foreach (zenlelixObject obj in areeColanti)
                {
                    // Every catchment starts from the same default parameters.
                    id = "";
                    raingage = curRainGage;
                    outlet = "";
                    area = 0;
                    impr = 0;
                    width = 0;
                    slope = 0.01;
                    curbs = 0;
                    snowpack = 0;
                    imperv_n = 0.01;
                    perv_n = 0.1;
                    imperv_sp = 0.05;
                    perv_sp = 0.05;
                    pctzero = 25.0;
                    route_to = "OUTLET";
                    maxrate = 3d;
                    minrate = 0.5;
                    decay = 4.0;
                    dryTime = 7.0;
                    maxInfil = 0.0;
                    zenlelixAreaColante ac = (zenlelixAreaColante)obj;
                    if (!ac.Recapito.Equals("") && !ac.Recapito.Equals("(non assegnato)"))
                    {
                        // A catchment draining into a collector takes as outlet the manhole within
                        // 100 of its first vertex, or else the collector's Origine. Otherwise the
                        // receiver is looked up as a manhole, then as another catchment.
                        zenlelixCollettoreScarico col = (zenlelixCollettoreScarico)getElementByLinkName((int)zenlelixDataSetType.fgn_CollettoreScarico, ac.Recapito);
                        if (col != null)
                        {
                            col.coords = col.loadCoords(0);
                            zenlelixPozzetto poz = zenlelixPozzetto.find(this, (int)zenlelixDataSetType.fgn_PozzettoFogna, col.coords[0], 100);
                            if (poz != null)
                                outlet = poz.Nome;
                            else
                                outlet = col.Origine;
                            listaId.Add(col.Nome);
                        }
                        else
                        {
                            zenlelixPozzettoFogna pz = (zenlelixPozzettoFogna)getElementByLinkName((int)zenlelixDataSetType.fgn_PozzettoFogna, ac.Recapito);
                            if (pz != null)
                            {
                                outlet = pz.Nome;
                            }
                            else
                            {
                                zenlelixAreaColante ar = (zenlelixAreaColante)getElementByLinkName((int)zenlelixDataSetType.fgn_AreaColante, ac.Recapito);
                                if (ar != null)
                                    outlet = ar.Nome;
                            }
                        }
                    }
                    id = ac.Nome;
                    ac.coords = ac.loadCoords(0);
                    if (ac.coords != null)
                    {
                        foreach (point3D pt in ac.coords)
                        {
                            SWMM.linkPoint l = new SWMM.linkPoint(ac.Nome, pt.x, pt.y);
                            swmm.polygons.Add(l);
                        }
                    }
                }
            }
            if (collettori != null)
            {
                foreach (zenlelixObject obj in collettori)
                {
                    zenlelixCollettoreScarico ac = (zenlelixCollettoreScarico)obj;
                    // Collectors served by a catchment are skipped so the same area is not counted
                    // twice.
                    if (ac.Ac > 0 && (!listaId.Contains(ac.Nome)))
                    {
                        id = ac.Nome + "_Ac";
                        outlet = ac.Origine;
                        // Area is Ac / 10000, impervious share is 1 - Phi and width is the square
                        // root of Ac. For example Ac 2500 and Phi 0.6 give 0.25, 0.4 and 50.
                        area = (double)ac.Ac / 10000.0;
                        impr = 1 - ac.Phi;
                        width = Math.Sqrt(ac.Ac);
                        slope = 0.01;
                        // An empty Origine means no upstream node was written, so the model cannot
                        // be built and an exception is thrown.
                        if (outlet.Equals("")) throw new Exception("Impossibile inserire il collettore: " + id + " => origine sconosciuta");

                        swmm.addSubcatchment(id, raingage, outlet, area, impr, width, slope, curbs, ac.getLinkName());
                        swmm.addSubarea(id, imperv_n, perv_n, imperv_sp, perv_sp, pctzero, route_to);
                        swmm.addInfiltrationHorton(id, maxrate, minrate, decay, dryTime, maxInfil);
                    }
                }
            }

        }
        /// <summary>
        /// Turns each collector into a SWMM conduit between two nodes and adds nodes at its ends,
        /// reusing a junction within 1 of that point. It then replaces each junction named after a
        /// pump with a pump link.
        /// </summary>
        void makeModelLinksSWMM()
        {
            int n = 0;
            // Conduits always use Manning roughness, read from each type's Kms parameter; a zero
            // value throws.
            string formulaR = "MS";
            string KR = "Kms";
            string id;
            zenlelixObject[] objs;
            if (collettori != null)
            {
                foreach (zenlelixObject obj in collettori)
                {
                    n++;
                    zenlelixPozzettoFogna poz;
                    zenlelixVascaAccumulo sca;
                    zenlelixSollevamento pom;
                    zenlelixCollettoreScarico c = (zenlelixCollettoreScarico)obj;
                    zenlelixTipologia tp = c.getTipologia();

                    zenlelixForma2D f = tp.Forma2D;
                    c.coords = c.loadCoords(0);
                    double marginPozz = 0;
                    double ztub = 0;
                    // d is the section height in metres; a zero height only adds a warning.
                    double d = f.getAltezza(uSdM_L.m);
                    if (d == 0) addWarning("Il progetto del collettore: " + c.Nome + " ha altezza nulla");
                    double n1 = (double)tp.getParameter(KR);
                    if (n1 == 0)
                    {
                        throw new Exception("coefficiente di Manning non corretto nel collettore: " + c.Nome + " (" + tp.Nome + ")");
                    }
                    point3D pt = zenlelixRappresentazioneMultiLinea.getFirstVertex(c);
                    if (object.Equals(pt, null))
                    {
                        continue;
                    }
                    double zPozzTerreno = territorio.getZ(pt.x, pt.y, uSdM.m, false);
                    double diamPozz = 0;
                    // Invert height is ground minus vertex z minus section height (ztub is 0).
                    // Ground 100, z 1.5 and d 0.4 give 98.1, and a node depth of 1.9.
                    double zinv = zPozzTerreno - pt.z - d - ztub;
                    double profPozz = zPozzTerreno - zinv;
                    double offsetColl = ztub;
                    id = "";
                    string nodeid = "";
                    SWMM.Junction j = swmm.findJunction(pt.x, pt.y, 1);
                    if (j == null)
                    {
                        // A new end node becomes an ordinary manhole, an outlet of the manhole's
                        // outlet kind, a storage, or a pump junction, whichever is found first at
                        // the point. An unmatched point gets the name "<counter>i".
                        poz = (zenlelixPozzettoFogna)zenlelixPozzetto.find(this, (int)zenlelixDataSetType.fgn_PozzettoFogna, pt, 1);
                        if (poz != null)
                        {
                            nodeid = poz.Nome;
                            id = poz.getLinkName();
                            if (!poz.Funzione.Equals("Recapito"))
                                swmm.addJunction(nodeid, zinv, profPozz, diamPozz, marginPozz, offsetColl, id);
                            else
                            {
                                if (poz.TipoRecapito.Equals("Libero"))
                                    swmm.addOutfallFree(nodeid, zinv, false, id);
                                else if (poz.TipoRecapito.Equals("Normale"))
                                    swmm.addOutfallNormal(nodeid, zinv, false, id);
                                else if (poz.TipoRecapito.Equals("Fisso"))
                                    swmm.addOutfallFixed(nodeid, zinv, poz.fixed_stage, false, id);
                            }
                        }
                        else
                        {
                            sca = (zenlelixVascaAccumulo)zenlelixVasca.find(this, (int)zenlelixDataSetType.fgn_ScaricatoreCombinato, pt, 1);
                            if (sca != null)
                            {
                                nodeid = sca.Nome;
                                id = sca.getLinkName();
                                swmm.addStorageFunctional(nodeid, zinv, profPozz, diamPozz, 0, 0, 10, offsetColl, 0, id);
                            }
                            else
                            {
                                pom = zenlelixSollevamento.find(this, (int)zenlelixDataSetType.fgn_Pompa, pt, 1);
                                if (pom != null)
                                {
                                    nodeid = pom.Nome;
                                    id = pom.getLinkName();
                                    swmm.addJunction(nodeid, zinv, profPozz, diamPozz, marginPozz, offsetColl, id);
                                }
                                else
                                {
                                    nodeid = n.ToString() + "i";
                                    id = c.getLinkName();
                                    swmm.addJunction(nodeid, zinv, profPozz, diamPozz, marginPozz, offsetColl, id);
                                }
                            }
                        }
                        // Coordinates are added only for new nodes; a reused junction keeps its
                        // own.
                        swmm.addCoord(nodeid, pt.x, pt.y);
                    }
                    else nodeid = j.Name;
                    double offsetIni = ztub;
                    // With elevation offsets the conduit starts at the invert height, otherwise at
                    // ztub.
                    if (swmm.options.LINK_OFFSETS.StartsWith("ELEV")) offsetIni = zinv + ztub;
                    id = "";
                    point3D pt2 = zenlelixRappresentazioneMultiLinea.getLastVertex(c);
                    if (pt2 == null)
                    {
                        continue;
                    }
                    double zPozzTerreno_2 = territorio.getZ(pt2.x, pt2.y, uSdM.m, false);
                    double zinv_2 = zPozzTerreno_2 - pt2.z - d - ztub;
                    double profPozz_2 = zPozzTerreno_2 - zinv_2;
                    string id2 = "";
                    string nodeid_2 = "";
                    // The downstream end follows the same rules, and an unmatched point gets
                    // "<counter>e".
                    SWMM.Junction j2 = swmm.findJunction(pt2.x, pt2.y, 1);
                    if (j2 == null)
                    {
                        poz = (zenlelixPozzettoFogna)zenlelixPozzetto.find(this, (int)zenlelixDataSetType.fgn_PozzettoFogna, pt2, 1);
                        if (poz != null)
                        {
                            nodeid_2 = poz.Nome;
                            id2 = poz.getLinkName();
                            if (!poz.Funzione.Equals("Recapito"))
                                swmm.addJunction(nodeid_2, zinv_2, profPozz_2, diamPozz, marginPozz, offsetColl, id2);
                            else
                            {
                                if (poz.TipoRecapito.Equals("Libero"))
                                    swmm.addOutfallFree(nodeid_2, zinv_2, false, id2);
                                else if (poz.TipoRecapito.Equals("Normale"))
                                    swmm.addOutfallNormal(nodeid_2, zinv_2, false, id2);
                                else if (poz.TipoRecapito.Equals("Fisso"))
                                    swmm.addOutfallFixed(nodeid_2, zinv_2, poz.fixed_stage, false, id2);
                            }
                        }
                        else
                        {
                            sca = (zenlelixVascaAccumulo)zenlelixVasca.find(this, (int)zenlelixDataSetType.fgn_ScaricatoreCombinato, pt2, 1);
                            if (sca != null)
                            {
                                nodeid_2 = sca.Nome;
                                id2 = sca.getLinkName();
                                swmm.addStorageFunctional(nodeid_2, zinv_2, profPozz_2, diamPozz, 0, 0, 10, offsetColl, 0, id2);
                            }
                            else
                            {
                                pom = zenlelixSollevamento.find(this, (int)zenlelixDataSetType.fgn_Pompa, pt2, 1);
                                if (pom != null)
                                {
                                    nodeid_2 = pom.Nome;
                                    id2 = pom.getLinkName();
                                    swmm.addJunction(nodeid_2, zinv_2, profPozz_2, diamPozz, marginPozz, offsetColl, id2);
                                }
                                else
                                {
                                    nodeid_2 = n.ToString() + "e";
                                    id2 = c.getLinkName();
                                    swmm.addJunction(nodeid_2, zinv_2, profPozz_2, diamPozz, marginPozz, offsetColl, id2);
                                }
                            }
                        }
                        swmm.addCoord(nodeid_2, pt2.x, pt2.y);
                    }
                    else nodeid_2 = j2.Name;

                    double offsetEnd = ztub;
                    if (swmm.options.LINK_OFFSETS.StartsWith("ELEV")) offsetEnd = zinv_2 + ztub;

                    swmm.addConduit(c.Nome, nodeid, nodeid_2, c.Lunghezza, n1, offsetIni, offsetEnd, marginPozz, c.getLinkName());
                    // The upstream node name is written back to the collector, where the
                    // subcatchment step reads it as the outlet.
                    c.Origine = nodeid;
                    int j1 = 2;
                    while (j1 <= c.getNumVertex() - 1)
                    {
                        point3D node1 = c.getVertex(j1);
                        if (object.Equals(node1, null))
                        {
                            j1++;
                            continue;
                        }
                        swmm.addVertex(c.Nome, node1.x, node1.y);
                        j1++;
                    }

                    // Only "Circolare cava", "Scatolare" and "Trapezia" sections are supported;
                    // any other type throws with the collector name. The circular diameter is
                    // divided by 1000.
                    if (tp.Forma2D.Tipo.Equals("Circolare cava"))
                        swmm.addXSectionCircular(c.Nome, c.diametroInterno / 1000);
                    else if (tp.Forma2D.Tipo.Equals("Scatolare"))
                        swmm.addXSectionRectangularClosed(c.Nome, tp.Forma2D.getLunghezza(uSdM_L.m), tp.Forma2D.getLarghezza(uSdM_L.m));
                    else if (tp.Forma2D.Tipo.Equals("Trapezia"))
                        swmm.addXSectionTrapezoidal(c.Nome, tp.Forma2D.getLunghezza(uSdM_L.m), tp.Forma2D.getLarghezza(uSdM_L.m), 1, 1);
                    else
                        throw new Exception("Sezione <" + tp.Forma2D.Tipo + "> non disponibile nel collettore: " + c.Nome);
                }
            }
            objs = getObjects((int)zenlelixDataSetType.fgn_Pompa);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                {
                    zenlelixSollevamento p = obj as zenlelixSollevamento;
                    // A pump whose junction has one incoming and one outgoing conduit replaces
                    // them. The junction, both conduits and their sections are removed and one
                    // pump joins the outer nodes, so A to P to B becomes a pump from A to B.
                    SWMM.Junction pozz = swmm.findJunction(p.Nome);
                    if (pozz != null)
                    {
                        SWMM.Conduit c1 = swmm.findConduitByEndNode(pozz.Name);
                        SWMM.Conduit c2 = swmm.findConduitByStartNode(pozz.Name);
                        if (c1 != null && c2 != null)
                        {
                            string nodeUp = c1.Node1;
                            string nodeDown = c2.Node2;
                            swmm.junctions.Remove(pozz);

                            SWMM.XSection x = swmm.findXSection(c1.Name);
                            swmm.conduits.Remove(c1);
                            if (x != null) swmm.xsections.Remove(x);

                            SWMM.XSection x2 = swmm.findXSection(c2.Name);
                            swmm.conduits.Remove(c2);
                            if (x2 != null) swmm.xsections.Remove(x2);

                            swmm.addPump(p.Nome, nodeUp, nodeDown, "PUMP", true, 0, 0, pozz.Tag);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds outlet manholes not yet in the model as outfalls, with invert at ground minus the
        /// manhole z, plus their coordinates.
        /// </summary>
        void makeModelOutfall()
        {
            if (pozzetti != null)
            {
                foreach (zenlelixObject obj in pozzetti)
                {
                    if (obj.getVarS("Funzione").Equals("Recapito"))
                        if ((swmm.findOutfall(obj.getVarS("Nome")) == null))
                        {
                            zenlelixPozzettoFogna o = obj as zenlelixPozzettoFogna;
                            double quota = territorio.getZ(o.getX(0), o.getY(0), uSdM.m, false);
                            double invQuota = quota - o.getZ(0);
                            if (o.TipoRecapito.Equals("Libero"))
                                swmm.addOutfallFree(o.Nome, invQuota, false, o.getLinkName());
                            else if (o.TipoRecapito.Equals("Normale"))
                                swmm.addOutfallNormal(o.Nome, invQuota, false, o.getLinkName());
                            else if (o.TipoRecapito.Equals("Fisso"))
                                swmm.addOutfallFixed(o.Nome, invQuota, o.fixed_stage, false, o.getLinkName());
                            swmm.addCoord(o.Nome, o.getX(0), o.getY(0));
                        }
                }
            }
        }
        /// <summary>
        /// Runs the hydraulic calculation. It resets collector results, builds an FgnNet with
        /// sections, segments, inflows, overflows, pumps and tanks, and stops on any error. It then
        /// runs the network and writes flows, times and fill ratios back to collectors. Finally it
        /// checks velocity and fill limits per collector and writes a summary into the calculation
        /// record.
        /// </summary>
        public override List<zenlelixObjectMsgLink> calculate(int mode)
        {
            clearMessages();
            // Only mode 2 calculates; any other mode returns a placeholder message.
            if (mode != 2)
            {
                addMessage("...");
                return messages;
            }
            string id;
            string formulaR = "GS";
            string KR = "Kgs";
            bool bGerarchia = false;
            List<string> tipologie = new List<string>();
            zenlelixFognatura fgn = (zenlelixFognatura)getObject((int)zenlelixDataSetType.Fognatura, 1);
            // A missing sewer, rain-law or calculation record returns null instead of a message
            // list.
            if (fgn == null) return null;
            zenlelixLeggePioggia lp = (zenlelixLeggePioggia)getObject((int)zenlelixDataSetType.ges_LeggePioggia, 1);
            if (lp == null) return null;
            zenlelixCalcoloReteFognatura cp = (zenlelixCalcoloReteFognatura)getObject((int)zenlelixDataSetType.ges_CalcoloReteFognatura, 1);
            if (cp == null) return null;

            // A configuration other than "modello" is switched in for the run and restored at the
            // end in the EI variant.
            if (cp.Configurazione != "modello") setConfigurationModel(cp.Configurazione);
            addMessage("#ELABORAZIONE: " + getActiveFileName(0));
            addMessage("#IMPOSTAZIONE PARAMETRI DI CALCOLO");
            addMessage("Tipo di fognatura: " + fgn.Tipo);
            if (!fgn.Tipo.ToLower().Equals("nera"))
            {
                addMessage("Metodo di calcolo: " + cp.Metodo);
                addMessage("Precisione: " + cp.Precisione.ToString());
            }
            // bCalculate stays false until the run reaches the end, so any early return leaves it
            // false.
            bCalculate = false;
            if (cp.Formula.Equals(FgnNet._ListofFormula[0]))
            {
                formulaR = "GS";
                KR = "Kgs";
            }
            else if (cp.Formula.Equals(FgnNet._ListofFormula[1]))
            {
                formulaR = "MS";
                KR = "Kms";
            }
            else if (cp.Formula.Equals(FgnNet._ListofFormula[2]))
            {
                formulaR = "CB";
                KR = "Kcb";
            }
            else if (cp.Formula.Equals(FgnNet._ListofFormula[3]))
            {
                formulaR = "CK";
                KR = "Kck";
            }
            if (!fgn.Tipo.ToLower().Equals("nera"))
                addMessage("Legge di pioggia: " + lp.Descrizione);
            addMessage("Formula di resistenza: " + formulaR);
            // Type usage is refreshed before the calculation.
            UpdateUtilizzoTipologie();

            zenlelixObject[] arcs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            if (arcs == null || arcs.Length == 0)
            {
                addError("La rete non ha collettori!");
                return messages;
            }

            // "Solo verifica" skips building and running the network and goes straight to the
            // checks, which call veridr on each collector.
            if (!cp.Metodo.Equals("Solo verifica"))
            {
                executeProcess = 0;
                executeProcessLabel = "Creazione modello di calcolo";
                addMessage("#CREAZIONE MODELLO DI CALCOLO");
                point3D node1;
                string node1_id = "";
                string node2_id = "";
                FgnNet net = null;
                try
                {
                    net = new FgnNet(true);
                }
                catch (Exception e)
                {
                    addError("Impossibile usare il modulo di calcolo: " + e.Message);
                    return messages;
                }
                net.setTipo(fgn.Tipo);
                net.setPrecisione(cp.Precisione);
                // Iannelli and K reservoir methods work everywhere; plain reservoir and
                // concentration-time methods only in the EI variant.
                if (cp.Metodo.Equals("Invaso-Iannelli")) net.setMetodoIannelli(cp.Cotecchia);
                else if (cp.Metodo.Equals("Invaso-K"))
                    net.setMetodoInvasoK(ExtStrings.indexOf(cp.FormulaK, FgnNet._ListofFormulaK));
                else if (zenlelixTaskManager.isEI())
                {
                    if (cp.Metodo.Equals("Invaso")) net.setMetodoInvaso();
                    else if (cp.Metodo.Equals("Corrivazione")) net.setMetodoCorrivazione();
                    else addError("Metodo di calcolo <" + cp.Metodo + "> non previsto in questa versione");
                }
                else addError("Metodo di calcolo <" + cp.Metodo + "> non previsto in questa versione");

                // Foul ("nera") networks carry no rain, so no rain law is set for them.
                if (!fgn.Tipo.ToLower().Equals("nera"))
                {
                    string[] tipiLeggePioggia = LegPio._ListofTipoLeggePioggia;
                    // The EI variant offers an extended list of rain laws; three-parameter and
                    // VAPI laws work only with the concentration-time method.
                    if (zenlelixTaskManager.isEI()) tipiLeggePioggia = LegPio._ListofTipoLeggePioggiaPlus;
                    if (lp.Descrizione.Equals(tipiLeggePioggia[0]))
                        net.setLeggePioggiaMonomia1(lp.a, lp.n);
                    else if (lp.Descrizione.Equals(tipiLeggePioggia[1]))
                        net.setLeggePioggiaMonomia2(lp._a, lp._n, lp.to, lp.a1, lp.n1);
                    else if (zenlelixTaskManager.isEI())
                    {
                        if (lp.Descrizione.Equals(tipiLeggePioggia[2]))
                        {
                            net.setLeggePioggia3Parametri(lp.__a, lp.b, lp.m);
                            if (!cp.Metodo.Equals("Corrivazione"))
                                addError("Legge di pioggia a 3 parametri disponibile solo per il metodo della Corrivazione");
                        }
                        else if (lp.Descrizione.Equals(tipiLeggePioggia[3]))
                        {
                            net.setLeggePioggiaVAPI(lp.Compartimento, lp.ValoriVAPI);
                            if (!cp.Metodo.Equals("Corrivazione"))
                                addError("Legge di pioggia VAPI disponibile solo per il metodo della Corrivazione");
                        }
                        else addError("Legge di pioggia non supportata");
                    }
                    else addError("Legge di pioggia non supportata");
                    net.setPuppini(lp.Puppini);
                    net.setFantoli(lp.Fantoli);
                }

                double Kp = 1;
                Kp = zenlelixParser.resolveD(this, "CalcoloReteFognatura.Kp");
                cp.verifica = "Verifica non disponibile";
                // All result fields are zeroed and the check text reset before the build, so
                // values from a previous run do not survive a failed one.
                for (int i = 1; i <= arcs.Length; i++)
                {
                    zenlelixCollettoreScarico arc = (zenlelixCollettoreScarico)arcs[i - 1];
                    arc.Qo = 0;
                    arc.setVar("Qnt", 0);
                    arc.setVar("Qntp", 0);
                    arc.setVar("Qpt", 0);
                    arc.setVarD("Kinvaso", 0);
                    arc.setVarD("u", 0);
                    arc.setVarD("tc", 0);
                    arc.setVarD("GrNere", 0);
                    arc.setVarD("intensità", 0);
                    arc.setVarD("SumAc", 0);
                    arc.setVarD("AvgPhi", 0);
                    arc.setVarD("Wo", 0);
                    arc.setVarD("hmin", 0);
                    arc.setVarD("hnp", 0);
                    arc.setVarD("Vmin", 0);
                    arc.setVarD("Vnp", 0);
                    arc.setVarS("VerificaIdraulica", "Non disponibile");
                }

                for (int i = 1; i <= arcs.Length; i++)
                {
                    zenlelixCollettoreScarico arc = (zenlelixCollettoreScarico)arcs[i - 1];
                    id = arc.objectName() + "." + arc.Nome;
                    node1 = zenlelixRappresentazioneMultiLinea.getFirstVertex(arc);
                    if (node1 == null)
                    {
                        addError("Impossibile modellare il collettore: " + arc.Nome);
                        continue;
                    }
                    // Node ids use the collector index, as in makeNet.
                    node1_id = i + "_1";
                    node2_id = i + "_2";
                    FgnNet.Picchetto nodo1 = net.AddNodo(node1_id, node1.x, node1.y, node1.z);
                    if (nodo1 == null) continue;
                    node1 = zenlelixRappresentazioneMultiLinea.getLastVertex(arc);
                    if (node1 == null) continue;
                    FgnNet.Picchetto nodo2 = net.AddNodo(node2_id, node1.x, node1.y, node1.z);
                    if (nodo2 == null) continue;
                    zenlelixTipologia tp = arc.getTipologia();
                    if (tp == null || tp.Nome.Equals(""))
                    {
                        addError(new zenlelixObjectMsgLink("Tipologia non definita nel collettore: " + arc.Nome, arc.zenlelixType(), arc.ID));
                        continue;
                    }
                    // With the automatic flags on, the calculation length and slope are copied
                    // from the geometric ones before being checked.
                    if (fgn.LungCalcAutom) arc.lunghezza_calc = arc.Lunghezza;
                    if (fgn.PendCalcAutom) arc.pendenza_calc = arc.pendenza;
                    zenlelixForma2D forma = tp.Forma2D;
                    // A collector with zero or negative length or slope is reported and left out.
                    if (arc.lunghezza_calc <= 0)
                    {
                        addError(new zenlelixObjectMsgLink("Lunghezza di calcolo errata[" + arc.lunghezza_calc.ToString() + "] nel collettore: " + arc.Nome, arc.zenlelixType(), arc.ID));
                        continue;
                    }
                    if (arc.pendenza_calc <= 0)
                    {
                        addError(new zenlelixObjectMsgLink("Pendenza di calcolo errata[" + Math.Round(arc.pendenza_calc).ToString() + "%] nel collettore: " + arc.Nome, arc.zenlelixType(), arc.ID));
                        continue;
                    }
                    if (forma == null)
                    {
                        addError(new zenlelixObjectMsgLink("Tipologia non corretta nel collettore: " + arc.Nome, arc.zenlelixType(), arc.ID));
                        continue;
                    }
                    if (!tipologie.Contains(tp.Nome))
                    {
                        double n = (double)tp.getParameter(KR);
                        if (n == 0)
                        {
                            addError("La tipologia " + tp.Nome + " non ha un coefficiente di scabrezza valido", (int)zenlelixDataSetType.fgn_Tipologia, arc.getTipologia().ID);
                            continue;
                        }
                        // Sections are added once per type name. Types with an unsupported shape
                        // are still marked as done, so their error is reported once.
                        if (forma.Tipo.StartsWith("Circolare"))
                            net.AddSezioneCirc(arc.getTipologia().Nome, forma.getDiametroInterno(uSdM_L.m), formulaR, n);
                        else if (forma.Tipo.StartsWith("Ovoidale"))
                            net.AddSezioneOvoid(arc.getTipologia().Nome, forma.getDiametroInterno(uSdM_L.m), formulaR, n);
                        else if (forma.Tipo.StartsWith("Scatolare"))
                        {
                            int tpFondello = 0;
                            double pendFondo = 0;
                            double raggioFondello = 0;
                            double scabrezzaFondello = n;
                            // Box sections here take the floor slope, the invert kind and the
                            // radius (half the shape's diameter) from the shape itself.
                            pendFondo = forma.getPendenza();
                            if (forma.Tipo.Contains("laterale")) tpFondello = 1;
                            else if (forma.Tipo.Contains("centrale")) tpFondello = 2;
                            if (tpFondello != 0)
                            {
                                raggioFondello = forma.getDiametro(uSdM_L.m) / 2;
                                scabrezzaFondello = n * (double)tp.getParameter("RSFondello");
                            }
                            net.AddSezioneScat(tp.Nome, tpFondello,
                                forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m),
                                pendFondo, raggioFondello, formulaR, n, scabrezzaFondello);
                        }
                        else if (forma.Tipo.Equals("Trapezia"))
                        {
                            // Trapezoidal sections need FGN.16. The side angle is turned into a
                            // slope with tan, so 45 degrees gives 1.
                            if (zenlelixTaskManager.app.getFlag("FGN.16"))
                                net.AddSezioneTrap(arc.getTipologia().Nome,
                                    forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m),
                                    Math.Tan(forma.getInclinazione() * Math.PI / 180), formulaR, n);
                            else
                            {
                                addError("La tipologia " + tp.Nome + " trapezia non è disponibile con la presente configurazione",
                                    (int)zenlelixDataSetType.fgn_Tipologia, arc.getTipologia().ID);
                                continue;
                            }
                        }
                        else addError("La tipologia " + tp.Forma2D.Tipo + " non è supportata", (int)zenlelixDataSetType.fgn_Tipologia, tp.ID);
                        tipologie.Add(tp.Nome);
                    }
                    try
                    {
                        double oAc = (double)arc.Ac / 10000;
                        double oPhi = arc.Phi;
                        double oWp = arc.Wp;
                        double oQn = (double)arc.Qn / 1000;
                        double oTr = arc.tr;
                        // Foul networks drop area, runoff and Wp; stormwater ("bianca") networks
                        // drop Qn; mixed ("mista") ones keep both. Each warns when its input flow
                        // source is zero.
                        if (fgn.Tipo.ToLower().Equals("nera"))
                        {
                            oAc = 0;
                            oPhi = 0;
                            oWp = 0;
                            if (oQn == 0) addWarning("Collettore <" + arc.Nome + "> con Qn=0", arc.zenlelixType(), arc.ID);
                        }
                        else if (fgn.Tipo.ToLower().Equals("bianca"))
                        {
                            oQn = 0;
                            if (oAc == 0) addWarning("Collettore <" + arc.Nome + "> con Ac=0", arc.zenlelixType(), arc.ID);
                        }
                        else if (fgn.Tipo.ToLower().Equals("mista"))
                        {
                            if (oQn == 0 && oAc == 0) addWarning("Collettore <" + arc.Nome + "> con Qn=0 e Ac=0", arc.zenlelixType(), arc.ID);
                        }
                        FgnNet.Tratto tr;
                        tr = net.AddTratto(arc.Nome, nodo1.Nome, nodo2.Nome, arc.getTipologia().Nome, arc.pendenza_calc / 100,
                                arc.lunghezza_calc,
                                oAc, oPhi, oWp, oTr, Kp, oQn);
                        if (tr == null)
                        {
                            addError("Impossibile inserire il collettore <" + arc.Nome + ">", arc.zenlelixType(), arc.ID);
                            return messages;
                        }
                        // linkName ties the segment back to the collector.
                        tr.linkName = arc.getLinkName();
                    }
                    catch (Exception e)
                    {
                        addError("Impossibile inserire il collettore <" + arc.Nome + ">: " + e.Message, arc.zenlelixType(), arc.ID);
                        return messages;
                    }
                    // Interior vertices 2 to n-1 become segment shape points.
                    for (int j = 2; j <= zenlelixRappresentazioneMultiLinea.getNumVertex(arc) - 1; j++)
                    {
                        node1 = zenlelixRappresentazioneMultiLinea.getVertex(arc, j);
                        if (node1 != null)
                            net.AddVerticeTratto(arc.Nome, new point3D(node1.x, node1.y, node1.z));
                    }
                }

                // A pipe hierarchy (EI with FGN.7) adds its sections to the network and passes
                // them to setGerarchia, so the network can pick larger sections; bGerarchia then
                // allows types to be replaced in the results.
                if (zenlelixTaskManager.isEI() && zenlelixTaskManager.app.getFlag("FGN.7"))
                {
                    string gerarchia = zenlelixParser.resolve(this, "ProgettoReteFognatura.Gerarchia");
                    if (!gerarchia.Equals("") && !gerarchia.Equals("(non assegnato)"))
                    {
                        zenlelix.fgn.zenlelixGerarchiaTubazioni ger = (zenlelix.fgn.zenlelixGerarchiaTubazioni)getObject((int)zenlelixDataSetType.ges_GerarchiaFognatura, "Nome", gerarchia);
                        if (!object.Equals(ger, null))
                        {
                            List<string> sezioni = new List<string>();
                            zenlelixObjectInSelection[] elementi = ger.Elementi;
                            if (!object.Equals(elementi, null))
                            {
                                for (int k = 1; k <= elementi.Length; k++)
                                {
                                    zenlelixTipologia tg = (zenlelixTipologia)elementi[k - 1].getZenlelixObject(this);
                                    if (object.Equals(tg, null)) continue;
                                    zenlelixForma2D fg = tg.Forma2D;
                                    if (fg == null) continue;
                                    double n = (double)tg.getParameter(KR);
                                    if (n == 0)
                                    {
                                        addError("La tipologia " + tg.Nome + " non ha un coefficiente di scabrezza valido", (int)zenlelixDataSetType.fgn_Tipologia, tg.ID);
                                    }
                                    else if (tg.Forma2D.Tipo.StartsWith("Circolare"))
                                    {
                                        net.AddSezioneCirc(tg.Nome, fg.getDiametroInterno(uSdM_L.m), formulaR, n);
                                        sezioni.Add(tg.Nome);
                                    }
                                    else if (tg.Forma2D.Tipo.StartsWith("Ovoidale"))
                                    {
                                        net.AddSezioneOvoid(tg.Nome, fg.getDiametroInterno(uSdM_L.m), formulaR, n);
                                        sezioni.Add(tg.Nome);
                                    }
                                    else if (tg.Forma2D.Tipo.StartsWith("Scatolare"))
                                    {
                                        int tpFondello = 0;
                                        double pendFondo = 0;
                                        double raggioFondello = 0;
                                        double scabrezzaFondello = n;
                                        pendFondo = (double)tg.getParameter("PendFondo");
                                        if (tg.getParameterS("TipoFondello").Equals("laterale")) tpFondello = 1;
                                        if (tg.getParameterS("TipoFondello").Equals("centrale")) tpFondello = 2;
                                        if (tpFondello != 0)
                                        {
                                            raggioFondello = (double)tg.getParameter("RaggioFondello");
                                            scabrezzaFondello = n * (double)tg.getParameter("RSFondello");
                                        }
                                        net.AddSezioneScat(tg.Nome, tpFondello,
                                            fg.getLunghezza(uSdM_L.m), fg.getAltezza(uSdM_L.m),
                                            pendFondo, raggioFondello, formulaR, n, scabrezzaFondello);
                                        tipologie.Add(tg.Nome);
                                        sezioni.Add(tg.Nome);
                                    }
                                    else addError("La tipologia " + tg.Forma2D.Tipo + " non è supportata", (int)zenlelixDataSetType.fgn_Tipologia, tg.ID);
                                }
                                if (sezioni.Count > 0)
                                {
                                    net.setGerarchia(sezioni.ToArray());
                                    bGerarchia = true;
                                }
                            }
                            else addError("Gerarchia senza elementi");
                        }
                        else addError("Gerarchia non corretta");
                    }
                }

                // Inflow points are numbered after the segments already added. With 12 segments,
                // the second inflow gets nodes "14_1" and "14_2".
                zenlelixObject[] immissioni = getObjects((int)zenlelixDataSetType.fgn_ImmissioneFognatura);
                if (immissioni != null && immissioni.Length != 0)
                {
                    int nTratti = net.Tratti.Count;
                    for (int k = 1; k <= immissioni.Length; k++)
                    {
                        zenlelixImmissioneFognatura imm = (zenlelixImmissioneFognatura)immissioni[k - 1];
                        id = imm.objectName() + "." + imm.Nome;
                        node1 = zenlelixRappresentazioneMultiLinea.getFirstVertex(imm);
                        if (node1 == null)
                        {
                            addError("Impossibile modellare l'immissione: " + imm.Nome);
                            continue;
                        }
                        node1_id = (nTratti + k).ToString() + "_1";
                        node2_id = (nTratti + k).ToString() + "_2";
                        FgnNet.Picchetto nodo1 = net.AddNodo(node1_id, node1.x, node1.y, node1.z);
                        if (nodo1 == null) continue;
                        node1 = zenlelixRappresentazioneMultiLinea.getLastVertex(imm);
                        if (node1 == null) continue;
                        FgnNet.Picchetto nodo2 = net.AddNodo(node2_id, node1.x, node1.y, node1.z);
                        if (nodo2 == null) continue;
                        try
                        {
                            FgnNet.Tratto tr = null;
                            // Constant inflows pass a fixed flow, rational ones pass area (divided
                            // by 10000), Phi and Tc; other kinds are skipped.
                            if (imm.Tipo.Contains("costante"))
                                tr = net.AddTrattoImmissione(imm.Nome, nodo1.Nome, nodo2.Nome, imm.Qp);
                            else if (imm.Tipo.Contains("razionale"))
                                tr = net.AddTrattoImmissione(imm.Nome, nodo1.Nome, nodo2.Nome, (double)imm.Ac / 10000, imm.Phi, imm.Tc);
                            else continue;
                            if (tr == null)
                            {
                                addError("Impossibile inserire l'immissione <" + imm.Nome + ">", imm.zenlelixType(), imm.ID);
                                return messages;
                            }
                            tr.linkName = imm.getLinkName();
                        }
                        catch (Exception e)
                        {
                            addError("Impossibile inserire l'immissione <" + imm.Nome + ">: " + e.Message, imm.zenlelixType(), imm.ID);
                            return messages;
                        }
                        for (int j = 2; j <= zenlelixRappresentazioneMultiLinea.getNumVertex(imm) - 1; j++)
                        {
                            node1 = zenlelixRappresentazioneMultiLinea.getVertex(imm, j);
                            if (node1 != null)
                                net.AddVerticeTratto(imm.Nome, new point3D(node1.x, node1.y, node1.z));
                        }
                    }
                }

                // Overflows attach to the collector named by their link, and the number attached
                // is passed to the network.
                if (zenlelixTaskManager.isEI())
                {
                    zenlelixObject[] scaricatori = getObjects((int)zenlelixDataSetType.fgn_Scaricatore);
                    if (scaricatori != null && scaricatori.Length != 0)
                    {
                        int nScaricatori = 0;
                        for (int k = 1; k <= scaricatori.Length; k++)
                        {
                            zenlelixScaricatore sc = (zenlelixScaricatore)scaricatori[k - 1];
                            if (sc.Disabilitato) continue;
                            zenlelixCollettoreScarico col = (zenlelixCollettoreScarico)zenlelixObjectLink.getZenlelixObject(this, sc.Link);
                            if (col != null)
                            {
                                net.AddScaricatoreTratto(sc.Nome, col.Nome, sc.QScar, sc.Q);
                                nScaricatori++;
                            }
                        }
                        net.setScaricatori(nScaricatori);
                    }
                }
                if (zenlelixTaskManager.isEI())
                {
                    zenlelixObject[] sollevamenti = getObjects((int)zenlelixDataSetType.fgn_Pompa);
                    if (sollevamenti != null && sollevamenti.Length != 0)
                    {
                        for (int k = 1; k <= sollevamenti.Length; k++)
                        {
                            zenlelixSollevamento soll = (zenlelixSollevamento)sollevamenti[k - 1];
                            if (soll.Disabilitato) continue;
                            // Pumps and tanks are tied to the network node at their position with
                            // zero tolerance. A pump is added only when it names a curve.
                            string picchetto = net.findPicchetto(soll.getX(0), soll.getY(0), 0);
                            if (picchetto != "")
                            {
                                double lMandata = soll.LMandata;
                                if (soll.getCurvaS() != "")
                                {
                                    FgnNet.Sollevamento fs = net.AddSollevamento(soll.Nome, picchetto, lMandata, 100, 0.001, 0);
                                    if (fs != null) fs.Curva = soll.getCurvaS();
                                }
                            }
                            else addMessage("Impossibile aggungere il sollevamento: " + soll.Nome);
                        }
                    }
                }
                if (zenlelixTaskManager.isEI())
                {
                    zenlelixObject[] vasche = getObjects((int)zenlelixDataSetType.fgn_VascaLaminazione);
                    if (vasche != null && vasche.Length != 0)
                    {
                        for (int k = 1; k <= vasche.Length; k++)
                        {
                            zenlelixVascaLaminazione vasca = (zenlelixVascaLaminazione)vasche[k - 1];
                            if (vasca.Disabilitato) continue;
                            string picchetto = net.findPicchetto(vasca.getX(0), vasca.getY(0), 0);
                            if (picchetto != "")
                                net.AddVascaLaminazione(vasca.Nome, picchetto, vasca.Volume, vasca.calcQscar());
                            else addMessage("Impossibile aggungere la vasca di laminazione: " + vasca.Nome);
                        }
                    }
                }

                // Each collector's own verify check runs before the calculation and its failures
                // count as errors.
                for (int i = 1; i <= arcs.Length; i++)
                {
                    zenlelixObject obj = arcs[i - 1];
                    zenlelixCheck chk = obj.getCheck(zenlelixObject.checkMode.verify);
                    if (!object.Equals(chk, null))
                        if (!chk.bResult)
                            addError(obj.objectName() + "." + obj.getName() + ": " + chk.status, obj.zenlelixType(), obj.ID);
                }
                // The network must hold one segment per collector and inflow. Any element left out
                // above makes the counts differ, which is reported as an error and stops the run
                // below.
                if (net.Tratti.Count != getDataCount((int)zenlelixDataSetType.fgn_CollettoreScarico) + getDataCount((int)zenlelixDataSetType.fgn_ImmissioneFognatura))
                    addError("Problema interno di modellazione della rete");
                if (mode == 1 && (getCountMessages(zenlelixObjectMsgLink.Tipo.warning) != 0 || getCountMessages(zenlelixObjectMsgLink.Tipo.error) != 0))
                {
                    executeProcess = 100;
                    cp.verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
                    addCommentMessage(cp.verifica);
                    return messages;
                }
                // Any error stops here, before the network is run, and the check text says so.
                if (getCountMessages(zenlelixObjectMsgLink.Tipo.error) > 0)
                {
                    executeProcess = 100;
                    cp.verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                    addCommentMessage(cp.verifica);
                    return messages;
                }
                addMessage("Numero di tratti: " + net.Tratti.Count.ToString());
                addMessage("Numero di nodi: " + net.Picchetti.Count.ToString());
                executeProcess = 30;
                executeProcessLabel = "Calcolo rete";
                try
                {
                    addMessage("#ELABORAZIONE DELLA RETE");
                    net.Calculate();
                    // The calculation log is saved in the temp folder under the file name plus the
                    // model extension.
                    net.saveLog(getTempPath() + getActiveFileName(2) + getModelExt() + ".log");
                }
                catch (Exception e)
                {
                    int errType = 0;
                    int errID = 0;
                    // On failure the network's error record names the element and kind. It is
                    // linked to the collector of that name when one exists, and the log is still
                    // saved.
                    if (!net.err.objName.Equals(""))
                    {
                        zenlelixObject errObj = getObject((int)zenlelixDataSetType.fgn_CollettoreScarico, "Nome", net.err.objName);
                        if (errObj != null)
                        {
                            errType = errObj.zenlelixType();
                            errID = errObj.ID;
                        }
                    }
                    if (net.err.errno == FgnNet.Err.NonConverge)
                        addError("Non converge nel tratto: <" + net.err.objName + "> " + net.err.msg, errType, errID);
                    else if (net.err.errno == FgnNet.Err.SezInsuffQPioggia)
                        addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, errType, errID);
                    else if (net.err.errno == FgnNet.Err.SezInsuffQmax)
                        addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, errType, errID);
                    else if (net.err.errno == FgnNet.Err.BiforcateStructure)
                        addError("Rete biforcata: <" + net.err.objName + "> " + net.err.msg, errType, errID);
                    else addError("Errore di calcolo: " + e.Message);
                    net.saveLog(getTempPath() + getActiveFileName(2) + getModelExt() + ".log");
                    return messages;
                }
                executeProcess = 60;
                executeProcessLabel = "Calcolo portate";
                addMessage("Calcolo portate nei collettori");
                double tcMax = 0;
                double Qmax = 0;
                string nomeQmax = "";
                // Reaching here means every collector became a segment in array order, so
                // collector i is segment i for every result getter.
                for (int i = 1; i <= arcs.Length; i++)
                {
                    zenlelixCollettoreScarico arc = (zenlelixCollettoreScarico)arcs[i - 1];
                    if (bGerarchia)
                    {
                        string tipologiaOld = arc.getTipologia().Nome;
                        string tipologiaNew = net.getSezTratto(i);
                        // With a hierarchy, the network's chosen section replaces the collector
                        // type and the change is reported.
                        if (!tipologiaNew.Equals(tipologiaOld))
                        {
                            arc.Tipologia = getTipologia(tipologiaNew, true).Nome;
                            addMessage("Modificata tipologia: " + tipologiaOld + "=>" + tipologiaNew);
                        }
                    }
                    // Flow sums are multiplied by 1000; the fill ratio, minimum and peak depths
                    // are multiplied by 100 before storing.
                    arc.setVar("Qnt", net.getSumQnTratto(i) * 1000);
                    arc.setVar("Qntp", net.getSumQnpTratto(i) * 1000);
                    arc.setVar("Qpt", net.getQpTratto(i));
                    double Qtot = net.getQtotTratto(i);
                    arc.setVarD("Qo", Qtot);
                    // The largest total flow and its collector are kept for the summary.
                    if (Qtot > Qmax)
                    {
                        Qmax = Qtot;
                        nomeQmax = arc.Nome;
                    }
                    arc.setVarD("Kinvaso", net.getKinvasoTratto(i));
                    arc.setVarD("u", net.getUTratto(i));
                    arc.setVarD("tc", net.getDurataCriticaTratto(i));
                    if (arc.tc > tcMax) tcMax = arc.tc;
                    arc.setVarD("GrNere", net.getGrnTratto(i) * 100);
                    // Rain-based results are stored only outside foul networks and are zeroed
                    // there; depth and speed of the foul flow are skipped for stormwater networks.
                    if (!fgn.Tipo.ToLower().Equals("nera"))
                    {
                        arc.setVarD("intensità", net.getIntensitàTratto(i));
                        arc.setVarD("SumAc", net.getSumAcTratto(i));
                        arc.setVarD("AvgPhi", net.getAvgPhiTratto(i));
                        arc.setVarD("Wo", net.getWoTratto(i));
                    }
                    else
                    {
                        arc.setVarD("intensità", 0);
                        arc.setVarD("SumAc", 0);
                        arc.setVarD("AvgPhi", 0);
                        arc.setVarD("Wo", 0);
                    }
                    if (!fgn.Tipo.ToLower().Equals("bianca"))
                    {
                        arc.setVarD("hmin", net.gethnTratto(i) * 100);
                        arc.setVarD("hnp", net.gethnpTratto(i) * 100);
                        arc.setVarD("Vmin", net.getVnTratto(i));
                        arc.setVarD("Vnp", net.getVnpTratto(i));
                    }
                    if (zenlelixTaskManager.isEI())
                    {
                        if (!net.getScaricatoreTratto(i).Equals(""))
                        {
                            zenlelixScaricatore sc = (zenlelixScaricatore)getObject((int)zenlelixDataSetType.fgn_Scaricatore, "Nome", net.getScaricatoreTratto(i));
                            if (sc != null) sc.setVar("Qs", net.getQtotscarTratto(i));
                        }
                    }
                }
                if (zenlelixTaskManager.isEI())
                {
                    zenlelixObject[] sollevamenti = getObjects((int)zenlelixDataSetType.fgn_Pompa);
                    if (sollevamenti != null && sollevamenti.Length != 0)
                    {
                        for (int k = 1; k <= sollevamenti.Length; k++)
                        {
                            zenlelixSollevamento soll = (zenlelixSollevamento)sollevamenti[k - 1];
                            if (!soll.Disabilitato) soll.Qsoll = net.getQSollevata(soll.Nome);
                        }
                    }
                }
                if (zenlelixTaskManager.isEI())
                {
                    zenlelixObject[] vasche = getObjects((int)zenlelixDataSetType.fgn_VascaLaminazione);
                    if (vasche != null && vasche.Length != 0)
                    {
                        for (int k = 1; k <= vasche.Length; k++)
                        {
                            zenlelixVascaLaminazione vasca = (zenlelixVascaLaminazione)vasche[k - 1];
                            if (!vasca.Disabilitato) vasca.Qscar = net.getQVascaScaricata(vasca.Nome);
                        }
                    }
                }
                if (!nomeQmax.Equals(""))
                {
                    // Flows below 1 are shown multiplied by 1000, so 0.35 is reported as 350
                    // l/sec.
                    if (Qmax < 1)
                        addMessage("Qmax: " + (Qmax * 1000).ToString("0.##") + " l/sec nel tratto: " + nomeQmax);
                    else
                        addMessage("Qmax: " + Qmax.ToString("0.##") + " mc/sec nel tratto:" + nomeQmax);
                }
                if (!fgn.Tipo.ToLower().Equals("nera") && tcMax > 0)
                    addMessage("Tempo di corrivazione del bacino: " + tcMax.ToString("0") + " minuti");
                // The largest critical duration is saved on the design record as the catchment's
                // concentration time.
                if (zenlelixTaskManager.isEI())
                {
                    zenlelixProgettoReteFognatura prg = (zenlelixProgettoReteFognatura)getObject((int)zenlelixDataSetType.ges_ProgettoReteFognatura, 1);
                    if (prg != null) prg.setVar("Tc", tcMax);
                }
                executeProcess = 80;
                executeProcessLabel = "Verifica idraulica elementi";
                addMessage("Verifica idraulica elementi");
            }

            // Checks each collector against the limits in the calculation record; a limit of zero
            // or less is not checked. The first failed limit replaces a passing status, and later
            // ones are appended.
            for (int i = 1; i <= arcs.Length; i++)
            {
                zenlelixCollettoreScarico arc = (zenlelixCollettoreScarico)arcs[i - 1];
                if (cp.Metodo.Equals("Solo verifica"))
                    arc.veridr();
                zenlelixVerifica ver = arc.getVerifica(0);
                if (ver == null) continue;
                if (cp.Vmax > 0)
                {
                    double V = arc.getVarD("V");
                    // For example V 3.2 with Vmax 3 gives "V>Vmax(3.2>3)".
                    if (V > cp.Vmax)
                    {
                        string msg = "V>Vmax(" + V.ToString("0.##") + ">" + cp.Vmax.ToString() + ")";
                        if (ver.bResult)
                        {
                            ver.bResult = false;
                            ver.status = msg;
                        }
                        else ver.status = ver.status + " " + msg;
                    }
                }
                if (cp.Vmin > 0)
                {
                    double V = arc.getVarD("Vmin");
                    // For stormwater networks the minimum test uses the normal speed V instead of
                    // Vmin.
                    if (fgn.Tipo.Equals("bianca")) V = arc.getVarD("V");
                    if (V < cp.Vmin)
                    {
                        string msg = "V<Vmin(" + V.ToString("0.##") + "<" + cp.Vmin.ToString() + ")";
                        if (ver.bResult)
                        {
                            ver.bResult = false;
                            ver.status = msg;
                        }
                        else ver.status = ver.status + " " + msg;
                    }
                }
                if (cp.Grmax > 0)
                {
                    if (arc.getVarD("Gr") > cp.Grmax)
                    {
                        string msg = "Gr>Grmax(" + arc.getVarD("Gr").ToString("0.##") + ">" + cp.Grmax.ToString() + ")";
                        if (ver.bResult)
                        {
                            ver.bResult = false;
                            ver.status = msg;
                        }
                        else ver.status = ver.status + " " + msg;
                    }
                }
                if (cp.Grmin > 0)
                {
                    if (arc.getVarD("Gr") < cp.Grmin)
                    {
                        string msg = "Gr>Grmin(" + arc.getVarD("Gr").ToString("0.##") + "<" + cp.Grmin.ToString() + ")";
                        if (ver.bResult)
                        {
                            ver.bResult = false;
                            ver.status = msg;
                        }
                        else ver.status = ver.status + " " + msg;
                    }
                }
                // The check text is stored on the collector. Failures become warnings, and a
                // passing collector runs veridr.
                arc.setVarS("VerificaIdraulica", ver.status);
                if (!ver.bResult)
                    addWarning(arc.objectName() + "." + arc.Nome + ": " + ver.status, arc.zenlelixType(), arc.ID);
                else arc.veridr();
            }
            executeProcess = 100;
            executeProcessLabel = "";
            // The summary text counts errors and warnings added during the whole run.
            int nWarnings = getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
            int nErrori = getCountMessages(zenlelixObjectMsgLink.Tipo.error);
            if (nErrori > 0 && nWarnings > 0) cp.verifica = "ATTENZIONE " + nErrori.ToString() + " errori " + nWarnings.ToString() + " avvertenze";
            else if (nErrori > 0) cp.verifica = "ATTENZIONE " + nErrori.ToString() + " errori";
            else if (nWarnings > 0) cp.verifica = "ATTENZIONE " + nWarnings.ToString() + " avvertenze";
            else cp.verifica = "Verifica OK";
            bCalculate = true;
            if (zenlelixTaskManager.isEI() && cp.Configurazione != "modello") restoreModel(cp.Configurazione);
            return messages;
        }
        /// <summary>
        /// Adds a topographic point at ground height for every collector vertex that has no point
        /// within 1; a collector needs at least two vertices. GIS-linked points are updated through
        /// georeferencing.
        /// </summary>
        public override void makePoints()
        {
            territorio = (zenlelixTerritorio)getTerritorio();
            if (territorio == null) return;
            zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                {
                    point3D[] coords = obj.loadCoords(0);
                    if (coords != null && coords.Length >= 2)
                    {
                        foreach (point3D pt in coords)
                        {
                            zenlelixPuntoTopografico punto = zenlelixPuntoTopografico.find(this, pt, 1);
                            if (punto == null)
                            {
                                double z = territorio.getZ(pt.x, pt.y, uSdM.m, false);
                                point3D ptz = new point3D(pt.x, pt.y, z);
                                punto = zenlelixPuntoTopografico.add(this, "", ptz);
                                if (punto != null && punto.isGis())
                                    zenlelixGeoreferenziazione.updateObjByCAD(this, punto, ptz);
                            }
                        }
                    }
                }
            }
        }
        public override void alignSR(int start_drawmode)
        {
        }
        /// <summary>
        /// The cost estimate uses the standard procedure, built by makeStandardComputo.
        /// </summary>
        public override bool IsComputoStandard()
        {
            return true;
        }
        /// <summary>
        /// Builds a standard cost estimate: price categories, price items for every used pipe and
        /// manhole type, an excavation item when profile sections exist, and the estimate rules.
        /// Types are read from linked sewer models and from this model.
        /// </summary>
        public override void makeStandardComputo()
        {
            zenlelixCategoriaElencoPrezzi.add(this, "Tubazioni");
            zenlelixCategoriaElencoPrezzi.add(this, "Pozzetti");
            zenlelixCategoriaElencoPrezzi.add(this, "Scavi");
            zenlelixCategoriaComputo.add(this, "Condotte");
            zenlelixCategoriaComputo.add(this, "Pozzetti");
            zenlelixCategoriaComputo.add(this, "Scavi");
            zenlelixObject[] modelli = getObjects((int)zenlelixDataSetType.ext_Modello);
            if (modelli != null)
            {
                foreach (zenlelixObject obj in modelli)
                {
                    zenlelixModel model = obj as zenlelixModel;
                    // Only linked models of type "Fognatura" with a loaded component are read;
                    // their type usage is refreshed first.
                    if (model.Tipo != "Fognatura") continue;
                    zenlelixComponent cmp = model.getComponent();
                    if (cmp == null) continue;
                    cmp.UpdateUtilizzoTipologie();
                    zenlelixObject[] tipologieModello = cmp.getObjects((int)zenlelixDataSetType.fgn_Tipologia);
                    if (tipologieModello == null) continue;
                    foreach (zenlelixObject o in tipologieModello)
                    {
                        zenlelixTipologia tip = o as zenlelixTipologia;
                        if (!tip.Utilizzata) continue;
                        // A price item is created only when none exists with the type's name, so
                        // repeated runs add no duplicates.
                        zenlelixVoceElencoPrezzi voce = (zenlelixVoceElencoPrezzi)getObject((int)zenlelixDataSetType.ges_VoceElencoPrezzi, "Nome", tip.Nome);
                        if (voce == null)
                        {
                            string categoria = "";
                            if (tip.Elemento.Equals("CollettoreScarico")) categoria = "Tubazioni";
                            else if (tip.Elemento.Equals("PozzettoFogna")) categoria = "Pozzetti";
                            if (!categoria.Equals(""))
                                zenlelixVoceElencoPrezzi.add(this, tip.Nome, categoria, tip.Descrizione, tip.Udm, tip.Costo);
                        }
                    }
                }
            }
            UpdateUtilizzoTipologie();
            zenlelixObject[] tipologie = getObjects((int)zenlelixDataSetType.fgn_Tipologia);
            if (tipologie != null)
            {
                foreach (zenlelixObject o in tipologie)
                {
                    zenlelixTipologia tip = o as zenlelixTipologia;
                    if (!tip.Utilizzata) continue;
                    zenlelixVoceElencoPrezzi voce = (zenlelixVoceElencoPrezzi)getObject((int)zenlelixDataSetType.ges_VoceElencoPrezzi, "Nome", tip.Nome);
                    if (voce == null)
                    {
                        string categoria = "";
                        if (tip.Elemento.Equals("CollettoreScarico")) categoria = "Tubazioni";
                        else if (tip.Elemento.Equals("PozzettoFogna")) categoria = "Pozzetti";
                        if (!categoria.Equals(""))
                            zenlelixVoceElencoPrezzi.add(this, tip.Nome, categoria, tip.Descrizione, tip.Udm, tip.Costo);
                    }
                }
                // The excavation item "S1" is added only when profile sections exist.
                if (getDataCount((int)zenlelixDataSetType.ext_TrattoProfilo) > 0)
                    zenlelixVoceElencoPrezzi.add(this, "S1", "Scavi", "Scavo a sezione obbligata", "mc", 20);
            }
            // Rules price collectors by length, manholes one each and excavation by volume; they
            // are created only when some price item exists.
            if (getDataCount((int)zenlelixDataSetType.ges_VoceElencoPrezzi) > 0)
            {
                zenlelixCriterioComputo.add(this, "CollettoreScarico", "", "", "Lunghezza", "Condotte");
                zenlelixCriterioComputo.add(this, "PozzettoFogna", "", "", "1", "Pozzetti");
                zenlelixCriterioComputo.add(this, "TrattoProfilo", "S1", "", "Vscavo", "Scavi");
            }
            else
            {
                zenlelixActionCommand.ShowMessage(this, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
            }
        }
        /// <summary>
        /// Exports the network to a new outflow-network file with the .defnet extension, asking
        /// before overwriting. It needs the "ReteDeflusso" domain and fills the caches before
        /// makeRDTratti.
        /// </summary>
        public void ExportToDefNet()
        {
            zenlelixDomainInfo domain = zenlelixTaskManager.findDomain("ReteDeflusso");
            if (domain == null) return;
            string filename = Path.ChangeExtension(getActiveFileName(0), "defnet");
            if (File.Exists(filename))
                if (!zenlelixActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return;
            zenlelixComponent cmp = zenlelixTaskManager.CreateNewComponent(domain, filename, false);
            if (cmp != null)
            {
                territorio = (zenlelixTerritorio)getTerritorio();
                calcOptions = (zenlelixCalcoloReteFognatura)getObject((int)zenlelixDataSetType.ges_CalcoloReteFognatura, 1);
                collettori = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
                pozzetti = getObjects((int)zenlelixDataSetType.fgn_PozzettoFogna);
                stazioni = getObjects((int)zenlelixDataSetType.gis_TemporaleRif);
                makeRDTratti(cmp);
            }
        }
        /// <summary>
        /// Copies collectors into the outflow-network component as segments between nodes, each
        /// with a catchment attached at its upstream node. The roughness parameter follows the
        /// formula name: Hazen, Gauckler or Darcy; otherwise empty.
        /// </summary>
        void makeRDTratti(zenlelixComponent cmp)
        {
            double prec = 0.5;
            string KR = "";
            if (calcOptions.Formula.Contains("Hazen")) KR = "Khw";
            else if (calcOptions.Formula.Contains("Gauckler")) KR = "Kgs";
            else if (calcOptions.Formula.Contains("Darcy")) KR = "Kdw";
            zenlelixRDRete reteDeflusso = (zenlelixRDRete)cmp.getMainObject();
            if (reteDeflusso == null)
            {
                zenlelixActionCommand.ShowMessage(this, this, "Impossibile esportare la rete");
                return;
            }
            reteDeflusso.Precisione = calcOptions.Precisione;
            // Without rain stations, the rain law becomes the component's rain record, with
            // duration "01:00" and step "00:05".
            if (stazioni == null || stazioni.Length == 0)
            {
                zenlelixLeggePioggia legge = (zenlelixLeggePioggia)getObject((int)zenlelixDataSetType.ges_LeggePioggia, 1);
                if (legge != null)
                {
                    zenlelixRDPioggia pioggia = (zenlelixRDPioggia)cmp.getObject((int)zenlelixDataSetType.rd_Pioggia, 1);
                    if (pioggia == null) pioggia = zenlelixRDPioggia.add(cmp, "LegPio");
                    if (pioggia != null)
                    {
                        pioggia.Formato = "Legge di pioggia";
                        pioggia.TipoLegPio = legge.Descrizione;
                        pioggia.tp = "01:00";
                        pioggia.dp = "00:05";
                        pioggia.a = legge.a;
                        pioggia.n = legge.n;
                    }
                }
            }
            if (collettori == null) return;
            foreach (zenlelixObject obj in collettori)
            {
                string nodo1 = "";
                string nodo2 = "";
                double ztub = 0.1;
                zenlelixObject elem = null;
                zenlelixCollettoreScarico col = (zenlelixCollettoreScarico)obj;
                col.coords = col.loadCoords(0);
                double d = col.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                if (d == 0) addWarning("Il progetto del collettore: " + col.Nome + " ha altezza nulla");
                double scabrezza = col.getTipologia().getParameter(KR);
                // A zero roughness reports an error and ends the loop, so later collectors are not
                // exported.
                if (scabrezza == 0)
                {
                    addError("coefficiente di scabrezza non corretto nel collettore: " + col.Nome);
                    break;
                }
                point3D pt1 = zenlelixRappresentazioneMultiLinea.getFirstVertex(col);
                if (pt1 == null) continue;
                double zTerreno1 = territorio.getZ(pt1.x, pt1.y, uSdM.m, false);
                // Invert is ground minus vertex z, section height and ztub 0.1. Ground 100, z 1.5
                // and d 0.4 give 98.0.
                double zinv1 = zTerreno1 - pt1.z - d - ztub;
                // An existing node within prec is reused by name. Otherwise only a nearby manhole
                // or an empty spot creates a new node; a nearby element of another kind only gives
                // its name.
                zenlelixRDNodo rdNodo1 = zenlelixRDNodo.find(cmp, act_Export2Excel, new point3D(pt1), prec);
                if (rdNodo1 == null)
                {
                    elem = findNearestElementi(pt1, prec);
                    if (elem != null)
                    {
                        nodo1 = elem.getVarS("Nome");
                        if (elem.zenlelixType() == (int)zenlelixDataSetType.fgn_PozzettoFogna)
                        {
                            rdNodo1 = zenlelixRDNodo.add(cmp, nodo1, pt1.x, pt1.y, "", "", zinv1, 0, 0, 0, 0);
                            if (rdNodo1 != null)
                            {
                                rdNodo1.Tipo = "pozzetto";
                                rdNodo1.Stile = "Nodo";
                            }
                        }
                    }
                    else
                    {
                        nodo1 = cmp.getNextName(act_Export2Excel, "");
                        rdNodo1 = zenlelixRDNodo.add(cmp, nodo1, pt1.x, pt1.y, "", "", zinv1, 0, 0, 0, 0);
                        if (rdNodo1 != null)
                        {
                            rdNodo1.Tipo = "pozzetto";
                            rdNodo1.Stile = "Nodo";
                        }
                    }
                }
                else nodo1 = rdNodo1.getVarS("Nome");
                point3D pt2 = zenlelixRappresentazioneMultiLinea.getLastVertex(col);
                if (pt2 == null) continue;
                double zTerreno2 = territorio.getZ(pt2.x, pt2.y, uSdM.m, false);
                double zinv2 = zTerreno2 - pt2.z - d - ztub;
                zenlelixRDNodo rdNodo2 = zenlelixRDNodo.find(cmp, act_Export2Excel, new point3D(pt2), prec);
                if (rdNodo2 == null)
                {
                    elem = findNearestElementi(pt2, prec);
                    if (elem != null)
                    {
                        nodo2 = elem.getVarS("Nome");
                        if (elem.zenlelixType() == (int)zenlelixDataSetType.fgn_PozzettoFogna)
                        {
                            rdNodo2 = zenlelixRDNodo.add(cmp, nodo2, pt2.x, pt2.y, "", "", zinv2, 0, 0, 0, 0);
                            if (rdNodo2 != null)
                            {
                                rdNodo2.Tipo = "pozzetto";
                                rdNodo2.Stile = "Nodo";
                            }
                        }
                    }
                    else
                    {
                        nodo2 = cmp.getNextName(act_Export2Excel, "");
                        rdNodo2 = zenlelixRDNodo.add(cmp, nodo2, pt2.x, pt2.y, "", "", zinv2, 0, 0, 0, 0);
                        if (rdNodo2 != null)
                        {
                            rdNodo2.Tipo = "pozzetto";
                            rdNodo2.Stile = "Nodo";
                        }
                    }
                }
                else nodo2 = rdNodo2.getVarS("Nome");
                zenlelixTipologia tip = col.getTipologia();
                if (tip == null || tip.Forma2D == null)
                {
                    addError(string.Format("Il collettore {0} non ha una tipologia assegnata!", col.Nome));
                    continue;
                }
                // Segment geometry is the collector's full vertex list.
                zenlelixRDTratto tratto = zenlelixRDTratto.add(cmp, col.Nome, nodo1, nodo2, new List<point3D>(col.loadCoords(0)));
                if (tratto == null) continue;
                tratto.Tipo = "collettore";
                // Circular, egg-shaped and similar shapes store the clear height (diameter minus
                // twice the wall) divided by 1000, so 500 and 20 give 0.46. Box, rectangular and
                // trapezoidal shapes store net height and width.
                if (tip.Forma2D.Tipo.StartsWith("Circolare"))
                {
                    tratto.Forma = "Circolare";
                    tratto.Altezza = (col.diametro - 2 * col.spessore) / 1000;
                }
                else if (tip.Forma2D.Tipo.StartsWith("Ovoidale"))
                {
                    tratto.Forma = "Ovoidale";
                    tratto.Altezza = (col.diametro - 2 * col.spessore) / 1000;
                }
                else if (tip.Forma2D.Tipo.StartsWith("Svizzera"))
                {
                    tratto.Forma = "Svizzera";
                    tratto.Altezza = (col.diametro - 2 * col.spessore) / 1000;
                }
                else if (tip.Forma2D.Tipo.StartsWith("Ribassata"))
                {
                    tratto.Forma = "Ribassata";
                    tratto.Altezza = (col.diametro - 2 * col.spessore) / 1000;
                }
                else if (tip.Forma2D.Tipo.StartsWith("Scatolare"))
                {
                    tratto.Forma = "Scatolare";
                    tratto.Altezza = tip.Forma2D.getAltezzaNetta(uSdM_L.m);
                    tratto.Larghezza = tip.Forma2D.getLarghezza(uSdM_L.m);
                }
                else if (tip.Forma2D.Tipo.StartsWith("Rettangolare"))
                {
                    tratto.Forma = "Rettangolare";
                    tratto.Altezza = tip.Forma2D.getAltezzaNetta(uSdM_L.m);
                    tratto.Larghezza = tip.Forma2D.getLarghezza(uSdM_L.m);
                }
                else if (tip.Forma2D.Tipo.StartsWith("Trapezia"))
                {
                    tratto.Forma = "Trapezia";
                    tratto.Altezza = tip.Forma2D.getAltezzaNetta(uSdM_L.m);
                    tratto.Larghezza = tip.Forma2D.getLarghezza(uSdM_L.m);
                    tratto.PendSponde = tip.Forma2D.getInclinazione();
                }
                tratto.Stile = "Tratto";
                tratto.Lunghezza = col.getLunghezza(false);
                tratto.Scabrezza = scabrezza;
                tratto.Qini = col.Qini;
                tratto.Qend = col.Qend;
                string nomeBacino = col.Nome;
                double area = 0;
                double phi = 0;
                int tr = 0;
                double wp = 0;
                List<point3D> contorno = new List<point3D>();
                // Area and Phi come from a catchment whose receiver equals the collector's name,
                // with its outline; otherwise from the collector itself with its tr and Wp.
                zenlelixAreaColante ac = (zenlelixAreaColante)getObject((int)zenlelixDataSetType.fgn_AreaColante, "Recapito", col.Nome);
                if (ac != null)
                {
                    area = ac.Superficie;
                    phi = ac.Phi;
                    contorno.AddRange(ac.loadCoords(0));
                }
                else
                {
                    area = col.Ac;
                    phi = col.Phi;
                    tr = col.tr;
                    wp = col.Wp;
                }
                // The catchment drains to the segment's upstream node and uses the rain record
                // "LeggePioggia". Its width is the square root of the area and its impervious
                // share 1 - phi; the other constants match the SWMM subcatchment defaults above.
                zenlelixRDBacino bacino = zenlelixRDBacino.add(cmp, nomeBacino + "_Bac", "", rdNodo1.Nome, contorno);
                if (bacino != null)
                {
                    bacino.Pioggia = "LeggePioggia";
                    bacino.Area = area;
                    bacino.Larghezza = Math.Sqrt(area);
                    bacino.Phi = phi;
                    bacino.Tr = tr;
                    bacino.Wp = wp;
                    bacino.Pendenza = 0.01;
                    bacino.PercAreaImp = 1 - phi;
                    bacino.KImp = 0.01;
                    bacino.KPerm = 0.1;
                    bacino.DImp = 0.05;
                    bacino.DPerm = 0.05;
                    bacino.ZDImp = 25;
                    bacino.KDecay = 4;
                    bacino.DryTime = 7;
                    bacino.InfilIni = 3;
                    bacino.InfilEnd = 0.5;
                }
            }
        }
        /// <summary>
        /// Reports every collector vertex whose z, read as cover depth, is below RicMin or above
        /// RicMax, with the vertex counted from 1.
        /// </summary>
        public List<zenlelixObjectMsgLink> verificaRicoprimenti(int mode)
        {
            clearMessages();
            double ricMin = zenlelixParser.resolveD(this, "ProgettoReteFognatura.RicMin");
            double ricMax = zenlelixParser.resolveD(this, "ProgettoReteFognatura.RicMax");
            zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    zenlelixCollettoreScarico col = objs[i - 1] as zenlelixCollettoreScarico;
                    if (col == null) continue;
                    point3D[] coords = col.loadCoords(0);
                    if (coords == null) continue;
                    for (int j = 1; j <= coords.Length; j++)
                    {
                        double ric = coords[j - 1].z;
                        if (ric < ricMin)
                            addMessage(string.Format("Collettore {0} vertice {1}: ricoprimento troppo esiguo {2} m", col.Nome, j, Math.Round(ric, 2)));
                        else if (ric > ricMax)
                            addMessage(string.Format("Collettore {0} vertice {1}: ricoprimento troppo elevato {2} m", col.Nome, j, Math.Round(ric, 2)));
                    }
                }
            }
            return messages;
        }
        /// <summary>
        /// Clears the survey records matched by "ID&gt;1". It then adds a static pipe check at
        /// every collector vertex whose cover z is at most RicVS, recomputes each check and reports
        /// them numbered in order.
        /// </summary>
        public List<zenlelixObjectMsgLink> verificheStatiche(int mode)
        {
            clearMessages();
            clearData((int)zenlelixDataSetType.ext_RilievoFGN, "ID>1");
            double ricVS = zenlelixParser.resolveD(this, "ProgettoReteFognatura.RicVS");
            zenlelixObject[] objs = getObjects((int)zenlelixDataSetType.fgn_CollettoreScarico);
            int nVerifiche = 0;
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    zenlelixCollettoreScarico col = objs[i - 1] as zenlelixCollettoreScarico;
                    if (col == null) continue;
                    point3D[] coords = col.loadCoords(0);
                    if (coords == null) continue;
                    for (int j = 1; j <= coords.Length; j++)
                    {
                        double ric = coords[j - 1].z;
                        if (ric > ricVS) continue;
                        zenlelixVerificaStaticaTubo ver = zenlelixVerificaStaticaTubo.add(this, col, j);
                        if (ver != null)
                        {
                            ver.reload();
                            ver.recalc("");
                            nVerifiche++;
                            addMessage(string.Format("{4}-Verifica sul collettore {0} vertice {1}: diametro {2} mm ricoprimento {3} m",
                                col.Nome, j, ver.diametro, Math.Round(ver.Hr, 2), nVerifiche));
                        }
                    }
                }
            }
            addMessage("Aggiunte " + nVerifiche.ToString() + " verifiche");
            return messages;
        }
    }
}
