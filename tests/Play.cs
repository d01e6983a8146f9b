using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the example starts it, on a save folder of its own.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "race-test-" + Guid.NewGuid().ToString("N"));
    public readonly StringWriter Output = new StringWriter();

    public Play()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveFolder);
        UnityEngine.Random.InitState(7);
        Host.Out = Output;
        Scenes.Register();
        Host.Begin("Garage");
    }

    public string Screen { get { return Host.ScreenText(); } }

    public void Tap(string name, float seconds = 0.2f)
    {
        Assert.Null(Host.Tap(name));
        Host.Wait(seconds);
    }

    public void Press(string name) { Assert.Null(Host.Press(name)); Host.Frame(); }
    public void Release(string name) { Assert.Null(Host.Release(name)); Host.Frame(); }
    public void Wait(float seconds) { Host.Wait(seconds); }

    /// <summary>Closes the app as a phone does, starts the example again on the same save with these
    /// commands, and gives what it printed.</summary>
    public string Restart(params string[] commands)
    {
        Host.Quit();
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Scenes).Assembly.Location + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = SaveFolder;
        using Process example = Process.Start(start);
        example.StandardInput.Write(string.Join("\n", commands) + "\n");
        example.StandardInput.Close();
        string printed = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        return printed;
    }

    public void Dispose()
    {
        Assert.True(Host.Errors == 0, Output.ToString());
        try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
    }
}

/// <summary>
/// Runs a test in a fresh load of the game, the stand-ins and the example, as a new process would
/// start them: a test calls it first and returns when it answers true.
/// </summary>
public static class Fresh
{
    public static bool Run(object test, [CallerMemberName] string method = "")
    {
        if (AssemblyLoadContext.GetLoadContext(typeof(Fresh).Assembly) != AssemblyLoadContext.Default) return false;
        Context context = new Context();
        try
        {
            Type type = context.LoadFromAssemblyPath(typeof(Fresh).Assembly.Location).GetType(test.GetType().FullName);
            type.GetMethod(method).Invoke(Activator.CreateInstance(type), null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            context.Unload();
        }
        return true;
    }

    sealed class Context : AssemblyLoadContext
    {
        public Context() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(Fresh).Assembly.Location), name.Name + ".dll");
            return name.Name == "Game" || name.Name == "Example" || name.Name == "Tests" ? LoadFromAssemblyPath(path) : null;
        }
    }
}
