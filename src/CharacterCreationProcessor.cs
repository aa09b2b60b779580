/*
 * Turns one frame of key input into edits of the player avatar on the character creation screen.
 * ProcessForm moves a wrapping cursor over options 0 to 7, kept in
 * GameState.characterCreationOption, and left and right cycle the avatar attribute of the selected
 * option. Option 0 is the name, which is edited through ProgramState.typedString while
 * ProgramState.typing is set. The private lastMenuOption lets the code notice when the cursor
 * lands on or leaves option 0. ProcessGeneral runs after the form and only reacts to the c key.
 */
namespace Game
{
   internal class CharacterCreationProcessor
   {
      private Beeper beeper;
      private Input input;

      /// <summary>
      /// Starts at -1, which no option equals, so the first ProcessForm call always counts as a
      /// cursor move; if the stored option is 0 at that point, name typing starts at once.
      /// </summary>
      private short lastMenuOption = -1;

      public CharacterCreationProcessor( Input input, Beeper beeper )
      {
         this.input = input;
         this.beeper = beeper;
      }

      /// <summary>
      /// Called once per frame; the form keys are handled before ProcessGeneral, which looks only
      /// at the c key.
      /// </summary>
      public void Process()
      {
         ProcessForm();
         ProcessGeneral();
      }

