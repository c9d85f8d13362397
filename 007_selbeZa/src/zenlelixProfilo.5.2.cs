/*
 * Defines a profile object whose settings are kept as named variables through getVar/setVar and
 * shown as grouped property-grid entries, plus the routines that compute on the profile. The
 * nested dataPic holds one stake along the profile with its elevations and confluence links, and
 * sorts by Progressiva. calculate2 runs stake generation, then segment generation and volume
 * calculation, reporting progress through component.executeProcess; any failing stage ends the run
 * with its message. Segments and volumes are computed only when bSezioniScavo is true after the
 * first stage, which is forced for the "prf" extension. calculateStat reports minimum and maximum
 * cover over the stakes, and makeTavola lays out a drawing sheet with plan, profile and section
 * views.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using selbeZa;


namespace selbeZa
{
    public partial class zenlelixProfilo : zenlelixAnnotation, IZenlelixPolyline, IGroup
    {
        /// <summary>
        /// Elementi del gruppo
        /// </summary>
        [Description("Elementi del gruppo")]
        [Category("A) Generale")]
        [Position(0, -1, 0)]
        [Browsable(false)]
        public zenlelixObjectInSelection[] Elementi
        {
            // Decodes the "Elementi" variable, a ';'-separated list whose entries are "0" for an
            // empty slot or "Code.ID". For example "12.5;0;208.7" gives three slots with the
            // second null. The result is rebuilt from the stored string on every read.
            get
            {
                string sValue = getVarS("Elementi");
                // An empty string or a lone "0" means no elements at all, so the caller gets null
                // rather than an empty array.
                if (sValue.Equals("") || sValue.Equals("0")) return null;
                string[] elem = sValue.Split(new char[] { ';' });
                if (elem.Length == 0) return null;
                zenlelixObjectInSelection[] selezione = new zenlelixObjectInSelection[elem.Length];
                for (int iCount = 1; iCount <= elem.Length; iCount++)
                {
                    // A "0" entry keeps its slot as null, so positions in the array match
                    // positions in the stored list.
                    if (elem[iCount - 1].Equals("0"))
                        selezione[iCount - 1] = null;
                    else
                    {
                        string[] s = elem[iCount - 1].Split(new char[] { '.' });
                        // Entries that do not split into exactly two parts stay null, and so do
                        // entries whose object cannot be found.
                        if (s.Length == 2)
                        {
                            // Convert.ToInt32 throws on non-numeric parts, so a malformed entry
                            // stops the whole getter rather than leaving one slot null.
                            int Code = Convert.ToInt32(s[0]);
                            int ID = Convert.ToInt32(s[1]);
                            zenlelixObject pr = component.getObject(Code, "ID", ID.ToString());
                            // When the component has no object with this ID and Code is 208, the
                            // lookup is retried in cmpTipologie, but only if that collection
                            // exists.
                            if (object.Equals(pr, null) && Code == 208 && !object.Equals(component.cmpTipologie, null)) pr = component.cmpTipologie.getObject(Code, "ID", ID.ToString());
                            if (!object.Equals(pr, null))
                            {
                                // The display text joins the object's type name and its own name
                                // with a dot.
                                selezione[iCount - 1] = new zenlelixObjectInSelection(pr.objectName() + "." + pr.getName(), Code, ID, 0);
                            }
                        }
                    }
                }
                return selezione;
            }
            // Rebuilds the same format the getter parses: null slots become "0", and other slots
            // are written through getLink, which the getter splits on '.' into code and ID.
            set
            {
                string sValue = "";
                for (int iCount = 1; iCount <= value.Length; iCount++)
                {
                    if (value[iCount - 1] != null)
                        sValue += value[iCount - 1].getLink();
                    else
                        sValue += "0";
                    // The separator goes only between entries, so three entries give "a;0;b" with
                    // no trailing ';'.
                    if (iCount < value.Length) sValue += ";";
                }
                setVar("Elementi", sValue);
            }
        }

        /// <summary>
        /// Elementi del gruppo
        /// </summary>
        [Description("Elementi del gruppo")]
        [DisplayName("Elementi trasversali")]
        [Category("A) Generale")]
        [Browsable(false)]
        public zenlelixObjectInSelection[] ElementiT 
        {
            get
            {
                // Unlike Elementi, this list is stored under "ElementiT" and goes through the
                // shared decodeElements/encodeElements pair instead of inline parsing.
                return decodeElements(getVarS("ElementiT"));
            }
            set
            {
                setVar("ElementiT", encodeElements(value));
            }
        }

        /// <summary>
        /// The values 3 and 4 change behaviour elsewhere: calculate2 skips its failure message for
        /// 3, ViewOption hides the top line for 3, and makeTavola picks sections through the first
        /// element for 4.
        /// </summary>
        [Browsable(false)]
        [Description("Tipo")]
        [Category("A) Generale")]
        public int Tipo 
        { 
            get 
            {
                return getVarI("Tipo");
            }
            set
            {
                setVar("Tipo",value);
            } 
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [DisplayName("Scala distanze")]
        [Description("Scala distanze")]
        [Category("A) Generale")]
        public double ScalaDistanze
        {
            get
            {
                return getVarD("ScalaDistanze");
            }
            set
            {
                setVar("ScalaDistanze", value);
            }
        }

        [DisplayName("Scala quote")]
        [Description("Scala quote")]
        [Category("A) Generale")]
        public double ScalaQuote
        {
            get
            {
                return getVarD("ScalaQuote");
            }
            set
            {
                setVar("ScalaQuote", value);
            }
        }

        [Description("Fondamentale")]
        [Category("A) Generale")]
        public double Fondamentale
        {
            get
            {
                return getVarD("Fondamentale");
            }
            set
            {
                setVar("Fondamentale", value);
                // The value is stored before RegenViews is called, so the regenerated views read
                // the new value.
                component.RegenViews(this);
            }
        }

        [DisplayName("Inizio numerazione")]
        [Description("Numerazione picchetti")]
        [Category("A) Generale")]
        public int StartNum
        {
            get
            {
                return getVarI("StartNum");
            }
            set
            {
                setVar("StartNum", value);
            }
        }

        // generazione picchetti
        public static string[] _ListofTipoGenerazionePicchetti = { "Vertici", "Sezioni" };
        /// <summary>
        /// Supplies drop-down lists to the property grid. Because the values are exclusive, only
        /// listed entries can be chosen.
        /// </summary>
        class objStringConverter : StringConverter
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
                // Dispatches on the property name. Any property other than the two handled here
                // gets null, meaning no list.
                if (context.PropertyDescriptor.Name.Equals("BloccoVertice"))
                    return new StandardValuesCollection(zenlelixComponent._ListofBlocks);
                else if (context.PropertyDescriptor.Name.Equals("GenerazionePic"))
                    return new StandardValuesCollection(_ListofTipoGenerazionePicchetti);
                else
                    return null;
            }
        }

        [DisplayName("Generazione picchetti")]
        [Description("Modalità di generazione dei picchetti")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string GenerazionePic
        {
            get
            {
                // Falls back to the first list entry when the stored value needs replacing, as
                // decided by getCheckString.
                return getCheckString("GenerazionePic", _ListofTipoGenerazionePicchetti[0]);
            }
            set
            {
                setVar("GenerazionePic",value);
            }
        }

        [DisplayName("Progressiva iniziale")]
        [Description("Eventuale progressiva iniziale diversa da zero")]
        [Category("A) Generale")]
        public double StartProg
        {
            get
            {
                return getVarD("StartProg");
            }
            set
            {
                setVar("StartProg",value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Lungezza totale")]
        [Category("R) Riepilogo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            // Read-only in the grid. The value is whatever was last stored under "Lunghezza"
            // elsewhere.
            get
            {
                return getVarD("Lunghezza");
            }
        }

        [DisplayName("Fondamentale pressioni")]
        [Description("Fondamentale relativa alle quote piezometriche")]
        [Category("A) Generale")]
        public double FondamentalePressioni
        {
            get
            {
                return getVarD("FondamentalePressioni");
            }
            set
            {
                setVar("FondamentalePressioni", value);
            }
        }

        [Range("[0;3]")]
        [DisplayName("Numero linee aggiuntive")]
        [Description("Numero linee aggiuntive")]
        [Category("A) Generale")]
        public int NumLinee
        {
            get
            {
                return getVarI("NumLinee");
            }
            set
            {
                // Goes through setVarRange rather than setVar, paired with the [0;3] Range
                // attribute above.
                setVarRange("NumLinee", value);
            }
        }


        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Visualizza")]
        [Description("Visualizza il cartiglio")]
        [Category("B) Cartiglio")]
        public bool VisualizzaCartiglio
        {
            get
            {
                return getVarB("VisualizzaCartiglio");
            }
            set
            {
                setVar("VisualizzaCartiglio", value);
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Lunghezza iniziale cartiglio")]
        [Description("Lunghezza del tratto iniziale del cartiglio")]
        [Category("B) Cartiglio")]
        public double LIni
        {
            get
            {
                return getVarD("LIni");
            }
            set
            {
                setVar("LIni", value);
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Lunghezza finale cartiglio")]
        [Description("Lunghezza del tratto finale del cartiglio")]
        [Category("B) Cartiglio")]
        public double LEnd
        {
            get
            {
                return getVarD("LEnd");
            }
            set
            {
                setVar("LEnd", value);
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Larghezza cartiglio")]
        [Description("Larghezza del cartiglio")]
        [Category("B) Cartiglio")]
        public double LCrt
        {
            get
            {
                return getVarD("LCrt");
            }
            set
            {
                setVar("LCrt", value);
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Posizione cartiglio")]
        [Description("Posizione del cartiglio superiore oltre il profilo")]
        [Category("B) Cartiglio")]
        public double CrtSup
        {
            get
            {
                return getVarD("CrtSup");
            }
            set
            {
                setVar("CrtSup", value);
            }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volumi di scavo")]
        [Description("Volumi di scavo")]
        [Category("R) Riepilogo")]
        public double Vscavo
        {
            get
            {

                // Every read queries the statistics afresh, takes element [1] rounded to two
                // decimals, and stores it. setVarD returns the value, so reading the property also
                // updates the stored copy.
                double[] data = component.getStatisticData2(483, "Vscavo", "Profilo", Nome);
                double v = Math.Round(data[1],2);
                return setVarD("Vscavo", v);
            }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volumi di riporto")]
        [Description("Volumi di riporto")]
        [Category("R) Riepilogo")]
        public double Vriporto
        {
            get
            {
                // Same read-compute-store pattern as Vscavo, for the "Vriporto" statistic.
                double[] data = component.getStatisticData2(483, "Vriporto", "Profilo", Nome);
                double v = Math.Round(data[1],2);
                return setVarD("Vriporto", v);
            }
        }

        [DisplayName("Blocco vertice")]
        [Description("Nome del blocco dwg/dxf associato al vertice")]
        [Category("C) Visualizza")]
        [TypeConverter(typeof(objStringConverter))]
        public string BloccoVertice
        {
            get
            {
                // With nothing valid assigned, the grid shows "(non assegnato)"; the choices come
                // from zenlelixComponent._ListofBlocks through objStringConverter.
                return getCheckString("BloccoVertice", "(non assegnato)");
            }
            set
            {
                setVar("BloccoVertice", value);
            }
        }

        [Description("Fattore di scala del blocco")]
        [Category("C) Visualizza")]
        public double Scala
        {
            get
            {
                return getVarD("Scala");
            }
            set
            {
                setVar("Scala", value);
            }
        }


        [DisplayName("Risoluzione distanze")]
        [Description("Risoluzione distanze")]
        [Category("D) Calcolo")]
        public double RisDistanze
        {
            get
            {
                return getVarD("RisDistanze");
            }
            set
            {
                setVar("RisDistanze", value);
            }
        }

        [DisplayName("Risoluzione quote")]
        [Description("Risoluzione quote")]
        [Category("D) Calcolo")]
        public double RisQuote
        {
            get
            {
                return getVarD("RisQuote");
            }
            set
            {
                setVar("RisQuote", value);
            }
        }

        /// <summary>
        /// One stake along the profile. IComparable orders stakes by Progressiva, so sorting a list
        /// puts them in order along the route.
        /// </summary>
        public class dataPic:IComparable
        {
            /// <summary>
            /// Static, so one value is shared by every dataPic and by every profile in the process.
            /// </summary>
            public static dataPic pic_prec;

            public string Nome;
            public string Codice;
            public string Pozzetto="";
            public string nota = "";
            public string profilo="";      // nome del profilo a cui appartiene
            public int tipo_profilo = 0;    // 0=mezzi 1=rete 2=provvedimenti 3=piezometria 4=progetto
            public double Progressiva;
            public double SvProgressiva;
            public double Parziale;
            public double SvParziale;
            public double Qt;               // quota
            public double Qfs;              // quota fondo scavo tenendo conto della pendenza della rete
            public double Qfp;              // quota fondo per piezometria tenendo conto della pendenza della rete
            public double Qap;              // quota asse profilo tenendo conto della pendenza
            public double Qcp;              // quota cielo per piezometria tenendo conto della pendenza
            public double Qpz;              // quota piezometrica tabella
            public double Qpz2;             // quota piezometrica alternativa
            public double Qsc;              // quota cielo
            // variabili di appoggio se non ci sono consecutivi con Qpz
            public double h;                // altezza tra la quota di cielo del tronco e la quota piezometrica
            public double hu;
            public double hc;
            // variabili di appoggio se non ci sono consecutivi con Qt
            public double Ht;               // quota su terreno
            /// <summary>
            /// Allocated with three slots in the constructor. calculateStat reads RifQuota[0] to
            /// RifQuota[2].
            /// </summary>
            public double[] RifQuota;               // quota di altre superfici di riferimento(fino a 3)
            
            public List<dataPic> confluenzeIn;
            public List<dataPic> confluenzeOut;

            public point3D ptXY;

            /// <summary>
            /// Builds a multi-line tooltip. Cover is Qt - Qcp and excavation depth is Qt - Qfs; for
            /// example Qt=105.3 and Qcp=103.1 give Hric=2.2, and "0.##" drops trailing zeros.
            /// </summary>
            public string getTooltip(zenlelixComponent component)
            {
                string s = "";
                double ric = Qt - Qcp;
                double scavo = Qt - Qfs;
                s += "Pic " + Nome + " (v" + Codice + ")";
                if (!nota.Equals(""))
                    s += "\r\n" + nota;
                       s += "\r\nProg=" + Progressiva.ToString("0.##") +
                            " Qt=" + Qt.ToString("0.##");
                // Types 1 to 3 show the pipe top and bottom and the confluences; type 4 gets its
                // own block below, and type 0 shows only progressive and ground level.
                if (tipo_profilo>0 && tipo_profilo!=4)
                {
                    s += "\r\nQcielo=" + Qcp.ToString("0.##") + 
                         " Qfondo=" + Qfp.ToString("0.##");
                    s += "\r\nHric=" + ric.ToString("0.##") +
                         " Hscavo=" + scavo.ToString("0.##");
                    if (confluenzeIn.Count > 0)
                    {
                        foreach (dataPic pic in confluenzeIn)
                        {
                            // Each listed confluence must carry a link that resolves to an object,
                            // since its Nome variable is read for the text.
                            zenlelixObject obj = pic.link.getZenlelixObject(component);
                            s += "\r\n immissione del profilo " + pic.profilo + " (" + obj.getVarS("Nome") + ") Qp=" + pic.Qfp.ToString("0.##");
                        }
                    }
                    if (confluenzeOut.Count > 0)
                    {
                        foreach (dataPic pic in confluenzeOut)
                        {
                            zenlelixObject obj = pic.link.getZenlelixObject(component);
                            s += "\r\n scarichi del profilo " + pic.profilo + " ("+obj.getVarS("Nome")+") Qp=" + pic.Qfp.ToString("0.##");
                        }
                    }
                }
                if (tipo_profilo == 4)
                {
                    s += "\r\nQprogetto=" + Qfp.ToString("0.##");
                    // A project level at or above ground counts as embankment ("rilevato"), and
                    // one below ground counts as cut ("scavo").
                    if (Qfp >= Qt)
                        s += "\r\nSezione in rilevato";
                    else
                        s += "\r\nSezione in scavo";
                }
                return s;
            }

            /// <summary>
            /// The lists and the three-slot RifQuota are created here, so getTooltip and
            /// calculateStat can use them on any stake made with this constructor.
            /// </summary>
            public dataPic()
            {
                confluenzeIn = new List<dataPic>();
                confluenzeOut = new List<dataPic>();
                RifQuota = new double[3];
            }

            /// <summary>
            /// Compares five values after rounding to two decimals. For example 12.341 and 12.344
            /// both become 12.34 and count as equal, while 12.344 and 12.346 do not.
            /// </summary>
            public bool Equal(dataPic pic)
            {
                if (Math.Round(Progressiva, 2) != Math.Round(pic.Progressiva, 2)) return false;
                if (Math.Round(Qcp, 2) != Math.Round(pic.Qcp, 2)) return false;
                if (Math.Round(Qap, 2) != Math.Round(pic.Qap, 2)) return false;
                if (Math.Round(Qfp, 2) != Math.Round(pic.Qfp, 2)) return false;
                if (Math.Round(Qfs, 2) != Math.Round(pic.Qfs, 2)) return false;
                return true;
            }
            /// <summary>
            /// Uses only the rounded progressive, so two stakes at the same station match even if
            /// their levels differ.
            /// </summary>
            public bool EqualProg(dataPic pic)
            {
                if (Math.Round(Progressiva, 2) != Math.Round(pic.Progressiva, 2)) return false;
                return true;
            }

            public zenlelixObjectLink link;// elementi del progetto
            public Dictionary<string, double> qints;
            /// <summary>
            /// Static and shared by all stakes, keyed by an element link, with a value array per
            /// key.
            /// </summary>
            public static Dictionary<string, double[]> ints;    // elementi delle sezioni
            /// <summary>
            /// Keeps only values strictly greater than prog for the given key. For example
            /// [5,10,15] with prog 10 becomes [15]. Nothing happens if the dictionary is null or
            /// the key is absent.
            /// </summary>
            public static void removeInts(string elemTLink, double prog)
            {
                if (ints != null)
                {
                    double[] Q=null;
                    if (ints.TryGetValue(elemTLink, out Q))
                    {
                        List<double> nQ = new List<double>();
                        foreach (double q in Q)
                            if (q>prog) nQ.Add(q);
                        ints[elemTLink] = nQ.ToArray() ;
                    }
                }
            }
            public zenlelixStile simbolo1;
            public zenlelixStile simbolo2;
            public zenlelixStile simbolo3;

            // dati venuti con le tipologie
            public double[] Ql;
            public double[] Descrizioni;

            public zenlelixSezioneTracciato sez = null;

            /// <summary>
            /// Equal progressives return 0, so List.Sort may leave stakes at the same station in
            /// any order.
            /// </summary>
            public int CompareTo(object obj)
            {
                dataPic d1 = obj as dataPic;
                if (Progressiva > d1.Progressiva)
                    return 1;
                else if (Progressiva < d1.Progressiva)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Delegates to the area representation's shared implementation, passing this profile.
        /// </summary>
        public void setFirstPointVertex(zenlelixDrawMode mode, int index)
        {
            zenlelixRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }

        public double getLunghezza(bool b3D)
        {
            // Length comes from the multi-line representation helper for this profile.
            return zenlelixRappresentazioneMultiLinea.getLunghezza(this);
        }

        /// <summary>
        /// Recomputes volumes for every segment of this profile with synchronization turned off,
        /// then reports totals by reading Vscavo and Vriporto, which query and store the fresh
        /// statistics.
        /// </summary>
        public void calcolaVolumi()
        {
            component.addMessage("CALCOLO VOLUMI");
            component.setSyncronize(false);
            zenlelixObject[] tratti = component.getObjects(zenlelixTypes.cmpTRATTOPROFILO, "Profilo", Nome);
            // With no segments there is nothing to compute, and the method returns before the
            // totals are reported.
            if (tratti == null) return;
            for (int i = 1; i <= tratti.Length; i++)
            {
                zenlelixTrattoProfilo T = (zenlelixTrattoProfilo)tratti[i - 1];
                T.calcolaVolumi();
                // Progress runs from 20 to 100. With 4 segments, i=1 gives 20 + 20 = 40 and i=4
                // gives 100.
                component.executeProcess = 20 + (int)(80.0 / tratti.Length * i);
                component.executeProcessLabel = "Calcolo volumi...";
            }
            component.setSyncronize(true);
            component.addMessage("Volume di scavo: " + Vscavo.ToString("0.##"));
            component.addMessage("Volume di riporto: " + Vriporto.ToString("0.##"));
            // Only for the "road" extension are the segment areas copied back onto the section
            // objects.
            if (this.getExt().Equals("road"))
            {
                // aggiorna aree in sezione
                zenlelixObject[] secs = component.getObjects(zenlelixTypes.cmpSEZIONETRACCIATO);
                if (secs != null)
                {
                    foreach (zenlelixObject item in secs)
                    {
                        zenlelixSezioneTracciato S = item as zenlelixSezioneTracciato;
                        // Both areas are zeroed first, so a section matching no segment ends with
                        // zero in both.
                        S.setVar("AreaScavo", 0);
                        S.setVar("AreaRiporto", 0);
                        // The segment starting at this section is preferred. A positive AreaIni is
                        // cut, and any other value is stored as fill with its sign flipped; for
                        // example -3.5 becomes AreaRiporto 3.5.
                        zenlelixTrattoProfilo T = (zenlelixTrattoProfilo)component.getObject(zenlelixTypes.cmpTRATTOPROFILO, "PicIni", S.Nome);
                        if (T != null)
                        {
                            if (T.AreaIni > 0)
                                S.setVar("AreaScavo", T.AreaIni);
                            else
                                S.setVar("AreaRiporto", -T.AreaIni);
                        }
                        else
                        {
                            // Only when no segment starts here is the segment ending here used,
                            // with AreaEnd read under the same sign rule.
                            T = (zenlelixTrattoProfilo)component.getObject(zenlelixTypes.cmpTRATTOPROFILO, "PicEnd", S.Nome);
                            if (T != null)
                            {
                                if (T.AreaEnd > 0)
                                    S.setVar("AreaScavo", T.AreaEnd);
                                else
                                    S.setVar("AreaRiporto", -T.AreaEnd);
                            }
                        }
                    }
                    component.addMessage("Aggiornate aree nelle sezioni");
                }
            }
        }


        public List<zenlelixObjectMsgLink> calculate2(int mode)
        {
            // The terrain is fetched before any stage runs, and messages and progress are reset,
            // so the returned list holds only this run's messages.
            territorio = (zenlelixTerritorio)component.getTerritorio();

            component.clearMessages();
            component.executeProcess = 0;
            component.executeProcessLabel = "Generazione picchetti...";
            
            // Reset before generation; stake generation may then set it, and for the "prf"
            // extension it is forced true without generating stakes.
            bSezioniScavo = false;
            try
            {
                if (this.getExt() != "prf") // non deve essere una sezione di scavo a priori
                    generaPicchetti();
                else
                    bSezioniScavo = true;
            }
            catch (Exception ex)
            {
                component.addMessage("ERRORE NELLA GENERAZIONE DEI PICCHETTI: " + ex.Message);
                // Each stage catches its own exception, adds a message and returns at once, so
                // later stages never run on a failed earlier one.
                return component.messages;
            }
            
            if (bSezioniScavo)
            {
                component.executeProcess = 10;
                component.executeProcessLabel = "Generazione tratti...";
                try
                {
                    generaTratti();
                }
                catch (Exception ex)
                {
                    component.addMessage("ERRORE NELLA GENERAZIONE DEI TRATTI: " + ex.Message);
                    return component.messages;
                }
                component.executeProcess = 20;
                component.executeProcessLabel = "Calcolo volumi...";
                try
                {
                    calcolaVolumi();
                }
                catch (Exception ex)
                {
                    component.addMessage("ERRORE NELLA GENERAZIONE DEI VOLUMI: " + ex.Message);
                    return component.messages;
                }
            }
            else
            {
                // Without cut sections, the profile's existing segments are cleared and a failure
                // message is added. Type 3 profiles skip both.
                if (Tipo != 3)
                {
                    component.clearData(zenlelixTypes.cmpTRATTOPROFILO, "Profilo", Nome);
                    component.addMessage("IMPOSSIBILE GENERARE I TRATTI E CALCOLARE I VOLUMI");
                }
            }
            component.executeProcess = 100;
            component.executeProcessLabel = "";
            return component.messages;
        }

        public List<zenlelixObjectMsgLink> calculateStat(int mode)
        {
            // calcDatiPicchettiBySezioni runs first; the code below then reads datiPicchetti and
            // needs at least one stake, since item [0] seeds the extremes.
            calcDatiPicchettiBySezioni();

            territorio = (zenlelixTerritorio)component.getTerritorio();

            component.clearMessages();
            component.executeProcess = 0;
            component.executeProcessLabel = "Calcola statistiche...";

            double[] valMin = new double[4];
            double[] valMax = new double[4];
            int[] indMin = new int[4];
            int[] indMax = new int[4];
            // Slot 0 tracks cover over ground (Qt - Qcp) and slot 1 tracks cover over the first
            // reference surface. The indices are 1-based, matching the loop counter.
            valMin[0] = valMax[0] = datiPicchetti[0].Qt - datiPicchetti[0].Qcp;
            valMin[1] = valMax[1] = datiPicchetti[0].RifQuota[0] - datiPicchetti[0].Qcp;
            indMin[0] = indMin[1] = indMax[0] = indMax[1] = 1;

            for (int i = 2; i <= datiPicchetti.Count; i++)
            {
                double Qt = datiPicchetti[i - 1].Qt;
                double Qcp = datiPicchetti[i - 1].Qcp;
                double Qf = datiPicchetti[i - 1].RifQuota[0];
                double Qf2 = datiPicchetti[i - 1].RifQuota[1];
                double Qf3 = datiPicchetti[i - 1].RifQuota[2];
                // Strict comparisons keep the first stake on ties. For cover values 1.2, 0.8, 0.8
                // the minimum index stays 2.
                if (Qt - Qcp < valMin[0])
                {
                    valMin[0] = Qt - Qcp;
                    indMin[0] = i;
                }
                if (Qt - Qcp > valMax[0])
                {
                    valMax[0] = Qt - Qcp;
                    indMax[0] = i;
                }
                if (Qf - Qcp < valMin[1])
                {
                    valMin[1] = Qf - Qcp;
                    indMin[1] = i;
                }
                if (Qf - Qcp > valMax[1])
                {
                    valMax[1] = Qf - Qcp;
                    indMax[1] = i;
                }
            }
            // Indices are converted back to 0-based here to fetch the stake names.
            component.addMessage("Minimo ricoprimento sul terreno "+Math.Round(valMin[0],2)+" m nel picchetto: " + datiPicchetti[indMin[0] - 1].Nome);
            component.addMessage("Massimo ricoprimento sul terreno "+Math.Round(valMax[0],2)+" m nel picchetto: " + datiPicchetti[indMax[0] - 1].Nome);
            component.addMessage("Minimo ricoprimento sul riferimento1 "+Math.Round(valMin[1],2)+" m nel picchetto: " + datiPicchetti[indMin[1] - 1].Nome);
            component.addMessage("Massimo ricoprimento sul riferimento1 "+Math.Round(valMax[1],2)+" m nel picchetto: " + datiPicchetti[indMax[1] - 1].Nome);
            component.executeProcess = 100;
            component.executeProcessLabel = "";
            return component.messages;
        }

        /// <summary>
        /// Static, so the flag is shared by every profile in the process.
        /// </summary>
        public static bool bConfluenze = false;

        /// <summary>
        /// Creates a new sheet and adds the selected views to it. The plan goes at (0,0) with scale
        /// 0.01, and the profile goes 50 units lower with scale 1.
        /// </summary>
        public void makeTavola(bool bPlanimetria, bool bProfilo, bool bSezioni)
        {
            zenlelixTavola tavola = zenlelixTavola.add(component, "", "");
            if (tavola != null)
            {
                double x = 0;
                double y = 0;
                double deltaX = 25;
                double deltaY = 0;
                if (bPlanimetria) zenlelixVista.add(component, tavola.getLink(), objectName(), ID, getName(), "0", "", x, y, 0.01, 0.01, 0d);
                if (bProfilo)
                {
                    // Offsets add up: with both plan and profile selected, sections start at
                    // y=-150; with sections alone they start at -100.
                    y -= 50;
                    zenlelixVista.add(component, tavola.getLink(), objectName(), ID, getName(), "2", "", x, y, 1d, 1d, 0d);
                }
                if (bSezioni)
                {
                    y -= 100;
                    zenlelixObject[] sezioni = null;
                    if (Tipo == 4)
                    {
                        // For type 4, sections are found through the link of the first entry in
                        // Elementi; if there are no elements, no section views are added.
                        if (Elementi != null && Elementi.Length>0)
                        {
                            zenlelixObjectInSelection e = Elementi[0];
                            sezioni = component.getObjectsFS(zenlelixTypes.cmpSEZIONETRACCIATO, "LinkET='" + e.getLink() + "'", "Progressiva");
                        }
                    }
                    else
                    {
                        // For other types, sections are matched by this profile's link. Both
                        // queries order the results by Progressiva, so views go left to right
                        // along the route.
                        sezioni = component.getObjectsFS(zenlelixTypes.cmpSEZIONETRACCIATO, "LinkProfilo='" + getLink() + "'", "Progressiva");
                    }
                    if (sezioni != null)
                    {
                        foreach (zenlelixObject S in sezioni)
                        {
                            zenlelixVista.add(component, tavola.getLink(), S.objectName(), S.ID, S.getName(), "3", "", x, y, 1d, 1d, 0d);
                            // Each section view moves 25 units to the right. deltaY is zero, so
                            // all sections sit on one row.
                            x += deltaX;
                            y += deltaY;
                        }
                    }
                
                }
                // The sheet is opened in the CAD view once all views have been added.
                zenlelixActionCommand.ShowCAD(component, this, tavola.zenlelixType(), tavola.ID, 0);
            }
        }


        public class trattoCrt
        {
            public double X;
            public double X2;
            public string bufferFormat;
        }

        /// <summary>
        /// Drawing options for the profile, with per-line visibility flags, colours and pen styles.
        /// Fields without an initializer keep their type defaults.
        /// </summary>
        public class ViewOption
        {
            public bool bFondoProgetto=true;
            public bool bCieloProgetto=true;
            public bool bAsseProgetto=false;
            public bool bFondoScavo=false;
            public bool bh=false;
            public bool bhu =false;
            public bool bhc =false;
            public bool bHt=false;
            public bool bProgetto = true;
            public bool bPiezometriche = true;
            public double FondPressioni = 0;
            public bool bLivellette = false;

            public zenlelixColor colFP;
            public zenlelixColor colAP;
            public zenlelixColor colCP;
            public zenlelixColor colFS;
            public zenlelixColor colSC;

            public PenStyle psFP = PenStyle.solid;
            public PenStyle psAP = PenStyle.solid;
            public PenStyle psCP = PenStyle.solid;
            public PenStyle psFS = PenStyle.solid;
            public PenStyle psSC;

            public zenlelixColor colhu;
            public PenStyle pshu;
            public zenlelixColor colhc;
            public PenStyle pshc;
            public zenlelixColor colHt;
            public PenStyle psHt;
            public zenlelixColor colh;
            public PenStyle psh;
            public zenlelixColor colPz;
            public PenStyle psPz = PenStyle.dash;
            private zenlelixComponent component = null;
            private zenlelixProfilo profilo = null;


            public ViewOption(zenlelixComponent component, zenlelixProfilo profilo)
            {
                this.component = component;
                this.profilo = profilo;
                // A null profile is accepted and keeps the defaults. A type 3 profile starts with
                // the project top line hidden.
                if (profilo != null && profilo.Tipo == 3)
                    bCieloProgetto = false;
                // Only these five colours are set to the foreground colour. colSC, colhu, colhc,
                // colHt and colh keep their default values.
                colFP = zenlelixColor.foreground;
                colAP = zenlelixColor.foreground;
                colCP = zenlelixColor.foreground;
                colFS = zenlelixColor.foreground;
                colPz = zenlelixColor.foreground;
            }
        }
    }

}
