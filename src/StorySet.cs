/*
 * Shows story panels one at a time by index. AddStory stores hidden panels, PlayStory shows the
 * panel at mStoryIndex, CloseStory hides it, AdvanceStory moves on, and EndStory hides every panel
 * before the index.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System.Linq;

namespace CombinedPrototypes
{
    public class StorySet
    {
        private List<Story> mStoryList;
        private int mStoryIndex;
        public StorySet()
        {
            mStoryList = new List<Story>();
            mStoryIndex = 0;
        }

        public void AddStory(Vector2 position, string texture)
        {
            Story newStory = new Story(position, texture);
            newStory.RemoveFromAutoDrawSet();
            mStoryList.Add(newStory);
        }

        /// <summary>
        /// ElementAt throws once mStoryIndex is past the last panel, so check AllStoryHasPlayed
        /// first; CloseStory needs the same check.
        /// </summary>
        public void PlayStory()
        {
            mStoryList.ElementAt(mStoryIndex).AddToAutoDrawSet();
            mStoryList.ElementAt(mStoryIndex).AddToAutoDrawSet();
        }

        public void AdvanceStory()
        {
            mStoryIndex++;
        }

        public bool AllStoryHasPlayed()
        {
            int storyCounter = mStoryList.Count;
            // Returns true once the index reaches the count, for example after three advances with
            // three panels; an empty set counts as played.
            if (mStoryIndex < storyCounter)
                return false;
            else
                return true;
        }

        public void CloseStory()
        {
            mStoryList.ElementAt(mStoryIndex).RemoveFromAutoDrawSet();
        }

        public void EndStory()
        {
            for (int storyCounter = 0; storyCounter < mStoryIndex; storyCounter++)
            {
                mStoryList.ElementAt(storyCounter).RemoveFromAutoDrawSet();
            }
        }

    }
}
