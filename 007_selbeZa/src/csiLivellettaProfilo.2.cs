/*
 * Represents a gradient segment of a profile between a start stake and an end stake, named by
 * PicIni and PicEnd, inside the profile named by Profilo. The start and end elevations, the slope
 * in percent and the length are kept consistent by recalc, which ExecuteAction calls when a
 * property changes and after slope changes. The length is the difference of the two stakes'
 * Progressiva. getCommands builds the action menu keyed by title, and ExecuteAction turns the
 * incoming action number back into a title through the component, so both methods must build the
 * same dictionary. In drawmode 2, draw traces the bottom line and a parallel line Hprg higher on
 * the owning profile.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiLivellettaProfilo : csiObject
    {
        /// <summary>
        /// Group name used by the Category attribute of Nome and Profilo.
        /// </summary>
        public const string catGenerale = "A) Generale";
        #region Cache
        /// <summary>
        /// Static, so it is shared by every instance; each init replaces it with the array returned
        /// by component.fillStringList. Both the Profilo getter and the converter read it.
        /// </summary>
        public static string[] _ListofProfili = null;
        #endregion

        #region Costruttori
        /// <summary>
        /// Uses index 0 and skips init, so the profile cache is not refreshed by this constructor.
        /// </summary>
        public csiLivellettaProfilo(csiComponent component) : base(component, 0) { }
        public csiLivellettaProfilo(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// bInit decides whether init, and with it the cache refresh, runs.
        /// </summary>
        public csiLivellettaProfilo(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        #endregion

        #region Init
        public override void setDefault()
        {
            base.setDefault();
            // Only the name is defaulted; unlike other object types, no template object is copied.
            Nome = component.getNextName(csiType(), "");
        }
        /// <summary>
        /// Inizializzazione
        /// </summary>
        public override void init()
        {
            base.init();
            // The current cache is passed in and the returned array is stored, so the names
            // reflect the Profilo objects at the time of the latest init.
            _ListofProfili = component.fillStringList(_ListofProfili, (int)enumElementType.Profilo, "Nome", false);
        }
        #endregion

        #region Definizione dell'oggetto: identificazione oggetto in stringa
        /// <summary>Restituisce il nome dell'oggetto</summary>
        public override string objectName()
        {
            return "LivellettaProfilo";
        }

        /// <summary>Restituisce il nome della lista di oggetti</summary>
        public override string objectListName()
        {
            return "Livellette";
        }

        /// <summary>Tipo di oggetto</summary>
        public override int csiType()
        {
            return (int)enumElementType.LivellettaProfilo;
        }

        /// <summary>Tipo di oggetto padre</summary>
        public override int csiParent()
        {
            return (int)enumElementType.Profilo;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Profilo", "Nome" };
        }
        /// <summary>Indice dell'icona </summary>
        public override int getIcon(int mode)
        {
            return (int)enumIcon.Profilo;
        }
        #endregion

        /// <summary>Verifica correttezza del record</summary>
        public override csiCheck getCheck(checkMode mode)
        {
            // No validation: every insert or edit is accepted.
            return csiCheck.getTrue();
        }

        /// <summary>Tooltip automatico</summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string p = "";

            p += "Livelletta " + Nome;
            // E.g. Lunghezza 25 and Pendenza 0.4 give "L=25 I=0.4" on the second line.
            p += "\r\nL=" + Lunghezza.ToString("0.##") + " I=" + Pendenza.ToString("0.##");
            return p;
        }


        /// <summary>Ritorna le proprietà da non considerare nell'editor</summary>
        public override string[] getHideProperties()
        {
            // Returns an empty list without the base's entries, so no property is hidden in the
            // editor.
            List<string> list = new List<string>();
            return list.ToArray();
        }

        /// <summary>Ricalcoli automatici</summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Pendenza"))
            {
                // Slope edits keep Qini fixed and move Qend: Qini 10, Pendenza 0.5 and Lunghezza
                // 40 give Qend 10 + 0.5 × 40 / 100 = 10.2.
                setVar("Qend", Qini + Pendenza*Lunghezza/100);
                return true;
            }
            else if (name.Equals("Qini"))
            {
                // A changed start elevation keeps the slope and shifts Qend by the same rule.
                setVar("Qend", Qini + Pendenza * Lunghezza / 100);
                return true;
            }
            else if (name.Equals("Qend") && Lunghezza != 0)
            {
                // A changed end elevation recomputes the slope: Qini 10, Qend 10.2 and Lunghezza
                // 40 give 0.5. With Lunghezza 0, this branch is skipped and recalc returns false.
                setVar("Pendenza", (Qend - Qini) / Lunghezza * 100);
                return true;
            }
            else if (name.Equals("PicIni")|| name.Equals("PicEnd"))
            {
                // Stakes are looked up by name; length is end Progressiva minus start Progressiva,
                // so swapped stakes give a negative length.
                csiPicchettoProfilo pip =(csiPicchettoProfilo)component.getObject((int)enumElementType.PicchettoProfilo, "Nome", PicIni);
                csiPicchettoProfilo pie = (csiPicchettoProfilo)component.getObject((int)enumElementType.PicchettoProfilo, "Nome", PicEnd);
                // If either stake is missing, Lunghezza keeps its old value, but the method still
                // reports true. Qend is not recomputed for the new length here.
                if (pip != null && pie != null)
                    setVar("Lunghezza", pie.Progressiva - pip.Progressiva);
                return true;
            }

            return false;
        }
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("SezioneTipo"))
            {
                // Opens a list editor on the base types, filtered to the "Sezioni scavo" category;
                // a cancelled choice (null) keeps the current value.
                csiTipo p = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Sezioni scavo'",true);
                if (p != null)
                    return p.getVarS("Nome");
                return value;
            }
            return base.find(sender, varname, value);
        }

        /// <summary>
        /// Returns the first segment of the named profile whose start-to-end range contains prog,
        /// bounds included. A prog equal to a shared stake matches whichever segment getObjects
        /// returns first.
        /// </summary>
        public static csiLivellettaProfilo find(csiComponent component, string profilo, double prog)
        {
            csiObject[] objs = component.getObjects((int)enumElementType.LivellettaProfilo, "Profilo", profilo);
            if (objs != null && objs.Length > 0)
                foreach (csiObject p in objs)
                {
                    csiLivellettaProfilo cp = p as csiLivellettaProfilo;
                    if (cp.getProgIni() <= prog && cp.getProgEnd() >= prog)
                        return cp;
                }
            return null;
        }

        public double getProgIni()
        {
            // A missing stake gives 0, which widens or collapses the range tested by find.
            csiPicchettoProfilo p = (csiPicchettoProfilo)component.getObject((int)enumElementType.PicchettoProfilo, "Nome", PicIni);
            if (p != null)
                return p.Progressiva;
            return 0;
        }
        public double getProgEnd()
        {
            csiPicchettoProfilo p = (csiPicchettoProfilo)component.getObject((int)enumElementType.PicchettoProfilo, "Nome", PicEnd);
            if (p != null)
                return p.Progressiva;
            return 0;
        }


        #region Comandi Esecuzione

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // A null base result is replaced by an empty dictionary so the entries below can
            // always be added.
            Dictionary<string, csiActionCommand> actionCommands = base.getCommands();
            if (actionCommands == null)
                actionCommands = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(component, this);

            ac.cmd = (int)csiCommands.csiEditCommand;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = (int)enumIcon.ToolGenerali2;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bGISView = true;
            // Entries are keyed by title; Dictionary.Add throws if the base already holds the same
            // title.
            actionCommands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCommands.csiSendToObject;
            // Sent to the object, with the edit command as its CAD counterpart, in drawmode 1.
            ac.cmd_cad = (int)csiCommands.csiEditCommand;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Aggiorna";
            ac.icon = (int)enumIcon.Rename;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.bGISView = true;
            ac.drawmode = 1;
            actionCommands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // Numbers follow the dictionary size at the time of each Add, so they depend on how
            // many commands the base returned. E.g. with 3 base commands, "Sposta su" gets 6 and
            // "Sposta giù" 7. For this reason ExecuteAction matches by title.
            ac.cmd = actionCommands.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = (int)enumIcon.MoveUp;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta su";
            ac.bGISView = true;
            actionCommands.Add(ac.title, ac);


            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = actionCommands.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = (int)enumIcon.MoveDown;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta giù";
            ac.bGISView = true;
            actionCommands.Add(ac.title, ac);


            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = actionCommands.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = (int)enumIcon.Tariffe;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Aumenta pendenza";
            ac.bGISView = true;
            actionCommands.Add(ac.title, ac);


            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = actionCommands.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = (int)enumIcon.copia;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Diminuisci pendenza";
            ac.bGISView = true;
            actionCommands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = actionCommands.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.icon = (int)enumIcon.lock_unlocked;
            ac.title = "Allinea al precedente";
            actionCommands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = actionCommands.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.icon = (int)enumIcon.sort_chrom;
            ac.title = "Allinea al successivo";
            actionCommands.Add(ac.title, ac);

            return actionCommands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command dictionary to translate the action number into its title.
            string act = component.getCommandKey(getCommands(), action);
            if (action == (int)csiCommands.csiPropertyChanged)
            {
                // param3 carries the changed property name; after recalc the title checks below
                // still run.
                recalc(param3);
            }
            if (act.Equals("Sposta su"))
            {
                // Raises both ends by 0.1, so the slope is unchanged. sender must be an
                // IEdsCADView for the redraw cast.
                Qini= Qini+0.1;
                Qend = Qend + 0.1;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (act.Equals("Sposta giù"))
            {
                Qini = Qini - 0.1;
                Qend = Qend - 0.1;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (act.Equals("Aumenta pendenza"))
            {
                // Lowers the stored slope by 0.1 and recomputes Qend: Qini 10, Lunghezza 40,
                // Pendenza 0.5 → 0.4 gives Qend 10.16.
                Pendenza = Pendenza - 0.1;
                recalc("Pendenza");
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (act.Equals("Diminuisci pendenza"))
            {
                // Raises the stored slope by 0.1, then recomputes Qend the same way.
                Pendenza = Pendenza + 0.1;
                recalc("Pendenza");
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (act.Equals("Allinea al precedente"))
            {
                // The previous segment is the one in the same profile whose end stake is this
                // segment's start stake.
                csiObject o= component.getObject((int)enumElementType.LivellettaProfilo
                    , "Profilo", Profilo
                    , "PicEnd", PicIni);
                if (o != null)
                {
                    // Only Qini changes; recalc is not called, so Pendenza keeps its old value.
                    Qini= (o as csiLivellettaProfilo).Qend;
                    redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                // Handled, returning true, even when no neighbour is found.
                return true;
            }
            if (act.Equals("Allinea al successivo"))
            {
                // The next segment is the one in the same profile whose start stake is this
                // segment's end stake; its Qini becomes this Qend.
                csiObject o = component.getObject((int)enumElementType.LivellettaProfilo
                    , "Profilo", Profilo
                    , "PicIni", PicEnd);
                if (o != null)
                {
                    Qend = (o as csiLivellettaProfilo).Qini;
                    redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            // Any title not matched above goes to the base.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        #region Proprietà
        /// <summary>Nome dell'oggetto</summary>
        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [System.ComponentModel.Description("Profilo")]
        [System.ComponentModel.Category(catGenerale)]
        public string Profilo
        {
            // With a filled cache, reads through getCheckString, passing the first cached profile
            // name as its second argument; with a null or empty cache, returns "" without reading
            // the stored value.
            get { if (_ListofProfili != null && _ListofProfili.Length>0)
                return getCheckString("Profilo", _ListofProfili[0]);
                return "";}
            set { setVar("Profilo", value); }
        }
        [DisplayName("Picchetto iniziale")]
        [System.ComponentModel.Description("Picchetto iniziale")]
        [System.ComponentModel.Category("B) Posizione")]
        public string PicIni
        {
            get { return getVarS("PicIni"); }
            set { setVar("PicIni", value); }
        }
        [DisplayName("Picchetto finale")]
        [System.ComponentModel.Description("Picchetto finale")]
        [System.ComponentModel.Category("B) Posizione")]
        public string PicEnd
        {
            get { return getVarS("PicEnd"); }
            set { setVar("PicEnd", value); }
        }

        [DisplayName("Quota iniziale")]
        [System.ComponentModel.Description("Quota iniziale del fondo progetto")]
        [System.ComponentModel.Category("B) Posizione")]
        [SdMAttribute(uSdM.m, uSdM.m)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qini
        {
            get { double p = getVarD("Qini"); return p; }
            set { setVar("Qini", value); }
        }
        [DisplayName("Quota finale")]
        [System.ComponentModel.Description("Quota finale del fondo progetto")]
        [System.ComponentModel.Category("B) Posizione")]
        [SdMAttribute(uSdM.m, uSdM.m)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qend
        {
            get { double p = getVarD("Qend"); return p; }
            set { setVar("Qend", value); }
        }

        [DisplayName("Pendenza")]
        [System.ComponentModel.Description("Pendenza in %")]
        [System.ComponentModel.Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pendenza
        {
            get { double p = getVarD("Pendenza"); return p; }
            set { setVar("Pendenza", value); }
        }
        [DisplayName("Lunghezza")]
        [System.ComponentModel.Description("Lunghezza")]
        [System.ComponentModel.Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        public double Lunghezza
        {
            // No setter: the value is written only by recalc, from the stakes' progressives.
            get { double p = getVarD("Lunghezza"); return p; }
        }


        [DisplayName("Altezza progetto")]
        [System.ComponentModel.Description("Altezza progetto")]
        [System.ComponentModel.Category("C) Geometria")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        public double Hprg
        {
            get { double p = getVarD("Hprg"); return p; }
            set { setVar("Hprg", value); }
        }
        [DisplayName("Larghezza progetto")]
        [System.ComponentModel.Description("Larghezza progetto")]
        [System.ComponentModel.Category("C) Geometria")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        public double Bprg
        {
            get { double p = getVarD("Bprg"); return p; }
            set { setVar("Bprg", value); }
        }
        [DisplayName("Inclinazione progetto")]
        [System.ComponentModel.Description("Inclinazione progetto")]
        [System.ComponentModel.Category("C) Geometria")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        public double Aprg
        {
            get { double p = getVarD("Aprg"); return p; }
            set { setVar("Aprg", value); }
        }
        [DisplayName("Altezza sottofondo")]
        [System.ComponentModel.Description("Altezza sottofondo")]
        [System.ComponentModel.Category("C) Geometria")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        public double Hsottofondo
        {
            get { double p = getVarD("Hsottofondo"); return p; }
            set { setVar("Hsottofondo", value); }
        }

        #endregion

        #region Converter
        /// <summary>
        /// Supplies the cached profile names as an exclusive choice list, and only for the Profilo
        /// property.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Profilo"))
                    return new StandardValuesCollection(csiLivellettaProfilo._ListofProfili);
                return null;
            }
        }

        #endregion

        #region Disegno
        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.view);
            // Drawing happens on the object's own layer; the view is switched back to layer "0" at
            // the end.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldlayer = mode.view.changeLayer(getLayerName(mode));

            // Drawmode 0 draws nothing; only drawmode 2 produces lines.
            if (mode.drawmode == 0) { }
            else if (mode.drawmode == 2)
            { // disegno richiamato direttamente dal task
                IEdsCADView view = mode.cadView();
                csiProfilo profilo = (csiProfilo)component.getObject((int)enumElementType.Profilo, "Nome", Profilo);
                csiPicchettoProfilo pini = (csiPicchettoProfilo)component.getObject((int)enumElementType.PicchettoProfilo, "Nome", PicIni);
                csiPicchettoProfilo pend = (csiPicchettoProfilo)component.getObject((int)enumElementType.PicchettoProfilo, "Nome", PicEnd);
                // Nothing is drawn unless the profile and both stakes are found by name.
                if (profilo != null && pini != null && pend != null)
                {
                    string ln = getLink();
                    string tt = getTooltip(mode);
                    view.setColor(csiColor.red);
                    view.setLink(ln);
                    view.setTooltip(tt);
                    // Bottom line from the start progressive at Qini to the end progressive at
                    // Qend, both mapped through the profile's PrfX and PrfY.
                    view.addLine(profilo.PrfX(pini.Progressiva), profilo.PrfY(Qini), profilo.PrfX(pend.Progressiva), profilo.PrfY(Qend));
                    // Link and tooltip are set again so that the second line carries them as well.
                    view.setLink(ln);
                    view.setTooltip(tt);
                    // Parallel line raised by Hprg at both ends.
                    view.addLine(profilo.PrfX(pini.Progressiva), profilo.PrfY(Qini+Hprg), profilo.PrfX(pend.Progressiva), profilo.PrfY(Qend+Hprg));
                    // Restores the foreground colour after the red lines.
                    view.setColor(csiColor.foreground);
                }
            }
            

            mode.view.changeLayer("0");
        }
        #endregion
    }
}
