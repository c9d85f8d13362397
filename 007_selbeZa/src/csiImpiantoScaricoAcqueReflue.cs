/*
 * Represents a wastewater drainage plant that rebuilds its floors and drainage elements from
 * wizard data, checks the elements it holds, computes their flows and prints reports. calculate
 * validates every enabled element and links branches, columns and collectors into a DefNet network
 * by their link names. It runs CalculateQ, then turns each segment's result into a flow k·√Q and
 * adds column and collector flows into the sewer pits that receive them. The "tipo.nome" helpers
 * resolve or validate the string references stored on branches, columns and collectors. Settings
 * persist through getVar/setVar, and GradoRiempCollettori also updates a static fill coefficient
 * that all collectors share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;

namespace selbeZa
{
	public class csiImpiantoScaricoAcqueReflue: csiImpianto
	{
		/// <summary>
		/// These arrays hide the base-class lists with the same names and supply the drop-down
		/// values that objStringConverter returns for each property.
		/// </summary>
		new public static string[] _ListofRiempCollettori = new string[] { "0.5", "0.7" };
		new public static string[] _ListofSistema = new string[] { "Sistema I", "Sistema II", "Sistema IV" };
		new public static string[] _ListofVentilazioneColonne = new string[] { "primaria", "secondaria" };
		new public static string[] _ListofVentilazioneDiramazioni = new string[] { "senza ventilazione", "con ventilazione" };
		new public static string[] _ListofRaccordiColonne = new string[] { "braga a squadra", "braga ad angolo" };

		/// <summary>
		/// Uses index 0 when no index is given.
		/// </summary>
		public csiImpiantoScaricoAcqueReflue(csiComponent component)
			: base(component, 0)
		{
		}

		public csiImpiantoScaricoAcqueReflue(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiImpiantoScaricoAcqueReflue(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
		}

		public override object getWizardData()
		{
			// Builds new wizard data from the component each time, so the wizard starts from the
			// component's current contents.
			return new csiWizardDataImpianto(this.component);
		}

		public override void setWizardData(object data)
		{
			// The mode is stored first because the schema branch below reads Modalita back to
			// decide whether to add columns and pits.
			csiWizardDataImpianto data1 = (csiWizardDataImpianto)data;
			if (data1.mode == csiWizardDataImpianto.modalita.schema)
				setVar("Modalita", "Schema");
			else
				setVar("Modalita", "Modello");

			// Every existing floor, column, collector, branch, fixture and pit is removed, so
			// running the wizard replaces the plant's contents instead of adding to them.
			component.clearData(csiPiano._csiType);
			component.clearData(407);
			component.clearData(csiColonnaScarico._csiType);
			component.clearData(csiCollettoreScarico._csiType);
			component.clearData(csiDiramazioneScarico._csiType);
			component.clearData(csiIdrosanitario._csiType);
			component.clearData(csiPozzettoFogna._csiType);

			for (int i = 1; i <= data1.NumPiani; i++)
			{
				// Floors are named from 1 up, but the first floor is renamed: with NumPiani = 3
				// this creates PianoTerra, Piano1 and Piano2.
				string strNome = "Piano" + (i - 1).ToString();
				if (i == 1)
					strNome = "PianoTerra";
				csiPiano.add(component, strNome); 
			}
			// Only schema mode adds columns and pits; model mode leaves just the floors.
			if (Modalita.Equals("Schema"))
			{
				for (int i = 1; i <= data1.NumColonneScarico; i++)
				{
					csiColonnaScarico.addToSchema(this.component, "");
				}
				csiPozzettoFogna.addsToSchema(this.component);
			}
		}

		public override string objectName()
		{
			return "ImpiantoScaricoAcqueReflue";
		}

		public override string objectListName()
		{
			return "ImpiantiReflui";
		}

		public override int csiType()
		{
			return 805;
		}

		public override int getIcon(int mode)
		{
			return 177;
		}

		/// <summary>
		/// Recupera l'idrosanitario dalla stringa corrispondente "tipo.nome"
		/// </summary>
		public csiIdrosanitario getIdrosanitario(string sanitario)
		{
			// The unassigned placeholder resolves to no fixture.
			if (sanitario.Equals("(non assegnato)")) return null;

			// A reference must split into exactly type and name; "Lavabo.L1" gives
			// ["Lavabo","L1"], while a name containing a further dot gives three parts and returns
			// null.
			string[] strValue = sanitario.Split('.');
			if (strValue.Length != 2) return null;
			int csiTypeIdrosanitario = 0;
			string strName = strValue[1];
			// WC and Lavatrice are matched by prefix, so variants such as "WCsospeso" also
			// resolve; the length tests keep Substring from throwing on shorter type strings.
			if (strValue[0].Length > 1 && (strValue[0].Substring(0, 2).Equals("WC")))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Bidet"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Lavabo"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Vasca"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Lavello"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Doccia"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Lavastoviglie"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Length > 8 && (strValue[0].Substring(0, 9).Equals("Lavatrice")))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			// Every accepted type maps to the same fixture type, so the lookup is by name only; an
			// unknown type leaves 0 and returns null.
			if (csiTypeIdrosanitario != 0)
				return (csiIdrosanitario)component.getObject(csiTypeIdrosanitario, "Nome", strName);
			else
				return null;
		}

		/// <summary>
		/// Recupera il raccordo dalla stringa corrispondente "tipo.nome"
		/// </summary>
		public csiRaccordoScarico getRaccordoScarico(string strNome)
		{
			// Only references whose type part is exactly "RaccordoScarico" resolve; anything else,
			// including fixtures and columns, returns null.
			if (strNome.Equals("(non assegnato)")) return null;

			string[] strValue = strNome.Split('.');
			if (strValue.Length != 2) return null;
			if (strValue[0].Equals("RaccordoScarico"))
				return (csiRaccordoScarico)component.getObject(csiRaccordoScarico._csiType, "Nome", strValue[1], false);
			else
				return null;
		}

		/// <summary>
		/// Recupera la colonna dalla stringa corrispondente "tipo.nome"
		/// </summary>
		public csiColonnaScarico getColonnaScarico(string strNome)
		{
			// Only references whose type part is exactly "ColonnaScarico" resolve to a column.
			if (strNome.Equals("(non assegnato)")) return null;

			string[] strValue = strNome.Split('.');
			if (strValue.Length != 2) return null;
			if (strValue[0].Equals("ColonnaScarico"))
				return (csiColonnaScarico)component.getObject(csiColonnaScarico._csiType, "Nome", strValue[1]);
			else
				return null;
		}

		/// <summary>
		/// Verifica l'origine di una diramazione dalla stringa corrispondente "tipo.nome"
		/// </summary>
		public bool checkOrigine(string origine)
		{
			// An unassigned origin passes this check, but calculate still reports it as incorrect,
			// because neither getIdrosanitario nor getRaccordoScarico resolves the placeholder.
			if (origine.Equals("(non assegnato)")) return true;

			string[] strValue = origine.Split('.');
			if (strValue.Length != 2) return false;
			int csiTypeIdrosanitario = 0;
			string strName = strValue[1];
			// An origin may be a network node (column, trap box, pit, fitting) or any fixture type
			// that getIdrosanitario also accepts.
			if (strValue[0].Equals("ColonnaScarico"))
				csiTypeIdrosanitario = csiColonnaScarico._csiType;
			else if (strValue[0].Equals("CassettaSifonata"))
				csiTypeIdrosanitario = csiCassettaSifonata._csiType;
			else if (strValue[0].Equals("PozzettoFogna"))
				csiTypeIdrosanitario = csiPozzettoFogna._csiType;
			else if (strValue[0].Equals("RaccordoScarico"))
				csiTypeIdrosanitario = csiRaccordoScarico._csiType;
			else if (strValue[0].Length > 1 && (strValue[0].Substring(0, 2).Equals("WC")))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Bidet"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Lavabo"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Vasca"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Doccia"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Lavello"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Equals("Lavastoviglie"))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			else if (strValue[0].Length > 8 && (strValue[0].Substring(0, 9).Equals("Lavatrice")))
				csiTypeIdrosanitario = csiIdrosanitario._csiType;
			// The origin exists when at least one element of the matched type carries that name.
			if (csiTypeIdrosanitario != 0)
				return component.getDataCount(csiTypeIdrosanitario, "Nome", strName) > 0;
			else
				return false;
		}

		/// <summary>
		/// Verifica il recapito di una diramazione dalla stringa corrispondente "tipo.nome"
		/// </summary>
		public bool checkRecapito(string recapito)
		{
			// Unlike an origin, an unassigned destination is invalid.
			if (recapito.Equals("(non assegnato)")) return false;

			string[] strValue = recapito.Split('.');
			if (strValue.Length != 2) return false;
			int csiTypeIdrosanitario = 0;
			// Only the four network node types can receive a branch or collector; fixture types
			// fall through to false.
			if (strValue[0].Equals("ColonnaScarico"))
				csiTypeIdrosanitario = csiColonnaScarico._csiType;
			else if (strValue[0].Equals("CassettaSifonata"))
				csiTypeIdrosanitario = csiCassettaSifonata._csiType;
			else if (strValue[0].Equals("PozzettoFogna"))
				csiTypeIdrosanitario = csiPozzettoFogna._csiType;
			else if (strValue[0].Equals("RaccordoScarico"))
				csiTypeIdrosanitario = csiRaccordoScarico._csiType;
			if (csiTypeIdrosanitario != 0)
				return component.getDataCount(csiTypeIdrosanitario, "Nome", strValue[1]) > 0;
			else
				return false;
		}

		/// <summary>
		/// Verifica che l'elemento2 sia a monte dell'elemento1
		/// </summary>
		public bool isMonte(ICsiElementoImpianto elem1, ICsiElementoImpianto elem2)
		{
			// Walks downstream from elem1 through getImpiantoNext until null; the comparison is by
			// link-name prefix, so any following element whose link name begins with elem2's
			// counts as a match.
			ICsiElementoImpianto next = elem1.getImpiantoNext();
			while (!Object.Equals(next, null))
			{
				if (next.getLinkName().StartsWith(elem2.getLinkName()))
					return true;
				next = next.getImpiantoNext();
			}
			return false;
		}

		public override List<csiObjectMsgLink> check(int mode)
		{
			// The five element types are checked in this order, and progress advances once per
			// type.
			int[] listofType = new int[] { csiIdrosanitario._csiType, csiDiramazioneScarico._csiType, csiColonnaScarico._csiType, csiCollettoreScarico._csiType, csiPozzettoFogna._csiType };
			// Old messages are cleared first, so the warning and error counts at the end cover
			// only this run.
			component.clearMessages();
			for (int i = 1; i <= listofType.Length; i++)
			{
				int nMax = component.getDataCount(listofType[i - 1]);
				for (int iElem = 1; iElem <= nMax; iElem++)
				{
					csiProduct elem = (csiProduct)component.getObject(listofType[i - 1], iElem, true);
					// Disabled elements are skipped entirely; a null check result counts as
					// passing.
					if (!elem.Disabilitato)
					{
						csiCheck check = elem.getCheck(csiObject.checkMode.verify);
						if (!Object.Equals(check, null) && !check.bResult)
						{
							component.addWarning("Warning: " + elem.getLinkName() + " " + check.status, elem.csiType(), elem.ID);
						}
					}
				}
				if (nMax > 0)
					component.addMessage(component.getObject(listofType[i - 1]).objectListName() + " n." + nMax.ToString());
				// Progress is the share of types done, e.g. after the third of five types it is
				// 3/5·100 = 60.
				component.executeProcess = Convert.ToInt16((Convert.ToDouble(i) / listofType.Length) * 100.0);
			}

			// The counts include the warnings just added above, so a single failed element turns
			// the summary into the WARNING/ERROR message.
			int nWarning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
			int nError = component.getCountMessages(csiObjectMsgLink.Tipo.error);
			if (nWarning > 0 || nError > 0)
				component.addWarning("WARNING(" + nWarning.ToString() + ") ERROR(" + nError.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
			else
				component.addWarning("Controllo elementi di progetto superato");
			return component.messages;
		}

		public override void updateDiramazioni(csiDrawMode mode)
		{
			// A null array means there are no branches; each branch otherwise rebuilds its own
			// connections.
			csiObject[] objs = component.getObjects(csiDiramazioneScarico._csiType);
			if (objs != null)
			{
				foreach (csiObject obj in objs)
				{
					csiDiramazioneScarico diramazione = (csiDiramazioneScarico)obj;
					diramazione.createConnessioni(mode, true);
				}
			}
		}

		public override List<csiObjectMsgLink> calculate(int mode)
		{
			bool bErrori = false;
			// Cleared at the start so that an early return on errors leaves the plant marked as
			// not computed.
			Calcolato = false;
			int[] listofType = new int[] { csiIdrosanitario._csiType, csiDiramazioneScarico._csiType, csiColonnaScarico._csiType, csiCollettoreScarico._csiType, csiPozzettoFogna._csiType };
			DefNet dnRete = new DefNet(true);
			
			string tab0 = component.getObject(csiPozzettoFogna._csiType).objectName();
			string tab1 = component.getObject(csiColonnaScarico._csiType).objectName();
			string tab2 = component.getObject(csiDiramazioneScarico._csiType).objectName();
			
			string connName;
			// The floor rows are used only for their count, which sets how many level nodes each
			// column gets in the network.
			csiDataRow[] dr = component.getCsiDataRows(csiPiano._csiType);
			// The total counts every element, disabled ones included, and serves as the
			// denominator for progress during the first pass.
			int time = 0;
			double Qsan = 0;
			for (int i = 1; i <= listofType.Length; i++)
				time += component.getDataCount(listofType[i - 1]);
			component.clearMessages();

			component.executeProcess = 0;
			component.executeProcessLabel = "Creazione modello di calcolo";
			
			component.addMessage("## VERIFICA IMPIANTO");
			component.addMessage("## Verifica opzioni di calcolo");
			component.addMessage("Ventilazione delle colonne: " + VentilazioneColonne.ToString());
			component.addMessage("Ventilazione delle diramazioni: " + VentilazioneDiramazioni);
			component.addMessage("Coeff. K di frequenza: " + k.ToString());
			component.addMessage("Grado di riempimento dei collettori: " + GradoRiempCollettori);

			int progress = 1;

			for (int i = 1; i <= listofType.Length; i++)
			{
				int nMax = component.getDataCount(listofType[i - 1]);
				for (int iElem = 1; iElem <= nMax; iElem++)
				{
					csiProduct elem = (csiProduct)component.getObject(listofType[i - 1], iElem, false);
					// Validation errors are collected but do not stop the loop, so one run reports
					// every invalid element before the network is abandoned.
					if (!elem.Disabilitato)
					{
						csiCheck check = elem.getCheck(csiObject.checkMode.verify);
						if (!Object.Equals(check, null) && !check.bResult)
						{
							component.addError("Error: " + elem.getTooltip(new csiDrawMode()) + " " + check.status, elem.csiType(), elem.ID);
							bErrori = true;
						}
						if (listofType[i - 1] == csiIdrosanitario._csiType)
							Qsan += ((csiIdrosanitario)elem).DU;
						progress++;
						component.executeProcess = Convert.ToInt16((Convert.ToDouble(progress) / Convert.ToDouble(time)) * 0.2);
					}
				}
			}

			component.addMessage("Unità totali di scarico dei sanitari: " + Qsan.ToString("0.##") + " l/s");

			int nDiraScar = component.getDataCount(csiDiramazioneScarico._csiType);
			for (int i = 1; i <= nDiraScar; i++)
			{
				csiDiramazioneScarico diraScar = (csiDiramazioneScarico)component.getObject(csiDiramazioneScarico._csiType, i, false);
				if (!diraScar.Disabilitato)
				{
					connName = diraScar.getLinkName();

					// Stays empty when the destination cannot be resolved; that case already sets
					// bErrori, so the network is never computed with an empty node.
					string recapito2 = "";

					if (!checkOrigine(diraScar.Origine))
					{
						component.addError("Error: L'origine della diramazione." + diraScar.Nome + " '" + diraScar.Origine + "' non esiste", diraScar.csiType(), diraScar.ID);
						bErrori = true;
					}
					if (!checkRecapito(diraScar.Recapito))
					{
						component.addError("Error: Il recapito della diramazione." + diraScar.Nome + " '" + diraScar.Recapito + "' non esiste", diraScar.csiType(), diraScar.ID);
						bErrori = true;
					}

					// The origin is tried first as a fixture, then as a fitting; a branch from a
					// fitting carries no load of its own.
					csiIdrosanitario sanitario = getIdrosanitario(diraScar.Origine);
					csiRaccordoScarico raccordo = null;
					if (Object.Equals(sanitario, null))
					{
						raccordo = getRaccordoScarico(diraScar.Origine);
						if (Object.Equals(raccordo, null))
						{
							component.addError("Error: L'origine della diramazione." + diraScar.Nome + " '" + diraScar.Origine + "' non è corretta", diraScar.csiType(), diraScar.ID);
							bErrori = true;
						}
					}
					if (Object.Equals(getColonnaScarico(diraScar.Recapito), null))
					{
						if (Object.Equals(getRaccordoScarico(diraScar.Recapito), null))
						{
							component.addError("Error: Il recapito della diramazione." + diraScar.Nome + " '" + diraScar.Recapito + "' non è corretto", diraScar.csiType(), diraScar.ID);
							bErrori = true;
						}
						else
							recapito2 = diraScar.Recapito;
					}
					else
					{
						// A branch entering a column connects to the column node of its floor
						// level, e.g. a branch at level 2 into "ColonnaScarico.C1" links to
						// "ColonnaScarico.C1_N2".
						double quota = diraScar.getQuota(0);
						int nLevel = component.getLevel(quota);
						recapito2 = diraScar.Recapito + "_N" + nLevel.ToString();
					}

					// Each branch becomes one segment from origin to destination, loaded with the
					// fixture's DU or 0 for a fitting.
					if (!Object.Equals(sanitario, null))
						dnRete.AddTrattoQ(connName, diraScar.Origine, recapito2, sanitario.DU);
					else if (!Object.Equals(raccordo, null))
						dnRete.AddTrattoQ(connName, diraScar.Origine, recapito2, 0);
				}
			}

			int nColScar = component.getDataCount(csiColonnaScarico._csiType);
			for (int i = 1; i <= nColScar; i++)
			{
				csiColonnaScarico colScar = (csiColonnaScarico)component.getObject(csiColonnaScarico._csiType, i, false);
				if (!colScar.Disabilitato)
				{
					connName = colScar.getLinkName();

					// A column with an invalid destination gets no segments, and the error later
					// stops the calculation.
					if (!checkRecapito(colScar.Recapito))
					{
						component.addError("Error: Il recapito della colonna." + colScar.Nome + " '" + colScar.Recapito + "' non esiste", colScar.csiType(), colScar.ID);
						bErrori = true;
					}
					else
					{
						// Segments run downward between level nodes: with 3 floors, T1 goes from
						// N1 to N0 and T2 from N2 to N1, and T0 then links N0 to the column's
						// destination.
						for (int j = 1; j < dr.Length; j++)
						{
							string partenza = connName + "_N" + (j - 1).ToString();
							string destinazione = connName + "_N" + j.ToString();
							string tratto = connName + "_T" + j.ToString();
							dnRete.AddTrattoQ(tratto, destinazione, partenza, 0);
						}
						dnRete.AddTrattoQ(connName + "_T0", connName + "_N0", colScar.Recapito, 0);
					}
				}
			}

			int nColScol = component.getDataCount(csiCollettoreScarico._csiType);
			for (int i = 1; i <= nColScol; i++)
			{
				csiCollettoreScarico colScol = (csiCollettoreScarico)component.getObject(csiCollettoreScarico._csiType, i, false);
				if (!colScol.Disabilitato)
				{
					connName = colScol.getLinkName();

					// The collector's start is validated with checkRecapito, so it must be one of
					// the four node types and cannot be unassigned.
					if (!checkRecapito(colScol.Origine))
					{
						component.addError("Error: La partenza del collettore." + colScol.Nome + " '" + colScol.Origine + "' non esiste", colScol.csiType(), colScol.ID);
						bErrori = true;
					}
					if (!checkRecapito(colScol.Recapito))
					{
						component.addError("Error: La destinazione del collettore." + colScol.Nome + " '" + colScol.Recapito + "' non esiste", colScol.csiType(), colScol.ID);
						bErrori = true;
					}
					dnRete.AddTrattoQ(connName, colScol.Origine, colScol.Recapito, 0);
				}
			}

			// On any error the network is not computed; progress jumps to 100 and the messages are
			// returned with Calcolato still false.
			if (bErrori)
			{
				component.executeProcess = 100;
				verifica = "Impossibile effettuare il calcolo";
				component.addWarning(verifica);
				return component.messages;
			}

			component.executeProcess = 30;
			component.executeProcessLabel = "Calcolo rete";
			// The network is written to the temp folder before and after CalculateQ, and a log
			// follows, all named after the active file.
			dnRete.report(component.getTempPath() + component.getActiveFileName(2) + "_netIn.dat", 0);
			dnRete.CalculateQ();
			dnRete.report(component.getTempPath() + component.getActiveFileName(2) + "_netOut.dat", 0);
			dnRete.saveLog(component.getTempPath() + component.getActiveFileName(2) + "_net.log");

			component.executeProcess = 60;
			component.executeProcessLabel = "Calcolo portate";

			for (int i = 1; i <= nDiraScar; i++)
			{
				csiDiramazioneScarico diraScar = (csiDiramazioneScarico)component.getObject(csiDiramazioneScarico._csiType, i, false);
				if (!diraScar.Disabilitato)
				{
					connName = diraScar.getLinkName();

					// A branch flow is k times the square root of the segment result, e.g. k = 0.5
					// with a result of 16 gives 0.5·4 = 2.
					diraScar.Qo = (k * Math.Sqrt(dnRete.getQTratto(connName)));
				}
			}

			double QmaxColonne = 0;
			for (int i = 1; i <= nColScar; i++)
			{
				csiColonnaScarico colScar = (csiColonnaScarico)component.getObject(csiColonnaScarico._csiType, i, false);
				if (!colScar.Disabilitato)
				{
					// The column flow is read at its bottom segment T0, the one that feeds the
					// destination.
					connName = colScar.getLinkName() + "_T0";
					colScar.Qo = (k * Math.Sqrt(dnRete.getQTratto(connName)));
					QmaxColonne += colScar.Qo;
				}
			}
			component.addMessage("Portata totale nelle colonne di scarico: " + QmaxColonne.ToString("0.##") + " l/s");
		
			for (int i = 1; i <= nColScol; i++)
			{
				csiCollettoreScarico colScol = (csiCollettoreScarico)component.getObject(csiCollettoreScarico._csiType, i, false);
				if (!colScol.Disabilitato)
				{
					connName = colScol.getLinkName();
					// Collector flows are divided by 1000, so they are not on the same scale as
					// the branch and column Qo values.
					colScol.Qo =  (k * Math.Sqrt(dnRete.getQTratto(connName))) / 1000;
					// Qmax is the first value returned by calcQmaxCollettore, computed with the
					// fixed fill 0.7 passed here, the collector's internal diameter and its slope.
					colScol.setVar("Qmax", libf_QMeteoriche.calcQmaxCollettore(0.7, colScol.diametroInterno, 0.001, colScol.pendenza_calc)[0]);
				}
			}
			int nPozzFog = component.getDataCount(csiPozzettoFogna._csiType);
			for (int i = 1; i <= nPozzFog; i++)
			{
				csiPozzettoFogna pozzFog = (csiPozzettoFogna)component.getObject(csiPozzettoFogna._csiType, i, false);
				if (!pozzFog.Disabilitato)
				{
					// Each enabled pit starts from zero and adds the Qo of every column and
					// collector whose destination equals the pit's link name.
					pozzFog.Qe = 0;
					for (int iColScar = 1; iColScar <= nColScar; iColScar++)
					{
						csiColonnaScarico colScar = (csiColonnaScarico)component.getObject(csiColonnaScarico._csiType, iColScar, false);
						if (colScar.Recapito.Equals(pozzFog.getLinkName()))
							pozzFog.Qe += colScar.Qo;
					}
					for (int iColScol = 1; iColScol <= nColScol; iColScol++)
					{
						csiCollettoreScarico colScol = (csiCollettoreScarico)component.getObject(csiCollettoreScarico._csiType, iColScol, false);
						if (colScol.Recapito.Equals(pozzFog.getLinkName()))
							pozzFog.Qe += colScol.Qo;
					}
				}
			}

			component.executeProcess = 80;
			component.executeProcessLabel = "Verifica idraulica elementi";
			// The bound stops before the last type, so pits are never verified here, and fixtures
			// are excluded by the condition below; only branches, columns and collectors run the
			// hydraulic check.
			for (int i = 1; i < listofType.Length; i++)
			{
				int nMax = component.getDataCount(listofType[i - 1]);
				for (int iElem = 1; iElem <= nMax; iElem++)
				{
					csiProduct elem = (csiProduct)component.getObject(listofType[i - 1], iElem, false);
					if (!elem.Disabilitato && (elem.csiType() != csiIdrosanitario._csiType && elem.csiType() != csiPozzettoFogna._csiType))
					{
						elem.ExecuteAction(this, (int)csiObject.action.Verifica, 0, 0, "");
						csiVerifica verifica = elem.getVerifica(csiObject.verificaMode.idraulica);
						if (!Object.Equals(verifica, null) && !verifica.bResult)
						{
							component.addWarning("Warning: " + elem.objectName() + "." + elem.Nome + " " + verifica.status, elem.csiType(), elem.ID);
						}
					}
				}
			}
			component.executeProcess = 100;
			component.executeProcessLabel = "";

			if (component.getDataCount(listofType[4]) == 0)
				component.addWarning("Non sono presenti collettori nella rete di scarico");

			// The final verdict is written only when there are no errors, so a run with errors
			// keeps the previous verifica text.
			if (component.getCountMessages(csiObjectMsgLink.Tipo.error) == 0)
			{
				if (component.getCountMessages(csiObjectMsgLink.Tipo.warning) == 0)
				{
					component.addWarning("Impianto verificato");
					verifica = "Impianto verificato";
				}
				else
				{
					component.addWarning("Impianto verificato con warning");
					verifica = "Impianto verificato con warning";
				}
			}

			// Reached whenever the network was computed, even if the hydraulic checks raised
			// warnings.
			Calcolato = true;
			return component.messages;
		}

		public override string printDocument(int index, string title, int mode)
		{
			csiActionCommand ac = new csiActionCommand(this.component, this);
			string output = component.getOutputPath();
			// The template path combines the output folder, the model extension without its
			// leading dot and the report index, e.g. index 2 gives "...\object.Template.2.docx".
			string fullName = output + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
			csiObject o = component.getObject(223, 1);
			if (o != null)
				component.setCurrentObject(o);
			// Indexes 1 to 3 choose the report; any other index prints nothing, and the method
			// returns an empty string in every case.
			switch (index)
			{
				case 1: ac.PrintProcess(title, printRelazioneCalcolo, fullName, mode); break;
				case 2:
					component.UpdateUtilizzoTipologie();
					ac.PrintProcess(title, printRelazioneMateriali, fullName, mode); break;
				case 3: ac.PrintProcess(title, printDichiarazioneConformità, fullName, mode); break;
			}
			return "";
		}

		public string printRelazioneCalcolo(string template, int mode)
		{
			// Reads the first plant of this type from the component and, when it has not been
			// computed, prints only if the user confirms.
			csiImpiantoScaricoAcqueReflue obj = (csiImpiantoScaricoAcqueReflue)this.component.getObject(805, 1);
			if (!obj.Calcolato && !csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?"))
				return "";

			component.UpdateUtilizzoTipologie();
			if (component.cmpTipologie != null)
				component.cmpTipologie.UpdateUtilizzoTipologie();

			csiPrintDocument pd = new csiPrintDocument(component, obj.objectName(), 1);
			// View mode takes its format from Document.ViewFormat (default pdf); any other mode
			// uses Document.EditFormat (default docx).
			if (mode == (int)csiEditorWForm.csiEditorFormMode.mode.view)
				pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else
				pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			string output1 = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + pd.formatExt;
			// The template is processed in a fixed order (conditional blocks, blocks, tables, text
			// conversion, trim) before closing, with progress set between the steps.
			pd.open(template);
			pd.setProcess(30);
			pd.testConditionalBlocks(); ;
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
				// The generated file is copied to a name built from the active file and then
				// deleted; if any step throws, the generated file's own path is returned instead.
				File.Copy(pd.getOutput(), output1, true);
				File.Delete(pd.getOutput());
				return output1;
			}
			catch
			{
				return pd.getOutput();
			}
		}

		public string printRelazioneMateriali(string template, int mode)
		{
			// Same pipeline as the calculation report, but without the computed-state check.
			csiPrintDocument pd = new csiPrintDocument(this.component, "ImpiantoScaricoAcqueReflue", 1);
			if (mode == (int)csiEditorWForm.csiEditorFormMode.mode.view)
				pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else
				pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			string output1 = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione dei materiali." + pd.formatExt;
			pd.open(template);
			pd.setProcess(30);
			pd.testConditionalBlocks();;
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
				File.Copy(pd.getOutput(), output1, true);
				File.Delete(pd.getOutput());
				return output1;
			}
			catch
			{
				return pd.getOutput();
			}
		}

		public string printDichiarazioneConformità(string template, int mode)
		{
			// This pipeline has no expandBlocks step; only conditional blocks, tables and text are
			// processed.
			csiPrintDocument pd = new csiPrintDocument(this.component, "DichiarazioneConformità", 1);
			if (mode == (int)csiEditorWForm.csiEditorFormMode.mode.view)
				pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else
				pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			string output1 = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Dichiarazione di conformità." + pd.formatExt;
			pd.open(template);
			pd.setProcess(30);
			pd.testConditionalBlocks();;
			pd.setProcess(50);
			pd.expandTables(true);
			pd.setProcess(80);
			pd.convertText();
			pd.trim();
			pd.setProcess(100);
			pd.close();

			try
			{
				File.Copy(pd.getOutput(), output1, true);
				File.Delete(pd.getOutput());
				return output1;
			}
			catch
			{
				return pd.getOutput();
			}
		}

		public override void updateSchema(csiDrawMode mode)
		{
			// Only model mode repairs the schema: a column whose stored coordinates have fewer
			// than two points is added to the schema again.
			if (Modalita.Equals("Modello"))
			{
				csiObject[] col = this.component.getObjects(csiColonnaScarico._csiType);
				if (col != null)
				{
					foreach (csiObject obj in col)
					{
						csiColonnaScarico colScarico = obj as csiColonnaScarico;
						colScarico.coords = colScarico.loadCoords(4);
						if (colScarico.coords.Length < 2)
							csiColonnaScarico.addToSchema(this.component, colScarico);
					}
				}
			}
		}

		/// <summary>
		/// Gives the property grid an exclusive drop-down list chosen by property name; any other
		/// property gets null.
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
				if (context.PropertyDescriptor.Name == "Sistema")
					return new StandardValuesCollection(_ListofSistema);
				if (context.PropertyDescriptor.Name == "VentilazioneColonne")
					return new StandardValuesCollection(_ListofVentilazioneColonne);
				if (context.PropertyDescriptor.Name == "VentilazioneDiramazioni")
					return new StandardValuesCollection(_ListofVentilazioneDiramazioni);
				if (context.PropertyDescriptor.Name == "RaccordoColonne")
					return new StandardValuesCollection(_ListofRaccordiColonne);
				if (context.PropertyDescriptor.Name == "GradoRiempCollettori")
					return new StandardValuesCollection(_ListofRiempCollettori);
				return null;
			}
		}
		[Description("Normativa"),
		Category("A) Generale")]
		public string Normativa
		{
			get { return setVarS("Normativa", "UNI EN 12056-2"); }
		}

		[Description("Sistema"),
		Category("A) Generale"),
		RefKey(1, "Sistema I;Sistema II;Sistema IV"),
		TypeConverter(typeof(objStringConverter))]
		public string Sistema
        {
            // getCheckString is called with the first list entry as its default.
            get { return getCheckString("Sistema", _ListofSistema[0]); }
			set {
				setVar("Sistema", value); }
		}

		[Description("Sistema di ventilazione delle colonne"),
		Category("A) Generale"),
		RefKey(1, "primaria;secondaria"),
		TypeConverter(typeof(objStringConverter))]
		public string VentilazioneColonne
		{
			get { return getCheckString("VentilazioneColonne", _ListofVentilazioneColonne[0]); }
            set
            {
                setVar("VentilazioneColonne", value);
                // Choosing primary column ventilation forces the branches back to "senza
                // ventilazione".
                if (value.Equals("primaria"))
                {
					setVar("VentilazioneDiramazioni", _ListofVentilazioneDiramazioni[0]);
				}
			}
        }

		[Description("Sistema di ventilazione delle diramazioni"),
		Category("A) Generale"),
		RefKey(1, "senza ventilazione;con ventilazione"),
		TypeConverter(typeof(objStringConverter))]
		public string VentilazioneDiramazioni
		{
			get { return getCheckString("VentilazioneDiramazioni", _ListofVentilazioneDiramazioni[0]); }
			set
			{
				// Ventilated branches are refused without a message while columns use primary
				// ventilation; together with the setter above this keeps that pair from being set
				// through these properties.
				if (value.Equals(_ListofVentilazioneDiramazioni[1]) && VentilazioneColonne.Equals(_ListofVentilazioneColonne[0]))
					return;
				setVar("VentilazioneDiramazioni", value);
			}
		}

		[Description("Tipo di raccordo utilizzato nelle colonne "),
		Category("A) Generale"),
		RefKey(1, "braga a squadra;braga ad angolo"),
		TypeConverter(typeof(objStringConverter))]
		public string RaccordoColonne
		{
			get { return getCheckString("RaccordoColonne", _ListofRaccordiColonne[0]); }
			set
			{
				setVar("RaccordoColonne", value);
			}
		}

		[DisplayName("Grado di riempimento collettori"),
		Description("Grado di riempimento collettori"),
		Category("A) Generale"),
		TypeConverter(typeof(objStringConverter))]
		public string GradoRiempCollettori
		{
			get { return getVarS("GradoRiempCollettori"); }
			set
			{
				// Any change of value marks the plant as not verified, since collector results
				// depend on the fill ratio.
				if (!value.Equals(getVar("GradoRiempCollettori")))
					verifica = "Impianto non verificato";
				setVar("GradoRiempCollettori", value);
				// The coefficient is static, so the value chosen here applies to every collector.
				csiCollettoreScarico.coeffRiemp = Convert.ToDouble(value);
			}
		}

		[Description("Numero di colonne di scarico"),
		Category("E) Elementi")]
		public int Fecali
		{
			// The column count is passed through setVarI and returned on every read.
			get { return setVarI("Fecali", component.getDataCount(csiColonnaScarico._csiType)); }
		}

		[SdM(uSdM.m, uSdM.ft),
		Description("Lunghezza delle diramazioni"),
		Category("E) Elementi"),
		TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Diramazioni
		{
			get
			{
				// The second statistic for branch length is divided by 100 before it is stored.
				double[] result = component.getStatisticData2(csiDiramazioneScarico._csiType, "lunghezza_calc");
				if (!Object.Equals(result, null) && result.Length > 1)
					return setVarD("Diramazioni", result[1] / 100);
				else
					return setVarD("Diramazioni", 0);
			}
		}

		[Description("Numero di sanitari"),
		Category("E) Elementi")]
		public int Sanitari
		{
			get { return setVarI("Sanitari", component.getDataCount(csiIdrosanitario._csiType)); }
		}

		[Description("Numero di WC"),
		Category("E) Elementi")]
		public int WC
		{
			// Counts fixtures whose type starts with "WC", the same prefix rule getIdrosanitario
			// uses.
			get { return setVarI("WC", component.getDataCount(csiIdrosanitario._csiType, "Tipo LIKE 'WC%'")); }
		}

		[Description("Numero di lavabi"),
		Category("E) Elementi")]
		public int Lavabi
		{
			get { return setVarI("Lavabi", component.getDataCount(csiIdrosanitario._csiType, "Tipo LIKE 'Lavabo%'")); }
		}

		[SdM(uSdM.m, uSdM.ft),
		Description("Lunghezza dei collettori"),
		Category("E) Elementi"),
		TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Collettori
		{
			get
			{
				double[] result = component.getStatisticData2(csiCollettoreScarico._csiType, "lunghezza_calc");
				// For collectors the second statistic is stored as it is, without the division
				// applied to branches.
				if (!Object.Equals(result, null) && result.Length > 1)
					return setVarD("Collettori", result[1]);
				else
					return setVarD("Collettori", 0);
			}
		}

		[Description("Numero di pozzetti"),
		Category("E) Elementi")]
		public int Pozzetti
		{
			get { return setVarI("Pozzetti", component.getDataCount(csiPozzettoFogna._csiType)); }
		}

		[DisplayName("Coeff.frequenza"),
		Description("Coeff. K di frequenza [0.5-1.2]"),
		Category("D) Calcolo"),
		Position(0, 1)]
		public double k
		{
			// The setter enforces no range; calculate uses this value as a multiplier of the
			// square-root flows.
			get { return getVarD("k"); }
			set { setVar("k", value); }
		}

		[DisplayName("Verifica"),
		Description("Verifica elementi"),
		Category("D) Calcolo"),
		Position(0, 1)]
		public string verifica
		{
			get
			{
				string result = getVarS("verifica");
				// An unset value, stored as "0" or empty, is shown as "non disponibile".
				if (result.Equals("0") || result.Equals(""))
					return "non disponibile";
				else
					return result;
			}
			set
			{
				setVar("verifica", value);
			}
		}

	}
}
