// Stand-in for the Xbim toolkit's IFC4 entities (Xbim.Ifc4.*), written from what 003_Net2Ifc
// creates: the project, site, pipe segments and storage devices with their placement, swept-solid
// shape, style, layer, material, quantities and property sets. Each class sits in the namespace
// of its IFC4 schema and gives its explicit attributes, inherited ones first, in the order of the
// IFC4 schema, so that the model writes them to STEP; attributes that no caller sets are written
// unset ($). AddSite and AddElement create the aggregation and containment relationships. No
// inverse attributes, derived values, where-rules or geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.UtilityResource;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.PresentationDefinitionResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.QuantityResource;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.SharedBldgServiceElements;

namespace Xbim.Ifc4.Interfaces
{
    /// <summary>
    /// Each of these enums holds only a few of the values of the IFC4 enumeration of the same name,
    /// whereas Xbim defines every value of each one.
    /// </summary>
    public enum IfcSurfaceSide { BOTH }
    public enum IfcUnitEnum { AREAUNIT, LENGTHUNIT, PLANEANGLEUNIT }
    public enum IfcSIUnitName { METRE, RADIAN, SQUARE_METRE }
    public enum IfcProfileTypeEnum { AREA }
}

namespace Xbim.Ifc4.UtilityResource
{
    /// <summary>A GlobalId: a new GUID written in the 22 characters of IFC's base 64.</summary>
    public struct IfcGloballyUniqueId : StepWriter.IStepValue
    {
        private const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";

        private IfcGloballyUniqueId(string value)
        {
            Value = value;
        }

        internal string Value { get; }

        internal static IfcGloballyUniqueId NewId()
        {
            byte[] b = Guid.NewGuid().ToByteArray();
            var c = new char[22];
            // 128 bits: the first character takes the top 2, the others 6 each.
            System.Numerics.BigInteger n = new System.Numerics.BigInteger(b.Concat(new byte[] { 0 }).ToArray());
            for (int i = 21; i >= 0; i--)
            {
                c[i] = Digits[(int)(n % 64)];
                n /= 64;
            }
            return new IfcGloballyUniqueId(new string(c));
        }

        string StepWriter.IStepValue.ToStep()
        {
            return StepWriter.String(Value);
        }
    }
}

namespace Xbim.Ifc4.MeasureResource
{
    public interface IfcValue
    {
    }

    public struct IfcText : IfcValue, StepWriter.IStepValue
    {
        public IfcText(string value) { Value = value; }
        internal string Value { get; }
        string StepWriter.IStepValue.ToStep() { return "IFCTEXT(" + StepWriter.String(Value ?? "") + ")"; }
    }

    public struct IfcNumericMeasure : IfcValue, StepWriter.IStepValue
    {
        public IfcNumericMeasure(double value) { Value = value; }
        internal double Value { get; }
        string StepWriter.IStepValue.ToStep() { return "IFCNUMERICMEASURE(" + StepWriter.Real(Value) + ")"; }
    }

    public class IfcUnitAssignment : PersistEntity
    {
        public List<IfcNamedUnit> Units { get; } = new List<IfcNamedUnit>();
        internal override void GetAttributes(List<object> a) { a.Add(Units); }
    }

    public abstract class IfcNamedUnit : PersistEntity
    {
        public IfcUnitEnum UnitType { get; set; }
        /// <summary>
        /// Dimensions has no property in this stub and is always written unset here; Xbim's
        /// IfcNamedUnit exposes Dimensions as a settable attribute.
        /// </summary>
        internal override void GetAttributes(List<object> a) { a.Add(null); a.Add(UnitType); }
    }

    public class IfcSIUnit : IfcNamedUnit
    {
        public IfcSIUnitName Name { get; set; }

        // Dimensions is derived from the name for an SI unit: written *.
        internal override void GetAttributes(List<object> a)
        {
            base.GetAttributes(a);
            a[a.Count - 2] = StepWriter.Derived;
            a.Add(null);
            a.Add(Name);
        }
    }
}

namespace Xbim.Ifc4.Kernel
{
    public abstract class IfcRoot : PersistEntity
    {
        protected IfcRoot()
        {
            GlobalId = IfcGloballyUniqueId.NewId();
        }

        public IfcGloballyUniqueId GlobalId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        // OwnerHistory is optional in IFC4 and not kept.
        internal override void GetAttributes(List<object> a) { a.Add(GlobalId); a.Add(null); a.Add(Name); a.Add(Description); }
    }

