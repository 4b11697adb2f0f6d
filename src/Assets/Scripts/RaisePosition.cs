using UnityEngine;

/// <summary>
/// 让物体(泡泡, 爱心)不断上升: 每隔 updateDelate 秒升高 raiseSection 区间内的随机值
/// </summary>
public class RaisePosition : MonoBehaviour
{
    public Vector2 raiseSection;
    public float updateDelate;

    private float preTime;

    public void Update()
    {
        if (Time.time - preTime < updateDelate)
        {
            return;
        }
        preTime = Time.time;
        transform.position += Vector3.up * Random.Range(raiseSection.x, raiseSection.y);
    }
}
