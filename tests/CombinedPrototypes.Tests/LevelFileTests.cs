/*
 * Parses one XML level holding each kind of element, plus an unknown one, into a Level. It then
 * checks in play that each element took effect: the error line, the story pause, three kinds of
 * obstacle, the key, the alien and the background.
 */
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;
using XNACS1Lib;

namespace CombinedPrototypes.Tests
{
    public class LevelFileTests
    {
        /// <summary>
        /// mystery is not a known element. The wall's 90-degree angle turns its 20-by-2 bar
        /// upright, so its face is at x 49.
        /// </summary>
        private const string LevelXml = @"<?xml version=""1.0""?>
<Level>
  <mystery>1</mystery>
  <room><gridOrigin>304.765625 4</gridOrigin><isRoomNum>9</isRoomNum></room>
  <key><inRoom>0</inRoom><xPos>3</xPos><yPos>1</yPos></key>
  <door><position>50 40</position><width>6</width><height>6</height><angle>0</angle></door>
  <block><inRoom>0</inRoom><xPos>12</xPos><yPos>1</yPos><type>stationary</type></block>
  <alien><inRoom>9</inRoom><patrol1>310 20</patrol1><patrol2>320 20</patrol2><patrol3>315 30</patrol3></alien>
  <wall><position>50 20</position><width>20</width><height>2</height><angle>90</angle><type>normal</type></wall>
  <background><bgLoc>50 28</bgLoc><width>100</width><height>56</height><texture>background</texture><inRoom>0</inRoom></background>
  <story><inRoom>0</inRoom><xPos>9</xPos><yPos>4</yPos><text>storyPanel</text></story>
</Level>";

        [Fact]
        public void ALevelFilePutsEachElementIntoTheLevel()
        {
            XNACS1Base.World.SetWorldCoordinate(Vector2.Zero, 100f);
            XNACS1Base.World.Paused = false;
            string path = Path.GetTempFileName();
            File.WriteAllText(path, LevelXml);
            Level level = new Level(new Vector2(8f, 13f), new Vector2(-200f, 140f));
            Hero hero = new Hero(new Vector2(8f, 13f));
            Camera camera = new Camera();

            new XMLParser(path, level);
            Assert.StartsWith("Unknown element: Main Parser: NodeName(mystery)", XNACS1Base.TopStatus);

            level.StartLevel(hero);
            level.update(hero, false, camera);
            Assert.True(XNACS1Base.World.Paused); // the story

            // the door without a key, the wall and the block each push the hero back out
            float[] fronts = { 50f - 3f, 50f - 1f, 80.15625f - 3.015625f };
            float[] heights = { 40f, 20f, 13.046875f };
            for (int i = 0; i < 3; i++)
            {
                // The hero starts one unit inside each face: door at 50 − 3, wall at 50 − 1, and
                // block at 80.15625 − 3.015625. One update must leave its edge just touching the
                // face.
                hero.Center = new Vector2(fronts[i] - hero.Radius + 1f, heights[i]);
                level.update(hero, true, camera);
                Assert.Equal(fronts[i] - hero.Radius, hero.CenterX, 3);
            }

            // This point holds the key in room 0, so one update collects it.
            hero.Center = new Vector2(25.890625f, 13.046875f);
            level.update(hero, true, camera);
            Assert.Equal(1, hero.GetKeyNumber());

            // With three patrol points, the room-9 alien is a HomingAlien standing on the first
            // point.
            Alien alien = Assert.Single(level.GetAliens(9).AllAliens());
            Assert.IsType<HomingAlien>(alien);
            Assert.Equal(new Vector2(310f, 20f), alien.Center);

            // The background array is private, so it is read by reflection.
            XNACS1Rectangle[] backgrounds = (XNACS1Rectangle[])typeof(Level)
                .GetField("mBackgroundArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(level);
            Assert.Equal("background", backgrounds[0].Texture);
        }
    }
}
