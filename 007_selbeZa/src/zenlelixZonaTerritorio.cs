/*
 * Represents a zone of the territory drawn as an area, with a population, a density and a surface
 * in square kilometres. init finds the parent territory object (type 113, index 1); the reference
 * frames for positioning and drawing come from that object. recalc keeps Abitanti and Densità
 * consistent with the surface. It runs when init runs and when ExecuteAction receives action 99
 * with a field name. getShape2D turns the stored coordinates into a polyline relative to the first
 * vertex, then moves it to the reference point plus X and Y. draw calls getShape2D on a layer
 * named after the class.
 */
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using System.Linq;
using System;
using System.Xml.Linq;

namespace selbeZa
{
    public class csiZonaTerritorio : csiAnnotation
    {
        //================================================================
        csiTerritorio territorio = null;
        //================================================================
        public csiZonaTerritorio(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Always runs init, which loads the territory reference and recalculates the population.
        /// </summary>
        public csiZonaTerritorio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// init runs only when bInit is true. Otherwise territorio stays null, and getRif must not
        /// be called until init has run.
        /// </summary>
        public csiZonaTerritorio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        //================================================================
        public override void setDefault()
        {
            // The base defaults are applied first, then the values of the object the component
            // returns for this type are copied over them. Nome is assigned last, so the generated
            // "Z" name survives even if the copy brings a name.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "Z");
        }
        public override void init()
        {
            base.init();
            //-------------------------------------------------------------
            territorio = (csiTerritorio)component.getObject(113, 1);
            // Recomputes Abitanti from the stored Densità and the current surface, so the stored
            // density is the value that survives initialisation.
            recalc("Densità");
        }
        //  ritorna il nome della classe
        public override string objectName()
        {
            return "ZonaTerritorio";
        }
        // ritorna il nome per le liste degli oggetti 
        public override string objectListName()
        {
            return "ZonaTerritorio"; 
        }
        // ritorna il tipo assegnato 
        public override int csiType()
        {
            return 514; 
        }
        // ritorna il tipo padre   
        public override int csiParent()
        {
            return 113; 
        }
        // ritorna l'indice dell'icona associata
        public override int getIcon(int mode)
        {
            return 377;
        }
         public override csiRifInfo getRif()
        {
            // Both overloads hand the reference frame over to the territory's child reference.
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        // ritorna true per dire che l'oggetto e' gestito
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        //----------------------------------------------------------------
        public override string getGeometryType(string viewtype)
        {
            // Only the "pianta" view gets an area geometry; every other view gets an empty string.
            if (viewtype.Equals("pianta")) return "areale";
            return "";
        }
        //================================================================
        public override string getTooltip(csiDrawMode drawmode)
        {
            // Example: Nome "Z1", Skmq 2.5, Abitanti 1000 and Densità 400 give "Z1 S=2.5 kmq" on
            // one line and "1000 ab (400 ab/kmq)" on the next. "0.##" shows at most two decimals.
            string s = Nome + " S=" + Skmq.ToString("0.##") + " kmq \r\n"
                + Abitanti.ToString("0") + " ab ("+Densità.ToString("0")+" ab/kmq)";

            return s;
        }

        public override void copyFrom(csiObject csiObj)
        {
            // After the base copy, the cast throws InvalidCastException for a different type. Only
            // Abitanti is copied here; Densità is not.
            base.copyFrom(csiObj);
            // copia gli attributi di un oggetto dello stesso tipo in uscita da una select di database 
            csiZonaTerritorio obj = (csiZonaTerritorio)csiObj;
            this.Abitanti = obj.Abitanti;
        }
        //================================================================
        public override bool recalc(string name)
        {
            // name is the field that was just changed, and the other field is derived from it.
            // Example: a surface of 2 km² with Abitanti 1000 gives Densità 500, and Densità 500 on
            // the same surface gives Abitanti 1000. A zero or negative surface sets the derived
            // field to 0 instead of dividing.
            if (name.Equals("Abitanti"))
            {
                double surface = getSKmq();
                if (surface > 0) Densità = Abitanti / surface; else Densità = 0;
                
                return true;
            } else if (name.Equals("Densità"))
            {
                double surface = getSKmq();
                if (surface > 0) Abitanti = Densità * surface; else Abitanti = 0;

                return true;
            } 
            // Any other name changes nothing and returns false.
            return false;
        }
        //-------------------------------------------------------
        public double getSKmq()
        {
            // Divides the base surface by 1,000,000 in two steps; for example, 3,500,000 gives
            // 3.5.
            return getSuperficie() / 10000 / 100;
        }
        //-------------------------------------------------------
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            //------------------------------------------------------------
            // creazione di un nuovo oggetto
            //------------------------------------------------------------
            csiActionCommand cmd = new csiActionCommand();
            // The command carries a fresh data row for the type-0 object of this type, with
            // defaults applied, before it is handed to the view.
            cmd.cmd = 24;
            cmd.target = req.view;
            cmd.csiObj = component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            cmd.component = component;
            // Returns false when switchCommand returns an object and true when it returns null.
            if (!object.Equals(component.switchCommand(req.view, cmd), null)) return false;
            return true;
        }
        //----------------------------------------------------------------
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // param3 is used as the name of the changed field. The result is true even when recalc
            // did not recognise the name.
            if (action == 99)
            {
                recalc(param3);
                return true;
            };
            return false;
        }
        //================================================================
        //================================================================
        [DisplayName("Abitanti"), Description("Numero di abitanti nella zona"), Category("A) Generale"),
            TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(0), FilterColor(true)]
        public double Abitanti
        {
            get { return getVarD("Abitanti"); }
            set { setVar("Abitanti", value); }
        }
        [DisplayName("Densità abitativa"), Description("Densità abitativa [ab/kmq]"), Category("A) Generale"),
            TypeConverterAttribute(typeof(edsLibraryDoubleConverter)), Decimal(0), FilterColor(true)]
        public double Densità
        {
            get { return getVarD("Densità"); }
            set { setVar("Densità", value); }
        }
        [DisplayName("Superficie"), Description("Superficie in kmq"), Category("A) Generale"),
            TypeConverterAttribute(typeof(edsLibraryDoubleConverter)), FilterColor(true)]
        public double Skmq
        {
            // The property has no setter. Each read computes the surface and passes it to setVarD,
            // whose result is returned, so the stored variable is refreshed on every read.
            get { return setVarD("Skmq", getSKmq()); }
        }
        //----------------------------------------------------
        public override void draw(csiDrawMode mode)
        {
            // drawObject is equal to mode.csiObj in the case the object is a single object 
            // But it is not the same the case it is a child object 
            csiObject drawObject = component.getDrawObject(mode.view);

            // The layer is created if needed and made current. The previous layer name is kept so
            // it can be restored at the end.
            mode.cadView().addLayer(objectName(), csiColor.foreground, 0, true);
            string prevLayer = mode.cadView().changeLayer(objectName());

            if (mode.drawmode == 0)
            {
                //-------------------------------------------------------------
                // Draw a particular shape2D of the object
                //-------------------------------------------------------------
                csiShape2D s = getShape2D(mode, getRif(drawObject));
                // A null shape is skipped, so nothing is drawn for it.
                if (!object.Equals(s, null)) s.draw(mode.cadView());

            } else if (mode.drawmode == 1)
            {
                //------------------------------------------------------------
                // nothing to do
                //------------------------------------------------------------
            }
            // Restores the layer that was current before, so later drawing does not land on this
            // object's layer.
            mode.view.changeLayer(prevLayer);
            return;
        }
        //=======================================================
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // The shape carries the tooltip and a link to this object's type and ID.
            csiShape2D s = new csiShape2D(this);
            s.setTooltip(getTooltip(mode));
            s.setLink(this.csiType(), ID);
            s.color = csiColor.black;
            //------------------------------------------------------
            // translate all coordinates with respect to the first one
            //---------------------------------------------------------
            point3D[] c = new point3D[coords.Length];
            // Copies the coordinates into new point3D instances, so the shift below leaves coords
            // itself unchanged.
            for (int i = 1; i <= c.Length; i++) c[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
            // The loop runs in reverse so that c[0] is shifted last; if it moved first, every
            // later point would subtract (0,0). Example: (10,5),(12,9) becomes (0,0),(2,4).
            foreach (point3D p in c.Reverse())
            {
                p.x = p.x - c[0].x;
                p.y = p.y - c[0].y;
            }
            // The polyline is built from the relative points; the shape is then moved by rif plus
            // X and Y when rif is not null, which places the first vertex there.
            s.setPolyline("//", csiColor.black, c, true, 0, "");
            // relocate all sh.points to the new original position 
            if (!object.Equals(rif, null)) s.translate(rif.x + X, rif.y + Y);
            // Calc the shape'center
            point3D b = csiRappresentazioneArea.getBaricentro(c);
            return s;
        }
    }
}
