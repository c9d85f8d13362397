/*
 * Collects quantity take-off figures for a building in a computation panel. update counts records
 * of several data types through the component, splits walls by type and openings by height, and
 * stores the results as named variables. The read-only properties only read those variables back,
 * so they show old or default values until update has run. Wall lengths come from the component's
 * statistic arrays, taking the element at index 1 and dividing it by 100.
 */
using System;
using System.ComponentModel;


namespace selbeZa
{
    public class csiComputoEdificio : csiPannelloComputo
    {
        public csiComputoEdificio(csiComponent component) : base(component, 0)
        {
        }

        public csiComputoEdificio(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// bInit is accepted but not used; all three constructors just pass through to the base
        /// panel.
        /// </summary>
        public csiComputoEdificio(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "ComputoEdificio";
        }

        public override int csiType()
        {
            return 3174;
        }
        /// <summary>
        /// Recomputes every count from the component on each call instead of adjusting earlier
        /// results.
        /// </summary>
        public override void update()
        {
            int dataCount1 = component.getDataCount(406);
            int dataCount2 = component.getDataCount(407);
            int dataCount3 = component.getDataCount(401);
            // Wall counts by type compare the Tipo field with the first four entries of
            // Edifici._ListofTipoMuro. A wall whose type matches none of them is counted only in
            // the total.
            int dataCount4 = component.getDataCount(401, "Tipo", Edifici._ListofTipoMuro[0]);
            int dataCount5 = component.getDataCount(401, "Tipo", Edifici._ListofTipoMuro[1]);
            int dataCount6 = component.getDataCount(401, "Tipo", Edifici._ListofTipoMuro[2]);
            int dataCount7 = component.getDataCount(401, "Tipo", Edifici._ListofTipoMuro[3]);
            int dataCount8 = component.getDataCount(405);
            // An opening counts as a door when its Z field equals the string "0".
            int dataCount9 = component.getDataCount(405, "Z", "0");
            setVar("UI", dataCount1);
            setVar("Vani", dataCount2);
            setVar("Muri", dataCount3);
            setVar("Porte", dataCount9);
            // Windows are the remaining openings: 12 openings with 4 at Z "0" gives 8 windows.
            setVar("Finestre", dataCount8 - dataCount9);
            // Uses element 1 of the returned array divided by 100, so 2500 becomes 25. When the
            // component returns null, LMuri is not written and keeps its previous value.
            double[] statisticData1 = component.getStatisticData(401, "Lunghezza");
            if (!object.Equals(statisticData1, null))
                setVar("LMuri", statisticData1[1] / 100);
            // Same lookup limited to the first wall type and stored as LMuriTE; the next three
            // blocks repeat it for the second, third and fourth types.
            double[] statisticData2 = component.getStatisticData(401, "Lunghezza", "Tipo", Edifici._ListofTipoMuro[0]);
            if (!object.Equals(statisticData2, null))
                setVar("LMuriTE", statisticData2[1] / 100);
            double[] statisticData3 = component.getStatisticData(401, "Lunghezza", "Tipo", Edifici._ListofTipoMuro[1]);
            if (!object.Equals(statisticData3, null))
                setVar("LMuriTI", statisticData3[1] / 100);
            double[] statisticData4 = component.getStatisticData(401, "Lunghezza", "Tipo", Edifici._ListofTipoMuro[2]);
            if (!object.Equals(statisticData4, null))
                setVar("LMuriDIV", statisticData4[1] / 100);
            double[] statisticData5 = component.getStatisticData(401, "Lunghezza", "Tipo", Edifici._ListofTipoMuro[3]);
            if (!object.Equals(statisticData5, null))
                setVar("LMuriTRAM", statisticData5[1] / 100);
        }
        [Category("S) Statistiche")]
        [Description("Numero di unità immobiliari")]
        [DisplayName("Unità immobiliari")]
        public int UI
        {
            get
            {
                // Reads the value stored by update; nothing is recomputed here.
                return this.getVarI("UI");
            }
        }
        [Category("S) Statistiche")]
        [Description("Numero di vani")]
        public int Vani
        {
            get
            {
                return this.getVarI("Vani");
            }
        }

        [Category("S) Statistiche")]
        [Description("Numero di pannelli murari")]
        public int Muri
        {
            get
            {
                return this.getVarI("Muri");
            }
        }
        [Category("S) Statistiche")]
        [Description("Aperture con porte")]
        public int Porte
        {
            get
            {
                return this.getVarI("Porte");
            }
        }

        [Category("S) Statistiche")]
        [Description("Aperture con finestre")]
        public int Finestre
        {
            get
            {
                return this.getVarI("Finestre");
            }
        }
        /// <summary>
        /// Both unit arguments are metres, so the length is shown in metres in either unit system.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category("S) Statistiche")]
        [Description("Lunghezza totale dei muri")]
        [DisplayName("Lunghezza muri")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LMuri
        {
            get
            {
                // nameof keeps the variable key equal to the property name, the same key update
                // writes.
                return getVarD(nameof(LMuri));
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category("S) Statistiche")]
        [DisplayName("Lunghezza tamponature esterne")]
        [Description("Lunghezza delle tamponature esterne")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LMuriTE
        {
            get
            {
                return getVarD(nameof(LMuriTE));
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category("S) Statistiche")]
        [DisplayName("Lunghezza tamponature interne")]
        [Description("Lunghezza delle tamponature interne")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LMuriTI
        {
            get
            {
                return getVarD(nameof(LMuriTI));
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category("S) Statistiche")]
        [DisplayName("Lunghezza divisori")]
        [Description("Lunghezza dei divisori")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LMuriDIV
        {
            get
            {
                return getVarD(nameof(LMuriDIV));
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category("S) Statistiche")]
        [DisplayName("Lunghezza tramezzi")]
        [Description("Lunghezza dei tramezzi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LMuriTRAM
        {
            get
            {
                return getVarD(nameof(LMuriTRAM));
            }
        }
    }
}
