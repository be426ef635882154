// Stand-in for the host program: the board detection of its platform objects library, which asks
// a member's device for the boards it carries.
using System.Collections.Generic;
using torneTec.Common.MessageHandler;
using torneTec.InterfaceDefinitions.PlatformManagement;

namespace torneTec.PlatformManagement.PlatformObjects.PlatformDetector
{
    public interface IPlatformSeeker
    {
    }

    public class DS230xDetection
    {
        private static List<IPlatformObject> s_detected = new List<IPlatformObject>();
        private IFeatureManager m_featureManager;

        public DS230xDetection(IMessageWrapper messageWrapper, IFeatureManager featureManager, IPlatformSeeker seeker)
        {
            m_featureManager = featureManager;
        }

        /// <summary>The platforms detection ran on, in order.</summary>
        public static List<IPlatformObject> Detected { get { return s_detected; } }

        public void DetectDs230xBoards(IPlatformObject platform)
        {
            s_detected.Add(platform);
        }
    }
}
