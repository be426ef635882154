// Stand-in for the host program: the host services of torneTec.InterfaceDefinitions.PlatformManagement
// (feature manager, access to the project's platforms, project/experiment events, global state).
using System;
using torneTec.PlatformManagement.Automation;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    public interface IFeatureManager
    {
        /// <param name="featureId">One of the PlatformManagementConstants.s_FeatureProvider… names.</param>
        object GetFeature(string featureId);

        /// <returns>An <see cref="IPlatformObjectAccess"/>.</returns>
        object GetPlatformObjectAccess();
    }

    /// <summary>
    /// The platforms of the host's project.
    /// </summary>
    public interface IPlatformObjectAccess
    {
        /// <summary>The platform of that name is no longer shown in the project.</summary>
        void AddHiddenPlatformObject(string platformName);

        void RemoveHiddenPlatformObject(string platformName);

        /// <returns>An IDictionary&lt;string, IPlatformObject&gt; of the project's platforms by name.</returns>
        object GetPlatformObjects();

        IPlatformObject CreatePlatformRegisterInfo(PlatformType platformType, string name);
    }

    public class ProjectExperimentEventArgs : EventArgs
    {
    }

    public delegate void ProjectExperimentEventHandler(object sender, ProjectExperimentEventArgs e);

    public interface IProjectExperimentSupportEvents
    {
        event ProjectExperimentEventHandler OnExperimentClosed;

        event ProjectExperimentEventHandler OnProjectClosed;
    }

    public enum GlobalState
    {
        RealtimeApplicationExecutionMode,
        MeasurementExecutionMode
    }

    public interface IGlobalStateProvider
    {
        /// <returns>0 on success.</returns>
        int GetGlobalState(GlobalState state, out int value);
    }
}
