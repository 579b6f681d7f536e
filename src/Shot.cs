/*
 * A small animated circle that starts at the given origin and travels in the given direction.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Shot : XNACS1Circle
    {
        protected Vector2 m_origin;
        protected float m_shotSpeedMultiple = 2f;
        protected int m_range = 3;

        public Shot()
            : base()
        { }

        static float RADIUS = 0.5f;
        public Shot(Vector2 shotOrigin, Vector2 shotDirectionVector)
            :base(shotOrigin, RADIUS)
        {
            VelocityDirection = shotDirectionVector;
            // Scales the velocity by m_shotSpeedMultiple after its direction is set; the
            // parameterless constructor skips all of this setup.
            Velocity *= m_shotSpeedMultiple;
            ShouldTravel = true;
            
            SetTextureSpriteSheet("characterSpriteSheet", 6, 6, 1);
            UseSpriteSheet = true;
            SetTextureSpriteAnimationFrames(0, 2, 1, 2, 3, SpriteSheetAnimationMode.AnimateSwing);
            UseSpriteSheetAnimation = true;
        }

        

    }
}
