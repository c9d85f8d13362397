/*
 * Models a node of a pressurised water network (junction, source, tank or emitter) as a component
 * object whose values are read and written through named fields with getVar/setVar. The Tipo value
 * drives most behaviour: the tooltip text, which properties are hidden, the style picked at
 * creation, the prompt shown after a graphical insert and the filtered list tables. Graphical
 * creation runs through newGraphObject, which calls onBeforeGraphCreate, hands the command to the
 * component and then calls onAfterGraphCreate; setLocation then places the node. Moving a node
 * with moveLocation calls updateLink, which drags the matching end of every connected pipe segment
 * with it. Drawing builds a CAD block shape from the node's style, or adds a point with an
 * optional bitmap in the GIS view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    // Elementi di rete: Nodo
    public class csiRPNodo : csiObject
    {
        /// <summary>
        /// Category labels for the property grid; the leading letter keeps the groups in this order
        /// when the categories are sorted by name.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPositione = "B) Posizione";
        public const string catGeometria = "C) Geometria";
        public const string catIdrauliche = "D) Caratteristiche idrauliche";
        public const string catRisultati = "R) Risultati";
        public const string catSorgente = "S) Sorgente";
        public const string catSerbatoio = "T) Serbatoio";


        /// <summary>
        /// Builds the object without calling init, so the shared style list and the style fallback
        /// are left untouched; the static add factory uses this form.
        /// </summary>
        public csiRPNodo(csiComponent component) : base(component)
        {

        }

        /// <summary>
        /// Builds the object for the given index and always runs init, which refills the shared
        /// style list.
        /// </summary>
        public csiRPNodo(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiRPNodo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // Lets callers skip init when they only need a bare object.
            if (bInit)
                init();
        }

        /**
        * \brief Imposta i valori di default dell'Oggetto.
        *  
        * Imposta i valori di default dell'Oggetto.
        */
        public override void setDefault()
        {
            // Base defaults come first so the values set below are not overwritten by them.
            base.setDefault();

            HasCoords = true;

            // While the component is loading, the stored name is kept; a generated name is only
            // requested outside loading.
            if (!csiComponent.bLoading)
            {
                // The next free name is computed over the junction, source and tank type codes
                // together, so a new node does not take a name already used by either of the other
                // two types.
                Nome = component.getNextName(
                    new int[] { (int)objectType.OT_RPNODO, (int)objectType.OT_RPSORGENTE, (int)objectType.OT_RPSERBATOIO },
                    "Nome", "");
            }

            // The style defaults to the object name, which must match an entry of the style list
            // for the Stile getter to return it.
            Stile = this.objectName();
        }
        public override void init()
        {
            base.init();

            // Refills the static _ListofStili shared by every node instance with the names of
            // style objects whose Elemento matches this object name.
            _ListofStili = component.fillStringList(_ListofStili, (int)objectType.OT_STILE, "Nome", "Elemento", objectName(), true);
            // An empty or unassigned style is replaced by the object name so drawing has a style
            // to look up.
            if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
                setVar("Stile", objectName());
        }

        public override string objectName()
        {
            return "RPNodo";
        }

        public override string objectListName()
        {
            return "Nodi";
        }

        public override int csiType()
        {
            return (int)objectType.OT_RPNODO;
        }

        /**
        * \brief Ritorna l'indice dell'icona dell'Oggetto.
        *  
        * Ritorna l'indice dell'icona dell'Oggetto.
        *
        * \param mode : modo di disegno
        *
        * \return L'indice dell'icona
        */
        public override int getIcon(int mode)
        {
            // The same icon index is returned for every drawing mode and every node type.
            return 15;
        }

        /**
       * \brief Ritorna il titolo della Tooltip associata all'Oggetto.
       *  
       * Ritorna il titolo della Tooltip associata all'Oggetto.
       *
       *
       * \param mode : modo di disegno
       *
       * \return Il titolo della Tooltip
       */
        public override string getTooltip(csiDrawMode mode)
        {
            // Stays empty for a Tipo not listed below, such as erogatore, so those nodes get an
            // empty tooltip.
            String str = "";

            // For a junction named N1 at Z=12.345 with Qm=0 and H=40 the text is "Nodo.N1",
            // "Quota: 12.35 m", "H: 40 m" on three lines; the flow line only appears when Qm is
            // non-zero.
            if (Tipo == "giunzione")
            {
                str = "Nodo." + Nome;
                str += "\nQuota: " + Z.ToString("0.##") + " m";
                if (Qm != 0)
                {
                    str += "\nQ: " + Qm.ToString("0.##") + " l/s";
                    // The pattern name is appended to the flow line only when one is set.
                    if (!Pattern.Equals(""))
                        str += " Distrizuzione: " + Pattern;
                }
                str += "\nH: " + H.ToString("0.##") + " m";
            }
            else if (Tipo == "sorgente")
            {
                // Source nodes show only the name and the total head Ht on one line.
                str = "Sorgente." + Nome + " (H=" + Ht.ToString("0.##") + " m)";
            }
            else if (Tipo == "serbatoio")
            {
                str = "Serbatoio." + Nome;
            }

            return str;
        }

        /// <summary>
        /// Plain accessor pair for the elevation, used by setLocation so the Z property is set
        /// through one path.
        /// </summary>
        public void setZ(double z)
        {
            Z = z;
        }
        public double getZ()
        {
            return Z;
        }

        /// <summary>
        /// Builds on the base list and only adds names, so anything hidden by the base class stays
        /// hidden for every node type.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<String> lst = new List<string>(base.getHideProperties());

            // Quality, latitude and longitude are hidden for every node type.
            lst.AddRange(new string[] { "Qh2o", "Lat", "Lng" });

            // For a junction the emitter coefficient and total head are hidden; each type hides
            // the fields that do not apply to it.
            if (Tipo == "giunzione")
            {
                lst.AddRange(new string[] { "Ke", "Ht" });
            }

            // A source hides its elevation, demand and pressure, leaving Ht as its defining value.
            if (Tipo == "sorgente")
            {
                lst.AddRange(new string[] { "Ke", "Qm", "Z", "Pr" });
            }

            if (Tipo == "serbatoio")
            {
                lst.AddRange(new string[] { "Ke", "Ht", "Qm" });
            }

            if (Tipo == "erogatore")
            {
                lst.AddRange(new string[] { "Ht", "Qm" });
            }

            // The cast assumes the owning component is a pressurised-network component; outside a
            // simulation the Distribuzione property is also hidden.
            if (!((csiRetiPressione)(this.component)).IsSimulation())
                lst.AddRange(new string[] { "Distribuzione" });


            return lst.ToArray();
        }


        public override String getNewObjectName()
        {
            // Title of the default creation command; the alternative node types are offered by
            // getNewObjectList.
            return "Crea nodo giunzione";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            // These three strings are matched exactly in onBeforeGraphCreate and
            // onAfterGraphCreate, so changing one here means changing it there too.
            return new List<string>() { "Crea nodo sorgente","Crea nodo serbatoio","Crea nodo erogatore"}.ToArray();
        }

        public override String find(object sender, string varname, string value)
        {
            // Any property whose name ends in Distribuzione opens a list of pattern objects to
            // pick from.
            if (varname.EndsWith("Distribuzione"))
            {
                csiObject obj = csiActionCommand.SelectByListEditor(
                    component, this, "Seleziona distribuzione",
                    (int)objectType.OT_RPPATTERN, "",
                    true);

                // If the user cancels and nothing is picked, the current value is returned
                // unchanged.
                return obj != null ? obj.getVarS("Nome") : value;
            }
            return base.find(sender, varname, value);
        }
        public override string getName()
        {
            return Nome;
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }
        /// <summary>
        /// Validation used by the component: in insert mode a name already stored for this type
        /// fails first, then an empty name fails; otherwise the check passes.
        /// </summary>
        public override csiCheck  getCheck(checkMode mode){

	        // The duplicate count only looks at the junction type code, not sources or tanks.
	        if(mode == checkMode.insert && component.getDataCount(csiType(),"Nome", Nome)>0)
		        return csiCheck.getFalse("Nome già presente");

	        if(Nome.Equals(""))
		        return csiCheck.getFalse("Nome non presente");

	        return csiCheck.getTrue();
        }

        /// <summary>
        /// Returns the first node of the given type whose planar distance from pt is strictly below
        /// prec; Z is ignored.
        /// </summary>
        public static csiRPNodo find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] objs = component.getObjects(ot_type);
            // A null array from the component means no objects of that type, and the method
            // returns null.
            if (!object.Equals(objs, null))
            {

                for (int i = 1; i <= objs.Length; i++)
                {
                    csiRPNodo nodo = (csiRPNodo)objs[i - 1];
                    // Example: a node at (10,10) and pt at (13,14) are 5 apart, so the node
                    // matches with prec 6 but not with prec 5.
                    if (Math.Sqrt(Math.Pow(nodo.X - pt.x, 2) + Math.Pow(nodo.Y - pt.y, 2)) < prec)
                        return nodo;
                }
            }
            return null;
        }
        /// <summary>
        /// Looks the name up first among junctions, then sources, then tanks, and returns the first
        /// hit; when no type has it the final cast yields null.
        /// </summary>
        public static csiRPNodo find(csiComponent component, string Nome)
        {
            csiObject obj = component.getObject((int)objectType.OT_RPNODO, "Nome", Nome);
            if (obj != null)
                return (csiRPNodo)obj;

            obj = component.getObject((int)objectType.OT_RPSORGENTE, "Nome", Nome);
            if (obj != null)
                return (csiRPNodo)obj;

            obj = component.getObject((int)objectType.OT_RPSERBATOIO, "Nome", Nome);
            return (csiRPNodo)obj;
        }

        // METODI SPECIFICI
        public override String getStyle()
        {
            return Stile;
        }
        /// <summary>
        /// A node counts as georeferenced only when the application flag for this object's
        /// extension is on and the component itself can be georeferenced.
        /// </summary>
        public virtual bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(this.getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }
        /// <summary>
        /// Factory that builds, defaults, fills and registers a junction in one call; the data row
        /// must exist before setDefault writes into it.
        /// </summary>
        public static csiRPNodo add(csiComponent component, string Name, double X, double Y, string Description, string Tag, double Z, double Qm, string Pattern, double Ke)
        {
            csiRPNodo obj;
            obj = new csiRPNodo(component);
            obj.createDataRow();
            // setDefault may assign a generated name, which the explicit Name below then replaces.
            obj.setDefault();

            obj.Nome = Name;
            obj.X = X;
            obj.Y = Y;
            // Nodes created here are always junctions, the first entry of _ListofTipo.
            obj.Tipo = _ListofTipo[0];
            obj.Descrizione = Description;
            obj.Tag = Tag;
            obj.Z = Z;
            obj.Qm = Qm;
            obj.Pattern = Pattern;
            obj.Ke = Ke;

            // The object only becomes part of the component once added here, after all fields are
            // filled.
            component.addNewObject(obj);
            return obj;
        }
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Every graphical insert starts as a plain node style; the checks below switch type
            // and style for the alternative commands.
            setVar("Stile", "Nodo");

            // The query text is compared against the strings returned by getNewObjectList; a null
            // or different query leaves the node as a junction.
            if (req.query != null && req.query.Equals("Crea nodo sorgente"))
            {
                setVar("Tipo", "sorgente");
                setVar("Stile", "Sorgente");
            }

            if (req.query != null && req.query.Equals("Crea nodo serbatoio"))
            {
                setVar("Tipo", "serbatoio");
                setVar("Stile", "Serbatoio");
            }

            if (req.query != null && req.query.Equals("Crea nodo erogatore"))
            {
                setVar("Tipo", "erogatore");
                setVar("Stile", "Erogatore");
            }

        }
       public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Runs after the insert command; for the plain node command the user is asked for the
            // demand, for the other three types for the elevation.
            if( req.query !=null && req.query.Equals("Crea nodo")){
                String val = ExtConvert.ToString(Qm);
                val = csiActionCommand.getInputNumber(component, this, "Erogazione","",val,250);
                // An empty answer keeps the previous value, so cancelling the prompt leaves Qm as
                // it was.
                if (!val.Equals(""))
                {
                    Qm = ExtConvert.ToDouble(val);
                }
            }
            else if( req.query !=null && req.query.Equals("Crea nodo sorgente"))
            {
                String val = ExtConvert.ToString(Z);
                val = csiActionCommand.getInputNumber(component, this, "Quota", "", val, 250);
                if (!val.Equals(""))
                {
                    Z = ExtConvert.ToDouble(val);
                }
            }
            else if( req.query !=null && req.query.Equals("Crea nodo serbatoio"))
            {
                String val = ExtConvert.ToString(Z);
                val = csiActionCommand.getInputNumber(component, this, "Quota", "", val, 250);
                if (!val.Equals(""))
                {
                    Z = ExtConvert.ToDouble(val);
                }
            }
            else if (req.query != null && req.query.Equals("Crea nodo erogatore"))
            {
                // Emitters are prompted for elevation just like sources and tanks.
                String val = ExtConvert.ToString(Z);
                val = csiActionCommand.getInputNumber(component, this, "Quota", "", val, 250);
                if (!val.Equals(""))
                {
                    Z = ExtConvert.ToDouble(val);
                }
            }
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // The shift is applied to the stored X and Y whatever the drawing mode, then attached
            // pipes are updated.
            this.X += dx;
            this.Y += dy;

            // Without this call connected segments would keep their old end points and appear
            // detached from the moved node.
            updateLink(mode);
        }

        // DISEGNO
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {

	        // Builds an insert command around a prototype object of this type, fetched with index
	        // 0 from the component.
	        req.ac = new csiActionCommand();
	        req.ac.cmd = (int)csiActionCommand.actionCommand.CMD_INSERT;
	        req.ac.target = req.view;
	        req.ac.csiObj = component.getObject(this.csiType(), 0);

	        // The prototype needs its own data row and defaults before the pre-create hook sets
	        // type and style on it.
	        req.ac.csiObj.createDataRow();
	        req.ac.csiObj.setDefault();

	        req.ac.ot_type = this.csiType();
	        req.ac.req = req;
	        req.ac.component = component;

	        // The hook runs on the prototype, not on this instance, so the type and style chosen
	        // there travel with the command.
	        if (req.ac != null && req.ac.csiObj != null)
                req.ac.csiObj.onBeforeGraphCreate(req);

	        // The component carries out the insert command for the view.
	        bool ret = component.switchCommand(req.view ,req.ac);

	        // A boxed bool is never null, so this branch runs on every call: the post-create
	        // prompt is shown and the method returns false.
	        if (!object.Equals(ret, null))
	        {
		        if (req.ac != null && req.ac.csiObj != null)
                    req.ac.csiObj.onAfterGraphCreate(req);

		        return false;
	        }
	        return true;
        }
        /// <summary>
        /// Places the node from a click; in CAD mode it writes CAD coordinates and syncs GIS when
        /// georeferenced, in GIS mode it writes GIS coordinates and syncs CAD.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
	        // The draw object of the view is looked up here.
	        csiObject obj = component.getDrawObject(mode.view);
	        
	        if (mode.drawmode == (int)drawMode.DRAW_CAD)
            {
                this.setX(mode.drawmode, X);
                this.setY(mode.drawmode, Y);
                // Elevation is reset to zero first; the query checks below decide the final value.
                double qu = 0;
                this.setZ(qu);
                if (isGis())
                    csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));
            }

            if (mode.drawmode == (int)drawMode.DRAW_GIS)
            {
                this.setX(mode.drawmode, X);
                this.setY(mode.drawmode, Y);
                double qu = 0;
                this.setZ(qu);

                // The GIS branch always pushes the position to the CAD side, without the isGis
                // check used in the CAD branch.
                csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));

            }


            // Only inserts created from an entity or layer keep the Z passed in; every other path,
            // including a missing request, leaves elevation at zero.
            if (req != null && req.bQuery)
            {
                if (req.query.Equals("Crea da entità") || req.query.Equals("Crea da layer"))
                {
                    this.setZ(Z);
                }
                else
                {
                    double qu = 0;
                    this.setZ(qu);
                }
            }
            else
            {
                double qu = 0;
                this.setZ(qu);
            }

            // For the elevation-driven insert the user is prompted with the current Z; an empty
            // answer keeps it.
            if (req != null && req.bQuery&& req.query.Equals("Crea con quota"))
            {
                String val = csiActionCommand.getInputNumber(component, this,"Quota[m.s.l.m.]", "", ExtConvert.ToString(this.getZ()), 100);
                if (!val.Equals(""))
                {
                    this.setZ(ExtConvert.ToDouble(val));
                }
            }
            // Always reports success to the caller.
            return true;
        }


     /// <summary>
     /// Moves the end of each pipe segment attached to this node to the node's current position in
     /// the given drawing mode.
     /// </summary>
     public void updateLink ( csiDrawMode mode) {

	    // trova il link
	    string Name = this.Nome;
	    // Single quotes are doubled so the name can sit inside the quoted filter text; a name A'1
	    // becomes A''1.
	    string filterName = (Name ?? "").Replace("'", "''");
	        // Only pipe segments are searched; the array allows more link types to be added to the
	        // same loop.
	        int[] link_type = {
			    (int)objectType.OT_RPTRATTO
		    };
			        
	    for (int t=1;t<=link_type.Length;t++) { 
		        // The filter returns segments that start or end at this node, matched on the
		        // escaped name.
		        csiObject[] objects = component.getObjectsFS( link_type[t-1], 
											    "Origine='"+filterName+"' OR Recapito='"+filterName+"'", "" );

		        if(objects != null){
		            foreach(csiObject obj in objects){
					    // The comparison uses the unescaped name; a segment that both starts and
					    // ends here only has its first point moved, because of the else branch.
					    if( obj.getVarS("Origine").Equals(Name)){
						    point3D [] pts = obj.loadCoords( mode.drawmode);
						    
						    // Segments with fewer than two points are skipped, since replacing an
						    // end would leave no line.
						    if(pts != null && pts.Length >=2){
							    // The first point is the origin end; the node's Z is not carried
							    // into the new point.
							    pts[0] =  new point3D(this.getX(mode.drawmode),this.getY( mode.drawmode));
							    obj.saveCoords(mode.drawmode,pts);
							    // Each updated segment is saved and redrawn individually.
							    obj.redraw();
						    }	
					    } else 
					    if( obj.getVarS("Recapito").Equals(Name)){
						    point3D [] pts = obj.loadCoords( mode.drawmode);
						    
						    if(pts != null && pts.Length >=2){
							    // The last point is the delivery end, so intermediate vertices
							    // keep their positions.
							    pts[pts.Length-1] =  new point3D(this.getX(mode.drawmode),this.getY( mode.drawmode));
							    obj.saveCoords(mode.drawmode, pts);
							    obj.redraw();
						    }	
					    }
			    }
		        }
	        }

     }

        /// <summary>
        /// Returns the CAD shape for the node, or null when the style has no block or the block
        /// file is missing.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {

            // Stile
            csiStile obj = component.getStile(Stile);

            // caso nodo vertice
            String block = "EpanetNode.dwg";
            // The default block and unit scale are used unless the style is set to draw a block in
            // plan view.
            double scale = 1;
            if (obj != null)
            {
                if (obj.VistaPianta.Equals("Blocco"))
                {
                    block = obj.BloccoPianta;
                    scale = obj.ScalaBloccoPianta;
                }
            }

            csiShape2D shape = new csiShape2D(this);

            // A style whose block is empty or unassigned makes the node invisible.
            if (block.Equals("") || block.Equals("(non assegnato)"))
                return null; // oggetto non visibile

            if (mode.drawmode == (int)drawMode.DRAW_CAD)
            {

                // A block name with an extension is a file directly under the blocks folder; a
                // bare name such as Nodo points to Nodo\Nodo.xy.dwg in a subfolder of that name.
                string blockFile = component.getBlocksPath() + block;
                if (Path.GetExtension(block).Equals(""))
                    blockFile = component.getBlocksPath() + block + "\\" + block + ".xy.dwg";

                // A missing block file yields no shape, so the node is not drawn in CAD rather
                // than failing.
                if (!File.Exists(blockFile))
                {
                    return null;
                }

                // The block is placed at the origin with equal X and Y scale and no rotation, then
                // moved to the node position.
                shape.setBlock(blockFile, scale, scale, 0, "");
                shape.setTooltip(this.getTooltip(mode));
                // The link ties the drawn block back to this object's type and ID for selection.
                shape.setLink(this.csiType(), this.ID);
                shape.translate(X, Y);
            }

            // In modes other than CAD the shape is returned without a block, tooltip or position.
            return shape;
        }

        public override void draw(csiDrawMode mode)
        {
            // The draw object of the view is used below to get the reference info passed to
            // getShape2D.
            csiObject view = component.getDrawObject(mode.view);

            // The node's layer is created if needed and made current; the previous layer is
            // restored at the end so later objects draw on their own layers.
            mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
            string layerSave = mode.view.changeLayer(this.getLayerName(mode));

            // riferimenti, disegna graffa lato
            component.drawReferences(mode, this.getLink());

	        // CAD
	        if (mode.drawmode==(int)drawMode.DRAW_CAD) {
			    // rif su viewport se non presente creo proiezione
                csiRifInfo rif = this.getRif(view);

                // creo la shape
                csiShape2D shape = this.getShape2D(mode, rif);

			    // A null shape, from a missing block or style, simply draws nothing.
			    if(!object.Equals(shape,null)){
                    shape.draw(mode.cadView());
			    }
		    }

            // disegna GIS
            if (mode.drawmode == (int)drawMode.DRAW_GIS)
            {
                // Tooltip and link are set on the view before adding the point so the GIS point
                // carries them.
                mode.view.setTooltip(this.getTooltip(mode));
                mode.view.setLink(this.getLink());

                Bitmap bmp = null;
                csiStile stile = component.getStile(this.Stile);
                if (!object.Equals(stile, null))
                {
                    // A style without a map image leaves the bitmap null and the point is added
                    // without one.
                    if (!stile.ImmagineMappa.Equals(""))
                    {
                        // A file that cannot be read as an image is ignored and the point is drawn
                        // without a bitmap.
                        try
                        { bmp = (Bitmap)Image.FromFile(component.getMapImagesPath() + stile.ImmagineMappa); }
                        catch
                        {
                        }
                    }
                }
                // The GIS position is read with index 10, the same index the Lat and Lng
                // properties use.
                mode.gisView().addPoint(getX(10), getY(10), bmp);
            }

            // Restores the layer saved before drawing.
            mode.view.changeLayer(layerSave);
        }

        /// <summary>
        /// Adds the node's commands to those of the base class, keyed by title; Dictionary.Add
        /// throws if the base already holds one of these titles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> coll = base.getCommands();
            if (object.Equals(coll, null))
                coll = new Dictionary<string, csiActionCommand>();

            // CAD view
            csiActionCommand obj = new csiActionCommand(this.component, this);
            // The properties command is offered in CAD, list and GIS views.
            obj.cmd = (int)csiActionCommand.actionCommand.CMD_COMMAND;
            obj.ot_type = this.csiType();
            obj.objID = this.ID;
            obj.title = "Proprietà";
            obj.icon = 14;
            obj.bCADView = true;
            obj.bDataListView = true;
            obj.bGISView = true;
            coll.Add(obj.title, obj);

            // Aggiorna
            obj = new csiActionCommand(this.component, this);
            // The refresh command acts on data, runs as a command in CAD and asks for a drawing
            // update.
            obj.cmd = (int)csiActionCommand.actionCommand.CMD_DATA;
            obj.cmd_cad = (int)csiActionCommand.actionCommand.CMD_COMMAND;
            obj.ot_type = this.csiType();
            obj.objID = this.ID;
            obj.title = "Aggiorna";
            obj.icon = 1087;
            obj.bCADView = true;
            obj.bDataEditView = true;
            obj.bGISView = true;
            obj.drawmode = (int)drawMode.DRAW_UPDATE;
            coll.Add(obj.title, obj);

            // CAD view
            obj = new csiActionCommand(this.component, this);
            // The locate command centres the CAD view on the node from the data views.
            obj.cmd = (int)csiActionCommand.actionCommand.CMD_DATA;
            obj.cmd_cad = (int)csiActionCommand.actionCommand.CMD_LOCATE;
            obj.ot_type = this.csiType();
            obj.objID = this.ID;
            obj.title = "Localizza";
            obj.icon = 320;
            obj.bDataEditView = true;
            obj.bDataListView = true;
            coll.Add(obj.title, obj);

            // Grafici
            if (((csiRetiPressione)component).IsSimulation() )
            {
                obj = new csiActionCommand(this.component, this);
                obj.cmd = (int)csiActionCommand.actionCommand.CMD_CHART;
                obj.ot_type = this.csiType();
                obj.objID = this.ID;
                obj.title = "Grafico";
                obj.icon = 250;
                obj.bDataEditView = true;
                obj.bCADView = true;
                obj.bDataListView = true;
                obj.bGISView = true;
                coll.Add(obj.title, obj);
            }

            // Tabelle del componente
            obj = new csiActionCommand(this.component, this);
            // Read-only list command for all nodes; its mode value selects the column set in
            // checkActionCommand.
            obj.cmd = (int)csiActionCommand.actionCommand.CMD_LIST;
            obj.bRO = true;
            obj.ot_type = this.csiType();
            obj.objID = this.ID;
            obj.mode = 0;
            obj.title = "Tutti i nodi";
            obj.menu_group = "Tabelle";
            obj.icon = 264;
            obj.bDataListView = true;
            obj.bListAction = true;
            obj.bNoObjAction = true;
            obj.filter = "";
            coll.Add(obj.title, obj);

            obj = new csiActionCommand(this.component, this);
            // Each typed list uses a filter on Tipo and its own mode from 1 to 4, matching the
            // column sets in checkActionCommand.
            obj.cmd = (int)csiActionCommand.actionCommand.CMD_LIST;
            obj.bRO = true;
            obj.ot_type = this.csiType();
            obj.objID = this.ID;
            obj.mode = 1;
            obj.title = "Nodi giunzione";
            obj.menu_group = "Tabelle";
            obj.icon = 264;
            obj.bDataListView = true;
            obj.bListAction = true;
            obj.bNoObjAction = true;
            obj.filter = "Tipo='giunzione'";
            coll.Add(obj.title, obj);

            obj = new csiActionCommand(this.component, this);
            obj.cmd = (int)csiActionCommand.actionCommand.CMD_LIST;
            obj.bRO = true;
            obj.ot_type = this.csiType();
            obj.objID = this.ID;
            obj.mode = 2;
            obj.title = "Nodi sorgente";
            obj.menu_group = "Tabelle";
            obj.icon = 264;
            obj.bDataListView = true;
            obj.bListAction = true;
            obj.bNoObjAction = true;
            obj.filter = "Tipo='sorgente'";
            coll.Add(obj.title, obj);

            obj = new csiActionCommand(this.component, this);
            obj.cmd = (int)csiActionCommand.actionCommand.CMD_LIST;
            obj.bRO = true;
            obj.ot_type = this.csiType();
            obj.objID = this.ID;
            obj.mode = 3;
            obj.title = "Nodi serbatoio";
            obj.menu_group = "Tabelle";
            obj.icon = 264;
            obj.bDataListView = true;
            obj.bListAction = true;
            obj.bNoObjAction = true;
            obj.filter = "Tipo='serbatoio'";
            coll.Add(obj.title, obj);

            obj = new csiActionCommand(this.component, this);
            obj.cmd = (int)csiActionCommand.actionCommand.CMD_LIST;
            obj.bRO = true;
            obj.ot_type = this.csiType();
            obj.objID = this.ID;
            obj.mode = 4;
            obj.title = "Nodi erogatori";
            obj.menu_group = "Tabelle";
            obj.icon = 1334;
            obj.bDataListView = true;
            obj.bListAction = true;
            obj.bNoObjAction = true;
            obj.filter = "Tipo='erogatore'";
            coll.Add(obj.title, obj);
            // All list commands share the Tabelle menu group.
            return coll;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Fills the visible columns of a list command from its mode; commands of other kinds,
            // and list modes outside 0 to 4, are returned unchanged.
            if (ac.cmd == (int)csiActionCommand.actionCommand.CMD_LIST)
            {
                // Mode 0 lists every node with its type; the typed modes drop Tipo and show the
                // values that type uses, such as Ht for sources and Ke for emitters.
                if (ac.mode == 0)
                    ac.columns = "Nome;X;Y;Tipo;Z";
                else if (ac.mode == 1)
                    ac.columns = "Nome;X;Y;Z;Qm;H;Pr";
                else if (ac.mode == 2)
                    ac.columns = "Nome;X;Y;Ht;H;Pr";
                else if (ac.mode == 3)
                    ac.columns = "Nome;X;Y;Z;H;Pr";
                else if (ac.mode == 4)
                    ac.columns = "Nome;X;Y;Ke;H;Pr";
            }
            return ac;
        }

        public override string[] getChartList()
        {
            // Chart choices shown to the user; getChartData reads them by mode number.
            return new string[] { "Demand", "Head", "Pressure" };
        }
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData data = null;
            // Modes 1, 2 and 3 read the ActualDemand, TotalHead and Pressure simulation series;
            // any other mode returns null.
            if (mode.mode == 1)
            {
                data = component.getSimulChartData(mode, this, "ActualDemand");
            }
            else if (mode.mode == 2)
            {
                data = component.getSimulChartData(mode, this, "TotalHead");
            }
            else if (mode.mode == 3)
            {
                data = component.getSimulChartData(mode, this, "Pressure");
            }

            return data;
        }

        // PROPERTIES
        public static String[] _ListofTipo = new string[] { "giunzione", "sorgente", "serbatoio", "erogatore" };
        /// <summary>
        /// Shared by every node instance and filled by init; until then the Stile getter reports
        /// the unassigned value.
        /// </summary>
        public static String[] _ListofStili = null;

        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        public String Nome
        {
            get { return getVarS("Nome"); }
            // The name is the primary key: a value rejected by checkPrimaryKey is not stored and
            // the key message is shown instead.
            set
            {
                if (this.checkPrimaryKey("Nome", value))
                {
                    setVar("Nome", value);
                }
                else
                {
                    this.showPrimaryKey("Nome");
                }
            }
        }

        [Description("Stile")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String Stile
        {
            // With no style list loaded the getter reports the unassigned value; otherwise the
            // stored value is checked against the list with its first entry as fallback.
            get { if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); return "(non assegnato)"; }
            // Redraws at once so a style change is visible without a separate refresh.
            set { setVar("Stile", value); redraw(); }
        }


        [DisplayName("Coordinate?")]
        [Description("Ha le corrdinate")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Extended(true)]
        public bool HasCoords
        {
            // setDefault turns this on for every new node.
            get { return getVarB("HasCoords"); }
            set { setVar("HasCoords", value); }

        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X")]
        [Description("Coordinata X")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y")]
        [Description("Coordinata Y")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }
        [DisplayName("Latitudine")]
        [Description("Latitudine")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lat
        {
            // Latitude and longitude are the X and Y coordinates read with index 10, not separate
            // stored fields.
            get { return getX(10); }
            set { setX(10, value); }
        }

        [DisplayName("Longitudine")]
        [Description("Longitudine")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lng
        {
            get { return getY(10); }
            set { setY(10, value); }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public String Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Tag")]
        [Category(catGenerale)]
        public String Tag
        {
            get { return getVarS("Tag"); }
            set { setVar("Tag", value); }
        }

        /// <summary>
        /// Result fields such as pressure, quality, flow and head have no setter; they are only
        /// read here.
        /// </summary>
        [DisplayName("Pressione")]
        [Description("Pressione")]
        [Category(catRisultati)]
        public double Pr
        {
            get { return getVarD("Pr"); }
        }

        [DisplayName("Qualità")]
        [Description("Qualità")]
        [Category(catRisultati)]
        public double Qh2o
        {
            get { return getVarD("Qh2o"); }
        }



        [Description("Tipo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public String Tipo
        {
            // An unknown or empty stored type reads as giunzione, the first entry of _ListofTipo.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [FilterColor(true)]
        [DisplayName("Quota")]
        [Description("Quota")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); }
        }


        [DisplayName("Portata richiesta")]
        [Description("Portata media richiesta")]
        [Category(catIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qm
        {
            get { return getVarD("Qm"); }
            set { setVar("Qm", value); }
        }
        [DisplayName("Carico totale")]
        [Description("Carico totale")]
        [Category(catIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht
        {
            get { return getVarD("Ht"); }
            set { setVar("Ht", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Pattern")]
        [Description("Pattern della domanda, del carico totale")]
        [Category(catIdrauliche)]
        public String Pattern
        {
            get { return getVarS("Pattern"); }
            set { setVar("Pattern", value); }
        }


        [DisplayName("Coefficiente erogatore")]
        [Description("Coefficiente di pressione dell'erogatore")]
        [Category(catIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ke
        {
            get { return getVarD("Ke"); }
            set { setVar("Ke", value); }
        }

        [DisplayName("Portata")]
        [Description("Portata")]
        [Category(catRisultati)]
        public double Q
        {
            get { return getVarD("Q"); }
        }

        [DisplayName("Quota piezometrica")]
        [Description("Quota piezometrica")]
        [Category(catRisultati)]
        public double H
        {
            get { return getVarD("H"); }
        }

        /// <summary>
        /// Offers a closed drop-down for Tipo and Stile in the property grid: only list values can
        /// be chosen.
        /// </summary>
        class objStringConverter : StringConverter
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

                // The property name picks the list; Stile uses the shared style list, which may
                // still be null before init has run.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                }
                else if (context.PropertyDescriptor.Name.Equals("Stile"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofStili);
                }

                // Any other property gets no standard values.
                return null;
            }
        }
    }


}
