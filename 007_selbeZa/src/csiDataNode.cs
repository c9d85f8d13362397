/*
 * Holds navigation-tree nodes and the actions attached to them. csiDataNode turns a textual node
 * kind such as "DataList.42" into a numeric tipo, an optional object type ot_type and, for print
 * kinds, a file name. It then picks a default action code when none is given, and it exposes
 * level, type, caption and image through IDataNode. csiActionDataNode is a plain record for one
 * action, either parameterised by codes and strings or wrapping a csiActionCommand.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
	public class csiActionDataNode
	{
		public string caption;
		public int action;
		public int param1;
		public int param2;
		public string param3;
		public string appCode;
		public string filename;
		public csiActionCommand ac;

		/// <summary>
		/// Parameters default to 0, 0 and an empty string, while filename and ac stay unset.
		/// </summary>
		public csiActionDataNode(string caption, int action, string appCode)
		{
			this.caption = caption;
			this.action = action;
			param1 = 0;
			param2 = 0;
			param3 = "";
			this.appCode = appCode;
		}

		public csiActionDataNode(string caption, int action, int param1, int param2, string param3, string appCode)
		{
			this.caption = caption;
			this.action = action;
			this.param1 = param1;
			this.param2 = param2;
			this.param3 = param3;
			this.appCode = appCode;
		}

		public csiActionDataNode(string caption, int action, int param1, int param2, string param3, string appCode, string filename)
		{
			this.caption = caption;
			this.action = action;
			this.param1 = param1;
			this.param2 = param2;
			this.param3 = param3;
			this.appCode = appCode;
			this.filename = filename;
		}

		/// <summary>
		/// Only ac and caption are set. action, the parameters and appCode keep their field
		/// defaults of 0 or null.
		/// </summary>
		public csiActionDataNode(csiActionCommand ac, string caption)
		{
			this.ac = ac;
			this.caption = caption;
		}
	}

	public class csiDataNode : IDataNode
	{
		public int level;
		public int tipo;
		public string caption;
		public int image;
		public string filename;
		public int action;
		public int ot_type;
		public string name;

		public List<csiActionDataNode> actions;
		public List<csiActionDataNode> defaultActions;
		public Dictionary<string, csiActionCommand> commands;

		public csiDataNode()
		{
			level = 0;
			tipo = 0;
			image = 0;
			caption = "";
			filename = "";
			action = 0;
			ot_type = 0;
			name = "";
			actions = new List<csiActionDataNode>();
			defaultActions = new List<csiActionDataNode>();
			commands = new Dictionary<string, csiActionCommand>();
		}

		public csiDataNode(int level, string tipo, int image, string caption, string filename, int action, string name)
		{
			this.level = level;
			ot_type = 0;
			this.name = name;
			// Exact names map straight to a tipo. A "Name." prefix maps to the same tipo and
			// parses the rest as ot_type; for example, "Draw.5" gives tipo 6 and ot_type 5 because
			// Substring(5) skips "Draw.". A suffix that is not an integer makes Convert.ToInt32
			// throw FormatException, and an unknown name gives tipo 0.
			if (tipo == "DataList") this.tipo = 1;
			else if (tipo.IndexOf("DataList.") >= 0)
			{
				this.tipo = 1;
				ot_type = Convert.ToInt32(tipo.Substring(9));
			}
			else if (tipo.IndexOf("DataTree.") >= 0)
			{
				this.tipo = 16;
				ot_type = Convert.ToInt32(tipo.Substring(9));
			}
			else if (tipo == "DataEdit")
				this.tipo = 2;
			else if (tipo.IndexOf("DataEdit.") >= 0)
			{
				this.tipo = 2;
				ot_type = Convert.ToInt32(tipo.Substring(9));
			}
			else if (tipo == "Outputs")
				this.tipo = 3;
			else if (tipo == "Text")
				this.tipo = 4;
			else if (tipo == "Draws")
				this.tipo = 5;
			else if (tipo == "Draw")
				this.tipo = 6;
			else if (tipo.IndexOf("Draw.") >= 0)
			{
				this.tipo = 6;
				ot_type = Convert.ToInt32(tipo.Substring(5));
			}
			else if (tipo == "Browser")
				this.tipo = 7;
			else if (tipo == "Generic")
				this.tipo = 8;
			else if (tipo == "PrintList")
				this.tipo = 9;
			else if (tipo.IndexOf("PrintList.") >= 0)
			{
				this.tipo = 9;
				ot_type = Convert.ToInt32(tipo.Substring(10));
			}
			else if (tipo == "Print")
				this.tipo = 10;
			else if (tipo.IndexOf("Print.") >= 0)
			{
				this.tipo = 10;
				ot_type = Convert.ToInt32(tipo.Substring(6));
			}
			else if (tipo.IndexOf("PrintDocument.") >= 0)
			{
				this.tipo = 11;
				String app = tipo.Substring("PrintDocument.".Length);
				int n = app.IndexOf(".");
				if (n >= 0)
				{
					// This assigns the constructor parameter, which shadows the field, so the
					// extracted name replaces the caller's filename when that parameter is copied
					// into the field further down.
					filename = app.Substring(0, n);
					ot_type = Convert.ToInt32(app.Substring(n + 1, app.Length - n - 1));
				}
			}
			else if (tipo.IndexOf("PrintObj.") >= 0)
			{
				this.tipo = 18;
				String app = tipo.Substring("PrintObj.".Length);
				int n = app.IndexOf(".");
				if (n >= 0)
				{
					filename = app.Substring(0, n);
					ot_type = Convert.ToInt32(app.Substring(n + 1, app.Length - n - 1));
				}
			}
			else if (tipo == "Help")
				this.tipo = 12;
			else if (tipo == "OpenDocument")
				this.tipo = 13;
			else if (tipo == "Draw3D")
				this.tipo = 14;
			else if (tipo.IndexOf("Draw3D.") >= 0)
			{
				this.tipo = 14;
				ot_type = Convert.ToInt32(tipo.Substring(7));
			}
			else if (tipo == "Draw2")
				this.tipo = 15;
			else if (tipo.IndexOf("Draw2.") >= 0)
			{
				this.tipo = 15;
				ot_type = Convert.ToInt32(tipo.Substring(6));
			}
			else if (tipo == "Html")
				this.tipo = 17;
			else
				this.tipo = 0;

			this.image = image;
			this.caption = caption;
			this.filename = filename;
			this.action = action;

			// A zero action is replaced by a per-tipo default code, and tipo 11 and 18 share one.
			// tipo 0, 3, 4, 5 and 8 keep 0, and an explicit nonzero action is always kept.
			if (this.action == 0 && this.tipo == 1) this.action = 193;
			if (this.action == 0 && this.tipo == 16) this.action = 171;
			if (this.action == 0 && this.tipo == 2) this.action = 199;
			if (this.action == 0 && this.tipo == 6) this.action = 188;
			if (this.action == 0 && this.tipo == 7) this.action = 175;
			if (this.action == 0 && this.tipo == 9) this.action = 186;
			if (this.action == 0 && this.tipo == 10) this.action = 184;
			if (this.action == 0 && (this.tipo == 11 || this.tipo == 18)) this.action = 180;
			if (this.action == 0 && this.tipo == 12) this.action = 196;
			if (this.action == 0 && this.tipo == 13) this.action = 185;
			if (this.action == 0 && this.tipo == 14) this.action = 179;
			if (this.action == 0 && this.tipo == 15) this.action = 174;
			if (this.action == 0 && this.tipo == 17) this.action = 201;

			// The lists and the command map start empty, matching the parameterless constructor.
			this.actions = new List<csiActionDataNode>();
			this.defaultActions = new List<csiActionDataNode>();
			this.commands = new Dictionary<string, csiActionCommand>();

		}


		#region Implementazione IDataNode
		/// <summary>
		/// These getters back the IDataNode view of the node.
		/// </summary>
		public int getLevel()
		{
			return level;
		}
		public int getType()
		{
			return tipo;
		}
		public String getCaption()
		{
			return caption;
		}
		public int getImage()
		{
			return image;
		}
		#endregion
	}


}
