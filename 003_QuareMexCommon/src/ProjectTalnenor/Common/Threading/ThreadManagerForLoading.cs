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
        List<ThreadExtend> ListThreadsA;
        List<ThreadExtend> ListThreadsB;
        List<ThreadExtend> ListThreadsC;
        List<ThreadExtend> ListThreadsD;

        List<ThreadExtend> ListThreadsFinalA;
        List<ThreadExtend> ListThreadsFinalB;
        List<ThreadExtend> ListThreadsFinalC;
        List<ThreadExtend> ListThreadsFinalD;

        #region Methods Public

        public Thread AddThread(ThreadStart threadStart)
        {
            return this.AddThread(threadStart, true);
        }

        public Thread AddThread(ThreadStart threadStart, bool isbackground)
        {
            return this.AddThread(threadStart, true, isbackground);
        }

        public Thread AddThreadExtend(CategoryThread categoryThread, ThreadStart threadStart)
        {
            return AddThreadExtend(categoryThread, threadStart, false, null, true, true);
        }

        public Thread AddThreadExtend(CategoryThread categoryThread, ThreadStart threadStart, bool join)
        {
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

        #region Component

        public override void Update(GameTime gameTime)
        {
            ProcessListThreads(ListThreadsA, ListThreadsFinalA);
            ProcessListThreads(ListThreadsB, ListThreadsFinalB);
            ProcessListThreads(ListThreadsC, ListThreadsFinalC);
            ProcessListThreads(ListThreadsD, ListThreadsFinalD);
            
            base.Update(gameTime);
        }

        #endregion
    }
}
