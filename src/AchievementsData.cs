/*
 * Wraps a list of Achievement objects in a single object.
 */
using System.Collections.Generic;

public class AchievementsData
{
    public List<Achievement> achievements;
}
