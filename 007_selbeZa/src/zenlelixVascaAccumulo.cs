/*
 * Extends csiVasca with a storage tank's levels, flow values and an outlet opening that is either
 * rectangular or circular. FormaLuce drives two members: getHideProperties shows only the
 * dimensions of the chosen shape, and calc turns the opening into an outflow value for "Qu".
 * getVolume multiplies the base surface by Livello, and add creates and registers a tank at a
 * given point. The static find returns the first tank of a given type that lies within a plan
 * distance of a point.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa
{
    // Oggetto csiVascaAccumulo
    public class csiVascaAccumulo : csiVasca
    {
        /// <summary>
        /// The letter prefixes set the order of the property grid groups, so "H) Scarico" sorts
        /// after "G) Geometria" and before "K) Calcolo".
        /// </summary>
        public const string catScarico = "H) Scarico";
        public const string catScaricoR = "H.1) Luce rettangolare";
        public const string catScaricoC = "H.2) Luce circolare";
        public const string catCalcolo = "K) Calcolo";

        public csiVascaAccumulo(csiComponent component) : base(component)
        {
        }

        public csiVascaAccumulo(csiComponent component, int index) : base(component, index)
        {
        }

        public csiVascaAccumulo(csiComponent component, int index, bool bInit) : base(component, index, bInit)
        {
            // bInit is already forwarded to the csiVasca constructor, and init is called again
            // here when it is true.
            if (bInit)
            {
                init();
            }
        }

        // Forma della luce
        public static string[] _ListofFormaLuce = new string[] { "Rettangolare", "Circolare" };

        // Proprietà del tipo
        #region CAMPI
        #region Generale

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Livello della vasca")]
        [Category("G) Geometria")]
        public double Livello
        {
            get { return getVarD("Livello"); }
            set { setVar("Livello", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Livello minimo")]
        [Description("Livello minimo della vasca")]
        [Category("G) Geometria")]
        public double LivelloMin
        {
            get { return getVarD("LivelloMin"); }
            set { setVar("LivelloMin", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Livello massimo")]
        [Description("Livello massimo della vasca")]
        [Category("G) Geometria")]
        public double LivelloMax
        {
            get { return getVarD("LivelloMax"); }
            set { setVar("LivelloMax", value); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata entrante")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qe
        {
            // Qe and Vu have no setter in this class and only read their stored variables.
            get { return getVarD("Qe"); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata massima in uscita")]
        [Category(catCalcolo)]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public double Qu
        {
            get { return getVarD("Qu"); }
            set { setVar("Qu", value); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Volume utile")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vu
        {
            get { return getVarD("Vu"); }
        }

        #endregion

        #region Scarico

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Posizione")]
        [Description("Posizione della luce di scarico")]
        [Category(catScarico)]
        public double xLuce
        {
            get { return getVarD("xLuce"); }
            set { setVar("xLuce", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Affondamento")]
        [Description("Affondamento della luce di scarico")]
        [Category(catScarico)]
        public double yLuce
        {
            get { return getVarD("yLuce"); }
            set { setVar("yLuce", value); }
        }

        [DisplayName("Coeff.mu")]
        [Description("Coeff.mu della luce di scarico")]
        [Category(catScarico)]
        public double mu
        {
            get { return getVarD("mu"); }
            set { setVar("mu", value); }
        }

        [DisplayName("Forma")]
        [Description("Forma della luce")]
        [Category(catScarico)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string FormaLuce
        {
            // Reads _ListofFormaLuce through objStringConverter. Index 0, "Rettangolare", is the
            // value passed to getCheckString.
            get { return getCheckString("FormaLuce", _ListofFormaLuce[0]); }
            set { setVar("FormaLuce", value); }
        }

        #region Scarico Rettangolare

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza luce")]
        [Description("Larghezza della luce rettangolare")]
        [Category(catScarico)]
        public double BLuce
        {
            get { return getVarD("BLuce"); }
            set { setVar("BLuce", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza luce")]
        [Description("Altezza della luce rettangolare")]
        [Category(catScarico)]
        public double HLuce
        {
            get { return getVarD("HLuce"); }
            set { setVar("HLuce", value); }
        }
        #endregion

        #region Scarico Circolare

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Diametro luce")]
        [Description("Diametro della luce circolare")]
        [Category(catScarico)]
        public double DLuce
        {
            get { return getVarD("DLuce"); }
            set { setVar("DLuce", value); }
        }

        #endregion

        #endregion

        #endregion CAMPI

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        // Identificativo dell'oggetto, utilizzato nella gestione degli eventi (es.OnSave,...)
        public override string objectName()
        {
            return "VascaAccumulo";
        }

        // Denominazione plurale dell'oggetto (usata ad esempio nella creazione della trace del progetto) 
        public override string objectListName()
        {
            return "VascaAccumulo";
        }

        // restituisce il tipo AC_Objs associato all'oggetto (interrogare la tabella 'xxx_Variables') 
        public override int csiType()
        {
            return 575;
        }

        public override int getIcon(int mode)
        {
            return 292;
        }

        public override string[] getHideProperties()
        {
            // Copies the base list into a new List, so adding and removing entries does not touch
            // the base array. Tipologia and Piano are then hidden in every case.
            List<string> hideProps = new List<string>(base.getHideProperties());
            hideProps.AddRange(new string[] { "Tipologia", "Piano" });
            // This is an exact, case-sensitive match. Only "Rettangolare" hides DLuce; any other
            // FormaLuce, including "Circolare", hides BLuce and HLuce.
            if (FormaLuce.Equals("Rettangolare"))
            {
                hideProps.AddRange(new string[] { "DLuce" });
            }
            else
            {
                hideProps.AddRange(new string[] { "BLuce", "HLuce" });
            }
            
            if (getExt().Equals("firestop"))
            {
                // List.Remove drops only the first "Piano", so if the base list already held one,
                // Piano stays hidden.
                hideProps.Remove("Piano");
            }
            
            return hideProps.ToArray();
        }

        public override bool isEnabledInView(csiObject view)
        {
            // Views of type 400 are cast to csiPiano. The tank is enabled there only when
            // bEsterno is true; every other view type enables it.
            if (view.csiType() == 400)
            {
                return ((csiPiano) view).bEsterno;
            }
            return true;
        }

        public override double getVolume()
        {
            // Example: a surface of 20 with Livello 1.5 gives a volume of 30.
            return getSuperficie() * Livello;
        }

        // ridefinire questa funzione per gestire le azioni basate sull'utilizzo delle griglie dati
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only list-insert commands whose mode is at most InsertGrid get the fixed column
            // list; every other command is returned untouched.
            if (ac.cmd == (int)csiEvents.csiCmd.cmdListInsertData)
            {
                // "Nome";"Tipologia";"Superficie";"Volume";"LivelloMax"
                if (ac.mode <= (int)csiEvents.csiListInsertMode.InsertGrid)
                {
                    ac.columns = "Nome;Tipologia;Superficie;Volume;LivelloMax";
                }
            }
            return ac;
        }

        public static csiVascaAccumulo add(csiComponent component, string Nome, double x, double y, double z)
        {
            // Always creates a new object, even when a tank already exists at that point.
            // createDataRow and setDefault run first, so the name and coordinates overwrite the
            // defaults.
            csiVascaAccumulo obj = new csiVascaAccumulo(component, 0);
            obj.createDataRow();
            obj.setDefault();
            // An empty Nome keeps the default name, and a null Nome throws on Equals.
            if (!Nome.Equals("")) obj.Nome = Nome;
            obj.X = x;
            obj.Y = y;
            obj.Z = z;
            component.addNewObject(obj);
            return obj;
        }

        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qu"))
            {
                // For "Qu", the incoming value survives only when FormaLuce matches neither shape.
                // The result is rounded to two decimals in every case.
                double result = value;
                if (FormaLuce.Equals("Rettangolare"))
                {
                    // Example: mu 0.6, BLuce 0.5, HLuce 0.2 and yLuce 0.8 give 0.06 × sqrt(7.848)
                    // ≈ 0.06 × 2.801 = 0.168, returned as 0.17. A negative yLuce makes the square
                    // root NaN.
                    result = mu * BLuce * HLuce * Math.Sqrt(9.81 * yLuce);
                }
                else if (FormaLuce.Equals("Circolare"))
                {
                    // The opening area is πD²/4, so DLuce 0.2 gives 0.0314. With mu 0.6 and yLuce
                    // 0.8 this becomes 0.0189 × 2.801 ≈ 0.053, returned as 0.05.
                    result = mu * Math.PI * Math.Pow(DLuce,2) / 4 * Math.Sqrt(9.81 * yLuce);
                }
                return Math.Round(result, 2);
            }
            // Any other variable passes its value through unchanged.
            return value;
        }

        public static csiVascaAccumulo find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            // Every object of type ot_type must be a csiVascaAccumulo, or the cast below
            // throws. A null array returns null.
            csiObject[] objs = component.getObjects(ot_type);
            if (!Object.Equals(objs, null))
            {
                // Scans the array in order with a 1-based counter, so when several tanks lie
                // within prec the first one in the array wins.
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiVascaAccumulo sub = (csiVascaAccumulo)objs[i - 1];
                    // Distance uses X and Y only, so Z is ignored, and it must be strictly below
                    // prec. A tank at (3,4) is 5 from the origin and does not match with prec 5.
                    if (Math.Sqrt(Math.Pow(sub.X - pt.x, 2) + Math.Pow(sub.Y - pt.y, 2)) < prec)
                    {
                        return sub;
                    }
                }
            }
            return null;
        }

    
        /// <summary>
        /// Offers the two FormaLuce shapes as an exclusive drop-down. It is private to this class
        /// and is bound through the TypeConverter attribute on FormaLuce.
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
                switch (context.PropertyDescriptor.Name)
                {
                    case "FormaLuce":
                        return new TypeConverter.StandardValuesCollection(csiVascaAccumulo._ListofFormaLuce);
                    
                    default:
                        // Any other property has no standard values.
                        return null;
                }
            }
        }
    }
}
