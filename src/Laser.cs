/*
 * Draws a beam as a rectangle between a start and end point, with a head sprite at the start. Each
 * update first pushes the hero out of the beam the same way a wall does, then cuts the beam short
 * at any block it touches, or restores its full length when none do. The run, rise and angles
 * worked out once in the constructor give the beam's direction, so a shortened end stays on the
 * original line.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Laser : XNACS1Rectangle
    {
        protected Vector2 mNormalDir;

        protected Vector2 mStart;
        protected Vector2 mEnd;
        protected Vector2 mTempEnd;

        //these floats are to do the fancy angle movement 
        //when a laser hits a block on the second or third laser strike
        private float runLaser;
        private float riseLaser;
        private float hypotLaser;

        private float bottomAngle;
        private float topAngle;
        private XNACS1Rectangle head;
        private bool mInvulnerableHelper;
        private bool mShortenedLaser = false;


        public Laser(Vector2 start, Vector2 end, float height)
        {
            head = new XNACS1Rectangle(start, 3, 4, "laserHead");
            if (start.Y == end.Y)
                head.RotateAngle = -90;
            mStart = start;
            mEnd = end;
            mNormalDir.X = -FrontDirection.Y;
            mNormalDir.Y = FrontDirection.X;
            SetEndPoints(start, end, height);

            // sin(topAngle) is run/hypot and sin(bottomAngle) is rise/hypot, the unit direction
            // from start to end. For start (0,0) and end (0,30) they are 0 and 1; if start equals
            // end, hypot is 0 and both angles are NaN.
            runLaser = mEnd.X - mStart.X;
            riseLaser = mEnd.Y - mStart.Y;
            hypotLaser = (float)Math.Sqrt((runLaser * runLaser) + (riseLaser * riseLaser));
            bottomAngle = (float)Math.Asin(riseLaser / hypotLaser);
            topAngle = (float)Math.Asin(runLaser / hypotLaser);

            mTempEnd = mEnd;
            mInvulnerableHelper = false;
        }

        public virtual void update(Hero hero, List<Block> block)
        {
            LaserHeroCollision(hero);
            // The beam is reshaped inside this loop, so later blocks are tested against a beam
            // already shortened by earlier ones.
            foreach (Block b in block)
            {
                if (this.Collided(b))
                {
                    b.TopOfAutoDrawSet();
                    mShortenedLaser = true;
                    LaserBlockCollision(b);
                }
            }
            // Full length is restored only on calls with no block contact, and the flag is cleared
            // for the next call.
            if (mShortenedLaser == false)
                SetEndPoints(mStart, mEnd, Height);
            mShortenedLaser = false;
            head.TopOfAutoDrawSet();
        }

        public void LaserHeroCollision(Hero hero)
        {
            if (Collided(hero))
            {
                // h is the hero's offset along the beam and heroDist its distance from the centre
                // line. The hero is pushed out sideways when within half the width plus 1.5 along
                // the beam, or past the nearer end otherwise.
                float sum = hero.Radius;
                Vector2 toHero = hero.Center - Center;
                float h = Vector2.Dot(toHero, FrontDirection);
                Vector2 closestPointOnLine = Center + h * FrontDirection;
                Vector2 cnHero = hero.Center - closestPointOnLine;
                float heroDist = cnHero.Length();
                cnHero.Normalize();
                mNormalDir = cnHero;
                if (Vector2.Dot(toHero, mNormalDir) < 0 && Math.Abs(h) <= Width / 2f + 1.5f)
                {
                    // Returning here also skips the invulnerability countdown below for this call.
                    if (heroDist >= sum + Height / 2f)
                        return;
                    hero.Center = hero.Center + (sum + Height / 2f - heroDist) * -mNormalDir;
                }
                else if (Vector2.Dot(toHero, mNormalDir) > 0 && Math.Abs(h) <= Width / 2f + 1.5f)
                {
                    if (heroDist >= sum + Height / 2f)
                        return;
                    hero.Center = hero.Center + (sum + Height / 2f - heroDist) * mNormalDir;
                }
                else
                {
                    if (h < 0)
                    {
                        if (Math.Abs(h) >= sum + Width / 2f)
                            return;
                        hero.Center = hero.Center + (sum + Width / 2f - Math.Abs(h)) * -FrontDirection;
                    }
                    else if (h >= 0)
                    {
                        if (Math.Abs(h) > sum + Width / 2f)
                            return;
                        hero.Center = hero.Center + (sum + Width / 2f - Math.Abs(h)) * FrontDirection;
                    }
                }
                // This step is reached only after a push-out; it calls LoseLife when
                // IsInvulnerable() returns true and starts the countdown.
                if(hero.IsInvulnerable())
                {
                    hero.LoseLife();
                    mInvulnerableHelper = true;
                }
            }
            
            // The countdown runs on each call that reaches here, touching or not, until the hero's
            // time is zero or less.
            if(mInvulnerableHelper)
            {
                hero.InvulnerableTimeDown();
                if(hero.GetInvulnerableTime()<=0)
                {
                    mInvulnerableHelper = false;
                    hero.ResetInvulnerability();
                }
            }
        }
        public Vector2 TangentDir
        {
            get { return FrontDirection; }
        }

        public Vector2 NormalDir
        {
            get { return mNormalDir; }
        }

        protected void LaserBlockCollision(Block block)
        {
            // boxX and boxY are the distances from the start to the block's lower-left corner.
            // Example: start (10,0) and a block centred at (12,20), 6 wide and 6 tall, give 1 and
            // 17, so boxHypot is about 17.03 and a straight-up beam ends at (10, 17.03).
            float boxX = Math.Abs(block.CenterX - mStart.X - (.5f * block.Width));
            float boxY = Math.Abs(block.CenterY - mStart.Y - (.5f * block.Height));
            float boxHypot = (float)Math.Sqrt((boxX * boxX) + (boxY * boxY));

            mTempEnd.X = mStart.X + ((float)Math.Sin(topAngle) * boxHypot);
            mTempEnd.Y = mStart.Y + ((float)Math.Sin(bottomAngle) * boxHypot);
            
            SetEndPoints(mStart, mTempEnd, Height);
        }

    }//end laser class
}//end namespace
