/*
 * Keeps a level's keys in two lists. AddKey stores hidden templates in mKeyHardCopy, and CopyKeys
 * builds fresh Key objects at their centers into mKeys, which update and the auto-draw methods
 * work on. A key that has left the auto-draw set after its update is dropped.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class KeySet
    {
        private List<Key> mKeys;
        /// <summary>
        /// Templates that are never updated or drawn; CopyKeys reads only their Center.
        /// </summary>
        private List<Key> mKeyHardCopy;
        public KeySet()
        {
            mKeys = new List<Key>();
            mKeyHardCopy = new List<Key>();
        }
        public void update(Hero hero)
        {
            int itemCount = mKeys.Count;

            for (int i = 0; i < itemCount; i++)
            {
                if (mKeys[i] != null)
                {
                    mKeys[i].UpdateKey(hero);

                    if (!mKeys[i].IsInAutoDrawSet())
                    {
                        // The slot is nulled rather than removed, so the index loop and its cached
                        // count stay valid and later passes skip it.
                        mKeys[i] = null;
                    }
                }
            }
        }

        public void AddKey(Vector2 position)
        {
            Key newKey = new Key(position);
            newKey.RemoveFromAutoDrawSet();
            mKeyHardCopy.Add(newKey);
        }

        public void RemoveAllFromADS()
        {
            foreach (Key key in mKeys)
            {
                if (key != null)
                    key.RemoveFromAutoDrawSet();
            }
        }

        public void AddAllToADS()
        {
            foreach(Key key in mKeys)
            {
                if (key != null)
                    key.AddToAutoDrawSet();
            }
        }

        public void CopyKeys()
        {
            foreach (Key key in mKeyHardCopy)
            {
                Key secondKey = new Key(key.Center);
                mKeys.Add(secondKey);
            }
        }
    }
}
