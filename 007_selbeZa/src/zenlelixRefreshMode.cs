/*
 * Holds three refresh flags, and isRefreshDrawMode reports true when the 2D or 3D drawing needs
 * refreshing, ignoring bExtension.
 */
namespace selbeZa
{
    public class zenlelixRefreshMode
    {
        public bool bExtension;
        public bool bDraw2D;
        public bool bDraw3D;

        public zenlelixRefreshMode(bool bExtension, bool bDraw2D, bool bDraw3D)
        {
            this.bExtension = bExtension;
            this.bDraw2D = bDraw2D;
            this.bDraw3D = bDraw3D;
        }

        public bool isRefreshDrawMode() => bDraw2D || bDraw3D;
    }
}
