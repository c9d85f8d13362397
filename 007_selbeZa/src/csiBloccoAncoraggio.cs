/*
 * Represents an anchoring block placed on a pipeline vertex. Its "Verifica" command finds or
 * creates the matching check object (type 3241) and fills it from the linked pipe and the soil
 * under that vertex. The link to the pipe comes from Link, and the vertex number comes from
 * LinkPos in the form "v<number>". add creates a block and inserts it into a pipe at a given
 * vertex. In representation mode, drawing depends on a static switch on csiCondottaPressione.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa {
    public class csiBloccoAncoraggio : csiElementoInterno {



        public csiBloccoAncoraggio(csiComponent component) : base(component) { }
        /// <summary>
        /// Passes false to the base, so this constructor performs no initialization of its own.
        /// </summary>
        public csiBloccoAncoraggio(csiComponent component, int index) : base(component, index, false) { }
        public csiBloccoAncoraggio(csiComponent component, int index, bool bInit) : base(component, index, bInit) {
            if (bInit) init();
        }
        public override void setDefault() {
            base.setDefault();
            // New names use the "BK" prefix passed to getNextName.
            Nome = component.getNextName(csiType(), "BK");
        }
        public override void init() {
            base.init();
        }
        public override string objectName() { return "BloccoAncoraggio"; }
        public override string objectListName() { return "BlocchiAncoraggio"; }
        public override int csiType() { return 152; }
        public override int getIcon(int mode) { return 1128; }

        public override bool canDraw(csiDrawMode mode) {
            // Only representation mode consults the global visibility flag; every other mode
            // always allows drawing.
            if (mode.drawmode == drawModes.rappresentazione) {
                if (!csiCondottaPressione.bVisualizzaBlocchiAncoraggio) return false;
            }
            return true;
        }

        public override string[] getHideProperties() {
            List<string> hideProperties = new List<string>(base.getHideProperties());
            // Adds the end-point and plane fields to the properties the base already hides.
            hideProperties.AddRange(new string[] { "X2","Y2","Piano"});
            return hideProperties.ToArray();
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac) {
            // Only for command 1 in mode 0 does this replace the column list, with name, typology,
            // position and style.
            if (ac.cmd == 1 && ac.mode == 0) {
                ac.columns = "Nome;Tipologia;Posizione;Stile";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands() {
            Dictionary<string, csiActionCommand> commands = base.getCommands();

            csiActionCommand action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            // Numbers the new command right after the base commands; for example, with three base
            // commands "Verifica" becomes 4. Dictionary.Add throws if the base already has a
            // "Verifica" key.
            action.cmd = commands.Count + 1;
            action.ot_type = csiType();
            action.icon = 1055;
            action.bDataEditView = true;
            action.bDataListView = true;
            action.bCADView = true;
            action.title = "Verifica";
            commands.Add(action.title, action);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string sCommand = component.getCommandKey(getCommands(), action);
            if (sCommand.Equals("Verifica")) {
                // Reuses an existing check object of type 3241 that has the same name as this
                // block, and creates one only when none is found.
                csiVerificaBloccoAncoraggio verificaBloccoA = (csiVerificaBloccoAncoraggio)component.getObject(3241, "Nome", Nome);
                if (verificaBloccoA == null) verificaBloccoA = csiVerificaBloccoAncoraggio.add(component, Nome);
                if (verificaBloccoA != null) {
                    verificaBloccoA.Link = getLink();
                    territorio = (csiTerritorio)component.getTerritorio();
                    csiCondotta condotta = (csiCondotta)getCondotta();
                    int vcond = getVerticeCondotta();
                    // The point stays at the origin when there is no pipe, no vertex, no
                    // coordinates, or the vertex is past the end of the coordinate array.
                    point3D punto = new point3D(0, 0, 0);
                    if (condotta != null && vcond != 0) {
                        point3D[] pmt = condotta.loadCoords(0);
                        // Vertex numbers are 1-based, so vertex 1 reads pmt[0].
                        if (pmt != null && vcond <= pmt.Length) punto = pmt[vcond - 1];

                        double prog = condotta.getProg(vcond, false);
                        verificaBloccoA.Descrizione = $"Verifica blocco {verificaBloccoA.Nome} nella condotta {condotta.getVarS("Nome")} nel vertice {vcond}";
                        // The design elevation is read at the vertex's progressive distance and
                        // rounded to two decimals, and it also becomes H below.
                        verificaBloccoA.h = Math.Round(condotta.getQuotaProgetto(prog), 2);
                        verificaBloccoA.TipoPosizione = "curva";
                        // The pipe pressure at the vertex is divided by 10.33.
                        verificaBloccoA.Pc = condotta.getPtubo(vcond) / 10.33;
                        verificaBloccoA.diametro = condotta.diametro;
                        verificaBloccoA.alfa = csiRappresentazioneMultiLinea.getRotZVertex(condotta, vcond, 3);
                        // The remaining fields are fixed starting values for the check, written
                        // each time the command runs with a valid pipe and vertex.
                        verificaBloccoA.diametro2 = 0;
                        verificaBloccoA.Pt = 3;
                        verificaBloccoA.H = verificaBloccoA.h;
                        verificaBloccoA.Ss = .4;
                        verificaBloccoA.Si = .4;
                        verificaBloccoA.Lmax = 2;
                        verificaBloccoA.Lmin = .8;
                        verificaBloccoA.hs = .88;
                        verificaBloccoA.hi = 2;
                        verificaBloccoA.fa = .5;
                    }
                    verificaBloccoA.UsaSpintaTerreno = false;

                    if (territorio != null) {
                        // The soil layer is looked up at the vertex point, or at the origin when
                        // no vertex was resolved.
                        StratoTerreno terreno = territorio.getStratoTerreno(punto.x, punto.y, punto.z);
                        if (terreno != null) {
                            verificaBloccoA.Terreno = territorio.Terreno;
                            verificaBloccoA.descTerreno  = terreno.descrizione;
                            verificaBloccoA.phi = terreno.fi;
                            verificaBloccoA.coesione = terreno.c;
                            // Kp is reset to zero whenever soil data is copied.
                            verificaBloccoA.Kp = 0;
                            verificaBloccoA.gamma_t = terreno.gamma;
                        }
                    }
                    csiActionCommand.ShowDataEdit(component, this, 3241, verificaBloccoA.ID);
                }
                // Returns true even if no check object could be created, so the base action never
                // runs for "Verifica".
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Hides the base add. The block is inserted into the pipe only after addNewObject
        /// succeeds; otherwise it returns null and the pipe is left unchanged.
        /// </summary>
        new public static csiBloccoAncoraggio add(csiComponent component, csiCondotta c, int vertice) {
            csiBloccoAncoraggio blocco = new csiBloccoAncoraggio(component);
            blocco.createDataRow();
            blocco.setDefault();
            if (component.addNewObject(blocco)) {
                c.inserisciElemento(blocco, vertice);
                return blocco;
            }
            return null;
        }
        public csiObject getCondotta() {
            return csiObjectLink.getCsiObject(component, Link);
        }

        public int getVerticeCondotta() {
            // Parses "v12" as 12. An empty LinkPos, or one not starting with "v", gives 0, which
            // ExecuteAction treats as having no vertex.
            if (LinkPos != "" && LinkPos.StartsWith("v")) {
                return Convert.ToInt16(LinkPos.Substring(1));
            }
            return 0;
        }
   }
}
