/*
 * Represents a pressure tank placed at X, Y, Z whose shape, footprint, volume and surface come
 * from its assigned typology. The factory creates the data row, applies defaults including the
 * next "S" name, sets the position and registers the tank with its component. draw switches to a
 * layer named after the object and draws the shape from getShape2D or getShape3D, positioned from
 * the reference info, then restores the previous layer. Volume and Superficie recompute on each
 * read and store the result with setVarD.
 */
using System;
using System.IO;
using DataSetSmart2Tableadapters;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSerbatoioPressione : csiElement
    {
        public const string catGeometria = "G) Geometria";

        public csiSerbatoioPressione(csiComponent component) : base(component)
        {
        }

        public csiSerbatoioPressione(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Runs init() whatever bInit is, and passes only component and index to the base.
        /// </summary>
        public csiSerbatoioPressione(csiComponent component, int index, bool bInit) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "S");
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "SerbatoioPressione";
        }

        public override string objectListName()
        {
            return "Serbatoi in pressione";
        }

        public override int getIcon(int mode)
        {
            return 1263;
        }

        public override int csiType()
        {
            return 590;
        }

        /// <summary>
        /// Needs an assigned typology for its description. Reading Volume here also stores the
        /// recomputed volume.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string str = "Serbatoio " + Nome;
            str += "\r\n" + getTipologia().Descrizione;
            str += "\r\nV= " + Volume.ToString("0.##") + " mc";
            return str;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia";
            }
            return ac;
        }

        public static csiSerbatoioPressione add(csiComponent component, string Nome, double x, double y, double z)
        {
            csiSerbatoioPressione o = new csiSerbatoioPressione(component, 0);
            o.createDataRow();
            o.setDefault();
            if (!Nome.Equals("")) o.Nome = Nome;
            o.X = x;
            o.Y = y;
            o.Z = z;

            component.addNewObject(o);
            return o;
        }

        /// <summary>
        /// Returns null without a typology. The typology's shape is linked to this tank and given a
        /// block sized, in 2D mode, by the diameter in metres for circular footprints or by length
        /// and width for rectangular ones, and 1 by 1 otherwise. It is then moved by the reference
        /// point plus the position times _xyCm, and rotated only for a nonzero Z rotation.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tJ = getTipologia();
            if (object.Equals(tJ, null)) return null;

            csiShape2D sh = tJ.getShape2D(mode, null);
            string tip = getTooltip(mode);
            string fname = "serbatio.dwg";

            sh.setLink(csiType(), ID);
            sh.setTooltip(tip);
            double L = 1;
            double W = 1;
            if (mode.drawmode == 0)
            {
                if (tJ.Forma2D.Tipo.StartsWith("Circolare")) L = W = tJ.Forma2D.getDiametro(uSdM_L.m);
                else if (tJ.Forma2D.Tipo.StartsWith("Rettangolare"))
                {
                    L = tJ.Forma2D.Lunghezza;
                    W = tJ.Forma2D.Larghezza;
                }
            }
            // fname already carries a .dwg extension, so the block is taken straight from the
            // blocks folder. The other branch builds a per-shape path.
            if (Path.GetExtension(fname).Equals(""))
            {
                sh.setBlock(component.getBlocksPath() + fname + "\\" + fname + ".xy." + tJ.Forma2D?.ToString() + ".dwg", L, W, 0, "");
            }
            else sh.setBlock(component.getBlocksPath() + fname, L, W, 0, "");
            sh.translate(rif.x + X * _xyCm(), rif.y + Y * _xyCm());
            if (this.getRotZ() != 0) sh.rotate(component.getAlfaTXT(getRotZ()));
            return sh;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tJ = getTipologia();
            csiShape3D sh = tJ.getShape3D(mode, null);
            sh.setTooltip(getTooltip(mode));
            sh.setLink(csiType(), ID);
            double h = 0;
            // The Z rotation is applied before translating. The vertical offset is Z alone because
            // h stays 0.
            if (getRotZ() != 0) sh.rotateZ(getRotZ());
            sh.translate(X, Y, h + Z);
            return sh;
        }

        /// <summary>
        /// The previous layer is restored after drawing. A drawmode other than 0 or 1 draws nothing
        /// but still restores it.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject ee = component.getDrawObject(mode.view);
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            string old = mode.view.changeLayer(objectName());
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(ee);
                csiShape2D sh = getShape2D(mode, rif);
                if (!object.Equals(sh, null)) sh.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)
            {
                csiRifInfo rif = getRif(ee);
                csiShape3D sh = getShape3D(mode, rif);
                if (!object.Equals(sh, null)) sh.drawSolid(mode.cadView());
            }
            mode.view.changeLayer(old);
        }

        /// <summary>
        /// Returns 0 without a typology; otherwise divides the typology's volume by 1,000,000.
        /// </summary>
        public override double getVolume()
        {
            if (object.Equals(Tipologia, null)) return 0;
            return getTipologia().getVolume() / 1000000d;
        }

        public override double getSuperficie()
        {
            // Same pattern as getVolume, dividing the typology's surface by 10,000.
            if (object.Equals(Tipologia, null)) return 0;
            return getTipologia().getSuperficie() / 10000d;
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DescriptionAttribute("Superficie del serbatoio")]
        [CategoryAttribute("G) Geometria"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get
            {
                double v = getSuperficie();
                // setVarD stores the fresh value under "Superficie", and its return value is
                // passed back to the caller.
                return setVarD("Superficie", v);
            }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DescriptionAttribute("Volume del serbatoio")]
        [CategoryAttribute("G) Geometria"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get
            {
                double v = getVolume();
                return setVarD("Volume", v);
            }
        }
    }
}
