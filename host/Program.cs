using System;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;
using UnityEngine;

// The start: plays Unity's part. It builds the scenes, runs frames, and reads each typed line as C# run against the
// live game, standing in for the mouse (a click is the handler it would call). End of input quits the game.
public class Globals
{
    public GameManager GM => EngineHost.Find<GameManager>();
    public Menu Title => EngineHost.Find<Menu>();
    public void Run(float seconds) => EngineHost.Run(seconds);
}

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        var globals = new Globals();
        var options = ScriptOptions.Default
            .AddReferences(typeof(GameManager).Assembly, typeof(GameObject).Assembly)
            .AddImports("System", "System.Linq", "System.Collections.Generic", "UnityEngine");
        ScriptState<object> state = null;
        Console.WriteLine("Game started. Type C# against the live game (GM, Title, Run(seconds)); end of input quits.");

        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            try
            {
                state = state == null
                    ? CSharpScript.RunAsync(line, options, globals).Result
                    : state.ContinueWithAsync(line, options).Result;
                if (state.ReturnValue != null) Console.WriteLine(state.ReturnValue);
            }
            catch (CompilationErrorException e) { Console.WriteLine(string.Join(Environment.NewLine, e.Diagnostics)); }
            catch (AggregateException e) { Console.WriteLine("Error: " + e.InnerException); }
            catch (Exception e) { Console.WriteLine("Error: " + e); }
        }

        if (!EngineHost.QuitRequested)
        {
            if (globals.GM != null) globals.GM.Quit(); else Application.Quit();
        }
    }
}
