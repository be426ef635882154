// Stand-in for the host program: the automation helpers of torneTec.Common.Automation (automation flag and STA call marshalling).
using System;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Marks the current thread as running an automation call while an instance made with
    /// <c>true</c> is alive. Instances nest: the thread counts as automated until the last one is
    /// disposed. An instance made with <c>false</c> does not count.
    /// </summary>
    public class AutomationFlag : IDisposable
    {
        [ThreadStatic]
        private static int s_depth;

        private bool m_counted;

        public AutomationFlag(bool automated)
        {
            if (automated)
            {
                s_depth++;
                m_counted = true;
            }
        }

        public static bool IsAutomated
        {
            get { return s_depth > 0; }
        }

        public void Dispose()
        {
            if (m_counted)
            {
                m_counted = false;
                s_depth--;
            }
        }
    }

    /// <summary>
    /// Remembers the thread that created it. The host marshals calls from other threads to that
    /// thread; the stand-in runs the delegate on the calling thread.
    /// </summary>
    public class STAInvoker
    {
        public delegate TR STACallWrapper<TR>();

        public delegate TR STACallWrapper<TR, T1>(T1 arg1);

        public delegate TR STACallWrapper<TR, T1, T2>(T1 arg1, T2 arg2);

        public delegate void STACallWrapperVoid();

        public delegate void STACallWrapperVoid<T1>(T1 arg1);

        public delegate void STACallWrapperVoid<T1, T2>(T1 arg1, T2 arg2);

        private readonly int m_creatorThreadId;

        public STAInvoker()
        {
            m_creatorThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>Depth of calls this thread runs as marshalled onto the STA thread.</summary>
        [ThreadStatic]
        private static int s_marshalled;

        public bool InvokeRequired
        {
            get { return s_marshalled == 0 && Thread.CurrentThread.ManagedThreadId != m_creatorThreadId; }
        }

        /// <summary>
        /// Runs a call as marshalled: the stand-in has no message loop to post to, so the call runs
        /// on the caller's thread, where InvokeRequired then answers false.
        /// </summary>
        private static TR Marshal<TR>(Func<TR> call)
        {
            s_marshalled++;
            try
            {
                return call();
            }
            finally
            {
                s_marshalled--;
            }
        }

        public TR Call<TR>(STACallWrapper<TR> call)
        {
            return Marshal(() => call());
        }

        public TR Call<TR, T1>(STACallWrapper<TR, T1> call, T1 arg1)
        {
            return Marshal(() => call(arg1));
        }

        public TR Call<TR, T1, T2>(STACallWrapper<TR, T1, T2> call, T1 arg1, T2 arg2)
        {
            return Marshal(() => call(arg1, arg2));
        }

        public void Call(STACallWrapperVoid call)
        {
            Marshal(() => { call(); return 0; });
        }

        public void Call<T1>(STACallWrapperVoid<T1> call, T1 arg1)
        {
            Marshal(() => { call(arg1); return 0; });
        }

        public void Call<T1, T2>(STACallWrapperVoid<T1, T2> call, T1 arg1, T2 arg2)
        {
            Marshal(() => { call(arg1, arg2); return 0; });
        }
    }
}
