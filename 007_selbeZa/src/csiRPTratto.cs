/*
 * Models a linear element joining the csiRPNodo objects named in Origine and Recapito, with Tipo
 * condotta, pompa or valvola, as a polyline. Its vertices are stored in the data row as a
 * semicolon-separated x;y;z string, under Coordinate for the plan view and CoordinateLatLng for
 * the GIS view. loadCoords parses that string into the coords field and saveCoords writes it back,
 * so the geometry methods, the X/Y/Z setters and the drawing code all pass through this pair.
 * Editing entry points move end nodes, rename endpoints and can recompute Lunghezza. getCommands
 * and ExecuteAction expose editing, profile and table actions to the host views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;    //[Category, [Description],...]
using System.Drawing.Design;	//[Editor]

namespace selbeZa
{
	/// <summary>
	/// Object state lives in the inherited data row, read through getVarS/getVarD and written
	/// through setVar. The only per-instance field is the coords cache, which many members fill
	/// with loadCoords( 0 ) only when it is null, so they read whatever was last cached.
	/// </summary>
	public class csiRPTratto: csiObject, ICsiPolyline, ICsiObject
	{
		/// <summary>
		/// Category labels exposed as constants; the property attributes below write their category
		/// strings literally instead of referring to these.
		/// </summary>
		public const string catGenerale = "A) Generale";
		public const string catRisultati = "B) Risultati";
		public const string catPosizione = "E) Posizione";
		public const string catGeometria = "G) Geometria";

		public const string catPompa = "P) Pompa";
		public const string catValvola = "V) Valvola";

		/// <summary>
		/// Supplies the fixed drop-down for the two properties that name it as TypeConverter. Both
		/// overrides return true, so the grid offers only the listed values and does not accept
		/// free text.
		/// </summary>
		private class objStringConverter: StringConverter
		{
			public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
			{
				return true;
			}

			public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
			{
				return true;
			}
			/// <summary>
			/// Picks the list by the name of the property being edited: Tipo gets the static type
			/// list and Stile the style list filled by init. Any other property gets null, meaning
			/// no list.
			/// </summary>
			public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
			{
				if( context.PropertyDescriptor.Name.Equals( "Tipo" ) ) {
					return new StandardValuesCollection( _ListofTipo );
				} else if( context.PropertyDescriptor.Name.Equals( "Stile" ) ) {
					return new StandardValuesCollection( _ListofStili );
				} else {
					return null;
				}
			}
		}
		//Lista dei valori validi
		public static string[] _ListofTipo = new string[] { "condotta", "pompa", "valvola" };
		/// <summary>
		/// Static, so it is shared by every instance and is null until some instance runs init.
		/// While it is null, the Stile getter reports the unassigned placeholder.
		/// </summary>
		public static string[] _ListofStili = null;

		//Coordinate del tratto condotta
		public point3D[] coords;

		//Costruttori
		public csiRPTratto(csiComponent component) : base( component ){}

		public csiRPTratto(csiComponent component, int index)
			: base( component, index ){}
		
		/// <summary>
		/// With bInit true the object also runs init after the base constructor, which fills the
		/// style list and replaces an empty Stile.
		/// </summary>
		public csiRPTratto(csiComponent component, int index, bool bInit): base( component, index )
        { 
            if( bInit ) init();
        }
        
		/***********************************
		 * Implementazioni metodi virtuali
		 ***********************************/

		//Inizializza le variabili dell'oggetto
		public override void setDefault()
		{
			base.setDefault();
			// While the component is loading stored data, no name is generated, so the stored Nome
			// is kept. Otherwise getNextName is asked for a Nome using the three type codes shown.
			if( !csiComponent.bLoading ) {
				//Assegna alcuni valori ereditati dal componente
				Nome = component.getNextName( new int[] { 1106, 1108, 1107 }, "Nome", "" );
			}
			Diametro = 0.6;
			Ks = 0.01;
			Lunghezza = 20;
			StatoIni = "Aperto";
			// The object name doubles as default style; the Stile setter also triggers a redraw.
			Stile = objectName();
		}
		
		//Fase di inizializzazione dei dati di tipo reference 
		public override void init()
        {
            // Rebuilds the shared style list from the component's styles for this object name;
            // until this runs, Stile can only return the placeholder. An empty or placeholder
            // Stile is then written through setVar, which bypasses the setter's redraw.
            base.init();
			//Ricava la lista degli stili
			_ListofStili = component.fillStringList( _ListofStili, 258, "Nome", "Elemento", objectName(), true );
			if( Stile.Equals( "") || Stile.Equals("(non assegnato)") ) {
				setVar( "Stile", objectName() );
			}
		}
		
		/// <summary>
		/// This name is the default Stile, the filter for the style list and part of the profile
		/// name built in ExecuteAction.
		/// </summary>
		public override string objectName()
		{
			return "RPTratto";
		}

		public override string objectListName()
		{
			return "Tratti";
		}
		public override int csiType()
		{
			return 1106;
		}
		
		public override int getIcon( int mode )
		{
			return 1020;
		}
		
		/// <summary>
		/// Builds the hover text from Tipo. Only condotta adds length, diameter, flow and velocity
		/// lines, each with at most two decimals (12.345 shows as 12.35, 20 as 20). A Tipo outside
		/// the three known values yields an empty string.
		/// </summary>
		public override string getTooltip( csiDrawMode mode )
		{
			string tp = "";
			if (Tipo == "condotta")
			{
				tp = "Condotta." + Nome + " (" + Origine + "-" + Recapito + ")";
				tp += "\nL:" + Lunghezza.ToString("0.##") + " m";
				tp += "\nD:" + Diametro.ToString("0.##") + " mm";
				tp += "\nQ:" + Q.ToString("0.##") + " l/s V:" + V.ToString("0.##") + " m/s";
			}
			else if (Tipo == "pompa")
			{
				tp = "Pompa." + Nome + " (" + Origine + "-" + Recapito + ")" ;
			}
			else if (Tipo == "valvola")
			{
				tp = "Valvola." + Nome + " (" + Origine + "-" + Recapito + ")" ;
			}

			return tp;
		}

		//***************************
		//Fase di copia di un oggetto
		//***************************

		//Copia da un oggetto dello stesso tipo
		public override void copyFrom(csiObject csiObj)
		{
			// Copies base state, then position and vertices. The cast requires csiObj to be a
			// csiRPTratto and throws InvalidCastException otherwise.
			base.copyFrom( csiObj );

			csiRPTratto tratto = (csiRPTratto)csiObj;

			setVar( "X", tratto.X );
			setVar( "Y", tratto.Y );
			setVar( "Z", tratto.Z );
			// Reads the source's plan vertices; when there are some, they are saved unchanged into
			// this row.
			coords = tratto.loadCoords( 0 );	//Reload delle coordinate in pianta
			if( coords != null ) {
				saveCoords( 0, coords );	//Assegna le stesse coordinate se ci sono
			} else {
				// When the source has no usable plan vertices, a default two-vertex line from
				// (0,0,0) to (1000,1000,0) is written straight to Coordinate between syncronize(
				// false ) and syncronize( true ). The cache is then reloaded from it.
				syncronize( false );		//Aggiungi due coordinate in pianta come default
				setVar( "Coordinate", "0;0;0;1000;1000;0");
				coords = loadCoords( 0 );
				syncronize( true );
			}
		}
		
		//**********************************
		//Campi dinamici per EdsPropertyGrid
		//**********************************
		
		public override string[] getHideProperties()
		{
			// Extends the base hidden list rather than replacing it, so everything the base hides
			// stays hidden.
			List<string> ls = new List<string>( base.getHideProperties() );
			ls.AddRange( new string[]{ "StatoIni","Kb", "Kw", "Kr", "Qh2o", "Stato"} );
			return ls.ToArray();
		}

		public override string[] getTemaProperties()
		{
			// The first entry is the same placeholder text the Stile getter returns; the rest are
			// field names offered for theming.
			return new string[] { "(non assegnato)"
				, "ID", "Diametro", "Lunghezza", "Ks", "DH", "V", "Q" };
		}

		public override string getName()
		{
			return Nome;
		}

		public override string getPropKeyName()
		{
			return "Nome";
		}

		//Metodo get_coordinate
		public override point3D[] loadCoords( int drawmode )
		{
			string sCoords = null;
			// Drawmodes 0 and 3 read the plan string and 10 reads the GIS string. Any other
			// drawmode leaves sCoords null and so returns the cached field unchanged.
			if( drawmode == 0 || drawmode == 3 ) {
				//Pianta
				sCoords = getVarS( "Coordinate" );
			} else if( drawmode == 10 ) {
				//GIS
				sCoords = getVarS( "CoordinateLatLng" );
			}

			// An absent or empty string does not clear the cache: the previously parsed vertices
			// are returned, and these may be null.
			if( sCoords == null || sCoords.Equals("") ) {
				//Non ci sono coordinate: ritorna le coord memorizzate
				return coords;
			}

			string[] s = sCoords.Split( ';' );
			// Fewer than six fields, i.e. fewer than two full x;y;z triples, returns null and
			// leaves the cache as it was.
			if( s.Length < 6 ) {
				return null;
			}

			double x,y,z;
			// Each vertex uses three fields, so the cache is replaced by an array of Length / 3
			// points. Example: 0;0;0;1000;1000;0 splits into 6 fields and gives 2 vertices. i
			// takes the values 1 and 4, reading fields 0-2 and 3-5, and the loop stops at 7.
			coords = new point3D[s.Length / 3];

			int i = 1,j = 1;
			while( i <= s.Length ) {
				// Fields are parsed with the component's culture and rounded to six decimals, so
				// 1.23456789 is cached as 1.234568.
				x = Convert.ToDouble( s[i - 1], component.csiCulture );
				y = Convert.ToDouble( s[i], component.csiCulture );
				z = Convert.ToDouble( s[i + 1], component.csiCulture );
				coords[j - 1] = new point3D( Math.Round( x, 6 ), Math.Round( y, 6 ), Math.Round( z, 6 ) );
				i += 3;
				j += 1;
			}
			return coords;
		}

		//Metodo set_coordinate
		public override void saveCoords( int drawmode, point3D[] coords )
		{
			// Without a data row nothing is written. The parameter hides the coords field, so this
			// method never assigns the cache itself; callers that need it current set coords or
			// reload.
			if( row == null ) return;

			// Vertices are joined as x;y;z triples separated by semicolons, the layout loadCoords
			// expects; numbers use their default ToString text.
			string s = "";
			for( int i = 1; i <= coords.Length; i++ )
			{
				if( i > 1 ) s += ";";
				s += coords[i-1].x.ToString() + ";" +  coords[i-1].y.ToString() + ";" + coords[i-1].z.ToString();
			}

			// Only drawmodes 0 and 10 are stored; for any other drawmode the built string is
			// discarded.
			if( drawmode == 0 ) {
				//Pianta
				setVar( "Coordinate", s );
			} else if( drawmode == 10 ) {
				//GIS
				setVar( "CoordinateLatLng", s );
			}
		}
		
		//Estensione per ottenere l'indice del vertice nei disegni del profilo
		public override string getLabelCoordsExtra( csiDrawMode mode, double x, double y )
		{
			//Ricava il punto base, x e y locali
			csiObject obj = component.getDrawObject( mode.view );
			// Turns the clicked point into coordinates local to the drawing's reference, then
			// looks for a cached vertex within 5 units on each axis. A hit returns its 1-based
			// index as text, a miss returns an empty string. The cache is not reloaded here.
			csiRifInfo info = getRif( obj );
			int idx = getIndexVertex( coords, x - info.x, y - info.y, 5 );
			if( idx == 0 )
				return "";
			else
				return idx.ToString();
		}
		
		public override csiCheck getCheck( checkMode mode )
		{
			// Duplicate names are checked only in insert mode, by counting rows of this type with
			// the same Nome. An empty Nome fails in every mode.
			if( mode == checkMode.insert && component.getDataCount( csiType(), "Nome", Nome ) > 0 ) 
				return csiCheck.getFalse("Nome già presente");
			if( Nome.Equals( "" ) ) 
				return csiCheck.getFalse("Nome mancante");
			return csiCheck.getTrue();
		}

		/************************
		 * Interfaccia ICsiObject
		 ************************/
		public override string getGeometryType( string viewtype )
		{
			return "lineare";
		}
		
		//**********************
		//*** Estensioni EDS ***
		//**********************
		
		//Funzione definita dall'estensione find
		public override string find( object sender, string varname, string value )
		{
			// Only the two node fields get the picker, which lists objects of type 1101. If
			// nothing is picked, the incoming value comes back unchanged. Every other field falls
			// through to the base lookup.
			if( varname.Equals( "Origine" ) || varname.Equals( "Recapito" ) ) {
				csiObject obj = csiActionCommand.SelectByListEditor( component, this, "Seleziona nodo", 1101, "", true );
				if( obj != null ) value = obj.getVarS( "Nome" );
			} else {
				return base.find( sender, varname, value );
			}

			return value;
		}
		
		//Funzione definita dall'estensione calc
		public override double calc( object sender, string varname, double value )
		{
			// Any field whose name contains Length is recomputed as the plan polyline length;
			// other fields keep the value passed in.
			if( varname.Contains( "Length" ) ) {
				return geometry.calcLenPolilinea( loadCoords( 0 ) );
			} else {
				return value;
			}
		}
		
		public override string getNewObjectName()
		{
			return "Crea tratto condotta";
		}

		/// <summary>
		/// Extra creation entries offered next to the default one from getNewObjectName; drawmode
		/// is not used.
		/// </summary>
		public override string[] getNewObjectList( int drawmode )
		{
			return new string[2] { "Crea tratto pompa", "Crea tratto valvola" };
		}

		//*****************************
		//*** Implementazione ICsiObject
		//*****************************

		//Metodo setLocation
		public bool setLocation( csiDrawMode mode, double[] X, double[] Y, double[] Z )
		{
			// prec is the search tolerance for the start node. The reference offset is all zeros,
			// so the incoming points are stored as given in the string of the view's drawmode.
			double prec = 1;
			csiRifInfo rif = new csiRifInfo( 0, 0, 0, 1, 0 );

			//Imposta le nuove coord
			coords = new point3D[X.Length];
			for( int i = 1; i <= X.Length; i++ )
			{
				coords[i-1] = new point3D( X[i-1] - rif.x, Y[i-1] - rif.y );
			}

			//Salva le coordinate in base alla scala del view
			saveCoords( mode.drawmode, coords );

			// After saving, the other representation is brought in line. Plan edits are pushed to
			// GIS only when isGis is true, while GIS edits always call the GIS-to-plan update.
			if( mode.drawmode == 0 ) {
				//Da CAD --> Gis
				if( isGis() ) csiGeoreferenziazione.updateObjByCAD( component, this, coords );
			} else if( mode.drawmode == 10 ) {
				//Da Gis --> CAD
				csiGeoreferenziazione.updateObjByGIS( component, this, coords );
			}

			// Plan vertices are reloaded so the node search uses stored plan geometry whichever
			// view made the edit. The start vertex goes through toScale( 0.01, 1 ) before a type
			// 1101 node is searched within prec. A hit renames Origine; Recapito is not touched
			// here.
			if( coords != null && coords.Length >= 2 ) {
				coords = loadCoords( 0 );

				csiObject nd = null;
				
				//... estremo iniziale
				nd = csiRPNodo.find( component, 1101, coords[0].toScale( 0.01, 1 ), prec );
				if( nd != null )
					Origine = nd.getVarS( "Nome" );
			}

			//Aggiorna il campo lunghezza
			csiRPRete rp = (csiRPRete)component.getObject( 5075, 1 );
			// Lunghezza follows the geometry only when the object fetched as type 5075, index 1,
			// exists and has LungCalcAutom set. Otherwise the stored length is kept.
			if (rp != null && rp.LungCalcAutom)
				Lunghezza = geometry.calcLenPolilinea( loadCoords( 0 ) );
			
			return true;
		}
		
		//Metodo setLocation da comando NewObj
		public override bool setLocation( csiDrawMode mode, double[] X,double[] Y,double[] Z,ref csiNewObjectRequest req,int index )
		{
			//Punto base EDS
			getRif();
			
			// Drawmodes other than 0 and 10 change nothing and still report success.
			if( mode.drawmode == 0 || mode.drawmode == 10 ) {
				//CAD - GIS
				
				//Imposta le nuove coord
				point3D[] coords_old = loadCoords( mode.drawmode );	//Coordinate precedenti
				// coords_old has just been read, before saveCoords overwrites the string, because
				// the endpoint checks below need the previous positions. The new points get z 0.
				coords = new point3D[X.Length];
				for( int i = 1; i <= X.Length; i++ )
				{
					coords[i-1] = new point3D( X[i-1], Y[i-1], 0);
				}

				//Salva le coordinate in base alla scala del view
				saveCoords( mode.drawmode, coords );

				//Localizza l'estremo iniziale se è cambiato
				if( coords_old != null && X.Length == coords_old.Length ) {
					// If the vertex count is unchanged and the first vertex moved, the csiRPNodo
					// named in Origine is moved to the new position, redrawn and its links
					// updated, so dragging an endpoint drags its node. A change in vertex count
					// skips this.
					if( X[0] != coords_old[0].x || Y[0] != coords_old[0].y ){
						csiObject obj = csiRPNodo.find( component, Origine );
						if( obj != null && obj is csiRPNodo ){
							csiRPNodo ss = (csiRPNodo)obj;
							ss.X = X[0];
							ss.Y = Y[0];
							ss.redraw();	//Aggiorna i link grafici
							ss.updateLink( mode );
						}
					}
				}
				//Localizza l'estremo finale se è cambiato
				if( coords_old != null && X.Length == coords_old.Length ) {
					// Same rule for the last vertex and the node named in Recapito.
					if( X[X.Length-1] != coords_old[X.Length-1].x || Y[X.Length-1] != coords_old[X.Length-1].y ){
						csiObject obj = csiRPNodo.find( component, Recapito );
						if( obj != null && obj is csiRPNodo ){
							csiRPNodo ss = (csiRPNodo)obj;
							ss.X = X[X.Length-1];
							ss.Y = Y[X.Length-1];
							ss.redraw();	//Aggiorna i link grafici
							ss.updateLink( mode );
						}
					}
				}

				//Aggiorna la lunghezza
				csiRPRete rp2 = (csiRPRete)component.getObject( 5075, 1 );
				// Length is computed from the coordinates of the drawmode being edited, so in
				// drawmode 10 it comes from the CoordinateLatLng string.
				if (rp2 != null && rp2.LungCalcAutom)
					Lunghezza = geometry.calcLenPolilinea(loadCoords(mode.drawmode));

				//Agggiorna le coordinate in base al formato del campo
				if( mode.drawmode == 0 ) {
					//Da CAD --> Gis
					if( isGis() ) csiGeoreferenziazione.updateObjByCAD( component, this, coords );
				} else if( mode.drawmode == 10 ) {
					//Da Gis --> CAD
					csiGeoreferenziazione.updateObjByGIS( component, this, coords );
				}

				//Localizzazione dell'ogggetto dopo newObj
				if( coords_old == null ) {
					// A null coords_old marks a branch with no prior geometry, as after creation.
					// Both endpoints of the plan coordinates, reloaded after the georeference
					// update, are then matched to type 1101 nodes within 1 unit to fill Origine
					// and Recapito.
					double prec2 = 1;
					coords = loadCoords( 0 );
					if( coords != null && coords.Length >= 2 ) {
						int idx = coords.Length;
						csiRPNodo nodo = csiRPNodo.find( component, 1101, new point3D( coords[0].x, coords[0].y ), prec2 );
						if( nodo != null ) Origine = nodo.Nome;
						nodo = csiRPNodo.find( component, 1101, new point3D( coords[idx - 1].x, coords[idx - 1].y ), prec2 );
						if( nodo != null ) Recapito = nodo.Nome;
					}
				}

			}

			return true;
		}

		//Metodo newGraphObject
		public override bool newGraphObject( csiNewObjectRequest req )
		{
			// Starts interactive command 16 in the requesting view, with a template object of this
			// type that has a throwaway data row and defaults. A non-null reply from switchCommand
			// is reported as failure.
			csiActionCommand ac = new csiActionCommand();
			ac.cmd = 16;
			ac.target = req.view;
			ac.csiObj = component.getObject( csiType(), 0 );
			ac.csiObj.createDataRow();	//Crea una riga dati effimera
			ac.csiObj.setDefault();
			ac.ot_type = csiType();
			ac.component = component;
			if( component.switchCommand( req.view, ac ) != null ) return false;

			return true;
		}
		
		//Metodo per impostare le coordinate
		public void setLine( point3D pt1, point3D pt2 )
		{
			// Replaces the geometry with a two-vertex line made of copies of pt1 and pt2, caches
			// it and saves it as plan coordinates.
			coords = new point3D[2];
			coords[0] = new point3D( pt1 );
			coords[1] = new point3D( pt2 );
			saveCoords( 0, coords );
		}
		
		//Questo metodo cambia il punto base perchè esso è il punto 1,1
		public virtual void changePuntoBase( point3D pto )
		{
			// Each setter shifts every vertex and saves, so the whole line moves by pto in three
			// separate saves.
			X += pto.x;
			Y += pto.y;
			Z += pto.z;
		}
		
		//Metodi di modifica forma
		
		public override void moveLocation(csiDrawMode mode, double dx, double dy )
		{
			// The X and Y setters move the first vertex and carry all the other vertices with it,
			// so the whole line moves by dx, dy.
			syncronize( false );
			X += dx;
			Y += dy;
			syncronize( true );
		}
		
		public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy )
		{
			coords = loadCoords( mode.drawmode );
			if( coords == null ) return;
			
			// index is 1-based and no range check is made here, so callers must pass a value from
			// 1 to the vertex count.
			coords[index-1].x += dx;
			coords[index-1].y += dy;
			
			saveCoords( mode.drawmode, coords );
		}
		
		public virtual void removeVertex( int index )
		{
			// Works on plan coordinates whatever view made the request.
			coords = loadCoords( 0 );
			if( coords == null ) return;
			
			//Le coordinate rimanenti vengono spostate in -X,-Y tale che il primo vertice risulti in 0,0
			coords = Polygon.removeVertex( coords, index );
			coords = Polygon.trasform2Standard( coords );

			saveCoords( 0, coords );
		}

		public virtual void insertVertex(csiDrawMode mode, int index, double x, double y )
		{
			coords = loadCoords( mode.drawmode );
			if( coords == null ) return;

			//Le coordinate rimanenti vengono spostate in -X,-Y tale che il primo vertice risulti in 0,0
			csiRifInfo rif = getRif();
			// The absolute point is made local by subtracting the reference offset before it is
			// inserted at the 1-based index.
			coords = Polygon.insertVertex( coords, index, x - rif.x, y - rif.y );
			coords = Polygon.trasform2Standard( coords );

			saveCoords( mode.drawmode, coords );
		}
		
		public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy )
		{
			coords = loadCoords( mode.drawmode );
			if( coords == null ) return;
			
			// Indices outside 1 to the vertex count are ignored. The new point is the indexed
			// vertex shifted by dx, dy, and unlike insertVertex the result is not normalized.
			if( index < 1 || index > coords.Length ) return;

			double x = coords[index-1].x + dx, y = coords[index-1].y + dy;
			coords = Polygon.insertVertex( coords, index, x, y );
			saveCoords( mode.drawmode, coords );
		}
		
		public virtual void invertVertex(  )
		{
			// Reverses the plan vertex order in place, so the first and last vertices swap;
			// Origine and Recapito are left as they are.
			coords = loadCoords( 0 );
			Array.Reverse( coords );
			saveCoords( 0, coords );
		}
		
		//Inverte le coordinate tale chel'index diventa il primo punto
		public virtual void setFirstPointVertex(csiDrawMode mode, int index )
		{
			coords = loadCoords( mode.drawmode );
			if( coords == null ) return;
			
			List<point3D> lsPts = new List<point3D>();
			// Rotates the order so the indexed vertex comes first while keeping the cycle: with
			// four vertices and index 3 the order becomes 3, 4, 1, 2. Copies are saved; the cache
			// keeps the old order.
			for( int i = index; i <= coords.Length; i++ )
				lsPts.Add( new point3D( coords[i-1] ) );
			for( int i = 1; i < index; i++ )
				lsPts.Add( new point3D( coords[i-1] ) );
			
			saveCoords( mode.drawmode, lsPts.ToArray() );
		}

		public virtual string checkOperation( csiDrawMode mode, csiPolylineOperation op )
		{
			return "";
		}


		//Metodo modifica forma
		public override csiShape2D getShape2D( csiDrawMode mode, csiRifInfo rif )
		{
			//Colore
			csiColor colore = csiColor.byLayer;
			// The shape carries the tooltip and this object's type code and ID, so picking it in
			// the view leads back to this branch.
			csiShape2D shp = new csiShape2D( this );
			shp.setTooltip( getTooltip( mode ) );
			shp.setLink( csiType(), ID );

			//Ricava il colore dello stile
			csiStile stl = component.getStile( Stile );
			// The style's plan line colour is used only when the style belongs to this element
			// name; otherwise the layer colour stays.
			if( stl != null && stl.Elemento != null && stl.Elemento.Equals( objectName() ) ) {
				colore = stl.ColoreLineaPianta;
			}
			shp.color = colore;
			
			//Recupera le coordinate della polilinea
			point3D[] vertici = loadCoords( mode.drawmode );
			// No stored vertices means no shape, and draw then skips the plan drawing.
			if( vertici == null ) return null;

			//Copia nel vettore dei punti
			point3D[] pts = new point3D[vertici.Length];
			// Points are copied so the relative shift below leaves the cached vertices untouched.
			for( int i = 1; i <= pts.Length; i++ )
			{
				pts[i-1] = new point3D( vertici[i-1].x, vertici[i-1].y, vertici[i-1].z );
			}

			//Porta tutti i pts in relativo al primo punto
			foreach( point3D pt in pts.Reverse<point3D>() ) {
				// Walking the copy backwards subtracts the original first point from every later
				// point before pts[0] itself becomes (0,0): (5,5),(8,9) becomes (0,0),(3,4).
				// translate then moves the shape back to the first vertex.
				pt.x -= pts[0].x;
				pt.y -= pts[0].y;
			}

			//Costruisce la polilinea base
			shp.setPolyline( "VUOTO", csiColor.black, pts, false, 0, "" );

			//Trasla nel punto base del tratto
			shp.translate( vertici[0].x, vertici[0].y );

			return shp;
		}

		public override void draw( csiDrawMode mode )
		{
			//Assegna un layer
			csiObject csiObj = component.getDrawObject( mode.view );
			// Draws into this object's layer, added if needed. The previous layer name is kept and
			// restored at the end.
			mode.view.addLayer( getLayerName( mode ), csiColor.foreground, 0, true );
			string oldLayer = mode.view.changeLayer( getLayerName( mode ) );

			//Relazioni temporanee
			if( mode.drawmode != 10 ) component.drawReferences( mode, getLink() );

			// Drawmode 0 draws the shape from getShape2D. Drawmode 2 draws the longitudinal
			// profile using the draw object's reference for this child. Drawmode 10 draws a map
			// polyline.
			if( mode.drawmode == 0 ) {
				//Draw Pianta
				csiRifInfo rif = getRif( csiObj );
				csiShape2D shp = getShape2D( mode, rif );
				if( shp != null ) shp.draw( mode.cadView() );
						
			} else if( mode.drawmode == 2 ) {
				//Draw Profilo
				drawProfilo( mode, csiObj.getChildRif( this ) );
			} else if( mode.drawmode == 10 ) {
				//Draw GIS
				csiColor clr = csiColor.acqua;
				// Map colour and width come from the style when one exists, otherwise water colour
				// and width 1. The width is truncated to int, so 2.7 becomes 2.
				double dim = 1;
				csiStile stl = component.getStile( Stile ); //Può essere null
				if( stl != null ) {
					clr = stl.ColoreMappa;
					dim = stl.DimMappa;
				}
				mode.view.setTooltip( getTooltip( mode ) );
				mode.view.setLink( getLink() );
				coords = loadCoords( mode.drawmode );
				mode.gisView().addPolyline( clr, (int)dim, point2D.getList2D( coords, 1, 1 ) );
			}

			//Ripristina il layer corrente
			mode.view.changeLayer( oldLayer );
		}
		
		//Metodo drawProfilo overriding
		public virtual void drawProfilo( csiDrawMode mode, csiRifInfo rif )
		{
			IEdsCADView cad = mode.cadView();
			csiObject root = (csiObject)cad.getObjectDraw();
			csiProfilo.ViewOption opt = (csiProfilo.ViewOption)mode.viewObjectOptions;
			csiStile stl = component.getStile( Stile );	//Stile dell'oggetto

			// Elevations are the end nodes' Z, or 0 for a missing node, and the grade is their
			// difference over Lunghezza. Example: Origine at 100, Recapito at 90 and Lunghezza 20
			// give slope -0.5, so a vertex at progressive 10 is drawn at 95.
			double q0 = getElevation( Origine );	//Quota del nodo partenza
			double slope = ( getElevation( Recapito ) - q0 ) / Lunghezza;	//Calcola la pendenza
			double dy = Diametro / 1000.0;	//Converte in metri

			List<point3D> lsPts = new List<point3D>();
			coords = loadCoords( 0 );
			// Progressive maps to x through rif.sc and elevation to y through rif.sc2. With
			// rif.alfa equal to 180 the line is drawn reversed: vertices are walked from the last,
			// the progressive is measured from the far end and the elevation is taken back from
			// q0.
			if( rif.alfa != 180 ) {
				for( int i = 1; i <= coords.Length; i++ ) {
					//Progressiva
					double p = csiRappresentazioneMultiLinea.getProg( this, i, false );
					double q = q0 + p * slope;
					lsPts.Add( new point3D( rif.x + p * rif.sc, rif.y + q * rif.sc2 ) );
				}
			} else {
				for( int i = coords.Length; i >= 1; i-- ) {
					//Progressiva
					double p = Lunghezza - csiRappresentazioneMultiLinea.getProg( this, i, false );
					double q = q0 - p * slope;
					lsPts.Add( new point3D( rif.x + p * rif.sc, rif.y + q * rif.sc2 ) );
				}
			}
			point3D[] pts = lsPts.ToArray();

			// The axis flag is forced on, so the axis line is always drawn. Crown and invert lines
			// depend on the view options and sit half a diameter above and below the axis, scaled
			// by rif.sc2.
			opt.bAsseProgetto = true;
			csiColor oldColor = cad.getColor();
			
			//Asse di riferimento
			if( opt.bAsseProgetto ){
				mode.tags = "asse";		//Non più "asse" + Nome
				cad.setTooltip( getTooltip( mode ) );
				((IEdsDrawView)cad).setLink( csiType(), ID );	//Salva il link dell'oggetto
				
				cad.polyline3DStart( csiColor.foreground, "VUOTO", pts.Length );
				foreach( point3D pt in pts ){
					double y = pt.y;
					cad.polyline3DAdd( pt.x, y, pt.z );
				}
				cad.polyline3DEnd( false );
			}
			//Cielo sezione
			if( opt.bCieloProgetto ){
				mode.tags = "asse";		//Non più "asse" + Nome
				cad.setTooltip( getTooltip( mode ) );
				((IEdsDrawView)cad).setLink( csiType(), ID );	//Salva il link dell'oggetto
				
				cad.polyline3DStart( csiColor.foreground, "VUOTO", pts.Length );
				foreach( point3D pt in pts ){
					double y = pt.y + dy/2.0 * rif.sc2;
					cad.polyline3DAdd( pt.x, y, pt.z );
				}
				cad.polyline3DEnd( false );
			}
			//Fondo sezione
			if( opt.bFondoProgetto ){
				mode.tags = "asse";		//Non più "asse" + Nome
				cad.setTooltip( getTooltip( mode ) );
				((IEdsDrawView)cad).setLink( csiType(), ID );	//Salva il link dell'oggetto

				cad.polyline3DStart( csiColor.foreground, "VUOTO", pts.Length );
				foreach( point3D pt in pts ){
					double y = pt.y - dy/2.0 * rif.sc2;
					cad.polyline3DAdd( pt.x, y, pt.z );
				}
				cad.polyline3DEnd( false );
			}
			// Restores the colour saved before drawing and leaves the pen solid.
			cad.setColor( oldColor );
			cad.setPenStyle( PenStyle.solid );

		}

		/*****************************
		 * Metodi addizionali
		 *****************************/
		//Crea una condotta lineare tra n1 e n2
		public static csiRPTratto add( csiComponent component, string Nome, string Origine, string Recapito )
		{
			// Builds a condotta branch in memory with its own data row and defaults, then
			// registers it with the component; no coordinates are set.
			csiRPTratto r = new csiRPTratto( component );
			//Crea una nuova riga dati
			r.createDataRow();
			r.setDefault();
			r.Nome = Nome;
			r.Tipo = _ListofTipo[0];	// = "condotta"
			r.Origine = Origine;
			r.Recapito = Recapito;
			//Aggiunge la condotta al componente
			component.addNewObject( r, true );
			return r;
		}

		//Calcola le quote nel caso di una simulazione
		public void initQuoteIF( double Qini, double Qend )
		{
			// Without a territory model nothing happens.
			csiTerritorio t = (csiTerritorio)component.getTerritorio();
			if( t != null ) {
				//Recupera le coordinate
				point3D[] coords = loadCoords( 0 );
				if( coords != null && coords.Length >= 2 ) {
					//Quota punto di partenza
					double q0 = t.getZ( this.coords[0].x, coords[0].y, uSdM.m, false );
					//Quota punto di arrivo
					double q1 = t.getZ( this.coords[coords.Length - 1].x, coords[this.coords.Length - 1].y, uSdM.m, false );
					double z0 = Qini;
					// loadCoords returned the coords field itself, so coords and this.coords are
					// the same array and the z values set below are what gets saved. Each vertex
					// gets z = ground - (Qini - prog * slope / 100). Example: Qini 100, Qend 90
					// and a length of 1000 give slope 0.01; a vertex at progressive 500 over
					// ground 102 gets qp 99.95 and z 2.05.
					double slope = ( Qini - Qend ) / getLunghezza();
					for( int i = 1; i <= this.coords.Length; i++ ) {
						//Calcola la quota del terreno al vertice i
						double qt = t.getZ( this.coords[i-1].x, this.coords[i-1].y, uSdM.m, false );
						//Porta a centimetri la progressiva
						double prog = csiRappresentazioneMultiLinea.getProg( this, i, false ) * slope / 100;
						//Calcola la quota piazzometrica
						double qp = z0 - prog;
						//Calcola la quota
						this.coords[i-1].z = qt - qp;
					}
					//Salva
					saveCoords( 0, coords );
				}
			}
		}
		
		//Funzione getSimulChartDataRow dell'ICsiObject
		public override string[] getChartList()
		{
			// Chart series names. getChartData maps modes 1, 2 and 3 to them in this order and
			// returns null for any other mode.
			return new string[]{"Flow", "Velocity", "Headloss"};
		}

		//Funzione getSimulChartData dell'ICsiObject
		public override csiChartData getChartData( csiChartMode mode )
		{
			csiChartData ret = null;
			if( mode.mode == 1 ) {
				ret = component.getSimulChartData( mode, this, "Flow" );
			} else if( mode.mode == 2 ) {
				ret = component.getSimulChartData( mode, this, "Velocity" );
			} else if( mode.mode == 3 ) {
				ret = component.getSimulChartData( mode, this, "Headloss" );
			}
			return ret;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Entries are keyed by title, so Dictionary.Add throws when a title is already
			// present, including one from the base list.
			Dictionary<string, csiActionCommand> lsAC = base.getCommands();
			if( lsAC == null ) lsAC = new Dictionary<string,csiActionCommand>();

			//Proprieta
			csiActionCommand ac = new csiActionCommand( component, this );
			ac.cmd = 6;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Proprietà";
			ac.icon = 14;
			ac.bCADView = true;
			ac.bDataListView = true;
			ac.bGISView = true;
			lsAC.Add( ac.title, ac );

			//Aggiorna
			ac = new csiActionCommand( component, this );
			ac.cmd = 17;
			ac.cmd_cad = 6;		//Attenzione
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Aggiorna";
			ac.icon = 1087;
			ac.bCADView = true;
			ac.bDataEditView = true;
			ac.bGISView = true;
			ac.drawmode = 1;
			lsAC.Add( ac.title, ac );

			//Localizza
			ac = new csiActionCommand( component, this );
			ac.cmd = 17;
			ac.cmd_cad = 15;		//Attenzione
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Localizza";
			ac.icon = 320;
			ac.bDataEditView = true;
			ac.bDataListView = true;
			lsAC.Add( ac.title, ac );

			//Grafico
			if( ( component as csiRetiPressione ).IsSimulation() ) 
			{
				ac = new csiActionCommand( component, this );
				ac.cmd = 12;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Grafico";
				ac.icon = 250;
				ac.bDataEditView = true;
				ac.bCADView = true;
				ac.bDataListView = true;
				ac.bGISView = true;
				lsAC.Add( ac.title, ac );
			}
			
			//Disegna profilo
			ac = new csiActionCommand( component, this );
			ac.bSend2obj = true;
			// Its command number is the count of entries added so far plus one, so it depends on
			// what precedes it, including the chart entry that appears only during simulation.
			ac.cmd = lsAC.Count + 1;
			ac.bRefreshView = false;
			ac.bCADView = true;
			ac.icon = 328;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Disegna profilo";
			ac.bMultipleAction = false;
			ac.bGISView = true;
			lsAC.Add( ac.title, ac );

			// The polyline-editing entries are added only when the View2D.Disable setting is false
			// or unset.
			if( csiConfig.getValue( "View2D.Disable", false ) == false ) {
				//Modifica forma (editor polilinea)
				ac = new csiActionCommand( component, this );
				ac.cmd = 17;
				ac.cmd_cad = 7;
				ac.action = -1;
				ac.bMultipleAction = false;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Modifica forma da polilinea";
				lsAC.Add( ac.title, ac );

				//Aumenta vertici
				ac = new csiActionCommand( component, this );
				ac.bSend2obj = true;
				ac.cmd = -2;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Aumenta vertici";
				ac.bRefreshView = false;
				lsAC.Add( ac.title, ac );
				
				//Invert vertice
				ac = new csiActionCommand( component, this );
				ac.bSend2obj = true;
				ac.cmd = -3;
				ac.bRefreshView = false;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Inverti direzione";
				ac.bRefreshView = false;
				lsAC.Add( ac.title, ac );

				//Divide segmento
				ac = new csiActionCommand( component, this );
				ac.cmd = 17;
				ac.cmd_cad = 5;
				// Its action is likewise the running entry count plus one.
				ac.action = lsAC.Count+1;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Dividi";
				lsAC.Add( ac.title, ac );
			}

			//Modifica form da tabella
			ac = new csiActionCommand( component, this );
			// Table-based shape editor, with scale factors 100 and 1 and the unit label metri.
			ac.cmd = 26;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.icon = 264;
			ac.title = "Modifica forma da tabella";
			ac.scala = 100;
			ac.scala2 = 1;
			ac.text = "metri";
			ac.bMultipleAction = false;
			lsAC.Add( ac.title, ac );

			//Tabelle
			ac = new csiActionCommand( component, this );
			ac.cmd = 1;
			ac.bRO = true;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.mode = 0;
			ac.title = "Tutti i tratti";
			ac.menu_group = "Tabelle";
			ac.icon = 264;
			ac.bDataListView = true;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			ac.filter = "";
			lsAC.Add( ac.title, ac );
			ac = new csiActionCommand( component, this );
			ac.cmd = 1;
			ac.bRO = true;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.mode = 1;
			ac.title = "Tratti condotta";
			ac.menu_group = "Tabelle";
			ac.icon = 264;
			ac.bDataListView = true;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			// The read-only table entries differ only in title, mode and a filter on Tipo;
			// checkActionCommand picks the visible columns from the mode.
			ac.filter = "Tipo='condotta'";
			lsAC.Add( ac.title, ac );
			ac = new csiActionCommand( component, this );
			ac.cmd = 1;
			ac.bRO = true;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.mode = 2;
			ac.title = "Tratti pompa";
			ac.menu_group = "Tabelle";
			ac.icon = 264;
			ac.bDataListView = true;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			ac.filter = "Tipo='pompa'";
			lsAC.Add( ac.title, ac );
			ac = new csiActionCommand( component, this );
			ac.cmd = 1;
			ac.bRO = true;
			ac.ot_type = csiType();
			ac.objID = ID;
			// Mode 2 here, as for the pompa table, so this table gets Nome, Origine, Recapito and
			// Lunghezza.
			ac.mode = 2;
			ac.title = "Tratti valvola";
			ac.menu_group = "Tabelle";
			ac.icon = 264;
			ac.bDataListView = true;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			ac.filter = "Tipo='valvola'";
			lsAC.Add( ac.title, ac );

			return lsAC;
		}

		//Controlla il comando da aggiungere alla lista dei comandi
		public override csiActionCommand checkActionCommand( csiActionCommand ac )
		{
			
			//Restituisce le colonne da mostrare nelle tabelle
			if( ac.cmd == 1 ) {
				
				//Tutti i tratti 
				if( ac.mode == 0 )
					ac.columns = "Nome;Tipo;Origine;Recapito";
				//Tratti tipo condotta 
				else if( ac.mode == 1 )
					ac.columns = "Nome;Origine;Recapito;Lunghezza;Diametro;Ks;Q;V;DH";
				//Tratti tipo pompa non rotante
				else if( ac.mode == 2 )
					ac.columns = "Nome;Origine;Recapito;Lunghezza";
				//Tratti tipo pompa rotante e valvole
				else if( ac.mode == 3 )
					ac.columns = "Nome;Origine;Recapito;Lunghezza;Diametro";
			}
			// Only list commands (cmd 1) are changed, and only modes 0 to 3 set columns; any other
			// command or mode passes through untouched.
			return ac;
		}
		
		//Esegue un comando posto in lista
		public override bool ExecuteAction( object sender, int action, int param1, int param2, string param3 )
		{
			//Ricava l'azione corrispondente ale posizioni dati
			string cmd = component.getCommandKey( getCommands(), action );

			// The action number is turned back into a key through a fresh getCommands list, so
			// numbering there must stay stable. Dividing needs at least three vertices; a refusal
			// shows a message but still reports the action as handled.
			if( cmd.Equals( "Divide" )) {
				//Divide
				if( getNumVertex() < 3 ) {
					csiActionCommand.ShowMessage( component, this, "Impossibile dividere elemento con meno di tre vertici" );
					return true;
				}

				// param3 holds the clicked point as x;y, parsed with the current culture, and the
				// nearest cached vertex becomes the split point. Input that does not split into
				// two parts still returns true, while an empty param3 falls through to the checks
				// below.
				if( param3.Equals("") == false ) {
					//ParamKey contine le coordinate x,y del punto
					string[] s = param3.Split( ';' );
					if( s.Length == 2 ) {
						// getNumVertex above has loaded the cache if it was null, so coords is
						// available here.
						int index = getNearestVertex( coords, Convert.ToDouble(s[0]), Convert.ToDouble(s[1]) );
						if( index >= 1 ) {
							splitByVertex( ((IEdsCADView)sender).getCsiDrawMode(), index );
							return true;
						}
					}
					return true;
				}
			} else {
				// Other commands are recognized by key prefix or by fixed negative action numbers
				// from the vertex entries; action 99 is refused.
				if (cmd.StartsWith("Crea punti"))
				{
					makePoints();
					return true;
				}
				else if( action == 99 ) {
					//Disabilitato
					return false;
				} else if( action == -1 ) {
					//Edita polilinea				
					setVar( "Coordinate", param3 );
					// The polyline editor sends the whole coordinate string, which is stored
					// verbatim as plan coordinates.
					return true;
				} else if( action == -2 ) {
					//Aumenta vertici
					expandVertex();
					csiActionCommand.Redraw( component, sender, csiType(), ID, false );
					return true;
				} else if( action == -3 ) {
					//Invert polilinea
					invertVertex();
					csiActionCommand.Redraw( component, sender, csiType(), ID, false );
					return true;
				} else if( action == -4 ) {
					//Crea/Modifica i vertici
					component.clearData( getTypeVertex() );
					// Clears all objects of the vertex type, regenerates them from the current
					// plan vertices and opens their list.
					makeVertex();
					showVertex();
					return true;
				}
			}
			
			// The profile is looked up under the name _RPTratto followed by Nome. It is reused
			// only when its first element links to this ID; otherwise it is removed and a new Tipo
			// 7 profile linked to this branch is created. Either way it is then opened in drawmode
			// 2 through an injected command.
			if( cmd.Equals( "Disegna profilo" )) {
				string nome = "_" + objectName() + Nome;
				csiProfilo profile = (csiProfilo)component.getObject( 5026, "Nome", nome );
				
				//Controlla se esiste ed in caso negativo il link ai vertici
				if( profile != null ) {
					if( profile.Elementi  == null || profile.Elementi[0] == null || profile.Elementi[0].objID != ID ) {
						component.removeObject( 5026, profile.ID );
						profile = null;
					}
				}
				
				//Crea il profilo
				if( profile == null ) {
					profile = new csiProfilo( component );
					profile.createDataRow();
					profile.setDefault();
					profile.Nome = nome;
					profile.Tipo = 7;
					profile.setElements( getLink() );
					profile.Descrizione = "Profilo " + profile.Nome;
					component.addNewObject( profile );
				}
				
				//Inietta come se fosse un comando diretto
				csiActionCommand ac = new csiActionCommand( component, this );
				ac.cmd = 5;
				ac.ot_type = profile.csiType();
				ac.objID = profile.ID;
				ac.drawmode = 2;
				component.switchCommand( ac );

				return true;
			}

			//Prosegue
			return base.ExecuteAction( sender, action, param1, param2, param3 );
		}
		/// <summary>
		/// Makes sure a topographic point exists at each plan vertex. Vertices that already have a
		/// point within 1 unit are skipped. The others get a new point whose z is read from the
		/// territory, georeferenced when that point reports GIS active. Nothing happens without a
		/// territory or with fewer than two vertices.
		/// </summary>
		public void makePoints()
		{
			csiTerritorio territorio = (csiTerritorio)component.getTerritorio();
			if (territorio == null) return;
			point3D[] pts = loadCoords(0);
			if (pts != null && pts.Length >= 2)
			{
				foreach (point3D pt in pts)
				{
					csiPuntoTopografico p = csiPuntoTopografico.find(component, pt, 1);
					if (p == null)
					{
						double z = 0;
						z = territorio.getZ(pt.x, pt.y, uSdM.m, false);
						point3D pt3D = new point3D(pt.x, pt.y, z);
						p = csiPuntoTopografico.add(component, "", pt3D);
						if (p != null && p.isGis())
							csiGeoreferenziazione.updateObjByCAD(component, p, pt3D);
					}
				}
			}
		}

		
		/********* Funzioni di tipo tipico  **********/
		//Controlla se abbiamo attive le funzioni GIS
		public virtual bool isGis()
		{
			// GIS sync is on only when the application flag for this extension is set and the
			// component can be georeferenced.
			return csiTaskManager.app.getFlagGIS( getExt() ) && csiGeoreferenziazione.canGeoreference( component );
		}
		
		//Calcola la quota di un punto da quota che assume conosciute
		public double getElevation( string nodename )
		{
			// Returns the node's Z only for a csiRPNodo of type 1101; an unknown name or another
			// type gives 0.
			csiRPNodo obj = csiRPNodo.find( component, nodename );
			if( obj != null && obj.csiType() == 1101 )
				return obj.Z;
			else
				return 0;
		}

		//Ricava la lunghezza unvesale
		public virtual double getLunghezza()
		{
			// Defaults to the 3D length.
			return getLunghezza( true );
		}
		
		//Ricava la lunghezza unvesale
		public virtual double getLunghezza( bool b3D )
		{
			double ret = 0;
			// Uses the cache when present and loads plan coordinates only if it is null, then sums
			// segment lengths. (0,0,0) to (3,4,12) gives 13 in 3D and 5 in 2D; a single vertex
			// gives 0.
			if( coords == null ) coords = loadCoords( 0 );
			if( coords == null ) return ret;
			
			for( int i = 1; i < coords.Length; i++ )
			{
				if( b3D )
					ret += Math.Sqrt( Math.Pow( coords[i].y - coords[i-1].y, 2 ) + Math.Pow( coords[i].x - coords[i-1].x, 2 ) + Math.Pow( coords[i].z - coords[i-1].z, 2 ) );
				else
					ret += Math.Sqrt( Math.Pow( coords[i].y - coords[i-1].y, 2 ) + Math.Pow( coords[i].x - coords[i-1].x, 2 ) );
			}
			return ret;
		}
		
		//Calcola i dati geometrici della polilinea
		public double[] calcGeometry( point3D[] points )
		{
			// Splits the vertices into x and y arrays, dropping z, and passes them to the shared
			// polyline geometry routine; null input gives null.
			if( points == null ) return null;

			double[] c = new double[points.Length];
			double[] d = new double[points.Length];
			for( int i = 1; i <= points.Length; i++ )
			{
				c[i-1] = points[i-1].x;
				d[i-1] = points[i-1].y;
			}
			return geometry.calcGeometriaPolilinea( c, d );
		}
		
		//Indice del vertice usando la funzione fuzzy
		public int getIndexVertex( point3D[] coords, double x, double y,double eps )
		{
			// Returns the first 1-based index whose vertex lies within eps on both axes, a square
			// window rather than a circle; 0 means no match or no vertices.
			if( coords == null || coords.Length == 0 ) return 0;
			for( int i = 1; i <= coords.Length; i ++ ) {
				double dx = Math.Abs( coords[i-1].x - x ), dy = Math.Abs( coords[i-1].y - y );
				if( dx <= eps && dy <= eps ) {
					return i;
				}
			}
			return 0;
		}
		
		//REstituisce l'indice del vertice più vicino al punto di input
		public int getNearestVertex( point3D[] coords, double x, double y )
		{
			if( coords == null || coords.Length == 0 ) return 0;


			point3D p = new point3D( x, y, 0 );
			int i = 1;
			// Linear scan with a strict comparison, so on equal distances the lower index wins.
			// The result is 1-based, and 0 only for null or empty input.
			double dst = geometry.getDist( p, coords[0], true );
			for( int j = 2; j <= coords.Length; j++ ) {
				double dstj = geometry.getDist( p, coords[j-1], true );
				if( dstj < dst ) {
					dst = dstj;
					i = j;
				}
			}

			return i;
		}
		
		//Nearest vertex to x,y coordinate in base alla scala
		public int getNearestVertex( csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal )
		{
			// With bLocal the point is used as given; otherwise the draw object's reference offset
			// is subtracted first.
			if( bLocal ) {
				//Coordinate assolute
				return getNearestVertex( coords, x, y );
			}
			//Ricava il punto base
			csiObject obj = component.getDrawObject( mode.view );
			csiRifInfo rif = getRif( obj );
			return getNearestVertex( coords, x - rif.x, y - rif.y );
		}
		
		//Calcola la progressiva dalla posizione del mouse
		public double getProgByPoint( csiDrawMode mode, double x, double y, bool bLocal )
		{
			double ret = 0;
			// Adds diff * cos( alfa ) to the nearest vertex's progressive, where diff is the
			// distance to that vertex and alfa is the calcAngle of a neighbouring segment. The
			// first vertex uses the segment to the next vertex and the last uses the segment back
			// to the previous one. An inner vertex uses the segment toward whichever neighbour is
			// closer to the point. Coordinates come from the cache just refreshed by loadCoords.
			int idx = getNearestVertex( mode,loadCoords( mode.drawmode ), x, y, bLocal );
			if( idx == 0 ) return ret;
			
			//Calcola la distanza x con il punto più vicino e usa l'angolo delle due poilinee assumendo una perpendicolare
			double diff = geometry.getDist( x, y, coords[idx-1].x, coords[idx-1].y );
			double alfa = 0;
			if( idx == 1 ) {
				alfa = geometry.calcAngle( coords[idx-1].x, coords[idx-1].y, coords[idx].x, coords[idx].y );
				ret = getProg( idx, false ) + diff * Math.Cos( alfa );
			}
			else if( idx == getNumVertex() ) {
				alfa = geometry.calcAngle( coords[idx-1].x, coords[idx-1].y, coords[idx-2].x, coords[idx-2].y );
				ret = getProg( idx, false ) + diff * Math.Cos( alfa );
			} else {
				//Punto intermedio
				double diff2 = geometry.getDist( x, y, coords[idx-2].x, coords[idx-2].y );
				double d3 = geometry.getDist( x, y, coords[idx].x, coords[idx].y );
				if( d3 < diff2 ) {
					alfa = geometry.calcAngle( coords[idx-1].x, coords[idx-1].y, coords[idx].x, coords[idx].y );
				} else {
					alfa = geometry.calcAngle( coords[idx-1].x, coords[idx-1].y, coords[idx-2].x, coords[idx-2].y );
				}
				ret = getProg( idx, false ) + diff * Math.Cos( alfa );
			}
			return ret;
		}

		//Spezza un segmento secondo l'indice del vertice (piazzometrica)
		public void splitByVertex( csiDrawMode mode, int i )
		{
			// The clone takes defaults, then this branch's data through copyFrom, then keeps
			// vertices i to n; this branch keeps 1 to i, so vertex i is shared. Five vertices
			// split at 3 give the clone 3, 4, 5 and this branch 1, 2, 3. A null clone changes
			// nothing.
			csiElement clone = (csiElement)this.clone();
			if( clone != null ) {
				clone.setDefault();
				clone.copyFrom( this );
				//Nuove coordinate
				clone.coords = loadCoords( mode.drawmode );
				List<point3D> lsPts = new List<point3D>();
				for( int j = i; j <= clone.coords.Length; j++ )
					lsPts.Add( new point3D( clone.coords[j-1] ) );
				clone.saveCoords( mode.drawmode,lsPts.ToArray() );
				component.addNewObject( clone );
				
				//Azzera le nuove coordinate
				lsPts.Clear();
				// The loadCoords call that filled clone.coords also refreshed this object's cache,
				// so coords holds the vertices from before the split.
				for( int j = 1; j <= i; j++ )
					lsPts.Add( new point3D( coords[j-1] ) );
				saveCoords( mode.drawmode,lsPts.ToArray() );
			}				
		}
		
		public bool isStartVertex( double x, double y )
		{
			// Compares the first plan vertex with the point using a tolerance of 0.01 on each
			// axis, and returns false when there are no vertices. isEndVertex applies the same
			// test to the last vertex.
			double prec = 0.01;
			coords = loadCoords( 0 );
			if( coords == null || coords.Length == 0 ) return false;
			if( Math.Abs( coords[0].x - x ) > prec || Math.Abs( coords[0].y - y ) > prec ) return false;
			return true;
		}
		
		public bool isEndVertex( double x, double y )
		{
			double prec = 0.01;
			coords = loadCoords( 0 );
			if( coords == null || coords.Length == 0 ) return false;
			if( Math.Abs( coords[coords.Length-1].x - x ) > prec || Math.Abs( coords[coords.Length-1].y - y ) > prec ) return false;
			return true;
		}
		
		//Rotazione al vertice i = 2,.n
		public double getRotZVertex( int i, int pos )
		{
			// Angles are in degrees from Atan2: r0 is the segment arriving at vertex i and r1 the
			// one leaving it. r0 is computed only when a vertex also follows i, so at the last
			// vertex it stays 0. (0,0),(1,0),(1,1) at i 2 gives r0 0 and r1 90, and pos 3 returns
			// a turn of 90. pos 0 returns r0 unless it is 0, then r1.
			double r0 = 0, r1 = 0;
			if( coords == null ) coords = loadCoords( 0 );
			if( i > 1 && coords.Length >= i + 1  ) {
				r0 = Math.Atan2( coords[i-1].y - coords[i-2].y, coords[i-1].x - coords[i-2].x ) * 180.0 / Math.PI;
			}
			if( i < coords.Length) {
				r1 = Math.Atan2( coords[i].y - coords[i-1].y, coords[i].x - coords[i-1].x ) * 180.0 / Math.PI;
			}
			
			//Posizione
			if( pos == 0 ){
				if( r0 != 0) return r0;
				else if( r1 != 0 ) return r1;
				else return 0;
			} else if( pos == 1 ){
				return r0;
			} else if( pos == 2 ){
				return r1;
			} else if( pos == 3 ){
				//Rotazione passando per il vertice
				return r1 - r0;
			} else {
				return 0;
			}
		}
		
		//Restituisce coordinate di un vertice
		public point3D getFirstVertex( )
		{
			// These getters load plan coordinates only when the cache is null and return the
			// cached point object itself. Changes made to it reach the cache, but not storage,
			// until something saves.
			if( coords == null ) coords = loadCoords( 0 );
			if( coords == null ) return null;
			return coords[0];
		}
		
		//Restituisce coordinate di un vertice
		public point3D getLastVertex( )
		{
			if( coords == null ) coords = loadCoords( 0 );
			if( coords == null ) return null;
			return coords[coords.Length-1];
		}
		
		//Restituisce coordinate di un vertice
		public point3D getVertex( int i )
		{
			if( coords == null ) coords = loadCoords( 0 );
			if( coords == null ) return null;
			// i is 1-based.
			return coords[i-1];
		}
		
		public int getNumVertex( )
		{
			if( coords == null ) coords = loadCoords( 0 );
			if( coords == null ) return 0;
			return coords.Length;
		}
		
		/// <summary>
		/// Hook called by expandVertex with the vertex count before expansion; empty here.
		/// </summary>
		public virtual void onExpandVertex( int numVertexBefore )
		{
		}
		//Aggiunge un vertice tra i vertici del tratto
		public void expandVertex( )
		{
			//Recupera i dati delle coordinate
			List<point3D> lsPts = new List<point3D>();
			coords = loadCoords( 0 );
			// Inserts each segment's midpoint after its start vertex, so n vertices become 2n - 1:
			// (0,0,0),(10,0,2) becomes (0,0,0),(5,0,1),(10,0,2). The original point objects are
			// reused, and the saved list is not put into the cache.
			int numVertexBefore = coords.Length;
			for( int i = 1; i <= coords.Length; i++ ){
				if( i < coords.Length ) {
					point3D p1 = coords[i-1];
					point3D p2 = coords[i];
					point3D p0 = new point3D( (p1.x + p2.x)/2, (p1.y+p2.y)/2, ( p1.z + p2.z )/2);
					lsPts.Add( p1 );
					lsPts.Add( p0 );
				}else{
					lsPts.Add( coords[i-1] );
				}
			}
			saveCoords( 0, lsPts.ToArray() );
			onExpandVertex( numVertexBefore );
		}

		//Calcola la progressiva
		public double getProg( int v, bool b3D )
		{
			// Progressive is the cumulative distance from the first vertex to the 1-based vertex
			// v. v 1 gives 0, and a v past the end gives the whole length.
			double ret = 0;
			if( coords == null ) coords = loadCoords( 0 );
			for( int i = 1; i <= coords.Length; i++ ) {
				if( i > 1) {
					ret += geometry.getDist( coords[i-1],coords[i-2], b3D );
				}
				if( i == v ) break;
			}
			return ret;
		}
		
		//Vertice in una progressiva
		public int getVertexByProg( double prog, bool b3D  )
		{
			// Inverse of getProg: returns the 1-based vertex whose progressive is within
			// geometry.PREC of prog, or 0. It reads the cache without loading it.
			double ret = 0;
			for( int i = 1; i <= coords.Length; i++ ) {
				if( i > 1) {
					ret += geometry.getDist( coords[i-1],coords[i-2], b3D );
				}
				if( Math.Abs( prog - ret ) < geometry.PREC ) {
					return i;
				}
			}
			return 0;
		}
		
		//Punto costruito dalla progressiva
		public point3D getPointByProg( double prog, bool b3D  )
		{
			//Cerca il vertice iniziale
			double dst = 0;
			// Accumulates distance until it first exceeds prog, then places a 2D point dst1 along
			// segment i-1 to i. (0,0),(10,0),(10,10) with prog 15 stops at vertex 3 with dst1 5
			// and returns (10,5). A prog at or past the total length returns the first vertex with
			// z 0.
			for( int i = 1; i <= coords.Length; i++ ) {
				if( i > 1 )
					dst += geometry.getDist( coords[i-1],coords[i-2], b3D );
				
				
				double dst2 = dst - prog;
				if( dst2 > 0 ) {
					//Assume che la prog da punto i-1 e i
					double dst1 = prog - getProg( i - 1, b3D );
					//Nuovo punto tra il {i-1} e {i}
					point3D pt = new point3D( 0, 0 );
					double teta = Math.Atan2( coords[i-1].y - coords[i-2].y, coords[i-1].x - coords[i-2].x );
					pt.x = coords[i-2].x + dst1 * Math.Cos( teta );
					pt.y = coords[i-2].y + dst1 * Math.Sin( teta );
					return pt;
				}
			}
			//Non trovata, risponde il primo punto
			return new point3D( coords[0].x, coords[0].y, 0 );
		}
		
		//Lista degli elementi convergenti
		public static string[] getConvergentElements( csiObject[] elements, point3D pt, double prec, string excludeName )
		{
			// For each element except excludeName, reports I.name when its first plan vertex
			// matches pt in 2D within prec, or else E.name when its last vertex does; when both
			// match, the start wins. Each element's coords cache is refreshed along the way, and
			// every element is cast to csiElement.
			List<string> lsElements = new List<string>();
			if( elements != null ) {
				for( int i = 1; i <= elements.Length; i++ ) {
					csiElement tratto = (csiElement)elements[i-1];
					if( tratto.Nome.Equals( excludeName ) == false ) {
						tratto.coords = tratto.loadCoords( 0 );
						if( tratto.coords[0].Equal2D( pt, prec ) ) {
							lsElements.Add( "I." + tratto.getName() );
						} else if( tratto.coords[tratto.coords.Length - 1].Equal2D( pt, prec ) ) {
							lsElements.Add( "E." + tratto.getName() );
						}
					}
				}
			}
			return lsElements.ToArray();
		}
		
		//Restituisce il tipo degli oggetti
		public virtual int getTypeVertex()
		{
			// Type code used to clear, list and draw the vertex objects.
			return 154;
		}

		#region Generazione dei vertici
		//*****************************
		//Generazione dei vertici
		//*****************************
		//Crea i vertici a partire dalle coordinate
		public virtual void makeVertex()
		{
			//Ricava il punto base
			csiRifInfo rif = getRif();
			// Creates one vertex object per plan vertex, named Nome.i with LinkPos i and linked to
			// this branch. Its X and Y are the vertex plus the reference offset, divided by 100,
			// and it takes the component's default Tipologia for its type.
			coords = loadCoords( 0 );
			for( int i = 1; i <= coords.Length; i ++ ) {
				csiVertice v = new csiVertice( component );
				v.createDataRow();
				v.setDefault();
				v.Tipologia = component.getDefaultTipologia(v.csiType()).Nome;
				v.Link = getLink();
				v.LinkPos = i.ToString();
				v.Nome = Nome + "." + i.ToString();
				v.X = ( rif.x + coords[i-1].x)/100;
				v.Y = ( rif.y + coords[i-1].y)/100;
				component.addNewObject( v );
			}
		}
		
		//Mostra i vertici
		public virtual void showVertex()
		{
			//Inietta un comando di lista sugli estremi
			csiActionCommand ac = new csiActionCommand( component, this );
			ac.cmd = 1;
			ac.ot_type = getTypeVertex();
			ac.title = "Vertici di " + objectGoodName() + "." + Nome;
			component.switchCommand( ac );
		}
		
		//Draw vertex
		public virtual void drawVertex( csiDrawMode mode, bool bOnlyInternal )
		{
			// Draws objects of the vertex type by 1-based position. Fewer than two objects draws
			// nothing, and bOnlyInternal skips the first and the last.
			int N = component.getDataCount( getTypeVertex() );
			if( N <= 1 ) return;
			
			int start = 1, end = N;
			if( bOnlyInternal ) {
				start = 2; end = N - 1;
			}
			
			//Disegna i vertici intermedi
			for( int i = start; i <= end; i++ ) {
				((csiVertice)component.getObject( getTypeVertex(), i ) ).draw( mode );
			}
		}
		#endregion		
		
		//###############################################
		//Implementazione di getBasePoint point (punto base)
		//###############################################
		public override point3D getBasePoint()
		{
			// The base point is the first plan vertex, read through the X, Y and Z getters.
			return new point3D( X, Y, Z );
		}
		
		public virtual void OnChangeBasePoint()
		{
			UpdateDraw = true;
		}
		
		public double[] getBounds()
		{
			// Returns [minX, minY, maxX, maxY] of the plan vertices; an empty vertex array returns
			// the ±1e10 seeds unchanged.
			double[] ret = new double[4] { 10000000000, 10000000000, -10000000000, -10000000000 };
			coords = loadCoords( 0 );
			foreach( point3D pt in coords ) {
				if( pt.x < ret[0] ) ret[0] = pt.x;
				if( pt.x > ret[2] ) ret[2] = pt.x;
				if( pt.y < ret[1] ) ret[1] = pt.y;
				if( pt.y > ret[3] ) ret[3] = pt.y;
			}
			return ret;
		}
		
		//Metodo chiamato quando si modifica il punto base dell'oggetto
		public virtual void OnChangeBasePoint( csiDrawMode mode, point3D fromPt, point3D toPt )
		{
			// This overload ignores the move details and only flags the object for redraw.
			UpdateDraw = true;
		}
				
		#region Gestione delle variabili

		//***************
		// A) Generale
		//***************

		[Description( "Nome" )]
		[Category( "A) Generale" )]
		[Position( 1, 1, 1 )]
		[Json( true )]
		public string Nome {
			get { return getVarS( "Nome" ); }
			set {
				// A value refused by checkPrimaryKey is not stored; showPrimaryKey is called
				// instead and the old name stays.
				if( checkPrimaryKey( "Nome", value ) ) {
					setVar( "Nome", value );
				} else {
					showPrimaryKey( "Nome" );
				}
			} 
		}

		[Description( "Stile" )]
		[Category( "A) Generale" )]
		[TypeConverter( typeof( objStringConverter ) )]
		public string Stile {
			// Until init has filled the shared style list, the getter reports the placeholder.
			// After that, getCheckString receives the list's first entry as its fallback. Setting
			// a value stores the name and redraws.
			get { if( _ListofStili != null ) return getCheckString( "Stile", _ListofStili[0] );
				else return "(non assegnato)"; }
			set { setVar( "Stile", value ); redraw(); }
		}
				
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Origine")]
		[Description( "Origine" )]
		[Category( "A) Generale" )]
		public string Origine {
			get { return getVarS( "Origine" ); }
			set { setVar( "Origine", value ); }
		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Recapito")]
		[Description( "Recapito" )]
		[Category( "A) Generale" )]
		public string Recapito {
			get { return getVarS( "Recapito" ); }
			set { setVar( "Recapito", value ); }
		}

		[SdMAttribute( uSdM.m, uSdM.ft )]
		[Editor( typeof( edsCalcObjectEditor ), typeof( UITypeEditor ) )]
		[FilterColor( true )]
		[DisplayName( "Lunghezza" )]
		[Description( "Lunghezza" )]
		[Category( "A) Generale" )]
		[TypeConverter( typeof( edsLibraryDoubleConverter ) )]
		public double Lunghezza {
			get { return getVarD( "Lunghezza" ); }
			set { setVar( "Lunghezza", value ); }
		}

		[SdMAttribute( uSdM.mm, uSdM.inch )]
		[DisplayName("Diametro")]
		[Description( "Diametro" )]
		[Category( "A) Generale" )]
		[TypeConverter( typeof( edsLibraryDoubleConverter ) )]
		public double Diametro {
			get { return getVarD( "Diametro" ); }
			set { setVar( "Diametro", value ); }
		}

		[SdMAttribute( uSdM.cm, uSdM.inch )]
		[Decimal( 2 )]
		[TypeConverter( typeof( edsLibraryDoubleConverter ) )]
		[Description( "Coordinata relativa X del punto base" )]
		[Category( "B) Posizione" )]
		[Position( 0, -1, 0 )]
		[Extended( true )]
		public double X {
			// Reading X loads the cache if needed and returns the first vertex's x, or 0 without
			// vertices. Setting X shifts every vertex by the difference from the first, so
			// vertices at x 2 and 5 set to X 10 move to 10 and 13. It then saves plan coordinates
			// and calls OnChangeBasePoint. Y and Z work the same way on their axes.
			get { if( coords == null ) coords = loadCoords( 0 );
				if( coords == null ) return 0;
				if( coords.Length == 0 ) return 0;
				return coords[0].x;
			}
			set { if( coords == null ) coords = loadCoords( 0 );
				if( coords == null ) return;
				if( coords.Length == 0 ) return;
				double dst = value - coords[0].x;
				foreach( point3D pt in coords ) {
					pt.x += dst;
				}
				saveCoords( 0, coords );
				OnChangeBasePoint();
			}
		}

		[SdMAttribute( uSdM.cm, uSdM.inch )]
		[Decimal( 2 )]
		[TypeConverter( typeof( edsLibraryDoubleConverter ) )]
		[Description( "Coordinata relativa Y del punto base" )]
		[Category( "B) Posizione" )]
		[Position( 0, -1, 0 )]
		[Extended( true )]
		public double Y {
			get { if( coords == null ) coords = loadCoords( 0 );
				if( coords == null ) return 0;
				if( coords.Length == 0 ) return 0;
				return coords[0].y;
			}
			set { if( coords == null ) coords = loadCoords( 0 );
				if( coords == null ) return;
				if( coords.Length == 0 ) return;
				double dst = value - coords[0].y;
				foreach( point3D pt in coords ) {
					pt.y += dst;
				}
				saveCoords( 0, coords );
				OnChangeBasePoint();
			}
		}

		[Description( "Coordinata relativa Z del punto base" )]
		[Category( "B) Posizione" )]
		[Position( 0, -1, 0 )]
		[Extended( true )]
		public double Z {
			get { if( coords == null ) coords = loadCoords( 0 );
				if( coords == null ) return 0;
				if( coords.Length == 0 ) return 0;
				return coords[0].z;
			}
			set { if( coords == null ) coords = loadCoords( 0 );
				if( coords == null ) return;
				if( coords.Length == 0 ) return;
				double dst = value - coords[0].z;
				foreach( point3D pt in coords ) {
					pt.z += dst;
				}
				saveCoords( 0, coords );
				OnChangeBasePoint();
			}
		}

		[SdMAttribute( uSdM.cm, uSdM.inch )]
		[Description( "Coordinate assolute del punto base" )]
		[Category( "B) Posizione" )]
		[Position( 0, -1, 0 )]
		[Extended( true )]
		[Browsable( false )]
		public string PuntoBase {
			get {
				// Adds the object's reference offset, the offset found at that absolute position
				// and the first vertex, and formats each axis with two decimals.
				csiRifInfo rif = getRif();
				csiRifInfo info = getRif( rif.x + X, rif.y + Y );
				double xPre = info.x + X;
				double yPre = info.y + Y;
				double zPre = info.z + Z;
				return "(" + xPre.ToString( "0.00" ) + "," + yPre.ToString( "0.00" ) + "," + zPre.ToString( "0.00" ) + ")";
			}
		}

		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[Description( "Coordinate" )]
		[Category( "C) Geometria" )]
		[Position( 0, 1, 0 )]
		[Extended( true )]
		[Json(true)]
		public point3D[] Coordinate {
			// Coordinate works on the plan string and CoordinateLatLng on the GIS string, both
			// through loadCoords and saveCoords.
			get { return loadCoords( 0 ); }
			set { saveCoords( 0, value ); }
		}

		[Editor( typeof( edsCoordsEditor ), typeof( UITypeEditor ) )]
		[Description( "CoordinateLatLng" )]
		[Category( "C) Geometria" )]
		[Position( 0, 1, 0 )]
		[Extended( true )]
		public point3D[] CoordinateLatLng {
			get { return loadCoords( 10 ); }
			set { saveCoords( 10, value ); }
		}

		[DisplayName( "Portata" )]
		[Description( "Portata" )]
		[Category( "B) Risultati" )]
		[TypeConverter( typeof( edsLibraryDoubleConverter ) )]
		public double Q {
			// Result fields have getters only; they just read values already in the data row.
			get { return getVarD( "Q" ); }
		}
		
		[DisplayName( "Perdita di carico" )]
		[Description( "Perdita di carico" )]
		[Category( "B) Risultati" )]
		[TypeConverter( typeof( edsLibraryDoubleConverter ) )]
		public double DH {
			get { return getVarD( "DH" ); }
		}
		
		[DisplayName( "Qualità" )]
		[Description( "Qualità" )]
		[Category( "B) Risultati" )]
		public double Qh2o {
			get { return getVarD( "Qh2o" ); }
		}
		
		[DisplayName( "Stato" )]
		[Description( "Stato" )]
		[Category( "B) Risultati" )]
		public string Stato {
			get { return getVarS( "Stato" ); }
		}
		
		[Description( "Tipo" )]
		[Category( "A) Generale" )]
		[TypeConverter( typeof( objStringConverter ) )]
		[Refresh( true, false, false )]
		public string Tipo {
			// getCheckString receives condotta, the first entry of the type list, as the fallback
			// for Tipo.
			get { return getCheckString( "Tipo", _ListofTipo[0] ); }
			set { setVar( "Tipo", value ); }
		}
		
		[DisplayName( "Scabrezza" )]
		[Description( "Scabrezza della tubazione\nDipende dalla formula adottata nelle opzioni" )]
		[Category( "A) Generale" )]
		public double Ks {
			get { return getVarD( "Ks" ); }
			set { setVar( "Ks", value ); }
		}
		
		[DisplayName( "Coeff. di perdita" )]
		[Description( "Coeff. di perdita" )]
		[Category( "A) Generale" )]
		public double Kc {
			get { return getVarD( "Kc" ); }
			set { setVar( "Kc", value ); }
		}

		[DisplayName( "Stato iniziale" )]
		[Description( "Stato iniziale della condotta" )]
		[Category( "A) Generale" )]
		public string StatoIni {
			get { return getVarS( "StatoIni" ); }
			set { setVar( "StatoIni", value ); }
		}
		[DisplayName( "Coeff.Bulk" )]
		[Description( "Coeff.Bulk" )]
		[Category( "A) Generale" )]
		public double Kb {
			get { return getVarD( "Kb" ); }
			set { setVar( "Kb", value ); }
		}
		
		[DisplayName( "Coeff.Wall" )]
		[Description( "Coeff.Wall" )]
		[Category( "A) Generale" )]
		public double Kw {
			get { return getVarD( "Kw" ); }
			set { setVar( "Kw", value ); }
		}
		
		[DisplayName( "Velocità" )]
		[Description( "Velocità" )]
		[Category( "B) Risultati" )]
		[TypeConverter( typeof( edsLibraryDoubleConverter ) )]
		public double V {
			get { return getVarD( "V" ); }
		}
		[DisplayName( "Fattore di attrito" )]
		[Description( "Fattore di attrito" )]
		[Category( "B) Risultati" )]
		public double Ka {
			get { return getVarD( "Ka" ); }
		}
		[DisplayName( "Rapporto di reazione" )]
		[Description( "Rapporto di reazione" )]
		[Category( "B) Risultati" )]
		public double Kr {
			get { return getVarD( "Kr" ); }
		}

		#endregion		

	}
}
