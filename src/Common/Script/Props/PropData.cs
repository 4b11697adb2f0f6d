/*
 * Derives a prop's trigger heights from its type, then logs them: a band of ±range around midH, a
 * fit window below that band, and speed marks placed across the band.
 */
using UnityEngine;

public class PropData
{
	public PropType type;
    public float stdH;
    public float[] speedLs;
    public float fitH;
    public float minH;
    public float midH;
    public float maxH;
    public bool[] isAffects;
    public string log;

    public void InitH()
    {
        // With midH 100, range 10 and fit 5, this gives maxH 110, minH 90 and fitH 85, and a speed
        // fraction of 0.5 maps to 100.
        maxH = midH + type.range;
        minH = midH - type.range;
        fitH = minH - type.fit;
        if (type.speedLs != null)
        {
            float total = 2 * type.range;
            float[] ls = type.speedLs;
            speedLs = new float[ls.Length];
            for (int _i = 0; _i < ls.Length; _i++)
            { speedLs[_i] = minH + ls[_i] * total; }
        }
        isAffects = new bool[3];
        log = "type: {0}, fitH: {1}, minH: {2}, midH: {3}, maxH: {4}";
        log = string.Format(log, type.name, fitH, minH, midH, maxH);
        Debug.Log("[PropData.InitH] " + log);
    }
}
