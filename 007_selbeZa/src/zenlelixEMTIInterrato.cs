/*
 * Adds an excavation section type to a fluid transport element and derives excavation geometry and
 * a static pipe check from it. The type is stored by name in TipologiaScavo and resolved through
 * the component's "Sezioni scavo" types. getSezioneScavo uses that type's parameters, the pipe
 * shape, the vertex coordinates and the terrain elevation to build and register a new section
 * object. getCommands exposes one command to edit that type and one for the static check.
 * ExecuteAction handles the static check by finding a type 3124 object whose link is tied to the
 * selected vertex and switching to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using DocumentFormat.OpenXml.Spreadsheet;

using Microsoft.SqlServer.Server;

namespace selbeZa
{
    public class zenlelixEMTIInterrato : zenlelixEMTFluido
    {
        public static bool bCheckFlagVerSta = false;

        #region Public      Properties

        /// <summary>
        /// The name is chosen through find, which limits the choice to types in the 'Sezioni scavo'
        /// category.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tipologia scavo")]
        [Description("Sezione tipo scavo")]
        [Category("C) Geometria")]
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

        #endregion

        #region Constructors

        public zenlelixEMTIInterrato(zenlelixComponent component)
            :
            base(component)
        {
        }

        public zenlelixEMTIInterrato(zenlelixComponent component, int index)
            :
            base(component, index)
        {
        }

        /// <summary>
        /// Only this overload runs init after the base constructor, and only when bInit is true.
        /// </summary>
        public zenlelixEMTIInterrato(zenlelixComponent component, int index, bool bInit)
            :
            base(component, index)
        {
            if (bInit)
                init();
        }

        #endregion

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

        /// <summary>
        /// This code is also passed as ot_type in the static check command built by getCommands.
        /// </summary>
        public override int zenlelixType()
        {
            return 146;
        }

        /// <summary>
        /// Returns null here, so a caller gets no static check object unless a subclass overrides
        /// this method.
        /// </summary>
        public virtual zenlelixVerificaStatica getVerificaStatica(int mode)
        {
            return null;
        }

        /// <summary>
        /// For TipologiaScavo, a list editor of type 262 objects opens; if it returns null, the
        /// incoming value is returned unchanged. Any other variable is handled by the base class.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            string str = value;

            if (varname.Equals("TipologiaScavo"))
            {
                zenlelixTipo obj = (zenlelixTipo)zenlelixActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Sezioni scavo'", true);
                if (obj != null)
                    str = obj.getVarS("Nome");
            }
            else
                str = base.find(sender, varname, value);

            return str;
        }



        #region Main        Methods

        public override zenlelixTipo getTipologiaScavo()
        {
            return component.getTipo("Sezioni scavo", TipologiaScavo);
        }

        /// <summary>
        /// Starts from 100, so an element with no coordinates returns 100. Each vertex z is divided
        /// by 100, so a z of 150 counts as 1.5. Calling this overwrites the coords field.
        /// </summary>
        public virtual double getRicoprimentoMinimo()
        {
            // verifica il ricoprimento minimo di condotte, cavidotti, fibroccrdotti, flowtubes

            double minRic = 100;
            double ric;

            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                ric = coords[i - 1].z / 100;    // profondita di ricoprimento
                if (ric < minRic)
                    minRic = ric;
            }

            return minRic;
        }

        /// <summary>
        /// Scans consecutive vertex pairs and returns the section at the start vertex of the first
        /// segment whose progressive range contains prog. A prog that falls exactly on a shared
        /// vertex matches the earlier segment. For example, with progressives 0, 50 and 120, a prog
        /// of 80 gives vertex 2. The result is null when prog is outside the range or there are
        /// fewer than two vertices.
        /// </summary>
        public virtual zenlelixSezioneScavo getSezioneScavo(double prog)
        {
            for (int i = 1; i < zenlelixRappresentazioneMultiLinea.getNumVertex(this); i++)
            {
                double prog1 = zenlelixRappresentazioneMultiLinea.getProg(this, i, false);
                double prog2 = zenlelixRappresentazioneMultiLinea.getProg(this, i + 1, false);
                if (prog >= prog1 && prog <= prog2)
                    return getSezioneScavo(i);
            }
            return null;
        }

        /// <summary>
        /// v is a 1-based vertex index. The result is null if the terrain, Tipologia or
        /// TipologiaScavo is missing, if v is outside 1..coords.Length, or if the section type name
        /// does not resolve.
        /// </summary>
        public virtual zenlelixSezioneScavo getSezioneScavo(int v)
        {
            if (zenlelixEMTrasporto.territorio == null) return null;
            if (Tipologia == null) return null;
            if (TipologiaScavo == null) return null;

            coords = loadCoords(0);
            if ((v <= 0) || (v > coords.Length)) return null;

            zenlelixSezioneScavo scavo = new zenlelixSezioneScavo(component);
            scavo.createDataRow();
            scavo.setDefault();
            scavo.init();

            zenlelixTipo tipo_scavo = component.getTipo("Sezioni scavo", TipologiaScavo);
            if (tipo_scavo == null) return null;

            scavo.Progetto = Tipologia;

            // Bo is divided by 100, like the layer thicknesses below it. H keeps the value 1 only
            // when the shape type matches none of the four prefixes.
            scavo.Bo = tipo_scavo.getParameter("Bo") / 100;
            scavo.H = 1;

            scavo.beta = tipo_scavo.getParameter("beta");

            // tubo
            double Dn = getTipologia().Forma2D.getAltezza(uSdM_L.m);
            double Lun = getTipologia().Forma2D.getLunghezza(uSdM_L.m);
            double Sp = getTipologia().Forma2D.getSpessore(uSdM_L.m);

            // A box shape adds the thickness twice and a rectangular or trapezoidal shape adds it
            // once. For example, a box shape with height 1.0 and thickness 0.15 gives H = 1.3,
            // while a circular or ovoid shape uses its height for both B and H.
            if (getTipologia().Forma2D.Tipo.StartsWith("Circolare") ||
                getTipologia().Forma2D.Tipo.StartsWith("Ovoidale"))
            {
                scavo.B = Dn;
                scavo.H = Dn;
            }
            else if (getTipologia().Forma2D.Tipo.StartsWith("Scatolare"))
            {
                scavo.B = Lun;
                scavo.H = Dn + 2 * Sp;
            }
            else if (getTipologia().Forma2D.Tipo.StartsWith("Rettangolare"))
            {
                scavo.B = Lun;
                scavo.H = Dn + Sp;
            }
            else if (getTipologia().Forma2D.Tipo.StartsWith("Trapezia"))
            {
                scavo.B = Lun;
                scavo.H = Dn + Sp;
            }

            scavo.sPosa = tipo_scavo.getParameter("sp_posa") / 100;
            scavo.sRicoprimento = tipo_scavo.getParameter("sp_ricoprimento") / 100;
            scavo.sFondazione = tipo_scavo.getParameter("sp_fondazione") / 100;
            scavo.sMisto = tipo_scavo.getParameter("sp_misto") / 100;
            scavo.sBase = tipo_scavo.getParameter("sp_base") / 100;
            scavo.sBinder = tipo_scavo.getParameter("sp_binder") / 100;
            scavo.sUsura = tipo_scavo.getParameter("sp_usura") / 100;

            // h0 and s0 are zero, so the terrain is sampled exactly at the vertex position.
            double h0 = 0, s0 = 0;
            double x0 = h0 + coords[v - 1].x;
            double y0 = s0 + coords[v - 1].y;

            scavo.Qt = Math.Round(zenlelixEMTrasporto.territorio.getZ(x0, y0, uSdM.m, false), 2);
            double ds_ggiuntivo = getNumSalti(v,false);
            // Qfs is the ground level minus the vertex z, the pipe height, the bedding thickness
            // and the extra depth from getNumSalti. For example, 100.00 − 1.5 − 1.0 − 0.1 − 0
            // gives 97.4.
            scavo.Qfs = scavo.Qt - coords[v - 1].z - scavo.H - scavo.sPosa-ds_ggiuntivo;

            // Every call adds a new section object to the component, so repeated calls add more
            // objects.
            component.addNewObject(scavo);

            return scavo;
        }

        #endregion

        /// <summary>
        /// Commands are keyed by title, so adding a title that the base dictionary already holds
        /// makes Dictionary.Add throw.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();

            if (Equals(commands, null))
                commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmd;

            zenlelixTipo sezioneTipicaScavo = getTipologiaScavo();

            // The edit command for the section type is offered only when TipologiaScavo resolves
            // to a type.
            if (!Equals(sezioneTipicaScavo, null))
            {
                cmd = new zenlelixActionCommand(sezioneTipicaScavo.component, this);
                cmd.cmd = 30;
                cmd.ot_type = 262;
                cmd.objID = sezioneTipicaScavo.ID;
                cmd.icon = 1110;
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.title = "Parametri sezione tipo scavo";
                cmd.bMultipleAction = false;

                commands.Add(cmd.title, cmd);
            }

            // The static check command appears only when the component flag "Verifica statica
            // delle condotte" is set; the flag defaults to false.
            if (zenlelixActionCommand.CheckFlag(component,this,"Verifica statica delle condotte",false))
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 17;
                cmd.cmd_cad = 4;
                cmd.action = 1;
                cmd.bRefreshView = false;
                cmd.bCADView = true;
                cmd.icon = 1119;
                cmd.ot_type = this.zenlelixType();
                cmd.objID = ID;
                cmd.title = "Verifica statica tubo";
                commands.Add(cmd.title, cmd);
            }



            return commands;
        }

        /// <summary>
        /// The action number is mapped back to a command title through the same commands that
        /// getCommands builds, so the title text must match in both places.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (component.getCommandKey(getCommands(), action).Equals("Verifica statica tubo"))
            {
                point3D p = new point3D();
                coords = loadCoords(0);
                int v = 0;

                // Punto selezionato
                if (!param3.Equals(""))
                {
                    string[] splitst = param3.Split(';');
                    if (splitst.Length == 2)
                    {
                        p.x = Convert.ToDouble(splitst[0]);
                        p.y = Convert.ToDouble(splitst[1]);
                        v = zenlelixRappresentazioneMultiLinea.getIndexVertex(this, p.x, p.y, zenlelixEMTrasporto.tolleranzaXYselezione);
                        if (v > 0)
                        {
                            p.x = coords[v - 1].x;
                            p.y = coords[v - 1].y;
                            double prog = zenlelixRappresentazioneMultiLinea.getProg(this, v, false);
                        }
                    }
                }

                // With a matched vertex the link becomes the element link followed by "." and the
                // vertex index, for example "<link>.3". Without one it is the bare element link.
                string link = getLink();
                if (v >= 1)
                    link += "." + v;

                // The type 3124 object is searched first by this link. If none is found, the
                // object with ID "1" is used instead.
                zenlelixObject o_scavo = component.getObject(3124, "Link", link);
                if (o_scavo == null)
                    // dalla scavo cerco il tubo in base al numero: il numero 1 mi indica, il primo presente dalla lista scorrendo
                    // l'ordine di creazione
                    o_scavo = component.getObject(3124, "ID", "1");

                if (o_scavo != null)
                {
                    // The Nome of the found object is cleared before command 59 opens it for this
                    // link.
                    o_scavo.setVar("Nome", "");

                    zenlelixActionCommand cmdnew = new zenlelixActionCommand(component, this);
                    cmdnew.cmd = 59;
                    cmdnew.ot_type = 3124;
                    cmdnew.objID = o_scavo.ID;
                    cmdnew.link = link;
                    cmdnew.title = "Verifica statica tubo";
                    component.switchCommand(cmdnew);
                }
                else
                    zenlelixActionCommand.ShowMessage(component,this,"Impossibile effettuare la verifica statica");

                // Returns true even after the failure message, so the base class never handles
                // this action.
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
