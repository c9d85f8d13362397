/*
 * Models an electrical box (junction, switch or socket box) that holds electrical devices, and
 * draws it in schema views. init() swaps the shared type list to the three box kinds, and
 * onBeforeGraphCreate picks one kind, with its style and position count, from the creation query.
 * Devices are not stored on the box: they are found as TYPE_FLOW_DISPOSITIVOELETTRICO objects
 * whose "Alloggiamento" equals this box's link name. Those device lookups feed the tooltip, the
 * device symbols in the schema drawing, and the "Dispositivi" command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    public class csiCassettaElettrica : csiFlowController
    {
        /// <summary>
        /// Unlike the other constructors, this one never calls init(), so the shared type list is
        /// left as it was.
        /// </summary>
        public csiCassettaElettrica(csiComponent component)
            : base(component)
        {
        }

        public csiCassettaElettrica(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiCassettaElettrica(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// The template object of this type is copied before naming, so the copied name is then
        /// replaced by the next free name, which has an empty prefix.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");            
        }

        public override void init()
        {
            base.init();
            // onBeforeGraphCreate indexes this list with csiOption_Flow.derivazioni values, so
            // the order must match that enum. The list is static, so it also replaces any list set
            // by another type's init().
            csiDistributionFlowElement._ListofTipo = new string[] { "Derivazione", "Comando", "Prese" };
        }

        public override string objectName()
        {
            return "CassettaElettrica";
        }

        public override string objectListName()
        {
            return "Cassette elettriche";
        }

        public override int csiType()
        {
            return (int)csiKey.TYPE_FLOW_CASSETTAELETTRICA;
        }

        public override int getIcon(int mode)
        {
            return 1124;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCassettaElettrica csiObj2 = (csiCassettaElettrica)csiObj;          
        }

        public override string[] getHideProperties()
        {
            List<String> lh = new List<String>(base.getHideProperties());
            lh.AddRange(new string[] { "Tipologia" });
            return lh.ToArray();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Header line is "CassettaElettrica.<Nome>", then Tipo with Z to at most two decimals,
            // then the tipologia name and the position count.
            string tt = this.objectName() + "." + this.Nome + "\r\n" + this.Tipo + " Z=" + this.getZ(mode.drawmode).ToString("0.##") + "\r\n" + this.getTipologia().Nome +" Pos=" + this.NumPos;
            String[] dispositivi = getDispositivi();
            if (dispositivi.Length > 0)
            {
                 // Each device adds one "[Tipologia.Codice->Posizione]" line, in the order
                 // getDispositivi returns them.
                 foreach (string str in dispositivi)
                {
                    tt=tt + "\r\n[" + str + "]";
                }    
            }
            return tt;
        }

        public override string getNewObjectName()
        {
            return "Crea scatola di derivazione";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Crea cassetta di comando", "Crea cassetta prese" };
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // An empty query falls into the junction-box branch, so junction is the default
                // kind. The checks run in order, so a query containing both "derivazione" and
                // "prese" gives a junction box.
                if (req.query.Equals("") || req.query.Contains("derivazione"))
                {
                    req.ac.csiObj.setVar("Tipo", _ListofTipo[(int)csiOption_Flow.derivazioni.scatoladiderivazione]);
                    req.ac.csiObj.setVar("Tipologia", "Derivazione");
                    req.ac.csiObj.setVar("Stile", "ScatolaDerivazione");                        
                }
                else if (req.query.Contains("comando"))
                {
                    req.ac.csiObj.setVar("Tipo", _ListofTipo[(int)csiOption_Flow.derivazioni.scatoladicomando]);
                    // Switch and socket boxes both start with three positions, set through NumPos.
                    req.ac.csiObj.setVar("Tipologia", "Comandox3");
                    req.ac.csiObj.setVar("Stile", "CassettaComandi");
                    req.ac.csiObj.setVar("NumPos", 3);                    
                }
                else if (req.query.Contains("prese"))
                {
                    req.ac.csiObj.setVar("Tipo", _ListofTipo[(int)csiOption_Flow.derivazioni.scatoladeiprese]);
                    req.ac.csiObj.setVar("Tipologia", "Presax3");
                    req.ac.csiObj.setVar("Stile", "CassettaPrese");
                    req.ac.csiObj.setVar("NumPos", 3);                    
                }
            }
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return base.getShape2D(mode, rif);
        }

        /// <summary>
        /// Only the schema view gets custom drawing. Every other draw mode goes to the base class.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (mode.drawmode == csiDrawMode.DRAW_MODE_SCHEMA)
            {
                csiObject drawRif = component.getDrawObject(mode.view);
                string ilayer = getLayerName(mode);
                mode.view.addLayer(ilayer, csiColor.foreground);
                // The previous layer is kept so it can be restored after both the placed and the
                // skipped cases.
                string oldLayer = mode.view.changeLayer(ilayer);
                if (getRif(drawRif) != null)
                {
                    // The box's plan X/Y is projected onto the multi-line representation as a
                    // progressive distance. A negative value means it does not fall on the line,
                    // and then nothing is drawn. The box's own Z is used as the vertical
                    // coordinate.
                    double xp = csiRappresentazioneMultiLinea.getProgByPoint((csiProduct)mode.parent, mode, getX(), getY(), true);
                    if (xp >= 0)
                    {
                        double yp = Z;
                        csiColor col = csiColor.byLayer;
                        mode.view.setTooltip(getTooltip(mode));
                        mode.view.setLink(getLink());
                        mode.cadView().setColor(col);
                        string bkPath = "";
                        string bloccoSezione = "cassetta.dwg";
                        double xs = 1.0;
                        double ys = 1.0;
                        csiStile csiStile = component.getStile(this.Stile);
                        if (csiStile != null)
                        {
                            bloccoSezione = csiStile.BloccoSezione;
                            bkPath = component.getBlocksPath() + bloccoSezione;
                            // A BloccoSezione with no extension names a folder. For "cassetta",
                            // the path becomes blocksPath + "cassetta\cassetta.xz.dwg".
                            if (System.IO.Path.GetExtension(bloccoSezione).Equals(""))
                                bkPath = component.getBlocksPath() + bloccoSezione + "\\" + bloccoSezione + ".xz.dwg";

                        }
                        mode.cadView().addBlock3d(xp, yp, 0, bkPath, xs, ys, 0, getLink(), false);
                        //Visualizza i simboli dei dispositivi
                        if (csiVano.bVisualizzaDispositiviCassetta)
                        {
                            double diam = 0.01;
                            int cnt = 0;
                            double dx = 0;
                            //visualizza i simboli dei dispositivi contenuti
                            csiObject[] dispositivi = getObjsDispositivi();
                            if (dispositivi != null && dispositivi.Length > 0)
                            {
                                // k runs from 1, so the device index is k - 1.
                                for (int k = 1; k <= dispositivi.Length; k++)
                                {
                                    String symbol = this.getLabelSymbol(dispositivi[k - 1].getVarS("Tipologia"));
                                    String pos = dispositivi[k - 1].getVarS("Posizione");
                                    if (!pos.Equals(""))
                                    {
                                        // Positions are 1-based, with 0.05 between them. For
                                        // Posizione "3", dx = 0.10, so the text goes at xp - 0.06
                                        // + 0.10 = xp + 0.04. An empty Posizione leaves dx at the
                                        // previous device's value. Convert.ToInt16 throws
                                        // FormatException on non-numeric text.
                                        dx = (Convert.ToInt16(pos) - 1) * 0.05;
                                    }
                                    if (!symbol.Equals(""))
                                    {
                                        mode.cadView().addText(xp - 0.06 + dx, yp, symbol, diam);
                                        cnt++;
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached whether or not anything was drawn, so the caller's layer is always
                // restored on normal exit.
                mode.view.changeLayer(oldLayer);
            }
            else
            {
                base.draw(mode);
            }
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Base commands are kept, and a null result becomes an empty dictionary.
            Dictionary<string, csiActionCommand> lostActions = base.getCommands();
            if (lostActions == null)
                lostActions = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = csiKey.CMD_DATALIST;
            ac.ot_type = csiKey.TYPE_FLOW_DISPOSITIVOELETTRICO;
            ac.text = "Alloggiamento";
            ac.title = "Dispositivi";
            ac.icon = 1124;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bDataEditView = true;
            // Keyed by title. Dictionary.Add throws ArgumentException if the base already returned
            // a "Dispositivi" entry.
            lostActions.Add(ac.title, ac);
            return lostActions;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiKey.CMD_DATAEDIT && ac.mode == csiKey.CMD_DATAEDIT_VIEW)
            {
                // Sets the columns shown in the data-edit view of boxes.
                ac.columns = "Nome;Piano;Tipo;NumPos;Stile";
            }
            return ac;
        }


        #region Metodi ausiliari

        /// <summary>
        /// Builds one "Tipologia.Codice-&gt;Posizione" string per housed device. For example,
        /// tipologia "PRE 16A", code "A1" and position "2" give "PRE 16A.A1-&gt;2". Returns an
        /// empty array when there are none.
        /// </summary>
        public string[] getDispositivi()
        {            
            List<String> om = new List<string>();
            csiObject[] obj = component.getObjects((int)csiKey.TYPE_FLOW_DISPOSITIVOELETTRICO, "Alloggiamento", getLinkName());

            if (obj != null && obj.Length > 0)
            {
                foreach (csiObject dispositivo in obj)
                {                    
                    om.Add(dispositivo.getVarS("Tipologia") + "." + dispositivo.getVarS("Codice") + "->" + dispositivo.getVarS("Posizione"));
                }
            }

            return om.ToArray();
        }
        

        public csiObject[] getObjsDispositivi()
        {

            return component.getObjects((int)csiKey.TYPE_FLOW_DISPOSITIVOELETTRICO, "Alloggiamento", getLinkName());

        }

        /// <summary>
        /// Uses each device's own Tipo and falls back to the device's default type when Tipo is
        /// empty.
        /// </summary>
        public string[] getTipoDispositivi()
        {

            List<String> om = new List<string>();
            csiObject[] obj = component.getObjects((int)csiKey.TYPE_FLOW_DISPOSITIVOELETTRICO, "Alloggiamento", getLinkName());

            if (obj != null && obj.Length > 0)
            {
                foreach (csiObject dispositivo in obj)
                {
                    if (!dispositivo.getVarS("Tipo").Equals(""))
                    {
                        om.Add(dispositivo.getVarS("Tipo"));
                    }
                    else
                    {
                        // Every object of this type is assumed to be a
                        // csiDispositivoElettrico; otherwise the cast throws.
                        om.Add(((csiDispositivoElettrico)dispositivo).getTipoDefault());
                    }
                }
            }

            return om.ToArray();
        }

        /// <summary>
        /// Maps a device name to a block symbol name by case-sensitive substring, and the first
        /// match wins. So "presa elettrica 16A" gives "presa10", not "presa16", and both TV and
        /// telephone sockets give "rj11". Unmatched names give "".
        /// </summary>
        public string getBlockSymbol(string name)
        {
            if (name.Contains("presa elettrica"))
            {
                return "presa10";
            }
            else if (name.Contains("presa10"))
            {
                return "presa10";
            }
            else if (name.Contains("presa16"))
            {
                return "presa16";
            }
            else if (name.Contains("bipasso"))
            {
                return "bipasso";
            }
            else if (name.Contains("shuko"))
            {
                return "shuko";
            }
            else if (name.Contains("interruttore") || name.Contains("interruttore unipolare"))
            {
                return "interruttore_unipolare";
            }
            else if (name.Contains("interruttore bipolare"))
            {
                return "interruttore bipolare";
            }
            else if (name.Contains("deviatore"))
            {
                return "deviatore";
            }
            else if (name.Contains("invertitore"))
            {
                return "invertitore";
            }
            else if (name.Contains("presa TV"))
            {
                return "rj11";
            }
            else if (name.Contains("presa telefono"))
            {
                return "rj11";
            }                                              
            return "";
        }

        /// <summary>
        /// Maps a device's Tipologia to the short label drawn in the box. Socket names are matched
        /// first, by "PRE" or "presa elettrica", then by rating: "PRE 16A" gives "16A", and a
        /// socket with no recognised rating gives "10A". Checks are case-sensitive and ordered, so
        /// a name containing both "INT" and "DEV" gives "U". An empty result means no label is
        /// drawn.
        /// </summary>
        public string getLabelSymbol(string name)
        {
            if (name.Contains("PRE") || name.Contains("presa elettrica"))
            {
                if (name.Contains("10A"))
                {
                    return "10A";
                }
                else if (name.Contains("16A"))
                {
                    return "16A";
                }
                else if (name.Contains("bipasso"))
                {
                    return "bp";
                }
                else if (name.Contains("Shuko"))
                {
                    return "sh";
                }
                else return "10A";
            }
            else if (name.Contains("INT"))
            {
                return "U";
            }
            else if (name.Contains("DEV"))
            {
                return "D";
            }
            else if (name.Contains("BIP"))
            {
                return "B";
            }
            else if (name.Contains("INV") )
            {
                return "I";
            }
            else if (name.Contains("TV"))
            {
                return "TV";
            }
            else if (name.Contains("RJ11"))
            {
                return "TEL";
            }
            return "";
        }
        #endregion

        #region Attributi XML

        [System.ComponentModel.DisplayName("Numero di posizioni")]
        [System.ComponentModel.Description("Numero di posizioni standard")]
        [System.ComponentModel.Category("A) Generale")]
        public int NumPos
        {
            get
            {
                return getVarI("NumPos");
            }

            set
            {
                setVar("NumPos", value);
            }
        }
        #endregion

        /// <summary>
        /// Property-grid converter that limits "Tipo" to the current shared type list. Because it
        /// is exclusive, only those values can be chosen. For any other property it supplies no
        /// list.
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiDistributionFlowElement._ListofTipo);
                return null;
            }
        }
    }
}
