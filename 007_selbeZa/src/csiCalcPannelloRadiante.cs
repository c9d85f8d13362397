/*
 * Sizes a radiant floor panel. From room heat demand, room and underlying temperatures, floor
 * thermal resistances, panel area, pipe data and supply temperature it computes outlet
 * temperature, floor temperature, flow rate, total heat, pressure drop and a verdict. Panel data
 * (q, Rt, De, Di, Interasse) can come from a tipologia: find lets the user pick one from a list,
 * getParametriTipologia copies its parameters into the properties, and recalc repeats that copy on
 * each run. recalc then checks the inputs and calls the PannelloRadiante helpers in a fixed order,
 * each reading results stored by the steps before it. calc supplies Qamb, Ta and Superficie from a
 * CalcCarichiTermici object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using edsLibrary;

namespace selbeZa
{
    public class csiCalcPannelloRadiante : csiCalcObject
    {
        public csiCalcPannelloRadiante(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcPannelloRadiante(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCalcPannelloRadiante(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }


        public override void init()
        {
            if (Ta == 0) Ta = 20;
            // Ta is defaulted first, so a zero Ts takes the already defaulted Ta: both at 0 give
            // Ta = Ts = 20.
            if (Ts == 0) Ts = Ta;
        }

        public const string catAmbiente = "B) Ambiente";
        public const string catSolaio = "C) Solaio";
        public const string catPannello = "D) Pannello";
        public const string catProgetto = "E) Progetto";
        public const string catCalcolo = "F) Calcolo";

        #region OBJ

        public override string objectName()
        {
            return "CalcPannelloRadiante";
        }

        public override int csiType()
        {
            return 3288;
        }

        public override int getIcon(int mode)
        {
            return 1134;
        }

        #endregion OBJ

        #region PROP

        /// <summary>
        /// The three properties carrying edsCalcObjectEditor (Qamb, Ta and Superficie) are exactly
        /// the names that calc resolves from CalcCarichiTermici.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SdM(uSdM.W, uSdM.W)]
        [Description("Potenza richiesta")]
        [Category(catAmbiente)]
        [DisplayName("Fabbisogno termico")]
        [Range("[0;100000]")]
        public double Qamb
        {
            get { return getVarD("Qamb"); }
            set
            {
                if (checkRange("Qamb", value)) setVar("Qamb", value); else showRange("Qamb");
            }
        }

        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura ambiente")]
        [Description("Temperatura ambiente\r\ntipicamente 20°C")]
        [Category(catAmbiente)]
        public double Ta
        {
            get { return getVarD("Ta"); }
            set
            {
                if (checkRange("Ta", value)) setVar("Ta", value); else showRange("Ta");
            }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura ambiente sottostante")]
        [Description("Temperatura ambiente sottostante")]
        [Category(catAmbiente)]
        public double Ts
        {
            get { return getVarD("Ts"); }
            set
            {
                if (checkRange("Ts", value)) setVar("Ts", value); else showRange("Ts");
            }
        }


        [SdM(uSdM.mqK_W, uSdM.mqK_W)]
        [DisplayName("Resistenza termica superiore")]
        [Description("Resistenza termica totale sopra il pannello")]
        [Category(catSolaio)]
        [Range("[0.001;1.00]")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rt
        {
            get { return getVarD("Rt"); }
            set
            {
                // Rt is also assigned from a tipologia in getParametriTipologia. A parameter
                // outside [0.001;1.00] is then rejected here through showRange, and Rt keeps its
                // old value.
                if (checkRange("Rt", value)) setVar("Rt", value); else showRange("Rt");
            }
        }

        [SdM(uSdM.mqK_W, uSdM.mqK_W)]
        [DisplayName("Resistenza termica sotto pannello")]
        [Description("Resistenza termica del sotto pannello verso il locale sottostante\r\nvedi help per valori tipici")]
        [Category(catSolaio)]
        [Range("[0;5]")]
        public double Rs
        {
            get { return getVarD("Rs"); }
            set
            {
                if (checkRange("Rs", value)) setVar("Rs", value); else showRange("Rs");
            }
        }



        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Tipologia del pannello")]
        [Category(catPannello)]
        [DisplayName("Tipologia")]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set
            {
                setVar("Tipologia", value);
            }
        }

        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SdM(uSdM.mq, uSdM.mq)]
        [Description("Superficie")]
        [Category(catPannello)]
        [Range("[1;100]")]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set
            {
                if (checkRange("Superficie", value)) setVar("Superficie", value); else showRange("Superficie");
            }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura di mandata")]
        [Description("Temperatura di mandata")]
        [Category(catProgetto)]
        [Range("[35;46]")]
        public double Tm
        {
            get { return getVarD("Tm"); }
            set
            {
                if (checkRange("Tm", value)) setVar("Tm", value); else showRange("Tm");
            }
        }


        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza adduzione")]
        [Description("Lunghezza adduzione pannello-collettore")]
        [Category(catPannello)]
        [Range("[0;100]")]
        public double La
        {
            get { return getVarD("La"); }
            set
            {
                if (checkRange("La", value)) setVar("La", value); else showRange("La");
            }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro esterno")]
        [Description("Diametro esterno tubo")]
        [Category(catPannello)]
        [Range("[8;20]")]
        public double De
        {
            get { return getVarD("De"); }
            set
            {
                // De, Di and Interasse are stored without a range check, so values from a
                // tipologia are taken as they are.
                setVar("De", value);
            }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro interno")]
        [Description("Diametro interno tubo")]
        [Category(catPannello)]
        [Range("[8;20]")]
        public double Di
        {
            get { return getVarD("Di"); }
            set
            {
                setVar("Di", value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [Description("Interasse tra i tubi del pannello")]
        [Category(catPannello)]
        [Range("[0;100]")]
        public double Interasse
        {
            get { return getVarD("Interasse"); }
            set
            {
                setVar("Interasse", value);
            }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Salto termico")]
        [Description("Salto termico nel pannello")]
        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double dT
        {
            get { return getVarD("dT"); }
            set
            {
                setVar("dT", value);
            }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura uscita pannello")]
        [Description("Temperatura di uscita del pannello")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tu
        {
            get { return getVarD("Tu"); }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura pavimento")]
        [Description("Temperatura in corrispondenza del pavimento")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tp
        {
            get { return getVarD("Tp"); }
        }

        [SdM(uSdM.W_mq, uSdM.W_mq)]
        [DisplayName("Flusso verso l'alto specifico")]
        [Description("Flusso di calore verso l'alto specifico\r\nSe presente una tipologia è calcolata in automatico")]
        [Category(catPannello)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double q
        {
            get { return getVarD("q"); }
            set
            {
                // q is overwritten from the tipologia whenever its Qmin or Qmax parameter is
                // non-empty. Otherwise the value entered here is kept and used by recalc.
                setVar("q", value);
            }
        }

        [SdM(uSdM.W, uSdM.W)]
        [DisplayName("Flusso verso l'alto")]
        [Description("Flusso di calore verso l'alto emesso\r\ndeve risultare maggiore di Qamb")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }

        [SdM(uSdM.W, uSdM.W)]
        [DisplayName("Flusso totale")]
        [Description("Flusso di calore verso totale emesso dal pannello")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qt
        {
            get { return getVarD("Qt"); }
        }

        [SdM(uSdM.litri_h, uSdM.litri_h)]
        [DisplayName("Portata circolante")]
        [Description("Portata")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G
        {
            get { return getVarD("G"); }
        }


        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza pannello")]
        [Description("Lunghezza totale del pannello")]
        [Category(catCalcolo)]
        [Range("[0;100]")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L
        {
            // The length is the feed length plus the area divided by Interasse / 100: La = 10,
            // Superficie = 20 and Interasse = 20 give 10 + 20 / 0.2 = 110. Interasse = 0 makes the
            // quotient Infinity. The getter also stores the result through setVarD.
            get { return setVarD("L", (La + Superficie / (Interasse / 100))); }
        }


        [SdM(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita di carico")]
        [Description("Perdita di carico nel pannello")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DY
        {
            get { return getVarD("DY"); }
        }

        [Description("Verifica")]
        [Category(catCalcolo)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }

        #endregion PROP

        #region METHOD

        /// <summary>
        /// Aggiorna q,Rt,De,Di e Interasse con i dati disponibili per la tipologia scelta
        /// </summary>
        public void getParametriTipologia()
        {
            // When getTipologia returns no tipologia, none of the properties is changed.
            csiTipologia tip = component.getTipologia(Tipologia, true);
            if (!object.Equals(tip, null))
            {
                String Qmin = tip.getParameterS("Qmin");
                String Qmax = tip.getParameterS("Qmax");
                // q is recomputed only when at least one of the Qmin and Qmax strings is
                // non-empty. The calculation uses the current Tm and dT, so those should be set
                // beforehand.
                if (!Qmin.Equals("") || !Qmax.Equals(""))
                    q = PannelloRadiante.getQ(Qmin, Qmax, Tm, dT);
                // These assignments go through the property setters, so Rt is range-checked while
                // De, Di and Interasse are not.
                Rt = tip.getParameter("Rt");
                De = tip.getParameter("De");
                Di = tip.getParameter("Di");
                Interasse = tip.getParameter("Interasse");
            }
        }

        public override bool recalc(string name)
        {
            // When recalc is called with "@create", while the object is being created, nothing is
            // computed.
            if (name.Equals("@create")) return true;

            // Tipologia data are reloaded on every recalculation. Manual edits of Rt, De, Di and
            // Interasse, and of q when the tipologia has Qmin or Qmax, are overwritten whenever a
            // tipologia is found.
            getParametriTipologia();

            // A zero resistance stops the calculation after a message. The method still returns
            // true, and all outputs, Verifica included, keep their previous values.
            if (Rt == 0 || Rs == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Parametri di resistenza non corretti");
                return true;
            }

            if (q <= 0)
            {
                csiActionCommand.ShowMessage(component, this, "Valore del flusso verso l'alto specifico (q) non corretto");
                return true;
            }

            // Upward heat Q is the specific flux times the area: q = 80 W/m² on 20 m² gives 1600
            // W. It is stored first because the steps below read Q back from the stored variable.
            setVar("Q", q * Superficie);

            setVar("Tu", PannelloRadiante.calcTu(dT, Ta, Tm));

            // The outlet temperature must lie between Ta and Tm. Outside that range a message
            // suggests the change to make and recalc returns false, whereas the input checks above
            // return true.
            if (Tu > Tm)
            {
                csiActionCommand.ShowMessage(component, this, "Pannello radiante insufficiente: scegliere superficie più grande o interasse più piccolo");
                return false;
            }

            if (Tu < Ta)
            {
                csiActionCommand.ShowMessage(component, this, "Pannello radiante sovradimensionato: scegliere superficie più piccola o interasse più grande");
                return false;
            }

            // The order matters: Tp and G read Q, Qt reads the G just stored, and DY reads G and
            // the length that the L getter recomputes.
            setVar("Tp", PannelloRadiante.calcTp(Q, Superficie, Ts));
            setVar("G", PannelloRadiante.calcG(Q, Superficie, Tm - Tu, Rt, Rs, Ta, Ts));
            // For example, Tm = 40, Tu = 35 and G = 100 give Qt = 5 * 100 * 1.16 = 580.
            setVar("Qt", (Tm - Tu) * G * 1.16);
            setVar("DY", PannelloRadiante.calcPdC(L, ImpiantoCollettore.rugosità.bassa, Tm, Di, G));

            String sVerifica = "Soddisfatta";
            // The "0" format rounds both values to whole numbers: Q = 1234.6 with Qamb = 1500
            // gives "Potenza insufficiente 1235<1500". Q equal to Qamb counts as satisfied.
            if (Q < Qamb) sVerifica = "Potenza insufficiente " + Q.ToString("0") + "<" + Qamb.ToString("0");

            setVarS("Verifica", sVerifica);

            return true;
        }


        /// <summary>
        /// Ricalcolo di una variabile: Qamb (Qti), Ta (Ti), Superficie (Superficie)
        /// </summary>
        /// <param name="sender">oggetto che ha richiesto il calcolo</param>
        /// <param name="varname">variabile</param>
        /// <param name="value">valore</param>
        /// <returns>ritorna il valore da utilizzare per il calcolo</returns>
        public override double calc(object sender, string varname, double value)
        {
            // Each of the three names is answered from the CalcCarichiTermici object through
            // csiParser.resolveD, ignoring the incoming value. Any other name returns value
            // unchanged.
            if (varname.Equals("Qamb")) return csiParser.resolveD(component, "CalcCarichiTermici.Qti");

            if (varname.Equals("Ta")) return csiParser.resolveD(component, "CalcCarichiTermici.Ti");

            if (varname.Equals("Superficie")) return csiParser.resolveD(component, "CalcCarichiTermici.Superficie");

            return value;
        }

        /// <summary>
        /// Ricerca oggetto
        /// </summary>
        /// <param name="sender">Oggetto che ha richiesto la ricerca</param>
        /// <param name="varname">Variabile</param>
        /// <param name="value">Ricerca corrente ("" prima selezione)</param>
        /// <returns>tipologia</returns>
        public override String find(object sender, String varname, String value)
        {
            // Only Tipologia has a search; the list editor is filtered to the category
            // 'Materiali.pannelli_radianti'. Other names return value unchanged.
            if (varname.Equals("Tipologia"))
            {
                csiTipologia tipologia = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista Tipologie",
                      208, "Categoria Like 'Materiali.pannelli_radianti'", true, component, false);
                // When a tipologia is selected, its name is stored and its parameters are copied
                // at once. When none is selected, the empty string is returned and this method
                // leaves Tipologia unchanged.
                if (!object.Equals(tipologia, null))
                {
                    setVar("Tipologia", tipologia.Nome);
                    getParametriTipologia();
                    return tipologia.Nome;
                }
                return "";
            }
            return value;
        }

        /// <summary>
        /// Nasconde alcune proprietà secondo gli impostamenti effettuati
        /// </summary>
        /// <returns>lista delle proprietà da nascondere</returns>
        public override string[] getHideProperties()
        {
            // The list is always empty, so no property is hidden.
            List<string> hideList = new List<string>();
            return hideList.ToArray();
        }


        #endregion METHOD
    }
}
