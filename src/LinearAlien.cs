using System;
using System.Collections.Generic;
using System.Linq;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CombinedPrototypes
{
    /* Linear Alien extends Alien and uses some LinearAndBounce concepts to move in
     * a linear fashion. It's path depends on the type given. Sleeping aliens wake as normal
     * while awake aliens have greater perfomance
     */
    public class LinearAlien : Alien
    {
        /// <summary>
        /// Patrol bounces on one axis, Random also turns on its own timer, Frozen counts down a
        /// stun and Sleeping waits for the hero to touch it.
        /// </summary>
        protected enum AIState {Patrol, Random, Frozen, Sleeping}
        protected enum MoveState { WalkUp, WalkDown, WalkLeft, WalkRight, Stopped }

        private Vector2 mInitialPos;
        private AIState mInitialState;

        private MoveState CurrentMoveState;
        private MoveState LastMoveState;

        /// <summary>
        /// Counts frames down from NORMAL_FROZEN_TIME and is refilled whenever the stun ends or the
        /// alien is reset.
        /// </summary>
        private int mFrozenTimer;

        private Vector2 mRandomDir;

        private float mWorldMinX;
        private float mWorldMaxX;
        private float mWorldMinY;
        private float mWorldMaxY;

        private int mUpdateTimer;
        private int mProbability;

        /// <summary>
        /// mPreviousState is the state to return to after a stun, so it must never be Frozen
        /// itself.
        /// </summary>
        private AIState mCurrentState;
        private AIState mPreviousState;
        private FrozenGraphic stunAnimation;

        /* Constructor for linear alien
         * Position is the center of where the alien should be placed
         * Type is what direction it will move and its behavior
         * horizontal/vertical only head horizontal/vertical
         * random will have it switch when hitting walls randomly
         * sleeping will have it wait until the player runs over its eyes
         */
        private static int NORMAL_FROZEN_TIME = 120;
        /// <summary>
        /// An unknown type string matches no case, so the states stay at their default of Patrol
        /// with zero velocity and the alien never moves.
        /// </summary>
        public LinearAlien(Vector2 position, string type)
        {
            //setting color to black for no more unesightly square
            Color = Color.Black;
            //setting position
            Center = position;
            // Sleeping aliens set this back to false on their first update, so only moving types
            // keep it true.
            ShouldTravel = true;
            //setting time till update to a sane amount to avoid weirdness
            mUpdateTimer = 40;
            mType = type;
            switch (mType)
            {
                case "horizontal":
                    VelocityY = 0;
                    VelocityX = 0.35f;
                    mPreviousState = AIState.Patrol;
                    mCurrentState = AIState.Patrol;
                    mInitialState = AIState.Patrol;
                    break;
                case "vertical":
                    VelocityX = 0;
                    VelocityY = 0.35f;
                    mPreviousState = AIState.Patrol;
                    mCurrentState = AIState.Patrol;
                    mInitialState = AIState.Patrol;
                    break;
                // Random aliens get no velocity here, so they set off on the default heading at
                // Alien's speed until the first turn roll.
                case "random":
                    mPreviousState = AIState.Random;
                    mCurrentState = AIState.Random;
                    mInitialState = AIState.Random;
                    break;
                case "sleeping":
                    mPreviousState = AIState.Sleeping;
                    mCurrentState = AIState.Sleeping;
                    mInitialState = AIState.Sleeping;
                    // Sleeping aliens draw single textures rather than the sprite sheet, which is
                    // why every walk state swaps Texture for this type instead.
                    Texture = "robFront";
                    break;
            }
            mInitialPos = Center;
            CurrentMoveState = MoveState.Stopped;
            // Starting LastMoveState at WalkDown makes the first stop show the facing-down idle
            // frame.
            LastMoveState = MoveState.WalkDown;
            if (mType != "sleeping")
            {
                SetTextureSpriteSheet("characterSpriteSheet", 6, 6, 1);
                UseSpriteSheet = true;
                SetTextureSpriteAnimationFrames(4, 4, 4, 4, 5, SpriteSheetAnimationMode.AnimateSwing);
                UseSpriteSheetAnimation = false;
            }

            //start with a simple rectangle for frozen state
            stunAnimation = new FrozenGraphic();
            // At 120 frames a stun lasts about two seconds at a 60 fps update rate.
            mFrozenTimer = NORMAL_FROZEN_TIME;
        }

        /// <summary>
        /// Only records the hit; the freeze itself starts on the next Update.
        /// </summary>
        public override void ShotUpdate(Boolean shot)
        {
            alienShot = shot;
        }

        //Main update function, handles events and updates sprite
        //Easier to see it this way than all the nested if statements i did < 2 weeks ago
        public override void Update(Hero hero, List<Block> blocks, 
                                            List<Alien> aliens, float south, 
                                            float north, float east, float west)
        {
            //If hit
            if (alienShot)
            {
                //Random is a special case to wake it up
                if (mCurrentState == AIState.Sleeping)
                    mCurrentState = AIState.Random;
                //Aliens cannot survive multiple frozen states
                if (mCurrentState != AIState.Frozen)
                {
                    //Play aduio cue and begin frozen
                    XNACS1Base.PlayACue("alien_hit");
                    // Saving the state before freezing lets UpdateFrozenState put the alien back
                    // into the same behaviour, including Random for a woken sleeper.
                    mPreviousState = mCurrentState;
                    mCurrentState = AIState.Frozen;
                }
            }
            else
            {
                //is still frozen then return to the last state
                if (mCurrentState != AIState.Frozen)
                    mCurrentState = mPreviousState;
            }


            switch (mCurrentState)
            {
                case AIState.Patrol:
                    UpdatePatrolState(blocks, south, north, east, west);
                    break;
                case AIState.Random:
                    UpdateRandomState(blocks, south, north, east, west);
                    break;
                case AIState.Frozen:
                    UpdateFrozenState();
                    break;
                case AIState.Sleeping:
                    UpdateSleepingState(hero);
                    break;
            }

            // Contact damage runs after the state update so it sees this frame's Frozen state.
            Reflect(hero);
            //It moves with a sprite sheet because it looks less like a unicorn shuffling around now
            switch (CurrentMoveState)
            {
                case MoveState.WalkDown:
                    UpdateWalkDownState();
                    break;
                case MoveState.WalkUp:
                    UpdateWalkUpState();
                    break;
                case MoveState.WalkLeft:
                    UpdateWalkLeftState();
                    break;
                case MoveState.WalkRight:
                    UpdateWalkRightState();
                    break;
                case MoveState.Stopped:
                    UpdateStoppedState();
                    break;
            }

            // The stun graphic updates last so it follows the alien's final position for the
            // frame.
            stunAnimation.update(this);
        }
        
        public override void Reflect(Hero hero)
        {
            bool invulnerable = hero.IsInvulnerable();
            //check collision first
            if (Collided(hero))
            {
                Vector2 toHeroVector = hero.Center - Center;
                float toHeroDistance = toHeroVector.Length();
                //get the amount to push the hero by and direct it
                float direction = (hero.Radius + Radius) - toHeroDistance;
                // If the centres coincide the distance is zero and the division gives NaN.
                toHeroVector = toHeroVector / toHeroDistance;
                //make sure is not frozen and the hero can be hurt
                if (direction > 0 && mCurrentState != AIState.Frozen && !invulnerable)
                {
                    //Push the hero away by direction
                    hero.LoseLife();
                    hero.SetVulnerability();
                    // Subtracting direction times the negated unit vector moves the hero away from
                    // the alien by exactly the overlap.
                    hero.Center -= direction * -toHeroVector;
                }
            }
            //let the hero become vulnerable again once its time runs out
            if (invulnerable && !hero.Transitioning())
            {
                // Any alien in contact range can run this check, so the reset happens once per
                // frame at most in effect, whichever alien reaches it first.
                if (hero.GetInvulnerableTime() <= 0)
                    hero.ResetInvulnerability();
            }
        }

        /*Sleeping is waiting until the hero' eyes are on the alien to begin moving
         */
        public void UpdateSleepingState(Hero hero)
        {
            // Cleared every frame so a sleeper never travels until the hero touches it.
            ShouldTravel = false;

            if (hero.Collided(this))
            {
                ShouldTravel = true;
                // Sets speed without direction, so the heading comes from the current Velocity.
                Speed = 0.35f;
                mCurrentState = AIState.Random;
                mPreviousState = AIState.Random;
            }
        }

        //torotcol for the patrol state
        public void UpdatePatrolState(List<Block> blocks, float south, 
                                            float north, float east, float west)
        {
            //reflect off the blocks in the scene
            ReflectOffBlocks(blocks);
            //reflect off the outside 
            ReflectOffBounds(south, north, east, west);
        }

        /* Random state periodically switches directions to make movement more unpredictable
         * Probabilty is used to see if it should switch
         * A Timer sets how often to check this probability
         */
        public void UpdateRandomState(List<Block> blocks, float south, float north,
                                                          float east, float west)
        {
            
            //Procol for the random state
            mUpdateTimer--;
            if (mUpdateTimer <= 0)
            {
                // A roll of 10 counts as low because the first test is checked first, so low is 1
                // to 10 and high is 11 to 20.
                mProbability = XNACS1Base.RandomInt(1, 20);
                //checks direction
                if (VelocityY == 0)
                {
                    // a low roll takes off in one direction
                    if (mProbability >= 1 && mProbability <= 10)
                    {
                        // Turning keeps the speed: moving right at 0.35 becomes up at 0.35 on a
                        // low roll or down on a high roll.
                        VelocityY = VelocityX;
                        VelocityX = 0;
                    }
                    // a high roll becomes the inverse of the first case
                    else if (mProbability >= 10)
                    {
                        VelocityY = -VelocityX;
                        VelocityX = 0;
                    }

                }
                //another direction check for the logic of this timer
                else if (VelocityX == 0)
                {
                    // a low roll takes off in one direction
                    if (mProbability >= 1 && mProbability <= 10)
                    {
                        VelocityX = -VelocityY;
                        VelocityY = 0;
                    }
                    // a high roll becomes the inverse of the first case
                    else if (mProbability >= 10)
                    {
                        VelocityX = VelocityY;
                        VelocityY = 0;
                    }
                }
                // The next turn check is 20 to 60 frames away.
                mUpdateTimer = XNACS1Base.RandomInt(20, 60);
            }
            ReflectOffBlocks(blocks);
            ReflectOffBounds(south, north, east, west);
        }

        //fozen Alien is little more than a counter for when to unfreeze.
        public void UpdateFrozenState()
        {
            // Cleared every frame of the stun so the alien stays put until the timer runs out.
            ShouldTravel = false;
            mFrozenTimer--;
            if (mFrozenTimer <= 0)
            {
                mCurrentState = mPreviousState;
                ShouldTravel = true;
                // Clearing the shot flag here stops the next Update from freezing the alien again
                // straight away.
                alienShot = false;
                mFrozenTimer = NORMAL_FROZEN_TIME;
            }
        }

        //Reflection for the world bounds
        public void ReflectOffBounds(float south, float north, float east, float west)
        {
            
            // Bounds are offset by half a unit before comparing against the alien's edge.
            mWorldMaxX = east + 0.5f;
            mWorldMinX = west + 0.5f;
            mWorldMaxY = north + 0.5f;
            mWorldMinY = south + 0.5f;
            //reflect horizontally
            if (Center.X + Radius > mWorldMaxX)
            {
                // Velocity is turned back inside, not clamped, so an alien that is still past a
                // bound next frame keeps heading in.
                VelocityX = -Math.Abs(VelocityX);
            }
            if (Center.X - Radius < mWorldMinX)
            {
                VelocityX = Math.Abs(VelocityX);
            }
            //reflect Vertically
            if (Center.Y + Radius > mWorldMaxY)
            {
                VelocityY = -Math.Abs(VelocityY);
            }
            if (Center.Y - Radius < mWorldMinY)
            {
                VelocityY = Math.Abs(VelocityY);
            }
        }

        //refletcion for the blocks
        //A lot of this math got strong armed from group 2
        public void ReflectOffBlocks(List<Block> blocks)
        {
            //simple loop through everything checking for collision
            foreach (Block block in blocks)
            {
                //Check for collision to save cycles
                if (this.Collided(block))
                {
                    //do the math for where the square should go;
                    block.blockCollision(this);
                    Vector2 tempV = this.Center - block.Center;
                    // tempValO is the distance along the block's tangent and tempValM the distance
                    // off that line; comparing them tells which face was hit.
                    float tempValO = Vector2.Dot(tempV, block.TangentDir);
                    Vector2 tempValO_n = 
                        block.Center + (tempValO * block.TangentDir);
                    Vector2 tempVValO = this.Center - tempValO_n;
                    float tempValM = tempVValO.Length();
                    //Stop movement and switch position based on collision
                    //dirtyHack for moving objects needing to handle their own reflections
                    if ((mType == "vertical" || (mType == "sleeping" && VelocityX == 0))
                        && Math.Abs(tempValO) < Math.Abs(tempValM))
                        this.Velocity = -this.Velocity;
                    else if ((mType == "horizontal" || (mType == "sleeping" 
                            && VelocityY == 0))
                            && Math.Abs(tempValM) < Math.Abs(tempValO))
                        this.Velocity = -this.Velocity;
                }
            }
                
        }

        /// <summary>
        /// Puts position, states, stun timer and textures back to their starting values, but not
        /// velocity, so movers keep their last heading.
        /// </summary>
        public override void Reset()
        {
            Center = mInitialPos;
            mPreviousState = mInitialState;
            mCurrentState = mInitialState;
            CurrentMoveState = MoveState.Stopped;
            LastMoveState = MoveState.WalkDown;
            if (mType == "sleeping")
            {
                ShouldTravel = false;
                Texture = "robFront";
            }
            else ShouldTravel = true;
            alienShot = false;
            mFrozenTimer = NORMAL_FROZEN_TIME;
            stunAnimation.Reset();
        }

        private void UpdateWalkUpState()
        {
            float VelX = VelocityX;
            float VelY = VelocityY;
            // The four walk handlers share this direction pick; a heading is vertical only while
            // |VelocityX| is under 0.5.
            if (!ShouldTravel)
            {
                CurrentMoveState = MoveState.Stopped;
            }
            else if (VelY > 0 && Math.Abs(VelX) < 0.5f)
            {
                CurrentMoveState = MoveState.WalkUp;
            }
            else if (VelY < 0 && Math.Abs(VelX) < 0.5f)
            {
                CurrentMoveState = MoveState.WalkDown;
            }
            else if (VelX > 0)
            {
                CurrentMoveState = MoveState.WalkRight;
            }
            else if (VelX < 0)
            {
                CurrentMoveState = MoveState.WalkLeft;
            }
            if (mType == "sleeping")
            {
                Texture = "robRear";
            }
            //check non sleeping to see if state changed then update
            else if (LastMoveState != MoveState.WalkUp)
            {
                SetTextureSpriteAnimationFrames(0, 4, 2, 4, 5, SpriteSheetAnimationMode.AnimateSwing);
                UseSpriteSheetAnimation = true;
                LastMoveState = MoveState.WalkUp;
            }

        }

        private void UpdateWalkDownState()
        {
            //find direction
            float VelX = VelocityX;
            float VelY = VelocityY;
            if (!ShouldTravel)
            {
                CurrentMoveState = MoveState.Stopped;
            }
            else if (VelY > 0 && Math.Abs(VelX) < 0.5f)
            {
                CurrentMoveState = MoveState.WalkUp;
            }
            else if (VelY < 0 && Math.Abs(VelX) < 0.5f)
            {
                CurrentMoveState = MoveState.WalkDown;
            }
            else if (VelX > 0)
            {
                CurrentMoveState = MoveState.WalkRight;
            }
            else if (VelX < 0)
            {
                CurrentMoveState = MoveState.WalkLeft;
            }
            if (mType == "sleeping")
            {
                Texture = "robFrontOn";
            }
            //check non sleeping to see if state changed then update
            else if (LastMoveState != MoveState.WalkDown)
            {
                SetTextureSpriteAnimationFrames(3, 4, 5, 4, 5, SpriteSheetAnimationMode.AnimateSwing);
                UseSpriteSheetAnimation = true;
                LastMoveState = MoveState.WalkDown;
            }
        }

        private void UpdateWalkRightState()
        {
            float VelX = VelocityX;
            float VelY = VelocityY;
            if (!ShouldTravel)
            {
                CurrentMoveState = MoveState.Stopped;
            }
            else if (VelY > 0 && Math.Abs(VelX) < 0.5f)
            {
                CurrentMoveState = MoveState.WalkUp;
            }
            else if (VelY < 0 && Math.Abs(VelX) < 0.5f)
            {
                CurrentMoveState = MoveState.WalkDown;
            }
            else if (VelX > 0)
            {
                CurrentMoveState = MoveState.WalkRight;
            }
            else if (VelX < 0)
            {
                CurrentMoveState = MoveState.WalkLeft;
            }
            if (mType == "sleeping")
            {
                Texture = "robRight";
            }
            //check non sleeping to see if state changed then update
            else if (LastMoveState != MoveState.WalkRight)
            {
                SetTextureSpriteAnimationFrames(0, 3, 2, 3, 5, SpriteSheetAnimationMode.AnimateSwing);
                UseSpriteSheetAnimation = true;
                LastMoveState = MoveState.WalkRight;
            }

        }

        private void UpdateWalkLeftState()
        {
            float VelX = VelocityX;
            float VelY = VelocityY;
            if (!ShouldTravel)
            {
                CurrentMoveState = MoveState.Stopped;
            }
            else if (VelY > 0 && Math.Abs(VelX) < 0.5f)
            {
                CurrentMoveState = MoveState.WalkUp;
            }
            else if (VelY < 0 && Math.Abs(VelX) < 0.5f)
            {
                CurrentMoveState = MoveState.WalkDown;
            }
            else if (VelX > 0)
            {
                CurrentMoveState = MoveState.WalkRight;
            }
            else if (VelX < 0)
            {
                CurrentMoveState = MoveState.WalkLeft;
            }
            if (mType == "sleeping")
            {
                Texture = "robLeft";
            }
            //check non sleeping to see if state changed then update
            else if (LastMoveState != MoveState.WalkLeft)
            {
                SetTextureSpriteAnimationFrames(3, 3, 5, 3, 5, SpriteSheetAnimationMode.AnimateSwing);
                UseSpriteSheetAnimation = true;
                LastMoveState = MoveState.WalkLeft;
            }
        }

        //Will act as the next direction to move in
        private void UpdateStoppedState()
        {
            float VelX = VelocityX;
            float VelY = VelocityY;
            if (ShouldTravel)
            {
                if (VelY > 0 && Math.Abs(VelX) < 0.5f)
                {
                    // Marking Stopped ensures the next walk handler sees a change and loads its
                    // frames.
                    LastMoveState = MoveState.Stopped;
                    CurrentMoveState = MoveState.WalkUp;
                    return;
                }
                else if (VelY < 0 && Math.Abs(VelX) < 0.5f)
                {
                    LastMoveState = MoveState.Stopped;
                    CurrentMoveState = MoveState.WalkDown;
                    return;
                }
                else if (VelX > 0)
                {
                    LastMoveState = MoveState.Stopped;
                    CurrentMoveState = MoveState.WalkRight;
                    return;
                }
                else if (VelX < 0)
                {
                    LastMoveState = MoveState.Stopped;
                    CurrentMoveState = MoveState.WalkLeft;
                    return;
                }
            }
            // When the alien is not travelling, the idle frame matches the last facing; a
            // single-frame forward animation holds still.
            if (mType != "sleeping")
            {
                switch (LastMoveState)
                {
                    case MoveState.WalkUp:
                        SetTextureSpriteAnimationFrames(1, 4, 1, 4, 1, SpriteSheetAnimationMode.AnimateForward);
                        UseSpriteSheetAnimation = true;
                        break;
                    case MoveState.WalkDown:
                        SetTextureSpriteAnimationFrames(4, 4, 4, 4, 1, SpriteSheetAnimationMode.AnimateForward);
                        UseSpriteSheetAnimation = true;
                        break;
                    case MoveState.WalkLeft:
                        SetTextureSpriteAnimationFrames(4, 3, 4, 3, 1, SpriteSheetAnimationMode.AnimateForward);
                        UseSpriteSheetAnimation = true;
                        break;
                    case MoveState.WalkRight:
                        SetTextureSpriteAnimationFrames(1, 3, 1, 3, 1, SpriteSheetAnimationMode.AnimateForward);
                        UseSpriteSheetAnimation = true;
                        break;
                }
            }

        }
    }
}
