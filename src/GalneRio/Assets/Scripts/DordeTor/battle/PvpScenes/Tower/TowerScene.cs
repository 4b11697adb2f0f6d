/*
 * Loads the tower prefab chosen by the last tower request, hands it this transform and centres it;
 * Awake first reparents this object under Global.
 */
using UnityEngine;

/// <summary>
/// Tower场景加载类
/// </summary>
public class TowerScene : MonoBehaviour {
    void Awake() {
        this.transform.parent = Global.i.transform;
    }

    void Start() {
        /// 加载相应Tower
        int towerIndex = ClientBattleManager.i.LastReqTowerIndex;

        GameObject rsc = Resources.Load("battle/Prefab/Tower" + towerIndex) as GameObject;
        GameObject panel = Instantiate(rsc) as GameObject;
        rsc = null;

        panel.GetComponent<PvpScene>().SetParientTowerScene(transform);
        panel.transform.localPosition = Vector3.zero;

        /// 隐藏镜像中除镜像的的其他物体
        if (TaskGuidUi.i != null) {
            TaskGuidUi.i.uiCamera.gameObject.active = false;
        }
    }
}
