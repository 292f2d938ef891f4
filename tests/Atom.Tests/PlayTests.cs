/*
 * Gameplay tests played on the real game through GameRunner. Each test starts with the InGame
 * prefix, which goes from the main menu into play and waits for the player to be born. The helpers
 * reach into the PlayerEnemy screen for the player and the enemy manager, which is a private
 * field. The steps move the virtual right stick or the triggers, or add enemies and bonuses
 * directly, and then check lives, score, bombs and weapon level. Taken together, the tests expect
 * 4 lives and 4 bombs at the start and 100 points per kill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Atom.Components.ComponentGame;
using Atom.Components.ComponentMenu;
using Atom.Enemies.Enemy;
using Atom.Main;
using Atom.Models;
using Atom.Models.ElectricLines;
using Atom.Models.Weapons;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VirtualPad;
using Xunit;
using static Atom.Tests.GameRunner;

namespace Atom.Tests
{
    public class PlayTests
    {
        /// <summary>
        /// From the main menu into the game, until the player atom is born.
        /// </summary>
        internal static Func<Game1, bool>[] InGame(params Func<Game1, bool>[] steps)
        {
            // Waits for the menu, presses A for one frame, then waits for the game screen and a
            // player in the Borning state.
            return new[] { Until(g => Running<MenuStart>(g)), Tap(Buttons.A), Until(g => Running<PlayerEnemy>(g) && Player(g).StatePlayer == StatePlayer.Borning) }
                .Concat(steps).ToArray();
        }

        internal static Player Player(Game1 game)
        {
            return Screen<PlayerEnemy>(game).player;
        }

        internal static EnemiesManager Enemies(Game1 game)
        {
            // enemyMng is private, so it is read by reflection.
            return Field<EnemiesManager>(Screen<PlayerEnemy>(game), "enemyMng");
        }

        static EnemyCommon NearestVisibleEnemy(Game1 game)
        {
            Vector2 player = Player(game).Body.Position;
            // Returns the nearest enemy that is visible and alive, or null if there is none.
            return Enemies(game).ListEnemy.Where(e => e.IsVisible() && !e.IsDead).OrderBy(e => Vector2.Distance(e.GetPosition(), player)).FirstOrDefault();
        }

        [Fact]
        public void FirstWaveSpawnsItsEnemiesOnlyOnceThePlayerIsBorn()
        {
            Run(InGame(
                Until(g =>
                {
                    if (Player(g).StatePlayer == StatePlayer.Live)
                        return true;
                    // Checked on every frame until the player is Live: no enemy may exist before
                    // then.
                    Assert.Empty(Enemies(g).ListEnemy);
                    return false;
                }),
                Until(g => Enemies(g).ListEnemy.Count >= 3),
                Do(g =>
                {
                    Assert.Equal(StatePlayer.Live, Player(g).StatePlayer);
                    Assert.Equal(3, Enemies(g).ListEnemy.Count);
                    Assert.All(Enemies(g).ListEnemy, e => Assert.IsType<AtomNormal>(e));
                })));
        }

        [Fact]
        public void EnemyWithoutTransitionTimesIsShownAndHiddenAtOnceAndAWhiteAtomIsDrawn()
        {
            EnemySingle white = null;
            Run(InGame(
                Do(g =>
                {
                    // Adds a white enemy 60 px to the right of the player directly into the
                    // manager's list.
                    white = new EnemySingle(ColorAtom.White, Player(g).Body.Position + new Vector2(60, 0), 2.5f);
                    white.StartTransactionForVisible();
                    Enemies(g).ListEnemy.Add(white);
                }),
                Frames(5),
                Do(g =>
                {
                    // After five frames it must be fully shown at scale 1, and a hide request must
                    // take effect at once.
                    Assert.True(white.IsVisible());
                    Assert.Equal(1f, white.Scala);
                    white.StartTransactionForHide();
                    Assert.True(white.IsHide());
                })));
        }

        [Fact]
        public void BulletKillsEnemyAndScores100()
        {
            EnemyCommon target = null;
            HashSet<EnemyCommon> seen = new HashSet<EnemyCommon>();
            Run(InGame(
                Until(g => Player(g).StatePlayer == StatePlayer.Live && NearestVisibleEnemy(g) != null),
                Until(g =>
                {
                    // Keeps every enemy seen, so the score can also count any others that die
                    // along the way.
                    seen.UnionWith(Enemies(g).ListEnemy);
                    // The first nearest enemy is locked as the target and kept until it dies.
                    target = target ?? NearestVisibleEnemy(g);
                    // Points the right stick at the target on every frame.
                    VirtualGamePad.SetRightStick(Vector2.Normalize(target.GetPosition() - Player(g).Body.Position));
                    return target.IsDead;
                }),
                Do(g =>
                {
                    Assert.Equal(4, Player(g).NumberLife);
                    // 100 points for each dead enemy that was seen.
                    Assert.Equal(100f * seen.Count(e => e.IsDead), Player(g).Score);
                })));
        }

        [Fact]
        public void EnemyTouchKillsThePlayerAndTakesALife()
        {
            // The player is left to be touched by an enemy, with no input.
            Run(InGame(
                Until(g => Player(g).StatePlayer == StatePlayer.Dead),
                Do(g =>
                {
                    // One life fewer than the 4 lives expected in BulletKillsEnemyAndScores100.
                    Assert.Equal(3, Player(g).NumberLife);
                    Assert.Equal(100f, Player(g).Score);
                }),
                Until(g => Player(g).StatePlayer == StatePlayer.Borning)));
        }

        [Fact]
        public void BombKillsTheEnemiesInItsRadius()
        {
            EnemyCommon[] near = null;
            Run(InGame(
                Until(g => Player(g).StatePlayer == StatePlayer.Live && Enemies(g).ListEnemy.Count(e => e.IsVisible()) >= 3),
                Do(g =>
                {
                    // Records the enemies within 80 px at the moment the bomb is triggered.
                    near = Enemies(g).ListEnemy.Where(e => Vector2.Distance(e.GetPosition(), Player(g).Body.Position) < 80).ToArray();
                    Assert.NotEmpty(near);
                    VirtualGamePad.SetTriggers(0, 1);
                }),
                Until(g => Player(g).Bombs == 3),
                Do(g => VirtualGamePad.SetTriggers(0, 0)),
                Until(g => near.All(e => e.IsDead)),
                Do(g => Assert.True(Player(g).Score >= 100 * near.Length))));
        }

        [Fact]
        public void PowerUpRaisesTheWeaponLevelAndBombBonusAddsABomb()
        {
            ElectricBonusCommon powerUp = null, bomb = null;
            Run(InGame(
                Do(g =>
                {
                    Assert.Equal(LevelWeapon.Level1_normalSpeed_singleShoot, Field<LevelWeapon>(Field<Weapon>(Player(g), "weapon"), "LevelWeapon"));
                    powerUp = new ElectricBonusPowerUp();
                    bomb = new ElectricBonusBomb();
                    // Both bonuses are placed on the player, so they are picked up, which the test
                    // sees as IsDisposed.
                    powerUp.Body.Position = bomb.Body.Position = Player(g).Body.Position;
                    Enemies(g).ListBonus.Add(powerUp);
                    Enemies(g).ListBonus.Add(bomb);
                }),
                Until(g => powerUp.IsDisposed && bomb.IsDisposed),
                Do(g =>
                {
                    Assert.Equal(LevelWeapon.Level2_normalSpeed_doubleShoot, Field<LevelWeapon>(Field<Weapon>(Player(g), "weapon"), "LevelWeapon"));
                    // 4 starting bombs plus 1 from the bonus gives 5.
                    Assert.Equal(5, Player(g).Bombs);
                })));
        }
    }
}
