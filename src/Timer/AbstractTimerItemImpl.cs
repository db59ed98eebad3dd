/*
 * Base for timer items: subclasses compute the next firing time, and OnTimeUp passes the item and
 * the firing time to the handler given at construction, reporting any exception through ErrHandle
 * instead of rethrowing it.
 */
namespace drabevan.Timer
{
    using System;
    using drabevan.Error;

    public abstract class AbstractTimerItemImpl : TimerItem
    {
        public abstract DateTime? GetNextTimeToExec();

        private TimeUpHandler handler_ = null;

        public AbstractTimerItemImpl(TimeUpHandler handler)
        {
            this.handler_ += handler;
        }

        public virtual void OnTimeUp(DateTime dateTime)
        {
            try {
                this.handler_(this, dateTime);
            }
            catch (Exception ex) {
                ErrHandle.ReportException("OnTimeUp:", ex);
            }
        }

        public delegate void TimeUpHandler(TimerItem item, DateTime upTime);
    }
}
