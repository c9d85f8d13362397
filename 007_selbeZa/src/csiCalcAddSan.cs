/*
 * Sizes the cold, hot and combined cold+hot water branches from counts of sanitary fixtures. The
 * six fixture counts and the maximum velocity Vmax are editable properties stored by name in the
 * base object's variable store. recalc turns them into a load-unit total, a design flow and a
 * commercial diameter for each of the three branches, using the libf_QBianche helpers. The results
 * go back into the store, and read-only properties expose them in three grid categories.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcAddSan : csiCalcObject
    {
        /// <summary>
        /// Category shared by the six fixture-count properties, so the grid shows them together.
        /// </summary>
        private const string catApp = "B) Apparecchi sanitari";

        /// <summary>
        /// One category per output group; the order C.1, C.2, C.3 matches array indexes 0, 1 and 2
        /// in recalc.
        /// </summary>
        private const string catDirFredda = "C.1) Diramazione acqua fredda";
        private const string catDirCalda = "C.2) Diramazione acqua calda";
        private const string catDirFC = "C.3) Diramazione acqua fredda + calda";

        /// <summary>
        /// Uses index 0 and always runs init.
        /// </summary>
        public csiCalcAddSan(csiComponent component) : base(component, 0)
        {
            init();
        }

        public csiCalcAddSan(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false, init is skipped and Vmax can stay 0, so recalc clears the outputs and
        /// returns without calculating.
        /// </summary>
        public csiCalcAddSan(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// The base init runs first, so this default is applied on top of whatever the base sets
        /// up.
        /// </summary>
        public override void init()
        {
            base.init();

            // A Vmax of 0 is treated as unset; 1 lies inside the declared range [0.5;3], so it is
            // a valid default.
            if (Vmax == 0)
                Vmax = 1f;
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CalcAddSan";
        }

        public override int csiType()
        {
            return 3276;
        }

        public override int getIcon(int mode)
        {
            return 1047;
        }

        /// <summary>
        /// Every output is reset before any early return, so an exit below leaves zeros and "-"
        /// instead of results from an earlier run.
        /// </summary>
        public override bool recalc(string name) //recalc
        {
            setVar("UCfredda", 0);
            setVar("UCcalda", 0);
            setVar("UCfc", 0);

            setVar("Qfredda", 0);
            setVar("Qcalda", 0);
            setVar("Qfc", 0);

            setVar("Dfredda", "-");
            setVar("Dcalda", "-");
            setVar("Dfc", "-");


            // A freshly created object only gets its outputs cleared.
            if (name.Equals("@create"))
            {
                return true;
            }

            // The diameter calculation divides flow by velocity in some form, so it is not called
            // until a nonzero Vmax has been entered.
            if (Vmax == 0f)
            {
                return true;	// non e' ancora tutto inserito..
            }

            // Index 0 is the cold branch, 1 the hot branch and 2 the combined branch, matching the
            // setVar names below.
            double[] UC = new double[3];
            double[] Q = new double[3];
            double[] D = new double[3];

            // For each branch, the loop asks getUC for the value of each fixture type in that
            // branch's column and multiplies it by the fixture count. Fixture types with a count
            // of 0 add nothing.
            for (int i = 0; i <= 2; i++)
            {
                if (this.lavabi > 0)
                    UC[i] += libf_QBianche.getUC("Lavabo", i) * lavabi;
                if (this.bidet > 0)
                    UC[i] += libf_QBianche.getUC("Bidet", i) * bidet;
                if (this.vasi > 0)
                    UC[i] += libf_QBianche.getUC("WC 4lt", i) * vasi;
                if (this.vasche > 0)
                    UC[i] += libf_QBianche.getUC("Vasca", i) * vasche;
                if (this.docce > 0)
                    UC[i] += libf_QBianche.getUC("Doccia", i) * docce;
                if (this.lavelli > 0)
                    UC[i] += libf_QBianche.getUC("Lavello", i) * lavelli;

                // Below 6 load units the flow is linear: for example, UC 4 gives Q 0.4 l/s. From 6
                // upward, calcQDiramazione gives the flow instead.
                if (UC[i] >= 6)
                    Q[i] = libf_QBianche.calcQDiramazione(UC[i], 0);
                else
                    Q[i] = UC[i] / 10;

                // A diameter is computed for every branch, including one whose flow is 0.
                D[i] = libf_QBianche.calcDiamDiramazione(Q[i], Vmax);
            }

            setVar("UCfredda", UC[0]);
            setVar("UCcalda", UC[1]);
            setVar("UCfc", UC[2]);

            setVar("Qfredda", Q[0]);
            setVar("Qcalda", Q[1]);
            setVar("Qfc", Q[2]);

            // The raw diameter is mapped to a commercial size. The D properties read it back as a
            // string, which is why the reset above can store "-".
            setVar("Dfredda", libf_QBianche.getDiamCommerciale(D[0]));
            setVar("Dcalda", libf_QBianche.getDiamCommerciale(D[1]));
            setVar("Dfc", libf_QBianche.getDiamCommerciale(D[2]));

            return true;
        }

        /// <summary>
        /// The same setter pattern is used by every editable property: a value outside the declared
        /// range is not stored, showRange is called and the previous value stays.
        /// </summary>
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [RangeAttribute("[0.5;3]")]
        [DescriptionAttribute("Velocità massima ammissibile")]
        [CategoryAttribute("A) Generale")]
        public double Vmax
        {
            get
            {
                return getVarD("Vmax");
            }
            set
            {
                if (checkRange("Vmax", value))
                    setVar("Vmax", value);
                else
                    showRange("Vmax");
            }
        }

        /// <summary>
        /// Each fixture count is limited to 0..200. The getter reads from the shared store, and
        /// recalc reads the counts through these properties.
        /// </summary>
        [RangeAttribute("[0;200]")]
        [DisplayNameAttribute("Numero lavabi")]
        [DescriptionAttribute("Numero di lavabi")]
        [CategoryAttribute(catApp)]
        public int lavabi
        {
            get
            {
                return getVarI("lavabi");
            }
            set
            {
                if (checkRange("lavabi", value))
                    setVar("lavabi", value);
                else
                    showRange("lavabi");
            }
        }

        [RangeAttribute("[0;200]")]
        [DisplayNameAttribute("Numero bidet")]
        [DescriptionAttribute("Numero di bidet")]
        [CategoryAttribute(catApp)]
        public int bidet
        {
            get
            {
                return getVarI("bidet");
            }
            set
            {
                if (checkRange("bidet", value))
                    setVar("bidet", value);
                else
                    showRange("bidet");
            }
        }

        [RangeAttribute("[0;200]")]
        [DisplayNameAttribute("Numero vasi")]
        [DescriptionAttribute("Numero di vasi")]
        [CategoryAttribute(catApp)]
        public int vasi
        {
            get
            {
                return getVarI("vasi");
            }
            set
            {
                if (checkRange("vasi", value))
                    setVar("vasi", value);
                else
                    showRange("vasi");
            }
        }

        [RangeAttribute("[0;200]")]
        [DisplayNameAttribute("Numero vasche")]
        [DescriptionAttribute("Numero di vasche")]
        [CategoryAttribute(catApp)]
        public int vasche
        {
            get
            {
                return getVarI("vasche");
            }
            set
            {
                if (checkRange("vasche", value))
                    setVar("vasche", value);
                else
                    showRange("vasche");
            }
        }

        [RangeAttribute("[0;200]")]
        [DisplayNameAttribute("Numero docce")]
        [DescriptionAttribute("Numero di docce")]
        [CategoryAttribute(catApp)]
        public int docce
        {
            get
            {
                return getVarI("docce");
            }
            set
            {
                if (checkRange("docce", value))
                    setVar("docce", value);
                else
                    showRange("docce");
            }
        }

        [RangeAttribute("[0;200]")]
        [DisplayNameAttribute("Numero lavelli")]
        [DescriptionAttribute("Numero di lavelli")]
        [CategoryAttribute(catApp)]
        public int lavelli
        {
            get
            {
                return getVarI("lavelli");
            }
            set
            {
                if (checkRange("lavelli", value))
                    setVar("lavelli", value);
                else
                    showRange("lavelli");
            }
        }


        /// <summary>
        /// The UC, Q and D properties have no setter; recalc is the only code here that writes
        /// them.
        /// </summary>
        [DisplayNameAttribute("Unità di carico totale")]
        [DescriptionAttribute("Unità di carico")]
        [CategoryAttribute(catDirFredda)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double UCfredda
        {
            get
            {
                return getVarD("UCfredda");
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayNameAttribute("Portata totale")]
        [DescriptionAttribute("Portata di progetto")]
        [CategoryAttribute(catDirFredda)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfredda
        {
            get
            {
                return getVarD("Qfredda");
            }
        }

        /// <summary>
        /// Holds "-" until recalc has computed a diameter, or when recalc exits early.
        /// </summary>
        [SdMAttribute(uSdM.inch, uSdM.inch)]
        [DisplayNameAttribute("Diametro commerciale")]
        [DescriptionAttribute("Diametro commerciale suggerito")]
        [CategoryAttribute(catDirFredda)]
        public string Dfredda
        {
            get
            {
                return getVarS("Dfredda");
            }
        }

        [DisplayNameAttribute("Unità di carico totale")]
        [DescriptionAttribute("Unità di carico")]
        [CategoryAttribute(catDirCalda)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double UCcalda
        {
            get
            {
                return getVarD("UCcalda");
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayNameAttribute("Portata totale")]
        [DescriptionAttribute("Portata di progetto erogata")]
        [CategoryAttribute(catDirCalda)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qcalda
        {
            get
            {
                return getVarD("Qcalda");
            }
        }

        [SdMAttribute(uSdM.inch, uSdM.inch)]
        [DisplayNameAttribute("Diametro commerciale")]
        [DescriptionAttribute("Diametro commerciale suggerito")]
        [CategoryAttribute(catDirCalda)]
        public string Dcalda
        {
            get
            {
                return getVarS("Dcalda");
            }
        }


        [DisplayNameAttribute("Unità di carico totale")]
        [DescriptionAttribute("Unità di carico")]
        [CategoryAttribute(catDirFC)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double UCfc
        {
            get
            {
                return getVarD("UCfc");
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayNameAttribute("Portata totale")]
        [DescriptionAttribute("Portata di progetto erogata")]
        [CategoryAttribute(catDirFC)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfc
        {
            get
            {
                return getVarD("Qfc");
            }
        }

        [SdMAttribute(uSdM.inch, uSdM.inch)]
        [DisplayNameAttribute("Diametro commerciale")]
        [DescriptionAttribute("Diametro commerciale suggerito")]
        [CategoryAttribute(catDirFC)]
        public string Dfc
        {
            get
            {
                return getVarS("Dfc");
            }
        }
    }
}
