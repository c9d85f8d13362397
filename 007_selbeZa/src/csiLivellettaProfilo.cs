/*
 * Models one grade segment of a longitudinal profile, bounded by a start and an end stake looked
 * up by name. It carries start and end bed elevations, a slope in percent and a length taken from
 * the stakes' Progressiva values. recalc keeps those values consistent after a single one changes.
 * getCommands builds the context commands, and ExecuteAction resolves an action back to its title
 * to shift, tilt or align the segment against its neighbours. draw renders the segment in the
 * profile view as two lines, the bed and the bed raised by Hprg. The static list of profile names
 * is shared by every instance; init refills it, and the Profilo getter and the nested converter
 * read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    public class csiLivellettaProfilo : csiObject
    {
        /// <summary>
        /// Shared by all instances and refilled on every init; while it is null or empty the
        /// Profilo getter returns "" whatever is stored.
        /// </summary>
        public static string[] _ListofProfili;

        #region csiObject
        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
        {
            set { this.setVar("Nome", value); }
            get { return this.getVarS("Nome"); }
        }
        [Description("Profilo")]
        [Category("A) Generale")]
        public string Profilo
        {
            set { this.setVar("Profilo", value); }
            get {
                if (_ListofProfili!=null && _ListofProfili.Length > 0)
                    return this.getCheckString("Profilo", _ListofProfili[0]);
                else return "";
            }
        }

        [DisplayName("Picchetto iniziale")]
        [Description("Picchetto iniziale")]
        [Category("B) Posizione")]
        public string PicIni
        {
            set { this.setVar("PicIni", value); }
            get { return this.getVarS("PicIni"); }
        }
        [DisplayName("Picchetto finale")]
        [Description("Picchetto finale")]
        [Category("B) Posizione")]
        public string PicEnd
        {
            set { this.setVar("PicEnd", value); }
            get { return this.getVarS("PicEnd"); }
        }


        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota iniziale")]
        [Description("Quota iniziale del fondo progetto")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qini
        {
            set { this.setVar("Qini", value); }
            get { return this.getVarD("Qini"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota finale")]
        [Description("Quota finale del fondo progetto")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qend
        {
            set { this.setVar("Qend", value); }
            get { return this.getVarD("Qend"); }
        }
        [DisplayName("Pendenza")]
        [Description("Pendenza in %")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pendenza
        {
            set { this.setVar("Pendenza", value); }
            get { return this.getVarD("Pendenza"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            // Read-only here; the value is written only by recalc through setVar when a stake name
            // changes.
            get { return this.getVarD("Lunghezza"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza progetto")]
        [Description("Altezza progetto")]
        [Category("C) Geometria")]
        public double Hprg
        {
            // draw uses this as the vertical offset of the second line above the bed.
            get { return this.getVarD("Hprg"); }
            set { this.setVar("Hprg", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza progetto")]
        [Description("Larghezza progetto")]
        [Category("C) Geometria")]
        public double Bprg
        {
            get { return this.getVarD("Bprg"); }
            set { this.setVar("Bprg", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Inclinazione progetto")]
        [Description("Inclinazione progetto")]
        [Category("C) Geometria")]
        public double Aprg
        {
            get { return this.getVarD("Aprg"); }
            set { this.setVar("Aprg", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza sottofondo")]
        [Description("Altezza sottofondo")]
        [Category("C) Geometria")]
        public double Hsottofondo
        {
            get { return this.getVarD("Hsottofondo"); }
            set { this.setVar("Hsottofondo", value); }
        }

        #endregion
        /// <summary>
        /// Passes index 0 to the base and does not call init, so the profile list is not refreshed.
        /// </summary>
        public csiLivellettaProfilo(csiComponent component)
            : base(component, 0)
        {
        }

        public csiLivellettaProfilo(csiComponent component, int index)
            : base(component, index)
        {
            this.init();
        }
        public csiLivellettaProfilo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                this.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            this.Nome = component.getNextName(this.csiType(), "");
        }

        public override void init()
        {
            base.init();
            // Profile names come from the Nome field of type 5026, the same type csiParent
            // returns.
            _ListofProfili = component.fillStringList(_ListofProfili, 5026, "Nome", false);
        }

        
        public override string objectName()
        {
            return "LivellettaProfilo";
        }
        public override string objectListName()
        {
            return "Livellette";
        }
        public override int csiType()
        {
            return 660;
        }
        public override int csiParent()
        {
            return 5026;
        }

        public override string[] csiParentRelation()
        {
            // Pairs this object's Profilo with the parent's Nome, the same match draw uses to find
            // the csiProfilo.
            return new string[] { "Profilo", "Nome" };
        }
        public override int getIcon(int mode)
        {
            return 1336;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string tmp = "";
            tmp += "Livelletta " + this.Nome;
            // Shows length and slope with at most two decimals, for example "L=50 I=-2".
            tmp += "\r\nL=" + this.Lunghezza.ToString("0.##") + " I=" + this.Pendenza.ToString("0.##");
            return tmp;
        }
        public override string[] getHideProperties()
        {
            // Returns an empty list without consulting the base, so no property is hidden.
            List<string> lst = new List<string>();
            return lst.ToArray();
        }
        public override bool recalc(string name)
        {
            if (name.Equals("Pendenza"))
            {
                // Changing the slope keeps Qini and moves Qend: with Qini 100, Pendenza 2 and
                // Lunghezza 50, Qend becomes 100 + 2 * 50 / 100 = 101.
                this.setVar("Qend", this.Qini + this.Pendenza * this.Lunghezza / 100.0);
                return true;
            }
            if (name.Equals("Qini"))
            {
                // A new start elevation keeps the slope and shifts the end by the same rise.
                this.setVar("Qend", this.Qini + this.Pendenza * this.Lunghezza / 100.0);
                return true;
            }
            // The slope is rebuilt only when the length is non-zero, which avoids a division by
            // zero; with Qini 100, Qend 99 and Lunghezza 50 it becomes -2. With zero length the
            // call falls through and returns false.
            if (name.Equals("Qend") && this.Lunghezza != 0)
            {
                this.setVar("Pendenza", (this.Qend - this.Qini) / this.Lunghezza * 100);
                return true;
            }

            // Se cambia uno dei picchetti occorre ricalcolare Lunghezza
            if (name.Equals("PicIni") || name.Equals("PicEnd"))
            {
                // Stakes are looked up by name among type 467 objects. The length is end minus
                // start Progressiva, for example 120 - 80 = 40, and it goes negative if the stakes
                // are reversed. When either stake is missing the length is left as is, yet true is
                // still returned.
                csiPicchettoProfilo picI = (csiPicchettoProfilo)component.getObject(467, "Nome", PicIni);
                csiPicchettoProfilo picE = (csiPicchettoProfilo)component.getObject(467, "Nome", PicEnd);
                if (picI != null && picE != null)
                {
                    this.setVar("Lunghezza", picE.Progressiva - picI.Progressiva);
                }
                return true;
            }
            return false;
        }

        //Se la classe di una variabile di tipo testo è di tipo CLASS_TYPE_ Combo significa
        // che vuole la selezione da lista. A seconda di quale proprietà è richiesta ... 
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("SezioneTipo"))
            {
                // Opens a list picker over the base types, restricted to the category "Sezioni
                // scavo"; if nothing is chosen the current value is kept.
                csiTipo tp1 = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona",
                                    262, //aggiunte le sezioni al tipo assi
                                    "Categoria='Sezioni scavo'", true);
                if (tp1 != null)
                {
                    return tp1.getVarS("Nome");
                }
                else return value;
            }

            return base.find(sender, varname, value);


        }
        //Genera oggetto livelletta di progetto a partire da profilo, prog e picchetto
        public static csiLivellettaProfilo find(csiComponent component, string profilo, double prog)
        {
            // Returns the first segment of the profile whose stake range contains prog, with both
            // ends inclusive, so a prog on a shared stake goes to whichever segment getObjects
            // lists first. Returns null when none matches; a missing stake counts as progressive
            // 0.
            csiObject[] objs = component.getObjects(660, "Profilo", profilo);
            if (objs != null && objs.Length != 0)
                foreach (csiObject obj in objs)
                {
                    csiLivellettaProfilo liv = (csiLivellettaProfilo)obj;
                    if (liv.getProgIni() <= prog && liv.getProgEnd() >= prog)
                    {
                        return liv;
                    }
                }
            
            return null;
        }
        public double getProgIni()
        {
            // A start stake that cannot be found yields 0 rather than an error.
            csiPicchettoProfilo pic = (csiPicchettoProfilo)component.getObject(467, "Nome", this.PicIni);
            if (pic != null)
                return pic.Progressiva;
            return 0;
        }
        public double getProgEnd()
        {
            csiPicchettoProfilo pic = (csiPicchettoProfilo)component.getObject(467, "Nome", this.PicEnd);
            if (pic != null)
                return pic.Progressiva;
            return 0;
        }


        public override Dictionary<string, csiActionCommand> getCommands()
        {

            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // A null base result is replaced by an empty dictionary keyed by title. Titles are the
            // keys, so Add throws if the base already holds one of the titles added below.
            if (object.Equals(commands, null))
                commands = new csiActionCommand[] { }.ToDictionary(c => c.title, c => c);

            #region Commands
            //==== Modifica proprietà ====
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bGISView = true;
            commands.Add(cmd.title, cmd);

            //==== Aggiorna ====
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 6;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.bGISView = true;
            cmd.drawmode = 1;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // Numbers follow insertion order: with no base commands, "Sposta su" gets 3 and
            // "Allinea al successivo" gets 8. They shift with the base count, which is why
            // ExecuteAction resolves actions through getCommandKey rather than fixed numbers.
            cmd.cmd = commands.Count+1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 169;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Sposta su";
            cmd.bGISView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count+1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 170;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Sposta giù";
            cmd.bGISView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count+1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 1079;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Aumenta pendenza";
            cmd.bGISView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count+1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 1215;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Diminuisci pendenza";
            cmd.bGISView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count+1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.bGISView = true;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.icon = 1208;
            cmd.title = "Allinea al precedente";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count+1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.bGISView = true;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.icon = 1322;
            cmd.title = "Allinea al successivo";
            commands.Add(cmd.title, cmd);

            #endregion
            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command dictionary is rebuilt on every call to map the action to its title.
            string key = this.component.getCommandKey(this.getCommands(), action);
            // Action 99 runs recalc with param3 as the changed variable name, then still goes on
            // through the title checks below.
            if (action == 99)       // recalc delle variabili partendo da col
                this.recalc(param3);

            if (key.Equals("Sposta su"))
            {
                // Both elevations move by 0.1 through the setters, so the slope stays the same and
                // recalc is not needed; sender must implement IEdsCADView for the redraw.
                this.Qini = this.Qini + 0.1;
                this.Qend = this.Qend + 0.1;
                this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (key.Equals("Sposta giù"))
            {
                this.Qini = this.Qini - 0.1;
                this.Qend = this.Qend - 0.1;
                this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (key.Equals("Aumenta pendenza"))
            {
                this.setVar("Pendenza", this.Pendenza - 0.1);
                // Once the slope is stored, recalc("Pendenza") moves Qend to match it from Qini.
                this.recalc("Pendenza");
                this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (key.Equals("Diminuisci pendenza"))
            {
                this.setVar("Pendenza", this.Pendenza + 0.1);
                this.recalc("Pendenza");
                this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (key.Equals("Allinea al precedente"))
            {
                // Finds the segment of the same profile whose end stake is this start stake and
                // copies its end elevation into Qini. The slope is not recalculated, and true is
                // returned even when no neighbour exists.
                csiObject rel = this.component.getObject(660, "Profilo", this.Profilo, "PicEnd", this.PicIni);
                if (rel != null)
                {
                    this.Qini = ((csiLivellettaProfilo)rel).Qend;
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            if (key.Equals("Allinea al successivo"))
            {
                // Mirror of the previous case: the next segment starts at this end stake, and its
                // start elevation becomes Qend.
                csiObject rel = this.component.getObject(660, "Profilo", this.Profilo, "PicIni", this.PicEnd);
                if (rel != null)
                {
                    this.Qend = ((csiLivellettaProfilo)rel).Qini;
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void draw(csiDrawMode mode)
        {
            component.getDrawObject(mode.view);
            // The layer is created and made current for the drawing; the current layer is reset to
            // "0" at the end in every draw mode.
            mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
            mode.view.changeLayer(this.getLayerName(mode));
            // Only draw mode 2 draws anything, and only when the profile and both stakes are
            // found.
            if (mode.drawmode == 2)
            {
                IEdsCADView cadview = mode.cadView();

                csiProfilo prf = (csiProfilo)component.getObject(5026, "Nome", Profilo);
                csiPicchettoProfilo pic1 = (csiPicchettoProfilo)this.component.getObject(467, "Nome", this.PicIni);
                csiPicchettoProfilo pic2 = (csiPicchettoProfilo)this.component.getObject(467, "Nome", this.PicEnd);
                if (prf != null && pic1 != null && pic2 != null)
                {
                    string link = this.getLink();
                    string tooltip = this.getTooltip(mode);

                    cadview.setColor(csiColor.red);

                    ((IEdsDrawView)cadview).setLink(link);
                    cadview.setTooltip(tooltip);
                    // Bed line from start to end stake, with progressives and elevations mapped to
                    // drawing coordinates through the profile's PrfX and PrfY.
                    cadview.addLine(prf.PrfX(pic1.Progressiva), prf.PrfY(this.Qini), prf.PrfX(pic2.Progressiva), prf.PrfY(this.Qend));

                    ((IEdsDrawView)cadview).setLink(link);
                    cadview.setTooltip(tooltip);
                    // Second line parallel to the bed, raised by Hprg at both ends.
                    cadview.addLine(prf.PrfX(pic1.Progressiva), prf.PrfY(this.Qini + this.Hprg), prf.PrfX(pic2.Progressiva), prf.PrfY(this.Qend + this.Hprg));

                    cadview.setColor(csiColor.foreground);
                }
            }
            mode.view.changeLayer("0");
        }



        private class objStringConverter : StringConverter
        {
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the Profilo property gets a drop-down, fed by the shared list of profile
                // names.
                if (context.PropertyDescriptor.Name.Equals("Profilo"))
                    return new StandardValuesCollection(csiLivellettaProfilo._ListofProfili);
               return null;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }


            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
        }
    }
}
