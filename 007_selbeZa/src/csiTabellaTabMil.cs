/*
 * Describes a named allocation table, type code 3009, whose Tipo selects one of four ways of
 * computing totals: Proprietà, Scala/Ascensore, Condizionamento or Combinazione. Tipo decides
 * which parameter groups getHideProperties hides and what text getFormula builds, and the Formula
 * getter writes that text back to storage whenever it has changed. getMillTotali walks the type
 * 407 objects as csiVano, keeps those whose merged unit-and-vano table list names this table, and
 * sums seven quantities; getTotaleFormula then picks one sum by key. init fills the static
 * _ListofPiani shared by all instances, which the converter offers as PianoEscluso choices.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace selbeZa
{
    public class csiTabellaTabMil : csiObject
    {
        #region Attributi

        /// <summary>
        /// Positions matter: entry 0 is the Tipo default, and getFormula compares Tipo with entries
        /// 0 to 3, so reordering the array changes which formula each Tipo produces.
        /// </summary>
        public static string[] _ListofTipoTabella = new string[] { "Proprietà", "Scala/Ascensore", "Condizionamento", "Combinazione" };

        public const string catProprietà = "D.1) Parametri per tabella proprietà";
        public const string catCondizionamento = "D.2) Parametri per tabella condizionamento";
        public const string catScalaAscensore = "D.3) Parametri per tabella scala/ascensore";
        public const string catCombinazione = "D.4) Parametri per tabella combinazione";

        /// <summary>
        /// Static, so every instance shares it. It stays null until init finds table 400, and each
        /// later init replaces it.
        /// </summary>
        public static string[] _ListofPiani = null; 

        #endregion

        #region Costruttori

        /// <summary>
        /// This overload skips init, so _ListofPiani is not refreshed when it is used.
        /// </summary>
        public csiTabellaTabMil(csiComponent component) : base(component) { }

        public csiTabellaTabMil(csiComponent component, int index) : base(component, index) { init(); }

        /// <summary>
        /// With bInit false, init is skipped and _ListofPiani keeps whatever the last init left.
        /// </summary>
        public csiTabellaTabMil(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #endregion

        #region Interfaccia

        /// <summary>
        /// Each percentage pair defaults to a 50/50 split, and PercDistanzaImpianto starts at 0,
        /// which keeps it out of the Condizionamento formula. PercSupInterna is not set here.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.Attiva = true;
            this.Tipo = _ListofTipoTabella[0];
            this.CoeffUnità = true;
            this.CoeffVano = true;
            this.PercSupRadiante = 50.0;
            this.PercVolume = 50.0;
            this.PercTabellaProprietà = 50.0;
            this.PercAltezzaSuolo = 50.0;
            this.PianoEscluso = "(non assegnato)";
            this.PercTabella1 = 50.0;
            this.PercTabella2 = 50.0;
            this.PercDistanzaImpianto = 0.0;
        }

        public override void init()
        {
            base.init();
            DataTable t = component.getDataTable(400);
            if (!Object.Equals(t, null))
            {
                // Slot 0 holds the "(non assegnato)" placeholder, so the array is one longer than
                // the row count. With 3 rows, rows 0 to 2 go to slots 1 to 3. When the table is
                // null, the previous list is kept.
                _ListofPiani = new string[t.Rows.Count + 1];
                _ListofPiani[0] = "(non assegnato)";
                for (int i = 1; i <= t.Rows.Count; i++)
                    _ListofPiani[i] = (string)t.Rows[i - 1]["Nome"];               
            }
        }

        public override string objectName()
        {
            return "TabellaTabMil";
        }

        public override int csiType()
        {
            return 3009;
        }

        public override string getName()
        {
            return this.Nome;
        }

        /// <summary>
        /// The name clash check runs only when inserting; an empty Nome is rejected in every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
                if (component.getDataCount(csiType(), "Nome", this.Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
            if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        public override int getIcon(int mode)
        {
            return 371;
        }

        public override string[] getHideProperties()
        {
            // Starting from the base list, each Tipo adds the parameters that do not belong to it.
            // Proprietà keeps only CoeffUnità and CoeffVano. Scala/Ascensore keeps
            // PercTabellaProprietà, PercAltezzaSuolo and PianoEscluso. Condizionamento keeps the
            // four surface, volume and distance percentages. Combinazione adds nothing, so all
            // groups stay visible. Any other Tipo hides everything except the Tabella1/Tabella2
            // group.
            List<string> list = new List<string>(base.getHideProperties());
            // cosa occultare
            if (this.Tipo.Equals("Proprietà"))
                list.AddRange(new string[] { "Tabella1", "PercTabella1", "Tabella2", "PercTabella2", "PercTabellaProprietà", "PercSupRadiante", "PercVolume", "PercDistanzaImpianto", "PercAltezzaSuolo", "PianoEscluso", "PercSupInterna" });
            else if (this.Tipo.Equals("Scala/Ascensore"))
                list.AddRange(new string[] { "Tabella1", "PercTabella1", "Tabella2", "PercTabella2", "CoeffUnità", "CoeffVano", "PercSupRadiante", "PercVolume", "PercDistanzaImpianto", "PercSupInterna" });
            else if (this.Tipo.Equals("Condizionamento"))
                list.AddRange(new string[] { "Tabella1", "PercTabella1", "Tabella2", "PercTabella2", "CoeffUnità", "CoeffVano", "PercAltezzaSuolo", "PianoEscluso", "PercTabellaProprietà" });
            else if (!this.Tipo.Equals("Combinazione"))
                list.AddRange(new string[] { "CoeffUnità", "CoeffVano", "PercTabellaProprietà", "PercSupRadiante", "PercVolume", "PercDistanzaImpianto", "PercAltezzaSuolo", "PianoEscluso", "PercSupInterna" });
            return list.ToArray();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiTabellaTabMil o = (csiTabellaTabMil)csiObj;
            // The copy gets a name from component.getNextName instead of the source Nome, which
            // getCheck would reject on insert while the source still exists. Formula has no
            // setter, so it is written with setVar. Reading o.Formula first regenerates the
            // source's text from the source's own parameters.
            this.setVar("Nome", this.component.getNextName(this.csiType()));
            this.setVar("Tipo", o.Tipo);
            this.setVar("Descrizione", o.Descrizione);
            this.setVar("Formula", o.Formula);
            this.setVar("Commento", o.Commento);
            this.Attiva = o.Attiva;
            this.CoeffUnità = o.CoeffUnità;
            this.CoeffVano = o.CoeffVano;
            this.PercSupRadiante = o.PercSupRadiante;
            this.PercVolume = o.PercVolume;
            this.PercTabellaProprietà = o.PercTabellaProprietà;
            this.PercAltezzaSuolo = o.PercAltezzaSuolo;
            this.PianoEscluso = o.PianoEscluso;
            this.Tabella1 = o.Tabella1;
            this.PercTabella1 = o.PercTabella1;
            this.Tabella2 = o.Tabella2;
            this.PercTabella2 = o.PercTabella2;
        }

        #endregion

        #region Proprietà

        [Description("Nome"), Category("A) Generale"), Position(1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Tipo di tabella"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipoTabella[0]); }
            set { setVar("Tipo", value); }
        }

        [Description("Descrizione"), Category("A) Generale"), Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Formula"), Category("A) Generale")]
        public string Formula
        {
            // Reading has a side effect: getFormula rebuilds the text from the current parameters,
            // and the result is written to the stored "Formula" only when it differs. The stored
            // copy therefore follows the latest read, not every parameter change.
            get 
            { 
                string s = getFormula();
                if (!s.Equals(getVarS("Formula")))
                    setVar("Formula", s);
                return s;
            }
        }
        [Description("Commento"), Category("A) Generale"), Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Commento
        {
            get { return getVarS("Commento"); }
            set { setVar("Commento", value); }
        }

        [Description("Attiva/disattiva la tabella"), Category("A) Generale"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Attiva
        {
            get
            {
                // A stored "0" or an empty, unset value is read as false before getVarB is
                // consulted, so a record without the variable counts as inactive.
                string s = getVarS("Attiva");
                if (s.Equals("0") || s.Equals(""))
                    return false;
                return getVarB("Attiva");
            }
            set { setVar("Attiva", value); }
        }

        [DisplayName("Utilizza coeff.unità"), Description("Utilizza i coefficienti di unità"), Category(catProprietà), Position(0, 1, 0), TypeConverter(typeof(edsBooleanConverter))]
        public bool CoeffUnità
        {
            get
            {
                // Read the same way as Attiva: "0" or empty gives false.
                string s = getVarS("CoeffUnità");
                if (s.Equals("0") || s.Equals(""))
                    return false;
                return getVarB("CoeffUnità");
            }
            set { setVar("CoeffUnità", value); }
        }

        [DisplayName("Utilizza coeff.vano"), Description("Utilizza i coefficienti di vano"), Category(catProprietà), Position(0, 1, 0), TypeConverter(typeof(edsBooleanConverter))]
        public bool CoeffVano
        {
            get
            {
                // Read the same way as Attiva: "0" or empty gives false.
                string s = getVarS("CoeffVano");
                if (s.Equals("0") || s.Equals(""))
                    return false;
                return getVarB("CoeffVano");
            }
            set { setVar("CoeffVano", value); }
        }

        [DisplayName("% superficie radiante"), Description("Percentuale Sup.Radiante"), Category(catCondizionamento), Position(0, 1, 0)]
        public double PercSupRadiante
        {
            get { return getVarD("PercSupRadiante"); }
            set { setVar("PercSupRadiante", value); }
        }

        [DisplayName("% volume"), Description("Percentuale Volume"), Category(catCondizionamento), Position(0, 1, 0)]
        public double PercVolume
        {
            get { return getVarD("PercVolume"); }
            set { setVar("PercVolume", value); }
        }

        [DisplayName("% distanza impianto"), Description("Percentuale distanza impianto di condizionamento"), Category(catCondizionamento), Position(0, 1, 0)]
        public double PercDistanzaImpianto
        {
            get { return getVarD("PercDistanzaImpianto"); }
            set { setVar("PercDistanzaImpianto", value); }
        }

        [DisplayName("% superficie"), Description("Percentuale superficie interna"), Category(catCondizionamento), Position(0, 1, 0)]
        public double PercSupInterna
        {
            // setDefault does not assign this value; getFormula includes it only when it is above
            // 0.
            get { return getVarD("PercSupInterna"); }
            set { setVar("PercSupInterna", value); }
        }

        [DisplayName("% tabella proprietà"), Description("Percentuale tabella di proprietà"), Category(catScalaAscensore), Position(0, 1, 0)]
        public double PercTabellaProprietà
        {
            get { return getVarD("PercTabellaProprietà"); }
            set { setVar("PercTabellaProprietà", value); }
        }

        [DisplayName("% altezza al suolo"), Description("Percentuale altezza dal suolo"), Category(catScalaAscensore), Position(0, 1, 0)]
        public double PercAltezzaSuolo
        {
            get { return getVarD("PercAltezzaSuolo"); }
            set { setVar("PercAltezzaSuolo", value); }
        }

        [DisplayName("Piano escluso"), Description("Piano escluso nella tabella"), Category(catScalaAscensore), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string PianoEscluso
        {
            get
            {
                // Without a loaded _ListofPiani, whether null or empty, the stored value is
                // ignored and the placeholder is returned. Otherwise getCheckString falls back to
                // slot 0, which init fills with the same placeholder.
                if (_ListofPiani == null || _ListofPiani.Length == 0)
                    return "(non assegnato)";
                else
                    return getCheckString("PianoEscluso", _ListofPiani[0]);
            }
            set { setVar("PianoEscluso", value); }
        }

        [DisplayName("Prima tabella"), Description("Prima tabella"), Category(catCombinazione), Position(0, -1, 0)]
        public string Tabella1
        {
            // Used word for word as the first name in the Combinazione formula text.
            get { return getVarS("Tabella1"); }
            set { setVar("Tabella1", value); }
        }

        [DisplayName("% prima tabella"), Description("Percentuale relativa alla prima tabella"), Category(catCombinazione), Position(0, -1, 0)]
        public double PercTabella1
        {
            get { return getVarD("PercTabella1"); }
            set { setVar("PercTabella1", value); }
        }

        [DisplayName("Seconda tabella"), Description("Seconda tabella"), Category(catCombinazione), Position(0, -1, 0)]
        public string Tabella2
        {
            get { return getVarS("Tabella2"); }
            set { setVar("Tabella2", value); }
        }

        [DisplayName("% Seconda tabella"), Description("Percentuale relativa alla seconda tabella"), Category(catCombinazione), Position(0, -1, 0)]
        public double PercTabella2
        {
            get { return getVarD("PercTabella2"); }
            set { setVar("PercTabella2", value); }
        }

        #endregion

        #region Funzioni di appoggio

        /// <summary>
        /// Combines two space-separated lists. Each list1 item survives unless list2 holds it
        /// prefixed with '-'. Then each list2 item starting with '+' is appended without the sign,
        /// unless list1 already has it. list2 items without a sign are ignored. Example:
        /// mergeList("A B C", "-B +D +A") keeps A and C, drops B, adds D, skips A because list1 has
        /// it, and returns "A C D".
        /// </summary>
        public static string mergeList(string list1, string list2)
        {
            string outlist = "";
            string[] l1 = list1.Split(' ');
            string[] l2 = list2.Split(' ');
            // The Length checks skip empty inputs, because Split on an empty string still yields
            // one empty item. For list2 this also avoids reading the first character of that empty
            // item.
            if (list1.Length > 0)
                for (int i = 1; i <= l1.Length; i++)
                    if (!l2.Contains("-" + l1[i - 1]))
                    {
                        // A space is added only between items, so the result never starts or ends
                        // with a separator.
                        if (!outlist.Equals(""))
                            outlist += " ";
                        outlist += l1[i - 1];
                    }
            if (list2.Length > 0)
                for (int i = 1; i <= l2.Length; i++)
                    if (l2[i - 1][0] == '+')
                    {
                        string item = l2[i - 1].Substring(1);
                        if (!l1.Contains(item))
                        {
                            if (!outlist.Equals(""))
                                outlist += " ";
                            outlist += item;
                        }
                    }
            return outlist;
        }

        /// <summary>
        /// Chooses the text by comparing Tipo with entries of _ListofTipoTabella by position; a
        /// Tipo that matches none gives "". Example: Scala/Ascensore with 60 and 40 gives
        /// "PercTP=60% + PercAS=40%". Condizionamento lists only percentages above 0, each followed
        /// by "% ", so its text ends in a space and is empty when all are 0. Numbers come from
        /// double.ToString under the current culture.
        /// </summary>
        public string getFormula()
        {
            string s = "";
            if (this.Tipo.Equals(_ListofTipoTabella[0]))
                s = "PercSV=100%";
            else if (this.Tipo.Equals(_ListofTipoTabella[1]))
                s = "PercTP=" + PercTabellaProprietà.ToString() + "% + PercAS=" + PercAltezzaSuolo.ToString() + "%";
            else if (this.Tipo.Equals(_ListofTipoTabella[2]))
            {
                s = "";
                if (this.PercSupRadiante > 0)
                    s += "PercSR=" + this.PercSupRadiante.ToString() + "% ";
                if (this.PercVolume > 0)
                    s += "PercVO=" + this.PercVolume.ToString() + "% ";
                if (this.PercDistanzaImpianto > 0)
                    s += "PercDI=" + this.PercDistanzaImpianto.ToString() + "% ";
                if (this.PercSupInterna > 0)
                    s += "PercSU=" + this.PercSupInterna.ToString() + "% ";
            }
            else if (this.Tipo.Equals(_ListofTipoTabella[3]))
                s = Tabella1 + "=" + PercTabella1.ToString() + "% + " + Tabella2 + "=" + PercTabella2.ToString() + "%";
            return s;
        }

        /// <summary>
        /// Goes over every type 407 object cast to csiVano and counts the entries in its own
        /// space-separated Tabelle that equal Nome. Unlike getMillTotali, the unit's lists are not
        /// merged here. A name repeated within one vano counts each time, and the result is 0 when
        /// getObjects returns null.
        /// </summary>
        public int getNumVani()
        {
            int count = 0;
            csiObject[] o = component.getObjects(407);
            if (Object.Equals(o, null))
                return 0;
            for (int i = 1; i <= o.Length; i++)
            {
                csiVano v = (csiVano)o[i - 1];
                foreach (string s in v.Tabelle.Split(' '))
                    if (s.Equals(this.Nome))
                        count++;
            }
            return count;
        }

        /// <summary>
        /// Slots hold sums over matching vani: 0 getSuperficie, 1 SupVirtuale, 2 superficie times
        /// the unit's CoeffGlobale, 3 SupVirtuale times CoeffGlobale, 4 getVolume, 5 SupRadiante, 6
        /// quota_pc of the vano's csiPiano. When getObjects returns null, all seven slots are zero.
        /// </summary>
        public double[] getMillTotali()
        {
            double[] o = new double[7];
            o[0] = o[1] = o[2] = o[3] = o[4] = o[5] = o[6] = 0.0;
            csiObject[] obj = component.getObjects(407);
            if (Object.Equals(obj, null))
                return o;
            for (int i = 1; i <= obj.Length; i++)
            {
                csiVano v = (csiVano)obj[i - 1];
                csiUnitaImmobiliare u = v.getUnitaImmobiliare();
                // A vano without a unit is skipped, so none of its values reach any slot.
                if (Object.Equals(u, null))
                    continue;
                // The unit's Tabelle is the base, and the vano's Tabelle adjusts it through
                // mergeList. For example, unit "T1 T2" with vano "-T2" leaves only T1, so table T2
                // ignores that vano.
                string[] s = mergeList(u.Tabelle, v.Tabelle).Split(' ');
                if (s.Contains(this.Nome))
                {
                    // Example: superficie 20, SupVirtuale 18 and CoeffGlobale 1.1 add 20, 18, 22
                    // and 19.8 to slots 0 to 3.
                    double sup = v.getSuperficie();
                    double vir = v.SupVirtuale;
                    o[0] += sup;
                    o[1] += vir;
                    o[2] += sup * u.CoeffGlobale;
                    o[3] += vir * u.CoeffGlobale;
                    o[4] += v.getVolume();
                    o[5] += v.SupRadiante;
                    csiPiano p = v.getObjPiano();
                    // A vano with no csiPiano still adds to slots 0 to 5; only slot 6 is skipped
                    // for it.
                    if (!Object.Equals(p, null))
                        o[6] += p.quota_pc;
                }
            }
            return o;
        }

        /// <summary>
        /// Maps a key to one slot of a getMillTotali result, which needs at least seven entries; an
        /// unknown key returns 0. For "Proprietà" the flags decide: both on gives slot 3, CoeffVano
        /// alone gives slot 1, CoeffUnità alone gives slot 2, and both off gives 0.
        /// "Condizionamento" and "SupVirtualeUnità" both read slot 2.
        /// </summary>
        public double getTotaleFormula(double[] millTotali, string tipoTotale)
        {
            double o = 0;
            if (tipoTotale.Equals("Proprietà"))
            {
                if (this.CoeffUnità && this.CoeffVano)
                    o = millTotali[3];
                else if (this.CoeffVano)
                    o = millTotali[1];
                else if (this.CoeffUnità)
                    o = millTotali[2];
            }
            else if (tipoTotale.Equals("Condizionamento"))
                o = millTotali[2];
            else if (tipoTotale.Equals("Scala/Ascensore"))
                o = millTotali[6];
            else if (tipoTotale.Equals("Sup"))
                o = millTotali[0];
            else if (tipoTotale.Equals("SupVirtuale"))
                o = millTotali[1];
            else if (tipoTotale.Equals("SupVirtualeUnità"))
                o = millTotali[2];
            else if (tipoTotale.Equals("SupVirtualeVani"))
                o = millTotali[3];
            else if (tipoTotale.Equals("Volumi"))
                o = millTotali[4];
            else if (tipoTotale.Equals("SupRad"))
                o = millTotali[5];
            return o;
        }

        #endregion

        #region Classi Ausiliarie

        /// <summary>
        /// Drives two closed drop-downs: Tipo from _ListofTipoTabella and PianoEscluso from the
        /// static _ListofPiani, which reflects whatever the last init loaded. Every other property
        /// gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoTabella);
                else if (context.PropertyDescriptor.Name.Equals("PianoEscluso"))
                    return new TypeConverter.StandardValuesCollection(_ListofPiani);
                return null;
            }
        }

        #endregion
    }
}
