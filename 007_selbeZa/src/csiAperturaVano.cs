/*
 * Represents an opening tied to a parent object through its Link value rather than as a child. add
 * and onBeforeGraphCreate set that Link, and getObjVano resolves it. getObjPiano and getShape3D
 * then read the resolved object as a csiVano. New instances are built from a template object of
 * the same type code through setDefault, which copies the template and assigns a fresh Nome. The
 * 3D form is a blue box sized from the Tipologia's Forma3D or from fixed defaults, turned by rotZ
 * and placed at the reference point plus the object's own coordinates. In the property grid, Tipo
 * offers only the entries of Edifici._ListofTipoAperturaVerticale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiAperturaVano : csiBuildingElement
    {
        public static double stepH = 20.0;
        public static double stepV = 20.0;
        public static double hDav = 100.0;

        public csiAperturaVano(csiComponent component) : base(component)
        {
        }

        public csiAperturaVano(csiComponent component, int index) : base(component, index)
        {
        }

        public csiAperturaVano(csiComponent component, int index, bool bInit) : base(component,index)
        {
        }

        /// <summary>
        /// Base defaults run first, then the template of the same type code is copied over them;
        /// Nome is assigned after the copy, so it is always the value from getNextName and never a
        /// copied one.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(this.component.getObject(this.csiType()));
            this.Nome = this.component.getNextName(this.csiType(), "");
        }


        /***************************   PARAMETRI   *******************************/
        [Description("Tipo"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Read through getCheckString with the first entry of
            // Edifici._ListofTipoAperturaVerticale passed as the default.
            get { return getCheckString("Tipo", Edifici._ListofTipoAperturaVerticale[0]); }
            set { setVar("Tipo", value); }
        }

        public override string objectName()
        {
            return "AperturaVano";
        }
        public override string objectListName()
        {
            return "ApertureVano";
        }

        /// <summary>
        /// The same code is passed to component.getObject in setDefault and add, and to setLink in
        /// getShape3D.
        /// </summary>
        public override int csiType()
        {
            return 638;
        }

        [SdM(uSdM.mq, uSdM.ftsq), Description("Superficie"), Category("D) Calcolo"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie { get { return this.getVarD("Superficie"); } }

        public override string[] getHideProperties()
        {
            var list = new List<string>(base.getHideProperties());
            return list.ToArray();
        }

        /***************************   FUNZIONI   *******************************/

        public override string getTooltip(csiDrawMode mode)
        {
            string sRC = Nome + " " + Stile;
            return sRC;
        }

        public override int getIcon(int mode)
        {
            return 1199;
        }

        public override void copyFrom(csiObject csiObj)
        {
            // A source that is not a csiAperturaVano makes the cast throw InvalidCastException;
            // beyond what base.copyFrom handles, only Tipo is copied.
            base.copyFrom(csiObj);

            csiAperturaVano a = (csiAperturaVano)csiObj;
            this.Tipo = a.Tipo;
        }
        public override bool isRotation(string viewtype)
        {
            // Rotation is offered only in the "pianta" view; every other view type returns false.
            if (viewtype.Equals("pianta")) return true;
            return false;
        }

        public override string getNewObjectName()
        {
            return "Crea porta o finestra";
        }

        public override bool isInContainer(csiObject obj)
        {
            // Only objects of type code 407 can contain this opening; the test uses their first
            // coordinate set, needs at least three points to form an area, and checks this
            // object's X/Y at draw mode 0.
            if (obj.csiType() == 407)
            {
                point3D[] pts = obj.loadCoords(0);
                if (pts != null && pts.Length >= 3)
                    return geometry.isPointInArea(point2D.getList2D(pts), this.getX(0), this.getY(0));
            }
            return false;
        }

        /*****************************   STATICHE   ********************************/

        public static csiAperturaVano add(csiComponent component, csiObject sender, string tipo, double X, double Z, string Tipologia)
        {
            // When getObject yields null, nothing is created and null is returned.
            csiAperturaVano ap = (csiAperturaVano)component.getObject(638);
            if (ap != null)
            {
                // The data row is created and setDefault applied before the specific values, so
                // Link, Stile, Tipo, X and Z override the copied defaults.
                ap.createDataRow();
                ap.setDefault();
                ap.setVar("Link", sender.getLink());
                // An empty or "(non assegnato)" Stile is replaced by objectName(), "AperturaVano".
                if (ap.Stile.Equals("") || ap.Stile.Equals("(non assegnato)"))
                    ap.setVarS("Stile", ap.objectName());
                ap.Tipo = tipo;
                ap.setVar("X", X);
                ap.setVar("Z", Z);
                component.addNewObject(ap);
            }
            return ap;
        }

        /*****************************   RENDERING   ********************************/

        /// <summary>
        /// ritorna il vano associato
        /// </summary>
        /// <returns></returns>
        public override csiObject getObjVano()
        {
            return csiObjectLink.getCsiObject(this.component, Link);
        }
        /// <summary>
        /// ritorna il piano associato
        /// </summary>
        /// <returns></returns>
        public override csiObject getObjPiano()
        {
            // The Link target is cast to csiVano; the result is the type 400 object whose Nome
            // equals that vano's Piano, or null when no vano is linked.
            csiVano vano = (csiVano)this.getObjVano();
            if (vano != null)
                return component.getObject(400, "Nome", vano.Piano);
            return null;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            double rotZ = this.getRotZ();
            double angRad = (rotZ * Math.PI / 180.0);
            csiVano vano = (csiVano)this.getObjVano();
            if (vano == null) return null;
            // Defaults in metres are depth 0.80, height 2.10 and inner offset 0.10; a Tipologia
            // with a Forma3D replaces the first two with its width and height.
            double default_sp = 0.80;
            double default_dp = 2.10;
            double default_distInt = 0.10;
            double spessore = default_sp;
            double distInt = default_distInt;

            csiTipologia tip = this.getTipologia();
            if (tip != null && tip.Forma3D != null)
            {
                spessore = tip.Forma3D.getLarghezza(uSdM_L.m);
                default_dp = tip.Forma3D.getAltezza(uSdM_L.m);
            }

            // The footprint mixes depth and offset by the angle: at rotZ 0 it is x1 = 0.80, y1 =
            // 0.10; at rotZ 90 it becomes about x1 = 0.10, y1 = 0.80, before rotateZ also turns
            // the box.
            double x1 = spessore * Math.Cos(angRad) + distInt * Math.Sin(angRad);
            double y1 = distInt * Math.Cos(angRad) + spessore * Math.Sin(angRad);

            csiShape3D porta = new csiShape3D();
            porta.color = csiColor.blue;
            porta.makeBoxXY(x1, y1, default_dp);
            if (rotZ != 0) porta.rotateZ(rotZ);
            // Without a reference point the box stays at the origin; otherwise it is shifted by
            // the reference plus this object's coordinates for the current draw mode.
            if (rif != null) porta.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));
            porta.setTooltip(this.getTooltip(mode));
            porta.setLink(csiType(), ID);
            return porta;
        }

        /***************************   COMANDI   ********************************************/
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> mc = base.getCommands();
            if (object.Equals(mc, null)) mc = new Dictionary<string, csiActionCommand>();
            return mc;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string mkey = this.component.getCommandKey(this.getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0 the listed columns are set to Nome and Tipologia; any other
            // command is returned unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia";
            }
            return ac;
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // When a new object is drawn in a CAD view, its Link is set to the object currently
            // drawn there; any other target, or one that is not an IEdsCADView, leaves Link as it
            // was.
            if (req.ac.csiObj != null)
            {
                if (req.ac.target != null)
                {
                    IEdsCADView vwtarget;
                    try
                    {
                        vwtarget = req.ac.target as IEdsCADView;
                    }
                    catch
                    {
                        return;
                    }
                    if (vwtarget == null) return;
                    csiObject drawobj = (csiObject)vwtarget.getObjectDraw();
                    if (drawobj != null) this.setVar("Link", drawobj.getLink());
                }
            }
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }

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

                // Only the Tipo property gets a list, and because the list is exclusive the grid
                // accepts only its entries.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(Edifici._ListofTipoAperturaVerticale);
                return null;
            }
        }


    }
}
