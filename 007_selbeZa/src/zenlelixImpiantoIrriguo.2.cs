#define NOTDEBUG

using System;
using System.IO;
using System.Data.Odbc;
using System.Collections.Generic;
using System.ComponentModel;

using csiSql;
using csiDraw;

namespace selbeZa
{
	/// <summary>
	/// Definizione della classe csiImpiantoIrriguo.
	/// </summary>
	/// <remarks>
	/// </remarks>
	public class csiImpiantoIrriguo : csiImpianto
	{
		/// <summary>
		/// Categoria <c>progetto</c>
		/// </summary>
		public const string catFattibilita = "F) Fattibilità";

		/// <summary>
		/// Collezione delle condotte irrigue
		/// </summary>
		private csiObject[] condotte = null;

		/// <summary>
		/// Collezione dei pozzetti irrigue
		/// </summary>
		private csiObject[] pozzetti = null;

		/// <summary>
		/// Inizializzazione di un oggetto di tipo csiImpiantoIrriguo.
		/// </summary>
		public csiImpiantoIrriguo(csiComponent component)
			: base(component, 0)
		{
		}

		/// <summary>
		/// Inizializzazione di un oggetto di tipo csiImpiantoIrriguo.
		/// </summary>
		public csiImpiantoIrriguo(csiComponent component, int index)
			: base(component, index)
		{
			// This overload always runs init(), so Efficienza gets its default of 80 when the
			// stored value is zero.
			init();
		}

		/// <summary>
		/// Inizializzazione di un oggetto di tipo csiImpiantoIrriguo.
		/// </summary>
		public csiImpiantoIrriguo(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			// init() runs only on request. Without it, Efficienza keeps whatever the row holds,
			// including zero.
			if (bInit) init();
		}

		/// <summary>
		/// Inizializzazione della classe.
		/// </summary>
		public override void init()
		{
			// The base initialisation runs first so the defaults below act on the loaded
			// variables.
			base.init();
			// This is a static flag on csiEMTrasporto, so it is set for every instance, not
			// just this plant.
			csiEMTrasporto.bLengthAutom = true;

			// Zero is taken as "not set". A stored zero efficiency would also make recalc divide
			// by zero, so it becomes 80 %.
			if (Efficienza == 0) Efficienza = 80;
		}

		/// <summary>
		/// Ritorna i dati per il wizard.
		/// </summary>
		public override object getWizardData()
		{
			return new csiWizardDataImpianto(component);
		}

		/// <summary>
		/// Imposta i dati dal wizard.
		/// </summary>
		public override void setWizardData(object data)
		{
		}

		/// <summary>
		/// Ritorna il nome che compare all'inizio del file dei dati nelle form di editing.
		/// Utilizzato nella generalizzazione.
		/// </summary>
		public override string objectName()
		{
			return "ImpiantoIrriguo";
		}

		/// <summary>
		/// Ritorna il nome che compare all'inizio del file dei dati nelle liste.
		/// Utilizzato nella generalizzazione.
		/// </summary>
		public override string objectListName()
		{
			return "ImpiantiIrriguo";
		}

		/// <summary>
		/// Ritorna il tipo dell'oggetto
		/// </summary>
		/// <returns>Tipo dell'oggetto.</returns>
		/// <remarks>
		/// </remarks>
		public override int csiType()
		{
			return 817;
		}

		/// <summary>
		/// Ritorna l'icona relativa al tipo di oggetto.
		/// </summary>
		public override int getIcon(int mode)
		{
			return 451;
		}

		/// <summary>
		/// Prevede la possibilità di inserimento di nuovi linee all'interno di piani.
		/// </summary>
		public override bool isInsertChildren(int drawmode)
		{
			// New child lines can be inserted only in draw mode 0.
			return drawmode == 0;
		}

		/// <summary>
		/// Legge i valori da un oggetto
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			// Any lookup is answered with the value it was given, unchanged.
			return value;
		}

