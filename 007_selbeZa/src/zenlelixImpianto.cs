using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;

namespace selbeZa
{
	/// <summary>
	/// Building-services system. Modalita ("Schema" or "Modello") decides which draw command is
	/// offered and whether children are enabled in the 2D schema view.
	/// </summary>
	public class zenlelixImpianto:zenlelixDistributionSystem
	{
        /// <summary>
        /// Index 0 ("Schema") is the fallback that init() writes when no mode is stored.
        /// </summary>
        public static string[] _ListofModalita = new string[] { "Schema", "Modello" };
        /// <summary>
        /// Static, so one selection is shared by every system and component in the process. It
        /// stays until a later non-empty "Seleziona elementi" replaces it.
        /// </summary>
        public static List<zenlelixObjectLink> gruppoSelezione = new List<zenlelixObjectLink>();

        /// <summary>
        /// The list is exclusive, so a property named Modalita can only take one of these values.
        /// Any other property gets no list.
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
                    return new StandardValuesCollection(zenlelixImpianto._ListofModalita);
                return null;
            }
        }

        public const string catGenerale = "A) Generale";
        public const string catElementi = "E) Elementi";
        public const string catRisultati = "R) Risultati";
        public const string catStatistiche = "S) Statistiche";

        public zenlelixImpianto(zenlelixComponent component)
            : base(component, 0)
        {
        }

        public zenlelixImpianto(zenlelixComponent component, int index)
            : base(component, index)
        {
        }

        public zenlelixImpianto(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        /// <summary>
        /// Runs after the base defaults, so the next free name for type 800 overrides any base
        /// name.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.Nome = this.component.getNextName(zenlelixType(), "");
        }

        /// <summary>
        /// Modalita has no setter, so an empty or "0" stored mode is replaced through setVar
        /// directly.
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

        public override int zenlelixType()
        {
            return 800;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Children can be inserted only in the 2D schema view.
        /// </summary>
        public override bool isInsertChildren(int drawmode)
        {
            return drawmode == (int)zenlelixObject.drawMode.viewschema2d;
        }

        /// <summary>
        /// Only the 2D schema view shows coordinates. "0.##" keeps at most two decimals and drops
        /// trailing zeros: x 4, y 10.0 gives "4,10".
        /// </summary>
        public override string getLabelCoords(zenlelixDrawMode mode, double x, double y)
        {
            if (mode.drawmode == (int)zenlelixObject.drawMode.viewschema2d)
                return x.ToString("0.##") + "," + y.ToString("0.##");

            return "";
        }

        /// <summary>
        /// Only these four names are returned; the base class's hidden names are not added.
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
        /// The base versions return null. This is what "Verifica" and "Check" run in the
        /// background.
        /// </summary>
        public virtual List<zenlelixObjectMsgLink> calculate(int mode)
        {
            return null;
        }

        public virtual List<zenlelixObjectMsgLink> check(int mode)
        {
            return null;
        }

        public virtual void updateStatistiche()
        {
        }
        #endregion

        #endregion
        #region GENERAZIONE

        public virtual void updateDiramazioni(zenlelixDrawMode mode)
        {
        }

        #endregion

        #region DIRAMAZIONI

        /// <summary>
        /// By default, floors are drawn in both schema views.
        /// </summary>
        public virtual bool drawPiani(zenlelixDrawMode mode)
        {
            return true;
        }

        /// <summary>
        /// Only a subclass that returns true gets the "Computo" command.
        /// </summary>
        public virtual bool isComputo()
        {
            return false;
        }

        #endregion

        #region Disegno
        /// <summary>
        /// In "Modello" mode the 2D schema is produced by updateSchema() from draw(), so children
        /// are disabled there.
        /// </summary>
        public override bool isEnabledChild(string child, zenlelixDrawMode mode)
        {
            if (mode.drawmode == (int)zenlelixObject.drawMode.viewschema2d && this.Modalita == "Modello")
                return false;
            return true;
        }

        /// <summary>
        /// Titles are dictionary keys. Dictionary.Add throws ArgumentException if the base list
        /// already holds one of these titles. ExecuteAction rebuilds this list to map an action
        /// back to its title, so the order and the Modalita branches must match between the two
        /// calls.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmds = base.getCommands();

            zenlelixActionCommand a = new zenlelixActionCommand(this.component, this);
            a.cmd = (int)zenlelixParse.cmdType.cmdUpdateInternalData;
            a.ot_type = Convert.ToInt32(this.zenlelixType());
            a.objID = this.ID;
            a.title = "Proprietà";
            a.icon = (int)ecsiIcon.properties;
            a.bCADView = true;
            a.bDataListView = true;
            cmds.Add(a.title, a);

            a = new zenlelixActionCommand(this.component, this);
            a.bSend2obj = true;
            // The number depends on how many commands precede it. Example: with three base
            // commands, "Proprietà" makes four, so Check gets 5 and Verifica 6.
            a.cmd = cmds.Count + 1;
            a.ot_type = Convert.ToInt32(this.zenlelixType());
            a.icon = 1135;
            a.bDataEditView = true;
            a.bCADView = true;
            a.title = "Check";
            cmds.Add(a.title, a);

            a = new zenlelixActionCommand(this.component, this);
            a.bSend2obj = true;
            a.cmd = cmds.Count + 1;
            a.ot_type = Convert.ToInt32(this.zenlelixType());
            a.icon = 1055;
            a.bDataEditView = true;
            a.bCADView = true;
            a.title = "Verifica";
            cmds.Add(a.title, a);

            a = new zenlelixActionCommand(this.component, this);
            a.cmd = (int)zenlelixParse.cmdType.cmdObject;
            a.ot_type = 400;
            a.title = "Piani";
            a.icon = (int)ecsiIcon.floor;
            a.bDataEditView = true;
            a.bCADView = true;
            cmds.Add(a.title, a);

            if (this.Modalita == "Schema")
            {
                a = new zenlelixActionCommand(this.component, this);
                a.cmd = (int)zenlelixParse.cmdType.cmdDraw;
                a.ot_type = Convert.ToInt32(this.zenlelixType());
                a.objID = this.ID;
                a.title = "Disegna schema";
                a.drawmode = (int)zenlelixObject.drawMode.viewschema2d;
                a.icon = 1071;
                a.bDataEditView = true;
                a.bDataTreeView = false;
                cmds.Add(a.title, a);
            }
            else
                cmds.Remove("Disegna schema");

            if (this.Modalita == "Modello")
            {
                a = new zenlelixActionCommand(this.component, this);
                a.cmd = (int)zenlelixParse.cmdType.cmdDraw;
                a.ot_type = Convert.ToInt32(this.zenlelixType());
                a.objID = this.ID;
                a.title = "Disegna 3D";
                a.drawmode = (int)zenlelixObject.drawMode.view3d;
                a.icon = 413;
                a.bDataEditView = true;
                a.bDataTreeView = false;
                cmds.Add(a.title, a);
            }
            a = new zenlelixActionCommand(this.component, this);
            a.cmd = (int)zenlelixParse.cmdType.cmdUpdateInternalData;
            a.ot_type = 223;
            a.objID = 1;
            a.title = "Dichiarazione conformità";
            a.icon = 1327;
            a.bDataListView = true;
            a.bDataEditView = true;
            a.bDataTreeView = false;
            cmds.Add(a.title, a);
            a = new zenlelixActionCommand(this.component, this);
            // The number shifts by one depending on whether a draw command was added above.
            a.cmd = cmds.Count + 1;
            a.bSend2obj = true;
            a.title = "Aggiorna";
            a.icon = 1087;
            a.bDataEditView = true;
            a.bRefreshView = false;
            a.bDataTreeView = false;
            cmds.Add(a.title, a);
            a = new zenlelixActionCommand(this.component, this);
            a.cmd = (int)zenlelixParse.cmdType.cmdWizard;
            a.ot_type = Convert.ToInt32(this.zenlelixType());
            a.objID = this.ID;
            a.title = "Wizard";
            a.icon = 446;
            a.bDataEditView = true;
            cmds.Add(a.title, a);
            if (isComputo())
            {
                a = new zenlelixActionCommand(this.component, this);
                a.cmd = (int)zenlelixParse.cmdType.cmdUpdateInternalData;
                a.ot_type = 248;
                a.objID = 1;
                a.icon = 270;
                a.title = "Computo";
                a.bDataEditView = true;
                cmds.Add(a.title, a);
            }

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string command = this.component.getCommandKey(this.getCommands(), action);

            if (command.Equals("Aggiorna"))
            {
                updateStatistiche();
                return true;
            }

            if (command.Equals("Seleziona elementi"))
            {
                // A null or empty param3 keeps the previous selection. Every ';'-separated piece,
                // including empty ones, becomes one link.
                if (param3 != null && param3.Length > 0)
                {
                    gruppoSelezione.Clear();

                    foreach (string link in param3.Split(new char[] { ';' }))
                    {
                        gruppoSelezione.Add(new zenlelixObjectLink(link));
                    }
                }
                return true;
            }
            if (command.Equals("Posiziona elementi da piano"))
            {
                IEdsCADView view = (IEdsCADView)sender;
                if (view != null)
                {
                    zenlelixDrawMode drawMode = view.getZenlelixDrawMode();
                }
                else
                {
                    zenlelixActionCommand.ShowMessage(this.component, this, "Impossibile eseguire il comando");
                    return true;
                }

                if (gruppoSelezione.Count == 0)
                {
                    zenlelixActionCommand.ShowMessage(this.component, this, "Non ci sono elementi selezionati. Posizionarsi sulla vista del piano ed utilizzare il comando <seleziona elementi>");
                }
                else
                {
                    int nObj = gruppoSelezione.Count;
                }

                return true;
            }
            if (command.Equals("Check"))
            {
                // Both commands run with mode 0 through CalculateProcess.
                zenlelixActionCommand a = new zenlelixActionCommand(this.component, sender);
                a.CalculateProcess("Check impianto", new executeProcess2DelegateI(this.check), 0);
                return true;
            }

            if (command.Equals("Verifica"))
            {
                zenlelixActionCommand a = new zenlelixActionCommand(this.component, sender);
                a.CalculateProcess("Verifica impianto", new executeProcess2DelegateI(this.calculate), 0);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Exact, case-sensitive comparison against each stored link.
        /// </summary>
        public static bool InGruppoSelezione(zenlelixComponent component, string link)
        {
            foreach (zenlelixObjectLink objlink in gruppoSelezione)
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
        /// Each type-244 record gives a target object (Link), a variable name that may carry an
        /// index, and a value. A target or variable that is not found is skipped.
        /// </summary>
        public void getResult(string cond)
        {
            //Aggiorna le variabili dell'oggetto a partire dalla condizione 
            zenlelixObject[] objs = this.component.getObjects(244, "Condizione", cond);
            if (objs != null)
            {
                foreach (zenlelixObject ev in objs)
                {
                    zenlelixObject obj = zenlelixObjectLink.getZenlelixObjectByName(this.component, ev.Link);
                    if (obj != null)
                    {
                        string varname = ev.getVarS("var");

                        int index = 0;
                        varname = ExtStrings.getIndexVarArray(varname, out index);

                        Type vartype = obj.getPropertyType(varname);
                        if (vartype != null)
                        {
                            // Types are matched by Name, so only System.Double uses the numeric
                            // setter. Other numeric types, and a Double[] with index 0, go through
                            // the string setter.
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

        public virtual void updateSchema(zenlelixDrawMode mode)
        {
        }

        /// <summary>
        /// Order: territory, then floors, then the generated schema, then the elements. Later items
        /// draw over earlier ones.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            if (this.getExt().Equals("irrigo") &&
                mode.bShowContainer)
            {
                zenlelixObject terr = this.component.getTerritorio();
                if (terr != null)
                {
                    // The territory is drawn without its children and is never drawn in the 3D
                    // view.
                    zenlelixDrawMode mode1 = new zenlelixDrawMode(mode.view, mode.drawmode, false, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);

                    if (mode.drawmode != (int)drawMode.view3d)
                        terr.draw(mode1);
                }
            }
            //disegna i piani appartenenti all'impianto
            if (mode.drawmode == (int)zenlelixObject.drawMode.viewschema3d || mode.drawmode == (int)zenlelixObject.drawMode.viewschema2d)
            {
                if (this.drawPiani(mode))
                {
                    zenlelixObject[] objs = this.component.getObjects(400);
                    if (objs != null)
                        foreach (zenlelixObject o in objs)
                            o.draw(mode);
                }
            }

            if (mode.drawmode == (int)zenlelixObject.drawMode.viewschema2d &&
                this.Modalita == "Modello")
            {
                this.updateSchema(mode);
            }
            //disegna componenti
            zenlelixDistributionFlowElement.posLogX = 0;
            // Reset before any element draws, so every pass starts from the same values.
            zenlelixDistributionFlowElement.posLogY = 0;



            if (mode.bShowChildreen)
            {
                //Disegna gli elementi dell'impianto
                List<zenlelixObjectAccess> objs = this.component.getAccessObject(this.zenlelixType());
                if (!object.Equals(objs, null))
                {
                    // Record indices start at 1, so the list is read at i - 1. bDrawShow only
                    // filters the 2D view and bDraw3DShow only the 3D view.
                    for (int i = 1; i <= objs.Count; i++)
                    {
                        zenlelixObjectAccess objacc = objs[i - 1];

                        if (objs[i - 1].bDrawShow || mode.drawmode != (int)drawMode.view2d)
                        {
                            if (objs[i - 1].bDraw3DShow || mode.drawmode != (int)drawMode.view3d)
                            {
                                // Used only for the name and label queries below. A null result
                                // skips the whole type.
                                zenlelixObject obj = this.component.getObject(objacc.ot_type);
                                if (obj != null)
                                {
                                    for (int j = 1; j <= this.component.getDataCount(objacc.ot_type); j++)
                                    {
                                        zenlelixObject item = this.component.getObject(objacc.ot_type, j);
                                        mode.view.changeLayer(item.objectListName());
                                        zenlelixDrawMode mode1 = new zenlelixDrawMode(mode.view, mode.drawmode, objacc.bShowChildreen, objacc.bShowContainer);

                                        // In the 3D schema view, flow segments are drawn only when
                                        // vertical; all other items are always drawn.
                                        if (mode.drawmode != (int)zenlelixObject.drawMode.viewschema3d || !item.GetType().IsSubclassOf(typeof(zenlelixFlowSegment)) || ((zenlelixFlowSegment)item).IsVertical())
                                            item.draw(mode1);
                                    }
                                    if (obj.HasEtichette())
                                    {
                                        // Labels (type 260) are matched by element name and by the
                                        // draw mode number as text. They are drawn with the outer
                                        // mode, not the per-type one.
                                        zenlelixObject[] labels = this.component.getObjects(260, "TipoElemento", obj.objectName(), "LinkView", mode.drawmode.ToString(), false);

                                        if (labels != null)
                                            foreach (zenlelixObject item in labels)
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
