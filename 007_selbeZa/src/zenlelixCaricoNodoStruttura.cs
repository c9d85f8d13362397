using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace selbeZa
{
    /// <summary>
    /// Concentrated node load, identified by Nome. Member-load records refer to it through
    /// TipoCarico.
    /// </summary>
    public class zenlelixCaricoNodoStruttura : zenlelixObject
    {
        public zenlelixCaricoNodoStruttura(zenlelixComponent component) : base(component) { }

        public zenlelixCaricoNodoStruttura(zenlelixComponent component, int index) : base(component, index) { init(); }

        public zenlelixCaricoNodoStruttura(zenlelixComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override string objectName()
        {
            return "CaricoNodoStruttura";
        }

        public override int zenlelixType()
        {
            return (int)AllType.CaricoNodoStruttura;
        }

        public override int getIcon(int mode)
        {
            return 147;
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            if ((mode == checkMode.insert) && (component.getDataCount(zenlelixType(), "Nome", Nome) > 0))
                return zenlelixCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals(""))
                return zenlelixCheck.getFalse("Nome non assegnato");
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// cerca se c'è un carico equivalente alla forza specificata
        /// </summary>
        /// <param name="component"></param>
        /// <param name="Fx"></param>
        /// <param name="Fy"></param>
        /// <returns></returns>
        public static zenlelixCaricoNodoStruttura find(zenlelixComponent component, double Fx, double Fy)
        {
            // Returns the first load whose Fx and Fy match after rounding to two decimals, so
            // 3.141 and 3.138 both match 3.14. Returns null when none matches.
            zenlelixObject[] objs = component.getObjects((int)AllType.CaricoNodoStruttura);
            if (objs != null)
            {
                foreach (zenlelixCaricoNodoStruttura prp in objs)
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
        public static zenlelixCaricoNodoStruttura add(zenlelixComponent component, string Descrizione, double Fx, double Fy)
        {
            zenlelixCaricoNodoStruttura obj = new zenlelixCaricoNodoStruttura(component);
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
                // Unlike the member load, this clears references on AstaStrutturaCarichi records,
                // not on AstaStruttura.
                zenlelixObject[] objs = component.getObjects((int)AllType.AstaStrutturaCarichi, "TipoCarico", Nome);
                if (objs != null)
                {
                    foreach (zenlelixObject obj in objs)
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
            // No key check, and renaming leaves existing TipoCarico references on the old name.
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
