/*
 * Holds one level, made of a 3-by-3 grid of rooms, free doors, walls, lasers, a goal and the
 * hero's start point, and drives them each frame. Content comes from the Add methods or from XML
 * readers that fill one element each. All rooms are created hidden; StartLevel shows room 0, the
 * walls and the doors. From then on, update mostly runs and shows the hero's current room, plus
 * the next one during a transition, and resets and hides the room just left. Losing every life
 * calls ResetLevel and resets the camera, which puts all rooms and the hero back at the start.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Level
    {
        /// <summary>
        /// -1 means there is no left-behind room to reset and hide.
        /// </summary>
        private int mPreviousRoom;
        private float mWidthOffset = 0.765625f;
        private Item mGoal;
        private DoorSet mDoors; //set of free floating doors
        private RoomSet mRooms;
        private WallSet mWalls;
        private LaserSet mLasers;
        private Vector2 mHeroStart;
        private bool mLevelStarted;

        // background set to array
        private XNACS1Rectangle[] mBackgroundArray = new XNACS1Rectangle[10];

        public Level(Vector2 position, Vector2 goal)
        {
            // The goal is an 8.5-by-8.5 item that is taken out of the auto-draw set as soon as it
            // is made; GoalReached tests it with Collided.
            mGoal = new Item(goal, 8.5f, 8.5f);
            mGoal.RemoveFromAutoDrawSet();
            mPreviousRoom = -1;
            mDoors = new DoorSet();
            mRooms = new RoomSet();
            mWalls = new WallSet();
            mLasers = new LaserSet();

            // Builds the nine grid rooms before any XML or Add calls, so those calls add to
            // existing rooms.
            InitializeRooms();

            mHeroStart = position;

            mLevelStarted = false;
        }
        public void update(Hero hero, bool paused, Camera camera)
        {
            int currentRoom = hero.GetCurrentRoom();
            int nextRoom = hero.GetNextRoom();
            //The hero is not in a transition state
            if(currentRoom == nextRoom)
            {
                mRooms.update(currentRoom, hero, mWalls, paused);
            }
            else
            {
                mPreviousRoom = currentRoom;
                mRooms.AddRoomToADS(nextRoom);
                mRooms.update(nextRoom, hero, mWalls, paused);
                mRooms.update(currentRoom, hero, mWalls, paused);
            }

            mDoors.update(hero);

            // Once the hero has settled in one room, the recorded earlier room is reset and
            // removed from the draw set.
            if (currentRoom == nextRoom && mPreviousRoom != -1)
            {
                mRooms.ResetRoom(mPreviousRoom);
                mRooms.RemoveRoomFromADS(mPreviousRoom);
            }
            
            mWalls.update(hero);
            // With no lives left, the whole level and the camera start over.
            if(hero.GetNumLives() <= 0)
            {
                ResetLevel(hero);
                camera.Reset();
            }
            // The Y button resets only the current room and puts the hero back at the level start;
            // it is ignored during a room transition.
            if (!hero.InRoomTransition() && XNACS1Base.GamePad.ButtonYClicked())
            {
                mRooms.ResetRoom(currentRoom);
                hero.roomReset(mHeroStart);
            }
        }

        //keys
        public void AddKey(int room, int x, int y)
        {
            mRooms.AddKey(room, x, y);
        }

        //Lasers
        public void AddLaser(int roomNum, Vector2 start, Vector2 end, float width)
        {
            mRooms.AddLaser(roomNum, start, end, width);
        }
        //Keys
        public void AddKeyByXML(XMLParser parse)
        {
            // Fields missing from the XML keep these defaults. The loop reads until the closing
            // key tag: non-element nodes and the opening tag are passed over with ParserRead,
            // known child tags are read into values, and any other tag goes to ParserError.
            int room = 0;
            int x = 0;
            int y = 0;
            while (!parse.IsEndElement("key"))
            {
                if (!parse.IsElement() || parse.IsElement("key"))
                    parse.ParserRead();
                else if (parse.IsElement("inRoom"))
                    room = parse.ReadInt();
                else if (parse.IsElement("xPos"))
                    x = parse.ReadInt();
                else if (parse.IsElement("yPos"))
                    y = parse.ReadInt();
                else
                    parse.ParserError("Key");
            }
            mRooms.AddKey(room, x, y);
        }

        //Doors
        public void AddDoor(Vector2 position, float w, float h, float angle)
        {
            mDoors.AddDoor(position, w, h, angle);
        }
        /// <summary>
        /// Reads one door element in the same way as AddKeyByXML; width, height and angle default
        /// to 0 and position to the zero vector.
        /// </summary>
        public void AddDoorByXML(XMLParser parse)
        {
            Vector2 position = new Vector2();
            float width = 0;
            float height = 0;
            float angle = 0;
            while (!parse.IsEndElement("door"))
            {
                if (!parse.IsElement() || parse.IsElement("door"))
                    parse.ParserRead();
                else if (parse.IsElement("position"))
                    position = parse.ReadVector2();
                else if (parse.IsElement("width"))
                    width = parse.ReadFloat();
                else if (parse.IsElement("height"))
                    height = parse.ReadFloat();
                else if (parse.IsElement("angle"))
                    angle = parse.ReadFloat();
                else
                    parse.ParserError("Door");
            }
            mDoors.AddDoor(position, width, height, angle);
        }

        //Story
        public void AddStoryByXML(XMLParser parse)
        {
            // Reads one story element; the room, the integer position and the text go to the room
            // set.
            int inRoom = 0;
            int xPos = 0;
            int yPos = 0;
            string text = "";
            while (!parse.IsEndElement("story"))
            {
                if (!parse.IsElement() || parse.IsElement("story"))
                    parse.ParserRead();
                else if (parse.IsElement("inRoom"))
                    inRoom = parse.ReadInt();
                else if (parse.IsElement("xPos"))
                    xPos = parse.ReadInt();
                else if (parse.IsElement("yPos"))
                    yPos = parse.ReadInt();
                else if (parse.IsElement("text"))
                    text = parse.ReadString();
                else
                    parse.ParserError("Story");
            }
            mRooms.AddStory(inRoom, xPos, yPos, text);
        }

        //Rooms
        public void AddRoom(Vector2 gridOrigin, int roomNum)
        {
            mRooms.AddRoom(gridOrigin, roomNum);
        }
        //Rooms
        public void AddRoomByXML(XMLParser parse)
        {
            // Reads the grid origin and the number from the isRoomNum tag, then adds that room.
            Vector2 room = new Vector2();
            int num = 0;
            while (!parse.IsEndElement("room"))
            {
                if (!parse.IsElement() || parse.IsElement("room"))
                    parse.ParserRead();
                else if (parse.IsElement("gridOrigin"))
                    room = parse.ReadVector2();
                else if (parse.IsElement("isRoomNum"))
                    num = parse.ReadInt();
                else
                    parse.ParserError("Room");
            }
            mRooms.AddRoom(room, num);
        }

        //Block
        public void AddBlock(int roomNum, int x, int y, string type)
        {
            mRooms.AddBlock(roomNum, x, y, type);
        }
        //Lasers
        public LaserSet GetLasers(int roomNum)
        {
            return mRooms.GetLasers(roomNum);
        }
        //Block
        public void AddBlockByXML(XMLParser parse)
        {
            int inRoom = 0;
            int x = 0;
            int y = 0;
            // A missing type tag leaves the block type as an empty string.
            string blockType = "";
            while (!parse.IsEndElement("block"))
            {
                if (!parse.IsElement() || parse.IsElement("block"))
                    parse.ParserRead();
                else if (parse.IsElement("inRoom"))
                    inRoom = parse.ReadInt();
                else if (parse.IsElement("xPos"))
                    x = parse.ReadInt();
                else if (parse.IsElement("yPos"))
                    y = parse.ReadInt();
                else if (parse.IsElement("type"))
                    blockType = parse.ReadString();
                else
                    parse.ParserError("Block");
            }
            mRooms.AddBlock(inRoom, x, y, blockType);
        }

        //Alien
        public void AddAlien(int roomNum, Vector2 pntOne, Vector2 pntTwo, Vector2 pntThree)
        {
            mRooms.AddAlien(roomNum, pntOne, pntTwo, pntThree);
        }
        //Alien
        public void AddAlien(int roomNum, int x, int y, string type)
        {
            mRooms.AddAlien(roomNum, x, y, type);
        }
        //Alien
        public void AddAlienByXML(XMLParser parse)
        {
            // Reads one point-based alien; any patrol point that is missing stays at the zero
            // vector.
            int inRoom = 0;
            Vector2 patrol1 = new Vector2();
            Vector2 patrol2 = new Vector2();
            Vector2 patrol3 = new Vector2();
            while (!parse.IsEndElement("alien"))
            {
                if (!parse.IsElement() || parse.IsElement("alien"))
                    parse.ParserRead();
                else if (parse.IsElement("inRoom"))
                    inRoom = parse.ReadInt();
                else if (parse.IsElement("patrol1"))
                    patrol1 = parse.ReadVector2();
                else if (parse.IsElement("patrol2"))
                    patrol2 = parse.ReadVector2();
                else if (parse.IsElement("patrol3"))
                    patrol3 = parse.ReadVector2();
                else
                    parse.ParserError("Block");
            }
            mRooms.AddAlien(inRoom, patrol1, patrol2, patrol3);
        }

        //Wall
        public void AddWall(Vector2 position, float w, float h, float angle, string type)
        {
            mWalls.AddWall(position, w, h, angle, type);
        }
        //Wall
        public void AddWallByXML(XMLParser parse)
        {
            // Walls belong to the level as a whole, not to a room, so this element has no room
            // number.
            Vector2 position = new Vector2();
            float width = 0;
            float height = 0;
            float angle = 0;
            string wallType = "";
            while (!parse.IsEndElement("wall"))
            {
                if (!parse.IsElement() || parse.IsElement("wall"))
                    parse.ParserRead();
                else if (parse.IsElement("position"))
                    position = parse.ReadVector2();
                else if (parse.IsElement("width"))
                    width = parse.ReadFloat();
                else if (parse.IsElement("height"))
                    height = parse.ReadFloat();
                else if (parse.IsElement("angle"))
                    angle = parse.ReadFloat();
                else if (parse.IsElement("type"))
                    wallType = parse.ReadString();
                else
                    parse.ParserError("Block");
            }
            mWalls.AddWall(position, width, height, angle, wallType);
        }

        // background set to array

        public void AddBackground(Vector2 backgroundLoc, float width, float height, string texture, int arrayPos)
        {
            // Fills the background slot directly at arrayPos.
            mBackgroundArray[arrayPos] = new XNACS1Rectangle(backgroundLoc, width, height, texture);
        }
        public void AddBackgroundByXML(XMLParser parse)
        {
            Vector2 bgLoc = new Vector2();
            float width = 0;
            float height = 0;
            string texture = "";
            int room = 0;
            while (!parse.IsEndElement("background"))
            {
                if (!parse.IsElement() || parse.IsElement("background"))
                    parse.ParserRead();
                else if (parse.IsElement("bgLoc"))
                    bgLoc = parse.ReadVector2();
                else if (parse.IsElement("width"))
                    width = parse.ReadFloat();
                else if (parse.IsElement("height"))
                    height = parse.ReadFloat();
                else if (parse.IsElement("texture"))
                    texture = parse.ReadString();
                else if (parse.IsElement("inRoom"))
                    room = parse.ReadInt();
                else
                    parse.ParserError("Block");
            }
            
            // The background is stored in the slot for its room, with room 0 as the default; a
            // later background for the same room replaces the earlier one.
            mBackgroundArray[room] = new XNACS1Rectangle(bgLoc, width, height, texture);
        }

        //Room
        public BlockSet GetBlocks(int roomNum)
        {
            return mRooms.GetBlocks(roomNum);
        }
        //Room
        public AlienSet GetAliens(int roomNum)
        {
            return mRooms.GetAliens(roomNum);
        }

        //Wall
        public WallSet GetWalls()
        {
            return mWalls;
        }

        //Room
        public void ResetRoom(int roomNum)
        {
            mRooms.ResetRoom(roomNum);
        }

        public void ResetLevel(Hero hero)
        {
            // Rooms are reset first; then the rooms the hero is in (both during a transition) are
            // hidden, and room 0 is shown again.
            mRooms.ResetAllRooms();
            int currentRoom = hero.GetCurrentRoom();
            int nextRoom = hero.GetNextRoom();
            if(nextRoom != currentRoom)
            {
                mRooms.RemoveRoomFromADS(nextRoom);
            }
            mRooms.RemoveRoomFromADS(currentRoom);
            // Clears the left-behind room so update does not clean it up after the reset.
            mPreviousRoom = -1;
            mRooms.AddRoomToADS(0);
            hero.Reset(mHeroStart);
        }

        //Room
        private void InitializeRooms()
        {
            // Rooms 0–8 are laid out in rows of three. Within a row X drops by 100 per room, and
            // each row is 56.25 higher in Y. For example, room 0 is at (4.765625, 4), room 1 at
            // (-95.234375, 4), and room 3 at (4.765625, 60.25).
            Vector2 gridOrigin = new Vector2(4.0f + mWidthOffset, 4.0f);
            Vector2 localGridPosition = new Vector2(4.0f + mWidthOffset, 4.0f);
            int roomNum = 0;

            for (int i = 0; i < 3; i++)
            {
                // Vector2 is a struct, so this copies the row start and stepping X does not move
                // gridOrigin.
                localGridPosition = gridOrigin;
                for (int j = 0; j < 3; j++)
                {
                    mRooms.AddRoom(localGridPosition, roomNum);
                    // Every room begins hidden; only StartLevel and update add rooms to the draw
                    // set.
                    mRooms.RemoveRoomFromADS(roomNum);
                    localGridPosition.X -= 100.0f;
                    roomNum++;
                }
                gridOrigin.Y += 56.25f;
            }
        }

        public bool GoalReached(Hero hero)
        {
            // True while the hero overlaps the goal, tested by Collided.
            if (hero.Collided(mGoal))
                return true;
            else
                return false;
        }

        public void StartLevel(Hero hero)
        {
            // Room keys are set up before room 0 is shown; doors are copied before they are drawn,
            // and the hero is placed last.
            mRooms.InitializeRoomKeys();
            mRooms.AddRoomToADS(0);
            mWalls.AddAllToADS();
            mDoors.CopySet();
            mDoors.AddAllToADS();
            mLevelStarted = true;
            hero.Reset(mHeroStart);
        }

        public bool LevelStarted()
        {
            return mLevelStarted;
        }

        public void RemoveLevelFromADS()
        {
            mGoal.RemoveFromAutoDrawSet();
            mRooms.RemoveAllFromADS();
            // Hides the goal, rooms, walls and doors; rooms stay built, so StartLevel can show
            // them again.
            mWalls.RemoveAllToADS();
            mDoors.RemoveAllFromADS();
        }

        public void EndLevel(Hero hero)
        {
            // ResetLevel shows room 0 again; EndLevel leaves that in place, and hiding the level
            // is left to RemoveLevelFromADS.
            ResetLevel(hero);
            mLevelStarted = false;
        }
    }
}
