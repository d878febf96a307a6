// Stand-in for Unity Standard Assets' CrossPlatformInput, written for this project: the virtual
// axes hand on to the engine's Input.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return UnityEngine.Input.GetAxis(name);
        }
    }
}
