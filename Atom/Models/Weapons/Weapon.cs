/*
 * Fires and tracks a player's bullets at a weapon level that raises fire rate and bullet count
 * step by step. Shoot spawns bullets only when the fire-interval timer has run out. Update
 * advances that timer each frame, then updates live bullets and drops dead ones. The constructor
 * calls NextLevelWeapons once to set the starting interval and bullet count.
 */
using System;
using System.Collections.Generic;
using QuareMex.Support;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Model;
using Microsoft.Xna.Framework.Audio;
using QuareMex.Common;
using QuareMex.Component;
using QuareMex.Sounds;

namespace Atom.Models.Weapons
{
    public class Weapon : BaseUpdateableDrawable, IDisposable
    {
        Player Player;

        LevelWeapon LevelWeapon;

        int numberBulletForShoot;

        Timer timerBullet;

        List<Bullet> ListBullet;

        public Weapon(Player player)
        {
            Player = player;

            ListBullet = new List<Bullet>(100);

            timerBullet = new Timer();

            NextLevelWeapons();
        }

        /// <summary>
        /// Each call advances exactly one level. Each level's branch changes only the interval or
        /// only the bullet count, so the other value carries over from the level before: Level3
        /// keeps Level2's two bullets with a 175 interval, and Level4 keeps 175 with three bullets.
        /// A level with no branch leaves both values unchanged.
        /// </summary>
        public void NextLevelWeapons()
        {
            LevelWeapon++;
            if (LevelWeapon == LevelWeapon.Level1_normalSpeed_singleShoot)
            {
                timerBullet.Reset(0, 0, 200);
                numberBulletForShoot = 1;
            }
            else if (LevelWeapon == LevelWeapon.Level2_normalSpeed_doubleShoot)
            {
                numberBulletForShoot = 2;
            }
            else if (LevelWeapon == LevelWeapon.Level3_plusSpeed_doubleShoot)
            {
                timerBullet.Reset(0, 0, 175);
            }
            else if (LevelWeapon == LevelWeapon.Level4_plusSpeed_tripleShoot)
            {
                numberBulletForShoot = 3;
            }
            else if (LevelWeapon == LevelWeapon.Level5_verySpeed_tripleShoot)
            {
                timerBullet.Reset(0, 0, 150);
            }
            else if (LevelWeapon == LevelWeapon.Level6_verySpeed_quadrupleShoot)
            {
                numberBulletForShoot = 4;
            }
        }

        /// <summary>
        /// On expiry the timer is restarted before returning true, so the next shot waits a full
        /// interval.
        /// </summary>
        bool CanShoot()
        {
            if (timerBullet.IsZero())
            {
                timerBullet.Reset();
                return true;
            }
            return false;
        }

        public void Shoot(Vector2 positionPlayer, Vector2 direction)
        {
            if (CanShoot() == false)
                return;

            float value = 0;
            float valueIncrease = 0;

            if (numberBulletForShoot <= 0)
            {
                return;
            }
            else if (numberBulletForShoot == 1)
            {
                ListBullet.Add(new Bullet(Player, positionPlayer, 1.5f, direction, 1));
                QuareMex.ServiceManager.Mng.GetService<AudioManagerBase>().PlaySound("bullet");
                return;
            }
            else if (numberBulletForShoot == 2) //direita e esquerda
            {
                value = -0.05f;
                valueIncrease = 0.1f;
            }
            else if (numberBulletForShoot == 3)
            {
                value = -0.1f;
                valueIncrease = 0.1f;
            }
            else if (numberBulletForShoot == 4)
            {
                value = -0.15f;
                valueIncrease = 0.1f;
            }

            // Bullets fan out around the aim by adding an offset to the smaller axis of the
            // direction. With three bullets the offsets are -0.1, 0 and 0.1; with four they are
            // -0.15, -0.05, 0.05 and 0.15.
            for (int i = 0; i < numberBulletForShoot; i++)
            {
                Vector2 dir = direction;

                if (Math.Abs(direction.X) > Math.Abs(direction.Y))
                {
                    dir.Y += value;
                }
                else
                {
                    dir.X += value;
                }

                value += valueIncrease;

                ListBullet.Add(new Bullet(Player, positionPlayer, 1.5f, dir, 1));
            }
            // The sound plays once per volley, not once per bullet.
            QuareMex.ServiceManager.Mng.GetService<AudioManagerBase>().PlaySound("bullet");
        }

        public override void Update(GameTime gameTime)
        {
            timerBullet.Update(gameTime);

            //remover
            for (int c = ListBullet.Count - 1; c >= 0; c--)
            {
                // Iterating backwards lets RemoveAt run without skipping the next bullet. A bullet
                // that dies during its own Update stays in the list until the next frame.
                if (ListBullet[c].IsDead)
                {
                    ListBullet.RemoveAt(c);
                    continue;
                }
                ListBullet[c].Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            for (int c = 0; c < ListBullet.Count; c++)
            {
                ListBullet[c].Draw(gameTime);
            }
        }

        public void Dispose()
        {
            timerBullet.Dispose();
            timerBullet = null;

            this.Player = null;
            for (int c = 0; c < ListBullet.Count; c++) //remover
            {
                ListBullet[c].Dispose();
            }
            ListBullet.Clear();
        }
    }

    public class EventArgsBomb : EventArgs
    {
        public TypeBomb TypeBomb;

        public EventArgsBomb(TypeBomb typeBomb)
        {
            this.TypeBomb = typeBomb;
        }
    }
}
