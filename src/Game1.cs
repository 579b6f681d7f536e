/*
 * Runs a small room-based game on the XNACS1 framework as a state machine held in one integer.
 * InitializeWorld builds everything once: the title, transition and pause screens, a key counter,
 * a heart set, and four levels (a tutorial plus three). Each level is made from hard-coded walls,
 * doors, keys and aliens and is then handed to an XMLParser along with its level file, if that
 * file exists. UpdateWorld runs every frame: it handles exit and pause, then dispatches on
 * mCurrentLevel. The title screen leads to the tutorial or to level 1; levels 1 to 3 chain through
 * their transition screens back to the title, and the tutorial returns through its own screen. The
 * hero, camera, hearts and key counter are shared by all levels.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNACS1Lib;
using System.IO;
using System.Xml.Serialization;


namespace CombinedPrototypes
{
    // mCurrentLevel holds one of these; it starts at 0, the title screen.
    public enum GameState { start, lv1, lv2, lv3, lv1Trans, lv2Trans, lv3Trans, tutorial, end }

    // The modes in the title screen's cursor order, as SplashScreen.getGameMode returns them.
    public enum mode { practice, regular, hardcore }

    /// <summary>
    /// XNACS1Base calls InitializeWorld once and UpdateWorld on every frame, so all game state
    /// lives in these fields and carries over from one level to the next.
    /// </summary>
    public class Game1 : XNACS1Base
    {
        /// <summary>
        /// Every wall at rotation 90 gets 8 + mWidthOffset = 9.53125 as its third argument, while
        /// rows at rotation 0 get 8. BLOCKWIDTH places level 2's inner doors: the middle door sits
        /// at x = 6 × 6.03125 + 1.8 = 37.9875, y = H/2 + 3.015625, and the door between its top and
        /// bottom rooms sits at x = -50, y = H + 4 + 5.5 × 6.03125 = H + 37.171875, where H is
        /// WorldMax.Y.
        /// </summary>
        private float mWidthOffset = 1.53125f; //width of hallways compared to visible space
        //minimum width of blocks. ballpark: some punishment for mistakes, but const progression of level
        private static float BLOCKWIDTH = 6.03125f;
        /// <summary>
        /// Holds a GameState value as a plain int, and every comparison and assignment casts
        /// through GameState. Reordering that enum therefore changes which number means which
        /// screen.
        /// </summary>
        private int mCurrentLevel;
        /// <summary>
        /// Moved to the centre of the hero's current room before it is shown, and raised to the top
        /// of the draw set on every frame of play.
        /// </summary>
        private PauseScreen mPause;
        /// <summary>
        /// One hero object is passed to every level's StartLevel, so its heart count and key count
        /// come with it from state to state.
        /// </summary>
        private Hero mHero;
        /// <summary>
        /// Reset whenever a level or screen begins; during play it is updated with the blocks of
        /// the hero's current room.
        /// </summary>
        private Camera mWorldCamera;
        private SplashScreen mTitleScreen;
        /// <summary>
        /// Shown after levels 1, 2 and 3 respectively. Each is started, updated until Ready, then
        /// reset and taken out of the draw set.
        /// </summary>
        private Transitions mLevel1Trans;
        private Transitions mLevel2Trans;
        private Transitions mLevel3Trans;
        /// <summary>
        /// Shown in state end, which only the tutorial reaches.
        /// </summary>
        private Transitions mLevel99Trans;
        private ScrollingTransition mEndTrans;
        /// <summary>
        /// Updated once per frame in every playable state, after the hero has moved.
        /// </summary>
        private CornerSet mCorners;
        /// <summary>
        /// Updated with the hero on every frame of play.
        /// </summary>
        private HeartSet mHearts;
        /// <summary>
        /// Levels 1 to 3. Each is built once in InitializeWorld and never reconstructed, so a later
        /// playthrough uses the same objects.
        /// </summary>
        private Level mLevel1;
        private Level mLevel2;
        private Level mLevel3;
        /// <summary>
        /// The tutorial level, entered from practice mode and followed by state end.
        /// </summary>
        private Level mLevel99;
        /// <summary>
        /// Key counter pair: a text label reading "x " plus the hero's key count, next to a picture
        /// of a key.
        /// </summary>
        private XNACS1Rectangle mKeyLabel;
        private XNACS1Rectangle mKeyGraphic;
        /// <summary>
        /// Holds the path of the level currently being built and is overwritten for each level in
        /// turn. Each XML check must therefore come after its own assignment and before the next
        /// level's assignment.
        /// </summary>
        private String FILENAME;
        private static String LEV1AUDIO = "Level1_OxySilence.wav";
        private static String LEV2AUDIO = "Level2_OxyDowntown.wav";

        /// <summary>
        /// Builds every screen and level up front, in this order: tutorial, level 1, level 2, level
        /// 3, then the pause screen and corners. Nothing here runs again, so any change to a layout
        /// belongs in this method or in that level's XML file.
        /// </summary>
        protected override void InitializeWorld()
        {
            //Start Screen
            World.SetWorldCoordinate(new Vector2(0, 0), 100f);
            // With WorldMin at (0,0) and a width of 100, this gives (50, H/2), where H is
            // WorldMax.Y. It is half the world size, which equals the midpoint only because
            // WorldMin is zero.
            Vector2 center = (World.WorldMax - World.WorldMin) / 2;
            

            // Begins on the title screen; the mode chosen there moves the state on.
            mCurrentLevel = 0;
            // Same position that levels 1, 3 and the tutorial pass as their hero centre.
            mHero = new Hero(new Vector2(8f, 13f));
            mWorldCamera = new Camera();
            // The title and transition screens are centred on the world and sized to its full
            // width and height.
            mTitleScreen = new SplashScreen(center, World.WorldMax.X, World.WorldMax.Y);
            mLevel1Trans = new Transitions(center, World.WorldMax.X, World.WorldMax.Y);
            mLevel1Trans.Texture = "level1Transition";

            mLevel2Trans = new Transitions(center, World.WorldMax.X, World.WorldMax.Y);
            mLevel2Trans.Texture = "level2Transition";

            mLevel3Trans = new Transitions(center, World.WorldMax.X, World.WorldMax.Y);
            mLevel3Trans.Texture = "level3Transition";

            mLevel99Trans = new Transitions(center, World.WorldMax.X, World.WorldMax.Y);
            mLevel99Trans.Texture = "TutorialTransition";

            mEndTrans = new ScrollingTransition(center, World.WorldMax.X, World.WorldMax.Y);
            mEndTrans.Color = Color.Black;
            
            //Tutorial Level
            Vector2 extraRoom = new Vector2(World.WorldMin.X - World.WorldMax.X * 2, World.WorldMax.Y*2.5f);
            // Here extraRoom is (-200, 2.5H): two world widths left of the origin, halfway up the
            // third row of screens. Level 1 rebuilds the same value.
            mLevel99 = new Level(new Vector2(8f, 13f), extraRoom); //hero center, extra room pos

            // Read only by the XML check at the end of the tutorial's layout.
            FILENAME = "../../../level99.xml";

            //Background
            mLevel99.AddBackground(center, 100f, World.WorldMax.Y, "background", 1);
            // Together with the call above, nine tiles 100 wide form a 3 by 3 grid. The x centres
            // are 50, -50 and -150, the y centres are H/2, 3H/2 and 5H/2, and the tiles are
            // numbered 1 to 9 row by row, starting at the bottom right.
            mLevel99.AddBackground(new Vector2(center.X - 100f, center.Y), 100f, World.WorldMax.Y, "background", 2);
            mLevel99.AddBackground(new Vector2(center.X - 200f, center.Y), 100f, World.WorldMax.Y, "background", 3);
            mLevel99.AddBackground(new Vector2(center.X, center.Y + World.WorldMax.Y), 100f, World.WorldMax.Y, "background", 4);
            mLevel99.AddBackground(new Vector2(center.X - 100f, center.Y + World.WorldMax.Y), 100f, World.WorldMax.Y, "background", 5);
            mLevel99.AddBackground(new Vector2(center.X - 200f, center.Y + World.WorldMax.Y), 100f, World.WorldMax.Y, "background", 6);
            mLevel99.AddBackground(new Vector2(center.X, center.Y + World.WorldMax.Y * 2), 100f, World.WorldMax.Y, "background", 7);
            mLevel99.AddBackground(new Vector2(center.X - 100f, center.Y + World.WorldMax.Y * 2), 100f, World.WorldMax.Y, "background", 8);
            mLevel99.AddBackground(new Vector2(center.X - 200f, center.Y + World.WorldMax.Y * 2), 100f, World.WorldMax.Y, "background", 9);

            //exit door
            //right exit of right room
            mLevel99.AddDoor(new Vector2(World.WorldMin.X, World.WorldMax.Y / 2f), 8f + mWidthOffset, 8.5f, 0f);

            //aliens
            mLevel99.AddAlien(4, 7, 6, "homing");
            // Each alien gets three numbers and a behaviour name. The names used in this file are
            // horizontal, vertical, homing and sleeping.
            mLevel99.AddAlien(7, 1, 4, "vertical");

            //BLOCKS

            //bottom row of both rooms
            mLevel99.AddWall(World.WorldMin, World.WorldDimension.X * 2, 8, 0, "normal");

            // The tutorial's wall list matches level 1's, except that its last "bottom row of
            // level 3" uses 1.1 × WorldMax.X where level 1 uses 0.9.
            mLevel99.AddWall(new Vector2(World.WorldMin.X + 50, World.WorldMax.Y*2), World.WorldDimension.X * 1.9f, 8, 0, "normal");

            //bottom row of tutorial room
            mLevel99.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X * 1.5f, World.WorldMax.Y * 2), World.WorldDimension.X * 1.9f, 8, 0, "normal");

            //right x of right room
            mLevel99.AddWall(World.WorldMax, World.WorldDimension.Y * 2, 8f + mWidthOffset, 90, "normal");

            //left x of right room
            mLevel99.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y), World.WorldDimension.Y * 2.85f, 8f + mWidthOffset, 90, "normal");

            //left x of tutorial room
            mLevel99.AddWall(new Vector2(World.WorldMin.X-World.WorldMax.X, World.WorldMax.Y *3), World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //left x of right level
            mLevel99.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X*2, World.WorldMax.Y * 3), World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //left x of level3 top
            mLevel99.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X * 2, World.WorldMax.Y * 2), World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //left x of level3 top
            mLevel99.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y * 3), World.WorldDimension.X * 4, 8, 0, "normal");

            //top row of level 3
            mLevel99.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y * 2), World.WorldMax.Y * 2.85f, 8f + mWidthOffset, 90, "normal");

            //left x of level3 bottom
            mLevel99.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y), World.WorldMax.X * 0.9f, 8, 0, "normal");

            //bottom row of tutorial room
            mLevel99.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y), World.WorldMax.X * 0.9f, 8, 0, "normal");

            //bottom row of level 3
            mLevel99.AddWall(World.WorldMax, World.WorldMax.X * 1.1f, 8, 0, "normal");

            //left wall of level 3
            mLevel99.AddWall(World.WorldMin, World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //xml loader
            if (File.Exists(FILENAME))
            {
                // Runs after all the hard-coded content is in place, so the parser is handed a
                // level that already holds it. The relative path is resolved from the working
                // directory, three folders up.
                XMLParser newSettings = new XMLParser(FILENAME, mLevel99);

            }
            else
            {
                // When the file is missing, only a status message appears and the level keeps just
                // its hard-coded layout.
                EchoToTopStatus("Couldn't find file: " + FILENAME);
            }

            // Placed at (32, H - 2), just below the top edge and right of the key picture at x =
            // 28. Both positions are set again on every frame of play.
            mKeyLabel = new XNACS1Rectangle(new Vector2(World.WorldMin.X + 32, World.WorldMax.Y - 2), 3, 3);
            mKeyLabel.Texture = "generic";

            mKeyGraphic = new XNACS1Rectangle(new Vector2(World.WorldMin.X + 28, World.WorldMax.Y - 2), 4, 2);
            mKeyGraphic.Texture = "key";

            // Twenty hearts, the largest count SetHearts receives in this file (hardcore mode).
            mHearts = new HeartSet();

            for (int schadenfreude = 0; schadenfreude < 20; schadenfreude++)
            {
                mHearts.AddHeart();
            }

            //Create Level 1 Object
            extraRoom = new Vector2(World.WorldMin.X - World.WorldMax.X * 2, World.WorldMax.Y * 2.5f);
            // Same hero centre and extra-room position as the tutorial.
            mLevel1 = new Level(new Vector2(8f, 13f), extraRoom); //hero center, extra room pos

            // Set here, ahead of the layout code, and read by the XML check after level 1's last
            // wall.
            FILENAME = "../../../level1.xml";

            //Background
            mLevel1.AddBackground(center , 100f, World.WorldMax.Y, "background", 1);
            // Same 3 by 3 grid of background tiles as the tutorial.
            mLevel1.AddBackground(new Vector2(center.X-100f, center.Y), 100f, World.WorldMax.Y, "background", 2);
            mLevel1.AddBackground(new Vector2(center.X - 200f, center.Y), 100f, World.WorldMax.Y, "background", 3);
            mLevel1.AddBackground(new Vector2(center.X, center.Y + World.WorldMax.Y), 100f, World.WorldMax.Y, "background", 4);
            mLevel1.AddBackground(new Vector2(center.X - 100f, center.Y + World.WorldMax.Y), 100f, World.WorldMax.Y, "background", 5);
            mLevel1.AddBackground(new Vector2(center.X - 200f, center.Y + World.WorldMax.Y), 100f, World.WorldMax.Y, "background", 6);
            mLevel1.AddBackground(new Vector2(center.X, center.Y + World.WorldMax.Y*2), 100f, World.WorldMax.Y, "background", 7);
            mLevel1.AddBackground(new Vector2(center.X - 100f, center.Y + World.WorldMax.Y * 2), 100f, World.WorldMax.Y, "background", 8);
            mLevel1.AddBackground(new Vector2(center.X - 200f, center.Y + World.WorldMax.Y * 2), 100f, World.WorldMax.Y, "background", 9);

            //Doors
            //left exit of left room
            mLevel1.AddDoor(new Vector2(World.WorldMin.X - World.WorldMax.X / 2f, World.WorldMax.Y), 8f, 10f, 90f);

            //right exit of right room
            mLevel1.AddDoor(new Vector2(World.WorldMin.X, World.WorldMax.Y / 2f), 8f + mWidthOffset, 8.5f, 0f);

            //left exit of level 3
            mLevel1.AddDoor(new Vector2(World.WorldMin.X - World.WorldMax.X / 2f, World.WorldMax.Y*2), 8f, 10f, 90f);

            //exit of level1 to level2
            mLevel1.AddDoor(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y*2.5f), 8f + mWidthOffset, 8.5f, 0f);

            //Keys
            mLevel1.AddKey(0, 0, 1);

            // With the call above there are thirteen AddKey calls, all with 0 as their first two
            // arguments. The last argument runs 1, 2, 3, then 4 nine times, then 5; each repeat is
            // its own call.
            mLevel1.AddKey(0, 0, 2);
            mLevel1.AddKey(0, 0, 3);
            mLevel1.AddKey(0, 0, 4);
            mLevel1.AddKey(0, 0, 4);
            mLevel1.AddKey(0, 0, 4);
            mLevel1.AddKey(0, 0, 4);
            mLevel1.AddKey(0, 0, 4);
            mLevel1.AddKey(0, 0, 4);
            mLevel1.AddKey(0, 0, 4);
            mLevel1.AddKey(0, 0, 4);
            mLevel1.AddKey(0, 0, 4);
            mLevel1.AddKey(0, 0, 5);

            //Aliens
            //Window 1
            mLevel1.AddAlien(0, 13, 7, "horizontal");

            //Window 1, 2
            mLevel1.AddAlien(0, 4, 7, "horizontal");
            // Level 1 mixes all four behaviour names; homing appears in the entries whose first
            // number is 1, 4 and 8.
            mLevel1.AddAlien(0, 7, 6, "horizontal");
            mLevel1.AddAlien(0, 6, 0, "horizontal");
            mLevel1.AddAlien(1, 7, 4, "homing");
            
            //Window 3, 1
            mLevel1.AddAlien(3, 0, 3, "horizontal");
            mLevel1.AddAlien(3, 0, 4, "horizontal");
            mLevel1.AddAlien(4, 1, 3, "vertical");

            //Window 4, 1
            mLevel1.AddAlien(4, 1, 1, "horizontal");
            mLevel1.AddAlien(4, 13, 6, "homing");

            //Window 7, 1
            mLevel1.AddAlien(7, 10, 6, "sleeping");
            mLevel1.AddAlien(7, 1, 3, "vertical");
            mLevel1.AddAlien(7, 2, 4, "vertical");
            mLevel1.AddAlien(7, 3, 5, "vertical");
            mLevel1.AddAlien(7, 4, 6, "vertical");
            mLevel1.AddAlien(7, 5, 7, "vertical");

            //Window 7, 2
            mLevel1.AddAlien(7, 2, 1, "horizontal");
            mLevel1.AddAlien(8, 6, 4, "homing");

            //BLOCKS

            //bottom row of both rooms
            mLevel1.AddWall(World.WorldMin, World.WorldDimension.X * 2, 8, 0, "normal");

            // Level 1's walls follow the tutorial's list line for line, apart from the width of
            // its last "bottom row of level 3".
            mLevel1.AddWall(new Vector2(World.WorldMin.X + 50, World.WorldMax.Y * 2), World.WorldDimension.X * 1.9f, 8, 0, "normal");

            //bottom row of left level
            mLevel1.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X * 1.5f, World.WorldMax.Y * 2), World.WorldDimension.X * 1.9f, 8, 0, "normal");

            //right x of right room
            mLevel1.AddWall(World.WorldMax, World.WorldDimension.Y * 2, 8f + mWidthOffset, 90, "normal");

            //left x of right room
            mLevel1.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y), World.WorldDimension.Y * 2.85f, 8f + mWidthOffset, 90, "normal");

            //left x of left room
            mLevel1.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y * 3), World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //left x of right level
            mLevel1.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X * 2, World.WorldMax.Y * 3), World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //left x of level3 top
            mLevel1.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X * 2, World.WorldMax.Y * 2), World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //left x of level3 top
            mLevel1.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y * 3), World.WorldDimension.X * 4, 8, 0, "normal");

            //top row of level 3
            mLevel1.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y * 2), World.WorldMax.Y * 2.85f, 8f + mWidthOffset, 90, "normal");

            //left x of level3 bottom
            mLevel1.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y), World.WorldMax.X * 0.9f, 8, 0, "normal");

            //bottom row of left level
            mLevel1.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y), World.WorldMax.X * 0.9f, 8, 0, "normal");

            //bottom row of level 3
            mLevel1.AddWall(World.WorldMax, World.WorldMax.X *0.9f, 8, 0, "normal");

            //left wall of level 3
            mLevel1.AddWall(World.WorldMin, World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //xml loader
            if (File.Exists(FILENAME))
            {
                // Applied after all of level 1's hard-coded keys, aliens and walls.
                XMLParser newSettings = new XMLParser(FILENAME, mLevel1);

            }
            else
            {
                // Level 1 still plays from its hard-coded layout when this message appears.
                EchoToTopStatus("Couldn't find file: " + FILENAME);
            }

            //begin level 2

            FILENAME = "../../../level2.xml";

            // The hero starts at (94, H/2), near the right edge, unlike the other levels. The
            // extra room is at (50, 3H).
            mLevel2 = new Level(new Vector2(94, center.Y), new Vector2(center.X, World.WorldMax.Y*3));           

            //BLOCKS

            //bottom row of level 2
            mLevel2.AddWall(World.WorldMin, World.WorldDimension.X * 4, 8, 0, "normal");

            // Level 2's walls describe a different layout from levels 1 and 3, and its doors are
            // added after its walls rather than before.
            mLevel2.AddWall(new Vector2(World.WorldMin.X + 50, World.WorldMax.Y * 2), World.WorldDimension.X * 1.9f, 8, 0, "normal");

            mLevel2.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X * 1.5f, World.WorldMax.Y * 2), World.WorldDimension.X * 1.9f, 8, 0, "normal");

            //right x of right room
            mLevel2.AddWall(new Vector2(World.WorldMax.X, World.WorldMax.Y * 2), World.WorldDimension.Y * 2.85f, 8f + mWidthOffset, 90, "normal");

            //left x of right room
            mLevel2.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y * 2), World.WorldDimension.Y * 2.85f, 8f + mWidthOffset, 90, "normal");

            //left x of left room
            mLevel2.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMin.Y), World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //left x of right level
            mLevel2.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y * 3), World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //left x of level 2 top
            mLevel2.AddWall(new Vector2(World.WorldMax.X, World.WorldMin.Y), World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //left x of level 2 top
            mLevel2.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y * 3), World.WorldDimension.X * 2.9f, 8, 0, "normal");

            //top row of level 2
            mLevel2.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y * 1.5f), World.WorldMax.Y * 1.85f, 8f + mWidthOffset, 90, "normal");

            //rungs between level 2, middle right
            mLevel2.AddWall(new Vector2((World.WorldMin.X + World.WorldMax.X) / 2, World.WorldMax.Y), World.WorldMax.X * 1.9f, 8, 0, "normal");

            // Together with the call above, this forms a pair of rungs 1.9 × WorldMax.X long at
            // height H: one centred at x = 50, the other at x = -150.
            mLevel2.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X * 1.5f, World.WorldMax.Y), World.WorldMax.X * 1.9f, 8, 0, "normal");

            // Short row at (100, 3H), 0.9 × WorldMax.X long, on the top edge of the right side.
            mLevel2.AddWall(new Vector2(World.WorldMax.X, World.WorldMax.Y * 3), World.WorldMax.X * 0.9f, 8f, 0f, "normal");

            //left wall of level 2
            mLevel2.AddWall(World.WorldMin, World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            //extra walls
            mLevel2.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X * 2, center.Y), World.WorldMax.Y, 8f + mWidthOffset, 90, "normal");

            // The only wall with type "entrance". It sits at x = 100, the right edge, at mid
            // height, a few units right of the hero's start at x = 94.
            mLevel2.AddWall(new Vector2(World.WorldMax.X, center.Y), 7f, 8.5f, 0f, "entrance");

            //Doors
            //left exit from right room
            mLevel2.AddDoor(new Vector2(World.WorldMin.X, World.WorldMax.Y / 2f), 8f + mWidthOffset, 8.5f, 0f);

            //top exit of left
            mLevel2.AddDoor(new Vector2(World.WorldMin.X - World.WorldMax.X / 2f, World.WorldMax.Y), 8f, 10f, 90f);

            //top exit of left
            mLevel2.AddDoor(new Vector2(World.WorldMin.X - World.WorldMax.X / 2f, World.WorldMax.Y * 2), 8f, 10f, 90f);

            //bottom exit of left
            mLevel2.AddDoor(new Vector2(World.WorldMin.X, World.WorldMax.Y * 2.5f), 8f + mWidthOffset, 8.5f, 0f);

            //middle door in div
            mLevel2.AddDoor(new Vector2(World.WorldMin.X + BLOCKWIDTH*6 + 1.8f, World.WorldMax.Y/2 + BLOCKWIDTH/2), BLOCKWIDTH, BLOCKWIDTH, 0f);

            //ALIENS

            //Window1, top row
            mLevel2.AddAlien(0, 1, 4, "vertical");
            // Together with the call below, three sleeping aliens share 2 as their last number,
            // with middle numbers 6, 5 and 4.
            mLevel2.AddAlien(0, 6, 2, "sleeping");
            mLevel2.AddAlien(0, 5, 2, "sleeping");
            mLevel2.AddAlien(0, 4, 2, "sleeping");

            //Window2, top row
            mLevel2.AddAlien(1, 7, 6, "horizontal");
            mLevel2.AddAlien(1, 9, 0, "horizontal");
            mLevel2.AddAlien(1, 2, 1, "horizontal");
            mLevel2.AddAlien(1, 8, 4, "vertical");
            mLevel2.AddAlien(1, 7, 3, "vertical");
            mLevel2.AddAlien(1, 6, 4, "vertical");

            //Window 2, left
            mLevel2.AddAlien(2, 4, 0, "horizontal");
            mLevel2.AddAlien(2, 7, 2, "horizontal");
            mLevel2.AddAlien(2, 4, 6, "horizontal");

            //Window 4, top
            mLevel2.AddAlien(4, 12, 3, "vertical");
            // Two aliens share the position (4, 12), one moving vertically and one horizontally.
            mLevel2.AddAlien(4, 12, 6, "horizontal");

            //door from top room to bottom room
            mLevel2.AddDoor(new Vector2(World.WorldMin.X - World.WorldMax.X / 2f, World.WorldMax.Y + (4f + BLOCKWIDTH*5.5f)), BLOCKWIDTH, BLOCKWIDTH, 0f);

            //Window 7, top
            mLevel2.AddAlien(7, 2, 0, "horizontal");
            mLevel2.AddAlien(7, 0, 2, "horizontal");
            mLevel2.AddAlien(7, 0, 1, "vertical");
            mLevel2.AddAlien(7, 11, 6, "vertical");

            //Window 6, top
            mLevel2.AddAlien(6, 9, 4, "horizontal");
            mLevel2.AddAlien(6, 7, 3, "horizontal");
            mLevel2.AddAlien(6, 11, 6, "vertical");

            // FILENAME was set to level 2's file before mLevel2 was built, so this check reads the
            // right file even though the layout code sits in between.
            if (File.Exists(FILENAME))
            {
                XMLParser newSettings = new XMLParser(FILENAME, mLevel2);

            }
            else
            {
                EchoToTopStatus("Couldn't find file: " + FILENAME);
            }

            // Requests a track during initialisation, at level 1 instead of the 0.6 used
            // elsewhere. The start branch makes no audio call of its own, and each level's first
            // frame replaces this track with its own.
            PlayBackgroundAudio("Level2_OxyDowntown", 1f);


            // Set before level 3 is built; read only by the XML check after its aliens.
            FILENAME = "../../../level3.xml";

            //Level 3
            extraRoom = new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y * 0.5f);
            // Here extraRoom is (-100, H/2), one world width left of the origin, on the bottom
            // row.
            mLevel3 = new Level(new Vector2(8f, 13f), extraRoom); //hero center, extra room pos

            //level3 walls
            mLevel3.AddWall(World.WorldMin, World.WorldDimension.X * 2, 8, 0, "normal");

            // Row at height 2H running 2 × WorldMax.X from x = 0.
            mLevel3.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y * 2), World.WorldMax.X * 2, 8, 0, "normal");

            //bottom row of level 3
            mLevel3.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X * 1.5f, World.WorldMax.Y * 2), World.WorldDimension.X * 2, 8, 0, "normal");

            //right x of right room
            mLevel3.AddWall(World.WorldMax, World.WorldDimension.Y * 2, 8f + mWidthOffset, 90, "normal");

            //left x of level3 top
            mLevel3.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y), World.WorldMax.Y * 0.8f, 8f + mWidthOffset, 90, "normal");

            //left x of level3 bottom
            mLevel3.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y), World.WorldMax.X * 0.9f, 8, 0, "normal");

            // Column starting at height 0.4H, 1.85 × WorldMax.Y long, with the rotated-wall
            // thickness of 9.53125.
            mLevel3.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y * 0.4f), World.WorldMax.Y * 1.85f, 8f + mWidthOffset, 90, "normal");

            //bottom row of level 3
            mLevel3.AddWall(World.WorldMax, World.WorldMax.X * 0.9f, 8, 0, "normal");

            //left x of level 3
            mLevel3.AddWall(World.WorldMin, World.WorldMax.Y * 1.5f, 8f + mWidthOffset, 90, "normal");

            //left x of level3 top
            mLevel3.AddWall(new Vector2(World.WorldMin.X, World.WorldMax.Y * 2), World.WorldMax.Y * 0.8f, 8f + mWidthOffset, 90, "normal");

            //left x of left room
            mLevel3.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y * 2), World.WorldDimension.Y * 2.85f, 8f + mWidthOffset, 90, "normal");

            //left x of left level
            mLevel3.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMin.Y), World.WorldMax.Y * 0.85f, 8f + mWidthOffset, 90, "normal");

            // Row at (-100, H), 0.9 × WorldMax.X long.
            mLevel3.AddWall(new Vector2(World.WorldMin.X - World.WorldMax.X, World.WorldMax.Y), World.WorldMax.X * 0.9f, 8, 0, "normal");

            //Doors
            mLevel3.AddDoor(new Vector2(World.WorldMax.X * 0.5f, World.WorldMax.Y), 8f, 10f, 90f);

            //level 3 to 4
            mLevel3.AddDoor(new Vector2(World.WorldMin.X, World.WorldMax.Y * 1.5f), 8f + mWidthOffset, 11.5f, 0f);

            //right to left exit
            mLevel3.AddDoor(new Vector2(World.WorldMin.X - World.WorldMax.X / 2f, World.WorldMax.Y), 8f, 10f, 90f);

            //ALIENS

            //Top floor
            mLevel3.AddAlien(0, 7, 3, "vertical");
            // Aliens may share numbers: (0, 7, 3) appears once as vertical just above and once as
            // horizontal below.
            mLevel3.AddAlien(0, 7, 4, "vertical");
            mLevel3.AddAlien(0, 7, 2, "vertical");
            mLevel3.AddAlien(0, 7, 3, "horizontal");
            mLevel3.AddAlien(0, 6, 3, "horizontal");
            mLevel3.AddAlien(0, 8, 3, "horizontal");
            mLevel3.AddAlien(0, 11, 3, "horizontal");
            mLevel3.AddAlien(0, 12, 3, "horizontal");
            mLevel3.AddAlien(0, 2, 0, "horizontal");
            mLevel3.AddAlien(0, 12, 0, "horizontal");
            mLevel3.AddAlien(0, 12, 6, "horizontal");

            mLevel3.AddAlien(1, 0, 7, "horizontal");
            mLevel3.AddAlien(1, 4, 5, "horizontal");
            mLevel3.AddAlien(1, 5, 4, "horizontal");
            mLevel3.AddAlien(1, 7, 0, "horizontal");
            mLevel3.AddAlien(1, 12, 2, "vertical");
            mLevel3.AddAlien(1, 1, 3, "vertical");
            mLevel3.AddAlien(1, 3, 6, "sleeping");
            mLevel3.AddAlien(1, 2, 3, "sleeping");

            //Middle floor
            mLevel3.AddAlien(3, 6, 4, "sleeping");
            // Together with the call above, the middle floor holds 19 sleeping aliens: four with
            // middle number 6 and last numbers 4 to 7, eight with last number 7 and middle numbers
            // 7 to 14, and seven with last number 5 and middle numbers 8 to 14.
            mLevel3.AddAlien(3, 6, 5, "sleeping");
            mLevel3.AddAlien(3, 6, 6, "sleeping");
            mLevel3.AddAlien(3, 6, 7, "sleeping");
            mLevel3.AddAlien(3, 7, 7, "sleeping");
            mLevel3.AddAlien(3, 8, 7, "sleeping");
            mLevel3.AddAlien(3, 9, 7, "sleeping");
            mLevel3.AddAlien(3, 10, 7, "sleeping");
            mLevel3.AddAlien(3, 11, 7, "sleeping");
            mLevel3.AddAlien(3, 12, 7, "sleeping");
            mLevel3.AddAlien(3, 13, 7, "sleeping");
            mLevel3.AddAlien(3, 14, 7, "sleeping");

            mLevel3.AddAlien(3, 8, 5, "sleeping");
            mLevel3.AddAlien(3, 9, 5, "sleeping");
            mLevel3.AddAlien(3, 10, 5, "sleeping");
            mLevel3.AddAlien(3, 11, 5, "sleeping");
            mLevel3.AddAlien(3, 12, 5, "sleeping");
            mLevel3.AddAlien(3, 13, 5, "sleeping");
            mLevel3.AddAlien(3, 14, 5, "sleeping");

            //left top
            mLevel3.AddAlien(4, 13, 7, "horizontal");
            mLevel3.AddAlien(4, 11, 7, "horizontal");
            mLevel3.AddAlien(4, 9, 7, "horizontal");
            mLevel3.AddAlien(4, 5, 5, "horizontal");
            mLevel3.AddAlien(4, 7, 3, "horizontal");
            mLevel3.AddAlien(4, 3, 2, "horizontal");
            mLevel3.AddAlien(4, 0, 3, "vertical");

            // Applied after level 3's walls, doors and aliens.
            if (File.Exists(FILENAME))
            {
                XMLParser newSettings = new XMLParser(FILENAME, mLevel3);

            }
            else
            {
                EchoToTopStatus("Couldn't find file: " + FILENAME);
            }

            // The pause screen and corners are created last, after all four levels.
            mPause = new PauseScreen(center, World.WorldMax.X, World.WorldMax.Y);
            mCorners = new CornerSet();

        }

        /// <summary>
        /// Runs once per frame: it checks for exit, then the pause toggle, then runs exactly one
        /// state branch. A state change made inside a branch takes effect on the next frame.
        /// </summary>
        protected override void UpdateWorld()
        {
            // Checked before anything else, so Back quits from any state, even while paused.
            if (GamePad.ButtonBackClicked())
                Exit();

            // Pausing is offered only in lv1, lv2, lv3 and the tutorial; the title and transition
            // states never toggle it.
            if (mCurrentLevel != (int)GameState.start && mCurrentLevel != (int)GameState.lv1Trans
                && mCurrentLevel != (int)GameState.lv2Trans && mCurrentLevel != (int)GameState.lv3Trans
                && mCurrentLevel != (int)GameState.end)
            {
                if (GamePad.ButtonStartClicked())
                {
                    // A Start click while paused always resumes, whatever the hero is doing.
                    if (World.Paused) //resumes game
                    {
                        World.Paused = false;
                        mPause.hidePause();
                    }
                    else //stops game
                    {
                        // While the hero is between rooms the click is ignored and must be
                        // repeated; this keeps the overlay from being placed between rooms.
                        if(!mHero.InRoomTransition())
                        {
                            // The overlay follows the room the hero is in, because the camera can
                            // show any room of the level.
                            Vector2 pauseCenter = mHero.GetCurrentCenterOfRoom();
                            mPause.changePos(pauseCenter);
                            // The level branches read this flag to decide whether the hero moves
                            // and what the level updates.
                            World.Paused = true;
                            mPause.showPause();
                        }
                    }
                }
            }

            // Every GameState value has its own case below.
            switch (mCurrentLevel)
            {
                #region start screen
                case (int)GameState.start:
                    // Runs only while IsStarted is false, so once per visit. It also resets the
                    // camera and gives the hero 3 hearts, so every new game begins with 3 unless
                    // hardcore changes that below.
                    if (!mTitleScreen.IsStarted())
                    {
                        mWorldCamera.Reset();
                        mTitleScreen.StartSplashScreen();
                        mHero.SetHearts(3);
                    }
                    mTitleScreen.update();
                    // Until Ready, the branch only updates the screen and the state stays at
                    // start.
                    if (mTitleScreen.Ready())
                    {
                        // Reset and removal from the draw set happen before the state changes, so
                        // the title screen is hidden before a level is drawn.
                        mTitleScreen.Reset();
                        mTitleScreen.RemoveFromAutoDrawSet();

                        // The returned number is compared with the mode enum, whose order
                        // practice, regular, hardcore gives 0, 1 and 2.
                        int choice = mTitleScreen.getGameMode();

                        // Any other value leaves mCurrentLevel at start, so the next frame runs
                        // this branch again from its IsStarted check.
                        switch (choice)
                        {
                            #region tutorial
                            case (int)mode.practice:
                                // Practice goes to the tutorial, which ends in state end rather
                                // than at level 1.
                                mCurrentLevel = (int)GameState.tutorial;
                                break;
                            #endregion tutorial
                            #region regular
                            case (int)mode.regular:
                                // Regular mode keeps the 3 hearts set when the title screen
                                // started.
                                mCurrentLevel = (int)GameState.lv1;
                                break;
                            #endregion regular
                            #region hardcore
                            case (int)mode.hardcore:
                                mCurrentLevel = (int)GameState.lv1;
                                // Overrides the 3 set above, so a hardcore game starts level 1
                                // with 20 hearts, matching the 20 hearts created in
                                // InitializeWorld.
                                mHero.SetHearts(20);
                                break;
                            #endregion hardcore
                        }
                    }
                    break;
                #endregion start screen
               
                #region level 1
                case (int)GameState.lv1:
                    // First frame of the level: the hero is raised above the level's objects, the
                    // camera is reset and level 1's track starts at 0.6 before StartLevel receives
                    // the hero.
                    if (!mLevel1.LevelStarted())
                    {
                        mHero.TopOfAutoDrawSet();
                        mWorldCamera.Reset();
                        PlayBackgroundAudio("Level1_OxySilence", 0.6f);
                        mLevel1.StartLevel(mHero);
                    }

                    // Because all case sections share one scope, this room variable and
                    // goalReached below are declared once here and reused by the lv2, lv3 and
                    // tutorial branches. Each branch assigns them before reading them, so moving
                    // these declarations stops those branches from compiling.
                    int room = mHero.GetCurrentRoom();
                    // The camera updates before the hero and even while paused, using only the
                    // blocks of the current room.
                    mWorldCamera.Update(mHero, mLevel1.GetBlocks(room));

                    // The hero moves only when unpaused, and only against the aliens of its
                    // current room.
                    if(!World.Paused)
                        mHero.Update(mLevel1.GetAliens(room));

                    mCorners.update();

                    // The level gets the paused flag so it can decide itself what to hold still
                    // while paused.
                    mLevel1.update(mHero, World.Paused, mWorldCamera);

                    // Checked after every update of this frame. On success the level is ended and
                    // taken out of the draw set; the rest of this branch still runs before the
                    // transition starts next frame.
                    bool goalReached = mLevel1.GoalReached(mHero);
                    if (goalReached)
                    {
                        mLevel1.EndLevel(mHero);
                        mLevel1.RemoveLevelFromADS();
                        mCurrentLevel = (int)GameState.lv1Trans;
                    }

                    // Recomputed from World.WorldMin on every frame rather than once, so the
                    // counter keeps its place relative to the current world window.
                    mKeyLabel.Center = new Vector2(World.WorldMin.X+32, World.WorldMax.Y - 2);
                    mKeyLabel.Label = "x " + mHero.GetKeyNumber();

                    mKeyGraphic.Center = new Vector2(World.WorldMin.X+28, World.WorldMax.Y - 2);
                    // Raised in order: label, then picture, then the pause screen last, so the
                    // pause overlay draws above everything.
                    mKeyLabel.TopOfAutoDrawSet();
                    mKeyGraphic.TopOfAutoDrawSet();

                    // Hearts are refreshed from the hero after it has taken this frame's hits.
                    mHearts.update(mHero);

                    mPause.TopOfAutoDrawSet();
                    break;
                #endregion level 1

                #region level 2
                case (int)GameState.lv2:
                    // Same sequence as level 1, with mLevel2 and its own track.
                    if (!mLevel2.LevelStarted())
                    {
                        mHero.TopOfAutoDrawSet();
                        mWorldCamera.Reset();
                        PlayBackgroundAudio("Level2_OxyDowntown", 0.6f);
                        mLevel2.StartLevel(mHero);
                    }

                    room = mHero.GetCurrentRoom();
                    mWorldCamera.Update(mHero, mLevel2.GetBlocks(room));

                    if (!World.Paused)
                        mHero.Update(mLevel2.GetAliens(room));

                    mCorners.update();

                    mLevel2.update(mHero, World.Paused, mWorldCamera);

                    goalReached = mLevel2.GoalReached(mHero);
                    if (goalReached)
                    {
                        mLevel2.EndLevel(mHero);
                        mLevel2.RemoveLevelFromADS();
                        // Level 2 hands over to its transition screen, which leads to level 3.
                        mCurrentLevel = (int)GameState.lv2Trans;
                    }

                    mKeyLabel.Center = new Vector2(World.WorldMin.X + 32, World.WorldMax.Y - 2);
                    mKeyLabel.Label = "x " + mHero.GetKeyNumber();

                    mKeyGraphic.Center = new Vector2(World.WorldMin.X + 28, World.WorldMax.Y - 2);

                    mKeyLabel.TopOfAutoDrawSet();
                    mKeyGraphic.TopOfAutoDrawSet();
                    mHearts.update(mHero);

                    mPause.TopOfAutoDrawSet();
                    break;
                #endregion level 2

                #region level 3
                case (int)GameState.lv3:
                    // Same sequence again, with level 3's track.
                    if (!mLevel3.LevelStarted())
                    {
                        mHero.TopOfAutoDrawSet();
                        mWorldCamera.Reset();
                        PlayBackgroundAudio("Level3_FailMelderex", 0.6f);
                        mLevel3.StartLevel(mHero);
                    }

                    room = mHero.GetCurrentRoom();
                    mWorldCamera.Update(mHero, mLevel3.GetBlocks(room));

                    if (!World.Paused)
                        mHero.Update(mLevel3.GetAliens(room));

                    mCorners.update();

                    mLevel3.update(mHero, World.Paused, mWorldCamera);

                    goalReached = mLevel3.GoalReached(mHero);
                    if (goalReached)
                    {
                        mLevel3.EndLevel(mHero);
                        mLevel3.RemoveLevelFromADS();
                        // After level 3 the transition screen leads back to the title.
                        mCurrentLevel = (int)GameState.lv3Trans;
                    }

                    mKeyLabel.Center = new Vector2(World.WorldMin.X + 32, World.WorldMax.Y - 2);
                    mKeyLabel.Label = "x " + mHero.GetKeyNumber();

                    mKeyGraphic.Center = new Vector2(World.WorldMin.X + 28, World.WorldMax.Y - 2);
                    mKeyLabel.TopOfAutoDrawSet();
                    mKeyGraphic.TopOfAutoDrawSet();
                    mHearts.update(mHero);

                    mPause.TopOfAutoDrawSet();
                    break;
                #endregion level 3

                #region transition trans
                case (int)GameState.lv1Trans:
                    // The camera is reset as the screen starts, because the last level may have
                    // left it on any room.
                    if (!mLevel1Trans.IsStarted())
                    {
                        mWorldCamera.Reset();
                        mLevel1Trans.StartSplashScreen();
                    }

                    mLevel1Trans.update();
                    if (mLevel1Trans.Ready())
                    {
                        // Reset and removal from the draw set come before the state switch, as on
                        // the title screen.
                        mLevel1Trans.Reset();
                        mLevel1Trans.RemoveFromAutoDrawSet();
                        //go to level 2
                        mCurrentLevel = (int)GameState.lv2;
                    }
                    break;
                #endregion transition trans

                #region level 2
                case (int)GameState.lv2Trans:
                    // Same pattern as the level 1 transition, with mLevel2Trans leading to lv3.
                    if (!mLevel2Trans.IsStarted())
                    {
                        mWorldCamera.Reset();
                        mLevel2Trans.StartSplashScreen();
                    }

                    mLevel2Trans.update();
                    if (mLevel2Trans.Ready())
                    {
                        mLevel2Trans.Reset();
                        mLevel2Trans.RemoveFromAutoDrawSet();
                        //go to level 3
                        mCurrentLevel = (int)GameState.lv3;
                    }
                    break;
                #endregion level 2

                #region level 3
                case (int)GameState.lv3Trans:
                    if (!mLevel3Trans.IsStarted())
                    {
                        mWorldCamera.Reset();
                        mLevel3Trans.StartSplashScreen();
                        // The end-credits track is requested here. The start branch makes no audio
                        // call, so this track keeps playing on the title screen until a level
                        // starts.
                        PlayBackgroundAudio("EndCred_NesCallMeAl", 0.6f);
                    }

                    mLevel3Trans.update();
                    // When this screen is done the game returns to the title, where the hero's
                    // hearts are set to 3 again.
                    if(mLevel3Trans.Ready())
                    {
                        mLevel3Trans.Reset();
                        mLevel3Trans.RemoveFromAutoDrawSet();
                        //back to the start screen
                        mCurrentLevel = (int)GameState.start;
                    }
                    break;
                #endregion level 3

                #region level 99
                case (int)GameState.tutorial:
                    // Same level sequence, using the tutorial and level 1's track.
                    if (!mLevel99.LevelStarted())
                    {
                        mHero.TopOfAutoDrawSet();
                        mWorldCamera.Reset();
                        PlayBackgroundAudio("Level1_OxySilence", 0.6f);
                        mLevel99.StartLevel(mHero);
                    }

                    room = mHero.GetCurrentRoom();
                    mWorldCamera.Update(mHero, mLevel99.GetBlocks(room));

                    if (!World.Paused)
                        mHero.Update(mLevel99.GetAliens(room));

                    mCorners.update();

                    mLevel99.update(mHero, World.Paused, mWorldCamera);

                    goalReached = mLevel99.GoalReached(mHero);
                    if (goalReached)
                    {
                        mLevel99.EndLevel(mHero);
                        mLevel99.RemoveLevelFromADS();
                        // The tutorial ends in state end, which is also excluded from pausing, and
                        // not in a level transition state.
                        mCurrentLevel = (int)GameState.end;
                    }

                    mKeyLabel.Center = new Vector2(World.WorldMin.X + 32, World.WorldMax.Y - 2);
                    mKeyLabel.Label = "x " + mHero.GetKeyNumber();

                    mKeyGraphic.Center = new Vector2(World.WorldMin.X + 28, World.WorldMax.Y - 2);

                    mKeyLabel.TopOfAutoDrawSet();
                    mKeyGraphic.TopOfAutoDrawSet();
                    mHearts.update(mHero);
                    mPause.TopOfAutoDrawSet();

                    break;
                #endregion level 99

                #region level 99 trans
                case (int)GameState.end:
                    // Shows the tutorial's closing screen once, using the same started/ready/reset
                    // pattern.
                    if (!mLevel99Trans.IsStarted())
                    {
                        mWorldCamera.Reset();
                        mLevel99Trans.StartSplashScreen();
                    }

                    mLevel99Trans.update();
                    if (mLevel99Trans.Ready())
                    {
                        mLevel99Trans.Reset();
                        // After this the next frame is the title screen, which starts itself again
                        // through its IsStarted check.
                        mLevel99Trans.RemoveFromAutoDrawSet();
                        //back to the start screen
                        mCurrentLevel = (int)GameState.start;
                    }
                    break;
                #endregion level 99 trans


                // Only a number outside GameState could reach here, and the frame then does
                // nothing beyond the exit and pause checks.
                default:
                    break;

            }
        }
    }
}
