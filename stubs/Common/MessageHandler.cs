// Stand-in for the host program: the message base types of torneTec.Common.MessageHandler.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace torneTec.Common.MessageHandler
{
    public enum Severity
    {
        Information,
        Warning,
        Question,
        ERROR
    }

    public enum DialogFormat
    {
        OK,
        Question,
        Cancel,
        MESSAGE_BOX_WITH_MESSAGE_ONLY
    }

    /// <summary>
    /// A message of the host's message handler: identity (module, numbers, code), severity, the
    /// dialog it is shown in and the values for its placeholders.
    /// </summary>
    public class BaseMessage
    {
        private readonly List<object> m_parameters = new List<object>();

        protected BaseMessage(Severity severity)
        {
            Severity = severity;
        }

        public Severity Severity { get; private set; }

        public string ModuleName { get; protected set; }

        public int MainModuleNumber { get; protected set; }

        public int SubModuleNumber { get; protected set; }

        public int MessageCode { get; protected set; }

        public DialogFormat DialogFormat { get; protected set; }

        public ReadOnlyCollection<object> Parameters
        {
            get { return m_parameters.AsReadOnly(); }
        }

        protected void AddParameter(object parameter)
        {
            m_parameters.Add(parameter);
        }

        /// <summary>
        /// One line: "severity module main/sub code: parameters".
        /// </summary>
        public override string ToString()
        {
            string parameters = string.Join(", ", m_parameters.Select(p => p == null ? "null" : p.ToString()));
            return string.Format("{0} {1} {2}/{3} {4}: {5}", Severity, ModuleName, MainModuleNumber, SubModuleNumber, MessageCode, parameters);
        }
    }

    /// <summary>
    /// A message prepared for showing; <see cref="Show"/> shows it.
    /// </summary>
    public interface IContext : IDisposable
    {
        void Show();
    }

    public interface IMessageWrapper
    {
        void Submit(BaseMessage message);

        void SubmitAndForget(BaseMessage message);
    }
}
