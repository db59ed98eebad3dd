using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace drabevan.Timer
{
  public interface TimerItem
  {
    DateTime? GetNextTimeToExec();
    void OnTimeUp(DateTime dateTime);
  }

  public class TimeManager
  {
    public static void AddTimerItem(TimerItem item)
    {
      // The add and the start are one step under the lock, so a stop in between cannot leave the
      // item without a thread, and two adds cannot start two threads.
      lock (locker_) {
        getInstance().addTimerItem(item);
        getInstance().start();
      }
    }

    public static bool RemoveTimerItem(TimerItem item)
    {
      bool result = getInstance().removeTimerItem(item);
      // The thread is stopped only when a remove succeeds and leaves the queue empty; stop checks
      // the queue again under the lock, so an add in between keeps the thread running.
      if (result == true) {
        if (getInstance().timerQueue_.Count == 0)
          getInstance().stop();
      }
      return result;
    }

    /////////////////////////////////////////////////////////////////////////
    // private member

    private const int joinTimeout = Timeout.Infinite;
    private EventWaitHandle updateSignal = null;
    private EventWaitHandle terminateSignal = null;
    private Thread myThread_ = null;
    private TimerQueue timerQueue_ = new TimerQueue();

    private TimeManager()
    {
      updateSignal = new EventWaitHandle(false, EventResetMode.AutoReset);
      terminateSignal = new EventWaitHandle(false, EventResetMode.AutoReset);
    }

    private void start()
    {
      if (myThread_ == null) {
        Debug.Write("TimerThread start\n");
        myThread_ = new Thread(threadFunc);
        myThread_.Start();
      }
    }

    private void stop()
    {
      Thread thread = null;
      lock (locker_) {
        if (timerQueue_.Count == 0) {
          thread = myThread_;
          myThread_ = null;
          terminateSignal.Set();
        }
      }
      // Join waits with no time limit outside the lock, which OnTimeUp may need; a stop from
      // inside OnTimeUp does not join its own thread, which ends at the top of its loop.
      if (thread != null) {
        if (thread != Thread.CurrentThread)
          thread.Join(joinTimeout);
        Debug.Write("TimerThread stop\n");
      }
    }

    private void addTimerItem(TimerItem item)
    {
      timerQueue_.AddItem(item);
      updateSignal.Set();
    }

    private bool removeTimerItem(TimerItem item)
    {
      if (timerQueue_.RemoveItem(item) == true) {
        updateSignal.Set();
        return true;
      }
      return false;
    }

    private void threadFunc()
    {
      while (true) {
        // A stopped thread ends here, and so does one whose last item has fired.
        lock (locker_) {
          if (myThread_ != Thread.CurrentThread)
            break;
          if (timerQueue_.Count == 0) {
            myThread_ = null;
            break;
          }
        }
        DateTime now = DateTime.Now;
        int waitTime = getWaitSeconds(now);
        // Wait_Timeout falls through to the due check below; an update or a stop restarts the loop
        // so the wait is recomputed from the new head, or the thread ends at the top.
        if (waitTime != 0) {
          Debug.Write("Thread: wait " + waitTime.ToString() + " secounds\n");
          WaitResult ret = waitEvent(waitTime);
          if (ret == WaitResult.Wait_Terminate) {
            continue;
          }
          if (ret == WaitResult.Wait_DataUpdate) {
            continue;
          }
        }
        // Check Data
        DateTime? itemTime = timerQueue_.PeekItemTime();
        if (itemTime.HasValue) {
          if (itemTime.Value <= now) {
            // The whole list at the head time is taken, so all items due at the same moment fire
            // together in insertion order.
            List<TimerItem> itemList = timerQueue_.PopItem();
            foreach (TimerItem item in itemList) {
              // Callbacks run on this timer thread, not the UI thread, and an item is not
              // re-queued by this loop after it fires.
              item.OnTimeUp(now);
            }
          }
        }
      }
    }

    private int getWaitSeconds(DateTime now)
    {
      DateTime? dateTime = timerQueue_.PeekItemTime();
      // An empty queue makes the thread wait until an add, remove or stop signal; the thread ends
      // at the top of its loop while the queue is empty.
      if (dateTime == null) 
        return Timeout.Infinite;
      // Zero skips the wait and goes straight to popping the overdue entry.
      if (dateTime.Value < now)
        return 0;
      // Truncates toward zero, so an item due in 2.9 seconds gives 2; the loop then wakes early,
      // sees the item not yet due, and waits again.
      return (int)(dateTime.Value - now).TotalSeconds;
    }

    private WaitResult waitEvent(int timeout)
    {
      // Order matters: WaitAny returns the lowest signalled index, so terminate wins over a
      // pending update.
      EventWaitHandle[] handles = new EventWaitHandle[] { terminateSignal, updateSignal };
      // Seconds become milliseconds here; Infinite must stay -1, since -1000 would be an invalid
      // timeout. A wait past int.MaxValue milliseconds (about 24 days) is cut there, and the loop
      // waits again.
      if (timeout != Timeout.Infinite) {
        timeout = (int)Math.Min(timeout * 1000L, int.MaxValue);
      }
      int index = WaitHandle.WaitAny(handles, timeout, false);

      switch (index) {
        case 0:
          return WaitResult.Wait_Terminate;
        case 1:
          return WaitResult.Wait_DataUpdate;
      }
      return WaitResult.Wait_Timeout;
    }

    private static TimeManager this_ = null;
    private static object locker_ = new object();

    /// <summary>
    /// The lock guards creation here; the thread's start and stop take it too, and the queue has a
    /// lock of its own.
    /// </summary>
    private static TimeManager getInstance()
    {
      lock (locker_) {
        if(this_ == null){
          this_ = new TimeManager();
        }
      }
      return this_;
    }

    /////////////////////////////////////////////////////////////////////////
    private enum WaitResult
    {
      Wait_Terminate = 0,
      Wait_DataUpdate = 1,
      Wait_Timeout = 2
    }

    /////////////////////////////////////////////////////////////////////////
    // TimerQueueの実装はソートされたDictionaryで行う
    private class TimerQueue : SortedList<DateTime, List<TimerItem>>
    {
      public void AddItem(TimerItem item)
      {
        // A null time means the item is not queued at all, and no entry is created for it.
        DateTime? dateTime = item.GetNextTimeToExec();
        if (dateTime.HasValue) {
          lock (this) {
            Debug.Write("TimerQueue: add item : " + dateTime.Value.ToString("yyyy/MM/dd HH:mm:ss") + "\n");
            List<TimerItem> value;
            // Items sharing an exact DateTime share one list, since SortedList keys must be
            // unique.
            if (TryGetValue(dateTime.Value, out value) == false) {
              value = new List<TimerItem>();
              Add(dateTime.Value, value);
            }
            value.Add(item);
          }
        }
      }

      public DateTime? PeekItemTime()
      {
        lock (this) {
          if (Count == 0)
            return null;
          return Keys[0];
        }
      }

      public List<TimerItem> PopItem()
      {
        lock (this) {
          if (Count == 0)
            return null;
          List<TimerItem> result = Values[0];
          RemoveAt(0);
          return result;
        }
      }

      public bool RemoveItem(TimerItem item)
      {
        // Locked like the other queue methods; it returns right after editing so the key
        // enumeration is not resumed.
        lock (this) {
          foreach (DateTime key in this.Keys) {
            List<TimerItem> values = this[key];
            if (values.Contains(item)) {
              values.Remove(item);
              if (values.Count == 0)
                Remove(key);
              return true;
            }
          }
          return false;
        }
      }
    }

  }
}
