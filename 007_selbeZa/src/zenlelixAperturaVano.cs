using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Linq;

namespace selbeZa
{
    /// <summary>
    /// Door or window opening placed in a room and linked to it through "Link". It is drawn as a
    /// thin blue 3D box.
    /// </summary>
    public class zenlelixAperturaVano : zenlelixBuildingElement
    {
        public zenlelixAperturaVano(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixAperturaVano(zenlelixComponent component, int index) : base(component, index)
        {
        }

        public zenlelixAperturaVano(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies the defaults of the type template, then assigns a new name so the copy does
            // not keep the template's name.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override string objectName()
        {
            return "AperturaVano";
        }

        public override string objectListName()
        {
            return "ApertureVano";
        }

        public override int zenlelixType()
        {
            return 638;
        }

        public override string[] getHideProperties()
        {
            List<string> hs = new List<string>(base.getHideProperties());
            return hs.ToArray();
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            return Nome + " " + Stile;
        }

        public override int getIcon(int mode)
        {
            return 1199;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The source must be of this class or the cast throws.
            zenlelixAperturaVano src = (zenlelixAperturaVano)zenlelixObj;
            this.Tipo = src.Tipo;
        }

        /// <summary>
        /// Rotation applies only in plan view.
        /// </summary>
        public override bool isRotation(string viewtype)
        {
            if (viewtype.Equals("pianta"))
                return true;
            return false;
        }

        public override string getNewObjectName()
        {
            return "Crea porta o finestra";
        }

        public override bool isInContainer(zenlelixObject obj)
        {
            // Only a room (type 407) can contain this opening, and only if its outline has at
            // least 3 vertices. The test uses the opening's plan position in draw mode 0.
            if (obj.zenlelixType() == 407)
            {
                point3D[] vertici = obj.loadCoords(0);
                if (vertici != null && vertici.Length >= 3)
                {
                    return geometry.isPointInArea(point2D.getList2D(vertici, 1d, 1d), this.getX(0), this.getY(0));
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null and adds nothing when the component yields no instance of type 638. The
        /// data row is created before setDefault, which assigns Nome.
        /// </summary>
        public static zenlelixAperturaVano add(zenlelixComponent component, zenlelixObject sender, string tipo, double X, double Z, string Tipologia)
        {
            zenlelixAperturaVano bm = (zenlelixAperturaVano)component.getObject(638, 0);
            if (bm != null)
            {
                bm.createDataRow();
                bm.setDefault();
                bm.setVar("Link", sender.getLink()); // Collego l'elemento all'apertura
                // An empty or unassigned style falls back to the object name.
                if (bm.Stile.Equals("") || bm.Stile.Equals("(non assegnato)"))
                    bm.setVarS("Stile", bm.objectName());
                bm.Tipo = tipo;
                bm.setVar("X", X);
                bm.setVar("Z", Z);
                component.addNewObject(bm);

            }
            return bm;
        }

        public override zenlelixObject getObjVano()
        {
            return zenlelixObjectLink.getZenlelixObject(component, Link);
        }

        public override zenlelixObject getObjPiano()
        {
            // The link must resolve to a zenlelixVano or the cast throws. The floor is the type 400
            // object whose Nome equals the room's Piano.
            zenlelixVano vano = (zenlelixVano)getObjVano();
            if (vano != null)
                return component.getObject(400, "Nome", vano.Piano);
            return null;
        }

        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            double rotAng = this.getRotZ();
            double rad = rotAng * Math.PI / 180;
            zenlelixVano vano = (zenlelixVano)this.getObjVano(); // accedo alla parete
            // Without a room there is nothing to draw and the caller gets null.
            if (vano == null)
                return null;

            // Fallback size in metres, 0.8 wide and 2.1 high. It is used when there is no
            // tipologia or the tipologia has no 3D shape.
            double w = 0.8;
            double h = 2.1;

            double nesWidth = 0.1;

            zenlelixTipologia tipologia = this.getTipologia();
            if (tipologia != null && tipologia.Forma3D != null)
            {
                w = tipologia.Forma3D.getLarghezza(uSdM_L.m);
                h = tipologia.Forma3D.getAltezza(uSdM_L.m);
            }
            // Plan footprint of the box: w along the wall and nesWidth deep. With w=0.8 and
            // nesWidth=0.1, 0° gives l1=0.8 and l2=0.1; 90° gives l1≈0.1 and l2=0.8.
            double l1 = w * Math.Cos(rad) + nesWidth * Math.Sin(rad);
            double l2 = nesWidth * Math.Cos(rad) + w * Math.Sin(rad);

            zenlelixShape3D S = new zenlelixShape3D();
            S.color = zenlelixColor.blue;
            S.makeBoxXY(l1, l2, h);

            if (rotAng != 0)
                S.rotateZ(rotAng);

            // applico il vettore di traslazione
            if (rif != null)
                S.translate(rif.x + this.getX(mode.drawmode), rif.y + this.getY(mode.drawmode),
                    rif.z + this.getZ(mode.drawmode));
            S.setTooltip(this.getTooltip(mode));
            S.setLink(zenlelixType(), ID);
            return S;
        }
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmds = base.getCommands();
            // The base may return null; callers here always get a dictionary.
            if (Equals(cmds, null))
                cmds = new Dictionary<string, zenlelixActionCommand>();
            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // List command 1 in mode 0 shows only these columns.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Tipologia";
            return ac;
        }
        /// <summary>
        /// Links the new opening to the object shown in the target view.
        /// </summary>
        public override void onBeforeGraphCreate(zenlelixNewObjectRequest req)
        {
            if (req.ac.zenlelixObj != null && req.ac.target != null)
            {
                IPellelixCADView view;
                try
                {
                    view = req.ac.target as IPellelixCADView;
                }
                catch
                {
                    return;
                }
                zenlelixObject drawObj = (zenlelixObject)view.getObjectDraw();
                if (drawObj != null)
                {
                    this.setVar("Link", drawObj.getLink());
                }
            }
        }
        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
        {
            zenlelixRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // The first entry of the list is passed as the fallback value.
            get => getCheckString("Tipo", Edifici._ListofTipoAperturaVerticale[0]);
            set => setVar("Tipo", value);
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double Superficie
        {
            // Read-only: returns the stored value and computes nothing.
            get { return getVarD("Superficie");  }
        }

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

            /// <summary>
            /// Exclusive values make the grid offer a drop-down with no free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(Edifici._ListofTipoAperturaVerticale);
                return null;
            }
        }
    }

}
