/*
 * Computes how many briglie a reach needs from its geometry, discharge and bed material. Every
 * property is a named variable read through getVarD/getVarS/getVarI and written with setVar.
 * Action 99 reaches recalc, which runs a VerIdr check on a rectangular section and stores depth,
 * velocity and flow regime. It then derives the compensation slope and the dam count from that
 * check. init fills zero inputs with defaults, and getCheck guards insertion by name.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcBriglie : csiCalcObject
    {
        /// <summary>
        /// Makes Sezione a fixed drop-down in the property grid: standard values are supported and
        /// exclusive, so free text cannot be typed.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool
            GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool
            GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the property named Sezione gets a list, taken from _ListofTipoSezione; any
                // other property using this converter gets null, meaning no standard values.
                if (context.PropertyDescriptor.Name.Equals("Sezione"))

                    return new TypeConverter.StandardValuesCollection(_ListofTipoSezione);
                return null;
            }
        }
        /// <summary>
        /// Choices for Sezione; the first entry is also the default handed to getCheckString by the
        /// Sezione getter, and recalc builds a sezRett whatever is stored here.
        /// </summary>
        public static string[] _ListofTipoSezione = new string[] { "Rettangolare" };
        /// <summary>
        /// Category labels group the properties in the grid; the letter prefixes set the order of
        /// the groups, which the grid sorts alphabetically.
        /// </summary>
        public const string catMaterialeAlveo = "B) Materiale alveo";
        public const string catTratto = "C) Tratto";
        public const string catMotoUniforme = "D) Moto uniforme";
        public const string catBriglia = "E) Briglia";
        public const string catSistemazione = "F) Sistemazione";

        /// <summary>
        /// This constructor never calls init, so zero inputs get no defaults until init runs; the
        /// overloads below call init always, or only when bInit is true.
        /// </summary>
        public csiCalcBriglie(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCalcBriglie(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiCalcBriglie(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies values from the object component.getObject returns for this type, then
            // replaces Nome with the one component.getNextName supplies, so the copy does not keep
            // the source's name.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();
            // Each default is applied only when the stored value is 0, so nonzero inputs survive
            // another init: Scabrezza 0 becomes 0.035, while 0.04 stays 0.04.
            if (Scabrezza == 0)
                Scabrezza = 0.035;
            if (d50 == 0)
                d50 = 0.05;
            if (gamma == 0)
                gamma = 2600;

        }

        public override string objectName()
        {
            return "CalcBriglie";
        }

        public override int csiType()
        {
            return 3321;
        }

        public override int getIcon(int mode)
        {
            return 1321;
        }

        /// <summary>
        /// On insert the duplicate-name test runs before the empty-name test, so an empty name
        /// already in use reports "Nome già utilizzato"; every other mode passes unchecked.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");
                return csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string command = component.getCommandKey(getCommands(), action);
            // Action 99 is the recalculation request: param3 goes to recalc as the name, and
            // recalc's result, which is false, is returned; other actions go to the base class.
            if (action == 99)
                return recalc(param3);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 has its list columns set to Nome and Descrizione; any other
            // command is returned unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Descrizione";
            return ac;
        }

        public override bool recalc(string name)
        {
            // Width and discharge must both be positive; otherwise nothing is recomputed, the
            // previous outputs stay stored and refresh is not called.
            if (Larghezza > 0 && Q > 0)
            {
                // iTratto is held as a percentage, so dividing by 100 gives the slope as a
                // fraction (8 becomes 0.08); the section is always a sezRett built from Larghezza
                // and Scabrezza with formula type MS.
                VerIdr ver = new VerIdr((sezIdr)new sezRett("R", Larghezza, 3, 0, sezIdr.TipoFormulaPL.MS, Scabrezza), iTratto / 100, Q);
                setVar("h", ver.hu);
                setVar("V", ver.sez.getVu(ver.hu, ver.pend));

                // The regime comes from comparing ver.hu with ver.hc: greater gives corrente
                // lenta, smaller corrente veloce, equal the critical state.
                if (ver.hu > ver.hc)
                    setVar("Corrente", "corrente lenta");
                else if (ver.hu < ver.hc)
                    setVar("Corrente", "corrente veloce");
                else
                    setVar("Corrente", "corrente in stato critico");

                double ic = libf_Idrogeologia.calc_pendenzaCompensazioneBriglia(gamma, d50, ver);
                // The compensation slope is returned as a fraction and stored multiplied by 100,
                // so it is a percentage like iTratto.
                setVar("ic", ic * 100);
                // Count = Ltratto × (reach slope − ic) / Hbriglia, e.g. 500 × (0.08 − 0.02) / 3 =
                // 10. It is negative when ic exceeds the reach slope. With Hbriglia 0, double
                // division gives infinity, or NaN when the numerator is also 0.
                double Nbriglie = (Ltratto * ((iTratto / 100) - ic)) / Hbriglia;
                setVar("Nbriglie", Nbriglie);
                // refresh runs only after every output has been written.
                refresh();

            }

            // Returns false in every case, including after a completed calculation.
            return false;
        }

        [SdM(uSdM.m,uSdM.yd)]
        [DisplayName("d50")]
        [Description("Dimensioni del materiale di alveo")]
        [Category(catMaterialeAlveo)]
        public double d50
        {
            get { return getVarD("d50"); }
            set { setVar("d50", value); }
        }

        [SdM(uSdM.kg_mc, uSdM.kg_mc)]
        [DisplayName("Peso specifico materiale")]
        [Description("Peso specifico del materiale di alveo")]
        [Category(catMaterialeAlveo)]
        public double gamma
        {
            get { return getVarD("gamma"); }
            set { setVar("gamma", value); }
        }

        [DisplayName("Sezione")]
        [TypeConverter(typeof(objStringConverter))]
        [Category(catTratto)]
        public string Sezione
        {
            get { return getCheckString("Sezione", _ListofTipoSezione[0]); }
            set { setVar("Sezione", value); }
        }

        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza")]
        [Description("Larghezza della sezione")]
        [Category(catTratto)]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }

        [DisplayName("Scabrezza")]
        [Description("Scabrezza formula di Manning-Strickler")]
        [Category(catTratto)]
        public double Scabrezza
        {
            get { return getVarD("Scabrezza"); }
            set { setVar("Scabrezza", value); }
        }

        [DisplayName("Lunghezza tratto")]
        [Description("Lunghezza del tratto")]
        [Category(catTratto)]
        public double Ltratto
        {
            get { return getVarD("Ltratto"); }
            set { setVar("Ltratto", value); }
        }

        [DisplayName("Pendenza tratto")]
        [Description("Pendenza del tratto in %")]
        [Category(catTratto)]
        public double iTratto
        {
            // A percentage, not a fraction; recalc divides it by 100.
            get { return getVarD("iTratto"); }
            set { setVar("iTratto", value); }
        }

        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata")]
        [Description("Portata nel torrente")]
        [Category(catMotoUniforme)]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [DisplayName("Tipo di corrente")]
        [Description("Tipo di corrente nel torrente")]
        [Category(catMotoUniforme)]
        public string Corrente
        {
            // Read-only; written only by recalc as one of three fixed texts.
            get { return getVarS("Corrente"); }
        }

        [SdM(uSdM.m_sec,uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità del torrente")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Tirante")]
        [Description("Velocità del torrente")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h
        {
            get { return getVarD("h"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza briglia")]
        [Description("Altezza della briglia")]
        [Category(catBriglia)]
        public double Hbriglia
        {
            get { return getVarD("Hbriglia"); }
            set { setVar("Hbriglia", value); }
        }

        [DisplayName("Pendenza compensazione")]
        [Description("Pendenza di compensazione in %")]
        [Category(catSistemazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ic
        {
            // Holds the percentage recalc stored, not the fraction used in the dam count.
            get { return getVarD("ic"); }
        }

        [DisplayName("Numero briglie")]
        [Description("Numero di briglie")]
        [Category(catSistemazione)]
        public int Nbriglie
        {
            // recalc stores the count as a double; this getter reads it back through getVarI.
            get { return getVarI("Nbriglie"); }
        }
    }
}
