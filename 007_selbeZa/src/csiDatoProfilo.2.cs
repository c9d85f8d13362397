/*
 * Stores a profile point as named values in the object's data row, read through getVarS/getVarD
 * and written through setVar. A new point gets a fresh Picchetto name from the component. Copying
 * with copyFrom carries the elevations and stretch fields over from the source but advances
 * Progressiva by 50. The find hook lets the user choose Tipologia from a list editor instead of
 * typing it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiDatoProfilo : csiObject
	{
		/// <summary>
		/// Uses index 0 and does not call init, unlike the other two constructors.
		/// </summary>
		public csiDatoProfilo(csiComponent component) : base(component, 0)
		{
		}

		public csiDatoProfilo(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiDatoProfilo(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if(bInit) init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// Asks the component for the next free "Picchetto" name for this type, so each default
			// point gets its own name.
			Picchetto = component.getNextName(csiType(), "Picchetto", "");
		}

		public override void init()
		{
			base.init();
		}

		public override string objectName()
		{
			return "DatoProfilo";
		}

		public override string objectListName()
		{
			return ("DatiProfilo");
		}

		public override int csiType()
		{
			return 618;
		}

		public override int getIcon(int mode)
		{
			return 460;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}
		
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}

		public override bool canSaveExternalData(int mode)
		{
			return true;
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException if the source is not a csiDatoProfilo.
			csiDatoProfilo d = (csiDatoProfilo)csiObj;

			// The source's Picchetto is never copied; the copy always gets a fresh name.
			Picchetto = component.getNextName(csiType(), "Picchetto", "");
			// Progressiva restarts at 0 when the component holds no data of this type. Otherwise
			// it is the source value plus 50, so a source at 120 gives 170.
			if(component.getDataCount(csiType()) == 0) Progressiva = 0; else Progressiva = d.Progressiva + 50.0;
			Qt = d.Qt;
			Qp = d.Qp;
			this.Tratto = d.Tratto;
			Tipologia = d.Tipologia;
			Nota = d.Nota;
		}

		public override string find(object sender, string varname, string value)
		{
			if(varname.Equals("Tipologia"))
			{
				// Opens the list editor on type 208 and returns the chosen object's Nome, or an
				// empty string when nothing is selected.
				csiTipologia filter3 = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista comuni", 208, "", true);
				if(!Object.Equals(filter3, null)) return filter3.Nome; else return "";
			}
			// Any property other than Tipologia keeps the value it was given.
			return value;
		}
		
		#region "getters and setters"
		[Description("Picchetto")]
		[Category("A) Generale")]
		public string Picchetto
		{
			get{ return getVarS("Picchetto");}
			set{ setVar("Picchetto", value);}
		}


		[SdM(uSdM.m, uSdM.ft)]
		[Description("Progressiva")]
		[Category("A) Generale")]
		public double Progressiva
		{
			get{ return getVarD("Progressiva");}
			set{ setVar("Progressiva", value);}
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Quota terreno")]
		[Description("Quota terreno")]
		[Category("A) Generale")]
		public double Qt
		{
			get{ return getVarD("Qt");}
			set{ setVar("Qt", value);}
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Quota progetto")]
		[Description("Quota progetto")]
		[Category("A) Generale")]
		public double Qp
		{
			get{ return getVarD("Qp");}
			set{ setVar("Qp", value);}
		}
		
		[Description("Nome da assegnare al nuovo tratto.\nSe il campo è vuoto il tratto continua.\nSe il nome non è assegnato ne viene assegnato uno di default")]
		[Category("A) Generale")]
		public string Tratto
		{
			get{ return getVarS("Tratto");}
			set{ setVar("Tratto", value);}
		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Tipologia da assegnare ad un nuovo tratto.\nSe il campo è vuoto allora la tipologia non cambia.\nSe la tipologia non esiste viene assegnata quella di default")]
		[Category("A) Generale")]
		public string Tipologia
		{
			get{ return getVarS("Tipologia");}
			set{ setVar("Tipologia", value);}
		}
		[Description("Nota")]
		[Category("A) Generale")]
		[Browsable(false)]
		public string Nota
		{
			get{ return getVarS("Nota");}
			set{ setVar("Nota", value);}
		}

		#endregion
	}
}
