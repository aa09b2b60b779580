// Stand-in for the game's renderer: it draws no picture, and prints instead one text line that
// describes the current screen, and the last message or warning, each time that line changes.
using System;
using System.Linq;

namespace Game
{
   /// <summary>
   /// Prints the screen as text lines.
   /// </summary>
   internal class Renderer
   {
      private static readonly string[] MENU = { "Play", "Generate", "Quit" };
      private static readonly string[] AVATAR_ROWS = { "name", "hair", "eyes", "mouth", "skin colour", "eye colour", "hair colour", "mouth colour" };

      private string lastLine;
      private string lastMessage;

      public void Render()
      {
         string line = Describe();
         if ( line != lastLine )
         {
            Console.WriteLine( line );
            lastLine = line;
         }

         if ( ProgramState.message != lastMessage )
         {
            Console.WriteLine( ( ProgramState.messageIsWarning ? "Warning: " : "Message: " ) + ProgramState.message );
            lastMessage = ProgramState.message;
         }
      }

      private string Describe()
      {
         switch ( ProgramState.mode )
         {
            case 0:
               return "Quit";
            case 1:
               return $"Splash: first image at {ProgramState.creditsSplashPosition1}, second at {ProgramState.creditsSplashPosition2}";
            case 3:
            case 4:
               if ( ProgramState.devMode )
               {
                  return $"Dev editor: cursor {ProgramState.devCursorX},{ProgramState.devCursorY}, colour {ProgramState.devColour}, under the cursor {ProgramState.devImage[ ProgramState.devCursorX, ProgramState.devCursorY ]}";
               }
               return "Menu: " + Choose( MENU, ProgramState.menuControlIndex ) + ( ProgramState.worldExists ? "" : " (no saved world)" );
         }

         switch ( GameState.perspective )
         {
            case 1:
               string line = $"Flying: x {GameState.playerX}, z {GameState.playerZ}, height {GameState.playerY}, speed {GameState.playerVelocityX:0.0} {GameState.playerVelocityY:0.0} {GameState.playerVelocityZ:0.0}, airship type {GameState.playerBlimp}";
               if ( GameState.hoveringOverTown > -1 )
               {
                  line += $", over town {GameState.hoveringOverTown}";
               }
               if ( GameState.manipulate )
               {
                  int x = GameState.playerX + GameState.markerX - ProgramState.midScreenX;
                  int z = GameState.playerZ + GameState.markerZ - ProgramState.midScreenY;
                  line += $", marker {GameState.markerX},{GameState.markerZ} on ground {GameState.groundMap[ x, z ]}" + ( GameState.onMap[ x, z ] > 0 ? " with " + ProgramState.text.GetOnTileName( GameState.onMap[ x, z ] ) : "" );
               }
               return line;
            case 2:
               switch ( GameState.dirigibleView )
               {
                  case 1:
                     if ( GameState.craftingMenu != null )
                     {
                        return "Recipes: " + Choose( GameState.craftingMenu.Select( Recipe ).ToArray(), GameState.craftingOption );
                     }
                     return "Components: " + Choose( GameState.components.Take( GameUtil.GetSlotCountForBlimp( GameState.playerBlimp ) ).Select( c => c == 0 ? "-" : ProgramState.text.GetComponentName( c ) ).ToArray(), GameState.componentMarker );
                  case 2:
                     return "Inventory: " + Choose( Enumerable.Range( 0, 16 ).Select( i => GameState.inventory[ i, 0 ] == 0 ? "-" : ProgramState.text.GetOnTileName( GameState.inventory[ i, 0 ] ) + " " + GameState.inventory[ i, 1 ] ).ToArray(), GameState.currentInventorySlot );
               }
               return "Airship interior";
            case 3:
               return $"Landed in town {GameState.inSettlement}";
         }

         Avatar avatar = GameState.playerAvatar;
         object[] values = { ProgramState.typing ? ProgramState.typedString + "_" : avatar.name, avatar.hairType, avatar.eyeType, avatar.mouthType, avatar.skinColour, avatar.eyeColour, avatar.hairColour, avatar.mouthColour };
         return "Avatar: " + Choose( AVATAR_ROWS.Select( ( row, i ) => row + " " + values[ i ] ).ToArray(), GameState.characterCreationOption );
      }

      private static string Recipe( CraftingTemplate recipe )
      {
         string[] resources = Enumerable.Range( 0, recipe.resources.GetLength( 0 ) ).Select( i => ProgramState.text.GetOnTileName( recipe.resources[ i, 0 ] ) + " " + recipe.resources[ i, 1 ] ).ToArray();
         return ProgramState.text.GetOnTileName( recipe.result ) + " x" + recipe.quantity + " from " + string.Join( " and ", resources );
      }

      // Items in a row, the chosen one in brackets.
      private static string Choose( string[] items, int chosen )
      {
         return string.Join( " | ", items.Select( ( item, i ) => i == chosen ? "[" + item + "]" : item ) );
      }
   }
}
