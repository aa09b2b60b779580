using System;
using System.Linq;

namespace Game
{
   /// <summary>
   /// Rules of the game shared by the screens: perspective, components, airship types, position and
   /// the player's defaults.
   /// </summary>
   internal class GameUtil
   {
      public static void SetPerspective( byte perspective )
      {
         // The avatar editor always opens on the name row.
         if ( perspective == 4 )
         {
            GameState.characterCreationOption = 0;
         }
         GameState.perspective = perspective;
      }

      public static bool ComponentIsPresent( byte component )
      {
         return CountComponents( component ) > 0;
      }

      /// <summary>
      /// Counts the component in the slots of the current airship type.
      /// </summary>
      public static int CountComponents( byte component )
      {
         int count = 0;
         for ( int i = 0; i < GetSlotCountForBlimp( GameState.playerBlimp ); i++ )
         {
            if ( GameState.components[ i ] == component )
            {
               count++;
            }
         }
         return count;
      }

      /// <summary>
      /// Climbing stops at height 20, or 30 with two or more component 3s.
      /// </summary>
      public static int GetCeiling()
      {
         return CountComponents( 3 ) >= 2 ? 30 : 20;
      }

      /// <summary>
      /// Types 0, 1 and 2 have 6, 9 and 12 slots.
      /// </summary>
      public static byte GetSlotCountForBlimp( byte blimp )
      {
         return (byte) ( ( blimp + 2 ) * 3 );
      }

      /// <summary>
      /// Components in slots that the new type lacks go back to the inventory.
      /// </summary>
      public static void SetBlimp( byte blimp )
      {
         for ( int i = GetSlotCountForBlimp( blimp ); i < GameState.components.Length; i++ )
         {
            if ( GameState.components[ i ] != 0 )
            {
               InventoryUtil.Give( GameState.inventory, GetItemFromComponent( GameState.components[ i ] ) );
               GameState.components[ i ] = 0;
            }
         }
         GameState.playerBlimp = blimp;
      }

      // Components 1 to 6 are the items 61 to 66.

      public static short GetItemFromComponent( byte component )
      {
         return (short) ( component + 60 );
      }

      public static byte GetComponentFromItem( short item )
      {
         return TileTypeIsComponent( item ) ? (byte) ( item - 60 ) : (byte) 0;
      }

      public static bool TileTypeIsComponent( short item )
      {
         return item >= 61 && item <= 66;
      }

      /// <summary>
      /// Speeds stepped back to zero by tenths are taken as stopped despite float rounding.
      /// </summary>
      public static bool PlayerIsMoving()
      {
         return Math.Abs( GameState.playerVelocityX ) > 0.05f || Math.Abs( GameState.playerVelocityY ) > 0.05f || Math.Abs( GameState.playerVelocityZ ) > 0.05f;
      }

      /// <summary>
      /// Sets the exact position, the whole tiles it lies in and the town below.
      /// </summary>
      public static void PositionPlayer( float x, float y, float z )
      {
         GameState.playerExactX = x;
         GameState.playerExactY = y;
         GameState.playerExactZ = z;
         GameState.playerX = (int) x;
         GameState.playerY = (int) y;
         GameState.playerZ = (int) z;

         GameState.hoveringOverTown = -1;
         for ( int i = 0; i < GameState.towns.GetLength( 0 ); i++ )
         {
            if ( GameState.towns[ i, 0 ] == GameState.playerX && GameState.towns[ i, 1 ] == GameState.playerZ )
            {
               GameState.hoveringOverTown = i;
            }
         }
      }

      /// <summary>
      /// New-game defaults; the world, position and avatar name come from the generator or the
      /// save.
      /// </summary>
      public static void ResetPlayer()
      {
         GameState.playerBlimp = 0;
         GameState.components = new byte[ 12 ] { 1, 2, 3, 4, 0, 0, 0, 0, 0, 0, 0, 0 };
         GameState.componentMarker = 0;
         GameState.craftingMenu = null;

         GameState.inventory = new short[ 16, 2 ];
         GameState.currentInventorySlot = 0;
         InventoryUtil.Give( GameState.inventory, 50, 10 );
         InventoryUtil.Give( GameState.inventory, 52, 10 );
         InventoryUtil.Give( GameState.inventory, 53, 5 );
         InventoryUtil.Give( GameState.inventory, 54, 5 );
         InventoryUtil.Give( GameState.inventory, 65 );
         InventoryUtil.Give( GameState.inventory, 66 );

         GameState.playerVelocityX = GameState.playerVelocityY = GameState.playerVelocityZ = 0.0f;
         SetPerspective( 1 );
         GameState.dirigibleView = 0;
         GameState.inSettlement = -1;
         GameState.manipulate = false;
         GameState.markerX = ProgramState.midScreenX;
         GameState.markerZ = ProgramState.midScreenY;
         GameState.playerAvatar = new Avatar();
      }

      /// <summary>
      /// Records every fire tile as an active tile.
      /// </summary>
      public static void CheckWorldForActiveTiles()
      {
         for ( short x = 0; x < Constant.MAP_SIZE; x++ )
         {
            for ( short z = 0; z < Constant.MAP_SIZE; z++ )
            {
               if ( GameState.groundMap[ x, z ] == 7 )
               {
                  GameState.activeTiles[ GameState.lastActiveTile, 0 ] = x;
                  GameState.activeTiles[ GameState.lastActiveTile, 1 ] = z;
                  GameState.lastActiveTile++;
               }
            }
         }
      }

      /// <summary>
      /// Keeps letters, digits and spaces, trimmed, at most 12 characters; nothing left gives the
      /// default name.
      /// </summary>
      public static string SanitizeName( string name )
      {
         string kept = new string( name.Where( c => char.IsLetterOrDigit( c ) || c == ' ' ).ToArray() ).Trim();
         if ( kept.Length > 12 )
         {
            kept = kept.Substring( 0, 12 ).TrimEnd();
         }
         return kept.Length > 0 ? kept : ProgramState.text.GetText( "defaultName" );
      }
   }
}
