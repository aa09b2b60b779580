using System;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
   /// <summary>
   /// The airship interior: views, the component grid, crafting and the inventory.
   /// </summary>
   public class InteriorTests
   {
      private static void Board( int view )
      {
         NewGame();
         Press( ConsoleKey.E );
         Repeat( view, ConsoleKey.V );
      }

      [Fact]
      public void VCyclesViewsAndOEAndPLeave()
      {
         Board( 3 );
         Assert.Equal( 2, GameState.perspective );
         Assert.Equal( 0, GameState.dirigibleView );
         Press( ConsoleKey.O );
         Assert.Equal( 1, GameState.perspective );
         Press( ConsoleKey.E );
         Press( ConsoleKey.E );
         Assert.Equal( 1, GameState.perspective );
         Press( ConsoleKey.E );
         Press( ConsoleKey.P );
         Assert.Equal( 4, GameState.perspective );
      }

      [Fact]
      public void GridMarkerStaysOnTheSlotsAndUUninstalls()
      {
         Board( 1 );
         Repeat( 4, ConsoleKey.RightArrow, ConsoleKey.DownArrow );
         Assert.Equal( 5, GameState.componentMarker );
         Press( ConsoleKey.U );
         Assert.Equal( "Nothing to uninstall", ProgramState.message );

         Press( ConsoleKey.UpArrow );
         Press( ConsoleKey.U );
         Assert.Equal( 0, GameState.components[ 2 ] );
         Assert.Equal( 1, InventoryUtil.GetAmount( GameState.inventory, 63 ) );

         GameState.components[ 2 ] = 6;
         Press( ConsoleKey.C );
         Assert.Same( Constant.FURNACE_CRAFTING_MENU, GameState.craftingMenu );
      }

      [Fact]
      public void CraftingTakesAllResourcesOrNoneAndDevModeTakesNone()
      {
         Board( 1 );
         GameState.components[ 0 ] = 5;
         Press( ConsoleKey.Spacebar );
         Press( ConsoleKey.Spacebar );
         Assert.Equal( 9, InventoryUtil.GetAmount( GameState.inventory, 50 ) );
         Assert.Equal( 4, InventoryUtil.GetAmount( GameState.inventory, 51 ) );

         // The propeller needs iron too: nothing is taken.
         Press( ConsoleKey.UpArrow );
         Press( ConsoleKey.UpArrow );
         Assert.Equal( 1, GameState.craftingOption );
         Press( ConsoleKey.Spacebar );
         Assert.Equal( "Not enough resources", ProgramState.message );
         Assert.Equal( 4, InventoryUtil.GetAmount( GameState.inventory, 51 ) );

         ProgramState.devMode = true;
         Press( ConsoleKey.Spacebar );
         ProgramState.devMode = false;
         Assert.Equal( 1, InventoryUtil.GetAmount( GameState.inventory, 61 ) );
         Assert.Equal( 4, InventoryUtil.GetAmount( GameState.inventory, 51 ) );

         Press( ConsoleKey.L );
         Assert.Null( GameState.craftingMenu );
      }

      [Fact]
      public void InventorySlotsWrapAndIInstallsIntoTheFirstFreeSlot()
      {
         Board( 2 );
         Press( ConsoleKey.UpArrow );
         Assert.Equal( 15, GameState.currentInventorySlot );
         Repeat( 5, ConsoleKey.DownArrow );
         Press( ConsoleKey.I );
         Assert.Equal( 5, GameState.components[ 4 ] );
         Assert.Equal( 0, InventoryUtil.GetAmount( GameState.inventory, 65 ) );

         Press( ConsoleKey.DownArrow );
         GameState.components[ 5 ] = 1;
         Press( ConsoleKey.I );
         Assert.Equal( "No free component slot", ProgramState.message );
         Assert.Equal( 1, InventoryUtil.GetAmount( GameState.inventory, 66 ) );
      }

      [Fact]
      public void RDropsAtTheMarkerByTheGround()
      {
         Board( 2 );
         int x = GameState.playerX, z = GameState.playerZ;
         GameState.onMap[ x, z ] = 0;
         InventoryUtil.Give( GameState.inventory, 55, 10 );

         // Ground, slot (log, ore, stone, earth, iron), the ground after and what lies there.
         int[,] cases = { { 1, 0, 1, 0 }, { 1, 2, 2, 0 }, { 2, 3, 5, 0 }, { 10, 1, 10, 0 }, { 7, 6, 7, 0 }, { 3, 6, 3, 55 } };
         for ( int i = 0; i < cases.GetLength( 0 ); i++ )
         {
            GameState.groundMap[ x, z ] = (byte) cases[ i, 0 ];
            GameState.currentInventorySlot = cases[ i, 1 ];
            short item = GameState.inventory[ cases[ i, 1 ], 0 ];
            int amount = InventoryUtil.GetAmount( GameState.inventory, item );
            Press( ConsoleKey.R );
            Assert.Equal( cases[ i, 2 ], GameState.groundMap[ x, z ] );
            Assert.Equal( cases[ i, 3 ], GameState.onMap[ x, z ] );
            Assert.Equal( amount - 1, InventoryUtil.GetAmount( GameState.inventory, item ) );
         }

         // A covered tile and an empty slot are refused.
         Press( ConsoleKey.R );
         Assert.Equal( "The ground is not clear", ProgramState.message );
         GameState.onMap[ x, z ] = 0;
         GameState.currentInventorySlot = 7;
         Press( ConsoleKey.R );
         Assert.Equal( "Nothing to drop", ProgramState.message );
         Assert.Equal( 0, GameState.onMap[ x, z ] );
      }

      [Fact]
      public void TakeCrossesSlotsEmptyingThemAndGiveStacksOrTakesTheFirstEmptySlot()
      {
         short[,] inventory = { { 0, 0 }, { 51, 2 }, { 51, 3 } };
         InventoryUtil.Give( inventory, 51, 2 );
         InventoryUtil.Give( inventory, 50 );
         Assert.Equal( new short[,] { { 50, 1 }, { 51, 4 }, { 51, 3 } }, inventory );
         InventoryUtil.Take( inventory, 51, 5 );
         Assert.Equal( new short[,] { { 50, 1 }, { 0, 0 }, { 51, 2 } }, inventory );
      }
   }
}
