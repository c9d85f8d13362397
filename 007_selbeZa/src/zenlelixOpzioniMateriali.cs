/*
 * Stores the concrete and steel settings in csiObject's named-variable store and reads them back
 * through getVar and setVar. Picking a concrete type, either by the default in init or through the
 * list editor in find, copies Rck, fck, fctk and Ecm from that csiTipo's parameters, so those four
 * are read-only here. init also refreshes the static steel name list. copyFrom copies the same
 * named variables from another instance, derived values included.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
   public class csiOpzioniMateriali : csiObject
   {
      public const string catCls = "B) Calcestruzzo";
      public static string[] _ListofTipiCalcestruzzo = null;
      public const string catFeB = "C) Acciaio";
      /// <summary>
      /// Static, so one list is shared by every instance; init passes the current array into
      /// fillStringList and stores what it returns.
      /// </summary>
      public static string[] _ListofTipiAcciaio = null;

      #region costructors

      /// <summary>
      /// Uses index 0 and does not call init, so neither the default concrete nor the derived
      /// strength values are set.
      /// </summary>
      public csiOpzioniMateriali(csiComponent component)
         : base(component, 0)
      {
      }

      public csiOpzioniMateriali(csiComponent component, int index)
         : base(component, index)
      {
         init();
      }

      /// <summary>
      /// With bInit false the object is built without init, leaving the stored variables as they
      /// are.
      /// </summary>
      public csiOpzioniMateriali(csiComponent component, int index, bool bInit)
         : base(component, index)
      {
         if (bInit)
            init();
      }
      #endregion

      #region virtual
      public override void init()
      {
         base.init();

         // An empty concrete name falls back to C20_25 before the lookup, so the derived values
         // below come from that type.
         if (Calcestruzzo.Equals(""))
            Calcestruzzo = "C20_25";

         // If the lookup yields null, onChangeCls blanks the four derived values instead of
         // failing.
         onChangeCls(component.getTipo("Calcestruzzi", Calcestruzzo));

         _ListofTipiAcciaio = component.fillStringList(_ListofTipiAcciaio, 208, "Nome", "Categoria", "Materiali.acciai", false);
      }

      public override void setDefault()
      {
         base.setDefault();
      }

      public override string objectName()
      {
         return "OpzioniMateriali";
      }
      /// <summary>
      /// Same code that csiType returns.
      /// </summary>
      public const int ot_type = 3147;
      public override int csiType()
      {
         return 3147;
      }

      public override bool isSingle()
      {
         return true;
      }

      public override int getIcon(int mode)
      {
         return 390;
      }

      public override object getDefaultClass(string tipo)
      {
         // Maps a property name to the class its values are looked up in; any other name is passed
         // to the base.
         if (tipo.Equals("Calcestruzzo"))
            return "Materiali.calcestruzzi";
         else if (tipo.Equals("Acciaio"))
            return "Materiali.acciai";
         else
            return base.getDefaultClass(tipo);
      }
      /// <summary>
      /// For Calcestruzzo and Acciaio, opens a list editor filtered by category. When a type with a
      /// non-empty name is picked, the derived values are refreshed and its name becomes the new
      /// value. On cancel, an empty name or any other varname, the incoming value comes back
      /// unchanged.
      /// </summary>
      public override string find(object sender, string varname, string value)
      {
         if (varname.Equals("Calcestruzzo"))
         {
            csiTipo tc = ((csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Selezionare il calcestruzzo", 262, "Categoria='Calcestruzzi'", true));
            if (tc != null && !tc.Nome.Equals(""))
            {
               onChangeCls(tc);
               return tc.Nome;
            }
            else
               return value;
         }
         else if (varname.Equals("Acciaio"))
         {
            csiTipo ta = ((csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Selezionare il tipo di acciaio", 262, "Categoria='Acciai.ca'", true));
            if (ta != null && !ta.Nome.Equals(""))
            {
               onChangeAcciaio(ta);
               return ta.Nome;
            }
            else
               return value;
         }
         return value;
      }
      public override void copyFrom(csiObject csiObj)
      {
         base.copyFrom(csiObj);

         // csiObj must be a csiOpzioniMateriali. Otherwise om is null and the first setVar
         // throws.
         csiOpzioniMateriali om = csiObj as csiOpzioniMateriali;

         // setVar on Calcestruzzo does not run onChangeCls, so the four derived values are copied
         // explicitly right after it.
         setVar("Calcestruzzo", om.Calcestruzzo);
         setVar("Rck", om.Rck);
         setVar("fck", om.fck);
         setVar("fctk", om.fctk);
         setVar("Ecm", om.Ecm);
         setVar("Esposizione", om.Esposizione);
         setVar("Consistenza", om.Consistenza);
         setVar("Dmax", om.Dmax);
         setVar("CementoMin", om.CementoMin);
         setVar("ACmax", om.ACmax);

         setVar("Acciaio", om.Acciaio);
         setVar("Copriferro", om.Copriferro);
      }
      #endregion

      #region on change
      /// <summary>
      /// Writes the chosen type's parameters into the store under the same names the read-only
      /// properties read. Together with copyFrom, this is the only code here that sets those four
      /// values.
      /// </summary>
      void onChangeCls(csiTipo t)
      {
         if (t != null)
         {
            setVar("Rck", t.getParameter("Rck"));
            setVar("fck", t.getParameter("fck"));
            setVar("fctk", t.getParameter("fctk"));
            setVar("Ecm", t.getParameter("Ecm"));
         }
         else
         {
            setVar("Rck", "");
            setVar("fck", "");
            setVar("fctk", "");
            setVar("Ecm", "");
         }
      }

      void onChangeAcciaio(csiTipo t)
      {
      }

      /// <summary>
      /// Looks the type up by its current name on every call, so it follows any later change of
      /// Calcestruzzo.
      /// </summary>
      public csiTipo getCls()
      {
         return component.getTipo("Calcestruzzi", Calcestruzzo);
      }

      public csiTipo getAcciaio()
      {
         return component.getTipo("Acciai", Acciaio);
      }
      #endregion

      #region properties

      [Description("Calcestruzzo"), Category(csiOpzioniMateriali.catCls)]
      [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Position(-1, 1, 1)]
      public string Calcestruzzo
      {
         get { return getVarS("Calcestruzzo"); }
         // Setting the name here stores it without refreshing Rck, fck, fctk or Ecm; only init and
         // find do that.
         set { setVar("Calcestruzzo", value); }
      }

      [Description("Resistenza caratteristica cubica a compressione"), Category(csiOpzioniMateriali.catCls), Position(-1, 1, 2)]
      public double Rck { get { return getVarD("Rck"); } }

      [Description("Resistenza caratteristica cilindrica a compressione"), Category(csiOpzioniMateriali.catCls), Position(-1, 1, 3)]
      public double fck { get { return getVarD("fck"); } }

      [Description("Resistenza caratteristica cilindrica a trazione"), Category(csiOpzioniMateriali.catCls), Position(-1, 1, 4)]
      public double fctk { get { return getVarD("fctk"); } }

      [Description("Modulo elastico"), Category(csiOpzioniMateriali.catCls), Position(-1, 1, 5)]
      public double Ecm { get { return getVarD("Ecm"); } }

      [Description("Classe di esposizione"), Category(csiOpzioniMateriali.catCls)]
      public string Esposizione
      {
         // Returns an empty string when no exposure class has been stored.
         get { return getCheckString("Esposizione", ""); }
         set { setVar("Esposizione", value); }
      }

      [Description("Classe di consistenza"), Category(csiOpzioniMateriali.catCls)]
      public string Consistenza
      {
         get { return getCheckString("Consistenza", ""); }
         set { setVar("Consistenza", value); }
      }

      [Description("Diametro massimo inerti"), Category(csiOpzioniMateriali.catCls), SdMAttribute(uSdM.mm, uSdM.inch)]
      public double Dmax
      {
         get { return getVarD("Dmax"); }
         set { setVar("Dmax", value); }
      }

      [Description("Quantità minima di cemento per mc"), Category(csiOpzioniMateriali.catCls), SdMAttribute(uSdM.kg, uSdM.kg)]
      public double CementoMin
      {
         get { return getVarD("CementoMin"); }
         set { setVar("CementoMin", value); }
      }

      [Description("Rapporto acqua cemento A/C"), Category(csiOpzioniMateriali.catCls)]
      public double ACmax
      {
         get { return getVarD("ACmax"); }
         set { setVar("ACmax", value); }
      }

      [Description("Tipologia di acciaio"), Category(csiOpzioniMateriali.catFeB)]
      [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Position(-1, 1, 0)]
      public string Acciaio
      {
         // Stores only the name; getAcciaio resolves it against the "Acciai" category when needed.
         get { return getVarS("Acciaio"); }
         set { setVar("Acciaio", value); }
      }

      [Description("Copriferro nominale"), Category(csiOpzioniMateriali.catFeB), SdMAttribute(uSdM.mm, uSdM.inch)]
      public double Copriferro
      {
         get { return getVarD("Copriferro"); }
         set { setVar("Copriferro", value); }
      }

      #endregion
   }
}
