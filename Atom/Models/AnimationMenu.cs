/*
 * Animates a field of randomly placed atoms that fade in and out, as a menu backdrop. Update adds
 * one atom per frame until 150 exist and gives each a random lifetime timer. It advances every
 * atom and timer, retires atoms once their timer has expired and their hide transition has
 * finished, and steps the shared physics world. Draw renders every atom in five stacked passes,
 * taking textures from a table keyed by pass and atom color. Dispose marks the instance so that
 * later Update and Draw calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareMex.Support;
using QuareMex.Component;
using QuareMex.Common;
using Microsoft.Xna.Framework;
using Atom.Enemies.Enemy;

namespace Atom.Models
{
    public class AnimationMenu : BaseUpdateableDrawable, IDisposable
    {
        /// <summary>
        /// Cap on live atoms. Update adds at most one per call, so the backdrop takes at least 150
        /// frames to fill.
        /// </summary>
        const int maxAtom = 150;

        /// <summary>
        /// Each entry pairs an atom's lifetime timer with the atom itself, and both are disposed
        /// together when the entry is removed.
        /// </summary>
        List<MyTuple<Timer, EnemyCommon>> ListEnemy;

        /// <summary>
        /// Each entry holds a draw pass number, an atom color and the texture for that pair. Passes
        /// 1, 2 and 5 each have entries for eleven colors, while passes 3 and 4 use the single
        /// shared textures below.
        /// </summary>
        List<MyTuple<int, ColorAtom, InfoTexture>> ListItex;

        InfoTexture itex_step_BlackHole, itex_step_Black, itex_step_White, itex_step_link, itex_step_dead;

        /// <summary>
        /// Set by Dispose. Update and Draw return at once while it is true.
        /// </summary>
        bool IsDisposed;

        public AnimationMenu()
        {
            ListEnemy = new List<MyTuple<Timer, EnemyCommon>>(100);

            ListItex = new List<MyTuple<int, ColorAtom, InfoTexture>>(30);

            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.Blue, new InfoTexture("TEX\\ENEMIES\\atomStep1_blue")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.Green, new InfoTexture("TEX\\ENEMIES\\atomStep1_green")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.Red, new InfoTexture("TEX\\ENEMIES\\atomStep1_red")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.Violet, new InfoTexture("TEX\\ENEMIES\\atomStep1_violet")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.Gray, new InfoTexture("TEX\\ENEMIES\\atomStep1_gray")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.Orange, new InfoTexture("TEX\\ENEMIES\\atomStep1_orange")));

            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.DarkBlue, new InfoTexture("TEX\\ENEMIES\\atomStep1_darkBlue")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.DarkGray, new InfoTexture("TEX\\ENEMIES\\atomStep1_darkGray")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.DarkGreen, new InfoTexture("TEX\\ENEMIES\\atomStep1_darkGreen")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.DarkRed, new InfoTexture("TEX\\ENEMIES\\atomStep1_darkRed")));

            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(1, ColorAtom.White, new InfoTexture("TEX\\ENEMIES\\atomStep1_white")));



            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.Blue, new InfoTexture("TEX\\ENEMIES\\atomStep2_blue")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.Green, new InfoTexture("TEX\\ENEMIES\\atomStep2_green")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.Red, new InfoTexture("TEX\\ENEMIES\\atomStep2_red")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.Violet, new InfoTexture("TEX\\ENEMIES\\atomStep2_violetDark")));

            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.DarkBlue, new InfoTexture("TEX\\ENEMIES\\atomStep2_darkBlue")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.DarkGray, new InfoTexture("TEX\\ENEMIES\\atomStep2_darkGray")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.DarkGreen, new InfoTexture("TEX\\ENEMIES\\atomStep2_darkGreen")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.DarkRed, new InfoTexture("TEX\\ENEMIES\\atomStep2_darkRed")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.Gray, new InfoTexture("TEX\\ENEMIES\\atomStep2_gray")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.Orange, new InfoTexture("TEX\\ENEMIES\\atomStep2_orange")));

            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(2, ColorAtom.White, new InfoTexture("TEX\\ENEMIES\\atomStep2_white")));
            
            
            itex_step_Black = new InfoTexture("TEX\\ENEMIES\\atomStep3");

            itex_step_White = new InfoTexture("TEX\\ENEMIES\\atomStep4_white");

            itex_step_BlackHole = new InfoTexture("TEX\\ENEMIES\\blackHole");
            
            itex_step_link = new InfoTexture("TEX\\ENEMIES\\linkAtom", null, null, 5, 1.5f, null);

            itex_step_dead = new InfoTexture("TEX\\ENEMIES\\isDead");

            // Pass 5 uses the atomStep4 color textures, which are drawn in the additive batch
            // after the shared white pass.
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.Blue, new InfoTexture("TEX\\ENEMIES\\atomStep4_blue")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.Green, new InfoTexture("TEX\\ENEMIES\\atomStep4_green")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.Red, new InfoTexture("TEX\\ENEMIES\\atomStep4_red")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.Violet, new InfoTexture("TEX\\ENEMIES\\atomStep4_violet")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.DarkBlue, new InfoTexture("TEX\\ENEMIES\\atomStep4_darkBlue")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.DarkGray, new InfoTexture("TEX\\ENEMIES\\atomStep4_darkGray")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.DarkGreen, new InfoTexture("TEX\\ENEMIES\\atomStep4_darkGreen")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.DarkRed, new InfoTexture("TEX\\ENEMIES\\atomStep4_darkRed")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.Gray, new InfoTexture("TEX\\ENEMIES\\atomStep4_gray")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.Orange, new InfoTexture("TEX\\ENEMIES\\atomStep4_orange")));
            ListItex.Add(new MyTuple<int, ColorAtom, InfoTexture>(5, ColorAtom.White, new InfoTexture("TEX\\ENEMIES\\atomStep4_white")));
        }

        public override void Update(GameTime gameTime)
        {
            if (IsDisposed)
            {
                return;
            }
            if (ListEnemy.Count < maxAtom)
            {
                // The lifetime is the third timer part, a random value from 2000 up to but not
                // including 6000. The position is random within the current world viewport, and
                // the atom starts fading in at once.
                MyTuple<Timer, EnemyCommon> enemy = new MyTuple<Timer, EnemyCommon>(new Timer(0, 0,
                    Utility.Random.Next(2000, 6000)), new AtomRandomShow());

                enemy.Item2.EnemyDefault.Body.Position = 
                    new Vector2(Utility.RandomBetween(Utility.CurrentLeftViewportWorld(), Utility.CurrentRightViewportWorld()),
                    Utility.RandomBetween(Utility.CurrentBottomViewportWorld(), Utility.CurrentUpViewportWorld()));

                enemy.Item2.StartTransactionForVisible();

                ListEnemy.Add(enemy);
            }

            // All timers and atoms advance before any removal, so an atom created this frame is
            // also updated this frame.
            for (int c = 0; c < ListEnemy.Count; c++)
            {
                ListEnemy[c].Item1.Update(gameTime);
                ListEnemy[c].Item2.Update(gameTime, Vector2.Zero);
            }

            // Walking backwards keeps indices valid across RemoveAt. An expired atom goes through
            // two stages: while it is Visible it is told to start hiding, and on a later frame,
            // once its state reads Hide, it and its timer are disposed and removed. In any other
            // state it is left alone until the transition ends.
            for (int c = ListEnemy.Count - 1; c >= 0; c--)
            {
                if (ListEnemy[c].Item1.IsZero())
                {
                    if (ListEnemy[c].Item2.GetState() == StateEnemy.Visible)
                    {
                        ListEnemy[c].Item2.StartTransactionForHide();
                    }
                    else if (ListEnemy[c].Item2.GetState() == StateEnemy.Hide)
                    {
                        ListEnemy[c].Item1.Dispose();
                        ListEnemy[c].Item2.Dispose();
                        ListEnemy[c].Item1 = null;
                        ListEnemy[c].Item2 = null;
                        ListEnemy.RemoveAt(c);
                    }
                }
            }

            // Steps the physics world that holds the atom bodies, after the atoms have been
            // updated.
            GameManager2D.Instance.PhysicsManager.UpdateWorld(gameTime);

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (IsDisposed)
            {
                return;
            }
            // Each pass runs over every atom before the next pass begins, so within a batch the
            // sprites are submitted grouped by pass.
            GameManager2D.Instance.BeginSpriteBatchWorld();

            for (int c = 0; c < ListEnemy.Count; c++)
            {
                DrawLayerAtom(1, ListEnemy[c].Item2, gameTime);
            }
            for (int c = 0; c < ListEnemy.Count; c++)
            {
                DrawLayerAtom(2, ListEnemy[c].Item2, gameTime);
            }
            for (int c = 0; c < ListEnemy.Count; c++)
            {
                DrawLayerAtom(3, ListEnemy[c].Item2, gameTime);
            }

            GameManager2D.Instance.EndSpriteBatch();

            // Passes 4 and 5 are drawn in a second batch with additive blending, so they brighten
            // what passes 1 to 3 left beneath them.
            GameManager2D.Instance.BeginSpriteBatchWorld(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, Microsoft.Xna.Framework.Graphics.BlendState.Additive);

            for (int c = 0; c < ListEnemy.Count; c++)
            {
                DrawLayerAtom(4, ListEnemy[c].Item2, gameTime);
            }
            for (int c = 0; c < ListEnemy.Count; c++)
            {
                DrawLayerAtom(5, ListEnemy[c].Item2, gameTime);
            }

            GameManager2D.Instance.EndSpriteBatch();
        }

        /// <summary>
        /// Sets the chosen texture's scale from the size the atom reports for this pass, then draws
        /// it at the atom's body position with the atom's Scala. Atoms whose color is None are
        /// skipped in every pass.
        /// </summary>
        private void DrawLayerAtom(int layer, EnemyCommon enemy, GameTime gameTime)
        {
            EnemySingle atom = enemy as EnemySingle;

            if (atom.Color == ColorAtom.None)
            {
                return;
            }

            if (layer == 3) //escuro
            {
                itex_step_Black.SetScala(atom.GetSizeTexture(layer));
                itex_step_Black.Draw(gameTime, atom.EnemyDefault.Body.Position, 0, atom.Scala, true);
            }
            else if (layer == 4) //white
            {
                itex_step_White.SetScala(atom.GetSizeTexture(layer));
                itex_step_White.Draw(gameTime, atom.EnemyDefault.Body.Position, 0, atom.Scala, true);
            }
            else //layer 1, 2, 5
            {
                // Looks up the texture by pass and color, which finds an entry for any of the
                // eleven colors in the table.
                InfoTexture info = GetInfoTextureCorrect(layer, atom.Color);

                info.SetScala(atom.GetSizeTexture(layer));
                info.Draw(gameTime, atom.EnemyDefault.Body.Position, 0, atom.Scala, true);
            }
        }

        /// <summary>
        /// Linear search for the first entry whose pass and color both match, returning null when
        /// none does. It scans up to 33 entries per atom, per pass, each frame.
        /// </summary>
        InfoTexture GetInfoTextureCorrect(int layer, ColorAtom color)
        {
            for (int c = 0; c < ListItex.Count; c++)
            {
                if(ListItex[c].Item1 == layer && ListItex[c].Item2 == color)
                {
                    return ListItex[c].Item3;
                }
            }
            return null;
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            // Setting the flag first turns Update and Draw into no-ops from here on, and a second
            // Dispose returns early.
            IsDisposed = true;

            ListItex.Clear();

            for (int c = 0; c < ListEnemy.Count; c++)
            {
                ListEnemy[c].Item1.Dispose();
                ListEnemy[c].Item2.Dispose();
                ListEnemy[c].Item1 = null;
                ListEnemy[c].Item2 = null;
            }

            ListEnemy.Clear();
        }
    }
}
