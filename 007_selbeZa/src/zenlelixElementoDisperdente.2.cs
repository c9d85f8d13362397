/*
 * Describes one heat-loss element of a building envelope, stored as object type 509. Componente,
 * Confine and Orientamento are free strings in storage but are edited as drop-downs built from the
 * static lists in this class. ZonaTermicaStringConverter finds those lists by this class's name
 * and the property name. Tipologia is picked through find, which opens a selection list of
 * type-208 objects and returns the chosen Nome. U and SxU are read-only values that are computed
 * on read and also written back with setVarD. The thermal-zone class queries the "SxU" field of
 * type 509 to build its HT.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixElementoDisperdente : zenlelixObject
    {
        public zenlelixElementoDisperdente(zenlelixComponent component) : base(component, 0) { }
        public zenlelixElementoDisperdente(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixElementoDisperdente(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init() { base.init(); }
        public override string objectName() { return "ElementoDisperdente"; }
        public override int zenlelixType() { return 509; }
        public override int getIcon(int mode) { return 1133; }
        public override zenlelixCheck getCheck(checkMode mode) { return zenlelixCheck.getTrue(); }
        public double getSpessore()
        {
            return 0;
        }
        public double getU()
        {
            return 0;
        }


        // PROPRIETA'
        public static string[] _ListofComponente = { "Verticale opaco", "Orizzontale opaco", "Trasparente" };
        /// <summary>
        /// The first entry of each static list is passed to getCheckString as the default.
        /// ZonaTermicaStringConverter reads these arrays directly, so changing an entry changes the
        /// offered choices.
        /// </summary>
        [Description("Componente edilizio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(ZonaTermicaStringConverter))]
        public string Componente
        {
            get { return getCheckString("Componente", _ListofComponente[0]); }
            set { setVar("Componente", value); }
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        /// <summary>
        /// The find-object editor routes the pick through the find override below, keyed on the
        /// variable name "Tipologia".
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tipologia")]
        [Category("A) Generale")]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }
        public static string[] _ListofConfine = { "Esterno", "Zona non climatizzata", "Terreno", "Interno" };
        [Description("Confine")]
        [Category("A) Generale")]
        [TypeConverter(typeof(ZonaTermicaStringConverter))]
        public string Confine
        {
            get { return getCheckString("Confine", _ListofConfine[0]); }
            set { setVar("Confine", value); }
        }
        /// <summary>
        /// The first entry, "(non assegnato)", is the default, so an element with no stored
        /// orientation shows as unassigned rather than as a compass direction.
        /// </summary>
        public static string[] _ListofOrientamento = { "(non assegnato)", "N", "S", "E", "O", "NE", "SO", "NO", "SE" };
        [Description("Orientamento")]
        [Category("A) Generale")]
        [TypeConverter(typeof(ZonaTermicaStringConverter))]
        public string Orientamento
        {
            get { return getCheckString("Orientamento", _ListofOrientamento[0]); }
            set { setVar("Orientamento", value); }
        }
        [Description("Conduttività termica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double U
        {
            // The getter both computes the value from getU and stores it under "U" with setVarD,
            // returning that result; with no setter the grid shows it read-only.
            get { return setVarD("U", getU()); }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set { setVar("Superficie", value); }
        }
        [Description("SxU")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SxU
        {
            // Computed as Superficie times U, for example 12 × 0.3 = 3.6. Reading it also reads U,
            // so both "U" and "SxU" are stored on each read.
            get { return setVarD("SxU", Superficie * U); }
        }
        /// <summary>
        /// Only "Tipologia" opens the selection list; any other variable name gets its current
        /// value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tipologia"))
            {
                // The list shows objects of type 208; the result is cast to zenlelixTipologia, so
                // a selection of another class would throw here.
                zenlelixTipologia item = (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 208, "", true);
                if (!Object.Equals(item, null)) return item.Nome;
                // Cancelling the selection returns an empty string, which clears the Tipologia
                // rather than keeping the old value.
                return "";
            }
            return value;
        }

    }
}
