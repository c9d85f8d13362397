/*
 * Holds one row of a flow table for a channel section: the water depth h, the discharge Q, the
 * slope Pendenza in percent, and quantities derived from them. Rows are created through add, which
 * stores the three inputs and registers the row with the component. recalc later fills the derived
 * values by querying the section held in the static sez field. Because sez is static, every row of
 * this type reads the same section, so it has to be assigned before recalc runs. Action 99 routes
 * into recalc, and each derived property reads back the value recalc stored.
 */
using System;
using System.Windows.Forms;

namespace selbeZa {
    public class csiVerIdrData : csiObject {
        /// <summary>
        /// Shared by all rows and assigned from outside. Any later assignment replaces it, so rows
        /// recalculated afterwards use the newest section.
        /// </summary>
        public static sezIdr sez;

        public csiVerIdrData(csiComponent component) : base(component, 0) {
        }

        public csiVerIdrData(csiComponent component, int index) : base(component, index) {
        }

        public csiVerIdrData(csiComponent component, int index, bool bInit) : base(component, index) {
        }

        public override string objectName() {
            return "VerIdrData";
        }

        /// <summary>
        /// Type code under which these rows are stored in the component; clearing the table and
        /// opening its list editor use the same number.
        /// </summary>
        public override int csiType() {
            return 3196;
        }

        /// <summary>
        /// The data row is created first, then defaults are applied, then the three inputs are
        /// written, so the inputs override any default values. The slope is stored in percent,
        /// exactly as given.
        /// </summary>
        public static csiVerIdrData add(csiComponent component, double h, double Q, double Pendenza) {
            csiVerIdrData obj = new csiVerIdrData(component);
            obj.createDataRow();
            obj.setDefault();
            obj.setVar("h", h);
            obj.setVar("Q", Q);
            obj.setVar("Pendenza", Pendenza);
            component.addNewObject(obj);
            return obj;
        }

        /// <summary>
        /// Only action 99 is handled here, with param3 passed to recalc as the changed name; every
        /// other action goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string key = this.component.getCommandKey(this.getCommands(), action);
            if (action == 99) {
                this.recalc(param3);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Derives the section quantities at the stored depth h and always reports true. While sez
        /// is null nothing is computed. Froude and Qc each have their own catch, so a failure there
        /// leaves only that value unchanged and the rest continues. A failure in any other call
        /// ends the update silently, and every value after it keeps what it had before.
        /// </summary>
        public override bool recalc(string name) {
            if (sez != null)
                try {
                    setVar("Corda", sez.getCorda(h));
                    setVar("Chi", sez.getChi(h));
                    setVar("Sigma", sez.getSigma(h));
                    setVar("Ri", sez.getRi(h));
                    // hc is stored first because the next line reads it back through the hc
                    // property to compute the critical velocity.
                    setVar("hc", sez.gethc(Q));
                    setVar("Vc", sez.getVc(hc));
                    try {
                        // The slope is stored in percent and passed as a fraction: Pendenza 1.5
                        // becomes 0.015.
                        setVar("Froude", sez.getFr(h, Pendenza / 100));
                    } catch {
                    }
                    setVar("Zita", sez.getZita(h));
                    try {
                        setVar("Qc", sez.getQc(h));
                    } catch {
                    }
                    // Filling ratio as a percentage of the section height: h 0.5 in a section 2.0
                    // high gives 25.
                    setVar("Gr", h / sez.getHTot() * 100.0);
                    // Velocity is written only for a positive slope; otherwise V keeps its earlier
                    // value.
                    if (sez != null && Pendenza > 0) {
                        setVar("V", sez.getVu(h, Pendenza / 100));
                    }
                    setVar("Ht", sez.getH(h, Q));
                } catch (Exception) {
                }
            return true;
        }

        /// <summary>
        /// Input kept in percent and hidden from the property grid; h and Q are shown.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public double Pendenza {
            get { return getVarD("Pendenza"); }
        }

        /// <summary>
        /// Read-only view of a stored value. Only add writes the inputs, and only recalc writes the
        /// derived values.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Tirante"), System.ComponentModel.Description("tirante idrico")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h {
            get { return getVarD("h"); }
        }

        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [System.ComponentModel.DisplayName("Portata"), System.ComponentModel.Description("portata")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q {
            get { return getVarD("Q"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Corda della sezione idrica")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Corda {
            get { return getVarD("Corda"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Perimetro bagnato"), System.ComponentModel.Description("Perimetro bagnato della sezione idrica")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Chi {
            get { return getVarD("Chi"); }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.Description("Area della sezione idrica")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Sigma {
            get { return getVarD("Sigma"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Raggio idraulico")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ri {
            get { return getVarD("Ri"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Tirante critico")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hc {
            get { return getVarD("hc"); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [System.ComponentModel.DisplayName("Velocità critica"), System.ComponentModel.Description("Velocità critica")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vc {
            get { return getVarD("Vc"); }
        }

        [System.ComponentModel.DisplayName("Numero di Froude"), System.ComponentModel.Description("Numero di Froude")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Froude {
            get { return getVarD("Froude"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Affondamento del baricentro della sezione idrica")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Zita {
            get { return getVarD("Zita"); }
        }

        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [System.ComponentModel.Description("Portata di stato critico")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qc {
            get { return getVarD("Qc"); }
        }

        [System.ComponentModel.Description("Grado di riempimento in %")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gr {
            get { return getVarD("Gr"); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [System.ComponentModel.DisplayName("Velocità"), System.ComponentModel.Description("Velocità")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V {
            get { return getVarD("V"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Carico piezometrico")]
        [System.ComponentModel.Category("A) Generale"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht {
            get { return getVarD("Ht"); }
        }
    }
}