    public abstract class IfcObjectDefinition : IfcRoot
    {
    }

    public abstract class IfcObject : IfcObjectDefinition
    {
        /// <summary>
        /// ObjectType has no property in this stub, so it is always written unset; Xbim's IfcObject
        /// lets it be set.
        /// </summary>
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(null); }
    }

    public abstract class IfcContext : IfcObjectDefinition
    {
        public List<IfcRepresentationContext> RepresentationContexts { get; } = new List<IfcRepresentationContext>();
        public IfcUnitAssignment UnitsInContext { get; set; }

        // ObjectType, LongName, Phase, RepresentationContexts, UnitsInContext
        internal override void GetAttributes(List<object> a)
        {
            base.GetAttributes(a);
            a.Add(null); a.Add(null); a.Add(null);
            a.Add(RepresentationContexts.Count > 0 ? RepresentationContexts : null);
            a.Add(UnitsInContext);
        }
    }

    public class IfcProject : IfcContext
    {
        /// <summary>Puts the site under the project (IfcRelAggregates, one for all its sites).</summary>
        public void AddSite(IfcSite site)
        {
            IfcRelAggregates rel = Model.Instances.OfType<IfcRelAggregates>().FirstOrDefault(r => r.RelatingObject == this);
            if (rel == null)
                rel = Model.Instances.New<IfcRelAggregates>(r => r.RelatingObject = this);
            rel.RelatedObjects.Add(site);
        }
    }

    public abstract class IfcProduct : IfcObject
    {
        public IfcObjectPlacement ObjectPlacement { get; set; }
        public IfcProductRepresentation Representation { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(ObjectPlacement); a.Add(Representation); }
    }

    public abstract class IfcRelationship : IfcRoot
    {
    }

    public class IfcRelAggregates : IfcRelationship
    {
        public IfcObjectDefinition RelatingObject { get; set; }
        public List<IfcObjectDefinition> RelatedObjects { get; } = new List<IfcObjectDefinition>();
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(RelatingObject); a.Add(RelatedObjects); }
    }

    public abstract class IfcRelAssociates : IfcRelationship
    {
        // IfcDefinitionSelect: object or property definitions.
        public List<IfcRoot> RelatedObjects { get; } = new List<IfcRoot>();
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(RelatedObjects); }
    }

    public class IfcRelDefinesByProperties : IfcRelationship
    {
        public List<IfcObjectDefinition> RelatedObjects { get; } = new List<IfcObjectDefinition>();
        public IfcPropertySetDefinition RelatingPropertyDefinition { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(RelatedObjects); a.Add(RelatingPropertyDefinition); }
    }

    public abstract class IfcPropertyDefinition : IfcRoot
    {
    }

    public abstract class IfcPropertySetDefinition : IfcPropertyDefinition
    {
    }

    public class IfcPropertySet : IfcPropertySetDefinition
    {
        public List<IfcProperty> HasProperties { get; } = new List<IfcProperty>();
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(HasProperties); }
    }

    public abstract class IfcQuantitySet : IfcPropertySetDefinition
    {
    }
}

namespace Xbim.Ifc4.ProductExtension
{
    public abstract class IfcSpatialElement : IfcProduct
    {
        // LongName
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(null); }
    }

    public abstract class IfcSpatialStructureElement : IfcSpatialElement
    {
        /// <summary>Puts the element in this spatial structure (IfcRelContainedInSpatialStructure, one for all its elements).</summary>
        public void AddElement(IfcProduct element)
        {
            IfcRelContainedInSpatialStructure rel = Model.Instances.OfType<IfcRelContainedInSpatialStructure>().FirstOrDefault(r => r.RelatingStructure == this);
            if (rel == null)
                rel = Model.Instances.New<IfcRelContainedInSpatialStructure>(r => r.RelatingStructure = this);
            rel.RelatedElements.Add(element);
        }

        // CompositionType
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(null); }
    }

    public class IfcSite : IfcSpatialStructureElement
    {
        // RefLatitude, RefLongitude, RefElevation, LandTitleNumber, SiteAddress
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(null); a.Add(null); a.Add(null); a.Add(null); a.Add(null); }
    }

    /// <summary>
    /// Tag has no property in this stub and is always written unset; Xbim's IfcElement exposes a
    /// settable Tag.
    /// </summary>
    public abstract class IfcElement : IfcProduct
    {
        // Tag
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(null); }
    }

    public abstract class IfcDistributionElement : IfcElement
    {
    }

    public class IfcRelContainedInSpatialStructure : IfcRelationship
    {
        public List<IfcProduct> RelatedElements { get; } = new List<IfcProduct>();
        public IfcSpatialElement RelatingStructure { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(RelatedElements); a.Add(RelatingStructure); }
    }

    public class IfcRelAssociatesMaterial : IfcRelAssociates
    {
        public IfcMaterialDefinition RelatingMaterial { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(RelatingMaterial); }
    }

    public class IfcElementQuantity : IfcQuantitySet
    {
        public List<IfcPhysicalQuantity> Quantities { get; } = new List<IfcPhysicalQuantity>();

        // MethodOfMeasurement, Quantities
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(null); a.Add(Quantities); }
    }
}

