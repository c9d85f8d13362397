namespace selbeZa
{
   /// <summary>
   /// Steel section type. It adds only its name, list name and type code to zenlelixObject.
   /// </summary>
   public class zenlelixProfilato : zenlelixObject
   {
      public zenlelixProfilato(zenlelixComponent component)
         : base(component, 0)
      { }

      public zenlelixProfilato(zenlelixComponent component, int index)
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

      public override int zenlelixType()
      {
         return 283;
      }
      #endregion
   }
}
