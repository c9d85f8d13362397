/*
 * Models a 2D truss as a structure object built from nodes (type 3234), bars (type 3235) and named
 * load records. It adds a command that moves distributed bar loads onto the nodes.
 * AssegnaCarichiNodali runs through ExecuteAction after a yes/no prompt and writes nodal load
 * names back onto the nodes. check counts restraints and bar connections and reports problems.
 * calculate builds a Struct2D model from the same nodes and bars, solves it and stores
 * displacements and end forces back on the objects. All three report through the component's
 * shared message list; check and calculate clear it first and return it.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiTravaturaReticolare2D : csiStruttura2D
    {
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init.
        /// </summary>
        public csiTravaturaReticolare2D(csiComponent component) : base(component, 0) { }

        public csiTravaturaReticolare2D(csiComponent component, int index) : base(component, index) { init(); }
        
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
            return "Travatura2D"; 
        }

        public override int csiType() 
        { 
            return 3239; 
        }
        public override int getIcon(int mode)
        {
            return 1155;
        }

        /// <summary>
        /// Adds the nodal-load command to the inherited set. Its number is the inherited count plus
        /// one, and its dictionary key is its title, which ExecuteAction later matches by
        /// substring.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> List = base.getCommands();
            //Aggiunta comando per la modifica dei carichi nodali
            csiActionCommand cmd;
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = List.Count + 1;
            cmd.bDataEditView = true;
            cmd.icon = 228;
            cmd.ot_type = csiType();
            cmd.title = "Carichi nodali";
            List.Add(cmd.title, cmd);
            return List;
        }
        /// <summary>
        /// Offers two view modes, the model and the axial force (N) diagram, whatever the drawmode.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            List<string> List = new List<string>();
            List.Add("Modello");
            List.Add("Sollecitazioni N");
            return List;
        }

        /// <summary>
        /// Turns the action number back into its command key. For the nodal-load command it returns
        /// true whether the user accepts, refuses, or the assignment throws, so the base handler
        /// never receives that action.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string s = component.getCommandKey(getCommands(), action);
            if (s.Contains("Carichi nodali"))
            {
                if (csiActionCommand.ShowQueryYesNo(component, this, "Assegnare ai nodi i carichi distribuiti sulle aste?"))
                {
                    try
                    {
                        AssegnaCarichiNodali();
                    }
                    catch (Exception ex)
                    {
                        csiActionCommand.ShowMessage(component, this, "Impossibile assegnare i carichi ai nodi: " + ex.Message);
                    }
                }
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Splits each bar's distributed load equally between its two end nodes. Then it gives each
        /// loaded node a nodal load record holding the summed value. It returns at once when there
        /// are no nodes or no bars.
        /// </summary>
        public void AssegnaCarichiNodali()
        {
            Int32 numnodi = component.getDataCount(3234);
            Int32 numaste = component.getDataCount(3235);
            if (numnodi == 0 || numaste == 0)
                return;

            // Holds one slot per node, indexed by node index minus one, so node indexes must run
            // from 1 to numnodi. A slot stays null until a loaded bar touches that node.
            point2D[] nodiCarichi = new point2D[numnodi];
            csiObject[] objs = component.getObjects(3235);
            foreach (csiObject o in objs)
                if (!o.getVarS("TipoCarico").Equals(""))
                {
                    csiAstaStruttura asta = (csiAstaStruttura)o;
                    // The bar's TipoCarico names a distributed load record (type 3247). A bar
                    // whose name matches no record contributes nothing.
                    csiObject carico = component.getObject(3247, "Nome", asta.TipoCarico);
                    if (carico != null)
                    {
                        Double q = carico.getVarD("Qy");
                        csiNodoStruttura nodo1 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo1);
                        csiNodoStruttura nodo2 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo2);
                        // A bar with a missing end node is skipped entirely.
                        if (nodo1 != null && nodo2 != null)
                        {
                            // Bar length is the horizontal projection of the bar, abs(x2 - x1),
                            // rounded to two decimals. Example: q = 10 with nodes at x = 0 and x =
                            // 3 gives l = 3, and 10*3/2 = 15 is added to each end node.
                            Double l = Math.Round(Math.Abs(nodo2.getX(0) - nodo1.getX(0)), 2);
                            if (nodiCarichi[nodo1.index - 1] == null) nodiCarichi[nodo1.index - 1] = new point2D(0, 0);
                            if (nodiCarichi[nodo2.index - 1] == null) nodiCarichi[nodo2.index - 1] = new point2D(0, 0);
                            nodiCarichi[nodo1.index - 1].y += Math.Round(q * l / 2, 2);
                            nodiCarichi[nodo2.index - 1].y += Math.Round(q * l / 2, 2);
                        }
                    }
                }

            // Second pass: each node with a non-zero total gets a nodal load record. Only y is
            // ever accumulated, so x is always 0 here.
            for (Int32 i = 1; i <= nodiCarichi.Length; i++)
            {
                if (nodiCarichi[i - 1] != null && nodiCarichi[i - 1].y != 0)
                {
                    Double x = Math.Round(nodiCarichi[i - 1].x, 2);
                    Double y = Math.Round(nodiCarichi[i - 1].y,2);
                    // An existing record with the same components is reused, so two nodes that
                    // both total 15 share one record. Otherwise a new record is added.
                    csiCaricoNodoStruttura carico = csiCaricoNodoStruttura.find(component, x, y);
                    if (carico == null)
                        carico = csiCaricoNodoStruttura.add(component, "", x, y);
                    if (carico != null)
                    {
                        // The node is fetched by position i, matching the index-minus-one slot
                        // used above. Its TipoCarico is replaced by the record's name.
                        csiNodoStruttura nodo = (csiNodoStruttura)component.getObject(3234, i);
                        if(nodo!=null)
                            nodo.TipoCarico = carico.Nome;
                    }
                }
            }
        }
        /// <summary>
        /// Validates the model before calculation. Fewer than three nodes or no bars is an error.
        /// Weak restraint or no loaded node is a plain message. Each node's number of bar
        /// connections is also checked.
        /// </summary>
        public override List<csiObjectMsgLink> check(int mode)
        {
            component.clearMessages();
            csiObject[] nodi = component.getObjects(3234);

            // A null node array is treated like a short one, and the bar checks below still run.
            if (nodi == null || nodi.Length < 3)
                component.addError("Nodi insufficienti");
            else
            {
                Int32 appoggi = 0;
                Int32 carrelloX = 0;
                Int32 carrelloY = 0;
                Int32 incastri = 0;
                Int32 isostatica;
                Int32 icarichi = 0;

                // The restraint tests run in this order, so each node is counted in at most one
                // bucket. A value matching none of the four adds nothing.
                foreach (csiObject o in nodi)
                {
                    if (o.getVarS("TipoVincolo").Equals("Appoggio"))
                        appoggi++;
                    else if (o.getVarS("TipoVincolo").Contains("blocca X"))
                        carrelloX++;
                    else if (o.getVarS("TipoVincolo").Contains("blocca Y"))
                        carrelloY++;
                    else if (o.getVarS("TipoVincolo").Contains("Incastro"))
                        incastri++;
                    if (!o.getVarS("TipoCarico").Equals(""))
                        icarichi++;
                }
                // Counts restrained degrees of freedom: Appoggio counts 2, each roller 1 and
                // Incastro 3. Example: one Appoggio plus one "Carrello blocca Y" gives 2 + 1 = 3,
                // which passes, while a single roller gives 1 and is reported. More than one
                // Incastro is also reported.
                isostatica = 2 * appoggi + carrelloX + carrelloY + 3 * incastri;
                if (isostatica < 3 || incastri > 1)
                    component.addMessage("La struttura non è vincolata correttamente");
                if (icarichi == 0)
                    component.addMessage("La struttura non è caricata");
            }

            csiObject[] aste = component.getObjects(3235);
            if (aste == null || aste.Length < 1)
                component.addError("Aste insufficienti");
            else
            {
                // Maps each node name to the number of bar ends that reference it. Every existing
                // node starts at 0 so that isolated nodes show up. Names used by bars but absent
                // from the nodes are added on first use.
                Dictionary<String, Int32> nodiusati = new Dictionary<string, int>();

                if (nodi != null)
                    foreach (csiObject o in nodi)
                        nodiusati.Add(o.getName(), 0);

                foreach (csiObject o in aste)
                {
                    String n1 = o.getVarS("Nodo1");
                    String n2 = o.getVarS("Nodo2");
                    // A bar whose two ends name the same node is an error, but both ends are still
                    // counted below, giving that node 2.
                    if (n1.Equals(n2))
                        component.addError("L'asta: #" + o.getName() + " ha i nodi uguali");
                    Int32 i;
                    if (nodiusati.TryGetValue(n1, out i))
                        nodiusati[n1] = i + 1;
                    else
                        nodiusati.Add(n1, 1);
                    if (nodiusati.TryGetValue(n2, out i))
                        nodiusati[n2] = i+1;
                    else
                        nodiusati.Add(n2,1);
                }

                // A count of 0 means the node touches no bar; a count of 1 means only one bar
                // reaches it. Both are errors.
                foreach (KeyValuePair<String,Int32> n in nodiusati)
                {
                    if (n.Value == 0)
                        component.addError("Il nodo: #" + n.Key + " non è collegato a nessuna asta");
                    else if (n.Value == 1)
                        component.addError("Il nodo: #" + n.Key + " è collegato ad una sola asta");
                }
            }

            return component.messages;
        }

        /// <summary>
        /// Builds the solver model from nodes and bars, solves it and writes the results back. It
        /// returns early with the messages when nodes or bars are missing or when the solver
        /// throws.
        /// </summary>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            component.clearMessages();
            component.addMessage("VERIFICA STRUTTURA");

            Struct2D S = new Struct2D(true);
            Double E =getEs();
            // Converts the modulus from the N/mm² shown in the message to kN/m². Example: E =
            // 210000 gives 210000 / 1000 * 1000² = 2.1e8.
            S.FE = E / 1000 * Math.Pow(1000, 2);
            component.addMessage("Materiale: acciaio E=" + E.ToString() + " N/mmq");
            // Defines a single combination numbered 1. Every nodal load added below passes 1 as
            // its final argument.
            S.AddCombinazioneCarico(1, 0, 0, 0, 0, 0, 0, 0, 0, 0);
            component.addMessage("Singola combinazione di carico");

            csiObject[] nodi = component.getObjects(3234);
            if (nodi != null)
            {
                component.addMessage("Numero di nodi: " + nodi.Length.ToString());
                foreach (csiObject oNodo in nodi)
                {
                    csiNodoStruttura nodo = (csiNodoStruttura)oNodo;
                    // Node names must parse as 16-bit integers, or Convert throws here outside any
                    // try. The parsed number is the node's id in the solver, and its text is how
                    // results are matched back by name later.
                    int n = Convert.ToInt16(nodo.Nome);
                    // An unrecognised restraint string leaves the node free (v000). Matching here
                    // uses exact equality, while check matches by substring.
                    Struct2D.tVincolo vincolo = Struct2D.tVincolo.v000;
                    String carico = nodo.TipoCarico;
                    if (nodo.TipoVincolo.Equals("Appoggio"))
                        vincolo = Struct2D.tVincolo.v011;
                    else if (nodo.TipoVincolo.Equals("Carrello blocca X"))
                        vincolo = Struct2D.tVincolo.v001;
                    else if (nodo.TipoVincolo.Equals("Carrello blocca Y"))
                        vincolo = Struct2D.tVincolo.v010;
                    else if (nodo.TipoVincolo.Equals("Incastro"))
                        vincolo = Struct2D.tVincolo.v111;
                    S.AddNodo(n, nodo.getX(0), nodo.getY(0), vincolo);
                    // Both an empty name and the text "0" mean no load. A name that matches no
                    // nodal load record (type 3242) is ignored.
                    if (!carico.Equals("") && !carico.Equals("0"))
                    {
                        csiCaricoNodoStruttura c = (csiCaricoNodoStruttura)component.getObject(3242, "Nome", carico);
                        if (c != null)
                            S.AddCaricoNodo(n, c.Fx, c.Fy, 0, 1);
                    }
                }
            }
            else
            {
                component.addError("Non sono presenti nodi");
                return component.messages;
            }

            csiObject[] aste = component.getObjects(3235);
            if (aste != null)
            {
                foreach (csiObject oAsta in aste)
                {
                    csiAstaStruttura asta = (csiAstaStruttura)oAsta;
                    int na = Convert.ToInt16(asta.Nome);
                    csiTipologia tipologia = asta.getTipologia();
                    if (tipologia != null)
                    {
                        // Divides the section properties by 100⁴ and 100², as when converting cm⁴
                        // and cm² to m⁴ and m². The inertia is then forced to 1e-30, so the bars
                        // have almost no bending stiffness.
                        Double iy = tipologia.getParameter("Iy")/Math.Pow(100,4);
                        Double A = tipologia.getParameter("A") / Math.Pow(100, 2);
                        iy = 1e-30;
                        // AddSezione returns the index of the new section, which the bar below
                        // refers to, so each bar gets its own section.
                        int i = S.AddSezione(iy, A);
                        string carico = "";
                        csiNodoStruttura nodo1 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo1);
                        csiNodoStruttura nodo2 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo2);
                        if (nodo1 != null && nodo2 != null)
                        {
                            // Bars are added by their end-node numbers. A bar without a tipologia
                            // is never added to the solver. A bar whose end nodes are not found is
                            // reported as an error.
                            S.AddAsta(Convert.ToInt16(nodo1.Nome), Convert.ToInt16(nodo2.Nome), i);
                            if (!carico.Equals("") && !carico.Equals("0"))
                            {
                                csiCaricoAstaStruttura c = (csiCaricoAstaStruttura)component.getObject(3247, "Nome", carico);
                                if (c != null)
                                    S.AddCaricoAsta(na, c.Qx, c.Qy, 0, 0, 0, 1);
                            }
                        }
                        else
                        {
                            component.addError("L'asta: " + asta.Nome + " non è collegata correttamente ai nodi");
                        }
                    }
                }
                component.addMessage("Numero di aste: " + aste.Length.ToString());
            }
            else
            {
                component.addError("Non sono presenti aste");
                return component.messages;
            }
            
            component.addMessage("Calcolo matriciale");
            // The solver log goes to the component's temp path, named after the active file with a
            // .log extension. It is saved only after a successful solve.
            S.logfile = component.getTempPath() + component.getActiveFileName(2) + ".log";
            try
            {
                S.Calcola(1);
            }
            catch (Exception e)
            {
                component.addError("Impossibile eseguire il calcolo: " + e.Message);
                component.addMessage("La struttura deve essere isostatica ed avere ad esempio: un appoggio ed un carrelloY");
                component.addMessage("I nodi interni alla struttura non devono essere vincolati");
                return component.messages;
            }
            S.saveLog(); 
            // Copies the displacements u and v and the rotation fi onto the node whose name is the
            // text of the solver's node number. Solver nodes are counted from 1 but read from a
            // 0-based list.
            for(int i=1;i<=S.GetNumNodi();i++)
            {
                Struct2D.Nodo n = S.Nodi[i - 1];
                csiNodoStruttura nodo = (csiNodoStruttura)component.getObject(3234, "Nome", n.num.ToString());
                if(nodo!=null)
                {
                    nodo.setVar("u", n.u);
                    nodo.setVar("v", n.v);
                    nodo.setVar("fi", n.fi);
                }
            }

            for (int i = 1; i <= S.GetNumAste(); i++)
            {
                Struct2D.Asta a = S.Aste[i - 1];
                // Bars are matched back by their end-node names, not by bar name. sforzi holds M,
                // T and N at the first end, then the same three at the second end.
                csiAstaStruttura asta = (csiAstaStruttura)component.getObject(3235, "Nodo1",a.nodo1.ToString(),"Nodo2",a.nodo2.ToString());
                if (asta != null)
                {
                    asta.setVar("M1", a.sforzi[0]);
                    asta.setVar("T1", a.sforzi[1]);
                    asta.setVar("N1", a.sforzi[2]);
                    asta.setVar("M2", a.sforzi[3]);
                    asta.setVar("T2", a.sforzi[4]);
                    asta.setVar("N2", a.sforzi[5]);
                }
            }
            component.addMessage("Verifica aste");
            // Clears the type 3248 data, then adds one verification per bar, so a repeated run
            // replaces the previous entries rather than adding to them.
            component.clearData(3248);
            if (aste != null)
            {
                foreach (csiObject oAsta in aste)
                    csiVerificaAstaStruttura.add(component, this, (csiAstaStruttura)oAsta);
            }
            return component.messages;
        }
    }
}