namespace Xbim.Ifc4.SharedBldgServiceElements
{
    public abstract class IfcDistributionFlowElement : IfcDistributionElement
    {
    }

    public class IfcFlowSegment : IfcDistributionFlowElement
    {
    }

    public class IfcFlowStorageDevice : IfcDistributionFlowElement
    {
    }
}

namespace Xbim.Ifc4.HvacDomain
{
    /// <summary>
    /// PredefinedType has no property in this stub and is always written unset; Xbim's
    /// IfcPipeSegment lets it be set from IfcPipeSegmentTypeEnum.
    /// </summary>
    public class IfcPipeSegment : IfcFlowSegment
    {
        // PredefinedType
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(null); }
    }
}

namespace Xbim.Ifc4.GeometryResource
{
    public abstract class IfcRepresentationItem : PersistEntity
    {
        internal override void GetAttributes(List<object> a) { }
    }

    public abstract class IfcGeometricRepresentationItem : IfcRepresentationItem
    {
    }

    public abstract class IfcPoint : IfcGeometricRepresentationItem
    {
    }

    public class IfcCartesianPoint : IfcPoint
    {
        public List<double> Coordinates { get; } = new List<double>();

        public void SetXY(double x, double y)
        {
            Coordinates.Clear();
            Coordinates.Add(x);
            Coordinates.Add(y);
        }

        public void SetXYZ(double x, double y, double z)
        {
            SetXY(x, y);
            Coordinates.Add(z);
        }

        internal override void GetAttributes(List<object> a) { a.Add(Coordinates); }
    }

    public class IfcDirection : IfcGeometricRepresentationItem
    {
        public List<double> DirectionRatios { get; } = new List<double>();

        public void SetXYZ(double x, double y, double z)
        {
            DirectionRatios.Clear();
            DirectionRatios.Add(x);
            DirectionRatios.Add(y);
            DirectionRatios.Add(z);
        }

        internal override void GetAttributes(List<object> a) { a.Add(DirectionRatios); }
    }

    public abstract class IfcPlacement : IfcGeometricRepresentationItem
    {
        public IfcCartesianPoint Location { get; set; }
        internal override void GetAttributes(List<object> a) { a.Add(Location); }
    }

    public class IfcAxis2Placement2D : IfcPlacement
    {
        public IfcDirection RefDirection { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(RefDirection); }
    }

    public class IfcAxis2Placement3D : IfcPlacement
    {
        public IfcDirection Axis { get; set; }
        public IfcDirection RefDirection { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(Axis); a.Add(RefDirection); }
    }
}

namespace Xbim.Ifc4.GeometricConstraintResource
{
    public abstract class IfcObjectPlacement : PersistEntity
    {
        internal override void GetAttributes(List<object> a) { }
    }

    public class IfcLocalPlacement : IfcObjectPlacement
    {
        public IfcObjectPlacement PlacementRelTo { get; set; }
        public IfcPlacement RelativePlacement { get; set; }
        internal override void GetAttributes(List<object> a) { a.Add(PlacementRelTo); a.Add(RelativePlacement); }
    }
}

namespace Xbim.Ifc4.GeometricModelResource
{
    public abstract class IfcSolidModel : IfcGeometricRepresentationItem
    {
    }

    public abstract class IfcSweptAreaSolid : IfcSolidModel
    {
        public IfcProfileDef SweptArea { get; set; }
        public IfcAxis2Placement3D Position { get; set; }
        internal override void GetAttributes(List<object> a) { a.Add(SweptArea); a.Add(Position); }
    }

    public class IfcExtrudedAreaSolid : IfcSweptAreaSolid
    {
        public IfcDirection ExtrudedDirection { get; set; }
        public double Depth { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(ExtrudedDirection); a.Add(Depth); }
    }
}

