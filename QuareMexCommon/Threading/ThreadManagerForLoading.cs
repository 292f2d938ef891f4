/*
 * Runs loading work on threads grouped into four categories, A to D, each with a normal list and a
 * final list. AddThreadExtend creates a thread, starts it at once only when asked and only for a
 * normal category, and adds it to the matching list under that list's lock. Each Update, a normal
 * list's unstarted threads are started, those flagged Join are waited on, and finished ones are
 * dropped. The final list gets the same treatment only once its normal list is empty.
 * WaitAllThread instead starts and joins everything, blocking the caller.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;
using QuareMex.Config;
using QuareMex.Support;

namespace QuareMex.Threading
{
    public partial class ThreadManagerForLoading : GameComponentBaseNew
    {
        /// <summary>
        /// Normal threads for each category; these run before the matching final list is touched.
        /// </summary>
        List<ThreadExtend> ListThreadsA;
        List<ThreadExtend> ListThreadsB;
        List<ThreadExtend> ListThreadsC;
        List<ThreadExtend> ListThreadsD;

        /// <summary>
        /// Final threads; Update starts them only after the matching normal list has emptied.
        /// </summary>
        List<ThreadExtend> ListThreadsFinalA;
        List<ThreadExtend> ListThreadsFinalB;
        List<ThreadExtend> ListThreadsFinalC;
        List<ThreadExtend> ListThreadsFinalD;

        #region Constructor

        public ThreadManagerForLoading(Game game)
            : base(game)
        {
            ListThreadsA = new List<ThreadExtend>();
            ListThreadsB = new List<ThreadExtend>();
            ListThreadsC = new List<ThreadExtend>();
            ListThreadsD = new List<ThreadExtend>();
            ListThreadsFinalA = new List<ThreadExtend>();
            ListThreadsFinalB = new List<ThreadExtend>();
            ListThreadsFinalC = new List<ThreadExtend>();
            ListThreadsFinalD = new List<ThreadExtend>();
        }

        #endregion

        #region Methods Public

        /// <summary>
        /// A thread created here is not added to any list, so Update and WaitAllThread never see
        /// it.
        /// </summary>
        public Thread AddThread(ThreadStart threadStart, bool start, bool isbackground)
        {
            Thread thread = new Thread(threadStart);
            thread.IsBackground = isbackground;
            if (start)
                thread.Start();
            return thread;
        }

        /// <summary>
        /// Un thread della categoria: i thread "final" partono quando quelli della loro categoria sono finiti;
        /// un thread da attendere (join) parte nell'Update e il gioco lo aspetta.
        /// </summary>
        public Thread AddThreadExtend(CategoryThread categoryThread, ThreadStart threadStart, bool join, object tag, bool isbackground, bool start)
        {
            // Categories ordered below Afinal count as normal. A final thread is never started
            // here and waits for Update or WaitAllThread.
            Thread thread = AddThread(threadStart, start && categoryThread < CategoryThread.Afinal, isbackground);
            List<ThreadExtend> list = GetList(categoryThread);
            // The same list lock is taken by Update and WaitAllThread, so adding from another
            // thread cannot interleave with their scan of the list.
            lock (list)
                list.Add(new ThreadExtend(thread, tag, join));
            return thread;
        }

        public Thread AddThread(ThreadStart threadStart)
        {
            // Resolves to the isbackground overload, so the thread is started at once as a
            // background thread.
            return this.AddThread(threadStart, true);
        }

        public Thread AddThread(ThreadStart threadStart, bool isbackground)
        {
            return this.AddThread(threadStart, true, isbackground);
        }

        public Thread AddThreadExtend(CategoryThread categoryThread, ThreadStart threadStart)
        {
            // No join, no tag, background, and started at once for normal categories.
            return AddThreadExtend(categoryThread, threadStart, false, null, true, true);
        }

        public Thread AddThreadExtend(CategoryThread categoryThread, ThreadStart threadStart, bool join)
        {
            // A Join thread is not started here. Update starts it and waits for it on the calling
            // thread, blocking that Update until the thread finishes.
            return AddThreadExtend(categoryThread, threadStart, join, null, true, !join);
        }

        public Thread AddThreadExtend(CategoryThread categoryThread, ThreadStart threadStart, bool join, object tag)
        {
            return AddThreadExtend(categoryThread, threadStart, join, tag, true, !join);
        }

        public Thread AddThreadExtend(CategoryThread categoryThread, ThreadStart threadStart, bool join, object tag, bool isbackground)
        {
            return AddThreadExtend(categoryThread, threadStart, join, tag, isbackground, !join);
        }

        /// <summary>
        /// Categories are handled in the order A, B, C, D, and all normal lists come before the
        /// final lists.
        /// </summary>
        public void WaitAllThread()
        {
            WaitAllThreadSub(this.ListThreadsA);
            WaitAllThreadSub(this.ListThreadsB);
            WaitAllThreadSub(this.ListThreadsC);
            WaitAllThreadSub(this.ListThreadsD);
            WaitAllThreadSub(this.ListThreadsFinalA);
            WaitAllThreadSub(this.ListThreadsFinalB);
            WaitAllThreadSub(this.ListThreadsFinalC);
            WaitAllThreadSub(this.ListThreadsFinalD);
        }        

        #endregion        

        #region Methods Private

        private List<ThreadExtend> GetList(CategoryThread categoryThread)
        {
            switch (categoryThread)
            {
                // Any value not listed, A included, maps to the A list.
                case CategoryThread.B: return ListThreadsB;
                case CategoryThread.C: return ListThreadsC;
                case CategoryThread.D: return ListThreadsD;
                case CategoryThread.Afinal: return ListThreadsFinalA;
                case CategoryThread.Bfinal: return ListThreadsFinalB;
                case CategoryThread.Cfinal: return ListThreadsFinalC;
                case CategoryThread.Dfinal: return ListThreadsFinalD;
                default: return ListThreadsA;
            }
        }

        private void WaitAllThreadSub(List<ThreadExtend> list)
        {
            lock (list)
            {
                foreach (ThreadExtend threadExtend in list)
                {
                    // Threads not yet started, final ones included, are started here; every thread
                    // still alive is then joined. The list's lock is held throughout, so adding to
                    // that category waits until this finishes.
                    if (threadExtend.Thread.ThreadState.HasFlag(ThreadState.Unstarted))
                        threadExtend.Thread.Start();
                    if (threadExtend.Thread.IsAlive)
                        threadExtend.Thread.Join();
                }
            }
        }

        private void ProcessListThreads(List<ThreadExtend> list, List<ThreadExtend> listFinal)
        {
            // For example, while list A still has a running thread, FinalA is not touched; on the
            // first Update after that thread ends and is removed, FinalA is started.
            if (StartAndRemoveCompleted(list))
                StartAndRemoveCompleted(listFinal);
        }

        /// <summary>
        /// Avvia i thread non ancora partiti e toglie quelli finiti; torna true se la lista è vuota.
        /// </summary>
        private bool StartAndRemoveCompleted(List<ThreadExtend> list)
        {
            lock (list)
            {
                // The loop walks backward so RemoveAt does not shift items that are still to be
                // visited.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    ThreadExtend threadExtend = list[i];
                    if (threadExtend.Thread.ThreadState.HasFlag(ThreadState.Unstarted))
                    {
                        threadExtend.Thread.Start();
                        // Join blocks the current Update until the thread ends, so it is removed
                        // in this same pass.
                        if (threadExtend.Join)
                            threadExtend.Thread.Join();
                    }
                    // A thread started this frame that is still running stays in the list and is
                    // checked again on later frames.
                    if (!threadExtend.Thread.IsAlive)
                        list.RemoveAt(i);
                }
                // An empty list also returns true, so a category with no normal threads has its
                // final list processed every frame.
                return list.Count == 0;
            }
        }

        #endregion

        #region Component

        public override void Update(GameTime gameTime)
        {
            // The categories are processed one after another in the same frame, and none waits for
            // another category to finish.
            ProcessListThreads(ListThreadsA, ListThreadsFinalA);
            ProcessListThreads(ListThreadsB, ListThreadsFinalB);
            ProcessListThreads(ListThreadsC, ListThreadsFinalC);
            ProcessListThreads(ListThreadsD, ListThreadsFinalD);
            
            base.Update(gameTime);
        }

        #endregion
    }
}
