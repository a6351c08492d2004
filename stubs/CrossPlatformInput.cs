// Stand-in for Standard Assets cross-platform input (UnityStandardAssets.CrossPlatformInput): no virtual button is ever pressed here, so releasing one by name does nothing.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static void SetButtonUp(string name)
        {
        }
    }
}
