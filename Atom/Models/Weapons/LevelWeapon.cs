/*
 * Defines weapon levels whose names pair a shot speed with a shot count, alongside the separate
 * shot-count and speed enums those names draw on.
 */
using System;

namespace Atom.Models.Weapons
{
    public enum LevelWeapon
    {
        Level0,
        Level1_normalSpeed_singleShoot,
        Level2_normalSpeed_doubleShoot,
        Level3_plusSpeed_doubleShoot,
        Level4_plusSpeed_tripleShoot, 
        Level5_verySpeed_tripleShoot,
        Level6_verySpeed_quadrupleShoot
    }

    public enum TypeShoot
    {
        Single,
        Double,
        Triple,
        Quadruple
    }

    public enum TypeSpeed
    {
        Normal,
        Speed,
        VerySpeed
    }
}
