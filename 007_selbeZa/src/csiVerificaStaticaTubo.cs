/*
 * This class stores the inputs and results of a static check on a pipe section laid in a trench,
 * and exposes them to a property grid with categories, dropdown lists and properties that hide
 * depending on other values. Every value is kept by name through getVarX/setVar, and several
 * setters pull dependent values from pipe types, soil types or the linked network element. recalc
 * reloads from the link when the name is empty, then calc_verificaStaticaTubo copies the inputs
 * into CondInt's fields, runs one of four computations and writes the outputs back as variables
 * plus a status string. Because CondInt is shared, its fields must be set before each Calcolo
 * call, and _ListofMetodoCalcolo must be built by init before MetodoCalcolo is read. draw renders
 * either a marker on the linked vertex or a cross-section of the trench.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{   
    public class csiVerificaStaticaTubo : csiObject
    {   
        /// <summary>
        /// Turns each string property that names it into a closed dropdown. The list shown is
        /// chosen by the property's name, so a new dropdown property needs a matching branch in
        /// GetStandardValues.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true tells the property grid that a list of standard values exists for the
            /// property.
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returning true makes the list exclusive, so the grid accepts only listed entries and
            /// no free text.
            /// </summary>
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            
            /// <summary>
            /// The arrays are read again on every call. Reassigning the static _ListofMetodoCalcolo
            /// in onChangeComportamentoStatico therefore changes the choices the grid offers the
            /// next time it asks.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "TipoCondotta")
                {
                    return new StandardValuesCollection(_ListofTipoCondotta);
                }
                if (context.PropertyDescriptor.Name == "ComportamentoStatico")
                {
                    return new StandardValuesCollection(_ListofComportamentoStatico);
                }
                if (context.PropertyDescriptor.Name == "MetodoCalcolo")
                {
                    return new StandardValuesCollection(_ListofMetodoCalcolo);
                }
                if (context.PropertyDescriptor.Name == "Materiale")
                {
                    // The materials, convoy, dynamic factor, support width and compaction lists
                    // belong to CondInt. The same arrays are used by the getters' defaults and by
                    // the index lookups in calc.
                    return new StandardValuesCollection(CondInt._ListofMateriali);
                }
                if (context.PropertyDescriptor.Name == "TipoConvoglio")
                {
                    return new StandardValuesCollection(CondInt._ListofTipoConvoglio);
                }
                if (context.PropertyDescriptor.Name == "FattoreDinamico")
                {
                    return new StandardValuesCollection(CondInt._ListofFattoreDinamico);
                }
                if (context.PropertyDescriptor.Name == "AmpiezzaAppoggio")
                {
                    return new StandardValuesCollection(CondInt._ListofAmpiezzaAppoggio);
                }
                if (context.PropertyDescriptor.Name == "Costipamento")
                {
                    return new StandardValuesCollection(CondInt._ListofCostipamento);
                }
                // A property name with no branch gets null, which means no standard values.
                return null;
            }
        }

        /// <summary>
        /// The letter prefixes set the order of the groups, because the grid sorts category names
        /// alphabetically.
        /// </summary>
        public const string catGenerale = "A) Caratteristiche generali";
        public const string catCondotta = "B) Caratteristiche della condotta";
        public const string catCondFlessibile = "B.1) Condotta flessibile";
        public const string catCondFlessibileAWWA = "B.2) Condotta flessibile (AWWA)";
        public const string catTerreno = "C) Caratteristiche del terreno";
        public const string catPosa = "D) Caratteristiche di posa";
        public const string catSovrMobili = "E) Caratteristiche dei sovraccarichi mobili";
        public const string catSovrConc = "E.1) Sovraccarichi concentrati";
        public const string catSovrDistr = "E.2) Sovraccarichi distribuiti";
        public const string catVerifica = "V) Verifica";

        /// @displayname Nome
        /// @category A) Caratteristiche generali
        /// @position 1 1
        [Description("Nome del tratto")]
        [Category(catGenerale)]
        [Position(1,1)]
        public String Nome
        {
            // An empty name matters: recalc reloads from the link only when Nome is empty, it
            // skips the computation, and getCheck rejects the object.
            get { return getVarS("Nome"); }
            set { setVar("Nome",value); }
        }

        /// @displayname Tipo di condotta
        /// @category A) Caratteristiche generali
        public static string[] _ListofTipoCondotta = new string[]{"Condotta a pelo libero","Condotta in pressione"};
        /// <summary>
        /// The two entries of _ListofTipoCondotta are matched elsewhere by substring:
        /// calc_verificaStaticaTubo looks for "pressione" and the AWWA branch looks for "libero",
        /// so renamed entries must keep those words.
        /// </summary>
        [DisplayName("Tipo di condotta")]
        [Description("Tipo di condotta")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String TipoCondotta
        {
            // The first list entry is passed to getCheckString as the default value.
            get { return getCheckString("TipoCondotta",_ListofTipoCondotta[0]); }
            // Storing the value comes first. onChangeTipoCondotta then clears Fatt1, Fatt2 and
            // VerificaPress so that old pressure results are not shown for the new pipe type.
            set { setVar("TipoCondotta",value); onChangeTipoCondotta(); }
        }
        
        /// @displayname Pressione di esercizio

        /// @category A) Caratteristiche generali

        /// @sdm_1 uSdM.mca
        /// @sdm_2 uSdM.mca
        [SdM(uSdM.mca, uSdM.mca)]
        [DisplayName("Pressione di esercizio")]
        [Description("Pressione di esercizio")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pe
        {
            // For pressure pipes calc_verificaStaticaTubo divides Pe by 10.33 before handing it to
            // CondInt; for example Pe 20.66 becomes 2.0. reload fills Pe from the linked pipe.
            get { return getVarD("Pe"); }
            set { setVar("Pe",value); }
        }

        /// @displayname Comportamento statico

        /// @category A) Caratteristiche generali
        public static string[] _ListofComportamentoStatico = new string[]{"Condotta rigida","Condotta flessibile"};
        /// <summary>
        /// The first entry, "Condotta rigida", selects the rigid method list; any other value
        /// selects the flexible list.
        /// </summary>
        [DisplayName("Comportamento statico")]
        [Description("Comportamento statico della condotta")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public String ComportamentoStatico
        {
            get { return getCheckString("ComportamentoStatico",_ListofComportamentoStatico[0]); }
            // The order of steps matters. The method list is rebuilt for the new behaviour first,
            // and then CoeffEla is reset to "-", because a coefficient computed by
            // calcolaRigidezza no longer matches a choice made by hand.
            set { setVar("ComportamentoStatico",value); onChangeComportamentoStatico();
                setVar("CoeffEla","-"); }
        }

        /// @displayname Coeff. di elasticità

        /// @category A) Caratteristiche generali
        [DisplayName("Coeff. di elasticità")]
        [Description("Coeff. di elasticità")]
        [Category(catGenerale)]
        public String CoeffEla
        {
            // CoeffEla is read-only and is written only through setVar. calcolaRigidezza stores a
            // number rounded to two decimals, the other writers store "-", and the getter reads
            // the value back as text.
            get { return getVarS("CoeffEla"); }
        }
        
        /// @displayname Metodo di calcolo

        /// @category A) Caratteristiche generali
        public static string[] _ListofMetodoCalcolo = null;
        /// <summary>
        /// _ListofMetodoCalcolo starts out null, so this getter's [0] would fail until
        /// onChangeComportamentoStatico has run; init calls it for this reason. getTipoCalcolo
        /// matches the chosen text by the substrings "SLU", "francese", "AWWA" and "Spangler".
        /// </summary>
        [DisplayName("Metodo di calcolo")]
        [Description("Metodo di calcolo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public String MetodoCalcolo
        {
            get { return getCheckString("MetodoCalcolo", _ListofMetodoCalcolo[0]); }
            set { setVar("MetodoCalcolo", value); }
        }

        /// @displayname Rigidità

        /// @category A) Caratteristiche generali
        [Description("Rigidità")]
        [Category(catGenerale)]
        [Browsable(false)]
        public double RIG
        {
            get { return getVarD("RIG"); }
        }
        
        /// @displayname Tubazione

        /// @category B) Caratteristiche della condotta
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Tubazione")]
        [Category(catCondotta)]
        public String Tubazione
        {
            // The setter stores the name first and then lets onChangeTubazione overwrite
            // thickness, diameter, modulus, unit weight and material from the chosen pipe type.
            get { return getVarS("Tubazione"); }
            set { setVar("Tubazione",value); onChangeTubazione(); }
        }

        /// @displayname Materiale

        /// @category B) Caratteristiche della condotta
        [Description("Materiale")]
        [Category(catCondotta)]
        [TypeConverter(typeof(objStringConverter))]
        public String Materiale
        {
            // The material is also the key that reload passes to CondInt.getModuloE when the pipe
            // type has no "Et" modulus.
            get { return getCheckString("Materiale", CondInt._ListofMateriali[0]); }
            set { setVar("Materiale", value); }
        }

        /// @displayname Diametro

        /// @category B) Caratteristiche della condotta

        /// @sdm_1 uSdM.mm
        /// @sdm_2 uSdM.inch
        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Diametro")]
        [Category(catCondotta)]
        public double diametro
        {
            // recalc runs the check only when diametro is above zero. The tooltip shows it in mm,
            // and draw divides it by 1000 when no 2D shape is available.
            get { return getVarD("diametro"); }
            set { setVar("diametro",value); }
        }

        /// @displayname Spessore

        /// @category B) Caratteristiche della condotta

        /// @sdm_1 uSdM.mm
        /// @sdm_2 uSdM.inch
        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Spessore")]
        [Category(catCondotta)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double spessore
        {
            // The value is copied to CondInt.tubaz_Spessore both by the check and by
            // calcolaRigidezza.
            get { return getVarD("spessore"); }
            set { setVar("spessore",value); }
        }
        
        /// @displayname Modulo elastico

        /// @category B) Caratteristiche della condotta

        /// @sdm_1 uSdM.MPa
        /// @sdm_2 uSdM.MPa
        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Modulo elastico")]
        [Category(catCondotta)]
        public double ModuloE
        {
            // A zero modulus stops both calc_verificaStaticaTubo and calcolaRigidezza before any
            // computation is run.
            get { return getVarD("ModuloE"); }
            set { setVar("ModuloE",value); }
        }
        
        /// @displayname Peso specifico

        /// @category B) Caratteristiche della condotta

        /// @sdm_1 uSdM.kN_mc
        /// @sdm_2 uSdM.kN_mc
        [SdM(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico")]
        [Description("Peso specifico della tubazione")]
        [Category(catCondotta)]
        public double psTubazione
        {
            // The value is handed to CondInt.tubaz_ps; it is filled from the pipe type's "ps"
            // parameter.
            get { return getVarD("psTubazione"); }
            set { setVar("psTubazione",value); }
        }

        /// @displayname Fattore di ritardo
        /// @category B.1) Condotta flessibile
        [Description("Fattore di ritardo\n\rper il calcolo di DY")]
        [Category(catCondFlessibile)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double De
        {
            // De, Kx, Ka and Da reach CondInt only in the two flexible branches, where De becomes
            // tubaz_fattR. getHideProperties hides them unless ComportamentoStatico contains
            // "flessibile".
            get { return getVarD("De"); }
            set { setVar("De",value); }
        }
        
        /// @displayname Coefficiente Kx
        /// @category B.1) Condotta flessibile
        [Description("Coefficiente di inflessione\n\rper il calcolo di DY")]
        [Category(catCondFlessibile)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Kx
        {
            // setDefault fills 0.10 only when the value is zero, while reload always writes 0.103.
            get { return getVarD("Kx"); }
            set { setVar("Kx",value); }
        }
        
        /// @displayname Parametro Ka
        /// @category B.1) Condotta flessibile
        [Description("Parametro Ka\n\rper il calcolo di DY")]
        [Category(catCondFlessibile)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ka
        {
            get { return getVarD("Ka"); }
            set { setVar("Ka",value); }
        }
        
        /// @displayname Parametro Da
        /// @category B.1) Condotta flessibile
        [Description("Parametro Da\n\rper il calcolo di DY")]
        [Category(catCondFlessibile)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Da
        {
            get { return getVarD("Da"); }
            set { setVar("Da",value); }
        }

        /// @displayname Fattore di forma
        /// @category B.2) Condotta flessibile (AWWA)
        [Description("Fattore di forma\n\rpressione di Buckling")]
        [Category(catCondFlessibileAWWA)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Df
        {
            // Df, FS and Pv are shown only when MetodoCalcolo contains "AWWA". Df and Pv are
            // passed to CondInt in the AWWA branch only.
            get { return getVarD("Df"); }
            set { setVar("Df",value); }
        }
        
        /// @displayname Fattore di progettazione
        /// @category B.2) Condotta flessibile (AWWA)
        [Description("Fattore di progettazione\n\rpressione di Buckling")]
        [Category(catCondFlessibileAWWA)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double FS
        {
            get { return getVarD("FS"); }
            set { setVar("FS",value); }
        }
        
        /// @displayname Depressione interna
        /// @category B.2) Condotta flessibile (AWWA)
        /// @sdm_1 uSdM.kN_mq
        /// @sdm_2 uSdM.kN_mq
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Depressione interna\n\rpressione di Buckling")]
        [Category(catCondFlessibileAWWA)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pv
        {
            // A Pv above zero turns on the q1 buckling check in the AWWA branch; at zero that
            // check reports "-" and does not affect the overall result.
            get { return getVarD("Pv"); }
            set { setVar("Pv",value); }
        }

        /// @displayname Verifica

        /// @category V) Verifica
        [Description("Verifica")]
        [Category(catVerifica)]
        public String Verifica
        {
            // The overall status string from the last recalc. It is shown in the tooltip and in
            // the list columns set by checkActionCommand.
            get { return getVarS("Verifica"); }
        }

        /// <summary>
        /// init fills this list from component.cmpTipologie when it exists; until then it stays
        /// null.
        /// </summary>
        public static string[] _ListofTerreni = null;
        /// @displayname Classificazione

        /// @category C) Caratteristiche del terreno
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Classificazione")]
        [Category(catTerreno)]
        public String Classificazione
        {
            // The setter stores the class first, then onChangeTipoTerreno overwrites ps, phi, Et
            // and descTerreno from the soil type. If no type matches, those values are left as
            // they were.
            get { return getVarS("Classificazione"); }
            set { setVar("Classificazione",value); onChangeTipoTerreno(); }
        }
        
        /// @displayname Descrizione

        /// @category C) Caratteristiche del terreno
        [DisplayName("Descrizione")]
        [Description("Terreno")]
        [Category(catTerreno)]
        public String descTerreno
        {
            get { return getVarS("descTerreno"); }
            set { setVar("descTerreno",value); }
        }

        /// @displayname Costipamento

        /// @category C) Caratteristiche del terreno
        [Description("Costipamento del terreno")]
        [Category(catTerreno)]
        [TypeConverter(typeof(objStringConverter))]
        public String Costipamento
        {
            // Besides the dropdown, this class only copies this value in copyFrom and draws it as
            // a block attribute; it is not passed to CondInt here.
            get { return getCheckString("Costipamento", CondInt._ListofCostipamento[0]); }
            set { setVar("Costipamento",value); }
        }
        
        /// @displayname Modulo elastico

        /// @category C) Caratteristiche del terreno

        /// @sdm_1 uSdM.MPa
        /// @sdm_2 uSdM.MPa
        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Modulo elastico")]
        [Description("Modulo elastico")]
        [Category(catTerreno)]
        public double Et
        {
            // A zero soil modulus stops calc_verificaStaticaTubo and calcolaRigidezza with a
            // status message.
            get { return getVarD("Et"); }
            set { setVar("Et",value); }
        }
        
        /// @displayname Angolo di attrito

        /// @category C) Caratteristiche del terreno
        [DisplayName("Angolo di attrito")]
        [Description("Angolo di attrito")]
        [Category(catTerreno)]
        public double phi
        {
            get { return getVarD("phi"); }
            set { setVar("phi",value); }
        }
        
        /// @displayname Peso specifico

        /// @category C) Caratteristiche del terreno

        /// @sdm_1 uSdM.kN_mc
        /// @sdm_2 uSdM.kN_mc
        [SdM(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico")]
        [Description("Peso specifico")]
        [Category(catTerreno)]
        public double ps
        {
            get { return getVarD("ps"); }
            set { setVar("ps",value); }
        }
        
        /// @displayname Ricoprimento

        /// @category D) Caratteristiche di posa

        /// @sdm_1 uSdM.m
        /// @sdm_2 uSdM.ft
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Ricoprimento")]
        [Description("Ricoprimento terreno")]
        [Category(catPosa)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hr
        {
            // reload takes this value from the element's minimum cover or from the z of the linked
            // vertex. draw treats it as the full height from the top of the pipe to the ground
            // line, pavement included.
            get { return getVarD("Hr"); }
            set { setVar("Hr",value); }
        }
        
        /// @displayname Larghezza fondo

        /// @category D) Caratteristiche di posa

        /// @sdm_1 uSdM.m
        /// @sdm_2 uSdM.ft
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza fondo")]
        [Description("Larghezza del fondo trincea")]
        [Category(catPosa)]
        public double Bo
        {
            // reload and draw both overwrite this value from the trench section's "Bo" divided by
            // 100; for example 80 becomes 0.8.
            get { return getVarD("Bo"); }
            set { setVar("Bo",value); }
        }
        
        /// @displayname Inclinazione

        /// @category D) Caratteristiche di posa
        [DisplayName("Inclinazione")]
        [Description("Inclinazione trincea (tangente angolo sulla verticale) [m/m]")]
        [Category(catPosa)]
        public double beta
        {
            // draw turns beta into a horizontal offset per unit of height with
            // Math.Tan(beta·π/180); for example beta 10 gives about 0.176.
            get { return getVarD("beta"); }
            set { setVar("beta",value); }
        }
        
        /// @displayname Coefficiente di posa

        /// @category D) Caratteristiche di posa
        [DisplayName("Coefficiente di posa")]
        [Description("Coefficiente di posa (condotta rigida)")]
        [Category(catPosa)]
        public double K
        {
            // reload always sets this coefficient to 1.00; the check hands it to
            // CondInt.posa_Coeff_K.
            get { return getVarD("K"); }
            set { setVar("K",value); }
        }
        
        /// @displayname Altezza falda

        /// @category D) Caratteristiche di posa

        /// @sdm_1 uSdM.m
        /// @sdm_2 uSdM.ft
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza falda")]
        [Description("Altezza della falda sulla generatrice del tubo\r\nHw=0 falda assente")]
        [Category(catPosa)]
        public double Hw
        {
            // Any positive value sets CondInt.posa_Falda and stores "presente" in Falda. In draw a
            // nonzero value adds a dashed line Hw below the ground line.
            get { return getVarD("Hw"); }
            set { setVar("Hw",value); }
        }
        
        /// @displayname Ampiezza di appoggio

        /// @category D) Caratteristiche di posa
        [DisplayName("Ampiezza di appoggio")]
        [Description("Ampiezza di appoggio 2alfa")]
        [Category(catPosa)]
        [TypeConverter(typeof(objStringConverter))]
        public String AmpiezzaAppoggio
        {
            // calc_verificaStaticaTubo turns this text into CondInt.posa_a by testing for "180",
            // then "120", then "90". Text that contains none of these leaves posa_a at the value
            // CondInt already holds.
            get { return getCheckString("AmpiezzaAppoggio", CondInt._ListofAmpiezzaAppoggio[0]); }
            set { setVar("AmpiezzaAppoggio",value); }
        }

        /// @displayname Fattore dinamico

        /// @category E) Caratteristiche dei sovraccarichi mobili
        [DisplayName("Fattore dinamico")]
        [Description("Fattore dinamico")]
        [Category(catSovrMobili)]
        [TypeConverter(typeof(objStringConverter))]
        public String FattoreDinamico
        {
            // calc passes the list index of this value, as returned by ExtStrings.indexOf, minus
            // one to CondInt.carichi_Fd.
            get { return getCheckString("FattoreDinamico", CondInt._ListofFattoreDinamico[0]); }
            set { setVar("FattoreDinamico",value); }
        }

        /// @displayname Calcola carico convoglio

        /// @category E.1) Sovraccarichi concentrati
        [DisplayName("Calcola carico convoglio")]
        [Description("Seleziona per attivare il calcolo del carico per convoglio")]
        [Category(catSovrConc)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public Boolean calcSovrConc
        {
            // Turning this on or off makes recalc (name "calcSovrConc") reset the convoy,
            // QmaxRuota and Qc. It also decides whether calc computes Qc and whether the convoy
            // fields are shown.
            get { return getVarB("calcSovrConc"); }
            set { setVar("calcSovrConc",value); }
        }

        /// @displayname Tipo di convoglio

        /// @category E.1) Sovraccarichi concentrati
        [DisplayName("Tipo di convoglio")]
        [Description("Tipo di convoglio")]
        [Category(catSovrConc)]
        [TypeConverter(typeof(objStringConverter))]
        public String TipoConvoglio
        {
            // Choosing a convoy sets QmaxRuota from a fixed table and then recomputes Qc. Because
            // calc reads QmaxRuota, the table has to be applied before that call.
            get { return getCheckString("TipoConvoglio", CondInt._ListofTipoConvoglio[0]); }
            set { 
                setVar("TipoConvoglio",value); 
                
                // This test stands apart from the else-if chain below. "(non assegnato)" therefore
                // gets QmaxRuota 0 here and matches nothing in the chain.
                if (value.Equals("(non assegnato)"))
                {
                    QmaxRuota = 0;
                }
                // Example of the mapping: "HT 38" gives 62.5, and both "convoglio qualsiasi"
                // entries give 0. A name not listed leaves QmaxRuota unchanged.
                if (value.Equals("LT 3"))
                {
                    QmaxRuota = 5.0;
                }
                else if (value.Equals("LT 6"))
                {
                    QmaxRuota = 10;
                }
                else if (value.Equals("LT 12"))
                {
                    QmaxRuota = 20;
                }
                else if (value.Equals("HT 26"))
                {
                    QmaxRuota = 35;
                }
                else if (value.Equals("HT 30"))
                {
                    QmaxRuota = 50;
                }
                else if (value.Equals("HT 38"))
                {
                    QmaxRuota = 62.5;
                }
                else if (value.Equals("HT 45"))
                {
                    QmaxRuota = 75;
                }
                else if (value.Equals("HT 60"))
                {
                    QmaxRuota = 100;
                }
                else if (value.Equals("convoglio qualsiasi a 2 assi"))
                {
                    QmaxRuota = 0;
                }
                else if (value.Equals("convoglio qualsiasi a 3 assi"))
                {
                    QmaxRuota = 0;
                };

                // calc receives the stored Qc. It returns a new value only when calcSovrConc is
                // set; otherwise it returns the stored value unchanged.
                setVar("Qc", calc(this,"Qc",getVarD("Qc")));

                // This comes after the recomputation, so an unassigned convoy ends with Qc 0
                // whatever calc returned.
                if (value.Equals("(non assegnato)"))
                {
                    Qc = 0;
                }
            }
        }
        
        /// @displayname Qmax ruota

        /// @category E.1) Sovraccarichi concentrati

        /// @sdm_1 uSdM.kN_m
        /// @sdm_2 uSdM.kN_m
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Qmax ruota")]
        [Description("Qmax ruota nel caso di convogli qualsiasi a 2/3 assi")]
        [Category(catSovrConc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QmaxRuota
        {
            // The value is written by the TipoConvoglio setter and by recalc, and is passed as
            // CondInt.carichi_QmaxRuota.
            get { return getVarD("QmaxRuota"); }
            set { setVar("QmaxRuota",value); }
        }

        /// @displayname Qc

        /// @category E.1) Sovraccarichi concentrati

        /// @sdm_1 uSdM.kN_m
        /// @sdm_2 uSdM.kN_m
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Description("Sovraccarico mobile concentrato sulla tubazione")]
        [Category(catSovrConc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qc
        {
            // The Spangler branch writes this value back from CondInt.carichi_Qc when calcSovrConc
            // is set, so a manual value can be replaced by a run. draw adds a load block when it
            // is positive.
            get { return getVarD("Qc"); }
            set { setVar("Qc",value); }
        }
        
        /// @displayname Sovraccarico verticale

        /// @category E.2) Sovraccarichi distribuiti

        /// @sdm_1 uSdM.kN_mq
        /// @sdm_2 uSdM.kN_mq
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Sovraccarico verticale")]
        [Description("Sovraccarico verticale mobile distribuito")]
        [Category(catSovrDistr)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qvd
        {
            // This is one of the inputs of calc for "Qd". draw adds a distributed-load block when
            // it is positive.
            get { return getVarD("Qvd"); }
            set { setVar("Qvd",value); }
        }
        
        /// @displayname Larghezza impronta

        /// @category E.2) Sovraccarichi distribuiti

        /// @sdm_1 uSdM.m
        /// @sdm_2 uSdM.m
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza impronta")]
        [Description("Larghezza dell'area di impronta")]
        [Category(catSovrDistr)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ai
        {
            // Footprint width and length are passed, together with Qvd, Hr and diametro, to
            // CondInt.CalcolaQd when calc is asked for "Qd".
            get { return getVarD("Ai"); }
            set { setVar("Ai",value); }
        }
        
        /// @displayname Lunghezza impronta

        /// @category E.2) Sovraccarichi distribuiti

        /// @sdm_1 uSdM.m
        /// @sdm_2 uSdM.m
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza impronta")]
        [Description("Lunghezza dell'area di impronta")]
        [Category(catSovrDistr)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Li
        {
            get { return getVarD("Li"); }
            set { setVar("Li",value); }
        }
        
        /// @displayname Sovraccarico

        /// @category E.2) Sovraccarichi distribuiti
        /// @sdm_1 uSdM.kN_m
        /// @sdm_2 uSdM.kN_m
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Sovraccarico")]
        [Description("Sovraccarico mobile distribuito sulla tubazione")]
        [Category(catSovrDistr)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qd
        {
            // calc answers for the name "Qd" with CondInt.CalcolaQd, using cover, diameter, Qvd,
            // Ai and Li. The computed result goes to CondInt.carichi_Qd during the check.
            get { return getVarD("Qd"); }
            set { setVar("Qd",value); }
        }

        /// @displayname Qt

        /// @sdm_1 uSdM.kN_m
        /// @sdm_2 uSdM.kN_m
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Browsable(false)]
        [Description("Carico esterno totale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qt
        {
            // All four branches write Qt from CondInt.Qt.
            get { return getVarD("Qt"); }
            set { setVar("Qt",value); }
        }
       
        /// @displayname mu
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double mu
        {
            // The hidden properties from here on are results written by calc_verificaStaticaTubo.
            // Each keeps its last stored value until a branch writes it again, so a value from an
            // earlier method can remain.
            get { return getVarD("mu"); }
        }
        
        /// @displayname muPress
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double muPress
        {
            // muPress, sigmaPress and epsPress are written only by the AWWA branch, and they are
            // set to 0 for free-surface pipes.
            get { return getVarD("muPress"); }
        }
        
        /// @displayname sigmaPress
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double sigmaPress
        {
            get { return getVarD("sigmaPress"); }
        }
        
        /// @displayname epsPress
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double epsPress
        {
            get { return getVarD("epsPress"); }
        }

        /// @displayname Qst
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qst
        {
            get { return getVarD("Qst"); }
        }
        
        /// @displayname Qver
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qver
        {
            get { return getVarD("Qver"); }
        }

        /// @displayname Q
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        
        /// @displayname Pa
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pa
        {
            get { return getVarD("Pa"); }
        }
        
        /// @displayname Qw
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qw
        {
            get { return getVarD("Qw"); }
        }
        
        /// @displayname Gc
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gc
        {
            get { return getVarD("Gc"); }
        }
        
        /// @displayname pw
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pw
        {
            get { return getVarD("pw"); }
        }
        
        /// @displayname Gw
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gw
        {
            get { return getVarD("Gw"); }
        }
        
        /// @displayname Fatt1
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fatt1
        {
            // Fatt1 and Fatt2 are written by the two rigid branches when the pipe is under
            // pressure, and they are set to 0 by onChangeTipoCondotta.
            get { return getVarD("Fatt1"); }
        }
        
        /// @displayname Fatt2
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fatt2
        {
            get { return getVarD("Fatt2"); }
        }
        
        /// @displayname TipoTrincea
        [Browsable(false)]
        public String TipoTrincea
        {
            // This holds "trincea larga" when CondInt.tipotrincea is 0, and "trincea stretta" for
            // any other value.
            get { return getVarS("TipoTrincea"); }
        }
        
        /// @displayname Falda
        [Browsable(false)]
        public String Falda
        {
            get { return getVarS("Falda"); }
        }
        
        /// @displayname VerificaSL
        [Browsable(false)]
        public String VerificaSL
        {
            // The SLU result is written only by the TipoCalcolo 1 branch.
            get { return getVarS("VerificaSL"); }
        }
        
        /// @displayname VerificaPress
        [Browsable(false)]
        public String VerificaPress
        {
            get { return getVarS("VerificaPress"); }
        }
        
        /// @displayname VerificaFless
        [Browsable(false)]
        public String VerificaFless
        {
            // VerificaFless is written by the AWWA and Spangler branches. VerificaFless1 to
            // VerificaFless3 come only from Spangler's three per-index flags.
            get { return getVarS("VerificaFless"); }
        }
        
        /// @displayname VerificaFless1
        [Browsable(false)]
        public String VerificaFless1
        {
            get { return getVarS("VerificaFless1"); }
        }
        
        /// @displayname VerificaFless2
        [Browsable(false)]
        public String VerificaFless2
        {
            get { return getVarS("VerificaFless2"); }
        }
        
        /// @displayname VerificaFless3
        [Browsable(false)]
        public String VerificaFless3
        {
            get { return getVarS("VerificaFless3"); }
        }
        
        /// @displayname VerificaDY
        [Browsable(false)]
        public String VerificaDY
        {
            // The AWWA branch fills this from bVerifica and the Spangler branch from bVerificaDY.
            get { return getVarS("VerificaDY"); }
        }
        
        /// @displayname VerificaBuck_q1
        [Browsable(false)]
        public String VerificaBuck_q1
        {
            // The q1 check result holds "-" when Pv is not positive, and q2 holds "-" when
            // CondInt.Wl is not positive.
            get { return getVarS("VerificaBuck_q1"); }
        }
        
        /// @displayname VerificaBuck_q2
        [Browsable(false)]
        public String VerificaBuck_q2
        {
            get { return getVarS("VerificaBuck_q2"); }
        }
        
        /// @displayname MM
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double MM
        {
            get { return getVarD("MM"); }
        }
        
        /// @displayname SigmaM
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SigmaM
        {
            get { return getVarD("SigmaM"); }
        }
        
        /// @displayname DefM
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double DefM
        {
            // The Decimal(4) attribute applies to this rigid result, DefM, which is copied from
            // CondInt.epsM.
            get { return getVarD("DefM"); }
        }
        
        /// @displayname muM
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double muM
        {
            get { return getVarD("muM"); }
        }
        
        /// @displayname DY
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DY
        {
            // DY and DY_D are written by the AWWA branch, while the Spangler branch writes the
            // same CondInt values into Dx and Dx_D instead.
            get { return getVarD("DY"); }
        }
        
        /// @displayname DY_D
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DY_D
        {
            // DY_D is copied from CondInt.DY_D by the AWWA branch.
            get { return getVarD("DY_D"); }
        }
        
        /// @displayname qa
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qa
        {
            get { return getVarD("qa"); }
        }
        
        /// @displayname q1
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double q1
        {
            get { return getVarD("q1"); }
        }
        
        /// @displayname q2
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double q2
        {
            get { return getVarD("q2"); }
        }
        
        /// @displayname SigmaF
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SigmaF
        {
            get { return getVarD("SigmaF"); }
        }
        
        /// @displayname DefF
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DefF
        {
            get { return getVarD("DefF"); }
        }

        /// @displayname H0
        [Browsable(false)]
        [Category(catVerifica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H0
        {
            // H0 and Ht are written only by the Spangler branch.
            get { return getVarD("H0"); }
        }
        
        /// @displayname Ht
        [Browsable(false)]
        [Category(catVerifica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht
        {
            get { return getVarD("Ht"); }
        }
        
        /// @displayname N0
        [Browsable(false)]
        [Category(catVerifica)]
        public String N0
        {
            // N0 to N2 and M0 to M2 each hold seven numbers formatted "0.##" and joined by ";",
            // one string per index 0 to 2 of CondInt's arrays; for example "12.5;3;0;9.5;0;0;0".
            get { return getVarS("N0"); }
        }
        
        /// @displayname N1
        [Browsable(false)]
        [Category(catVerifica)]
        public String N1
        {
            get { return getVarS("N1"); }
        }
        
        /// @displayname N2
        [Browsable(false)]
        [Category(catVerifica)]
        public String N2
        {
            get { return getVarS("N2"); }
        }
        
        /// @displayname M0
        [Browsable(false)]
        [Category(catVerifica)]
        public String M0
        {
            get { return getVarS("M0"); }
        }
        
        /// @displayname M1
        [Browsable(false)]
        [Category(catVerifica)]
        public String M1
        {
            get { return getVarS("M1"); }
        }
        
        /// @displayname M2
        [Browsable(false)]
        [Category(catVerifica)]
        public String M2
        {
            get { return getVarS("M2"); }
        }
        
        /// @displayname sigma0
        [Browsable(false)]
        [Category(catVerifica)]
        public String sigma0
        {
            // sigma0 to sigma2 hold two "0.##" values each, from sigmae and then sigmai.
            get { return getVarS("sigma0"); }
        }
        
        /// @displayname sigma1
        [Browsable(false)]
        [Category(catVerifica)]
        public String sigma1
        {
            get { return getVarS("sigma1"); }
        }
        
        /// @displayname sigma2
        [Browsable(false)]
        [Category(catVerifica)]
        public String sigma2
        {
            get { return getVarS("sigma2"); }
        }
        
        /// @displayname Dx
        [Browsable(false)]
        [Category(catVerifica)]
        public String Dx
        {
            // The Spangler branch stores a number here through setVar; the getter reads it back as
            // text.
            get { return getVarS("Dx"); }
        }
        
        /// @displayname Dx_D
        [Browsable(false)]
        [Category(catVerifica)]
        public String Dx_D
        {
            get { return getVarS("Dx_D"); }
        }

        /// <summary>
        /// The constructors differ in index and in whether init runs; only the third one, with
        /// bInit true, calls init.
        /// </summary>
        public csiVerificaStaticaTubo(csiComponent component)
            : base(component, 0)
        { }

        public csiVerificaStaticaTubo(csiComponent component, int index)
            : base(component, index)
        { }

        public csiVerificaStaticaTubo(csiComponent component, int index, bool bInit)
            : base(component, index)
        { if (bInit) init(); }

        /// <summary>
        /// base.init runs first, then the soil list is filled, then the method list is built. The
        /// method list has to exist before CoeffEla and any later reads of MetodoCalcolo.
        /// </summary>
        public override void init()
        {
            base.init();

            if (component.cmpTipologie != null)
            {
                _ListofTerreni = component.cmpTipologie.fillStringList(_ListofTerreni, 262, "Nome", "Categoria", "Terreni", false);
            }

            // Without this call _ListofMetodoCalcolo could still be null, and the MetodoCalcolo
            // getter would fail on [0].
            onChangeComportamentoStatico();

            // An empty coefficient is shown as "-", the same marker the ComportamentoStatico
            // setter uses.
            if (CoeffEla.Equals("")) setVar("CoeffEla","-");

        }

        /// <summary>
        /// The object copies the component's default object of the same type and then replaces the
        /// copied name with a fresh one. copyFrom also copies Nome, so the name has to be set after
        /// it.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            // copio i dati da comando predefinito
            copyFrom(component.getObject(csiType()));

            Nome = component.getNextName(csiType(), "VER");

            // Only zero values are filled; for example a default object with De 0 gets 1.50, while
            // one with De 2.0 keeps it.
            if (De == 0) De = 1.50;
            if (Kx == 0) Kx = 0.10;
            if (Ka == 0) Ka = 0.75;
            if (Df == 0) Df = 3.80;
            if (FS == 0) FS = 2.50;

        }

        /// <summary>
        /// This builds the component's default object (looked up by the same number that csiType
        /// returns) and registers it with setDefaultObject. Nothing happens when no such object
        /// exists.
        /// </summary>
        public static void setDefault(csiComponent component)
        {
            csiVerificaStaticaTubo data = (csiVerificaStaticaTubo)component.getObject(3124);
            if (!object.Equals(data, null))
            {
                data.createDataRow(false);
                data.init();

                data.setDefault();

                // These fixed starting values overwrite whatever setDefault copied.
                data.Materiale = "acciaio";
                data.diametro = 500;
                data.spessore = 5;
                data.ModuloE = 210000;
                data.De = 1.50;
                data.Kx = 0.10;
                data.Ka = 0.75;
                data.Df = 3.80;
                data.FS = 2.50;

                component.setDefaultObject(data);
            }
        }

        /// <summary>
        /// This creates one check for one vertex of an element. Name and Link get ".vertex"
        /// appended; for example a link "X.7" and vertex 3 give "X.7.3", for which getObject
        /// resolves "X.7" and getVertice returns 3.
        /// </summary>
        public static csiVerificaStaticaTubo add(csiComponent component, csiEMTIInterrato elem, int vertex)
        {
            csiVerificaStaticaTubo data = new csiVerificaStaticaTubo(component);
            data.createDataRow();
            data.setDefault();
            data.Nome = elem.Nome + "." + vertex.ToString();
            data.Link = elem.getLink() + "." + vertex.ToString();
            component.addNewObject(data);

            return data;
        }

        public override String objectName()
        { return "VerificaStaticaTubo"; }

        /// <summary>
        /// This type number is also the key used by static setDefault, getCommands and the Salva
        /// lookup.
        /// </summary>
        public override int csiType()
        { return 3124; }
        
        public override int getIcon(int mode)
        { return 1119; }

        /// <summary>
        /// On insert a duplicate name is reported first; the empty-name message comes only from the
        /// else branch. Both checks pass only when the name is unique (on insert) and not empty.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            // inserimento: controllo univocità del nome
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Verifica già presente. Modificare il nome");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Each hidden group matches a property that carries Refresh: MetodoCalcolo for the AWWA
        /// fields, ComportamentoStatico for the flexible factors, and calcSovrConc for the convoy
        /// fields. Changing one of them refreshes the grid, and this list is then evaluated again.
        /// </summary>
        public override String[] getHideProperties()
        {
            List<string> hide = new List<string>();

            if (!MetodoCalcolo.Contains("AWWA"))
            {
                hide.Add("Df");
                hide.Add("FS");
                hide.Add("Pv");
            }

            if (!ComportamentoStatico.Contains("flessibile"))
            {
                hide.Add("De");
                hide.Add("Kx");
                hide.Add("Ka");
                hide.Add("Da");
            }

            if (!calcSovrConc)
            {
                hide.Add("TipoConvoglio");
                hide.Add("QmaxRuota");
            }

            return hide.ToArray();
        }

        /// <summary>
        /// The explicit cast throws if the source is of another type. Setters with side effects run
        /// before the plain copies, so the copied values win over what those setters pull in.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // cast dell'oggetto di partenza
            csiVerificaStaticaTubo src = (csiVerificaStaticaTubo)csiObj;

            Link = src.Link;
            Nome = src.Nome;
            TipoCondotta = src.TipoCondotta;
            Pe = src.Pe;
            // The ComportamentoStatico setter rebuilds the method list and resets CoeffEla to "-".
            // For that reason CoeffEla is copied with setVar afterwards, and MetodoCalcolo is set
            // after the list has been rebuilt.
            ComportamentoStatico = src.ComportamentoStatico;
            setVar("CoeffEla",src.CoeffEla);
            MetodoCalcolo = src.MetodoCalcolo;

            // Setting Tubazione overwrites diameter, thickness, modulus, unit weight and material
            // from the pipe type, and the lines below then restore the source's values.
            Tubazione = src.Tubazione;
            Materiale = src.Materiale;
            diametro = src.diametro;
            spessore = src.spessore;
            ModuloE = src.ModuloE;
            psTubazione = src.psTubazione;

            // The Classificazione setter fills the soil values from the soil type, and the
            // explicit copies that follow replace them with the source's values.
            Classificazione = src.Classificazione;
            descTerreno = src.descTerreno;
            Costipamento = src.Costipamento;
            Et = src.Et;
            phi = src.phi;
            ps = src.ps;

            Hr = src.Hr;
            Bo = src.Bo;
            beta = src.beta;
            K = src.K;
            Hw = src.Hw;
            AmpiezzaAppoggio = src.AmpiezzaAppoggio;

            De = src.De;
            Kx = src.Kx;
            Ka = src.Ka;
            Da = src.Da;

            Df = src.Df;
            FS = src.FS;
            Pv = src.Pv;

            FattoreDinamico = src.FattoreDinamico;
            // setVar skips the TipoConvoglio setter, so the convoy table and the Qc recalculation
            // do not run. QmaxRuota and Qc are then copied as they are.
            setVar("TipoConvoglio",src.TipoConvoglio);
            QmaxRuota = src.QmaxRuota;
            Qc = src.Qc;
            Qvd = src.Qvd;
            Ai = src.Ai;
            Li = src.Li;
            Qd = src.Qd;

            // Verifica has no setter, so the status is copied with setVar. The other result
            // variables are not copied here.
            setVar("Verifica",src.Verifica);
        }

        /// <summary>
        /// The incoming mode is replaced by getTipoCalcolo, which is 1 to 4 or -1, and the result
        /// is recomputed before the template file name is requested.
        /// </summary>
        public override String getDataEditTemplate(int mode)
        {
            // imposto lo stato del comportamento statico per l'editor a partire dal numero
            component.setCurrentObject(5004, 1);
            mode = getTipoCalcolo();
            // "@print" matches none of recalc's special names, so this reloads only when the name
            // is empty and then runs the normal check.
            recalc("@print");
            return component.getDataEditTemplateFilename(this, mode);
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Example: name "T1", diametro 500 and Hr 1.2 give lines for the name, "500 mm" (0
            // decimals) and a 2-decimal cover, followed by the status when Verifica is not empty.
            string tooltip = "Verifica " + Nome + "\r\n";
            tooltip += "Diametro: " + ExtConvert.ToString(diametro, 0) + " mm\r\n";
            tooltip += "Ricoprimento: " + ExtConvert.ToString(Hr, 2) + " m\r\n";
            if (Verifica != "") tooltip += Verifica + "\r\n";

            return tooltip;
        }
        
        public override object getDefaultClass(string tipo)
        {
            // Only "Terreno" has its own default class here; every other type goes to the base
            // class.
            if (tipo.Equals("Terreno"))
            {
                return "Territorio.terreni";
            }
            return base.getDefaultClass(tipo);
        }

        public override int getArchivioMode(string key)
        {
            // Keys beginning with "Terreno" use the component's dbmTipologie archive, and every
            // other key gets 0.
            if (key.StartsWith("Terreno"))
                return component.dbmTipologie;
            return 0;
        }

        public override csiTipologia getTipologia()
        {
            // The pipe type comes from the linked element; it is null when Link does not resolve
            // to one.
            csiEMTIInterrato emti = getObject();
            if (emti != null) return emti.getTipologia();
            return null;
        }
        
        public override string find(object sender, string varname, string value)
        {
            // This opens a list of types whose Categoria starts with "Materiali.Tubazioni." and
            // returns the chosen type's name, or "" when nothing is chosen.
            if (varname.StartsWith("Tubazione"))
            {
				csiTipologia tipologia = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"),this, "Seleziona da lista Tipologie", 208, "Categoria Like 'Materiali.Tubazioni.%'", true, component.getCmpArchivio("tipologie"),false);
                if (!Object.Equals(tipologia, null)) return tipologia.Nome;
                return "";
            }
			
            else if (varname.StartsWith("Terreno") || varname.StartsWith("Classificazione"))
            {
                // Soil classes are picked from the base types with Categoria 'Terreni'. A
                // cancelled choice also returns "".
                csiTipo selected = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Terreni'", true);
                if (selected != null) return selected.getVarS("Nome");
                return "";
            }

            // Any other variable name keeps the value passed in.
            return value;
        }
        
        /// <summary>
        /// Commands are keyed by title, and ExecuteAction rebuilds this dictionary to turn an
        /// action number back into a title. Dictionary.Add throws if the base class already holds
        /// one of these titles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // A null result from the base class is replaced by an empty dictionary, so the
            // Count-based numbering starts from zero.
            if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac_proprieta = new csiActionCommand(component, this);
            ac_proprieta.cmd = 6;
            ac_proprieta.ot_type = this.csiType();
            ac_proprieta.objID = this.ID;
            ac_proprieta.title = "Proprietà";
            ac_proprieta.icon = 14;
            ac_proprieta.bCADView = true;
            ac_proprieta.bDataListView = true;
            commands.Add(ac_proprieta.title, ac_proprieta);

            csiActionCommand ac_aggiorna = new csiActionCommand(component, this);
            ac_aggiorna.cmd = 17;
            ac_aggiorna.cmd_cad = 6; // proprietà
            ac_aggiorna.ot_type = this.csiType();
            ac_aggiorna.objID = this.ID;
            ac_aggiorna.title = "Aggiorna";
            ac_aggiorna.icon = 1087;
            ac_aggiorna.bCADView = true;
            ac_aggiorna.bDataEditView = true;
            ac_aggiorna.bGISView = true;
            ac_aggiorna.drawmode = 1; //disegno oggetto
            commands.Add(ac_aggiorna.title, ac_aggiorna);

            csiActionCommand ac_reset = new csiActionCommand(component, this);
            ac_reset.bSend2obj = true;
            // Reset, the static-behaviour command and Salva are numbered by Count + 1, so their
            // numbers depend on what was added before. If the base adds nothing, Reset is 3 and
            // the behaviour command is 5 with Disegna or 4 without it.
            ac_reset.cmd = commands.Count + 1;
            ac_reset.bRefreshView = false;
            ac_reset.bDataEditView = true;
            ac_reset.icon = 1079;
            ac_reset.ot_type = this.csiType();
            ac_reset.objID = this.ID;
            ac_reset.title = "Reset";
            commands.Add(ac_reset.title, ac_reset);

            if (!csiConfig.getValue("View2D.Disable", false))
            {
                csiActionCommand ac_draw = new csiActionCommand(component, this);
                ac_draw.cmd = 5;
                ac_draw.ot_type = this.csiType();
                ac_draw.objID = this.ID;
                ac_draw.title = "Disegna";
                ac_draw.icon = 1058;
                ac_draw.bDataEditView = true;
                ac_draw.bDataListView = true;
                ac_draw.drawmode = 2; //disegna
                commands.Add(ac_draw.title, ac_draw);
            }

            csiActionCommand ac_comp = new csiActionCommand(component, this);
            ac_comp.bSend2obj = true;
            ac_comp.cmd = commands.Count + 1;
            ac_comp.bRefreshView = false;
            ac_comp.bDataEditView = true;
            ac_comp.icon = 1055;
            ac_comp.ot_type=this.csiType();
            ac_comp.objID=this.ID;
            ac_comp.title="Calcolo comportamento statico";
            commands.Add(ac_comp.title, ac_comp);

            // "Salva verifica" is offered only outside the "Library" driver and only when index is
            // 1; ExecuteAction matches it by the prefix "Salva".
            if (!component.getDriverName().Equals("Library") && index == 1)
			{
            // COMANDO INSERISCI
            csiActionCommand ac_salva = new csiActionCommand(component, this);
            ac_salva.bSend2obj = true;
            ac_salva.cmd = commands.Count + 1;
            ac_salva.bRefreshView = false;
            ac_salva.bDataEditView = true;
            ac_salva.icon = 2;
            ac_salva.ot_type = this.csiType();
            ac_salva.objID = this.ID;
            ac_salva.title = "Salva verifica";
            commands.Add(ac_salva.title, ac_salva);
            }

            // comandi di sistema

            csiActionCommand ac_opzioni = new csiActionCommand(component, this);
            // Opzioni targets object 1 of type 5004 instead of this object. That is the same pair
            // getDataEditTemplate makes current.
            ac_opzioni.cmd = 6;
            ac_opzioni.bDataEditView = true;
            ac_opzioni.icon = 1037;
            ac_opzioni.ot_type = 5004;
            ac_opzioni.objID = 1;
            ac_opzioni.title = "Opzioni";
            commands.Add(ac_opzioni.title, ac_opzioni);

            return commands;
        }
        
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only for cmd 1 in mode 0 are the list columns set to name, pipe type, material,
            // diameter, cover and status.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;TipoCondotta;Materiale;diametro;Hr;Verifica";
            }

            return ac;
        }
        
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a title through the dictionary that
            // getCommands has just rebuilt.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Reset"))
            {
                // Clearing the name makes recalc reload every input from the linked element, so
                // Reset reloads from the network. With an empty Link nothing is reloaded, and the
                // check is then skipped.
                Nome = "";
                recalc("@reset");
                return true;
            }
            else if (key.StartsWith("Salva"))
            {
                // The search is by name. If none is found, or the match has ID 1, a new object is
                // created. It is initialised and defaulted, and then copyFrom overwrites the fresh
                // name that setDefault assigned with this object's name.
                csiVerificaStaticaTubo data = (csiVerificaStaticaTubo)component.getObject(csiType(), "Nome", Nome);
                if (Object.Equals(data, null) || data.ID == 1)
                {
                    data = new csiVerificaStaticaTubo(component,0,true);
                    data.createDataRow();
                    data.setDefault();
                    data.copyFrom(this);
                    component.addNewObject(data);
                }
                else
                {
                    // An existing saved check with the same name is overwritten in place.
                    data.copyFrom(this);
                }
                return true;
            }
            else if (key.Equals("Calcolo comportamento statico"))
            {
                // This computes whether the pipe is rigid or flexible and the elasticity
                // coefficient, without running the check.
                calcolaRigidezza();
                return true;
            }
                
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// The method list is static, so it is shared by all instances; the last instance that
        /// calls this decides what the dropdown offers. "Condotta rigida" gives the SLU and French
        /// methods, and anything else gives AWWA and Spangler.
        /// </summary>
        public void onChangeComportamentoStatico()
        {
            if (ComportamentoStatico.Equals(_ListofComportamentoStatico[0]))
            {
                _ListofMetodoCalcolo = new string[]{ 
                    "Criterio di rottura SLU", 
                    "Normativa francese" };
            }
            else
            {
                _ListofMetodoCalcolo = new string[]{ 
                    "Normativa ANSI-AWWA", 
                    "Metodo di Spangler" };
            }
            // When ExtStrings.indexOf returns 0 for the current method in the new list, the method
            // is reset to the list's first entry. This keeps MetodoCalcolo consistent with
            // getTipoCalcolo after a switch.
            if (ExtStrings.indexOf(MetodoCalcolo, _ListofMetodoCalcolo)==0)
                MetodoCalcolo = _ListofMetodoCalcolo[0];
        }
        
        public void onChangeTubazione()
        {
            // An unknown pipe type changes nothing. A type without Forma2D keeps the current
            // diameter and thickness but still sets modulus, unit weight and material.
            csiTipologia tubo = component.getTipologia(Tubazione, true);
            if (!Object.Equals(tubo, null))
            {
                if (tubo.Forma2D != null)
                {
                    spessore = tubo.Forma2D.getSpessore(uSdM_L.mm);
                    diametro = tubo.Forma2D.getDiametro(uSdM_L.mm);
                }
                ModuloE = tubo.getParameter("Et");
                psTubazione = tubo.getParameter("ps");
                Materiale = tubo.getParameterS("Materiale");
            }
        }
        
        public void onChangeTipoTerreno()
        {
            // The type is looked up by the soil class under "Terreni"; if it is not found, the
            // current soil values stay.
            csiTipo terr = component.getTipo("Terreni", Classificazione);
            if (!Object.Equals(terr, null))
            {
                ps = terr.getParameter("ps");
                phi = terr.getParameter("phi");
                Et = terr.getParameter("Et");
                descTerreno = terr.Descrizione;
            }
        }

        public void onChangeTipoCondotta()
        {
            // reset verifica pressione
            setVar("Fatt1",0.0);
            setVar("Fatt2",0.0);
            setVar("VerificaPress","-");
        }

        /// <summary>
        /// This refills the inputs from the linked element: name, pipe, cover, groundwater, pipe
        /// kind and pressure, modulus, soil at the start point or at the vertex, trench geometry,
        /// and fixed factors. With no resolved element nothing changes.
        /// </summary>
        public void reload()
        {

            csiEMTIInterrato emti = getObject();

            if (emti != null)
            {
                Nome = emti.Nome;

                csiTipologia tubo = emti.getTipologia();
                csiTipo tipoScavo = emti.getTipologiaScavo();

                if (tubo != null && tubo.Forma2D != null)
                {
                    diametro = tubo.Forma2D.getDiametro(uSdM_L.mm);
                    spessore = tubo.Forma2D.getSpessore(uSdM_L.mm);

                    Tubazione = tubo.Nome;
                    // Materiale is replaced only when the pipe type's "materiale" parameter is not
                    // empty.
                    if (!tubo.getParameterS("materiale").Equals("")) Materiale = tubo.getParameterS("materiale");
                }

                int vertice = getVertice();

                // Vertex 0 means the whole element, which uses the minimum cover. Vertices are
                // counted from 1, so vertex 3 reads coords[2].z and renames the check "element.3".
                if (vertice == 0)
                {
                    Hr = emti.getRicoprimentoMinimo();
                }
                else
                {
                    emti.coords = emti.loadCoords(0);
                    Hr = emti.coords[vertice - 1].z;
                    Nome = emti.Nome + "." + vertice.ToString();
                }
                Hw = emti.getHwMax();



                // For element type 115 the check becomes free-surface with Pe 0, and for 124 it
                // becomes a pressure check. Other types keep TipoCondotta and Pe as they were.
                if (emti.csiType() == 115)
                {
                    TipoCondotta = _ListofTipoCondotta[0];
                    Pe = 0;
                }
                else if (emti.csiType() == 124)
                {
                    TipoCondotta = _ListofTipoCondotta[1];
					if (vertice == 0)
					{
                    	// For the whole element Pe is the smaller of HIni and HEnd; for example 35
                    	// and 28 give 28. For a single vertex it comes from getPtubo.
                    	Pe = Math.Min(((csiCondotta)emti).HIni, ((csiCondotta)emti).HEnd);
					}
					else
					{
                    	Pe = ((csiCondotta)emti).getPtubo(vertice);
					}
                }
                
                if (!Object.Equals(tubo, null))
                {
                    ModuloE = tubo.getParameter("Et");
                    // A zero "Et" on the pipe type falls back to the modulus CondInt gives for the
                    // material.
                    if (ModuloE == 0) ModuloE = CondInt.getModuloE(Materiale);
                }

                // prelevo la classificazione del terreno a partire dal punto iniziale della tubazione
                point3D punto = new point3D(emti.coords[0].x,emti.coords[0].y,emti.coords[0].z);
				
				// For a vertex check the soil is sampled at that vertex instead of the element's
				// first coordinate.
				if (getVertice() != 0)
				{
                	punto = emti.getVertex(getVertice());
				}
				
                StratoTerreno terr = ((csiTerritorio)component.getTerritorio()).getStratoTerreno(punto.x, punto.y, punto.z);
                if (!Object.Equals(terr, null))
                {
                    Classificazione = terr.nome;
                    descTerreno = terr.descrizione;
                    phi = terr.fi;
                    ps = terr.gamma;
                    Et = terr.Et;
                }


                if (!Object.Equals(tipoScavo, null))
                {
                    // The trench parameter is divided by 100 before it is stored; for example 80
                    // becomes 0.8. draw applies the same scaling.
                    Bo = tipoScavo.getParameter("Bo") / 100;
                    beta = tipoScavo.getParameter("beta");
                }

                // These factors are always overwritten, so a reload discards values that were
                // edited by hand.
                K = 1.00;
                De = 1.50;
                Kx = 0.103;
                Ka = 0.75;
                Da = 0.00;
                Df = 3.80;
                FS = 2.50;
                Pv = 0.00;
            }
        }

        /// <summary>
        /// recalc always returns true; the outcome of the check is kept in Verifica.
        /// </summary>
        public override bool recalc(String name)
        {
            if (Nome.Equals("") && !Link.Equals(""))
            {
                reload();
            }

            if (name.Equals("calcSovrConc"))
            {
                // The TipoConvoglio setter runs its table and the Qc calculation, and then
                // QmaxRuota and Qc are both set to 0 explicitly.
                TipoConvoglio = CondInt._ListofTipoConvoglio[0];
                QmaxRuota = 0;
                Qc = 0;
            }

            // Without a name or a positive diameter the check does not run, and Verifica keeps its
            // previous text.
            if (!Nome.Equals("") && diametro > 0)
            {
                csiVerificaStatica ver = calc_verificaStaticaTubo();
                setVar("Verifica", ver.status);
            }

            return true;
        }

        /// <summary>
        /// Both cases write their inputs into CondInt's shared fields first and then call CondInt.
        /// Qc is computed only while calcSovrConc is set, Qd always, and any other name returns the
        /// value passed in.
        /// </summary>
        public override double calc(object sender, String varname, double value)
        {
            if (varname.Equals("Qc") && calcSovrConc)
            {
                CondInt.posa_Hr = Hr;
                CondInt.tubaz_De = diametro;
                // The list index returned by ExtStrings.indexOf is passed minus one; for example
                // an index of 3 is passed as 2.
                CondInt.carichi_Fd = ExtStrings.indexOf(FattoreDinamico, CondInt._ListofFattoreDinamico) - 1;
                CondInt.carichi_TipoConvoglio = ExtStrings.indexOf(TipoConvoglio, CondInt._ListofTipoConvoglio) - 1;
                CondInt.carichi_QmaxRuota = QmaxRuota;
                return CondInt.CalcolaPvc();
            }

            if (varname.Equals("Qd"))
            {
                CondInt.posa_Hr = Hr;
                CondInt.tubaz_De = diametro;
                CondInt.carichi_Pd = Qvd;
                CondInt.carichi_Ai = Ai;
                CondInt.carichi_Li = Li;
                return CondInt.CalcolaQd();
            }

            return value;
        }

        /// <summary>
        /// The method substrings are tested together with the exact behaviour text. A method that
        /// belongs to the other list, or any text not covered, gives -1.
        /// </summary>
        public int getTipoCalcolo()
        {
            if (ComportamentoStatico.Equals("Condotta rigida") &&
                MetodoCalcolo.Contains("SLU")) return 1;
            if (ComportamentoStatico.Equals("Condotta rigida") &&
                MetodoCalcolo.Contains("francese")) return 2;
            if (ComportamentoStatico.Equals("Condotta flessibile") &&
                MetodoCalcolo.Contains("AWWA")) return 3;
            if (ComportamentoStatico.Equals("Condotta flessibile") &&
                MetodoCalcolo.Contains("Spangler")) return 4;

            return -1;
        }

        /// <summary>
        /// The status starts as "Non disponibile", and it stays that way when getTipoCalcolo
        /// returns -1. A zero pipe or soil modulus returns early with its own message before any
        /// other input is written.
        /// </summary>
        public csiVerificaStatica calc_verificaStaticaTubo()
        {

            csiVerificaStatica retval = new csiVerificaStatica();
            retval.status = "Non disponibile";

            // Condotta in pressione
            CondInt.FlagPressione = false;
            if (TipoCondotta.Contains("pressione"))
            {
                CondInt.FlagPressione = true;
                // Only pressure pipes pass a pressure on, as Pe divided by 10.33; free-surface
                // pipes pass 0.
                CondInt.tubaz_PressIdr = Pe / 10.33;
            }
            else
            {
                CondInt.FlagPressione = false;
                CondInt.tubaz_PressIdr = 0;
            }

            CondInt.tubaz_ModuloE = ModuloE;
            if (CondInt.tubaz_ModuloE == 0)
            {
                retval.status = "Modulo_E della tubazione non assegnato";
                return retval;
            }

            CondInt.tubaz_Spessore = spessore;
            CondInt.tubaz_De = diametro;
            CondInt.tubaz_ps = psTubazione;

            //
            // TERRENO E POSA
            //
            CondInt.posa_Hr = Hr;
            CondInt.terreno_ModuloE = Et;
            if (CondInt.terreno_ModuloE == 0)
            {
                retval.status = "Modulo_E del terreno non assegnato";
                return retval;
            }
            CondInt.posa_Hw = Hw;
            // Groundwater counts as present only for Hw above zero, so Hw 0 means none.
            CondInt.posa_Falda = (CondInt.posa_Hw > 0);
            CondInt.posa_Lt = Bo;
            CondInt.posa_It = beta;
            CondInt.terreno_gamma = ps;
            CondInt.terreno_fi = phi;
            CondInt.posa_Coeff_K = K;
            if (CondInt.posa_Falda)
                setVar("Falda", "presente");
            else
                setVar("Falda", "assente");

            if (AmpiezzaAppoggio.Contains("180"))
                CondInt.posa_a = 180;
            else if (AmpiezzaAppoggio.Contains("120"))
                CondInt.posa_a = 120;
            else if (AmpiezzaAppoggio.Contains("90"))
                CondInt.posa_a = 90;
            
            //
            // CARICHI
            //
            CondInt.carichi_TipoConvoglio = ExtStrings.indexOf(TipoConvoglio, CondInt._ListofTipoConvoglio) - 1;
            CondInt.carichi_Qc = Qc;
            CondInt.carichi_Qd = Qd;
            CondInt.carichi_QmaxRuota = QmaxRuota;

            // Branches 1 and 2 are rigid (SLU and semi-rigid), 3 is flexible AWWA and 4 is
            // flexible Spangler. Each branch sets its own CondInt limits and then calls the
            // matching CondInt routine.
            int TipoCalcolo = getTipoCalcolo();
            if (TipoCalcolo == 1)
            {
                //
                // RIGIDE PARAMETRI DI VERIFICA
                //
                // clase rel nominale
                CondInt.ClasseRes = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.ClasseRes");
                // coeff. di sicurezza
                CondInt.CoeffSicR = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.CoeffSicR");

                // The pressure parameters are resolved only for pressure pipes.
                if (CondInt.FlagPressione)
                {
                    // sovrappressoni
                    CondInt.Ps = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.Ps");
                    // peso specifico dell'acqua
                    CondInt.vz = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.vz");
                    // peso specifico liquido convogliato
                    CondInt.vd = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.vd");
                }

                // Both rigid branches call CalcoloRigido; TipoVerificaRigide (0 here, 1 in branch
                // 2) tells them apart.
                CondInt.TipoVerificaRigide = 0;

                // calcolo verifica rigida semplice
                CondInt.CalcoloRigido();

                if (CondInt.tipotrincea == 0)
                    setVar("TipoTrincea", "trincea larga");
                else setVar("TipoTrincea", "trincea stretta");

                setVar("Qt", CondInt.Qt);
                setVar("Q", CondInt.Q);
                setVar("Qst", CondInt.Qst);
                setVar("Qver", CondInt.Qver);
                setVar("Pa", CondInt.Pa);
                setVar("Qw", CondInt.Qw);
                setVar("mu", CondInt.mu);
                setVar("VerificaSL", "-");

                if (CondInt.FlagPressione)
                {
                    setVar("Fatt1", CondInt.Fatt1);
                    setVar("Fatt2", CondInt.Fatt2);

                    // The failure message reads Fatt1 and Fatt2 back after setVar and formats them
                    // with "#.00"; for example 3.456 shows as "3.46" and 0.5 as ".50".
                    if (CondInt.bVerificaPress)
                        setVar("VerificaPress", "soddisfatta");
                    else
                        setVar("VerificaPress", "non soddisfatta: pe>" + Fatt1.ToString("#.00") + " o Qt>" + Fatt2.ToString("#.00"));
                }

                if (CondInt.bVerifica)
                    setVar("VerificaSL", "soddisfatta");
                else
                    setVar("VerificaSL", "non soddisfatta: mu<CoeffSicR");

                // Without pressure only the SLU result counts. With pressure the status joins both
                // texts, for example "SLU soddisfatta-Pressione soddisfatta", and both flags must
                // hold.
                if (!CondInt.FlagPressione)
                {
                    retval.status = VerificaSL;
                    retval.bResult = CondInt.bVerifica;
                }
                else 
                {
                    retval.status = "SLU " + VerificaSL + "-Pressione " + VerificaPress;
                    retval.bResult = (CondInt.bVerifica && CondInt.bVerificaPress);
                }

            }
            else if (TipoCalcolo == 2)
            {
                //
                // SEMIRIGIDE PARAMETRI DI VERIFICA
                //

                // load factor
                CondInt.Kalfa = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.Kalfa");
                // The resolved stress limit is multiplied by 10 before it reaches CondInt.
                CondInt.SigmaMLim = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.SigmaLimR") * 10.0;
                CondInt.EpsMLim = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.DefLimR");
                CondInt.CoeffSicM = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.CoeffSicFlessR");

                CondInt.TipoVerificaRigide = 1;

                // calcolo verifica rigida semplice
                CondInt.CalcoloRigido();

                if (CondInt.tipotrincea == 0)
                    setVar("TipoTrincea", "trincea larga");
                else setVar("TipoTrincea", "trincea stretta");

                setVar("Qt", CondInt.Qt);
                setVar("Q", CondInt.Q);
                setVar("Qst", CondInt.Qst);
                setVar("Qver", CondInt.Qver);
                setVar("Pa", CondInt.Pa);
                setVar("Qw", CondInt.Qw);
                setVar("mu", CondInt.mu);
                setVar("MM", CondInt.MM);
                setVar("SigmaM", CondInt.sigmaM);
                setVar("muM", CondInt.muM);
                setVar("DefM", CondInt.epsM);

                if (CondInt.FlagPressione)
                {
                    setVar("Fatt1", CondInt.Fatt1);
                    setVar("Fatt2", CondInt.Fatt2);

                    if (CondInt.bVerificaPress)
                        setVar("VerificaPress", "soddisfatta");
                    else
                        setVar("VerificaPress", "non soddisfatta: pe>" + Fatt1.ToString("#.00") + " o Qt>" + Fatt2.ToString("#.00"));
                }

                // Without pressure, status and result are taken from VerificaSL and bVerifica.
                if (!CondInt.FlagPressione)
                {
                    retval.status = VerificaSL;
                    retval.bResult = CondInt.bVerifica;
                }
                else
                {
                    retval.bResult = (CondInt.bVerifica && CondInt.bVerificaPress);
                }

            }
            else if (TipoCalcolo == 3)
            {
                //
                // AWWA FLESSIBILE
                //

                CondInt.EpsMLim = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.DefLimF");
                CondInt.CoeffSicF = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.CoeffSicFlessF");
                CondInt.DyMax = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.InflessioneMax");
                // As in branch 2, the stress limit is multiplied by 10.
                CondInt.SigmaMLim = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.SigmaLimF") * 10.0;

                // The flexible factors are passed under CondInt's names; De becomes tubaz_fattR.
                CondInt.tubaz_fattR = De;
                CondInt.tubaz_coeff_Kx = Kx;
                CondInt.tubaz_Ka = Ka;
                CondInt.tubaz_Da = Da;
                CondInt.tubaz_Df = Df;
                CondInt.tubaz_Pv = Pv;


                // calcolo verifica flessibile AWWA
                CondInt.CalcoloFlessibileAWWA(calcSovrConc, true);

                if (CondInt.tipotrincea == 0)
                    setVar("TipoTrincea", "trincea larga");
                else setVar("TipoTrincea", "trincea stretta");

                setVar("Qt", CondInt.Qt);
                setVar("Q", CondInt.Q);
                setVar("Qst", CondInt.Qst);
                setVar("Qver", CondInt.Qver);
                setVar("Pa", CondInt.Pa);
                setVar("Qw", CondInt.Qw);

                setVar("DY", CondInt.DY);
                setVar("DY_D", CondInt.DY_D);
                // The flexural stress is stored divided by 100.
                setVar("SigmaF", CondInt.sigmaF/100.0);
                setVar("DefF", CondInt.epsF);
                setVar("qa", CondInt.Buckling_qa);
                setVar("q1", CondInt.Buckling_q1);
                setVar("q2", CondInt.Buckling_q2);

                setVar("mu", CondInt.mu);

                // Free-surface pipes zero the pressure results and show "-" instead of a verdict.
                if (TipoCondotta.Contains("libero"))
                {
                    setVar("muPress", 0);
                    setVar("sigmaPress", 0);
                    setVar("epsPress", 0);
                    setVar("VerificaPress", "-");
                }
                else 
                {
                    setVar("muPress", CondInt.muPress);
                    setVar("sigmaPress", CondInt.sigmaPress);
                    setVar("epsPress", CondInt.epsPress);

                    if (CondInt.bVerificaPress)
                        setVar("VerificaPress", "Verifica soddisfatta");
                    else
                        setVar("VerificaPress", "Verifica NON soddisfatta");
                }

                if (CondInt.bVerifica)
                    setVar("VerificaDY", "Verifica soddisfatta");
                else
                    setVar("VerificaDY", "Verifica NON soddisfatta");

                if (CondInt.bVerifica1)
                    setVar("VerificaFless", "Verifica soddisfatta");
                else
                    setVar("VerificaFless", "Verifica NON soddisfatta");

                //por sola pesante o omo sovraccarico concentrato
                if (CondInt.tubaz_Pv > 0)
                {
                    if (CondInt.bVerifica2)
                        setVar("VerificaBuck_q1", "Verifica soddisfatta");
                    else
                        setVar("VerificaBuck_q1", "Verifica NON soddisfatta");
                }
                else setVar("VerificaBuck_q1", "-");

                //por sovraccarico concentrato
                if (CondInt.Wl > 0)
                {
                    if (CondInt.bVerifica3)
                        setVar("VerificaBuck_q2", "Verifica soddisfatta");
                    else
                        setVar("VerificaBuck_q2", "Verifica NON soddisfatta");
                }
                else setVar("VerificaBuck_q2", "-");

                // Every check that applies must pass, and a check that does not apply is ignored;
                // for example with Pv 0 a failed bVerifica2 does not change the result.
                retval.bResult = CondInt.bVerifica && CondInt.bVerifica1 &&
                    (CondInt.bVerificaPress || TipoCondotta.Contains("libero")) &&
                    (CondInt.bVerifica2 || CondInt.tubaz_Pv==0) &&
                    (CondInt.bVerifica3 || CondInt.Wl==0);

                if (retval.bResult)
                    retval.status = "Verifica soddisfatta";
                else
                    retval.status = "Verifica non soddisfatta";

            }
            else if (TipoCalcolo == 4)
            {
                //
                // SPANGLER FLESSIBILE
                //
                CondInt.DyMax = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.InflessioneMax");
                CondInt.SigmaMLim = csiParser.resolveD(component, "ProgettoVerificaStaticaTubo.SigmaLimF") * 10.0;

                CondInt.tubaz_fattR = De;
                CondInt.tubaz_coeff_Kx = Kx;
                CondInt.tubaz_Ka = Ka;
                CondInt.tubaz_Da = Da;

                // calcolo verifica flessibile Spangler
                CondInt.CalcoloFlessibileSpangler(calcSovrConc, true);

                // For each index 0 to 2 this writes the Nx, Mx and sigmax strings in the formats
                // described at those properties.
                for (int i = 0; i <= 2; i++)
                {
                    setVar("N" + i.ToString(), CondInt.N[i].ToString("0.##") + ";" +
                        CondInt.NGc[i].ToString("0.##") + ";" +
                        CondInt.NGw[i].ToString("0.##") + ";" +
                        CondInt.NQ[i].ToString("0.##") + ";" +
                        CondInt.NHt[i].ToString("0.##") + ";" +
                        CondInt.NHo[i].ToString("0.##") + ";" +
                        CondInt.Np[i].ToString("0.##"));

                    setVar("M" + i.ToString(), CondInt.M[i].ToString("0.##") + ";" +
                        CondInt.MGc[i].ToString("0.##") + ";" +
                        CondInt.MGw[i].ToString("0.##") + ";" +
                        CondInt.MQ[i].ToString("0.##") + ";" +
                        CondInt.MHt[i].ToString("0.##") + ";" +
                        CondInt.MHo[i].ToString("0.##") + ";" +
                        CondInt.Mp[i].ToString("0.##"));

                    setVar("sigma" + i.ToString(), CondInt.sigmae[i].ToString("0.##") + ";" +
                        CondInt.sigmai[i].ToString("0.##"));

                }

                setVar("H0", CondInt.Ho);
                setVar("Ht", CondInt.Ht);
                setVar("Gw", CondInt.Gw);
                setVar("Qst", CondInt.Qst);
                setVar("Qt", CondInt.Qt);
                setVar("Qw", CondInt.Qw);
                setVar("Gc", CondInt.Gc);
                setVar("pw", CondInt.pw);

                // The Spangler deflection goes into Dx and Dx_D, not into DY and DY_D.
                setVar("Dx", CondInt.DY);
                setVar("Dx_D", CondInt.DY_D);

                // With the convoy calculation on, CondInt's concentrated load replaces the stored
                // Qc.
                if (calcSovrConc) setVar("Qc", CondInt.carichi_Qc);

                if (CondInt.bVerificaDY)
                    setVar("VerificaDY", "Verifica soddisfatta");
                else
                    setVar("VerificaDY", "Verifica NON soddisfatta");

                if (CondInt.bVerificaFless)
                    setVar("VerificaFless", "Verifica soddisfatta");
                else
                    setVar("VerificaFless", "Verifica NON soddisfatta");

                if (CondInt.bVerificaFless_i[0])
                    setVar("VerificaFless1", "Verifica soddisfatta");
                else
                    setVar("VerificaFless1", "Verifica NON soddisfatta");

                if (CondInt.bVerificaFless_i[1])
                    setVar("VerificaFless2", "Verifica soddisfatta");
                else
                    setVar("VerificaFless2", "Verifica NON soddisfatta");

                if (CondInt.bVerificaFless_i[2])
                    setVar("VerificaFless3", "Verifica soddisfatta");
                else
                    setVar("VerificaFless3", "Verifica NON soddisfatta");


                // Only CondInt.bVerifica decides the Spangler result; the per-check flags above
                // set only their texts.
                retval.bResult = CondInt.bVerifica;

                if (retval.bResult)
                    retval.status = "Verifica soddisfatta";
                else
                    retval.status = "Verifica NON soddisfatta";
            }

            return retval;
        }
        
        /// <summary>
        /// This does nothing when either modulus is zero. Otherwise CondInt.CalcRG decides the
        /// behaviour: 0 gives rigid and anything else flexible.
        /// </summary>
        public void calcolaRigidezza()
        {
            csiVerificaStatica retval = new csiVerificaStatica();
            retval.status = "Non disponibile";

            CondInt.tubaz_ModuloE = ModuloE;
            if (CondInt.tubaz_ModuloE == 0)
            {
                retval.status = "Modulo_E della tubazione non assegnato";
                return;
            }
            CondInt.terreno_ModuloE = Et;
            if (CondInt.terreno_ModuloE == 0)
            {
                retval.status = "Modulo_E del terreno non assegnato";
                return;
            }

            CondInt.tubaz_Spessore = spessore;
            CondInt.tubaz_De = diametro;

            // calcolo comportamento statico condotta
            if (CondInt.CalcRG() == 0)
                setVar("ComportamentoStatico", _ListofComportamentoStatico[0]);
            else
                setVar("ComportamentoStatico", _ListofComportamentoStatico[1]);

            // ComportamentoStatico was written with setVar, which skips the setter that would
            // reset CoeffEla. So the method list is rebuilt here, and the computed coefficient,
            // rounded to two decimals, is stored afterwards.
            onChangeComportamentoStatico();
            setVar("CoeffEla",Math.Round(CondInt.RIG,2));

            // The views are updated so the grid shows the new behaviour and coefficient.
            component.UpdateViews(2);
        }

        public csiEMTIInterrato getObject()
        {
            // Only the first two dot-separated parts of Link name the element; for example "X.7.3"
            // resolves "X.7". A Link with fewer than two parts gives null.
            string[] ids = Link.Split('.');
            if (ids.Length >= 2) return (csiEMTIInterrato)csiObjectLink.getCsiObject(component, ids[0] + "." + ids[1]);
            return null;
        }

        public int getVertice()
        {
            // The third part is the vertex, parsed with Convert.ToInt16; for example "X.7.3" gives
            // 3 and "X.7" gives 0. Text that is not a number throws.
            string[] ids = Link.Split('.');
            if (ids.Length > 2) return Convert.ToInt16(ids[2]);
            return 0;
        }

        public csiForma2D getForma2D()
        {
            csiEMTIInterrato emti = getObject();
            if (emti != null) return emti.getTipologia().Forma2D;
            return null;
        }
        
        public csiTipo getTipoScavo()
        {
            csiEMTIInterrato emti = getObject();
            // The trench section is looked up under "Sezioni scavo" by the element's
            // TipologiaScavo; it is null when there is no linked element.
            if (emti != null) return component.getTipo("Sezioni scavo", emti.TipologiaScavo);
            return null;
        }

        /// <summary>
        /// draw has two separate parts. One marks the linked vertex while a type 5000 or 5020
        /// object is drawn in mode 0; the other draws this check's own cross-section in mode 2.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            IEdsCADView view = mode.cadView();
            csiObject CurrentObj = (csiObject)view.getObjectDraw();

            // VISUALIZZAZIONE PUNTI
            // disegno dei punti sulle verifiche (SOLO l'oggetto DI RIFERIMENTO)
            if (CurrentObj.csiType() == 5000 
            || CurrentObj.csiType() == 5020)
            {
                // The marker is drawn only in the "Verifica statica" view mode and only with a
                // Link.
                if (mode.drawmode == 0 && mode.viewmodeName.Equals("Verifica statica") &&
                !Link.Equals(""))
                {
                    csiProduct emti = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                    string pos = csiObjectLink.getPos(component, Link);

                    // Only element types 115 and 124 with a known position are marked. A position
                    // containing "p" draws no circle, but it still sets the tooltip and link.
                    if (!pos.Equals("") &&
                        (emti.csiType() == 115 || emti.csiType() == 124))
                    {
                        point3D[] vertici = emti.loadCoords(mode.drawmode);
                        point3D punto = null;
                        if (!pos.Contains("p"))
                        {
                            // The position counts vertices from 1; a value outside 1 to the vertex
                            // count draws nothing.
                            int nv = Convert.ToInt16(pos);
                            if (nv >= 1 && nv <= vertici.Length)
                            {
                                punto = new point3D(vertici[nv - 1]);
                            }
                        }

                        // Tooltip and link are attached whether or not a point was found. The
                        // circle has radius 3.0 at the vertex.
                        mode.view.setTooltip(getTooltip(mode));
                        mode.view.setLink(getLink());
                        if (punto != null)
                            mode.cadView().addCircle(punto.x, punto.y, 3.0);
                    }
                }
            }

            if (CurrentObj.csiType() == csiType() && mode.drawmode == 2)
            {
                // The section is drawn on this object's own layer, and the previous layer is
                // restored at the end.
                mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);

                string old_layer = mode.view.changeLayer(getLayerName(mode));

                //
                // recupero le misure
                //
                double Larghezza = 0;
                double Lunghezza = 0;
                double Diametro = 0;
                String Forma = "(non assegnato)";

                // A shape list that holds only "(non assegnato)" is replaced by "Circolare cava".
                if (csiForma2D._ListofForme.Length == 1 && csiForma2D._ListofForme[0].Equals("(non assegnato)"))
                    csiForma2D._ListofForme = new String[] { "Circolare cava" }; 

                // Without a linked shape the section is drawn as a hollow circle, with diametro
                // divided by 1000.
                csiForma2D tipForma = getForma2D();
                if (tipForma != null)
                {
                    Larghezza = tipForma.Larghezza;
                    Lunghezza = tipForma.Lunghezza;
                    Diametro = tipForma.Diametro;
                    Forma = tipForma.Tipo;
                }
                else
                {
                    Forma = "Circolare cava";
                    Diametro = (diametro / 1000.0);
                }

                double HRicopr = Hr;

                csiTipo tipoScavo = getTipoScavo();
                double sp_usura = 0;
                double sp_binder = 0;
                double sp_base = 0;
                double sp_misto = 0;
                double sp_fondazione = 0;
                double sp_ricoprimento = 0;
                double sp_posa = 0;

                // Trench width, slope and layer thicknesses come from the trench section, scaled
                // by 1/100. Without a section every layer thickness stays 0, and Bo and beta keep
                // their current values.
                if (tipoScavo != null)
                {
                    Bo = tipoScavo.getParameter("Bo") / 100.0;
                    beta = tipoScavo.getParameter("beta");

                    sp_usura = tipoScavo.getParameter("sp_usura") / 100.0;
                    sp_binder = tipoScavo.getParameter("sp_binder") / 100.0;
                    sp_base = tipoScavo.getParameter("sp_base") / 100.0;
                    sp_misto = tipoScavo.getParameter("sp_misto") / 100.0;
                    sp_fondazione = tipoScavo.getParameter("sp_fondazione") / 100.0;
                    sp_ricoprimento = tipoScavo.getParameter("sp_ricoprimento") / 100.0;
                    sp_posa = tipoScavo.getParameter("sp_posa") / 100.0;
                }

                // calcolo spessore strati di pavimentazione
                double spPavim = sp_ricoprimento + sp_fondazione + sp_misto + sp_base + sp_binder + sp_usura;

                // le misure principali riservate al tubo sono il diametro o la larghezza
                double tubo_h = Diametro;
                // For rectangular and box shapes the height of the pipe is its Larghezza; for all
                // other shapes it is the diameter.
                if (Forma.Equals("Rettangolare") || Forma.Equals("Scatolare"))
                    tubo_h = Larghezza;

                // Cover includes the pavement, so the backfill is Hr minus the pavement. The
                // ground level is bedding plus pipe height plus Hr; for example bedding 0.1, pipe
                // 0.5, Hr 1.2 and pavement 0.3 give backfill 0.9 and ground at 1.8.
                double HRinterro = HRicopr - spPavim;
                double yTerra = sp_posa + tubo_h + HRinterro + spPavim;

                // compensazione angolazione trincea
                double angle = yTerra * Math.Tan(beta * Math.PI / 180.0);

                // offsetTerra non è altro che l'estensione dello scavo in prof. = Hr
                double offsetTerra = 0.00;
                double offsetTerra2 = 0.00;

                // misure di riferimento :)
                double ampTubo = Bo + 2 * angle;

                ////
                //// DISEGNO SCAVO
                ////

                view.setTooltip("Terreno");
                // The ground line, trench bottom and two sloped walls. With ground at 1.8, beta 10
                // and Bo 0.8, the wall offset is about 0.317 and the ground line runs from about
                // -1.435 to 2.235.
                view.addLine(-ampTubo, yTerra, Bo + ampTubo, yTerra);
                view.addLine(0, 0, Bo, 0);
                view.addLine(0, 0, -angle, yTerra);
                view.addLine(Bo, 0, Bo + angle, yTerra);

                ////
                //// DISEGNO FALDA
                ////
                if (Hw != 0)
                {
                    view.setTooltip("Falda");
                    view.setPenStyle(PenStyle.dash);
                    view.setColor(csiColor.acqua);
                    
                    // The groundwater line lies Hw below the ground line and spans the same width,
                    // drawn dashed in the water colour. Colour and pen are reset afterwards.
                    view.addLine(-ampTubo, yTerra - Hw, Bo + ampTubo, yTerra - Hw);
                    
                    view.setColor(csiColor.foreground);
                    view.setPenStyle(PenStyle.solid);
                }

                ////
                //// DISEGNO TUBO
                ////

                view.setTooltip("Tubo");

                // Circular and ovoid shapes are drawn as a circle centred in the trench and
                // resting on the bedding.
                if (Forma.StartsWith("Circolare") || Forma.Equals("Ovoidale"))
                {
                    view.addCircle((Bo) / 2, sp_posa + Diametro / 2, Diametro / 2);
                }
                else if (Forma.StartsWith("Rettangolare") ||
                Forma.Equals("Scatolare"))
                {
                    // Rectangular shapes are drawn as a closed outline: Lunghezza across the
                    // trench and Larghezza upward from the bedding.
                    view.polyline3DStart(csiColor.green, "VUOTO", 4);
                    view.polyline3DAdd((Bo) / 2 - Lunghezza / 2, sp_posa, 0);
                    view.polyline3DAdd((Bo) / 2 + Lunghezza / 2, sp_posa, 0);
                    view.polyline3DAdd((Bo) / 2 + Lunghezza / 2, sp_posa + Larghezza, 0);
                    view.polyline3DAdd((Bo) / 2 - Lunghezza / 2, sp_posa + Larghezza, 0);
                    view.polylineEnd(true);
                }

                // Each layer boundary sits at the running height and reaches the sloped walls
                // (height × tan). The order is bedding, pipe, ricoprimento, backfill, then the
                // pavement layers up to usura. The last height equals the ground level, so the top
                // line coincides with the ground line.
                offsetTerra = sp_posa;
                offsetTerra2 = offsetTerra * Math.Tan(beta * Math.PI / 180.0);
                view.addLine(-offsetTerra2, offsetTerra, Bo + offsetTerra2, offsetTerra);

                offsetTerra += tubo_h;
                offsetTerra2 = offsetTerra * Math.Tan(beta * Math.PI / 180.0);
                view.addLine(-offsetTerra2, offsetTerra, Bo + offsetTerra2, offsetTerra);

                offsetTerra += sp_ricoprimento;
                offsetTerra2 = offsetTerra * Math.Tan(beta * Math.PI / 180.0);
                view.addLine(-offsetTerra2, offsetTerra, Bo + offsetTerra2, offsetTerra);

                offsetTerra += HRinterro;
                offsetTerra2 = offsetTerra * Math.Tan(beta * Math.PI / 180.0);
                view.addLine(-offsetTerra2, offsetTerra, Bo + offsetTerra2, offsetTerra);

                offsetTerra += sp_fondazione;
                offsetTerra2 = offsetTerra * Math.Tan(beta * Math.PI / 180.0);
                view.addLine(-offsetTerra2, offsetTerra, Bo + offsetTerra2, offsetTerra);

                offsetTerra += sp_misto;
                offsetTerra2 = offsetTerra * Math.Tan(beta * Math.PI / 180.0);
                view.addLine(-offsetTerra2, offsetTerra, Bo + offsetTerra2, offsetTerra);

                offsetTerra += sp_base;
                offsetTerra2 = offsetTerra * Math.Tan(beta * Math.PI / 180.0);
                view.addLine(-offsetTerra2, offsetTerra, Bo + offsetTerra2, offsetTerra);

                offsetTerra += sp_binder;
                offsetTerra2 = offsetTerra * Math.Tan(beta * Math.PI / 180.0);
                view.addLine(-offsetTerra2, offsetTerra, Bo + offsetTerra2, offsetTerra);

                offsetTerra += sp_usura;
                offsetTerra2 = offsetTerra * Math.Tan(beta * Math.PI / 180.0);
                view.addLine(-offsetTerra2, offsetTerra, Bo + offsetTerra2, offsetTerra);

                view.setMisure(1, 2);
                view.setTextHeight(0.05);

                List<double> sOffset = new List<double>();
                // Zero thicknesses are left out, so the vertical dimension chain lists only the
                // layers that exist, in the same order as the boundary lines.
                if (sp_posa != 0) sOffset.Add(sp_posa);
                if (tubo_h != 0) sOffset.Add(tubo_h);
                if (sp_ricoprimento != 0) sOffset.Add(sp_ricoprimento);
                if (HRinterro != 0) sOffset.Add(HRinterro);
                if (sp_fondazione != 0) sOffset.Add(sp_fondazione);
                if (sp_misto != 0) sOffset.Add(sp_misto);
                if (sp_base != 0) sOffset.Add(sp_base);
                if (sp_binder != 0) sOffset.Add(sp_binder);
                if (sp_usura != 0) sOffset.Add(sp_usura);

                // The vertical dimensions are placed 0.5 left of the left wall at ground level,
                // and a horizontal dimension shows the trench bottom width.
                view.misureV(0, 0, -0.5 - angle, sOffset.ToArray());

                double[] misH = { Bo };
                view.misureH(0, 0, -0.5, misH);

                ////
                //// DISEGNO INFO
                ////

                view.addBlock3d(ampTubo, offsetTerra, 0, component.getBlocksPath() + "condint\\terreno_info.dwg", 0.50, 0.50, 0, Link, false);
                // Soil information goes on the right at ground level, the check's name and
                // behaviour on the left, and pipe data at the pipe's centre. Each block's
                // attributes are added right after it.
                view.addAttrib("Terreno", descTerreno);
                view.addAttrib("Costipamento", Costipamento);
                view.addAttrib("Attrito", phi.ToString());

                view.addBlock3d(-ampTubo, offsetTerra, 0, component.getBlocksPath() + "condint\\verifica_info.dwg", 0.50, 0.50, 0, Link, false);
                view.addAttrib("Nome", Nome);
                view.addAttrib("ComportamentoStatico", ComportamentoStatico);

                view.addBlock3d(Bo / 2, sp_posa + Diametro / 2, 0, component.getBlocksPath() + "condint\\tubo_info.dwg", 0.50, 0.50, 0, Link, false);
                view.addAttrib("Materiale", Materiale);
                view.addAttrib("Diametro", diametro.ToString());
                view.addAttrib("Spessore", spessore.ToString());

                // Load blocks are added only for positive loads; the concentrated one sits 0.2
                // above the ground level.
                if (Qc > 0)
                {
                    view.addBlock3d(Bo / 2, offsetTerra + 0.2, 0, component.getBlocksPath() + "condint\\carico_concentrato_info.dwg", 0.50, 0.50, 0, Link, false);
                    view.addAttrib("CaricoConcentrato", ExtConvert.ToString(Qc, 2));
                }

                if (Qvd > 0)
                {
                    view.addBlock3d(Bo / 2, offsetTerra, 0, component.getBlocksPath() + "condint\\carico_distribuito_info.dwg", 0.50, 0.50, 0, Link, false);
                    view.addAttrib("CaricoDistribuito", ExtConvert.ToString(Qvd, 2));
                }

                mode.view.changeLayer(old_layer);
                
            }
        }

    /// <summary>
    /// The result of one check run: the status text saved as Verifica and the overall pass flag.
    /// calc_verificaStaticaTubo replaces the empty default status with "Non disponibile" before
    /// computing.
    /// </summary>
    public class csiVerificaStatica
    {
        public string status = "";
        public bool bResult = false;
    }
    }
}
