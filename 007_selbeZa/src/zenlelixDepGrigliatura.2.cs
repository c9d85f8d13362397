/*
 * Sizes and checks a screen stage (grigliatura) fed by a circular inlet pipe. recalc fills the
 * inlet flows and pipe data from the plant when the extension is "dep", builds the shared static
 * pipe section, then under "@calc" derives pipe capacity, depths and velocities, the clean-screen
 * and clogged-screen water depths, and seven pass/fail strings. Every stored value goes through
 * getVar/setVar by key, so the read-only properties only expose what the last recalc wrote.
 * ExecuteAction with action 99 runs recalc and then refresh. The tooltip shows the seven check
 * strings.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class zenlelixDepGrigliatura : zenlelixElementoDep
	{
        /// <summary>
        /// Static, so one pipe section is shared by every instance; recalc replaces it only when
        /// the diameter is known, and otherwise the last section built by any instance stays in
        /// use.
        /// </summary>
        public static sezCirc sez;

        /// <summary>
        /// Leaves values untouched, unlike the overloads below, which run init either always or
        /// when bInit is true.
        /// </summary>
        public zenlelixDepGrigliatura(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixDepGrigliatura(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixDepGrigliatura(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Runs the base defaults first and then copies values from the object that component
        /// returns for this type code, so copied values override base ones.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
        }

        /// <summary>
        /// Fills only the values that are still zero, so values already set survive a second init:
        /// D 600 mm, slope 1 %, screen velocity 0.5.
        /// </summary>
        public override void init()
        {
            base.init();
            if (D==0) D = 600;
            if (Pendenza == 0) Pendenza = 1;
            if (Vg == 0) Vg = 0.5;
        }

        public override string objectName()
        {
            return "DepGrigliatura";
        }

        public override int zenlelixType()
        {
            return 270;
        }

        public override int getIcon(int mode)
        {
            return 1313;
        }

#region Property
        [SdM(uSdM.mc_h, uSdM.mc_h), DisplayName("Portata media"), Description("Portata media in grigliatura"), Category("C) Ingressi"), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(3)]
        public double Qmedia { get { return getVarD("Qmedia"); } set { setVar("Qmedia", value); } }

        [SdM(uSdM.mc_h, uSdM.mc_h), DisplayName("Portata massima"), Description("Portata massima in grigliatura"), Category("C) Ingressi"), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(3)]
        public double Qmax { get { return getVarD("Qmax"); } set { setVar("Qmax", value); } }

        [SdM(uSdM.mm, uSdM.mm), DisplayName("Diametro"), Description("Diametro dell'adduzione"), Category("E) Adduzione")]
        public double D { get { return getVarD("D"); } set { setVar("D", value); } }

        [DisplayName("Pendenza di calcolo"), Description("Pendenza di calcolo della tubazione %"), Category("E) Adduzione")]
        public double Pendenza { get { return getVarD("Pendenza"); } set { setVar("Pendenza", value); } }

        [SdM(uSdM.mc_h, uSdM.mc_h), DisplayName("Portata massima tubo"), Description("Capacità massima del tubo"), Category("E) Adduzione"), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(2)]
        public double Qmaxtubo { get { return getVarD("Qmaxtubo"); } }

        [SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità alla Qmax"), Description("Velocità alla portata max"), Category("E) Adduzione"), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(2)]
        public double VQmax { get { return getVarD("VQmax"); } }

        [SdM(uSdM.cm, uSdM.cm), DisplayName("Tirante alla Qmax"), Description("Tirante alla portata max"), Category("E) Adduzione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hQmax { get { return getVarD("hQmax"); } }

        [SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità alla Qmedia"), Description("Velocità alla portata media"), Category("E) Adduzione"), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(2)]
        public double VQmedia { get { return getVarD("VQmedia"); } }

        [SdM(uSdM.cm, uSdM.cm), DisplayName("Tirante alla Qmedia"), Description("Tirante alla portata media"), Category("E) Adduzione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hQmedia { get { return getVarD("hQmedia"); } }

        [SdM(uSdM.mm, uSdM.mm), DisplayName("Interasse piattine"), Description("Interasse piattine diritte d'acciaio"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double b { get { return getVarD("b"); } set { setVar("b", value); } }

        [SdM(uSdM.mm, uSdM.mm), DisplayName("Spessore piattine"), Description("Spessore piattine diritte d'acciaio"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double s { get { return getVarD("s"); } set { setVar("s", value); } }

        [SdM(uSdM.cm, uSdM.cm), DisplayName("Larghezza del canale"), Description("Larghezza del canale"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L { get { return getVarD("L"); } set { setVar("L", value); } }

        [SdM(uSdM.mc_sec, uSdM.mc_sec), DisplayName("Velocità massima"), Description("Velocità massima di attraversamento della griglia"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(3)]
        public double Vg { get { return getVarD("Vg"); } set { setVar("Vg", value); } }

        [DisplayName("Efficienza"), Description("Efficienza"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(3)]
        public double E { get { return getVarD("E"); } }

        [SdM(uSdM.cmq, uSdM.cmq), DisplayName("Area utile"), Description("Area utile"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Au { get { return getVarD("Au"); } }

        [SdM(uSdM.cmq, uSdM.cmq), DisplayName("Sezione effettiva"), Description("Sezione effettiva"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Seff { get { return getVarD("Seff"); } }

        [SdM(uSdM.cm, uSdM.cm), DisplayName("Tirante senza perdite"), Description("Tirante"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hg { get { return getVarD("Hg"); } }

        [SdM(uSdM.cm, uSdM.cm), DisplayName("Perdita per griglia pulita"), Description("Perdita di carico in caso di griglia pulita"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h { get { return getVarD("h"); } }

        [SdM(uSdM.cm, uSdM.cm), DisplayName("Tirante effettivo"), Description("Tirante effettivo"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Heff { get { return getVarD("Heff"); } }

        [DisplayName("Intasamento griglia"), Description("Percentuale intasamento grigia in %"), Category("G) Griglia")]
        public int PercLt { get { return getVarI("PercLt"); } set { setVar("PercLt", value); } }

        [SdM(uSdM.cm, uSdM.cm), DisplayName("Tirante a griglia sporca"), Description("Tirante effettivo a griglia sporca"), Category("G) Griglia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HeffLt { get { return getVarD("HeffLt"); } }

        [DisplayName("Qmax"), Description("Verifica portata massima adduzione"), Category("V) Verifiche")]
        public string Verifica1 { get { return getVarS("Verifica1"); } }

        [DisplayName("Vmax"), Description("Verifica velocità massima adduzione"), Category("V) Verifiche")]
        public string Verifica2 { get { return getVarS("Verifica2"); } }

        [DisplayName("hmax"), Description("Verifica tirante idrico massimo in adduzione"), Category("V) Verifiche")]
        public string Verifica3 { get { return getVarS("Verifica3"); } }

        [DisplayName("Vmin"), Description("Verifica velocità minima adduzione"), Category("V) Verifiche")]
        public string Verifica4 { get { return getVarS("Verifica4"); } }

        [DisplayName("hmin"), Description("Verifica tirante idrico minimo in adduzione"), Category("V) Verifiche")]
        public string Verifica5 { get { return getVarS("Verifica5"); } }

        [DisplayName("Griglia pulita"), Description("Verifica griglia pulita"), Category("V) Verifiche")]
        public string Verifica6 { get { return getVarS("Verifica6"); } }

        [DisplayName("Griglia sporca"), Description("Verifica griglia sporca"), Category("V) Verifiche")]
        public string Verifica7 { get { return getVarS("Verifica7"); } }
    #endregion

        /// <summary>
        /// Returns the base list unchanged as a new array, so this stage hides no extra properties.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            return list.ToArray();
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            string tt = "Grigliatura";
            tt += "\nQmax: " + Verifica1;
            tt += "\nVmax: " + Verifica2;
            tt += "\nHmax: " + Verifica3;
            tt += "\nVmin: " + Verifica4;
            tt += "\nHmin: " + Verifica5;
            tt += "\nGriglia pulita: " + Verifica6;
            tt += "\nGriglia sporca: " + Verifica7;
            return tt;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string k = component.getCommandKey(getCommands(), action);
            // Only action 99 is handled here; param3 is passed to recalc as the mode name, so
            // "@default" also resets the screen inputs.
            if (action == 99) // aggiorno
            {
                recalc(param3);
                refresh();
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Clears all seven checks to "-" first, so a run that stops early for lack of a pipe
        /// section leaves no stale verdicts from an earlier run.
        /// </summary>
        public override bool recalc(string name)
        {
            limiti = getLimiti();

            setVar("Verifica1", "-");
            setVar("Verifica2", "-");
            setVar("Verifica3", "-");
            setVar("Verifica4", "-");
            setVar("Verifica5", "-");
            setVar("Verifica6", "-");
            setVar("Verifica7", "-");

            // For the "dep" extension the flows always come from the plant (Qtot as max, Qn as
            // mean), overwriting any user values; a zero pipe diameter or slope falls back to 600
            // mm and 1 %.
            if (getExt().Equals("dep"))
            {
                setVar("Qmax", getImpianto().Qtot);
                setVar("Qmedia", getImpianto().Qn);

                zenlelixCollettoreScarico coll = getImpianto().getCollettoreArrivo(this);
                if (coll!=null)
                {
                    setVar("D", coll.diametroInterno);
                    setVar("pendenza", coll.pendenza_calc);
                    if (D == 0) setVar("D", "600");
                    if (Pendenza == 0) setVar("pendenza", 1);

                    // D is in mm and the section takes metres, so 600 becomes 0.6; the other
                    // arguments are passed through as given.
                    sez = new sezCirc("Adduzione",D/1000, sezIdr.TipoFormulaPL.GS, 70);
                }
                else
                {
                    setVar("D", "600");
                    setVar("pendenza", 1);
                }
            }
            else
            {
                // Outside "dep" a section is built only for a positive diameter; with D at zero,
                // sez keeps its previous value, which may be null and then makes "@calc" return
                // false.
                if (D > 0) sez = new sezCirc("Adduzione", D / 1000, sezIdr.TipoFormulaPL.GS, 70);
            }

            // "@default" sets the screen inputs (60 mm spacing, 10 mm bars, 200 cm channel, 60 %
            // clogging) and then runs the "@calc" branch; any other name goes straight to "@calc".
            if (name.Equals("@default"))
            {
                b = 60;
                s = 10;
                L = 200; // cm
                PercLt = 60; // %
                return recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                if (sez == null) return false;
                // Slope is stored in percent and flows in mc/h, so the slope is divided by 100 and
                // flows by 3600 to call the section in SI units; the capacity comes back per
                // second and is scaled to mc/h.
                double QMaxTubo = sez.getQuMax(Pendenza / 100) * 3600; // mc/h
                setVar("Qmaxtubo", QMaxTubo);

                double hMax = sez.gethu(Qmax / 3600, Pendenza / 100);
                double hMedia = sez.gethu(Qmedia / 3600, Pendenza / 100);

                double vMax = sez.getVu(hMax, Pendenza / 100);
                double vMedia = sez.getVu(hMedia, Pendenza / 100);

                // Depths come back in metres and are stored in cm; velocities are stored as
                // returned.
                setVar("hQmax", hMax * 100); // cm
                setVar("hQmedia", hMedia * 100);
                setVar("VQmax", vMax);
                setVar("VQmedia", vMedia);

                // E is the open share of the screen width: with b 60 and s 10, E = 60/70 ≈ 0.857.
                // The clean-screen loss is then 0.222·0.5²·(1−0.735)·100 ≈ 1.47 cm at Vg 0.5.
                setVar("E", b / (b + s));
                double h = 0.222 * Vg * Vg * (1 - E * E) * 100; // cm
                setVar("h", h);
                // The useful area is Qmax/Vg in m² times 10000; for 360 mc/h at 0.5 that is 0.2
                // m², or 2000. Dividing by E gives Seff ≈ 2333, and dividing by the 200 cm width
                // gives Hg ≈ 11.7 cm, so Heff ≈ 13.1 cm.
                setVar("Au", Qmax / Vg / 3600 * 10000);
                setVar("Seff", Au / E);
                setVar("Hg", Seff / L);

                setVar("Heff", Hg + h);

                /* Verifica con criterio colmamento griglia*/

                double lt = b * (100 - PercLt) / 100;
                // Clogging narrows each opening to lt = b·(100−PercLt)/100, and the blocked part
                // is added to the bar width. With b 60, s 10 and 60 %: lt = 24, delta = 46, Et =
                // 24/70 ≈ 0.343, well below the clean 0.857.
                double delta = s + (b - lt);
                double Et = lt / (lt + delta);
                // The clogged depth repeats the clean-screen steps with Et in place of E, reusing
                // the same Au, L and Vg, so a lower Et raises both the depth and the loss.
                double est = Au / Et;
                double Hgt = est / L;
                double ht = 0.222 * Vg * Vg * (1 - Et * Et) * 100;
                double Het = Hgt + ht;

                setVar("HeffLt", Het);



                // Fixed check limits: velocity between 0.3 and 4 m/s, depth limits as fractions of
                // D. D is in mm and depths are in cm, so D/10 converts it; for D 600 the limits
                // are 54 cm and 12 cm.
                double VmaxT = 4; // m/s
                double Hmaxt = D / 10.0 * 0.9;
                double Vmint = 0.3;
                double Hmint = D / 10.0 * 0.2;

                // Checks 1 to 3 read back the values just stored through the properties (Qmax,
                // VQmax, hQmax), while check 4 uses the local vMedia; both hold the same numbers
                // in this pass.
                checkVerifica("Verifica1", (Qmax <= QMaxTubo), "Verificata Q(" + ExtConvert.ToString(Qmax) + ")<=" + ExtConvert.ToString(QMaxTubo), "Non verificata Q>" + ExtConvert.ToString(QMaxTubo));
                checkVerifica("Verifica2", (VQmax <= VmaxT), "Verificata V(" + ExtConvert.ToString(VQmax) + ")<=" + ExtConvert.ToString(VmaxT), "Non verificata V>" + ExtConvert.ToString(VmaxT));
                checkVerifica("Verifica3", (hQmax <= Hmaxt), "Verificata h(" + ExtConvert.ToString(hQmax) + ")<=" + ExtConvert.ToString(Hmaxt), "V>" + ExtConvert.ToString(Hmaxt));
                checkVerifica("Verifica4", (vMedia >= Vmint), "Verificata V(" + ExtConvert.ToString(vMedia) + ")>=" + ExtConvert.ToString(Vmint), "Non verificata V<" + ExtConvert.ToString(Vmint));
                checkVerifica("Verifica5", (hQmedia <= Hmint), "Verificata h(" + ExtConvert.ToString(hQmedia) + ")<=" + ExtConvert.ToString(Hmint), "V>" + ExtConvert.ToString(Hmint));

                double Hmaxg = 0.5; // 50% 
                // The clean-screen depth must stay within half the pipe diameter in cm, 30 cm for
                // D 600; the text shows Hmaxg·D in mm, so it reads 300.
                checkVerifica("Verifica6", (Heff <= Hmaxg * D / 10.0), "Verificata h(" + ExtConvert.ToString(Heff) + "cm)<" + Hmaxg.ToString() + "*D(" + ExtConvert.ToString(Hmaxg * D) + "mm)", "Non verificata h(" + ExtConvert.ToString(Heff) + "cm)>=" + Hmaxg.ToString() + "*D(" + ExtConvert.ToString(Hmaxg * D) + "mm)");
                double hmaxgt = 0.9; // 90%
                // The clogged-screen depth may reach 90 % of the diameter, 54 cm for D 600; this
                // is the only check that uses HeffLt.
                checkVerifica("Verifica7", (HeffLt <= hmaxgt * D / 10.0), "Verificata h(" + ExtConvert.ToString(HeffLt) + "cm)<" + hmaxgt.ToString() + "*D(" + ExtConvert.ToString(hmaxgt * D) + "mm)", "Non verificata H(" + ExtConvert.ToString(HeffLt) + "cm)>=" + hmaxgt.ToString() + "*D(" + ExtConvert.ToString(0.9 * D) + "mm)");

                return true;
            }
            else
            {
                // Any other name recalculates with "@calc", so callers that pass a property name
                // still get a full recalculation.
                return recalc("@calc");
            }
        }
    }
}
