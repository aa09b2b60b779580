using System.Threading;

namespace Game
{
   /// <summary>
   /// The start: loads the config, builds the processors and runs one frame after another until
   /// mode 0.
   /// </summary>
   internal class Program
   {
      public static Input input;
      public static Beeper beeper;
      public static GameProcessor gameProcessor;
      public static SplashProcessor splashProcessor;
      public static MenuProcessor menuProcessor;

      public static void Main()
      {
         Start();
         Renderer renderer = new Renderer();

         while ( ProgramState.mode != 0 )
         {
            input.Update();
            Step();
            renderer.Render();
            Thread.Sleep( 20 );
         }
      }

      public static void Start()
      {
         ReadUtil.LoadConfig();

         input = new Input();
         beeper = new Beeper();
         gameProcessor = new GameProcessor( input, beeper );
         splashProcessor = new SplashProcessor( input );
         menuProcessor = null;

         ProgramState.mode = 1;
      }

      /// <summary>
      /// One frame: the processor of the mode. Modes 3 and 4 both run the menu, which is built
      /// anew on each visit and dropped when the game starts.
      /// </summary>
      public static void Step()
      {
         switch ( ProgramState.mode )
         {
            case 1:
               splashProcessor.Process();
               break;
            case 3:
            case 4:
               if ( menuProcessor == null )
               {
                  menuProcessor = new MenuProcessor( input, beeper, gameProcessor );
               }
               menuProcessor.Process();
               break;
            case 5:
               menuProcessor = null;
               gameProcessor.Process();
               break;
         }
      }
   }
}
