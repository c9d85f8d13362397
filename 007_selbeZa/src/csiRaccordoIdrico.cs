/*
 * Models a water T fitting. It sits between branches as an origin or destination, hides Tipo and
 * Tipologia, and draws with the RaccordoT style. When asked for UCf or UCc, it sums that property
 * over every water branch whose Origine is this fitting's link name and whose Tipo matches ("acqua
 * fredda" or "acqua calda"). Each of those branches in turn asks its own destination, so the
 * totals are gathered recursively down the network.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiRaccordoIdrico : csiFlowFitting
	{
		public csiRaccordoIdrico( csiComponent component ) : base ( component ) { }
		/// <summary>
		/// Unlike the single-argument constructor, this one runs init.
		/// </summary>
		public csiRaccordoIdrico( csiComponent component,  int index ) : base ( component, index ) { init();  }
		public csiRaccordoIdrico( csiComponent component, int index, bool bInit ) : base( component, index )
		{
			if (bInit) {
				init();
			}
		}
		public override void init() { base.init();  }
		public override void setDefault()
		{
			base.setDefault();
		}
		public override string objectName() { return "RaccordoIdrico"; }
		public override string objectListName() { return "RaccordiIdrici"; }
		public override int csiType() { return (int)csiObjectType.csiRaccordoIdrId; }
		
		public override int getIcon(int mode) { return 1217; }		
		public override string[] getHideProperties()
		{
			List<string> lista = new List<string>(base.getHideProperties());
			lista.AddRange(new string[] { "Tipo", "Tipologia" });
			return lista.ToArray();
		}

		public override string getNewObjectName()
		{
			return "Crea raccordo a T";
		}
		/// <summary>
		/// Returns the object type of the branches this fitting connects.
		/// </summary>
		public int getTipoDiramazione()
		{
			return (int)csiObjectType.csiDiramazioneIdrId;
		}
		
		public override double getImpiantoProperty( string Name, int dir, ICsiElementoImpianto end )
		{
			csiObject[] model = null;
			// The total is reset to 0 before summing, so each call recomputes it instead of adding
			// to an old value. For example, two cold branches leaving here with 3 and 2 units
			// store and return 5. Any name other than UCf or UCc returns 0 without touching either
			// total.
			if (Name.Equals( "UCf" )) {
				UCf = 0;
				model = getComponent().getObjects( (int)csiObjectType.csiDiramazioneIdrId, "Origine", getLinkName(), "Tipo", "acqua fredda", false );
				if (!Object.Equals( model, null )) {
					foreach (csiObject ot in model) {
						UCf += ((csiDiramazioneIdrico)ot).getImpiantoProperty( Name, dir, end );
					}
				}
				return UCf;
			}
			if (Name.Equals( "UCc" )) {
				UCc = 0;
				model = getComponent().getObjects( (int)csiObjectType.csiDiramazioneIdrId, "Origine", getLinkName(), "Tipo", "acqua calda", false );
				if (!Object.Equals( model, null )) {
					foreach (csiObject ot in model) {
						UCc += ((csiDiramazioneIdrico)ot).getImpiantoProperty( Name, dir, end );
					}
				}
				return UCc;
			}
			return 0;
		}
		public override csiActionCommand checkActionCommand( csiActionCommand ac )
		{
			if (ac.cmd == 1 && ac.mode == 0) {
				ac.columns = "Nome;Tipologia;Stile"; 
			}
			return ac;
		}
		public override void onBeforeGraphCreate( csiNewObjectRequest req )
		{
			if (req.ac.csiObj != null) {
				// An empty query or one containing "raccordo a T" sets the T style; other queries
				// leave Stile as it was.
				if (req.query.Equals("") || req.query.Contains("raccordo a T") ) {
					req.ac.csiObj.setVar( "Stile", "RaccordoT" );
				}
			}
		}
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Category("D) Calcolo")]
		[Description("Unità di carico fredde")]
		public double UCf { get { return getVarD("UCf"); } set { setVar("UCf",value); } }
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Category("D) Calcolo")]
		[Description("Unità di carico calde")]
		public double UCc { get { return getVarD("UCc"); } set { setVar("UCc",value); } }
    }
}
