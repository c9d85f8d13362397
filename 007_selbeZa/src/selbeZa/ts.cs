namespace selbeZa
{
    /// <summary>
    /// icone delle categorie, del comune e degli elementi dei temi (selbeZa.cs), con i numeri delle
    /// loro copie zenlelixCategoria*.cs, zenlelixComune.cs e zenlelixElementoTema.cs
    /// </summary>
    public enum ts
    {
        reOTYP_ICON_CATEGORIEANAGRAFICA = 1037,
        reOTYP_ICON_ELEMENTOTEMA = 1062,
        reOTYP_ICON_COMUNE = 1189,
        reOPENGL_THEME_COLORACTIVATE = 1283,
        reOPENGL_THEME_COLORDEACTIVATE = 1284
    }
}
