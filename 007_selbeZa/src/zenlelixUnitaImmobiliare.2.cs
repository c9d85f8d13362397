/*
 * Models one real-estate unit whose values are named variables read through getVarS, getVarD and
 * getCheckString and written through setVar. Its rooms are separate type 407 objects linked by
 * their Unita field. Surfaces, volume, layout and unit price are derived from those rooms by
 * getSuperficie and recalc, which run from the "Aggiorna vani e superfici" command, from action 99
 * and from room-removal events. The extension from getExt switches between the "stima" and "condo"
 * behaviour for hidden properties, grid columns and coefficient updates. Floor, stair, building
 * and registry lists are static, so every instance and the nested objStringConverter share them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.IO;
using System.Drawing.Design;
using System.Text;

namespace selbeZa
{
	/// <summary>
	/// Summary description for csiUnitaImmobiliare.
	/// </summary>
	public class csiUnitaImmobiliare : csiObject, ICsiViewObject
	{
		/// <summary>
		/// Category titles shared by the property attributes below; attribute arguments must be
		/// compile-time constants, which is why these are const strings.
		/// </summary>
		private const string catCaratteristiche1 = "K1) Caratteristiche dirette";
		private const string catCaratteristiche2 = "K2) Caratteristiche indirette";
		private const string catMillesimi = "M) Tabelle millesimali";
		private const string catPrezzi = "P) Prezzi";
		private const string catSuperfici = "S) Superfici";
		private const string catDatiCatastali = "T) Dati Catastali";
		private const string catPertinenze = "U) Pertinenze e accessori";

		/// <summary>
		/// <para>Costruttore di un csiUnitaImmobiliare.</para>
		/// </summary>
		/// <remarks>
		/// <para>Nota la classe csiUnitaImmobiliare estende csiObject implementando le funzionalit&agrave; specifiche degli oggetti relativi ad un'unit&agrave; immobiliare</para>
		/// </remarks>
		public csiUnitaImmobiliare (csiComponent component):base(component, 0)	{}		
		/// <summary>
		/// Clears the shared floor and stair lists so that the fillStringList calls in init start
		/// from null. Because both lists are static, this affects every unit, not only the new one.
		/// The one-argument constructor above skips both this reset and init.
		/// </summary>
		public csiUnitaImmobiliare (csiComponent component, int index):base(component, index)
		{
			// un refresh dei piani e delle scale avviene solo all'inizio
			_ListofPiani=null;
			_ListofScale=null;
			init();
		}
		/// <summary>
		/// Same as the previous constructor, except that init runs only when bInit is true; the
		/// static floor and stair lists are cleared in both cases.
		/// </summary>
		public csiUnitaImmobiliare (csiComponent component, int index, bool bInit):base(component, index)
		{
			// un refresh dei piani e delle scale avviene solo all'inizio
			_ListofPiani=null;
			_ListofScale=null;
			if(bInit) init();
		}
		/// <summary>
		/// Runs the base defaults, then copies fields from the object the component returns for
		/// this type through copyFrom. Nome is assigned last, with the next free name from
		/// getNextName, so nothing left by the copy survives in it.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			
			copyFrom(component.getObject(csiType()));
			
			Nome=component.getNextName(csiType(),"");
		}
		/// <summary>
		/// Refills the shared dropdown lists before component.setDefault runs: floor names from
		/// type 400, stair names from 544, registry codes from 100 and building names from 408,
		/// each list passed back in so fillStringList can rebuild it.
		/// </summary>
		public override void init()
		{
			base.init();

			_ListofPiani=component.fillStringList(_ListofPiani,400,"Nome", true);
			_ListofScale=component.fillStringList(_ListofScale,544,"Nome", true);
			_ListofAnagrafica=component.fillStringList(_ListofAnagrafica,100,"Codice", true);
			_ListofEdifici=component.fillStringList(_ListofEdifici,408,"Nome", true);
			
			component.setDefault(this);

			// aggiorna coefficienti di tabelle millesimali
			if(this.getExt().Equals("stima"))
			{
				// setUICoeff runs before any getCoeffLabel call below. Each characteristic still
				// at "(non assegnato)" then takes the label getCoeffLabel gives for index 1, and
				// values already chosen are left untouched.
				csiProgettoStiImm.setUICoeff(this.component);

				if(this.AltezzaInterna.Equals("(non assegnato)")) this.AltezzaInterna=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Altezza",1);
				if(this.PosizionePiano.Equals("(non assegnato)")) this.PosizionePiano=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "PosizionePiano",1);
				if(this.Prospetto.Equals("(non assegnato)")) this.Prospetto=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Prospetto",1);
				if(this.ClasseEnergetica.Equals("(non assegnato)")) this.ClasseEnergetica=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "ClasseEnergetica",1);
				if(this.Orientamento.Equals("(non assegnato)")) this.Orientamento=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Orientamento",1);
				if(this.Finiture.Equals("(non assegnato)")) this.Finiture=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Finiture",1);
				if(this.Stato.Equals("(non assegnato)")) this.Stato=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Stato",1);
				if(this.Estensione.Equals("(non assegnato)")) this.Estensione=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Estensione",1);
				if(this.Luminosità.Equals("(non assegnato)")) this.Luminosità=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Luminosità",1);
				if(this.Servizi.Equals("(non assegnato)")) this.Servizi=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Servizi",1);
				if(this.Manutenzione.Equals("(non assegnato)")) this.Manutenzione=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Manutenzione",1);
				if(this.Impianti.Equals("(non assegnato)")) this.Impianti=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Impianti",1);
				if(this.Destinazione.Equals("(non assegnato)")) this.Destinazione=csiCoefficienteUnitaStiImm.getCoeffLabel(this.component, "Destinazione",1);
			}		
		}
		public override string objectName()
		{
			// objectName also names the XML element that exportModel writes.
			return "UnitaImmobiliare";
		}
		public override string objectListName()
		{
			return "Unità Immobiliari";
		}

		/// <summary>
		/// <para>Indica il tipo nella classificazione iniziale degli oggetti previsti.</para>
		/// </summary>
		public override int csiType()
		{
			// Type code 406 is what getObjects, getObject, getNextName and add use for units, so
			// those literal 406s must stay equal to this value.
			return 406;
		}

		public override int getIcon(int mode)
		{
			return 140; // icona per l'uso in treeview
		}

		/// <returns>Restituisce il tipo di oggetto cui l'unità immobiliare appartiene: Edificio.</returns>
		public override int csiParent()
		{
			// Parent type 408; csiParentRelation below pairs the field names Edificio and Nome for
			// this link.
			return 408;
		}
		public override string[] csiParentRelation()
		{
			return new string[]{"Edificio", "Nome"};
		}
		public override string getName()
		{
			return Nome;
		}

		public int getNumVani()
		{
			// Counts type 407 objects whose Unita equals this unit's Nome; the overload below also
			// requires Tipo to match the argument.
			return component.getDataCount(407, "Unita", Nome);
		}
		public int getNumVani(string Tipo)
		{
			return component.getDataCount(407, "Unita", Nome, "Tipo", Tipo);
		}
		public int getNumLocali()
		{
			// The filter is built as text. Doubling each apostrophe keeps the quoted literal
			// intact, so a name A'1 is written as 'A''1'. Rooms typed Camera, Soggiorno or Pranzo
			// count as living rooms.
			string filter = "Unita='" + Nome.Replace("'", "''") + "' AND (Tipo='Camera' OR Tipo='Soggiorno' OR Tipo='Pranzo')";
			return component.getDataCount(407, filter);
		}
		public int getNumBagni()
		{
			// Same quoting as getNumLocali; Bagno and WC are counted.
			string filter = "Unita='" + Nome.Replace("'", "''") + "' AND (Tipo='Bagno' OR Tipo='WC')";
			return component.getDataCount(407, filter);
		}
		public int getNumServizi()
		{
			// Bathroom types plus Lavanderia.
			string filter = "Unita='" + Nome.Replace("'", "''") + "' AND (Tipo='Bagno' OR Tipo='WC' OR Tipo='Lavanderia')";
			return component.getDataCount(407, filter);
		}
		public int getNumBalconi()
		{
			// Balcone and Loggia rooms; Terrazzo and Portico are not included in this count.
			string filter = "Unita='" + Nome.Replace("'", "''") + "' AND (Tipo='Balcone' OR Tipo='Loggia')";
			return component.getDataCount(407, filter);
		}		
		public int getNumRipostigli()
		{
			// Cantina and Ripostiglio rooms of this unit.
			string filter = "Unita='" + Nome.Replace("'", "''") + "' AND (Tipo='Cantina' OR Tipo='Ripostiglio')";
			return component.getDataCount(407, filter);
		}

		public bool includiInTavola()
		{ 
            return false;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			// Units report a passing check for every mode.
			return csiCheck.getTrue();
		}
		/// <summary>
		/// Copies the descriptive, surface, price and coefficient fields from the source, which
		/// must be a csiUnitaImmobiliare or the cast throws InvalidCastException. Layout goes
		/// through setVar because its property has no setter. The interactive extended copy after
		/// that runs only when bNotExtendedCopy is false, this unit has a name, the component is
		/// not loading, and the source has a non-zero ID and a name.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);

			csiUnitaImmobiliare srcobj=(csiUnitaImmobiliare)csiObj;			

			Descrizione=srcobj.Descrizione;
			this.Piano=srcobj.Piano;
			Interno=srcobj.Interno;
			this.Scala=srcobj.Scala;
			this.ClasseEnergetica=srcobj.ClasseEnergetica;
			this.Stato=srcobj.Stato;
			this.Finiture=srcobj.Finiture;
			this.Estensione=srcobj.Estensione;
			this.Luminosità=srcobj.Luminosità;
			this.Prospetto=srcobj.Prospetto;
			this.Orientamento=srcobj.Orientamento;
			this.AltezzaInterna=srcobj.AltezzaInterna;
			this.SupPrincipale=srcobj.SupPrincipale;
			this.SupSecondaria=srcobj.SupSecondaria;
			this.SupOrnamento=srcobj.SupOrnamento;
			this.SupServizio=srcobj.SupServizio;
			this.CoeffOrnamento=srcobj.CoeffOrnamento;
			this.CoeffServizio=srcobj.CoeffServizio;
			this.SupComm=srcobj.SupComm;
			this.SupMuri=srcobj.SupMuri;
			this.SupUtileLorda=srcobj.SupUtileLorda;
			this.Pu=srcobj.Pu;
			this.Prezzo=srcobj.Prezzo;
			this.Rn = srcobj.Rn;
			this.Conduttore = srcobj.Conduttore;
			this.Funzionalità=srcobj.Funzionalità;
			this.CoeffPiano=srcobj.CoeffPiano;
			this.CoeffDestinazione=srcobj.CoeffDestinazione;
			this.PosizionePiano=srcobj.PosizionePiano;
			this.Destinazione=srcobj.Destinazione;
			this.Proprietario=srcobj.Proprietario;
			this.Disabilitato=srcobj.Disabilitato;
			this.Manutenzione=srcobj.Manutenzione;
			this.Servizi=srcobj.Servizi;
			this.Impianti=srcobj.Impianti;

			this.Edificio=srcobj.Edificio;
			this.Tabelle=srcobj.Tabelle;
			this.setVar("Layout", srcobj.Layout);

			if(bNotExtendedCopy) return;

			if(Nome.Equals("")) return;

			// copia estesa
			if(csiComponent.bLoading==false) 
				if(srcobj.ID!=0)
					if(!srcobj.Nome.Equals(""))
					{			
						// chiede all'utente il nuovo nome
						// richiesta nuovo nome dell'oggetto
						string s1="";						
						// The dialog offers the source name as the default; an empty answer keeps
						// the current Nome.
						s1=csiActionCommand.getInputString(component, this,"Nome",srcobj.Nome);
						if(!s1.Equals("")) this.Nome=s1;
						
						// chiede all'utente il piano
						string s2="";
						string[] scale=null;
						// The choices come from type 400, the same source as _ListofPiani, but
						// they go into a local array and the shared list is not changed. If the
						// answer is empty, s2 stays "" and is still passed to csiVano.add for
						// every copied room.
						scale=component.fillStringList(scale, 400, "Nome", false);
						s2=csiActionCommand.getInputList(component, this,"Piano", scale, srcobj.Piano, 250);
						if(!s2.Equals("")) this.Piano=s2;
					
						// chiede all'utente se copiare i vani
						csiObject[] old_objs = component.getObjects(407, "Unita", srcobj.Nome);
						if(old_objs!=null && old_objs.Length>0)
						{							
							if(!srcobj.Nome.Equals(""))
								if(csiActionCommand.ShowQueryYesNo(component, this,"Copiare anche i vani("+old_objs.Length.ToString()+")?")) 
								{
									// copia i vani anche
									foreach(csiObject obj in old_objs)
									{
										// The as cast gives null for an object that is not a
										// csiVano, and the next line would then fail.
										csiVano vsrc=obj as csiVano;

										// Each copy gets a fresh name from getNextName, the floor
										// chosen above, the source room's coordinates at index 0,
										// its Tipo and Tipologia, and this unit's Nome. The fields
										// below are copied only when add returns an object.
										csiVano v=csiVano.add(component, component.getNextName(407,""), s2, vsrc.loadCoords(0), vsrc.Tipo, vsrc.Tipologia, this.Nome);
										if(v!=null)
										{
											v.Unita=this.Nome;
											v.Orientamento=vsrc.Orientamento;
											v.Luminosità=vsrc.Luminosità;
											v.AltezzaInterna=vsrc.AltezzaInterna;
											v.Prospetto=vsrc.Prospetto;
											v.Utilizzazione=vsrc.Utilizzazione;
											v.SupVano=vsrc.SupVano;
											v.Hmedia=vsrc.Hmedia;
											v.SupRadiante=vsrc.SupRadiante;
										}
									}
								}
						}
					}
		}		
		/// <summary>
		/// Collects the property names to hide from the grid. An extension other than stima or
		/// condo gives an empty array, so every property stays visible.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> hidelist = new List<string>();		
			if(this.getExt().Equals("stima")) 
			{								
				hidelist.AddRange(new string[]{ "Funzionalità", "CoeffGlobale","SupVirtualeVani", "SupVirtuale", "Superficie", "SupRadiante", "quota_pc", "Tabelle", "Volume", "CoeffFunzionalità", "DistanzaImpianto", "CoeffPiano", "CoeffDestinazione" });				

				// unità immobiliari importate come immobile da valutare base economica				
				string ProgettoStiImm_Metodo=csiParser.resolve(component, "ProgettoStiImm.Metodo");
				if(!ProgettoStiImm_Metodo.Contains("reddito")) hidelist.AddRange(new string[]{ "Rn"});
				
				// unità immobiliare da valutare nella tavola legno
				string ProgettoStiImm_unitaimm=csiParser.resolve(component, "ProgettoStiImm.UnitàImmobiliare");
				// DataR is hidden only on the unit whose name equals the project's
				// UnitàImmobiliare value.
				if(this.Nome==ProgettoStiImm_unitaimm) hidelist.AddRange(new string[]{"DataR"});
			}
			else 
				if(this.getExt().Equals("condo")) hidelist.AddRange(new string[]{ "LivelloAmbiente", "ParcheggiAmbiente","VerdeAmbiente","ServiziAmbiente","CoeffAlfa","AltezzaInterna","CoeffGamma","CoeffTot","DataR","nMesi","Pu","Prezzo","Rn","CoeffGlobale","Orientamento","Prospetto","Luminosità","Estensione","Finiture","Stato","ClasseEnergetica","Manutenzione","Impianti","Servizi","DotazioniEdificio","TipologiaEdificio","StatoEdificio","CoeffBeta", "Bagni","Camere","Cucina","Balconi","Ripostigli","Locali"});
			
			return hidelist.ToArray();
		}
		public override string getDataEditTemplate(int mode)
		{			
			// The path is the output path, then the extension as a folder, then the file name;
			// with extension condo it ends in condo\object.UnitaImmobiliare.docx. The list
			// template below follows the same pattern.
			return component.getOutputPath()+this.getExt()+"\\object.UnitaImmobiliare.docx";
		}
		public override string getDataListTemplate(int mode)
		{			
			return component.getOutputPath()+this.getExt()+"\\list.UnitaImmobiliare.docx";
		}
		public override void setPrintObjectOption(int mode, csiPrintDocument print)
		{
			// Restricts the printed rooms (type 407) to this unit, with the same apostrophe
			// doubling as the counting filters.
			print.addFilter(407, "Unita='"+this.Nome.Replace("'", "''")+"'");			
		}

		#region import_export
		// import export
		public override bool isAlternativeNew()
		{	
			// Only the condo and stima variants create units through the wizard that
			// onAlternativeNewObject opens.
			return this.getExt().Equals("condo") || this.getExt().Equals("stima");
		}
		public override void onAlternativeNewObject()
		{
			csiActionCommand.ShowWizard(this.component, this, this.csiType(),0);
		}
		public override bool canSaveExternalData(int mode)
		{
			return true;
		}		
		public override string getFilterExportData(int mode)
		{
			return "Unità(file in formato unità)|*.txt";
		}
		/// <summary>
		/// Writes every unit of type 406, not just this one, as Nome;Descrizione;Piano;Interno
		/// after a header starting with '#', which loadExternalData skips. Piano is read raw with
		/// getVarS, so the floor lists are not refreshed for each row. A line reloads only if it
		/// splits into exactly four fields, so the values must not contain ';'.
		/// </summary>
		public override bool saveExternalData(string filename, string filter)
		{
			string szSep=";";
			StreamWriter sw=new StreamWriter(filename);	
			sw.WriteLine("#Nome;Descrizione;Piano;Interno");
			// elenca unità immobiliari
			csiObject[] objs=this.component.getObjects(406);
			if(!Object.Equals(objs, null))
			{
				// aggiunge porzioni immobiliari
				for(int i=1;i<=objs.Length;i++)
				{
					// The cast expects the component to return only csiUnitaImmobiliare objects
					// for type 406.
					csiUnitaImmobiliare obj=(csiUnitaImmobiliare)objs[i-1];
					sw.WriteLine(obj.Nome+szSep+obj.Descrizione+szSep+obj.getVarS("Piano")+szSep+obj.Interno);
				}			
			}		

			sw.Close();
			return true;
		}
		/// <summary>
		/// Restituisce true se il componente prevede il caricamento di dati da file
		/// </summary>
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		/// <summary>
		/// Restituisce il filtro relativo ai file leggibili
		/// </summary>
		public override string getFilterImportData(int mode)
		{			
			return "Unità(file in formato unità)|*.txt";
		}
		/// <summary>
		/// carica i dati da file esterno		
		/// </summary>		
		public override bool loadExternalData(string filename)
		{
			// String.EndsWith is case-sensitive, so a file named with ".TXT" is refused and the
			// method returns false without reading it.
			if(!filename.EndsWith(".txt")) return false;
			csiTerritorio t=(csiTerritorio)this.component.getTerritorio();		
			int n=0;
			// executeProcess and executeProcessLabel report progress; the label carries the
			// physical line number, which also counts skipped lines.
			component.executeProcess=0;
			component.executeProcessLabel="Caricamento dati";
			String line; 
			StreamReader sr=new StreamReader(filename);
			while((line=sr.ReadLine())!=null)
			{
				n++;
				component.executeProcessLabel="Caricamento dati "+n.ToString();
				// Blank lines and '#' lines, such as the header written by saveExternalData, are
				// skipped. Lines that do not split into exactly four fields are ignored without
				// any error.
				if(line.Equals("") || line.StartsWith("#")) continue;
				String[] sp=line.Split(';');
				if(sp.Length==4)
				{
					// aggiorna dati
					string Nome=sp[0], descrizione=sp[1], piano=sp[2], interno=sp[3];
					// Each row becomes a new unit through add. This unit's Nome is passed as the
					// edificio argument, and scala is fixed to "1".
					csiUnitaImmobiliare.add(component, Nome, descrizione, this.Nome, "1", piano, interno);
				}				
			}
			sr.Close();
			return true;
		}
		#endregion

		public override void exportModel(System.Xml.XmlWriter writer, string format)
		{			
			// Writes one element named after objectName, holding only Nome, Descrizione and Piano.
			// Reading Piano here runs checkList, which rewrites the shared floor and stair lists.
			writer.WriteStartElement(this.objectName());
			writer.WriteElementString("Nome", this.Nome);
			writer.WriteElementString("Descrizione", this.Descrizione);
			writer.WriteElementString("Piano", this.Piano);
			writer.WriteEndElement();
		}
		public override System.Text.StringBuilder childrenToJson(StringBuilder strJson)
		{
			// Hands the key Vani, type 407 and the link Unita = Nome to the component, which
			// appends the children to strJson.
			strJson = this.component.childrenToJson(strJson, "Vani", 407, "Unita", this.Nome);
			return strJson;
		}

		#region static methods
		/// <summary>
		/// <para>Aggiunge una unità immobiliare al database.</para>
		/// </summary>
		public static csiUnitaImmobiliare add(csiComponent component, string Nome, string descrizione, string edificio, string scala, string piano, string interno)
		{
			// Takes the component's type 406 object at index 0, gives it a new data row and
			// applies defaults before writing the arguments, so defaults cannot overwrite them.
			// When Nome is empty, the name assigned by setDefault stays. The object is registered
			// with addNewObject and returned.
			csiUnitaImmobiliare obj=(csiUnitaImmobiliare)component.getObject(406,0);
			obj.createDataRow();
			obj.setDefault();
			if(!Nome.Equals("")) obj.Nome=Nome;
			else
			{
				string prefix="";
				if(!scala.Equals("")) prefix=scala;
				component.getNextName(406,prefix);
			}
			obj.Descrizione=descrizione;
			obj.Edificio=edificio;
			obj.Scala=scala;
			obj.Piano=piano;
			obj.Interno=interno;
			component.addNewObject(obj);
			return obj;
		}
		#endregion

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Only dataEdit in mode 0 gets a fixed column list, chosen by extension. Every other
			// command comes back unchanged.
			if(ac.cmd==(int)csiActionCommand.cmdType.dataEdit && ac.mode==0)	// in forms
			{
				if(this.getExt().Equals("stima")) ac.columns="Nome;Edificio;Descrizione;Layout;Piano;SupLorda;SupComm;Prezzo;Pu";
				else if(this.getExt().Equals("condo")) ac.columns="Nome;Edificio;Descrizione;Layout;Piano;SupComm;SupLorda;Tabelle;SupVirtualeVani;CoeffGlobale;SupVirtuale;Tabelle";
			}

			return ac;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Commands are keyed by title. Titles must be unique, because Dictionary.Add throws on
			// a duplicate key, and ExecuteAction finds commands again through these titles.
			Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac=new csiActionCommand(this.component, this);
			ac.cmd=(int)csiActionCommand.cmdType.dataList;
			ac.ot_type=this.csiType();
			ac.objID=this.ID;
			ac.title="Proprietà";                    
			ac.icon=14;
			ac.bDataListView=true;
			cmds.Add(ac.title, ac);
			
			ac=new csiActionCommand(this.component, (object)this);
			ac.cmd=(int)csiActionCommand.cmdType.dataEdit;
			ac.ot_type=(int)data_type.Vano;
			// The Vani view is read-only and filtered to this unit's rooms, with the same quoting
			// as elsewhere.
			ac.filter="Unita='"+this.Nome.Replace("'", "''")+"'";
			ac.bRO=true;
			ac.title="Vani";                    
			ac.icon=1012;
			ac.bDataEditView=true;
			ac.bDataListView=true;
			ac.bDataTreeView=false;
			cmds.Add(ac.title, ac);
			
			// aggiorna vani
			ac=new csiActionCommand(this.component, this);
			// This command has no cmdType value. Its number is the count plus one, which is 3 here
			// because two commands precede it, so adding a command earlier changes that number.
			// ExecuteAction recognises it by title through getCommandKey.
			ac.cmd=cmds.Count+1;
			ac.bSend2obj=true;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.title="Aggiorna vani e superfici";                    
			ac.icon=1087;
			ac.bDataEditView=true;
			ac.bDataTreeView=false;
			cmds.Add(ac.title, ac);
						
			// disegna
			ac=new csiActionCommand(this.component, this);
			ac.cmd=(int)csiActionCommand.cmdType.drawView;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			ac.drawmode=(int)csiDrawMode.modeType.DrawMode;
			ac.title="Disegna";                    
			ac.icon=1058;
			ac.bDataEditView=true;
			ac.bDataListView=true;
			cmds.Add(ac.title, ac);
			
			// disegna 3d
			ac=new csiActionCommand(this.component, this);
			ac.cmd=(int)csiActionCommand.cmdType.drawView;
			ac.ot_type = this.csiType();
			ac.objID = this.ID;
			// Same drawView command as Disegna, but in Draw3dMode.
			ac.drawmode=(int)csiDrawMode.modeType.Draw3dMode;
			ac.title="Disegna 3D";                    
			ac.icon=413;
			ac.bDataEditView=true;
			ac.bDataListView=true;
			cmds.Add(ac.title, ac);

            return cmds;
		}
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Action 99 recalculates the variable named in param3, then also runs the base
			// handler, and returns true whatever either call did.
			if(action==99)
			{
				this.recalc(param3);
				base.ExecuteAction(sender, action, param1, param2, param3);
				return true;
			}

			string cmd=this.component.getCommandKey(this.getCommands(), action);
			// Rewrites the stored surfaces and the unit price from the current rooms through
			// recalc("@update"), then refreshes the object.
			if(cmd.Equals("Aggiorna vani e superfici"))
			{
				this.updateVars();
				this.recalc("@update");
				this.refresh();
				return true;
			}
			else if(cmd.Equals("Zona termica"))
			{
				csiZonaTermica obj=(csiZonaTermica)this.component.getObject(508, 1);
				if(!Object.Equals(obj, null))
				{
					obj.Descrizione=this.Descrizione;
					obj.Apav=this.SupUtileLorda;
					obj.Vlordo = this.Volume;
					
					obj.GG=2190;
					obj.eta = 1;

					// chiede all'utente se inserire i parametri
					csiActionCommand.ShowDataEdit(this.component, this, obj.csiType(), obj.ID);
				}
			}
			return base.ExecuteAction(sender, action, param1,param2,param3);
		}
		
		
		public override List<csiObjectEvent> getListener()
		{
			List<csiObjectEvent> listener=new List<csiObjectEvent>();			
			
			// Subscribes to removals of rooms (407) and buildings (408) and to changes of a
			// building's Nome; onEvent handles exactly these three cases.
			listener.Add(new csiObjectEvent(event_type.removeObject, csiType(), 407));	// vano
			listener.Add(new csiObjectEvent(event_type.removeObject, csiType(), 408));	// edificio
			listener.Add(new csiObjectEvent(event_type.changeProperty, csiType(), 408, "Nome"));	// edificio
			return listener;
		}
		public override void onEvent(csiObjectEvent objEvent)
		{
			if(objEvent.type==event_type.removeObject && objEvent.ot_type_event==407)	// vano
			{
				// Only a removed room whose Unita matches this unit triggers the surface
				// recalculation.
				if(objEvent.toRemove.getVarS("Unita").Equals(this.Nome))
					recalc("@remove_vano");
			}
			else if(objEvent.type==event_type.removeObject && objEvent.ot_type_event==408 && objEvent.toRemove.getVarS("Nome").Equals(this.Edificio))
			{// edificio rimosso
				// When the unit's own building is removed, Edificio is reset to "(non assegnato)".
				this.Edificio="(non assegnato)";
			}
			else if(objEvent.type==event_type.changeProperty && objEvent.ot_type_event==408 && objEvent.name.Equals("Nome"))
			{
				// On a building rename, the unit is unassigned, not moved to the new name. This
				// happens only if the renamed object is still found by IDChange and its old name
				// equals Edificio.
				csiObject obj=component.getObject(objEvent.ot_type_event, objEvent.IDChange);
				if(!Object.Equals(obj, null))
				if(objEvent.oldValue.Equals(this.Edificio))
				{
					this.Edificio="(non assegnato)";
				}
			}
		}

		#region removing
		/// <summary>
		/// Announces the dependent rooms through component.onRemoving before removing them, and
		/// returns the count that removeObjects reports.
		/// </summary>
		public override int onRemoving()
		{
			int n=0;
			// ref key 4 - direct
			component.onRemoving(407, "Unita", this.Nome);			
			n+=component.removeObjects(407, "Unita", this.Nome);
			
			return n;
		}

		/// <summary>
		/// Removes one link from AreeEsterne and writes the list back only if exactly one entry
		/// went away. For example, removing A from [A, B, A] leaves one entry where two are
		/// expected, so the stored value is left unchanged.
		/// </summary>
		public void removeAreaEsterna(string linkName)
		{
			string[] links = this.AreeEsterne;
			if(links!=null && links.Length>0)
			{
				if(ExtStrings.existsString(linkName, links))
				{
					List<string> tmp = new List<string>();
					foreach (string s in links)
					{
						if(!s.Equals(linkName)) tmp.Add(s);
					}
					if(tmp.Count==links.Length-1)
						this.AreeEsterne=tmp.ToArray();
				}
			}
		}
		#endregion

		#region set_default
		public void setDefaultPosizionePiano()
		{
			// Picks the floor position from the floor's height above ground: 6 or less is basso,
			// up to 9 is intermedio, anything higher is alto. A quota of 7.5 gives "piano
			// intermedio", and a missing floor gives quota 0, hence "piano basso".
			double pc=this.getQuotaPc();
			if(pc<=6) this.PosizionePiano="piano basso";
			else if(pc<=9) this.PosizionePiano="piano intermedio";
			else this.PosizionePiano="piano alto";
		}
		public void setDefaultTabelle()
		{
			// Joins the names of all type 3009 objects that are not Disabilitato with single
			// spaces. With A, B (disabled) and C, the result is "A C". When no name is collected,
			// Tabelle keeps its previous value.
			string tabs="";
			csiObject[] objs=component.getObjects(3009);
			if(objs!=null)
			{
				for(int i=1;i<=objs.Length;i++)
				{
					if(objs[i-1].getVarB("Disabilitato")) continue;
					if(tabs.Equals("")==false) tabs+=" ";
					tabs+=objs[i-1].getVarS("Nome");
				}
			}

			if(tabs.Equals("")==false) this.Tabelle=tabs;
		}
		#endregion

		#region Helper e Get/Set properties
		/// <summary>
		/// Builds a short layout code from the room types, in the fixed order S, SK, K, L, WC, R,
		/// joined by "+". Rooms Soggiorno, Cucina, two Camera, one Bagno and a Ripostiglio give
		/// "S+K+2L+WC+R".
		/// </summary>
		public string getLayout()
		{
			string layout="";
			bool s=false, sk=false, k=false;
			int n=0, w=0;
			bool r=false;

            // Only destinations starting with "abitazioni" are built from rooms. Exact matches of
            // negozi, uffici, autorimessa and magazzini map to fixed codes, and anything else
            // gives "".
            if (Destinazione.StartsWith("abitazioni"))
			{
				csiObject[] objs=component.getObjects(407, "Unita", Nome);
				if(objs!=null)
				{
					foreach(csiObject obj in objs)
					{
						string sType=obj.getVarS("Tipo");
						if(sType.Equals("Soggiorno")) s=true;
						else if(sType.Equals("Soggiorno-Cucina")) sk=true;
						else if(sType.Equals("Cucina")) k=true;
						else if(sType.Equals("WC") || sType.Equals("Bagno")) 
						{
							w++;
						}
						else if(sType.Equals("Camera") || sType.Equals("Letto")) 
						{
							n++;
						}
						else if(sType.Equals("Ripostiglio")) r=true;
					}
				}
				if(s) 
				{ 
					if(!layout.Equals("")) layout+="+"; 
					layout+="S" ; 
				}
				if(sk)
				{
					if(!layout.Equals("")) layout+="+"; 
					layout+="SK"; 
				}
				if(k) 
				{ 
					if(!layout.Equals("")) layout+="+"; 
					layout+="K" ; 
				}
				if(n>0) 
				{ 
					if(!layout.Equals("")) layout+="+"; 
					// One bedroom gives "L" and more give the count, so 3 becomes "3L"; Camera and
					// Letto both count. The WC part below follows the same rule for Bagno and WC.
					if (n>1) layout+=n.ToString()+"L" ; 
					else layout+="L"; 
				}
				if(w>0) 
				{ 
					if(!layout.Equals("")) layout+="+"; 
					if (w > 1) 
						layout+=w.ToString()+"WC" ; 
					else 
						layout+="WC" ; 
				}
				if(r)
				{
					if(!layout.Equals("")) layout+="+"; 
					layout+="R"; 
				}
			}
			else
                if (Destinazione.Equals("negozi")) layout = "NEG";
                else if (Destinazione.Equals("uffici")) layout = "UFF";
                else if (Destinazione.Equals("autorimessa")) layout = "BOX";
                else if (Destinazione.Equals("magazzini")) layout = "DEP";
			return layout;
		}

		public void checkList()
		{
			// Narrows the shared floor and stair lists to this unit's building. With an empty
			// Edificio the lists keep whatever they last held, which may come from another unit,
			// since the Piano and Scala getters call this on every read.
			if(!Edificio.Equals(""))
			{
				string filter="Edificio='"+Edificio.Replace("'", "''")+"'";
				_ListofPiani=component.fillStringList(_ListofPiani, 400, "Nome", filter, true);
				_ListofScale=component.fillStringList(_ListofScale, 544, "Nome", filter, true);
			}
		}

		public override int copyElements(csiObject dest, int ot_type)
		{
			int n=0;
			// Only unit-to-unit copies of rooms (ot_type 407) are handled; any other pair returns
			// 0 without copying.
			if(dest.csiType()!=csiType() || ot_type!=407) return n;

			csiDataRow[] rows=component.getCsiDataRows(407, "Unita", Nome);
			if(Object.Equals(rows, null)) return n;

			string nome=dest.getVarS("Nome");
			for(int i=1;i<=rows.Length;i++)
			{
				// Each new room takes Tipo and SupVano from the source row, the destination's Nome
				// and Piano, and Utilizzazione equal to Tipo. Its other fields keep the values
				// setDefault gives. The return value counts the rooms added.
				csiVano v=new csiVano(component);
				v.createDataRow();
				v.setDefault();
				v.Tipo=rows[i-1].get("Tipo");
				v.SupVano=rows[i-1].getD("SupVano");
				v.Unita=nome;
				v.Piano=dest.getVarS("Piano");
				v.Utilizzazione=v.Tipo;
				component.addNewObject(v);
				n++;
			}
			return n;
		}
		#endregion

		
		#region properties

        [Description("Edificio")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Edificio
		{
			// The stored building is checked through getCheckString against _ListofEdifici, which
			// only init fills.
			get{return getCheckString("Edificio", _ListofEdifici);}
			set{this.setVar("Edificio", value);}
		}
		[Description("Nome")]
		[Category("A) Generale")]
		[Position(1,1,1)]
		public string Nome
		{
			get{return getVarS("Nome");}
			set{this.setVar("Nome", value);}
		}
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]		
		[Description("Descrizione dell'unità immobiliare")]
		[Category("A) Generale")]
		public string Descrizione
		{
			get{return getVarS("Descrizione");}
			set{this.setVar("Descrizione", value);}
		}		
		[Description("Piano")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Piano
		{
			get{				
				// Each read first rewrites the shared lists through checkList, then passes the
				// first entry of _ListofPiani to getCheckString. When the list is null, the result
				// is "(non assegnato)". Scala below works the same way with _ListofScale.
				checkList();
                if(!Object.Equals(_ListofPiani, null))
					return getCheckString("Piano", _ListofPiani[0]);
				else
					return "(non assegnato)";
			}
			set{this.setVar("Piano", value);}
		}
		[Description("Num. di interno")]
		[Category("A) Generale")]
		public string Interno
		{
			get{return getVarS("Interno");}
			set{this.setVar("Interno", value);}
		}
		[Description("Scala")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Scala
		{
			get{
				checkList();
				if(!Object.Equals(_ListofScale, null))
					return getCheckString("Scala", _ListofScale[0]);
				else
					return "(non assegnato)";
				}
			set{this.setVar("Scala", value);}
		}
		[DisplayName("Riscaldamento autonomo")]
		[Description("Riscaldamento autonomo")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsBooleanConverter))]
        public bool RiscAuto
		{
			get{return getVarB("RiscAuto");}
			set{this.setVar("RiscAuto", value);}
		}

		[Description("Parametro di funzionalità")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Funzionalità
		{
			// Like the other characteristic getters, falls back to "(non assegnato)". In the stima
			// variant, init replaces that value with a coefficient label, and recalc reacts to
			// most of these names by calling updateCoeff.
			get{return getCheckString("Funzionalità","(non assegnato)");}
			set{this.setVar("Funzionalità", value);}
		}	
		[Description("Dotazione dei servizi")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Servizi
		{
			get{return getCheckString("Servizi","(non assegnato)");}
			set{this.setVar("Servizi", value);}
		}	

		[Description("Stato degli impianti")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Impianti
		{
			get{return getCheckString("Impianti","(non assegnato)");}
			set{this.setVar("Impianti", value);}
		}	

		[Description("Livello di manutenzione")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Manutenzione
		{
			get{return getCheckString("Manutenzione","(non assegnato)");}
			set{this.setVar("Manutenzione", value);}
		}	

		[DisplayName("Classe energetica")]
		[Description("Classe energetica")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string ClasseEnergetica
		{
			get{return getCheckString("ClasseEnergetica","(non assegnato)");}
			set{this.setVar("ClasseEnergetica", value);}
		}

		[Description("Stato di conservazione")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Stato
		{
			get{return getCheckString("Stato","(non assegnato)");}
			set{this.setVar("Stato", value);}
		}

		[Description("Qualità delle finiture")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Finiture
		{
			get{return getCheckString("Finiture","(non assegnato)");}
			set{this.setVar("Finiture", value);}
		}
		[DisplayName("Posizione del piano")]
		[Description("Parametro di piano")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string PosizionePiano
		{
			get{return getCheckString("PosizionePiano","(non assegnato)");}
			set{this.setVar("PosizionePiano", value);}
		}

		[DisplayName("Destinazione d'uso")]
		[Description("Destinazione d'uso")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Destinazione
		{
			get{return getCheckString("Destinazione","(non assegnato)");}
			set{this.setVar("Destinazione", value);}
		}

		[Description("Parametro di estensione")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Estensione
		{
			get{return getCheckString("Estensione","(non assegnato)");}
			set{this.setVar("Estensione", value);}
		}

		[Description("Caratteristica di luminosità")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Luminosità
		{
			get{return getCheckString("Luminosità","(non assegnato)");}
			set{this.setVar("Luminosità", value);}
		}

		[Description("Caratteristica di prospetto")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Prospetto
		{
			get{return getCheckString("Prospetto","(non assegnato)");}
			set{this.setVar("Prospetto", value);}
		}

		[Description("Caratteristica di orientamento")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]	
		public string Orientamento
		{
			get{return getCheckString("Orientamento","(non assegnato)");}
			set{this.setVar("Orientamento", value);}
		}

		[DisplayName("Altezza interna")]
		[Description("Caratteristica di altezza interna")]
		[Category(catCaratteristiche1)]
		[Position(0,1,0)]
		[TypeConverter(typeof(objStringConverter))]
		public string AltezzaInterna
		{
			get{return getCheckString("AltezzaInterna","(non assegnato)");}
			set{this.setVar("AltezzaInterna", value);}
		}

		[DisplayName("Coeff.funzionalità")]
		[Description("Coefficiente di funzionalità")]
		[Category(catCaratteristiche1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffFunzionalità
		{
			get{return getVarD("CoeffFunzionalità");}
			set{this.setVar("CoeffFunzionalità", value);}
		}
		[DisplayName("Coeff.gamma")]
		[Description("Coefficiente gamma")]
		[Category(catCaratteristiche1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffGamma
		{
			// Read-only: only the stored variable is returned, and nothing in this class computes
			// it. CoeffTot below behaves the same way.
			get{return getVarD("CoeffGamma");}
		}
		[DisplayName("Coeff.totale")]
		[Description("Coefficiente totale")]
		[Category(catCaratteristiche1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffTot
		{
			get{return getVarD("CoeffTot");}
		}
		[DisplayName("Coeff.piano")]
		[Description("Coefficiente di piano")]
		[Category(catCaratteristiche1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffPiano
		{
			get{return getVarD("CoeffPiano");}
			set{this.setVar("CoeffPiano", value);}
		}
		[DisplayName("Coeff.destinazione")]
		[Description("Coefficiente di destinazione")]
		[Category(catCaratteristiche1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CoeffDestinazione
		{
			get{return getVarD("CoeffDestinazione");}
			set{this.setVar("CoeffDestinazione", value);}
		}
		[Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
		[DisplayName("Data riscontro")]
		[Description("Data di riscontro dei prezzi")]
		[Category(catPrezzi)]
		public DateTime DataR
		{
			get{return getVarDateTime("DataR");}
			set{this.setVar("DataR", value);}
		}
		[Description("Numero di mesi intercorrenti dalla data di stima e quella della rilevazione")]
		[Category(catPrezzi)]
		[Browsable(false)]
		public int nMesi
		{
			get
			{
				// Counts 30-day months since DataR. Convert.ToInt16 rounds to the nearest value,
				// with ties to even: 95 days give 3, 75 days give 2.5 and then 2, 105 days give 4.
				// A future DataR gives a negative count, and a quotient beyond 32767 throws
				// OverflowException.
				TimeSpan datadifferenza = DateTime.Now.Subtract(DataR);
				Int16 numerogiorni = Convert.ToInt16(datadifferenza.TotalDays/30);
				// Every read also writes nMesi through setVarI, whose result is returned.
				return setVarI("nMesi", numerogiorni);
			}
		}
		[DisplayName("Prezzo unitario")]
		[Description("Prezzo unitario di vendita [euro/mq]")]
		[Category(catPrezzi)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pu
		{
			get{return getVarD("Pu");}
			set{this.setVar("Pu", value);}
		}
		[Description("Prezzo di vendita dell'immobile [euro]")]
		[Category(catPrezzi)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Prezzo
		{
			get{return getVarD("Prezzo");}
			set{this.setVar("Prezzo", value);}
		}
		[DisplayName("Reddito netto")]
		[Description("Reddito netto annuo [euro]")]
		[Category(catPrezzi)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rn
		{
			get{return getVarD("Rn");}
			set{this.setVar("Rn", value);}
		}

		[DisplayName("Coeff. globale")]
		[Description("Coeff.globale")]
		[Category(catMillesimi)]
        public double CoeffGlobale
		{
			get{return getVarD("CoeffGlobale");}
			set{this.setVar("CoeffGlobale", value);}
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Distanza dall'impianto")]
		[Description("Distanza dall'impianto di condizionamento")]
		[Category(catMillesimi)]
        public double DistanzaImpianto
		{
			get{return getVarD("DistanzaImpianto");}
			set{this.setVar("DistanzaImpianto", value);}
		}
		[SdM(uSdM.mq, uSdM.ftsq)]
		[DisplayName("Sup.virtuale vani")]
		[Description("Superficie virtuale vani")]
		[Category(catMillesimi)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVirtualeVani
		{
			// Recomputed from the rooms on each read and stored through setVarD, whose result is
			// returned. SupVirtuale and SupRadiante below follow the same pattern.
			get{return setVarD("SupVirtualeVani", this.getSuperficie(TipoSuperficie.virtuale_vani));}
		}
		[SdM(uSdM.mq, uSdM.ftsq)]
		[DisplayName("Sup.virtuale")]
		[Description("Superficie virtuale")]
		[Category(catMillesimi)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVirtuale
		{
			// Sum of the rooms' SupVirtuale multiplied by CoeffGlobale; with CoeffGlobale 0 the
			// result is 0.
			get{return setVarD("SupVirtuale", this.getSuperficie(TipoSuperficie.virtuale));}
		}
		
		[SdM(uSdM.mq, uSdM.ftsq)]
		[DisplayName("Sup.radiante")]
		[Description("Superficie radiante")]
		[Category(catMillesimi)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SupRadiante
		{
			get{ return setVarD("SupRadiante", this.getSuperficie(TipoSuperficie.radiante_vani)); }
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Quota")]
		[Description("Quota media dell'unità dal piano campagna")]
		[Category(catMillesimi)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double quota_pc
		{
			get{
				// Taken from the floor named by Piano and stored as a side effect; 0 when no floor
				// matches.
				double d=this.getQuotaPc();
				setVar("quota_pc", d);
				return d;
			}
		}

		[Description("Tabelle millesimi separate da spazio:\r\nEs: A B P")]
		[Category(catMillesimi)]
		public string Tabelle
		{
			get{return getVarS("Tabelle");}
			set{this.setVar("Tabelle", value);}
		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Proprietario")]
		[Category("A) Generale")]
		[RefKey(2, "Anagrafica.Nominativo")]
		[Json(true)]
		public string Proprietario
		{
			// Filled by find, which returns the selected registry entry's Nominativo or "(non
			// assegnato)".
			get{return getVarS("Proprietario");}
			set{this.setVar("Proprietario", value);}
		}

		[Description("Unità disabilitato")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsBooleanConverter))]
		[Extended(true)]
		public bool Disabilitato
		{
			get{	
				// A stored "0" or "" reads as false before getVarB is consulted, so unset units
				// count as enabled.
				string b = this.getVarS("Disabilitato");
                if (b.Equals("0") || b.Equals("")) return false;
                else return getVarB("Disabilitato");
			}
			set{this.setVar("Disabilitato", value);}
		}
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Conduttore")]
		[Category("A) Generale")]
		[RefKey(2, "Anagrafica.Nominativo")]
        public string Conduttore
		{
			get{return getVarS("Conduttore");}
			set{this.setVar("Conduttore", value);}
		}
		[Description("Layout")]
		[Category("A) Generale")]
		public string Layout
		{
			// Recomputed with getLayout on every read and stored through setVarS, whose result is
			// returned. copyFrom writes it with setVar because there is no setter.
			get{return this.setVarS("Layout", this.getLayout());}
		}

		[SdM(uSdM.mc, uSdM.mc)]
		[Description("Volume")]
		[Category(catMillesimi)]		
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
		{
			get{
					// Sum of the rooms' VolumeVano, stored on each read; 0 when the unit has no
					// rooms.
					double d=this.getVolumeVani();
					setVar("Volume", d);	
					return d;
				}
		}
		[SdM(uSdM.mq, uSdM.ftsq)]
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Utile lorda")]
		[Description("Superficie utile lorda")]
		[Category("S) Superfici")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupUtileLorda
		{
			// Plain stored value. recalc("@update") overwrites it with the rooms' non-ornamental
			// surface plus SupMuri.
			get{return getVarD("SupUtileLorda");}
			set{this.setVar("SupUtileLorda", value);}
		}
		
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[SdM(uSdM.mq, uSdM.ftsq)]
		[DisplayName("Principale")]
		[Description("Superficie principale")]
		[Category("S) Superfici")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupPrincipale
		{
			get{return getVarD("SupPrincipale");}
			set{this.setVar("SupPrincipale", value);}
		}
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[SdM(uSdM.mq, uSdM.ftsq)]
		[DisplayName("Secondaria")]
		[Description("Superficie secondaria")]
		[Category("S) Superfici")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupSecondaria
		{
			get{return getVarD("SupSecondaria");}
			set{this.setVar("SupSecondaria", value);}
		}
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[SdM(uSdM.mq, uSdM.ftsq)]
		[DisplayName("Ornamento")]
		[Description("Superficie pertinenze esclusive di ornamento: balconi,terrazzi,ecc")]
		[Category("S) Superfici")]
		[Position(99,1,0)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupOrnamento
		{
			get{return getVarD("SupOrnamento");}
			set{this.setVar("SupOrnamento", value);}
		}

		[DisplayName("Coeff.Omog.Ornamento")]
		[Description("Coeff. di omogeneizzazione di pertinenze esclusive di ornamento: balconi,terrazze,ecc")]
		[Category("S) Superfici")]
		[Position(99,1,0)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Extended(true)]
        public double CoeffOrnamento
		{
			get{return getVarD("CoeffOrnamento");}
			set{this.setVar("CoeffOrnamento", value);}
		}
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Servizio")]
		[Description("Superficie pertinenze esclusive di servizio: soffitte,cantine,ecc")]
		[Category("S) Superfici")]
		[Position(99,1,0)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupServizio
		{
			get{return getVarD("SupServizio");}
			set{this.setVar("SupServizio", value);}
		}
		[DisplayName("Coeff.Omog.Servizio")]
		[Description("Coeff. di omogeneizzazione di pertinenze esclusive di servizio: soffitte,cantine,ecc")]
		[Category("S) Superfici")]
		[Position(99,1,0)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Extended(true)]
        public double CoeffServizio
		{
			get{return getVarD("CoeffServizio");}
			set{this.setVar("CoeffServizio", value);}
		}
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]		
		[DisplayName("Muri")]
		[Description("Superficie complessiva delle murature")]
		[Category("S) Superfici")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupMuri
		{
			get{return getVarD("SupMuri");}
			set{this.setVar("SupMuri", value);}
		}
		[SdM(uSdM.mq, uSdM.ftsq)]
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Commerciale")]
		[Description("Superficie commerciale")]
		[Category("S) Superfici")]
		[Position(4,1,0)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupComm
		{
			// Also produced by calc for the names Commerciale and SupComm, and overwritten by
			// recalc on "@update" and "@remove_vano".
			get{return getVarD("SupComm");}
			set{this.setVar("SupComm", value);}
		}
		
		[DisplayName("Balconi e terrazzi")]
		[Description("Presenza di balconi e/o terrazzi")]
		[Category(catPertinenze)]
		public string Balconi
		{
			// No setter. recalc("@activate") stores "si" or "no" depending on whether a Balcone or
			// Terrazzo room exists.
			get{return getVarS("Balconi");}
		}	
		[DisplayName("Posto auto")]
		[Description("Presenza di posti auto/moto")]
		[Category(catPertinenze)]
		public string PostoAuto
		{
			get{return getVarS("PostoAuto");}
			set{this.setVar("PostoAuto", value);}
		}	
		[DisplayName("Giardino")]
		[Description("Presenza di giardino/orto")]
		[Category(catPertinenze)]
		public string Giardino
		{
			get{return getVarS("Giardino");}
			set{this.setVar("Giardino", value);}
		}	
		[Editor(typeof(edsIncludeObjectsEditor), typeof(UITypeEditor))]
		[DisplayName("Aree esterne")]
		[Description("Aree esterne")]
		[Category(catPertinenze)]
		public string[] AreeEsterne
		{			
			get
			{			
				// edit per varie sezioni linkate
				this.swap.title="Aree esterne";
				// Before the stored links are read, swap.selections is filled with every external
				// area (type 114) as "AreaEsterna.<Nome>"; these are the choices the editor
				// offers.
				int n=this.component.getDataCount(114);
				this.swap.selections=new string[n];
				for(int i=1;i<=n;i++)
				{
					csiDataRow dr=this.component.getCsiDataRow(114, i);
					this.swap.selections[i-1]="AreaEsterna."+dr.getS("Nome");
				}
				
				string links=this.getVarS("AreeEsterne");
				// A stored "" or "0" means no links and gives null, not an empty array.
				if(links.Equals("") || links.Equals("0")) return null;

				// Entries are split on ';'. An entry that is not AreaEsterna.<Nome> with exactly
				// one dot, or that names an area no longer found, stays null in the result, so the
				// array length always equals the stored count.
				string[] ls=links.Split(';');
				string[] nls=new string[ls.Length];
				for(int i=1;i<=ls.Length;i++)
				{
					string[] ls2=ls[i-1].Split('.');
					if(ls2.Length==2 && ls2[0].Equals("AreaEsterna"))
					{
						csiAreaEsterna obj=(csiAreaEsterna)this.component.getObject(114, "Nome", ls2[1]);
						if(!Object.Equals(obj, null))
							nls[i-1]="AreaEsterna."+obj.Nome;
					}
				}
				return nls;
			}
			set
			{
				// edit per varie sezioni linkate
				string links="";
				// Joins the entries with ';', so {"AreaEsterna.X", "AreaEsterna.Y"} is stored as
				// "AreaEsterna.X;AreaEsterna.Y", and an empty array stores "".
				int n=value.Length;
				for(int i=1;i<=n;i++)
				{
					links+=value[i-1];
					if(i<n) links+=";";
				}
				setVar("AreeEsterne", links);
			}
		}	

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Dati catastali")]
		[Description("Dati catastali")]
		[Category(catDatiCatastali)]		
		public string DatiCatastali
		{
			get{return getVarS("DatiCatastali");}
			set{this.setVar("DatiCatastali", value);}
		}

		#endregion

		#region objecttree interface
		public override void draw(csiDrawMode mode)
		{	
			double x0=0;

			// In the model view, the text "OK" is placed at the origin before any room is drawn.
			if(mode.viewmode==(int)cadView.viewType.viewModel) 
				mode.cadView().addText(0, 0, "OK", 100);

			int n=this.component.getDataCount(400);
			for(int i=1;i<=n;i++)
			{
				csiPiano piano=(csiPiano)this.component.getObject(400, i);
				// Floors with none of this unit's rooms are skipped and do not advance the offset.
				int m=this.getNVani(piano.Nome);

				if(m==0) continue;
				// set global
				for(int v=1;v<=this.component.getDataCount(407);v++)
				{
					csiVano vano=(csiVano)this.component.getObject(407, v);
					if(vano.Piano.Equals(piano.Nome) && vano.Unita.Equals(this.Nome))
					vano.draw(new csiDrawMode(mode.view,mode.drawmode, mode.bShowChildreen, mode.bShowContainer));
				}
				x0+=1000;
				// The origin moves after drawing. The first floor with rooms is drawn at the
				// incoming origin, the second at x 1000, the third at 2000.
				mode.cadView().setGlobal(x0, 0, 1, 0);
			}
		}
		
		/// <summary>
		/// Serve per aggiornare alcune variabili caratteristiche di Unita e registrarne 
		/// lo stato in forma variabile, cioè: come valori da non cancellare
		/// </summary>
		public void updateCoeff()
		{
            // In condo, the first type 3006 object computes this unit's coefficients, and the
            // virtual surface is then stored. In stima, building and territory coefficients from
            // the unit's building feed calcCoeffUnita; when no building matches Edificio, nothing
            // changes.
            if (this.getExt().Equals("condo"))
            {
                // aggiorna i dati nel database
                csiCalcoloTabMil tabmil = (csiCalcoloTabMil)component.getObject(3006, 1);
                if (tabmil != null)
                {
                    tabmil.calcCoeffUnita(this);
                    this.setVar("SupVirtuale", this.getSuperficie(TipoSuperficie.virtuale));
                }
            }else
                if (this.getExt().Equals("stima"))
                {
                    // aggiorna i dati nel database
                    csiEdificio edificio=(csiEdificio)this.component.getObject(408,"Nome", this.Edificio );
                    if(edificio!=null)
                    {
                        double a=csiProgettoStiImm.calcCoeffEdificio(this.component, edificio);
                        double b=csiProgettoStiImm.calcCoeffTerritorio(component, edificio);
                        // Unit coefficients are written straight into this unit's data row, which
                        // is found by type and the instance index.
                        csiProgettoStiImm.calcCoeffUnita(this.component, a, b, this.component.getCsiDataRow(this.csiType(), index));
                    }
                }
		
		}

		public bool HasTipoVani(string[] tipi)
		{
			// True as soon as any room of this unit has a Tipo equal to one of the given names;
			// false with no rooms or an empty array.
			csiObject[] objs=component.getObjects(407, "Unita", Nome);
			if(objs!=null)
			{
				foreach(csiObject obj in objs)
				{
					foreach(string tipo in tipi)
						if(obj.getVarS("Tipo").Equals(tipo))
							return true;
				}
			}
			return false;
		}
		#endregion
		
		/// <summary>
		/// Maps a variable name to a surface type for the calculation editor. Commerciale and
		/// SupComm both give the commercial surface. Any unlisted name returns the incoming value
		/// unchanged.
		/// </summary>
		public override double calc(object sender, string varname, double value)
		{
			if(varname.Equals("Commerciale") || varname.Equals("SupComm"))
				return getSuperficie(TipoSuperficie.commerciale);
			else
				if(varname.Equals("SupPrincipale"))
					return getSuperficie(TipoSuperficie.principale);
				else
					if(varname.Equals("SupSecondaria"))
						return getSuperficie(TipoSuperficie.secondaria);
					else
						if(varname.Equals("SupServizi"))
							return getSuperficie(TipoSuperficie.servizio);
						else
							if(varname.Equals("SupOrnamento"))
							return getSuperficie(TipoSuperficie.ornamento);
						else
							if(varname.Equals("SupUtileLorda"))
							return getSuperficie(TipoSuperficie.utile_lorda);
						else
							if(varname.Equals("SupMuri"))
							return getSuperficie(TipoSuperficie.muri);
						else
							return value;
		}
		public override bool recalc(string name)
		{
			if(name.Equals("")) 
			{
				// Empty name: refreshes the unit price and the coefficients. Prezzo 150000 with
				// SupComm 100 gives Pu 1500. With SupComm 0 or less, Pu keeps its old value
				// instead of becoming Infinity or NaN.
				if(SupComm>0) Pu=Prezzo/SupComm;
				updateCoeff();
				return true;
			}
			else
			{
				if(name.Equals("@update"))
				{
					// viene eseguito quando i vani sono stati modificati
					setVar("SupPrincipale", getSuperficie(TipoSuperficie.principale));
					setVar("SupSecondaria", getSuperficie(TipoSuperficie.secondaria));
					setVar("SupOrnamento", getSuperficie(TipoSuperficie.ornamento));				
					setVar("SupServizio", getSuperficie(TipoSuperficie.servizio));
					setVar("SupComm", getSuperficie(TipoSuperficie.commerciale));
					setVar("SupUtileLorda", getSuperficie(TipoSuperficie.utile_lorda));
					setVar("SupMuri", getSuperficie(TipoSuperficie.muri));

					// This branch does not return early, so it falls through to the final checks,
					// where "@update" matches none of the names and false is returned.
					if(SupComm>0) Pu=Prezzo/SupComm;
					this.updateCoeff();
				}else
				if(name.Equals("@activate"))
				{
					// Balconi becomes "si" if any room is a Balcone or Terrazzo, otherwise "no",
					// before the coefficients are refreshed.
					if(HasTipoVani(new string[]{"Balcone","Terrazzo"}))
						setVarS("Balconi", "si");
					else
						setVarS("Balconi", "no");
					updateCoeff();
					return true;
				}else
                    if (name.Equals("@print"))
					{
						return true;
					}
					else if(name.Equals("@remove_vano"))
					{
						// recalcola superfici
						SupPrincipale=getSuperficie(TipoSuperficie.principale);
						SupSecondaria=getSuperficie(TipoSuperficie.secondaria);
						SupOrnamento=getSuperficie(TipoSuperficie.ornamento);
						SupServizio=getSuperficie(TipoSuperficie.servizio);
						SupComm=getSuperficie(TipoSuperficie.commerciale);
						return true;
					}else
						if(ExtStrings.existsString(name, "SupComm;Prezzo"))
						{// calcola il prezzo unitario
							// A change of SupComm or Prezzo recomputes only Pu, with the same
							// guard against a zero surface.
							if(SupComm>0) Pu=Prezzo/SupComm;
							return true;
						}else
                            if (ExtStrings.existsString(name, "ClasseEnergetica;Stato;Finiture;PosizionePiano;Destinazione;Estensione;Luminosità;Prospetto;Orientamento;AltezzaInterna"))
							{
								// Changes to the listed characteristics rerun updateCoeff.
								// Funzionalità is not in this list and falls through.
								this.updateCoeff();
								return true;
							}
			}
			if(name.Equals("") || ExtStrings.existsString(name, "Funzionalità;PosizionePiano;Destinazione"))
			{
				// Funzionalità is accepted here without any recalculation; any other unmatched
				// name returns false.
				return true;
			}
			return false;		
		}
		
		public override string find(object sender, string varname, string value)
		{
			if(varname.Equals("Proprietario") || varname.Equals("Conduttore"))
			{
				// Proprietario and Conduttore are chosen from the registry list (type 100).
				// Cancelling gives "(non assegnato)".
				csiAnagrafica ana=(csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);
				if(ana!=null)
					return ana.Nominativo;
				else
					return "(non assegnato)";
			}
			else if(varname.Equals("Piano"))
			{
				csiPiano piano=(csiPiano)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 400, "", true);
				if(piano!=null)
					return piano.Nome;
				else
					return "(non assegnato)";
			}
			else if(varname.Equals("DatiCatastali"))
			{
				csiDatiCatastali obj=(csiDatiCatastali)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 222, "", true);
				if(obj!=null)
					return obj.Comune+"."+obj.Foglio+"."+obj.Particella;
				else
					return "";
			}
			else return value;
		}
		/// <summary>
		/// Property-grid converter that turns string properties into closed dropdowns: both flags
		/// return true, so only listed values can be picked. As a nested class it has no unit
		/// instance, which is why the lists it returns are static and shared. An unlisted property
		/// name returns null.
		/// </summary>
		public class objStringConverter : StringConverter
		{
			public override  bool  GetStandardValuesSupported(ITypeDescriptorContext context) 
			{
				return true;
			}
			public override  bool  GetStandardValuesExclusive(ITypeDescriptorContext context) 
			{
				return true;
			}
			/// <summary>
            /// Utilizzato nel visualizzatore delle proprietà.
			/// Abbina una lista di valori predefininti da utilizzare in un modificatore.
			/// </summary>
			/// <remarks>
            /// <para>Permette di scegliere un valore da utilizzare per una variabile da una lista di valori prestabilitia.</para>
			/// </remarks>
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if(context.PropertyDescriptor.Name.Equals("Scala"))
					return new TypeConverter.StandardValuesCollection(_ListofScale);
				else if(context.PropertyDescriptor.Name.Equals("Edificio"))
					return new TypeConverter.StandardValuesCollection(_ListofEdifici);
				else if(context.PropertyDescriptor.Name.Equals("Piano"))
					return new TypeConverter.StandardValuesCollection(_ListofPiani);
				else if(context.PropertyDescriptor.Name.Equals("Funzionalità"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofFunzionalita);
				else if(context.PropertyDescriptor.Name=="Immobile")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofImmobili);
				else if(context.PropertyDescriptor.Name=="Proprietario")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofAnagrafica);
				else
				if(context.PropertyDescriptor.Name=="Conduttore")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofAnagrafica);
				else
				if(context.PropertyDescriptor.Name.Equals("Destinazione"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofDestinazione);
				else
				if(context.PropertyDescriptor.Name.Equals("PosizionePiano"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofPosizionePiano);
				else
				if(context.PropertyDescriptor.Name=="Stato")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofStato);
				else
				if(context.PropertyDescriptor.Name=="Finiture")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofFiniture);
				else
				if(context.PropertyDescriptor.Name=="Estensione")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofEstensione);
				else
				if(context.PropertyDescriptor.Name=="Luminosità")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofLuminosita);
				else
				if(context.PropertyDescriptor.Name=="Orientamento")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofOrientamento);
				else
				if(context.PropertyDescriptor.Name=="Prospetto")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofProspetto);
				else
				if(context.PropertyDescriptor.Name=="AltezzaInterna")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofAltezzaInterna);
				else
				if(context.PropertyDescriptor.Name=="ClasseEnergetica")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofClasseEnergetica);
				else
				if(context.PropertyDescriptor.Name=="Servizi")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofServizi);
				else
				if(context.PropertyDescriptor.Name=="Manutenzione")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofManutenzione);
				else
				if(context.PropertyDescriptor.Name=="Impianti")
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofImpianti);

				return null;
			}
		}
		
		// proprietà
		internal static string[] _ListofScale;	// lista scale dell'edificio
		/// <summary>
		/// Floor names shared by every unit. init fills them from type 400, and checkList narrows
		/// them to a building on each Piano or Scala read, so the unit read last decides their
		/// content.
		/// </summary>
		internal static string[] _ListofPiani;	// lista piani dell'edificio
		/// <summary>
		/// Registry codes from type 100, which the converter offers for both Proprietario and
		/// Conduttore.
		/// </summary>
		internal static string[] _ListofAnagrafica;
		internal static string[] _ListofImmobili;
		/// <summary>
		/// Building names from type 408, filled only by init and read by Edificio and the
		/// converter.
		/// </summary>
		private static string[] _ListofEdifici;

		#region proprietà
		/// <summary>
		/// Fixed choices for the stima characteristics. Each label carries its coefficient in
		/// parentheses, and the first entry "(variabile)" is common to every list.
		/// </summary>
		public static string[] _ListofEstensione=new string[]{"(variabile)","accentuata negativamente (2.00)", "attenuata negativamente (1.10)", "regolare (1.00)", "adeguata (0.95)", "esagerata (0.90)"};
		public static string[] _ListofOrientamento = new string[] { "(variabile)", "a nord (1.00)", "a est (1.08)", "a ovest (1.08)", "a sud (1.15)" };
		public static string[] _ListofLuminosita =new string[]{ "(variabile)", "molto scarsa (1.10)", "scarsa (1.05)", "normale (1.00)", "abbondante (1.10)", "esagerata (1.30)"};
		public static string[] _ListofProspetto =new string[]{ "(variabile)", "su molti lati (1.08)", "su due lati (1.05)", "su un lato (1.00)", "interno (0.95)"};
		public static string[] _ListofAltezzaInterna =new string[]{ "(variabile)", "eccelsa (1.10)", "ampia (1.05)", "media (1.00)", "scarsa (0.98)", "scarsissima (0.92)"};
		public static string[] _ListofStato =new string[]{ "(variabile)", "ottimo (1.15)", "buono (1.05)", "normale (1.00)", "scarso (0.95)", "scarsissimo (0.90)"};
		public static string[] _ListofClasseEnergetica =new string[]{ "(variabile)", "Classe D-E-F-G (0.9)", "Classe C (1.0)", "Classe B (1.1)", "Classe A (1.2)"};
		public static string[] _ListofFiniture =new string[]{ "(variabile)", "di pregio (1.10)", "buone (1.00)", "medie (0.95)", "scadenti (0.90)"};
		public static string[] _ListofServizi =new string[]{ "(variabile)", "accentuata positivamente (1.3)", "attenuata positivamente (1.15)", "normale (1.00)", "attenuata negativamente (0.95)", "accentuata negativamente (0.90)"};
		public static string[] _ListofImpianti =new string[]{ "(variabile)", "presenti e funzionanti (1.0)", "assenti (0.6)", "parzialmente funzionanti (0.8)"};
		public static string[] _ListofManutenzione =new string[]{ "(variabile)", "ottimo (1.00)", "buono (0.95)", "normale (0.90)", "scarso (0.8)"};

		// sezione solo stima immobiliare
		public static string[] _ListofRiscAutonomo=new string[]{ "(variabile)", "KL=1.02", "KL=1.00", "KL=0.98"};
		/// <summary>
		/// Destination choices with their KD coefficient. getLayout tests the text with
		/// StartsWith("abitazioni") and exact words such as "negozi".
		/// </summary>
		public static string[] _ListofDestinazione =new string[]{ "(variabile)", "abitazioni di lusso (KD=0.75)", "abitazioni normali (KD=1)", "abitazioni economiche (KD=1.25)", "negozi (KD=0.95)", "autorimessa (KD=0.45)", "magazzini (KD=0.30)", "uffici (KD=0.90)", "albergo (KD=0.80)" };
		public static string[] _ListofPosizionePiano =new string[]{  "(variabile)", "piano basso (KP=0.9)", "piano terreno (KP=1.0)", "piano intermedio (KP=1.1)", "piano alto (KP=0.85)", "sottotetto (KP=0.8)", "piano seminterrato (KP=0.75)"};
		public static string[] _ListofFunzionalita;

		#endregion
		
		/// <summary>
		/// utile_netta and esterna have no branch in getSuperficie, so they yield 0.
		/// </summary>
		public enum TipoSuperficie {commerciale, principale, secondaria, ornamento, servizio, utile_lorda, utile_netta, virtuale, virtuale_vani, radiante_vani, muri, esterna };
		public double getSuperficie(TipoSuperficie ts)
		{
			double a = 0;
			string b="";

			// Every surface type reads this unit's room rows. When the component returns null
			// rows, the result is 0 for every type.
			csiDataRow[] objs = component.getCsiDataRows(407, "Unita", Nome);
			if(Object.Equals(objs, null)) return 0;

			if(ts==TipoSuperficie.commerciale) 
			{				
				// The commercial surface is element 1 of the statistics the component returns for
				// the rooms' SupComm, plus SupMuri.
				double[] d=component.getStatisticData(407, "SupComm", "Unita", Nome);
				return d[1]+SupMuri;
			}
			else if(ts==TipoSuperficie.principale)
			{
				foreach(csiDataRow obj in objs)
				{
					b=obj.getS("Tipo");
					// The main surface sums SupVano of Camera, Cucina, Soggiorno, Pranzo and WC
					// rooms.
					if(b.Equals("Camera") || b.Equals("Cucina") || b.Equals("Soggiorno") || b.Equals("Pranzo") || b.Equals("WC"))
						a+=obj.getD("SupVano");
				}
			}
			else if(ts==TipoSuperficie.secondaria)
			{
				foreach(csiDataRow obj in objs)
				{
					b=obj.getS("Tipo");
					// The secondary surface sums service and circulation rooms: Bagno, Corridoio,
					// WC, Ripostiglio, Disimpegno, Scala and Ingresso.
					if(b.Equals("Bagno") || b.Equals("Corridoio") || b.Equals("WC") || b.Equals("Ripostiglio") || b.Equals("Disimpegno") || b.Equals("Scala") || b.Equals("Ingresso"))
						a+=obj.getD("SupVano");
				}
			}
			else if(ts==TipoSuperficie.ornamento)
			{
				foreach(csiDataRow obj in objs)
					if(obj.getS("Tipo").Equals("Balcone") || obj.getS("Tipo").Equals("Loggia") || obj.getS("Tipo").Equals("Portico"))
						a+=obj.getD("SupVano");
			}
			else if(ts==TipoSuperficie.servizio)
			{
				foreach(csiDataRow obj in objs)
					if(obj.getS("Tipo").Equals("Cantina"))
						a+=obj.getD("SupVano");
			}
			else if(ts==TipoSuperficie.utile_lorda)
			{
				foreach(csiDataRow obj in objs)
				{
					b=obj.getS("Tipo");
					// Utile lorda counts every room except Balcone, Loggia and Portico, then adds
					// SupMuri.
					if(!obj.getS("Tipo").Equals("Balcone") && !obj.getS("Tipo").Equals("Loggia") && !obj.getS("Tipo").Equals("Portico"))
						a+=obj.getD("SupVano");
				}
				return a+SupMuri;
			}			
			else if(ts==TipoSuperficie.virtuale_vani)
			{
				// somma delle superfici virtuali dei vani
				foreach(csiDataRow obj in objs) a+=obj.getD("SupVirtuale");
				return a;
			}else
			if(ts==TipoSuperficie.virtuale)
			{
				// somma delle superfici virtuali dei vani * coefficiente globale
				foreach(csiDataRow obj in objs) a+=obj.getD("SupVirtuale");
				return a*CoeffGlobale;
			}else
				if(ts==TipoSuperficie.muri)
			{
					// Walls are derived only when SupUtileLorda is positive: 100 minus 88 of
					// non-ornamental rooms gives 12. Otherwise the result is 0.
					if(SupUtileLorda>0)
					{// calcola muri come la differenza tra la superficie utile lorda e quella calcolata dei vani
						foreach(csiDataRow obj in objs)
						{
							b=obj.getS("Tipo");
							if(!obj.getS("Tipo").Equals("Balcone") && !obj.getS("Tipo").Equals("Loggia") && !obj.getS("Tipo").Equals("Portico"))
								a+=obj.getD("SupVano");
						}
						return SupUtileLorda-a;
					}
			}			
			return a;
		}

		public void updateVars()
		{
			
		}
		public int getNPiani()
		{
			// Adds getNVani over every type 400 floor, so the result is this unit's room count;
			// rooms whose Piano names no existing floor are left out.
			int n=0;
			for(int i=1;i<=this.component.getDataCount(400);i++)
			{
				csiPiano piano=(csiPiano)this.component.getObject(400, i);
				n+=getNVani(piano.Nome);
			}
			return n;
		}
		public int getNVani(string Piano)
		{
            return component.getDataCount(407, "Unita", Nome, "Piano", Piano);
		}
		public bool isAscensore()
		{
			// Reads Ascensore from the first building object (index 1), not from the building
			// named in Edificio; false when there is none.
			csiEdificio edificio=(csiEdificio)this.component.getObject(408, 1);
			if(edificio!=null)
				return edificio.Ascensore;
			else
				return false;			
		}
		public double getVolumeVani()
		{
			double a=0;
			csiDataRow[] objs=component.getCsiDataRows(407, "Unita", Nome);
			if(!Object.Equals(objs, null))
			{
				foreach(csiDataRow obj in objs)
				{
					a+=obj.getD("VolumeVano");
				}	
			}
			return a;
		}
		public double getQuotaPc()
		{			
			// Looks up the floor by the Piano property, whose getter also refreshes the shared
			// lists; 0 when no floor has that name.
			csiPiano piano = (csiPiano)this.component.getObject(400, "Nome", Piano);
			if(!Object.Equals(piano, null)) return piano.quota_pc;
			else return 0;
		}
	}
}
