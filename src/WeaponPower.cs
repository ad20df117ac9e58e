using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Group name and base damage for a weapon.
/// </summary>
public class WeaponPower : MonoBehaviour
{
    /** 무기의 그룹 이름 */
    public string weaponGroupName;
    /** 무기의 기본 파워 */
    public float weaponBaseDamage;
}
