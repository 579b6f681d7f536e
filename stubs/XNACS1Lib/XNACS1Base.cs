// Stand-in for XNACS1Lib, the teaching library the game was written on, which can't be had.
// Written only from how the game's files call it, on MonoGame.
using System;
using System.Collections.Generic;
using System.IO;
using FontStashSharp;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNACS1Lib
{
    /// <summary>
    /// The game: a 1280x720 window onto the World. Each frame reads the pad, runs UpdateWorld,
    /// then, unless the world is paused, moves and animates the auto-draw set, which Draw shows
    /// in order with each label and the status line on top. Pictures and sounds are
    /// Content/name.png and Content/name.wav beside the game.
    /// </summary>
    public abstract class XNACS1Base : Game
    {
        internal const int WindowWidth = 1280;
        internal const int WindowHeight = 720;
        private const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        private static readonly Random sRandom = new Random();
        private static readonly Dictionary<string, SoundEffect> sSounds = new Dictionary<string, SoundEffect>();
        private static SoundEffectInstance sBackgroundAudio;

        private readonly Dictionary<string, Texture2D> mTextures = new Dictionary<string, Texture2D>();
        private SpriteBatch mSpriteBatch;
        private Texture2D mPixel;
        private Texture2D mDisc;
        private SpriteFontBase mFont;

        public static XNACS1World World { get; } = new XNACS1World();
        public static XNACS1GamePad GamePad { get; } = new XNACS1GamePad();
        /// <summary>The line EchoToTopStatus shows.</summary>
        public static string TopStatus { get; private set; } = "";

        protected XNACS1Base()
        {
            GraphicsDeviceManager graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = WindowWidth;
            graphics.PreferredBackBufferHeight = WindowHeight;
        }

        protected abstract void InitializeWorld();
        protected abstract void UpdateWorld();

        public static void EchoToTopStatus(string message)
        {
            TopStatus = message;
        }

        public static void PlayACue(string name)
        {
            Sound(name).Play();
        }

        /// <summary>Loops the sound at the volume given, in place of the one before.</summary>
        public static void PlayBackgroundAudio(string name, float volume)
        {
            if (sBackgroundAudio != null)
                sBackgroundAudio.Stop();
            sBackgroundAudio = Sound(name).CreateInstance();
            sBackgroundAudio.IsLooped = true;
            sBackgroundAudio.Volume = volume;
            sBackgroundAudio.Play();
        }

        public static float RandomFloat(float min, float max)
        {
            return min + (float)sRandom.NextDouble() * (max - min);
        }

        /// <summary>Both ends included.</summary>
        public static int RandomInt(int min, int max)
        {
            return sRandom.Next(min, max + 1);
        }

        private static SoundEffect Sound(string name)
        {
            if (!sSounds.TryGetValue(name, out SoundEffect sound))
                sSounds[name] = sound = SoundEffect.FromFile(ContentFile(name, ".wav"));
            return sound;
        }

        private static string ContentFile(string name, string extension)
        {
            return Path.Combine(AppContext.BaseDirectory, "Content", name + extension);
        }

        protected override void Initialize()
        {
            base.Initialize();
            InitializeWorld();
        }

        protected override void LoadContent()
        {
            mSpriteBatch = new SpriteBatch(GraphicsDevice);
            mPixel = new Texture2D(GraphicsDevice, 1, 1);
            mPixel.SetData(new[] { Color.White });

            const int size = 64;
            Color[] disc = new Color[size * size];
            for (int i = 0; i < disc.Length; i++)
            {
                Vector2 fromCenter = new Vector2(i % size, i / size) - new Vector2(size / 2f - 0.5f);
                disc[i] = fromCenter.Length() <= size / 2f ? Color.White : Color.Transparent;
            }
            mDisc = new Texture2D(GraphicsDevice, size, size);
            mDisc.SetData(disc);

            FontSystem fonts = new FontSystem();
            fonts.AddFont(File.ReadAllBytes(FontFile));
            mFont = fonts.GetFont(22);
        }

        protected override void Update(GameTime gameTime)
        {
            UpdateFrame(Keyboard.GetState(), Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.One));
            base.Update(gameTime);
        }

        /// <summary>One frame of the game with the input given.</summary>
        protected void UpdateFrame(KeyboardState keyboard, GamePadState pad)
        {
            GamePad.Update(keyboard, pad);
            UpdateWorld();
            if (World.Paused)
                return;
            foreach (XNACS1Primitive primitive in XNACS1Primitive.AutoDrawSet)
                primitive.Step();
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            float scale = WindowWidth / World.WorldDimension.X;
            mSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp);
            foreach (XNACS1Primitive primitive in XNACS1Primitive.AutoDrawSet)
            {
                if (!primitive.Visible)
                    continue;
                Vector2 position = new Vector2(primitive.CenterX - World.WorldMin.X, World.WorldMax.Y - primitive.CenterY) * scale;
                DrawShape(primitive, position, scale);
                if (!string.IsNullOrEmpty(primitive.Label))
                    mSpriteBatch.DrawString(mFont, primitive.Label, position - mFont.MeasureString(primitive.Label) / 2f, primitive.LabelColor);
            }
            mSpriteBatch.DrawString(mFont, TopStatus, new Vector2(4, 2), Color.White);
            mSpriteBatch.End();
            base.Draw(gameTime);
        }

        private void DrawShape(XNACS1Primitive primitive, Vector2 position, float scale)
        {
            Texture2D texture = primitive.Texture == null ? (primitive is XNACS1Circle ? mDisc : mPixel) : Picture(primitive.Texture);
            Rectangle source = texture.Bounds;
            if (primitive.UseSpriteSheet && primitive.SheetColumns > 0 && primitive.SheetRows > 0)
            {
                int width = texture.Width / primitive.SheetColumns, height = texture.Height / primitive.SheetRows;
                int column = primitive.Frame % primitive.SheetColumns, row = primitive.Frame / primitive.SheetColumns;
                source = new Rectangle(column * width, row * height, width, height);
                source.Inflate(-primitive.SheetPadding, -primitive.SheetPadding);
            }
            Vector2 size = new Vector2(primitive.Width, primitive.Height) * scale;
            mSpriteBatch.Draw(texture, position, source, primitive.Texture == null ? primitive.Color : Color.White,
                -MathHelper.ToRadians(primitive.RotateAngle), new Vector2(source.Width, source.Height) / 2f,
                size / new Vector2(source.Width, source.Height), SpriteEffects.None, 0f);
        }

        private Texture2D Picture(string name)
        {
            if (!mTextures.TryGetValue(name, out Texture2D texture))
                mTextures[name] = texture = Texture2D.FromFile(GraphicsDevice, ContentFile(name, ".png"));
            return texture;
        }
    }
}
