/*
 * Shows a chosen drone's sprite, grade sprite and level on the UI, and keeps its drone number in
 * droneNum for later reads.
 */
using UnityEngine;

public class SelectedDroneInfo : MonoBehaviour
{

    public UISprite droneImg;
    public UISprite droneRatingImg;
    public UILabel droneLevel;

    public int droneNum = 0;

    public void setSelectDroneInfo(DroneInfoClass droneInfo)
    {
        droneImg.spriteName = droneInfo.spriteName;
        droneRatingImg.spriteName = droneInfo.gradeSpriteName;

        droneNum = droneInfo.droneNum;

        droneLevel.text = droneInfo.level.ToString();
    }
}
