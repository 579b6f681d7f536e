/*
 * A 2-by-2 rectangle centered at the given position, drawn with the full-heart texture.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Heart : XNACS1Rectangle
    {
        public Heart(Vector2 position)
        {
            Center = position;
            Height = 2;
            Width = 2;
            Texture = "fullheart";
        }
    }
}
