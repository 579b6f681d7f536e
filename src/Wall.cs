/*
 * Makes a rotated rectangle that keeps the hero out of its body. On contact, blockCollision splits
 * the offset from the wall's centre into h, along the wall's length, and heroDist, across it.
 * Within half the width plus 1.5 along the wall, the hero is pushed out across the wall; otherwise
 * it is pushed past the nearer end.
 */
using System;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Wall : XNACS1Rectangle
    {
        protected Vector2 mNormalDir;

        public Wall(Vector2 position, float w, float h,float angle)
            : base(position, w, h)
        {
            RotateAngle = angle;
            // The starting normal is FrontDirection turned a quarter turn counter-clockwise;
            // blockCollision replaces it with the unit direction from the centre line to the hero.
            mNormalDir.X = -FrontDirection.Y;
            mNormalDir.Y = FrontDirection.X;
            Texture = "wall";
        }

        public virtual void update(Hero hero)
        {
           if (Collided(hero))
               blockCollision(hero);
        }

        public void blockCollision(Hero hero)
        {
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
                    if (heroDist >= sum + Height / 2f)
                        return;
                    hero.Center = hero.Center + (sum + Height / 2f - heroDist) * -mNormalDir;
            }
            else if (Vector2.Dot(toHero, mNormalDir) > 0 && Math.Abs(h) <= Width / 2f + 1.5f)
            {
                if (heroDist >= sum + Height / 2f)
                    return;
                // The push equals the overlap: hero radius 1, wall height 2 and heroDist 1.5 move
                // the hero 0.5 outward.
                hero.Center = hero.Center + (sum + Height / 2f - heroDist) * mNormalDir;
            }
            else
            {
                if (h < 0)
                {
                    if (Math.Abs(h) >= sum + Width / 2f)
                        return;
                    // At an end the push runs along the wall: radius 2, width 10 and h of -6.8
                    // move the hero 0.2 further along -FrontDirection.
                    hero.Center = hero.Center + (sum + Width / 2f - Math.Abs(h)) * -FrontDirection;
                }
                else if (h >= 0)
                {
                    if (Math.Abs(h) > sum + Width / 2f)
                        return;
                    hero.Center = hero.Center + (sum + Width / 2f - Math.Abs(h)) * FrontDirection;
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

    }//end wall class
}//end namespace
