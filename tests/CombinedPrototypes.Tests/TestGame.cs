using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;
using XNACS1Lib;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CombinedPrototypes.Tests
{
    /// <summary>
    /// Game1 as Program starts it, stepped one frame at a time with the keys a player holds.
    /// </summary>
    public class TestGame : Game1
    {
        private static TestGame sGame;

        /// <summary>
        /// A new game, started from the game's own output folder or from the folder given. One
        /// Game1 and its window serve every test, each starting its world anew.
        /// </summary>
        public static TestGame Start(string folder = null)
        {
            sGame = sGame ?? new TestGame();
            // Game1 finds its level files three folders up from where it is started, which is
            // src/ when started from the game's own output folder.
            string output = AppContext.BaseDirectory;
            string repository = Path.GetFullPath(Path.Combine(output, "..", "..", "..", "..", ".."));
            string fromProject = Path.GetRelativePath(Path.Combine(repository, "tests", "CombinedPrototypes.Tests"), output);
            Directory.SetCurrentDirectory(folder ?? Path.Combine(repository, "src", fromProject));
            XNACS1Primitive.AutoDrawSet.Clear();
            XNACS1Base.World.Paused = false;
            EchoToTopStatus("");
            GamePad.Update(new KeyboardState(), new GamePadState());
            sGame.InitializeWorld();
            return sGame;
        }

        public void Frame(params Keys[] held)
        {
            UpdateFrame(new KeyboardState(held), new GamePadState());
        }

        public void Hold(int frames, params Keys[] held)
        {
            for (int i = 0; i < frames; i++)
                Frame(held);
        }

        /// <summary>Presses and lets go.</summary>
        public void Press(Keys key)
        {
            Frame(key);
            Frame();
        }

        public T Field<T>(string name)
        {
            return (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        public Level Level(string name)
        {
            return Field<Level>(name);
        }

        /// <summary>Puts the hero on the goal of the level given and plays a frame.</summary>
        public void ReachGoal(string level)
        {
            Item goal = Private<Item>(Level(level), "mGoal");
            Hero.Center = goal.Center;
            Frame();
        }

        /// <summary>Game1 on the practice level, its story closed; setup runs before the level starts.</summary>
        public static TestGame Practice(Action<Level> setup = null)
        {
            TestGame game = Start();
            setup?.Invoke(game.Level("mLevel99"));
            game.ChooseMode(0);
            game.Press(Keys.B);
            return game;
        }

        /// <summary>On the practice level: takes the key and walks through the door into room 1.</summary>
        public void GoThroughTheDoor()
        {
            HoldUntil(() => Hero.GetKeyNumber() == 1, Keys.Right);
            HoldUntil(() => Hero.CenterY >= 28f, Keys.Up);
            HoldUntil(() => Hero.GetCurrentRoom() == 1, Keys.Left);
        }

        /// <summary>Plays frames with the keys held until done, at most ten seconds of them.</summary>
        public void HoldUntil(Func<bool> done, params Keys[] held)
        {
            for (int i = 0; i < 600 && !done(); i++)
                Frame(held);
            Assert.True(done());
        }

        /// <summary>What the game draws, bottom first.</summary>
        public static IEnumerable<XNACS1Primitive> Shown
        {
            get { return XNACS1Primitive.AutoDrawSet.Where(shape => shape.Visible); }
        }

        public static T Private<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public GameState State { get { return (GameState)Field<int>("mCurrentLevel"); } }
        public Hero Hero { get { return Field<Hero>("mHero"); } }

        /// <summary>From the title screen into a mode, the cursor moved down the times given.</summary>
        public void ChooseMode(int downs)
        {
            Frame();
            for (int i = 0; i < downs; i++)
            {
                Frame(Keys.Down);
                Hold(12);
            }
            for (int i = 0; i < 4; i++)
                Press(Keys.Enter);
        }
    }
}
