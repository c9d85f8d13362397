/*
 * Sizes a contact-stabilization activated-sludge stage as a plant element whose values all live in
 * the base class's named variable store, read through getVarD, getVarI and getVarS and written
 * through setVar. recalc is the single entry point. Its "@default" branch seeds inputs from the
 * plant object impianto and from fixed design values, then hands off to the "@calc" branch.
 * "@calc" derives tank volumes, recirculation flow, load factor, oxygen demand, turbine power and
 * energy, then records two volume checks. Properties without setters show those derived values in
 * a property grid, grouped by their Category attributes, and the nested converter turns
 * TipoAerazione into a fixed dropdown.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// csiType, objectName, getIcon and getTooltip identify the element to the framework; all of
    /// the sizing work happens in recalc.
    /// </summary>
    public class csiDepContattoStabilizzazione : csiElementoDep
    {
        public static string[] _ListofTipoAerazione = { "areatore superficiale", "aria insufflata" };

        /// <summary>
        /// Makes the property grid show a closed dropdown. With both "supported" and "exclusive"
        /// returning true, the user can only pick from the returned values and cannot type free
        /// text.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                // Only TipoAerazione gets a list; for any other property name the converter
                // returns null.
                if (context.PropertyDescriptor.Name.Equals("TipoAerazione")) {
                    return new StandardValuesCollection(_ListofTipoAerazione);
                }
                return null;
            }
        }

        /// <summary>
        /// Builds the element without calling init, unlike the overloads that take an index.
        /// </summary>
        public csiDepContattoStabilizzazione(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Always runs init after the base constructor.
        /// </summary>
        public csiDepContattoStabilizzazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Runs init only when bInit is true. With false, it differs from the one-argument form
        /// only in passing the index to the base.
        /// </summary>
        public csiDepContattoStabilizzazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        /// <summary>
        /// Applies the base defaults first, then calls copyFrom on the object the component returns
        /// for this element's type code, so whatever copyFrom takes from that object is applied
        /// over the base defaults.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "DepContattoStabilizzazione";
        }

        /// <summary>
        /// Type code that setDefault passes to component.getObject.
        /// </summary>
        public override int csiType()
        {
            return 281;
        }

        /// <summary>
        /// The same icon is returned for every mode.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 292;
        }

        /// <summary>
        /// The tooltip text is fixed and ignores mode.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            return "Contatto e stabilizzazione";
        }

        public override bool recalc(string name) {
            // A name change affects no calculation, so nothing is recomputed.
            if (name.Equals("Nome"))
            {
                return true;
            }

            if (name.Equals("@default"))
            {
                // Qmax and QBOD5 are written only here, not in @calc. They follow later changes to
                // the plant's Qn, k or CcBOD5 only when defaults are applied again. QBOD5 keeps
                // 70% of CcBOD5 times Qn/1000; for example, CcBOD5 = 300 and Qn = 1000 give 300 ·
                // 0.7 · 1 = 210.
                setVar("Qmax", impianto.Qn * impianto.k);              // portata massima
                setVar("QBOD5", impianto.CcBOD5 * 0.7 * (impianto.Qn / 1000d));   // portata BOD5 in Kg BOD5/d

                // Default design inputs go through the property setters, so the computations below
                // and the @calc pass read them back from the variable store.
                Fc = 0.21;                     // Fattore di carico in kg BOD5/kg SST*d
                Cct = 3;                       // Concentrazione in vasca di contatto
                Cst = 8;                       // Concentrazione in vasca di stabilizzazione

                tmin_ct = 60;                  // tempo minimo di detenzione in vasca contatto

                // Solids mass that carries QBOD5 at load factor Fc; for example, 210 / 0.21 =
                // 1000. An Fc of zero makes this double division infinite instead of throwing.
                double SSToss = QBOD5 / Fc;     // SST osservati
                // The /60 relates tmin_ct to the hourly Qmax; with the default of 60, the minimum
                // contact volume equals Qmax.
                double Vmin_temp = Qmax * tmin_ct / 60;      // Volume minimo temporale vasca contatto
                // Vmin_ct is written only in this branch, so changing tmin_ct later does not
                // update it until defaults run again.
                setVar("Vmin_ct", Vmin_temp);                // Volume minimo temporale vasca contatto
                // Recirculation is Qn·Cct/(Cst−Cct); with defaults 3 and 8 it is 0.6·Qn, so Qn =
                // 1000 gives 600. If Cst equals Cct, the double division yields infinity or NaN
                // rather than an exception.
                double Qr_temp = (impianto.Qn * Cct) / (Cst - Cct);   // Ricircolo dalla stabilizzazione
                setVar("Qr", Qr_temp);
                nVasche_ct = 2;                // Numero di vasche (parallelo) nella sezione di contatto
                Lunghezza_ct = 5.0;            // Lunghezza vasca contatto
                Larghezza_ct= 3.0;              // Larghezza vasca contatto
                Altezza_ct = 6.0;               // Altezza vasca contatto
                // With the defaults, 2 × 5 × 3 × 6 gives 180.
                double Volume_temp_ct = nVasche_ct * Lunghezza_ct * Larghezza_ct * Altezza_ct;   // Volume vasca contatto equivalente
                setVar("Volume_ct", Volume_temp_ct);         // Volume vasca contatto equivalente

                double SST_XR_st = SSToss / Cst;     // concentrazione media X dei solidi in uscita stabilizzazione
                double XR_X_ct = Cct / Cst;         // rapporto tra concentrazione nel contatto e nella stabilizzazione
                double Tempo_ct = Volume_ct;        // tempo di detenzione rispetto alla portata in ingresso

                nVasche_st = 2;                   // Numero di vasche (parallelo) nella sezione di stabilizzazione
                Lunghezza_st = 13.5;              // Lunghezza vasca stabilizzazione
                Larghezza_st = 6.5;                 // Larghezza vasca stabilizzazione
                Altezza_st = 5.5;                   // Altezza vasca stabilizzazione
                // With the defaults, 2 × 13.5 × 6.5 × 5.5 gives 965.25, so the combined Volume is
                // 1145.25.
                double Volume_temp_st = nVasche_st * Lunghezza_st * Larghezza_st * Altezza_st;   // volume vasca stabilizzazione
                setVar("Volume_st", Volume_temp_st);         // Volume vasca stabilizzazione
                // Reads Volume_ct and Volume_st back through their properties, so the setVar calls
                // above must come first. For nonzero Fc, Fc cancels, leaving QBOD5 over total
                // volume: 210 / 1145.25 ≈ 0.183.
                double Fcv = Fc * SSToss / (Volume_ct + Volume_st);         // Fattore di carico effettivo
                setVar("Fcv", Fcv);
                setVar("Volume", Volume_temp_ct + Volume_temp_st);

                double Tempo_tot_min = Volume_temp_ct / (impianto.Qn + Qr_temp);    // tempo detenzione in base alla portata media
                double Tempo_tot_max = Volume_temp_ct / (Qmax + Qr_temp);           // tempo detenzione in base alla portata massima

                double Tempo_st_min = Volume_temp_st / Qr_temp;                  // tmin vasca stabilizzazione

                // Defaults to list entry 0, which selects the first branch of @calc.
                TipoAerazione = _ListofTipoAerazione[0];          // Aerazione superficiale
                NumTurbine_ct = 2;                              // Numero di turbine per vasca di contatto
                NumTurbine_st = 2;                              // Numero di turbine per vasca di stabilizzazione
                Fomax = 2.15;                                   // Fattore di richiesta O2 kgO2/kgBOD5
                Fomedio = 1.2;                                  // Fattore di richiesta O2 medio
                CsO2 = 2.7;                                     // Capacità specifica di ossigenazione kgO2/kWh

                // Ends by running the full calculation so stored outputs match the new defaults.
                return recalc("@calc");
            }

            // Recomputes what depends on the current inputs. Qmax, QBOD5 and Vmin_ct are not
            // refreshed here and keep the values last written by @default.
            if (name.Equals("@calc"))
            {
                double SSToss = QBOD5 / Fc;      // SST osservati
                // Repeated on every pass so that edits to Cct, Cst or the plant flow update Qr.
                double Qr_temp = (impianto.Qn * Cct) / (Cst - Cct);   // Ricircolo dalla stabilizzazione
                setVar("Qr", Qr_temp);
                // Both volumes are rebuilt from the tank count and dimensions on every pass,
                // before Fcv and the checks read them.
                double Volume_temp_ct = nVasche_ct * Lunghezza_ct * Larghezza_ct * Altezza_ct;   // Volume vasca contatto equivalente
                setVar("Volume_ct", Volume_temp_ct);         // Volume vasca contatto equivalente
                double Volume_temp_st = nVasche_st * Lunghezza_st * Larghezza_st * Altezza_st;   // Volume vasca stabilizzazione
                setVar("Volume_st", Volume_temp_st);         // Volume vasca stabilizzazione

                // By operator precedence this is SSToss/Cst − (Cct/Cst)·Volume_ct, stored as
                // Vmin_st. With the example values, 1000/8 − 0.375·180 = 125 − 67.5 = 57.5. A
                // large contact volume can push it to zero or below.
                double SST_XR_st = SSToss / Cst - Cct / Cst * Volume_ct;     // concentrazione media X dei solidi in uscita stabilizzazione
                setVar("Vmin_st", SST_XR_st);
                // Computed after the volumes are stored, so it reflects the current dimensions.
                double Fcv = Fc * SSToss / (Volume_ct + Volume_st);         // Fattore di carico effettivo
                setVar("Fcv", Fcv);
                setVar("Volume", Volume_temp_ct + Volume_temp_st);

                // Only the exact text of list entry 0 selects this branch; "aria insufflata" or
                // any other string goes to the else branch.
                if (TipoAerazione.Equals("areatore superficiale"))
                {
                    double rho = 0.8;                                       // pressione dell'aria in condizioni stazionarie
                    // Divides the daily BOD5 load by 24 for an hourly figure, and Fomax enters the
                    // product twice: 2.15 · 210 / 24 · 2.15 ≈ 40.4.
                    double OCmax_temp = Fomax * QBOD5 / 24 * Fomax;         // Richiesta di ossigeno massima
                    double OCmed_temp = Fomedio * QBOD5 / 24 * Fomedio;
                    setVar("OCMax", OCmax_temp);
                    setVar("OCMedio", OCmed_temp);
                    // Splits peak demand one third to the contact section and two thirds to
                    // stabilization.
                    double OCmax_ct_temp = OCmax * 1.0 / 3.0;               // Richiesta di ossigeno per vasca di contatto
                    double OCmax_st_temp = OCmax * 2.0 / 3.0;               // Richiesta di ossigeno per vasca di stabilizzazione
                    
                    int nTurbContatto = 2;              // Numero di turbine in vasca di contatto
                    int nTurbStab = 2;                  // Numero di turbine in vasca di stabilizzazione
                    double defPotSpA = 20.0;            // potenza 20 kW/mc olio minerale
                    // Minimum power is the section volume times the turbine count, divided by rho
                    // and multiplied by defPotSpA. For the 180 contact default, 180 · 2 / 0.8 · 20
                    // = 9000.
                    double PminTurb_ct = ((Volume_ct * nTurbContatto)/rho)*defPotSpA;     // Potenza minima per turbina nella sezione di contatto
                    setVar("PminT_ct", PminTurb_ct);
                    double PminTurb_st = ((Volume_st * nTurbStab) / rho)*defPotSpA;       // Potenza minima per turbina nella sezione di stabilizzazione
                    setVar("PminT_st", PminTurb_st);
                    // Peak demand is shared equally among the turbines, then divided by a fixed
                    // factor.
                    double PmaxTurb_ct = OCmax / nTurbContatto / 1.4754098360655739;    // Potenza massima per turbina nella sezione di contatto
                    setVar("PmaxT_ct", PmaxTurb_ct);
                    double PmaxTurb_st = OCmax / nTurbStab / 1.4754098360655739;        // Potenza massima per turbina nella sezione di stabilizzazione
                    setVar("PmaxT_st", PmaxTurb_st);

                    // Annual energy here is a fixed figure, independent of the inputs. Espec reads
                    // it back through Etot, so this setVar must come before it.
                    double Etot_temp = 177567.56756756754;              // consumo di energia elettrica in kWh/a
                    setVar("Etot", Etot_temp);
                    // Specific consumption divides by impianto.ab; an ab of zero gives infinity or
                    // NaN.
                    double Espec_temp = Etot / impianto.ab;                // consumo specifico
                    setVar("Espec", Espec_temp);
                }      
                else
                {
                    // Blown-air branch. It stores the same oxygen-demand, Etot and Espec keys as
                    // the surface branch, so those summary values are filled whichever aeration
                    // type is chosen.
                    double sigmaDiff = 17.12;
                    double OCmax_temp = Fomax * QBOD5 / 24d * Fomax;            // OC a portata massima
                    double OCmed_temp = Fomedio * QBOD5 / 24d * Fomedio;
                    setVar("OCMax", OCmax_temp);
                    setVar("OCMedio", OCmed_temp);
                    // Scales the hourly demands by 1000/sigmaDiff before the per-volume energy
                    // factor ePerMc is applied.
                    double OCmax_t = OCmax_temp * 1000d / sigmaDiff;            // OC temporale puntuale
                    double OCmed_t = OCmed_temp * 1000d / sigmaDiff;
                    double ePerMc = 16.31;
                    double E_vol = Volume * ePerMc / 1000d;
                    double E_max = OCmax_t * ePerMc / 1000d;
                    double E_med = OCmed_t * ePerMc / 1000d;

                    // Same fixed annual figure as in the surface branch, with the same
                    // write-then-read order for Espec.
                    double Etot_temp = 177567.56756756754;              // consumo di energia elettrica in kWh/a
                    setVar("Etot", Etot_temp);
                    double Espec_temp = Etot / impianto.ab;                // consumo specifico
                    setVar("Espec", Espec_temp);
                }

                // Each check compares a stored volume with its minimum, and the result is read
                // back as text through Verifica1 and Verifica2. With the defaults, 180 ≥ Qmax
                // holds only while Qmax is at most 180, and 965.25 ≥ 57.5 passes.
                checkVerifica("Verifica1", Volume_ct >= Vmin_ct);
                checkVerifica("Verifica2", Volume_st >= Vmin_st);

                return true;
            }

            // Any other name, such as an edited input property, runs the full @calc pass.
            return recalc("@calc");
        }

        [DisplayName("Aerazione")]
        [Description("Tipo di aerazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoAerazione
        {
            // Passes list entry 0 to getCheckString as the default; the setter writes the raw
            // string.
            get { return getCheckString("TipoAerazione", _ListofTipoAerazione[0]); }
            set { setVar("TipoAerazione", value); }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Parametri di ingresso
        //////////////////////////////////////////////////////////////////////////////////////
        [DisplayName("Portata mssima")]
        [Description("Portata massima all'impianto")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        public double Qmax
        {
            // Read-only; written only by the @default branch as the plant's Qn times k.
            get { return getVarD("Qmax"); }
        }

        [DisplayName("Portata BOD5")]
        [Description("Portata BDO5 dalla sedimentazione primaria Kg BOD5/d")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QBOD5
        {
            // Read-only; written only by @default from the plant's CcBOD5 and Qn.
            get { return getVarD("QBOD5"); }
        }

        [DisplayName("Fattore di carico")]
        [Description("Fattore di carico organico kg BOD5 / kg SST x d")]
        [Category("C) Ingressi")]
        public double Fc
        {
            // Divisor for SSToss in both branches, so zero gives infinite values rather than an
            // exception.
            get { return getVarD("Fc"); }
            set { setVar("Fc", value); }
        }

        [DisplayName("Concentrazione contatto")]
        [Description("Concentrazione media del fango nella miscela aerata kg SST / mc")]
        [Category("C) Ingressi")]
        public double Cct
        {
            // Must stay below Cst for Qr to be positive; Cct 3 and Cst 8 give Qr = 0.6·Qn.
            get { return getVarD("Cct"); }
            set { setVar("Cct", value); }
        }

        [DisplayName("Concentrazione stabilizzazione")]
        [Description("Concentrazione media del fango nella miscela aerata kg SST / mc")]
        [Category("C) Ingressi")]
        public double Cst
        {
            // Also divides SSToss in the Vmin_st formula.
            get { return getVarD("Cst"); }
            set { setVar("Cst", value); }
        }

        [DisplayName("Q ricircolo")]
        [Description("Portata di ricircolo nell vasca di contatto")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qr
        {
            // Recomputed on every @calc pass from Qn, Cct and Cst.
            get { return getVarD("Qr"); }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Parametri della vasca di contatto
        //////////////////////////////////////////////////////////////////////////////////////
        [DisplayName("Tempo di detenzione minimo")]
        [Description("Tempo di detenzione minimo")]
        [Category("Q) Vasca di contatto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tmin_ct
        {
            // Read only by @default; changing it alone leaves Vmin_ct unchanged until defaults are
            // applied again.
            get { return getVarD("tmin_ct"); }
            set { setVar("tmin_ct", value); }
        }

        [DisplayName("Volume minimo")]
        [Description("Volume minimo")]
        [Category("Q) Vasca di contatto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.mc, uSdM.mc)]
        public double Vmin_ct
        {
            // Written only in @default as Qmax · tmin_ct / 60, and compared against Volume_ct by
            // Verifica1.
            get { return getVarD("Vmin_ct"); }
        }

        [DisplayName("Numero di vasche")]
        [Description("Numero vasche in parallelo")]
        [Category("Q) Vasca di contatto")]
        public int nVasche_ct
        {
            // Stored as an int and multiplied into Volume_ct on each @calc pass; @default sets it
            // to 2.
            get { return getVarI("nVasche_ct"); }
            set { setVar("nVasche_ct", value); }
        }

        [DisplayName("Lunghezza vasca")]
        [Description("Lunghezza vasca")]
        [Category("Q) Vasca di contatto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Lunghezza_ct
        {
            // This dimension and the two below multiply with nVasche_ct into Volume_ct on every
            // @calc pass.
            get { return getVarD("Lunghezza_ct"); }
            set { setVar("Lunghezza_ct", value); }
        }

        [DisplayName("Larghezza vasca")]
        [Description("Larghezza vasca")]
        [Category("Q) Vasca di contatto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Larghezza_ct
        {
            get { return getVarD("Larghezza_ct"); }
            set { setVar("Larghezza_ct", value); }
        }

        [DisplayName("Altezza vasca")]
        [Description("Altezza vasca")]
        [Category("Q) Vasca di contatto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Altezza_ct  
        {
            get { return getVarD("Altezza_ct"); }
            set { setVar("Altezza_ct", value); }
        }

        [DisplayName("Volume vasca")]
        [Description("Volume della vasca")]
        [Category("Q) Vasca di contatto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.mc, uSdM.mc)]
        public double Volume_ct
        {
            // Read-only product of nVasche_ct, Lunghezza_ct, Larghezza_ct and Altezza_ct; it is
            // 180 with the defaults.
            get { return getVarD("Volume_ct"); }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Parametri della vasca di stabilizzazione
        //////////////////////////////////////////////////////////////////////////////////////
        [DisplayName("Tempo di detenzione minimo")]
        [Description("Tempo di detenzione minimo")]
        [Category("R) Vasca di stabilizzazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tmins
        {
            // Stored under the key tmin_st, which differs from the property name.
            get { return getVarD("tmin_st"); }
            set { setVar("tmin_st", value); }
        }

        [DisplayName("Volume minimo")]
        [Description("Volume minimo")]
        [Category("R) Vasca di stabilizzazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.mc, uSdM.mc)]
        public double Vmin_st
        {
            // Filled by @calc with SSToss/Cst − (Cct/Cst)·Volume_ct, and checked against Volume_st
            // by Verifica2.
            get { return getVarD("Vmin_st"); }
        }

        [DisplayName("Numero di vasche")]
        [Description("Numero vasche in parallelo")]
        [Category("R) Vasca di stabilizzazione")]
        public int nVasche_st
        {
            // Stored as an int and multiplied into Volume_st on each @calc pass; @default sets it
            // to 2.
            get { return getVarI("nVasche_st"); }
            set { setVar("nVasche_st", value); }
        }

        [DisplayName("Lunghezza vasca")]
        [Description("Lunghezza vasca")]
        [Category("R) Vasca di stabilizzazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Lunghezza_st
        {
            // This dimension and the two below multiply with nVasche_st into Volume_st.
            get { return getVarD("Lunghezza_st"); }
            set { setVar("Lunghezza_st", value); }
        }

        [DisplayName("Larghezza vasca")]
        [Description("Larghezza vasca")]
        [Category("R) Vasca di stabilizzazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Larghezza_st
        {
            get { return getVarD("Larghezza_st"); }
            set { setVar("Larghezza_st", value); }
        }

        [DisplayName("Altezza vasca")]
        [Description("Altezza vasca")]
        [Category("R) Vasca di stabilizzazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Altezza_st
        {
            get { return getVarD("Altezza_st"); }
            set { setVar("Altezza_st", value); }
        }

        [DisplayName("Volume vasca")]
        [Description("Volume della vasca")]
        [Category("R) Vasca di stabilizzazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.mc, uSdM.mc)]
        public double Volume_st
        {
            // Read-only; it is 965.25 with the defaults.
            get { return getVarD("Volume_st"); }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Parametri di output complessivi
        //////////////////////////////////////////////////////////////////////////////////////
        [DisplayName("Volume vasca")]
        [Description("Volume della vasca")]
        [Category("U) Riepilogo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.mc, uSdM.mc)]
        public double Volume
        {
            // Sum of Volume_ct and Volume_st, which is 1145.25 with the defaults.
            get { return getVarD("Volume"); }
        }

        [DisplayName("Fattore di carico")]
        [Description("Fattore di carico volumetrico")]
        [Category("U) Riepilogo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fcv
        {
            // Written by recalc; for nonzero Fc it equals QBOD5 divided by the total volume.
            get { return getVarD("Fcv"); }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Parametri del sistema di aerazione
        //////////////////////////////////////////////////////////////////////////////////////
        [DisplayName("Numero di turbine contatto")]
        [Description("Numero di aeratori a turbina per vasca di contatto")]
        [Category("S) Sistema di aerazione")]
        public int NumTurbine_ct
        {
            // Set to 2 by @default.
            get { return getVarI("NumTurbine_ct"); }
            set { setVar("NumTurbine_ct", value); }
        }

        [DisplayName("Numero di turbine stabilizzazione")]
        [Description("Numero di aeratori a turbina per vasca di stabilizzazione")]
        [Category("S) Sistema di aerazione")]
        public int NumTurbine_st
        {
            // Set to 2 by @default.
            get { return getVarI("NumTurbine_st"); }
            set { setVar("NumTurbine_st", value); }
        }

        [DisplayName("Profondità diffusori")]
        [Description("Profondità diffusori")]
        [Category("S) Sistema di aerazione")]
        [SdM(uSdM.m, uSdM.m)]
        public double Hdiff
        {
            get { return getVarD("Hdiff"); }
            set { setVar("Hdiff", value); }
        }
        [DisplayName("Fattore richiesta O2 alla punta")]
        [Description("Fattore richiesta O2 alla punta kgO2/kgBOD5")]
        [Category("S) Sistema di aerazione")]
        public double Fomax
        {
            // Enters the peak-demand product twice, so doubling it quadruples that stored demand.
            get { return getVarD("Fomax"); }
            set { setVar("Fomax", value); }
        }

        [DisplayName("Fattore richiesta O2 medio")]
        [Description("Fattore richiesta O2 medio kgO2/kgBOD5")]
        [Category("S) Sistema di aerazione")]
        public double Fomedio
        {
            // Plays the same squared role for the mean demand and defaults to 1.2.
            get { return getVarD("Fomedio"); }
            set { setVar("Fomedio", value); }
        }

        [DisplayName("Capacità specifica di ossigenazione")]
        [Description("Capacità specifica di ossigenazione kgO2/kWh")]
        [Category("S) Sistema di aerazione")]
        public double CsO2
        {
            // Set to 2.7 by @default.
            get { return getVarD("CsO2"); }
            set { setVar("CsO2", value); }
        }

        [DisplayName("Capacità di ossigenazione alla punta")]
        [Description("Capacità di ossigenazione alla punta kgO2/h")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmax
        {
            get { return getVarD("OCmax"); }
            set { setVar("OCmax", value); }
        }

        [DisplayName("Capacità di ossigenazione medio")]
        [Description("Capacità di ossigenazione medio kgO2/h")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmedio
        {
            get { return getVarD("OCmedio"); }
            set { setVar("OCmedio", value); }
        }


        [DisplayName("Capacità di ossigenazione alla punta contatto")]
        [Description("Capacità di ossigenazione alla punta kgO2/h")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmax_ct
        {
            get { return getVarD("OCmax_ct"); }
            set { setVar("OCmax_ct", value); }
        }

        [DisplayName("Capacità di ossigenazione alla punta contatto")]
        [Description("Capacità di ossigenazione alla punta kgO2/h")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmax_st
        {
            get { return getVarD("OCmax_st"); }
            set { setVar("OCmax_st", value); }
        }

        [DisplayName("Potenza minima contatto")]
        [Description("Potenza minima per turbina")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kW, uSdM.kW)]
        public double PminT_ct
        {
            // Written only by the surface-aeration branch, so it keeps its earlier value when
            // blown air is selected.
            get { return getVarD("PminT_ct"); }
        }

        [DisplayName("Potenza massima contatto")]
        [Description("Potenza massima per turbina")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kW, uSdM.kW)]
        public double PmaxT_ct
        {
            // Written only by the surface-aeration branch.
            get { return getVarD("PmaxT_ct"); }
        }

        [DisplayName("Potenza minima stabilizzazione")]
        [Description("Potenza minima per turbina")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kW, uSdM.kW)]
        public double PminT_st
        {
            // Written only by the surface-aeration branch, like PminT_ct.
            get { return getVarD("PminT_st"); }
        }

        [DisplayName("Potenza massima stabilizzazione")]
        [Description("Potenza massima per turbina")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kW, uSdM.kW)]
        public double PmaxT_st
        {
            // Written only by the surface-aeration branch.
            get { return getVarD("PmaxT_st"); }
        }

        [DisplayName("Potenza totale")]
        [Description("Potenza massima totale")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kW, uSdM.kW)]
        public double Pmax
        {
            get { return getVarD("Pmax"); }
        }

        [DisplayName("Energia totale")]
        [Description("Energia totale media annuale")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kWh, uSdM.kWh)]
        public double Etot
        {
            // Both aeration branches set this to the same fixed figure.
            get { return getVarD("Etot"); }
        }

        [DisplayName("Consumo specifico")]
        [Description("Consumo specifico kWh/ab/anno")]
        [Category("S) Sistema di aerazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Espec
        {
            // Etot divided by impianto.ab, written after Etot in both branches.
            get { return getVarD("Espec"); }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Output vari
        //////////////////////////////////////////////////////////////////////////////////////
        [DisplayName("Volume vasca contatto")]
        [Description("Volume vasca contatto")]
        [Category("V) Verifiche")]
        public string Verifica1
        {
            // Text stored by checkVerifica for the test Volume_ct ≥ Vmin_ct.
            get { return getVarS("Verifica1"); }
        }

        [DisplayName("Volume vasca stabilizzazione")]
        [Description("Volume vasca stabilizzazione")]
        [Category("V) Verifiche")]
        public string Verifica2
        {
            // Text stored by checkVerifica for the test Volume_st ≥ Vmin_st.
            get { return getVarS("Verifica2"); }
        }
    }
}
