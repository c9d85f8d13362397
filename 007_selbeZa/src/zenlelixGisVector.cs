/*
 * Describes a GIS vector record: name, description, geometry type, source file, association with a
 * model element type and its direction, and a disabled flag, all stored through getVarS, getVarB
 * and setVar. The three pick-list properties read back through getCheckString, with the first
 * entry of their static list as fallback. The nested converter offers those same lists in the
 * property grid. Only Aggiorna is added as a command, and draw produces nothing.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace selbeZa
{
	public class zenlelixGisVector : zenlelixObject
	{
		/// <summary>
		/// Index 0 of each list is the fallback the matching getter passes to getCheckString.
		/// </summary>
		public static string[] _ListofTipo = { "Point", "Linestring", "Polygon" };
		public static string[] _ListofAssociazione = { "(non assegnato)", "PozzettoAcquedotto", "Condotta" };
		public static string[] _ListofTipoAssociazione = { "input", "output", "input/output" };

		public zenlelixGisVector(zenlelixComponent component) : base(component)
		{
		}

		public zenlelixGisVector(zenlelixComponent component, int index) : base(component, index)
		{
		}

		/// <summary>
		/// Gives the new record the next free name for this type, with an empty prefix.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			Nome = component.getNextName(zenlelixType(), "");
		}

		public override string objectName()
		{
			return "GisVector";
		}

		public override string objectListName()
		{
			return "GisVectors";
		}

		public override int zenlelixType()
		{
			return (int)edsLibrary.Costanti.CSIOBJ_GISVECTOR;
		}

		/// <summary>
		/// Replaces the copied name with this object's ID as text. This goes through the Nome
		/// setter, so checkPrimaryKey applies to it too.
		/// </summary>
		public override void copyFrom(zenlelixObject zenlelixObj)
		{
			base.copyFrom(zenlelixObj);
			zenlelixGisVector co = (zenlelixGisVector)zenlelixObj;

			Nome = ID.ToString();
		}

		/// <summary>
		/// Every record passes; no validation is done.
		/// </summary>
		public override zenlelixCheck getCheck(checkMode mode)
		{
			return zenlelixCheck.getTrue();
		}

		/// <summary>
		/// Aggiorna is numbered one past the base count and shown in both edit and list views; Add
		/// throws if the base set already holds that title.
		/// </summary>
		public override Dictionary<string,zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> commands=base.getCommands();

            if (Equals(commands, null)) commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
			cmd.cmd=commands.Count+1;
			cmd.bSend2obj=true;
			cmd.ot_type=zenlelixType();
			cmd.icon=(int)zenlelixActionCommand.cmdIcon.iUpdate;
			cmd.title="Aggiorna";
			cmd.bDataEditView=true;
            cmd.bDataListView = true;
			commands.Add(cmd.title,cmd);

			return commands;
		}

		public void update()
		{
		}

		[Description("Nome")]
		[Category("A) Generale")]
		public string Nome
		{
			get { return getVarS("Nome"); }
			// The name is written only when checkPrimaryKey accepts it; otherwise the stored value
			// stays and showPrimaryKey is called.
			set
			{
				if (checkPrimaryKey("Nome", value)) setVar("Nome", value);
				else showPrimaryKey("Nome");
			}
		}

		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}

		[Description("Tipo")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{
			// Point, the first list entry, is the fallback handed to getCheckString.
			get { return getCheckString("Tipo", _ListofTipo[0]); }
			set { setVar("Tipo", value); }
		}

		[Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Origine")]
		[Category("A) Generale")]
		public string Origine
		{
			get { return getVarS("Origine"); }
			set
			{
				setVar("Origine", value);
			}
		}

		[Description("Associazione con il modello")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Associazione
		{
			get { return getCheckString("Associazione", _ListofAssociazione[0]); }
			set { setVar("Associazione", value); }
		}

		[DisplayName("Tipo associazione")]
		[Description("Tipo di associazione")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string TipoAssociazione
		{
			get { return getCheckString("TipoAssociazione", _ListofTipoAssociazione[0]); }
			set { setVar("TipoAssociazione", value); }
		}

		[Description("Disabilitato")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool Disabilitato
		{
			get { return getVarB("Disabilitato"); }
			set { setVar("Disabilitato", value); }
		}

		/// <summary>
		/// Aggiorna runs update, which has an empty body, and reports the action as handled; other
		/// titles go to the base class.
		/// </summary>
		public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
		{
			string cmd= component.getCommandKey(getCommands(), action);
			if(cmd.Equals("Aggiorna"))
			{
				update();
				return true;
			}
			else return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override void draw(zenlelixDrawMode mode)
		{
		}

		/// <summary>
		/// Closed pick lists chosen by property name; a property without a list gets null.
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
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new StandardValuesCollection(_ListofTipo);
				else if (context.PropertyDescriptor.Name.Equals("Associazione"))
					return new StandardValuesCollection(_ListofAssociazione);
				else if (context.PropertyDescriptor.Name.Equals("TipoAssociazione"))
					return new StandardValuesCollection(_ListofTipoAssociazione);

				return null;
			}
		}
	}
}
