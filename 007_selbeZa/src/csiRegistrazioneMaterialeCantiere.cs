/*
 * Records a quantity of material used on a date, with unit cost, job, supplier and reference, as
 * an object whose csiType is 366. Material data is read by code from the type-227 list through
 * getMateriale, which feeds calc for the cost field, setData for text input, and the read-only Udm
 * and Descrizione. After an insert outside loading, onAfterInsert wraps the entry in a
 * Cantiere.Rapporto and passes it to csiCantiere.setWbsResourceFromRapporto. The static getCosti
 * reads every stored entry of the same type, sums CostoTot per day offset from a start date and
 * can turn those sums into a running total.
 */
using System;
using System.Linq;
using VecturaPaths;

namespace selbeZa
{
    public class csiRegistrazioneMaterialeCantiere:csiObject
    {
        /// <summary>
        /// Builds the object at index 0 without init; the indexed constructor always runs init, the
        /// third only when bInit is true.
        /// </summary>
        public csiRegistrazioneMaterialeCantiere(csiComponent component):base(component,0)
        {
        }

        public csiRegistrazioneMaterialeCantiere(csiComponent component,int index):base(component,index)
        {
            init();
        }

        public csiRegistrazioneMaterialeCantiere(csiComponent component, int index, bool bInit) : base(component,index)
        {
            if (bInit)
                init();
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
            return "RegistrazioneMaterialeCantiere";
        }

        public override int csiType()
        {
            return 366;
        }

        public override int getIcon(int mode)
        {
            return 478;
        }

