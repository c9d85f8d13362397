/*
 * Records a quantity of material used on a site, with its date, unit cost, work item, supplier and
 * reference. Unit, description and total cost are derived from the catalogue material looked up by
 * code. Entries come from the static add, from setData with a date;code;quantity array, or from
 * editing, where find supplies list pickers and calc proposes the cost. After an insert outside
 * loading, the entry goes to zenlelixCantiere.setWbsResourceFromRapporto as a one-line report. The
 * static getCosti turns every object of this type into per-day cost totals, which can optionally
 * be cumulative.
 */
using Google.Maps;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace selbeZa
{
    public class zenlelixRegistrazioneMaterialeCantiere : zenlelixObject
    {
        public zenlelixRegistrazioneMaterialeCantiere(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixRegistrazioneMaterialeCantiere(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixRegistrazioneMaterialeCantiere(zenlelixComponent component, int index,  bool bInit) : base(component, index)
        {
	        if(bInit) {init(); }
        }

        // init
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName(){ return "RegistrazioneMaterialeCantiere";}
        public override int zenlelixType(){ return 366;}
        public override int getIcon(int mode) { return 478; }

        /// <summary>
        /// Only inserts are checked, and only for a material code, so quantity and cost may be
        /// zero.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (this.Materiale.Equals(""))
                {
                    return(zenlelixCheck.getFalse("Materiale non assegnato"));
                }
            }
            return (zenlelixCheck.getTrue());
        }

        /// <summary>
        /// Each picker branch returns the chosen object's Codice. A cancelled Materiale,
        /// Lavorazione or Fornitore picker returns an empty string, and an unknown varname gets
        /// value back.
        /// </summary>
        public override string find(Object sender, string varname, string value)
        {
            if (varname.Equals("Materiale") == true)
            {
                zenlelixMateriale m = (zenlelixMateriale)zenlelixActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", 227, "", true);
                if (!object.Equals(m, null))
                {
                    return(m.Codice);
                }
                return ("");
            }
            else if (varname.Equals("Lavorazione") == true)
                {
                    string where = "Link='CANTIERE'";
                    if (component.getDataCount(310, "Link", "PROGETTO")>0)
                    {
                        where = "Link='PROGETTO'";
                    }
                    zenlelixActivity m = (zenlelixActivity)zenlelixActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", 310, where, true);
                    if (!object.Equals(m, null))
                    {
                        return (m.Codice);
                    }
                    return ("");
                }
            else if (varname.Equals("Fornitore") == true)
                {
                    zenlelixFornitore f = (zenlelixFornitore)zenlelixActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", 398, "", true);
                    if (!object.Equals(f, null))
                    {
                        return (f.Codice);
                    }
                    return ("");
                }
            return (value);
        }
        /// <summary>
        /// For Costo, proposes the unit cost of the current material. If the code is empty, "0" or
        /// not found, the incoming value is kept, and every other varname passes through unchanged.
        /// </summary>
        public override double calc(Object sender, string varname, double value)
        {
            if (varname.Equals("Costo") == true)
            {
                zenlelixMateriale a = getMateriale(this.Materiale);
                if (!object.Equals(a, null))
                {
                    return (a.Costo);
                }
                return (value);
            }
            return (value);
        }

        /// <summary>
        /// Treats "" and "0" as no material and returns null without a lookup. Otherwise it returns
        /// the type-227 object whose Codice equals Name, as getObject reports it.
        /// </summary>
        public zenlelixMateriale getMateriale(string Name)
        {
            if (Name.Equals("") || Name.Equals("0")) {return(null);}
            return((zenlelixMateriale)component.getObject(227, "Codice", Name));
        }
        public zenlelixVoceElencoPrezzi getArticolo()
        {
            return (null);
        }

        /// <summary>
        /// Expects exactly three fields: date;code;quantity. Data is written before the material is
        /// checked, so an unknown code returns false with the date already changed and Costo,
        /// Materiale and Qta untouched.
        /// </summary>
        public override bool setData(String[] parameters)
        {
            if (parameters.Length == 3)//data;codice;qta
            {
                // Convert.ToDateTime parses with the current culture and throws on text it cannot
                // read, instead of returning false.
                this.Data = Convert.ToDateTime(parameters[0]);
                zenlelixMateriale m = getMateriale(parameters[1]);
                if (!object.Equals(m, null))
                {
                    this.Costo=m.Costo;
                    this.Materiale = m.Codice;
                }
                else { return (false); }
                this.Qta = component.convertToDouble(parameters[2]);

                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Returns one (day, cost) pair per distinct day offset. The day is the number of whole
        /// days from start to each entry's Data, and the cost is the sum of CostoTot for that day.
        /// Returns null when no type-366 objects exist. Pairs are not sorted.
        /// </summary>
        public static ValueTuple<int, double>[] getCosti(zenlelixComponent component, bool bProgressivo,DateTime start)
        {
            zenlelixObject[] objs=component.getObjects(366);
            if (object.Equals(objs, null) || objs.Length==0) { return(null); }
            (int, double)[] sdata= new (int, double)[objs.Length];
            double sum = 0;
            for (int i=1;i<=objs.Length;i++)
            {   
                zenlelixRegistrazioneMaterialeCantiere m=objs[i-1] as zenlelixRegistrazioneMaterialeCantiere;
                // TimeSpan.Days drops the fractional part, so a Data 2.5 days after start gives 2,
                // and entries before start give negative days.
                sdata[i-1].Item1 = (m.Data-start).Days;
                // Each slot holds that entry's own CostoTot; the per-day summing happens in the
                // next loop.
                sum = m.CostoTot;
                sdata[i - 1].Item2 = sum;
            }
            (int, double)[] data=sdata.Select(x => (x.Item1, 0d)).Distinct().ToArray();
            // For each distinct day, sums every entry with the same offset. For example, entries
            // (0, 10), (2, 5) and (0, 4) give (0, 14) and (2, 5).
            for (int i=1;i<=data.Length;i++)
            {
                double sum1 = 0;
                for (int j=1;j<=sdata.Length;j++)
                {
                    if(sdata[j-1].Item1==data[i-1].Item1)
                    {
                        sum1 += sdata[j - 1].Item2;
                    }
                    data[i - 1].Item2 = sum1;
                }
            }

            // Turns daily totals into running totals in array order. Working from the last slot
            // down means each slot adds only earlier slots that have not yet been accumulated, so
            // [1, 2, 3] becomes [1, 3, 6].
            if (bProgressivo)
            {
                for (int k= data.Length; k>1;k= k-1)
                {
                    for (int j=1;j<k;j++)
                    {
                        data[k - 1].Item2 += data[j - 1].Item2;
                    }
                }
            }
            return(data);
        }

        // RegistrazioneMaterialeCantiere
        //----------------------------------
        [Editor(typeof(zenlelixDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Data"), Category("A) Generale")]public DateTime Data
        {
            get { return (getVarDateTime("Data")); }
            set { setVar("Data", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Materiale"), Category("A) Generale")]public string Materiale
        {
            get { return (getVarS("Materiale")); }
            set {
                // The old code is read before writing so that the change test below compares
                // against the previous value.
                string s = getVarS("Materiale");
                setVar("Materiale", value);
                if (!value.Equals(s))
                {
                    zenlelixVoceElencoPrezzi a = getArticolo();
                    if (!object.Equals(a, null))
                    {
                        this.Costo = a.Prezzo;
                    }
                }
            }
        }
        [Description("Unità di misura"), Category("A) Generale")]
        public string Udm
        {
            // Udm is read-only. Each read looks the material up again, stores its unit through
            // setVarS, and falls back to an empty string when no material is found.
            get { zenlelixMateriale m=getMateriale(this.Materiale);
                if(!object.Equals(m,null))
                {
                    return(setVarS("Udm", m.Udm));
                }
                return(setVarS("Udm", "")); }
        }
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get { 
                // Same pattern as Udm: there is no setter, so the description always follows the
                // current material.
                zenlelixMateriale m = getMateriale(this.Materiale);
                if (!object.Equals(m, null))
                {
                    return (setVarS("Descrizione", m.Descrizione));
                }
                return (setVarS("Descrizione", ""));
            }
        }
        [Description("Quantità utilizzata"), Category("A) Generale")]public double Qta
        {
            get { return (getVarD("Qta")); }
            set { setVar("Qta", value); }
        }
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Costo applicato per la quantità utilizzata"), Category("A) Generale")]public double Costo
        {
            get { return (getVarD("Costo")); }
            set { setVar("Costo", value); }
        }
        [Description("Costo totale"), Category("A) Generale"), DisplayName("Costo totale")]
        public double CostoTot
        {
            // Derived on each read as Costo × Qta and stored through setVarD. For example, a unit
            // cost of 12.5 and a quantity of 4 give 50.
            get { return (setVarD("CostoTot",this.Costo*this.Qta)); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Lavorazione"), Category("A) Generale")]public string Lavorazione
        {
            get { return (getVarS("Lavorazione")); }
            set { setVar("Lavorazione", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Fornitore"), Category("A) Generale")]public string Fornitore
        {
            get { return (getVarS("Fornitore")); }
            set { setVar("Fornitore", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        [ Description("Eventuale riferimento es. ddt"), Category("A) Generale")]public string Riferimento
        {
            get { return (getVarS("Riferimento")); }
            set { setVar("Riferimento", value); }
        }

        /// <summary>
        /// Materiale is set before Costo, so the costo passed here is the value that remains even
        /// if the Materiale setter changes Costo.
        /// </summary>
        public static zenlelixRegistrazioneMaterialeCantiere add(zenlelixComponent component, DateTime data, string Codice,double qta, double costo)
        {
            zenlelixRegistrazioneMaterialeCantiere p = new zenlelixRegistrazioneMaterialeCantiere(component, 0);
            p.createDataRow();
            p.setDefault();
            p.Data = data;
            p.Materiale = Codice;
            p.Qta = qta;
            p.Costo = costo;
            component.addNewObject(p);
            return p;
        }

        /// <summary>
        /// Nothing happens while mode is "loading", so only inserts made in other modes reach
        /// setWbsResourceFromRapporto.
        /// </summary>
        public override void onAfterInsert(string mode)
        {
            if (!mode.Equals("loading"))
            {
                // An empty work item is replaced by "(non assegnato)" and written back to this
                // record before the report is built, so the report and the record carry the same
                // value.
                if (this.Lavorazione.Equals(""))
                {
                    this.Lavorazione="(non assegnato)";
                }

                Cantiere.Rapporto r = new Cantiere.Rapporto();
                r.Data = this.Data;
                r.materiali.Add(new Cantiere.Materiale(this.Materiale, this.Qta, this.Lavorazione));
                zenlelixCantiere.setWbsResourceFromRapporto(this.component, r);
            }
        }
    }
}
