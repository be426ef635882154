namespace torneTec.PlatformObjects.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using torneTec.Common.Wizard;

    /// <summary>
    /// A wizard pane consist of a user control object
    /// </summary>
    public class WizardUserControl : UserControl, IWizardPane, IWizardCaptionStringProvider, IWizardEnabledControl, IWizardInhibitNextPage, IWizardPaneFlowControl
    {
        #region Member variables
        /// <summary>
        /// Event provider for pane event
        /// </summary>
        private EventHandler<WizardPaneEventArgs> paneAction;

        /// <summary>
        /// event to notify pane state changes
        /// </summary>
        private EventHandler paneEnabledHandler = null;

        /// <summary>
        /// event to notify pane state changes
        /// </summary>
        private EventHandler paneEnabledChanged;

        /// <summary>
        /// event to notify wizard logic must reevaluate inhibited flag
        /// </summary>
        private EventHandler paneConfigurationChanged;
        #endregion Member variables

        #region Wizard pane life cycle
        #region Event handled
        /// <summary>
        /// Event provider for pane action event
        /// </summary>
        public event EventHandler<WizardPaneEventArgs> PaneAction
        {
            // Lock-free subscribe: the handler is combined onto a snapshot, which is published
            // only if the field still holds that snapshot, retrying otherwise, so concurrent
            // subscribers are not lost.
            add
            {
                EventHandler<WizardPaneEventArgs> previous;
                EventHandler<WizardPaneEventArgs> current = this.paneAction;
                do
                {
                    previous = current;
                    EventHandler<WizardPaneEventArgs> eventHandler = (EventHandler<WizardPaneEventArgs>)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.paneAction, eventHandler, previous);
                }
                while (current != previous);
            }

            remove
            {
                // Same retry loop for unsubscribe; removing a handler that is not subscribed
                // leaves the list unchanged.
                EventHandler<WizardPaneEventArgs> previous;
                EventHandler<WizardPaneEventArgs> current = this.paneAction;
                do
                {
                    previous = current;
                    EventHandler<WizardPaneEventArgs> eventHandler = (EventHandler<WizardPaneEventArgs>)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.paneAction, eventHandler, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Pane is active (called from framework)
        /// </summary>
        public void PaneEntered()
        {
            if (this.paneAction != null)
            {
                // Raised with this pane as sender; with no subscribers nothing happens.
                this.paneAction(this, new WizardPaneEventArgs(WizardPaneAction.PaneEntered));
            }
        }

        /// <summary>
        /// Pane is inactive (called from framework)
        /// </summary>
        public void PaneLeft()
        {
            if (this.paneAction != null)
            {
                this.paneAction(this, new WizardPaneEventArgs(WizardPaneAction.PaneLeft));
            }
        }

        /// <summary>
        /// Wizard sequence was canceled
        /// </summary>
        public void WizardCanceled()
        {
            if (this.paneAction != null)
            {
                this.paneAction(this, new WizardPaneEventArgs(WizardPaneAction.WizardCanceled));
            }
        }

        /// <summary>
        /// Wizard sequence was finished
        /// </summary>
        public void WizardFinished()
        {
            if (this.paneAction != null)
            {
                this.paneAction(this, new WizardPaneEventArgs(WizardPaneAction.WizardFinished));
            }
        }
        #endregion Event handled

        #region Caption definition
        /// <summary>
        /// Sets the handler for caption string
        /// </summary>
        public StringProvider CaptionStringFunctor
        {
            set;
            get;
        }

        /// <summary>
        /// Gets the caption string
        /// </summary>
        public string CaptionString
        {
            get
            {
                // Without a functor the caption falls back to ToString().
                return this.CaptionStringFunctor != null ? this.CaptionStringFunctor() : this.ToString();
            }
        }
        #endregion Caption definition

        #region Enabled definition
        /// <summary>
        /// Sets the handler for enabled definition
        /// </summary>
        public BoolProvider PaneEnabledFunctor
        {
            set;
            get;
        }

        /// <summary>
        /// Query for pane enabled
        /// </summary>
        public bool PaneEnabled
        {
            get
            {
                // A missing functor means the pane is enabled.
                return this.PaneEnabledFunctor == null || this.PaneEnabledFunctor();
            }
        }

        /// <summary>
        /// Event provider for pane enabled
        /// </summary>
        public event EventHandler PaneEnabledChanged
        {
            add
            {
                EventHandler previous;
                EventHandler current = this.paneEnabledChanged;
                do
                {
                    previous = current;
                    EventHandler eventHandler = (EventHandler)Delegate.Combine(previous, value);
                    // Same compare-and-swap retry as PaneAction.
                    current = System.Threading.Interlocked.CompareExchange(ref this.paneEnabledChanged, eventHandler, previous);
                }
                while (current != previous);
            }

            remove
            {
                EventHandler previous;
                EventHandler current = this.paneEnabledChanged;
                do
                {
                    previous = current;
                    EventHandler eventHandler = (EventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.paneEnabledChanged, eventHandler, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Gets or sets the pane enabled handler
        /// </summary>
        public EventHandler PaneEnabledHandler
        {
            get
            {
                return this.paneEnabledHandler;
            }

            set
            {
                if (this.PaneEnabledHandler != null)
                {
                    this.paneEnabledHandler = (EventHandler)Delegate.Remove(this.PaneEnabledHandler, new EventHandler(this.OnPaneEnabled));
                }

                this.paneEnabledHandler = value;

                // The stored delegate is value with OnPaneEnabled appended, so invoking
                // PaneEnabledHandler also raises PaneEnabledChanged. The getter returns this
                // combined delegate, not the value given; assigning null leaves OnPaneEnabled
                // alone.
                this.paneEnabledHandler = (EventHandler)Delegate.Combine(this.PaneEnabledHandler, new EventHandler(this.OnPaneEnabled));
            }
        }

        /// <summary>
        /// Function to handle event for pane configuration is complete
        /// </summary>
        /// <param name="o">the object instance that raised the event</param>
        /// <param name="e">Event arguments</param>
        private void OnPaneEnabled(object o, EventArgs e)
        {
            if (this.paneEnabledChanged != null)
            {
                // Forwards the original sender o, not this pane.
                this.paneEnabledChanged(o, e);
            }
        }
        #endregion Enabled definition

        #region AllowNavigation
        /// <summary>
        /// Sets the handler for allow navigation 
        /// </summary>
        public BoolProvider NextPageAllowedFunctor
        {
            set;
            get;
        }

        /// <summary>
        /// Query for switch to next page allowed
        /// </summary>
        public bool IsSwitchToNextPageAllowed
        {
            get
            {
                // A missing functor means the next page is allowed.
                return this.NextPageAllowedFunctor == null || this.NextPageAllowedFunctor();
            }
        }
        #endregion AllowNavigation

        #region ConfigurationComplete
        /// <summary>
        /// Event provider for pane configuration is complete changed
        /// </summary>
        public event EventHandler PaneConfigurationChanged
        {
            add
            {
                EventHandler previous;
                EventHandler current = this.paneConfigurationChanged;
                do
                {
                    previous = current;
                    EventHandler eventHandler = (EventHandler)Delegate.Combine(previous, value);
                    // Same compare-and-swap retry as PaneAction.
                    current = System.Threading.Interlocked.CompareExchange(ref this.paneConfigurationChanged, eventHandler, previous);
                }
                while (current != previous);
            }

            remove
            {
                EventHandler previous;
                EventHandler current = this.paneConfigurationChanged;
                do
                {
                    previous = current;
                    EventHandler eventHandler = (EventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.paneConfigurationChanged, eventHandler, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Sets the configuration complete functor
        /// </summary>
        public BoolProvider ConfigurationCompleteFunctor
        {
            set;
            get;
        }

        /// <summary>
        /// Query for pane configuration is complete
        /// </summary>
        public bool PaneConfigurationComplete
        {
            get
            {
                // A missing functor counts as complete.
                return this.ConfigurationCompleteFunctor == null || this.ConfigurationCompleteFunctor();
            }
        }

        /// <summary>
        /// Function to handle event for pane configuration is complete
        /// </summary>
        /// <param name="o">the object instance that raised the event</param>
        /// <param name="e">Event arguments</param>
        public void OnConfigurationChanged(object o, EventArgs e)
        {
            // Raises PaneConfigurationChanged with sender o passed on unchanged; being public, it
            // can be called from outside the pane.
            if (this.paneConfigurationChanged != null)
            {
                this.paneConfigurationChanged(o, e);
            }
        }   
        #endregion ConfigurationComplete
        #endregion Wizard pane life cycle
    }
}
