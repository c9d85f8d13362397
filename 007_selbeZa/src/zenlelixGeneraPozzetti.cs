/*
 * Places manhole objects on existing sewer collectors listed by name in Collettori, with names
 * separated by spaces. The "Genera" command reaches ExecuteAction, which runs
 * generaPozzettiElementi and then refreshes the associated CAD view. generaPozzettiElementi looks
 * up each name among the FOGNATURA objects and passes each match to generaPozzettiElemento.
 * generaPozzettiElemento adds a csiPozzettoFogna at each inner vertex of the collector's stored
 * line.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiGeneraPozzetti : csiObject
    {
       public static string[] _ListofTipoCollettore;
 

    [Description("Nome dei collettori separati da spazio")]
        [Category("A) Generale")]
        public string Collettori
        {
            get { return getVarS("Collettori"); }
            set { setVar("Collettori", value); }
        }
    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    [DisplayName("Tipologia")]
        [Description("Tipologia di pozzetto")]
        [Category("A) Generale")]
        public string Tipologia
        {
            get { return getCheckString("Tipologia", "(non assegnato)"); }
            set { setVar("Tipologia", value); }
        }

    [Description("Distanza tra i pozzetti")]
        [Category("A) Generale")]
        public double Distanza
        {
            get { return getVarD("Distanza"); }
            set { setVar("Distanza", value); }
        }

        public csiGeneraPozzetti(csiComponent component) : base(component, 0)
        { }

        public csiGeneraPozzetti(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();

        }

        /// <summary>
        /// Imposta il default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        { 
            return "GeneraPozzetti";
        }

        public override int csiType()
        { 
            return (int)edsType.GENPOZ;
        
        }

        public override bool isSingle()
        { 
            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {

            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand command = new csiActionCommand(component, this);

            // The dictionary is still empty here, so cmd is 1. ExecuteAction rebuilds this
            // dictionary and finds the command by its title through getCommandKey.
            command.cmd = commands.Count + 1;
            command.bSend2obj = true;
            command.ot_type = csiType();
            command.objID = ID;
            command.title = "Genera";
            command.icon = (int)TypeSymb.GENERA;
            command.bDataEditView = true;

            commands.Add(command.title, command);

            return commands;
        }

        public void generaPozzettiElementi()
        {
            if (Collettori.Equals(""))
            {
                return;
            }
            // Splits on single spaces, so two spaces in a row leave an empty entry that is looked
            // up like any other name. Names with no matching object are skipped.
            string[] vet = Collettori.Split(' '); 

            if (!Equals(vet, null) && vet.Length>0)
            {
                foreach (string name in vet)
                {
                    csiObject obj = component.getObject((int)edsType.FOGNATURA,"Nome", name);
                    if (!Equals(obj, null))
                    {
                        generaPozzettiElemento(obj);
                    }
                }
            }
        }

        public bool generaPozzettiElemento(csiObject obj)
        {
          // The exact runtime type name is compared, so subclasses of csiCollettoreScarico are
          // not handled.
          if (obj.GetType().Name.Equals("csiCollettoreScarico"))
          {
            csiCollettoreScarico tratto = (csiCollettoreScarico)obj;
            tratto.coords = tratto.loadCoords(0);
            // Loads the stored coordinates first, then visits vertices 1 to Length-2, leaving out
            // both ends. For example, four vertices give manholes at vertices 1 and 2, labelled
            // "2" and "3". Each position is passed through toScale(.01).
            for (int i = 2; i < tratto.coords.Length; i++)
            {
                csiPozzettoFogna.add(component, tratto.coords[i-1].toScale(.01), tratto.getLink(), i.ToString()); 
            }
            return true;
          }
          else
          {
            return false;
            }
        }

    public override string find(object sender, string varname, string value)
    {
            if (varname.Equals("Tipologia"))
            {
            // Lists only types in category 'Pozzetti'. Choosing nothing returns "", which clears
            // Tipologia.
            csiTipologia t = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)edsType.TIPOLOGIA, "Categoria='Pozzetti'",true);
            if (!Equals(t, null))
            {
                return t.Nome;
            }
            else
            {
                return "";
            }
  
            }
            else
            {
            return value;
            }
    }


    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
        // The base class handles the action first; "Genera" is handled here only if the base
        // returns false.
        if (base.ExecuteAction(sender, action, param1, param2, param3))
        {
            return true;
        }


        String key = component.getCommandKey(getCommands(), action);
       if (key.Equals("Genera"))
        {
            generaPozzettiElementi();
            IEdsCADView vista = component.getAssociateCADView(csiType());
            // The refresh is skipped when there is no associated CAD view.
            if (!Equals(vista, null))
            { 
                vista.RefreshView();
            }
            return true;
        }

       return false;
    }
    }
}
