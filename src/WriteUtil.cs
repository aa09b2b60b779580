using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Game
{
   /// <summary>
   /// Writes world.sav and config.txt; the world is generated and saved by unstarted tasks that the
   /// menu starts and renews.
   /// </summary>
   internal class WriteUtil
   {
      public static Task generationThread = new Task( WorldGenerator.Start );
      public static Task saveThread = GetNewSaveThread();

      public static Task GetNewSaveThread()
      {
         return new Task( SaveWorld );
      }

      /// <summary>
      /// Writes the world and the player in the order that ReadUtil.LoadWorld reads them.
      /// </summary>
      public static void SaveWorld()
      {
         using ( BinaryWriter writer = new BinaryWriter( File.Create( ReadUtil.SAVE_FILE ) ) )
         {
            for ( int x = 0; x < Constant.MAP_SIZE; x++ )
            {
               for ( int z = 0; z < Constant.MAP_SIZE; z++ )
               {
                  writer.Write( GameState.groundMap[ x, z ] );
                  writer.Write( GameState.onMap[ x, z ] );
               }
            }

            writer.Write( GameState.towns.GetLength( 0 ) );
            foreach ( int position in GameState.towns )
            {
               writer.Write( position );
            }

            writer.Write( GameState.playerX );
            writer.Write( GameState.playerY );
            writer.Write( GameState.playerZ );
            writer.Write( GameState.playerBlimp );
            writer.Write( GameState.components );
            foreach ( short value in GameState.inventory )
            {
               writer.Write( value );
            }

            Avatar avatar = GameState.playerAvatar;
            writer.Write( avatar.name );
            writer.Write( avatar.hairType );
            writer.Write( avatar.eyeType );
            writer.Write( avatar.mouthType );
            writer.Write( avatar.skinColour );
            writer.Write( avatar.eyeColour );
            writer.Write( avatar.hairColour );
            writer.Write( avatar.mouthColour );
         }
      }

      /// <summary>
      /// Writes the dev-mode image as the 20 lines that O prints in dev mode.
      /// </summary>
      public static void SaveConfig()
      {
         File.WriteAllLines( ReadUtil.CONFIG_FILE, Enumerable.Range( 0, 20 ).Select( y => string.Concat( Enumerable.Range( 0, 18 ).Select( x => ProgramState.devImage[ x, y ] + "," ) ) ) );
      }
   }
}
