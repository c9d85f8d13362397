/*
 * Models an opening placed in a wall object. It stores a link to the wall and a progression X
 * along it, and takes its width and height in metres from the assigned Tipologia's Forma3D. New
 * openings come from the static add, which fills defaults, link and position before registering
 * the object with the component. draw picks getShape2D or getShape3D by drawmode, and both resolve
 * the wall through Link and return null when no wall is found. The three steel-section properties
 * are shown in the grid and in the tooltip only when getExt() returns "apevani".
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiAperturaMuro : csiElement
    {
        /// <summary>
        /// Property-grid category shared by Profilato, Acciaio and numProfilati, the three
        /// properties that getHideProperties hides as a group.
        /// </summary>
        public const string catProfilati = "P) Profilati";

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        /// <param name="component">componente di riferimento</param>
        public csiAperturaMuro(csiComponent component) : base(component) { }
        /// <summary>
        /// Costruttore della classe
        /// </summary>
        /// <param name="component">componente di riferimento</param>
        /// <param name="index">indice dati nell'area di progetto</param>
        public csiAperturaMuro(csiComponent component, int index) : base(component, index) { }

        public csiAperturaMuro(csiComponent component, int index, bool bInit) : base(component, index) { }

        /// <summary>
        /// definisce valori di default del tipo di dati
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Values are copied from the object the component returns for this type, and Nome is
            // assigned afterwards, so the name from getNextName replaces whatever the copy set.
            this.copyFrom(component.getObject(this.csiType()));
            Nome = component.getNextName(this.csiType(), "");
        }
        /// <summary>
        /// Nome tipo di dati
        /// </summary>
        /// <returns>Nome tipo di dati</returns>
        public override string objectName() { return "AperturaMuro"; }
        /// <summary>
        /// Nome lista tipo di dati
        /// </summary>
        /// <returns>Nome lista tipo di dati</returns>
        public override string objectListName() { return "ApertureMuro"; }
        /// <summary>
        /// Tipo della classe di dati
        /// </summary>
        /// <returns>tipo della classe di dati</returns>
        public override int csiType() { return (int)csiNType.n_AperturaMuro; }
        

        public override string[] getHideProperties()
        {
            // Extends the base list: rotZ and Y are always hidden, while the three section
            // properties are hidden unless getExt() is exactly "apevani" (case-sensitive Equals).
            List<string> v = new List<string>(base.getHideProperties());
            v.AddRange(new string[] { "rotZ", "Y" });
            if (!getExt().Equals("apevani"))
                v.AddRange(new string[] { "Profilato", "Acciaio", "numProfilati" });
            return v.ToArray();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string sH = "";
            csiObject vP=getParent();
            csiObject vS=component.getDrawObject(mode.view);
            csiTipologia vT = getTipologia();
            // The Tipologia description is used as the first tooltip line, with a fallback to Nome
            // when no Tipologia is assigned.
            if (!Object.Equals(vT, null))
                sH = vT.Descrizione;
            else
                sH = Nome;
            // Z is appended only when positive, rounded to two decimals, e.g. 1.5 gives a line
            // "Z=1.5 m"; zero or negative heights add nothing.
            if (getZ(mode.drawmode) > 0) sH += "\r\nZ=" + getZ(mode.drawmode).ToString("0.##") + " m";


            // The section line is added only for the "apevani" extension, and only with a positive
            // count and non-empty names; e.g. 4, "P" and "A" give "4xP(A)".
            if (getExt().Equals("apevani"))
                if (this.numProfilati > 0 && !this.Profilato.Equals("") && !this.Acciaio.Equals(""))
                    sH += "\r\n" + this.numProfilati.ToString() + "x" + this.Profilato + "(" + this.Acciaio + ")";
                     
            return sH;
        }

        public override int getIcon(int mode) { return (int)csiNIcon.i_AperturaMuro; }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException if csiObj is not an opening. Posizione has only
            // a getter, so it is copied through setVar.
            csiAperturaMuro vN = (csiAperturaMuro)csiObj;
            setVar("Posizione", vN.Posizione);
        }

        public override string getGeometryType(string viewtype)
        {
            // Only the plan view ("pianta") treats the opening as linear geometry; other views get
            // an empty type.
            if (viewtype.Equals("pianta")) return "lineare";
            else return "";
        }
        public override double getGeometryWidth(string viewtype)
        {
            if (viewtype.Equals("pianta"))
            {
                // Plan width comes from the linked wall as Spessore divided by 100 minus 0.1, e.g.
                // Spessore 30 gives 0.2; with no wall, or outside plan view, it is 0.
                csiMuro vM = getMuro();
                if (vM != null)
                    return vM.Spessore / 100 - 0.1;
                else
                    return 0;
            }
            else return 0;
        }

        public override string find(object sender, string varname, string value)
        {
            // Matching is by prefix, so any property name starting with "Acciaio" or "Profilato"
            // opens the list editor. Steel is chosen from the component's base-type list filtered
            // on category 'Acciai.Carpenteria', and a cancelled selection returns an empty string.
            if (varname.StartsWith("Acciaio"))
            {
                csiTipo vT = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", (int)csiNType.n_Acciaio, "Categoria='Acciai.Carpenteria'", true);
                if (vT != null)
                    return vT.getVarS("Nome");
                else
                    return "";
            }
            else if (varname.StartsWith("Profilato"))
            {
                // Sections are picked from this object's own component, with a LIKE filter on
                // categories beginning 'Materiali.Profilati'.
                csiTipologia vT=(csiTipologia)csiActionCommand.SelectByListEditor(this.component, this, "Seleziona", (int)csiNType.n_Profilati, "Categoria LIKE 'Materiali.Profilati%'", true);
                if (vT!=null)
                    return vT.getVarS("Nome");
                else
                    return "";
            }
            else
                return base.find(sender, varname, value);
        }

        public static csiAperturaMuro add(csiComponent component, csiObject sender, string tipo, double X, double Z, string Tipologia)
        {
            // The object the component holds for this type at index 0 is reused as the new record:
            // a fresh data row is created and defaults are applied before any value is set. If the
            // component returns null, nothing is added and null is returned.
            csiAperturaMuro vO = (csiAperturaMuro)component.getObject((int)csiNType.n_AperturaMuro,0);
            if (vO != null)
            {
                vO.createDataRow();
                vO.setDefault();
                // The sender supplies both the Link later read by getMuro and the Posizione text.
                // It is cast to csiProduct, which throws if the sender is of another type.
                vO.setVar("Link", sender.getLink());
                vO.setVar("Posizione", ((csiProduct)sender).getLinkName());
                // Tipologia must not be null, since Equals is called on it; an empty string keeps
                // whatever Tipologia the defaults supplied.
                if (!Tipologia.Equals(""))
                    vO.setVar("Tipologia",Tipologia);
                // An empty or "(non assegnato)" style is replaced by the object name
                // "AperturaMuro".
                if (vO.Stile.Equals("") || vO.Stile.Equals("(non assegnato)")) vO.Stile = vO.objectName();
                vO.Tipo = tipo;
                vO.setVar("X", X);
                vO.setVar("Z", Z);
                // Registration happens only after Tipo, X and Z are set, so the component receives
                // a fully filled opening.
                component.addNewObject(vO);
            }
            return vO;
        }

        public csiMuro getMuro()
        {
            // Resolves the Link stored on this opening. The cast yields null when no object is
            // found and throws if the linked object is not a wall.
            return (csiMuro)csiObjectLink.getCsiObject(this.component, this.Link);
        }

        public double getLunghezza()
        {
            // Returns the width in metres from the Tipologia's Forma3D, or 0 when either is
            // missing, which also makes Superficie 0.
            csiTipologia vT = getTipologia();
            if (!Object.Equals(vT, null) && !Object.Equals(vT.Forma3D, null))
                return vT.Forma3D.getLarghezza(uSdM_L.m);
            else return 0;// default
        }

        public double getAltezza()
        {
            // Returns the height in metres, with the same fallback to 0 as getLunghezza.
            csiTipologia vT = getTipologia();
            if (!Object.Equals(vT, null) && !Object.Equals(vT.Forma3D, null))
                return vT.Forma3D.getAltezza(uSdM_L.m);
            else return 0;// default
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0 the list columns become name, typology, position and style;
            // any other command passes through unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Posizione;Stile";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // Guarantees a non-null dictionary even when the base returns none.
            if (Object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            
            // Every action is handled by the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            
            // The opening's X is read in drawmode 0 as the progression along the wall.
            double prog = getX(0);//progressiva lungo il muro
            csiMuro vM=(csiMuro)csiObjectLink.getCsiObject(this.component, this.Link);
            if (vM==null) return null;
            // Wall thickness divided by 100 sets the span of the jamb lines drawn across the wall.
            double Spessore = vM.Spessore / 100d;

            // vP is the wall point at that progression, and len is the opening width, 0.8 when no
            // Forma3D is assigned.
            point3D vP = csiRappresentazioneMultiLinea.getPointByProg(vM, prog, false);
            double len = 0.8;
            csiTipologia vT = getTipologia();
            if (vT != null && vT.Forma3D != null)
            {
                len = vT.Forma3D.getLarghezza(uSdM_L.m);
            }

            // The tangent's inclination is in degrees and is converted to radians. The end point
            // lies len along the tangent, e.g. with incl 90 and len 1 it is vP shifted by +1 in y.
            retta vRetta = csiRappresentazioneMultiLinea.getTangenteByProg(vM, prog, false);
            point3D vV=new point3D(vP.x + len * Math.Cos(vRetta.incl / 180 * Math.PI), vP.y + len * Math.Sin(vRetta.incl / 180 * Math.PI), vP.z);

            // Both ends are saved as coordinate set 0 before the multiline representation builds
            // the base shape for this object.
            coords = new point3D[] { vP, vV};
            saveCoords(0, coords);
            csiShape2D vS = csiRappresentazioneMultiLinea.getShape2D(this, mode, rif);
            // The auxiliary reference is rotated to the tangent, so the two lines below sit in a
            // frame where x runs along the wall. One is at x=0 and one at x=len, each spanning
            // half the thickness on either side, marking the two jambs.
            vS.setAuxiliaryRif(0, 0, vRetta.incl / 180 * Math.PI);
            vS.addLine(0, -Spessore / 2, 0, Spessore / 2, PenStyle.solid, "", "");
            vS.addLine(len, -Spessore / 2, len, Spessore / 2, PenStyle.solid, "", "");
            return vS;
        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // Rotation is held in degrees; rotZrd is its radian form, used only for the footprint.
            double rotZ = getRotZ();
            double rotZrd = (rotZ / 180) * Math.PI;
            csiMuro vM = getMuro();
            if (vM == null) return null;
            double len = 0.8;
            double height = 2.1;
            // The default size is 0.8 by 2.1 with a fixed 0.1 depth; Forma3D replaces the width
            // and height when present.
            double profonditaSanti = 0.1;
            csiTipologia vT = getTipologia();
            if (vT != null && vT.Forma3D != null)
            {
                len = vT.Forma3D.getLarghezza(uSdM_L.m);
                height = vT.Forma3D.getAltezza(uSdM_L.m);
            }
            // The footprint mixes width and depth by the rotation: at rotZ 0 it is len by 0.1, and
            // at rotZ 90 it is 0.1 by len.
            double ax = (len * Math.Cos(rotZrd)) + (profonditaSanti * Math.Sin(rotZrd));
            double ay =  (profonditaSanti * Math.Cos(rotZrd)) + (len * Math.Sin(rotZrd));
            
            csiShape3D s = new csiShape3D();
            s.color = csiColor.blue;
            s.makeBoxXY(ax, ay, height);
            // The box is rotated by rotZ only when the rotation is non-zero.
            if (rotZ != 0)
                s.rotateZ(rotZ);
            point3D[] vCP = vM.loadCoords(mode.drawmode);
            // When the wall has at least two stored points, the reference becomes its first point
            // shifted by the wall thickness divided by 100 in negative y, replacing the rif passed
            // in. The box is then moved by that reference plus the opening's own X, Y and Z, and
            // it is left untranslated if no reference exists.
            if (vCP != null && vCP.Length >= 2)
                rif = new csiRifInfo(vCP[0].x, vCP[0].y - vM.Spessore / 100, vCP[0].z, 1d, 0d);
            if (rif != null)
                s.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));

            s.setTooltip(getTooltip(mode));
            s.setLink(csiType(), ID);
            return s;
        }
        public override void draw(csiDrawMode mode)
        {
            csiObject vS=component.getDrawObject(mode.view);
            // The layer is added and made current before drawing, and the previous layer name
            // returned by changeLayer is restored at the end.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string curLayer = mode.view.changeLayer(getLayerName(mode));
            // No reference is passed in; in 3D, getShape3D derives one from the wall coordinates.
            csiRifInfo r = null;
            // Drawmode 0 draws the 2D plan shape and drawmode 1 the solid. Other modes draw
            // nothing, and a null shape (no linked wall) is skipped.
            if (mode.drawmode == 0)
            {
                csiShape2D shape = getShape2D(mode, r);
                if (shape != null)
                    shape.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)
            {
                csiShape3D shape = getShape3D(mode, r);
                if (shape != null)
                    shape.drawSolid(mode.cadView());
            }

            mode.view.changeLayer(curLayer);
        }

        /// <summary>
        /// Defaults to the first entry of Edifici._ListofTipoAperturaVerticale, and the nested
        /// converter limits the choices to that list.
        /// </summary>
        [Description("Tipo"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Tipo { get { return getCheckString("Tipo", Edifici._ListofTipoAperturaVerticale[0]); } set { setVar("Tipo", value); } }
        
        [Description("Posizione"), Category("B) Posizione")]
        public string Posizione { get { return getVarS("Posizione"); } }

        /// <summary>
        /// Computed on every read as width times height in metres, e.g. 0.9 by 2.1 gives 1.89. The
        /// product is passed through setVarD, whose result is returned.
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq), Description("Superficie"), Category("D) Calcolo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie { get { return setVarD("Superficie", getLunghezza() * getAltezza()); } }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), DisplayName("Profilato"), Description("Tipologia del profilato"), Category(csiAperturaMuro.catProfilati)]
        public string Profilato { get { return getVarS("Profilato"); } set { setVar("Profilato", value); } }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), DisplayName("Acciaio"), Description("Tipologia del profilato"), Category(csiAperturaMuro.catProfilati)]
        public string Acciaio { get { return getVarS("Acciaio"); } set { setVar("Acciaio", value); } }

        [DisplayName("Numero di profilati"), Description("Numero di profilati totali nell'apertura: 2,4,6"), Category(csiAperturaMuro.catProfilati)]
        public int numProfilati { get { return getVarI("numProfilati"); } set { setVarI("numProfilati", value); } }
        
        /// <summary>
        /// Static, so the value is shared by every opening and a change applies to all instances.
        /// </summary>
        public static double stepH = 20;
        /// <summary>
        /// larghezza step verticale della finestra
        /// </summary>
        public static double stepV = 20;
        public static double hDav = 100;

        /// <summary>
        /// Supplies an exclusive drop-down: the Tipo property gets the
        /// Edifici._ListofTipoAperturaVerticale entries, and any other property gets null.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(Edifici._ListofTipoAperturaVerticale);
                else
                    return null;
            }
        }
        
    }
}
