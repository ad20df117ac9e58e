/*
 * Slides this object's local position to one of five fixed panel spots, stepping x by -1081 per
 * panel while y stays 539 and z stays 0. setCameraPostion picks the spot from the clicked button's
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class MenuScrollViewCtrl : MonoBehaviour
{
	/// <summary>
	/// Every setter reuses this one vector. Set overwrites all three parts before it is copied into
	/// localPosition.
	/// </summary>
	private Vector3 movePos = new Vector3(0,0,0);
	    // Use this for initialization
    void Start()
    {
    }

    public void setPositionMain()
    {
    	movePos.Set(0,539,0);
    	gameObject.transform.localPosition = movePos;
    }

    public void setPositionCharSetting()
    {
	    movePos.Set(-1081,539,0);
    	gameObject.transform.localPosition = movePos;
    }

    public void setPositionShop()
    {
	    // Third panel: 2 × -1081 = -2162.
	    movePos.Set(-2162,539,0);
    	gameObject.transform.localPosition = movePos;
    }

    public void setPositionRanking()
    {
	    movePos.Set(-3243,539,0);
    	gameObject.transform.localPosition = movePos;
    }

    public void setPositionConfig()
    {
	    movePos.Set(-4324,539,0);
    	gameObject.transform.localPosition = movePos;
    }

    public void setCameraPostion(GameObject btn)
    {
    	switch(btn.name)
    	{
    		case "BTN_CHARSETTING" : setPositionCharSetting();break;
    		case "BTN_SHOP" : setPositionShop();break;
    		case "BTN_RANKING" : setPositionRanking();break;
    		case "BTN_CONFIG" : setPositionConfig();break;
    		case "BTN_Main" : setPositionMain();break;
    		// Names not listed above land on the main panel, the same as BTN_Main.
    		default : setPositionMain();break;
    	}
    }

    void setBtnSelected(GameObject btn)
    {
    
    }

}
