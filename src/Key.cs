/*
 * Pickup rectangle, 3 by 1.8. UpdateKey gives the hero a key on contact and removes the key from
 * the auto draw set.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Key : XNACS1Rectangle
    {
        public Key(Vector2 position)
        {
            Center = position;
            Height = 1.8f;
            Width = 3f;
            Texture = "key";
        }

        public void UpdateKey(Hero mHero)
        {
            if (Collided(mHero))
            {
                mHero.SetKey();
                RemoveFromAutoDrawSet();
            }
        }
    }//end key class
}//end namespace
