// 战斗相机的跟随方式
public enum CameraFollowType
{
    /// <summary>
    /// CamFT_NONE is the default value of an unset CameraFollowType.
    /// </summary>
    CamFT_NONE,
    CamFT_FirstPerson,
    CamFT_ThirdPerson,
    CamFT_Horizontal,
    CamFT_Vertical,
    CamFT_Horizontal_Vertical,
}
