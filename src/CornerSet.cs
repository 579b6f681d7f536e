/*
 * Builds sixteen wall corners on a four-by-four grid, and update lifts each one to the top of the
 * auto-draw order every frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class CornerSet
    {
        private WallCorner[] mCorners;
        private float mWidthOffset = 1.53125f;

        /// <summary>
        /// number must equal grid * grid, because the loops fill exactly that many slots.
        /// </summary>
        private int number = 16;
        private int grid = 4;
        
        public CornerSet()
        {
            mCorners = new WallCorner[number];

            Vector2 tempMin = new Vector2(XNACS1Base.World.WorldMax.X, XNACS1Base.World.WorldMin.Y);
            Vector2 tempMax = tempMin;


            // count runs 0 to 15 row by row. Each row restarts X at WorldMax.X and steps it down
            // by WorldMax.X, giving 100, 0, -100, -200 when WorldMax.X is 100, while Y climbs by
            // WorldMax.Y per row.
            for(int j = 0, count = 0; j < grid; j++)
            {
                tempMax.X = tempMin.X;
                for(int i = 0; i < grid; i++)
                {
                    mCorners[count++] = new WallCorner(tempMax, 8 + mWidthOffset, 8);
                    tempMax.X = tempMax.X - XNACS1Base.World.WorldMax.X;
                }
                tempMax.Y = tempMax.Y + XNACS1Base.World.WorldMax.Y;
            }
        }

        public void update()
        {
            for (int i = 0; i < number; i++)
            {
                mCorners[i].TopOfAutoDrawSet();
            }
        }
    }
}
