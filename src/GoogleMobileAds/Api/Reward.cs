namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Class representation of an reward
    /// </summary>
    public class Reward : EventArgs
    {
        /// <summary>
        /// Gets or sets the type identifier e.g. coins
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the amount e.g. 100
        /// </summary>
        /// <value>The amount.</value>
        public double Amount { get; set; }
    }
}
