using System;

/// <summary>
/// The bounds of the day, week and month a time falls in, as the leaderboards ask for them. A
/// week starts on Monday.
/// </summary>
public static class DateTimeExtensions
{
	public static DateTime StartOfDay(this DateTime date)
	{
		return date.Date;
	}

	public static DateTime EndOfDay(this DateTime date)
	{
		return date.Date.AddDays(1).AddTicks(-1);
	}

	public static DateTime StartOfWeek(this DateTime date)
	{
		int daysSinceMonday = ((int)date.DayOfWeek + 6) % 7;
		return date.Date.AddDays(-daysSinceMonday);
	}

	public static DateTime EndOfWeek(this DateTime date)
	{
		return date.StartOfWeek().AddDays(7).AddTicks(-1);
	}

	public static DateTime StartOfMonth(this DateTime date)
	{
		return new DateTime(date.Year, date.Month, 1, 0, 0, 0, date.Kind);
	}

	public static DateTime EndOfMonth(this DateTime date)
	{
		return date.StartOfMonth().AddMonths(1).AddTicks(-1);
	}
}
