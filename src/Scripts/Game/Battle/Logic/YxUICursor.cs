using UnityEngine;

// The icon that follows the finger while an item, a skill or a cat is dragged in the battle UIs
// (BattleBagUI, BattleBeforeUI), in the manner of TowerUICursor.
public class YxUICursor : MonoBehaviour
{
    public Camera uiCamera;
    private UITexture texture;
    private bool isSet;

    void Awake()
    {
        texture = GetComponentInChildren<UITexture>();
        if (texture == null)
        {
            texture = gameObject.AddComponent<UITexture>();
        }
        texture.depth = 100;
        if (uiCamera == null)
        {
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }
        Clear();
    }

    void Update()
    {
        if (!isSet || Input.touchCount <= 0 || uiCamera == null) return;
        Vector2 touch = Input.GetTouch(0).position;
        Vector3 pos = new Vector3(Mathf.Clamp01(touch.x / Screen.width), Mathf.Clamp01(touch.y / Screen.height), 0f);
        transform.position = uiCamera.ViewportToWorldPoint(pos);
    }

    public void Clear()
    {
        isSet = false;
        texture.mainTexture = null;
        NGUITools.SetActive(texture.gameObject, false);
    }

    // The icon of an equipment/item (ResourceType.icon) or a skill (ResourceType.skillIcon).
    public void Set(string id, ResourceType type)
    {
        isSet = true;
        Texture tt = Store.i.GetRes<Texture>(ResourceData.GetResourceKey(id, type), ShowTexture, null);
        if (tt != null) Show(tt);
    }

    // The picture of a cat.
    public void Set(GameData gameData)
    {
        isSet = true;
        Show(ResRef.i.dogPics(gameData.type));
    }

    private void ShowTexture(string path, object obj, object param)
    {
        if (isSet) Show(obj as Texture);
    }

    private void Show(Texture tt)
    {
        texture.mainTexture = tt;
        NGUITools.SetActive(texture.gameObject, tt != null);
    }
}
