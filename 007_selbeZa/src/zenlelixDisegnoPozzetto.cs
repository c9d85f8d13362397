/*
 * Models a box-shaped structure for the CAD view. It stores inner length, width and height, wall
 * and slab thicknesses and a bottom layer height in metres, plus a pipe diameter and pipe wall in
 * millimetres, all through getVarD and setVar. init fills any dimension still at zero with a
 * default. draw turns the stored values into three nested outlines in 2D, or three stacked boxes
 * and a pipe in 3D, on its own layer. getCommands adjusts the inherited command set and adds a 3D
 * drawing entry, while ExecuteAction passes every action to the base class.
 */
using System;
using System.Windows;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace selbeZa
{
	public class csiDisegnoPozzetto : csiProduct
	{
        public static string[] _ListofFunzione;

        public const string catPianta = "P) Pianta";
        public const string catSezione1 = "S1) Sezione X-X";
        public const string catSezione2 = "S2) Sezione Y-Y";

        /// <summary>
        /// Does not run init, so the dimensions stay as read; the index overloads below decide
        /// whether defaults are applied.
        /// </summary>
        public csiDisegnoPozzetto(csiComponent component)
            : base(component)
		{
		}

        public csiDisegnoPozzetto(csiComponent component, int index)
            : base(component,index)
        {
            init();
        }

		public csiDisegnoPozzetto(csiComponent component, int index, bool bInit)
            : base(component, index)
		{
			if (bInit) init();
		}

		/// <summary>
		/// The component's object of this type is copied first and the next free name is assigned
		/// after it, so the copied name never survives.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();

			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
		}

		/// <summary>
		/// Only zero values are replaced, so stored dimensions are kept; a dimension set to exactly
		/// 0 comes back as its default on the next init.
		/// </summary>
		public override void init()
        {
            base.init();

            if (Lunghezza == 0) Lunghezza = 1.20;
            if (Larghezza == 0) Larghezza = 1.00;
            if (Altezza == 0) Altezza = 1.50;
            if (SpessorePareti == 0) SpessorePareti = 0.20;
            if (SpessorePlatea == 0) SpessorePlatea = 0.40;
            if (SpessoreSoletta == 0) SpessoreSoletta = 0.20;
            if (AltezzaMagrone == 0) AltezzaMagrone = 0.10;

            // These two are in millimetres, unlike the metre dimensions above; draw divides
            // Diametro by 1000.
            if (Diametro == 0) Diametro = 300.0;
            if (SpessoreTubo == 0) SpessoreTubo = 12.0;
        }

		public override string objectName()
		{
			return "DisegnoPozzetto";
		}

		public override string objectListName()
		{
			return "DisegnoPozzetti";
		}

		public override int csiType()
		{
			return (int)edsLibrary.Costanti.CSIOBJ_DISEGNOPOZZETTO;
		}

		public override int getIcon(int mode)
        {
            return 465;
        }

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);

			// The cast throws InvalidCastException if the source is not a csiDisegnoPozzetto.
			csiDisegnoPozzetto csiObj2 = (csiDisegnoPozzetto)csiObj;
        }

		/// <summary>
		/// X, Y and Z are among these names; draw places every shape from the origin and never
		/// reads them.
		/// </summary>
		public override string[] getHideProperties()
		{
            return new string[] {"Coordinate", "Tipologia", "Stile", "X", "Y", "Z"};
		}

		/// <summary>
		/// A failed base check is returned as it is; otherwise a new true result is returned, since
		/// no checks are added here.
		/// </summary>
		public override csiCheck getCheck(checkMode mode)
		{
			csiCheck check=base.getCheck(mode);
			if (!check.bResult) return check;
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Starts from the base set, or an empty one if the base returns null. It removes
		/// Localizza, shows the inherited Disegna entry in list view and adds Disegna 3D, which
		/// draws this object by ID in 3D mode. Dictionary.Add throws ArgumentException if the base
		/// set already holds a Disegna 3D key.
		/// </summary>
		public override Dictionary<string,csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();

            if (Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = null;
            if (commands != null)
            {
                commands.Remove("Localizza");
                commands.TryGetValue("Disegna", out cmd);
                if (cmd != null) cmd.bDataListView = true;
            }

            // Aggiunta nuova azione
            cmd = new csiActionCommand(component, this);
			cmd.cmd = (int)csiActionCommand.cmdType.cmdObj;
            cmd.ot_type = (int)csiType();
			cmd.objID = ID;
			cmd.drawmode = (int)csiDrawMode.DrawMode.mode3D;
            cmd.title = "Disegna 3D";
            cmd.icon = 413;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
			commands.Add(cmd.title,cmd);

			return commands;
		}

		/// <summary>
		/// Every action, including Disegna 3D, is handled by the base implementation.
		/// </summary>
		public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
		{
			string cmd = component.getCommandKey(getCommands(), action);
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// For a new data row in new-feature mode, the entry columns are narrowed to the name and
		/// the three inner dimensions; any other command is returned unchanged.
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == (int)csiActionCommand.cmdType.cmdNewDataRow)
			{
				if (ac.mode == (int)csiActionCommand.dbMode.dbNewFeature)
				{
					ac.columns = "Nome;Lunghezza;Larghezza;Altezza";
				}
			}

			return ac;
		}

		public override void draw(csiDrawMode mode)
		{
			// Crea layer
            csiObject dwg = component.getDrawObject(mode.view);

            // The previous layer is restored at the end of the method, so anything drawn after
            // this object goes back to it.
            string layerName = getLayerName(mode);
			mode.view.addLayer(layerName, csiColor.foreground, 0, true);
			string oldLayerName = mode.view.changeLayer(layerName);

            // Disegna riferimenti
            component.drawReferences(mode, getLink());

			// The outer size adds one wall on each side and both slabs to the height. With the
			// init defaults, w = 1.20 + 2*0.20 = 1.60, d = 1.00 + 0.40 = 1.40 and h = 1.50 + 0.40
			// + 0.20 = 2.10.
			double w = Lunghezza + 2.0 * SpessorePareti;
            double d = Larghezza + 2.0 * SpessorePareti;
            double h = Altezza + SpessorePlatea + SpessoreSoletta;

            // The bottom layer extends 0.1 past the outer walls on every side: with the defaults,
            // w2 = 1.80 and d2 = 1.60.
            double bordo = 0.1;

            double w2 = w + 2.0 * bordo;
            double d2 = d + 2.0 * bordo;

			// In 2D the three outlines get the same 0,0 anchor and differ only in size; each
			// carries a tooltip and this object's link.
			if (mode.drawmode == (int)csiDrawMode.DrawMode.mode2D)
            {
                mode.view.setTooltip("Magrone");
                mode.view.setLink(getLink());
                mode.cadView().addRectangle(csiColor.foreground, "", 0.0, 0.0, w2, d2, 0.0);

                mode.view.setTooltip("Esterno");
                mode.view.setLink(getLink());
                mode.cadView().addRectangle(csiColor.foreground, "", 0.0, 0.0, w, d, 0.0);

                mode.view.setTooltip("Interno");
                mode.view.setLink(getLink());
                mode.cadView().addRectangle(csiColor.foreground, "", 0.0, 0.0, Lunghezza, Larghezza, 0.0);
            }
            else if (mode.drawmode == (int)csiDrawMode.DrawMode.mode3D)
            {
                // The bottom layer box sits at z 0 with height AltezzaMagrone. The outer box is
                // inset by bordo. The inner void is inset by bordo plus one wall and raised by
                // SpessorePlatea, so with the defaults it starts at 0.30, 0.30, 0.40.
                mode.view.setTooltip("Magrone");
                mode.view.setLink(getLink());
                mode.cadView().addRectangle3D(0.0, 0.0, 0.00, w2, d2, AltezzaMagrone, 0.0);

                mode.view.setTooltip("Esterno");
                mode.view.setLink(getLink());
                mode.cadView().addRectangle3D(bordo, bordo, 0.0, w, d, h, 0.0);

                mode.view.setTooltip("Interno");
                mode.view.setLink(getLink());
                mode.cadView().addRectangle3D(bordo + SpessorePareti, bordo + SpessorePareti, SpessorePlatea, Lunghezza, Larghezza, Altezza, 0.0);

                // The pipe runs along x from 0 to w at half the total height, with radius
                // Diametro/2 converted from millimetres to metres. With the defaults it goes from
                // 0 to 1.60 at z 1.05, with radius 300/2/1000 = 0.15.
                List<point3D> tubi = new List<point3D>();
                tubi.Add(new point3D(0.0, 0.0, h / 2.0));
                tubi.Add(new point3D(w, 0.0, h / 2.0));
                mode.cadView().add3DPipe(point3D.toMatrix3D(tubi.ToArray(), 1.0, 1.0, 1.0), Diametro / 2.0/1000.0);
            }

            // Ripristina layer
            mode.view.changeLayer(oldLayerName);
		}

		[SdM(uSdM.m, uSdM.ft)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[DecimalAttribute(4)]
		[Description("Lunghezza interna")]
		[Category("C) Geometria")]
		public double Lunghezza
		{
			get { return getVarD("Lunghezza"); }
			set { setVar("Lunghezza", value); }
		}

        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(4)]
        [Description("Larghezza interna")]
        [Category("C) Geometria")]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(4)]
        [Description("Altezza interna")]
        [Category("C) Geometria")]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }

		[SdM(uSdM.m, uSdM.ft)]
		[DecimalAttribute(2)]
		[DisplayName("Spessore pareti")]
		[Description("Spessore")]
		[Category("C) Geometria")]
		public double SpessorePareti
		{
			get { return getVarD("SpessorePareti"); }
			set { setVar("SpessorePareti", value); }
		}

        [SdM(uSdM.m, uSdM.ft)]
        [DecimalAttribute(2)]
        [DisplayName("Spessore platea")]
        [Description("Spessore")]
        [Category("C) Geometria")]
        public double SpessorePlatea
        {
            get { return getVarD("SpessorePlatea"); }
            set { setVar("SpessorePlatea", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DecimalAttribute(2)]
        [DisplayName("Spessore soletta")]
        [Description("Spessore")]
        [Category("C) Geometria")]
        public double SpessoreSoletta
        {
            get { return getVarD("SpessoreSoletta"); }
            set { setVar("SpessoreSoletta", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DecimalAttribute(2)]
        [DisplayName("Altezza magrone")]
        [Description("Spessore")]
        [Category("C) Geometria")]
        public double AltezzaMagrone
        {
            get { return getVarD("AltezzaMagrone"); }
            set { setVar("AltezzaMagrone", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Diametro tubo")]
        [Category("C) Geometria")]
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [Description("SpessoreTubo")]
        [Category("C) Geometria")]
        public double SpessoreTubo
        {
            get { return getVarD("SpessoreTubo"); }
            set { setVar("SpessoreTubo", value); }
        }

		/// <summary>
		/// Offers _ListofFunzione as a closed pick list for a property named Funzione, and null for
		/// any other property.
		/// </summary>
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
				if (context.PropertyDescriptor.Name.Equals("Funzione"))
					return new StandardValuesCollection(_ListofFunzione);

				return null;
			}
		}
	}
}
