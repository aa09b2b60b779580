/*
 * Animates the credits splash and then hands over to the next program mode. One of two phases
 * advances every 30 ms. When both images have left the screen, the mode becomes 4 if a world
 * exists or 3 if not. Any key sets mode 4 straight away.
 */
using System;

namespace Game
{
   internal class SplashProcessor
   {
      private long lastMoveTime;

      private Input input;

      private Random random = new Random();

      public SplashProcessor( Input input )
      {
         this.input = input;

         ReadUtil.CheckForSaveFile();
      }

      public void Process()
      {
         if ( input.GetAnyKey() )
         {
            ProgramState.mode = 4;
         }

         long ticks = ProgramUtil.GetMillis();
         if ( ticks < lastMoveTime + 30 )
         {
            return;
         }

         // Phase one slides the first image left 4 pixels per step until it reaches minus
         // midScreenX; the second image is held at the centre.
         if ( ProgramState.creditsSplashPosition1 > -ProgramState.midScreenX )
         {
            ProgramState.creditsSplashPosition2 = ProgramState.midScreenX;
            ProgramState.creditsSplashPosition1 -= 4;
         }
         else if ( ProgramState.creditsSplashPosition1 <= -ProgramState.midScreenX )
         {
            // Phase two runs once the first image is off-screen. Each step zeroes 300 random cells
            // of fadeImage within midScreenX columns and the screen height (Random.Next(n) gives 0
            // to n - 1), and slides the second image 8 pixels left until it also reaches minus
            // midScreenX.
            if ( ProgramState.creditsSplashPosition2 > -ProgramState.midScreenX )
            {
                for ( int i = 0; i < 300; i++ )
                {
                    GameState.fadeImage[ random.Next( ProgramState.midScreenX ), random.Next( ProgramState.screenHeight ) ] = 0;
                }
                ProgramState.creditsSplashPosition2 -= 8;
            }
            else if ( ProgramState.worldExists )
            {
               ProgramState.mode = 4;
            }
            else
            {
               ProgramState.mode = 3;
            }
         }

         lastMoveTime = ticks;
      }
   }
}
