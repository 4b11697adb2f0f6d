/*
 * Plays an image sequence on tex through a copy of texMat, loading NumGo1, NumGo2 and so on, one
 * every half second; the fifth load makes numCount 5, past numMax 4, and the object destroys
 * itself.
 */
using UnityEngine;

public class NumGo : MonoBehaviour {
    //fields
    public Material texMat;
    public UITexture tex;

    private float time = 0.0f;
    private float timeCount = 0.0f;
    private float numMax;
    private int numCount;

    #region --- method ---
    private void Start() {
        // Copying the material keeps the texture swaps from changing other users of the shared
        // asset.
        texMat = Instantiate(texMat) as Material;
        time = 0.5f; //每0.5秒切换下一张图片
        tex.material = texMat;
        numCount = 0;
        numMax = 4;
    }

    /// <summary>
    /// 每个0.5s替换一张图片，直到最后图片播放 终止该UI并销毁资源
    /// </summary>
    private void Update() {
        timeCount += Time.deltaTime;
        if (timeCount > time) {
            timeCount = 0.0f;
            tex.material.mainTexture = Resources.Load("battle/Textures/battleResult/numGo/NumGo" + (numCount + 1)) as Texture;
            numCount++;

            if (numCount > numMax) {
                Destroy(this.gameObject);
            }
        }
    }
    #endregion
}
