/*
 * Holds the blocks, aliens, keys, lasers and story panels of one screen of a level, placed on a
 * grid anchored at the room's origin. Its update first runs the story panels, which keep the world
 * paused until button B has stepped through all of them, then updates aliens, blocks, keys and
 * lasers against the hero. The add and remove ADS methods switch drawing of the four object sets
 * on or off together.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Room
    {
        private Vector2 mRoomOrigin;
        private BlockSet mBlocks;
        private AlienSet mAliens;
        private KeySet mKeys;
        private LaserSet mLasers;
        private StorySet mStorySet;
        private XNACS1Rectangle mConvoBox;
        private bool mHasStory;
        private int mRoomNumber;
        private float mSouthBound;
        private float mNorthBound;
        private float mEastBound;
        private float mWestBound;

        // Building grids
        private static float BLOCKWIDTH = 6.03125f;

        public Room(Vector2 roomOriginVector, int number)
        {
            mAliens = new AlienSet();
            mBlocks = new BlockSet();
            mRoomOrigin = roomOriginVector;
            mRoomNumber = number;
            mKeys = new KeySet();
            mStorySet = new StorySet();
            mConvoBox = new XNACS1Rectangle();
            mHasStory = false;
            mLasers = new LaserSet();
            mSouthBound = mRoomOrigin.Y;
            mWestBound = mRoomOrigin.X;
            // These four bounds, passed to each alien update, span 90 across and 48.25 up (56.25
            // minus 8) from the origin.
            mEastBound = mRoomOrigin.X + 90f;
            mNorthBound = mRoomOrigin.Y + 56.25f - 8;
        }

        public void update(Hero hero, WallSet walls, bool paused)
        {
            // While a story is pending and the hero is in this room, the current panel is shown
            // and the world is paused on every call.
            if (mHasStory && mRoomNumber == hero.GetCurrentRoom())
            {
                mStorySet.PlayStory();
                XNACS1Base.World.Paused = true;
            }
            // The B button test does not check the hero's room. Each press closes and advances one
            // panel, and after the last one the world is unpaused and the story is finished for
            // good.
            if (XNACS1Base.GamePad.ButtonBClicked() && mHasStory)
            {
                mStorySet.CloseStory();
                mStorySet.AdvanceStory();
                if (mStorySet.AllStoryHasPlayed())
                {
                    XNACS1Base.World.Paused = false;
                    mHasStory = false;
                }
                else
                    mStorySet.PlayStory();

            }
            // Only aliens depend on the paused argument; blocks, keys and lasers still update
            // while it is true.
            if(!paused)
            {
                mAliens.Update(hero, mBlocks.AllBlocks(), mAliens.AllAliens(), mSouthBound, mNorthBound, mEastBound, mWestBound);
            }
                mBlocks.update(hero, walls.AllWalls(), mBlocks.AllBlocks(), mAliens.AllAliens());
 
            mKeys.update(hero);
            mLasers.update(hero, mBlocks.AllBlocks());
        }

        public void AddStory(int x, int y, string texture)
        {
            Vector2 position = CalculatePosition(x, y);
            mStorySet.AddStory(position, texture);
            // Adding any panel marks the room as having a story, so it plays once the hero's
            // current room matches this one.
            mHasStory = true;
        }

        public void SetHasStory(bool story)
        {
            mHasStory = story;
        }

        public void AddKey(int x, int y)
        {
            Vector2 position = CalculatePosition(x, y);
            mKeys.AddKey(position);
        }
        public void AddAlien(Vector2 pntOne, Vector2 pntTwo, Vector2 pntThree)
        {
            mAliens.AddAlien(pntOne, pntTwo, pntThree);
        }
        /// <summary>
        /// x and y are grid cells, converted to world coordinates through CalculatePosition; the
        /// three-point overload passes its points on unchanged.
        /// </summary>
        public void AddAlien(int x, int y,string type)
        {
            Vector2 position = CalculatePosition(x,y);
            mAliens.AddAlien(position,type);

        }
        public void AddBlock(int x, int y, string type)
        {
            Vector2 position = CalculatePosition(x, y);
            mBlocks.AddBlock(position,type);
        }
        public void AddLaser(Vector2 start,Vector2 end, float width)
        {
            mLasers.AddLaser(start,end,width);
        }
        public BlockSet GetBlocks()
        {
            return mBlocks;
        }
        public AlienSet GetAliens()
        {
            return mAliens;
        }
        public LaserSet GetLasers()
        {
            return mLasers;
        }
        /// <summary>
        /// Grid cells are BLOCKWIDTH (6.03125) square, and the result is the centre of a cell. With
        /// origin (0,0), cell (2,1) gives (15.078125, 9.046875).
        /// </summary>
        public Vector2 CalculatePosition(int x, int y)
        {
            float xcoord = mRoomOrigin.X + ((x * BLOCKWIDTH) + (0.5f * BLOCKWIDTH));
            float ycoord = mRoomOrigin.Y + ((y * BLOCKWIDTH) + (0.5f * BLOCKWIDTH));
            Vector2 coordinates = new Vector2(xcoord, ycoord);
            return coordinates;
        }
        public void ResetRoom()
        {
            // Keys and lasers are not touched here.
            mBlocks.ResetAll();
            mAliens.ResetAll();
        }

        public int GetRoomNumber()
        {
            return mRoomNumber;
        }
        public void RemoveFromADS()
        {
            mBlocks.RemoveAllFromADS();
            mAliens.RemoveAllFromADS();
            mKeys.RemoveAllFromADS();
            mLasers.RemoveAllFromADS();
        }
        public void AddToADS()
        {
            mBlocks.AddAllToADS();
            mAliens.AddAllToADS();
            mKeys.AddAllToADS();
            mLasers.AddAllToADS();
        }
        public void InitializeKeys()
        {
            mKeys.CopyKeys();
        }
        public float GetNorthBound() { return mNorthBound; }
        public float GetSouthBound() { return mSouthBound; }
        public float GetWestBound() { return mWestBound; }
        public float GetEastBound() { return mEastBound; }
    }//end room class
}//end namespace
