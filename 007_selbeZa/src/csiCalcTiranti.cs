/*
 * Computes the minimum length of a tirante from the inputs grouped in panels A to D of a property
 * grid. Each property reads or writes a named variable through the base class's getVar/setVar
 * store. A few getters (Atre, At, Ds, d) recompute and store a derived value every time they are
 * read. recalc looks up the selected load combination, builds the design action Nt, copies the
 * inputs into Tiranti, then asks it for the three check lengths L1, L2, L3 and the governing Lmin,
 * and stores the rounded results. find supplies the combination picker, and objStringConverter
 * supplies the fixed TipoTirante list.
 */
using System;
using selbeZa;
using System.ComponentModel;

namespace selbeZa
{
   public class csiCalcTiranti : csiCalcObject
   {

     // categorie
     private const string catAcciaio = "B1) Caratteristiche dell'acciaio";
     /// <summary>
     /// Category labels for the property grid; the D1 to D3 labels each group the inputs and the
     /// result of one of the three checks whose lengths L1, L2 and L3 are computed in recalc.
     /// </summary>
     private const string catMalta = "B2) Caratteristiche della malta";
     private const string catAzioni = "C) Azioni";

     private const string catAderenzaMT = "D1) Verifica aderenza malta-terreno";
     private const string catAderenzaMC = "D2) Verifica aderenza malta-corrugato";
     private const string catAderenzaMA = "D3) Verifica aderenza malta-acciaio";

     private  const string catRisultati = "R) Lunghezza minima";

      public bool bStart = true;

      // array descrizione combinazioni
      public static string[] _ListofCombinazioni = new string[] { "(non assegnato)" };

      /// <summary>
      /// Only the exact string "permanenti" selects the permanent resistance factor in recalc; any
      /// other value, including "temporanei", selects the temporary one. The first entry is passed
      /// as the TipoTirante default.
      /// </summary>
      public static string[] _ListofTipoTirante = new string[] { "permanenti", "temporanei" };

      /// <summary>
      /// Builds the object without calling init, so the static _ListofCombinazioni keeps whatever
      /// an earlier init left, or only "(non assegnato)" if no init has run yet.
      /// </summary>
      public csiCalcTiranti(csiComponent component)
         : base(component, 0)
      {
      }

      /// <summary>
      /// Always runs init after the base constructor, which also resets the combination list shared
      /// by all instances.
      /// </summary>
      public csiCalcTiranti(csiComponent component, int index)
         : base(component, index)
      {
         init();
      }

      public csiCalcTiranti(csiComponent component, int index, bool bInit)
         : base(component, index)
      {
         //
         // durante il setInternal non inizializzare altrimenti genera casini (es. creazione star-user per poter generare gli Users
         //
         if(bInit) init();
      }

      public override void setDefault()
      {
         base.setDefault();
      }

      /// <summary>
      /// Replaces the static _ListofCombinazioni, shared by every instance, with the single entry
      /// "A1+M1+R3"; Combinazione passes that first entry to getCheckString as its default.
      /// </summary>
      public override void init()
      {
         base.init();
         _ListofCombinazioni = new string[] { "A1+M1+R3" };
      }

      public override string objectName()
      {
         return ("CalcTiranti");
      }

      public override int csiType()
      {
         return(3280);
      }

      public override int getIcon(int mode)
      {
         return(234);
      }

      /// <summary>
      /// Returns csiCheck.getTrue() whatever the mode, so this object adds no checks of its own.
      /// </summary>
      public override csiCheck getCheck(csiObject.checkMode mode)
      {
         return(csiCheck.getTrue());
      }

      /// <summary>
      /// Picker for the Combinazione field: it opens a list editor over objects of type 140 and
      /// returns the chosen object's Descrizione, which recalc later uses to find the same object
      /// again. A cancelled pick yields an empty string, and any other field name returns the
      /// incoming value unchanged.
      /// </summary>
      public override string find(object sender, string varname, string value)
      {
         if (varname.Equals("Combinazione"))
         {
                  csiObject csiObj = csiActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", 140, "", true);
            if (csiObj != null)
            {
               // The cast requires every object offered for type 140 to be a
               // csiCombinazioneCaricoGEO; any other type would throw InvalidCastException here.
               csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)csiObj;
               return(comb.Descrizione);
            }
            else
            {
               return("");
            }
         }
         else
            return(value);
      }

