namespace Game
{
   /// <summary>
   /// One recipe: rows of item and amount taken, and the item and quantity given.
   /// </summary>
   internal class CraftingTemplate
   {
      public short[,] resources;
      public short result;
      public short quantity;
   }
}
