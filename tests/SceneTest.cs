/*
 * Gives the scene tests a common base with shared setup and helpers. Parallel runs are off for the
 * assembly because every test shares the static Engine, PlayerPrefs, environment variables and
 * console. The static constructor points prefs at a temp file and registers the scenes once, the
 * instance constructor resets this shared state before each test, and Dispose restores the
 * console.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    using System;
    using System.IO;
    using UnityEngine;
    using Xunit;

    // Each test starts on a fresh engine with empty prefs, the log captured, and the ad stand-in reachable.
    public abstract class SceneTest : IDisposable
    {
        /// <summary>
        /// The process console writer, saved before any redirect so that Dispose can put it back.
        /// </summary>
        static readonly TextWriter console = Console.Out;
        /// <summary>
        /// Started once per process; its return value is what WWW_PROXY is reset to before each
        /// test.
        /// </summary>
        protected static readonly string AdServer = Ads.AdServer.Start();
        protected readonly StringWriter Log = new StringWriter();

        static SceneTest()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "velvador-test-prefs.txt"));
            Example.Scenes.Register();
        }

        protected SceneTest()
        {
            // Reset for every test because a test may point WWW_PROXY elsewhere.
            Environment.SetEnvironmentVariable("WWW_PROXY", AdServer);
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            SystemInfo.graphicsShaderLevel = 30;
            Console.SetOut(Log);
        }

        protected static void Load(string scene)
        {
            Engine.LoadScene(scene);
            // A second of frames lets start-up work happen before the test asserts.
            Engine.Run(1);
        }

        protected static T Find<T>(string name)
        {
            return GameObject.Find(name).GetComponent<T>();
        }

        protected static string TextOf(string name)
        {
            return Find<UnityEngine.UI.Text>(name).text;
        }

        // Taps a button as the host does, then runs a second of frames.
        protected static void Tap(string name)
        {
            // Fails the test, naming the button, when Host.Tap returns false.
            Assert.True(Example.Host.Tap(name), "no active button " + name);
            Engine.Run(1);
        }

        protected static void Back()
        {
            // Back sends Escape through the host, then runs a second of frames.
            Example.Host.Act("Escape");
            Engine.Run(1);
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }
    }
}