      //----------------------------------------------------------
      //
      // Funzione chiamata da EDS quando viene cambiato un valore
      // name: nome del parametro modificato
      //
      public override bool recalc(string name)
      {
         // The creation notification returns before the combination lookup, so a new object does
         // not yet need a valid Combinazione.
         if (name.Equals("@create"))
         {
            //   inizializzazioni particolari
            return(true);
         }

         // Finds the combination whose Descrizione matches the stored Combinazione text; if none
         // matches, recalc returns false before touching any output, so Nt, L1 to L3 and Lmin keep
         // their old values.
         csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)this.component.getObject(140, "Descrizione", Combinazione);
         if (Object.Equals(comb, null))
         {
            return(false);
         }

         //
         // variabili interne (non impegnabili)
         //
         setVarD("Nt", Ng * comb.G1_sfav + Nq*comb.Q_sfav);

         // Nt was just stored as Ng times G1_sfav plus Nq times Q_sfav, for example 200 × 1.3 +
         // 100 × 1.5 = 410; the property reads it back from the store. Reading Ds here also
         // recomputes D × alfa.
         Tiranti.Nt     = Nt;
         Tiranti.Ds     = Ds;
         Tiranti.sk_med = sk_med;
         Tiranti.sk_min = sk_min;
         Tiranti.Ds     = Ds;
         Tiranti.csi3   = Csi3;
         Tiranti.csi4   = Csi4;
         // gamma_R takes AncorPerm for "permanenti" and AncorTmp otherwise, so the selected
         // combination must carry the factor for the chosen TipoTirante.
         double gamma_R = 0;
         if (TipoTirante.Equals("permanenti"))
            gamma_R = comb.AncorPerm;
         else
            gamma_R = comb.AncorTmp;
         Tiranti.gamma_R = gamma_R;
         Tiranti.Dcorr = Dcorr;
         Tiranti.taucls = taucls;
         Tiranti.d_tref = d_tref;
         Tiranti.n_tref = n_tref;
         Tiranti.gamma_tipotir = gamma_tipotir;
         Tiranti.delta_tipotir = delta_tipotir;

            // Results are computed in a fixed order: sd is read right after calc_L1, so it holds
            // whatever that call leaves in Tiranti, and Lmin comes from calc_Lmax after the three
            // lengths. Each value is rounded to two decimals before storing, so 7.4863 becomes
            // 7.49.
            try
         {
            setVar("L1", Math.Round(Tiranti.calc_L1(), 2));
            setVar("sd", Math.Round(Tiranti.sd, 2));
            setVar("L2", Math.Round(Tiranti.calc_L2(), 2));
            setVar("L3", Math.Round(Tiranti.calc_L3(), 2));
            setVar("Lmin", Math.Round(Tiranti.calc_Lmax(), 2));

         }
         catch (Exception e)
         {
            // Any exception from Tiranti is shown to the user and makes recalc return false;
            // results stored before the failing call keep their new values, and those after it
            // keep their old ones.
            csiActionCommand.ShowMessage(component, this, e.Message);
            return(false);

         }

