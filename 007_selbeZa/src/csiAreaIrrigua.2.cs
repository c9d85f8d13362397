/*
 * Models an irrigated area as an annotation whose surface is kept in the stored variable SupArea
 * and can be recomputed from the polygon coordinates loaded at index 0. init runs the base setup,
 * caches the first System object as the territory, loads the coordinates and then hands the object
 * to the component for defaults. The territory, when present, supplies the orientation returned by
 * getRif. When a location is set in drawmode 0, setLocation calls calc with "superficie", which
 * reloads the coordinates and measures the polygon. Moves between GIS and CAD coordinates are
 * delegated to csiGeoreferenziazione, using the same coords array.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Classe per la gestione delle aree irrigue
    /// </summary>
    public class csiAreaIrrigua:csiAnnotation
    {
        /// <summary>
        /// Group name used by the Category attribute on SupArea; changing the text moves that
        /// property to another group of the property editor.
        /// </summary>
        public const string catGenerale = "A) Generale";
        /// <summary>
        /// Set only by init, from the System object at index 1; it stays null when the object is
        /// built with the single-argument constructor, and getRif then falls back to a fixed
        /// reference.
        /// </summary>
        private csiTerritorio territorio=null;

        /// <summary>Costruttore nullo: indispensabile. E' quello usato nella ricerca anche per le liste del DataGrid</summary>
        public csiAreaIrrigua(csiComponent component)
          : base(component)
        {
        }

        /// <summary>Costruttore</summary>
        public csiAreaIrrigua(csiComponent component, int index)
          : base(component, index)
        {
            // Unlike the single-argument constructor, this one runs the full init, so territory
            // and coords are ready.
            init();
        }

        /// <summary>Wrapper</summary>
        public csiAreaIrrigua(csiComponent component, int index, bool bInit)
          : base(component, index)
        {
            // init runs unconditionally here; the bInit argument is not read.
            init();
        }
        public override string ToString()
        {
            // An empty name gives an empty label without reading the surface.
            if (Nome.Equals(""))
                return "";
            // A name equal to the ID gets an "Area " prefix; e.g. ID 5, Nome "5", SupArea 12.5
            // gives "Area 5(12.5)", while a zero surface prints as "Area 5()" because "#.##"
            // writes nothing for 0.
            if (Nome.Equals(ID.ToString()))
                return "Area " + Nome + "(" + getSuperficie().ToString("#.##") + ")";
            return Nome + "(" + getSuperficie().ToString("#.##") + ")";
        }
        /// <summary>Inizializzazione</summary>
        public override void init()
        {
            base.init();
            // A null result is kept and handled by getRif; a non-null object of another type makes
            // the cast throw InvalidCastException.
            territorio = (csiTerritorio)component.getObject((int)enumElementType.System, 1);
            // coords must be loaded before the component applies defaults, and calc reloads them
            // whenever the surface is recomputed.
            coords = loadCoords(0);
            component.setDefault(this);
        }

        /// <summary>Valori di default</summary>
        public override void setDefault()
        {
            base.setDefault();
            // Copies from the template object of this type held by the component, then overwrites
            // the copied name with the next free one for the type.
            copyFrom(component.getObject(this.csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        /// <summary>Ritorna il nome dell'oggetto (Singolare)</summary>
        public override string objectName()
        {
            return "AreaIrrigua";
        }

        /// <summary>Ritorna il nome dell'oggetto (Plurale)</summary>
        public override string objectListName()
        {
            return "Aree Irrigue";
        }

        /// <summary>Categoria dell'oggetto</summary>
        public override int csiType()
        {
            return (int)enumElementType.AreaIrrigua;
        }

        /// <summary>Ritorna il tipo dell'oggetto relativo(Padre)</summary>
        public override int csiParent()
        {
            return (int)enumElementType.System;
        }
        public override string getBlockRef(int mode)
        {            
            // Mode -1 returns the "USER" marker, mode 0 the block file under the component's
            // blocks path, and any other mode an empty string.
            if (mode == -1)
                return "USER";
            if (mode == 0)
                return component.getBlocksPath() + "area_esterna.dwg";
            return "";
        }
        /// <summary>Indice dell'icona</summary>
        public override int getIcon(int mode)
        {
            return (int)enumIcon.AreaIrrigua;
        }

        public override string getName()
        {
            return "Area " +Nome;
        }
        public override double getSuperficie()
        {
            // Returns the stored value, not an area computed from coords; it changes only when
            // SupArea is set or recomputed through calc.
            return SupArea;
        }
        public override string getGeometryType(string viewtype)
        {
            // Only the "pianta" view, compared case-sensitively, gets an areal geometry.
            if (viewtype.Equals("pianta"))
                return "areale";
            return "";
        }


        /// <summary>Ritorna il tooltip di unoggetto</summary>
        /// <param name="mode">Modalità di creazione oggetti</param>
        public override string getTooltip(csiDrawMode mode)
        {
            string p = "";
            // E.g. Nome "Nord" and SupArea 250 give "AreaIrrigua Nord (250mq)"; "0.##" prints 0 as
            // "0", unlike the "#.##" used by ToString.
            p += objectName() + " " + Nome + " (" + SupArea.ToString("0.##") + "mq)";
            return p;
        }

        /// <summary>Donna il riferimento (orientamento) dell'oggetto relavo</summary>
        public override csiRifInfo getRif()
        {
            if (territorio != null)
                return territorio.getChildRif();
            // Fallback reference used when there is no territory.
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public override csiRifInfo getRif(double x, double y)
        {
            // Same delegation as getRif(), passing the point so the territory can give a reference
            // for that position.
            if (territorio != null)
                return territorio.getChildRif(x,y);
            return new csiRifInfo(0, 0, 0, 1, 0);
        }
        /// <summary>Controlli sul record proposto</summary>
        /// <param name="mode">Tipo di controllo: record nuovo / modifica</param>
        public override csiCheck getCheck(checkMode mode)
        {
            // Only the base checks apply; a failing base result is returned as is.
            csiCheck p = base.getCheck(mode);
            if (!p.bResult)
                return p;
            return csiCheck.getTrue();
        }

        /// <summary>Copia le proprietà dall'oggetto originale</summary>
        /// <param name="csiObj">Oggetto di origine</param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The base copy has already run when this cast executes, so a non-null source of
            // another type raises InvalidCastException after the base fields are copied.
            csiAreaIrrigua F = (csiAreaIrrigua)csiObj;
        }

        /// <summary>Ritorna i modi di creazione dell'oggetto</summary>        
        public override string[] getNewObjectList(int drawmode /* 0=autoCAD,1=GIS,2=Legenda */)
        {
            // Only drawmode 0 offers creation from polylines; the other modes return null, which
            // callers must handle.
            if (drawmode == 0)
                return new string[] { "Crea da polilinee" };
            return null;
        }


        /// <summary>Ricalcolo di grandezze correlate a quelle modificate da UI</summary>
        public override bool recalc(string name)
        {
            // No property edit triggers a dependent recalculation.
            return false;
        }
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("superficie"))
            {
                // Coordinates are reloaded so that the surface reflects the latest geometry, not
                // the state at init.
                coords = loadCoords(0);
                if (coords != null)
                {
                    // Fewer than three points enclose no area, so the caller's value is returned
                    // unchanged, as it is when coords is null.
                    if (coords.Length < 3)
                        return value;
                    // Area of the loaded polygon, computed by csiRappresentazioneArea with .01
                    // passed as its second argument.
                    return csiRappresentazioneArea.getSuperficie(coords, .01);
                }
            }
            return value;
        }


        public override string[] getHideProperties()
        {
            // XLog and YLog are added here and then removed once each; Remove drops only the first
            // occurrence, so they stay hidden only if the base list already held them.
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato","XLog","YLog","ZLog", "X", "Y", "Z", "CoordinateLog", "rotZ","Piano" });
            list.Remove("XLog");
            list.Remove("YLog");
            return list.ToArray();
        }

        public override string find(object sender, string varname, string value)
        {
            return base.find(sender, varname, value);
        }

        /// <summary>
        /// In generale dice che è presente una georeferenziazione: misure in coordinate estese 
        /// Esempio utm
        /// </summary>
        /// <returns></returns>
        public override bool isGis()
        {
            // Both conditions are needed: the application GIS flag for this object's extension,
            // and a component that can be georeferenced.
            if (!csiTaskManager.app.getFlagGIS(getExt()))
                return false;
            return csiGeoreferenziazione.canGeoreference(component);
        }
        /// <summary>
        /// Definizione delle coordinate nel GIS in funziiona delle coordinate corrette
        /// </summary>
        public override void updateObjByGIS()
        {
                csiGeoreferenziazione.updateObjByGIS(component, this,coords);
        }

        /// <summary>
        /// Definizione delle coordinate del CAD in funzione delle coordinate gis
        /// </summary>
        public override void updateObjByCAD()
        {
            csiGeoreferenziazione.updateObjByCAD(component, this, coords);
        }

        #region "Settaggio delle coordinate"
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z,ref csiObject.csiNewObjectRequest req , int index)
        {

            // The surface is touched only after the base accepts the location.
            if (base.setLocation(mode, X, Y, Z,ref req,index))
            {
                if (mode.drawmode == 0)
                    SupArea = calc(this, "superficie", 0);
                return true;
            }
            return false;
        }


        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Sets the style to the singular object name "AreaIrrigua" before the graphics are
            // created.
            setVar("Stile", objectName());
        }
        #endregion

        #region List Proprietà

        /// <summary>SupArea</summary>
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Superficie")]
        [System.ComponentModel.Description("Superficie  dell'area. Può essere impostata a piacere, ma se si usa il pulsante a destra si calcola la superficie immessa graficamente")]
        [System.ComponentModel.Category(catGenerale)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupArea
        {
            get { double p = getVarD("SupArea"); return p; }
            set { setVar("SupArea", value); }
        }


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiCommands.csiListCommand)
            {
                if (ac.mode == 0)
                {
                    // List mode 0 shows only the name and surface columns.
                    ac.columns = "Nome;SupArea";
                }
            }
            return ac;
        }

        #endregion

        /// <summary>
        /// Declares standard values as supported and exclusive, but GetStandardValues supplies a
        /// null collection.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
