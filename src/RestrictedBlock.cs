/*
 * A push block the hero can slide once, by one block length, in the direction of a held push,
 * after which it locks in place. update runs the base hero collision and then a four-state
 * machine. Stationary snapshots the hero and block positions, and wait counts consecutive push
 * frames. Moving steps the block while checking walls, blocks and aliens, and dead stops it on the
 * unlit texture. A blocked or alien-hit move returns to stationary, and Reset restores the spawn
 * position and lit texture.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class RestrictedBlock : Block
    {
        protected enum RestrictedBlockState
        {
            stationary,
            waitState,
            moving,
            dead
        };

        /// <summary>
        /// Push direction chosen in the wait state ("above", "below", "left", "right"); the moving
        /// state treats any other value, including the initial blank, like "right".
        /// </summary>
        private string mPosition = " ";
        private Vector2 mPreviousPos;
        private int mWaitUpdates;
        /// <summary>
        /// Refreshed on every stationary update together with tempCenter; both are restored when an
        /// alien blocks a move.
        /// </summary>
        private Vector2 mHeroPosition;
        /// <summary>
        /// Spawn position; the move distance is measured from here, and Reset and the stall check
        /// return the block to it.
        /// </summary>
        private Vector2 mStartingPosition;

        private float mMovingDirVelocity = 0.5f;
        private int mStartingUpdates = 10;
        private Vector2 tempCenter;

        RestrictedBlockState mCurrentBlockState;

        public RestrictedBlock(Vector2 position)
            : base(position)
        {
            mCurrentBlockState = RestrictedBlockState.waitState;
            mWaitUpdates = mStartingUpdates;
            mStartingPosition = Center;
            mPosition = " ";
            Color = Color.DarkOrange;
            mPreviousPos = Center;
            Texture = "stationaryBlockLit";
        }

        public override void update(Hero hero, List<Wall> walls, List<Block> blocks, List<Alien> aliens)
        {
            if(Collided(hero))
                blockCollision(hero);
            switch (mCurrentBlockState)
            {
                case RestrictedBlockState.stationary:
                    mHeroPosition = hero.Center;
                    tempCenter = Center;
                    UpdateStationaryState(hero);
                    break;
                case RestrictedBlockState.waitState:
                    UpdateWaitState(hero);
                    break;
                case RestrictedBlockState.moving:
                    UpdateMovingState(hero, walls, blocks, aliens);
                    break;
                case RestrictedBlockState.dead:
                    UpdateDeadState(hero);
                    break;
            }
        }

        private void UpdateStationaryState(Hero hero)
        {
            // A hero whose GetBlockStatus is true does not start a push.
            if (Collided(hero) && !hero.GetBlockStatus())
            {
                mCurrentBlockState = RestrictedBlockState.waitState;
            }
        }

        private void UpdateWaitState(Hero hero)
        {
            // After ten push updates the counter reaches 0 and the next call switches to moving.
            // That switch only holds if this same call then returns through a push branch below;
            // otherwise the fall-through resets to stationary.
            if(mWaitUpdates == 0)
            {
                mCurrentBlockState = RestrictedBlockState.moving;

                XNACS1Base.PlayACue("push_slide");
            }

            if (Collided(hero))
            {
                float radius = hero.Radius;
                Vector2 helpV = hero.Center - Center;
                // distInTanDir and distInNormDir are the hero's offsets from the center along the
                // block's tangent and normal axes.
                float distInTanDir = Vector2.Dot(helpV, TangentDir);
                Vector2 closestPoint = Center + distInTanDir * TangentDir;
                Vector2 temp = hero.Center - closestPoint;
                float distToClosest = temp.Length();

                float distInNormDir = Vector2.Dot(helpV, mNormalDir);

                // Vertical pushes need the hero on the positive normal side and within the middle
                // half of the width, e.g. Width 8 allows a tangent offset of up to 2.
                if(distInNormDir > 0 && Math.Abs(distInTanDir) <= Width / 4)
                {
                    if(XNACS1Base.GamePad.ThumbSticks.Left.Y > 0 && hero.Below(this))
                    {
                        mWaitUpdates--;
                        mPosition = "below";
                        return;
                    }

                    if (XNACS1Base.GamePad.ThumbSticks.Left.Y < 0 && hero.Above(this))
                    {
                        mWaitUpdates--;
                        mPosition = "above";
                        return;
                    }
                }
                else if(distInTanDir < 0 && Math.Abs(distInNormDir) <= Height / 4)
                {
                    if(XNACS1Base.GamePad.ThumbSticks.Left.X > 0)
                    {
                        mWaitUpdates--;
                        mPosition = "left";
                        return;
                    }
                }
                else if(distInTanDir > 0 && Math.Abs(distInNormDir) <= Height / 4)
                {
                    if(XNACS1Base.GamePad.ThumbSticks.Left.X < 0)
                    {
                        mWaitUpdates--;
                        mPosition = "right";
                        return;
                    }
                }
            }

            // Any update without a qualifying push restarts the count and drops back to
            // stationary, so the push must be held continuously.
            mWaitUpdates = mStartingUpdates;
            mCurrentBlockState = RestrictedBlockState.stationary;
        }

        private void UpdateMovingState(Hero hero, List<Wall> walls, List<Block> blocks, List<Alien> aliens)
        {
            //checking to see if this block is colliding with any
            //walls, blocks, or aliens
            int count = walls.Count;
            //checking for block collision
            for (int i = 0; i < count; i++)
                CollideWithBlock(walls[i]);
            // Other blocks are compared by reference so that this block skips itself.
            count = blocks.Count;
            for (int i = 0; i < count; i++)
                if ((Block)this != blocks[i])
                    CollideWithBlock(blocks[i]);

            count = aliens.Count;
            for (int i = 0; i < count; i++)
            {
                Vector2 helpV = aliens[i].Center - Center;
                float distInFrontDir = Vector2.Dot(helpV, FrontDirection);
                Vector2 closestPoint = Center + distInFrontDir * FrontDirection;
                Vector2 temp = aliens[i].Center - closestPoint;
                float distToClosest = temp.Length();

                if(Collided(aliens[i]))
                {
                    string alienType = aliens[i].getType();
                    // Both alien checks compare the alien's offset along FrontDirection with its
                    // perpendicular distance. A match undoes the move by restoring the snapshot
                    // hero and block positions, then waits again.
                    if((alienType == "vertical" || (alienType == "sleeping" && aliens[i].VelocityX == 0)) && Math.Abs(distInFrontDir) > Math.Abs(distToClosest))
                    {
                        hero.Center = mHeroPosition;
                        Center = tempCenter;
                        mCurrentBlockState = RestrictedBlockState.stationary;
                        mWaitUpdates = mStartingUpdates;
                        ShouldTravel = false;
                        return;
                    }

                    if ((alienType == "horizontal" || (alienType == "sleeping" && aliens[i].VelocityY == 0)) && Math.Abs(distToClosest) > Math.Abs(distInFrontDir))
                    {
                        hero.Center = mHeroPosition;
                        Center = tempCenter;
                        mCurrentBlockState = RestrictedBlockState.stationary;
                        mWaitUpdates = mStartingUpdates;
                        ShouldTravel = false;
                        return;
                    }
                }
            }

            if(mPosition == "above")
            {
                // The check runs before the step, so the block keeps moving while its offset from
                // spawn is at most Height - 1, then stops after one more step. For Height 4,
                // checks at 0 to 3 pass, 3.5 fails, and the block ends 4 units away.
                if(Math.Abs(mStartingPosition.Y - CenterY) > Height - mMovingDirVelocity * 2)
                {
                    //sound here
                    XNACS1Base.PlayACue("lock_slide");
                    mCurrentBlockState = RestrictedBlockState.dead;
                }
                // A push from above moves the block toward lower Y, a push from below raises it,
                // left moves it to higher X, and the final branch moves it to lower X.
                CenterY -= mMovingDirVelocity;
            }
            else if(mPosition == "below")
            {
                if (Math.Abs(mStartingPosition.Y - CenterY) > Height - mMovingDirVelocity * 2)
                {
                    //sound here
                    XNACS1Base.PlayACue("lock_slide");
                    mCurrentBlockState = RestrictedBlockState.dead;
                }
                CenterY += mMovingDirVelocity;
            }
            else if(mPosition == "left")
            {
                if (Math.Abs(mStartingPosition.X - CenterX) > Width - mMovingDirVelocity * 2)
                {
                    //sound here
                    XNACS1Base.PlayACue("lock_slide");
                    mCurrentBlockState = RestrictedBlockState.dead;
                }
                CenterX += mMovingDirVelocity;
            }
            else
            {
                if(Math.Abs(mStartingPosition.X - CenterX) > Width - mMovingDirVelocity * 2)
                {
                    //sound here
                    XNACS1Base.PlayACue("lock_slide");
                    mCurrentBlockState = RestrictedBlockState.dead;
                }
                CenterX -= mMovingDirVelocity;
            }


            // If the block ends an update where it ended the previous one, it counts as blocked
            // and snaps back to its spawn point to wait again.
            if(mPreviousPos == Center)
            {
                Center = mStartingPosition;
                mCurrentBlockState = RestrictedBlockState.stationary;
                mWaitUpdates = mStartingUpdates;
                ShouldTravel = false;
            }
            else
                mPreviousPos = Center;

        }

        private void UpdateDeadState(Hero hero)
        {
            // Dead is left only through Reset; the block stops travelling and shows the unlit
            // texture.
            ShouldTravel = false;
            Texture = "stationaryBlock";
        }

        public override void Reset()
        {
            Texture = "stationaryBlockLit";
            Center = mStartingPosition;
            mWaitUpdates = mStartingUpdates;
            // Reset enters stationary, not the wait state the constructor uses, and leaves
            // mPosition as it was.
            mCurrentBlockState = RestrictedBlockState.stationary;
        }
    }
}
