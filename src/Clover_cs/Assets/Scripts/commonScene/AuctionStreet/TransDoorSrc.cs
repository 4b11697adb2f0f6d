/*
 * Drives a door that bobs with a ping-pong tween and takes its texture from the current locale.
 * When clicked in the park, it resets the street index to 0 and loads the auction street; a click
 * in the auction street does nothing.
 */
using UnityEngine;

public class TransDoorSrc : MonoBehaviour
{
    public Transform m_transDoor;
    public Texture2D m_StreetDoorTtRes;
    public Texture2D m_AuctionDoorTtRes;

    void Awake()
    {
        // The whole door is scaled to four times its size when it wakes.
        transform.localScale = Vector3.one*4;
        TweenPosition tp = m_transDoor.GetComponent<TweenPosition>();
        // The tween starts only if the door has no TweenPosition, so an existing one is left as it
        // is; the new tween moves to y 3 over 1 second.
        if(null==tp)
        {
            TweenPosition tPos = TweenPosition.Begin(m_transDoor.gameObject, 1.0f, new Vector3(0, 3.0f, 0));
            tPos.style = UITweener.Style.PingPong;
        }
    }

    void Start()
    {
        // Any other locale keeps the material's current texture.
        if (Global.i.loc == Locale.AuctionStreet)
            m_transDoor.renderer.material.mainTexture = m_AuctionDoorTtRes;
        else if (Global.i.loc == Locale.Park)
            m_transDoor.renderer.material.mainTexture = m_StreetDoorTtRes;
    }

    void Update()
    {

    }

    public void OnClickDoor()
    {
        if (Global.i.loc == Locale.AuctionStreet)
        {
        }
        else if (Global.i.loc == Locale.Park)
        {
            // The street index is reset first so that the street opens at house 0.
            AuctionStreetMgr.i.m_nCurrIndx = 0;
            AuctionStreetScene.LoadStreet(Locale.AuctionStreet);
        }
    }
}
