using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using XNACS1Lib;

namespace CombinedPrototypes.Tests
{
    public class GameTests
    {
        [Theory]
        [InlineData(0, GameState.tutorial, 3)]
        [InlineData(1, GameState.lv1, 3)]
        [InlineData(2, GameState.lv1, 20)]
        public void TitleScreenStartsTheModeUnderTheCursor(int downs, GameState state, int hearts)
        {
            TestGame game = new TestGame();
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
            TestGame game = new TestGame();
            game.ChooseMode(0);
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
            Assert.Equal(frozen.Y + 6.5f, game.Hero.CenterY, 3);
        }
    }
}
