/*
 * Pools and spawns traffic, military vehicles and helicopters around the player, scaling their
 * numbers with the threat level. Start fills the inactive lists with one parked instance per
 * prefab. A spawn reuses an inactive entry or instantiates a new one. MyUpdate updates every
 * active vehicle each frame, returns finished or far-away ones to the inactive lists, then makes
 * at most one spawn attempt per kind. The count fields track the active list sizes and change
 * together with them. Instance is set in Start and is null until then.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleManager : MonoBehaviour 
{
    /// <summary>
    /// These are hard caps; the threat-based limits in MyUpdate are usually tighter.
    /// </summary>
    const int MAX_NON_HOSTILE_VEHICLES = 50;
    const int MAX_HOSTILE_VEHICLES = 50;
    const int MAX_HELICOPTERS = 5;

    static VehicleManager m_Instance;
    public static VehicleManager Instance { get { return m_Instance; } }

    public GameObject[] nonHostilePrefabs;
    public MilitaryVehicle[] hostilePrefabs;
    public Helicopter[] helicopterPrefabs;
    /// <summary>
    /// Each vehicle is in either the active or the inactive list of its kind; moving to active
    /// follows MyEnable, and moving back follows Reset.
    /// </summary>
    public List<MilitaryVehicle> activeHostileVehicles = new List<MilitaryVehicle>();
    public List<Vehicle> activeNonHostileVehicles = new List<Vehicle>();

    public List<Vehicle> inactiveNonHostileVehicles = new List<Vehicle>();
    public List<MilitaryVehicle> inactiveHostileVehicles = new List<MilitaryVehicle>();

    public List<Helicopter> activeHelicopters = new List<Helicopter>();
    public List<Helicopter> inactiveHelicopters = new List<Helicopter>();
    /// <summary>
    /// Kept equal to the matching active list's Count; the spawn caps in MyUpdate compare against
    /// these.
    /// </summary>
    int activeNonHostileCount;
    int activeHostileCount;
    int activeHelicopterCount;

    /// <summary>
    /// Countdown between hostile spawns. It only ticks while hostiles are below their cap and is
    /// set to 0.5 s after each successful spawn.
    /// </summary>
    float militarySpawnTime;

    // Use this for initialization
    void Start()
    {
        // Instantiate all Vehicles so that at no point in runtime we are
        // Instantiating them, we just disable them and then reenable them when we need one.
        m_Instance = this;

        for (int i = 0; i < nonHostilePrefabs.Length; i++)
        {
            // Pooled vehicles are parked out of sight at y = -10000 with a random x, so they do
            // not stack on one point.
            GameObject go = Instantiate(nonHostilePrefabs[i], new Vector3(Random.Range(0, 1000), -10000, 0), Quaternion.identity);
            Vehicle scriptV = go.GetComponent<Vehicle>();
            inactiveNonHostileVehicles.Add(scriptV);
            scriptV.transform.parent = transform;
        }
        for (int i = 0; i < hostilePrefabs.Length; i++)
        {
            GameObject go = Instantiate(hostilePrefabs[i].gameObject, new Vector3(Random.Range(0, 1000), -10000, 3), Quaternion.identity);
            MilitaryVehicle scriptV = go.GetComponent<MilitaryVehicle>();
            inactiveHostileVehicles.Add(scriptV);
            scriptV.transform.parent = transform;
        }
        for (int i = 0; i < helicopterPrefabs.Length; i++)
        {
            GameObject go = Instantiate(helicopterPrefabs[i].gameObject, new Vector3(Random.Range(0, 1000), -10000, 6), Quaternion.identity);
            Helicopter scriptV = go.GetComponent<Helicopter>();
            inactiveHelicopters.Add(scriptV);
            scriptV.transform.parent = transform;
        }

    }

    /// <summary>
    /// Makes MAX_NON_HOSTILE_VEHICLES attempts. Each attempt can fail quietly (no tile, no road
    /// spot, spot taken), so fewer cars may appear.
    /// </summary>
    public void SpawnStartingVehicles(List<Tile> tiles, TileLocation playerTileLocation, Vector3 playerLocation)
    {
        for (int i = 0; i < MAX_NON_HOSTILE_VEHICLES; i++)
        {
            SpawnNonHostileVehicle(tiles, playerTileLocation, playerLocation, true);
        }

    }
    /// <summary>
    /// Disables all hostile and non hostile vehicles
    /// </summary>
    public void ClearAllCars()
    {
        //disable all hostile objects
        for (int i = activeHostileVehicles.Count - 1; i >= 0; i--)
        {
            // Every active vehicle is reset and parked here, and the active lists are emptied in
            // one Clear below.
            inactiveHostileVehicles.Add(activeHostileVehicles[i]);
            activeHostileVehicles[i].Reset();
            activeHostileVehicles[i].transform.position = new Vector3(Random.Range(0, 1000), -10000, 0);
        }

        for (int i = activeNonHostileVehicles.Count - 1; i >= 0; i--)
        {
            inactiveNonHostileVehicles.Add(activeNonHostileVehicles[i]);
            activeNonHostileVehicles[i].Reset();
            activeNonHostileVehicles[i].transform.position = new Vector3(Random.Range(0, 1000), -10000, 3);
        }

        for (int i = activeHelicopters.Count - 1; i >= 0; i--)
        {
            inactiveHelicopters.Add(activeHelicopters[i]);
            activeHelicopters[i].Reset();
            activeHelicopters[i].transform.position = new Vector3(Random.Range(0, 1000), -10000, 6);
        }

        activeHostileVehicles.Clear();
        activeNonHostileVehicles.Clear();
        activeHelicopters.Clear();

        // Zeroed to match the emptied active lists.
        activeNonHostileCount = 0;
        activeHostileCount = 0;
        activeHelicopterCount = 0;

    }

    // Update is called once per frame
    public void MyUpdate(List<Tile> tiles, TileLocation playerTileLocation, Vector3 playerLocation, float threatLevel, Transform playerTransform)
    {
        //Don't use the Y
        playerLocation.y = 0;

        //go through all active hostile vehicles update, and disable them if too far away
        for (int i = activeHostileVehicles.Count - 1; i >= 0; i--)
        {
            // Measured against the flattened player position, so the vehicle's own height still
            // adds to the distance.
            float distance = (playerLocation - activeHostileVehicles[i].transform.position).magnitude;
            //makes sure we dont disable too soon
            if (!activeHostileVehicles[i].MyUpdate(tiles, playerLocation, playerTransform) ||
                distance > 200
                || (activeHostileVehicles[i].stuckTime > 1 && distance > 100)
                )
            {
                // Reached when the vehicle's MyUpdate returns false, when it is over 200 units
                // away, or when its stuckTime exceeds 1 and it is over 100 units away.
                inactiveHostileVehicles.Add(activeHostileVehicles[i]);
                activeHostileVehicles[i].Reset();
                activeHostileVehicles[i].transform.position = new Vector3(Random.Range(0, 1000), -10000, 0);
                // The loop runs backward, so RemoveAt(i) cannot skip the entry that follows.
                activeHostileVehicles.RemoveAt(i);
                activeHostileCount--;
            }
        }

        for (int i = activeNonHostileVehicles.Count - 1; i >= 0; i--)
        {
            float distance = (playerLocation - activeNonHostileVehicles[i].transform.position).magnitude;
            // Traffic is culled beyond 150 units, just past the 145-unit maximum spawn distance,
            // so new cars are not culled right away.
            if (!activeNonHostileVehicles[i].MyUpdate(tiles, playerLocation, playerTransform) ||
                distance > 150
                )
            {
                inactiveNonHostileVehicles.Add(activeNonHostileVehicles[i]);
                activeNonHostileVehicles[i].Reset();
                activeNonHostileVehicles[i].transform.position = new Vector3(Random.Range(0, 1000), -10000, 3);
                activeNonHostileVehicles.RemoveAt(i);
                activeNonHostileCount--;
            }
        }


        for (int i = activeHelicopters.Count - 1; i >= 0; i--)
        {
            float distance = (playerLocation - activeHelicopters[i].transform.position).magnitude;
            //Remove if too far
            if (!activeHelicopters[i].MyUpdate(tiles, playerLocation, playerTransform) ||
            distance > 350
            )
            {
                inactiveHelicopters.Add(activeHelicopters[i]);
                activeHelicopters[i].Reset();
                activeHelicopters[i].transform.position = new Vector3(Random.Range(0, 1000), -10000, 6);
                activeHelicopters.RemoveAt(i);
                activeHelicopterCount--;
            }
        }

        // The cast applies before the multiplication, so threat is truncated first: 2.7 gives 2 *
        // 5 = 10, not 13.
        int threatLevelVal = (int)threatLevel * 5;
        // Traffic gives way to the military: at threat 2.7 the traffic limit is 50 - 10 = 40. From
        // threat 10 upward it is 0 or less, and no new traffic spawns.
        int normalLevelVal = MAX_NON_HOSTILE_VEHICLES - threatLevelVal;
        //See if we can spawn a new vehicle
        if (activeNonHostileCount < MAX_NON_HOSTILE_VEHICLES && activeNonHostileCount < normalLevelVal)
        {
            // At most one traffic spawn attempt is made per frame.
            SpawnNonHostileVehicle(tiles, playerTileLocation, playerLocation);
        }

        //See if we can spawn a new military vehicle, start with no hostile, and then go with threatlevel
        {
            // The hostile limit is threatLevelVal, so below threat 1 none spawn, and threat 3
            // allows 15.
            if (activeHostileCount < MAX_HOSTILE_VEHICLES && activeHostileCount < threatLevelVal)
            {
                militarySpawnTime -= Time.deltaTime;
                // A failed spawn leaves the timer at or below zero, so it retries next frame; only
                // a success waits 0.5 s.
                if (militarySpawnTime <= 0)
                {
                    if (SpawnHostileVehicle(tiles, playerTileLocation, playerLocation, playerTransform))
                    {
                        militarySpawnTime = .5f;
                    }
                }
            }
        }

            // This reads GameData.threatLevel instead of the parameter. Threat 7.5 gives 2.5,
            // which allows up to 3 helicopters; at threat 5 or below, none spawn.
            if (activeHelicopterCount < MAX_HELICOPTERS && activeHelicopterCount < GameData.threatLevel- 5)
            {
                SpawnHelicopter(playerLocation);
            }
        

    }


    /// <summary>
    /// Takes the first pooled helicopter whose range [minThreatValue, maxThreatValue) holds the
    /// current threat, or else instantiates a random matching prefab. It returns false only when no
    /// prefab matches. New instances join the inactive pool once culled, so the pool grows over
    /// time.
    /// </summary>
    public bool SpawnHelicopter( Vector3 playerLocation)
    {
        //see if an inactive helicopter is available
        bool foundOne = false;
        Helicopter vScript = null;
        if (inactiveHelicopters.Count > 0)
        {
            for (int i = 0; i < inactiveHelicopters.Count && !foundOne; i++)
            {
                if (inactiveHelicopters[i].minThreatValue <= GameData.threatLevel && inactiveHelicopters[i].maxThreatValue > GameData.threatLevel)
                {
                    //We found it
                    vScript = inactiveHelicopters[i];
                    vScript.transform.parent = transform;
                    inactiveHelicopters.RemoveAt(i);
                    foundOne = true;
                }
            }
        }
        if (!foundOne)
        {
            List<GameObject> validPrefabs = new List<GameObject>();
            for (int i = 0; i < helicopterPrefabs.Length; i++)
            {
                if (helicopterPrefabs[i].minThreatValue <= GameData.threatLevel && helicopterPrefabs[i].maxThreatValue > GameData.threatLevel)
                {
                    validPrefabs.Add(helicopterPrefabs[i].gameObject);
                }
            }
            if (validPrefabs.Count == 0)
            {
                return false;
            }

            GameObject go = Instantiate(validPrefabs[Random.Range(0, validPrefabs.Count)]);
            vScript = go.GetComponent<Helicopter>();
            vScript.transform.parent = transform;
        }
        //Put it at the position
        Vector3 maxPos = Quaternion.Euler(0, Random.Range(0, 360), 0) * new Vector3(0, 0, 300);
        // The start point is 300 units from the player at a random whole-degree heading; a heading
        // of 90 gives player + (300, 0, 0).
        maxPos += playerLocation;

        vScript.MyEnable();
        vScript.SetStartHelicopterValues(maxPos, playerLocation);
        activeHelicopters.Add(vScript);
        activeHelicopterCount++;

        return true;


    }


    /// <summary>
    /// Called by player on all tiles, to add all vehicles as a sawn trigger
    /// </summary>
    /// <param name="tiles"></param>
    /// <param name="playerTileLocation"></param>
    /// <param name="playerLocation"></param>
    public void SpawnVehiclesOnTiles(List<Tile> tiles, TileLocation playerTileLocation, Vector3 playerLocation)
    {
        //Spawn Normal vehicles
        for (int i = 0; i < 10; i++)
        {
            // Ten attempts with firstSpawn, so the player's own tile is allowed and the 100-unit
            // minimum is waived.
            SpawnNonHostileVehicle(tiles, playerTileLocation, playerLocation, true);
        }
    }

    /// <summary>
    /// Spawns a hostile vehicle.  Should not spawn too close
    /// </summary>
    private bool SpawnHostileVehicle(List<Tile> tiles, TileLocation playerTileLocation, Vector3 playerLocation, Transform playerTransform, bool firstSpawn = false, bool ignorePlayerTransform = false)
    {
        // Below threat 2, hostiles may appear on any tile, not just on tiles in front of the
        // player.
        if (GameData.threatLevel < 2)
        {
            ignorePlayerTransform = true;
        }
        //Find a tile that is not at player location
        List<Tile> validTiles = new List<Tile>();
        // With only one tile, that tile is used even if the player is on it.
        if (tiles.Count == 1)
        {
            //for editor, just pick one
            validTiles.Add(tiles[0]);
        }
        else
        {
            for (int i = 0; i < tiles.Count; i++)
            {
                // With several tiles, the player's tile is excluded, and the rest must be in front
                // of the player unless ignorePlayerTransform is set.
                if (tiles[i].location != playerTileLocation)
                {
                    if (ignorePlayerTransform || tiles[i].IsInFrontOfPlayer(playerTransform))
                    {
                        validTiles.Add(tiles[i]);
                    }
                }
            }
        }
        if (validTiles.Count == 0)
        {
            return false;
        }

        Tile tile = validTiles[Random.Range(0, validTiles.Count)];
        // Passes 200, the same value as the upper distance bound checked below.
        RoadInfo roadInfo = tile.GetVechileSpawnSpot(playerLocation, 200);
        if (roadInfo == null)
        {
            return false;
        }
        float distance = (roadInfo.location - playerLocation).magnitude;
        // A spawn needs a spot 100 to 200 units from the player, with the lower bound waived on
        // firstSpawn. No active car or hostile vehicle may be within 6 units of it.
        if (distance > 100 || firstSpawn)
        {
            if (distance < 200 && !IsVehicleAtLocation(roadInfo.location))
            {
                //get a vehicle from inactive if available, or create one
                MilitaryVehicle vScript = null;
                bool foundOne = false;
                if (inactiveHostileVehicles.Count > 0)
                {
                    // Picks the first pooled hostile whose [minThreatValue, maxThreatValue) range
                    // holds the current threat; foundOne ends the loop right after RemoveAt, so
                    // the index stays valid.
                    for (int i = 0; i < inactiveHostileVehicles.Count && !foundOne; i++)
                    {
                        if (inactiveHostileVehicles[i].minThreatValue <= GameData.threatLevel && inactiveHostileVehicles[i].maxThreatValue > GameData.threatLevel)
                        {
                            //We found it
                            vScript = inactiveHostileVehicles[i];
                            vScript.transform.parent = transform;
                            inactiveHostileVehicles.RemoveAt(i);
                            foundOne = true;
                        }
                    }
                }
                if (!foundOne)
                {
                    List<GameObject> validPrefabs = new List<GameObject>();
                    for (int i = 0; i < hostilePrefabs.Length; i++)
                    {
                        if (hostilePrefabs[i].minThreatValue <= GameData.threatLevel && hostilePrefabs[i].maxThreatValue > GameData.threatLevel)
                        {
                            validPrefabs.Add(hostilePrefabs[i].gameObject);
                        }
                    }
                    // No pooled match and no matching prefab means nothing can spawn at this
                    // threat level.
                    if (validPrefabs.Count == 0)
                    {
                        return false;
                    }

                    GameObject go = Instantiate(validPrefabs[Random.Range(0, validPrefabs.Count)]);
                    vScript = go.GetComponent<MilitaryVehicle>();
                    vScript.transform.parent = transform;
                }
                //Put it at the position
                vScript.transform.position = roadInfo.location;
                vScript.SetStartValues(roadInfo, tile, tiles, playerLocation);
                vScript.MyEnable();
                activeHostileVehicles.Add(vScript);
                activeHostileCount++;

                return true;
                //If we already created it, just reinit
            }
        }
        return false;
    }

    /// <summary>
    /// Called for normal vehicles
    /// </summary>
    private void SpawnNonHostileVehicle(List<Tile> tiles, TileLocation playerTileLocation, Vector3 playerLocation, bool firstSpawn = false)
    {
        //Find a tile that is not at player location
        List<Tile> validTiles = new List<Tile>();
        for (int i = 0; i < tiles.Count; i++)
        {
            // firstSpawn lets the player's own tile be chosen.
            if (tiles[i].location != playerTileLocation || firstSpawn)
            {
                validTiles.Add(tiles[i]);
            }
        }
        if (validTiles.Count == 0)
        {
            return;
        }
        Tile tile = validTiles[Random.Range(0, validTiles.Count)];
        // Passes 150 as the value for the road spot search.
        RoadInfo roadInfo = tile.GetVechileSpawnSpot(playerLocation, 150);
        if (roadInfo == null)
        {
            return;
        }
        float distance = (roadInfo.location - playerLocation).magnitude;
        if (distance > 100 || firstSpawn)
        {
            // The traffic band is 100 to 145 units, inside the 150-unit cull distance used in
            // MyUpdate.
            if (distance < 145 && !IsVehicleAtLocation(roadInfo.location))
            {
                //get a vehicle from inactive if available, or create one
                Vehicle vScript;
                // The traffic pool is not filtered by threat; the entry at index 0 is reused.
                if (inactiveNonHostileVehicles.Count > 0)
                {
                    vScript = inactiveNonHostileVehicles[0];
                    vScript.transform.parent = transform;
                    inactiveNonHostileVehicles.RemoveAt(0);
                }
                else
                {
                    // Only reached when the pool is empty; picks any traffic prefab at random.
                    GameObject go = Instantiate(nonHostilePrefabs[Random.Range(0, nonHostilePrefabs.Length)]);
                    vScript = go.GetComponent<Vehicle>();
                    vScript.transform.parent = transform;
                }
                //Put it at the position
                vScript.transform.position = roadInfo.location;
                vScript.SetStartValues(roadInfo, tile, tiles, playerLocation);
                vScript.MyEnable();
                activeNonHostileVehicles.Add(vScript);
                activeNonHostileCount++;
                //If we already created it, just reinit

            }
        }
    }

    /// <summary>
    /// Returns true if any active car or hostile vehicle is within 6 units of the spot; helicopters
    /// are not checked.
    /// </summary>
    private bool IsVehicleAtLocation(Vector3 location)
    {
        for (int i = 0; i < activeNonHostileVehicles.Count; i++)
        {
            if ((location - activeNonHostileVehicles[i].transform.position).magnitude < 6)
            {
                return true;
            }
        }
        for (int i = 0; i < activeHostileVehicles.Count; i++)
        {
            if ((location - activeHostileVehicles[i].transform.position).magnitude < 6)
            {
                return true;
            }
        }
        return false;
    }
}
