using System;
using System.IO;
using System.Threading;
using Xunit;

// The game's state is static: one test at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Game.Tests
{
   /// <summary>
   /// Drives the program as Program.Main does: a key, then one frame.
   /// </summary>
   internal static class Play
   {
      public static void Start( bool withWorld = false )
      {
         if ( !withWorld )
         {
            File.Delete( ReadUtil.SAVE_FILE );
         }
         ProgramState.devMode = false;
         ProgramState.savingTick = 0;
         Program.Start();
      }

      public static void Press( ConsoleKey key, char keyChar = '\0', bool ctrl = false )
      {
         Program.input.Read( new ConsoleKeyInfo( keyChar, key, false, false, ctrl ) );
         Program.Step();
         Program.input.Read( default );
      }

      public static void Repeat( int times, params ConsoleKey[] keys )
      {
         for ( int i = 0; i < times; i++ )
         {
            foreach ( ConsoleKey key in keys )
            {
               Press( key );
            }
         }
      }

      public static void Type( string text )
      {
         foreach ( char c in text )
         {
            Press( 0, c );
         }
      }

      public static void Frames( int count, int sleep = 0 )
      {
         for ( int i = 0; i < count; i++ )
         {
            Program.Step();
            Thread.Sleep( sleep );
         }
      }

      /// <summary>
      /// A new world, as Generate makes it, started with P on the menu: flying at the first town.
      /// </summary>
      public static void NewGame()
      {
         Start();
         GameUtil.ResetPlayer();
         WorldGenerator.Start();
         ProgramState.mode = 4;
         Press( ConsoleKey.P );
         Assert.Equal( 5, ProgramState.mode );
      }
   }
}
