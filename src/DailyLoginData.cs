/*
 * Holds daily login rewards and when to show every tick.
 */
using System;

public class DailyLoginData
{
    public DailyLoginReward[] rewards;
    public DateTime timeWhenToShowAllTicks;
}
