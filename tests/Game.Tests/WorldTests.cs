using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
   /// <summary>
   /// Generate, Play and Esc, and the save file behind them.
   /// </summary>
   public class WorldTests
   {
      [Fact]
      public void GenerateMakesAndSavesAWorldThatPlayStartsAtTheFirstTown()
      {
         Start();
         ProgramState.mode = 3;
         Press( ConsoleKey.G );
         Assert.Equal( "Generating a new world", ProgramState.message );
         WriteUtil.generationThread.Wait();
         Press( ConsoleKey.G );
         for ( int i = 0; i < 500 && !ProgramState.worldExists; i++ )
         {
            Frames( 1, 20 );
         }
         Assert.True( ProgramState.worldExists );

         Press( ConsoleKey.P );
         Assert.Equal( 5, ProgramState.mode );
         Assert.Equal( 1, GameState.perspective );
         Assert.Equal( 0, GameState.playerY );
         Assert.Equal( 0, GameState.hoveringOverTown );
         Assert.Equal( 9, GameState.groundMap[ GameState.playerX, GameState.playerZ ] );
         Assert.True( GameState.lastActiveTile > 0 );
         Assert.Equal( 7, GameState.groundMap[ GameState.activeTiles[ 0, 0 ], GameState.activeTiles[ 0, 1 ] ] );
      }

      [Fact]
      public void PlayIsRefusedWithoutAWorldAndWarnsOnADamagedOne()
      {
         Start();
         ProgramState.mode = 4;
         Press( ConsoleKey.P );
         Assert.Equal( 4, ProgramState.mode );

         NewGame();
         Press( ConsoleKey.Escape );
         SpinWait.SpinUntil( () => WriteUtil.saveThread.IsCompleted );
         using ( FileStream save = File.OpenWrite( ReadUtil.SAVE_FILE ) )
         {
            save.SetLength( save.Length - 1 );
         }
         Start( true );
         ProgramState.mode = 4;
         Press( ConsoleKey.P );
         Assert.Equal( 4, ProgramState.mode );
         Assert.True( ProgramState.messageIsWarning );
      }

      [Fact]
      public void EscSavesWhatChangedAndPlayBringsItBack()
      {
         NewGame();
         int x = GameState.playerX + 3, z = GameState.playerZ;
         GameState.onMap[ x, z ] = 51;
         GameUtil.SetBlimp( 2 );
         GameState.components[ 11 ] = 5;
         GameState.inventory[ 15, 0 ] = 55;
         GameState.inventory[ 15, 1 ] = 7;
         GameState.playerAvatar.name = "Ann";

         Press( ConsoleKey.Escape );
         Assert.Equal( 4, ProgramState.mode );
         Press( ConsoleKey.G );
         Assert.Equal( TaskStatus.Created, WriteUtil.generationThread.Status );
         SpinWait.SpinUntil( () => WriteUtil.saveThread.IsCompleted );

         GameState.onMap[ x, z ] = 0;
         Press( ConsoleKey.P );
         Assert.Equal( 5, ProgramState.mode );
         Assert.Equal( 51, GameState.onMap[ x, z ] );
         Assert.Equal( 2, GameState.playerBlimp );
         Assert.Equal( 5, GameState.components[ 11 ] );
         Assert.Equal( 7, InventoryUtil.GetAmount( GameState.inventory, 55 ) );
         Assert.Equal( "Ann", GameState.playerAvatar.name );
      }
   }
}
