/*
 * Holds the terrain-model settings: processing type (interpolation, or TIN when the "DTM" flag
 * check passes), point source, triangle layer, elevation range and contour display options. Values
 * live in the object's variable store through getVar/setVar. The setters of Tipo, layerTriangoli
 * and VisualizzaCdL call onDTM at once. onDTM attaches this object to the territory, refreshes the
 * static point list and, for TIN, builds the "TerraIn" surface. The "Aggiorna" command runs onDTM
 * and then recomputes Zmin and Zmax from the Z variables of type 523 objects. Other methods draw
 * or erase prefixed triangulation and contour layers, or build a boundary polygon from points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    public class csiDTM : csiObject
    {
        #region Categories

        /// <summary>
        /// The letter prefixes order the categories in the property grid, which sorts categories by
        /// name.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catInterpolazione = "B) Interpolazione";
        private const string catTIN = "C) TIN";
        private const string catGRID = "D) GRID";
        private const string catRiepilogo = "R) Riepilogo";
        private const string catVisualizzazioneCdL = "V) Visualizzazione Curve di livello";
        private const string catVisualizzazione3D = "W) Visualizzazione 3D";
        #endregion


        /// <summary>
        /// This constructor skips init, so the type and layer lists and the PassoCdL and ScaleZ
        /// defaults are not set up.
        /// </summary>
        public csiDTM(csiComponent component) : base(component, 0) { }
        public csiDTM(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDTM(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // The static type list is replaced on each init and affects every DTM instance. The
            // TIN choice is offered only when the "DTM" flag check passes.
            if (!csiActionCommand.CheckFlag(component, this, "DTM", false))
                _ListofTipo = new string[] { "Interpolazione" };
            else
                _ListofTipo = new string[] { "Interpolazione", "TIN" };
            // A zero step or scale factor is treated as unset and replaced by 1.
            if (PassoCdL == 0)
                setVar("PassoCdL", 1);
            if (ScaleZ == 0)
                setVar("ScaleZ", 1);
            // Layer names are taken from the active view only if it is a CAD view; otherwise the
            // existing static list is kept, initially just "(non assegnato)".
            if (csiTaskManager.activeView is IEdsCADView)
                _ListofLayers = (csiTaskManager.activeView as IEdsCADView).getLayers();
        }


        public override string objectName()
        {
            return "DTM";
        }
        public override string objectListName()
        {
            return "DTM";
        }
        /// <summary>
        /// Same value that csiType returns, available where a constant is needed.
        /// </summary>
        public const int csiClass = 256;
        public override int csiType()
        {
            return 256;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override int getIcon(int mode)
        {
            return (int)csiIcons.DTM;
        }
        public override bool isSingle() { return true; }
        public override string[] getHideProperties()
        {
            List<string> LSTProp = new List<string>();
            // Properties of the mode not in use are hidden. Interpolation hides the TIN count,
            // raster and contour display settings; TIN hides the user contour count and raster.
            // The triangle layer is hidden when points come from the survey.
            if (Tipo.Equals("Interpolazione"))
                LSTProp.AddRange(new string[] { "CdlTIN", "Triangolazione", "Raster", "VisualizzaCdL", "ZminCdL", "ZmaxCdL", "PassoCdL" });
            else if (Tipo.Equals("TIN"))
            {
                LSTProp.AddRange(new string[] { "Cdl", "Raster" });
            }
            if (SorgentePunti.Equals("Da rilievo")) LSTProp.Add("layerTriangoli");
            return LSTProp.ToArray();
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> L = new Dictionary<string, csiActionCommand>();

            // The list is empty unless the "DTM" flag check passes, in which case it holds only
            // "Aggiorna", numbered 1.
            if (csiActionCommand.CheckFlag(component, this, "DTM", false))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = L.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Aggiorna";
                ac.icon = (int)csiIcons.AGGIORNATE;
                ac.bDataTreeView = false;
                ac.bDataEditView = true;
                L.Add(ac.title, ac);
            }

            return L;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to its key through the dictionary built by
            // getCommands. Contorno and Aggiorna match by substring, the others by equality.
            string c = component.getCommandKey(getCommands(), action);
            if (c.Equals("Triangola"))
            {
                triangola();
                return true;
            }
            else if (c.Contains("Contorno"))
            {
                generateContorno();
                return true;
            }
            else if (c.Contains("Aggiorna"))
            {
                // Reconfigures the territory first, then recomputes the Z range and refreshes the
                // sender's view.
                onDTM();
                update(sender);
                return true;
            }
            else if (c.Equals("Elimina triangolazione"))
            {
                elimina_triangolazione();
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Widens the stored range to include one point and never narrows it; a full recompute
        /// needs update(object).
        /// </summary>
        public void update(point3D pt)
        {
            if (pt.z > Zmax) setVar("Zmax", pt.z);
            if (pt.z < Zmin) setVar("Zmin", pt.z);
        }
        public void update(object sender)
        {
            // Resetting to 0 means an empty set leaves Zmin and Zmax at 0. Seeding from the first
            // point keeps the range from being pinned to 0: Z values 120, 135, 110 give Zmin 110
            // and Zmax 135.
            setVar("Zmin", 0);
            setVar("Zmax", 0);
            var opunti = component.getObjects(523);
            if (opunti != null && opunti.Length > 0)
            {
                setVar("Zmin", opunti[0].getVarD("Z"));
                setVar("Zmax", opunti[0].getVarD("Z"));
                foreach (var pt in opunti)
                {
                    double z = pt.getVarD("Z");
                    if (z > Zmax) setVar("Zmax", z);
                    if (z < Zmin) setVar("Zmin", z);
                }
            }
            // The sender is refreshed only when its type implements an interface named IEdsView.
            if (sender.GetType().GetInterface("IEdsView") != null) (sender as IEdsView).RefreshView();
        }
        /// <summary>
        /// Converts each object's X, Y and Z variables into a point, keeping the order. Null input
        /// returns null; an empty array returns an empty array.
        /// </summary>
        public point3D[] getPunti(csiObject[] opunti)
        {
            if (opunti != null)
            {
                point3D[] pt = new point3D[opunti.Length];
                for (int i = 1; i <= opunti.Length; i++)
                    pt[i - 1] = new point3D(opunti[i - 1].getVarD("X"), opunti[i - 1].getVarD("Y"), opunti[i-1].getVarD("Z"));
                return pt;
            }
            return null;
        }

        public void onDTM()
        {
            // Two paths. With a draw mode for the territory, the old 2D triangulation is erased
            // and, for TIN, redrawn. Without one, only the points and the surface are updated. In
            // both, interpolation mode reloads points from the triangle layer unless they come
            // from the survey.
            var territorio = (csiTerritorio)component.getTerritorio();
            csiDrawMode dm = component.getCsiDrawMode(territorio.csiType(), territorio.ID);
            if (territorio != null && dm != null)
            {
                territorio.dtm = this;
                territorio.eliminaTriangolazione2D(dm);
                if (Tipo.Equals("TIN"))
                {
                    territorio.drawTriangolazione2D(dm);
                    // Otherwise the points are read from the chosen layer of the CAD view,
                    // replacing the shared list.
                    if (SorgentePunti.Equals("Da rilievo"))
                    {
                        // Survey points are generated only when the shared list is empty; an
                        // existing list is reused as is.
                        if (csiTerritorio.points.Count == 0) territorio.createPoints();
                    }
                    else
                        csiTerritorio.points = csiTerritorio.cadView.getPointsOnLayer(layerTriangoli, true);
                    // The "TerraIn" surface is built from whatever the shared list holds at this
                    // point.
                    csiActionCommand.createSurface(component, this, "TerraIn", csiTerritorio.points.ToArray());
                }
                else
                {
                    if (!SorgentePunti.Equals("Da rilievo") && layerTriangoli != "" && csiTerritorio.cadView != null)
                        csiTerritorio.points = csiTerritorio.cadView.getPointsOnLayer(layerTriangoli, true);
                }
            }
            else if (territorio != null)
            {
                territorio.dtm = this;
                // Without a draw mode, TIN builds a surface only for survey points; layer sources
                // are not read on this path.
                if (Tipo.Equals("TIN"))
                {
                    if (SorgentePunti.Equals("Da rilievo"))
                    {
                        if (csiTerritorio.points.Count == 0) territorio.createPoints();
                        csiActionCommand.createSurface(component, this, "TerraIn", csiTerritorio.points.ToArray());
                    }
                }
                else
                {
                    if (!SorgentePunti.Equals("Da rilievo") && layerTriangoli != "" && csiTerritorio.cadView != null)
                        csiTerritorio.points = csiTerritorio.cadView.getPointsOnLayer(layerTriangoli, true);
                }
            }
            // The static flag follows Tipo on every path through this method.
            csiTerritorio.bUsaTriangolazione = Tipo.Equals("TIN");
        }

        public void triangola()
        {
            var territorio = (csiTerritorio)component.getTerritorio();
            var dm = component.getCsiDrawMode(territorio.csiType(), territorio.ID);

            if (dm != null && territorio != null && csiTerritorio.points.Count > 0)
            {
                // Points are packed into a matrix with unit scale on all three axes.
                double[,] m = point3D.toMatrix3D(csiTerritorio.points.ToArray(), 1, 1, 1);

                dm.view.addLayer(component.getPrefixLayer() + "Triangolazione", csiColor.foreground, 0, true);
                // The value returned by changeLayer is passed back to it after drawing, so the
                // triangulation layer is active only while the surface is added.
                string layer = dm.view.changeLayer(component.getPrefixLayer() + "Triangolazione");
                // Contour display and step come from this object's properties and are passed along
                // with the point count.
                dm.cadView().addGroundSurface(m, csiTerritorio.points.Count, false, VisualizzaCdL, PassoCdL, null, 0);
                dm.view.changeLayer(layer);
            }
        }
        public void elimina_triangolazione()
        {
            var territorio = (csiTerritorio)component.getTerritorio();
            var dm = component.getCsiDrawMode(territorio.csiType(), territorio.ID);
            if (dm != null)
            {
                // Both the triangulation layer and the "DTM" layer are erased, each with the
                // component's layer prefix.
                dm.view.eraseLayers(new string[] { component.getPrefixLayer() + "Triangolazione" });
                dm.view.eraseLayers(new string[] { component.getPrefixLayer() + "DTM" });
            }
        }
        public void disegna_curve_di_livello()
        {
            var territorio = (csiTerritorio)component.getTerritorio();
            var dm = component.getCsiDrawMode(territorio.csiType(), territorio.ID);
            if (dm != null)
            {
                territorio.dtm = this;
                // Contours are not drawn here: the territory gets this DTM and its views are
                // regenerated.
                component.RegenViews((csiObject)territorio);
            }
        }
        public void elimina_curve_di_livello()
        {
            var territorio = (csiTerritorio)component.getTerritorio();
            var dm = component.getCsiDrawMode(territorio.csiType(), territorio.ID);
            // Only the prefixed "DTM.CurveDiLivello" layer is erased; the triangulation layers
            // stay.
            if (dm != null) dm.view.eraseLayers(new string[] { component.getPrefixLayer() + "DTM.CurveDiLivello" });
        }

        public void generateContorno()
        {
            // Points come from the "c$" selection of type 523 objects; if it yields none, every
            // object of that type is used.
            point3D[] Pd = getPunti(component.getSelectionObjects("c$", 523));
            if (Pd == null || Pd.Length == 0) Pd = getPunti(component.getObjects(523));
            if (Pd != null && Pd.Length > 0)
            {
                // Points are ordered by geometry.sortPoly before geometry.chainHull builds the
                // boundary, which is added as a topographic polygon only when non-null.
                Pd = geometry.sortPoly(Pd, 0, 0);
                var poly = geometry.chainHull(Pd);
                if (poly != null) csiPoligonaleTopografica.add(component, poly);
            }
        }

        #region Proprieta
        /// <summary>
        /// Supplies drop-down values for Tipo, SorgentePunti and layerTriangoli from the static
        /// arrays. Exclusive values mean the grid accepts only listed entries; any other property
        /// gets null.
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
                    return new StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("SorgentePunti"))
                    return new StandardValuesCollection(_ListofSorgentePunti);
                else if (context.PropertyDescriptor.Name.Equals("layerTriangoli"))
                    return new StandardValuesCollection(_ListofLayers);

                return null;
            }
        }
        [DisplayName("Tipo")]
        [Description("Tipo di elaborazione del DTM")]
        [Category(csiDTM.catGenerale)]
        [TypeConverter(typeof(csiDTM.objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get
            {
                // Defaults to the first entry of the current type list.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
                // Setting the type reconfigures the territory at once through onDTM.
                onDTM();
            }
        }
        [DisplayName("Punti del rilievo")]
        [Description("Punti del piano quotato definiti dall'utente")]
        [Category(csiDTM.catGenerale)]
        public int Punti
        {
            get
            {
                // The count of type 523 objects is recomputed on each read and also stored as the
                // "Punti" variable.
                return setVarI("Punti", component.getDataCount(523));
            }
        }
        [DisplayName("Curve di livello")]
        [Description("Curve di livello definite dall'utente")]
        [Category(csiDTM.catInterpolazione)]
        public int Cdl
        {
            get
            {
                // Cdl and CdlTIN count the same objects; which one is visible depends on Tipo.
                return setVarI("Cdl", component.getDataCount(611));
            }
        }
        [DisplayName("Provenienza punti")]
        [Description("Provenienza dei punti")]
        [Category(csiDTM.catGenerale)]
        [TypeConverter(typeof(csiDTM.objStringConverter))]
        [Refresh(true, false, false)]
        public string SorgentePunti
        {
            get
            {
                return getCheckString("SorgentePunti", _ListofSorgentePunti[0]);
            }
            set
            {
                // Unlike Tipo, this setter does not call onDTM; the new source is used at the next
                // onDTM call.
                setVar("SorgentePunti", value);
            }
        }
        [DisplayName("Layer triangoli")]
        [Description("Layer sul quale si trovano i triangoli")]
        [Category(csiDTM.catGenerale)]
        [TypeConverter(typeof(csiDTM.objStringConverter))]
        [Refresh(true, false, false)]
        public string layerTriangoli
        {
            get
            {
                // With no layers known, the placeholder "(non assegnato)" is returned instead of a
                // stored value.
                if (_ListofLayers != null && _ListofLayers.Length > 0)
                    return getCheckString("layerTriangoli", _ListofLayers[0]);
                else
                    return "(non assegnato)";
            }
            set
            {
                setVar("layerTriangoli", value);
                // Changing the layer reloads points from it through onDTM.
                onDTM();
            }
        }
        [DisplayName("Curve di livello")]
        [Description("Curve di livello calcolate in base ai punti topografici")]
        [Category(csiDTM.catTIN)]
        public int CdlTIN
        {
            get
            {
                return setVarI("CdlTIN", component.getDataCount(611));
            }
        }
        [DisplayName("Raster")]
        [Description("Raster di origine o calcolato")]
        [Category(csiDTM.catGRID)]
        public string Raster
        {
            get
            {
                return getVarS("Raster");
            }
            set
            {
                setVar("Raster", value);
            }
        }
        [Description("Zmin")]
        [Category(csiDTM.catRiepilogo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Zmin
        {
            get
            {
                return getVarD("Zmin");
            }
        }
        [Description("Zmax")]
        [Category(csiDTM.catRiepilogo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Zmax
        {
            get
            {
                return getVarD("Zmax");
            }
        }
        [DisplayName("Visualizza")]
        [Description("Visualizza curve di livello")]
        [Category(csiDTM.catVisualizzazioneCdL)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool VisualizzaCdL
        {
            get
            {
                return getVarB("VisualizzaCdL");
            }
            set
            {
                setVar("VisualizzaCdL", value);
                onDTM();
            }
        }
        [DisplayName("Passo")]
        [Description("Passo")]
        [Category(csiDTM.catVisualizzazioneCdL)]
        [SdM(uSdM.m, uSdM.ft)]
        public double PassoCdL
        {
            get
            {
                return getVarD("PassoCdL");
            }
            set
            {
                // Used by triangola as the contour step; init turns a zero value into 1.
                setVar("PassoCdL", value);
            }
        }
        [DisplayName("Fattore di Scala Z")]
        [Description("Fattore di Scala Z (default=1)")]
        [Category(csiDTM.catVisualizzazione3D)]
        public double ScaleZ
        {
            get
            {
                return getVarD("ScaleZ");
            }
            set
            {
                setVar("ScaleZ", value);
            }
        }
        #endregion
        /// <summary>
        /// Static lists shared by every DTM instance and read by objStringConverter; init replaces
        /// the type list and, in a CAD view, the layer list.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Interpolazione", "TIN" };
        public static string[] _ListofSorgentePunti = new string[] { "Da rilievo", "Da triangoli su layer", "Usa triangoli su layer" };
        public static string[] _ListofLayers = new string[] { "(non assegnato)" };
    }
}
