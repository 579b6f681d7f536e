using Microsoft.Xna.Framework;
using XNACS1Lib;
using Microsoft.Xna.Framework.Input;

namespace CombinedPrototypes
{
    /// <summary>
    /// Splash screen that only waits for Start before marking itself ready.
    /// </summary>
    public class Transitions : SplashScreen
    {
        public Transitions(Vector2 center, float w, float h)
            : base(center, w, h)
        {
        }

        public override void update()
        {
            // StartSplashScreen shows the title's cursor, which a transition has no use for.
            mCursor.RemoveFromAutoDrawSet();
            if (XNACS1Base.GamePad.ButtonStartClicked())
            {
                mReady = true;
            }
        }
    }
}
