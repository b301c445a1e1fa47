/*
 * Static hooks whose empty default delegates let them be invoked with no subscribers.
 */
using UnityEngine;


public class LineVsBlocksEvents
{
    public static System.Action OnMediumLevelFinished = delegate { };


    public static System.Action OnColorSwitchObstacleHit = delegate { };
}
