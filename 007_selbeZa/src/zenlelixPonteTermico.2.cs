/*
 * Describes a thermal bridge, stored as object type 528, with a description, a Tipologia, a
 * Confine and a Lunghezza. Tipologia is filled through find, which opens a selection list of
 * type-208 objects and returns the chosen object's Nome, or an empty string when nothing is
 * chosen. Confine reads through getCheckString with the first entry of _ListofConfine as its
 * default, and its editor is ZonaTermicaStringConverter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
namespace selbeZa
{
    public class zenlelixPonteTermico : zenlelixObject
    {
        public zenlelixPonteTermico(zenlelixComponent component) : base(component, 0) { }
        public zenlelixPonteTermico(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixPonteTermico(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init() { base.init(); }
        public override string objectName() { return "PonteTermico"; }
        public override int zenlelixType() { return 528; }
        public override int getIcon(int mode) { return 1133; }
        public override zenlelixCheck getCheck(checkMode mode) { return zenlelixCheck.getTrue(); }
        public double getPsi(int tipo)
        {
            return 0;
        }


        // PROPRIETA'
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        /// <summary>
        /// The find-object editor calls the find override below with "Tipologia" as the variable
        /// name.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tipologia")]
        [Category("A) Generale")]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }
        public static string[] _ListofTipo = { "Lineare", "Puntuale" };
        /// <summary>
        /// Holds the same four entries as the list in zenlelixElementoDisperdente, but as a
        /// separate array, so editing one does not change the other.
        /// </summary>
        public static string[] _ListofConfine = { "Esterno", "Zona non climatizzata", "Terreno", "Interno" };
        [Description("Confine")]
        [Category("A) Generale")]
        [TypeConverter(typeof(ZonaTermicaStringConverter))]
        public string Confine
        {
            // An unset Confine reads as "Esterno", the first list entry.
            get { return getCheckString("Confine", _ListofConfine[0]); }
            set { setVar("Confine", value); }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Lunghezza")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        /// <summary>
        /// Only "Tipologia" opens the list of type-208 objects; any other variable keeps its value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tipologia"))
            {
                zenlelixTipologia item = (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 208, "", true);
                // Returns the chosen object's Nome; cancelling returns an empty string, which
                // clears the field.
                if (!Object.Equals(item, null)) return item.Nome;
                return "";
            }
            return value;
        }

    }
}
