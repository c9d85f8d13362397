/*
 * Holds four objects that store their values through the base object's getVar/setVar storage and
 * show them in a property grid, where nested StringConverter classes turn fixed string lists into
 * drop-down choices. Two of them are converters: one moves WGS84 coordinates between
 * latitude/longitude and UTM through GIS routines, and the other turns an angle typed as text into
 * radians, gon, decimal degrees and degrees-minutes-seconds. In both converters, ExecuteAction
 * with action 99 routes to recalc, which does the work. The quadrilateral object keeps vertex data
 * and, on its "Disegna" command, creates or moves survey points in an associated CAD view and
 * redraws them. The revenue record stores dated invoice or payment amounts, and a static query
 * turns them into day-offset/amount pairs, optionally cumulative.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;	
using csiConverter;

namespace selbeZa
{
	#region csiCalcConversioniGeo 
	/// <summary>
	/// csiCalcConversioniGeo
	/// </summary>	
	public class csiCalcConversioniGeo : csiObject
	{
		
		#region Dichiarazioni
	
		//definizioni e costanti
    	private const string catGenerale = "A) Generale";
    	/// <summary>
    	/// Category labels group the properties in the grid, and their letter prefixes set the
    	/// order the groups appear in.
    	/// </summary>
    	private const string catLatLon = "B) Latitudine e longitudine";
    	private const string catUTM = "C) UTM N,E";
    	
    	private GIS.ConversioneWGS84 conv;
    	private GIS.geoPoint3D geoP; //per lat lon
    	
		#endregion

		#region Proprieta'
   
		/// <summary>
		/// Tipo trasformazione
		/// </summary>
		[DisplayName("Trasformazione")]
		[Description("Tipo di conversione")]
		[Category(catGenerale)]		
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true,false,false)]
		public string Trasformazione
		{
			get
			{
			  // Reads the stored transformation name, passing the first list entry
			  // ("WGS84.LatLon->UTM") to getCheckString as its default.
			  return(getCheckString("Trasformazione",_ListofTipoTrasformazione[0]));
			}
			set
			{
				// The value is stored before onChangeTrasformazione runs, because that method
				// switches on the Trasformazione getter and must see the new value.
				setVar("Trasformazione",value);
				onChangeTrasformazione();
			}
		}
		
		[DisplayName("Latitudine")]
		[Description("WGS84 Latitudine")]
		[Category(catLatLon)]
		public double WGS84_Lat 
		{
			get { return getVarD("WGS84_Lat"); }
			set { setVar("WGS84_Lat",value); }
		}
		
		[DisplayName("Longitudine")]
		[Description("WGS84 Longitudine")]
		[Category(catLatLon)]
		public double WGS84_Lon 
		{
			get { return getVarD("WGS84_Lon"); }
			set { setVar("WGS84_Lon",value); }
		}
		
		[DisplayName("Zona")]
		[Description("WGS84 Zona")]
		[Category(catUTM)]
		public string WGS84_Zone 
		{
			get { return getVarS("WGS84_Zone"); }
			set { setVar("WGS84_Zone",value); }
		}
		
		[DisplayName("E")]
		[Description("WGS84 E")]
		[Category(catUTM)]
		public double WGS84_E 
		{
			get { return getVarD("WGS84_E"); }

			set 
			{
				// checkRange decides whether the value is accepted. When it is not, showRange is
				// called and the previously stored easting is kept.
				if(checkRange("WGS84_E",value))
				{
					setVar("WGS84_E",value); 
				} 
				else 
				{
					showRange("WGS84_E"); 
				}
			}
		}
		
		[DisplayName("N")]
		[Description("WGS84 N")]
		[Category(catUTM)]
			
		public double WGS84_N 
		{
			get { return getVarD("WGS84_N"); }

			set 
			{
				// Works like the WGS84_E setter: a rejected northing leaves the stored value as it
				// was and calls showRange.
				if(checkRange("WGS84_N",value))
				{
					setVar("WGS84_N",value); 
				} 
				else 
				{
					showRange("WGS84_N"); 
				}
			}
		}

	  #endregion
 		
		#region Costruttori e metodi inizializzazione
	    
	    /// <summary>
	    /// Unlike the other two constructors, this one does not call init.
	    /// </summary>
	    public csiCalcConversioniGeo(csiComponent component)
		: base(component, 0)
		{
		}
	        
		public csiCalcConversioniGeo(csiComponent component, int index)
		: base(component, index)
		{
			init();
		}
			
	    public csiCalcConversioniGeo(csiComponent component, int index, bool bInit)
		    : base(component, index)
	    {				    
			    init();
	    }
			    
	    public override void setDefault()
		{
			base.setDefault();

		}
			  
		public override void init()
		{		
		}
	    #endregion
    
	    #region Funzioni Principali	  			
		public override string objectName()
		{
		    return "CalcConversioniGeo";
		}	
		public override int csiType()
		{
		    return 3319;
		}		
		public override int getIcon(int mode)
		{			
		    return 457;
		}		
		public override bool isSingle()
		{
		    return true;
		}					
		
		public override bool isCalcObj()
		{
		    return true;
		}
		
	    /// <summary>
	    /// getCommandKey is called with the action, but its result is not used here. Action 99 is
	    /// handled locally by passing param3 as the recalc name; any other action goes to the base
	    /// class.
	    /// </summary>
	    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
	    {
	        component.getCommandKey(getCommands(), action);
	        if (action == 99)
	        {
	            recalc(param3);
	            return true;
	        }
	        return base.ExecuteAction(sender, action, param1, param2, param3);
	    }
	    #endregion
	    
	    #region onChange 	    
	    private void onChangeTrasformazione()
	    {
	      // Loads sample input values for the chosen direction. The UTM values go through the
	      // range-checked setters, so a sample the range rejects is not stored.
	      switch (Trasformazione)
	      {
        case "WGS84.LatLon->UTM":
        WGS84_Lat = 40.86; 
    		WGS84_Lon = 19.33; 
          break;
        case "WGS84.UTM->LatLon":
        WGS84_N = 100000;
        WGS84_E = 900000; 
          break;
	      }
	    }
	    
	    #endregion
	    	    
	    #region Calcolo: recalc()		
		public override bool recalc(string name)
		{		  
		  // Conversion runs only for the name "@calc". Any other name returns true and changes
		  // nothing.
		  if (name.Equals("@calc"))
		  {
		    #region calcoli di conversione
		    // The string comparisons must match the entries of _ListofTipoTrasformazione exactly.
		    // A transformation name outside that list falls through both branches, and no output
		    // changes.
		    if (Trasformazione.Equals("WGS84.LatLon->UTM"))
		    {
		      double N,E;
		      string Zone;
		      // GIS.LLtoUTM returns the northing, easting and zone for the stored
		      // latitude/longitude. The results are written back through the property setters, so
		      // N and E still pass checkRange.
		      GIS.LLtoUTM(WGS84_Lat, WGS84_Lon, out N,out E,out Zone);
		      WGS84_N = N;
		      WGS84_E = E;
		      WGS84_Zone = Zone;
		    } 
		    else if (Trasformazione.Equals("WGS84.UTM->LatLon"))
		    {
		      double Lat,Lon;
		      // The reverse direction needs the zone string as well as N and E, so WGS84_Zone must
		      // already be filled in (for example, from an earlier LatLon->UTM run) for the result
		      // to be meaningful.
		      GIS.UTMtoLL(WGS84_N, WGS84_E, WGS84_Zone, out Lat, out Lon);
		      WGS84_Lat = Lat;
		      WGS84_Lon = Lon;
		    }
		    #endregion
		    
		  }
			return(true);
		}
		
		#endregion				

		#region objStringConverter
		/// <summary>
		/// Because GetStandardValuesExclusive returns true, the grid offers only the listed
		/// strings. Free text is not allowed for properties that use this converter.
		/// </summary>
		public class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return(true);
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return(true);
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only the Trasformazione property gets a list. For any other property name the
				// method returns null.
				switch (context.PropertyDescriptor.Name)
				{					
					case "Trasformazione":
						return(new TypeConverter.StandardValuesCollection(_ListofTipoTrasformazione));
				}
				return(null);
			}
		}
		#endregion
				
		#region liste
  	
		/// <summary>
		/// The order matters: the Trasformazione getter uses entry 0 as its default, and recalc and
		/// onChangeTrasformazione compare against these exact strings.
		/// </summary>
		private static string[] _ListofTipoTrasformazione=
		{
			"WGS84.LatLon->UTM", 
			"WGS84.UTM->LatLon", 
		};
		
		#endregion		
			
	} //end of class

	#endregion

	#region csiCalcConversioniAngoli 
	/// <summary>
	/// csiCalcConversioniAngoli
	/// </summary>	
	public class csiCalcConversioniAngoli : csiObject
	{
		
		#region definizioni e costanti
  	/// <summary>
  	/// Group labels for the angle converter: what the user types goes under Input, and the four
  	/// computed representations go under Risultati.
  	/// </summary>
  	private const string catInput = "A) Input";
  	private const string catRisultati = "B) Risultati";
  			
		#endregion

		#region Dichiarazioni
  	
		[DisplayName("Tipo")]
		[Description("Tipo di conversione")]
		[Category(catInput)]		
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true,false,false)]
		public string Tipo
		{
			get
			{
			  // The first list entry, "Radianti", is the default unit passed to getCheckString.
			  return(getCheckString("Tipo",_ListofTipoInput[0]));
			}
			set
			{
				setVar("Tipo",value);
				// onChangeTipo runs after the store, so a new unit immediately resets Valore to a
				// starting value in a matching format.
				onChangeTipo();
			}
		}
		  
		/// <summary>
		/// Valore is kept as a string so that it can hold either a plain number or a
		/// degrees-minutes-seconds text such as 10°30'0". recalc decides how to read it.
		/// </summary>
		[Description("Valore")]
		[Category(catInput)]
		public string Valore
		{
			get
			{
			  return(getVarS("Valore"));
			}
			set
			{
				setVar("Valore",value);
			}
		}
		
		[Description("Radianti")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Radianti
		{
			get
			{
			  return(getVarD("Radianti"));
			}
			set
			{
				setVar("Radianti",value);
			}
		}
	
		[Description("Centesimali")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Centesimali
		{
			get
			{
			  return(getVarD("Centesimali"));
			}
			set
			{
				setVar("Centesimali",value);
			}
		}
		
		[Description("Sessadecimali")]
		[Category(catRisultati)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Sessadecimali
		{
			get
			{
			  return(getVarD("Sessadecimali"));
			}
			set
			{
				setVar("Sessadecimali",value);
			}
		}
		
		/// <summary>
		/// The only result held as text. Depending on the branch in recalc, it is either built from
		/// decimal degrees or copied from Valore.
		/// </summary>
		[Description("Sessagesimali")]
		[Category(catRisultati)]
		public string Sessagesimali
		{
			get
			{
			  return(getVarS("Sessagesimali"));
			}
			set
			{
				setVar("Sessagesimali",value);
			}
		}

		#endregion
			    
	    #region Costruttori e Metodi Inizializzazione
	    /// <summary>
	    /// None of these three constructors calls init, whatever the index or bInit values are.
	    /// </summary>
	    public csiCalcConversioniAngoli(csiComponent component)
		    : base(component, 0)
	    {
	    }
	        
    	public csiCalcConversioniAngoli(csiComponent component, int index)
		: base(component, index)
		{
		}
			
	    public csiCalcConversioniAngoli(csiComponent component, int index, bool bInit)
		    : base(component, index)
	    {				    
	    }
	    
	    public override void setDefault()
		{
			base.setDefault();
		}

   #endregion
    
	    #region Funzioni Principali	  		
		public override string objectName()
		{
		    return "CalcConversioniAngoli";
		}			
		public override int csiType()
		{
		    return 3318;
		}			
		public override int getIcon(int mode)
		{			
		    return 1306;		
		}		
		public override bool isSingle()
		{
		    return (true);
		}		
		
	    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
	    {
	        component.getCommandKey(getCommands(), action);
	        // Action 99 hands param3 to recalc. This class's recalc ignores the name and always
	        // recomputes from Valore and Tipo.
	        if (action == 99)
	        {
	            recalc(param3);
	            return true;
	        }
	        return base.ExecuteAction(sender, action, param1, param2, param3);;
	    }
	    #endregion

	    #region onChange 	    
	    private void onChangeTipo()
	    {
	      switch (Tipo)
	      {
        // All three numeric units share the start value "0", which double.TryParse accepts, so
        // recalc takes its numeric branch.
        case "Radianti":
    		case "Centesimali":
    		case "Sessadecimali":
        Valore = "0"; 
          break;
    		
		    case "Sessagesimali":
        // The DMS starting value fails double.TryParse, so recalc handles it in the Sessagesimali
        // parsing branch.
        Valore = "0°0'0\""; 
          break;	      
	      }
	    }
	    
	    #endregion
	    
	    #region Calcolo: recalc()
			/// <summary>
			/// Takes decimal degrees and builds a degrees°minutes'seconds" string. Degrees and
			/// minutes are truncated, and seconds keep the fraction. Example: 12.5 gives gr=12,
			/// then (0.5*60)=30 gives min=30 and sec=0, which produces 12, 30 and 0 joined by °, '
			/// and ".
			/// </summary>
			public string Sessagesimali2Sessadecimali(double angle)
			{
			  // Math.Truncate rounds toward zero, so a negative angle gives a negative degree part
			  // and a negative minute part. For example, -12.5 gives -12 and -30.
			  double gr = Math.Truncate(angle);
			  double min = Math.Truncate((angle - gr) * 60);
			  // Seconds are what remains after the whole minutes are removed, scaled by 60 and
			  // left untruncated. For example, 0.51 degrees gives 30.6 minutes, so min=30 and
			  // sec≈36.
			  double sec = (((angle - gr) * 60) - min) * 60;			  
			  return(ExtConvert.ToString(gr) + "°" + ExtConvert.ToString(min) + "'" +  ExtConvert.ToString(sec) + "\"");
			}
			
			/// <summary>
			/// Metodo di calcolo
			/// </summary>
			/// <param name="name"></param>
			/// <returns></returns>
			public override bool recalc(string name)
			{		
				
				#region verifica se Valore è numerico
				double nValue=0;
				// The first branch runs whenever Valore parses as a number. The following else-if
				// chain belongs to this test, so a numeric Valore while Tipo is "Sessagesimali"
				// skips every branch and leaves the results unchanged.
				if (double.TryParse(Valore, out nValue))
				{
				    if (Tipo.Equals("Radianti"))
						{
						  // Radians to the other units. Example: π gives 180 decimal degrees, then
						  // 180*10/9 gives 200 gon, and the DMS text is built from 180.
						  Radianti = nValue;
						  Sessadecimali = (nValue / Math.PI * 180);
						  Centesimali = Sessadecimali * 10 / 9;
						  Sessagesimali = Sessagesimali2Sessadecimali(Sessadecimali);
						}
						else if (Tipo.Equals("Centesimali"))
						{						
						  Centesimali = nValue;
						  // Gon to degrees uses the 200 to 180 ratio. Example: 100 gon gives 90
						  // degrees, then 90*π/180 gives π/2 radians.
						  Sessadecimali = nValue * 180 / 200;
						  Radianti = Sessadecimali * Math.PI / 180;
						  Sessagesimali = Sessagesimali2Sessadecimali(Sessadecimali);
						}						
						else if (Tipo.Equals("Sessadecimali"))
						{
						  Radianti = nValue * Math.PI / 180;
						  Sessadecimali = nValue;
						  // Gon are always derived from decimal degrees with the factor 10/9, the
						  // inverse of the 180/200 ratio used in the Centesimali branch.
						  Centesimali = Sessadecimali * 10 / 9;
						  Sessagesimali = Sessagesimali2Sessadecimali(Sessadecimali);
						}
				}	
				#endregion	
				
				#region calcolo
				else if (Tipo.Equals("Sessagesimali"))
				{
				  // DMS parsing needs the °, ' and " markers, found by their first occurrence.
				  // Conversion happens only when the markers appear in that order. Otherwise the
				  // results stay unchanged.
				  int pos1 = Valore.IndexOf('°');
				  int pos2 = Valore.IndexOf('\'');
				  int pos3 = Valore.IndexOf('"');
				  if ( pos3>pos2 && pos2>pos1)
				  {
				    // The text before ° is the degrees, the text between ° and ' is the minutes,
				    // and the text between ' and " is the seconds. Example: 10°30'0" gives "10",
				    // "30" and "0".
				    string g = Valore.Substring(0, pos1);
				    string m = Valore.Substring(pos1+1, pos2-pos1-1);
				    string s = Valore.Substring(pos2+1, pos3-pos2-1);
				    double gradi = System.Convert.ToDouble(g);
					double minuti = System.Convert.ToDouble(m);
					double secondi = System.Convert.ToDouble(s);
					// Seconds are folded into minutes and minutes into degrees. Example: 10°30'0"
					// gives ((0/60)+30)/60+10 = 10.5 degrees.
					Sessadecimali = (((secondi / 60) + minuti) / 60) + gradi;
					Radianti = (Sessadecimali * Math.PI / 180);
					Centesimali = Sessadecimali * 10 /9;
					Sessagesimali = Valore;
				  }
				}
				#endregion
				
				#region caso null
				else
				{
			        // Reached when Valore is not a number and Tipo is not "Sessagesimali". All
			        // results are cleared.
			        Radianti = 0;
			        Sessadecimali=0;
			        Centesimali=0;
			        Sessagesimali="";
				}
				#endregion
				
				// Reports success in every branch, including when nothing was converted.
				return(true);
			}
		
		#endregion				
		
		#region objStringConverter
		public class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return(true);
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return(true);
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				switch (context.PropertyDescriptor.Name)
				{
					case "Tipo":
						return(new TypeConverter.StandardValuesCollection(_ListofTipoInput));
				}
				return(null);
			}
		}
		#endregion
		
		#region liste
  	
		private static string[] _ListofTipoInput=
		{
			"Radianti", 
			"Centesimali", 
			"Sessadecimali", 
			"Sessagesimali"
		};
		
		#endregion
			
	} //end of class

	#endregion 	
	
	#region csiCalcQuadrilatero
	/// <summary>
	/// Calcolo di un quadrilatero 
	/// </summary>
	public class csiCalcQuadrilatero : csiCalcObject
	{
		
		#region Definizioni e Costanti
  	/// <summary>
  	/// Group labels for the quadrilateral. catLati and the vertex groups come before catCalcolo in
  	/// the grid order.
  	/// </summary>
  	private const string catLati = "B) Lati";
		private const string catVerticeA = "C) Vertice A";
		private const string catVerticeB = "D) Vertice B";
		private const string catVerticeC = "E) Vertice C";
		private const string catVerticeD = "F) Vertice D";
  	private const string catCalcolo = "F) Calcolo";
  	
		#endregion

		#region Errori
		private const string errDomain = "Impossibile effettuare il calcolo";
		private const string errData = "Dati non validi";
		private const string errInput = "Input non valido";
		#endregion 
		
	  #region Dichiarazioni

		/// <summary>
		/// The choice list comes from objStringConverter, which offers the entries of _ListofInput.
		/// </summary>
		[DisplayName("Tipo inserimento")]
		[Description("Parametri di input:\nAB,BC,b: due lati + angolo compreso\nAB,a,c: un lato + 2 angoli non adiacenti")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Input
		{
			get
			{
				return (getVarS("Input"));
			}
			set
			{
			  setVar("Input",value);
			}
		}
		
		[DisplayName("Nome")]
		[Description("Nome del vertice A")]
		[Category(catVerticeA)]
		public string NomeA
		{
			get
			{
			    return (getVarS("NomeA"));
			}
			set
			{
			  setVar("NomeA",value);
			}
		}

		/// <summary>
		/// Vertex coordinates and angles have getters only, so they cannot be changed through the
		/// grid. Their values are read from storage by key.
		/// </summary>
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Est/X")]
		[Description("Coordinata Est/X del vertice A")]
		[Category(catVerticeA)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double EstA
		{
			get
			{
			    return (getVarD("EstA"));
			}
		}
	
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Nord/Y")]
		[Description("Coordinata Nord/Y del vertice A")]
		[Category(catVerticeA)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double NordA
		{
			get
			{
			    return (getVarD("NordA"));
			}
		}
		
		/// <summary>
		/// Vertex angles are tagged with the grado_c unit, and their values have four decimals.
		/// </summary>
		[SdM(uSdM.grado_c, uSdM.grado_c)]
		[DisplayName("Angolo")]
		[Description("Lettura dell'angolo in A")]
		[Category(catVerticeA)]
		[Decimal(4)]//centesimi di grado
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double AngoloA
		{
			get
			{
			    return (getVarD("AngoloA"));
			}
		}
		
		[DisplayName("Nome")]
		[Description("Nome del vertice B")]
		[Category(catVerticeB)]
		public string NomeB
		{
			get
			{
			    return (getVarS("NomeB"));
			}
		}
		
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Est/X")]
		[Description("Coordinata Est/X del vertice B")]
		[Category(catVerticeB)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double EstB
		{
			get
			{
			    return (getVarD("EstB"));
			}
		}
	
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Nord/Y")]
		[Description("Coordinata Nord/Y del vertice B")]
		[Category(catVerticeB)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double NordB
		{
			get
			{
			    return (getVarD("NordB"));
			}
		}
			
		[SdM(uSdM.grado_c, uSdM.grado_c)]
		[DisplayName("Angolo")]
		[Description("Lettura dell'angolo in B")]
		[Category(catVerticeB)]
		[Decimal(4)]//centesimi di grado
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double AngoloB
		{
			get
			{
			    return (getVarD("AngoloB"));
			}
			set
			{
			  setVar("AngoloB",value);
			}
		}
		
		[DisplayName("Nome")]
		[Description("Nome del vertice C")]
		[Category(catVerticeC)]
		public string NomeC
		{
			get
			{
			    return (getVarS("NomeC"));
			}
			set
			{
			  setVar("NomeC",value);
			}
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Est/X")]
		[Description("Coordinata Est/X del vertice C")]
		[Category(catVerticeC)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double EstC
		{
			get
			{
			    return (getVarD("EstC"));
			}
		}
	
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Nord/Y")]
		[Description("Coordinata Nord/Y del vertice C")]
		[Category(catVerticeC)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double NordC
		{
			get
			{
			    return (getVarD("NordC"));
			}
		}
		
		[DisplayName("Nome")]
		[Description("Nome del vertice D")]
		[Category(catVerticeD)]
		public string NomeD
		{
			get
			{
			    return (getVarS("NomeD"));
			}
			set
			{
			  setVar("NomeD",value);
			}
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Est/X")]
		[Description("Coordinata Est/X del vertice D")]
		[Category(catVerticeD)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double EstD
		{
			get
			{
			    return (getVarD("EstD"));
			}
		}
	
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Nord/Y")]
		[Description("Coordinata Nord/Y del vertice D")]
		[Category(catVerticeD)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double NordD
		{
			get
			{
			    return (getVarD("NordD"));
			}
		}
		
		[SdM(uSdM.grado_c, uSdM.grado_c)]
		[DisplayName("Angolo")]
		[Description("Lettura dell'angolo in C")]
		[Category(catVerticeC)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double AngoloC
		{
			get
			{
			    return (getVarD("AngoloC"));
			}
			set
			{
			    setVar("AngoloC",value);
			}
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("AB")]
		[Description("Misura del lato AB")]
		[Category(catLati)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double AB
		{
			get
			{
			    return (getVarD("AB"));
			}
			set
			{
			    setVar("AB",value);
			}
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("BC")]
		[Description("Misura del lato BC")]
		[Category(catLati)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double BC
		{
			get
			{
			    return (getVarD("BC"));
			}
			set
			{
			    setVar("BC",value);
			}
		}
		
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("CD")]
		[Description("Misura del lato CD")]
		[Category(catLati)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double CD
		{
			get
			{
			    return (getVarD("CD"));
			}
			set
			{
			    setVar("CD",value);
			}
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("DA")]
		[Description("Misura del lato DA")]
		[Category(catLati)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DA
		{
			get
			{
			    return (getVarD("DA"));
			}
			set
			{
			    setVar("DA",value);
			}
		}
		
		/// <summary>
		/// Area and perimeter are read-only values read from storage.
		/// </summary>
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Area")]
		[Description("Area")]
		[Category(catGenerale)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Area
		{
			get
			{
			    return (getVarD("Area"));
			}
		}
		
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Perimetro")]
		[Description("Perimetro")]
		[Category(catGenerale)]
		[Decimal(4)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Perimetro
		{
			get
			{
			    return (getVarD("Perimetro"));
			}
		}

  	#endregion
 			    	    
	    #region Costruttori e metodi inizializzazione
	    public csiCalcQuadrilatero(csiComponent component)
		: base(component, 0)
	    {
	    }

	    /// <summary>
	    /// This constructor always runs init, while the one taking bInit runs it only when bInit is
	    /// true, and the single-argument one never does.
	    /// </summary>
	    public csiCalcQuadrilatero(csiComponent component, int index)
		: base(component, index)
		{
			init();
		}
			
	    public csiCalcQuadrilatero(csiComponent component, int index, bool bInit)
		: base(component, index)
	    {				    
			if (bInit)
		    {
		      init();
		    }
	    }
			    
	    public override void setDefault()
	    {
		  base.setDefault();	    
	    }
	    	    			  
		public override void init()
		{	
		  base.init();
		  // The default input mode is set only when no CAD view is associated with this object
		  // type and Input is still empty or "0".
		  if(component.getAssociateCADView(csiType())==null)
      {
        if (Input.Equals("") || Input.Equals("0"))
        {
          // Written through setVar directly, using the first entry of _ListofInput as the default
          // mode.
          setVar("Input",_ListofInput[0]);  
        }
      }		
		}
		#endregion
		
	    #region Funzioni Principali	 	  					
		public override string objectName()
		{
			return ("CalcQuadrilatero");
		}
		
		public override int csiType()
		{
			return (3317);
		}
		
		public override int getIcon(int mode)
		{			
			return (1155);//quadrilatero				
		}
			
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Starts from the base class commands, or an empty dictionary if there are none, and
			// adds to them.
			Dictionary<string, csiActionCommand> retV = base.getCommands();
			if (object.Equals(retV, null))
			{
				retV = new Dictionary<string, csiActionCommand>();
			}
			// The "Disegna" command exists only while a CAD view is associated with this type, so
			// both the command list and its numbering depend on that view.
			if (!object.Equals(component.getAssociateCADView(csiType()), null))
			{
			    csiActionCommand ac = new csiActionCommand(component, this);
				ac.bSend2obj =true;
				// The new command is numbered one past the current count. Example: with two base
				// commands, "Disegna" gets cmd 3.
				ac.cmd = retV.Count + 1;
				ac.icon = 1058;
				ac.ot_type = csiType();
				ac.title = "Disegna";
				ac.bDataEditView = true;
				ac.bDataListView = true;
				// The title is used as the dictionary key, and Dictionary.Add throws if the base
				// list already contains a "Disegna" entry.
				retV.Add(ac.title, ac);
			}
			return(retV);
		}
			
	    /// <summary>
	    /// Esegue i comandi; "Disegna" installa i punti di rilievo A,B,C se non esistono,
	    /// altrimenti li aggiorna con le nuove coordinate, poi li ridisegna.
	    /// </summary>
	    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
	    {
	        // The base class gets the first chance at every action, and a true result from it ends
	        // handling here.
	        if (base.ExecuteAction(sender, action, param1, param2, param3)==true)
	        {
	            return (true);
	        }
	        // Converts the numeric action into a command title by looking it up in the current
	        // command list.
	        string key = component.getCommandKey(getCommands(),action);
	        if (key.Equals("Aggiorna"))
	        {	            
	        }
			else if (key.Equals("Disegna"))
			{
		        IEdsCADView CAD2D=component.getAssociateCADView(csiType());
		        // Without a CAD view nothing is drawn, but the "Disegna" branch still returns
		        // true.
		        if (!object.Equals(CAD2D, null))
		        {
		            // Searches objects of type 523 for one whose Nome equals NomeA. If none is
		            // found, a new point is created at (EstA, NordA, 0) and named. If one is
		            // found, only its X and Y are moved.
		            csiPuntoTopografico A = (csiPuntoTopografico)component.getObject(523,"Nome",this.NomeA);
		            if (object.Equals(A, null))
		            {
		                A = csiPuntoTopografico.add(component, "", new point3D(this.EstA, this.NordA, 0));
		                A.Nome = this.NomeA;
		            }
		            else
		            {
		                A.X = EstA;
		                A.Y = NordA;
		            }
		            // Vertex B follows the same find-or-create steps, keyed on NomeB.
		            csiPuntoTopografico B = (csiPuntoTopografico)component.getObject(523,"Nome",this.NomeB);
		            if (object.Equals(B, null))
		            {
		                B = csiPuntoTopografico.add(component, "", new point3D(this.EstB, this.NordB, 0));
		                B.Nome = this.NomeB;
		            }
		            else
		            {
		                B.X = EstB;
		                B.Y = NordB;
		            }
		            // Vertex C follows the same steps, keyed on NomeC. Vertex D is not placed by
		            // this command.
		            csiPuntoTopografico C = (csiPuntoTopografico)component.getObject(523,"Nome",this.NomeC);
		            if (object.Equals(C, null))
		            {
		                C = csiPuntoTopografico.add(component, "", new point3D(this.EstC, this.NordC, 0));
		                C.Nome = this.NomeC;
		            }
		            else
		            {
		                C.X = EstC;
		                C.Y = NordC;
		            }

		            // Redraws the points only when all three references are non-null, using the
		            // CAD view's current draw mode.
		            if (!object.Equals(A, null) && !object.Equals(B, null) && !object.Equals(C, null))
		            {
		                A.redraw(CAD2D.getCsiDrawMode());
		                B.redraw(CAD2D.getCsiDrawMode());
		                C.redraw(CAD2D.getCsiDrawMode());
		            }
		        }
  		  return(true);
			}
		  // Any command key other than "Disegna" reports that it was not handled.
		  return(false);
	    }	    	    

	    #endregion

      #region recalc
	  public override bool recalc(string name)
	  {
	    return true;
	  }

	  #endregion
	  
	  #region objStringConverter		
		/// <summary>
		/// Offers the _ListofInput entries as the only values for the Input property, and no list
		/// for any other property.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return (true);
			}
			
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return (true);
			}
			
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
			    if (context.PropertyDescriptor.Name.Equals("Input"))
				{					
					return (new TypeConverter.StandardValuesCollection(csiCalcQuadrilatero._ListofInput));
				}
				return (null);
			}
		}
		#endregion
		
		#region liste  	
		    
		/// <summary>
		/// Input modes. The init method uses entry 0 as the default.
		/// </summary>
		public static string[] _ListofInput =
		{
			"AB,BC,CD,DA,a", 
			"AB,BC,CD,a,b", 
		};
		
		#endregion		
			
	} //end of class
#endregion 
	
	#region csiRegistrazioneRicavoLavoro
  /// <summary>
  /// Registrazione di un ricavo di lavoro (fatturazione o pagamento)
  /// </summary>
  public class csiRegistrazioneRicavoLavoro : csiObject
  {
    #region Dichiarazioni
  		
		[Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Data")]
		[Category("A) Generale")]
	  	public DateTime Data
	  	{
			get
			{
		 	 return(getVarDateTime("Data"));
			}
			set
			{
				setVar("Data",value);
			}
	  	}
	  	
	  	/// <summary>
	  	/// Allowed record types. Entry 0, "fatturazione", is the default passed to getCheckString,
	  	/// and getRicavi compares Tipo against these exact strings.
	  	/// </summary>
	  	public static string[] _ListofTipo =
	  	{
	  	"fatturazione", 
	  	"pagamento"
	  	};
	  	
	  	[Description("Tipo ricavo: fatturazione o pagamento")]
		  [Category("A) Generale")]
      [TypeConverter(typeof(objStringConverter))]
	    public string Tipo
	    {
	      get
	      {
	        return(getCheckString("Tipo",_ListofTipo[0]));
	      }
	      set
	      {
	        setVar("Tipo",value);
	      }
	    } 
	    
		/// <summary>
		/// A signed double with no range check. getRicavi adds these amounts as stored.
		/// </summary>
		[Description("Importo del pagamento (IVA e tasse comprese)")]
		[Category("A) Generale")]
	  	public double Importo
	  	{
			get
			{
			  return(getVarD("Importo"));
			}
			set
			{
				setVar("Importo",value );
			}
	  	}
	  	
	  	
		  [Editor(typeof(edsTextEditor),typeof(System.Drawing.Design.UITypeEditor))]
		  [TypeConverter(typeof(edsMultilineStringConverter))]
		  [Description("Documento di pagamento: fattura,assegno,bonifico")]
		  [Category("A) Generale")]
		  public string Riferimento
		  {
		    get
		    {
		      return(getVarS("Riferimento"));
		    }
		    set
		    {
			  setVar("Riferimento",value);
		    }
		  }
	    #endregion
  		
	  #region Costruttori e metodi inizializzazione
	    /// <summary>
	    /// The single-argument constructor does not call init. The index constructor always calls
	    /// it, and the bInit constructor calls it only when bInit is true.
	    /// </summary>
	    public csiRegistrazioneRicavoLavoro(csiComponent component)
	      : base(component, 0)
	    {
	    }
	        
	    public csiRegistrazioneRicavoLavoro(csiComponent component, int index)
		    : base(component, index)
	    {				    
			init();
	    }
			    
	    public csiRegistrazioneRicavoLavoro(csiComponent component, int index, bool bInit)
		    : base(component, index)
	    {				    
			if (bInit)
		    {
		      init();
		    }
	    }
			    
	    public override void setDefault()
	    {
		  base.setDefault();		    		    
	    }
  
	    public override void init()
		{
		  base.init();
		}

	    /// <summary>
	    /// Creates a record that is always of type "pagamento", with the given date and amount, and
	    /// registers it with the component.
	    /// </summary>
	    public static csiRegistrazioneRicavoLavoro add(csiComponent component, DateTime data, double importo)
	    {
	        // The index constructor runs init before the data row exists.
	        csiRegistrazioneRicavoLavoro ob = new csiRegistrazioneRicavoLavoro(component, 0);
		    ob.createDataRow();
	      	// setDefault runs after createDataRow and before the assignments, so the date, type
	      	// and amount set next are not overwritten by defaults.
	      	ob.setDefault();//reimposta default
	      	ob.Data = data;
	      	ob.Tipo = "pagamento";
	      	ob.Importo = importo;
	      	// The record is added to the component only after it is fully filled in, so
	      	// getObjects(643) later returns it complete.
	      	component.addNewObject(ob);
	      	return(ob);
	    }
	    #endregion
	    
	    #region Funzioni Principali
	    public override string objectName()
	    {
	      return("RegistrazioneRicavoLavoro");
	    }
	    		
	    /// <summary>
	    /// getRicavi queries the component with this same type number to collect every record.
	    /// </summary>
	    public override int csiType()
	    {
	      return(643);
	    }

	    public override int getIcon(int mode)
	    {
	      return 118;
	    }

      /// <summary>
      /// Every record passes the check, whatever the mode.
      /// </summary>
      public override csiCheck getCheck(csiObject.checkMode mode)
      {
       return csiCheck.getTrue(); 
      }    
      /// <summary>
      /// metodo che ritorna i ricavi filtrati per tipologia pagata....
      /// </summary> 
      /// <param name="component"></param> 
      /// <param name="bPagati"></param> 
      /// <param name="bProgressivo"></param> 
      /// <param name="start"></param> 
      /// <returns></returns> 
      public static (int days,  double importo)[] getRicavi(csiComponent component, bool bPagati,bool bProgressivo, DateTime start)
      {
         // Collects all revenue records. With none, the result is null rather than an empty array.
         var objs = component.getObjects(643);
         if (objs == null || objs.Length == 0)
           {
           return null;
           }       
         // One entry per record, whether or not its type matches the request. Non-matching records
         // stay in the array with amount 0.
         var result =new (int days, double importo)[objs.Length]; //Item1=data (in days from start)
         double importo = 0;
         for (int i = 1; i <= objs.Length; i++)
           {
           csiRegistrazioneRicavoLavoro rg = objs[i-1] as csiRegistrazioneRicavoLavoro;
				   // TimeSpan.Days gives whole days, truncated toward zero, and is negative for
				   // dates before start. Example: a record 36 hours after start gives 1.
				   result[i-1].days = (rg.Data - start ).Days; // Date Differernce
              // With bPagati, only "pagamento" amounts count. Otherwise, only "fatturazione"
              // amounts count.
              if (bPagati)
                {
                if (rg.Tipo ==  "pagamento")
                  {
                  importo = rg.Importo;
                  }
                else
                  {
                  importo = 0;
                  }
                }
              else if (!bPagati)
                {
                if (rg.Tipo == "fatturazione")
                  {
                  importo = rg.Importo;
                  }
                else
                  {
                  importo = 0;
                  }
                }
              result[i-1].importo = importo;
           }
        //riordina per data crescente
        Array.Sort(result);
        
        // The preceding Array.Sort orders value tuples by days first and amount second, so entries
        // on the same day are ordered by amount.
        if (bProgressivo)
           {              
           // Turns amounts into running totals by working from the last entry backward, so every
           // earlier entry still holds its own amount when it is added. Example: amounts 10, 20,
           // 30 become 10, 30, 60.
           for (int i = result.Length; i > 1; i--)
              {
              for (int j = 1; j < i; j++)
                {                
                result[i-1].importo = result[i-1].importo + result[j-1].importo;
                }
              }          
           }           
				  // Holds one day offset per record, in ascending order, each paired with its
				  // amount or running total.
				  return result;
         }
	    #endregion 	    	  	  	  

	  #region objStringConverter
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return (true);
			}
			
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return (true);
			}
			
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
			    // Matches any property whose name starts with "Tipo", and offers it the
			    // fatturazione/pagamento list.
			    if (context.PropertyDescriptor.Name.StartsWith("Tipo"))
				{					
					return (new TypeConverter.StandardValuesCollection(csiRegistrazioneRicavoLavoro._ListofTipo));
				}
				return (null);
			}
		}
	  #endregion
 } //end of class
  #endregion  
} //fine namespase selbeZa
