/*
 * Holds the settings of the terrain model and applies them to the territory object: the
 * elaboration type (interpolation or TIN), where the points come from, the layer holding the
 * triangles, the contour display and the Z scale. The setters for Tipo, layerTriangoli and
 * VisualizzaCdL call onDTM. onDTM binds the territory to this object, can rebuild the
 * triangulation and the "TerraIn" surface, and refreshes the static csiTerritorio.points list.
 * init fills the static option lists that objStringConverter shows as dropdowns. ExecuteAction
 * maps command keys to actions: the Aggiorna command reruns onDTM and then recomputes Zmin/Zmax
 * from the survey points (type 523).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    public class csiDTM : csiObject
    {
        #region list
        /// <summary>
        /// The leading letter in each category name sets the alphabetical order in which the
        /// property grid shows the groups.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catInterpolazione = "B) Interpolazione";
        const string catTIN = "C) TIN";
        const string catGRID = "D) GRID";
        const string catRiepilogo = "R) Riepilogo";
        const string catVisualizzazioneCdl = "V) Visualizzazione Curve di livello";
        const string catVisualizzazione3D = "W) Visualizzazione 3D";
        #endregion

        #region prop
        [DisplayName("Tipo")]
        [Description("Tipo di elaborazione del DTM")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string Tipo {
            get {
                // The fallback is the first entry of _ListofTipo, which is "Interpolazione" in
                // both lists that init can assign.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set {
                setVar("Tipo", value);

                // Setting the type has side effects: onDTM runs at once and may redraw the
                // triangulation and replace the shared point list.
                onDTM();
            }
        }

        [DisplayName("Punti del rilievo")]
        [Description("Punti del piano quotato definiti dall'utente")]
        [Category(catGenerale)]
        public int Punti
        {
            get {
                // Reading this property also stores the current count of type-523 objects with
                // setVarI, so the stored value is refreshed on every read.
                return setVarI("Punti", component.getDataCount(523));
            }
        }

        [DisplayName("Curve di livello")]
        [Description("Curve di livello definite dall'utente")]
        [Category(catInterpolazione)]
        public int Cdl
        {
            get {
                // Counts objects of type 611, which is the type csiCurvaDiLivello reports from
                // csiType.
                return setVarI("Cdl", component.getDataCount(611));
            }
        }

        [DisplayName("Provenienza punti")]
        [Description("Provenienza dei punti")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string SorgentePunti {
            get {
                return getCheckString("SorgentePunti", _ListofSorgentePunti[0]);
            }
            set {
                setVar("SorgentePunti", value);
            }
        }

        [DisplayName("Layer triangoli")]
        [Description("Layer sul quale si trovano i triangoli")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string layerTriangoli
        {
            get
            {
                // With no layer list, a placeholder is returned and the stored value is not read.
                if (_ListofLayers != null && _ListofLayers.Length > 0)
                    return getCheckString("layerTriangoli", _ListofLayers[0]);
                return "(non assegnato)";
            }
            set
            {
                setVar("layerTriangoli", value);
                onDTM();
            }
        }

        [DisplayName("Curve di livello")]
        [Description("Curve di livello calcolate in base ai punti topografici")]
        [Category(catTIN)]
        public int CdlTIN
        {
            get {
                // Counts the same type 611 as Cdl, so both show the same number; getHideProperties
                // shows only one of them, chosen by Tipo.
                return setVarI("CdlTIN", component.getDataCount(611));
            }
        }

        [DisplayName("Raster")]
        [Description("Raster di origine o calcolato")]
        [Category(catGRID)]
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
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Zmin
        {
            // Read-only here; the value changes only through the two update overloads.
            get
            {
                return getVarD("Zmin");
            }
        }

        [Description("Zmax")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Zmax
        {
            get
            {
                return getVarD("Zmax");
            }
        }

        [DisplayName("Visualizza")]
        [Description("Visualizza curve di livello")]
        [Category(catVisualizzazioneCdl)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool VisualizzaCdL {
            get {
                return getVarB("VisualizzaCdL");
            }
            set {
                setVar("VisualizzaCdL", value);
                onDTM();
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Passo")]
        [Description("Passo")]
        [Category(catVisualizzazioneCdl)]
        public double PassoCdL {
            get {
                return getVarD("PassoCdL");
            }
            set {
                setVar("PassoCdL", value);
            }
        }

        [DisplayName("Fattore di Scala Z")]
        [Description("Fattore di Scala Z (default=1)")]
        [Category(catVisualizzazione3D)]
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

        public csiDTM(csiComponent component) : base(component, 0) { }
        public csiDTM(csiComponent component,int index) : base(component,index) { init(); }
        public csiDTM(csiComponent component, int index,bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Inizializza le proprietà statiche.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Inizializza le proprietà statiche e l'eventuale rappresentazione grafica.
        /// </summary>
        public override void init()
        {
            // base.init runs first. Zero is then treated as unset, and the static dropdown lists
            // are rebuilt: when the "DTM" flag is off, TIN is removed from _ListofTipo.
            base.init();
            // Defaults the contour step and the Z scale to 1, so neither starts at zero.
            if (PassoCdL == 0)
                setVar("PassoCdL", 1);
            if (ScaleZ == 0)
                setVar("ScaleZ", 1);

            // se non ho il modulo TIN non lo faccio vedere...
            if (!csiActionCommand.CheckFlag(component, this, "DTM", false))
                // non ho solo punto...
                _ListofTipo = new string[] { "Interpolazione" };
            else
                _ListofTipo = new string[] { "Interpolazione", "TIN" };

            // Layers are read only when the active view is a CAD view. Otherwise the static
            // _ListofLayers keeps whatever an earlier call left in it.
            if (csiTaskManager.activeView is IEdsCADView)
                _ListofLayers = ((IEdsCADView)csiTaskManager.activeView).getLayers();
        }

        public override string objectName()
        {
            return "DTM";
        }

        public override string objectListName()
        {
            return "DTM";
        }

        public override int csiType()
        {
            return 256;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override int getIcon(int mode)
        {
            return 454;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override string[] getHideProperties()
        {
            // The list starts empty rather than from base.getHideProperties. Interpolation hides
            // the TIN and contour fields, and TIN hides Cdl and Raster.
            List<string> addHide = new List<string>();
            
            if (Tipo.Equals("Interpolazione"))
                addHide.AddRange(new string[] { "CdlTIN", "Triangolazione", "Raster", "VisualizzaCdL", "ZminCdL", "ZmaxCdL", "PassoCdL" });
            else if (Tipo.Equals("TIN"))
                addHide.AddRange(new string[] { "Cdl", "Raster" });

            // With survey points as the source, no triangle layer is needed, so its selector is
            // hidden.
            if (SorgentePunti.Equals("Da rilievo"))
                addHide.Add("layerTriangoli");

            return addHide.ToArray();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The list is built from scratch, so no base commands are inherited; the only entry,
            // "Aggiorna", gets cmd 1 because the dictionary is empty when it is added.
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            if (csiActionCommand.CheckFlag(component, this, "DTM", false))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = commands.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Aggiorna";
                ac.icon = 1087;
                ac.bDataTreeView = false;
                ac.bDataEditView = true;
                commands.Add(ac.title, ac);
            }

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key comes from this object's command list and is checked in order: "Triangola"
            // must match exactly, "Contorno" and "Aggiorna" only need to appear within the key,
            // and "Elimina triangolazione" must match exactly. Any other key goes to the base
            // class.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Triangola"))
            {
                triangola();
                return true;
            }
            if (key.Contains("Contorno"))
            {
                generateContorno();
                return true;
            }
            if (key.Contains("Aggiorna"))
            {
                // onDTM runs first so the territory points at this object, then the Z range is
                // recomputed and the sender's view refreshed.
                onDTM();
                update(sender);
                return true;
            }
            if (key.Equals("Elimina triangolazione"))
            {
                elimina_triangolazione();
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Aggiorna Zmin e Zmax dinamicamente.
        /// </summary>
        /// <param name="pt"></param>
        public void update(point3D pt)
        {
            // Only widens the range. Example: with Zmin 5 and Zmax 10, a point at z 12 gives Zmax
            // 12 and leaves Zmin at 5.
            if (pt.z > Zmax)
                setVar("Zmax", pt.z);

            if (pt.z < Zmin)
                setVar("Zmin", pt.z);
        }

        /// <summary>
        /// Ricalcola Zmin e Zmax dai punti del rilievo e aggiorna la vista.
        /// </summary>
        /// <param name="sender"></param>
        public void update(object sender)
        {
            // Both values are reset to 0, then seeded from the first point, so 0 is not taken as a
            // bound when every Z is positive. Points with Z 3, 7, 1 give Zmin 1 and Zmax 7. With
            // no points both values stay 0.
            setVar("Zmin", 0);
            setVar("Zmax", 0);

            csiObject[] points = component.getObjects(523);

            if (points != null && points.Length > 0)
            {
                setVar("Zmin", points[0].getVarD("Z"));
                setVar("Zmax", points[0].getVarD("Z"));
                foreach (csiObject pt in points)
                {
                    double z = pt.getVarD("Z");
                    if (z > Zmax)
                        setVar("Zmax", z);

                    if (z < Zmin)
                        setVar("Zmin", z);
                }
            }

            // Only a sender that implements IEdsView gets its view refreshed.
            if (sender.GetType().GetInterface(typeof(IEdsView).Name) != null)
                ((IEdsView)sender).RefreshView();
        }

        public point3D[] getPunti(csiObject[] opunti)
        {
            // Null input returns null and an empty array returns an empty array. Each object
            // yields one point3D built from its X, Y and Z variables, in the same order.
            if (!Object.Equals(opunti, null))
            {
                point3D[] punti = new point3D[opunti.Length];
                for (int i = 1; i <= opunti.Length; i++)
                    punti[i - 1] = new point3D(opunti[i - 1].getVarD("X"), opunti[i - 1].getVarD("Y"), opunti[i - 1].getVarD("Z"));
                return punti;
            }

            return null;
        }

        /// <summary>
        /// Applies the current settings to the territory. When the territory has a draw mode, the
        /// old 2D triangulation is erased first and redrawn for TIN. Without one, only the
        /// reference is updated and, for TIN from survey data, the surface is built. The static
        /// bUsaTriangolazione flag is set at the end in every case.
        /// </summary>
        public void onDTM()
        {
            // triangolo o curve di livello?...
            csiTerritorio ter = (csiTerritorio)component.getTerritorio();
            csiDrawMode mode = ter != null ? component.getCsiDrawMode(ter.csiType(), ter.ID) : null; // assumendo che sia sempre disegnato (non gestisco territorio chiuso...)
            if (ter != null && mode != null)
            {
                ter.dtm = this; // il nuovo dtm
                ter.eliminaTriangolazione2D(mode); // chiedo di eliminare prima le vecchie triangolazioni...

                // For TIN, survey points are created only when the static list is empty, while a
                // layer source always replaces the list. The surface is then built from whatever
                // the list holds.
                if (Tipo.Equals("TIN"))
                {
                    ter.drawTriangolazione2D(mode);

                    // assicurati che ci siano punti...
                    if (SorgentePunti.Equals("Da rilievo"))
                    {
                        if (csiTerritorio.points.Count <= 0)
                            ter.createPoints(); // solo se non ci sono
                    }
                    else
                    {
                        // dai punti del rilievo ai punti del terreno!
                        csiTerritorio.points = csiTerritorio.cadView.getPointsOnLayer(layerTriangoli, true);
                    }

                    // The surface is built from a copy of the shared point list taken at this
                    // moment.
                    csiActionCommand.createSurface(component, this, "TerraIn", csiTerritorio.points.ToArray());
                }
                else if (!SorgentePunti.Equals("Da rilievo"))
                {
                    // almeno aggiorna masterpoints...
                    if (!layerTriangoli.Equals("") && csiTerritorio.cadView != null)
                        csiTerritorio.points = csiTerritorio.cadView.getPointsOnLayer(layerTriangoli, true);
                }
            }
            else if (ter != null) // aggiorna solo riferimento al dtm...
            {
                // referenzia il dtm target a cui triangolo le mie curve di livello!
                ter.dtm = this;

                // In this branch a layer-based TIN source neither reloads the points nor builds
                // the surface.
                if (Tipo.Equals("TIN"))
                {
                    if (SorgentePunti.Equals("Da rilievo"))
                    {
                        if (csiTerritorio.points.Count <= 0)
                            ter.createPoints(); // solo se non ci sono

                        csiActionCommand.createSurface(component, this, "TerraIn", csiTerritorio.points.ToArray());
                    }
                }
                else if (!SorgentePunti.Equals("Da rilievo"))
                {
                    // almeno aggiorna masterpoints...
                    if (!layerTriangoli.Equals("") && csiTerritorio.cadView != null)
                        csiTerritorio.points = csiTerritorio.cadView.getPointsOnLayer(layerTriangoli, true);
                }
            }

            // alla fine aggiorna flag
            csiTerritorio.bUsaTriangolazione = Tipo.Equals("TIN");
        }

        /// <summary>
        /// Runs only when a territory, its draw mode and at least one point all exist; otherwise
        /// nothing is drawn. The points go in as a matrix together with the contour visibility and
        /// step settings.
        /// </summary>
        public void triangola()
        {
            csiTerritorio ter = (csiTerritorio)component.getTerritorio();
            csiDrawMode mode = ter != null ? component.getCsiDrawMode(ter.csiType(), ter.ID) : null;

            if (mode != null && ter != null && csiTerritorio.points.Count > 0)
            {
                double[,] matrix = point3D.toMatrix3D(csiTerritorio.points.ToArray());

                // changeLayer returns the previously active layer. It is restored after drawing,
                // so later drawing does not land on the "Triangolazione" layer.
                mode.view.addLayer(component.getPrefixLayer() + "Triangolazione", csiColor.foreground, 0, true);
                string currentlayer = mode.view.changeLayer(component.getPrefixLayer() + "Triangolazione");

                mode.cadView().addGroundSurface(matrix, csiTerritorio.points.Count, false, VisualizzaCdL, PassoCdL, null, 0);

                mode.view.changeLayer(currentlayer);
            }

        }

        public void elimina_triangolazione()
        {
            csiTerritorio ter = (csiTerritorio)component.getTerritorio();
            csiDrawMode mode = component.getCsiDrawMode(ter.csiType(), ter.ID);
            if (mode != null)
            {
                // The layer names carry the component prefix and must match the ones used when
                // drawing, here "Triangolazione" as used in triangola.
                mode.view.eraseLayers(new string[] { component.getPrefixLayer() + "Triangolazione" });
                mode.view.eraseLayers(new string[] { component.getPrefixLayer() + "DTM" });
            }
        }

        #region curve di livello e contorno
        public void disegna_curve_di_livello()
        {
            csiTerritorio ter = (csiTerritorio)component.getTerritorio();
            csiDrawMode mode = component.getCsiDrawMode(ter.csiType(), ter.ID);
            if (mode != null)
            {
                // Only rebinds the territory and regenerates its views; the contour drawing itself
                // happens during that regeneration.
                ter.dtm = this;
                component.RegenViews(ter);
            }
        }

        public void elimina_curve_di_livello()
        {
            csiTerritorio ter = (csiTerritorio)component.getTerritorio();
            csiDrawMode mode = component.getCsiDrawMode(ter.csiType(), ter.ID);
            if (mode != null)
            {
                // Erases only the contour layer and leaves the triangulation layers in place.
                mode.view.eraseLayers(new string[] { component.getPrefixLayer() + "DTM.CurveDiLivello" });
            } 
        }

        /// <summary>
        /// Contorno definito da una poligonale chiusa (CHULL).
        /// E' semplicemente il convulso calcolato dai punti topografici.
        /// </summary>
        public void generateContorno()
        {
            // Selected survey points are used first. When the selection gives none, every type-523
            // object is used.
            point3D[] pts = getPunti(component.getSelectionObjects("c$", 523));
            if (Object.Equals(pts, null) || pts.Length <= 0)
                pts = getPunti(component.getObjects(523));

            if (!Object.Equals(pts, null) && pts.Length > 0)
            {
                pts = geometry.sortPoly(pts, 0, 0); // precauzione aggiuntiva dopo la generazione delle coordinate (teoricamente non modifica nulla...)

                // The hull is added as a topographic polyline through
                // csiPoligonaleTopografica.add; a null hull adds nothing.
                point3D[] pchain = geometry.chainHull(pts);
                if (!Object.Equals(pchain, null))
                    csiPoligonaleTopografica.add(component, pchain);
            }
        }
        #endregion

        /// <summary>
        /// Classe di comodo per gestire l'imput...
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            /// <summary>
            /// Returning true restricts input to the listed values, so the grid shows a closed
            /// dropdown.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by property name; for any other property the method returns
                // null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("SorgentePunti"))
                    return new StandardValuesCollection(_ListofSorgentePunti);
                else if (context.PropertyDescriptor.Name.Equals("layerTriangoli"))
                    return new StandardValuesCollection(_ListofLayers);

                return null;
            }
        }

        /// <summary>
        /// These lists are static and shared by every instance. Each init call overwrites
        /// _ListofTipo and possibly _ListofLayers, so the last initialised object decides the
        /// options shown for all of them.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Interpolazione", "TIN" };

        public static string[] _ListofSorgentePunti = new string[] { "Da rilievo", "Da triangoli su layer", "Usa triangoli su layer" };

        public static string[] _ListofLayers = new string[] { "(non assegnato)" };
    }
}
