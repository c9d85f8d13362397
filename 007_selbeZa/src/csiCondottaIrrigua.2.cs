/*
 * Models an irrigation pipe: a pressure pipe with district, sector and pipe-type fields, flow and
 * head-loss values, and editing behaviour that changes with the kind of network. Most branches
 * test whether the project extension is "irrnet" and "ReteIrrigua.Tipo" resolves to "rete
 * collettiva". That test chooses between the type names adduttrice/distrettuale/settoriale and
 * principale/secondaria/erogatrice, and it drives hidden properties, creation menus and internal
 * element types. init fills static lists that every instance shares, and the nested converter
 * reads them to offer drop-down values, so init must have run before Tipo or those drop-downs are
 * read. Values are stored and read by name through setVar, getVarD and getCheckString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCondottaIrrigua : csiCondottaPressione
    {
        /// <summary>
        /// Static, so one list serves every pipe; init refills it and objStringConverter offers it
        /// as the Distretto choices.
        /// </summary>
        public static string[] _ListofDistretti;
        public static string[] _ListofSettori;
        /// <summary>
        /// Holds either the collective or the private set of type names; element 0 is what the Tipo
        /// getter falls back to.
        /// </summary>
        public static string[] _ListofTipo;
        /// <summary>
        /// Does not call init; add uses this overload and relies on setDefault instead.
        /// </summary>
        public csiCondottaIrrigua(csiComponent component)
            : base(component)
        {
        }

        public csiCondottaIrrigua(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing false builds the object without refilling the shared static lists.
        /// </summary>
        public csiCondottaIrrigua(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }


        public override void init()
        {
            base.init();

            // Origin and recipient names are built from the types returned by getTipiOrigine and
            // getTipiRecapito and stored in csiEMTrasporto's static fields, so they are shared
            // beyond this class.
            csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
            csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);

            // The current array is passed back in together with a numeric code and the
            // "Descrizione" column name, and the result replaces it.
            _ListofDistretti = component.fillStringList(_ListofDistretti, 666, "Descrizione", true);
            _ListofSettori = component.fillStringList(_ListofSettori, 3322, "Descrizione", true);
            // Reassigned on every init, so the pipe initialised last decides the type names
            // offered to all instances.
            if (getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
                _ListofTipo = new string[] { "adduttrice", "distrettuale", "settoriale" };
            else
                _ListofTipo = new string[] { "principale", "secondaria", "erogatrice" };
        }

        public override void setDefault()
        {
            base.setDefault();
            // The values copied from the object returned for this entity type include its name, so
            // a fresh name is assigned afterwards to avoid a duplicate.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        /* Ritorna il nome dell'entità  senza il namespace */

        public override String objectName()
        {
            return "CondottaIrrigua";
        }
        /* Ritorna il nome della lista dell'oggetto senza il namespace */

        public override String objectListName()
        {
            return "CondotteIrrigue";
        }
        public override int csiType()
        {
            return enumTipoEntita.OIR_COND_IRR;
        }

        /// <summary>
        /// Coordinate fields are always hidden; the rest depends on network and Tipo. Example: in a
        /// collective irrnet network a "distrettuale" pipe hides Settore, and also hides Origine
        /// and Recapito when ReteIrrigua.UsaNodi is false. In other networks "secondaria" hides
        /// only Distretto, "principale" and "erogatrice" hide both, and any other type hides
        /// neither.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] { "X", "Y", "Z", "pendenza_calc", "X2", "Y2" });
            l.AddRange(new string[] { "XLog", "YLog", "ZLog", "CoordinateLog" });
            if (getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
            {
                if (Tipo.Equals("adduttrice"))
                    l.AddRange(new string[] { "Distretto", "Settore" });
                else if (Tipo.Equals("distrettuale"))
                    l.AddRange(new string[] { "Settore" });
                // Origin and recipient only matter when the network is drawn with nodes, so
                // without nodes they are hidden.
                if (!csiParser.resolveB(component, "ReteIrrigua.UsaNodi"))
                    l.AddRange(new string[] { "Origine", "Recapito" });
            }
            else
            {
                if (Tipo.Equals("principale"))
                    l.AddRange(new string[] { "Distretto", "Settore" });
                else if (Tipo.Equals("secondaria"))
                    l.AddRange(new string[] { "Distretto" });
                else if (Tipo.Equals("erogatrice"))
                    l.AddRange(new string[] { "Distretto", "Settore" });
            }
            return l.ToArray();
        }

        [Description("Distretto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Distretto
        {
            set { setVar("Distretto", value); }
            // "(non assegnato)" is passed to getCheckString as the fallback text for a pipe with
            // no district.
            get { return getCheckString("Distretto", "(non assegnato)"); }
        }

        [Description("Settore")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Settore
        {
            set { setVar("Settore", value); }
            get { return getCheckString("Settore", "(non assegnato)"); }
        }

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            set { setVar("Tipo", value); }
            // The fallback is the first name of whichever type list the last init chose, e.g.
            // "adduttrice" for a collective irrnet network.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
        }

        /// <summary>
        /// getModeUdm below chooses which of these unit entries applies, depending on the unit
        /// system and network kind.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec, uSdM.mc_h)]
        [FilterColor(true)]
        [Description("Portata")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(1, 1, 0)]
        public double Qo
        {
            set { setVar("Qo", value); }
            get { return getVarD("Qo"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente dei pezzi speciali")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Leq
        {
            set { setVar("Leq", value); }
            get { return getVarD("Leq"); }
        }

        [SdM(uSdM.mca, uSdM.mca, uSdM.mbar)]
        [Decimal(4)]
        [DisplayName("Perdita totale a metro")]
        [Description("Perdita di carico totale a metro")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH_m
        {
            // Read-only here; the value is whatever is stored under "DH_m".
            get { return getVarD("DH_m"); }
        }

        [SdM(uSdM.mca, uSdM.mca, uSdM.mbar)]
        [FilterColor(true)]
        [Description("Perdita di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double DH
        {
            get { return getVarD("DH"); }
        }

        /// <summary>
        /// Both overrides return true, so the property grid shows a closed drop-down. The list is
        /// chosen by property name, and null is returned for any other property.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Distretto"))
                    return new StandardValuesCollection(_ListofDistretti);
                else if (context.PropertyDescriptor.Name.Equals("Settore"))
                    return new StandardValuesCollection(_ListofSettori);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }

        /// <summary>
        /// Builds a multi-line tooltip joined with "\r\n". View modes up to AV_NORMAL_NETWORK get
        /// the full description, AV_VERIFICA_IDRAULICA gets a hydraulic summary of diameter,
        /// length, DH and flow, and any other mode gets just the name.
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            string str = "";

            if (drawmode.viewmode <= csiInterface.AV_NORMAL_NETWORK)
            {
                str += objectName() + " " + Nome;
                if (Disabilitato) str += " (disabilitata)";
                if (!Tags.Equals(""))
                    str += " [" + Tags + "]";
                // An empty tipologia name is reported as a warning line instead of a blank name
                // and description.
                if (!getTipologia().Nome.Equals(""))
                {
                    str += "\r\n" + getTipologia().Nome;
                    str += "\r\n" + getTipologia().Descrizione;
                }
                else
                    str += "\r\nTipologia non assegnata!";
                // The origin->recipient line is shown only when the network uses nodes.
                if (csiParser.resolveB(component, "ReteIrrigua.UsaNodi"))
                    str += "\r\n" + Origine + "->" + Recapito;
                str += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
                if (csiParser.resolve(component, "ReteIrrigua.Tipo") != "rete collettiva")
                    str += "\r\nQo=" + Qo.ToString("0.##") + " mc/h DH=" + DH.ToString("0.##")+" mbar";
                str += "\r\nQo=" + Qo.ToString("0.##") + " l/s DH=" + DH.ToString("0.##") + " mca";
            }
            else if (drawmode.viewmode == csiInterface.AV_VERIFICA_IDRAULICA)
            {
                str += objectName() + " " + Nome;
                if (!Link.Equals("")) str += " [#" + Link + "]";
                str += "\r\n" + diametro.ToString() + " mm";
                str += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
                str += "\r\nDH=" + DH.ToString("0.##") + " m";
                str += "\r\nQ=" + Qo.ToString("0.##") + " l/s";
            }
            else
            str = Nome;

            return str;
        }

        /// <summary>
        /// This main creation entry pairs with getNewObjectList: adduttrice with
        /// distrettuale/settoriale, or principale with secondaria/erogatrice.
        /// </summary>
        public override string getNewObjectName()
        {
            if (getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
                return "Crea condotta adduttrice";
            else
                return "Crea condotta principale";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            List<string> l = new List<string>();
            if (getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
                l.AddRange(new string[] { "Crea condotta distrettuale", "Crea condotta settoriale" });
            else
                l.AddRange(new string[] { "Crea condotta secondaria", "Crea condotta erogatrice" });
            return l.ToArray();
        }


        /// <summary>
        /// Only Qo, DH and DH_m switch units here. In SI, collective networks use index 0 and
        /// private ones index 2; any other unit system uses index 1. All other variables defer to
        /// the base class.
        /// </summary>
        public override uSdM getModeUdm(string varname)
        {
            if (varname == "Qo" || varname == "DH" || varname == "DH_m")
            {
                if (component.units.udm.Equals("SI"))
                    return isReteCollettiva()? getSdM(varname, 0) :getSdM(varname, 2);
                else
                    return getSdM(varname, 1);
            }
            else
                return base.getModeUdm(varname);
        }


        /// <summary>
        /// Sets Tipo and Stile from words in the creation query, and the first match wins. For
        /// "irrigo" the order is secondaria, erogatrice, principale; otherwise distrettuale,
        /// settoriale, principale. A query such as "Crea condotta adduttrice" matches none, so Tipo
        /// keeps its fallback.
        /// </summary>
        public override void onAfterGraphCreate(csiNewObjectRequest req)
        {
            if (req != null && (object)req.query != null)
            {
                if (getExt() == "irrigo")
                {
                    if (req.query.Contains("secondaria"))
                    {
                        Tipo = "secondaria";
                        Stile = "CondottaSecondaria";
                    }
                    else
                    if (req.query.Contains("erogatrice"))
                    {
                        Tipo = "erogatrice";
                        Stile = "CondottaErogatrice";
                    }
                    else
                    if (req.query.Contains("principale"))
                    {
                        Tipo = "principale";
                        Stile = "CondottaPrincipale";
                    }
                }
                else
                {
                    if (req.query.Contains("distrettuale"))
                    {
                        Tipo = "distrettuale";
                        Stile = "CondottaDistrettuale";
                    }
                    else
                    if (req.query.Contains("settoriale"))
                    {
                        Tipo = "settoriale";
                        Stile = "CondottaSettoriale";
                    }
                    else
                    if (req.query.Contains("principale"))
                    {
                        Tipo = "principale";
                        Stile = "CondottaPrincipale";
                    }

                }
            }
        }


        /// <summary>
        /// Creates the data row, applies defaults, sets coordinates and the first pipe tipologia,
        /// then registers the pipe with the component.
        /// </summary>
        public static csiCondottaIrrigua add(csiComponent component, string Name, point3D[] coords)
        {
            csiCondottaIrrigua c = new csiCondottaIrrigua(component);
            c.createDataRow();
            c.setDefault();
            // Name is used only when no existing pipe has it; otherwise the name generated by
            // setDefault stays.
            if (object.Equals(component.getObject(c.csiType(), "Nome", Name), null))
                c.Nome = Name;
            c.saveCoords(0, coords);
            // The tipologia is the first one found for this entity type under
            // "Materiali.tubazioni".
            c.Tipologia = component.getFirstTipologia(enumTipoEntita.OIR_COND_IRR,"Materiali.tubazioni").Nome;
            component.addNewObject(c);
            return c;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {

            if (ac.cmd == csiActionCommand._proprieta)
            {
                // A ctrl-click on the properties command limits the listed columns to these four.
                if (ac.mode == csiInterface.AC_CTRL_CLICK)
                    ac.columns = "Nome;Tipo;Tipologia;Lunghezza";
            }
            return ac;
        }

        /// <summary>
        /// Starts from the base commands, or an empty dictionary when the base returns null.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {

            Dictionary<string, csiActionCommand> dict = base.getCommands();
            if (dict == null)
                dict = new Dictionary<string, csiActionCommand>();

            // Unless Tipo is one of the collective-network types, the profile, section and
            // static-check commands are removed. Removing a missing key is a no-op.
            if (!Tipo.Equals("adduttrice")&& !Tipo.Equals("distrettuale")&& !Tipo.Equals("settoriale"))
            {
                    dict.Remove("Sposta su");
                    dict.Remove("Sposta giù");
                    dict.Remove("Disegna profilo");
                    dict.Remove("Sezione trasversale");
                    dict.Remove("Allinea al precedente");
                    dict.Remove("Assegna quota iniziale e finale");
                    dict.Remove("Visualizza elementi interni");
                    dict.Remove("Verifica statica tubo");
                    dict.Remove("Aggiungi sezione");
                    dict.Remove("Genera sezioni");
                    dict.Remove("Disegna sezione");
                    dict.Remove("Rinomina sezioni");
                    dict.Remove("Elimina sezioni");
                    dict.Remove("Lista sezioni");
                }
            return dict;
        }
        #region ANTERGOLI
        /// <summary>
        /// Returns the entity type that this pipe can contain. Because &amp;&amp; binds before ||,
        /// the first branch covers every "irrigo" project and "irrnet" projects whose network is
        /// "rete privata"; everything else uses the second branch. A Tipo matching no name gives an
        /// empty list.
        /// </summary>
        public override List<int> getTipoElementiInterni()
        {
            List<int> list = new List<int>();

            if (getExt() == "irrigo" ||
                getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete privata")
            {
                if (Tipo == "principale")
                    list.Add(enumTipoEntita.OIR_ANTERGOLO);
                else
                if (Tipo == "secondaria")
                    list.Add(enumTipoEntita.OIR_SBOCCO);
                else
                if (Tipo == "erogatrice")
                    list.Add(enumTipoEntita.OIR_SBOCCO_ARACOLO);
            }
            else
            {
                if (Tipo == "adduttrice")
                    list.Add(enumTipoEntita.OIR_ANTERGOLO);
                else
                if (Tipo == "distrettuale")
                    list.Add(enumTipoEntita.OIR_ANTERGOLO_DIST);
                else
                if (Tipo == "settoriale")
                    list.Add(enumTipoEntita.OIR_ANTERGOLO_DIST);
            }

            return list;
        }
        #endregion

        #region VERIFICHE

        /// <summary>
        /// Compares the pipe velocity V with a fixed limit of 3 and stores the resulting status
        /// text under "VerificaIdraulica".
        /// </summary>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            csiVerificaIdraulica verifica = new csiVerificaIdraulica();

            verifica.V = V;
            verifica.Vmax = 3;

            verifica.bResult = true;
            verifica.status = "Verifica soddisfatta";
            if (verifica.V > verifica.Vmax)
                verifica.status = "Velocità troppo alta >" + verifica.Vmax;
            setVarS("VerificaIdraulica", verifica.status);

            return verifica;
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica vi = null;
            csiVerificaStatica vs = null;
            if (vi != null && vs != null)
            {
                vi.status = vi.status + " - " + vs.status;
                return vi;
            }
            else
            if (vi != null)
                return vi;
            else
            if (vs != null)
                return vs;
            return base.getVerifica(mode);
        }


        #endregion


        /// <summary>
        /// Unlike the checks in init and getHideProperties, this tests only the network kind, not
        /// getExt().
        /// </summary>
        public bool isReteCollettiva()
        {
            return csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva";
        }

    }
}
