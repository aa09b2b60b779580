namespace Game
{
   /// <summary>
   /// Fixed game data: the map size, the avatar's permitted palette colours, the airship types' speed
   /// limits and the crafting menus.
   /// </summary>
   internal class Constant
   {
      // The world is a square of this many tiles a side.
      public const int MAP_SIZE = 1024;

      public static short[] PERMITTED_FACE_COLOURS = { 15, 14, 6, 7 };
      public static short[] PERMITTED_EYE_COLOURS = { 1, 2, 3, 8, 0 };
      public static short[] PERMITTED_HAIR_COLOURS = { 0, 6, 8, 12, 14, 15 };
      public static short[] PERMITTED_MOUTH_COLOURS = { 4, 12, 13 };

      // One limit per airship type 0, 1 and 2, in tiles per frame.
      public static float[] MAX_HORIZONTAL_VELOCITIES = { 0.5f, 0.7f, 1.0f };
      public static float[] MAX_LONGITUDINAL_VELOCITIES = { 0.3f, 0.5f, 0.7f };

      public static CraftingTemplate[] SAW_CRAFTING_MENU =
      {
         new CraftingTemplate { resources = new short[,] { { 50, 1 } }, result = 51, quantity = 4 },
         new CraftingTemplate { resources = new short[,] { { 51, 4 }, { 55, 2 } }, result = 61, quantity = 1 },
         new CraftingTemplate { resources = new short[,] { { 51, 6 }, { 55, 1 } }, result = 62, quantity = 1 }
      };

      public static CraftingTemplate[] FURNACE_CRAFTING_MENU =
      {
         new CraftingTemplate { resources = new short[,] { { 52, 2 } }, result = 55, quantity = 1 },
         new CraftingTemplate { resources = new short[,] { { 55, 4 } }, result = 64, quantity = 1 },
         new CraftingTemplate { resources = new short[,] { { 51, 2 }, { 55, 3 } }, result = 65, quantity = 1 }
      };
   }
}
