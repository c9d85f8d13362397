/*
 * Holds the flows and geometry of a plant element in the element's variable store, which recalc
 * and the property accessors share. recalc copies the plant's Qtot and Qdep into Qpioggia and Qmax
 * on every call. On "@default" it also seeds Lunghezza, Larghezza and Pendenza. ExecuteAction
 * routes the user's default action to recalc, with param3 as the step name, then calls refresh;
 * every other action goes to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
    public class zenlelixDepSfioratore : zenlelixElementoDep
    {
        #region ---- classi ----
        public static sezCirc sez = null;
        #endregion

        #region ---- costanti ----
        /// <summary>
        /// Same text as the Category attribute of the geometry properties below.
        /// </summary>
        public const string catSfioratore = "D) Sfioratore";
        #endregion

        #region ---- inizializzazione ----

        public zenlelixDepSfioratore(zenlelixComponent component) : base(component) { }

        public zenlelixDepSfioratore(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixDepSfioratore(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
        {
            base.init();
        }
        #endregion

        #region ---- oggetti ----
        public override string objectName()
        {
            return "DepSfioratore";
        }

        public override int zenlelixType()
        {
            return (int)zenlelixDepTypes.DepSfioratore;
        }

        public override int getIcon(int mode)
        {
            return (int)zenlelixListImages.DepSfioratore;
        }
        #endregion

        #region ---- dataview ----

        /// <summary>
        /// Hides nothing beyond what the base class hides.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> vv = new List<string>(base.getHideProperties());

            return vv.ToArray();
        }
        #endregion

        #region ---- grafica ----
        /// <summary>
        /// The tooltip is the fixed text "Sfioratore" whatever the draw mode.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string s = "Sfioratore";
            return s;

          
        }
        #endregion

        #region ---- azioni ----

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            #region ---- recalc ----
            // Only the DefaultUser action is handled here. param3 names the recalc step, and
            // refresh comes after recalc so it sees the recalculated values.
            if (action == (int)daActionTypes.DefaultUser)
            {
                recalc(param3);
                refresh();
               
                return true;

            }
            #endregion

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        #region ---- calcoli ----
        
        public override bool recalc(string name)
        {

            //portata 
            setVar("Qpioggia", getImpianto().Qtot);
            setVar("Qmax", getImpianto().Qdep);


            if (name.Equals("@default"))
            {
                // Default geometry is a length of 10 m, a width of 2 m and a slope of 0.3
                // (Pendenza is described as %), followed by one "@calc" pass.
                Lunghezza = 10;
                Larghezza = 2;
                Pendenza = 0.3;



                return recalc("@calc");
            }else if (name.Equals("@calc"))
            {
                // "@calc" adds nothing past the flow refresh and returns true.
                return true;
            }else
            {
                // Any other name is treated as "@calc".
                return recalc("@calc");
            }
            
        }
        #endregion

       

        #region ---- proprietà ----

        /// <summary>
        /// It has a setter, but recalc overwrites it with the plant's Qtot on every call.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata di pioggia")]
        [Description("Portata di pioggia")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Qpioggia
        {
            get { return getVarD("Qpioggia"); }
            set 
            {
                setVar("Qpioggia", value);}
            }


        /// <summary>
        /// It has a setter, but recalc overwrites it with the plant's Qdep on every call.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata massima a valle")]
        [Description("Portata massima a valle")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Qmax
        {
            get { return getVarD("Qmax"); }

            set
            {
                setVar("Qmax", value);}
            }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("D) Sfioratore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza")]
        [Description("Larghezza")]
        [Category("D) Sfioratore")]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }
        [DisplayName("Pendenza")]
        [Description("Pendenza %")]
        [Category("D) Sfioratore")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }

        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Velocità massima")]
        [Description("Velocità massima")]
        [Category("V) Verifiche")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Vg
        {
            get { return getVarD("Vg"); }
            set { setVar("Vg", value); }
        }
        #endregion
    }
}
