/*
 * Sizes an inflow pipe and a bar screen for a deposit element from given maximum and mean flows,
 * and stores seven check texts. recalc does the work: it resets the checks, takes flows and pipe
 * data from getImpianto() when the extension is "dep", and builds the circular section into the
 * static sez. It then computes pipe capacity, depths and velocities, screen efficiency, and the
 * water depth with a clean and a clogged screen, and runs the checks. Every value lives in the
 * element's variable store through setVar/getVar*, and the properties only read it, so later steps
 * read back what earlier steps just wrote. ExecuteAction triggers recalc on action 99, and
 * getTooltip shows the stored check texts.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Windows.Forms;
using csiTranslate;

using Newtonsoft.Json;

namespace selbeZa
{
	public class csiDepGrigliatura : csiElementoDep
	{	
        static public sezCirc sez = null;

        // CONSTRUTTORE
        public csiDepGrigliatura(csiComponent component) : base(component)
        {
        }
		/// <summary>
		/// Runs init after the base constructor so that zero-valued inputs get their defaults.
		/// </summary>
		public csiDepGrigliatura(csiComponent component, int index) : base(component, index)
		{
			init();
		}
        /// <summary>
        /// With bInit false, D, Pendenza and Vg stay as the base constructor left them, without
        /// init's defaults.
        /// </summary>
        public csiDepGrigliatura(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        //-------------------------------------------------------------------------------------
        // VARIABILI DI SETUP
        //-------------------------------------------------------------------------------------
        public override void setDefault()
        {
            base.setDefault();
            // Copies from the object the component returns for this class's type code; it runs
            // after base.setDefault, so it is applied last.
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            // Base first; afterwards only zero values are replaced, so a D, Pendenza or Vg already
            // set is kept.
            base.init();

			// Diametro della adduzione alla grigliatura
			if (D == 0)
				D = 600;
            // Pendenza di calcolo della adduzione alla grigliatura
            if (Pendenza == 0)
                Pendenza = 1;

            // Velocità massima alla grigliatura
            if (Vg == 0)
                Vg = 0.5;
        }

        public override string objectName()
        {
            return "DepGrigliatura";
        }

        public override int csiType()
        {
            // Type code, also used by setDefault to fetch the object it copies from.
            return 270;
        }

        public override int getIcon(int mode)
        {
            return 1313;
        }

        public override string[] getHideProperties()
        {
            // Copies the base list unchanged; this class adds no property to it.
            List<string> nascosto = new List<string>(base.getHideProperties());

            return nascosto.ToArray();
        }

        // -----------------------------------------------
        //  Restituisce Tooltip deposito
        // -----------------------------------------------
        public override string getTooltip(csiDrawMode mode)
        {
            // Shows the seven stored check texts in Verifica1..7 order; each still reads "-" after
            // a recalc that stopped before @calc could fill it.
            string q = "Grigliatura";

            q += "\nQmax: " + Verifica1;
            q += "\nVmax: " + Verifica2;
            q += "\nHmax: " + Verifica3;
            q += "\nVmin: " + Verifica4;
            q += "\nHmin: " + Verifica5;
            q += "\nGriglia pulita: " + Verifica6;
            q += "\nGriglia sporca: " + Verifica7;

            return q;
        }

        // -----------------------------------------------
        // ESEGUI COMANDO
        // -----------------------------------------------
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The result is discarded; the action number is used as received.
            component.getCommandKey(getCommands(), action);

            // Action 99 recalculates with param3 as recalc's name ("@default" loads grid defaults
            // first) and then refreshes; other actions go to the base class.
            if (action == 99)
            {
                recalc(param3);
                refresh();
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        //-------------------------------------------------------------------------------------
        // FUNZIONI DI CALCOLO
        //-------------------------------------------------------------------------------------

        // Calcolo del elemento
        public override bool recalc(string name)
        {
            // Stores getLimiti() into limiti; nothing later in this method reads it.
            limiti = getLimiti();

            // Reset verifiche
            setVar("Verifica1", "-");
            setVar("Verifica2", "-");
            setVar("Verifica3", "-");
            setVar("Verifica4", "-");
            setVar("Verifica5", "-");
            setVar("Verifica6", "-");
            setVar("Verifica7", "-");

            // Se il canale arriva ad un deposito
            if (getExt().Equals("dep"))
            {
                setVar("Qmax", getImpianto().Qtot);
                setVar("Qmedia", getImpianto().Qn);

                csiCollettoreScarico cs = getImpianto().getCollettoreArrivo(this);

                if (cs != null)
                {
                    // Takes the diameter and slope from the arriving collector, then falls back to
                    // 600 and 1 when either is zero.
                    setVar("D", cs.diametroInterno);
                    setVar("pendenza", cs.pendenza_calc);

                    if (D == 0)
                        setVar("D", "600");
                    if (Pendenza == 0)
                        setVar("pendenza", 1); 

                    // D is in mm, so D/1000 gives metres: D=600 builds a 0.6 m circular section.
                    sez = new sezCirc("Adduzione", D / 1000, sezIdr.TipoFormulaPL.GS, 70);

                }
                else
                {
                    // Without a collector, D and slope get 600 and 1 but sez is not rebuilt here,
                    // so @calc uses whatever section sez already holds, if any.
                    setVar("D", "600");
                    setVar("pendenza", 1);
                }

            }
            else
            {
                // Outside a deposit, a section is built only for a positive diameter; with D<=0,
                // sez keeps its previous value.
                if (D > 0)
                    sez = new sezCirc("Adduzione", D / 1000, sezIdr.TipoFormulaPL.GS, 70);
            }

            // name must be non-null, since Equals is called on it. "@default" sets bar spacing 60
            // mm, thickness 10 mm, channel width 200 cm and clogging 60 %, then recurses with
            // "@calc", which repeats the reset and the section setup above.
            if (name.Equals("@default"))
            {
                b = 60;
                s = 10;
                L = 200;
                PercLt = 60;
                return recalc("@calc");
            }

            // Calcolo con interfaccia semplificata
            if (name.Equals("@calc"))
            {
                // Without a section nothing is computed, the checks stay "-" and false is
                // returned.
                if (sez == null)
                    return false;

                // Pendenza is a percent, so /100 gives the slope as a fraction; the section works
                // in m³/s, and ×3600 gives m³/h, the unit of Qmax.
                double Qmaxtubo = sez.getQuMax(((double)Pendenza / 100.0)) * 3600;
                setVar("Qmaxtubo", Qmaxtubo);

                // Flows are stored in m³/h and go in as m³/s; the resulting depths are in metres
                // until they are stored ×100 as cm below.
                double hQmax = sez.gethu(Qmax / 3600, ((double)Pendenza / 100.0));
                double hQmedia = sez.gethu(Qmedia / 3600, ((double)Pendenza / 100.0));
               

                // Velocities are computed from the depths in metres, before the cm conversion.
                double VQmax = sez.getVu(hQmax, ((double)Pendenza / 100.0));
                double VQmedia = sez.getVu(hQmedia, ((double)Pendenza / 100.0));

                setVar("hQmax", hQmax*100);
                setVar("hQmedia", hQmedia*100);
                setVar("VQmax", VQmax);
                setVar("VQmedia", VQmedia);

                // Bar efficiency E = b/(b+s) is written first because the next line reads it back
                // through the E property: b=60, s=10 gives 60/70 ≈ 0.857.
                setVar("E", ((double)b) / (b + s));

                // Clean-screen head loss in cm: with Vg=0.5 and E≈0.857, 0.222×0.25×(1−0.735)×100
                // ≈ 1.47 cm.
                double h = 0.222 * Vg * Vg * (1.0 - E * E) * 100;

                // Each setVar below is read back by the next one through its property (Au, Seff,
                // Hg), so their order matters. With Qmax=360 m³/h: Au = 0.1 m³/s ÷ 0.5 = 0.2 m² =
                // 2000 cm², Seff ≈ 2333 cm², Hg ≈ 11.7 cm with L=200, Heff ≈ 13.1 cm.
                setVar("h", h);

                // Area utile calcolata con la velocita max attraversamento grigliatura impostata nelle condizioni normali
                setVar("Au", Qmax / Vg / 3600 * 10000);
                // Area effettiva: Sezione che tiene conto dello spessore delle barre alla velocita massima di attraversamento
                setVar("Seff", Au / E);

                // Altezza del tirante con il canale libero da perdite di carico
                setVar("Hg", Seff / L);

                // Altezza del tirante con efficienza
                setVar("Heff", Hg + h);

                // Calcolo della perdita per griglia sporca

                double bpulita = ((double)b) * (100 - PercLt) / 100;
                // Clogging narrows the clear gap and adds the lost part to the bar thickness, so
                // bpulita+s2 stays b+s: b=60 and PercLt=60 give bpulita=24 and s2=46.
                double s2 = s + (((double)b) - bpulita);
                // In that example E2 = 24/70 ≈ 0.343. PercLt=100 makes E2 zero, which turns the
                // depth below into infinity and fails the Verifica7 condition.
                double E2 = bpulita / (bpulita + s2);
                // Dirty-screen depth in cm, taken straight from Au and L: 2000 ÷ 0.343 ÷ 200 ≈
                // 29.2.
                double Au2 = Au / E2 / L;

                // Same loss formula with E2: 0.0555×(1−0.118)×100 ≈ 4.9 cm, so HeffLt ≈ 34.1 cm.
                double h2 = 0.222 * Vg * Vg * (1.0 - E2 * E2) * 100;

                double tiranteconperdita = Au2 + h2;

                setVar("HeffLt", tiranteconperdita);


                // ************************************************************
                // VERIFICHE
                // ************************************************************
                double vQmaxMax = 4.00;
                // D/10 turns mm into cm to match the stored depths: D=600 allows 54 cm at Qmax
                // and, below, 12 cm at Qmedia.
                double hQmaxMax = D / 10.0 * 0.9;

                // Minimum velocity, in m/s, at mean flow.
                double VMedioQmedioMin = 0.30;
                double hQmedioMax = D / 10.0 * 0.20;

                // Each check hands checkVerifica its Verifica key, a condition, a pass text and a
                // fail text; values are read through the properties, so they are the ones just
                // written.
                checkVerifica("Verifica1", Qmax <= Qmaxtubo, "Verificata Q(" + ExtConvert.ToString(Qmax) + ")<=" + ExtConvert.ToString(Qmaxtubo), "Non verificata Q>" + ExtConvert.ToString(Qmaxtubo));
                checkVerifica("Verifica2", this.VQmax <= vQmaxMax, "Verificata V(" + ExtConvert.ToString(this.VQmax) + ")<=" + ExtConvert.ToString(vQmaxMax), "Non verificata V>" + ExtConvert.ToString(vQmaxMax));
                checkVerifica("Verifica3", this.hQmax <= hQmaxMax, "Verificata h(" + ExtConvert.ToString(this.hQmax) + ")<=" + ExtConvert.ToString(hQmaxMax), "V>" + ExtConvert.ToString(hQmaxMax));
                checkVerifica("Verifica4", VQmedia >= VMedioQmedioMin, "Verificata V(" + ExtConvert.ToString(VQmedia) + ")>=" + ExtConvert.ToString(VMedioQmedioMin), "Non verificata V<" + ExtConvert.ToString(VMedioQmedioMin));
                checkVerifica("Verifica5", this.hQmedia <= hQmedioMax, "Verificata h(" + ExtConvert.ToString(this.hQmedia) + ")<=" + ExtConvert.ToString(hQmedioMax), "V>" + ExtConvert.ToString(hQmedioMax));

                double grigliapulita = 0.5;
                // The limit in cm is 0.5×D/10 (30 cm for D=600), while the text quotes 0.5×D in
                // mm; the example Heff of 13.1 cm meets it.
                checkVerifica("Verifica6", Heff <= (grigliapulita * D / 10), "Verificata h(" + ExtConvert.ToString(Heff) + "cm)<" + grigliapulita.ToString() + "*D(" + ExtConvert.ToString(grigliapulita * D) + "mm)", "Non verificata h(" + ExtConvert.ToString(Heff) + "cm)>=" + grigliapulita.ToString() + "*D(" + ExtConvert.ToString(grigliapulita * D) + "mm)");

                double grigliasporca = 0.9;
                // The dirty-screen limit is 0.9×D/10, which is 54 cm for D=600; the example HeffLt
                // of 34.1 cm meets it.
                checkVerifica("Verifica7", HeffLt <= (grigliasporca * D / 10), "Verificata h(" + ExtConvert.ToString(HeffLt) + "cm)<" + grigliasporca.ToString() + "*D(" + ExtConvert.ToString(grigliasporca * D) + "mm)", "Non verificata H(" + ExtConvert.ToString(HeffLt) + "cm)>=" + grigliasporca.ToString() + "*D(" + ExtConvert.ToString(0.9 * D) + "mm)");

                return true;

            }

            // Any other name also runs @calc, so name only decides whether the grid defaults are
            // loaded first.
            return recalc("@calc");
        }


        //-------------------------------------------------------------------------------------
        // INGRESSI
        //-------------------------------------------------------------------------------------
        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata media"), Description("Portata media in grigliatura"), Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Qmedia
        {
            // Input in m³/h; for a "dep" element, recalc overwrites it with getImpianto().Qn.
            get { return getVarD("Qmedia"); }
            set { setVar("Qmedia", value); }
        }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata massima"), Description("Portata massima in grigliatura"), Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Qmax
        {
            // Input in m³/h; for a "dep" element, recalc overwrites it with getImpianto().Qtot.
            get { return getVarD("Qmax"); }
            set { setVar("Qmax", value); }
        }


        //-------------------------------------------------------------------------------------
        // TUBAZIONE ADDUZIONE VEICOLARE
        //-------------------------------------------------------------------------------------
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro"), Description("Diametro dell'adduzione"), Category("E) Adduzione")]
        public double D
        {
            // Diameter in mm; recalc divides it by 1000 for the section and by 10 for the cm
            // limits.
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [DisplayName("Pendenza di calcolo"), Description("Pendenza di calcolo della tubazione %"), Category("E) Adduzione")]
        public double Pendenza
        {
            // A percent, divided by 100 before each section call.
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata massima tubo"), Description("Capacità massima del tubo"), Category("E) Adduzione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(2)]
        public double Qmaxtubo
        {
            // Output only, written by @calc as the section's capacity ×3600.
            get { return getVarD("Qmaxtubo"); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità alla Qmax"), Description("Velocità alla portata max"), Category("E) Adduzione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(2)]
        public double VQmax
        {
            get { return getVarD("VQmax"); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Tirante alla Qmax"), Description("Tirante alla portata max"), Category("E) Adduzione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hQmax
        {
            // Stored in cm, already ×100 in @calc; Verifica3 compares it against 0.9×D/10.
            get { return getVarD("hQmax"); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità alla Qmedia"), Description("Velocità alla portata media"), Category("E) Adduzione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(2)]
        public double VQmedia
        {
            // Compared against the 0.30 minimum in Verifica4.
            get { return getVarD("VQmedia"); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Tirante alla Qmedia"), Description("Tirante alla portata media"), Category("E) Adduzione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hQmedia
        {
            get { return getVarD("hQmedia"); }
        }

        // GRIGLIA
        //----------------------------------
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Interasse piattine"), Description("Interasse piattine diritte d'acciaio"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double b
        {
            // Clear spacing in mm, set to 60 by @default; together with s it fixes E.
            get { return getVarD("b"); }
            set { setVar("b", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Spessore piattine"), Description("Spessore piattine diritte d'acciaio"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double s
        {
            // Bar thickness in mm, set to 10 by @default.
            get { return getVarD("s"); }
            set { setVar("s", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Larghezza del canale"), Description("Larghezza del canale"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L
        {
            // Width in cm; Hg and the dirty-screen depth divide cm² areas by it, so zero gives
            // infinite depths.
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }

        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Velocità massima"), Description("Velocità massima di attraversamento della griglia"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Vg
        {
            // Design velocity through the screen, 0.5 from init; Au divides by it and both head
            // losses grow with its square.
            get { return getVarD("Vg"); }
            set { setVar("Vg", value); }
        }

        [DisplayName("Efficienza"), Description("Efficienza"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double E
        {
            // Written only by @calc, before h reads it.
            get { return getVarD("E"); }
        }

        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [DisplayName("Area utile"), Description("Area utile"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Au
        {
            get { return getVarD("Au"); }
        }

        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [DisplayName("Sezione effettiva"), Description("Sezione effettiva"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Seff
        {
            // Au divided by E, in cm².
            get { return getVarD("Seff"); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Tirante senza perdite"), Description("Tirante"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hg
        {
            get { return getVarD("Hg"); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Perdita per griglia pulita"), Description("Perdita di carico in caso di griglia pulita"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h
        {
            // Clean-screen loss in cm, added to Hg to give Heff.
            get { return getVarD("h"); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Tirante effettivo"), Description("Tirante effettivo"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Heff
        {
            // Hg + h, compared in Verifica6.
            get { return getVarD("Heff"); }
        }

        [DisplayName("Intasamento griglia"), Description("Percentuale intasamento grigia in %"), Category("G) Griglia")]
        public int PercLt
        {
            // Whole percent of clogging; 0 makes E2 equal E, so HeffLt equals Heff.
            get { return getVarI("PercLt"); }
            set { setVar("PercLt", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Tirante a griglia sporca"), Description("Tirante effettivo a griglia sporca"), Category("G) Griglia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HeffLt
        {
            // Dirty-screen depth in cm, compared in Verifica7.
            get { return getVarD("HeffLt"); }
        }


        //------------------------------------------------------------------
        // VERIFICHE
        //------------------------------------------------------------------
        [DisplayName("Qmax"), Description("Verifica portata massima adduzione"), Category("V) Verifiche")]
        public string Verifica1
        {
            // Read-only here: recalc resets each check to "-" and @calc fills it through
            // checkVerifica.
            get { return getVarS("Verifica1"); }
        }

        [DisplayName("Vmax"), Description("Verifica velocità massima adduzione"), Category("V) Verifiche")]
        public string Verifica2
        {
            get { return getVarS("Verifica2"); }
        }

        [DisplayName("hmax"), Description("Verifica tirante idrico massimo in adduzione"), Category("V) Verifiche")]
        public string Verifica3
        {
            get { return getVarS("Verifica3"); }
        }

        [DisplayName("Vmin"), Description("Verifica velocità minima adduzione"), Category("V) Verifiche")]
        public string Verifica4
        {
            get { return getVarS("Verifica4"); }
        }

        [DisplayName("hmin"), Description("Verifica tirante idrico minimo in adduzione"), Category("V) Verifiche")]
        public string Verifica5
        {
            get { return getVarS("Verifica5"); }
        }

        [DisplayName("Griglia pulita"), Description("Verifica griglia pulita"), Category("V) Verifiche")]
        public string Verifica6
        {
            get { return getVarS("Verifica6"); }
        }

        [DisplayName("Griglia sporca"), Description("Verifica griglia sporca"), Category("V) Verifiche")]
        public string Verifica7
        {
            get { return getVarS("Verifica7"); }
        }

    }
}
