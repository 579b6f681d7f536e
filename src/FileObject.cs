using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class FileObject : XNACS1Rectangle
    {
        private String mFileName;
        private bool mSelected;
        private Vector2 mStartPos;

        /// <summary>
        /// Initializes a new instance of FileObject with the center and string for the file name
        /// </summary>
        /// <param name="center">The center of the object</param>
        /// <param name="fileName">The path to the file</param>
        public FileObject(Vector2 center, String fileName)
        {
            Center = center;
            // Drops the first 9 characters, which is the length of the "./Levels/" prefix that
            // LoadFile passes in, so the stored name is relative to that folder. A shorter path
            // throws.
            mFileName = fileName.Remove(0, 9);

            Width = 20;
            Height = 3;

            // The starting position is kept so Update can apply an absolute offset each frame,
            // which means the offset never adds up over frames.
            mStartPos = new Vector2(center.X, center.Y);

            Color = Color.Black;

            // Labels are cut to 20 characters so the text fits the 20-unit-wide box; the full name
            // is still kept in mFileName.
            if (mFileName.Length > 20)
                Label = mFileName.Remove(20);
            else
                Label = mFileName;

            LabelColor = Color.White;
        }

        /// <summary>
        /// Updates the file position based on the offset given
        /// </summary>
        /// <param name="offset">The offset to move the FileObject</param>
        public void Update(float offset)
        {
            CenterY = mStartPos.Y + offset;
            // Moves this entry to the top of the draw order every frame.
            TopOfAutoDrawSet();
        }

        /// <summary>
        /// Gets the file name of the FileObject
        /// </summary>
        /// <returns>A string of the file name</returns>
        public String GetFileName()
        {
            return mFileName;
        }

        /// <summary>
        /// Sets the FileObject whether or not it's selected
        /// </summary>
        /// <param name="selected">Bool to set selected</param>
        public void SetSelected(bool selected)
        {
            mSelected = selected;
        }
    }
}
