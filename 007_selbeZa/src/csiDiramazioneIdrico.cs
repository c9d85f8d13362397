/*
 * Models a cold- or hot-water distribution branch between an origin (meter, riser, collector,
 * fitting or pump) and a destination (meter, collector, fixture or fitting). Tipo switches between
 * the two entries of _ListofTipo and drives the colour of the 2D and 3D shapes, the "Fredda/Calda"
 * toggle command and which load-unit total (UCf or UCc) the branch answers. Load units come from
 * the destination through getImpiantoProperty, and head loss is computed from the tipologia's Kcw,
 * the diameter, Qo and the length. The origin and destination choice lists are filtered by the
 * current floor, and getNearestElemento snaps a point to the closest eligible element within a
 * tolerance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiDiramazioneIdrico : csiFlowSegment
	{
		public csiDiramazioneIdrico( csiComponent component ) : base ( component ) { }
		public csiDiramazioneIdrico( csiComponent component,  int index ) : base ( component, index ) { }
		public csiDiramazioneIdrico( csiComponent component,  int index, bool bInit ) : base ( component, index )
		{
			if (bInit) {
					init();
			}
		}
		public override void init()
		{
			base.init();
			// Index 0 is cold and index 1 is hot. The tooltip, the toggle, the shape colours and
			// getImpiantoProperty all rely on this order, and this list is set only here.
			_ListofTipo = new string[] { "acqua fredda", "acqua calda" };			
		}
		public override void setDefault()
		{
			base.setDefault();
		}
		public override string objectName() { return "DiramazioneIdrico"; }
		public override string objectListName() { return "DiramazioniIdriche"; }
		public override int csiType() { return (int)csiObjectType.csiDiramazioneIdrId; }		

		public override string getTooltip( csiDrawMode mode )
		{
			string ret = "Diramazione " + Nome + "\r\n" + Tipologia + "\r\n" + Origine + "-->" + Recapito;
			// Draw mode 0 shows the geometric length from getLunghezza, mode 4 shows
			// lunghezza_calc, and any other mode shows no length.
			if (mode.drawmode == 0) {
				ret = ret + "\r\nL=" + getLunghezza( mode.drawmode).ToString( "0.##" ) + " m";
			} else if (mode.drawmode == 4) {
				ret = ret + "\r\nL=" + lunghezza_calc.ToString( "0.##" ) + " m";
			}
			if (Tipo.Equals( _ListofTipo[0] )) {
				ret = ret + "\r\nUCf=" + UC.ToString() + " -> Qo=" + Qo.ToString( "0.##" ) + " l/s";
			} else if (Tipo.Equals( _ListofTipo[1] )) {
				ret = ret + "\r\nUCc=" + UC.ToString() + " -> Qo=" + Qo.ToString( "0.##" ) + " l/s";
			}
			double DH = Math.Abs( getImpiantoProperty( "DH", 0, null ) );
			// Gives head loss per metre in the units shown: DH × 1000 divided by the length,
			// rounded to an integer. For example, DH 0.5 over 10 gives 50.
			double DHm = Math.Round( DH * 1000 / getLunghezza( mode.drawmode ), 0 );
			ret = ret + "\r\nV=" + V.ToString( "0.##" ) + " m/s DH=" + DH.ToString( "0.##" ) + " mmca/m=" + DHm.ToString( "0" );
			return ret;
		}

		public override void copyFrom( csiObject csiObj )
		{
			base.copyFrom( csiObj );
			csiDiramazioneIdrico diram = (csiDiramazioneIdrico)csiObj;
			Tipo = diram.Tipo;
		}
		/// <summary>
		/// The default creation entry makes a cold branch and the extra list entry makes a hot one.
		/// onBeforeGraphCreate tells them apart by searching the query for "fredda" or "calda".
		/// </summary>
		public override string getNewObjectName()
		{
			return "Crea diramazione fredda";
		}
		public override string[] getNewObjectList( int drawmode )
		{
			return new string[] { "Crea diramazione calda" };
		}
		/// <summary>
		/// Object types accepted as a branch origin. Risers and drain pumps are here but not among
		/// the destination types.
		/// </summary>
		public override List<int> getTipiOrigine()
		{
			List<int> vlst = new List<int>();
			vlst.Add( (int)csiObjectType.csiContatoreIdrId );
			vlst.Add( (int)csiObjectType.csiColonnaMontanteId );
			vlst.Add( (int)csiObjectType.csiCollettoreIdrId );
			vlst.Add( (int)csiObjectType.csiRaccordoIdrId );
			vlst.Add( (int)csiObjectType.csiPompaScaricoId );
			return vlst;
		}
		public override List<int> getTipiRecapito()
		{
			List<int> vlst = new List<int>();
			vlst.Add( (int)csiObjectType.csiContatoreIdrId );
			vlst.Add( (int)csiObjectType.csiCollettoreIdrId );
			vlst.Add( (int)csiObjectType.csiIdrosanitarioId );
			vlst.Add( (int)csiObjectType.csiRaccordoIdrId );
			return vlst;
		}
		public override List<int> getTipoElementiInterni()
		{
			List<int> vlst = new List<int>();
			vlst.Add( (int)csiObjectType.csiRaccordoIdrId );
			vlst.Add( (int)csiObjectType.csiValvolaIdrId );
			return vlst;
		}
		/// <summary>
		/// Returns the link name of the closest fixture, collector, fitting, meter or riser, or
		/// null when the closest one is farther than prec. Because of the strict &lt; comparison,
		/// ties keep the element found first, in the order fixtures, collectors, fittings, meters,
		/// risers. The large starting minimum lets the first candidate always win.
		/// </summary>
		public override string getNearestElemento( int drawmode, int dir, double x, double y, double prec )
		{
			double dDist;
			double min = 1000000000;
			string ret = null;
			int count;
			csiPiano piano = (csiPiano)getObjPiano();
			csiObject[] list = getComponent().getObjects( (int)csiObjectType.csiIdrosanitarioId );
			if (list != null && list.Length > 0) {
				count = list.Length;
				for (int i = 1; i <= count; i++) {
					csiObject obj = list[i - 1];
					csiIdrosanitario id = (csiIdrosanitario)obj;
					dDist = geometry.calcDist( x, y, id.getX( drawmode ), id.getY( drawmode ) );
					if (dDist < min) { min = dDist; ret = id.getLinkName(); }
				}
			}
			count = getComponent().getDataCount( (int)csiObjectType.csiCollettoreIdrId );
			for (int i = 1; i <= count; i++) {
				csiCollettoreIdrico coll = (csiCollettoreIdrico)getComponent().getObject( (int)csiObjectType.csiCollettoreIdrId, i, false );
				dDist = geometry.calcDist( x, y, coll.getX( drawmode ), coll.getY( drawmode ) );
				if (dDist < min) { min = dDist; ret = coll.getLinkName(); }
			}
			count = getComponent().getDataCount( (int)csiObjectType.csiRaccordoIdrId );
			for (int i = 1; i <= count; i++) {
				csiRaccordoIdrico raccordo = (csiRaccordoIdrico)getComponent().getObject( (int)csiObjectType.csiRaccordoIdrId, i, false );
				dDist = geometry.calcDist( x, y, raccordo.getX( drawmode ), raccordo.getY( drawmode ) );
				if (dDist < min) { min = dDist; ret = raccordo.getLinkName(); }
			}
			count = getComponent().getDataCount( (int)csiObjectType.csiContatoreIdrId );
			for (int i = 1; i <= count; i++) {
				// Meter objects are read through csiGeneratoreCalore and measured at getXe/getYe,
				// not at getX/getY.
				csiGeneratoreCalore gen = (csiGeneratoreCalore)getComponent().getObject( (int)csiObjectType.csiContatoreIdrId, i, false );
				dDist = geometry.calcDist( x, y, gen.getXe(), gen.getYe() );
				if (dDist < min) { min = dDist; ret = gen.getLinkName(); }
			}
			count = getComponent().getDataCount( (int)csiObjectType.csiColonnaMontanteId );
			for (int i = 1; i <= count; i++) {
				csiColonnaMontante colmm = (csiColonnaMontante)getComponent().getObject( (int)csiObjectType.csiColonnaMontanteId, i, false );
				// Outside draw mode 4, the query point is offset by this branch's own position
				// before it is compared with the riser position. In mode 4, the distance is taken
				// to the line through the riser's first and last coordinates, and it stays 1000
				// when the riser has fewer than two points.
				if (drawmode != 4) {
					dDist = geometry.calcDist( getX( drawmode ) + x, getY( drawmode ) + y, colmm.getX( drawmode ), colmm.getY( drawmode ) );
				} else {
					dDist = 1000;
					colmm.coords = colmm.loadCoords( drawmode );
					if (colmm.coords.Length >= 2) {
						retta rd0 = new retta( colmm.coords[0], colmm.coords[colmm.coords.Length - 1], false );
						dDist = Math.Abs( rd0.getDistPunto( getX( drawmode ) + x, getY( drawmode ) + y ) );
					}
				}
				if (dDist < min) { min = dDist; ret = colmm.getLinkName(); }
			}
			if (min <= prec) {
				return ret;
			}
			return null;
		}
		/// <summary>
		/// Without a floor the method returns early and leaves the previous origin list untouched.
		/// Risers and drain pumps are offered from every floor; collectors, meters and fittings
		/// only from the current floor.
		/// </summary>
		public override void checkOrigini() 
		{
			string nomepianoCurr = "";
			csiPiano pianoCurr = (csiPiano)this.getObjPiano();
			if (pianoCurr != null) {
				nomepianoCurr = pianoCurr.Nome;
			} else {
				return;
			}
			csiObject[] obj = null;
			List<string> list = new List<string>();
			list.Add( "(non assegnato)" );
			obj = getComponent().getObjects( (int)csiObjectType.csiColonnaMontanteId );
			if (obj != null) {
				foreach (csiObject o in obj) {
					list.Add( ((csiProduct)o).getLinkName() );
				}
			}
			obj = getComponent().getObjects( (int)csiObjectType.csiCollettoreIdrId );
			if (obj != null) {
				foreach (csiObject o in obj) {
					csiCollettoreIdrico obj2 = ( (csiCollettoreIdrico)o );
					if (((ICsiElementoImpianto)obj2).getNomePiano().Equals( nomepianoCurr )) list.Add( ((csiProduct)o).getLinkName() );
				}
			}
			obj = getComponent().getObjects( (int)csiObjectType.csiContatoreIdrId );
			if (obj != null) {
				foreach (csiObject o in obj) {
					if (((ICsiElementoImpianto)o).getNomePiano().Equals( nomepianoCurr )) list.Add( ((csiProduct)o).getLinkName() );
				}
			}
			obj = getComponent().getObjects( (int)csiObjectType.csiRaccordoIdrId );
			if (obj != null) {
				foreach (csiObject o in obj) {
					csiRaccordoIdrico obj2 = ( (csiRaccordoIdrico)o );
					if (((ICsiElementoImpianto)obj2).getNomePiano().Equals( nomepianoCurr )) list.Add( ((csiProduct)o).getLinkName() );
				}
			}
			obj = getComponent().getObjects( (int)csiObjectType.csiPompaScaricoId );
			if (obj != null) {
				foreach (csiObject o in obj) {
					list.Add( ((csiProduct)o).getLinkName() );
				}
			}
			_ListofOrigini = list.ToArray();
		}
        /// <summary>
        /// Like checkOrigini, except that every destination type (fixtures, collectors, meters,
        /// fittings) must be on the current floor, and no floor leaves the old list unchanged.
        /// </summary>
        public override void checkRecapiti()
        {
            string nomepianoCurr = "";
            csiPiano pianoCurr = (csiPiano)this.getObjPiano();
            if (pianoCurr != null) {
                nomepianoCurr = pianoCurr.Nome;
            } else {
                return;
            }
            csiObject[] obj = null;
            List<string> list = new List<string>();
            list.Add("(non assegnato)");
            obj = getComponent().getObjects( (int)csiObjectType.csiIdrosanitarioId );
            if (!Object.Equals(obj, null)) {
                foreach (csiObject o in obj) {
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(nomepianoCurr)) list.Add(((csiProduct)o).getLinkName());
                }
            }
            obj = getComponent().getObjects( (int)csiObjectType.csiCollettoreIdrId );
            if (!Object.Equals(obj, null)) {
                foreach (csiObject o in obj) {
                    csiCollettoreIdrico obj2 = ((csiCollettoreIdrico)o);
                    if (((ICsiElementoImpianto)obj2).getNomePiano().Equals(nomepianoCurr)) list.Add(((csiProduct)o).getLinkName());
                }
            }
            obj = getComponent().getObjects( (int)csiObjectType.csiContatoreIdrId );
            if (!Object.Equals(obj, null)) {
                foreach (csiObject o in obj) {
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(nomepianoCurr)) list.Add(((csiProduct)o).getLinkName());
                }
            }
            obj = getComponent().getObjects( (int)csiObjectType.csiRaccordoIdrId );
            if (!Object.Equals(obj, null)) {
                foreach (csiObject o in obj) {
                    if (((ICsiElementoImpianto)o).getNomePiano().Equals(nomepianoCurr)) list.Add(((csiProduct)o).getLinkName());
                }
            }
            _ListofRecapiti = list.ToArray();
        }
		public override csiActionCommand checkActionCommand( csiActionCommand ac )
		{
			if (ac.cmd == 1 && ac.mode == 0) {
				ac.columns = "Nome;Tipo;Tipologia;Origine;Recapito;lunghezza_calc;Stile";
			}
			return ac;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> cmds = base.getCommands();
			if (Object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac_cambiotipo = new csiActionCommand(getComponent(), this);
			ac_cambiotipo.bSend2obj = true;
			// The command number is one past the base commands, so the toggle comes after them.
			// Dictionary.Add throws if the base already has a "Fredda/Calda" entry.
			ac_cambiotipo.cmd = cmds.Count + 1;
			ac_cambiotipo.bCADView = true;
			ac_cambiotipo.icon = 1218;
			ac_cambiotipo.ot_type = csiType();
			ac_cambiotipo.title = "Fredda/Calda";
			ac_cambiotipo.bRefreshView = false;
			cmds.Add(ac_cambiotipo.title, ac_cambiotipo );
			return cmds;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action is matched by the title key, not by its number. Cold becomes hot, and any
			// other Tipo, an empty one included, becomes cold. The branch is then redrawn.
			if (getComponent().getCommandKey( getCommands(), action ).Equals( "Fredda/Calda" )) {
				if (Tipo.Equals(_ListofTipo[0])) {
					Tipo = _ListofTipo[1];
				} else {
					Tipo = _ListofTipo[0];
				}
				redraw();
				return true; 
			} else {
				return base.ExecuteAction( sender, action, param1, param2, param3 );
			}
		}
		public override void onBeforeGraphCreate( csiNewObjectRequest req )
		{
			IEdsCADView view = req.view as IEdsCADView;
			if (req.ac.csiObj != null) {
				req.ac.csiObj.setVar( "Stile", "DiramazioneIdrico" );
				// An empty query takes this first branch, so new branches default to hot and red.
				// The later Equals("") test never decides anything. Tipo and Stile are written on
				// req.ac.csiObj, while the default Tipologia is read and written on this instance.
				// view comes from an "as" cast and is used without a null check.
				if (req.query.Equals("") || req.query.Contains("calda") ) {
					req.ac.csiObj.setVar( "Tipo", "acqua calda" );
					view.setColor( csiColor.red );
					if (Tipologia.Equals("") || Tipologia.Equals( "0" )) setVar("Tipologia","MS20-DN15" );
				} else if (req.query.Equals("") || req.query.Contains( "fredda" )) {
					req.ac.csiObj.setVar( "Tipo", "acqua fredda" );
					view.setColor( csiColor.blue );
					if (Tipologia.Equals("") || Tipologia.Equals( "0" )) setVar("Tipologia","MS20-DN15" );
				}
			}
		}
		public override csiShape2D getShape2D( csiDrawMode mode, csiRifInfo rif )
		{
			csiShape2D shape = base.getShape2D( mode, rif );
			// Colour is forced only once both Origine and Recapito are assigned; until then the
			// base shape colour stays. Cold draws blue and everything else red, and the first
			// auxiliary block gets the same colour.
			if( !Origine.Equals( "(non assegnato)" ) && !Recapito.Equals( "(non assegnato)" ) ) {
				if (Tipo.Equals( _ListofTipo[0] )) {
					csiColor c = new csiColor();
					c.setByName("Blu");
					shape.color = c;
					if (shape.AuxiliaryBlocks.Count > 0) shape.AuxiliaryBlocks[0].color = c;
				} else {
					csiColor c = new csiColor();
					c.setByName("Rosso");
					shape.color = c;
					if (shape.AuxiliaryBlocks.Count > 0) shape.AuxiliaryBlocks[0].color = c;
				}
			}
			return shape;
		}
		public override csiShape3D getShape3D( csiDrawMode mode, csiRifInfo rif )
		{
			csiShape3D shape = base.getShape3D( mode, rif );
			if( !Origine.Equals( "(non assegnato)" ) && !Recapito.Equals( "(non assegnato)" ) ) {
				if (Tipo.Equals( _ListofTipo[0] )) {
					csiColor c = new csiColor();
					c.setByName("Blu");
					shape.color = c;
				} else {
					csiColor c = new csiColor();
					c.setByName("Rosso");
					shape.color = c;
				}
			}
			return shape;
		}
		public override double getImpiantoProperty( string Name, int dir = 0, ICsiElementoImpianto end = null )
		{
			double ret = 0;
			// A cold branch answers only UCf and a hot branch only UCc; a mismatched pair falls
			// through to 0. The value is taken from the destination, cached in UC and returned.
			// With no destination, 0 is returned and UC keeps its previous value. When the
			// destination is a fitting, that fitting sums the branches leaving it, so the totals
			// are gathered recursively downstream.
			if (Name.Equals( "UCf" ) && Tipo.Equals( _ListofTipo[0] )) {
				ICsiElementoImpianto raccordo = getRecapito();
				if( !Object.Equals( raccordo, null ) ) {
					UC = raccordo.getImpiantoProperty( Name, dir, end );
					return UC;
				}
			} else
			if (Name.Equals( "UCc" ) && Tipo.Equals( _ListofTipo[1] )) {
				ICsiElementoImpianto raccordo = getRecapito();
				if (!Object.Equals( raccordo, null )) {
					UC = raccordo.getImpiantoProperty( Name, dir, end );
					return UC;
				}
			} else
			if (Name.Equals( "DH" )) {
				// A zero Kcw is replaced by 1. Diameter, Kcw and Qo are each divided by 1000
				// before calcJ. The friction result is multiplied by lunghezza_calc, and the
				// localized losses DHLoc are added.
				double Kcw = getTipologia().getParameter( "Kcw" );
				if (Kcw == 0) Kcw = 1;
				return libf_QBianche.calcJ( diametro / 1000, Kcw / 1000, Qo / 1000 ) * lunghezza_calc + DHLoc;
			}
			return ret;
		}
		public override csiObject getImpianto()
		{
			// Always uses the first water-system object, at index 1.
			return getComponent().getObject( (int)csiObjectType.csiImpiantoIdrId, 1 );
		}
		
		public override csiVerifica getVerifica( int mode = 0 )
		{
			csiVerificaIdraulica verifica = new csiVerificaIdraulica();
			double Vmax = csiParser.resolveD( getComponent(), "ImpiantoIdrico.VmaxDir" );
			// A zero flow fails before velocity is considered. The velocity limit applies only
			// when a positive VmaxDir is resolved. The status text is stored in the Verifica
			// variable in every case.
			if (Qo == 0) {
				verifica.bResult = false;
				verifica.status = "Portata nulla";
			} else if (Vmax > 0 && V > Vmax) {
				verifica.bResult = false;
				verifica.status = "Velocità fuori limite";
			} else {
				verifica.bResult = true;
				verifica.status = "Verifica soddisfatta";
			}
			setVar("Verifica", verifica.status);
			return verifica;
		}		

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Category("D) Calcolo")]
		[Description("Portata di progetto")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qo { get { return getVarD("Qo"); } set { setVar("Qo",value); } }
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Category("D) Calcolo")]
        [Description("Unità di carico totali")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double UC { get { return getVarD("UC"); } set { setVar("UC", value); } }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("DH localizzate")]
        [Category("D) Calcolo")]
        [Description("Perdite di carico localizzate")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DHLoc { get { return getVarD("DHLoc"); } set { setVar("DHLoc", value); } }
    }
}
