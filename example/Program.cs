using System;

namespace Example
{
    /// <summary>
    /// The console host that will do Unity's part: build the placeholder scene, run the frames
    /// and take typed input. Until the client scripts are in the build it only reports that.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("The game's client and scene are not in the build yet; run the tests for the server side.");
            return 0;
        }
    }
}
