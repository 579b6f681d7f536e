// Stand-in for XNACS1Lib, written only from how the game's files call it.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PadButtons = Microsoft.Xna.Framework.Input.Buttons;

namespace XNACS1Lib
{
    /// <summary>
    /// One game pad, played from the keyboard or from a connected pad: the arrow keys are the
    /// left stick, the A, B, X and Y keys the buttons of those names, Enter is Start and Escape
    /// is Back.
    /// </summary>
    public class XNACS1GamePad
    {
        private GamePadButtons mLastButtons;

        public GamePadThumbSticks ThumbSticks { get; private set; }
        public GamePadButtons Buttons { get; private set; }

        public bool ButtonAClicked() { return Clicked(Buttons.A, mLastButtons.A); }
        public bool ButtonBClicked() { return Clicked(Buttons.B, mLastButtons.B); }
        public bool ButtonYClicked() { return Clicked(Buttons.Y, mLastButtons.Y); }
        public bool ButtonStartClicked() { return Clicked(Buttons.Start, mLastButtons.Start); }
        public bool ButtonBackClicked() { return Clicked(Buttons.Back, mLastButtons.Back); }

        /// <summary>Reads this frame's input; a click is a button that went down since the last call.</summary>
        public void Update(KeyboardState keyboard, GamePadState pad)
        {
            mLastButtons = Buttons;

            Vector2 stick = new Vector2(Axis(keyboard, Keys.Right, Keys.Left), Axis(keyboard, Keys.Up, Keys.Down));
            if (stick == Vector2.Zero && pad.IsConnected)
                stick = pad.ThumbSticks.Left;
            ThumbSticks = new GamePadThumbSticks(stick, Vector2.Zero);

            PadButtons pressed = 0;
            pressed |= Press(keyboard, Keys.A, pad.Buttons.A, PadButtons.A);
            pressed |= Press(keyboard, Keys.B, pad.Buttons.B, PadButtons.B);
            pressed |= Press(keyboard, Keys.X, pad.Buttons.X, PadButtons.X);
            pressed |= Press(keyboard, Keys.Y, pad.Buttons.Y, PadButtons.Y);
            pressed |= Press(keyboard, Keys.Enter, pad.Buttons.Start, PadButtons.Start);
            pressed |= Press(keyboard, Keys.Escape, pad.Buttons.Back, PadButtons.Back);
            Buttons = new GamePadButtons(pressed);
        }

        private static float Axis(KeyboardState keyboard, Keys plus, Keys minus)
        {
            return (keyboard.IsKeyDown(plus) ? 1f : 0f) - (keyboard.IsKeyDown(minus) ? 1f : 0f);
        }

        private static PadButtons Press(KeyboardState keyboard, Keys key, ButtonState padButton, PadButtons button)
        {
            return keyboard.IsKeyDown(key) || padButton == ButtonState.Pressed ? button : 0;
        }

        private static bool Clicked(ButtonState now, ButtonState before)
        {
            return now == ButtonState.Pressed && before == ButtonState.Released;
        }
    }
}
