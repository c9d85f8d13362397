/*
 * Represents an opening element of type 638 that is tied to a room object through its Link field
 * and placed by X and Z. New instances come from the static add method or from the graphic insert
 * path, where onBeforeGraphCreate links them to the object drawn in the target view. In both cases
 * setDefault uses the type's stored object as a template. getObjVano resolves the link,
 * getObjPiano goes on from the room to its floor, and getShape3D turns the Tipologia size and the
 * Z rotation into a translated 3D box.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Linq;

namespace selbeZa
{
    public class csiAperturaVano : csiBuildingElement
    {
        public csiAperturaVano(csiComponent component) : base(component)
        {
        }

        public csiAperturaVano(csiComponent component, int index) : base(component, index)
        {
        }

        public csiAperturaVano(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            // The type's stored object acts as the template: its fields, including Tipo, are
            // copied over the base defaults, and only then is a fresh Nome assigned.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "AperturaVano";
        }

        public override string objectListName()
        {
            return "ApertureVano";
        }

        public override int csiType()
        {
            return 638;
        }

        public override string[] getHideProperties()
        {
            // The list holds exactly the base class's hidden properties; this class adds none of
            // its own.
            List<string> hs = new List<string>(base.getHideProperties());
            return hs.ToArray();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return Nome + " " + Stile;
        }

        public override int getIcon(int mode)
        {
            return 1199;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when the source is not a csiAperturaVano, so
            // only objects of this type may be copied in.
            csiAperturaVano src = (csiAperturaVano)csiObj;
            this.Tipo = src.Tipo;
        }

        public override bool isRotation(string viewtype)
        {
            // Rotation is offered only in the view type "pianta"; every other view type returns
            // false.
            if (viewtype.Equals("pianta"))
                return true;
            return false;
        }

        public override string getNewObjectName()
        {
            return "Crea porta o finestra";
        }

        public override bool isInContainer(csiObject obj)
        {
            // Only type 407 objects can contain an opening, and only when they have at least three
            // vertices. The test checks this element's X and Y in draw mode 0 against the 2D list
            // built from those vertices with both scale factors at 1.
            if (obj.csiType() == 407)
            {
                point3D[] vertici = obj.loadCoords(0);
                if (vertici != null && vertici.Length >= 3)
                {
                    return geometry.isPointInArea(point2D.getList2D(vertici, 1d, 1d), this.getX(0), this.getY(0));
                }
            }
            return false;
        }

        public static csiAperturaVano add(csiComponent component, csiObject sender, string tipo, double X, double Z, string Tipologia)
        {
            // The object at index 0 of type 638 is filled in and added; when there is none, the
            // method returns null and nothing is added.
            csiAperturaVano bm = (csiAperturaVano)component.getObject(638, 0);
            if (bm != null)
            {
                bm.createDataRow();
                bm.setDefault();
                bm.setVar("Link", sender.getLink()); // Collego l'elemento all'apertura
                // An empty or placeholder style falls back to the object name, so the "Nome Stile"
                // tooltip always has a second part.
                if (bm.Stile.Equals("") || bm.Stile.Equals("(non assegnato)"))
                    bm.setVarS("Stile", bm.objectName());
                bm.Tipo = tipo;
                bm.setVar("X", X);
                bm.setVar("Z", Z);
                component.addNewObject(bm);

            }
            return bm;
        }

        public override csiObject getObjVano()
        {
            return csiObjectLink.getCsiObject(component, Link);
        }

        public override csiObject getObjPiano()
        {
            // The link must resolve to a csiVano or the cast throws. The floor is the type 400
            // object whose Nome equals the room's Piano.
            csiVano vano = (csiVano)getObjVano();
            if (vano != null)
                return component.getObject(400, "Nome", vano.Piano);
            return null;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // getRotZ is in degrees; it is converted to radians only for the footprint terms
            // below.
            double rotAng = this.getRotZ();
            double rad = rotAng * Math.PI / 180;
            csiVano vano = (csiVano)this.getObjVano(); // accedo alla parete
            if (vano == null)
                return null;

            // Fallback size in metres, 0.8 wide and 2.1 high, used when the Tipologia or its 3D
            // form is missing.
            double w = 0.8;
            double h = 2.1;

            double nesWidth = 0.1;

            csiTipologia tipologia = this.getTipologia();
            if (tipologia != null && tipologia.Forma3D != null)
            {
                w = tipologia.Forma3D.getLarghezza(uSdM_L.m);
                h = tipologia.Forma3D.getAltezza(uSdM_L.m);
            }
            // Box footprint from width w and a fixed depth of 0.1. At 0 degrees l1 = w and l2 =
            // 0.1; at 90 degrees l1 = 0.1 and l2 = w; with w = 0.8 at 30 degrees, l1 ≈ 0.8·0.866 +
            // 0.1·0.5 ≈ 0.743 and l2 ≈ 0.1·0.866 + 0.8·0.5 ≈ 0.487.
            double l1 = w * Math.Cos(rad) + nesWidth * Math.Sin(rad);
            double l2 = nesWidth * Math.Cos(rad) + w * Math.Sin(rad);

            csiShape3D S = new csiShape3D();
            S.color = csiColor.blue;
            S.makeBoxXY(l1, l2, h);

            // After the footprint is sized, the box is also turned about Z by the same angle, but
            // only when that angle is nonzero.
            if (rotAng != 0)
                S.rotateZ(rotAng);

            // applico il vettore di traslazione
            if (rif != null)
                S.translate(rif.x + this.getX(mode.drawmode), rif.y + this.getY(mode.drawmode),
                    rif.z + this.getZ(mode.drawmode));
            S.setTooltip(this.getTooltip(mode));
            // The link lets a pick in the 3D view lead back to this object by its type and ID.
            S.setLink(csiType(), ID);
            return S;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // The base may return null; returning an empty dictionary spares callers a null check.
            if (Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();
            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0, the list shows only the Nome and Tipologia columns; every
            // other command passes through unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Tipologia";
            return ac;
        }
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null && req.ac.target != null)
            {
                IEdsCADView view;
                try
                {
                    view = req.ac.target as IEdsCADView;
                }
                catch
                {
                    return;
                }
                csiObject drawObj = (csiObject)view.getObjectDraw();
                if (drawObj != null)
                {
                    // The new opening is linked to the object currently shown in the target view,
                    // so an opening placed graphically belongs to the displayed room.
                    this.setVar("Link", drawObj.getLink());
                }
            }
        }
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // When no Tipo is stored, the first entry of the shared list of opening types is
            // returned.
            get => getCheckString("Tipo", Edifici._ListofTipoAperturaVerticale[0]);
            set => setVar("Tipo", value);
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            // Read only: it returns the stored value, which nothing in this class computes.
            get { return getVarD("Superficie");  }
        }

        /// <summary>
        /// Static fields, so each value is shared by every instance.
        /// </summary>
        public static double stepH = 20; // step di spostamento in orizzontale
        public static double stepV = 20; // step di spostamento in verticale
        public static double hDav = 100; // altezza davanzale predefinita cm

        /// <summary>
        /// Classe custom per convertire e gestire le stringhe nel pannello delle proprietà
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Offers a fixed drop-down of the type list for the Tipo property only. Because
                // GetStandardValuesExclusive is true, free text is not accepted.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(Edifici._ListofTipoAperturaVerticale);
                return null;
            }
        }
    }

}
