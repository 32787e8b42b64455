/*
 * Holds scene obstacle objects, handed to FishManager at startup.
 */
using System.Collections.Generic;
using UnityEngine;

public class AquariumObstacleManager : MonoBehaviour
{
    public List<GameObject> obstacleGo = new List<GameObject>();
}
