/*
 * Models an opening placed along a wall. add builds one from a template object, links it to a wall
 * and records its offset X and height Z. The drawing methods then resolve that wall through Link
 * to place the opening. getShape2D walks the wall's polyline to progressive X and stores the
 * opening's two end points. getShape3D builds a box sized from the tipologia's Forma3D and moves
 * it to the wall's first point. Width and height fall back to 0.8 m and 2.1 m when no Forma3D
 * exists, and the steel-profile properties show only for the apevani extension.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Linq;
namespace selbeZa
{
    public class csiAperturaMuro : csiElement
    {
        /// <summary>
        /// Category label shared by the Profilato, Acciaio and numProfilati properties, so the
        /// property grid groups them together.
        /// </summary>
        public const string catProfilati = "P) Profilati";
        public csiAperturaMuro(csiComponent component) : base(component) { }
        public static double stepH = 20;
        public static double stepV = 20;
        public static double hDav = 100;

        public csiAperturaMuro(csiComponent component, int index) : base(component, index) { }
        public csiAperturaMuro(csiComponent component, int index, Boolean bInit) : base(component, index) { }

        // COLLEGAMENTI
        public override void setDefault()
        {
            // Base defaults are applied first, then values are copied from the component's stored
            // object of this type, and the name from getNextName is assigned last, so the
            // generated name is the one that stays.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(this.csiType(), "");

        }
        //** PROGRAMMA **
        public override string objectName()
        {
            return ("AperturaMuro");
        }
        public override string objectListName()
        {
            return ("ApertureMuro");
        }
        public override int csiType()
        {
            return 639;
        }
        public override string[] getHideProperties()
        {
            // rotZ and Y are always hidden, and add sets only X and Z. The three profile fields
            // are hidden unless getExt() returns "apevani".
            List<string> ls = new List<string>(base.getHideProperties());
            ls.AddRange(new string[] { "rotZ", "Y" });
            if (!(getExt().Equals("apevani")))
            {
                ls.AddRange(new string[] { "Profilato", "Acciaio", "numProfilati" });
            }
            return (ls.ToArray<string>());
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string res = "";
            this.getParent();
            csiObject g = component.getDrawObject(mode.view);
            csiTipologia t = this.getTipologia();
            // Label text is the tipologia's Descrizione if one is set, otherwise the object's
            // Nome.
            if (!Object.Equals(t, null))
            {
                res = t.Descrizione;
            }
            else res = this.Nome;
            // The height line is added only for Z above zero, with at most two decimals; Z 1.2
            // adds a line "Z=1.2 m".
            if (this.getZ(mode.drawmode) > 0)
            {
                res = res + "\r\nZ=" + this.getZ(mode.drawmode).ToString("0.##")+" m";
            }
            // The profile line needs the apevani extension, a positive count and both names
            // non-empty; 2 profiles named P in steel A read "2xP(A)".
            if (getExt().Equals("apevani") && this.numProfilati > 0 && !this.Profilato.Equals("") && !this.Acciaio.Equals(""))
            {
                res = res + "\r\n" + numProfilati.ToString() + "x" + this.Profilato + "(" + this.Acciaio + ")";
            }
            return (res);
        }
        public override int getIcon(int mode)
        {
            return (1199);
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException unless csiObj is a csiAperturaMuro. Posizione
            // has no setter, so it is copied through setVar.
            csiAperturaMuro obj = (csiAperturaMuro)csiObj;
            this.setVar("Posizione", obj.Posizione);
        }
        // GRAFICO
        //** gestione geometria **
        public override string getGeometryType(string viewtype)
        {
            // In plan the opening is a linear element; every other view gets an empty geometry
            // type.
            if (viewtype.Equals("pianta")) return "lineare";
            return "";
        }
        public override double getGeometryWidth(string viewtype)
        {
            if (viewtype.Equals("pianta"))
            {
                csiMuro m = this.getMuro();
                if (m != null)
                {
                    // Width in plan is the wall thickness divided by 100, less 0.1: a Spessore of
                    // 30 gives 0.2. Without a linked wall, or in other views, the width is 0.
                    return (m.Spessore / 100 - 0.1);
                }
                return 0;
            }
            return 0;
        }


        //** METODI OBJECT EDITOR **
        public override string find(object sender, string varname, string value)
        {

            // StartsWith means any property name beginning with Acciaio or Profilato takes these
            // branches. Each opens a list editor filtered by category and returns the chosen
            // item's Nome, or an empty string when nothing is chosen.
            if (varname.StartsWith("Acciaio"))
            {
                csiTipo r = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona",
                   262, "Categoria='Acciai.Carpenteria'", true);
                if (r != null)
                {
                    return (r.getVarS("Nome"));
                }
                return "";
            }
            if (varname.StartsWith("Profilato"))
            {
                csiTipologia r = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona",
                    208, "Categoria LIKE 'Materiali.Profilati%'", true);
                if (r != null)
                {
                    return (r.getVarS("Nome"));
                }
                return "";
            }
            return (base.find(sender, varname, value));
        }

        /// <summary>
        /// Creates an opening from the component's type-639 object at index 0 and returns it, or
        /// null if that object does not exist. sender must be a csiProduct, because its link name
        /// becomes Posizione; its link becomes Link, which getMuro and the drawing methods later
        /// resolve.
        /// </summary>
        public static csiAperturaMuro add(csiComponent component, csiObject sender, String tipo, Double X, Double Z, string Tipologia)
        {
            csiAperturaMuro res = (csiAperturaMuro)component.getObject(639, 0);
            if (!Object.Equals(res, null))
            {
                // A new data row is made before any setVar call; setDefault then fills it with the
                // template values and a new name.
                res.createDataRow();
                res.setDefault();
                res.setVar("Link", sender.getLink());
                res.setVar("Posizione", ((csiProduct)sender).getLinkName());
                // Tipologia is set only when a non-empty name is passed; otherwise the value from
                // setDefault stays.
                if (!Tipologia.Equals("")) res.setVar("Tipologia", Tipologia);
                // An empty Stile or the "(non assegnato)" placeholder is replaced by objectName(),
                // that is "AperturaMuro".
                if (res.Stile.Equals("") || res.Stile.Equals("(non assegnato)")) res.Stile = res.objectName();
                res.Tipo = tipo;
                res.setVar("X", X);
                res.setVar("Z", Z);
                // The object is registered with the component only after all fields are set.
                component.addNewObject(res);
            }
            return (res);
        }

        public csiMuro getMuro()
        {
            // Resolves Link to an object and returns null when nothing is linked. A linked object
            // that is not a csiMuro makes the cast throw.
            csiObject ca = csiObjectLink.getCsiObject(component, this.Link);
            if (Object.Equals(ca, null)) return (null);
            csiMuro m = (csiMuro)ca;
            return (m);
        }
        public Double getLunghezza()
        {
            // Width in metres from the tipologia's Forma3D. It is 0 without a tipologia or
            // Forma3D, which also makes Superficie 0.
            csiTipologia c = this.getTipologia();
            if (c != null && !Object.Equals(c.Forma3D, null))
            {
                return (c.Forma3D.getLarghezza(uSdM_L.m));
            }
            return 0;
        }
        public Double getAltezza()
        {
            // Height in metres, with the same 0 fallback as getLunghezza.
            csiTipologia c = this.getTipologia();
            if (c != null && !Object.Equals(c.Forma3D, null))
            {
                return (c.Forma3D.getAltezza(uSdM_L.m));
            }
            return 0;
        }

        // CMD
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For cmd 1 in mode 0 the shown columns become Nome, Tipologia, Posizione and Stile;
            // other commands pass through unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Tipologia;Posizione;Stile";
            }
            return ac;
        }
        // Show*
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Callers always get a non-null dictionary, even when the base returns null; no
            // commands of its own are added.
            Dictionary<string, csiActionCommand> mnds = base.getCommands();
            if (Object.Equals(mnds, null))
            {
                mnds = new Dictionary<string, csiActionCommand>();
            }
            return mnds;
        }
        // Esecuzione
        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string s = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        // Grafica
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // trovo il muro
            double x = getX(0);
            // The wall is resolved through Link directly; without one no 2D shape is returned. S
            // is Spessore divided by 100, the depth spanned by the two jamb lines.
            csiMuro m = (csiMuro)csiObjectLink.getCsiObject(component, Link);
            if (Object.Equals(m, null)) return null;
            Double S = m.Spessore / 100.0;
            // progressiva
            point3D p = csiRappresentazioneMultiLinea.getPointByProg(m, x, false);
            // The opening length defaults to 0.8 m and is replaced by the Forma3D width when the
            // tipologia has one.
            Double L = 0.8;
            csiTipologia t = this.getTipologia();
            if (t != null && !Object.Equals(t.Forma3D,null))
            {
                L=t.Forma3D.getLarghezza(uSdM_L.m);
            }
            retta r = csiRappresentazioneMultiLinea.getTangenteByProg(m, x, false);
            // The second end point lies L along the tangent: with incl 90 and L 0.8 it sits 0.8
            // above p in y, at p.x, since cos 90° is almost 0.
            point3D p2 = new point3D(p.x + L * Math.Cos(r.incl / 180 * Math.PI), p.y + L * Math.Sin(r.incl / 180 * Math.PI), p.z);
            this.coords = new point3D[] { p, p2 };
            // The two end points are stored as coordinate set 0 before the shape is built from
            // this object.
            saveCoords(0, coords);

            csiShape2D r2d = csiRappresentazioneMultiLinea.getShape2D(this, mode, rif);
            // The two lines below are drawn at local x 0 and L, each spanning -S/2 to S/2, after
            // an auxiliary reference is set with the tangent angle converted to radians.
            r2d.setAuxiliaryRif(0, 0, r.incl / 180 * Math.PI);
            r2d.addLine(0, -S / 2, 0, S / 2, PenStyle.solid, "", "");
            r2d.addLine(L, -S / 2, L, S / 2, PenStyle.solid, "", "");
            return (r2d);
        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // getRotZ is in degrees; ar is the same angle in radians for the box size terms.
            double a = this.getRotZ();
            double ar = a * Math.PI / 180;
            csiMuro m = this.getMuro();
            if (m == null) return null;
            // Defaults are 0.8 m wide, 2.1 m high and 0.1 m deep. Width and height come from
            // Forma3D when present; the depth stays 0.1.
            double L = 0.8;
            double H = 2.1;
            double SP = 0.1;
            csiTipologia t = this.getTipologia();
            if (t != null && !Object.Equals(t.Forma3D, null))
            {
                L = t.Forma3D.getLarghezza(uSdM_L.m);
                H = t.Forma3D.getAltezza(uSdM_L.m);
            }
            // The box footprint mixes length and depth by the rotation: at 0° X = L and Y = 0.1,
            // at 90° X = 0.1 and Y = L.
            Double X = L * Math.Cos(ar) + SP * Math.Sin(ar);
            Double Y = SP * Math.Cos(ar) + L * Math.Sin(ar);
            csiShape3D r = new csiShape3D();
            r.color = csiColor.blue;
            r.makeBoxXY(X, Y, H);
            // The box is rotated only for a non-zero angle.
            if (a!=0) r.rotateZ(a);
            point3D[] pp = m.loadCoords(mode.drawmode);
            // With at least two wall coordinates, the reference becomes the wall's first point
            // shifted by -Spessore/100 in y, replacing the rif passed in.
            if (pp != null && pp.Length >= 2)
            {
                rif = new csiRifInfo(pp[0].x, pp[0].y - m.Spessore / 100, pp[0].z, 1, 0);
            }
            // Without a reference the box is not translated and stays at the origin. draw passes
            // null, so this happens when the wall has fewer than two points.
            if (!Object.Equals(rif, null))
            {
                r.translate(rif.x + this.getX(mode.drawmode), rif.y + this.getY(mode.drawmode), rif.z + this.getZ(mode.drawmode));
            }
            r.setTooltip(this.getTooltip(mode));
            // Links the solid to this object's type and ID.
            r.setLink(this.csiType(), this.ID);
            return (r);
        }
        public override void draw(csiDrawMode mode)
        {
            component.getDrawObject(mode.view);
            // The layer is created and made current; the previous layer is restored at the end so
            // later drawing is unaffected.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string last = mode.view.changeLayer(getLayerName(mode));
            csiRifInfo r = null;
            // drawmode 0 draws the plan shape and 1 draws the solid; any other mode draws nothing.
            // A null shape, as with no linked wall, is skipped.
            if (mode.drawmode==0)
            {
                csiShape2D r2d = getShape2D(mode, r);
                if (!Object.Equals(r2d, null)) r2d.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)
            {
                csiShape3D r3d = getShape3D(mode,r);
                if (!Object.Equals(r3d, null)) r3d.drawSolid(mode.cadView());
            }
            mode.view.changeLayer(last);
        }


        // Funzioni Gestione Property
        [System.ComponentModel.Description("Tipo")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(csiAperturaMuro.objStringConverter))]
        public string Tipo
        {
            get
            {
                // When unset, Tipo defaults to the first entry of
                // Edifici._ListofTipoAperturaVerticale, the same list objStringConverter offers.
                return getCheckString("Tipo", Edifici._ListofTipoAperturaVerticale[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }
        [System.ComponentModel.Description("Posizione")]
        [System.ComponentModel.Category("B) Posizione")]
        public string Posizione
        {
            get
            {
                // Read-only here; add and copyFrom write it through setVar.
                return getVarS("Posizione");
            }
        }
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.Description("Superficie")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Superficie
        {
            get
            {
                // Computed on each read as length times height and written back via setVarD: 0.8 ×
                // 2.1 gives 1.68. It is 0 without a Forma3D.
                return setVarD("Superficie", this.getLunghezza() * this.getAltezza());
            }
        }
        /// <summary>
        /// Gives Tipo an exclusive drop-down, so only listed values are offered; any other property
        /// gets no list.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override Boolean GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection((System.Collections.ICollection)Edifici._ListofTipoAperturaVerticale);
                return null;
            }
        }
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Profilato")]
        [System.ComponentModel.Description("Tipologia del profilato")]
        [System.ComponentModel.Category(catProfilati)]
        public string Profilato
        {
            get
            {
                return (this.getVarS("Profilato"));
            }
            set
            {
                this.setVar("Profilato", value);
            }
        }
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Acciaio")]
        [System.ComponentModel.Description("Tipologia del profilato")]
        [System.ComponentModel.Category(catProfilati)]
        public string Acciaio
        {
            get
            {
                return (this.getVarS("Acciaio"));
            }
            set
            {
                this.setVar("Acciaio", value);
            }
        }
        [System.ComponentModel.DisplayName("Numero di profilati")]
        [System.ComponentModel.Description("Numero di profilati totali nell'apertura: 2,4,6")]
        [System.ComponentModel.Category(catProfilati)]
        public int numProfilati
        {
            get
            {
                // Stored as an integer; the tooltip shows the profile line only when it is above
                // 0.
                return (getVarI("numProfilati"));
            }
            set
            {
                setVarI("numProfilati", value);
            }
        }

    }
}
