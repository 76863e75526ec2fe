using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Runs the game as `dotnet run --project stubs/UnityPlayer` does, in a working folder of its own.</summary>
    public static class Play
    {
        public static string Folder { get; private set; }

        /// <summary>Starts the game and runs the commands (one a line); returns what it printed.</summary>
        public static string Start(string commands = "frames 3", string folder = null)
        {
            Folder = folder ?? Directory.CreateTempSubdirectory("br").FullName;
            Directory.SetCurrentDirectory(Folder);
            return Capture(() => UnityPlayer.Program.Run(new StringReader(commands)));
        }

        /// <summary>Runs more commands in the running game.</summary>
        public static string Do(string commands) => Capture(() =>
        {
            foreach (var line in commands.Split('\n')) UnityPlayer.Program.Execute(line);
        });

        public static GameObject Find(string path) => Engine.FindAll(path, false).FirstOrDefault();

        public static T Get<T>(string path) => Engine.FindAll(path, true).First().GetComponent<T>();

        public static string Capture(System.Action action)
        {
            var output = new StringWriter();
            var old = System.Console.Out;
            System.Console.SetOut(output);
            try { action(); }
            finally { System.Console.SetOut(old); }
            return output.ToString();
        }
    }
}
