/*
 * Wraps a steel-beam floor check (SolaioAcciaio) as an editable component object: every input and
 * result is stored by name through setVar/getVar and shown as a categorised property-grid entry.
 * recalc is the main path: it copies the inputs into the shared solaio instance, fills the section
 * data and yield strength from the component's libraries when the chosen profile and steel are
 * found, runs Verifica, and writes the results back as read-only variables. solaio is created only
 * in init, so recalc and calc depend on init having run first. find and calc serve the grid
 * editors, giving profile or steel selection dialogs and a computed G1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using timberdesign;
using reinforcedconcretedesigner.CSI.CSICalcSolaioCLS;

namespace selbeZa
{
    public class csiCalcSolaioAcciaio : csiCalcObject
    {
        /// <summary>
        /// Does not call init, so solaio is not created by this constructor.
        /// </summary>
        public csiCalcSolaioAcciaio(csiComponent component) : base(component, 0) { }
        public csiCalcSolaioAcciaio(csiComponent component, int index) : base(component, index) 
        { 
            init(); 
        }

        /// <summary>
        /// init runs only when bInit is true; with false, solaio stays unset until init is called.
        /// </summary>
        public csiCalcSolaioAcciaio(csiComponent component, int index, bool bInit) :
            base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Replaces solaio with a fresh instance on every call. Ke and Km are seeded to 12 only
        /// when they read as zero, so stored values survive. setVar is used directly here, which
        /// bypasses the property setters that accept Ke and Km only under a custom constraint.
        /// </summary>
        public override void init()
        {
            base.init();
            solaio = new SolaioAcciaio();
            if (Ke == 0) setVar("Ke", 12);
            if (Km == 0) setVar("Km", 12);
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CalcSolaioAcciaio";
        }

        public override int csiType()
        {
            return 3314;
        }

        public override int getIcon(int mode)
        {
            return 1210;
        }

        /// <summary>
        /// Tipo is always hidden. Km and Ke are shown only for the "Personalizzato" constraint, the
        /// same case in which their setters accept writes.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> sProps = new List<string>();
            sProps.Add("Tipo");
            if (!Vincolo.Equals("Personalizzato"))
            {
                sProps.Add("Km");
                sProps.Add("Ke");
            }
            return sProps.ToArray();
        }

        /// <summary>
        /// Category label shared by the beam-section properties below, so they group together in
        /// the grid.
        /// </summary>
        public const string catTravi = "B) Travi";
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [Description("Luce del solaio")]
        [Category("A) Generale")]
        public double Luce { set { setVar("Luce", value); } get { return getVarD("Luce"); } }
        [DisplayName("Tipo")]
        [Description("Tipo di solaio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo { set { setVar("Tipo", value); } get { return getCheckString("Tipo", SolaioAcciaio._ListofTipo[0]); } }
        [DisplayName("Classe di servizio")]
        [Description("Classe di servizio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string ClasseServizio { set { setVar("ClasseServizio", value); } get { return getCheckString("ClasseServizio", NTC18._ListofClasseServizio[0]); } }
        [DisplayName("Durata del carico")]
        [Description("Durata del carico prevalente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string DurataCarico { set { setVar("DurataCarico", value); } get { return getCheckString("DurataCarico", NTC18._ListofDurataCarico[0]); } }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Acciaio")]
        [Description("Acciaio")]
        [Category(catTravi)]
        public string Acciaio { set { setVar("Acciaio", value); } get { return getVarS("Acciaio"); } }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Profilato")]
        [Description("Profilato")]
        [Category(catTravi)]
        public string Profilato { set { setVar("Profilato", value); } get { return getVarS("Profilato"); } }

        /// <summary>
        /// Overwritten by recalc whenever the selected steel is found in the "Acciai.carpenteria"
        /// library.
        /// </summary>
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Tensione di snervamento")]
        [Description("Tensione di snervamento")]
        [Category(catTravi)]
        public double fyk { set { setVar("fyk", value); } get { return getVarD("fyk"); } }

        /// <summary>
        /// Overwritten by recalc from the profile's "Avz" parameter whenever the selected profile
        /// is found.
        /// </summary>
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [DisplayName("Area di taglio")]
        [Description("Area di taglio")]
        [Category(catTravi)]
        public double Ayz { set { setVar("Ayz", value); } get { return getVarD("Ayz"); } }

        [SdMAttribute(uSdM.cm4, uSdM.cm4)]
        [DisplayName("Momento di inerzia")]
        [Description("Momento di inerzia")]
        [Category(catTravi)]
        public double Inerzia { set { setVar("Inerzia", value); } get { return getVarD("Inerzia"); } }

        [SdMAttribute(uSdM.cm3, uSdM.cm3)]
        [DisplayName("Modulo plastico")]
        [Description("Modulo plastico")]
        [Category(catTravi)]
        public double Wp { set { setVar("Wp", value); } get { return getVarD("Wp"); } }
        [SdMAttribute(uSdM.kg_m, uSdM.kg_m)]
        [DisplayName("Massa")]
        [Description("Massa")]
        [Category(catTravi)]
        public double Massa { set { setVar("Massa", value); } get { return getVarD("Massa"); } }
        /// <summary>
        /// Kept in metres here; recalc multiplies it by 100 before handing it to solaio, so 0.6
        /// becomes 60.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Interasse")]
        [Description("Interasse")]
        [Category(catTravi)]
        public double Interasse { set { setVar("Interasse", value); } get { return getVarD("Interasse"); } }
        public const string catVincoli = "C) Vincoli";
        [Description("Appoggio->Mm=Q*L^2/8 Me=0\n\r" +
            "Incastro->Mm=Q*L^2/24 Me=Q*L^2/12\n\r" +
            "Semincastro->Mm=Q*L^2/10 Me=Q*L^2/36\n\r" +
            "Personalizzato->Mm=Q*L^2/Km Me=Q*L^2/Ke")]
        [Category(catVincoli)]
        [TypeConverter(typeof(objStringConverter))]
        public string Vincolo { set { setVar("Vincolo", value); } get { return getCheckString("Vincolo", SolaioLegno._ListofTipoVincolo[0]); } }
        [DisplayName("Ke di estremità")]
        [Description("In caso di vincolo personalizzato\n\r" +
            "per il calcolo di Me=Q*L^2/Ke")]
        [Category(catVincoli)]
        public double Ke
        {
            // Writes are silently dropped unless Vincolo is already "Personalizzato", so Vincolo
            // must be set before Ke.
            set { if (Vincolo.Equals("Personalizzato")) setVar("Ke", value); }
            get { return getVarD("Ke"); }
        }
        [DisplayName("Km di mezzeria")]
        [Description("In caso di vincolo personalizzato\n\r" +
            "per il calcolo di Mm=Q*L^2/Km")]
        [Category(catVincoli)]
        public double Km
        {
            // Same guard as Ke: a value assigned under any other constraint is discarded.
            set { if (Vincolo.Equals("Personalizzato")) setVar("Km", value); }
            get { return getVarD("Km"); }
        }
        public const string catCarichi = "D) Sovraccarichi";
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Permanenti")]
        [Description("Valore del carico permanente")]
        [Category(catCarichi)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double G1 { set { setVar("G1", value); } get { return getVarD("G1"); } }
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Permanenti non strutturali")]
        [Description("Valore del carico permanente non strutturale")]
        [Category(catCarichi)]
        public double G2 { set { setVar("G2", value); } get { return getVarD("G2"); } }
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Variabili di breve durata")]
        [Description("Valore del carico variabile di breve durata")]
        [Category(catCarichi)]
        public double Q1k { set { setVar("Q1k", value); } get { return getVarD("Q1k"); } }
        public const string catVerificaSLU = "V.1) Verifica S.L.U.";
        /// <summary>
        /// Result properties have getters only; their values exist only after recalc has stored
        /// them with setVar.
        /// </summary>
        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Carico")]
        [Description("Carico sulle travi")]
        [Category(catVerificaSLU)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double qp { get { return getVarD("qp"); } }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento massimo")]
        [Description("Momento massimo in mezzeria")]
        [Category(catVerificaSLU)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Msd { get { return getVarD("Msd"); } }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Resistenza ammissibile a flessione")]
        [Description("Resistenza ammissibile a flessione")]
        [Category(catVerificaSLU)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mrd { get { return getVarD("Mrd"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio massimo")]
        [Description("Taglio massimo")]
        [Category(catVerificaSLU)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vsd { get { return getVarD("Vsd"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Resistenza ammissibile a taglio")]
        [Description("Resistenza ammissibile a taglio")]
        [Category(catVerificaSLU)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vrd { get { return getVarD("Vrd"); } }
        [DisplayName("Verifica")]
        [Description("Verifica stato limite ultimo")]
        [Category(catVerificaSLU)]
        public string VerificaSLU { get { return getVarS("VerificaSLU"); } }
        public const string catVerificaSLE = "V.2) Verifica S.L.E.";
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Freccia totale")]
        [Description("Freccia totale in mezzeria")]
        [Category(catVerificaSLE)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double ufin { get { return getVarD("ufin"); } }
        [DisplayName("Verifica")]
        [Description("Verifica travi")]
        [Category(catVerificaSLE)]
        public string VerificaSLE { get { return getVarS("VerificaSLE"); } }

        public override bool recalc(string name)
        {
            if (name.Equals("@create")) return true;
            // Inputs are copied one by one into solaio before Verifica, because Verifica reads
            // them from that object.
            solaio.luce = Luce;
            /* La tipologia */
            csiTipologia tipo = component.getTipologia(Profilato, true);
            // When the profile name resolves, the library values replace Ayz, Inerzia, Wp and
            // Massa. When it does not, the values already stored on this object are used
            // unchanged.
            if (tipo!=null)
            {
                this.Ayz = tipo.getParameter("Avz");
                this.Inerzia = tipo.getParameter("Iy");
                this.Wp = tipo.getParameter("Wply");
                this.Massa = tipo.Peso;
            }

            csiTipo acciaio = component.getTipo("Acciai.carpenteria", Acciaio);
            // If the steel is not found, fyk keeps its stored value but solaio.fmk is not assigned
            // in this call, so it keeps whatever solaio already held.
            if (acciaio != null)
            {
                fyk = acciaio.getParameter("fyk");
                solaio.fmk = fyk;
            }

            solaio.Wy = Wp;
            solaio.Iy = Inerzia;
            solaio.Ayz = Ayz;
            // Converts the spacing from metres to the centimetre value solaio expects.
            solaio.Ip = Interasse * 100;
            solaio.MassaP = Massa;

            solaio.G1 = G1;
            solaio.G2 = G2;
            solaio.Q1k = Q1k;
            
            // The position of Vincolo returned by ExtStrings.indexOf in
            // SolaioAcciaio._ListofTipoVincolo is shifted down by one to give the constraint code.
            solaio.vincolo = ExtStrings.indexOf(Vincolo, SolaioAcciaio._ListofTipoVincolo) - 1;
            solaio.Ke = Ke;
            solaio.Km = Km;
            
            // Must follow every input assignment above. All results read below are produced by
            // this call.
            solaio.Verifica();

            // Results are stored as variables so the read-only properties and any persistence see
            // them. They are not cleared if a later recalc fails before this point.
            setVar("qp", solaio.qp);
            setVar("Msd", solaio.Msd);
            setVar("Mrd", solaio.Mrd);
            setVar("Vsd", solaio.Vsd);
            setVar("Vrd", solaio.Vrd);
            setVar("VerificaSLU", solaio.verSLU);
            setVar("ufin", solaio.ufin);
            setVar("VerificaSLE", solaio.verSLE);

            return true;
        }
        /// <summary>
        /// Turns the string properties into drop-down lists. Because the values are exclusive, free
        /// text is not accepted.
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
            /// <summary>
            /// Chooses the list by the name of the property being edited. Vincolo, ClasseServizio,
            /// DurataCarico and Tipo each map to their own list, and any other name gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "Vincolo") return new StandardValuesCollection(SolaioAcciaio._ListofTipoVincolo);
                if (context.PropertyDescriptor.Name == "ClasseServizio") return new StandardValuesCollection(NTC18._ListofClasseServizio);
                if (context.PropertyDescriptor.Name == "DurataCarico") return new StandardValuesCollection(NTC18._ListofDurataCarico);
                if (context.PropertyDescriptor.Name == "Tipo") return new StandardValuesCollection(SolaioAcciaio._ListofTipo);
                return null;
            }
        }

        /// <summary>
        /// Matches varname by prefix. Profilato opens a selector filtered to
        /// "Materiali.Profilati.%" categories, and Acciaio opens one limited to the
        /// "Acciai.carpenteria" category. A cancelled selection returns an empty string rather than
        /// the old value, and any other name returns value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Profilato"))
            {
                csiTipologia t = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona", 208, "Categoria LIKE 'Materiali.Profilati.%'", true);
                // The object returned by SelectByListEditor is cast before this test, so a null
                // result reaches this comparison instead of being dereferenced.
                if (!object.Equals(t, null)) return t.Nome;
                return "";
            }
            else if (varname.StartsWith("Acciaio"))
            {
                csiTipo t = (csiTipo)csiActionCommand.SelectByListEditor(component, this, "Seleziona", 262, "Categoria='Acciai.carpenteria'", true);
                if (!object.Equals(t, null)) return t.Nome;
                return "";
            }
            return value;
        }

        /// <summary>
        /// Only G1, which has the calculation editor attached, is computed; it comes from
        /// solaio.calcG1 using solaio's current state. Every other name echoes the incoming value.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("G1"))
            {
                return solaio.calcG1();
            }
            return value;
        }

        /// <summary>
        /// Shared between init, recalc and calc, so inputs copied in one recalc remain on it for
        /// later calcG1 calls.
        /// </summary>
        public SolaioAcciaio solaio;
    }
}
