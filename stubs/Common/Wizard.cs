// Stand-in for the host program: the wizard pane interfaces of torneTec.Common.Wizard (what the host's wizard calls on a page).
namespace torneTec.Common.Wizard
{
    public interface IWizardPane
    {
        void PaneEntered();

        void PaneLeft();

        void WizardCanceled();

        void WizardFinished();
    }

    public interface IWizardInhibitNextPage
    {
        bool IsSwitchToNextPageAllowed { get; }
    }

    public interface IWizardPaneFlowControl
    {
        bool PaneConfigurationComplete { get; }
    }

    public interface IWizardCaptionStringProvider
    {
        string CaptionString { get; }
    }

    public interface IWizardEnabledControl
    {
        bool PaneEnabled { get; }
    }
}
