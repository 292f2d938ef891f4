/*
 * Assigns Farseer collision categories and masks to game bodies and resolves their contacts.
 * SetPhysicsProperty is called per body, either with a category (only Wall is handled) or with the
 * game model, which it stores in UserData and uses to pick the category, mask and body flags.
 * Walls, electric walls and electric bonuses also get Body_OnCollision attached. Body_OnCollision
 * tests the colliding pair against each model combination in a fixed order and applies the game
 * effect: damage, death, score, bonus pickup, explosion or sound. It returns false for every
 * handled pair except bonus against wall, so the engine ignores those contacts.
 */
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Common;
using static QuareMex.ServiceManager;
using Microsoft.Xna.Framework;
using Atom.Enemies.Enemy;
using Atom.Models;
using Atom.Models.ElectricLines;
using Atom.Models.Weapons;
using QuareMex.Physics2dDefinition;
using QuareMex.Common;

namespace Atom.Common
{
    public class PhysicsDefinition : PhysicsDefinitionBase
    {
        /// <summary>
        /// Farseer only lets two fixtures touch when each one's CollidesWith contains the other's
        /// CollisionCategories, so every pairing below has to appear on both sides.
        /// </summary>
        public static Category Wall = Category.Cat1;
        public static Category LineAtom = Category.Cat2;
        public static Category Player = Category.Cat3; 
        public static Category EnemyCommon = Category.Cat4;
        public static Category EnemyCollide = Category.Cat5;
        public static Category Bullet = Category.Cat6;
        public static Category NoCollide = Category.Cat7;
        public static Category ElectricWall = Category.Cat8;
        public static Category ElectricBonus = Category.Cat9;

        public override void SetPhysicsProperty(Body body, Category category)
        {
            if (body == null)
                return;
            // Only Wall is configured here; null bodies and any other category return without
            // touching the body.
            if (category ==Wall)
            {
                body.CollisionCategories = Wall;
                // Walls block players, both enemy kinds, bullets, electric walls and bonuses, and
                // give those contacts a restitution of 0.3.
                body.CollidesWith = Player | EnemyCommon | EnemyCollide | Bullet | ElectricWall | ElectricBonus;
                body.Restitution = 0.3f;
                body.OnCollision += Body_OnCollision;
                return;
            }
            else
                return;
        }

        /// <summary>
        /// The model's runtime type picks the setup, and the model is stored in the body's
        /// UserData. A model of none of these types leaves the body as it was.
        /// </summary>
        public override void SetPhysicsProperty(Body body, object model, object tag)
        {
            if (body == null)
                return;
            if (model is Bullet)
            {

                body.UserData = model;
                body.CollisionCategories = Bullet;
                body.CollidesWith = EnemyCollide | EnemyCommon | Wall | LineAtom | ElectricWall | ElectricBonus;
                // IsBullet turns on Farseer's continuous collision, so fast bullets do not tunnel
                // through thin bodies.
                body.IsBullet = true;
                body.IgnoreGravity = true;
                return;
            }
            else if (model is ElectricWallCommon)
            {
                body.UserData = model;
                body.CollisionCategories = ElectricWall;
                body.CollidesWith = Wall|Player|Bullet;
                // The electric wall never sleeps and is kinematic, so code moves it rather than
                // forces. It also starts disabled, so it takes part in no collisions until it is
                // enabled.
                body.SleepingAllowed = false;
                body.BodyType = BodyType.Kinematic;
                body.Enabled = false;
                body.IgnoreGravity = true;
                body.OnCollision += Body_OnCollision;
                return;
            }
            else if (model is ElectricBonusCommon)
            {
                body.UserData = model;
                body.CollisionCategories = ElectricBonus;
                // Unlike bullets or players, bonuses also collide with each other.
                body.CollidesWith = Wall | Player | Bullet | ElectricBonus;
                body.OnCollision += Body_OnCollision;
                return;
            }
            else if (model is EnemyCommon)
            {
                body.UserData = model;
                // tag must be a boxed bool here, or the cast throws. false gives EnemyCommon,
                // which does not collide with other enemies. true gives EnemyCollide, which also
                // collides with other EnemyCollide bodies.
                if (!(bool)tag)
                {
                    body.CollisionCategories = EnemyCommon;
                    body.CollidesWith = Wall | LineAtom | Player | Bullet | ElectricWall;
                }
                else
                {
                    body.CollisionCategories = EnemyCollide;
                    body.CollidesWith = Wall | LineAtom | Player | EnemyCollide | Bullet | ElectricWall;
                }
                return;
            }
            else if (model is Player)
            {
                body.UserData = model;
                body.CollisionCategories = Player;
                body.CollidesWith = Wall | ElectricWall|ElectricBonus|EnemyCommon|EnemyCollide;
                // Players are dynamic, so forces and contacts move them. No collision handler is
                // attached to them here.
                body.BodyType = BodyType.Dynamic;
            }
        }

