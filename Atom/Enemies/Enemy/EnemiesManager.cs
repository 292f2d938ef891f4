/*
 * Spawns, updates, draws and removes the enemy atoms, electric walls, electric bonuses and bombs
 * of a game area, pulling new objects from a WaveManager one of each kind per frame. Update runs
 * bombs against enemies first, then prunes and updates each list, then asks the wave manager for
 * new objects and places them at random points away from living players. Draw renders every enemy
 * in five passes by layer, switching to an additive sprite batch for the upper two, before walls,
 * bonuses and bombs. Events from the first player pause and resume the waves and clear the field
 * on death, and an event from the wave manager vetoes spawns above a per-type limit.
 */
using System;
using System.Collections.Generic;

using QuareMex.Support;
using Atom.Models;
using QuareMex.Waves;
using Atom.Enemies.Waves;
using Atom.Models.ElectricLines;
using QuareMex.Component;
using QuareMex.Common;
using FarseerPhysics.Dynamics;
using QuareMex;
using Xna = Microsoft.Xna.Framework;
using XnaGraphics = Microsoft.Xna.Framework.Graphics;

using Atom.Common;
using Atom.Models.Weapons;


namespace Atom.Enemies.Enemy
{
    /// <summary>
    /// Owns the four object lists and the wave manager; the first element of the players array is
    /// the one whose score, position and events drive enemies, bombs and wave pausing.
    /// </summary>
    public class EnemiesManager : BaseUpdateableDrawable, IDisposable
    {
        /// <summary>
        /// Cap on ListEnemy checked after each wave spawn: when the count goes above 60, one enemy
        /// is sent to hide and one hidden enemy is removed.
        /// </summary>
        private int MaxEnemy = 60;
        /// <summary>
        /// Spawn points closer than this to any living player, measured between body positions, are
        /// rejected and drawn again.
        /// </summary>
        private int MinDistancePlayerEnemyBorn = 40;
        /// <summary>
        /// Set when the first player dies; while true and enemies remain, Update hides and removes
        /// every enemy each frame, then clears itself once the list is empty.
        /// </summary>
        private bool RemoveAll = false;

        private WaveManager WaveMng;

        //input variable
        private Player[] Players;
        /// <summary>
        /// Its playable bounds limit the random spawn positions of enemies and bonuses.
        /// </summary>
        private AreaGame AreaGame;

        /// <summary>
        /// Lookup table of (layer step, colour, texture) used for layers 1, 2 and 5; layers 3 and 4
        /// use the shared black and white textures instead.
        /// </summary>
        private List<MyTuple<int, ColorAtom, InfoTexture>> ListItex;
        /// <summary>
        /// Loaded in the constructor; no draw path here reads it.
        /// </summary>
        private InfoTexture itex_step_BlackHole;
        private InfoTexture itex_step_Black;
        private InfoTexture itex_step_White;
        /// <summary>
        /// Drawn on layer 1 between each pair of the three atoms of an AtomTriLinked.
        /// </summary>
        private InfoTexture itex_step_link;
        private InfoTexture itex_step_dead;

        //input variable
        private List<Bomb> ListBombs;


        #region ListProps
        /// <summary>
        /// Enemies on the field, both single atoms and composites; the only list shared with
        /// collision and explosion handlers.
        /// </summary>
        public List<EnemyCommon> ListEnemy { get; private set; }
        public List<ElectricWallCommon> ListElectricWall { get; private set; }
        public List<ElectricBonusCommon> ListBonus { get; private set; } 
        #endregion



