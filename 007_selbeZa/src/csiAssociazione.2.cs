/*
 * Models an association of type Tipo that links a first instance (Link1, Descrizione1) to a second
 * one (Link2, Descrizione2), with each value stored through getVarS/setVar. The static fields hold
 * the context of the next association to create and are shared by all instances. Call set() before
 * the framework asks for a new object. onAlternativeNewObject reads that context to let the user
 * pick the first instance from a list. checkActionCommand reads it to choose which side's columns
 * to show.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiAssociazione : csiObject
    {
        /// <summary>
        /// These static fields keep their values until the next set() call, so every later
        /// association creation sees the same context.
        /// </summary>
        public static string objLink1 = "";
        public static string objLink2 = "";
        public static string TipoAssociazione = "";
        public static int ot_type_new = 0;

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init().
        /// </summary>
        public csiAssociazione(csiComponent component) : base(component, 0) {}
        public csiAssociazione(csiComponent component, int index) : base (component, index) { init(); }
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
            return "Associazione";
        }
        public override string objectListName()
        {
            return "Associazione";
        }
        public override int csiType() { return 162; }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck chk = csiCheck.getTrue();
            return chk;
        }

        public override String ToString()
        {
            return "";
        }

        public override bool isAlternativeNew()
        {
            return true;
        }
        public override void onAlternativeNewObject()
        {
            // This runs only when the first side is open (objLink1 empty) and the second side, the
            // type and a positive object type are all given. Otherwise no object is created.
            if (objLink1.Equals("") && !objLink2.Equals("") && !TipoAssociazione.Equals("") && ot_type_new > 0)
            {
                // The user picks an existing object of type ot_type_new, which becomes the first
                // side of the new association.
                csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", ot_type_new, "", true);
                // A cancelled pick (null) or an object whose index is 0 or less is ignored.
                if (obj != null && obj.index > 0)
                {
                    // The association is built by the component, not by this instance: the
                    // selected object's link name, the stored type and the fixed second link.
                    csiAssociazione ass = component.addAssociazione(obj.getLinkName(), TipoAssociazione, objLink2);
                    if (ass != null)
                    {
                        // The first description is copied from the selected object's tooltip at
                        // creation time.
                        ass.Descrizione1 = obj.getTooltip(null);
                    }
                }
            }
        }

        /// <summary>
        /// The parameters share their names with the static fields, so the fields are assigned
        /// through the class name.
        /// </summary>
        public static void set(string objLink1, string TipoAssociazione, string objLink2, int ot_type)
        {
            csiAssociazione.objLink1 = objLink1;
            csiAssociazione.objLink2 = objLink2;
            csiAssociazione.TipoAssociazione = TipoAssociazione;
            ot_type_new = ot_type;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For cmd 1 in mode 0, the columns are limited to the side that is still open: Link1
            // columns when objLink1 is empty, otherwise Link2 columns when objLink2 is empty. When
            // both are set, the command's columns are left unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    if (objLink1.Equals(""))
                        ac.columns = "Link1;Descrizione1";
                    else
                    if (objLink2.Equals(""))
                        ac.columns = "Link2;Descrizione2";
                }
            }
            return ac;
        }

        [DisplayName("Nome")]
        [Description("Link alla prima istanza")]
        [Category("A) Generale")]
        public string Link1
        {
            get { return getVarS("Link1"); }
            set { setVar("Link1", value); }
        }
        [DisplayName("Descrizione")]
        [Description("Descrizione della prima istanza")]
        [Category("A) Generale")]
        public string Descrizione1
        {
            get { return getVarS("Descrizione1"); }
            set { setVar("Descrizione1", value); }
        }
        [Description("Nome della tipologia di associazione")]
        [Category("A) Generale")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }
        [DisplayName("Nome")]
        [Description("Link alla seconda istanza")]
        [Category("A) Generale")]
        public string Link2
        {
            get { return getVarS("Link2"); }
            set { setVar("Link2", value); }
        }
        [DisplayName("Descrizione")]
        [Description("Descrizione della seconda istanza")]
        [Category("A) Generale")]
        public string Descrizione2
        {
            get { return getVarS("Descrizione2"); }
            set { setVar("Descrizione2", value); }
        }
    }
}
