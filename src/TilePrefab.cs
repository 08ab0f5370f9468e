using System.Text;
using UnityEngine;
using REUtility;

/// <summary>
/// A tile as the level exporter writes it: its name and every building and ground piece under it.
/// </summary>
public class TilePrefab : MonoBehaviour
{
	/// <summary>
	/// One JSON object: {"Name":..,"BuildingPieces":[..],"GroundPieces":[..]}, inactive pieces
	/// included.
	/// </summary>
	public string GetJson()
	{
		StringBuilder json = new StringBuilder();
		json.Append("{");
		JSONParsing.AppendKeyValueJSONPair("Name", name, json);

		json.Append(",\"BuildingPieces\":[");
		BuildingPiece[] buildingPieces = GetComponentsInChildren<BuildingPiece>(true);
		for (int i = 0; i < buildingPieces.Length; i++)
		{
			if (i != 0)
			{
				json.Append(",");
			}
			json.Append(buildingPieces[i].GetJson());
		}
		json.Append("]");

		json.Append(",\"GroundPieces\":[");
		GroundPiece[] groundPieces = GetComponentsInChildren<GroundPiece>(true);
		for (int i = 0; i < groundPieces.Length; i++)
		{
			if (i != 0)
			{
				json.Append(",");
			}
			json.Append(groundPieces[i].GetJson());
		}
		json.Append("]");

		json.Append("}");
		return json.ToString();
	}
}
