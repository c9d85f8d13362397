/*
 * Manages a water-supply network model made of typed objects. It computes statistics, checks the
 * network, and turns pipes, pozzetti, serbatoi and sollevamenti into an AcqNet solver model, then
 * writes the solver's results back onto those same objects. It also converts the network to and
 * from EPANET input files, runs an external EPANET executable and loads its per-period results,
 * and copies the network into a pressure-network component. Some fields are shared across methods,
 * so call order matters: checkProgetto must set progetto and territorio before calcHmax or
 * checkBloccoInterno, and makeModelEPANET or ExportToPressNet must load calcOptions, pipes and
 * pozzetti before their helpers run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Text;
using Newtonsoft.Json;
using csSchema;
using csiCommand;

namespace selbeZa
{
	/// <summary>
	/// Component for the water-supply model. Singleton objects such as Acquedotto,
	/// CalcoloReteAcquedotto and ProgettoReteAcquedotto are always read at index 1, and most
	/// methods fetch their data through getObjects by OBJ type rather than holding their own
	/// collections.
	/// </summary>
	public class csiAcqNet : csiComponent
	{
		/// <summary>
		/// Action codes for ExecuteAction. ACT_CHECKRETE runs check and ACT_CALCRETE runs
		/// calculate(0); any other action code is passed to the base class.
		/// </summary>
		private const int ACT_SAVEASEPANET = 2000;
		private const int ACT_CHECKRETE = 2001;
		private const int ACT_CALCRETE = 2002;
		// riferimenti ad oggetti
		private csiTerritorio territorio = null;
		/// <summary>
		/// checkModel fills acquedotto and territorio only while they are null. checkProgetto,
		/// importStandardFiles and several export methods overwrite them unconditionally.
		/// </summary>
		private csiAcquedotto acquedotto = null;
		/// <summary>
		/// Assigned by checkProgetto. calcHmax and checkBloccoInterno read its limits and
		/// coefficients without a null check, so checkProgetto has to run before either of them.
		/// </summary>
		private csiProgettoReteAcquedotto progetto = null;

		// modulo di calcolo
		private EPANET epanet = null;

		// riferimento a elementi da esportare
		private csiObject[] condotte = null;
		/// <summary>
		/// Together with the pipe array above, this is loaded by makeModelEPANET and
		/// ExportToPressNet before makeModelPipesEPANET or makeRPTratti iterate it. calculate also
		/// reassigns this field to the per-pipe connection list, so any code that needs every
		/// pozzetto must reload it first.
		/// </summary>
		private csiObject[] pozzetti = null;
		/// <summary>
		/// Read by makeOptionsEPANET and makeRPTratti for the Formula text. Both expect one of the
		/// loading methods to have set it first.
		/// </summary>
		private csiCalcoloReteAcquedotto calcOptions = null;
        
		/// <summary>
		/// Written only by calculate when mode is 100. getGrafo returns it.
		/// </summary>
		private Grafo grafo = null;

		/// <summary>
		/// Passes the file path to the base component with an empty second argument; every other
		/// initialisation happens in onLoad and registerObjects.
		/// </summary>
		public csiAcqNet(string path) : base(path, "")
		{
		}

		/// <summary>
		/// Runs after the base load. It checks the four singleton object types of this model and
		/// makes Acquedotto number 1 the current object.
		/// </summary>
		public override void onLoad(bool bNew)
		{
			base.onLoad(bNew);

			checkSingleObj(OBJ.Acquedotto);
			checkSingleObj(OBJ.GeneraAcquedotto);
			checkSingleObj(OBJ.CalcoloReteAcquedotto);
			checkSingleObj(OBJ.ProgettoReteAcquedotto);

			setCurrentObject(OBJ.Acquedotto, 1);		
			// Reset last, after the singleton checks and the selection change, so a freshly opened
			// model starts out marked as unchanged.
			setModified(false);
		}
		public override string getVersion()
		{
			return "1.0.1"; // tgext - non modificare questo commento
		}
		public override string getInfo()
		{
			return "Acquedotto";
		}
		public override int getCodeApp()
		{
			return (int)CMP.Acquedotto;
		}
		public override string getDriverName()
		{
			return "AcqNet";
		}
		public override int getRootImage()
		{
			return (int)csiLibImages.EN.FORTE2;
		}
		/// <summary>
		/// Returns the Acquedotto at index 1. getNomeAcquedotto casts this result directly, so it
		/// relies on that object existing.
		/// </summary>
		public override csiObject getMainObject()
		{
			return getObject(OBJ.Acquedotto, 1);
		}        

		// statistiche di modello
		public override double[] calcStatisticheRete(bool bEsploraDati)
		{
			// values is indexed by the ST constants, and ST.sentry gives the array length; every
			// entry starts at zero. The first branch reads all Condotta and PozzettoAcquedotto
			// objects; the second reads ModelInfo rows of the current data selection and resolves
			// each Link to its real object.
			double[] values = new double[ST.sentry];

			csiObject[] elems=null;
			double value;

			// bEsploraDati selects the source of the statistics. False uses the whole model. True
			// uses only the elements listed as ModelInfo rows, which are resolved one by one
			// through csiObjectLink.
			if (!bEsploraDati)
			{
				elems = getObjects(OBJ.Condotta);
				if (elems != null && elems.Length != 0)
				{
					values[ST.cndNum] = elems.Length;
					// Minimum and maximum of head loss and velocity are seeded from the first
					// pipe, so the comparisons in the loop start from a real value rather than
					// from zero.
					values[ST.cndDHMin] = values[ST.cndDHMax] = value = ((csiCondotta)elems[0]).DH;
					values[ST.cndVMin] = values[ST.cndVMax] = value = ((csiCondotta)elems[0]).V;
					foreach (csiCondotta c in elems)
					{
						// Length is a plain sum. The water-volume line below adds
						// L·π·(diametroInterno/1000)²/4 for each pipe; for example L = 100 and
						// diametroInterno = 200 gives 100·π·0.04/4 ≈ 3.14.
						values[ST.cndLungh] += c.Lunghezza;

						// pendenza
						if (c.pendenza < values[ST.cndPenMin])
							values[ST.cndPenMin] = c.pendenza;
						if (c.pendenza > values[ST.cndPenMax])
							values[ST.cndPenMax] = c.pendenza;

						// portata
						if (c.Qd > 0.0)
						{
							// Only pipes with a positive Qd are counted in cndNumeroPortata. cndQd
							// also collects the Q of erogazione pozzetti further down, so it mixes
							// pipe flows and pozzetto outflows.
							values[ST.cndNumeroPortata]++;
							values[ST.cndQd] += c.Qd;
						}
						// volume acqua
						values[ST.cndVolAcqua] += c.Lunghezza * Math.PI * Math.Pow(c.diametroInterno / 1000.0, 2) / 4.0;						

						// Autolettura
						if (c.DH < values[ST.cndDHMin])
							values[ST.cndDHMin] = c.DH;
						if (c.DH > values[ST.cndDHMax])
							values[ST.cndDHMax] = c.DH;

						if (c.V < values[ST.cndVMin])
							values[ST.cndVMin] = c.V;
						if (c.V > values[ST.cndVMax])
							values[ST.cndVMax] = c.V;
					}
				}
				// Every pozzetto increments pozNum. Funzione is compared exactly and
				// case-sensitively with "presa", "alimentazione" and "erogazione"; any other
				// function contributes only to the total count.
				elems = getObjects(OBJ.PozzettoAcquedotto);
				if (elems != null)
				{
					foreach (csiPozzettoAcquedotto p in elems)
					{
						values[ST.pozNum]++;
						if (p.Funzione.Equals("presa"))
							values[ST.pozNumPresa] += 1.0;
						else if (p.Funzione.Equals("alimentazione"))
							values[ST.pozNumAli] += 1.0;
						else if (p.Funzione.Equals("erogazione"))
						{
							values[ST.cndQd] += p.Q;
							values[ST.pozNumUtz] += 1.0;
						}
					}
				}
				// These four counters come straight from getDataCount by type and are not filtered
				// in any way.
				values[ST.appNum] = getDataCount(OBJ.Apparecchiatura);
				values[ST.pomNum] = getDataCount(OBJ.Pompa);
				values[ST.bloNum] = getDataCount(OBJ.BloccoAncoraggio);
				values[ST.pezNum] = getDataCount(OBJ.PezzoSpeciale);
			}
			else
			{
				// In the selection branch cndNum is the number of ModelInfo rows, even if some
				// Links no longer resolve; pipes that do not resolve are skipped in the sums.
				elems = getObjects(OBJ.ModelInfo, "TipoElemento", "condotta");
				if (elems != null && elems.Length != 0)
				{
					values[ST.cndNum] = elems.Length;
					// If the first row's link does not resolve, the head-loss and velocity
					// extremes keep their zero start instead of being seeded.
					csiCondotta c = (csiCondotta)csiObjectLink.getCsiObject(this, elems[0].Link);
					if (c != null)
					{
						values[ST.cndDHMin] = values[ST.cndDHMax] = value = c.DH;
						values[ST.cndVMin] = values[ST.cndVMax] = value = c.V;
					}
					foreach (csiProduct m in elems)
					{
						c = (csiCondotta)csiObjectLink.getCsiObject(this, m.Link);
						if (c != null)
						{
							values[ST.cndLungh] += c.Lunghezza;

							// pendenza
							if (c.pendenza < values[ST.cndPenMin])
								values[ST.cndPenMin] = c.pendenza;
							if (c.pendenza > values[ST.cndPenMax])
								values[ST.cndPenMax] = c.pendenza;


							// portata condotta
							if (c.Qd > 0.0)
							{
								values[ST.cndNumeroPortata]++;
								values[ST.cndQd] += c.Qd;
							}
							// volume acqua
							values[ST.cndVolAcqua] += c.Lunghezza * Math.PI * Math.Pow(c.diametroInterno / 1000.0, 2) / 4.0;

							// Autolettura
							if (c.DH < values[ST.cndDHMin])
								values[ST.cndDHMin] = c.DH;
							if (c.DH > values[ST.cndDHMax])
								values[ST.cndDHMax] = c.DH;

							if (c.V < values[ST.cndVMin])
								values[ST.cndVMin] = c.V;
							if (c.V > values[ST.cndVMax])
								values[ST.cndVMax] = c.V;
						}
					}
				}
				elems = getObjects(OBJ.ModelInfo, "TipoElemento", "PozzettoAcquedotto");
				if (elems != null)
				{
					foreach (csiProduct m in elems)
					{
						// Rows whose Link does not resolve to a pozzetto are skipped entirely and
						// are not counted in pozNum.
						csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)csiObjectLink.getCsiObject(this, m.Link);
						if (!object.Equals(p, null))
						{
							values[ST.pozNum]++;
							if (p.Funzione.Equals("presa"))
								values[ST.pozNumPresa] += 1.0;
							else if (p.Funzione.Equals("alimentazione"))
								values[ST.pozNumAli] += 1.0;
							else if (p.Funzione.Equals("erogazione"))
							{
								values[ST.cndQd] += p.Q;
								values[ST.pozNumUtz] += 1.0;
							}
						}
					}
				}
				// Counts in the selection mode come from ModelInfo rows filtered by TipoElemento,
				// not from the model tables.
				values[ST.appNum] = getDataCount(OBJ.ModelInfo, "TipoElemento", "Apparecchiatura");
				values[ST.pomNum] = getDataCount(OBJ.ModelInfo, "TipoElemento", "Pompa");
				values[ST.bloNum] = getDataCount(OBJ.ModelInfo, "TipoElemento", "BloccoAncoraggio");
				values[ST.pezNum] = getDataCount(OBJ.ModelInfo, "TipoElemento", "PezzoSpeciale");
			}
			return values;
		}
		/// <summary>
		/// Dispatches the two network actions declared in this class and hands every other action
		/// code to the base class unchanged.
		/// </summary>
		public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			Dictionary<string, string> ui;
			csiActionCommand ac = new csiActionCommand(this, sender);
			switch (action)
			{
				case ACT_CHECKRETE:
					check();
					break;
				case ACT_CALCRETE:
					calculate(0);
					break;
				default:
					base.ExecuteAction(sender, action, param1, param2, param3);
					break;
			}
		}
		/// <summary>
		/// When csiTaskManager.isEI() is true, tree nodes for consumption, terrain, profile,
		/// survey, simulation, network generation and drawing-sheet items are refused unless the
		/// matching flag is granted. Otherwise, and whenever no rule refuses the node, the base
		/// class decides.
		/// </summary>
		public override bool canAddNode(csiDataNode node) // gestione dei comandi
		{
			// InfrastruttureEasy
			if (csiTaskManager.isEI())
			{
				// The "ACQ.7" flag is read once and reused for Utenza, AreaConsumo, ModelloConsumi
				// and GeneraReteAcquedotto.
				bool bCanBehave = csiActionCommand.CheckFlag(this, this, "ACQ.7", false);
				if ((node.ot_type == OBJ.Utenza || node.ot_type == OBJ.AreaConsumo || node.ot_type == OBJ.ModelloConsumi) && !bCanBehave)
					return false;
				if ((node.ot_type == OBJ.PuntoQuotato || node.ot_type == OBJ.TerritorioDTM || node.ot_type == OBJ.ProfiloTopografico) && !csiActionCommand.CheckFlag(this, this, "DTM", false))
					return false;
				if ((node.ot_type == OBJ.Profilo || node.ot_type == OBJ.ProfiloReteFognaria || node.ot_type == OBJ.ProfiloReteFognaria1 || node.ot_type == OBJ.ProfiloRilevato) && !csiActionCommand.CheckFlag(this, this, "profili longitudinali", false))
					return false;
				if (node.ot_type == OBJ.AreaRilievo && !csiActionCommand.CheckFlag(this, this, "interrate", false))
					return false;
				if (node.ot_type == OBJ.SimulazioneIdraulica && !csiActionCommand.CheckFlag(this, this, "Simulazione", false))
					return false;
				if (node.ot_type == OBJ.GeneraReteAcquedotto && !bCanBehave)
					return false;
				// Besides the type-based rules, two rules match on node captions: a Profilo
				// caption containing "terreno" needs "DTM", and a caption containing "Movimenti di
				// terra" needs "profili longitudinali".
				if (node.ot_type == OBJ.Profilo && node.caption.Contains("terreno") && !csiActionCommand.CheckFlag(this, this, "DTM", false))
					return false;
				if (node.caption.Contains("Movimenti di terra") && !csiActionCommand.CheckFlag(this, this, "profili longitudinali", false))
					return false;
				if (node.caption.Equals("Tavole grafiche") && !app.getFlag("ACQ.8"))
					return false;
			}
			return base.canAddNode(node);
		}
		///<summary>
		/// Aggiunge una condotta all'acquedotto come object ed elemento in 124 di tipo Condotta
		///</summary> 
		/// <param name="Nome">stringa nome della condotta</param> 
		/// <param name="Tipologia">stringa nome della tipologia della condotta</param> 
		/// <param name="coords">array di point3D dei vertici come coordiante piane</param> 
		/// <param name="Qd">double Portata della condotta</param> 
		/// <returns>la condotta<csiCondotta> inserita</returns>
		public csiCondotta addCondotta(string Nome, string Tipologia, point3D[] coords, double Qd)
		{
			// Creates the data row and defaults before setting the fields, so the given values
			// override the defaults.
			csiCondotta cond = new csiCondotta(this, 0);
			cond.createDataRow();
			cond.setDefault();
			cond.Nome = Nome;
			cond.Tipologia = Tipologia;
			cond.Qd = Qd;
			// Only x and y are multiplied by 100 and z is copied as is: (12.5, 3.0, 45) becomes
			// (1250, 300, 45). The scaled array is saved before the pipe is added to the model.
			cond.coords = new point3D[coords.Length];
			for (int i =1; i <= coords.Length; i++)
				cond.coords[i-1]= new point3D(coords[i-1].x *100.0,coords[i-1].y*100.0,coords[i-1].z);

			cond.saveCoords(0, cond.coords);
			addNewObject(cond);
			return cond;
		}
		///<summary>
		/// Aggiunge un Blocco ancoraggio alla condotta e lo aggiunge all'acquedotto come object ed elemento in 124 di tipo Condotta
		///</summary> 
		/// <param name="c">la condotta dove inserire il blocco</param> 
		/// <param name="iVertice">il vertice dove la condotta ha l'elemento</param> 
		/// <returns>il blocco <csiBloccoAncoraggio> inserito</returns>
		public csiBloccoAncoraggio addBloccoAncoraggio(csiCondotta c, int iVertice)
		{
			// The block is added to the model first and only then inserted into pipe c at vertex
			// iVertice.
			csiBloccoAncoraggio b = new csiBloccoAncoraggio(this, 0);
			b.createDataRow();
			b.setDefault();
			addNewObject(b);
			c.inserisciElemento(b, iVertice);
			return b;
		}
		/// <summary>
		/// Builds a pipe tipology from the name fields and parametri. It uses a fixed circular
		/// cross-section string, unit "ml", zero cost and category "Materiali.tubazioni", and adds
		/// it to the model.
		/// </summary>
		public csiTipologia creaTipologiaTubazione(string Nome, string Marca, string Modello, string Descrizione, 
			double D, double spessore, string materiale, string parametri, string color)
		{
			csiTipologia tt = new csiTipologia(this);
			tt.createDataRow();
			tt.setDefault();
			tt.Nome = Nome;
			tt.Marca = Marca;
			tt.Modello = Modello;
			tt.Descrizione = Descrizione;
			tt.setVar("Forma2D", "Circolare cava;0.5;2");
			tt.Udm = "ml";
			tt.Costo = 0.0;
			tt.Parametri = parametri;
			csiColor c = new csiColor();
			c.setByName(color);
			tt.Categoria = "Materiali.tubazioni";
			addNewObject(tt);
			return tt;
		}
		public string getNomeAcquedotto()
		{
			// Casts getMainObject directly, so the Acquedotto at index 1 must exist.
			return ((csiAcquedotto)getMainObject()).Nome;
		}
		public csiAcquedotto getAcquedotto()
		{
			return (csiAcquedotto)getObject(OBJ.Acquedotto, 1);
		}
		/// <summary>
		/// Answers "Tipo" with a fixed text, "Nome" with the Acquedotto name and "Descrizione" with
		/// its Ambito; any other key goes to the base class.
		/// </summary>
		public override string getModelInfo(string varname)
		{
			if (varname.Equals("Tipo"))
				return "Acquedotto";
			else if(varname.Equals("Nome"))
				return getAcquedotto().getName();
			else if(varname.Equals("Descrizione"))
				return getAcquedotto().Ambito;
			else
				return base.getModelInfo(varname);
		}
		/// <summary>
		/// Lazily caches the Acquedotto and Territorio singletons; values that are already set are
		/// kept.
		/// </summary>
		public void checkModel()
		{
			if (object.Equals(acquedotto, null))
				acquedotto = (csiAcquedotto)getObject(OBJ.Acquedotto, 1);
			if (object.Equals(territorio, null))
				territorio = (csiTerritorio)getObject(OBJ.Territorio, 1);
		}
		/// <summary>
		/// Rebuilds the VerticeCondotta objects. It clears them, regenerates the vertices of each
		/// pipe, and then tags them with codes and data from pozzetti, apparecchiature, pumps and
		/// annotations. It ends with a "Rete" recalculation of the Acquedotto, and checkModel must
		/// run first so that the Acquedotto reference is set.
		/// </summary>
		public override void makeVertex()
		{
			checkModel();
			clearData(OBJ.VerticeCondotta);

			csiObject[] cond = getObjects(OBJ.Condotta);
			// Without any pipes the method returns right after clearing the vertices, so it
			// neither tags them nor recalculates.
			if (object.Equals(cond, null) || cond.Length == 0)
				return;

			for (int i= 1; i <= cond.Length; i++)
				((csiCondotta)cond[i-1]).makeVertex();

		    // vertici pozzetti
			cond = getObjects(OBJ.PozzettoAcquedotto);
			if (!object.Equals(cond, null) && cond.Length != 0)
			{
				for(int i=1;i<=cond.Length;i++)
				{
					csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)cond[i-1];
					// The code letters depend on the pozzetto: ZH for presa, ZS for alimentazione,
					// and ZQ for any other pozzetto with Q greater than 0. A presa is tagged only
					// when it sits at a pipe end.
					if (p.Funzione.Equals("presa"))
					{
						// An empty LinkPos or "0" means the pozzetto sits at pipe ends. In that
						// case Link is a ';'-separated list of "type.id.I|E" entries handled by
						// the list overload; otherwise LinkPos names an interior vertex.
						if(p.LinkPos.Equals("") || p.LinkPos.Equals("0"))
							setCodeVertex("ZH",p.Link, true, "Q",p.Q,p.Nome);
					}
					else if(p.Funzione.Equals("alimentazione"))
					{
						if(p.LinkPos.Equals("") || p.LinkPos.Equals("0"))
							setCodeVertex("ZS",p.Link, true, "",0.0,p.Nome);
						else
							setCodeVertex("ZS", p.Link, p.LinkPos, true, "", 0.0, "", p.Nome);
					}
					else if (p.Q > 0)
					{
						if(p.LinkPos.Equals("") || p.LinkPos.Equals("0"))
							setCodeVertex("ZQ", p.Link, true, "Q", p.Q, p.Nome);
						else
							setCodeVertex("ZQ", p.Link, p.LinkPos, true, "Q", p.Q, "", p.Nome);
					}
				}
			}
			// vertici apparecchiature
			cond = getObjects(OBJ.Apparecchiatura);
			if (!object.Equals(cond, null) && cond.Length != 0)
			{
				for(int i=1;i<=cond.Length;i++)
				{
					csiApparecchiatura a = (csiApparecchiatura)cond[i-1];
					// Only apparecchiature whose isInterno() is true are tagged. Their tooltip is
					// stored as the vertex Info.
					if (a.isInterno())
						setCodeVertex("A", a.Link, a.LinkPos, true, "", 0.0, a.getTooltip(new csiDrawMode()),"");
				}
			}
			// vertici pompe
			cond = getObjects(OBJ.Pompa);
			if (!object.Equals(cond, null) && cond.Length != 0)
			{
				for (int i = 1; i <= cond.Length; i++)
				{
					csiPompa a = (csiPompa)cond[i - 1];
					// Pumps with an empty LinkPos are not tagged, because the interior-vertex
					// overload builds the vertex name from LinkPos.
					if (!a.LinkPos.Equals(""))
						setCodeVertex("P", a.Link, a.LinkPos, true, "", 0.0, a.getTooltip(new csiDrawMode()), "");
				}
			}
			// vertici pozz. allacciamento
			cond = getObjects(OBJ.Annotazione);
			if (!object.Equals(cond, null) && cond.Length != 0)
			{
				for (int i = 1; i <= cond.Length; i++)
				{
					csiAnnotazione an = (csiAnnotazione)cond[i - 1];
					csiEMTrasporto e = (csiEMTrasporto)csiObjectLink.getCsiObject(this, an.Link);
					if (!object.Equals(e, null))
					{
						// The vertex name is the linked element's Nome, a dot, and Posizione from
						// its ninth character on. Descriptions are appended to any existing Info
						// with ';' as the separator.
						string linkV = e.Nome + "."+an.Posizione.Substring(8);
					    csiVerticeCondotta v = (csiVerticeCondotta)getObject(OBJ.VerticeCondotta, "Nome", linkV);
						if (!object.Equals(v, null))
						{
							if (v.Info.Equals(""))
								v.Info = an.Descrizione;
							else
								v.Info = v.Info + ";" + an.Descrizione;
						}
					}
				}
			}
			// Recalculation runs once, after every code has been written.
			acquedotto.recalc("Rete");
		}
		public List<csiObjectMsgLink> check()
		{
			// Returns the message list. With usaNodi the topology is judged from Origine/Recapito
			// names; without it, from geometry. If no checkmodel messages were raised and the
			// model extension is "acq", the method goes on to calculate(1) and returns that
			// result.
			bool usaNodi = csiParser.resolveB(this, "Acquedotto.usaNodi");
			addMessage("INIZIO CONTROLLO");
			addMessage("CHECK SERBATOI");
			csiObject[] elem = getObjects(OBJ.SerbatoioAcquedotto);
			if (elem != null)
			{
				for (int i = 1; i <= elem.Length; i++)
				{
					csiSerbatoioAcquedotto s = (csiSerbatoioAcquedotto)elem[i - 1];
					// A reservoir with a level of exactly 0 is reported but does not stop the
					// check.
					if (s.Livello == 0)
						addCheckMessage("Il serbatoio " + s.Nome + " ha il livello nullo", s.csiType(), s.ID);
				}
			}
			addMessage("CHECK SOLLEVAMENTI");
			elem = getObjects(OBJ.Sollevamento);
			if (elem != null)
			{
				for (int i = 1; i <= elem.Length; i++)
				{
					csiSollevamento s = (csiSollevamento)elem[i - 1];
				}
			}
			addMessage("CHECK POZZETTI");
			bool bErogazione = false;
			bool bPresa = false;
			// bPdC is true only for the "acq" model extension. It enables the demand checks and
			// the automatic follow-up calculation.
			bool bPdC = getModelExt().Equals("acq");
			elem = getObjects(OBJ.PozzettoAcquedotto);
			if (elem != null)
			{
				for (int i = 1; i <= elem.Length; i++)
				{
					csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)elem[i - 1];
					if (!usaNodi)
					{
						// findElements rebuilds the pozzetto's Link before the test, so an empty
						// Link means no pipe was found at its position.
						p.findElements();
						if (p.Link.Equals(""))
							addCheckMessage("Il pozzetto " + p.Nome + " è isolato", p.csiType(), p.ID);
					}
					if (p.Funzione.Equals("erogazione"))
					{
						// A zero-flow erogazione pozzetto is reported only when bPdC is set.
						// Without bPdC it still counts as an erogazione, so it still sets
						// bErogazione.
						if (bPdC && p.Q == 0.0)
							addCheckMessage("Il pozzetto di erogazione " + p.Nome + " ha portata nulla", p.csiType(), p.ID);
						else
							bErogazione = true;
					}
					if (p.Funzione.Equals("presa"))
						bPresa = true;
				}
			}
			if (bPdC && !bPresa)
				addCheckMessage("Non esistono nodi presa: impossibile calcolare");
			if (bPdC && !bErogazione)
				addCheckMessage("Non esistono pozzetti di erogazione: impossibile calcolare");
			addMessage("CHECK CONDOTTE");
			elem = getObjects(OBJ.Condotta);
			// An empty pipe array produces the message; a null array skips the message and both
			// checks below.
			if (elem != null && elem.Length == 0)
				addCheckMessage("Non sono presenti condotte");
			else
			{
				if (!usaNodi)
				{
					List<Tuple<string, string>> pairs = new List<Tuple<string, string>>();
					// Endpoints match within 0.1 in plan, in either orientation. Pipe A from (0,0)
					// to (10,0) and pipe B from (10,0.05) to (0,0) are reported as possibly
					// overlapping.
					double dist = 0.1;
					if (elem != null)
					{
						for (int i = 1; i <= elem.Length; i++)
						{
							csiCondotta _cond = (csiCondotta)elem[i - 1];
							point3D primo = csiRappresentazioneMultiLinea.getFirstVertex(_cond);
							point3D ultimo = csiRappresentazioneMultiLinea.getLastVertex(_cond);

							for (int j = 1; j <= elem.Length; j++)
							{
								// Each unordered pair is visited twice, as (i,j) and (j,i). The
								// pairs list of names lets only the first visit add a message.
								if (i == j) continue;

							    csiCondotta _cond2 = (csiCondotta)elem[j - 1];
								point3D primo2 = csiRappresentazioneMultiLinea.getFirstVertex(_cond2);
								point3D ultimo2 = csiRappresentazioneMultiLinea.getLastVertex(_cond2);

								// Verifica per linee sovrapposte
								if ((primo.Equal2D(primo2, dist) && ultimo.Equal2D(ultimo2, dist)) ||
									(primo.Equal2D(ultimo2, dist) && ultimo.Equal2D(primo2, dist)))
								{
									// Evita duplicati
									if (!pairs.Any(t => (t.Item1 == _cond.Nome && t.Item2 == _cond2.Nome) ||
													   (t.Item1 == _cond2.Nome && t.Item2 == _cond.Nome)))
									{
										addCheckMessage("Le condotte[" + _cond.Nome + "," + _cond2.Nome + "] potrebbero essere sovrapposte", _cond.csiType(), _cond.ID);

										// Aggiungi coppia testata
										pairs.Add(new Tuple<string, string>(_cond.Nome, _cond2.Nome));
									}
								}
							}
						}
					}
				}
				else
				{
					if (elem != null)
					{
						foreach (csiObject cond in elem)
						{
							string ori = cond.getVarS("Origine");
							string rec = cond.getVarS("Recapito");
							// "(non assegnato)" is treated like an empty name, so either
							// placeholder reports the missing connection and skips the lookup.
							if (ori.Equals("") || ori.Equals("(non assegnato)") || rec.Equals("") || rec.Equals("(non assegnato)"))
								addCheckMessage("La condotta[" + cond.getVarS("Nome") + "] non ha l'origine o il recapito assegnato", (int)cond.csiType(), cond.ID);
							else
							{
								// capire il tipo di elemento
								csiObject o = getElementByLinkName(OBJ.PozzettoAcquedotto, ori);
								if (o == null)
									o = getElementByLinkName(OBJ.SerbatoioAcquedotto, ori);
								if (o == null)
									o = getElementByLinkName(OBJ.Sollevamento, ori);
								if (o == null)
									addCheckMessage("La condotta[" + cond.getVarS("Nome") + "] ha l'origine errata", (int)cond.csiType(), cond.ID);

								o = getElementByLinkName(OBJ.PozzettoAcquedotto, rec);
								if (o == null)
									o = getElementByLinkName(OBJ.SerbatoioAcquedotto, rec);
								if (o == null)
									o = getElementByLinkName(OBJ.Sollevamento, rec);
								if (o == null)
									addCheckMessage("La condotta[" + cond.getVarS("Nome") + "] ha il recapito errato", (int)cond.csiType(), cond.ID);
							}
						}
					}
				}
			}
			// Only messages of type checkmodel decide the outcome. Comments and plain messages do
			// not.
			if (getCountMessages(csiObjectMsgLink.Tipo.checkmodel) == 0)
			{
				if (bPdC)
					return calculate(1);
				else
					addCommentMessage("CONTROLLO DEL MODELLO ESEGUITO");
			}
			else
				addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");
			return messages;
		}
		public void assegnaConsumi(DateTime dt)
		{
			// Every erogazione pozzetto's Q is first reset to 0, then each AreaConsumo adds its
			// share. This order keeps repeated calls from summing on top of old values.
			addMessage("#ASSEGNA CONSUMI");
			csiObject[] elem = getObjects(OBJ.PozzettoAcquedotto, "Funzione", "erogazione");
			if (elem == null || elem.Length == 0)
				addMessage("Non ci sono pozzetti di erogazione. Impossibile assegnare i consumi");

			if (elem != null)
			{
				foreach (csiObject o in elem)
					o.setVar("Q", 0); // azzeramento portata per evitare somme ed errori successivi
			}

			elem = getObjects(OBJ.AreaConsumo);
			if (elem != null && elem.Length != 0)
			{
				foreach (csiObject a in elem)
				{
					// Each area needs both a Recapito, resolved by key name to a pozzetto, and a
					// ProfiloConsumo, resolved by Nome. If either lookup fails, the area is
					// skipped without a message.
					string recapito = a.getVarS("Recapito");
					string profilo = a.getVarS("ProfiloConsumo");
					if (!object.Equals(recapito, null) && !object.Equals(profilo, null))
					{
						csiPozzettoAcquedotto pozz = (csiPozzettoAcquedotto)csiObjectLink.getCsiObjectByKeyName(this, recapito);
						csiProfiloConsumoIdrico prof = (csiProfiloConsumoIdrico)getObject(OBJ.ProfiloConsumoIdrico, "Nome", profilo);
						if (!object.Equals(pozz, null) && !object.Equals(prof, null))
						{
							if (pozz.Funzione.Equals("erogazione"))
							{
								csiAreaConsumo area = a as csiAreaConsumo;
								double kp = prof.getKp(dt);
								// Flow is kp·Dotazione·Utenza/86400 (seconds per day), rounded to
								// 2 decimals. With kp = 1.5, Dotazione = 250 and Utenza = 400:
								// 150000/86400 = 1.736, which is added as 1.74.
								double value = Math.Round(kp * prof.Dotazione * area.Utenza / 86400, 2);
								pozz.Q += Math.Round(value,2);
							}
							else
								addWarning("Il pozzetto: " + pozz.Nome + " non è di erogazione");
						}
					}
				}
			}
			else
				addMessage("Non ci sono aree di consumo. Impossibile assegnare i consumi");				
		}
		// calcolo del modello
		// mode=0 -> verifica e calcolo della portata
		// mode=1 -> only verifica
		// mode=2 -> calcolo altimetria ottimizzata
		// mode=100 -> ritorna la struttura dati grafo
		// mode=200 -> solo verifica dei rami
		public override List<csiObjectMsgLink> calculate(int mode)
		{
			// Tolerance passed to every node insertion in this method. It applies to node
			// coordinates taken from pipe endpoints or from object positions.
			double dist = 0.01; // punti vicini fra loro
			clearMessages();
			string myname, infos;
			double value;
			int trk_pos;

			double kgsv = 0.0;
			string formulaResistenzaCodice = "GS";
			string formulaResistenzaParametro = "Kgs";
			// elementi di modello
			csiObject[] vpompa = null;
			csiObject[] valvola = null;
			csiPozzettoAcquedotto pozzetto = null;
			csiSerbatoioAcquedotto serbatoio = null;
			csiSollevamento sollevamento = null;
			// territorio is refreshed here because the geometric branch and the pressure pass both
			// query ground heights from it.
			territorio = (csiTerritorio)getTerritorio();

			// lista delle tipologie calcolate
			List<string> listTip = new List<string>();

			// model species
			csiAcquedotto _acqued = (csiAcquedotto)getObject(OBJ.Acquedotto, 1);
			// Missing Acquedotto or calculation options return null rather than a message list, so
			// callers must accept null.
			if (_acqued == null)
				return null;

			csiCalcoloReteAcquedotto _calcOptions = (csiCalcoloReteAcquedotto)getObject(OBJ.CalcoloReteAcquedotto, 1);
			if (_calcOptions == null)
				return null;

			// A named configuration other than "modello" is applied before any option is read. It
			// is restored at the end only in the isEI() build and only when the calculation
			// reaches the end.
			if (_calcOptions.Configurazione != "modello")
				setConfigurationModel(_calcOptions.Configurazione);

			csiConfigurazione configurazione = (csiConfigurazione)getObject(OBJ.Configurazione, "Nome", _calcOptions.Configurazione);
			if (configurazione != null)
			{
				addMessage("Configurazione: " + configurazione.Nome + " -> " + configurazione.Descrizione);
			}
			// kpcw multiplies every erogazione demand and every pipe Qd passed to the solver.
			// Alimentazione and presa values are not multiplied.
			double kpcw = _calcOptions.Kp;
			string formulaResistenza = _calcOptions.Formula;
			double precisione = _calcOptions.Precisione;

			// Formula index 0 maps to CW with Kcw, 1 to GS with Kgs, 2 to MON with Khw, 3 to DY
			// and 4 to DY2, both with Kgs. A formula matching none of them keeps the GS defaults
			// set above.
			if (formulaResistenza.Equals(AcqNet._ListofFormulaEx[0]))
			{
				formulaResistenzaCodice = "CW";
				formulaResistenzaParametro = "Kcw";
			}
			else if (formulaResistenza.Equals(AcqNet._ListofFormulaEx[1]))
			{
				formulaResistenzaCodice = "GS";
				formulaResistenzaParametro = "Kgs";
			}
			else if (formulaResistenza.Equals(AcqNet._ListofFormulaEx[2]))
			{
				formulaResistenzaCodice = "MON";
				formulaResistenzaParametro = "Khw";
			}
            else if (formulaResistenza.Equals(AcqNet._ListofFormulaEx[3]))
            {
                formulaResistenzaCodice = "DY";
                formulaResistenzaParametro = "Kgs";
            }
            else if (formulaResistenza.Equals(AcqNet._ListofFormulaEx[4]))
            {
                formulaResistenzaCodice = "DY2";
                formulaResistenzaParametro = "Kgs";
            }
            // modulo di calcolo
            bCalculate = false;
			// executeProcess and executeProcessLabel report progress from 0 to 100 while the
			// method runs. bCalculate becomes true only at the very end.
			executeProcess = 0;
			executeProcessLabel = "Creazione modello di calcolo";
			point3D p;
			int v1 = 0;
			int v2 = 0;

			AcqNet _acqNet=null;
			try
			{
				// If the solver object cannot be constructed, the error is recorded and the method
				// returns with no model built.
				_acqNet = new AcqNet(true);
			}
			catch( Exception e)
			{
				addError("Impossibile usare il modulo di calcolo: " + e.Message);
				return messages;
			}
			// DY and DY2 run the solver with the GS formula and differ from it only in the
			// coefficient computed per tipology below.
			if (formulaResistenzaCodice.Equals("CW"))
				_acqNet.Formula = PerditaCarico.CW;
			else if (formulaResistenzaCodice.Equals("GS") || formulaResistenzaCodice.Equals("DY") || formulaResistenzaCodice.Equals("DY2"))
				_acqNet.Formula = PerditaCarico.GS;
			else if (formulaResistenzaCodice.Equals("MON"))
				_acqNet.Formula = PerditaCarico.MON;
			_acqNet.precisione = precisione;
			addCommentMessage("Formula: " + formulaResistenza);
			addCommentMessage("Precisione: " + precisione.ToString());

			// Fixed-head sources are presa pozzetti plus all serbatoi. Having none is recorded as
			// an error, but building the model continues.
			int cntOut =getDataCount(OBJ.PozzettoAcquedotto, "Funzione", "presa") + getDataCount(OBJ.SerbatoioAcquedotto);

			if (cntOut == 0)
			{
				addError("Non esistono pozzetti presa: impossibile calcolare");
			}
			// In the isSS() build, more than one source or more than 70 pipes is recorded as an
			// error.
			if (cntOut > 1 && csiTaskManager.isSS())
			{
				addError("Impossibile inserire più pozzetti di presa in questa versione");
			}
			int cntCond = 0;
			int cntApp = 0;
			int cntPom = 0;

			// crea le condotte
			csiObject[] cond = getObjects(OBJ.Condotta);
			if (cond != null)
				cntCond = cond.Length;
			if (cntCond > 70 && csiTaskManager.isSS())
			{
				addError("Impossibile inserire più di una maglia in questa versione");
			}

			if (cntCond == 0) { 
				addError("Non sono presenti condotte");
			}
			else
				addCommentMessage("Numero di condotte: "+cntCond.ToString());

			// inizializza a 0 Qd:per le condotte con Qd!=0 il rapporto Q/Qd è maggiore lasciando invariati gli altri
			for(int icond=1; icond<=cntCond;icond++) 
				cond[icond-1].setVar("Qo",0);
			// Consumptions are assigned before any node is created, so the erogazione Q read below
			// already includes the area demands.
			if (_calcOptions.ModelloConsumi)
				assegnaConsumi(_calcOptions.DataVerifica);

			// In node mode each pozzetto, serbatoio and pump station becomes a solver node at its
			// own position. Pipes are later connected to these nodes by name rather than by
			// geometry.
			if (_acqued.usaNodi)
			{
				csiObject[] value_temp = getObjects(OBJ.PozzettoAcquedotto);
				if (value_temp != null)
				{
					foreach (csiObject o in value_temp)
					{
						pozzetto = (csiPozzettoAcquedotto)o;
						p = new point3D(pozzetto.getX(0),pozzetto.getY(0),pozzetto.qt);
						if (pozzetto != null && pozzetto.Funzione.Equals("presa"))
							v1 = _acqNet.addNodoH(p.x, p.y, p.z, pozzetto.H, dist, pozzetto.getLinkName());
						else if (pozzetto != null && pozzetto.Funzione.Equals("alimentazione"))
							v1 = _acqNet.addNodoQ(p.x, p.y, p.z, -pozzetto.Q, dist, pozzetto.getLinkName());
						else if (pozzetto != null && pozzetto.Funzione.Equals("erogazione"))
							v1 = _acqNet.addNodoQ(p.x, p.y, p.z, pozzetto.Q * kpcw, dist, pozzetto.getLinkName());
						else if (pozzetto != null)
							v1 = _acqNet.addNodoQ(p.x, p.y, p.z, 0.0, dist, pozzetto.getLinkName());
					}
				}
				value_temp = getObjects(OBJ.SerbatoioAcquedotto);
				if (value_temp != null)
				{
					foreach (csiObject o in value_temp)
					{
						serbatoio = (csiSerbatoioAcquedotto)o;
						p = new point3D(serbatoio.getX(0), serbatoio.getY(0), 0);
						if (serbatoio != null)
							v1 = _acqNet.addNodoH(p.x, p.y, p.z, serbatoio.Z + serbatoio.Livello, dist, serbatoio.getLinkName());
					}
				}
                // qui inseriamo anche le pompe
                value_temp = getObjects(OBJ.Sollevamento);
                if (value_temp != null)
                {
                    foreach (csiObject o in value_temp)
                    {
                        sollevamento = (csiSollevamento)o;
                        // Disabled pump stations create no nodes. Pipes that name them will then
                        // fail the lookup below and stop the calculation.
                        if (sollevamento.Disabilitato) continue;

                        p = new point3D(sollevamento.getX(0), sollevamento.getY(0), 0);
                        if (sollevamento != null)
                        {
                            // Each station becomes an inlet node ".in" and an outlet node ".out",
                            // offset by 1 in x and y. They are joined by a short tract carrying
                            // the station's pump curve at position 0.
                            v1 = _acqNet.addNodoQ(p.x, p.y, p.z, sollevamento.Z, dist, sollevamento.getLinkName()+".in");
                            v2 = _acqNet.addNodoQ(p.x+1, p.y+1, p.z, sollevamento.Z, dist, sollevamento.getLinkName() + ".out");

                            int trak = _acqNet.addTratto(v1, v2, 1, 1, 0.0, 0.0, 0.0);
                            _acqNet.setPompa(trak, 0, sollevamento.getCurva());
                        }
                    }
                }
            }
			for (int icond = 1; icond <= cntCond; icond++)
			{
				csiCondotta _cond = (csiCondotta)cond[icond - 1];
				myname = _cond.objectName() + "." + _cond.Nome;
				// Disabled pipes are skipped with a comment. Their Link is not rewritten, so the
				// results loop later reads whatever value it already held.
				if (_cond.Disabilitato)
				{
					addCommentMessage(myname + " disabilitata", (int)_cond.csiType(), _cond.ID);
					continue;
				}
				infos = "";
				value = 0.0;

				// serve per calcolare la portata quota
				_cond.coords = _cond.loadCoords(0);

                // Coordinates are reloaded here. A pipe without coordinates is skipped with a
                // warning before any node or tract is created for it.
                if (_cond.coords == null)
                {
                    addWarning(myname + " non ha coordinate", (int)_cond.csiType(), _cond.ID);
                    continue;
                }

                // Geometric mode: the pipe's first and last vertices become nodes, with elevation
                // from the terrain. A pozzetto attached to an end is found by a Link containing
                // the pipe link plus ".I" or ".E".
                if (!csiParser.resolveB(this, "Acquedotto.usaNodi"))
				{
					p = csiRappresentazioneMultiLinea.getFirstVertex(_cond);
					if (object.Equals(p, null))
						continue;

					value = territorio.getZ(p.x, p.y, uSdM.m, false);			
					csiObject[] o = getObjectsFS(OBJ.PozzettoAcquedotto, "Link LIKE '%" + _cond.getLink() + ".I%'", "");
                    if (o != null && o.Length != 0)
                    {
                        pozzetto = (csiPozzettoAcquedotto)o[0];
                        if (pozzetto != null && pozzetto.Funzione.Equals("presa"))
                            v1 = _acqNet.addNodoH(p.x, p.y, value, pozzetto.H, dist, pozzetto.getLinkName());
                        else if (pozzetto != null && pozzetto.Funzione.Equals("alimentazione"))
                            v1 = _acqNet.addNodoQ(p.x, p.y, value, -pozzetto.Q, dist, pozzetto.getLinkName());
                        else if (pozzetto != null && pozzetto.Funzione.Equals("erogazione"))
                            v1 = _acqNet.addNodoQ(p.x, p.y, value, pozzetto.Q * kpcw, dist, pozzetto.getLinkName());
                        else if (pozzetto != null)
                            v1 = _acqNet.addNodoQ(p.x, p.y, value, 0.0, dist, pozzetto.getLinkName());
                    }
                    else
                    {
                        // An end with no pozzetto becomes a zero-demand node named after the pipe,
                        // with ".I" or ".E" appended.
                        v1 = _acqNet.addNodoQ(p.x, p.y, value, 0.0, dist, myname + ".I");
                    }

                    p = csiRappresentazioneMultiLinea.getLastVertex(_cond);
					if (object.Equals(p, null))
						continue;
					value = territorio.getZ(p.x, p.y, uSdM.m, false);
					o = getObjectsFS(OBJ.PozzettoAcquedotto, "Link LIKE '%" + _cond.getLink() + ".E%'", "");
					if (o != null && o.Length != 0)
					{
						pozzetto = (csiPozzettoAcquedotto)o[0];
						if (pozzetto != null && pozzetto.Funzione.Equals("presa"))
							v2 = _acqNet.addNodoH(p.x, p.y, value, pozzetto.H, dist, pozzetto.getLinkName());
						else if (pozzetto != null && pozzetto.Funzione.Equals("alimentazione"))
							v2 = _acqNet.addNodoQ(p.x, p.y, value, -pozzetto.Q, dist, pozzetto.getLinkName());
						else if (pozzetto != null && pozzetto.Funzione.Equals("erogazione"))
							v2 = _acqNet.addNodoQ(p.x, p.y, value, pozzetto.Q * kpcw, dist, pozzetto.getLinkName());
						else if (pozzetto != null)
							v2 = _acqNet.addNodoQ(p.x, p.y, value, 0.0, dist, pozzetto.getLinkName());
					}
					else
						v2 = _acqNet.addNodoQ(p.x, p.y, value, 0.0, dist, myname + ".E");
				}
				else
				{
					// Node mode: Origine and Recapito must name existing nodes. Any failure here
					// returns at once, so no tract after this pipe is built and the solver does
					// not run.
					string origin = _cond.Origine;
					string recap = _cond.Recapito;
					if (origin.Equals("") || origin.Equals("(non assegnato)") || recap.Equals("") || recap.Equals("(non assegnato)"))
					{
						addError("La condotta[" + _cond.getVarS("Nome") + "] non ha l'origine o il recapito assegnato", (int)_cond.csiType(), _cond.ID);
						return messages;
					}

					// capire ilo nodo
					AcqNet.TNodo nodeO = _acqNet.findNodoByLinkName(origin);
					if (nodeO == null)
						nodeO = _acqNet.findNodoByLinkName(origin + ".out");
					// capire ilo nodo
					AcqNet.TNodo nodeR = _acqNet.findNodoByLinkName(recap);
					if (nodeR == null)
						nodeR = _acqNet.findNodoByLinkName(recap + ".in");

					if (nodeO == null || nodeR == null)
					{
						addError("La condotta[" + _cond.getVarS("Nome") + "] ha l'origine o il recapito assegnato errato", (int)_cond.csiType(), _cond.ID);
						return messages;
					}
					v1 = nodeO.num;
					v2 = nodeR.num;

					// A node number of 0 is treated as unavailable.
					if(v1==0 || v2==0)
					{
						addError("Condotta[" + _cond.getVarS("Nome") + "]: i pozzetti di origine o di recapito non sono disponbili", (int)_cond.csiType(), _cond.ID);
						return messages;
					}
				}
				// altri valori del modello
				csiTipologia tip = _cond.getTipologia();

				// listTip records tipology names already handled, so the coefficient conversion
				// and its log message run once per tipology name.
				if (!listTip.Contains(tip.Nome))
				{
					kgsv = tip.getParameter(formulaResistenzaParametro);
					if (kgsv <= 0)
					{
						addError("La tipologia " + tip.Nome + " non ha un coefficiente di scabrezza valido", (int)OBJ.Tipologia, _cond.getTipologia().ID);	
					}
					// MON converts the tipology value as 10.675·k^-1.852; for k = 130 this gives
					// about 0.0013.
					if(formulaResistenzaCodice.Equals("MON"))
						kgsv = 10.675 * Math.Pow(kgsv,-1.852);
					// CW divides the tipology value by 1000, so 0.1 becomes 0.0001.
					if (formulaResistenzaCodice.Equals("CW"))
						kgsv = kgsv / 1000.0;
					else if (formulaResistenzaCodice.Equals("DY"))
					{
						// DY derives the coefficient from the internal diameter in metres. For Di
						// = 0.2, beta = 0.00164 + 0.00021 = 0.00185, Di^(1/3) ≈ 0.585, and
						// sqrt(10.3/0.001082) ≈ 97.6.
						double Di = _cond.diametroInterno / 1000.0;
						double beta = 0.00164 + 0.000042 / Di;
						double kgsp = Math.Sqrt(10.3 / (beta * Math.Pow(Di, (1.0 / 3.0))));
						addMessage("Condotta:" + _cond.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(kgsv) + " beta=" + ExtConvert.ToString(beta) + "=>Kgs'=" + ExtConvert.ToString(kgsp));
						kgsv = kgsp;
					}
					else if (formulaResistenzaCodice.Equals("DY2"))
					{
						// DY2 doubles beta inside the root. For Di = 0.2 this gives
						// sqrt(10.3/0.002164) ≈ 69.0.
						double Di = _cond.diametroInterno / 1000.0;
						double beta = 0.00164 + 0.000042 / Di;
						double kgsp = Math.Sqrt(10.3 / (2.0 * beta * Math.Pow(Di, (1.0 / 3.0))));
						addMessage("Condotta:" + _cond.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(kgsv) + " 2*beta=" + ExtConvert.ToString(2.0 * beta) + "=>Kgs'=" + ExtConvert.ToString(kgsp));
						kgsv = kgsp;
					}
					listTip.Add(tip.Nome);
				}

				// trk_pos stays 0 whenever no tract is created, so the pump, valve and results
				// steps treat 0 as "no tract".
				trk_pos = 0;
				try
				{
					// Diameter and thickness come from the tipology cross-section in metres;
					// length is the pipe's lunghezza_calc. A zero or negative diameter or length
					// skips the pipe with an error.
					double diameter = tip.Forma2D.getDiametro(uSdM_L.m);
					double thickness = tip.Forma2D.getSpessore(uSdM_L.m);
					double length = _cond.lunghezza_calc;

					if (diameter <= 0)
					{
						addError("Il diametro della tubazione è nullo.", (int)OBJ.Condotta, _cond.ID);
						continue;
					}
					if (length <= 0)
					{
						addError("La lunghezza della condotta è nulla.", (int)OBJ.Condotta, _cond.ID);
						continue;
					}

					// addTratto returns a 1-based position, so Tratti[trk_pos - 1] is the new
					// tract. The distributed flow passed in is Qd·kpcw.
					trk_pos = _acqNet.addTratto(v1, v2, length, diameter, thickness, kgsv, _cond.Qd * kpcw);
					if (trk_pos > 0)
					{
						_acqNet.Tratti[trk_pos - 1].linkName = _cond.getLinkName();
						if (formulaResistenzaCodice.Equals("MON"))
						{
							// With MON the tract also receives fixed exponents for flow and
							// diameter.
							_acqNet.Tratti[trk_pos -1].coeff_a = 1.852;
							_acqNet.Tratti[trk_pos -1].coeff_b = -4.871;
						}
						_acqNet.Tratti[trk_pos - 1].Kv = _cond.Kv;
					}
					// The pipe's Link now holds the tract number as text. The results loop
					// converts it back with Convert.ToInt32 to read that tract's values.
					_cond.Link = trk_pos.ToString();
				}
				catch (Exception e)
				{
					addError("Impossibile utilizzare la condotta. " + e.Message, (int)OBJ.Condotta, _cond.ID);
				}

				if (trk_pos > 0)
				{
					// Only the first pump on the pipe is used, even when more than one raises an
					// error, and a disabled pump is ignored. Its relative position is prog/length
					// rounded to 2 decimals: 37.5/150 gives 0.25.
					vpompa = getObjects(OBJ.Pompa, "Link", _cond.getLink());
					if (vpompa != null)
                    {
                        if (vpompa.Length > 1)
                        {
                            addError("La condotta " + _cond.Nome + " ha più di una pompa", (int)OBJ.Condotta, _cond.ID);
                        }

                        csiPompa _pompa = (csiPompa)vpompa[0];
                        if (!_pompa.Disabilitato)
                        {
                            double prog = _pompa.getProg();
                            double posrel = Math.Round(prog / _cond.lunghezza_calc, 2);

                            _acqNet.setPompa(trk_pos, posrel, _pompa.getCurva());

                            cntPom++;

                            cntOut = cntApp + cntPom;
                            infos = _pompa.Nome;
                            value = posrel;
                        }
					}
				}
				if (trk_pos > 0)
				{
					// Valves are apparecchiature whose Funzione starts with "valvola". More than
					// one valve, or a valve together with a pump, raises an error, but the first
					// valve is still applied.
					valvola = getObjectsFS(OBJ.Apparecchiatura, "Link='" + _cond.getLink() + "' AND Funzione LIKE 'valvola%'", "");
					if (valvola != null)
					{
						if (valvola.Length > 1)
						{
							addError("La condotta " + _cond.Nome + " ha più di una valvola", (int)OBJ.Condotta, _cond.ID);
						}
						else if (valvola.Length != 0 && !object.Equals(vpompa, null) && vpompa.Length != 0)
						{
							addError("La condotta " + _cond.Nome + " ha più di un dispositivo", (int)OBJ.Condotta, _cond.ID);
						}
						csiApparecchiatura app = (csiApparecchiatura)valvola[0];
						double prog = app.getProg();
						double posrel = Math.Round(prog / _cond.lunghezza_calc, 2);
						double diam = app.getTipologia().getParameter("DN");
						// A valve tipology without a DN parameter is given 100.
						if (diam == 0) diam = 100;
						_acqNet.setValvola(trk_pos, posrel, diam, (double)app.K, app.DY);
						cntApp++;
						cntOut = cntApp;
						infos = app.Nome;
						value = posrel;
					}
				}
				// Pozzetti on an interior position of this pipe with positive Q add their flow to
				// the tract, which is identified by the pipe name.
				pozzetti = getObjectsFS(OBJ.PozzettoAcquedotto, "Link='" + _cond.getLink() + "' AND LinkPos<>'' AND Q>0", "");
				if (pozzetti != null && pozzetti.Length != 0)
				{
					for (int i = 1; i <= pozzetti.Length; i++)
					{
						double q = pozzetti[i - 1].getVarD("Q");
						_acqNet.addAllacciamentoTratto(_cond.Nome, q);
					}
				}
			} // for codizioni => rami

			addCommentMessage("Numero di tipologie tubazioni: " + listTip.Count.ToString());
			addCommentMessage("Numero di valvole: " + cntApp.ToString());
			addCommentMessage("Numero di pompe: " + cntPom.ToString());
			// The two sums are reported separately and then together: flow taken at nodes and flow
			// distributed along tracts.
			double q1 = _acqNet.getSumQNodi();
			double q2 = _acqNet.getSumQTratti();
			addCommentMessage("Portate erogate nei nodi: " + q1.ToString("0.##"));
			addCommentMessage("Portata distribuite dei tratti e riportate nei nodi: " + q2.ToString("0.##"));
			addCommentMessage("Portata erogata totale: " + (q1+q2).ToString("0.##"));
			// Stampa risultati da Data
			for (int i = 1; i <= getDataCount(OBJ.Condotta); i++)
			{
				// Each pipe's verify check runs before the mode decisions below, so a failed check
				// is already counted as an error when they look at the message counts.
				csiObject block = getObject(OBJ.Condotta,i);
				csiCheck chk = block.getCheck(csiObject.checkMode.verify);
				if (chk != null)
					if (!chk.bResult)
						addError(block.objectName()+"."+block.getName()+": " + chk.status, (int)block.csiType(), block.ID);
			}
			// Mode 1 returns when there are warnings or errors, mode 2 only when there are errors.
			// A clean mode 1 only lists duplicate nodes, and mode 100 stores the graph; none of
			// these runs the solver. Mode 0 and a clean mode 2 go on to solve, even when errors
			// were recorded.
			if (mode == 1 && (getCountMessages(csiObjectMsgLink.Tipo.warning) !=0 || getCountMessages(csiObjectMsgLink.Tipo.error) !=0))
			{
				executeProcess = 100;
				_calcOptions.Verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
				addCommentMessage(_calcOptions.Verifica);
				return messages;
			}
			else if ( mode == 2 && getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
			{
				executeProcess = 100;
				_calcOptions.Verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
				addCommentMessage(_calcOptions.Verifica);
				return messages;
			}
			else if ( mode == 1)
			{
				List<string> nodiDuplicati = _acqNet.checkNodiDuplicati();
				if (nodiDuplicati.Count>0)
				{
					foreach (string s in nodiDuplicati)
						addError(s);
				}
				return messages;
			}
			else if (mode == 100)
			{
				grafo = _acqNet.getGrafo();
				return messages;
			}

			executeProcess = 30;
			executeProcessLabel = "Calcolo rete";
			try
			{
				// On failure the solver log is saved, and each solver message line is added as an
				// error. A message box is shown and the method returns without writing results.
				_acqNet.Calculate();
			}
			catch(Exception e)
			{
				_acqNet.saveLog(getTempPath() + getActiveFileName(2) + ".log");
				addError("Impossibile effettuare il calcolo: " + e.Message);
				foreach(string line in _acqNet.msg)
					addError(line);
				csiActionCommand.ShowMessage(this, this,"Impossibile effettuare il calcolo: " + e.Message);
				return messages;
			}

			// The log is written to the temp folder under the active file name with ".log"
			// appended, after both a failed and a successful solve.
			_acqNet.saveLog(getTempPath() + getActiveFileName(2) + ".log");

			executeProcess = 60;
			executeProcessLabel = "Calcolo portate";
			for (int i = 1; i <= getDataCount(OBJ.Condotta); i++)
			{

				csiCondotta c = (csiCondotta)getObject(OBJ.Condotta, i);

				// An empty Link means the pipe never received a tract number. It gets a warning
				// and no results.
				if(c.Link.Equals(""))
				{
					addWarning("Errore nel recupero dati condotta: "+c.Nome);
					continue;
				}
				int chn = System.Convert.ToInt32(c.Link);
				if (chn != 0)
				{
					// dati di portata e pressioni
					c.setVarD("Qo", _acqNet.getTrattoQ(chn));
					c.setVarD("DH", _acqNet.getTrattoDH(chn));
					c.setVarD("V", _acqNet.getTrattoV(chn));
					c.setVarD("HIni", _acqNet.getTrattoHIni(chn));
					c.setVarD("HEnd", _acqNet.getTrattoHEnd(chn));

					// pressione in rete nei vertici di condotta
					c.coords = c.loadCoords(0);
					if (c.coords != null && c.coords.Length != 0)
					{
						double coordZ;
						double value_min=0.0;
						double value_max=0.0;
						// Pressure extremes come from getPterr at each vertex, 1-based, starting
						// from vertex 1. Pmin and Pmax are set only when the pipe has coordinates.
						coordZ = territorio.getZ(c.coords[0].x, c.coords[0].y, uSdM.m, false) - c.coords[0].z;
						double _valore = c.getPterr(1);

						value_min = _valore;
						value_max = _valore;
						for (int iv=2; iv<=c.coords.Length;iv++)
						{
							coordZ = territorio.getZ(c.coords[iv-1].x, c.coords[iv-1].y, uSdM.m, false) - c.coords[iv-1].z;
							_valore = c.getPterr(iv);
							if (_valore < value_min)
								value_min = _valore;
							if (_valore > value_max)
								value_max = _valore;
						}
						c.setVarD("Pmin",value_min);
						c.setVarD("Pmax",value_max);
					}
					// aggiornamento pompe
					vpompa = getObjects(OBJ.Pompa, "Link", c.getLink());
					if (vpompa != null && vpompa.Length != 0)
					{
						if (!vpompa[0].getVarB("Disabilitato"))
						{
							// The first pump on the pipe, if enabled, receives the operating
							// point: index 0 is Q and index 1 is H.
							double[] QH = _acqNet.getPompaResult(chn);
							vpompa[0].setVar("Q",QH[0]); 
							vpompa[0].setVar("H",QH[1]); 
						}
					}
					// aggiorna valvole
					valvola = getObjects(OBJ.Apparecchiatura, "Link", c.getLink());
					if (valvola != null && valvola.Length != 0)
					{
						if (!valvola[0].getVarB("Disabilitato"))
						{
							// Here the first apparecchiatura linked to the pipe receives the valve
							// result, with no filter on Funzione.
							double DY = _acqNet.getValvolaResult(chn);
							valvola[0].setVar("DYc",DY); 
						}
					}
				}
			}
			// aggiorna la visualizzazione dei vertici
			makeVertex();

			// aggiorna i pozzetti dall'acquedotto se non è simulazione di rete
			if( !_acqued.usaNodi)
			{
				// makeVertex runs just before this loop, so the VerticeCondotta objects read below
				// are current. In geometric mode a presa's Q is rebuilt from the flows of its
				// pipes, and every other pozzetto takes the head at its position.
				for (int i = 1; i <= getDataCount(OBJ.PozzettoAcquedotto); i++)
				{
					pozzetto = (csiPozzettoAcquedotto)getObject(OBJ.PozzettoAcquedotto, i);
					// azzera il valore a fine verifica
					if (pozzetto.Funzione.Equals("presa"))
						pozzetto.setVar("Q", 0);			
					// attenzione un pozzetto può essere allacciato a più di una condotta
					if (!pozzetto.Link.Equals(""))
					{
						// A pozzetto can touch several pipes. For a presa, a pipe starting there
						// adds Qo and a pipe ending there subtracts it: Qo of 12 at a start and 3
						// at an end give Q = 9.
						string[] vars = pozzetto.Link.Split(';');
						if (vars.Length != 0)
						{
							for (int iv = 1; iv <= vars.Length; iv++)
							{
								string txt = vars[iv - 1];
								csiCondotta c = (csiCondotta)csiObjectLink.getCsiObject(this, txt);
								if (c != null)
								{
									// ci sono tre posizioni I=inizio E=fine P=profondita
									if (csiObjectLink.getPos(this, txt).Equals("I"))
									{
										if (pozzetto.Funzione.Equals("presa"))
											pozzetto.setVar("Q", pozzetto.Q + c.Qo);
										else
											pozzetto.setVar("H", c.HIni);
									}
									else if (csiObjectLink.getPos(this, txt).Equals("E"))
									{
										if (pozzetto.Funzione.Equals("presa"))
											pozzetto.setVar("Q", pozzetto.Q - c.Qo);
										else
											pozzetto.setVar("H", c.HEnd);
									}
									else if (!pozzetto.LinkPos.Equals(""))
									{
										// For an interior position, the head comes from the vertex
										// named pipe Nome plus "." plus LinkPos.
										csiVerticeCondotta vertice = (csiVerticeCondotta)getObject(OBJ.VerticeCondotta, "Nome", c.Nome + "." + pozzetto.LinkPos);
										if (vertice != null)
											pozzetto.setVar("H", vertice.H);
									}
								}
							}
						}
					}
					pozzetto.forcesUpdate();
				}
			}
			else
			{
				// In node mode the results come from the solver nodes, matched to pozzetti by link
				// name. Q is negated for fixed-head nodes and copied as is for demand nodes.
				foreach (AcqNet.TNodo node in _acqNet.NodiH)
				{
					pozzetto = csiObjectLink.getCsiObjectByName(this, node.linkName) as csiPozzettoAcquedotto;
					if (pozzetto != null)
					{
						pozzetto.setVar("Q", -node.Q);
						pozzetto.setVar("H", node.H);
						pozzetto.forcesUpdate();
					}
				}
				foreach (AcqNet.TNodo node in _acqNet.NodiQ)
				{
					pozzetto = csiObjectLink.getCsiObjectByName(this, node.linkName) as csiPozzettoAcquedotto;
					if (pozzetto != null)
					{
						pozzetto.setVar("Q", node.Q);
						pozzetto.setVar("H", node.H);
						pozzetto.forcesUpdate();
					}
				}
			}
			
			executeProcess = 80;
			executeProcessLabel = "Verifica idraulica elementi";
			// The limit checks run only when "CalcoloReteAcquedotto.Verifiche" is true. Each
			// pipe's Verifica is reset to 0 and set to 1 when its check fails.
			if (csiParser.resolveB(this, "CalcoloReteAcquedotto.Verifiche"))
			{
				int vres = 0;
				for (int i = 1; i <= getDataCount(OBJ.Condotta); i++)
				{
					csiCondotta c = (csiCondotta)getObject(OBJ.Condotta, i);
					c.setVarI("Verifica", 0);
					csiVerificaIdraulica v = c.getVerificaIdraulica(0);
					if (v != null)
					{
						if (!v.bResult)
						{
							addWarning(c.objectName()+"."+c.Nome+": " + v.status, (int)c.csiType(), c.ID);
							vres++;
							c.setVarI("Verifica", 1);
						}
					}
				}
				if (vres == 0)
					addCommentMessage("Verifica limiti eseguita senza riscontri");
			}
			executeProcess = 100;
			executeProcessLabel = "Calcolo terminato";
			int warnings = getCountMessages(csiObjectMsgLink.Tipo.warning);
			int errori = getCountMessages(csiObjectMsgLink.Tipo.error);
			// The summary text on the options object reflects the error and warning counts found
			// at this point.
			if (errori > 0 && warnings > 0) _calcOptions.Verifica = "ATTENZIONE " + errori.ToString() + " errori " + warnings.ToString() + " avvertenze";
			else if (errori > 0) _calcOptions.Verifica = "ATTENZIONE " + errori.ToString() + " errori";
			else if (warnings > 0) _calcOptions.Verifica = "ATTENZIONE " + warnings.ToString() + " avvertenze";
			else _calcOptions.Verifica = "Verifica OK";
			bCalculate = true;

			// permette di ripristinare la configurazione
			if(csiTaskManager.isEI() && _calcOptions.Configurazione != "modello")
				restoreModel(_calcOptions.Configurazione);

			return messages;
		}
		///<summary>
		/// Restituisce le opzioni di calcolo della rete<csiCalcoloReteAcquedotto>
		///</summary> 
		public csiCalcoloReteAcquedotto getCalcoloReteAcquedotto()
		{
			return (csiCalcoloReteAcquedotto)getObject(OBJ.CalcoloReteAcquedotto, 1);
		}
		// genera il modello di calcolo
		public AcqNet makeNet()
		{
			// Builds and returns an AcqNet model without solving it. It uses only the geometric
			// mode, applies no kpcw factor, and returns null (with details added to warnings) when
			// a tipology or pipe cannot be used.
			double dist = 0.01; // punti vicini fra loro
			point3D p;
			string myname, infos;
			double value;
			int trk_pos;

			double kgsv = 0.0;
			string formulaResistenzaCodice = "GS";
			string formulaResistenzaParametro = "Kgs";
			// elementi di modello
			csiObject[] vpompa = null;
			csiObject[] valvola = null;
			csiPozzettoAcquedotto pozzetto = null;
			territorio = (csiTerritorio)getTerritorio();

			// lista delle tipologie calcolate
			List<string> listTip = new List<string>();

			// model species
			csiAcquedotto _acqued = (csiAcquedotto)getObject(OBJ.Acquedotto, 1);
			if (object.Equals(_acqued, null))
				return null;
            // Formula and precision are read through the parser rather than from the options
            // object. Only the CW, GS and MON formulas are mapped here.
            string val = csiParser.resolve(this, "CalcoloReteAcquedotto.Formula");
            double precisione = csiParser.resolveD(this, "CalcoloReteAcquedotto.Precisione");
			if (val.Equals(AcqNet._ListofFormulaEx[0]))
			{
				formulaResistenzaCodice = "CW";
				formulaResistenzaParametro = "Kcw";
			}
			else if (val.Equals(AcqNet._ListofFormulaEx[1]))
			{
				formulaResistenzaCodice = "GS";
				formulaResistenzaParametro = "Kgs";
			}
			else if (val.Equals(AcqNet._ListofFormulaEx[2]))
			{
				formulaResistenzaCodice = "MON";
				formulaResistenzaParametro = "Khw";
			}

			// modulo di calcolo
			AcqNet _acqNet = null;
			try
			{
				_acqNet = new AcqNet();
			}
			catch (Exception e)
			{
				addWarning("Impossibile usare il modulo di calcolo: " + e.Message);
				return null;
			}
			if (formulaResistenzaCodice.Equals("CW"))
				_acqNet.Formula = PerditaCarico.CW;
			else if (formulaResistenzaCodice.Equals("GS"))
				_acqNet.Formula = PerditaCarico.GS;
			else if (formulaResistenzaCodice.Equals("MON"))
			{
				_acqNet.Formula = PerditaCarico.MON;
			}
			_acqNet.precisione = precisione;
		    addWarning("Formula: " + val);
		    addWarning("Precisione: " + precisione.ToString());

			int v1 = 0;
			int v2 = 0;
			int cntCond = 0;
			int cntApp = 0;
			int cntPom = 0;

			// crea le condotte
			csiObject[] cond = getObjects(OBJ.Condotta);
			if (cond != null)
				cntCond = cond.Length;
			// inizializza a 0 Qd:per le condotte con Qd!=0 il rapporto Q/Qd è maggiore lasciando invariati gli altri
			for (int icond = 1; icond <= cntCond; icond++)
				cond[icond - 1].setVar("Qo", 0);

			for (int icond = 1; icond <= cntCond; icond++)
			{
				csiCondotta _cond = (csiCondotta)cond[icond - 1];
				myname = _cond.objectName() + "." + _cond.Nome;
				infos = "";
				value = 0.0;

				p = csiRappresentazioneMultiLinea.getFirstVertex(_cond);
				if (object.Equals(p, null))
					continue;

				value = territorio.getZ(p.x, p.y, uSdM.m, false);
				vpompa = getObjectsFS(OBJ.PozzettoAcquedotto, "Link LIKE '%" + _cond.getLink() + ".I%'", "");
				if (vpompa != null && vpompa.Length != 0)
				{
					pozzetto = (csiPozzettoAcquedotto)vpompa[0];
					if (!object.Equals(pozzetto, null) && pozzetto.Funzione.Equals("presa"))
						v1 = _acqNet.addNodoH(p.x, p.y, value, pozzetto.H, dist, pozzetto.Nome + "[presa]");
					else if (!object.Equals(pozzetto, null) && pozzetto.Funzione.Equals("alimentazione"))
						v1 = _acqNet.addNodoQ(p.x, p.y, value, -pozzetto.Q, dist, pozzetto.Nome + "[alimentazione]");
					else if (!object.Equals(pozzetto, null) && pozzetto.Funzione.Equals("erogazione"))
						v1 = _acqNet.addNodoQ(p.x, p.y, value, pozzetto.Q, dist, pozzetto.Nome + "[erogazione]");
					else if (!object.Equals(pozzetto, null))
						v1 = _acqNet.addNodoQ(p.x, p.y, value, 0.0, dist, pozzetto.Nome);
				}
				else
				{
					// An end with no pozzetto becomes a zero-demand node named "*". Pozzetto nodes
					// are named Nome plus their function in brackets.
					v1 = _acqNet.addNodoQ(p.x, p.y, value, 0.0, dist, "*");
				}

				p = csiRappresentazioneMultiLinea.getLastVertex(_cond);
				if (object.Equals(p, null))
					continue;
				value = territorio.getZ(p.x, p.y, uSdM.m, false);
				vpompa = getObjectsFS(OBJ.PozzettoAcquedotto, "Link LIKE '%" + _cond.getLink() + ".E%'", "");
				if (vpompa != null && vpompa.Length != 0)
				{
					pozzetto = (csiPozzettoAcquedotto)vpompa[0];
					if (!object.Equals(pozzetto, null) && pozzetto.Funzione.Equals("presa"))
						v2 = _acqNet.addNodoH(p.x, p.y, value, pozzetto.H, dist, pozzetto.Nome + "[presa]");
					else if (!object.Equals(pozzetto, null) && pozzetto.Funzione.Equals("alimentazione"))
						v2 = _acqNet.addNodoQ(p.x, p.y, value, -pozzetto.Q, dist, pozzetto.Nome + "[alimentazione]");
					else if (!object.Equals(pozzetto, null) && pozzetto.Funzione.Equals("erogazione"))
						v2 = _acqNet.addNodoQ(p.x, p.y, value, pozzetto.Q, dist, pozzetto.Nome + "[erogazione]");
					else if (!object.Equals(pozzetto, null))
						v2 = _acqNet.addNodoQ(p.x, p.y, value, 0.0, dist, pozzetto.Nome);
				}
				else
				{
					v2 = _acqNet.addNodoQ(p.x, p.y, value, 0.0, dist, "*");
				}

				// altri valori del modello
				csiTipologia tip = _cond.getTipologia();

				if (!listTip.Contains(tip.Nome))
				{
					kgsv = tip.getParameter(formulaResistenzaParametro);
					if (kgsv <= 0)
					{
						// A tipology with a non-positive coefficient stops the whole build and
						// returns null. The reason goes to warnings, which registerObjects
						// creates.
						warnings.Add(new csiObjectMsgLink("La tipologia " + tip.Nome + " non ha un coefficiente di scabrezza valido", (int)OBJ.Tipologia, _cond.getTipologia().ID));
						return null;
					}
					if (formulaResistenzaCodice.Equals("MON"))
					{
						// MON uses 4.727·k^-1.852 here; for k = 130 this gives about 0.00057.
						kgsv = 4.727 * Math.Pow(kgsv, -1.852);
					}
					else if (formulaResistenzaCodice.Equals("CW"))
						kgsv = kgsv / 1000.0;

					listTip.Add(tip.Nome);

				}

				trk_pos = 0;
				try
				{
					double diam = tip.Forma2D.getDiametroInterno(uSdM_L.m);
					double thick = tip.Forma2D.getSpessore(uSdM_L.m);
					// Uses the internal diameter from the cross-section, the geometric length, and
					// the pipe's Qd unscaled.
					trk_pos = _acqNet.addTratto(v1, v2, _cond.getLunghezza(false), diam, thick, kgsv, _cond.Qd);
				}
				catch (Exception e)
				{
					warnings.Add(new csiObjectMsgLink("Impossibile utilizzare la condotta. " + e.Message, (int)OBJ.Condotta, _cond.ID));
					return null;
				}

				if (trk_pos > 0)
				{
					vpompa = getObjects(OBJ.Pompa, "Link", _cond.getLink());
					if (vpompa != null)
					{
						csiPompa _pompa = (csiPompa)vpompa[0];
						// The pump position comes from the vertex number stored in LinkPos,
						// converted to a progressive distance and divided by Lunghezza, rounded to
						// 2 decimals.
						double prog = csiRappresentazioneMultiLinea.getProg(_cond, System.Convert.ToInt32(_pompa.LinkPos), false);
						double posrel = Math.Round(prog / _cond.Lunghezza, 2);
						_acqNet.setPompa(trk_pos, posrel, _pompa.getCurva());
						cntPom++;
						infos = _pompa.Nome;
						value = posrel;
					}
				}
				if (trk_pos > 0)
				{
					// Only apparecchiature with Funzione "Valvola di regolazione" become valves.
					// Their DN is divided by 1000 before it is passed to the solver.
					valvola = getObjects(OBJ.Apparecchiatura, "Link", _cond.getLink(), "Funzione", "Valvola di regolazione", false);
					if (valvola != null)
					{
						csiApparecchiatura _valvon = (csiApparecchiatura)valvola[0];
						double prog = _valvon.getProg();
						double posrel = Math.Round(prog / _cond.Lunghezza, 2);
						double dn = _valvon.getTipologia().getParameter("DN");
						_acqNet.setValvola(trk_pos, posrel, dn / 1000.0, (double)_valvon.K, _valvon.DY);
						cntApp++;
						infos = _valvon.Nome;
						value = posrel;
					}
				}
				vpompa = getObjectsFS(OBJ.PozzettoAcquedotto, "Link='" + _cond.getLink() + "' AND LinkPos<>'' AND Q>0", "");
				if (vpompa != null && vpompa.Length != 0)
				{
					for (int i = 1; i <= vpompa.Length; i++)
					{
						double q = vpompa[i - 1].getVarD("Q");
						_acqNet.addAllacciamentoTratto(_cond.Nome, q);
					}
				}
			} // for codizioni => rami

			return _acqNet;
		}
		/// <summary>
		/// Finds the vertex named pipe name, dot, vertex number. bParzialCode appends Code to the
		/// existing code instead of replacing it, and a non-empty Param is set to value.
		/// </summary>
		public void setCodeVertex(string Code,string NomeCondotta, int ivertice, bool bParzialCode, string Param, double value)
		{
			string stitle = NomeCondotta + "." + ivertice.ToString();
			csiVerticeCondotta vc = (csiVerticeCondotta)getObject(OBJ.VerticeCondotta, "Nome", stitle);
			if (!object.Equals(vc, null))
			{
				if (bParzialCode)
					vc.Codice += Code;
				else
					vc.Codice = Code;
				if (!Param.Equals(""))
					vc.setVar(Param, value);
			}
		}
		/// <summary>
		/// Link must have exactly two dot-separated parts, type and ID; anything else is ignored.
		/// With Link "12.7" and LinkPos "4", object 7 of type 12 named "Main" selects vertex
		/// "Main.4". Info is appended with ';'.
		/// </summary>
		public void setCodeVertex(string Code, string Link,string LinkPos, bool bParzialCode, string Param, double value,string Info,string Pozzetto)
		{
			string[] parameters = Link.Split('.');
			if (parameters.Length == 2) {
				int otype = Convert.ToInt32(parameters[0]);
				int id = Convert.ToInt32(parameters[1]);

				csiProduct prod = (csiProduct)getObject(otype, "ID", id.ToString());
				if (object.Equals(prod, null))
					return;
				string stitle = prod.Nome+"."+ LinkPos.ToString();

				csiVerticeCondotta vc = (csiVerticeCondotta)getObject(OBJ.VerticeCondotta, "Nome", stitle);
				if (!object.Equals(vc, null))
				{
					if (bParzialCode)
						vc.Codice += Code;
					else
						vc.Codice = Code;

					if (!Param.Equals(""))
						vc.setVar(Param, value);

					if(!Info.Equals(""))
					{
						if (!vc.Info.Equals(""))
							vc.Info = vc.Info+";"+Info;
						else
							vc.Info = Info;
					}
					vc.Pozzetto = Pozzetto;
				}
			}
		}
		/// <summary>
		/// Links is a ';' list of "type.id.pos" entries. "I" selects vertex 1 and "E" the last
		/// vertex by count; so "12.7.I;12.9.E" tags the first vertex of object 7 and the last
		/// vertex of object 9. Other entries are skipped.
		/// </summary>
		public void setCodeVertex(string Code, string Links, bool bParzialCode, string Param, double value, string Pozzetto)
		{
			string[] strlinks = Links.Split(';');
			if (object.Equals(strlinks, null))
				return;

			for (int i = 1; i <= strlinks.Length; i++)
			{
				string[] parameters = strlinks[i - 1].Split('.');
				if (parameters.Length == 3)
				{
					string stitle="";
					int otype = Convert.ToInt32(parameters[0]);
					int id = Convert.ToInt32(parameters[1]);
					string pos = parameters[2];

					csiProduct prod = (csiProduct)getObject(otype, "ID", id.ToString());
					if (object.Equals(prod, null))
						continue;

					if (pos.Equals("I"))
						stitle = prod.Nome + ".1";
					else if (pos.Equals("E"))
						stitle = prod.Nome + "." + csiRappresentazioneMultiLinea.getNumVertex(prod).ToString();
					else
						continue;
					csiVerticeCondotta vc = (csiVerticeCondotta)getObject(OBJ.VerticeCondotta, "Nome", stitle);
					if (!object.Equals(vc, null))
					{
						if (bParzialCode)
							vc.Codice += Code;
						else
							vc.Codice = Code;

						if (!Param.Equals(""))
							vc.setVar(Param, value);

						vc.Pozzetto = Pozzetto;
					}
				}
			}
		}
        // traslazione di condotte, punti topografici e pozzetti
        public override void traslateElements(double dx, double dy, double rotZ)
        {
            // Pipe vertices are moved in place and saved back. Topographic points and pozzetti
            // with an empty LinkPos move through moveLocation. Pozzetti placed on interior
            // positions are not moved here.
            csiObject[] elements = getObjects(OBJ.Condotta);

            if (elements != null)
            {
                foreach (csiObject c in elements)
                {
                    csiEMTrasporto e = (csiEMTrasporto)c;
                    e.coords = e.loadCoords(0);
                    if (e.coords != null)
                    {
                        foreach (point3D coord in e.coords)
                        {
                            coord.x += dx;
                            coord.y += dy;
                        }
                        e.saveCoords(0, e.coords);
                    }
                }
            }
            // punti topografici
            elements = getObjects(OBJ.TerritorioPuntoTopografico);
            if (elements != null)
            {
                foreach (csiObject c in elements)
                    c.moveLocation(null, dx, dy);
            }
            // pozzetti
            elements = getObjects(OBJ.PozzettoAcquedotto);
            if (elements != null)
            {
                foreach (csiObject c in elements)
                    if (c.getVarS("LinkPos").Equals(""))
                        c.moveLocation(null, dx, dy);
            }
        }
		public override csiSimulazione getSimulObject()
		{
			return null;
		}
		public override int getSimulationType()
		{
			return OBJ.Simulazione;
		}
		/// <summary>
		/// Adds the EPANET, IFC and pressure-network export entries to the base list, each only
		/// when its app flag is set.
		/// </summary>
		public override csiMenu[] getExportTask()
		{
			csiApp app = csiTaskManager.GetApp();

			List<csiMenu> menu = new List<csiMenu>(base.getExportTask());
			if (app != null)
			{
				if (app.getFlag("ACQ.16"))
					menu.Add(new csiMenu("Epanet", "ExportEpanet", getImage("epanet16"), getImage("epanet32")));
				if (app.getFlag("ACQ.13"))
					menu.Add(new csiMenu("IFC", "ExportIfc", getImage("ifc16"), getImage("ifc32")));
			}
			if (app.getFlag("ACQ.9"))
				menu.Add(new csiMenu("Reti pressione", "ExportPressNet", getImage("_191"), getImage("_191l")));
			return menu.ToArray();
		}
		public Grafo getGrafo()
		{
			// Runs calculate(100), which clears messages and rebuilds the solver model only to
			// extract the graph. If that call returns early, grafo keeps its previous value, which
			// is null at first.
			calculate(100);
			return grafo;
		}
        public override void ExportModelToJson()
        {
            // Files go under edsPath\data\model\Acquedotto.<name>\. Pozzetti and pipes are named
            // objectName plus their 1-based index within their own list, followed by ".json".
            string path = edsPath + "\\data\\model\\Acquedotto." + getNomeAcquedotto() + "\\";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            makeJsonFile(path + "Acquedotto.1.json", getAcquedotto().toJson());

            csiObject[] elementi = getObjects(OBJ.PozzettoAcquedotto);
            if (!object.Equals(elementi, null))
            {
                for (int i = 1; i <= elementi.Length; i++)
                    makeJsonFile(path + elementi[i - 1].objectName() + i.ToString() + ".json", elementi[i - 1].toJson());
            }
            // condotte
            elementi = getObjects(OBJ.Condotta);
            if (!object.Equals(elementi, null))
            {
                for (int i = 1; i <= elementi.Length; i++)
                    makeJsonFile(path + elementi[i - 1].objectName() + i.ToString() + ".json", elementi[i - 1].toJson());
            }
        }
		// esporta in formato kml
		public override void export2Kml(string filename)
		{
			XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8);
			if (writer == null)
				return;

			writer.Close();
		}
        ///<summary>
        /// Restituisce la maschera di importazione
        ///</summary> 
        public override string importMask()
        {
            // File-dialog filter of the form "description|pattern".
            return "Acquedotto Evnovo|*.csi";
        }
		// files standard
		public override void importStandardFiles(string path)
		{
			// Loads optional text and XML files from path in a fixed order, skipping missing
			// files. A failed load stops the import at that point, leaving the steps before it
			// applied.
			territorio = (csiTerritorio)getTerritorio();
			acquedotto = getAcquedotto();

			string dest = path + "\\territorio.txt";
			if (File.Exists(dest))
				if (!object.Equals(territorio, null))
					if (!territorio.loadExternalData(dest))
						return;
			dest = path + "\\acquedotto.txt";
			if (File.Exists(dest))
				if (!object.Equals(acquedotto, null))
					if (!acquedotto.loadExternalData(dest))
						return;
			dest = path + "\\tipologie.xml";
			if (File.Exists(dest))
				if (!getObject(OBJ.Tipologia).loadExternalData(dest))
					return;
			// pulizia posizioni
			clearData(OBJ.TerritorioPuntoTopografico);
			// These four tables are cleared only after territory, acquedotto and tipology files
			// have loaded successfully, so a failure in those three steps leaves the existing
			// network untouched.
			clearData(OBJ.PozzettoAcquedotto);
			clearData(OBJ.Condotta);
			clearData(OBJ.Profilo);

			dest = path + "\\punti.txt";
			if (File.Exists(dest))
				if( !getObject(OBJ.TerritorioPuntoTopografico).loadExternalData(dest))
					return;
			dest = path + "\\condotte.txt";
			if (File.Exists(dest))
				if( !getObject(OBJ.Condotta).loadExternalData(dest))
					return;
			dest = path + "\\pozzetti.txt";
			if (File.Exists(dest))
				if( !getObject(OBJ.PozzettoAcquedotto).loadExternalData(dest))
					return;
			dest = path + "\\profili.txt";
			if (File.Exists(dest))
				if (!getObject(OBJ.Profilo).loadExternalData(dest))
						return;
		}
		///<summary>
		/// cerca di importare da file landxml e setta il progetto per caricare i punti
		///</summary> 
		/// <param name="filename">nome del file LandXML da caricare</param>
		/// <returns>vero se la procedura è OK</returns>
		public override bool importFromLandXML(string filename)
		{
			// Reads the LandXML points selected by the ImportLandXML settings and adds each one as
			// a topographic point with its name and coordinates.
			csiImportLandXML progetto = (csiImportLandXML)getObject(OBJ.ImportLandXML, 1);
			if (progetto == null)
				return false;

			LandXML _file = new LandXML();
			_file.read(filename, progetto.punti, false, false);

			foreach (LandXML.CgPoint pt in _file.points)
				csiPuntoTopografico.add(this,pt.name, new point3D(pt.x, pt.y, pt.z));

			return true;
		}
		public override void checkConvertFromOldFile()
		{
			// Skipped for the "default" file. Otherwise it runs when file info is missing or its
			// appVersion is below 2020.
			if (!getActiveFileName(2).Equals("default"))
				if (getFileInfo() == null || Convert.ToInt16(getFileInfo().appVersion) < 2020)
				{
					csiTerritorio ter = (csiTerritorio)getTerritorio();

					// aggiunge le coordinate iniziali al territorio
					ter.trasformTerritorio();

					// sposta le condotte
					trasformMultilinea(0, OBJ.AreaConsumo, ter.getX(0), ter.getY(0), 0.01);
					// Areas, pipes and pozzetti are transformed with factor 0.01 and topographic
					// points with factor 1, all relative to the territory origin read after
					// trasformTerritorio.
					trasformMultilinea(0, OBJ.Condotta, ter.getX(0), ter.getY(0), 0.01);
					trasformPoints(OBJ.PozzettoAcquedotto, ter.getX(0), ter.getY(0), 0.01);
					trasformPoints(OBJ.TerritorioPuntoTopografico, ter.getX(0), ter.getY(0), 1);

					loadFromDefault(OBJ.Stile);
					loadFromDefault(OBJ.Simbolo);

					// rimpiazza gli stili
					applyVar(OBJ.TerritorioPuntoTopografico, "Stile", "PuntoTopografico");
					applyVar(OBJ.AreaConsumo, "Stile", "AreaConsumo");
					applyVar(OBJ.Condotta, "Stile", "Condotta");
					applyVar(OBJ.PozzettoAcquedotto, "Stile", "PozzettoAcquedotto");

					// atualizza le impostazioni
					csiAcquedotto _acq=(csiAcquedotto)getObject(OBJ.Acquedotto,1);
					if(_acq !=null)
					{
						// Converted files switch on automatic pozzetto heights, length and slope
						// calculation. bConverted records that the conversion took place.
						_acq.pozzHautom = true;
						_acq.LungCalcAutom = true;
						_acq.PendCalcAutom = true;
					}
					bConverted = true;
					csiActionCommand.ShowMessage(this, this, "File convertito nel formato 2022");
				}
		}
		public override void registerObjects()
		{
			// The order matters: base types, then this component's types with their default
			// categories and styles, then each subcomponent's types, then createDataSet. The
			// wizard data and the warnings list are created only after the data set exists.
			base.registerObjects();
			registerObject(new csiAcquedotto(this));
			registerObject(new csiGeneraAcquedotto(this));
			registerObject(new csiPozzettoAcquedotto(this));
			registerObject(new csiApparecchiatura(this),"Materiali.apparecchiature.sfiati","SF-DN50");
			registerObject(new csiPezzoSpeciale(this), "Materiali.tubazioni.pezzispeciali", "PezzoSpeciale.default");
			registerObject(new csiBloccoAncoraggio(this),"Manufatti.blocchiancoraggio","BloccoAncoraggio.default");
			registerObject(new csiPompa(this),"Materiali.apparecchiature.pompe","Pompa.Default");
			registerObject(new csiSerbatoioAcquedotto(this),"Manufatti.Serbatoi","Serbatoio");
			registerObject(new csiVerticeCondotta(this), "Territorio.punti", "VerticeInterno.default");
			registerObject(new csiIdranteAntincendioEsterno(this),"Materiali.idranti.esterni","Idrante sprasuolo-DN50-2x45");
			registerObject(new csiAllacciamentoAcquedotto(this),"Aree","");
			registerObject(new csiCalcoloReteAcquedotto(this));
			registerObject(new csiProgettoReteAcquedotto(this));
			registerObject(new csiVoceConfronto(this));
			registerObject(new csiProfiloConsumoIdrico(this));


			// i sistemi vari...
			if (!object.Equals(wizardData, null))
				wizardData = null;
			// Each subcomponent is bound to this component before it registers its own object
			// types.
			foreach (ISubComponent subc in subComponents)
			{
				if (!object.Equals(subc, null))
				{
					subc.setComponent(this);
					subc.registerObjects();
				}
			}
			createDataSet();
			if (object.Equals(wizardData, null))
				wizardData = new csiWizardDataAcqNet(this);
			warnings = new List<csiObjectMsgLink>();
		}
		public override csiObject getObject(int ot_type, int index, bool bInit)
		{
			// Factory for this component's object types, with any other type passed to the base
			// class. Every object returned, from either source, gets a data row.
			csiObject o = null;
			switch (ot_type)
			{
				case OBJ.Acquedotto:
					o = new csiAcquedotto(this, index);
					break;
				case OBJ.GeneraAcquedotto:
					o = new csiGeneraAcquedotto(this, index);
					break;
				case OBJ.PozzettoAcquedotto:
					o = new csiPozzettoAcquedotto(this, index);
					break;
				case OBJ.Apparecchiatura:
					o = new csiApparecchiatura(this, index, bInit);
					break;
				case OBJ.BloccoAncoraggio:
					o = new csiBloccoAncoraggio(this, index, bInit);
					break;
				case OBJ.PezzoSpeciale:
					o = new csiPezzoSpeciale(this, index, bInit);
					break;
				case OBJ.Pompa:
					o = new csiPompa(this, index, bInit);
					break;
				case OBJ.SerbatoioAcquedotto:
					o = new csiSerbatoioAcquedotto(this, index, bInit);
					break;
				case OBJ.VerticeCondotta:
					o = new csiVerticeCondotta(this, index);
					break;
				case OBJ.CalcoloReteAcquedotto:
					o = new csiCalcoloReteAcquedotto(this, index);
					break;
				case OBJ.IdranteAntincendioEsterno:
					o = new csiIdranteAntincendioEsterno(this, index, bInit);
					break;
				case OBJ.AllacciamentoAcquedotto:
					o = new csiAllacciamentoAcquedotto(this, index);
					break;
				case OBJ.ProgettoReteAcquedotto:
					o = new csiProgettoReteAcquedotto(this, index);
					break;
                case OBJ.ProfiloConsumoIdrico:
                    o = new csiProfiloConsumoIdrico(this, index, true);
                    break;
                default:
					o = base.getObject(ot_type, index, bInit);
					break;
			}
			// aggiunge le righe di modello
			if (!object.Equals(o, null))
				o.createDataRow();
			return o;
		}
		public bool checkProgetto()
		{
			// Refreshes territorio, acquedotto and progetto from the model and recomputes Hmax. It
			// currently always returns true.
			territorio = (csiTerritorio)getTerritorio();
			acquedotto = (csiAcquedotto)getObject(OBJ.Acquedotto, 1);
			progetto = (csiProgettoReteAcquedotto)getObject(OBJ.ProgettoReteAcquedotto, 1);
			calcHmax();
			return true;
		}
		// ottiene la selezione di condotte
		public csiObject[] getCondotteRete()
		{
			// Resolves the ProgettoReteAcquedotto selection. "Tutta la rete" returns all pipes;
			// "Esplora dati" returns the linked ModelInfo objects, with null for links that do not
			// resolve; "profilo X" returns the elements of profile X. Any other value returns
			// null.
			csiObject[] condotte = null;
			// qui selezioniamo le condotte del progetto
			string pos = csiParser.resolve(this,"ProgettoReteAcquedotto.Selezione");
			if (pos.Equals("Tutta la rete"))
			{
				condotte = getObjects(OBJ.Condotta);
			}
			else if (pos.Equals("Esplora dati"))
			{
				csiObject[] selezione = getObjects(OBJ.ModelInfo, "TipoElemento", "Condotta");
				if (!object.Equals(selezione, null) && selezione.Length != 0)
				{
					condotte = new csiObject[selezione.Length];
					for (int i = 1; i <= selezione.Length; i++)
						condotte[i - 1] = csiObjectLink.getCsiObject(this, selezione[i - 1].Link);
				}
			}
			else if (pos.StartsWith("profilo "))
			{
				// Substring(8) removes the "profilo " prefix, so "profilo P1" looks up the profile
				// named "P1".
				csiProfilo profilo = (csiProfilo)getObject(OBJ.Profilo, "Nome", pos.Substring(8));
				if (!object.Equals(profilo, null))
				{
					condotte = new csiObject[profilo.Elementi.Length];
					for (int i = 1; i <= profilo.Elementi.Length; i++)
						condotte[i - 1] = getObject(profilo.Elementi[i - 1].ot_type, "ID", profilo.Elementi[i-1].objID.ToString());
				}
			}
			return condotte;
		}
		public void calcHmax()
		{
			// Hmax is the highest H among presa pozzetti and stays 0 when there is none; presa
			// heads of 80 and 95 give 95.
			progetto.Hmax = 0.0;
			csiObject[] pozzetti = getObjects(OBJ.PozzettoAcquedotto);
			if (object.Equals(pozzetti, null))
				return;
			foreach (csiObject o1 in pozzetti)
			{
				csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)o1;
				if (p.Funzione.Equals("presa") && p.H > progetto.Hmax)
					progetto.Hmax = p.H;
			}
		}
		private int addPozzettiInProfiloPerProgressiva(csiProfilo profilo,double passo,double Lmin,string tipologia)
		{
			// Places inspection pozzetti every passo metres along the profile's total length.
			// Convert.ToInt32 rounds L/passo to the nearest integer: L = 95 and passo = 20 give 5
			// + 1 = 6 steps, placing pozzetti at 0, 20, 40, 60 and 80.
			double L= profilo.getLunghezza(0);
			int cnt = 0;
			if (L > 0 && passo > 0)
			{
				double progressiva=0.0;
				// mettiamolo anche in fondo
				int num = Convert.ToInt32(L / passo) + 1;
				if (num > 1)
				{
					for (int i = 1; i <= num; i++)
					{
						csiPozzettoAcquedotto p = null;
						double relprog=0.0;
						csiObject o = null;
						double prog = (i - 1) * passo;
						// On the last step a closing pozzetto is placed at L only if the remaining
						// stretch beyond the last placed one exceeds Lmin. With L = 95 and the
						// last at 80, 15 > 10 adds one more at 95.
						if (i == num || prog > L)
						{
							if ((L - progressiva) > Lmin)
							{
								o = profilo.getElemByProg(L, out relprog);
								if (o != null)
								{
									point3D ppp = csiRappresentazioneMultiLinea.getPointByProg((csiProduct)o, relprog, false);
									p = csiPozzettoAcquedotto.add(this, ppp, o.getLink(), "p" + relprog.ToString("0"));
									p.Funzione = "ispezione";
									p.Tipologia = tipologia;
									cnt++;
								}
							}
							break;
						}
						o = profilo.getElemByProg(prog, out relprog);
						if (o != null)
						{
							point3D pp = csiRappresentazioneMultiLinea.getPointByProg((csiProduct)o, relprog, false);
							p = csiPozzettoAcquedotto.add(this, pp, o.getLink(), "p" + relprog.ToString("0"));
							p.Funzione = "ispezione";
							p.Tipologia = tipologia;
							cnt++;
							progressiva = prog;
						}
					}
				}
			}
			return cnt;
		}
		private int addPozzettiInCondotta(csiObject[] elements, csiProduct elem,int criterio,double passo, int pos, double Lmin, double progIni,string tipologia)
		{
			// Tolerance of 1 for finding pipes that converge at a vertex and for finding an
			// existing pozzetto there.
			double dist = 1;

			int cnt = 0;
			string[] result = null;
			point3D v = null;
			csiPozzettoAcquedotto pu = null;

			// criterio 1 places pozzetti every passo; 2 uses both ends and interior vertices; 3
			// uses only the ends; 4 uses only interior vertices. Names are "p" plus the
			// progressive distance or "v" plus the vertex number.
			double Lung = elem.getLunghezza(0);
			int maxvertex = csiRappresentazioneMultiLinea.getNumVertex(elem);
			// 1-posizioni regolari 
			if (criterio == 1 && passo > 0)
			{
				// mettiamolo anche in fondo
				int num = Convert.ToInt32(Lung / passo) + 1;
				// With Lung = 95 and passo = 20, num is 6. Progressive 100 exceeds Lung and is
				// skipped, leaving five pozzetti from 0 to 80.
				if (num > 1)
				{
					for (int i = 1; i <= num; i++)
					{
						double prog = (i - 1) * passo;
						if (prog > Lung)
							continue;
						point3D pc = csiRappresentazioneMultiLinea.getPointByProg(elem, prog, false);
						pu = csiPozzettoAcquedotto.add(this, pc, elem.getLink(),"p"+prog.ToString("0"));
						if (!object.Equals(pu, null))
						{
							pu.Funzione = "ispezione";
							pu.Tipologia = tipologia;
							cnt++;
						}
					}
				}
			}
			// posizione agli estremi
			if (criterio == 2 || criterio == 3)
			{
				v = csiRappresentazioneMultiLinea.getVertex(elem, 1);
				result = csiRappresentazioneMultiLinea.getConvergentElements(elements, v, dist, elem.Nome);
				// An end with no converging pipe gets a pozzetto linked to this pipe's ".I" or
				// ".E". A shared end gets one only if no pozzetto already lies within the
				// tolerance, and that pozzetto finds its own pipes.
				if (result.Length == 0)
				{
					pu = csiPozzettoAcquedotto.add(this, new point3D(v.x, v.y, v.z), elem.getLink() + ".I","");
					if (pu != null)
					{
						pu.Funzione = "ispezione";
						pu.Tipologia = tipologia;
						cnt++;
					}
				}
				else
				{
					csiObject o = getNearestElemento(OBJ.PozzettoAcquedotto, v, dist);
					if (object.Equals(o, null))
					{
						pu = csiPozzettoAcquedotto.add(this, new point3D(v.x, v.y, v.z), "", "");
						if (pu != null)
						{
							pu.findElements();
							pu.Funzione = "ispezione";
							pu.Tipologia = tipologia;
							cnt++;
						}
					}
				}
			}
			if (criterio == 2 || criterio == 3)
			{
				v = csiRappresentazioneMultiLinea.getVertex(elem, maxvertex);
				result = csiRappresentazioneMultiLinea.getConvergentElements(elements, v, dist, elem.Nome);
				if (result.Length == 0)
				{
					pu = csiPozzettoAcquedotto.add(this, new point3D(v.x, v.y, v.z), elem.getLink() + ".E", "");
					if (pu != null)
					{
						pu.Funzione = "ispezione";
						pu.Tipologia = tipologia;
						cnt++;
					}
				}
				else
				{
					csiObject o = getNearestElemento(OBJ.PozzettoAcquedotto, v, dist);
					if (object.Equals(o, null))
					{
						pu = csiPozzettoAcquedotto.add(this, new point3D(v.x, v.y, v.z), "", "");
						if (pu != null)
						{
							pu.findElements();
							pu.Funzione = "ispezione";
							pu.Tipologia = tipologia;
							cnt++;
						}
					}
				}
			}
			// 4-posizione ai vertici
			if (criterio == 2 || criterio == 4)
			{
				// Interior vertices run from 2 to maxvertex - 1, so a two-vertex pipe gets none.
				for (int i = 2; i < maxvertex; i++)
				{
					v = csiRappresentazioneMultiLinea.getVertex(elem, i);
					pu = csiPozzettoAcquedotto.add(this, new point3D(v.x, v.y, v.z), elem.getLink(),"v"+i.ToString());
					if (pu != null)
					{
						pu.Funzione = "ispezione";
						pu.Tipologia = tipologia;
						cnt++;
					}
				}
			}
			return cnt;
		}
		public void posizionamentoSfiati(bool bEsploraDati)
		{
		}
		public void posizionamentoScarichi(bool bEsploraDati)
		{
		}
		public void posizionamentoBlocchiAncoraggio(bool bEsploraDati)
		{
			// Checks each interior vertex of every enabled pipe for an anchoring block.
			// checkProgetto runs first because checkBloccoInterno reads progetto and territorio,
			// and messages are cleared so the result lists only this pass.
			csiObject[] elems = getObjects(OBJ.Condotta);
			if (object.Equals(elems, null))
				return;

			checkProgetto();
			clearMessages();

			foreach (csiObject o1 in elems)
			{
				csiCondotta c = (csiCondotta)o1;
				if (c.Disabilitato)
					continue;

				int nver = csiRappresentazioneMultiLinea.getNumVertex(c);
				if (nver > 2)
				{
					for (int j = 2; j <= nver-1; j++)
						checkBloccoInterno(c, j);
				}
			}
		}
        public List<csiObjectMsgLink> posizionamento_pozzetti(int mode)
        {
            clearMessages();
            // The checkProgetto test cannot fail as the code stands, since checkProgetto always
            // returns true.
            if (!checkProgetto())
            {
                addError("Impossibile inizializzare il progetto");
                return messages;
			}
			int res=0;
			int ipos = 0;
            // The placement text maps to the addPozzettiInCondotta criterion: "Progressiva" is 1,
            // "Tutti i vertici" 2, "estremità" 3 and "interni" 4. Any other text leaves 0, which
            // places nothing.
            if (progetto.PosizionePozzetti.Contains("Progressiva"))
                ipos = 1;
            else if (progetto.PosizionePozzetti.Equals("Tutti i vertici"))
                ipos = 2;
            else if (progetto.PosizionePozzetti.Contains("estremità"))
                ipos = 3;
            else if (progetto.PosizionePozzetti.Contains("interni"))
                ipos = 4;

            // The selection text picks the scope: the whole network, the data-explorer selection
            // (not supported, only a message), or otherwise a profile whose Descrizione equals the
            // selection text.
            int criterio = 0;
			if(progetto.Selezione.Contains("Tutta la rete")) criterio = 1;
			else if(progetto.Selezione.Contains("Esplora dati")) criterio = 2;
			else criterio = 3;

			// Tutta la rete
			if (criterio == 1)
			{
				csiObject[] elems = getCondotteRete();
				if (object.Equals(elems, null) || elems.Length == 0)
				{
					addError("Non sono presenti condotte");
					return messages;
				}

				foreach (csiObject o1 in elems)
				{
                    csiCondotta cond=(csiCondotta)o1;
                    if (cond.Disabilitato) continue;
                    // The computed ipos is passed as the criterion argument, with a fixed Lmin of
                    // 10.
                    res += addPozzettiInCondotta(elems, cond, ipos,progetto.PassoPozzetti,0,10,0.0,progetto.TipologiaPozzetto);
				}
			}
			else if (criterio == 2)
			{
				addMessage("Funzionalità 'esplora rete' non supportata");
			}
			else if (criterio == 3)
			{
				csiProfilo p = (csiProfilo)getObject(OBJ.Profilo, "Descrizione", progetto.Selezione);
				if (!object.Equals(p, null))
				{
					csiObject[] elements = p.getObjects();
					if (object.Equals(elements, null) || elements.Length == 0)
					{
						addError("Non sono presenti condotte nel profilo");
						return messages;
					}
					// The progressive helper runs only when PosizionePozzetti is exactly
					// "Progressiva"; other placement texts go through the per-pipe helper.
					if(progetto.PosizionePozzetti.Equals("Progressiva"))
						res += addPozzettiInProfiloPerProgressiva(p, progetto.PassoPozzetti, 10,  progetto.TipologiaPozzetto);
					else
					{
						if (elements != null && elements.Length != 0)
						{
							foreach (csiObject o1 in elements)
							{
							    csiCondotta cond = (csiCondotta)o1;
								if (cond.Disabilitato) continue;
								res += addPozzettiInCondotta(elements, cond, ipos,progetto.PassoPozzetti,0,10,0.0,progetto.TipologiaPozzetto);
							}
						}
						else
						{
							addError("Non sono presenti condotte nel profilo");
							return messages;
						}
					}
				}
				else
					addError("Il profilo è inesistente");
			}
			if(res>0)
				addMessage("Inseriti "+res.ToString()+" pozzetti");
			return messages;
		}
		public bool checkBloccoInterno(csiCondotta c, int vertice)
		{
			// Vertices whose absolute deflection does not exceed DevAngolareMin get no block. For
			// example, 30 degrees becomes alpha ≈ 0.5236 rad.
			double grado = Math.Abs(csiRappresentazioneMultiLinea.getRotZVertex(c, vertice, 3));
			if (grado <= progetto.DevAngolareMin)
				return false;

			double alpha = grado * Math.PI / 180.0;
			double D = c.diametro / 1000.0;
		    point3D v = c.getVertex(vertice);
		    // Cover depth is ground elevation minus the pipe vertex z. The pressure head is Hmax
		    // minus that depth, and it is scaled by kPc into the working pressure passed with D in
		    // millimetres.
		    double terreno = territorio.getZ(v.x, v.y, uSdM.m, false) - v.z;

		    // pressioni
		    double Zterr = v.z;
		    double Hp = progetto.Hmax - terreno;
		    double PressioneEsercizio = Hp*progetto.kPc;

		    double S = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(D * 1000.0, PressioneEsercizio, alpha);
			// A thrust not above Rmin is only logged. Otherwise value = etaSc·S/f, and a block is
			// inserted only when the resulting rectangular block length exceeds twice the
			// diameter, for instance more than 0.4 for a 200 diameter.
			if (S <= progetto.Rmin)
			{
				addMessage("Vertice condotta: " + c.Nome + "." + vertice.ToString() + " Rmin="+progetto.Rmin.ToString("0.##"));
				return false;
			}
			double value = progetto.etaSc * S / progetto.f;
			double BJ = BloccoAncoraggio.getLunghezzaBloccoRettangolare(value, Zterr);

			if (BJ > 2 * D)
			{
				addMessage("Vertice condotta: " + c.Nome + "." + vertice.ToString() + " Wmin="+value.ToString("0.##")+" blocco INSERITO");
				csiBloccoAncoraggio.add(this, c, vertice);
				return true;
			}
			else
			{
				addMessage("Vertice condotta: " + c.Nome + "." + vertice.ToString() + " Wmin="+value.ToString("0.##"));
			    return false;
			}
		}
		public csiBloccoAncoraggio checkBloccoEsterno(csiCondotta[] list)
		{
			return null;
		}
		public void definisciProfili()
		{
		}
		public void aggiornaErogazionePozzetti(bool bEsploraDati)
		{
			// Recomputes each erogazione pozzetto's Q with its own calcQ, after checkProgetto has
			// refreshed the shared references.
			checkProgetto();

			csiObject[] pozz = getObjects(OBJ.PozzettoAcquedotto,"Funzione","erogazione");
			if (pozz != null)
			{
				foreach (csiObject o in pozz)
					o.setVar("Q", ((csiPozzettoAcquedotto)o).calcQ());
			}
		}
		// calcolo dei pozzetti
		public void calcolaErogazionePozzetti(bool bEsploraDati)
		{
		}
		public bool SaveAsEpanetInp(string filename)
		{
			clearMessages();

			// Returns false if the EPANET text cannot be generated or if building the model raised
			// any error message. The file is written only after both checks pass.
			EPANET epanet = makeModelEPANET();
			string[] pp = null;
			try
			{
				pp = epanet.getAsInpFile();
			}
			catch (Exception e)
			{
				return false;
			}

			if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
				return false;
			if (pp != null)
				File.WriteAllLines(filename, pp);
			return true;
		}
		public bool ImportFromEpanetInp(string filename)
		{
			// Parses the lines into an EPANET model and rebuilds the network from it. Any
			// exception during parsing or filling returns false, possibly after some tables have
			// already been cleared.
			string[] pp = File.ReadAllLines(filename);
			if (pp != null)
			{
				EPANET epanet = new EPANET();
				try
				{
					epanet.import(pp);
					fill(epanet);
				}
				catch (Exception e)
				{
					return false;
				}
				return true;
			}
			return false;
		}
		private void fill(EPANET epanet)
		{
			// The bounding box corners, scaled by 100, become the four corners of the territory
			// outline.
			point2D[] bB = epanet.getBoundingBox();
			csiAcquedotto acq;
			if (bB != null)
			{
				territorio = (csiTerritorio)getTerritorio();
				if (territorio != null)
				{

					List<point3D> pts = new List<point3D>();
					pts.Add(new point3D(bB[0].x * 100.0, bB[0].y * 100.0));
					pts.Add(new point3D(bB[1].x * 100.0, bB[0].y * 100.0));
					pts.Add(new point3D(bB[1].x * 100.0, bB[1].y * 100.0));
					pts.Add(new point3D(bB[0].x * 100.0, bB[1].y * 100.0));
					territorio.saveCoords(0, pts.ToArray());
				}
			}
			acq = getAcquedotto();

			calcOptions = (csiCalcoloReteAcquedotto)getObject(OBJ.CalcoloReteAcquedotto, 1);

			// Pumps, valves, pipes, pozzetti, tanks, curves, rules, controls and patterns are
			// cleared before anything is imported.
			clearData(OBJ.Pompa);
			clearData(OBJ.Valvola);
			clearData(OBJ.Condotta);
			clearData(OBJ.PozzettoAcquedotto);
			clearData(OBJ.SerbatoioAcquedotto);
			clearData(OBJ.Curva);
			clearData(OBJ.Regola);
			clearData(OBJ.Controllo);
			clearData(OBJ.Pattern);

            // condotte
            foreach (EPANET.Pipe p in epanet.pipes)
            {
                point3D[] coords = epanet.getLinkPolyline(p.Node1, p.Node2);

                if (coords != null)
                {
                    double diam = p.Diameter;
                    double rugos = p.Roughness;
                    // Each pipe gets its own tipology, named through getNextName from "EPA-DN"
                    // plus the diameter. The diameter is divided by 10 for the tipology, so 200
                    // becomes 20, and the coordinates are scaled by 100.
                    string cod_tip = getNextName(OBJ.Tipologia, "EPA-DN" + diam.ToString() + "_");
                    checkCategoriaTipologia("Materiali.tubazioni", "Kgs;kms;kcb;kck;kcw;khz", 1, "Circolare");
                    csiTipologia tip = csiTipologia.add(this, cod_tip, "Import da EPANET", "Condotta", "Materiali.tubazioni", "Circolare", 0.0, 0.0, diam / 10.0, 0.0);
                    csiCondotta c = csiCondotta.add(this, p.ID, point3D.toScale(coords, 100.0));
                    c.Kv = p.MinorLoss;

                }
            }
            csiRPCurva.fill(this, epanet.curves);

            // regole e controlli
            foreach (EPANET.Control c in epanet.controls)
                csiRPControllo.add(this, "Simple", c.Description);
            foreach (EPANET.Rule r in epanet.rules)
                csiRPControllo.add(this, "Rule-Based", r.Description);

            csiRPPattern.fill(this, epanet.patterns);

            // pompe - da EPANET.Pump
            foreach (EPANET.Pump p in epanet.pumps)
            {
                point3D[] coords = epanet.getLinkPolyline(p.Node1, p.Node2);

                if (coords != null)
                {
                    csiCondotta cnd = csiCondotta.add(this, p.ID, point3D.toScale(coords, 100.0));
                    // Pumps are stored as a pipe plus a csiPompa at LinkPos "2". Links with fewer
                    // than three points go through expandVertex before the pump is attached.
                    if (coords.Length < 3) // non è una linea spezzata
                        csiRappresentazioneMultiLinea.expandVertex(cnd);
                    csiPompa.add(this, p.ID, cnd.getLink(), "2");
                }
            }
            foreach (EPANET.Valve p in epanet.valves)
            {
                point3D[] coords = epanet.getLinkPolyline(p.Node1, p.Node2);

                if (coords != null)
                {
                    csiCondotta cnd = csiCondotta.add(this, p.ID, point3D.toScale(coords, 100.0));
                    if (coords.Length < 3) // non è una linea spezzata
                        csiRappresentazioneMultiLinea.expandVertex(cnd);
                }
            }
            foreach (EPANET.Junction j in epanet.junctions)
            {
                csiPozzettoAcquedotto pz = null;

                // attenzione bisognerebbe qui verificare che non ci sia già
                csiPuntoTopografico.add(this, "", new point3D(j.x, j.y, j.Elevation));

                // A junction with nonzero demand becomes an erogazione pozzetto with that demand;
                // otherwise it becomes an ispezione pozzetto. Either way findElements then
                // connects it to the imported pipes.
                if (j.BaseDemand != 0)
                    pz = csiPozzettoAcquedotto.add(this, j.ID, j.x * 100.0, j.y * 100.0, 0.0, "erogazione", 0, j.BaseDemand);
                else
                    pz = csiPozzettoAcquedotto.add(this, j.ID, j.x * 100.0, j.y * 100.0, 0.0, "ispezione", 0, 0.0);

                pz.findElements();
            }
            foreach (EPANET.Reservoir j in epanet.reservoirs)
            {
                // Reservoirs become presa pozzetti carrying the reservoir head. Tanks become
                // serbatoi.
                csiPozzettoAcquedotto pz = csiPozzettoAcquedotto.add(this, j.ID, j.x * 100.0, j.y * 100.0, 0.0, "presa", j.Head, 0.0);
            }
            foreach (EPANET.Tank j in epanet.tanks)
            {
                // attenzione bisognerebbe qui verificare che non ci sia già
                csiPuntoTopografico.add(this, "", new point3D(j.x, j.y, j.Elevation));

                csiSerbatoioAcquedotto.add(this, j.ID, j.x * 100.0, j.y * 100.0, 0.0);
            }
        
		}
		private EPANET makeModelEPANET()
		{
            // model species
            territorio = (csiTerritorio)getTerritorio();
			// Loads the shared references, then creates the EPANET model. Options must be set
			// before the pipes, because makeModelPipesEPANET picks the roughness parameter from
			// the HEAD_LOSS option.
			calcOptions = (csiCalcoloReteAcquedotto)getObject(OBJ.CalcoloReteAcquedotto, 1);
			condotte = getObjects(OBJ.Condotta);
			pozzetti = getObjects(OBJ.PozzettoAcquedotto);

			epanet = new EPANET();
			epanet.title = "EXPORT FROM EVNOVO ACQUEDOTTI: " + getActiveFileName(0);

			makeOptionsEPANET();
			makeModelPipesEPANET();

			return epanet;
		}
		private void makeOptionsEPANET()
		{
			// Units are litres per second. The head-loss option follows the Formula text, with
			// "C-M" for anything that names neither Hazen nor Darcy, and the trial count, accuracy
			// and 24-hour duration with 1-hour steps are fixed.
			epanet.options.UNITS = "LPS";
			if (calcOptions.Formula.Contains("Hazen")) epanet.options.HEAD_LOSS= "H-W";
			else if (calcOptions.Formula.Contains("Darcy")) epanet.options.HEAD_LOSS = "D-W";
			else epanet.options.HEAD_LOSS = "C-M";
			epanet.options.TRIALS = 40;
			epanet.options.ACCURACY = 0.001;
			epanet.options.EMITTENT_EXPONENT = 0.5;
			epanet.options.DURATION = "24:00";
			epanet.options.HYDRAULIC_TIMESTEP = "1:00";
		}
		private csiObject findNearestElementi(point3D pt,double prec)
		{
			// Looks for a pozzetto, then a serbatoio, then a sollevamento within prec of the
			// point, and returns the first one found.
			csiObject o = csiPozzetto.find(this, OBJ.PozzettoAcquedotto, pt, prec);
			if (o == null)
				o = csiSerbatoioAcquedotto.find(this, OBJ.SerbatoioAcquedotto, pt, prec);
			if (o == null)
				o = csiSollevamento.find(this, OBJ.Sollevamento, pt, prec);
			return o;
		}
		private void makeModelPipesEPANET()
		{
			int cnt = 0;
			string nome_tipo = "";
			// Each tipology parameter name follows the head-loss option; "H-W" reads Khw.
			if (epanet.options.HEAD_LOSS == "H-W")
				nome_tipo = "Khw";
			else if (epanet.options.HEAD_LOSS == "C-M")
				nome_tipo = "Kms";
			else if (epanet.options.HEAD_LOSS == "D-W")
				nome_tipo = "Kcw";

			if (condotte != null)
			{
				// calcolo per le condotte
				foreach (csiObject normal in condotte)
				{
					// cnt numbers the pipes from 1 and names endpoints that match no element, such
					// as "3i" and "3e" for the third pipe.
					cnt++;
					double quota = 0.1;//fattore sottofondo
					csiObject obj = null;
					csiCondotta cond = (csiCondotta)normal;
					cond.coords = cond.loadCoords(0);

					//info elementi
					string infos = "";
					double dOrig = cond.getTipologia().Forma2D.getAltezza(uSdM_L.m);
					if (dOrig == 0) addWarning("Il progetto della condotta: "+cond.Nome+" ha altezza nulla");
					double kgsv = cond.getTipologia().getParameter(nome_tipo);
					// A zero coefficient stops the loop, so this pipe and every later pipe are
					// left out of the export.
					if (kgsv == 0)
					{
						addError("coefficiente di scabrezza non corretto nella condotta: "+cond.Nome);
						break;
					}
					// nodo in inizio condotta
					point3D v = csiRappresentazioneMultiLinea.getFirstVertex(cond);
					if (object.Equals(v, null))
						continue;

					double value = territorio.getZ(v.x, v.y, uSdM.m, false);
					// Node elevation is ground minus vertex z, minus the section height, minus
					// 0.1. Ground 120, z 1.5 and height 0.2 give 118.2.
					double Hini = value - v.z - dOrig - quota;
					double domanda = 0.0;
					string pattern = "";
					// cerchiamo il nodo
					string JunctionOrig = epanet.findJunction(v.x, v.y, 0.1);
					// An existing junction within 0.1 is reused, so connected pipes share nodes.
					// Only a new node is classified from the nearest model element and given
					// coordinates.
					if (JunctionOrig.Equals(""))
					{
						obj = findNearestElementi(v, 0.1);
					    if (obj != null)
					    {
					        JunctionOrig = obj.getVarS("Nome");
					        infos = obj.getLinkName();
					        if (obj.csiType() == OBJ.PozzettoAcquedotto)
					        {
					            // erogazione pozzetti become junctions with Q as demand, presa
					            // pozzetti become reservoirs at their H, and serbatoi become tanks
					            // with fixed level values.
					            if (obj.getVarS("Funzione").Equals("erogazione"))
					            {
					                domanda = obj.getVarD("Q");
					                epanet.addJunction(JunctionOrig, Hini, domanda, pattern, infos);
					            }
					            else if (obj.getVarS("Funzione").Equals("presa"))
					            {
					                double head = obj.getVarD("H");
					                epanet.addReservoir(JunctionOrig, head, pattern, infos);
					            }
					            else
					                epanet.addJunction(JunctionOrig, Hini, 0, "", infos);
					        }
					        else if (obj.csiType() == OBJ.SerbatoioAcquedotto)
					        {
					            double diam = 0;
					            double ht_liquido = 0;
					            double hmax = 5;
					            double hmin = 5;
					            epanet.addTank(JunctionOrig, Hini, diam, ht_liquido, hmax, hmin, 0, "", infos);
                            }
					    }
					    else
					    {
					        JunctionOrig = cnt.ToString() + "i";
					        infos = cond.getLinkName();
					        epanet.addJunction(JunctionOrig, Hini, 0, "", infos);
					    }
					    epanet.addCoord(JunctionOrig, v.x, v.y);
					}

					infos = "";

					// recupero nodi finali
					point3D vfin = csiRappresentazioneMultiLinea.getLastVertex(cond);
					if (object.Equals(vfin, null))
						continue;

					double vtzfin = territorio.getZ(vfin.x, vfin.y, uSdM.m, false);
					double vEndH = vtzfin - vfin.z - dOrig - quota;
					domanda = 0.0;
					pattern = "";

					string JunctionEnd = epanet.findJunction(vfin.x, vfin.y, 0.1);
					if (JunctionEnd.Equals(""))
					{
						obj = findNearestElementi(vfin, 0.1);
						if (obj != null)
						{
							JunctionEnd = obj.getVarS("Nome");
							infos = obj.getLinkName();
							if (obj.csiType() == OBJ.PozzettoAcquedotto)
							{
								if (obj.getVarS("Funzione").Equals("erogazione"))
								{
									domanda = obj.getVarD("Q");
									epanet.addJunction(JunctionEnd, vEndH, domanda, pattern, infos);
								}
								else if (obj.getVarS("Funzione").Equals("presa"))
								{
									double head = obj.getVarD("H");
									epanet.addReservoir(JunctionEnd, head, pattern, infos);
								}
								else
									epanet.addJunction(JunctionEnd, vEndH, 0, "", infos);
							}
							else if (obj.csiType() == OBJ.SerbatoioAcquedotto)
							{
								double diam = 0;
								double ht_liquido = 0;
								double hmax = 5;
								double hmin = 5;
								epanet.addTank(JunctionEnd, vEndH, diam, ht_liquido, hmax, hmin, 0, "", infos);
							}
						}
						else
						{
							JunctionEnd = cnt.ToString() + "e";
							infos = cond.getLinkName();
							epanet.addJunction(JunctionEnd, vEndH, domanda, pattern, infos);
						}
						epanet.addCoord(JunctionEnd, vfin.x, vfin.y);
					}

					double minorLoss = 1.0;
					string stato = "Open";
					csiObject[] opts;

					// pompe
					opts = getObjects(OBJ.Pompa, "Link", cond.getLink());
					// A pipe with a pump is exported as a pump between its end nodes, and its
					// curve is added under the tipology name. If its curve is empty, nothing is
					// exported for that link.
					if (!object.Equals(opts, null))
					{
						csiPompa p = (csiPompa)opts[0];
						csiTipologia tip = p.getTipologia();
						if (tip != null)
						{
							point2D[] pcur = p.getCurva();
							if (pcur.Length != 0)
							{
							    for (int ip = 1; ip <= pcur.Length; ip++)
							        epanet.addCurve(tip.Nome, pcur[ip - 1].x, pcur[ip - 1].y);
							    epanet.addPump(cond.Nome, JunctionOrig, JunctionEnd, 0, 0, "", cond.getLinkName());
							}
						}
					}
					// valvole nel tratto
					else
					{
						opts = getObjectsFS(OBJ.Apparecchiatura, "Link='" + cond.getLink() + "' AND Funzione LIKE 'valvola%'", "");
						if (opts != null && opts.Length != 0)
						{
							csiApparecchiatura valv = (csiApparecchiatura)opts[0];
							double diam = valv.getTipologia().getParameter("DN") / 1000.0;
							// Only a "farfalla" valve becomes a throttle control valve using DY
							// and K. Other valves are exported as plain pipes.
							if (valv.Funzione.Contains("farfalla"))
							{
								epanet.addValve(cond.Nome, JunctionOrig, JunctionEnd, diam, "TCV", valv.DY, valv.K, cond.getLinkName());
							}
							else
							{
								// The diameter passed is the outer diameter minus twice the
								// thickness: 110 - 2·10 = 90.
								double th = cond.diametro - 2 * cond.spessore;
								epanet.addPipe(cond.Nome, JunctionOrig, JunctionEnd, cond.Lunghezza, th, kgsv, minorLoss, stato, cond.getLinkName());
							}
						}
						else
						{
							double th = cond.diametro - 2 * cond.spessore;
							epanet.addPipe(cond.Nome, JunctionOrig, JunctionEnd, cond.Lunghezza, th, kgsv, minorLoss, stato, cond.getLinkName());
						}
				    }

					// memo del nome per poi recuperare i risultati ovvero sto dicendo a questa condotta
					// qual'è la sua origine
					cond.Origine = JunctionOrig;

					//verticalizzazione percorsi
					for (int iver=2; iver<csiRappresentazioneMultiLinea.getNumVertex(cond); iver++)
					{
						point3D geomtemp = cond.getVertex(iver);
						if (object.Equals(geomtemp, null))
							continue;
						epanet.addVertex(cond.Nome, geomtemp.x, geomtemp.y);
					}
				}
			}
		}
		// recupero e salvataggio dati epanet
		public void retrieveResultsEPANET(EPANET epanet)
		{
			// recuperiamo le informazioni di simulazione
			csiSimulazione s = (csiSimulazione)getObject(OBJ.Simulazione, 1);
			// Writes every reporting period's node and link results to a ".simul" text file next
			// to the active file, then reloads RisultatoSimulazione from it. The start time is the
			// simulation's start date plus its start hour and minutes.
			if (object.Equals(s, null)) return;

			DateTime simulIni = s.DataInizio;
			simulIni = simulIni.AddHours(s.OraInizio.getHours());
			simulIni = simulIni.AddMinutes(s.OraInizio.getMinutes());
			// calcolo a partire da simulazione fissata
			// si crea un file temporaneo .txt da usare per fare import dei dati
			DateTime now = DateTime.Now;
			// Each line reads "date;object;VAR=value" with two decimals in invariant culture, for
			// example "01/03/2024-02:00:00;PozzettoAcquedotto.5;Q=1.25".
			string filename = Path.ChangeExtension(getActiveFileName(0), "simul");
			TextWriter mytemp = File.CreateText(filename);
			if (object.Equals(mytemp, null))
				return;

			string donde, mydate = "";

			mytemp.WriteLine("#Simulazione: " + epanet.title);
			mytemp.WriteLine("#Numero nodes: " + epanet.NnodeResults.ToString());
			mytemp.WriteLine("#Numero links: " + epanet.NlinkResults.ToString());
			mytemp.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods.ToString());

			// metto tutti i periodi
			for(int iPer=1;iPer<=epanet.Nperiods;iPer++)
			{
				mytemp.WriteLine("#Periodo: " + iPer.ToString());

				// The period time in seconds is RepStart + RepStep·(iPer - 1). With RepStart 0 and
				// RepStep 3600, period 3 is start plus 2 hours.
				int time = epanet.RepStart + (epanet.RepStep * (iPer -1));
				now = simulIni.AddSeconds((double)time);
				mydate = now.ToString("dd/MM/yyyy-HH:mm:ss");

				// setto i dati per questo periodo
				for (int iNode = 1; iNode <= epanet.NnodeResults; iNode++)
				{
					string myname = epanet.nodeNamesResults[iNode-1];
					donde = myname;
					// Result names are mapped back to model link names. An entry mapped to an
					// empty string is skipped.
					epanet.nodeNames.TryGetValue(myname, out donde);
					if (donde.Equals(""))
						continue;

					//ci scrivo i dati
					double value_q = epanet.nodesResultData[iPer - 1, iNode - 1, 0];
					double value_h = epanet.nodesResultData[iPer - 1, iNode - 1, 1];
					double value_p = epanet.nodesResultData[iPer - 1, iNode - 1, 2];

					//ordine logico dei dati nodi
					if (donde.Contains("PozzettoAcquedotto"))
					{
						// nel caso di nodi di tipo PozzettoAcquedotto metto Q come portata e H quota
						mytemp.WriteLine(mydate + ";" + donde + ";Q=" + value_q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
						mytemp.WriteLine(mydate + ";" + donde + ";H=" + value_h.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
					}
					else
					{
						// negli altri casi metto Q e h
						mytemp.WriteLine(mydate + ";" + donde + ";Q=" + value_q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
						mytemp.WriteLine(mydate + ";" + donde + ";h=" + value_h.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
					}
					mytemp.WriteLine(mydate + ";" + donde + ";Pt=" + value_p.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
				}
				// setto i dati per le condotte
				for (int iLink = 1; iLink <= epanet.NlinkResults; iLink++)
				{
					string myname = epanet.linkNamesResults[iLink-1];
					donde = myname;
					epanet.linkNames.TryGetValue(myname, out donde);
					if (donde.Equals(""))
						continue;

					//ci scrivo i dati
					double value_q = epanet.linksResultData[iPer-1,iLink - 1,0];
					double value_v = epanet.linksResultData[iPer-1,iLink - 1,1];
					double value_j = epanet.linksResultData[iPer-1,iLink - 1,2];

					// Head loss is the unit loss times pipe length divided by 1000: 2.5 over 400
					// gives 1.0. Only links mapped to a Condotta are written.
					double value_dh =value_j * epanet.findPipe(myname).Length / 1000.0;

					if (donde.Contains("Condotta"))
					{
						// condotta: nel caso di oggetto Condotta metto Qo portata di tratto V, DH
						mytemp.WriteLine(mydate + ";" + donde + ";Qo=" + value_q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
						mytemp.WriteLine(mydate + ";" + donde + ";V=" + value_v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
						mytemp.WriteLine(mydate + ";" + donde + ";DH=" + value_dh.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
					}
				}
			}
			// The file is closed before it is loaded, because loadExternalData reads it back from
			// disk.
			mytemp.Close();
			// adesso aggiorniamo i database legati a simulazioni
			clearData(OBJ.RisultatoSimulazione);
			getObject(OBJ.RisultatoSimulazione).loadExternalData(filename);
		}
		public List<csiObjectMsgLink> simulate(int mode)
		{
			// Runs a full EPANET simulation. It writes the .inp file, starts the epanet2d
			// executable with the inp, rpt and out paths, loads the binary output, and passes it
			// to retrieveResultsEPANET. Progress is published through executeProcess.
			executeProcess = 0;
			executeProcessLabel = "Simulazione in corso...";
			clearMessages();

			string filename = getActiveFileName(0);
			// Programma da eseguire
			string myepanet = edsPath + "\\EPANET\\epanet2d.exe";

			// Argomenti da passare al programma
			string inp = Path.ChangeExtension(filename, "inp");
			string rpt = Path.ChangeExtension(filename, "rpt");
			string outf = Path.ChangeExtension(filename, "out");

			addCommentMessage("Eliminazione precedente simulazione");

			// Old report and output files are deleted first, so an .out file left by an earlier
			// run cannot be read as the result of this one.
			File.Delete(rpt);
			File.Delete(outf);

			addCommentMessage("Creazione file .INP");
			executeProcess = 10;
			executeProcessLabel = "Creazione file .INP in corso...";

			EPANET epanet = makeModelEPANET();
			System.IO.File.WriteAllLines(inp, epanet.getAsInpFile());

			addCommentMessage("Esecuzione processo esterno epanet2");
			System.Diagnostics.Process epanetProcess = new System.Diagnostics.Process();
			epanetProcess.StartInfo.FileName = myepanet;
			epanetProcess.StartInfo.Arguments = "\"" + inp + "\" \"" + rpt + "\" \"" + outf + "\"";
			epanetProcess.StartInfo.UseShellExecute = false;
			epanetProcess.StartInfo.RedirectStandardOutput = true;

			executeProcess = 30; executeProcessLabel = "Esecuzione processo esterno...";
			epanetProcess.Start();
			// Standard output is read to the end before WaitForExit. With redirected output,
			// waiting first can block once the pipe buffer fills.
			string output = epanetProcess.StandardOutput.ReadToEnd();
			addCommentMessage(output);

			epanetProcess.WaitForExit();

			executeProcess = 80; executeProcessLabel = "Processo eseguito...";

			// A missing .out file is reported only as a comment message, with a hint to open the
			// .rpt file if one exists.
			if (!System.IO.File.Exists(outf))
			{
				addCommentMessage("File .out inesistente");
				if (System.IO.File.Exists(rpt))
				{
					addCommentMessage("Aprire il file .rpt");
				}
			}
			else
			{
				try
				{
					// A nonzero code from loadOutput is reported as an error, and the results are
					// not read.
					int error = epanet.loadOutput(File.Open(outf, FileMode.Open), false);
					if (error != 0)
					{
						addError("EPANET Errore: " + error.ToString());
						return this.messages;
					}

					addCommentMessage("Calcolo con EPANET avvenuto con successo");
					executeProcess = 85; executeProcessLabel = "Recupero risultati...";

					// retrieve the results
					addCommentMessage("Recupero risultati da Epanet");
					retrieveResultsEPANET(epanet);
				}
				catch (Exception exep)
				{
					addError("Errore: " + exep.Message);
				}
			}
			executeProcess = 100; executeProcessLabel = "Pronto";
			return this.messages;
		}
		public void ExportToEpanet()
		{
			// Writes a ".inp" next to the active file after asking before overwriting. The message
			// list is shown when the export fails.
			string filename = Path.ChangeExtension(getActiveFileName(0), "inp");
			if (File.Exists(filename))
				if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file '" + filename + "' esiste. Lo sovrascrivo?")) // action in base all'utente
					return;

			if(SaveAsEpanetInp(filename))
				csiActionCommand.ShowMessage(this, this, "File '"+filename+"' esportato con successo");
			else
				csiActionCommand.ShowMessageList(this,this);
		}
		public void ExportToPressNet()
		{
			// Works only if a "RetePressione" domain is registered. It creates a new component in
			// a ".pressnet" file next to the active file, loads the shared references, and fills
			// it through makeRPTratti.
			csiDomainInfo dom = csiTaskManager.findDomain("RetePressione");
			if (!object.Equals(dom, null))
			{
				string filename = Path.ChangeExtension(getActiveFileName(0), "pressnet");

				// domanda se il file esiste
				if (File.Exists(filename))
					if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) // action in base all'utente
						return;

				csiComponent comp = csiTaskManager.CreateNewComponent(dom, filename, false);
				if (comp != null)
				{
					// model species
					territorio = (csiTerritorio)getTerritorio();
					calcOptions = (csiCalcoloReteAcquedotto)getObject(OBJ.CalcoloReteAcquedotto, 1);
					condotte = getObjects(OBJ.Condotta);
					pozzetti = getObjects(OBJ.PozzettoAcquedotto);

					// esporta rete e vertici
					makeRPTratti(comp);
				}
			}
		}
		private void makeRPTratti(csiComponent cmp)
		{
			int cnt = 0;
			string nome_tipo = "";
			// The roughness parameter follows the Formula text. With no match, nome_tipo stays
			// empty and the zero check below stops the export at the first pipe.
			if (calcOptions.Formula.Contains("Hazen"))
				nome_tipo = "Khw";
			else if (calcOptions.Formula.Contains("Gauckler"))
				nome_tipo = "Kms";
			else if (calcOptions.Formula.Contains("Darcy"))
				nome_tipo = "Kdw";

			csiRPRete rete = (csiRPRete)cmp.getMainObject();
			if (rete == null)
			{
				csiActionCommand.ShowMessage(this, this, "Impossibile esportare la rete");
				return;
			}
			if (nome_tipo == "Khw")
				rete.FormulaResistenza = "H-W";
			else if (nome_tipo == "Kms")
				rete.FormulaResistenza = "C-M";
			else if (nome_tipo == "Kdw")
				rete.FormulaResistenza = "D-W";

			if (condotte != null)
			{
				// calcolo per le condotte
				foreach (csiObject normal in condotte)
				{
					cnt++;
					string JunctionOrig = "";
					string JunctionEnd = "";
					double quota = 0.1;//fattore sottofondo
					csiObject obj = null;
					csiCondotta cond = (csiCondotta)normal;
					cond.coords = cond.loadCoords(0);

					//info elementi
					string infos = "";
					double dOrig = cond.getTipologia().Forma2D.getAltezza(uSdM_L.m);
					if (dOrig == 0) addWarning("Il progetto della condotta: " + cond.Nome + " ha altezza nulla");
					double kgsv = cond.getTipologia().getParameter(nome_tipo);
					if (kgsv == 0)
					{
						addError("coefficiente di scabrezza non corretto nella condotta: " + cond.Nome);
						break;
					}
					// nodo in inizio condotta
					point3D v = csiRappresentazioneMultiLinea.getFirstVertex(cond);
					if (object.Equals(v, null))
						continue;

					double value = territorio.getZ(v.x, v.y, uSdM.m, false);
					double Hini = value - v.z - dOrig - quota;
					// cerchiamo il nodo
				    csiRPNodo nodeini = csiRPNodo.find(cmp, OBJ.RPNodo, new point3D(v), 0.1);
					if (nodeini == null)
					{
						obj = findNearestElementi(v, 1.0);
						if (obj != null)
						{
							JunctionOrig = obj.getVarS("Nome");
							infos = obj.getLinkName();
							if (obj.csiType() == OBJ.PozzettoAcquedotto)
							{
								// erogazione becomes a junction with demand Q, presa a source with
								// head Ht = H, serbatoio a reservoir node, and anything else a
								// plain junction.
								if (obj.getVarS("Funzione").Equals("erogazione"))
								{
									nodeini = csiRPNodo.add(cmp, JunctionOrig, v.x, v.y, "", "", Hini, obj.getVarD("Q"), "", 0);
									if (nodeini != null)
									{
										nodeini.Tipo = "giunzione";
										nodeini.Stile = "Nodo";
									}
								}
								else if (obj.getVarS("Funzione").Equals("presa"))
								{
									nodeini = csiRPNodo.add(cmp, JunctionOrig, v.x, v.y, "", "", Hini, 0, "", 0);
									if (nodeini != null)
									{
										nodeini.Tipo = "sorgente";
										nodeini.Stile = "Sorgente";
										nodeini.Ht = obj.getVarD("H");
									}
								}
								else
								{
									nodeini = csiRPNodo.add(cmp, JunctionOrig, v.x, v.y, "", "", Hini, 0, "", 0);
									if (nodeini != null)
									{
										nodeini.Tipo = "giunzione";
										nodeini.Stile = "Nodo";
									}
								}
							}
							else if (obj.csiType() == OBJ.SerbatoioAcquedotto)
							{
								nodeini = csiRPNodo.add(cmp, JunctionOrig, v.x, v.y, "", "", Hini, 0, "", 0);
								if (nodeini != null)
								{
									nodeini.Tipo = "serbatoio";
									nodeini.Stile = "Serbatoio";
								}
							}
						}
						else
						{
							JunctionOrig = cnt.ToString();
							infos = cond.getLinkName();
							nodeini = csiRPNodo.add(cmp, JunctionOrig, v.x, v.y, "", "", Hini, 0, "", 0);
							if (nodeini != null)
							{
								nodeini.Tipo = "giunzione";
								nodeini.Stile = "Nodo";
							}
						}
					}
					else
						JunctionOrig = nodeini.getVarS("Nome");

					infos = "";

					// recupero nodi finali
					point3D vfin = csiRappresentazioneMultiLinea.getLastVertex(cond);
					if (object.Equals(vfin, null))
						continue;

					double vtzfin = territorio.getZ(vfin.x, vfin.y, uSdM.m, false);
					double vEndH = vtzfin - vfin.z - dOrig - quota;

				    csiRPNodo nodefin = csiRPNodo.find(cmp, OBJ.RPNodo, new point3D(vfin), 0.1);
					if (nodefin == null)
					{
						obj = findNearestElementi(vfin, 0.1);
						if (obj != null)
						{
							JunctionEnd = obj.getVarS("Nome");
							infos = obj.getLinkName();
							if (obj.csiType() == OBJ.PozzettoAcquedotto)
							{
								if (obj.getVarS("Funzione").Equals("erogazione"))
								{
									nodefin = csiRPNodo.add(cmp, JunctionEnd, vfin.x, vfin.y, "", "", vEndH, obj.getVarD("Q"), "", 0);
									if (nodefin != null)
									{
										nodefin.Tipo = "giunzione";
										nodefin.Stile = "Nodo";
									}
								}
								else if (obj.getVarS("Funzione").Equals("presa"))
								{
									nodefin = csiRPNodo.add(cmp, JunctionEnd, vfin.x, vfin.y, "", "", vEndH, 0, "", 0);
									if (nodefin != null)
									{
										nodefin.Tipo = "sorgente";
										nodefin.Stile = "Sorgente";
										nodefin.Ht = obj.getVarD("H");
									}
								}
								else
								{
									nodefin = csiRPNodo.add(cmp, JunctionEnd, vfin.x, vfin.y, "", "", vEndH, 0, "", 0);
									if (nodefin != null)
									{
										nodefin.Tipo = "giunzione";
										nodefin.Stile = "Nodo";
									}
								}
							}
							else if (obj.csiType() == OBJ.SerbatoioAcquedotto)
							{
								nodefin = csiRPNodo.add(cmp, JunctionEnd, vfin.x, vfin.y, "", "", vEndH, 0, "", 0);
								if (nodefin != null)
								{
									nodefin.Tipo = "serbatoio";
									nodefin.Stile = "Serbatoio";
								}
							}

						}
						else
						{
							JunctionEnd = cnt.ToString();
							infos = cond.getLinkName();
							nodefin = csiRPNodo.add(cmp, JunctionEnd, vfin.x, vfin.y, "", "", vEndH, 0, "", 0);
							if (nodefin != null)
							{
								nodefin.Tipo = "giunzione";
								nodefin.Stile = "Nodo";
							}
						}
					}
					else
						JunctionEnd = nodefin.getVarS("Nome");

					csiObject[] opts;

					// le condotte con pompa non vengono esportate come tratti
					opts = getObjects(OBJ.Pompa, "Link", cond.getLink());
					// Pipes with a pump, and pipes with a "farfalla" valve, are not exported as
					// tracts. Other pipes become tracts with their coordinates, length and
					// roughness.
					if (object.Equals(opts, null))
					{
						opts = getObjectsFS(OBJ.Apparecchiatura, "Link='" + cond.getLink() + "' AND Funzione LIKE 'valvola%'", "");
						if (opts != null && opts.Length != 0)
						{
							csiApparecchiatura valv = (csiApparecchiatura)opts[0];
							if (!valv.Funzione.Contains("farfalla"))
							{
								double th = cond.diametro - 2 * cond.spessore;
								csiRPTratto tratto = csiRPTratto.add(cmp, cond.Nome, JunctionOrig, JunctionEnd);
								if (tratto != null)
								{
									tratto.saveCoords(0, cond.loadCoords(0));
									tratto.Diametro = th / 1000.0;
									tratto.Stile = "Tratto";
									tratto.Lunghezza = cond.getLunghezza(false);
									tratto.Ks = kgsv;
								}
							}
						}
						else
						{
							double th = cond.diametro - 2 * cond.spessore;
							csiRPTratto tratto = csiRPTratto.add(cmp, cond.Nome, JunctionOrig, JunctionEnd);
							if (tratto != null)
							{
								tratto.saveCoords(0, cond.loadCoords(0));
								tratto.Diametro = th;
								tratto.Stile = "Tratto";
								tratto.Lunghezza = cond.getLunghezza(false);
								tratto.Ks = kgsv;
							}
						}
					}
				}
			}
		}
		public override void makePoints()
		{
			// Adds a topographic point at each pipe vertex that has no existing point within 1.
			// The point takes its elevation from the territory, and georeferenced points are
			// synchronised with the CAD position.
			territorio = (csiTerritorio)getTerritorio();
			if (territorio == null)
				return;

			csiObject[] conduttura = getObjects(OBJ.Condotta);
			if (conduttura != null)
			{
				foreach(csiObject o in conduttura)
				{
					point3D[] v = o.loadCoords(0);
					// Pipes with fewer than two vertices are skipped.
					if (object.Equals(v, null) || v.Length < 2) continue;

					foreach (point3D vertex in v)
					{
						csiPuntoTopografico pt = csiPuntoTopografico.find(this, vertex, 1);
						if (object.Equals(pt, null))
						{
							// cerchiamo la quota dal territorio
							double z = territorio.getZ(vertex.x, vertex.y, uSdM.m, false);
							point3D v2 = new point3D(vertex.x, vertex.y, z);
							pt = csiPuntoTopografico.add(this, "", v2);
							if (pt != null && pt.isGis())
								csiGeoreferenziazione.updateObjByCAD(this, pt, v2);
						}
					}
				}
			}
		}
		public override void alignSR(int start_drawmode)
		{
		}
		public override void Merge(csiComponent component, csiMergeOptions options)
		{
			// After the base merge, every pipe and pozzetto of the other component is copied into
			// a new object of this component. Each copied pozzetto then reconnects to pipes
			// through findElements.
			base.Merge(component, options);

			csiObject[] conduttura = component.getObjects(OBJ.Condotta);
			if (conduttura != null)
			{
				foreach (csiObject o in conduttura)
				{
					csiObject aobj = new csiCondotta(this);
					aobj.createDataRow();
					aobj.setDefault();
					aobj.copyFrom(o);
					addNewObject(aobj);
				}
			}
			csiObject[] pozzetti = component.getObjects(OBJ.PozzettoAcquedotto);
			if (pozzetti != null)
			{
				foreach (csiObject o in pozzetti)
				{
					csiObject aobj = new csiPozzettoAcquedotto(this);
					aobj.createDataRow();
					aobj.setDefault();
					aobj.copyFrom(o);
					addNewObject(aobj);
					((csiPozzettoAcquedotto)aobj).findElements();
				}
			}
			csiActionCommand.ShowMessage(this, this, "Merge eseguito con successo");
		}
		public override bool IsComputoStandard()
		{
			return true;
		}
		public override void makeStandardComputo()
		{
			// Builds price-list entries for each used pipe or pozzetto tipology that has no entry
			// of the same name yet, then adds a length criterion for pipes. Without any tipologies
			// it only shows a message.
			UpdateUtilizzoTipologie();
			csiCategoriaElencoPrezzi.add(this, "Tubazioni");
			csiCategoriaElencoPrezzi.add(this, "Pozzetti");
			csiCategoriaComputo.add(this, "Tubazioni");
			csiCategoriaComputo.add(this, "Pozzetti");
			csiObject[] objComp =getObjects(OBJ.Tipologia);
			if (objComp != null)
			{
				foreach (csiObject o in objComp)
				{
					csiTipologia tip = (csiTipologia)o;
					if (tip.Utilizzata)
					{
						csiVoceElencoPrezzi v = (csiVoceElencoPrezzi)getObject(OBJ.VoceElencoPrezzi, "Nome", tip.Nome);
						if (v == null)
						{
							string cat = "";
							// The category comes from the tipology's Elemento, and tipologies for
							// any other element are skipped.
							if (tip.Elemento.Equals("Condotta"))
								cat = "Tubazioni";
							else if (tip.Elemento.Equals("PozzettoAcquedotto"))
								cat = "Pozzetti";
							if (!cat.Equals(""))
								csiVoceElencoPrezzi.add(this, tip.Nome, cat, tip.Descrizione, tip.Udm, tip.Costo);
						}
					}
				}
				csiCriterioComputo.add(this, "Condotta", "", "", "Lunghezza", "Condotte");
			}
			else
			{
				csiActionCommand.ShowMessage(this, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
			}
		}
	}
}
