// Stand-in for UnityStandardAssets.CrossPlatformInput: the on-screen stick's axes.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// What the on-screen stick last set for the axis, 0 before that.
        /// </summary>
        public static float GetAxis(string name)
        {
            return axes.TryGetValue(name, out float value) ? value : 0f;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }
    }
}
