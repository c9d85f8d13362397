using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;
using System.Windows.Forms;


#if nanoCAD1
using HostMgd.ApplicationServices;
using HostMgd.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Runtime;
using HostMgd.Runtime;
#elif nanoCAD
using Teigha.DatabaseServices;
using Teigha.Runtime;
using DatabaseServices = Teigha.DatabaseServices;

using Application = HostMgd.ApplicationServices.Application;

#elif ACAD && CIVIL
using RXClass = Autodesk.AutoCAD.Runtime.RXClass;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
#elif ACAD
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
#endif

namespace selbeZa
{
    public class csiVanoAscensore : csiBuildingElement
    {
        public override void init()
        {
            base.init();
            edificio = (csiEdificio)component.getObject(408, 1);
        }

        public override void setDefault()
        {
            base.setDefault();

            Nome = component.getNextName(545, "");
            Scala = "(non assegnato)";

            if (!System.Object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 1)
            {
                daPiano = csiEdificio._ListofPiani[1];
                aPiano = csiEdificio._ListofPiani[csiEdificio._ListofPiani.Length - 1];
            }
        }

        public override string objectName()
        {
            return "VanoAscensore"; //mettere al singolare
        }

        public override string objectListName()
        {
            return "VaniAscensore"; //mettere al plurale
        }

        public override int csiType()
        {
            return 545;
        }

        public override int csiParent()
        {
            return 400;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "daPiano", "Nome" };
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Vano ascensore " + Nome;
        }

        public override int getIcon(int mode)
        {
            return 1031;
        }

        public override csiRifInfo getRif()
        {
            return edificio.getChildRif();
        }

        //copia object
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck chk = base.getCheck(mode);
            if (!chk.bResult)
                return chk;

            return csiCheck.getTrue();
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tipo = getTipologia();
            if (System.Object.Equals(tipo, null))
                return null;

            csiShape2D shape = new csiShape2D();

            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            shape.color = csiColor.foreground;

            //aggiornamento coordinate
            point3D[] points = new point3D[this.coords.Length];
            for (short i = 1; i <= points.Length; i++)
                points[i - 1] = new point3D(this.coords[i - 1].x, this.coords[i - 1].y, this.coords[i - 1].z);

            foreach (point3D point in points.Reverse())
            {
                point.x -= points[0].x;
                point.y -= points[0].y;
            }

            shape.setPolyline("//", csiColor.foreground, points, true, 0, "");

            //trasla
            if (!System.Object.Equals(rif, null))
                shape.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode));

            return shape;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tipo = getTipologia();
            if (System.Object.Equals(tipo, null))
                return null;

            csiShape3D shape = new csiShape3D();

            //trasla alle coordinate X,Y,Z
            point3D[] points = new point3D[this.coords.Length];
            for (short i = 1; i <= points.Length; i++)
                points[i - 1] = new point3D(this.coords[i - 1].x, this.coords[i - 1].y, this.coords[i - 1].z);

            foreach (point3D point in points.Reverse())
            {
                point.x -= points[0].x;
                point.y -= points[0].y;
            }

            shape.makePolylineXY(points, edificio.Altezza * 100, true, true, true);
            if (!System.Object.Equals(rif, null))
                shape.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));


            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);

            return shape;
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject obj =  component.getDrawObject(mode.view);
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            String oldlayer = mode.view.changeLayer(objectName());

            //il riferimento il livello di edificio
            csiRifInfo rif = this.getRif(obj);
            //se il riferimento è un piano prendo il riferimento
            if (obj.csiType()==408 || obj.csiType()==400)
            {
                csiPiano Piano = (csiPiano)component.getObject(400, "Nome", daPiano);
                if (Piano != null) 
                    rif = Piano.getChildRif();
            }
                
            if (mode.drawmode == 0)
            {
                csiShape2D shape = this.getShape2D(mode, rif);
                if (!System.Object.Equals(shape, null))
                    shape.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)
            {
                csiShape3D shape = this.getShape3D(mode, rif);

                if (!System.Object.Equals(shape, null))
                    shape.drawSolid(mode.cadView());
            }
            mode.view.changeLayer(oldlayer);
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 24;
            ac.filter = "rp";
            ac.target = req.view;
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.ot_type = csiType();
            ac.component = component;

            if (!System.Object.Equals(component.switchCommand(ac.target, ac), null))
                return false;

            return true;
        }


       
            

        [System.ComponentModel.Description("Scala")]
        [System.ComponentModel.Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Scala
        {

            get { return getCheckString("Scala", _ListofScale[0]); }
            set { setVar("Scala", value); }
        }

        [System.ComponentModel.DisplayName("Da piano")]
        [System.ComponentModel.Description("Piano")]
        [System.ComponentModel.Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string daPiano
        {
            get
            {
                if (!System.Object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 0)
                    return getCheckString("daPiano", csiEdificio._ListofPiani[0]);
                return "";
            }
            set { setVar("daPiano", value); }
        }

        [System.ComponentModel.DisplayName("A piano")]
        [System.ComponentModel.Description("Piano")]
        [System.ComponentModel.Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string aPiano
        {
            get
            {
                if (!System.Object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 0)
                    return getCheckString("aPiano", csiEdificio._ListofPiani[0]);
                return "";
            }
            set { setVar("aPiano", value); }
        }
      

        private csiEdificio edificio;
        internal static string[] _ListofScale;



        //
        // CLASSI PER LISTE
        //
        public class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "Scala")
                {
                    return new StandardValuesCollection(_ListofScale);
                }
                else if (context.PropertyDescriptor.Name == "daPiano" || context.PropertyDescriptor.Name == "aPiano")
                {
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                }
                else
                    return null;
            }
        }

        public csiVanoAscensore(csiComponent component) : base(component) { }
        public csiVanoAscensore(csiComponent component, int index) : base(component, index) { init(); }
        public csiVanoAscensore(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
    }
}
