/*
 * Models a point element that attaches to the end vertices of linear objects. findElements scans
 * objects of type 115 or 127, chosen by the model extension. Each object whose start or end lies
 * within tolerance is recorded as a ".I" or ".E" entry in a semicolon-separated Link. updateLink
 * prunes entries that no longer resolve, and getLabelPosizione turns Link into the readable
 * Posizione text. The discharge rule comes from _ListofQScar, a static list shared by all
 * instances that checkList swaps between two network lists.
 */
using System;
using System.Reflection.Emit;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiScaricatore : csiBuildingElement
	{
		public csiScaricatore(csiComponent component) : base(component)
		{
		}
        public csiScaricatore(csiComponent component, int index, bool bInit): base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // copyFrom takes values from the object component.getObject returns for this type
            // code. Nome and Stile are set afterwards so they override whatever was copied; names
            // come from getNextName with the prefix "S".
            this.copyFrom(component.getObject(csiType()));

            Nome = (component.getNextName(csiType(), "S"));
            setVar("Stile", "Scaricatore");
        }
        public override void init()
        {
            base.init();
            // territorio is static, so it is fetched once and shared by every instance.
            if (Equals(territorio, null))
            {
                territorio = (csiTerritorio)component.getTerritorio();
            }
             // Dead links are pruned before checkList picks the QScar list.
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
            return new string[] { 
                "$ID", "1" };
        }

        public override int getIcon(int mode)
        {
            return 1166;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // In views whose name contains "Modello" or "Planimetria", the Q unit follows the
            // index of QScar in FgnNet._ListofQScar. Index 0 shows mc/s, 1 a percentage of Qp, and
            // 2 and 3 a whole number of Qn multiples; a QScar matching none adds nothing.
            // "idraulica" views show the computed Qs instead. "(isolato)" is appended whenever
            // Link is empty, even when the element is disabled.
            string str = "Scaricatore "+ this.Nome;
            if (!Disabilitato)
            {
                if (mode.viewmodeName.Contains("Modello") || mode.viewmodeName.Contains("Planimetria"))
                {
                    if (QScar.Equals(FgnNet._ListofQScar[0])) str += "\r\nQ->" + Q.ToString("0.##") + " mc/s";
                    else if (QScar.Equals(FgnNet._ListofQScar[1])) str += "\r\nQ->" + Q.ToString("0.##") + " %Qp";
                    else if (QScar.Equals(FgnNet._ListofQScar[2])) str += "\r\nQ->" + Q.ToString("0") + " volte Qn";
                    else if (QScar.Equals(FgnNet._ListofQScar[3])) str += "\r\nQ->Qp-" + Q.ToString("0") + " volte Qn";
                }
                else if(mode.viewmodeName.Contains("idraulica"))
                {
                    str += "\r\nQ->" + Qs.ToString("0.##") + "mc/s";
                }
            }
            else
            {
                str += "\r\nDISABILITATO";
            }
            
            if (Link.Equals("")) str = str + "\r\n" + "(isolato)";
            return str;
        }


        /// <summary>
        /// With several links, the label lists "objectName Nome" for each resolvable link after
        /// "confluenza di: ", skipping links that no longer resolve. A single link gives its name,
        /// prefixed by the initial or final end according to getPos. Example: an object with
        /// objectName A and Nome n1 at pos "E" gives "Estremo finale di A n1". An empty or
        /// unresolved link returns "isolato".
        /// </summary>
        public static string getLabelPosizione(csiProduct e)
        {
            string str = "isolato";
            if (e.Link.Contains(";"))
            {
                string[] links = e.Link.Split(new char[] { ';' });
                str = "confluenza di: ";
                for (int i = 1; i <= links.Length; i++)
                {
                    csiObject obj = csiObjectLink.getCsiObject(e.component, links[i-1]);
                    if (!Equals(obj, null))
                    {
                        str = str + obj.objectName() + " " + obj.getVarS("Nome");
                        if (i < links.Length) str += ",";
                    }
                }
            }
            else if (!e.Link.Equals(""))
            {
                csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
                if (!Equals(obj, null))
                {
                    str = obj.objectName() + " " + obj.getVarS("Nome");
                    string pos = csiObjectLink.getPos(e.component, e.Link);
                    if (pos.Equals("I")) str = "Estremo iniziale di " + str;
                    else if (pos.Equals("E")) str = "Estremo finale di " + str;
                }
            }
            return str;
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Tipologia", "Piano" });
            return list.ToArray();
        }

        /// <summary>
        /// Returns the first object of ot_type whose planar distance from pt is strictly below
        /// prec, or null if there is none. Example: an object at (3,4) and pt (0,0) are 5 apart, so
        /// prec 5 misses and prec 5.01 matches. Every object is cast to csiScaricatore, so ot_type
        /// must hold only those.
        /// </summary>
        public static csiScaricatore find(csiComponent component,int ot_type,point3D pt,double prec)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiScaricatore w = (csiScaricatore)objs[i - 1];
                    if (Math.Sqrt(Math.Pow(w.X - pt.x, 2) + Math.Pow(w.Y - pt.y, 2)) < prec) return w;
                }
            }
            return null;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // This column list applies to command 1 whenever mode is 1 or lower.
            if (ac.cmd == 1 && ac.mode <= 1)
            {
                ac.columns = "Nome" + ";" + "Tipologia" + ";" + "Posizione" + ";" + "QScar";
            }
            return ac;
        }


        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null))
            {
                commands = new Dictionary<string, csiActionCommand>();
            }
            
            // The new command is numbered one past the base commands, e.g. 4 when the base
            // returned three. ExecuteAction finds it by its title. Dictionary.Add throws if a
            // command with the same title is already present.
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = commands.Count+1;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.icon = 461;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Aggiorna elementi collegati";
            ac.bRefreshView = false;
            commands.Add(ac.title, ac);
            
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Base actions take priority. Only when the base declines is the key looked up, and a
            // key starting with "Aggiorna" relinks the element through findElements.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
            {
                return true;
            }
            else if (component.getCommandKey(getCommands(), action).StartsWith("Aggiorna"))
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
        public override bool setLocation(csiDrawMode mode,double X, double Y, double Z, ref csiObject.csiNewObjectRequest req,int index)
        {
            // Moving the element relinks it at its new point, and the method always reports
            // success.
            csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
            findElements();
            return true;
        }
        public void checkList()
        {
            // The extension "fgn" selects FgnNet's list and any other extension selects DefNet's.
            // Because _ListofQScar is static, the list chosen by the most recent init applies to
            // every instance, including the QScar default and the dropdown.
            if (getExt().Equals("fgn"))
            {
                _ListofQScar = FgnNet._ListofQScar;
            }
            else
            {
                _ListofQScar = DefNet._ListofQScar;
            }
        }
        public override void updateLink()
        {
            // With several links, only the resolvable ones are kept and rejoined in order, so
            // "a;b;c" with b gone becomes "a;c"; LinkPos is left as it is. A single unresolvable
            // link clears both Link and LinkPos.
            if (this.Link.Contains(";"))
            {
                string newlinks = "";
                string[] links = this.Link.Split(new char[] { ';' });
                for (int i = 1; i <= links.Length; i++)
                {
                    if (!Equals(csiObjectLink.getCsiObject(component, links[i-1]), null))
                    {
                        if (!newlinks.Equals("")) newlinks += ";";
                        newlinks += links[i - 1];
                    }
                }
                this.Link = newlinks;
            }
            else
            {
                if (!this.Link.Equals("") && Equals(csiObjectLink.getCsiObject(component, this.Link), null))
                {
                    this.Link = this.LinkPos = "";
                }
            }
        }
        public void findElements()
        {
            // Link is rebuilt from scratch. An extension other than "fgn" or "def" leaves it
            // empty.
            this.Link = "";
            point3D pt = this.getPoint(0);
            csiObject[] objs = null;
            if (getExt().Equals("fgn")) objs = component.getObjects(115);
            else if (getExt().Equals("def")) objs = component.getObjects(127);
            if (!Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiProduct p = (csiProduct)objs[i - 1];
                    p.coords = p.loadCoords(0);
                    // Coordinates are loaded in draw mode 0. The start vertex is tested first, so
                    // an object with both ends within tolerance is linked only as ".I". Entries
                    // are joined with ";" in scan order.
                    if (p.coords[0].Equal2D(pt,csiEMTrasporto.tolleranzaXYselezione))
                    {
                        if(this.Link.Equals("")) this.Link = this.Link + p.getLink() + ".I";
                        else this.Link = this.Link + ";" + p.getLink() + ".I";
                    }
                    else if (p.coords[p.coords.Length - 1].Equal2D(pt, csiEMTrasporto.tolleranzaXYselezione))
                    {
                        if (this.Link.Equals("")) this.Link = this.Link + p.getLink() + ".E";
                        else this.Link = this.Link + ";" + p.getLink() + ".E";
                    }
                }
            }
        }

        [Description("Posizione")]
        [Category("B) " + "Posizione")]
        public string Posizione
        {
            // The label is recomputed on every read and stored through setVarS, so it reflects
            // Link at that moment.
            get { return setVarS("Posizione", csiScaricatore.getLabelPosizione(this)); }
        }

        [DisplayName("Tipo portata")]
        [Description("Tipo di portata scaricata")]
        [Category("D) " + "Calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        public string QScar
        {
            // The first entry of the current list is passed to getCheckString as the fallback
            // value.
            get { return getCheckString("QScar", _ListofQScar[0]); }
            set { setVar("QScar", value); }
        }

        [DisplayName("Quantità da scaricare")]
        [Description("-Qnota->valore in [mc/s]\r\n-%Q->valore in % sulla portata di pioggia in arrivo\r\n-kQn->numero di volte Qn\n-Qp-kQn->numero di volte Qn")]
        [Category("D) " + "Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Quantità scaricata")]
        [Description("")]
        [Category("D) " + "Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qs
        {
            get { return getVarD("Qs"); }
        }

        public static csiTerritorio territorio = null;
        /// <summary>
        /// This is the default list until checkList replaces it with one of the network lists.
        /// </summary>
        public static string[] _ListofQScar = new string[] { "Q nota", "%Q in arrivo", "kQn", "Qp-kQn" };

        /// <summary>
        /// Turns QScar into an exclusive dropdown over whatever _ListofQScar holds when the grid
        /// asks. Any other property gets null.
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
                if (context.PropertyDescriptor.Name.Equals("QScar"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofQScar);
                }
                return null;
            }
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }
        public override void draw(csiDrawMode mode)
        {
            // When mode has no parent, an element whose Link and LinkPos are both set to something
            // other than "" or "0" is not drawn. Draw mode 0 draws 2D, mode 1 draws 3D, and mode 2
            // draws the profile on a layer named after objectName, restoring the previous layer
            // afterwards.
            if (!this.Link.Equals("") && !this.Link.Equals("0") && !this.LinkPos.Equals("") && !this.LinkPos.Equals("0") && Equals(mode.parent, null)) return;
            else if (mode.drawmode == 0)
            {
                csiRappresentazionePunto.draw2D(this, mode);
            }
            else if (mode.drawmode == 1)
            {
                csiRappresentazionePunto.draw3D(this, mode);
            }
            else if (mode.drawmode == 2)
            {
                mode.view.addLayer(this.objectName(), csiColor.foreground, 0, true);
                string oldlayer = mode.view.changeLayer(this.objectName());
                csiObject csiobj = this.component.getDrawObject(mode.view);
                this.drawProfilo(mode, csiobj.getChildRif(this));
                mode.view.changeLayer(oldlayer);
            }
        }
        /// <summary>
        /// Builds a four-corner box centred horizontally on rif.x, as wide as the Tipologia's 2D
        /// length in metres times rif.sc. Vertically it runs from rif.y + (z - terr.z)·sc2 to rif.y
        /// + z·sc2, where terr.z is the highest linked end elevation. Example: a length of 0.8 m at
        /// sc 10 gives 8 units, 4 on each side of rif.x.
        /// </summary>
        public void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            double x1 = 0;
            point3D terr = null;
            string sString = this.getTooltip(mode);
            point3D[] pts;
            csiEMTrasporto eOut = null;
            //calcola l'ingombro nel profilo
            if (this.LinkPos.Equals(""))
            {
                if (this.Link.Equals("")) return; //non esegue il disegno poichè non ha coordinate o riferimenti dai quali partire per calcolarle !!!!
                string[] links = this.Link.Split(new char[] { ';' });
                // These are sentinels. If no linked end was read they are reset to 0, so terr sits
                // at elevation 0.
                double zMin = 1000000000;
                double zMax = -1000000000;
                foreach (string link in links)
                {
                    csiProduct prod = (csiProduct)csiObjectLink.getCsiObject(this.component, link);
                    if (!Equals(prod, null))
                    {
                        // After the loop, eOut holds the last linked object that resolved.
                        eOut = (csiEMTrasporto)prod;
                        prod.coords = prod.loadCoords(mode.drawmode);
                        string pos = csiObjectLink.getPos(component, link);
                        if (pos.Equals("I"))
                        {
                            if (prod.coords[0].z < zMin) zMin = prod.coords[0].z;
                            if (prod.coords[0].z > zMax) zMax = prod.coords[0].z;
                        }
                        else if (pos.Equals("E"))
                        {
                            if (prod.coords[prod.coords.Length - 1].z < zMin) zMin = prod.coords[prod.coords.Length - 1].z;
                            if (prod.coords[prod.coords.Length - 1].z > zMax) zMax = prod.coords[prod.coords.Length - 1].z;
                        }
                    }
                }

                if (zMin == 1000000000) zMin = 0;
                if (zMax == -1000000000) zMax = 0;

                terr = new point3D(this.X, this.Y, zMax);
            }
            pts = new point3D[4];
            pts[0] = new point3D(0, 0, 0);
            pts[1] = new point3D(0, 0, 0);
            pts[2] = new point3D(0, 0, 0);
            pts[3] = new point3D(0, 0, 0);

            double wVerticaleGrafico = this.getTipologia().Forma2D.getLunghezza(uSdM_L.m) * rif.sc;
            double diametro = 1; 
            if (!Equals(eOut, null))
            {
                diametro = eOut.getTipologia().Forma2D.getDiametro(uSdM_L.m);
            }
            double z = this.getRif((this.X * 100), (this.Y * 100)).z;
            double y1 = rif.x + x1 * rif.sc;
            double y2d = rif.y + (z - terr.z)*rif.sc2;
            double y3d = rif.y + z * rif.sc2;
            
            pts[0].x = y1 - wVerticaleGrafico / 2;
            pts[0].y = y2d; 
            pts[1].x = y1 + wVerticaleGrafico / 2;
            pts[1].y = y2d; 
            pts[2].x = y1 + wVerticaleGrafico / 2;
            pts[2].y = y3d; 
            pts[3].x = y1 - wVerticaleGrafico / 2;
            pts[3].y = y3d;

            mode.view.setTooltip(sString);
            mode.view.setLink(this.csiType(), this.ID);
            // Tooltip and link are attached before the four corners go out as one polyline, with
            // true passed to polyline3DEnd.
            mode.cadView().polyline3DStart(csiColor.black, "/", pts.Length);
            foreach (point3D p in pts)
            {
                mode.cadView().polyline3DAdd(p.x, p.y, p.z);
            }
            mode.cadView().polyline3DEnd(true);
        }
    }
}
