/*
 * Loads sword data from a JSON resource and turns matching scene objects into hidden templates,
 * which Create clones with a SwordControll attached.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class SwordManager : MonoBehaviour {
    public enum ID {
        NONE=-1,
        S00_PUNCH,
        S01_SPIKE,
        S02_CROW,
        S03_DRILL,
        S04_SAW,
    };

    public static List<SwordData> mSwordData = new List<SwordData>();
    static List<GameObject> mListObject;

    void Awake() {
        TextAsset textAsset = Instantiate(Resources.Load("Editor/SwordData")) as TextAsset;
        SwordData[] datas = JsonReader.Deserialize<SwordData[]>(textAsset.text);
        mSwordData.Clear();
        mSwordData.AddRange (datas);

        mListObject = new List<GameObject>();
        foreach(SwordData item in mSwordData) {
            // GameObject.Find sees only active objects, so each template must be active at Awake.
            // It is then hidden and stored in the same order as its data.
            GameObject obj = GameObject.Find(item.mFileName);
            obj.SetActive(false);
            mListObject.Add(obj);
        }
    }

    void Start() {
    }

    public static SwordControll Create(int id, int layer) {
        // id indexes both lists and must be within 0 to count - 1. The layer also picks the hit
        // filter in SwordControll.
        GameObject obj = Instantiate(mListObject[id]) as GameObject;
        obj.SetActive(true);
        obj.layer = layer;
        SwordControll comp = obj.AddComponent<SwordControll>();
        comp.mData = mSwordData[id];
        comp.mLayer = layer;
        return comp;
    }
}
