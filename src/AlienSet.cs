/*
 * Keeps a group of aliens that are each taken out of the auto-draw set when added, and then
 * handles them together. The caller adds aliens by kind and calls Update once per frame with the
 * hero, blocks and world bounds. It can also reset the aliens, or add them to or remove them from
 * the auto-draw set, all as one set.
 */
using System;
using System.Collections.Generic;
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace CombinedPrototypes
{
    public class AlienSet
    {
        /// <summary>
        /// Holds every alien added through AddAlien. AllAliens returns this same list, so any
        /// change a caller makes to it also changes the set.
        /// </summary>
        private List<Alien> mAlienList;

        public AlienSet()
        {
            mAlienList = new List<Alien>();
        }
        public void Update(Hero hero, List<Block> blocks, List<Alien> aliens, float south, float north, float east, float west)
        {
            // Aliens are handled in list order: each gets TopOfAutoDrawSet, then its own Update
            // with all arguments passed on unchanged.
            foreach (Alien alien in mAlienList)
            {
                alien.TopOfAutoDrawSet();
                alien.Update(hero, blocks, aliens, south, north, east, west);
            }
        }

        public void AddAlien(Vector2 pntOne,Vector2 pntTwo, Vector2 pntThree)
        {
            // This overload always builds a HomingAlien from the three points.
            Alien temp = new HomingAlien(pntOne,pntTwo,pntThree);
            // New aliens start outside the auto-draw set, so none is drawn until AddAllToADS is
            // called.
            temp.RemoveFromAutoDrawSet();
            mAlienList.Add(temp);
        }

        /* Adds aliens to the set by their type, based on the designations used n
         * by group 2 for their yellow aliens. Random aliens are the purple, but
         * with a periodic check for direction change
         */
        public void AddAlien(Vector2 position, string type)
        {
            // A type string that matches no case, or a null one, adds nothing, because there is no
            // default branch.
            switch (type)
            {
                // Horizontal, vertical, random and sleeping all become a LinearAlien with the type
                // string passed on; only homing builds a HomingAlien, from the position alone.
                case "horizontal":
                    LinearAlien temp1 = new LinearAlien(position, type);
                    temp1.RemoveFromAutoDrawSet();
                    mAlienList.Add(temp1);
                    break;
                case "vertical":
                    LinearAlien temp2 = new LinearAlien(position, type);
                    temp2.RemoveFromAutoDrawSet();
                    mAlienList.Add(temp2);
                    break;
                case "random":
                    LinearAlien temp3 = new LinearAlien(position, type);
                    temp3.RemoveFromAutoDrawSet();
                    mAlienList.Add(temp3);
                    break;
                case "homing":
                    HomingAlien temp4 = new HomingAlien(position);
                    temp4.RemoveFromAutoDrawSet();
                    mAlienList.Add(temp4);
                    break;
                case "sleeping":
                    LinearAlien temp5 = new LinearAlien(position, type);
                    temp5.RemoveFromAutoDrawSet();
                    mAlienList.Add(temp5);
                    break;

            }
        }

        public List<Alien> AllAliens()
        {
            return mAlienList;
        }

        public int Count()
        {
            return mAlienList.Count;
        }

        public void ResetAll()
        {
            // Each alien resets itself, and the list keeps the same members in the same order.
            foreach (Alien alien in mAlienList)
            {
                alien.Reset();
            }
        }

        public void RemoveAllFromADS()
        {
            foreach (Alien a in mAlienList)
            {
                a.RemoveFromAutoDrawSet();
            }
        }

        public void AddAllToADS()
        {
            foreach (Alien alien in mAlienList)
            {
                alien.AddToAutoDrawSet();
            }
        }
    }
}
