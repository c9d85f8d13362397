/*
 * Models a rain-gutter channel: it holds its slope, its destination (Recapito) and its
 * cross-section, and it computes the channel's hydraulic capacity against the flow it must carry.
 * W, T and S are read from the assigned Tipologia's GR_W, GR_T and GR_S parameters. calcQmax
 * passes them, with the scaled length and the slope, to a trapezoidal or a circular gutter formula
 * chosen by the section's 2D shape. getSupServita sums the areas of slabs, roof pitches and
 * upstream channels whose Recapito names this channel, and calcQo turns that area into a required
 * flow. getVerifica and Cs compare Qo with Qmax. A listener keeps Recapito in step when a downpipe
 * it points at is renamed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiCanalePluviale : csiFlowSegment
	{
		public csiCanalePluviale( csiComponent component ) : base ( component ) { }
		public csiCanalePluviale( csiComponent component,  int index ) : base ( component, index ) { init(); }	
		public csiCanalePluviale( csiComponent component, int index, bool bInit ) : base( component, index )
		{
			if (bInit) {
				init();
			}
		}
		public override void init()
		{
			base.init();
			// Fills the destination choices from the names of the downpipe (Pluviale) objects.
			_ListofRecapiti = getComponent().fillStringList( _ListofRecapiti, (int)csiObjectType.csiPluvialeId, "Nome", true );
			if (_ListofRecapiti != null)
			{
				// The loop starts at i = 2 and writes index i-1, so index 0 is left as returned
				// and every later entry gets the "Pluviale." prefix, which is the link-name form
				// that onEvent also compares against. For example, {"X","P1","P2"} becomes
				// {"X","Pluviale.P1","Pluviale.P2"}.
				for(int i = 2; i <= _ListofRecapiti.Length; i++) _ListofRecapiti[i-1] = "Pluviale." + _ListofRecapiti[i-1];
			}
			else
			{
				// With no list returned, the only choice is the unassigned placeholder that
				// getCheck rejects in verify mode.
				_ListofRecapiti = new string[] { "(non assegnato)" };
			}
			
		}
		public override void setDefault()
		{
			base.setDefault();
			// Takes the base values, slope, Recapito and Piano from the object the component
			// returns for this type, then replaces the copied name with the next free one.
			copyFrom(getComponent().getObject(csiType()));
            Nome = getComponent().getNextName(csiType(), "");
         }
		public override string objectName() { return "CanalePluviale"; }
		public override string objectListName() { return "CanaliPluviale"; }
		public const int _CSI_TYPE = (int)csiObjectType.csiCanalePluvialeId;
		public override int csiType() { return (int)csiObjectType.csiCanalePluvialeId; }
		public override double[] getBlockInsert( int drawmode )
		{
			return new double[] { 1,0,0 };
		}

		public override int getIcon(int mode) { return 1030; }		
		public override string getTooltip( csiDrawMode mode )
		{
			string ret = "";
			ret = ret + "Canale " + Nome + "(" + Tipologia + ")";
			ret = ret + "\r\n(" + pendenza.ToString( "0.##" ) + "%)->" + getVarS("Recapito");
			ret = ret + "\r\nQo=" + Qo.ToString( "0.##" ) + "/" + Qmax.ToString( "0.##" );
			return ret;
		}

		public override string getLinkName()
		{
			return "Canale." + Nome;
		}
		public override void copyFrom( csiObject csiObj )
		{
			base.copyFrom( csiObj );
			// The cast throws InvalidCastException if csiObj is not a csiCanalePluviale.
			csiCanalePluviale CanalePluviale = (csiCanalePluviale)csiObj;
			pendenza = CanalePluviale.pendenza;
			Recapito = CanalePluviale.Recapito;
			Piano = CanalePluviale.Piano;
		}			
		public override csiCheck getCheck( checkMode mode )
		{
			csiCheck c = null;
			// In every mode except verify, the base check runs first and a failure there is
			// returned as is. Verify mode skips the base check and applies only the geometric and
			// normative tests below. In each case the first failing test decides the result.
			if (mode != csiObject.checkMode.verify) {
				c = base.getCheck( mode );
				if (!c.bResult) return c;
			}
			
			if (mode == csiObject.checkMode.verify) {
				if (Recapito.Equals("") || Recapito.Equals("(non assegnato)")) return csiCheck.getFalse("Recapito mancante");
			}
			if (mode == csiObject.checkMode.verify) {
				// For example, W = 60 and T = 100 gives 0.6, which is accepted. If T is 0 and W >
				// 0, the ratio is +Infinity and fails the upper bound.
				if (W / T < 0 || W / T > 3) return csiCheck.getFalse("rapporto W/T fuori range [0;3] " + (W / T).ToString("#.##") );
			}
			if (mode == csiObject.checkMode.verify) {
				if (S / T < 0  ||  S / T > 1) return csiCheck.getFalse("rapporto S/T fuori range [0;1] " +  (S / T).ToString("#.##"));
			}
			if (mode == csiObject.checkMode.verify) {
				// The tested ratio scales lunghezza_calc by 1000, the same scaling calcQmax uses,
				// before dividing by W. For example, 5 × 1000 / 50 = 100, which lies inside
				// [50;500].
				if (lunghezza_calc * 100 * 10 / W < 50 || lunghezza_calc * 100 * 10 / W > 500) return csiCheck.getFalse("rapporto L/W fuori range [50;500] " +  (lunghezza_calc / W ).ToString("#.##"));
				//2.2.5  SISTEMA DI TUBAZIONI E CANALI DI GRONDA: NORMA UNI10763
				//Artt. 8.3.1.4 e 8.5.3.2 - In conformità alla norma UNI-EN 12056-3, la pendenza dei canali di gronda deve essere non superiore all'1% 
			}
			if (mode == csiObject.checkMode.verify 
				&& pendenza > 1) return csiCheck.getFalse("valore pendenza fuori normativa (max 1%)");
			// A zero length fails every mode except delete, verify included.
			if (mode != csiObject.checkMode.delete
				&& lunghezza_calc == 0) return csiCheck.getFalse("La lunghezza dell'elemento è nulla");
			return csiCheck.getTrue();
		}
		public bool viewCheckMode()
		{
			return true;
		}
		public override string[] getHideProperties()
		{
			// Hides Tipo and Origine in addition to the properties the base class hides.
			List<string> lista = new List<string>(base.getHideProperties());
			lista.AddRange(new string[] { "Tipo", "Origine" });
			return lista.ToArray();
		}
		public override csiActionCommand checkActionCommand( csiActionCommand ac )
		{
			// Only list command 1 in mode 0 gets this column set; other commands pass through
			// unchanged.
			if (ac.cmd == 1 && ac.mode == 0) {
				ac.columns = "Nome;Pendenza;Recapito";
			}
			return ac;
		}
		/// <summary>
		/// A newly drawn channel gets the CanalePluviale style, and a slope of 1 when none was set,
		/// so calcQmax does not start from a zero slope.
		/// </summary>
		public override void onBeforeGraphCreate( csiNewObjectRequest req ) {
			if (req.ac.csiObj != null) {
				req.ac.csiObj.setVar( "Stile", "CanalePluviale" );
				if (req.ac.csiObj.getVarD( "Pendenza" ) == 0) req.ac.csiObj.setVar( "Pendenza", 1 );
			}
		}
		/// <summary>
		/// Rebuilds the destination choices from scratch. It puts the placeholder first, then the
		/// link names of downpipes, of other channels (this one is excluded by comparing link
		/// names), of collectors and of manholes. The result replaces the list that init filled.
		/// Each object is cast to csiProduct to read its link name.
		/// </summary>
		public override void checkRecapiti()
		{
			csiObject[] obj = null;
			List<string> list = new List<string>();
			list.Add( "(non assegnato)" );
			obj = getComponent().getObjects( (int)csiObjectType.csiPluvialeId );
			if (!Object.Equals( obj, null )) {
				foreach (csiObject o in obj) {
					list.Add( ((csiProduct)o).getLinkName() );
				}
			}
			obj = getComponent().getObjects( (int)csiObjectType.csiCanalePluvialeId );
			if (!Object.Equals( obj, null )) {
				foreach (csiObject o in obj) {
					if (!((csiProduct)o).getLinkName().Equals( getLinkName() )) list.Add( ((csiProduct)o).getLinkName() );
				}
			}
			obj = getComponent().getObjects( (int)csiObjectType.csiCollettorePluvialeId );
			if (!Object.Equals( obj, null )) {
				foreach (csiObject o in obj) {
					list.Add( ((csiProduct)o).getLinkName() );
				}
			}
			obj = getComponent().getObjects( (int)csiObjectType.csiPozzettoId );
			if (!Object.Equals( obj, null )) {
				foreach (csiObject o in obj) {
					list.Add( ((csiProduct)o).getLinkName() );
				}
			}
			_ListofRecapiti = list.ToArray();
		}
		public override List<csiObjectEvent> getListener()
		{
			List<csiObjectEvent> list = new List<csiObjectEvent>();
			// Subscribes to Nome changes on downpipe objects, so that onEvent is called when one
			// is renamed.
			list.Add(new csiObjectEvent(event_type.changeProperty, this.csiType(), (int)csiObjectType.csiPluvialeId, "Nome"));
			return list;
		}
		public override void onEvent( csiObjectEvent objEvent )
		{
			// Rewrites Recapito only when it still points at the downpipe's old name. For example,
			// Recapito "Pluviale.P1" becomes "Pluviale.P2" when P1 is renamed P2; any other
			// destination is left alone.
			if (objEvent.ot_type_event == (int)csiObjectType.csiPluvialeId && objEvent.type == event_type.changeProperty
				&& objEvent.name.Equals("Nome") && Recapito.Equals("Pluviale." + objEvent.oldValue))
			{
				Recapito = "Pluviale." + objEvent.newValue;
			}
		}
		
        [Category("C) Geometria")]
		[Description("Pendenza [%]")]
		public double pendenza { get { return getVarD("pendenza"); } set { setVar("pendenza", value); } }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Category("C) Geometria")]
		[Description("Altezza di acqua")]
        [Position(-1, -1)]
        public double W
        { 
			// Each read refetches the Tipologia parameter and stores it in the W variable. Without
			// a Tipologia, 0 is stored.
			get { 
				csiTipologia tip = getTipologia();
                if (!Object.Equals(tip, null)) return setVarD("W", tip.getParameter("GR_W")); else return setVarD("W", 0);
			}
		}
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Category("C) Geometria")]
		[Description("Lunghezza di pelo libero")]
        [Position(-1, -1)]
        public double T
        {
            get
            {
                csiTipologia tip = getTipologia();
                if (!Object.Equals(tip, null)) return setVarD("T", tip.getParameter("GR_T")); else return setVarD("T", 0);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Category("C) Geometria")]
		[Description("Base")]
        [Position(-1, -1)]
        public double S
        {
            get
            {
                csiTipologia tip = getTipologia();
                if (!Object.Equals(tip, null)) return setVarD("S", tip.getParameter("GR_S")); else return setVarD("S", 0);
            }
        }
		
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Capacità idraulica massima")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1)]
        public double Qmax { get { return setVarD("Qmax",calcQmax()); } }
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
		[Category("D) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1)]
        public double Qo { get { return getVarD("Qo"); } set { setVar("Qo", value); } }
		[Description("Coefficiente di sicurezza")]
		[Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1)]
        public double Cs
        {
            get
            {
                double Qo = this.Qo;
                // A zero Qo stores and returns 0 instead of dividing. Otherwise Cs is Qmax / Qo;
                // for example, 2 / 0.5 gives 4.
                if (Qo == 0) return setVarD("Cs", 0);
                return setVarD("Cs", Qmax / Qo);
            }
        }
		public override csiVerifica getVerifica( int mode )
		{
			csiVerificaIdraulica verifica = new csiVerificaIdraulica();
			verifica.Qp = this.Qo;
			verifica.Qmax = calcQmax();
            // The check passes when the design flow does not exceed the capacity, equality
            // included.
            verifica.bResult = verifica.Qp <= verifica.Qmax;
			if (verifica.bResult) {
				verifica.status = "Verifica soddisfatta";
			} else {
				verifica.status = "Portata di progetto maggiore della portata Max";
			}
            setVarS("Verifica", verifica.status);
			// Cs is rewritten only for a nonzero Qo, so with Qo = 0 it keeps its previous stored
			// value.
			if (this.Qo != 0) {
                setVarD("Cs", verifica.Qmax / verifica.Qp);
			}
			return verifica;
		}
		public double calcQmax() 
		{
			csiTipologia tip = getTipologia();
			// "Polilinea" and "Poligonal aperta" sections use the trapezoidal formula.
			// "Semicircolare" and any shape name starting with "Circolare" use the circular one.
			// Every other shape gives a capacity of 0.
			if (tip.Forma2D.Tipo.Equals( "Polilinea" ) || tip.Forma2D.Tipo.Equals( "Poligonale aperta" ) ) {
                return libf_QMeteoriche.calcQmaxGrondaTrap(W, T, S, lunghezza_calc*1000, pendenza);
			} else if (tip.Forma2D.Tipo.Equals( "Semicircolare" ) || tip.Forma2D.Tipo.StartsWith( "Circolare" )) {
                return libf_QMeteoriche.calcQmaxGrondaCirc(W, T, S, lunghezza_calc * 1000, pendenza);
			} else return 0;
		}
		public double calcQo()
		{
			// Divides the resolved hp value by 3600 and multiplies the result by the served area.
			// For example, hp = 72 over 100 area units gives 72 / 3600 × 100 = 2.
			return csiParser.resolveD(getComponent(), "ImpiantoScaricoAcqueMeteoriche.hp") / 3600 * getSupServita();
		}
		/// <summary>
		/// Objects are fetched by 1-based index up to getDataCount. Slab and roof areas are divided
		/// by 10000, so 250000 becomes 25.
		/// </summary>
		public double getSupServita()
		{
			double x = 0;
			int ot = (int)csiObjectType.csiMassettoPendenzaId;
			int count = getComponent().getDataCount( ot );
			for (int i = 1; i <= count; i++) {
				csiMassettoPendenza mp = (csiMassettoPendenza)getComponent().getObject( ot, i );
				if (mp.Recapito.Equals( this.getLinkName() )) {
					x += mp.getSuperficie() / 10000;
				}
			}
			
			ot = (int)csiObjectType.csiFaldaTettoId;
			count = getComponent().getDataCount( ot );
			for (int i = 1; i <= count; i++) {
				csiFaldaTetto ft = (csiFaldaTetto)getComponent().getObject( ot, i );
				if (ft.Recapito.Equals( this.getLinkName() )) {
					x += ft.getSuperficie() / 10000;
				}
			}
			ot = (int)csiObjectType.csiCanalePluvialeId;
			count = getComponent().getDataCount( ot );
			for (int i = 1; i <= count; i++) {
				csiCanalePluviale cp = (csiCanalePluviale)getComponent().getObject( ot, i );
				// Upstream channels that drain into this one add their own served area by calling
				// this method again, so a chain of channels accumulates its area down to the last
				// one. Channels with the same Nome as this one are skipped.
				if(!cp.Nome.Equals(Nome) && cp.Recapito.Equals( this.getLinkName() )) {
					x += cp.getSupServita();
				}
			}
			return x;
		}
	}
}
