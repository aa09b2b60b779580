using System;

namespace Game
{
   /// <summary>
   /// The game's sounds, each the console's beep.
   /// </summary>
   internal class Beeper
   {
      public void BeepAcknowledge()
      {
         Console.Beep();
      }

      public void BeepMessage()
      {
         Console.Beep();
      }

      public void BeepError()
      {
         Console.Beep();
      }
   }
}
