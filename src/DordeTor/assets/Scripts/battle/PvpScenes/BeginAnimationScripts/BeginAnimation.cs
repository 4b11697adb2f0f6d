using UnityEngine;

public class BeginAnimation : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void Init() {

    }

    public void ShowBeginAnmation() {
        gameObject.SetActiveRecursively(true);
    }

    public void Hide() {
        gameObject.SetActiveRecursively(false);
    }
}
