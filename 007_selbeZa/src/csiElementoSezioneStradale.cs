using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiElementoSezioneStradale : csiObject
    {
        /// <summary>
        /// Last array built by setGeomLine or setGeomRectangle; the same array is passed to
        /// saveCoords, so right after those calls it matches the stored geometry.
        /// </summary>
        public point3D[] coords;

        /// <summary>
        /// Only the constructors taking an index call init (the third only when bInit is true), so
        /// this one does not default Link from link_sezione.
        /// </summary>
        public csiElementoSezioneStradale(csiComponent component) : base(component) { }
        public csiElementoSezioneStradale(csiComponent component, int index) : base(component, index) { init(); }
        public csiElementoSezioneStradale(csiComponent component, int index, Boolean bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault()
        {
            base.setDefault();
  			// Pos is the next free name for this type under the Pos field, converted to a short;
  			// Convert.ToInt16 throws if that name is not an integer in the Int16 range.
  			Pos = Convert.ToInt16(component.getNextName(csiType(), "Pos", ""));
        }
        public override void init()
        {
            base.init();
			// link_sezione is static and shared by all elements, so a caller can set it before
			// creating elements to attach each new one to the same section; a Link already set is
			// kept.
			if(Link.Equals("")) Link = link_sezione;
        }
        public override String objectName() { return "ElementoSezioneStradale"; }
        public override String objectListName() { return "ElementiSezioneStradale"; }
        public override int csiType() { return 600; }
        public override int getIcon(int mode) { return 1110; }
        /// <summary>
        /// Every check mode reports success for this object.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }
        public override bool isLogicPos() { return true; }
		/// <summary>
		/// Allowed Tipo values for the grid drop-down; the first, corsia, is also the default
		/// passed when reading Tipo.
		/// </summary>
		public static String[] _ListofTipo   = { "corsia", "banchina", "marciapiede", "spartitraffico", "cordolo", "cunetta", "canaletta", "muro", "scarpata" };
		public static String[] _ListofDirezione  = { "destra", "sinistra" };
		public static String link_sezione="";

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public String Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [Description("Direzione")]
        [Category("A) Generale")]
        public String Direzione
        {
			// Direzione has no setter: on each read it is derived from the sign of X and written
			// through setVarS, e.g. X = -0.5 gives sinistra, while X = 0 gives destra.
			get { if(X<0) return setVarS("Direzione","sinistra"); else return setVarS("Direzione","destra"); }
        }

        /// <summary>
        /// Makes the list closed: GetStandardValuesExclusive returning true means only listed
        /// values can be picked in the grid.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by the property's name; any other property gets null, meaning
                // no standard values.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Direzione"))
                    return new TypeConverter.StandardValuesCollection(_ListofDirezione);
                else return null;
            }
        }


        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata X")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double X { get { return getVarD("X"); } set { setVar("X", value); } }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata Y")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'elemento")]
        [Category("A) Generale")]
        public Double Lunghezza { get { return getVarD("Lunghezza"); } set { setVar("Lunghezza", value); } }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza dell'elemento")]
        [Category("A) Generale")]
        public Double Altezza { get { return getVarD("Altezza"); } set { setVar("Altezza", value); } }
        [DisplayName("Pendenza")]
        [Description("Pendenza dell'elemento %")]
        [Category("A) Generale")]
        public Double Pendenza { get { return getVarD("Pendenza"); } set { setVar("Pendenza", value); } }
        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Extended(true)]
        [Description("Geometria")]
        [Category("D) Calcolo")]
        [Position(0, 1)]
        public point3D[] Geometria
        {
            get
            {
                // An empty or 0 stored value means no geometry yet; reading the property then
                // writes a 1000 by 1000 rectangle before loading, so a plain read can change
                // stored data.
                String val = getVarS("Geometria");
                if (val.Equals("") || val.Equals("0"))
                {
					setGeomRectangle(1000,1000);
                }
                return loadCoords(0);
            }
            set { saveCoords(0, value); }
        }

		/// <summary>
		/// Replaces the stored geometry with the two-point segment from (x1,y1) to (x2,y2).
		/// </summary>
		public void setGeomLine(Double x1,Double y1,Double x2,Double y2)
		{
			coords = new point3D[2];
			coords[0] = new point3D(x1,y1);
			coords[1] = new point3D(x2,y2);
			saveCoords(0, coords);
		}

		/// <summary>
		/// Replaces the stored geometry with a rectangle anchored at the origin, corners in order
		/// (0,0), (Lx,0), (Lx,Ly), (0,Ly), all at z = 0.
		/// </summary>
		public void setGeomRectangle(Double Lx,Double Ly)
		{
			coords = new point3D[4];
	        coords[0] = new point3D(0.0, 0.0, 0.0);
	        coords[1] = new point3D(Lx, 0.0, 0.0);
	        coords[2] = new point3D(Lx, Ly, 0.0);
	        coords[3] = new point3D(0.0, Ly, 0.0);
	        saveCoords(0, coords);
		}

        [DisplayName("Lunghezza interna")]
        [Description("Lunghezza interna")]
        [Category("C) Geometria")]
        public Double Li { get { return getVarD("Li"); } set { setVar("Li", value); } }
        [DisplayName("Lunghezza centrale")]
        [Description("Lunghezza centrale")]
        [Category("C) Geometria")]
        public Double Lc { get { return getVarD("Lc"); } set { setVar("Lc", value); } }
        [DisplayName("Lunghezza esterna")]
        [Description("Lunghezza esterna")]
        [Category("C) Geometria")]
        public Double Le { get { return getVarD("Le"); } set { setVar("Le", value); } }
        [DisplayName("Profondità")]
        [Description("Profondita")]
        [Category("C) Geometria")]
        public Double Profondità { get { return getVarD("Profondità"); } set { setVar("Profondità", value); } }
        [DisplayName("Altezza interna")]
        [Description("Altezza interna")]
        [Category("C) Geometria")]
        public Double Hi { get { return getVarD("Hi"); } set { setVar("Hi", value); } }
        [DisplayName("Altezza esterna")]
        [Description("Altezza esterna")]
        [Category("C) Geometria")]
        public Double He { get { return getVarD("He"); } set { setVar("He", value); } }

        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Ribaltata")]
        [Description("Ribaltata")]
        [Category("C) Geometria")]
        public Boolean Ribaltata { get { return getVarB("Ribaltata"); } set { setVar("Ribaltata", value); } }

        public override string[] getHideProperties()
        {
            List<String> hide = new List<string>(base.getHideProperties());
			// Li, Lc, Le, Hi, He, Profondità and Ribaltata are shown only when
			// ExtStrings.existsString finds Tipo in cunetta;canaletta;cordolo; a cordolo also
			// hides Lc.
			if(!ExtStrings.existsString(Tipo, "cunetta;canaletta;cordolo")) 
				hide.AddRange(new String[] { "Li", "Lc", "Le", "Hi", "He", "Profondità","Ribaltata" });		
			if(Tipo=="cordolo") hide.Add("Lc");
            return hide.ToArray();
        }
		public override string getTooltip(csiDrawMode mode)
		{
			// Example: section S1, Tipo banchina, X=1.5, Y=0 gives S1-banchina, then X=1.5 Y=0,
			// then the L, H and P line with a percent sign, each block after a \n\r pair.
			String t = getNomeSezione() + "-" + Tipo;
			t += String.Format("\n\rX={0} Y={1}", X, Y);
			t += String.Format("\n\rL={0} H={1} P={2}%", Lunghezza, Altezza, Pendenza);
			return t;
		}
        /// <summary>
        /// Order matters: the object gets a data row, then defaults (including the next Pos), then
        /// the given values; points, when given, replace geometry slot 0, and only the finished
        /// object is added to the component.
        /// </summary>
        public static csiElementoSezioneStradale add(csiComponent component, String Link, String Tipo, Double X, Double Y, Double Lunghezza, Double Altezza, Double Pendenza, point3D[] points = null)
        {
            csiElementoSezioneStradale o = new csiElementoSezioneStradale(component, 0);
            o.createDataRow();
            o.setDefault();
            o.Link = Link;
            o.Tipo = Tipo;
            o.X = X;
            o.Y = Y;
            o.Lunghezza = Lunghezza;
            o.Altezza = Altezza;
            o.Pendenza = Pendenza;
            if (points != null) o.saveCoords(0, points);
            component.addNewObject(o);
            return o;
        }

        #region comandi
        /// <summary>
        /// A fresh table is built on every call, keyed by title, so titles must stay unique.
        /// Proprietà has the fixed number 6; each later command is numbered list.Count + 1 when
        /// added. ExecuteAction maps action numbers through this same table, so reordering entries
        /// or the Strati condition changes which number means which command.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bGISView = true;
            list.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
            cmd.cmd = list.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Aggiorna";
			cmd.icon = 1087;
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			list.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
            cmd.cmd = list.Count + 1;
            cmd.bRefreshView = false;
			cmd.bCADView = true;
			cmd.icon = 169;
			cmd.ot_type = csiType();
            cmd.objID = ID;
			cmd.title = "Sposta su";
            cmd.bGISView = true;
            list.Add(cmd.title, cmd);
			
			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
            cmd.cmd = list.Count + 1;
            cmd.bRefreshView = false;
			cmd.bCADView = true;
			cmd.icon = 170;
			cmd.ot_type = csiType();
            cmd.objID = ID;
			cmd.title = "Sposta giù";
            cmd.bGISView = true;
            list.Add(cmd.title, cmd);
			
			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
            cmd.cmd = list.Count + 1;
            cmd.bRefreshView = false;
			cmd.bCADView = true;
			cmd.icon = 137;
			cmd.ot_type = csiType();
            cmd.objID = ID;
			cmd.title = "Sinistra";
            cmd.bGISView = true;
            list.Add(cmd.title, cmd);
			
			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
            cmd.cmd = list.Count + 1;
            cmd.bRefreshView = false;
			cmd.bCADView = true;
			cmd.icon = 138;
			cmd.ot_type = csiType();
            cmd.objID = ID;
			cmd.title = "Destra";
            cmd.bGISView = true;
            list.Add(cmd.title, cmd);
			
			// Strati is offered only for corsia, banchina and marciapiede, so the table's size
			// depends on Tipo.
			if (Tipo.Equals("corsia") || Tipo.Equals("banchina") || Tipo.Equals("marciapiede"))
			{
				cmd = new csiActionCommand(component, this);
				cmd.bSend2obj = true;
				cmd.cmd = list.Count + 1;
				cmd.title = "Strati";
				cmd.bDataEditView = true;
				cmd.icon = 390;
				list.Add(cmd.title, cmd);
			}
			return list;
		}
		public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is turned back into a title with a table built now, which reflects
			// the current Tipo.
			String key = component.getCommandKey(getCommands(), action);
            if(key.StartsWith("Aggiorna"))
			{
				// Any exception from the cast to IEdsCADView or from redrawing is ignored, and the
				// action still counts as handled.
				IEdsCADView view = null;
				try
				{
					view = ((IEdsCADView)sender);
					csiDrawMode csimode = view.getCsiDrawMode();
					Object obj_draw = view.getObjectDraw();
					if (obj_draw != null)
					{
						// The element is removed from the view before the drawing object is
						// redrawn in the view's current mode.
						removeFromDraw((IEdsDrawView)view);
						((csiObject)obj_draw).redraw(csimode);
					}
				}
				catch
				{
				}
				return true;
			}
			else if (key.Equals("Sposta su") || key.Equals("Sposta giù") || key.Equals("Sinistra") || key.Equals("Destra"))
			{
				IEdsCADView view = null;
				try
				{
					// Each move shifts the position by a fixed 0.1, e.g. Sposta su from Y = 2.0
					// gives Y = 2.1; Sinistra and Destra change X and can therefore flip Direzione
					// when X crosses zero.
					Double step = 0.1;
					view = ((IEdsCADView)sender);
					if (key.Equals("Sposta su")) Y = Y + step;
					else if (key.Equals("Sposta giù")) Y = Y - step;
					else if (key.Equals("Sinistra")) X = X - step;
					else if (key.Equals("Destra")) X = X + step;

					csiDrawMode csimode = view.getCsiDrawMode();
					Object obj_draw = view.getObjectDraw();
					if (obj_draw != null)
					{
						removeFromDraw((IEdsDrawView)view);
						((csiObject)obj_draw).redraw(csimode);
					}
				}
				catch
				{
				}
				return true;
			}
            else return base.ExecuteAction(sender, action, param1, param2, param3);
		}
        #endregion
        /// <summary>
        /// Resolves Link to the owning section and returns its Nome, or an empty string when
        /// nothing is found; the explicit cast throws if Link names an object of another type.
        /// </summary>
        public String getNomeSezione()
        {
            csiSezioneStradale o = (csiSezioneStradale)csiObjectLink.getCsiObject(component, Link);
            if (o != null) return o.Nome;
            return "";
         }
        /// <summary>
        /// Same lookup as getNomeSezione, returning the section itself or null.
        /// </summary>
        public csiSezioneStradale getSezione()
        {
            csiSezioneStradale o = (csiSezioneStradale)csiObjectLink.getCsiObject(component, Link);
            if (o != null) return o;
            return null;
         }
    }

}
