/*
 * Models a buried pipe segment whose cross-section and excavation type come from named catalogue
 * entries, and adds two commands on top of the inherited ones: editing the chosen excavation
 * section and running a static check on the pipe. ExecuteAction finds the command by its title in
 * the dictionary that getCommands builds, so the titles in both methods must stay identical.
 * getSezioneScavo combines the pipe's shape, the excavation parameters, the vertex coordinates and
 * the terrain height into a new trench section object. That object is registered with the
 * component and then returned.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiEMTIInterrato : csiEMTFluido
    {
        public csiEMTIInterrato(csiComponent component)
            : base(component)
        {
            
        }

        public csiEMTIInterrato(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Runs init only when bInit is true, so callers that fill the object themselves can skip
        /// initialisation.
        /// </summary>
        public csiEMTIInterrato(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "EMTIInterrato";
        }

        public override int csiType()
        {
            return 146;
        }

        public virtual csiVerificaStatica getVerificaStatica(int mode)
        {
            return null;
        }

        public override string find(object sender, string varname, string value)
        {
            // For the excavation field, opens a list editor limited to the 'Sezioni scavo'
            // category and returns the chosen entry's Nome. If nothing is chosen, the current
            // value is kept.
            if (varname.Equals("TipologiaScavo"))
            {
                csiTipo t = (csiTipo)csiActionCommand.SelectByListEditor(this.component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Sezioni scavo'", true);
                if (t != null)
                    return t.getVarS("Nome");
                else
                    return value;
            } else
                return base.find(sender, varname, value);
        }

        /// <summary>
        /// Stores only the name of the excavation type; getTipologiaScavo turns it into the
        /// catalogue entry.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Tipologia scavo")]
        [System.ComponentModel.Description("Sezione tipo scavo")]
        [System.ComponentModel.Category("C) Geometria")]
        [Position(-1, 1, 0)]
        public string TipologiaScavo
        {
            get
            {
                return getVarS("TipologiaScavo");
            }
            set
            {
                setVar("TipologiaScavo", value);
            }
        }

        public override csiTipo getTipologiaScavo()
        {
            return this.component.getTipo("Sezioni scavo", this.TipologiaScavo);
        }

        /// <summary>
        /// Returns the smallest vertex z divided by 100, starting from 100. With z values 180 and
        /// 120 the result is 1.2, and with no vertices it stays 100.
        /// </summary>
        public virtual double getRicoprimentoMinimo()
        {
            double v = 100; // m
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                if (coords[i - 1].z / 100 < v) v = coords[i - 1].z / 100;
            }

            return v;
        }

        public static bool bCheckFlagVerSta = false;

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dictCmd = base.getCommands();
            // The base class may return null, so a fresh dictionary is created in that case;
            // entries are keyed by title, and Add throws if a title is already present.
            if (object.Equals(dictCmd, null))
                dictCmd = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;

            csiTipo tipoScavo = this.getTipologiaScavo();
            // The edit command is offered only when the excavation name resolves to a catalogue
            // entry, and it targets that entry's own component and ID.
            if (!object.Equals(tipoScavo, null))
            {
                cmd = new csiActionCommand(tipoScavo.component, this);
                cmd.cmd = 30;
                cmd.ot_type = 262;
                cmd.objID = tipoScavo.ID;
                cmd.icon = 1110;
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.title = "Parametri sezione tipo scavo";
                cmd.bMultipleAction = false;
                dictCmd.Add(cmd.title, cmd);
            }

            // The static check command appears only when this flag check passes, which also
            // decides whether ExecuteAction can find its title.
            if (csiActionCommand.CheckFlag(this.component, this, "Verifica statica delle condotte", false))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 17;
                cmd.cmd_cad = 4;
                cmd.action = 1;
                cmd.bRefreshView = false;
                cmd.bCADView = true;
                cmd.icon = 1119;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Verifica statica tubo";
                dictCmd.Add(cmd.title, cmd);
            }
                        
            return dictCmd;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string comandName = this.component.getCommandKey(getCommands(), action);

            if (comandName.Equals("Verifica statica tubo"))
            {
                // Recupera progressiva associata al punto di calcolo sulla condotta
                double dProg = -1;

                point3D coord = new point3D();
                coords = loadCoords(0);

                int i = 0;
                // param3 is expected as "x;y". When that point matches a vertex within the
                // selection tolerance, i becomes its 1-based index and the coordinates snap to
                // that vertex. Otherwise i stays 0 and the check applies to the whole pipe.
                if (!param3.Equals(""))
                {
                    string[] s = param3.Split(';');
                    if (s.Length == 2)
                    {
                        coord.x = Convert.ToDouble(s[0]);
                        coord.y = Convert.ToDouble(s[1]);
                        i = csiRappresentazioneMultiLinea.getIndexVertex(this, coord.x, coord.y, csiEMTrasporto.tolleranzaXYselezione);
                        if (i > 0)
                        {
                            coord.x = coords[i - 1].x;
                            coord.y = coords[i - 1].y;
                            dProg = this.getProg(i, false);
                        }
                    }
                }                

                string myLink = getLink();
                // A vertex-specific link is written as the pipe link plus ".i". For example,
                // vertex 3 gives link + ".3", so each vertex can have its own check record.
                if (i >= 1) myLink += "." + i.ToString();

                csiObject o = component.getObject(3124, "Link", myLink);
                // If no record is linked yet, the record with ID 1 is used as a shared fallback
                // and its Nome is cleared before the command is switched.
                if (o == null) o = component.getObject(3124, "ID", "1");
                if (o != null)
                {
                    o.setVar("Nome", "");
                    csiActionCommand cmd = new csiActionCommand(component, this);
                    cmd.cmd = 59;
                    cmd.ot_type = 3124;
                    cmd.objID = o.ID;
                    cmd.link = myLink;
                    cmd.title = "Verifica statica tubo";
                    component.switchCommand(cmd);
                }
                else
                {
                    csiActionCommand.ShowMessage(this.component, this, "Impossibile effettuare la verifica statica");
                }
                // Returns true even when the check cannot start, because the message has already
                // been shown.
                return true;               
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public virtual csiSezioneScavo getSezioneScavo(double prog)
        {
            // Scans the segments between vertex i and i+1 by their progressive distances and
            // returns the section at the segment's first vertex. With progressives 0, 50 and 120,
            // prog 50 matches segment 1 first, so it yields vertex 1. A prog outside the range
            // returns null.
            for (int i = 1; i < csiRappresentazioneMultiLinea.getNumVertex(this); i++)
            {
                double pi = this.getProg(i, false);
                double pf = this.getProg(i + 1, false);
                if (prog >= pi && prog <= pf)
                    return getSezioneScavo(i);
            }
            return null;
        }

        // Da valorizzare qti, qfs, B, H
        public virtual csiSezioneScavo getSezioneScavo(int v)
        {
            if (csiEMTrasporto.territorio == null) return null;
            if (Tipologia == null) return null;
            if (TipologiaScavo == null) return null;

            coords = loadCoords(0);
            // v is a 1-based vertex index, so coords[v - 1] below is always in range.
            if (v <= 0 || v > coords.Length) return null;

            csiSezioneScavo sz = new csiSezioneScavo(component);
            sz.createDataRow();
            sz.setDefault();
            sz.init();

            csiTipo tipo_scavo = component.getTipo("Sezioni scavo", this.TipologiaScavo);
            if (tipo_scavo == null) return null;

            sz.Progetto = this.Tipologia;
            // Catalogue parameters are divided by 100 before use, which is the same scaling as the
            // layer thicknesses below.
            sz.Bo = tipo_scavo.getParameter("Bo") / 100;
            sz.H = 1;
            sz.beta = tipo_scavo.getParameter("beta");

            // Ricava ingombri teorici linea
            double dPosX = 0;
            double dPosY = 0;
            double Hg = getTipologia().Forma2D.getAltezza(uSdM_L.m);
            double Lg = getTipologia().Forma2D.getLunghezza(uSdM_L.m);
            double Sg = getTipologia().Forma2D.getSpessore(uSdM_L.m);
            // Sets the trench width B and the pipe height H from the shape. Circular and ovoid
            // shapes use the height for both. Box sections add two wall thicknesses to the height,
            // while rectangular and trapezoidal shapes add one. Any other shape keeps H = 1 and
            // the default B.
            if (getTipologia().Forma2D.Tipo.StartsWith("Circolare") || getTipologia().Forma2D.Tipo.StartsWith("Ovoidale"))
            {
                sz.B = Hg;
                sz.H = Hg;
            }
            else if (getTipologia().Forma2D.Tipo.StartsWith("Scatolare"))
            {
                sz.B = Lg;
                sz.H = Hg + 2 * Sg;
            }
            else if (getTipologia().Forma2D.Tipo.StartsWith("Rettangolare"))
            {
                sz.B = Lg;
                sz.H = Hg + Sg;
            }
            else if (getTipologia().Forma2D.Tipo.StartsWith("Trapezia"))
            {
                sz.B = Lg;
                sz.H = Hg + Sg;
            }

            // Ricava strati
            sz.sPosa = tipo_scavo.getParameter("sp_posa") / 100;
            sz.sRicoprimento = tipo_scavo.getParameter("sp_ricoprimento") / 100;
            sz.sFondazione = tipo_scavo.getParameter("sp_fondazione") / 100;
            sz.sMisto = tipo_scavo.getParameter("sp_misto") / 100;
            sz.sBase = tipo_scavo.getParameter("sp_base") / 100;
            sz.sBinder = tipo_scavo.getParameter("sp_binder") / 100;
            sz.sUsura = tipo_scavo.getParameter("sp_usura") / 100;

            // Ricava il piano di campagna
            double px = dPosX + coords[v - 1].x;
            double py = dPosY + coords[v - 1].y;
            // The ground level is read from the terrain at the vertex plan position and rounded to
            // two decimals.
            sz.Qt = Math.Round(csiEMTrasporto.territorio.getZ(px, py, uSdM.m, false), 2);

            // Calcola le quote interne
            double dNumSalti = this.getNumSalti(v, false);
            // The bottom level is found by subtracting from the ground level the vertex z, the
            // pipe height, the bedding layer and the drop count. For example, Qt 100, z 1.5, H
            // 0.8, sPosa 0.1 and no drops give Qfs 97.6.
            sz.Qfs = sz.Qt - coords[v - 1].z - sz.H - sz.sPosa - dNumSalti;

            component.addNewObject(sz);
            return sz;
        }
    }
}
