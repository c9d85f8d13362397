/*
 * Represents an integrated system whose Tipo (Fognatura, Acquedotto, Bonifica or Ibrido) decides
 * which summary counts the property grid hides. The counts are stored variables written only by
 * update, which tallies the component's type 149 objects by their Tipo value. getCommands extends
 * the base table with Aggiorna. ExecuteAction runs update for that command once the base class has
 * declined the action, then refreshes the data edit views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
   public class zenlelixSistemaIntegrato : zenlelixDistributionSystem, IZenlelixViewObject
   {
       /** \addtogroup GrpPropr
        *  @{
        */

       //! categoria proprieta' "A) Generale"
       public const string catGenerale = "A) Generale";
       //! categoria proprieta' "R) Riepilogo"
       public const string catRiepilogo = "R) Riepilogo";
       /** @} */

       /* classi private per la gestione delle proprieta' */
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
               // Only Tipo gets a drop-down, the fixed _ListofTipo, and because the list is
               // exclusive other text is not accepted.
               if (context.PropertyDescriptor.Name.Equals("Tipo"))
                   return new StandardValuesCollection(_ListofTipo);
               return null;
           }
       }

       /// <summary>
       /// The first entry, Fognatura, is the default that Tipo passes to getCheckString.
       /// </summary>
       public static string[] _ListofTipo = { "Fognatura", "Acquedotto", "Bonifica", "Ibrido" };

       public zenlelixSistemaIntegrato(zenlelixComponent component)
           : base(component)
       {

       }

       public zenlelixSistemaIntegrato(zenlelixComponent component, int index)
           : base(component, index)
       {
           init();
       }
       public zenlelixSistemaIntegrato(zenlelixComponent component, int index, bool bInit)
           : base(component, index)
       {
           if (bInit) init();
       }

       public override void init()
       {
           base.init();
       }

       /* Setting dei parametri di default (metodo usato nella creazione di nuovi item) */
       public override void setDefault()
       {
           base.setDefault();
       }


       /* Nome dell'oggetto */
       public override string objectName()
       {
           return "SistemaIntegrato";
       }

        /* Tipo di oggetto (int) */
        public override int zenlelixType()
       {
           return 5073;
       }

       /* Icona della barra di navigazione */
       public override int getIcon(int mode)
       {
           return 1251;
       }

       public override bool isSingle() {  return true; }

        /// <summary>
        /// Elementi is always hidden. Fognatura also hides NumModelli and NumAcquedotti, Acquedotto
        /// hides NumModelli and NumFognature, and Bonifica or Ibrido show all three counts.
        /// </summary>
        public override string[] getHideProperties()
       {
           List<string> tmp = new List<string>();
           tmp.Add("Elementi");
           if (Tipo.Equals("Fognatura")) tmp.AddRange(new string[] { "NumModelli", "NumAcquedotti" });
           else if (Tipo.Equals("Acquedotto")) tmp.AddRange(new string[] { "NumModelli", "NumFognature" });

           return tmp.ToArray();
       }

        [DescriptionAttribute("Tipologia della rete")]
        [CategoryAttribute("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [DisplayName("Numero di modelli")]
        [DescriptionAttribute("Numero di modelli")]
        [CategoryAttribute("R) Riepilogo")]
        public int NumModelli
        {
            // Read-only here; the value is written by update.
            get { return getVarI("NumModelli"); }
        }

        [DisplayName("Reti idriche")]
        [DescriptionAttribute("Numero di reti idriche")]
        [CategoryAttribute("R) Riepilogo")]
        public int NumAcquedotti
        {
            get { return getVarI("NumAcquedotti"); }

        }

        [DisplayName("Reti fognarie")]
        [DescriptionAttribute("Numero di reti fognarie")]
        [CategoryAttribute("R) Riepilogo")]
        public int NumFognature
        {
            get { return getVarI("NumFognature"); }

        }

     

        /* Lettura dei comandi di editing attivabili sull'oggetto modificato (metodo usato negli editors) */
        override public Dictionary<string, zenlelixActionCommand> getCommands()
        {
            /* Lettura modello scambio dati standard */
            Dictionary<string, zenlelixActionCommand> cmds = base.getCommands();
            // A null table from the base is replaced by an empty one, so Aggiorna can still be
            // added.
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmdConf = new zenlelixActionCommand(this.component, this);
            // Numbered after the base entries: with three of them, Aggiorna gets 4.
            cmdConf.cmd = cmds.Count + 1;
            cmdConf.bSend2obj = true;
            cmdConf.ot_type = zenlelixType();
            cmdConf.title = "Aggiorna";
            cmdConf.icon = 1087;
            cmdConf.bDataEditView = true;
            cmds.Add(cmdConf.title, cmdConf);

            return cmds;
        }

        /* Esecuzione di comandi di editing - con DialogResult = true devono aggiornare la vista CAD */
        override public bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The base class gets the first chance; the title is checked only when the base
            // declines.
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;

            string cmdName = component.getCommandKey(getCommands(), action);
            if (cmdName.Equals("Aggiorna"))
            {
                update();
                component.UpdateDataEditViews(this);
            }

            // Returns false even after Aggiorna has run; the edit views are refreshed explicitly
            // above.
            return false;
        }

        public virtual List<zenlelixObjectMsgLink> check()
        {
            // Clears the component's messages and returns that same list object.
            component.clearMessages();
            return component.messages;
        }

 
   
       public override bool recalc(string name)
       {
           if (base.recalc(name)) return true;
           // Once the base declines, a recalculation named Rete is accepted without further work.
           if (name.Equals("Rete"))
           {

               return true;
           }

           return false;
       }
  
       public void update()
       {
           int tot = 0;
           int nFgn = 0;
           int nAcq = 0;

            // Every type 149 object counts towards the total, whatever its Tipo. For example, two
            // FgnNet, one AcqNet and one other give totals of 4, 2 and 1, and with none found all
            // three are stored as 0.
            zenlelixObject[] objs = component.getObjects(149);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    if (objs[i - 1].getVarS("Tipo").Equals("FgnNet")) { nFgn++; }
                    else if (objs[i - 1].getVarS("Tipo").Equals("AcqNet")) { nAcq++; }
                    tot++;
                }
            }
            setVar("NumModelli", tot);
            setVar("NumFognature", nFgn);
            setVar("NumAcquedotti", nAcq);
        }


       public override void draw(zenlelixDrawMode mode)
       {
           base.draw(mode);
       }

   }
}
