/*
 * Runs a sewer-network document. It registers and creates the sewer object types, decides which
 * tree nodes and export menus appear from app flags, and turns the stored collettori, pozzetti and
 * rain data into external calculation models. Hydraulic design runs through calculate, which feeds
 * every collettore into an FgnNet solver, then writes each tratto's results back onto the
 * collettore at the same 1-based position and checks velocity and filling limits. The SWMM path
 * builds an in-memory model in a fixed sequence, writes an .inp file, runs swmm5.exe and reloads
 * its output as a simulation; fill does the reverse from an .inp file. Design helpers place
 * pozzetti, set slopes and align inverts from each capofogna to the single recapito, while private
 * fields hold snapshots shared by the SWMM and flow-network exporters.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;

namespace selbeZa
{
	public class csiFgnNet : csiComponent
	{
		/// <summary>
		/// Cached territory record. checkModel, checkProgetto, makeNet, importStandardFiles, fill,
		/// makeModelSWMM, makePoints and ExportToDefNet assign it. The ground elevations read
		/// through it drive every invert, offset and depth computed in this class.
		/// </summary>
		private csiTerritorio territorio;
		/// <summary>
		/// Cached main sewer record, filled by checkModel, checkProgetto and importStandardFiles.
		/// checkModel loads it only while it is still null.
		/// </summary>
		private csiFognatura fognatura;
		/// <summary>
		/// Action code that ExecuteAction routes to check(). A C# switch rejects duplicate case
		/// labels, so this value has to differ from csiType.FOGNATURA, which the same switch also
		/// tests.
		/// </summary>
		private const int ACT_CHECKRETE = 2001;
		/// <summary>
		/// Project record loaded by checkProgetto. If it is null, checkProgetto returns false and
		/// the design helpers stop with an error.
		/// </summary>
		private csiProgettoReteFognatura progetto;
		/// <summary>
		/// SWMM model built by makeModelSWMM and filled in place by each make*SWMM helper and by
		/// makeModelRainGageSWMM. simulate later calls loadOutput on this same instance, so the
		/// model must be built before the output is read.
		/// </summary>
		private SWMM swmm;
		/// <summary>
		/// Export options handed to makeModelSWMM; they may be null. The keys read are DurataSym,
		/// tp, dp and formap.
		/// </summary>
		private Dictionary<string, string> SWMMoptions;
		/// <summary>
		/// Rain stations. This field is assigned only in ExportToDefNet. makeModelSubcatchmentSWMM
		/// reads it to choose between one gauge per station and the single LeggePioggia gauge.
		/// </summary>
		private csiObject[] stazioni;
		/// <summary>
		/// Snapshots of aree colanti, collettori and pozzetti, taken by makeModelSWMM
		/// (ExportToDefNet also takes the last two). The helpers all walk these same arrays instead
		/// of querying again.
		/// </summary>
		private csiObject[] areeColanti;
		private csiObject[] collettori;
		private csiObject[] pozzetti;
		/// <summary>
		/// Rain-law record that makeModelRainGageSWMM loads when it builds the LeggePioggia gauge.
		/// </summary>
		private csiLeggePioggia lp;
    private csiFognatura rete;
    /// <summary>
    /// Calculation options loaded by makeModelSWMM and ExportToDefNet; makeRDTratti reads Formula
    /// and Precisione from it. makeNet and calculate declare locals with the same name and do not
    /// touch this field.
    /// </summary>
    private csiCalcoloReteFognatura calcOptions;
    /// <summary>
    /// Name of the gauge assigned to subcatchments. It is set only in the branch without stations,
    /// and as a field it keeps its value from one export to the next.
    /// </summary>
    private string curRainGage="";

		/// <summary>
		/// Passes the path and an empty second argument to the base component.
		/// </summary>
		public csiFgnNet(string path):base(path,"")
		{
		}

		public override int getRootImage() {return 177;}

		public override string getVersion()
		{
			return "1.0.1";
		}

		public override string getInfo()
		{
			return "Fognatura";
		}

		public override int getCodeApp()
		{
			return 2;
		}

		public override string getDriverName()
		{
			return "FgnNet";
		}

		/// <summary>
		/// Keys are the template names offered for a new project; values are their descriptions.
		/// </summary>
		public override Dictionary<string, string> getProjectTemplate()
		{
			return new Dictionary<string, string>(){
			{"Schematico","Rete schematica con inserimento manuale di lunghezze e pendenze dei collettori. Senza riferimenti a cartografia e senza gestione della altimetria"},
			{"Geometrico","Rete schematica con inserimento manuale di lunghezze e pendenze dei collettori. Senza riferimenti a cartografia e senza gestione della altimetria"},
				{"Geometrico con cartografia","Rete schematica con inserimento manuale di lunghezze e pendenze dei collettori. Senza riferimenti a cartografia e senza gestione della altimetria"},
					{"Geometrico con cartografia ed altimetria","Rete schematica con inserimento manuale di lunghezze e pendenze dei collettori. Senza riferimenti a cartografia e senza gestione della altimetria"},
						{"Geometrico a partire da mappa","Rete schematica con inserimento manuale di lunghezze e pendenze dei collettori. Senza riferimenti a cartografia e senza gestione della altimetria"},
			};
		}

		/// <summary>
		/// Opens the territory wizard first and then the sewer wizard, each only when its record
		/// exists.
		/// </summary>
		public override void startWorkflow()
		{
			csiObject territorio=getTerritorio();
			csiObject fgn=getObject(csiType.FOGNATURA,1);
			if(territorio!=null) csiActionCommand.ShowWizard(this,this,territorio.csiType(),territorio.ID);
			if(fgn!=null) csiActionCommand.ShowWizard(this,this,fgn.csiType(),fgn.ID);
		}

		public override void onLoad(bool bNew)
		{
			base.onLoad(bNew);
			// Each of these five types is kept as a single record. Most reads in this class fetch
			// them at index 1.
			checkSingleObj(csiType.FOGNATURA);
			checkSingleObj(csiType.GENERAFOGNATURA);
			checkSingleObj(csiType.LEGGEPIOGGIA);
			checkSingleObj(csiType.CALCOLORETEFOGNATURA);
			checkSingleObj(csiType.PROGFOGNATURA);
			// Fields are written onto the existing COLLETTORESCARICO record before
			// setDefaultObject registers it as the default: type collettore.default, slope 0.5,
			// Phi 1, Wp 30 and tr 5.
			csiCollettoreScarico collettoreDefault=(csiCollettoreScarico)getObject(csiType.COLLETTORESCARICO);
			if(collettoreDefault!=null)
			{
				collettoreDefault.Tipologia="collettore.default";
				collettoreDefault.pendenza=0.5;
				collettoreDefault.Phi=1;
				collettoreDefault.Wp=30;
				collettoreDefault.tr=5;
				setDefaultObject(collettoreDefault);
			}
			setCurrentObject(5000,1);
			// Cleared last, so the defaults written during loading do not leave the document
			// marked as modified.
			setModified(false);

		}


		public override csiObject getMainObject()
		{
			return getObject(csiType.FOGNATURA,1);
		}

		public csiFognatura getFognatura()
		{
			return (csiFognatura)getObject(csiType.FOGNATURA,1);
		}

		public csiCalcoloReteFognatura getCalcoloReteFognatura()
		{
			return (csiCalcoloReteFognatura)getObject(csiType.CALCOLORETEFOGNATURA,1);
		}

		public string getNomeFognatura()
		{
			// Casts the main object directly, so the FOGNATURA record has to exist.
			return ((csiFognatura)(getMainObject())).Nome;
		}


		/// <summary>
		/// Shares the collettore, pozzetto and topographic-point types with other components.
		/// </summary>
		public override void copyTipologieCondivise()
		{
			copyTipologieCondivise(csiType.COLLETTORESCARICO);
			copyTipologieCondivise(csiType.POZZETTOFOGNA);
			copyTipologieCondivise(csiType.PUNTOTOPOGRAFICO);
		}

		public override double[] calcStatisticheRete(bool bEsploraDati)
		{
			// Slots: 0 total length, 1 total Ac, 2 and 3 slope extremes, 4 pozzetti, 5 pozzetti
			// with a drop, 6 collettori, 7 pumps, 8 scaricatori, 9 Phi weighted by Ac, 10 summed
			// drops, 11 utenze, 12 sum of Lunghezza*h/100, 13 largest Qo, 14 topographic points,
			// 15 aree colanti, 16 aree consumo, 17 named profiles.
			double[] stat=new double[18];
			csiObject[]objs=null;
			// Without data exploration, every record of each type is counted. With it, only the
			// PRODUCT entries of the explored selection are counted, each resolved back to its
			// collettore or pozzetto through its link.
			if(!bEsploraDati)
			{
				objs=getObjects(csiType.COLLETTORESCARICO);
				if(objs!=null)
				{
					foreach(csiCollettoreScarico c in objs)
					{
						stat[6]++;
						stat[0]+=c.Lunghezza;
						stat[1]+=c.Ac;
						stat[9]+=c.Ac*c.Phi;
						stat[11]+=c.Utenze;
						// If reading h fails for one collettore, only its share of slot 12 is
						// lost; the loop goes on.
						try
						{
							stat[12]+=c.Lunghezza*c.h/100;
						}
						catch
						{

						}
						if(c.pendenza<stat[2]) stat[2]=c.pendenza;
						if(c.pendenza>stat[3]) stat[3]=c.pendenza;
						if(c.Qo>stat[13]) stat[13]=c.Qo;
					}
				}
				objs=getObjects(csiType.POZZETTOFOGNA);
				if(objs!=null)
				{
					foreach(csiPozzettoFogna c in objs)
					{
						stat[4]++;
						// Every pozzetto counts in slot 4. Only those with a non-zero Salto also
						// count in slot 5 and add their drop to slot 10.
						if(c.Salto!=0)
						{
							stat[5]++;
							stat[10]+=c.Salto;
						}
					}
				}
				stat[7]=getDataCount(csiType.POMPA);
				stat[8]=getDataCount(csiType.SCARICATORE);
				stat[14]=getDataCount(csiType.PUNTOTOPOGRAFICO);
				stat[15]=getDataCount(csiType.AREACOLANTE);
				stat[16]=getDataCount(csiType.AREACONSUMO);
				objs=getObjects(csiType.PROFILOTERRENO);
				if(objs!=null)
				{
					foreach(csiObject p in objs)
					{
						// Profiles whose name starts with an underscore are left out of slot 17.
						if(p.getVarS("Nome")[0]!='_') stat[17]++;
					}
				}
			}
			else
			{
				objs=getObjects(csiType.PRODUCT,"TipoElemento","CollettoreScarico");
				if(objs!=null)
				{
					// Slot 6 takes the number of product entries. The sums below include only
					// entries whose link resolves.
					stat[6]=objs.Length;
					foreach(csiProduct p in objs)
					{
						csiCollettoreScarico c=(csiCollettoreScarico)csiObjectLink.getCsiObject(this,p.Link);
						if(c!=null)
						{
							stat[0]+=c.Lunghezza;
							stat[1]+=c.Ac;
							stat[9]+=c.Ac*c.Phi;
							stat[11]+=c.Utenze;
							try
							{
								stat[12]+=c.Lunghezza*c.h/100;
							}
							catch
							{

							}
							if(c.pendenza<stat[2]) stat[2]=c.pendenza;
							if(c.pendenza>stat[3]) stat[3]=c.pendenza;
							if(c.Qo>stat[13]) stat[13]=c.Qo;
						}
					}
				}

				objs=getObjects(csiType.PRODUCT,"TipoElemento","PozzettoFogna");
				if(objs!=null)
				{
					foreach(csiProduct p in objs)
					{
						csiPozzettoFogna c=(csiPozzettoFogna)csiObjectLink.getCsiObject(this,p.Link);
						if(c!=null)
						{
							stat[4]++;
							if(c.Salto!=0)
							{
								stat[5]++;
								stat[10]+=c.Salto;
							}
						}
					}
				}

				objs=getObjects(csiType.PRODUCT,"TipoElemento","Pompa");
				if(objs!=null) stat[7]=objs.Length;

				objs=getObjects(csiType.PRODUCT,"TipoElemento","Scaricatore");
				if(objs!=null) stat[8]=objs.Length;

				objs=getObjects(csiType.PRODUCT,"TipoElemento","PuntoTopografico");
				if(objs!=null) stat[14]=objs.Length;

				objs=getObjects(csiType.PRODUCT,"TipoElemento","AreaColante");
				if(objs!=null) stat[15]=objs.Length;

				objs=getObjects(csiType.PRODUCT,"TipoElemento","AreaConsumo");
				if(objs!=null) stat[16]=objs.Length;
			}
			// Turns the Ac-weighted sum into an average. Ac 100 with Phi 0.8 plus Ac 300 with Phi
			// 0.4 gives (80+120)/400 = 0.5. With no area, slot 9 stays at the raw sum, which is
			// then 0.
			if(stat[1]>0) stat[9]/=stat[1];
			return stat;
		}



		public override int getSimulationType()
		{
			return 184;
		}

		public override csiSimulazione getSimulObject()
		{
			return null;
		}


		public override bool canAddNode(csiDataNode node)
		{

      // When isSS() is true, profile, section and earthworks nodes need the Profili fognatura flag
      // and report nodes need the Fogne flag. A node that passes these tests falls through to the
      // base decision.
      if (csiTaskManager.isSS())
      {
        bool check_flag_fognature = csiActionCommand.CheckFlag(this, this, "Fogne", false);
        bool check_flag_profili = csiActionCommand.CheckFlag(this, this, "Profili fognatura", false);
        if (node.ot_type == csiType.PROFILOTERRENO ||
          node.ot_type == csiType.PUNTOPROFILOTERRENO ||
          node.ot_type == csiType.TRATTOPROFILO ||
          node.ot_type == csiType.SEZIONEPROFILO)
        {
          if (!check_flag_profili) return false;
        }
        if (node.caption.Contains("Movimenti di terra"))
        {
          if (!check_flag_profili) return false;
        }
        if (node.caption.Contains("Relazione"))
        {
          if (!check_flag_fognature) return false;
        }

        // When only profiles are enabled, the usage-guide node is pointed to the profile guide
        // page instead.
        if (node.caption.Equals("Guida all'uso"))
        {
          if ((check_flag_profili && !check_flag_fognature))
            node.filename = "indexProfiliFognatura";
        }
      }
			else if(csiTaskManager.isEI())
			{
        // When isEI() is true, each node family is checked against its app flag. Returning false
        // hides the node; otherwise the base rule decides. A DTM node also needs the model
        // extension string to contain dtm.
        string ShardedFilename=getModelExt();
				bool bFgnFullOption= csiActionCommand.CheckFlag(this,this,"FGN.7",false);

				// Aree colanti, aree consumo and partitori appear only with the FGN.7 option.
				if(node.ot_type==csiType.AREACOLANTE||
					node.ot_type==csiType.AREACONSUMO||
					node.ot_type==csiType.PARTITORE)
				{
					if(!bFgnFullOption)
						return false;
				}
        if (node.ot_type == csiType.STAZIONEPIOGGIA)
        {
          if (!app.getFlag("FGN.15")) return false;
        }
        if (node.ot_type == csiType.DTM)
        {
          if (!ShardedFilename.Contains("dtm")) return false;
        }
        if (node.ot_type == csiType.PROFILOTERRENO ||
          node.ot_type == csiType.PUNTOPROFILOTERRENO ||
          node.ot_type == csiType.TRATTOPROFILO ||
          node.ot_type == csiType.SEZIONEPROFILO)
        {
          if (!app.getFlag("FGN.6")) return false;
        }

        if (node.ot_type == csiType.VERIFICASTATICATUBO)
        {
          if (!csiActionCommand.CheckFlag(this,this,"statica",false)) return false;
        }

        if (node.ot_type == csiType.PROFILOTERRENO  && node.caption.Contains("terreno"))
        {
          if (!app.getFlag("FGN.5")) return false;
        }
				if(node.caption.Contains("Movimenti di terra"))
				{
					if(!app.getFlag("FGN.6")) return false;
				}
				if(node.caption.Equals("Relazione"))
				{
          if (!app.getFlag("FGN.2")) return false;
				}
				if(node.caption.Equals("Relazione legge di pioggia"))
				{
					if(!app.getFlag("FGN.15")) return false;
				}
				if(node.caption.Equals("Tavole grafiche"))
				{
					if(!app.getFlag("FGN.8")) return false;
				}
				// The Sottoreti node skips the base check entirely. It appears only when the main
				// sewer exists and has sottoreti set.
				if(node.caption.Equals("Sottoreti"))
				{
					csiFognatura fgn=(csiFognatura) getMainObject();
					return (fgn!=null) && fgn.sottoreti;
				}
        
      }

			return base.canAddNode (node);
		}

		public override void ExecuteAction(object sender, int action, int param1, int param2, string param3) 
		{
			csiActionCommand at=new csiActionCommand(this,sender);
			switch(action)
			{
        case ACT_CHECKRETE:
					check();
					break;
				// The FOGNATURA action is consumed here and does nothing, so it never reaches the
				// base handler.
				case csiType.FOGNATURA:
					break;
				default:
					base.ExecuteAction(sender,action,param1,param2,param3);
					break;
			}
		}

		public csiPozzettoFogna addPozzetto(string Nome, double x, double y)
		{
			// The row is created and defaults applied before name and position are written, so the
			// caller's values override the defaults before the object is added.
			csiPozzettoFogna pozzetto=new csiPozzettoFogna(this);
			pozzetto.createDataRow();
			pozzetto.setDefault();
			pozzetto.Nome=Nome;
			pozzetto.X=x;
			pozzetto.Y=y;
			addNewObject(pozzetto);
			return pozzetto;
		}

		public csiCollettoreScarico addCollettore(string Nome, string Tipologia, point3D[] coords)
		{
			csiCollettoreScarico collettore=new csiCollettoreScarico(this);
			collettore.createDataRow();
			collettore.setDefault();
			collettore.Nome=Nome;
			collettore.Tipologia=getTipologia(Tipologia,true).Nome;
			// Plan coordinates are multiplied by 100 and elevation is kept, so (12.5, 3.0, 1.2) is
			// stored as (1250, 300, 1.2). The polyline is saved before addNewObject.
			collettore.coords=new point3D[coords.Length];
			for (int i=1; i<=coords.Length; i++) 
			{
				collettore.coords[i-1]=new point3D(coords[i-1].x*100,coords[i-1].y*100,coords[i-1].z);	
			}
			collettore.saveCoords(0, collettore.coords);
			addNewObject(collettore);
			return collettore;
		}


		public csiTipologia creaTipologiaTubazione(string Nome,string Marca,string Modello,string Descrizione,
			string Forma,double D,double B,double H,double spessore,string materiale,string parametri,string color)
		{
			csiTipologia tipologia=new csiTipologia(this);
			tipologia.createDataRow();
			tipologia.setDefault();
			tipologia.Nome=Nome;
			tipologia.Marca=Marca;
			tipologia.Modello=Modello;
			tipologia.Descrizione=Descrizione;
			// Forma is written through setVar and the rest through properties. Unit ml, cost 0 and
			// category Materiali.tubazioni are fixed, whatever the caller passes.
			tipologia.setVar("Forma", Forma);
			tipologia.Udm="ml";
			tipologia.Costo=0;
			tipologia.Parametri=parametri;
			csiColor c=new csiColor();
			c.setByName(color);
			tipologia.Categoria="Materiali.tubazioni";
			addNewObject(tipologia);
			return tipologia;
		}

		public override string[] getList(int ot_type, string topic, csiObject objRequest)
		{
			List<string> list=new List<string>();
			// The placeholder entry always comes first. makeModelSubcatchmentSWMM treats a
			// Recapito equal to it, or empty, as unassigned.
			list.Add("(non assegnato)");
			// For aree colanti the receivers are collettori, plus pozzetti and the other aree
			// colanti in the simulation environment, plus alvei prefixed with Alveo. The
			// requesting area is excluded by name, so it never appears as its own receiver.
			if(topic.Equals("recapiti")&& ot_type==csiType.AREACOLANTE)
			{
				csiObject[] co=getObjects(csiType.COLLETTORESCARICO);
				if(co!=null)
				{
					foreach(csiObject c in co)
					{
						list.Add(c.getLinkName());
					}
				}
				if(bAmbienteSimulazione)
				{
					co=getObjects(csiType.POZZETTOFOGNA);
					if(co!=null)
					{
						foreach(csiObject c in co)
						{
							list.Add(c.getLinkName());
						}
					}
					co=getObjects(csiType.AREACOLANTE);
					if(co!=null)
					{
						foreach(csiObject c in co)
						{
							if(!c.getName().Equals(objRequest.getName())) 
								list.Add(c.getLinkName());
						}
					}
				}
				co=getObjects(csiType.ALVEOLO);
				if(co!=null)
				{
					foreach(csiObject c in co)
					{
						list.Add("Alveo."+c.getVarS("Nome"));
					}
				}
			}
			else if(topic.Equals("recapiti")&& ot_type==csiType.AREACONSUMO)
			{
          // For aree consumo only collettori are offered, each built as CollettoreScarico. plus
          // its name instead of through getLinkName.
          csiObject[] co = getObjects(csiType.COLLETTORESCARICO);
          if (co != null)
          {
            foreach (csiObject c in co)
            {
              list.Add("CollettoreScarico." + c.getVarS("Nome"));
            }
          }
			}
			return list.ToArray();
		}


		public void checkModel()
		{
			// Fills the two cached fields lazily and leaves them untouched once they are set.
			if(fognatura==null) fognatura=(csiFognatura)getObject(csiType.FOGNATURA,1);
			if(territorio==null) territorio=(csiTerritorio)getObject(csiType.TERRITORIO,1);
		}


		public override void OnMoveTerritorio(point3D pto)
		{
			// Moves the base point of every pozzetto and collettore to the new territory origin.
			// Other element types are not shifted here.
			csiObject[] pozz=getObjects(csiType.POZZETTOFOGNA);
			if(pozz!=null)
			{
				foreach(csiObject p in pozz) 
					((csiProduct)p).changePuntoBase(pto);
			}
			pozz=getObjects(csiType.COLLETTORESCARICO);
			if(pozz!=null)
			{
				foreach(csiObject p in pozz) 
					((csiProduct)p).changePuntoBase(pto);
			}
		}

		public List<csiCollettoreScarico> getCollettoriConfluenti(csiCollettoreScarico collettore)
		{
			// Reloads coordinates on the given collettore and on every candidate as a side effect.
			// A candidate counts as confluent when its end vertex lies on this collettore's first
			// vertex. The collettore itself is skipped by comparing names.
			collettore.coords=collettore.loadCoords(0);
			csiObject[] co=getObjects(csiType.COLLETTORESCARICO);

			List<csiCollettoreScarico> list=new List<csiCollettoreScarico>();
			if(collettore.coords==null)
			{
				return list;
			}
				// Walks the records by 1-based index up to the length of the array fetched above,
				// reading each one through getObject.
				for(int j=1; j<=co.Length; j++) 
				{
					csiCollettoreScarico c=(csiCollettoreScarico)getObject(csiType.COLLETTORESCARICO,j);
					if(!c.Nome.Equals(collettore.Nome)) 
					{
						c.coords=c.loadCoords(0);
						if(c.coords!=null && csiRappresentazioneMultiLinea.isEndVertex(c,collettore.coords[0].x,collettore.coords[0].y))
						{
							list.Add(c);
						}
					}
				}
			return list;
		}

		public List<csiCollettoreScarico> getCollettoriDivergenti(csiCollettoreScarico collettore)
		{
			collettore.coords=collettore.loadCoords(0);
			csiObject[] co=getObjects(csiType.COLLETTORESCARICO);
			List<csiCollettoreScarico> list=new List<csiCollettoreScarico>();
			if(collettore.coords==null)
			{
				return list;
			}
			for(int j=1; j<=co.Length; j++) 
			{
				csiCollettoreScarico c=(csiCollettoreScarico)getObject(csiType.COLLETTORESCARICO,j);
				if(!c.Nome.Equals(collettore.Nome)) 
				{
					c.coords=c.loadCoords(0);
					// Divergent means another collettore starts at this one's first vertex, so
					// both leave from the same upstream point.
					if(c.coords!=null && csiRappresentazioneMultiLinea.isStartVertex(c,collettore.coords[0].x,collettore.coords[0].y))
					{
						list.Add(c);
					}
				}
			}
			return list;
		}

		public void makeNodes()
		{
			csiObject[] co=getObjects(csiType.COLLETTORESCARICO);
			if(co==null || co.Length==0) 
			{
				addWarning("Non sono presenti collettori");
				return;
			}
			// Origine and Recapito are blanked first, so node names from an earlier pass do not
			// carry over.
			foreach(csiObject c in co)
			{
				csiCollettoreScarico collettore=(csiCollettoreScarico)c;
				collettore.setVar("Origine","");
				collettore.setVar("Recapito","");
			}
			for(int j=1; j<=co.Length; j++) 
			{
				csiCollettoreScarico collettore=(csiCollettoreScarico)co[j-1];
				List<csiCollettoreScarico> ivi=getCollettoriConfluenti(collettore);
				List<csiCollettoreScarico> ivo=getCollettoriDivergenti(collettore);
				// An upstream point with both incoming and diverging collettori is a bifurcation.
				// The warning names this collettore and the whole pass stops there, so the closing
				// loop never runs and later collettori keep blank endpoints.
				if(ivi.Count>0 && ivo.Count>0)
				{
					warnings.Add(new csiObjectMsgLink("Errore di biforcazione a monte del collettore: "+collettore.Nome,csiType.COLLETTORESCARICO,collettore.ID));
					return;
				}
				// Every collettore draining into this one's start gets Recapito Name.monte, and
				// this one gets the same value as Origine, so they share one node name. Example: A
				// ends where B starts, so A.Recapito = B.monte and B.Origine = B.monte.
				if(ivi.Count>0)
				{
					foreach(csiCollettoreScarico c in ivi)
					{
						c.setVar("Recapito",collettore.Nome+".monte");
					}
					collettore.setVar("Origine",collettore.Nome+".monte");
				}
			}
			// Endpoints still blank get names of their own. A head collettore A gets Origine
			// A.monte, and one draining into nothing gets Recapito A.valle.
			foreach(csiCollettoreScarico collettore in co)
			{
				if(collettore.Origine.Equals(""))collettore.setVar("Origine",collettore.Nome+".monte");
				if(collettore.Recapito.Equals(""))collettore.setVar("Recapito",collettore.Nome+".valle");
			}
		}

		public List<csiObjectMsgLink> check()
		{
			// Clears the shared message list, rebuilds node names with makeNodes, then adds a
			// check message for each collettore whose input check fails. The closing comment
			// depends on whether any checkmodel messages were counted, and the returned list is
			// the shared messages field.
			clearMessages();
			addMessage("INIZIO CONTROLLO");
			addMessage("VERIFICA TOPOLOGIA RETE");
			makeNodes();
			addMessage("VERIFICA DATI ELEMENTI");
			csiObject[] objs = getObjects(csiType.COLLETTORESCARICO);
			if(objs != null)
			{
				foreach(csiObject o in objs)
				{
					csiCheck c = o.getCheck(csiObject.checkMode.input);
					if(c != null && !c.bResult)
					{
						addCheckMessage(o.objectName() + "." + o.getName() + ": " + c.status, o.csiType(), o.ID);
					}
				}
				if(getCountMessages(csiObjectMsgLink.Tipo.checkmodel) == 0)
					addCommentMessage("CONTROLLO DEL MODELLO ESEGUITO");
				else
					addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");
			}
			else
			{
				addCheckMessage("NON SONO PRESENTI COLLETTORI");
			}
			return messages;
		}

    public FgnNet makeNet()
		{
			// The formula code and the name of its roughness parameter move together. The four
			// entries of FgnNet._ListofFormula map to GS/Kgs, MS/Kms, CB/Kcb and CK/Kck; GS/Kgs
			// stays when nothing matches.
			string Formula="GS";
			string Formula_Scabrezza="Kgs";
			territorio=(csiTerritorio) getTerritorio();
			double xTerritorio=0;
			double yTerritorio=0;
			clearMessages();
			 List<string> listaTipologieElaborate=new List<string>();
			
			if(getObject(csiType.FOGNATURA,1)==null) return null;
			csiLeggePioggia leggePioggia=(csiLeggePioggia) getObject(csiType.LEGGEPIOGGIA,1);
			if(leggePioggia==null) return null;
			csiCalcoloReteFognatura calcOptions=(csiCalcoloReteFognatura) getObject(csiType.CALCOLORETEFOGNATURA,1);
			if(calcOptions.Formula.Equals(FgnNet._ListofFormula[0]))
			{
				Formula="GS";
				Formula_Scabrezza="Kgs";
			}
			else if(calcOptions.Formula.Equals(FgnNet._ListofFormula[1]))
			{
				Formula="MS";
				Formula_Scabrezza="Kms";
			}
			else if(calcOptions.Formula.Equals(FgnNet._ListofFormula[2]))
			{
				Formula="CB";
				Formula_Scabrezza="Kcb";
			}
			else if(calcOptions.Formula.Equals(FgnNet._ListofFormula[3]))
			{
				Formula="CK";
				Formula_Scabrezza="Kck";
			}

			// A parameterless FgnNet is used here. calculate and allineamento_collettori instead
			// construct it with true inside a try.
			FgnNet anet=new FgnNet();
			// Only the two invaso methods and the two monomial rain laws are configured here. Any
			// other value adds a warning, and the net is still built.
			if(calcOptions.Metodo.Equals("Invaso-Iannelli"))
			{
				anet.setMetodoIannelli(calcOptions.Cotecchia);
			}
			else if(calcOptions.Metodo.Equals("Invaso-K"))
			{
				anet.setMetodoInvasoK(ExtStrings.indexOf(calcOptions.FormulaK,FgnNet._ListofFormulaK));
			}
			else
			{
				addWarning("Metodo non previsto in questa versione");
			}
			if(leggePioggia.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[0]))
			{
				anet.setLeggePioggiaMonomia1(leggePioggia.a, leggePioggia.n);
			}
			else if(leggePioggia.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[1]))
			{
				anet.setLeggePioggiaMonomia2(leggePioggia.a, leggePioggia.n, 
					leggePioggia.to,leggePioggia._a, leggePioggia._n);
		
			}
			else
			{
				addWarning("Legge di pioggia non supportata");
			}
			// Kept at 1 and passed as the precision of every tratto.
			double precisione=1;
			for(int i=1;i<=getDataCount(csiType.COLLETTORESCARICO);i++) 
			{
				csiCollettoreScarico collettore=(csiCollettoreScarico)getObject(csiType.COLLETTORESCARICO,i);
				string s=collettore.objectName()+"."+collettore.Nome;
				point3D pi=csiRappresentazioneMultiLinea.getFirstVertex(collettore);
				if(pi!=null)
				{
					// Node names use the 1-based collettore index, so collettore 3 yields nodes
					// 3_1 and 3_2.
					string nomeNodoMonte=i.ToString()+"_1";
					string nomeNodoValle=i.ToString()+"_2";
					// xTerritorio and yTerritorio stay 0, so ground elevation is read at the
					// vertex coordinates exactly as stored.
					double zPicchetto= territorio.getZ(xTerritorio+pi.x,yTerritorio+pi.y, uSdM.m, false);
					FgnNet.Picchetto p=anet.AddNodo(nomeNodoMonte, pi.x, pi.y, zPicchetto);
					if(p!=null)
					{
						csiForma2D f2d=collettore.getTipologia().Forma2D;
						if(f2d!=null)
						{
							// hp adds the section height to the vertex z, and zfp is ground minus
							// hp. Example: z 1.2 with a 0.4 section gives hp 1.6, and ground 105.0
							// then gives zfp 103.4.
							p.hp=pi.z+f2d.getAltezza(uSdM_L.m);
							p.zfp=zPicchetto-p.hp;
					
							pi=csiRappresentazioneMultiLinea.getLastVertex(collettore);
							if(pi!=null)
							{
								zPicchetto= territorio.getZ(xTerritorio+pi.x,yTerritorio+pi.y, uSdM.m, false);
								FgnNet.Picchetto p1=anet.AddNodo(nomeNodoValle, pi.x, pi.y, zPicchetto);
								if(p1!=null)
								{
									p1.hp=pi.z+f2d.getAltezza(uSdM_L.m);
									p1.zfp=zPicchetto-p1.hp;
									int j=anet.getTrattiCount();
									csiTipologia tipologia=collettore.getTipologia();
									// Each tipologia becomes a solver section only once;
									// listaTipologieElaborate holds the names already added.
									if(!listaTipologieElaborate.Contains(tipologia.Nome))
									{
										double tScabrezza=tipologia.getParameter(Formula_Scabrezza);
										// A zero roughness ends the build early and returns the
										// net as far as it got, with the warning logged.
										if(tScabrezza==0)
										{
											warnings.Add(new csiObjectMsgLink("La tipologia "+collettore.getTipologia().Nome+" non ha un coefficiente di scabrezza valido",csiType.TIPOLOGIA,collettore.getTipologia().ID));
											return anet;
										}
										// Circular and ovoid sections are matched by name prefix;
										// the box section only by the exact name Scatolare. Any
										// other shape adds no section.
										if(tipologia.Forma2D.Tipo.StartsWith("Circolare"))
										{
											anet.AddSezioneCirc(tipologia.Nome, f2d.getDiametroInterno(uSdM_L.m), Formula, tScabrezza);

										}
										else if(tipologia.Forma2D.Tipo.StartsWith("Ovoidale"))
										{
											anet.AddSezioneOvoid(tipologia.Nome,f2d.getDiametroInterno(uSdM_L.m), Formula, tScabrezza);
										}
										else if(tipologia.Forma2D.Tipo.Equals("Scatolare"))
										{
											int tipofondo=0;
											double tPendFondo=0,tRaggioFondo=0,tScabrezzaFondo=tScabrezza;
											tPendFondo=tipologia.getParameter("PendFondo");
											// TipoFondello laterale gives bottom type 1 and
											// centrale gives type 2. Only then are the fondello
											// radius and fondello roughness read; the roughness is
											// scaled by RSFondello, so 80 with RSFondello 0.9
											// gives 72.
											if(tipologia.getParameterS("TipoFondello").Equals("laterale")) tipofondo=1;
											if(tipologia.getParameterS("TipoFondello").Equals("centrale")) tipofondo=2;
											if(tipofondo!=0)
											{
												tRaggioFondo=tipologia.getParameter("RaggioFondello");
												tScabrezzaFondo=tScabrezza*tipologia.getParameter("RSFondello");
											}
											anet.AddSezioneScat(tipologia.Nome,tipofondo, f2d.getLunghezza(uSdM_L.m), f2d.getAltezza(uSdM_L.m),
												tPendFondo, tRaggioFondo,Formula, tScabrezza, tScabrezzaFondo);

										}
										listaTipologieElaborate.Add(tipologia.Nome);
									}
									try
									{
										// Values converted for the solver: pendenza_calc 0.5
										// becomes 0.005, Ac 25000 becomes 2.5 and Qn 12 becomes
										// 0.012. The fixed 5 fills the slot where the other
										// builders pass tr.
										FgnNet.Tratto tratto=anet.AddTratto(collettore.Nome,p.Nome,p1.Nome,collettore.getTipologia().Nome,
												collettore.pendenza_calc/100,
												collettore.lunghezza_calc,
												collettore.Ac/10000,collettore.Phi,collettore.Wp,5,precisione,
												collettore.Qn/1000);
										if(tratto==null)
										{
											warnings.Add(new csiObjectMsgLink("Impossibile inserire il collettore "+collettore.Nome,collettore.csiType(),collettore.ID));
										}
										else
										{
											point3D baseColl=csiRappresentazioneMultiLinea.getFirstVertex(collettore);
											double zquotabase=territorio.interpolaZ(baseColl.x,baseColl.y,uSdM.cm);
											// The upstream invert is interpolated ground,
											// requested in cm, minus the first vertex z. The
											// downstream invert drops by length times slope/100,
											// so length 50 at slope 0.4 lowers it by 0.2.
											tratto.zini=zquotabase-baseColl.z;
											tratto.zend=tratto.zini-collettore.lunghezza_calc*collettore.pendenza_calc/100;
										}
									}
									catch(Exception e)
									{
										warnings.Add(new csiObjectMsgLink("Impossibile inserire il collettore "+collettore.Nome+": "+e.Message,collettore.csiType(),collettore.ID));
									}
									// Interior vertices 2 to n-1 become tratto vertices; the two
									// ends are already the nodes.
									for(int k=2; k <= csiRappresentazioneMultiLinea.getNumVertex(collettore)-1; k++) 
									{
										point3D pv=collettore.getVertex(k);
										if(pv!=null)
										{
											anet.AddVerticeTratto(collettore.Nome,new point3D(pv.x,pv.y,pv.z));
										}
									}
								}
							}
						}
					}
				}
			}
			return anet;
		}

		public override void checkConvertFromOldFile ()
		{
			// Runs only when the active etc file is not named default and the file has no info or
			// an appVersion below 2020. It converts the territory, rescales areas, collettori and
			// point objects from the territory origin with per-type factors, reloads styles from
			// the defaults, assigns style names and turns on the automatic pozzetto height, length
			// and slope options.
			if(!getActiveFileName(fileType.etc).Equals("default"))
				if(getFileInfo()==null || Convert.ToInt16(getFileInfo().appVersion)<2020)
				{
					csiTerritorio territorio=(csiTerritorio)getTerritorio();
					territorio.trasformTerritorio();
					trasformMultilinea(0,csiType.AREACOLANTE,territorio.getX(0),territorio.getY(0),0.01);
					trasformMultilinea(0,csiType.AREACONSUMO,territorio.getX(0),territorio.getY(0),0.01);
					trasformMultilinea(0,csiType.COLLETTORESCARICO,territorio.getX(0),territorio.getY(0),0.01);
					trasformPoints(csiType.POZZETTOFOGNA,territorio.getX(0),territorio.getY(0),0.01);
					trasformPoints(csiType.PUNTOTOPOGRAFICO,territorio.getX(0),territorio.getY(0),1);
					trasformPoints(csiType.VASCAACCUMULO,territorio.getX(0),territorio.getY(0),0.01);
					trasformPoints(csiType.SCARICATORE,territorio.getX(0),territorio.getY(0),1);
					loadFromDefault(csiType.STILE);
					loadFromDefault(csiType.STILETESTO);
					applyVar(csiType.PUNTOTOPOGRAFICO, "Stile", "StilePuntoTopografico");
					applyVar(csiType.AREACOLANTE, "Stile", "StileAreaColante");
					applyVar(csiType.AREACONSUMO, "Stile", "StileAreaConsumo");
					applyVar(csiType.COLLETTORESCARICO, "Stile", "StileCollettore");
					applyVar(csiType.POZZETTOFOGNA, "Stile", "StilePozzetto");
					csiFognatura fgn=(csiFognatura)getObject(csiType.FOGNATURA,1);
					if(fgn!=null)
					{
						fgn.pozzHautom=true;
						fgn.LungCalcAutom=true;
						fgn.PendCalcAutom=true;
					}
					// bConverted marks the document as converted before the user is told.
					bConverted=true;
					csiActionCommand.ShowMessage(this,this,"File convertito nel formato 2022");
				}
		}
		public override csiMenu[] getExportTask() 
		{
			// SWMM, IFC and flow-network exports are added to the base list under flags FGN.18,
			// FGN.13 and FGN.9. Without an app object, only the base entries remain.
			csiApp a=csiTaskManager.GetApp();
			string Modello=getModelExt();
			var list=new List<csiMenu>(base.getExportTask());
			if(a!=null)
			{
				if(a.getFlag("FGN.18"))
					list.Add(new csiMenu("SWMM","ExportSWMM", getImage("swmm16"),getImage("swmm32")));
				if(a.getFlag("FGN.13"))
					list.Add(new csiMenu("IFC","ExportIfc", getImage("ifc16"),getImage("ifc32")));
			}
      if (a != null && a.getFlag("FGN.9"))
        list.Add(new csiMenu("Reti di deflusso", "ExportDefNet", getImage("_177"), getImage("_177l")));	
			return list.ToArray();
		}
		public override string importMask()
		{
			return "Fognatura Evnovo|*.csi";
		}
		public override void importStandardFiles(string path)
		{
			territorio=(csiTerritorio)getTerritorio();
			fognatura=getFognatura();
			csiCalcoloReteFognatura calcobj=(csiCalcoloReteFognatura)getObject(csiType.CALCOLORETEFOGNATURA,1);
			csiLeggePioggia legObj=(csiLeggePioggia)getObject(csiType.LEGGEPIOGGIA,1);
			clearMessages();
			// Each part is read from a fixed file name in the chosen folder, and only if that file
			// exists. A failed load adds a warning, and the import carries on with the next part.
			string filename=path+"\\territorio.txt";
			if(File.Exists(filename))
				if(territorio!=null)
					if(!territorio.loadExternalData(filename)) 
						addWarning("Impossibile caricare i dati del territorio");
			filename=path+"\\fognatura.txt";
			if(File.Exists(filename))
				if(fognatura!=null)
					if(!fognatura.loadExternalData(filename))
						addWarning("Impossibile caricare i dati della fognatura");
			filename=path+"\\calcolo.txt";
			if(File.Exists(filename))
				if(calcobj!=null)
					if(!calcobj.loadExternalData(filename))
						addWarning("Impossibile caricare i dati del calcolo");
			filename=path+"\\legge_pioggia.txt";
			if(File.Exists(filename))
				if(legObj!=null)
					if(!legObj.loadExternalData(filename))
						addWarning("Impossibile caricare i dati della legge di pioggia");

			filename=path+"\\tipologie.xml";
			if(File.Exists(filename))
				if(!getObject(csiType.TIPOLOGIA).loadExternalData(filename))
					addWarning("Impossibile caricare i dati delle tipologie");
			// Points, argini, fossi and profiles are cleared before their files are checked, so
			// they end up empty even when the folder has no file for them.
			clearData(csiType.PUNTOTOPOGRAFICO);
			clearData(csiType.ARGINE);
			clearData(csiType.FOSSO);
			clearData(csiType.PROFILOTERRENO);
			filename=path+"\\punti.txt";
			if(File.Exists(filename))
					if(!getObject(csiType.PUNTOTOPOGRAFICO).loadExternalData(filename))
						addWarning("Impossibile caricare i dati dei punti topografici");
			filename=path+"\\pozzetti.txt";
			if(File.Exists(filename))
					if(!getObject(csiType.POZZETTOFOGNA).loadExternalData(filename))
						addWarning("Impossibile caricare i dati dei pozzetti");
			filename=path+"\\collettori.txt";
			if(File.Exists(filename))
					if(!getObject(csiType.COLLETTORESCARICO).loadExternalData(filename))
						addWarning("Impossibile caricare i dati dei collettori");
			filename=path+"\\profili.txt";
			if(File.Exists(filename))
			{
				// Profiles load into the PROFILOTERRENO record at index 0, with Tipo set to 1
				// beforehand.
				csiProfilo p=(csiProfilo)getObject(csiType.PROFILOTERRENO,0);
				if(p!=null)
				{
					p.Tipo=1;
					if(!p.loadExternalData(filename))
						addWarning("Impossibile caricare i dati dei profili");
				}
			}
			// The collected warnings are reported under the Importazione heading.
			checkMessages("Importazione");
		}

		public override bool importFromLandXML(string filename)
		{
			// Needs the IMPORTLANDXML settings record. Its punti value goes to the reader, and
			// each point read becomes a topographic point with its name and coordinates.
			csiImportLandXML iLandXML=(csiImportLandXML)getObject(csiType.IMPORTLANDXML,1);
			if(iLandXML==null) return false;
			LandXML landXML=new LandXML();
			landXML.read(filename,iLandXML.punti,false,false);
			foreach(LandXML.CgPoint point in landXML.points)
			{
				csiPuntoTopografico.add(this,point.name, new point3D(point.x, point.y, point.z));
			}
			return true;
		}
		public override void export2Kml(string filename)
		{
			XmlTextWriter xw = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
			if(xw==null) return;
			xw.Close();
		}

		public override bool export2LandXML(string filename)
		{
			csiExportLandXML iLandXML=(csiExportLandXML)getObject(csiType.EXPORTLANDXML,1);
			if(iLandXML==null) return false;
			LandXML landXML=new LandXML();
			landXML.write(filename);
			return true;
		}
		public override void registerObjects()
		{
			base.registerObjects();
			registerObject(new csiFognatura(this));
			registerObject(new csiGeneraFognatura(this));
			registerObject(new csiVascaAccumulo(this), "Manufatti.Vasche","Vasca");
			registerObject(new csiSollevamento(this), "Materiali.apparecchiature.pompe", "Sollevamento");
			registerObject(new csiScaricatore(this), "Manufatti.scaricatori","Derivatore");
			registerObject(new csiCalcoloReteFognatura(this));
			registerObject(new csiLeggePioggia(this));
			registerObject(new csiMassimiAnnualiPioggia(this));
			registerObject(new csiStatisticaPioggia(this));
			registerObject(new csiProbabilitaPioggia(this));
			registerObject(new csiDatoEventoPioggia(this));
			registerObject(new csiGeneraPozzetti(this));
			registerObject(new csiProgettoReteFognatura(this));
			registerObject(new csiGerarchiaTubazioni(this));
			// Any wizardData present at this point is cleared. A csiWizardDataFgnNet is created at
			// the end only if nothing set wizardData in between.
			if(!object.Equals(wizardData,null)) wizardData=null;
			// Sub-components are bound and registered, and the data set is created, only when the
			// runtime type is exactly csiFgnNet; a subclass instance skips this block.
			if(GetType().Name.Equals("csiFgnNet")) //Settaggio riferimenti dagli oggetti non appartenenti alla superclasse
			{
				foreach(ISubComponent c in subComponents)
				{
					if(!Equals(c,null))
					{
						c.setComponent(this);
						c.registerObjects();
					}
				}
				createDataSet();
			}
			if(object.Equals(wizardData,null))
				wizardData=new csiWizardDataFgnNet(this);
			// Each registration starts with a fresh, empty warnings list.
			warnings=new List<csiObjectMsgLink>();
		}



		public override csiObject getObject(int ot_type, int index, bool bInit)
		{
			// Creates the sewer-specific types itself and hands any other type to the base.
			// Whatever comes back gets a data row before it is returned. bInit reaches only the
			// constructors that take it.
			csiObject obj=null;
			switch(ot_type)
			{
				case csiType.FOGNATURA:obj=new csiFognatura(this,index);break;
				case csiType.GENERAFOGNATURA:obj=new csiGeneraFognatura(this,index);break;
				case csiType.VASCAACCUMULO:obj=new csiVascaAccumulo(this,index,bInit);break;
				case csiType.POMPA:obj=new csiSollevamento(this,index,bInit);break;
				case csiType.SCARICATORE:obj=new csiScaricatore(this,index,bInit);break;
				case csiType.GENERAPOZZETTI:obj=new csiGeneraPozzetti(this,index);break;
				case csiType.LEGGEPIOGGIA:obj=new csiLeggePioggia(this,index);break;
				case csiType.CALCOLORETEFOGNATURA:obj=new csiCalcoloReteFognatura(this,index);break;
				case csiType.MASSIMIANNUALIPIOGGIA:obj=new csiMassimiAnnualiPioggia(this,index);break;
				case csiType.STATISTICAPIOGGIA:obj=new csiStatisticaPioggia(this,index);break;
				case csiType.PROBABILITAPIOGGIA:obj=new csiProbabilitaPioggia(this,index);break;
				case csiType.DATOEVENTOPIOGGIA:obj=new csiDatoEventoPioggia(this,index);break;
				case csiType.PROGFOGNATURA:obj=new csiProgettoReteFognatura(this,index);break;
				case csiType.GERARCHIATUBAZIONI:obj=new csiGerarchiaTubazioni(this,index);break;
				default:obj=base.getObject(ot_type,index,bInit);break;
			}
			if(!object.Equals(obj,null)) 
			{
				obj.createDataRow();
			}
			return obj;
		}
		public List<string> checkLimitPendenze()
		{
			return null;
		}
		public bool checkProgetto()
		{
			// Loads territory, sewer and project records into the fields and returns false at the
			// first one missing. Callers rely on all three fields being set when it returns true.
			territorio=(csiTerritorio)getTerritorio();
			if(object.Equals(territorio,null)) return false;
			fognatura=(csiFognatura)getObject(csiType.FOGNATURA,1);
			if(object.Equals(fognatura,null)) return false;
			progetto=(csiProgettoReteFognatura)getObject(csiType.PROGFOGNATURA,1);
			if(object.Equals(progetto,null)) return false;
			return true;
		}
		public csiObject[] getCollettoriRete()
		{
			csiObject[] co=null;
			// Tutta la rete returns all collettori. Esplora dati resolves each explored
			// CollettoreScarico product through its link. profilo <name> returns the profile's
			// elements, since Substring(8) turns profilo P1 into P1. Any other value returns null.
			string sel=csiParser.resolve(this,"ProgettoReteFognatura.Selezione");
			if(sel.Equals("Tutta la rete"))
			{
				co=getObjects(csiType.COLLETTORESCARICO);
			}
			else if(sel.Equals("Esplora dati"))
			{
				csiObject[] co1=getObjects(csiType.PRODUCT,"TipoElemento","CollettoreScarico");
				if(!object.Equals(co1,null)&&co1.Length>0)
				{
					co=new csiObject[co1.Length];
					// A link that does not resolve leaves a null slot in the result.
					for(int i=1;i<=co1.Length;i++) co[i-1]=csiObjectLink.getCsiObject(this,co1[i-1].Link);
				}
			}
			else if(sel.StartsWith("profilo "))
			{
				csiProfilo profilo=(csiProfilo)getObject(csiType.PROFILOTERRENO,"Nome",sel.Substring(8));
				if(profilo!=null)
				{
					// Profile elements are looked up by their stored type and ID, so the result
					// keeps the profile's order.
					co=new csiObject[profilo.Elementi.Length];
					for(int i=1;i<=profilo.Elementi.Length;i++) 
						co[i-1]=getObject(profilo.Elementi[i-1].ot_type,"ID",profilo.Elementi[i-1].objID.ToString());
				}
			}
			return co;
		}

		private int addPozzettiInProfiloPerProgressiva(csiProfilo profilo, double passo, double Lmin)
		{
			double l=profilo.getLunghezza(0);
			int n=0;
			if(l>0 && passo>0)
			{
				double prog=0;
				// n1 is l/passo rounded by Convert.ToInt32, which rounds halves to even, plus one.
				// Example: length 105 and step 20 give 5.25 -> 5, so n1 = 6. Pozzetti go at 0, 20,
				// 40, 60 and 80, and the last one at 105, because 105 - 80 = 25 exceeds Lmin.
				int n1=Convert.ToInt32(l/passo)+1;
				if(n1>1)
				{
					for(int i=1; i<=n1; i++)
					{
						double p=0;
						csiObject co=null;
						double v=(i-1)*passo;
						if(i==n1 || v>l)
						{
							// The end pozzetto is skipped when the distance from the last placed
							// one is Lmin or less. Example: length 52.5 and step 15 give 3.5,
							// which rounds to 4. Stations are at 0, 15, 30 and 45, and the
							// remaining 7.5 is not above Lmin 10.
							if(l-prog>Lmin)
							{
								co=profilo.getElemByProg(l, out p);
								if(co==null) break;
								point3D p0=csiRappresentazioneMultiLinea.getPointByProg((csiProduct)co,p,false);
								// Each pozzetto is linked to the element holding that progressive
								// and named p plus the progressive within that element rounded to
								// a whole number, so 37.6 gives p38.
								csiPozzettoFogna.add(this,p0,co.getLink(),"p"+p.ToString("0"));
								n++;
							}
							break;
						}
						co=profilo.getElemByProg(v,out p);
						if(co!=null)
						{
							point3D p0=csiRappresentazioneMultiLinea.getPointByProg((csiProduct)co,p,false);
							csiPozzettoFogna.add(this,p0,co.getLink(),"p"+p.ToString("0"));
							n++;
							// prog moves only when a station was actually placed, so the end test
							// measures from the last pozzetto created.
							prog=v;
						}
					}
				}
			}
			return n;
		}

		private int addPozzettiInCollettore(csiObject[] elements, csiProduct elem, int criterio, double passo, int pos, double Lmin,double progIni)
		{
			// Criterio 1 places pozzetti every passo along the element, 2 at every vertex, 3 at
			// the two ends only and 4 at interior vertices only. Prec1 is the tolerance for
			// deciding that other elements meet at an end.
			double Prec1=1;
			int n=0;
			point3D pv=null;
			csiPozzettoFogna p1=null;
			double l=elem.getLunghezza(0);
			int nv=csiRappresentazioneMultiLinea.getNumVertex(elem);
			if(criterio==1 && passo>0)
			{
				// Example: length 45 and step 20 give 2.25 -> 2, so i1 = 3 and pozzetti p0, p20
				// and p40 are placed. The far end gets none from this rule.
				int i1=Convert.ToInt32(l/passo)+1;
				if(i1>1)
				{
					for(int i=1; i<=i1; i++)
					{
						double v=(i-1)*passo;
						if(v<=l)
						{
							point3D p0=csiRappresentazioneMultiLinea.getPointByProg(elem,v,false);
							p1=csiPozzettoFogna.add(this,p0,elem.getLink(),"p"+v.ToString("0"));
							if(p1!=null) n++;
						}
					}
				}
			}
			if(criterio==2 || criterio==3)
			{
				pv=csiRappresentazioneMultiLinea.getVertex(elem,1);
				// An end that no other element reaches gets a pozzetto linked to this element with
				// suffix .I (start) or .E (end). A shared end gets an unlinked pozzetto only when
				// none lies within 1 already, and findElements then attaches it, so the next
				// element meeting there does not add a second one.
				if(csiRappresentazioneMultiLinea.getConvergentElements(elements, pv, Prec1, elem.Nome).Length==0)
				{
					p1=csiPozzettoFogna.add(this,new point3D(pv.x,pv.y,pv.z),elem.getLink()+".I","");
					if(p1!=null) n++;
				}
				else
				if(getNearestElemento(csiType.POZZETTOFOGNA,pv,1)==null)
				{
					p1=csiPozzettoFogna.add(this,new point3D(pv.x,pv.y,pv.z),"","");
					if(p1!=null) {
						p1.findElements();
						n++;
					}
				}
			}
			if(criterio==2 || criterio==3)
			{
				pv=csiRappresentazioneMultiLinea.getVertex(elem,nv);
				if(csiRappresentazioneMultiLinea.getConvergentElements(elements, pv, Prec1, elem.Nome).Length==0)
				{
					p1=csiPozzettoFogna.add(this,new point3D(pv.x,pv.y,pv.z),elem.getLink()+".E","");
					if(p1!=null) n++;
				}
				else
				if(getNearestElemento(csiType.POZZETTOFOGNA,pv,1)==null)
				{
					p1=csiPozzettoFogna.add(this,new point3D(pv.x,pv.y,pv.z),"","");
					if(p1!=null) {
						p1.findElements();
						n++;
					}
				}
			}
			if(criterio==2 || criterio==4)
			{
				// Interior vertices get pozzetti named v plus the vertex index.
				for(int i=2; i<nv; i++) 
				{
					pv=csiRappresentazioneMultiLinea.getVertex(elem,i);
					p1=csiPozzettoFogna.add(this,new point3D(pv.x,pv.y,pv.z),elem.getLink(),"v"+i.ToString());
					if(p1!=null) n++;
				}
			}
			// The count includes only pozzetti that csiPozzettoFogna.add actually returned.
			return n;
		}

		public List<csiObjectMsgLink> posizionamento_pozzetti(int mode)
		{
			int counter=0;
			clearMessages();
			if(!checkProgetto())
			{
				addError("Impossibile inizializzare il progetto");
				return messages;
			}
			string posPozzetti=csiParser.resolve(this,"ProgettoReteFognatura.PosizionePozzetti");
			double passoPozzetti=csiParser.resolveD(this,"ProgettoReteFognatura.PassoPozzetti");
			int criterioTratte=0;
			// The tests run in order and most use Contains, so text containing Progressiva wins
			// over the others. No match leaves criterio 0, which places nothing.
			if(posPozzetti.Contains("Progressiva")) criterioTratte=1;
			else if(posPozzetti.Equals("Tutti i vertici")) criterioTratte=2;
			else if(posPozzetti.Contains("estremità")) criterioTratte=3;
			else if(posPozzetti.Contains("interni")) criterioTratte=4;
			string sel=csiParser.resolve(this,"ProgettoReteFognatura.Selezione");
			int selCurve=0;
			// Any selection other than the whole network or data exploration is treated as a
			// profile, looked up by a Descrizione equal to the full selection text.
			if(sel.Contains("Tutta la rete")) selCurve=1;
			else if(sel.Contains("Esplora dati")) selCurve=2;
			else selCurve=3;
			if(selCurve==1)
			{
				csiObject[] co;
				co=getCollettoriRete();
				if(co==null||co.Length==0)
				{
					addError("Non sono presenti collettori");
					return messages;
				}
				// Disabled collettori are skipped, and Lmin is fixed at 10.
				foreach(csiCollettoreScarico c in co) if(!c.Disabilitato) counter+=addPozzettiInCollettore(co, c, criterioTratte,passoPozzetti,0,10,0);
			}
			else if(selCurve==2)
			{
				addMessage("Funzionalità 'esplora rete' non supportata");
			}
			else if(selCurve==3)
			{
				csiProfilo profilo=(csiProfilo)getObject(csiType.PROFILOTERRENO,"Descrizione",sel);
				if(profilo!=null)
				{
					csiObject[] co=profilo.getObjects();
					if(co==null||co.Length==0)
					{
						addError("Non sono presenti collettori nel profilo");
						return messages;
					}
					// Only the exact value Progressiva spaces pozzetti along the whole profile;
					// other criteria work collettore by collettore. Profile objects are cast to
					// csiCollettoreScarico.
					if(posPozzetti.Equals("Progressiva"))
					{
						counter+=addPozzettiInProfiloPerProgressiva(profilo,passoPozzetti,10);
					}
					else if(co!=null && co.Length>0)
					{
						foreach(csiCollettoreScarico c in co) if(!c.Disabilitato) 
							counter+=addPozzettiInCollettore(co, c, criterioTratte,passoPozzetti,0,10,0);
					}
					else
					{
						addError("Non sono presenti collettori nel profilo");
						return messages;
					}
				}
				else
				{
					addError("Il profilo è inesistente");	
				}
			}
			if(counter>0) addMessage("Inseriti "+counter.ToString()+" pozzetti");
			return messages;
		}

		public List<csiObjectMsgLink> calcolo_pendenze(int mode)
		{
			clearMessages();
			if(!checkProgetto())
			{
				addError("Impossibile inizializzare il progetto");
				return messages;
			}
			csiObject[] co;
			co=getCollettoriRete();
			if(co==null||co.Length==0)
			{
				addError("Non sono presenti collettori");
				return messages;
			}
			double xTerritorio=territorio.getX(0);
			double yTerritorio=territorio.getY(0);
			// A Zini of 0 makes each collettore use its own first-vertex z as the reference for
			// recalcQuote.
			double zIni=csiParser.resolveD(this,"ProgettoReteFognatura.Zini");
			double iMin=csiParser.resolveD(this,"ProgettoReteFognatura.Imin");
			double iMax=csiParser.resolveD(this,"ProgettoReteFognatura.Imax");
			int c=0;
			for(int i=1;i<=co.Length;i++) 
			{
				csiCollettoreScarico collettore=(csiCollettoreScarico)co[i-1];
				if(!collettore.Disabilitato)
				{
					collettore.coords=collettore.loadCoords(0);
					if(collettore.coords==null) 
					{
						addWarning("Warning: collettore "+collettore.Nome);
					}
					else 
					{
						double Zin=zIni;
						if(zIni==0) Zin=collettore.coords[0].z;
						double zoi=territorio.getZ(xTerritorio+collettore.coords[0].x,
							yTerritorio+collettore.coords[0].y,uSdM.cm,false);
						double zof=territorio.getZ(xTerritorio+collettore.coords[collettore.coords.Length-1].x,
							yTerritorio+collettore.coords[collettore.coords.Length-1].y,uSdM.cm,false);
						double l=collettore.Lunghezza;
						// Terrain slope in percent from the two ends' ground levels, requested in
						// cm, and Lunghezza, rounded to two decimals. Ends at 12000 and 11950 with
						// length 10000 give -0.5.
						double I=Math.Round((zof-zoi)/l*100,2);
						// A rising or flat route is only warned about, and its slope is left
						// alone. Otherwise the chosen value is written, and the levels
						// recalculated, only when it differs from the current pendenza; c counts
						// those changes.
						if(I>=0) addWarning(new csiObjectMsgLink("Warning: collettore "+collettore.Nome+
							" su tracciato in contropendenza o a pendenza nulla",collettore.csiType(),collettore.ID));
						else 
							if(I<iMin)
							{
								if(collettore.pendenza!=iMin)
								{
									collettore.pendenza=iMin;
									collettore.recalcQuote(Zin);
									c++;
								}
							}
							else
								if(I>iMax)
								{
									if(collettore.pendenza!=iMax)
									{
										collettore.pendenza=iMax;
										collettore.recalcQuote(Zin);
										c++;
									}
								}
							else
							{
								if(collettore.pendenza!=I)
								{
									collettore.pendenza=I;
									collettore.recalcQuote(Zin);
									c++;
								}
							}
					}
				}
			}
			addMessage("Modificate "+c.ToString()+" pendenze");
			return messages;
		}
		public List<csiObjectMsgLink> allineamento_collettori(int mode)
		{
			double xTerritorio=territorio.getX(0);
			double yTerritorio=territorio.getY(0);
			clearMessages();
			if(!checkProgetto())
			{
				addError("Impossibile inizializzare il progetto");
				return messages;
			}
			csiObject[] co=getCollettoriRete();
			if(co==null||co.Length==0)
			{
				addError("Non sono presenti collettori");
				return messages;
			}
			string Formula="GS";
			string Formula_Scabrezza="Kgs";
			double precisione=1;
			List<string> listaTipologieElaborate=new List<string>();
			// Precision comes from the project record when isEI() is true and from the calculation
			// record otherwise.
			if(csiTaskManager.isEI())
				precisione=csiParser.resolveD(this,"ProgettoReteFognatura.Kp");
			else
				precisione=csiParser.resolveD(this,"CalcoloReteFognatura.Kp");
			double zIni=csiParser.resolveD(this,"ProgettoReteFognatura.Zini");
			FgnNet anet=null;
			try
			{
				anet=new FgnNet(true);
			}
			catch(Exception e)
			{
				addError("Impossibile usare il modulo di calcolo: "+e.Message);
				return messages;
			}
			for(int i=1;i<=co.Length;i++) 
			{
				csiCollettoreScarico collettore=(csiCollettoreScarico)co[i-1];
				string s=collettore.objectName()+"."+collettore.Nome;
				point3D pi=csiRappresentazioneMultiLinea.getFirstVertex(collettore);
				if(!object.Equals(pi,null))
				{
					// Node names here use the collettore name, Nome_1 and Nome_2, instead of its
					// position.
					string nomeNodoMonte=collettore.Nome+"_1";
					string nomeNodoValle=collettore.Nome+"_2";
					FgnNet.Picchetto p=anet.AddNodo(nomeNodoMonte,pi.x,
						pi.y, pi.z);
					if(!object.Equals(p,null))
					{
						pi=csiRappresentazioneMultiLinea.getLastVertex(collettore);
						if(!object.Equals(pi,null))
						{
							FgnNet.Picchetto p1=anet.AddNodo(nomeNodoValle,pi.x,
								pi.y, pi.z);
							if(!object.Equals(p1,null))
							{
								int j=anet.getTrattiCount();
								csiTipologia tipologia=collettore.getTipologia();
								csiForma2D f2d=collettore.getTipologia().Forma2D;
								if(!listaTipologieElaborate.Contains(tipologia.Nome))
								{
									double tScabrezza=tipologia.getParameter(Formula_Scabrezza);
									if(tScabrezza==0)
									{
										addError("La tipologia "+tipologia.Nome+" non ha un coefficiente di scabrezza valido",
											csiType.TIPOLOGIA,tipologia.ID);
										// A type without roughness logs an error and skips this
										// collettore entirely, so it gets no tratto.
										continue;
									}
									if(f2d.Tipo.StartsWith("Circolare"))
									{
										anet.AddSezioneCirc(tipologia.Nome, f2d.getDiametroInterno(uSdM_L.m), Formula, tScabrezza);

									}
									else if(f2d.Tipo.StartsWith("Ovoidale"))
									{
										anet.AddSezioneOvoid(tipologia.Nome,f2d.getDiametroInterno(uSdM_L.m), Formula, tScabrezza);
									}
									else if(f2d.Tipo.StartsWith("Scatolare"))
									{
										int tipofondo=0;
										double tPendFondo=0,tRaggioFondo=0,tScabrezzaFondo=tScabrezza;
										tPendFondo=tipologia.getParameter("PendFondo");
										if(tipologia.getParameterS("TipoFondello").Equals("laterale")) tipofondo=1;
										if(tipologia.getParameterS("TipoFondello").Equals("centrale")) tipofondo=2;
										if(tipofondo!=0)
										{
											tRaggioFondo=tipologia.getParameter("RaggioFondello");
											tScabrezzaFondo=tScabrezza*tipologia.getParameter("RSFondello");
										}
										anet.AddSezioneScat(tipologia.Nome, tipofondo,
											f2d.getLunghezza(uSdM_L.m),
											f2d.getAltezza(uSdM_L.m),
											tPendFondo, tRaggioFondo, Formula, tScabrezza, tScabrezzaFondo);
									}
									else
									{
										addError("La tipologia "+collettore.getTipologia().Forma2D?.ToString()+" non è supportata",
											csiType.TIPOLOGIA, collettore.getTipologia().ID);
									}
									// An unsupported shape is still recorded as processed, so its
									// error is raised only once.
									listaTipologieElaborate.Add(collettore.getTipologia().Nome);
								}
								try
								{
									double ac=collettore.Ac/10000;
									double phi=collettore.Phi;
									double wp=collettore.Wp;
									double qn=collettore.Qn/1000;
									double tr=collettore.tr;
									FgnNet.Tratto tratto=anet.AddTratto(collettore.Nome,p.Nome,p1.Nome,collettore.getTipologia().Nome,
										collettore.pendenza/100,
										collettore.Lunghezza,
										ac,phi,wp,tr,precisione,
										qn);
									// A tratto that cannot be added ends the whole alignment.
									if(object.Equals(tratto,null))
									{
										addError("Impossibile inserire il collettore <"+collettore.Nome+">",
											collettore.csiType(),collettore.ID);
										return messages;
									}
								}
								catch(Exception e)
								{
									addError("Impossibile inserire il collettore <"+collettore.Nome+">: "+e.Message,
										collettore.csiType(),collettore.ID);
									return messages;
								}
								for(int k=2; k <= csiRappresentazioneMultiLinea.getNumVertex(collettore)-1; k++) 
								{
									pi=collettore.getVertex(k);
									if(!object.Equals(pi,null))
									{
										// Interior vertex x and y are divided by 100 before being
										// passed on.
										anet.AddVerticeTratto(collettore.Nome,new point3D(pi.x/100,pi.y/100,pi.z));
									}
								}
							}
						}
					}
				}
			}
			// makeNet links the tratti. Each one is then classified as a capofogna, collected in
			// ivi as a 1-based index, or as the recapito. indRecapito is 0 when none is found, the
			// index when exactly one is found, and -1 when there are more.
			anet.makeNet();
			//Analisi della struttura
			List<int> ivi=new List<int>();
			int indRecapito=0;
			for(int i=1;i<=anet.getTrattiCount();i++)
			{
				if(anet.isCapofogna(i-1))
				{
					ivi.Add(i);
				}
				else if(anet.isRecapito(i-1))
				{
					if(indRecapito==0)
					{
						indRecapito=i;
					}
					else
					{
						indRecapito=-1;
					}
				}
			}
			// With several collettori there must be at least one head and exactly one outlet. A
			// single collettore is treated as its own outlet at index 1.
			if(co.Length>1) 
			{
				if(ivi.Count<1) addError("non esistono capifogna");
				if(indRecapito==0)addError("non esiste un recapito!");
				else if(indRecapito==-1)addError("esiste più di un recapito!");
				if((ivi.Count<1) || indRecapito<=0) return messages;
			}
			else
			{
				indRecapito=1;
				if(ivi.Count<1) return messages;
			}

			addMessage("#INDIVIDUAZIONE PERCORSI");
			// recapito is the outlet tratto. Each path is reported from a head to the outlet's
			// downstream node.
			FgnNet.Tratto recapito=anet.Tratti[indRecapito-1];
			for(int i=1;i<=ivi.Count;i++)
			{
				double tLung=0;
				FgnNet.Tratto ptratto=anet.Tratti[ivi[i-1]-1];
				addMessage("Percorso"+i.ToString()+": "+ptratto.Nome+"->"+recapito.Pic2);
				tLung+=ptratto.L;
				// Each path steps from a tratto's downstream node Pic2 to the tratto that starts
				// there, until it reaches the node where the outlet starts. A dead end (-1) breaks
				// out and the path is reported as an error. Lengths are summed for the message.
				while(!ptratto.Pic2.Equals(recapito.Pic1))
				{
					int indt=anet.findTratto(ptratto.Pic2,1);
					if(indt==-1) break;
					ptratto=anet.Tratti[indt];
					tLung+=ptratto.L;
				}
				// Reaching the outlet's start node counts as reaching the outlet, so the name test
				// below passes.
				if(ptratto.Pic2.Equals(recapito.Pic1)) ptratto=recapito;
				if(ptratto.Nome!=recapito.Nome)
					addError("Errore nel percorso: "+i.ToString());
				else
				{
					addMessage("L[m]: "+tLung.ToString("0.##"));
				}
			}
			double zt=0;
			// Solver calculation is switched off. From here on, bCalc marks tratti whose inverts
			// were set by an earlier path.
			anet.setCalcTratto(false);//Disabilita il calcolo dei collettori
			addMessage("#ALLINEAMENTO COLLETTORI");
			for(int i=1;i<=ivi.Count;i++)
			{
				FgnNet.Tratto ptratto=anet.Tratti[ivi[i-1]-1];
				addMessage("Percorso"+i.ToString()+": "+ptratto.Nome+"->"+recapito.Pic2);
				// The index into co assumes tratti were added in the same order as co.
				point3D pv=co[ivi[i-1]-1].getBasePoint();
				pv.x+=xTerritorio;
				pv.y+=yTerritorio;
				double ze=territorio.getZ(pv.x,pv.y,uSdM.cm,false);
				// The head invert is ground at the base point minus Zini, and the end drops by
				// Pend*L. Ground 15000 and Zini 150 give 14850; Pend 0.005 over 40 lowers it by
				// 0.2 to 14849.8.
				ptratto.zini=ze-zIni;
				ptratto.zend=ptratto.zini-ptratto.Pend*ptratto.L;
				addMessage("Tratto: "+ptratto.Nome+
					" zi:"+ptratto.zini.ToString("0.##")+
					" ze:"+ptratto.zend.ToString("0.##"));
				ptratto.bCalc=true;
				zt=ptratto.zend;
				while(!ptratto.Pic2.Equals(recapito.Pic1))
				{
					int indt=anet.findTratto(ptratto.Pic2,1);
					if(indt==-1) break;
					ptratto=anet.Tratti[indt];
					// A tratto already set by an earlier path ends this walk, so where paths
					// merge, the first path processed fixes the downstream levels.
					if(ptratto.bCalc) break;
					ptratto.zini=zt;
					ptratto.zend=ptratto.zini-ptratto.Pend*ptratto.L;
					addMessage("Tratto: "+ptratto.Nome+
						" zi:"+ptratto.zini.ToString("0.##")+
						" ze:"+ptratto.zend.ToString("0.##"));
					ptratto.bCalc=true;
					zt=ptratto.zend;
				}
				if(ptratto.Pic2.Equals(recapito.Pic1))
				{
					ptratto=recapito;
					if(!ptratto.bCalc) 
					{
						ptratto.zini=zt;
						ptratto.zend=ptratto.zini-ptratto.Pend*ptratto.L;
						addMessage("Tratto: "+ptratto.Nome+
							" zi:"+ptratto.zini.ToString("0.##")+
							" ze:"+ptratto.zend.ToString("0.##"));
						ptratto.bCalc=true;
					}
				}
			}
			for(int i=1;i<=co.Length;i++)
			{
				csiCollettoreScarico collettore=(csiCollettoreScarico)co[i-1];
				point3D pv=collettore.getBasePoint();
				pv.x+=xTerritorio;
				pv.y+=yTerritorio;
				double ze=territorio.getZ(pv.x,pv.y,uSdM.cm,false);
				// On each collettore, the first-vertex depth becomes ground minus the tratto's
				// computed upstream invert, and recalcQuote is then run from that depth.
				collettore.coords[0].z=ze-anet.getZiniTratto(i);
				collettore.recalcQuote(collettore.coords[0].z);
			}
			return messages;
		}
    public void ExportToSWMM()
    {
      // The .inp file is written beside the active binary file, after asking before an overwrite.
      // No options are passed, so makeModelSWMM uses its defaults.
      string filename = Path.ChangeExtension(getActiveFileName(fileType.bin), "inp");
      if (System.IO.File.Exists(filename))
      {
        if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?"))
          return;
      }
      if (SaveAsSWMMInp(filename, null))
      {
        csiActionCommand.ShowMessage(this, this, "Esportazione eseguita con successo in: " + filename);
      }
    }
    public bool ImportFromSwmmInp(string filename)
    {
      // Parses the file, converts its flow units to LPS and replaces the sewer data through fill.
      // An exception in any of these steps returns false.
      string[] list = File.ReadAllLines(filename);
      if (list != null)
      {
        SWMM swmm = new SWMM();
        try
        {
          swmm.import(list);
          swmm.changeUDM("LPS");
          fill(swmm);
        }
        catch (Exception)
        {
          return false;
        }
        return true;
      }
      return false;
    }
    public void createFromSWMMInp(string filename)
    {
      SWMM swmm = new SWMM();
      string[] list = File.ReadAllLines(filename);
      try
      {
        swmm.import(list);
      }
      catch (Exception)
      {
        return;
      }
      // A parse failure returns without any message. Otherwise collettori are recreated from the
      // conduit names.
      getModelSWMM(swmm);
    }

    private void fill(SWMM swmm)
    {
       double zmax=0;
      rete = getFognatura();
      territorio = (csiTerritorio)getTerritorio();
      territorio.coords = territorio.loadCoords(0);
      // The listed types are cleared first, so an import replaces rather than merges. The SWMM
      // pipe category is created only if it is missing.
      clearData(csiType.PUNTOTOPOGRAFICO);
      clearData(csiType.POZZETTOFOGNA);
      clearData(csiType.STAZIONEPIOGGIA);
      clearData(csiType.DATOEVENTOPIOGGIA);
      clearData(csiType.AREACOLANTE);
      clearData(csiType.COLLETTORESCARICO);
      clearData(csiType.VASCAACCUMULO);
      clearData(csiType.POMPA);
      if(getObject(csiType.CATEGORIATIPOLOGIA,"Descrizione","Materiali.Tubazioni.SWMM")==null) csiCategoriaTipologia.add(this,"Materiali.Tubazioni.SWMM","CollettoreScarico");

			// When backdrop limits are present, the territory is resized to them and its
			// coordinates reloaded before elevations are set.
			if (swmm.backdrop.bLimits)
			{
				territorio.setDim (swmm.backdrop.xmin, swmm.backdrop.ymin, swmm.backdrop.xmax, swmm.backdrop.ymax, territorio.Quota);
				territorio.coords = territorio.loadCoords (0);
			}
      foreach (SWMM.Junction j in swmm.junctions)
      {
        // Each junction becomes a topographic point at Elev plus Ymax, with the standard point
        // style.
        csiPuntoTopografico p = csiPuntoTopografico.add(this,j.Name,new point3D(j.x,j.y,j.Elev+j.Ymax));
        if(p!=null) p.Stile="StilePuntoTopografico";
				if (j.Elev > zmax) zmax = j.Elev + j.Ymax;
			}
			//Modifica la quota territorio sulla massima delle quote pozzetti
			for(int i=1; i<=4; i++) territorio.coords[i-1].z=zmax;
			// All four territory corners are given the elevation zmax, and the coordinates are
			// saved.
			territorio.saveCoords(0,territorio.coords);
      
      foreach (SWMM.RainGage r in swmm.raingages)
      {
        csiStazionePioggia s = csiStazionePioggia.add(this, r.name);
        s.Eventi = r.Tseries;
      }
      foreach (SWMM.TimeSerie t in swmm.timeseries)
      {
        DateTime data = DateTime.Today;
        // A time-series entry is kept when its date is empty or parses as a date.
        if (t.Date.Equals("") || DateTime.TryParse(t.Date, out data))
          csiTimeSerie.add(this, t.Name, t.getFullDate(), t.Value);
      }
      foreach (SWMM.Pattern p in swmm.patterns)
      {
        string tipo = "";
        // Pattern types map to the Italian names used by csiTimePattern; unknown types are
        // dropped.
        if (p.TYPE.Equals("HOURLY")) tipo = "Orario";
        else if (p.TYPE.Equals("MONTHLY")) tipo = "Mensile";
        else if (p.TYPE.Equals("DAILY")) tipo = "Giornaliero";
        else if (p.TYPE.Equals("WEEKEND")) tipo = "Weekend";
        if (!tipo.Equals("")) csiTimePattern.add(this, p.Name, tipo, p.Multiplier.ToArray());
      }
      foreach (SWMM.Curve c in swmm.curves)
      {
				string tipo="";
				// TYPE1..4 and PUMP1..4 both map to Pump type1..4. makeCurvesSWMM turns these back
				// into PUMP1..4.
				if (c.TYPE.Equals("TYPE1") || c.TYPE.Equals("PUMP1")) tipo = "Pump type1";
				else if (c.TYPE.Equals("TYPE2") || c.TYPE.Equals("PUMP2")) tipo = "Pump type2";
				else if (c.TYPE.Equals("TYPE3") || c.TYPE.Equals("PUMP3")) tipo = "Pump type3";
				else if (c.TYPE.Equals("TYPE4") || c.TYPE.Equals("PUMP4")) tipo = "Pump type4";
        if (!tipo.Equals("")) csiCurveTab.add(this,c.Name,tipo,c.points.ToArray());
			}
		foreach (SWMM.XSection x in swmm.xsections)
		{
			// Only CIRCULAR cross-sections create a tipologia, named by getNextName with prefix
			// CIRC and using geom1 as the diameter. The owning conduit's N is stored as Kms, and
			// its Section is set to the tipologia name for the conduit loop below.
			if(x.shape.Equals("CIRCULAR")) 
			{
					string tipologia = getNextName(csiType.TIPOLOGIA,"CIRC");
					csiTipologia t=csiTipologia.add(this,tipologia,"CIRC da swmm",
						"CollettoreScarico", "Materiali.Tubazioni.SWMM","Circolare",
						0,0,x.geom1,0);
					if(t!=null)
					{

						SWMM.Conduit conduit=swmm.findConduit(x.link);
						if(conduit!=null)
						{
							conduit.Section=tipologia;
							t.setParameter("Kms",conduit.N);
						}
					}
				}
			}
			foreach (SWMM.Conduit c in swmm.conduits) {
				point3D[] coords=swmm.getLinkPolyline(c);
				if(coords!=null)
				{
					csiCollettoreScarico collettore=csiCollettoreScarico.add(this,c.Name,coords);
					if (collettore!=null)
					{
						collettore.Stile = "StileCollettore";
						if(!c.Section.Equals("")) collettore.Tipologia=getTipologia(c.Section,false).Nome;
						SWMM.Junction j1=swmm.findJunction(c.Node1);
						SWMM.Junction j2=swmm.findJunction(c.Node2);
						if(j1!=null && j2!=null)
						{
							collettore.coords=collettore.loadCoords(0);
                            double z1 = j1.Elev + c.Z1;
                            // Slope in percent from the two invert levels. j1 Elev 10 + Z1 0.5 =
                            // 10.5 and j2 Elev 10 + Z2 0.3 = 10.3; over length 40 this gives
                            // -(10.3-10.5)/40*100 = 0.5.
                            double pend = -(((j2.Elev + c.Z2) - z1) / c.Length) * 100;
                            collettore.pendenza = pend;
                            // offset1 is ground at the first vertex minus the upstream invert, and
                            // recalcQuote rebuilds the collettore levels from it.
                            double offset1 = territorio.getZ(collettore.coords[0].x,
                              collettore.coords[0].y, uSdM.m, true) - z1;
                            collettore.recalcQuote(offset1);
						}
					}
				}
			}
      // Pozzetti are created only after every collettore exists, and each one then runs
      // findElements at its position.
      foreach (SWMM.Junction j in swmm.junctions)
      {
        point3D p = new point3D(j.x, j.y, 0);
        csiPozzettoFogna pozzetto = csiPozzettoFogna.add(this,p,"","");
        if(pozzetto!=null)
        {
          pozzetto.Nome = j.Name;
          pozzetto.findElements();
        }
      }
      foreach (SWMM.Outfall o in swmm.outfalls)
      {
        // Outfalls become receiving pozzetti; only a FIXED outfall also carries its stage.
        point3D p = new point3D(o.x, o.y, o.Elev);
        csiPozzettoFogna pozzetto=csiPozzettoFogna.add(this,p,"","");
        if(pozzetto!=null)
        {
          pozzetto.Nome = o.Name;
          pozzetto.Funzione = "Recapito";
          if (o.TYPE.Equals("FREE")) pozzetto.TipoRecapito = "Libero";
          else if (o.TYPE.Equals("NORMAL")) pozzetto.TipoRecapito = "Normale";
          else if (o.TYPE.Equals("FIXED"))      
          {
            pozzetto.TipoRecapito = "Fisso";
            pozzetto.fixed_stage = o.Stage;
          }
          pozzetto.findElements();
        }
      }
      foreach (SWMM.Storage s in swmm.storages)
      {
        csiVascaAccumulo vasca = csiVascaAccumulo.add(this, "", s.x, s.y,s.Elev);
      }
      foreach (SWMM.Pump p in swmm.pumps)
      {
        SWMM.Node n1 = swmm.findNode(p.Node1);
        SWMM.Node n2 = swmm.findNode(p.Node2);
        if (n1 != null && n2 != null)
        {
          // A pump between two nodes becomes two collettori meeting at the midpoint, with a
          // sollevamento placed there. Nodes (0,0) and (10,4) give midpoint (5,2).
          point3D p11 = new point3D(n1.x, n1.y);
          point3D p22 = new point3D(n2.x, n2.y);
          point3D med = new point3D((n1.x + n2.x) / 2, (n1.y + n2.y) / 2);

          csiCollettoreScarico c1 = csiCollettoreScarico.add(this,p.Name+"_IN",
            new point3D[] {p11, med});
          csiCollettoreScarico c2 = csiCollettoreScarico.add(this, p.Name+"_OUT",
            new point3D[] {med, p22});
          csiSollevamento pompa = csiSollevamento.add(this, "", med.x, med.y, med.z);
        }
      }
      foreach (SWMM.Subcatchment s in swmm.subcatchments)
      {
      }
    }

    public List<csiObjectMsgLink> simulate(int mode)
    {
      // executeProcess and its label report progress in percent: 0, 10, 30, 80, 85, 95 and finally
      // 100.
      executeProcess = 0;
      executeProcessLabel = "Simulazione in corso...";
      clearMessages();
      string filename = getActiveFileName(fileType.bin);
      string appfilename = edsPath + "\\SWMM\\swmm5.exe";
      string inpfilename = Path.ChangeExtension(filename, "inp");
      string rptfilename = Path.ChangeExtension(filename, "rpt");
      string outfilename = Path.ChangeExtension(filename, "out");
      addCommentMessage("Eliminazione precedente simulazione");
      // The old report and output files are deleted first, so the later existence test on the .out
      // file reflects this run only.
      System.IO.File.Delete(rptfilename);
      System.IO.File.Delete(outfilename);
      addCommentMessage("Creazione file .INP");
      executeProcess = 10;
      executeProcessLabel = "Creazione file .INP in corso...";
      try
      {
        // Building the model also fills the swmm field that loadOutput reads further down.
        SWMM swmm = makeModelSWMM(null);
        System.IO.File.WriteAllLines(inpfilename, swmm.getAsInpFile());
      }
      catch (Exception e)
      {
        addError("SWMM di schematizzazione: " + e);
        return messages;
      }
      addCommentMessage("Esecuzione processo esterno swmm5");
      Process proc = new Process();
      proc.StartInfo.FileName = appfilename;
      // swmm5.exe receives input, report and output paths, each quoted so paths containing spaces
      // stay whole.
      proc.StartInfo.Arguments = "\"" + inpfilename + "\" \"" + rptfilename + "\" \"" + outfilename + "\"";
      proc.StartInfo.UseShellExecute = false;
      proc.StartInfo.RedirectStandardOutput = true;
      executeProcess = 30;
      executeProcessLabel = "Esecuzione processo esterno...";
      addCommentMessage("Module: " + proc.StartInfo.FileName);
      addCommentMessage("Arguments: " + proc.StartInfo.Arguments);
      proc.Start();
      // Standard output is read to the end before WaitForExit. Waiting first can block once the
      // redirected output buffer fills.
      string result = proc.StandardOutput.ReadToEnd();
      addCommentMessage(result);
      proc.WaitForExit();
      executeProcess = 80;
      executeProcessLabel = "Processo eseguito...";
      if (!File.Exists(outfilename))
      {
        addCommentMessage("File .out inesistente");
        if (File.Exists(rptfilename)) addCommentMessage("Aprire il file .rpt");
      }
      else
      {
        try
        {
          // A non-zero return from loadOutput is reported as the SWMM error code and ends the run.
          int ret = swmm.loadOutput(File.Open(outfilename, FileMode.Open));
          if (ret != 0)
          {
            addError("SWMM Errore: " + ret);
            return messages;
          }
          addCommentMessage("Calcolo con SWMM avvenuto con successo");
          executeProcess = 85;
          executeProcessLabel = "Esportazione simulazione...";
          addCommentMessage("Esportazione simulazione da swmm");
          executeProcess = 95;
          executeProcessLabel = "Caricamento simulazione...";
          addCommentMessage("Caricamento simulazione in EvnoVo");
          getResultsSWMM(swmm);
        }
        catch (Exception err) { addError("Errore: " + err.Message); }
      }
      executeProcess = 100;
      executeProcessLabel = "Pronto";
      return messages;
    }

    public bool SaveAsSWMMInp(string filename, Dictionary<string,string> options)
    {
      string[] ObjSWMM = null;
      try
      {
        SWMM swmm = makeModelSWMM(options);
        ObjSWMM = swmm.getAsInpFile();
      }
      catch (Exception e)
      {
        // A modelling error is shown to the user and returns false, and nothing is written.
        csiActionCommand.ShowMessage(this, this, "Errore di schematizzazione del modello: " + e.Message);
        return false;
      }
      if (ObjSWMM != null) File.WriteAllLines(filename, ObjSWMM);
      else return false;
      return true;
    }
    private SWMM makeModelSWMM(Dictionary<string,string> options)
    {
      // Fills the shared snapshots before any helper runs.
      territorio = (csiTerritorio)getTerritorio();
      calcOptions = (csiCalcoloReteFognatura)getObject(csiType.CALCOLORETEFOGNATURA, 1);
      areeColanti=getObjects(csiType.AREACOLANTE);
      collettori = getObjects(csiType.COLLETTORESCARICO);
      pozzetti = getObjects(csiType.POZZETTOFOGNA);

      swmm = new SWMM();
      swmm.title = "EXPORT FROM EVNOVO FOGNATURE: " + getActiveFileName(fileType.bin);
      SWMMoptions = options;
      point3D[] bounds = csiGeoControlPoint.getBounds(this, false);
      // Map extents come from the first and third of the four georeferencing bounds.
      if (bounds != null && bounds.Length == 4)
      {
        swmm.setMap(bounds[0].x, bounds[0].y, bounds[2].x, bounds[2].y);
      }
      // Order matters. makeModelLinksSWMM sets each collettore's Origine to its upstream node
      // name, which makeModelSubcatchmentSWMM uses as the outlet. makeModelOutfall adds only the
      // receiving pozzetti that the link pass has not already made outfalls.
      makeOptionsSWMM();
      makeModelLinksSWMM();
      makeModelSubcatchmentSWMM();
      makeCurvesSWMM();
      makeTimeSeriesSWMM();
      makePatternsSWMM();
      makeModelOutfall();
      return swmm;
    }
    private void getModelSWMM(SWMM swmm)
    {
      // All collettori are replaced by one per conduit name.
      clearData(csiType.COLLETTORESCARICO);
      foreach (SWMM.Conduit c in swmm.conduits)
      {
        csiCollettoreScarico collettore = csiCollettoreScarico.add(this, c.Name, null);
      }
    }
    private void getResultsSWMM(SWMM swmm)
    {
      DateTime dataIni=DateTime.Now;
      dataIni=dataIni.AddHours(ExtDateTime.getHours("0:00"));
      dataIni=dataIni.AddMinutes(ExtDateTime.getMinutes("0"));
      dataIni=dataIni.AddSeconds(swmm.reportStep);
      DateTime dataCur = DateTime.Now;
      // Results go to a .simul text file beside the binary file, which is loaded as the simulation
      // data after the old data is cleared.
      string defnetFile = Path.ChangeExtension(getActiveFileName(fileType.bin), "simul");
      TextWriter writer = File.CreateText(defnetFile);
      if (!object.Equals(writer, null))
      {
        string id, id_name;
        string valaddstr = "";
        writer.WriteLine("#Simulazione: " + swmm.title);
        writer.WriteLine("#Numero subcatchments: " + swmm.subcatchments);
        writer.WriteLine("#Numero nodes: " + swmm.nodes);
        writer.WriteLine("#Numero links: " + swmm.conduits);
        writer.WriteLine("#Numero pollutions: " + swmm.pollulants);
        writer.WriteLine("#Numero di periodi di simulazione: " + swmm.Nperiods);

        for (int h = 1; h <= swmm.Nperiods; h++)
        {
          writer.WriteLine("#Periodo: "+h);
          // Each period h is stamped REPORT_START_DATE plus h report steps, so a 300 s step gives
          // +600 s for h = 2. The stamp is formatted dd/MM/yyyy-HH:mm:ss.
          dataCur = swmm.options.REPORT_START_DATE.AddSeconds(swmm.reportStep * h);
          valaddstr = dataCur.ToString("dd/MM/yyyy-HH:mm:ss");
          //subcatchments
          for (int i = 1; i <= swmm.subcatchments.Count; i++)
          {
            id = swmm.subcIDs[i - 1].ToString();
            id_name = "";
            // Names come from the ID maps when these are filled. TryGetValue yields null for an
            // unknown ID, which the null tests before StartsWith guard against.
            if (swmm.subcNames.Count > 0)
            {
              swmm.subcNames.TryGetValue(id, out id_name);
            }

            double rainfall = swmm.subcResultData[h - 1, i - 1, 0];
            double evap = swmm.subcResultData[h - 1, i - 1, 2];
            double infil = swmm.subcResultData[h - 1, i - 1, 3];
            double runoff = swmm.subcResultData[h - 1, i - 1, 4];
            // Only subcatchments whose name starts with Area are written. Nodes are filtered the
            // same way on Pozzetto and links on CollettoreScarico.
            if (id_name!=null && id_name.StartsWith("Area")) 
            {
              writer.WriteLine(valaddstr + ";" + id_name + ";rainfall=" + rainfall.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
              writer.WriteLine(valaddstr + ";" + id_name + ";evap=" + evap.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
              writer.WriteLine(valaddstr + ";" + id_name + ";infil=" + infil.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
              writer.WriteLine(valaddstr + ";" + id_name + ";runoff=" + runoff.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
            }
          }
          //nodes
          for (int i = 1; i <= swmm.nodes; i++)
          {
            id = swmm.nodesIDs[i - 1].ToString();
            id_name = "";
            if (swmm.nodeNames.Count > 0)
            {
              swmm.nodeNames.TryGetValue(id, out id_name);
            }
            double depth = swmm.nodesResultData[h - 1, i - 1, 0];
            // head is divided by 100 before writing. Node values are written with four decimals.
            double head = swmm.nodesResultData[h - 1, i - 1, 1] / 100f;
            double volume = swmm.nodesResultData[h - 1, i - 1, 2];
            double latflow = swmm.nodesResultData[h - 1, i - 1, 3];
            double inflow = swmm.nodesResultData[h - 1, i - 1, 4];
            double overflow = swmm.nodesResultData[h - 1, i - 1, 5];
            if (id_name!=null && id_name.StartsWith("Pozzetto"))
            {
              writer.WriteLine(valaddstr + ";" + id_name + ";depth=" + ExtConvert.ToString(depth,4));
              writer.WriteLine(valaddstr + ";" + id_name + ";head=" + ExtConvert.ToString(head,4));
              writer.WriteLine(valaddstr + ";" + id_name + ";volume=" + ExtConvert.ToString(volume,4));
              writer.WriteLine(valaddstr + ";" + id_name + ";latflow=" + ExtConvert.ToString(latflow,4));
              writer.WriteLine(valaddstr + ";" + id_name + ";inflow=" + ExtConvert.ToString(inflow,4));
              writer.WriteLine(valaddstr + ";" + id_name + ";overflow=" + ExtConvert.ToString(overflow,4));
            }
          }
          //Links
          for (int i = 1; i <= swmm.conduits.Count; i++)
          {
            id = swmm.linksIDs[i - 1].ToString();
            id_name = "";
            if (swmm.linkNames.Count > 0)
            {
              swmm.linkNames.TryGetValue(id, out id_name);
            }
            //Flow
            double flow = swmm.getConvSimulMC_SEC(swmm.linksResultData[h - 1, i - 1, 0]);

            //Depth
            double depth = swmm.getConvSimulCM(swmm.linksResultData[h - 1, i - 1, 1]);

            //Velocity
            double velocity = swmm.getConvSimulM_SEC(swmm.linksResultData[h - 1, i - 1, 2]);

            //Volume
            double volume = swmm.getConvSimulM_SEC(swmm.linksResultData[h - 1, i - 1, 3]);

            //Capacity
            double capacity = swmm.getConvSimulM_SEC(swmm.linksResultData[h - 1, i - 1, 4]);
            // Link values go through the SWMM conversion helpers before writing: flow with five
            // decimals, and depth, velocity, volume and capacity with four.
            if (id_name!=null && id_name.StartsWith("CollettoreScarico"))
            {
              writer.WriteLine(valaddstr + ";" + id_name + ";flow=" + ExtConvert.ToString(flow,5));
              writer.WriteLine(valaddstr + ";" + id_name + ";depth=" + ExtConvert.ToString(depth, 4));
              writer.WriteLine(valaddstr + ";" + id_name + ";velocity=" + ExtConvert.ToString(velocity, 4));
              writer.WriteLine(valaddstr + ";" + id_name + ";volume=" + ExtConvert.ToString(volume, 4));
              writer.WriteLine(valaddstr + ";" + id_name + ";capacity=" + ExtConvert.ToString(capacity, 4));
            }
          }
        }
        writer.Close();
        clearData(csiType.SIMULAZIONE);
        csiObject obj = getObject(csiType.SIMULAZIONE);
        obj.loadExternalData(defnetFile);
      }

    }

    private bool makeModelRainGageSWMM(string raingage)
    {
      // A gauge already in the model is not added again, so several subcatchments can share it.
      if (swmm.findRainGage(raingage)!=null) return true;
      if (raingage.Equals("LeggePioggia"))
      {
        lp = (csiLeggePioggia)getObject(csiType.LEGGEPIOGGIA, 1);
        if (lp != null)
        {
          // The default duration is lp.tp in hours, and the default step is 0.08333 h, about 5
          // minutes.
          double durata = ExtDateTime.getTotalHours(lp.tp);
          double timestep = 0.08333;
          string durataoptions = "";
          string timestepoptions = "";
          string formaIeto="uniforme";
          // TryGetValue sets the out value to null when the key is missing, replacing the initial
          // default, hence the null checks. A missing formap therefore ends in the rectangular
          // hyetograph, even though formaIeto starts as uniforme.
          if (SWMMoptions!=null) SWMMoptions.TryGetValue("tp", out durataoptions);
          if (!string.IsNullOrEmpty(durataoptions)) durata = System.Convert.ToDouble(durataoptions);
          if (SWMMoptions != null) SWMMoptions.TryGetValue("dp", out timestepoptions);
          if (!string.IsNullOrEmpty(timestepoptions)) timestep = System.Convert.ToDouble(timestepoptions);
          if (SWMMoptions != null) SWMMoptions.TryGetValue("formap", out formaIeto);
          // With the first monomial law, the hyetograph's points become time series TS_LP and the
          // gauge reads it as intensity at the chosen step.
          if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[0]))
          {
            LeggePioggia anet = new LeggePioggia(lp.a, lp.n);
            Ietogramma ieto=null;
            if (formaIeto!=null && formaIeto.Equals("chicago"))
            {
              ieto = new Ietogramma(durata, timestep, anet, Ietogramma.IetoType.chicago);
            }
            else if (formaIeto != null && formaIeto.Equals("triangolare"))
            {
              ieto = new Ietogramma(durata, timestep, anet, Ietogramma.IetoType.triang);
            }
            else
            {
              ieto = new Ietogramma(durata, timestep, anet, Ietogramma.IetoType.rett);
            }
            foreach (KeyValuePair<double, double> item in ieto.F)
            {
              // Each point is keyed by its time converted with getHHMM.
              swmm.addTimeSerieTIME("TS_LP", item.Key.getHHMM(), item.Value);
            }
            swmm.addRainGageTimeSeries(raingage, "INTENSITY", timestep.getHHMM(), 1, "TS_LP");
          }
          else if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[1]))
          {
            swmm.addRainGageTimeSeries(raingage, "INTENSITY", timestep.getHHMM(), 1, "TS_LP");
          }
        }
      }
      else
      {
        // Any other name is a rain station. Its events become series TS plus the station name,
        // read at a one-hour interval; a station without events only gets a warning. The method
        // returns true in every case.
        csiStazionePioggia stazione = (csiStazionePioggia)getObject(csiType.STAZIONEPIOGGIA, "Nome", raingage);
        if (stazione != null)
        {
          string ts = "TS" + raingage;
          csiObject[] eventi = getObjects(csiType.DATOEVENTOPIOGGIA, "Stazione", stazione.Nome);
          if (eventi != null)
          {
            for (int i = 1; i <= eventi.Length; i++)
            {
              csiDatoEventoPioggia evento = (csiDatoEventoPioggia)eventi[i - 1];
              swmm.addTimeSerieTIME(ts, evento.Orario, evento.i);
            }
            swmm.addRainGageTimeSeries(stazione.Nome, "INTENSITY", "1:00", 1, ts);
          }
          else
          {
            addWarning("Mancano gli eventi nella stazione: " + stazione.Nome);
          }
        }
      }
      return true;
    }
    private void makeOptionsSWMM()
    {
      string durata = "6";
      // DurataSym sets the simulated hours. A missing key leaves null from TryGetValue, which
      // falls back to 6.
      if (SWMMoptions != null) SWMMoptions.TryGetValue("DurataSym", out durata);
      if (durata == null) durata = "6";
      // Flows in litres per second, Horton infiltration, steady routing and link offsets given as
      // elevations. makeModelLinksSWMM reads LINK_OFFSETS when it computes conduit offsets.
      swmm.options.FLOW_UNITS = "LPS";
      swmm.options.INFILTRATION = "HORTON";
      swmm.options.FLOW_ROUTING = "STEADY";
      swmm.options.LINK_OFFSETS = "ELEVATION";
      swmm.options.FORCE_MAIN_EQUATION = "H-W";
      swmm.options.IGNORE_RAINFALL = false;
      swmm.options.IGNORE_SNOWMELT = false;
      swmm.options.IGNORE_GROUNDWATER = false;
      swmm.options.IGNORE_ROUTING = false;
      swmm.options.IGNORE_QUALITY = false;
      swmm.options.SKIP_STEADY_STATE = false;
      // Start and end both use the current date. The end time is built from durata, and the
      // report, wet, dry and routing steps are five minutes.
      swmm.options.START_DATE = DateTime.Now;
      swmm.options.START_TIME = "00:00:00";
      swmm.options.END_DATE = DateTime.Now;
      swmm.options.END_TIME = string.Format("{0:2}:00:00",durata);
      swmm.options.REPORT_START_DATE = swmm.options.START_DATE;
      swmm.options.REPORT_START_TIME = swmm.options.START_TIME;
      swmm.options.REPORT_STEP = "00:05";
      swmm.options.WET_STEP = "00:05";
      swmm.options.DRY_STEP = "00:05";
      swmm.options.ROUTING_STEP = "00:05";
      swmm.options.LENGTHENING_STEP = 0;
      swmm.options.VARIABLE_STEP = 0.75;
      swmm.options.INERTIAL_DAMPING = "NONE";
      swmm.options.NORMAL_FLOW_LIMITED = "BOTH";
      swmm.options.MIN_SURFAREA = 0;
      swmm.options.MIN_SLOPE = 0;
      swmm.options.TEMPDIR = "";
    }
    private void makeCurvesSWMM()
    {
      csiObject[] obj=getObjects(csiType.CURVATABELLA);
      if(obj!=null)
      {
        foreach (csiObject o in obj)
        {
          csiCurveTab curveObj = o as csiCurveTab;
          string tipo=curveObj.Tipo;
          // Pump type3 becomes PUMP3: the prefix Pump type is nine characters long, so
          // Substring(9) keeps only the digit.
          if (tipo.StartsWith("Pump type")) tipo = "PUMP" + tipo.Substring(9);
          if(curveObj.Curva!=null)
          {
            SWMM.Curve c = new SWMM.Curve(curveObj.Nome, tipo);
            for (int i = 1; i <= curveObj.Curva.Count; i++)
            {
              c.addPoint(curveObj.Curva[i - 1].value1, curveObj.Curva[i - 1].value2);
            }
            swmm.curves.Add(c);
          }
        }
      }
    }
    private void makeTimeSeriesSWMM()
    {
      csiObject[] obj=getObjects(csiType.TIMESERIE);
      if(obj!=null)
      {
        foreach (csiObject o in obj)
        {
          csiTimeSerie tSeriesObj = o as csiTimeSerie;
          if(tSeriesObj.Serie!=null)
          {
            for (int i = 1; i <= tSeriesObj.Serie.Count; i++)
            {
              TimeValue t = (TimeValue)tSeriesObj.Serie[i - 1];
              new SWMM.TimeSerie(tSeriesObj.Nome, t.data.ToShortDateString(), "", "0", t.value);
            }
          }
        }
      }
    }
    private void makePatternsSWMM()
    {
      csiObject[] obj=getObjects(csiType.TIMEPATTERN);
      if(obj!=null)
      {
        foreach (csiObject o in obj)
        {
          csiTimePattern tPatternObj = o as csiTimePattern;
          string tipo=tPatternObj.Tipo;
          if(tPatternObj.Pattern!=null)
          {
            // Each pattern keeps its stored type text and its multipliers in order.
            SWMM.Pattern p = new SWMM.Pattern(tPatternObj.Nome, tipo);
        
            for (int i = 1; i <=tPatternObj.Pattern.Count; i++)
            {
              p.Multiplier.Add(tPatternObj.Pattern[i - 1].value);
            }
            swmm.patterns.Add(p);
          }
        }
      }
    }
    private void makeModelSubcatchmentSWMM()
    {
      string linkName = "";
      string raingagename = curRainGage;
      string ric = "";
      // Defaults for every subcatchment: slope 0.01, subarea values 0.01, 0.1, 0.05, 0.05 and 25
      // with routing OUTLET, and Horton values 3, 0.5, 4, 7 and 0. The area loop resets them for
      // each area.
      double a=0, b=0,A=0,sl=0.01,ria=0,sla=0.01,Na=0.1,Npa=0.05,Sa=0.05,Za=25;
      string routingType="OUTLET";
      double maxin=3;
      double minin=0.5;
      double kd=4;
      double dd=7;
      double drint=0;
      List<string> hashExcludesAree = new List<string>();

      // With stations, every station becomes a gauge. Otherwise the rain law becomes gauge
      // LeggePioggia and is remembered in curRainGage. A gauge that cannot be added throws and
      // aborts the export.
      if (stazioni != null)
      {
        foreach (csiObject o in stazioni)
        {
          raingagename = o.getVarS("Nome");
          if (!makeModelRainGageSWMM(raingagename))
          {
            throw new Exception("Impossibile inserire il raingage: " + raingagename);
          }
        }
      }
      else
      {
        raingagename = "LeggePioggia";
        if (!makeModelRainGageSWMM(raingagename))
        {
          throw new Exception("Impossibile inserire il raingage: " + raingagename);
        }
        curRainGage = raingagename;
      }

      //Aree colanti
      if (areeColanti != null)
      {
        foreach (csiObject o in areeColanti)
        {
          linkName = "";
          raingagename = curRainGage;
          ric = "";
          a = 0;
          b = 0;
          A = 0;
          sl=0.01;
          ria=0;
          sla=0.01;
          Na=0.1;
          Npa=0.05;
          Sa=0.05;
          Za=25;
          routingType="OUTLET";
			maxin=3;
			minin=0.5;
			kd=4;
			dd=7;
			drint=0;
          csiAreaColante areaC = (csiAreaColante)o;
          // The outlet is resolved in order. A receiving collettore gives the pozzetto within 100
          // of its first vertex, or else its Origine; a receiving pozzetto gives its own name; a
          // receiving area colante gives its name. A blank or placeholder Recapito leaves no
          // outlet.
          if (!areaC.Recapito.Equals("") && !areaC.Recapito.Equals("(non assegnato)"))
          {
            csiCollettoreScarico c = (csiCollettoreScarico)getElementByLinkName(csiType.COLLETTORESCARICO, areaC.Recapito);
            if (c != null)
            {
              c.coords = c.loadCoords(0);
              csiPozzetto p = csiPozzetto.find(this, csiType.POZZETTOFOGNA, c.coords[0], 100);
              if (p != null)
              {
                ric = p.Nome;
              }
              else ric = c.Origine;
              // Collettori fed by an area are listed, so the pipe loop below does not add their
              // own Ac a second time.
              hashExcludesAree.Add(c.Nome);
            }
            else
            {
              csiPozzettoFogna p = (csiPozzettoFogna)getElementByLinkName(csiType.POZZETTOFOGNA, areaC.Recapito);
              if (p != null) ric = p.Nome;
              else
              {
                csiAreaColante ac = (csiAreaColante)getElementByLinkName(csiType.AREACOLANTE, areaC.Recapito);
                if (ac != null) ric = ac.Nome;
              }
            }
          }
          linkName = areaC.Nome;
          areaC.coords = areaC.loadCoords(0);
          if (areaC.coords != null)
          {
            // Polygon points are added even when the area gets no subcatchment.
            foreach (point3D p in areaC.coords)
            {
              SWMM.linkPoint l = new SWMM.linkPoint(areaC.Nome, p.x, p.y);
              swmm.polygons.Add(l);
            }
          }
          if (!ric.Equals(""))
          {
            // Area is divided by 10000, Phi is turned into a percentage and width is the root of
            // the surface. Surface 2500 and Phi 0.6 give 0.25, 60 and width 50.
            a = areaC.Superficie / 10000;
            b = areaC.Phi * 100;
            A = Math.Sqrt(areaC.Superficie);
            swmm.addSubcatchment(linkName, raingagename, ric, a, b, A, sl, ria, areaC.getLinkName());
            swmm.addSubarea(linkName, sla, Na, Npa, Sa, Za, routingType);
            swmm.addInfiltrationHorton(linkName, maxin, minin, kd, dd, drint);
          }
        }
      }
      //Condotte
      if (collettori != null)
      {
        foreach (csiCollettoreScarico c in collettori)
        {
          // Worked numbers for a pipe subcatchment: Ac 2500 gives area 0.25 and width sqrt(2500) =
          // 50. Phi 0.7 gives 70 (% impervious) for the second parameter.
          if (c.Ac > 0 && !hashExcludesAree.Contains(c.Nome))
          {
              linkName = c.Nome + "_Ac";
              // The outlet is the collettore's Origine, which makeModelLinksSWMM set to its
              // upstream node. An empty Origine throws.
              ric = c.Origine;
              a = c.Ac / 10000;
              b = c.Phi * 100;
              A = Math.Sqrt(c.Ac);
              sl = 0.01;
              if (ric.Equals(""))
              {
                throw new Exception("Impossibile inserire il collettore: " + linkName + " => origine sconosciuta");
              }
              swmm.addSubcatchment(linkName, raingagename, ric, a, b, A, sl, ria, c.getLinkName());
              swmm.addSubarea(linkName, sla, Na, Npa, Sa, Za, routingType);
              swmm.addInfiltrationHorton(linkName, maxin, minin, kd, dd, drint);
          }
        }
      }
    }
    private void makeModelLinksSWMM()
    {
      int Ncount = 0;
      // Manning roughness is read from parameter Kms. A value of zero throws and aborts the whole
      // model.
      string tipoCollettore = "Kms";
      if (collettori != null)
      {
        foreach (csiObject o in collettori)
        {
          Ncount++;
          double Zinl = 0;
          csiPozzettoFogna pozzetto=null;
          csiVascaAccumulo vasca = null;
          csiSollevamento sollevamento=null;
          csiCollettoreScarico collsw = (csiCollettoreScarico)o;
          csiTipologia tipol = collsw.getTipologia();
          csiForma2D formasw = tipol.Forma2D;
          collsw.coords = collsw.loadCoords(0);
          string linkName="";
          double Height = 0;
          // LinkOffset is the section height requested in m. A zero height only produces a
          // warning.
          double LinkOffset = formasw.getAltezza(uSdM_L.m);
          if (LinkOffset == 0)
          {
            addWarning("Il progetto del collettore: " + collsw.Nome + " ha altezza nulla");
          }
          double Nolosso = tipol.getParameter(tipoCollettore);
          if (Nolosso == 0)
          {
            throw new Exception("coefficiente di Manning non corretto nel collettore: " + collsw.Nome + " (" + tipol.Nome + ")");
          }
          //Definizione nodo iniziale
          point3D pbase = csiRappresentazioneMultiLinea.getFirstVertex(collsw);
          if (!Equals(pbase, null))
          {
            double zquotabase = territorio.getZ(pbase.x, pbase.y, uSdM.m,false);
            double InitOut = 0;
            double Inivoldep = 0;
            double Initxdist = 0;
            // diftopestrados is ground minus vertex z minus section height, with Zinl fixed at 0.
            // Ground 105.0, z 1.5 and height 0.4 give 103.1, and FlowQuota, ground minus that, is
            // 1.9.
            double diftopestrados = zquotabase - pbase.z - LinkOffset - Zinl;
            double FlowQuota = zquotabase - diftopestrados;
            linkName = "";
            string jini = "";
            // A junction already in the model within 1 of the vertex is reused, so connected
            // collettori share a node. Otherwise the node comes from a pozzetto (a junction, or an
            // outfall chosen by TipoRecapito when Funzione is Recapito), a storage vasca or a
            // sollevamento, or is named from the running counter, so the third collettore gets 3i
            // and 3e.
            SWMM.Junction findJunc = swmm.findJunction(pbase.x, pbase.y, 1);
            if (object.Equals(findJunc, null))
            {
              pozzetto = (csiPozzettoFogna)csiPozzetto.find(this, csiType.POZZETTOFOGNA, pbase, 1);
              if (pozzetto != null)
              {
                jini = pozzetto.Nome;
                linkName = pozzetto.getLinkName();
                if (!pozzetto.Funzione.Equals("Recapito"))
                {
                  swmm.addJunction(jini, diftopestrados, FlowQuota, InitOut, Inivoldep, Initxdist, linkName);
                }
                else if (pozzetto.TipoRecapito.Equals("Libero")) swmm.addOutfallFree(jini, diftopestrados, false, linkName);
                else if (pozzetto.TipoRecapito.Equals("Normale")) swmm.addOutfallNormal(jini, diftopestrados, false, linkName);
                else if (pozzetto.TipoRecapito.Equals("Fisso")) swmm.addOutfallFixed(jini, diftopestrados, pozzetto.fixed_stage, false, linkName);
              }
              else
              {
                vasca = (csiVascaAccumulo)csiVasca.find(this, csiType.VASCAACCUMULO, pbase, 1);
                if (vasca != null)
                {
                  jini = vasca.Nome;
                  linkName = vasca.getLinkName();
                  swmm.addStorageFunctional(jini, diftopestrados, FlowQuota, InitOut, 0, 0, 10, Initxdist, 0, linkName);
                }
                else
                {
                  sollevamento = csiSollevamento.find(this, csiType.POMPA, pbase, 1);
                  if (sollevamento != null)
                  {
                    jini = sollevamento.Nome;
                    linkName = sollevamento.getLinkName();
                    swmm.addJunction(jini, diftopestrados, FlowQuota, InitOut, Inivoldep, Initxdist, linkName);
                  }
                  else
                  {
                    jini = Ncount.ToString() + "i";
                    linkName = collsw.getLinkName();
                    swmm.addJunction(jini, diftopestrados, FlowQuota, InitOut, Inivoldep, Initxdist, linkName);
                  }
                }
              }
              // Coordinates are added only for nodes created here.
              swmm.addCoord(jini, pbase.x, pbase.y);
            }
            else
            {
              jini = findJunc.Name;
            }

            double collsw_quotabasemonte = zquotabase - collsw.coords[0].z;
            double LinkOffsetmon = Zinl;
            // With elevation offsets, the conduit offset at each end is that node's
            // diftopestrados.
            if (swmm.options.LINK_OFFSETS.StartsWith("ELEV"))
            {
              LinkOffsetmon = diftopestrados + Zinl;
            }
            //Creazione nodo finale
            linkName = "";
            point3D pend = csiRappresentazioneMultiLinea.getLastVertex(collsw);
            if (!Equals(pend, null))
            {
              double zquotaend = territorio.getZ(pend.x, pend.y, uSdM.m,false);
              double diftopestradocont = zquotaend - pend.z - LinkOffset - Zinl;
              double FlowQuota2 = zquotaend - diftopestradocont;
              double InitOut2 = 0;
              double Inivoldep2 = 0;
              double Initxdist2 = Inivoldep2 = InitOut2 = 0;
              string jfin = "";
              SWMM.Junction findJunc2 = swmm.findJunction(pend.x, pend.y, 1);
              if (object.Equals(findJunc2, null))
              {
                pozzetto = (csiPozzettoFogna)csiPozzetto.find(this, csiType.POZZETTOFOGNA, pend, 1);
                if (pozzetto != null)
                {
                  jfin = pozzetto.Nome;
                  linkName = pozzetto.getLinkName();
                  if (!pozzetto.Funzione.Equals("Recapito"))
                  {
                    swmm.addJunction(jfin, diftopestradocont, FlowQuota2, InitOut2, Inivoldep2, Initxdist2, linkName);
                  }
                  else if (pozzetto.TipoRecapito.Equals("Libero")) swmm.addOutfallFree(jfin, diftopestradocont, false, linkName);
                  else if (pozzetto.TipoRecapito.Equals("Normale")) swmm.addOutfallNormal(jfin, diftopestradocont, false, linkName);
                  else if (pozzetto.TipoRecapito.Equals("Fisso")) swmm.addOutfallFixed(jfin, diftopestradocont, pozzetto.fixed_stage, false, linkName);
                }
                else
                {
                  vasca = (csiVascaAccumulo)csiVasca.find(this, csiType.VASCAACCUMULO, pend, 1);
                  if (vasca != null)
                  {
                    jfin = vasca.Nome;
                    linkName = vasca.getLinkName();
                    swmm.addStorageFunctional(jfin, diftopestradocont, FlowQuota, InitOut2, 0, 0, 10, Initxdist2, 0, linkName);
                  }
                  else
                  {
                    sollevamento = csiSollevamento.find(this, csiType.POMPA, pend, 1);
                    if (sollevamento != null)
                    {
                      jfin = sollevamento.Nome;
                      linkName = sollevamento.getLinkName();
                      swmm.addJunction(jfin, diftopestradocont, FlowQuota2, InitOut2, Inivoldep2, Initxdist2, linkName);
                    }
                    else
                    {
                      jfin = Ncount.ToString() + "e";
                      linkName = collsw.getLinkName();
                      swmm.addJunction(jfin, diftopestradocont, FlowQuota2, InitOut2, Inivoldep2, Initxdist2, linkName);
                    }
                  }
                }
                swmm.addCoord(jfin, pend.x, pend.y);
              }
              else
              {
                jfin = findJunc2.Name;
              }

              double collsw_quotabasesbocco = zquotaend - collsw.coords[collsw.coords.Length - 1].z;
              double LinkOffsetvall = Zinl;
              if (swmm.options.LINK_OFFSETS.StartsWith("ELEV"))
              {
                LinkOffsetvall = diftopestradocont + Zinl;
              }
              swmm.addConduit(collsw.Nome, jini, jfin, collsw.Lunghezza, Nolosso, LinkOffsetmon, LinkOffsetvall, Height, collsw.getLinkName());
              // Origine is overwritten with the upstream node name, which
              // makeModelSubcatchmentSWMM reads.
              collsw.Origine = jini;

              for (int b = 2; b <= csiRappresentazioneMultiLinea.getNumVertex(collsw) - 1; b++)
              {
                point3D p = csiRappresentazioneMultiLinea.getVertex(collsw, b);
                if (!Equals(p, null))
                {
                  swmm.addVertex(collsw.Nome, p.x, p.y);
                }
              }
              // Only the exact shape Circolare cava gives a circular section, with diameter
              // diametroInterno/1000. Scatolare maps to a closed rectangle, and Trapezia to a
              // trapezoid with both trailing values 1. Any other shape throws.
              if (tipol.Forma2D.Tipo.Equals("Circolare cava"))
              {
                swmm.addXSectionCircular(collsw.Nome, collsw.diametroInterno / 1000);
              }
              else if (tipol.Forma2D.Tipo.Equals("Scatolare"))
              {
                swmm.addXSectionRectangularClosed(collsw.Nome, tipol.Forma2D.getLunghezza(uSdM_L.m), tipol.Forma2D.getLarghezza(uSdM_L.m));
              }
              else if (tipol.Forma2D.Tipo.Equals("Trapezia"))
              {
                swmm.addXSectionTrapezoidal(collsw.Nome, tipol.Forma2D.getLunghezza(uSdM_L.m), tipol.Forma2D.getLarghezza(uSdM_L.m), 1, 1);
              }
              else
              {
                throw new Exception("Sezione <" + tipol.Forma2D.Tipo + "> non disponibile nel collettore: " + collsw.Nome);
              }
            }
          }
        }
      }
      // Second pass. A junction named after a sollevamento that has one incoming and one outgoing
      // conduit is replaced by a pump from the incoming start node to the outgoing end node, and
      // both conduits and their sections are removed. A to P and P to B become pump P from A to B.
      csiObject[] sollevamenti = getObjects(csiType.POMPA);
      if (sollevamenti != null)
      {
        foreach (csiObject o in sollevamenti)
        {
          csiSollevamento sl = o as csiSollevamento;
          SWMM.Junction findjunc = swmm.findJunction(sl.Nome);
          if (findjunc != null)
          {
            SWMM.Conduit conduitIN = swmm.findConduitByEndNode(findjunc.Name);
            SWMM.Conduit conduitOUT = swmm.findConduitByStartNode(findjunc.Name);
            if (conduitIN != null && conduitOUT != null)
            {
              string N1 = conduitIN.Node1;
              string N2 = conduitOUT.Node2;
              swmm.junctions.Remove(findjunc);
              SWMM.XSection findx = swmm.findXSection(conduitIN.Name);
              swmm.conduits.Remove(conduitIN);
              if (findx != null)
              {
                swmm.xsections.Remove(findx);
              }
              findx = swmm.findXSection(conduitOUT.Name);
              swmm.conduits.Remove(conduitOUT);
              if (findx!=null)
              {
                swmm.xsections.Remove(findx);
              }
              swmm.addPump(sl.Nome, N1, N2,"PUMP",true,0,0,findjunc.Tag);
            }
          }
        }
      }
    }
    private void makeModelOutfall()
    {
        if (pozzetti != null)
        {
            foreach (csiObject obj in pozzetti)
            {
                // Receiving pozzetti not yet present as outfalls are added, with elevation equal
                // to ground minus the pozzetto z, and their coordinates are recorded.
                if (obj.getVarS("Funzione").Equals("Recapito") && swmm.findOutfall(obj.getVarS("Nome")) == null)
                {
                    csiPozzettoFogna pozzetto = obj as csiPozzettoFogna;
                    double zelev = territorio.getZ(pozzetto.getX(0), pozzetto.getY(0), uSdM.m,false) - pozzetto.getZ(0);
                    if (pozzetto.TipoRecapito.Equals("Libero"))
                        swmm.addOutfallFree(pozzetto.Nome, zelev, false, pozzetto.getLinkName());
                    else if (pozzetto.TipoRecapito.Equals("Normale"))
                        swmm.addOutfallNormal(pozzetto.Nome, zelev, false, pozzetto.getLinkName());
                    else if (pozzetto.TipoRecapito.Equals("Fisso"))
                        swmm.addOutfallFixed(pozzetto.Nome, zelev, pozzetto.fixed_stage, false, pozzetto.getLinkName());
                    swmm.addCoord(pozzetto.Nome, pozzetto.getX(0), pozzetto.getY(0));
                }
            }
        }
    }
    public override List<csiObjectMsgLink> calculate(int mode)
		{
			clearMessages();
			// Only ACT_VERIFY_CALC runs the calculation; any other mode returns a single
			// placeholder message. A missing sewer, rain law or options record returns null
			// instead of the message list.
			if(mode!=csiCommand.ACT_VERIFY_CALC) 
			{
				addMessage("...");
				return messages;
			}
			string Formula="GS";
			string Formula_Scabrezza="Kgs";
			bool bCambiaSezioni=false;
			List<string> listaTipologieElaborate=new List<string>();
			
			if(getObject(csiType.FOGNATURA,1)==null) return null;
			csiLeggePioggia leggePioggia=(csiLeggePioggia) getObject(csiType.LEGGEPIOGGIA,1);
			if(leggePioggia==null) return null;
			csiCalcoloReteFognatura calcOptions=(csiCalcoloReteFognatura) getObject(csiType.CALCOLORETEFOGNATURA,1);
			if(calcOptions==null) return null;
			// A configuration other than modello is applied for this run; at the end it is
			// restored when isEI() is true.
			if(!calcOptions.Configurazione.Equals("modello")) setConfigurationModel(calcOptions.Configurazione);
			addMessage("#ELABORAZIONE: "+getActiveFileName(fileType.bin));
			addMessage("#IMPOSTAZIONE PARAMETRI DI CALCOLO");
			csiFognatura fgn=(csiFognatura) getMainObject();
			addMessage("Tipo di fognatura: "+fgn.Tipo);
			if(!fgn.Tipo.ToLower().Equals("nera"))
			{
				addMessage("Metodo di calcolo: "+calcOptions.Metodo);
				addMessage("Precisione: "+calcOptions.Precisione);
			}
			// bCalculate stays false until the run reaches its end.
			bCalculate=false;
			if(calcOptions.Formula.Equals(FgnNet._ListofFormula[0]))
			{
				Formula="GS";
				Formula_Scabrezza="Kgs";
			}
			else if(calcOptions.Formula.Equals(FgnNet._ListofFormula[1]))
			{
				Formula="MS";
				Formula_Scabrezza="Kms";
			}
			else if(calcOptions.Formula.Equals(FgnNet._ListofFormula[2]))
			{
				Formula="CB";
				Formula_Scabrezza="Kcb";
			}
			else if(calcOptions.Formula.Equals(FgnNet._ListofFormula[3]))
			{
				Formula="CK";
				Formula_Scabrezza="Kck";
			}
			if(!fgn.Tipo.ToLower().Equals("nera"))
			{
				addMessage("Legge di pioggia: "+leggePioggia.Descrizione);
			}
			addMessage("Formula di resistenza: "+Formula);
			UpdateUtilizzoTipologie();
			csiObject[] co=getObjects(csiType.COLLETTORESCARICO);
			if(co==null||co.Length==0)
			{
				addError("La rete non ha collettori!");
				return messages;
			}
			// Solo verifica skips building and solving the network and goes straight to the
			// per-collettore checks at the end.
			if(!calcOptions.Metodo.Equals("Solo verifica"))
			{
				executeProcess=0;
				executeProcessLabel="Creazione modello di calcolo";
				addMessage("#CREAZIONE MODELLO DI CALCOLO");
				FgnNet anet=null;
				try
				{
					// The solver is created inside a try; a failure is reported and ends the run.
					anet=new FgnNet(true);
				}
				catch(Exception e)
				{
					addError("Impossibile usare il modulo di calcolo: "+e.Message);
					return messages;
				}
				// Invaso-Iannelli and Invaso-K are always available, Invaso and Corrivazione only
				// when isEI() is true. Anything else is an error, and errors stop the run before
				// solving.
				anet.setTipo(fgn.Tipo);
				anet.setPrecisione(calcOptions.Precisione);
				if(calcOptions.Metodo.Equals("Invaso-Iannelli"))
				{
					anet.setMetodoIannelli(calcOptions.Cotecchia);
				}
				else if(calcOptions.Metodo.Equals("Invaso-K"))
				{
					anet.setMetodoInvasoK(ExtStrings.indexOf(calcOptions.FormulaK,FgnNet._ListofFormulaK));
				}
				else if(csiTaskManager.isEI())
				{
					if(calcOptions.Metodo.Equals("Invaso"))
						anet.setMetodoInvaso();
					else if(calcOptions.Metodo.Equals("Corrivazione"))
						anet.setMetodoCorrivazione();
					else
						addError("Metodo di calcolo <"+calcOptions.Metodo+"> non previsto in questa versione");
				}
				else
				{
					addError("Metodo di calcolo <"+calcOptions.Metodo+"> non previsto in questa versione");
				}
				if(!fgn.Tipo.ToLower().Equals("nera"))
				{
					// When isEI() is true the extended list adds the three-parameter and VAPI
					// laws, both accepted only with Corrivazione. A nera sewer skips rain settings
					// entirely.
					string[] ListofLP=LegPio._ListofTipoLeggePioggia;
					if(csiTaskManager.isEI())
						ListofLP=LegPio._ListofTipoLeggePioggiaPlus;
					if(leggePioggia.Descrizione.Equals(ListofLP[0]))
					{
						anet.setLeggePioggiaMonomia1(leggePioggia.a, leggePioggia.n);
					}
					else if(leggePioggia.Descrizione.Equals(ListofLP[1]))
					{
						anet.setLeggePioggiaMonomia2(leggePioggia._a, leggePioggia._n, 
							leggePioggia.to, leggePioggia.a1, leggePioggia.n1);
					}
					else if(csiTaskManager.isEI())
					{
						if(leggePioggia.Descrizione.Equals(ListofLP[2]))//3 parametri
						{
							anet.setLeggePioggia3Parametri(leggePioggia.__a, leggePioggia.b, leggePioggia.m);
							if(!calcOptions.Metodo.Equals("Corrivazione"))
							{
								addError("Legge di pioggia a 3 parametri disponibile solo per il metodo della Corrivazione");
							}
						}
						else if(leggePioggia.Descrizione.Equals(ListofLP[3]))//VAPI
						{
							anet.setLeggePioggiaVAPI(leggePioggia.Compartimento, leggePioggia.ValoriVAPI);
							if(!calcOptions.Metodo.Equals("Corrivazione"))
							{
								addError("Legge di pioggia VAPI disponibile solo per il metodo della Corrivazione");
							}
						}
						else
						    addError("Legge di pioggia non supportata");
					}
					else
					    addError("Legge di pioggia non supportata");
					anet.setPuppini(leggePioggia.Puppini);
					anet.setFantoli(leggePioggia.Fantoli);
				}
				double precisione=1;
				precisione=csiParser.resolveD(this,"CalcoloReteFognatura.Kp");
				calcOptions.verifica="Verifica non disponibile";
				for(int i=1;i<=co.Length;i++) 
				{
					csiCollettoreScarico collettore=(csiCollettoreScarico)co[i-1];
					// Results from a previous run are zeroed on every collettore first, so an
					// aborted run leaves no old values behind.
					collettore.Qo=0;
					collettore.setVar("Qnt",0);
					collettore.setVar("Qntp",0);
					collettore.setVar("Qpt",0);
					collettore.setVarD("Kinvaso",0);
					collettore.setVarD("u",0);
					collettore.setVarD("tc",0);
					collettore.setVarD("GrNere",0);
					collettore.setVarD("intensità",0);
					collettore.setVarD("SumAc",0);
					collettore.setVarD("AvgPhi",0);
					collettore.setVarD("Wo",0);
					collettore.setVarD("intensità",0);
					collettore.setVarD("SumAc",0);
					collettore.setVarD("AvgPhi",0);
					collettore.setVarD("Wo",0);
					collettore.setVarD("hmin",0);
					collettore.setVarD("hnp",0);
					collettore.setVarD("Vmin",0);
					collettore.setVarD("Vnp",0);
					collettore.setVarS("VerificaIdraulica","Non disponibile");
				}
				for(int i=1;i<=co.Length;i++) 
				{
					csiCollettoreScarico collettore=(csiCollettoreScarico)co[i-1];
					string s=collettore.objectName()+"."+collettore.Nome;
					point3D pi=csiRappresentazioneMultiLinea.getFirstVertex(collettore);
					if(object.Equals(pi,null))
					{
						addError("Impossibile modellare il collettore: "+collettore.Nome);
					}
					else
					{
						// Node names use the collettore's 1-based position, and the results are
						// read back later by the same position i.
						string nomeNodoMonte=i.ToString()+"_1";
						string nomeNodoValle=i.ToString()+"_2";
						FgnNet.Picchetto p=anet.AddNodo(nomeNodoMonte,pi.x,
							pi.y, pi.z);
						if(!object.Equals(p,null))
						{
							pi=csiRappresentazioneMultiLinea.getLastVertex(collettore);
							if(!object.Equals(pi,null))
							{
								FgnNet.Picchetto p1=anet.AddNodo(nomeNodoValle,pi.x,
									pi.y, pi.z);
								if(!object.Equals(p1,null))
								{
									anet.getTrattiCount();
									csiTipologia tipologia=collettore.getTipologia();
									if(object.Equals(tipologia,null) || tipologia.Nome.Equals(""))
									{
										addError(new csiObjectMsgLink("Tipologia non definita nel collettore: "+
											collettore.Nome,collettore.csiType(),collettore.ID));
									}
									else
									{
										//Calcolo automatico lunghezza e pendenze
										if(fgn.LungCalcAutom) collettore.lunghezza_calc=collettore.Lunghezza;
										// With the automatic options on, the design length and
										// slope are copied from the geometric values before
										// validation.
										if(fgn.PendCalcAutom) collettore.pendenza_calc=collettore.pendenza;
										csiForma2D f2d=tipologia.Forma2D;
										// A length or slope of zero or below, or a type without a
										// shape, is an error, and the collettore is not added.
										if(collettore.lunghezza_calc<=0)
										{
											addError(new csiObjectMsgLink("Lunghezza di calcolo errata["+collettore.lunghezza_calc+"] nel collettore: "+
												collettore.Nome,collettore.csiType(),collettore.ID));
										}
										else if(collettore.pendenza_calc<=0)
										{
											addError(new csiObjectMsgLink("Pendenza di calcolo errata["+Math.Round(collettore.pendenza_calc)+"%] nel collettore: "+
												collettore.Nome,collettore.csiType(),collettore.ID));
										}
										else if(f2d==null)
										{
											addError(new csiObjectMsgLink("Tipologia non corretta nel collettore: "+
												collettore.Nome,collettore.csiType(),collettore.ID));
										}
										else
										{
											if(!listaTipologieElaborate.Contains(tipologia.Nome))
											{
												double tScabrezza=tipologia.getParameter(Formula_Scabrezza);
												if(tScabrezza==0)
												{
													addError("La tipologia "+tipologia.Nome+" non ha un coefficiente di scabrezza valido",
														csiType.TIPOLOGIA,collettore.getTipologia().ID);
													// continue skips the whole collettore, not just the
													// section.
													continue;
												}
												if (f2d.Tipo.StartsWith("Circolare"))
												{
													anet.AddSezioneCirc(collettore.getTipologia().Nome, f2d.getDiametroInterno(uSdM_L.m), Formula, tScabrezza);

												}
												else if (f2d.Tipo.StartsWith("Ovoidale"))
												{
													anet.AddSezioneOvoid(collettore.getTipologia().Nome, f2d.getDiametroInterno(uSdM_L.m), Formula, tScabrezza);
												}
												else if (f2d.Tipo.StartsWith("Scatolare"))
												{
													int tipofondo = 0;
													double tPendFondo = 0, tRaggioFondo = 0, tScabrezzaFondo = tScabrezza;
													tPendFondo = f2d.getPendenza();
													// Here the box bottom type comes from the shape name
													// (laterale 1, centrale 2), and the radius is half
													// the shape diameter.
													if (f2d.Tipo.Contains("laterale")) tipofondo = 1;
													else if (f2d.Tipo.Contains("centrale")) tipofondo = 2;
													if (tipofondo != 0)
													{
														tRaggioFondo = f2d.getDiametro(uSdM_L.m) / 2;
														tScabrezzaFondo = tScabrezza * tipologia.getParameter("RSFondello");
													}
													anet.AddSezioneScat(tipologia.Nome, tipofondo, f2d.getLunghezza(uSdM_L.m),
														f2d.getAltezza(uSdM_L.m),
														tPendFondo, tRaggioFondo, Formula, tScabrezza, tScabrezzaFondo);
												}
												else
												{
													if (f2d.Tipo.Equals("Trapezia"))
													{
														if (csiTaskManager.app.getFlag("FGN.16"))
														{
															// Trapezoidal sections need flag FGN.16. The side
															// angle in degrees is passed as its tangent, so 45
															// gives 1.
															anet.AddSezioneTrap(collettore.getTipologia().Nome, f2d.getLunghezza(uSdM_L.m),
																f2d.getAltezza(uSdM_L.m), Math.Tan(f2d.getInclinazione() * Math.PI / 180),
																Formula, tScabrezza);
														}
														else
														{
															addError("La tipologia " + tipologia.Nome + " trapezia non è disponibile con la presente configurazione",
																csiType.TIPOLOGIA, collettore.getTipologia().ID);
															continue;
														}
													}
													else
													{
														addError("La tipologia " + tipologia.Forma2D.Tipo + " non è supportata",
															csiType.TIPOLOGIA, tipologia.ID);
													}

												}
												listaTipologieElaborate.Add(tipologia.Nome);
											}
											try
											{
												double ac=collettore.Ac/10000;
												double phi=collettore.Phi;
												double wp=collettore.Wp;
												double qn=collettore.Qn/1000;
												double tr=collettore.tr;
												// Nera sewers drop the rain inputs and bianca sewers
												// drop the sanitary flow Qn. Mista keeps both and
												// warns only when both are zero.
												if (fgn.Tipo.ToLower().Equals("nera")) 
												{
													ac=0;phi=0;wp=0;
													if (qn==0)
														addWarning("Collettore <"+collettore.Nome+"> con Qn=0",
															collettore.csiType(),collettore.ID);
												}
												else if (fgn.Tipo.ToLower().Equals("bianca")) 
												{
													qn=0;
													if (ac==0)
														addWarning("Collettore <"+collettore.Nome+"> con Ac=0",
															collettore.csiType(),collettore.ID);
												}
												else if (fgn.Tipo.ToLower().Equals("mista")) 
												{
													if (ac==0 && qn==0)
														addWarning("Collettore <"+collettore.Nome+"> con Qn=0 e Ac=0",
															collettore.csiType(),collettore.ID);
												}
												FgnNet.Tratto tratto=anet.AddTratto(collettore.Nome,p.Nome,p1.Nome,collettore.getTipologia().Nome,
													collettore.pendenza_calc/100,
													collettore.lunghezza_calc,
													ac,phi,wp,tr,precisione,
													qn);
												if(object.Equals(tratto,null))
												{
													addError("Impossibile inserire il collettore <"+collettore.Nome+">",
														collettore.csiType(),collettore.ID);
													return messages;
												}
												// linkName ties the solver tratto back to its
												// collettore.
												tratto.linkName=collettore.getLinkName();
											}
											catch(Exception e)
											{
												addError("Impossibile inserire il collettore <"+collettore.Nome+">: "+e.Message,
													collettore.csiType(),collettore.ID);
												return messages;
											}
											for(int k=2; k <= csiRappresentazioneMultiLinea.getNumVertex(collettore)-1; k++) 
											{
												pi=csiRappresentazioneMultiLinea.getVertex(collettore,k);
												if(!object.Equals(pi,null))
												{
													anet.AddVerticeTratto(collettore.Nome,new point3D(pi.x,pi.y,pi.z));
												}
											}
										}
									}
								}
							}
						}
					}
				}
				//Se è attiva la gerarchia delle tubazioni allora sostituisco le sezioni e le verifico
				if(csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.7"))
				{
					// With a pipe hierarchy selected, each of its types becomes a solver section,
					// and the list passed to setGerarchia lets the solver change sections.
					// bCambiaSezioni then makes the result loop rewrite tipologie that changed.
					string gerarchia=csiParser.resolve(this,"ProgettoReteFognatura.Gerarchia");
					if (!gerarchia.Equals("") && !gerarchia.Equals("(non assegnato)"))
					{
						csiGerarchiaTubazioni tubGer=(csiGerarchiaTubazioni)getObject(csiType.GERARCHIATUBAZIONI,"Nome",gerarchia);
						if(!object.Equals(tubGer,null))
						{
							List<string> sezSostenute=new List<string>();
							csiObjectInSelection[] sexs=tubGer.Elementi;
							if(!object.Equals(sexs,null))
							{
								for(int k=1;k<=sexs.Length;k++)
								{
									csiTipologia tipologia=(csiTipologia)sexs[k-1].getCsiObject(this);
									if(!object.Equals(tipologia,null))
									{
										csiForma2D f2d=tipologia.Forma2D;
										if(f2d!=null)
										{
											double tScabrezza=tipologia.getParameter(Formula_Scabrezza);
											if(tScabrezza==0)
											{
												addError("La tipologia "+tipologia.Nome+" non ha un coefficiente di scabrezza valido",
													csiType.TIPOLOGIA,tipologia.ID);
											}
											else if(tipologia.Forma2D.Tipo.StartsWith("Circolare"))
											{
												anet.AddSezioneCirc(tipologia.Nome, f2d.getDiametroInterno(uSdM_L.m), Formula, tScabrezza);
												sezSostenute.Add(tipologia.Nome);
											}
											else if(tipologia.Forma2D.Tipo.StartsWith("Ovoidale"))
											{
												anet.AddSezioneOvoid(tipologia.Nome,f2d.getDiametroInterno(uSdM_L.m), Formula, tScabrezza);
												sezSostenute.Add(tipologia.Nome);
											}
											else if(tipologia.Forma2D.Tipo.StartsWith("Scatolare"))
											{
												int tipofondo=0;
												double tPendFondo=0,tRaggioFondo=0,tScabrezzaFondo=tScabrezza;
												tPendFondo=tipologia.getParameter("PendFondo");
												if(tipologia.getParameterS("TipoFondello").Equals("laterale")) tipofondo=1;
												if(tipologia.getParameterS("TipoFondello").Equals("centrale")) tipofondo=2;
												if(tipofondo!=0)
												{
													tRaggioFondo=tipologia.getParameter("RaggioFondello");
													tScabrezzaFondo=tScabrezza*tipologia.getParameter("RSFondello");
												}
												anet.AddSezioneScat(tipologia.Nome,tipofondo, f2d.getLunghezza(uSdM_L.m), f2d.getAltezza(uSdM_L.m),
													tPendFondo, tRaggioFondo,Formula, tScabrezza, tScabrezzaFondo);
												listaTipologieElaborate.Add(tipologia.Nome);
												sezSostenute.Add(tipologia.Nome);
											}
											else
											{
												addError("La tipologia "+tipologia.Forma2D.Tipo+" non è supportata",
													csiType.TIPOLOGIA, tipologia.ID);
											}
										}
									}
								}
								if(sezSostenute.Count>0)
								{
									anet.setGerarchia(sezSostenute.ToArray());
									bCambiaSezioni=true;
								}
							}
							else
							{
								addError("Gerarchia senza elementi");
							}
						}
						else
						{
							addError("Gerarchia non corretta");
						}
					}
				}
				//Inserimento immissioni
				csiObject[] immissioni=getObjects(csiType.IMMISSIONEFOGNATURA);
				if(!object.Equals(immissioni,null) && immissioni.Length!=0)
				{
					int NTratti=anet.Tratti.Count;
					for(int i=1;i<=immissioni.Length;i++) 
					{
						csiImmissioneFognatura immissione=(csiImmissioneFognatura)immissioni[i-1];
						string s=immissione.objectName()+"."+immissione.Nome;
						point3D pi=csiRappresentazioneMultiLinea.getFirstVertex(immissione);
						if(object.Equals(pi,null))
						{
							addError("Impossibile modellare l'immissione: "+immissione.Nome);
						}
						else
						{
							// Immissioni are numbered after the existing tratti, so their node
							// names cannot collide. With 12 tratti, the first immissione uses 13_1
							// and 13_2.
							string nomeNodoMonte=(NTratti+i).ToString()+"_1";
							string nomeNodoValle=(NTratti+i).ToString()+"_2";
							FgnNet.Picchetto p=anet.AddNodo(nomeNodoMonte,pi.x,
								pi.y, pi.z);
							if(!object.Equals(p,null))
							{
								pi=csiRappresentazioneMultiLinea.getLastVertex(immissione);
								if(!object.Equals(pi,null))
								{
									FgnNet.Picchetto p1=anet.AddNodo(nomeNodoValle,pi.x,
										pi.y, pi.z);
									if(!object.Equals(p1,null))
									{
										anet.getTrattiCount();
										try
										{							
											FgnNet.Tratto tratto=null;
											// A constant immissione passes its Qp, and a rational
											// one passes area, Phi and Tc. Other types are
											// skipped.
											if(immissione.Tipo.Contains("costante"))
											{
												tratto=anet.AddTrattoImmissione(immissione.Nome,p.Nome,p1.Nome,
														immissione.Qp);
											}
											else if(immissione.Tipo.Contains("razionale"))
											{
												tratto=anet.AddTrattoImmissione(immissione.Nome,p.Nome,p1.Nome,
													immissione.Ac/10000,immissione.Phi,immissione.Tc);
											}
											else continue;//Esce dal ciclo for
											if(object.Equals(tratto,null))
											{
												addError("Impossibile inserire l'immissione <"+immissione.Nome+">",
													immissione.csiType(),immissione.ID);
												return messages;
											}
											tratto.linkName=immissione.getLinkName();
										}
										catch(Exception e)
										{
											addError("Impossibile inserire l'immissione <"+immissione.Nome+">: "+e.Message,
												immissione.csiType(),immissione.ID);
											return messages;
										}
										for(int k=2; k <= csiRappresentazioneMultiLinea.getNumVertex(immissione)-1; k++) 
										{
											pi=csiRappresentazioneMultiLinea.getVertex(immissione,k);
											if(!object.Equals(pi,null))
											{
												anet.AddVerticeTratto(immissione.Nome,new point3D(pi.x,pi.y,pi.z));
											}
										}
									}
								}
							}
						}
					}
				}
				//Inserimento scaricatori
				if(csiTaskManager.isEI())
				{
					csiObject[] scaricatori=getObjects(csiType.SCARICATORE);
					if(!object.Equals(scaricatori,null) && scaricatori.Length!=0)
					{
						int counter=0;
						for(int i=1;i<=scaricatori.Length;i++) 
						{
							csiScaricatore scaricatore=(csiScaricatore)scaricatori[i-1];
							if(!scaricatore.Disabilitato)
							{
								csiCollettoreScarico tratto=(csiCollettoreScarico)csiObjectLink.getCsiObject(this,scaricatore.Link);
								if(!object.Equals(tratto,null))
								{
									// Each enabled scaricatore is attached to the collettore its
									// link resolves to, and setScaricatori receives the number
									// attached.
									anet.AddScaricatoreTratto(scaricatore.Nome,tratto.Nome,scaricatore.QScar,scaricatore.Q);
									counter++;
								}
							}
						}
						anet.setScaricatori(counter);
					}
				}
				if(csiTaskManager.isEI())
				{
					csiObject[] pompe=getObjects(csiType.POMPA);
					if(!object.Equals(pompe,null) && pompe.Length!=0)
					{
						for(int i=1;i<=pompe.Length;i++) 
						{
							csiSollevamento pompa=(csiSollevamento)pompe[i-1];
							if(!pompa.Disabilitato)
							{
								// Pumps and laminazione tanks attach to the solver node at their
								// position. A pump without a curve is not added.
								string idp=anet.findPicchetto(pompa.getX(0),pompa.getY(0),0);
								if(idp!="")
								{
									double Lmandata=pompa.LMandata;
									double MaxAltitudePump=100;
									double MaxSpeedPump=0.001;
									double MinPressVal=0;
									if(pompa.getCurvaS()!="")
									{
										FgnNet.Sollevamento sol=anet.AddSollevamento(pompa.Nome,idp,Lmandata,MaxAltitudePump,MaxSpeedPump,MinPressVal);
										if(!object.Equals(sol,null))
										{
											sol.Curva=pompa.getCurvaS();
										}
									}
								}
								else
								{
									addMessage("Impossibile aggungere il sollevamento: "+pompa.Nome);
								}
							}
						}
					}
				}
				if(csiTaskManager.isEI())
				{
					csiObject[] vasche=getObjects(csiType.VASCALAMINAZIONE);
					if(!object.Equals(vasche,null) && vasche.Length!=0)
					{
						for(int i=1;i<=vasche.Length;i++) 
						{
							csiVascaLaminazione vasca=(csiVascaLaminazione)vasche[i-1];
							if(!vasca.Disabilitato)
							{
								string idp=anet.findPicchetto(vasca.getX(0),vasca.getY(0),0);
								if(idp!="")
								{
									anet.AddVascaLaminazione(vasca.Nome,idp,vasca.Volume,vasca.calcQscar());
								}
								else
								{
									addMessage("Impossibile aggungere la vasca di laminazione: "+vasca.Nome);
								}
							}
						}
					}
				}

				for(int i=0;i<co.Length;i++)
				{
					csiObject cmp=co[i];
					// Verify-mode checks on each collettore add errors before solving.
					csiCheck c=cmp.getCheck(csiObject.checkMode.verify);
					if(c!=null && !c.bResult)
					{
						addError(cmp.objectName()+"."+cmp.getName()+": "+c.status,cmp.csiType(),cmp.ID);
					}
				}
				// Every collettore and immissione should have become a tratto. A count mismatch is
				// reported as an internal modelling error.
				if(anet.Tratti.Count!=getDataCount(csiType.COLLETTORESCARICO)+getDataCount(csiType.IMMISSIONEFOGNATURA))
				{
					addError("Problema interno di modellazione della rete");
				}
				if(mode==csiCommand.ACT_CHECK_CALC)
				{
					if((getCountMessages(csiObjectMsgLink.Tipo.warning)+getCountMessages(csiObjectMsgLink.Tipo.error))!=0)
					{
						executeProcess=100;
						calcOptions.verifica="ATTENZIONE CI SONO WARNINGS E/O ERRORI";
						addCommentMessage(calcOptions.verifica);
						return messages;
					}
				}
				// Any error stops the run before solving, and the options record shows why.
				if(getCountMessages(csiObjectMsgLink.Tipo.error)>0)
				{
					executeProcess=100;
					calcOptions.verifica="ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
					addCommentMessage(calcOptions.verifica);
					return messages;
				}
				addMessage("Numero di tratti: "+anet.Tratti.Count);
				addMessage("Numero di nodi: "+anet.Picchetti.Count);
				executeProcess=30;
				executeProcessLabel="Calcolo rete";
				try
				{
					addMessage("#ELABORAZIONE DELLA RETE");
					// The solver log is saved both on success and after a failure.
					anet.Calculate();
					anet.saveLog(getTempPath()+getActiveFileName(fileType.etc)+getModelExt()+".log");
				}
				catch(Exception e)
				{
					int objt=0;
					int IDt=0;
					// Solver errors that carry an object name are linked to the collettore with
					// that name, and the error code chooses the message.
					if(!anet.err.objName.Equals(""))
					{
						csiObject cmp=getObject(csiType.COLLETTORESCARICO,"Nome",anet.err.objName);
						if(cmp!=null)
						{
							objt=cmp.csiType();
							IDt=cmp.ID;
						}
					}
					if(anet.err.errno==FgnNet.Err.NonConverge)
					{
						addError("Non converge nel tratto: <"+anet.err.objName+"> "+anet.err.msg,
							objt,IDt);
					}
					else if(anet.err.errno==FgnNet.Err.SezInsuffQPioggia)
					{
						addError("Sezione insufficiente nel tratto: <"+anet.err.objName+"> "+anet.err.msg,
							objt,IDt);
					}
					else if(anet.err.errno==FgnNet.Err.SezInsuffQmax)
					{
						addError("Sezione insufficiente nel tratto: <"+anet.err.objName+"> "+anet.err.msg,
							objt,IDt);
					}
					else if(anet.err.errno==FgnNet.Err.BiforcateStructure)
					{
						addError("Rete biforcata: <"+anet.err.objName+"> "+anet.err.msg,
							objt,IDt);
					}
					else
					{
						addError("Errore di calcolo: "+e.Message);
					}
					anet.saveLog(getTempPath()+getActiveFileName(fileType.etc)+getModelExt()+".log");
					return messages;
				}
				executeProcess=60;
				executeProcessLabel="Calcolo portate";
				addMessage("Calcolo portate nei collettori");
				// tcMax and QoMax collect the largest critical duration and total flow over all
				// collettori for the summary messages.
				double tcMax=0;
				double QoMax=0;
				string QoMaxName="";
				for(int i=1;i<=co.Length;i++) 
				{
					csiCollettoreScarico collettore=(csiCollettoreScarico)co[i-1];
					if(bCambiaSezioni)
					{
						// When the hierarchy changed a section, the collettore takes the new
						// tipologia name and the change is listed.
						string old=collettore.getTipologia().Nome;
						string newV=anet.getSezTratto(i);
						if(!newV.Equals(old)) 
						{
							collettore.Tipologia=getTipologia(newV,true).Nome;
							addMessage("Modificata tipologia: "+old+"=>"+newV);
						}
					}
					// Sanitary flows from the solver are multiplied by 1000, mirroring the
					// division by 1000 applied to Qn on input.
					collettore.setVar("Qnt",anet.getSumQnTratto(i)*1000);
					collettore.setVar("Qntp",anet.getSumQnpTratto(i)*1000);
					collettore.setVar("Qpt",anet.getQpTratto(i));
					double Qt=anet.getQtotTratto(i);
					collettore.setVarD("Qo",Qt);
					if(Qt > QoMax)
					{
						QoMax=Qt;
						QoMaxName=collettore.Nome;
					}
					collettore.setVarD("Kinvaso",anet.getKinvasoTratto(i));
					collettore.setVarD("u",anet.getUTratto(i));
					collettore.setVarD("tc",anet.getDurataCriticaTratto(i));
					if(collettore.tc>tcMax)
						tcMax=collettore.tc;
					collettore.setVarD("GrNere",anet.getGrnTratto(i)*100);
					if(!fgn.Tipo.ToLower().Equals("nera"))
					{
						collettore.setVarD("intensità",anet.getIntensitàTratto(i));
						collettore.setVarD("SumAc",anet.getSumAcTratto(i));
						collettore.setVarD("AvgPhi",anet.getAvgPhiTratto(i));
						collettore.setVarD("Wo",anet.getWoTratto(i));
					}
					else
					{
						collettore.setVarD("intensità",0);
						collettore.setVarD("SumAc",0);
						collettore.setVarD("AvgPhi",0);
						collettore.setVarD("Wo",0);
					}
					if(!fgn.Tipo.ToLower().Equals("bianca"))
					{
						collettore.setVarD("hmin",anet.gethnTratto(i)*100);
						collettore.setVarD("hnp",anet.gethnpTratto(i)*100);
						collettore.setVarD("Vmin",anet.getVnTratto(i));
						collettore.setVarD("Vnp",anet.getVnpTratto(i));
					}
					if(csiTaskManager.isEI())
					{
						if(!anet.getScaricatoreTratto(i).Equals(""))
						{
							csiScaricatore scaricatore=(csiScaricatore)getObject(csiType.SCARICATORE,
								"Nome",anet.getScaricatoreTratto(i));
							if(scaricatore!=null)
							{
								scaricatore.setVar("Qs",anet.getQtotscarTratto(i));
							}
						}
					}
				}
				if(csiTaskManager.isEI())
				{
					csiObject[] pompe=getObjects(csiType.POMPA);
					if(!object.Equals(pompe,null) && pompe.Length!=0)
					{
						for(int i=1;i<=pompe.Length;i++) 
						{
							csiSollevamento pompa=(csiSollevamento)pompe[i-1];
							if(!pompa.Disabilitato)
							{
								// Pumped and released flows are read back by object name.
								pompa.Qsoll=anet.getQSollevata(pompa.Nome);
							}
						}
					}
				}
				if(csiTaskManager.isEI())
				{
					csiObject[] vasche=getObjects(csiType.VASCALAMINAZIONE);
					if(!object.Equals(vasche,null) && vasche.Length!=0)
					{
						for(int i=1;i<=vasche.Length;i++) 
						{
							csiVascaLaminazione vasca=(csiVascaLaminazione)vasche[i-1];
							if(!vasca.Disabilitato)
							{
								vasca.Qscar=anet.getQVascaScaricata(vasca.Nome);
							}
						}
					}
				}
				if(QoMaxName!="")
				{
					// Below 1, the peak is shown multiplied by 1000 as l/sec, so 0.235 becomes
					// 235.
					if(QoMax<1)
						addMessage( "Qmax: " +(QoMax*1000).ToString("0.##")+ " l/sec nel tratto: " + QoMaxName);
					else
						addMessage( "Qmax: " +QoMax.ToString("0.##")+ " mc/sec nel tratto:" + QoMaxName);
				}
				if(!fgn.Tipo.ToLower().Equals("nera") && tcMax > 0)
				{
					addMessage("Tempo di corrivazione del bacino: "+tcMax.ToString("0")+" minuti");
				}
				if(csiTaskManager.isEI())
				{
					// When isEI() is true, the largest duration is stored as Tc on the project
					// record.
					csiProgettoReteFognatura pRete=(csiProgettoReteFognatura)getObject(csiType.PROGFOGNATURA,1);
					if(pRete!=null)
					{
						pRete.setVar("Tc",tcMax);
					}
				}
				executeProcess=80;
				executeProcessLabel="Verifica idraulica elementi";
				addMessage("Verifica idraulica elementi");
			}
			// The check loop runs for every method; with Solo verifica, veridr runs first. Vmax,
			// Vmin, Grmax and Grmin each apply only when set above zero.
			for(int i=1;i<=co.Length;i++) 
			{
				csiCollettoreScarico collettore=(csiCollettoreScarico)co[i-1];
				if(calcOptions.Metodo.Equals("Solo verifica"))
					collettore.veridr();
				csiVerifica verifica=collettore.getVerifica(0);
				if(verifica!=null)
				{
					if(calcOptions.Vmax>0)
					{
						double v=collettore.getVarD("V");
						if(v>calcOptions.Vmax)
						{
							// The first failed limit replaces the status text, and later failures
							// are appended after a space.
							string str="V>Vmax("+v.ToString("0.##")+">"+calcOptions.Vmax.ToString()+")";
							if(verifica.bResult)
							{
								verifica.bResult=false;
								verifica.status=str;
							}
							else
							{
								verifica.status+=" "+str;
							}
						}
					}
					if(calcOptions.Vmin>0)
					{
						double v=collettore.getVarD("Vmin");
						// Vmin normally tests the stored Vmin; a Tipo equal to bianca tests V
						// instead.
						if(fgn.Tipo.Equals("bianca")) v=collettore.getVarD("V");
						if(v<calcOptions.Vmin)
						{
							string str="V<Vmin("+v.ToString("0.##")+"<"+calcOptions.Vmin.ToString()+")";
							if(verifica.bResult)
							{
								verifica.bResult=false;
								verifica.status=str;
							}
							else
							{
								verifica.status+=" "+str;
							}
						}
					}
					if(calcOptions.Grmax>0)
					{
						if(collettore.getVarD("Gr")>calcOptions.Grmax)
						{
							string str="Gr>Grmax("+collettore.getVarD("Gr").ToString("0.##")+">"+calcOptions.Grmax.ToString()+")";
							if(verifica.bResult)
							{
								verifica.bResult=false;
								verifica.status=str;
							}
							else
							{
								verifica.status+=" "+str;
							}
						}
					}
					if(calcOptions.Grmin>0)
					{
						if(collettore.getVarD("Gr")<calcOptions.Grmin)
						{
							string str="Gr>Grmin("+collettore.getVarD("Gr").ToString("0.##")+"<"+calcOptions.Grmin.ToString()+")";
							if(verifica.bResult)
							{
								verifica.bResult=false;
								verifica.status=str;
							}
							else
							{
								verifica.status+=" "+str;
							}
						}
					}
					collettore.setVarS("VerificaIdraulica",verifica.status);
					// Failed collettori become linked warnings; passing ones run veridr again.
					if(!verifica.bResult)
					{
						addWarning(collettore.objectName()+"."+collettore.Nome+": "+verifica.status,
							collettore.csiType(),collettore.ID);
					}
					else
						collettore.veridr();
				}
			}
			executeProcess=100;executeProcessLabel="";
			int Nwarnings=getCountMessages(csiObjectMsgLink.Tipo.warning);
			int Nerrors=getCountMessages(csiObjectMsgLink.Tipo.error);
			// The summary writes the error and avvertenze counts into verifica, or Verifica OK
			// when there are none.
			if(Nerrors>0 && Nwarnings>0) calcOptions.verifica="ATTENZIONE "+Nerrors+" errori "+Nwarnings+" avvertenze";
			else if(Nerrors>0) calcOptions.verifica="ATTENZIONE "+Nerrors+" errori";
			else if(Nwarnings>0) calcOptions.verifica="ATTENZIONE "+Nwarnings+" avvertenze";
			else calcOptions.verifica="Verifica OK";
			bCalculate=true;
			if(csiTaskManager.isEI() && !calcOptions.Configurazione.Equals("modello")) restoreModel(calcOptions.Configurazione);
			return messages;
		}
		public override void makePoints()
		{
			territorio=(csiTerritorio) getTerritorio();
			if(territorio==null) return;
			csiObject[] co=getObjects(csiType.COLLETTORESCARICO);
			if(co!=null) 
			{
				foreach(csiCollettoreScarico k in co) 
				{
					point3D[] coords=k.loadCoords(0);
					// Every vertex of a collettore with at least two vertices gets a topographic
					// point at ground elevation unless one already lies within 1. Georeferenced
					// points are also updated from the CAD coordinates.
					if((coords != null) && (coords.Length >= 2)) 
					{
						for(int i=1; i <= coords.Length; i++) 
						{
							csiPuntoTopografico p=csiPuntoTopografico.find(this,coords[i-1],1);
							if(p==null)
							{
								double pz=territorio.getZ(coords[i-1].x,coords[i-1].y,uSdM.m,false);
								point3D pd=new point3D(coords[i-1].x,coords[i-1].y,pz);
								p=csiPuntoTopografico.add(this,"",pd);
								if(p!=null && p.isGis()) csiGeoreferenziazione.updateObjByCAD(this,p,pd);
							}
						}
					}
				}
			}
		}

		public override void alignSR(int start_drawmode)
		{

		}


    public override bool IsComputoStandard() { return true; }

    public override void makeStandardComputo()
    {
      csiCategoriaElencoPrezzi.add(this, "Tubazioni");
      csiCategoriaElencoPrezzi.add(this, "Pozzetti");
      csiCategoriaElencoPrezzi.add(this, "Scavi");
      csiCategoriaComputo.add(this,"Condotte");
      csiCategoriaComputo.add(this,"Pozzetti");
      csiCategoriaComputo.add(this,"Scavi");
      // Fognatura models in the list first turn their used tipologie into price items, then this
      // component's own tipologie follow. An item is added only when none with that name exists
      // yet.
      csiObject[] list = getObjects(csiType.MODELLO);
      if (list != null)
      {
        foreach (csiObject o in list)
        {
          csiModel modObj = o as csiModel;
          if (modObj.Tipo == "Fognatura")
          {
            csiComponent comp = modObj.getComponent();
            if (comp != null)
            {
              comp.UpdateUtilizzoTipologie();
              csiObject[] tipologie = comp.getObjects(csiType.TIPOLOGIA);
              if (tipologie != null)
              {
                foreach (csiObject obj in tipologie)
                {
                  csiTipologia tipologia = obj as csiTipologia;
                  if (tipologia.Utilizzata && ((csiVoceElencoPrezzi)getObject(csiType.VEP, "Nome", tipologia.Nome) == null))
                  {
                    string categoria = "";
                    // CollettoreScarico types go to Tubazioni and PozzettoFogna types to Pozzetti;
                    // other elements get no price item.
                    if (tipologia.Elemento.Equals("CollettoreScarico")) categoria = "Tubazioni";
                    else if (tipologia.Elemento.Equals("PozzettoFogna")) categoria = "Pozzetti";
                    if (!categoria.Equals(""))
                      csiVoceElencoPrezzi.add(this, tipologia.Nome, categoria, tipologia.Descrizione, tipologia.Udm, tipologia.Costo);
                  }
                }
              }
            }
          }
        }
      }
      UpdateUtilizzoTipologie();
      csiObject[] tips = getObjects(csiType.TIPOLOGIA);
      if (tips != null)
      {
        foreach (csiObject o in tips)
        {
          csiTipologia tipologia = o as csiTipologia;
          if (tipologia.Utilizzata && ((csiVoceElencoPrezzi)getObject(csiType.VEP, "Nome", tipologia.Nome) == null))
          {
            string categoria = "";
            if (tipologia.Elemento.Equals("CollettoreScarico")) categoria = "Tubazioni";
            else if (tipologia.Elemento.Equals("PozzettoFogna")) categoria = "Pozzetti";
            if (!categoria.Equals(""))
              csiVoceElencoPrezzi.add(this, tipologia.Nome, categoria, tipologia.Descrizione, tipologia.Udm, tipologia.Costo);
          }
        }
        // Profile tratti add the excavation item S1, priced 20 per mc.
        if (getDataCount(csiType.TRATTOPROFILO) > 0)
          csiVoceElencoPrezzi.add(this, "S1", "Scavi", "Scavo a sezione obbligata", "mc", 20);
      }
      // Computation criteria are created only when at least one price item exists: length for
      // collettori, one per pozzetto and Vscavo for profile tratti.
      if (getDataCount(csiType.VEP) > 0)
      {
        csiCriterioComputo.add(this, "CollettoreScarico", "", "", "Lunghezza", "Condotte");
        csiCriterioComputo.add(this, "PozzettoFogna", "", "", "1", "Pozzetti");
        csiCriterioComputo.add(this, "TrattoProfilo", "S1", "", "Vscavo", "Scavi");
      }
      else
      {
        csiActionCommand.ShowMessage(this, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
      }

    }
    private csiObject findNearestElementi(point3D pt, double prec)
		{
			// Returns the first match in this order: pozzetto, laminazione tank, scaricatore,
			// pump, each searched within prec.
			csiObject obj = csiPozzetto.find(this,csiType.POZZETTOFOGNA, pt, prec);
			if(Equals(obj,null))
				obj=csiVasca.find(this,csiType.VASCALAMINAZIONE,pt,prec);
			if(Equals(obj,null))
				obj=csiScaricatore.find(this,csiType.SCARICATORE,pt,prec);
			if(Equals(obj,null))
				obj=csiSollevamento.find(this,csiType.POMPA,pt,prec);
			return obj;
		}
    public void ExportToDefNet()
    {
      // Needs the ReteDeflusso domain. The new component is created at a .defnet path beside the
      // binary file, after confirming any overwrite.
      csiDomainInfo dom = csiTaskManager.findDomain("ReteDeflusso");
      if (dom != null)
      {
        string filename = System.IO.Path.ChangeExtension(getActiveFileName(fileType.bin), "defnet");
        if (System.IO.File.Exists(filename))
        {
          if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?"))
            return;
        }
        csiComponent csi = csiTaskManager.CreateNewComponent(dom, filename, false);
        if (csi != null)
        {
          // Fills the shared snapshots, stazioni included, before makeRDTratti reads them.
          territorio = (csiTerritorio)getTerritorio();
          calcOptions = (csiCalcoloReteFognatura)getObject(csiType.CALCOLORETEFOGNATURA, 1);
          collettori = getObjects(csiType.COLLETTORESCARICO);
          pozzetti = getObjects(csiType.POZZETTOFOGNA);
          stazioni = getObjects(csiType.STAZIONEPIOGGIA);
          clearMessages();
          makeRDTratti(csi);
          if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            csiActionCommand.ShowMessageList(this, this);
        }
      }
    }
    private void makeRDTratti(csiComponent csi)
    {
      int Ncount = 0;
      double precision = 0.5;
      string tipoCollettore = "";
      // The roughness parameter follows the formula name: Hazen gives Khw, Gauckler gives Kgs and
      // Darcy gives Kdw. With no match the name stays empty.
      if (calcOptions.Formula.Contains("Hazen"))
      {
        tipoCollettore = "Khw";
      }
      else if (calcOptions.Formula.Contains("Gauckler"))
      {
        tipoCollettore = "Kgs";
      }
      else if (calcOptions.Formula.Contains("Darcy"))
      {
        tipoCollettore = "Kdw";
      }
      csiRDRete rete = (csiRDRete)csi.getMainObject();
      if (rete == null)
      {
        csiActionCommand.ShowMessage(this, this, "Impossibile esportare la rete");
        return;
      }
      rete.Precisione = calcOptions.Precisione;

      // With no stations, the rain law is written to the first RDPIOGGIA record, which is created
      // as LeggePioggia if absent, with a one-hour duration and a five-minute step.
      if (stazioni == null || stazioni.Length == 0)
      {
        csiLeggePioggia lp = (csiLeggePioggia)getObject(csiType.LEGGEPIOGGIA, 1);
        if (lp != null)
        {
          csiRDPioggia rd = (csiRDPioggia)csi.getObject(csiType.RDPIOGGIA,1);
          if (rd == null) rd = csiRDPioggia.add(csi, "LeggePioggia");
          if (rd != null)
          {
            rd.Formato = "Legge di pioggia";
            rd.TipoLegPio = lp.Descrizione;
            rd.tp = "01:00";
            rd.dp = "00:05";
            rd.a = lp.a;
            rd.n = lp.n;
          }
        }
      }
      if (collettori != null)
      {
        foreach (csiObject o in collettori)
        {
          Ncount++;
          string ninit = "";
          string nend = "";
          double diffsfioroalroghezza = 0.1;
          csiObject pozzoCompleto = null;
          csiCollettoreScarico collsw = (csiCollettoreScarico)o;
          collsw.coords = collsw.loadCoords(0);
          double LinkOffset = collsw.getTipologia().Forma2D.getAltezza(uSdM_L.m);
          if (LinkOffset == 0)
          {
            addWarning("Il progetto del collettore: " + collsw.Nome + " ha altezza nulla");
          }
          double Nolosso = collsw.getTipologia().getParameter(tipoCollettore);
          // A zero roughness adds an error and ends the export at this collettore.
          if (Nolosso == 0)
          {
            addError("coefficiente di scabrezza non corretto nel collettore: " + collsw.Nome);
            return;
          }
          point3D pbase = csiRappresentazioneMultiLinea.getFirstVertex(collsw);
          if (pbase != null)
          {
            double zquotabase = territorio.getZ(pbase.x, pbase.y, uSdM.m,false);
            // Node level is ground minus vertex z minus section height minus 0.1. Ground 105.0, z
            // 1.5 and height 0.4 give 103.0.
            double diftopestrados = zquotabase - pbase.z - LinkOffset - diffsfioroalroghezza;
            // An existing node within 0.5 is reused. Otherwise the nearest pozzetto, tank,
            // scaricatore or pump supplies the name, but only a pozzetto creates a node; with
            // nothing nearby, a node is created under the next free name.
            csiRDNodo rDNodo = csiRDNodo.find(csi, act_Export2Excel, new point3D(pbase), precision);
            if (rDNodo == null)
            {
              pozzoCompleto = findNearestElementi(pbase, precision);
              if (pozzoCompleto != null)
              {
                ninit = pozzoCompleto.getVarS("Nome");
                string linkNameOfPoz = pozzoCompleto.getLinkName();
                if (pozzoCompleto.csiType() == csiType.POZZETTOFOGNA)
                {
                  rDNodo = csiRDNodo.add(csi, ninit, pbase.x, pbase.y, "", "", (diftopestrados), 0, 0, 0, 0);
                  if (rDNodo != null)
                  {
                    rDNodo.Tipo = "pozzetto";
                    rDNodo.Stile = "Nodo";
                  }
                }
              }
              else
              {
                ninit = csi.getNextName(act_Export2Excel, "");
                string linkNameOfPoz = collsw.getLinkName();
                rDNodo = csiRDNodo.add(csi, ninit, pbase.x, pbase.y, "", "", (diftopestrados), 0, 0, 0, 0);
                if (rDNodo != null)
                {
                  rDNodo.Tipo = "pozzetto";
                  rDNodo.Stile = "Nodo";
                }
              }
            }
            else
            {
              ninit = rDNodo.getVarS("Nome");
            }

            point3D pend = csiRappresentazioneMultiLinea.getLastVertex(collsw);
            if (pend != null)
            {
              double zquotaend = territorio.getZ(pend.x, pend.y, uSdM.m,false);
              double diftopestradocont = zquotaend - pend.z - LinkOffset - diffsfioroalroghezza;
              csiRDNodo rDNodoEend = csiRDNodo.find(csi, act_Export2Excel, new point3D(pend), precision);
              if (rDNodoEend == null)
              {
                pozzoCompleto = findNearestElementi(pend, precision);
                if (pozzoCompleto != null)
                {
                  nend = pozzoCompleto.getVarS("Nome");
                  string linkNameOfPoz = pozzoCompleto.getLinkName();
                  if (pozzoCompleto.csiType() == csiType.POZZETTOFOGNA)
                  {
                    rDNodoEend = csiRDNodo.add(csi, nend, pend.x, pend.y, "", "", (diftopestradocont), 0, 0, 0, 0);
                    if (rDNodoEend != null)
                    {
                      rDNodoEend.Tipo = "pozzetto";
                      rDNodoEend.Stile = "Nodo";
                    }
                  }
                }
                else
                {
                  nend = csi.getNextName(act_Export2Excel, "");
                  string linkNameOfPoz = collsw.getLinkName();
                  rDNodoEend = csiRDNodo.add(csi, nend, pend.x, pend.y, "", "", (diftopestradocont), 0, 0, 0, 0);
                  if (rDNodoEend != null)
                  {
                    rDNodoEend.Tipo = "pozzetto";
                    rDNodoEend.Stile = "Nodo";
                  }
                }
              }
              else
              {
                nend = rDNodoEend.getVarS("Nome");
              }
              double collsw_quotabasesbocco = zquotaend - collsw.coords[collsw.coords.Length - 1].z;
              csiTipologia tipologia = collsw.getTipologia();
              if (tipologia == null || tipologia.Forma2D==null)
              {
                addError(String.Format("Il collettore {0} non ha una tipologia assegnata!",collsw.Nome));
                continue;
              }
              // The tratto keeps the full collettore polyline.
              csiRDTratto rDTratto = csiRDTratto.add(csi, collsw.Nome, ninit, nend,
                new System.Collections.Generic.List<point3D>(collsw.loadCoords(0)));
              if (rDTratto != null)
              {
                rDTratto.Tipo = "collettore";
                // Round and ovoid-like shapes take inner height from diametro minus twice spessore
                // in mm, so 400 and 20 give 0.36. Box, rectangular and trapezoidal shapes use net
                // height and width, and trapezoidal shapes also take the side slope.
                if (tipologia.Forma2D.Tipo.StartsWith("Circolare"))
                {
                  rDTratto.Forma = "Circolare";
                  rDTratto.Altezza = ((double)collsw.diametro - 2 * collsw.spessore) / 1000;
                }
                else if (tipologia.Forma2D.Tipo.StartsWith("Ovoidale"))
                {
                  rDTratto.Forma = "Ovoidale";
                  rDTratto.Altezza = ((double)collsw.diametro - 2 * collsw.spessore) / 1000;
                }
                else if (tipologia.Forma2D.Tipo.StartsWith("Svizzera"))
                {
                  rDTratto.Forma = "Svizzera";
                  rDTratto.Altezza = ((double)collsw.diametro - 2 * collsw.spessore) / 1000;
                }
                else if (tipologia.Forma2D.Tipo.StartsWith("Ribassata"))
                {
                  rDTratto.Forma = "Ribassata";
                  rDTratto.Altezza = ((double)collsw.diametro - 2 * collsw.spessore) / 1000;
                }
                else if (tipologia.Forma2D.Tipo.StartsWith("Scatolare"))
                {
                  rDTratto.Forma = "Scatolare";
                  rDTratto.Altezza = tipologia.Forma2D.getAltezzaNetta(uSdM_L.m);
                  rDTratto.Larghezza = tipologia.Forma2D.getLarghezza(uSdM_L.m);
                }
                else if (tipologia.Forma2D.Tipo.StartsWith("Rettangolare"))
                {
                  rDTratto.Forma = "Rettangolare";
                  rDTratto.Altezza = tipologia.Forma2D.getAltezzaNetta(uSdM_L.m);
                  rDTratto.Larghezza = tipologia.Forma2D.getLarghezza(uSdM_L.m);
                }
                else if (tipologia.Forma2D.Tipo.StartsWith("Trapezia"))
                {
                  rDTratto.Forma = "Trapezia";
                  rDTratto.Altezza = tipologia.Forma2D.getAltezzaNetta(uSdM_L.m);
                  rDTratto.Larghezza = tipologia.Forma2D.getLarghezza(uSdM_L.m);
                  rDTratto.PendSponde = tipologia.Forma2D.getInclinazione();
                 }
                rDTratto.Stile = "Tratto";
                rDTratto.Lunghezza = collsw.getLunghezza(false);
                rDTratto.Scabrezza = Nolosso;
                rDTratto.Qini = collsw.Qini;
                rDTratto.Qend = collsw.Qend;
                string linkName = collsw.Nome;
                double Ac =0;
                double phi =0;
                int tr =0;
                double wp =0;
                System.Collections.Generic.List<point3D> ptVert = new System.Collections.Generic.List<point3D>();
                // An area colante whose Recapito equals the collettore name supplies area, Phi and
                // outline. Otherwise the collettore's own Ac, Phi, tr and Wp are used with an
                // empty outline.
                csiAreaColante acObj = (csiAreaColante)getObject(csiType.AREACOLANTE, "Recapito", collsw.Nome);
                if (acObj != null)
                {
                  Ac = acObj.Superficie;
                  phi = acObj.Phi;
                  ptVert.AddRange(acObj.loadCoords(0));
                }
                else
                {
                  Ac = collsw.Ac;
                  phi = collsw.Phi;
                  tr = collsw.tr;
                  wp = collsw.Wp;
                }
                csiRDBacino rDBacino = csiRDBacino.add(csi, linkName + "_Bac", "", rDNodo.Nome, ptVert);
                if (rDBacino != null)
                {
                  rDBacino.Pioggia = "LeggePioggia";
                  rDBacino.Area = Ac;
                  // Width is the root of the area, so 2500 gives 50.
                  rDBacino.Larghezza = Math.Sqrt(Ac);
                  rDBacino.Phi = phi;
                  rDBacino.Tr = tr;
                  rDBacino.Wp = wp;
                  rDBacino.Pendenza = 0.01;
                  // The same Phi as percent as the SWMM export.
                  rDBacino.PercAreaImp = phi * 100;
                  // The remaining basin values are the same numbers the SWMM export uses for
                  // subarea and Horton infiltration.
                  rDBacino.KImp = 0.01;
                  rDBacino.KPerm = 0.1;
                  rDBacino.DImp = 0.05;
                  rDBacino.DPerm = 0.05;
                  rDBacino.ZDImp = 25;
                  rDBacino.KDecay = 4;
                  rDBacino.DryTime = 7;
                  rDBacino.InfilIni = 3;
                  rDBacino.InfilEnd = 0.5; 
                }
              }
            }
          }
        }
      }
      return;
    }

    public List<csiObjectMsgLink> verificaRicoprimenti(int mode)
    {
      clearMessages();
      double rMin = csiParser.resolveD(this, "ProgettoReteFognatura.RicMin");
      double rMax = csiParser.resolveD(this, "ProgettoReteFognatura.RicMax");
      csiObject[] ret = getObjects(csiType.COLLETTORESCARICO);
      if (ret != null)
      {
        for (int i = 1; i <= ret.Length; i++)
        {
          csiCollettoreScarico cc = ret[i - 1] as csiCollettoreScarico;
          if (cc != null)
          {
            point3D[] coords = cc.loadCoords(0);
            if (coords != null)
            {
              // Each vertex z is compared with RicMin and RicMax. A value outside the range
              // produces a message with the 1-based vertex index and z rounded to two decimals.
              for (int j = 1; j <= coords.Length; j++)
              {
                double z = coords[j - 1].z;
                if (z < rMin)
                {
                  addMessage(string.Format("Collettore {0} vertice {1}: ricoprimento troppo esiguo {2} m", cc.Nome, j, Math.Round(z, 2)));
                }
                else if (z > rMax)
                {
                  addMessage(string.Format("Collettore {0} vertice {1}: ricoprimento troppo elevato {2} m", cc.Nome, j, Math.Round(z, 2)));
                }
              }
            }
          }
        }
      }
      return messages;
    }

    public List<csiObjectMsgLink> verificheStatiche(int mode)
    {
      clearMessages();
      // Records matching ID>1 are removed before new ones are added.
      clearData(csiType.VERIFICASTATICATUBO,"ID>1");
      double rVS= csiParser.resolveD(this, "ProgettoReteFognatura.RicVS");
      csiObject[] ret = getObjects(csiType.COLLETTORESCARICO);
      int i1 = 0;
      if (ret != null)
      {
        for (int i = 1; i <= ret.Length; i++)
        {
          csiCollettoreScarico cc = ret[i - 1] as csiCollettoreScarico;
          if (cc != null)
          {
            point3D[] coords = cc.loadCoords(0);
            if (coords != null)
            {
              for (int j = 1; j <= coords.Length; j++)
              {
                double z = coords[j-1].z;
                // A check is added for every vertex whose z is at most RicVS, and reload and
                // recalc fill it before the message is written.
                if(z<=rVS)
                {
                  csiVerificaStaticaTubo vs = csiVerificaStaticaTubo.add(this, cc, j);
                  if (vs != null) { 
                    vs.reload();
                    vs.recalc("");
                    // i1 is pre-incremented inside the arguments, so messages are numbered from 1
                    // and the last number equals the final total.
                    addMessage(string.Format("{4}-Verifica sul collettore {0} vertice {1}: diametro {2} mm ricoprimento {3} m", cc.Nome, j, vs.diametro,Math.Round(vs.Hr,2),++i1));
                  }
                }
              }
            }
          }
        }
      }
      addMessage("Aggiunte " + i1 + " verifiche");
      return messages;
    }
  }
}
