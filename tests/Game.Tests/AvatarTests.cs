using System;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
   /// <summary>
   /// The avatar editor, opened with P in the airship interior.
   /// </summary>
   public class AvatarTests
   {
      private static void OpenEditor()
      {
         NewGame();
         Press( ConsoleKey.E );
         Press( ConsoleKey.P );
         Frames( 1 );
      }

      [Fact]
      public void NameIsTypedAndCommittedSanitisedOnLeavingRowZero()
      {
         OpenEditor();
         Assert.True( ProgramState.typing );

         // Letter keys only type: C stays in the editor.
         Press( ConsoleKey.Backspace );
         Press( ConsoleKey.C, 'c' );
         Assert.Equal( 4, GameState.perspective );
         Type( "!  Bo b?  with a long tail" );
         Assert.Equal( "Aeronaut", GameState.playerAvatar.name );
         Press( ConsoleKey.Enter );
         Assert.False( ProgramState.typing );
         Assert.Equal( "Aeronauc  Bo", GameState.playerAvatar.name );

         Press( ConsoleKey.UpArrow );
         Assert.True( ProgramState.typing );
         Repeat( 20, ConsoleKey.Backspace );
         Type( "?!" );
         Press( ConsoleKey.DownArrow );
         Assert.Equal( "Aeronaut", GameState.playerAvatar.name );

         Press( ConsoleKey.C );
         Assert.Equal( 1, GameState.perspective );
      }

      [Fact]
      public void RowsWrapAndTypesAndColoursWrapBothWays()
      {
         OpenEditor();
         Press( ConsoleKey.UpArrow );
         Assert.Equal( 7, GameState.characterCreationOption );
         Press( ConsoleKey.DownArrow );
         Assert.Equal( 0, GameState.characterCreationOption );

         Avatar avatar = GameState.playerAvatar;
         Repeat( 3, ConsoleKey.DownArrow );
         Press( ConsoleKey.LeftArrow );
         Assert.Equal( 4, avatar.mouthType );
         Press( ConsoleKey.RightArrow );
         Assert.Equal( 0, avatar.mouthType );

         Press( ConsoleKey.UpArrow );
         Press( ConsoleKey.LeftArrow );
         Assert.Equal( 1, avatar.eyeType );

         Repeat( 5, ConsoleKey.DownArrow );
         short[] colours = Constant.PERMITTED_MOUTH_COLOURS;
         Press( ConsoleKey.LeftArrow );
         Assert.Equal( colours[ colours.Length - 1 ], avatar.mouthColour );
         Press( ConsoleKey.RightArrow );
         Press( ConsoleKey.RightArrow );
         Assert.Equal( colours[ 1 ], avatar.mouthColour );
      }
   }
}
