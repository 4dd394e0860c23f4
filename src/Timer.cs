/*
 * Runs a once-per-second count driven by a coroutine and shows it as mm:ss, or as seconds only, on
 * an optional text. It fires IntervalEvents on every tick, and fires TimeUpEvents when a countdown
 * passes zero while the timer is on. Start converts the configured duration and calls Init, which
 * shows the starting value and, with autoStart, starts counting. StartTimer, Stop and Reset
 * control the coroutine, which also spawns a time-up prefab and starts a blinking colour warning
 * at configured seconds.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using System.Collections;

/// <summary>
/// A simple timer that can be started and stopped.
/// </summary>
public class Timer : MonoBehaviour
{
    public TextMeshProUGUI timerTxt;
    public bool autoStart;
    public bool onlySeconds;
    public int secondToPlay;
    public int changeColorSecond;
    public Color normalColor;
    public bool miliseconds;

    public TimerSettings timerSettings;

    [HideInInspector]
    public bool timerOn;
    bool running;

    float startTimestamp;
    public GameObject timeUpPrefab;
    GameObject timeUpInstance;

    public UnityEvent TimeUpEvents;
    public UnityEvent IntervalEvents;

    public bool countDown = true;
    public Color endColor = Color.red;

    int totalSecs;
    float initTimestamp;
    /// <summary>
    /// Milliseconds; replaced in Start from timerSettings, and GetTime turns it into the starting
    /// count.
    /// </summary>
    int totalTime = 60 * 1000;

    public bool timeUpEnd = true;

    Coroutine initRoutine;

    void Awake()
    {
        timerOn = false;

        if (timerTxt != null)
        {
            normalColor = timerTxt.color;
            timerTxt.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        totalTime = timerSettings.timerDuration * 1000;
        Init();
    }

    public void Init()
    {

        totalSecs = GetTime();

        if (timerTxt != null)
        {
            if (autoStart)
            {
                timerTxt.gameObject.SetActive(true);
            }

            ShowTimer(GetMins(totalSecs), GetSecs(totalSecs));
        }

        // Records only the first start; StartTimeStampReset zeroes it so the next Init records a
        // new one, and timePassed with fromStart true measures from here.
        if (startTimestamp == 0)
        {
            startTimestamp = Time.time;
        }

        if (autoStart)
        {
            StartTimer();
        }
    }

    public void StartTimer()
    {
        if (timerTxt != null)
        {
            timerTxt.gameObject.SetActive(true);
        }

        // When the timer is already running, the coroutine is stopped and started again, so the
        // count restarts from the full time instead of running twice.
        if (running)
        {
            timerOn = true;

            if (timeUpInstance != null)
            {
                Destroy(timeUpInstance);
            }

            if (initRoutine != null)
            {
                StopCoroutine(initRoutine);
            }
            initRoutine = StartCoroutine(InitSeq());
        }
        else
        {

            initRoutine = StartCoroutine(InitSeq());

            running = true;
            timerOn = true;
        }

    }

    public void Stop()
    {
        timerOn = false;

        if (timeUpInstance != null)
        {
            Destroy(timeUpInstance);
        }

        if (initRoutine != null)
        {
            StopCoroutine(initRoutine);
            initRoutine = null;
        }
        running = false;
    }

    public void Reset()
    {
        Stop();
        Init();
        StartTimer();
    }

    public string FormatTimerText(int mins, int secs)
    {
        return string.Format("{0:00}:{1:00}", mins, secs);
    }

    IEnumerator InitSeq()
    {

        initTimestamp = Time.time;
        totalSecs = GetTime();

        // Counting down from N shows N through 0 and leaves the loop after N+1 ticks, at -1;
        // counting up never leaves the loop, so only Stop ends it.
        while (totalSecs >= 0)
        {
            ShowTimer(GetMins(totalSecs), GetSecs(totalSecs));
            yield return new WaitForSeconds(1.0f);
            totalSecs = countDown == true ? totalSecs - 1 : totalSecs + 1;


            if (timeUpPrefab != null)
            {
                if (timerOn && (totalSecs == secondToPlay))
                {
                    timeUpInstance = Instantiate(timeUpPrefab, Vector3.zero, Quaternion.identity);
                }
            }
            if (changeColorSecond > 0)
            {
                if (totalSecs == changeColorSecond)
                {
                    StartCoroutine(ColorChangeSeq());
                }
            }
            IntervalEvents.Invoke();
        }

        running = false;

        if (timerOn == true)
        {
            TimeUpEvents.Invoke();
        }
    }

    IEnumerator ColorChangeSeq()
    {

        bool toggle = false;

        while (running && (timerTxt != null))
        {

            if (timerTxt != null)
            {
                // The first pass shows endColor, then the colour alternates every half second
                // until running turns false, when the normal colour is restored.
                timerTxt.color = toggle == true ? normalColor : endColor;
            }


            yield return new WaitForSeconds(0.5f);
            toggle = !toggle;
        }

        if (timerTxt != null && timerTxt.color != normalColor)
        {
            
            timerTxt.color = normalColor;
        }
    }


    void ShowTimer(int mins, int secs)
    {

        if (timerTxt != null)
        {

            // onlySeconds shows only the remainder within a minute, so 75 seconds reads "15".
            timerTxt.text = onlySeconds ? secs.ToString() : FormatTimerText(mins, secs);
        }
    }

    public string timePassedString(int timeAdj)
    {
        int secs;
        if (countDown)
        {
            // Example: start 120, current 90 and timeAdj 0 give 30, shown as 00:30.
            secs = GetTime() - totalSecs - timeAdj;
        }
        else
        {
            // Counting up from the full time, the elapsed time is the count less the full time.
            secs = totalSecs - GetTime();
        }
        return FormatTimerText(GetMins(secs), GetSecs(secs));
    }

    public int timePassed(float offset, bool fromStart)
    {
        // Milliseconds since the first Init or the last coroutine start, minus offset.
        return (int)((Time.time - (fromStart == true ? startTimestamp : initTimestamp)) * 1000 - offset);
    }

    int GetTime()
    {
        // With timerDuration 2, totalTime is 2000, giving 120 when miliseconds is false and 2 when
        // it is true; totalTime * 60 exceeds the int range once timerDuration passes 35791.
        return (totalTime * (miliseconds == true ? 1 : 60)) / 1000;
    }

    static int GetMins(int secs)
    {
        return secs / 60;
    }

    static int GetSecs(int secs)
    {
        return secs % 60;
    }

    public void StartTimeStampReset()
    {
        startTimestamp = 0f;
    }
    
}
