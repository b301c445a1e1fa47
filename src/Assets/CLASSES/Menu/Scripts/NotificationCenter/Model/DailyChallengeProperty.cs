/*
 * Serializable record pairing a challenge name with its game mode and level info.
 */
using System;

[Serializable]
public class DailyChallengeProperty : object
{
    public string challengeName;

    public GameMode mode;

    public LevelInfo info;





    public DailyChallengeProperty() : base()
    {

    }
}
