/*
 * Describes the fire resistance of a timber floor, computing a charring thickness and an effective
 * charred depth from the chosen REI class and three editable parameters. Values are held in the
 * base object's named variables through getVarD/setVar, and both computed properties also write
 * their result back with setVarD. init fills defaults before use. A nested string converter turns
 * the REI and Esposizione properties into fixed drop-down lists drawn from the two static arrays.
 */
namespace selbeZa {

public class csiResistenzaFuocoSolaioLegno : csiObject
{
	public const string catParametri = "A) Parametri";
   public const string catCalcolo = "D) Calcolo resistenza";
   
   public override void init() {
      base.init();
      // A stored value of zero counts as unset, so a parameter can never be kept at 0: the next
      // init call replaces it with its default.
      if (d0 ==  0) d0 = 7;
      if (kfi == 0) kfi = 1.25;
      if (beta0 == 0) beta0 = 0.8;
   }
   public override void setDefault() {
      base.setDefault();
   }
   public csiResistenzaFuocoSolaioLegno(csiComponent component) : base(component, 0) {
   }
   public csiResistenzaFuocoSolaioLegno(csiComponent component, int index) : base(component, index) {
   }
   public csiResistenzaFuocoSolaioLegno(csiComponent component, int index, bool bInit) : base(component, index) {
      if (bInit) init();
   }

   public override string objectName() {
      return "ResistenzaFuocoSolaioLegno";
   }
	
	public override int getIcon(int mode) {
		return 189;
	}
   
   public override int csiType() { return 3246; }
	public override bool isSingle() {return true;}
	
   /// <summary>
   /// getTmin matches these exact labels, so a changed or added entry must also be added there, or
   /// it maps to 0 minutes.
   /// </summary>
   public static string[] _ListofTipoREI = { "10 min", "30 min", "60 min", "120 min"};
   public static string[] _ListofTipoEsposizione = { "3 lati", "4 lati"};

     /// <summary>
     /// Both "supported" and "exclusive" return true, so the property grid shows a closed drop-down
     /// and accepts no free text.
     /// </summary>
     private class objStringConverter : System.ComponentModel.StringConverter
     {
           public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
           {
             return true;
           }

           public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
           {
             return true;
           }

           public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
           {
				 // The list is chosen by the property's name, so the converter only serves
				 // properties called REI or Esposizione; any other property gets null.
				 if (context.PropertyDescriptor.Name.Equals("REI")) {
				   return new System.ComponentModel.TypeConverter.StandardValuesCollection(
						csiResistenzaFuocoSolaioLegno._ListofTipoREI);
				 } else if (context.PropertyDescriptor.Name.Equals("Esposizione")) {
				   return new System.ComponentModel.TypeConverter.StandardValuesCollection(
						csiResistenzaFuocoSolaioLegno._ListofTipoEsposizione);
				 } else {
					return null;
				}
			}
		}
   
   [System.ComponentModel.Description("Classe di resistenza REI")]
   [System.ComponentModel.Category(catParametri)]
   [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
	public string REI {
		// getCheckString falls back to the first list entry, "10 min".
		get {return getCheckString("REI", _ListofTipoREI[0]);}
		set {setVar("REI", value);}
	}

   [System.ComponentModel.DisplayName("Zona alterata")]
   [System.ComponentModel.Description("Zona alterata")]
   [System.ComponentModel.Category(catParametri)]
	public double d0 {
		get {return getVarD("d0");}
		set {setVar("d0", value);}
	}
   [System.ComponentModel.DisplayName("Coefficiente frattile resistenza")]
   [System.ComponentModel.Description("Coefficiente frattile di resistenza")]
   [System.ComponentModel.Category(catParametri)]
	public double kfi {
		get {return getVarD("kfi");}
		set {setVar("kfi", value);}
	}
   [System.ComponentModel.DisplayName("Velocità carbonizzazione")]
   [System.ComponentModel.Description("Velocità di carbonizzazione")]
   [System.ComponentModel.Category(catParametri)]
	public double beta0 {
		get {return getVarD("beta0");}
		set {setVar("beta0", value);}
	}

   [System.ComponentModel.Description("Tipo di esposizione")]
   [System.ComponentModel.Category(catParametri)]
	[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
	public string Esposizione {
		get {return getCheckString("Esposizione", _ListofTipoEsposizione[0]);}
		set {setVar("Esposizione", value);}
	}

   public double getKo( double t ) {
      // Scales d0 linearly over the first 20 minutes and keeps it at 1 afterwards, for example
      // t=10 gives 0.5 and t=60 gives 1.
      if ( t >= 20 ) return 1; else return (t/20.0);
   } 

   public double getTmin( string REI ) {
      if (REI.Equals("10 min")) return 10;
      else if (REI.Equals("30 min")) return 30;
      else if (REI.Equals("60 min")) return 60;
      else if (REI.Equals("120 min")) return 120;
      else return 0;
   }

   [SdM(uSdM.mm, uSdM.mm)]
   [System.ComponentModel.DisplayName("Spessore di carbonizzazione")]
   [System.ComponentModel.Description("Spessore di carbonizzazione")]
   [System.ComponentModel.Category(catCalcolo)]
   public double dchar {
      get {
         double t = getTmin(REI);
         // With the default beta0 of 0.8 and "30 min", dchar is 0.8 * 30 = 24.
         double val = beta0 * t;
         // The getter also stores the result under "dchar", so reading the property updates the
         // saved value.
         return setVarD("dchar", val);
      }
   }

   [SdM(uSdM.mm, uSdM.mm)]
   [System.ComponentModel.DisplayName("Profondità di carbonizzazione")]
   [System.ComponentModel.Description("Profondità di carbonizzazione")]
   [System.ComponentModel.Category(catCalcolo)]
   public double def {
      get {
         double t = getTmin(REI);
         // Reads dchar through its getter, so "dchar" is stored again on the way. Defaults at "30
         // min": 24 + 1 * 7 = 31; at "10 min": 8 + 0.5 * 7 = 11.5.
         double val = dchar + getKo(t)*d0;
         return setVarD("def", val);
      }
	}

}

}
