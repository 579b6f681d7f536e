/*
 * A Wall with the given position, size and angle that starts invisible.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class LevelEntranceBlocker : Wall
    {
        public LevelEntranceBlocker(Vector2 position, float w, float h, float angle)
             : base(position, w, h, angle)
        {
            Visible = false;
        }
    }
}