        #region Constructor
        public EnemiesManager(AreaGame areaGame, params Player[] players)
        {
            // Lists are created before the player events are hooked, so a handler firing early
            // finds them ready.
            ListEnemy = new List<EnemyCommon>();
            ListElectricWall = new List<ElectricWallCommon>();
            ListBonus = new List<ElectricBonusCommon>();
            ListBombs = new List<Bomb>(10);


            //input variable
            AreaGame = areaGame;
            Players = players;
            // Only Players[0] is subscribed; other players passed in count only for the
            // spawn-distance check.
            Players[0].PlayerIsDead += new EventHandler(EnemiesManager_PlayerIsDead);
            Players[0].PlayerRaiseBomb += new EventHandler<EventArgsBomb>(EnemiesManager_PlayerRaiseBomb);
            Players[0].PlayerIsBorn += new EventHandler(EnemiesManager_PlayerIsBorn);
            

            //textures
            ListItex = new List<MyTuple<int, ColorAtom, InfoTexture>>(30);
            // Step-1 textures, one per colour, used for layer 1 of a single atom.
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




            // Step-2 textures for layer 2; the Violet entry loads the violetDark asset.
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


            // Shared textures for layers 3 and 4: every atom draws the same instance, so its scale
            // is reset before each draw.
            itex_step_Black = new InfoTexture("TEX\\ENEMIES\\atomStep3");
            itex_step_White = new InfoTexture("TEX\\ENEMIES\\atomStep4_white");
            itex_step_BlackHole = new InfoTexture("TEX\\ENEMIES\\blackHole");
            
            itex_step_link = new InfoTexture("TEX\\ENEMIES\\linkAtom", null, null, 5f, 1.5f, null);
            itex_step_dead = new InfoTexture("TEX\\ENEMIES\\isDead");

            // Stored under layer 5, the topmost additive pass, although the assets are named step
            // 4.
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


            #region WAVE
            // Waves start suspended; they resume only when the first player raises PlayerIsBorn.
            WaveMng = new WaveManager(areaGame);
            // Lets this manager veto a spawn the wave manager is about to make when too many
            // enemies of that type are on the field.
            WaveMng.EventWaveCheckEnemy += new EventHandler<EventWaveCheckEnemyArgs>(WaveMng_EventWaveCheckEnemy);
            WaveMng.SuspendWaves(); 
            #endregion
        }
        #endregion

        #region Update
        /// <summary>
        /// Order each frame: bombs hit enemies, dead enemies are removed, walls and bonuses are
        /// pruned, then the wave manager is advanced and may add one of each object kind.
        /// </summary>
        public override void Update(Xna.GameTime gameTime)
        {
            #region BOMBS
            // Backward loop so RemoveAt does not skip the bomb that slides into the removed slot.
            for (int k = ListBombs.Count - 1; k >= 0; k--)
            {
                // A disposed bomb is dropped from the list without being updated or drawn again.
                if (ListBombs[k].IsDisposed)
                    ListBombs.RemoveAt(k);
                else
                {
                    ListBombs[k].Update(gameTime);

                    // Each live bomb tests every enemy not already dead; an enemy inside two bombs
                    // in one frame is hit by both and scores twice.
                    for (int j = 0; j < ListEnemy.Count; j++)
                    {
                        if (!ListEnemy[j].IsDead && ListBombs[k].CheckEnemy(ListEnemy[j].GetPosition()))
                        {
                            ListEnemy[j].ImpattoBomb();
                            ServiceManager.Mng.GetService<EffectDefinition>().RaiseExplosion(ListEnemy[j]);

                            // Score always goes to the first player, including for bombs raised by
                            // AtomCircleExplosive enemies.
                            Players[0].Score += 100;
                        }
                    }
                }    
            }
            #endregion

            #region Enemies

            //DIE ENEMY
            for (int i = ListEnemy.Count - 1; i >= 0; i--)
            {
                // Enemies marked dead, for example by ImpattoBomb above, are disposed and removed
                // here in the same frame, before their update would run.
                if (ListEnemy[i].IsDead)
                {
                    ListEnemy[i].Dispose();
                    ListEnemy.RemoveAt(i);

                    continue;
                }
                              
                // Each living enemy gets the first player's position as its target.
                ListEnemy[i].Update(gameTime, Players[0].Body.Position);
            }
            #endregion


            #region ElectricWalls
            for (int j = ListElectricWall.Count - 1; j >= 0; j--)
            {               
                // A wall whose electric start has ended is disposed and removed; the others are
                // updated.
                if (!ListElectricWall[j].IsStartingElectric())
                {
                    ListElectricWall[j].Dispose();
                    ListElectricWall.RemoveAt(j);
                    continue;
                }
                ListElectricWall[j].Update(gameTime);
            }
            #endregion

            #region LINE BONUS
            for (int k = ListBonus.Count - 1; k >= 0; k--)
            {
                // Bonuses are only removed here once something else has disposed them; the manager
                // does not dispose them in this loop.
                if (ListBonus[k].IsDisposed)
                {
                    ListBonus.RemoveAt(k);
                    continue;
                }
                ListBonus[k].Update(gameTime);
            }
            #endregion

            #region WAVE
            // The wave manager is updated before the Arrange calls so objects it has just produced
            // are taken in the same frame.
            WaveMng.Update(gameTime);
            ArrangeEnemies();
            // Regular bonus first, then the start bonus; each call takes at most one object.
            ArrangeBonus(false);
            ArrangeBonus(true);
            ArrangeElectricWalls();

            #region RemoveAll
            // Runs after the Arrange calls, so any enemy spawned this frame is also hidden while
            // the field is being cleared.
            if (RemoveAll && ListEnemy.Count > 0)
            {
                // False means: mark every visible enemy to hide, then remove every enemy already
                // hidden; repeated each frame until the list is empty.
                RemoveEnemies(false);
                return;
            }
            else if (RemoveAll && ListEnemy.Count == 0)
            {
                // Cleared only once all enemies are gone, ending the clearing passes.
                RemoveAll = false;
            }

            #endregion
            

            #endregion
            
        }
        #endregion

