/*
 * Describes a contract ("Appalto") as a single-instance csiObject. Each field is stored by name
 * through getVarS, getVarD or getVarI and setVar, and is shown in a property grid. The five people
 * and company fields carry edsFindObjectEditor. For those same five names, find opens a list
 * editor over csiAnagrafica records and returns the chosen Nominativo. Stato is restricted to the
 * three values in _ListofStato by AppaltoStringConverter, which supplies that list only for
 * csiAppalto.Stato.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using csiPatch;

namespace selbeZa
{
   /// <summary>
   /// Every property reads and writes a variable whose key string equals the property's own name,
   /// and find compares varname against those same strings, so changing a key means changing it in
   /// both places.
   /// </summary>
   public class csiAppalto : csiObject
   {
      /// <summary>
      /// Order matters: index 0 is the fallback the Stato getter passes to getCheckString, the
      /// converter offers this array as it stands, and the RefKey text on Stato repeats the same
      /// three values in the same order.
      /// </summary>
      public static string[] _ListofStato = { "iniziato", "concluso", "sospeso" };

      /// <summary>
      /// Category shared by every property, so all fields appear in one property-grid group.
      /// </summary>
      const string catGenerale = "A) Generale";

      /// <summary>
      /// Passes index 0 and, unlike the two-argument constructor, does not call init().
      /// </summary>
      public csiAppalto(csiComponent component) : base(component, 0) {}
      public csiAppalto(csiComponent component, int index) : base(component, index)
      {
         init();
      }
      public override void setDefault()
      {
         base.setDefault();
      }
      public override void init()
      {
         base.init();
      }
      public override string objectName()
      {
         return "Appalto";
      }
      public override string objectListName()
      {
         return "Appalti";
      }
      public override int csiType()
      {
         return 355;
      }
      public override int getIcon(int mode)
      {
         return 264;
      }
      // controlla che esista un solo appalto
      public override bool isSingle()
      {
         return true;
      }
      /// <summary>
      /// Builds a new empty dictionary on each call, so this object contributes no commands of its
      /// own.
      /// </summary>
      public override Dictionary<string, csiActionCommand> getCommands()
      {
         Dictionary<string, csiActionCommand> _cmd = new Dictionary<string, csiActionCommand>();
         return _cmd;
      }
      [DescriptionAttribute("Titolo")]
      [CategoryAttribute(catGenerale)]
      public string Titolo
      {
         get
         {
            return this.getVarS("Titolo");
         }
         set
         {
            this.setVar("Titolo", value);
         }
      }
      // richiama l'editor di testo multilinea per Descrizione
      [EditorAttribute(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [TypeConverter(typeof(selbeZa.edsMultilineStringConverter))]
      [DescriptionAttribute("Descrizione")]
      [CategoryAttribute(catGenerale)]
      public string Descrizione
      {
         get
         {
            return this.getVarS("Descrizione");
         }
         set
         {
            this.setVar("Descrizione", value);
         }
      }
      // richiama l'editor per la lista di filtraggio
      [EditorAttribute(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [DescriptionAttribute("Committente")]
      [CategoryAttribute(catGenerale)]
      public string Committente
      {
         get
         {
            return this.getVarS("Committente");
         }
         set
         {
            this.setVar("Committente", value);
         }
      }
      // richiama l'editor per la lista di filtraggio
      [EditorAttribute(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [DescriptionAttribute("Progettista")]
      [CategoryAttribute(catGenerale)]
      public string Progettista
      {
         get
         {
            return this.getVarS("Progettista");
         }
         set
         {
            this.setVar("Progettista", value);
         }
      }
      // richiama l'editor per la lista di filtraggio
      [EditorAttribute(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [DescriptionAttribute("Responsabile del procedimento")]
      [CategoryAttribute(catGenerale)]
      public string RespProcedimento
      {
         get
         {
            return this.getVarS("RespProcedimento");
         }
         set
         {
            this.setVar("RespProcedimento", value);
         }
      }
      // richiama l'editor per la lista di filtraggio
      [EditorAttribute(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [DescriptionAttribute("Direttore dei lavori")]
      [CategoryAttribute(catGenerale)]
      public string DirettoreLavori
      {
         get
         {
            return this.getVarS("DirettoreLavori");
         }
         set
         {
            this.setVar("DirettoreLavori", value);
         }
      }
      // richiama l'editor per la lista di filtraggio
      [EditorAttribute(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [DescriptionAttribute("Impresa esecutrice")]
      [CategoryAttribute(catGenerale)]
      public string Impresa
      {
         get
         {
            return this.getVarS("Impresa");
         }
         set
         {
            this.setVar("Impresa", value);
         }
      }
      /// <summary>
      /// Stored as a double through getVarD, with no rounding or sign check in the setter.
      /// </summary>
      [DescriptionAttribute("Importo lavori")]
      [CategoryAttribute(catGenerale)]
      public double Importo
      {
         get
         {
            return this.getVarD("Importo");
         }
         set
         {
            this.setVar("Importo", value);
         }
      }
      [DescriptionAttribute("Costo medio manodopera")]
      [CategoryAttribute(catGenerale)]
      public double CostoManodopera
      {
         get
         {
            return this.getVarD("CostoManodopera");
         }
         set
         {
            this.setVar("CostoManodopera", value);
         }
      }
      /// <summary>
      /// Read through getVarI, so it holds whole days only.
      /// </summary>
      [DescriptionAttribute("Numero di uomini giorno")]
      [CategoryAttribute(catGenerale)]
      public int UominiGiorno
      {
         get
         {
            return this.getVarI("UominiGiorno");
         }
         set
         {
            this.setVar("UominiGiorno", value);
         }
      }
      /// <summary>
      /// Per its description this is 365 divided by the useful days, so the 1.55 quoted there gives
      /// 365 / 1.55 ≈ 235 useful days a year.
      /// </summary>
      [DescriptionAttribute("Rapporto tra i giorni totali nell'anno(365) e quelli effettivamente utili. Default=1.55")]
      [CategoryAttribute(catGenerale)]
      public double CoeffGiorniUtili
      {
         get
         {
            return this.getVarD("CoeffGiorniUtili");
         }
         set
         {
            this.setVar("CoeffGiorniUtili", value);
         }
      }
      /// <summary>
      /// The getter passes "iniziato" (_ListofStato[0]) as the fallback to getCheckString, and the
      /// converter limits grid input to the three listed values.
      /// </summary>
      [DescriptionAttribute("Stato")]
      [CategoryAttribute(catGenerale)]
      [TypeConverter(typeof(AppaltoStringConverter)), Position(5), RefKey(1, "iniziato;concluso;sospeso")]
      public string Stato
      {
         get
         {
            return this.getCheckString("Stato", _ListofStato[0]);
         }
         set
         {
            this.setVar("Stato", value);
         }
      }
      [DescriptionAttribute("Avanzamento [%]")]
      [CategoryAttribute(catGenerale)]
      [Position(6)]
      public double Avanzamento
      {
         get
         {
            return this.getVarD("Avanzamento");
         }
         set
         {
            this.setVar("Avanzamento", value);
         }
      }

      /// <summary>
      /// Only the five person and company fields open the list editor; any other varname gets its
      /// incoming value back unchanged.
      /// </summary>
      public override string find(Object sender, string varname, string value)
      {
         if (varname.Equals("Committente") || varname.Equals("Progettista") || varname.Equals("RespProcedimento") || varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
         {
            // The selection must be a csiAnagrafica or null, because a direct cast throws on any
            // other type.
            csiAnagrafica _anagra = (csiAnagrafica)csiActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista anagrafica", 100, "", true);
            // A null selection yields an empty string rather than the old value; otherwise the
            // record's Nominativo is returned, e.g. choosing a record for "Impresa" returns that
            // record's Nominativo.
            return !object.Equals(_anagra, null) ? _anagra.Nominativo : "";
         }
         return value;
      }
   }
   /// <summary>
   /// Makes the grid show Stato as a closed drop-down: standard values are supported and exclusive,
   /// so free text is not offered.
   /// </summary>
   public class AppaltoStringConverter : StringConverter {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
         return true;
      }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
         return true;
      }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
         // Matches by type name and property name as strings, so renaming csiAppalto or Stato
         // stops the list from appearing; any other property gets null, meaning no list. The
         // context and its PropertyDescriptor must be non-null here.
         if (context.PropertyDescriptor.ComponentType.Name == "csiAppalto" && context.PropertyDescriptor.Name == "Stato")
            return new StandardValuesCollection(csiAppalto._ListofStato);
         return null;
      }
   }

}
