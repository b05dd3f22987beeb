/*
 * Static holder for the chosen number of human racers, which persists across scene loads; it
 * defaults to 1.
 */
using UnityEngine;

public static class MaxPlayer
{
    public static int MaxPlayerCount = 1;
}
