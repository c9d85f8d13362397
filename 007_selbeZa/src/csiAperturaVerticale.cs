/*
 * Models an opening placed along a parent object, stored as a parent link plus a progressive
 * position X and a height Z. Its size comes from the Tipologia's Forma2D. In plan it draws a
 * segment between the stored x1,y1 and x2,y2, offset by the parent's reference point; in 3D it
 * draws the shape from getShape3D. Openings come from add, from newGraphObject through a command,
 * or from a semicolon-separated text file read by loadExternalData. getCommands supplies four
 * commands that move the opening by stepH along X and stepV along Z, and ExecuteAction maps an
 * action back to its command title. Profile and steel types are picked through find, which opens a
 * filtered list of tipologie.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiAperturaVerticale : csiElement
    {
        public const string catProfilati = "P) Profilati";

        /// <summary>
        /// Static, so every instance shares them; ExecuteAction moves X by stepH and Z by stepV, 20
        /// by default.
        /// </summary>
        public static double stepH = 20.0;
        public static double stepV = 20.0;
        public static double hDav = 100.0;

        public csiAperturaVerticale(csiComponent component) : base(component)
        {
        }

        public csiAperturaVerticale(csiComponent component, int index) : base(component, index)
        {
        }

        public csiAperturaVerticale(csiComponent component, int index, bool bInit) : base(component,index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(this.component.getObject(this.csiType()));
            this.Nome = this.component.getNextName(this.csiType(), "");
        }


        /***************************   PARAMETRI   *******************************/

        [Description("Tipo"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
             // The first entry of Edifici._ListofTipoAperturaVerticale is passed to getCheckString
             // as the default value.
             get { return getCheckString("Tipo", Edifici._ListofTipoAperturaVerticale[0]); }
             set { setVar("Tipo", value); }
        }

        [Description("Posizione"), Category("B) Posizione")]
        public string Posizione
        {
            // Each read also stores the value through setVarS: the parent's link name, or "(non
            // assegnato)" without a parent, so the stored Posizione follows the current parent.
            get
            {
                csiObject obj = getParent();
                if (!object.Equals(obj, null)) return setVarS("Posizione",obj.getLinkName());
                return setVarS("Posizione", "(non assegnato)");
            }
        }


        [SdM(uSdM.mq, uSdM.ftsq), Description("Superficie"), Category("D) Calcolo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie { get { return setVarD("Superficie",getB() * getH()); } }

        /**************** Proprietà relative ai profilati ************************/
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),DisplayName("Profilato"), Description("Tipologia del profilato"), Category(catProfilati)]
        public string TipologiaProfilato
        {
            get { return getVarS("TipologiaProfilato"); }
            set { setVar("TipologiaProfilato",value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),DisplayName("Acciaio"), Description("Tipologia del profilato"), Category(catProfilati)]
        public string TipologiaAcciaio
        {
            get { return getVarS("TipologiaAcciaio"); }
            set { setVar("TipologiaAcciaio", value); }
        }

        [DisplayName("Numero di profilati"), Description("Numero di profilati totali nell'apertura: 2,4,6"), Category(catProfilati)]
        public int numProfilati
        {
            get { return getVarI("numProfilati"); }
            set { setVarI("numProfilati", value); }
        }

        /********* Parametri non modificabili  ***********/
        [Browsable(false)]
        public double x1 { get { return getVarD("x1"); } }

        [Browsable(false)]
        public double y1 { get { return getVarD("y1"); } }

        [Browsable(false)]
        public double x2 { get { return getVarD("x2"); } }

        [Browsable(false)]
        public double y2 { get { return getVarD("y2"); } }

        /// <summary>
        /// xc and yc are written by setCoordCenter.
        /// </summary>
        [Browsable(false)]
        public double xc { get { return getVarD("xc"); } }

        [Browsable(false)]
        public double yc { get { return getVarD("yc"); } }

        public override string objectName()
        {
            return "AperturaVerticale";
        }
        public override string objectListName()
        {
            return "ApertureVerticali";
        }

        public override int csiType()
        {
            return 405;
        }

        /// <summary>
        /// Replaces the base list rather than extending it, hiding the three rotations and ribalta.
        /// </summary>
        public override string[] getHideProperties()
        {
            return (new string[] { "rotX", "rotY", "rotZ", "ribalta" });
        }


        /***************************   FUNZIONI   *******************************/

        public override string getTooltip(csiDrawMode mode)
        {
            string sToltip = "";
            csiObject objp = this.getParent();
            csiObject drawObject = this.component.getDrawObject(mode.view);
            csiTipologia tip = this.getTipologia();
            if (!object.Equals(tip, null)) sToltip = tip.Descrizione;
            else sToltip = this.Nome;
            // Z is added only when above zero; for example, Z 95.5 appends "Z=95.5cm".
            if (this.getZ(mode.drawmode) > 0) sToltip += "\r\nZ=" + this.getZ(mode.drawmode).ToString("0.##") + "cm";
            // X is shown as absolute/relative-to-previous-vertex only when the parent has type
            // code 407 and is the very object drawn in this view.
            if (objp.csiType() == 407 && drawObject.csiType() == objp.csiType() && drawObject.ID == objp.ID)
                sToltip += "\r\nX=" + this.getX(mode.drawmode).ToString("0.##") + "/" + this.getXRel().ToString("0.##") + "cm";
            // With numProfilati 4, profile P and steel A, the added line reads "4xP(A)"; it needs
            // a positive count and both names set.
            if (numProfilati > 0 && !TipologiaProfilato.Equals("") && !TipologiaAcciaio.Equals("")) sToltip += "\r\n" + numProfilati.ToString() + "x"+TipologiaProfilato+"("+TipologiaAcciaio+")";
            return sToltip;
        }

        public override int getIcon(int mode)
        {
            return 1199;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // Reading c.Posizione refreshes the source's stored value from its own parent before
            // it is copied here.
            csiAperturaVerticale c = (csiAperturaVerticale)csiObj;
            this.setVar("Posizione", c.Posizione);
        }

        public override csiRifInfo getRif()
        {
            // The reference point comes from the parent, so the opening is placed relative to the
            // object it belongs to.
            return this.getParent().getChildRif();
        }

        public override void redraw(csiDrawMode mode)
        {
            csiObject drawObject = this.component.getDrawObject(mode.view);
            csiObject objp = this.getParent();
            if (object.Equals(drawObject, null) || object.Equals(objp, null)) return;
            // The parent is redrawn when it is itself the drawn object or when the drawn object is
            // of a different type; a different object of the same type causes no redraw.
            if (drawObject.csiType() == objp.csiType() && drawObject.ID == objp.ID)
                objp.redraw(mode);
            else if (drawObject.csiType() != objp.csiType())
                objp.redraw(mode);
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject drawObject = this.component.getDrawObject(mode.view);

            // A layer named after objectName is created and made current; the previous layer is
            // restored at the end, whatever the draw mode.
            mode.view.addLayer(this.objectName(), csiColor.foreground, 0, true);
            string oldlayer = mode.view.changeLayer(this.objectName());

            csiRifInfo rif = getRif(drawObject);

            if (mode.drawmode == 0)
            {
                csiObject objp = this.getParent();
                // In plan mode the reference comes from the parent relative to the drawn object,
                // replacing the one taken from getRif above.
                rif = objp.getRif(drawObject);
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(csiType(), ID);
                mode.cadView().addLine(rif.x + x1, rif.y + y1, rif.x + x2, rif.y + y2);
            }
            else if (mode.drawmode == 1)
            {
                // Draw mode 1 uses this object's own reference for the 3D shape; any mode other
                // than 0 or 1 draws nothing.
                csiShape3D apertura = getShape3D(mode, rif);
                if (!object.Equals(apertura, null)) apertura.drawSolid(mode.cadView());
            }
            mode.view.changeLayer(oldlayer);
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiObject objp = this.getParent();
            // Only a parent of type code 407 is handled, and it is cast to csiVano; any other
            // parent leaves X unchanged.
            if (!object.Equals(objp, null) && objp.csiType() == 407)
            {
                csiVano v = (csiVano)objp;
                // The progressive X becomes a point on the parent's outline, which is shifted by
                // dx, dy. The parent's position is added back so getProgByPoint gets absolute
                // coordinates, and the projected result becomes the new X.
                point3D pt = csiRappresentazioneMultiLinea.getPointByProg(v, this.getX(mode.drawmode), false);
                pt.x += dx;
                pt.y += dy;
                this.setVar("X", csiRappresentazioneMultiLinea.getProgByPoint(v, mode, v.getX(mode.drawmode) + pt.x, v.getY(mode.drawmode) + pt.y, true));
            }
        }
        /*****************************   STATICHE   ********************************/

        public static csiAperturaVerticale add(csiComponent component, csiObject sender, string tipo, double X, double Z, string Tipologia)
        {
            // The data row and defaults come first, then the parent link, Posizione, Tipologia,
            // Tipo, X and Z, so these override the defaults. sender must be a csiProduct for
            // Posizione, and an empty Tipologia keeps the copied one.
            csiAperturaVerticale av = (csiAperturaVerticale)component.getObject(405);
            if (!object.Equals(av, null))
            {
                av.createDataRow();
                av.setDefault();
                av.setVar("parent", sender.getLink());
                av.setVar("Posizione", ((csiProduct)sender).getLinkName());
                if (!Tipologia.Equals("")) av.setVar("Tipologia", Tipologia);
                av.Tipo = tipo;
                av.setVar("X", X);
                av.setVar("Z", Z);
                component.addNewObject(av);
            }
            return av;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // Without a given parent, the object drawn in the request's view becomes the parent.
            if (object.Equals(req.objParent, null)) req.objParent = component.getDrawObject(req.view as IEdsCADView);


            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 8;
            ac.target = req.view;
            // Command 8 carries the template object at index 0, which is given a data row,
            // defaults, the parent link and Posizione before the command is switched in.
            ac.csiObj = component.getObject(this.csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.csiObj.setVar("parent", req.objParent.getLink());
            ac.csiObj.setVar("Posizione", ((csiProduct)req.objParent).getLinkName());
            ac.ot_type = (int)this.csiType();
            ac.component = component;
            
            // Returns false when switchCommand yields an object and true when it yields null.
            if (!object.Equals(component.switchCommand(req.view, ac), null)) return false;
            return true;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
            
        }

        public override string getFilterImportData(int mode)
        {
            return "Aperture verticali(file aperture)|*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            // The extension test is case-sensitive, so a name ending in ".TXT" is rejected with
            // false.
            if (!filename.EndsWith(".txt")) return false;

            csiTerritorio territorio = (csiTerritorio)this.component.getTerritorio();
            int n = 0;
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            string Line;
            StreamReader sr = new StreamReader(filename);
            // Each line is Tipo;Tipologia;Parent;X with an optional fifth field Z. Blank lines,
            // lines starting with # and lines with fewer than four fields are skipped, while n
            // still counts every line for the progress label.
            while ((Line = sr.ReadLine()) != null)
            {
                n++;
                component.executeProcessLabel = "Caricamento dati " + n.ToString();
                if (Line.Equals("") || Line.StartsWith("#")) continue;
                string[] ls = Line.Split(';');
                string sParent = "";
                string sTipo = "Porta";
                string sTipologia = "porta80";
                double X = 0;
                double Z = 0;
                if (ls.Length >= 4)
                {
                    sTipo = ls[0];
                    sTipologia = ls[1];
                    sParent = ls[2];
                    X = Convert.ToDouble(ls[3]);
                    if (ls.Length > 4) Z = Convert.ToDouble(ls[4]);
                    else Z = 0;

                    csiObject objp = null;
                    // The parent is named with a prefix: "Vano.A1" looks up type code 407 and
                    // "Muro.A1" type code 401 by Nome A1, and any other prefix or unknown name
                    // adds nothing. For example, "Porta;porta80;Vano.A1;150" adds an opening at X
                    // 150, Z 0.
                    if (sParent.StartsWith("Vano.")) objp = component.getObject(407, "Nome", sParent.Substring(5));
                    else if (sParent.StartsWith("Muro.")) objp = component.getObject(401, "Nome", sParent.Substring(5));
                    if (objp != null) csiAperturaVerticale.add(this.component, objp, sTipo, X, Z, sTipologia);
                }
            }
            sr.Close();

            // True is returned once the file is read, even if no opening was added.
            return true;
        }



        /***************************   COMANDI   ********************************************/
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> mc = base.getCommands();
            if (object.Equals(mc, null)) mc = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;
            ac = new csiActionCommand(component,this);
            ac.bSend2obj = true;
            // Each command's number continues after the base commands from mc.Count + 1, and its
            // title is the dictionary key that ExecuteAction matches.
            ac.cmd = mc.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 138;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta avanti";
            mc.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = mc.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 137;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta indietro";
            mc.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = mc.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 169;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta in alto";
            mc.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = mc.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 170;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta in basso";
            mc.Add(ac.title, ac);
            return mc;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a command title; the branches below match it
            // with Contains, and an unmatched title falls through to the base handler.
            string mkey = this.component.getCommandKey(this.getCommands(), action);

            //Sposta orizzontalmente (avanti)
            if (mkey.Contains("Sposta avanti"))
            {
                this.setVar("X", this.getX(0) + stepH);
                // A redraw happens only when the sender's runtime type name is edsCADView;
                // otherwise the value changes without a redraw.
                if (sender.GetType().Name.Equals("edsCADView")) redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            //Sposta orizzontalmente (indietro)
            else if (mkey.Contains("Sposta indietro"))
            {
                // Below one step the opening wraps to the end of the parent. With a type 407
                // parent of perimeter 12 and getB() 80, X becomes 12 × 100 − 80 = 1120; with any
                // other parent X stays 0.
                if (this.getX(0) >= stepH) this.setVar("X", this.getX(0) - stepH);
                else
                {
                    this.setVar("X", 0);
                    csiObject objp = this.getParent();
                    if (objp != null && objp.csiType() == 407)
                    {
                        csiVano v = objp as csiVano;
                        double p = v.getPerimetro() * 100.0;
                        this.setVar("X", p - this.getB());
                    }
                }
                if (sender.GetType().Name.Equals("edsCADView")) redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            //Sposta verticalmente (in alto)
            else if (mkey.Contains("Sposta in alto"))
            {
                this.setVar("Z", this.getZ(0) + stepV);
                if (sender.GetType().Name.Equals("edsCADView")) redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            //Sposta verticalmente (in basso)
            else if (mkey.Contains("Sposta in basso"))
            {
                // Below one step Z is left as it is, and true is still returned.
                if (this.getZ(0) >= stepV)
                {
                    this.setVar("Z", this.getZ(0) - stepV);
                    if (sender.GetType().Name.Equals("edsCADView")) redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// getB is the Forma2D length and getH the Forma2D width, both in cm; together they give
        /// Superficie and the wrap point in ExecuteAction.
        /// </summary>
        public double getB()
        {
            return this.getTipologia().Forma2D.getLunghezza(uSdM_L.cm);
        }
        public double getH()
        {
            return this.getTipologia().Forma2D.getLarghezza(uSdM_L.cm);
        }

        public double getProg()
        {
            return getX(0);
        }

        public void setCoord1(double x, double y)
        {
            this.setVar("x1", x);
            this.setVar("y1", y);
        }

        public void setCoord2(double x, double y)
        {
            this.setVar("x2", x);
            this.setVar("y2", y);
        }

        public void setCoordCenter(double x, double y)
        {
            this.setVar("xc", x);
            this.setVar("yc", y);
        }


        /// <summary>
        /// Returns the distance from the previous vertex of the parent outline to X, rounded to two
        /// decimals. With X 350 and that vertex at progressive 300 the result is 50; no parent, or
        /// a previous vertex index of 0, gives 0.
        /// </summary>
        public double getXRel()
        {
            double val = 0;
            csiVano v = (csiVano)csiObjectLink.getCsiObject(this.component, parent);
            if (object.Equals(v, null)) return val;
            int v0 = csiRappresentazioneMultiLinea.getPreviousVertexByProg(v, this.getX(0), false);
            if (v0 == 0) return val;
            double px = v.getProg(v0, false);
            val = this.getX(0) - px;
            return Math.Round(val, 2);
        }

        public override string find(object sender, string varname, string value)
        {
            // Profiles are picked from tipologie whose Categoria starts with Materiali.Profilati.,
            // and steels from Categoria Materiali.Acciai. The chosen Nome is returned, or an empty
            // string when nothing is picked; other variables keep the passed value.
            if (varname.Equals("TipologiaProfilato"))
            {
                csiTipologia t = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista", 208, "Categoria LIKE 'Materiali.Profilati.%'", true, this.component.getCmpArchivio("tipologie"), false);
                if (!object.Equals(t, null)) return t.Nome;
                return "";
            }
            else if (varname.Equals("TipologiaAcciaio"))
            {
                csiTipologia t = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista", 208, "Categoria='Materiali.Acciai'", true, this.component.getCmpArchivio("tipologie"), false);
                if (!object.Equals(t, null)) return t.Nome;
                return "";
            }
            return value;
        }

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

                // As in the Tipo attribute, only that property gets an exclusive list; every other
                // property gets null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(Edifici._ListofTipoAperturaVerticale);
                return null;
            }
        }
        }
}
