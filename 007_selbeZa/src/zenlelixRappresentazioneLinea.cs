using System;

namespace selbeZa
{
    /// <summary>
    /// @代 class zenlelixRappresentazioneLinea
    /// @語 classe rappresentazione di una linea
    /// </summary>
    public class zenlelixRappresentazioneLinea : zenlelixRappresentazione
    {

        public zenlelixRappresentazioneLinea(zenlelixObject elem) : base(elem)
        {
        }

        /// <summary>
        /// Inizializza le coordinate per un prodotto linea
        /// </summary>
        /// <param name="elem"></param>
        public static void init(zenlelixProduct elem)
        {
            // With no points given, a product without valid stored coordinates gets both ends at
            // the origin.
            init(elem, null, null);
        }

        /// <summary>
        /// Inizializza le coordinate per un prodotto linea
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="pt1">Punto 1</param>
        /// <param name="pt2">Punto 2</param>
        public static void init(zenlelixProduct elem, point3D pt1, point3D pt2)
        {
            elem.coords = elem.loadCoords(0);
            // Stored coordinates are kept only when exactly two points are loaded. In that case
            // pt1 and pt2 are ignored. Any other result, including null, is replaced and saved.
            if (elem.coords == null || elem.coords.Length != 2)
            {
                elem.coords = new point3D[2];
                // The caller's points are copied into new point3D instances, so later changes to
                // pt1 or pt2 do not reach the stored coordinates. A null point becomes the origin.
                if (pt1 != null)
                    elem.coords[0] = new point3D(pt1.x, pt1.y, pt1.z);
                else
                    elem.coords[0] = new point3D(0, 0, 0);
                if (pt2 != null)
                    elem.coords[1] = new point3D(pt2.x, pt2.y, pt2.z);
                else
                    elem.coords[1] = new point3D(0, 0, 0);
                elem.saveCoords(0, elem.coords);
            }
        }



        /// <summary>
        /// @代 static function newGraphObject                        
        /// @语 funzione newGraphObject 
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="req"></param>
        /// <returns>ritorna <b><i>true</i></b> se la linea della forma e' stata disegnata correttamente;
        ///          ritorna <b><i>false</i></b> se la linea della forma non e' stata disegnata correttamente</returns>
        public static bool newGraphObject(zenlelixProduct elem, zenlelixObject.zenlelixNewObjectRequest req)
        {
            zenlelixObjectLink objLink = new zenlelixObjectLink((req.view as IEdsCADView).getZenlelixObject());
            objLink.getZenlelixObject(elem.component);
            zenlelixActionCommand ac = new zenlelixActionCommand();
            ac.cmd = 9;
            ac.target = req.view;
            ac.zenlelixObj = elem.component.getObject(elem.zenlelixType(), 0);
            ac.zenlelixObj.createDataRow();
            ac.zenlelixObj.setDefault();
            ac.ot_type = elem.zenlelixType();
            ac.component = elem.component;
            /////////////////////
            // req                              // parametri della richiesta
            //
            // req.customerClassName            // nome della classe del parente culminante (cliente)
            // req.customerLink                 // link del parente culminante (cliente) 
            // req.customerResource             // larghezza delle risorse del parente culminante (cliente)
            // req.father                       // parente del nuovo oggetto
            // req.formClassName                // nome della classe del parente diretto (la forma)
            // req.formLink                     // link del parente diretto (la forma)
            // req.size                         // larghezza delle relazioni del nuovo oggetto
            // req.view                         // vista che crea la rappresentazione grafica
            // req.ac                           // variabile che contiene
            //                                  // i dati che definiscono doMethod
            //
            // ac.cmd                           valore passato al parametro cmd
            //                                  della funzione doMethod.
            // ac.target                        vista che crea la rappresentazione
            //
            // ac.ot_type                       tipo del nuovo prodotto
            // ac.component                     componente che crea il nuovo prodotto
            //
            // ac.zenlelixObj                        nuovo zenlelixObject necessario per la visualizzazione
            //                                  grafica dell'oggetto
            req.ac = ac;
            // req.ac is assigned before this call, so the new object can read the pending command
            // from the request.
            if (ac != null && ac.zenlelixObj != null) ac.zenlelixObj.onBeforeGraphCreate(req);
            // A non-null result from switchCommand makes the method return false.
            // onAfterGraphCreate runs on both paths, so every before call is matched by an after
            // call.
            if (elem.component.switchCommand(req.view, ac) != null)
            {
                if (ac != null && ac.zenlelixObj != null)
                    ac.zenlelixObj.onAfterGraphCreate(req);
                return false;
            }
            if (ac != null && ac.zenlelixObj != null) ac.zenlelixObj.onAfterGraphCreate(req);
            return true;
        }

