/*
 * Represents a vertical opening of type 405 that lives inside a parent object, either a room of
 * type 407 or a wall of type 401. It is placed by a progressive X along the parent's outline and a
 * height Z, both in cm. Instances are created one at a time by add or newGraphObject, or in bulk
 * by loadExternalData, which parses a text file and calls add once per valid line. Drawing uses
 * the parent's reference frame and redraw goes through the parent. The four move commands built in
 * getCommands are carried out in ExecuteAction by stepping X or Z by the shared step sizes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace selbeZa
{
    public class zenlelixAperturaVerticale : zenlelixElement
    {
        public const string catProfilati = "P) Profilati";
        public zenlelixAperturaVerticale(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixAperturaVerticale(zenlelixComponent component, int index) : base(component, index)
        {
        }

        public zenlelixAperturaVerticale(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            // The type's stored object acts as the template, and its Posizione is copied in before
            // a fresh Nome is assigned.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override string objectName()
        {
            return "AperturaVerticale";
        }

        public override string objectListName()
        {
            return "ApertureVerticali";
        }

        public override int zenlelixType()
        {
            return 405;
        }

        public override string[] getHideProperties()
        {
            // This replaces the base list instead of extending it: only the three rotations and
            // ribalta are hidden.
            return new string[] { "rotX", "rotY", "rotZ", "ribalta" };
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            // Builds a multi-line tooltip in this order: the Tipologia description, or Nome when
            // there is none; Z when the opening sits above the floor; X with its offset from the
            // previous vertex; then the profile count and types. For example, with X = 350, offset
            // 50, Z = 100 and two profiles, it shows the description, then "Z=100cm", "X=350/50cm"
            // and "2xP(A)".
            string tooltip = "";
            zenlelixObject parent = this.getParent();
            zenlelixObject drawObj = component.getDrawObject(mode.view);
            zenlelixTipologia tipo = this.getTipologia();
            if (!Equals(tipo, null))
            {
                tooltip = tipo.Descrizione;
            }
            else
            {
                tooltip = Nome;
            }
            if (getZ(mode.drawmode)>0) // l'apertura non è filo pavimento
                tooltip += "\r\nZ=" + getZ(mode.drawmode).ToString("0.##") + "cm";
            // The X line appears only when the parent is a type 407 room and that very room is the
            // object in view.
            if (parent.zenlelixType() == 407 && drawObj.zenlelixType() == parent.zenlelixType() && drawObj.ID == parent.ID)
                tooltip += "\r\nX=" + getX(mode.drawmode).ToString("0.##") + "/" + getXRel().ToString("0.##") + "cm";
            if (numProfilati > 0 && !TipologiaProfilato.Equals("") && !TipologiaAcciaio.Equals(""))
                tooltip += "\r\n" + numProfilati.ToString() + "x" + TipologiaProfilato + "(" + TipologiaAcciaio + ")";
            return tooltip;
        }

        public override int getIcon(int mode)
        {
            return 1199;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixAperturaVerticale src = (zenlelixAperturaVerticale)zenlelixObj;
            // Reading src.Posizione first refreshes that value from src's own parent, and the
            // refreshed value is what gets copied.
            this.setVar("Posizione", src.Posizione);
        }
        public override zenlelixRifInfo getRif()
        {
            zenlelixObject parent = this.getParent();
            // The opening has no frame of its own; it uses the one its parent hands to its
            // children.
            return parent.getChildRif();
        }

        public override void redraw(zenlelixDrawMode mode)
        {
            zenlelixObject drawObj = component.getDrawObject(mode.view);
            zenlelixObject parent = this.getParent();
            if (Equals(drawObj, null) || Equals(parent, null))
                return;
            // The parent is redrawn when it is the object in view, or when the view shows an
            // object of a different type. A different object of the parent's type is left alone.
            if (drawObj.zenlelixType() == parent.zenlelixType() && drawObj.ID == parent.ID)
                parent.redraw(mode);
            else if (drawObj.zenlelixType() != parent.zenlelixType())
                parent.redraw(mode);
        }

        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixObject drawObj = component.getDrawObject(mode.view);
            // Drawing happens on a layer named after the object, and the previous layer is
            // restored at the end, so this call can sit between other objects' drawing.
            mode.view.addLayer(objectName(), zenlelixColor.foreground, 0, true);
            string currLayerName = mode.view.changeLayer(objectName());
            zenlelixRifInfo rif = this.getRif(drawObj);
            if (mode.drawmode == 0)
            {
                //recupero il riferimento dell'oggetto contenitore
                rif = this.getParent().getRif(drawObj);
                mode.view.setTooltip(this.getTooltip(mode));
                mode.view.setLink(zenlelixType(), ID);
                // In plan mode a single segment is drawn from (x1,y1) to (x2,y2), offset by the
                // parent's reference for the drawn object.
                mode.cadView().addLine(rif.x + x1, rif.y + y1, rif.x + x2, rif.y + y2);
            }
            else if (mode.drawmode == 1)
            {
                // In 3D mode (drawmode 1) the shape uses this object's own reference, and a null
                // shape draws nothing. Other modes draw nothing but still add the layer.
                zenlelixShape3D S = this.getShape3D(mode, rif);
                if (!Equals(S, null))
                    S.drawSolid(mode.cadView());
            }
            mode.view.changeLayer(currLayerName);
        }

        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
        {
            zenlelixObject parent = this.getParent();
            // Only openings inside a type 407 room can be moved; for any other parent, or no
            // parent, the drag is ignored.
            if (!Equals(parent, null) && parent.zenlelixType() == 407)
            {
                zenlelixVano vano = (zenlelixVano)parent;
                // The progressive X becomes a point on the room outline, and that point is shifted
                // by the drag. The shifted point, made absolute by adding the room's position, is
                // projected back to a progressive, so the opening slides along the walls instead
                // of leaving them.
                point3D oldVertex = zenlelixRappresentazioneMultiLinea.getPointByProg(vano, this.getX(mode.drawmode), false);

                oldVertex.x += dx;
                oldVertex.y += dy;

                this.setVar("X", zenlelixRappresentazioneMultiLinea.getProgByPoint(vano, mode, vano.getX(mode.drawmode)+oldVertex.x, vano.getY(mode.drawmode)+oldVertex.y, true));
            }
        }

        /// <summary>
        /// Returns null when no instance of type 405 is available. The sender must be a
        /// zenlelixProduct. An empty Tipologia keeps the template's value.
        /// </summary>
        public static zenlelixAperturaVerticale add(zenlelixComponent component, zenlelixObject sender, string tipo, double X, double Z, string Tipologia)
        {
            // The object at index 0 of type 405 is filled in and added to the component.
            zenlelixAperturaVerticale bm = (zenlelixAperturaVerticale)component.getObject(405, 0);
            if (!Equals(bm, null))
            {
                bm.createDataRow();
                bm.setDefault();
                bm.setVar("parent", sender.getLink());
                // Posizione records the parent's link name at creation; the getter later
                // recomputes it from the parent.
                bm.setVar("Posizione", ((zenlelixProduct)sender).getLinkName());
                if (!Tipologia.Equals(""))
                {
                    bm.setVar("Tipologia", Tipologia);
                }

                bm.Tipo = tipo;
                bm.setVar("X", X);
                bm.setVar("Z", Z);

                component.addNewObject(bm);
            }
            return bm;
        }

        /// <summary>
        /// The parent falls back to the object drawn in the view and must be a zenlelixProduct.
        /// Returns true, leaving the edit form open, only when switchCommand returns null.
        /// </summary>
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            if (Equals(req.objParent, null))
                req.objParent = this.component.getDrawObject(req.view as IPellelixCADView);
            zenlelixActionCommand ac = new zenlelixActionCommand();
            // Command 8 carries a freshly defaulted type 405 object that is already linked to the
            // parent; switchCommand receives it to open the edit form.
            ac.cmd = 8;
            ac.target = req.view;
            ac.zenlelixObj = this.component.getObject(zenlelixType(), 0); // creo un nuovo oggetto
            ac.zenlelixObj.createDataRow();
            ac.zenlelixObj.setDefault();
            ac.zenlelixObj.setVar("parent", req.objParent.getLink()); // Collego l'elemento all'apertura
            ac.zenlelixObj.setVar("Posizione", ((zenlelixProduct)req.objParent).getLinkName());
            ac.ot_type = zenlelixType();
            ac.component = component;
            // visualizzo il form di editing
            if (!Equals(component.switchCommand((object)req.view, ac), null))
                return false;
            return true;    // lascio il form aperto e confermo l'inserimento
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
            // Only names ending in ".txt" are read; any other name returns false and loads
            // nothing.
            if (!filename.EndsWith(".txt"))
                return false;
            zenlelixTerritorio editore = (zenlelixTerritorio)component.getTerritorio();
            int i = 0;
            // The progress label shows the number of the line being read, for example "Caricamento
            // dati 12".
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            string line;
            System.IO.StreamReader file =
                new System.IO.StreamReader(filename);
            while ((line = file.ReadLine()) != null)
            {
                i++;
                component.executeProcessLabel = "Caricamento dati " + i;
                // Blank lines and lines starting with '#' are skipped, but they still count toward
                // the line number.
                if (!line.Equals("") && !line.StartsWith("#"))
                {
                    //file deve avere il seguente formato:
                    //Tipo;Tipologia;Posizione;X[;Z]   con Posizione = Vano.<nome> oppure Muro.<nome>
                    string[] values = line.Split(';');
                    // Lines with fewer than four fields are ignored. Numbers are parsed with the
                    // current culture's format. For example, "Finestra;f1;Vano.Cucina;250;90"
                    // looks up the room named Cucina and adds an opening with X = 250 and Z = 90.
                    if (values.Length >= 4)
                    {
                        string sPos;
                        string tipo = "Porta";
                        string tipologia = "porta80";
                        double x = 0, z = 0;
                        tipo = values[0]; tipologia = values[1]; sPos = values[2]; x = Convert.ToDouble(values[3]);
                        if (values.Length > 4)
                            z = Convert.ToDouble(values[4]);
                        else
                            z = 0;
                        zenlelixObject parent = null;
                        // The five-character prefix picks the parent type. An unknown prefix, or a
                        // name that matches nothing, skips the line silently.
                        if (sPos.StartsWith("Vano."))
                            parent = component.getObject(407, "Nome", sPos.Substring(5));
                        else if (sPos.StartsWith("Muro."))
                            parent = component.getObject(401, "Nome", sPos.Substring(5));
                        if (parent != null)
                            add(component, parent, tipo, x, z, tipologia);
                    }
                }
            }
            file.Close();
            return true;
        }
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmds = base.getCommands();
            if (Equals(cmds, null))
                cmds = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            // Each command number continues from the dictionary's current count, so with two base
            // commands these four get 3, 4, 5 and 6. The titles serve as keys, and Dictionary.Add
            // throws if the base already holds one of them.
            ac.cmd = cmds.Count + 1;
            // These commands go to this object in the CAD view without a general refresh, because
            // ExecuteAction redraws as needed.
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 138;
            ac.ot_type = zenlelixType();
            ac.objID = this.ID;
            ac.title = "Sposta avanti";
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = cmds.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 137;
            ac.ot_type = zenlelixType();
            ac.objID = this.ID;
            ac.title = "Sposta indietro";
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = cmds.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 169;
            ac.ot_type = zenlelixType();
            ac.objID = this.ID;
            ac.title = "Sposta in alto";
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = cmds.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.icon = 170;
            ac.ot_type = zenlelixType();
            ac.objID = this.ID;
            ac.title = "Sposta in basso";
            cmds.Add(ac.title, ac);

            return cmds;
        }

        /// <summary>
        /// Steps are in cm, the same unit as X and Z. Only a sender whose type is named
        /// pellelixCADView triggers a redraw; other senders change the value without one.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key is matched by substring of the command title, so the titles here and in
            // getCommands must stay in step.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Contains("Sposta avanti"))
            {
                // Moving forward adds stepH with no limit check; for example, X = 40 becomes 60.
                double x = getX(0) + stepH;
                this.setVar("X", x);
                if (sender.GetType().Name.Equals("pellelixCADView"))
                    redraw(((IPellelixCADView)sender).getZenlelixDrawMode());

                return true;
            }
            else if (key.Contains("Sposta indietro"))
            {
                // Moving back subtracts stepH when X is at least stepH; otherwise X wraps to the
                // far end of a room. For example, with X = 15, a perimeter of 12.5 giving 1250 and
                // B = 80, X becomes 1170. Outside a room, X stays 0.
                if (getX(0) >= stepH)
                {
                    double x = getX(0) - stepH;
                    this.setVar("X", x);
                }
                else
                {
                    this.setVar("X", 0);
                    zenlelixObject parent = this.getParent();
                    // posiziono l'apertura all'estremo del vano
                    if (parent != null && parent.zenlelixType() == 407)
                    {
                        // getPerimetro is scaled by 100 to match the units of X and getB.
                        double len = (parent as zenlelixVano).getPerimetro() * 100;
                        this.setVar("X", len - this.getB());
                    }
                }
                if (sender.GetType().Name.Equals("pellelixCADView"))
                    redraw(((IPellelixCADView)sender).getZenlelixDrawMode());

                return true;
            }
            else if (key.Contains("Sposta in alto"))
            {
                double z = getZ(0) + stepV;
                this.setVar("Z", z);
                if (sender.GetType().Name.Equals("pellelixCADView"))
                    redraw(((IPellelixCADView)sender).getZenlelixDrawMode());

                return true;
            }
            else if (key.Contains("Sposta in basso"))
            {
                // Moving down happens only while Z is at least stepV, so Z = 30 becomes 10 while Z
                // = 10 stays put with no redraw. The method still returns true.
                if (getZ(0) >= stepV)
                {
                    double z = getZ(0) - stepV;
                    this.setVar("Z", z);
                    if (sender.GetType().Name.Equals("pellelixCADView"))
                        redraw(((IPellelixCADView)sender).getZenlelixDrawMode());
                }
                return true;
            }
            // Any key not matched above is passed to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public double getB() 
        { 
            // Both getB and getH require a Tipologia with a Forma2D. getB is that form's length
            // and getH its width, both in cm.
            return getTipologia().Forma2D.getLunghezza(uSdM_L.cm); 
        }

        public double getH() 
        {
            return getTipologia().Forma2D.getLarghezza(uSdM_L.cm); 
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

        public double getXRel()
        {
            double x = 0;
            zenlelixVano parent;
            // The parent link is cast to zenlelixVano. The result is X minus the progressive of
            // the previous outline vertex, rounded to two decimals; for example, X = 350 with that
            // vertex at 300 gives 50. It returns 0 when there is no parent or the previous vertex
            // index is 0.
            parent = (zenlelixVano)zenlelixObjectLink.getZenlelixObject(this.component, this.parent);
            if (Equals(parent, null))
                return x;

            int pointIndex = zenlelixRappresentazioneMultiLinea.getPreviousVertexByProg(parent, this.getX(0), false);
            if (pointIndex == 0)
                return x;
            double xpoint = parent.getProg(pointIndex, false);
            x = this.getX(0) - xpoint;
            return Math.Round(x,2);
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("TipologiaProfilato"))
            {
                // Opens a list picker over the tipologie archive, filtered to profile categories.
                // The chosen Nome is returned; cancelling returns "", which clears the field. Any
                // other variable name returns value unchanged.
                zenlelixTipologia profilato = (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista", 208,
                    "Categoria LIKE 'Materiali.Profilati.%'", true, component.getCmpArchivio("tipologie"), false);
                if (!Equals(profilato, null))
                    return profilato.Nome;
                return "";
            }
            if (varname.Equals("TipologiaAcciaio"))
            {
                zenlelixTipologia acciaio = (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista", 208,
                    "Categoria='Materiali.Acciai'", true, component.getCmpArchivio("tipologie"), false);
                if (!Equals(acciaio, null))
                    return acciaio.Nome;
                return "";
            }
            return value;
        }

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get => getCheckString("Tipo", Edifici._ListofTipoAperturaVerticale[0]);
            set => setVar("Tipo", value);
        }

        [Description("Posizione")]
        [Category("B) Posizione")]
        public string Posizione
        {
            get
            {
                zenlelixObject parent = this.getParent();
                if (!Equals(parent, null))
                    return setVarS("Posizione", parent.getLinkName());
                return setVarS("Posizione", "(non assegnato)");
            }
       }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double Superficie
        {
            // Each read stores and returns getB times getH; for example, 80 and 210 give 16800.
            get { return this.setVarD("Superficie", getB() * getH()); }
        }

        [Editor(typeof(pellelixFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Profilato")]
        [Description("Tipologia del profilato")]
        [Category(catProfilati)]
        public string TipologiaProfilato
        {
            get => getVarS("TipologiaProfilato");
            set => setVar("TipologiaProfilato", value);
        }
        [Editor(typeof(pellelixFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Acciaio")]
        [Description("Tipologia del profilato")]
        [Category(catProfilati)]
        public string TipologiaAcciaio
        {
            get => getVarS("TipologiaAcciaio");
            set => setVar("TipologiaAcciaio", value);
        }
        [DisplayName("Numero di profilati")]
        [Description("Numero di profilati totali nell'apertura: 2,4,6")]
        [Category(catProfilati)]
        public int numProfilati
        {
            // The tooltip shows the profile line only when this count is above 0 and both profile
            // types are set.
            get => getVarI("numProfilati");
            set => setVarI("numProfilati", value);
        }

        [Browsable(false)]
        public double x1
        {
            get
            {
                // Plan endpoints written by setCoord1 and setCoord2 and drawn relative to the
                // parent's reference. Hidden from the property panel.
                return getVarD("x1");
                }
        }
        [Browsable(false)]
        public double y1
        {
            get
            {
                return getVarD("y1");
            }
        }
        [Browsable(false)]
        public double x2
        {
            get
            {
                return getVarD("x2");
                }
        }
        [Browsable(false)]
        public double y2
        {
            get
            {
                return getVarD("y2");
            }
        }
        [Browsable(false)]
        public double xc
        {
            get
            {
                // Centre coordinates written by setCoordCenter.
                return getVarD("xc");
            }
        }
        [Browsable(false)]
        public double yc
        {
            get
            {
                return getVarD("yc");
            }
        }

        /// <summary>
        /// Move step sizes in cm, static and so shared by every instance. ExecuteAction reads them
        /// on each move.
        /// </summary>
        public static double stepH = 20; // step di spostamento in orizzontale
        public static double stepV = 20; // step di spostamento in verticale
        public static double hDav = 100; // altezza davanzale predefinita cm
        /// <summary>
        /// Classe custom per convertire e gestire le stringhe nel pannello delle proprietà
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
                // Offers a fixed drop-down of the type list for the Tipo property only. Exclusive
                // values mean free text is not accepted.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(Edifici._ListofTipoAperturaVerticale);
                return null;
            }
        }
    }

}
