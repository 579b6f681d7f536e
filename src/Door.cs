/*
 * A door is a wall that blocks the hero until the hero holds a key. Touching it with a key uses up
 * the key, plays the open_door cue and takes the door out of the auto draw set.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Door : Wall
    {

        public Door(Vector2 position, float w, float h, float angle)
            : base(position, w, h, angle)
        {
            Texture = "Door";
        }
        public Door(Vector2 position, float w, float h, float angle, string type)
            : base(position, w, h, angle)
        {
            Texture = "Door";
        }
        public void HeroKey(Hero mHero)
        {
            // While the hero has no key and the door is still drawn, it pushes the hero out like a
            // wall and stops there.
            if (!mHero.GetKey() && IsInAutoDrawSet())
            {
                update(mHero);
                return;
            }
            if (Collided(mHero))
            {
                mHero.RemoveKey();
                XNACS1Base.PlayACue("open_door");
                RemoveFromAutoDrawSet();
            }
        }
    }//end door class
}
