using System;

namespace Game
{
   /// <summary>
   /// Console keys, at most one a frame; each flag is true only in the frame of its press. While
   /// typing, printable keys go into the typed string and only the arrows and Enter set flags.
   /// </summary>
   internal class Input
   {
      public bool upKey, downKey, leftKey, rightKey, ctrlUpKey, ctrlDownKey, enterKey, spaceKey, escapeKey;
      public bool plusKey, minusKey;
      public bool cKey, dKey, eKey, fKey, gKey, iKey, lKey, mKey, oKey, pKey, qKey, rKey, uKey, vKey;

      private bool anyKey;

      public bool GetAnyKey()
      {
         return anyKey;
      }

      public void Update()
      {
         Read( Console.KeyAvailable ? Console.ReadKey( true ) : default );
      }

      /// <summary>
      /// Sets the flags for one key, or clears them all for none.
      /// </summary>
      public void Read( ConsoleKeyInfo key )
      {
         bool typing = ProgramState.typing;
         bool ctrl = ( key.Modifiers & ConsoleModifiers.Control ) != 0;
         anyKey = key.Key != 0;

         if ( typing && key.Key == ConsoleKey.Backspace )
         {
            if ( ProgramState.typedString.Length > 0 )
            {
               ProgramState.typedString = ProgramState.typedString.Substring( 0, ProgramState.typedString.Length - 1 );
            }
         }
         else if ( typing && !char.IsControl( key.KeyChar ) )
         {
            ProgramState.typedString += key.KeyChar;
         }

         upKey = !ctrl && key.Key == ConsoleKey.UpArrow;
         downKey = !ctrl && key.Key == ConsoleKey.DownArrow;
         ctrlUpKey = ctrl && key.Key == ConsoleKey.UpArrow;
         ctrlDownKey = ctrl && key.Key == ConsoleKey.DownArrow;
         leftKey = key.Key == ConsoleKey.LeftArrow;
         rightKey = key.Key == ConsoleKey.RightArrow;
         enterKey = key.Key == ConsoleKey.Enter;

         // The rest act only when not typing.
         key = typing ? default : key;
         spaceKey = key.Key == ConsoleKey.Spacebar;
         escapeKey = key.Key == ConsoleKey.Escape;
         plusKey = key.KeyChar == '+';
         minusKey = key.KeyChar == '-';
         cKey = key.Key == ConsoleKey.C;
         dKey = key.Key == ConsoleKey.D;
         eKey = key.Key == ConsoleKey.E;
         fKey = key.Key == ConsoleKey.F;
         gKey = key.Key == ConsoleKey.G;
         iKey = key.Key == ConsoleKey.I;
         lKey = key.Key == ConsoleKey.L;
         mKey = key.Key == ConsoleKey.M;
         oKey = key.Key == ConsoleKey.O;
         pKey = key.Key == ConsoleKey.P;
         qKey = key.Key == ConsoleKey.Q;
         rKey = key.Key == ConsoleKey.R;
         uKey = key.Key == ConsoleKey.U;
         vKey = key.Key == ConsoleKey.V;
      }
   }
}
