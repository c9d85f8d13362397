/*
 * Models a water-supply tank on top of the basin type. It adds ground and bottom elevations,
 * levels, inflow, usable volume and an outlet opening that is either rectangular or circular. The
 * chosen FormaLuce decides which opening dimensions the property grid shows, and the calculate
 * button on Qu turns them into a flow. Ground elevation comes from the terrain model at the tank's
 * X and Y, and the bottom elevation is the ground elevation plus Z. The static add and find
 * helpers create a tank or look one up by planar distance.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiSerbatoioAcquedotto : csiVasca
    {
        /// <summary>
        /// The first entry is the default shape read by FormaLuce.
        /// </summary>
        public static string[] _ListofFormaLuce = new string[] { "Rettangolare", "Circolare" };

        public csiSerbatoioAcquedotto(csiComponent component) : base(component)
        {
        }

        public csiSerbatoioAcquedotto(csiComponent component, int index) : base(component, index)
        {
        }

        // Used to reduce time when listing objects
        public csiSerbatoioAcquedotto(csiComponent component, int index, bool bInit) : base(component, index, bInit)
        {
            // The base constructor also receives bInit, and init() is called again here when it is
            // true.
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Names the tank with the next free name the component produces for this type with the
            // prefix "S".
            Nome = component.getNextName(csiType(), "S");
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "SerbatoioAcquedotto";
        }

        public override string objectListName()
        {
            return "Serbatoi";
        }

        public override int csiType()
        {
            return 662;
        }

        public override int getIcon(int mode)
        {
            return 0x124;    // serbatoio
        }

        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> hideprops = new System.Collections.Generic.List<string>(base.getHideProperties());
            // Tipologia and Piano are hidden, but Piano is shown again for the "firestop"
            // extension.
            hideprops.AddRange(new string[] { "Tipologia", "Piano" });
            // A rectangular opening hides the diameter. Any other shape, including "Circolare",
            // hides the width and height.
            if (FormaLuce.Equals("Rettangolare"))
            {
                hideprops.AddRange(new string[] { "DLuce" });
            }
            else
            {
                hideprops.AddRange(new string[] { "BLuce", "HLuce" });
            }
            if (getExt().Equals("firestop")) hideprops.Remove("Piano");
            return hideprops.ToArray();
        }

        public override bool isEnabledInView(csiObject view)
        {
            return view.csiType() != 400 || ((csiPiano)view).bEsterno;
        }

        /// <summary>
        /// Property-grid category labels shared by the outlet and calculation properties below.
        /// </summary>
        public const string catScarico = "H) Scarico";
        public const string catScaricoR = "H.1) Luce rettangolare";
        public const string catScaricoC = "H.2) Luce circolare";
        public const string catCalcolo = "K) Calcolo";

        /// <summary>
        /// Loads the terrain model on first use and keeps it in territorio. The elevation is asked
        /// for in metres at the tank's X and Y; with no terrain the result is 0.
        /// </summary>
        public double getQt()
        {
            double qt = 0;
            if (territorio == null)
            {
                territorio = (csiTerritorio)component.getTerritorio();
            }
            if (territorio != null)
            {
                qt = territorio.getZ(X, Y, uSdM.m, false);
            }
            return qt;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Sets the list columns for command 1 in any mode up to 1.
                if (ac.mode <= 1)
                    ac.columns = "Nome;Tipologia;Superficie;Volume;LivelloMax";
            }
            return ac;
        }

        public static csiSerbatoioAcquedotto add(csiComponent component, string Nome, double x, double y, double z)
        {
            csiSerbatoioAcquedotto serb;

            // Constructed directly; an empty Nome keeps the name generated by setDefault.
            serb = new csiSerbatoioAcquedotto(component, 0);
            serb.createDataRow();
            serb.setDefault();
            if (!Nome.Equals("")) serb.Nome = Nome;
            serb.X = x;
            serb.Y = y;
            serb.Z = z;
            component.addNewObject(serb);
            return serb;
        }

        /// <summary>
        /// Only "Qu" is computed, by the code's formula mu·area·sqrt(9.81·yLuce), rounded to two
        /// decimals. Example: mu 0.6, BLuce 0.5, HLuce 0.2, yLuce 2 gives 0.6·0.1·4.429 ≈ 0.27. A
        /// circular opening with DLuce 0.3 uses area π·0.09/4 and gives ≈ 0.19. With an unknown
        /// shape the incoming value is only rounded.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qu"))
            {
                double _value = value;
                if (FormaLuce.Equals("Rettangolare"))
                {
                    _value = mu * BLuce * HLuce * Math.Sqrt(9.81 * yLuce);
                }
                else if (FormaLuce.Equals("Circolare"))
                {
                    _value = mu * Math.PI * Math.Pow(DLuce, 2) / 4 * Math.Sqrt(9.81 * yLuce);
                }
                return Math.Round(_value, 2);
            }
            else
                return value;
        }
        
        /// <summary>
        /// Returns the first object of ot_type whose planar distance from pt is strictly less than
        /// prec, or null. Z is ignored, and every object of that type must be a
        /// csiSerbatoioAcquedotto or the cast throws.
        /// </summary>
        public static csiSerbatoioAcquedotto find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiSerbatoioAcquedotto ser = (csiSerbatoioAcquedotto)objs[i - 1];
                    if (Math.Sqrt(Math.Pow(ser.X - pt.x, 2) + Math.Pow(ser.Y - pt.y, 2)) < prec)
                    {
                        return ser;
                    }
                }
            }
            return null;
        }

        /* Proprietà */
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota terreno")]
        [Description("Quota del terreno")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qt
        {
            get
            {
                // Re-read from the terrain on each access and written through setVarD.
                return setVarD("qt", getQt());
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota fondo")]
        [Description("Quota fondo")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qf
        {
            get
            {
                // Example: ground elevation 100 and Z -3 give a bottom elevation of 97.
                return setVarD("qf", getQt() + Z);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Livello della vasca")]
        [Category("G) Geometria")]
        public double Livello
        {
            get
            {
                return getVarD("Livello");
            }
            set
            {
                setVar("Livello", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Livello minimo")]
        [Description("Livello minimo della vasca")]
        [Category("G) Geometria")]
        public double LivelloMin
        {
            get
            {
                return getVarD("LivelloMin");
            }
            set
            {
                setVar("LivelloMin", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Livello massimo")]
        [Description("Livello massimo della vasca")]
        [Category("G) Geometria")]
        public double LivelloMax
        {
            get
            {
                return getVarD("LivelloMax");
            }
            set
            {
                setVar("LivelloMax", value);
            }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata entrante")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qe
        {
            get { return getVarD("Qe"); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata massima in uscita")]
        [Category(catCalcolo)]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public double Qu
        {
            get { return getVarD("Qu"); }
            set { setVar("Qu", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Volume utile")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vu
        {
            get { return getVarD("Vu"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Posizione")]
        [Description("Posizione della luce di scarico")]
        [Category(catScarico)]
        public double xLuce
        {
            get
            {
                return getVarD("xLuce");
            }
            set
            {
                setVar("xLuce", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Affondamento")]
        [Description("Affondamento della luce di scarico")]
        [Category(catScarico)]
        public double yLuce
        {
            get
            {
                return getVarD("yLuce");
            }
            set
            {
                setVar("yLuce", value);
            }
        }

        [DisplayName("Coeff.mu")]
        [Description("Coeff.mu della luce di scarico")]
        [Category(catScarico)]
        public double mu
        {
            get
            {
                return getVarD("mu");
            }
            set
            {
                setVar("mu", value);
            }
        }

        [DisplayName("Forma")]
        [Description("Forma della luce")]
        [Category(catScarico)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string FormaLuce
        {
            // Falls back to "Rettangolare" when no shape is stored.
            get { return getCheckString("FormaLuce", _ListofFormaLuce[0]); }
            set { setVar("FormaLuce", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza luce")]
        [Description("Larghezza della luce rettangolare")]
        [Category(catScaricoR)]
        public double BLuce
        {
            get
            {
                return getVarD("BLuce");
            }
            set
            {
                setVar("BLuce", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza luce")]
        [Description("Altezza della luce rettangolare")]
        [Category(catScaricoR)]
        public double HLuce
        {
            get
            {
                return getVarD("HLuce");
            }
            set
            {
                setVar("HLuce", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Diametro luce")]
        [Description("Diametro della luce circolare")]
        [Category(catScaricoC)]
        public double DLuce
        {
            get
            {
                return getVarD("DLuce");
            }
            set
            {
                setVar("DLuce", value);
            }
        }

        /// <summary>
        /// Makes FormaLuce a closed drop-down over _ListofFormaLuce; other properties get no
        /// standard values.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("FormaLuce"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofFormaLuce);
                }
                return null;
            }
        }
    }
}
