using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class WallCorner : XNACS1Rectangle
    {
        
        /* This wall corner is a basic rectangle drawn with the wall corner texture
         */

        public WallCorner(Vector2 center, float w, float h) : 
            base(center, w, h)
        {
            // The corner is only ever drawn with this texture.
            Texture = "wallCorner";
        }
        public void update()
        {
            //keep the corner drawn on top
            TopOfAutoDrawSet();
        }
    }
}
