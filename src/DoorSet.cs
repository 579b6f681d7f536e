/*
 * Keeps two lists of doors: a live list that update checks against the hero each frame, and a
 * template list whose doors CopySet rebuilds into the live list. Both AddDoor overloads take the
 * new door out of the auto-draw set, and AddAllToADS and RemoveAllFromADS switch drawing on and
 * off for the live list. A door that leaves the draw set is set to null in its slot instead of
 * being removed, so every loop over the live list skips nulls.
 */
using System.Collections.Generic;

using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CombinedPrototypes
{
    public class DoorSet
    {
        public DoorSet() 
        {
            mDoors = new List<Door>();
            mDoorHardCopy = new List<Door>();
        }

        /// <summary>
        /// Each live door gets HeroKey with the hero. A door that is no longer in the auto-draw set
        /// afterwards is nulled, so later frames stop checking it.
        /// </summary>
        public void update(Hero hero)
        {
            int Size = mDoors.Count;

            for (int i = 0; i < Size; i++)
            {
                if (mDoors[i] != null)
                {
                    mDoors[i].HeroKey(hero);
                    if (!mDoors[i].IsInAutoDrawSet())
                    {
                        // Nulling keeps the count and the indices unchanged, which is why callers
                        // of AllDoors must expect null entries.
                        mDoors[i] = null;
                    }
                }
            }
            
        }

        //copy
        public void AddDoor(Vector2 position, float w, float h, float angle)
        {
            Door inheritance = new Door(position, w, h, angle);
            inheritance.RemoveFromAutoDrawSet();
            // Goes only into the template list, so it is neither checked nor drawn until CopySet
            // copies it.
            mDoorHardCopy.Add(inheritance);
        }
        //normal
        public void AddDoor(Vector2 position, float w, float h, float angle, string type)
        {
            Door inheritance = new Door(position, w, h, angle, type);
            inheritance.RemoveFromAutoDrawSet();
            mDoors.Add(inheritance);
        }

        public void AddAllToADS()
        {
            foreach (Door i in mDoors)
            {
                if(i != null)
                    i.AddToAutoDrawSet();
            }
        }

        public void RemoveAllFromADS()
        {
            foreach (Door i in mDoors)
            {
                if (i != null)
                    i.RemoveFromAutoDrawSet();
            }
        }

        public List<Door> AllDoors()
        {
            // Returns the live list itself, not a copy, and it may hold null entries.
            return mDoors;
        }

        /// <summary>
        /// Appends a fresh door built from each template's center, size and angle, so calling it
        /// twice adds two copies of every template.
        /// </summary>
        public void CopySet()
        {
            foreach (Door i in mDoorHardCopy)
            {
                Door inheritance = new Door(i.Center, i.Width, i.Height, i.RotateAngle);
                mDoors.Add(inheritance);
            }
        }

        private List<Door> mDoors;
        private List<Door> mDoorHardCopy;

    }
}
