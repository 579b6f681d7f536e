/*
 * Plays the practice level through TestGame, holding keys for a set number of frames or until a
 * condition holds. It checks walking and walls, the camera following rooms, the key and door,
 * shots, each kind of alien, hearts and lost lives, the three kinds of block, the Y reset, story
 * panels, lasers and the level-file chooser. TestGame.Practice can take an action that adds
 * aliens, blocks or lasers to the level. Private state is read by field name, so renaming such a
 * field breaks these tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using XNACS1Lib;

namespace CombinedPrototypes.Tests
{
    /// <summary>
    /// The jobs of play on the practice level, as Game1 runs it. Its room 0 spans x 4.8 to 94.8
    /// and y 4 to 52.3 in cells of 6.03; the hero starts at (8, 13), the key is at (25.9, 13),
    /// the door in the left wall at y 28.1; blocks: stationary (62.1, 37.2), movable (80.2, 37.2),
    /// restricted (80.2, 19.1).
    /// </summary>
    public class PlayTests
    {
        /// <summary>
        /// The x of room 0's left wall face; a hero stopped against it rests one radius to the
        /// right.
        /// </summary>
        private const float LeftWallFace = 4.765625f;

        [Fact]
        public void TheHeroWalksAndWallsAndRoomsFollow()
        {
            TestGame game = TestGame.Practice();
            Hero hero = game.Hero;

            // One frame of Right moves the hero 0.65, from 8 to 8.65; five frames of Left then
            // bring it to the wall.
            game.Frame(Keys.Right);
            Assert.Equal(8.65f, hero.CenterX, 3);
            game.Hold(5, Keys.Left);
            Assert.Equal(LeftWallFace + hero.Radius, hero.CenterX, 3);

            game.GoThroughTheDoor();
            game.Hold(5);
            // Through the left door, the camera has moved one 100-wide room to the left.
            Assert.Equal(new Vector2(-100f, 0f), XNACS1Base.World.WorldMin);

            game.HoldUntil(() => hero.CenterX <= -49.7f, Keys.Left);
            game.HoldUntil(() => hero.GetCurrentRoom() == 4, Keys.Up);
            game.Hold(5);
            Assert.Equal(-100f, XNACS1Base.World.WorldMin.X);
            // Room 4 lies above. The world's bottom should reach 56.25, one view height (100 × 720
            // / 1280), and may be up to 1.1 short after five frames.
            Assert.InRange(XNACS1Base.World.WorldMin.Y, 56.25f - 1.1f, 56.25f);

            game.HoldUntil(() => hero.GetCurrentRoom() == 1 && hero.CenterY <= 28.6f, Keys.Down);
            game.HoldUntil(() => hero.GetCurrentRoom() == 0, Keys.Right);
            game.Hold(5);
            Assert.Equal(0f, XNACS1Base.World.WorldMin.X);
            Assert.Equal(0f, XNACS1Base.World.WorldMin.Y, 0.001);
        }

        [Fact]
        public void AKeyOpensOneDoor()
        {
            TestGame game = TestGame.Practice();
            Hero hero = game.Hero;
            XNACS1Rectangle count = game.Field<XNACS1Rectangle>("mKeyLabel");

            // At door height with no key, the door stops the hero like wall, and the count shows x
            // 0.
            game.HoldUntil(() => hero.CenterY >= 28f, Keys.Up);
            game.Hold(20, Keys.Left);
            Assert.Equal(LeftWallFace + hero.Radius, hero.CenterX, 3);
            Assert.Equal("x 0", count.Label);

            game.HoldUntil(() => hero.CenterY <= 13.5f, Keys.Down);
            game.HoldUntil(() => hero.GetKeyNumber() == 1, Keys.Right);
            Assert.Equal("x 1", count.Label);
            game.Hold(5);
            Assert.Equal(1, hero.GetKeyNumber());

            game.HoldUntil(() => hero.CenterY >= 28f, Keys.Up);
            // Passing through the door spends the one key.
            game.HoldUntil(() => hero.CenterX < 0f, Keys.Left);
            Assert.Equal(0, hero.GetKeyNumber());
            Assert.Equal("x 0", count.Label);
        }

        [Fact]
        public void AShotFreezesAnAlienForAWhile()
        {
            TestGame game = TestGame.Practice(level => level.AddAlien(0, 2, 1, "horizontal"));
            Hero hero = game.Hero;
            LinearAlien alien = (LinearAlien)game.Level("mLevel99").GetAliens(0).AllAliens().Single();
            game.Hold(15);

            // Up then A fires upward; a second A while the shot exists keeps the same shot.
            game.Frame(Keys.Up);
            game.Frame(Keys.A);
            Shot shot = TestGame.Private<Shot>(hero, "m_shot");
            Assert.Equal(new Vector2(0f, 1f), shot.VelocityDirection);
            game.Frame();
            game.Frame(Keys.A);
            Assert.Same(shot, TestGame.Private<Shot>(hero, "m_shot"));
            // The shot lasts through 14 frames after the one that fired it and is gone on the
            // 15th.
            game.Hold(12);
            Assert.NotNull(TestGame.Private<Shot>(hero, "m_shot"));
            game.Frame();
            Assert.Null(TestGame.Private<Shot>(hero, "m_shot"));

            game.Frame(Keys.Right);
            game.Frame(Keys.A);
            game.HoldUntil(() => alien.getShotStatus());
            game.Frame();
            Vector2 frozen = alien.Center;
            // The hero is set 4 to the left of the frozen alien. For 30 frames the alien neither
            // moves nor costs a life, and its stun graphic shows.
            hero.Center = frozen - new Vector2(4f, 0f);
            game.Hold(30);
            Assert.Equal(frozen, alien.Center);
            Assert.Equal(3, hero.GetNumLives());
            Assert.True(TestGame.Private<FrozenGraphic>(alien, "stunAnimation").Visible);

            hero.Center = new Vector2(8f, 40f);
            // Away from the hero, 90 more frames end the freeze, and the alien patrols again.
            game.Hold(90);
            Assert.False(alien.getShotStatus());
            Assert.NotEqual(frozen, alien.Center);
        }

        [Fact]
        public void PatrollingAliensTurnAtRoomBoundsAndBlocks()
        {
            TestGame game = TestGame.Practice(level =>
            {
                level.AddAlien(0, 13, 3, "horizontal"); // toward the right wall
                level.AddAlien(0, 2, 6, "vertical");    // toward the top
                level.AddAlien(0, 7, 5, "horizontal");  // toward the stationary block
            });
            List<Alien> aliens = game.Level("mLevel99").GetAliens(0).AllAliens();

            game.Hold(30);

            // After 30 frames each alien has turned back. Its far edge is still short of the right
            // wall near 95.3, the top near 52.8, or the stationary block's left face near 59.05,
            // which is about 62.1 less half a 6.03 cell.
            Assert.True(aliens[0].VelocityX < 0f && aliens[0].CenterX + aliens[0].Radius < 95.3f);
            Assert.True(aliens[1].VelocityY < 0f && aliens[1].CenterY + aliens[1].Radius < 52.8f);
            Assert.True(aliens[2].VelocityX < 0f && aliens[2].CenterX + aliens[2].Radius <= 59.05f);
        }

        [Fact]
        public void AHomingAlienWalksItsThreePatrolPoints()
        {
            TestGame game = TestGame.Practice();
            Alien alien = game.Level("mLevel99").GetAliens(1).AllAliens().Single();
            game.GoThroughTheDoor();

            // Each patrol point in turn must come within 1 of the alien.
            foreach (Vector2 point in new[] { new Vector2(-85f, 40f), new Vector2(-70f, 28f), new Vector2(-85f, 15f) })
                game.HoldUntil(() => Vector2.Distance(alien.Center, point) < 1f);
        }

        [Fact]
        public void ASleepingAlienWakesWhenTouchedAndTheTouchCostsAHeart()
        {
            TestGame game = TestGame.Practice(level => level.AddAlien(0, 2, 1, "sleeping"));
            Hero hero = game.Hero;
            Alien alien = game.Level("mLevel99").GetAliens(0).AllAliens().Single();
            Vector2 asleep = alien.Center;
            game.Hold(10);
            Assert.Equal(asleep, alien.Center);

            // Walking into the alien costs one heart and starts invulnerability. The alien has
            // woken and moved 20 frames later, and the invulnerability ends between 21 and 45
            // frames after the hit.
            game.HoldUntil(() => hero.GetNumLives() == 2, Keys.Right);
            Assert.True(hero.IsInvulnerable());
            game.Hold(20);
            Assert.NotEqual(asleep, alien.Center);
            Assert.True(hero.IsInvulnerable());
            game.Hold(25);
            Assert.False(hero.IsInvulnerable());
        }

        [Fact]
        public void AHomingAlienChasesANearHeroThenGivesUp()
        {
            TestGame game = TestGame.Practice(level => level.AddAlien(0, 2, 1, "homing"));
            Hero hero = game.Hero;
            Alien alien = game.Level("mLevel99").GetAliens(0).AllAliens().Single();
            hero.Center = new Vector2(30f, 13f);

            // With the hero at (30, 13), near the alien, one frame switches it to the chasing
            // texture. It then follows the hero right by more than 5 in 20 frames.
            game.Frame();
            Assert.Equal("floaterDirectional", alien.Texture);
            float start = alien.CenterX;
            game.Hold(20, Keys.Right);
            Assert.True(alien.CenterX > start + 5f);

            // Once the alien gives up, it shows its plain texture at speed 0.25, and no life was
            // lost.
            game.HoldUntil(() => alien.Texture == "floater", Keys.Right);
            Assert.Equal(0.25f, alien.Speed);
            Assert.Equal(3, hero.GetNumLives());
        }

        [Fact]
        public void HeartsFollowTheHeroAndTheLastOneRestartsTheLevel()
        {
            Vector2 alienStart = Vector2.Zero;
            TestGame game = TestGame.Practice(level =>
            {
                level.AddAlien(0, 13, 3, "horizontal");
                // The alien's starting centre is captured inside the set-up action.
                alienStart = level.GetAliens(0).AllAliens().Single().Center;
            });
            Hero hero = game.Hero;
            List<Heart> hearts = TestGame.Private<List<Heart>>(game.Field<HeartSet>("mHearts"), "mHearts");
            Alien alien = game.Level("mLevel99").GetAliens(0).AllAliens().Single();

            hero.LoseLife();
            game.Hold(10, Keys.Right);
            // One lost life empties the third heart.
            Assert.Equal(new[] { "fullheart", "fullheart", "emptyheart" }, hearts.Take(3).Select(heart => heart.Texture));
            Assert.NotEqual(alienStart, alien.Center);

            // Losing the last of three lives restarts the level on the next frame: the hero is
            // back at its start and the alien at its start, give or take one frame's patrol. The
            // lives and hearts are refilled one frame later.
            hero.LoseLife();
            hero.LoseLife();
            game.Frame();
            Assert.Equal(new Vector2(8f, 13f), hero.Center);
            Assert.Equal(alienStart.X, alien.CenterX, 0.35); // and one frame's patrol
            game.Frame();
            Assert.Equal(3, hero.GetNumLives());
            Assert.All(hearts.Take(3), heart => Assert.Equal("fullheart", heart.Texture));
        }

        [Fact]
        public void TwentyHeartsTakeTwoRows()
        {
            TestGame game = TestGame.Start();
            game.ChooseMode(2);
            List<Heart> hearts = TestGame.Private<List<Heart>>(game.Field<HeartSet>("mHearts"), "mHearts");

            // Twenty hearts are laid 2.1 apart, ten to a row, from (5.1, 54.25). Heart 9 ends the
            // first row at x 24.0, and heart 10 starts the second row 2.1 lower.
            Assert.Equal(new Vector2(5.1f, 54.25f), hearts[0].Center, new Near(0.001f));
            Assert.Equal(new Vector2(5.1f + 9 * 2.1f, 54.25f), hearts[9].Center, new Near(0.001f));
            Assert.Equal(new Vector2(5.1f, 54.25f - 2.1f), hearts[10].Center, new Near(0.001f));
            Assert.Equal(new Vector2(5.1f + 9 * 2.1f, 54.25f - 2.1f), hearts[19].Center, new Near(0.001f));
        }

        [Fact]
        public void BlocksStopOrMoveWithTheHero()
        {
            TestGame game = TestGame.Practice();
            Hero hero = game.Hero;
            List<Block> blocks = game.Level("mLevel99").GetBlocks(0).AllBlocks();
            Block stationary = blocks[0], movable = blocks[1];
            Assert.True(stationary != null && !(null == movable));

            // Walking right from x 50, the hero stops against the stationary block's left face.
            hero.Center = new Vector2(50f, stationary.CenterY);
            game.Hold(20, Keys.Right);
            Assert.Equal(stationary.CenterX - stationary.Width / 2 - hero.Radius, hero.CenterX, 3);

            hero.Center = new Vector2(88f, movable.CenterY + 1f);
            Vector2 start = movable.Center;
            // From the right of the movable block, Left with X held grabs it. Ten more frames push
            // it 3 to the left, to one decimal, with the hero staying against its right face.
            game.HoldUntil(() => hero.GetBlockStatus(), Keys.Left, Keys.X);
            game.Hold(10, Keys.Left, Keys.X);
            Assert.Equal(start.X - 3f, movable.CenterX, 1);
            Assert.Equal(start.Y, movable.CenterY);
            Assert.Equal(movable.CenterX + movable.Width / 2 + hero.Radius, hero.CenterX, 3);

            // Right with X pulls the block back to where it began.
            game.Hold(10, Keys.Right, Keys.X);
            Assert.Equal(start.X, movable.CenterX, 1);

            // A frame without X lets go; walking left then neither holds nor moves the block.
            game.Frame();
            Vector2 letGo = movable.Center;
            game.Hold(10, Keys.Left);
            Assert.False(hero.GetBlockStatus());
            Assert.Equal(letGo, movable.Center);
        }

        [Fact]
        public void ARestrictedBlockSlidesOneLengthAndLocksUnlessAWallStopsIt()
        {
            TestGame game = TestGame.Practice(level => level.AddBlock(0, 14, 1, "restricted"));
            Hero hero = game.Hero;
            List<Block> blocks = game.Level("mLevel99").GetBlocks(0).AllBlocks();
            // The level's restricted block comes third, after the stationary and movable ones, and
            // the block added here comes fourth, next to the right wall.
            Block restricted = blocks[2], atTheWall = blocks[3];
            Vector2 start = restricted.Center;

            hero.Center = new Vector2(70f, restricted.CenterY + 0.5f);
            // Fifteen frames of Right, one frame off and eight more leave the block where it was,
            // since letting go starts the push over.
            game.Hold(15, Keys.Right);
            game.Frame();
            game.Hold(8, Keys.Right); // the push starts again
            Assert.Equal(start, restricted.Center);
            game.Hold(30, Keys.Right);
            // A longer push slides the block exactly one 6-unit length. After that it shows the
            // locked texture and won't move again.
            Assert.Equal(start.X + 6f, restricted.CenterX, 3);
            Assert.Equal("stationaryBlock", restricted.Texture);
            game.Hold(30, Keys.Right);
            Assert.Equal(start.X + 6f, restricted.CenterX, 3);

            start = atTheWall.Center;
            hero.Center = new Vector2(82f, atTheWall.CenterY + 0.5f);
            // The block against the wall can't slide, so it stays where it was and shows the lit
            // texture.
            game.Hold(40, Keys.Right);
            Assert.Equal(start, atTheWall.Center);
            Assert.Equal("stationaryBlockLit", atTheWall.Texture);
        }

        [Fact]
        public void YResetsTheRoomAndTheHeroToWhereItCameIn()
        {
            TestGame game = TestGame.Practice(level => level.AddBlock(1, 12, 4, "movable"));
            Hero hero = game.Hero;
            Level level = game.Level("mLevel99");
            Block block = level.GetBlocks(1).AllBlocks().Single();
            Alien alien = level.GetAliens(1).AllAliens().Single();
            Vector2 blockStart = block.Center;

            game.GoThroughTheDoor();
            // The hero's position on entering room 1 is where Y puts it back.
            Vector2 cameIn = hero.Center;
            game.Hold(10);
            game.HoldUntil(() => hero.GetBlockStatus(), Keys.Left, Keys.X);
            game.Hold(20, Keys.Left, Keys.X);
            game.Frame();
            Assert.NotEqual(blockStart, block.Center);
            Assert.NotEqual(new Vector2(-85f, 15f), alien.Center);

            // One Y frame restores the room. The block returns exactly, the alien to within one
            // frame's patrol of its start (-85, 15), and the hero to within 0.15 of where it came
            // in.
            game.Frame(Keys.Y);
            Assert.Equal(cameIn, hero.Center, new Near(0.15f)); // the step that ends the walk in
            Assert.Equal(blockStart, block.Center);
            Assert.Equal(new Vector2(-85f, 15f), alien.Center, new Near(0.5f)); // and one frame's patrol
        }

        [Fact]
        public void StoryPanelsPauseTheWorldUntilTheLastIsClosed()
        {
            TestGame game = TestGame.Start();
            string second = Path.GetTempFileName();
            // A second level file holding one story panel is parsed into the practice level, so
            // the level now has two panels.
            File.WriteAllText(second, "<Level><story><inRoom>0</inRoom><xPos>2</xPos><yPos>2</yPos><text>title</text></story></Level>");
            new XMLParser(second, game.Level("mLevel99"));
            game.ChooseMode(0);

            // Choosing the mode shows only the first panel and pauses the world; Up does nothing.
            Assert.True(XNACS1Base.World.Paused);
            Assert.Equal(new[] { "storyPanel" }, Panels());
            game.Hold(5, Keys.Up);
            Assert.Equal(new Vector2(8f, 13f), game.Hero.Center);

            // Each B closes one panel and shows the next; the world runs again only when the last
            // one closes.
            game.Press(Keys.B);
            Assert.True(XNACS1Base.World.Paused);
            Assert.Equal(new[] { "title" }, Panels());

            game.Press(Keys.B);
            Assert.False(XNACS1Base.World.Paused);
            Assert.Empty(Panels());
            game.Hold(5, Keys.Up);
            Assert.NotEqual(new Vector2(8f, 13f), game.Hero.Center);
        }

        /// <summary>
        /// Lists the story shapes now shown, found by type name, as their picture names.
        /// </summary>
        private static IEnumerable<string> Panels()
        {
            return TestGame.Shown.Where(shape => shape.GetType().Name == "Story").Select(shape => shape.Texture);
        }

        [Fact]
        public void ALaserStopsTheHeroAndABlockCutsItShort()
        {
            TestGame game = TestGame.Practice(level =>
            {
                // A vertical laser at x 20, and a horizontal one at the stationary block's height
                // aimed across it toward the right wall.
                level.AddLaser(0, new Vector2(20f, 5f), new Vector2(20f, 50f), 1f);
                level.AddLaser(0, new Vector2(40f, 37.171875f), new Vector2(94f, 37.171875f), 1f);
            });
            Hero hero = game.Hero;
            Laser[] lasers = TestGame.Shown.OfType<Laser>().ToArray();

            game.Hold(30, Keys.Right);
            // The hero stops short of x 20 by half the laser's thickness of 1 plus its radius,
            // without losing a life.
            Assert.Equal(20f - 0.5f - hero.Radius, hero.CenterX, 3);
            Assert.Equal(3, hero.GetNumLives());

            // The vertical laser spans 5 to 50, a width of 45. The horizontal one must end within
            // 1 of the block's left face, 62.0625 − 3.015625 = 59.046875, so it must be less than
            // 20.046875 long.
            Assert.Equal(45f, lasers[0].Width, 3);
            Assert.True(lasers[1].Width < 62.0625f - 3.015625f - 40f + 1f);
        }

        [Fact]
        public void TheFileChooserPicksALevelFileOrGoesBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "Levels"));
            foreach (string name in new[] { "one.xml", "two.xml", "three.xml" })
                File.WriteAllText(Path.Combine(folder, "Levels", name), "<Level></Level>");
            Directory.SetCurrentDirectory(folder);
            // Files are compared against the order Directory.GetFiles gives for the same folder.
            string[] files = Directory.GetFiles("./Levels/", "*.xml");

            LoadFile chooser = new LoadFile(new Vector2(50f, 28f), 100f, 56f);
            chooser.Start();
            // Each move is one press followed by 11 released frames. Three downs and one up end on
            // the second file, which Enter picks.
            Pad(chooser, 12, Keys.Down);
            Pad(chooser, 12, Keys.Down);
            Pad(chooser, 12, Keys.Down);
            Pad(chooser, 12, Keys.Up);
            Pad(chooser, 1, Keys.Enter);
            Assert.True(chooser.isReady());
            Assert.False(chooser.toMenu());
            Assert.Equal(files[1].Substring("./Levels/".Length), chooser.GetSelectedFile());

            chooser.Reset();
            chooser.Start();
            // B instead leaves the chooser ready, with a return to the menu.
            Pad(chooser, 1, Keys.B);
            Assert.True(chooser.isReady());
            Assert.True(chooser.toMenu());

            // an empty Levels folder
            Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(folder, "empty", "Levels")).Parent.FullName);
            // With no files, moving and pressing Enter still finishes, with an empty name chosen.
            LoadFile empty = new LoadFile(new Vector2(50f, 28f), 100f, 56f);
            empty.Start();
            Pad(empty, 12, Keys.Down);
            Pad(empty, 1, Keys.Enter);
            Assert.True(empty.isReady());
            Assert.Equal("", empty.GetSelectedFile());
        }

        /// <summary>Holds a key for a frame, then lets go for the frames given less one.</summary>
        private static void Pad(LoadFile chooser, int frames, Keys key)
        {
            for (int i = 0; i < frames; i++)
            {
                // The key is down only on the first frame, so it counts as one click, since a
                // click needs the button to be up the frame before.
                XNACS1Base.GamePad.Update(i == 0 ? new KeyboardState(key) : new KeyboardState(), new GamePadState());
                chooser.UpdateFiles();
            }
        }

        private class Near : IEqualityComparer<Vector2>
        {
            private readonly float mDistance;
            public Near(float distance) { mDistance = distance; }
            /// <summary>
            /// Two vectors match when they are no further apart than the distance given, plus 0.001
            /// for float rounding.
            /// </summary>
            public bool Equals(Vector2 a, Vector2 b) { return Vector2.Distance(a, b) <= mDistance + 0.001f; }
            /// <summary>
            /// A fixed hash keeps any two vectors that match from being told apart by their hash.
            /// </summary>
            public int GetHashCode(Vector2 v) { return 0; }
        }
    }
}
