using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace selbeZa
{
    /// <summary>
    /// Base object for a plane structure. Subclasses supply the material values through getEs,
    /// getfyk and getGammaM, and the member checks read them from there.
    /// </summary>
    public class csiStruttura : csiObject
    {
        //Categorie di proprietà
        public const string catGenerale = "A) Generale";
        public const string catMateriali = "M) Materiali";
        public const string catStruttura = "S) Struttura";
        public const string catVerifica = "V) Verifica";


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
                return null;
            }

        }

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init().
        /// </summary>
        public csiStruttura(csiComponent component) : base(component, 0)
        {

        }

        public csiStruttura(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        #region Proprietà

        [Description("Numero di nodi")]
        [Category(catStruttura)]
        public int Nodi
        {
            // Every read writes the current count of node objects in the component back through
            // setVarI, so the stored value tracks the model.
            get { return setVarI("Nodi", component.getDataCount(csiVarDef.csiNodoStrutturaType)); }
        }

        [Description("Numero di aste")]
        [Category(catStruttura)]
        public int Aste { get { return setVarI("Aste", component.getDataCount(csiVarDef.csiAstaStrutturaType)); } }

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
        /// Nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "Struttura2D";

        }

        /// <summary>
        /// Identificativo interno dell'oggetto.
        /// Deve restituire lo stesso valore della costant csiType
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {

            // getCommands copies this value into cmd.ot_type, so the commands it builds carry
            // whatever this returns.
            return 3238;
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

        /// <summary>
        /// Vero se l'oggetto è singolo e non ripetibile
        /// </summary>
        /// <returns></returns>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Indica se l'oggetto viene sottoposto a controllo di validità
        /// </summary>
        /// <param name="mode">0: ckeck completo</param>
        /// <returns></returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Ritorna i comandi previsti per l'oggetto indicizzati con il nome del comando
        /// </summary>
        /// <returns>Dizionario di tipo csiActionCommand</returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // The base may return null. A new dictionary lets the draw command still be added.
            if (object.Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = csiCommands.cmdDrawStructure;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = csiLang.structDrawStructure;
            cmd.icon = csiIcons.structDrawStructureIndex;
            cmd.bDataEditView = true;
            // Commands are keyed by title. Add throws if the base already holds a command with
            // this title.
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
            string cmdkey = component.getCommandKey(getCommands(), action);
           
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region Metodi
        /// <summary>
        /// Defaults are Es and fyk = 0 and gammaM = 1.0. The member check divides by gammaM, so 1.0
        /// keeps that division defined. With fyk = 0 every resistance comes out as zero.
        /// </summary>
        public virtual double getEs()
        {
            return 0;
        }
        public virtual double getfyk()
        {
            return 0;
        }
        public virtual double getGammaM()
        {
            return 1.0;
        }
        #endregion
        /// <summary>
        /// Disegna l'oggetto nello spazio modello
        /// </summary>
        /// <param name="mode"></param>
        public override void draw(csiDrawMode mode)
        {
            // The structure draws nothing of its own. Only its child object types are drawn, and
            // only when the caller asks for children.
            if (mode.bShowChildreen)
            {
                List<csiObjectAccess> subobjs = component.getAccessObject(csiType());
                if (!object.Equals(subobjs, null))
                {
                    // The loops are 1-based because getObject takes indices 1..count.
                    for (int j = 1; j <= subobjs.Count; j++)
                    {
                        csiObjectAccess oa = subobjs[j - 1];
                        // In edit mode only types flagged bDrawShow are drawn, and in 3D view only
                        // types flagged bDraw3DShow. Any other mode draws every type.
                        if (oa.bDrawShow || mode.drawmode!=csiDrawMode.csiModeEdit)
                        {
                            if (oa.bDraw3DShow || mode.drawmode != csiDrawMode.csiModeView3d)
                            {
                                int count = component.getDataCount(oa.ot_type);
                                for (int i = 1; i <= count; i++)
                                {
                                    csiObject o = component.getObject(oa.ot_type, i);
                                    // The layer is switched before each object draws, so its
                                    // geometry goes to the layer named after its list name.
                                    mode.view.changeLayer(o.objectListName());
                                    // View and modes come from the caller, but the children and
                                    // container flags come from this type's access entry.
                                    csiDrawMode m = new csiDrawMode(mode.view, mode.drawmode, oa.bShowChildreen, oa.bShowContainer, mode.viewmode, mode.viewmodeName);
                                    if (!Object.Equals(m, null))
                                    {
                                        o.draw(m);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

}
