// Stand-in for Standard Assets cross-platform input (UnityStandardAssets.CrossPlatformInput): virtual buttons held down, released by name.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> held = new HashSet<string>();

        public static void SetButtonDown(string name)
        {
            held.Add(name);
        }

        public static void SetButtonUp(string name)
        {
            held.Remove(name);
        }
    }
}
