using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the example starts it, on the save folder of the test (see Fresh).
/// Disposing it closes the app as a phone does, which writes the save.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly StringWriter Output = new StringWriter();

    public Play()
    {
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

    public void Dispose()
    {
        Host.Quit();
        Assert.True(Host.Errors == 0, Output.ToString());
    }
}

/// <summary>
/// Runs a test in a fresh load of the game, the stand-ins and the example, as a new process would
/// start them, on a save folder of its own. A test calls Run first and returns when it answers true;
/// Restarts runs methods one after another, each in a fresh load on the same save, as when the
/// player closes the app and starts it again.
/// </summary>
public static class Fresh
{
    public static bool Run(object test, [CallerMemberName] string method = "")
    {
        if (AssemblyLoadContext.GetLoadContext(typeof(Fresh).Assembly) != AssemblyLoadContext.Default) return false;
        Restarts(test, method);
        return true;
    }

    public static void Restarts(object test, params string[] methods)
    {
        string save = Path.Combine(Path.GetTempPath(), "race-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", save);
        try
        {
            foreach (string method in methods) RunFresh(test.GetType().FullName, method);
        }
        finally
        {
            if (Directory.Exists(save)) Directory.Delete(save, true);
        }
    }

    static void RunFresh(string typeName, string method)
    {
        Context context = new Context();
        try
        {
            Type type = context.LoadFromAssemblyPath(typeof(Fresh).Assembly.Location).GetType(typeName);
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
