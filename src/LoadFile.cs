using System;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class LoadFile : XNACS1Rectangle
    {
        private String FileName;
        private bool mStarted;
        private bool mReady;
        private bool mToMenu;
        private string[] files;
        private FileList mFiles;

        private int mCurrentSelected;
        private int mTimer;
        private int mStartTime;
        private bool mStartTimer;
        private KeyboardState mOldKeyState;
        private KeyboardState mNewKeyState;

        /// <summary>
        /// Initializes a new instance of LoadFile with a Vector2 center and the object width and height.
        /// </summary>
        /// <param name="center">Vector2 as the center of the object.</param>
        /// <param name="w">A float of the object width.</param>
        /// <param name="h">A float of the object height.</param>
        public LoadFile(Vector2 center, float w, float h)
            : base(center, w, h)
        {
            mFiles = new FileList();
            RemoveFromAutoDrawSet();
            Color = Color.Black;

            mCurrentSelected = 0;
            mStartTime = 5;
            mTimer = 5;

            Texture = "levelselect";
            mOldKeyState = new KeyboardState();
            mNewKeyState = new KeyboardState();
        }

        /// <summary>
        /// Updates the file change based on keyboard actions.
        /// </summary>
        public void UpdateFiles()
        {
            mNewKeyState = Keyboard.GetState();

            // The countdown runs only after a stick move, so it limits stick scrolling to one step
            // every mStartTime frames; keyboard presses skip it.
            if (mStartTimer)
                mTimer -= 1;

            // When the countdown ends it resets and the stick is free to move the selection again.
            if (mTimer == 0)
            {
                mTimer = mStartTime;
                mStartTimer = false;
            }

            // A key counts only on its first frame down, while the stick repeats as long as it is
            // held, with its rate set by the countdown.
            if (CheckKeyboard(Keys.Down) || (!mStartTimer && XNACS1Base.GamePad.ThumbSticks.Left.Y < 0))
            {
                // Stops at the last entry. With no files, Count() - 1 is -1, so Down never moves.
                if (mFiles.Count() - 1 > mCurrentSelected)
                {
                    mCurrentSelected += 1;

                    // The countdown starts only when the stick made the move, so holding an arrow
                    // key still needs repeated presses.
                    if (!CheckKeyboard(Keys.Down))
                        mStartTimer = true;
                }
            }
            else if (CheckKeyboard(Keys.Up) || (!mStartTimer && XNACS1Base.GamePad.ThumbSticks.Left.Y > 0))
            {
                if (mCurrentSelected > 0)
                {
                    mCurrentSelected -= 1;

                    if (!CheckKeyboard(Keys.Up))
                        mStartTimer = true;
                }
            }

            // Runs before the confirm check so that the selection made this frame is the one that
            // gets read.
            mFiles.UpdatePosition(mCurrentSelected);

            if (CheckKeyboard(Keys.Enter) || XNACS1Base.GamePad.ButtonStartClicked())
            {
                FileName = mFiles.GetSelectedFileName();
                mReady = true;
                // Returns early, so mOldKeyState is not updated. The key that confirmed still
                // shows as held when the loader is reused.
                return;
            }
            else if (CheckKeyboard(Keys.B) || XNACS1Base.GamePad.ButtonBClicked())
            {
                mReady = true;
                mToMenu = true;
                return;
            }

            mOldKeyState = mNewKeyState;
        }

        /// <summary>
        /// Checks to see if the keys are pressed.
        /// </summary>
        /// <param name="checkedKey">Used to check if the keyboard has been pressed.</param>
        /// <returns>Returns true if the button is pressed.</returns>
        public bool CheckKeyboard(Keys checkedKey)
        {
            // Edge detection: true only on the frame the key goes from up to down.
            if (mNewKeyState.IsKeyDown(checkedKey))
            {
                if (mOldKeyState.IsKeyDown(checkedKey))
                    return false;
                else
                    return true;
            }

            return false;
        }
        
        /// <summary>
        /// Returns weather FileLoader has been started
        /// </summary>
        /// <returns>true if the loader has started</returns>
        public bool isStarted()
        {
            return mStarted;
        }

        /// <summary>
        /// Starts the File Loader and opens the directory to find all .xml files in Levels folder
        /// </summary>
        public void Start()
        {
            // Sets both states to the current keyboard so a key already held, such as the Enter
            // that opened this screen, is not taken as a new press.
            mNewKeyState = Keyboard.GetState();
            mOldKeyState = mNewKeyState;

            // The search uses a relative path, so it depends on the working directory. It finds
            // only files that sit directly in Levels.
            files = Directory.GetFiles("./Levels/", "*.xml");

            mFiles.UpdateList(files);

            mStarted = true;
        }

        /// <summary>
        /// Returns weather File Loader has finished loading
        /// </summary>
        /// <returns>true if loader has finished</returns>
        public bool isReady()
        {
            return mReady;
        }

        /// <summary>
        /// Returns weather File loader has finished loading or is going back to game menu
        /// </summary>
        /// <returns>true if back to main menu</returns>
        public bool toMenu()
        {
            return mToMenu;
        }

        /// <summary>
        /// Reset's the loader so that it can be used again
        /// </summary>
        public void Reset()
        {
            mToMenu = false;
            mReady = false;
            mStarted = false;
            // The list starts again at its first entry, whatever the files are next time.
            mCurrentSelected = 0;
            FileName = "";
            mFiles.Reset();
        }

        /// <summary>
        /// Gets the file name that was selected from the directory
        /// </summary>
        public String GetSelectedFile()
        {
            return FileName;
        }
    }
}
