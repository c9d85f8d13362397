/*
 * Rebuilds per-category totals of the computo as objects of type 189. Each category (type 121)
 * sums quantity × unit price over the voci (type 102) whose Categoria equals its Descrizione,
 * pricing each voce from the price list (type 101).
 */
using System;
using System.ComponentModel;


namespace selbeZa
{
  public class csiVoceCategoriaComputo : csiObject
  {
    //Constructors
    public csiVoceCategoriaComputo(csiComponent component)
      : base(component, 0)
    {
    }
    public csiVoceCategoriaComputo(csiComponent component, int index)
      : base(component, index)
    {
      init();
    }
    public csiVoceCategoriaComputo(csiComponent component, int index, bool bInit)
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

      // Defaults are copied from the object returned for this type.
      copyFrom((csiObject)component.getObject(this.csiType()));
    }
    public override void init()
    {
      base.init();
    }

    //Object properties
    public override string objectName()
    {
      return "VoceCategoriaComputo";
    }
    public override string objectListName()
    {
      return "Computo";
    }
    public override int csiType()
    {
      return 189;
    }

    public override int getIcon(int mode)
    {
      return 264;
    }

    // METHODS
    public static void makeComputo(csiComponent component, int mode)
    {

      component.addCommentMessage("Creazione computo per categorie");
      // Earlier category totals are cleared first, so repeated calls do not duplicate them.
      component.clearData(189);
      int nCategorieCount = component.getDataCount(121);
      for (int i = 1; i <= nCategorieCount;i++ )
      {
        double aVoceImporto = 0;
        csiCategoriaComputo categoriaComputo =
          (csiCategoriaComputo)component.getObject(121, i);
        csiObject[] aVociArray =
          component.getObjects(102, "Categoria", categoriaComputo.Descrizione);
        csiVoceCategoriaComputo voceCategoria;

        if (!Object.Equals(aVociArray, null))
        {
          for (int j = 1; j <= aVociArray.Length; j++)
          {
            csiVoceComputo aVoce = (csiVoceComputo)aVociArray[j - 1];
            double aValore = 0;
            csiVoceElencoPrezzi prezzo = (csiVoceElencoPrezzi)component.getObject(
              101, "Articolo", aVoce.Articolo);
            // A voce whose article has no price-list entry contributes 0.
            if (!Object.Equals(prezzo, null))
            {
              aValore = prezzo.Prezzo;
            }
            aVoceImporto += aVoce.Quantita * aValore;
          }
        }
        // Categories with a zero total get no row. For example, voci 2×10 and 3×5 give 35 and
        // create a row; a category with no voci creates none.
        if (aVoceImporto != 0)
        {
          voceCategoria = new csiVoceCategoriaComputo(component);
          voceCategoria.createDataRow();
          voceCategoria.setDefault();
          voceCategoria.Categoria = categoriaComputo.Descrizione;
          voceCategoria.setVar("Importo", aVoceImporto);
          component.addNewObject(voceCategoria);
        }
      }
      component.addCommentMessage("generate " + component.getDataCount(189) + " voci");
    }


    //Properties
    [Description("Oggetto proprietario del riferimento"), Position(0, 0, 0), Browsable(false)]
    public string objLink
    {
      get
      {
        return getVarS("objLink");
      }
      set
      {
        setVar("objLink", value);
      }
    }
    
    [Description("Categoria")]
    [Category("A) Generale")]
    public string Categoria
    {
      get { return getVarS("Categoria"); }
      set { this.setVar("Categoria", value); }
    }

    [Description("Importo")]
    [Category("A) Generale")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Importo
    {
      get { return this.getVarD("Importo"); }
    }

  }
}
