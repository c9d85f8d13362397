/*
 * Holds one measurement book under the territory and offers commands to show properties, draw,
 * process the book and list its data in Pregeo form. Both the Pregeo list and the drawing walk the
 * same two-level tree. Each csiLMStazioneCelerimetrica is followed by the observations whose
 * "Stazione" equals its Punto. Each csiLMAllineamento is followed by the csiLMSquadro records
 * whose "Allineamento" equals its Nome. ExecuteAction turns a numeric action back into a title by
 * rebuilding the command dictionary, so getCommands must give the same titles and numbers on every
 * call. Every property is stored through getVar/setVar under its own name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiLibrettoMisure : csiObject
    {
        private const string catDatiStatistici = "0) Dati statistici";
        private const string catPrecisioni = "9) Quote,Precisioni,Est Media";
        private csiTerritorio territorio;
        /// <summary>
        /// Binds to index 0 and, unlike the other constructors, never calls init().
        /// </summary>
        public csiLibrettoMisure(csiComponent component):base(component,0)
        {

        }
        /// <summary>
        /// Calls init() after the base constructor has bound the component and index.
        /// </summary>
        public csiLibrettoMisure(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Lets the caller skip init() by passing false, for example to fill the object later.
        /// </summary>
        public csiLibrettoMisure(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
 
        public override void setDefault()
        {
            base.setDefault();
           
        }

        public override void init()
        {
            base.init();
        }
 

        public override string objectName()
        {
            return "LibrettoMisure";
        }

        public override int csiType()
        {
            // This type code is also written into ot_type of every command that getCommands
            // builds.
            return 513;
        }

        public override int csiParent()
        {
            return csiTerritorio.csiClass;
        }

        public override string[] csiParentRelation()
        {
            // Links the object to its territory parent through "$ID" and "1", the same pair
            // csiSplateamento uses.
            return new string[] { "$ID", "1" };
        }
    
        public override int getIcon(int mode)
        {
            return csiSystemIcons.LibrettoMisure;
        }
       
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Only "Tecnico" opens a list of csiAnagrafica records, through the find editor on the
        /// Tecnico property. If the user picks nothing, the result is null and an empty string is
        /// returned. Any other variable gets its incoming value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tecnico"))
            {
                csiAnagrafica a = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", csiAnagrafica.csiClass, "", true);
                if (!Equals(a, null))
                    return a.Nominativo;
                return "";
            }
            return value;
        }

        /// <summary>
        /// Builds a dictionary keyed by title, so titles must stay unique because Add throws on a
        /// duplicate key. Its order and count also fix the numbers of the later commands.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> lstac = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = csiActionCommand.commandType.ObjInfo;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = csiSystemIcons.eval;
            ac.bCADView = true;
            ac.bDataListView = true;
            lstac.Add(ac.title, ac);

            // "Disegna" is added only when the "View2D.Disable" setting is false, which is also
            // its default when the setting is absent.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = csiActionCommand.commandType.DrawObject;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Disegna";
                ac.icon = csiSystemIcons.DTM;
                lstac.Add(ac.title, ac);
            }
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // The number comes from how many commands exist so far. With "Disegna" present,
            // "Elabora" gets 3 and "Dati Pregeo" gets 4. With View2D.Disable true, they get 2 and
            // 3.
            ac.cmd = lstac.Count + 1;
            ac.bDataEditView = true;
            ac.icon = csiSystemIcons.Principale;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Elabora";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            lstac.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = lstac.Count + 1;
            ac.bDataEditView = true;
            ac.icon = csiSystemIcons.Principale;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Dati Pregeo";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            lstac.Add(ac.title, ac);
            return lstac;
        }

        /// <summary>
        /// Maps the action number back to a title through a fresh getCommands result. "Elabora"
        /// must match exactly, while any title containing "Pregeo" is enough for the second branch.
        /// Unmatched actions return false without reaching the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string skey = component.getCommandKey(getCommands(), action);
            if (skey.Equals("Elabora"))
            {
                elabora();
                return true;
            }
            else if (skey.Contains("Pregeo"))
            {
                // Opens a message view whose rows come from getPregeoList, each row linked back to
                // its source object by type and ID.
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = csiActionCommand.commandType.ObjMsg;
                ac.title = "Dati Pregeo";
                ac.msglist = getPregeoList();
                component.switchCommand(ac);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates a new Libretto on every call and passes it nothing from this object.
        /// </summary>
        public void elabora()
        {
            Libretto LibrettoPointer = new Libretto();
            LibrettoPointer.elabora();
        }
        /// <summary>
        /// Row formats are "1|Punto" for a station, "2|Punto|Azimut|DistanzaH" for each
        /// observation, "4|Origine|Riferimento|0" for an alignment and
        /// "5|Punto|Progressiva|Squadro" for each square. Station 100 with one observation to 101
        /// at azimuth 12.5 and distance 30 gives "1|100" then "2|101|12.5|30". Numbers use
        /// double.ToString() in the current culture, so the decimal separator follows the culture.
        /// A null result from getObjects skips that group.
        /// </summary>
        public csiObjectMsgLink[] getPregeoList()
        {
            List<csiObjectMsgLink> lst = new List<csiObjectMsgLink>();
            csiObject[] objs = component.getObjects(csiLMStazioneCelerimetrica.csiClass);
            if (!object.Equals(objs, null))
            {
                // The loop is 1-based, so every array access subtracts one.
                for (int n = 1; n <= objs.Length; n++)
                {
                    csiLMStazioneCelerimetrica st = (csiLMStazioneCelerimetrica)objs[n - 1];
                    lst.Add(new csiObjectMsgLink("1|" + st.Punto, st.csiType(), st.ID));
                    csiObject[] obsvs = component.getObjects(csiLMOsservazioneCelerimetrica.csiClass, "Stazione", st.Punto);
                    if (!object.Equals(obsvs, null))
                    {
                        for (int n2 = 1; n2 <= obsvs.Length; n2++)
                        {
                            csiLMOsservazioneCelerimetrica obsv = (csiLMOsservazioneCelerimetrica)obsvs[n2 - 1];
                            lst.Add(new csiObjectMsgLink("2|" + obsv.Punto + "|" + obsv.Azimut.ToString() + "|" + obsv.DistanzaH.ToString(), obsv.csiType(), obsv.ID));
                        }
                    }
                }
            }
            // Alignments are listed only after all stations and their observations.
            csiObject[] objs1 = component.getObjects(csiLMAllineamento.csiClass);
            if (!object.Equals(objs1, null))
            {
                for (int n = 1; n <= objs1.Length; n++)
                {
                    csiLMAllineamento st = (csiLMAllineamento)objs1[n - 1];
                    lst.Add(new csiObjectMsgLink("4|" + st.Origine + "|" + st.Riferimento + "|" + "0", st.csiType(), st.ID));
                    csiObject[] obsvs = component.getObjects(csiLMSquadro.csiClass, "Allineamento", st.Nome);
                    if (!object.Equals(obsvs, null))
                    {
                        for (int n2 = 1; n2 <= obsvs.Length; n2++)
                        {
                            csiLMSquadro obsv = (csiLMSquadro)obsvs[n2 - 1];
                            lst.Add(new csiObjectMsgLink("5|" + obsv.Punto + "|" + obsv.Progressiva.ToString() + "|" + obsv.Squadro.ToString(), obsv.csiType(), obsv.ID));
                        }
                    }
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// The value is read with getVarDateTime and written with setVar under the key "Data".
        /// </summary>
        [System.ComponentModel.Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Data")]
        [System.ComponentModel.Category(catDatiStatistici)]
        public DateTime Data
        {
            get
            {
                return getVarDateTime("Data");
            }
            set
            {
                setVar("Data", value);
            }
        }

        [System.ComponentModel.Description("Numero di protocollo")]
        [System.ComponentModel.Category(catDatiStatistici)]
        public string Protocollo
        {
            get
            {
                return getVarS("Protocollo");
            }
            set
            {
                setVar("Protocollo", value);
            }
        }

        /// <summary>
        /// The find editor sends the user to find(), which fills this field with the chosen
        /// record's Nominativo.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Tecnico Redattore")]
        [System.ComponentModel.Category(catDatiStatistici)]
        public string Tecnico
        {
            get
            {
                return getVarS("Tecnico");
            }
            set
            {
                setVar("Tecnico", value);
            }
        }


        [SdM(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("Precisione lineare")]
        [System.ComponentModel.Description("Precisione lineare")]
        [System.ComponentModel.Category(catPrecisioni)]
        public double PrecisioneL
        {
            get
            {
                return getVarD("PrecisioneL");
            }
            set
            {
                setVar("PrecisioneL", value);
            }
        }

        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [System.ComponentModel.DisplayName("Precisione angolare")]
        [System.ComponentModel.Description("Precisione angolare")]
        [System.ComponentModel.Category(catPrecisioni)]
        public double PrecisioneA
        {
            get
            {
                return getVarD("PrecisioneA");
            }
            set
            {
                setVar("PrecisioneA", value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Est media")]
        [System.ComponentModel.Description("Est media")]
        [System.ComponentModel.Category(catPrecisioni)]
        public double Est
        {
            get
            {
                return getVarD("Est");
            }
            set
            {
                setVar("Est", value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Quota media")]
        [System.ComponentModel.Description("Quota sul livello medio del mare")]
        [System.ComponentModel.Category(catPrecisioni)]
        public double Quota
        {
            get
            {
                return getVarD("Quota");
            }
            set
            {
                setVar("Quota", value);
            }
        }




        /// <summary>
        /// Creates the layer from getLayerName and switches to it. Stations and alignments are
        /// drawn only when drawmode is 0.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject o1 = component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string layer = mode.view.changeLayer(getLayerName(mode));
            if (mode.drawmode == 0)
            {
                drawStazioni(mode);
                drawAllineamenti(mode);
            }
            // Restores the layer that changeLayer returned, so later drawing does not land on this
            // object's layer.
            mode.view.changeLayer(layer);
        }

        /// <summary>
        /// Draws each station and then its observations, matched by the station's Punto.
        /// </summary>
        public void drawStazioni(csiDrawMode mode)
        {
            csiObject[] o1 = component.getObjects(csiLMStazioneCelerimetrica.csiClass);
            if (!object.Equals(o1, null))
            {
                for (int n = 1; n <= o1.Length; n++)
                {
                    csiLMStazioneCelerimetrica stazione = (csiLMStazioneCelerimetrica)o1[n - 1];
                    stazione.draw(mode);
                    csiObject[] o11 = component.getObjects(csiLMOsservazioneCelerimetrica.csiClass, "Stazione", stazione.Punto);
                    if (!object.Equals(o11, null))
                    {
                        for (int n1 = 1; n1 <= o11.Length; n1++)
                        {
                            csiLMOsservazioneCelerimetrica obsv = (csiLMOsservazioneCelerimetrica)o11[n1 - 1];
                            obsv.draw(mode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws each alignment and then its csiLMSquadro records, matched by the alignment's Nome.
        /// </summary>
        public void drawAllineamenti(csiDrawMode mode)
        {
            csiObject[] o1 = component.getObjects(csiLMAllineamento.csiClass);
            if (!object.Equals(o1, null))
            {
                for (int n = 1; n <= o1.Length; n++)
                {
                    csiLMAllineamento stazione = (csiLMAllineamento)o1[n - 1];
                    stazione.draw(mode);
                    csiObject[] o11 = component.getObjects(csiLMSquadro.csiClass, "Allineamento", stazione.Nome);
                    if (!object.Equals(o11, null))
                    {
                        for (int n1 = 1; n1 <= o11.Length; n1++)
                        {
                            csiLMSquadro obsv = (csiLMSquadro)o11[n1 - 1];
                            obsv.draw(mode);
                        }
                    }
                }
            }
        }
    }

}
