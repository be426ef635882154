// Stand-in for the host program: the message wrapper of torneTec.Common.MessageHandler.MessageWrapper (shows messages; here on standard error).
using System;
using System.Collections.Generic;

namespace torneTec.Common.MessageHandler.MessageWrapper
{
    /// <summary>
    /// Shows messages. The stand-in writes one line per message to standard error and keeps every
    /// message shown in <see cref="Shown"/>, so a test can see which messages a job raised.
    /// </summary>
    public class MessageWrapper : IMessageWrapper
    {
        private static readonly List<BaseMessage> s_shown = new List<BaseMessage>();

        /// <summary>
        /// The host's wrapper is bound to a module and component; the stand-in shows every
        /// message the same way and keeps none of them.
        /// </summary>
        public MessageWrapper(int moduleNumber, int subModuleNumber, string componentName)
        {
        }

        /// <summary>
        /// The messages shown so far, oldest first (the live list; lock it when other threads
        /// may show messages).
        /// </summary>
        public static List<BaseMessage> Shown
        {
            get { return s_shown; }
        }

        public static void Clear()
        {
            lock (s_shown)
            {
                s_shown.Clear();
            }
        }

        /// <summary>
        /// Shows the message (the host waits for the user's answer; the stand-in does not).
        /// </summary>
        public static void Submit(BaseMessage message)
        {
            Show(message);
        }

        /// <summary>
        /// Shows the message without waiting for an answer.
        /// </summary>
        public static void SubmitAndForget(BaseMessage message)
        {
            Show(message);
        }

        /// <summary>
        /// Prepares the message; it is shown when the context's <c>Show()</c> is called.
        /// </summary>
        public IContext CreateLazyContext(BaseMessage message)
        {
            return new LazyContext(message);
        }

        void IMessageWrapper.Submit(BaseMessage message)
        {
            Submit(message);
        }

        void IMessageWrapper.SubmitAndForget(BaseMessage message)
        {
            SubmitAndForget(message);
        }

        private static void Show(BaseMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            lock (s_shown)
            {
                s_shown.Add(message);
            }
            Console.Error.WriteLine(message.ToString());
        }

        private sealed class LazyContext : IContext
        {
            private readonly BaseMessage m_message;

            public LazyContext(BaseMessage message)
            {
                m_message = message;
            }

            public void Show()
            {
                MessageWrapper.Show(m_message);
            }

            public void Dispose()
            {
            }
        }
    }
}
