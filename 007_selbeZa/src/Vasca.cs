using System;
using System.ComponentModel;
using System.Collections.Generic;
using csiSql;

namespace selbeZa
{
	/// <summary>
	/// Definizione della classe csiVascaLaminazione.
	/// </summary>
	/// <remarks>
	/// </remarks>
	public class csiVascaLaminazione : csiVasca
	{
		/// <summary>
		/// Categoria <c>Scarico</c>
		/// </summary>
		public const string catScarico = "H) Scarico";
		/// <summary>
		/// Categoria <c>Scarico</c>
		/// </summary>
		public const string catScaricoR = "H.1) Luce rettangolare";
		/// <summary>
		/// Categoria <c>Scarico</c>
		/// </summary>
		public const string catScaricoC = "H.2) Luce circolare";
		/// <summary>
		/// Categoria <c>Calcolo</c>
		/// </summary>
		public const string catCalcolo = "K) Calcolo";

		/// <summary>
		/// Inizializzazione di un oggetto di tipo csiVascaLaminazione.
		/// </summary>
		public csiVascaLaminazione(csiComponent component)
			: base(component)
		{
		}

		/// <summary>
		/// Inizializzazione di un oggetto di tipo csiVascaLaminazione.
		/// </summary>
		public csiVascaLaminazione(csiComponent component, int index)
			: base(component, index)
		{
		}

		/// <summary>
		/// Inizializzazione di un oggetto di tipo csiVascaLaminazione.
		/// </summary>
		public csiVascaLaminazione(csiComponent component, int index, bool bInit)
			: base(component, index, bInit)
		{
			// The flag is also passed to the base constructor, so init may run at both levels.
			if (bInit) init();
		}

		/// <summary>
		/// Valori di default.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			// The style name is set after the base defaults so it overrides them.
			setVar("Stile", "VascaLaminazione");
		}

		/// <summary>
		/// Inizializzazione della classe.
		/// </summary>
		public override void init()
		{
			base.init();
		}

		/// <summary>
		/// Ritorna il nome che compare all'inizio del file dei dati nelle form di editing.
		/// Utilizzato nella generalizzazione.
		/// </summary>
		public override string objectName()
		{
			return "VascaLaminazione";
		}

		/// <summary>
		/// Ritorna il nome che compare all'inizio del file dei dati nelle liste.
		/// Utilizzato nella generalizzazione.
		/// </summary>
		public override string objectListName()
		{
			return "VascaLaminazione";
		}

		/// <summary>
		/// Ritorna il tipo dell'oggetto
		/// </summary>
		public override int csiType()
		{
			return 649;
		}

		/// <summary>
		/// Ritorna l'icona relativa al tipo di oggetto.
		/// </summary>
		public override int getIcon(int mode)
		{
			return (int)Icone.Icone2.VascaLaminazione;
		}

		/// <summary>
		/// Ritorna la stringa (tooltip) che rappresenta il nodo
		/// </summary>
		public override string getTooltip(csiDrawMode mode)
		{
			string stringa = "Vasca " + Nome;
			// Volume is printed with up to 2 decimals, e.g. 12.5 → "12.5".
			stringa += "\r\nV= " + Volume.ToString("0.##") + " mc";
			// The discharge line appears only after a positive flow has been computed.
			if (Qscar > 0) stringa += "\r\nQscaricata= " + Qscar.ToString("0.##") + " l/s";
			return stringa;
		}

