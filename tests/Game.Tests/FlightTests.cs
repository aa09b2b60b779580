using System;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
   /// <summary>
   /// Flying, landing, the airship type and the marker, through GameProcessor.
   /// </summary>
   public class FlightTests
   {
      private static void Climb( int height )
      {
         Press( ConsoleKey.OemPlus, '+' );
         for ( int i = 0; i < 400 && GameState.playerY < height; i++ )
         {
            Frames( 1 );
         }
         Press( ConsoleKey.OemMinus, '-' );
      }

      [Fact]
      public void ArrowsSteerWithinTheTypesLimitsAndTheAirshipMoves()
      {
         NewGame();
         Press( ConsoleKey.RightArrow );
         Assert.Equal( 0.0f, GameState.playerVelocityX );

         Climb( 2 );
         int x = GameState.playerX, z = GameState.playerZ;
         Repeat( 10, ConsoleKey.RightArrow, ConsoleKey.UpArrow );
         Assert.InRange( GameState.playerVelocityX, 0.45f, Constant.MAX_HORIZONTAL_VELOCITIES[ 0 ] );
         Assert.InRange( GameState.playerVelocityZ, -Constant.MAX_LONGITUDINAL_VELOCITIES[ 0 ], -0.25f );
         Frames( 10 );
         Assert.True( GameState.playerX > x + 10 && GameState.playerZ < z - 5 );

         // Without a propeller it brakes to a stop, and without an anchor too it drifts.
         GameState.components[ 0 ] = 0;
         Frames( 10 );
         Assert.False( GameUtil.PlayerIsMoving() );
         GameState.components[ 3 ] = 0;
         Frames( 1 );
         Assert.Equal( -0.1f, GameState.playerVelocityX );
      }

      [Fact]
      public void ClimbingStopsAtTheCeilingAndSinkingAtTheGround()
      {
         NewGame();
         Press( ConsoleKey.OemPlus, '+' );
         Frames( 400 );
         Assert.Equal( 20, GameState.playerY );
         Assert.Equal( 0.0f, GameState.playerVelocityY );

         GameState.components[ 4 ] = 3;
         Press( ConsoleKey.OemPlus, '+' );
         Frames( 400 );
         Assert.Equal( 30, GameState.playerY );

         GameState.components[ 2 ] = GameState.components[ 4 ] = 0;
         Frames( 400 );
         Assert.Equal( 0, GameState.playerY );
         Assert.Equal( 0.0f, GameState.playerVelocityY );
      }

      [Fact]
      public void CLandsInTheTownBelowWithAnAnchorAndEBoards()
      {
         NewGame();
         GameState.components[ 3 ] = 0;
         Press( ConsoleKey.C );
         Assert.Equal( 1, GameState.perspective );
         Assert.Equal( "No anchor to land with", ProgramState.message );

         GameState.components[ 3 ] = 4;
         Press( ConsoleKey.C );
         Assert.Equal( 3, GameState.perspective );
         Assert.Equal( 0, GameState.inSettlement );
         Press( ConsoleKey.E );
         Assert.Equal( 2, GameState.perspective );
         Assert.Equal( -1, GameState.inSettlement );
      }

      [Fact]
      public void UOnAYardCyclesTheTypeAndReturnsComponentsOfLostSlots()
      {
         NewGame();
         Press( ConsoleKey.U );
         Press( ConsoleKey.U );
         Assert.Equal( 2, GameState.playerBlimp );
         GameState.components[ 11 ] = 5;
         GameState.components[ 5 ] = 6;
         Press( ConsoleKey.U );
         Assert.Equal( 0, GameState.playerBlimp );
         Assert.Equal( 0, GameState.components[ 11 ] );
         Assert.Equal( 6, GameState.components[ 5 ] );
         Assert.Equal( 2, InventoryUtil.GetAmount( GameState.inventory, 65 ) );

         Climb( 2 );
         Press( ConsoleKey.U );
         Assert.Equal( 0, GameState.playerBlimp );
      }

      [Fact]
      public void MMovesTheMarkerWithinTheScreenInsteadOfSteering()
      {
         NewGame();
         Climb( 2 );
         Press( ConsoleKey.M );
         Press( ConsoleKey.RightArrow );
         Press( ConsoleKey.DownArrow );
         Assert.Equal( ProgramState.midScreenX + 1, GameState.markerX );
         Assert.Equal( ProgramState.midScreenY + 1, GameState.markerZ );
         Assert.Equal( 0.0f, GameState.playerVelocityX );
         Repeat( 100, ConsoleKey.LeftArrow, ConsoleKey.UpArrow );
         Assert.Equal( 0, GameState.markerX );
         Assert.Equal( 0, GameState.markerZ );

         Press( ConsoleKey.M );
         Press( ConsoleKey.RightArrow );
         Assert.Equal( 0, GameState.markerX );
         Assert.True( GameState.playerVelocityX > 0 );
      }
   }
}
