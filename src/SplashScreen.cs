/*
 * Runs the menu flow as a state machine on one textured rectangle. On the title screen a saucer
 * cursor moves between three game modes with the left stick. Each Start press then steps through
 * the abduction, operation and controls images, and the flow returns to the title with Ready set.
 * The caller calls StartSplashScreen, calls update once per frame, reads Ready and getGameMode,
 * and calls Reset to go back to the unstarted title screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNACS1Lib;


namespace CombinedPrototypes
{
    public class SplashScreen : XNACS1Rectangle
    {
        protected enum GameMode { tutorialMode, normalMode, kelvinMode };
        protected enum SplashScreenState {titleScreen, controlsScreen, 
            abduction, operation};
        protected bool mReady;
        protected bool mStarted;
        /// <summary>
        /// Mirrors mCurrentMode as 0, 1 or 2, in the order GameMode declares; this is what
        /// getGameMode returns.
        /// </summary>
        private int mGameMode;
        private Vector2 mTutorialPos;
        private Vector2 mNormalPos;
        private Vector2 mKelvinPos;
        protected XNACS1Rectangle mCursor;
        /// <summary>
        /// Number of update calls during which the cursor ignores the stick after a move, so
        /// holding the stick moves one step instead of one step per frame.
        /// </summary>
        private const int DEFAULTTIMER = 10;
        private bool mCursorMoved;
        private int mCursorTimer;

        private SplashScreenState mCurrentState;
        private GameMode mCurrentMode;

        public SplashScreen(Vector2 center, float w, float h): base(center, w, h)
        {
            Texture = "title";
            RemoveFromAutoDrawSet();
            mCurrentState = SplashScreenState.titleScreen;
            mReady = false;
            mStarted = false;
            mGameMode = 0;
            mCurrentMode = GameMode.tutorialMode;
            // The three cursor spots share an X and are stacked in Y.
            mTutorialPos = new Vector2(42, 27);
            mNormalPos = new Vector2(42, 20.5f);
            mKelvinPos = new Vector2(42, 14.2f);
            mCursor = new XNACS1Rectangle(mTutorialPos, 5, 5);
            mCursor.Texture = "saucer";
            // Hidden with the screen until StartSplashScreen adds it.
            mCursor.RemoveFromAutoDrawSet();
            mCursorMoved = false;
            mCursorTimer = 0;
        }

        /// <summary>
        /// Called once per frame; only the handler for the current screen runs, and each screen
        /// moves on when Start is clicked.
        /// </summary>
        public virtual void update()
        {
            switch (mCurrentState)
            {
                case SplashScreenState.titleScreen:
                    UpdateTitleScreen();
                    break;
                case SplashScreenState.controlsScreen:
                    UpdateControlsScreen();
                    break;
                case SplashScreenState.abduction:
                    UpdateAbductionScreen();
                    break;
                case SplashScreenState.operation:
                    UpdateOperationScreen();
                    break;
            }
            
        }

        private void UpdateTitleScreen()
        {
            // After a Start click the mode handler below still runs in the same call, so the
            // cursor is placed once more before the abduction screen hides it.
            if (XNACS1Base.GamePad.ButtonStartClicked())
            {
                mCurrentState = SplashScreenState.abduction;
                Texture = "abduction";
            }
            switch (mCurrentMode)
            {
                case GameMode.tutorialMode:
                    UpdateTutorialMode();
                    break;
                case GameMode.normalMode:
                    UpdateNormalMode();
                    break;
                case GameMode.kelvinMode:
                    UpdateKelvinMode();
                    break;
            }
        }

        private void UpdateControlsScreen()
        {
            if (XNACS1Base.GamePad.ButtonStartClicked())
            {
                mCurrentState = SplashScreenState.titleScreen;
                // Ready is set only on the way back from the controls screen, after all four
                // screens, and it stays true until Reset.
                mReady = true;
                Texture = "title";
            }
        }

        private void UpdateAbductionScreen()
        {
            if (XNACS1Base.GamePad.ButtonStartClicked())
            {
                mCurrentState = SplashScreenState.operation;
                Texture = "operation";
            }
            // Runs on every call on this screen, so the cursor stays hidden while the story images
            // show.
            mCursor.RemoveFromAutoDrawSet();
        }

        private void UpdateOperationScreen()
        {
            if (XNACS1Base.GamePad.ButtonStartClicked())
            {
                mCurrentState = SplashScreenState.controlsScreen;
                Texture = "controller3";
            }
        }

        public void StartSplashScreen()
        {
            AddToAutoDrawSet();
            mStarted = true;
            mCursor.AddToAutoDrawSet();
            // Each start goes back to the tutorial choice, but the screen state is left as it is;
            // only Reset returns it to the title.
            mGameMode = 0;
            mCurrentMode = GameMode.tutorialMode;
        }
        public bool Ready()
        {
            return mReady;
        }
        public bool IsStarted()
        { 
            return mStarted; 
        }
        /// <summary>
        /// Cursor debounce and mode choice are left as they were, and the cursor is not touched.
        /// </summary>
        public void Reset()
        {
            // With both flags cleared, IsStarted reports false until StartSplashScreen is called
            // again.
            mStarted = false;
            mReady = false;
            mCurrentState = SplashScreenState.titleScreen;
        }

        public int getGameMode()
        {
            return mGameMode;
        }

        private void UpdateTutorialMode()
        {
            // Tutorial is the first choice, so only a push down to -0.8 or below does anything
            // here; it moves to normal.
            if (XNACS1Base.GamePad.ThumbSticks.Left.Y <= -0.8f && !mCursorMoved)
            {
                mCurrentMode = GameMode.normalMode;
                mCursorMoved = true;
                mCursorTimer = DEFAULTTIMER;
            }
            // mCursorMoved and mCursorTimer are shared by all three handlers, so the wait carries
            // over after the mode changes. For example, a move sets the timer to 10 and the same
            // call drops it to 9. It reaches 0 nine calls later, the next call clears
            // mCursorMoved, and the call after that is the first that can move again.
            if (mCursorTimer > 0)
            {
                mCursorTimer--;
            }
            else
            {
                mCursorMoved = false;
            }
            // mGameMode and the cursor follow the mode that was current when this call began; a
            // change made above shows on the next call.
            mGameMode = 0;
            mCursor.Center = mTutorialPos;
            mCursor.TopOfAutoDrawSet();
        }

        private void UpdateNormalMode()
        {
            if (XNACS1Base.GamePad.ThumbSticks.Left.Y <= -0.8f && !mCursorMoved)
            {
                mCurrentMode = GameMode.kelvinMode;
                mCursorMoved = true;
                mCursorTimer = DEFAULTTIMER;
            }
            else if (XNACS1Base.GamePad.ThumbSticks.Left.Y >= 0.8f && !mCursorMoved)
            {
                mCurrentMode = GameMode.tutorialMode;
                mCursorMoved = true;
                mCursorTimer = DEFAULTTIMER;
            }

            if (mCursorTimer > 0)
            {
                mCursorTimer--;
            }
            else
            {
                mCursorMoved = false;
            }
            mGameMode = 1;
            mCursor.Center = mNormalPos;
            mCursor.TopOfAutoDrawSet();
        }

        private void UpdateKelvinMode()
        {
            // The last choice only responds to a push up, which moves back to normalMode.
            if (XNACS1Base.GamePad.ThumbSticks.Left.Y >= 0.8f && !mCursorMoved)
            {
                mCurrentMode = GameMode.normalMode;
                mCursorMoved = true;
                mCursorTimer = DEFAULTTIMER;
            }
            if (mCursorTimer > 0)
            {
                mCursorTimer--;
            }
            else
            {
                mCursorMoved = false;
            }
            mGameMode = 2;
            mCursor.Center = mKelvinPos;
            mCursor.TopOfAutoDrawSet();
        }
    }
}
