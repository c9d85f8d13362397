/*
 * Computes, for a set of sanitary fixtures, the total load units, the design flow and a suggested
 * commercial pipe diameter for three branches: cold water, hot water, and cold plus hot. The
 * fixture counts and the maximum velocity are kept in the object's variable store and shown as
 * range-checked properties. recalc reads them and sums each fixture's load units from
 * libf_QBianche for each branch. It turns each sum into a flow and a diameter and writes the
 * results back as read-only output properties. recalc clears every output first, so an early
 * return leaves zeros and "-" instead of old results.
 */
using System;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;
using System.ComponentModel;

namespace selbeZa {
    public class zenlelixCalcAddSan: zenlelixCalcObject {
        /// <summary>
        /// Property-grid category names: catApp groups the fixture counts, and the other three
        /// group the outputs of the cold, hot and combined branches.
        /// </summary>
        const string catApp = "B) Apparecchi sanitari";
        const string catDirFredda = "C.1) Diramazione acqua fredda";
        const string catDirCalda = "C.2) Diramazione acqua calda";
        const string catDirFC = "C.3) Diramazione acqua fredda + calda";

        public zenlelixCalcAddSan(zenlelixComponent component) : base(component, 0) { init();}

        public zenlelixCalcAddSan(zenlelixComponent component, int index) : base(component, index) { init();}

        /// <summary>
        /// Runs init only when bInit is true; the other two constructors always run it.
        /// </summary>
        public zenlelixCalcAddSan(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init();}

