/*
 * Models an anchor block placed on a pipe vertex (type 152), linked to its pipe through Link and
 * to the vertex through a LinkPos such as "v3". Besides the base commands it exposes a "Verifica"
 * command. ExecuteAction finds or creates the verification object of type 3241 that shares this
 * block's name, fills it from the pipe's geometry, pressure and diameter at that vertex and from
 * the soil layer at the vertex point, then opens it for editing. The static add method creates,
 * defaults and registers a block before inserting it into a pipe. Drawing in init mode depends on
 * the static visibility flag of zenlelixCondottaPressione.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using zenlelixGrafici;

namespace selbeZa
{
    public class zenlelixBloccoAncoraggio : zenlelixElementoInterno
    {
        public zenlelixBloccoAncoraggio(zenlelixComponent component) : base(component)
        { }

        /// <summary>
        /// Passes false to the base, so this overload runs no initialisation.
        /// </summary>
        public zenlelixBloccoAncoraggio(zenlelixComponent component, int index)
        : base(component, index, false)
        {
        }

        public zenlelixBloccoAncoraggio(zenlelixComponent component, int index, bool bInit)
        : base(component, index, bInit)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // New names are generated with the "BK" prefix passed to getNextName.
            Nome = component.getNextName(zenlelixType(), "BK");
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "BloccoAncoraggio";
        }

        public override string objectListName()
        {
            return "BlocchiAncoraggio";
        }

        public override int zenlelixType()
        {
            return 152;
        }

        public override int getIcon(int mode)
        {
            return 1128;
        }

        public override bool canDraw(zenlelixDrawMode mode)
        {
            // Blocks are skipped in the init draw pass while the pressure-pipe visibility flag is
            // off. Every other mode draws them.
            if (mode.drawmode == zenlelixDrawMode.zenlelixDrawInit && !zenlelixCondottaPressione.bVisualizzaBlocchiAncoraggio)
                return false;
            return true;
        }

        public override string[] getHideProperties()
        {
            List<string> hProp = new List<string>(base.getHideProperties());

            // Second-point coordinates and the plane are hidden in addition to whatever the base
            // hides.
            hProp.AddRange(new string[] { "X2", "Y2", "Piano" });

            return hProp.ToArray();
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Only list views of command 1 get these columns. Other commands pass through
                // unchanged.
                if (ac.mode == zenlelixActionCommand.zenlelixViewMode.zenlelixDataListView)
                    ac.columns = "Nome;Tipologia;Posizione;Stile";
            }
            return ac;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            var Commands = base.getCommands();
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            // The command number follows the base commands, so with 3 base commands "Verifica"
            // becomes 4. ExecuteAction finds it again by key through getCommandKey.
            ac.cmd = Commands.Count +1;
            ac.ot_type = zenlelixType();
            ac.icon = 1055;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bCADView = true;
            ac.title = "Verifica";
            Commands.Add(ac.title, ac);
            return Commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Verifica"))
            {
                // Looks up an existing verification by this block's Nome and creates one only when
                // none exists, so repeated runs reuse the same object.
                zenlelixVerificaBloccoAncoraggio blocco = (zenlelixVerificaBloccoAncoraggio)component.getObject(3241, "Nome", this.Nome);
                if (blocco == null)
                {
                    blocco = zenlelixVerificaBloccoAncoraggio.add(component, Nome);
                }
                if (blocco != null)
                {
                    blocco.Link = this.getLink();
                    territorio = (zenlelixTerritorio)component.getTerritorio();
                    zenlelixCondotta c = (zenlelixCondotta)this.getCondotta();
                    int v = this.getVerticeCondotta();
                    // Stays at the origin when no pipe or vertex is found, and the soil lookup
                    // below then uses that point.
                    point3D p0 = new point3D(0.0, 0.0, 0.0);
                    if (c != null && v != 0)
                    {
                        point3D[] pt = c.loadCoords();
                        // Vertices are 1-based, so vertex v maps to pt[v - 1]. A v beyond the
                        // coordinate count leaves the origin point in place.
                        if (pt != null && v <= pt.Length)
                            p0 = pt[v - 1];
                        double prog = c.getProg(v);
                        blocco.Descrizione = String.Format("Verifica blocco {0} nella condotta {1} nel vertice {2}",blocco.Nome,c.getVarS("Nome"),v);
                        // The design elevation at the vertex chainage is rounded to two decimals
                        // and is also copied into H below.
                        blocco.h = Math.Round(c.getQuotaProgetto(prog), 2);
                        blocco.TipoPosizione = "curva";
                        // Pc receives the getPtubo value for this vertex divided by 10.33.
                        blocco.Pc = c.getPtubo(v) / 10.33;
                        blocco.diametro = c.diametro;
                        blocco.alfa = zenlelixRappresentazioneMultiLinea.getRotZVertex(c, v, 3);
                        blocco.diametro2 = 0;
                        blocco.Pt = 3;
                        blocco.H = blocco.h;
                        // These are fixed starting dimensions that the user can change in the edit
                        // view opened below.
                        blocco.Ss = 0.4;
                        blocco.Si = 0.4;
                        blocco.Lmax = 2.0;
                        blocco.Lmin = 0.8;
                        blocco.hs = 0.88;
                        blocco.hi = 2.0;
                        blocco.fa = 0.5;
                    }
                    // Soil thrust is switched off on every run, whether or not soil data are
                    // found.
                    blocco.UsaSpintaTerreno = false;
                    // Soil parameters are filled only when a layer exists at p0. Otherwise the
                    // verification keeps the values it already had.
                    if (territorio != null)
                    {
                        StratoTerreno st = territorio.getStratoTerreno(p0.x, p0.y, p0.z);
                        if (st != null)
                        {
                            blocco.Terreno = territorio.Terreno;
                            blocco.descTerreno = st.descrizione;
                            blocco.phi = st.fi;
                            blocco.coesione = st.c;
                            blocco.Kp = 0;
                            blocco.gamma_t = st.gamma;
                        }
                    }
                    zenlelixActionCommand.ShowDataEdit(component, this, 3241, blocco.ID);
                }
                // Returns true even when no verification object could be obtained, so the base
                // action never runs for this key.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public static zenlelixBloccoAncoraggio add(zenlelixComponent component, zenlelixCondotta c, int vertice)
        {
            zenlelixBloccoAncoraggio bkanc = new zenlelixBloccoAncoraggio(component);
            bkanc.createDataRow();
            bkanc.setDefault();
            // The block is inserted into the pipe only after the component accepts it. Otherwise
            // null is returned and the pipe is left untouched.
            if (component.addNewObject(bkanc))
            {
                c.inserisciElemento(bkanc, vertice);
                return bkanc;
            }
            return null;
        }

        public zenlelixObject getCondotta()
        {
            return zenlelixObjectLink.getZenlelixObject(this.component,this.Link);
        }
        public int getVerticeCondotta()
        {
            // Only positions starting with "v" yield a vertex, so "v12" gives 12. Convert.ToInt16
            // throws when the suffix is not numeric or falls outside the Int16 range.
            if (this.LinkPos != "" && this.LinkPos.StartsWith("v"))
                return Convert.ToInt16(this.LinkPos.Substring(1));
            else return 0;
        }
    }
}
