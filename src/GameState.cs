namespace Game
{
   /// <summary>
   /// State of the game: the world, the player, the airship and the screens inside it.
   /// </summary>
   internal class GameState
   {
      // 1 flying, 2 airship interior, 3 landed in a settlement, 4 avatar editor.
      public static byte perspective = 1;

      // Whole tiles, and the exact position they follow.
      public static int playerX;
      public static int playerY;
      public static int playerZ;
      public static float playerExactX;
      public static float playerExactY;
      public static float playerExactZ;

      public static float playerVelocityX;
      public static float playerVelocityY;
      public static float playerVelocityZ;

      // Airship type 0, 1 or 2, with 6, 9 or 12 component slots.
      public static byte playerBlimp;
      public static byte[] components = new byte[ 12 ];
      public static byte componentMarker;

      public static CraftingTemplate[] craftingMenu;
      public static short craftingOption;

      // Sixteen slots of item and amount.
      public static short[,] inventory = new short[ 16, 2 ];
      public static int currentInventorySlot;

      public static byte dirigibleView;

      // A screen cell; the player is drawn at the centre.
      public static int markerX = ProgramState.midScreenX;
      public static int markerZ = ProgramState.midScreenY;
      public static bool manipulate;

      public static byte[,] groundMap = new byte[ Constant.MAP_SIZE, Constant.MAP_SIZE ];
      public static short[,] onMap = new short[ Constant.MAP_SIZE, Constant.MAP_SIZE ];

      // Rows of x and z, one per town.
      public static int[,] towns = new int[ 0, 2 ];
      public static int hoveringOverTown = -1;
      public static int inSettlement = -1;

      public static Avatar playerAvatar = new Avatar();
      public static short characterCreationOption;

      public static byte[,] fadeImage = new byte[ ProgramState.screenWidth, ProgramState.screenHeight ];

      public static bool[,] floodFillMap;
      public static short[,] activeTiles;
      public static int lastActiveTile;
      public static byte[,] waveMap;
   }
}
