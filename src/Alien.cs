/*
 * Base circle for enemies, set up with radius 2.3, speed 0.5, an "alien" type tag and the "alien2"
 * texture. The shot, update, reflect and reset hooks are empty virtual methods, so any behaviour
 * comes from overrides, while the shot, homing and type fields are only read through getters.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using XNACS1Lib;

namespace CombinedPrototypes
{
    public class Alien : XNACS1Circle
    {
        protected String mType;
        protected bool alienShot;
        protected bool homing = false;

        public Alien()
        {
            alienShot = false;
            Radius = 2.3f;
            Speed = 0.5f;
            mType = "alien";
            Texture = "alien2";
            
        }

        public virtual void ShotUpdate(bool shot) { }
        public virtual void Update(Hero hero, List<Block> blocks, List<Alien> aliens,
                                    float south, float north, float east, float west) { }
        public virtual void Reflect(Hero hero) { }
        public virtual void Reset() { }

        public bool getShotStatus()
        {
            return alienShot;
        }

        public bool GetHomingStatus() { return homing; }

        /// <summary>
        /// Returns FrontDirection as the tangent, the same way Wall.TangentDir and Laser.TangentDir
        /// do.
        /// </summary>
        public Vector2 getTangentDir()
        {
            return FrontDirection;
        }

        public string getType()
        {
            return mType;
        }

    }
}
