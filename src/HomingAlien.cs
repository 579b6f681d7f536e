/*
 * An enemy that moves on its own and switches between behaviours: it either loops through three
 * patrol points or drifts on a random heading that bounces off the room bounds. It chases the hero
 * once the hero is within 12 units, and it freezes for a while after being shot. A caller sets the
 * shot flag with ShotUpdate and then calls Update once per frame. Update may freeze the alien or
 * start a chase, then handles contact with the hero, then runs the handler for the current state.
 * Two stored states let a chase or a freeze end where the alien left off, and Reset restores the
 * constructor's starting setup.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class HomingAlien : Alien
    {
        /// <summary>
        /// The three MovingTo states loop through the patrol points, Patrol flies straight and
        /// bounces off the bounds, Chasing steers toward the hero, and Frozen stops all travel.
        /// </summary>
        protected enum AIState
        {
            MovingToOne,
            MovingToTwo,
            MovingToThree,
            Patrol,
            Chasing,
            Frozen
        }

        // Patrol Points
        private Vector2 mPointOne,
                        mPointTwo,
                        mPointThree;

        /// <summary>
        /// mInitialPos and mInitialState hold the starting setup that Reset restores; mRandomDir is
        /// the heading of a random-bounce alien.
        /// </summary>
        private Vector2 mInitialPos,
                        mTargetPosition,
                        mRandomDir;

        /// <summary>
        /// Frames left in the current chase. A value of 100 means no chase is running, because each
        /// non-chase handler writes 100 every frame; Chasing takes one off per frame, so a chase
        /// lasts 100 frames.
        /// </summary>
        private int mLifeTimer;

        /// <summary>
        /// Written on every ReflectOffBounds call and read only there.
        /// </summary>
        private float mWorldMinX,
                      mWorldMaxX,
                      mWorldMinY,
                      mWorldMaxY;

        /// <summary>
        /// mTempState is the state a chase returns to; mPreviousState is the state a freeze returns
        /// to.
        /// </summary>
        private AIState mInitialState,
                        mCurrentState,
                        mTempState,
                        mPreviousState;

        private FrozenGraphic stunAnimation;
        /// <summary>
        /// Counts down once per frozen frame. With 120 the release test (below zero) first passes
        /// on the 121st frame.
        /// </summary>
        private int mFrozenTimer = 0;

        private static int NORMAL_FROZEN_TIME = 120;    

        public HomingAlien(Vector2 pntOne, Vector2 pntTwo, Vector2 pntThree)
        {
            // A point-based alien starts on point one, heading for point two; the direction is
            // computed here so it moves from its first frame.
            mPointOne = pntOne;
            mPointTwo = pntTwo;
            mPointThree = pntThree;

            Color = Color.Black;
            Center = new Vector2(mPointOne.X, mPointOne.Y);

            ShouldTravel = true;

            mLifeTimer = 100;

            mCurrentState = AIState.MovingToTwo;
            mTargetPosition = mPointTwo;

            ComputeNewDirection();

            mInitialPos = this.Center;
            mInitialState = AIState.MovingToTwo;

            Texture = "floater";

            homing = true;

            Radius = 2.3f;
            mType = "homing";

            mFrozenTimer = NORMAL_FROZEN_TIME;

            stunAnimation = new FrozenGraphic();
        }

        public HomingAlien(Vector2 position)
        {
            Color = Color.Black;
            Center = position;

            ShouldTravel = true;

            mLifeTimer = 100;
            mCurrentState = AIState.Patrol;

            // Each component is drawn from [-1, 1], then the vector is scaled to unit length to
            // give a random heading.
            mRandomDir.X = XNACS1Base.RandomFloat(-1.0f, 1.0f);
            mRandomDir.Y = XNACS1Base.RandomFloat(-1.0f, 1.0f);
            mRandomDir.Normalize();
          
            VelocityDirection = mRandomDir;

            mInitialPos = this.Center;
            mInitialState = AIState.Patrol;

            Texture = "floater";

            homing = true;

            Radius = 2.3f;

            // Used for patrolling and restored after each chase; a chase raises it to 0.35.
            Speed = 0.25f;

            mFrozenTimer = NORMAL_FROZEN_TIME;

            stunAnimation = new FrozenGraphic();
        }

        public override void ShotUpdate(bool shot)
        {
            // The flag is read by the next Update. It is cleared only when a freeze ends or on
            // Reset, so it keeps the alien frozen until then.
            alienShot = shot;
        }
        // Homing Alien's update with the state informaiton
        public override void Update(Hero hero, List<Block> blocks, List<Alien> aliens, float south, float north, float east, float west)
        {
            // Measured before any state change in this frame. Only the three MovingTo handlers use
            // it.
            Vector2 disToTarget = mTargetPosition - Center;
            float distanceToTarget = disToTarget.Length();

            // A shot freezes the alien and saves the state it was in. A shot that lands while
            // already frozen is ignored, so it does not extend the freeze.
            if (alienShot == true && mCurrentState != AIState.Frozen)
            {
                XNACS1Base.PlayACue("alien_hit");
                    mPreviousState = mCurrentState;
                    mCurrentState = AIState.Frozen;
            }
            else if (alienShot == false && mCurrentState != AIState.Frozen)
            {
                // The current state is saved only while mLifeTimer is 100, which is outside a
                // chase, so a running chase keeps the state it started from.
                if (mLifeTimer == 100)
                    {
                        mTempState = mCurrentState;
                    }
                DetectHero(hero);
            }

            // Runs in every state, including Frozen; Reflect itself skips the damage while frozen.
            Reflect(hero);

            switch (mCurrentState)
            {
                case AIState.MovingToOne:
                    UpdateMovingToOneState(distanceToTarget);
                    break;
                case AIState.MovingToTwo:
                    UpdateMovingToTwoState(distanceToTarget);
                    break;
                case AIState.MovingToThree:
                    UpdateMovingToThreeState(distanceToTarget);
                    break;
                case AIState.Patrol:
                    UpdatePatrolState(south, north, east, west);
                    break;
                case AIState.Chasing:
                    UpdateChasingState(hero, south, north, east, west);
                    break;
                case AIState.Frozen:
                    UpdateFrozenState();
                    break;
            }

            // The stun graphic is updated on every frame, whatever the state.
            stunAnimation.update(this);
        }

        // Detect Hero in Alien's sight range
        private void DetectHero(Hero hero)
        {
            // Within 12 units the alien chases and retargets the hero on every frame. This does
            // not refill mLifeTimer, so staying close does not make a chase last longer.
            Vector2 disToHero = hero.Center - Center;

            XNACS1Rectangle bounds = new XNACS1Rectangle();

            if(disToHero.Length() < 12)
            {
                bounds = new XNACS1Rectangle(this.Center, hero.Center, 1.0f, "background");
                bounds.AddToAutoDrawSet();
                // The chase cue plays only when a chase starts, not on each frame of an ongoing
                // chase, and not while the hero is moving between rooms.
                if (mCurrentState != AIState.Chasing && !hero.InRoomTransition())
                {
                    XNACS1Base.PlayACue("alien_chase");
                }
                mCurrentState = AIState.Chasing;
                mTargetPosition = hero.Center;
                Texture = "floaterDirectional";
                Speed = 0.35f;
                bounds.RemoveFromAutoDrawSet();
                bounds = null;
            }
        }

        // Control how Alien hits player
        public override void Reflect(Hero hero)
        {
            // Read before the hit is applied, so a hit in this frame starts the flicker below only
            // on the next call.
            bool invuln = hero.IsInvulnerable();
            if (this.Collided(hero))
            {
                // Pushes the hero out along the line between the centers by the overlap. For
                // example, with radii of 1 and 2.3 and centers 3 apart, the overlap is 0.3 and the
                // hero moves 0.3 farther from the alien.
                Vector2 Normal = hero.Center - Center;
                float distance = Normal.Length();
                float Overlap = hero.Radius + Radius - distance;

                Normal = Normal / distance;
                if (Overlap > 0 && mCurrentState != AIState.Frozen && !invuln)
                {
                    hero.LoseLife();
                    hero.SetVulnerability();
                    hero.Center -= Overlap * -Normal;
                }
            }
            if (invuln && !hero.Transitioning())
            {
                int invulnTimer = hero.GetInvulnerableTime();
                // The hero is hidden on odd timer values and shown on even ones, so it blinks as
                // the timer changes; once the timer reaches zero, the invulnerability ends.
                if (invulnTimer % 2 == 1)
                    hero.Visible = false;
                else
                    hero.Visible = true;
                if (invulnTimer <= 0)
                {
                    hero.ResetInvulnerability();
                }
            }
        }
        // Get world boundaries
        public void ReflectOffBounds(float south, float north, float east, float west)
        {
            // East and west become the X limits; north and south become the Y limits.
            mWorldMaxX = east;
            mWorldMinX = west;
            mWorldMaxY = north;
            mWorldMinY = south;

            // Each side turns only its own velocity part back inside, so an alien still outside a
            // bound on the next frame keeps heading in.
            if (Center.X + Radius > mWorldMaxX)
            {
                VelocityX = -Math.Abs(VelocityX);
            }
            if (Center.X - Radius < mWorldMinX)
            {
                VelocityX = Math.Abs(VelocityX);
            }
            if (Center.Y + Radius > mWorldMaxY)
            {
                VelocityY = -Math.Abs(VelocityY);
            }
            if (Center.Y - Radius < mWorldMinY)
            {
                VelocityY = Math.Abs(VelocityY);
            }
        }

        // Alien's velocity and velocity direction
        private void ComputeNewDirection()
        {
            // Gives a unit direction from the center toward mTargetPosition. Only the heading
            // changes here, not Speed.
            Vector2 direction = mTargetPosition - this.Center;
            float disToTarget = direction.Length();

            direction = direction / disToTarget;
            direction.Normalize();

            VelocityDirection = direction;
        }

        // Alien's velocity and face direction as moving
        private void ComputeNewChasingVelocity(Hero hero)
        {
            Vector2 heroDir = hero.Center - Center;
            heroDir.Normalize();

            // The angle in degrees between the facing direction and the direction to the hero,
            // found from the arc-cosine of their dot product.
            float rotation = (float)(180 / Math.PI * (Math.Acos(Vector2.Dot(FrontDirection, heroDir))));

            // Each call turns half of the remaining angle, with the side chosen by the sign of the
            // cross product's Z. For example, 90° off gives a 45° turn, then 22.5°, closing in
            // without overshooting. Angles of 0.001° or less cause no turn.
            if (rotation > 0.001f)
            {
                Vector3 alienDirY = new Vector3(FrontDirection, 0);
                Vector3 heroDirY = new Vector3(heroDir, 0);
                Vector3 cross = Vector3.Cross(alienDirY, heroDirY);

                RotateAngle = RotateAngle + Math.Sign(cross.Z) * rotation * 0.5f;
                VelocityDirection = FrontDirection;
            }
       }

        // Patrol : Continuous moving between Points 1-2-3
        public void UpdateMovingToOneState(float distToTarget)
        {
            // Each point state handles one step of the loop 1→2→3→1. Once the alien is within 1
            // unit of its target, it switches to the next point and re-aims.
            Color = Color.Black;
            mLifeTimer = 100;

            if (distToTarget < 1.0f)
            {
                mCurrentState = AIState.MovingToTwo;
                mTargetPosition = mPointTwo;
                ComputeNewDirection();
            }
        }

        public void UpdateMovingToTwoState(float distToTarget)
        {
            Color = Color.Black;
            mLifeTimer = 100;

            if (distToTarget < 1.0f)
            {
                mCurrentState = AIState.MovingToThree;
                mTargetPosition = mPointThree;
                ComputeNewDirection();
            }
        }

        public void UpdateMovingToThreeState(float distToTarget)
        {
            Color = Color.Black;
            mLifeTimer = 100;

            if (distToTarget < 1.0f)
            {
                mCurrentState = AIState.MovingToOne;
                mTargetPosition = mPointOne;
                ComputeNewDirection();
            }
        }
        public void UpdatePatrolState(float south, float north, float east, float west)
        {
            // Patrol only keeps the alien inside the bounds; otherwise it keeps flying straight.
            mLifeTimer = 100;
            ReflectOffBounds(south, north, east, west);
        }
        public void UpdateChasingState(Hero hero, float south, float north, float east, float west)
        {
            // A chase ends when this counter reaches zero, or earlier if the hero is moving
            // between rooms.
            mLifeTimer -= 1;

            Vector2 disToTarget = hero.Center - Center;
            XNACS1Rectangle bounds = new XNACS1Rectangle();
            if (bounds.Height < 20)
            {
                bounds = new XNACS1Rectangle(this.Center, hero.Center, 1.0f, "background");
                bounds.RemoveFromAutoDrawSet();
                bounds = null;
            }

            // Steering pauses while the alien is touching the hero.
            if (mLifeTimer != 0 && !this.Collided(hero))
            {
                ComputeNewChasingVelocity(hero);
            }

            if (mLifeTimer == 0 || hero.InRoomTransition())
            {
                mLifeTimer = 100;
                // Returns to the state saved before the chase. Speed and texture go back to their
                // patrol values; point states re-aim at their point, and Patrol picks a new random
                // heading.
                mCurrentState = mTempState;
                Speed = 0.25f;
                Texture = "floater";
                if (mTempState == AIState.MovingToOne)
                {
                    mTargetPosition = mPointOne;
                }
                else if (mTempState == AIState.MovingToTwo)
                {
                    mTargetPosition = mPointTwo;
                }
                else if (mTempState == AIState.MovingToThree)
                {
                    mTargetPosition = mPointThree;
                }
                else if (mCurrentState == AIState.Patrol)
                {
                    mRandomDir.X = XNACS1Base.RandomFloat(-1.0f, 1.0f);
                    mRandomDir.Y = XNACS1Base.RandomFloat(-1.0f, 1.0f);
                    mRandomDir.Normalize();
                    VelocityDirection = mRandomDir;
                }
                
                if (mCurrentState != AIState.Patrol)
                {
                    ComputeNewDirection();
                }
            }

            // The alien also bounces off the bounds while chasing.
            ReflectOffBounds(south, north, east, west);
        }

        public void UpdateFrozenState()
        {
            // Travel is switched off on every frozen frame. On release, the saved state is
            // restored, travel resumes, the timer refills, and the shot flag is cleared so the
            // next Update does not freeze the alien again at once.
            ShouldTravel = false;

            mFrozenTimer -= 1;

            if(mFrozenTimer < 0)
            {
                mCurrentState = mPreviousState;
                ShouldTravel = true;
                mFrozenTimer = NORMAL_FROZEN_TIME;
                alienShot = false;
                
            }
            
        }
        public override void Reset()
        {
            Center = mInitialPos;
            // A chase cut short, even by a freeze, ends at the patrol speed, as a timed-out one does.
            Speed = 0.25f;
            mCurrentState = mInitialState;
            // Aims for point two; a random-bounce alien has no points and keeps its heading.
            mTargetPosition = mPointTwo;

            if (mCurrentState != AIState.Patrol)
                ComputeNewDirection();

            Texture = "floater";

            ShouldTravel = true;

            mFrozenTimer = NORMAL_FROZEN_TIME;
            alienShot = false;
            // The stun graphic is reset along with the freeze timer, so a new level or room starts
            // without it.
            stunAnimation.Reset();
        }
    }
}
