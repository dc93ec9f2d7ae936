// The host's part: it takes actions, runs frames and prints what the screen holds.
namespace Example
{
    using System;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public static class Host
    {
        public static void Main(string[] args)
        {
            // Unless WWW_PROXY is already set, the ad server is started on a loopback port and its
            // address becomes the proxy for every later WWW request.
            if (Environment.GetEnvironmentVariable("WWW_PROXY") == null)
                Environment.SetEnvironmentVariable("WWW_PROXY", Ads.AdServer.Start());
            SystemInfo.graphicsShaderLevel = 30;
            Scenes.Register();
            // The first argument names the scene, Splash by default, and Run(1) then steps 50
            // frames of 0.02 seconds before the first printout.
            Engine.LoadScene(args.Length > 0 ? args[0] : "Splash");
            Engine.Run(1);
            Show();
            string line;
            // Each non-blank input line is echoed, acted on and followed by one second of frames
            // before the screen is printed again, and the loop ends with the input.
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                Console.WriteLine("> " + line);
                Act(line);
                Engine.Run(1);
                Show();
            }
        }

        // A button's name taps it, Escape presses the back key for one frame, and "wait N" runs N seconds.
        public static void Act(string action)
        {
            float seconds;
            if (action == "Escape")
            {
                Engine.PressKey(KeyCode.Escape);
                Engine.Frame();
            }
            else if (action.StartsWith("wait ") && float.TryParse(action.Substring(5), out seconds))
                Engine.Run(seconds);
            else if (!Tap(action))
                Console.WriteLine("No active button named " + action);
        }

        public static bool Tap(string name)
        {
            // Only buttons on active objects count, and the first match wins: in MainMenu the
            // garage's PlayBtn is found while SelectLevelGO is inactive.
            var button = Engine.Active<Button>().FirstOrDefault(b => b.name == name && b.enabled);
            if (button == null) return false;
            var trigger = button.GetComponent<EventTrigger>();
            // Down, click and up run in one call, so an EventTrigger-driven button such as
            // NitroBtn is released with no frame in between.
            if (trigger != null) trigger.PointerDown.Invoke();
            button.onClick.Invoke();
            if (trigger != null) trigger.PointerUp.Invoke();
            return true;
        }

        public static void Show()
        {
            Console.WriteLine("== " + Application.loadedLevelName + " ==");
            foreach (var text in Engine.Active<Text>().Where(t => t.enabled))
                Console.WriteLine(text.name + ": " + text.text);
            Console.WriteLine("Buttons: " + string.Join(" ", Engine.Active<Button>().Where(b => b.enabled).Select(b => b.name)));
        }
    }
}