		/// <summary>
		/// This list is declared here and used nowhere in this class.
		/// </summary>
		private static List<string> _listTree = new List<string>();

		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// With no standard values, the property grid shows no drop-down for a property
				// bound to this converter.
				return null;
			}
		}

		/// <summary>
		/// Lista delle proprietà che non vengono visualizzate durante l'editing.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> list = new List<string>(base.getHideProperties());
			// Modalita stays out of the grid, but calculate still reads it to pick the mode.
			list.Add("Modalita");
			return list.ToArray();
		}

		/// <summary>
		/// Aggiunge i comandi allo scenario.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> comm = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac = new csiActionCommand(component, this);
			// "Disegna" is the only command. The dictionary key is the title, so titles must be
			// unique.
			ac.cmd = (int)csiActionCommand.cmdObject.cmdGeomObjDraw;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Disegna";
			ac.icon = (int)Icone.Icone.DrawObject;
			ac.bDataEditView = true;
			comm.Add(ac.title, ac);
			return comm;
		}

		/// <summary>
		/// Stampa il documento associato all'oggetto.
		/// </summary>
		/// <param name="index">Indice del documento da stampare</param>
		/// <param name="title">Titolo della stampa</param>
		/// <param name="mode">Modalità 0: stampa preview 1: stampa diretta</param>
		public override string printDocument(int index, string title, int mode)
		{
			csiActionCommand ac = new csiActionCommand(component, this);
			string path = component.getOutputPath();
			// The template path is the output path, plus the model extension without its leading
			// character, plus "object.Template.<index>.docx". Each printable index needs its own
			// template file.
			string template = path + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";
			switch (index)
			{
				case 1: ac.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), template, mode); break;
				// Type usage is refreshed before the materials report so the material tables are
				// current.
				case 2: component.UpdateUtilizzoTipologie(); ac.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneMateriali), template, mode); break;
				case 3: ac.PrintProcess(title, new csiPrintDocument.printDocDelegate(printDichiarazioneConformità), template, mode); break;
			}
			// Callers get an empty string whatever the index. An index other than 1, 2 or 3 prints
			// nothing.
			return "";
		}

		/// <summary>
		/// Stampa la relazione di calcolo
		/// </summary>
		public string printRelazioneCalcolo(string template, int mode)
		{
			csiImpiantoGas imp = (csiImpiantoGas)component.getObject(811, 1);
			// The user can stop an uncalculated print here. The empty string then means nothing
			// was produced.
			if (!imp.Calcolato) if (!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?")) return "";

			component.UpdateUtilizzoTipologie();
			// The separate type component, when present, is refreshed as well, so both sources
			// match in the report.
			if (component.cmpTipologie != null) component.cmpTipologie.UpdateUtilizzoTipologie();

			csiPrintDocument pd = new csiPrintDocument(component, imp.objectName(), 1);
			// Mode 0 (preview) uses the configured view format, pdf by default. Any other mode
			// uses the edit format, docx by default.
			if (mode == 0) pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf")); else pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			// The output name is the active file path and name, plus a fixed report title and the
			// chosen extension.
			string fileoutput = component.getActiveFileName(component.activeFileNameFormat.filepath) + component.getActiveFileName(component.activeFileNameFormat.name) + ".Relazione di calcolo." + pd.formatExt;

			pd.open(template);

			// The order matters. Conditional blocks are resolved before blocks and tables are
			// expanded, so removed sections are not expanded. Text conversion and trim run last,
			// on the final content. The setProcess values only drive the progress bar.
			pd.setProcess(30);
			pd.testConditionalBlocks();
			pd.setProcess(50);
			pd.expandBlocks();
			pd.setProcess(60);
			pd.expandTables(true);
			pd.setProcess(80);
			pd.convertText();
			pd.trim();
			pd.setProcess(100);

			pd.close();

			try
			{
				// The rendered file is copied over any existing report, then the temporary output
				// is removed.
				File.Copy(pd.getOutput(), fileoutput, true);
				File.Delete(pd.getOutput());
				return fileoutput;
			}
			catch { return pd.getOutput(); }
		}

		/// <summary>
		/// Stampa la relazione dei materiali
		/// </summary>
		public string printRelazioneMateriali(string template, int mode)
		{
			// This uses the same pipeline as the calculation report, but without the "not
			// calculated" prompt.
			csiPrintDocument pd = new csiPrintDocument(component, "ImpiantoGas", 1);
			if (mode == 0) pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf")); else pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			string fileoutput = component.getActiveFileName(component.activeFileNameFormat.filepath) + component.getActiveFileName(component.activeFileNameFormat.name) + ".Relazione dei materiali." + pd.formatExt;

			pd.open(template);

			pd.setProcess(30);
			pd.testConditionalBlocks();
			pd.setProcess(50);
			pd.expandBlocks();
			pd.setProcess(60);
			pd.expandTables(true);
			pd.setProcess(80);
			pd.convertText();
			pd.trim();
			pd.setProcess(100);

			pd.close();

			try
			{
				File.Copy(pd.getOutput(), fileoutput, true);
				File.Delete(pd.getOutput());
				return fileoutput;
			}
			catch { return pd.getOutput(); }
		}

		/// <summary>
		/// Stampa la dichiarazione di conformità
		/// </summary>
		public string printDichiarazioneConformità(string template, int mode)
		{
			// The conformity declaration skips block expansion and goes straight from conditional
			// blocks to tables.
			csiPrintDocument pd = new csiPrintDocument(component, "DichiarazioneConformità", 1);
			if (mode == 0) pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf")); else pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			string fileoutput = component.getActiveFileName(component.activeFileNameFormat.filepath) + component.getActiveFileName(component.activeFileNameFormat.name) + ".Dichiarazione di conformità." + pd.formatExt;

			pd.open(template);

			pd.setProcess(30);
			pd.testConditionalBlocks();
			pd.setProcess(50);
			pd.expandTables(true);
			pd.setProcess(80);
			pd.convertText();
			pd.trim();
			pd.setProcess(100);

			pd.close();

			try
			{
				File.Copy(pd.getOutput(), fileoutput, true);
				File.Delete(pd.getOutput());
				return fileoutput;
			}
			catch { return pd.getOutput(); }
		}

		/// <summary>
		/// Aggiorna il valore fornito in base ad un cambiamento di un'altra grandezza.
		/// </summary>
		public override bool recalc(string name)
		{
			// Qcalc is recomputed only when one of these four inputs changes. Changing AreaIrrigua
			// alone does not refresh it.
			if (ExtStrings.existsString(name, "Durata;Turno;Consumo;Efficienza"))
			{
				// Vc = area × consumption × rotation days. Example: 1000 m² × 5 mm/day × 2 days =
				// 10000.
				double Vc = AreaIrrigua * Consumo * Turno;
				// Dividing by the watering duration in hours: 10000 / 10 = 1000.
				double Q = Vc / (Durata);
				// Then /1000 × 60: 1000 → 60.
				Q = Q / 1000 * 60;
				// Dividing by efficiency as a fraction raises the requirement: 60 / 0.80 = 75.
				Q = Q / (((double)Efficienza) / 100);
				// The result is stored rounded to 2 decimals.
				setVar("Qcalc", Math.Round(Q, 2));
			}
			return true;
		}

		/// <summary>
		/// Effettua il controllo elementi rispetto le regole. 
		/// </summary>
		/// <returns>Ritorna una lista di messaggi.</returns>
		/// <remarks>
		/// csiObjectMsgLink.Tipo.ok
		/// csiObjectMsgLink.Tipo.warning
		/// csiObjectMsgLink.Tipo.error
		/// </remarks>
		public override List<csiObjectMsgLink> check(int mode)
		{
			// prima fase, effettua il check di tutti gli oggetti
			int[] elems = { 591, 590, 554, 553, 188, 284, 542, 580 };
			component.executeProcessLabel = "Check elementi";
			component.executeProcess = 10;
			component.clearMessages();

			int n_elem = 0;
			// n_elem is the total row count over all checked types. It is used only as the
			// denominator for progress.
			for (int j = 1; j <= elems.Length; j++) n_elem += component.getDataCount(elems[j - 1]);

			csiDrawMode drawmode = new csiDrawMode();

			for (int i = 0, j = 1; j <= elems.Length; j++)
			{
				int n = component.getDataCount(elems[j-1]);
				for (int k = 1; k <= n; k++)
				{
					csiProduct obj = (csiProduct)component.getObject(elems[j-1], k, true);
					// Disabled elements are skipped and not counted in i, so progress may end
					// below 80 when some are disabled.
					if (obj.Disabilitato) continue;
					csiCheck chk = obj.getCheck(csiObject.checkMode.verify);
					// A failed element check is only a warning. The origin/recipient tests below
					// add errors.
					if (!object.Equals(chk, null)) if (!chk.bResult) component.addWarning("Warning: " + obj.getTooltip(drawmode) + " " + chk.status, obj.csiType(), obj.ID);
					// For branches and pipes, identical origin and recipient names are an error.
					if (elems[j-1] == 554)	// diramazioni
					{
						if (obj.getVarS("Origine").Equals(obj.getVarS("Recapito"))) component.addError(new csiObjectMsgLink("La diramazione " + obj.getName()+" ha origine e recapito coincidenti", obj.csiType(), obj.ID));
					}
					else if (elems[j-1] == 188)
					{
						if (obj.getVarS("Origine").Equals(obj.getVarS("Recapito"))) component.addError(new csiObjectMsgLink("La condotta " + obj.getName()+" ha origine e recapito coincidenti", obj.csiType(), obj.ID));
					}
					i++;
					component.executeProcessLabel = "Check elementi (" + i.ToString() + "/" + n_elem.ToString() + ")";
					// Progress goes from 10 to 80 over the elements. Example: 5 of 10 checked
					// gives 10 + 35 = 45.
					component.executeProcess = 10+System.Convert.ToInt16(((double)i / (double)n_elem) * 100 * 0.7);
				}
				// The summary line for each type uses the list name of that type's first object,
				// and appears only when rows exist.
				if (n > 0) component.addMessage(component.getObject(elems[j-1]).objectListName() + " n." + n.ToString());
			}

			// check dei pozzi e delle sorgenti (deve esistere solo un serbatoio o una sorgente)
			int ns = component.getDataCount(591);
			component.executeProcessLabel = "Check consegna(" + ns.ToString() + ")";
			// Exactly one delivery point or tank is expected. Zero or several both raise the
			// warning.
			if (!(ns == 1)) component.addWarning("Warning: deve esistere una consegna o un serbatoio");
			
			// Conteggio di warning ed errori
			int cnt_w = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
			int cnt_e = component.getCountMessages(csiObjectMsgLink.Tipo.error);
			// Every warning and error in the collection is counted, including those added above.
			if ((cnt_w > 0) || (cnt_e > 0)) component.addWarning("WARNING(" + cnt_w.ToString() + ") ERROR(" + cnt_e.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
			else component.addWarning("Controllo elementi di progetto superato");

			component.executeProcessLabel = "Controllo effettuato";
			component.executeProcess = 100;
			return component.messages;
		}

		/// <summary>
		/// Resets Qo on the pipes loaded by the last calculate. It does nothing before the first
		/// run.
		/// </summary>
		public void initRisultati()
		{
			if (condotte != null)
				for (int j = 1; j <= condotte.Length; j++)
				{
					condotte[j-1].setVar("Qo", 0);
				}
		}

		/// <summary>
		/// Metodo di calcolo vero e proprio
		/// </summary>
		public override List<csiObjectMsgLink> calculate(int mode)
		{
			// Calcolato is cleared first. If an exception interrupts the run, the plant stays
			// marked as not calculated.
			Calcolato = false;
			component.clearMessages();
			component.addMessage("#GAS");
			component.addMessage("#CALCOLO FABBISOGNO PORTATE IRRIGUE");
			component.executeProcessLabel = "Calcolo fabbisogno portate irrigue";
			component.executeProcess = 10;

			int tot_linee = 0;
			string srvPress = "OK";
			int modalita = 0;
			// Only "Schema" changes the mode value, to 4. Any other text leaves 0.
			if (Modalita.Equals("Schema")) modalita = 4;

			// The pipe array is kept in the field so initRisultati can reset it later.
			condotte = component.getObjects(295, true);
			csiTerritorio territorio = (csiTerritorio)component.getTerritorio();
			if (condotte != null)
				foreach (csiCondottaIrrigua l in condotte)
				{
					// The origin may be a delivery, a tank or a node element. The recipient may
					// only be a node element.
					csiProduct origine = (csiProduct)component.getElementoByLinkName(new int[] { 591, 590, 284 }, l.Origine);
					if (origine == null) { component.addWarning("Non esiste: <" + l.Origine + "> nella condotta: " + l.Nome); continue; }
					csiProduct recapito = (csiProduct)component.getElementoByLinkName(new int[] { 284 }, l.Recapito);
					if (recapito == null) { component.addWarning("Non esiste: <" + l.Recapito  + "> nella condotta: " + l.Nome); continue; }
					component.addWarning("Impossibile inserire la condotta: " + l.Nome); continue;
				}

			component.addMessage(tot_linee.ToString() + " linee di gas");

			int n_err = component.getCountMessages(csiObjectMsgLink.Tipo.error);
			Log.stop();
			// The log is stopped and saved before the result section, whatever the error count.
			Log.save();
			// The result section runs only when no errors were recorded. Warnings do not block it.
			if (n_err == 0)
			{
				component.executeProcessLabel = "Calcolo perdite di carico nelle tubazioni";
				component.addMessage("#ELENCO CONDOTTE");
				component.addMessage("#PRESSIONI ALLE UTENZE");
				component.executeProcessLabel = "Verifica pressioni alle utenze";
				setVar("Verifica", srvPress);
			}

			component.executeProcess = 100;
			component.executeProcessLabel = "";
			int cnt_w = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
			int cnt_e = component.getCountMessages(csiObjectMsgLink.Tipo.error);
			if ((cnt_w > 0) || (cnt_e > 0)) component.addWarning("WARNING(" + cnt_w.ToString() + ") ERROR(" + cnt_e.ToString() + "): sono presenti warning/errori");
			else component.addWarning("Verifica eseguita: " + srvPress);
			// Calcolato is set even when warnings or errors were reported.
			Calcolato = true;
			return component.messages;
		}

		/// <summary>
		/// Portata disponibile alla presa
		/// </summary>
		[SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
		[DisplayName("Portata disponibile"), Description("Portata disponibile alla presa"), Category("F) Fattibilità")]
		public double Qdisp { get { return getVarD("Qdisp"); } set { setVarD("Qdisp", value); } }

		/// <summary>
		/// Consumo
		/// </summary>
		[SdMAttribute(uSdM.mm_gg, uSdM.mm_gg)]
		[DisplayName("Consumo"), Description("Massimo consumo idrico della coltura"), Category("F) Fattibilità")]
		public double Consumo { get { return getVarD("Consumo"); } set { setVarD("Consumo", value); } }

		/// <summary>
		/// Turno
		/// </summary>
		[SdMAttribute(uSdM.gg, uSdM.gg)]
		[Description("Turno"), Category("F) Fattibilità")]
		public int Turno { get { return getVarI("Turno"); } set { setVarI("Turno", value); } }

		/// <summary>
		/// Durata
		/// </summary>
		[SdMAttribute(uSdM.ore, uSdM.ore)]
		[Description("Durata"), Category("F) Fattibilità")]
		public int Durata { get { return getVarI("Durata"); } set { setVarI("Durata", value); } }

		/// <summary>
		/// Efficienza dell'impianto 
		/// </summary>
		[Description("Efficienza dell'impianto in %"), Category("F) Fattibilità")]
		public int Efficienza { get { return getVarI("Efficienza"); } set { setVarI("Efficienza", value); } }

		/// <summary>
		/// Portata calcolata della linea di trasporto 
		/// </summary>
		[SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
		[DisplayName("Portata calcolata"), Description("Portata calcolata"), Category("F) Fattibilità")]
		public double Qcalc { get { return getVarD("Qcalc"); } set { setVarD("Qcalc", value); } }

		/// <summary>
		/// Numero aree irrigue nell'impianto
		/// </summary>
		[DisplayName("Aree irrigue"), Description("Numero aree irrigue"), Category("E) Elementi")]
		public int AreeIrrigue { get { return setVarI("AreeIrrigue", component.getDataCount(383)); } }

		/// <summary>
		/// Area irrigua dell'impianto
		/// </summary>
		[SdMAttribute(uSdM.mq, uSdM.ftsq)]
		[DisplayName("Area irrigua"), Description("Area irrigua"), Category("E) Elementi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double AreaIrrigua
		{
			// Reading the area also writes it into the "AreaIrrigua" variable, so the stored copy
			// follows the current areas.
			get
			{
				double[] data = component.getStatisticData2(383, "SupArea");
				// Index 1 of the statistics array is used. A null array or one with a single entry
				// gives zero.
				if ((data != null) && (data.Length > 1)) return setVarD("AreaIrrigua", data[1]);
				else return setVarD("AreaIrrigua", 0);
			}
		}

		/// <summary>
		/// Numero irrigatori nell'impianto
		/// </summary>
		[Description("Numero di irrigatori"), Category("E) Elementi")]
		public int Irrigatori { get { return setVarI("Irrigatori", component.getDataCount(647)); } }

		/// <summary>
		/// Numero di settori con area all'interno
		/// </summary>
		[Description("Numero di settori"), Category("E) Elementi")]
		public int Settori { get { return setVarI("Settori", component.getDataCount(3322)); } }

		/// <summary>
		/// Numero condotte irrigue nell'impianto
		/// </summary>
		[Description("Numero di condotte"), Category("E) Elementi")]
		public int Condotte { get { return setVarI("Condotte", component.getDataCount(295)); } }

		/// <summary>
		/// Lunghezza totale linee
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza condotte"), Description("Lunghezza totale delle condotte"), Category("E) Elementi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double LenCondotte		// m lineari
		{
			get
			{
				double[] data = component.getStatisticData2(295, "Lunghezza");
				// Same rule as AreaIrrigua: the length comes from index 1 of the statistics, or
				// zero when it is missing.
				if ((data != null) && (data.Length> 1)) return setVarD("LenCondotte", data[1]);
				else return setVarD("LenCondotte", 0);
			}
		}

		/// <summary>
		/// Verifica pressioni alle utenze
		/// </summary>
		[Description("Verifica"), Category("R) Risultati")]
		public string Verifica { get { return getVarS("Verifica"); } }
	}
}
