/*
 * Models a building job that generates and summarises its project work items, which are the
 * type-310 objects whose Link is PROGETTO. The user fills a static table of work names and costs,
 * and generaLavorazioni turns each row into a consecutive dated work item. Each item's length
 * comes from a cost-to-duration function. update then rolls those items back up into Importo,
 * DataInizio and Durata on this job. The Cronoprogramma action prepares schedule object 359/1 for
 * the same PROGETTO items and switches the view to it. Party fields are stored as Nominativo text
 * and looked up in type 100 on read.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Drawing.Design;
using System.Data;
namespace selbeZa
{
    public class zenlelixLavoroEdile : zenlelixObject
    {
        private const string catGenerale = "A) Generale";
        /// <summary>
        /// Shared by every instance. It is created once on the first Genera action, edited through
        /// the data sheet, and read by generaLavorazioni, which assumes it already exists.
        /// </summary>
        public static DataTable _data;
        public zenlelixLavoroEdile(zenlelixComponent component) : base(component,0)
        {
        }

        public zenlelixLavoroEdile(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixLavoroEdile(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
            return "LavoroEdile";
        }

        public override int zenlelixType()
        {
            return 390;
        }      
        
        public override int getIcon(int mode)
        {
            return 1195;
        }
        
        public override bool isSingle()
        {
            return true;
        }

        public override object getObjectByName(string varname, string name)
        {
            if (varname.Equals("Committente") || varname.Equals("ResponsabileLavori") || varname.Equals("Progettista") ||
                varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
            {
                return zenlelixAnagrafica.getAnagraficaByNominativo(this.component, name);
            }
            return base.getObjectByName(varname, name);
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista") || varname.Equals("ResponsabileLavori") || varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
            {
                // Cancelling the selector yields an empty string. Variables other than the five
                // roles are returned as typed.
                zenlelixAnagrafica obj = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100, "", true, component.getCmpArchivio("anagrafica"));
                if (!ReferenceEquals(obj, null))
                {
                    return obj.Nominativo;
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

        public override void setPrintObjectOption(int mode, zenlelixPrintDocument print)
        {
            // Whatever the mode, printing restricts type-310 objects to the project work items.
            print.addFilter(310, "Link='PROGETTO'");
        }
        /// <summary>
        /// Titles are the dictionary keys, and ExecuteAction maps an action number back to a title
        /// through getCommandKey, so renaming a title here requires changing the string tests
        /// there. The cmd numbers follow insertion order (1 for Aggiorna, 2 for Cronoprogramma, 4
        /// for Genera lavorazioni), except the man-day command, which is fixed at 6 and targets
        /// object 3185/1.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> lst = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd = null;
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = lst.Count+1;
            cmd.bSend2obj = true;
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmd.bDataEditView = true;
            lst.Add(cmd.title, cmd);
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = lst.Count+1;
            cmd.bSend2obj = true;
            cmd.ot_type = 359;
            cmd.objID = 1;
            cmd.icon = 1318;
            cmd.title = "Cronoprogramma";
            cmd.bDataEditView = true;
            lst.Add(cmd.title, cmd);
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3185;
            cmd.objID = 1;
            cmd.title = "Calcolo uomini-giorno";
            cmd.icon = 452;
            cmd.bDataEditView = true;
            lst.Add(cmd.title, cmd);
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = lst.Count+1;
            cmd.bDataEditView = true;
            cmd.bSend2obj = true;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.icon = 345;
            cmd.title = "Genera lavorazioni";
            lst.Add(cmd.title, cmd);
            return lst;
        }

        public override bool ExecuteAction(System.Object sender, int action, int param1, int param2, string param3)
        {
            // Genera and Aggiorna are matched by prefix; Cronoprogramma is matched by the exact
            // title.
            string cmd = component.getCommandKey(getCommands(),action);
            if (cmd.StartsWith("Genera"))
            {
                // The table is created only once, so rows entered earlier stay in it for later
                // runs and for other instances.
                if (ReferenceEquals(_data, null))
                {
                    _data = createData();
                }
                zenlelixActionCommand.ShowDataSheet(component,this, "Lavorazioni", _data);
                // Generation is optional: answering no keeps the edited table and leaves existing
                // work items untouched.
                if (zenlelixActionCommand.ShowQueryYesNo(component,this,"Vuoi generare le lavorazioni in automatico"))
                {
                    generaLavorazioni();
                }

                return true;
            }
            else
            if (cmd.StartsWith("Aggiorna"))
            {
                // This branch does not return, so after the totals are recomputed control still
                // reaches the base ExecuteAction call at the end.
                update();

            }
            else
            if (cmd.Equals("Cronoprogramma"))
            {
                // The static object type on the schedule class is set to 310 before the schedule
                // object is fetched and its init methods run.
                zenlelixCronoprogramma.ot_type = 310;
                zenlelixCronoprogramma crono = (zenlelixCronoprogramma)component.getObject(359,1);
                if (crono != null)
                {
                    crono.Titolo = "LAVORAZIONI DI PROGETTO";
                    crono.Link = "PROGETTO";
                    crono.initDate();
                    crono.initL();
                    crono.initH();
                    crono.inith();
                    // A separate command numbered 6 and targeting schedule 359/1 is passed to
                    // switchCommand. When the schedule object is missing nothing is switched, but
                    // the action still reports that it was handled.
                    zenlelixActionCommand cmdp = new zenlelixActionCommand(component, this);
                    cmdp.cmd = 6;
                    cmdp.ot_type = 359;
                    cmdp.objID = 1;
                    cmdp.title = "Cronoprogramma";
                    component.switchCommand(cmdp);
                }
                return true;
            }

            
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Rolls the project work items up into this job: the earliest DataInizio, the latest
        /// DataFine and the sum of Costo. Durata counts calendar days between those dates, weekends
        /// included, so items spanning the 1st to the 11th of a month give 10. With no project
        /// items nothing is changed.
        /// </summary>
        public void update()
        {
            zenlelixObject[] childs = component.getObjects(310,"Link","PROGETTO");
            if (!ReferenceEquals(childs, null) && childs.Length>0)
            {
                // The first item seeds both date bounds. The loop visits it again, but costo
                // starts at zero, so each cost is added exactly once.
                var lavorazione = (zenlelixLavorazione)childs[0];
                DateTime dtstart = lavorazione.DataInizio;
                DateTime dtend = lavorazione.DataFine;
                double costo = 0;
                foreach(zenlelixLavorazione lav in childs)
                {
                    lavorazione = (zenlelixLavorazione)lav;
                    if (lavorazione.DataInizio < dtstart)
                    {
                        dtstart = lavorazione.DataInizio;
                    }
                    if (lavorazione.DataFine > dtend)
                    {
                        dtend = lavorazione.DataFine;
                    }
                    costo = costo + lavorazione.Costo;
                }
                this.Importo = costo;
                this.DataInizio = dtstart;
                this.Durata = (dtend - dtstart).Days;
                refresh();
            }
        }

        /// <summary>
        /// Builds an empty two-column table. Columns created without a type hold strings, which is
        /// why generaLavorazioni casts the cells and converts Costo.
        /// </summary>
        public static DataTable createData()
        {
            DataTable dt = new DataTable();
            dt.TableName = "Genera";
            dt.Columns.Clear();
            dt.Columns.Add(new DataColumn("Lavorazione")); 
            dt.Columns.Add(new DataColumn("Costo"));
            return dt;
            
        }

        /// <summary>
        /// Returns the duration in working days for a cost. The man-day calculator 3185/1 decides
        /// when it exists; otherwise the rate is 500 of cost per day, so 2500 gives 5.
        /// </summary>
        private double funcDurata(double costo)
        {
            var cum = (zenlelixCalcUominiGiorno)component.getObject(3185, 1);
            if (cum == null)
            {
                return costo / 500;
            }
            else
            {
                return cum.calcDurata(costo);
            }

        }
        /// <summary>
        /// Replaces every project work item with one item per row of _data, laid end to end from
        /// this job's DataInizio. _data must already exist, which ExecuteAction ensures before
        /// calling this.
        /// </summary>
        public void generaLavorazioni()
        {
            // The duration function is kept in a static field, so the job that generated last
            // decides it for every later use of that field.
            zenlelixWp.fDurata = funcDurata;
            DateTime dtStart = this.DataInizio;
            // Existing project items are removed first, so rerunning rebuilds the list rather than
            // appending to it.
            component.clearData(310, "LINK", "PROGETTO");
            DateTime end;
            for (int i =1;i<= _data.Rows.Count; i++)
            {
                var dr = _data.Rows[i-1];
                string lav = (string)dr[0];
                double costo = Convert.ToDouble((string)dr[1]);
                // Rounded to whole days: 2.4 becomes 2, 2.6 becomes 3, and 2.5 becomes 2 under the
                // default to-even rounding.
                int durata = (int)Math.Round(zenlelixWp.fDurata(costo));
                end = dtStart;
                // The start day counts as day 1, and after it only Monday to Friday advance the
                // count, so end lands on the durata-th working day. Starting on a Friday with
                // durata 3, Saturday and Sunday are skipped, Monday is day 2 and Tuesday is day 3.
                // A durata of 1 or less leaves end equal to the start.
                int j = 1;
                while (j < durata)
                {
                    end = end.AddDays(1);
                    if (end.DayOfWeek != DayOfWeek.Saturday && end.DayOfWeek != DayOfWeek.Sunday)
                    {
                        j++;
                    }
                }
                // Items are coded 1, 2, 3 and so on, in row order.
                campusCore.zenlelixLavorazione.add(component, i.ToString(), lav, "Lavori di " + lav, dtStart, end, costo);
                // The next item starts on the following calendar day, which can fall on a weekend.
                dtStart = end.AddDays(1);
            }
        }
        [Description("Titolo")]
        [Category(catGenerale)]
        public string Titolo
        {
            get { return getVarS("Titolo");  }
            set { setVar("Titolo", value); }
        }


        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        [DisplayName("Data di inizio")]
        [Description("Data di inizio")]
        [Category(catGenerale)]
        public DateTime DataInizio
        {
            get { return getVarDateTime("DataInizio"); }
            set { setVar("DataInizio", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Committente")]
        [Category(catGenerale)]
        public zenlelixAnagrafica Committente
        {
            get { return (zenlelixAnagrafica)component.getObject(100,"Nominativo",getVarS("Committente")); }
            set { setVar("Committente", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Responsabile dei lavori")]
        [Description("Responsabile dei lavori")]
        [Category(catGenerale)]
        public zenlelixAnagrafica ResponsabileLavori
        {
            get { return (zenlelixAnagrafica)component.getObject(100, "Nominativo", getVarS("ResponsabileLavori")); }
            set { setVar("ResponsabileLavori", value); }
        }
        /// <summary>
        /// Written by update as the sum of the project items' costs.
        /// </summary>
        [Description("Importo lavori")]
        [Category(catGenerale)]
        public double Importo
        {
            get { return getVarD("Importo"); }
            set { setVar("Importo", value); }
        }
        
        [DisplayName("Durata dei lavori")]
        [Description("Durata dei lavori in giorni")]
        [Category(catGenerale)]
        public int Durata
        {
            // Written by update as the number of calendar days from the first start to the last
            // end.
            get { return getVarI("Durata"); }
            set { setVar("Durata", value); }
        }
        
        [DisplayName("Uomini-giorno")]
        [Description("Uomini giorno")]
        [Category(catGenerale)]
        public int UG
        {
            get { return getVarI("UG"); }
            set { setVar("UG", value); }
        }
    }
    
}
