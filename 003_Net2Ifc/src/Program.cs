/*
 * Converts a network model file into an IFC4 file built with xBIM. Main reads the arguments into
 * static fields, opens the component with its main object and site, and builds editor credentials.
 * It then picks one of three builders from the component's model extension. Each builder creates
 * an in-memory store and, inside one transaction, adds a project, a single site and the exported
 * objects: pipe-type objects go through CreatePipe and chamber-type objects through
 * CreatePozzetto. It then commits and saves. The static fields are shared state, so Main must fill
 * them before any builder runs, and the option bit mask read by getOption decides which groups and
 * property sets are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.UtilityResource;
using Xbim.Common;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.SharedBldgServiceElements;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.PresentationDefinitionResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.HvacDomain;
using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.QuantityResource;

using System.Drawing;

namespace Net2Ifc
{
    /// <summary>
    /// Keeps all conversion state in static fields that Main sets and the builder and create
    /// methods read, so those methods depend on Main having run first.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Data directory handed to the task manager in initCsi, which also loads
        /// etc\application.xml from under it.
        /// </summary>
        static string edsPath = "";
        /// <summary>
        /// Application code used by initCsi; only "EI" and "SS" select an application object there.
        /// </summary>
        static string tipo = "";
        static string filenameIn = "";
        static string filenameOut = "";
        /// <summary>
        /// Bit mask tested by getOption; int.MaxValue has bits 0 to 30 set, so every option is on
        /// when the fifth argument is absent.
        /// </summary>
        static int options = int.MaxValue;

        /// <summary>
        /// Component, its main object and its site, filled by Main; mainObject supplies the project
        /// name and sito the two parts of the site name.
        /// </summary>
        static selbeZa.csiComponent component = null;
        static selbeZa.csiObject mainObject = null;
        static selbeZa.csiSito sito = null;
        /// <summary>
        /// Passed to every IfcStore.Create so the output's owner-history data carries these values,
        /// with the input file name as the application name.
        /// </summary>
        static XbimEditorCredentials credentials = null;

        // args[0] : edspath
        // args[1] : tipoApp
        // args[2] : filename.net (input)
        // args[3] : filename.ifc (output)
        // args[4] : opzioni (default int.MaxValue) (optional)
        static void Main(string[] args)
        {
            // Fewer than four arguments ends the run silently, with no output file.
            if (args == null || args.Length < 4) return;

            edsPath = args[0];
            tipo = args[1];
            filenameIn = args[2];
            filenameOut = args[3];
            // The fifth argument replaces the all-on default, e.g. "5" (binary 101) turns on
            // options 1 and 3 and turns off 2 and 4.
            if (args.Length > 4) options = Convert.ToInt16(args[4]);

            // open csiComponent .net
            component = initCsi(edsPath, tipo, filenameIn);
            // Each failed lookup stops the run before any IFC model is created, so no partial file
            // is written.
            if (component == null) return;
            mainObject = component.getMainObject();
            if (mainObject == null) return;
            sito = (selbeZa.csiSito)component.getSito();
            // When the component has no site a new one is built from it, so the site name below
            // can always be formed from Comune and Descrizione.
            if (sito == null) sito = new selbeZa.csiSito(component);

            // open ifc
            credentials = new XbimEditorCredentials
            {
                ApplicationDevelopersName = "Norvalix staff",
                ApplicationFullName = filenameIn,
                ApplicationIdentifier = "CE",
                ApplicationVersion = "1.0",
                EditorsFamilyName = "EvnoVo",
                EditorsGivenName = "EvnoVo",
                EditorsOrganisationName = "Norvalix srl"
            };

            // The extension checks run in this order and only the first match builds a model; an
            // extension containing none of the three substrings writes no file.
            if (component.getModelExt().Contains("acq")) makeAcq();
            else if (component.getModelExt().Contains("fgn")) makeFgn();
            else if (component.getModelExt().Contains("pressnet")) makePressNet();
        }

        static bool getOption(int option)
        {
            // Option n maps to bit n-1: with options = 6 (binary 110), getOption(1) is false while
            // getOption(2) and getOption(3) are true. Options 1 and 2 pick object groups, 3 adds
            // calculation results and 4 adds the Articolo property.
            return (options & (1 << (option-1))) != 0;
        }

        /// <summary>
        /// Builds the model for an "acq" component: type 124 objects become pipe segments under
        /// option 1 and type 143 objects become chambers under option 2.
        /// </summary>
        static void makeAcq()
        {
            // The store lives only in memory and is disposed when this block ends, after SaveAs
            // has written it.
            using (var model = IfcStore.Create(credentials, Xbim.Common.Step21.XbimSchemaVersion.Ifc4, Xbim.IO.XbimStoreType.InMemoryModel))
            {
                // xBIM only creates entities inside an open transaction, so every create call
                // below, including all of those in CreatePipe and CreatePozzetto, has to run
                // within this block.
                using (var txn = model.BeginTransaction("Creating content"))
                {
                    // InitializeProject must come before CreatePipe and CreatePozzetto, because
                    // their shape representations take the first representation context in the
                    // model.
                    var project = InitializeProject(model, mainObject.getVarS("Nome"));

                    // The site name joins Comune and Descrizione with a hyphen, so "A" and "B"
                    // give "A-B".
                    var ifcSite = CreateSite(model, project, sito.Comune + "-" + sito.Descrizione);

                    // acquedotti
                    if (getOption(1))
                    {
                        selbeZa.csiObject[] ts = component.getObjects(124);
                        // A null array is skipped; each object yields one pipe segment per pair of
                        // consecutive coordinate points.
                        if (ts != null) foreach (var t in ts) CreatePipe(model, t, ifcSite);
                    }

                    // pozzetti
                    if (getOption(2))
                    {
                        selbeZa.csiObject[] eq = component.getObjects(143);
                        // Each chamber object is attached to the same site as the pipes.
                        if (eq != null) foreach (var v in eq) CreatePozzetto(model, v, ifcSite);
                    }

                    // Commit runs before SaveAs, which sits outside the transaction block, so the
                    // saved file holds everything created above.
                    txn.Commit();
                }

                //save file just created
                model.SaveAs(filenameOut, Xbim.IO.StorageType.Ifc);
            }
        }

        /// <summary>
        /// Same steps as makeAcq, taking type 115 objects as pipes and type 116 objects as
        /// chambers.
        /// </summary>
        static void makeFgn()
        {
            using (var model = IfcStore.Create(credentials, Xbim.Common.Step21.XbimSchemaVersion.Ifc4, Xbim.IO.XbimStoreType.InMemoryModel))
            {
                using (var txn = model.BeginTransaction("Creating content"))
                {
                    var project = InitializeProject(model, mainObject.getVarS("Nome"));

                    var ifcSite = CreateSite(model, project, sito.Comune + "-" + sito.Descrizione);

                    // fognature
                    if (getOption(1))
                    {
                        selbeZa.csiObject[] ts = component.getObjects(115);
                        if (ts != null) foreach (var t in ts) CreatePipe(model, t, ifcSite);
                    }

                    // pozzetti
                    if (getOption(2))
                    {
                        selbeZa.csiObject[] eq = component.getObjects(116);
                        if (eq != null) foreach (var v in eq) CreatePozzetto(model, v, ifcSite);
                    }

                    txn.Commit();
                }

                //save file just created
                model.SaveAs(filenameOut, Xbim.IO.StorageType.Ifc); ;
            }
        }

        /// <summary>
        /// Same steps as the other builders, except that both groups are always exported, with no
        /// check of options 1 and 2.
        /// </summary>
        static void makePressNet()
        {
            using (var model = IfcStore.Create(credentials, Xbim.Common.Step21.XbimSchemaVersion.Ifc4, Xbim.IO.XbimStoreType.InMemoryModel))
            {
                using (var txn = model.BeginTransaction("Creating content"))
                {
                    var project = InitializeProject(model, mainObject.getVarS("Nome"));

                    var ifcSite = CreateSite(model, project, sito.Comune + "-" + sito.Descrizione);

                    // pressnet
                    selbeZa.csiObject[] ts = component.getObjects(1002);
                    // Type 1002 objects take the branch in CreatePipe that reads "diameter" and
                    // derives the inner diameter.
                    if (ts != null) foreach (var t in ts) CreatePipe(model, t, ifcSite);
             
                    // pozzetti
                    selbeZa.csiObject[] eq = component.getObjects(1001);
                    // Type 1001 objects go to CreatePozzetto, which casts each one to csiPozzetto,
                    // and CreatePipe gives this type code a fixed roughness.
                    if (eq != null) foreach (var v in eq) CreatePozzetto(model, v, ifcSite);

                    txn.Commit();
                }

                //save file just created
                model.SaveAs(filenameOut, Xbim.IO.StorageType.Ifc); ;
            }
        }

        /// <summary>
        /// Configures the static task manager and opens the input file; Main treats a null result
        /// as a reason to stop.
        /// </summary>
        public static selbeZa.csiComponent initCsi(string edsPath, string tipo, string filenameIn)
        {
            // inizializzazione csiComponent da indicare all'avvio
            selbeZa.csiTaskManager.EdsDIR = edsPath;
            if (tipo == "EI") selbeZa.csiTaskManager.app = new selbeZa.appEvnoVoIdraulica();
            if (tipo == "SS") selbeZa.csiTaskManager.app = new selbeZa.appSoftcatStudio();
            selbeZa.csiTaskManager.app.config = long.MaxValue;
            // Domains are loaded from etc\application.xml, joined to the data directory with a
            // backslash, before the file is opened.
            selbeZa.csiTaskManager.loadDomains(edsPath + "\\etc\\application.xml");
            // The component is opened from the input file name alone, with no parent passed.
            return selbeZa.csiTaskManager.OpenCsiComponent(null, filenameIn, true, true);
        }


        /// <summary>
        /// Creates the project with metre and radian units and two representation contexts, the 3D
        /// one first and the plan one second, and returns it for CreateSite.
        /// </summary>
        private static IfcProject InitializeProject(IModel model, string projectName)
        {
            // configurazione progetto IFC
            // sistema di unita' di misura : metri + radianti
            var project = model.Instances.New<IfcProject>(p => p.Name = projectName);
            // Only length and plane angle units are assigned at project level; the quantities
            // written in CreatePipe carry their own unit instances.
            project.UnitsInContext = model.Instances.New<IfcUnitAssignment>(a =>
            {
                a.Units.AddRange(new IfcSIUnit[]
                {
                    model.Instances.New<IfcSIUnit>(u =>
                    {
                        u.UnitType = IfcUnitEnum.LENGTHUNIT;
                        u.Name = IfcSIUnitName.METRE;
                    }),
                    model.Instances.New<IfcSIUnit>(u =>
                    {
                        u.UnitType = IfcUnitEnum.PLANEANGLEUNIT;
                        u.Name = IfcSIUnitName.RADIAN;
                    })
                });
            });

            // view 3D
            project.RepresentationContexts.Add(model.Instances.New<IfcGeometricRepresentationContext>(c =>
            {
                // This 3D context is created before the plan one, and CreatePipe and
                // CreatePozzetto rely on that order by taking First() over all contexts.
                c.ContextType = "Model";
                c.ContextIdentifier = "Building Model";
                c.CoordinateSpaceDimension = 3;
                // With metres as the length unit, 0.00001 is a hundredth of a millimetre.
                c.Precision = 0.00001;
                c.WorldCoordinateSystem = model.Instances.New<IfcAxis2Placement3D>(a => a.Location = model.Instances.New<IfcCartesianPoint>(p => p.SetXYZ(0, 0, 0)));
            }));

            // view plan
            project.RepresentationContexts.Add(model.Instances.New<IfcGeometricRepresentationContext>(c =>
            {
                // The plan context is 2D and comes second, so it is not the one First() returns.
                c.ContextType = "Plan";
                c.ContextIdentifier = "Building Plan View";
                c.CoordinateSpaceDimension = 2;
                c.Precision = 0.00001;
                c.WorldCoordinateSystem = model.Instances.New<IfcAxis2Placement2D>(a => a.Location = model.Instances.New<IfcCartesianPoint>(p => p.SetXY(0, 0)));
            }));

            return project;
        }

        /// <summary>
        /// Adds one site under the project; every pipe and chamber is attached straight to it, with
        /// no building or storey level in between.
        /// </summary>
        private static IfcSite CreateSite(IfcStore model, IfcProject project, string name)
        {
            var ifcSite = model.Instances.New<IfcSite>(s => s.Name = name);
            project.AddSite(ifcSite);
            return ifcSite;
        }

        /// <summary>
        /// Turns one network object into one IfcPipeSegment per polyline segment. Each segment gets
        /// its own profile, extruded body, style, placement, layer, material, quantities and
        /// property sets. Sizes, shape and trade data come from the object and its tipologia, and
        /// end elevations come from the terrain when the component has one.
        /// </summary>
        private static void CreatePipe(IModel model, selbeZa.csiObject csiObj, IfcSpatialStructureElement parent)
        {
            string _Nome = csiObj.getVarS("Nome");

            // Starting values that tipologia data may override; _Base and _Altezza are used only
            // by the "Scatolare" shape.
            double _raggio = 0.5, _spessore = 0, _Base = 100, _Altezza = 100;
            IfcProfileDef _prof = null;

            // prendo diametro, defaults da tipo tubo,
            // defaults da tipologia per altri tipi di conduttura
            double _Di = 500.0, _D = 500.0;
            string _DN = "";

            // forma primitiva: forme possibili "Circolare cava", "Scatolare"; default "Circolare cava"
            string _Forma = "Circolare cava";

            // Type 1002 objects store outer diameter and wall thickness, so the inner one is
            // derived: diameter 110 and spessore 10 give _Di = 100. Other types read both
            // diameters directly.
            if (csiObj.csiType() == 1002)
            {
                _D = csiObj.getVarD("diameter");       
                _Di = _D - csiObj.getVarD("spessore");
            }
            else
            {
                _D = csiObj.getVarD("diametro");
                _Di = csiObj.getVarD("diametroInterno");
            }

            // Sizes are divided by 1000 for the circle profile: _D = 110 gives _raggio = 0.055 and
            // spessore 10 gives _spessore = 0.01.
            _spessore = csiObj.getVarD("spessore") / 1000;
            _raggio = (_D / 1000) / 2;

            selbeZa.csiComponent comp = csiObj.component;

            // var tipologia: del tratto
            string _Articolo = "", _Marca = "", _Modello = "";
            selbeZa.csiTipologia tipologia = csiObj.getTipologia();
            // Without a tipologia the trade fields and _DN stay empty and the shape stays
            // "Circolare cava".
            if (tipologia != null)
            {
                _Articolo = tipologia.Articolo;
                _Marca = tipologia.Marca;
                _Modello = tipologia.Modello;

                _DN = tipologia.getParameterS("DN");

                if (tipologia.Forma2D != null)
                {
                    _Forma = tipologia.Forma2D.Tipo;
                    // Only the box shape reads its two sides, requested in mm, from the 2D form;
                    // any other Tipo leaves _Base and _Altezza at 100.
                    if (tipologia.Forma2D.Tipo.Equals("Scatolare"))
                    {
                        _Base = tipologia.Forma2D.getLunghezza(selbeZa.uSdM_L.mm);
                        _Altezza = tipologia.Forma2D.getLarghezza(selbeZa.uSdM_L.mm);
                    }
                }
            }

            // parametri addizionali
            double _K = csiObj.getVarD("K");
            // Type 1001 objects always get a roughness of 100, whatever K holds.
            if (csiObj.csiType() == 1001) _K = 100.0;

            // punti di coordinate assolute iniziali e finali delle tratte dei tubi
            selbeZa.point3D[] pts = csiObj.loadCoords(0);
            // At least two points are needed for one segment, so a shorter or missing polyline
            // produces no pipe at all.
            if (pts == null || pts.Length < 2) return;

            // reference points
            var ps = new System.Drawing.PointF[pts.Length];
            // Copies only the plan coordinates; each point's z is still read from pts when
            // elevations are computed.
            for (int i = 1; i <= pts.Length; i++) ps[i - 1] = new PointF((float)pts[i - 1].x, (float)pts[i - 1].y);

            // get territorio for calc quote
            selbeZa.csiTerritorio territorio = (selbeZa.csiTerritorio)component.getTerritorio();

            // newPipeSegment
            for (int i = 1; i < ps.Length; i++)
            {
                double _x1 = ps[i - 1].X, _y1 = ps[i - 1].Y, _z1 = 0;
                double x2 = ps[i].X, y2 = ps[i].Y, z2 = 0;
                // Without a terrain both ends stay at z = 0, so the segment is level and _incl is
                // 0.
                if (territorio != null)
                {
                    // load from territorio quote terreno posizione iniziale e finale
                    _z1 = territorio.getZ(_x1, _y1, selbeZa.uSdM.m, false);
                    z2 = territorio.getZ(x2, y2, selbeZa.uSdM.m, false);

                    // z relativa del tubo
                    _z1 -= pts[i - 1].z;
                    // Each end is placed pts.z below the terrain height at that point: ground
                    // 120.0 and z 1.5 give 118.5.
                    z2 -= pts[i].z;
                }
                // Worked example: ends (0,0) and (3,4) give _L = 5 and _angle of about 53.13
                // degrees; ends at 118.5 and 118.0 give _incl = -0.1.
                double _L = Math.Sqrt(Math.Pow((x2 - _x1), 2) + Math.Pow((y2 - _y1), 2));
                double _angle = Math.Atan2((y2 - _y1), (x2 - _x1)) * 180 / Math.PI;
                double _incl = (z2 - _z1) / _L;

                // instance
                var _instance = model.Instances;

                // pipe
                var pipe = _instance.New<IfcPipeSegment>(s => s.Name = _Nome);

                // aggiunge al parent object
                parent.AddElement(pipe);

                // shape profile
                if (_Forma.Equals("Circolare cava"))
                {
                    // Circle profile in metres from the conversions above, centred on its own
                    // origin.
                    _prof = _instance.New<IfcCircleHollowProfileDef>(pr =>
                    {
                        pr.ProfileType = IfcProfileTypeEnum.AREA;
                        pr.Radius = _raggio;
                        pr.WallThickness = _spessore;
                        pr.Position = _instance.New<IfcAxis2Placement2D>(a2p => { a2p.Location = _instance.New<IfcCartesianPoint>(p => p.SetXY(0, 0)); });
                    });
                }
                else if (_Forma.Equals("Scatolare"))
                {
                    // Box profile whose outer sides are _Base and _Altezza as taken from the 2D
                    // form.
                    _prof = _instance.New<IfcRectangleHollowProfileDef>(pr =>
                    {
                        pr.ProfileType = IfcProfileTypeEnum.AREA;
                        pr.XDim = _Base;
                        pr.YDim = _Altezza;
                        pr.WallThickness = _spessore;
                        pr.Position = _instance.New<IfcAxis2Placement2D>(a2p => { a2p.Location = _instance.New<IfcCartesianPoint>(p => p.SetXY(0, 0)); });
                    });
                }

                // shape body
                var body = _instance.New<IfcExtrudedAreaSolid>(b =>
                {
                    // The profile is pushed along its local z by the segment's plan length, so the
                    // body's direction in the model comes only from the placement set further
                    // down.
                    b.Depth = _L;
                    b.SweptArea = _prof;
                    b.ExtrudedDirection = _instance.New<IfcDirection>(); // Always up (z)
                    b.ExtrudedDirection.SetXYZ(0, 0, 1);
                    b.Position = _instance.New<IfcAxis2Placement3D>(p => { p.Location = _instance.New<IfcCartesianPoint>(c => c.SetXYZ(0, 0, 0)); });
                });

                // shape representation
                var shape = _instance.New<IfcShapeRepresentation>(s =>
                {
                    // First() returns the 3D context that InitializeProject creates first; without
                    // a context in the model it throws.
                    s.ContextOfItems = _instance.OfType<IfcGeometricRepresentationContext>().First(); // first 3D context
                    s.RepresentationType = "SweptSolid"; // Set the solid flag
                    s.RepresentationIdentifier = "Body";
                    s.Items.Add(body);
                });

                // sets shape color style
                _instance.New<IfcStyledItem>(styleItem =>
                {
                    // Every pipe body gets its own new orange surface style, RGB (1, 0.5, 0),
                    // visible from both sides.
                    styleItem.Item = body;
                    styleItem.Styles.Add(_instance.New<IfcSurfaceStyle>(style =>
                    {
                        style.Side = Xbim.Ifc4.Interfaces.IfcSurfaceSide.BOTH;
                        style.Styles.Add(_instance.New<IfcSurfaceStyleRendering>(rendering =>
                        {
                            rendering.SurfaceColour = _instance.New<IfcColourRgb>(colour =>
                            {
                                colour.Name = "Orange";
                                colour.Red = 1.0D;
                                colour.Green = 0.5D;
                                colour.Blue = 0.0;
                            });
                        }));
                    }));
                });

                // add pipe to product representation (shape structure)
                pipe.Representation = _instance.New<IfcProductDefinitionShape>(r => r.Representations.Add(shape));

                // set pipe position
                pipe.ObjectPlacement = _instance.New<IfcLocalPlacement>(p =>
                {
                    p.RelativePlacement = _instance.New<IfcAxis2Placement3D>(a =>
                    {
                        // The segment's local origin is its start point with the elevation
                        // computed above.
                        a.Location = _instance.New<IfcCartesianPoint>(c => c.SetXYZ(_x1, _y1, _z1));
                        a.RefDirection = _instance.New<IfcDirection>();
                        a.RefDirection.SetXYZ(0, 0, 1);
                        a.Axis = _instance.New<IfcDirection>();
                        a.Axis.SetXYZ(Math.Cos(_angle * Math.PI / 180), Math.Sin(_angle * Math.PI / 180), Math.Tan(_incl));
                    });
                });

                // set layer
                var layerAssignment = _instance.New<IfcPresentationLayerAssignment>(layer =>
                {
                    // Each segment's shape goes into a new layer assignment named "Elementi
                    // tubazioni", so one layer entity is written per segment.
                    layer.Name = "Elementi tubazioni";
                    layer.AssignedItems.Add(shape);
                });

                // set material
                var material = _instance.New<IfcMaterial>();
                // A new material named PVC is created and linked for every segment.
                material.Name = "PVC";
                var rel_material = _instance.New<IfcRelAssociatesMaterial>();
                rel_material.RelatingMaterial = material;
                rel_material.RelatedObjects.Add(pipe);

                // define quantity lunghezza
                var ifcQuantityLength = model.Instances.New<IfcQuantityLength>(qa =>
                {
                    qa.Name = "Length";
                    qa.Description = "";
                    // The quantity carries its own new metre unit instance.
                    qa.Unit = (IfcNamedUnit)model.Instances.New<IfcSIUnit>(siu =>
                    {
                        siu.UnitType = IfcUnitEnum.LENGTHUNIT;
                        siu.Name = IfcSIUnitName.METRE;
                    });

                    // The length is the plan length _L, so a sloped segment reports its horizontal
                    // extent.
                    qa.LengthValue = _L;
                });

                // define quantity superficie sezione
                var ifcQuantityNetCrossSectionArea = model.Instances.New<IfcQuantityArea>(qa =>
                {
                    qa.Name = "NetCrossSectionArea";
                    qa.Description = "";
                    qa.Unit = (IfcNamedUnit)model.Instances.New<IfcSIUnit>(siu =>
                    {
                        siu.UnitType = IfcUnitEnum.AREAUNIT;
                        siu.Name = IfcSIUnitName.SQUARE_METRE;
                    });

                    // Computed as pi times _raggio squared: _raggio = 0.055 gives about 0.0095
                    // square metres. The same formula runs for box profiles.
                    qa.AreaValue = Math.PI * _raggio * _raggio;
                });
                
                // define Element Quantity (IfcElementQuantity)
                var ifcElementQuantity = model.Instances.New<IfcElementQuantity>(eq =>
                {
                    // Both quantities are grouped in this set, which the relation below binds to
                    // the pipe.
                    eq.Name = "Qto_PipeSegmentBaseQuantities";
                    eq.Description = "pipe quantity";
                    eq.Quantities.Add(ifcQuantityLength);
                    eq.Quantities.Add(ifcQuantityNetCrossSectionArea);
                });

                // define pipe association to Element Quantity by IfcRelDefinesByProperties
                var rdbpqt = model.Instances.New<IfcRelDefinesByProperties>(rdbp =>
                {
                    rdbp.Name = "Pipe Association";
                    rdbp.Description = "IfcElementQuantity associated to pipe";
                    rdbp.RelatedObjects.Add(pipe);
                    rdbp.RelatingPropertyDefinition = ifcElementQuantity;
                });

                // define standard pset Occurrence
                List<IfcProperty> propsOccurence = new List<IfcProperty>();
                propsOccurence.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "InteriorRoughnessCoefficient";
                    p.NominalValue = new IfcNumericMeasure(_K);
                }));
                propsOccurence.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "InvertElevation";
                    // InvertElevation is always written as 0.0.
                    p.NominalValue = new IfcNumericMeasure(0.0);
                }));

                //now associate the pset with the occurrence
                var props_occurence = model.Instances.New<IfcRelDefinesByProperties>(rel =>
                {
                    rel.RelatedObjects.Add(pipe);
                    rel.RelatingPropertyDefinition = model.Instances.New<IfcPropertySet>(pset =>
                    {
                        pset.Name = "Pset_PipeSegmentOccurence";
                        pset.HasProperties.AddRange(propsOccurence);
                    });
                });

                // define pset type common
                var prop_type_status = model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "Status";
                    p.NominalValue = new IfcText("New");
                });

                var prop_type_ref = model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "Reference";
                    // Reference holds the object's link name as text.
                    p.NominalValue = new IfcText(csiObj.getLinkName());
                });

                var prop_type_diameter_in = model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "InnerDiameter";
                    // Inner and outer diameters are written as read, before any division by 1000.
                    p.NominalValue = new IfcNumericMeasure(_Di);
                });

                var prop_type_diameter_out = model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "OuterDiameter";
                    p.NominalValue = new IfcNumericMeasure(_D);
                });

                var prop_type_diameter_nom = model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "NominalDiameter";
                    // NominalDiameter is stored as text and is empty when there is no tipologia.
                    p.NominalValue = new IfcText(_DN);
                });

                //define a property set to hold our common property
                List<IfcProperty> propsTypeCommon = new List<IfcProperty>();
                propsTypeCommon.Add(prop_type_status);
                propsTypeCommon.Add(prop_type_ref);
                propsTypeCommon.Add(prop_type_diameter_in);
                propsTypeCommon.Add(prop_type_diameter_out);
                propsTypeCommon.Add(prop_type_diameter_nom);

                //now associate the pset with the pipe
                model.Instances.New<IfcRelDefinesByProperties>(rel =>
                {
                    rel.RelatedObjects.Add(pipe);
                    rel.RelatingPropertyDefinition = model.Instances.New<IfcPropertySet>(pset =>
                    {
                        pset.Name = "Pset_PipeSegmentTypeCommon";
                        pset.HasProperties.AddRange(propsTypeCommon);
                    });
                });

                // define pset tipologia tubo
                List<IfcProperty> propsType = new List<IfcProperty>();
                // Option 4 adds Articolo; the other entries of this set are always written.
                if (getOption(4))
                {
                    propsType.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                    {
                        p.Name = "Articolo";
                        p.NominalValue = new IfcText(_Articolo);
                    }));
                }
                propsType.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "Marca";
                    p.NominalValue = new IfcText(_Marca);
                }));
                propsType.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "Modello";
                    p.NominalValue = new IfcText(_Modello);
                }));
                propsType.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "Diametro";
                    // Diametro is the outer diameter in metres, e.g. 0.11 for _D = 110.
                    p.NominalValue = new IfcNumericMeasure(2.0 * _raggio);
                }));
                propsType.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "Spessore";
                    p.NominalValue = new IfcNumericMeasure(_spessore);
                }));
                propsType.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "Scabrezza";
                    p.NominalValue = new IfcNumericMeasure(_K);
                }));
                // Type 115 objects also carry three runoff values read straight from the object.
                if (csiObj.csiType() == 115)
                {
                    propsType.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                    {
                        p.Name = "Area colante";
                        p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("Ac"));
                    }));
                    propsType.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                    {
                        p.Name = "Coefficiente di deflusso";
                        p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("Phi"));
                    }));
                    propsType.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                    {
                        p.Name = "Pendenza media [%]";
                        p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("pendenza"));
                    }));
                }

                // connetti a tubo segmento
                model.Instances.New<IfcRelDefinesByProperties>(rel =>
                {
                    rel.RelatedObjects.Add(pipe);
                    rel.RelatingPropertyDefinition = model.Instances.New<IfcPropertySet>(pset =>
                    {
                        // Each segment of the same object gets its own copy of this property set.
                        pset.Name = "EdsPipeProperties";
                        pset.HasProperties.AddRange(propsType);
                    });
                });

                // risultati di calcolo
                if (getOption(3))
                {
                    //define pset user calc
                    List<IfcProperty> calc = new List<IfcProperty>();

                    // Only types 124 and 115 add entries; for any other type the list stays empty
                    // and a set named EdsPipeCalc with no properties is still attached.
                    if (csiObj.csiType() == 124)
                    {
                        calc.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                        {
                            p.Name = "Perdita di carico [m]";
                            p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("DH"));
                        }));
                        calc.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                        {
                            p.Name = "Portata di progetto [l/s]";
                            p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("Qo"));
                        }));
                    }
                    else if (csiObj.csiType() == 115)
                    {
                        calc.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                        {
                            p.Name = "Portata di progetto [mc/s]";
                            p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("Qo"));
                        }));
                        calc.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                        {
                            p.Name = "Portata di pioggia [mc/s]";
                            p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("Qpt"));
                        }));
                        calc.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                        {
                            p.Name = "Velocità massima [m/s]";
                            p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("Vmax"));
                        }));
                        calc.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                        {
                            p.Name = "Tirante massimo [m]";
                            // Hmax is divided by 100 before being stored under a name marked [m],
                            // so 35 becomes 0.35.
                            p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("Hmax") / 100.0);
                        }));
                        calc.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                        {
                            p.Name = "Pendenza di calcolo [%]";
                            p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("pendenza_calcolo"));
                        }));
                    }

                    // connetti a tubo segmento
                    model.Instances.New<IfcRelDefinesByProperties>(rel =>
                    {
                        rel.RelatedObjects.Add(pipe);
                        rel.RelatingPropertyDefinition = model.Instances.New<IfcPropertySet>(pset =>
                        {
                            pset.Name = "EdsPipeCalc";
                            pset.HasProperties.AddRange(calc);
                        });
                    });
                }
            }
        }
        /// <summary>
        /// Builds one IfcFlowStorageDevice for a chamber object, attaches it to the site and
        /// returns it. The body is a hollow extruded solid sized from fixed defaults and the
        /// chamber height. Its colour comes from the object's style and it stands at the object's
        /// first plan point. It gets one property set and, under option 3, calculation results. The
        /// object must be a csiPozzetto, since the casts to it are used without a null check.
        /// </summary>
        private static IfcFlowStorageDevice CreatePozzetto(IModel model, selbeZa.csiObject csiObj, IfcSpatialStructureElement parent)
        {
            // Radius, wall and plan sizes keep these values; only the height and, for "Cubo", the
            // rotation come from the object.
            double _raggio = 0.5, _spessore = 0.1, _lunghezza = 1, _larghezza = 1, _altezza = 1.5;
            string _nome = csiObj.getVarS("Nome");
            double _x = csiObj.getX(0);
            double _y = csiObj.getY(0);
            double _z = ((selbeZa.csiProduct)(csiObj as selbeZa.csiPozzetto)).getZ(0);

            // default
            string tipo = "Cilindro";
            IfcProfileDef _prof = null;

            // init default geom
            _raggio = 0.5;
            _lunghezza = 1;
            _larghezza = 1;

            // get funzione
            string _funzione = csiObj.getVarS("Funzione");

            // get tipologia
            string _articolo = "", _marca = "", _modello = "", _tipologia = "";
            selbeZa.csiTipologia tipologia = csiObj.getTipologia();
            // The tipologia is used only when it has a 3D form; otherwise the shape stays
            // "Cilindro" and the text fields stay empty.
            if (tipologia != null && tipologia.Forma3D != null)
            {
                _tipologia = tipologia.Nome;
                tipo = tipologia.Forma3D.Tipo;
                _marca = tipologia.Marca;
                _modello = tipologia.Modello;
                _articolo = tipologia.Articolo;
            }

            // get colore da stile
            int _red = 255, _green = 255, _blue = 255; // bianco
            // The style is looked up by the object's "Stile" name; when none is found the colour
            // stays white.
            selbeZa.csiStile stile = csiObj.component.getStile(csiObj.getVarS("Stile"));
            if (stile != null)
            {
                _red = stile.Colore3D.Red;
                _green = stile.Colore3D.Green;
                _blue = stile.Colore3D.Blue;
            }

            // instance
            var _instance = model.Instances;

            // pozzetto
            var pozzetto = _instance.New<IfcFlowStorageDevice>(c => c.Name = _nome);

            // aggiunge al parent object
            parent.AddElement(pozzetto);

            // geom
            if (tipo == "Cilindro") _prof = _instance.New<IfcCircleHollowProfileDef>(pr =>
            {
                // "Cilindro" uses a hollow circle of radius 0.5 with a 0.1 wall; "Cubo" uses a 1
                // by 1 hollow box with the same wall.
                pr.ProfileType = IfcProfileTypeEnum.AREA;
                pr.Radius = _raggio;
                pr.WallThickness = _spessore;
                pr.Position = _instance.New<IfcAxis2Placement2D>(a2p => { a2p.Location = _instance.New<IfcCartesianPoint>(p => p.SetXY(0, 0)); });
            });
            else if (tipo == "Cubo") _prof = _instance.New<IfcRectangleHollowProfileDef>(pr =>
            {
                pr.ProfileType = IfcProfileTypeEnum.AREA;
                pr.XDim = _lunghezza;
                pr.YDim = _larghezza;
                pr.WallThickness = _spessore;
                pr.Position = _instance.New<IfcAxis2Placement2D>(a2p => { a2p.Location = _instance.New<IfcCartesianPoint>(p => p.SetXY(0, 0)); });
            });

            // altezza da csiObj
            _altezza = (csiObj as selbeZa.csiPozzetto).Altezza;

            // body
            var body = _instance.New<IfcExtrudedAreaSolid>(b =>
            {
                // The extrusion depth is the chamber's Altezza, so the solid rises by that height
                // from its placement point.
                b.Depth = _altezza;
                b.SweptArea = _prof;
                b.ExtrudedDirection = _instance.New<IfcDirection>(); // Always up (z)
                b.ExtrudedDirection.SetXYZ(0, 0, 1);
                b.Position = _instance.New<IfcAxis2Placement3D>(p => { p.Location = _instance.New<IfcCartesianPoint>(c => c.SetXYZ(0, 0, 0)); });
            });

            // shape
            var shape = _instance.New<IfcShapeRepresentation>(s =>
            {
                // Takes the 3D context InitializeProject creates first, as CreatePipe does.
                s.ContextOfItems = _instance.OfType<IfcGeometricRepresentationContext>().First(); // first 3D context
                s.RepresentationType = "SweptSolid"; // Set the solid flag
                s.RepresentationIdentifier = "Body";
                s.Items.Add(body);
            });

            // sets style body
            _instance.New<IfcStyledItem>(styleItem =>
            {
                styleItem.Item = body;
                styleItem.Styles.Add(_instance.New<IfcSurfaceStyle>(style =>
                {
                    style.Side = Xbim.Ifc4.Interfaces.IfcSurfaceSide.BOTH;
                    style.Styles.Add(_instance.New<IfcSurfaceStyleRendering>(rendering =>
                    {
                        rendering.SurfaceColour = _instance.New<IfcColourRgb>(colour =>
                        {
                            colour.Name = "EdsColor";
                            // Style channels are scaled from 0-255 to 0-1: 255 gives 1.0 and 128
                            // about 0.502.
                            colour.Red = _red / 255.0;
                            colour.Green = _green / 255.0;
                            colour.Blue = _blue / 255.0;
                        });
                    }));
                }));
            });

            // shape su pozzetto
            pozzetto.Representation = _instance.New<IfcProductDefinitionShape>(r => r.Representations.Add(shape));

            // position
            double _dirX = 0, _dirY = 1;
            // Only box chambers turn: getRotZ is in degrees, so 0 gives a reference direction of
            // (1, 0, 0) and 90 gives about (0, 1, 0); cylinders keep (0, 1, 0).
            if (tipo == "Cubo")
            {
                double rot = (csiObj as selbeZa.csiProduct).getRotZ();
                _dirX = Math.Cos(rot * Math.PI / 180);
                _dirY = Math.Sin(rot * Math.PI / 180);
            }
            // set elevation
            _z = (csiObj as selbeZa.csiPozzetto).qt - ((selbeZa.csiProduct)(csiObj as selbeZa.csiPozzetto)).Z - _altezza;
            // The base sits at qt minus Z minus the height, so the top of the solid ends at qt
            // minus Z: qt 100.0, Z 0.3 and Altezza 1.5 put the base at 98.2 and the top at 99.8.
            pozzetto.ObjectPlacement = _instance.New<IfcLocalPlacement>(p =>
            {
                p.RelativePlacement = _instance.New<IfcAxis2Placement3D>(a =>
                {
                    a.Location = _instance.New<IfcCartesianPoint>(c => c.SetXYZ(_x, _y, _z));
                    a.RefDirection = _instance.New<IfcDirection>();
                    a.RefDirection.SetXYZ(_dirX, _dirY, 0);
                    a.Axis = _instance.New<IfcDirection>();
                    // The axis stays vertical, so the chamber extrudes straight up whatever its
                    // rotation.
                    a.Axis.SetXYZ(0, 0, 1);
                });
            });

            // layer
            var layerAssignment = _instance.New<IfcPresentationLayerAssignment>(layer =>
            {
                // Each chamber's shape goes into a new layer assignment named "Elementi pozzetti".
                layer.Name = "Elementi pozzetti";
                layer.AssignedItems.Add(shape);
            });

            // Pset props
            List<IfcProperty> _props = new List<IfcProperty>();

            // articolo
            if (getOption(4))
            {
                // Option 4 controls Articolo here as it does for pipes.
                _props.Add(_instance.New<IfcPropertySingleValue>(p =>
                {
                    p.Name = "Articolo";
                    p.NominalValue = new IfcText(_articolo);
                }));
            }
            // marca
            _props.Add(_instance.New<IfcPropertySingleValue>(p =>
            {
                p.Name = "Marca";
                p.NominalValue = new IfcText(_marca);
            }));
            // modello
            _props.Add(_instance.New<IfcPropertySingleValue>(p =>
            {
                p.Name = "Modello";
                p.NominalValue = new IfcText(_modello);
            }));
            // diametro
            _props.Add(_instance.New<IfcPropertySingleValue>(p =>
            {
                p.Name = "Diametro";
                // Diametro and Spessore report the fixed defaults, 1.0 and 0.1, not values from
                // the tipologia.
                p.NominalValue = new IfcNumericMeasure(2.0 * _raggio);
            }));
            // nominal thickness
            _props.Add(_instance.New<IfcPropertySingleValue>(p =>
            {
                p.Name = "Spessore";
                p.NominalValue = new IfcNumericMeasure(_spessore);
            }));

            // nuovi parametri
            _props.Add(_instance.New<IfcPropertySingleValue>(p =>
            {
                p.Name = "Altezza";
                // Altezza is the chamber height also used as the extrusion depth.
                p.NominalValue = new IfcNumericMeasure(_altezza);
            }));
            _props.Add(_instance.New<IfcPropertySingleValue>(p =>
            {
                p.Name = "Tipologia";
                p.NominalValue = new IfcText(_tipologia);
            }));
            _props.Add(_instance.New<IfcPropertySingleValue>(p =>
            {
                p.Name = "Funzione";
                p.NominalValue = new IfcText(_funzione);
            }));
            model.Instances.New<IfcRelDefinesByProperties>(rel =>
            {
                rel.RelatedObjects.Add(pozzetto);
                rel.RelatingPropertyDefinition = model.Instances.New<IfcPropertySet>(pset =>
                {
                    // Marca, Modello and Tipologia are empty when the tipologia has no 3D form.
                    pset.Name = "EdsPozzettoProperties";
                    pset.HasProperties.AddRange(_props);
                });
            });

            // risultati di calcolo
            if (getOption(3))
            {
                //define pset user calc
                List<IfcProperty> _calc = new List<IfcProperty>();
                // Only type 143 chambers have calculation values, read straight from the object.
                if (csiObj.csiType() == 143)
                {
                    _calc.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                    {
                        p.Name = "Quota piezometrica [m]";
                        p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("H"));
                    }));
                    _calc.Add(model.Instances.New<IfcPropertySingleValue>(p =>
                    {
                        p.Name = "Portata erogata [l/s]";
                        p.NominalValue = new IfcNumericMeasure(csiObj.getVarD("Q"));
                    }));
                }

                // add props calc
                if (_calc.Count > 0)
                    model.Instances.New<IfcRelDefinesByProperties>(rel =>
                    {
                        // The calculation set is attached only when it holds entries, so other
                        // chamber types get no EdsPozzettoCalc set.
                        rel.RelatedObjects.Add(pozzetto);
                        rel.RelatingPropertyDefinition = model.Instances.New<IfcPropertySet>(pset =>
                        {
                            pset.Name = "EdsPozzettoCalc";
                            pset.HasProperties.AddRange(_calc);
                        });
                    });
            }

            // The device is returned already attached to the site, with all its relations created.
            return pozzetto;
        }
    }
}
