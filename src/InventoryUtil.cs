namespace Game
{
   /// <summary>
   /// Counts, takes and gives items in an inventory of rows of item and amount.
   /// </summary>
   internal class InventoryUtil
   {
      public static int GetAmount( short[,] inventory, short item )
      {
         int amount = 0;
         for ( int i = 0; i < inventory.GetLength( 0 ); i++ )
         {
            if ( inventory[ i, 0 ] == item )
            {
               amount += inventory[ i, 1 ];
            }
         }
         return amount;
      }

      /// <summary>
      /// Takes from every slot that holds the item until the amount is taken; a slot that reaches
      /// 0 is emptied.
      /// </summary>
      public static void Take( short[,] inventory, short item, int amount = 1 )
      {
         for ( int i = 0; i < inventory.GetLength( 0 ) && amount > 0; i++ )
         {
            if ( inventory[ i, 0 ] == item )
            {
               int taken = System.Math.Min( amount, inventory[ i, 1 ] );
               inventory[ i, 1 ] -= (short) taken;
               amount -= taken;
               if ( inventory[ i, 1 ] == 0 )
               {
                  inventory[ i, 0 ] = 0;
               }
            }
         }
      }

      /// <summary>
      /// Gives onto the slot that holds the item, else onto the first empty one.
      /// </summary>
      public static void Give( short[,] inventory, short item, int quantity = 1 )
      {
         int slot = -1;
         for ( int i = 0; i < inventory.GetLength( 0 ); i++ )
         {
            if ( inventory[ i, 0 ] == item )
            {
               slot = i;
               break;
            }
            if ( slot == -1 && inventory[ i, 0 ] == 0 )
            {
               slot = i;
            }
         }

         // A full inventory has no slot for a new item.
         if ( slot > -1 )
         {
            inventory[ slot, 0 ] = item;
            inventory[ slot, 1 ] += (short) quantity;
         }
      }
   }
}
