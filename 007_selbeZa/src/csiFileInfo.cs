using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	/// <summary>
	/// Document-level settings for the archives and the shared terrain file. isSingle returns true
	/// for this type.
	/// </summary>
	public class csiFileInfo : csiObject
	{

		#region Categorie delle proprieta' - descrizione
		private const string catGenerale = "A) Generale";
		private const string catAnagrafica = "B) Archivio anagrafica";
		private const string catTipologie = "C) Archivio tipologie";
		private const string catPrezzi = "D) Archivio prezzi";
		private const string catTerritorio = "E) Territorio";
		#endregion
		#region Properties

			/// <summary>
			/// Tipo di modello
			/// </summary>
			[DisplayName("Tipo di modello")]
			[Category(catGenerale)]
			[Description("Dominio di appartenenza")]
			public string dominio
		{
				// Neither this property nor appName or appVersion has a setter, so the property
				// grid shows them read-only.
				get { return getVarS("dominio"); }
		}

			/// <summary>
			/// Nome dell'applicazione cui appartiene il file
			/// </summary>
			[DisplayName("Nome applicazione")]
			[Category(catGenerale)]
			[Description("Nome dell'applicazione")]
			public string appName
		{
				get { return getVarS("appName"); }
		}


			/// <summary>
			/// Versione documento
			/// </summary>
			[DisplayName("Versione documento")]
			[Category(catGenerale)]
			[Description("Versione documento")]
			public string appVersion
		{
				get { return getVarS("appVersion"); }
		}

			/// <summary>
			/// Autore del file
			/// </summary>
			[DisplayName("Autore del documento")]
			[Category(catGenerale)]
			[Description("Autore del file")]
			public string autore
		{
				get { return getVarS("autore"); }
			set { setVar("autore", value); }
		}


			#region Archivio Anagrafica
			//	Modalita' di utilizzo archivio anagrafica
			//	● Modalita' di utilizzo dei dati anagrafici
			/// <summary>
			/// Modalita' archivio anagrafica
			/// </summary>
			[DisplayName("Modalità")]
			[Category(catAnagrafica)]
			[Description("tipo di archivio anagrafica")]
			[TypeConverter(typeof(objStringConverter))]
			[Refresh(true, false, false)]
			public string tipoanagrafica
			{
				// Falls back to "interno", the first entry of _ListofModoArchivio. tipotipologie
				// and tipoprezzi use the same fallback.
				get { return getCheckString("tipoanagrafica", _ListofModoArchivio[0]); }
				set { setVar("tipoanagrafica", value); }
			}


			/// <summary>
			/// Nome del file esterno dell'archivio anagrafica - utilizzato se la modalita' di gestione e' interno
			/// </summary>
			[Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
			[DisplayName("Usa archivio")]
			[Category(catAnagrafica)]
			[Description("Se è valorizzato usa un archivio anagrafica differente dal default")]
			public string anagrafica
		{
					// getHideProperties hides this name when tipoanagrafica is "interno".
					// tipologie and prezzi follow the same rule.
					get { return getVarS("anagrafica"); }
					set { setVar("anagrafica", value); }
				}
			#endregion

			#region Archivio Tipologie
			//	Modalita' di utilizzo archivio Tipologie

			/// <summary>
			/// Modalita' archivio tipologie
			/// </summary>
			[DisplayName("Modalità")]
			[Category(catTipologie)]
			[Description("tipo di archivio tipologie")]
			[TypeConverter(typeof(objStringConverter))]
			[Refresh(true, false, false)]
			public string tipotipologie
		{
				get { return getCheckString("tipotipologie", _ListofModoArchivio[0]); }
				set { setVar("tipotipologie", value); }
			}


			/// <summary>
			/// Nome del file esterno dell'archivio tipologie - utilizzato se la modalita' di gestione e' interno
			/// </summary>
			[Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
			[DisplayName("Archivio tipologie")]
			[Category(catTipologie)]
			[Description("Se è valorizzato usa un archivio tipologie differente dal default")]
			public string tipologie
			{
				get { return getVarS("tipologie"); }
				set { setVar("tipologie", value); }
			}
			#endregion

			#region Archivio Prezzi
			//	Modalita' di utilizzo archivio Prezzi
			/// <summary>
			/// Modalita' archivio prezzi
			/// </summary>
			[DisplayName("Modalità")]
			[Category(catPrezzi)]
			[Description("tipo di archivio prezzi")]
			[TypeConverter(typeof(objStringConverter))]
			[Refresh(true, false, false)]
			public string tipoprezzi
		{
				get { return getCheckString("tipoprezzi", _ListofModoArchivio[0]); }
				set { setVar("tipoprezzi", value); }
			}


			/// <summary>
			/// Nome del file esterno dell'archivio prezzi - utilizzato se la modalita' di gestione e' interno
			/// </summary>
			[Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
			[DisplayName("Archivio prezzi")]
			[Category(catPrezzi)]
			[Description("Se è valorizzato usa un archivio prezzi differente dal default")]
			public string prezzi
		{
				get { return getVarS("prezzi"); }
				set { setVar("prezzi", value); }
			}

			#endregion

			/// <summary>
			/// Nome del file modello territorio, se valorizzato contiene le superfici territoriali del modello
			/// </summary>
			[Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
			[DisplayName("Territorio")]
			[Category(catTerritorio)]
			[Description("Eventuale utilizzo di un modello di territorio condiviso")]
			public string territorio
		{
				get { return getVarS("territorio"); }
				set { setVar("territorio", value); }
			}

		#endregion


		#region StringConverter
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
				// Only the three mode properties get the fixed list "interno", "condiviso",
				// "misto". Every other property gets null.
				if (context.PropertyDescriptor.Name.Equals("tipoanagrafica") || context.PropertyDescriptor.Name.Equals("tipotipologie") || context.PropertyDescriptor.Name.Equals("tipoprezzi"))
					return new StandardValuesCollection(_ListofModoArchivio);
				return null;
			}
		}

		//Queste sono le modalita' di utilizzo dei dati anagrafici
		static string[] _ListofModoArchivio = new string[3] { "interno", "condiviso", "misto" };

		#endregion


		#region Costruttori
		public csiFileInfo(csiComponent component) : base(component)
		{

		}
		public csiFileInfo(csiComponent component, int index) : base(component, index)
		{
		}
		#endregion
		public override string objectName()
		{
			return "File";
		}
		public override string objectListName()
		{
			return "Files";
		}
		public override int csiType()
		{
			return 304;
		}
		public override bool isSingle()
		{
			return true;
		}

		public override string getOpenDialogFilter(string varname)
		{
			// Each file property gets its own extension, and any other name falls back to the base
			// filter.
			if (varname.Equals("anagrafica")) return "file anagrafica|*.ana";
			else if (varname.Equals("tipologie")) return "file tipologie|*.tip";
			else if (varname.Equals("prezzi")) return "file prezzi|*.prz";
			else if (varname.Equals("territorio")) return "file terrain|*.terrain";
			return base.getOpenDialogFilter(varname);
		}

		/// <summary>
		/// Ritorna la visualizzazione delle proprieta'
		/// </summary>
		/// <returns></returns>
		public override string[] getHideProperties()
		{
			// A mode of -1 from the application hides both the mode and its file name, and an
			// "interno" mode hides only the file name. With no app, nothing is hidden.
			List<string> lst = new List<string>();

			string modellotipo = component.getModelExt();

			if (component.app != null)
			{
				int nanagrafica = component.app.getModeArchivio(modellotipo, "anagrafica");
				int ntipologie = component.app.getModeArchivio(modellotipo, "tipologie");
				int nprezzi = component.app.getModeArchivio(modellotipo, "prezzi");
				int nterritorio = component.app.getModeArchivio(modellotipo, "territorio");
				if (nterritorio == -1) lst.Add("Territorio");
				if (nanagrafica == -1) lst.AddRange(new string[]{"tipoanagrafica", "anagrafica"});
				if (ntipologie == -1) lst.AddRange(new string[] { "tipotipologie", "tipologie" });
				if (nprezzi == -1) lst.AddRange(new string[] { "tipoprezzi", "prezzi" });
				if (tipoanagrafica.Equals("interno")) lst.Add("anagrafica");
				if (tipotipologie.Equals("interno")) lst.Add("tipologie");
				if (tipoprezzi.Equals("interno")) lst.Add("prezzi");
			}
			return lst.ToArray();
		}
		public bool isTipologie()
		{
			// A non-negative mode from the application means the model type uses that archive.
			return component.app.getModeArchivio(component.getModelExt(), "tipologie") >= 0;
		}
		public bool isAnagrafica()
		{
			return component.app.getModeArchivio(component.getModelExt(), "anagrafica") >= 0;
		}
		public bool isPrezzi()
		{
			return component.app.getModeArchivio(component.getModelExt(), "prezzi") >= 0;
		}
		public bool isTipologieExternal()
		{
			// External covers both "condiviso" and "misto". It is false whenever the model type
			// does not use the archive.
			return isTipologie() && (tipotipologie.Equals("condiviso") || tipotipologie.Equals("misto"));
		}
		public bool isAnagraficaExternal()
		{
			return isAnagrafica() && (tipoanagrafica.Equals("condiviso") || tipoanagrafica.Equals("misto"));
		}
		public bool isPrezziExternal()
		{
			return isPrezzi() && (tipoprezzi.Equals("condiviso") || tipoprezzi.Equals("misto"));
		}
		public bool isTerritorioExternal()
		{
			// Any non-empty path counts as external, independent of the application's archive
			// modes.
			return !territorio.Equals("");
		}

		/// <summary>
		/// In base alla configurazione del documento e del modello restituisce la modalita' di gestione del dat
		/// </summary>
		/// <return>
		///  0:	file misto
		///  1:	file interno
		///  2: file condiviso
		/// </return>
		public int getDbmMode(string tipoarchivio)
		{
			// An unknown archive name or an unrecognised mode returns 0, the same as "misto". For
			// example, tipoprezzi "condiviso" gives 2 for "prezzi".
			if (tipoarchivio.Equals("tipologie"))
			{
				// se il modello prevede tipologie in modalita' mista allora il tipo di archivio e' letto dal file 
				if (tipotipologie.Equals("misto")) return 0;

				// se il modello prevede tipologie in modalita' interna allora il tipo di archivio e' locale
				if (tipotipologie.Equals("interno")) return 1;

				// se il modello prevede tipologie in modalita' condivisa allora il tipo di archivio e' esterno
				if (tipotipologie.Equals("condiviso")) return 2;
			}
			else if (tipoarchivio.Equals("anagrafica"))
			{
				if (tipoanagrafica.Equals("misto")) return 0;
				if (tipoanagrafica.Equals("interno")) return 1;
				if (tipoanagrafica.Equals("condiviso")) return 2;
			}
			else if (tipoarchivio.Equals("prezzi"))
			{
				if (tipoprezzi.Equals("misto")) return 0;
				if (tipoprezzi.Equals("interno")) return 1;
				if (tipoprezzi.Equals("condiviso")) return 2;
			}
			return 0;
		}
	}
}
