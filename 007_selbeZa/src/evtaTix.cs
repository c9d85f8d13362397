/*
 * Defines four data objects that keep their values in a per-object variable store through getVarD,
 * getVarS and setVar, and expose them as annotated properties for a property grid: a parametric
 * box-shaped chamber drawing, a sheet that groups views and resolves its drawing file name, a
 * single GIS publishing manager and a GIS vector record. Each class builds its command dictionary
 * in getCommands. ExecuteAction turns the numeric action back into a title with
 * component.getCommandKey over a freshly built dictionary, handles its own titles and passes the
 * rest to the base class. Drawing goes through csiDrawMode: the chamber emits 2D or 3D geometry on
 * its own layer, while the sheet delegates to its linked view objects. Nested StringConverter
 * classes supply fixed dropdown lists for some string properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;
using System.IO;


namespace selbeZa
{
#region SDM
	/// <summary>
	/// Classe pozzetto
	/// </summary>
	public class csiDisegnoPozzetto : csiProduct {
		public const string catPianta="P) Pianta";
		public const string catSezione1="S1) Sezione X-X";
		public const string catSezione2="S2) Sezione Y-Y";

		/// <summary>
		/// Builds the object without calling init, so the zero-replacing defaults are not applied;
		/// the index constructors run init, always or only when bInit is true.
		/// </summary>
		public csiDisegnoPozzetto(csiComponent component) : base(component) {
		}

		public csiDisegnoPozzetto(csiComponent component,int index) : base(component,index) {
			init();
		}

		public csiDisegnoPozzetto(csiComponent component,int index,bool bInit) : base(component,index) {
			if(bInit) init();
		}

		/// <summary>
		/// Copies values from the object component.getObject returns for this type, then replaces
		/// the copied name with one from getNextName with an empty prefix.
		/// </summary>
		public override void setDefault() {
			base.setDefault();
			copyFrom(component.getObject(csiType()));
			Nome=component.getNextName(csiType(),"");
		}

		/// <summary>
		/// Fills only dimensions that read as zero, so an explicit zero is replaced the next time
		/// init runs. Lengths are in metres and pipe values in millimetres per their SdM
		/// attributes; the defaults give an inner 1.2 x 1 x 1.5 box with 0.2 walls, a 0.4 base, a
		/// 0.2 top and a 300 mm pipe.
		/// </summary>
		public override void init() {
			base.init();
			if(Lunghezza==0) Lunghezza=1.2;
			if(Larghezza==0) Larghezza=1;
			if(Altezza==0) Altezza=1.5;

			if(SpessorePareti==0) SpessorePareti=0.2;
			if(SpessorePlatea==0) SpessorePlatea=0.4;
			if(SpessoreSoletta==0) SpessoreSoletta=0.2;
			if(AltezzaMagrone==0) AltezzaMagrone=0.1;

			if(Diametro==0) Diametro=300;
			if(SpessoreTubo==0) SpessoreTubo=12;
		}

		public override string objectName() {return "DisegnoPozzetto";}
		public override string objectListName() {return "DisegnoPozzetti";}
		public override int csiType() {return 269;}
		public override int getIcon(int mode) {return 465;}

		public override void copyFrom(csiObject csiObj) {
			base.copyFrom(csiObj);
			// The cast requires csiObj to be a csiDisegnoPozzetto or null; any other type throws
			// InvalidCastException after base.copyFrom has already copied the shared values.
			csiDisegnoPozzetto obj=(csiDisegnoPozzetto)csiObj;
		}
		/// <summary>
		/// Lists the inherited position, type and style properties as hidden; draw never reads X, Y
		/// or Z and places every shape from the local origin.
		/// </summary>
		public override string[] getHideProperties() {
			return new string[] {
				"Coordinate","Tipologia","Stile","X","Y","Z",
			};
		}

		public override csiCheck getCheck(checkMode mode) {
			// Only the base check can fail; no chamber-specific rule is added, so any dimension
			// value passes.
			csiCheck cc=base.getCheck(mode);
			if(!cc.bResult) return cc;

			return csiCheck.getTrue();
		}

		public override Dictionary<string,csiActionCommand> getCommands() {
			// Starts from the base commands, drops Localizza, shows the existing Disegna in list
			// views and adds a Disegna 3D command that asks for drawmode 1.
			Dictionary<string,csiActionCommand> ac=base.getCommands();
			if(Object.Equals(ac,null)) ac=new Dictionary<string,csiActionCommand>();
	
			csiActionCommand acc=null;
			if(ac!=null) {
				ac.Remove("Localizza");
				ac.TryGetValue("Disegna",out acc);if(acc!=null) acc.bDataListView=true;
			}
			
			acc=new csiActionCommand(component,this);acc.cmd=(int)CADActionCommand.DRAW;acc.ot_type=csiType();acc.objID=ID;acc.drawmode=1;
			acc.title="Disegna 3D";acc.icon=413;acc.bDataEditView=true;acc.bDataListView=true;
			// Dictionary.Add throws ArgumentException if the base already supplies a Disegna 3D
			// key, so titles must stay unique across base and subclass.
			ac.Add(acc.title,acc);
			
			return ac;
		}

		public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3) {
			string s=component.getCommandKey(getCommands(),action);
			// Every action, including Disegna 3D, is handled by the base implementation.
			return base.ExecuteAction(sender,action,param1,param2,param3);
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac) {
			// Sets the data list columns only for DATA_LIST in mode 0; any other command is
			// returned unchanged.
			if(ac.cmd==(int)CADActionCommand.DATA_LIST && ac.mode==0)
				ac.columns="Nome;Lunghezza;Larghezza;Altezza";
			return ac;
		}

		public override void draw(csiDrawMode mode) {
			component.getDrawObject(mode.view);
			string layer=getLayerName(mode);
			mode.view.addLayer(layer,csiColor.foreground,0,true);
			// The previous active layer is saved so the last line of draw can restore it; every
			// add call must stay between this switch and that restore to land on this object's
			// layer.
			string oldlayer=mode.view.changeLayer(layer);

			component.drawReferences(mode,getLink());

			double interno_l=Lunghezza;
			double interno_b=Larghezza;
			double interno_h=Altezza;

			// The outer size adds one wall on each side, and the base and top thickness to the
			// height; with the defaults that is 1.2+2*0.2=1.6 by 1+0.4=1.4 by 1.5+0.4+0.2=2.1.
			double esterno_l=interno_l+2*SpessorePareti;
			double esterno_b=interno_b+2*SpessorePareti;
			double esterno_h=interno_h+SpessorePlatea+SpessoreSoletta;

			// The lean layer margin is a fixed 0.1 on each side, independent of AltezzaMagrone,
			// which only sets the lean layer height in 3D; the defaults give a 1.8 by 1.6
			// footprint.
			double magrone_spessore=0.1;
			double magrone_l=esterno_l+2*magrone_spessore;
			double magrone_b=esterno_b+2*magrone_spessore;

			// In plan the three rectangles all share their first corner at 0,0; only the 3D branch
			// shifts them by the margin and wall thickness.
			if(mode.drawmode==(int)CADDrawMode.PIANTA) {
				mode.view.setTooltip("Magrone");mode.view.setLink(getLink());
				mode.cadView().addRectangle(csiColor.foreground,"",0,0,magrone_l,magrone_b,0);
				mode.view.setTooltip("Esterno");mode.view.setLink(getLink());
				mode.cadView().addRectangle(csiColor.foreground,"",0,0,esterno_l,esterno_b,0);
				mode.view.setTooltip("Interno");mode.view.setLink(getLink());
				mode.cadView().addRectangle(csiColor.foreground,"",0,0,interno_l,interno_b,0);
			} else if(mode.drawmode==(int)CADDrawMode.PROSPETTICA_LOCALE) {
				mode.view.setTooltip("Magrone");mode.view.setLink(getLink());
				mode.cadView().addRectangle3D(0,0,0,magrone_l,magrone_b,AltezzaMagrone,0);
				mode.view.setTooltip("Esterno");mode.view.setLink(getLink());
				mode.cadView().addRectangle3D(magrone_spessore,magrone_spessore,0,esterno_l,esterno_b,esterno_h,0);
				mode.view.setTooltip("Interno");mode.view.setLink(getLink());
				mode.cadView().addRectangle3D(magrone_spessore+SpessorePareti,magrone_spessore+SpessorePareti,
					SpessorePlatea,interno_l,interno_b,interno_h,0);
				
				// The pipe runs along x at y=0 across the full outer length, at half the outer
				// height (2.1/2=1.05 with the defaults); Diametro/2/1000 turns the millimetre
				// diameter into a metre radius, so 300 mm gives 0.15.
				List<point3D> l=new List<point3D>();
				l.Add(new point3D(0,0,esterno_h/2));
				l.Add(new point3D(esterno_l,0,esterno_h/2));
				mode.cadView().add3DPipe(point3D.toMatrix3D(l.ToArray(),1,1,1),Diametro/2/1000);
			}
			// Reached for every draw mode; modes other than PIANTA and PROSPETTICA_LOCALE add no
			// geometry but have still created the layer and drawn the references.
			mode.view.changeLayer(oldlayer);
		}

		[SdMAttribute(uSdM.m,uSdM.ft)] [Description("Lunghezza interna")] [Category("C) Geometria")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))] [Decimal(4)]
		public double Lunghezza {
			get {return getVarD("Lunghezza");}
			set {setVar("Lunghezza",value);}
		}
		[SdMAttribute(uSdM.m,uSdM.ft)] [Description("Larghezza interna")] [Category("C) Geometria")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))] [Decimal(4)]
		public double Larghezza {
			get {return getVarD("Larghezza");}
			set {setVar("Larghezza",value);}
		}
		[SdMAttribute(uSdM.m,uSdM.ft)] [Description("Altezza interna")] [Category("C) Geometria")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))] [Decimal(4)]
		public double Altezza {
			get {return getVarD("Altezza");}
			set {setVar("Altezza",value);}
		}

		[SdMAttribute(uSdM.m,uSdM.ft)] [DisplayName("Spessore pareti")][Description("Spessore")] [Category("C) Geometria")]
		[Decimal(2)]
		public double SpessorePareti {
			get {return getVarD("SpessorePareti");}
			set {setVar("SpessorePareti",value);}
		}
		[SdMAttribute(uSdM.m,uSdM.ft)] [DisplayName("Spessore platea")][Description("Spessore")] [Category("C) Geometria")]
		[Decimal(2)]
		public double SpessorePlatea {
			get {return getVarD("SpessorePlatea");}
			set {setVar("SpessorePlatea",value);}
		}
		[SdMAttribute(uSdM.m,uSdM.ft)] [DisplayName("Spessore soletta")][Description("Spessore")] [Category("C) Geometria")]
		[Decimal(2)]
		public double SpessoreSoletta {
			get {return getVarD("SpessoreSoletta");}
			set {setVar("SpessoreSoletta",value);}
		}
		[SdMAttribute(uSdM.m,uSdM.ft)] [DisplayName("Altezza magrone")][Description("Spessore")] [Category("C) Geometria")]
		[Decimal(2)]
		public double AltezzaMagrone {
			get {return getVarD("AltezzaMagrone");}
			set {setVar("AltezzaMagrone",value);}
		}

		/// <summary>
		/// Stored in millimetres, unlike the metre dimensions above; draw divides it by 1000.
		/// </summary>
		[SdMAttribute(uSdM.mm,uSdM.inch)] [Description("Diametro tubo")] [Category("C) Geometria")]
		public double Diametro {
			get {return getVarD("Diametro");}
			set {setVar("Diametro",value);}
		}
		[SdMAttribute(uSdM.mm,uSdM.inch)] [Description("SpessoreTubo")] [Category("C) Geometria")]
		public double SpessoreTubo {
			get {return getVarD("SpessoreTubo");}
			set {setVar("SpessoreTubo",value);}
		}

		#region Conversion utilities
		public static string[] _ListofFunzione;
		/// <summary>
		/// Offers _ListofFunzione as an exclusive dropdown only for a property named Funzione; any
		/// other property gets null, and the list itself is null until it is assigned.
		/// </summary>
		private class objStringConverter : StringConverter { 
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; } 
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; } 
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) { 
				if(context.PropertyDescriptor.Name.Equals("Funzione"))
					return new StandardValuesCollection(csiDisegnoPozzetto._ListofFunzione);
				
				return null;
			} 
		}
		#endregion
	}
#endregion
}

namespace selbeZa{
#region Tavola
/// <summary>
/// Classe tavola
/// </summary>
  public class csiTavola : csiObject
  {
    #region Members
    public enum Align { left_top, left_bottom, right_top, right_bottom, center};
    public enum SearchMode { col, colInverse, row};
    private const string catGriglia="G) Griglia";
    /// <summary>
    /// Column layout; init does not create this list, so it must be assigned before the column
    /// accessors are used.
    /// </summary>
    public List<ColonnaTavola> Colonne;
    
    #endregion Members
					
					/// <summary>
					/// A rectangular region with a busy flag that starts false.
					/// </summary>
					public class AreaTavola{public double x,y,w,h;public bool busy;
						public AreaTavola(double x,double y,double w,double h)
							{this.x=x;this.y=y;this.w=w;this.h=h;busy=false;}
					}

					public class ColonnaTavola{public double x,y,w,h;
						public ColonnaTavola(double x,double y,double w,double h)
							{this.x=x;this.y=y;this.w=w;this.h=h;}
					}

					public double hCar=20;
					/// <summary>
					/// Created by init; objects built with the one-argument constructor, including
					/// those made by add, skip init and have no list until init runs.
					/// </summary>
					public List<string> blockNamesToInsert;

					public void clearBlockToInsert() {
						blockNamesToInsert.Clear();
					}
					/// <summary>
					/// Keeps each name once, in first-insertion order; List.IndexOf uses default
					/// string equality, so names that differ only in case are both kept.
					/// </summary>
					public void addBlockToInsert(string blockName) {
						if(blockNamesToInsert.IndexOf(blockName)==-1)
							blockNamesToInsert.Add(blockName);
					}
					
    public int getNumColonne() {
    	return Colonne.Count;
    }
    /// <summary>
    /// Column indexes are 1-based: i=1 reads Colonne[0], and i=0 or an i above the count throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public ColonnaTavola getColonna(int i) {
    	return Colonne[i-1];
    }
    /// <summary>
    /// Throws ArgumentOutOfRangeException when there are no columns.
    /// </summary>
    public ColonnaTavola getUltimaColonna() {
    	return Colonne[Colonne.Count-1];
    }
    public double getHColonna(int i) {
    	return Colonne[i-1].h;
    }
    public double getWColonna(int i) {
    	return Colonne[i-1].w;
    }

    // clonstructors & initialization
    public csiTavola(csiComponent component) : base(component) {}
    public csiTavola(csiComponent component, int index) : base(component,index) {init();}
    public csiTavola(csiComponent component, int index, bool bInit) : base(component,index)
    {
      if(bInit) init();
    }

    public override void setDefault() {
    	base.setDefault();
    	copyFrom(component.getObject(csiType()));
      // Named with the TAV prefix; add then overwrites this name.
      setVar("Nome",component.getNextName(csiType(),"TAV"));
    }
    public override void init()
    {
      blockNamesToInsert=new List<string>();
    }
    
    public override string getName()
    {
      return Nome;
    }
    public override string objectName() {return "Tavola";}
    public override string objectListName() {return "Tavole";}
    public override int csiType() {return (int)ObjectType.CSI_TAVOLA;}
    public override int getIcon(int mode) {return 342;}

    public override csiCheck getCheck(checkMode mode)
    {
      return csiCheck.getTrue();
    }
    /// <summary>
    /// For drawmode 0, an empty Filename yields two parts of the active file name plus the link
    /// name and .dwg with no separator inserted, a Filename with a directory is used as is, and a
    /// bare file name is joined with a backslash. Drawmode 1 always yields the link name plus
    /// 3D.dwg, and other modes give an empty string.
    /// </summary>
    public override string getViewName(csiDrawMode mode) {
    	if(mode.drawmode==0) {
	    	// Testing for empty first keeps Path.GetDirectoryName away from an empty string; bare
	    	// names come from the Filename setter, which strips the directory returned by
	    	// getActiveFileName(0).
	    	if(Filename.Equals("")) return component.getActiveFileName(3)+component.getActiveFileName(2)+getLinkName()+".dwg";
	    	else if(!Path.GetDirectoryName(Filename).Equals("")) return Filename;
	    	else return component.getActiveFileName(3)+component.getActiveFileName(2)+"\\"+Filename;
    	} else if(mode.drawmode==1)
	    	return component.getActiveFileName(3)+component.getActiveFileName(2)+getLinkName()+"3D.dwg";
    	
    	return "";
    }
    /// <summary>
    /// Creates, defaults and registers a sheet. An empty Name falls back to getNextName with no
    /// prefix, replacing the TAV name set by setDefault, and a null Name throws
    /// NullReferenceException. Filename is written with setVar directly, so the setter's directory
    /// stripping is skipped and the full path is kept.
    /// </summary>
    public static csiTavola add(csiComponent component,string Name,string filename) {
    	csiTavola obj=new csiTavola(component);obj.createDataRow();obj.setDefault();
    	if(!Name.Equals(""))obj.Nome=Name; else obj.Nome=component.getNextName(obj.csiType(),"");
    	obj.setVar("Filename",filename);
    	component.addNewObject(obj);
    	return obj;
    }
    /// <summary>
    /// Rebuilt from scratch on each call without the base commands; each call also sets the static
    /// csiVista.parentLink to this sheet's link, so the last sheet whose commands were built
    /// decides that shared value.
    /// </summary>
    public override Dictionary<string,csiActionCommand> getCommands() {
    	Dictionary<string,csiActionCommand> ac=new Dictionary<string,csiActionCommand>();
    	csiActionCommand acc;
    	acc=new csiActionCommand(component,this);acc.cmd=(int)CADActionCommand.PROPERTY;acc.ot_type=csiType();
    	acc.objID=ID;
    	acc.title="Proprietà";acc.icon=14;
    	acc.bCADView=true;acc.bDataListView=true;ac.Add(acc.title,acc);
    	acc=new csiActionCommand(component,this);acc.cmd=(int)CADActionCommand.DRAW;acc.ot_type=csiType();
    	acc.objID=ID;
    	acc.title="Disegna";acc.icon=1058;acc.bDataEditView=true;acc.bDataListView=true;ac.Add(acc.title,acc);
    	acc=new csiActionCommand(component,this);acc.cmd=(int)CADActionCommand.VIEWS;
    	acc.ot_type=(int)ObjectType.UJC_VISTA;acc.title="Viste";acc.icon=267;acc.bCADView=true;
    	acc.bDataListView=true;acc.bDataEditView=true;
    	acc.link=getLink();
    	csiVista.parentLink=getLink();
    	ac.Add(acc.title,acc);
    	// Importa takes the next free number, 4 here because three commands precede it;
    	// ExecuteAction finds it by title, not by number.
    	acc=new csiActionCommand(component,this);acc.cmd=ac.Count+1;acc.bSend2obj=true;acc.ot_type=csiType();
    	acc.title="Importa";acc.icon=1192;acc.bDataListView=true;
    	acc.bNoObjAction=true;
    	acc.bListAction=true;
    	ac.Add(acc.title,acc);
    	return ac;
    }

    public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3) {
    	string cmd=component.getCommandKey(getCommands(),action);
    	// Returns true whether or not a file was chosen; a chosen file becomes a new sheet with an
    	// automatic name and does not change this one.
    	if(cmd.Equals("Importa")) {
    		string filename=csiActionCommand.OpenFileDialog(component,this,"Seleziona un disegno",
    			"Disegni dwg/dxf|*.dwg;*.dxf","");
    		if(!filename.Equals("")) add(component,"",filename);
    		return true;
    	}
    	return base.ExecuteAction(sender,action,param1,param2,param3);
    }

    public override void draw(csiDrawMode mode) {
	    	// Draws every view object whose Link column equals this sheet's link; a null result
	    	// draws nothing.
	    	csiObject[] obj=component.getObjects((int)ObjectType.UJC_VISTA,"Link='"+getLink()+"'");
	    	if(obj!=null)foreach(csiObject o in obj)
	    		o.draw(mode);
    }

    virtual public double getScala()
    {
	    double scala=1;
	    int i;
	    if((i=Scala.IndexOf('/'))!=-1) {
		  scala=Convert.ToDouble(Scala.Substring(i+1,Scala.Length-i-1));
	    }
	    return scala;
    }
    /// <summary>
    /// Margins and the fold width grow with the scale denominator: at 1/100 the margins are 100 and
    /// getPiegatura gives 2100.
    /// </summary>
    virtual public double getMargX()
    {
      return 1*getScala();
    }
    virtual public double getMargY()
    {
      return 1*getScala();
    }
    virtual public double getPiegatura()
    {
      return 21*getScala();
    }

    [Description("Nome")][Category("A) Generale")][Position(1,1)]
    public string Nome
    {
      get {return getVarS("Nome");}
      set {setVar("Nome",value);}
    }
    [Description("Descrizione")][Category("A) Generale")]
    public string Descrizione1
    {
      get {return getVarS("Descrizione1");}
      set {setVar("Descrizione1",value);}
    }
    [Description("Descrizione")][Category("A) Generale")]
    public string Descrizione2
    {
      get {return getVarS("Descrizione2");}
      set {setVar("Descrizione2",value);}
    }
    [Description("Descrizione")][Category("A) Generale")]
    public string Descrizione3
    {
      get {return getVarS("Descrizione3");}
      set {setVar("Descrizione3",value);}
    }
    [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))][Description("Data")][Category("A) Generale")]
    public DateTime Data
    {
      get {return getVarDateTime("Data");}
      set {setVar("Data",value);}
    }
    public static string[] _ListofScala=new string[]{"1/100","1/50","VARIE"};
    [Description("Scala")][Category("A) Generale")]
    [TypeConverter(typeof(objStringConverter))]
    public string Scala
    {
      get {return getVarS("Scala");}
      // OnModifyScala runs after the new value is stored, on every assignment, even when the value
      // is unchanged; it is an empty virtual here, so only derived overrides react.
      set {setVar("Scala",value);OnModifyScala();}
    }
    [Description("Numero")][Category("A) Generale")]
    public string Numero
    {
      get {return getVarS("Numero");}
      set {setVar("Numero",value);}
    }
    [Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))] 
    [DisplayName("Nome del file")]
    [Description("Nome del file cad associato al territorio\nLasciare in bianco per utilizzare il default")] [Category("A) Generale")]
    [Extended(true)]
    public string Filename {
    	get {return getVarS("Filename");}
    	// A path whose directory equals component.getActiveFileName(0) is stored as its bare file
    	// name; for example, C:\proj\a.dwg with that directory being C:\proj stores a.dwg. Other
    	// paths are stored whole.
    	set {string s;if(Path.GetDirectoryName(s=value).Equals(component.getActiveFileName(0))) s=Path.GetFileName(s);setVar("Filename",s);}
    }
    #region Conversion utilities
    /// <summary>
    /// Makes Scala an exclusive dropdown of _ListofScala; other properties get null.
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
        if(context.PropertyDescriptor.Name.Equals("Scala"))
          return new StandardValuesCollection(_ListofScala);
        return null;
      }
    }
    #endregion

    public virtual void OnModifyScala()
    {
    }
  } // csiTavola
#endregion
}

namespace selbeZa
{
 #region GIS
/// <summary>
/// Classe gis manager
/// </summary>
public class csiGisManager : csiObject
{
  /// <summary>
  /// Passes index 0 to the base, where the one-argument csiGisVector constructor uses the base
  /// default instead.
  /// </summary>
  public csiGisManager(csiComponent component) : base(component, 0) {}

  public csiGisManager(csiComponent component, int index) : base(component, index) {}

  public const string catPubblicazione="P) Pubblicazione";
	public string hostName="www.gis-portal.example";
	public string userName="ftp-user@mail.example";
	public string password="<PASSWORD>";
	public string folderName="www.gis-portal.example/maps";
  
//--------------- accessori generali --------------

  public override string objectName() {return "GisManager";}
  public override string objectListName() {return "GisManager";}
  public override int csiType() {return (int)ObjectType.CSI_GIS_MANAGER;}
  public override int getIcon(int mode) {return 457;}

  public override bool isSingle() {return true;}

  /// <summary>
  /// Appends four commands to the base ones. Pubblica and Aggiorna take their numbers from the
  /// running count, so with two base commands they become 3 and 6, which is why ExecuteAction
  /// resolves the action by title through getCommandKey.
  /// </summary>
  public override Dictionary<string,csiActionCommand> getCommands() {
  	Dictionary<string,csiActionCommand> ac=base.getCommands();
    if(Object.Equals(ac,null)) ac=new Dictionary<string,csiActionCommand>();
    csiActionCommand acc;

    acc=new csiActionCommand(component,this);acc.cmd=(int)ac.Count+1;acc.bSend2obj=true;
    acc.ot_type=csiType();acc.icon=390;acc.title="Pubblica";acc.bDataEditView=true;acc.bCADView=true;
    ac.Add(acc.title,acc);
    // WebGIS is a CHECK command carrying a fixed address in filename; Vectors is a DATA_LIST over
    // CSI_GIS_VECTOR objects, not over this type.
    acc=new csiActionCommand(component,this);acc.cmd=(int)CADActionCommand.CHECK;
    acc.ot_type=csiType();acc.icon=390;acc.title="WebGIS";acc.filename="http://www.gis-portal.example/getMap.html";
    acc.bDataEditView=true;acc.bCADView=true;
    ac.Add(acc.title,acc);
    acc=new csiActionCommand(component,this);acc.cmd=(int)CADActionCommand.DATA_LIST;
    acc.ot_type=(int)ObjectType.CSI_GIS_VECTOR;acc.icon=390;acc.title="Vectors";acc.bDataEditView=true;
    ac.Add(acc.title,acc);

    acc=new csiActionCommand(component,this);acc.cmd=ac.Count+1;acc.bSend2obj=true;acc.ot_type=csiType();acc.icon=1087;
    acc.title="Aggiorna";acc.bDataEditView=true;
    ac.Add(acc.title,acc);
    return ac;
  }

  /// <summary>
  /// Virtual hook that reports false here; only overrides can return true.
  /// </summary>
  public virtual bool makeKML(string filename) { return false;}
  public void update() {
  }

  public void pubblica(string urlBase,string[] layers) {

    makeKML("W:\\pippo.kml");
  }

  #region Properties SDM
  [Description("Server ftp di pubblicazione")][Category("A) Generale")]
    public string Server {
      get {return getVarS("Server");}
      set {setVar("Server",value);}
    }

  [Description("Account del server ftp")][Category("A) Generale")]
    public string Account {
      get {return getVarS("Account");}
      set {setVar("Account",value);}
    }

  [Description("Password del server ftp")][Category("A) Generale")]
    public string Password {
      get {return getVarS("Password");}
      set {setVar("Password",value);}
    }
  #endregion

  //************* ACTIONS & SYSTEM *************
  public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3)
  {
    string cmd=component.getCommandKey(getCommands(),action);
    // Pubblica and Aggiorna are handled here and return true; all other titles go to the base.
    if(cmd.Equals("Pubblica")) {
    	pubblica("",null);
    	return true;
    } else if(cmd.Equals("Aggiorna")) {
    	update();
    	return true;
    }
    return base.ExecuteAction(sender,action,param1,param2,param3);
  }
} // csiGisManager
#endregion GIS
}
namespace selbeZa
{
#region GIS
/// <summary>
/// Classe gis vector
/// </summary>
public class csiGisVector : csiObject
{
  public csiGisVector(csiComponent component) : base(component) {}

  public csiGisVector(csiComponent component, int index) : base(component, index) {}

  public override void setDefault() {
    base.setDefault();
    Nome=component.getNextName(csiType(),"");
  }

//--------------- accessori generali --------------
  public override string objectName() {return "GisVector";}
  public override string objectListName() {return "GisVectors";}
  public override int csiType() {return  (int)ObjectType.CSI_GIS_VECTOR;}

  /// <summary>
  /// After copying, the name becomes this object's ID as text, for example ID 17 gives 17, so a
  /// copy does not take over the source name; the assignment goes through the Nome setter and its
  /// primary key check. The cast throws InvalidCastException for a source that is not a
  /// csiGisVector.
  /// </summary>
  public override void copyFrom(csiObject csiObj) {
    base.copyFrom(csiObj);
    csiGisVector obj=(csiGisVector)csiObj;
    Nome=ID.ToString();
  }

  public override csiCheck getCheck(checkMode mode)
  {
    return csiCheck.getTrue();
  }

  /// <summary>
  /// Adds Aggiorna with the next number after the base commands, so ExecuteAction must look it up
  /// by title.
  /// </summary>
  public override Dictionary<string,csiActionCommand> getCommands() {
  	Dictionary<string,csiActionCommand> ac=base.getCommands();
    if(Object.Equals(ac,null)) ac=new Dictionary<string,csiActionCommand>();
    csiActionCommand acc;

    acc=new csiActionCommand(component,this);acc.cmd=(int)ac.Count+1;acc.bSend2obj=true;
    acc.ot_type=csiType();acc.icon=1087;acc.title="Aggiorna";acc.bDataEditView=true;
    acc.bDataListView=true;
    ac.Add(acc.title,acc);
    return ac;
  }

  public void update() {
  }

    #region Properties SDM
  [Description("Nome")][Category("A) Generale")]
    public string Nome {
      get {return getVarS("Nome");}
      // Writes only when checkPrimaryKey accepts the value; otherwise showPrimaryKey is called and
      // the old name stays.
      set {
        if(checkPrimaryKey("Nome",value)) {
          setVar("Nome",value);
        } else {
          showPrimaryKey("Nome");
          return;
        }
      }
    }

  [Description("Descrizione")][Category("A) Generale")]
    public string Descrizione {
      get {return getVarS("Descrizione");}
      set {setVar("Descrizione",value);}
    }

  public static string[] _ListofTipo=new string[] {
    "Point","Linestring","Polygon"
  };
  [Description("Tipo")][Category("A) Generale")]
  [TypeConverter(typeof(objStringConverter))]
  public string Tipo {
    // Read through getCheckString with the first list entry, Point, as the fallback argument;
    // Associazione and TipoAssociazione do the same with their first entries.
    get {return getCheckString("Tipo",_ListofTipo[0]);}
    set {setVar("Tipo",value);}
  }

  [Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
  [Description("Origine")][Category("A) Generale")]
  public string Origine {
    get {return getVarS("Origine");}
    set {setVar("Origine",value);}
  }

  public static string[] _ListofAssociazione=new string[] {
	"(non assegnato)","PozzettoAcquedotto","Condotta"
  };
  [Description("Associazione con il modello")]
  [Category("A) Generale")]
  [TypeConverter(typeof(objStringConverter))]
  public string Associazione {
    get {return getCheckString("Associazione",_ListofAssociazione[0]);}
    set {setVar("Associazione",value);}
  }

  public static string[] _ListofTipoAssociazione=new string[] {
	"input","output","input/output"
  };
  [DisplayName("Tipo associazione")]
  [Description("Tipo di associazione")]
  [Category("A) Generale")]
  [TypeConverter(typeof(objStringConverter))]
  public string TipoAssociazione {
    get {return getCheckString("TipoAssociazione",_ListofTipoAssociazione[0]);}
    set {setVar("TipoAssociazione",value);}
  }

  [Description("Disabilitato")][Category("A) Generale")][TypeConverter(typeof(edsBooleanConverter))]
    public bool Disabilitato {
      get {return getVarB("Disabilitato");}
      set {setVar("Disabilitato",value);}
    }
  #endregion

  #region Conversion utilities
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

    /// <summary>
    /// Maps each of the three list properties to its own exclusive dropdown; any other property
    /// gets null.
    /// </summary>
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      if(context.PropertyDescriptor.Name.Equals("Tipo"))
        return new StandardValuesCollection(_ListofTipo);
      else if(context.PropertyDescriptor.Name.Equals("Associazione"))
        return new StandardValuesCollection(_ListofAssociazione);
      else if(context.PropertyDescriptor.Name.Equals("TipoAssociazione"))
        return new StandardValuesCollection(_ListofTipoAssociazione);
      return null;
    }
  }
  #endregion

  //************* ACTIONS & SYSTEM *************
  public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3)
  {
    string cmd=component.getCommandKey(getCommands(),action);
    if(cmd.Equals("Aggiorna")) {
    	update();
    	return true;
    }
    return base.ExecuteAction(sender,action,param1,param2,param3);
  }

  /// <summary>
  /// Vectors add no geometry to any view.
  /// </summary>
  public override void draw(csiDrawMode mode)
  {
  }

} // csiGisVector
#endregion GIS
}
