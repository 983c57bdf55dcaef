/*
 * Attaches a sword to a parent, plays hit effects and records the object its trigger touches,
 * filtered by the layer the sword was created on. The recorded object stays in mHitObject for
 * other code to read.
 */
using UnityEngine;

public class SwordControll : MonoBehaviour {
    public SwordData mData;
    public GameObject mHitObject;
    public bool mIsAttackHit = false;

    public string mName;
    public string mFilePath;
    public int mLayer;
    float mPower;

    public void SetParent(Transform parent) {
        transform.parent = parent.transform;
        transform.position = parent.position;
        // The world rotation is fixed at 90 about x, whatever the parent's rotation is.
        transform.rotation = Quaternion.Euler(90, 0, 0);
    }

    public void EffectHitNormal() {
        ParticleManager.Create(ParticleManager.ID.SPARK_00, transform.position, transform.eulerAngles);
        ParticleManager.Create(ParticleManager.ID.SPARK_01, transform.position, transform.eulerAngles);
        SoundManager.Play(SoundManager.SE.HIT_03);
    }

    public void EffectHitCritical() {
        ParticleManager.Create(ParticleManager.ID.SPARK_04, transform.position, transform.eulerAngles);
        ParticleManager.Create(ParticleManager.ID.SPARK_01, transform.position, transform.eulerAngles);
        SoundManager.Play(SoundManager.SE.HIT_03);
    }

    void HitObject(GameObject obj) {
        // Layer 11 records only objects named "enemy" and layer 12 only "player". Any other layer
        // never records, and nothing here clears the recorded object.
        if(mLayer == 11) {
            if(obj.name == "enemy") {
                mHitObject = obj;
            }
        }
        else if(mLayer == 12) {
            if(obj.name == "player") {
                mHitObject = obj;
            }
        }
    }

    void OnTriggerStay(Collider col) {
        HitObject(col.gameObject);
    }

    void OnTriggerEnter(Collider col) {
        HitObject(col.gameObject);
    }
}
