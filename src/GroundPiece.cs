/*
 * Serialises a ground piece's name and local transform into a JSON object string, using the same
 * keys that BuildingPiece.GetJson writes.
 */
using UnityEngine;
using System.Text;
using REUtility;

public class GroundPiece : MonoBehaviour
{
    public string name;

    public object GetJson()
    {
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
        // Unlike BuildingPiece, rotations here are cast to int, which truncates toward zero: 89.9
        // degrees is written as 89. Position and scale keep their float values.
        JSONParsing.AppendKeyValueJSONPair("RX", (int)transform.localEulerAngles.x, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("RY", (int)transform.localEulerAngles.y, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("RZ", (int)transform.localEulerAngles.z, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("SX", transform.localScale.x, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("SY", transform.localScale.y, json);
        json.Append(",");
        JSONParsing.AppendKeyValueJSONPair("SZ", transform.localScale.z, json);
        json.Append("}");

        return json.ToString();
    }
}
