/*
 * Drives the game with scripted pad input and checks which screens are running. The first test
 * walks from splash through the start menu, How to play and Highscores, then into play. The second
 * adds a white atom to the start menu's animation and checks that it becomes visible. Run takes
 * its steps in order: waiting for a condition, tapping a button, advancing frames or acting on the
 * game.
 */
using System.Collections.Generic;
using Atom.Components.ComponentGame;
using Atom.Components.ComponentMenu;
using Atom.Enemies.Enemy;
using Atom.Models;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using QuareMex.Common;
using Xunit;
using static Atom.Tests.GameRunner;

namespace Atom.Tests
{
    public class ScreenFlowTests
    {
        [Fact]
        public void SplashMenuHowToHighscoresAndPlay()
        {
            // In the trial menu (Play, Highscores, How to play, Buy, Exit), two DPadDown taps from
            // Play select How to play, and one tap selects Highscores.
            Run(Until(g => Running<MenuSplashScreen>(g)),
                Until(g => Running<MenuStart>(g)),
                Tap(Buttons.DPadDown), Tap(Buttons.DPadDown), Tap(Buttons.A),
                Until(g => Running<MenuHowTo>(g) && !Running<MenuStart>(g)),
                Tap(Buttons.A),
                Until(g => Running<MenuStart>(g)),
                Tap(Buttons.DPadDown), Tap(Buttons.A),
                Until(g => Running<MenuHighScore>(g)),
                Tap(Buttons.Start),
                Until(g => Running<MenuStart>(g)),
                Tap(Buttons.A),
                Until(g => Running<MenuSelectPlayer>(g)),
                Until(g => Running<ComponentManager>(g) && Running<Grid>(g) && Running<PlayerEnemy>(g) && Running<Hub>(g)));
        }

        [Fact]
        public void MenuAnimationDrawsAWhiteAtom()
        {
            // Declared outside the lambdas so the final assertion can read the atom created in the
            // earlier step.
            EnemySingle white = null;
            Run(Until(g => Running<MenuStart>(g)),
                Do(g =>
                {
                    white = new EnemySingle(ColorAtom.White, Vector2.Zero, 2.5f);
                    white.StartTransactionForVisible();
                    // Reaches the menu's private animationMenu and its ListEnemy list by field
                    // name, then queues the atom with a timer so the animation picks it up.
                    Field<List<MyTuple<Timer, EnemyCommon>>>(Field<AnimationMenu>(Screen<MenuStart>(g), "animationMenu"), "ListEnemy")
                        .Add(new MyTuple<Timer, EnemyCommon>(new Timer(0, 5, 0), white));
                }),
                Frames(5),
                Do(g => Assert.True(white.IsVisible())));
        }
    }
}
