/*
 * Runs the whole game from its title screen through TestGame, which starts it, feeds it keyboard
 * frames and reads its private fields by name. It checks the mode choice, the pause, each level's
 * goal and transition screen, the scrolling screen, and a level file that can't be found. The
 * state asserted lives on GameState, the hero and the static World and TopStatus, so each check
 * comes right after the frame or key press that should change it.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using XNACS1Lib;

namespace CombinedPrototypes.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Moving the cursor down 0, 1 or 2 times picks the tutorial, level 1, or level 1 with 20
        /// hearts. In each mode the lives start equal to the hearts and the hero starts at (8, 13).
        /// </summary>
        [Theory]
        [InlineData(0, GameState.tutorial, 3)]
        [InlineData(1, GameState.lv1, 3)]
        [InlineData(2, GameState.lv1, 20)]
        public void TitleScreenStartsTheModeUnderTheCursor(int downs, GameState state, int hearts)
        {
            TestGame game = TestGame.Start();
            Assert.Equal(GameState.start, game.State);

            game.ChooseMode(downs);

            Assert.Equal(state, game.State);
            Assert.Equal(hearts, game.Hero.GetStartingHearts());
            Assert.Equal(hearts, game.Hero.GetNumLives());
            Assert.Equal(new Vector2(8f, 13f), game.Hero.Center);
        }

        [Fact]
        public void StartPausesAndResumesALevel()
        {
            TestGame game = TestGame.Start();
            game.ChooseMode(0);
            game.Frame();
            // The practice level opens on a story panel that pauses the world, and B closes it, so
            // the next pause seen comes from Enter alone.
            game.Press(Keys.B);
            Assert.False(XNACS1Base.World.Paused);
            XNACS1Rectangle pause = game.Field<XNACS1Rectangle>("mPause");

            game.Press(Keys.Enter);
            Assert.True(XNACS1Base.World.Paused);
            Assert.True(pause.IsInAutoDrawSet());
            Vector2 frozen = game.Hero.Center;
            game.Hold(10, Keys.Up);
            Assert.Equal(frozen, game.Hero.Center);

            game.Press(Keys.Enter);
            Assert.False(XNACS1Base.World.Paused);
            Assert.False(pause.IsInAutoDrawSet());
            game.Hold(10, Keys.Up);
            // Unpaused, ten Up frames at 0.65 per frame move the hero 6.5.
            Assert.Equal(frozen.Y + 6.5f, game.Hero.CenterY, 3);

            // not between rooms
            game.HoldUntil(() => game.Hero.CenterY <= 13.5f, Keys.Down);
            // The hero takes the key at (25.9, 13), climbs to the door height and walks left into
            // the door until the room transition starts; Enter pressed then must leave the world
            // running.
            game.HoldUntil(() => game.Hero.GetKeyNumber() == 1, Keys.Right);
            game.HoldUntil(() => game.Hero.CenterY >= 28f, Keys.Up);
            game.HoldUntil(() => game.Hero.InRoomTransition(), Keys.Left);
            game.Press(Keys.Enter);
            Assert.False(XNACS1Base.World.Paused);
        }

        [Fact]
        public void EachGoalLeadsThroughItsScreenToTheNext()
        {
            TestGame game = TestGame.Start();
            Assert.Equal("", XNACS1Base.TopStatus);

            game.ChooseMode(0);
            game.Press(Keys.B);
            Assert.DoesNotContain(TestGame.Shown, shape => shape.Texture == "saucer");
            game.ReachGoal("mLevel99");
            Assert.Equal(GameState.end, game.State);
            game.Frame();
            Assert.True(game.Field<XNACS1Rectangle>("mLevel99Trans").IsInAutoDrawSet());
            Assert.DoesNotContain(TestGame.Shown, shape => shape.Texture == "saucer");
            game.Press(Keys.Enter);
            Assert.Equal(GameState.start, game.State);

            game.ChooseMode(1);
            // The three arrays go together by index: reaching mLevel1 shows lv1Trans and Enter
            // then starts lv2, and after the third screen Enter returns to the title.
            string[] levels = { "mLevel1", "mLevel2", "mLevel3" };
            GameState[] screens = { GameState.lv1Trans, GameState.lv2Trans, GameState.lv3Trans };
            GameState[] next = { GameState.lv2, GameState.lv3, GameState.start };
            for (int i = 0; i < 3; i++)
            {
                game.Frame();
                Assert.True(game.Level(levels[i]).LevelStarted());
                game.ReachGoal(levels[i]);
                Assert.Equal(screens[i], game.State);
                game.Frame();
                Assert.True(game.Field<XNACS1Rectangle>(levels[i] + "Trans").IsInAutoDrawSet());
                game.Press(Keys.Enter);
                Assert.Equal(next[i], game.State);
                Assert.False(XNACS1Base.World.Paused);
            }
        }

        [Fact]
        public void TheScrollingScreenRisesToTheCentreAndWaits()
        {
            TestGame game = TestGame.Start();
            SplashScreen screen = game.Field<SplashScreen>("mEndTrans");
            // The scroll is started by calling the method by name. The 400 updates give the canvas
            // time to rise and stop at the centre: exactly level in x, and at most 0.1 above in y.
            screen.GetType().GetMethod("StartScrollingTransition").Invoke(screen, null);
            XNACS1Rectangle canvas = TestGame.Private<XNACS1Rectangle>(screen, "mScrollingCanvas");

            for (int i = 0; i < 400; i++)
            {
                screen.update();
                game.Frame();
            }
            Assert.Equal(screen.Center.X, canvas.CenterX);
            Assert.InRange(canvas.CenterY, screen.CenterY, screen.CenterY + 0.1f);
        }

        [Fact]
        public void AMissingLevelFileIsReported()
        {
            // Starting from the temp folder, the relative path to the first level file names no
            // file, and the error is left in TopStatus.
            TestGame.Start(Path.GetTempPath());
            Assert.StartsWith("Couldn't find file: ../../../level", XNACS1Base.TopStatus);
        }
    }
}