        public override void init() {
            base.init();
            // An unset Vmax reads as 0, and recalc skips the whole calculation for 0. Seeding 1
            // lets a new object compute, and 1 lies inside the [0.5;3] range that the Vmax setter
            // enforces.
            if (Vmax == 0) Vmax = 1;
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        #region zenlelixObject
        public override string objectName() { return "CalcAddSan"; }

        public override int zenlelixType() { return 3276; }

        public override int getIcon(int mode) { return 1047; }

        public override bool recalc(string name) {
            // All outputs are cleared before the early returns below, so a skipped calculation
            // never leaves results computed from earlier inputs.
            setVar("UCfredda", 0);
            setVar("UCcalda", 0);
            setVar("UCfc", 0);

            setVar("Qfredda", 0);
            setVar("Qcalda", 0);
            setVar("Qfc", 0);

            setVar("Dfredda", "-");
            setVar("Dcalda", "-");
            setVar("Dfc", "-");

            // On creation only the cleared outputs are stored; no calculation runs.
            if (name.Equals("@create")) return true;

            // With no maximum velocity no diameter can be sized, so the outputs stay at 0 and "-".
            if (Vmax == 0) return true;

            // Index 0 is the cold branch, 1 the hot branch and 2 the combined branch, matching the
            // Xfredda, Xcalda and Xfc variables written below.
            double[] uc = new double[3];
            double[] Q = new double[3];
            double[] D = new double[3];
            
            for (int i = 0; i <= 2; i++) {
                
                // Each fixture type adds its per-unit load for branch i times its count, and zero
                // counts are skipped. For example, 2 lavabi and 1 doccia give uc[i] = 2 *
                // getUC("Lavabo", i) + getUC("Doccia", i).
                if (lavabi > 0) uc[i] += libf_QBianche.getUC("Lavabo", i) * lavabi;
                if (bidet > 0) uc[i] += libf_QBianche.getUC("Bidet", i) * bidet;
                if (vasi > 0) uc[i] += libf_QBianche.getUC("WC 4lt", i) * vasi;
                if (vasche > 0) uc[i] += libf_QBianche.getUC("Vasca", i) * vasche;
                if (docce > 0) uc[i] += libf_QBianche.getUC("Doccia", i) * docce;
                if (lavelli > 0) uc[i] += libf_QBianche.getUC("Lavello", i) * lavelli;

                // At 6 load units or more the flow comes from calcQDiramazione. Below that it is a
                // straight 0.1 per unit, so uc = 4 gives Q = 0.4 (litres per second, per the Q
                // properties' unit attribute).
                if (uc[i] >= 6) Q[i] = libf_QBianche.calcQDiramazione(uc[i], 0);
                else Q[i] = (uc[i] / 10);
                // The theoretical diameter depends on both the flow and Vmax. getDiamCommerciale
                // later turns it into the string stored in the D outputs.
                D[i] = libf_QBianche.calcDiamDiramazione(Q[i], Vmax);
            }
            setVar("UCfredda", uc[0]);
            setVar("UCcalda", uc[1]);
            setVar("UCfc", uc[2]);

            setVar("Qfredda", Q[0]);
            setVar("Qcalda", Q[1]);
            setVar("Qfc", Q[2]);

            setVar("Dfredda", libf_QBianche.getDiamCommerciale(D[0]));
            setVar("Dcalda", libf_QBianche.getDiamCommerciale(D[1]));
            setVar("Dfc", libf_QBianche.getDiamCommerciale(D[2]));
            return true;

        }
        #endregion

        #region Tabella
        ///str:Velocità massima ammissibile:m_sec
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)
        , RangeAttribute("[0.5;3]")
        , Description("Velocità massima ammissibile")
        , Category("A) Generale")
        ]
        public double Vmax
        {
            // The setter stores a value only if checkRange accepts it against the [0.5;3] range.
            // Otherwise showRange is called and the stored value is left unchanged.
            get { return getVarD("Vmax"); }
            set
            {
                if (checkRange("Vmax", value)) setVar("Vmax", value);
                else showRange("Vmax");
            }
        }
        ///
        ///int:Numero di lavabi
        ///
        [RangeAttribute("[0;200]")
        , DisplayName("Numero lavabi")
        , Description("Numero di lavabi")
        , Category(catApp)
        ]
        public int lavabi
        {
            // Every fixture count follows the same pattern: the value is stored only inside
            // [0;200], and out-of-range input is reported through showRange and not stored.
            get { return getVarI("lavabi"); }
            set
            {
                if (checkRange("lavabi", value)) setVar("lavabi", value);
                else showRange("lavabi");
            }
        }
        ///
        ///int:Numero di bidet
        ///
        [RangeAttribute("[0;200]")
        , DisplayName("Numero bidet")
        , Description("Numero di bidet")
        , Category(catApp)
        ]
        public int bidet
        {
            get { return getVarI("bidet"); }
            set
            {
                if (checkRange("bidet", value)) setVar("bidet", value);
                else showRange("bidet");
            }
        }
        ///
        ///int:Numero di vasi
        ///
        [RangeAttribute("[0;200]")
        , DisplayName("Numero vasi")
        , Description("Numero di vasi")
        , Category(catApp)
        ]
        public int vasi
        {
            get { return getVarI("vasi"); }
            set
            {
                if (checkRange("vasi", value)) setVar("vasi", value);
                else showRange("vasi");
            }
        }
        ///
        ///int:Numero di vasche
        ///
        [RangeAttribute("[0;200]")
        , DisplayName("Numero vasche")
        , Description("Numero di vasche")
        , Category(catApp)
        ]
        public int vasche
        {
            get { return getVarI("vasche"); }
            set
            {
                if (checkRange("vasche", value)) setVar("vasche", value);
                else showRange("vasche");
            }
        }
        ///
        ///int:Numero di docce
        ///
        [RangeAttribute("[0;200]")
        , DisplayName("Numero docce")
        , Description("Numero di docce")
        , Category(catApp)
        ]
        public int docce
        {
            get { return getVarI("docce"); }
            set
            {
                if (checkRange("docce", value)) setVar("docce", value);
                else showRange("docce");
            }
        }
        ///
        ///int:Numero di lavelli
        ///
        [RangeAttribute("[0;200]")
        , DisplayName("Numero lavelli")
        , Description("Numero di lavelli")
        , Category(catApp)
        ]
        public int lavelli
        {
            get { return getVarI("lavelli"); }
            set
            {
                if (checkRange("lavelli", value)) setVar("lavelli", value);
                else showRange("lavelli");
            }
        }
        ///
        ///double:unità di carico
        ///
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))
        , DisplayName("Unità di carico totale")
        , Description("Unità di carico")
        , Category(catDirFredda)
        ]
        public double UCfredda
        {
            // The output properties have no setter. They change only when recalc writes their
            // variables.
            get { return getVarD("UCfredda"); }
        }
        ///
        ///Double:portata in litri/sec
        ///
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)
        , TypeConverterAttribute(typeof(edsLibraryDoubleConverter))
        , DisplayName("Portata totale")
        , Description("Portata di progetto")
        , Category(catDirFredda)
        ]
        public double Qfredda
        {
            get { return getVarD("Qfredda"); }
        }
        ///
        ///diametro commerciale
        ///
        [SdMAttribute(uSdM.inch, uSdM.inch)
        , DisplayName("Diametro commerciale")
        , Description("Diametro commerciale suggerito")
        , Category(catDirFredda)
        ]
        public string Dfredda
        {
            // The diameter is a string because it holds "-" whenever recalc has not sized the
            // branch.
            get { return getVarS("Dfredda"); }
        }
        ///
        ///double:unità di carico
        ///
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))
        , DisplayName("Unità di carico totale")
        , Description("Unità di carico")
        , Category(catDirCalda)
        ]
        public double UCcalda
        {
            get { return getVarD("UCcalda"); }
        }
        ///
        ///Double:portata in litri/sec
        ///
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)
        , TypeConverterAttribute(typeof(edsLibraryDoubleConverter))
        , DisplayName("Portata totale")
        , Description("Portata di progetto erogata")
        , Category(catDirCalda)
        ]
        public double Qcalda
        {
            get { return getVarD("Qcalda"); }
        }
        ///
        ///diametro commerciale
        ///
        [SdMAttribute(uSdM.inch, uSdM.inch)
        , DisplayName("Diametro commerciale")
        , Description("Diametro commerciale suggerito")
        , Category(catDirCalda)
        ]
        public string Dcalda
        {
            get { return getVarS("Dcalda"); }
        }
        ///
        ///double:unità di carico
        ///
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))
        , DisplayName("Unità di carico totale")
        , Description("Unità di carico")
        , Category(catDirFC)
        ]
        public double UCfc
        {
            get { return getVarD("UCfc"); }
        }
        ///
        ///Double:portata in litri/sec
        ///
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)
        , TypeConverterAttribute(typeof(edsLibraryDoubleConverter))
        , DisplayName("Portata totale")
        , Description("Portata di progetto erogata")
        , Category(catDirFC)
        ]
        public double Qfc
        {
            get { return getVarD("Qfc"); }
        }
        ///
        ///diametro commerciale
        ///
        [SdMAttribute(uSdM.inch, uSdM.inch)
        , DisplayName("Diametro commerciale")
        , Description("Diametro commerciale suggerito")
        , Category(catDirFC)
        ]
        public string Dfc
        {
            get { return getVarS("Dfc"); }
        }
        #endregion
    }
}
