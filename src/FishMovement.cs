/*
 * Drives one fish that starts with a placeholder model, loads its real model asynchronously, and
 * steers a Rigidbody with boids-style rules. Init must run first, as FishManager.AddFish does,
 * because it stores the manager, slot data and z offset and spawns the placeholder. LoadFish then
 * swaps in the loaded model and, for mutant indices, adds eye effects and mutant materials.
 * FixedUpdate adds up tank-bounds, trigger, obstacle, avoidance, alignment and cohesion forces
 * from the manager into a smoothed velocity change. Once OnShoot, OnShooted, Escape or AllEscape
 * sets isResult, steering stops and DOTween tweens move the fish instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using DG.Tweening;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class FishMovement : AquariumFishBase
{
    /// <summary>
    /// Set by FishManager.AddFish; fish sharing this id align with and gather toward each other in
    /// FixedUpdate.
    /// </summary>
    public int groupId = -1;
    [SerializeField]private Rigidbody rb;
    public Rigidbody Rb => rb;

    public int index;
    private FishManager fishManager;
    private GameObject goPrefab;
    /// <summary>
    /// Slot offset that shifts the tank box's centre along z in FixedUpdate, so each slot keeps to
    /// its own band.
    /// </summary>
    private float startSizeZ;
    private Vector3 Orientation => transform.rotation * Vector3.forward;
    private float avoidRadius;
    /// <summary>
    /// Scaled by localScale.x, so a fish scaled 1.5 times has a 1.5 times larger avoidance radius.
    /// </summary>
    public float AvoidRadius => avoidRadius * transform.localScale.x;
    private GameObject leftEye;
    private GameObject rightEye;
    private float maxPitchAngle = 30f;
    /// <summary>
    /// Colliders currently overlapping this fish's trigger. Entries whose objects were destroyed
    /// are pruned in FixedUpdate, since OnTriggerExit may not remove them.
    /// </summary>
    private List<Collider> colliders = new List<Collider>();

    private Vector3 _dv = Vector3.zero;
    /// <summary>
    /// The previous step's smoothed change, blended with the new one each step.
    /// </summary>
    private Vector3 _lastDv = Vector3.zero;
    public Vector3 targetPos;
    private GameObject fishUnDownloadAlter;
    public FishData fishData;
    public Fish fish;
    /// <summary>
    /// Once true, FixedUpdate stops steering and LoadFish discards a model that arrives afterwards.
    /// </summary>
    public bool isResult;
    private float loadTime;
    private float startLoadTime;

    public void Init(FishManager fishManager, AquariumSlotData slotData, float startSizeZ, FishData fishData) {
        this.slotData = slotData;
        this.fishData = fishData;
        this.fishManager = fishManager;
        this.startSizeZ = startSizeZ;
        // Starts at unit speed along the facing; FixedUpdate then keeps speed between minVel and
        // maxVel.
        rb.velocity = rb.rotation * Vector3.forward;

        // Placeholder keys are quality minus one; for example, quality 3 uses key 2.
        LoadFishUnDownloadAlter(fishData.Quality - 1);
        startLoadTime = Time.time;
    }

    public void RemoveEye() {
        if (leftEye!=null) {
            DestroyImmediate(leftEye);
        }
        if (rightEye!=null) {
            DestroyImmediate(rightEye);
        }
    }

    private void LoadFishUnDownloadAlter(int quality) {
        if (fishManager.fishUnDownloadAlter!=null 
            && fishManager.fishUnDownloadAlter.ContainsKey(quality)) {
            fishUnDownloadAlter = Instantiate(fishManager.fishUnDownloadAlter[quality], transform);
            fish = fishUnDownloadAlter.GetComponent<Fish>();
            
            
            fish.animator.transform.localPosition = Vector3.zero;
            fish.EnableCollider();
            avoidRadius = fish.GetColliderSize(fishManager.avoidRadius);
            fishUnDownloadAlter.transform.localPosition=Vector3.zero;
            // The 180-degree turn around y matches the one applied to the loaded model, so the
            // swap keeps the same facing.
            fishUnDownloadAlter.transform.localEulerAngles=Vector3.up*180;
            fishUnDownloadAlter.transform.localScale=Vector3.one;	
            fishUnDownloadAlter.name = $"{fishUnDownloadAlter.name}_{index}";
        }
    }

    public async Task LoadFish(Material mutantMaterial, GameObject fxLeftEye, GameObject fxRightEye) {
        var go = await Addressables.InstantiateAsync(fishData.Fbx, transform, false, true).Task;
        goPrefab = go;
        // Measured from Init, so the time includes waiting behind earlier fish in the group, which
        // FishManager loads one at a time.
        loadTime = Time.time - startLoadTime;

        // Unity's == reports a destroyed Rigidbody as null, so a fish destroyed during the await,
        // one already resolved, or a load slower than MaxLoadTime releases the instance.
        if (rb == null || isResult || loadTime > fishManager.MaxLoadTime) {
            Debug.LogWarning($"LoadFish TimeOut:{loadTime} {fishData.Fbx}");
            Addressables.ReleaseInstance(goPrefab);
            goPrefab = null;
        } else if(goPrefab != null) {
            if (fishUnDownloadAlter != null) {
                fishUnDownloadAlter.SetActive(false);
            }
            
            fish = goPrefab.GetComponent<Fish>();
            fish.animator.transform.localPosition = Vector3.zero;
            fish.EnableCollider();
            // Starting at a random point in the first 80% of the clip keeps fish of one group from
            // flapping in unison.
            fish.animator.Play("Swim01", 0, UnityEngine.Random.Range(0f, 0.8f));
            
            avoidRadius = fish.GetColliderSize(fishManager.avoidRadius);
            goPrefab.transform.localPosition=Vector3.zero;
            goPrefab.transform.localEulerAngles=Vector3.up*180;
            goPrefab.transform.localScale=Vector3.one;	
            goPrefab.name = $"{fishData.Fbx}_{index}";

            // Only indices below slotData.mutants go on to get eye effects and mutant materials.
            if (slotData.mutants <= index) {
                return;
            }
        
            var tbs = GContext.container.Resolve<Tables>(null);
            // Effect scale per quality, indexed by quality minus one like the placeholder key.
            var fxScale = tbs.TbFishMutant.FxAquariumScale[fishData.Quality - 1];
            if (fish.LeftEye != null && fxLeftEye != null) {
                leftEye = Instantiate(fxLeftEye);
                leftEye.transform.localScale = Vector3.one * fxScale;
                leftEye.transform.parent = fish.LeftEye;
                leftEye.transform.localPosition = Vector3.zero;
                leftEye.transform.localRotation = Quaternion.identity;
            }
            if (fish.RightEye != null && fxRightEye != null) {
                rightEye = Instantiate(fxRightEye);
                rightEye.transform.localScale = Vector3.one * fxScale;
                rightEye.transform.parent = fish.RightEye;
                rightEye.transform.localPosition = Vector3.zero;
                rightEye.transform.localRotation = Quaternion.identity;
            }

            var renderers = goPrefab.GetComponentsInChildren<Renderer>();
            if (renderers!=null&&renderers.Length>0) {
                var render = renderers[0];
                // Renderer.materials returns a copy of the array, so the edits below take effect
                // only when the array is assigned back.
                var materials = render.materials;
                for (var i = 0; i < materials.Length; i++) {
                    var battleUnitMaterial = materials[i];
                    var newMaterial = new Material(mutantMaterial);
                    // Each slot gets a fresh copy of the mutant material that keeps the original's
                    // base and normal textures. Only the first renderer found is changed.
                    newMaterial.SetTexture("_BaseMap", battleUnitMaterial.GetTexture("_BaseMap"));
                    newMaterial.SetTexture("_BumpMap", battleUnitMaterial.GetTexture("_BumpMap"));
                    materials[i] = newMaterial;
                }

                render.materials = materials;
            }
        }
    }

    public void OnShoot(bool isRob, float time, Vector3 reasonableCenter, Vector3 reasonableLocation, float reasonableDistance) {
        rb.isKinematic = true;
        isResult = true;
        var position = transform.position;
        var randomCenter = Vector3.zero;
        randomCenter.z =  UnityEngine.Random.Range(-reasonableLocation.z, reasonableLocation.z);
        // The new spot is kept on the same side of the tank centre in x and y as the fish was,
        // with z random in both directions.
        if (position.x > fishManager.tankCenter.x) {
            randomCenter.x = UnityEngine.Random.Range(0, reasonableLocation.x);
        }
        else {
            randomCenter.x = UnityEngine.Random.Range(-reasonableLocation.x, 0);
        }
        if (position.y > fishManager.tankCenter.y) {
            randomCenter.y = UnityEngine.Random.Range(0, reasonableLocation.y);
        }
        else {
            randomCenter.y = UnityEngine.Random.Range(-reasonableLocation.y, 0);
        }

        transform.position = randomCenter + reasonableCenter;
        targetPos = reasonableCenter + rb.rotation * Vector3.forward * reasonableDistance;
        // Caps travel speed at maxVel. For example, maxVel 2 and time 3 allow 6 units; with the
        // target 12 away the value is 0.5, so the target moves to the midpoint. Values of 1 or
        // more leave it unchanged.
        var interpolationValue = fishManager.maxVel * time / (targetPos - transform.position).magnitude;
        if (interpolationValue < 1) {
            targetPos = Vector3.Lerp(transform.position, targetPos, interpolationValue);
        }
        var angle = Quaternion.LookRotation(targetPos - transform.position);
        // The turn uses 80% of the duration, so the fish faces its target before the move ends.
        transform.DORotateQuaternion(angle, time * 0.8f);
        transform.DOMove(targetPos, time).SetEase(Ease.Linear);
        var offsetPos = isRob ? fish.mouthPos : fish.Tail;
        if (offsetPos != null) {
            // DOMove already holds its end point by value, so this only shifts the public
            // targetPos by the current body-to-mouth (isRob) or body-to-tail offset.
            targetPos += offsetPos.position - transform.position;
        }
    }

    public void AllEscape() {
        if (!isResult) {
            rb.isKinematic = true;
            isResult = true;
            // Unresolved fish swim 50 units ahead over 3 seconds, then their visible model is
            // hidden.
            var position = transform.position + rb.rotation * Vector3.forward * 50;
            transform.DOMove(position, 3).SetEase(Ease.Linear).OnComplete(delegate 
            {
                fish.gameObject.SetActive(false);
            });
        }
    }

    public void SetFishSpeed(float speed, float time) {
        if (fish != null) {
            var curSpeed = speed;
            // Tweens a local from speed to 1 over time and writes it to the animation speed on
            // each update, so the fish slows or speeds back to normal.
            DOTween.To(()=>speed, 
                x => curSpeed = x, 
                1, 
                time).OnUpdate(delegate
            {
                fish.FishAnimSpeed = curSpeed;
            });
        }
    }

    public void Shock(float distance, float time) {
        transform.DOMoveZ(transform.position.z + distance, time);
    }

    public void Capture(float minSpeed, float maxSpeed, float addRotation, float addRotationPeriod) {
        fish.FishAnimSpeed = UnityEngine.Random.Range(minSpeed, maxSpeed);
        // A random yaw of up to addRotation degrees either way is applied once at once; the
        // coroutine then keeps wobbling around the new heading.
        Quaternion quaternion = Quaternion.AngleAxis(UnityEngine.Random.Range(-addRotation, addRotation), Vector3.up);
        rb.rotation *= quaternion;
        StartCoroutine(AddRotation(addRotation, addRotationPeriod));
    }

    private IEnumerator AddRotation(float addRotation, float addRotationPeriod) {
        var startRotation = rb.rotation;
        // Keeps choosing a random yaw around the starting rotation while the component is enabled
        // and the fish is unresolved; the angle does not build up.
        while (this.enabled && !isResult) {
            Quaternion rotation = Quaternion.AngleAxis(UnityEngine.Random.Range(-addRotation, addRotation), Vector3.up);
            transform.DORotateQuaternion(startRotation * rotation, addRotationPeriod);
            yield return new WaitForSeconds(addRotationPeriod);
        }
    }

    public void Escape(float distance, float duration) {
        // Killing this transform's tweens first stops an ongoing rotation or move from fighting
        // the escape move.
        transform.DOKill();
        rb.isKinematic = true;
        isResult = true;
        var position = transform.position + rb.rotation * Vector3.forward * distance;
        transform.DOMove(position, duration).SetEase(Ease.InQuad).OnComplete(delegate 
        {
            fish.gameObject.SetActive(false);
        });
    }

    public void OnShooted(bool isRob) {
        if (fish != null) {
            // HurtIndex 2 selects the rob reaction and 1 the other; the trigger fires the hurt
            // transition.
            fish.animator.SetInteger("HurtIndex", isRob?2:1);
            fish.animator.SetTrigger("Hurt");
        }

        rb.isKinematic = true;
        isResult = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        colliders.Add(other);
    }
    
    private void OnTriggerExit(Collider other)
    {
        colliders.Remove(other);
    }

    private void FixedUpdate()
    {
        // Nothing steers before Init or after the fish is resolved.
        if (fishManager==null || isResult)
            return;

        var size = fishManager.tankSize / 2;
        var centerX = fishManager.tankCenter.x;
        var centerY = fishManager.tankCenter.y;
        var centerZ = fishManager.tankCenter.z + startSizeZ;
        _dv = Vector3.zero;
        // The pull back grows with the overshoot. For example, half-width 5 at centre 0 and x = 7
        // adds 2 units to the left before areaConstrain scales it.
        if(rb.position.x > size.x + centerX){
            _dv += Vector3.left * (rb.position.x - size.x - centerX);
        }
        else if(rb.position.x < -size.x + centerX){
            _dv += Vector3.right * (-size.x + centerX - rb.position.x);
        }
        if(rb.position.y > size.y + centerY){
            _dv += Vector3.down * (rb.position.y - size.y - centerY);
        }
        else if(rb.position.y < -size.y + centerY){
            _dv += Vector3.up * (-size.y + centerY - rb.position.y);
        }
        if (rb.position.z > size.z+ centerZ) {
            _dv += Vector3.back * (rb.position.z - size.z - centerZ);
        }
        else if(rb.position.z < -size.z + centerZ){
            _dv += Vector3.forward * (-size.z + centerZ - rb.position.z);
        }
        _dv *= fishManager.areaConstrain;
        var count = fishManager.allFish.Count;
        var orientation =Vector3.zero;
        var position = Vector3.zero;
        var avoidancePos = Vector3.zero;
        var clusterCount = 0;
        var avoidalceCount = 0;
        var sameCount = 0;
        // Iterating backwards lets RemoveAt drop destroyed colliders without skipping an entry.
        for (int i = colliders.Count-1; i >= 0; i--) {
            if (colliders[i] == null) {
                colliders.RemoveAt(i);
                continue;
            }
            var vec = colliders[i].transform.position - this.transform.position;
            var d = vec.magnitude;
            // The push points away from the collider with strength 1/d, so a collider 0.5 away
            // pushes twice as hard as one 1 away.
            _dv -= vec.normalized / d * fishManager.trigger;
        }
        for (var o = 0; o < fishManager.obstacleGo.Count; o++) {
            var ct = fishManager.obstacleGo[o].transform;
            // The obstacle's localScale is used as its box size, and the next steps find the point
            // of that box nearest to the fish on each axis.
            var s = ct.localScale / 2;
            var v = ct.position;
            if (transform.position.x < v.x - s.x) {
                v.x -= s.x;
            }
            else if (transform.position.x > v.x + s.x) {
                v.x += s.x;
            }
            else {
                v.x = transform.position.x;
            }

            if (transform.position.y < v.y - s.y) {
                v.y -= s.y;
            }
            else if (transform.position.y > v.y + s.y) {
                v.y += s.y;
            }
            else {
                v.y = transform.position.y;
            }

            if (transform.position.z < v.z - s.z) {
                v.z -= s.z;
            }
            else if (transform.position.z > v.z + s.z) {
                v.z += s.z;
            }
            else {
                v.z = transform.position.z;
            }
            var vec = v - this.transform.position;
            var d = vec.magnitude;
            
            // Inside the box the nearest point is the fish's own position, giving d = 0, so no
            // push is applied there.
            if (d > 0 && d <= fishManager.obstacleDetectionRadius) {
                _dv -= vec.normalized / d * fishManager.obstacle;
            }
        }
        for (var i = 0; i < count; i++) {
            var neighborFish = fishManager.allFish[i];
            // Self is skipped by name, which relies on the unique names FishManager assigns.
            if(neighborFish==null
               || neighborFish.gameObject.name == gameObject.name)
                continue;
            var vec = neighborFish.transform.position - this.transform.position;
            var d = vec.magnitude;
            if (neighborFish.groupId == groupId && d <= fishManager.alignRadius) {
                clusterCount++;
                orientation += neighborFish.Rb.velocity;
            }

            // A fish avoids only neighbours of equal or higher quality whose avoidance radii
            // overlap its own, so lower-quality fish do not push it away.
            if (neighborFish.fishData.Quality >= fishData.Quality
                && d <= AvoidRadius + neighborFish.AvoidRadius) {
                avoidalceCount++;
                avoidancePos += neighborFish.Rb.position;
            }
            
            // Cohesion uses the centroid of the whole group with no radius, unlike alignment.
            if (neighborFish.groupId == groupId) {
                sameCount++;
                position += neighborFish.Rb.position;
            }
        }
        if (avoidalceCount > 0) {
            _dv += (rb.position - avoidancePos / avoidalceCount) * fishManager.avoidance;
        }
        if (clusterCount > 0) {
            _dv += (orientation / clusterCount - rb.velocity) * fishManager.alignment;
        }
        if (sameCount > 0) {
            _dv += (position / sameCount - rb.position) * fishManager.cohesion;
        }

        // dvLerp is clamped to 0..1: 1 uses the new change as is, and 0 keeps repeating the last
        // one.
        _dv = Vector3.Lerp(_lastDv, _dv, math.saturate(fishManager.dvLerp));
        _lastDv = _dv;
        var nextVelocity = rb.velocity + _dv * Time.fixedDeltaTime;
        // Turns the current heading, scaled to the current speed, toward the desired velocity by
        // at most angularAcc radians and changes its length by at most magnitudeAcc.
        var newDirection = Vector3.RotateTowards(rb.transform.forward * (rb.velocity.magnitude),
            nextVelocity, fishManager.angularAcc, fishManager.magnitudeAcc);
        
        var pitchLimit = maxPitchAngle;
        // sin(30°) = 0.5, so a direction of length 2 keeps y within [-1, 1], which limits climbing
        // and diving.
        var maxY = Mathf.Sin(pitchLimit * Mathf.Deg2Rad) * newDirection.magnitude;
        newDirection.y = Mathf.Clamp(newDirection.y, -maxY, maxY);
        // A near-zero direction gives no usable facing, so the step ends before rotation or
        // velocity change.
        if (newDirection.magnitude < 0.001) return;
        rb.rotation = Quaternion.LookRotation(newDirection);
        
        // A second limited step from the new facing sets the velocity, so it can lead the rotation
        // slightly.
        newDirection = Vector3.RotateTowards(newDirection, nextVelocity, fishManager.angularAcc, fishManager.magnitudeAcc);
        maxY = Mathf.Sin(pitchLimit * Mathf.Deg2Rad) * newDirection.magnitude;
        newDirection.y = Mathf.Clamp(newDirection.y, -maxY, maxY);
        var angle = Vector3.Angle(rb.velocity, nextVelocity);
        // Sharp turns cost speed. For example, a 37-degree change multiplies speed by 1 - 37/185 =
        // 0.8, and the minVel clamp below then restores a floor.
        newDirection *= (1 - angle / 185);
        rb.velocity = newDirection;
        
        if (rb.velocity.magnitude > fishManager.maxVel) {
            rb.velocity = rb.velocity.normalized * fishManager.maxVel;
        }
        else if (rb.velocity.magnitude < fishManager.minVel) {
            rb.velocity = rb.velocity.normalized * fishManager.minVel;
        }
    }

    private void OnDestroy() {
        if (goPrefab!=null) {
            // The loaded model came from Addressables, so it is released through Addressables
            // rather than left to be destroyed with this object.
            Addressables.ReleaseInstance(goPrefab);
            goPrefab = null;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(this.transform.position, AvoidRadius);
        Gizmos.color = Color.blue;
        // Red shows the scaled avoidance radius; blue shows the last steering change, drawn five
        // physics steps long.
        Gizmos.DrawLine(this.transform.position, this.transform.position + _dv * (5 * Time.fixedDeltaTime));
    }
}
