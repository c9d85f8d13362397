/*
 * Models an irrigated area as an annotation whose surface is stored in the SupArea variable. The
 * surface is recomputed from the drawn outline only when placed in draw mode 0 or when
 * calc("superficie") is asked for. init loads the owning csiTerritorio and the outline
 * coordinates, and the territory then supplies the reference info. The same coords array is handed
 * to the georeferencing helpers to sync the area between GIS and CAD.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Net.Http;
namespace selbeZa
{
    public class csiAreaIrrigua : csiAnnotation
    {
        /// <summary>
        /// Parent csiTerritorio fetched in init; while it is null, both getRif overloads fall back
        /// to csiRifInfo(0, 0, 0, 1, 0).
        /// </summary>
        private csiTerritorio territorio;
        
        #region csiObject
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Superficie")]
        [Description("Superficie  dell'area. Può essere impostata a piacere, ma se si usa il pulsante a destra si calcola la superficie immessa graficamente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupArea
        {
            // The stored value is not kept in step with the outline; only setLocation in draw mode
            // 0, or the editor button, writes a computed surface here.
            get { return this.getVarD("SupArea"); }
            set { this.setVar("SupArea", value); }
        }

        private class objStringConverter : StringConverter
        {
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;     

            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;  
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;   
            }
        }

    
        /// <summary>
        /// Unlike the other constructors this one skips init, so territorio and coords stay unset
        /// until init is called.
        /// </summary>
        public csiAreaIrrigua(csiComponent component)
            : base(component)
        {
        }

        public csiAreaIrrigua(csiComponent component, int index)
            : base(component, index)
        {
            this.init();
        }

        public csiAreaIrrigua(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            this.init();
        }

        public override string ToString()
        {
            // An empty name yields an empty string; a name equal to the ID gets an "Area " prefix.
            // With Nome "7", ID 7 and SupArea 12.345 the result is "Area 7(12.35)", and a zero
            // surface formats with "#.##" as an empty string, giving "Area 7()".
            if (this.Nome.Equals(""))
                return "";
            if (this.Nome.Equals(this.ID.ToString()))
                return "Area " + this.Nome + "(" + this.getSuperficie().ToString("#.##") + ")";
            else return this.Nome + "(" + this.getSuperficie().ToString("#.##") + ")";
        }

        public override void init()
        {
            base.init();
            // Type 113 is the same type csiParent returns; base.init runs first, and setDefault on
            // the component is called last, after territory and coords are in place.
            this.territorio = (csiTerritorio)this.component.getObject(113, 1);
            this.coords = loadCoords(0);

            this.component.setDefault(this);

        }

        public override void setDefault()
        {
            base.setDefault();
            // Values are copied from the object the component returns for this type, then Nome is
            // overwritten with the next free name.
            this.copyFrom(component.getObject(csiType()));
            this.Nome = this.component.getNextName(this.csiType(), "");
        }

        public override string objectName()
        {
            return "AreaIrrigua";
        }
        public override string objectListName()
        {
            return "Aree Irrigue";
        }
        public override int csiType()
        {
            return 383;
        }
        public override int csiParent()
        {
            return 113;
        }
        public override string getBlockRef(int mode)
        {
            // Mode -1 gives "USER", mode 0 the area_esterna.dwg block under the blocks path, and
            // any other mode an empty string.
            if (mode == -1)
                return "USER";
            if (mode == 0)
                return this.component.getBlocksPath() + "area_esterna.dwg";
            return "";
        }
        public override int getIcon(int mode)
        {
            return 377;
        }
        public override string getName()
        {
            return "Area " + this.Nome;
        }
        public override double getSuperficie()
        {
            return this.SupArea;
        }
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta"))
                return "areale";
            else return "";
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string tmp = "";
            // "0.##" prints a zero surface as "0", unlike the "#.##" used in ToString.
            tmp = tmp + this.objectName() + " " + this.Nome + " (" + this.SupArea.ToString("0.##") + "mq)";
            return tmp;
        }

        public override csiRifInfo getRif()
        {
            if (this.territorio != null)
                return this.territorio.getChildRif();
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

      
      
        public override csiRifInfo getRif(double x, double y)
        {
            if (this.territorio != null)
                return this.territorio.getChildRif(x, y);
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // A failing base check is returned unchanged; otherwise the result is always true, as
            // this class adds no checks of its own.
            csiCheck chk = base.getCheck(mode);
            if (!chk.bResult) return chk;
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiAreaIrrigua car = (csiAreaIrrigua)csiObj;
        }


        #endregion

    
        public override string[] getNewObjectList(int drawmode)
        {
            // Creation from polylines is offered only in draw mode 0; every other mode returns
            // null.
            if (drawmode == 0)
                return new string[] { "Crea da polilinee" };
            else return null;
        }
        public override bool recalc(string name)
        {
            return false;
        }
        public override double calc(object sender, string varname, double value)
        {
            // For "superficie" the outline is reloaded, and with at least three points the area
            // comes from csiRappresentazioneArea.getSuperficie with 0.01 as its second argument;
            // fewer points or any other name return the incoming value unchanged.
            if (varname.Equals("superficie"))
            {
                coords = this.loadCoords(0);
                if (coords != null && coords.Length >= 3)
                    return csiRappresentazioneArea.getSuperficie(coords, 0.01);
            }
            return value;
        }
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "XLog", "YLog", "ZLog", "X", "Y", "Z", "CoordinateLog", "rotZ", "Piano" });
            // List.Remove drops only the first match, so XLog and YLog stay hidden only if the
            // base list already contained them.
            lst.Remove("XLog");
            lst.Remove("YLog");
            return lst.ToArray();
        }

        public override string find(object sender, string varname, string value)
        {
            return base.find(sender, varname, value);
        }
        public override bool isGis()
        {
            // Both the application's GIS flag for this extension and the component's ability to be
            // georeferenced are required.
            return (csiTaskManager.app.getFlagGIS(this.getExt()) && csiGeoreferenziazione.canGeoreference(this.component));
        }
        public override void updateObjByGIS()
        {
            csiGeoreferenziazione.updateObjByGIS(this.component, this, coords);
        }
        public override void updateObjByCAD()
        {
            csiGeoreferenziazione.updateObjByCAD(this.component, this, coords);
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            if (base.setLocation(mode, X, Y, Z, ref req, index))
            {
                // The 0 passed in is what comes back when fewer than three coordinates are loaded,
                // so such an outline sets SupArea to 0.
                if (mode.drawmode == 0)
                    this.SupArea = this.calc(this, "superficie", 0);
                return true;
            }
            return false;
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // The style variable is set to "AreaIrrigua" before the graphic is created.
            setVar("Stile", objectName());
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                // For command 1 in mode 0 the listed columns are narrowed to name and surface.
                ac.columns = "Nome;SupArea";

            }
            return ac;
        }
    }
}
