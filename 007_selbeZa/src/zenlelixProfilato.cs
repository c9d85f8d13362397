namespace selbeZa
{
   /// <summary>
   /// Steel section type. It adds only its name, list name and type code to csiObject.
   /// </summary>
   public class csiProfilato : csiObject
   {
      public csiProfilato(csiComponent component)
         : base(component, 0)
      { }

      public csiProfilato(csiComponent component, int index)
         : base(component, index)
      { }

      #region override
      public override string objectName()
      {
         return "Profilato";
      }

      public override string objectListName()
      {
         return "Profilati";
      }

      public override int csiType()
      {
         return 283;
      }
      #endregion
   }
}
