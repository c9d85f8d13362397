/*
 * Holds a named concentrated load with components Fx and Fy, stored through getVarS, getVarD and
 * setVar; getCheck rejects an empty name, and on insert a name already in use. find returns an
 * existing load whose components match given values to two decimals, and add creates and registers
 * a new one. Removing a load blanks the TipoCarico field of the AstaStrutturaCarichi records that
 * name it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace selbeZa
{
    public class csiCaricoNodoStruttura : csiObject
    {
        public csiCaricoNodoStruttura(csiComponent component) : base(component) { }

        public csiCaricoNodoStruttura(csiComponent component, int index) : base(component, index) { init(); }

        public csiCaricoNodoStruttura(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // An empty prefix is passed to getNextName for the generated name.
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "CaricoNodoStruttura";
        }

        public override int csiType()
        {
            return (int)AllType.CaricoNodoStruttura;
        }

        public override int getIcon(int mode)
        {
            return 147;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
                return csiCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// cerca se c'è un carico equivalente alla forza specificata
        /// </summary>
        /// <param name="component"></param>
        /// <param name="Fx"></param>
        /// <param name="Fy"></param>
        /// <returns></returns>
        public static csiCaricoNodoStruttura find(csiComponent component, double Fx, double Fy)
        {
            // Returns the first match in the order getObjects gives, or null when nothing matches
            // or there are no records. Both sides are rounded to two decimals before comparing: a
            // stored Fx of 10.004 matches a requested 10.0, but 10.006 rounds to 10.01 and does
            // not.
            csiObject[] objs = component.getObjects((int)AllType.CaricoNodoStruttura);
            if (objs != null)
            {
                foreach (csiCaricoNodoStruttura prp in objs)
                {
                    if ((Math.Round(prp.Fx,2) == Math.Round(Fx,2)) && (Math.Round(prp.Fy,2) == Math.Round(Fy,2)) ) return prp;
                }
            }
            return null;
        }

        /// <summary>
        /// aggiunge un nuovo carico
        /// </summary>
        /// <param name="component"></param>
        /// <param name="Descrizione"></param>
        /// <param name="Fx"></param>
        /// <param name="Fy"></param>
        /// <returns></returns>
        public static csiCaricoNodoStruttura add(csiComponent component, string Descrizione, double Fx, double Fy)
        {
            // add does not call find, so components equal to an existing load's produce a second
            // record with a new name.
            csiCaricoNodoStruttura obj = new csiCaricoNodoStruttura(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Descrizione = Descrizione;
            obj.Fx = Fx;
            obj.Fy = Fy;
            component.addNewObject(obj);
            return obj;
        }

        public override int onRemoving()
        {
            try
            {
                // Clears references in AstaStrutturaCarichi records, while the rod load clears
                // AstaStruttura records; any exception is ignored, and 0 is returned in every
                // case.
                csiObject[] objs = component.getObjects((int)AllType.AstaStrutturaCarichi, "TipoCarico", Nome);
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
            // Stores without a key check; uniqueness depends on getCheck at insert time.
            set { setVar("Nome", value); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Forza concentrata lungo x")]
        [Category("A) Generale")]
        public double Fx
        {
            get { return getVarD("Fx"); }
            set { setVar("Fx", value); }
        }

        [Description("Forza concentrata lungo y")]
        [Category("A) Generale")]
        public double Fy
        {
            get { return getVarD("Fy"); }
            set { setVar("Fy", value); }
        }
    }
}
