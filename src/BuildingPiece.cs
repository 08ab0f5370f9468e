/*
 * Models one destructible section of a building that takes damage, collapses into the ground and
 * can later be restored. Attack subtracts damage, and once health runs out or a rampage is on, it
 * starts the FallDown coroutine. FallDown awards score and threat through GameData, places rubble
 * and falling particles taken from FXManager, sinks the piece with iTween while shaking it, and
 * then deactivates it. Reset restores the health and local position captured in Start, so Start
 * must have run first.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using REUtility;

/// <summary>
/// A peice like a floor to share missiles being shot at the building
/// </summary>
public class BuildingPiece : MonoBehaviour
{
    //health should be a multiple of 25
    public float health = 100;
    float startHealth;
    public float fallDuration = 5;
    bool falling;
    public GameObject boxColliderHolder;
    public BoxCollider boxCollider;
    /// <summary>
    /// Added to GameData.threatLevel only when the player knocks the piece down directly.
    /// </summary>
    public float threatValue = .1f;
    public int score = 100;
    Vector3 startPosition;
    /// <summary>
    /// Coin floating above this piece if AddCoin rolled one; FallDown sinks it together with the
    /// piece.
    /// </summary>
    public Coin coin;

    public GameObject rubble;

    public bool instantSmash;
    public string name;

    public void AddCoin()
    {
        // Clearing this first means that when the roll fails, a later fall does not drag down a
        // coin from an earlier roll.
        coin = null;
        // The integer overload of Random.Range excludes the maximum, so this is a 1-in-20 (5%)
        // chance.
        if (Random.Range(0, 20) == 0)
        {
            coin = FXManager.Instance.GetMoney();
            // The coin sits 5 units above the scaled collider height: with size.y 10 and scale 2
            // it is 25 units above the pivot.
            coin.transform.position = transform.position + new Vector3(0, boxCollider.size.y * transform.localScale.y + 5, 0);
        }
    }

    private void Start()
    {
        // These are captured once, and Reset restores them.
        startHealth = health;
        startPosition = transform.localPosition;
    }

    public void AttackWithMissile()
    {
        // Passing the whole remaining health as damage drops it to zero, so this always knocks the
        // piece down unless it is already falling. Because fromPlayer is false, no score, rampage
        // or threat is added.
        Attack(health, false, false);
    }

    public void BlowUp(Vector3 position)
    {
        float distance = (position - transform.position).magnitude;
        StartCoroutine(BlowUp(position, distance));
    }
    IEnumerator BlowUp(Vector3 position, float distance)
    {
        // The delay grows with distance, so the blast spreads outward; a piece 250 units away
        // waits 2.5 s.
        yield return new WaitForSeconds(distance / 100);
        // This counts toward score and rampage, but fromExplosion skips the threat increase.
        Attack(health, true, true);
    }
    /// <summary>
    /// returns if building was knocked down
    /// </summary>
    /// <param name="damage"></param>
    public bool Attack(float damage, bool fromPlayer = true, bool fromExplosion = false)
    {
        // A piece that is already falling ignores hits and reports false, so it cannot be scored
        // twice.
        if (!falling)
        {
            health -= damage;
            // During a rampage, any hit knocks the piece down, even one that leaves health above
            // zero.
            if (health > 0 && !GameData.inRampage)
            {
                return false;
            }
            // StartCoroutine runs FallDown synchronously up to its first yield, which comes after
            // falling is set, so a second Attack in the same frame is already rejected.
            StartCoroutine(FallDown(fromPlayer, fromExplosion));
            return true;
        }
        return false;
    }

    IEnumerator FallDown(bool fromPlayer, bool fromExplosion)
    {
        boxColliderHolder.SetActive(false);
        FallingBuildingParticle fbp = FXManager.Instance.GetFallingBuildingParticles();
        fbp.SetBuilding(this, fallDuration);
        // The rubble is placed on the ground plane (y = 0) under the piece's position offset by
        // the collider centre.
        Vector3 pos = transform.position + boxCollider.center;
        pos.y = 0;

        rubble = FXManager.Instance.GetRubble();
        rubble.transform.position = pos;
        // Rubble scale is a tenth of the collider size; a 20x40x20 collider gives rubble scaled
        // 2x4x2.
        rubble.transform.localScale = boxCollider.size / 10;
        rubble.transform.rotation = transform.rotation;
        if (fromPlayer)
        {
            GameData.score += score;
            if (!GameData.inRampage)
            {
                // The rampage meter fills only outside a rampage.
                GameData.rampageValue += score;

            }
            // Only direct player hits raise threat and flag a destroyed building; hits from BlowUp
            // do not.
            if (!fromExplosion)
            {
                GameData.threatLevel += threatValue;
                GameData.destroyedBuilding = true;
            }
        }

        falling = true;

        Hashtable args = new Hashtable();
        // The piece sinks by its full scaled height plus half a unit: height 10 at scale 3 moves
        // it down 30.5 units.
        args.Add("y", -(boxCollider.size.y * transform.localScale.y + .5f));
        args.Add("time", fallDuration);
        args.Add("isLocal", true);

        iTween.MoveBy(gameObject, args);
        if (coin != null)
        {
            iTween.MoveBy(coin.gameObject, args);
        }


        gameObject.layer = GameLayers.DESTROYED_LAYER;
        float time = 0;

        // The shake runs for a fixed 5 seconds, whatever fallDuration is set to.
        while (time < 5)
        {
            time += Time.deltaTime;
            // The sine alternates the direction of the yaw, rotating at most 3 degrees per frame.
            transform.Rotate(new Vector3(0, Mathf.Sin(time * 50) * 3, 0));
            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActive(false);
    }

    public void Reset()
    {
        // Undoes FallDown: the collider, layer, active state and falling flag come back, and
        // position and health return to the values taken in Start.
        boxColliderHolder.SetActive(true);
        gameObject.layer = GameLayers.BUILDING_LAYER;
        gameObject.SetActive(true);
        falling = false;
        transform.localPosition = startPosition;
        health = startHealth;
    }

    public void EnableCollider()
    {
        boxColliderHolder.SetActive(true);
    }
    public void DisableCollider()
    {
        boxColliderHolder.SetActive(false);
    }

    public object GetJson()
    {
        // Builds a flat JSON object holding the name plus local position, Euler rotation and
        // scale, with the commas added by hand; the string is returned typed as object.
        StringBuilder json = new StringBuilder();
        json.Append("{");
        JSONParsing.AppendKeyValueJSONPair("Name", name, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("X", transform.localPosition.x, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("Y", transform.localPosition.y, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("Z", transform.localPosition.z, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("RX", transform.localEulerAngles.x, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("RY", transform.localEulerAngles.y, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("RZ", transform.localEulerAngles.z, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("SX", transform.localScale.x, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("SY", transform.localScale.y, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("SZ", transform.localScale.z, json);
        json.Append("}");

        return json.ToString();
    }

    #region gets

    public float GetWidth()
    {
        // Uses only this transform's own local scale; a parent's scale is not included.
        return boxCollider.size.x * transform.localScale.x;
    }
    public float GetDepth()
    {
        return boxCollider.size.z * transform.localScale.z;
    }
    public float GetHeight()
    {
        return boxCollider.size.y * transform.localScale.y;
    }

    #endregion

}
