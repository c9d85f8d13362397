/*
 * A point element links itself to the ends of nearby line objects and reports, edits and draws a
 * discharge quantity. init caches the shared territorio, removes unresolvable entries from the
 * semicolon-separated Link string through updateLink, and picks the QScar choice list through
 * checkList. setLocation and the "Aggiorna" command both call findElements, which rebuilds Link by
 * matching the element's first point against each candidate's first or last coordinate and tags
 * each match ".I" or ".E". getLabelPosizione, getTooltip, draw and drawProfilo then read Link
 * back, while the static _ListofQScar is shared by every instance and by objStringConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiScaricatore : csiBuildingElement
    {
        /// <summary>
        /// Static, so it is shared by every instance: the first init that finds it null fills it,
        /// and later calls reuse that value.
        /// </summary>
        public static csiTerritorio territorio = null;
        /// <summary>
        /// Default choices, which checkList replaces per extension; entry 0 is the fallback value
        /// returned by QScar.
        /// </summary>
        public static string[] _ListofQScar = { "Q nota", "%Q in arrivo", "kQn", "Qp-kQn" };

        public csiScaricatore(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// With bInit false, init is not run, so Link is not pruned and the choice list is not
        /// switched until the caller does it.
        /// </summary>
        public csiScaricatore(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // The component's object of this type serves as a template and overwrites the base
            // defaults, which is why Nome and Stile are set after the copy.
            copyFrom(component.getObject(csiType()));
            // The next free name is built from the prefix "S".
            Nome = component.getNextName(csiType(), "S");
            setVar("Stile", "Scaricatore");
        }
        public override void init()
        {
            base.init();
            // Only the call that finds the shared field null asks the component for it.
            if (territorio == null)
                territorio = (csiTerritorio)component.getTerritorio();
            updateLink();
            checkList();
        }

        public override string objectName()
        {
            return "Scaricatore";
        }
        public override string objectListName()
        {
            return "Scaricatore";
        }
        public override int csiType()
        {
            return 174;
        }
        public override int csiParent()
        {
            return 113;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }
        public override int getIcon(int mode)
        {
            return 1166;  //scaricatore
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // The tooltip starts with the name, adds a quantity line only when the element is
            // enabled, and marks an element with no links as isolated.
            string ttip = "Scaricatore " + Nome;
            if (!Disabilitato)
            {
                if (mode.viewmodeName.Contains("Modello") || mode.viewmodeName.Contains("Planimetria"))
                {
                    // QScar is matched by position against FgnNet._ListofQScar, and each choice
                    // sets format and suffix, e.g. choice 1 with Q=2.5 gives "Q->2.5 %Qp", while
                    // choice 2 with Q=3 gives "Q->3 volte Qn".
                    if (QScar.Equals(FgnNet._ListofQScar[0]))
                        ttip += "\r\nQ->" + Q.ToString("0.##") + " mc/s";
                    else if (QScar.Equals(FgnNet._ListofQScar[1]))
                        ttip += "\r\nQ->" + Q.ToString("0.##") + " %Qp";
                    else if (QScar.Equals(FgnNet._ListofQScar[2]))
                        ttip += "\r\nQ->" + Q.ToString("0") + " volte Qn";
                    else if (QScar.Equals(FgnNet._ListofQScar[3]))
                        ttip += "\r\nQ->Qp-" + Q.ToString("0") + " volte Qn";
                }
                else if (mode.viewmodeName.Contains("idraulica"))
                    ttip += "\r\nQ->" + Qs.ToString("0.##") + "mc/s";
            }
            else ttip += "\r\nDISABILITATO";
            if (Link.Equals(""))
                ttip += "\r\n(isolato)";
            return ttip;
        }
        /// <summary>
        /// Builds a readable position label from e.Link: several entries become a "confluenza di: "
        /// list, a single entry becomes its object name plus an end prefix, and an empty Link stays
        /// "isolato".
        /// </summary>
        public static string getLabelPosizione(csiProduct e)
        {
            string strOut = "isolato";
            if (e.Link.Contains(";"))
            {
                string[] linkList = e.Link.Split(';');
                strOut = "confluenza di: ";
                // Entries that do not resolve are skipped; a comma follows every resolved entry
                // except the one at the last index, so "a.I;b.E" with both resolved gives
                // "confluenza di: <name a>,<name b>".
                for (int k = 1; k <= linkList.Length; k++)
                {
                    csiObject sdot = csiObjectLink.getCsiObject(e.component, linkList[k - 1]);
                    if (!object.Equals(sdot, null))
                    {
                        strOut += sdot.objectName() + " " + sdot.getVarS("Nome");
                        if (k < linkList.Length)
                            strOut += ",";
                    }
                }
            }
            else if (!e.Link.Equals(""))
            {
                csiObject sdot = csiObjectLink.getCsiObject(e.component, e.Link);
                if (!object.Equals(sdot, null))
                {
                    strOut = sdot.objectName() + " " + sdot.getVarS("Nome");
                    // A position of "I" or "E" adds the start-end or finish-end prefix; any other
                    // value leaves the bare name.
                    string pos = csiObjectLink.getPos(e.component, e.Link);
                    if (pos.Equals("I"))
                        strOut = "Estremo iniziale di " + strOut;
                    else if (pos.Equals("E"))
                        strOut = "Estremo finale di " + strOut;
                }
            }
            return strOut;
        }

        public override string[] getHideProperties()
        {
            // Keeps everything the base hides and adds the two properties this element does not
            // use.
            List<string> constHideProps = new List<string>(base.getHideProperties());
            constHideProps.AddRange(new string[] { "Tipologia", "Piano" });
            return constHideProps.ToArray();
        }

        /// <summary>
        /// Returns the first object of ot_type whose planar distance to pt is strictly below prec,
        /// or null; e.g. an object at (0,0) with pt (3,4) is 5 away, so prec 5 misses it and prec
        /// 5.1 finds it.
        /// </summary>
        public static csiScaricatore find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    // The cast assumes every object of ot_type is a csiScaricatore; any other type
                    // throws InvalidCastException.
                    csiScaricatore o = (csiScaricatore)objs[i - 1];
                    double d = Math.Sqrt(Math.Pow(o.X - pt.x, 2) + Math.Pow(o.Y - pt.y, 2));
                    if (d < prec)
                        return o;
                }
            }
            return null;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1) //form Edit Data command
            {
                // The edit form shows only these four columns when the mode is 0 or 1.
                if (ac.mode <= 1) //Modifica
                    ac.columns = "Nome;Tipologia;Posizione;QScar";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            if (object.Equals(dict, null))
                dict = new Dictionary<string, csiActionCommand>();

            csiActionCommand obj = new csiActionCommand(component, this);
            obj.bSend2obj = true;
            // Numbering the command after the base commands keeps its number distinct from theirs;
            // its title is the dictionary key that ExecuteAction later finds by the "Aggiorna"
            // prefix.
            obj.cmd = dict.Count + 1;
            obj.bCADView = true; //abilito il comando alla vista su CAD
            obj.bDataEditView = true; //abilito il comando alla vista su editor
            obj.icon = 461; //aggiorna
            obj.ot_type = csiType();
            obj.objID = ID;
            obj.title = "Aggiorna elementi collegati";
            obj.bRefreshView = false;
            dict.Add(obj.title, obj);
            return dict;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The base class gets the first chance to handle the action.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;
            // The command dictionary is rebuilt on every call so that the action number can be
            // mapped back to its title.
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (cmdKey.StartsWith("Aggiorna"))
            {
                findElements();
                return true;
            }
            return false;
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // The point representation and the stored X/Y are updated before findElements runs, so
            // the link search uses the new position.
            csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
            setX(mode.drawmode, X); setY(mode.drawmode, Y);
            findElements();
            return true;
        }
        public void checkList()
        {
            // Extension "fgn" selects the FgnNet list; any other extension selects the DefNet
            // list.
            if (getExt().Equals("fgn"))
                _ListofQScar = FgnNet._ListofQScar;
            else _ListofQScar = DefNet._ListofQScar;
        }
        public override void updateLink()
        {
            // With several links, only entries that still resolve are kept and rejoined, e.g.
            // "a.I;x.E;b.I" with x gone becomes "a.I;b.I"; LinkPos is not touched in this branch.
            if (Link.Contains(";"))
            {
                string linkOut = "";
                string[] linkList = Link.Split(';');
                for (int k = 1; k <= linkList.Length; k++)
                {
                    csiObject sdot = csiObjectLink.getCsiObject(component, linkList[k - 1]);
                    if (!object.Equals(sdot, null))
                    {
                        if (!linkOut.Equals(""))
                            linkOut += ";";
                        linkOut += linkList[k - 1];
                    }
                }
                Link = linkOut;
            }
            else if (!Link.Equals(""))
            {
                // A single link that no longer resolves clears both Link and LinkPos.
                csiObject sdot = csiObjectLink.getCsiObject(component, Link);
                if (object.Equals(sdot, null))
                    Link = LinkPos = "";
            }
        }
        public void findElements()
        {
            // Clearing first means repeated calls never accumulate entries; an extension other
            // than "fgn" or "def", or no objects, leaves Link empty.
            Link = "";
            point3D estremo = getPoint(0);
            csiObject[] objs = null;
            if (getExt().Equals("fgn"))
                objs = component.getObjects(115);
            else if (getExt().Equals("def"))
                objs = component.getObjects(127);
            if (objs != null)
            {
                for (int j = 1; j <= objs.Length; j++)
                {
                    csiProduct o = (csiProduct)objs[j - 1];
                    // Reloads each candidate's coordinates and replaces whatever o.coords held
                    // before.
                    o.coords = o.loadCoords(0);
                    // The start is tested first, so a line whose two ends are both within
                    // tolerance is recorded once, as ".I".
                    if (o.coords[0].Equal2D(estremo, csiEMTrasporto.tolleranzaXYselezione))
                    {
                        if (Link.Equals(""))
                            Link += o.getLink() + ".I";
                        else Link += ";" + o.getLink() + ".I";
                    }
                    else if (o.coords[o.coords.Length - 1].Equal2D(estremo, csiEMTrasporto.tolleranzaXYselezione))
                    {
                        if (Link.Equals(""))
                            Link += o.getLink() + ".E";
                        else Link += ";" + o.getLink() + ".E";
                    }
                }
            }
        }
        [Description("Posizione")]
            [Category("B) Posizione")]
            public string Posizione
        {
            // Recomputes the label on every read, stores it through setVarS and returns that
            // call's result.
            get
            { return setVarS("Posizione", csiScaricatore.getLabelPosizione(this)); }
        }

        [DisplayName("Tipo portata")]
        [Description("Tipo di portata scaricata")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(csiScaricatore.objStringConverter))]
        public string QScar
        {
            // Falls back to the first entry of the current list when no valid value is stored.
            get { return getCheckString("QScar", _ListofQScar[0]); }
            set { setVar("QScar", value); }
        }
        /// <summary>
        /// How Q is read depends on QScar, as the description text lists.
        /// </summary>
        [DisplayName("Quantità da scaricare")]
        [Description("-Qnota->valore in [mc/s]\r\n-%Q->valore in % sulla portata di pioggia in arrivo\r\n-kQn->numero di volte Qn\n-Qp-kQn->numero di volte Qn")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Quantità scaricata")]
        [Description("")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qs
        {
            // Read-only here; getTooltip shows it in "idraulica" views.
            get { return getVarD("Qs"); }
        }
        

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, null);
        }

        public override void draw(csiDrawMode mode)
        {
            // When both Link and LinkPos hold real values, the element is drawn only as a child of
            // a parent draw; without a parent it returns.
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0"))
            { if (object.Equals(mode.parent, null)) return; }
            // Drawmode 0 draws in 2D and 1 in 3D; 2 draws the profile on a layer named after the
            // object, and the previous layer is restored afterwards.
            if (mode.drawmode == 0)
                csiRappresentazionePunto.draw2D(this, mode);
            else if (mode.drawmode == 1)
                csiRappresentazionePunto.draw3D(this, mode);
            else if (mode.drawmode == 2)
            {
                mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
                string oldLayer = mode.view.changeLayer(objectName());
                csiObject o = component.getDrawObject(mode.view);
                drawProfilo(mode, o.getChildRif(this));
                mode.view.changeLayer(oldLayer);
            }
        }
        public void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            // l0 stays zero, so the shape is centred on rif.x.
            double l0 = 0;
            point3D pt_sc = null;
            string ttip = getTooltip(mode);
            csiEMTrasporto o = null;
            // Only when LinkPos is empty does this branch derive pt_sc from the heights of the
            // linked ends: z_cond keeps the highest and z_tett the lowest, e.g. ends at 10.2 and
            // 9.8 give z_cond 10.2.
            if (LinkPos.Equals(""))
            {
                if (Link.Equals("")) return;
                string[] links = Link.Split(';');
                double z_tett = 1e9;
                double z_cond = -1e9;
                foreach (string lnk in links)
                {
                    csiProduct c = (csiProduct)csiObjectLink.getCsiObject(component, lnk);
                    if (object.Equals(c, null))
                        continue;
                    // o ends up holding the last linked object that resolved, and its diameter
                    // sets D below.
                    o = (csiEMTrasporto)c;
                    c.coords = c.loadCoords(mode.drawmode);
                    string pos = csiObjectLink.getPos(component, lnk);
                    if (pos.Equals("I"))
                    { if (c.coords[0].z < z_tett) z_tett = c.coords[0].z; if (c.coords[0].z > z_cond) z_cond = c.coords[0].z; }
                    else if (pos.Equals("E"))
                    { if (c.coords[c.coords.Length - 1].z < z_tett) z_tett = c.coords[c.coords.Length - 1].z; if (c.coords[c.coords.Length - 1].z > z_cond) z_cond = c.coords[c.coords.Length - 1].z; }
                }
                // The sentinels fall back to 0 when no link resolved.
                if (z_tett == 1e9) z_tett = 0;
                if (z_cond == -1e9) z_cond = 0;
                pt_sc = new point3D(X, Y, z_cond);
            }
            point3D[] pts = new point3D[] { new point3D(0, 0, 0), new point3D(0, 0, 0), new point3D(0, 0, 0), new point3D(0, 0, 0) };
            // Width comes from the element's own shape length scaled by rif.sc; D stays 1 m unless
            // a linked object supplied a diameter.
            double W = getTipologia().Forma2D.getLunghezza(uSdM_L.m) * rif.sc;
            double D = 1;
            if(!object.Equals(o,null))
                D = o.getTipologia().Forma2D.getDiametro(uSdM_L.m);
            // Ground height comes from getRif at the point's coordinates multiplied by 100.
            double zt = getRif(pt_sc.x * 100, pt_sc.y * 100).z;
            double x1 = rif.x + l0 * rif.sc;
            // Vertical positions are measured from the ground height zt and scaled by rif.sc2: y
            // sits at depth zt - pt_sc.z, and y0 at zt.
            double y = rif.y + (zt - pt_sc.z) * rif.sc2, y1 = rif.y + (zt - pt_sc.z + D) * rif.sc2;
            double y0 = rif.y + zt * rif.sc2;
            // The four corners form a rectangle W wide, centred on x1 and spanning from y to y0,
            // and it is drawn as a closed polyline.
            pts[0].x = x1 - W / 2; pts[0].y = y;
            pts[1].x = x1 + W / 2; pts[1].y = y;
            pts[2].x = x1 + W / 2; pts[2].y = y0;
            pts[3].x = x1 - W / 2; pts[3].y = y0;
            mode.view.setTooltip(ttip);
            mode.view.setLink(csiType(), ID);
            //disegno i bordi
            mode.cadView().polyline3DStart(csiColor.black, "/", pts.Length);
            foreach (point3D pt in pts)
                mode.cadView().polyline3DAdd(pt.x, pt.y, pt.z);
            mode.cadView().polyline3DEnd(true);
        }

        /// <summary>
        /// Gives the property grid an exclusive drop-down list; only QScar gets choices, from the
        /// current shared list, and any other property gets null.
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
                if (context.PropertyDescriptor.Name.Equals("QScar"))
                    return new StandardValuesCollection(csiScaricatore._ListofQScar);
                return null;
            }
        }
    }
}
