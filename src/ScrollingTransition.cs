/*
 * Shows a transition screen whose canvas scrolls upward from y = 0 until it reaches the screen's
 * center. It then waits for Start, which hides the canvas and sets mReady.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    class ScrollingTransition : SplashScreen
    {
        private XNACS1Rectangle mScrollingCanvas;
        public ScrollingTransition(Vector2 center, float w, float h)
            : base(center, w, h)
        {
            // Starts at y 0 and hidden, so it appears only once StartScrollingTransition is
            // called.
            mScrollingCanvas = new XNACS1Rectangle(new Vector2(center.X, 0), w, h);
            mScrollingCanvas.RemoveFromAutoDrawSet();
            mScrollingCanvas.Texture = "level2Transition";
        }

        public override void update()
        {
            // The canvas travels only while below center, so it stops there.
            if (mScrollingCanvas.CenterY < Center.Y)
            {
                mScrollingCanvas.ShouldTravel = true;
                mScrollingCanvas.Velocity = new Vector2(0f, 0.1f);
            }
            else
                mScrollingCanvas.ShouldTravel = false;
            // Start is honoured at any time, even before the scroll has finished.
            if (XNACS1Base.GamePad.ButtonStartClicked())
            {
                mScrollingCanvas.RemoveFromAutoDrawSet();
                mReady = true;
            }
        }

        public void StartScrollingTransition()
        {
            mScrollingCanvas.AddToAutoDrawSet();
            mScrollingCanvas.TopOfAutoDrawSet();
        }

    }
}
