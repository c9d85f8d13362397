/*
 * Models the condominium entity on top of csiObject, whose properties read and write named
 * variables through getVarS and setVar. Editing Amministratore goes through find, which opens a
 * list picker over anagrafica records and returns the chosen record's Nominativo. getCommands
 * offers a single Regolamento command, and ExecuteAction lets the base class handle an action
 * first. printDocument builds a template path and passes printRegolamento as a delegate to
 * PrintProcess, which fills the template for this entity's ID and returns the output.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
	/// <summary>
	/// classe per la gestione dell'entità Condominio
	/// </summary>
	public class csiCondominio : csiObject
	{
		public const string				catRegolamento="R) Regolamento";

		/// <summary>
		/// Without an explicit index the object is built with index 0.
		/// </summary>
		public csiCondominio(csiComponent component) : base(component, 0)
		{
		}
		public csiCondominio(csiComponent component, int index) : base(component, index)
		{
		}
		public csiCondominio(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}
		public override string objectName()
		{
			return("Condominio");
		}
		public override string objectListName()
		{
			return("Condomini");
		}
		public override int csiType()
		{
			return((int) ToolType.Condominio);
		}
		public override bool isSingle()
		{
			return(true);
		}
        public override int getIcon(int mode)
        {
            return 1139;
        }
        /// <summary>
        /// Only the Amministratore variable opens the picker; any other name gets its current value
        /// back unchanged, and closing the picker without a choice yields an empty string.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Amministratore"))
            {
                csiAnagrafica ana = (csiAnagrafica)csiActionCommand.SelectByListEditor(
                    component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100, "", true, component.getCmpArchivio("anagrafica"), false);
                if (ana != null)
                {
                    return ana.Nominativo;
                }
                return "";
            }
            return value;
        }
        [Category("A) Generale")]
		[Description("Nome")]
		public string Nome
		{
			get
			{
				return((string) getVarS("Nome"));
			}
			set
			{
				// The name is stored only when checkPrimaryKey accepts it; otherwise the previous
				// value stays and showPrimaryKey is called instead.
				if(checkPrimaryKey("Nome", value))
				{
					setVar("Nome", value);
				}
				else
				{
					showPrimaryKey("Nome");
				}
			}
		}
		[Category("A) Generale")]
		[Description("Indirizzo")]
		public string Indirizzo
		{
			get
			{
				return((string) getVarS("Indirizzo"));
			}
			set
			{
				setVar("Indirizzo", value);
			}
		}
		[Category("A) Generale")]
		[Description("Descrizione")]
		[Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)),Json(true)]
		public string Descrizione
		{
			get
			{
				return((string) getVarS("Descrizione"));
			}
			set
			{
				setVar("Descrizione", value);
			}
		}
		[Category("A) Generale")]
		[Description("Amministratore")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string Amministratore
		{
			get
			{
				return((string) getVarS("Amministratore"));
			}
			set
			{
				setVar("Amministratore", value);
			}
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// A true result from the base class ends handling here, so the cases below run only
			// for actions the base did not claim.
			if (base.ExecuteAction(sender, action, param1, param2, param3)) return(true);
			component.getCommandKey(getCommands(), action);
            switch (action)
            {
                // Action 99 is reported as handled without doing any further work.
                case 99: // aggiorna regolamento
                    return(true);
			}
			return(false);
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> lst = new Dictionary<string, csiActionCommand>();
			// Articolo Regolamento Condominio
			csiActionCommand cmdA = new csiActionCommand(component, this);
			cmdA.cmd = (int) ActionCodes.ArticoloRegolamentoCondominio;
			cmdA.ot_type = (int)ObjectType.ArticoloRegolamentoCondominio;
			cmdA.title = "Regolamento";
			cmdA.bDataEditView = true;
			cmdA.icon = 251;
			// Commands are keyed by title, so adding a second command titled "Regolamento" would
			// make Add throw ArgumentException.
			lst.Add(cmdA.title, cmdA);
			return(lst);
		}
        // stampa documenti associati al Condominio - articolo Regolamento Condominio
        public override string printDocument(int index, string title, int mode)
        {
            // Substring(1) drops the first character of the model extension, so ".abc" gives
            // output path + "abc\object.Template.reg.docx"; an empty extension makes Substring
            // throw.
            string template = component.getOutputPath() + component.getModelExt().Substring(1) + "\\object.Template.reg.docx";
            csiActionCommand cmdP = new csiActionCommand(component, this);
            // Only index 1 starts a print, and the method returns an empty string whatever the
            // index.
            switch (index) // index del relativo report
            {
                case 1: // Regolamento
                    cmdP.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRegolamento), template, mode);
                    break;
            }
            return "";
        }
        public string printRegolamento(string template, int mode)
        {
			csiPrintDocument pd=new csiPrintDocument(component, "ArticoloRegolamentoCondominio", ID);
			// The view format, defaulting to pdf, is used unless mode is 1, which switches to the
			// edit format, defaulting to docx.
			pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
            {
                pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
			// A template that fails to open gives an empty string instead of an output.
			if (!pd.open(template)) return "";
			pd.open(template);
            pd.testConditionalBlocks();
            // Progress is reported as 30, 60, 80 and 100 after the conditional-block, block, table
            // and text stages.
            pd.setProcess(30);
            pd.expandBlocks();
            pd.setProcess(60);
            pd.expandTables(true);
			pd.setProcess(80);
            pd.convertText();
			pd.setProcess(100);
			pd.close();
			return(pd.getOutput());
        }
    }
}
