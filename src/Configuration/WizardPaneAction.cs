/*
 * Names four wizard events: entering or leaving a pane, cancelling and finishing.
 */
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.Configuration;

public enum WizardPaneAction
{
    PaneEntered,
    PaneLeft,
    WizardCanceled,
    WizardFinished
}
