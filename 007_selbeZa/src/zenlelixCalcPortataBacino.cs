/*
 * Computes a catchment's peak discharge with the rational formula. The time of concentration Tc
 * comes from one of five empirical methods picked by Metodo, or is typed in directly when Metodo
 * is "Razionale". The method decides which inputs are hidden, which edit template is used and
 * which library formula calcTc calls. Results are computed lazily by getters: reading Q reads Ip,
 * which reads Tc, which calls calcTc, and each getter also stores its value in the variable store.
 * Because of this, recalc has no work to do and simply returns true.
 */
using ciDataTable;
using selbeZa.CAD.Mono;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace selbeZa
{
    public class zenlelixCalcPortataBacino : zenlelixCalcObject
    {
		private const string catBacino = "B) Bacino";
		private const string catPioggia = "L) Legge di pioggia";
		private const string catRisultati = "R) Risultati";

		public zenlelixCalcPortataBacino(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixCalcPortataBacino(zenlelixComponent component, int index) : base(component, index)
        {
        }
        public zenlelixCalcPortataBacino(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
        }
        /// <summary>
        /// Unlike a plain base reset, this copies the component's object for this type, assigns the
        /// next free name and then fills only the inputs that are still zero, for example Phi 0.3,
        /// a 62 and n 0.5.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
            if(Area==0) Area=1;
            if (Phi == 0) Phi = 0.3;
            if (a == 0) a = 62;
            if (n == 0) n = 0.5;
            if (H == 0) H = 50;
            if (L == 0) L = 1;
        }
        public override int getIcon(int mode)
        {
            return 1166;
        }
        public override string objectName()
        {
            return "CalcPortataBacino";
        }
        public override int zenlelixType()
        {
            return 3269;
        }
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            if (mode == zenlelixObject.checkMode.insert)
            {
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                    return zenlelixCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals(""))
                    return zenlelixCheck.getFalse("Nome non assegnato");
                zenlelixCheck.getTrue();
            }
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// The direct cast throws InvalidCastException if the source is not of this type. Apart
        /// from base.copyFrom, only name, method, area, runoff coefficient and the two rain
        /// coefficients are copied here.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixCalcPortataBacino t = (zenlelixCalcPortataBacino)zenlelixObj;
            Nome = t.Nome;
            Metodo = t.Metodo;
            Area = t.Area;
            Phi = t.Phi;
            a = t.a;
            n = t.n;
        }
	    /// <summary>
	    /// The list starts empty rather than from the base hide list. Each method hides the inputs
	    /// its formula does not use, and any method not in the list hides nothing. "Razionale"
	    /// hides all geometry because Tc is entered directly.
	    /// </summary>
	    public override string[] getHideProperties()
        {
            List<string> hides = new List<string>();
            if (Metodo.Equals("Giandotti"))
                hides.AddRange(new string[] { "Im", "Alfa", "Zmax", "Zo", "Lm", "V" });
			else if (Metodo.Equals("Ventura"))
				hides.AddRange(new string[] { "Alfa", "Zmax", "Zo", "Lm", "V", "L","H" });
			else if (Metodo.Equals("Pasini"))
				hides.AddRange(new string[] { "H", "Zmax", "Zo", "Lm", "V" });
			else if (Metodo.Equals("Kirpich"))
				hides.AddRange(new string[] { "H", "Im", "Alfa", "V" });
			else if (Metodo.Equals("Viparelli"))
				hides.AddRange(new string[] { "Im", "Alfa", "Zmax", "Zo", "Lm","H" });
            else if (Metodo.Equals("Razionale"))
                hides.AddRange(new string[] { "Lm","Im", "H", "L", "V", "Im", "Alfa", "Zmax", "Zo"});
            return hides.ToArray();
        }
        /// <summary>
        /// The order matters: the first entry is the fallback for Metodo, and each entry's index is
        /// the template suffix.
        /// </summary>
        private static string[] _ListofMetodo = new string[] {"Giandotti","Ventura","Pasini","Kirpich","Viparelli", "Razionale"};
        /// <summary>
        /// Marks the values as standard and exclusive, so Metodo is edited as a closed drop-down of
        /// _ListofMetodo. Any other property gets null.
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
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Metodo"))
                {
                    return new StandardValuesCollection(_ListofMetodo);
                }
                return null;
            }
        }
        #region Metodo temp
        public override string getDataEditTemplate(int mode)
        {
            string tmp = component.getDataEditTemplateFilename(this, mode);
            if (!tmp.Equals(""))
            {
                // The template gets the method's position as a suffix: Giandotti gives "_0" and
                // Razionale gives "_5".
                int i = ExtStrings.indexOf(Metodo, _ListofMetodo );
                tmp = ExtPath.AppendTo(tmp, "_" + i.ToString());

            }
            return tmp;
        }
        #endregion
        #region Command
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            return base.getCommands();
        }
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Metodo;Area;Phi;a;n;Tc;Q";
 
            }
            return ac;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);
            // Action 99 recalculates, with param3 as the property name; every other action goes to
            // the base class.
            if (action == 99)
            {
                return recalc(param3);

            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        #region Properties
        [DisplayName("Metodo di calcolo"), Description("Metodo di calcolo della portata"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string Metodo { get { return getCheckString("Metodo", _ListofMetodo[0]); } set { setVar("Metodo", value); } }
        [SdM(uSdM.kmq, uSdM.kmq), Description("Area del bacino"), Category(catBacino), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal( 6)]
        public double Area { get { return getVarD("Area"); } set { setVar("Area", value); } }
        [DisplayName("Coeff. di afflusso"),Description("Coefficiente di afflusso [adim]"), Category(catBacino)]
        public double Phi { get { return getVarD("Phi"); } set { setVar("Phi", value); } }
        [SdM(uSdM.mm_h, uSdM.mm_h), DisplayName("Coeff. a"), Description(@"a"), Category(catPioggia)]
        public double a { get { return getVarD("a"); } set { setVar("a", value); } }
        [DisplayName("Coeff. n"), Description(@"n [adim]"), Category(catPioggia)]
        public double n { get { return getVarD("n"); } set { setVar("n", value); } }
        [SdM(uSdM.m, uSdM.m), DisplayName("Dislivello medio"), Description("Dislivello medio rispetto alla sezione di chiusura"), Category(catBacino), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H { get { return getVarD("H"); } set { setVar("H", value); } }
        [SdM(uSdM.m, uSdM.m), DisplayName("Quota massima"), Description("Quota massima nel bacino"), Category(catBacino)]
        public double Zmax { get { return getVarD("Zmax"); } set { setVar("Zmax", value); } }
        [SdM(uSdM.m, uSdM.m), DisplayName("Quota minima"), Description("Quota minima nella sezione di chiusura"), Category(catBacino)]
        public double Zo { get { return getVarD("Zo"); } set { setVar("Zo", value); } }
        [SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità di percorrenza"), Description("Velocità di percorrenza"), Category(catBacino)]
        public double V { get { return getVarD("V"); } set { setVar("V", value); } }
        [SdM(uSdM.km, uSdM.mi), DisplayName("Lunghezza asta principale"), Description("Lunghezza asta principale"), Category(catBacino), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(3)]
        public double L { get { return getVarD("L"); } set { setVar("L", value); } }
        [DisplayName("Pendenza media asta principale"), Description("Pendenza media asta principale [m/m]"), Category(catBacino), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Im { get { return getVarD("Im"); } set { setVar("Im", value); } }
        [DisplayName("Coeff. Pasini"), Description("Coeff. Pasini"), Category(catBacino)]
        public double Alfa { get { return getVarD("Alfa"); } set { setVar("Alfa", value); } }
        [SdM(uSdM.km, uSdM.mi), DisplayName("Massima distanza"), Description("Massima distanza percorsa dall'acqua"), Category(catBacino), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lm { get { return getVarD("Lm"); } set { setVar("Lm", value); } }
        [SdM(uSdM.ore, uSdM.ore), DisplayName("Tempo di corrivazione"), Description("Tempo di corrivazione"), Category(catBacino), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tc { get { if(Metodo.Equals("Razionale")) return getVarD("Tc"); return setVarD("Tc", calcTc()); } set { if (Metodo.Equals("Razionale")) setVar("Tc", value); } }

        [SdM(uSdM.mm_h, uSdM.mm_h), DisplayName("Intensità di pioggia"), Description("Intensità di pioggia"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ip { get { double i = libf_QPioggia.calcIp(a,n,Tc); setVar("Ip",i); return i; } }
        [SdM(uSdM.mc_sec, uSdM.mc_sec), DisplayName("Portata"), Description("Portata del bacino"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Q { get { double i = libf_QPioggia.calcQBacino_razionale(Area, Phi, Ip); setVar("Q", i); return i; } }
        #endregion

        /// <summary>
        /// Each method passes only its own inputs to the library. "Razionale", or any value not
        /// matched here, gives 0.
        /// </summary>
        public double calcTc()
        {
            double tc = 0;
            if (Metodo.Equals("Giandotti"))
            {
                tc = libf_QPioggia.calcTc_Giandotti(Area,L,H);
            }
            else if (Metodo.Equals("Ventura"))
            {
                tc = libf_QPioggia.calcTc_Ventura(Area, Im);
            }
            else if (Metodo.Equals("Pasini"))
            {
                tc = libf_QPioggia.calcTc_Pasini(Alfa, Area, L, Im);
            }
            else if (Metodo.Equals("Kirpich"))
            {
                tc = libf_QPioggia.calcTc_Kirpich(Zmax, Zo, L, Lm);
            }
            else if (Metodo.Equals("Viparelli"))
            {
                tc = libf_QPioggia.calcTc_Viparelli( L, V);
            }
            return tc;
        }
        /// <summary>
        /// Gives the same value as the Q getter but does not store "Q", although reading Ip still
        /// stores Ip and Tc.
        /// </summary>
        public double calcQ()
        {
            return libf_QPioggia.calcQBacino_razionale(Area, Phi, Ip);
        }
        public void resetCalc()
        {
        }
        /// <summary>
        /// resetCalc is empty, so this changes nothing; results are refreshed when the getters are
        /// read.
        /// </summary>
        public override bool recalc(string name)
        {
            resetCalc();
            return true;
        }
    }
}
