/*
 * Models a watercourse channel ("Alveo", object type 254) whose values live in the inherited
 * variable store: each property reads or writes a string key through getVarD/getVarS/getVarI and
 * setVar/setVarRange. Input values such as design flow, runoff data, bed material and check-dam
 * height are edited in the property grid. recalc turns them into uniform-flow depth, velocity,
 * flow regime, compensation slope and number of check dams. ExecuteAction re-levels the vertex
 * elevations from the slope, lets the user enter start and end depths, or runs a water-surface
 * profile that fills type-3167 records. loadExternalData imports channels from text rows.
 * Coordinates are stored relative to the territory origin, and several methods reassign the shared
 * static csiEMTrasporto.territorio before using it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    /// <summary>
    /// The getters and setters below use the property name as the variable key, so a property can
    /// only be renamed if its key string stays the same; getHideProperties and checkActionCommand
    /// also refer to properties by these names.
    /// </summary>
    public class pelleTro : csiEMTFluido
    {
        /// <summary>
        /// Hydraulic section used by getChartData and handed to the profile calculation in
        /// ExecuteAction; no method in this file assigns it, and getChartData returns null while it
        /// is null.
        /// </summary>
        public sezIdr sez;

        #region PROPRIETA
        /// <summary>
        /// Read-only section height; getHideProperties hides it for the "prfcor" and "briglie"
        /// extensions.
        /// </summary>
        [FilterColor(true)]
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Altezza della sezione")]
        [Category(catGeometria)]
        public double Altezza
        {
            get { return getVarD("Altezza");  }
        }

        /// <summary>
        /// Design flow; recalc does nothing unless it is above zero, and calc opens a runoff
        /// calculation when this variable is being computed.
        /// </summary>
        [Editor (typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [FilterColor(true)]
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata di progetto")]
        [Description("Portata di progetto")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(1, 1, 0)]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        /// <summary>
        /// The setter goes through setVarRange with the [0;20] range declared above, while recalc
        /// writes "V" with plain setVar, outside that range check.
        /// </summary>
        [FilterColor(true)]
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [Range("[0;20]")]
        [DisplayName("Velocità media")]
        [Description("Velocità")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double V
        {
            get { return getVarD("V"); }
            set { setVarRange("V", value); }
        }

        /// <summary>
        /// Roughness coefficient used by the Manning-Strickler formula; getCheck refuses the chart
        /// mode while it is 0. Its category is a literal string rather than one of the constants
        /// below.
        /// </summary>
        [DisplayName("Coeff.di scabrezza")]
        [Description("Coeff. di scabrezza di Manning-Strikler")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        public double K
        {
            get { return getVarD("K"); }
        }

        [FilterColor(true)]
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata massima")]
        [Description("Capacità idraulica massima")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
        }

        /// <summary>
        /// recalc writes one of three texts here by comparing the uniform depth with the critical
        /// depth.
        /// </summary>
        [DisplayName("Tipo di corrente")]
        [Description("Tipo di corrente nel torrente")]
        [Category(catCaratteristicheIdrauliche)]
        public string Corrente
        {
            get { return getVarS("Corrente"); }
        }

        /// <summary>
        /// Written by recalc with the uniform-flow depth vi.hu; also shown by getIdroInfo.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Tirante idrico medio")]
        [Description("Tirante idrico")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double h
        {
            get { return getVarD("h"); }
        }

        /// <summary>
        /// This and the following properties up to Qc have Browsable(false), so the property grid
        /// does not show them, and no method in this file writes them.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Carico totale")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double H
        {
            get { return getVarD("H"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Corda")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Corda
        {
            get { return getVarD("Corda"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Perimetro bagnato")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Chi
        {
            get { return getVarD("Chi"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Superficie bagnata")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Sigma
        {
            get { return getVarD("Sigma"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Raggio idraulico")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Ri
        {
            get { return getVarD("Ri"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Tirante critico")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double hc
        {
            get { return getVarD("hc"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Velocità critica")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Vc
        {
            get { return getVarD("Vc"); }
        }

        [Description("Numero di Froude")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Froude
        {
            get { return getVarD("Froude"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Zita")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Zita
        {
            get { return getVarD("Zita"); }
        }

        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [Description("Portata di stato critico")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Qc
        {
            get { return getVarD("Qc"); }
        }

        /// <summary>
        /// Freeboard; getTooltip shows it only in the "Verifica idraulica" view.
        /// </summary>
        [FilterColor(true)]
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Franco")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Franco
        {
            get { return getVarD("Franco"); }
        }

        /// <summary>
        /// Read-only here; hidden for both the "prfcor" and "briglie" extensions, as is tc.
        /// </summary>
        [DisplayName("Coeff.udometrico")]
        [Description("Coefficiente udometrico [l/s/ha]")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double u
        {
            get { return getVarD("u"); }
        }

        [SdM(uSdM.min, uSdM.min)]
        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione")]
        [Category(catCaratteristicheIdrauliche)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tc
        {
            get { return getVarD("tc"); }
        }

        [Description("Intensità di pioggia")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double intensità
        {
            get { return getVarD("intensità"); }
        }

        [Description("Area colante totale")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double SumAc
        {
            get { return getVarD("SumAc"); }
        }

        [Description("Phi medio")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double AvgPhi
        {
            get { return getVarD("AvgPhi"); }
        }

        [Description("Volume proprio della rete")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Wo
        {
            get { return getVarD("Wo"); }
        }

        /// <summary>
        /// The range-checked setter limits it to [0;100]. copyFrom copies it, and loadExternalData
        /// reads it from the fifth field of a row.
        /// </summary>
        [FilterColor(true)]
        [SdM(uSdM.ha, uSdM.ha)]
        [Range("[0;100]")]
        [DisplayName("Area colante")]
        [Description("Area colante")]
        [Category(catDatiQPioggia)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Decimal(2)]
        public double Ac
        {
            get { return getVarD("Ac"); }
            set { setVarRange("Ac", value); }
        }

        /// <summary>
        /// Runoff coefficient limited to [0;1]; copied by copyFrom and imported from the sixth
        /// field of a row.
        /// </summary>
        [FilterColor(true)]
        [Range("[0;1]")]
        [DisplayName("Coeff.di afflusso")]
        [Description("Coefficiente di afflusso medio")]
        [Category(catDatiQPioggia)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVarRange("Phi", value); }
        }

        /// <summary>
        /// Copied by copyFrom and imported from the seventh field of a row, with the [0;100] range
        /// check applied by the setter.
        /// </summary>
        [Range("[0;100]")]
        [DisplayName("Volume piccoli invasi")]
        [Description("Volume piccoli invasi [mc/ha]\r\nParametro utilizzato con i metodi di invaso/Iannelli")]
        [Category(catDatiQPioggia)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Wp
        {
            get { return getVarD("Wp"); }
            set { setVarRange("Wp", value); }
        }

        /// <summary>
        /// Integer value limited to [0;60]; imported from the eighth field with Convert.ToInt32, so
        /// a decimal value in that field throws.
        /// </summary>
        [Range("[0;60]")]
        [DisplayName("Tempo di ruscellamento")]
        [Description("Tempo di ruscellamento [min]\r\nParametro utilizzato con i metodi cinematici/corrivazione")]
        [Category(catDatiQPioggia)]
        [Position(-1, -1, 0)]
        public int tr
        {
            get { return getVarI("tr"); }
            set { setVarRange("tr", value); }
        }

        /// <summary>
        /// Passed with gamma to libf_Idrogeologia.calc_pendenzaCompensazioneBriglia inside recalc.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Dimensioni medie")]
        [Description("Dimensioni medie del materiale dell'alveo")]
        [Category(catMateriale)]
        public double d50
        {
            get { return getVarD("d50"); }
            set { setVar("d50", value); }
        }

        [SdM(uSdM.kg_mc, uSdM.kg_mc)]
        [DisplayName("Peso specifico")]
        [Description("Peso specifico del materiale dell'alveo")]
        [Category(catMateriale)]
        public double gamma
        {
            get { return getVarD("gamma"); }
            set { setVar("gamma", value); }
        }

        /// <summary>
        /// recalc divides by this height to get the number of check dams, and it runs only when the
        /// height is above zero, so that division never uses a zero divisor.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza briglia")]
        [Description("Altezza di una eventuale briglia")]
        [Category(catBriglie)]
        public double Hbriglia
        {
            get { return getVarD("Hbriglia"); }
            set { setVar("Hbriglia", value); }
        }

        /// <summary>
        /// Stored by recalc as the compensation slope times 100, i.e. in percent.
        /// </summary>
        [DisplayName("Pendenza compensazione")]
        [Description("Pendenza di compensazione in %")]
        [Category(catBriglie)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ic
        {
            get { return getVarD("ic"); }
        }

        /// <summary>
        /// Set by recalc to length * (slope/100 - Ic) / Hbriglia; for example length 1000, slope 1,
        /// Ic 0.004 and Hbriglia 2 give 1000 * 0.006 / 2 = 3.
        /// </summary>
        [DisplayName("Numero briglie")]
        [Description("Numero di briglie")]
        [Category(catBriglie)]
        public int Nbriglie
        {
            get { return getVarI("Nbriglie"); }
        }
        #endregion PROPRIETA

        #region Attributes
        /// <summary>
        /// Category names for the property grid; it sorts categories alphabetically, so the leading
        /// letters set their order.
        /// </summary>
        private const string catGeometria = "C) Geometria";
        private const string catDatiQPioggia = "D) Dati portata di pioggia";
        private const string catCaratteristicheIdrauliche = "K) Caratteristiche Idrauliche";
        private const string catMateriale = "M) Materiale";
        private const string catBriglie = "S) Briglie";
        #endregion Attributes

        /// <summary>
        /// Leaves the object uninitialised; add() calls createDataRow and setDefault on objects
        /// built this way.
        /// </summary>
        public pelleTro(csiComponent component) : base(component)
        {

        }
        /// <summary>
        /// Runs init immediately after the base constructor.
        /// </summary>
        public pelleTro(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Lets the caller choose whether init runs.
        /// </summary>
        public pelleTro(csiComponent component,int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Defaults are copied from the object the component returns for this type, and then a
        /// fresh name is assigned. A zero slope is replaced with 0.001 because getCheck rejects a
        /// zero slope and recalcQuote and the profile use it as a gradient.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            if (pendenza == 0)
                pendenza = 0.001;
        }

        public override string objectName()
        {
            return "Alveo";
        }
        public override string objectListName()
        {
            return "Alvei";
        }
        /// <summary>
        /// Type id 254; add() and loadExternalData repeat this literal when they look up typologies
        /// and objects.
        /// </summary>
        public override int csiType()
        {
            return 254;
        }
        /// <summary>
        /// Maps display modes 1 to 5 to icon ids; any other mode gets the same icon as mode 1.
        /// </summary>
        public override int getIcon(int mode)
        {
                if (mode == 1)
                    return 1220;
                if (mode == 2)
                    return 1106;
                if (mode == 3)
                    return 1107;
                if (mode == 4)
                    return 1105;
                if (mode == 5)
                    return 1108;

                return 1220;

        }
        public override bool isCalcObj()
        {
            return true;
        }

        /// <summary>
        /// Builds a hover text from the name plus length and slope, or length and flows, depending
        /// on draw mode, view and extension; for draw modes above 3 only the name line is returned.
        /// Length is formatted with "0.##", so 12.345 shows as "12.35", while the slope is printed
        /// unformatted.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string sTemp = objectName() + " " + Nome + "\n";
            string sExt = getExt();
            if (mode.drawmode <= 1)
            {
            
                // The "prfcor" extension shows length and design flow, whatever the view.
                if (sExt != "prfcor")
                {

                    if (!mode.viewmodeName.Equals("Verifica idraulica"))
                    {
                        csiTipologia riffinfo = getTipologia();
                        sTemp += "L=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
                    }
                    else if (mode.viewmodeName.Equals("Verifica idraulica"))
                    {
                        // In the hydraulic-check view the text adds flow, velocity and freeboard,
                        // each rounded to two decimals.
                        sTemp += "L=" + Lunghezza.ToString("0.##") + " m\r\nQ=" + Qo.ToString("0.##") + " mc/s" +
                                        " V=" + V.ToString("0.##") + " m/s" +
                                        " Franco=" + Franco.ToString("0.##") + " m\r\n";
                    }
                }
                else
                {
                    sTemp += "L=" + Lunghezza.ToString("0.##") + " m\r\nQ=" + Qo.ToString("0.##") + " mc/s\r\n";
                }
            }
            else if (mode.drawmode == 2)
            {
                sTemp += "L=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
            }
            else if (mode.drawmode ==3)
            {
                csiTipologia riffinfo = getTipologia();
                sTemp += "L=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
            }
            return sTemp;
        }

        /// <summary>
        /// The base check runs first, and its failure is returned unchanged. Verify mode then
        /// rejects only a zero slope; chart mode rejects a zero roughness before a zero slope.
        /// Every other mode passes.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck check = base.getCheck(mode);
            if (!(check.bResult))
                return check;

            if (mode == checkMode.verify)
            {
                if (pendenza == 0)
                    return csiCheck.getFalse("Pendenza nulla");
            }
            else if (mode == checkMode.chart)
            {
                if (K == 0)
                    return csiCheck.getFalse("Scabrezza non assegnata");
                else if (pendenza== 0)
                    return csiCheck.getFalse("Pendenza nulla");
                else
                    return csiCheck.getTrue();

            }
                
            return csiCheck.getTrue();

        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The source must be a pelleTro, otherwise the cast throws. Only these fields are
            // copied beyond what base.copyFrom copies.
            pelleTro c = (pelleTro)csiObj;
            // Ac, Phi and Wp go through their range-checked setters, so out-of-range source values
            // are handled the same way as user input.
            Tipologia = c.Tipologia;
            pendenza = c.pendenza;
            Ac = c.Ac;
            Phi = c.Phi;
            Wp = c.Wp;

        }
        public override string[] getIdroInfo()
        {
            getVarD("Qo");
            getVarD("V");
            getVarD("h");
            // Produces a single line, e.g. Qo=1.5, V=2.345, h=0.5 give "Qo=1.5mc/s V=2.35m/s
            // h=0.5m".
            string sTemp2 = "Qo=" + Qo.ToString("0.##") + "mc/s V=" + V.ToString("0.##") + "m/s h=" + h.ToString("0.##") + "m";
            return new string[] { sTemp2 };
        }
        /// <summary>
        /// Starts from the base list and always adds Tipologia, Origine and Recapito. "prfcor"
        /// hides the runoff, check and flow-result fields. "briglie" hides the same fields apart
        /// from V, h and Corrente, which recalc fills for check-dam design.
        /// </summary>
        public override string[] getHideProperties()
        {
            
            List<string> lv = new List<string>(base.getHideProperties());
            lv.AddRange(new string[] { "Tipologia", "Origine", "Recapito"});
            string sExt = getExt();
            if (sExt.Equals("prfcor"))
                lv.AddRange(new string[] { "Ac", "Phi", "Wp", "tr", "Altezza", "V", "Qmax", "pendenza_calc",
                "lunghezza_calc", "K", "h", "Franco", "u", "tc", "VerificaIdraulica", "Corrente" });
            else if (sExt.Equals("briglie"))
                lv.AddRange(new string[] { "Ac", "Phi", "Wp", "tr", "Altezza", "Qmax", "pendenza_calc",
                "lunghezza_calc", "K",  "Franco", "u", "tc", "VerificaIdraulica"});
            return lv.ToArray();
        }
        /// <summary>
        /// Permette aggiungere una nuova asta con il nome indicato e le coordinate indicate
        /// </summary>
        /// <param name="Name">nome da assegnare alla nuova asta</param>
        /// <param name="coords">coordinate dell'asta</param>
        /// <returns>oggetto pelleTro</returns>
        public static pelleTro add(csiComponent component, string Name, point3D[] coords)
        {
            
            // Territory origin offsets; the incoming coordinates are absolute and are stored
            // relative to this origin.
            double Xtrasl  = csiEMTrasporto.territorio.getX(0);
            double Ytrasl = csiEMTrasporto.territorio.getY(0);
            pelleTro newObj = new pelleTro(component);
            newObj.createDataRow();
            newObj.setDefault();
            // The requested name is used only when no object of this type already has it;
            // otherwise the name from setDefault stays.
            if (Equals(component.getObject(newObj.csiType(), "Nome", Name), null))
                newObj.Nome = Name;

            //solo la prima volta sottrae le coordinate, poi modifica i valori in coordinate relative
            foreach (point3D pt in coords)
            {
                // point3D is modified through the foreach variable, so it is a reference type, and
                // the caller's points are shifted in place and stay relative afterwards.
                pt.x = pt.x - Xtrasl;
                pt.y = pt.y - Ytrasl;
            }
            //queste coordinate vengono salvate relative e non corrette!
            newObj.saveCoords(0, coords);
            
            // The typology is the first type-254 typology matching "Sagoma.trapezia", assigned
            // before the object is registered with the component.
            newObj.Tipologia = component.getFirstTipologia(254 ,"Sagoma.trapezia").Nome;
            component.addNewObject(newObj);
            return newObj;

        }
        /// <summary>
        /// Creates a channel section between the two picked points, linked to this channel's name
        /// and link, and draws it in the current mode only if creation returned an object.
        /// </summary>
        public override void addSezione(IEdsCADView view, point2D pt1, point2D pt2)
        {
            csiDrawMode mode = view.getCsiDrawMode();
            csiSezioneAlveo newsezione = null;
            newsezione = csiSezioneAlveo.add(component,Nome,getLink(), new point2D[] { pt1, pt2});
            if (!Equals(newsezione, null))
                newsezione.draw(mode);
        }
        /// <summary>
        /// Commands are keyed by title, and Dictionary.Add throws if the base list already holds
        /// the same title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            ///task 5881 - aggiunta comando nel menu
            csiActionCommand CCom = new csiActionCommand(component, this);
            // Command 12 is the stage-discharge entry, available in the edit, CAD and list views.
            CCom.cmd = 12;
            CCom.ot_type = csiType();
            CCom.objID = ID;
            CCom.title = "Scala di Deflusso";
            CCom.icon = 250;
            CCom.bDataEditView = true;
            CCom.bCADView = true;
            CCom.bDataListView = true;
            commands.Add(CCom.title, CCom);
            string sExt = getExt();
            if (sExt == "prfcor")
            {
                CCom = new csiActionCommand(component, this);
                // The profile command takes the next free number after the existing commands and
                // targets record type 3167, the type that ExecuteAction clears and fills.
                CCom.cmd = commands.Count + 1;
                CCom.bSend2obj = true;
                CCom.ot_type = 3167;
                CCom.icon = 248;
                CCom.title = "Profilo corrente";
                CCom.bDataEditView = true;
                CCom.bDataListView = true;
                CCom.bCADView = true;
                commands.Add(CCom.title, CCom);
            }
            
            return commands;
        }

        /// <summary>
        /// For list command 1, modes 1 to 3 choose the column set (geometry, runoff data, hydraulic
        /// results); other commands and modes pass through unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
           if (ac.cmd == 1)
            {
                if (ac.mode == 1)
                {
                    ac.columns = "Nome;Tipologia;spessore;Lunghezza;pendenza";
                }
                else if (ac.mode == 2)
                {
                    ac.columns = "Nome;Tipologia;Ac;Phi;Wp";
                }
                else if (ac.mode == 3)
                {
                    ac.columns = "Nome;Tipologia;Lunghezza;pendenza;Qo;V;Qmax;Gr;Verifica";
                }
            }
            return ac;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command key is looked up in the same dictionary getCommands builds, so the
            // titles there decide which branch below runs.
            string commandkey = component.getCommandKey(getCommands(), action);
            // Action 99 for the slope field re-levels the stored vertices from the first point's
            // current elevation, so a slope edit is applied straight away.
            if (action == 99 && param3.Equals("pendenza"))
            {
                coords = loadCoords(0); //in base 0
                if (!Equals(coords, null))//recalcola le quote dei punti in base alla pendenza ed alla quota di progetto
                    recalcQuote(coords[0].z);

                return true;
            }
            else if (commandkey.StartsWith("Assegna"))
            {
                // The remaining steps need the vertex list and the territory; both are loaded only
                // if they are not set yet, and the territory falls back to the parent object.
                if (Equals(coords, null))
                    coords = loadCoords(0);
                if (Equals(csiEMTrasporto.territorio, null))
                    csiEMTrasporto.territorio = (csiTerritorio)getParent();

                double Xtrasl = csiEMTrasporto.territorio.getX(0);
                double Ytrasl = csiEMTrasporto.territorio.getY(0);


                // Ground elevation at the absolute position of the first vertex; Qin is how far
                // the stored invert lies below the ground there, offered as the default input.
                double z = csiEMTrasporto.territorio.getZ(Xtrasl + coords[0].x, Ytrasl + coords[0].y, uSdM.cm);
                //prendo ultimo elemento della polilinea
                double z1 = csiEMTrasporto.territorio.getZ(Xtrasl + coords[coords.Length - 1].x, Ytrasl + coords[coords.Length - 1].y, uSdM.cm);

                double Qin = z - coords[0].z;
                double Qout = z1 - coords[coords.Length - 1].z;

                string sQin = Qin.ToString("0.##");
                string sQout = Qout.ToString("0.##");
                // A cancelled or empty entry for either depth ends the command with nothing
                // changed.
                sQin = csiActionCommand.getInputNumber(component, this, "Q iniziale", "", sQin, 0);
                if (Equals(sQin, null) || sQin.Equals(""))
                    return true;
                sQout = csiActionCommand.getInputNumber(component, this, "Q finale", "", sQout, 0);
                if (Equals(sQout, null) || sQout.Equals(""))
                    return true;
                if (!sQin.Equals("") && !sQout.Equals(""))
                {
                    Qin = Convert.ToDouble(sQin);
                    Qout = Convert.ToDouble(sQout);

                    z = csiEMTrasporto.territorio.getZ(Xtrasl + coords[0].x, Ytrasl + coords[0].y, uSdM.cm);
                    // New first elevation = ground - entered depth; ground 100 and depth 2 give
                    // 98.
                    double zini = z - Qin; //QUOTA DEL PRIMO PUNTO
                    // Depth difference over length, in percent: depths 2 and 1.5 over length 100
                    // give (0.5 / 100) * 100 = 0.5.
                    pendenza = (Qin - Qout) / Lunghezza*100; //PENDENZA

                    coords[0].z = zini;
                    saveCoords(0, coords);
                    // The new first elevation is saved and then passed to recalcQuote, which
                    // recomputes the other vertices from the new slope.
                    recalcQuote(zini);
                    // Redraws only when the sender's runtime type name is edsCADView, since only
                    // that sender supplies a draw mode.
                    if (sender.GetType().Name.Equals("edsCADView"))
                    {
                        redraw(((IEdsCADView)sender).getCsiDrawMode());
                    }
                }
                return true;
            }
            else if (commandkey.Equals("Profilo corrente"))
            {
                // recalc in this class returns true in every case, so the prompt always follows.
                if (recalc("@profilo"))
                {
                    // The starting depth must lie below a fixed maximum of 2 and defaults to 1; an
                    // empty or "0" answer, or any value of 2 or more, ends the command without a
                    // calculation.
                    double hmax = 2;
                    double hini = hmax*0.5;
                    string sTemp = ExtConvert.ToString(hini);
                    sTemp = csiActionCommand.getInputNumber(component, this, "Inserire altezza iniziale", "[0.1;"+ hmax.ToString()+"]", sTemp, 300);
                    if (Equals(sTemp, null) || sTemp.Equals("")|| sTemp.Equals("0"))
                        return true;
                    hini = ExtConvert.ToDouble(sTemp);
                    if (hini>= hmax)
                        return true;
                    PrfCor Profilo = new PrfCor();
                    Profilo.tipocalcolo = 0;
                    Profilo.ho = hini;
                    // The profile takes the slope as a fraction, so 0.5% becomes 0.005, together
                    // with design flow, section, length and the channel sections from
                    // getSezioniAlveo.
                    Profilo.pend = pendenza / 100;
                    Profilo.Q = Qo;
                    Profilo.sez = sez;
                    Profilo.L = Lunghezza;
                    Profilo.Calculate(getSezioniAlveo(), Qo, hini, 0);
                    // Existing type-3167 records are replaced only when the calculation returns
                    // rows; with no rows the older records stay and are shown again.
                    if (Profilo.results.Count > 0)
                    {
                        component.clearData(3167);
                        foreach (PrfCor.DatiProfilo profilocorrente in Profilo.results)
                        {
                            csiPrfCorData.add(component, profilocorrente.h, 
                                    profilocorrente.E, profilocorrente.DE,
                                    profilocorrente.J, profilocorrente.Jm,
                                    profilocorrente.DS, profilocorrente.S,
                                    profilocorrente.Spinta);
                        }
                    }
                    // Opens the list editor on the profile records whatever the calculation
                    // returned.
                    csiActionCommand.ShowListEditor(component, this, 3167, commandkey, true);
                }
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Fixed mean height used by recalc for its rectangular section.
        /// </summary>
        double getAltezzaMedia()
        { 
            return 3;
        }
        /// <summary>
        /// Fixed mean width used by recalc for its rectangular section.
        /// </summary>
        double getLarghezzaMedia()
        {
            return 10;
        }

        /// <summary>
        /// Fixed mean slope in percent; recalc divides it by 100, so the uniform-flow calculation
        /// uses 0.01.
        /// </summary>
        double getPendenzaMedia()
        {
            return 1;
        }
        /// <summary>
        /// Fixed roughness handed to the rectangular section in recalc.
        /// </summary>
        double getKMedio()
        {
            return 0.01;
        }

        /// <summary>
        /// Resolves the expression "&lt;main object name&gt;.Zini"; a missing main object or any
        /// exception during resolution falls back to the base value.
        /// </summary>
        public override double getZini()
        {
            try
            {
                csiObject parent = component.getMainObject();
                if (!Equals(parent,null))
                {
                    return csiParser.resolveD(component, parent.objectName()+ ".Zini");
                }
            }
            catch
            {
            }
            return base.getZini();
        }


        /// <summary>
        /// Rewrites every vertex elevation from the first elevation, the ground surface and the
        /// slope, then saves the list. With fewer than two vertices nothing changes.
        /// </summary>
        public override void recalcQuote(double ZIni)
        {
            if (Equals(coords, null))
                coords = loadCoords(0);
            if (coords.Length < 2)
                return;
            // The offsets are read from the territory held before the next line replaces it with
            // the component's territory.
            double Xtrasl = csiEMTrasporto.territorio.getX(0);
            double Ytrasl = csiEMTrasporto.territorio.getY(0);
            csiEMTrasporto.territorio = (csiTerritorio)component.getTerritorio();
            //recupera quota terreno
            double xref = Xtrasl + coords[0].x;
            double yref = Ytrasl + coords[0].y;
            coords[0].z = ZIni; //uso ZINI anche per il primo punto
            //contemporaneamente armonizzo anche le quote dell'asta
            double delta_z = csiEMTrasporto.territorio.getZ(xref, yref, uSdM.cm) - ZIni; //DIFFERENZA TRA LA QUOTA SUL PRIMO PUNTO DEL TERRENO E LA SUA QUOTA

            for (int i = 2; i <= coords.Length; ++i)
            {

                // getProg takes the 1-based vertex number i, while coords is indexed by i - 1; the
                // value is divided by 100.
                double prog = csiRappresentazioneMultiLinea.getProg(this, i) / 100;
                double x = Xtrasl + coords[i - 1].x;
                double y = Ytrasl + coords[i - 1].y;
                double z = csiEMTrasporto.territorio.getZ(x, y, uSdM.cm);
                // Each vertex gets ground minus (cover - progress * slope/100). With cover 2,
                // progress 50, slope 1 and ground 99, Delta_z is 1.5 and z is 97.5.
                double Delta_z = delta_z - prog * pendenza / 100;
                coords[i - 1].z = z - Delta_z;
            }
            for (int i = 2; i <= coords.Length; ++i)
            {
                double z = csiEMTrasporto.territorio.getZ(Xtrasl + coords[i - 2].x, Ytrasl + coords[i - 2].y, uSdM.cm);
                double z1 = csiEMTrasporto.territorio.getZ(Xtrasl + coords[i - 1].x, Ytrasl + coords[i - 1].y, uSdM.cm);
                double delta_z0 = z - coords[i - 2].z;
                double delta_z1 = z1 - coords[i - 1].z;
                double prog = csiRappresentazioneMultiLinea.getProg(this, i) / 100 - csiRappresentazioneMultiLinea.getProg(this, i - 1) / 100;
                double p = (delta_z1 - delta_z0) / prog; //PENDENZA
            }
            saveCoords(0, coords);
        }

        /// <summary>
        /// Sets this channel's first elevation to the last elevation of the previous element. Both
        /// vertex lists are reloaded from storage first, so in-memory edits that have not been
        /// saved are replaced. A null element or a missing vertex list returns false.
        /// </summary>
        public override bool collegaAlPrecedente(csiEMTrasporto precElem, bool bInverted)
        {
            if (Equals(precElem, null))
                return false;
            precElem.coords = precElem.loadCoords(0);
            if (Equals(precElem.coords, null))
                return false;
            coords = loadCoords(0);
            if (Equals(coords, null))
                return false;
            coords[0].z = precElem.coords[precElem.coords.Length - 1].z;
            saveCoords(0, coords);
           return true;
        }
        /// <summary>
        /// getVerificaIdraulica returns null in this class, so the result comes from the base
        /// class.
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica vIdr = null;
            vIdr = getVerificaIdraulica(mode);
            if (!Equals(vIdr, null))
                return vIdr;
            if (!Equals(vIdr, null))
                return vIdr;
            return base.getVerifica(mode);
        }


        #region TASK 4688 - gestione dati importati in attesa di poter usare il comando MultiCAD.addAlveo
        /// <summary>
        /// External import is offered in every mode.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            return true; 
        }


        /// <summary>
        /// File dialog filter in the "description|patterns" form, accepting csv, dat and txt files.
        /// </summary>
        public override string getFilterImportData(int mode)
        {
            return "File di testo con alvei|*.csv;*.dat;*.txt";
        }

        /// <summary>
        /// Reads semicolon-separated rows: name, coordinate list "x1,y1,x2,y2,...", typology, then
        /// optional slope, Ac, Phi, Wp and tr. Each row adds one channel, whose elevations are
        /// levelled from the main object's Zini. Numbers are parsed with Convert, so they follow
        /// the current culture.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            double zini = 0;
            csiEMTrasporto.territorio = (csiTerritorio)component.getTerritorio();
            if (Equals(csiEMTrasporto.territorio, null))
                return false;
            double Xtrasl = csiEMTrasporto.territorio.getX(0);
            double Ytrasl = csiEMTrasporto.territorio.getY(0);
            zini = csiParser.resolveD(component, component.getMainObject().objectName() + ".Zini");
            StreamReader sr = new StreamReader(filename);
            // The first line is read and discarded as a header before the loop starts.
            string line = sr.ReadLine();
            line = sr.ReadLine();
            while (!Equals(line, null))
            {
                //skip empty lines and comment lines
                if (line.Equals("") || line.Trim().Equals("") || line[0] == '#')
                {
                    line = sr.ReadLine();
                    continue;
                }
                string[] tks = line.Split(';');
                // Rows with fewer than three fields are skipped.
                if (tks.Length >= 3)
                {
                    // The object returned for type 254 at index 0 gets a new data row and defaults
                    // before it is filled and registered.
                    pelleTro v = (pelleTro)(component.getObject(254, 0));
                    v.createDataRow();
                    v.setDefault();
                    v.Nome = tks[0];
                    string[] str_coords = tks[1].Split(',');
                    // Fewer than two points or an odd count stops reading all remaining rows, yet
                    // the method still returns true.
                    if (str_coords.Length < 4 || (str_coords.Length % 2) != 0)
                    {
                        //errore!!!
                        break;
                    }
                    point3D[] coords = new point3D[str_coords.Length / 2];
                    int iidx = 0;
                    for (int i = 1; i <= str_coords.Length; i+=2)
                    {
                        // File coordinates are multiplied by 100 and then made relative to the
                        // territory origin, so 12.5 becomes 1250 before the shift.
                        coords[iidx] = new point3D(Convert.ToDouble(str_coords[i - 1]) * 100, Convert.ToDouble(str_coords[i]) * 100);
                        coords[iidx].x -= Xtrasl;
                        coords[iidx].y -= Ytrasl;
                        iidx++;
                    }
                    v.saveCoords(0, coords);
                    // A leading '?' means the rest of the field is resolved with findTipologia,
                    // and its name is stored only if a typology is found; otherwise the field is
                    // stored as it is.
                    if (tks[2][0].Equals('?'))
                    {
                        csiTipologia tipo = findTipologia(tks[2].Substring(1));
                        if (!Equals(tipo, null))
                            v.setVar("Tipologia", tipo.Nome);
                    }
                    else
                    {     
                        v.setVar("Tipologia", tks[2]);
                    }
                    if (Equals(v.Tipologia, null))
                    {
                        // If the typology is still null, the component's default typology for this
                        // type is used.
                        v.setVar("Tipologia", component.getDefaultTipologia(v.csiType()));
                    }
                    if (tks.Length >= (3+1))
                    {
                        v.pendenza = Convert.ToDouble(tks[3]);
                    }
                    if (tks.Length >= (4+1))
                    {
                        v.Ac = Convert.ToDouble(tks[4]);
                    }
                    if (tks.Length >= (5+1))
                    {
                        v.Phi = Convert.ToDouble(tks[5]);
                    }
                    if (tks.Length >= (6+1))
                    {
                        v.Wp = Convert.ToDouble(tks[6]);
                    }
                    if (tks.Length >= (7+1))
                    {
                        v.tr = Convert.ToInt32(tks[7]);
                    }
                    // Elevations are computed after slope and coordinates are set, because
                    // recalcQuote uses both.
                    v.recalcQuote(zini);
                    component.addNewObject(v);
                }
                line = sr.ReadLine();
            }
            sr.Close();

            return true;
        }

        #endregion




        /// <summary>
        /// Returns no hydraulic check for this type.
        /// </summary>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            return null;
        }


        /// <summary>
        /// Runs only when both the design flow and the check-dam height are positive, and returns
        /// true either way. It builds a rectangular section from the fixed mean values and solves
        /// uniform flow. It then writes depth, velocity, regime, compensation slope in percent and
        /// number of check dams, and refreshes.
        /// </summary>
        public override bool recalc(string name)
        {
            if (Qo > 0 && Hbriglia>0)
            {
                double p = getPendenzaMedia();
                double k = getKMedio();
                double b = getLarghezzaMedia();
                double l = getLunghezza(0);
                double h = getAltezzaMedia();

                // Section "R" is 10 wide and 3 high with Manning-Strickler roughness 0.01, at a
                // slope of 1/100, carrying Qo.
                VerIdr vi = new VerIdr(new sezRett("R", b, h, 0, sezIdr.TipoFormulaPL.MS, k), p / 100, Qo);

                setVar("h", vi.hu);
                setVar("V", vi.sez.getVu(vi.hu, vi.pend));
                // A uniform depth above the critical depth is recorded as slow (subcritical) flow
                // and one below it as fast (supercritical); equal depths mean critical flow.
                if (vi.hu > vi.hc)
                    setVar("Corrente", "corrente lenta"); //CORRENTE LENTA
                else if(vi.hu < vi.hc)
                    setVar("Corrente", "corrente veloce"); //CORRENTE VELOCE
                else
                    setVar("Corrente", "corrente in stato critico");  //CORRENTE IN STATO CRITICO

                double Ic = libf_Idrogeologia.calc_pendenzaCompensazioneBriglia(gamma, d50, vi);
                setVar("ic", Ic*100);
                // Ic is a fraction while p is in percent, hence p / 100 here and Ic * 100 for the
                // stored ic.
                double Nb = l * (p / 100 - Ic) / Hbriglia;
                setVar("Nbriglie", Nb);
                refresh();
            }
            return true;
        }

        /// <summary>
        /// Returns one sezAlveo for each type-576 object whose Link equals this channel's name,
        /// named S1, S2, ... in order; no data is copied from those objects, and the array is empty
        /// when none match.
        /// </summary>
        public sezAlveo[] makeSezioni()
        {
            List<sezAlveo> tSez = new List<sezAlveo>();
            csiObject[] coll = component.getObjects(576, "Link", Nome);
            if (!Equals(coll, null))
                for (int i = 1; i<= coll.Length; i++)
                {
                    sezAlveo newsez = new sezAlveo("S" + i.ToString(), sezIdr.TipoFormulaPL.MS);
                    tSez.Add(newsez);
                }
            return tSez.ToArray();
        }

        public void veridr()
        {
        }
        /// <summary>
        /// Only the "Qo" variable opens a calculation; the value passed in is always returned
        /// unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qo"))
            {
                csiObject cObj = null;
                ///Task 4718 - passo ingegn i parametri a e n che ci sono per tale tr delle opere di attraversamento  ed anche ingegn
                string sMet = "Giandotti";
                // sMet is set to "Giandotti" just above, so the type-3030 object is the one looked
                // up.
                if (sMet.Equals("Giandotti"))
                    cObj = component.getObject(3030, 1);
                else if (sMet.Equals("Ventura"))
                    cObj = component.getObject(3031, 1);
                else if (sMet.Equals("Pasini"))
                    cObj = component.getObject(3032, 1);
                else if (sMet.Equals("Kirpich"))
                    cObj = component.getObject(3033, 1);
                else if (sMet.Equals("Viparelli"))
                    cObj = component.getObject(3034, 1);
                else if (sMet.Equals("Metodo Razionale"))
                    cObj = component.getObject(3035, 1);
                if (!Equals(cObj, null))
                {
                    // The a and n parameters are copied from the type-3122 object when it exists.
                    csiObject ingegn = component.getObject(3122, 1);
                    if (!Equals(ingegn, null))
                    {
                        cObj.setVar("a", ingegn.getVarD("a"));
                        cObj.setVar("n", ingegn.getVarD("n"));
                    }
                    if (!sMet.Equals("Ventura"))
                        cObj.setVar("L", Math.Round(Lunghezza / 1000, 2));
                    csiActionCommand.ShowCalc(component, this, cObj.csiType());
                }
                
                return value;
            }
            return value;
        }
        public override string[] getChartList()
        {
            return new string[] { "h-Q" };
        }


        /// <summary>
        /// Only mode 1 produces a series; other modes return an empty chart object, and a null
        /// section returns null.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            // se non è stata restituita alcuna sezione idraulica, termina senza dati
            if (Equals(sez, null))
                return null;

            // ricava l'altezza massima
            double Hmax = sez.getHTot();

            // crea gli oggetti di restituzione
            csiChartData _return = new csiChartData();
            csiSeriesDataChart DataChart = null;

            // caso h-Q

            if (mode.mode == 1)
            {
                _return.Title = "Scala Deflusso h-Q";
                DataChart = new csiSeriesDataChart("Scala Deflusso", "Q[mc/s]", "h", csiChartType.Line);
                // Samples the depth in 0.01 steps from 0.01 up to the section's total height; each
                // point is (discharge rounded to two decimals, depth), with the slope taken as a
                // fraction.
                for (double h = 0.01; h <= Hmax; h += 0.01)
                {
                    double Q = sez.getQu(h, pendenza / 100);
                    DataChart.addPoint(Math.Round(Q, 2), h);
                }
                _return.addSeries(DataChart);
            }

            return _return;
        }

        /// <summary>
        /// Draws through the type-663 section object named selSezioneTipo, if one exists; the
        /// returned array is empty in either case.
        /// </summary>
        public override point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse,
                                    point2D[] terreno, string selSezioneTipo)
        {
            List<point3D> _sez = new List<point3D>();
            mode.cadView();
            csiSezioneBriglia cObj = (csiSezioneBriglia)component.getObject(663, "Nome", selSezioneTipo);
            if (cObj != null)
            {
                cObj.drawSezione(mode, Prog, rif, Qp_asse, terreno, false);
            }
            return _sez.ToArray();
        }

        /// <summary>
        /// Makes the grid show a fixed drop-down with no free text. For the "Categoria" property
        /// the values come from _ListofCategorie; other properties get null.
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {

                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                {
                    return new StandardValuesCollection(_ListofCategorie);

                }


                return null;
            }
        }
        /// <summary>
        /// Static list shared by every instance; nothing in this file fills it.
        /// </summary>
        public static string[] _ListofCategorie= null;

    }
}
