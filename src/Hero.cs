/*
 * Player character driven once per frame by Update, with a two-level state machine. In free
 * movement the left thumbstick moves the hero, and the stick direction picks a facing that sets
 * the walking animation and the point where shots spawn. Stepping within 3 units of a world edge
 * starts a scripted walk out of the room: the next-room index changes by 1 for a side edge or by 3
 * for a top or bottom edge, and the hero travels at a fixed velocity until it is 4 units past the
 * edge, when that room becomes current. The class also tracks hearts, keys, a blinking
 * invulnerability timer, one shot with a range counter and a captured banner.
 */
using System;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Hero : XNACS1Circle
    {
        /// <summary>
        /// Set when a boundary crossing starts and cleared when the scripted walk ends; while it is
        /// true, Update skips the invulnerability blink, so the hero stays visible during the
        /// transition.
        /// </summary>
        private bool mInTransition;
        /// <summary>
        /// While true, the walk-state methods keep the current facing instead of turning to follow
        /// the stick. Only SetBlockStatus toggles it, and both resets clear it.
        /// </summary>
        private bool hasBlock;
        /// <summary>
        /// The one live shot, or null; a new shot is created only while this is null.
        /// </summary>
        private Shot m_shot = new Shot();
        
        private bool m_alienShot = false;
        
        //these could be changed by fields in this class
        private static int SHOTRANGE = 15; 
        /// <summary>
        /// Starting value of the blink countdown; ResetInvulnerability restores it.
        /// </summary>
        private static int INVULERABLE_TIME = 40;

        /// <summary>
        /// Frames left for the current shot. It is reset to SHOTRANGE whenever the shot is cleared,
        /// so it can only reach zero while a shot exists.
        /// </summary>
        private int m_shotCounter = SHOTRANGE;

        /// <summary>
        /// Facing used during free movement; Stopped shows the still frame of the last walking
        /// facing.
        /// </summary>
        protected enum FreeMoveState { WalkUp = 0, WalkDown = 2, WalkLeft = 3, WalkRight = 4, Stopped = 5 }
        /// <summary>
        /// FreeMove takes stick input; the other values are the scripted walks out through an edge.
        /// </summary>
        protected enum HeroState { FreeMove, MoveUp, MoveLeft, MoveRight, MoveDown }

        private int mTotalKeys;
        private int mCurrentRoom;
        /// <summary>
        /// Room index being entered. It changes as soon as a crossing starts and is copied to
        /// mCurrentRoom only when the walk finishes.
        /// </summary>
        private int mNextRoom;
        private XNACS1Rectangle mDeadGraphic;

        private int lives;

        /// <summary>
        /// Where the hero stood when it last finished entering a room; roomReset puts it back here
        /// outside room 0.
        /// </summary>
        private Vector2 mRoomStartPosition;
        private Vector2 m_lastInput = new Vector2(1,1);

        private FreeMoveState CurrentMoveState;
        /// <summary>
        /// Facing whose animation is currently loaded. Comparing against it lets the walk states
        /// set the animation only when the facing changes, so the cycle is not restarted every
        /// frame.
        /// </summary>
        private FreeMoveState LastMoveState;
        /// <summary>
        /// Facing the hero had on entering the current room, restored by roomReset.
        /// </summary>
        private FreeMoveState RoomStartingState;

        private HeroState CurrentHeroState;

        /// <summary>
        /// Last non-zero stick vector; Update copies it into m_lastInput as the direction of new
        /// shots.
        /// </summary>
        Vector2 mLastInput = new Vector2(1,1);
        /// <summary>
        /// Spawn point for shots, moved to an offset in front of the hero by whichever walk state
        /// ran last.
        /// </summary>
        private Vector2 mShotPos;

        private int mNumHearts;
        private int mStartingHearts;
        /// <summary>
        /// World bounds seen during the last free-move frame. The scripted walks measure their end
        /// point against these cached values, because they are not refreshed outside free movement.
        /// </summary>
        private float mCurrentTop;
        private float mCurrentBottom;
        private float mCurrentLeft;
        private float mCurrentRight;

        /// <summary>
        /// tempDeathCounter sits at deathCounter while the captured banner is hidden; any other
        /// value means the banner countdown is running.
        /// </summary>
        private int deathCounter = 100;
        private int tempDeathCounter = 100;

        private Vector2 mCurrentCenterOfRoom;

        private int mInvulnerableTime;

        private bool mIsInvulnerable;

        /// <summary>
        /// Speed along the exit axis during a scripted walk; the other axis uses
        /// mNonMovingDirectionVelocity, 0, so the hero walks straight through the doorway.
        /// </summary>
        private float mDirectionVelocity = 0.15f;
        private float mNonMovingDirectionVelocity = 0f;
        /// <summary>
        /// How far past the room edge the hero must walk before the new room counts as entered.
        /// </summary>
        private float mDoorWayDist = 4f;


        /// <summary>
        /// Starts in room 0, standing still and facing down, with 3 hearts, no keys and world-sized
        /// room bounds. The captured banner is created here but kept out of the draw set until
        /// DeathLable shows it.
        /// </summary>
        public Hero(Vector2 heroCenter)
        {
            Radius = 2.6f;
            Center = heroCenter;

            mTotalKeys = 0;
            mCurrentRoom = 0;
            mNextRoom = 0;

            mStartingHearts = 3;
            mNumHearts = mStartingHearts;
            mInvulnerableTime = INVULERABLE_TIME;
            mIsInvulnerable = false;
            mInTransition = false;

            mShotPos = Center;
            CurrentHeroState = HeroState.FreeMove;
            CurrentMoveState = FreeMoveState.Stopped;
            LastMoveState = FreeMoveState.WalkDown;
            RoomStartingState = FreeMoveState.WalkDown;

            mCurrentTop = XNACS1Base.World.WorldMax.Y;
            mCurrentBottom = XNACS1Base.World.WorldMin.Y;
            mCurrentLeft = XNACS1Base.World.WorldMin.X;
            mCurrentRight = XNACS1Base.World.WorldMax.X;
            hasBlock = false;

            SetTextureSpriteSheet("characterSpriteSheet", 6, 6, 1);
            UseSpriteSheet = true;

            mDeadGraphic = new XNACS1Rectangle((XNACS1Base.World.WorldMax - XNACS1Base.World.WorldMin) / 2, 30.0f, 19.0f);
            mDeadGraphic.Texture = "captured";
            mDeadGraphic.RemoveFromAutoDrawSet();

            mRoomStartPosition = Center;

            mCurrentCenterOfRoom = new Vector2((mCurrentRight + mCurrentLeft) / 2, (mCurrentTop + mCurrentBottom) / 2);
        }

        /// <summary>
        /// Order per frame: blink, banner countdown, movement state, then the shot hit test, firing
        /// and range check. The hit test runs before firing, so a shot fired this frame is first
        /// tested on the next frame.
        /// </summary>
        public void  Update(AlienSet aliens)
        {
            // Visibility follows the parity of the countdown, so the hero flickers every other
            // frame: 40 is visible, 39 hidden, 38 visible, and so on.
            if (mIsInvulnerable && !mInTransition)
            {
                if (mInvulnerableTime % 2 == 1)
                {
                    Visible = false;
                }
                else
                {
                    Visible = true;
                }
                mInvulnerableTime--;
            }

            // Once Reset calls DeathLable and moves the counter off 100, this keeps the banner
            // counting down each frame until DeathLable sets it back to 100. That relies on
            // deathCounter being 100.
            if (tempDeathCounter != 100)
                DeathLable();
            switch (CurrentHeroState)
            {
                case HeroState.FreeMove:
                    {
                        UpdateFreeMove();
                        break;
                    }
                case HeroState.MoveUp:
                    {
                        UpdateMoveUp();
                        break;
                    }
                case HeroState.MoveLeft:
                    {
                        UpdateMoveLeft();
                        break;
                    }
                case HeroState.MoveRight:
                    {
                        UpdateMoveRight();
                        break;
                    }
                case HeroState.MoveDown:
                    {
                        UpdateMoveDown();
                        break;
                    }
            }

            // Read after movement, so a new shot travels in the most recent non-zero stick
            // direction; before any stick input it is (1,1).
            m_lastInput = LastInput();
            //check if the hero's shot hit an alien
			if (m_shot != null) {
				// On the first hit the shot is removed and its range reset, and the alien is told
				// it was shot.
				foreach (var alien in aliens.AllAliens()) {
					m_alienShot = m_shot.Collided(alien);
					if (m_alienShot) {
						m_shot.RemoveFromAutoDrawSet();
						m_shot = null;
						m_shotCounter = SHOTRANGE;
						alien.ShotUpdate (m_alienShot);
						m_alienShot = false;
						// The shot is gone, so it hits no other alien.
						break;
					}
				}
			}


            // A new shot spawns at mShotPos, moving along m_lastInput; the press is ignored while
            // a shot already exists.
            if (XNACS1Base.GamePad.ButtonAClicked())
            { //shot fired
                if (m_shot == null) //only one shot at a time
                {
                    XNACS1Base.PlayACue("shoot");
                    m_shot = new Shot(mShotPos, m_lastInput);
                }
            }
            // Example: a shot fired with the counter at 15 drops to 14 that frame and reaches 0
            // after 15 decrements, so the 16th Update removes it.
            if (m_shotCounter <= 0) //shot distance
            {
                m_shot.RemoveFromAutoDrawSet();
                m_shot = null;
                m_shotCounter = SHOTRANGE;
            }
            if (m_shot != null) //If there is a shot
                m_shotCounter--; //change the shot counter to keep track of when it's distance is over

        }

        /// <summary>
        /// True for the whole scripted walk between rooms, from the frame a boundary is crossed
        /// until the hero is past the doorway.
        /// </summary>
        public bool InRoomTransition()
        {
            return CurrentHeroState != HeroState.FreeMove;
        }

        /// <summary>
        /// Refreshes the room bounds, then either starts a room transition or applies stick
        /// movement and runs the current walk state.
        /// </summary>
        protected void UpdateFreeMove()
        {
            mCurrentTop = XNACS1Base.World.WorldMax.Y;
            mCurrentBottom = XNACS1Base.World.WorldMin.Y;
            mCurrentLeft = XNACS1Base.World.WorldMin.X;
            mCurrentRight = XNACS1Base.World.WorldMax.X;
            // Stops any velocity left over from a scripted walk, so only the stick moves the hero
            // here.
            ShouldTravel = false;

            // Checked in the order left, right, bottom, top, so at most one transition starts per
            // frame. Each one makes the hero visible, marks it invulnerable and in transition, and
            // loads the walking animation for that direction.
            if (Center.X < GetLeftBoundary)
            {
                Visible = true;
                CurrentHeroState = HeroState.MoveLeft;
                // Leaving by the left edge adds 1 to the room index and leaving by the right
                // subtracts 1; vertical exits change it by 3 further down.
                mNextRoom++;
                mIsInvulnerable = true;
                mInTransition = true;
                SetTextureSpriteAnimationFrames(3, 1, 5, 1, 3, SpriteSheetAnimationMode.Cycle);
                UseSpriteSheetAnimation = true;
                CurrentMoveState = FreeMoveState.WalkLeft;
            }
            else if (Center.X > GetRightBoundary)
            {
                Visible = true;
                CurrentHeroState = HeroState.MoveRight;
                mNextRoom--;
                mIsInvulnerable = true;
                mInTransition = true;
                SetTextureSpriteAnimationFrames(0, 1, 2, 1, 3, SpriteSheetAnimationMode.Cycle);
                UseSpriteSheetAnimation = true;
                CurrentMoveState = FreeMoveState.WalkRight;
            }
            else if (Center.Y < GetBottomBoundary)//Down
            {
                Visible = true;
                CurrentHeroState = HeroState.MoveDown;
                // Down subtracts 3 and up adds 3. Example: from room 0, going up then left gives
                // room 3, then 4.
                mNextRoom -= 3;
                mIsInvulnerable = true;
                mInTransition = true;
                SetTextureSpriteAnimationFrames(3, 0, 5, 0, 3, SpriteSheetAnimationMode.Cycle);
                UseSpriteSheetAnimation = true;
                CurrentMoveState = FreeMoveState.WalkDown;
            }
            else if (Center.Y > GetTopBoundary)//Top
            {
                Visible = true;
                CurrentHeroState = HeroState.MoveUp;
                mNextRoom += 3;
                mIsInvulnerable = true;
                mInTransition = true;
                SetTextureSpriteAnimationFrames(0, 0, 2, 0, 3, SpriteSheetAnimationMode.Cycle);
                UseSpriteSheetAnimation = true;
                CurrentMoveState = FreeMoveState.WalkUp;
            }
            else
            {
                Vector2 movement = XNACS1Base.GamePad.ThumbSticks.Left;
                if (movement.X != 0 || movement.Y != 0)
                    mLastInput = movement;

                // Moves directly by the stick, up to 0.65 units per frame on each axis at full
                // deflection.
                Center = Center + movement * 0.65f; 

                // The state's method picks next frame's facing from this frame's stick, so a turn
                // shows one frame later.
                switch (CurrentMoveState)
                {
                    case FreeMoveState.WalkUp:
                        {
                            UpdateWalkUpState(movement);
                            break;
                        }
                    case FreeMoveState.WalkDown:
                        {
                            UpdateWalkDownState(movement);
                            break;
                        }
                    case FreeMoveState.WalkLeft:
                        {
                            UpdateWalkLeftState(movement);
                            break;
                        }
                    case FreeMoveState.WalkRight:
                        {
                            UpdateWalkRightState(movement);
                            break;
                        }
                    case FreeMoveState.Stopped:
                        {
                            UpdateStoppedState(movement);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Walks up at a fixed speed until the center is mDoorWayDist above the cached top edge.
        /// Then it returns to free movement, commits mNextRoom, ends invulnerability and records
        /// the entry point and facing for roomReset. The other three scripted walks work the same
        /// way along their own edges.
        /// </summary>
        protected void UpdateMoveUp()
        {
            // Example: with the top edge at 56, free movement hands over once the center passes
            // 53, and the walk ends when the center passes 60, about 7 units of travel.
            if (Center.Y > mCurrentTop + mDoorWayDist)
            {
                CurrentHeroState = HeroState.FreeMove;
                mCurrentRoom = mNextRoom;
                mIsInvulnerable = false;
                mInTransition = false;
                mRoomStartPosition = Center;
                RoomStartingState = FreeMoveState.WalkUp;
            }        
            else
            {
                ShouldTravel = true;
                VelocityX = mNonMovingDirectionVelocity;
                VelocityY = mDirectionVelocity;
            }
        }

        /// <summary>
        /// Mirror of UpdateMoveUp: moves left until the center is mDoorWayDist past the cached left
        /// edge.
        /// </summary>
        protected void UpdateMoveLeft()
        {
            if (Center.X < mCurrentLeft - mDoorWayDist)
            {
                CurrentHeroState = HeroState.FreeMove;
                mCurrentRoom = mNextRoom;
                mIsInvulnerable = false;
                mInTransition = false;
                mRoomStartPosition = Center;
                RoomStartingState = FreeMoveState.WalkLeft;
            }
            else
            {
                ShouldTravel = true;
                VelocityX = -mDirectionVelocity;
                VelocityY = mNonMovingDirectionVelocity;
            }
        }

        /// <summary>
        /// Mirror of UpdateMoveUp: moves right until the center is mDoorWayDist past the cached
        /// right edge.
        /// </summary>
        protected void UpdateMoveRight()
        {
            if (Center.X > mCurrentRight + mDoorWayDist)
            {
                CurrentHeroState = HeroState.FreeMove;
                mCurrentRoom = mNextRoom;
                mIsInvulnerable = false;
                mInTransition = false;
                mRoomStartPosition = Center;
                RoomStartingState = FreeMoveState.WalkRight;
            }
            else
            {
                ShouldTravel = true;
                VelocityX = mDirectionVelocity;
                VelocityY = mNonMovingDirectionVelocity;
            }
        }

        /// <summary>
        /// Mirror of UpdateMoveUp: moves down until the center is mDoorWayDist below the cached
        /// bottom edge.
        /// </summary>
        protected void UpdateMoveDown()
        {
            if (Center.Y < mCurrentBottom - mDoorWayDist)
            {
                CurrentHeroState = HeroState.FreeMove;
                mCurrentRoom = mNextRoom;
                mIsInvulnerable = false;
                mInTransition = false;
                mRoomStartPosition = Center;
                RoomStartingState = FreeMoveState.WalkDown;
            }
            else
            {
                ShouldTravel = true;
                VelocityX = mNonMovingDirectionVelocity;
                VelocityY = -mDirectionVelocity;
            }
        }

        /// <summary>
        /// Runs while facing up: picks the next facing from the stick, loads the walk-up animation
        /// if it is not already loaded, and puts the shot spawn point above and to the right of the
        /// hero. The other three walk states follow the same pattern with their own frames and
        /// offsets.
        /// </summary>
        private void UpdateWalkUpState(Vector2 movement)
        {
            float newX = movement.X;
            float newY = movement.Y;

            // Vertical facing wins only while the sideways component is under 0.5; otherwise the
            // sign of X decides. Example: (0.4, 0.9) gives WalkUp and (0.6, 0.9) gives WalkRight.
            // With hasBlock set, the facing stays as it is.
            if(newY > 0 && Math.Abs(newX) < 0.5f)
            {
                if(!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkUp;
            }
            else if(newY < 0 && Math.Abs(newX) < 0.5f)
            {
                if(!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkDown;
            }
            else if(newX > 0)
            {
                if(!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkRight;
            }
            else if(newX < 0)
            {
                if(!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkLeft;
            }
            else
            {
                // A centered stick stops the hero even when hasBlock is set.
                CurrentMoveState = FreeMoveState.Stopped;
            }

            // Guarded by LastMoveState, so the animation is loaded once when the facing changes
            // rather than restarted every frame.
            if (LastMoveState != FreeMoveState.WalkUp)
            {
                SetTextureSpriteAnimationFrames(0, 0, 2, 0, 3, SpriteSheetAnimationMode.Cycle);
                UseSpriteSheetAnimation = true;
                LastMoveState = FreeMoveState.WalkUp;
            }

            // For Shot
            mShotPos.X = CenterX + 2.2f;
            mShotPos.Y = CenterY + 2.2f;
            
        }
        //should take care of everything used in update walkup state, but with a few changes for moving down instead
        private void UpdateWalkDownState(Vector2 movement)
        {
            // Same facing rules as UpdateWalkUpState; the shot spawns below and to the left of the
            // hero.
            float newX = movement.X;
            float newY = movement.Y;

            if (newY > 0 && Math.Abs(newX) < 0.5f)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkUp;
            }
            else if (newY < 0 && Math.Abs(newX) < 0.5f)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkDown;
            }
            else if (newX > 0)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkRight;
            }
            else if (newX < 0)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkLeft;
            }
            else
            {
                CurrentMoveState = FreeMoveState.Stopped;
            }
        

            if (LastMoveState != FreeMoveState.WalkDown)
            {
                SetTextureSpriteAnimationFrames(3, 0, 5, 0, 3, SpriteSheetAnimationMode.Cycle);
                UseSpriteSheetAnimation = true;
                LastMoveState = FreeMoveState.WalkDown;
            }

            // For Shot
            mShotPos.X = CenterX - 1.5f;
            mShotPos.Y = CenterY - 2.3f;

        }

        /// <summary>
        /// Same facing rules; while facing right, the shot spawns to the right of and below the
        /// hero.
        /// </summary>
        private void UpdateWalkRightState(Vector2 movement)
        {
            float newX = movement.X;
            float newY = movement.Y;

            if (newY > 0 && Math.Abs(newX) < 0.5f)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkUp;
            }
            else if (newY < 0 && Math.Abs(newX) < 0.5f)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkDown;
            }
            else if (newX > 0)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkRight;
            }
            else if (newX < 0)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkLeft;
            }
            else
            {
                CurrentMoveState = FreeMoveState.Stopped;
            }

            if (LastMoveState != FreeMoveState.WalkRight)
            {
                SetTextureSpriteAnimationFrames(0, 1, 2, 1, 3, SpriteSheetAnimationMode.Cycle);
                UseSpriteSheetAnimation = true;
                LastMoveState = FreeMoveState.WalkRight;
            }

            // For Shot
            mShotPos.X = CenterX + 1.7f;
            mShotPos.Y = CenterY - 1.9f;
        }

        /// <summary>
        /// Same facing rules; while facing left, the shot spawns to the left of and slightly below
        /// the hero.
        /// </summary>
        private void UpdateWalkLeftState(Vector2 movement)
        {
            float newX = movement.X;
            float newY = movement.Y;

            if (newY > 0 && Math.Abs(newX) < 0.5f)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkUp;
            }
            else if (newY < 0 && Math.Abs(newX) < 0.5f)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkDown;
            }
            else if (newX > 0)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkRight;
            }
            else if (newX < 0)
            {
                if (!hasBlock)
                    CurrentMoveState = FreeMoveState.WalkLeft;
            }
            else
            {
                CurrentMoveState = FreeMoveState.Stopped;
            }


            if (LastMoveState != FreeMoveState.WalkLeft)
            {
                SetTextureSpriteAnimationFrames(3, 1, 5, 1, 3, SpriteSheetAnimationMode.Cycle);
                UseSpriteSheetAnimation = true;
                LastMoveState = FreeMoveState.WalkLeft;
            }

            // For Shot
            mShotPos.X = CenterX - 2.6f;
            mShotPos.Y = CenterY - 1f;
        }

        /// <summary>
        /// Leaving Stopped uses the same stick rules as the walk states. A centered stick instead
        /// loads the single still frame for the last walking facing.
        /// </summary>
        private void UpdateStoppedState(Vector2 movement)
        {
            float newX = movement.X;
            float newY = movement.Y;

            if (newY > 0 && Math.Abs(newX) < 0.5f)
            {
                if (hasBlock)
                {
                    // With hasBlock set, moving the stick resumes the facing from before the stop
                    // instead of following the stick.
                    CurrentMoveState = LastMoveState;
                }
                else
                {
                    CurrentMoveState = FreeMoveState.WalkUp;
                }
                // Marking the last state Stopped makes the next walk state see a change and load
                // its walking animation again, replacing the still frame.
                LastMoveState = FreeMoveState.Stopped;
            }
            else if (newY < 0 && Math.Abs(newX) < 0.5f)
            {
                if (hasBlock)
                {
                    CurrentMoveState = LastMoveState;
                }
                else
                {
                    CurrentMoveState = FreeMoveState.WalkDown;
                }
                LastMoveState = FreeMoveState.Stopped;
            }
            else if (newX > 0)
            {
                if (hasBlock)
                {
                    CurrentMoveState = LastMoveState;
                }
                else
                {
                    CurrentMoveState = FreeMoveState.WalkRight;
                }
                LastMoveState = FreeMoveState.Stopped;
            }
            else if (newX < 0)
            {
                if (hasBlock)
                {
                    CurrentMoveState = LastMoveState;
                }
                else
                {
                    CurrentMoveState = FreeMoveState.WalkLeft;
                }
                LastMoveState = FreeMoveState.Stopped;
            }
            else
            {
                // LastMoveState is not changed here, so the same still frame is set again on every
                // frame the stick stays centered.
                switch (LastMoveState)
                {
                    case FreeMoveState.WalkUp:
                        {
                            SetTextureSpriteAnimationFrames(1, 0, 1, 0, 1, SpriteSheetAnimationMode.Stop);
                            UseSpriteSheetAnimation = true;
                            break;
                        }
                    case FreeMoveState.WalkDown:
                        {
                            SetTextureSpriteAnimationFrames(4, 0, 4, 0, 1, SpriteSheetAnimationMode.Stop);
                            UseSpriteSheetAnimation = true;
                            break;
                        }
                    case FreeMoveState.WalkLeft:
                        {
                            SetTextureSpriteAnimationFrames(4, 1, 4, 1, 1, SpriteSheetAnimationMode.Stop);
                            UseSpriteSheetAnimation = true;
                            break;
                        }
                    case FreeMoveState.WalkRight:
                        {
                            SetTextureSpriteAnimationFrames(1, 1, 1, 1, 1, SpriteSheetAnimationMode.Stop);
                            UseSpriteSheetAnimation = true;
                            break;
                        }
                    case FreeMoveState.Stopped:
                        {
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Transition triggers sit 3 units inside each cached room edge, so a crossing starts
        /// before the hero reaches the edge. Example: a left edge at 0 triggers once the center
        /// goes below 3.
        /// </summary>
        public float GetTopBoundary
        {
            get
            {
                return mCurrentTop - 3;
            }
        }

        public float GetBottomBoundary
        {
            get
            {
                return mCurrentBottom + 3;
            }
        }

        public float GetLeftBoundary
        {
            get
            {
                return mCurrentLeft + 3;
            }
        }

        public float GetRightBoundary
        {
            get
            {
                return mCurrentRight - 3;
            }
        }

        /// <summary>
        /// Reads the flag that suppresses the blink; it is set and cleared together with the
        /// transition states.
        /// </summary>
        public bool Transitioning()
        {
            return mInTransition;
        }

        public Vector2 LastInput()
        {
            return mLastInput;
        }

        /// <summary>
        /// Keys are counted, and mKey stays true while the count is above zero through this method
        /// and RemoveKey.
        /// </summary>
        public void SetKey()
        {
            mTotalKeys += 1;
            XNACS1Base.PlayACue("pickup_key");
            mKey = true;
        }

        /// <summary>
        /// Clears mKey only when the count reaches exactly zero.
        /// </summary>
        public void RemoveKey()
        {
            mTotalKeys -= 1;
            if (mTotalKeys == 0)
            {
                mKey = false;
            }
        }

        private bool mKey = false;

        public bool GetKey()
        {
            return mKey;
        }

        public int GetKeyNumber()
        {
            return mTotalKeys;
        }

        public int GetNumLives()
        {
            return mNumHearts;
        }

        /// <summary>
        /// Hearts have no lower limit here; Reset checks for zero or fewer hearts to show the
        /// captured banner.
        /// </summary>
        public void LoseLife()
        {
            XNACS1Base.PlayACue("hurt");
            mNumHearts -= 1;
        }

        public int GetStartingHearts()
        {
            return mStartingHearts;
        }

        /// <summary>
        /// Each call keeps the banner in the draw set and counts down. When the counter reaches 0,
        /// the next call restores deathCounter and hides the banner, so a countdown starting at 100
        /// shows it for about 100 calls.
        /// </summary>
        public void DeathLable()
        {
            mDeadGraphic.AddToAutoDrawSet();
            if (tempDeathCounter > 0)
                tempDeathCounter--;
            else
            {
                tempDeathCounter = deathCounter;
                mDeadGraphic.RemoveFromAutoDrawSet();
            
            }
        }

        public void InvulnerableTimeDown()
        {
            mInvulnerableTime -= 1;
        }

        public bool IsInvulnerable()
        {
            return mIsInvulnerable;
        }

        /// <summary>
        /// Toggles rather than sets, so two calls cancel each other out.
        /// </summary>
        public void SetVulnerability()
        {
            mIsInvulnerable = !mIsInvulnerable;
        }

        public int GetInvulnerableTime()
        {
            return mInvulnerableTime;
        }

        /// <summary>
        /// Ends the blink, makes the hero visible and restores the full countdown.
        /// </summary>
        public void ResetInvulnerability()
        {
            Visible = true;
            mIsInvulnerable = false;
            mInvulnerableTime = INVULERABLE_TIME;
        }

        /// <summary>
        /// Changes only the starting count; the current hearts take this value at the next Reset.
        /// </summary>
        public void SetHearts(int newHearts)
        {
            mStartingHearts = newHearts;
        }

        /// <summary>
        /// Midpoint of the cached bounds. Example: x from 0 to 100 and y from 0 to 56 give (50,
        /// 28).
        /// </summary>
        public Vector2 GetCurrentCenterOfRoom()
        {
            mCurrentCenterOfRoom = new Vector2((mCurrentRight + mCurrentLeft) / 2, (mCurrentTop + mCurrentBottom) / 2);
            return mCurrentCenterOfRoom;
        }

        public int GetCurrentRoom()
        {
            return mCurrentRoom;
        }

        public int GetNextRoom()
        {
            return mNextRoom;
        }

        /// <summary>
        /// Full restart: back to room 0 at the given position with full hearts, standing facing
        /// down, invulnerability cleared and any scripted walk stopped.
        /// </summary>
        public void Reset(Vector2 position)
        {
            ShouldTravel = false;
            CurrentHeroState = HeroState.FreeMove;
            // Runs before the hearts are refilled, so the captured banner starts only when the
            // hero had run out of hearts.
            if(mNumHearts <=0)
                DeathLable();
            mNumHearts = mStartingHearts;
            Center = position;
            mCurrentRoom = 0;
            mNextRoom = 0;
            hasBlock = false;
            CurrentMoveState = FreeMoveState.Stopped;
            LastMoveState = FreeMoveState.WalkDown;
            ResetInvulnerability();
            this.Visible = true;
            mInTransition = false;
        }

        /// <summary>
        /// Restarts the current room without touching hearts or keys. The hero returns to the point
        /// where it entered the room, or to levelStart in room 0, with the facing it entered with.
        /// </summary>
        public void roomReset(Vector2 levelStart)
        {
            ShouldTravel = false;
            CurrentHeroState = HeroState.FreeMove;
            if(mCurrentRoom == 0) //if the the hero is in room 0, their start position is the same as the level start
                Center = levelStart;
            else //else it is where the hero entered the room
                Center = mRoomStartPosition;
            hasBlock = false;
            CurrentMoveState = FreeMoveState.Stopped;
            // Because CurrentMoveState is Stopped, this makes the next free-move frame show the
            // still frame of the entry facing.
            LastMoveState = RoomStartingState;
            ResetInvulnerability();
            this.Visible = true;
            mInTransition = false;

            // Moves the shot spawn point to the hero, so a shot fired before the first walk-state
            // update starts from the hero's center.
            mShotPos = Center;
        }

        public bool GetBlockStatus()
        {
            return hasBlock;
        }

        /// <summary>
        /// Toggles hasBlock: each call flips between locked and free facing.
        /// </summary>
        public void SetBlockStatus()
        {
            if (hasBlock)
                hasBlock = false;
            else hasBlock = true;
        }
    }
}