namespace Xbim.Ifc4.ProfileResource
{
    /// <summary>
    /// ProfileName has no property in this stub, so it is always written unset; Xbim's
    /// IfcProfileDef lets it be set.
    /// </summary>
    public abstract class IfcProfileDef : PersistEntity
    {
        public IfcProfileTypeEnum ProfileType { get; set; }

        // ProfileType, ProfileName
        internal override void GetAttributes(List<object> a) { a.Add(ProfileType); a.Add(null); }
    }

    public abstract class IfcParameterizedProfileDef : IfcProfileDef
    {
        public IfcAxis2Placement2D Position { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(Position); }
    }

    public class IfcCircleProfileDef : IfcParameterizedProfileDef
    {
        public double Radius { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(Radius); }
    }

    public class IfcCircleHollowProfileDef : IfcCircleProfileDef
    {
        public double WallThickness { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(WallThickness); }
    }

    public class IfcRectangleProfileDef : IfcParameterizedProfileDef
    {
        public double XDim { get; set; }
        public double YDim { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(XDim); a.Add(YDim); }
    }

    public class IfcRectangleHollowProfileDef : IfcRectangleProfileDef
    {
        public double WallThickness { get; set; }

        // WallThickness, InnerFilletRadius, OuterFilletRadius
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(WallThickness); a.Add(null); a.Add(null); }
    }
}

namespace Xbim.Ifc4.RepresentationResource
{
    public abstract class IfcRepresentationContext : PersistEntity
    {
        public string ContextIdentifier { get; set; }
        public string ContextType { get; set; }
        internal override void GetAttributes(List<object> a) { a.Add(ContextIdentifier); a.Add(ContextType); }
    }

    public class IfcGeometricRepresentationContext : IfcRepresentationContext
    {
        public int CoordinateSpaceDimension { get; set; }
        public double? Precision { get; set; }
        // IfcAxis2Placement: a 2D or 3D placement.
        public IfcPlacement WorldCoordinateSystem { get; set; }

        // CoordinateSpaceDimension, Precision, WorldCoordinateSystem, TrueNorth
        internal override void GetAttributes(List<object> a)
        {
            base.GetAttributes(a);
            a.Add(CoordinateSpaceDimension); a.Add(Precision); a.Add(WorldCoordinateSystem); a.Add(null);
        }
    }

    public abstract class IfcRepresentation : PersistEntity
    {
        public IfcRepresentationContext ContextOfItems { get; set; }
        public string RepresentationIdentifier { get; set; }
        public string RepresentationType { get; set; }
        public List<IfcRepresentationItem> Items { get; } = new List<IfcRepresentationItem>();
        internal override void GetAttributes(List<object> a) { a.Add(ContextOfItems); a.Add(RepresentationIdentifier); a.Add(RepresentationType); a.Add(Items); }
    }

    public abstract class IfcShapeModel : IfcRepresentation
    {
    }

    public class IfcShapeRepresentation : IfcShapeModel
    {
    }

    public abstract class IfcProductRepresentation : PersistEntity
    {
        public List<IfcRepresentation> Representations { get; } = new List<IfcRepresentation>();

        // Name, Description, Representations
        internal override void GetAttributes(List<object> a) { a.Add(null); a.Add(null); a.Add(Representations); }
    }

    public class IfcProductDefinitionShape : IfcProductRepresentation
    {
    }
}

namespace Xbim.Ifc4.PresentationDefinitionResource
{
    public abstract class IfcPresentationItem : PersistEntity
    {
        internal override void GetAttributes(List<object> a) { }
    }
}

namespace Xbim.Ifc4.PresentationAppearanceResource
{
    public abstract class IfcColourSpecification : IfcPresentationItem
    {
        public string Name { get; set; }
        internal override void GetAttributes(List<object> a) { a.Add(Name); }
    }

    public class IfcColourRgb : IfcColourSpecification
    {
        public double Red { get; set; }
        public double Green { get; set; }
        public double Blue { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(Red); a.Add(Green); a.Add(Blue); }
    }

    public class IfcStyledItem : IfcRepresentationItem
    {
        /// <summary>
        /// Name has no property in this stub and is always written unset; Xbim's IfcStyledItem
        /// exposes a settable Name.
        /// </summary>
        public IfcRepresentationItem Item { get; set; }
        public List<IfcPresentationStyle> Styles { get; } = new List<IfcPresentationStyle>();

        // Item, Styles, Name
        internal override void GetAttributes(List<object> a) { a.Add(Item); a.Add(Styles); a.Add(null); }
    }

