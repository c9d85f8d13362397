/*
 * Models a vertical flue duct of type 585, the destination type that zenlelixCanaleImpiantoFumi
 * accepts. Unlike the horizontal channel, it reads temperatures and smoke velocity as arrays with
 * one entry per level. getTooltip labels each entry with a type 400 object's name, and "Tetto" for
 * the entry past the last level. addToSchema creates a new duct spanning all type 400 levels, and
 * getCommands adds a command for the tipologia parameters when a tipologia is set. Origin and
 * destination are hidden, and verify mode always passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa{
    using zenlelixRecordType = Int32;
    using zenlelixApertura = zenlelixComponent.zenlelixApertura;
    using zenlelixFuncCode = Int32;

    public class zenlelixCondottoImpiantoFumi : zenlelixFlowSegment
    {
        private const string catGenerale = "A) Generale";
        private const string catGeometria = "C) Geometria";
        private const string catFumi = "R.1) Fumi";
        private const string catAria = "R.2) Aria";

        public zenlelixCondottoImpiantoFumi(zenlelixComponent component) : base(component) { }
        /// <summary>
        /// This constructor does not call init, so _ListofTipo is not set by it.
        /// </summary>
        public zenlelixCondottoImpiantoFumi(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixCondottoImpiantoFumi(zenlelixComponent component, int index, bool bInit) : base(component, index) { this.init(); }


        public override void init()
        {
            base.init();
            // Tipo takes these values, and getTooltip filters the smoke and air rows by substring.
            _ListofTipo = new string[] {"fumo", "aria", "coassiale"};
        }

        public override void setDefault()
        {
            base.setDefault();
            // The generated name comes from the component for type 585.
            Nome = this.component.getNextName(this.zenlelixType(), "");
        }

        public override string objectName() { return "CondottoImpiantoFumi"; }
        public override string objectListName() { return "CondottiImpiantoFumi"; }
        public override int zenlelixType() { return 585; }
        public override int getIcon(int mode) { return 1024; }

        public override string[] getHideProperties()
        {
            List<string> strings = new List<string>(base.getHideProperties());
            // Origine and Recapito are hidden, since this class lists no origin or destination
            // types of its own.
            strings.Add("Origine");
            strings.Add("Recapito");
            return strings.ToArray();
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            // Each type 400 object supplies the label for the temperature row with the same index.
            zenlelixObject[] objects = component.getObjectsFS(400, "", "quota_pc");
            string s = "Camino " + Nome;
            s += "\r\n" + Tipologia;
            s += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            // With no type 400 objects, the tooltip stops after name, tipologia and length.
            if(objects != null && objects.Length != 0)
            {
                // The rule is the same as in the channel tooltip: "fumo" shows only smoke, "aria"
                // shows only air, and "coassiale" shows both.
                if(!this.Tipo.Contains("aria"))
                {
                    s += "\r\nFumi";
                    // Rows run up to the shortest of the three arrays and the level count plus
                    // one, so no index goes out of range. For example, 3 levels and arrays of
                    // length 5 give 4 rows, and the fourth is labelled Tetto.
                    if(this.T_fumi != null && Ti_fumi != null && Tu_fumi != null)
                    for(int tr=1;tr <= ExtMath.Min(Ti_fumi.Length, T_fumi.Length, Tu_fumi.Length, objects.Length+1);tr++)
                    {
                        string nome = "Tetto";
                        if(tr <= objects.Length)
                            nome = objects[tr - 1].getVarS("Nome");
                        s += "\r\n" + nome + ": Ti=" + Ti_fumi[tr-1].ToString("0.##") + " Tmedia=" + T_fumi[tr-1].ToString("0.##") + " Tu=" + Tu_fumi[tr-1].ToString("0.##");    
                    }
                }
                if(!this.Tipo.Contains("fumo"))
                {
                    s += "\r\nAria";
                    // The air rows use the same bound as the smoke rows, and they are skipped when
                    // any of the three arrays is null.
                    if(this.T_aria != null && Ti_aria != null && Tu_aria != null)
                    for(int tr=1;tr <= ExtMath.Min(Ti_aria.Length, T_aria.Length, Tu_aria.Length, objects.Length+1);tr++)
                    {
                        string nome = "Tetto";
                        if(tr <= objects.Length)
                            nome = objects[tr - 1].getVarS("Nome");
                        s += "\r\n" + nome + ": Ti=" + Ti_aria[tr-1].ToString("0.##") + " Tmedia=" + T_aria[tr-1].ToString("0.##") + " Tu=" + Tu_aria[tr-1].ToString("0.##");    
                    }
                }
            }
            return s;
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            // Verify mode passes unconditionally. Insert and edit checks are left to the base
            // class.
            if (mode == checkMode.verify)
                return zenlelixCheck.getTrue();
            return base.getCheck(mode);
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
        }

        public override bool IsVertical() { return true; }

        /// <summary>
        /// Creates a new type 585 record and gives it a vertical polyline at x = count*10 that
        /// spans every type 400 level, one unit beyond each end.
        /// </summary>
        public static zenlelixCondottoImpiantoFumi addToSchema(zenlelixComponent component, string Nome)
        {
            zenlelixCondottoImpiantoFumi objX = (zenlelixCondottoImpiantoFumi)component.getObject(585, 0);
            objX.createDataRow();
            objX.setDefault();
            if (!Nome.Equals(""))
                objX.Nome = Nome;
            int count = component.getDataCount(585);
            zenlelixObject[] objects = component.getObjects(400);
            // With no type 400 objects it returns null after the record is created but before
            // addNewObject runs.
            if (objects == null || objects.Length == 0)
                return null;
            List<point3D> pts = new List<point3D>();
            // The points are: one point 1 above the last level, one per level, then one point 1
            // below the first level. For example, count 2 and levels at 0 and 3 give (20,4),
            // (20,0), (20,3), (20,-1).
            pts.Add(new point3D(count * 10, objects[objects.Length - 1].getVarD("quota_pc") + 1));
            for (int i = 1; i <= objects.Length; i++)
            {
                double v = objects[i - 1].getVarD("quota_pc");
                pts.Add(new point3D(count * 10, v));
            }
            pts.Add(new point3D(count * 10, objects[0].getVarD("quota_pc") - 1));
            // Coordinates are stored for draw mode 4, and then the default tipologia is assigned.
            objX.saveCoords(4, pts.ToArray());
            objX.Tipologia = "inoxCoassiale-80-130c";
            component.addNewObject(objX);

            return objX;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Stile;Origine;Recapito";
            }
            return ac;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> dic = base.getCommands();
            // A null base result becomes an empty dictionary, so callers always get a dictionary
            // back.
            if (Object.Equals(dic, null)) dic = new Dictionary<string, zenlelixActionCommand>();

            zenlelixTipologia tipologia = getTipologia();
            // Without a tipologia, no command is added.
            if (!Object.Equals(tipologia, null))
            {
                zenlelixActionCommand cmd1 =
                    new zenlelixActionCommand(tipologia.component, this);
                // Command 30 targets object type 208 by the tipologia's ID and is shown in the
                // edit, CAD and list views for a single object at a time.
                cmd1.cmd = 30;
                cmd1.ot_type = 208;
                cmd1.objID = tipologia.ID;
                cmd1.icon = 1057;
                cmd1.bDataEditView = true;
                cmd1.bCADView = true;
                cmd1.bDataListView = true;
                cmd1.title = "Parametri tipologia";
                cmd1.bMultipleAction = false;
                // The command is keyed by its title, so Dictionary.Add throws ArgumentException if
                // the base already returned a "Parametri tipologia" entry.
                dic.Add(cmd1.title, cmd1);
            }

            return dic;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string funcName = component.getCommandKey(this.getCommands(), action);
            // Execution is handled entirely by the base class, and its result is returned.
            bool res = base.ExecuteAction(sender, action, param1, param2, param3);

            return res;
        }

        #region EXTENDED
        public void OnChangeTipo()
        {

        }

        /// <summary>
        /// Moving the base point does not update any connected segments.
        /// </summary>
        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
        }
        public zenlelixEdificio getEdificio()
        {
            // Fetches the type 408 object at index 1. The cast throws if that object is not a
            // zenlelixEdificio.
            return (zenlelixEdificio)this.component.getObject(408, 1);
        }
        public override void initResult()
        {
        }

        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            // Returns 0 for any name, direction or end element.
            double res = 0;
            return res;
        }
        public override zenlelixVerifica getVerifica(int mode)
        {
            // Verification passes with the message OK.
            return zenlelixVerifica.getTrue("OK");
        }
        public bool updateDiramazioni(zenlelixDrawMode mode)
        {
            // Always reports that no branch changed.
            bool res = false;
            return res;
        }
        #endregion

        [SdM(uSdM.mm, uSdM.mm), DisplayName("Rugosità"), Description("Rugosità della tubazione"), Category(catGeometria)]
        public double K
        {
            // Each read looks up Kcw for the current tipologia (default 1), stores it as K and
            // returns what setVarD returns. getTipologia must not be null.
            get { return setVarD("K", component.getTipologiaParameter(getTipologia().Nome, "Kcw", 1d)); }
        }

        [SdM(uSdM.mm, uSdM.mm), DisplayName("Spessore dell'isolante"), Description("Spessore dell'isolante termico"), Category(catGeometria)]
        public double iso_spess
        {
            // This follows the same look-up-and-store pattern with the key iso-spess and a default
            // of 0.
            get { return setVarD("iso_spess", component.getTipologiaParameter(getTipologia().Nome, "iso-spess", 0d)); }
        }

        [DisplayName("Accidentalità"), Description("Valore della accidentalità lungo il canale"), Category(catGeometria)]
        public double kconcV
        {
            get { return getVarD("kconcV"); }
            set { setVar("kconcV", value); }
        }

        #region FUMI
        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura media"), Description("Temperatura"), Category(catFumi)]
        public double[] T_fumi
        {
            // The per-level arrays are read with getVarDA. getTooltip tolerates null arrays and
            // unequal lengths.
            get { return getVarDA("T_fumi"); }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura ingresso"), Description("Temperatura di ingresso"), Category(catFumi)]
        public double[] Ti_fumi
        {
            get { return getVarDA("Ti_fumi"); }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura uscita"), Description("Temperatura di uscita"), Category(catFumi)]
        public double[] Tu_fumi
        {
            get { return getVarDA("Tu_fumi"); }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura parete interna"), Description("Temperatura della parete interna"), Category(catFumi), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tiob_fumi
        {
            // The inner-wall temperature is a single scalar, not a per-level array.
            get { return getVarD("Tiob_fumi"); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità"), Description("Velocità"), Category(catFumi)]
        public double[] V_fumi
        {
            // Smoke velocity is a per-level array, while V_aria is a scalar.
            get { return getVarDA("V_fumi"); }
        }

        [SdM(uSdM.kPa, uSdM.kPa), DisplayName("Perdita di carico a metro"), Description("Perdita di carico totale a metro nella montante"), Category(catFumi), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH_m_fumi
        {
            get { return getVarD("DH_m_fumi"); }
        }

        [SdM(uSdM.kPa, uSdM.kPa), DisplayName("Perdita di carico"), Description("Perdita di carico totale nella montante"), Category(catFumi), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH_fumi
        {
            // This reads the key "H_fumi", not "DH_fumi".
            get { return getVarD("H_fumi"); }
        }
        #endregion

        #region ARIA
        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura media"), Description("Temperatura"), Category(catAria)]
        public double[] T_aria
        {
            get { return getVarDA("T_aria"); }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura ingresso"), Description("Temperatura di ingresso"), Category(catAria)]
        public double[] Ti_aria
        {
            get { return getVarDA("Ti_aria"); }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura uscita"), Description("Temperatura di uscita"), Category(catAria)]
        public double[] Tu_aria
        {
            get { return getVarDA("Tu_aria"); }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura parete interna"), Description("Temperatura della parete interna"), Category(catAria), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tiob_aria
        {
            // The air inner-wall temperature is a scalar, like Tiob_fumi.
            get { return getVarD("Tiob_aria"); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità"), Description("Velocità"), Category(catAria), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V_aria
        {
            get { return getVarD("V_aria"); }
        }

        [SdM(uSdM.kPa, uSdM.kPa), DisplayName("Perdita di carico a metro"), Description("Perdita di carico totale a metro nella montante"), Category(catAria), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH_m_aria
        {
            get { return getVarD("DH_m_aria"); }
        }

        [SdM(uSdM.kPa, uSdM.kPa), DisplayName("Perdita di carico"), Description("Perdita di carico totale nella montante"), Category(catAria), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH_aria
        {
            // This reads the key "H_aria", not "DH_aria".
            get { return getVarD("H_aria"); }
        }
        #endregion
    }
}
