/*
 * Defines the records behind millesimi tables: three coefficient kinds (external area, unit, room)
 * and the table itself. Each is a csiObject whose properties read and write named values through
 * getVarS, getVarD and setVar, and whose attributes drive a property grid. In each coefficient
 * class a nested StringConverter limits Tipo to that class's static list, and Valore is
 * range-checked in its setter. getCheck rejects an empty Descrizione, or on insert one already
 * stored for the same type. csiTabellaTabMil fills the static floor list _ListofPiani in init,
 * reports which parameters its Tipo does not use, builds a text formula, and sums room quantities
 * over the rooms assigned to it; getTotaleFormula then picks one of those sums.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
	/// <summary>
	/// Coefficiente di area esterna per la tabella dei millesimi.
	/// </summary>
	public class csiCoefficienteAreaEsternaTabMil:csiObject	{
		/// <summary>
		/// All three constructors only forward to csiObject; the bInit flag of the third is
		/// accepted but not used here.
		/// </summary>
		public csiCoefficienteAreaEsternaTabMil(csiComponent component):base(component) { }
		public csiCoefficienteAreaEsternaTabMil(csiComponent component, int index):base(component,index) { }
		public csiCoefficienteAreaEsternaTabMil(csiComponent component,int index,bool bInit):base(component,index){}
		/// <summary>
		/// Allowed values for Tipo, shown by objStringConverter; element 0 is also the fallback
		/// passed to getCheckString in the Tipo getter, so the array must not be empty.
		/// </summary>
		internal static string[] _ListofTipoCoefficiente={"Utilizzazione"}	;
		/// <summary>
		/// Both overrides return true, which makes the list exclusive: the grid offers a closed
		/// drop-down rather than free text.
		/// </summary>
		class objStringConverter:StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true ;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true ;
			}
			/// <summary>
			/// Only a property named "Tipo" gets the list; any other property using this converter
			/// gets null, that is, no standard values.
			/// </summary>
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo")) 
					return new TypeConverter.StandardValuesCollection(_ListofTipoCoefficiente );
				return null;
			}
		}
		[Description("Tipo di coefficiente"),Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter)),RefKey(1,"Utilizzazione")]
		public string Tipo
		{
			// Passes the first allowed type as the second argument of getCheckString, here
			// "Utilizzazione".
			get {return getCheckString("Tipo",_ListofTipoCoefficiente[0]);}
			set {setVar("Tipo",value);}
		}
		[Description("Descrizione"),Category("A) Generale") ]
		public string Descrizione
		{
			get {return getVarS("Descrizione");}
			set {setVar("Descrizione",value);}
		}
		[Description("Valore"),Category("A) Generale")]
		[Range("]0;2]"),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Valore
		{
			get {return getVarD("Valore");}
			set 
			{
				// A value outside the interval declared by the Range attribute is not stored: the
				// old value stays and showRange is called instead.
				if (checkRange("Valore",value))
					setVar("Valore",value);
				else showRange("Valore") ;
			}
		}
		/// <summary>
		/// Read with an empty string as the getCheckString fallback.
		/// </summary>
		[Description("Criterio per la selezione automatica"),Category("A) Generale") ]
		public string Criterio
		{
			get {return getCheckString("Criterio","");}
			set {setVar("Criterio",value);}
		}
		public override string objectName()
		{
			return "CoefficienteAreaEsternaTabMil";
		}
		public override int csiType()
		{
			return (int)csiCost.csiType.CoefficienteAreaEsternaTabMil ;
		}
		public override csiCheck getCheck(checkMode mode)
		{	
			// On insert the duplicate check runs first, so an empty Descrizione that already
			// exists for this type reports "già utilizzata"; in other modes only emptiness is
			// checked.
			if ((mode==checkMode.insert) && (component.getDataCount(this.csiType(),"Descrizione",Descrizione)>0))
				return csiCheck.getFalse("Descrizione già utilizzata");
			else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			return csiCheck.getTrue() ;
		}
		public override int getIcon(int mode)
		{
			return (int)edsImageList.Images.Coefficiente ;
		}
		public override bool canLoadExternalData(int mode) { return true;}
		/// <summary>
		/// A file dialog filter in "label|patterns" form; the label names the expected column order
		/// Tipo;Descrizione;Valore.
		/// </summary>
		public override String getFilterImportData(int mode) { return "Tabella coefficienti (Tipo;Descrizione;Valore)|*.csv;*.dat;*.txt"; }
	}
	/// <summary>
	/// Coefficiente situazione di unità per la tabella dei millesimi.
	/// </summary>
	public class csiCoefficienteUnitaTabMil:csiObject
	{
		/// <summary>
		/// Three allowed Tipo values; element 0, "Funzionalità", is the getter fallback.
		/// </summary>
		internal static string[] _ListofTipoCoefficiente={"Funzionalità","Piano","Destinazione"}	;
		public csiCoefficienteUnitaTabMil(csiComponent component):base(component) { }
		public csiCoefficienteUnitaTabMil(csiComponent component, int index):base(component,index) { }
		public csiCoefficienteUnitaTabMil(csiComponent component,int index,bool bInit):base(component,index){}
		/// <summary>
		/// Same converter as in the other coefficient classes, but it reads this class's
		/// _ListofTipoCoefficiente, so the drop-down shows unit coefficient types.
		/// </summary>
		class objStringConverter:StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true ;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true ;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo")) 
					return new TypeConverter.StandardValuesCollection(_ListofTipoCoefficiente );
				return null;
			}
		}

		[Description("Tipo di coefficiente"),Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter)),RefKey(1,"Funzionalità;Piano;Destinazione")]
		public string Tipo
		{
			get {return getCheckString("Tipo",_ListofTipoCoefficiente[0]);}
			set {setVar("Tipo",value);}
		}

		[Description("Descrizione"),Category("A) Generale") ]
		public string Descrizione
		{
			get {return getVarS("Descrizione");}
			set {setVar("Descrizione",value);}
		}

		[Description("Valore"),Category("A) Generale")]
		[Range("]0;2]"),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Valore
		{
			get {return getVarD("Valore");}
			set 
			{
				if (checkRange("Valore",value))
					setVar("Valore",value);
				else showRange("Valore") ;
			}
		}
		public override string objectName()
		{
			return "CoefficienteUnitaTabMil";
		}
		public override int csiType()
		{
			return (int)csiCost.csiType.CoefficienteUnitaTabMil ;
		}
		/// <summary>
		/// Same rules as the external area coefficient: duplicate Descrizione rejected only on
		/// insert, empty Descrizione always rejected.
		/// </summary>
		public override csiCheck getCheck(checkMode mode)
		{	
			if ((mode==checkMode.insert) && (component.getDataCount(this.csiType(),"Descrizione",Descrizione)>0))
				return csiCheck.getFalse("Descrizione già utilizzata");
			else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			return csiCheck.getTrue() ;
		}
		public override int getIcon(int mode)
		{
			// Uses a separate icon from the other two coefficient classes, which share
			// Coefficiente.
			return (int)edsImageList.Images.CoefficienteUnita ;
		}
		public override bool canLoadExternalData(int mode) { return true;}
		public override String getFilterImportData(int mode) { return "Tabella coefficienti (Tipo;Descrizione;Valore)|*.csv;*.dat;*.txt"; }

	}
	/// <summary>
	/// Coefficiente situazione di vano per la tabella dei millesimi.
	/// </summary>
	public class csiCoefficienteVanoTabMil:csiObject
	{
		/// <summary>
		/// Five allowed Tipo values; element 0, "Luminosità", is the getter fallback.
		/// </summary>
		internal static string[] _ListofTipoCoefficiente={"Luminosità","Prospetto","Orientamento","Altezza","Utilizzazione"}	;
		public csiCoefficienteVanoTabMil(csiComponent component):base(component) { }
		public csiCoefficienteVanoTabMil(csiComponent component, int index):base(component,index) { }
		public csiCoefficienteVanoTabMil(csiComponent component,int index,bool bInit):base(component,index){}
		class objStringConverter:StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true ;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true ;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo")) 
					return new TypeConverter.StandardValuesCollection(_ListofTipoCoefficiente );
				return null;
			}
		}

		[Description("Tipo di coefficiente"),Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter)),RefKey(1,"Luminosità;Prospetto;Orientamento;Altezza;Utilizzazione")]
		public string Tipo
		{
			get {return getCheckString("Tipo",_ListofTipoCoefficiente[0]);}
			set {setVar("Tipo",value);}
		}

		[Description("Descrizione"),Category("A) Generale") ]
		public string Descrizione
		{
			get {return getVarS("Descrizione");}
			set {setVar("Descrizione",value);}
		}

		[Description("Valore"),Category("A) Generale")]
		[Range("]0;2]"),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Valore
		{
			get {return getVarD("Valore");}
			set 
			{
				if (checkRange("Valore",value))
					setVar("Valore",value);
				else showRange("Valore") ;
			}
		}
		[Description("Criterio per la selezione automatica"),Category("A) Generale") ]
		public string Criterio
		{
			get {return getCheckString("Criterio","");}
			set {setVar("Criterio",value);}
		}
		public override string objectName()
		{
			return "CoefficienteVanoTabMil";
		}
		public override int csiType()
		{
			return (int)csiCost.csiType.CoefficienteVanoTabMil ;
		}
		public override csiCheck getCheck(checkMode mode)
		{	
			if ((mode==checkMode.insert) && (component.getDataCount(this.csiType(),"Descrizione",Descrizione)>0))
				return csiCheck.getFalse("Descrizione già utilizzata");
			else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			return csiCheck.getTrue() ;
		}
		public override int getIcon(int mode)
		{
			return (int)edsImageList.Images.Coefficiente ;
		}
		public override bool canLoadExternalData(int mode) { return true;}
		/// <summary>
		/// Unlike the other two coefficient filters, the column list here includes Criterio as a
		/// fourth field.
		/// </summary>
		public override String getFilterImportData(int mode) { return "Tabella coefficienti (Tipo;Descrizione;Valore;Criterio)|*.csv;*.dat;*.txt"; }
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException if csiObj is not a room coefficient.
			csiCoefficienteVanoTabMil obj=(csiCoefficienteVanoTabMil)csiObj;
			Tipo=obj.Tipo;
			Descrizione=obj.Descrizione;
			// Goes through the Valore setter, so a source value outside the range is not copied
			// and showRange is called instead.
			Valore=obj.Valore;
			Criterio=obj.Criterio;
		}
	}
	/// <summary>
	/// Tabella di millesimi.
	/// </summary>
	public class csiTabellaTabMil:csiObject
	{
		/// <summary>
		/// Order matters: getFormula tests Tipo against indexes 0 to 3 of this array, while
		/// getHideProperties and getTotaleFormula compare against literal strings that must stay
		/// equal to these entries.
		/// </summary>
		public static string[] _ListofTipoTabella={"Proprietà","Scala/Ascensore","Condizionamento","Combinazione"}	;
		/// <summary>
		/// Static and shared by every table instance; it stays null until init finds a Piano data
		/// table, and each init replaces it.
		/// </summary>
		public static string[] _ListofPiani=null;
		/// <summary>
		/// Category names used by the Category attributes below to group the parameters of each
		/// table type in the grid.
		/// </summary>
		public const string catProprietà="D.1) Parametri per tabella proprietà";
		public const string catCondizionamento="D.2) Parametri per tabella condizionamento";
		public const string catScalaAscensore="D.3) Parametri per tabella scala/ascensore";
		public const string catCombinazione="D.4) Parametri per tabella combinazione";
		public csiTabellaTabMil(csiComponent component):base(component) { }
		public csiTabellaTabMil(csiComponent component, int index):base(component,index) { this.init();}
		/// <summary>
		/// The single-argument constructor never calls init, the index constructor always does, and
		/// this one only when bInit is true.
		/// </summary>
		public csiTabellaTabMil(csiComponent component,int index,bool bInit):base(component,index){if(bInit) this.init();}
		
		/// <summary>
		/// Gives a new table the defaults: active, type "Proprietà", both coefficient flags on, and
		/// the listed percentages at 50, except PercDistanzaImpianto at 0; PercSupInterna is not
		/// set here.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault ();
			Attiva=true;
			Tipo=_ListofTipoTabella[0];
			CoeffUnità=true;
			CoeffVano=true;
			PercSupRadiante=50;
			PercVolume=50;
			PercTabellaProprietà=50;
			PercAltezzaSuolo=50;
			PianoEscluso="(non assegnato)";
			PercTabella1=50;
			PercTabella2=50;
			PercDistanzaImpianto=0;
		}
		public override void init()
		{
			base.init();
			// If no Piano table is returned, _ListofPiani keeps whatever an earlier init left
			// there, possibly null.
			DataTable dt=component.getDataTable((int)csiCost.csiType.Piano);
			if(dt!=null)
			{
				// One slot more than the floor count, because index 0 holds the "(non assegnato)"
				// entry; with 3 floors the array has 4 entries and floor row k goes to index k+1.
				_ListofPiani=new string[dt.Rows.Count+1];
				_ListofPiani[0]="(non assegnato)";
				for(int i=1;i<=dt.Rows.Count;i++)
					_ListofPiani[i]=(string)dt.Rows[i-1]["Nome"];
			}
		}
		class objStringConverter:StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true ;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true ;
			}
			/// <summary>
			/// Serves two properties from one converter: Tipo gets the table types and PianoEscluso
			/// gets the shared floor list.
			/// </summary>
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo")) 
					return new TypeConverter.StandardValuesCollection(_ListofTipoTabella );
				else if (context.PropertyDescriptor.Name.Equals("PianoEscluso")) 
					return new TypeConverter.StandardValuesCollection(_ListofPiani );
				return null;
			}
		}
		[Description("Nome"),Category("A) Generale"),Position(1,1)]
		public string Nome
		{
			get {return getVarS("Nome");}
			set {setVar("Nome",value);}
		}

		[Description("Tipo di tabella"),Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter)),Refresh(true,false,false)]
		public string Tipo
		{
			// Falls back to "Proprietà" as the second getCheckString argument.
			get {return getCheckString("Tipo",_ListofTipoTabella[0]);}
			set {setVar("Tipo",value);}
		}
		[Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione"),Category("A) Generale") ]
		public string Descrizione
		{
			get {return getVarS("Descrizione");}
			set {setVar("Descrizione",value);}
		}
		[Description("Formula"),Category("A) Generale") ]
		public string Formula
		{
			// Reading Formula has a side effect: the text is rebuilt by getFormula and written
			// back through setVar whenever it differs from the stored value. There is no setter;
			// copyFrom stores it with setVar directly.
			get 
			{
				string sResult=getFormula();
				if (!sResult.Equals(this.getVarS ("Formula")))
					this.setVar("Formula",sResult);
				return sResult;
			}
		}
		[Description("Commento"),Category("A) Generale") ]
		[Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		public string Commento
		{
			get {return getVarS("Commento");}
			set {setVar("Commento",value);}
		}
		[Description("Attiva/disattiva la tabella"),Category("A) Generale") ]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool Attiva
		{
			get 
			{
				// A stored "0" or an empty string reads as false before getVarB is consulted, so a
				// table never given a value reads as inactive; setDefault sets it to true.
				string s=this.getVarS("Attiva");
				if(s.Equals("0")|| s.Equals("")) return false;
				return getVarB("Attiva");
			}
			set {setVar("Attiva",value);}
		}
		[DisplayName("Utilizza coeff.unità"),Description("Utilizza i coefficienti di unità"),Category(catProprietà)]
		[TypeConverter(typeof(edsBooleanConverter)),Position(0,1,0)]
		public bool CoeffUnità
		{
			get 
			{
				// Same rule as Attiva: "0" or an unset value reads as false.
				string s=this.getVarS("CoeffUnità");
				if(s.Equals("0")|| s.Equals("")) return false;
				return getVarB("CoeffUnità");
			}
			set {setVar("CoeffUnità",value);}
		}
		[DisplayName("Utilizza coeff.vano"),Description("Utilizza i coefficienti di vano"),Category(catProprietà)]
		[TypeConverter(typeof(edsBooleanConverter)),Position(0,1,0)]
		public bool CoeffVano
		{
			get 
			{
				// Same rule as Attiva: "0" or an unset value reads as false.
				string s=this.getVarS("CoeffVano");
				if(s.Equals("0")|| s.Equals("")) return false;
				return getVarB("CoeffVano");
			}
			set {setVar("CoeffVano",value);}
		}
		[DisplayName("% superficie radiante"),Description("Percentuale Sup.Radiante"),Category(catCondizionamento)]
		[Position(0,1,0)]
		public double PercSupRadiante
		{
			get {return getVarD("PercSupRadiante");}
			set {setVar("PercSupRadiante",value);}
		}
		[DisplayName("% volume"),Description("Percentuale Volume"),Category(catCondizionamento)]
		[Position(0,1,0)]
		public double PercVolume
		{
			get {return getVarD("PercVolume");}
			set {setVar("PercVolume",value);}
		}
		[DisplayName("% distanza impianto"),Description("Percentuale distanza impianto di condizionamento"),Category(catCondizionamento)]
		[Position(0,1,0)]
		public double PercDistanzaImpianto
		{
			get {return getVarD("PercDistanzaImpianto");}
			set {setVar("PercDistanzaImpianto",value);}
		}
		[DisplayName("% superficie"),Description("Percentuale superficie interna"),Category(catCondizionamento)]
		[Position(0,1,0)]
		public double PercSupInterna
		{
			get {return getVarD("PercSupInterna");}
			set {setVar("PercSupInterna",value);}
		}
		[DisplayName("% tabella proprietà"),Description("Percentuale tabella di proprietà"),Category(catScalaAscensore)]
		[Position(0,1,0)]
		public double PercTabellaProprietà
		{
			get {return getVarD("PercTabellaProprietà");}
			set {setVar("PercTabellaProprietà",value);}
		}
		[DisplayName("% altezza al suolo"),Description("Percentuale altezza dal suolo"),Category(catScalaAscensore)]
		[Position(0,1,0)]
		public double PercAltezzaSuolo
		{
			get {return getVarD("PercAltezzaSuolo");}
			set {setVar("PercAltezzaSuolo",value);}
		}
		[DisplayName("Piano escluso"),Description("Piano escluso nella tabella"),Category(catScalaAscensore)]
		[TypeConverter(typeof(objStringConverter))]
		[Position(0,1,0)]
		public string PianoEscluso
		{
			get 
			{
				// Without a loaded floor list the literal "(non assegnato)" is returned, matching
				// entry 0 of the list that init builds.
				if (_ListofPiani!=null && _ListofPiani.Length>0)
					return getCheckString("PianoEscluso",_ListofPiani[0]);
				else return "(non assegnato)";
			}
			set {setVar("PianoEscluso",value);}
		}
		[DisplayName("Prima tabella"),Description("Prima tabella"),Category(catCombinazione)]
		[Position(0,-1,0)]
		public string Tabella1
		{
			get {return getVarS("Tabella1");}
			set {setVar("Tabella1",value);}
		}
		[DisplayName("% prima tabella"),Description("Percentuale relativa alla prima tabella"),Category(catCombinazione)]
		[Position(0,-1,0)]
		public double PercTabella1
		{
			get {return getVarD("PercTabella1");}
			set {setVar("PercTabella1",value);}
		}
		[DisplayName("Seconda tabella"),Description("Seconda tabella"),Category(catCombinazione)]
		[Position(0,-1,0)]
		public string Tabella2
		{
			get {return getVarS("Tabella2");}
			set {setVar("Tabella2",value);}
		}
		[DisplayName("% Seconda tabella"),Description("Percentuale relativa alla seconda tabella"),Category(catCombinazione)]
		[Position(0,-1,0)]
		public double PercTabella2
		{
			get {return getVarD("PercTabella2");}
			set {setVar("PercTabella2",value);}
		}
		public override string objectName()
		{
			return "TabellaTabMil";
		}
		public override int csiType()
		{
			return (int)csiCost.csiType.TabellaTabMil ;
		}
		/// <summary>
		/// Ritorna il nome dell'oggetto.
		/// </summary>
		public override string getName()
		{
			return Nome;
		}		
		public override csiCheck getCheck(checkMode mode)
		{	
			if ((mode==checkMode.insert) && (component.getDataCount(this.csiType(),"Nome",Nome)>0))
				return csiCheck.getFalse("Nome già utilizzato");
			else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
			return csiCheck.getTrue() ;
		}
		public override int getIcon(int mode)
		{
			return (int)edsImageList.Images.TabellaMillesimi ;
		}
		public override String[] getHideProperties()
		{
			// Starts from the base class's hidden names and appends the ones the current Tipo does
			// not use.
			System.Collections.Generic.List<string> tmp=	new System.Collections.Generic.List<string>(base.getHideProperties());
			if(Tipo.Equals("Proprietà"))
			{
				// "Proprietà" uses only the two coefficient flags, so every percentage, both
				// combined tables and the excluded floor are hidden.
				tmp.AddRange(new string[]{"Tabella1","PercTabella1",
											 "Tabella2","PercTabella2",
											 "PercTabellaProprietà",
											 "PercSupRadiante","PercVolume","PercDistanzaImpianto","PercAltezzaSuolo",
											 "PianoEscluso","PercSupInterna"});
			}
			else if(Tipo.Equals("Scala/Ascensore"))
			{
				// "Scala/Ascensore" keeps PercTabellaProprietà, PercAltezzaSuolo and PianoEscluso
				// visible.
				tmp.AddRange(new string[]{"Tabella1","PercTabella1",
											 "Tabella2","PercTabella2",
											 "CoeffUnità","CoeffVano",
											 "PercSupRadiante","PercVolume","PercDistanzaImpianto",
											 "PercSupInterna"});

			}
			else if(Tipo.Equals("Condizionamento"))
			{
				// "Condizionamento" keeps the four percentages PercSupRadiante, PercVolume,
				// PercDistanzaImpianto and PercSupInterna visible.
				tmp.AddRange(new string[]{"Tabella1","PercTabella1",
											 "Tabella2","PercTabella2",
											 "CoeffUnità","CoeffVano",
											 "PercAltezzaSuolo","PianoEscluso","PercTabellaProprietà"});
			}
			else if(!Tipo.Equals("Combinazione"))
			{
				// Reached for any Tipo outside the four known ones; only the combination fields
				// stay visible. "Combinazione" itself adds nothing to the list.
				tmp.AddRange(new string[]{"CoeffUnità","CoeffVano",
											 "PercTabellaProprietà",
											 "PercSupRadiante","PercVolume","PercDistanzaImpianto","PercAltezzaSuolo",
											 "PianoEscluso","PercSupInterna"});
			}
			return tmp.ToArray();
		}
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom (csiObj);
			csiTabellaTabMil obj=(csiTabellaTabMil)csiObj;
			// The source's Nome is not copied: a name from getNextName is used instead, so the
			// copy does not carry the source's name into the Nome check that getCheck makes on
			// insert.
			setVar ("Nome",component.getNextName (csiType(),""));
			setVar ("Tipo",obj.Tipo);
			setVar ("Descrizione",obj.Descrizione);
			setVar ("Formula",obj.Formula);
			setVar ("Commento",obj.Commento);
			Attiva=obj.Attiva;
			CoeffUnità=obj.CoeffUnità;
			CoeffVano=obj.CoeffVano;
			PercSupRadiante=obj.PercSupRadiante;
			PercVolume=obj.PercVolume;
			PercTabellaProprietà=obj.PercTabellaProprietà;
			PercAltezzaSuolo=obj.PercAltezzaSuolo;
			PianoEscluso=obj.PianoEscluso;
			Tabella1=obj.Tabella1;
			PercTabella1=obj.PercTabella1;
			Tabella2=obj.Tabella2;
			PercTabella2=obj.PercTabella2;			
		}
		/// <summary>
		/// Combines a base list with a modifier list, both space-separated. A base token is kept
		/// unless list2 holds it with a "-" prefix; a "+" token from list2 is appended when the
		/// base does not already have it. Tokens in list2 without a prefix are ignored. Example: "A
		/// B C" with "-B +D +A" gives "A C" after the first pass, then "A C D".
		/// </summary>
		public static string mergeList(string list1,string list2)
		{
			string sResult="";
			string[] asv1=list1.Split(' ');
			string[] asv2=list2.Split(' ');
			// An empty list1 splits into one empty token, so the length test keeps an empty string
			// from entering the result.
			if(list1.Length>0)
			{
				for(int i=1;i<=asv1.Length;i++)
				{
					if(!Array.Exists(asv2,delegate(string s) { return s.Equals("-"+asv1[i-1]);}))
					{
						// Adds a separator only between tokens, so the result never starts or ends
						// with a space.
						if(!sResult.Equals("")) sResult+=" ";
						sResult+=asv1[i-1];
					}
				}
			}
			if(list2.Length>0)
			{
				for(int i=1;i<=asv2.Length;i++)
				{
					// Only tokens starting with '+' are added; "-" tokens have already been
					// applied in the first pass. The check reads the first character, so it
					// depends on list2 having no empty tokens.
					if(asv2[i-1][0]=='+')
					{
						string temp=asv2[i-1].Substring(1);
						// temp holds the token without its '+' and is compared to the base tokens,
						// so "+A" adds nothing when A is already in list1.
						if(!Array.Exists(asv1,delegate(string s) { return s.Equals(temp);}))
						{	
							if(!sResult.Equals("")) sResult+=" ";
							sResult+=temp;
						}
					}
				}
			}
			return sResult;
		}
		/// <summary>
		/// Builds a readable description of the table from its Tipo; an unknown Tipo gives an empty
		/// string.
		/// </summary>
		public string getFormula()
		{
			string sResult="";
			if(Tipo.Equals(_ListofTipoTabella[0]))		//Proprietà
			{
				sResult="PercSV=100%";
			}
			else if(Tipo.Equals(_ListofTipoTabella[1]))	//Scala/Ascensore
			{
				// With both percentages at 50 the text is "PercTP=50% + PercAS=50%"; the numbers
				// use double.ToString, so the decimal separator follows the current culture.
				sResult="PercTP="+PercTabellaProprietà.ToString()+"% + PercAS="+PercAltezzaSuolo.ToString()+"%";
			}
			else if(Tipo.Equals(_ListofTipoTabella[2]))	//Condizionamento
			{
				sResult="";
				// Only positive percentages appear, each followed by a space; with 50, 50, 0, 0
				// the result is "PercSR=50% PercVO=50% ", ending in a space.
				if(this.PercSupRadiante>0) sResult+="PercSR="+PercSupRadiante.ToString()+"% ";
				if(this.PercVolume>0) sResult+="PercVO="+PercVolume.ToString()+"% ";
				if(this.PercDistanzaImpianto>0) sResult+="PercDI="+PercDistanzaImpianto.ToString()+"% ";
				if(this.PercSupInterna>0) sResult+="PercSU="+PercSupInterna.ToString()+"% ";
			}
			else if(Tipo.Equals(_ListofTipoTabella[3]))	//Combinazione
			{
				// For tables "T1" and "T2" at 50% each the text is "T1=50% + T2=50%"; an empty
				// table name still appears as "=50%".
				sResult=Tabella1+"="+PercTabella1.ToString()+"% + "+Tabella2+"="+PercTabella2.ToString()+"%";
			}
			return sResult;
		}
		/// <summary>
		/// Counts matches of Nome in each room's own Tabelle list, without merging the unit's list
		/// as getMillTotali does; a name listed twice in one room counts twice.
		/// </summary>
		public int getNumVani()
		{
			int iNum=0;
			csiObject[] objs=component.getObjects((int)csiCost.csiType.Vano);
			if(objs==null) return 0;
			for(int i=1;i<=objs.Length;i++)
			{
				// The cast assumes every object of type Vano is a csiVano.
				csiVano vano=(csiVano)objs[i-1];
				string[] v=vano.Tabelle.Split(' ');
				foreach(string s in v)
					if(s.Equals(this.Nome))
						iNum++;
			}
			return iNum;
		}
		/// <summary>
		/// Sums seven quantities over the rooms assigned to this table. A room counts once if its
		/// merged list contains Nome, and is skipped if it has no unit.
		/// </summary>
		public double[] getMillTotali()
		{
			// Index order matters to getTotaleFormula: 0 area, 1 virtual area, 2 area times the
			// unit's CoeffGlobale, 3 virtual area times CoeffGlobale, 4 volume, 5 radiant area, 6
			// the floor's quota_pc.
			double[] adTotali={0,0,0,0,0,0,0} ;	//Somma su tutti i vani della tabella: {Sup,SupVT,SupU,SupVU,Vol,SupRad,QuotaPiano}
			csiObject[] objs=component.getObjects((int)csiCost.csiType.Vano);
			if(objs==null) return adTotali;
			for(int i=1;i<=objs.Length;i++)
			{
				csiVano vano=(csiVano)objs[i-1];
				csiUnitaImmobiliare ui=vano.getUnitaImmobiliare();
				if(ui==null) continue;
				// The unit's tables are the base and the room's list adds ("+") or removes ("-")
				// entries, as done by mergeList; Contains here is the LINQ extension on the array.
				string[] tabs1=csiTabellaTabMil.mergeList(ui.Tabelle,vano.Tabelle).Split(' ');
				// c'è questa tabella nell'unità immobiliare come anche nel vano
				if(tabs1.Contains(this.Nome))
				{
					double dSup=vano.getSuperficie();
					double dSupVirtuale=vano.SupVirtuale;
					adTotali[0]+=dSup;
					adTotali[1]+=dSupVirtuale;
					// Example: a room of 20 with virtual area 18 in a unit whose CoeffGlobale is
					// 1.1 adds 20, 18, 22 and 19.8 to indexes 0 to 3.
					adTotali[2]+=dSup*ui.CoeffGlobale;
					adTotali[3]+=dSupVirtuale*ui.CoeffGlobale;
					adTotali[4]+=vano.getVolume();
					adTotali[5]+=vano.SupRadiante;
					csiPiano PN	=	vano.getObjPiano();
					// A room with no floor object adds nothing to index 6 but still counts in the
					// other sums.
					if(PN!=null) adTotali[6]+=PN.quota_pc;
				}
			}
			return adTotali;
		}
		/// <summary>
		/// Maps a total name to one index of the array from getMillTotali; an unknown name returns
		/// 0.
		/// </summary>
		public double getTotaleFormula(double[] millTotali,string tipoTotale)
		{
			double d=0;
			if (tipoTotale.Equals("Proprietà"))
			{
				// For "Proprietà" the choice follows the coefficient flags: both on gives index 3,
				// only CoeffVano gives 1, only CoeffUnità gives 2, and neither gives 0.
				if ((this.CoeffUnità) && (this.CoeffVano)) d= millTotali[3];
				else if (this.CoeffVano) d=millTotali[1];
				else if (this.CoeffUnità) d=millTotali[2];
			}
			else if (tipoTotale.Equals("Condizionamento")) d=millTotali[2];
			else if (tipoTotale.Equals("Scala/Ascensore")) d=millTotali[6];
			else if (tipoTotale.Equals("Sup")) d=millTotali[0];
			else if (tipoTotale.Equals("SupVirtuale")) d=millTotali[1];
			else if (tipoTotale.Equals("SupVirtualeUnità")) d=millTotali[2];
			else if (tipoTotale.Equals("SupVirtualeVani")) d=millTotali[3];
			else if (tipoTotale.Equals("Volumi")) d=millTotali[4];
			else if (tipoTotale.Equals("SupRad")) d=millTotali[5];
			// "Condizionamento" and "SupVirtualeUnità" both read index 2, and "Scala/Ascensore"
			// reads the floor quota sum at index 6.
			return d;
		}
	}
}
