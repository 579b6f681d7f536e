// Stand-in for XNACS1Lib, written only from how the game's files call it.
using Microsoft.Xna.Framework;

namespace XNACS1Lib
{
    /// <summary>
    /// The part of the world the window shows. World y points up; the height follows the
    /// window's 16:9 shape.
    /// </summary>
    public class XNACS1World
    {
        public XNACS1World()
        {
            SetWorldCoordinate(Vector2.Zero, 100f);
        }

        public Vector2 WorldMin { get; private set; }
        public Vector2 WorldMax { get; private set; }
        public Vector2 WorldDimension { get { return WorldMax - WorldMin; } }

        /// <summary>While set, nothing travels and no sprite animation steps.</summary>
        public bool Paused { get; set; }

        public void SetWorldCoordinate(Vector2 lowerLeft, float width)
        {
            WorldMin = lowerLeft;
            WorldMax = lowerLeft + new Vector2(width, width * XNACS1Base.WindowHeight / XNACS1Base.WindowWidth);
        }
    }
}