        #region Draw
        /// <summary>
        /// Expects a sprite batch already open on entry; layers 1 to 3 go into it, so every enemy's
        /// lower layers lie beneath any enemy's upper layers.
        /// </summary>
        public override void Draw(Xna.GameTime gameTime)
        {
            for (int i = 0; i < ListEnemy.Count; i++)
            {
                DrawLayerAtom(1, ListEnemy[i], gameTime);
            }

            for (int i = 0; i < ListEnemy.Count; i++)
            {
                DrawLayerAtom(2, ListEnemy[i], gameTime);
            }

            for (int i = 0; i < ListEnemy.Count; i++)
            {
                DrawLayerAtom(3, ListEnemy[i], gameTime);
            }

            // Layers 4 and 5 are drawn in a separate batch with additive blending, so their
            // colours brighten what is below instead of covering it.
            GameManager2D.Instance.EndSpriteBatch();
            GameManager2D.Instance.BeginSpriteBatchWorld(XnaGraphics.SpriteSortMode.Deferred, XnaGraphics.BlendState.Additive);

            for (int i = 0; i < ListEnemy.Count; i++)
            {
                DrawLayerAtom(4, ListEnemy[i], gameTime);
            }
            for (int i = 0; i < ListEnemy.Count; i++)
            {
                DrawLayerAtom(5, ListEnemy[i], gameTime);
            }

            // Walls and bonuses are drawn with no batch opened by this method.
            GameManager2D.Instance.EndSpriteBatch();

            for (int i = 0; i < ListElectricWall.Count; i++)
            {
                ListElectricWall[i].Draw(gameTime);
            }
            for (int i = 0; i < ListBonus.Count; i++)
            {
                ListBonus[i].Draw(gameTime);
            }
            
            // A world batch is opened for the bombs and is left open when Draw returns.
            GameManager2D.Instance.BeginSpriteBatchWorld();
            for (int i = 0; i < ListBombs.Count; i++)
            {
                ListBombs[i].Draw(gameTime);
            }
        }

