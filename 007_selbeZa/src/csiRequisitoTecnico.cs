/*
 * Represents a technical requirement of object type 474, a child of the technical elements of type
 * 473. Each requirement is linked to its parent through the ElementoTecnico field, which holds the
 * element's Titolo, as csiParentRelation states, and is named and keyed by its own Titolo. find
 * lets the user pick that parent from a list of elements, and the static add creates, fills and
 * registers a new requirement.
 */
using selbeZa;
using selbeZa.editor;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiRequisitoTecnico : csiObject
    {
        public csiRequisitoTecnico(csiComponent component) : base(component, 0)
        {
        }

        public csiRequisitoTecnico(csiComponent component, int index) : base(component, index)
        {
        }

        public csiRequisitoTecnico(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "RequisitoTecnico";
        }

        public override string objectListName()
        {
            return "Requisiti";
        }

        public override int csiType()
        {
            return 474;
        }

        /// <summary>
        /// Parent type 473 and the relation pair ElementoTecnico to Titolo tie a requirement to the
        /// element whose title equals its ElementoTecnico field.
        /// </summary>
        public override int csiParent()
        {
            return 473;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "ElementoTecnico", "Titolo" };
        }

        public override int getIcon(int mode)
        {
            return 1190;
        }

        public override string getName()
        {
            return Titolo;
        }

        /// <summary>
        /// Titolo is both the display name and the key property, so two requirements with the same
        /// title share a key.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Titolo";
        }

        /// <summary>
        /// Every requirement passes the check in every mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("ElementoTecnico"))
            {
                // Selecting an element stores its title; a cancelled choice or one with an empty
                // title keeps the current value.
                csiElementoTecnico el = (csiElementoTecnico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 473, "", true);
                if (el != null && !el.Titolo.Equals(""))
                {
                    return el.getVarS("Titolo");
                }
                else
                {
                    return value;
                };
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Creates the data row before defaults and fields are set, and registers the object with
        /// addNewObject only after filling it; the parent link is not set here.
        /// </summary>
        public static csiRequisitoTecnico add(csiComponent component, string titolo, string tipologia, string descrizione, string prestazioni, string prestazioniMinime, string norme)
        {
            csiRequisitoTecnico obj = new csiRequisitoTecnico(component);

            obj.createDataRow();

            obj.setDefault();
            obj.Titolo = titolo;
            obj.Descrizione = descrizione;
            obj.Prestazioni = prestazioni;
            obj.PrestazioniMinime = prestazioniMinime;
            obj.Norme = norme;
            component.addNewObject(obj);
            return obj;
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Elemento tecnico")]
        [Description("ElementoTecnico")]
        [CategoryAttribute("A) Generale")]
        public String ElementoTecnico
        {
            get { return getVarS("ElementoTecnico"); }
            set { setVar("ElementoTecnico", value); }
        }

        [Description("Titolo")]
        [CategoryAttribute("A) Generale")]
        public String Titolo
        {
            get { return getVarS("Titolo"); }
            set { setVar("Titolo", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [CategoryAttribute("A) Generale")]
        public String Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Prestazioni")]
        [CategoryAttribute("A) Generale")]
        public String Prestazioni
        {
            get { return getVarS("Prestazioni"); }
            set { setVar("Prestazioni", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Prestazioni minime da garantire")]
        [CategoryAttribute("A) Generale")]
        public String PrestazioniMinime
        {
            get { return getVarS("PrestazioniMinime"); }
            set { setVar("PrestazioniMinime", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Norme")]
        [CategoryAttribute("A) Generale")]
        public String Norme
        {
            get { return getVarS("Norme"); }
            set { setVar("Norme", value); }
        }
    }
}
