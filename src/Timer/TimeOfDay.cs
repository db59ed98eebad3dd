/*
 * Time of day stored as seconds since midnight, with hour, minute and second derived by division.
 * Equality, hashing and ordering all compare that seconds count. ToString writes the bare count,
 * which the string constructor parses back.
 */
using System;

namespace drabevan.Timer
{
	public struct TimeOfDay : IComparable, IComparable<TimeOfDay>
	{
		private int seconds_;
		public int Seconds {
			get { return seconds_; }
			set { seconds_ = value; }
		}
		public TimeOfDay(int hour, int min, int sec) {
			if( hour<0 || 23<hour || min<0 || 59<min || sec<0 || 59<sec )
				throw new ArgumentException();
			// Example: 13:05:30 gives (13*60 + 5)*60 + 30 = 47130.
			seconds_ = (hour*60 + min)*60 + sec;
		}
		public TimeOfDay(string timestr) {
			// Expects the bare seconds count that ToString writes, such as "47130", with no range
			// check; int.Parse throws on non-numeric text.
			seconds_ = int.Parse(timestr);
		}
		public TimeOfDay(DateTime dateTime) 
		 : this( dateTime.Hour, dateTime.Minute, dateTime.Second ) {
		}
		public int Hour {
			get { return seconds_ / 60 / 60; }
		}
		public int Minute {
			get { return (seconds_ / 60) % 60; }
		}
		public int Second {
			get { return seconds_ % 60; }
		}
		public override string ToString() {
			return seconds_.ToString();
		}
		/// <summary>
		/// 指定年月とこのインスタンスが表すオブジェクトでDateTimeを初期化する。
		/// </summary>
		/// <returns>初期化されたインスタンス</returns>
		public DateTime ToDateTime(int year, int month, int mday) {
			// The DateTime constructor throws if the date is invalid or if seconds_ was set beyond
			// one day, making Hour above 23.
			return new DateTime(year, month, mday, this.Hour, this.Minute, this.Second);
		}
		/// <summary>
		/// 指定年月とこのインスタンスが表すオブジェクトでDateTimeを初期化する。
		/// </summary>
		/// <param name="date">年月が使用される</param>
		/// <returns>初期化されたインスタンス</returns>
		public DateTime ToDateTime(DateTime date) {
			return this.ToDateTime(date.Year, date.Month, date.Day);
		}
		public override bool Equals(object obj) {
			return (obj is TimeOfDay)?((TimeOfDay)obj).seconds_.Equals(seconds_) :false;
		}
		public override int GetHashCode() {
			return seconds_;
		}
		public static bool operator==(TimeOfDay t1, TimeOfDay t2) {
			return t1.seconds_ == t2.seconds_;
		}
		public static bool operator!=(TimeOfDay t1, TimeOfDay t2) {
			return t1.seconds_ != t2.seconds_;
		}
		public static bool operator>(TimeOfDay t1, TimeOfDay t2) {
			return t1.seconds_ > t2.seconds_;
		}
		public static bool operator<(TimeOfDay t1, TimeOfDay t2) {
			return t1.seconds_ < t2.seconds_;
		}
		#region IComparable オーバーヘッド
		public int CompareTo(object obj) {
			if( false==(obj is TimeOfDay) )
				throw new ArgumentException();
			return this.CompareTo( (TimeOfDay)obj );
		}
		#endregion

		#region IComparable<TimeOfDay> オーバーヘッド
		public int CompareTo(TimeOfDay other) {
			// The sign of the difference gives the order; for values between 0 and 86399 it cannot
			// overflow.
			return this.seconds_ - other.seconds_;
		}
		#endregion
	}
}
