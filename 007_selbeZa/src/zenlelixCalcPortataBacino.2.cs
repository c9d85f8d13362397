/*
 * Computes the peak discharge of a river basin: the user picks a method for the time of
 * concentration, and reading the results runs the chain Q, then Ip, then Tc. Q applies the
 * rational formula to Area, Phi and Ip. Ip applies the rain law to a, n and Tc. Tc comes from
 * calcTc for every method except Razionale, where the user enters it. Each of these getters writes
 * its value back with setVar, so the stored record holds whatever was last read, while recalc
 * itself computes nothing. Metodo also decides which inputs are hidden and which edit template is
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;


namespace selbeZa
{
    /// <summary>
    ///     Calcolo portata in un bacino idrografico
    /// </summary>

    public class csiCalcPortataBacino : csiCalcObject
    {
        /// <summary>
        /// The order matters. The first entry, Giandotti, is the fallback for Metodo, and each
        /// entry's position becomes the edit template suffix in getDataEditTemplate.
        /// </summary>
        static string[] _ListofMetodo = new[] { "Giandotti", "Ventura", "Pasini", "Kirpich", "Viparelli", "Razionale" };

        /// <summary>
        /// Turns Metodo into a drop-down in the property grid.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive standard values restrict the grid to the listed entries, so free text
            /// cannot be typed.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the Metodo property gets the method list; any other property using this
                // converter gets null and so no list.
                if (context.PropertyDescriptor.Name.Equals("Metodo")) return new StandardValuesCollection(_ListofMetodo);
                else return null;
            }
        }

        /// <summary>
        /// The letter prefixes sort the grid groups: basin data (B), then the rain law (L), then
        /// the results (R).
        /// </summary>
        const string catBacino = "B) Bacino";
        const string catPioggia = "L) Legge di pioggia";
        const string catRisultati = "R) Risultati";


        #region costruttori

        public csiCalcPortataBacino(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCalcPortataBacino(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiCalcPortataBacino(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        #endregion

        #region interfaccia

        /// <summary>
        /// Imposta i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Starts from the values of the stored object of the same type. The copy overwrites
            // Nome as well, which is why a new name is assigned right after it.
            copyFrom(component.getObject(csiType()));

            Nome = component.getNextName(csiType(), "");
            // Only fields still at zero after the copy get a default. Examples: Area 1 km², runoff
            // coefficient 0.3, rain law a = 62 and n = 0.5, H = 50 m, L = 1 km.
            if (Area == 0) Area = 1;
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

        public override int csiType()
        {
            return 3269;
        }


        /// <summary>
        ///     Check for new object and exit database
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>

        public override csiCheck getCheck(checkMode mode)
        {
            // The check runs only for an insert; any other mode passes. The duplicate-name lookup
            // runs before the empty-name test, so an empty name already in the store is reported
            // as used, not as unassigned.
            if (mode == checkMode.insert)
            {
                // cerco un oggetto con lo stesso nome
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }
        /// <summary>
        ///     Copy from another csiCalcPortataBacino record
        /// </summary>
        /// <param name="csiObj"></param>

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The source must be a csiCalcPortataBacino, otherwise the cast throws
            // InvalidCastException. Only name, method, area, φ, a and n are copied.
            csiCalcPortataBacino src = (csiCalcPortataBacino)csiObj;
            // Nome is copied as well, so a caller that wants a new record has to rename it before
            // the insert check.
            Nome = src.Nome;
            Metodo = src.Metodo;
            Area=src.Area;
            Phi = src.Phi;
            a = src.a;
            n = src.n;
        }

        /// <summary>
        /// Ritorna le proprietà da nascondere nel property_grid
        /// </summary>
        /// <returns>La lista delle proprietà nascoste</returns>
        public override string[] getHideProperties()
        {
            // Each branch hides the basin inputs that the chosen method's Tc formula does not
            // take. Area stays visible in every case because Q needs it. For example, Kirpich
            // reads Zmax, Zo, L and Lm, so it hides H, Im, Alfa and V. If Metodo matches no entry,
            // nothing is hidden.
            List<string> lst = new List<string>();
            if (Metodo.Equals("Giandotti"))
                lst.AddRange(new[] { "Im", "Alfa", "Zmax", "Zo", "Lm", "V" });
            else if (Metodo.Equals("Ventura"))
                lst.AddRange(new[] { "Alfa", "Zmax", "Zo", "Lm", "V", "L", "H" });
            else if (Metodo.Equals("Pasini"))
                lst.AddRange(new[] { "H", "Zmax", "Zo", "Lm", "V" });
            else if (Metodo.Equals("Kirpich"))
                lst.AddRange(new[] { "H", "Im", "Alfa", "V" });
            else if (Metodo.Equals("Viparelli"))
                lst.AddRange(new[] { "Im", "Alfa", "Zmax", "Zo", "Lm", "H" });
            else if (Metodo.Equals("Razionale"))
                lst.AddRange(new[] { "Lm", "Im", "H", "L", "V", "Im", "Alfa", "Zmax", "Zo", });
            return lst.ToArray();
        }

        /// <summary>
        ///     Template di editing a seconda del metodo
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>


        public override string getDataEditTemplate(int mode)
        {
            string t = component.getDataEditTemplateFilename(this, mode);
            if (!t.Equals(""))
            {
                // The method's position in _ListofMetodo picks the template variant. For example,
                // "Kirpich" is at index 3, so "_3" is passed to ExtPath.AppendTo. No suffix is
                // added when the base filename is empty.
                int index = ExtStrings.indexOf(Metodo,_ListofMetodo);
                t = ExtPath.AppendTo(t, "_" + index.ToString());
            }
            return t;
        }

        /// <summary>
        ///     Elenco dei comandi agibili dall'utente
        /// </summary>
        /// <returns></returns>

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Returns the base command set unchanged. ExecuteAction looks action keys up in it.
            Dictionary<string, csiActionCommand> lst = base.getCommands();
            return lst;
        }

        /// <summary>
        ///     Chiamata per esterno, risponde a eventuali comandi
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0, sets the displayed columns. Tc and Q are computed getters,
            // so filling those columns also recomputes and stores them.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Metodo;Area;Phi;a;n;Tc;Q";
            }
            return ac;
        }


        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(this.getCommands(), action);
            // Action 99 treats param3 as the name of the changed property and routes it to recalc.
            // Every other action goes to the base class.
            if (action == 99) return recalc(param3);
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        #endregion
        #region ricalcoli



        /// <summary>
        /// Dispatches on Metodo to the matching libf_QPioggia formula, passing only that method's
        /// inputs. For "Razionale" or an unrecognised method it returns 0, but the Tc getter never
        /// calls it for Razionale.
        /// </summary>
        public double calcTc()
        {
            double tc=0;
            if (Metodo.Equals("Giandotti")) tc = libf_QPioggia.calcTc_Giandotti(Area, L, H);
            else if (Metodo.Equals("Ventura")) tc = libf_QPioggia.calcTc_Ventura(Area, Im);
            else if (Metodo.Equals("Pasini")) tc = libf_QPioggia.calcTc_Pasini(Alfa,Area,L,Im);
            else if (Metodo.Equals("Kirpich")) tc = libf_QPioggia.calcTc_Kirpich(Zmax, Zo, L, Lm);
            else if (Metodo.Equals("Viparelli")) tc = libf_QPioggia.calcTc_Viparelli(L,V);
            return tc;
        }


        /// <summary>
        /// Uses the same formula as the Q getter but does not store the result. Reading Ip still
        /// refreshes Tc and Ip.
        /// </summary>
        public double calcQ()
        {
            double Q=0;
            Q= libf_QPioggia.calcQBacino_razionale(Area,Phi,Ip);
            return Q;
        }

        public void resetCalc()
        {
        }

        /// <summary>
        ///     Ricalcolo delle property a seconda del metodo
        /// </summary>
        /// <param name="name">Nome della property modificata</param>
        /// <returns>True se ricacolata la maschera</returns>
        public override bool recalc(string name)
        {
            // Nothing is recomputed here, because Tc, Ip and Q are computed in their getters each
            // time the grid reads them. Returning true lets the grid read them again.
            resetCalc();
            return true;
        }

        #endregion


        /// <summary>
        /// Shares the "A)" category from csiCalcInvarianza, so the method choice sorts above the
        /// basin, rain and result groups.
        /// </summary>
        [DisplayName("Metodo di calcolo")]
        [Description("Metodo di calcolo della portata")]

        [Category(csiCalcInvarianza.catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Metodo
        {
            get { return getCheckString("Metodo", _ListofMetodo[0]); }
            set { setVar("Metodo", value); }
        }

        /// <summary>
        /// Entered in km², with six decimals shown so small basins keep their precision.
        /// </summary>
        [SdM(uSdM.kmq, uSdM.kmq)]
        [Description("Area del bacino")]
        [Category(catBacino)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(6)]
        public double Area
        {
            get { return getVarD("Area"); }
            set { setVar("Area", value); }
        }
        [DisplayName("Coeff. di afflusso")]
        [Description("Coefficiente di afflusso [adim]")]
        [Category(catBacino)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }


        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coeff. a")]
        [Description("a")]
        [Category(catPioggia)]
        public double a
        {
            get { return getVarD("a"); }
            set { setVar("a", value); }
        }

        [DisplayName("Coeff. n")]
        [Description("n [adim]")]
        [Category(catPioggia)]
        public double n
        {
            get { return getVarD("n"); }
            set { setVar("n", value); }
        }



        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Dislivello medio")]
        [Description("Dislivello medio rispetto alla sezione di chiusura")]
        [Category(catBacino)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota massima")]
        [Description("Quota massima nel bacino")]
        [Category(catBacino)]
        public double Zmax
        {
            get { return getVarD("Zmax"); }
            set { setVar("Zmax", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota minima")]
        [Description("Quota minima nella sezione di chiusura")]
        [Category(catBacino)]
        public double Zo
        {
            get { return getVarD("Zo"); }
            set { setVar("Zo", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità di percorrenza")]
        [Description("Velocità di percorrenza")]
        [Category(catBacino)]
        public double V
        {
            get { return getVarD("V"); }
            set { setVar("V", value); }
        }

        /// <summary>
        /// Length in km, shown with three decimals. Giandotti, Pasini, Kirpich and Viparelli read
        /// it.
        /// </summary>
        [SdM(uSdM.km, uSdM.mi)]
        [DisplayName("Lunghezza asta principale")]
        [Description("Lunghezza asta principale")]
        [Category(catBacino)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }
        [DisplayName("Pendenza media asta principale")]
        [Description("Pendenza media asta principale [m/m]")]
        [Category(catBacino)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Im
        {
            get { return getVarD("Im"); }
            set { setVar("Im", value); }
        }

        [DisplayName("Coeff. Pasini")]
        [Description("Coeff. Pasini")]
        [Category(catBacino)]
        public double Alfa
        {
            get { return getVarD("Alfa"); }
            set { setVar("Alfa", value); }
        }


        [SdM(uSdM.km, uSdM.mi)]
        [DisplayName("Massima distanza")]
        [Description("Massima distanza percorsa dall'acqua")]
        [Category(catBacino)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lm
        {
            get { return getVarD("Lm"); }
            set { setVar("Lm", value); }
        }

        /// <summary>
        /// Displayed in hours. It is the link between the chosen method and the rain intensity.
        /// </summary>
        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione")]
        [Category(catBacino)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tc
        {
            // For every method except Razionale, each read recomputes Tc and stores it with
            // setVarD, so any stored value is replaced. The setter only takes effect under
            // Razionale, the one method where Tc is an input.
            get { if (Metodo.Equals("Razionale")) return getVarD("Tc"); else return setVarD("Tc",calcTc()); }
            set {if (Metodo.Equals("Razionale")) setVar("Tc", value);}
        }

        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Intensità di pioggia")]
        [Description("Intensità di pioggia")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ip
        {
            // Each read goes through Tc, so the method formula runs again before the rain law is
            // applied. The result is stored under "Ip".
            get { double Ip = libf_QPioggia.calcIp(a, n, Tc); setVar("Ip", Ip); return Ip; }
        }



        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata")]
        [Description("Portata del bacino")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Q
        {
            // Reading Q triggers the whole chain (Tc, then Ip, then Q) and stores all three
            // values. This is how the results reach the record without any work in recalc.
            get { double q = libf_QPioggia.calcQBacino_razionale(Area, Phi, Ip); setVar("Q", q); return q; }
        }
    }
}
