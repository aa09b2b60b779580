/*
 * Loads the saved world and player from world.sav into GameState, and the dev-mode image from
 * config.txt into ProgramState, both found in the current folder. LoadWorld reads each field in
 * the same order and width that WriteUtil.SaveWorld writes them. Any read failure, or bytes left
 * over at the end, turns into a warning and a false result. CheckForSaveFile only records whether
 * the save exists.
 */
using System;
using System.IO;

namespace Game
{
   /// <summary>
   /// Reads world.sav and config.txt from the current folder.
   /// </summary>
   internal class ReadUtil
   {
      public const string SAVE_FILE = "world.sav";
      public const string CONFIG_FILE = "config.txt";

      public static void CheckForSaveFile()
      {
         ProgramState.worldExists = File.Exists( SAVE_FILE );
      }

      /// <summary>
      /// Reads what WriteUtil.SaveWorld writes; false, with a warning, when the save can't be read
      /// or does not end where it should.
      /// </summary>
      public static bool LoadWorld()
      {
         try
         {
            using ( BinaryReader reader = new BinaryReader( File.OpenRead( SAVE_FILE ) ) )
            {
               // Tiles run x outer and z inner, each a byte of ground then an Int16 on-tile value,
               // so the map is 1024 × 1024 × 3 bytes.
               for ( int x = 0; x < Constant.MAP_SIZE; x++ )
               {
                  for ( int z = 0; z < Constant.MAP_SIZE; z++ )
                  {
                     GameState.groundMap[ x, z ] = reader.ReadByte();
                     GameState.onMap[ x, z ] = reader.ReadInt16();
                  }
               }

               // The town count comes first and sizes the array; each row is then x and z.
               GameState.towns = new int[ reader.ReadInt32(), 2 ];
               for ( int i = 0; i < GameState.towns.GetLength( 0 ); i++ )
               {
                  GameState.towns[ i, 0 ] = reader.ReadInt32();
                  GameState.towns[ i, 1 ] = reader.ReadInt32();
               }

               // Only the whole-tile position is read here; the exact float position is left as it
               // was.
               GameState.playerX = reader.ReadInt32();
               GameState.playerY = reader.ReadInt32();
               GameState.playerZ = reader.ReadInt32();
               GameState.playerBlimp = reader.ReadByte();
               GameState.components = reader.ReadBytes( 12 );
               // Sixteen rows of item then amount, matching the writer's row-by-row walk over the
               // [16, 2] array.
               for ( int i = 0; i < 16; i++ )
               {
                  GameState.inventory[ i, 0 ] = reader.ReadInt16();
                  GameState.inventory[ i, 1 ] = reader.ReadInt16();
               }

               Avatar avatar = GameState.playerAvatar;
               avatar.name = reader.ReadString();
               avatar.hairType = reader.ReadByte();
               avatar.eyeType = reader.ReadByte();
               avatar.mouthType = reader.ReadByte();
               avatar.skinColour = reader.ReadInt16();
               avatar.eyeColour = reader.ReadInt16();
               avatar.hairColour = reader.ReadInt16();
               avatar.mouthColour = reader.ReadInt16();

               // Bytes after the last avatar colour mean the layout differs, so the throw sends
               // this case to the warning below.
               if ( reader.BaseStream.Position != reader.BaseStream.Length )
               {
                  throw new InvalidDataException();
               }
            }
            return true;
         }
         catch ( Exception )
         {
            // Fields read before the failure keep their new values.
            ProgramUtil.SetWarning( ProgramState.text.GetText( "warnLoadFailed" ) );
            return false;
         }
      }

      /// <summary>
      /// Reads the dev-mode image from config.txt when there is one.
      /// </summary>
      public static void LoadConfig()
      {
         if ( !File.Exists( CONFIG_FILE ) )
         {
            return;
         }

         string[] lines = File.ReadAllLines( CONFIG_FILE );
         // Needs at least 20 lines of at least 18 numbers each; column is x, row is y. Empty
         // entries are dropped, so the trailing comma that SaveConfig writes is ignored.
         for ( int y = 0; y < 20; y++ )
         {
            string[] values = lines[ y ].Split( ',', StringSplitOptions.RemoveEmptyEntries );
            for ( int x = 0; x < 18; x++ )
            {
               ProgramState.devImage[ x, y ] = short.Parse( values[ x ] );
            }
         }
      }
   }
}
