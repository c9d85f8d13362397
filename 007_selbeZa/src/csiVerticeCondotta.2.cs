/*
 * A pipeline vertex stores position and hydraulic values as named variables through getVarD/setVar
 * and adds three table-view commands. ExecuteAction lets the base try first, then dispatches on
 * the action number: 1 recomputes vertices through component.makeVertex, 2 opens the edit form of
 * the type-124 object whose Nome equals getNomeElem(), and 3 sends a locate command for that same
 * object. checkActionCommand picks the edit-form columns by mode, with mode 2 adding Pt and Pc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVerticeCondotta : csiVertice
    {
        public csiVerticeCondotta(csiComponent component) : base(component)
        {
        }
        public csiVerticeCondotta(csiComponent component, int index) : base(component, index)
        {
        }
        /// <summary>
        /// bInit is ignored, so this behaves the same as the two-argument constructor.
        /// </summary>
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
            return 460; //vertice condotta
        }
        public override string[] getHideProperties()
        {
            List<string> constHideProps = new List<string>(base.getHideProperties());
            constHideProps.AddRange(new string[] { "Stile", "X2", "Y2", "rotZ", "XLog", "YLog", "ZLog" });
            return constHideProps.ToArray();
        }
        /// <summary>
        /// Configurations are compared on H and Pc only.
        /// </summary>
        public override string[] getConfigurationParametersForCompare()
        {
            return new string[] { "H", "Pc" };
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base commands come first and are extended here; a null result starts an empty
            // dictionary.
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            if (object.Equals(dict, null))
                dict = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // The fixed numbers 1, 2 and 3 are the same values ExecuteAction tests for.
            ac.cmd = 1;
            ac.bRefreshView = false;
            ac.bDataListView = true; //abilito il comando alla vista su tabella
            ac.icon = 1087; //aggiorna 2
            ac.ot_type = csiType();
            ac.title = "Ricalcola vertici";
            // Titles are the keys, and Dictionary.Add throws ArgumentException if the base already
            // holds the same title.
            dict.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = 2;
            ac.bRefreshView = false;
            ac.bDataListView = true; //abilito il comando alla vista su tabella
            ac.icon = 1020;
            ac.ot_type = csiType();
            ac.title = "Visualizza condotta";
            // The two pipe commands act on one selected vertex at a time, not on a multiple
            // selection.
            ac.bMultipleAction = false;
            dict.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = 3;
            ac.bRefreshView = false;
            ac.bDataListView = true; //abilito il comando alla vista su tabella
            ac.icon = 10; //localizza
            ac.ot_type = csiType();
            ac.title = "Localizza condotta";
            ac.bMultipleAction = false;
            dict.Add(ac.title, ac);

            return dict;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1) //form Edit Data command
            {
                // Mode 1 shows the basic columns; mode 2 also shows Pt and Pc; other modes leave
                // the columns unchanged.
                if (ac.mode == 1) //Modifica
                    ac.columns = "Nome;Pozzetto;Codice;qt;zf;H;Q;Info";
                else if (ac.mode == 2) //Modifica
                    ac.columns = "Nome;Pozzetto;Codice;qt;zf;H;Pt;Pc;Q;Info";
            }
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;

            // Only action 1 reports itself as handled; actions 2 and 3 still return false after
            // acting.
            if (action == 1)
            {
                component.makeVertex();
                return true;
            }
            else if (action == 2)
            {
                // The pipe is found by matching its Nome to getNomeElem(); if nothing matches,
                // nothing happens.
                csiObject o = component.getObject(124, "Nome", getNomeElem());
                if (!object.Equals(o, null))
                {
                    csiActionCommand ac = new csiActionCommand(component,this);
                    ac.EditObject(o.csiType(), o.ID, "", false);
                }
            }
            else if (action == 3)
            {
                csiObject o = component.getObject(124, "Nome", getNomeElem());
                if (!object.Equals(o, null))
                {
                    csiActionCommand ac = new csiActionCommand(component,this);
                    // The locate command carries the found object's type and ID and is handed to
                    // component.switchCommand.
                    ac.cmd = 17;
                    ac.cmd_cad = 15;
                    ac.ot_type = o.csiType();
                    ac.objID = o.ID;
                    component.switchCommand(ac);
                }
            }
            return false;
        }
        [Description("Codice")]
        [Category("B) Posizione")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }
        [Description("Eventuale pozzetto associato")]
        [Category("B) Posizione")]
        public string Pozzetto
        {
            get { return getVarS("Pozzetto"); }
            set { setVar("Pozzetto", value); }
        }
        [Description("Quota del terreno")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qt
        {
            get { return getVarD("qt"); }
            set { setVar("qt", value); }
        }
        /// <summary>
        /// Units follow the SdM attributes: zf in m, H, Pt and Pc in mca, and Q in litri_sec.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [Description("Affondamento della condotta")]
        [Category("B) Posizione")]
        [Position(4,4,4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double zf
        {
            get { return getVarD("zf"); }
            set { setVar("zf", value); }
        }
        /// <summary>
        /// H, Pt, Pc and Q are flagged for colour filtering.
        /// </summary>
        [SdM(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [Description("Quota piezometrica")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }
        [SdM(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [Description("Pressione sul terreno")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pt
        {
            get { return getVarD("Pt"); }
            set { setVar("Pt", value); }
        }
        [SdM(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [Description("Pressione sulla condotta")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pc
        {
            get { return getVarD("Pc"); }
            set { setVar("Pc", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [FilterColor(true)]
        [Description("Portata")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }
        [Description("Informazioni sul vertice")]
        [Category("B) Posizione")]
        public string Info
        {
            get { return getVarS("Info"); }
            set { setVar("Info", value); }
        }
    }
}
