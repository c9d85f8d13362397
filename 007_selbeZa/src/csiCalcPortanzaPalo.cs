/*
 * Computes the axial bearing capacity of one pile and checks it against a design action. It builds
 * a soil column from a survey object (type 175) and its layer objects (type 134), and passes it to
 * Pali together with the pile diameter and length. It reads back the limit loads at the base and
 * along the shaft, divides them by the Csi correlation factors and by the partial factors of the
 * chosen load combination (type 140), and sums the loads into Ed. Inputs and results are stored as
 * named variables through setVar/getVarD, so each property only wraps one name. init must run
 * first, because it fills the static dropdown lists that some getters index into.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace selbeZa
{
   /// <summary>
   /// Results exist only after recalc succeeds; the result getters just read values that recalc
   /// stored earlier.
   /// </summary>
   public class csiCalcPortanzaPalo : csiCalcObject
   {

      /// <summary>
      /// The letter prefixes make the alphabetical category sort of the property grid follow the
      /// order A) to F).
      /// </summary>
      private const string catTerreno = "B) Caratteristiche del terreno";
      private const string catGeometria = "C) Geometria fondazione";
      private const string catPali = "D) Caratteristiche dei pali";
      private const string catAzioniVerticali = "E) Azioni Verticali";
      private const string catRisultati = "F) Risultati";


      public bool bStart = true;


      #region costruttori e inizializzazioni

      /// <summary>
      /// This constructor uses index 0 and never calls init, so it sets up neither the defaults nor
      /// the static lists.
      /// </summary>
      public csiCalcPortanzaPalo(csiComponent component) : base(component, 0) { }


      public csiCalcPortanzaPalo(csiComponent component, int index) : base(component, index)
      {
      
         init();
      }

      /// <summary>
      /// Passing false skips init, leaving defaults and the static lists as they were.
      /// </summary>
      public csiCalcPortanzaPalo(csiComponent component, int index, bool bInit) : base(component, index)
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


      /// <summary>
      /// The base init runs first, then the lists are filled and defaults are applied. A default is
      /// applied only where the stored value is zero, so a user's value survives re-init, but an
      /// explicit zero is replaced.
      /// </summary>
      public override void init()
      {

      
      
         base.init();
      
         // The survey names come from every object of type 175, read by "Nome". The array is
         // static, so all instances share the list from the latest fill.
         _ListofSondaggi= component.fillStringList(_ListofSondaggi,175,"Nome",false);
         
         // The combination list is rebuilt with the same three fixed entries on every init.
         _ListofCombinazioni = new string[3];
         
         _ListofCombinazioni[0] = "A1+M1+R1";
         _ListofCombinazioni[1] = "A2+M1+R2";
         _ListofCombinazioni[2] = "A1+M1+R3";
     
     
     

         if (Csi3 == 0) setVar("Csi3",1.7);
         if (Csi4 == 0) setVar("Csi4",1.7);
     
         if (gamma_cls == 0) setVar("gamma_cls",25);

         // D is in millimetres (unit mm, range 50–2000) and L is in metres; the code converts D to
         // metres wherever it is used.
         if (D == 0) setVar("D",500);
         if (L == 0) setVar("L",10);  




      
      }


      public override string objectName()
      {
      
         return "CalcPortanzaPalo";
      }

      public override int csiType()
      {
      
         return 3279;
      }




      public override int getIcon(int mode)
      {
      
         return 200;
      }
      #endregion
      
      
      /// <summary>
      /// Answers recompute requests from the editor for the self-weight, by its internal name or by
      /// its display name; any other variable keeps the value passed in.
      /// </summary>
      public override double calc(object sender, string varname, double value)
      {
      
         if(varname.Equals("W") || varname.Equals("Peso proprio"))
         {
             // Cross-section area times length times concrete unit weight. For example, D=500,
             // L=10 and gamma_cls=25 give π·0.5²/4 = 0.19635 m², times 10 = 1.9635 m³, times 25 =
             // 49.09 kN.
             return Math.Round(Math.PI*Math.Pow((D/1000),2.0)/4.0*L*gamma_cls,2);
         }
         
         return value;
      }



      /// <summary>
      /// For Combinazione, opens a list editor over the type 140 objects and returns the
      /// Descrizione of the pick. recalc later looks up the combination by that same text.
      /// </summary>
      public override string find(object sender, string varname, string value)
      {
      

         if (varname.Equals("Combinazione"))
         {
            csiCombinazioneCaricoGEO css = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);

            if (!object.Equals(css, null))
            {
               return css.Descrizione;
            }
         
            // Returns an empty string when nothing is selected.
            return "";
         } 
         else 
         {
            return value;
         }
         
      }



      public override bool recalc(string name)
      {
      
         if (name.Equals("@create")) return true;
         
         
          
         // Pali takes the diameter in metres.
         Pali.D = D/1000;
         Pali.L = L;
         
         
         
         // The survey is found by the name held in Terreno; with no match, recalc stops before
         // touching any result.
         csiSondaggio s =  (csiSondaggio)component.getObject(175,"Nome",Terreno);

         if ( object.Equals(s,null) )
         {

            return false;
         }


         //creazione della colonna stratigrafica

         ColonnaStratigrafica c = new ColonnaStratigrafica();
         c.Falda = s.Falda;
         c.Zw = s.Zw;


         // The layers are the type 134 objects whose Sondaggio equals the survey name, added in
         // the order returned.
         csiObject[] oS = component.getObjects(134, "Sondaggio", s.Nome);

         if ( object.Equals(oS,null) || oS.Length==0 )
         {
            // This throw is outside the try below, so recalc does not catch it and the exception
            // reaches the caller.
            throw new Exception("Strati non presenti");
         } 


         // Counting from 1 names the layers "strato 1", "strato 2" and so on; i-1 is the array
         // index.
         for (int i=1;i<=oS.Length;i++)
         {


            csiStratoTerreno str   = (csiStratoTerreno)oS[i-1];

            StratoTerreno   strcpp = new StratoTerreno("strato "+i.ToString(),
                                                       str.s,
                                                       str.hf,
                                                       str.gamma,
                                                       str.fi,
                                                       str.delta,
                                                       str.c,
                                                       str.ca, 
                                                       0);


            c.addStrato(strcpp);


         }

         Pali.terreno = c;
         
         
         // Any value other than "Berezantev", "Hansen" included, selects formula 0.
         if (TipoFormula == "Berezantev") 
         {
            Pali.TipoFormula = 1;
         } else  
         Pali.TipoFormula = 0;
         
         
         double QlimB = 0;
         double QlimL = 0;
         
         




         // An exception from the Pali calculations is shown to the user as a message and makes
         // recalc return false.
         try
         {
             QlimB = Pali.QlimBase();
             QlimL = Pali.QlimLat();
             
             
             // Nq is read from Pali only after both capacity calls.
             setVar("Nq",Math.Round(Pali.Nq,2));
             
             
             
             
             setVar("Qblim",Math.Round(QlimB,2));
             setVar("Qllim",Math.Round(QlimL,2));

           
             
             
             // Taking the minimum of the two quotients applies the larger Csi factor. With
             // Csi3=Csi4=1.7 and QlimB=1000, both quotients give 588.24.
             setVar("Rck_punta", Math.Round(Math.Min(QlimB/Csi3, QlimB/Csi4),2));
             setVar("Rck_lat", Math.Round(Math.Min(QlimL/Csi3, QlimL/Csi4),2));

             
             

             // This lookup happens after the Rck values are stored. An unknown combination
             // therefore returns false with Nq, Qblim, Qllim and the Rck values updated, while Rd
             // and Ed keep their earlier values.
             csiCombinazioneCaricoGEO comb  = (csiCombinazioneCaricoGEO)component.getObject(140,"Descrizione",Combinazione);

             if (object.Equals(comb,null))
             {
                return false;
             }

             // Rck_punta and Rck_lat read back the values stored just above, and Rd in turn reads
             // Rd_lat and Rd_punta. This depends on the order of these lines.
             setVar("Rd_punta",Math.Round(Rck_punta/comb.QbPaliTriv,2));
             setVar("Rd_lat",Math.Round(Rck_lat/comb.QlcPaliTriv,2));
             setVar("Rd",Math.Round(Rd_lat+Rd_punta,2));
             
             // Permanent loads plus self-weight take G1_sfav, and variable loads take Q_sfav. For
             // example, G=100, W=49.09, G1_sfav=1.3, Q=20 and Q_sfav=1.5 give 149.09·1.3 + 20·1.5
             // = 223.82.
             setVar("Ed",Math.Round((G+W)*comb.G1_sfav + Q*comb.Q_sfav,2));

             // Stores the text from the Verifica getter, which is computed from the Ed and Rd
             // values just set.
             setVar("Verifica",Verifica);
             
             
            

         }
      
         catch (Exception e)
         {
         
            csiActionCommand.ShowMessage(component, this, e.Message);
            
            return false;
            
         }

         return true;
      
      }
      
      
      #region Proprietà del frame

      /// <summary>
      /// Static arrays shared by every instance; objStringConverter reads them to fill the
      /// dropdowns.
      /// </summary>
      public static string[] _ListofSondaggi=null;
      public static string[] _ListofTipoPalo = {"trivellati"};
      public static string[] _ListofTipoFormula = {"Hansen","Berezantev"};
      public static string[] _ListofCombinazioni=null;
      
      
      /// <summary>
      /// Returns exclusive standard values, so the property grid offers a fixed dropdown and
      /// accepts no free text. The list is chosen by the name of the property being edited.
      /// </summary>
      class objStringConverter: StringConverter 
      {

         public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
         { 
      
            return true; 
         }


         public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
         { 
     
            return true; 
         }      


         public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
         {
      
            if (context.PropertyDescriptor.Name == "Terreno")
            {
               return new TypeConverter.StandardValuesCollection(csiCalcPortanzaPalo._ListofSondaggi);
            } 
            
            if (context.PropertyDescriptor.Name == "TipoPalo")
            {
               return new TypeConverter.StandardValuesCollection(csiCalcPortanzaPalo._ListofTipoPalo);
            }
            if (context.PropertyDescriptor.Name == "TipoFormula")
            {
               return new TypeConverter.StandardValuesCollection(csiCalcPortanzaPalo._ListofTipoFormula);
            }

            // Property names not handled above get no list.
            return null;
         }

      }
      #endregion




      /***************************** CATEGORIA A ********************************/


      [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [Description("Combinazione")]
      [Category("A) Generale")]
      public string Combinazione
      {

         get
         {
            // The first combination is the fallback passed to getCheckString. init must have run,
            // since that is the only place the array is created.
            return getCheckString("Combinazione", _ListofCombinazioni[0]);
         }

         set
         {
            setVar("Combinazione", value);
         }

      }


      [DisplayName("Formula per Nq")]
      [Description("Formula per il calcolo di Nq")]
      [Category("A) Generale")]
      [TypeConverter(typeof(csiCalcPortanzaPalo.objStringConverter))] 
      public string TipoFormula
      {

         get
         {
            // "Hansen" is the fallback for the formula choice.
            return getCheckString("TipoFormula",_ListofTipoFormula[0]);
         }

         set
         {
            setVar("TipoFormula",value);
         }

      }

   
      [DisplayName("Fatt. correlaz. Csi per Rckmedia")]
      [Description("Fattore di correlazione csi_3 per Rckmedia")]
      [Category("A) Generale")]
      public double Csi3
      {

         get
         {
            return getVarD("Csi3");
         }

         set
         {
            setVar("Csi3", value);
         }

      }
      
      [DisplayName("Fatt. correlaz. Csi per Rckmin")]
      [Description("Fattore di correlazione csi_4 per Rckmin")]
      [Category("A) Generale")]
      public double Csi4
      {

         get
         {
            return getVarD("Csi4");
         }

         set
         {
            setVar("Csi4", value);
         }

      }






      /***************************** CATEGORIA B ********************************/

      [DisplayName("Colonna stratigrafica")]
      [Description("Colonna stratigrafica terreno")]
      [Category(catTerreno)]
      [TypeConverter(typeof(csiCalcPortanzaPalo.objStringConverter))] 
      public string Terreno
      {

         get
         {
            
            // Returns an empty string when the survey list has not been filled.
            if (!object.Equals(_ListofSondaggi,null)) 
            {
               return getCheckString("Terreno",_ListofSondaggi[0]);
            } else
            {
               return "";
            }
         }

         set
         {
            setVar("Terreno",value);
         }

      }







      /***************************** CATEGORIA D ********************************/

      [DisplayName("Tipologia di pali")]
      [Description("Tipologia pali")]
      [Category(catPali)]
      [TypeConverter(typeof(csiCalcPortanzaPalo.objStringConverter))] 
      public string TipoPalo
      {

         get
         {
            return getCheckString("TipoPalo",_ListofTipoPalo[0]);
         }

         set
         {
            setVar("TipoPalo",value);
         }

      }
   
      [DisplayName("Peso specifico cls")]
      [Description("Peso specifico cls [kN/mc]")]
      [Category(catPali)]
      public double gamma_cls
      {

         get
         {
            return getVarD("gamma_cls");
         }

         set
         {
            setVar("gamma_cls", value);
         }

      }


      [SdM(uSdM.mm, uSdM.inch)]
      [Range("[50;2000]")]
      [DisplayName("Diametro")]
      [Description("Diametro del palo")]
      [Category(catPali)]
      public double D
      {

         get
         {
            return getVarD("D");
         }

         set
         {
            // This setter uses setVarRange, alongside the Range attribute, where the other setters
            // use setVar.
            setVarRange("D", value);
         }

      }
   
      [SdM(uSdM.m, uSdM.ft)]
      [DisplayName("Lunghezza")]
      [Description("Lunghezza del palo")]
      [Category(catPali)]
      public double L
      {

         get
         {
            return getVarD("L");
         }

         set
         {
            // L goes to Pali unchanged, in metres.
            setVar("L", value);
         }

      }






      /***************************** CATEGORIA E ********************************/

      [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Peso proprio")]
      [Decimal(2)]
      [Description("Peso proprio")]
      [Category(catAzioniVerticali)]
      public double W
      {

         get
         {
            
            return getVarD("W");
         }

         set
         {
            // The self-weight is stored rounded to two decimals, the same rounding calc uses.
            setVarD("W",Math.Round(value,2));
         }
      }
      
      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Carichi permanenti")]
      [Description("Carichi permanenti")]
      [Category(catAzioniVerticali)]
      public double G
      {

         get
         {
            return getVarD("G");
         }

         set
         {
            setVar("G", value);
         }

      }
      
      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Carichi accidentali")]
      [Description("Carichi accidentali")]
      [Category(catAzioniVerticali)]
      public double Q
      {

         get
         {
            return getVarD("Q");
         }

         set
         {
            setVar("Q", value);
         }

      }






      /***************************** CATEGORIA F ********************************/

      [DisplayName("Coefficiente Nq")]
      [Description("Coefficiente Nq di Berezantev")]
      [Category(catRisultati)]
      public double Nq
      {

         get
         {
            return getVarD("Nq");
         }
      }
      
      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Carico limite alla base")]
      [Description("Carico limite alla base del palo")]
      [Category(catRisultati)]
      public double Qblim
      {

         get
         {
            return getVarD("Qblim");
         }
      }
      
      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Carico limite laterale")]
      [Description("Carico limite laterale")]
      [Category(catRisultati)]
      public double Qllim
      {

         get
         {
            return getVarD("Qllim");
         }
      }



      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Carico limite")]
      [Description("Carico limite")]
      [Category(catRisultati)]
      public double Qlim
      {

         get
         {
            // Reading Qlim also stores the rounded sum under "Qlim" and returns whatever setVarD
            // returns.
            return setVarD("Qlim",Math.Round(Qblim+Qllim,2));
         }
      }
      
      
      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Resistenza caratteristica alla punta")]
      [Description("Resistenza caratteristica alla punta")]
      [Category(catRisultati)]
      public double Rck_punta
      {

         get
         {
            return getVarD("Rck_punta");
         }
      }


      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Resistenza caratteristica laterale")]
      [Description("Resistenza caratteristica laterale")]
      [Category(catRisultati)]
      public double Rck_lat
      {

         get
         {
            return getVarD("Rck_lat");
         }
      }


      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Resistenza di progetto alla punta")]
      [Description("Resistenza di progetto alla punta")]
      [Category(catRisultati)]
      public double Rd_punta
      {

         get
         {
            return getVarD("Rd_punta");
         }
      }

      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Resistenza di progetto laterale")]
      [Description("Resistenza di progetto laterale")]
      [Category(catRisultati)]
      public double Rd_lat
      {

         get
         {
            return getVarD("Rd_lat");
         }
      }
      
      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Resistenza di progetto")]
      [Description("Resistenza di progetto")]
      [Category(catRisultati)]
      public double Rd
      {

         get
         {
            return getVarD("Rd");
         }
      }

      [SdM(uSdM.kN, uSdM.kN)]
      [DisplayName("Azione di progetto")]
      [Description("Azione di progetto")]
      [Category(catRisultati)]
      public double Ed
      {

         get
         {
            return getVarD("Ed");
         }
      }


      [SdM(uSdM.kN, uSdM.kN)]
      [Description("Stato della verifica")]
      [Category(catRisultati)]
      public string Verifica
      {

         get
         {
            
            // Equality counts as satisfied. The comparison adds the two stored design resistances
            // at the moment of reading, rather than reading the stored Rd.
            if (Ed <= Rd_punta+Rd_lat)  return "soddisfatta";
            return "non soddisfatta";
         }
      }
      
      
   }
}