        /// <summary>
        /// Branches are tested in order and the first match wins, so a pair is handled at most
        /// once. Returning false makes Farseer drop this contact and the bodies pass through.
        /// Returning true keeps the normal physical response.
        /// </summary>
        public override bool Body_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            
            if (CheckModels<ElectricBonusCommon, Bullet>(fixtureA, fixtureB))
            {
                // Item1 of the contact result is passed to the bullet as the hit normal.
                MyTuple<Vector2, FixedArray2< Vector2>> normal = GetNormalAndPointsContact(contact);
                Bullet bullet = GetModel<Bullet>(fixtureA, fixtureB);
                bullet.ImpattoBullet(normal.Item1);
                return false;
                 
            }
            // A bonus against a wall gets an extra push along the contact normal, scaled by 20000.
            // It then falls through to return true, so it still bounces off the wall.
            if (CheckModelsForceOrder<ElectricBonusCommon>(fixtureA, fixtureB,Wall))
            {
                MyTuple<Vector2,FixedArray2< Vector2>> normal = GetNormalAndPointsContact(contact);
                GetModel<ElectricBonusCommon>(fixtureA, fixtureB).Body.ApplyForce(normal.Item1 * 20000);
            }
            else if (CheckModels<ElectricBonusCommon, Player>(fixtureA, fixtureB))
            {
                MyTuple<Vector2, FixedArray2<Vector2>> normal = GetNormalAndPointsContact(contact);
                Player player = GetModel<Player>(fixtureA, fixtureB);
                ElectricBonusCommon bonus = GetModel<ElectricBonusCommon>(fixtureA, fixtureB);
                // On pickup the bonus is handed to the player, an explosion and a sound are raised
                // at the contact, and the bonus is disposed.
                player.SetBonus(bonus);
                Mng.GetService<EffectDefinition>().RaiseExplosion(normal);
                Mng.GetService<QuareMex.Sounds.AudioManagerBase>().PlaySound("esplosione2");
                bonus.Dispose();
                return false;
            }
            else if (CheckModels<ElectricWallCommon,Bullet>(fixtureA,fixtureB)) 
            {
                MyTuple<Vector2,FixedArray2< Vector2>> normal = GetNormalAndPointsContact(contact);
                Bullet bullet = GetModel<Bullet>(fixtureA, fixtureB);
                bullet.ImpattoBullet(normal.Item1);
                return false;
            }
            else if (CheckModelsForceOrder<ElectricWallCommon,EnemyCommon>(fixtureA, fixtureB))
            {
                MyTuple<Vector2,FixedArray2< Vector2>> normal = GetNormalAndPointsContact(contact);
                EnemyCommon enemy = GetModel<EnemyCommon>(fixtureA, fixtureB);
                var body = GetBody< EnemyCommon>(fixtureA, fixtureB);

                // Each contact callback deals 100 damage. Dead enemies are skipped, so the
                // explosion is raised only by the hit that kills. Example: Life 250 goes to 150,
                // then 50, then -50, and dies on the third contact.
                if (!enemy.IsDead)
                {
                    enemy.Impatto(100, body);
                    if (enemy.IsDead)
                    {
                        Mng.GetService<EffectDefinition>().RaiseExplosion(enemy);
                    }
                }
                return false;
            }
            else if (CheckModels<ElectricWallCommon,Player>(fixtureA,fixtureB))
            {
                Player player = GetModel<Player>(fixtureA, fixtureB);
                // Only a player in the Live state is killed; in any other state the contact is
                // simply dropped.
                if (player.StatePlayer == StatePlayer.Live)
                {
                    player.IsDead();
                }
                return false;
            }
            else if (CheckModels<Bullet>(fixtureA,fixtureB,Wall))
            {
                MyTuple<Vector2, FixedArray2<Vector2>> normal = GetNormalAndPointsContact(contact);
                Bullet bullet = GetModel<Bullet>(fixtureA, fixtureB);
                bullet.ImpattoBullet(normal.Item1);
                return false;
            }
            else if (CheckModels< EnemyCommon, Bullet>(fixtureA, fixtureB))
            {
                Bullet bullet = GetModel<Bullet>(fixtureA, fixtureB);
                EnemyCommon enemy = GetModel<EnemyCommon>(fixtureA, fixtureB);
                var body = GetBody< EnemyCommon>(fixtureA, fixtureB);

                // A dead enemy no longer stops bullets: the contact is dropped and no damage or
                // score is given.
                if (enemy.IsDead)
                    return false;

                MyTuple<Vector2, FixedArray2<Vector2>> normal = GetNormalAndPointsContact(contact);
                bullet.ImpattoBullet(normal.Item1);
                // Damage is the bullet's Power. With Life 150 and Power 100, the first hit leaves
                // 50. The second leaves -50, kills the enemy, raises the explosion and adds 100 to
                // the score of the bullet's player.
                if (!enemy.IsDead)
                    enemy.Impatto(bullet.Power, body);
                if (enemy.IsDead)
                {
                    Mng.GetService<EffectDefinition>().RaiseExplosion(enemy);
                }
                if (enemy.IsDead)
                {
                    bullet.Player.Score += 100;
                }
                return false;
            }
            else if (CheckModels< EnemyCommon, Player>(fixtureA, fixtureB))
            {

                MyTuple<Vector2, FixedArray2<Vector2>> normal = GetNormalAndPointsContact(contact);
                Player player = GetModel<Player>(fixtureA, fixtureB);
                EnemyCommon enemy = GetModel<EnemyCommon>(fixtureA, fixtureB);

                // With a live player, a living enemy kills the player, the player gains 100
                // points, and ImpattoBomb destroys the enemy outright with an explosion. If the
                // enemy was already dead, the player survives but still gains the 100 points and
                // the explosion is raised.
                if (player.StatePlayer == StatePlayer.Live)
                {
                    if(!enemy.IsDead)
                        player.IsDead();
                    player.Score += 100;
                    if (!enemy.IsDead)
                    {
                        enemy.ImpattoBomb();
                    }
                    if (enemy.IsDead)
                    {
                        Mng.GetService<EffectDefinition>().RaiseExplosion(enemy);
                    }
                }
                return false;
            }
            

            // Any pair not matched above, such as a player or enemy against a wall, keeps its
            // ordinary physical contact.
            return true;
        }
    }
}
