/*
 * Models a roof element of type 432 that sits under a csiPiano and drains to up to two Recapito
 * targets. It is drawn as an area in the "pianta" view and as a point in the "schema" view. init
 * calls checkRecapiti, which fills the static _ListofRecapiti with the link names of objects of
 * types 546 and 429; the Recapito and Recapito2 getters and the nested converter read that list,
 * so it must be built before those properties are used. setLocation stores the area that calc
 * computes from the coordinates, and getSuperficie, getTooltip and getCheck read that stored
 * value. In drawmode 0, getShape2D adds dashed arrows from the area's barycentre to the element
 * named by Recapito.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiFaldaTetto : csiBuildingElement
    {
        /// <summary>
        /// Shared by every instance and by the converter, and rebuilt from scratch on each
        /// checkRecapiti call. Its first entry is always "(non assegnato)", followed by link names.
        /// </summary>
        public static string[] _ListofRecapiti;

        /// <summary>
        /// Does not call init, so this form neither refreshes _ListofRecapiti nor turns a stored
        /// "0" in Recapito2 into an empty string. The three-argument form with bInit false behaves
        /// the same way.
        /// </summary>
        public csiFaldaTetto(csiComponent component)
            : base(component)
        {
        }

        public csiFaldaTetto(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiFaldaTetto(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Copies values from the object that component.getObject returns for this type, then takes
        /// Nome from component.getNextName. copyFrom casts its source, so that object must be a
        /// csiFaldaTetto.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(component.getObject(this.csiType()));
            Nome = component.getNextName(this.csiType(), "");
        }

        /// <summary>
        /// The shared list is refreshed before Recapito2 is read, because the Recapito2 getter
        /// indexes _ListofRecapiti[0]. A stored "0" becomes "", so the tooltip and checks treat it
        /// as no second target.
        /// </summary>
        public override void init()
        {
            base.init();
            this.checkRecapiti();
            if(Recapito2.Equals("0")) 
                Recapito2 = "";
        }

        public override string objectName()
        {
            return "FaldaTetto";
        }

        public override string objectListName()
        {
            return "Falde";
        }

        /// <summary>
        /// Matches the value csiType returns. csiParent's 400 is the type that getRif looks up and
        /// casts to csiPiano.
        /// </summary>
        public const int _CSI_TYPE = 432;
        public override int csiType()
        {
            return 432;
        }

        public override int csiParent()
        {
            return 400;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }

        /// <summary>
        /// Looks up the type-400 object whose Nome equals Piano and uses its child reference. When
        /// no such object exists, it falls back to csiRifInfo(0, 0, 0, 1, 0), the same default the
        /// two-argument overload uses.
        /// </summary>
        public override csiRifInfo getRif()
        {
            csiPiano piano = (csiPiano)component.getObject(400, "Nome", this.Piano);

            if (!object.Equals(piano, null))
                return piano.getChildRif();
            else
                return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public override int getIcon(int mode)
        {
            return 1029;
        }

        /// <summary>
        /// Any view name other than "schema" or "pianta" yields the empty string.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("schema"))
                return "puntuale";
            else if (viewtype.Equals("pianta"))
                return "areale";
            else
                return "";
        }

        /// <summary>
        /// With Recapito "A", Recapito2 "B" and PercRecapito2 30, the lines are "Falda N", "-&gt;A
        /// (70%)", "-&gt;B (30%)" and "S=" followed by the area to at most two decimals. When
        /// Recapito2 is empty, the first target gets no percentage. Recapito2 is listed even when
        /// Recapito is empty.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string res = "Falda " + Nome;
            if (!this.Recapito.Equals(""))
            {
                if (this.Recapito2.Equals(""))
                    res += "\r\n->" + this.Recapito;
                else
                {
                    double percRecapito2 = 100.0 - this.PercRecapito2;
                    res += "\r\n->" + this.Recapito + " (" + percRecapito2.ToString() + "%)";
                }
            }
            if (!this.Recapito2.Equals(""))
                res += "\r\n->" + this.Recapito2 + " (" + this.PercRecapito2.ToString() + "%)";
            res += "\nS=" + this.getSuperficie().ToString("0.##") + " mq";
            return res;
        }

        /// <summary>
        /// Rules run in order and the first failure is returned: the base check, fewer than three
        /// coordinates on insert, zero stored area for any mode but delete, then in verify mode a
        /// missing Recapito and finally equal targets.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck check = base.getCheck(mode);
            if (!check.bResult)
                return check;

            if (mode == csiObject.checkMode.insert && coords.Length < 3)
                return csiCheck.getFalse("Coordinate non valide");

            if (mode != csiObject.checkMode.delete && getSuperficie() == 0)
                return csiCheck.getFalse("La superficie dell'elemento è nulla");

            if (mode == csiObject.checkMode.verify)
            {
                if (this.Recapito.Equals("") || this.Recapito.Equals("(non assegnato)"))
                    return csiCheck.getFalse("Recapito mancante");
            }

            // Two empty values already failed the check above, so this comparison only catches the
            // same named target chosen as both Recapito and Recapito2.
            if (mode == csiObject.checkMode.verify && this.Recapito.Equals(this.Recapito2))
                return csiCheck.getFalse("Recapiti uguali");

            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast assumes the source is also a csiFaldaTetto. Slope, first outlet and
            // floor are copied on top of what base.copyFrom copies.
            csiFaldaTetto obj = (csiFaldaTetto)csiObj;

            this.pendenza = obj.pendenza;
            this.Recapito = obj.Recapito;
            this.Piano = obj.Piano;
        }

        /// <summary>
        /// Adds the type and the X, Y and Z fields to the base's hidden list and takes XLog and
        /// YLog out of it, so those two show even if the base hides them.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> res = new List<string>(base.getHideProperties());
            res.AddRange(new string[] { "Tipologia", "X", "Y", "Z" });
            res.Remove("XLog");
            res.Remove("YLog");
            return res.ToArray();
        }

        /// <summary>
        /// Defers to the parent csiPiano's child reference for the given mode only when the viewing
        /// object's runtime type name is csiCopertura or csiPiano. Every other viewer, or a missing
        /// floor, gets the default (0, 0, 0, 1, 0).
        /// </summary>
        public override csiRifInfo getRif(csiObject objView, csiDrawMode mode)
        {
            csiRifInfo res = new csiRifInfo(0, 0, 0, 1, 0);

            if (objView.GetType().Name.Equals("csiCopertura") || objView.GetType().Name.Equals("csiPiano"))
            {
                csiPiano o1 = (csiPiano)component.getObject(400, "Nome", this.Piano);
                if (o1 != null)
                    return o1.getChildRif(mode);
            }

            return res;
        }

        /// <summary>
        /// Returns the stored value rather than computing a new one, so it is only as current as
        /// the last setLocation or direct assignment.
        /// </summary>
        public override double getSuperficie()
        {
            return superficie;
        }

        /// <summary>
        /// For "superficie", this reloads the drawmode-0 points into the coords field, which
        /// getShape2D later uses as its origin. It then returns the polygon area from
        /// csiRappresentazioneArea, passing 0.01 as the second argument. With fewer than three
        /// points, or for any other variable, the incoming value comes back unchanged; from
        /// setLocation that value is 0.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("superficie"))
            {
                coords = loadCoords(0);
                if (coords != null && coords.Length >= 3)
                    return csiRappresentazioneArea.getSuperficie(coords, 0.01);
            }
            return value;
        }

        /// <summary>
        /// For toolbar commands in mode 0, this sets the columns listed for these elements; every
        /// other command passes through unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiActionCommand.csiAction.toolbar && ac.mode == 0)
                ac.columns = "Nome;Pendenza;Piano;Recapito";
            return ac;
        }

        /// <summary>
        /// In drawmode 0, shape coordinates are relative to coords[0], so every added point is
        /// translated by minus its x and y. The coords field must already hold the area's points,
        /// as it does after calc has run.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            if (mode.drawmode == 0)
            {
                csiShape2D res = csiRappresentazioneArea.getShape2D(this, mode, rif);

                // Aggiunge alla pianta la freccia del recapito di scarico
                if (!this.Recapito.Equals("") && !this.Recapito.Equals("(non assegnato)"))
                {
                    // The barycentre comes from absolute coordinates and is shifted into the
                    // shape's relative frame only after the target has been resolved.
                    point3D bary = csiRappresentazioneArea.getBaricentro(loadCoords(0));
                    ICsiElementoImpianto recapito = this.getRecapito(1);
                    if (bary != null && recapito != null)
                    {
                        // Fetches the target again as a csiElement, by its type and ID, so its
                        // plan geometry type and coordinates can be read.
                        csiElement linkobj = (csiElement)component.getObject(recapito.csiType(), "ID", recapito.getObjID().ToString());
                        if (linkobj != null)
                        {
                            bary = bary.toTranslate(-coords[0].x, -coords[0].y, 0);
                            // A point target gets one arrow: a dashed line to the target's X and
                            // Y, labelled "->>" plus Recapito on the prefixed INFO layer, with a
                            // 0.30 by 0.30 VDDIM_DEFAULT block at the midpoint.
                            if (linkobj.getGeometryType("pianta").Equals("puntuale"))
                            {
                                point3D v = new point3D(linkobj.getX(mode.drawmode), linkobj.getY(mode.drawmode));
                                if (v != null)
                                {
                                    v = v.toTranslate(-coords[0].x, -coords[0].y, 0);
                                    csiShape2D.line2D l = res.addLine(bary.x, bary.y, v.x, v.y, PenStyle.dash, "->>" + Recapito, component.getPrefixLayer() + "INFO");
                                    if (l != null)
                                    {
                                        l.color = csiColor.byLayer;
                                        l.ps = PenStyle.dash;
                                    }
                                    // calcAngle's result is converted to degrees for the block
                                    // rotation; for example, π/4 becomes 45.
                                    double angolo = geometry.calcAngle(bary.x, bary.y, v.x, v.y) * 180 / Math.PI;
                                    // The block sits halfway along the arrow: from a barycentre at
                                    // (0, 0) to a target at (4, 2), it goes at (2, 1).
                                    point3D pm = new point3D((bary.x + v.x) / 2, (bary.y + v.y) / 2);

                                    csiShape2D @block = res.addAuxiliaryBlock(pm.x, pm.y, "VDDIM_DEFAULT", 0.30, 0.30, angolo, component.getPrefixLayer() + "INFO");
                                    if (block != null)
                                        block.color = csiColor.byLayer;
                                }
                            }
                            else if(linkobj.getGeometryType("pianta").Equals("lineare"))
                            {
                                // This local array shadows the field, so the translations below
                                // use this.coords to reach the area's origin.
                                point3D[] coords = linkobj.loadCoords(mode.drawmode);
                                if (coords != null && coords.Length >= 2)
                                {
                                    csiShape2D.line2D l = null;
                                    csiShape2D @block = null;

                                    point3D pm;
                                    double angolo;

                                    point3D p1 = coords[0].toTranslate(-this.coords[0].x, -this.coords[0].y, 0);
                                    point3D p2 = coords[coords.Length-1].toTranslate(-this.coords[0].x, -this.coords[0].y, 0);

                                    l = res.addLine(bary.x, bary.y, p1.x, p1.y, PenStyle.dash, "->>" + Recapito, component.getPrefixLayer() + "INFO");
                                    if (l != null)
                                    {
                                        l.color = csiColor.byLayer;
                                        l.ps = PenStyle.dash;
                                    }
                                    angolo = geometry.calcAngle(bary.x, bary.y, p1.x, p1.y) * 180 / Math.PI;
                                    pm = new point3D((bary.x + p1.x) / 2, (bary.y + p1.y) / 2);

                                    @block = res.addAuxiliaryBlock(pm.x, pm.y, "VDDIM_DEFAULT", 0.30, 0.30, angolo, component.getPrefixLayer() + "INFO");
                                    if (block != null)
                                        block.color = csiColor.byLayer;

                                    l = res.addLine(bary.x, bary.y, p2.x, p2.y, PenStyle.dash, "->>" + Recapito, component.getPrefixLayer() + "INFO");
                                    if (l != null)
                                    {
                                        l.color = csiColor.byLayer;
                                        l.ps = PenStyle.dash;
                                    }
                                    angolo = geometry.calcAngle(bary.x, bary.y, p2.x, p2.y) * 180 / Math.PI;
                                    pm = new point3D((bary.x + p2.x) / 2, (bary.y + p2.y) / 2);

                                    @block = res.addAuxiliaryBlock(pm.x, pm.y, "VDDIM_DEFAULT", 0.30, 0.30, angolo, component.getPrefixLayer() + "INFO");
                                    if (block != null)
                                        block.color = csiColor.byLayer;
                                }
                            }
                        }
                    }
                }
                return res;
            }
            else
            {
                // Outside drawmode 0 the element is drawn as a point. When X and Y are both 0, it
                // gets a random X in [0, 5), and if a floor object is found for a non-empty Piano,
                // a Y of that floor's quota_pc plus 1.
                if (this.getX(mode.drawmode) == 0 && this.getY(mode.drawmode) == 0)
                {
                    Random r = new Random();
                    this.setX(mode.drawmode, r.NextDouble() * 5);
                    if (!this.Piano.Equals(""))
                    {
                        csiObject o = this.getObjPiano();
                        if (o != null)
                            this.setY(mode.drawmode, o.getVarD("quota_pc") + 1);
                    }
                }
                return csiRappresentazionePunto.getShape2D(this, mode, rif);
            }
        }

        /// <summary>
        /// A num of 1 or less resolves Recapito; any larger num resolves Recapito2. Both search
        /// only the types from getTipiRecapito, matching by link name.
        /// </summary>
        public ICsiElementoImpianto getRecapito(int num)
        {
            if (num <= 1)
                return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), this.Recapito);
            else
                return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), this.Recapito2);
        }

        /// <summary>
        /// Builds a new list on each call. checkRecapiti and getRecapito both use it, so the
        /// offered choices and the lookup cover the same types in the same order.
        /// </summary>
        public List<int> getTipiRecapito()
        {
            return (new List<int> { 546, 429 });
        }

        /// <summary>
        /// Builds the list as "(non assegnato)" first, then the link names of type 546 objects,
        /// then those of type 429, in the order getObjects returns them. A type whose getObjects
        /// result is null adds nothing.
        /// </summary>
        public void checkRecapiti()
        {
            csiObject[] objs = null;
            List<string> lista = new List<string>();

            lista.Add("(non assegnato)");

            foreach (int csitype in this.getTipiRecapito())
            {
                objs = component.getObjects(csitype);
                if (!object.Equals(objs, null))
                {
                    // Every object of the listed types is cast to csiProduct to get its link
                    // name.
                    foreach (csiObject o in objs)
                        lista.Add(((csiProduct)o).getLinkName());
                }
            }

            // Replacing the whole array changes the choices seen by every instance and by the
            // converter at once.
            _ListofRecapiti = lista.ToArray();
        }

        public bool viewCheckMode()
        {
            return true;
        }

        /// <summary>
        /// Only after the base accepts the location, and only in drawmode 0, is the area recomputed
        /// and stored. A rejected location returns false and leaves superficie untouched.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            if (base.setLocation(mode, X, Y, Z, ref req, index))
            {
                if (mode.drawmode == 0)
                    superficie = calc(this, "superficie", 0);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets Stile to the value of objectName, "FaldaTetto", before the graphic is created.
        /// </summary>
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            this.setVar("Stile", this.objectName());
        }

        /// <summary>
        /// Turns Piano, Recapito and Recapito2 into closed drop-down lists in the property grid,
        /// where only listed values can be chosen. Recapito and Recapito2 share _ListofRecapiti;
        /// any other property gets null.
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
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return (new StandardValuesCollection(csiEdificio._ListofPiani));
                else if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return (new StandardValuesCollection(csiFaldaTetto._ListofRecapiti));
                else if (context.PropertyDescriptor.Name.Equals("Recapito2"))
                    return (new StandardValuesCollection(csiFaldaTetto._ListofRecapiti));
                return null;
            }
        }

        #region Campi Publici

        /// <summary>
        /// Before the shared list exists, this reads as "(non assegnato)". After that, the property
        /// name and the list's first entry are passed to getCheckString.
        /// </summary>
        [Description("Recapito di scarico")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        [Position(-1, 1, 0)]
        public string Recapito
        {
            get
            {
                if (!ReferenceEquals(_ListofRecapiti, null))
                    return getCheckString("Recapito", _ListofRecapiti[0]);
                else
                    return "(non assegnato)";
            }
            set
            {
                setVar("Recapito", value);
            }
        }

        [DisplayName("Secondo recapito")]
        [Description("Recapito di scarico alternativo")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        [Position(-1, 1, 0)]
        public string Recapito2
        {
            // Indexes _ListofRecapiti[0] without a null test, so the shared list must already be
            // built; init's checkRecapiti call provides it.
            get
            {
                return getCheckString("Recapito2", _ListofRecapiti[0]);
            }
            set
            {
                setVar("Recapito2", value);
            }
        }

        [DisplayName("% afflusso al secondo recapito")]
        [Description("% di afflusso allo scarico alternativo")]
        [Range("[0;100]")]
        [Category("B) Posizione")]
        public double PercRecapito2
        {
            get
            {
                return this.getVarD("PercRecapito2");
            }
            // A value outside the [0;100] range is not stored: showRange is called and the
            // previous value stays. The tooltip shows 100 minus this value for the first target.
            set
            {
                if (this.checkRange("PercRecapito2", value) == true)
                    setVar("PercRecapito2", value);
                else
                    this.showRange("PercRecapito2");
            }
        }

        /// <summary>
        /// Percent slope, read and written through the variable table and carried over by copyFrom.
        /// </summary>
        [Description("Pendenza [%]")]
        [Category("C) Geometria")]
        public double pendenza
        {
            set { setVar("pendenza", value); }
            get { return getVarD("pendenza"); }
        }

        /// <summary>
        /// Stored area, written by setLocation through calc and read by getSuperficie, the tooltip
        /// and getCheck.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Superficie")]
        [Description("Superficie")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        public double superficie
        {
            set { setVar("superficie", value); }
            get { return getVarD("superficie"); }
        }

        #endregion

    }
}
