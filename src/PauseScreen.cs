/*
 * Shows a pause image on a rectangle that starts out of the auto-draw set. The caller moves it
 * with changePos and shows or hides it with showPause and hidePause.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNACS1Lib;

namespace CombinedPrototypes
{
    class PauseScreen : XNACS1Rectangle
    {
        /// <summary>
        /// This constructor sets no texture or size and leaves the rectangle in whatever draw state
        /// the base gives it.
        /// </summary>
        public PauseScreen()
            : base()
        { }

        public PauseScreen(Vector2 centerPos, float x, float y)
        {
            Center = centerPos;
            Width = x;
            Height = y;
            Texture = "pause";
            // Starts hidden, so the image appears only after showPause.
            RemoveFromAutoDrawSet();
        }

        public void changePos(Vector2 centerPos)
        {
            Center = centerPos;
        }

        public void showPause()
        {
            AddToAutoDrawSet();
        }

        public void hidePause()
        {
            RemoveFromAutoDrawSet();
        }

    }
}
