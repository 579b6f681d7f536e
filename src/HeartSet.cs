using System.Collections.Generic;


using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CombinedPrototypes
{
    public class HeartSet
    {
        //Constant value to determine how long each row is
        private const int ROWWIDTH = 10; 

        private List<Heart> mHearts;
        private int filledHearts;
        private int emptyHearts;

        public HeartSet()
        {
            mHearts = new List<Heart>();
        }
        
        public void update(Hero hero)
        {
            filledHearts = hero.GetNumLives();
            int Size = mHearts.Count;

            // more than enough hearts
            if (hero.GetStartingHearts() < Size)
            {
                Size = hero.GetStartingHearts();
            }


            // get the number of empty hearts
            emptyHearts = Size - filledHearts;

            // for deciding the start position of the hearts (top left corner)
            float x = 5.1f;
            float y = 2;

            // each row of hearts
            for (int j = 0; j <= Size/ROWWIDTH + 1; j++)
            {
                int startPos = j * ROWWIDTH;

                // each individual heart
                for (int i = 0; i < ROWWIDTH && i + startPos < Size; i++)
                {


                    int index = i + startPos;

                    // make sure that the heart exists
                    if (mHearts[index] != null)
                    {
                        // to determind whether it is filled or empty
                        if (filledHearts > index)
                        {
                            mHearts[index].Texture = "fullheart";
                        }
                        else
                        {
                            mHearts[index].Texture = "emptyheart";
                        }

                        // Assigning heart values based on the screensize 
                        mHearts[index].CenterX = XNACS1Base.World.WorldMin.X + x;
                        mHearts[index].CenterY = XNACS1Base.World.WorldMax.Y - y;

                        // Moving the heart to the front
                        mHearts[index].TopOfAutoDrawSet();
                      
                    }
                    //Separating horizontally
                    x = x + 2.1f;

                }
                //Separating vertically
                y = y + 2.1f;
                x = 5.1f;
            }
        }

        //Add Hearts into the heart set
        public void AddHeart()
        {
            Heart inheritance = new Heart(new Vector2(XNACS1Base.World.WorldMin.X + 5, XNACS1Base.World.WorldMax.Y - 2));
            mHearts.Add(inheritance);
        }

    }
}
