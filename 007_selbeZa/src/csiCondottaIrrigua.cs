/*
 * Defines an irrigation pipe object on top of the pressure-pipe base class, and switches its
 * behaviour between two layouts: a collective network (adduttrice/distrettuale/settoriale) and the
 * other layout (principale/secondaria/erogatrice). That choice comes from the object's extension
 * and the "ReteIrrigua.Tipo" setting. It decides which pipe kinds are offered, which properties
 * are hidden, which commands stay available, which units and tooltips are shown, and which inner
 * element codes apply. init fills static option lists that the nested converter hands to
 * property-grid drop-downs. Because these lists are static, they are shared by every instance, and
 * each init call overwrites them.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiCondottaIrrigua : csiCondottaPressione
    {
        /// <summary>
        /// Unlike the other constructors, this one never calls init, so the static option lists are
        /// not refreshed; add relies on this form and fills the object through createDataRow and
        /// setDefault instead.
        /// </summary>
        public csiCondottaIrrigua(csiComponent component) : base(component)
        {
        }

        public csiCondottaIrrigua(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets a caller build the object without running init, for example when the shared
        /// lists are already filled.
        /// </summary>
        public csiCondottaIrrigua(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            base.init();
            // These lists live on csiEMTrasporto, not on this class, so refreshing them here also
            // changes what other objects read from those fields.
            csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
            csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
            // Each list is rebuilt from the component's stored objects, reading their
            // "Descrizione" column; the numbers are object type codes passed through as they
            // stand.
            _ListofDistretti = component.fillStringList(_ListofDistretti, 666, "Descrizione", true);
            _ListofSettori = component.fillStringList(_ListofSettori, 3322, "Descrizione", true);
            // The collective layout is used only when both conditions hold: the extension is
            // "irrnet" and the network type is "rete collettiva". Any other extension, even with a
            // collective setting, gets the principale/secondaria/erogatrice kinds.
            if (this.getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
            {
                // The order matters, because the Tipo getter falls back to the first entry when no
                // value is stored.
                _ListofTipo = new string[] { "adduttrice", "distrettuale", "settoriale" };

            }
            else
            {
                _ListofTipo = new string[] { "principale", "secondaria", "erogatrice" };
            }
            
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies values from the object that getObject returns for this type, so a new pipe
            // inherits those settings; the name is then replaced with the next free one.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "CondottaIrrigua";
        }

        public override string objectListName()
        {
            return "CondotteIrrigue";
        }

        public override int csiType()
        {
            return 295;
        }

        public override string[] getHideProperties()
        {
            // Starts from the base list and only adds names to it, so anything the base class
            // hides stays hidden.
            List<string> lst = new List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "X", "Y", "Z", "pendenza_calc", "X2", "Y2" });
            lst.AddRange(new string[] { "XLog", "YLog", "ZLog", "CoordinateLog" });

            // In the collective layout the hidden fields follow the hierarchy. An adduttrice
            // belongs to no district or sector, so both are hidden; a distrettuale hides only
            // Settore; a settoriale shows both.
            if (this.getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
            {
                if (Tipo.Equals("adduttrice"))
                {
                    lst.AddRange(new string[] { "Distretto", "Settore" });
                }
                else if (Tipo.Equals("distrettuale"))
                {
                    lst.AddRange(new string[] { "Settore" });
                }
                // Origin and destination names are only meaningful when the network is built with
                // nodes, so without "ReteIrrigua.UsaNodi" they are hidden.
                if (!csiParser.resolveB(component, "ReteIrrigua.UsaNodi"))
                {
                    lst.AddRange(new string[] { "Origine", "Recapito" });
                }
            }
            else
            {
                if (Tipo.Equals("principale"))
                {
                    lst.AddRange(new string[] { "Distretto", "Settore" });
                }
                else if (Tipo.Equals("secondaria"))
                {
                    lst.AddRange(new string[] { "Distretto" });
                }
                else if (Tipo.Equals("erogatrice"))
                {
                    lst.AddRange(new string[] { "Distretto", "Settore" });
                }
            }
            return lst.ToArray();
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            string txt = "";
            // Viewmode 0 or 1 gives the full description, viewmode 3 gives a short hydraulic
            // summary, and every other mode gives just the name.
            if (drawmode.viewmode <= 1)
            {
                txt = txt + objectName() + " " + Nome;
                if (Disabilitato)
                {
                    txt = txt + " (disabilitata)";
                }
                if (!Tags.Equals(""))
                {
                    txt = txt + " [" + Tags + "]";
                }
                if (!getTipologia().Nome.Equals(""))
                {
                    txt = txt + "\r\n" + getTipologia().Nome;
                    txt = txt + "\r\n" + getTipologia().Descrizione;
                }
                else
                {
                    txt = txt + "\r\nTipologia non assegnata!";
                }
                if (csiParser.resolveB(component, "ReteIrrigua.UsaNodi"))
                {
                    txt = txt + "\r\n" + Origine + "->" + Recapito;
                }
                txt = txt + "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
                // This check ignores the extension, so the units follow only the network-type
                // setting. For example, Qo=12.345 in a collective network reads "Qo=12.35 l/s DH=…
                // mca", and in any other network "mc/h … mbar".
                if (csiParser.resolve(component, "ReteIrrigua.Tipo") != "rete collettiva")
                {
                    txt = txt + "\r\nQo=" + Qo.ToString("0.##") + " mc/h" + " DH=" + DH.ToString("0.##") + " mbar";
                }
                else
                {
                    txt = txt + "\r\nQo=" + Qo.ToString("0.##") + " l/s" + " DH=" + DH.ToString("0.##") + " mca";
                }
            }
            else if (drawmode.viewmode == 3)
            {
                txt = txt + objectName() + " " + Nome;
                if (!Link.Equals(""))
                {
                    txt = txt + " [#" + Link + "]";
                }
                txt = txt + "\r\n" + diametro + " mm";
                txt = txt + "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
                txt = txt + "\r\nDH=" + DH.ToString("0.##") + " m";
                txt = txt + "\r\nQ=" + Qo.ToString("0.##") + " l/s";
            }
            else
            {
                txt = Nome;
            }
            return txt;
        }

        public override string getNewObjectName()
        {
            // The primary create command names the top-level pipe of the active layout;
            // getNewObjectList supplies the two lower kinds, and onAfterGraphCreate later reads
            // the chosen text back as req.query.
            if (this.getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
            {
                return "Crea condotta adduttrice";
            }
            return "Crea condotta principale";
        }
        public override string[] getNewObjectList(int drawmode)
        {
            List<string> newlist = new List<string>();
            if (this.getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
            {
                newlist.AddRange(new string[] { "Crea condotta distrettuale", "Crea condotta settoriale" });
            }
            else
            {
                newlist.AddRange(new string[] { "Crea condotta secondaria", "Crea condotta erogatrice" });
            }
            return newlist.ToArray();
        }

        public override uSdM getModeUdm(string varname)
        {
            // Only flow and head-loss values switch units with the network type; every other
            // variable takes the base class's unit choice.
            if ((varname == "Qo") || (varname == "DH") || (varname == "DH_m"))
            {
                // The index passed to getSdM is 2 for SI in a non-collective network, 0 for SI in
                // a collective network, and 1 whenever the unit system is not "SI".
                if (component.units.udm.Equals("SI"))
                {
                    if (!isReteCollettiva())
                        return getSdM(varname, 2);
                    return getSdM(varname, 0);
                }
                else
                {
                    return getSdM(varname, 1);
                }
            }
            else
            {
                return base.getModeUdm(varname);
            }
        }

        public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // The type is taken from words in the create-command text. A query with none of the
            // listed words, or a null request or query, leaves Tipo and Stile as they were.
            if ((req != null) && (req.query != null))
            {
                // This branch tests for extension "irrigo", not for the network type, so every
                // other extension falls through to the collective words; there "principale" is
                // matched last.
                if (this.getExt() == "irrigo")
                {
                    if (req.query.Contains("secondaria"))
                    {
                        Tipo = "secondaria"; Stile = "CondottaSecondaria";
                    }
                    else if (req.query.Contains("erogatrice"))
                    {
                        Tipo = "erogatrice"; Stile = "CondottaErogatrice";
                    }
                    else if (req.query.Contains("principale"))
                    {
                        Tipo = "principale"; Stile = "CondottaPrincipale";
                    }
                }
                else
                {
                    if (req.query.Contains("distrettuale"))
                    {
                        Tipo = "distrettuale"; Stile = "CondottaDistrettuale";
                    }
                    else if (req.query.Contains("settoriale"))
                    {
                        Tipo = "settoriale"; Stile = "CondottaSettoriale";
                    }
                    else if (req.query.Contains("principale"))
                    {
                        Tipo = "principale"; Stile = "CondottaPrincipale";
                    }
                }
            }

        }

        public static csiCondottaIrrigua add(csiComponent component, String Name, point3D[] coords)
        {
            // The single-argument constructor skips init; createDataRow must come before
            // setDefault and the property setters, since they read and write the row's variables.
            csiCondottaIrrigua tubaz = new csiCondottaIrrigua(component);
            tubaz.createDataRow();
            tubaz.setDefault();
            // The requested name is used only if no pipe of this type already has it; otherwise
            // the unique name from setDefault is kept.
            if (Equals(component.getObject(tubaz.csiType(), "Nome", Name), null))
            {
                tubaz.Nome = Name;
            }
            tubaz.saveCoords(0, coords);
            // The first tipologia found for this type under "Materiali.tubazioni" is assigned, so
            // a new pipe never starts without a material.
            tubaz.Tipologia = component.getFirstTipologia(295, "Materiali.tubazioni").Nome;
            component.addNewObject(tubaz);
            return tubaz;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0, the listing columns are fixed to name, kind, tipologia and
            // length.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Tipo;Tipologia;Lunghezza";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmd = base.getCommands();
            // The base class may return null, so an empty dictionary is used, and callers always
            // receive a dictionary.
            if (cmd == null)
            {
                cmd = new Dictionary<string, csiActionCommand>();
            }
            // Profile and cross-section commands are kept only for collective-network kinds; for
            // principale, secondaria, erogatrice or an unrecognised Tipo they are removed. Remove
            // on a key that is absent does nothing.
            if (!(Tipo == "adduttrice" || Tipo == "distrettuale" || Tipo == "settoriale"))
            {
                cmd.Remove("Sposta su");
                cmd.Remove("Sposta giù");
                cmd.Remove("Disegna profilo");
                cmd.Remove("Sezione trasversale");
                cmd.Remove("Allinea al precedente");
                cmd.Remove("Assegna quota iniziale e finale");
                cmd.Remove("Visualizza elementi interni");
                cmd.Remove("Verifica statica tubo");
                cmd.Remove("Aggiungi sezione");
                cmd.Remove("Genera sezioni");
                cmd.Remove("Disegna sezione");
                cmd.Remove("Rinomina sezioni");
                cmd.Remove("Elimina sezioni");
                cmd.Remove("Lista sezioni");
            }
            return cmd;
        }

        public override List<int> getTipoElementiInterni()
        {
            List<int> tipos = new List<int>();
            // Here the private layout is chosen when the extension is "irrigo" or the irrnet type
            // is "rete privata". Any other irrnet setting falls to the collective branch.
            if (this.getExt() == "irrigo" || (this.getExt() == "irrnet" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete privata"))
            {
                // Each recognised kind adds one element type code; a kind not matched in the
                // active branch returns an empty list.
                if (Tipo == "principale")
                {
                    tipos.Add(148);
                }
                else if (Tipo == "secondaria")
                {
                    tipos.Add(147);
                }
                else if (Tipo == "erogatrice")
                {
                    tipos.Add(647);
                }
            }
            else
            {
                if (Tipo == "adduttrice")
                {
                    tipos.Add(148);
                }
                else if (Tipo == "distrettuale")
                {
                    tipos.Add(151);
                }
                else if (Tipo == "settoriale")
                {
                    tipos.Add(151);
                }
            }
            return tipos;
        }

        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            csiVerificaIdraulica verifica = new csiVerificaIdraulica();
            verifica.V = V;
            // The limit is a fixed 3, compared with the pipe's V value. For example, V=3.5 gives
            // "Velocità troppo alta >3", and V=3 passes because the test is strictly greater.
            verifica.Vmax = 3f;
            verifica.bResult = true;
            verifica.status = "Verifica soddisfatta";
            if ((verifica.V > verifica.Vmax))
            {
                verifica.status = "Velocità troppo alta >" + verifica.Vmax.ToString();
            }
            // The status text is also stored on the object as "VerificaIdraulica", so it stays
            // available after the call.
            setVarS("VerificaIdraulica", verifica.status);
            return verifica;
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica idr = null;
            csiVerificaStatica sta = null;
            if (!(idr == null) && !(sta == null))
            {
                idr.status = idr.status + " - " + sta.status;
                return idr;
            }
            if (!(idr == null))
            {
                return idr;
            }
            if (!(sta == null))
            {
                return sta;
            }
            return base.getVerifica(mode);
        }

        /// <summary>
        /// These lists are static and are read by objStringConverter, which has no instance to ask.
        /// They stay null until some instance runs init.
        /// </summary>
        public static string[] _ListofDistretti = null;
        public static string[] _ListofSettori = null;
        public static string[] _ListofTipo = null;
        public bool isReteCollettiva()
        {
            return (csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva");
        }

        [Description("Distretto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Distretto
        {
            get
            {
                // When no value is stored, "(non assegnato)" is returned instead of an empty
                // string, so the drop-down shows an explicit unassigned entry.
                return getCheckString("Distretto", "(non assegnato)");

            }
            set { setVar("Distretto", value); }
        }

        [Description("Settore")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Settore
        {
            get
            {
                return getCheckString("Settore", "(non assegnato)");

            }
            set { setVar("Settore", value); }
        }

        
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                // The default is the first kind of the list built by the last init, so it depends
                // on which network layout was active then.
                return getCheckString("Tipo", _ListofTipo[0]);

            }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// The three unit entries are the alternatives that getModeUdm picks from through getSdM
        /// for this flow value.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec, uSdM.mc_h)]
        [FilterColor(true)]
        [Description("Portata")]
        [Category("D) Calcolo")]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo
        {
            get
            {
                return getVarD("Qo");
            }
            set
            {
                setVar("Qo", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente dei pezzi speciali")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Leq
        {
            get
            {
                return getVarD("Leq");
            }
            set
            {
                setVar("Leq", value);
            }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca, uSdM.mbar)]
        [Decimal(4)]
        [DisplayName("Perdita totale a metro")]
        [Description("Perdita di carico totale a metro")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH_m
        {
            // It has no setter: the value is only read from the stored variables, so it has to be
            // written under the "DH_m" key through setVar.
            get
            {
                return getVarD("DH_m");
            }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca, uSdM.mbar)]
        [FilterColor(true)]
        [Description("Perdita di carico")]
        [Category("D) Calcolo")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH
        {
            get
            {
                return getVarD("DH");
            }
        }

        /// <summary>
        /// Both overrides return true, so the grid shows a closed drop-down and accepts only listed
        /// values, not free text.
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
                // One converter serves three properties; it picks the list by the property's name
                // and returns null for any other property.
                if (context.PropertyDescriptor.Name.Equals("Distretto"))
                {
                    return new StandardValuesCollection(csiCondottaIrrigua._ListofDistretti);
                }
                else if (context.PropertyDescriptor.Name.Equals("Settore"))
                {
                    return new StandardValuesCollection(csiCondottaIrrigua._ListofSettori);
                }
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new StandardValuesCollection(csiCondottaIrrigua._ListofTipo);
                }
                return null;
            }

        }
    }


}
