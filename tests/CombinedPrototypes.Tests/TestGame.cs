using System;
using System.IO;
using System.Reflection;
using CombinedPrototypes;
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
        /// <summary>Started from the game's own output folder, or from the folder given.</summary>
        public TestGame(string folder = null)
        {
            // Game1 finds its level files three folders up from where it is started, which is
            // src/ when started from the game's own output folder.
            string output = AppContext.BaseDirectory;
            string repository = Path.GetFullPath(Path.Combine(output, "..", "..", "..", "..", ".."));
            string fromProject = Path.GetRelativePath(Path.Combine(repository, "tests", "CombinedPrototypes.Tests"), output);
            Directory.SetCurrentDirectory(folder ?? Path.Combine(repository, "src", fromProject));
            XNACS1Base.World.Paused = false;
            EchoToTopStatus("");
            GamePad.Update(new KeyboardState(), new GamePadState());
            InitializeWorld();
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
            Item goal = (Item)typeof(Level).GetField("mGoal", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Level(level));
            Hero.Center = goal.Center;
            Frame();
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
