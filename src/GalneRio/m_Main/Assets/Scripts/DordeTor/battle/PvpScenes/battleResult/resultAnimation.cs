/*
 * Puts the win or lose texture on texResult through a new transparent material; PvpUI calls show
 * from showResultUI and hide from hideResultUI.
 */
using UnityEngine;

public class resultAnimation : MonoBehaviour {
    public UITexture texResult;

    public void show(bool isWin) {
        texResult.material = new Material(Shader.Find("Unlit/Transparent"));
        if (isWin) {
            texResult.material.mainTexture = Store.i.GetRes<Texture>("battle/Textures/battleResult/win/win");
        } else {
            texResult.material.mainTexture = Store.i.GetRes<Texture>("battle/Textures/battleResult/lose/lose");
        }
    }

    public void hide() {

    }
}
