/*
 * Holds one hydraulic check result for a flow depth h, a discharge Q and a slope Pendenza given in
 * percent. add stores those three inputs and registers the object. recalc, reached through the
 * ricalcolo action, derives the section quantities from the static sez shared by all instances and
 * writes each back as a variable, which the read-only properties then return. With sez null,
 * recalc writes nothing.
 */
using System;
using System.ComponentModel;
using selbeZa.libf_VerifiChannel;
using selbeZa.libf_VerifiOvoidale;
using selbeZa.libf_VerificaGenerica;
using selbeZa.libf_VerificaTrapezoidale;
using selbeZa.libf_VerificaElegante;

namespace selbeZa
{
    public class csiVerIdrData : csiObject
    {
        /// <summary>
        /// Static, so every instance computes against whichever section was set last; it must be
        /// set before recalc for any value to change.
        /// </summary>
        public static sezIdr sez;
        public csiVerIdrData(csiComponent component) : base(component, 0) { }
        public csiVerIdrData(csiComponent component, int index) : base(component, index) { }
        public csiVerIdrData(csiComponent component, int index, bool bInit) : base(component, index)
        {
            
        }

        public override string objectName()
        { return "VerIdrData"; }
        public override int csiType()
        { return (int)GestioneRete.csiIDIdro.VerIdrData; }
        public static csiVerIdrData add(csiComponent component, double h, double Q, double Pendenza)
        {
            csiVerIdrData obj = new csiVerIdrData(component);

            obj.createDataRow();
            obj.setDefault();

            
            // The inputs are written with setVar after setDefault, since their properties have no
            // setters.
            obj.setVar( "h", h);
            obj.setVar("Q", Q);
            obj.setVar("Pendenza", Pendenza) ;
            component.addNewObject(obj);
            return obj;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);

            // The name in param3 is passed on, but recalc does not use it to pick fields.
            if (action == (int)Icmd.ricalcolo)
            {
                recalc(param3);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool recalc(string name)
        {
            if (sez != null)
                try
                {
                    // Each result is written as soon as it is computed. An exception in any
                    // unguarded call ends the block: values written before it are kept, and the
                    // rest keep their old values.
                    setVar("Corda", sez.getCorda(h));
                    setVar("Chi", sez.getChi(h));
                    setVar("Sigma", sez.getSigma(h));
                    setVar("Ri", sez.getRi(h));
                    // hc is computed from Q and written first, because the next line reads it back
                    // through the hc property to get Vc.
                    setVar("hc", sez.gethc(Q));
                    setVar("Vc", sez.getVc(hc));
                    try
                    { setVar("Froude", sez.getFr(h, Pendenza/100)); }
                    catch
                    { }
                    setVar("Zita", sez.getZita(h));
                    try
                    { setVar("Qc", sez.getQc(h)); }
                    catch
                    { }
                    // Filling ratio in percent: h 0.3 in a section of total height 1.2 gives 25; a
                    // zero total height yields infinity or NaN rather than an exception in double
                    // arithmetic.
                    setVar("Gr", h / sez.getHTot() * 100);

                    // Velocity is recomputed only for a positive slope; otherwise the previous V
                    // stays.
                    if ( sez != null && Pendenza > 0)
                        setVar("V", sez.getVu(h, Pendenza / 100));
                    setVar("Ht", sez.getH(h, Q));
                }
                catch (Exception exc)
                {
                }

            // Returns true whether or not anything was computed.
            return true;
        }

        /// <summary>
        /// Hidden from the property grid; recalc reads it as a percent.
        /// </summary>
        [Browsable(false)]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Tirante")]
        [Description("tirante idrico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h
        {
            get { return getVarD("h"); }
        }
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata")]
        [Description("portata")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Corda della sezione idrica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Corda
        {
            get { return getVarD("Corda"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Perimetro bagnato")]
        [Description("Perimetro bagnato della sezione idrica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Chi
        {
            get { return getVarD("Chi"); }
        }
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Area della sezione idrica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Sigma
        {
            get { return getVarD("Sigma"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Raggio idraulico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ri
        {
            get { return getVarD("Ri"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Tirante critico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hc
        {
            get { return getVarD("hc"); }
        }
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità critica")]
        [Description("Velocità critica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vc
        {
            get { return getVarD("Vc"); }
        }
        [DisplayName("Numero di Froude")]
        [Description("Numero di Froude")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Froude
        {
            get { return getVarD("Froude"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Affondamento del baricentro della sezione idrica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Zita
        {
            get { return getVarD("Zita"); }
        }
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [Description("Portata di stato critico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qc
        {
            get { return getVarD("Qc"); }
        }
        [Description("Grado di riempimento in %")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gr
        {
            get { return getVarD("Gr"); }
        }
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Carico piezometrico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht
        {
            get { return getVarD("Ht"); }
        }
    }
}