		/// <summary>
		/// Lista delle proprietà che non vengono visualizzate durante l'editing.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> list = new List<string>(base.getHideProperties());
			list.AddRange(new string[] { "Tipologia", "Piano" });
			return list.ToArray();
		}

		/// <summary>
		/// Determina se l'oggetto è visibile o meno nella vista graoa
		/// </summary>
		public override bool isEnabledInView(csiObject view)
		{
			// In view type 400, the tank is shown only on a plan marked as external. Every other
			// view shows it.
			if (view.csiType() == 400) return ((csiPiano)view).bEsterno;
			else return true;
		}

		/// <summary>
		/// Aggiunge i comandi allo scenario.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> comm = base.getCommands();

			csiActionCommand ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			// The command number is one past the inherited commands, so it does not clash with
			// base numbering.
			ac.cmd = comm.Count + 1;
			ac.ot_type = csiType();
			ac.icon = (int)Icone.Icone.CalcolaStrutture;
			ac.bDataEditView = true;
			ac.bDataListView = true;
			ac.bCADView = true;
			ac.title = "Verifica";
			comm.Add(ac.title, ac);
			return comm;
		}

		/// <summary>
		/// Imposta le colonne della lista.
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				// Columns are set only for list command 1 and modes 0 and 1. Higher modes keep
				// their own columns.
				if (!(ac.mode > 1)) ac.columns = "Nome;Superficie;Volume;LivelloMax;Qscar";
			}
			return ac;
		}

		/// <summary>
		/// Esegue il comando di verifica della vasca.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			if (key.Equals("Verifica"))
			{
				// The storage record is matched to the tank by name and created if missing.
				// Renaming the tank breaks the link to an existing record.
				csiLaminazioneInvaso invaso = (csiLaminazioneInvaso)component.getObject(620, "Nome", Nome);
				if (invaso == null) invaso = csiLaminazioneInvaso.add(component, Nome);
				if (invaso != null)
				{
					// A zero value counts as unset and gets a default (Ts 60, passo 1, Tp 10).
					// Values already entered are kept.
					if (invaso.Ts == 0) invaso.Ts = 60;
					if (invaso.passo == 0) invaso.passo = 1;
					if (invaso.Tp == 0) invaso.Tp = 10;
					csiLeggePioggia legge = (csiLeggePioggia)component.getObject(3122, 1);
					// The rainfall law used is always the first object of its type. Without one,
					// the storage is not filled.
					if (legge != null) invaso.fill(legge);
					invaso.FormaInvaso = Forma;
					invaso.LungInvaso = Lunghezza;
					invaso.LargInvaso = Larghezza;
					invaso.HmaxInvaso = LivelloMax;
					invaso.Dinvaso = Diametro;
					// Catchment data is gathered only for the "fgn" extension. Other projects just
					// receive the geometry.
					if (getExt().Equals("fgn"))
					{
						csiObject[] links = getLinks(115, 1, 1);
						if (links.Length == 0) csiActionCommand.ShowMessage(component, this, "La vasca non è collegata a nessun collettore");
						else
						{
							// The totals restart from zero so repeated checks do not pile up.
							invaso.Stot = 0;
							invaso.Phi = 0;
							// Tc starts from the first link and keeps the smallest tc among the
							// links.
							invaso.Tc = links[0].getVarD("Tc");
							foreach (csiObject link in links)
							{
								csiCollettoreScarico coll = link as csiCollettoreScarico;
								// SumAc is scaled by 10000 when added to Stot, but unscaled in the
								// Phi sum.
								invaso.Stot += coll.SumAc * 10000;
								invaso.Phi += coll.SumAc * coll.Phi;
								if (coll.tc < invaso.Tc) invaso.Tc = coll.tc;
							}
							// The division is skipped when the area is zero, to avoid dividing by
							// zero.
							if (invaso.Stot != 0) invaso.Phi /= invaso.Stot;
							csiActionCommand.ShowDataEdit(component, this, 620, invaso.ID);
						}
					}
				}
				return true;
			}
			else return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public new static csiVascaLaminazione add(csiComponent component, string Nome, double x, double y, double z)
		{
			//This method is used to insert a row in a table

			csiVascaLaminazione vsc = new csiVascaLaminazione(component, 0);
			vsc.createDataRow();
			vsc.setDefault();
			// An empty name keeps the default name from setDefault.
			if (!Nome.Equals("")) vsc.Nome = Nome;
			vsc.X = x;
			vsc.Y = y;
			vsc.Z = z;

			// The object is registered only after its row, defaults and position are set.
			component.addNewObject(vsc);
			return vsc;
		}

		/// <summary>
		/// Volume della vasca
		/// </summary>
		public override double getVolume()
		{
			// Volume = area × (max level − min level). Example: 20 m² × (2.5 − 0.5) = 40.
			return getSuperficie() * (LivelloMax - LivelloMin);
        }

        /// <summary>
        /// Calcola la portata in uscita e la assegna alla vasca.
        /// </summary>
        public double calcQscar()
        {
            double Qo = 0;
            if (getExt() == "fgn") // invaso
            {
                csiLaminazioneInvaso invaso = (csiLaminazioneInvaso)component.getObject(620, "Nome", Nome);
                if (invaso != null)
                {
                    // The storage outflow at the current level is multiplied by 1000.
                    Qo = invaso.calcQu(Livello) * 1000;
				}
            }
            // Outside "fgn" projects, or with no matching storage record, the result is zero.
            return Qo;
		}

		/// <summary>
		/// Livello della vasca
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Livello della vasca"), Category("G) Geometria")]
		public double Livello { get { return getVarD("Livello"); } set { setVar("Livello", value); } }

		/// <summary>
		/// Livello minimo della vasca
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Livello minimo"), Description("Livello minimo della vasca"), Category("G) Geometria")]
		public double LivelloMin { get { return getVarD("LivelloMin"); } set { setVar("LivelloMin", value); } }

		/// <summary>
		/// Livello massimo della vasca
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Livello massimo"), Description("Livello massimo della vasca"), Category("G) Geometria")]
		public double LivelloMax { get { return getVarD("LivelloMax"); } set { setVar("LivelloMax", value); } }

		/// <summary>
		/// Portata scaricata
		/// </summary>
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[DisplayName("Portata scaricata"), Description("Portata scaricata"), Category("K) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qscar { get { return getVarD("Qscar"); } set { setVar("Qscar", value); } }

		public static string[] _ListofFormaLuce = new string[] { "Rettangolare", "Circolare" };

		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only FormaLuce offers a fixed list. Other properties get no drop-down.
				if (context.PropertyDescriptor.Name.Equals("FormaLuce")) return new TypeConverter.StandardValuesCollection(csiVascaLaminazione._ListofFormaLuce);
				else return null;
			}
		}
	}

	/// <summary>
	/// A cost centre is keyed by Nome and bills against the DARE and AVERE variables.
	/// </summary>
	public class csiCentroCosto : csiObject, IBill
	{
		/// <summary>
		/// Categoria <c>Generale</c>
		/// </summary>
		private const string catGenerale = "A) Generale";
		/// <summary>
		/// Inizializzazione di un oggetto di tipo csiCentroCosto.
		/// </summary>
		public csiCentroCosto(csiComponent component)
			: base(component, 0)
		{

		}
		/// <summary>
		/// Crea un nuovo oggetto considerando l'indice fornito.
		/// </summary>
		/// <remarks>
		/// Se l'indice = 0 viene creato un nuovo oggetto puro.
		/// Se l'indice > 0 le variabili vengono riempite avendo come riferimento la tabella con indice corrispondente.
		/// </remarks>
		public csiCentroCosto(csiComponent component, int index)
			: base(component, index)
		{

		}
		/// <summary>
		/// Crea un nuovo oggetto considerando l'indice fornito.
		/// </summary>
		/// <remarks>
		/// Se l'indice = 0 viene creato un nuovo oggetto puro.
		/// Se l'indice > 0 le variabili vengono riempite avendo come riferimento la tabella con indice corrispondente.
		/// </remarks>
		public csiCentroCosto(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			
		}

		public override string objectName()
		{
			return "CentroCosto";
		}

		public override string objectListName()
		{
			return "CentriCosto";
		}

		public override int csiType()
		{
			return 129;
		}

		public override string getPropKeyName()
		{
			return "Nome";
		}

		public override int getIcon(int mode)
		{
			return (int)Icone.Icone2.Books;
		}

		/// <summary> 
		/// Effettua una copia dell'oggetto, però senza le liste di appaalto
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			// The cast needs a cost centre. Only name and description are copied.
			csiCentroCosto pr = (csiCentroCosto)csiObj;

			this.Nome = pr.Nome;
			this.Descrizione = pr.Descrizione;
		}

		/// <summary>
		/// Effettua il check dell'oggetto
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			//new value
			if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", this.Nome) > 0))
				return csiCheck.getFalse("Codice già esistente");
			else if (Nome.Equals("")) return csiCheck.getFalse("Codice non assegnato");
			else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");

			return csiCheck.getTrue();
		}

		public override string ToString()
		{
			return this.Descrizione;
		}

		/// <summary>
		/// Determina se l'elemento può caricare dei dati esternamente dal DB.
		/// </summary>
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		/// <summary>
		/// Determina se l'elemento può salvare dei dati esternamente dal DB.
		/// </summary>
		public override bool canSaveExternalData(int mode)
		{
			return true;
		}

		public static csiCentroCosto add(csiComponent component, string Nome, string Descrizione)
		{
			// Adding with an existing name returns the existing cost centre and leaves its
			// description unchanged.
			csiCentroCosto prd = (csiCentroCosto)component.getObject(129, "Nome", Nome);

			if (prd == null)
			{
				prd = new csiCentroCosto(component, 0);
				prd.createDataRow();
				prd.setDefault();
				prd.Nome = Nome;
				prd.Descrizione = Descrizione;
				component.addNewObject(prd);
			}
			return prd;
		}

		public string getBillName()
		{
			return Nome;
		}

		public string getVarDARE()
		{
			return "DARE";
		}
		public string getVarAVERE()
		{
			return "AVERE";
		}

		[Description("Nome"), Category("A) Generale")]
		public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

		[Description("Descrizione"), Category("A) Generale")]
		public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

	}

	/// <summary>
	/// A current account is keyed by Nome, and can refer to an official account through
	/// Riferimento.
	/// </summary>
	public class csiContoCorrente : csiObject, IBill
	{
		/// <summary>
		/// Categoria <c>Generale</c>
		/// </summary>
		private const string catGenerale = "A) Generale";
		/// <summary>
		/// Inizializzazione di un oggetto di tipo csiContoCorrente.
		/// </summary>
		public csiContoCorrente(csiComponent component)
			: base(component, 0)
		{

		}
		/// <summary>
		/// Crea un nuovo oggetto considerando l'indice fornito.
		/// </summary>
		/// <remarks>
		/// Se l'indice = 0 viene creato un nuovo oggetto puro.
		/// Se l'indice > 0 le variabili vengono riempite avendo come riferimento la tabella con indice corrispondente.
		/// </remarks>
		public csiContoCorrente(csiComponent component, int index)
			: base(component, index)
		{

		}
		/// <summary>
		/// Crea un nuovo oggetto considerando l'indice fornito.
		/// </summary>
		/// <remarks>
		/// Se l'indice = 0 viene creato un nuovo oggetto puro.
		/// Se l'indice > 0 le variabili vengono riempite avendo come riferimento la tabella con indice corrispondente.
		/// </remarks>
		public csiContoCorrente(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			
		}

		public override string objectName()
		{
			return "ContoCorrente";
		}

		public override string objectListName()
		{
			return "ContiCorrenti";
		}

		public override int csiType()
		{
			return 294;
		}

		public override string getPropKeyName()
		{
			return "Nome";
		}

		public override int getIcon(int mode)
		{
			return (int)Icone.Icone2.BillManager;
		}

		/// <summary> 
		/// Effettua una copia dell'oggetto, però senza le liste di appaalto
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			csiContoCorrente pr = (csiContoCorrente)csiObj;

			this.Nome = pr.Nome;
			this.Descrizione = pr.Descrizione;
			this.Riferimento = pr.Riferimento;
		}

		/// <summary>
		/// Effettua il check dell'oggetto
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			//new value
			if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", this.Nome) > 0))
				return csiCheck.getFalse("Codice già esistente");
			else if (Nome.Equals("")) return csiCheck.getFalse("Codice non assegnato");
			else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");

			return csiCheck.getTrue();
		}

		public override string ToString()
		{
			return this.Descrizione;
		}

		/// <summary>
		/// Determina se l'elemento può caricare dei dati esternamente dal DB.
		/// </summary>
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		/// <summary>
		/// Determina se l'elemento può salvare dei dati esternamente dal DB.
		/// </summary>
		public override bool canSaveExternalData(int mode)
		{
			return true;
		}

		public static csiContoCorrente add(csiComponent component, string Nome, string Descrizione)
		{
			// Like the cost centre: an existing name returns the stored account without updating
			// it.
			csiContoCorrente prd = (csiContoCorrente)component.getObject(294, "Nome", Nome);

			if (prd == null)
			{
				prd = new csiContoCorrente(component, 0);
				prd.createDataRow();
				prd.setDefault();
				prd.Nome = Nome;
				prd.Descrizione = Descrizione;
				component.addNewObject(prd);
			}
			return prd;
		}

		/// <summary>
		/// Aggiunge i comandi allo scenario.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// No own commands, so every action goes to the base class.
			Dictionary<string, csiActionCommand> comm = new Dictionary<string, csiActionCommand>();
			return comm;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		[Description("Nome"), Category("A) Generale")]
		public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

		[Description("Descrizione"), Category("A) Generale")]
		public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

		[Description("Eventuale riferimento ad un conto ufficiale"), Category("A) Generale")]
		public string Riferimento { get { return getVarS("Riferimento"); } set { setVar("Riferimento", value); } }

		public string getBillName()
		{
			return Nome;
		}

		public string getVarDARE()
		{
			return "DARE";
		}
		public string getVarAVERE()
		{
			return "AVERE";
		}
	}
}