        /// <summary>
        /// Draws one layer of an enemy; a composite recurses into its atoms so each atom draws the
        /// same layer, and a single atom picks its texture by layer and colour.
        /// </summary>
        private void DrawLayerAtom(int layer, EnemyCommon enemy, Xna.GameTime gameTime)
        {
            if (enemy.Color == ColorAtom.Composite)
            {
                // Composites are recognised by the Composite colour, not by type, before the cast.
                EnemyComposite composite = enemy as EnemyComposite;
                if (layer == 1 && composite is AtomTriLinked)
                {
                    // Link sprite at the midpoint of atoms 0 and 1, rotated along the line between
                    // them; atoms at (0,0) and (10,4) give a link centred at (5,2).
                    itex_step_link.Draw(gameTime, (composite.ListAtom[0].EnemyDefault.Body.Position + composite.ListAtom[1].EnemyDefault.Body.Position) / 2f, World2DExtend.GetRotationFromDistancePoints(composite.ListAtom[0].EnemyDefault.Body.Position, composite.ListAtom[1].EnemyDefault.Body.Position));
                    itex_step_link.Draw(gameTime, (composite.ListAtom[0].EnemyDefault.Body.Position + composite.ListAtom[2].EnemyDefault.Body.Position) / 2f, World2DExtend.GetRotationFromDistancePoints(composite.ListAtom[0].EnemyDefault.Body.Position, composite.ListAtom[2].EnemyDefault.Body.Position));
                    itex_step_link.Draw(gameTime, (composite.ListAtom[1].EnemyDefault.Body.Position + composite.ListAtom[2].EnemyDefault.Body.Position) / 2f, World2DExtend.GetRotationFromDistancePoints(composite.ListAtom[1].EnemyDefault.Body.Position, composite.ListAtom[2].EnemyDefault.Body.Position));
                }
                // After the links, each sub-atom is drawn on the same layer, so links stay under
                // the atoms on layer 1.
                for (int i = 0; i < composite.ListAtom.Count; i++)
                {
                    DrawLayerAtom(layer, composite.ListAtom[i], gameTime);
                }
                return;
            }

            EnemySingle atom = enemy as EnemySingle;
            // An atom with colour None draws nothing on any layer.
            if (atom.Color == ColorAtom.None)
            {
                return;
            }

            if (layer == 3)
            {
                // Scale is set from the atom's size for this layer just before drawing, because
                // the same texture object is reused for every atom.
                itex_step_Black.SetScala(atom.GetSizeTexture(layer));
                itex_step_Black.Draw(gameTime, atom.EnemyDefault.Body.Position, 0, atom.Scala, true);
                return;
            }
            if (layer == 4)
            {
                itex_step_White.SetScala(atom.GetSizeTexture(layer));
                itex_step_White.Draw(gameTime, atom.EnemyDefault.Body.Position, 0, atom.Scala, true);
                return;
            }

            // Layers 1, 2 and 5 look up the colour-specific texture; the search is linear over the
            // table.
            InfoTexture itx = GetInfoTextureCorrect(layer, atom.Color);
            itx.SetScala(atom.GetSizeTexture(layer));
            itx.Draw(gameTime, atom.EnemyDefault.Body.Position, 0, atom.Scala, true);
        } 
        #endregion

        #region Common Functions
        /// <summary>
        /// Returns the first entry matching both layer and colour, or null when the pair is not in
        /// the table.
        /// </summary>
        private InfoTexture GetInfoTextureCorrect(int layer, ColorAtom color)
        {
            for (int i = 0; i < ListItex.Count; i++)
            {
                if (ListItex[i].Item1 == layer && ListItex[i].Item2 == color)
                    return ListItex[i].Item3;
            }
            return null;
        }
        #endregion


        #region Arrange
        /// <summary>
        /// Takes at most one enemy per frame from the wave manager, places it, makes it visible,
        /// wires collisions and special events, then trims the list if it went above MaxEnemy.
        /// </summary>
        private void ArrangeEnemies()
        {
            #region ENEMY
            var obj = WaveMng.GetEnemy();
            if (obj == null)
                return;

            var obj_new = obj as EnemyCommon;

            //setta la posizione corret
            obj_new.ArrangePosition(this.ArrangePosition());

            //transazione
            obj_new.StartTransactionForVisible();
            // Added before the collision hook-up, while still in its visible transition.
            ListEnemy.Add(obj_new);

            //aggiungi gestione collision
            PhysicsDefinition phy = ServiceManager.Mng.GetService<PhysicsDefinition>();
            // A single atom has one physics body; a composite has none of its own, so each
            // sub-atom's body gets the collision handler.
            if (obj_new.EnemyDefault != null)
            {
                obj_new.EnemyDefault.Body.OnCollision += new OnCollisionEventHandler(phy.Body_OnCollision);
            }
            else if (obj_new.ListAtom != null)
            {
                for (int i = 0; i < obj_new.ListAtom.Count; i++)
                {
                    obj_new.ListAtom[i].EnemyDefault.Body.OnCollision += new OnCollisionEventHandler(phy.Body_OnCollision);
                }
            }

            // Only these two types raise events handled here: AtomCircleMom spawns children,
            // AtomCircleExplosive releases a bomb.
            if (obj_new is AtomCircleMom)
            {
                (obj_new as AtomCircleMom).NewEnemy += new EventHandler(EnemiesManager_NewEnemy);
            }
            else if (obj_new is AtomCircleExplosive)
            {
                (obj_new as AtomCircleExplosive).RaiseExplosion += new EventHandler(EnemiesManager_RaiseExplosion);
            }

            #endregion

            //sistemare i nemici in eccesso perchè uno è stato aggiunto
            RemoveEnemies(true);
        }
        /// <summary>
        /// Takes one regular or start bonus from the wave manager, moves its body to a random point
        /// 40 units inside the bounds and away from players, and adds it.
        /// </summary>
        private void ArrangeBonus(bool start)
        {
            object obj = null;
            if (start)
                obj = WaveMng.GetStartBonus();
            else 
                obj = WaveMng.GetBonus();

            if (obj == null)
                return;

            var electric = obj as ElectricBonusCommon;
            electric.Body.Position = ArrangePosition(40);
            ListBonus.Add(electric);
        }
        /// <summary>
        /// Electric walls come from GetStartEnemy and are added without repositioning, keeping
        /// whatever position they were given.
        /// </summary>
        private void ArrangeElectricWalls()
        {
            var wall = WaveMng.GetStartEnemy();
            if(wall == null)
                return;
            ListElectricWall.Add(wall as ElectricWallCommon);
        }

