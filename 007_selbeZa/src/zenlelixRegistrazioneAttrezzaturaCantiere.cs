/*
 * Records the use of a piece of equipment (type 318) on the site for a given date, with quantity,
 * unit cost, and an optional supplier and work item. The unit cost is filled in several ways: from
 * the equipment's tipologia when the equipment code changes, from the equipment record through the
 * calc editor or setData, or directly by add. After an insert outside loading, the entry is sent
 * as a one-item daily report to zenlelixCantiere.setWbsResourceFromRapporto. The static getCosti
 * sums CostoTot per day offset for reporting, optionally as a running total. Udm and CostoTot are
 * derived on every read and written back to the record.
 */
using System.ComponentModel;
using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Drawing.Design;
using campusCore;
using System.Linq;

namespace selbeZa
{
    public class zenlelixRegistrazioneAttrezzaturaCantiere: zenlelixObject
    {
        public zenlelixRegistrazioneAttrezzaturaCantiere(zenlelixComponent component) : base(component,0)
        {
        }

        public zenlelixRegistrazioneAttrezzaturaCantiere(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixRegistrazioneAttrezzaturaCantiere(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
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
            return "RegistrazioneAttrezzaturaCantiere";
        }

        public override int zenlelixType()
        {
            return 367;
        }      
        
        public override int getIcon(int mode)
        {
            return 478;
        }
        
        public override zenlelixCheck getCheck(checkMode mode)
        {
            
            // Insertion requires an equipment code; every other mode passes.
            if (mode == checkMode.insert && Attrezzatura.Equals(""))
                return zenlelixCheck.getFalse("Attrezzatura non assegnata");
            else
                return zenlelixCheck.getTrue();
        }
        public override string find(object sender, string varname, string value)
        {
            // Cancelling any of these selectors returns an empty string, not the previous value.
            if (varname.Equals("Attrezzatura"))
            {
                zenlelixAttrezzatura obj = (zenlelixAttrezzatura)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 318, "", true);
                if (!ReferenceEquals(obj, null))
                {
                    return obj.Codice;
                }
                else
                {
                    return "";
                }
            }
            else
            if (varname.Equals("Lavorazione"))
            {
                // Project items are listed when any exist; otherwise site items are listed.
                string filter = "Link='CANTIERE'";
                if (component.getDataCount(310, "Link", "PROGETTO") > 0)
                {
                    filter = "Link='PROGETTO'";
                }
                zenlelixLavorazione obj = (zenlelixLavorazione)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 310, filter,true);
                if (!ReferenceEquals(obj, null))
                {
                    return obj.Codice;
                }
                else
                {
                    return "";
                }
            }

