/*
 * Describes a rectangular reinforced-concrete section, with single or double reinforcement, for
 * the checks inherited from csiCalcVerCA. Every property reads and writes a named variable through
 * the base class's getVar/setVar store, so values persist under those names. Width and height are
 * in centimetres and limited to 10–200. The section also holds the cover on the tension and
 * compression sides, the bar spacing, and two csiFerriCA objects for the tension and compression
 * steel, which init builds from the stored Aft and Afc text.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;

//rettangolare in cemento armato singolo o doppio
namespace selbeZa
{
    public class csiCalcRettCA : csiCalcVerCA
    {

        /// <summary>
        /// Passes index 0 and, unlike the other two constructors, does not call init, so iAft and
        /// iAfc are built here only if init runs later.
        /// </summary>
        public csiCalcRettCA(csiComponent component)
           : base(component, 0)
        {
        }

        public csiCalcRettCA(csiComponent component, int index)
           : base(component, index)
        {
            init();
        }

        public csiCalcRettCA(csiComponent component, int index, bool bInit)
           : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            base.init();
            // Each csiFerriCA is built from the string stored under its own name when init runs,
            // so that variable must already hold the reinforcement text.
            iAft = new csiFerriCA(this, "Aft", getVarS("Aft"), false);
            iAfc = new csiFerriCA(this, "Afc", getVarS("Afc"), false);
        }

        public override void setDefault()
        {
            base.setDefault();
            // Replaces the base defaults with a 30 by 60 cm section. Base and Altezza go through
            // setVarRange under their [10;200] Range, while c and c2 use plain setVar and declare
            // no Range.
            this.Base = 30;
            this.Altezza = 60;
            this.c = 3;
            this.c2 = 3;
        }

        public override int getIcon(int mode)
        {
            return 1103;// analisi        
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Range("[10;200]")]
        [Description("Base sezione")]
        [Category("D) Geometria")]
        public double Base
        {
            get
            {
                return getVarD("Base");
            }
            set
            {
                setVarRange("Base", (double)value);
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Range("[10;200]")]
        [Description("Altezza sezione")]
        [Category("D) Geometria")]
        public double Altezza
        {
            get
            {
                return getVarD("Altezza");
            }
            set
            {
                setVarRange("Altezza", (double)value);
            }
        }

        [SdM(uSdM.cmq, uSdM.cmq)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Area di ferro tesa")]
        [Description("Area di ferro tesa\r\ninserire i tipi di ferro oppure l'area")]
        [Category("E) Armature")]
        public csiFerriCA Aft
        {
            get
            {
                // Both branches return the same iAft object, whether or not it holds bar types.
                // The setter ignores assignments, so edits go through the object's own properties,
                // which ExpandableObjectConverter shows as children in the grid.
                if (!iAft._ferri.Equals(""))
                {
                    return iAft;
                }
                else
                {
                    if (getVarS("Aft").Equals("0"))
                    {
                    }
                    return iAft;
                }
            }
            set
            {
            }
        }

        [SdM(uSdM.cmq, uSdM.cmq)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Area di ferro compressa")]
        [Description("Area di ferro compressa\r\ninserire i tipi di ferro oppure l'area")]
        [Category("E) Armature")]
        public csiFerriCA Afc
        {
            get
            {
                // Same pattern as Aft: iAfc is returned in every case, and the empty setter leaves
                // all changes to the object's sub-properties.
                if (!iAfc._ferri.Equals(""))
                {
                    return iAfc;
                }
                else
                {
                    if (getVarS("Afc").Equals("0"))
                    {
                    }
                    return iAfc;
                }
            }
            set
            {
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro in zona tesa")]
        [Description("Copriferro in zona tesa")]
        [Category("D) Geometria")]
        public double c
        {
            get
            {
                return getVarD("c");
            }
            set
            {
                this.setVar("c", (double)value);
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro in zona compressa")]
        [Description("Copriferro in zona compressa")]
        [Category("D) Geometria")]
        public double c2
        {
            get
            {
                return getVarD("c2");
            }
            set
            {
                this.setVar("c2", (double)value);
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Range("[1;5]")]
        [Description("Interferro")]
        [Category("D) Geometria")]
        public double Interferro
        {
            get
            {
                return getVarD("Interferro");
            }
            set
            {
                this.setVarRange("Interferro", (double)value);
            }
        }
    }

}
