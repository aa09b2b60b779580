/*
 * Drives the main menu, where play, generate or quit is chosen by hotkey or by a cursor over three
 * entries, plus a dev mode that swaps the menu keys for a small image editor. World generation and
 * saving run on two tasks held in WriteUtil. ProcessTimers replaces finished tasks with fresh
 * unstarted ones every 100 ms, and the menu only starts generation or quits when the task states
 * allow it. Playing loads the saved world, builds the per-game maps and changes the program mode,
 * and ProgramState.worldExists gates play throughout.
 */
using System.Threading.Tasks;

namespace Game
{
   internal class MenuProcessor
   {
      private long lastTimerTime;

      private Beeper beeper;
      private Input input;
      private GameProcessor gameProcessor;

      public MenuProcessor( Input input, Beeper beeper, GameProcessor gameProcessor )
      {
         this.input = input;
         this.beeper = beeper;
         this.gameProcessor = gameProcessor;

         // The cursor starts on generate (1) and moves to play (0) only when a world exists after
         // the save file check.
         ProgramState.menuControlIndex = 1;

         ReadUtil.CheckForSaveFile();

         if ( ProgramState.worldExists )
         {
            ProgramState.menuControlIndex = 0;
         }
      }

      // --------------------------------------------------------------------

      public void Process()
      {
         // Dev mode replaces the menu keys but not the general keys, so d and q work in both.
         if ( ProgramState.devMode )
         {
            ProcessDevMode();
         }
         else
         {
            ProcessMenuInput();
         }

         ProcessGeneralInput();
         ProcessTimers();
      }

      private void ProcessGeneralInput()
      {
         // Because of the else, d takes precedence over q when both are pressed in one frame.
         if ( input.dKey )
         {
            beeper.BeepAcknowledge();
            ProgramState.devMode = !ProgramState.devMode;
            ProgramUtil.SetMessage( ProgramState.text.GetText( ProgramState.devMode ? "devModeOn" : "devModeOff" ) );
         }
         else if ( input.qKey )
         {
            ChooseQuit();
         }
      }

      private void ProcessMenuInput()
      {
         if ( input.pKey )
         {
            ChoosePlay();
         }
         else if ( input.gKey )
         {
            ChooseGenerate();
         }
         else if ( input.enterKey )
         {
            // Enter picks by cursor: 0 or any unexpected index plays, 1 generates and 2 quits. Up
            // and down stop at 0 and 2 rather than wrapping, and beep only when the cursor
            // actually moves.
            switch ( ProgramState.menuControlIndex )
            {
               case 0:
               default:
                  ChoosePlay();
                  break;
               case 1:
                  ChooseGenerate();
                  break;
               case 2:
                  ChooseQuit();
                  break;
            }
         }
         else if ( input.upKey )
         {
            if ( ProgramState.menuControlIndex > 0 )
            {
               beeper.BeepMessage();
               ProgramState.menuControlIndex--;
            }
         }
         else if ( input.downKey )
         {
            if ( ProgramState.menuControlIndex < 2 )
            {
               beeper.BeepMessage();
               ProgramState.menuControlIndex++;
            }
         }
      }

      /// <summary>
      /// Edits an 18 by 20 image in ProgramState.devImage. Arrows move a clamped cursor, ctrl with
      /// up or down cycles the colour with wraparound (down from 16 gives 0), enter or space paints
      /// the cell, f floods the region, g picks up the cell's colour and o prints the image.
      /// </summary>
      private void ProcessDevMode()
      {
         if ( input.pKey )
         {
            ChoosePlay();
         }

         // x: 0..17

         if ( input.leftKey && ProgramState.devCursorX > 0 )
         {
            ProgramState.devCursorX--;
         }
         if ( input.rightKey && ProgramState.devCursorX < 17 )
         {
            ProgramState.devCursorX++;
         }

         // y: 0..19

         if ( input.upKey && ProgramState.devCursorY > 0 )
         {
            ProgramState.devCursorY--;
         }
         if ( input.downKey && ProgramState.devCursorY < 19 )
         {
            ProgramState.devCursorY++;
         }

         // colour 0..16

         if ( input.ctrlUpKey )
         {
            if ( ProgramState.devColour > 0 )
            {
               ProgramState.devColour--;
            }
            else
            {
               ProgramState.devColour = 16;
            }
         }
         if ( input.ctrlDownKey )
         {
            if ( ProgramState.devColour < 16 )
            {
               ProgramState.devColour++;
            }
            else
            {
               ProgramState.devColour = 0;
            }
         }

         if ( input.enterKey || input.spaceKey )
         {
             ProgramState.devImage[ ProgramState.devCursorX, ProgramState.devCursorY ] = ProgramState.devColour;
         }

         // Fill is skipped when the cell already has the current colour. If the old and new
         // colours were equal, a filled cell would still match and the recursion would never stop.
         if ( input.fKey && ProgramState.devImage[ ProgramState.devCursorX, ProgramState.devCursorY ] != ProgramState.devColour )
         {
             beeper.BeepAcknowledge();
             Fill( ProgramState.devCursorX, ProgramState.devCursorY, ProgramState.devImage[ ProgramState.devCursorX, ProgramState.devCursorY ], ProgramState.devColour );
         }

         if ( input.gKey )
         {
             beeper.BeepAcknowledge();
             ProgramState.devColour = ProgramState.devImage[ ProgramState.devCursorX, ProgramState.devCursorY ];
         }

         if ( input.oKey )
         {
             beeper.BeepAcknowledge();
             // Prints one line per row y, with each value followed by a comma, so every line ends
             // with a comma.
             for ( int y = 0; y < 20; y++ )
             {
                string outputLine = "";
                for ( int x = 0; x < 18; x++ )
                {
                    outputLine += ProgramState.devImage[ x, y ].ToString() + ",";
                }
                System.Console.WriteLine( outputLine );
             }
         }
      }

