/*
 * Holds one set of discharge limits: a pH range, suspended solids, BOD5 and COD5. Each property
 * reads and writes a named variable through the inherited getVarS, getVarD and setVar calls. The
 * attributes group and label the properties when they are shown in a property grid. init runs the
 * base initialisation and then fills in default limits for any value that is still empty or zero.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiDepNormativa : csiObject
    {
        public const string catConcentrazioni = "A) Concentrazioni limite D.L.vo 11 maggio 1999, n. 152";
        public const string catMinimiRendimenti = "B) Minimi rendimenti";

        /// <summary>
        /// Passes index 0 to the base, the same as calling the two-argument constructor with index
        /// 0.
        /// </summary>
        public csiDepNormativa(csiComponent component) : base(component, 0) 
        {
        }

        public csiDepNormativa(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "DepNormativa";
        }

        public override int csiType()
        {
            return 823;
        }

        public override bool isSingle()
        {
            return true;
        }       

        public override void setDefault()
        {
            base.setDefault();
        }               

        /// <summary>
        /// Zero or an empty string counts as unset. If a user stores SSTmax = 0, the next init call
        /// replaces it with 80.
        /// </summary>
        public override void init()
        {
            base.init();

            if (RangepH.Equals(""))
            {
                RangepH = "5.5-9.5";
            }
            if (SSTmax == 0)
            {
                SSTmax = 80;
            }
            if (BOD5max == 0)
            {
                BOD5max = 40;
            }            
            if (COD5max == 0)
            {
                COD5max = 160;
            }          
        }

        /// <summary>
        /// The range is kept as free text such as "5.5-9.5" and is not parsed in this class.
        /// </summary>
        [DisplayName("Intervallo del pH")]
        [Description("Valore limite del pH")]
        [Category(catConcentrazioni)] 
        public string RangepH
        {
            get
            {
                // The getter and setter must use the same key string, or reads will not see
                // written values.
                return getVarS("RangepH");
            }
            set
            {
                setVar("RangepH", value);
            }
        }

        [DisplayName("Valore limite solidi sospesi totali")]
        [Description("Valore limite SST")]
        [Category(catConcentrazioni)]
        public double SSTmax
        {
            get
            {
                return getVarD("SSTmax");
            }
            set
            {
                setVar("SSTmax", value);
            }
        }

        [DisplayName("Valore limite BOD5")]
        [Description("Valore limite BOD5")]
        [Category(catConcentrazioni)]
        public double BOD5max
        {
            get
            {
                return getVarD("BOD5max");
            }
            set
            {
                setVar("BOD5max", value);
            }
        }

        [DisplayName("Valore limite COD5")]
        [Description("Valore limite COD5")]
        [Category(catConcentrazioni)]
        public double COD5max
        {
            get
            {
                return getVarD("COD5max");
            }
            set
            {
                setVar("COD5max", value);
            }
        }       
    }
}
