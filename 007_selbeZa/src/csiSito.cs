/*
 * Stores a site as an object with a municipality, province, description, geographic position and
 * altitude, all kept in the csiObject variable store, and reports itself as single through
 * isSingle. find handles the Comune field: it opens a selection list, reads back the chosen
 * municipality object, and fills the province, altitude and description from it. The geographic
 * position is stored as text and converted to and from LatLon on each access.
 */
using csiFoundation;
using System;
/// <summary>
/// Classe per la memorizzazione dei dati della previsione di sito.
/// </summary>
namespace selbeZa
{

	public class csiSito : csiObject
	{
		public csiSito(csiComponent component) : base(component, 0) { }
		public csiSito(csiComponent component, int index) : base(component, index) { }
		public csiSito(csiComponent component, int index, bool bInit) : base(component, index) { }

		/// <summary>
		/// Restituisce il nome dell'oggetto csiObject
		/// </summary>
		public override String objectName()
		{
			return "Sito";
		}

		/// <summary>
		/// Restituisce il nome dell'oggetto csiObject nella lista
		/// </summary>
		public override String objectListName()
		{
			return "Siti";
		}

		/// <summary>
		/// Restituisce il tipo dell'oggetto csiObject
		/// </summary>
		public override int csiType()
		{
			return 255;
		}

		/// <summary>
		/// Restituisce l'icona corrispondente all'oggetto in base alla modalità
		/// </summary>
		public override int getIcon(int mode)
		{
			return 457;
		}

		/// <summary>
		/// Returns true for every instance, whatever its state.
		/// </summary>
		public override bool isSingle()
		{
			return true;
		}

		#region INTERNI

		[System.ComponentModel.Editor(typeof(selbeZa.edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Description("Comune")]
		[System.ComponentModel.Category("A) Generale")]
		public string Comune
		{
			get { return this.getVarS("Comune"); }
			set { this.setVar("Comune", value); }
		}


		/// <summary>
		/// The property is named Prov but DisplayName shows it as Provincia. The store key is Prov,
		/// and find updates the province through this property.
		/// </summary>
		[System.ComponentModel.DisplayName("Provincia")]
		[System.ComponentModel.Description("Provincia")]
		[System.ComponentModel.Category("A) Generale")]
		public string Prov
		{
			get { return this.getVarS("Prov"); }
			set { this.setVar("Prov", value); }
		}

		[System.ComponentModel.Editor(typeof(selbeZa.edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter(typeof(selbeZa.edsMultilineStringConverter))]
		[System.ComponentModel.Description("Descrizione")]
		[System.ComponentModel.Category("A) Generale")]
		public string Descrizione
		{
			get { return this.getVarS("Descrizione"); }
			set { this.setVar("Descrizione", value); }
		}

		[System.ComponentModel.Editor(typeof(selbeZa.edsLatLonEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.DisplayName("Latitudine e longitudine")]
		[System.ComponentModel.Description("Latitudine e longitudine")]
		[System.ComponentModel.Category("A) Generale")]
		public selbeZa.LatLon PosizioneGeo
		{
			// Each read builds a new LatLon from the stored string, so changing the returned
			// object does not change the stored position; only assigning the property does.
			get { return new LatLon(this.getVarS("PosizioneGeo")); }
			// The position is saved as value.ToString(), so reading it back depends on the LatLon
			// string constructor accepting that same text.
			set { this.setVar("PosizioneGeo", value.ToString()); }
		}

		[System.ComponentModel.Description("Altitudine s.l.m.")]
		[System.ComponentModel.Category("A) Generale")]
		public double Altitudine
		{
			get { return this.getVarD("Altitudine"); }
			set { this.setVar("Altitudine", value); }
		}

		/// <summary>
		/// Returns the text to put in the field named by varname. For Comune this is the chosen
		/// name, or an empty string when no object was obtained. For every other field the incoming
		/// value is returned unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Comune"))
			{
				csiActionCommand findAction = new csiActionCommand(this.component, this);
				// The current object for code 108 is read right after SelectByListEditor, so the
				// result depends on that call having updated the current selection.
				findAction.SelectByListEditor("Seleziona da lista comuni", 108, "", true);
				// The cast throws InvalidCastException if getObject returns an object of another
				// type. A null result passes the cast and is handled by the check below.
				csiComune comObj = (csiComune)this.component.getObject(108, this.component.getCurrentObject(108));
				if (comObj != null)
				{
					// Province, altitude and description are overwritten from the chosen
					// municipality each time one is picked, replacing any values entered by hand.
					this.Prov = comObj.Provincia;
					this.Altitudine = comObj.Altitudine;
					this.Descrizione = "Comune di " + comObj.Nome;
					return comObj.Nome;
				}
				return "";
			}
			return value;
		}

		#endregion
	}
}
