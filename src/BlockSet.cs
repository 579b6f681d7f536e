using Microsoft.Xna.Framework;
using System.Collections.Generic;
using XNACS1Lib;

namespace CombinedPrototypes
{
    /// <summary>
    /// Owns every block of a room; the same list is passed to each block's update so blocks can
    /// collide with each other.
    /// </summary>
    public class BlockSet
    {
        /*
         * Constructor: BlockSet()
         * Default, no-parameter constructor that initializes mBlockList
         */
        private List<Block> mBlockList;
        public BlockSet()
        {
            mBlockList = new List<Block>();
        }

        /*
         * Method: update()
         * Returns nothing, updates all Blocks on the mBlockList List
         */
        public void update(Hero hero, List<Wall> walls, List<Block> blocks, List<Alien> aliens)
        {
            foreach (Block block in mBlockList)
            {
                block.update(hero, walls, blocks, aliens);
            }
        }

        /*
         * Method: AddBlock(Vector2 position, string type)
         * Returns nothing, takes in a Vector2 containing the new Block's position and
         * the Block's type, then adds that Block to the mBlockList List
         */
        public void AddBlock(Vector2 position, string type)
        {
            // An unknown type string adds nothing and raises no error.
            switch (type)
            {
                case "restricted":
                    RestrictedBlock restrictedBlock = new RestrictedBlock(position);
                    restrictedBlock.RemoveFromAutoDrawSet();
                    mBlockList.Add(restrictedBlock);
                    break;
                case "movable":
                    MovableBlock movableBlock = new MovableBlock(position);
                    // Blocks start hidden until AddAllToADS shows the room.
                    movableBlock.RemoveFromAutoDrawSet();
                    mBlockList.Add(movableBlock);
                    break;
                case "stationary":
                    Block stationaryBlock = new Block(position);
                    stationaryBlock.RemoveFromAutoDrawSet();
                    mBlockList.Add(stationaryBlock);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; adding to it from outside changes what update walks.
        /// </summary>
        public List<Block> AllBlocks()
        {
            return mBlockList;
        }

        /*
         * Method: Count()
         * Returns an int, the number of Blocks in mBlockList
         */
        public int Count()
        {
            return mBlockList.Count;
        }

        /// <summary>
        /// Only movable blocks move, so Reset matters for them; others use Block's Reset.
        /// </summary>
        public void ResetAll()
        {
            foreach(Block block in mBlockList)
            {
                block.Reset();
            }
        }

        public void RemoveAllFromADS()
        {
            foreach (Block block in mBlockList)
            {
                block.RemoveFromAutoDrawSet();
            }
        }

        public void AddAllToADS()
        {
            foreach(Block block in mBlockList)
            {
                block.AddToAutoDrawSet();
                // Moves each block to the top of the draw order so blocks appear over floor and
                // walls shown earlier.
                block.TopOfAutoDrawSet();
            }
        }
    }
}
