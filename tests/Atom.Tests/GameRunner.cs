/*
 * The test assembly is also a program. In the test process, each Run starts `dotnet` on this
 * assembly with ATOM_TEST_RUN naming the test method and the number of that Run call. Main in the
 * child process calls that test method on a new instance. The test's Run calls count up again, and
 * only the call whose number matches plays Game1; the others return at once. The Script component
 * steps through the step functions during the game's own update loop, ends the game, and keeps any
 * exception so the child can rethrow it and exit with a failure code that the parent turns into an
 * assertion. The helpers build steps (Until, Do, Tap, Frames) or read the state of the running
 * game by component type or field name.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Atom.Main;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VirtualPad;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Atom.Tests
{
    /// <summary>
    /// Starts Game1 as Program does, with the virtual pad plugged in, and runs a script: each step is called once
    /// a frame until it returns true; the game exits after the last step. MonoGame runs one game a process, so each
    /// Run of a test starts this assembly again as a program that runs that test up to that Run only.
    /// </summary>
    static class GameRunner
    {
        /// <summary>
        /// The value is "TypeFullName MethodName Index" split on spaces, so the type and method
        /// names must not contain spaces.
        /// </summary>
        const string RunVariable = "ATOM_TEST_RUN";
        static string currentTest;
        /// <summary>
        /// Counts Run calls within the current test; it restarts when Run is called from a
        /// different test method, which works only because tests do not run in parallel.
        /// </summary>
        static int runIndex;

        /// <summary>
        /// Runs only in the parent process; the children started through ProcessStartInfo inherit
        /// the environment, so every Run of this process shares one configuration folder. That is
        /// how a score saved by one child is seen by the next.
        /// </summary>
        static GameRunner()
        {
            // the configuration goes to a folder of the tests, not to the user's
            if (Environment.GetEnvironmentVariable(RunVariable) == null)
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "atom-tests-" + Environment.ProcessId));
        }

        /// <summary>
        /// Without inlining, StackFrame(1) is always the test method that called Run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Run(params Func<Game1, bool>[] steps)
        {
            MethodBase test = new StackFrame(1).GetMethod();
            string id = test.DeclaringType.FullName + " " + test.Name;
            if (id != currentTest)
            {
                currentTest = id;
                runIndex = 0;
            }
            // For example, the second Run in a test gets the index 1; a child started for "... 1"
            // skips Run 0 and plays Run 1.
            string run = id + " " + runIndex++;
            string thisRun = Environment.GetEnvironmentVariable(RunVariable);
            if (thisRun == null)
                RunInProgram(run);
            else if (thisRun == run)
                RunHere(steps);
        }

        static void RunInProgram(string run)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(typeof(GameRunner).Assembly.Location);
            start.Environment[RunVariable] = run;
            using (Process program = Process.Start(start))
            {
                // Stderr is read asynchronously while stdout is read to the end, so neither pipe
                // can fill up and block the child.
                Task<string> error = program.StandardError.ReadToEndAsync();
                string output = program.StandardOutput.ReadToEnd();
                // Waits up to 180 seconds.
                Assert.True(program.WaitForExit(180000), run + " did not end");
                // A non-zero exit fails the test with everything the child wrote, including the
                // exception printed by Main.
                Assert.True(program.ExitCode == 0, output + error.Result);
            }
        }

        /// <summary>
        /// The program of one Run: it calls the test, whose Run of the same number plays the game.
        /// </summary>
        public static int Main()
        {
            // Index 0 is the type name and index 1 the method; the Run number is matched later
            // inside Run.
            string[] run = Environment.GetEnvironmentVariable(RunVariable).Split(' ');
            Type type = typeof(GameRunner).Assembly.GetType(run[0]);
            try
            {
                type.GetMethod(run[1]).Invoke(Activator.CreateInstance(type), null);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }

        static void RunHere(Func<Game1, bool>[] steps)
        {
            using (Game1 game = new Game1())
            {
                // If the pad cannot be attached, the test fails with the pad's own error text.
                Assert.True(VirtualGamePad.Attach(), VirtualGamePad.LastError);
                Script script = new Script(game, steps);
                game.Components.Add(script);
                // Blocks until Script calls Exit.
                game.Run();
                if (script.Error != null)
                    ExceptionDispatchInfo.Capture(script.Error).Throw();
                // A smaller Index means the 60 second deadline stopped the script early.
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

        /// <summary>
        /// Returns the condition unchanged; the name only makes scripts easier to read.
        /// </summary>
        public static Func<Game1, bool> Until(Func<Game1, bool> condition)
        {
            return condition;
        }

        public static Func<Game1, bool> Do(Action<Game1> action)
        {
            // Runs the action once and always moves on to the next step.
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
                // The first call presses the buttons and returns false; the second releases them
                // and returns true, so the buttons are down for exactly the one frame between.
                pressed = !pressed;
                VirtualGamePad.SetButton(buttons, pressed);
                return !pressed;
            };
        }

        public static Func<Game1, bool> Frames(int count)
        {
            int frame = 0;
            // Returns true on the count-th call, so Frames(10) takes ten frames.
            return g => ++frame >= count;
        }

        public static T Field<T>(object owner, string name)
        {
            // Reads public or private instance fields by name; the name must exist on the object's
            // runtime type.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        class Script : GameComponent
        {
            readonly Func<Game1, bool>[] steps;
            /// <summary>
            /// The 60 seconds start when the component is created, before the game starts running.
            /// </summary>
            readonly DateTime deadline = DateTime.Now.AddSeconds(60);
            public int Index;
            public Exception Error;

            public Script(Game game, Func<Game1, bool>[] steps)
                : base(game)
            {
                this.steps = steps;
                // Components update in ascending UpdateOrder, so the script checks each frame
                // after the game's own components.
                UpdateOrder = int.MaxValue - 1;
            }

            public override void Update(GameTime gameTime)
            {
                try
                {
                    // At most one step moves forward each frame; a step is not called again once
                    // the deadline has passed.
                    if (Index < steps.Length && DateTime.Now < deadline && steps[Index]((Game1)Game))
                        Index++;
                    if (Index == steps.Length || DateTime.Now >= deadline)
                        Game.Exit();
                }
                catch (Exception e)
                {
                    // The exception is kept for RunHere rather than thrown into the game loop, and
                    // the game is ended.
                    Error = e;
                    Game.Exit();
                }
            }
        }
    }
}