        /// <summary>
        /// Imposta la posizione del punto di inserimento della rappresentazione in un
        /// sistema di riferimento assoluto e nel sistema di riferimento assoluto della
        /// forma per la rappresentazione attuale.
        /// @param mode identifica il tipo di rappresentazione grafica.
        /// @param X1      la coordinata x assoluta del punto di inserimento.
        /// @param Y1      la coordinata y assoluta del punto di inserimento.
        /// @param Z1      la coordinata z assoluta del punto di inserimento.
        /// @param X2      la coordinata x assoluta del punto di inserimento.
        /// @param Y2      la coordinata y assoluta del punto di inserimento.
        /// @param Z2      la coordinata z assoluta del punto di inserimento.
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="X1"></param>
        /// <param name="Y1"></param>
        /// <param name="Z1"></param>
        /// <param name="X2"></param>
        /// <param name="Y2"></param>
        /// <param name="Z2"></param>
        /// <returns></returns>
        public static bool setLocation(zenlelixProduct elem, zenlelixDrawMode mode,
            double X1, double Y1, double Z1,
            double X2, double Y2, double Z2)
        {
            zenlelixRifInfo rif;
            rif = elem.getRif();
            // Positions are stored relative to the reference point. For example, X1 = 150 with
            // rif.x = 100 stores 50.
            elem.setX(mode.drawmode, X1 - rif.x);
            elem.setY(mode.drawmode, Y1 - rif.y);
            elem.setX2(mode.drawmode, X2 - rif.x);
            elem.setY2(mode.drawmode, Y2 - rif.y);
            return true;
        }

        /// <summary>
        /// Imposta la posizione del punto di inserimento di un graphobject in un
        /// sistema di riferimento assoluto e nel sistema di riferimento assoluto della
        /// forma.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <returns></returns>
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            // The reference is taken from the form drawn in this view. Only the first point is
            // updated, so X and Y need at least one element.
            zenlelixObject form = elem.component.getDrawObject(mode.view);
            zenlelixRifInfo rif = elem.getRif(form);
            coords = loadCoords(mode);
            coords[0].x = X[0] - rif.x;
            coords[0].y = Y[0] - rif.y;
            saveCoords(mode, coords);
            return true;
        }

        /// <summary>
        /// Muove il prodotto di una certa distanza in X e Y
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode">Vista di rappresentazione</param>
        /// <param name="dx">Spostamento in X</param>
        /// <param name="dy">Spostamento in Y</param>
        public static void moveLocation(zenlelixProduct elem, zenlelixDrawMode mode, double dx, double dy)
        {
            // The old point is captured before setPoint so OnChangeBasePoint receives both
            // positions. Z is always 0 in both points.
            point3D oldPoint = new point3D(elem.getX(mode.drawmode), elem.getY(mode.drawmode), 0);
            point3D newPoint = new point3D(oldPoint.x + dx, oldPoint.y + dy, 0);
            elem.setPoint(mode.drawmode, newPoint);
            elem.OnChangeBasePoint(mode, oldPoint, newPoint);
        }

