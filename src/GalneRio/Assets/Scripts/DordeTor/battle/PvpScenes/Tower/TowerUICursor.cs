/*
 * Keeps one static instance whose texture Set replaces with a newly loaded one, while moving its
 * root 20 units up; Set does nothing when no instance is awake. Start takes the UITexture, draws
 * it at depth 100 and finds a camera by layer when none is assigned.
 */
using UnityEngine;

/// <summary>
/// 塔UI鼠标
/// </summary>
[RequireComponent(typeof(UITexture))]
public class TowerUICursor : MonoBehaviour {
    private static TowerUICursor mInstance;
    public Camera uiCamera;                         // UI相机
    public Transform RootNode;

    private UITexture texture;

    private void Awake() {
        mInstance = this;
    }

    private void OnDestroy() {
        mInstance = null;
    }

    private void Start() {
        texture = gameObject.GetComponentInChildren<UITexture>();
        texture.depth = 100;

        if (uiCamera == null) {
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }
    }

    public static void Clear() {
    }

    public static void Set(string texture, Transform parient) {
        if (mInstance != null) {
            mInstance.texture.material = new Material(Shader.Find("Unlit/Transparent"));
            mInstance.texture.material.mainTexture = Store.i.GetRes<Texture>(texture);

            mInstance.RootNode.localPosition = Vector3.up * 20f;
        }
    }
}
