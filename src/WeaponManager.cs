using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

/// <summary>
/// Loads weapon definitions from a JSON resource into a static list. In Awake it finds each
/// definition's scene object by mFilePath and deactivates it to serve as a template. CreateWeapon
/// clones the template at the same index, activates it, attaches a WeaponControll with that
/// definition and initialises it. Both lists must therefore stay aligned, and Awake must run first.
/// </summary>
public class WeaponManager : MonoBehaviour
{
    public static List<WeaponData> mWeaponData = new List<WeaponData>();
    private static List<GameObject> mListObject;

    private void Awake()
    {
        mListObject = new List<GameObject>();

        TextAsset json = Instantiate(Resources.Load("Editor/WeaponData")) as TextAsset;
        var datas = JsonReader.Deserialize<WeaponData[]>(json.text);
        mWeaponData.Clear();
        mWeaponData.AddRange(datas);

        foreach (var data in mWeaponData)
        {
            var obj = GameObject.Find(data.mFilePath);
            obj.SetActive(false);
            mListObject.Add(obj);
        }
    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    public static WeaponData GetWeaponData(int no)
    {
        return mWeaponData[no];
    }

    public static WeaponControll CreateWeapon(int no, int level)
    {
        GameObject obj = Instantiate(mListObject[no]) as GameObject;
        obj.SetActive(true);
        WeaponControll weapon = obj.AddComponent<WeaponControll>();
        weapon.mData = mWeaponData[no];
        weapon.Init(no, level);
        return weapon;
    }
}
