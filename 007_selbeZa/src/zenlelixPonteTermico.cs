/*
 * Holds a thermal bridge with a description, a type name picked from type-208 objects, a boundary
 * and a length, each stored as a named variable. Confine carries the ZonaTermicaStringConverter
 * attribute and keeps its own copy of the four boundary values. find handles the Tipologia editor
 * the same way csiElementoDisperdente does.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPonteTermico : csiObject
    {
        // Tabelle di valori
        public static string[] _ListofTipo = new string[] { "Lineare", "Puntuale" };
        /// <summary>
        /// This array has the same four values in the same order as
        /// csiElementoDisperdente._ListofConfine. Its first entry, "Esterno", is what Confine
        /// passes to getCheckString.
        /// </summary>
        public static string[] _ListofConfine = new string[] { "Esterno", "Zona non climatizzata", "Terreno", "Interno" };

        // Proprietà

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Tipologia")]
        [Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Tipologia
        {
            // Holds the Nome of the csiTipologia chosen through find, not a reference to that
            // object, so renaming the object leaves this text unchanged.
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }
        [Description("Confine")]
        [Category("A) Generale")]
        [TypeConverter(typeof(ZonaTermicaStringConverter))]
        public string Confine
        {
            get { return getCheckString("Confine", _ListofConfine[0]); }
            set { setVar("Confine", value); }
        }
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Lunghezza")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        public csiPonteTermico(csiComponent component) : base(component, 0) { }

        public csiPonteTermico(csiComponent component, int index) : base(component, index) { }

        public csiPonteTermico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // init runs only when bInit is true.
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "PonteTermico";
        }

        public override int csiType()
        {
            // 528 identifies this object type to the component.
            return 528;
        }

        public override int getIcon(int mode)
        {
            return 1133;
        }

        // ridefinire questa funzione per indicare che l'oggetto utilizza la ridefinizione della funzione getCheck()
        public override csiCheck getCheck(checkMode mode)
        {
            // Accepts the object in every check mode.
            return csiCheck.getTrue();
        }

        public double getPsi(int tipo)
        {
            return 0;
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tipologia"))
            {
                // Same selector as csiElementoDisperdente: a list of type-208 objects.
                // Cancelling returns "" and clears Tipologia; other variables keep their value.
                csiTipologia tipo = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 208, "", true);
                if (!Object.Equals(tipo, null))
                {
                    return tipo.Nome;
                }
                return "";
            }
            return value;
        }
    }
}
