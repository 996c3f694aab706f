/*
 * Serializable enum with two motion kinds: WalkCycle is 0, Grounded 1.
 */
using System;

[Serializable]
public enum MotionType
{
    WalkCycle,//歩行周期(歩きアニメの歩数)
    Grounded,
}
