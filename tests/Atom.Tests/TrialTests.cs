/*
 * Checks trial-mode behaviour from the start menu. A fresh start is a trial whose menu has Buy,
 * and choosing Buy doesn't end the trial. The trial-expired layer appears once the trial timer
 * runs out. Clearing Guide.IsTrialMode removes Buy from the menu. Private fields of the menu and
 * TimeTrial screens are read by field name.
 */
using System.Linq;
using Atom.Components;
using Atom.Components.ComponentMenu;
using Atom.Main;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using QuareMex.Common;
using QuareMex.Controls;
using QuareMex.Support;
using Xunit;
using static Atom.Tests.GameRunner;

namespace Atom.Tests
{
    public class TrialTests
    {
        static string[] MenuButtons(Game1 game)
        {
            // Returns each button's label in layout order, so assertions check the exact menu
            // order as well as its contents.
            return Field<Texture2dCompositeNew>(Screen<MenuStart>(game), "layout").ListButton.Select(b => b.Font01.Text).ToArray();
        }

        [Fact]
        public void StartedProgramIsATrialWithBuyAndBuyingDoesNotPassIt()
        {
            Run(Until(g => Running<MenuStart>(g)),
                Do(g =>
                {
                    Assert.True(GameManager2D.Instance.IsTrial);
                    Assert.True(Running<TimeTrial>(g));
                    // After this, three DPadDown taps from Play land on Buy; afterwards the game
                    // must still be a trial and still show the start menu.
                    Assert.Equal(new[] { "Play", "Highscores", "How to play", "Buy", "Exit" }, MenuButtons(g));
                }),
                Tap(Buttons.DPadDown), Tap(Buttons.DPadDown), Tap(Buttons.DPadDown), Tap(Buttons.A),
                Frames(5),
                Do(g =>
                {
                    Assert.True(GameManager2D.Instance.IsTrial);
                    Assert.True(Running<MenuStart>(g));
                }));
        }

        [Fact]
        public void TrialExpiredLayerShowsWhenTheTrialTimeRunsOut()
        {
            Run(Until(g => Running<MenuStart>(g)),
                Do(g =>
                {
                    // activeTrial starts false, so the later wait shows that the timer running out
                    // set it.
                    Assert.False(Field<bool>(Screen<TimeTrial>(g), "activeTrial"));
                    // The trial timer is reset so it can run out during the test; the next step
                    // waits until activeTrial turns true.
                    Field<Timer>(Screen<TimeTrial>(g), "timeTrial").Reset(0, 0, 200);
                }),
                Until(g => Field<bool>(Screen<TimeTrial>(g), "activeTrial")),
                Do(g => Assert.Equal("Trial expired", Field<Texture2dCompositeNew>(Screen<TimeTrial>(g), "layer").ListFont[0].Text)));
        }

        [Fact]
        public void PaidGameIsNoTrialAndItsMenuHasNoBuy()
        {
            Run(Until(g => Running<MenuStart>(g)),
                Do(g =>
                {
                    Guide.IsTrialMode = false;
                    // IsTrial is refreshed by hand after Guide.IsTrialMode changes, and the
                    // assertion confirms it now reads false.
                    GameManager2D.Instance.RefreshPropertyIsTrial();
                    Assert.False(GameManager2D.Instance.IsTrial);
                }),
                Tap(Buttons.DPadDown), Tap(Buttons.DPadDown), Tap(Buttons.A),
                Until(g => Running<MenuHowTo>(g)),
                Tap(Buttons.A),
                Until(g => Running<MenuStart>(g)),
                Do(g => Assert.Equal(new[] { "Play", "Highscores", "How to play", "Exit" }, MenuButtons(g))));
        }
    }
}
