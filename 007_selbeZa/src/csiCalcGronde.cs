/*
 * Checks whether a roof gutter can carry the rain falling on the area it serves. Rainfall
 * intensity ip in mm/h becomes r in litres per second per square metre, and r times Superficie
 * gives the inflow Qtot. libf_QMeteoriche.calcQmaxGrondaTrap gives the gutter capacity Qmax from
 * water height W, widths T and S, length L and slope. recalc writes r, Qmax and the verdict in
 * Verifica. Every input setter checks its value against its Range attribute.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using edsLibrary;


namespace selbeZa
{
    public class csiCalcGronde : csiCalcObject
    {
        public csiCalcGronde(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcGronde(csiComponent component, int index) : base(component, index)
        {
        }

        public csiCalcGronde(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        private const string catGenerale = "A) Generale";
        private const string catGronda = "B) Gronda";

        #region OBJ

        public override string objectName()
        {
            return "CalcGronde";
        }

        public override int csiType()
        {
            return 3283;
        }

        public override int getIcon(int mode)
        {
            return 1030;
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
                // An out-of-range value is not stored; showRange is called and the previous value
                // stays. For example, ip = 400 is rejected by the range [1;300]. The other setters
                // follow the same pattern.
                if (checkRange("ip", value)) setVar("ip", value); else showRange("ip");
            }
        }

        [DisplayName("Intensità di pioggia")]
        [Description("Intensità di pioggia [l/s/mq]\npari a ip mm/h/mq / 3600")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double r
        {
            // r is refreshed only in recalc, so after ip changes it keeps the old value until the
            // next recalculation.
            get { return getVarD("r"); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [Description("Superficie servita dalla gronda")]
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
        [DisplayName("Portata affluente alla gronda")]
        [Description("Portata totale da smaltire che arriva alla gronda")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qtot
        {
            // The getter computes Superficie * r, stores it through setVarD and returns it, so
            // every read also updates the stored variable. Superficie = 100 m² with r = 0.05
            // l/s/m² gives 5 l/s.
            get { return setVarD("Qtot", (Superficie * r)); }
        }


        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza")]
        [Description("Altezza d'acqua presente nella gronda")]
        [Category(catGronda)]
        [Range("[50;100]")]
        public double W
        {
            get { return getVarD("W"); }
            set
            {
                if (checkRange("W", value)) setVar("W", value); else showRange("W");
            }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Larghezza in superficie")]
        [Description("Larghezza della gronda in corrispondenza del pelo libero")]
        [Category(catGronda)]
        [Range("[50;100]")]
        public double T
        {
            get { return getVarD("T"); }
            set
            {
                if (checkRange("T", value)) setVar("T", value); else showRange("T");
            }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Larghezza fondo")]
        [Description("Larghezza della gronda al fondo")]
        [Category(catGronda)]
        [Range("[20;100]")]
        public double S
        {
            get { return getVarD("S"); }
            set
            {
                if (checkRange("S", value)) setVar("S", value); else showRange("S");
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della gronda\nUtilizzare il valore 0 in caso di gronda corta")]
        [Category(catGronda)]
        [Range("[0;5]")]
        public double L
        {
            // A length of 0 is inside the range and, per the description, marks a short gutter.
            // The value is passed unchanged to calcQmaxGrondaTrap.
            get { return getVarD("L"); }
            set
            {
                if (checkRange("L", value)) setVar("L", value); else showRange("L");
            }
        }


        [Description("Pendenza [%] 0=gronda corta")]
        [Category(catGronda)]
        [Range("[0;3]")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set
            {
                if (checkRange("Pendenza", value)) setVar("Pendenza", value); else showRange("Pendenza");
            }
        }


        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata massima")]
        [Category(catGronda)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
        }

        [Description("Verifica")]
        [Category(catGronda)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }

        #endregion PROP

        #region METHOD

        public override bool recalc(string name)
        {

            // The verdict is reset to "-" first, so the early return below does not leave an old
            // verdict shown.
            setVarS("Verifica", "-");
            // One mm of rain on 1 m² is 1 litre, so mm/h divided by 3600 gives l/s per m²: ip =
            // 180 gives r = 0.05. It is set before the early return, so r is refreshed even when
            // the geometry is incomplete.
            setVar("r", ip / 3600);

            // Without the height and both widths no capacity is computed. Qmax is not rewritten on
            // this path, and Verifica stays "-".
            if (W == 0 || T == 0 || S == 0) return true;

            double qmax = libf_QMeteoriche.calcQmaxGrondaTrap(W, T, S, L, Pendenza);
            setVar("Qmax", qmax);

            // Qmax reads the value just stored, while Qtot recomputes Superficie * r with the r
            // written above, so r must be set first. Equal flows count as satisfied: Qmax = 5 with
            // Qtot = 5 passes.
            if (Qmax < Qtot)
                setVarS("Verifica", "gronda insufficiente");
            else
                setVarS("Verifica", "verifica soddisfatta");

            return true;
        }


        #endregion METHOD
    }
}
