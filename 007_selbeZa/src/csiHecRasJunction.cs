/*
 * Models a named HEC-RAS junction of type 1201, stored as a data row in the component with
 * coordinates, a description and a tag. The static add creates and registers instances when a
 * project is filled, while newGraphObject starts interactive creation from a view. Coordinates are
 * stored unscaled and multiplied by 100 for drawing, and setLocation reverses that scale against
 * the reference given by the map object that init looks up. getCheck requires a non-empty, unique
 * name, and getCommands adds Properties, Update and Localize to the base commands.
 */
using csiDataLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiHecRasJunction : csiObject
    {
        public const string catGeneral = "A) General";
        /// <summary>
        /// Object of type 113, ID 1, assigned in init; getRif reads it, so an object built with the
        /// one-argument constructor needs init before getRif is used.
        /// </summary>
        public csiTerritorio map;

        public csiHecRasJunction(csiComponent component) : base(component)
        {

        }
        public csiHecRasJunction(csiComponent component, int index) : base(component, index) { init(); }
        public csiHecRasJunction(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Gives each new junction the next free name for this type; add overwrites it with the
        /// imported name.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Name = component.getNextName(new int[] { csiType() }, "Name", String.Empty); ;
        }
        public override void init()
        {
            base.init();


            map = (csiTerritorio)component.getObject(113, 1);
        }
        public override string objectName()
        {
            return "HECRASJunction";
        }
        public override int csiType()
        {
            return 1201;
        }
        public override int csiParent()
        {
            return 113;
        }

        public override string[] csiParentRelation()
        {
            return (new string[] { "$ID", "1" });
        }

        public override string language()
        {
            return "US-en";
        }
        public override int getIcon(int mode)
        {
            return 1239;
        }
        public override string getName()
        {
            return this.Name;
        }
        public override string getPropKeyName()
        {
            return "Name";
        }
        /// <summary>
        /// The order is createDataRow, setDefault, then the field values, and addNewObject runs
        /// last so the registered object already carries the given name and description.
        /// </summary>
        public static csiHecRasJunction add(csiComponent component, string Name, string Description)
        {
            var obj = new csiHecRasJunction(component);
            obj.createDataRow();
            obj.setDefault();
            // If checkPrimaryKey rejects the name, the default name from setDefault stays.
            obj.Name = Name;
            obj.Description = Description;

            component.addNewObject(obj);
            return obj;
        }

        /// <summary>
        /// Every shape carries a link to this object and its tooltip, and the figure depends on
        /// csiType. Coordinates are scaled by 100, so X = 2, Y = 3 puts the center at (200, 300);
        /// the 1104 figure spans 192.5 to 207.5 horizontally, with lines at y 300 and 305 and sides
        /// running from 300 to 310.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = new csiShape2D(this);

            shape.setLink(csiType(), ID);
            shape.setTooltip(getTooltip(mode));

            if (csiType() == 1101)
            {
                shape.addCircle(X * 100, Y * 100, 10, PenStyle.solid, getTooltip(mode), csiColor.fucsia);
            }
            else if (csiType() == 1104)
            {
                double l = 15;
                double h = 10;
                shape.addLine(X * 100 - l / 2, Y * 100, X * 100 + l / 2, Y * 100,
                                PenStyle.solid, getTooltip(mode), "");

                shape.addLine(X * 100 - l / 2, Y * 100 + h / 2, X * 100 + l / 2, Y * 100 + h / 2,
                              PenStyle.solid, getTooltip(mode), "");

                shape.addLine(X * 100 - l / 2, Y * 100, X * 100 - l / 2, Y * 100 + h,
                              PenStyle.solid, getTooltip(mode), "");

                shape.addLine(X * 100 + l / 2, Y * 100, X * 100 + l / 2, Y * 100 + h,
                              PenStyle.solid, getTooltip(mode), "");

            }

            return shape;
        }

        /// <summary>
        /// Takes the prototype object of this type from the component, gives it a fresh row and
        /// defaults, and hands an add command to the view; it returns false when switchCommand
        /// gives a non-null result and true when it gives null.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req) {
            csiActionCommand action = new csiActionCommand();
            action.cmd = (int)csiActionCommand.eCmdType.CmdObjAdd;
            action.target = req.view;
            action.csiObj = component.getObject(csiType(), 0);

            action.csiObj.createDataRow();
            action.csiObj.setDefault();


            action.ot_type = csiType();
            action.component = component;



            if (!Equals(component.switchCommand(req.view, action), null))
                return false;

            return true;
        }

        public override csiRifInfo getRif()
        {
            return map.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return map.getChildRif(x, y);
        }
        /// <summary>
        /// The duplicate check applies only on insert, when any existing row of this type already
        /// has the name; an empty name fails in every mode. For example, inserting J1 while J1
        /// exists gives Name already present.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {

            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Name", Name) > 0)
                return csiCheck.getFalse("Name already present");

            if (Name.Equals(""))
            {
                return csiCheck.getFalse("Name missing");

            }
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Extends the base command set; Dictionary.Add throws if the base already uses one of the
        /// titles Properties, Update or Localize.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            if (Equals(dict, null))
                dict = new Dictionary<string, csiActionCommand>();

            csiActionCommand action;
            action = new csiActionCommand(component, this);
            action.cmd = (int)csiActionCommand.eCmdType.CmdViewEdit;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Properties";
            action.icon = 14;      // icona proprieta`

            action.bCADView = true;
            action.bDataListView = true;

            dict.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = (int)csiActionCommand.eCmdType.CmdDesktop;
            action.cmd_cad = (int)csiActionCommand.eCmdType.CmdObjEdit;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Update";
            action.icon = 1087;   //SmbUpdate;

            action.bCADView = true;
            action.bDataEditView = true;
            action.drawmode = (int)eCmdMode.Add;

            dict.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = (int)csiActionCommand.eCmdType.CmdDesktop;
            action.cmd_cad = (int)csiActionCommand.eCmdType.CmdObjLocalize;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Localize";
            action.icon = 10;

            action.bDataEditView = true;
            action.bDataListView = true;
            dict.Add(action.title, action);


            return dict;
        }

        /// <summary>
        /// Converts a picked drawing point back to stored coordinates, the inverse of the 100 scale
        /// used in getShape2D: with ri.x = 50 and X = 350, the stored X becomes 3.0. Nothing
        /// changes in Draw mode or when no reference is found.
        /// </summary>
        public bool setLocation(csiDrawMode mode, double X, double Y, double Z)
        {
            var dummy = component.getDrawObject(mode.view);
            csiRifInfo ri = null;
            if (mode.drawmode != (int)eCmdMode.Draw)
            {
                ri = getRif(dummy);
                if (ri != null)
                {
                    this.X = (X - ri.x) / 100.0;
                    this.Y = (Y - ri.y) / 100.0;
                }
            }



            return true;
        }

        private class objStringConverter : StringConverter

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
                return null;
            }
        }
        #region "CSI (In-Series)"
        [Description("Name")]
        [Category(catGeneral)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Name { get { return getVarS("Name"); } set { if (checkPrimaryKey("Name", value)) setVar("Name", value); else showPrimaryKey("Name"); } }



        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X-Coordinate")]
        [Description("X-Coordinate")]
        [Category(catGeneral)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X { get { return getVarD("X"); } set { setVar("X", value); } }



        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y-Coordinate")]
        [Description("Y - Coordinate")]
        [Category(catGeneral)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]

        [Description("Description")]
        [Category(catGeneral)]
        public string Description { get { return getVarS("Description"); } set { setVar("Description", value); } }

        [Description("Tag")]
        [Category(catGeneral)]
        public string Tag { get { return getVarS("Tag"); } set { setVar("Tag", value); } }


        #endregion

        /// <summary>
        /// Adds the layer from getLayerName, switches to the one named by objectName, and restores
        /// the previous layer at the end so later objects are not drawn on it; the shape is built
        /// and drawn only in Visible mode, after the references.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject dummy = component.getDrawObject(mode.view);
           

            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);

            String oldlayer = mode.view.changeLayer(objectName());

            component.drawReferences(mode, getLink());


            if (mode.drawmode == (int)eCmdMode.Visible)
            {
                csiRifInfo rif = getRif(dummy);
                csiShape2D shape = getShape2D(mode, rif);
                if (!Equals(shape, null)) shape.draw(mode.cadView());
            }

            mode.view.changeLayer(oldlayer);
        }
        /// <summary>
        /// Every action is passed on to the base implementation.
        /// </summary>
        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string readkey = component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
