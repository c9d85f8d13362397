/*
 * Checks whether a set of downpipes can drain the rain falling on a roof area. Rainfall intensity
 * ip in mm/h becomes r in l/s per m², and r times Superficie gives the required flow Qtot.
 * libf_QMeteoriche.calcQmaxPluviale gives the capacity Qmax of one downpipe from its diameter and
 * filling ratio, and Numero times Qmax gives Qmaxtot. recalc stores Qmax, r and the verdict
 * Verifica. Input setters reject out-of-range values through checkRange and showRange.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using edsLibrary;

namespace selbeZa
{
    public class csiCalcPluviali : csiCalcObject
    {
        public csiCalcPluviali(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcPluviali(csiComponent component, int index) : base(component, index)
        {
        }

        public csiCalcPluviali(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        private const string catGenerale = "A) Generale";
        private const string catPluviali = "B) Pluviali";

        #region OBJ

        public override string objectName()
        {
            return "CalcPluviali";
        }

        public override int csiType()
        {
            return 3282;
        }

        public override int getIcon(int mode)
        {
            return 1023;
        }

        #endregion OBJ

        #region PROP

        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Intensità di pioggia")]
        [Description("Intensità di pioggia in mm/h")]
        [Category(catGenerale)]
        [Range("[1;300]")]
        public double ip
        {
            get { return getVarD("ip"); }
            set
            {
                if (checkRange("ip", value)) setVar("ip", value); else showRange("ip");
            }
        }

        [DisplayName("Intensità di pioggia")]
        [Description("Intensità di pioggia [l/s/mq]\npari a ip mm/h/mq / 3600")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double r
        {
            get { return getVarD("r"); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [Description("Area effettiva impermeabile della copertura")]
        [Category(catGenerale)]
        [Range("[1;1000]")]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set
            {
                if (checkRange("Superficie", value)) setVar("Superficie", value); else showRange("Superficie");
            }
        }


        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata totale da smaltire")]
        [Description("Portata totale da smaltire")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qtot
        {
            // The getter stores Superficie * r through setVarD and returns it: 200 m² with r =
            // 0.05 gives 10 l/s.
            get { return setVarD("Qtot", (Superficie * r)); }
        }

        [Description("Numero")]
        [Category(catPluviali)]
        [Range("[1;100]")]
        public int Numero
        {
            get { return getVarI("Numero"); }
            set
            {
                if (checkRange("Numero", value)) setVar("Numero", value); else showRange("Numero");
            }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [Description("Diametro")]
        [Category(catPluviali)]
        [Range("[80;300]")]
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set
            {
                if (checkRange("Diametro", value)) setVar("Diametro", value); else showRange("Diametro");
            }
        }

        [Description("Grado di riempimento")]
        [Category(catPluviali)]
        [Range("[0.2;0.33]")]
        public double Riempimento
        {
            get { return getVarD("Riempimento"); }
            set
            {
                if (checkRange("Riempimento", value)) setVar("Riempimento", value); else showRange("Riempimento");
            }
        }


        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Qmax pluviale")]
        [Description("Portata massima della singola pluviale")]
        [Category(catPluviali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Qmax totale")]
        [Description("Portata complessiva smaltita dalle pluviali")]
        [Category(catPluviali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmaxtot
        {
            // Recomputed and stored on every read from the stored Qmax: 4 downpipes of 2.5 l/s
            // give 10 l/s.
            get { return setVarD("Qmaxtot", (Numero * Qmax)); }
        }

        [Description("Verifica")]
        [Category(catPluviali)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
        #endregion PROP

        #region METHOD

        public override bool recalc(string name)
        {
            // The verdict and Qmax are reset first, so a missing diameter leaves Qmax = 0 and
            // Verifica = "-" rather than old results.
            setVarS("Verifica", "-");
            setVar("Qmax", 0);

            // On this early return r is not updated, since r is set only further down.
            if (Diametro == 0)  return true;

            // The third argument, 0.25, is fixed; the filling ratio comes from Riempimento, whose
            // range is [0.2;0.33].
            double Qmax = libf_QMeteoriche.calcQmaxPluviale(Diametro, Riempimento, 0.25);
            setVar("Qmax", Qmax);

            // Dividing by 3600 turns mm/h into l/s per m²: ip = 180 gives 0.05. r must be set
            // before Qtot is read below.
            setVar("r", ip / 3600);

            // Both sides are getters that recompute and store their values: Qmaxtot from the Qmax
            // just set, Qtot from the new r. Only a strictly smaller capacity fails, so Qmaxtot =
            // 10 with Qtot = 10 is satisfied.
            if (Qmaxtot < Qtot)
                setVarS("Verifica", "pluviali insufficienti");
            else
                setVarS("Verifica", "verifica soddisfatta");

            return true;
        }


        #endregion METHOD
    }
}
