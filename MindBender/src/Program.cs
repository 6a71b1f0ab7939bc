/*
 * Entry point: creates the game driver, runs it, and disposes it when Run returns.
 */
namespace MindBender {
    static class Program {

        static void Main (string[] args)  {
            using (GameDriver game = new GameDriver ()) {
                game.Run ();
            }

        }
    }
}
