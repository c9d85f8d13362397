/*
 * Holds a noise report entry: Lavorazione, Mansione, the two level values LivPressione and
 * LivEsposizione, and multiline Note, each stored as a named field through getVarS, getVarD and
 * setVar. Apart from storage, its only behaviour is find. For the Lavorazione field, which carries
 * edsFindObjectEditor, find opens a list of RefLavorazione records and uses the Titolo of the
 * chosen record as the value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace selbeZa
{
    public class csiVoceRapportoRumore : csiObject
    {
        public csiVoceRapportoRumore(csiComponent component) : base(component) { }

        public csiVoceRapportoRumore(csiComponent component, int index) : base(component, index) { init(); }

        public csiVoceRapportoRumore(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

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
            return "VoceRapportoRumore";
        }

        public override int csiType()
        {
            return (int)AllType.VoceRapportoRumore;
        }

        public override int getIcon(int mode)
        {
            return 1146;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // No validation: every entry is accepted.
            return csiCheck.getTrue();
        }

        // funzione esecuzione quando viene premuto il tasto test per leggere i dati
        public override string find(object sender, string varname, string value)
        {
            // A chosen record's Titolo becomes the value; when nothing is chosen, an empty string
            // is returned, not the previous value. Any other variable gets its value back
            // unchanged.
            if (varname.Equals("Lavorazione"))
            {
                csiLavorazione lav = (csiLavorazione)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista",
                    (int)AllType.RefLavorazione, "", true);
                if (!object.Equals(lav, null)) return lav.Titolo;
                else return "";
            }
            return value;
        }

        /// <summary>
        /// edsFindObjectEditor on this property is the attribute that ties it to the find override
        /// above.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Lavorazione")]
        [Category("A) Generale")]
        public string Lavorazione
        {
            get { return getVarS("Lavorazione"); }
            set { setVar("Lavorazione", value); }
        }

        [Description("Mansione")]
        [Category("A) Generale")]
        public string Mansione
        {
            get { return getVarS("Mansione"); }
            set { setVar("Mansione", value); }
        }

        /// <summary>
        /// DisplayName changes the label shown in the grid, while the stored field keeps the name
        /// LivPressione.
        /// </summary>
        [DisplayName("Livello di pressione")]
        [Description("Livello di pressione sonora delle sorgenti di rumore")]
        [Category("A) Generale")]
        public double LivPressione
        {
            get { return getVarD("LivPressione"); }
            set { setVar("LivPressione", value); }
        }

        [DisplayName("Livello di esposizione")]
        [Description("Livello di pressione sonora delle sorgenti di rumore")]
        [Category("A) Generale")]
        public double LivEsposizione
        {
            get { return getVarD("LivEsposizione"); }
            set { setVar("LivEsposizione", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Note")]
        [Category("A) Generale")]
        public string Note
        {
            get { return getVarS("Note"); }
            set { setVar("Note", value); }
        }
    }
}
