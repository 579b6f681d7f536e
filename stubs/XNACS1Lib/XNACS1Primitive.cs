// Stand-in for XNACS1Lib, written only from how the game's files call it.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace XNACS1Lib
{
    public enum SpriteSheetAnimationMode
    {
        AnimateForward, // plays once and holds the last frame
        AnimateSwing,   // back and forth
        Cycle,          // loops
        Stop            // holds the first frame
    }

    /// <summary>
    /// A shape in the world. Every new shape goes on top of the auto-draw set, which the game
    /// draws in order (first = bottom) and moves each frame.
    /// </summary>
    public abstract class XNACS1Primitive
    {
        internal static readonly LinkedList<XNACS1Primitive> AutoDrawSet = new LinkedList<XNACS1Primitive>();
        private LinkedListNode<XNACS1Primitive> mDrawNode;

        private Vector2 mDirection = new Vector2(1, 0);

        internal int SheetColumns, SheetRows, SheetPadding;
        internal int Frame;
        private int mFirstFrame, mLastFrame, mUpdatesPerFrame = 1, mTicks, mSwingStep = 1;
        private SpriteSheetAnimationMode mAnimationMode = SpriteSheetAnimationMode.Stop;

        protected XNACS1Primitive()
        {
            Color = Color.White;
            LabelColor = Color.Black;
            Visible = true;
            Speed = 1f;
            AddToAutoDrawSet();
        }

        public Vector2 Center { get; set; }
        public float CenterX { get { return Center.X; } set { Center = new Vector2(value, Center.Y); } }
        public float CenterY { get { return Center.Y; } set { Center = new Vector2(Center.X, value); } }
        public float Width { get; set; }
        public float Height { get; set; }

        public Color Color { get; set; }
        /// <summary>Name of a picture in Content; null draws the shape flat in Color.</summary>
        public string Texture { get; set; }
        public string Label { get; set; }
        public Color LabelColor { get; set; }
        /// <summary>Hidden shapes are not drawn but still collide.</summary>
        public bool Visible { get; set; }

        /// <summary>Degrees, counter-clockwise.</summary>
        public float RotateAngle { get; set; }
        public Vector2 FrontDirection
        {
            get
            {
                double radians = MathHelper.ToRadians(RotateAngle);
                return new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
            }
        }

        /// <summary>A unit vector, or zero.</summary>
        public Vector2 VelocityDirection
        {
            get { return mDirection; }
            set { mDirection = value == Vector2.Zero ? Vector2.Zero : Vector2.Normalize(value); }
        }
        public float Speed { get; set; }
        public Vector2 Velocity
        {
            get { return mDirection * Speed; }
            set
            {
                Speed = value.Length();
                VelocityDirection = value;
            }
        }
        public float VelocityX { get { return Velocity.X; } set { Velocity = new Vector2(value, Velocity.Y); } }
        public float VelocityY { get { return Velocity.Y; } set { Velocity = new Vector2(Velocity.X, value); } }
        public bool ShouldTravel { get; set; }

        public void AddToAutoDrawSet()
        {
            if (mDrawNode == null)
                mDrawNode = AutoDrawSet.AddLast(this);
        }

        public void RemoveFromAutoDrawSet()
        {
            if (mDrawNode != null)
                AutoDrawSet.Remove(mDrawNode);
            mDrawNode = null;
        }

        public void TopOfAutoDrawSet()
        {
            if (mDrawNode == null)
                return;
            AutoDrawSet.Remove(mDrawNode);
            AutoDrawSet.AddLast(mDrawNode);
        }

        public bool IsInAutoDrawSet()
        {
            return mDrawNode != null;
        }

        /// <summary>Half the width and height of the box around the shape, rotation included.</summary>
        private Vector2 HalfExtents
        {
            get
            {
                Vector2 front = FrontDirection;
                float cos = Math.Abs(front.X), sin = Math.Abs(front.Y);
                return new Vector2(cos * Width + sin * Height, sin * Width + cos * Height) / 2f;
            }
        }

        /// <summary>
        /// True when the two shapes overlap or touch, a rectangle taken as the box around it; the
        /// callers refine it. A shape pushed out of another is left touching it, so touching
        /// counts, within float rounding.
        /// </summary>
        public bool Collided(XNACS1Primitive other)
        {
            const float touching = 0.001f;
            XNACS1Circle circle = this as XNACS1Circle, otherCircle = other as XNACS1Circle;
            if (circle != null && otherCircle != null)
                return Vector2.Distance(Center, other.Center) <= circle.Radius + otherCircle.Radius + touching;
            if (circle != null || otherCircle != null)
            {
                XNACS1Circle round = circle ?? otherCircle;
                XNACS1Primitive box = circle != null ? other : this;
                Vector2 offset = round.Center - box.Center;
                Vector2 closest = Vector2.Clamp(offset, -box.HalfExtents, box.HalfExtents);
                return Vector2.Distance(offset, closest) <= round.Radius + touching;
            }
            Vector2 reach = HalfExtents + other.HalfExtents;
            return Math.Abs(CenterX - other.CenterX) <= reach.X + touching
                && Math.Abs(CenterY - other.CenterY) <= reach.Y + touching;
        }

        public bool Above(XNACS1Primitive other) { return CenterY > other.CenterY; }
        public bool Below(XNACS1Primitive other) { return CenterY < other.CenterY; }
        public bool LeftOf(XNACS1Primitive other) { return CenterX < other.CenterX; }
        public bool RightOf(XNACS1Primitive other) { return CenterX > other.CenterX; }

        /// <summary>Draws the picture as columns x rows frames, padding pixels inside each edge.</summary>
        public void SetTextureSpriteSheet(string texture, int columns, int rows, int padding)
        {
            Texture = texture;
            SheetColumns = columns;
            SheetRows = rows;
            SheetPadding = padding;
        }

        /// <summary>Draw one frame of the sheet rather than the whole picture.</summary>
        public bool UseSpriteSheet { get; set; }
        public bool UseSpriteSheetAnimation { get; set; }

        /// <summary>Plays the frames row by row from the first to the last given.</summary>
        public void SetTextureSpriteAnimationFrames(int beginColumn, int beginRow, int endColumn, int endRow,
            int updatesPerFrame, SpriteSheetAnimationMode mode)
        {
            mFirstFrame = beginRow * SheetColumns + beginColumn;
            mLastFrame = endRow * SheetColumns + endColumn;
            mUpdatesPerFrame = Math.Max(1, updatesPerFrame);
            mAnimationMode = mode;
            mTicks = 0;
            mSwingStep = 1;
            Frame = mFirstFrame;
        }

        /// <summary>One frame of the game: travel by the velocity and step the animation.</summary>
        internal void Step()
        {
            if (ShouldTravel)
                Center += Velocity;
            if (!UseSpriteSheetAnimation || ++mTicks < mUpdatesPerFrame)
                return;
            mTicks = 0;
            switch (mAnimationMode)
            {
                case SpriteSheetAnimationMode.AnimateForward:
                    Frame = Math.Min(Frame + 1, mLastFrame);
                    break;
                case SpriteSheetAnimationMode.Cycle:
                    Frame = Frame >= mLastFrame ? mFirstFrame : Frame + 1;
                    break;
                case SpriteSheetAnimationMode.AnimateSwing:
                    if (Frame + mSwingStep < mFirstFrame || Frame + mSwingStep > mLastFrame)
                        mSwingStep = -mSwingStep;
                    Frame = MathHelper.Clamp(Frame + mSwingStep, mFirstFrame, mLastFrame);
                    break;
                case SpriteSheetAnimationMode.Stop:
                    Frame = mFirstFrame;
                    break;
            }
        }
    }

    public class XNACS1Rectangle : XNACS1Primitive
    {
        public XNACS1Rectangle() { }

        public XNACS1Rectangle(Vector2 center, float width, float height)
        {
            Center = center;
            Width = width;
            Height = height;
        }

        public XNACS1Rectangle(Vector2 center, float width, float height, string texture)
            : this(center, width, height)
        {
            Texture = texture;
        }

        /// <summary>A bar from one point to the other.</summary>
        public XNACS1Rectangle(Vector2 from, Vector2 to, float thickness, string texture)
        {
            SetEndPoints(from, to, thickness);
            Texture = texture;
        }

        public void SetEndPoints(Vector2 from, Vector2 to, float thickness)
        {
            Vector2 bar = to - from;
            Center = (from + to) / 2f;
            Width = bar.Length();
            Height = thickness;
            RotateAngle = MathHelper.ToDegrees((float)Math.Atan2(bar.Y, bar.X));
        }
    }

    public class XNACS1Circle : XNACS1Primitive
    {
        public XNACS1Circle() { }

        public XNACS1Circle(Vector2 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        public float Radius
        {
            get { return Width / 2f; }
            set { Width = Height = 2f * value; }
        }
    }
}
