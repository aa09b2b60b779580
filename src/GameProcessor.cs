using System;
using System.Threading.Tasks;

namespace Game
{
   /// <summary>
   /// Runs the game each frame: its own keys, the processor of the perspective, then the movement
   /// step.
   /// </summary>
   internal class GameProcessor
   {
      private Input input;
      private FlyingProcessor flyingProcessor;
      private DirigibleProcessor dirigibleProcessor;
      private CharacterCreationProcessor characterCreationProcessor;

      public GameProcessor( Input input, Beeper beeper )
      {
         this.input = input;
         flyingProcessor = new FlyingProcessor( input, beeper );
         dirigibleProcessor = new DirigibleProcessor( input, beeper );
         characterCreationProcessor = new CharacterCreationProcessor( input, beeper );
      }

      public void Process()
      {
         // The perspective's processor is the one of the frame's start, so a key that changes the
         // perspective is not read again by the new one.
         byte perspective = GameState.perspective;

         ProcessGeneral();

         switch ( perspective )
         {
            case 1:
               flyingProcessor.Process();
               break;
            case 2:
               dirigibleProcessor.Process();
               break;
            case 4:
               characterCreationProcessor.Process();
               break;
         }

         Move();
      }

      private void ProcessGeneral()
      {
         if ( input.escapeKey )
         {
            // A new save starts only when the last one has finished; the menu refuses Generate
            // for about a second.
            if ( WriteUtil.saveThread.IsCompleted )
            {
               WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
            }
            if ( WriteUtil.saveThread.Status == TaskStatus.Created )
            {
               WriteUtil.saveThread.Start();
            }
            ProgramState.savingTick = 10;
            ProgramState.mode = 4;
         }

         if ( input.eKey && ( GameState.perspective == 1 || GameState.perspective == 3 ) )
         {
            GameState.inSettlement = -1;
            GameUtil.SetPerspective( 2 );
         }

         if ( GameState.perspective != 1 )
         {
            return;
         }

         if ( input.mKey )
         {
            GameState.manipulate = !GameState.manipulate;
         }

         // The marker stays on a screen cell.
         if ( GameState.manipulate )
         {
            if ( input.leftKey && GameState.markerX > 0 )
            {
               GameState.markerX--;
            }
            if ( input.rightKey && GameState.markerX < ProgramState.screenWidth - 1 )
            {
               GameState.markerX++;
            }
            if ( input.upKey && GameState.markerZ > 0 )
            {
               GameState.markerZ--;
            }
            if ( input.downKey && GameState.markerZ < ProgramState.screenHeight - 1 )
            {
               GameState.markerZ++;
            }
         }
      }

      /// <summary>
      /// Moves the player by the speeds: not below height 0, not above the ceiling while climbing,
      /// and at least half a screen from the map's edges, so every marker cell is on the map.
      /// </summary>
      private void Move()
      {
         // Speeds change by tenths: kept on whole tenths, float error can't leave a brake stepping
         // between a tenth and nearly zero.
         GameState.playerVelocityX = MathF.Round( GameState.playerVelocityX * 10 ) / 10;
         GameState.playerVelocityY = MathF.Round( GameState.playerVelocityY * 10 ) / 10;
         GameState.playerVelocityZ = MathF.Round( GameState.playerVelocityZ * 10 ) / 10;

         float y = GameState.playerExactY + GameState.playerVelocityY;
         int ceiling = GameUtil.GetCeiling();
         if ( y < 0 || ( y > ceiling && GameState.playerVelocityY > 0 ) )
         {
            y = Math.Clamp( y, 0, ceiling );
            GameState.playerVelocityY = 0;
         }

         float x = Math.Clamp( GameState.playerExactX + GameState.playerVelocityX, ProgramState.midScreenX, Constant.MAP_SIZE - 1 - ProgramState.midScreenX );
         float z = Math.Clamp( GameState.playerExactZ + GameState.playerVelocityZ, ProgramState.midScreenY, Constant.MAP_SIZE - 1 - ProgramState.midScreenY );
         GameUtil.PositionPlayer( x, y, z );
      }
   }
}
