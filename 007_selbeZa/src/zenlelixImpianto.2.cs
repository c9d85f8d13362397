/*
 * Defines a plant object whose commands and drawing depend on the Modalita variable, which init
 * sets to 'Schema' when it is empty or '0'. getCommands rebuilds the command dictionary on each
 * call, and ExecuteAction maps an action number back to a title through it before dispatching on
 * that title. calculate, check, updateStatistiche, updateSchema and the other virtual members have
 * empty or constant bodies; the Check, Verifica and Aggiorna commands call three of them. A static
 * selection group of object links is shared by all instances. draw renders the territory, the
 * layers of type 400 and each child type in the component's access table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Impianto
    /// </summary>
    public class zenlelixImpianto : zenlelixDistributionSystem
    {
        public const string catGenerale = "A) Generale";
        public const string catElementi = "E) Elementi";
        public const string catRisultati = "R) Risultati";
        public const string catStatistiche = "S) Statistiche";

        public zenlelixImpianto(zenlelixComponent component) : base(component, 0) { }

        public zenlelixImpianto(zenlelixComponent component, int index) : base(component, index) { }

        public zenlelixImpianto(zenlelixComponent component, int index, bool bInit) : base(component, index) { }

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
                    return new StandardValuesCollection(_ListofModalita);
                else
                    return null;
            }
        }
        public override void setDefault()
        {
            base.setDefault();
            // Nome takes the name the component proposes next for type 800, set after the base
            // defaults so it wins over any Nome the base sets.
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override void init()
        {
            base.init();
            // A missing mode, stored as empty or '0', becomes the first list entry, 'Schema'; the
            // write goes through setVar because Modalita has no setter.
            if (Modalita.Equals("") || Modalita.Equals("0"))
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

        public override bool isInsertChildren(int drawmode)
        {
            // Children can be inserted only in draw mode 4, the mode the 'Disegna schema' command
            // opens.
            return drawmode == 4;
        }



        public override string getLabelCoords(zenlelixDrawMode mode, double x, double y)
        {
            // Only draw mode 4 shows coordinates, with at most two decimals and the current
            // culture's separator. For example, x 3.14159 and y 2 give '3.14,2' where the
            // separator is a point. Every other mode gets an empty string.
            if (mode.drawmode == 4)
                return x.ToString("0.##") + "," + y.ToString("0.##");
            else
                return "";
        }

        public override string[] getHideProperties()
        {
            List<string> l = new List<string>();
            l.AddRange(new string[] { "X", "Y", "Z", "Elementi" });
            return l.ToArray();
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
            [Description("Descrizione dell'impianto")]
            [Category(catGenerale)]
            [Position(2, 2, 2)]
            public string Descrizione
            {
                get { return getVarS("Descrizione"); }
                set { setVar("Descrizione", value); }
            }

            [Browsable(false)]
            public bool Calcolato
            {
                // Hidden from the grid; resetCalcolo sets it to false, and no member of this class
                // sets it to true.
                get { return getVarB("Calcolato"); }
                set { setVar("Calcolato", value); }
            }

            [DisplayName("Modalità di utilizzo")]
            [Description("Modalità di utilizzo")]
            [Category(catGenerale)]
            public string Modalita
            {
                // Read-only: getCheckString reads the stored value with 'Schema' as the fallback,
                // and init's direct setVar is the only write in this class. Comparisons against
                // 'Schema' and 'Modello' here are exact, case-sensitive matches.
                get { return getCheckString("Modalita", _ListofModalita[0]); }
            }

            public virtual List<zenlelixObjectMsgLink> calculate(int mode)
            {
                // This base version returns null; the Verifica command passes it as a method group
                // to CalculateProcess.
                return null;
            }

            public virtual List<zenlelixObjectMsgLink> check(int mode)
            {
                // Returns null here; the Check command runs it through CalculateProcess.
                return null;
            }

            public virtual void updateStatistiche()
            {
            }

            public virtual void updateDiramazioni(zenlelixDrawMode mode)
            {
            }

            public virtual bool drawPiani(zenlelixDrawMode mode)
            {
                return true;
            }

            public virtual bool isComputo()
            {
                return false;
            }

            public override bool isEnabledChild(string child, zenlelixDrawMode mode)
            {
                // In draw mode 4, when Modalita is 'Modello', every child is disabled whatever its
                // name; in all other cases children stay enabled.
                if (mode.drawmode == 4 && Modalita == "Modello")
                    return false;
                else
                    return true;
            }

            public override Dictionary<string, zenlelixActionCommand> getCommands()
            {
                // Starts from the base's dictionary keyed by title. Dictionary.Add throws
                // ArgumentException when a title added below is already present, so the base must
                // not use these titles. Since it is rebuilt on every call, the dictionary reflects
                // the current Modalita and isComputo.
                Dictionary<string, zenlelixActionCommand> _commands = base.getCommands();
                zenlelixActionCommand c;

                c = new zenlelixActionCommand(component, this);
                c.cmd = 6;
                c.ot_type = zenlelixType();
                c.objID = ID;
                c.title = "Proprietà";
                c.icon = 14;
                c.bCADView = true;
                c.bDataListView = true;
                _commands.Add(c.title, c);

                c = new zenlelixActionCommand(component, this);
                c.bSend2obj = true;
                // Numbers taken from Count + 1 depend on how many commands come before. With 2
                // base commands, adding Proprietà brings the count to 3, so Check gets 4 and
                // Verifica, added after it, gets 5.
                c.cmd = _commands.Count + 1;
                c.ot_type = zenlelixType();
                c.icon = 1135;
                c.bDataEditView = true;
                c.bCADView = true;
                c.title = "Check";
                _commands.Add(c.title, c);

            c = new zenlelixActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = _commands.Count + 1;
            c.ot_type = zenlelixType();
            c.icon = 1055;
            c.bDataEditView = true;
            c.bCADView = true;
            c.title = "Verifica";
            _commands.Add(c.title, c);

            c = new zenlelixActionCommand(component, this);
                c.cmd = 1;
                c.ot_type = 400;
                c.title = "Piani";
                c.icon = 129;
                c.bDataEditView = true;
                c.bCADView = true;
                _commands.Add(c.title, c);

                // Schema mode adds the schema drawing command in draw mode 4. Any other mode
                // removes a same-titled entry the base may hold, and Dictionary.Remove simply
                // returns false when there is none.
                if (Modalita == "Schema")
                {
                    c = new zenlelixActionCommand(component, this);
                    c.cmd = 5;
                    c.ot_type = zenlelixType();
                    c.objID = ID;
                    c.title = "Disegna schema";
                    c.drawmode = 4;
                    c.icon = 1071;
                    c.bDataEditView = true;
                    c.bDataTreeView = false;
                    _commands.Add(c.title, c);
                }
                else
                    _commands.Remove("Disegna schema");

                // Modello adds the 3D drawing command in draw mode 1; a value that is neither
                // Schema nor Modello gets no drawing command.
                if (Modalita == "Modello")
                {
                    c = new zenlelixActionCommand(component, this);
                    c.cmd = 5;
                    c.ot_type = zenlelixType();
                    c.objID = ID;
                    c.title = "Disegna 3D";
                    c.drawmode = 1;
                    c.icon = 413;
                    c.bDataEditView = true;
                    c.bDataTreeView = false;
                    _commands.Add(c.title, c);
                }

                c = new zenlelixActionCommand(component, this);
                c.cmd = 6;
                c.ot_type = 223;
                c.objID = 1;
                c.title = "Dichiarazione conformità";
                c.icon = 1327;
                c.bDataListView = true;
                c.bDataEditView = true;
                c.bDataTreeView = false;
                _commands.Add(c.title, c);

                //Aggiorna componente dipendente
                c = new zenlelixActionCommand(component, this);
                c.cmd = _commands.Count + 1;
                c.bSend2obj = true;
                c.title = "Aggiorna";
                c.icon = 1087;
                c.bDataEditView = true;
                c.bRefreshView = false;
                c.bDataTreeView = false;
                _commands.Add(c.title, c);

                //Wizard impianto
                c = new zenlelixActionCommand(component, this);
                c.cmd = 112;
                c.ot_type = zenlelixType();
                c.objID = ID;
                c.title = "Wizard";
                c.icon = 446;
                c.bDataEditView = true;
                _commands.Add(c.title, c);

                //Riepilogo computo
                if (isComputo())
                {
                    c = new zenlelixActionCommand(component, this);
                    c.cmd = 6;
                    c.ot_type = 248;
                    c.objID = 1;
                    c.icon = 270;
                    c.title = "Computo";
                    c.bDataEditView = true;
                    _commands.Add(c.title, c);
                }

                return _commands;
            }

            /// <summary>
            /// Index 0, 'Schema', is the default used by init and by the Modalita getter. The array
            /// is public and static, so a change to it affects every instance.
            /// </summary>
            public static string[] _ListofModalita = { "Schema", "Modello" };

            /// <summary>
            /// Static, so one group is shared by every plant and every component. 'Seleziona
            /// elementi' replaces its contents, and InGruppoSelezione and the placement command
            /// read it.
            /// </summary>
            public static System.Collections.Generic.List<zenlelixObjectLink> gruppoSelezione = new System.Collections.Generic.List<zenlelixObjectLink>();

            public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
            {
                // getCommands is rebuilt and getCommandKey maps the action number back to its
                // title. The same number can therefore mean a different title after Modalita or
                // the base commands change.
                string label = component.getCommandKey(getCommands(), action);

                if (label.Equals("Aggiorna"))
                {
                    updateStatistiche();
                    return true;
                }

                if (label.Equals("Seleziona elementi"))
                {
                    // Only a non-empty param3 replaces the group: it is cleared and refilled from
                    // the semicolon-separated links, so 'a;b' gives two entries. A null or empty
                    // param3 leaves the previous group as it was.
                    if (param3 != null && param3.Length > 0)
                    {
                        gruppoSelezione.Clear();
                        string[] sel = param3.Split(';');
                        foreach (string s in sel)
                            gruppoSelezione.Add(new zenlelixObjectLink(s));
                    }
                    return true;
                }

                if (label.Equals("Posiziona elementi da piano"))
                {
                    // The sender must be a CAD view. A null sender ends with a message, while a
                    // non-null sender of another type makes the explicit cast throw
                    // InvalidCastException.
                    IEdsCADView view = (IEdsCADView)sender;
                    zenlelixDrawMode mode = null;
                    if (view != null) mode = view.getZenlelixDrawMode();
                    else
                    {
                        zenlelixActionCommand.ShowMessage(component, this, "Impossibile eseguire il comando");
                        return true;
                    }

                if (gruppoSelezione.Count == 0)
                    {
                        zenlelixActionCommand.ShowMessage(component, this, "Non ci sono elementi selezionati. Posizionarsi sulla vista del piano ed utilizzare il comando <seleziona elementi>");
                        return true;
                    }
                    return true;
                }

                if (label.Equals("Check"))
                {
                    zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
                    // Runs check inside a calculation process named 'Check impianto', on a new
                    // command bound to the sender, passing mode 0.
                    cmd.CalculateProcess("Check impianto", check, 0);
                    return true;
                }

            if (label.Equals("Verifica"))
            {
                zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
                cmd.CalculateProcess("Verifica impianto", calculate, 0);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);

            }

            //Cerca link nel gruppo selezione e restituisce true se esiste
            public static bool InGruppoSelezione(zenlelixComponent component, string link)
            {
                // Linear scan that compares each stored link's getLink() text with the given
                // string and stops at the first match.
                foreach (zenlelixObjectLink lnk in gruppoSelezione)
                {
                    if (lnk.getLink().Equals(link))
                        return true;
                }
                return false;
            }

            public virtual void resetCalcolo()
            {
                Calcolato = false;
            }

            public void getResult(string cond)
            {
                // Writes stored results back. Each object of type 244 whose Condizione equals cond
                // names a target through its Link and a variable through 'var', and its 'value' is
                // written onto that target. A null list, an unresolved link or a property type
                // that getPropertyType cannot give skips the entry without error.
                zenlelixObject[] l = component.getObjects(244, "Condizione", cond);
                if (l != null)
                {
                    foreach (zenlelixObject cmd in l)
                    {
                        zenlelixObject obj = zenlelixObjectLink.getZenlelixObjectByName(component, cmd.Link);
                        if (obj != null)
                        {
                            string varname = cmd.getVarS("var");
                            int index = 0;
                            // getIndexVarArray splits the array index off the variable name into
                            // index; the stripped name is what getPropertyType and the setters
                            // receive.
                            varname = ExtStrings.getIndexVarArray(varname, out index);
                            Type t = obj.getPropertyType(varname);
                            if (t != null)
                            {
                                // Type.Name is 'Double' for double and 'Double[]' for double[]. A
                                // double array with a positive index gets one element set through
                                // setVarDA. Index 0 falls through to the last branch, like every
                                // other type, which writes the string reading of 'value'.
                                if (t.Name.Equals("Double"))
                                    obj.setVarD(varname, cmd.getVarD("value"));
                                else if (t.Name.Equals("Double[]") && index > 0)
                                    obj.setVarDA(varname, index, cmd.getVarD("value"));
                                else
                                    obj.setVar(varname, cmd.getVarS("value"));
                            }
                        }
                    }
                }
            }

            public virtual void updateSchema(zenlelixDrawMode mode)
            {
            }

            //Disegna un impianto
            public override void draw(zenlelixDrawMode mode)
            {
                // The territory is drawn only for the 'irrigo' extension, when containers are
                // shown and the draw mode is not 1, using a new mode built from the current one's
                // settings.
                if (getExt().Equals("irrigo") && mode.bShowContainer)
                {
                    zenlelixObject territorio = component.getTerritorio();
                    if (territorio != null)
                    {
                        zenlelixDrawMode mode1 = new zenlelixDrawMode(mode.view, mode.drawmode, false, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);
                        if (mode.drawmode != 1)
                            territorio.draw(mode1);
                    }
                }

                // Layers of type 400 are drawn in draw modes 3 and 4, unless drawPiani returns
                // false.
                if ((mode.drawmode == 3 || mode.drawmode == 4) && drawPiani(mode))
                {
                    //Piani

                    zenlelixObject[] layers = component.getObjects(400);
                    if (layers != null)
                    {
                        foreach (zenlelixObject l in layers)
                            l.draw(mode);
                    }
                }

                // In draw mode 4, a Modello plant has its schema refreshed by updateSchema before
                // any child is drawn.
                if (mode.drawmode == 4 && Modalita == "Modello")
                    updateSchema(mode);

                // These static values on zenlelixDistributionFlowElement are reset to 0 on every
                // draw call, before any child is drawn.
                zenlelixDistributionFlowElement.posLogX = 0;
                zenlelixDistributionFlowElement.posLogY = 0;

                if (mode.bShowChildreen)
                {
                    // The access list names the child types. In draw mode 0, entries with
                    // bDrawShow false are skipped; in draw mode 1, those with bDraw3DShow false
                    // are skipped.
                    List<zenlelixObjectAccess> acc = component.getAccessObject(zenlelixType());
                    if (acc != null)
                        for (int i = 1; i <= acc.Count; i++)
                        {
                            zenlelixObjectAccess o = acc[i - 1];

                            if (!o.bDrawShow && mode.drawmode == 0)
                                continue;
                            if (!o.bDraw3DShow && mode.drawmode == 1)
                                continue;

                            // The unindexed object serves as a null check for the type and as the
                            // source of HasEtichette and objectName for the labels; the objects
                            // themselves are drawn by index 1 through getDataCount.
                            zenlelixObject obj = component.getObject(o.ot_type);
                            if (obj != null)
                            {
                                for (int j = 1; j <= component.getDataCount(o.ot_type); j++)
                                {
                                    zenlelixObject obj1 = component.getObject(o.ot_type, j);

                                    //Cambio layer corrente all'oggetto
                                    mode.view.changeLayer(obj1.objectListName());

                                    // Each object gets its own mode with this access entry's
                                    // children and container flags, after the view's current layer
                                    // has been switched to the object's list name.
                                    zenlelixDrawMode mode1 = new zenlelixDrawMode(mode.view, mode.drawmode, o.bShowChildreen, o.bShowContainer);
                                    // In draw mode 3, only vertical flow segments are drawn.
                                    // IsSubclassOf is false for the exact type
                                    // zenlelixFlowSegment, so only objects of derived segment
                                    // classes are filtered.
                                    if (mode.drawmode == 3 && obj1.GetType().IsSubclassOf(typeof(zenlelixFlowSegment)))
                                    {
                                        zenlelixFlowSegment s = obj1 as zenlelixFlowSegment;
                                        if (!s.IsVertical())
                                            continue;
                                    }

                                    obj1.draw(mode1);
                                }
                                if (obj.HasEtichette())
                                {
                                    // Labels of type 260 are those whose TipoElemento is this
                                    // child type's objectName and whose LinkView is the draw mode
                                    // number as text, such as '4'. They are drawn with the outer
                                    // mode.
                                    zenlelixObject[] lDimensions = component.getObjects(260, "TipoElemento", obj.objectName(), "LinkView", mode.drawmode.ToString(), false);
                                    if (lDimensions != null)
                                    {
                                        foreach (zenlelixObject d in lDimensions)
                                            d.draw(mode);
                                    }
                                }
                            }
                        }
                }
            }



        }
    }
