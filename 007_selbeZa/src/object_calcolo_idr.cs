/*
 * Holds three hydraulic calculation objects: two inlet (caditoia) calculators and a triangular
 * gutter (cunetta) calculator. Each keeps its inputs and its read-only results in the base class
 * variable store, under keys that match the property names. All three follow the same cycle.
 * setDefault copies the values of the object that component.getObject returns for the same type
 * code and assigns the next free name. getCheck refuses to insert a duplicate or empty name.
 * ExecuteAction with action 99 runs recalc, which evaluates libf_Qstrade formulas or a sezIdr
 * section and writes the result keys. The two inlet classes override calc to supply a computed
 * value for L, the property that carries the edsCalcObjectEditor editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Computes a partial efficiency E0, stored as a percentage, and a discharge Q from grid width
    /// l, gutter width b, depth y, drop z and depression d. It can also compute a grid length L
    /// from y, J and v.
    /// </summary>
    public class csiCalcCaditoiaBoccaDiLupo : csiCalcObject
    {
        // Categorie (serve per il riconoscimento stringhe in traduzione)
        public const string catCorrente = "B) Corrente";
        /// <summary>
        /// The letter prefixes make the property grid list its category groups in the order B, C,
        /// D.
        /// </summary>
        public const string catGeometria = "C) Geometria";
        public const string catRisultati = "D) Risultati";

        /// <summary>
        /// Passes index 0 to the base constructor. None of this class's constructors calls init,
        /// and the bInit argument is ignored.
        /// </summary>
        public csiCalcCaditoiaBoccaDiLupo(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCalcCaditoiaBoccaDiLupo(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiCalcCaditoiaBoccaDiLupo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        // Valori di default
        public override void setDefault()
        {
            base.setDefault();
            // Copies from the object of the same type code, then overwrites Nome with the next
            // free name, so a copied name is never kept.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        // Riconoscimento tipo
        public override string objectName()
        {
            return "CalcCaditoiaBoccaDiLupo";
        }

        public override int csiType()
        {
            return 3256;
        }

        // Icona associata all'oggetto
        public override int getIcon(int mode)
        {
            return (int)csiObject.csiIcon.WATER_CADITOIABOCCADILUPO;
        }

        // Controlli prima dell'inserimento
        public override csiCheck getCheck(checkMode mode)
        {
            // Only insertion is validated, and every other mode passes. The duplicate check runs
            // before the empty-name check, so an empty name that already exists is reported as
            // "già utilizzato".
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");

                return csiCheck.getTrue();
            }

            return csiCheck.getTrue();
        }

        // Comando eseguito sull'oggetto
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            // Action 99 triggers recalc, with param3 passed as the name. All other actions go to
            // the base class.
            if (action == 99) return recalc(param3);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            { // Comando EDIT delle finestre di view
                // For the EDIT command in mode 0, the view columns are set to Nome, b and Q,
                // separated by semicolons.
                if (ac.mode == 0) ac.columns = "Nome;b;Q"; // Selezione Bocca di lupo
            }
            return ac;
        }

        // Ricalcola i risultati
        public override bool recalc(string name)
        {
            // calc_Eo_Caditoia returns a fraction, and it is stored as a percentage, so 0.85 is
            // saved as 85.
            double Eo = libf_Qstrade.calc_Eo_Caditoia(l, b);
            // The discharge depends on l, y, z and d only. Gutter width b affects E0 but not Q.
            double Q = libf_Qstrade.calc_Q_CaditoiaBdL(l, y, z, d);

            setVar("E0", Eo * 100);
            setVar("Q", Q);

            return true;
        }

        /// <summary>
        /// Calcola il valore della variabile varname
        /// </summary>
        /// <param name="varname">Variabile da calcolare</param>
        /// <param name="value">Valore inizializzato</param>
        /// <returns>Nuovo valore</returns>
        public override double calc(object sender, string varname, double value)
        {
            // Only L is computed, from y, J and v. For any other name the incoming value is
            // returned unchanged.
            if (varname.Equals("L"))
            {
                double L = libf_Qstrade.calc_L_Bocca(y, J, v);
                return L;
            }
            else return value;
        }

        // Proprietà
        #region Geometria

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza cunetta")]
        [Description("Larghezza della cunetta")]
        [Category(catGeometria)]
        public double b
        {
            get { return getVarD("b"); }
            set { setVar("b", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza griglia")]
        [Description("Larghezza della griglia")]
        [Category(catGeometria)]
        public double l
        {
            get { return getVarD("l"); }
            set { setVar("l", value); }
        }

        [DisplayName("Pendenza cunetta")]
        [Description("Pendenza della cunetta")]
        [Category(catGeometria)]
        public double J
        {
            get { return getVarD("J"); }
            set { setVar("J", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Lunghezza griglia")]
        [Description("Lunghezza della griglia")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Depressione")]
        [Description("Eventuale depressione" + csiConstants.NEWLINE + "Se non esistente d=0")]
        [Category(catGeometria)]
        public double d
        {
            get { return getVarD("d"); }
            set { setVar("d", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Dislivello")]
        [Description("Dislivello quota di ingresso")]
        [Category(catGeometria)]
        public double z
        {
            get { return getVarD("z"); }
            set { setVar("z", value); }
        }

        #endregion

        #region Corrente
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità corrente")]
        [Description("Velocità di arrivo della corrente nella cunetta")]
        [Category(catCorrente)]
        public double v
        {
            get { return getVarD("v"); }
            set { setVar("v", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Tirante idrico")]
        [Description("Tirante idrico")]
        [Category(catCorrente)]
        public double y
        {
            get { return getVarD("y"); }
            set { setVar("y", value); }
        }
        #endregion

        #region Risultati
        [DisplayName("Efficienza parziale")]
        [Description("Efficienza parziale [%]" + csiConstants.NEWLINE + "Dipende dal rapporto b/l")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E0
        {
            // Has no setter. recalc fills it through setVar("E0").
            get { return getVarD("E0"); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata defluente nella bocca")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            // Read-only result, written by recalc in the same units that
            // libf_Qstrade.calc_Q_CaditoiaBdL returns.
            get { return getVarD("Q"); }
        }
        #endregion
    }

    /// <summary>
    /// Computes the partial efficiency E0, the total efficiency E and the captured discharge Qc
    /// from the incoming gutter flow Q, its velocity v and depth y, and the grate geometry. L can
    /// be computed from p, y and v.
    /// </summary>
    public class csiCalcCaditoiaGriglia : csiCalcObject
    {
        // Categorie (serve per il riconoscimento stringhe in traduzione)
        public const string catCorrente = "B) Corrente in arrivo alla cunetta";
        public const string catGeometria = "C) Geometria caditoia a griglia";
        public const string catRisultati = "D) Risultati";

        public csiCalcCaditoiaGriglia(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCalcCaditoiaGriglia(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiCalcCaditoiaGriglia(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        // Valori di default
        public override void setDefault()
        {
            base.setDefault();
            // Copies the values of the existing object of this type, then assigns a fresh name.
            // The lines that follow give starting values to the sizes that are still zero.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            if (Posizione.Equals("")) setVar("Posizizione", _ListofTipoPosizione[0]);
            // Zero sizes get starting values: b and l become 0.3 and L becomes 0.5. Non-zero
            // copied values are kept.
            if (b == 0) setVar("b", 0.3);
            if (l == 0) setVar("l", 0.3);
            if (L == 0) setVar("L", 0.5);
            if (J == 0) setVar("j", 1);
        }

        // Riconoscimento tipo
        public override string objectName()
        {
            return "CalcCaditoiaGriglia";
        }

        public override int csiType()
        {
            return 3255;
        }

        // Icona associata all'oggetto
        public override int getIcon(int mode)
        {
            return (int)csiObject.csiIcon.WATER_CADITOIAGRIGLIA;
        }

        // Controlli prima dell'inserimento
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // Same insertion rule as the other inlet: a duplicate name is refused first, then
                // an empty one.
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");

                return csiCheck.getTrue();
            }

            return csiCheck.getTrue();
        }

        // Comando eseguito sull'oggetto
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            if (action == 99) return recalc(param3);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            { // Comando EDIT delle finestre di view
                // In mode 0 of EDIT, the view shows Nome, b and Q. Here Q is the incoming flow,
                // not the captured discharge Qc.
                if (ac.mode == 0) ac.columns = "Nome;b;Q";
            }
            return ac;
        }

        #region Geometria

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza cunetta")]
        [Description("Larghezza della cunetta")]
        [Category(catGeometria)]
        public double b
        {
            get { return getVarD("b"); }
            set { setVar("b", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza griglia")]
        [Description("Larghezza della griglia")]
        [Category(catGeometria)]
        public double l
        {
            get { return getVarD("l"); }
            set { setVar("l", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Lunghezza griglia")]
        [Description("Lunghezza della griglia" + csiConstants.NEWLINE + "Con il pulsante è possibile calcolare la lunghezza necessaria" + csiConstants.NEWLINE + "Dipende dal rapporto Ae/A e dalla velocità ed altezza della corrente in arrivo")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }

        [DisplayName("Rapporto Ae/A")]
        [Description("Rapporto area efficace/area totale" + csiConstants.NEWLINE + "Pari a n*a/l" + csiConstants.NEWLINE + "a=larghezza fessure n=numero di fessure" + csiConstants.NEWLINE + "Influenza la lunghezza necessaria")]
        [Category(catGeometria)]
        public double p
        {
            get { return getVarD("p"); }
            set { setVar("p", value); }
        }

        [DisplayName("Posizione")]
        [Category(catGeometria)]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            // Falls back to the first entry of _ListofTipoPosizione, "in direzione della
            // corrente".
            get { return getCheckString("Posizione", _ListofTipoPosizione[0]); }
            set { setVar("Posizione", value); }
        }

        [Description("Presenza del marciapiede" + csiConstants.NEWLINE + "Se non esiste il deflusso avviene sui quattro lati della griglia")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Marciapiede
        {
            // Stored through setVarB as a boolean, separately from the numeric keys read with
            // getVarD.
            get { return getVarB("Marciapiede"); }
            set { setVarB("Marciapiede", value ); }
        }

        [DisplayName("Pendenza griglia")]
        [Description("Pendenza della griglia")]
        [Category(catGeometria)]
        public double J
        {
            get { return getVarD("J"); }
            set { setVar("J", value); }
        }

        #endregion

        #region Corrente
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata della corrente nella cunetta")]
        [Category(catCorrente)]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità corrente")]
        [Description("Velocità di arrivo della corrente nella cunetta" + csiConstants.NEWLINE + "Influenza la lunghezza necessaria")]
        [Category(catCorrente)]
        public double v
        {
            get { return getVarD("v"); }
            set { setVar("v", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Tirante idrico")]
        [Description("Tirante idrico" + csiConstants.NEWLINE + "Influenza la lunghezza necessaria")]
        [Category(catCorrente)]
        public double y
        {
            get { return getVarD("y"); }
            set { setVar("y", value); }
        }
        #endregion

        #region Risultati
        [DisplayName("Efficienza parziale")]
        [Description("Efficienza parziale [%]" + csiConstants.NEWLINE + "Dipende dal rapporto b/l")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E0
        {
            get { return getVarD("E0"); }
        }

        [DisplayName("Efficienza totale")]
        [Description("Efficienza totale [%]" + csiConstants.NEWLINE + "Dipende dalla lunghezza della griglia e dalla velocità di arrivo")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E
        {
            get { return getVarD("E"); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata della caditoia")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qc
        {
            get { return getVarD("Qc"); }
        }
        #endregion

        // Ricalcola i risultati
        public override bool recalc(string name)
        {
            double Eo = libf_Qstrade.calc_Eo_Caditoia(l, b); // Elementi di accumulo
            // The position defaults to along the flow. Any Posizione text containing
            // "trasversale", such as the second list entry, switches to the transverse case.
            libf_Qstrade.grata_posizione pos = libf_Qstrade.grata_posizione.direzione_corrente;
            if (Posizione.Contains("trasversale")) pos = libf_Qstrade.grata_posizione.trasversale_corrente;
            // Total efficiency comes from the chosen position, grid length L, grid width l, gutter
            // width b, slope J and velocity v.
            double Etot = libf_Qstrade.calc_E_Caditoia(pos, L, l, b, J, v);

            setVar("E0", Eo * 100);
            setVar("E", Etot * 100);
            // E must be stored before this line, because Qc reads it back as a percentage. For
            // example, Q = 20 l/s and E = 75 give Qc = 20 * 75 / 100 = 15 l/s.
            setVar("Qc", Q * E / 100);

            return true;
        }

        /// <summary>
        /// Calcola il valore della variabile varname
        /// </summary>
        /// <param name="varname">Variabile da calcolare</param>
        /// <param name="value">Valore inizializzato</param>
        /// <returns>Nuovo valore</returns>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("L"))
            {
                // The required length depends on the area ratio p, depth y and velocity v. Any
                // other name returns the incoming value.
                double L = libf_Qstrade.calc_L_Griglia(p, y, v);
                return L;
            }
            else return value;
        }

        /// <summary>
        /// Order matters: index 0 is the default for setDefault and for the Posizione getter.
        /// </summary>
        public static string[] _ListofTipoPosizione = new string[]
        {
            "in direzione della corrente",
            "trasversale alla corrente"
        };

        // TypeConverter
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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only Posizione receives this list. Any other property using this converter gets
                // null.
                if (context.PropertyDescriptor.Name.Equals("Posizione")) return new StandardValuesCollection(_ListofTipoPosizione); else return null;
            }
        }
    }

    /// <summary>
    /// Builds a single-slope or double-slope triangular section from B and H (and b1, h1), using
    /// Gauckler-Strickler roughness Ks. It then evaluates velocity V and discharge Q at depth h and
    /// slope Pendenza.
    /// </summary>
    public class csiCalcCunettaStradaleTriangolare : csiCalcObject
    {
        /// <summary>
        /// Assigned by recalc when Pendenza is non-zero. It starts as null.
        /// </summary>
        public sezIdr sez = null;

        // Categorie (serve per il riconoscimento stringhe in traduzione)
        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catProgetto = "C) Progetto";
        public const string catRisultati = "D) Risultati";

        public csiCalcCunettaStradaleTriangolare(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCalcCunettaStradaleTriangolare(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiCalcCunettaStradaleTriangolare(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        // Valori di default
        public override void setDefault()
        {
            base.setDefault();
            // Copies the last object of this type and renames it. The lines that follow give
            // starting values to zero fields.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            if (Tipo.Equals("")) setVar("Tipo", _ListofTipo[0]);
            if (B == 0) setVar("B", 0.3);
            if (H == 0) setVar("H", 0.5);
            if (Ks == 0) setVar("Ks", 70);
            if (Pendenza == 0) setVar("Pendenza", 1);
            // H is set before h is derived from it, so with H = 0.5 the default depth is 0.8 * 0.5
            // = 0.4.
            if (h == 0) setVar("h", 0.8 * H);
        }

        // Riconoscimento tipo
        public override string objectName()
        {
            return "CalcCunettaStradaleTriangolare";
        }

        public override int csiType()
        {
            return 3258;
        }

        // Icona associata all'oggetto
        public override int getIcon(int mode)
        {
            return (int)csiObject.csiIcon.WATER_CUNETTASTRADALETRIANGOLARE;
        }

        // Controlli prima dell'inserimento
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");

                return csiCheck.getTrue();
            }

            return csiCheck.getTrue();
        }

        // Nasconde le proprietà con _HIDE
        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>();

            // The single-slope type hides b1 and h1, which only the double-slope section uses. The
            // literal must stay equal to _ListofTipo[0].
            if (Tipo.Equals("semplice")) hide.AddRange(new string[] { "b1", "h1" }); // doppia pendenza

            return hide.ToArray();
        }

        // Comando eseguito sull'oggetto
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            // Action 99 recomputes V and Q, using param3 as the name of the changed property.
            if (action == 99) return recalc(param3);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            { // Comando EDIT delle finestre di view
                // The EDIT view in mode 0 lists Nome, B, H and Q.
                if (ac.mode == 0) ac.columns = "Nome;B;H;Q";
            }
            return ac;
        }

        // Ricalcola i risultati
        // Determina il cunetta sezioni e calcola portata e velocità
        public override bool recalc(string name)
        {
            // When recalc is called for Tipo, a zero b1 or h1 is seeded at half of B or H. For
            // example, B = 0.3 and H = 0.5 give b1 = 0.15 and h1 = 0.25.
            if (name.Equals("Tipo"))
            {
                if (b1 == 0) setVar("b1", B * 0.5);
                if (h1 == 0) setVar("h1", H * 0.5);
            }

            // With zero slope nothing is recomputed, and the V and Q stored earlier remain.
            if (Pendenza != 0)
            {
                // The first list entry builds a sezCunettaT. Any other type builds a sezCunettaT2
                // with the break point b1, h1. Both use the GS formula with Ks.
                if (Tipo.Equals(_ListofTipo[0])) sez = new sezCunettaT("Sez", B, H, sezIdr.TipoFormulaPL.GS, Ks);
                else sez = new sezCunettaT2("Sez", B, H, b1, h1, sezIdr.TipoFormulaPL.GS, Ks);

                // Pendenza is a percentage, so the section receives it as a fraction: 1 % is
                // passed as 0.01.
                double v = sez.getVu(h, Pendenza / 100);
                // Multiplied by 1000 to match the litri_sec unit of Q, so 0.012 from getQu is
                // stored as 12.
                double Q = sez.getQu(h, Pendenza / 100) * 1000;

                setVar("V", v);
                setVar("Q", Q);
            }

            return true;
        }

        #region Proprietà

        [DisplayName("Tipo")]
        [Description("Tipo di cunetta")]
        [Category(catSezione)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            // Defaults to "semplice", the first entry of _ListofTipo, which recalc also compares
            // against.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza")]
        [Description("Larghezza massima in superficie")]
        [Category(catSezione)]
        public double B
        {
            get { return getVarD("B"); }
            set { setVar("B", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza")]
        [Description("Altezza")]
        [Category(catSezione)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza primo tratto")]
        [Description("Larghezza del primo tratto fino al cambio pendenza")]
        [Category(catSezione)]
        public double b1 // _HIDE
        {
            get { return getVarD("b1"); }
            set { setVar("b1", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza intermedia")]
        [Description("Altezza d'acqua in corrispondenza del cambio pendenza")]
        [Category(catSezione)]
        public double h1 // _HIDE
        {
            get { return getVarD("h1"); }
            set { setVar("h1", value); }
        }

        [Description("Coefficiente di scabrezza GS")]
        [Category(catSezione)]
        public double Ks
        {
            get { return getVarD("Ks"); }
            set
            {
                // The value is checked as a GS roughness. A non-empty message is shown, and the
                // previous Ks is kept.
                string mess = DefNet.checkScabrezza("GS", value); // Default su GS
                if (!mess.Equals("")) csiActionCommand.ShowMessage(component, this, mess); else setVar("Ks", value);
            }
        }

        [Description("Pendenza della cunetta [%]")]
        [Category(catProgetto)]
        [Range("[0.01;100]")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set
            {
                // A value that fails checkRange, for a property that carries the range [0.01;100],
                // is not stored. showRange is called instead.
                if (checkRange("Pendenza", value)) setVar("Pendenza", value);
                else showRange("Pendenza");
            }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Tirante idrico")]
        [Description("Tirante idrico")]
        [Category(catProgetto)]
        public double h
        {
            get { return getVarD("h"); }
            set { setVar("h", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }

        #endregion

        /// <summary>
        /// Index 0 is the default type and selects sezCunettaT in recalc. getHideProperties
        /// compares against the same text.
        /// </summary>
        public static string[] _ListofTipo = new string[]
        {
            "semplice",
            "a doppia pendenza"
        };

        // TypeConverter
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only Tipo receives this list. Other properties get null and so offer no
                // drop-down.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo); else return null;
            }
        }
    }
}
