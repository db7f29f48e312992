/*
 * Builds a 3D heatmap of player deaths for the current level. StartLoadingData reads rawData line
 * by line as JSON and keeps "deathPosition" events whose custom_params level matches
 * Utiles.GetLevelNum(). AddDeath snaps each position to a grid of cell size radius and creates one
 * heatObject per occupied cell, reusing it for later deaths in that cell. The nested
 * xMap/yMap/zMap dictionaries find a cell's RenderPoint by integer x, y, z. Each RenderPoint is
 * coloured from cold to hot by its share of all deaths, and every cell is coloured again once the
 * whole file has been read.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Heatmapper : MonoBehaviour
{
    public TextAsset rawData;
    public GameObject heatObject;

    public Color cold;
    public Color hot;

    public int skipFrameAfter = 60;

    public float radius = 10;

    Dictionary<int, Dictionary<int, Dictionary<int, RenderPoint>>> xMap
        = new Dictionary<int, Dictionary<int, Dictionary<int, RenderPoint>>>();

    public int deaths;
    public float percentage = 0.25f;

    [EditorButton]
    void Start()
    {
        // Stops any load already in progress, so calling Start again never runs two loads at once.
        StopAllCoroutines();
        StartCoroutine(StartLoadingData());
    }

    IEnumerator StartLoadingData()
    {
        string currentLevel = string.Empty + Utiles.GetLevelNum();
        string[] lines = rawData.text.Split('\n');
        print(lines.Length);
        int currentLines = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            JSONObject json = new JSONObject(line);
            if (json.HasField("name"))
            {
                string name = json.GetField("name").ToString();
                // The serialized field keeps its surrounding quotes, so the first and last
                // character are dropped before the name is compared.
                name = name.Substring(1, name.Length - 2);
                if (name.Equals("deathPosition"))
                {
                    JSONObject jsonCP = json.GetField("custom_params");
                    string level = jsonCP.GetField("level").ToString();
                    level = level.Substring(1, level.Length - 2);

                    if (level.Equals(currentLevel))
                    {
                        string position = jsonCP.GetField("position").ToString();
                        // Drops two characters from each end, which leaves a comma-separated x,y,z
                        // list for AddDeath to parse.
                        position = position.Substring(2, position.Length - 4);
                        AddDeath(position.Split(','), level);
                    }
                }
            }
            currentLines++;
            // Yields one frame after every skipFrameAfter lines. With the default of 60, a
            // 600-line file loads over 10 frames.
            if (currentLines >= skipFrameAfter)
            {
                currentLines = 0;
                yield return null;
            }
        }
        // Recolours every cell against the final death total.
        foreach (Dictionary<int, Dictionary<int, RenderPoint>> yMap in xMap.Values)
            foreach (Dictionary<int, RenderPoint> zMap in yMap.Values)
                foreach (RenderPoint point in zMap.Values)
                    point.rend.material.color = Color.Lerp(cold, hot, point.count / (deaths * percentage));
    }

    void AddDeath(string[] positions, string level)
    {
        // For example, with radius 10 an x of 23 becomes 2.3, which rounds to 2. Every death that
        // rounds to the same x, y and z shares one cell.
        int x = Mathf.RoundToInt((float.Parse(positions[0], CultureInfo.InvariantCulture) / radius));
        int y = Mathf.RoundToInt((float.Parse(positions[1], CultureInfo.InvariantCulture) / radius));
        int z = Mathf.RoundToInt((float.Parse(positions[2], CultureInfo.InvariantCulture) / radius));

        Dictionary<int, Dictionary<int, RenderPoint>> yMap;
        if (!xMap.TryGetValue(x, out yMap))
        {
            yMap = new Dictionary<int, Dictionary<int, RenderPoint>>();
            xMap.Add(x, yMap);
        }

        Dictionary<int, RenderPoint> zMap;
        if (!yMap.TryGetValue(y, out zMap))
        {
            zMap = new Dictionary<int, RenderPoint>();
            yMap.Add(y, zMap);
        }

        RenderPoint point;
        if (!zMap.TryGetValue(z, out point))
        {
            point = Instantiate(heatObject).GetComponent<RenderPoint>();
            point.transform.parent = transform;
            // Each cube is radius wide and sits at its cell index times radius, so neighbouring
            // cells touch. Cell 2 is centred at 20.
            point.transform.localScale = Vector3.one * radius;
            point.transform.position = new Vector3(x, y, z) * radius;
            point.level = level;
            zMap.Add(z, point);
        }

        point.count++;
        deaths++;
        // count is an int but deaths * percentage is a float, so this is float division. With 5
        // deaths in a cell out of 40 and percentage 0.25, t is 5/10 = 0.5, halfway between the
        // colours. Lerp clamps t, so any cell holding a quarter of all deaths or more is fully
        // hot. Colours set here use the running total, which is why the load loop colours every
        // cell again at the end.
        point.rend.material.color = Color.Lerp(cold, hot, point.count / (deaths * percentage));
    }

}

/// <summary>
/// Holds the state of one grid cell. rend must be assigned on the heatObject prefab, because
/// AddDeath colours the cell through it.
/// </summary>
public class RenderPoint : MonoBehaviour
{
    public Renderer rend;
    public string level;
    public int count;
}
