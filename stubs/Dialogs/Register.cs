// Stand-in for the host program: the model interfaces of torneTec.PlatformManagement.Dialogs.Register that ConfigureMultiprocessorControl reads.
namespace torneTec.PlatformManagement.Dialogs.Register
{
    using System.Collections;
    using System.Collections.Generic;
    using torneTec.PlatformManagement.Automation;

    /// <summary>
    /// The member rows and the member type of a multiprocessor group.
    /// </summary>
    public interface IConfigureMultiprocessorModel
    {
        IList<object> DataObjects { get; }

        ICollection MpTypes { get; }

        PlatformType SelectedMpType { get; set; }
    }

    /// <summary>
    /// The existing groups a new group can take its members from.
    /// </summary>
    public interface IConfigureMultiprocessorModel2 : IConfigureMultiprocessorModel
    {
        ICollection AssignablePlatforms { get; }

        object AssignedPlatform { get; set; }
    }
}
