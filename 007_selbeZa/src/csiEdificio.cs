/*
 * Models a building as a rectangular or polyline footprint that owns floors (type 400), units
 * (type 406) and stairs (type 544), stored as variables and coordinates in the component's data
 * rows. A wizard round trip fills the shared static _data: getWizardData copies the current
 * building into it, and setWizardData clears the child tables and rebuilds the floors, stairs,
 * lift and units from it. Geometry helpers derive size, area, height and elevation from the
 * footprint and the floors. Command, export and drawing methods expose the building in lists and
 * the CAD view. The nested converter supplies the drop-down lists for the string properties, using
 * static lists shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Serialization;
using Google.Maps;
using Google.Maps.StaticMaps;
using System.IO;
using Newtonsoft.Json;

using selbeZa;

namespace selbeZa
{
	/// <summary>
	/// Descrizione di csiEdificio.
	/// </summary>
	public class csiEdificio:csiFacilityPart,ICsiPolyline
	{
		/// <summary>
		/// The letter prefixes make the alphabetical order of the category names fix the order of
		/// the property groups.
		/// </summary>
		public const string catGenerale = "A) Generale";
		public const string catPosizione = "B) Posizione";
		public const string catGeometria = "C) Geometria";
		public const string catCaratteristiche = "D) Caratteristiche";
		public const string catAnagrafica = "E) Anagrafica";
		public const string catMillesimi = "M) Tabelle millesimali";
		public const string catStime = "S) Stime";
		public static bool bDisegna3D = true;
		/// <summary>
		/// Accepted values for Copertura; the getter falls back to the first entry and the setter
		/// ignores anything not in this list.
		/// </summary>
		public static string[] _ListofTipoCopertura = {"piana","falde inclinate"};
		public static string[] _ListofTipoForma = {"semplice","composta"};
		/// <summary>
		/// Filled and refreshed by checkPiani and checkVani through component.fillStringList, so
		/// they stay null until those run.
		/// </summary>
		public static string[] _ListofPiani = null;
		public static string[] _ListofVani = null;
		/// <summary>
		/// Static, so it holds the category most recently set on any building; the converter reads
		/// it to choose the Tipo list.
		/// </summary>
		public static string _Categoria = "Residenziale";
	
		/// <summary>
		/// Static and shared: getWizardData builds it only on the first call and reuses it
		/// afterwards, and setWizardData replaces it with the object it receives.
		/// </summary>
		public static csiWizardDataEdiMod _data = null;
		public static bool bShowWizard = true;
		
		// valori di default delle labels di coefficienti
		public static string[] _ListofLivelloAmbiente = null;
		public static string[] _ListofParcheggiAmbiente = null;
		public static string[] _ListofVerdeAmbiente = null;
		public static string[] _ListofServiziAmbiente = null;

		/// <summary>
		/// These lists, like the environment lists above, are what the converter offers for the
		/// matching coefficient properties; a null list gives an empty drop-down.
		/// </summary>
		public static string[] _ListofStatoEdificio = null;
		public static string[] _ListofTipologiaEdificio = null;
		public static string[] _ListofDotazioneEdificio = null;
		
		/// <summary>
		/// Cached territory; init reads it as object 1 of type 113, while setWizardData and
		/// getViewName reload it from component.getTerritorio().
		/// </summary>
		private csiTerritorio territorio = null;
		
		/// <summary>
		/// Does not call init, so territorio and coords stay unloaded until init or a geometry
		/// method loads them.
		/// </summary>
		public csiEdificio(csiComponent component) : base(component)
		{
			
		}
		
		/// <summary>
		/// Always runs init, which loads the territory and footprint and applies the component
		/// defaults.
		/// </summary>
		public csiEdificio(csiComponent component, int index) : base(component,index)
		{ 
			init();
		}
		
		/// <summary>
		/// Same as the two-argument constructor, but init runs only when bInit is true.
		/// </summary>
		public csiEdificio(csiComponent component, int index,bool bInit) : base(component,index)
		{
			if(bInit) init();
			
		}
		
		/// <summary>
		/// The territory must be loaded before anything calls getZo, which reads its elevation. The
		/// footprint comes from coordinate set 0.
		/// </summary>
		public override void init()
		{
			territorio = (csiTerritorio)component.getObject(113,1);
			
			coords = loadCoords(0);
			
			component.setDefault(this);
			
			// stime immobiliari
			if(getExt().Equals("stima"))
			{
				// For the "stima" extension, the building coefficients are set first. Then each
				// label still at "(non assegnato)" is replaced by the label whose coefficient is
				// 1.0, so every estimate starts from the neutral value.
				csiProgettoStiImm.setEDICoeff(component);
				if(DotazioniEdificio.Equals("(non assegnato)")) DotazioniEdificio = csiCoefficienteEdificioStiImm.getCoeffLabel(component,"Dotazioni",1.0);
				if(StatoEdificio.Equals("(non assegnato)")) StatoEdificio = csiCoefficienteEdificioStiImm.getCoeffLabel(component,"Stato",1.0);
				if(TipologiaEdificio.Equals("(non assegnato)")) TipologiaEdificio = csiCoefficienteEdificioStiImm.getCoeffLabel(component,"Tipologia",1.0);
				if(ServiziAmbiente.Equals("(non assegnato)")) ServiziAmbiente = csiCoefficienteTerritorioStiImm.getCoeffLabel(component,"Servizi",1.0);
				if(ParcheggiAmbiente.Equals("(non assegnato)")) ParcheggiAmbiente = csiCoefficienteTerritorioStiImm.getCoeffLabel(component,"Parcheggi",1.0);
				if(VerdeAmbiente.Equals("(non assegnato)")) VerdeAmbiente = csiCoefficienteTerritorioStiImm.getCoeffLabel(component,"Verde",1.0);
				if(LivelloAmbiente.Equals("(non assegnato)")) LivelloAmbiente = csiCoefficienteTerritorioStiImm.getCoeffLabel(component,"Ambiente",1.0);
			}
		

		}
		
		/// <summary>
		/// copyFrom runs before the new name is assigned. If Nome is still empty at that point,
		/// copyFrom stops after copying the properties and does not offer to copy floors.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			
			copyFrom(component.getObject(this.csiType()));
			
			Nome = component.getNextName(csiType());
			
			CoeffGlobale = 1;
		}
		
		public override bool showWizard()
		{
			return bShowWizard;
		}
		
		/// <summary>
		/// On the first call, Nome comes from the active file name, and a single subcomponent may
		/// add its own defaults. Later calls overwrite the name, description, flags, footprint size
		/// and floor count from this building, and always enable the stair and lift option.
		/// </summary>
		public override object getWizardData()
		{
			if(_data==null)
			{
				_data = new csiWizardDataEdiMod(component);
				
				_data.Nome = component.getActiveFileName(2);
				if(component.subComponents.Count==1)
					if(component.subComponents[0]!=null)
						component.subComponents[0].initWizardData(_data);   
			}
			else
			{
				_data.Nome = Nome;
				_data.Descrizione = Descrizione;
				
				_data.bCondominio = Condominio;
				_data.Tipo = Tipo;
				_data.Struttura = Struttura;
				
				_data.ediLx = Lunghezza;
				_data.ediLy = Larghezza;
				
				_data.nPiani = component.getDataCount(400);
				
				_data.bMakeAscensoriScale = true;
			}	
		
			return _data;
		}
		
		/// <summary>
		/// Rebuilds the building's children from the wizard data. Floors are created before the
		/// stairs and lift because those read floor names back by index. Heights are divided by 100
		/// before storage, the same factor getH and getLunghezza apply in the other direction.
		/// </summary>
		public override void setWizardData(object data)
		{
			territorio = (csiTerritorio)component.getTerritorio();
			
			_data = (csiWizardDataEdiMod)data;
			
			double quota = 0;

			// Every child table the wizard regenerates is emptied first, so running the wizard
			// twice replaces the children instead of duplicating them.
			component.clearData(405);
			component.clearData(401);
			component.clearData(402);
			component.clearData(403); 
			component.clearData(400);
			component.clearData(406);  
			component.clearData(544);  
			component.clearData(545);  
			
			Nome = _data.Nome;
			Descrizione = _data.Descrizione;
			Indirizzo = _data.Indirizzo;
			
			// allinea l'edificio al centro del territorio
			double cx = _data.ediLx/2;
			double cy = _data.ediLy/2;

			// Centres the footprint inside the territory. Example: territory 100×60 and building
			// 20×10 give cx=40, cy=25. Without a territory the corner is half the building size,
			// here (10,5).
			if(territorio!=null)
			{
				cx = (territorio.Lunghezza-_data.ediLx)/2;
				cy = (territorio.Larghezza-_data.ediLy)/2;
			}

			// Counter-clockwise rectangle at z=0, saved as coordinate set 0 and reused as the
			// outline of every floor.
			coords = new point3D[4];
			coords[0] = new point3D(cx,cy,0);
			coords[1] = new point3D(cx+_data.ediLx,cy,0);
			coords[2] = new point3D(cx+_data.ediLx,cy+_data.ediLy,0);
			coords[3] = new point3D(cx,cy+_data.ediLy,0);

			saveCoords(0,coords);
			
			Condominio = _data.bCondominio;
			
			Categoria = _data.Categoria;
			Tipo = _data.Tipo;
			Struttura = _data.Struttura;
			
			// getZo needs both the saved coords and a territory, so without a territory the ground
			// elevation is set to 0.
			if(territorio!=null) 
				QuotaPC = getZo(coords[0].x,coords[0].y);
			else
				QuotaPC = 0;
			
			csiPiano piano;
			
			// piani

			if(_data.bInterrato)
			{
				// The basement sits below ground: quota_pc is minus its own height, so its top
				// lies at elevation 0.
				piano = new csiPiano(component);
				piano.createDataRow();
				piano.setDefault();
				piano.Nome = "Interrato";
				piano.h = _data.hInterrato/100;
				piano.hSolaio = _data.hSolaio/100;
				piano.quota_pc = -_data.hInterrato/100;
				piano.saveCoords(0,coords);
				component.addNewObject(piano);
			} 
			
			// Example with nPiani=3, hPiano=300 and hSolaio=30: floors PianoTerra, Piano1 and
			// Piano2, each with h=3 and hSolaio=0.3, at quota_pc 0, 3.3 and 6.6.
			for(int u=1;u<=_data.nPiani;u++)
			{
				piano = new csiPiano(component);
				
				piano.createDataRow();
				
				piano.setDefault();
				
				if(u==1) piano.Nome = "PianoTerra";
				else piano.Nome = "Piano" + (u-1).ToString();
				
				piano.h = _data.hPiano/100;

				piano.quota_pc = quota;
				piano.hSolaio = _data.hSolaio/100;
				
				// imposta geometria
				piano.saveCoords(0,coords);
				
				component.addNewObject(piano);
				
				// Each floor starts where the previous floor and its slab end, so the running
				// quota also gives the attic's base (9.9 in the example above).
				quota += piano.h+piano.hSolaio;
			}
			
			// The attic reloads the building outline from storage rather than reusing the local
			// array; both hold the rectangle saved above.
			if(_data.bMansarda)
			{
				piano = new csiPiano(component);
				piano.createDataRow();

				piano.setDefault();
				
				piano.Nome = "Mansarda";

				piano.h = _data.hMansarda/100;
				piano.hSolaio = _data.hSolaio/100;
				
				piano.quota_pc = quota;

				piano.saveCoords(0,loadCoords(0));
				
				component.addNewObject(piano);
			}	
			
			// vani Ascensore/scale
			if(_data.bMakeAscensoriScale)
			{
				// A stair or lift is created only when exactly one is requested; other counts
				// create none here.
				if(_data.nScale==1)
				{
					csiVanoScala vs = new csiVanoScala(component);
					vs.createDataRow();
					
					vs.setDefault();
					
					vs.Tipologia = component.getDefaultTipologia(vs.csiType()).Nome;
					
					// The stair spans from the floor at index 1 to the one at index nPiani, so
					// those floors must already have been added.
					vs.daPiano = component.getObject(400,1).getVarS("Nome");
					vs.aPiano = component.getObject(400,_data.nPiani).getVarS("Nome");
				
					component.addNewObject(vs);
				}
				
				// The lift is created only together with a single stair.
				if(_data.nAscensori==1&&_data.nScale==1)
				{ 
					csiVanoAscensore va = new csiVanoAscensore(component);
					va.createDataRow();
					
					va.setDefault();
					
					va.Nome = "A";
					va.Tipologia = component.getDefaultTipologia(va.csiType()).Nome;
					
					va.daPiano = component.getObject(400,1).getVarS("Nome");
					va.aPiano = component.getObject(400,_data.nPiani).getVarS("Nome");
				
					component.addNewObject(va);
				} 
			}	
				
			// unità immobiliari
			if(_data.bMakeUnità&&_data.nUnità==1)
			{
				// A single unit takes every value straight from the wizard. Its main area is 0 and
				// its commercial area is the one entered.
				csiUnitaImmobiliare ui = new csiUnitaImmobiliare(component);
				ui.createDataRow();
				
				ui.setDefault();
				
				ui.Nome = _data.NomeUnità;
				ui.Descrizione = _data.DescrizioneUnità;
				ui.Piano = _data.PianoUnità;
				ui.Interno = _data.InternoUnità;
				
				if(_data.nScale==1) ui.Scala = "A";
				
				ui.SupPrincipale = 0;
				ui.SupComm = _data.SupCommUnità;
				ui.Prezzo = _data.PrezzoUnità;
				ui.Rn = _data.RnUnità;
				component.addNewObject(ui);
			}	
			else if(_data.bMakeUnità&&_data.nUnità>1)
			{
				// Each unit gets an equal share of the gross area of all floors. Example: 20×10
				// footprint, 3 floors, 12 units gives supVirt=50.
				double supVirt = _data.ediLx*_data.ediLy*_data.nPiani/_data.nUnità;
				
				// Units per floor, truncated. When the ground floor holds no units (uiPT false),
				// they are spread over one floor fewer.
				double nupiano = (int)(_data.nUnità/_data.nPiani);

				if(!_data.uiPT) nupiano = (int)(_data.nUnità/(_data.nPiani-1));

				// Units per floor per stair. With 12 units, 3 floors and 2 stairs, this is 4/2=2.
				double uscala = nupiano/_data.nScale;
				
				for(int ks=1;ks<=_data.nScale;ks++)
				{
					// Stair letters start at 'A' (character code 65), so stair 1 is A and stair 2
					// is B. Unit names become A1, A2, … B1, ….
					char cs = Convert.ToChar(65+ks-1);
					
					// Each stair gets nUnità/nScale units, numbered from 1 again for every stair.
					for(int uu=1;uu<=_data.nUnità/_data.nScale;uu++)
					{
						csiUnitaImmobiliare ui = new csiUnitaImmobiliare(component);
						ui.createDataRow();
							
						ui.setDefault();
						
						ui.Nome = cs+uu.ToString();

						ui.Descrizione = "Unità n°" + uu.ToString() + " scala " + cs;
						
						// The floor number is uu/uscala rounded up. With uscala=2: uu=1 and 2 give
						// 1, uu=3 and 4 give 2, uu=5 and 6 give 3. When the ground floor has no
						// units, every result moves up by one.
						int np = Convert.ToInt16(Math.Truncate((double)uu/(double)uscala));
						
						if(uu%(double)uscala > 0) 
							np++;
												
						if(!_data.uiPT) 
							np++;
						
						// np=1 maps to PianoTerra and np=k to Piano(k-1). Units whose number falls
						// beyond nPiani are skipped and never added.
						if(np==1) ui.Piano = "PianoTerra";
						
						else if(np>1&&np<=_data.nPiani)
							ui.Piano = "Piano"+(np-1).ToString();
						else
							continue;
						
						ui.Interno = uu.ToString();
						ui.Scala = cs.ToString();
						
						ui.setVar("SupVirtuale",supVirt);
						
						ui.Tabelle = "A";
						
						ui.SupPrincipale = supVirt;
						ui.SupComm = supVirt;
						
						component.addNewObject(ui);
					}
					
				}
			}
			
			//cantinole
			if(_data.bMakeUnità)
			{
				// Cellars, shops and garages are each placed on PianoTerra, named with a prefix
				// and a running number, and tied to this building's Nome.
				for(int u=1;u<=_data.nCantinole;u++)
					csiUnitaImmobiliare.add(component,"C"+u.ToString(),"Cantinola n°"+u.ToString(),Nome,"1","PianoTerra","");
			}
			
				
			//negozi
			if(_data.bMakeUnità)
			{
				for(int u=1;u<=_data.nNegozi;u++)
					csiUnitaImmobiliare.add(component,"N"+u.ToString(),"Negozio n°"+u.ToString(),Nome,"1","PianoTerra","");	
			}
			
			//box
			if(_data.bMakeUnità)
			{
				for(int u=1;u<=_data.nBox;u++)
					csiUnitaImmobiliare.add(component,"Box"+u.ToString(),"Box n°"+u.ToString(),Nome,"1","PianoTerra","");	
			}
			
			//vani delle unità
			if(_data.bMakeVaniUnità)
			{
				for(int u=1;u<=component.getDataCount(406);u++)
				{
					csiUnitaImmobiliare ui = (csiUnitaImmobiliare)component.getObject(406,u);
					
				}
				
			}
			
			// With a single subcomponent, it gets the same wizard data last, after the building's
			// children exist.
			if(component.subComponents.Count==1) 
				component.subComponents[0].applyWizardData(_data);   
		}
		
		public override bool includiInTavola()
		{
			return false;
		}
		
		/// <summary>
		/// Copies the descriptive and coefficient properties from another building. When not
		/// loading a file and the source is a saved, named building, it may also clone the source's
		/// floors and stairs, with the user's consent, and relink them to this building.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			
			csiEdificio edificio = (csiEdificio)csiObj;
			
			Anno =  edificio.Anno;
			Indirizzo =  edificio.Indirizzo;
			
			// non si può caricare la provincie se non ce ne sono in lista
			setVar("Comune",edificio.Comune);
			setVar("Prov",edificio.Prov);
			
			Categoria =  edificio.Categoria;
			Struttura =  edificio.Struttura;
			Tipo =  edificio.Tipo;
			Costruttore =  edificio.Costruttore;
			
			Nord =  edificio.Nord;
			
			Lat =  edificio.Lat;
			Long =  edificio.Long;
			
			Descrizione = edificio.Descrizione;
			
			LivelloAmbiente = edificio.LivelloAmbiente;
			VerdeAmbiente = edificio.VerdeAmbiente;
			ParcheggiAmbiente = edificio.ParcheggiAmbiente;
			ServiziAmbiente = edificio.ServiziAmbiente;
			DotazioniEdificio = edificio.DotazioniEdificio;
			StatoEdificio = edificio.StatoEdificio;
			TipologiaEdificio = edificio.TipologiaEdificio;

			// Without a name of its own, this building cannot be set as the owner of copied
			// floors, so the copy stops here.
			if(Nome.Equals("")) return;
			
			// se la form viene aperta non interagisce col clone come reference
			if(!csiComponent.bLoading&&edificio.ID!=0&&!edificio.Nome.Equals(""))
			{
				// piani dell'edificio
				csiObject[] ps = component.getObjects(400,"Edificio",edificio.Nome);
				// Asks only when the source has floors; the prompt shows how many floors will be
				// copied.
				if(ps!=null&&ps.Length>0)
				{
					if(!edificio.Nome.Equals("")&&csiActionCommand.ShowQueryYesNo(component,this,"Copiare anche i piani("+ps.Length.ToString()+") e le scale?"))
				   	{
						foreach(csiObject obj in ps)
						{
							// Each copied floor keeps the source's name, outline, elevation and
							// heights, and is reassigned to this building's name.
							csiPiano piano = obj as csiPiano;
								
							// copia piani
							csiPiano piano2 = csiPiano.add(component,piano.Nome,piano.loadCoords(0),piano.quota_pc,piano.h,piano.hSolaio);
								
							if(piano2!=null)
							{
						   		piano2.Edificio = this.Nome;
							}
				   		}
					
				   		// copia scale
						ps = component.getObjects(544,"Edificio",edificio.Nome);
						// Stairs are copied only after the user has agreed to copy the floors, and
						// only by name.
						if(ps!=null&&ps.Length>0)
						{
							foreach(csiObject obj in ps)
							{
								csiVanoScala scala = obj as csiVanoScala;
								
								csiVanoScala scala2 = csiVanoScala.add(component,scala.Nome);
								
								if(scala2!=null)
								{
									scala2.Edificio = this.Nome;
								}
							} 	
						}


					}
		
				}
			}
		}

		
		public override bool isSingle()
		{
			return true;
		}
		
		public override  string objectName()
		{
			return "Edificio";
		}
		
		public override int csiType()
		{
			return 408;
		}
		
		public override int getIcon(int mode)
		{
			return 194;
		}
		
		public override string getName()
		{
			return Nome;
		}
		
		public override string getGeometryType(string viewtype)
		{
			return "areale";
		}
		
		public override int csiParent()
		{
			return 113;
		}
		
		/// <summary>
		/// A territory's view name takes precedence. Otherwise a shared CAD file is used: as given
		/// if it includes a directory, else joined to the active directory and name. Example with
		/// no shared file: folder part "dir\\" and name "casa" give "dir\\casa.Edificio.dwg".
		/// </summary>
		public override string getViewName(csiDrawMode mode)
		{
			territorio = (csiTerritorio)component.getTerritorio();
			
			if(territorio!=null)
				return territorio.getViewName(mode);
			
			
			
			// se è stato definito uno shared cad allora ritorna questo...
			string shared = component.getSharedCad(this,mode);
			
			if(shared.Equals(""))
				return component.getActiveFileName(3)+component.getActiveFileName(2)+
					"." + objectName()+ ".dwg";
			else
			{
				if(!Path.GetDirectoryName(shared).Equals(""))
					return shared;
				else
					return component.getActiveFileName(3) + component.getActiveFileName(2)+ "\\" + shared;
			}
		}
		
		/// <summary>
		/// On insert the duplicate-name check runs first, so a new building cannot reuse an
		/// existing name. In every mode an empty name is rejected.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			if(mode==csiObject.checkMode.insert&&component.getDataCount(this.csiType(),"Nome",Nome)>0)
				return csiCheck.getFalse("Nome già utilizzato");
			else if(Nome.Equals(""))
				return csiCheck.getFalse("Nome non assegnato");
			else
				return csiCheck.getTrue();
		}

		public override string getTooltip(csiDrawMode mode)
		{
			return Nome + "(" + Altezza + " m)";
		}
		
		public string getShapeType()
		{
			return "Rettangolare";
		}
		
		public string getShapesType()
		{
			return "Rettangolare";
		}
		
		public uSdM_L getUnit()
		{
			return uSdM_L.m;
		}
		
		public bool bViewOrigin()
		{
			return true;
		}

		/// <summary>
		/// The two creation choices are offered only for drawmode 0; other modes get null.
		/// </summary>
		public override string[] getNewObjectList(int drawmode)
		{
			if(drawmode==0)
				return new string[2]{"Crea da polilinee","Definisci sagoma"};
			
			return null;
		}

		public override csiRifInfo getRif()
		{
			throw new Exception("csiEdificio.getRif()");
		}
		
		public override csiRifInfo getRif(double x,double y)
		{
			throw new Exception("csiEdificio.getRif(x,y)");
		}
		
		public override csiRifInfo getChildRif()
		{
			throw new Exception("csiEdificio.getChildRif()");
		}

		/// <summary>
		/// For Costruttore the user picks from the anagrafica list and the chosen Nominativo is
		/// returned, or "" when cancelled. Any other property keeps the value passed in.
		/// </summary>
		public override string find(object sender,string varname,string value)
		{
			if(varname.Equals("Costruttore"))
			{
				csiAnagrafica obj = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"),this,"Seleziona da lista anagrafica",100,"",true,component.getCmpArchivio("anagrafica"),false);
				if(!object.Equals(obj,null))
					return obj.Nominativo;
				else
					return "";
			}
			
			return value;
		}

		/// <summary>
		/// The coordinate and generic properties are always hidden. The estimate labels and
		/// coefficients are hidden as well unless the extension is "stima".
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> ls = new List<string>();
			ls.AddRange(new string[]{"Tipologia","Costo","Tags","TipoElemento","Disabilitato","Stile","X","Y","Z","XLog","YLog","ZLog","X2","Y2","CoordinateLog","Lng"});
			
			if(!getExt().Equals("stima"))
				ls.AddRange(new string[]{"DotazioniEdificio","StatoEdificio","LivelloAmbiente","ParcheggiAmbiente","VerdeAmbiente","ServiziAmbiente","TipologiaEdificio","CoeffAlfa","CoeffBeta","CoeffGlobale"});
			
			return ls.ToArray();
		}

		/// <summary>
		/// For the "condo" and "stima" extensions, a new building is created through the wizard
		/// that onAlternativeNewObject opens.
		/// </summary>
		public override bool isAlternativeNew()
		{
			return getExt().Equals("condo")||getExt().Equals("stima");
		}
		
		public override void onAlternativeNewObject()
		{
			csiActionCommand.ShowWizard(component,this,csiType(),0);

 		}

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		
		public override string getFilterImportData(int mode)
		{
			return "File edifici (.xlsx)|*.xlsx";
		}
		
		public override bool loadExternalData(string filename)
		{
			if(!File.Exists(filename)) return false;
			
			string path = filename;
			string ext = Path.GetExtension(path);
			
			if(!ext.Equals(".xlsx")) return false;
			
			return true;
		}
		
		/// <summary>
		/// Writes only the name, description, address and comune, inside one element named after
		/// objectName().
		/// </summary>
		public override void exportModel(XmlWriter writer,string format)
		{
			
			
			writer.WriteStartElement(objectName());
			
			writer.WriteElementString("Nome",Nome);
			writer.WriteElementString("Descrizione",Descrizione);
			writer.WriteElementString("Indirizzo",Indirizzo);
			writer.WriteElementString("Comune",Comune);
			
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Writes the building-related tables one after another into a single file, then rewrites
		/// the file so the fragments sit under one EdiModDataSet root. Tables the component returns
		/// as null are skipped, except the first three, which are written unconditionally.
		/// </summary>
		public bool exportEdificio(string filename,string filter)
		{
			DataSet dataSet = component.getDataSet(csiType());
			
			DataTable edificio = component.getDataTable(255);
			DataTable edilizia = component.getDataTable(113);
			DataTable edilizia2 = component.getDataTable(408);
			DataTable edilbase = component.getDataTable(114);
			DataTable unispec = component.getDataTable(523);
			DataTable ui = component.getDataTable(406);
			DataTable ei = component.getDataTable(400);
			DataTable vs = component.getDataTable(544);
			DataTable va = component.getDataTable(545);
			DataTable el = component.getDataTable(407);
			
			DataTable lx = component.getDataTable(904);
			
			StreamWriter sr = new StreamWriter(filename);       

            edificio.WriteXml(sr);
			edilizia.WriteXml(sr);
			edilizia2.WriteXml(sr);

			if(!object.Equals(lx,null)) lx.WriteXml(sr);
			if(!object.Equals(unispec,null)) unispec.WriteXml(sr);
			if(!object.Equals(edilbase,null)) edilbase.WriteXml(sr);
			if(!object.Equals(ui,null)) ui.WriteXml(sr);
			if(!object.Equals(ei,null)) ei.WriteXml(sr);
			if(!object.Equals(vs,null)) vs.WriteXml(sr);
			if(!object.Equals(va,null)) va.WriteXml(sr);
			// Table 405 is written only when table 407 exists.
			if(!object.Equals(el,null))
			{
				el.WriteXml(sr);
				DataTable lel = component.getDataTable(405);
				if(!object.Equals(lel,null)) lel.WriteXml(sr);
			}
			
			sr.Close();

			// reinserisce il tag di chiusura
			StreamReader rdr = new StreamReader(filename);
			
			string str = rdr.ReadToEnd();
			rdr.Close();
			
			// Removes every opening, closing and empty tag named after the dataset for csiType(),
			// so the separate table fragments become siblings.
			str = str.Replace("<"+dataSet.DataSetName+">","");
			str = str.Replace("</"+dataSet.DataSetName+">","");
			str = str.Replace("<"+dataSet.DataSetName+" />","");

			// Adds the XML declaration and a single root element around the joined fragments, then
			// writes the whole text back over the same file.
			str = str.Insert(0,"<?xml version=\"1.0\" standalone=\"yes\"?>\n\r<EdiModDataSet>");
			str += "</EdiModDataSet>";
			
			sr = new StreamWriter(filename);
			sr.Write(str);
			
			sr.Close();
			
			return true;
		}
		
		/// <summary>
		/// Adds the floors under "Piani" and the units under "UnitaImmobiliari" to the JSON that is
		/// being built, and returns it.
		/// </summary>
		public override StringBuilder childrenToJson(StringBuilder strJson)
		{
			strJson = component.childrenToJson(strJson,"Piani",400);
			strJson = component.childrenToJson(strJson,"UnitaImmobiliari",406);
			return strJson;
		}

		[Json(true),Category(catPosizione),Description("Indirizzo")]
		public string Indirizzo
		{
			get{return getVarS("Indirizzo");}
			set{setVar("Indirizzo",value);}
		}

		[Category(catPosizione),Description("Comune")]
		public string Comune
		{
			get{return getVarS("Comune");}
			set{setVar("Comune",value);}
		}

		[Category(catPosizione),Description("Provincia")]
		public string Prov
		{
			get{return getVarS("Prov");}
			set{setVar("Prov",value);}
		}

		[Json(true),Category(catAnagrafica),Description("Anno di costruzione")]
		public int Anno
		{
			get{return getVarI("Anno");}
			set{setVar("Anno",value);}
		}
		
		[TypeConverter(typeof(objStringConverter))]
		[Category(catCaratteristiche),Json(true),Description("Categoria")]
		public string Categoria
		{
			// The stored value is checked against a default of the first category.
			get{return getCheckString("Categoria",Edifici._ListofCategoria[0]);}
			// Any category change also empties Tipo, so a type chosen for another category is not
			// kept.
			set
			{
				setVar("Categoria",value);
				_Categoria = value;	// lo debbo settare prima di fillStringList altrimenti fillStringList non ha accesso al valore corrente
				setVar("Tipo","");
			}
		}

		[TypeConverter(typeof(objStringConverter))]
		[Category(catCaratteristiche),Json(true),Description("Tipo")]
		public string Tipo
		{
			// Chooses the default list from the current category: residential, tertiary or
			// industrial, matching the first three categories. Any other category yields "".
			get
			{
				
				if(Categoria.Equals(Edifici._ListofCategoria[0]))
					return getCheckString("Tipo",Edifici._ListofTipoResidenziale[0]);
				else if(Categoria.Equals(Edifici._ListofCategoria[1]))
					return getCheckString("Tipo",Edifici._ListofTipoTerziario[0]);
				else if(Categoria.Equals(Edifici._ListofCategoria[2]))
					return getCheckString("Tipo",Edifici._ListofTipoIndustriale[0]);
				else return "";
			} 
			set{setVar("Tipo",value);}
		}
		
		[TypeConverter(typeof(objStringConverter))]
		[Category(catCaratteristiche),Json(true),Description("Struttura")]
		public string Struttura
		{
			get{return getCheckString("Struttura",Edifici._ListofTipologiaEdilizia[0]);}
			set{setVar("Struttura",value);}
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Category(catGenerale),Json(true),Description("L'edificio ha un condominio proprio")]
		public bool Condominio
		{
			get{return getVarB("Condominio");}
			set{setVar("Condominio",value);}
		}
		
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),Category(catAnagrafica),Description("Costruttore")]
		public string Costruttore
		{
			get{return getVarS("Costruttore");}
			set{setVar("Costruttore",value);}
		}
		
		[Category(catPosizione),Json(true),Description("Direzione del NORD (°)")]
		public double Nord
		{
			get{return getVarD("Nord");}
			set{setVar("Nord",value);}
		}

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor)),TypeConverter(typeof(edsMultilineStringConverter)),Json(true),Category(catGenerale),Description("Descrizione")]
		public string Descrizione
		{
			get{return getVarS("Descrizione");}
			set{setVar("Descrizione",value);}
		}

		[SdM(uSdM.m,uSdM.m),TypeConverter(typeof(edsLibraryDoubleConverter)),Category(catPosizione),Description("Quota s.l.m. di imposta del piano campagna"),DisplayName("Quota piano campagna")]
		public double QuotaPC
		{
			get{return getVarD("QuotaPC");}
			set{setVar("QuotaPC",value);}
		}

		[Extended(true),Json(true),Category(catPosizione),Description("Latitudine su mappa")]
		public double Lat
		{
			get{return getVarD("Lat");}
			set{setVar("Lat",value);}
		}

		[Extended(true),Json(true),Category(catPosizione),Description("Longitudine su mappa")]
		public double Long
		{
			get{return getVarD("Long");}
			set{setVar("Long",value);}
		}

		[SdM(uSdM.m,uSdM.ft),TypeConverter(typeof(edsLibraryDoubleConverter)),Category(catGeometria),Description("Lunghezza lungo la direzione X")]
		public double Lunghezza
		{
			get{return getDim()[0];}
		}

		[SdM(uSdM.m,uSdM.ft),TypeConverter(typeof(edsLibraryDoubleConverter)),Category(catGeometria),Description("Lunghezza lungo la direzione Y")]
		public double Larghezza
		{
			get{return getDim()[1];}
		}
		
		[SdM(uSdM.mq,uSdM.ftsq),TypeConverter(typeof(edsLibraryDoubleConverter)),Category(catGeometria),Description("Superficie")]
		public double Superficie
		{
			get{return getSuperficie();}
		}
		
		[SdM(uSdM.m,uSdM.ft),TypeConverter(typeof(edsLibraryDoubleConverter)),Category(catGeometria),Description("Altezza massima")]
		public double Altezza
		{
			// Recomputes the height from the floors on every read, stores it as the "Altezza"
			// variable and returns it.
			get{return setVarD("Altezza",getAltezza());}
		}
		
		[TypeConverter(typeof(objStringConverter)),Category(catCaratteristiche),Description("Tipo di copertura")]
		[RefKey(1,"piana;falde inclinate")]
		public string Copertura
		{
			// Returns the stored value only if it is one of the listed roof types; anything else
			// reads as the first type, "piana".
			get
			{
				string val = getVarS("Copertura");
				for(int u=1;u<=_ListofTipoCopertura.Length;u++)
					if(_ListofTipoCopertura[u-1]==val) return val;
				
				return _ListofTipoCopertura[0];
			}
			set
			{
				// Values outside the list are dropped silently, and the previous value stays.
				for(int u=1;u<=_ListofTipoCopertura.Length;u++)
					if(_ListofTipoCopertura[u-1]==value)
						setVar("Copertura",_ListofTipoCopertura[u-1]);
			}
		}

		[Position(0,1,0),TypeConverter(typeof(objStringConverter))]
		[DisplayName("Livello ambiente"),Description("Caratteristiche dell'ambiente"),Category(catCaratteristiche)]
		public string LivelloAmbiente
		{
			// "(non assegnato)" is the default that init replaces with the neutral coefficient
			// label for estimates.
			get{return getCheckString("LivelloAmbiente","(non assegnato)");}
			set{setVar("LivelloAmbiente",value);}
		}
		
		[Position(0,1,0),TypeConverter(typeof(objStringConverter))]
		[DisplayName("Disponibilità parcheggi"),Description("Prossimità ai mezzi pubblici e ai parcheggi"),Category(catCaratteristiche)]
		public string ParcheggiAmbiente
		{
			get{return getCheckString("ParcheggiAmbiente","(non assegnato)");}
			set{setVar("ParcheggiAmbiente",value);}
		}


		[Position(0,1,0),TypeConverter(typeof(objStringConverter))]
		[DisplayName("Vicinanza al verde"),Description("Prossimità al verde"),Category(catCaratteristiche)]
		public string VerdeAmbiente
		{
			set{setVar("VerdeAmbiente",value);}
			get{return getCheckString("VerdeAmbiente","(non assegnato)");}
		}
		
		[Position(0,1,0),TypeConverter(typeof(objStringConverter))]
		[DisplayName("Presenza di servizi commerciali e pubblici"),Description("Prossimità ai servizi commerciali e ai servizi pubblici"),Category(catCaratteristiche)]
		public string ServiziAmbiente
		{
			get{return getCheckString("ServiziAmbiente","(non assegnato)");}
			set{setVar("ServiziAmbiente",value);}
		}

		
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[DisplayName("Coeff.alfa"),Description("Coefficiente alfa che dipende dalle caratteristiche del territorio circostante"),Category(catCaratteristiche)]
		public double CoeffAlfa
		{
			get
			{
				// Read-only. Every read recalculates the territory coefficient from the
				// environment labels, stores it and returns it.
				return setVarD("CoeffAlfa",csiProgettoStiImm.calcCoeffTerritorio(component,this));
			}
		}
		
		[Position(0,1,0),TypeConverter(typeof(objStringConverter))]
		[DisplayName("Stato"),Description("Stato di conservazione"),Category(catCaratteristiche)]
		public string StatoEdificio
		{
			get{return getCheckString("StatoEdificio","(non assegnato)");}
			set{setVar("StatoEdificio",value);}
		}
		
		[Position(0,1,0),TypeConverter(typeof(objStringConverter))]
		[DisplayName("Tipologia"),Description("Tipologia dell'edificio"),Category(catCaratteristiche)]
		public string TipologiaEdificio
		{
			get{return getCheckString("TipologiaEdificio","(non assegnato)");}
			set{setVar("TipologiaEdificio",value);}
		}
		
		[Position(0,1,0),TypeConverter(typeof(objStringConverter))]
		[DisplayName("Dotazioni"),Description("Caratteristiche delle dotazioni comuni"),Category(catCaratteristiche)]
		public string DotazioniEdificio
		{
			get{return getCheckString("DotazioniEdificio","(non assegnato)");}
			set{setVar("DotazioniEdificio",value);}
		}

		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[DisplayName("Coeff.beta"),Description("Coefficiente beta che dipende dalle caratteristiche dell'edificio"),Category(catCaratteristiche)]
		public double CoeffBeta
		{
			get
			{
				// Read-only, like CoeffAlfa, but computed from the building's state, type and
				// facilities.
				return setVarD("CoeffBeta",csiProgettoStiImm.calcCoeffEdificio(component,this));
			}
		}
		
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("Ascensore"),Description("Ascensore: indica se presente o no"),Category(catCaratteristiche)]
		public bool Ascensore
		{
			get{return getVarB("Ascensore");}
			set{setVar("Ascensore",value);}
		}
		
		[DisplayName("Coeff.Globale"),Description("Coeff.Globale"),Category(catCaratteristiche)]
		public double CoeffGlobale
		{
			// setDefault sets this to 1, so a new building starts with a neutral global
			// coefficient.
			get{return getVarD("CoeffGlobale");}
			set{setVar("CoeffGlobale",value);}
		}
		
		/// <summary>
		/// Gives the string properties a closed drop-down list, chosen by the property name. The
		/// values cannot be typed freely.
		/// </summary>
		class objStringConverter : StringConverter
		{

			public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				// Return true if this object supports a list of standard values that can be picked from a list.
				return true;
			}

			public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				// Return false to indicate that the user _can_ type some other value. Return true to indicate
				// that the user is limited to the list of standard values. 
				return true;
			}
			
			/// <summary>
			/// Property names without a branch, and unknown categories under Tipo, fall through to
			/// null.
			/// </summary>
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if(context.PropertyDescriptor.Name.Equals("Copertura"))
				{
					return new TypeConverter.StandardValuesCollection(_ListofTipoCopertura);
				}
				else if(context.PropertyDescriptor.Name.Equals("Forma"))
				{
					return new TypeConverter.StandardValuesCollection(_ListofTipoForma);
				}
				else if(context.PropertyDescriptor.Name.Equals("Categoria"))
				{
					return new TypeConverter.StandardValuesCollection(Edifici._ListofCategoria);
				}
				else if(context.PropertyDescriptor.Name.Equals("Tipo"))
				{
					// Reads the static _Categoria rather than the instance, so it relies on the
					// Categoria setter having run for the building being edited.
					if(_Categoria.Equals(Edifici._ListofCategoria[0]))
					{
						return new TypeConverter.StandardValuesCollection(Edifici._ListofTipoResidenziale);
					}
					else if(_Categoria.Equals(Edifici._ListofCategoria[1]))
					{
						return new TypeConverter.StandardValuesCollection(Edifici._ListofTipoTerziario);
					}
					else if(_Categoria.Equals(Edifici._ListofCategoria[2]))
					{
						return new TypeConverter.StandardValuesCollection(Edifici._ListofTipoIndustriale);
					}
				}
				else if(context.PropertyDescriptor.Name.Equals("Struttura"))
				{
					return new TypeConverter.StandardValuesCollection(Edifici._ListofTipologiaEdilizia);
				}
				else if(context.PropertyDescriptor.Name.Equals("Comune"))
				{
					// For Comune, a reference of type 2 is expected to name "table.column", and
					// the list is that column's values from the component.
					csiObject obj = (csiObject)context.Instance;
					int reftype = obj.getRefTypeAttribute(context.PropertyDescriptor.Name);
					string refvalue = obj.getRefValueAttribute(context.PropertyDescriptor.Name);
					if (reftype == 2)
					{
						string[] ltab = refvalue.Split('.');

						return new TypeConverter.StandardValuesCollection(obj.component.getDataColumnsValues(ltab[0], ltab[1]));
					}
				}
				else if(context.PropertyDescriptor.Name.Equals("LivelloAmbiente"))
				{
					return new TypeConverter.StandardValuesCollection(csiEdificio._ListofLivelloAmbiente);
				}
				else if(context.PropertyDescriptor.Name.Equals("ParcheggiAmbiente"))
				{
					return new TypeConverter.StandardValuesCollection(csiEdificio._ListofParcheggiAmbiente);
				}
				else if(context.PropertyDescriptor.Name.Equals("VerdeAmbiente"))
				{
					return new TypeConverter.StandardValuesCollection(csiEdificio._ListofVerdeAmbiente);
				}
				else if(context.PropertyDescriptor.Name.Equals("ServiziAmbiente"))
				{
					return new TypeConverter.StandardValuesCollection(csiEdificio._ListofServiziAmbiente);
				}
				else if(context.PropertyDescriptor.Name.Equals("StatoEdificio"))
				{
					return new TypeConverter.StandardValuesCollection(csiEdificio._ListofStatoEdificio);
				}
				else if(context.PropertyDescriptor.Name.Equals("TipologiaEdificio"))
				{
					return new TypeConverter.StandardValuesCollection(csiEdificio._ListofTipologiaEdificio);
				}
				else if(context.PropertyDescriptor.Name.Equals("DotazioniEdificio"))
				{
					return new TypeConverter.StandardValuesCollection(csiEdificio._ListofDotazioneEdificio);
				}

				return null;
			}
		}
		
		public void saveCoordsPiani(point3D[] coords)
		{
		}
		
		/// <summary>
		/// Refreshes the shared floor name list from the Nome column of type 400.
		/// </summary>
		public static void checkPiani(csiComponent component)
		{
			_ListofPiani = component.fillStringList(_ListofPiani,400,"Nome",true);
		}
		
		public static void checkVani(csiComponent component)
		{
			_ListofVani = component.fillStringList(_ListofVani,407,"Nome",true);
		}
		
		public string getPath()
		{
			return component.getActiveFileName(3) + Nome +  ".edi";	
		}
		
		#region geometria
		
		public string checkOperation(csiDrawMode mode,csiPolylineOperation op)
		{
			return "";
		}
		public point3D getVertex(int index) { return csiRappresentazioneArea.getVertex(this, index); }
		public void removeVertex(int index) { csiRappresentazioneArea.removeVertex(this, index); }

		/// <summary>
		/// Returns the footprint's bounding-box extents in x, y and z. Lunghezza and Larghezza read
		/// the first two values.
		/// </summary>
		public double[] getDim()
		{
			coords = loadCoords(0);
			if(coords==null) return new double[4]{0,0,1000,1000};

			double xmin = 1000000000;
			double ymin = 1000000000;
			double zmin = 1000000000;
			double xmax = -1000000000;
			double ymax = -1000000000;
			double zmax = -1000000000;
			
			// Example: corners (40,25) to (60,35) at z=0 give dims 20, 10 and 0.
			foreach (point3D p in coords)
			{
				if(p.x<xmin) xmin = p.x;
				if(p.x>xmax) xmax = p.x;
				
				if(p.y<ymin) ymin = p.y;
				if(p.y>ymax) ymax = p.y;
				
				if(p.z<zmin) zmin = p.z;
				if(p.z>zmax) zmax = p.z;
			}
			
			double[] dims = new double[3];
			
			dims[0] = xmax - xmin;
			dims[1] = ymax - ymin;
			dims[2] = zmax - zmin;
			
			return dims;
		}
		
		/// <summary>
		/// Area of the stored outline, computed by geometry.calcArea with 0.01 as its second
		/// argument.
		/// </summary>
		public override double getSuperficie()
		{
			return geometry.calcArea(loadCoords(0),0.01);
		}

		/// <summary>
		/// Delegates to getZo(), so the result depends on the stored outline and not on x or y.
		/// </summary>
		public double getZo(double x, double y)
		{
			return getZo();
		}
		
		/// <summary>
		/// Returns xmin, ymin, xmax and ymax of the footprint, or null when no coordinates are
		/// stored.
		/// </summary>
		public double[] getBounds()
		{
			coords = loadCoords(0);
			if(coords==null) return null;
			
			double xmin = 1000000000;
			double ymin = 1000000000;
			double xmax = -1000000000;
			double ymax = -1000000000;
			
			foreach (point3D p in coords)
			{
				if(p.x<xmin) xmin = p.x;
				if(p.x>xmax) xmax = p.x;
				
				if(p.y<ymin) ymin = p.y;
				if(p.y>ymax) ymax = p.y;
			}
			
			double[] ls = new double[4];
			ls[0] = xmin;
			ls[1] = ymin;
			ls[2] = xmax;
			ls[3] = ymax;
			
			return ls;
		}
		
		/// <summary>
		/// Uses the second and third values from geometry.calcGeometriaPoligono as the plan
		/// position, and reads the territory elevation there in metres. Returns 0 when there are no
		/// coords or no polygon result.
		/// </summary>
		public double getZo()
		{
			if(coords==null) return 0;
			
			double[] ds = geometry.calcGeometriaPoligono(coords);
			
			if(ds==null) return 0;
			
			return territorio.getZ(ds[1],ds[2], uSdM.m);
		}

		/// <summary>
		/// Altezza is multiplied by 100, the inverse of the division used when floor heights are
		/// stored.
		/// </summary>
		public double getH(double x, double y)
		{
			return Altezza*100;
		}
		
		public double getHgronda()
		{
			return Altezza*100;
		}
		
		public double getHfondazione()
		{
			return 0;
		}
		
		/// <summary>
		/// Collects quota_pc from every type-400 object in the component and sorts the values in
		/// ascending order. Example: 3.3, 0 and -2.5 return -2.5, 0, 3.3.
		/// </summary>
		public double[] getQuotePiani()
		{
			List<double> ls = new List<double>();

			csiObject[] ss = component.getObjects(400);  //TIPI_PIANO
			if(ss!=null)
			{
				foreach (csiObject s in ss) 
				{
					ls.Add(s.getVarD("quota_pc"));	
				}
			}
			
			ls.Sort();
			
			return ls.ToArray();
		}
		
		public point3D getChangePositionPoint(string oldPos,string newPos)
		{
			point3D p = new point3D(0,0,0);

			csiRifInfo rif1 = null;
			csiRifInfo rif2 = null;
			
			rif1 = getChildRif();
			rif2 = getChildRif();
			
			if(rif2!=null&&rif1!=null)
			{
				p.x = rif2.x-rif1.x;
				p.y = rif2.y-rif1.y;
			}
			
			return p;
		}
		
		/// <summary>
		/// Sums the segments between consecutive vertices without closing the ring, then divides by
		/// 100. Example: rectangle 20×10 gives (20+10+20)/100 = 0.5.
		/// </summary>
		public double getLunghezza(bool b3D)
		{
			double l = 0;
			
			if(coords==null) coords = loadCoords(0);
			
			if(coords==null) return l;
			
			for(int u=1;u<coords.Length;u++)
			{
				if(b3D)
					l += Math.Sqrt(Math.Pow(coords[u].y-coords[u-1].y,2)+Math.Pow(coords[u].x-coords[u-1].x,2)+Math.Pow(coords[u].z-coords[u-1].z,2));
				else
					l += Math.Sqrt(Math.Pow(coords[u].y-coords[u-1].y,2)+Math.Pow(coords[u].x-coords[u-1].x,2));
			}
			
			return l/100;
		}
		
		/// <summary>
		/// Adds the second statistic of the floor heights to that of the slab heights and divides
		/// by 100. Any failure in the lookup, such as no floors, returns 0.
		/// </summary>
		public double getAltezza()
		{
			try
			{
				double[] df1 = component.getStatisticData(400,"h");
				double[] df2 = component.getStatisticData(400,"hSolaio");
				
				return (df1[1]+df2[1])/100;
				}
				catch
				{
					return 0;
				}
		}

		#endregion
		
		/// <summary>
		/// Before the building is removed, runs the removal hooks and deletes the floors and stairs
		/// whose Edificio matches this name. Returns the number of objects removed.
		/// </summary>
		public override int onRemoving()
		{
			int retval = 0;
			
			// elimina piani relativi all'edificio
			component.onRemoving(400,"Edificio",Nome);  //TIPI_PIANO
			retval += component.removeObjects(400,"Edificio",Nome);  //TIPI_PIANO
		
			// elimina scale relative all'edificio
			component.onRemoving(544,"Edificio",Nome);  //TIPI_VANO_SCALA
			retval += component.removeObjects(544,"Edificio",Nome);  //TIPI_VANO_SCALA
		
			return retval;
		}

		#region commands
		
		/// <summary>
		/// When the active drawing object is a polyline, only "Definisci sagoma" stays enabled.
		/// </summary>
		public override bool isEnabledCommand(string title,csiDrawMode mode)
		{
			csiObject draw = component.getDrawObject(mode.view);
			if(draw!=null&&draw.csiType()==112)  //TIPO_POLILINEA
			{
				if(title.Equals("Definisci sagoma"))
					return true;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Commands are keyed by title, so each title can appear only once; Dictionary.Add throws
		/// on a duplicate. ExecuteAction maps an action number back to a title through this same
		/// dictionary.
		/// </summary>
		public override Dictionary<string,csiActionCommand> getCommands()
		{
			Dictionary<string,csiActionCommand> cmds = new Dictionary<string,csiActionCommand>();
			
			csiActionCommand ac = new csiActionCommand(component,this);
			
			ac.cmd = 112;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Wizard";
			ac.icon = 446;
       		cmds.Add(ac.title,ac);            
			
			ac = new csiActionCommand(component,this);
			
			ac.cmd = 6;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Proprietà";
			ac.icon = 14;
			ac.bCADView = true;
			ac.bDataListView = true;

			cmds.Add(ac.title,ac);
			
			ac = new csiActionCommand(component,this);
			
			ac.cmd = 17;
			ac.cmd_cad = 6;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Aggiorna";
			ac.icon = 1087;
			ac.bCADView = true;
			ac.bDataEditView = true;
			ac.drawmode = 1;
			 
			cmds.Add(ac.title,ac);
			
			// piani
			ac = new csiActionCommand(component,this);
			
			ac.cmd = 1;
			ac.ot_type = 400;
			ac.title = "Piani";
			ac.bDataEditView = true;
			ac.bDataListView = true;
			ac.icon = 129;
			 
			cmds.Add(ac.title,ac);
			
			// For the "edimur" extension, the unit and stair lists are left out and a calculation
			// command is added further down.
			if(getExt()!="edimur")
			 {
			 	// unità
				ac = new csiActionCommand(component,this);
				
				ac.cmd = 1;
				ac.ot_type = 406;
				ac.title = "Unità immobiliari";
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.icon = 140;
				 
				cmds.Add(ac.title,ac);
				
				// scale
				ac = new csiActionCommand(component,this);
				
				ac.cmd = 1;
				ac.ot_type = 544;		//TIPO_VANO_SCALA
				ac.title = "Scale";
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.icon = 1032;
				 
				cmds.Add(ac.title,ac);
			 }
			 
			// ogni comando deve avere un .cmd unico
			if(component.getDriverName().Equals("multimodel"))
			{
				ac = new csiActionCommand(component,this);
				ac.cmd = cmds.Count+1;
				ac.bSend2obj = true;
				ac.icon = 321;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Apri";
				ac.bDataListView = true;
				ac.bDataEditView = true;
				cmds.Add(ac.title,ac);
			}
			
			if(this.getExt().Equals("edimur"))
			{
				ac = new csiActionCommand(component,this);

				ac.cmd = 6;
				ac.ot_type = 3326;	// TIPO_ANALISI_STATICA_PRECISA
				ac.objID = 0;
				ac.icon = 1055;
				ac.title = "Calcolo";
				ac.bDataEditView = true;
				ac.bDataTreeView = true;
				
				cmds.Add(ac.title,ac);
			}

			return cmds;
		}

		/// <summary>
		/// Resolves the action to a command title. "Apri" switches to the building's .edi file only
		/// if it exists. "Definisci sagoma" stores the outline passed in param3 and redraws.
		/// Everything else goes to the base class.
		/// </summary>
		public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3)
		{
			string cmdkey = component.getCommandKey(getCommands(),action);

			if(cmdkey.Equals("Computo"))
			{
				csiPannelloComputo.generateComputo(this.component,false);
			}
			else if(cmdkey.Equals("Apri"))
			{
				string filename = getPath();
				if(File.Exists(filename))
				{
					csiActionCommand ac = new csiActionCommand(component,this);
					ac.cmd = 57;  //TIPO_STRUTTURA MURARIA
					ac.filename = filename;
					component.switchCommand(ac);
				}
				else
					csiActionCommand.ShowMessage(component,this,"Il file <"+filename+"> non esiste");
			}
			else if(cmdkey.Equals("Definisci sagoma"))
			{
				// An empty or null param3 leaves the outline unchanged, but the command still
				// reports success.
				if(param3!=null&&!param3.Equals(""))
				{
					setVar("Coordinate",param3);
					
					redraw();
				}
			
				return true;
			}
			
			return base.ExecuteAction(sender,action,param1,param2,param3);
		}
		
		/// <summary>
		/// For cmd 1 in mode 0, restricts the listed columns to name, description, category, type
		/// and structure.
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if(ac.cmd==1)
			{
				if(ac.mode==0)	// e.g. comando DataEdit
				{
					ac.columns = "Nome;Descrizione;Categoria;Tipo;Struttura";
				}
			}

			return ac;
		}
		
		#endregion
		
		/// <summary>
		/// Takes object 0 of type 408 from the component, gives it a new data row and the defaults,
		/// and registers it. An empty Nome keeps the automatic name set by setDefault.
		/// </summary>
		new public static csiEdificio add(csiComponent component,string Nome)
		{
			csiEdificio e = (csiEdificio)component.getObject(408,0);	// TIPO_EDIFICIO
			e.createDataRow();
			e.setDefault();
			
			if(!Nome.Equals("")) e.Nome = Nome;

			component.addNewObject(e);

			return e;
		}
			
		/// <summary>
		/// Setting the location is delegated to the shared area representation.
		/// </summary>
		public override bool setLocation(csiDrawMode mode,double[] X,double[] Y,double[] Z,ref csiObject.csiNewObjectRequest req,int index)
		{
			return csiRappresentazioneArea.setLocation(this,mode,X,Y,Z,false);
		}

		/// <summary>
		/// For "Definisci sagoma", the user picks a polyline, and it becomes the footprint only if
		/// it has at least three points. Other requests go to the shared area logic.
		/// </summary>
		public override bool newGraphObject(csiObject.csiNewObjectRequest req)
		{
			if(req.query.Equals("Definisci sagoma"))
			{
				string name = "";
				IEdsCADView view = (IEdsCADView)req.view;
				point3D[] ps = view.selectObjectPolyline("Seleziona una polilinea",false,out name);
				if(ps!=null)
				{
					if(ps.Length>=3) saveCoords(0,ps);
				}

				return true;
			}

			return csiRappresentazioneArea.newGraphObject(this,req);
		}

		public override csiShape2D getShape2D(csiDrawMode mode,csiRifInfo rif)
		{
			return csiRappresentazioneArea.getShape2D(this,mode,rif);
		}
		
		/// <summary>
		/// Draws the footprint in plan, then the child object types registered for this building,
		/// each in a draw mode built from its own display flags. Finally tells the CAD view whether
		/// children were shown.
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			if(territorio==null) territorio = (csiTerritorio)component.getObject(113,1);

			csiObject drawobj = component.getDrawObject(mode.view);
			
			bool bdrawobj = drawobj.csiType()==this.csiType();
			
			// When this building is itself the view's draw object in plan, its children are not
			// drawn.
			if(bdrawobj&&mode.drawmode==0)	//drawmode_PLANIMETRIC
				mode.bShowChildreen = false;

			if(mode.drawmode==0)	//drawmode_PLANIMETRIC
			{
				csiRappresentazioneArea.draw(this,mode,false);
			}
			
			// elementi figlio
			if(mode.bShowChildreen)
			{
				List<csiObjectAccess> listOfChilds = component.getAccessObject(this.csiType());
				if(listOfChilds!=null)
				{
					for(int u=1;u<=listOfChilds.Count;u++)
					{
						csiObjectAccess oc = listOfChilds[u-1];
						
						// A child type is skipped when its display flag for the current mode (plan
						// or 3D) is off.
						if(!oc.bDrawShow&&mode.drawmode==0) continue;  //drawmode_PLANIMETRIC
						if(!oc.bDraw3DShow&&mode.drawmode==1) continue;  //drawmode_3D
						
						for(int c=1;c<=component.getDataCount(oc.ot_type);c++)
						{
							csiObject obj = component.getObject(oc.ot_type,c);
							
							// Terrain section links are left out of the building drawing.
							if(obj.csiType()==433) continue; // 433-TERRAIN_SECTION_LINK
							
							mode.view.changeLayer(obj.objectListName());

							// Each child gets its own mode carrying that type's child and
							// container flags, so a child's settings do not change the parent's
							// mode.
							csiDrawMode m = new csiDrawMode(mode.view,mode.drawmode,oc.bShowChildreen,oc.bShowContainer,mode.viewmode,mode.viewmodeName);
							
							obj.draw(m);
						}
					}
				}
			}
			
			// Passes 1 if children were shown and 0 if not, with this building's type.
			mode.cadView().setViewMode(csiType(),Convert.ToInt16(mode.bShowChildreen));
		}
		
		/// <summary>
		/// Draws only the plan outline on a layer named after the object, and restores the previous
		/// layer afterwards so later drawing is not moved onto it.
		/// </summary>
		public void drawEdificio(csiDrawMode mode)
		{
			mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
			
			string oldlayer = mode.view.changeLayer(objectName());	
			
			csiObject draw = component.getDrawObject(mode.view);
			
			if(mode.drawmode==0)  //drawmode_PLANIMETRIC
			{
				csiShape2D sh = getShape2D(mode,getRif(draw));

				if(sh!=null) sh.draw(mode.cadView());
			}

			mode.view.changeLayer(oldlayer);
		}
		
	}
}
