using UnityEngine;

/// <summary>
/// The orientation for UniWebView.
/// </summary>
public enum UniWebViewOrientation
{
    /// <summary>
    /// Indicates the UniWebView should show in portrait orientation.
    /// </summary>
    Portrait = 0,

    /// <summary>
    /// Indicates the UniWebView should show in landscape orientation.
    /// </summary>
    LandScape = 1,
}
