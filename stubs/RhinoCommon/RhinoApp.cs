// Stand-in for the CAD host's application object: the command line is the console, and a command
// runs only when the plug-in that holds it was loaded.
using Rhino.Commands;

namespace Rhino
{
    public static class RhinoApp
    {
        public static void WriteLine(string message) => Console.WriteLine(message);

        /// <summary>Runs a registered command by its English name, as typed on the command line.</summary>
        public static Result RunScript(string commandName)
        {
            WriteLine("Command: " + commandName);
            if (!Command.Registered.TryGetValue(commandName, out var command))
            {
                WriteLine("Unknown command: " + commandName);
                return Result.UnknownCommand;
            }
            return command.Run(RhinoDoc.ActiveDoc, RunMode.Interactive);
        }
    }
}
