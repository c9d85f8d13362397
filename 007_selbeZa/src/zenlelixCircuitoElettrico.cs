/*
 * Keeps an electrical circuit record of type 604 that has a unique Nome and links to an electrical
 * panel (type 505) and an origin device (type 534) through link-name strings. A new record starts
 * from the base defaults and then copies the object the component returns for this type. It then
 * takes the next name the component hands out. Validation rejects an empty Nome, and on insert it
 * also rejects a Nome already in the store. The list-view command "Aggiungi circuiti standard"
 * calls the static add four times, and each new circuit is attached to the first panel when at
 * least one panel exists. The category D properties only read stored variables and have no setters
 * here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Windows;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCircuitoElettrico : csiObject
    {
        /// <summary>
        /// The constructor without an index never calls init, while the indexed ones call it unless
        /// bInit is false, so the caller decides whether initialisation runs.
        /// </summary>
        public csiCircuitoElettrico(csiComponent component) : base(component) { }
        public csiCircuitoElettrico(csiComponent component, int index) : base(component, index) { init(); }
        public csiCircuitoElettrico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }
       
        public override void setDefault()
        {
            base.setDefault();

            // Runs after base.setDefault, so the values copied from the component's object for
            // type 604 replace the base defaults.
            copyFrom(component.getObject(csiType()));

            // Nome is assigned after the copy, so a name taken over from the copied object is
            // always replaced by a fresh one.
            Nome = component.getNextName(csiType(), "Nome", "C");
        }

        public override string objectName()
        {
            return "CircuitoElettrico";
        }

        public override string objectListName()
        {
            return "Circuito";
        }

        public override int csiType()
        {
            return 604;
        }

        public override int getIcon(int mode)
        {
            return 1278;
        }

        public override string getLinkName()
        {
            // Other records store this prefixed string to refer to a circuit, so changing Nome
            // changes the reference string that those records hold.
            return "Circuito." + Nome;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate-name test runs only in insert mode and comes before the empty-name
            // test, so a record that is being edited is never rejected for matching its own stored
            // name.
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
            {
                return csiCheck.getFalse("Nome già utilizzato");
            }

            if (Nome.Equals(""))
            {
                return csiCheck.getFalse("Nome non assegnato");
            }

            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCircuitoElettrico original = (csiCircuitoElettrico)csiObj;
        }

        /// <summary>
        /// Called by the property editor for the link fields, and the returned string becomes the
        /// new value. A cancelled selection gives an empty string, which clears the link.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Quadro"))
            {
                // Lists type-505 objects and treats the selection as a csiQuadroElettrico.
                csiQuadroElettrico o = (csiQuadroElettrico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 505, "", true);
                if (!Object.Equals(o, null)) return o.getLinkName();
                return "";
            }

            if (varname.Equals("Origine"))
            {
                // Same pattern as Quadro, but it lists type-534 objects and casts the selection to
                // csiDispositivoElettrico, so selecting any other kind of object would throw.
                csiDispositivoElettrico o = (csiDispositivoElettrico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 534, "", true);
                if (!Object.Equals(o, null)) return o.getLinkName();
                return "";
            }

            // Any property other than the two link fields keeps its current value.
            return value;
        }

        /// <summary>
        /// Creates a circuit with the next free name and the given description, registers it with
        /// the component and returns it. For example, add(component, "Luci zona notte") leaves Nome
        /// as the next name and Quadro as the first panel's link name.
        /// </summary>
        public static csiCircuitoElettrico add(csiComponent component,string Descrizione)
        {
            // Index 0 is asked for an object of type 604; createDataRow then gives it its own row
            // before any value is written.
            csiCircuitoElettrico newdata = (csiCircuitoElettrico)component.getObject(604, 0);
            newdata.createDataRow();
            newdata.setDefault();
            // Replaces the Nome that setDefault already assigned, this time calling getNextName
            // with an empty second argument.
            newdata.Nome = component.getNextName(604, "");
            newdata.Descrizione = Descrizione;
            
            // Panels are indexed from 1, so index 1 is the first one. With no panels, Quadro keeps
            // whatever setDefault left in it.
            if (component.getDataCount(505) > 0)
            {
                newdata.Quadro = component.getObject(505, 1).getLinkName();
            }

            // The object is registered only after all fields are set, so it is added to the
            // component already complete.
            component.addNewObject(newdata);

            return newdata;
        }
        /// <summary>
        /// Builds a new dictionary without calling base.getCommands, so only this one command is
        /// offered. Its number is Count + 1, which is 1, the value that checkActionCommand tests.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.title = "Aggiungi circuiti standard";
            cmd.icon = 1278;
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmd.bDataListView = true;
            // The dictionary key is the title, and ExecuteAction matches on that same text through
            // getCommandKey, so the two strings must stay identical.
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0 the list shows the Nome, Descrizione and Quadro columns;
            // every other command passes through unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Descrizione;Quadro";
            }
            
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Maps the numeric action back to its title. The standard circuits are added only when
            // the title matches, and the base handler then runs in every case.
            if (component.getCommandKey(getCommands(), action).Equals("Aggiungi circuiti standard"))
            {
                add(component, "Luci zona notte");
                add(component, "Luci zona giorno");
                add(component, "Prese zona notte");
                add(component, "Prese zona giorno");     
            }

            // Its result is returned even when the four circuits were just added.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        [DescriptionAttribute("Nome")]
        [CategoryAttribute("A) Generale")]
        [Position(1, 1, 1)]
        public String Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // The value is stored only if checkPrimaryKey accepts it; otherwise the old Nome
                // stays and showPrimaryKey("Nome") is called instead.
                if (checkPrimaryKey("Nome", value))
                {
                    setVar("Nome", value);
                }
                else
                {
                    showPrimaryKey("Nome");
                }
            }
        }

        [DescriptionAttribute("Descrizione")]
        [CategoryAttribute("A) Generale")]
        public String Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DescriptionAttribute("Quadro elettrico")]
        [CategoryAttribute("A) Generale")]
        public String Quadro
        {
            get { return getVarS("Quadro"); }
            set { setVar("Quadro", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DescriptionAttribute("Dispositivo di origine")]
        [CategoryAttribute("A) Generale")]
        public String Origine
        {
            get { return getVarS("Origine"); }
            set { setVar("Origine", value); }
        }

        /// <summary>
        /// The calculated fields below have only getters and read variables that this class never
        /// writes.
        /// </summary>
        [DisplayName("Numero terminali")]
        [DescriptionAttribute("Numero di terminali che fa capo al circuito")]
        [CategoryAttribute("D) Calcolo")]
        public int NumTerminali { get { return getVarI("NumTerminali"); } }

        [DisplayName("Potenza massima")]
        [DescriptionAttribute("Potenza massima richiesta o erogata")]
        [CategoryAttribute("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmax { get { return getVarD("Pmax"); } }

        [DisplayName("Corrente di impiego"), Description("Corrente di impiego"), Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.amp, uSdM.amp)]
        public double Ib { get { return getVarD("Ib"); } }

        [DisplayName("Caduta di tensione"), Description("Caduta di tensione"), Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.V, uSdM.V)]
        public double DVc { get { return getVarD("DVc"); } }

        [DisplayName("Lunghezza massima"), Description("Lunghezza massima del circuito"), Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Lmax { get { return getVarD("Lmax"); } }
    }
}
