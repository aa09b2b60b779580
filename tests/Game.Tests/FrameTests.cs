using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
   /// <summary>
   /// Splash, menu, quit and the dev-mode image editor.
   /// </summary>
   public class FrameTests
   {
      [Fact]
      public void SplashScrollsToTheGenerateMenuWithoutAWorldAndAnyKeySkipsIt()
      {
         Start();
         ProgramState.creditsSplashPosition1 = ProgramState.creditsSplashPosition2 = ProgramState.midScreenX;
         for ( int i = 0; i < 100 && ProgramState.mode == 1; i++ )
         {
            Frames( 1, 31 );
         }
         Assert.Equal( 3, ProgramState.mode );
         Assert.Equal( -ProgramState.midScreenX, ProgramState.creditsSplashPosition1 );
         Assert.Equal( -ProgramState.midScreenX, ProgramState.creditsSplashPosition2 );

         Press( ConsoleKey.Spacebar );
         Assert.Equal( 1, ProgramState.menuControlIndex );

         Start();
         ProgramState.creditsSplashPosition1 = ProgramState.midScreenX;
         Press( ConsoleKey.X );
         Assert.Equal( 4, ProgramState.mode );
      }

      [Fact]
      public void MenuMovesWithinItsEntriesAndDTogglesDevMode()
      {
         Start();
         ProgramState.mode = 3;
         Press( ConsoleKey.UpArrow );
         Press( ConsoleKey.UpArrow );
         Assert.Equal( 0, ProgramState.menuControlIndex );
         Press( ConsoleKey.Enter );
         Press( ConsoleKey.P );
         Assert.Equal( 3, ProgramState.mode );
         Repeat( 3, ConsoleKey.DownArrow );
         Assert.Equal( 2, ProgramState.menuControlIndex );

         Press( ConsoleKey.D );
         Assert.True( ProgramState.devMode );
         Assert.Equal( "Dev mode on", ProgramState.message );
         Press( ConsoleKey.D );
         Assert.False( ProgramState.devMode );

         Press( ConsoleKey.Enter );
         Assert.Equal( 0, ProgramState.mode );
      }

      [Fact]
      public void QuitWritesTheConfigAndIsRefusedWhileASaveRuns()
      {
         Start();
         ProgramState.mode = 4;
         File.Delete( ReadUtil.CONFIG_FILE );
         ManualResetEventSlim saving = new ManualResetEventSlim();
         WriteUtil.saveThread = Task.Run( saving.Wait );
         while ( WriteUtil.saveThread.Status != TaskStatus.Running )
         {
            Thread.Sleep( 1 );
         }
         Press( ConsoleKey.Q );
         Assert.Equal( 4, ProgramState.mode );

         saving.Set();
         SpinWait.SpinUntil( () => WriteUtil.saveThread.IsCompleted );
         Press( ConsoleKey.Q );
         Assert.Equal( 0, ProgramState.mode );
         Assert.Equal( 20, File.ReadAllLines( ReadUtil.CONFIG_FILE ).Length );
      }

      [Fact]
      public void DevEditorPaintsFillsPicksPrintsAndKeepsTheImageAcrossARestart()
      {
         Start();
         ProgramState.devImage = new short[ 18, 20 ];
         ProgramState.devCursorX = ProgramState.devCursorY = ProgramState.devColour = 0;
         ProgramState.mode = 4;
         Press( ConsoleKey.D );

         // The cursor stays on the image and the colour wraps over 0 to 16.
         Press( ConsoleKey.LeftArrow );
         Press( ConsoleKey.UpArrow, '\0', true );
         Assert.Equal( 16, ProgramState.devColour );
         Press( ConsoleKey.DownArrow, '\0', true );
         Assert.Equal( 0, ProgramState.devColour );
         Press( ConsoleKey.DownArrow, '\0', true );
         Assert.Equal( 0, ProgramState.devCursorY );

         // A wall of colour 1 down column 2, painted with Enter and Space.
         Repeat( 2, ConsoleKey.RightArrow );
         for ( int y = 0; y < 25; y++ )
         {
            Press( y % 2 == 0 ? ConsoleKey.Enter : ConsoleKey.Spacebar );
            Press( ConsoleKey.DownArrow );
         }
         Assert.Equal( 19, ProgramState.devCursorY );

         // Filling the left side with colour 2 stops at the wall and the edges.
         Press( ConsoleKey.DownArrow, '\0', true );
         Press( ConsoleKey.LeftArrow );
         Press( ConsoleKey.F );
         Assert.Equal( 2, ProgramState.devImage[ 0, 0 ] );
         Assert.Equal( 2, ProgramState.devImage[ 1, 19 ] );
         Assert.Equal( 1, ProgramState.devImage[ 2, 5 ] );
         Assert.Equal( 0, ProgramState.devImage[ 3, 5 ] );

         Repeat( 20, ConsoleKey.RightArrow );
         Assert.Equal( 17, ProgramState.devCursorX );
         Press( ConsoleKey.G );
         Assert.Equal( 0, ProgramState.devColour );

         StringWriter printed = new StringWriter();
         TextWriter console = Console.Out;
         Console.SetOut( printed );
         Press( ConsoleKey.O );
         Console.SetOut( console );
         string[] lines = printed.ToString().Split( Environment.NewLine, StringSplitOptions.RemoveEmptyEntries );
         Assert.Equal( 20, lines.Length );
         Assert.StartsWith( "2,2,1,0,", lines[ 0 ] );

         Press( ConsoleKey.Q );
         ProgramState.devImage = new short[ 18, 20 ];
         Start( true );
         Assert.Equal( 2, ProgramState.devImage[ 1, 19 ] );
         Assert.Equal( 1, ProgramState.devImage[ 2, 0 ] );
      }
   }
}
