// Stand-in for Lean.Touch.LeanFinger (LeanTouch plug-in): the one finger of this stand-in, played by the mouse (Index -1).
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public int Index;
        internal Vector2 ScreenPosition;
        internal Vector2 LastScreenPosition;
        public bool StartedOverGui;

        /// <summary>Movement since the last frame, in pixels.</summary>
        public Vector2 ScreenDelta
        {
            get { return new Vector2(ScreenPosition.x - LastScreenPosition.x, ScreenPosition.y - LastScreenPosition.y); }
        }

        /// <summary>True when LeanTouch.PointerOverGui says the finger's screen point is over the UI.</summary>
        public bool IsOverGui
        {
            get { return LeanTouch.PointerOverGui != null && LeanTouch.PointerOverGui(ScreenPosition); }
        }
    }
}
