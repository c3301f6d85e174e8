namespace GoogleMobileAds.Api.Mediation
{
    using System.Collections.Generic;

    /// <summary>
    /// A set of Strings used to generate HTTP headers that are passed into each ad request. Networks that can provide
    /// additional information to publishers when their mediation SDK shows or receives an ad can inspect the headers
    /// through their mediation adapter.
    /// </summary>
    public abstract class MediationExtras
    {
        /// <summary>
        /// Extras starts out as an empty dictionary, so subclasses can add entries at once. Because
        /// the setter is protected, only subclasses can replace the dictionary.
        /// </summary>
        public MediationExtras()
        {
            this.Extras = new Dictionary<string, string>();
        }

        /// <summary>	
        /// Gets the dictionary of strings passed to the mediation adapter.
        /// </summary>	
        public Dictionary<string, string> Extras { get; protected set; }

        /// <summary>
        /// The fully qualified name of the builder class for the Android mediation extra.
        /// </summary>
        public abstract string AndroidMediationExtraBuilderClassName { get; }

        /// <summary>
        /// The fully qualified name of the builder class for the IOS mediation extra.
        /// </summary>
        public abstract string IOSMediationExtraBuilderClassName { get; }
    }
}
