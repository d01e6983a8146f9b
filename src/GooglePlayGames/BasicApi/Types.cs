// Type declarations used by the API code.

namespace GooglePlayGames.BasicApi
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Data source to load data from.
    /// </summary>
    public enum DataSource
    {
        /// Read, preferring the local cache.
        ReadCacheOrNetwork,
        /// Read, bypassing any local cache.
        ReadNetworkOnly
    }

    /// <summary>
    /// Manages gravity of popups.
    /// </summary>
    public enum Gravity
    {
        /// Constant to position authentication popups at the top of the screen.
        TOP = 48,
        /// Constant to position authentication popups at the bottom of the screen.
        BOTTOM = 80,
        /// Constant to position authentication popups on the left of the screen.
        LEFT = 3,
        /// Constant to position authentication popups on the right of the screen.
        RIGHT = 5,
        /// Constant to position authentication popups on the horizontal center of
        /// the screen.
        CENTER_HORIZONTAL = 1
    }
}
