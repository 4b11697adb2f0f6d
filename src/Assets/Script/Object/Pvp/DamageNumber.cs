/*
 * Set builds one child quad per decimal digit of the absolute value, gives each quad its own new
 * material and digit texture, and places the number 30 units above the target, or higher for
 * crystal and boss targets. Update does nothing until Set has finished. After that, each frame
 * lowers the shared alpha, raises the number and applies the alpha to every digit, and the object
 * is destroyed once alpha reaches zero.
 */
using UnityEngine;

// 战斗中角色头顶飘出的伤害/回复数值（预设 battle/Prefab/numbers 上的组件）。
// 每位数字一块面片，贴图为 battle/Textures/damageNumber/<样式>_<数字>；数值上飘并淡出，完全透明后销毁。
public class DamageNumber : MonoBehaviour
{
    private const float DIGIT_WIDTH = 8f;   // 相邻数字的间距
    private const float RISE_SPEED = 20f;   // 每秒上飘的距离
    private const float FADE_SPEED = 0.8f;  // 每秒减少的透明度

    private GameObject[] nums;
    private float damageA;
    private bool isInited;

    public void Set(DamageNumberType type, int val, IDTransform idtf)
    {
        isInited = false;
        // The sign is dropped, so -25 and 25 give the same two digits; type only selects the
        // texture style.
        string digits = Mathf.Abs(val).ToString();
        nums = new GameObject[digits.Length];
        GameObject battlePrefab = (GameObject)Resources.Load("battle/Prefab/DamageState");
        for (int i = 0; i < digits.Length; i++)
        {
            nums[i] = Instantiate(battlePrefab) as GameObject;
            nums[i].renderer.material = new Material(Shader.Find("Custom/Unlit/Transparent Turn Color"));
            nums[i].transform.parent = transform;
            nums[i].layer = gameObject.layer;
            nums[i].transform.localEulerAngles = Vector3.zero;
            // 以中间为准左右排开
            nums[i].transform.localPosition = new Vector3((i - (digits.Length - 1) * 0.5f) * DIGIT_WIDTH, 0, 5);
            nums[i].renderer.material.mainTexture = Resources.Load("battle/Textures/damageNumber/" + type + "_" + digits[i]) as Texture;
        }

        Vector3 newPos = new Vector3(idtf.tf.localPosition.x, idtf.tf.localPosition.y + 30, idtf.tf.localPosition.z);
        // Crystal bosses get 40 extra units and ordinary bosses 20, on top of the base 30.
        if (idtf.id.IsBoss && idtf.id.BossType == (int)BossType.Crystal)
        {
            newPos.y += 40f;
        }
        else if (idtf.id.IsBoss && idtf.id.BossType == (int)BossType.Boss)
        {
            newPos.y += 20f;
        }
        transform.localPosition = newPos;
        damageA = 1f;
        isInited = true;
    }

    void Update()
    {
        if (!isInited)
        {
            return;
        }
        // At FADE_SPEED 0.8, alpha falls from 1 to 0 in 1.25 seconds, and by then the number has
        // risen 25 units.
        if (damageA <= 0)
        {
            Destroy(gameObject);
            return;
        }
        damageA -= FADE_SPEED * Time.deltaTime;
        transform.localPosition += Vector3.up * (RISE_SPEED * Time.deltaTime);
        for (int i = 0; i < nums.Length; i++)
        {
            if (nums[i] != null)
            {
                Color col = nums[i].renderer.material.color;
                nums[i].renderer.material.color = new Color(col.r, col.g, col.b, damageA);
            }
        }
    }
}
