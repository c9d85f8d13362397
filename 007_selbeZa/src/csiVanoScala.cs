using System;
using System.Collections.Generic;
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
    public class csiVanoScala : csiBuildingElement
    {


        public override void init()
        {
            base.init();
            edificio = (csiEdificio)component.getObject(408, 1);

            if (!System.Object.Equals(edificio, null))
            {
                _ListofEdifici = component.fillStringList(_ListofEdifici, 408, "Nome",  true);

                _ListofPiani = component.fillStringList(_ListofPiani, 400, "Nome" , "Edificio='" + (edificio.Nome ?? "").Replace("'", "''") +"'" , true);
            }

        }

        public override void setDefault()
        {
            base.setDefault();


            int nVano = System.Convert.ToInt16(component.getNextName(544, ""));
            Nome = System.Convert.ToChar(64 + nVano).ToString();


            if (!System.Object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 1)
            {
                daPiano = csiEdificio._ListofPiani[1];
                aPiano = csiEdificio._ListofPiani[csiEdificio._ListofPiani.Length - 1];
            }
        }

        public override string objectName()
        {
            return "VanoScala"; //mettere al singolare
        }

        public override string objectListName()
        {
            return "VaniScala"; //mettere al plurale
        }

        public override int csiType()
        {
            return 544;
        }

        public override int csiParent()
        {
            return 408;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Edificio", "Nome" };
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Vano scala " + Nome;
        }

        public override int getIcon(int mode)
        {
            return 1032;
        }

        public override string getName()
        {
            return Nome;
        }

        //copia object
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
            {
                return csiCheck.getTrue();
            }

            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        public override string[] getHideProperties()
        {
            List<string> HideProperties = new List<string>();
            HideProperties.AddRange(new string[] { "Lat", "Lng", "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "Stile","X","Y","Z","XLog","YLog","ZLog","X2","Y2","rotZ"});


            HideProperties.Add("Piano");
            return HideProperties.ToArray();
        }

        public override string primaryKey()
        {
            return "";
        }

        public override string getPropKeyName()
        {
            return "ID";
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiActionCommand.ActCmd.INSERT_OBJECT_FORM)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Edificio";
            }
          
            return ac;
        }

        public override List<csiObjectEvent> getListener()
        {
            List<csiObjectEvent> lstEvents = new List<csiObjectEvent>();
            lstEvents.Add(new csiObjectEvent(event_type.changeProperty, this.csiType(), 408, "Nome"));
            return lstEvents;
        }

        public override void onEvent(csiObjectEvent objEvent)
        {
            //cambiato nome edificio
            if (objEvent.type == event_type.changeProperty && objEvent.ot_type_event == 408 && objEvent.name.Equals("Nome"))
            {
                //aggiorno il nome dell'edificio di riferimento
                csiObject Ente = component.getObject(objEvent.ot_type_event, objEvent.IDChange);
                if (Ente != null && objEvent.oldValue.Equals(this.Edificio))
                    this.Edificio = objEvent.newValue;
            }
        }

        //funzione di aggiunta di un vano scala
        static public csiVanoScala add(csiComponent component, string Nome)
        {
            //creo oggetto a vuoto
            csiVanoScala elem = (csiVanoScala)component.getObject(544, 0);
            elem.createDataRow();

            //creo il vano scala di default 
            elem.setDefault();

            //setto il nome se presente
            if (!Nome.Equals(""))
                elem.Nome = Nome;

            //inserisco nuovo oggetto a quelli del componente
            component.addNewObject(elem);

            return elem;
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
            csiObject obj = component.getDrawObject(mode.view);
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            String oldlayer = mode.view.changeLayer(objectName());

            //il riferimento il livello di edificio
            csiRifInfo rif = this.getRif(obj);

            //se il riferimento è di un piano prendo il riferimento del piano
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





        [System.ComponentModel.Description("Edificio")]
        [System.ComponentModel.Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Edificio
        {

            get { return getCheckString("Edificio", _ListofEdifici); }
            set { setVar("Edificio", value); }
        }

        [System.ComponentModel.DisplayName("Da piano")]
        [System.ComponentModel.Description("Piano")]
        [System.ComponentModel.Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string daPiano
        {

            get
            {
                if (!System.Object.Equals(_ListofPiani, null) && _ListofPiani.Length > 0)
                    return getCheckString("daPiano", _ListofPiani[0]);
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
                if (!System.Object.Equals(_ListofPiani, null) && _ListofPiani.Length > 0)
                    return getCheckString("aPiano", _ListofPiani[0]);
                return "";
            }
            set { setVar("aPiano", value); }
        }

        private static string[] _ListofEdifici;
        private static string[] _ListofPiani;


        private csiEdificio edificio;
        


        //
        // CLASSI PER LISTE
        //
        private class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name == "daPiano" || context.PropertyDescriptor.Name == "aPiano")
                {
                    return new StandardValuesCollection(_ListofPiani);
                }
                else if (context.PropertyDescriptor.Name == "Edificio")
                {
                    return new StandardValuesCollection(_ListofEdifici);
                }
                else
                    return null;
            }
        }

        public csiVanoScala(csiComponent component) : base(component) { }
        public csiVanoScala(csiComponent component, int index) : base(component, index) { init(); }
        public csiVanoScala(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
    }
}
