/*
 * A black rectangle pickup. On each UpdateItem call in which it overlaps the hero, it gives the
 * hero the key through SetKey and removes itself from the auto-draw set.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Item : XNACS1Rectangle
    {
        public Item(Vector2 position, float height, float width)
        {
            Center = position;
            Height = height;
            Width = width;
            Color = Color.Black;
        }

        public void UpdateItem(Hero mHero)
        {
            if(this.Collided(mHero))
            {
                mHero.SetKey();
                this.RemoveFromAutoDrawSet();
            }
        }
    }
}
