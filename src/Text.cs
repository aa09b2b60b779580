/*
 * Loads the game's strings once, at construction, from strings.txt in the program's base
 * directory, and looks them up by key. Item and component names use keys made from "item" or
 * "component" plus the number.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Game
{
   /// <summary>
   /// The game's strings, read from the key=value lines of strings.txt beside the program.
   /// </summary>
   internal class Text
   {
      private Dictionary<string, string> strings = new Dictionary<string, string>();

      public Text()
      {
         foreach ( string line in File.ReadAllLines( Path.Combine( AppContext.BaseDirectory, "strings.txt" ) ) )
         {
            int split = line.IndexOf( '=' );
            // Lines without '=' or starting with it are skipped. Only the first '=' splits, and a
            // repeated key keeps its last value.
            if ( split > 0 )
            {
               strings[ line.Substring( 0, split ) ] = line.Substring( split + 1 );
            }
         }
      }

      public string GetText( string key )
      {
         // A missing key throws KeyNotFoundException.
         return strings[ key ];
      }

      public string GetOnTileName( short item )
      {
         return strings[ "item" + item ];
      }

      public string GetComponentName( byte component )
      {
         return strings[ "component" + component ];
      }
   }
}
