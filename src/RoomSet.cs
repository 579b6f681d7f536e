/*
 * Holds rooms in the order they were added and forwards each per-room call to the room at the
 * given index. That index must lie between 0 and the count minus one, or List indexing throws.
 * Only the named room is updated per call, and the reset and draw-set methods come in both
 * per-room and all-room forms.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;
using System.Collections.Generic;

namespace CombinedPrototypes
{
    public class RoomSet
    {
        private List<Room> mRoomSet;

        public RoomSet()
        {
            mRoomSet = new List<Room>();
        }

        /// <summary>
        /// paused is passed through, and only this room advances; the others are left untouched.
        /// </summary>
        public void update(int roomNum, Hero hero, WallSet walls, bool paused)
        {
            mRoomSet[roomNum].update(hero, walls, paused);
        }

        public void AddStory(int room, int x, int y, string texture)
        {
            mRoomSet[room].AddStory(x, y, texture);
        }

        /// <summary>
        /// A room's index is its insertion order: the first AddRoom creates room 0.
        /// </summary>
        public void AddRoom(Vector2 gridOrigin, int number)
        {
            Room newRoom = new Room(gridOrigin, number);
            mRoomSet.Add(newRoom);
        }

        public void AddKey(int room, int x, int y)
        {
            mRoomSet[room].AddKey(x, y);
        }

        public void AddBlock(int roomNum, int x, int y, string blockType)
        {
            mRoomSet[roomNum].AddBlock(x, y, blockType);
        }

        public BlockSet GetBlocks(int roomNum)
        {
            return mRoomSet[roomNum].GetBlocks();
        }

        /// <summary>
        /// There are two AddAlien overloads: one takes three points, the other a grid cell and a
        /// type string, and both go to the room's matching AddAlien.
        /// </summary>
        public void AddAlien(int roomNum, Vector2 point1, Vector2 point2, Vector2 point3)
        {
            mRoomSet[roomNum].AddAlien(point1, point2, point3);
        }

        public void AddAlien(int roomNum, int x, int y, string type)
        {
            mRoomSet[roomNum].AddAlien(x, y, type);
        }

        public AlienSet GetAliens(int roomNum)
        {
            return mRoomSet[roomNum].GetAliens();
        }

        public void AddLaser(int roomNum, Vector2 start, Vector2 end, float width)
        {
            mRoomSet[roomNum].AddLaser(start, end, width);
        }

        public LaserSet GetLasers(int roomNum)
        {
            return mRoomSet[roomNum].GetLasers();
        }

        public void ResetRoom(int roomNum)
        {
            mRoomSet[roomNum].ResetRoom();
        }

        public void ResetAllRooms()
        {
            foreach (Room room in mRoomSet)
            {
                room.ResetRoom();
            }
        }

        public void RemoveAllFromADS()
        {
            foreach (Room room in mRoomSet)
            {
                room.RemoveFromADS();
            }
        }

        public void RemoveRoomFromADS(int room)
        {
            mRoomSet[room].RemoveFromADS();
        }

        public void AddRoomToADS(int room)
        {
            mRoomSet[room].AddToADS();
        }

        /// <summary>
        /// Runs each room's InitializeKeys in insertion order.
        /// </summary>
        public void InitializeRoomKeys()
        {
            foreach(Room room in mRoomSet)
            {
                room.InitializeKeys();
            }
        }

        
    }
}
