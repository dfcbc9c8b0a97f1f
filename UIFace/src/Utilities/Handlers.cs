/*
 * Declares the callback types for playback progress, play sessions, the end of play, media URL and
 * length changes, the playing state and player start.
 */
using System;

namespace UIFace.Utilities
{
    public delegate void ProgressHandler(double played, double ready);

    public delegate void SessionStartHandler(int category, Guid mediaId, string index, long start, long full);

    /// <summary>
    /// Takes the same parameters as SessionStartHandler, so one method with that shape can be
    /// attached to either delegate.
    /// </summary>
    public delegate void SessionPositionHandler(int category, Guid mediaId, string index, long start, long full);

    public delegate void SessionStopHandler();

    public delegate void PlayUriHandler(Uri uri);

    public delegate void PlayOverHandler(bool isAbort);

    public delegate void UpdateMediaUrlHandler();

    public delegate void IsPlayingChangedHandler(bool playing);

    public delegate void MediaLengthChangedHandler(double length);

    public delegate void PlayerStartHandler(PlayerCapacity caps);
}
