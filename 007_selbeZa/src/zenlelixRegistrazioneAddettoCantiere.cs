/*
 * Records one worker's hours on the site for a given date: ordinary, overtime and absence hours,
 * with unit costs copied from the worker record (type 363) when the worker is picked. After an
 * insert outside loading, the entry is forwarded as a one-worker daily report to
 * zenlelixCantiere.setWbsResourceFromRapporto, carrying the ordinary hours and the chosen work
 * item. The static getCosti groups all such records by day offset from a start date and sums their
 * costs, optionally as a running total. Records are created in code with add, or from three text
 * parameters with setData.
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
    public class zenlelixRegistrazioneAddettoCantiere: zenlelixObject
    {
        public zenlelixRegistrazioneAddettoCantiere(zenlelixComponent component) : base(component,0)
        {
        }

        public zenlelixRegistrazioneAddettoCantiere(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixRegistrazioneAddettoCantiere(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        public override void setDefault()
        {
            base.setDefault();
            // New records default to 8 ordinary hours. add overwrites this because it assigns its
            // hours after calling setDefault.
            hOrd = 8;
        }
        
        public override void init()
        {
            base.init();
        }
        
        public override string objectName()
        {
            return "RegistrazioneAddettoCantiere";
        }

        public override int zenlelixType()
        {
            return 365;
        }      
        
        public override int getIcon(int mode)
        {
            return 478;
        }
        
        public override zenlelixCheck getCheck(checkMode mode)
        {
            
            // Only insertion is blocked when no worker is set; every other check mode passes.
            if (mode == checkMode.insert && Addetto.Equals(""))
                return zenlelixCheck.getFalse("Addetto non assegnato");
            else
                return zenlelixCheck.getTrue();
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Addetto"))
            {
                // Picking a worker also copies its ordinary and overtime unit costs onto this
                // record before the code is returned. Cancelling keeps both the previous value and
                // the previous costs.
                zenlelixAddetto obj = (zenlelixAddetto)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 363,"",true);
                if (!ReferenceEquals(obj, null))
                {
                    this.cOrd = obj.CostoOrd;
                    this.cStr = obj.CostoStr;
                    return obj.Codice;
                }
                else
                {
                    return (string)value;
                }
            }
            else
            if (varname.Equals("Lavorazione"))
            {
                // Work items come from the project list when any type-310 item has Link PROGETTO;
                // otherwise they come from the site list.
                string filter = "Link='CANTIERE'";
                if (component.getDataCount(310,"Link","PROGETTO")>0)
                {
                    filter = "Link='PROGETTO'";
                }
                zenlelixActivity obj = (zenlelixActivity)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 310, filter, true);
                if (!ReferenceEquals(obj, null))
                {
                    return obj.Codice;
                }
                else
                {
                    return (string)value;
                }
            }
            else
            {
                return (string)value;
            }
        }


        /// <summary>
        /// createDataRow runs before setDefault and before the setters, which store their values
        /// through setVar. addNewObject comes last, after every field is filled. The cOrd and cStr
        /// arguments are stored as given, not read from the worker record.
        /// </summary>
        public static zenlelixRegistrazioneAddettoCantiere add(zenlelixComponent component, DateTime data, string Codice, double hOrd, double cOrd, double hStr, double cStr, double hAss)
        {          

            zenlelixRegistrazioneAddettoCantiere wbsResource = new zenlelixRegistrazioneAddettoCantiere(component,0);
            wbsResource.createDataRow();
            wbsResource.setDefault();
            wbsResource.Data = data;
            wbsResource.Addetto = Codice;
            wbsResource.hOrd = hOrd;
            wbsResource.cOrd = cOrd;
            wbsResource.hStr = hStr;
            wbsResource.cStr = cStr;
            wbsResource.hAss = hAss;
            component.addNewObject(wbsResource);
            
            return wbsResource;
        }
        /// <summary>
        /// Skipped when mode is loading. An empty work item is replaced with the placeholder text
        /// before the report is built. Only the ordinary hours are passed; overtime and absence
        /// hours are not part of the report.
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
                Cantiere.Addetto addetto = new Cantiere.Addetto(Addetto, hOrd, Lavorazione);
                rapporto.addetti.Add(addetto);
                zenlelixCantiere.setWbsResourceFromRapporto(component, rapporto);
            }

        }
        public zenlelixAddetto getAddetto(string Nome)
        {
            return (zenlelixAddetto)component.getObject(363, "Codice", Nome);

        }

        /// <summary>
        /// Expects a date, a worker code and hours, in that order. Returns false for any other
        /// count or when no worker has that code, and by then Data has already been overwritten.
        /// Hours go through Convert.ToInt16, so they must be whole-number text: 8 works, while 7.5
        /// throws.
        /// </summary>
        public override bool setData(string[] parameters)
        {
            if (parameters.Length == 3)
            {
                this.Data = Convert.ToDateTime(parameters[0]);
                zenlelixAddetto addetto = getAddetto(parameters[1]);
                if (!ReferenceEquals(addetto, null))
                {
                    this.cOrd = addetto.CostoOrd;
                    this.cStr = addetto.CostoStr;
                    this.Addetto = addetto.Codice;

                }
                else
                {
                    return false;
                }
                this.hOrd = Convert.ToInt16(parameters[2]);
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Absence hours do not enter the cost: 8 h at 20 plus 2 h at 30 gives 220.
        /// </summary>
        public double getCosto()
        {
            return this.hOrd * this.cOrd + this.hStr * this.cStr;
        }
        
        /// <summary>
        /// Returns null when there are no records. Otherwise it returns one entry per distinct day
        /// offset from start, in the order each offset first appears (not sorted), with all costs
        /// for that day summed. For example, offsets and costs (0,100), (2,50), (0,30) give
        /// (0,130), (2,50), and with bProgressivo the result becomes (0,130), (2,180).
        /// </summary>
        public static (int,double)[] getCosti(zenlelixComponent component, bool bProgressivo, DateTime start)
        {
            zenlelixObject[] objs = component.getObjects(365);
            if (ReferenceEquals(objs, null) || objs.Length==0)
            {
                return null;
            }
            (int gg, double cost)[] listC = new (int gg, double cost)[objs.Length];
            
            double costo=0;
            for (int i = 1; i <= objs.Length; i++)
            {
                zenlelixRegistrazioneAddettoCantiere reg = (zenlelixRegistrazioneAddettoCantiere)objs[i-1];
                // Offsets are whole days truncated by TimeSpan.Days, and they are negative for
                // dates before start.
                listC[i - 1].gg = (reg.Data - start).Days;
                costo = reg.getCosto();
                listC[i-1].cost =  costo;
            }

            (int gg, double cost)[] listD = listC.Select(x => (x.gg, 0d)).Distinct().ToArray();
            // Distinct runs on (gg, 0) pairs, so listD holds one slot per offset. This loop fills
            // each slot with the sum of all matching costs.
            for (int i=1;i<=listD.Length;i++)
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
                // Walks from the last slot downward, so each slot adds only earlier slots that
                // have not been modified yet. This turns the daily sums into a running total in
                // listD order.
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

        [Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category(catGenerale)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Addetto")]
        [Category(catGenerale)]
        public string Addetto
        {
            get { return getVarS("Addetto"); }
            set { setVar("Addetto", value); }
        }
        
        [DisplayName("Ore ordinarie")]
        [Description("Numero di ore ordinarie")]
        [Category(catGenerale)]
        public double hOrd 
        {
            get { return getVarD("hOrd"); }
            set { setVar("hOrd", value);  }
        }

        [DisplayName("costo unitario ore ordinarie")]
        [Description("Costo unitario")]
        [Category(catGenerale)]
        public double cOrd
        {
            get { return getVarD("cOrd"); }
            set { setVar("cOrd", value); }
        }
        
        [DisplayName("Ore di assenza")]
        [Description("Numero di ore di assenza")]
        [Category(catGenerale)]
        public double hAss
        {
            get { return getVarD("hAss"); }
            set { setVar("hAss", value); }
        }

        [DisplayName("Ore straordinarie")]
        [Description("Numero di ore di straordinario")]
        [Category(catGenerale)]
        public double hStr
        {
            get { return getVarD("hStr"); }
            set { setVar("hStr", value); }
        }

        [DisplayName("costo unitario ore straordinarie")]
        [Description("Costo unitario")]
        [Category(catGenerale)]
        public double cStr
        {
            get { return getVarD("cStr"); }
            set { setVar("cStr", value); }
        }

        [DisplayName("costo totale ore ordinarie")]
        [Description("Costo unitario")]
        [Category(catGenerale)]
        public double costoOrd
        {
            // Recomputed on every read and stored through setVarD, whose return value is what the
            // getter gives back.
            get { double result = this.hOrd * this.cOrd; return this.setVarD("costoOrd", result); }
        }

        [DisplayName("costo totale ore straordinarie")]
        [Description("Costo unitario")]
        [Category(catGenerale)]
        public double costoStr
        {
            get { double result = this.hStr * this.cStr; return this.setVarD("costoStr", result); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Lavorazione")]
        [Category(catGenerale)]
        public string Lavorazione
        {
            get { return getVarS("Lavorazione"); }
            set { setVar("Lavorazione", value); }
        }
        /// <summary>
        /// Adds no actions of its own; the result is exactly the base class's result.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender,action, param1, param2, param3))
            {
                return true;
            }
            return false;
        }
    }
    
}
