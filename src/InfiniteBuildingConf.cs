using Unity.Mathematics;
using UnityEngine;

/// <summary>
/// ScriptableObject asset holding the tunable values for the tower-stacking mode; edits in the
/// inspector persist on the asset rather than on a scene.
/// </summary>
[CreateAssetMenu(fileName = "InfiniteBuildingConf", menuName = "ScriptableObjects/InfiniteBuildingConf", order = 1)]
public class InfiniteBuildingConf : ScriptableObject
{
	[Header("General Debug Settings")]
	public bool        FreezeCrane;
	public float       fxCloudAppearHeight;
	/// <summary>
	/// -1 is the field's default; other values are left to the spawning code to interpret.
	/// </summary>
	public int         NextBlockToSpawn = -1;
	
	[Header("Block Generation Settings")]
	public int         blockDestroyDelay = 4000;
	public Vector2     craneAnchorOffset = new Vector2(0.2f, -0.5f);
	public float       blockAnchorCoefficient = 0.8f;
	public Vector3     blockSpawnOffset = new Vector3(0, -3f, 0f);
	public float       blockDriftOffset = 2f;
	public float       blockDestroyThreshAngle = 10f;
	public bool        maxDistanceOnly = true;
	public bool        hasAutoDistance = true;
	public float       blockRestingOffset = -5f;
	public float       blockDestroyOffset = -8f;
	public float       deathWallOffset = -3f;
	public float       snapThresh = 0.5f;
	public float       blockDepth = 20f;
	public float       blockFreezeVelocity = 0.1f;
	public float       blockFreezeAngularVelocity = 0.1f;
	public float       blockFreezeAcc = 1f;
	public float       blockFreezeAngularAcc = 1f;
	
	[Header("Crane Settings")]
	public float       craneCycleHalfDistance = 5f;
	public float       craneLineThickness = 0.1f;

	[Header("Camera Settings")]
	public float       skyLoopTriggerHeight = 1200f;
	public float       skyLoopOffsetDelta = 0.2f;

	[Header("FX Settings")]
	public Vector3     fxCollapse = -8f * Vector3.up;
	public Vector3     fxCloud = -5f * Vector3.up;
	public Vector3     fxFall = Vector3.zero;
	public Vector3     fxPerfect = Vector3.zero;
	
	[Header("Furniture Animation")]
	public float3      animationDurationRange = new float3(0.33f, 0.66f, 0.2f);
	public Color       glassColor = new Color(0.7735f, 0.437f, 0.2298f, 1f);
	
	[System.Serializable]
	public class HeightConfigData
	{
		public int   LvlThresh;
		public float craneHeightRise;
		public float craneHeightDescend;
		public float craneCycleTime;
		public float cameraDepth = 20f;
	}
}

public class EventInfiniteBuildingFirstCollision {
    public readonly Block block;
    /// <summary>
    /// Raised when a dropped block first touches something; carries the block that made contact.
    /// </summary>
    public EventInfiniteBuildingFirstCollision(Block b) {
        block = b;
    }
}

public class EventInfiniteBuildingPlayAudio {
    public readonly string audioName;
    /// <summary>
    /// Asks for one of the building game's sounds by name, e.g. "BlockFall" or "CraneRise".
    /// </summary>
    public EventInfiniteBuildingPlayAudio(string name) {
        audioName = name;
    }
}

public class EventInfiniteBuildingCollisionSound {
    public readonly string key;
    /// <summary>
    /// Raised on each block collision; key names the pair of colliders, so one pair sounds once.
    /// </summary>
    public EventInfiniteBuildingCollisionSound(string k) {
        key = k;
    }
}

public class EventInfiniteBuildingBlockDeath {
    public readonly BlockState state;
    /// <summary>
    /// Raised when a block falls into the death zone; carries the state it was in.
    /// </summary>
    public EventInfiniteBuildingBlockDeath(BlockState s) {
        state = s;
    }
}

/// <summary>
/// The dropped block has settled within the angle limit.
/// </summary>
public class EventInfiniteBuildingSucceed {
}

/// <summary>
/// The dropped block has tipped over or was destroyed.
/// </summary>
public class EventInfiniteBuildingFail {
}

/// <summary>
/// The settlement panel's close or retry button.
/// </summary>
public class EventInfiniteBuildingRetry {
}

/// <summary>
/// The settlement panel's align button.
/// </summary>
public class EventInfiniteBuildingAlign {
}

public class EventInfiniteBuildingGetReward {
    public readonly int dropId;
    /// <summary>
    /// Raised when a step's reward is claimed; carries the reward's drop ID.
    /// </summary>
    public EventInfiniteBuildingGetReward(int id) {
        dropId = id;
    }
}

public class EventInfiniteBuildingConstruct {
    public readonly ulong price;
    /// <summary>
    /// Raised when a floor is paid for; carries the gold spent.
    /// </summary>
    public EventInfiniteBuildingConstruct(ulong p) {
        price = p;
    }
}
