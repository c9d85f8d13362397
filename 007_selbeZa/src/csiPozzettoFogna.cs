/*
 * Defines the sewer manhole object, which extends csiPozzetto with a drop height (Salto), an
 * outlet type, simulation result fields and links to the collectors that start or end at it.
 * getHideProperties and getTooltip decide what the UI shows from the model extension, Funzione and
 * TipoRecapito. getCommands builds the menu, and ExecuteAction dispatches on the chosen action.
 * The static helpers add manholes one by one, at the ends of flow segments or from a CSV file, and
 * getSimulData condenses each manhole's simulation records into average and maximum values. Moving
 * a manhole calls updateCollettori before the base handler, so the end points of connected
 * collectors follow it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
namespace selbeZa
{
	public class csiPozzettoFogna :	csiPozzetto
	{
		/// <summary>
		/// Only this constructor skips init, so _ListofFunzione stays as the base class leaves it.
		/// </summary>
		public csiPozzettoFogna(csiComponent component) : base(component)
		{
		}
		public csiPozzettoFogna(csiComponent component,int index) : base(component,index)
		{
			init();
		}
        /// <summary>
        /// With bInit false the object is built without init; the other two-argument constructor
        /// always runs it.
        /// </summary>
        public csiPozzettoFogna(csiComponent component, int index, Boolean bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void init()
		{
			base.init();

			// Runs after base.init so this list replaces any Funzione choices the base sets.
			_ListofFunzione = new string[] { "Ispezione", "Confluenza", "Scarico", "Salto", "Recapito" };
		}
		public override string objectName()
		{
			return "PozzettoFogna";
		}
		public override string objectListName()
		{
			return "Pozzetti di fognatura";
		}
		public const int _csiType = 116;
		public const int _CSI_TYPE = 116;
		public override int csiType()
		{
			return 116;
		}
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// Only a failed base check is passed through; any success from the base becomes a
			// plain getCheck true result.
			csiCheck rc=base.getCheck(mode);
			if (!rc.bResult) return rc;
			return csiCheck.getTrue();
		}
		public override string[] getHideProperties()
		{
			string ext=getExt();
			List<string> h=new List<string>(base.getHideProperties());

			// Simulation fields stay visible only when the "Simulazione" flag is set and the
			// simulation environment is on; if either is missing they are hidden.
			if (!(csiActionCommand.CheckFlag(component,this,"Simulazione",false)&&csiComponent.bAmbienteSimulazione))
			{
				h.AddRange(new string[] { "depth", "head", "volume", "latflow", "inflow", "overflow", "depth_avg", "depth_max", "latflow_max", "inflow_max" });
			}
			if (getExt().Contains("dep"))
			{
				h.AddRange(new string[] { "Piano" });
			}
			if (!getExt().Contains("fgn"))
			{
				h.AddRange(new string[] { "Salto", "Funzione", "Altezza" });
			}
			// Example: ext "fgn", Funzione "Recapito", TipoRecapito "Libero" shows TipoRecapito
			// and hides only fixed_stage; any other Funzione hides both.
			if (!Funzione.Equals("Recapito"))
			{
				h.AddRange(new string[] { "TipoRecapito", "fixed_stage" });
			}
			else if (!TipoRecapito.Equals("Fisso"))
			{
				h.Add("fixed_stage");
			}
			if (ext!="meteor")
			{
				h.AddRange(new string[] { "SupServita","Qe","Qinc"});
			}
			// For "meteor" always, and for "meteor" or "dep" when the main object is in "Schema"
			// mode, the logical coordinates are swapped for the real X, Y, Z.
			if (ext.Equals("meteor") || ext.Equals("dep"))
			{
				h.Add("Posizione");
				csiObject mobj=component.getMainObject();
				if (mobj!=null)
				{
					if (mobj.getVarS("Modalita")== "Schema"  || ext.Equals("dep"))
					{
						h.Remove("XLog");
						h.Remove("YLog");
						h.AddRange(new string[] {"X","Y","Z"});
					}
				}
			}
			return h.ToArray();
		}
		public override string getTooltip(csiDrawMode mode)
		{
			string modelext=component.getModelExt();
			// Example for a "fgn" manhole named P1 with Funzione "Ispezione" and Salto 0.3 in a
			// "fgn" model: "Pozzetto P1 (Ispezione)\r\nSalto=0.3m".
			string rc="Pozzetto "+Nome;
			if (getExt().Equals("fgn"))
			{
				if (!Funzione.Equals("(non assegnato)"))
				{
					rc+=" ("+Funzione+")";
				}

				if (modelext.Contains("fgn") && Salto!=0)
				{
					rc+="\r\nSalto="+Salto.ToString("0.##")+"m";
				}
				// Simulation values are added only when the view mode is "Simulazione" and the
				// component reports an active simulation environment.
				if (mode.viewmodeName.Equals("Simulazione"))
				{
					//Simulazione
					if (component.IsActiveAmbienteSimulazione())
					{
						rc+="\r\ndepth="+depth.ToString("0.##")+"m";
						rc+="\r\nhead="+head.ToString("0.##")+"m";
						rc+="\r\nvolume="+volume.ToString("0.##")+"mc";
						rc+="\r\nlatflow="+latflow.ToString("0.##")+"l/s";
						rc+="\r\ninlow="+inflow.ToString("0.##")+"l/s";
						rc+="\r\noverflow="+overflow.ToString("0.##")+"l/s";
					}
				}
				// An empty Link marks the manhole as not connected.
				if (Link.Equals(""))
				{
					rc+="\r\n(isolato)";
				}
			}
			return rc;
		}

		public override bool isEnabledCommand(string title,csiDrawMode mode)
		{
			return true;
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Sets the list columns only for the command with cmd 1 and mode 0.
			if (ac.cmd==1 && ac.mode==0)
			{
				ac.columns="Nome;Tipologia;Funzione;qt;qf;Altezza";
			}
			return ac;
		}
		public override Dictionary<string,csiActionCommand> getCommands()
		{
			Dictionary<string,csiActionCommand> commands=base.getCommands();
			// Makes sure a null base result still gives a dictionary to add to.
			if (object.Equals(commands,null)) commands=new Dictionary<string,csiActionCommand>();

			csiActionCommand ac;
			// The two Salto commands use cmd 1 and 2, which ExecuteAction handles by number before
			// it looks at titles.
			if (getExt().Equals("fgn") || getExt().Equals("prffgn"))
			{
				ac=new csiActionCommand(component,this);
				ac.bSend2obj=true;
				ac.cmd=1;
				ac.title="Aumenta salto";
				ac.bRefreshView=false;
				ac.bCADView=true;
				ac.icon=169;
				ac.ot_type=csiType();
				ac.objID=ID;
				commands.Add(ac.title,ac);

				ac=new csiActionCommand(component,this);
				ac.bSend2obj=true;
				ac.cmd=2;
				ac.title="Diminuisci salto";
				ac.bRefreshView=false;
				ac.bCADView=true;
				ac.icon=170;
				ac.ot_type=csiType();
				ac.objID=ID;
				commands.Add(ac.title,ac);
			}
			if (csiTaskManager.isEI())
			{
				ac=new csiActionCommand(component,this);
				// The cmd number depends on how many commands are already in the dictionary, so it
				// changes with the base commands and the Salto pair; ExecuteAction finds this
				// command by title for that reason.
				ac.cmd=commands.Count+1;
				ac.ot_type=csiType();
				ac.bSend2obj=true;
				ac.title="Calcolo";
				ac.icon=1055;
				ac.bDataListView=true;
				ac.bDataEditView=true;
				ac.bCADView=true;
				ac.bRefreshView=false;
                commands.Add(ac.title,ac);
			}
			// Entries are keyed by title, so Dictionary.Add throws if the base already returned a
			// command with one of these titles.
			if (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FLAG.9") && csiComponent.bAmbienteSimulazione)
			{
				ac=new csiActionCommand(component,this);
				ac.cmd=12;
				ac.ot_type=csiType();
				ac.objID=ID;
				ac.title="Grafici";
				ac.icon=250;
				ac.bDataEditView=true;
				ac.bCADView=true;
                ac.bDataListView=true;
                commands.Add(ac.title,ac);

				ac=new csiActionCommand(component,this);
				ac.cmd=1;
				ac.bRO=true;
				ac.ot_type=csiType();
				ac.objID=ID;
				ac.mode=1;
				ac.title="Dati simulazione";
				ac.menu_group="Simulazione";
				ac.icon=264;
                ac.bDataListView=true;
                commands.Add(ac.title,ac);

				ac=new csiActionCommand(component,this);
				ac.cmd=1;
				ac.bRO=true;
				ac.ot_type=csiType();
				ac.objID=ID;
				ac.mode=2;
				ac.title="Risultati simulazione";
				ac.menu_group="Simulazione";
				ac.icon=1285;
                ac.bDataListView=true;
                commands.Add(ac.title,ac);

				ac=new csiActionCommand(component,this);
				ac.cmd=commands.Count+1;
				ac.bRO=true;
				ac.bSend2obj=true;
				ac.ot_type=csiType();
				ac.objID=ID;
				ac.mode=3;
				ac.title="Bilancio simulazione";
				ac.menu_group="Simulazione";
				ac.icon=1286;
                ac.bDataListView=true;
				commands.Add(ac.title,ac);
			}

			return commands;

		}
		public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3)
		{
			// The title is looked up from a fresh getCommands result so that commands numbered
			// from the dictionary count can be matched by name.
			string title=component.getCommandKey(getCommands(),action);
			
			if (action==1)
			{
				// Each click changes Salto by 0.1 m, so 0.3 becomes 0.4; sender must implement
				// IEdsCADView, or the cast throws InvalidCastException.
				Salto+=0.1;
				redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			}
			if (action==2)
			{
				Salto-=0.1;
				redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			}

			if (title.Equals("Calcolo"))
			{
				//Calcolo
				if (Funzione.Contains("griglia"))
				{
					csiActionCommand.ShowDataEdit(component,this,3211);
				}
				else if (Funzione.Contains("bocca"))
				{
					csiActionCommand.ShowDataEdit(component,this,3212);
				}
				return true;
			}
			if (title.StartsWith("Bilancio simulazione"))
			{
				// Totals are recomputed for every manhole of this type before the read-only mode 3
				// view is opened.
				getSimulData(component);
				csiActionCommand ac=new csiActionCommand(component,this);
				ac.cmd=1;
				ac.bRO=true;
				ac.ot_type=csiType();
				ac.objID=ID;
				ac.mode=3;
				ac.title=title;
				component.switchCommand(ac);
				return true;
			}
			// Anything not handled here, including the simulation list views, falls through to the
			// base class.
			return base.ExecuteAction(sender,action,param1,param2,param3);
		}
		public void OnChangeTipoRecapito()
		{
		}
		public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
		{
			// Collectors are moved first, using this object's X and Y, before the base handler
			// processes the move.
			updateCollettori(mode);
			base.OnChangeBasePoint(mode, fromPt, toPt);
		}
		public static void getSimulData(csiComponent component)
		{
	
			// Processes every object of type 116, the same code that csiType returns, not only the
			// current one.
			csiObject[] objs=component.getObjects(116);
			if (objs!=null)
			{
				foreach(csiObject o in objs)
				{
					double depth_avg=0;
					double depth_sum=0;
					double depth_max=0;
					double latflow_max=0;
					double inflow_max=0;
					// Reads the simulation records stored under this manhole's link name; each
					// record holds a variable name in "Var" and its number in "Value".
					csiObject[] simulRec=component.getSimulRec(o.getLinkName(),"");
					
					if (simulRec!=null)
					{
						foreach (csiObject obj in simulRec)
						{
							string sVar=obj.getVarS("Var");
							double v=obj.getVarD("Value");
							if(sVar.Equals("depth"))
							{
								// depth_avg counts depth records here and becomes the mean only
								// when it is written back.
								depth_avg++;
								depth_sum+=v;
								if (v>depth_max)
								{
									depth_max=v;
								}
							}
							else if (sVar.Equals("latflow"))
							{
								if (v>latflow_max)
								{
									latflow_max=v;
								}
							}
							else if (sVar.Equals("inflow"))
							{
								if (v>inflow_max)
								{
									inflow_max=v;
								}
							}
						}
					}
					// Example: depths 1, 2, 3 give count 3, sum 6, depth_avg 2, depth_max 3. With
					// no depth records the old depth_avg is kept.
					if (depth_avg>0)
					{
						o.setVar("depth_avg",depth_sum/depth_avg);
					}
					// The maxima start at 0, so they are written as 0 when no record or only
					// negative values are found.
					o.setVar("depth_max",depth_max);
					o.setVar("latflow_max",latflow_max);
					o.setVar("inflow_max",inflow_max);
				}
			}
		}
		public static csiPozzettoFogna add(csiComponent component,point3D pt,string link,string linkPos)
		{
			// The object from index 0 gets a new data row and defaults before addNewObject
			// registers it with the component.
			csiPozzettoFogna p=(csiPozzettoFogna)component.getObject(116,0);
			p.createDataRow();
			p.setDefault();
			p.setVar("X",pt.x);
			p.setVar("Y",pt.y);
			p.Link=link;
			p.LinkPos=linkPos;
			component.addNewObject(p);
			return p;
		}
		public static csiPozzettoFogna add(csiComponent component,string Nome)
		{
			// Places the new manhole at the origin with no link, then gives it the name.
			csiPozzettoFogna p=add(component,new point3D(0,0),"","");
			if (p!=null)
			{
				p.Nome=Nome;
			}
			return p;
		}
		public static void addsToSchema(csiComponent component)
		{
			if (component.getModelExt().Contains("reflux") || component.getModelExt().Contains("meteor"))
			{
				// The segment type to scan depends on the model: 429 for "meteor", otherwise 418.
				int ot=418;
				if (component.getModelExt().Contains("meteor")) ot=429;
				string sPiano="";
				int n=component.getDataCount(400);
				if (n>0)
				{
					// When any object of type 400 exists, the Nome of the first one becomes the
					// Piano of every manhole created below.
					sPiano=component.getObject(400,1).getVarS("Nome");
				}
				csiObject[] objs=component.getObjects(ot);
				if (objs==null || objs.Length==0) return;
				// The loop runs from 1 to the array length and reads objs[i-1]; a segment that is
				// not a csiFlowSegment gives null from the as cast.
				for (int i=1;i<=objs.Length;i++)
				{
					csiFlowSegment pf=objs[i-1] as csiFlowSegment;
					pf.coords=pf.loadCoords(csiDrawMode.DrawMode.Normal);
					if (pf.coords!=null && pf.coords.Length>0)
					{
						csiPozzettoFogna p=(csiPozzettoFogna)component.getObject(116,0);
						p.createDataRow();
						p.setDefault();
						// The manhole goes on the last vertex of the segment, and the segment's
						// Recapito is then set to the manhole's link name.
						p.setX(csiDrawMode.DrawMode.Normal,pf.coords[pf.coords.Length-1].x);
						p.setY(csiDrawMode.DrawMode.Normal,pf.coords[pf.coords.Length-1].y);
						if (!sPiano.Equals("")) p.Piano=sPiano;
						p.Tipologia="POZZ-40x40";
						component.addNewObject(p);
						pf.setVar("Recapito",p.getLinkName());
					}
				}
			}
		}
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		public override string getFilterImportData(int mode)
		{
			return "Pozzetti (Nome,X,Y,Z,Salto)|*.csv;*.dat;*.txt";
		}
		public override bool loadExternalData(string filename)
		{
			System.IO.StreamReader sr=new System.IO.StreamReader(filename);
			// The first line is read and dropped as a header; parsing starts with the second line.
			string line=sr.ReadLine();
			line=sr.ReadLine();
			component.clearData(143);
			while (!object.Equals(line,null))
			{
				// Empty lines, lines with only whitespace and lines starting with '#' are skipped.
				if (line.Equals("") || line.Trim().Equals("") || line[0]=='#')
				{
					line=sr.ReadLine();
				}
				else
				{
					string[] values=line.Split(new char[] { ',',';'});
					if (values.Length>=4)
					{
						point3D pt=new point3D(Convert.ToDouble(values[1]),Convert.ToDouble(values[2]),Convert.ToDouble(values[3]));
						csiPozzettoFogna c=add(component,pt,"","");
						if (c!=null) 
						{
							c.Nome=values[0];
						}
					}
					line=sr.ReadLine();
				}
			}
			sr.Close();
			return true;
		}
		public override bool canSaveExternalData(int mode)
		{
			return true;
		}
		public double getSupServita()
		{
			double sv=0;
			// Objects are indexed from 1 to getDataCount inclusive, the same as in the collector
			// loops below.
			for (int i=1;i<=component.getDataCount(114);i++)
			{
				csiAreaEsterna a=(csiAreaEsterna)component.getObject(114,i);
				// Only external areas whose Recapito is this manhole's link name add to the
				// surface; with none the result is 0.
				if (a.Recapito==getLinkName())
				{
					sv+=a.getSuperficie();
				}
			}
			return sv;
		}
		public int getNumCollettoriOut()
		{
			int n=0;
			for (int i=1;i<=component.getDataCount(115);i++)
			{
				csiCollettoreScarico c=(csiCollettoreScarico)component.getObject(115,i);
				// Counts the collectors that start here (Origine), not the ones that end here.
				if (c.Origine.Equals(getLinkName()))
				{
					n++;
				}
			}
			return n;
		}
		public Boolean checkCollettoreOutInferiore()
		{
			csiCollettoreScarico cOut=getCollettoreOut();
			// A manhole with no outgoing collector passes the check.
			if (Object.Equals(cOut,null)) return true;
			for (int i=1;i<=component.getDataCount(115);i++)
			{
				csiCollettoreScarico c=(csiCollettoreScarico)component.getObject(115,i,false);
				if (c.Recapito.Equals(getLinkName()))
				{
					// Fails if any incoming collector is wider than the outgoing one; equal
					// diameters pass.
					if (c.diametro>cOut.diametro)
					{
						return false;
					}
				}
			}
			return true;
		}
		public void updateCollettori(csiDrawMode mode)
		{
			for (int i=1;i<=component.getDataCount(115);i++)
			{
				Boolean bRedraw=false;
				csiCollettoreScarico c=(csiCollettoreScarico)component.getObject(115,i);
				c.loadCoords(mode.drawmode);
				// Coordinates are loaded for every collector. A collector that starts here gets
				// its first vertex moved, and one that ends here gets its last vertex moved; one
				// that does both gets both moved.
				if (c.Origine.Equals(getLinkName()) && !Object.Equals(c.coords,null))
				{
					c.coords[0].x=X;
					c.coords[0].y=Y;
					c.saveCoords(mode.drawmode,c.coords);
					bRedraw=true;
				}
				if (c.Recapito.Equals(getLinkName()) && !Object.Equals(c.coords,null))
				{
					c.coords[c.coords.Length-1].x=X;
					c.coords[c.coords.Length-1].y=Y;
					c.saveCoords(mode.drawmode,c.coords);
					bRedraw=true;
				}
				if (bRedraw)
				{
					c.redraw(mode);
				}
			}
		}
		public csiCollettoreScarico getCollettoreOut()
		{
			// Returns the first collector with Origine equal to this link name, in index order, or
			// null if there is none.
			for (int i=1;i<=component.getDataCount(115);i++)
			{
				csiCollettoreScarico c=(csiCollettoreScarico)component.getObject(115,i);
				if (c.Origine.Equals(getLinkName()))
				{
					return c;
				}
			}
			return null;
		}

       
        [DisplayName("Superficie servita"),
		Description("Superficie servita [mq]"),
		Category("D) Calcolo"),
		Position(0,1,0),
		TypeConverter(typeof(edsLibraryDoubleConverter))]

		public double SupServita
		{
			// Computed on each read from the external areas and has no setter, so it cannot be
			// edited.
			get
			{
				return getSupServita();
			}
		}
		[SdM(uSdM.m,uSdM.ft),
		 Description("Salto"),
		 Category("D) Calcolo"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Salto
		{
			get
			{
				return getVarD("Salto");
			}
			set
			{
				setVar("Salto",value);
			}
		}
		[DisplayName("Tipo di recapito"),
		 Description("Tipo di recapito"),
		 Category("S.1) Dati Simulazione"),
		 TypeConverter(typeof(objStringConverter)),
		 Refresh(true,false,false)]
		public string TipoRecapito
		{
			get
			{
				// The first entry of _ListofTipoRecapito, "Libero", is passed to getCheckString as
				// the default.
				return getCheckString("TipoRecapito",_ListofTipoRecapito[0]);
			}
			set
			{
				setVar("TipoRecapito",value);
				// The change handler runs after the value is stored.
				OnChangeTipoRecapito();
			}
		}
		[DisplayName("Livello recapito"),
		 Description("Livello del recapito"),
		 Category("S.1) Dati Simulazione")]
		public double fixed_stage
		{
			get
			{
				return getVarD("fixed_stage");
			}
			set
			{
				setVar("fixed_stage",value);
			}
		}
		[SdM(uSdM.m,uSdM.ft),
		 DisplayName("Profondità"),
		 Description("Tirante idrico nel pozzetto"),
		 Category("S.2) Risultati Simulazione"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double depth
		{
			get
			{
				return getVarD("depth");
			}
		}
		[SdM(uSdM.m,uSdM.ft),
		 DisplayName("Head"),
		 Description("Tirante idrico nel pozzetto"),
		 Category("S.2) Risultati Simulazione"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double head
		{
			get
			{
				return getVarD("head");
			}
		}
		[SdM(uSdM.mc,uSdM.mc),
		 DisplayName("Volume"),
		 Description("Volume idrico nel pozzetto"),
		 Category("S.2) Risultati Simulazione"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double volume
		{
			get
			{
				return getVarD("volume");
			}
		}
		[SdM(uSdM.litri_sec,uSdM.litri_sec),
		 DisplayName("LatFlow"),
		 Description("Portata laterale nel pozzetto"),
		 Category("S.2) Risultati Simulazione"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double latflow
		{
			get
			{
				return getVarD("latflow");
			}
		}
		[SdM(uSdM.litri_sec,uSdM.litri_sec),
		 DisplayName("InFlow"),
		 Description("Portata nel pozzetto"),
		 Category("S.2) Risultati Simulazione"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double inflow
		{
			get
			{
				return getVarD("inflow");
			}
		}
		[SdM(uSdM.litri_sec,uSdM.litri_sec),
		 DisplayName("overflow"),
		 Description("Overflow nel pozzetto"),
		 Category("S.2) Risultati Simulazione"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double overflow
		{
			get
			{
				return getVarD("overflow");
			}
		}
		[SdM(uSdM.m,uSdM.ft),
		 Description("Media della profondità nel pozzetto"),
		 Category("S.3) Bilancio Simulazione"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double depth_avg
		{
			get
			{
				return getVarD("depth_avg");
			}
		}
		[SdM(uSdM.m,uSdM.ft),
		 Description("Max della profondità nel pozzetto"),
		 Category("S.3) Bilancio Simulazione"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double depth_max
		{
			get
			{
				return getVarD("depth_max");
			}
		}
		[SdM(uSdM.mc_sec,uSdM.mc_sec),
		 Description("Max portata laterale nel pozzetto"),
		 Category("S.3) Bilancio Simulazione"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double latflow_max
		{
			get
			{
				return getVarD("latflow_max");
			}
		}
		[SdM(uSdM.mc_sec,uSdM.mc_sec),
		 Description("Max portata nel pozzetto"),
		 Category("S.3) Bilancio Simulazione"),
		 TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double inflow_max
		{
			get
			{
				return getVarD("inflow_max");
			}
		}
		/// <summary>
		/// Shared with objStringConverter, which offers these three values in the property grid.
		/// </summary>
		public static string[] _ListofTipoRecapito={"Libero","Normale","Fisso"};
		/// <summary>
		/// Turns TipoRecapito into a closed drop-down. Exclusive values mean typed text outside the
		/// list is not offered as a choice.
		/// </summary>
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

			public override TypeConverter.StandardValuesCollection
				GetStandardValues(ITypeDescriptorContext context)
			{
				// Only TipoRecapito gets a list; for any other property the converter returns
				// null.
				if (context.PropertyDescriptor.Name.Equals("TipoRecapito"))
				{
					return new TypeConverter.
						StandardValuesCollection(_ListofTipoRecapito);
				}
				return null;
			}
		}
	}
}
