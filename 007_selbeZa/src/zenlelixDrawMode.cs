/*
 * Bundles a draw view with the options one drawing pass needs: draw mode, view mode and its name,
 * child and container visibility, quality, a modified-only flag, layout and parent. Each
 * constructor that takes arguments accepts a longer prefix of those options and resets the rest to
 * the same fixed defaults, so a new field has to be set in every such overload to keep them in
 * step. The mode then acts as a key. getLinkView and getViewContext turn drawmode and viewmode
 * into dotted strings, and Equals compares the view's csi object together with both modes.
 */
namespace selbeZa
{
    public class csiDrawMode
    {
        /// <summary>
        /// Leaves every field at its language default, so view is null, the ints are 0 and
        /// bReference is false, unlike the other constructors, which set it true; only the field
        /// initializers for tags, EsportaLayer and tooltip still apply.
        /// </summary>
        public csiDrawMode() {}
        public csiDrawMode(IEdsDrawView view, int drawmode,
            bool bShowChildreen, bool bShowContainer)
        {
            this.view = view;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            // Options this overload does not take get the shared defaults: view mode 0, empty
            // name, no options, no rif, quality 0, all objects rather than only modified ones, no
            // parent, layout 0 and bReference true.
            this.viewmode = 0;
            this.viewmodeName = "";
            this.viewObjectOptions = null;
            rif = null;
            this.qualitymode = 0;
            this.bOnlyModified = false;
            this.parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen,
        bool bShowContainer, int viewmode, string viewmodeName)
        {
            this.view = view;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            this.viewObjectOptions = null;
            rif = null;
            this.qualitymode = 0;
            this.bOnlyModified = false;
            this.parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen,bool bShowContainer, int viewmode,string viewmodeName, object viewObjectOptions)
        {
            this.view = view;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            this.viewObjectOptions = viewObjectOptions;
            rif = null;
            this.qualitymode = 0;
            this.bOnlyModified = false;
            this.parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen,bool bShowContainer, int viewmode,string viewmodeName, object viewObjectOptions, int qualitymode)
        {
            this.view = view;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            this.viewObjectOptions = viewObjectOptions;
            rif = null;
            this.qualitymode = qualitymode;
            this.bOnlyModified = false;
            this.parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen,bool bShowContainer, int viewmode,string viewmodeName, object viewObjectOptions, int qualitymode, bool bOnlyModified)
        {
            this.view = view;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            this.viewObjectOptions = viewObjectOptions;
            rif = null;
            this.qualitymode = qualitymode;
            this.bOnlyModified = bOnlyModified;
            this.parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public IEdsDrawView view;
        public int drawmode;
        public int viewmode;
        public string viewmodeName;
        public bool bShowChildreen;
        public bool bShowContainer;
        public object viewObjectOptions;
        public csiRifInfo rif;
        /// <summary>
        /// Field initializers run before every constructor body, so tags, EsportaLayer and tooltip
        /// always start with these values, while bSimulate and associateView are never set by a
        /// constructor and start as false and null.
        /// </summary>
        public string tags = "";
        public int qualitymode;
        public bool bOnlyModified;
        public int curLayOut;
        public csiObject parent;
        public bool bReference;
        public string EsportaLayer = "Standard";
        public string tooltip = "";
        public bool bSimulate;
        public IEdsView associateView;

        public IEdsCADView cadView()
        {
            // The as cast yields null when view is null or is not a CAD view, so callers must
            // check the result.
            return view as IEdsCADView;
        }

        public IEdsGISView gisView()
        {
            // Likewise null unless view is a GIS view.
            return view as IEdsGISView;
        }

        /// <summary>
        /// Two modes match when their views give the same csi object and drawmode and viewmode
        /// agree; other fields are ignored. Both views must be non-null. This does not override
        /// object.Equals, so Equals(object) and GetHashCode are unaffected.
        /// </summary>
        public bool Equals(csiDrawMode m)
        {
            // Passing a null m throws here, because m.view is read before any comparison.
            return (view.getCsiObject() == m.view.getCsiObject() && drawmode == m.drawmode && viewmode == m.viewmode);
        }

        public string getLinkView()
        {
            // A view mode name is appended only when viewmode is nonzero and the name is not
            // empty, e.g. drawmode 2, viewmode 3, name "Top" gives "2.Top", while viewmode 0 gives
            // just "2".
            if (viewmode != 0 && !viewmodeName.Equals(""))
            {
                return drawmode.ToString() + "." + viewmodeName;
            }
            else
            {
                return drawmode.ToString();
            }
        }

        /// <summary>
        /// Unlike getLinkView this always includes the numeric viewmode, so drawmode 2 with
        /// viewmode 0 gives "2.0" rather than "2".
        /// </summary>
        public string getViewContext() => drawmode.ToString() + "." + viewmode.ToString();
    }
}
