/*
 * Turns key input into the player's velocities while flying, unless GameState.manipulate is set.
 * Horizontal control, in 0.1 steps up to the current blimp's limits, needs the player at height 2
 * or more with components 1 and 2 present; lower down, the horizontal velocities are zeroed.
 * Vertical movement depends on component 3. When the player is still at height 1 or below, c
 * enters a town and u on ground tile 9 changes the blimp.
 */
namespace Game
{
   internal class FlyingProcessor
   {
      private Beeper beeper;
      private Input input;

      public FlyingProcessor( Input input, Beeper beeper )
      {
         this.input = input;
         this.beeper = beeper;
      }

      public void Process()
      {
         if ( !GameState.manipulate )
         {
            ProcessFlying();
         }
      }

      private void ProcessFlying()
      {
         if ( GameState.playerY >= 2 )
         {
            if ( GameUtil.ComponentIsPresent( 1 ) && GameUtil.ComponentIsPresent( 2 ) )
            {
               // Each press adds or removes 0.1 only while the result stays within plus or minus
               // the limit for the current blimp type, indexed by GameState.playerBlimp. A right
               // press is refused once velocity plus 0.1 would pass the limit.
               if ( input.leftKey && GameState.playerVelocityX - 0.1f >= -Constant.MAX_HORIZONTAL_VELOCITIES[ GameState.playerBlimp ] )
               {
                  GameState.playerVelocityX -= 0.1f;
               }

               if ( input.rightKey && GameState.playerVelocityX + 0.1f <= Constant.MAX_HORIZONTAL_VELOCITIES[ GameState.playerBlimp ] )
               {
                  GameState.playerVelocityX += 0.1f;
               }
               
               if ( input.upKey && GameState.playerVelocityZ - 0.1f >= -Constant.MAX_LONGITUDINAL_VELOCITIES[ GameState.playerBlimp ] )
               {
                  GameState.playerVelocityZ -= 0.1f;
               }

               if ( input.downKey && GameState.playerVelocityZ + 0.1f <= Constant.MAX_LONGITUDINAL_VELOCITIES[ GameState.playerBlimp ] )
               {
                  GameState.playerVelocityZ += 0.1f;
               }
            }
            else
            {
               if ( GameState.playerVelocityX > 0.0f )
               {
                  GameState.playerVelocityX -= 0.1f;
               }
               if ( GameUtil.ComponentIsPresent( 4 ) )
               {
                  if ( GameState.playerVelocityX < 0.0f )
                  {
                     GameState.playerVelocityX += 0.1f;
                  }
                  if ( GameState.playerVelocityZ > 0.0f )
                  {
                     GameState.playerVelocityZ -= 0.1f;
                  }
                  if ( GameState.playerVelocityZ < 0.0f )
                  {
                     GameState.playerVelocityZ += 0.1f;
                  }
               }
               else
               {
                  GameState.playerVelocityX = -0.1f;
               }
            }
         }
         else
         {
            // Below height 2 both horizontal velocities are forced to zero each frame, so near the
            // ground only vertical movement remains.
            GameState.playerVelocityX = GameState.playerVelocityZ = 0.0f;
         }

         // vertical velocity

         if ( GameUtil.ComponentIsPresent( 3 ) )
         {
            // Vertical velocity stays within -0.1 to 0.1. With component 3, plus and minus step
            // it, and a climb is refused once playerY reaches GameUtil.GetCeiling(). Without
            // component 3, the velocity steps down toward -0.1 while playerY is above 0.
            if ( input.plusKey && GameState.playerVelocityY + 0.1f <= 0.1f )
            {
               if ( GameState.playerY < GameUtil.GetCeiling() )
               {
                  GameState.playerVelocityY += 0.1f;
               }
            }

            if ( input.minusKey && GameState.playerVelocityY - 0.1f >= -0.1f )
            {
               GameState.playerVelocityY -= 0.1f;
            }
         }
         else
         {
            if ( GameState.playerVelocityY - 0.1f >= -0.1f && GameState.playerY > 0 )
            {
               GameState.playerVelocityY -= 0.1f;
            }
         }

         // Town and blimp actions need the player stationary at height 1 or below. Entering a town
         // needs component 4 and copies hoveringOverTown, where -1 means none, into inSettlement.
         // U on ground tile 9 cycles the blimp type 0, 1, 2, 0.
         if ( !GameUtil.PlayerIsMoving() && GameState.playerY <= 1 )
         {
            if ( input.cKey && GameState.hoveringOverTown > -1 )
            {
               if ( GameUtil.ComponentIsPresent( 4 ) )
               {
                  beeper.BeepAcknowledge();
                  GameState.inSettlement = GameState.hoveringOverTown;
                  GameUtil.SetPerspective( 3 );
               }
               else
               {
                  beeper.BeepError();
                  ProgramUtil.SetWarning( ProgramState.text.GetText( "warnNoAnchor" ) );
               }
            }

            if ( input.uKey && GameState.groundMap[ GameState.playerX, GameState.playerZ ] == 9 )
            {
               beeper.BeepAcknowledge();
               byte blimp = (byte) ( GameState.playerBlimp + 1 );
               if ( blimp > 2 )
               {
                  blimp = 0;
               }
               GameUtil.SetBlimp( blimp );
            }
         }
      }
   }
}