         return(true);
      }

      //*******************************************************************************************
      // Attributi globali della classe
      //*******************************************************************************************
      //
      // panel A)
      [DisplayName("Tipologia Tiranti"), Description("Tipologia Tiranti"), Category("A) Generale"), TypeConverter(typeof(csiCalcTiranti.objStringConverter))]
      public string TipoTirante
      {
         get
         {
            // getCheckString receives the first list entry, "permanenti", as the default.
            return (getCheckString("TipoTirante", _ListofTipoTirante[0]));
         }
         set
         {
            setVar("TipoTirante", value);
         }
      }

      [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Combinazione"), Category("A) Generale")]
      public string Combinazione
      {
         get
         {
            return (getCheckString("Combinazione", _ListofCombinazioni[0]));
         }
         set
         {
            setVar("Combinazione", value);
         }
      }

      //// panel B1)
      // Diametro dei trefoli
      [SdMAttribute(uSdM.mmq, uSdM.mmq), DisplayName("Diametro trefoli"), Description("Diametro trefoli"), Category("B1) Caratteristiche dell'acciaio")]
      public double d_tref
      {
         get
         {
            return (getVarD("d_tref"));
         }
         set
         {
            // Inputs are rounded to two decimals on write, so 12.547 is stored as 12.55; the other
            // setters that call Math.Round behave the same way.
            setVar("d_tref", Math.Round(value, 2));
            
         }
      }
      // Area del trefolo
      [SdMAttribute(uSdM.mmq, uSdM.mmq), DisplayName("Area del trefolo"), Description("Area del trefolo"), Category("B1) Caratteristiche dell'acciaio")]
      public double Atre
      {
         get
         {
            // Derived on every read as π·d²/4 from d_tref, rounded to two decimals and stored
            // through setVarD, whose return value becomes the property value; d_tref = 12.5 gives
            // 490.874 / 4 = 122.72.
            return (setVarD("Atre", Math.Round(Math.PI * Math.Pow(d_tref, 2) / 4, 2)));
         }
      }
      // Numero di trefoli
      [SdMAttribute(uSdM.mmq, uSdM.mmq), DisplayName("Numero trefoli"), Description("Numero di trefoli"), Category("B1) Caratteristiche dell'acciaio")]
      public int n_tref
      {
         get
         {
            return (getVarI("n_tref"));
         }
         set
         {
            // n_tref is an integer, so unlike the double inputs it is stored without rounding.
            setVar("n_tref", value);

         }
      }
      // Area complessiva
      [SdMAttribute(uSdM.cmq, uSdM.cmq), DisplayName("Area complessiva"), Description("Area complessiva dell'acciaio"), Category("B1) Caratteristiche dell'acciaio")]
      public double At
      {
         get
         {
            // Uses Atre after its own rounding, so 4 strands of 122.72 give 490.88 rather than 4 ×
            // 122.718.
            return (setVarD("At", Math.Round(Atre * n_tref, 2)));
         }
      }
      // Tensione di rottura
      [SdMAttribute(uSdM.MPa, uSdM.MPa), DisplayName("Tensione caratteristica di rottura"), Description("Tensione caratteristica di rottura dell'acciaio"), Category("B1) Caratteristiche dell'acciaio")]
      public double ftpk
      {
         get
         {
            return (getVarD("ftpk"));
         }
         set
         {
            setVar("ftpk", Math.Round(value, 2));
         }
      }

      // Tensione di snervamento
      [SdMAttribute(uSdM.MPa, uSdM.MPa), DisplayName("Tensione caratteristica di snervamento"), Description("Tensione caratteristica di snervamento dell'acciaio alla deformazione dell'1%"), Category("B1) Caratteristiche dell'acciaio")]
      public double fp1k
      {
         get
         {
            return (getVarD("fp1k"));
         }
         set
         {
            setVar("fp1k", Math.Round(value, 2));
         }
      }

      // Tensione unitaria media di aderenza malta-terreno
      [SdMAttribute(uSdM.MPa, uSdM.MPa), DisplayName("Tensione unit. media aderenza"), Description("Tensione unitaria media di aderenza malta-terreno"), Category("B1) Caratteristiche dell'acciaio")]
      public double sk_med
      {
         get
         {
            return (getVarD("sk_med"));
         }
         set
         {
            setVar("sk_med", Math.Round(value, 2));

         }
      }
      // panel B2)
      // Tensione unitaria minima di aderenza malta-terreno
      [SdMAttribute(uSdM.MPa, uSdM.MPa), DisplayName("Tensione unit. min aderenza"), 
       Description("Tensione unitaria minima di aderenza malta-terreno"), 
       Category(catMalta)]
      public double sk_min
      {
         get
         {
            return (getVarD("sk_min"));
         }
         set
         {
            setVar("sk_min", Math.Round(value, 2));

         }
      }
      // pannello B2)
      [DisplayName("Tensione unitaria di progetto "),
       Description("Tensione unitaria di progetto [MPa]"), Category(catMalta)]
      public double sd
      {
         get
         {
            // sd has no setter; its value comes from recalc, which copies it from Tiranti after
            // calc_L1.
            return (getVarD("sd"));
         }
      }
      // pannello B2)
      [DisplayName("Resistenza tangenziale"),
       Description("Resistenza tangenziale della malta [MPa]"), 
       Category(catMalta)]
      public double taucls
      {
         get
         {
            return (getVarD("taucls"));
         }
         set
         {
            setVar("taucls", Math.Round(value, 2));
         }
      }
      //
      // pannello C) Azioni
      //
      // azione permanente
      [SdMAttribute(uSdM.kN, uSdM.kN), DisplayName("Azione permanente"), Description("Azione permanente sul tirante"), Category("C) Azioni")]
      public double Ng
      {
         get
         {
            return (getVarD("Ng"));
         }
         set
         {
            setVar("Ng", Math.Round(value, 2));
         }
      }
      // azione variabile
      [SdMAttribute(uSdM.kN, uSdM.kN), DisplayName("Azione variabile"), Description("Azione variabile sul tirante"), Category("C) Azioni")]
      public double Nq
      {
         get
         {
            return (getVarD("Nq"));
         }
         set
         {
            setVar("Nq", Math.Round(value, 2));
         }
      }
      // azione calcolata combinazione
      [SdMAttribute(uSdM.kN, uSdM.kN), DisplayName("Azione"), Description("Azione di calcolo sul tirante"), Category("C) Azioni")]
      public double Nt
      {
         get
         {
            // Read-only here; recalc sets it from Ng and Nq using the chosen combination's
            // factors.
            return (getVarD("Nt"));
         }
      }
      //
      //*******************************************************************************************
      // Pannello D1)
      //*******************************************************************************************
      //
      // Diametro del perforo
      [SdMAttribute(uSdM.mm, uSdM.inch), DisplayName("Diametro perforazione"), Description("Diametro della perforazione"), Category(catAderenzaMT)]
      public double D
      {
         get
         {
            return (getVarD("D"));
         }
         set
         {
            // Unlike most inputs, D is stored without rounding; Csi3, Csi4, Dcorr, gamma_tipotir
            // and delta_tipotir are also stored exactly as entered.
            setVar("D", value);

         }
      }
      // Coeff. alfa (abachi Bustamante e Doix)
      [DisplayName("Coeff.alfa"),
       Description("Coeff. alfa (abachi Bustamante e Doix)"), Category(catAderenzaMT)]
      public double alfa
      {
         get
         {
            return (getVarD("alfa"));
         }
         set
         {
            setVar("alfa", Math.Round(value, 2));

         }
      }
      // Diametro di calcolo
      [SdMAttribute(uSdM.mm, uSdM.inch), DisplayName("Diametro di calcolo"), Description("Diametro di calcolo"), Category(catAderenzaMT)]
      public double Ds
      {
         get
         {
            // Recomputed and stored on each read as D × alfa rounded to two decimals, so D = 150
            // and alfa = 1.2 give 180; recalc reads it to pass to Tiranti.
            return (setVarD("Ds", Math.Round(D * alfa, 2)));
         }
      }

      // Coeff. Correlazione Csi3
      [DisplayName("Coeff. Correlazione Csi3"),
       Description("Coeff. Correlazione Csi3 per numero verticali indagate"), Category(catAderenzaMT)]
      public double Csi3
      {
         get
         {
            return (getVarD("Csi3"));
         }
         set
         {
            setVar("Csi3", value);
            
         }
      }
      // Coeff. Correlazione Csi4
      [DisplayName("Coeff. Correlazione Csi4"),
       Description("Coeff. Correlazione Csi4 per numero verticali indagate"), Category(catAderenzaMT)]
      public double Csi4
      {
         get
         {
            return (getVarD("Csi4"));
         }
         set
         {
            setVar("Csi4", value);

         }
      }
      // Lunghezza minima
      [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Lunghezza minima"),
       Description("Lunghezza min verifica aderenza malta-terreno"), Category(catAderenzaMT)]
      public double L1
      {
         get
         {
            // L1, L2, L3 and Lmin have no setters and change only when recalc gets as far as their
            // own calc_ call.
            return (getVarD("L1"));
         }
      }
      //
      //*******************************************************************************************
      //
      // Pannello D2)
      //
      // Diametro del corrugato
      [SdMAttribute(uSdM.mm, uSdM.inch), DisplayName("Diametro corrugato"), Description("Diametro del corrugato"), Category(catAderenzaMC)]
      public double Dcorr
      {
         get
         {
            return (getVarD("Dcorr"));
         }
         set
         {
            setVar("Dcorr", value);

         }
      }
      // Lunghezza minima
      [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Lunghezza minima"),
       Description("Lunghezza min verifica aderenza malta-corrugato"), Category(catAderenzaMC)]
      public double L2
      {
         get
         {
            return (getVarD("L2"));
         }
      }
      //
      //*******************************************************************************************
      // Pannello D3)
      //
      // somma diametri dei trefoli
      [SdMAttribute(uSdM.cm, uSdM.inch), DisplayName("Somma diametri dei trefoli"), Description("Somma dei diametri dei trefoli"), Category(catAderenzaMA)]
      public double d
      {
         get
         {
            // Sum of the strand diameters as d_tref × n_tref, rounded and stored on each read, so
            // 12.5 × 4 gives 50; recalc does not pass it to Tiranti.
            return (setVarD("d", Math.Round(d_tref * n_tref, 2)));
            
         }
      }
      // Coeff. gamma_tipotirante
      [DisplayName("Coeff. gamma"),
       Description("Coeff. correttivo gamma (dipende da tipo trefoli)"), Category(catAderenzaMA)]
      public double gamma_tipotir
      {
         get
         {
            return (getVarD("gamma_tipotir"));
         }
         set
         {
            setVar("gamma_tipotir", value);
         }
      }
      // Coeff. delta_tipotir
      [DisplayName("Coeff. delta"), Description("Coeff. correttivo delta (dipende da numero trefoli)"), Category(catAderenzaMA)]
      public double delta_tipotir
      {
         get
         {
            return (getVarD("delta_tipotir"));
         }
         set
         {
            setVar("delta_tipotir", value);
         }
      }
      // Lunghezza minima
      [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Lunghezza minima"), 
       Description("Lunghezza min verifica aderenza malta-acciaio"),
       Category(catAderenzaMA)]
      public double L3
      {
         get
         {
            return (getVarD("L3"));
         }
      }
      //
      //*******************************************************************************************
      // pannello R) Risultato lunghezza minima
      //
      // Lunghezza minima
      [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Lunghezza"), Description("Lunghezza minima"), Category("R) Lunghezza minima")]
      public double Lmin
      {
         get
         {
            return (getVarD("Lmin"));
         }
      }

      //
      // helper class for the tipotirante enum
      private class objStringConverter : StringConverter
      {
         public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
         {
            // true means show a combobox
            return true;
         }

         public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
         {
            // true will limit to list. false will show the list, but allow free-form entry
            return true;
         }

         /// <summary>
         /// Supplies _ListofTipoTirante only when the edited property is named TipoTirante; any
         /// other property using this converter gets null.
         /// </summary>
         public override TypeConverter.StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
         {
            // funzione ereditata
            if (context.PropertyDescriptor.Name.Equals("TipoTirante"))
            {
               return new StandardValuesCollection(_ListofTipoTirante);
            }
            else
               return null;
         }
      }
   }
}