        /// <summary>
        /// With true, acts only when ListEnemy exceeds MaxEnemy: marks the first visible enemy to
        /// hide, then removes the first enemy already hidden and stops; with 61 enemies, one starts
        /// hiding and one finished one goes.
        /// </summary>
        private void RemoveEnemies(bool checkMaxEnemy)
        {
            //sistemare i nemici in eccesso perchè uno è stato aggiunto
            if (!checkMaxEnemy || (checkMaxEnemy && ListEnemy.Count > MaxEnemy))
            {
                #region 1) MARCA DEI NEMICI DA RIMUOVERE
                // When trimming one, the first visible enemy in list order, the oldest one added,
                // is the one sent to hide.
                for (int i = 0; i < ListEnemy.Count; i++)
                {
                    if (ListEnemy[i].IsVisible())
                    {
                        ListEnemy[i].StartTransactionForHide();
                        
                        if (checkMaxEnemy)
                            break;
                    }
                }
                #endregion

                #region 2) TRANSAZIONE DEL ATOM MARCATO
                for (int i = 0; i < ListEnemy.Count; i++)
                {
                    // Only enemies whose hide transition has finished are removed, so one marked
                    // in this call may still be fading and is removed on a later call.
                    if( ListEnemy[i].IsHide())
                    {
                        ListEnemy[i].Dispose();
                        // The index is stepped back after RemoveAt so the next element, now at the
                        // same index, is still checked.
                        ListEnemy.RemoveAt(i--);

                        if (checkMaxEnemy)
                            return;
                    }
                }
                #endregion
            }
        }
        
        private Xna.Vector2 ArrangePosition()
        {
            return ArrangePosition(20f); 
        }
        /// <summary>
        /// Picks random integer coordinates inside the playable rectangle shrunk by margin on each
        /// side, repeating until no living player is within MinDistancePlayerEnemyBorn; with bounds
        /// from -100 to 100 and margin 20, X is drawn between -80 and 80.
        /// </summary>
        private Xna.Vector2 ArrangePosition(float margin)
        {
            Xna.Vector2 posizione = Xna.Vector2.Zero;
            bool again;
            do
            {
                posizione.X = Utility.Random.Next((int)(AreaGame.LeftPlayable.X + margin), (int)(AreaGame.RightPlayable.X - margin));
                posizione.Y = Utility.Random.Next((int)(AreaGame.BottomPlayable.Y + margin), (int)(AreaGame.TopPlayable.Y - margin));

                //controlla che non ci siano player troppo vicini a dove nasce
                again = false;
                for (int i = 0; i < Players.Length; i++)
                {
                    // Null players and players with no lives left are not considered, so their
                    // bodies do not block spawn points.
                    if (Players[i] == null || Players[i].NumberLife <= 0) { continue; }
                    if (Xna.Vector2.Distance(Players[i].Body.Position, posizione) < MinDistancePlayerEnemyBorn)
                    {
                        again = true;
                        break;
                    }
                }
            } while (again); 

            return posizione;
        }
        #endregion

