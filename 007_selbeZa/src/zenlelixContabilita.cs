/*
 * Accounting summary object that counts invoices, accounts and journal entries, builds the shared
 * lookup lists of account and document names, and posts journal totals into each account's DARE
 * and AVERE values. Commands from getCommands reach ExecuteAction, which either refreshes the
 * account list or opens list editors. printDocument refreshes every list and balance before
 * handing a report builder to csiActionCommand.PrintProcess. The three static arrays are shared by
 * all instances, and updateContabilità rewrites _ListofTipoConti, so the types that updateConti
 * reads depend on which of these methods ran last. calcRiepilogo refills the period-summary table
 * that the IVA and turnover reports print from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.CodeDom;
using System.IO.Ports;
using Google.Maps;
using Google.Maps.Geocoding;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Presentation;
using D=DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using Excel = DocumentFormat.OpenXml.Presentation;
using Newtonsoft.Json;
using System.Linq;

namespace selbeZa
{
	public class csiContabilita: csiObject
	{
	    /// <summary>
	    /// Object types whose instances updateConti casts to IBill and lists; every type placed
	    /// here must implement IBill or that cast throws.
	    /// </summary>
	    public static int[] _ListofTipoConti;
	    /// <summary>
	    /// Account names filled by updateConti; the whole array is replaced on each call and is
	    /// empty when _ListofTipoConti is null.
	    /// </summary>
	    public static String[] _ListofConti;
        /// <summary>
        /// Document choices filled by updateDocumenti: slot 0 is the unassigned entry, then
        /// purchase invoices, then sales invoices.
        /// </summary>
        public static string[] _ListofDocumenti;
		public csiContabilita(csiComponent component) : base(component, 0) { }
		public csiContabilita(csiComponent component, int index) : base(component, index) { }
        public csiContabilita(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override String objectName()
		{
			return "Contabilita";
		}

		public override int csiType()
		{
			return _MODEL.csiType.Contabilita;
		}

		public override int getIcon(int mode)
		{
			return IconManager.consapevole_48;
		}

        /// <summary>
        /// Returns true; csiConto's Aggiorna action looks this object up at index 1 of its type.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        private const string catRiepilogo = "A) Riepilogo";

        [DisplayName("Fatture vendita")]
        [Description("Numero di fatture di vendita")]
        [Category(catRiepilogo)]
        public int FattureVendita
        {
            get
            {
                // Each summary getter recomputes its count on every read and stores it via setVarI
                // under the property's own name, so the stored value reflects the last read.
                return (int)this.setVarI("FattureVendita", component.getDataCount(_MODEL.csiType.FatturaVendita));
            }
        }       

        [DisplayName("Fatturato")]
        [Description("Fatturato")]
        [Category(catRiepilogo)]
        public double Fatturato
        {
            get
            {
                // Element 1 of the statistic array over the Imponibile field of sales invoices is
                // stored as Fatturato; a null array returns 0 and stores nothing.
                double[] FatturatoCalc = component.getStatisticData2(_MODEL.csiType.FatturaVendita, "Imponibile");
                if (FatturatoCalc != null)
                {
                    return (double)this.setVarD("Fatturato", FatturatoCalc[1]);
                }
                else
                    return 0;
            }
        }
        [DisplayName("Fatture acquisto")]
        [Description("Numero di fatture di acqusto")]
        [Category(catRiepilogo)]
        public int FattureAcquisto
        {
            get
            {
                return (int)this.setVarI("FattureAcquisto", component.getDataCount(_MODEL.csiType.FatturaAcquisto));
            }
        }
        [DisplayName("Costi")]
        [Description("Costi")]
        [Category(catRiepilogo)]
        public double Costi
        {
            get
            {
                // Same rule as Fatturato, but over purchase invoices and stored under Costi.
                double[] FatturatoCalc = component.getStatisticData2(_MODEL.csiType.FatturaAcquisto, "Imponibile");
                if (FatturatoCalc != null)
                {
                    return (double)this.setVarD("Costi", FatturatoCalc[1]);
                }
                else
                    return 0;
            }
        }
        [DisplayName("Conti")]
        [Description("Numero di conti")]
        [Category(catRiepilogo)]
        public int Conti
        {
            get
            {
                return (int)this.setVarI("Conti", component.getDataCount(_MODEL.csiType.Conto));
            }
        }
        [DisplayName("Conti correnti")]
        [Description("Numero di conti corrente")]
        [Category(catRiepilogo)]
        public int ContiCorrenti
        {
            get
            {
                return (int)this.setVarI("ContiCorrenti", component.getDataCount(_MODEL.csiType.ContoCorrente));
            }
        }
        [DisplayName("Voci in prima nota")]
        [Description("Numero di voci in prima nota")]
        [Category(catRiepilogo)]
        public int PrimaNota
        {
            get
            {
                return (int)this.setVarI("PrimaNota", component.getDataCount(_MODEL.csiType.PrimaNota));
            }
        }

		public override Dictionary<String, csiActionCommand> getCommands()
		{
			// Commands are keyed by title, so each title must be unique or Add throws.
			Dictionary<String, csiActionCommand> cmds = new Dictionary<String, csiActionCommand>();
			csiActionCommand cmd;

			// Aggiorna is the only command sent back to this object, through bSend2obj and this
			// ID; its code cmds.Count + 1 is 1 because the dictionary is still empty here.
			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
			cmd.cmd = cmds.Count + 1;
			cmd.bDataListView = true;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Aggiorna";
			cmd.icon = IconManager.refresh_32;
			cmds.Add(cmd.title, cmd);                     

            // Each remaining entry opens an edit view on the object type named by ot_type.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.icon = IconManager.book_yellow;
            cmd.ot_type = _MODEL.csiType.Conto;
            cmd.title = "Conti";
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
			cmd.cmd = 1;
			cmd.icon = IconManager.forma_vuota_48;
			cmd.ot_type = _MODEL.csiType.Imposta;
			cmd.title = "Codici imposta";
			cmd.bDataEditView = true;
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = 1;
			cmd.icon = IconManager.bancadati_48;
			cmd.ot_type = _MODEL.csiType.ContoCorrente;
			cmd.title = "Conti corrente";
			cmd.bDataEditView = true;
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = 1;
			cmd.icon = IconManager.obiettivo_48;
			cmd.ot_type = _MODEL.csiType.Centro_di_Costo;
			cmd.title = "Centri di costo";
			cmd.bDataEditView = true;
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = 1;
			cmd.icon = IconManager.datamining_48;
			cmd.ot_type = _MODEL.csiType.PrimaNota;
			cmd.title = "Prima nota";
			cmd.bDataEditView = true;
			cmds.Add(cmd.title, cmd);

			return cmds;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
		{
			// Aggiorna is matched by the title that getCommandKey gives for the action code,
			// before the numeric cases, and it returns without calling the base handler.
			if (component.getCommandKey(getCommands(), action).Equals("Aggiorna"))
			{
				updateConti();
				return true;
			}
			// For the numeric actions, a fresh command bound to the sender opens the list editors.
			csiActionCommand cmd = new csiActionCommand(component, sender);
			switch (action)
			{
				case 11:
					// Aliquote IVA
					cmd.ShowListEditor("Imposte", _MODEL.csiType.Imposta, false);
					break;
                case 12:
                    cmd.ShowListEditor("Riferimenti", _MODEL.csiType.Riferimento, false);
                    break;
                case 13:
					// The account list is rebuilt first so the editor works with current names.
					updateConti();
					cmd.ShowListEditor("Conti", _MODEL.csiType.Conto, false);
					break;
				case 14:
					// Names are refreshed before balances; updateContabilità then narrows
					// _ListofTipoConti to accounts only.
					updateConti();
					updateContabilità();
					break;
				// Action 1001 passes param3 as the file name and param1 as the mode.
				case 1001:
					ExportExcel(param3, param1);
					break;
				default:
					// Unknown actions return false and skip the base handler; handled ones fall
					// through to base.ExecuteAction.
					return false;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Creates the default accounts and one sub-account per current account, ledger, cost
		/// centre, customer and supplier. csiConto.add also checks by Nome and returns an
		/// existing account, so repeated runs add no duplicates.
		/// </summary>
		public void checkConti()
		{
			if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Nome", "VENDITE") == null)
			{
				csiConto.add(component, "VENDITE", "merci c/vendita", "AVERE", "");
			}
			if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Nome", "ACQUISTI") == null)
			{
				csiConto.add(component, "ACQUISTI", "merci c/acquisti", "DARE", "");
			}
			if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Nome", "CLIENTI") == null)
			{
				csiConto.add(component, "CLIENTI", "crediti c/clienti", "AVERE/DARE", "");
			}
			if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Nome", "FORNITORI") == null)
			{
				csiConto.add(component, "FORNITORI", "debiti c/fornitori", "DARE/AVERE", "");
			}
			if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Nome", "IVA ACQUISTI") == null)
			{
				csiConto.add(component, "IVA ACQUISTI", "IVA c/acquisti", "DARE", "");
			}
			if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Nome", "IVA VENDITE") == null)
			{
				csiConto.add(component, "IVA VENDITE", "IVA c/vendite", "AVERE", "");
			}
			if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Nome", "CC") == null)
			{
				csiConto.add(component, "CC", "conti corrente", "DARE/AVERE", "");
			}
			// Each current account gets a child account CC.<Nome> with its Descrizione; the prefix
			// places it under CC in the prefix-based totals of updateContabilità.
			csiObject[] cC_objs = component.getObjects(_MODEL.csiType.ContoCorrente);
			if (cC_objs != null)
			{
				foreach (csiObject o in cC_objs)
				{
					String cC_Nome = o.getVarS("Nome");
					if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Nome", "CC." + cC_Nome) == null)
					{
						csiConto.add(component, "CC." + cC_Nome, o.getVarS("Descrizione"), "DARE/AVERE", "");
					}
				}
			}
			// Ledgers are searched by Codice but created with Nome VENDITE.<Codice>; the Nome
			// check inside csiConto.add keeps a second run from adding a copy.
			cC_objs = component.getObjects(_MODEL.csiType.Mastrino);
			if (cC_objs != null)
			{
				foreach (csiObject o in cC_objs)
				{
					String cC_Codice = o.getVarS("Codice");
					if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Codice", "VENDITE." + cC_Codice) == null)
					{
						csiConto.add(component, "VENDITE." + cC_Codice, o.getVarS("Descrizione"), "AVERE", "");
					}
				}
			}
			// Cost centres use their Nome, not a Codice, to form ACQUISTI.<Nome> cost accounts of
			// type DARE.
			cC_objs = component.getObjects(_MODEL.csiType.Centro_di_Costo);
			if (cC_objs != null)
			{
				foreach (csiObject o in cC_objs)
				{
					String cC_Codice = o.getVarS("Nome");
					if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Codice", "ACQUISTI." + cC_Codice) == null)
					{
						csiConto.add(component, "ACQUISTI." + cC_Codice, o.getVarS("Descrizione"), "DARE", "");
					}
				}
			}
			cC_objs = component.getObjects(_MODEL.csiType.Cliente);
			if (cC_objs != null)
			{
				foreach (csiObject o in cC_objs)
				{
					// Customer sub-accounts carry the customer's Codice in the name and its
					// Nominativo as description.
					csiCliente cC = o as csiCliente;
					if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Codice", "CLIENTI." + cC.Codice) == null)
					{
						csiConto.add(component, "CLIENTI." + cC.Codice, cC.Nominativo, "DARE", "");
					}
				}
			}
			cC_objs = component.getObjects(_MODEL.csiType.Fornitore);
			if (cC_objs != null)
			{
				foreach (csiObject o in cC_objs)
				{
					// Supplier sub-accounts follow the customer pattern under FORNITORI, with type
					// AVERE.
					csiFornitore cC = o as csiFornitore;
					if ((csiConto)component.getObject(_MODEL.csiType.Conto, "Codice", "FORNITORI." + cC.Codice) == null)
					{
						csiConto.add(component, "FORNITORI." + cC.Codice, cC.Nominativo, "AVERE", "");
					}
				}
			}
		}

		public void updateConti()
		{
			// Collects getBillName from every instance of each type in _ListofTipoConti, in the
			// order getObjects returns them; types with no objects add nothing.
			List<String> _Conti = new List<String>();
			if (_ListofTipoConti != null)
			{
				foreach (int k in _ListofTipoConti)
				{
					csiObject[] k_objs = component.getObjects(k);
					if (k_objs != null)
					{
						// h runs from 1 to Length and indexes h - 1, so each element is visited
						// once.
						for (int h = 1; h <= k_objs.Length; h++)
						{
							IBill conto = (IBill)k_objs[h - 1];
							_Conti.Add(conto.getBillName());
						}
					}
				}
			}
			// The static array is replaced rather than appended, so names of removed objects
			// disappear.
			_ListofConti = _Conti.ToArray();
		}

		public void updateDocumenti()
		{
			// The counts size the array. For example, 2 purchase and 3 sales invoices give a
			// length of 6, with purchases at 1–2 and sales at 3–5.
			int fA_count = component.getDataCount(_MODEL.csiType.FatturaAcquisto);
			int fV_count = component.getDataCount(_MODEL.csiType.FatturaVendita);
			_ListofDocumenti = new String[fA_count + fV_count + 1];
			_ListofDocumenti[0] = "(non assegnato)";

			//Fatture Acquisto
			csiObject[] fA_objs = component.getObjects(_MODEL.csiType.FatturaAcquisto);
			if (!object.Equals(fA_objs, null))
			{
				for (int i = 1; i <= fA_objs.Length; i++)
				{
					csiFatturaAcquisto fA_obj = (csiFatturaAcquisto)fA_objs[i - 1];
					// Entries take the form FatturaAcquisto.<Numero>.
					_ListofDocumenti[i] = "FatturaAcquisto." + fA_obj.Numero;
				}
			}
			//Fatture Vendita
			fA_objs = component.getObjects(_MODEL.csiType.FatturaVendita);
			if (!object.Equals(fA_objs, null))
			{
				for (int i = 1; i <= fA_objs.Length; i++)
				{
					csiFatturaVendita fA_obj = (csiFatturaVendita)fA_objs[i - 1];
					// Sales entries start right after the purchase block, at fA_count + 1.
					_ListofDocumenti[fA_count + i] = "FatturaVendita." + fA_obj.Numero;
				}
			}
		}

		/// <summary>
		/// Posts journal totals into each account. DARE gets the sum of ImportoDARE over entries
		/// whose DARE equals the account name or starts with it, and AVERE gets the same over AVERE
		/// and ImportoAVERE.
		/// </summary>
		public void updateContabilità()
		{
			double[] dareavere_result = null;
			// The type list is fixed to accounts only and stored in the shared static field, which
			// later updateConti calls also read.
			_ListofTipoConti = new int[1]{_MODEL.csiType.Conto};
			if (_ListofTipoConti != null)
			{
				foreach (int k in _ListofTipoConti)
				{
					csiObject[] k_objs = component.getObjects(k);
					if (k_objs != null)
					{
						double k_dare = 0;
						double k_avere = 0;
						foreach (csiObject o in k_objs)
						{
							IBill conto = (IBill)o;
							if (!conto.getVarDARE().Equals(""))
							{
								// Example: for account CLIENTI the first query sums entries posted
								// to CLIENTI and the second adds entries posted to names such as
								// CLIENTI.C01, so a parent collects its children's amounts.
								dareavere_result = component.getStatisticData2(_MODEL.csiType.PrimaNota, "ImportoDARE", "DARE", conto.getBillName());
								k_dare = dareavere_result[1];
								// Single quotes in the name are doubled so the name stays inside
								// the quoted literal of the filter expression.
								dareavere_result = component.getStatisticData2(_MODEL.csiType.PrimaNota, "ImportoDARE", "DARE LIKE '" + conto.getBillName().Replace("'", "''") + "%' AND DARE<>'" + conto.getBillName().Replace("'", "''") + "'");
								k_dare += dareavere_result[1];
								// Stored under the field named by getVarDARE, which is DARE for
								// csiConto.
								o.setVar(conto.getVarDARE(), k_dare);
							}
							if (!conto.getVarAVERE().Equals(""))
							{
								dareavere_result = component.getStatisticData2(_MODEL.csiType.PrimaNota, "ImportoAVERE", "AVERE", conto.getBillName());
								k_avere = dareavere_result[1];
								dareavere_result = component.getStatisticData2(_MODEL.csiType.PrimaNota, "ImportoAVERE", "AVERE LIKE '" + conto.getBillName().Replace("'", "''") + "%' AND AVERE<>'" + conto.getBillName().Replace("'", "''") + "'");
								k_avere += dareavere_result[1];
								o.setVar(conto.getVarAVERE(), k_avere);
							}
							if (o.csiType() == _MODEL.csiType.Conto)
							{
								// Reading Saldo recomputes the balance and stores it through
								// setVarD; the local value is not used afterwards.
								double s = ((csiConto)o).Saldo;
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Clears the period-summary table and adds one csiVoceRiepilogo row per step, with DARE
        /// from the first source, AVERE from the second and SALDO as their difference. tipo and
        /// tipo2 pick the source (1 journal, 2 sales invoices, 3 purchase invoices); any other
        /// value leaves that side unset.
        /// </summary>
        public void calcRiepilogo(int tipo, String var, int tipo2, String var2, int frequenza)
        {
            String s = "";
            double[] mensile = null;
            double[] mensile2 = null;
            component.clearData(_MODEL.csiType.Contabilita_RiepilogoPeriodo);

            // frequenza is the month step and must be positive. With 3 the rows are months 1, 4, 7
            // and 10, and each row is filtered to its own month only.
            for (int mese = 1; mese <= 12; mese+=frequenza)
            {
                DateTime From = new DateTime(DateTime.Today.Year, mese, 1);
                // The last day comes from DaysInMonth, so February ends on 28 or 29 for the
                // current year.
                DateTime To = new DateTime(DateTime.Today.Year, mese, DateTime.DaysInMonth(DateTime.Today.Year, mese));
                // The filter brackets the month with ISO-formatted dates between # marks, from day
                // 1 to the last day inclusive.
                s = "Data>=#" + From.ToString("yyyy-MM-dd") + "# AND Data<=#" + To.ToString("yyyy-MM-dd") + "#";
                if (tipo == 1)
                {
                    mensile = component.getStatisticData(_MODEL.csiType.PrimaNota, var, s);
                }
                else if (tipo == 2)
                {
                    mensile = component.getStatisticData(_MODEL.csiType.FatturaVendita, var, s);
                }
                else if (tipo == 3)
                {
                    mensile = component.getStatisticData(_MODEL.csiType.FatturaAcquisto, var, s);
                }
                if (tipo2 == 1)
                {
                    mensile2 = component.getStatisticData(_MODEL.csiType.PrimaNota, var2, s);
                }
                else if (tipo2 == 2)
                {
                    mensile2 = component.getStatisticData(_MODEL.csiType.FatturaVendita, var2, s);
                }
                else if (tipo2 == 3)
                {
                    mensile2 = component.getStatisticData(_MODEL.csiType.FatturaAcquisto, var2, s);
                }

                csiVoceRiepilogo cont = new csiVoceRiepilogo(component);
                cont.createDataRow();
                cont.setDefault();
                // Periodo is the month's full name in the current culture.
                cont.Periodo = From.ToString("MMMM");
                if (!object.Equals(mensile, null))
                {
                    // Element 1 of the statistic array becomes the row value.
                    cont.DARE = mensile[1];
                }
                if (!object.Equals(mensile2, null))
                {
                    cont.AVERE = mensile2[1];
                }
                // When a source is missing, its side keeps whatever setDefault gave it.
                cont.SALDO = cont.DARE - cont.AVERE;
                component.addNewObject(cont);                
            }
        }

		public void ExportExcel(String filename, int mode)
		{
		}

		public override string printDocument(int index, String title, int mode)
		{
            // Template path: output path, the model extension without its first character, then
            // object.Template.<index>.docx; for example, index 2 selects object.Template.2.docx.
            String tPath = component.getOutputPath() + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            csiActionCommand cmd = new csiActionCommand(component, this);
            // Accounts and ledgers are both listed for the reports. updateConti must run before
            // updateContabilità, which then narrows the shared type list to accounts.
            _ListofTipoConti = new int[2] { _MODEL.csiType.Conto, _MODEL.csiType.Mastrino };
            updateConti();
            updateDocumenti();
            updateContabilità();
            switch (index)
            {
                case 1:
                    // The IVA report always passes mode 1, which calcRiepilogo uses as a monthly
                    // step.
                    cmd.PrintProcess(title, this.printLiquidazioneIVA, tPath, 1);
                    break;
                case 2:
                    cmd.PrintProcess(title, this.printAndamentoFatturato, tPath, mode);
                    break;
                case 3:
                    cmd.PrintProcess(title, this.printStatoPagamenti, tPath, mode);
                    break;
                case 4:
                    cmd.PrintProcess(title, this.printAnalisiCosti, tPath, mode);
                    break;
                default:                    
                    break;
            }
			// Always returns an empty string; PrintProcess produces the output.
			return "";
		}

        public String printLiquidazioneIVA(String template, int mode)
        {

            // Sales ImpIVA becomes DARE and purchase ImpIVA becomes AVERE, so each row's SALDO is
            // sales ImpIVA minus purchase ImpIVA, stepped by mode.
            this.calcRiepilogo(2, "ImpIVA", 3, "ImpIVA", mode);
            // The document binds to the Riepilogo data just refilled; open, expandTables,
            // convertText and close run in this order before getOutput.
            csiPrintDocument printdoc = new csiPrintDocument(component, "Riepilogo", 1);
            printdoc.open(template);
            printdoc.expandTables(true);
            printdoc.convertText();
            printdoc.close();
            return printdoc.getOutput();
        }

        public String printAndamentoFatturato(String template, int mode)
        {
            // Monthly Imponibile of sales invoices; tipo2 of 0 leaves AVERE at its default.
            this.calcRiepilogo(2, "Imponibile", 0, "", 1);
            csiPrintDocument printdoc = new csiPrintDocument(component, "Riepilogo", 1);
            printdoc.open(template);
            printdoc.expandTables(true);
            printdoc.convertText();
            printdoc.close();
            return printdoc.getOutput();
        }

        public String printAnalisiCosti(String template, int mode)
        {
            // Prints from Conto data whose balances printDocument refreshed just before.
            csiPrintDocument printdoc = new csiPrintDocument(component, "Conto", 1);
            printdoc.open(template);
            printdoc.expandTables(true);
            printdoc.convertText();
            printdoc.close();
            return printdoc.getOutput();
        }

        public String printStatoPagamenti(String template, int mode)
        {
            // Same Conto-based print as printAnalisiCosti, with its own template.
            csiPrintDocument printdoc = new csiPrintDocument(component, "Conto", 1);
            printdoc.open(template);
            printdoc.expandTables(true);
            printdoc.convertText();
            printdoc.close();
            return printdoc.getOutput();
        }
    }
}
