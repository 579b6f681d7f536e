/*
 * Holds a level's lasers and updates those still shown. update first drops, by nulling its slot,
 * every laser not in the auto-draw set, then passes the hero and blocks to each remaining laser's
 * update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using XNACS1Lib;


namespace CombinedPrototypes
{
    public class LaserSet
    {
        private List<Laser> mLasers;

        public LaserSet()
        {
            mLasers = new List<Laser>();
        }

        public void update(Hero hero, List<Block> block)
        {
            int itemCount = mLasers.Count;

            for (int i = 0; i < itemCount; i++)
            {
                if (mLasers[i] != null)
                {
                    // AddLaser hides each new laser, so AddAllToADS must run before the first
                    // update, or every laser is nulled here and never comes back.
                    if (!mLasers[i].IsInAutoDrawSet())
                    {
                        mLasers[i] = null;
                    }
                }
            }

            foreach(Laser laser in mLasers)
            {
                if (laser != null)
                    laser.update(hero, block);
            }
        }

        public void AddLaser(Vector2 start, Vector2 end, float width)
        {
            Laser newLaser = new Laser(start, end, width);
            // Created hidden; AddAllToADS shows it.
            newLaser.RemoveFromAutoDrawSet();
            mLasers.Add(newLaser);
        }

        public void AddAllToADS()
        {
            foreach (Laser laser in mLasers)
            {
                if (laser != null)
                    laser.AddToAutoDrawSet();
            }
        }
        public void RemoveAllFromADS()
        {
            foreach (Laser laser in mLasers)
            {
                if (laser != null)
                    laser.RemoveFromAutoDrawSet();
            }
        }

    }
}
