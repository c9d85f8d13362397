/*
 * Defines an alignment element, object type 648, shown with icon 460, that counts as linear
 * geometry in four views and always passes its check. Reading a vertex and measuring length are
 * both handed to the shared multiline representation helper, which works on this object's stored
 * geometry.
 */
using System;

namespace selbeZa
{
    internal class csiAllineamento : csiElement, ICsiPolyline
    {
        public csiAllineamento(csiComponent component) : base(component)
        {
        }

        public csiAllineamento(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Objects created with bInit false skip init, so the caller must call init before relying
        /// on anything it sets up.
        /// </summary>
        public csiAllineamento(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "Allineamento";
        }

        public override int csiType()
        {
            return 648;
        }

        public override int getIcon(int mode)
        {
            return 460;
        }

        /// <summary>
        /// The view type is matched exactly and case-sensitively: only "pianta", "profilo",
        /// "schema" and "mappa" get "lineare". Any other string gets an empty string, and a null
        /// view type throws on the Equals call.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta") || viewtype.Equals("profilo") || viewtype.Equals("schema") || viewtype.Equals("mappa"))
                return "lineare";
            else
                return "";
        }

        /// <summary>
        /// Validation never reports a problem for this type, whatever the check mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        #region Grafica

        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            throw new NotImplementedException();
        }

        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            throw new NotImplementedException();
        }

        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotImplementedException();
        }

        public void removeVertex(int index)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The index is forwarded unchanged to the multiline helper, which decides the valid range.
        /// </summary>
        public point3D getVertex(int index)
        {
            return csiRappresentazioneMultiLinea.getVertex(this, index);
        }

        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            throw new NotImplementedException();
        }

        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotImplementedException();
        }

        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotImplementedException();
        }

        public void invertVertex()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Length comes entirely from the multiline helper, and the b3D flag is not passed on to
        /// it.
        /// </summary>
        public double getLunghezza(bool b3D)
        {
            return csiRappresentazioneMultiLinea.getLunghezza(this);
        }

        #endregion
    }
}
