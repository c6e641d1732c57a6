/*
 * A point in time with its UTC offset. AddDays/AddHours change the value itself.
 */
using System;
using System.Globalization;

namespace CodeBuilders {
  internal sealed class DateValue : IComparable<DateValue> {
    private DateTimeOffset value;

    private DateValue(DateTimeOffset value) {
      this.value = value;
    }

    public static DateValue Now() {
      return new DateValue(DateTimeOffset.UtcNow);
    }

    public static DateValue Parse(string text) {
      return Parse(text, false, true);
    }

    /// <summary>Reads an ISO or culture-neutral date; assumeLocal reads a date without offset as
    /// local time, else as UTC.</summary>
    public static DateValue Parse(string text, bool assumeLocal, bool invariant) {
      CultureInfo culture = invariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
      DateTimeStyles style = assumeLocal ? DateTimeStyles.AssumeLocal : DateTimeStyles.AssumeUniversal;
      return new DateValue(DateTimeOffset.Parse(text, culture, style));
    }

    /// <summary>Seconds since 1970; utc false gives the machine's local offset.</summary>
    public static DateValue FromUnixTime(long seconds, bool utc) {
      DateTimeOffset time = DateTimeOffset.FromUnixTimeSeconds(seconds);
      return new DateValue(utc ? time : time.ToLocalTime());
    }

    /// <summary>The same instant in the named time zone.</summary>
    public static DateValue InTimeZone(long seconds, string timeZone) {
      TimeZoneInfo zone = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
      return new DateValue(TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeSeconds(seconds), zone));
    }

    public long ToUnixTime() {
      return value.ToUnixTimeSeconds();
    }

    public void AddDays(int days) {
      value = value.AddDays(days);
    }

    public void AddHours(int hours) {
      value = value.AddHours(hours);
    }

    /// <summary>Whole days (unit 0) or hours (any other unit) from other to this.</summary>
    public long Difference(DateValue other, int unit) {
      TimeSpan span = value - other.value;
      return (long)(unit == 0 ? span.TotalDays : span.TotalHours);
    }

    public int CompareTo(DateValue other) {
      return value.CompareTo(other.value);
    }

    public string Format(string format) {
      return value.ToString(format, CultureInfo.InvariantCulture);
    }

    public override string ToString() {
      return Format("yyyy-MM-dd'T'HH:mm:sszzz");
    }
  }
}
