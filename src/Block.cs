/*
 * Defines a square game block that stops round objects (the hero and aliens) from overlapping it,
 * and stops itself from overlapping other blocks or walls. Each collision routine works in a
 * rectangle's own frame: FrontDirection is the tangent and its perpendicular is the normal. It
 * projects the other object's centre onto the tangent axis, measures how far it sinks past the
 * long face and past the end face, and pushes along whichever axis needs the smaller shift.
 * blockCollision moves the hero or alien, ReverseBlockCollision moves the block instead, and
 * CollideWithBlock moves this block out of another block or wall. Each routine whose maths runs
 * overwrites mNormalDir, so NormalDir reports the side last touched.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;



namespace CombinedPrototypes
{
    /// <summary>
    /// A rectangle that pushes the hero out during update; update and Reset are virtual so derived
    /// blocks can change what happens each frame.
    /// </summary>
    public class Block : XNACS1Rectangle
    {
        /// <summary>
        /// Starts as FrontDirection turned a quarter turn. Each collision routine then replaces it
        /// with the direction from the block's tangent axis toward the object it last tested.
        /// </summary>
        protected Vector2 mNormalDir;

        public Block(Vector2 position)
        {
            Color = Color.Bisque;

            // In the collision maths, Width is measured along FrontDirection and Height along the
            // normal. Both halves are 3.015625 here, so the two extents match.
            Width = 6.03125f;
            Height = 6.03125f;
            Center = position;
            // (-Y, X) turns FrontDirection by 90 degrees; for example, a front of (1,0) gives a
            // normal of (0,1).
            mNormalDir.X = -FrontDirection.Y;
            mNormalDir.Y = FrontDirection.X;
            Texture = "stationaryBlock";
        }

        /// <summary>
        /// The base version reacts only to the hero, and only when Collided reports an overlap;
        /// overrides receive the wall, block and alien lists as well.
        /// </summary>
        public virtual void update(Hero hero, List<Wall> walls, List<Block> blocks, List<Alien> aliens)
        {
            if (Collided(hero))
                blockCollision(hero);
        }

        /// <summary>
        /// Treats the hero as a circle of hero.Radius and moves only the hero, by the smallest
        /// shift that clears the block; the block does not move.
        /// </summary>
        public void blockCollision(Hero hero)
        {
            float heroRadius = hero.Radius;
            Vector2 dirToHero = hero.Center - this.Center;
            // Signed offset of the hero's centre along the tangent; the sign tells which end of
            // the block the hero is nearer.
            float distAlongTangent = Vector2.Dot(dirToHero, this.FrontDirection);
            // Foot of the perpendicular dropped from the hero's centre onto the line through the
            // block centre along FrontDirection.
            Vector2 pointAlongTangent = this.Center + distAlongTangent * this.FrontDirection;
            Vector2 dirPointToHero = hero.Center - pointAlongTangent;
            // Perpendicular distance from that axis. After normalising, the same vector points
            // toward the hero's side, so adding a positive amount along mNormalDir moves the hero
            // away from the axis.
            float distPointToHero = dirPointToHero.Length();
            dirPointToHero.Normalize();
            mNormalDir = dirPointToHero;
            float distAlongNormal = Vector2.Dot(dirToHero, this.mNormalDir);
            // check for collision with tangent facing side
            float overlapNormal = heroRadius + Height / 2 - distPointToHero;
            // The hero's centre lies beyond an end face, so it may press on the end or on the long
            // face near the corner. Both overlaps are compared and the smaller is resolved. For
            // example, radius 1 at tangent 3.5 and normal 2 gives overlapNormal 2.015625 and
            // overlapCornerMin 0.515625, so the hero moves 0.515625 along the tangent to 4.015625.
            if (Math.Abs(distAlongTangent) > Width / 2)
            {
                // Overlap past the end face, using Height/2 as the half extent; this equals
                // Width/2 for the square size the constructor sets.
                float overlapCornerMin = heroRadius + Height / 2 - (float)Math.Abs(distAlongTangent);
                if (overlapNormal < overlapCornerMin)
                {
                    if (overlapNormal > 0)
                    {
                        hero.Center += overlapNormal * mNormalDir;
                    }
                }
                else
                {
                    if (overlapCornerMin > 0)
                    {
                        Vector2 overlapCorner = overlapCornerMin * this.FrontDirection;
                        // The sign of distAlongTangent picks the end the hero is beyond, so the
                        // push points away from the block along the tangent.
                        if (distAlongTangent < 0)
                            hero.Center -= overlapCorner;
                        else
                            hero.Center += overlapCorner;
                    }
                }
            }
            else
            {
                // deal with tangent vs normal facing edges separately
                // collision check: normal pointing
                if (overlapNormal > 0) // collided along normal 
                {
                    // Within the tangent extent only the long face matters. For example, radius 1
                    // at normal distance 3.5 overlaps by 0.515625 and ends up 4.015625 from the
                    // axis.
                    hero.Center += overlapNormal * mNormalDir;
                }
            }
        }

        /// <summary>
        /// Same resolution as the hero overload, applied to an alien: the alien moves and the block
        /// stays put.
        /// </summary>
        public void blockCollision(Alien alien)
        {
            float alienRadius = alien.Radius;
            Vector2 dirToAlien = alien.Center - this.Center;
            float distAlongTangent = Vector2.Dot(dirToAlien, this.FrontDirection);
            Vector2 pointAlongTangent = this.Center + distAlongTangent * this.FrontDirection;
            Vector2 dirPointToAlien = alien.Center - pointAlongTangent;
            float distPointToAlien = dirPointToAlien.Length();
            dirPointToAlien.Normalize();
            mNormalDir = dirPointToAlien;
            float distAlongNormal = Vector2.Dot(dirToAlien, this.mNormalDir);
            // check for collision with tangent facing side
            float overlapNormal = alienRadius + Height / 2 - distPointToAlien;
            if (Math.Abs(distAlongTangent) > Width / 2)
            {
                float overlapCornerMin = alienRadius + Height / 2 - (float)Math.Abs(distAlongTangent);
                if (overlapNormal < overlapCornerMin)
                {
                    if (overlapNormal > 0)
                    {
                        alien.Center += overlapNormal * mNormalDir;
                    }
                }
                else
                {
                    if (overlapCornerMin > 0)
                    {
                        Vector2 overlapCorner = overlapCornerMin * this.FrontDirection;
                        if (distAlongTangent < 0)
                        {
                            alien.Center -= overlapCorner;
                        }
                        else
                        {
                            alien.Center += overlapCorner;
                        }
                    }
                }
            }
            else
            {
                // deal with tangent vs normal facing edges separately
                // collision check: normal pointing
                if (overlapNormal > 0) // collided along normal 
                {
                    alien.Center += overlapNormal * mNormalDir;
                }
            }
        }

        /// <summary>
        /// Uses the same measurements as blockCollision, but leaves the hero in place and shifts
        /// the block by the same amounts in the opposite direction, so the block is pushed away
        /// from the hero.
        /// </summary>
        public void ReverseBlockCollision(Hero hero)
        {
            float heroRadius = hero.Radius;
            Vector2 dirToHero = hero.Center - this.Center;
            float distAlongTangent = Vector2.Dot(dirToHero, this.FrontDirection);
            Vector2 pointAlongTangent = this.Center + distAlongTangent * this.FrontDirection;
            Vector2 dirPointToHero = hero.Center - pointAlongTangent;
            float distPointToHero = dirPointToHero.Length();
            dirPointToHero.Normalize();
            mNormalDir = dirPointToHero;
            float distAlongNormal = Vector2.Dot(dirToHero, this.mNormalDir);
            // check for collision with tangent facing side
            float overlapNormal = heroRadius + Height / 2 - distPointToHero;
            if (Math.Abs(distAlongTangent) > Width / 2)
            {
                float overlapCornerMin = heroRadius + Height / 2 - (float)Math.Abs(distAlongTangent);
                if (overlapNormal < overlapCornerMin)
                {
                    if (overlapNormal > 0)
                    {
                        this.Center -= overlapNormal * mNormalDir;
                    }
                }
                else
                {
                    if (overlapCornerMin > 0)
                    {
                        Vector2 overlapCorner = overlapCornerMin * this.FrontDirection;
                        // The signs are the reverse of blockCollision because the block, not the
                        // hero, moves.
                        if (distAlongTangent < 0)
                            this.Center += overlapCorner;
                        else
                            this.Center -= overlapCorner;
                    }
                }
            }
            else
            {
                // deal with tangent vs normal facing edges separately
                // collision check: normal pointing
                if (overlapNormal > 0) // collided along normal 
                {
                    this.Center -= overlapNormal * mNormalDir;
                }
            }
        }

        /// <summary>
        /// Alien counterpart of the hero version: the block is moved away from the alien, whose
        /// position is not changed.
        /// </summary>
        public void ReverseBlockCollision(Alien alien)
        {
            float alienRadius = alien.Radius;
            Vector2 dirToAlien = alien.Center - this.Center;
            float distAlongTangent = Vector2.Dot(dirToAlien, this.FrontDirection);
            Vector2 pointAlongTangent = this.Center + distAlongTangent * this.FrontDirection;
            Vector2 dirPointToAlien = alien.Center - pointAlongTangent;
            float distPointToAlien = dirPointToAlien.Length();
            dirPointToAlien.Normalize();
            mNormalDir = dirPointToAlien;
            float distAlongNormal = Vector2.Dot(dirToAlien, this.mNormalDir);
            // check for collision with tangent facing side
            float overlapNormal = alienRadius + Height / 2 - distPointToAlien;
            if (Math.Abs(distAlongTangent) > Width / 2)
            {
                float overlapCornerMin = alienRadius + Height / 2 - (float)Math.Abs(distAlongTangent);
                if (overlapNormal < overlapCornerMin)
                {
                    if (overlapNormal > 0)
                    {
                        this.Center -= overlapNormal * mNormalDir;
                    }
                }
                else
                {
                    if (overlapCornerMin > 0)
                    {
                        Vector2 overlapCorner = overlapCornerMin * this.FrontDirection;
                        if (distAlongTangent < 0)
                            this.Center += overlapCorner;
                        else
                            this.Center -= overlapCorner;
                    }
                }
            }
            else
            {
                // deal with tangent vs normal facing edges separately
                // collision check: normal pointing
                if (overlapNormal > 0) // collided along normal 
                {
                    this.Center -= overlapNormal * mNormalDir;
                }
            }
        }

        /// <summary>
        /// Resolves this block against another block in the other block's frame, with tangent and
        /// normal taken from block.FrontDirection. The half extents of both shapes are summed where
        /// blockCollision used the hero's radius. Nothing happens unless Collided reports an
        /// overlap.
        /// </summary>
        public void CollideWithBlock(Block block)
        {
            if (this.Collided(block))
            {
                float blockHeight = 0.5f * block.Height;
                float blockWidth = 0.5f * block.Width;
                // Points from the other block toward this one, so the normal derived below faces
                // this block and positive pushes move it away.
                Vector2 dirToBlock = this.Center - block.Center;
                float distAlongTangent = Vector2.Dot(dirToBlock, block.FrontDirection);
                Vector2 pointAlongTangent = block.Center + distAlongTangent * block.FrontDirection;
                Vector2 dirPointToBlock = this.Center - pointAlongTangent;
                float distPointToBlock = dirPointToBlock.Length();
                dirPointToBlock.Normalize();
                mNormalDir = dirPointToBlock;
                // check for collision with tangent facing side
                float overlapNormal = blockHeight + Height / 2 - distPointToBlock;
                if (Math.Abs(distAlongTangent) > block.Width / 2)
                {
                    // Overlap past the end face adds the other block's half width to this block's
                    // half height.
                    float overlapCornerMin = blockWidth + Height / 2 - (float)Math.Abs(distAlongTangent);
                    if (overlapNormal < overlapCornerMin)
                    {
                        if (overlapNormal > 0)
                        {
                            this.Center += overlapNormal * mNormalDir;
                        }
                    }
                    else
                    {
                        if (overlapCornerMin > 0)
                        {
                            // This end push uses this block's own FrontDirection, while
                            // distAlongTangent was measured along the other block's. The two agree
                            // when both blocks share an orientation.
                            Vector2 overlapCorner = overlapCornerMin * this.FrontDirection;
                            if (distAlongTangent < 0)
                                this.Center -= overlapCorner;
                            else
                                this.Center += overlapCorner;
                        }
                    }
                }
                else
                {
                    // deal with tangent vs normal facing edges separately
                    // collision check: normal pointing
                    if (overlapNormal > 0) // collided along normal 
                    {
                        this.Center += overlapNormal * mNormalDir;
                    }
                }
            }

        }

        /// <summary>
        /// Same resolution as the Block overload, using the Wall's centre, size and FrontDirection;
        /// only this block moves.
        /// </summary>
        public void CollideWithBlock(Wall block)
        {

            if (this.Collided(block))
            {
                float blockHeight = 0.5f * block.Height;
                float blockWidth = 0.5f * block.Width;
                Vector2 dirToBlock = this.Center - block.Center;
                float distAlongTangent = Vector2.Dot(dirToBlock, block.FrontDirection);
                Vector2 pointAlongTangent = block.Center + distAlongTangent * block.FrontDirection;
                Vector2 dirPointToBlock = this.Center - pointAlongTangent;
                float distPointToBlock = dirPointToBlock.Length();
                dirPointToBlock.Normalize();
                mNormalDir = dirPointToBlock;
                // check for collision with tangent facing side
                float overlapNormal = blockHeight + Height / 2 - distPointToBlock;
                if (Math.Abs(distAlongTangent) > block.Width / 2)
                {
                    float overlapCornerMin = blockWidth + Height / 2 - (float)Math.Abs(distAlongTangent);
                    if (overlapNormal < overlapCornerMin)
                    {
                        if (overlapNormal > 0)
                        {
                            this.Center += overlapNormal * mNormalDir;
                        }
                    }
                    else
                    {
                        if (overlapCornerMin > 0)
                        {
                            Vector2 overlapCorner = overlapCornerMin * this.FrontDirection;
                            if (distAlongTangent < 0)
                                this.Center -= overlapCorner;
                            else
                                this.Center += overlapCorner;
                        }
                    }
                }
                else
                {
                    // deal with tangent vs normal facing edges separately
                    // collision check: normal pointing
                    if (overlapNormal > 0) // collided along normal 
                    {
                        this.Center += overlapNormal * mNormalDir;
                    }
                }
            }

        }

        /// <summary>
        /// The axis along the block's width; every collision routine measures tangent offsets along
        /// a rectangle's FrontDirection.
        /// </summary>
        public Vector2 TangentDir
        {
            get
            {
                return FrontDirection;
            }
        }

        /// <summary>
        /// Once any collision routine has run, this holds the direction toward the last object
        /// tested rather than the constructor's fixed perpendicular.
        /// </summary>
        public Vector2 NormalDir
        {
            get
            {
                return mNormalDir;
            }
        }

        /// <summary>
        /// Blocks compare equal when their centres match exactly, so two blocks at one spot are
        /// equal. Any float drift makes them unequal. A null block equals only null.
        /// </summary>
        public static bool operator ==(Block LHS, Block RHS)
        {
            // Casting to object compares references, which avoids calling this operator again and
            // recursing.
            if ((object)LHS == null || (object)RHS == null)
                return (object)LHS == (object)RHS;
            return LHS.Center == RHS.Center;
        }

        /// <summary>
        /// Defined as the negation of == so null handling and centre matching stay consistent
        /// between the two operators.
        /// </summary>
        public static bool operator !=(Block LHS, Block RHS)
        {
            return !(LHS == RHS);
        }

        /// <summary>
        /// The default does nothing; derived blocks that keep state can override it.
        /// </summary>
        public virtual void Reset() { }

    }
}
