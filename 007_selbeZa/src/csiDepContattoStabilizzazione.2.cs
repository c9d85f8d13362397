/*
 * Sizes a contact-stabilization activated-sludge stage: one element holds the flows, the
 * dimensions of the contact and stabilization tanks, aeration figures and two volume checks, all
 * kept as named variables in the base element's store. recalc is the single entry point:
 * "@default" writes a full set of starting inputs and then falls through to "@calc", which derives
 * volumes, the recycle flow, the volumetric load and aeration results from whatever is currently
 * stored. The read-only properties only show values that recalc has written, so they are current
 * only after a recalc pass. A nested string converter limits the aeration type to the values in
 * the shared list.
 */
using System;
using System.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDepContattoStabilizzazione : csiElementoDep
    {
        /// <summary>
        /// Choices offered for TipoAerazione; entry 0 is the default, and recalc compares against
        /// the first string literally, so renaming it changes which aeration branch runs.
        /// </summary>
        public static string[] _ListofTipoAerazione = {
            "areatore superficiale",
            "aria insufflata"
        };

        /// <summary>
        /// Builds the element without calling init, unlike the overloads that take an index.
        /// </summary>
        public csiDepContattoStabilizzazione(csiComponent component) : base(component)
        { }
        /// <summary>
        /// Always runs init after the base constructor.
        /// </summary>
        public csiDepContattoStabilizzazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Runs init only when bInit is true, so callers can defer initialization.
        /// </summary>
        public csiDepContattoStabilizzazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Resets the base values first, then overwrites them with the values of the object that
        /// component returns for this element's type id, so that object's settings win.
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
        /// Type id used by setDefault to look up the object whose values are copied.
        /// </summary>
        public override int csiType()
        {
            return 281;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string sTooltip = "Contatto e stabilizzazione";

            return sTooltip;
        }

        public override bool recalc(String name)
        {
            if (name.Equals("Nome"))
            {
                return true;
            }
            // Overwrites user-entered dimensions, factors and aeration choices with fixed
            // defaults, so it should run only when a fresh design is wanted.
            if (name.Equals("@default"))
            {
                // Example: with Qn = 1000 and k = 1.5, Qmax is 1500; with CcBOD5 = 250, QBOD5 is
                // 250 * 0.7 * 1 = 175.
                setVar("Qmax", impianto.Qn * impianto.k);
                setVar("QBOD5", impianto.CcBOD5 * 0.7 * (impianto.Qn / 1000));

                Fc = 0.21;//kgBOD5/kgTSS*d (0.65/0.8) [0.1,2]

                Cct = 3;
                Cst = 8;

                tmin_ct = 60;

                // Volume_min_ct is computed here but not stored; only "@calc" recomputes it for
                // the checks.
                double Volume_min_ct = QBOD5 / Fc;
                // Because tmin_ct is divided by 60, a 60 minute default makes Vmin_ct equal to
                // Qmax, for example 1500 for Qmax = 1500.
                double Qmax_tmin_ct = Qmax * tmin_ct / 60;

                // Vmin_ct is written only in this branch, so Verifica1 in "@calc" compares against
                // the value saved by the last "@default" pass, not one rebuilt from the current
                // Qmax or tmin_ct.
                setVar("Vmin_ct", Qmax_tmin_ct);

                // Recycle flow from a sludge mass balance: with Cct = 3 and Cst = 8, Qr = Qn * 3 /
                // 5, so Qn = 1000 gives 600. When Cst equals Cct the double division yields
                // infinity or NaN rather than throwing.
                double Qr = impianto.Qn * Cct / (Cst - Cct);
                setVar("Qr", Qr);

                nVasche_ct = 2;
                Lunghezza_ct = 5;
                Larghezza_ct = 3;
                Altezza_ct = 6;
                // Default contact volume: 2 * 5 * 3 * 6 = 180.
                double Volume_ct = nVasche_ct * Lunghezza_ct * Larghezza_ct * Altezza_ct;
                setVar("Volume_ct", Volume_ct);

                double Volume_min_st = Volume_min_ct / Cst - Cct / Cst * Volume_ct;

                nVasche_st = 2;
                Lunghezza_st = 13.5;
                Larghezza_st = 6.5;
                Altezza_st = 5.5;
                // Default stabilization volume: 2 * 13.5 * 6.5 * 5.5 = 965.25.
                double Volume_st = nVasche_st * Lunghezza_st * Larghezza_st * Altezza_st;
                setVar("Volume_st", Volume_st);

                // Since Volume_min_ct is QBOD5 / Fc, Fc cancels and Fcv is QBOD5 over the total
                // volume: 175 / 1145.25 ≈ 0.153 with the numbers above.
                double Fcv = Fc * Volume_min_ct / (Volume_ct + Volume_st);
                setVar("Fcv", Fcv);
                setVar("Volume", Volume_ct + Volume_st);


                double tdmin_ct = Volume_ct / (impianto.Qn + Qr);
                double tmax_ct = Volume_ct / (Qmax + Qr);
                double tmin_st = Volume_st / Qr;

                TipoAerazione = _ListofTipoAerazione[0];
                NumTurbine_ct = 2;
                NumTurbine_st = 2;
                Fomax = 2.15;//kgO2/kgBOD
                Fomedio = 1.2;//kgO2/kgBOD
                CsO2 = 2.7;//kgO2/kWh

                // Hands off to "@calc" so that every derived value and both checks reflect the
                // defaults just written.
                return this.recalc("@calc");
            }
            // Reads its inputs back through the properties, so it works on whatever the store
            // holds, whether set by "@default", by the property grid or by setDefault.
            if (name.Equals("@calc"))
            {
                // With QBOD5 = 175 and Fc = 0.21 this is about 833.3; an Fc of zero makes it
                // infinite.
                double Volume_min_ct = QBOD5 / Fc;
                double Qr = impianto.Qn * Cct / (Cst - Cct);
                setVar("Qr", Qr);

                double Volume_ct = nVasche_ct * Lunghezza_ct * Larghezza_ct * Altezza_ct;
                setVar("Volume_ct", Volume_ct);

                double Volume_st = nVasche_st * Lunghezza_st * Larghezza_st * Altezza_st;
                setVar("Volume_st", Volume_st);

                // Example: 833.3 / 8 - 3 / 8 * 180 ≈ 104.2 - 67.5 = 36.7. Cct / Cst is double
                // division here because both are doubles.
                double Volume_min_st = Volume_min_ct / Cst - Cct / Cst * Volume_ct;
                setVar("Vmin_st", Volume_min_st);

                double Fcv = Fc * Volume_min_ct / (Volume_ct + Volume_st);
                setVar("Fcv", Fcv);
                // Volume is stored before the aeration branches, because the else branch reads it
                // back through the Volume property.
                setVar("Volume", Volume_ct + Volume_st);

                // Compared case-sensitively with the first list entry; any other stored string,
                // including "aria insufflata", takes the else branch.
                if (TipoAerazione.Equals("areatore superficiale")){
                    double h_diff = 0.8;
                    // Stored under the key "OCMax", while the OCmax property reads and writes
                    // "OCmax", so the two keys are kept apart.
                    double OCmax_calc = Fomax*QBOD5/24*Fomax;//kgO2/h
                    double OCmedio_calc = Fomedio * QBOD5 / 24 * Fomedio;//kgO2/h
                    setVar("OCMax", OCmax_calc);
                    setVar("OCMedio", OCmedio_calc);

                    // OCmaxP and OCmaxS split the stored OCmax one third to two thirds; they are
                    // locals and are not stored.
                    double OCmaxP = OCmax * 1.0 / 3.0;
                    double OCmaxS = OCmax * 2.0 / 3.0;

                    // The turbine counts used below are these local values of 2, not NumTurbine_ct
                    // or NumTurbine_st.
                    int nT_ct = 2;
                    int nT_st = 2;

                    double PaT = 20;

                    // Example: with Volume_ct = 180, 180 * 2 / 0.8 * 20 = 9000.
                    double PminT_ct = Volume_ct * nT_ct / h_diff * PaT;
                    setVar("PminT_ct", PminT_ct);
                    double PminT_st = Volume_st * nT_st / h_diff * PaT;
                    setVar("PminT_st", PminT_st);

                    // Built from the OCmax property value, not from OCmax_calc computed just
                    // above, so it follows whatever OCmax holds in the store.
                    double PmaxT_ct = OCmax / nT_ct / 1.4754098360655739;
                    setVar("PmaxT_ct", PmaxT_ct);

                    double PmaxT_st = OCmax / nT_st / 1.4754098360655739;
                    setVar("PmaxT_st", PmaxT_st);

                    // Etot is a fixed value here, the same whatever the inputs.
                    double Etot = 177567.56756756754;
                    setVar("Etot", Etot);

                    // Divides by impianto.ab; when ab is zero the double division gives infinity
                    // rather than an exception.
                    double Espec = Etot / impianto.ab;
                    setVar("Espec", Espec);
                }
                else {
                    double SOTE = 17.12;
                    double OCmax_calc = Fomax * QBOD5 / 24 * Fomax;//kgO2/h
                    double OCmedio_calc = Fomedio * QBOD5 / 24 * Fomedio;//kgO2/h
                    setVar("OCMax", OCmax_calc);
                    setVar("OCMedio", OCmedio_calc);

                    // Converts the peak and mean oxygen demand by the fixed SOTE value; EmaxT,
                    // EmedT and the values derived from them below stay local and are not stored.
                    double EmaxT = OCmax_calc*1000/SOTE;
                    double EmedT = OCmedio_calc * 1000 / SOTE;

                    double densitaO2 = 16.31;
                    // Reads Volume stored earlier in this same pass.
                    double PfabbisognoSTAB = Volume * densitaO2 / 1000;
                    double hm_ct2 = EmaxT * densitaO2 / 1000;
                    double Pmax_med = EmedT * densitaO2 / 1000;

                    double Etot = 177567.56756756754;
                    setVar("Etot", Etot);

                    double Espec = Etot / impianto.ab;
                    setVar("Espec", Espec);
                }

                // Verifica1 compares the freshly computed contact volume with the stored Vmin_ct;
                // Verifica2 compares the stabilization volume with the minimum computed in this
                // pass.
                checkVerifica("Verifica1", Volume_ct >= Vmin_ct);
                checkVerifica("Verifica2", Volume_st >= Volume_min_st);

                return true;
            }

            return this.recalc("@calc");
        }

        /// <summary>
        /// Uses the nested converter, so the property grid offers only the entries of
        /// _ListofTipoAerazione.
        /// </summary>
        [DisplayName("Aerazione"), Description("Tipo di aerazione"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string TipoAerazione { get { return getCheckString("TipoAerazione",_ListofTipoAerazione[0]); } set { setVar("TipoAerazione", value); } }

        /// <summary>
        /// Read-only outputs like this one are written only by recalc and have no setter.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h), DisplayName("Portata mssima"), Description("Portata massima all'impianto"), Category("C) Ingressi"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax { get { return getVarD("Qmax"); } }
        [DisplayName("Portata BOD5"), Description("Portata BDO5 dalla sedimentazione primaria Kg BOD5/d"), Category("C) Ingressi"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QBOD5 { get { return getVarD("QBOD5"); } }
        [DisplayName("Fattore di carico"), Description("Fattore di carico organico kg BOD5 / kg SST x d"), Category("C) Ingressi")]
        public double Fc { get { return getVarD("Fc"); } set { setVar("Fc", value); } }
        [DisplayName("Concentrazione contatto"), Description("Concentrazione media del fango nella miscela aerata kg SST / mc"), Category("C) Ingressi")]
        public double Cct { get { return getVarD("Cct"); } set { setVar("Cct", value); } }
        [DisplayName("Concentrazione stabilizzazione"), Description("Concentrazione media del fango nella miscela aerata kg SST / mc"), Category("C) Ingressi")]
        public double Cst { get { return getVarD("Cst"); } set { setVar("Cst", value); } }
        /// <summary>
        /// Holds the recycle flow saved by the last recalc; it has no setter because it is always
        /// derived from Qn, Cct and Cst.
        /// </summary>
        [DisplayName("Q ricircolo"), Description("Portata di ricircolo nell vasca di contatto"), Category("C) Ingressi"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qr { get { return getVarD("Qr"); } }

        [DisplayName("Tempo di detenzione minimo"), Description("Tempo di detenzione minimo"), Category("Q) Vasca di contatto"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tmin_ct { get { return getVarD("tmin_ct"); } set { setVar("tmin_ct", value); } }
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume minimo"), Description("Volume minimo"), Category("Q) Vasca di contatto"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin_ct { get { return getVarD("Vmin_ct"); } }
        [DisplayName("Numero di vasche"), Description("Numero vasche in parallelo"), Category("Q) Vasca di contatto")]
        public int nVasche_ct { get { return getVarI("nVasche_ct"); } set { setVar("nVasche_ct", value); } }
        [SdM(uSdM.m, uSdM.m), DisplayName("Lunghezza vasca"), Description("Lunghezza vasca"), Category("Q) Vasca di contatto"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza_ct { get { return getVarD("Lunghezza_ct"); } set { setVar("Lunghezza_ct", value); } }
        [SdM(uSdM.m, uSdM.m), DisplayName("Larghezza vasca"), Description("Larghezza vasca"), Category("Q) Vasca di contatto"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larghezza_ct { get { return getVarD("Larghezza_ct"); } set { setVar("Larghezza_ct", value); } }
        [SdM(uSdM.m, uSdM.m), DisplayName("Altezza vasca"), Description("Altezza vasca"), Category("Q) Vasca di contatto"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Altezza_ct { get { return getVarD("Altezza_ct"); } set { setVar("Altezza_ct", value); } }
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume vasca"), Description("Volume della vasca"), Category("Q) Vasca di contatto"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume_ct { get { return getVarD("Volume_ct"); } }

        /// <summary>
        /// Named tmins but bound to the store key "tmin_st".
        /// </summary>
        [DisplayName("Tempo di detenzione minimo"), Description("Tempo di detenzione minimo"), Category("R) Vasca di stabilizzazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tmins { get { return getVarD("tmin_st"); } set { setVar("tmin_st", value); } }
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume minimo"), Description("Volume minimo"), Category("R) Vasca di stabilizzazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin_st { get { return getVarD("Vmin_st"); } }
        [DisplayName("Numero di vasche"), Description("Numero vasche in parallelo"), Category("R) Vasca di stabilizzazione")]
        public int nVasche_st { get { return getVarI("nVasche_st"); } set { setVar("nVasche_st", value); } }
        [SdM(uSdM.m, uSdM.m), DisplayName("Lunghezza vasca"), Description("Lunghezza vasca"), Category("R) Vasca di stabilizzazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza_st { get { return getVarD("Lunghezza_st"); } set { setVar("Lunghezza_st", value); } }
        [SdM(uSdM.m, uSdM.m), DisplayName("Larghezza vasca"), Description("Larghezza vasca"), Category("R) Vasca di stabilizzazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larghezza_st { get { return getVarD("Larghezza_st"); } set { setVar("Larghezza_st", value); } }
        [SdM(uSdM.m, uSdM.m), DisplayName("Altezza vasca"), Description("Altezza vasca"), Category("R) Vasca di stabilizzazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Altezza_st { get { return getVarD("Altezza_st"); } set { setVar("Altezza_st", value); } }
        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume vasca"), Description("Volume della vasca"), Category("R) Vasca di stabilizzazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume_st { get { return getVarD("Volume_st"); } }

        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume vasca"), Description("Volume della vasca"), Category("U) Riepilogo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume { get { return getVarD("Volume"); } }
        [DisplayName("Fattore di carico"), Description("Fattore di carico volumetrico"), Category("U) Riepilogo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fcv { get { return getVarD("Fcv"); } }

        [DisplayName("Numero di turbine contatto"), Description("Numero di aeratori a turbina per vasca di contatto"), Category("S) Sistema di aerazione")]
        public int NumTurbine_ct { get { return getVarI("NumTurbine_ct"); } set { setVar("NumTurbine_ct", value); } }
        [DisplayName("Numero di turbine stabilizzazione"), Description("Numero di aeratori a turbina per vasca di stabilizzazione"), Category("S) Sistema di aerazione")]
        public int NumTurbine_st { get { return getVarI("NumTurbine_st"); } set { setVar("NumTurbine_st", value); } }
        /// <summary>
        /// Value set here is read from the store as "Hdiff"; the aeration branch in recalc uses its
        /// own local depth of 0.8.
        /// </summary>
        [SdM(uSdM.m, uSdM.m), DisplayName("Profondità diffusori"), Description("Profondità diffusori"), Category("S) Sistema di aerazione")]
        public double Hdiff { get { return getVarD("Hdiff"); } set { setVar("Hdiff", value); } }
        [DisplayName("Fattore richiesta O2 alla punta"), Description("Fattore richiesta O2 alla punta kgO2/kgBOD5"), Category("S) Sistema di aerazione")]
        public double Fomax { get { return getVarD("Fomax"); } set { setVar("Fomax", value); } }
        [DisplayName("Fattore richiesta O2 medio"), Description("Fattore richiesta O2 medio kgO2/kgBOD5"), Category("S) Sistema di aerazione")]
        public double Fomedio { get { return getVarD("Fomedio"); } set { setVar("Fomedio", value); } }
        [DisplayName("Capacità specifica di ossigenazione"), Description("Capacità specifica di ossigenazione kgO2/kWh"), Category("S) Sistema di aerazione")]
        public double CsO2 { get { return getVarD("CsO2"); } set { setVar("CsO2", value); } }
        /// <summary>
        /// The store key "OCmax" differs in case from the "OCMax" key that recalc writes its
        /// computed peak under.
        /// </summary>
        [DisplayName("Capacità di ossigenazione alla punta"), Description("Capacità di ossigenazione alla punta kgO2/h"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmax { get { return getVarD("OCmax"); } set { setVar("OCmax", value); } }
        [DisplayName("Capacità di ossigenazione medio"), Description("Capacità di ossigenazione medio kgO2/h"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmedio { get { return getVarD("OCmedio"); } set { setVar("OCmedio", value); } }
        [DisplayName("Capacità di ossigenazione alla punta contatto"), Description("Capacità di ossigenazione alla punta kgO2/h"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmax_ct { get { return getVarD("OCmax_ct"); } set { setVar("OCmax_ct", value); } }
        [DisplayName("Capacità di ossigenazione alla punta contatto"), Description("Capacità di ossigenazione alla punta kgO2/h"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double OCmax_st { get { return getVarD("OCmax_st"); } set { setVar("OCmax_st", value); } }

        [SdM(uSdM.kW, uSdM.kW), DisplayName("Potenza minima contatto"), Description("Potenza minima per turbina"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PminT_ct { get { return getVarD("PminT_ct"); } }
        [SdM(uSdM.kW, uSdM.kW), DisplayName("Potenza massima contatto"), Description("Potenza massima per turbina"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PmaxT_ct { get { return getVarD("PmaxT_ct"); } }
        [SdM(uSdM.kW, uSdM.kW), DisplayName("Potenza minima stabilizzazione"), Description("Potenza minima per turbina"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PminT_st { get { return getVarD("PminT_st"); } }
        [SdM(uSdM.kW, uSdM.kW), DisplayName("Potenza massima stabilizzazione"), Description("Potenza massima per turbina"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PmaxT_st { get { return getVarD("PmaxT_st"); } }

        /// <summary>
        /// Reads "Pmax" from the store; recalc writes no value under that key.
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW), DisplayName("Potenza totale"), Description("Potenza massima totale"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmax { get { return getVarD("Pmax"); } }

        [SdM(uSdM.kWh, uSdM.kWh), DisplayName("Energia totale"), Description("Energia totale media annuale"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Etot { get { return getVarD("Etot"); } }
        [DisplayName("Consumo specifico"), Description("Consumo specifico kWh/ab/anno"), Category("S) Sistema di aerazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Espec { get { return getVarD("Espec"); } }
        [DisplayName("Volume vasca contatto"), Description("Volume vasca contatto"), Category("V) Verifiche")]
        public string Verifica1 { get { return getVarS("Verifica1"); } }
        [DisplayName("Volume vasca stabilizzazione"), Description("Volume vasca stabilizzazione"), Category("V) Verifiche")]
        public string Verifica2 { get { return getVarS("Verifica2"); } }


        /// <summary>
        /// Makes the property grid show a closed drop-down: values are supported and exclusive, so
        /// free text is not accepted.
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only TipoAerazione gets a list; any other property using this converter gets
                // null, meaning no standard values.
                if (context.PropertyDescriptor.Name.Equals("TipoAerazione"))
                    return new StandardValuesCollection(_ListofTipoAerazione);
                else 
                    return null;
            }
        }
    }
}
