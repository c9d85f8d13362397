/*
 * Represents a pressure tank placed at X, Y, Z whose description, outline and solid come from its
 * assigned type. draw switches to a layer named after the object, builds the 2D or 3D shape
 * according to the draw mode, and restores the previous layer afterwards. The 2D shape is the
 * type's shape with a block file attached, scaled from the type's circular diameter or rectangular
 * length and width, then moved by the reference origin and rotated. Volume and Superficie
 * recompute from the type on each read and store the result through setVarD.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    public class zenlelixSerbatoioPressione : zenlelixElement
    {
        public const string catGeometria = "G) Geometria";
        public zenlelixSerbatoioPressione(zenlelixComponent component) : base(component)
        {
        }
        public zenlelixSerbatoioPressione(zenlelixComponent component, int index) : base(component, index)
        {
        }
        /// <summary>
        /// This overload calls init whatever bInit holds, and passes only component and index to
        /// the base.
        /// </summary>
        public zenlelixSerbatoioPressione(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // New tanks take the name getNextName returns for this type with the "S" prefix.
            Nome = component.getNextName(zenlelixType(), "S");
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

        public override int zenlelixType()
        {
            return 590; 
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            // Reading Volume here also stores it through setVarD, so showing a tooltip updates the
            // stored volume.
            return "Serbatoio " + Nome + "\r\n" + getTipologia().Descrizione + "\r\n" +
                "V= " + Volume.ToString("0.##") + " mc";
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Tipologia";
            }
            return ac;
        }

        public static zenlelixSerbatoioPressione add(zenlelixComponent component, string Nome, double x, double y, double z)
        {
            // Data row, defaults, optional name and coordinates are set first, and the tank is
            // registered with the component last.
            zenlelixSerbatoioPressione ot = new zenlelixSerbatoioPressione(component, 0);
            ot.createDataRow();
            ot.setDefault();
            if (!Nome.Equals(""))
            {
                ot.Nome = Nome;
            }

            ot.X = x;
            ot.Y = y;
            ot.Z = z;
            component.addNewObject(ot);
            return ot;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixTipologia ptip = getTipologia();
            if (Equals(ptip, null))
            {
                return null;
            }
            // The type supplies the base shape; the link and tooltip tie the drawn shape back to
            // this object's type code and ID.
            zenlelixShape2D shp = ptip.getShape2D(mode, null);
            string lk = getTooltip(mode);
            string blkName = "serbatio.dwg";

            shp.setLink(zenlelixType(), ID);
            shp.setTooltip(lk);
            double scX = 1;
            double scY = 1;

            // Block scale stays 1:1 unless drawing at mode 0 with a circular type (diameter in
            // metres on both axes) or a rectangular one (length on X, width on Y).
            if (mode.drawmode == 0)
            {
                if (ptip.Forma2D.Tipo.StartsWith("Circolare"))
                {
                    scY = scX = ptip.Forma2D.getDiametro(uSdM_L.m);
                }
                else if (ptip.Forma2D.Tipo.StartsWith("Rettangolare"))
                {
                    scX = ptip.Forma2D.Lunghezza;
                    scY = ptip.Forma2D.Larghezza;
                }
            }
            // A block name without extension resolves to a per-shape file inside a folder of that
            // name; a name with an extension is taken directly from the blocks path.
            if (Path.GetExtension(blkName).Equals(""))
            {
                shp.setBlock(component.getBlocksPath() + blkName + @"\" + blkName + ".xy." + ptip.Forma2D?.ToString() + ".dwg",
                     scX, scY, 0d, "");

            }
            else
            {
                shp.setBlock(component.getBlocksPath() + blkName, scX, scY, 0d, "");
            }
            // Coordinates are scaled by _xyCm() and offset by the reference origin before any
            // rotation is applied.
            shp.translate(rif.x + X * _xyCm(), rif.y + Y * _xyCm());
            if (getRotZ() != 0)
            {
                shp.rotate(component.getAlfaTXT(getRotZ()));
            }
            return shp;
        }

        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape3D shp = getTipologia().getShape3D(mode, null);
            shp.setTooltip(getTooltip(mode));
            shp.setLink(zenlelixType(), ID);
            double ih = 0;

            if (getRotZ() != 0)
            {
                shp.rotateZ(getRotZ());
            }
            shp.translate(X, Y, ih + Z);
            return shp;
        }

        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixObject view = component.getDrawObject(mode.view);
            // The previous layer name is kept so it is restored after drawing, including when no
            // shape is produced.
            mode.view.addLayer(objectName(), zenlelixColor.foreground, 0, true);
            string prevLayer = mode.view.changeLayer(objectName());

            // Mode 0 draws the 2D block and mode 1 the 3D solid; other modes draw nothing.
            if (mode.drawmode == 0)
            {
                zenlelixRifInfo orig = getRif(view);
                zenlelixShape2D shp = getShape2D(mode, orig);
                if (!Object.Equals(shp, null))
                {
                    shp.draw(mode.cadView());
                }
            }
            else if (mode.drawmode == 1)
            {
                zenlelixRifInfo orig = getRif(view);
                zenlelixShape3D shp3D = getShape3D(mode, orig);
                if (!Object.Equals(shp3D, null))
                {
                    shp3D.drawSolid(mode.cadView());
                }
            }
            mode.view.changeLayer(prevLayer);
        }


        public override double getVolume()
        {
            // Without a type both values are 0; otherwise the type's volume is divided by
            // 1,000,000 and its surface by 10,000 before being reported in mc and mq.
            if (Equals(Tipologia, null))
            {
                return 0;
            }
            return getTipologia().getVolume() / 1000000d;
        }
        public override double getSuperficie()
        {
            if (Equals(Tipologia, null))
            {
                return 0;
            }
            return getTipologia().getSuperficie() / 10000d;
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie del serbatoio")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get
            {
                // Each read recomputes the value and writes it back through setVarD, whose result
                // is returned.
                double val = getSuperficie();
                return setVarD("Superficie", val);
            }
        }
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [Description("Volume del serbatoio")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get
            {
                double val = getVolume();
                return setVarD("Volume", val);
            }
        }


    }
}
