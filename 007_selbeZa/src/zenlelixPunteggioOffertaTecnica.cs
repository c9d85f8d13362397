/*
 * Keeps the technical-offer score each commissioner gives a bidder on an element, type 335, with a
 * summed pair-comparison total and a score bounded to [0;1]. Its one command, "Crea punteggi",
 * asks the tender (type 331, index 1) to build the score matrix. The class also round-trips its
 * records through semicolon-separated text files. Import replaces every existing record of this
 * type with the file's rows, and export writes a header followed by one line per record, in the
 * order getObjects returns them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;
using csiIFC;
using System.IO;

namespace selbeZa
{
public class csiPunteggioOffertaTecnica : csiObject
    {
    public csiPunteggioOffertaTecnica(csiComponent component) : base(component, 0) { }
	public csiPunteggioOffertaTecnica(csiComponent component, int index) : base(component, index) { init(); }
	public csiPunteggioOffertaTecnica(csiComponent component, int index, bool bInit) : base(component, index) 
	{
	if(bInit) init();
	}
	public override void setDefault()
	{
	base.setDefault();
	copyFrom(component.getObject(csiType()));
	}
	public override void init()
	{}
	public override string objectName() 
	{ 
	return "PunteggioOffertaTecnica"; 
	}
	public override int csiType()
	{
	return 335;
	}
	public override int getIcon(int mode)
	{
	return 1117;
	}
	public override void copyFrom(csiObject csiObj)
	{
	base.copyFrom(csiObj);
	csiPunteggioOffertaTecnica csiO = (csiPunteggioOffertaTecnica) csiObj;
	}
	public override csiCheck getCheck(checkMode mode)
	{
	return csiCheck.getTrue();
	}
	
	/// <summary>
	/// Command number 1 must match case 1 in ExecuteAction.
	/// </summary>
	public override Dictionary<string, csiActionCommand> getCommands()
		{
		Dictionary<string, csiActionCommand> actionCollection = new Dictionary<string, csiActionCommand>();
		csiActionCommand A = null;
		A = new csiActionCommand(component, this);
		A.bSend2obj = true;
		A.cmd = 1;
		A.ot_type = csiType();
		A.title = "Crea punteggi";
		A.bDataEditView = true;
		A.bDataListView = true;
		A.icon = 1056;
		actionCollection.Add(A.title, A);
		return actionCollection;
		}
		
	/// <summary>
	/// Action 1 always returns true, and it builds the matrix only when the tender exists and its
	/// Criterio contains "Offerta". Other actions return false.
	/// </summary>
	public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
	{
	csiGara G;
	switch(action)
		{
		case 1:
			G = getGara();
			if(!Object.Equals(G, null))
				{
				if(G.Criterio.Contains("Offerta"))
					G.creaMatricePunteggi();
				}
			return true;
			
		}
	return false;
	}
	
	private csiGara getGara()
	{
	return (csiGara) component.getObject(331,1);
	}
	
	public override bool canLoadExternalData(int mode)
	{
	return true;
	}
	
	/// <summary>
	/// A file-dialog filter with the description before the bar and the patterns after it. Import
	/// and export use the same one.
	/// </summary>
	public override string getFilterImportData(int mode)
	{
	return "Punteggi (Commissario;ElementoTecnico;Partecipante;Punteggio)|*.csv;*.dat;*.txt";
	}
	
	/// <summary>
	/// Returns false only for a missing file. The first line is read and discarded as the header
	/// that saveExternalData writes. All records of this type are cleared before any row is parsed,
	/// so a file holding just the header leaves the list empty. Rows that do not split into exactly
	/// four fields are skipped, so a semicolon inside a name drops that row.
	/// </summary>
	public override bool loadExternalData(string filename)
	{
	if(!File.Exists(filename))
		return false;
	StreamReader IMP = new StreamReader(filename);
	string l = IMP.ReadLine();
	l = IMP.ReadLine();
	int r = 1;
	component.clearData(csiType());
	while(!Object.Equals(l, null))
		{
		string[] A1 = l.Split(';');
		if(!Object.Equals(A1, null))
			if(A1.Length == 4)
				{
				csiPunteggioOffertaTecnica B = new csiPunteggioOffertaTecnica(component, 0);
				B.createDataRow();
				B.setDefault();
				B.Commissario = A1[0];
				B.ElementoTecnico = A1[1];
				B.Partecipante = A1[2];
				System.Globalization.CultureInfo oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
				System.Threading.Thread.CurrentThread.CurrentCulture = component.csiCulture;
				B.Punteggio = Convert.ToDouble(A1[3]);
				System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
				component.addNewObject(B);
				}
		l = IMP.ReadLine();
		r++;
		}
	IMP.Close();
	return true;
	}
	
	public override bool canSaveExternalData(int mode)
	{
	return true;
	}
	
	public override string getFilterExportData(int mode)
	{
	return "Punteggi (Commissario;ElementoTecnico;Partecipante;Punteggio)|*.csv;*.dat;*.txt";
	}
	
	public override bool saveExternalData(string filename, string filter)
	{
	// A StreamWriter opened on a path creates the file or overwrites an existing one.
	StreamWriter EXP = new StreamWriter(filename);
	// loadExternalData skips this header line, so the two methods stay in step.
	EXP.WriteLine("File Punteggi formato: Commissario;ElementoTecnico;Partecipante;Punteggio");
	csiObject[] A = component.getObjects(csiType());
	if(!Object.Equals(A, null))
		{
		// r runs from 1 to Length and indexes A[r-1], which covers each element once. Every
		// element must be of this class for the cast to succeed.
		for(int r = 1;r <= A.Length;r++)
			{
			csiPunteggioOffertaTecnica S = (csiPunteggioOffertaTecnica) A[r-1];
			// Punteggio is written with the current thread culture, while import parses with
			// component.csiCulture. The round trip only matches when the two agree.
			EXP.WriteLine(S.Commissario + ";" + S.ElementoTecnico + ";" + S.Partecipante + ";" + S.Punteggio.ToString());
			}
		}
			
	EXP.Close();
	return true;
	}
	
	// proprieta'

	[Description("Commissario")]
	[Category("A) Generale")]
	public string Commissario 
		{
		set{ setVar("Commissario",value); }
		get{ return getVarS("Commissario"); }
		}

	[Description("Elemento tecnico dell'offerta")]
	[Category("A) Generale")]
	public string ElementoTecnico 
		{
		set{ setVar("ElementoTecnico",value); }
		get{ return getVarS("ElementoTecnico"); }
		}

	[Description("Partecipante")]
	[Category("A) Generale")]
	public string Partecipante 
		{
		set{ setVar("Partecipante",value); }
		get{ return getVarS("Partecipante"); }
		}


	[Description("Somma dei punteggi ottenuti con il metodo del confronto a coppie")]
		[Category("A) Generale")]
		[Decimal(3)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Punteggi 
		{
			set{ setVar("Punteggi",value); }
			get{ return getVarD("Punteggi"); }
		}


		[Range("[0;1]")]
		[Description("Punteggio compreso fra 0 e 1; inserito manualmente o interpolato")]
			[Category("A) Generale")]
			[Decimal(3)]
			[TypeConverter(typeof(edsLibraryDoubleConverter))]
			public double Punteggio 
				{
					set{ setVarRange("Punteggio",value); }
					get{ return getVarD("Punteggio"); }
				}

			[Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
			[TypeConverter(typeof(edsMultilineStringConverter))]
			[Description("Nota")]
			[Category("A) Generale")]
			public string Nota 
				{
				set{ setVar("Nota",value); }
				get{ return getVarS("Nota"); }
				}
    }
}
