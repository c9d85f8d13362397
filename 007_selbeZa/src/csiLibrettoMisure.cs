/*
 * Models a survey field book ("LibrettoMisure") that collects station, observation, alignment and
 * squadro objects held elsewhere in the component and exposes them through commands, drawing and
 * an export list. getCommands builds the command set. ExecuteAction maps an action number back to
 * one of those titles. "Elabora" leads to elabora, and the "Dati Pregeo" entry opens a
 * message-list view filled by getPregeoList. getPregeoList, drawStazioni and drawAllineamenti walk
 * the same hierarchy: each type 512 station with its type 517 observations matched on the
 * station's Punto, then each type 525 alignment with its type 526 squadri matched on the
 * alignment's Nome. Header data and precision settings are stored as named variables through
 * getVar and setVar.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiLibrettoMisure : csiObject
    {
        /// <summary>
        /// Category labels for the property grid. The grid sorts categories alphabetically, so the
        /// leading digit sets where each group appears.
        /// </summary>
        private const string catDatiStatistici = "0) Dati statistici";
        private const string catPrecisioni = "9) Quote,Precisioni,Est Media";
        private csiTerritorio territorio = null;

        /// <summary>
        /// Passes index 0 to the base and, unlike the other two constructors, never calls init.
        /// </summary>
        public csiLibrettoMisure(csiComponent component) : base(component, 0)
        {
        }
        public csiLibrettoMisure(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// init runs only when bInit is true, so a caller can build the object first and initialise
        /// it later.
        /// </summary>
        public csiLibrettoMisure(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        #region metodi di base per tutti gli oggetti grafici

        public override string objectName()
        {
            return "LibrettoMisure";  // used to edit property grid
        }
        /// <summary>
        /// Type code 513 identifies this class, and getCommands stamps it into the ot_type of every
        /// command it creates.
        /// </summary>
        public override int csiType()
        {
            return 513;  // used to edit property grid
        }
        /// <summary>
        /// Declares type 113 as the parent, paired with the relation in csiParentRelation.
        /// csiSplateamento fetches the type 113 object at index 1 as a csiTerritorio.
        /// </summary>
        public override int csiParent()
        {
            return 113;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }
        public override int getIcon(int mode)
        {
            return 1158;
        }
        /// <summary>
        /// Validation always succeeds here, whatever the check mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Lookup hook used while editing properties. Only the Tecnico variable opens the registry
        /// list editor. A selection returns that entry's Nominativo, and no selection returns an
        /// empty string. Every other variable gets its current value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tecnico"))
            {
                csiAnagrafica anagrafica = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);
                if (!object.Equals(anagrafica, null)) return anagrafica.Nominativo;
                else return "";
            }
            return value;
        }

        /// <summary>
        /// Builds a new dictionary on every call, keyed by title. Titles must therefore stay
        /// distinct, or Add throws. Entries go in this order: Proprietà, the optional Disegna,
        /// Elabora, Dati Pregeo.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> command = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            ac = new csiActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            command.Add(ac.title, ac);
            // Disegna is added only when the View2D.Disable setting is false, which is the default
            // if the setting is missing.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Disegna";
                ac.icon = 1058;
                command.Add(ac.title, ac);
            }

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // Numbered from the running count. With Disegna present, Elabora gets cmd 3 and Dati
            // Pregeo gets 4. With View2D disabled they become 2 and 3.
            ac.cmd = command.Count + 1;
            ac.bDataEditView = true;
            ac.icon = 1055;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Elabora";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            command.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = command.Count + 1;
            ac.bDataEditView = true;
            ac.icon = 1055;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Dati Pregeo";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            command.Add(ac.title, ac);

            return command;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is resolved against a freshly built getCommands result. The
            // numbering therefore matches what getCommands produces for the current configuration.
            string com = component.getCommandKey(getCommands(), action);

            // Elabora runs the computation and reaches the final return true. Any title containing
            // Pregeo opens a type 67 command listing getPregeoList's links. Any other title
            // returns false, marking the action as not handled here.
            if (com.Equals("Elabora"))
            {
                elabora();
            }
            else if (com.Contains("Pregeo"))
            {
                csiActionCommand ac2 = new csiActionCommand(component, this);
                ac2.cmd = 67;    
                ac2.title = "Dati Pregeo";
                ac2.msglist = getPregeoList();
                component.switchCommand(ac2);
                return true;
            }
            else return false;
    
            return true;
        }

        #endregion

        #region funzioni calcolo

        public void elabora()
        {
            // Creates a new Libretto and runs its elabora; no field of this object is passed to
            // it.
            Libretto lib = new Libretto();
            lib.elabora();
        }

        // utility
        public csiObjectMsgLink[] getPregeoList()
        {
            // Builds the export rows in order. Each station row "1|Punto" is followed by its
            // observations' rows "2|Punto|Azimut|DistanzaH". Then each alignment row
            // "4|Origine|Riferimento|0" is followed by its squadri rows
            // "5|Punto|Progressiva|Squadro". Every link also carries the source object's type and
            // ID.
            List<csiObjectMsgLink> msglist = new List<csiObjectMsgLink>();
            csiObject[] stazioni = component.getObjects(512);
            // A null result from getObjects is treated as no objects, so an empty book returns an
            // empty array.
            if (!object.Equals(stazioni, null))
            {
                for (int i = 1; i <= stazioni.Length; i++)
                {
                    // The cast requires every type 512 object to be a csiLMStazioneCelerimetrica;
                    // the loop is 1-based with i - 1 indexing.
                    csiLMStazioneCelerimetrica stazione = (csiLMStazioneCelerimetrica)stazioni[i - 1];
                    msglist.Add(new csiObjectMsgLink("1|" + stazione.Punto, stazione.csiType(), stazione.ID));
                    // Observations belong to a station when their Stazione variable equals its
                    // Punto. For example, a station with Punto "100" collects the observations
                    // whose Stazione is "100".
                    csiObject[] osservazioni = component.getObjects(517, "Stazione", stazione.Punto);
                    if (!object.Equals(osservazioni, null)) {
                        for (int j = 1; j <= osservazioni.Length; j++)
                        {
                            csiLMOsservazioneCelerimetrica osservazione = (csiLMOsservazioneCelerimetrica)osservazioni[j - 1];
                            msglist.Add(new csiObjectMsgLink("2|" + osservazione.Punto + "|" + osservazione.Azimut + "|" + osservazione.DistanzaH, osservazione.csiType(), osservazione.ID));
                        }
                    }
                }
            }

            csiObject[] allineamenti = component.getObjects(525);
            if (!object.Equals(allineamenti, null))
            {
                for (int i = 1; i <= allineamenti.Length; i++)
                {
                    csiLMAllineamento allineamento = (csiLMAllineamento)allineamenti[i - 1];
                    msglist.Add(new csiObjectMsgLink("4|" + allineamento.Origine + "|" + allineamento.Riferimento + "|0", allineamento.csiType(), allineamento.ID));
                    // A squadro belongs to an alignment when its Allineamento variable equals the
                    // alignment's Nome.
                    csiObject[] squadri = component.getObjects(526, "Allineamento", allineamento.Nome);
                    if (!object.Equals(squadri, null))
                    {
                        for (int j = 1; j <= squadri.Length; j++)
                        {
                            csiLMSquadro squadro = (csiLMSquadro)squadri[j - 1];
                            msglist.Add(new csiObjectMsgLink("5|" + squadro.Punto + "|" + squadro.Progressiva + "|" + squadro.Squadro, squadro.csiType(), squadro.ID));
                        }
                    }
                }
            }
            return msglist.ToArray();
        }

        #endregion

        #region persistenti

        /// <summary>
        /// Stored under the variable name Data and edited in the grid with the custom date editor.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category(catDatiStatistici)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); } 
            set { setVar("Data", value); }
        }

        [Description("Numero di protocollo")]
        [Category(catDatiStatistici)]
        public string Protocollo
        {
            get { return getVarS("Protocollo"); } 
            set { setVar("Protocollo", value); }
        }

        /// <summary>
        /// Edited through the find-object editor. The property name matches the Tecnico branch of
        /// find, which returns the chosen Nominativo.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tecnico Redattore")]
        [Category(catDatiStatistici)]
        public string Tecnico
        {
            get { return getVarS("Tecnico"); }
            set { setVar("Tecnico", value); }
        }

        /// <summary>
        /// SdM declares the unit pair for this value, here millimetres for both.
        /// </summary>
        [DisplayName("Precisione lineare"), Description("Precisione lineare"), Category(catPrecisioni), SdM(uSdM.mm, uSdM.mm)]
        public double PrecisioneL
        {
            get { return getVarD("PrecisioneL"); }
            set { setVar("PrecisioneL", value); }
        }

        [DisplayName("Precisione angolare"), Description("Precisione angolare"), Category(catPrecisioni), SdM(uSdM.grado_c, uSdM.grado_c)]
        public double PrecisioneA
        {
            get { return getVarD("PrecisioneA"); }
            set { setVar("PrecisioneA", value); }
        }

        [DisplayName("Est media"), Description("Est media"), Category(catPrecisioni), SdM(uSdM.m, uSdM.m)]
        public double Est
        {
            get { return getVarD("Est"); } 
            set { setVar("Est", value); }
        }

        /// <summary>
        /// Stored in metres under the variable name Quota, like Est above.
        /// </summary>
        [DisplayName("Quota media"), Description("Quota sul livello medio del mare"), Category(catPrecisioni), SdM(uSdM.m, uSdM.m)]
        public double Quota        
        {
            get { return getVarD("Quota"); }
            set { setVar("Quota", value); }
        }

        #endregion

        #region csiObject

        public override void draw(csiDrawMode mode)
        {
            //==============DRAW2D===========/
            csiObject obj = component.getDrawObject(mode.view);
            // Ensures this object's layer exists, then switches to it. changeLayer returns the
            // previous layer so it can be restored afterwards.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string curlayer = mode.view.changeLayer(getLayerName(mode));
            // Stations and alignments are drawn only in draw mode 0; other modes only switch
            // layers and switch back.
            if (mode.drawmode == 0)
            {
                drawStazioni(mode);
                drawAllineamenti(mode);
            }
            // Restores the previous layer so drawing done after this call is not placed on the
            // book's layer.
            mode.view.changeLayer(curlayer);
        }
        public void drawStazioni(csiDrawMode mode)
        {
            // Same station-then-observations traversal as getPregeoList, calling draw with the
            // same mode on each object.
            csiObject[] stazioni = component.getObjects(512);
            if (!object.Equals(stazioni, null))
            {
                for (int i = 1; i <= stazioni.Length; i++)
                {
                    csiLMStazioneCelerimetrica stazione = (csiLMStazioneCelerimetrica)stazioni[i - 1];
                    stazione.draw(mode);
                    csiObject[] osservazioni = component.getObjects(517, "Stazione", stazione.Punto);
                    if (!object.Equals(osservazioni, null))
                    {
                        for (int j = 1; j <= osservazioni.Length; j++)
                        {
                            csiLMOsservazioneCelerimetrica osservazione = (csiLMOsservazioneCelerimetrica)osservazioni[j - 1];
                            osservazione.draw(mode);
                        }
                    }                    
                }
            }
        }
        public void drawAllineamenti(csiDrawMode mode)
        {
            // Draws each alignment followed by the squadri matched to its Nome.
            csiObject[] allineamenti = component.getObjects(525);
            if (!object.Equals(allineamenti, null))
            {
                for (int i = 1; i <= allineamenti.Length; i++)
                {
                    csiLMAllineamento allineamento = (csiLMAllineamento)allineamenti[i - 1];
                    allineamento.draw(mode);
                    csiObject[] squadri = component.getObjects(526, "Allineamento", allineamento.Nome);
                    if (!object.Equals(squadri, null)) 
                    {
                        for (int j = 1; j <= squadri.Length; j++)
                        {
                            csiLMSquadro squadro = (csiLMSquadro)squadri[j - 1];
                            squadro.draw(mode);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
