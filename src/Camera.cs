/*
 * Scrolls the view one full screen at a time when the hero nears an edge. Update drives a state
 * machine: Rest re-reads the world bounds each frame and picks a direction once the hero's centre
 * is within 3 units of an edge, and the chosen move state then steps the world origin on each call
 * until it has travelled about one screen from the bounds saved at Rest, then resets the block set
 * and returns to Rest.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Camera : XNACS1Rectangle
    {
        #region protectedEnum
        protected enum CameraState
        {
            Rest,
            MoveUp,
            MoveLeft,
            MoveRight,
            MoveDown   
        };
        #endregion

        #region protected

        //current location of camera
        private float mCurrentTop;
        /// <summary>
        /// These bounds are refreshed only in Rest, so during a scroll they keep the pre-scroll
        /// edges that each move state measures its travel from.
        /// </summary>
        private float mCurrentBottom;
        private float mCurrentLeft;
        private float mCurrentRight;
        
        private float mVertMovementIncrement;
        private float mHorizMovementIncrement;

        /// <summary>
        /// Size of one screen, taken once at construction; a scroll ends when the origin has moved
        /// about this far.
        /// </summary>
        private float mWorldHeight;
        private float mWorldWidth;

        private Vector2 mStartingOrigin;
        /// <summary>
        /// Origin as accumulated by the move states; it starts equal to mStartingOrigin, and Reset
        /// copies it back.
        /// </summary>
        private Vector2 mNewOrigin;

        private CameraState CurrentCameraState;
        #endregion

        //default constructor
        public Camera() {
            CurrentCameraState = CameraState.Rest;
            mCurrentTop = XNACS1Base.World.WorldMax.Y;
            mCurrentBottom = XNACS1Base.World.WorldMin.Y;
            mCurrentLeft = XNACS1Base.World.WorldMin.X;
            mCurrentRight = XNACS1Base.World.WorldMax.X;            

            mVertMovementIncrement = 1.1f;
            mHorizMovementIncrement = 2f;

            mWorldWidth = XNACS1Base.World.WorldMax.X - XNACS1Base.World.WorldMin.X;
            mWorldHeight = XNACS1Base.World.WorldMax.Y - XNACS1Base.World.WorldMin.Y;

            mStartingOrigin = new Vector2(0,0);
            mNewOrigin = mStartingOrigin;
        }

        //public centered update
        public void Update(Hero hero, BlockSet blocks)
        {
            switch (CurrentCameraState)
            {
                case CameraState.Rest:
                    UpdateRest(hero);
                    break;
                case CameraState.MoveUp:
                    UpdateMoveUp(hero,blocks);
                    break;
                case CameraState.MoveLeft:
                    UpdateMoveLeft(hero, blocks);
                    break;
                case CameraState.MoveRight:
                    UpdateMoveRight(hero, blocks);
                    break;
                case CameraState.MoveDown:
                    UpdateMoveDown(hero, blocks);
                    break;
            }
        }
        private void UpdateRest(Hero hero) {
            mCurrentTop = XNACS1Base.World.WorldMax.Y;
            mCurrentBottom = XNACS1Base.World.WorldMin.Y;
            mCurrentLeft = XNACS1Base.World.WorldMin.X;
            mCurrentRight = XNACS1Base.World.WorldMax.X;

            // Horizontal checks come first, so a hero past both a side margin and a top or bottom
            // margin scrolls sideways.
            if (hero.Center.X < GetLeftBoundary)
            {
                //scroll left.
                CurrentCameraState = CameraState.MoveLeft;
            }
            else if (hero.Center.X > GetRightBoundary)
            {
                //scroll right
                CurrentCameraState = CameraState.MoveRight;
            }
            else if (hero.Center.Y < GetBottomBoundary)
            {
                //scroll down
                CurrentCameraState = CameraState.MoveDown;               
            }
            else if (hero.Center.Y > GetTopBoundary)
            {
                //scroll up
                CurrentCameraState = CameraState.MoveUp;
            }
        }
        private void UpdateMoveUp(Hero hero, BlockSet blocks)
        {
            //start to move camera up.


            if ((XNACS1Base.World.WorldMax.Y - mCurrentTop) >= (mWorldHeight - mVertMovementIncrement))
            {
                // Blocks are reset once the new screen is reached, before the camera rests again.
                blocks.ResetAll();
                CurrentCameraState = CameraState.Rest;
            }
            else
            {
                // For a world 56.25 tall, the stop test needs 55.15 units of travel, which is
                // reached after 51 steps of 1.1 (56.1 units).
                mNewOrigin.Y += mVertMovementIncrement;
                XNACS1Base.World.SetWorldCoordinate(mNewOrigin, 100f);
            }
        }
        private void UpdateMoveLeft(Hero hero, BlockSet blocks)
        {
            //start to move camera left.

            if ((mCurrentLeft - XNACS1Base.World.WorldMin.X) >= mWorldWidth)
            {
                blocks.ResetAll();
                CurrentCameraState = CameraState.Rest;
            }
            else
            {
                // For a world 100 wide, the scroll stops after 50 steps of 2, when the left edge
                // has moved exactly one width.
                mNewOrigin.X -= mHorizMovementIncrement;
                XNACS1Base.World.SetWorldCoordinate(mNewOrigin, 100f);
            }
        }
        private void UpdateMoveRight(Hero hero, BlockSet blocks)
        {
            //start to move camera right.

            if ((XNACS1Base.World.WorldMin.X - mCurrentLeft) >= mWorldWidth)
            {
                blocks.ResetAll();
                CurrentCameraState = CameraState.Rest;
            }
            else
            {
                // Same travel as a left scroll, measured the other way: the new left edge minus
                // the saved one.
                mNewOrigin.X += mHorizMovementIncrement;
                XNACS1Base.World.SetWorldCoordinate(mNewOrigin, 100f);
            }
        }
        private void UpdateMoveDown(Hero hero, BlockSet blocks)
        {
            //start to move camera down.

            if ((mCurrentBottom - XNACS1Base.World.WorldMin.Y) >= (mWorldHeight - mVertMovementIncrement))
            {
                blocks.ResetAll();
                CurrentCameraState = CameraState.Rest;
            }
            else
            {
                // Mirrors the upward scroll, with travel measured as the saved bottom minus the
                // new bottom.
                mNewOrigin.Y -= mVertMovementIncrement;
                XNACS1Base.World.SetWorldCoordinate(mNewOrigin, 100f);
            }
        }

        public void Reset()
        {
            // Only the origin and state are restored; the saved bounds are refreshed by the next
            // Rest update.
            XNACS1Base.World.SetWorldCoordinate(mStartingOrigin, 100f);
            CurrentCameraState = CameraState.Rest;
            mNewOrigin = mStartingOrigin;
        }

        #region private

        /// <summary>
        /// Each trigger line sits 3 units inside its screen edge. For example, with a left edge of
        /// 0, the camera scrolls left once the hero's centre drops below 3.
        /// </summary>
        private float GetTopBoundary { get { return mCurrentTop - 3f; } }
        private float GetBottomBoundary { get { return mCurrentBottom + 3f; } }
        private float GetLeftBoundary { get { return mCurrentLeft + 3f; } }
        private float GetRightBoundary { get { return mCurrentRight - 3f; } }
        #endregion

    }//end camera class
}//end namespace
