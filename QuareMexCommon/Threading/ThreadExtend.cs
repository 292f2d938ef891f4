/*
 * Pairs a thread with a caller-supplied tag and a Join flag. ThreadManagerForLoading reads the
 * flag to decide whether to wait right after starting the thread; it defaults to false.
 */
using System.Threading;

namespace QuareMex.Threading
{
    public partial class ThreadExtend
    {        
        public ThreadExtend(Thread thread, object tag) : this(thread, tag, false) { }

        public ThreadExtend(Thread thread, object tag, bool join) 
        {
            this.Thread = thread;
            this.Tag = tag;
            this.Join = join;
        }

        public Thread Thread { get; set; }
        public bool Join { get; set; }
        public object Tag { get; set; }        
    }
}
