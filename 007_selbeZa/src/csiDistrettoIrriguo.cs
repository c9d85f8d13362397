/*
 * Models an irrigation district, object type 666, as an areal annotation drawn in plan and map
 * views. Its outline, area, perimeter, drawing and vertex moves are delegated to the shared area
 * representation helper, and georeferencing is delegated to the georeferencing helper. init caches
 * the component's territory, and both getRif overloads depend on that cached value. New instances
 * take defaults through setDefault. That method copies the component's template object for this
 * type, then gives the instance a generated name with prefix "D" and the "DistrettoIrriguo" style.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDistrettoIrriguo : csiAnnotation, ICsiPolyline
    {
        /// <summary>
        /// Set only by init, so it stays null on instances built with the single-argument
        /// constructor or with bInit false. Calling getRif on such an instance throws
        /// NullReferenceException.
        /// </summary>
        private csiTerritorio territorio;

        #region CONSTANT
        #endregion

        #region ENUM
        #endregion

        #region STATIC
        /// <summary>
        /// These three static members are not read or written anywhere in this class.
        /// </summary>
        public static string[] _ListofRecapiti = null;
        public static string[] _ListofProfiloConsumi = null;

        public static bool bUpdateAut = true;
        #endregion

        #region METODI COSTRUTTORI
        /// <summary>
        /// Does not call init, so the territory field stays unset until init is called separately.
        /// </summary>
        public csiDistrettoIrriguo(csiComponent component) : base(component, 0)
        {

        }
        public csiDistrettoIrriguo(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDistrettoIrriguo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        #endregion

        #region OVERRIDE assemblies

        /// <summary>
        /// The order matters. Base defaults come first, then the component's template object for
        /// type 666 overwrites them through copyFrom. After that the generated name and the fixed
        /// style are applied, so the template cannot override them.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "D");

            this.Stile = "DistrettoIrriguo";
        }

        public override void init()
        {
            base.init();
            // Casts whatever the component reports as its territory, so a component whose
            // territory is not a csiTerritorio makes init throw InvalidCastException.
            territorio = (csiTerritorio)component.getTerritorio();
        }

        public override string objectName()
        {
            return "DistrettoIrriguo";
        }

        public override string objectListName()
        {
            return "DistrettiIrrigui";
        }

        public override int csiType()
        {
            return 666;
        }

        public override int csiParent()
        {
            return 113;
        }

        /// <summary>
        /// Parent relation pairs "$ID" with "1" for parent type 113, the same pair used by the
        /// irrigation sector class.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new[] { "$ID", "1" };
        }
        public override int getIcon(int mode)
        {
            return 1206;
        }

        /// <summary>
        /// Reference information comes from the cached territory's child reference, so districts
        /// share the territory's reference frame.
        /// </summary>
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Only "pianta" and "mappa" yield "areale". Every other view gets an empty string, so the
        /// district has no geometry there.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta") || viewtype.Equals("mappa"))
                return "areale";
            else
                return "";
        }

        public override bool HasEtichette()
        {
            return true;
        }

        /// <summary>
        /// Draw mode 0 offers one creation option, building the district from polylines. Every
        /// other mode returns null, not an empty array.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            if (drawmode == 0)
                return new[] { "Crea da polilinee" };
            else
                return null;
        }

        /// <summary>
        /// Keeps everything the base class hides and adds ten more names, including the coordinate,
        /// level and rotation fields that an area outline does not use.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lstHide = new List<string>(base.getHideProperties());
            lstHide.AddRange(new[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "X", "Y", "Z", "Piano", "rotZ" });
            return lstHide.ToArray();
        }
        
		public override string getTooltip(csiDrawMode drawmode)
		{
			// getSuperficie returns square metres, so dividing by 10000 gives hectares. For
			// example, 25000 m² becomes 2.5, and the format "0.##" prints at most two decimals
			// with no trailing zeros, giving "Nome (S=2.5 ha)".
			double SUP = this.getSuperficie() / 10000.0; // in ha
            string Label = Nome + " (S=" + SUP.ToString("0.##") + " ha)"; 
            return Label; 
        }

        public override void copyFrom(csiObject csiObj)
        {
            // Only the base copy has any effect, because no district-specific field is copied from
            // the cast object.
            base.copyFrom(csiObj);
            var o = (csiDistrettoIrriguo)csiObj;
        }

        #endregion

        #region EVENTI

        public override double calc(object sender, string varname, double value)
        {
            return value;
        }
        /// <summary>
        /// Both conditions must hold: the application's GIS flag for this object's extension, and
        /// the georeferencing helper's approval for the component.
        /// </summary>
        public override bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }

        /// <summary>
        /// Passes this object's current coords to the helper, which updates the object from the GIS
        /// side. updateObjByCAD below is the reverse direction.
        /// </summary>
        public override void updateObjByGIS()
        {
            csiGeoreferenziazione.updateObjByGIS(component, this, coords);
        }
        public override void updateObjByCAD()
        {
            csiGeoreferenziazione.updateObjByCAD(component, this, coords);
        }

        #endregion

        #region PROPRIETA'

        #endregion

        #region PRIVATI

        /// <summary>
        /// A string converter that declares an exclusive standard-value list but supplies none of
        /// its own.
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
                return null;
            }


        }
        #endregion

        #region SLOTS
        #endregion

        #region DISEGNO
        /// <summary>
        /// Always builds an area (final argument false). The request and index parameters are not
        /// forwarded to the helper.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazioneArea.newGraphObject(this, req);
        }

        /// <summary>
        /// restituisce il valore della superficie in
        /// m2 (visualizzato anche in unità di misura dell'utente)
        /// </summary>
        public override double getSuperficie()
        {
            // Computes area in square metres from the coordinate set loaded with index 0. The 0.01
            // argument is passed through to the area helper unchanged.
            return csiRappresentazioneArea.getSuperficie(this.loadCoords(0), 0.01);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }
        public override void draw(csiDrawMode mode)
        {
            csiRappresentazioneArea.draw(this, mode, false);
        }

        #endregion

        #region OPZIONI

        [Category("A) Generale")]
        [Description("Descrizione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [SdMAttribute(uSdM.ha, uSdM.ha)]
        [Category("C) Geometria")]
        [Position(0, 1)]
        [Description("Superficie")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            // Recomputes the area from coordinates on every read and converts it to hectares. The
            // value goes through setVarD under "Superficie", and whatever setVarD returns becomes
            // the property value.
            get { return this.setVarD("Superficie", csiRappresentazioneArea.getSuperficie(this.loadCoords(0), 0.01) / 10000.0); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Category("C) Geometria")]
        [Position(0, 1)]
        [Description("Perimetro")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Perimetro
        {
            // Recomputes the perimeter from the index-0 coordinate set on every read, in the same
            // setVarD pattern as Superficie.
            get { return this.setVarD("Perimetro", csiRappresentazioneArea.getPerimetro(this.loadCoords(0))); }
        }

        #endregion

        #region Agenti Intelligenti

        /// <summary>
        /// Never returns null: a null base result is replaced by an empty dictionary, so callers
        /// can enumerate or look up without a null check.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            var res = base.getCommands();
            if (res == null)
                res = new Dictionary<string, csiActionCommand>();

            return res;
        }

        /// <summary>
        /// Action dispatch is left entirely to the base implementation.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 gets its list columns overridden, to name, description and
            // area. All other commands come back unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Descrizione;Superficie";
            return ac;
        }
        #endregion

        #region Grafica

        /// <summary>
        /// Vertex editing that is supported here is delegated to the area helper, which keeps the
        /// outline closed and consistent.
        /// </summary>
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }
        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            csiRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
        }

        public void removeVertex(int index)
        {
            throw new NotImplementedException();
        }

        public point3D getVertex(int index)
        {
            throw new NotImplementedException();
        }

        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            throw new NotImplementedException();
        }

        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotImplementedException();
        }

        public void invertVertex()
        {
            throw new NotImplementedException();
        }

        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotImplementedException();
        }

        
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            throw new NotImplementedException();
        }

        public double getLunghezza(bool b3D)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
