/*
 * Display modes for a clock: date only, time only, or both.
 */
namespace Com.ValriLor.FortunesTimer
{
    public enum SevenSegmentClockStyle
    {
        DateOnly = 0,
        TimeOnly = 1,
        DateAndTime = 2,
    }
}
