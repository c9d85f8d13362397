/*
 * Models a sloped screed element of type 431 with a thickness and a single Recapito target, drawn
 * as an area in "pianta" and as a point in "schema". init sets a thickness of 0.10 when none is
 * set. It also fills the static _ListofRecapiti from objects of types 429, 546, 547 and 116, which
 * the Recapito getter and the property-grid converter then read. setLocation stores the area
 * computed by calc, and getVolume multiplies that area by spessore. The activate action calls
 * recalc with its string parameter; recalc with "Recapito" turns rotZ toward the target, and
 * getShape2D draws dashed arrows from the area's barycentre to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiMassettoPendenza : csiBuildingElement
    {
        /// <summary>
        /// Separate from csiFaldaTetto's list. It is rebuilt by each checkRecapiti call and always
        /// starts with "(non assegnato)".
        /// </summary>
        internal static string[] _ListofRecapiti;

        /// <summary>
        /// Skips init, so neither the default thickness nor the shared list is set up by this form,
        /// nor by the three-argument one with bInit false.
        /// </summary>
        public csiMassettoPendenza(csiComponent component)
            : base(component)
        {
        }

        public csiMassettoPendenza(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiMassettoPendenza(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Copies from the object component.getObject returns for type 431, which copyFrom's cast
        /// requires to be a csiMassettoPendenza, then takes Nome from component.getNextName.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(component.getObject(this.csiType()));
            Nome = component.getNextName(this.csiType(), "");
        }

        public override void init()
        {
            // A thickness of exactly 0 counts as unset and becomes 0.10. Any other value, negative
            // ones included, is kept.
            base.init();

            if (this.spessore == 0)
                this.spessore = 0.10;

            this.checkRecapiti();
        }

        public override string objectName()
        {
            return "MassettoPendenza";
        }

        public override string objectListName()
        {
            return "Massetti";
        }

        /// <summary>
        /// Matches the value csiType returns.
        /// </summary>
        public const int _CSI_TYPE = 431;
        public override int csiType()
        {
            return 431;
        }

        public override int getIcon(int mode)
        {
            return 1025;
        }

        public override bool HasEtichette()
        {
            return true;
        }

        /// <summary>
        /// Returns spessore, the same value getVolume multiplies by the area.
        /// </summary>
        public override double getAltezzaEstrusione()
        {
            return this.spessore;
        }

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
        /// With Nome "M1", pendenza 1.5, Recapito "P" and an area of 12.5, the lines are "Massetto
        /// M1(1.5%)", "-&gt;P" and "S=12.5 mq". The arrow line is written even when Recapito is
        /// empty.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string res = "";

            res += "Massetto " + Nome + "(" + this.pendenza.ToString("0.##") + "%)";
            res += "\n->" + this.Recapito;
            res += "\nS=" + this.getSuperficie().ToString("0.##") + " mq";
            return res;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast assumes the source is also a csiMassettoPendenza. Unlike the roof
            // pitch, area and thickness are copied here and the floor is not.
            csiMassettoPendenza obj = (csiMassettoPendenza)csiObj;

            this.pendenza = obj.pendenza;
            this.spessore = obj.spessore;
            this.superficie = obj.superficie;
            this.Recapito = obj.Recapito;
        }

        /// <summary>
        /// Rules run in order and the first failure is returned. A null coords on insert passes the
        /// coordinate test and is left to the zero-area test, which applies to every mode but
        /// delete.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck check = base.getCheck(mode);
            if (!check.bResult)
                return check;

            if (mode == csiObject.checkMode.insert && !object.Equals(coords, null) && coords.Length < 3)
                return csiCheck.getFalse("Coordinate non valide");

            if (mode != csiObject.checkMode.delete && getSuperficie() == 0)
                return csiCheck.getFalse("La superficie dell'elemento è nulla");

            // Only verify mode requires a named target; insert and other modes accept "(non
            // assegnato)".
            if (mode == csiObject.checkMode.verify)
            {
                if (this.Recapito.Equals("") || this.Recapito.Equals("(non assegnato)"))
                    return csiCheck.getFalse("Recapito mancante");
            }
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Hides rotZ as well as the fields csiFaldaTetto hides; recalc is what sets rotZ.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> res = new List<string>(base.getHideProperties());
            res.AddRange(new string[] { "Tipologia", "X", "Y", "Z", "rotZ" });
            res.Remove("XLog");
            res.Remove("YLog");
            return res.ToArray();
        }

        public override double getSuperficie()
        {
            return superficie;
        }


        /// <summary>
        /// For "superficie", this overwrites the coords field with the drawmode-0 points and
        /// returns their area. With fewer than three points, or any other variable, the incoming
        /// value is returned.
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

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiActionCommand.csiAction.toolbar && ac.mode == 0)
                ac.columns = "Nome;Pendenza;Spessore;Piano;Recapito";
            return ac;
        }

        /// <summary>
        /// The activate action passes param3 to recalc as a property name and reports the action
        /// handled whatever recalc returns. All other actions go to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == (int)csiActionCommand.csiAction.activate)
            {
                this.recalc(param3);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Used by both checkRecapiti and getRecapito, so choices and lookup match. The order here
        /// fixes the order of names in the list.
        /// </summary>
        public List<int> getTipiRecapito()
        {
            return (new List<int> { 429, 546, 547, 116 });
        }

        /// <summary>
        /// Resolves Recapito by link name among the types from getTipiRecapito.
        /// </summary>
        public ICsiElementoImpianto getRecapito()
        {
            return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), this.Recapito);
        }

        /// <summary>
        /// Rebuilds the list as the placeholder first, then link names type by type in the order
        /// 429, 546, 547, 116. Each object is cast to csiProduct to read its name.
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
                    foreach (csiObject o in objs)
                        lista.Add(((csiProduct)o).getLinkName());
                }
            }

            _ListofRecapiti = lista.ToArray();
        }

        public bool viewCheckMode()
        {
            return true;
        }

        /// <summary>
        /// Stored area times thickness; for example, 12 mq with spessore 0.10 gives 1.2.
        /// </summary>
        public override double getVolume()
        {
            return (getSuperficie() * spessore);
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            // Only after the base accepts the location, and only in drawmode 0, is the area
            // recomputed and stored.
            if (base.setLocation(mode, X, Y, Z, ref req, index))
            {
                if (mode.drawmode == 0)
                    superficie = calc(this, "superficie", 0);
                return true;
            }
            return false;
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            this.setVar("Stile", this.objectName());
        }

        /// <summary>
        /// In drawmode 0 the area is drawn, and a named target gets dashed arrows with midpoint
        /// blocks, all translated by minus coords[0] into the shape's relative frame.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            if (mode.drawmode == 0)
            {
                csiShape2D res = csiRappresentazioneArea.getShape2D(this, mode, rif);

                // Aggiunge alla pianta la freccia del recapito di scarico
                if (!this.Recapito.Equals("") && !this.Recapito.Equals("(non assegnato)"))
                {
                    point3D bary = csiRappresentazioneArea.getBaricentro(loadCoords(0));
                    ICsiElementoImpianto recapito = this.getRecapito();
                    if (bary != null && recapito != null)
                    {
                        csiElement linkobj = (csiElement)component.getObject(recapito.csiType(), "ID", recapito.getObjID().ToString());
                        if (linkobj != null)
                        {
                            bary = bary.toTranslate(-coords[0].x, -coords[0].y, 0);
                            // A point target gets a single arrow; a line target, in the branch
                            // below, gets arrows to both of its end points.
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
                                    double angolo = geometry.calcAngle(bary.x, bary.y, v.x, v.y) * 180 / Math.PI;
                                    point3D pm = new point3D((bary.x + v.x) / 2, (bary.y + v.y) / 2);

                                    csiShape2D @block = res.addAuxiliaryBlock(pm.x, pm.y, "VDDIM_DEFAULT", 0.30, 0.30, angolo, component.getPrefixLayer() + "INFO");
                                    if (block != null)
                                        block.color = csiColor.byLayer;
                                }
                            }
                            else if (linkobj.getGeometryType("pianta").Equals("lineare"))
                            {
                                // This local array shadows the field, so the translations use
                                // this.coords for the area's origin.
                                point3D[] coords = linkobj.loadCoords(mode.drawmode);
                                if (coords != null && coords.Length >= 2)
                                {
                                    csiShape2D.line2D l = null;
                                    csiShape2D @block = null;

                                    point3D pm;
                                    double angolo;

                                    point3D p1 = coords[0].toTranslate(-this.coords[0].x, -this.coords[0].y, 0);
                                    point3D p2 = coords[coords.Length - 1].toTranslate(-this.coords[0].x, -this.coords[0].y, 0);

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
                // As a point, an element with X and Y both 0 gets a random X in [0, 5), and, when
                // its floor is found, a Y of that floor's quota_pc plus 1.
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
        /// Only "Recapito" is handled: rotZ becomes the angle from the area's barycentre to the
        /// target's getImpiantoPoint(0), converted to degrees. If the target or either point is
        /// missing, rotZ is left unchanged but true is still returned; any other name returns
        /// false.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Recapito"))
            {
                point3D bary = csiRappresentazioneArea.getBaricentro(loadCoords(0));

                ICsiElementoImpianto recapito = this.getRecapito();

                if (!object.Equals(recapito, null))
                {
                    point3D rec = recapito.getImpiantoPoint(0);
                    if (!object.Equals(bary, null) && !object.Equals(rec, null))
                        this.setRotZ(geometry.calcAngle(bary.x, bary.y, rec.x, rec.y) * 180 / Math.PI);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only Piano and Recapito get closed drop-down lists; any other property gets null.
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
                    return (new StandardValuesCollection(csiMassettoPendenza._ListofRecapiti));
                return null;
            }
        }

        #region Campi Publici

        [Description("Recapito di scarico")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        [Position(-1, 1, 0)]
        public string Recapito
        {
            get { 
                // When the list exists and the stored value is not in it, the first entry, "(non
                // assegnato)", is written back and returned. A name no longer among the listed
                // targets therefore reads as unassigned. Before the list is built, the raw stored
                // value is returned.
                string res = this.getVarS("Recapito");
                if ((!ReferenceEquals(_ListofRecapiti, null)) && (!ExtStrings.existsString(res, _ListofRecapiti)))
                {
                    this.setVar("Recapito", _ListofRecapiti[0]);
                    return _ListofRecapiti[0];
                }
                else
                   return res; 
            }
            set { setVar("Recapito", value); }
        }

        /// <summary>
        /// Thickness. init turns 0 into 0.10, and getVolume and getAltezzaEstrusione read it.
        /// </summary>
        [DisplayName("Spessore")]
        [Description("Spessore")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        public double spessore
        {
            set { setVar("spessore", value); }
            get { return getVarD("spessore"); }
        }

        [DisplayName("Pendenza")]
        [Description("Pendenza [%]")]
        [Category("C) Geometria")]
        public double pendenza
        {
            set { setVar("pendenza", value); }
            get { return getVarD("pendenza"); }
        }

        /// <summary>
        /// Stored area, written by setLocation through calc and read by getSuperficie, getVolume,
        /// the tooltip and getCheck.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Superficie")]
        [Description("Superficie")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.mq, uSdM.ftsq)]
        public double superficie
        {
            set { setVar("superficie", value); }
            get { return getVarD("superficie"); }
        }

        #endregion

    }
}
