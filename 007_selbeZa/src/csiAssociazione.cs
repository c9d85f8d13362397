/*
 * Models an association between two linked instances, with a link and a description for each side
 * plus a type name, all kept in the csiObject variable store. New associations go through the
 * alternative-new path. onAlternativeNewObject reads the context stored by set() (first link,
 * type, second link, object type), lets the user pick the first instance from a list, and creates
 * the association through the component. The same static context drives checkActionCommand, which
 * chooses which side's columns to show. Because the context is static, the latest set() call
 * applies to every instance.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiAssociazione : csiObject
    {
        #region Constructor

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init().
        /// </summary>
        public csiAssociazione(csiComponent component)
            : base(component, 0)
        {

        }

        public csiAssociazione(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        #endregion

        #region Overriden methods

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return ("Associazione");
        }

        public override string objectListName()
        {
            return ("Associazione");
        }

        public override int csiType()
        {
            return 162;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Every mode passes the check.
            return ( csiCheck.getTrue());
        }

        public override string ToString()
        {
            // Returns an empty string, so the object shows no text wherever ToString is used.
            return ("");
        }
        public override bool isAlternativeNew()
        {
            return true;
        }
        public override void onAlternativeNewObject()
        {
            // Runs only when the first side is still open (objLink1 empty), the type and second
            // link are known, and a positive object type is set. Otherwise nothing is created.
            if (csiAssociazione.objLink1.Equals("") && !csiAssociazione.objLink2.Equals("") && !csiAssociazione.TipoAssociazione.Equals("") && ot_type_new > 0)
           {
               csiObject objBase = csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", ot_type_new, "", true);
               // A null result, or an object whose index is 0 or less, creates nothing.
               if (objBase != null && objBase.index > 0)
               {
                   // The picked object's link name becomes the first side. The type and second
                   // side come from the static context, not from this instance.
                   csiAssociazione assoc = component.addAssociazione(objBase.getLinkName(), csiAssociazione.TipoAssociazione, csiAssociazione.objLink2);
                   if (assoc != null)
                   {
                       // When addAssociazione returns null, no description is set.
                       assoc.Descrizione1 = objBase.getTooltip(null);
                   }
               }
            }
        }
        /// <summary>
        /// Call this before a new association is requested. The values stay in effect for all later
        /// instances until the next call.
        /// </summary>
        public static void set(string objLink1,string TipoAssociazione,string objLink2,int ot_type)
        {
            csiAssociazione.objLink1 = objLink1;
            csiAssociazione.objLink2 = objLink2;
            csiAssociazione.TipoAssociazione = TipoAssociazione;
            ot_type_new = ot_type;
        }
        /// <summary>
        /// An empty string means not set, because onAlternativeNewObject and checkActionCommand
        /// compare against "". A null here would throw on Equals.
        /// </summary>
        public static string objLink1 = "";
        public static string objLink2 = "";
        public static string TipoAssociazione = "";
        public static int ot_type_new = 0;
        #endregion

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only a command with cmd 1 and mode 0 is changed. With no first link its columns
            // become Link1 and Descrizione1. With a first link but no second, they become Link2
            // and Descrizione2. With both set, ac is returned as given.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                if (objLink1.Equals(""))
                {
                    ac.columns = "Link1;Descrizione1";
                }
                else if (objLink2.Equals(""))
                {
                    ac.columns = "Link2;Descrizione2";
                }
            }
            return  ac;
        }
        #region Propriety
        /// <summary>
        /// Link 1
        /// </summary>
        [DisplayName("Nome")]
        [Description("Link alla prima istanza")]
        [Category("A) Generale")]
        public string Link1
        {
            // Link1 and Link2 share the display name "Nome", and the two descriptions share
            // "Descrizione", so only the Description text tells the sides apart in a property
            // grid.
            get { return getVarS("Link1"); }
            set { setVar("Link1", value); }
        }
        /// <summary>
        /// Descrizione 1
        /// </summary>
        [DisplayName("Descrizione")]
        [Description("Descrizione della prima istanza")]
        [Category("A) Generale")]
        public string Descrizione1
        {
            get { return getVarS("Descrizione1"); }
            set { setVar("Descrizione1", value); }
        }

        /// <summary>
        /// Tipo
        /// </summary>
        [Description("Nome della tipologia di associazione")]
        [Category("A) Generale")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// Link 2
        /// </summary>
        [DisplayName("Nome")]
        [Description("Link alla seconda istanza")]
        [Category("A) Generale")]
        public string Link2
        {
            get { return getVarS("Link2"); }
            set { setVar("Link2", value); }
        }



        /// <summary>
        /// Descrizione 2
        /// </summary>
        [DisplayName("Descrizione")]
        [Description("Descrizione della seconda istanza")]
        [Category("A) Generale")]
        public string Descrizione2
        {
            get { return getVarS("Descrizione2"); }
            set { setVar("Descrizione2", value); }
        }
        #endregion
    }
}
