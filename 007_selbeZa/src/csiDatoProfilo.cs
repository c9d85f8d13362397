/*
 * Defines a profile data object whose fields (Picchetto, Progressiva, Qt, Qp, Tratto, Tipologia,
 * Nota) are kept in the base object's variable store through getVarS, getVarD and setVar, keyed by
 * the property name. setDefault takes a Picchetto name from the owning component. copyFrom builds
 * a follow-on object from an existing one, with a fresh name and a Progressiva advanced by 50. The
 * find override lets Tipologia be picked from a list, and the type reports a fixed icon, a passing
 * check and support for external data.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDatoProfilo : csiObject
    {
        /// <summary>
        /// Passes index 0 and, unlike the other constructors, does not run init.
        /// </summary>
        public csiDatoProfilo(csiComponent component)
            : base(component, 0)
        {
        }

        public csiDatoProfilo(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Runs init only when bInit is true, so a caller can build the object without initialising
        /// it.
        /// </summary>
        public csiDatoProfilo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void setDefault()
        {
            base.setDefault();

            // The name comes from the component for this object's type, with base text Picchetto,
            // rather than being a fixed string.
            Picchetto = component.getNextName(csiType(), "Picchetto", "");
        }

        public override void init()
        {
            base.init();
        }

        #region Proprietà generali
        public override string objectName()
        {
            return "DatoProfilo";
        }

        public override string objectListName()
        {
            return "DatiProfilo";
        }

        public override int csiType()
        {
            return (int)enums.objectType.DatoProfilo;
        }

        public override int getIcon(int mode)
        {
            return 460;
        }

        /// <summary>
        /// Returns a passing check for every mode, so this type adds no validation of its own.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast runs after base.copyFrom and throws InvalidCastException if csiObj is not a
            // csiDatoProfilo.
            csiDatoProfilo p = (csiDatoProfilo)csiObj;
            // Picchetto is not copied: the copy takes a new name from the component, as setDefault
            // does.
            Picchetto = component.getNextName(csiType(), "Picchetto", "");
            // With no objects of this type yet in the component, Progressiva starts at 0;
            // otherwise it is the source's value plus 50, so copying a point at 120 gives 170.
            if (component.getDataCount(csiType()) == 0)
            {
                Progressiva = 0;
            }
            else
            {
                Progressiva = p.Progressiva + 50;
            }
            Qt = p.Qt;
            Qp = p.Qp;
            Tratto = p.Tratto;
            Tipologia = p.Tipologia;
            Nota = p.Nota;
        }
        #endregion

        #region Campi di tipo enum


        #endregion

        #region Campi di tipo stringa
        #endregion

        #region Campi di tipo intero
        #endregion

        #region Campi di tipo reale
        #endregion

        #region Campi di tipo data
        #endregion

        #region Campi di tipo booleano
        #endregion

        #region Interfaccia utente
        /// <summary>
        /// Only Tipologia gets a list selection; for any other varname the incoming value is
        /// returned unchanged.
        /// </summary>
        public override string find(Object sender, string varname, string value)
        {

            if (varname.Equals("Tipologia"))
            {
                csiTipologia dp = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista comuni", 208, "", true);
                // If the list editor returns null, an empty string is returned, which clears
                // Tipologia.
                if (dp != null)
                {
                    return dp.Nome;
                }
                return "";
            }
            return value;
        }
        #endregion

        #region Proprietà speciali
        [Description("Picchetto"),
        Category("A) Generale")]
        public string Picchetto
        {
            get { return getVarS("Picchetto"); }
            set { setVar("Picchetto", value); }
        }

        [SdM(uSdM.m, uSdM.ft),
        Description("Progressiva"),
        Category("A) Generale")]
        public double Progressiva
        {
            // Read as a double through getVarD; the key string must match the one used in setVar.
            get { return getVarD("Progressiva"); }
            set { setVar("Progressiva", value); }
        }

        [SdM(uSdM.m, uSdM.ft),
        DisplayName("Quota terreno"),
        Description("Quota terreno"),
        Category("A) Generale")]
        public double Qt
        {
            get { return getVarD("Qt"); }
            set { setVar("Qt", value); }
        }


        [SdM(uSdM.m, uSdM.ft),
        DisplayName("Quota progetto"),
        Description("Quota progetto"),
        Category("A) Generale")]
        public double Qp
        {
            get { return getVarD("Qp"); }
            set { setVar("Qp", value); }
        }

        [
        Description("Nome da assegnare al nuovo tratto.\nSe il campo è vuoto il tratto continua.\nSe il nome non è assegnato ne viene assegnato uno di default"),
        Category("A) Generale")]
        public string Tratto
        {
            get { return getVarS("Tratto"); }
            set { setVar("Tratto", value); }
        }

        /// <summary>
        /// Attaches edsFindObjectEditor as the property grid's editor for this field.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Description("Tipologia da assegnare ad un nuovo tratto.\nSe il campo è vuoto allora la tipologia non cambia.\nSe la tipologia non esiste viene assegnata quella di default"),
        Category("A) Generale")]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }

        /// <summary>
        /// Browsable(false) hides Nota from the property grid, though copyFrom still copies it.
        /// </summary>
        [Description("Nota"),
        Category("A) Generale"),
        Browsable(false)]
        public string Nota
        {
            get { return getVarS("Nota"); }
            set { setVar("Nota", value); }
        }
        #endregion

    }
}
