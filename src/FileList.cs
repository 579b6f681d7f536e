using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class FileList
    {
        private LinkedList<FileObject> mFiles;
        private XNACS1Rectangle mCursor;
        private Vector2 mStartPos;
        private Vector2 mCurrentPos;
        private int mCurrentSelected;
        private float mOffset;

        /// <summary>
        /// Initiliazes the file list
        /// </summary>
        public FileList()
        {
            mFiles = new LinkedList<FileObject>();
            // X is the middle of the world, but Y is half the world height, not the midpoint. The
            // two agree only when WorldMin.Y is 0.
            mStartPos = new Vector2((XNACS1Base.World.WorldMax.X + XNACS1Base.World.WorldMin.X) / 2, (XNACS1Base.World.WorldMax.Y - XNACS1Base.World.WorldMin.Y) / 2);
            mCurrentPos = new Vector2(mStartPos.X, mStartPos.Y);
            mCurrentSelected = 0;
            mOffset = 8f;

            mCursor = new XNACS1Rectangle(mStartPos, 21, 4);
            mCursor.Texture = "cursor";
            mCursor.RemoveFromAutoDrawSet();
        }

        /// <summary>
        /// Updates a FileList with the total amount of files and gets the files from file paths
        /// </summary>
        public void UpdateList(String[] files)
        {
            DeleteList();

            // Entries are placed downward from mStartPos, mOffset units apart. With an offset of
            // 8, entry 2 is at mStartPos.Y - 16.
            for (int x = files.Length, i = 0; i < x; i++)
            {
                FileObject f = new FileObject(new Vector2(mStartPos.X, mStartPos.Y - (i * mOffset)), files[i]);
                mFiles.AddLast(f);
            }

            // An empty Levels folder gives an empty list with nothing selected.
            if (mFiles.Count != 0)
                mFiles.ElementAt(0).SetSelected(true);
            mCurrentSelected = 0;
            mCursor.AddToAutoDrawSet();
        }

        /// <summary>
        /// Clears the FileList for new files to be loaded
        /// </summary>
        public void DeleteList()
        {
            while (mFiles.Count != 0)
            {
                mFiles.ElementAt(0).RemoveFromAutoDrawSet();
                mFiles.RemoveFirst();
            }
        }

        /// <summary>
        /// Updates the FileList position based on number of elements and current selected
        /// </summary>
        /// <param name="currentSelected">The index number of the selected element</param>
        public void UpdatePosition(int currentSelected)
        {
            mCursor.TopOfAutoDrawSet();

            int n = mFiles.Count;
            // The offset comes from the previous frame's mCurrentPos, so the list reaches a new
            // selection one frame after it changes. Selecting index 2 lifts every entry by 16,
            // which brings it to the cursor at mStartPos.
            float currentOffset = mCurrentPos.Y - mStartPos.Y;

            mCurrentPos.Y = mStartPos.Y + ((currentSelected) * mOffset);

            if (mCurrentSelected != currentSelected)
            {
                // Mark the new entry first, then clear the old one. Both indices have to be in
                // range, since ElementAt throws otherwise.
                mFiles.ElementAt(currentSelected).SetSelected(true);
                mFiles.ElementAt(mCurrentSelected).SetSelected(false);
                mCurrentSelected = currentSelected;
            }

            // ElementAt walks the linked list on each call, so the loop costs O(n²). That is fine
            // for short lists.
            for (int x = 0; x < n; x++)
            {
                mFiles.ElementAt(x).Update(currentOffset);
            }
        }

        /// <summary>
        /// Gets the selected file name string
        /// </summary>
        /// <returns>The file path of selected file</returns>
        public String GetSelectedFileName()
        {
            // An empty list has no file to give, so the name is empty, as LoadFile's after a Reset.
            if (mFiles.Count == 0)
                return "";
            return mFiles.ElementAt(mCurrentSelected).GetFileName();
        }

        /// <summary>
        /// Gets the amount of files
        /// </summary>
        public int Count()
        {
            return mFiles.Count;
        }

        /// <summary>
        /// Resets the FileList.
        /// </summary>
        public void Reset()
        {
            DeleteList();
            // Hides the cursor along with the entries. UpdateList shows it again.
            mCursor.RemoveFromAutoDrawSet();
        }
    }
}
