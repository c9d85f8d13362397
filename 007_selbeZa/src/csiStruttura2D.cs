using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Concrete plane structure. It adds Check and Verifica commands that run check and calculate
    /// as processes.
    /// </summary>
    public class csiStruttura2D:csiStruttura, ICsiViewObject
    {
       


        #region Costruttori

        /// <summary>
        /// This chains to the indexed base constructor, which already calls init().
        /// </summary>
        public csiStruttura2D(csiComponent component) : base(component, 0)
        {

        }

        public csiStruttura2D(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// The base constructor calls init() whatever bInit is. The flag only controls the extra
        /// call here.
        /// </summary>
        public csiStruttura2D(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        #endregion

        #region Standard
        override public void init()
        {
            base.init();
        }

        /// <summary>
        /// Inizializzaziione dei parametri di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
         }

        /// <summary>
        /// Indica gli oggetti programmanti nel component
        /// </summary>
        /// <param name="component">Libreria di appartenenza</param>

        static public void registerObjects(csiComponent component)
        {
            // Nodes and members are registered with a library category and a default entry name.
            // The other types get none.
            component.registerObject(new csiStruttura2D(component));
            component.registerObject(new csiNodoStruttura(component), "Modelli.strutture.nodi", "Nodo.default");
            component.registerObject(new csiAstaStruttura(component), "Modelli.profilati", "IPE80");
            component.registerObject(new csiCaricoNodoStruttura(component));
            component.registerObject(new csiCaricoAstaStruttura(component));
            component.registerObject(new csiVerificaAstaStruttura(component));


        }

        /// <summary>
        /// Ritorna l'oggetto, se esistente, identificato dal tipo e dall'indice assegnato
        /// </summary>
        /// <param name="component">Libreria di oggetti di appartenenza</param>
        /// <param name="ot_type">Codice di tipo dell'oggetto</param>
        /// <param name="index">Indice dell'oggetto</param>
        /// <param name="bInit">True per esguire l'inizializzazione oggetto</param>
        /// <returns></returns>
        static public csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            csiObject o;
            switch (ot_type)
            {
                case csiVarDef.csiStruttura2DType:
                    o = new csiStruttura2D(component, index);
                    break;
                case csiVarDef.csiNodoStrutturaType:
                    o = new csiNodoStruttura(component, index);
                    break;
                case csiVarDef.csiAstaStrutturaType:
                    o = new csiAstaStruttura(component, index, bInit);
                    break;
                case csiVarDef.csiCaricoNodoStrutturaType:
                    o = new csiCaricoNodoStruttura(component, index);
                    break;
                case csiVarDef.csiCaricoAstaStrutturaType:
                    o = new csiCaricoAstaStruttura(component, index);
                    break;
                case csiVarDef.csiVerificaAstaStrutturaType:
                    o = new csiVerificaAstaStruttura(component, index);
                    break;
                default:
                    return null;
            }
            if (!object.Equals(o, null))
                o.createDataRow();
            return o;

        }

        /// <summary>
        /// Nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return csiVarDef.csiStruttura2DObj;

        }


        /// <summary>
        /// Identificativo interno dell'oggetto.
        /// Deve restituire lo stesso valore della costant csiType
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {

            return csiVarDef.csiStruttura2DType;
        }

        /// <summary>
        /// Indice dell'icona associata all'oggetto nella lista delle icone
        /// </summary>
        /// <param name="mode">0:dimensione 16x16, 1:dimensione 32x32</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return csiIcons.csiStrutturaTypeIndex;
        }
        #endregion
        #region ICsiViewObject

        /// <summary>
        /// Indica se l'oggetto va incluso nella tavola
        /// </summary>
        /// <returns></returns>
        public virtual bool includiInTavola()
        {
            // This object is never included in the drawing sheet.
            return false;
        }
        /// <summary>
        /// Controllo dell'oggetto
        /// </summary>
        /// <param name="mode">0: controllo completo</param>
        /// <returns></returns>
        public virtual List<csiObjectMsgLink> check(int mode)
        {
            // This returns null here. Subclasses override it to report messages.
            return null;
        }

        /// <summary>
        /// Calcolo dell'oggetto
        /// </summary>
        /// <param name="mode">0: calcolo completo</param>
        /// <returns></returns>
        public virtual List<csiObjectMsgLink> calculate(int mode)
        {
            // This returns null here. Subclasses override it to run the calculation.
            return null;
        }
        /// <summary>
        /// Ritorna i comandi previsti per l'oggetto indicizzati con il nome del comando
        /// </summary>
        /// <returns>Dizionario di tipo csiActionCommand</returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base always returns a dictionary, because csiStruttura creates one when its own
            // base gives null.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            var cmd = new csiActionCommand(component, this);
            cmd.cmd = csiCommands.cmdObjectPropety;
            cmd.ot_type = csiType();

            cmd.objID = ID;
            cmd.title = csiLang.objectProperty;
            cmd.icon = csiIcons.commandPropertyIndex;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // Each sent-to-object command takes the next number after the entries already present.
            // With 2 entries, Check gets 3 and Verifica then gets 4.
            cmd.cmd = cmds.Count + 1;
            cmd.ot_type = csiType();
            cmd.icon = csiIcons.commandVerificaIndex;
            cmd.bDataEditView = true;
            // The title is both the dictionary key and the string ExecuteAction matches, so the
            // two must change together.
            cmd.title = "Check";
            cmd.bCADView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.ot_type = csiType();
            cmd.icon = csiIcons.commandCalcolaIndex;
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.title = "Verifica";


            cmds.Add(cmd.title, cmd);

            return cmds;

        }


        /// <summary>
        /// Eseguzione dei comandi previsti per l'oggetto
        /// </summary>
        /// <param name="sender">Oggetto da cui proviene il cmando</param>
        /// <param name="action">Comando</param>
        /// <param name="param1">Parametro 1</param>
        /// <param name="param2">Parametro 2</param>
        /// <param name="param3">Parametro 3</param>
        /// <returns>True se il comando viene eseguito</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommands is rebuilt here so that action maps onto the same numbering that was
            // handed out.
            string cmdkey = component.getCommandKey(getCommands(), action);
         
            if (cmdkey.Equals("Check"))
            {
                csiActionCommand ac = new csiActionCommand(component, sender);
                // Mode 0 passed to check means a full check.
                ac.CalculateProcess("Check struttura", new executeProcess2DelegateI(check), 0);
                return true;

            }
            else if (cmdkey.Equals("Verifica"))
            {
                csiActionCommand ac = new csiActionCommand(component, sender);
                // Mode 0 passed to calculate means a full calculation.
                ac.CalculateProcess("Verifica struttura", new executeProcess2DelegateI(calculate), 0);
                return true;
            }
           
            // Any other key, including property and draw, is left to the base.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

    }

}
