/*
 * Ledger account object made of a Nome key, a description, a Tipo that sets the balance sign, and
 * DARE and AVERE totals written by csiContabilita.updateContabilità. The static helpers find and
 * add look accounts up by Nome, and add creates an account only when none exists. ExecuteAction
 * builds sub-accounts whose names join a prefix and a code, so their totals roll up into the
 * parent. Its Aggiorna action reruns checkConti and then updateContabilità on the accounting
 * object. The nested converter limits Tipo in the property grid to the four values of _ListofTipo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.CodeDom;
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
	public class csiConto: csiObject, IBill
	{
		public csiConto(csiComponent component) : base(component, 0) { }
		public csiConto(csiComponent component, int index) : base(component, index) { }
		public csiConto(csiComponent component, int index, bool bInit) : base(component, index)
		{
			// With bInit true, init runs after base construction.
			if (bInit)
				this.init();
		}


		public override String objectName()
		{
			return "Conto";
		}

		public override String objectListName()
		{
			return "Conti";
		}

		public override int csiType()
		{
			return _MODEL.csiType.Conto;
		}

		/// <summary>
		/// Nome is the key property and the field that add, find and getCheck search on.
		/// </summary>
		public override String getPropKeyName()
		{
			return "Nome";
		}

		public override int getIcon(int mode)
		{
			return IconManager.book_yellow;
		}

		/// <summary>
		/// DARE and AVERE are read-only properties, so they are copied through setVar; Tipo and
		/// Riferimento are not copied.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			csiConto _obj = (csiConto)csiObj;
			Nome = _obj.Nome;
			Descrizione = _obj.Descrizione;
			setVar("DARE", _obj.DARE);
			setVar("AVERE", _obj.AVERE);
		}

		/// <summary>
		/// On insert, an existing name fails first; after that an empty Nome and then an empty
		/// Descrizione fail, in that order.
		/// </summary>
		public override csiCheck getCheck(checkMode mode)
		{
			//Check per l'inserimento
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
				return csiCheck.getFalse("Nome già esistente");
			//Check sui campi e proprietà generali
			if (Nome.Equals(""))
				return csiCheck.getFalse("Nome non assegnato");
			if (Descrizione.Equals(""))
				return csiCheck.getFalse("Descrizione non assegnata");
			return csiCheck.getTrue();
		}

		public override String ToString()
		{
			// Lists and pickers show Descrizione rather than Nome.
			return Descrizione;
		}

		/// <summary>
		/// Linear scan over all accounts with an exact, case-sensitive Nome comparison; returns the
		/// first match, or null when nothing matches or no accounts exist.
		/// </summary>
		public static csiConto find(csiComponent component, String nome)
		{
			csiObject[] cop_objs = component.getObjects(_MODEL.csiType.Conto);
			if (cop_objs != null)
			{
				foreach (csiObject o in cop_objs)
				{
					if (o.getVarS("Nome").Equals(nome))
						return (csiConto)o;
				}
			}
			return null;
		}

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		public override bool canSaveExternalData(int mode)
		{
			return true;
		}

		//Interfaccia IBill
		public String getBillName()
		{
			// The bill name is Nome, which updateContabilità matches against the journal's DARE
			// and AVERE columns.
			return Nome;
		}

		/// <summary>
		/// Field names into which updateContabilità writes the totals.
		/// </summary>
		public string getVarDARE()
		{
			return "DARE";
		}

		public string getVarAVERE()
		{
			return "AVERE";
		}

		/// <summary>
		/// Returns the existing account with this Nome unchanged; otherwise it creates, fills and
		/// registers a new one. The other arguments are ignored when an account already exists.
		/// </summary>
		public static csiConto add(csiComponent component, String Nome, String Descrizione, String Tipo, String linkName)
		{
			csiConto o_ret = (csiConto)component.getObject(_MODEL.csiType.Conto, "Nome", Nome);
			if (object.Equals(o_ret, null))
			{
				o_ret = new csiConto(component);
				// The data row must exist before setDefault and the setters run.
				o_ret.createDataRow();
				o_ret.setDefault();
				o_ret.Nome = Nome;
				o_ret.Descrizione = Descrizione;
				o_ret.Tipo = Tipo;
				o_ret.Link = linkName;
				component.addNewObject(o_ret);
			}
			return o_ret;
		}

		public override Dictionary<String, csiActionCommand> getCommands()
		{
			Dictionary<String, csiActionCommand> cmds = new Dictionary<String, csiActionCommand>();
			csiActionCommand cmd;

			// Aggiorna is the only command this class declares; it is flagged for the list view
			// and sent back to this object.
			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
			cmd.cmd = 1;
			cmd.bDataListView = true;
			cmd.bListAction = true;
			cmd.bNoObjAction = true;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Aggiorna";
			cmd.icon = IconManager.refresh_32;
			cmds.Add(cmd.title, cmd);

			return cmds;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
		{
			// Titles are matched by substring in this order, so a title containing several
			// keywords takes the first matching branch.
			String actionName = component.getCommandKey(getCommands(), action);
			if (actionName.Contains("CLIENTE"))
			{
				// If no customer is chosen, the result is null and nothing is created, yet the
				// action still counts as handled.
				csiCliente o_new = (csiCliente)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", _MODEL.csiType.Cliente, "", true);
				if (o_new != null)
				{
					// The sub-account name is CLIENTI.<Codice>; for example, customer C01 gives
					// CLIENTI.C01, which updateContabilità adds into CLIENTI.
					csiConto.add(o_new.component, "CLIENTI." + csiConto.getContoName(o_new), o_new.Codice, "DARE/AVERE", o_new.getLinkName());
				}
				return true;
			}
			else if (actionName.Contains("FORNITORE"))
			{
				csiFornitore o_new = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", _MODEL.csiType.Fornitore, "", true);
				if (o_new != null)
				{
					csiConto.add(o_new.component, "FORNITORI." + csiConto.getContoName(o_new), o_new.Codice, "AVERE/DARE", o_new.getLinkName());
				}
				return true;
			}
			else if (actionName.Contains("CONSULENZA"))
			{
				csiConsulenza o_new = (csiConsulenza)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", _MODEL.csiType.Consulenza, "", true);
				if (o_new != null)
				{
					// Consulting, maintenance and construction items all become VENDITE.<Codice>
					// revenue accounts of type AVERE.
					csiConto.add(o_new.component, "VENDITE." + o_new.Codice, o_new.Descrizione, "AVERE", o_new.getLinkName());
				}
				return true;
			}
			else if (actionName.Contains("MANUTENZIONE"))
			{
				csiManutenzione o_new = (csiManutenzione)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", _MODEL.csiType.Manutenzione, "", true);
				if (o_new != null)
				{
					csiConto.add(o_new.component, "VENDITE." + o_new.Codice, o_new.Descrizione, "AVERE", o_new.getLinkName());
				}
				return true;
			}
			else if (actionName.Contains("COSTRUZIONE"))
			{
				csiCostruzione o_new = (csiCostruzione)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", _MODEL.csiType.Costruzione, "", true);
				if (o_new != null)
				{
					csiConto.add(o_new.component, "VENDITE." + o_new.Codice, o_new.Descrizione, "AVERE", o_new.getLinkName());
				}
				return true;
			}
			else if (actionName.Equals((String)"Aggiorna"))
			{
				// The accounting object is fetched at index 1. Accounts are created before
				// balances are computed, so new accounts get totals in the same run.
				csiContabilita o_cont = (csiContabilita)component.getObject(_MODEL.csiType.Contabilita, 1);
				if (o_cont != null)
				{
					o_cont.checkConti();
					o_cont.updateContabilità();
				}
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		private const string catGenerale = "A) Generale";
		[Description("Nome")]
		[Category(catGenerale)]
		public string Nome
		{
			get
			{
				return this.getVarS("Nome");
			}
			set { this.setVar("Nome", value); }
		}

		[Description("Descrizione")]
		[Category(catGenerale)]
		public string Descrizione
		{
			get
			{
				return this.getVarS("Descrizione");
			}
			set { this.setVar("Descrizione", value); }
		}

        /// <summary>
        /// Allowed Tipo values; the getter passes index 0, DARE, to getCheckString as the default.
        /// </summary>
        public static string[] _ListofTipo = { "DARE", "AVERE", "DARE/AVERE", "AVERE/DARE" };
		[Description("Tipo")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{
			get
			{
				return this.getCheckString("Tipo", _ListofTipo[0]);
			}
			set { this.setVar("Tipo", value); }
		}
		//class per la gestione della combobox in CustomEditor
		public class objStringConverter : StringConverter
		{
			/// <summary>
			/// Exclusive standard values make the grid editor a drop-down that accepts only listed
			/// entries.
			/// </summary>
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
				// Only the Tipo property gets the list; any other property gets null.
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new StandardValuesCollection(_ListofTipo);
				else
					return null;
			}
		}

		[Description("DARE")]
		[Category(catGenerale)]
		public double DARE
		{
			get
			{
				// Read-only here; updateContabilità fills it through setVar.
				return this.getVarD("DARE");
			}
		}

		[Description("AVERE")]
		[Category(catGenerale)]
		public double AVERE
		{
			get
			{
				return this.getVarD("AVERE");
			}
		}

		[Description("Saldo")]
		[Category(catGenerale)]
		[TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
		public double Saldo
		{
			get
			{
				// Example: DARE 500 and AVERE 200 give 300 for DARE or DARE/AVERE and −300 for
				// AVERE or AVERE/DARE; the result is also stored as Saldo.
				if (Tipo.Equals("DARE") || Tipo.Equals("DARE/AVERE"))
					return this.setVarD("Saldo", (this.DARE - this.AVERE));
				//AVERE + AVERE/DARE
				return this.setVarD("Saldo", (this.AVERE - this.DARE));
			}
		}

		[Description("Eventuale riferimento ad un conto ufficiale")]
		[Category(catGenerale)]
		public string Riferimento
		{
			get
			{
				return this.getVarS("Riferimento");
			}
			set { this.setVar("Riferimento", value); }
		}

		public static String getContoName(csiObject obj)
		{
			// The sub-account code is the object's Codice field.
			return obj.getVarS("Codice");
		}
	}
}
