using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
	/// <summary>
	/// csiCampoSolaio Tipo di dato per CampoSolaio
	/// </summary>
	public class csiCampoSolaio : csiBuildingElement
	{
		public const string catCarichi = "D) Carichi distribuiti al mq";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="component">istanza del componente</param>
		public csiCampoSolaio(csiComponent component) : base(component)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="component">istanza del componente</param>
		/// <param name="index">indice o ID dell'oggetto</param>
		public csiCampoSolaio(csiComponent component,int index) : base(component,index)
		{
			init();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="component">istanza del componente</param>
		/// <param name="index">indice o ID dell'oggetto</param>
		/// <param name="bInit">se true inizializza le proprietà dell'oggetto</param>
		public csiCampoSolaio(csiComponent component,int index,bool bInit) : base(component,index)
		{
			if (bInit) init();
		}

		/// <summary>
		/// pone in default le proprietà di Campo Solaio
		/// </summary>
		public override void setDefault()
		{
	  		base.setDefault();

			// The fields are copied from an existing field of the same type. Nome and Stile are
			// set afterwards so the copied values are replaced.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(),"");
			Stile="CampoSolaio";
		}

		/// <summary>
		/// inizializza le proprietà di Campo Solaio
		/// </summary>
		public override void init()
		{
	   		base.init();
			coords = loadCoords(0);
			// The link is created automatically only for the "edimur" extension, and only when
			// none is stored yet.
			if (getExt()=="edimur") if (Link=="") setLink();
		}

		/// <summary>
		///  nome dell'oggetto
		/// </summary>
		public override string objectName()
		{
			return "CampoSolaio";
		}

		/// <summary>
		///  nome del gruppo di oggetti
		/// </summary>
		public override string objectListName()
		{
			return "CampiSolaio";
		}
		/// <summary>
		/// nome dell'oggetto
		/// </summary>
		public override string getName()
		{
			return Nome;
		}
		/// <summary>
		/// tipo di dato
		/// </summary>
		public override int csiType()
		{
			return 404;
		}

		/// <summary>
		/// tipo di dato del genitore
		/// </summary>
		public override int csiParent()
		{
			return 400;
		}

		/// <summary>
		/// proprietà di relazione con il genitore
		/// </summary>
		public override string[] csiParentRelation()
		{
			return new string[] {"Piano","Nome"};
		}

		/// <summary>
		/// indice dell'icona
		/// </summary>
		public override int getIcon(int mode)
		{
			return 540;
		}
		/// <summary>
		/// stringa di descrizione della variante grafica corrente
		/// </summary>
		/// <param name="drawmode">modo di rappresentazione.</param>
		public override string getTooltip(csiDrawMode drawmode)
		{
			return objectName()+" "+Nome+"("+getRotZ().ToString("0.##")+"°)";
		}
		/// <summary>
		/// Riferimento locale di piano della traccia
		/// </summary>
		public override csiRifInfo getRif()
		{
			csiPiano pPiano = (csiPiano)getObjPiano();
		  	// The floor's child reference is used, so the cast above requires a csiPiano.
		  	return pPiano.getChildRif();
		}

		/// <summary>
		/// copia i valori da altro oggetto
		/// </summary>
		/// <param name="csiObj">oggetto da copiare</param>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws if the source is not a csiCampoSolaio.
			csiCampoSolaio csiO = (csiCampoSolaio)csiObj;
			InclX = csiO.InclX;
			InclY = csiO.InclY;
			G1 = csiO.G1;
			G2 = csiO.G2;
			Qk = csiO.Qk;
			TipoQk = csiO.TipoQk;
			Qneve = csiO.Qneve;
			Qvento = csiO.Qvento;
			E = csiO.E;
		}
		/// <summary>
		/// verifica se valorizzato variabile TavolaInclusa
		/// </summary>
		public override bool includiInTavola()
		{
			return true;
		}
		/// <summary>
		/// Verifica l'appartenenza alla sezione
		/// </summary>
		public override bool checkSection(csiSection section)
		{
			double	angolo = Math.Abs(getRotZ()-section.rotZ);
			bool	bDentro = Math.Cos(angolo)-1.0<0.001;
			return bDentro;

		}
		/// <summary>
		/// Proprietà da escludere da visualizzazione
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> l = new List<string>(base.getHideProperties());
			l.AddRange(new string[] {"Stile","X","Y","Z","XLog","YLog","ZLog","InclX","InclY"});
			l.Add("Piano");
			// Under "edimur" Stile and Piano stay visible, while the other geometric fields remain
			// hidden.
			if (getExt().Equals("edimur"))
			{
				l.Remove("Stile");
				l.Remove("Piano");
			}
			return l.ToArray();
		}

		/// <summary>
		/// Definisce il tipo di geometria
		/// </summary>
		/// <param name="viewtype">pianta</param>
		public override string getGeometryType(string viewtype)
		{
			if (viewtype.Equals("pianta")) return "areale";
			return "";
		}

		/// <summary>
		///  Elenco comandi
		/// </summary>
		public override Dictionary<string,csiActionCommand> getCommands()
		{
			Dictionary<string,csiActionCommand>	Commands = base.getCommands();
			if (object.Equals(Commands,null)) Commands = new Dictionary<string, csiActionCommand>();

			csiActionCommand cmd = null;
			Commands.Remove("Disegna");
			Commands.Remove("Localizza");
			Commands.Remove("Tipologia");
			cmd = new csiActionCommand(component,this);
			cmd.cmd = 30;
			cmd.bDataEditView = true;
			cmd.bDataListView = true;
			cmd.bCADView=true;
			cmd.icon = 1057;
			cmd.ot_type = 208;  //_OT_TIPOLOGIA
			// This requires a typology. The command opens the typology parameters by its ID.
			cmd.objID=getTipologia().ID;
			cmd.title = "Parametri tipologia";
			Commands.Add(cmd.title,cmd);

			cmd = new csiActionCommand(component,this);
			cmd.bSend2obj=true;
			// The number follows the commands already in the dictionary. ExecuteAction later
			// resolves the action back to its title through getCommandKey.
			cmd.cmd = Commands.Count+1;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.bMultipleAction = true;
			cmd.bDataListView=true;
			cmd.title = "Calcola peso proprio";
			cmd.icon=118;
			Commands.Add(cmd.title,cmd);
			return Commands;
		}

		/// <summary>
		/// ExecuteAction - Esegue un'azione da parte dell'utente
		/// </summary>
		/// <param name="sender">istanza della vista grafica che ha lanciato il comando</param>
		/// <param name="action">codice dell'azione eseguita</param>
		/// <param name="param1">primo parametro di azione</param>
		/// <param name="param2">secondo parametro di azione</param>
		public override bool ExecuteAction(object sender,int action, int param1, int param2,string param3)
		{
			double	X=0.0;
			double	Y=0.0;
			string[]	tok=null;

			string	act = component.getCommandKey(getCommands(),action);

			if (act.Equals("Genera armature"))
			{
				generaArmature();
				return true;
			}
			else if (act.Equals("Elimina pannelli"))
			{
				eliminaElementiGenerati(null);
				return true;
			}
			else if (act.Equals("Inserisci blocco quota"))
			{
				IEdsCADView cadView = (IEdsCADView)sender;
				tok = param3.Split(new char[] {';'});
				if (tok.Length>0) X = Convert.ToDouble(tok[0]);
				if (tok.Length>1) Y = Convert.ToDouble(tok[1]);
				return true;
			}
			else if (act.Equals("Cambia orditura"))
			{
				double	rotz=getVarD("rotZ");
				// The angle is kept in the range 0 to 360. For example, 300 becomes 30 instead of
				// 390.
				if (rotz+90<360) setVarD("rotZ",rotz+90); else setVarD("rotZ",rotz+90-360);
				csiDrawMode drawmode = ((IEdsCADView)sender).getCsiDrawMode();
				redraw(drawmode);
				return true;
			}
			else if (act.Contains("peso proprio"))
			{
				G1 = getPesoProprio();
				return true;
			}
			else return base.ExecuteAction(sender,action,param1,param2,param3);
		}

		/// <summary>
		/// ricava la luce libera in direzione dell'orditura di calcolo
		/// </summary>
		/// <param name="u">unità di misura in metri,centimetri,pollici,piedi</param>
		/// <returns>luce</returns>
		public virtual double getLuce(uSdM_L u)
		{
		  	return 0.0;
		  }

		/// <summary>
		/// Effettua il collegamento all'oggetto di collegamento se non presente
		/// </summary>
		public void setLink()
		{
			string	link="";
			point3D[] p = loadCoords(0);
			if (object.Equals(p,null)) return;
			// At least three vertices are needed to outline an area.
			if (p.Length<3) return;
			foreach (point3D v in p)
			{
				// Each vertex looks for the nearest element of type 3234 within 0.1. Vertices with
				// no match are skipped.
				csiObject objEl = component.getNearestElemento(3234,v,0.1);	//Plinto
				if (!object.Equals(objEl,null))
				{
					// Names are joined with ';', the same separator getNodes splits on.
					if (!link.Equals("")) link +=";";
					link += objEl.getVarS("Nome");
				}
			}
			// When nothing was found, the existing Link is left untouched.
			if (!link.Equals("")) setVar("Link",link);
		}

		public int[] getNodes()
		{
			if (getExt() == "edimur" && this.Link!="")
			{
				List<int> li = new List<int>();
				string[] nd = Link.Split(';');
				if (object.Equals(nd,null)) return null;
				// Fewer than three entries give null, the same minimum setLink uses.
				if (nd.Length<3) return null;
				// Each entry must be an integer that fits in 16 bits. Otherwise Convert.ToInt16
				// throws.
				foreach(string sID in nd) li.Add((int)Convert.ToInt16(sID));
				return li.ToArray();
			}
			else return null;
		}

		/// <summary>
		/// dimensione trasversale di calcolo
		/// </summary>
		public virtual double[] getDimCalcSezione()
		{
		  return null;
		}

		/// <summary>
		/// dimensione trasversale di disegno
		/// </summary>
		public virtual double[] getDimDrawSezione()
		{
		  	return null;
		}

		/// <summary>
		/// Crea gli oggetti dell'analisi dei carichi
		/// </summary>
		/// <param name="tipo">geometrico,statico o tecnico</param>
		public virtual void createAnalisiCarichi(string tipo)
		{}
		/// <summary>
		/// Punto di pickup in planimetria
		/// </summary>
		public virtual point3D getPickPoint()
		{
		  return new point3D(0.0,0.0);
		}

		/// <summary>
		/// Mostra l'input di calcolo del peso proprio
		/// </summary>
		public virtual double getPesoProprio()
		{
			double	peso = 0.0;
		  	return peso;
		}

		/// <summary>
		/// Genera le armature
		/// </summary>
		public virtual void generaArmature()
		{
		}
		/// <summary>
		/// Calcola il valore della funzione
		/// </summary>
		/// <param name="dir">0x 1y 2z</param>
		public double getInclinazione(int dir)
		{
			// Only the first two vertices define the slope.
			point3D[]	pt = loadCoords(0);

			if (dir==0)
			{
				double ax = pt[1].x-pt[0].x;
				// When the two points share the same x or y, there is no run, so the slope is
				// reported as 0.
				if (ax!=0.0)
				{
					// The result is in degrees. A rise of 1 over a run of 1 gives 45.
					double Alfa = Math.Atan2(pt[1].z-pt[0].z,ax)/Math.PI*180.0;
					return Alfa;
				}
				else
					return 0.0;
			}
			else if (dir==1)
			{
				double ay = pt[1].y-pt[0].y;
				if (ay!=0.0)
				{
					double Alfa = Math.Atan2(pt[1].z-pt[0].z,ay)/Math.PI*180.0;
					return Alfa;
				}
				else
					return 0.0;
			}
			else
				return 0.0;
		}
		/// <summary>
		/// Elimina gli oggetti generati dal calcolo dell'analisi dei carichi
		/// </summary>
		public virtual void eliminaElementiGenerati(IEdsCADView cadView)
		{
		  	component.clearData(425,"CampoSolaio",Nome);
		}
		/// <summary>
		/// Ritorna la forma 2d
		/// </summary>
		public override csiShape2D getShape2D(csiDrawMode mode,csiRifInfo rif)
		{
		  	csiShape2D	s2d = csiRappresentazioneArea.getShape2D(this,mode,rif);
		  	point3D[]	svLoc = loadCoords(0);
			point3D[]	ppLoc = new point3D[coords.Length];
			// The points are copied first so the shift below changes the copies and leaves coords
			// as it was.
			for (int i=1;i<=ppLoc.Length;i++) ppLoc[i-1]= new point3D(coords[i-1].x,coords[i-1].y,coords[i-1].z);
			// The points are shifted in reverse order so that ppLoc[0] is moved last. Until then
			// it still holds the original origin that every other point subtracts.
			foreach (point3D v in ppLoc.Reverse())
			{
				v.x = v.x - ppLoc[0].x;
				v.y = v.y - ppLoc[0].y;
			}

			double[]	dim = csiRappresentazioneArea.calcGeometry(ppLoc);

			// The block is added only when calcGeometry returns dimensions. dim[1] and dim[2] give
			// its insertion point.
			if (dim!=null)
				s2d.addAuxiliaryBlock(dim[1],dim[2],component.getBlocksPath()+"solaio.dwg",1.0,1.0,rotZ,"");
			return s2d;
		}
		/// <summary>
		///  Ritorna il blocco opportuno
		/// </summary>
		public virtual void drawSezioneTrasversale(csiDrawMode mode)
		{}
		/// <summary>
		/// prima della creazione della grafica
		/// </summary>
		/// <param name="req">istanza dell'oggetto di gestione richiesta di completamento.<see cref="csiObject.csiNewObjectRequest"/></param>
		public override void onBeforeGraphCreate(csiNewObjectRequest req)
		{}

		/// <summary>
		/// dopo la creazione della grafica
		/// </summary>
		/// <param name="req">istanza dell'oggetto di gestione richiesta di completamento.<see cref="csiObject.csiNewObjectRequest"/></param>
		public override void onAfterGraphCreate(csiNewObjectRequest req)
		{
			if (!Object.Equals(req.ac.csiObj,null))
			{
				IEdsCADView cadView = req.view as IEdsCADView;
				csiPiano pPiano = (csiPiano)cadView.getObjectDraw();
				// The floor name comes from the drawing the object was placed in. The links to
				// nearby elements are built right after.
				if (!Object.Equals(pPiano,null)) Piano = pPiano.Nome;
		  		//Collegamento ai plinti
		  		setLink();
			}
		}
		/// <summary>
		/// Calcola le inclinazioni
		/// </summary>
		/// <param name="elemRotZ">angolo di disegno dell'elemento</param>
		public double[] calcInclinazioni(double elemRotZ)
		{
			// With no slope both factors stay 1.
			double	XInclCos=1.0;
			double	YInclCos=1.0;
			if (InclX!=0)
			{
		 		// Each factor is the absolute cosine of the slope. A slope of 30° gives 0.866.
		 		// Which axis receives it depends on the drawing angle, and only exact multiples of
		 		// 90 count.
		 		if (elemRotZ==0 || Math.Abs(elemRotZ)==180)	XInclCos=Math.Abs(Math.Cos(InclX*Math.PI/180.0));
		 		else if (Math.Abs(elemRotZ)==90 || Math.Abs(elemRotZ)==270)	YInclCos=Math.Abs(Math.Cos(InclX*Math.PI/180.0));
			}
			if (InclY!=0)
			{
		 		if (elemRotZ==0 || Math.Abs(elemRotZ)==180)
				{
					YInclCos=Math.Abs(Math.Cos(InclY*Math.PI/180.0));
				}
		 		else if (Math.Abs(getRotZ())==90 || Math.Abs(getRotZ())==270)
				{
					XInclCos=Math.Abs(Math.Cos(InclY*Math.PI/180.0));
				}
			}
			return new double [] {XInclCos,YInclCos};
		}
		/// <summary>
		/// Valore di calcolo della neve
		/// </summary>
		public double calcNeve()
		{
		  	double	neve = 0.0;
			// When no snow calculation object exists, 0 is returned.
			csiCalcAzioniNeve calc = (csiCalcAzioniNeve)component.getObject(3274,1);
			if (!Object.Equals(calc,null))
			{
				// The calculation form is opened first, and the value is read after the user
				// closes it.
				csiActionCommand.ShowDataEdit(component,this,calc.csiType(),calc.ID,true);
				neve=calc.qs;
			}
		  	return neve;
		}

		/// <summary>
		/// Valore di calcolo del vento
		/// </summary>
		public double calcVento()
		{
		  	double	vento = 0.0;
			csiCalcAzioniVento calc = (csiCalcAzioniVento)component.getObject(3273,1);
			if (!Object.Equals(calc,null))
			{
				csiActionCommand.ShowDataEdit(component,this,calc.csiType(),calc.ID,true);
				// qb is divided by 1000 before it is returned.
				vento=calc.qb/1000.0;
			}
		  	return vento;
		}

		/// <summary>
		/// Valore di calcolo del sisma
		/// </summary>
		public double calcSisma()
		{
		  	double	sisma = 0.0;
			csiCalcAzioniSisma calc = (csiCalcAzioniSisma)component.getObject(3275,1);
			if (!Object.Equals(calc,null))
			{
				csiActionCommand.ShowDataEdit(component,this,calc.csiType(),calc.ID,true);
				sisma = calc.ag;
			}
		  	return sisma;
		}
		/// <summary>
		/// Riferimento locale
		/// </summary>
		public point3D calcRifLoc()
		{
			point3D	rifLoc = new point3D(0.0,0.0);
			coords = loadCoords(0);
		  	if (Object.Equals(coords,null)) return rifLoc;
			rifLoc.x = coords[0].x;
			rifLoc.y = coords[0].y;
			// Only four-vertex fields are adjusted for rotation. Any other count returns the first
			// vertex in absolute coordinates.
			if (coords.Length != 4) return rifLoc;

			// Each multiple of 90 picks the vertex at that corner as the reference, relative to
			// the first control point.
			if (getRotZ()==0.0)
			{
				rifLoc.x = coords[0].x-getX(0);
				rifLoc.y = coords[0].y-getY(0);
			}
			else if (getRotZ()==90.0)
			{
				rifLoc.x = coords[1].x-getX(0);
				rifLoc.y = coords[1].y-getY(0);
			}
			else if (getRotZ()==180.0)
			{
				rifLoc.x = coords[2].x-getX(0);
				rifLoc.y = coords[2].y-getY(0);
			}
			else if (getRotZ()==270.0)
			{
				rifLoc.x = coords[3].x-getX(0);
				rifLoc.y = coords[3].y-getY(0);
			}
			else
			{
				// Other angles from 180 up to 360 keep the first vertex in absolute coordinates.
				if (getRotZ()<90.0)
				{
					rifLoc.x = coords[0].x-getX(0);
					rifLoc.y = coords[0].y-getY(0);
				}
				else if (getRotZ()<180.0)
				{
					rifLoc.x = coords[1].x-getX(0);
					rifLoc.y = coords[1].y-getY(0);
				}
			}
			return rifLoc;
		}
		/// <summary>
		/// Calcola il valore della funzione
		/// </summary>
		/// <param name="sender">istanza della vista grafica che ha lanciato il comando</param>
		/// <param name="varname">nome della variabile</param>
		/// <param name="value">valore della variabile da modificare</param>
		public override double calc(object sender,string varname,double value)
		{
			// Loads that can be computed are recalculated. Any other variable returns the value as
			// typed.
			if (varname.Equals("G1")) return getPesoProprio();
			else if (varname.Equals("G2"))
			{
				string link = getLink()+"|G2";
				csiCaricoElementare.LinkDefault=link;
				// G2 is edited through the list of elementary loads, and the typed value is
				// returned unchanged. The total is recomputed by the G2 getter.
				csiActionCommand.ShowListEditor(component,this,199,"Carichi Permanenti non strutturali",true,"Link='"+link+"'");
				return value;
			}
			else if (varname.Equals("Qneve")) return calcNeve();
			else if (varname.Equals("Qvento")) return calcVento();
			else if (varname.Equals("E")) return calcSisma();
			else
				return value;
		}

		/// <summary>
		/// Altezza
		/// </summary>
		[SdMAttribute(uSdM.cm,uSdM.inch)]
		[Description("Altezza totale del solaio")]
		[Category("C) Geometria")]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double H
		{
		  get
		  {
			// The height is taken from the width of the typology's 2D shape in metres and stored.
			double	dz = getTipologia().Forma2D.getLarghezza(uSdM_L.m);
			return setVarD("H",dz);
		  }
		}
		/// <summary>
		/// Quota
		/// </summary>
		[SdMAttribute(uSdM.cm,uSdM.inch)]
		[Description("Quota calpestio del solaio")]
		[Category("C) Geometria")]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double Qc
		{
		  	get
		  	{
				csiPiano pPiano = (csiPiano)getObjPiano();
				double	quota_pc = 0.0;
				// Without a floor the level is 0.
				if (!object.Equals(pPiano,null)) quota_pc = pPiano.quota_pc+getZ(0);
		  		return setVarD("Qc",quota_pc);
		  	}
		}
		/// <summary>
		/// Inclinazione Intradosso e Estradosso sull'asse X
		/// </summary>
		[SdMAttribute(uSdM.grado_sg,uSdM.grado_sg)]
		[Description("Inclinazione nella direzione X")]
		[Category("C) Geometria")]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double InclX
		{
		  	get {return getVarD("InclX");}
		  	set {setVar("InclX",value);}
		}
		/// <summary>
		/// Inclinazione Intradosso e Estradosso sull'asse Y
		/// </summary>
		[SdMAttribute(uSdM.grado_sg,uSdM.grado_sg)]
		[Description("Inclinazione nella direzione Y")]
		[Category("C) Geometria")]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double InclY
		{
		  	get {return getVarD("InclY");}
		  	set {setVar("InclY",value);}
		}
		/// <summary>
		/// G1 - Peso Solaio
		/// </summary>
		[SdMAttribute(uSdM.kN_mq,uSdM.kN_mq)]
		[Decimal(3)]
		[Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Peso proprio")]
		[Description("Peso proprio solaio\nusare il pulsante (...) per calcolo automatico")]
		[Category("D) Carichi distribuiti al mq")]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double G1
		{
		  	get
		  	{
				double	g = getVarD("G1");
				// A stored value of zero is treated as not set. It is recomputed from
				// getPesoProprio and saved, so an explicit zero does not stay.
				if (g==0.0)
				{
					g = getPesoProprio();
					setVar("G1",g);
				}
				return g;
			}
		  	set {setVar("G1",value);}
		}

		/// <summary>
		/// G2 - Permanenti non strutturalit
		/// </summary>
		[SdMAttribute(uSdM.kN_mq,uSdM.kN_mq)]
		[Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Permanenti non strutturali")]
		[Description("Carichi permanenti non strutturali  (Es: massetto,pavimento,intonaco,tramezzi,etc.)\n\rUsare il pulsante per aggiungere alla lista")]
		[Category("D) Carichi distribuiti al mq")]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double G2
		{
		  	// Each read recomputes G2 from the elementary loads linked as "<link>|G2" and stores
		  	// the result.
		  	get {return setVarD("G2",csiCaricoElementare.calc(component,this.getLink()+"|G2"));}
		  	set {setVar("G2",value);}
		}
		/// <summary>
		/// Tipo carico variabile
		/// </summary>
		[DisplayName("Tipo di carico variabile")]
		[Description("Tipo di carico variabile")]
		[Category("D) Carichi distribuiti al mq")]
		[TypeConverter (typeof (objStringConverter))]
		[Position(0,-1,-1)]
		public string TipoQk
		{
			// When no type is stored, the first entry of the list of variable load types is used.
			get {return getCheckString("TipoQk",csiComponent._ListofQacc[0]);}
			set {
				setVar("TipoQk",value);
		  		// Picking a variable load type also overwrites Qk with the qk of the load
		  		// condition that has the same description. If no condition matches, Qk is left as
		  		// it was.
		  		csiCondizioneCarico oCond = (csiCondizioneCarico)component.getObject(117,"Descrizione",value);
				if (!Object.Equals(oCond,null))	Qk=oCond.qk;
				}
		}
		/// <summary>
		/// Qacc - Carico variabile
		/// </summary>
		[SdMAttribute(uSdM.kN_mq,uSdM.kN_mq)]
		[DisplayName("Carichi variabili")]
		[Description("Carichi variabili")]
		[Category("D) Carichi distribuiti al mq")]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double Qk
		{
		  	get {return getVarD("Qk");}
		  	set {setVar("Qk",value);}
		}
		/// <summary>
		/// Qneve - Carico neve
		/// </summary>
		[SdMAttribute(uSdM.kN_mq,uSdM.kN_mq)]
		[Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Neve")]
		[Description("Eventuale carico dovuto alla neve")]
		[Category("D) Carichi distribuiti al mq")]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double Qneve
		{
		  	get {return getVarD("Qneve");}
		  	set {setVar("Qneve",value);}
		}
		/// <summary>
		/// Qvento - Carico vento
		/// </summary>
		[SdMAttribute(uSdM.kN_mq,uSdM.kN_mq)]
		[Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Vento")]
		[Description("Eventuale carico dovuto al vento")]
		[Category("D) Carichi distribuiti al mq")]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double Qvento
		{
		  	get {return getVarD("Qvento");}
		  	set {setVar("Qvento",value);}
		}
		/// <summary>
		/// E1 
		/// </summary>
		[SdMAttribute(uSdM.kN_mq,uSdM.kN_mq)]
		[Editor(typeof(edsCalcObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Sisma")]
		[Description("Carico sismico in caso di sbalzi")]
		[Category("D) Carichi distribuiti al mq")]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double E
		{
		  	get {return getVarD("E");}
		  	set {setVar("E",value);}
		}
		/// <summary>
		/// Quota
		/// </summary>
		[Browsable(false)]
		public double qc
		{
			get
			{
				csiRifInfo ri = getRif();
				// The level is the z of the floor reference plus the element's own z.
				return (ri.z+getZ(0));
			}
		}
		/// <summary>
		/// classe di tipo StringConverter per variabili stringa di tipo opzione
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
				// Only Piano and TipoQk offer a list of choices. Any other property gets null.
				if (context.PropertyDescriptor.Name.Equals("Piano"))	return new StandardValuesCollection(csiEdificio._ListofPiani);
				else if (context.PropertyDescriptor.Name.Equals("TipoQk"))	return new StandardValuesCollection(csiComponent._ListofQacc);
				else return null;
			}
		}
	}
}