      private void ProcessForm()
      {
         // Works on a local copy of the option and writes it back only when it changed, which is
         // what lets the comparison with lastMenuOption below detect entering and leaving the name
         // field.
         short currentMenuOption = GameState.characterCreationOption;
         bool selectingMenuOption = false;
         bool unselectingMenuOption = false;

         // Seeds the typing buffer from the avatar's name when it is null, so committing option 0
         // before anything is typed writes back the existing name.
         if ( ProgramState.typedString == null )
         {
            ProgramState.typedString = GameState.playerAvatar.name;
         }

         // Up wraps from option 0 to 7, and from 3 gives 2. If up and down (or Enter) are pressed
         // in the same frame, they cancel out, though each one beeps.
         if ( input.upKey )
         {
            beeper.BeepAcknowledge();
            if ( currentMenuOption > 0 )
            {
               currentMenuOption--;
            }
            else
            {
               currentMenuOption = 7;
            }
         }

         // Enter advances exactly like the down key, so it also confirms a typed name by moving
         // the cursor from 0 to 1; down or Enter at 7 wraps to 0.
         if ( input.downKey || input.enterKey )
         {
            beeper.BeepAcknowledge();
            if ( currentMenuOption < 7 )
            {
               currentMenuOption++;
            }
            else
            {
               currentMenuOption = 0;
            }
         }

         // Only a real move is acted on. Moving onto 0 loads the avatar name into the buffer and
         // turns typing on. Moving from 0 to any other option passes the buffer through
         // GameUtil.SanitizeName, stores the result as the name and turns typing off. The name is
         // written back only on such a move off option 0.
         if ( lastMenuOption != currentMenuOption )
         {
            if ( currentMenuOption == 0 )
            {
               selectingMenuOption = true;
            }
            if ( lastMenuOption == 0 && currentMenuOption != 0 )
            {
               unselectingMenuOption = true;
            }

            lastMenuOption = currentMenuOption;
            GameState.characterCreationOption = currentMenuOption;

            if ( selectingMenuOption )
            {
               ProgramState.typedString = GameState.playerAvatar.name;
               ProgramState.typing = true;
            }
            else if ( unselectingMenuOption )
            {
               GameState.playerAvatar.name = GameUtil.SanitizeName( ProgramState.typedString );
               ProgramState.typing = false;
            }
         }

         // Left steps the selected attribute back one value with wraparound. Option 0 has no case,
         // so left on the name field only beeps. Hair and eye types run from 0 to 1 and mouth type
         // from 0 to 4, so left on a mouth type of 0 gives 4.
         if ( input.leftKey )
         {
            beeper.BeepAcknowledge();
            switch ( GameState.characterCreationOption )
            {
               case 1:
                  if ( GameState.playerAvatar.hairType > 0 )
                  {
                     GameState.playerAvatar.hairType--;
                  }
                  else
                  {
                     GameState.playerAvatar.hairType = 1;
                  }
                  break;
               case 2:
                  if ( GameState.playerAvatar.eyeType > 0 )
                  {
                     GameState.playerAvatar.eyeType--;
                  }
                  else
                  {
                     GameState.playerAvatar.eyeType = 1;
                  }
                  break;
               case 3:
                  if ( GameState.playerAvatar.mouthType > 0 )
                  {
                     GameState.playerAvatar.mouthType--;
                  }
                  else
                  {
                     GameState.playerAvatar.mouthType = 4;
                  }
                  break;
               case 4:
                  // Colours are stored as values rather than indexes, so the current colour is
                  // looked up in its permitted array, the index is stepped, and the array entry at
                  // the new index is stored back. With an array of length n, index 0 steps back to
                  // n - 1.
                  int skinColourIndex = ProgramUtil.GetPositionInArray( Constant.PERMITTED_FACE_COLOURS, GameState.playerAvatar.skinColour );
                  if ( skinColourIndex > 0 )
                  {
                     skinColourIndex--;
                  }
                  else
                  {
                     skinColourIndex = Constant.PERMITTED_FACE_COLOURS.Length - 1;
                  }
                  GameState.playerAvatar.skinColour = Constant.PERMITTED_FACE_COLOURS[ skinColourIndex ];
                  break;
               case 5:
                  int eyeColourIndex = ProgramUtil.GetPositionInArray( Constant.PERMITTED_EYE_COLOURS, GameState.playerAvatar.eyeColour );
                  if ( eyeColourIndex > 0 )
                  {
                     eyeColourIndex--;
                  }
                  else
                  {
                     eyeColourIndex = Constant.PERMITTED_EYE_COLOURS.Length - 1;
                  }
                  GameState.playerAvatar.eyeColour = Constant.PERMITTED_EYE_COLOURS[ eyeColourIndex ];
                  break;
               case 6:
                  int hairColourIndex = ProgramUtil.GetPositionInArray( Constant.PERMITTED_HAIR_COLOURS, GameState.playerAvatar.hairColour );
                  if ( hairColourIndex > 0 )
                  {
                     hairColourIndex--;
                  }
                  else
                  {
                     hairColourIndex = Constant.PERMITTED_HAIR_COLOURS.Length - 1;
                  }
                  GameState.playerAvatar.hairColour = Constant.PERMITTED_HAIR_COLOURS[ hairColourIndex ];
                  break;
               case 7:
                  int mouthColourIndex = ProgramUtil.GetPositionInArray( Constant.PERMITTED_MOUTH_COLOURS, GameState.playerAvatar.mouthColour );
                  if ( mouthColourIndex > 0 )
                  {
                     mouthColourIndex--;
                  }
                  else
                  {
                     mouthColourIndex = Constant.PERMITTED_MOUTH_COLOURS.Length - 1;
                  }
                  GameState.playerAvatar.mouthColour = Constant.PERMITTED_MOUTH_COLOURS[ mouthColourIndex ];
                  break;
            }
         }

         // Right mirrors the left key: types count up to their maxima and then wrap to 0, so a
         // mouth type of 4 becomes 0, and colour indexes wrap from the last entry to the first.
         if ( input.rightKey )
         {
            beeper.BeepAcknowledge();
            switch ( GameState.characterCreationOption )
            {
               case 1:
                  if ( GameState.playerAvatar.hairType < 1 )
                  {
                     GameState.playerAvatar.hairType++;
                  }
                  else
                  {
                     GameState.playerAvatar.hairType = 0;
                  }
                  break;
               case 2:
                  if ( GameState.playerAvatar.eyeType < 1 )
                  {
                     GameState.playerAvatar.eyeType++;
                  }
                  else
                  {
                     GameState.playerAvatar.eyeType = 0;
                  }
                  break;
               case 3:
                  if ( GameState.playerAvatar.mouthType < 4 )
                  {
                     GameState.playerAvatar.mouthType++;
                  }
                  else
                  {
                     GameState.playerAvatar.mouthType = 0;
                  }
                  break;
               case 4:
                  int skinColourIndex = ProgramUtil.GetPositionInArray( Constant.PERMITTED_FACE_COLOURS, GameState.playerAvatar.skinColour );
                  // An index at Length - 1 wraps to 0, so a three-entry array cycles 0, 1, 2, 0.
                  if ( skinColourIndex < Constant.PERMITTED_FACE_COLOURS.Length - 1 )
                  {
                     skinColourIndex++;
                  }
                  else
                  {
                     skinColourIndex = 0;
                  }
                  GameState.playerAvatar.skinColour = Constant.PERMITTED_FACE_COLOURS[ skinColourIndex ];
                  break;
               case 5:
                  int eyeColourIndex = ProgramUtil.GetPositionInArray( Constant.PERMITTED_EYE_COLOURS, GameState.playerAvatar.eyeColour );
                  if ( eyeColourIndex < Constant.PERMITTED_EYE_COLOURS.Length - 1 )
                  {
                     eyeColourIndex++;
                  }
                  else
                  {
                     eyeColourIndex = 0;
                  }
                  GameState.playerAvatar.eyeColour = Constant.PERMITTED_EYE_COLOURS[ eyeColourIndex ];
                  break;
               case 6:
                  int hairColourIndex = ProgramUtil.GetPositionInArray( Constant.PERMITTED_HAIR_COLOURS, GameState.playerAvatar.hairColour );
                  if ( hairColourIndex < Constant.PERMITTED_HAIR_COLOURS.Length - 1 )
                  {
                     hairColourIndex++;
                  }
                  else
                  {
                     hairColourIndex = 0;
                  }
                  GameState.playerAvatar.hairColour = Constant.PERMITTED_HAIR_COLOURS[ hairColourIndex ];
                  break;
               case 7:
                  int mouthColourIndex = ProgramUtil.GetPositionInArray( Constant.PERMITTED_MOUTH_COLOURS, GameState.playerAvatar.mouthColour );
                  if ( mouthColourIndex < Constant.PERMITTED_MOUTH_COLOURS.Length - 1 )
                  {
                     mouthColourIndex++;
                  }
                  else
                  {
                     mouthColourIndex = 0;
                  }
                  GameState.playerAvatar.mouthColour = Constant.PERMITTED_MOUTH_COLOURS[ mouthColourIndex ];
                  break;
            }
         }
      }

      /// <summary>
      /// The c key switches to perspective 1. A name still in the typing buffer is not committed
      /// here, because only leaving option 0 writes it to the avatar.
      /// </summary>
      private void ProcessGeneral()
      {
         if ( input.cKey )
         {
            beeper.BeepAcknowledge();
            GameUtil.SetPerspective( 1 );
         }
      }
   }
}
