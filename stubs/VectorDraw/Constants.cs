// Stand-in for the VectorDraw constants (VectorDraw.Professional.Constants and the few enums of
// other namespaces that 004_lorveTro names). Only the values the callers name or cast are here.
namespace VectorDraw.Professional.Constants
{
    public enum VdConstFill
    {
        VdFillModeNone = 0,
        VdFillModeSolid = 1,
        VdFillModeHatchFDiagonal = 2,
        VdFillModeHatchCross = 3,
        VdFillModeHatchDiagCross = 4,
        VdFillModeHatchHorizontal = 5,
        VdFillModeHatchVertical = 6,
        VdFillModeImage = 7
    }

    public enum VdConstHorJust
    {
        VdTextHorLeft = 0,
        VdTextHorCenter = 1,
        VdTextHorRight = 2
    }

    /// <summary>
    /// The callers cast 0 for top, 8 for bottom and 24 for centre.
    /// </summary>
    public enum VdConstVerJust
    {
        VdTextVerTop = 0,
        VdTextVerBottom = 8,
        VdTextVerCen = 24
    }

    public enum VdConstPlineFlag
    {
        PlFlagOPEN = 0,
        PlFlagCLOSE = 1
    }

    public enum VdConstSplineFlag
    {
        SFlagSTANDARD = 0
    }

    public enum VdConstDimTextHorRot
    {
        VdDimTxtH_Fix = 0
    }

    public enum VdConstDimTextVerJust
    {
        VdDimTxtV_Center = 0
    }
}

namespace VectorDraw.Actions
{
    public enum StatusCode
    {
        Success,
        Cancel
    }
}

namespace VectorDraw.Render
{
    public class RenderSelect
    {
        public enum SelectingMode
        {
            WindowPolygon,
            CrossingWindowPolygon
        }
    }
}
