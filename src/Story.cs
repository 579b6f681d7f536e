/*
 * A story panel is a 40 by 25 rectangle showing one texture at a given position. The parameterless
 * constructor leaves size and texture at the base defaults.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    class Story : XNACS1Rectangle
    {

        private const int STD_X_SIZE = 40;
        private const int STD_Y_SIZE = 25;

        public Story() { }
        public Story(Vector2 position, string texture)
        {
            Center = position;
            Width = STD_X_SIZE;
            Height = STD_Y_SIZE;
            Texture = texture;
        }

    }
}
