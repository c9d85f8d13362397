/*
 * Defines the single distribution-system object of type 800, which builds its command menu,
 * dispatches those commands and draws itself and its child elements. Its Modalita, "Schema" or
 * "Modello", decides which drawing command is offered and whether children are enabled in the 2D
 * schema view. calculate, check, updateStatistiche, updateSchema, updateDiramazioni and drawPiani
 * are virtual hooks whose base versions do nothing or return fixed values. The "Seleziona
 * elementi" command fills a static selection list that every instance shares and that
 * InGruppoSelezione queries. getResult copies values from condition records onto the objects they
 * link to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiImpianto:csiDistributionSystem
	{
        /// <summary>
        /// Index 0, "Schema", is the default used by init and by the Modalita getter, so the order
        /// of the two entries matters.
        /// </summary>
        public static string[] _ListofModalita = new string[] { "Schema", "Modello" };
        /// <summary>
        /// Static, so one selection is shared by all instances and components; each non-empty
        /// selection replaces it rather than adding to it.
        /// </summary>
        public static List<csiObjectLink> gruppoSelezione = new List<csiObjectLink>();

        /// <summary>
        /// Turns a string property into a closed drop-down: values are exclusive, and for a
        /// property named Modalita the choices are _ListofModalita; for any other property
        /// GetStandardValues returns null, giving no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Modalita"))
                    return new StandardValuesCollection(csiImpianto._ListofModalita);
                return null;
            }
        }

        /// <summary>
        /// The letter prefixes order these categories A, E, R, S in a grid that sorts categories
        /// alphabetically.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catElementi = "E) Elementi";
        public const string catRisultati = "R) Risultati";
        public const string catStatistiche = "S) Statistiche";

        public csiImpianto(csiComponent component)
            : base(component, 0)
        {
        }

        public csiImpianto(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiImpianto(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        /// <summary>
        /// Names the new object with the next name the component generates for type 800.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.Nome = this.component.getNextName(csiType(), "");
        }

        /// <summary>
        /// Modalita has no setter, so an empty or "0" value is replaced by writing the variable
        /// directly with "Schema"; any other stored value is left unchanged.
        /// </summary>
        public override void init()
        {
            base.init();

            if (this.Modalita.Equals("") || this.Modalita.Equals("0"))
                setVar("Modalita", _ListofModalita[0]);
        }

        public override string objectName()
        {
            return "Impianto";
        }

        public override string objectListName()
        {
            return "Impianti";
        }

        public override int csiType()
        {
            return 800;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Children can be inserted only while the 2D schema view is active.
        /// </summary>
        public override bool isInsertChildren(int drawmode)
        {
            return drawmode == (int)csiObject.drawMode.viewschema2d;
        }

        /// <summary>
        /// Only in the 2D schema view, returns "x,y" with at most two decimals, e.g. 3.14159 and 2
        /// give "3.14,2"; every other mode gets an empty label.
        /// </summary>
        public override string getLabelCoords(csiDrawMode mode, double x, double y)
        {
            if (mode.drawmode == (int)csiObject.drawMode.viewschema2d)
                return x.ToString("0.##") + "," + y.ToString("0.##");

            return "";
        }

        /// <summary>
        /// Hides the coordinates and the Elementi property; the list is built fresh here without
        /// calling the base class.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> arrstr = new List<string>();

            arrstr.AddRange(new string[] { "X", "Y", "Z", "Elementi" });

            return arrstr.ToArray();
        }

        [Description("Descrizione dell'impianto")]
        [Category(catGenerale)]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Position(2, 2, 2)]
        public string Descrizione
        {
            get
            {
                return this.getVarS("Descrizione");
            }
            set
            {
                this.setVar("Descrizione", value);
            }
        }

        /// <summary>
        /// Hidden from the grid; resetCalcolo clears it.
        /// </summary>
        [Browsable(false)]
        public bool Calcolato
        {
            get
            {
                return this.getVarB("Calcolato");
            }
            set
            {
                this.setVar("Calcolato", value);
            }
        }

        /// <summary>
        /// Read-only in the grid; getCheckString is given "Schema" as the fallback value.
        /// </summary>
        [Description("Modalità di utilizzo")]
        [Category(catGenerale)]
        [DisplayName("Modalità di utilizzo")]
        public string Modalita
        {
            get
            {
                return this.getCheckString("Modalita", _ListofModalita[0]);
            }
        }

        #region CALCOLO

        #region UTILITY
        /// <summary>
        /// Base hooks: calculate and check return null and updateStatistiche does nothing.
        /// ExecuteAction runs calculate for Verifica, check for Check and updateStatistiche for
        /// Aggiorna.
        /// </summary>
        public virtual List<csiObjectMsgLink> calculate(int mode)
        {
            return null;
        }

        public virtual List<csiObjectMsgLink> check(int mode)
        {
            return null;
        }

        public virtual void updateStatistiche()
        {
        }
        #endregion

        #endregion
        #region GENERAZIONE

        public virtual void updateDiramazioni(csiDrawMode mode)
        {
        }

        #endregion

        #region DIRAMAZIONI

        public virtual bool drawPiani(csiDrawMode mode)
        {
            return true;
        }

        /// <summary>
        /// When this returns true, getCommands adds a Computo command.
        /// </summary>
        public virtual bool isComputo()
        {
            return false;
        }

        #endregion

        #region Disegno
        /// <summary>
        /// In the 2D schema view a Modello plant disables every child, whatever its name; in all
        /// other cases every child is enabled.
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            if (mode.drawmode == (int)csiObject.drawMode.viewschema2d && this.Modalita == "Modello")
                return false;
            return true;
        }

        /// <summary>
        /// Builds on the base commands and adds entries keyed by title; Dictionary.Add throws if
        /// the base already holds one of these titles. Commands sent back to this object get cmd =
        /// current count + 1, so each number depends on everything added before it. With an empty
        /// base and Modalita Schema, Check gets 2, Verifica 3 and Aggiorna 7. ExecuteAction
        /// rebuilds this dictionary to map an action to a title, so order and conditions must stay
        /// consistent.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();

            csiActionCommand a = new csiActionCommand(this.component, this);
            a.cmd = (int)csiParse.cmdType.cmdUpdateInternalData;
            a.ot_type = Convert.ToInt32(this.csiType());
            a.objID = this.ID;
            a.title = "Proprietà";
            a.icon = (int)ecsiIcon.properties;
            a.bCADView = true;
            a.bDataListView = true;
            cmds.Add(a.title, a);

            a = new csiActionCommand(this.component, this);
            a.bSend2obj = true;
            a.cmd = cmds.Count + 1;
            a.ot_type = Convert.ToInt32(this.csiType());
            a.icon = 1135;
            a.bDataEditView = true;
            a.bCADView = true;
            a.title = "Check";
            cmds.Add(a.title, a);

            a = new csiActionCommand(this.component, this);
            a.bSend2obj = true;
            a.cmd = cmds.Count + 1;
            a.ot_type = Convert.ToInt32(this.csiType());
            a.icon = 1055;
            a.bDataEditView = true;
            a.bCADView = true;
            a.title = "Verifica";
            cmds.Add(a.title, a);

            // Type 400 is the same object type that draw renders in the schema views when
            // drawPiani returns true.
            a = new csiActionCommand(this.component, this);
            a.cmd = (int)csiParse.cmdType.cmdObject;
            a.ot_type = 400;
            a.title = "Piani";
            a.icon = (int)ecsiIcon.floor;
            a.bDataEditView = true;
            a.bCADView = true;
            cmds.Add(a.title, a);

            if (this.Modalita == "Schema")
            {
                a = new csiActionCommand(this.component, this);
                a.cmd = (int)csiParse.cmdType.cmdDraw;
                a.ot_type = Convert.ToInt32(this.csiType());
                a.objID = this.ID;
                a.title = "Disegna schema";
                a.drawmode = (int)csiObject.drawMode.viewschema2d;
                a.icon = 1071;
                a.bDataEditView = true;
                a.bDataTreeView = false;
                cmds.Add(a.title, a);
            }
            else
                cmds.Remove("Disegna schema");

            if (this.Modalita == "Modello")
            {
                a = new csiActionCommand(this.component, this);
                a.cmd = (int)csiParse.cmdType.cmdDraw;
                a.ot_type = Convert.ToInt32(this.csiType());
                a.objID = this.ID;
                a.title = "Disegna 3D";
                a.drawmode = (int)csiObject.drawMode.view3d;
                a.icon = 413;
                a.bDataEditView = true;
                a.bDataTreeView = false;
                cmds.Add(a.title, a);
            }
            a = new csiActionCommand(this.component, this);
            a.cmd = (int)csiParse.cmdType.cmdUpdateInternalData;
            a.ot_type = 223;
            a.objID = 1;
            a.title = "Dichiarazione conformità";
            a.icon = 1327;
            a.bDataListView = true;
            a.bDataEditView = true;
            a.bDataTreeView = false;
            cmds.Add(a.title, a);
            a = new csiActionCommand(this.component, this);
            a.cmd = cmds.Count + 1;
            a.bSend2obj = true;
            a.title = "Aggiorna";
            a.icon = 1087;
            a.bDataEditView = true;
            a.bRefreshView = false;
            a.bDataTreeView = false;
            cmds.Add(a.title, a);
            a = new csiActionCommand(this.component, this);
            a.cmd = (int)csiParse.cmdType.cmdWizard;
            a.ot_type = Convert.ToInt32(this.csiType());
            a.objID = this.ID;
            a.title = "Wizard";
            a.icon = 446;
            a.bDataEditView = true;
            cmds.Add(a.title, a);
            if (isComputo())
            {
                a = new csiActionCommand(this.component, this);
                a.cmd = (int)csiParse.cmdType.cmdUpdateInternalData;
                a.ot_type = 248;
                a.objID = 1;
                a.icon = 270;
                a.title = "Computo";
                a.bDataEditView = true;
                cmds.Add(a.title, a);
            }

            return cmds;
        }

        /// <summary>
        /// Resolves the action number to a title through a freshly built getCommands, so the match
        /// depends on Modalita at the moment of execution. Titles not handled here fall through to
        /// the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string command = this.component.getCommandKey(this.getCommands(), action);

            if (command.Equals("Aggiorna"))
            {
                updateStatistiche();
                return true;
            }

            // param3 is a ';'-separated list of links: "a;b" becomes two entries. A null or empty
            // param3 keeps the previous selection.
            if (command.Equals("Seleziona elementi"))
            {
                if (param3 != null && param3.Length > 0)
                {
                    gruppoSelezione.Clear();

                    foreach (string link in param3.Split(new char[] { ';' }))
                    {
                        gruppoSelezione.Add(new csiObjectLink(link));
                    }
                }
                return true;
            }
            if (command.Equals("Posiziona elementi da piano"))
            {
                // A non-null sender that is not an IEdsCADView makes this cast throw; a null
                // sender reaches the message branch below.
                IEdsCADView view = (IEdsCADView)sender;
                if (view != null)
                {
                    csiDrawMode drawMode = view.getCsiDrawMode();
                }
                else
                {
                    csiActionCommand.ShowMessage(this.component, this, "Impossibile eseguire il comando");
                    return true;
                }

                // With an empty shared selection the user is told to select elements on a floor
                // view first; in both branches the command reports itself handled.
                if (gruppoSelezione.Count == 0)
                {
                    csiActionCommand.ShowMessage(this.component, this, "Non ci sono elementi selezionati. Posizionarsi sulla vista del piano ed utilizzare il comando <seleziona elementi>");
                }
                else
                {
                    int nObj = gruppoSelezione.Count;
                }

                return true;
            }
            if (command.Equals("Check"))
            {
                // Check and Verifica run the virtual check and calculate hooks through
                // CalculateProcess with mode 0.
                csiActionCommand a = new csiActionCommand(this.component, sender);
                a.CalculateProcess("Check impianto", new executeProcess2DelegateI(this.check), 0);
                return true;
            }

            if (command.Equals("Verifica"))
            {
                csiActionCommand a = new csiActionCommand(this.component, sender);
                a.CalculateProcess("Verifica impianto", new executeProcess2DelegateI(this.calculate), 0);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Linear search that compares each stored link's getLink() text exactly with link.
        /// </summary>
        public static bool InGruppoSelezione(csiComponent component, string link)
        {
            foreach (csiObjectLink objlink in gruppoSelezione)
            {
                if (objlink.getLink().Equals(link))
                    return true;
            }
            return false;
        }

        public virtual void resetCalcolo()
        {
            this.Calcolato = false;
        }

        /// <summary>
        /// Finds every type-244 record whose Condizione equals cond and, for each one whose Link
        /// resolves to an object, writes the record's value into the variable it names.
        /// getIndexVarArray separates an index from the variable name. Double properties receive
        /// getVarD("value"), and Double[] with an index above 0 receives it at that index through
        /// setVarDA. Anything else, including Double[] with index 0, receives the string value.
        /// Variables whose type the target cannot report are skipped.
        /// </summary>
        public void getResult(string cond)
        {
            //Aggiorna le variabili dell'oggetto a partire dalla condizione 
            csiObject[] objs = this.component.getObjects(244, "Condizione", cond);
            if (objs != null)
            {
                foreach (csiObject ev in objs)
                {
                    csiObject obj = csiObjectLink.getCsiObjectByName(this.component, ev.Link);
                    if (obj != null)
                    {
                        string varname = ev.getVarS("var");

                        int index = 0;
                        varname = ExtStrings.getIndexVarArray(varname, out index);

                        Type vartype = obj.getPropertyType(varname);
                        if (vartype != null)
                        {
                            if (vartype.Name.Equals("Double"))
                                obj.setVarD(varname, ev.getVarD("value"));
                            else if (vartype.Name.Equals("Double[]") && index > 0)
                                obj.setVarDA(varname, index, ev.getVarD("value"));
                            else
                                obj.setVar(varname, ev.getVarS("value"));
                        }
                    }
                }
            }
        }

        public virtual void updateSchema(csiDrawMode mode)
        {
        }

        /// <summary>
        /// Draw order: surrounding territory, floors, schema refresh, then children taken from the
        /// access list, followed by each type's labels.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            // Only for the irrigo extension with containers shown, and never in 3D, the territory
            // is drawn first with a mode derived from the current one.
            if (this.getExt().Equals("irrigo") &&
                mode.bShowContainer)
            {
                csiObject terr = this.component.getTerritorio();
                if (terr != null)
                {
                    csiDrawMode mode1 = new csiDrawMode(mode.view, mode.drawmode, false, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);

                    if (mode.drawmode != (int)drawMode.view3d)
                        terr.draw(mode1);
                }
            }
            //disegna i piani appartenenti all'impianto
            if (mode.drawmode == (int)csiObject.drawMode.viewschema3d || mode.drawmode == (int)csiObject.drawMode.viewschema2d)
            {
                // In either schema view, every type-400 object is drawn unless drawPiani returns
                // false.
                if (this.drawPiani(mode))
                {
                    csiObject[] objs = this.component.getObjects(400);
                    if (objs != null)
                        foreach (csiObject o in objs)
                            o.draw(mode);
                }
            }

            if (mode.drawmode == (int)csiObject.drawMode.viewschema2d &&
                this.Modalita == "Modello")
            {
                // A Modello plant refreshes its schema just before a 2D schema pass, so the
                // children drawn below use the updated schema.
                this.updateSchema(mode);
            }
            //disegna componenti
            csiDistributionFlowElement.posLogX = 0;
            // Together with posLogX on the line above, these static fields of
            // csiDistributionFlowElement are zeroed here, so each drawing pass starts from the
            // same position whatever earlier passes left.
            csiDistributionFlowElement.posLogY = 0;



            if (mode.bShowChildreen)
            {
                //Disegna gli elementi dell'impianto
                List<csiObjectAccess> objs = this.component.getAccessObject(this.csiType());
                if (!object.Equals(objs, null))
                {
                    // The counter runs from 1, so the list itself is read at i - 1.
                    for (int i = 1; i <= objs.Count; i++)
                    {
                        csiObjectAccess objacc = objs[i - 1];

                        // An access entry is skipped in plain 2D when bDrawShow is off and in
                        // plain 3D when bDraw3DShow is off; every other view draws it regardless.
                        if (objs[i - 1].bDrawShow || mode.drawmode != (int)drawMode.view2d)
                        {
                            if (objs[i - 1].bDraw3DShow || mode.drawmode != (int)drawMode.view3d)
                            {
                                // The object fetched by type alone acts as a template: when it is
                                // null the whole type is skipped, and otherwise it supplies
                                // HasEtichette and objectName for the labels.
                                csiObject obj = this.component.getObject(objacc.ot_type);
                                if (obj != null)
                                {
                                    // Items are numbered from 1 to getDataCount, which is re-read
                                    // on every pass of the loop.
                                    for (int j = 1; j <= this.component.getDataCount(objacc.ot_type); j++)
                                    {
                                        csiObject item = this.component.getObject(objacc.ot_type, j);
                                        // Each item goes to a layer named after its objectListName
                                        // and is drawn with the access entry's own show flags
                                        // instead of the caller's.
                                        mode.view.changeLayer(item.objectListName());
                                        csiDrawMode mode1 = new csiDrawMode(mode.view, mode.drawmode, objacc.bShowChildreen, objacc.bShowContainer);

                                        // In the 3D schema view, flow-segment items are drawn only
                                        // when vertical; every other item, and every item in other
                                        // views, is drawn.
                                        if (mode.drawmode != (int)csiObject.drawMode.viewschema3d || !item.GetType().IsSubclassOf(typeof(csiFlowSegment)) || ((csiFlowSegment)item).IsVertical())
                                            item.draw(mode1);
                                    }
                                    if (obj.HasEtichette())
                                    {
                                        // Labels are type-260 objects matching this element type's
                                        // objectName and the current draw mode as text; they are
                                        // drawn with the caller's mode, not the per-item one.
                                        csiObject[] labels = this.component.getObjects(260, "TipoElemento", obj.objectName(), "LinkView", mode.drawmode.ToString(), false);

                                        if (labels != null)
                                            foreach (csiObject item in labels)
                                                item.draw(mode);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
