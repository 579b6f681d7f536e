/*
 * Shows an animated overlay on an alien while the alien's shot status is set, then blinks it
 * before the countdown ends. update is called each frame with the alien: it moves the circle onto
 * the alien, raises it in the draw order, then runs a two-state machine. The hidden state waits
 * for the shot flag. The visible state counts mCurrentTimer down, and once the flag clears it
 * returns to hidden and resets the timer.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class FrozenGraphic : XNACS1Circle
    {
        private enum VisibleState
        {
            visible,
            hidden
        };
        /// <summary>
        /// Countdown start value; blinking begins at 50, which is 70 visible updates after the
        /// overlay appears.
        /// </summary>
        private const int FROZENTIMER = 120;
        private int mCurrentTimer;
        private VisibleState CurrentVisibleState;
        
        public FrozenGraphic()
        {
            Radius = 3f;
            Center = XNACS1Base.World.WorldMin;

            CurrentVisibleState = VisibleState.hidden;
            Visible = false;

            SetTextureSpriteSheet("characterSpriteSheet", 6, 6, 1);
            UseSpriteSheet = true;
            mCurrentTimer = FROZENTIMER;

        }

        public void update(Alien a)
        {
            Center = a.Center;
            TopOfAutoDrawSet();
            switch(CurrentVisibleState)
            {
                case VisibleState.hidden:
                    UpdateHiddenState(a);
                    break;
                case VisibleState.visible:
                    UpdateVisibleState(a);
                    break;
            }
        }

        private void UpdateHiddenState(Alien a)
        {
            if(a.getShotStatus())
            {
                CurrentVisibleState = VisibleState.visible;
                Visible = true;
                SetTextureSpriteAnimationFrames(0, 2, 1, 2, 5, SpriteSheetAnimationMode.AnimateSwing);
                UseSpriteSheetAnimation = true;

                
            }
        }

        private void UpdateVisibleState(Alien a)
        {
            if (!a.getShotStatus())
            {
                CurrentVisibleState = VisibleState.hidden;
                Visible = false;
                mCurrentTimer = FROZENTIMER;
            }

            mCurrentTimer--;

            // From 50 down, odd values hide the sprite and even values show it, so it flickers
            // every update, e.g. 49 hidden, 48 shown.
            if(mCurrentTimer <= 50)
            {
                if(mCurrentTimer % 2 != 0)
                {
                    Visible = false;
                }
                else
                {
                    Visible = true;
                }
            }
        }

        public void Reset()
        {
            CurrentVisibleState = VisibleState.hidden;
            Visible = false;
            mCurrentTimer = FROZENTIMER;
        }
    }
}