            else
            if (varname.Equals("Fornitore"))
            {
                zenlelixFornitore obj = (zenlelixFornitore)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 398, "", true);
                if (!ReferenceEquals(obj, null))
                {
                    return obj.Codice;
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Serves the calc editor on Costo: it suggests the equipment's own cost, and keeps the
        /// current value when no equipment is set or found.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Costo"))
            {
                zenlelixAttrezzatura attr = getAttrezzatura(this.Attrezzatura);
                if (!ReferenceEquals(attr, null))
                {
                    return attr.Costo;
                }
                else
                {
                    return value;
                }
            }
            else
            {
                return value;
            }
        }
        /// <summary>
        /// Expects a date, an equipment code and a quantity. Returns false for another count or an
        /// unknown code, after Data has already been set. The quantity is parsed through the
        /// component's converter.
        /// </summary>
        public override bool setData(string[] parameters)
        {
            if (parameters.Length == 3)
            {
                this.Data = Convert.ToDateTime(parameters[0]);
                zenlelixAttrezzatura attr = getAttrezzatura(parameters[1]);
                if (!ReferenceEquals(attr, null))
                {
                    // Costo is assigned before Attrezzatura. When the code changes and a tipologia
                    // is found, the Attrezzatura setter then replaces this value with the
                    // tipologia cost.
                    this.Costo = attr.Costo;
                    this.Attrezzatura = attr.Codice;

                }
                else
                {
                    return false;
                }
                this.Qta = component.convertToDouble(parameters[2]);
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Empty text and "0" both mean no equipment and return null without a lookup.
        /// </summary>
        public zenlelixAttrezzatura getAttrezzatura(string Nome)
        {
            if (Nome.Equals("") || Nome.Equals("0"))
                return null;

            return (zenlelixAttrezzatura)component.getObject(318, "Codice", Nome);
        }

        /// <summary>
        /// Returns null when no equipment matches; otherwise returns the Attrezzature type entry
        /// named by its Classificazione.
        /// </summary>
        public zenlelixTipo getTipo()
        {
            zenlelixAttrezzatura attrezzatura = getAttrezzatura(Attrezzatura);
            if (ReferenceEquals(attrezzatura, null))
            {
                return null;
            }
            else
            {
                return component.getTipo("Attrezzature", attrezzatura.Classificazione);
            }
        }

        /// <summary>
        /// Same grouping as for worker hours, but using CostoTot (Costo × Qta) for each record.
        /// Returns null when there are no records. Otherwise it returns one entry per distinct day
        /// offset from start, in first-seen order, with running totals when bProgressivo is set.
        /// </summary>
        public static (int, double)[] getCosti(zenlelixComponent component, bool bProgressivo, DateTime start)
        {
            zenlelixObject[] objs = component.getObjects(367);
            if (ReferenceEquals(objs, null) || objs.Length == 0)
            {
                return null;
            }
            (int gg, double cost)[] listC = new (int gg, double cost)[objs.Length];

            double costo = 0;
            for (int i = 1; i <= objs.Length; i++)
            {
                zenlelixRegistrazioneAttrezzaturaCantiere reg = (zenlelixRegistrazioneAttrezzaturaCantiere)objs[i - 1];
                listC[i - 1].gg = (reg.Data - start).Days;
                costo = reg.CostoTot;
                listC[i - 1].cost = costo;
            }

            (int gg, double cost)[] listD = listC.Select(x => (x.gg, 0d)).Distinct().ToArray();
            // Each slot receives the sum of all record costs that share its day offset.
            for (int i = 1; i <= listD.Length; i++)
            {
                double cst = 0;
                for (int j = 1; j <= listC.Length; j++)
                {
                    if (listC[j - 1].gg == listD[i - 1].gg)
                    {
                        cst = cst + listC[j - 1].cost;
                    }
                }
                listD[i - 1].cost = cst;

            }
            if (bProgressivo)
            {
                // Runs from the end, so each slot adds the original daily sums before it; for
                // example 10, 20, 5 become 10, 30, 35.
                for (int i = listD.Length; i > 1; i--)
                {
                    for (int j = 1; j < i; j++)
                    {
                        listD[i - 1].cost = listD[i - 1].cost + listD[j - 1].cost;
                    }
                }
            }
            return listD;
        }

        /// <summary>
        /// Outside loading, an empty work item is given the placeholder text, and the quantity is
        /// reported under that item for the record's date.
        /// </summary>
        public override void onAfterInsert(string mode)
        {
            if (!mode.Equals("loading"))
            {
                if (this.Lavorazione.Equals(""))
                {
                    Lavorazione = "(non assegnato)";
                }
                Cantiere.Rapporto rapporto = new Cantiere.Rapporto();
                rapporto.Data = Data;
                Cantiere.Attrezzatura attr = new Cantiere.Attrezzatura(Attrezzatura, Qta,Lavorazione);
                rapporto.attrezzature.Add(attr);
                zenlelixCantiere.setWbsResourceFromRapporto(component, rapporto);
            }

        }

        /// <summary>
        /// Attrezzatura is assigned before Costo, so any tipologia cost applied by its setter is
        /// then replaced by the costo argument.
        /// </summary>
        public static zenlelixRegistrazioneAttrezzaturaCantiere add(zenlelixComponent component, DateTime data, string Codice, double qta, double costo)
        {
            zenlelixRegistrazioneAttrezzaturaCantiere wbsResource = new zenlelixRegistrazioneAttrezzaturaCantiere(component, 0);
            wbsResource.createDataRow();
            wbsResource.setDefault();
            wbsResource.Data = data;
            wbsResource.Attrezzatura = Codice;
            wbsResource.Qta = qta;
            wbsResource.Costo = costo;
            component.addNewObject(wbsResource);

            return wbsResource;
        }

        [Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category(catGenerale)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Attrezzatura")]
        [Category(catGenerale)]
        public string Attrezzatura
        {
            get { return getVarS("Attrezzatura"); }
            // The previous code is read before storing, so the tipologia cost is applied only when
            // the code actually changes. Setting the same code again keeps a manually edited
            // Costo.
            set { string tmp = getVarS("Attrezzatura"); 
                  setVar("Attrezzatura", value);
                  if (!value.Equals(tmp))
                    {
                        zenlelixTipologia tip = getTipologia();
                        if (!ReferenceEquals(tip, null))
                        { 
                            Costo = tip.Costo;
                        }
                  }
                }
        }

        [Description("Unità di misura")]
        [Category(catGenerale)]
        public string Udm
        {
            // Taken from the equipment record on every read and stored with setVarS; the result is
            // empty when no equipment is set or found.
            get
            {
                zenlelixAttrezzatura attr = getAttrezzatura(Attrezzatura);
                if (!ReferenceEquals(attr, null))
                {
                    return this.setVarS("Udm", attr.Udm);
                }
                else
                {
                    return this.setVarS("Udm", "");
                }
            }
        }

        [Description("Quantità utilizzata")]
        [Category(catGenerale)]
        public double Qta
        {
            get { return getVarD("Qta"); }
            set { setVar("Qta", value); }
        }
        
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [Description("Costo applicato per la quantità utilizzata")]
        [Category(catGenerale)]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }
        
        [DisplayName("Costo totale")]
        [Description("Costo totale")]
        [Category(catGenerale)]
        public double CostoTot
        {
            // Recomputed and stored on each read; for example, Costo 15 and Qta 4 give 60.
            get { return this.setVarD("CostoTot", Costo * Qta); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Lavorazione")]
        [Category(catGenerale)]
        public string Lavorazione
        {
            get { return getVarS("Lavorazione"); }
            set { setVar("Lavorazione", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Fornitore")]
        [Category(catGenerale)]
        public string Fornitore
        {
            get { return getVarS("Fornitore"); }
            set { setVar("Fornitore", value); }
        }
    }

}
