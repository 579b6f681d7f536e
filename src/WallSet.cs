/*
 * Keeps the list of walls, updates each one against the hero, and moves the whole list in or out
 * of the auto-draw set.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class WallSet
    {
        private List<Wall> mWallList;

        public WallSet()
        {
            mWallList = new List<Wall>();
        }

        public void update(Hero hero)
        {
            foreach(Wall w in mWallList)
                w.update(hero);
        }

        /// <summary>
        /// Only "normal" and "entrance" create walls, and any other type string adds nothing. New
        /// walls are removed from the auto-draw set at once, so they stay undrawn until
        /// AddAllToADS.
        /// </summary>
        public void AddWall(Vector2 position, float w, float h, float angle, string type)
        {
            switch(type)
            {
                case "normal":
                    {
                        Wall newWall = new Wall(position, w, h, angle);
                        newWall.RemoveFromAutoDrawSet();
                        mWallList.Add(newWall);
                        break;
                    }
                case "entrance":
                    {
                        LevelEntranceBlocker newWall = new LevelEntranceBlocker(position, w, h, angle);
                        newWall.RemoveFromAutoDrawSet();
                        mWallList.Add(newWall);
                        break;
                    }

            }
        }

        public void MakeInvisible()
        {
            foreach(Wall w in mWallList)
            {
                w.RemoveFromAutoDrawSet();
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by callers alter this set.
        /// </summary>
        public List<Wall> AllWalls()
        {
            return mWallList;
        }

        public int Count()
        {
            return mWallList.Count;
        }

        public void AddAllToADS()
        {
            foreach(Wall w in mWallList)
            {
                w.AddToAutoDrawSet();
            }
        }

        /// <summary>
        /// Does the same as MakeInvisible.
        /// </summary>
        public void RemoveAllToADS()
        {
            foreach(Wall w in mWallList)
            {
                w.RemoveFromAutoDrawSet();
            }
        }
    }
}
