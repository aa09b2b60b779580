using System;

namespace Game
{
   /// <summary>
   /// Makes a new random world in GameState, puts the player on the first town and saves it.
   /// </summary>
   internal class WorldGenerator
   {
      private const int CELL = 32;
      private const int TOWNS = 8;

      public static void Start()
      {
         Random random = new Random();

         // Heights are random on a coarse grid and blended between its corners, so the ground
         // forms seas and islands.
         float[,] grid = new float[ Constant.MAP_SIZE / CELL + 1, Constant.MAP_SIZE / CELL + 1 ];
         for ( int i = 0; i < grid.GetLength( 0 ); i++ )
         {
            for ( int j = 0; j < grid.GetLength( 1 ); j++ )
            {
               grid[ i, j ] = random.NextSingle();
            }
         }

         GameState.groundMap = new byte[ Constant.MAP_SIZE, Constant.MAP_SIZE ];
         GameState.onMap = new short[ Constant.MAP_SIZE, Constant.MAP_SIZE ];
         for ( int x = 0; x < Constant.MAP_SIZE; x++ )
         {
            for ( int z = 0; z < Constant.MAP_SIZE; z++ )
            {
               int i = x / CELL, j = z / CELL;
               float u = x % CELL / (float) CELL, v = z % CELL / (float) CELL;
               float height = ( grid[ i, j ] * ( 1 - u ) + grid[ i + 1, j ] * u ) * ( 1 - v ) + ( grid[ i, j + 1 ] * ( 1 - u ) + grid[ i + 1, j + 1 ] * u ) * v;
               GameState.groundMap[ x, z ] = (byte) ( height < 0.4f ? 1 : height < 0.5f ? 2 : 3 );
            }
         }

         // A few fires and swamp on land, then the items lying on land.
         for ( int n = 0; n < 2000; n++ )
         {
            ( int x, int z ) = FindLand( random );
            GameState.groundMap[ x, z ] = (byte) ( n < 20 ? 7 : 10 );
         }
         for ( int n = 0; n < 3000; n++ )
         {
            ( int x, int z ) = FindLand( random );
            GameState.onMap[ x, z ] = (short) ( 50 + random.Next( 6 ) );
         }

         // Each town stands on a clear airship yard.
         GameState.towns = new int[ TOWNS, 2 ];
         for ( int i = 0; i < TOWNS; i++ )
         {
            ( int x, int z ) = FindLand( random );
            GameState.towns[ i, 0 ] = x;
            GameState.towns[ i, 1 ] = z;
            GameState.groundMap[ x, z ] = 9;
            GameState.onMap[ x, z ] = 0;
         }

         GameUtil.PositionPlayer( GameState.towns[ 0, 0 ], 0, GameState.towns[ 0, 1 ] );

         WriteUtil.SaveWorld();
      }

      /// <summary>
      /// A random land tile at least half a screen from the edges, where the player can fly.
      /// </summary>
      private static ( int, int ) FindLand( Random random )
      {
         while ( true )
         {
            int x = random.Next( 64, Constant.MAP_SIZE - 64 ), z = random.Next( 64, Constant.MAP_SIZE - 64 );
            if ( GameState.groundMap[ x, z ] == 3 )
            {
               return ( x, z );
            }
         }
      }
   }
}
