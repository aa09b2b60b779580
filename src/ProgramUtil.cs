using System;

namespace Game
{
   /// <summary>
   /// Time, messages and array helpers shared by every screen.
   /// </summary>
   internal class ProgramUtil
   {
      public static long GetMillis()
      {
         return Environment.TickCount64;
      }

      public static void SetMessage( string message )
      {
         ProgramState.message = message;
         ProgramState.messageIsWarning = false;
      }

      public static void SetWarning( string warning )
      {
         ProgramState.message = warning;
         ProgramState.messageIsWarning = true;
      }

      /// <summary>
      /// Index of the value in the array, or minus one when it is absent.
      /// </summary>
      public static int GetPositionInArray( short[] array, short value )
      {
         return Array.IndexOf( array, value );
      }
   }
}
