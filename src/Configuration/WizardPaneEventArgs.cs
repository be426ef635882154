using System;

namespace torneTec.PlatformObjects.Configuration;

/// <summary>
/// Event data of a wizard pane: the stage of the wizard the pane is notified about.
/// </summary>
public class WizardPaneEventArgs : EventArgs
{
    /// <summary>
    /// Initializes a new instance of the WizardPaneEventArgs class
    /// </summary>
    /// <param name="action">The stage of the wizard</param>
    public WizardPaneEventArgs(WizardPaneAction action)
    {
        this.Action = action;
    }

    /// <summary>
    /// Gets the stage of the wizard
    /// </summary>
    public WizardPaneAction Action { get; }
}
