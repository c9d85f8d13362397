/*
 * Represents one station along a profile as an object edited in a property grid, with every value
 * kept in the inherited variable store through getVarS, getVarD and setVar. Two static lists,
 * filled by init from the component, hold the profile names and symbol styles, and the nested
 * converter offers them as drop-down choices. When ExecuteAction receives action 99, recalc uses
 * the property name in param3 to keep Progressiva and Parziale consistent with the preceding
 * station of the same profile. getHideProperties hides fields based on the file extension and on
 * the parent profile's NumLinee. The static add helpers create stations and register them in the
 * component.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;


namespace selbeZa
{
    public class zenlelixPicchettoProfilo : zenlelixObject
    {
        // Categorie
        private const string catGenerale = "A) Generale";
        /// <summary>
        /// The letter prefixes make a grid that sorts categories by name show them in A to E order.
        /// </summary>
        private const string catPosizione = "B) Posizione";
        private const string catAnnotazioni = "C) Annotazioni e simboli";
        private const string catLinee = "D) Linee aggiuntive";
        private const string catDescrizioni = "E) Descrizioni aggiuntive";

        /// <summary>
        /// Static, so every instance shares it, and each init call replaces it; the Profilo getter
        /// and the converter read it.
        /// </summary>
        public static string[] _ListofProfili;
        /// <summary>
        /// Shared by all instances; init falls back to a one-entry placeholder list when filling
        /// throws and the list is still null.
        /// </summary>
        public static string[] _ListofStili;

        #region PROPRIETA'

        #region Generale

        [Description("Nome"), Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Profilo"), Category(catGenerale)]
        public string Profilo
        {
            get
            {
                if (_ListofProfili != null && _ListofProfili.Length > 0)
                {
                    // With a null or empty profile list the getter returns "" without reading the
                    // stored value; otherwise the first listed profile is passed to getCheckString
                    // as the fallback.
                    return getCheckString("Profilo", _ListofProfili[0]);
                }
                return "";
            }
            set { setVar("Profilo", value); }
        }

        /// <summary>
        /// Has no setter, so the grid shows it read-only.
        /// </summary>
        [Description("Codice"), Category(catGenerale)]
        public string Codice
        {
            get { return getVarS("Codice"); }
        }

        [Description("Pozzetto"), Category(catGenerale)]
        public string Pozzetto
        {
            get { return getVarS("Pozzetto"); }
        }

        /// <summary>
        /// Hidden from the grid, but the string overload of add still sets it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }

        #endregion

        #region Posizione

        [Description("Tratto"), Category(catPosizione)]
        public string Tratto
        {
            get { return getVarS("Tratto"); }
            set { setVar("Tratto", value); }
        }

        /// <summary>
        /// A change here, reported to recalc, rewrites Parziale as this value minus the previous
        /// station's Progressiva.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft), Description("Progressiva"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Progressiva
        {
            get { return getVarD("Progressiva"); }
            set { setVar("Progressiva", value); }
        }

        /// <summary>
        /// A change here, reported to recalc, rewrites Progressiva as the previous station's
        /// Progressiva plus this value.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft), Description("Parziale"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Parziale
        {
            get { return getVarD("Parziale"); }
            set { setVar("Parziale", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Quota terreno"), Description("Quota terreno"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qt
        {
            get { return getVarD("Qt"); }
            set { setVar("Qt", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Quota fondo scavo"), Description("Quota fondo scavo"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfs
        {
            get { return getVarD("Qfs"); }
            set { setVar("Qfs", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Quota fondo progetto"), Description("Quota fondo progetto"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfp
        {
            get { return getVarD("Qfp"); }
            set { setVar("Qfp", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Quota asse progetto"), Description("Quota asse progetto"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qap
        {
            get { return getVarD("Qap"); }
            set { setVar("Qap", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Quota cielo progetto"), Description("Quota cielo progetto"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qcp
        {
            get { return getVarD("Qcp"); }
            set { setVar("Qcp", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Quota piezometrica"), Description("Quota piezometrica"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpz
        {
            get { return getVarD("Qpz"); }
            set { setVar("Qpz", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Quota piezometrica salto"), Description("Quota piezometrica (eventuale salto)"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpz2
        {
            get { return getVarD("Qpz2"); }
            set { setVar("Qpz2", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Altezza di moto uniforme"), Description("Altezza di moto uniforme"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hu
        {
            get { return getVarD("hu"); }
            set { setVar("hu", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Altezza di stato critico"), Description("Altezza di stato critico"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hc
        {
            get { return getVarD("hc"); }
            set { setVar("hc", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Tirante idrico"), Description("Tirante idrico"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h
        {
            get { return getVarD("h"); }
            set { setVar("h", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Carico totale"), Description("Carico totale"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht
        {
            get { return getVarD("Ht"); }
            set { setVar("Ht", value); }
        }

        /// <summary>
        /// Read-only like Y, and hidden for the "prf" extension.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft), Description("Coordinata X"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), Description("Coordinata Y"), Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
        }

        #endregion

        #region Annotazioni

        [Description("Profilo"), Category(catAnnotazioni)]
        public string Nota
        {
            get { return getVarS("Nota"); }
            set { setVar("Nota", value); }
        }

        [Description("Simbolo1"), Category(catAnnotazioni)]
        [TypeConverter(typeof(objStringConverter))]
        public string Simbolo1
        {
            // The converter limits choices to _ListofStili, and the first style is passed to
            // getCheckString as the fallback.
            get { return getCheckString("Simbolo1", _ListofStili[0]); }
            set { setVar("Simbolo1", value); }
        }

        [Description("Simbolo2"), Category(catAnnotazioni)]
        [TypeConverter(typeof(objStringConverter))]
        public string Simbolo2
        {
            get { return getCheckString("Simbolo2", _ListofStili[0]); }
            set { setVar("Simbolo2", value); }
        }

        [Description("Simbolo3"), Category(catAnnotazioni)]
        [TypeConverter(typeof(objStringConverter))]
        public string Simbolo3
        {
            get { return getCheckString("Simbolo3", _ListofStili[0]); }
            set { setVar("Simbolo3", value); }
        }

        #endregion

        #region Linee aggiuntive

        /// <summary>
        /// getHideProperties shows only as many of Ql1 to Ql3 as the parent profile's NumLinee
        /// allows.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Quota linea1"), Description("Quota della linea aggiuntiva 1"), Category(catLinee)]
        public double Ql1
        {
            get { return getVarD("Ql1"); }
            set { setVar("Ql1", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Quota linea2"), Description("Quota della linea aggiuntiva 2"), Category(catLinee)]
        public double Ql2
        {
            get { return getVarD("Ql2"); }
            set { setVar("Ql2", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Quota linea3"), Description("Quota della linea aggiuntiva 3"), Category(catLinee)]
        public double Ql3
        {
            get { return getVarD("Ql3"); }
            set { setVar("Ql3", value); }
        }

        #endregion

        #endregion

        /// <summary>
        /// Because both Supported and Exclusive return true, the grid shows a drop-down that
        /// accepts only listed values. GetStandardValues picks the list by property name: an exact
        /// "Profilo" gets the profile names, any name starting with "Simbolo" gets the styles, and
        /// any other name gets null.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Profilo"))
                {
                    return new StandardValuesCollection(zenlelixPicchettoProfilo._ListofProfili);
                }
                else if (context.PropertyDescriptor.Name.StartsWith("Simbolo"))
                {
                    return new StandardValuesCollection(zenlelixPicchettoProfilo._ListofStili);
                }
                return null;
            }
        }

        #region COSTRUTTORE

        /// <summary>
        /// Does not call init, so the static lists keep their current contents; the string overload
        /// of add uses it and calls createDataRow and setDefault itself.
        /// </summary>
        public zenlelixPicchettoProfilo(zenlelixComponent component)
            : base(component, 0)
        {
        }

        public zenlelixPicchettoProfilo(zenlelixComponent component, int index)
            : base(component, index)
        {
            // Always refreshes the shared lists.
            init();
        }
        public zenlelixPicchettoProfilo(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            // bInit lets a caller skip refreshing the shared lists.
            if (bInit)
            {
                init();
            }
        }

        #endregion

        #region OVERRIDE

        public override void setDefault()
        {
            base.setDefault();
            // base.setDefault runs first, then the component picks the next free name for this
            // type.
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override void init()
        {
            base.init();
            try
            {
                // Each call passes in the current array and stores whatever the component returns;
                // the styles call also passes objectName(), which here is "PicchettoProfilo".
                _ListofProfili = component.fillStringList(_ListofProfili, 5026, "Nome", false);
                _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
            }
            catch
            {
                // Any exception is swallowed. Only the styles list gets a placeholder, so the
                // profile list can stay null, a case the Profilo getter handles by returning "".
                if (_ListofStili == null)
                {
                    _ListofStili = new string[] { "(non assegnato)" };
                }
            }
        }

        public override string objectName()
        {
            return "PicchettoProfilo";
        }

        public override string objectListName()
        {
            return "PicchettiProfilo";
        }

        public override int zenlelixType()
        {
            // The same code is used in the queries of recalc and add.
            return 467;
        }

        public override int zenlelixParent()
        {
            // Matches the type code that getProfilo looks up.
            return 5026;
        }

        public override string[] zenlelixParentRelation()
        {
            // Pairs this object's Profilo with the parent's Nome, the same match getProfilo uses.
            return new string[] { "Profilo", "Nome" };
        }

        public override int getIcon(int mode)
        {
            return 460;
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            string strTip = "";
            // Example: Qt 105.3, Qcp 102.1 and Qfs 101.5 give Hric 3.2 and Hscavo 3.8. Format
            // "0.##" drops trailing zeros, so 4.00 prints as 4.
            double Hric = Qt - Qcp;
            double Hscavo = Qt - Qfs;
            strTip += "Pic " + Nome;
            strTip += "\r\nHric=" + Hric.ToString("0.##") + " Hscavo=" + Hscavo.ToString("0.##");
            return strTip;
        }

        public override string[] getHideProperties()
        {
            List<string> L = new List<string>();
            string ext = getExt();
            // "road" hides the hydraulic fields and the code fields; "prf" also hides Tratto, X, Y
            // and Qap; any other extension hides none of these.
            if (ext.Equals("road"))
            {
                L.AddRange((new string[] { "Qfs", "Qfp", "Qcp", "Qpz", "Qpz2", "hu", "hc", "h", "Ht", "Codice", "Pozzetto" }));
            }
            else if (ext.Equals("prf"))
            {
                L.AddRange((new string[] { "Tratto", "Qfs", "Qfp", "Qcp", "Qpz", "Qpz2", "hu", "hc", "h", "Ht", "Codice", "Pozzetto", "X", "Y", "Qap" }));
            }
            zenlelixProfilo prf = getProfilo();
            if (prf != null)
            {
                // NumLinee 0 hides all three extra lines, 1 hides Ql2 and Ql3, 2 hides Ql3, and
                // larger values hide none. When the profile isn't found, no line is hidden.
                if (prf.NumLinee == 0)
                {
                    L.AddRange((new string[] { "Ql1", "Ql2", "Ql3" }));
                }
                else if (prf.NumLinee == 1)
                {
                    L.AddRange((new string[] { "Ql2", "Ql3" }));
                }
                if (prf.NumLinee == 2)
                {
                    L.AddRange((new string[] { "Ql3" }));
                }
            }
            return L.ToArray();
        }

        public override bool recalc(string name)
        {
            // Returns true for these two names even when no other station exists, in which case
            // nothing changes. Any other name returns false.
            if (name.Equals("Progressiva") || name.Equals("Parziale"))
            {
                // Selects the other stations of the same profile by excluding this one by name.
                // The query asks for them ordered by Progressiva, so the last element is taken as
                // the preceding station.
                string S = "Profilo='" + escapeFilter(Profilo) + "' AND Nome<>'" + escapeFilter(Nome) + "'";
                zenlelixObject[] obj = component.getObjectsFS(zenlelixType(), S, "Progressiva");
                if (obj != null && obj.Length > 0)
                {
                    zenlelixPicchettoProfilo last = obj[obj.Length - 1] as zenlelixPicchettoProfilo;
                    if (last != null)
                    {
                        if (name.Equals("Progressiva"))
                        {
                            // setVar is used directly, so this write does not come back into
                            // recalc. Example: previous 120 and this 145 give Parziale 25.
                            setVar("Parziale", Progressiva - last.Progressiva);
                        }
                        else if (name.Equals("Parziale"))
                        {
                            // Example: previous 120 and Parziale 30 give Progressiva 150.
                            setVar("Progressiva", last.Progressiva + Parziale);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        private static string escapeFilter(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted filter literal, for example
            // P'1 becomes P''1; null becomes "".
            return value == null ? "" : value.Replace("'", "''");
        }

        public override bool canSaveExternalData(int mode)
        {
            // Returns true for every mode, as canLoadExternalData does.
            return true;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Ottiene il "profilo" a cui appartiene il "picchetto profilo" 
        /// </summary>
        /// <returns></returns>
        public zenlelixProfilo getProfilo()
        {
            // Looks up the object whose Nome equals this station's Profilo and casts it; the
            // result may be null, which getHideProperties checks.
            return (zenlelixProfilo)component.getObject(5026, "Nome", Profilo);
        }

        public bool Equal(zenlelixPicchettoProfilo pic, double risDist, double risQuote)
        {
            // Every bound is inclusive: with risDist 0.01, Progressiva 10.000 and 10.008 match.
            // Only the progressive distance and the four design and excavation heights are
            // compared; Qt and the other values are ignored.
            return Math.Abs(Progressiva - pic.Progressiva) <= risDist &&
                   Math.Abs(Qcp - pic.Qcp) <= risQuote &&
                   Math.Abs(Qap - pic.Qap) <= risQuote &&
                   Math.Abs(Qfp - pic.Qfp) <= risQuote &&
                   Math.Abs(Qfs - pic.Qfs) <= risQuote;
        }

        public bool EqualProg(zenlelixPicchettoProfilo pic, double risDist)
        {
            // Compares only the progressive distance, within the same inclusive tolerance.
            return Math.Abs(Progressiva - pic.Progressiva) <= risDist;
        }

        public static zenlelixPicchettoProfilo add(zenlelixComponent component, zenlelixPicchettoProfilo pic)
        {
            // Uses the same type code that zenlelixType returns.
            int numPic = component.getDataCount(467);
            if (numPic > 0)
            {
                zenlelixPicchettoProfilo lastPic = (zenlelixPicchettoProfilo)component.getObject(467, numPic);
                // Exact double equality with no tolerance. On a match nothing is added and null is
                // returned, so callers must handle null.
                if (pic.Qt == lastPic.Qt && pic.Qfp == lastPic.Qfp)
                {
                    return null;
                }
            }
            component.addNewObject(pic);
            return pic;
        }

        public static zenlelixPicchettoProfilo add(zenlelixComponent component, string Nome, string Link, string LinkPos, string Tratto, string Profilo, double prog, double parz)
        {
            zenlelixPicchettoProfilo p = new zenlelixPicchettoProfilo(component);
            // The data row is created before setDefault and the setters, all of which write
            // through setVar.
            p.createDataRow();
            p.setDefault();
            p.Link = Link;
            p.LinkPos = LinkPos;
            p.Nome = Nome;
            p.Tratto = Tratto;
            p.Profilo = Profilo;
            // Both values are stored exactly as given, because plain setters do not trigger
            // recalc.
            p.Progressiva = prog;
            p.Parziale = parz;
            component.addNewObject(p);
            return p;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 0x01 && ac.mode == 0x00)
            {
                // For command 1 in mode 0, sets the semicolon-separated list of columns to show.
                // Other commands come back unchanged, and the same instance is always returned.
                ac.columns = "Nome;Progressiva;Parziale;Qt;Qfs;Qfp;Qap;Qcp;Nota";
            }

            return (ac);
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> dic = base.getCommands();
            // A null result from the base is replaced so the command below can still be added.
            if (Equals(dic, null)) dic = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand ac;

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bGISView = true;
            // The title also serves as the dictionary key.
            dic.Add(ac.title, ac);
            return dic;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);

            // Action 99 treats param3 as the name of the changed property and passes it to recalc;
            // the base handler then runs for every action.
            if (action == 99)
            {
                recalc(param3);
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