      /// <summary>
      /// Recursive four-way flood fill that stops at the grid edge or at any cell not holding
      /// replace. Each cell is recoloured before its neighbours are visited, so a revisit returns
      /// at once. At most 360 cells can change, which bounds the recursion depth.
      /// </summary>
      private void Fill( int x, int y, short replace, short replaceWith )
      {
         if ( x < 0 || x >= 18 || y < 0 || y >= 20 )
         {
            return;
         }
         if ( ProgramState.devImage[ x, y ] != replace )
         {
            return;
         }

         ProgramState.devImage[ x, y] = replaceWith;

         Fill( x - 1, y, replace, replaceWith );
         Fill( x + 1, y, replace, replaceWith );
         Fill( x, y - 1, replace, replaceWith );
         Fill( x, y + 1, replace, replaceWith );
      }

      /// <summary>
      /// Runs at most once per 100 ms. A finished generation task is replaced by a new unstarted
      /// one; otherwise a finished save task is renewed, so at most one task is renewed per tick.
      /// Once both tasks are unstarted the save file is checked again, which is how a finished
      /// generation becomes playable. savingTick counts down by one per tick.
      /// </summary>
      private void ProcessTimers()
      {
         long ticks = ProgramUtil.GetMillis();
         if ( ticks < lastTimerTime + 100 )
         {
            return;
         }

         if ( WriteUtil.generationThread.IsCompleted )
         {
            WriteUtil.generationThread = new Task( WorldGenerator.Start );
         }
         else if ( WriteUtil.saveThread.IsCompleted )
         {
            WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
         }

         if ( WriteUtil.generationThread.Status == TaskStatus.Created && WriteUtil.saveThread.Status == TaskStatus.Created )
         {
            ReadUtil.CheckForSaveFile();
         }

         if ( ProgramState.savingTick > 0 )
         {
            ProgramState.savingTick--;
         }

         lastTimerTime = ticks;
      }

      /// <summary>
      /// Play is refused without a world or when loading fails. On success the game structures are
      /// rebuilt, the player is placed at the loaded position, active tiles are collected and mode
      /// 5 is entered.
      /// </summary>
      private void ChoosePlay()
      {
         if ( !ProgramState.worldExists )
         {
            return;
         }

         GameUtil.ResetPlayer();

         if ( !ReadUtil.LoadWorld() )
         {
            return;
         }

         beeper.BeepAcknowledge();
         ProgramUtil.SetMessage( ProgramState.text.GetText( "playing" ) );

         // Set up game

         InitialiseGame();

         GameUtil.PositionPlayer( GameState.playerX, GameState.playerY, GameState.playerZ );
         GameUtil.CheckWorldForActiveTiles();

         ProgramState.mode = 5;
      }

      /// <summary>
      /// Allocates fresh MAP_SIZE by MAP_SIZE maps and an 8192-entry active-tile table with both
      /// columns set to -1, and resets lastActiveTile to 0.
      /// </summary>
      private void InitialiseGame()
      {
         GameState.floodFillMap = new bool[ Constant.MAP_SIZE, Constant.MAP_SIZE ];
         GameState.activeTiles = new short[ 8192, 2 ];
         for ( int i = 0; i < 8192; i++ )
         {
            GameState.activeTiles[ i, 0 ] = -1;
            GameState.activeTiles[ i, 1 ] = -1;
         }
         GameState.lastActiveTile = 0;
         GameState.waveMap = new byte[ Constant.MAP_SIZE, Constant.MAP_SIZE ];
      }

      private void ChooseGenerate()
      {
         // Refused while a save countdown or the save task is running, or while the generation task
         // has been started and not yet renewed, so a generation never overlaps a save.
         if ( ProgramState.savingTick > 0 )
         {
            return;
         }

         if ( WriteUtil.saveThread.Status == TaskStatus.Running || WriteUtil.generationThread.Status != TaskStatus.Created )
         {
            return;
         }

         beeper.BeepAcknowledge();
         ProgramUtil.SetMessage( ProgramState.text.GetText( "generating" ) );

         GameUtil.ResetPlayer();
         // worldExists is cleared before the task starts, so play is refused until a later save
         // file check finds the new world.
         ProgramState.worldExists = false;

         // Task.Start throws unless the task is unstarted, which the Created check above ensures.
         WriteUtil.generationThread.Start();
      }

      private void ChooseQuit()
      {
         // Quit waits while a save is running; otherwise the config is saved and mode 0 is set.
         if ( WriteUtil.saveThread.Status == TaskStatus.Running )
         {
            return;
         }

         beeper.BeepAcknowledge();
         WriteUtil.SaveConfig();
         ProgramState.mode = 0;
      }
   }
}
