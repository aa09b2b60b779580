namespace Game
{
   /// <summary>
   /// State of the program outside the game: the mode, the menu, the dev-mode image, the splash and
   /// the last message.
   /// </summary>
   internal class ProgramState
   {
      public static int screenWidth = 80;
      public static int screenHeight = 25;
      public static int midScreenX = 40;
      public static int midScreenY = 12;

      // 0 quit, 1 splash, 3 and 4 the menu, 5 the game.
      public static int mode = 1;

      public static Text text = new Text();

      public static string typedString;
      public static bool typing;

      public static bool worldExists;
      public static bool devMode;
      public static int menuControlIndex;

      public static int devCursorX;
      public static int devCursorY;
      public static short devColour;
      public static short[,] devImage = new short[ 18, 20 ];

      public static int savingTick;

      public static int creditsSplashPosition1 = midScreenX;
      public static int creditsSplashPosition2 = midScreenX;

      public static string message;
      public static bool messageIsWarning;
   }
}
