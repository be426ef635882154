using System;
using torneTec.InterfaceDefinitions.PlatformManagement;

namespace torneTec.PlatformObjects.Configuration.GeneralConfiguration
{
    /// <summary>
    /// Represents elements that can be selected in the combo box of <see cref="GeneralConfigurationControl"/>.
    /// </summary>
    public class MPSelectablePlatform
    {
        #region Publit Properties

        #region MPSelectablePlatform(IPlatformObject platform, SingleParamStringProvider stringProvider)

        /// <summary>
        /// Constructs a new <see cref="MPSelectablePlatform"/> object.
        /// </summary>
        /// <param name="platform">The <see cref="IPlatformObject"/> reference which is represented by this object.</param>
        /// <param name="stringProvider">Delegate for generating the display string.</param>
        public MPSelectablePlatform(IPlatformObject platform, SingleParamStringProvider stringProvider)
        {
            // The display text is built each time from the provider, so it follows later changes
            // to the platform, for example a renamed processor.
            this.Platform = platform;
            this.DisplayStringGenerator = stringProvider;
        }

        #endregion

        #region Platform

        /// <summary>
        /// Gets or sets the platform object which is repesenting this object.
        /// </summary>
        public IPlatformObject Platform
        {
            get;
            set;
        }

        #endregion

        #region DisplayStringGenerator

        /// <summary>
        /// Gets or sets the method for generating the display string.
        /// </summary>
        private SingleParamStringProvider DisplayStringGenerator
        { get; set; }

        #endregion

        #endregion

        #region Public Methods

        #region public override string ToString()

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The combo box shows items through ToString, so this provider supplies their visible
            // text. A null provider throws here.
            return this.DisplayStringGenerator(this.Platform);
        }

        #endregion

        #endregion
    }
}
