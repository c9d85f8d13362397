/*
 * Models a treatment basin whose type is either "A canale" or "Aerato". It keeps every value in
 * the variable store of its base element through getVarD, getVarS and setVar. ExecuteAction with
 * action 99 runs recalc with the changed property name and then refreshes. recalc sets the inlet
 * pipe section held in the shared static sez, sizes the basin on "@default", and on "@calc"
 * derives pipe hydraulics, basin geometry, aeration power and eight pass/fail texts. The Tipo
 * value also decides which properties are hidden and which edit template is used.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{

    /// <summary>
    /// Values live in the element's variable store, so most properties are thin wrappers and the
    /// read-only ones change only when recalc writes them.
    /// </summary>
    public class csiDepDissabbiatura :  csiElementoDep
    {
        /// <summary>
        /// The first entry is the fallback for Tipo and the list feeds the Tipo dropdown.
        /// getHideProperties, getDataEditTemplate and recalc compare Tipo against the literal "A
        /// canale", so renaming an entry here changes their behaviour too.
        /// </summary>
        public static string[] _ListofTipo = { "A canale", "Aerato" };

        public csiDepDissabbiatura(csiComponent component)
            : base(component)
        {
        }

        public csiDepDissabbiatura(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Only this constructor can run init; the other two leave the defaults unfilled.
        /// </summary>
        public csiDepDissabbiatura(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// After the base defaults, copies values from whatever object the component returns for
        /// this element's type code, so setDefault depends on csiType.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(this.csiType()));
        }

        public override void init()
        {
            // Each default is applied only when the stored value is exactly zero. Values already
            // set survive, but a deliberately entered zero is replaced.
            base.init();
            
            if (D == 0.0)
                D = 600;
            if (Pendenza == 0.0)
                Pendenza = 1;
            if (Alt == 0.0)
                Alt = 2;
            if (Lung == 0.0)
                Lung = 6;
            if (Larg == 0.0)
                Larg = 3;
            if (Cis == 0.0)
                Cis = 20;
            
        }

        public override string objectName()
        {
            return "DepDissabbiatura";
        }

        /// <summary>
        /// setDefault passes this code to component.getObject to find the object it copies from.
        /// </summary>
        public override int csiType()
        {
            return 271;
        }

        public override int getIcon(int mode)
        {
            return 1317;
        }

        /// <summary>
        /// Starts from the base list. Only for "A canale" does it add the aeration fields and
        /// Verifica8, so any other Tipo shows them.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> prop = new List<string>(base.getHideProperties());

            //in base al tipo i geometria e la verifica sono differenti
            if (Tipo == "A canale")
                prop.AddRange(new string[] { "Hdiff", "Qaria", "e_liquame", "W_vasca", "wspec_vasca","Verifica8" });

            return prop.ToArray();
        }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h), System.ComponentModel.DisplayName("Portata media"), System.ComponentModel.Description("Portata media in dissabbiatura"), System.ComponentModel.Category("C) Ingressi"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(3)]
        public double Qmedia
        {
            get { return getVarD("Qmedia"); }
            set { setVar("Qmedia", value); }
        }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h), System.ComponentModel.DisplayName("Portata massima"), System.ComponentModel.Description("Portata massima in dissabbiatura"), System.ComponentModel.Category("C) Ingressi"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(3)]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
            set { setVar("Qmax", value); }
        }

        public static sezCirc sez = null;

        [SdMAttribute(uSdM.mm, uSdM.mm), System.ComponentModel.DisplayName("Diametro"), System.ComponentModel.Description("Diametro dell'adduzione"), System.ComponentModel.Category("E) Adduzione")]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [System.ComponentModel.DisplayName("Pendenza di calcolo"), System.ComponentModel.Description("Pendenza di calcolo della tubazione %"), System.ComponentModel.Category("E) Adduzione")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h), System.ComponentModel.DisplayName("Portata massima del tubo"), System.ComponentModel.Description("Capacità massima del tubo"), System.ComponentModel.Category("E) Adduzione"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(2)]
        public double Qmaxtubo
        {
            get { return getVarD("Qmaxtubo"); }
        }


        [SdMAttribute(uSdM.m_sec, uSdM.m_sec), System.ComponentModel.DisplayName("Velocità alla Qmax"), System.ComponentModel.Description("Velocità alla portata max"), System.ComponentModel.Category("E) Adduzione"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(2)]
        public double VQmax
        {
            get { return getVarD("VQmax"); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm), System.ComponentModel.DisplayName("Tirante alla Qmax"), System.ComponentModel.Description("Tirante alla portata max"), System.ComponentModel.Category("E) Adduzione"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hQmax
        {
            get { return getVarD("hQmax"); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec), System.ComponentModel.DisplayName("Velocità alla Qmedia"), System.ComponentModel.Description("Velocità alla portata media"), System.ComponentModel.Category("E) Adduzione"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(2)]
        public double VQmedia
        {
            get { return getVarD("VQmedia"); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm), System.ComponentModel.DisplayName("Tirante alla Qmedia"), System.ComponentModel.Description("Tirante alla portata media"), System.ComponentModel.Category("E) Adduzione"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hQmedia
        {
            get { return getVarD("hQmedia"); }
        }

        [System.ComponentModel.Description("Tipo di dissabbiatore"), System.ComponentModel.Category("A) Generale"),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Passes the first entry of _ListofTipo, "A canale", as the fallback value.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [System.ComponentModel.DisplayName("Carico idrico superficiale"), System.ComponentModel.Description("Carico idrico superficiale mc/mq x h"), System.ComponentModel.Category("A) Generale")]
        public double Cis
        {
            get { return getVarD("Cis"); }
            set { setVar("Cis", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq), System.ComponentModel.DisplayName("Superficie minima"), System.ComponentModel.Description("Superficie minima di progetto"), System.ComponentModel.Category("F) Vasca"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Smin
        {
            get { return getVarD("Smin"); }
        }

        [SdMAttribute(uSdM.m, uSdM.m), System.ComponentModel.DisplayName("Lunghezza"), System.ComponentModel.Description("Lunghezza della vasca"), System.ComponentModel.Category("F) Vasca"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lung
        {
            get { return getVarD("Lung"); }
            set { setVar("Lung", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m), System.ComponentModel.DisplayName("Larghezza"), System.ComponentModel.Description("Larghezza della vasca"), System.ComponentModel.Category("F) Vasca"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larg
        {
            get { return getVarD("Larg"); }
            set { setVar("Larg", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m), System.ComponentModel.DisplayName("Altezza"), System.ComponentModel.Description("Altezza della vasca"), System.ComponentModel.Category("F) Vasca"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Alt
        {
            get { return getVarD("Alt"); }
            set { setVar("Alt", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq), System.ComponentModel.DisplayName("Superficie"), System.ComponentModel.Description("Superficie effettiva di progetto"), System.ComponentModel.Category("F) Vasca"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Sup
        {
            get { return getVarD("Sup"); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq), System.ComponentModel.DisplayName("Volume"), System.ComponentModel.Description("Volume effettivo di progetto"), System.ComponentModel.Category("F) Vasca"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vol
        {
            // Each read stores Lung*Larg*Alt through setVarD and returns its result, so Vol
            // follows the current dimensions even before "@calc" runs; with the init defaults it
            // gives 6*3*2 = 36.
            get { return setVarD("Vol", Lung * Larg * Alt); }
        }

        [SdMAttribute(uSdM.ore, uSdM.ore), System.ComponentModel.DisplayName("Tempo di detenzione"), System.ComponentModel.Description("Tempo di detenzione minimo"), System.ComponentModel.Category("F) Vasca"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tmin
        {
            get { return getVarD("tmin"); }
        }

        [System.ComponentModel.DisplayName("Carico idrico superficiale effettivo"), System.ComponentModel.Description("Carico idrico superficiale effettivo mc/mq x h"), System.ComponentModel.Category("F) Vasca"),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cis_eff
        {
            get { return getVarD("Cis_eff"); }
        }



        [SdMAttribute(uSdM.m, uSdM.m), System.ComponentModel.DisplayName("Profondità diffusori"), System.ComponentModel.Description("Profondità diffusori"), System.ComponentModel.Category("S) Sistema di aerazione")]
        public double Hdiff
        {
            get { return getVarD("Hdiff"); }
            set { setVar("Hdiff", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m), System.ComponentModel.DisplayName("Qaria"),
        System.ComponentModel.Description("Portata di aria\r\nProcedure Imhoff 1.5mc aria/mc Vasca"),
        System.ComponentModel.Category("S) Sistema di aerazione"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qaria
        {
            get { return getVarD("Qaria"); }
            set { setVar("Qaria", value); }
        }

        [System.ComponentModel.DisplayName("Energia liquame"), System.ComponentModel.Description("Energia specifica fornita al liquame Wh/mc"), System.ComponentModel.Category("S) Sistema di aerazione"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double e_liquame
        {
            get { return getVarD("e_liquame"); }
        }

        [SdMAttribute(uSdM.W, uSdM.W), System.ComponentModel.DisplayName("Potenza"), System.ComponentModel.Description("Potenza immessa in vasca"), System.ComponentModel.Category("S) Sistema di aerazione"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double W_vasca
        {
            get { return getVarD("W_vasca"); }
        }

        [SdMAttribute(uSdM.W_mq, uSdM.W_mq), System.ComponentModel.DisplayName("Potenza specifica"), System.ComponentModel.Description("Potenza specifica immessa in vasca"), System.ComponentModel.Category("S) Sistema di aerazione"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double wspec_vasca
        {
            get { return getVarD("wspec_vasca"); }
        }




        [System.ComponentModel.DisplayName("Qmax"), System.ComponentModel.Description("Verifica portata massima adduzione"), System.ComponentModel.Category("V) Verifiche")]
        public string Verifica1
        {
            get { return getVarS("Verifica1"); }
        }

        [System.ComponentModel.DisplayName("Vmax"), System.ComponentModel.Description("Verifica velocità massima adduzione"), System.ComponentModel.Category("V) Verifiche")]
        public string Verifica2
        {
            get { return getVarS("Verifica2"); }
        }

        [System.ComponentModel.DisplayName("hmax"), System.ComponentModel.Description("Verifica tirante idrico massimo in adduzione"), System.ComponentModel.Category("V) Verifiche")]
        public string Verifica3
        {
            get { return getVarS("Verifica3"); }
        }

        [System.ComponentModel.DisplayName("Vmin"), System.ComponentModel.Description("Verifica velocità minima adduzione"), System.ComponentModel.Category("V) Verifiche")]
        public string Verifica4
        {
            get { return getVarS("Verifica4"); }
        }

        [System.ComponentModel.DisplayName("hmin"), System.ComponentModel.Description("Verifica tirante idrico minimo in adduzione"), System.ComponentModel.Category("V) Verifiche")]
        public string Verifica5
        {
            get { return getVarS("Verifica5"); }
        }

        [System.ComponentModel.DisplayName("Tempo di detenzione"), System.ComponentModel.Description("Verifica tempo di detenzione idraulica (in tempo di pioggia)"), System.ComponentModel.Category("V) Verifiche")]
        public string Verifica6
        {
            get { return getVarS("Verifica6"); }
        }

        [System.ComponentModel.DisplayName("Carico idrico superficiale"), System.ComponentModel.Description("Verifica carico idrico superficiale"), System.ComponentModel.Category("V) Verifiche")]
        public string Verifica7
        {
            get { return getVarS("Verifica7"); }
        }

        [System.ComponentModel.DisplayName("Potenza specifica in vasca"), System.ComponentModel.Description("Potenza specifica in vasca"), System.ComponentModel.Category("V) Verifiche")]
        public string Verifica8
        {
            get { return getVarS("Verifica8"); }
        }



        /// <summary>
        /// Action 99 recalculates using param3 as the property name and then refreshes; every other
        /// action goes to the base element.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            if (action == 99)
            {
                recalc(param3);
                refresh();

                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string tp = "Dissabbiatura (" + Tipo + ")";

            // There is only a default branch, so every draw mode gets the same three check lines.
            switch (mode)
            {
                default:
                    tp += "\n" + "Tempo di detenzione: " + Verifica6;
                    tp += "\n" + "Carico idrico superficiale: " + Verifica7;
                    tp += "\n" + "Potenza specifica in vasca: " + Verifica8;

                    break;
            }

            return tp;
        }

        /// <summary>
        /// Adds "_1" to the component's template file name for "A canale" and "_2" for any other
        /// Tipo, matching the two sets of visible fields.
        /// </summary>
        public override string getDataEditTemplate(int mode)
        {
            string file = component.getDataEditTemplateFilename(this, mode);

            if (this.Tipo == "A canale")
                file = ExtPath.AppendTo(file, "_1");
            else
                file = ExtPath.AppendTo(file, "_2");

            return file;
        }


        public override bool recalc(string name)
        {
            // A change of Tipo resizes the whole basin through "@default", which then runs
            // "@calc".
            if (name == "Tipo")
                return recalc("@default");

            // All checks are reset first, so a "Nome" change or an early false return from "@calc"
            // leaves "-" in place of stale results.
            setVar("Verifica1", "-");
            setVar("Verifica2", "-");
            setVar("Verifica3", "-");
            setVar("Verifica4", "-");
            setVar("Verifica5", "-");
            setVar("Verifica6", "-");
            setVar("Verifica7", "-");
            setVar("Verifica8", "-");

            // For a "dep" element, flows come from the plant (Qtot becomes Qmax and Qn becomes
            // Qmedia), and diameter and slope come from the collector arriving at this element.
            if (getExt().Equals("dep"))
            {
                setVar("Qmax", getImpianto().Qtot);
                setVar("Qmedia", getImpianto().Qn);

                csiCollettoreScarico collector = getImpianto().getCollettoreArrivo(this);

                if (collector != null)
                {
                    setVar("D", collector.diametroInterno);
                    setVar("pendenza", collector.pendenza_calc);

                    // A collector reporting zero diameter or slope falls back to 600 mm and 1 %.
                    if (D == 0.0)
                        setVar("D", "600");

                    if (Pendenza == 0.0)
                        setVar("pendenza", 1);

                    // D is in millimetres and the section takes metres, so 600 becomes 0.6.
                    sez = new sezCirc("Adduzione", D / 1000, sezIdr.TipoFormulaPL.GS, 70);
                }
                else
                {
                    // Without an arriving collector, sez is not rebuilt here and keeps any section
                    // built earlier.
                    setVar("D", "600");
                    setVar("pendenza", 1);
                }

            }
            else
            {
                // Outside a "dep" element, the section is rebuilt only for a positive diameter,
                // and the stored flows are used as they stand.
                if (D > 0.0)
                    sez = new sezCirc("Adduzione", D / 1000, sezIdr.TipoFormulaPL.GS, 70);
            }

            if (name.Equals("Nome"))
                return true;

            else if (name.Equals("@default"))
            {
                // "@default" fixes the design load, the diffuser depth and the height, then sizes
                // length and width.
                Cis = 30;
                Hdiff = 2.5;
                // This uses the old dimensions; Qaria is set again after the resize further down.
                Qaria = 1.725 * Vol;

                // Qmax in m3/h divided by Cis in m3/m2·h gives a plan area, so Qmax 600 with Cis
                // 30 gives 20 m².
                double vol_progetto = Qmax / Cis;

                Alt = 2.5;

                if (Tipo == "A canale")
                {
                    //metodo adimensionale
                    Lung = 22 * Alt;

                    // Width is clamped to at least 4 m. With the 20 m² above and Lung 22*2.5 = 55,
                    // the width would be 0.36 and becomes 4.
                    Larg = vol_progetto / Lung;
                    if (Larg < 4)
                        Larg = 4;
                }
                else
                {
                    // The second type uses a fixed 10 m length, so 20 m² gives 2 m wide and is
                    // clamped to 4.
                    Lung = 10;
                    Larg = vol_progetto / Lung;
                    if (Larg < 4)
                        Larg = 4;
                }

                // With 10*4*2.5 = 100 m³, Qaria becomes 172.5.
                Qaria = 1.725 * Vol;

                return recalc("@calc");
            }

            else if (name.Equals("@calc"))
            {
                // Without a section nothing is computed and every check stays "-".
                if (sez == null)
                    return false;

                //Qmax
                double Qmaxtubo = sez.getQuMax(Pendenza / 100) * 3600;
                // Pendenza is a percentage, so it is divided by 100. The section works in m3/s, so
                // its capacity is multiplied by 3600 to compare with Qmax in m3/h. This local
                // value shadows the property and is the one Verifica1 tests.
                setVar("Qmaxtubo", Qmaxtubo);

                //hQmax
                double hQmax_ = sez.gethu(Qmax / 3600, Pendenza / 100);
                // Flows are converted from m3/h to m3/s before the section gives the flow depth in
                // metres for each flow.
                double hQmedia_ = sez.gethu(Qmedia / 3600, Pendenza / 100);

                // Each velocity is taken at the depth just found for the same flow.
                double VQmax_ = sez.getVu(hQmax_, Pendenza / 100);
                double VQmedia_ = sez.getVu(hQmedia_, Pendenza / 100);

                setVar("hQmax", hQmax_ * 100);
                setVar("hQmedia", hQmedia_ * 100);
                setVar("VQmax", VQmax_);
                setVar("VQmedia", VQmedia_);

                // Smin repeats the area used by "@default". tmin further down is Vol/Qmax in
                // hours, and Verifica6 multiplies it by 60 and requires at least 3 minutes, for
                // example 100 m³ at 600 m3/h gives 10 minutes.
                setVar("Smin", Qmax / Cis);

                //Superficie
                setVar("Sup", Lung * Larg);

                //Volume
                setVar("Vol", Lung * Larg * Alt);

                //Tempo di detenzione
                setVar("tmin", Vol / Qmax);

                //Carico superficiale
                setVar("Cis_eff", Qmax / (Lung * Larg));

                // c divides the energy term and is fixed at 1. With Hdiff 2.5, e_liquame is
                // 28.21*ln(1.25), about 6.29.
                double c = 1;
                //Coefficiente rendimento di trasmissione turbina
                setVar("e_liquame", 28.21 / c * Math.Log(1 + Hdiff / 10));

                //calcolo potenzialità delle turbine
                setVar("W_vasca", e_liquame * Qaria);
                // Continuing the example, W_vasca is 6.29*172.5, about 1085, and dividing by 100
                // m³ gives about 10.85, inside Verifica8's 10 to 20 range. A zero volume gives a
                // non-finite double here, not an exception.
                setVar("wspec_vasca", W_vasca / Vol);

                // D/10 turns millimetres into centimetres to match hQmax. For D 600 the
                // maximum-flow depth limit is 90 % of the diameter, 54 cm, and the mean-flow limit
                // further down is 20 %, 12 cm.
                const double Vamax_valore = 4;          //m/s
                double Vamax_dimetro = D / 10 * 0.9;

                const double Vamin_valore = 0.30;       //m/s
                double Vamin_dimetro = D / 10 * 0.2;

                // Each checkVerifica call gets the store key, the condition, and the texts for the
                // passing and failing cases.
                checkVerifica("Verifica1", (Qmax <= Qmaxtubo), "Verificata Q(" + ExtConvert.ToString(Qmax) + ")<=" + ExtConvert.ToString(Qmaxtubo), "Non verificata Q>" + ExtConvert.ToString(Qmaxtubo));

                // VQmax and hQmax read back the values stored above, so these checks must follow
                // those setVar calls.
                checkVerifica("Verifica2", (VQmax <= Vamax_valore), "Verificata V(" + ExtConvert.ToString(VQmax) + ")<=" + ExtConvert.ToString(Vamax_valore), "Non verificata V>" + ExtConvert.ToString(Vamax_valore));
                checkVerifica("Verifica3", (hQmax <= Vamax_dimetro), "Verificata H(" + ExtConvert.ToString(hQmax) + ")<=" + ExtConvert.ToString(Vamax_dimetro), "V>" + ExtConvert.ToString(Vamax_dimetro));

                // At mean flow the velocity must reach at least 0.30 m/s, a lower bound unlike the
                // upper bounds above.
                checkVerifica("Verifica4", (VQmedia >= Vamin_valore), "Verificata V(" + ExtConvert.ToString(VQmedia) + ")>=" + ExtConvert.ToString(Vamin_valore), "Non verificata V<" + ExtConvert.ToString(Vamin_valore));
                checkVerifica("Verifica5", (hQmedia <= Vamin_dimetro), "Verificata H(" + ExtConvert.ToString(hQmedia) + ")<=" + ExtConvert.ToString(Vamin_dimetro), "V>" + ExtConvert.ToString(Vamin_dimetro));


                //Minimo 3 min
                checkVerifica("Verifica6", ((tmin * 60) >= 3), "Verificato t(" + ExtConvert.ToString(tmin * 60) + ")>=3 min", "Non verificato t(" + ExtConvert.ToString(tmin * 60) + ")<3 min");

                // The effective surface load, Qmax over the real plan area, must not exceed the
                // design Cis.
                checkVerifica("Verifica7", (Cis_eff <= Cis), "Verificato Csi(" + ExtConvert.ToString(Cis_eff) + ")<=" + ExtConvert.ToString(Cis), "Non verificato Csi(" + ExtConvert.ToString(Cis_eff) + ")>" + ExtConvert.ToString(Cis));
                // Both ends of the 10 to 20 range count as passing.
                checkVerifica("Verifica8", ((wspec_vasca >= 10) && (wspec_vasca <= 20)), "Verificato", "Non verificato");

                return true;
            }
            else
            {
                // Any other property name recalculates with the current values, without resizing
                // the basin.
                return recalc("@calc");
            }
        }

        /// <summary>
        /// Both overrides return true, so the property grid shows a dropdown that accepts only the
        /// listed values.
        /// </summary>
        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only Tipo has a value list; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);

                return null;
            }
        }
    }

}
