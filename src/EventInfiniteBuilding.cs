// Events of the tower-stacking mode (InfiniteBuilding), published on its event aggregator.

/// <summary>A block touched another; the key is made of both objects' hash codes.</summary>
public class EventInfiniteBuildingCollisionSound {
    public readonly string key;
    public EventInfiniteBuildingCollisionSound(string k) {
        key = k;
    }
}

/// <summary>A block was destroyed; carries the state it was in.</summary>
public class EventInfiniteBuildingBlockDeath {
    public readonly BlockState state;
    public EventInfiniteBuildingBlockDeath(BlockState s) {
        state = s;
    }
}

public class EventInfiniteBuildingFail {
}

public class EventInfiniteBuildingSucceed {
}

public class EventInfiniteBuildingRetry {
}

public class EventInfiniteBuildingAlign {
}

/// <summary>The step reward was claimed; carries its drop id.</summary>
public class EventInfiniteBuildingGetReward {
    public readonly int dropId;
    public EventInfiniteBuildingGetReward(int id) {
        dropId = id;
    }
}

/// <summary>A construction was paid for; carries the amount charged.</summary>
public class EventInfiniteBuildingConstruct {
    public readonly ulong price;
    public EventInfiniteBuildingConstruct(ulong p) {
        price = p;
    }
}

/// <summary>Asks for one of the crane's sounds by name.</summary>
public class EventInfiniteBuildingPlayAudio {
    public readonly string audioName;
    public EventInfiniteBuildingPlayAudio(string n) {
        audioName = n;
    }
}
