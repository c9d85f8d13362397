/*
 * Represents a drawing sheet with a name, descriptions, a date, a scale, a number and an
 * associated CAD file, stored through getVarS, getVarDateTime and setVar. getViewName turns the
 * stored file name into the path used for 2D or 3D drawing. draw draws every Vista object whose
 * Link matches this sheet. getCommands builds its own set, without the base commands, and its
 * Importa entry lets ExecuteAction create a new sheet from a chosen dwg or dxf file through add.
 * The scale text drives margins and fold width, and column and block-name lists back the layout
 * helpers.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiTavola : csiObject
	{
        private const string catGriglia = "G) Griglia";

        /// <summary>
        /// Colonne is not created in this class; it must be assigned before the column helpers
        /// below are used.
        /// </summary>
        public List<ColonnaTavola> Colonne;
        /// <summary>
        /// Created only by init; the one-argument constructor, which add uses, leaves it null.
        /// </summary>
        public List<string> blockNamesToInsert;
        public double hCar = 20;

		public csiTavola(csiComponent component) : base(component)
		{
		}

		public csiTavola(csiComponent component, int index): base(component, index)
        {
			init();
		}

		public csiTavola(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if(bInit) init();
		}

		/// <summary>
		/// After the copy, the name is written straight through setVar with the TAV prefix, so the
		/// copied name cannot remain.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
			setVar("Nome", component.getNextName(csiType(), "TAV"));
		}

		public override void init()
        {
            blockNamesToInsert = new List<string>();
        }

		public override string getName()
        {
            return Nome;
        }

		public override string objectName()
		{
			return "Tavola";
		}

		public override string objectListName()
		{
			return "Tavole";
		}

		public override int csiType()
		{
			return (int)edsLibrary.Costanti.CSIOBJ_TAVOLA;
		}

		public override int getIcon(int mode)
		{
			return (int)csiActionCommand.cmdIcon.iTavola;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// In 2D, an empty Filename gives activeFileName(3) + activeFileName(2) + link name + .dwg,
		/// with no separator added. A bare a.dwg gives the same two parts plus \a.dwg, and a name
		/// with a folder is returned unchanged. 3D uses the link name plus 3D.dwg and ignores
		/// Filename; any other mode gets an empty string.
		/// </summary>
		public override string getViewName(csiDrawMode mode)
        {
            if (mode.drawmode == (int)csiDrawMode.DrawMode.mode2D)
            {
                if (Filename.Equals("")) return component.getActiveFileName(3) + component.getActiveFileName(2) + getLinkName() + ".dwg";
                else
                {
                    if (!System.IO.Path.GetDirectoryName(Filename).Equals("")) return Filename;
                    return component.getActiveFileName(3) + component.getActiveFileName(2) + "\\" + Filename;
                }
            }
            else if (mode.drawmode == (int)csiDrawMode.DrawMode.mode3D)
                return component.getActiveFileName(3) + component.getActiveFileName(2) + getLinkName() + "3D.dwg";
            return "";
        }

        /// <summary>
        /// The data row is created first, then defaults are applied, which set a TAV-prefixed name.
        /// That name is then overwritten by Name or, when Name is empty, by a generated name with
        /// no prefix. filename is stored as given, without the Filename setter's shortening, and
        /// Name must not be null.
        /// </summary>
        public static csiTavola add(csiComponent component, string Name, string filename)
        {
            csiTavola te = new csiTavola(component);
            te.createDataRow();
            te.setDefault();
            if (!Name.Equals("")) te.Nome = Name;
            else te.Nome = component.getNextName(te.csiType(), "");
            te.setVar("Filename", filename);
            component.addNewObject(te);
            return te;
        }

		/// <summary>
		/// The base commands are not included here. Importa gets commands.Count + 1 = 4, because
		/// three entries come before it. It is flagged as a list action that needs no selected
		/// object.
		/// </summary>
		public override Dictionary<string,csiActionCommand> getCommands()
		{
			Dictionary<string,csiActionCommand> commands=new Dictionary<string,csiActionCommand>();

			csiActionCommand cmd=new csiActionCommand(component,this);
			cmd.cmd=6;
            cmd.ot_type = (int)csiType();
            cmd.objID = ID;
            cmd.title="Proprietà";
			cmd.icon=(int)csiActionCommand.cmdIcon.iGroupProperty;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title,cmd);

			cmd=new csiActionCommand(component,this);
			cmd.cmd=(int)csiActionCommand.cmdType.cmdObj;
            cmd.ot_type = (int)csiType();
            cmd.objID = ID;
            cmd.title="Disegna";
			cmd.icon=(int)csiActionCommand.cmdIcon.iGroupDraw;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title,cmd);

            // Viste
            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiActionCommand.cmdType.cmdChild;
            cmd.ot_type = (int)edsLibrary.Costanti.CSIOBJ_VISTA;
            cmd.title = "Viste";
            cmd.icon = (int)csiActionCommand.cmdIcon.iVista;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            cmd.link = getLink();
            // Setting this command also sets a static parent link shared by all csiVista
            // objects, so it follows the sheet whose commands were built last.
            csiVista.parentLink = getLink();
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = (int)csiType();
            cmd.title = "Importa";
            cmd.icon = (int)csiActionCommand.cmdIcon.iImportObject;
            cmd.bDataListView = true;
            cmd.bNoObjAction = true;
            cmd.bListAction = true;
            commands.Add(cmd.title, cmd);

			return commands;
		}

		public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
		{
			string cmd=component.getCommandKey(getCommands(), action);

            // A cancelled dialog arrives as an empty string: nothing is added, but the action
            // still counts as handled.
            if (cmd.Equals("Importa"))
            {
                string filename = csiActionCommand.OpenFileDialog(component, this, "Seleziona un disegno", "Disegni dwg/dxf|*.dwg;*.dxf", "");
                if (!filename.Equals(""))
                {
                    add(component, "", filename);
                }
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
		}

        public void clearBlockToInsert()
        {
            blockNamesToInsert.Clear();
        }

        /// <summary>
        /// Keeps each block name once, in first-insertion order; List.IndexOf compares with
        /// case-sensitive string equality.
        /// </summary>
        public void addBlockToInsert(string blockName)
        {
            if (blockNamesToInsert.IndexOf(blockName) == -1)
            {
                blockNamesToInsert.Add(blockName);
            }
        }

        public int getNumColonne()
        {
            return Colonne.Count;
        }

        /// <summary>
        /// The index is 1-based: getColonna(1) returns Colonne[0], and 0 throws
        /// ArgumentOutOfRangeException. getUltimaColonna throws the same on an empty list.
        /// </summary>
        public ColonnaTavola getColonna(int i)
        {
            return Colonne[i - 1];
        }

        public ColonnaTavola getUltimaColonna()
        {
            return Colonne[Colonne.Count - 1];
        }

        public double getHColonna(int i)
        {
            return Colonne[i - 1].h;
        }

        public double getWColonna(int i)
        {
            return Colonne[i - 1].w;
        }

        public virtual double getScala()
        {
            double scala = 1.0;
            int p = Scala.IndexOf('/');
            if (p != -1) scala = Convert.ToDouble(Scala.Substring(p + 1, Scala.Length - p - 1));
            return scala;
        }

        /// <summary>
        /// Margins and fold width grow with the scale: at 1/100 each margin is 100 and getPiegatura
        /// returns 2100.
        /// </summary>
        public virtual double getMargX()
        {
            return 1.0 * getScala();
        }

        public virtual double getMargY()
        {
            return 1.0 * getScala();
        }

        public virtual double getPiegatura()
        {
            return 21.0 * getScala();
        }

        public virtual void OnModifyScala()
        {

        }

		[Description("Nome")]
		[Category("A) Generale")]
		[Position(1, 1)]
		public string Nome
		{
			get { return getVarS("Nome"); }
			set { setVar("Nome", value); }
		}

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione1
        {
            get { return getVarS("Descrizione1"); }
            set { setVar("Descrizione1", value); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione2
        {
            get { return getVarS("Descrizione2"); }
            set { setVar("Descrizione2", value); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione3
        {
            get { return getVarS("Descrizione3"); }
            set { setVar("Descrizione3", value); }
        }

        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category("A) Generale")]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [Description("Scala")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Scala
        {
            get { return getVarS("Scala"); }
            // OnModifyScala runs after the value is stored, so an override reads the new scale;
            // this version does nothing.
            set
            {
                setVar("Scala", value);
                OnModifyScala();
            }
        }

        [Description("Numero")]
        [Category("A) Generale")]
        public string Numero
        {
            get { return getVarS("Numero"); }
            set { setVar("Numero", value); }
        }

        [Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
        [DisplayName("Nome del file")]
        [Description("Nome del file cad associato al territorio\nLasciare in bianco per utilizzare il default")]
        [Category("A) Generale")]
        [Extended(true)]
        public string Filename
        {
            get { return getVarS("Filename"); }
            // A path inside the folder from getActiveFileName(0) is cut to its file name, and
            // getViewName later rejoins it with the active file name parts; a path in any other
            // folder is kept whole. For example, folder dir with value dir\a.dwg stores a.dwg.
            set {
                string name = value;
                if (!string.IsNullOrEmpty(name) && component.getActiveFileName(0).Equals(System.IO.Path.GetDirectoryName(name))) name = System.IO.Path.GetFileName(name);
                setVar("Filename", name); }
        }

        public override void draw(csiDrawMode mode)
        {
            // disegna il contenuto della tavola
            csiObject[] allObj = component.getObjects((int)edsLibrary.Costanti.CSIOBJ_VISTA, "Link='" + getLink() + "'");
            // Each Vista object linked to this sheet is drawn with the same mode; a null result
            // draws nothing.
            if (allObj != null)
            {
                foreach (csiObject obj in allObj) obj.draw(mode);
            }
        }

		/// <summary>
		/// Restricts Scala to the _ListofScala values in the property grid; any other property gets
		/// null.
		/// </summary>
		public class objStringConverter : StringConverter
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
				if (context.PropertyDescriptor.Name.Equals("Scala"))
					return new StandardValuesCollection(_ListofScala);

				return null;
			}
		}

        public static string[] _ListofScala = { "1/100", "1/50", "VARIE" };

        public enum Align
        {
            left_top = 0,
            left_bottom = 1,
            right_top = 2,
            right_bottom = 3,
            center = 4
        }

        public enum SearchMode
        {
            col = 0,
            colInverse = 1,
            row = 2
        }

        /// <summary>
        /// A rectangular region given by position and size; busy starts as false.
        /// </summary>
        public class AreaTavola
        {
            public AreaTavola(double x, double y, double w, double h)
            {
                this.x = x;
                this.y = y;
                this.w = w;
                this.h = h;
                busy = false;
            }
            public double x, y, w, h; // box
            public bool busy;
        }

        public class ColonnaTavola
        {
            public ColonnaTavola(double x, double y, double w, double h)
            {
                this.x = x;
                this.y = y;
                this.w = w;
                this.h = h;
            }
            public double x, y, w, h; // box
        }
    }
}
