/// <summary>
/// Settings for the Timer, the duration is given in seconds.
/// </summary>
[System.Serializable]
public class TimerSettings
{
    /// <summary>
    /// Read once in Start and multiplied by 1000.
    /// </summary>
    public int timerDuration;
}
