/*
 * Declares EventRankData as an empty class with no fields or methods.
 */
using UnityEngine;

namespace GameCore
{
    public class EventRankData
    {

    }
}
