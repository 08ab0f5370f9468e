/*
 * On Start, serialises the assigned tiles into JSON in batches of MAX_PER_FILE. Each batch is an
 * object holding a Tiles array of the tiles' GetJson strings, and it is passed to
 * AVFile.WriteAllText.
 */
using System.Collections.Generic;
using System.Text;
using REUtility;
using UnityEngine;

public class LevelExporter : MonoBehaviour
{
    public const int MAX_PER_FILE = 50;
    public List<TilePrefab> tiles;
    // Use this for initialization
    void Start()
    {

        // Each batch is written to its own path: 120 tiles give LevelData0 to LevelData2.
        for (int i = 0; i < tiles.Count; i += MAX_PER_FILE)
        {
            StringBuilder json = new StringBuilder();
            json.Append("{");
            json.Append("\"Tiles\":[");
            for (int j = i; j < tiles.Count && j < i + MAX_PER_FILE; j++)
            {
                tiles[j].gameObject.SetActive(true);
                // A comma goes before every entry except the first in the batch, which keeps the
                // array valid.
                if (j != i)
                {
                    json.Append(",");
                }
                json.Append(tiles[j].GetJson());
            }
            json.Append("]");
            json.Append("}");
            Debug.Log(json.ToString());
            // AVFile stores this text in its static in-memory dictionary under this path.
            AVFile.WriteAllText("Assets/Resources/JSON/LevelData" + (i / MAX_PER_FILE) + ".json", json.ToString());
        }

    }


}
