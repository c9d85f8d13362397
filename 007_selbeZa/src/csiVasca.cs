/*
 * Represents a tank as a point object whose plan area follows its shape: rectangular uses
 * Lunghezza and Larghezza, and circular uses Diametro. recalc stores the area and the volume,
 * which the read-only Superficie and Volume properties and the tooltip then read. Elevation
 * references come from a territorio looked up during init, which both getRif overloads need. The
 * property grid limits Forma to a fixed list and hides the dimensions that do not apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Vasca
    /// </summary>
    public class csiVasca : csiBuildingElement
    {
        /// <summary>
        /// Per instance; init assigns it only while it is null, and both getRif overloads depend on
        /// it.
        /// </summary>
        public csiTerritorio territorio;
        public const string catGeometria = "G) Geometria";
        /// <summary>
        /// Allowed Forma values; index 0 is also the Forma default and the only value computed as a
        /// rectangle.
        /// </summary>
        public static string[] _ListofForma = new String[] { "Rettangolare", "Circolare" };
        /// <summary>
        /// Makes the grid offer Forma as a closed drop-down of _ListofForma; any other property
        /// gets no list.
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
                if (context.PropertyDescriptor.Name.Equals("Forma"))
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiVasca._ListofForma);
                }
                return null;
            }
        }
        #region Costruttori
        public csiVasca(csiComponent component) : base(component)
        {
        }
        public csiVasca(csiComponent component, int index) : base(component, index)
        {
        }
        /// <summary>
        /// init runs whatever the value of bInit.
        /// </summary>
        public csiVasca(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // Assigned after copyFrom, so the generated name with prefix V overrides any copied
            // one.
            Nome = component.getNextName(csiType(), "V");
        }
        public override void init()
        {
            base.init();
            if (territorio == null)
            {
                territorio = (csiTerritorio)component.getTerritorio();
            }
        }
        #endregion

        #region csiObject Members
        public override string objectName()
        {
            return "Vasca";
        }
        public override string objectListName()
        {
            return "Vasche";
        }
        #endregion

        public override int csiParent()
        {
            return 113;
        }
        public override string[] csiParentRelation()
        {
            return new String[] { "$ID", "1" };
        }

        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            return objectName() + Nome
                + "\r\nV= " + Volume.ToString("0.##") + " mc";
        }
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        /// <summary>
        /// Piano is hidden except in the firestop extension. Then either Diametro or the two side
        /// lengths are hidden, depending on Forma.
        /// </summary>
        public override String[] getHideProperties()
        {
            List<String> l = new List<String>(base.getHideProperties());
            if (getExt() != "firestop")
                l.AddRange(new String[] { "Tipologia", "Piano" });
            else
                l.AddRange(new String[] { "Tipologia" });
            if (Forma.Equals("Rettangolare"))
            {
                l.AddRange(new String[] { "Diametro"});
            }
            else
            {
                l.AddRange(new String[] { "Lunghezza", "Larghezza" });
            }
            return l.ToArray();
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            return csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
        }
        /// <summary>
        /// Ignores name and refreshes both stored values on every call; always returns true.
        /// </summary>
        public override bool recalc(string name)
        {
            setVar("Superficie", getSuperficie());
            setVar("Volume", getVolume());
            return true;
        }

        /// <summary>
        /// Returns the first tank of ot_type within prec of pt in plan, or null. ot_type must name
        /// tanks, since each object is cast to csiVasca.
        /// </summary>
        public static csiVasca find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] os = component.getObjects(ot_type);
            if (os != null)
            {
                for (int i = 1; i <= os.Length; i++)
                {
                    csiVasca o = (csiVasca)os[i - 1];
                    if (Math.Sqrt(Math.Pow(o.X - pt.x, 2) + Math.Pow(o.Y - pt.y, 2)) < prec)
                    {
                        return o;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A rectangle gives L times W, so 5 by 3 gives 15. Any other Forma is a circle with area
        /// pi D squared over 4, so D 4 gives about 12.57.
        /// </summary>
        public override double getSuperficie()
        {
            if (Forma == _ListofForma[0])
            {
                return Lunghezza * Larghezza;
            }
            return Math.PI * Diametro * Diametro /4;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }

        /// <summary>
        /// drawmode 0 draws the 2D shape and 1 a 3D solid built from the rif of the document view;
        /// other modes draw only references. The previous layer is restored at the end.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject docView = component.getDrawObject(mode.view);
            String layer = getLayerName(mode);
            mode.view.addLayer(layer, csiColor.foreground, 0, true);
            String pl = mode.view.changeLayer(layer);
            component.drawReferences(mode, getLink());
            if (mode.drawmode == 0)
            {
                csiShape2D s = getShape2D(mode, null);
                if (s != null)
                {
                    s.draw(mode.cadView());
                }
            }
            else if (mode.drawmode == 1)
            {
                csiRifInfo r = getRif(docView);
                csiShape3D sol = getShape3D(mode, r);
                if (sol != null)
                {
                    sol.drawSolid(mode.cadView());
                }
            }
            mode.view.changeLayer(pl);
        }

        [System.ComponentModel.Category(csiVasca.catGeometria)]
        [System.ComponentModel.DisplayName("Forma")]
        [System.ComponentModel.Description("Forma della luce")]
        [System.ComponentModel.TypeConverter(typeof(csiVasca.objStringConverter))]
        [Refresh(true, false, false)]
        public string Forma
        {
            get
            {
                return getCheckString("Forma", _ListofForma[0]);
            }
            set
            {
                setVar("Forma", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Category(csiVasca.catGeometria)]
        [System.ComponentModel.Description("Lunghezza")]
        public double Lunghezza
        {
            get
            {
                return getVarD("Lunghezza");
            }
            set
            {
                setVar("Lunghezza", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Category(csiVasca.catGeometria)]
        [System.ComponentModel.Description("Larghezza")]
        public double Larghezza
        {
            get
            {
                return getVarD("Larghezza");
            }
            set
            {
                setVar("Larghezza", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Category(csiVasca.catGeometria)]
        [System.ComponentModel.Description("Diametro della luce circolare")]
        public double Diametro
        {
            get
            {
                return getVarD("Diametro");
            }
            set
            {
                setVar("Diametro", value);
            }
        }
        /// <summary>
        /// Read-only; only recalc writes it, from getSuperficie.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.Category(csiVasca.catGeometria)]
        [System.ComponentModel.Description("Superficie della vasca")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get
            {
                return getVarD("Superficie");
            }
        }
        /// <summary>
        /// Read-only; written by recalc from getVolume and shown in the tooltip with two decimals.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.Category(csiVasca.catGeometria)]
        [System.ComponentModel.Description("Volume della vasca")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get
            {
                return getVarD("Volume");
            }
        }
    }
}
