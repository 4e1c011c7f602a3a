/*
 * A singleton created on first use that runs delayed callbacks. Each add call takes the next id
 * (1, 2, and so on) and stores a Timer due at a time on a clock that only advances in this
 * component's Update. Update fires every due timer, removes one-shot timers and moves repeating
 * ones forward by interval. cancelTimer removes by id at any time, even from inside a callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器：第一次使用时创建，切换场景不销毁。id 从 1 开始，0 表示没有计时器。
/// </summary>
public class timerManager : MonoBehaviour
{
    public delegate void TimerCallback(int id, object obj);

    class Timer
    {
        public int id;
        public float nextTime;
        public float interval;
        public bool repeat;
        public TimerCallback cb;
        public object userData;
    }

    private static timerManager instance;
    private List<Timer> timers = new List<Timer>();
    private int lastId = 0;
    /// <summary>
    /// Summed from Time.deltaTime, so delays count from when this object was created and stop while
    /// timeScale is 0.
    /// </summary>
    private float curTime = 0;

    public static timerManager GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("timerManager");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<timerManager>();
        }
        return instance;
    }

    public int addTimer(float delay, TimerCallback cb)
    {
        return add(delay, 0, false, cb, null);
    }

    /// <summary>
    /// delay 秒后第一次回调，以后每 interval 秒一次，直到取消。
    /// </summary>
    public int addTimer(float delay, float interval, TimerCallback cb)
    {
        return add(delay, interval, true, cb, null);
    }

    public int addTimer(float delay, TimerCallback cb, object userData)
    {
        return add(delay, 0, false, cb, userData);
    }

    int add(float delay, float interval, bool repeat, TimerCallback cb, object userData)
    {
        lastId++;
        Timer timer = new Timer();
        timer.id = lastId;
        timer.nextTime = curTime + delay;
        timer.interval = interval;
        timer.repeat = repeat;
        timer.cb = cb;
        timer.userData = userData;
        timers.Add(timer);
        return timer.id;
    }

    public void cancelTimer(int id)
    {
        timers.RemoveAll(t => t.id == id);
    }

    void Update()
    {
        curTime += Time.deltaTime;
        // Iterating a copy lets callbacks add or cancel timers. The Contains check skips timers
        // cancelled earlier in this pass, and timers added during the pass wait for the next
        // frame.
        foreach (Timer timer in timers.ToArray())
        {
            if (!timers.Contains(timer) || curTime < timer.nextTime)
            {
                continue;
            }
            if (timer.repeat)
            {
                // Only one step per frame: with delay 1 and interval 0.25, a frame that reaches
                // 1.6 fires once and leaves nextTime at 1.25, which is already due, so the backlog
                // is worked off over the next frames.
                timer.nextTime += timer.interval;
            }
            else
            {
                timers.Remove(timer);
            }
            try
            {
                timer.cb(timer.id, timer.userData);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
