/*
 * Models a conduit vertex that stores per-point values (ground level, depth, head, pressures, flow
 * and notes) as plain variables with no derived logic. It adds three commands: recompute the
 * vertices, and open or locate the conduit found by name. It also sets the list columns for two
 * display modes.
 */
using System.Reflection.Emit;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiVerticeCondotta : csiVertice
    {
        public csiVerticeCondotta(csiComponent component) : base(component)
        {
        }
        public csiVerticeCondotta(csiComponent component,int index) : base(component,index)
        {
        }
        public csiVerticeCondotta(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }
        public override string objectName()
        {
            return "VerticeCondotta";
        }
        public override int csiType()
        {
            return 155; 
        }
        public override int getIcon(int mode)
        {
            return 460;
        }
        /// <summary>
        /// Keeps the base hidden properties and adds these seven.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Stile", "X2", "Y2", "rotZ", "XLog", "YLog", "ZLog" });
            return list.ToArray();
        }

        public override string[] getConfigurationParametersForCompare()
        {
            // Only head and conduit pressure are offered for comparison.
            return new string[] {"H","Pc"};
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null))
            {
                commands = new Dictionary<string, csiActionCommand>();
            }
            // The three commands get the fixed numbers 1, 2 and 3, which are the action values
            // ExecuteAction tests once the base class declines. Dictionary.Add throws if the base
            // list already holds one of these titles. "Visualizza condotta" and "Localizza
            // condotta" are single-object commands (bMultipleAction false).
            csiActionCommand c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = 1;
            c.bRefreshView = false;
            c.bDataListView = true;
            c.icon = 1087;
            c.ot_type = this.csiType();
            c.title = "Ricalcola vertici";
            commands.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = 2;
            c.bRefreshView = false;
            c.bDataListView = true;
            c.icon = 1020;
            c.ot_type = this.csiType();
            c.title = "Visualizza condotta";
            c.bMultipleAction = false;
            commands.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = 3;
            c.bRefreshView = false;
            c.bDataListView = true;
            c.icon = 10;
            c.ot_type = this.csiType();
            c.title = "Localizza condotta";
            c.bMultipleAction = false;
            commands.Add(c.title, c);
            return commands;

        }
        /// <summary>
        /// Command 1 gets eight columns in mode 1 and ten in mode 2, which adds Pt and Pc. Other
        /// modes keep the columns they came with.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 1)
                {
                    ac.columns = "Nome" + ";" + "Pozzetto" + ";" + "Codice" + ";" + "qt" + ";" + "zf" + ";" + "H" + ";" + "Q"+ ";" + "Info";
                }
                else if (ac.mode == 2)
                {
                    ac.columns = "Nome" + ";" + "Pozzetto" + ";" + "Codice" + ";" + "qt" + ";" + "zf" + ";" + "H" + ";" + "Pt" + ";" + "Pc" + ";" + "Q" + ";" + "Info";
                }
            }
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Base actions take priority. Action 1 rebuilds the vertices through
            // component.makeVertex and returns true. Actions 2 and 3 look up the type-124 object
            // whose Nome equals getNomeElem() and do nothing if none is found.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
            {
                return true;
            }
            if (action == 1)
            { 
                component.makeVertex();
                return true;
            }
            else if (action == 2)
            {
                csiObject eOgg = this.component.getObject(124, "Nome", this.getNomeElem());
                if (!Equals(eOgg, null))
                {
                    csiActionCommand c = new csiActionCommand(component, this);
                    // Opens the found object for editing.
                    c.EditObject(eOgg.csiType(), eOgg.ID, "",false);
                }
            }
            else if (action == 3)
            {
                csiObject eOgg = this.component.getObject(124, "Nome", this.getNomeElem());
                if (!Equals(eOgg, null))
                {
                    csiActionCommand c = new csiActionCommand(component, this);
                    // Hands the component a command aimed at the found object, identified by its
                    // type and ID.
                    c.cmd = 17;
                    c.cmd_cad = 15;
                    c.ot_type = eOgg.csiType();
                    c.objID = eOgg.ID;
                    component.switchCommand(c);
                }
            }

            // Actions 2 and 3 also end here, so only action 1 and actions the base handles return
            // true.
            return false;
        }

        [Description("Codice")]
        [Category("B) " + "Posizione")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }

        [Description("Eventuale pozzetto associato")]
        [Category("B) " + "Posizione")]
        public string Pozzetto
        {
            get { return getVarS("Pozzetto"); }
            set { setVar("Pozzetto", value); }
        }

        [Description("Quota del terreno")]
        [Category("B) " + "Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qt
        {
            get { return getVarD("qt"); }
            set { setVar("qt", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Description("Affondamento della condotta")]
        [Category("B) " + "Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(4,4,4)]
        public double zf
        {
            get { return getVarD("zf"); }
            set { setVar("zf", value); }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [Description("Quota piezometrica")]
        [Category("B) " + "Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [Description("Pressione sul terreno")]
        [Category("B) " + "Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pt
        {
            // Unlike csiPozzettoGas.Pt, this value is stored and set directly, not derived from H
            // and qt.
            get { return getVarD("Pt"); }
            set { setVar("Pt", value); }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [Description("Pressione sulla condotta")]
        [Category("B) " + "Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pc
        {
            get { return getVarD("Pc"); }
            set { setVar("Pc", value); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [FilterColor(true)]
        [Description("Portata")]
        [Category("B) " + "Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [Description("Informazioni sul vertice")]
        [Category("B) " + "Posizione")]
        public string Info
        {
            get { return getVarS("Info"); }
            set { setVar("Info", value); }
        }
    }
}
