namespace torneTec.PlatformObjects.RDV
{
    using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;

    /// <summary>
    /// The real-time application loaded on a multiprocessor platform.
    /// </summary>
    public class RealTimeApplication : IRealTimeApplication
    {
        #region Member variables
        /// <summary>
        /// The platform the application is loaded on
        /// </summary>
        private MPPlatform m_platform;
        #endregion Member variables

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the RealTimeApplication class
        /// </summary>
        /// <param name="platform">The platform the application is loaded on</param>
        public RealTimeApplication(MPPlatform platform)
        {
            m_platform = platform;
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Gets the platform the application is loaded on
        /// </summary>
        public MPPlatform Platform
        {
            get
            {
                return m_platform;
            }
        }
        #endregion Properties
    }
}
