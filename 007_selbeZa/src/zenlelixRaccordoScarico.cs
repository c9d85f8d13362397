/*
 * Describes a drainage fitting (type 456) whose kind is a siphoned box, a 45° branch or a Y
 * branch. init points the inherited type list at the shared static three-name array, and only the
 * bInit constructor called with true runs init. The creation captions from getNewObjectName and
 * getNewObjectList contain the phrases onBeforeGraphCreate looks for in the request query to
 * choose the style. Tipo and Tipologia are hidden from the property list.
 */
using System;
using System.Collections.Generic;

namespace selbeZa

{
    public class zenlelixRaccordoScarico : zenlelixFlowFitting
    {
        public static string[] _ListofTipoScarico = new string[] { "Cassetta sifonata", "Braga 45", "Braga Y" };
        public zenlelixRaccordoScarico(zenlelixComponent component) : base(component)
        {
        }
        public zenlelixRaccordoScarico(zenlelixComponent component, int index) : base(component, index)
        {
        }
        public zenlelixRaccordoScarico(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
           if (bInit) init();
        }

        public override void init()
        {
            base.init();
            _ListofTipo = _ListofTipoScarico;
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "RaccordoScarico";
        }

        public override string objectListName()
        {
            return "RaccordiScarico";
        }

        public override int zenlelixType()
        {
            return 456;
        }

        public override int getIcon(int mode)
        {
            return 1068;
        }

        public void setTipoByTipologia()
        {
            // Matching uses the upper-cased description and stops at the first hit: Braga45 DN100
            // becomes BRAGA45 DN100 and sets Curva 45°. A description with none of the three
            // markers leaves Tipo unchanged.
            string tig_desc = this.getTipologia().Descrizione.ToUpper();
            if (tig_desc.Contains("BRAGA45"))
            {
                this.Tipo = "Curva 45°";
            }
            else if (tig_desc.Contains("BRAGAY"))
            {
                this.Tipo = "Pezzo a T";
            }
            else if (tig_desc.Contains("SIFONATA"))
            {
                this.Tipo = "Cassetta";
            }
        }

        public override string getNewObjectName()
        {
            return "Crea cassetta sifonata";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Crea braga 45", "Crea braga Y" };
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Tipo", "Tipologia" });
            return list.ToArray();
        }

        public override Boolean isRotation(string viewtype)
        {
            // Rotation is allowed only for the pianta view; the comparison is exact and
            // case-sensitive.
            if (viewtype.Equals("pianta")) return true;
            return false;
        }

        public int getTipoDiramazione()
        {
            // 420 is the type number csiDiramazioneScarico returns.
            return 420;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0) ac.columns = "Nome;Tipologia;Tipo;Piano";
            return ac;
        }

        public override void onBeforeGraphCreate(zenlelixObject.zenlelixNewObjectRequest req)
        {
            if (!Equals(req.ac.zenlelixObj, null))
            {
                // An empty query falls back to the siphoned box style. The Contains tests are
                // case-sensitive, so braga y in lower case sets no style.
                if (req.query.Equals("") || req.query.Contains("cassetta sifonata"))
                    req.ac.zenlelixObj.setVar("Stile", "CassettaSifonata");
                else if (req.query.Contains("braga 45"))
                    req.ac.zenlelixObj.setVar("Stile", "braga45");
                else if (req.query.Contains("braga Y"))
                    req.ac.zenlelixObj.setVar("Stile", "bragaY");
            }
        }

    }
}
