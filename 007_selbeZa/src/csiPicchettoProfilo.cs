/*
 * Defines a profile stake object whose values are kept in named variables, read through getVarS
 * and getVarD and written through setVar, and shown as property-grid entries grouped by the
 * category constants. init fills two static name lists shared by every instance. The Profilo
 * getter and the nested converter use these lists for default values and dropdown choices.
 * getHideProperties trims the grid according to the profile extension and its line count. recalc
 * keeps Progressiva and Parziale consistent with the other stakes of the same profile, and
 * ExecuteAction reaches it for action 99. The static add overloads build new stakes and register
 * them with the component.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// ////////////////////////////////////////////////////////////////////////
    /// CLASS:       	csiPicchettoProfilo
    /// DESCRIPTION: 	rappresenta un picchetto di profilo
    /// </summary>
    public class csiPicchettoProfilo : csiObject
    {
        // categorie di ordinamento delle proprietà nel grid
        private const string catGenerale    = "A) Generale";
        private const string catPosizione   = "B) Posizione";
        private const string catAnnotazioni = "C) Annotazioni e simboli";
        private const string catLinee       = "D) Linee aggiuntive";
        private const string catDescrizioni = "E) Descrizioni aggiuntive";

        /// <summary>
        /// Static, so all instances share it, and each init call overwrites it. It holds the Nome
        /// values read for type 5026, the parent type that csiParent returns. The Profilo getter
        /// falls back to its first entry.
        /// </summary>
        public static string[] _ListofProfili = null;
        /// <summary>
        /// Supplies the Simbolo dropdowns and their default first entry. When loading fails, init
        /// may leave a single placeholder entry here.
        /// </summary>
        public static string[] _ListofStili   = null;

        /// <summary>
        /// ////////////////////////////////////////////////////////////////////////
        /// Constructor: 
        /// just set the default for component
        /// </summary>
        public csiPicchettoProfilo(csiComponent component)
            : base(component, 0)
        {
            // object has default values
        }

        /// <summary>
        /// ////////////////////////////////////////////////////////////////////////
        /// Constructor: 
        /// load object at index
        /// </summary>
        public csiPicchettoProfilo(csiComponent component, int index) : base(component, index)
        {
            // Loads the shared lists at once. The three-argument overload lets a caller skip this
            // when the lists are already filled.
            init();
        }

        /// <summary>
        /// ////////////////////////////////////////////////////////////////////////
        /// Constructor: 
        /// load object at index
        /// </summary>
        public csiPicchettoProfilo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // With bInit false the static lists keep whatever an earlier init stored. The Simbolo
            // getters index _ListofStili[0], so they rely on some init having run before.
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Base defaults come first, then Nome is overwritten with the name getNextName
            // produces for this object's type code.
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();

            try
            {
                // The current array is passed in and the returned one is stored back. Every
                // instance therefore sees the refreshed profile names after any single init.
                _ListofProfili = component.fillStringList(_ListofProfili, 5026, "Nome", false);

                // The style list is read from type 258 with the extra arguments Elemento and
                // objectName(). If either fill call throws, control jumps to the catch below.
                _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
            }
            catch
            {
                // Only the style list gets a fallback, and only when it is still null, so the
                // Simbolo getters always find an element 0 after init. The profile list may stay
                // null; the Profilo getter handles that by returning an empty string.
                if (_ListofStili == null)
                    _ListofStili = new string[] { "(non assegnato)" };
            }
        }

        /// <summary>
        /// ////////////////////////////////////////////////////////////////////////
        /// nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "PicchettoProfilo";
        }

        /// <summary>
        /// ////////////////////////////////////////////////////////////////////////
        /// nome della lista dell'oggetto
        /// </summary>
        public override string objectListName()
        {
            return "PicchettiProfilo";
        }

        /// <summary>
        /// ////////////////////////////////////////////////////////////////////////
        /// tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            return 467;
        }

        public override int csiParent()
        {
            return 5026;       // il parent e' il profilo
        }

        public override string[] csiParentRelation()
        {
            // i picchetti si salvano nelle tabelle del profilo
            return new string[] { "Profilo", "Nome" };
        }

        /// <summary>
        /// ////////////////////////////////////////////////////////////////////////
        /// icona dell'oggetto
        /// </summary>
        public override int getIcon(int mode)
        {
            return 460;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string t = "";
            // h1 is ground level minus the project top level, and h2 is ground level minus the
            // excavation bottom. For example, Qt=120.5, Qcp=118.25 and Qfs=117 give h1=2.25 and
            // h2=3.5.
            double h1 = this.Qt - this.Qcp;
            double h2 = this.Qt - this.Qfs;
            t += "Pic " + this.Nome;
            // The format "0.##" keeps at most two decimals and drops trailing zeros, so the line
            // above reads "Hric=2.25 Hscavo=3.5". The decimal separator follows the current
            // culture.
            t += "\r\nHric=" + h1.ToString("0.##") + " Hscavo=" + h2.ToString("0.##");
            return t;
        }

        public override string[] getHideProperties()
        {
            List<string> hideProperties = new List<string>();
            // The extension of the owning profile decides which groups of fields apply. Any
            // extension other than road or prf hides nothing at this step.
            string profExt = this.getExt();

            // nascondo le variabili che non usa il tipo di profilo

            if (profExt.Equals("road"))
            {
                // Road profiles hide the hydraulic levels, the excavation and project levels,
                // Codice and Pozzetto. They keep Tratto, X, Y and Qap visible.
                hideProperties.AddRange(new string[] { "Qfs", "Qfp", "Qcp", "Qpz", "Qpz2", "hu", "hc", "h", "Ht", "Codice", "Pozzetto" });
            }
            else if (profExt.Equals("prf"))
            {
                // prf profiles hide everything road hides, and also Tratto, the coordinates X and
                // Y, and Qap.
                hideProperties.AddRange(new string[] { "Tratto", "Qfs", "Qfp", "Qcp", "Qpz", "Qpz2", "hu", "hc", "h", "Ht", "Codice", "Pozzetto", "X", "Y", "Qap" });
            }

            // leggo il profilo da cui dipende il picchetto
            csiProfilo prf = getProfilo();
            // When the profile can't be found, the extra lines Ql1 to Ql3 all stay visible.
            if (prf != null)
            {
                // nascondo eventuali linee non usate
                if (prf.NumLinee == 0)
                    hideProperties.AddRange(new string[] { "Ql1", "Ql2", "Ql3" });
                else if (prf.NumLinee == 1)
                    hideProperties.AddRange(new string[] { "Ql2", "Ql3" });
                // NumLinee 0 hides all three lines, 1 hides Ql2 and Ql3, and 2 hides only Ql3. A
                // value of 3 or more, or a negative one, hides none. This test is a separate if,
                // but it can't match after the branches above.
                if (prf.NumLinee == 2)
                    hideProperties.AddRange(new string[] { "Ql3" });
            }

            // The names may repeat across the two steps, since both lists are added to the same
            // List without a duplicate check.
            return hideProperties.ToArray();
        }

        public override bool recalc(string name)
        {
            // se è cambiata la progressiva, allora ricalcolo la parziale, se mi è possibile farlo
            // se è cambiata la parziale, allora ricalcolo la progressiva, se mi è possibile farlo
            if (name.Equals("Progressiva")
             || name.Equals("Parziale"))
            {
                // Selects every other stake of the same profile by excluding this stake's own
                // Nome. Both values pass through escapeFilter so that a quote inside a name can't
                // end the string literal early.
                string extWhere = "Profilo='" + escapeFilter(this.Profilo) + "' AND Nome<>'" + escapeFilter(this.Nome) + "'";
                // Progressiva is passed as the ordering argument, and the code below takes the
                // last element of the result as the reference stake.
                csiObject[] prevPics = component.getObjectsFS(467, extWhere, "Progressiva");
                if (prevPics != null
                 && prevPics.Length > 0)
                {
                    csiPicchettoProfilo prevPic = prevPics[prevPics.Length - 1] as csiPicchettoProfilo;
                    if (prevPic != null)
                    {
                        // Each edited field drives the other. With a reference Progressiva of 100,
                        // setting Progressiva to 135 gives Parziale 35. Setting Parziale to 20
                        // gives Progressiva 120.
                        if (name.Equals("Progressiva"))
                            this.setVar("Parziale", this.Progressiva - prevPic.Progressiva);
                        else if (name.Equals("Parziale"))
                            this.setVar("Progressiva", prevPic.Progressiva + this.Parziale);
                    }
                }

                // Returns true for either field name, even when no other stake exists and nothing
                // was recalculated. Any other name returns false without side effects.
                return true;
            }
            return false;
        }

        // raddoppia gli apici per l'uso dentro un filtro
        private static string escapeFilter(string value)
        {
            // Doubles each single quote, so a'b becomes a''b. A null value stays null, and string
            // concatenation in recalc then turns it into an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public csiProfilo getProfilo()
        {
            // Looks up the object of type 5026 whose Nome equals this stake's Profilo. A null
            // result passes the cast, and getHideProperties checks for it. A result of another
            // type would make the cast throw.
            return (csiProfilo)component.getObject(5026, "Nome", this.Profilo);
        }

        #region Proprietà

        /////////////////////////////////////////////////////////////////////
        // Nome
        [Description("Nome")]
        [Category(catGenerale)]
        public string Nome
        {
            // Restituzione del valore
            get { return getVarS("Nome"); }

            // Assegnazione del valore
            set { setVar("Nome", value); }
        }


        /////////////////////////////////////////////////////////////////////
        // Profilo
        [Description("Profilo")]
        [Category(catGenerale)]
        public string Profilo
        {
            // Restituzione del valore
            get
            {
                // If no value has been stored, getCheckString receives the first known profile
                // name as the fallback. With no loaded profiles the getter returns an empty string
                // without reading the variable.
                if (_ListofProfili != null && _ListofProfili.Length > 0)
                    return getCheckString("Profilo", _ListofProfili[0]);
                else
                    return "";
            }

            // Assegnazione del valore
            set { setVar("Profilo", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Codice
        [Description("Codice")]
        [Category(catGenerale)]
        public string Codice
        {
            // Restituzione del valore
            get { return getVarS("Codice"); }
        }

        /////////////////////////////////////////////////////////////////////
        // Pozzetto Link
        [Description("Pozzetto")]
        [Category(catGenerale)]
        public string Pozzetto
        {
            // Restituzione del valore
            get { return getVarS("Pozzetto"); }
        }

        /////////////////////////////////////////////////////////////////////
        // LinkPos
        [Browsable(false)]
        public string LinkPos
        {
            // Restituzione del valore
            get { return getVarS("LinkPos"); }

            // Assegnazione del valore
            set { setVar("LinkPos", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Tratto
        [Description("Tratto")]
        [Category(catPosizione)]
        public string Tratto
        {
            // Restituzione del valore
            get { return getVarS("Tratto"); }

            // Assegnazione del valore
            set { setVar("Tratto", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Progressiva
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Progressiva")]
        [Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Progressiva
        {
            // Restituzione del valore
            get { return getVarD("Progressiva"); }

            // Assegnazione del valore
            set { setVar("Progressiva", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Parziale
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Parziale")]
        [Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Parziale
        {
            // Restituzione del valore
            get { return getVarD("Parziale"); }

            // Assegnazione del valore
            set { setVar("Parziale", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Qt
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Quota terreno")]
        [Category(catPosizione)]
        [DisplayName("Quota terreno")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qt
        {
            // Restituzione del valore
            get { return getVarD("Qt"); }

            // Assegnazione del valore
            set { setVar("Qt", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Qfs
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Quota fondo scavo")]
        [Category(catPosizione)]
        [DisplayName("Quota fondo scavo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfs
        {
            // Restituzione del valore
            get { return getVarD("Qfs"); }

            // Assegnazione del valore
            set { setVar("Qfs", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Qfp
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Quota fondo progetto")]
        [Category(catPosizione)]
        [DisplayName("Quota fondo progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfp
        {
            // Restituzione del valore
            get { return getVarD("Qfp"); }

            // Assegnazione del valore
            set { setVar("Qfp", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Qap
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Quota asse progetto")]
        [Category(catPosizione)]
        [DisplayName("Quota asse progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qap
        {
            // Restituzione del valore
            get { return getVarD("Qap"); }

            // Assegnazione del valore
            set { setVar("Qap", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Qcp
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Quota cielo progetto")]
        [Category(catPosizione)]
        [DisplayName("Quota cielo progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qcp
        {
            // Restituzione del valore
            get { return getVarD("Qcp"); }

            // Assegnazione del valore
            set { setVar("Qcp", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Qpz
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Quota piezometrica")]
        [Category(catPosizione)]
        [DisplayName("Quota piezometrica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpz
        {
            // Restituzione del valore
            get { return getVarD("Qpz"); }

            // Assegnazione del valore
            set { setVar("Qpz", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Qpz2
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Quota piezometrica (eventuale salto)")]
        [Category(catPosizione)]
        [DisplayName("Quota piezometrica salto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpz2
        {
            // Restituzione del valore
            get { return getVarD("Qpz2"); }

            // Assegnazione del valore
            set { setVar("Qpz2", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // hu
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Altezza di moto uniforme")]
        [Category(catPosizione)]
        [DisplayName("Altezza di moto uniforme")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hu
        {
            // Restituzione del valore
            get { return getVarD("hu"); }

            // Assegnazione del valore
            set { setVar("hu", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // hc
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Altezza di stato critico")]
        [Category(catPosizione)]
        [DisplayName("Altezza di stato critico")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hc
        {
            // Restituzione del valore
            get { return getVarD("hc"); }

            // Assegnazione del valore
            set { setVar("hc", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // h
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Tirante idrico")]
        [Category(catPosizione)]
        [DisplayName("Tirante idrico")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h
        {
            // Restituzione del valore
            get { return getVarD("h"); }

            // Assegnazione del valore
            set { setVar("h", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Ht
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Carico totale")]
        [Category(catPosizione)]
        [DisplayName("Carico totale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht
        {
            // Restituzione del valore
            get { return getVarD("Ht"); }

            // Assegnazione del valore
            set { setVar("Ht", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // X
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Coordinata X")]
        [Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            // Restituzione del valore
            get { return getVarD("X"); }
        }

        /////////////////////////////////////////////////////////////////////
        // Y
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Coordinata Y")]
        [Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            // Restituzione del valore
            get { return getVarD("Y"); }
        }

        /////////////////////////////////////////////////////////////////////
        // Nota
        [Description("Profilo")]
        [Category(catAnnotazioni)]
        public string Nota
        {
            // Restituzione del valore
            get { return getVarS("Nota"); }

            // Assegnazione del valore
            set { setVar("Nota", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Simbolo1 - Stile
        [Description("Simbolo1")]
        [Category(catAnnotazioni)]
        [TypeConverter(typeof(objStringConverter))]
        public string Simbolo1
        {
            // Uses the first style as the fallback value. This needs _ListofStili to hold at least
            // one element, which init's catch guarantees only when the list was null.
            get { return getCheckString("Simbolo1", _ListofStili[0]); }
            set { setVar("Simbolo1", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Simbolo2 - Stile
        [Description("Simbolo2")]
        [Category(catAnnotazioni)]
        [TypeConverter(typeof(objStringConverter))]
        public string Simbolo2
        {
            get { return getCheckString("Simbolo2", _ListofStili[0]); }
            set { setVar("Simbolo2", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Simbolo3 - Stile
        [Description("Simbolo3")]
        [Category(catAnnotazioni)]
        [TypeConverter(typeof(objStringConverter))]
        public string Simbolo3
        {
            get { return getCheckString("Simbolo3", _ListofStili[0]); }
            set { setVar("Simbolo3", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Ql1
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Quota della linea aggiuntiva 1")]
        [Category(catLinee)]
        [DisplayName("Quota linea1")]
        public double Ql1
        {
            // Restituzione del valore
            get { return getVarD("Ql1"); }

            // Assegnazione del valore
            set { setVar("Ql1", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Ql2
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Quota della linea aggiuntiva 2")]
        [Category(catLinee)]
        [DisplayName("Quota linea2")]
        public double Ql2
        {
            // Restituzione del valore
            get { return getVarD("Ql2"); }

            // Assegnazione del valore
            set { setVar("Ql2", value); }
        }

        /////////////////////////////////////////////////////////////////////
        // Ql3
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Quota della linea aggiuntiva 3")]
        [Category(catLinee)]
        [DisplayName("Quota linea3")]
        public double Ql3
        {
            // Restituzione del valore
            get { return getVarD("Ql3"); }

            // Assegnazione del valore
            set { setVar("Ql3", value); }
        }
        #endregion

        #region classi di supporto
        /// <summary>
        /// Turns a string property into a closed dropdown. Exclusive set to true means the grid
        /// accepts only the listed values, not free text.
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

            // Render the list
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Chooses the list by property name: Profilo gets the profile names, and any name
                // beginning with Simbolo gets the styles. For other names the method returns null,
                // which means no list is offered.
                if (context.PropertyDescriptor.Name.Equals("Profilo"))
                    return new StandardValuesCollection(_ListofProfili);
                else if (context.PropertyDescriptor.Name.StartsWith("Simbolo"))
                    return new StandardValuesCollection(_ListofStili);
                else
                    return null;
            }
        }
        #endregion

        #region metodi statici
        public bool Equal(csiPicchettoProfilo pic, double risDist, double risQuote)
        {
            // Tolerances are inclusive. With risDist 0.01, Progressiva values 100.00 and 100.01
            // match. The four levels Qcp, Qap, Qfp and Qfs must each differ by at most risQuote,
            // while Qt and the hydraulic values are not compared.
            return Math.Abs(this.Progressiva - pic.Progressiva) <= risDist
                && Math.Abs(this.Qcp - pic.Qcp) <= risQuote
                && Math.Abs(this.Qap - pic.Qap) <= risQuote
                && Math.Abs(this.Qfp - pic.Qfp) <= risQuote
                && Math.Abs(this.Qfs - pic.Qfs) <= risQuote;
        }

        public bool EqualProg(csiPicchettoProfilo pic, double risDist)
        {
            // Same position test as Equal, without comparing any levels.
            return Math.Abs(this.Progressiva - pic.Progressiva) <= risDist;
        }

        public static csiPicchettoProfilo add(csiComponent component, csiPicchettoProfilo pic)
        {
            // The duplicate check below runs only when the component already holds objects of type
            // 467.
            int itemCount = component.getDataCount(467);
            if (itemCount > 0)
            {
                // Fetches the object whose index equals the current count, and compares the new
                // stake only with that one.
                csiPicchettoProfilo pic0 = (csiPicchettoProfilo)component.getObject(467, itemCount);
                // Uses exact floating-point equality on Qt and Qfp. If both match, the stake is
                // not added and the caller receives null instead of the object.
                if (pic.Qt == pic0.Qt && pic.Qfp == pic0.Qfp)
                    return null; // no new object
            }

            // The same instance passed in is registered and returned. Callers can tell a rejected
            // stake by the null return.
            component.addNewObject(pic);
            return pic;
        }

        public static csiPicchettoProfilo add(csiComponent component, string Nome, string Link, string LinkPos, string Tratto, string Profilo, double prog, double parz)
        {
            // The one-argument constructor uses index 0 and skips init, so the static lists keep
            // their current contents.
            csiPicchettoProfilo pic = new csiPicchettoProfilo(component);
            pic.createDataRow();
            // setDefault runs after the data row exists and before the assignments. The values
            // passed in therefore overwrite its defaults, including the generated Nome.
            pic.setDefault();
            pic.Link = Link;
            pic.LinkPos = LinkPos;
            pic.Nome = Nome;
            pic.Tratto = Tratto;
            pic.Profilo = Profilo;
            pic.Progressiva = prog;
            // Parziale is stored as given, without calling recalc, so nothing here checks that
            // prog and parz agree with the neighbouring stakes.
            pic.Parziale = parz;
            component.addNewObject(pic);
            return pic;
        }
        #endregion

        #region
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Only command 1 in mode 0 gets an explicit column list, in this order. Every
                // other command is returned unchanged.
                if (ac.mode == 0)
                    ac.columns = "Nome;Progressiva;Parziale;Qt;Qfs;Qfp;Qap;Qcp;Nota";
            }

            return ac;
        }

        /// <summary>
        /// ////////////////////////////////////////////////////////////////////////
        /// restituisce il dizionario dei comandi applicabili all'oggetto
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // The base may return null, so a fresh dictionary is created to let the Properties
            // entry be added below.
            if (Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();      // inizializza nel caso di dizionario null

            // proprietà
            csiActionCommand prop = new csiActionCommand(component, this);
            prop.cmd = 6;
            prop.ot_type = csiType();
            prop.objID = ID;
            prop.title = "Proprietà";
            prop.icon = 14;
            prop.bCADView = true;
            prop.bDataListView = true;
            prop.bGISView = true;
            // The title is also the dictionary key. Dictionary.Add throws if the base already
            // holds an entry under that key.
            commands.Add(prop.title, prop);

            return commands;
        }

        /// <summary>
        /// ////////////////////////////////////////////////////////////////////////
        /// esegue il comando request
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);

            // Action 99 treats param3 as the name of the changed field and runs recalc on it
            // before the base handling. Only Progressiva and Parziale have an effect there.
            if (action == 99)
            {
                recalc(param3);
            }

            // Every action, including 99, is passed on to the base, and its result becomes the
            // return value.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
    }
}