        /// <summary>
        /// @代 function getShape2D
        /// @brief
        ///   Ridefinisce la funzione getShape2D dell'oggetto zenlelixProduct
        /// @end
        /// @语 funzione getShape2D
        /// @brief
        ///   Ridefinisce la funzione getShape2D dell'oggetto zenlelixProduct
        /// @end
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        /// <returns></returns>
        public static zenlelixShape2D getShape2D(zenlelixProduct elem, zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixStile stile = elem.component.getStile(elem.getVarS("Stile"));
            string block = "puntoCroce.dwg";
            double scala = 1;
            // The default cross block at scale 1 is used unless the style's plan view is set to
            // "Blocco". In that case the style's block and scale replace both.
            if (stile != null && stile.VistaPianta.Equals("Blocco"))
            {
                block = stile.BloccoPianta;
                scala = stile.ScalaBloccoPianta;
            }
            zenlelixShape2D shape = new zenlelixShape2D(elem);
            // An empty block name or "(non assegnato)" means no plan symbol, so null is returned
            // and draw2D draws nothing.
            if (block.Equals("") || block.Equals("(non assegnato)"))
                return null;
            string zenlelixBK = elem.component.getBlocksPath() + block;
            // A block name without an extension is treated as a folder holding "<name>.xy.dwg".
            // For example, "pompa" resolves to the blocks path followed by "pompa\pompa.xy.dwg".
            if (System.IO.Path.GetExtension(block).Equals(""))
                zenlelixBK = elem.component.getBlocksPath() + block + "\\" + block + ".xy.dwg";
            // A block file that cannot be found also yields null rather than an empty shape.
            if (!System.IO.File.Exists(zenlelixBK))
            {
                return null;
            }
            // imposta che il blocco deve essere ridisegnato
            shape.setBlock(zenlelixBK, scala, scala, 0.0, "");
            shape.setTooltip(elem.getTooltip(mode));
            shape.setLink(elem.zenlelixType(), elem.ID);
            if (rif == null)
                shape.translate(elem.getX(mode.drawmode), elem.getY(mode.drawmode));
            else
                shape.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode));
            if (rif != null)
                shape.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode));
            return shape;
        }

        /// <summary>
        /// @代 function getShape3D
        /// @brief
        ///   Ritorna se esiste un oggetto shape3D che descrive il prodotto
        /// @end
        /// @语 funzione getShape3D
        /// @brief
        ///   Ritorna se esiste un oggetto shape3D che descrive il prodotto
        /// @end
        /// </summary>
        /// <param name="elem">Elemento proprietario</param>
        /// <param name="mode"></param>
        /// <param name="rif">Punto di riferimento del proprietario</param>
        /// <returns></returns>
        public static zenlelixShape3D getShape3D(zenlelixProduct elem, zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            point3D pt = elem.getAbsPoint();
            zenlelixTipologia tipolog = elem.getTipologia();
            zenlelixStile stile = elem.component.getStile(elem.Stile);
            // Both the typology and the style are required. Without either, no 3D shape is
            // produced.
            if (tipolog == null || stile == null)
                return null;
            zenlelixShape3D objShape = new zenlelixShape3D();

            objShape.setTooltip(elem.getTooltip(mode));
            objShape.setLink(elem.zenlelixType(), elem.ID);
            // Box geometry is made only for a "Cubo" 3D form. Any other form still returns a shape
            // with tooltip and link but no box.
            if (tipolog.Forma3D != null && tipolog.Forma3D.Tipo.Equals("Cubo"))
            {
                objShape.makeBoxXY(tipolog.Forma3D.Lunghezza, tipolog.Forma3D.Larghezza, tipolog.Forma3D.Altezza);
            }
            // The shape is placed at the element's absolute point.
            objShape.translate(pt.x, pt.y, pt.z);
            return objShape;
        }








        /// <summary>
        /// @代 function draw2D
        /// @语 funzione draw2D
        /// </summary>
        /// <param name="mode"></param>
        public static void draw2D(zenlelixProduct elem, zenlelixDrawMode mode)
        {
            zenlelixObject obj = elem.component.getDrawObject(mode.view);
            string nuovo_layer = elem.getLayerName(mode);
            // The product's layer is added before it is made current, so changeLayer switches to
            // an existing layer.
            mode.view.addLayer(nuovo_layer, zenlelixColor.foreground, 0, true);
            string old_layer = mode.view.changeLayer(nuovo_layer);

            zenlelixRifInfo rif = elem.getRif(obj);

            zenlelixShape2D shape = elem.getShape2D(mode, rif);
            if (!object.Equals(shape, null))
                shape.draw(mode.cadView());

            // Restoring the previous layer keeps later drawing on the layer that was current
            // before this call.
            mode.view.changeLayer(old_layer);
        }

        /// <summary>
        /// @代 function draw3D                                      
        /// @语 funzione draw3D                                       
        /// </summary>
        /// <param name="mode"></param>
        public static void draw3D(zenlelixProduct elem, zenlelixDrawMode mode)
        {
            zenlelixObject obj = elem.component.getDrawObject(mode.view);

            string nuovo_layer = elem.getLayerName(mode);
            // As in draw2D, the product layer is added, made current while drawing, and the
            // previous layer is restored afterwards.
            mode.view.addLayer(nuovo_layer, zenlelixColor.foreground, 0, true);
            string old_layer = mode.view.changeLayer(nuovo_layer);

            zenlelixRifInfo rif = elem.getRif(obj);

            zenlelixShape3D shape = getShape3D(elem, mode, elem.getRif(obj));
            // A null shape, from a missing typology or style, leaves the view unchanged apart from
            // the layer added.
            if (!object.Equals(shape, null))
                shape.drawSolid(mode.cadView());

            mode.view.changeLayer(old_layer);
        }
     }

}
