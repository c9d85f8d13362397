/*
 * Models a road network that offers the "Modello" and "Planimetria" view modes and hides or shows
 * properties from its base. Its check fills the component's message list with design limits for
 * each road and adds warnings for layout elements that break them. The "Analizza" command sends
 * work to the component's route analysis. Drawing in the profile-definition mode only switches
 * layers for the profiles and skips the base drawing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using zenlelixFoundation;
using zenlelixFoundation.Types;
using zenlelixFoundation.CmpMsg;
using zenlelixFEL.ObjSvg;
using zenlelixFoundation.Executor;
using zenlelixFoundation.Charts;

namespace selbeZa {
    public class zenlelixReteStradale : zenlelixReteTrasporto {

        public zenlelixReteStradale(zenlelixComponent component) : base(component) {
        }

        public zenlelixReteStradale(zenlelixComponent component, int index) : base(component, index) {
            init();
        }

        /// <summary>
        /// Passing false skips init, so the road-network type list is not assigned.
        /// </summary>
        public zenlelixReteStradale(zenlelixComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }

        #region "Override"

        public override void init() {
            base.init();
            // This runs after base.init, so the road list replaces any list the base assigned.
            _ListofTipo = Strade._ListofTipoRete;
        }

        public override void setDefault() {
            base.setDefault();
        }

        public override string objectName() {
            return ("ReteStradale");
        }

        public override int zenlelixType() {
            return (3183);
        }

        public override int getIcon(int mode) {
            return (1251);
        }

        /// <summary>
        /// Only drawmode 0 gives names, and every other value returns an empty list.
        /// </summary>
        public override List<string> getViewMode(int drawmode) {
            List<string> names = new List<string>();

            if (drawmode == 0) {
                names.Add("Modello");
                names.Add("Planimetria");
            }

            return (names);

        }

        public override List<zenlelixObjectMsgLink> check() {
            // Messages are cleared first, so the returned list holds only this run's output.
            component.clearMessages();

            component.addMessage("CHECK NORMATIVA");
            component.addMessage("-check elementi di tracciato");

            zenlelixObject[] strade = component.getObjects(192);
            if (strade != null) {
                foreach (zenlelixObject o in strade) {
                    // The cast yields null for objects of type 192 that are not zenlelixStrada, and
                    // the next line then throws.
                    zenlelixStrada st = o as zenlelixStrada;

                    component.addMessage("STRADA: " + st.Nome);
                    component.addMessage("Vp max: " + st.Vmax.ToString());
                    component.addMessage("Vp min: " + st.Vmin.ToString());
                    
                    // Both straight-length limits come from Vmax. The radius limits come from road
                    // type and setting.
                    double lrmax = Strade.getLRmax(st.Vmax);
                    double lrmin = Strade.getLRmin(st.Vmax);
                    double rmin = Strade.getRmin(st.Tipo, st.Ambito);
                    double rstar = Strade.getRstar(st.Tipo, st.Ambito);
                    double r25 = Strade.getR25(st.Tipo, st.Ambito);

                    component.addMessage("Lrettifilo min: " + ExtConvert.ToString(lrmin));
                    component.addMessage("Lrettifilo max: " + ExtConvert.ToString(lrmax));
                    component.addMessage("Rmin: " + ExtConvert.ToString(rmin));
                    component.addMessage("RStar: " + ExtConvert.ToString(rstar));
                    component.addMessage("R25: " + ExtConvert.ToString(r25));

                    // Only type-198 elements whose Elemento field equals this road's name are
                    // checked.
                    zenlelixObject[] elementi = component.getObjects(198, "Elemento", st.Nome);
                    if (elementi != null) {
                        foreach (zenlelixObject o1 in elementi) {
                            zenlelixElementoTracciato el = o1 as zenlelixElementoTracciato;

                            // A straight is tested against both limits on their own. For example,
                            // with lrmin 30 and lrmax 500, a 20 m straight gives one warning. A
                            // circular curve is checked only against rmin, and rstar and r25 are
                            // only reported. Other element types get no check.
                            if (el.Tipo.Equals("rettifilo")) { // Rettifilo

                                if (el.Lunghezza < lrmin) component.addWarning(new zenlelixObjectMsgLink("il rettifilo ha una lunghezza inferiore a quella minima: " + ExtConvert.ToString(el.Lunghezza), el.zenlelixType(), el.ID));
                                if (el.Lunghezza > lrmax) component.addWarning(new zenlelixObjectMsgLink("il rettifilo ha una lunghezza superiore a quella massima: " + ExtConvert.ToString(el.Lunghezza), el.zenlelixType(), el.ID));
                            }   else if (el.Tipo.Equals("curva circolare")) { // Curva circolare

                                if (el.Raggio < rmin) component.addWarning(new zenlelixObjectMsgLink("la curva circolare ha un raggio inferiore a quello minimo: " + ExtConvert.ToString(el.Raggio), el.zenlelixType(), el.ID));
                            }


                        }
                    }
                }
            }


            return (component.messages);

        }

        /// <summary>
        /// The base gets the first chance. "Rete" is accepted without doing any work, and every
        /// other name returns false.
        /// </summary>
        public override bool recalc(string name) {
            if (base.recalc(name)) return true;

            if (name.Equals("Rete")) {
                return (true);
            }

            return (false);
        }

        /// <summary>
        /// LungCalcAutom and PendCalcAutom are added to the hidden list. LargSezione and
        /// NPuntiSezione are shown again, and Remove does nothing if they were not in the list.
        /// </summary>
        public override string[] getHideProperties() {
            List<string> ret = new List<string>((string[])base.getHideProperties());
            ret.AddRange(new string[] { "LungCalcAutom", "PendCalcAutom" });
            ret.Remove("LargSezione");
            ret.Remove("NPuntiSezione");


            return (ret.ToArray());
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands() {
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null))
                commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmdItem;

            // "Analizza" is always added, with cmd equal to the dictionary count plus one. Add
            // throws if the base already has that title.
            cmdItem = new zenlelixActionCommand(component, this);
            cmdItem.cmd = commands.Count + 1;
            cmdItem.bSend2obj = true;
            cmdItem.ot_type = zenlelixType();
            cmdItem.objID = ID;
            cmdItem.icon = 1191;
            cmdItem.title = "Analizza";
            cmdItem.tooltip = "Analizza tracciati";
            cmdItem.bCADView = true;
            cmdItem.bDataEditView = true;
            cmdItem.bDataListView = true;
            commands.Add(cmdItem.title, cmdItem);

            return (commands);
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {

            string key = component.getCommandKey(getCommands(), action);
            // Any title that starts with "Analizza" runs the route analysis under the "Calcola"
            // label with parameter 0, and returns true without calling the base.
            if (key.StartsWith("Analizza")) {
                zenlelixActionCommand actioncmd = new zenlelixActionCommand(component, sender);
                // The component must be a zenlelixRoadNet or the cast throws.
                actioncmd.CalculateProcess("Calcola", new executeProcess2DelegateI(((zenlelixRoadNet)component).AnalisiTracciati), 0);
                return (true);

            }

            return (base.ExecuteAction(sender, action, param1, param2, param3));
        }

        #endregion

        #region "Variables"

        /// <summary>
        /// Values outside [0;2] m are rejected through showRange. deltaZ follows the same rule with
        /// [0;1].
        /// </summary>
        [Range("[0;2]"), SdM(uSdM.m, uSdM.m), System.ComponentModel.DisplayName("Quota di default"), System.ComponentModel.Description("Quota di default per i nuovi elementi rispetto alla quota del terreno"),
        System.ComponentModel.Category("M) Modellazione")]
        public double Zini {
            get { return (getVarD("Zini")); }
            set { if (checkRange("Zini", value)) setVar("Zini", value); else showRange("Zini"); }
        }


        [Range("[0;1]"), SdM(uSdM.m, uSdM.m), System.ComponentModel.DisplayName("Passo di elevazione altimetrico"), System.ComponentModel.Description("Passo di elevazione altimetrico utilizzato con i comandi sposta giù/su"),
        System.ComponentModel.Category("M) Modellazione")]
        public double deltaZ {
            get { return (getVarD("deltaZ")); }
            set { if (checkRange("deltaZ", value)) setVar("deltaZ", value); else showRange("deltaZ"); ; }
        }



        #endregion

        #region Draw
        public override void draw(zenlelixDrawMode mode) {

            // In "Definizione profili" mode, base.draw is not called. Profiles are visited from
            // index 1 to the type-5026 count, and only those with more than one element switch the
            // view to their own layer.
            if (getViewModeLabel(mode).Equals("Definizione profili")) {
                int count = 1;
                for (int i = 1; i <= component.getDataCount(5026); i++) {
                    zenlelixProfilo profilo = (zenlelixProfilo)component.getObject(5026, i);
                    if (!object.Equals(profilo.Elementi, null) && profilo.Elementi.Length > 1) {
                        mode.view.changeLayer(profilo.objectListName());
                    }
                }
            } else
                base.draw(mode);
        }
        #endregion
    }
}
