/*
 * Lets the hero grab a block and push it along one axis. While stationary, the block waits for the
 * hero to touch it from one side with X held, then switches to moving. While moving, the block
 * follows the left thumbstick along the axis facing the hero, drags the hero with it, and is
 * checked against other blocks, walls and non-homing aliens. Releasing X or entering a room
 * transition makes it stationary again, and Reset restores the starting position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class MovableBlock : Block
    {
        protected enum MovableBlockState
        {
            stationary,
            moving
        }

        private Vector2 mStartingPosition;
        /// <summary>
        /// Inset from the world edge that a vertically pushed block's center cannot pass: 4 plus
        /// half the width. With Width 4 and WorldMax.Y 100, CenterY stops at 94.
        /// </summary>
        private float mVertDoorwayConstraint;
        /// <summary>
        /// The same for horizontal pushes, plus mWidthOffset (49/64, about 0.77), so the horizontal
        /// limits sit slightly further in.
        /// </summary>
        private float mHorzDoorwayConstraint;

        /// <summary>
        /// Counts moving updates for the push cue; it is set back to 0 on release, so the timing
        /// starts over with the next push.
        /// </summary>
        private int mAudioCounter = 0;
        private float mWidthOffset = 49f / 64;

        MovableBlockState mCurrentBlockState;

        public MovableBlock(Vector2 position)
            : base(position)
        {
            base.Texture = "moveableBlock";
            mCurrentBlockState = MovableBlockState.stationary;
            mStartingPosition = Center;
            mVertDoorwayConstraint = 4 + Width / 2;
            mHorzDoorwayConstraint = 4 + Width / 2 + mWidthOffset;
        }

        public override void update(Hero hero, List<Wall> walls, List<Block> blocks, List<Alien> aliens)
        {
            switch (mCurrentBlockState)
            {
                case MovableBlockState.moving:
                    UpdateMovingState(hero, walls, blocks, aliens);
                    break;
                case MovableBlockState.stationary:
                    UpdateStationaryState(hero);
                    break;
            }
        }

        private void UpdateStationaryState(Hero hero)
        {
            if (Collided(hero))
            {
                if (XNACS1Lib.XNACS1Base.GamePad.Buttons.X == ButtonState.Pressed)
                {
                    // The hero must be above or below the block, within half its width
                    // horizontally, and not already holding a block. Snapping hero.CenterX to the
                    // block lines the push up on the vertical axis.
                    if ((hero.Above(this) || hero.Below(this)) && Math.Abs(hero.CenterX - CenterX) < Width / 2 && !hero.GetBlockStatus())
                    {
                        hero.SetBlockStatus();
                        hero.CenterX = CenterX;
                        mCurrentBlockState = MovableBlockState.moving;
                        XNACS1Base.PlayACue("push_block");
                    }
                    else if ((hero.LeftOf(this) || hero.RightOf(this))&& Math.Abs(hero.CenterY - CenterY) < Height / 2 && !hero.GetBlockStatus())
                    {
                        // A side grab works the same way on the other axis: the hero must be
                        // within half the height vertically, and is then snapped to the block's
                        // CenterY.
                        hero.SetBlockStatus();
                        hero.CenterY = CenterY;
                        mCurrentBlockState = MovableBlockState.moving;
                        XNACS1Base.PlayACue("push_block");
                    }
                }
            }

            if (Collided(hero))
                blockCollision(hero);
        }

        private void UpdateMovingState(Hero hero, List<Wall> walls, List<Block> blocks, List<Alien> aliens)
        {
            testToPlaySound();

            int itemCount = blocks.Count;
            for (int i = 0; i < itemCount; i++)
            {
                if (this != blocks[i])
                {
                CollideWithBlock(blocks[i]);
                }
            }

            // Re-aligns the hero each frame on the axis it is not pushing along, so it cannot
            // drift off the block.
            if(hero.Above(this)||hero.Below(this))
                hero.CenterX = CenterX;
            else
                hero.CenterY = CenterY;

            // After a release, the rest of this update still runs, so the block follows the stick
            // once more.
            if (XNACS1Lib.XNACS1Base.GamePad.Buttons.X != ButtonState.Pressed || hero.InRoomTransition())
            {
                hero.SetBlockStatus();
                mCurrentBlockState = MovableBlockState.stationary;
                mAudioCounter = 0;
            }

            // Moving the block and hero first means the wall, block and alien checks that follow
            // act on this frame's positions.
            ReverseMove(hero);

            itemCount = walls.Count;
            for (int i = 0; i < itemCount; i++)
            {
                walls[i].update(hero);
            }

            itemCount = blocks.Count;
            for (int i = 0; i < itemCount; i++)
            {
                blocks[i].blockCollision(hero);
                ReverseBlockCollision(hero);
            }

            itemCount = aliens.Count;
            for (int i = 0; i < itemCount; i++)
            {
                bool alienStatus = aliens[i].GetHomingStatus();
                // Only aliens that are not homing are pushed back by the block.
                if (!alienStatus)
                    ReverseBlockCollision(aliens[i]);
            }        
        }

        private void ReverseMove(Hero hero)
        {

            // The hero's side picks the axis: above or below moves on Y, left or right on X. The
            // stick value times 0.3 gives the step, so a full tilt of 1.0 moves 0.3 units per
            // update, and the center is then clamped to the doorway constraint.
            if (hero.Above(this))
            {
                CenterY += XNACS1Lib.XNACS1Base.GamePad.ThumbSticks.Left.Y * .3f;

                if (CenterY > XNACS1Base.World.WorldMax.Y - mVertDoorwayConstraint)
                {
                    CenterY = XNACS1Base.World.WorldMax.Y - mVertDoorwayConstraint;
                }
                else if (CenterY < XNACS1Base.World.WorldMin.Y + mVertDoorwayConstraint)
                {
                    CenterY = XNACS1Base.World.WorldMin.Y + mVertDoorwayConstraint;
                }

                // Places the hero just outside the block, at the block center plus the hero's
                // radius plus half the width, so it stays in contact while pushing.
                hero.CenterY = CenterY + (hero.Radius + Width / 2);
            }
            else if (hero.Below(this))
            {
                CenterY += XNACS1Lib.XNACS1Base.GamePad.ThumbSticks.Left.Y * .3f;

                if (CenterY > XNACS1Base.World.WorldMax.Y - mVertDoorwayConstraint)
                {
                    CenterY = XNACS1Base.World.WorldMax.Y - mVertDoorwayConstraint;
                }
                else if (CenterY < XNACS1Base.World.WorldMin.Y + mVertDoorwayConstraint)
                {
                    CenterY = XNACS1Base.World.WorldMin.Y + mVertDoorwayConstraint;
                }

                hero.CenterY = CenterY - (hero.Radius + Width / 2);
            }
            else if (hero.LeftOf(this))
            {
                CenterX += XNACS1Lib.XNACS1Base.GamePad.ThumbSticks.Left.X * .3f;

                if (CenterX > XNACS1Base.World.WorldMax.X - mHorzDoorwayConstraint)
                {
                    CenterX = XNACS1Base.World.WorldMax.X - mHorzDoorwayConstraint;
                }
                else if (CenterX < XNACS1Base.World.WorldMin.X + mHorzDoorwayConstraint)
                {
                    CenterX = XNACS1Base.World.WorldMin.X + mHorzDoorwayConstraint;
                }

                hero.CenterX = CenterX - (hero.Radius + Width / 2);
            }
            else
            {
                // Reached when the hero is right of the block, or on none of the other three
                // sides.
                CenterX += XNACS1Lib.XNACS1Base.GamePad.ThumbSticks.Left.X * .3f;

                if (CenterX > XNACS1Base.World.WorldMax.X - mHorzDoorwayConstraint)
                {
                    CenterX = XNACS1Base.World.WorldMax.X - mHorzDoorwayConstraint;
                }
                else if (CenterX < XNACS1Base.World.WorldMin.X + mHorzDoorwayConstraint)
                {
                    CenterX = XNACS1Base.World.WorldMin.X + mHorzDoorwayConstraint;
                }

                hero.CenterX = CenterX + (hero.Radius + Width / 2);
            }
        }

        public override void Reset()
        {
            mCurrentBlockState = MovableBlockState.stationary;
            Center = mStartingPosition;
        }

        private void testToPlaySound()
        {
            mAudioCounter++;
            // The counter is incremented first, so the cue plays on the 20th, 40th and each later
            // multiple of 20 moving updates.
            if (mAudioCounter % 20 == 0)
            {
                XNACS1Base.PlayACue("push_block");
            }
        }
    }
}
