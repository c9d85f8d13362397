/*
 * Holds a named distributed load with components Qx and Qy, stored through getVarS, getVarD and
 * setVar, and checked for a unique, non-empty name when inserted. Removing one blanks the
 * TipoCarico field of every AstaStruttura record that names it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace selbeZa
{
    public class csiCaricoAstaStruttura : csiObject
    {
        public csiCaricoAstaStruttura(csiComponent component) : base(component) { }

        public csiCaricoAstaStruttura(csiComponent component, int index) : base(component, index) { init(); }

        public csiCaricoAstaStruttura(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The empty prefix passed to getNextName differs from the C prefix that zenlelixCarico
            // uses.
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "CaricoAstaStruttura";
        }

        public override int csiType()
        {
            return (int)AllType.CaricoAstaStruttura;
        }

        public override int getIcon(int mode)
        {
            return 147;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Insert mode rejects a name already in use for this type; every mode rejects an empty
            // name, and the duplicate test runs first.
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
                return csiCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        public override int onRemoving()
        {
            try
            {
                // Finds AstaStruttura records whose TipoCarico equals this Nome and blanks that
                // field; any exception is swallowed, and 0 is returned whether or not the loop
                // finished.
                csiObject[] objs = component.getObjects((int)AllType.AstaStruttura, "TipoCarico", Nome);
                if (objs != null)
                {
                    foreach (csiObject obj in objs)
                    {
                        obj.setVar("TipoCarico", "");
                    }
                }
            }
            catch { }
            return 0;
        }

        [Description("Nome assegnato al carico")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // Stores without the checkPrimaryKey test used by zenlelixCarico.Nome; uniqueness is
            // enforced only by getCheck on insert.
            set { setVar("Nome", value); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Forza distribuita lungo x")]
        [Category("A) Generale")]
        public double Qx
        {
            get { return getVarD("Qx"); }
            set { setVar("Qx", value); }
        }

        [Description("Forza distribuita lungo y")]
        [Category("A) Generale")]
        public double Qy
        {
            get { return getVarD("Qy"); }
            set { setVar("Qy", value); }
        }
    }
}
