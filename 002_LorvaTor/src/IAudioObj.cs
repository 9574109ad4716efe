/*
 * Contract for one playable audio instance. It covers play with an optional delay; stop or pause
 * at once or with fades; resume with a fade-in; and queries for state and remaining play time.
 * Volume can be read and set.
 */
using System;

public interface IAudioObj
{
    /// <summary>
    /// Passes the finished object itself, so one handler can tell apart the many objects it listens
    /// to.
    /// </summary>
    event Action<IAudioObj> CompletelyPlayed;

    float   Volume      { get; set; }
    string  AudioID     { get; }
    bool    IsValid     { get; }

    void    Play                    (float aDelay = 0f);
    void    Stop                    ();
    void    Stop                    (float aFadeOutLength);
    void    Stop                    (float aFadeOutLength, float aStartToFadeTime);
    void    Pause                   ();
    void    Pause                   (float aFadeOutTime);
    void    Resume                  (float aFadeInTime);
    bool    IsPaused                ();
    bool    IsLooping               ();
    bool    IsWaitingToPlay         ();
    float   GetRemainingPlayTime    ();
    bool    IsPlaying               ();
}