    /// <summary>
    /// Name has no property in this stub and is always written unset; Xbim's IfcPresentationStyle
    /// lets it be set.
    /// </summary>
    public abstract class IfcPresentationStyle : PersistEntity
    {
        // Name
        internal override void GetAttributes(List<object> a) { a.Add(null); }
    }

    public class IfcSurfaceStyle : IfcPresentationStyle
    {
        public IfcSurfaceSide Side { get; set; }
        // IfcSurfaceStyleElementSelect: shading, rendering and the other surface style items.
        public List<IfcPresentationItem> Styles { get; } = new List<IfcPresentationItem>();
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(Side); a.Add(Styles); }
    }

    public class IfcSurfaceStyleShading : IfcPresentationItem
    {
        /// <summary>
        /// Transparency has no property in this stub and is always written unset; Xbim's
        /// IfcSurfaceStyleShading lets it be set.
        /// </summary>
        public IfcColourRgb SurfaceColour { get; set; }

        // SurfaceColour, Transparency
        internal override void GetAttributes(List<object> a) { a.Add(SurfaceColour); a.Add(null); }
    }

    public class IfcSurfaceStyleRendering : IfcSurfaceStyleShading
    {
        // DiffuseColour, TransmissionColour, DiffuseTransmissionColour, ReflectionColour,
        // SpecularColour, SpecularHighlight, ReflectanceMethod (required: NOTDEFINED)
        internal override void GetAttributes(List<object> a)
        {
            base.GetAttributes(a);
            a.Add(null); a.Add(null); a.Add(null); a.Add(null); a.Add(null); a.Add(null);
            a.Add(new StepWriter.Raw(".NOTDEFINED."));
        }
    }
}

namespace Xbim.Ifc4.PresentationOrganizationResource
{
    public class IfcPresentationLayerAssignment : PersistEntity
    {
        public string Name { get; set; }
        // IfcLayeredItem: representations or representation items.
        public List<IPersistEntity> AssignedItems { get; } = new List<IPersistEntity>();

        // Name, Description, AssignedItems, Identifier
        internal override void GetAttributes(List<object> a) { a.Add(Name); a.Add(null); a.Add(AssignedItems); a.Add(null); }
    }
}

namespace Xbim.Ifc4.MaterialResource
{
    public abstract class IfcMaterialDefinition : PersistEntity
    {
    }

    public class IfcMaterial : IfcMaterialDefinition
    {
        /// <summary>
        /// Description and Category have no properties in this stub and are always written unset;
        /// Xbim's IfcMaterial lets both be set.
        /// </summary>
        public string Name { get; set; }

        // Name, Description, Category
        internal override void GetAttributes(List<object> a) { a.Add(Name); a.Add(null); a.Add(null); }
    }
}

namespace Xbim.Ifc4.QuantityResource
{
    public abstract class IfcPhysicalQuantity : PersistEntity
    {
        public string Name { get; set; }
        public string Description { get; set; }
        internal override void GetAttributes(List<object> a) { a.Add(Name); a.Add(Description); }
    }

    public abstract class IfcPhysicalSimpleQuantity : IfcPhysicalQuantity
    {
        public IfcNamedUnit Unit { get; set; }
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(Unit); }
    }

    public class IfcQuantityLength : IfcPhysicalSimpleQuantity
    {
        public double LengthValue { get; set; }

        // LengthValue, Formula
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(LengthValue); a.Add(null); }
    }

    public class IfcQuantityArea : IfcPhysicalSimpleQuantity
    {
        public double AreaValue { get; set; }

        // AreaValue, Formula
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(AreaValue); a.Add(null); }
    }
}

namespace Xbim.Ifc4.PropertyResource
{
    public abstract class IfcProperty : PersistEntity
    {
        public string Name { get; set; }

        // Name, Description
        internal override void GetAttributes(List<object> a) { a.Add(Name); a.Add(null); }
    }

    public abstract class IfcSimpleProperty : IfcProperty
    {
    }

    public class IfcPropertySingleValue : IfcSimpleProperty
    {
        /// <summary>
        /// Unit, like the inherited Description, has no property in this stub and is always written
        /// unset; Xbim's IfcPropertySingleValue and IfcProperty let both be set.
        /// </summary>
        public IfcValue NominalValue { get; set; }

        // NominalValue, Unit
        internal override void GetAttributes(List<object> a) { base.GetAttributes(a); a.Add(NominalValue); a.Add(null); }
    }
}
