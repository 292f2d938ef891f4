using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Atom.Main;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VirtualPad;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Atom.Tests
{
    /// <summary>
    /// Starts Game1 as Program does, on the test's thread, with the virtual pad plugged in, and runs a script:
    /// each step is called once a frame until it returns true. The game exits after the last step.
    /// </summary>
    static class GameRunner
    {
        static GameRunner()
        {
            // the configuration goes to a folder of the tests, not to the user's
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "atom-tests-" + Environment.ProcessId));
        }

        public static void Run(params Func<Game1, bool>[] steps)
        {
            using (Game1 game = new Game1())
            {
                Assert.True(VirtualGamePad.Attach(), VirtualGamePad.LastError);
                Script script = new Script(game, steps);
                game.Components.Add(script);
                try
                {
                    game.Run();
                }
                finally
                {
                    VirtualGamePad.Release();
                }
                if (script.Error != null)
                    ExceptionDispatchInfo.Capture(script.Error).Throw();
                Assert.True(script.Index == steps.Length, "step " + script.Index + " of the script did not happen in time");
            }
        }

        public static bool Running<T>(Game game)
        {
            return game.Components.OfType<T>().Any();
        }

        public static T Screen<T>(Game game)
        {
            return game.Components.OfType<T>().Single();
        }

        public static Func<Game1, bool> Until(Func<Game1, bool> condition)
        {
            return condition;
        }

        public static Func<Game1, bool> Do(Action<Game1> action)
        {
            return g => { action(g); return true; };
        }

        /// <summary>
        /// Presses the buttons for one frame of the game.
        /// </summary>
        public static Func<Game1, bool> Tap(Buttons buttons)
        {
            bool pressed = false;
            return g =>
            {
                pressed = !pressed;
                VirtualGamePad.SetButton(buttons, pressed);
                return !pressed;
            };
        }

        public static Func<Game1, bool> Frames(int count)
        {
            int frame = 0;
            return g => ++frame >= count;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        class Script : GameComponent
        {
            readonly Func<Game1, bool>[] steps;
            readonly DateTime deadline = DateTime.Now.AddSeconds(60);
            public int Index;
            public Exception Error;

            public Script(Game game, Func<Game1, bool>[] steps)
                : base(game)
            {
                this.steps = steps;
                UpdateOrder = int.MaxValue - 1;
            }

            public override void Update(GameTime gameTime)
            {
                try
                {
                    if (Index < steps.Length && DateTime.Now < deadline && steps[Index]((Game1)Game))
                        Index++;
                    if (Index == steps.Length || DateTime.Now >= deadline)
                        Game.Exit();
                }
                catch (Exception e)
                {
                    Error = e;
                    Game.Exit();
                }
            }
        }
    }
}
