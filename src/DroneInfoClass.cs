/*
 * Lets a drone entry act as a button: Start registers onBtnEvent on the entry's UIButton, and a
 * click hands this component, with its sprite, grade, level, exp and attack fields, to the
 * SelectedDroneInfo found by tag.
 */
using UnityEngine;

public class DroneInfoClass : MonoBehaviour
{

    public string atlasName;
    public string spriteName;
    public string gradeSpriteName;

    public int grade;
    public int level;
    public int exp;
    public float attackPower;


    public int droneNum;

    public GameObject selectedDroneInfoObj;


    void Start()
    {
        selectedDroneInfoObj = GameObject.FindGameObjectWithTag("SelectedDroneInfo");

        // The delegate finds onBtnEvent by its name, so renaming that method or changing its
        // single parameter breaks the hookup.
        EventDelegate ed = new EventDelegate(gameObject.GetComponent<DroneInfoClass>(), "onBtnEvent");
        // Fills the delegate's one parameter slot with this component; onBtnEvent ignores the
        // argument and passes its own component anyway.
        ed.parameters[0] = MakeParameter(transform.GetComponent<DroneInfoClass>(), typeof(DroneInfoClass));
        EventDelegate.Add(transform.GetComponent<UIButton>().onClick, ed);
    }

    EventDelegate.Parameter MakeParameter(Object _value, System.Type _type)
    {
        return new EventDelegate.Parameter() { obj = _value, expectedType = _type };
    }

    public void onBtnEvent(DroneInfoClass DroneInfoClass)
    {
        selectedDroneInfoObj.transform.GetComponent<SelectedDroneInfo>()
        .setSelectDroneInfo(gameObject.GetComponent<DroneInfoClass>());
    }
}
