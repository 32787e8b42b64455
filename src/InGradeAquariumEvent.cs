/*
 * Holds a single integer type value and nothing else.
 */
using asap.core;
using GameCore;

public class InGradeAquariumEvent
{
    public int type;
}