        #region Event
        /// <summary>
        /// Adds a child spawned by an AtomCircleMom: hooks its single body's collisions and starts
        /// its visible transition, at the position the child already has and without the MaxEnemy
        /// trim.
        /// </summary>
        private void EnemiesManager_NewEnemy(object sender, EventArgs e)
        {
            PhysicsDefinition phy = ServiceManager.Mng.GetService<PhysicsDefinition>();
            var enem = sender as EnemyCommon;

            if (enem.EnemyDefault != null)
            {
                enem.EnemyDefault.Body.OnCollision += new OnCollisionEventHandler(phy.Body_OnCollision);
            }

            enem.StartTransactionForVisible();          
            ListEnemy.Add(enem);
        }
        /// <summary>
        /// Places a small bomb at the exploding enemy's position; the bomb loop in Update then hits
        /// nearby enemies and credits the first player.
        /// </summary>
        private void EnemiesManager_RaiseExplosion(object sender, EventArgs e)
        {
            var enem = sender as EnemyCommon;
            ListBombs.Add(new Bomb(TypeBomb.Small, enem.GetPosition()));

            ServiceManager.Mng.GetService<QuareMex.Sounds.AudioManagerBase>().PlaySound("esplosione");
        }

        /// <summary>
        /// Counts enemies on the field whose type matches the requested name and cancels the spawn
        /// when the count has reached MaxNumber; with MaxNumber 3 and three AtomCircleMom present,
        /// the fourth is refused.
        /// </summary>
        private void WaveMng_EventWaveCheckEnemy(object sender, EventWaveCheckEnemyArgs e)
        {
            int count = 0;
            for (int i = 0; i < ListEnemy.Count; i++)
            {
                // Only these four names are counted; any other name leaves count at 0, so such a
                // spawn is cancelled only when MaxNumber is 0 or less.
                if (e.Enemy.Name == "AtomCircle")
                {
                    if (ListEnemy[i] is AtomCircle)
                        count++;
                    
                }
                else if (e.Enemy.Name == "AtomCircleMom")
                {
                    if (ListEnemy[i] is AtomCircleMom)
                        count++;
                }
                else if (e.Enemy.Name == "AtomCircleExplosive")
                {
                    if (ListEnemy[i] is AtomCircleExplosive)
                        count++;
                }
                else if (e.Enemy.Name == "AtomCore")
                {
                    if (ListEnemy[i] is AtomCore)
                        count++;
                }
            }
            if (count >= e.MaxNumber)
                e.Cancel = true;
        }
        #endregion

        #region Event Players
        /// <summary>
        /// A new life resumes the waves suspended at construction or on death.
        /// </summary>
        private void EnemiesManager_PlayerIsBorn(object sender, EventArgs e)
        {
            WaveMng.ContinueWaves();
        }

        /// <summary>
        /// Death stops new spawns and starts the clearing passes in Update.
        /// </summary>
        void EnemiesManager_PlayerIsDead(object sender, EventArgs e)
        {
            WaveMng.SuspendWaves();
            RemoveAll = true;
        }

        void EnemiesManager_PlayerRaiseBomb(object sender, EventArgsBomb e)
        {
            // The bomb is placed at the raising player's body position and hits enemies from the
            // next Update on.
            ListBombs.Add(new Bomb(e.TypeBomb, (sender as Player).Body.Position));
            ServiceManager.Mng.GetService<QuareMex.Sounds.AudioManagerBase>().PlaySound("esplosione");
        }
        #endregion


        /// <summary>
        /// Disposes and clears enemies, walls, bonuses and bombs, then disposes the wave manager
        /// and clears the first player's slot in the shared players array.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < ListEnemy.Count; i++)
            {
                ListEnemy[i].Dispose();
            }
            ListEnemy.Clear();

            for (int i = 0; i < ListElectricWall.Count; i++)
            {
                ListElectricWall[i].Dispose();
            }
            ListElectricWall.Clear();

            for (int i = 0; i < ListBonus.Count; i++)
            {
                ListBonus[i].Dispose();
            }
            ListBonus.Clear();

            for (int i = 0; i < ListBombs.Count; i++)
            {
                ListBombs[i].Dispose();
            }
            ListBombs.Clear();

            WaveMng.Dispose();
            WaveMng = null;

            // The players array was passed in, so this also nulls the first element of the
            // caller's array when it was passed as an array.
            Players[0] = null;
        }
    }
}
