/*
 * Serializable settings for the main game: the character's start position as three floats, track
 * and lane sizes, toggles for each kind of track content, laddoo count bounds, and the multiplier,
 * level-up and score factors.
 */
using System;

namespace TelriFen
{
    [Serializable, NetSerialize]
    public class MainGameDef : GameComponentDef
    {
        public float MainCharacterStartPositionX;
        public float MainCharacterStartPositionY;
        public float MainCharacterStartPositionZ;
        public int TrackLength;
        public float TrackWidth;
        public int NumberOfLanes;
        public float LaneWidth;
        public bool EnableHurdles;
        public bool EnableVehicles;
        public bool EnableLaddoos;
        public bool EnablePickUps;
        public int MinLaddoos;
        public int MaxLaddoos;
        public int NoOfLaddoosForCarpet;
        public float MultiplierMax;
        public float DistanceForLevelUp;
        public float ScoreFactor;
    }
}