        /// <summary>
        /// Only insert mode is checked: an entry without a material code is refused, anything else
        /// passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && this.Materiale.Equals(""))
                return csiCheck.getFalse("Materiale non assegnato");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// Material, job and supplier codes each come from a list picker; a cancelled pick returns
        /// an empty string, and any other field name returns value untouched.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Materiale"))
            {
                csiMateriale Obj = (csiMateriale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 227, "", true);
                if (!object.Equals(Obj, null))
                    return Obj.Codice;
                else
                    return "";
            }
            else
            if(varname.Equals("Lavorazione"))
            {
                // CANTIERE jobs are offered unless at least one type-310 record has Link PROGETTO,
                // in which case only PROGETTO jobs are listed.
                string filter = "Link='CANTIERE'";
                if(this.component.getDataCount(310,"Link","PROGETTO")>0)
                    filter="Link='PROGETTO'";
                csiActivity Obj = (csiActivity)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 310, filter, true);
                if (!object.Equals(Obj, null))
                    return Obj.Codice;
                else
                    return "";

            }
            else
            if (varname.Equals("Fornitore"))
            {
                csiFornitore Obj = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 398, "", true);
                if (!object.Equals(Obj, null))
                {
                    return Obj.Codice;
                }
                else
                    return "";
            }
            else
                return value;
        }

        /// <summary>
        /// When the Costo field asks for a calculated value it receives the unit cost of the
        /// current material; with no matching material, or for any other field, the incoming value
        /// is returned as is.
        /// </summary>
        public override double calc(object sender,string varname, double value)
        {
            if(varname.Equals("Costo"))
            {
                csiMateriale c=getMateriale(this.Materiale);
                if (!object.Equals(c, null))
                    return c.Costo;
                else
                    return value;
            }
            else
                return value;
        }

        /// <summary>
        /// Empty and "0" codes are treated as no material and return null without a lookup; any
        /// other code is searched by Codice in the type-227 list.
        /// </summary>
        public csiMateriale getMateriale(string Name)
        {
            if (Name.Equals("") || Name.Equals("0"))
                return null;
            else
                return (csiMateriale)component.getObject(227, "Codice", Name);
        }

        public csiVoceElencoPrezzi getArticolo()
        {
            return null;
        }

        /// <summary>
        /// Expects exactly three strings: date, material code and quantity; any other count returns
        /// false without changing the object.
        /// </summary>
        public override bool setData(string[] parameters)
        {
            if (parameters.Length == 3)
            {
                // Convert.ToDateTime throws a FormatException on text it cannot parse, so a bad
                // date stops the method before anything else is written.
                this.Data = Convert.ToDateTime(parameters[0]);

                // Data is already written at this point, so an unknown material code returns false
                // with the new date kept and cost, material and quantity unchanged.
                csiMateriale m = getMateriale(parameters[1]);
                if (!object.Equals(m, null))
                {
                    this.Costo = m.Costo;
                    this.Materiale = m.Codice;
                }
                else
                    return false;
                // Quantity is parsed last, only after a valid material has set Costo and
                // Materiale.
                this.Qta = component.convertToDouble(parameters[2]);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns one (day offset, cost) pair per distinct day, or null when no entries of type
        /// 366 exist.
        /// </summary>
        public static (int, double)[] getCosti(csiComponent component, bool bProgressivo, DateTime start)
        {
            csiObject[] Vect = component.getObjects(366);
            if (Vect == null || Vect.Length == 0)
                return (null);

            (int, double)[] cc = new (int, double)[Vect.Length];
            double costo = 0;
            for (int i = 1; i <= Vect.Length; i++)
            {
                csiRegistrazioneMaterialeCantiere m = Vect[i - 1] as csiRegistrazioneMaterialeCantiere;
                // Days keeps only whole days: an entry on 3 March at 12:00 with start at 1 March
                // 00:00 gives 2, and entries before start give negative offsets.
                cc[i - 1].Item1 = (m.Data - start).Days;
                costo = m.CostoTot;
                cc[i - 1].Item2 = costo;
            }

            (int, double)[] res = cc.GroupBy(x => x.Item1).Select(g => g.First()).ToArray();
            // Replaces each day's cost with the sum of CostoTot over all entries sharing that
            // offset.
            for (int i = 1; i <= res.Length; i++)
            {
                double h = 0;
                for (int j = 1; j <= cc.Length; j++)
                    if (cc[j - 1].Item1 == res[i - 1].Item1)
                        h += cc[j - 1].Item2;
                res[i - 1].Item2 = h;
            }

            // Walks from the last element down so earlier sums are still unmodified when added:
            // daily sums 5, 3, 2 become 5, 8, 10.
            if (bProgressivo)
            {
                for (int k = res.Length; k > 1; k--)
                {
                    for (int i = 1; i < k; i++)
                        res[k - 1].Item2 += res[i - 1].Item2;
                }
            }

            return (res);
        }

        /// <summary>
        /// Row is created before defaults and values are written; the object is registered with the
        /// component only once all four values are set.
        /// </summary>
        public static csiRegistrazioneMaterialeCantiere add(csiComponent component,DateTime data,string Codice,double qta,double costo)
        {

            csiRegistrazioneMaterialeCantiere s = new csiRegistrazioneMaterialeCantiere(component, 0);
            s.createDataRow();
            s.setDefault();
            s.Data = data;
            s.Materiale = Codice;
            s.Qta = qta;
            s.Costo = costo;
            component.addNewObject(s);
            return s;
        }

        /// <summary>
        /// Skipped while loading, so only entries inserted afterwards update the work breakdown
        /// resources.
        /// </summary>
        public override void onAfterInsert(string mode)
        {
            if (!mode.Equals("loading"))
            {
                // A blank job is replaced by a fixed placeholder before it is copied into the
                // report, so the report never carries an empty job.
                if (this.Lavorazione.Equals(""))
                    this.Lavorazione = "(non assegnato)";
                // The report holds a single material line built from this entry's code, quantity
                // and job, dated with this entry's date.
                Cantiere.Rapporto rap = new Cantiere.Rapporto();
                rap.Data = this.Data;
                rap.materiali.Add(new Cantiere.Materiale(this.Materiale,this.Qta,this.Lavorazione));
                csiCantiere.setWbsResourceFromRapporto(component,rap);
            }
        }
 #region PROPERTIES
        [System.ComponentModel.Editor(typeof(csiDateTimeEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Data")]
        [System.ComponentModel.Category("A) Generale")]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Materiale")]
        [System.ComponentModel.Category("A) Generale")]
        public string Materiale
        {
            get { return getVarS("Materiale"); }
            set 
            {
                // The previous code is read before writing so the follow-up price lookup runs only
                // when the code really changes.
                string prev = getVarS("Materiale");
                setVar("Materiale", value);
                if(!value.Equals(prev))
                {
                    csiVoceElencoPrezzi o = getArticolo();
                    if (!object.Equals(o, null))
                        this.Costo = o.Prezzo;
                }
            }
        }
        [System.ComponentModel.Description("Unità di misura")]
        [System.ComponentModel.Category("A) Generale")]
        public string Udm
        {
            // Read-only: each read looks the material up again and stores its unit, or an empty
            // string when none matches, through setVarS.
            get
            {
                csiMateriale m = getMateriale(this.Materiale);
                if (!object.Equals(m, null))
                    return setVarS("Udm", m.Udm);
                else
                    return setVarS("Udm", "");
            }
        }

        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            // Like Udm, resolved from the material on every read rather than kept as an editable
            // field.
            get
            {
                csiMateriale m = getMateriale(this.Materiale);
                if (!object.Equals(m, null))
                    return setVarS("Descrizione", m.Descrizione);
                else
                    return setVarS("Descrizione", "");
            }
        }

        [System.ComponentModel.Description("Quantità utilizzata")]
        [System.ComponentModel.Category("A) Generale")]
        public double Qta
        {
            get { return getVarD("Qta"); }
            set { setVar("Qta", value); }
        }

        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Costo applicato per la quantità utilizzata")]
        [System.ComponentModel.Category("A) Generale")]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }

        [System.ComponentModel.DisplayName("Costo totale")]
        [System.ComponentModel.Description("Costo totale")]
        [System.ComponentModel.Category("A) Generale")]
        public double CostoTot
        {
            // Recomputed on each read as unit cost times quantity, for example 12.5 times 4 gives
            // 50, and passed through setVarS's numeric counterpart setVarD.
            get { return setVarD("CostoTot",this.Costo*this.Qta); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Lavorazione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Lavorazione
        {
            get { return getVarS("Lavorazione"); }
            set { setVar("Lavorazione", value); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Fornitore")]
        [System.ComponentModel.Category("A) Generale")]
        public string Fornitore
        {
            get { return getVarS("Fornitore"); }
            set { setVar("Fornitore", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(
            typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Eventuale riferimento es. ddt")]
        [System.ComponentModel.Category("A) Generale")]
        public string Riferimento
        {
            get { return getVarS("Riferimento"); }
            set { setVar("Riferimento", value); }
        }
 #endregion
    }
}
