using Atom.Components.ComponentGame;
using Atom.Components.ComponentMenu;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Atom.Tests.GameRunner;

namespace Atom.Tests
{
    public class ScreenFlowTests
    {
        [Fact]
        public void SplashMenuHowToHighscoresAndPlay()
        {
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
    }
}
