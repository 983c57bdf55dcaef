/*
 * Holds one weapon's ammo state and fires bullets from a fire point found by name. Init copies
 * stats from mData, and ReloadAmmo fills the magazine. CheckShot spends one round and calls
 * ShotBullet, whose pattern depends on the weapon number.
 */
using UnityEngine;

public class WeaponControll : MonoBehaviour {
    public WeaponData mData;
    GameObject mWeaponPointFire;
    int mWeaponNo;
    int mWeaponLevel;
    public string mWeaponName;
    public string mWeaponFilePath;
    public SoundManager.SE mBulletSoundNo;
    public BulletManager.ID mBulletType;
    int mAmmoCapacity;
    int mWeaponAttackPower;
    int mAmmoCount;
    float mWaitShot;

    public void SetParent(Transform parent) {
        transform.parent = parent.transform;
        transform.position = parent.position;
    }

    public void Init(int no, int level) {
        Debug.Log("reset value weapon");
        mWeaponNo = no;
        mWeaponLevel = level;
        mWaitShot = 0.0f;
        // Ammo starts at 0, so ReloadAmmo must run before CheckShot can fire.
        mAmmoCount = 0;

        mWeaponAttackPower = mData.mDamage;
        mWeaponName        = mData.mName;
        mWeaponFilePath    = mData.mFilePath;
        // level indexes the capacity array, so it must be a valid index into mData.mAmmoCapacity.
        mAmmoCapacity      = mData.mAmmoCapacity[mWeaponLevel];
        mBulletType        = mData.mBulletType;
        mBulletSoundNo     = mData.mBulletSoundNo;

        // Takes the first active object with this name in the scene, so that object must exist
        // before any shot.
        mWeaponPointFire = GameObject.Find("WeaponPointFire");
    }

    public void ReloadAmmo() {
        mAmmoCount = mAmmoCapacity;
    }

    public int GetAmmoCount() {
        return mAmmoCount;
    }

    public int GetAmmoCapacity() {
        return mAmmoCapacity;
    }

    public bool CheckShot(Vector3 rot) {
        Debug.Log("checkshot");
        Vector3 pos = mWeaponPointFire.transform.position;
        if(0 < mAmmoCount) {
            mAmmoCount--;
            ShotBullet(pos, rot);
            return true;
        }
        // With an empty magazine, AIM_01 plays instead and no bullet is created.
        SoundManager.Play(SoundManager.SE.AIM_01);
        return false;
    }

    public void SetWaitShot(float wait) {
        mWaitShot = wait;
    }

    public void ShotBullet(Vector3 pos, Vector3 rot) {
        Debug.Log("shot!");
        // rot is a copy, so the changes below stay local. Numbers 0, 1 and 3 fire one bullet with
        // up to 1 of jitter per axis. 4 fires one unjittered bullet with the WEAPON_FLASH_01
        // flash. Other numbers fire nothing.
        switch(mWeaponNo) {
        case 0:
        case 1:
            rot.x += Random.Range(-1.0f, 1.0f);
            rot.y += Random.Range(-1.0f, 1.0f);
            rot.z += Random.Range(-1.0f, 1.0f);
            BulletManager.Create(GameParam.LAYER.L09_PLAYER, mBulletType, pos, rot);
            SoundManager.Play(mBulletSoundNo);
            ParticleManager.Create(ParticleManager.ID.WEAPON_FLASH_00, pos);
            break;
        case 2:
            int max = 5;
            Vector3 rot2 = rot;
            float maxEf = (float)max;
            for(int i = 0; i < max; i++){
                // (i+1)/maxEf is float division, so rate = (i + 1 - 2.5) / 5. Times 3, the y
                // offsets for the five bullets are -0.9, -0.3, 0.3, 0.9 and 1.5, before up to 16
                // of random spread on each axis.
                float rate = (-(maxEf/2) + ((i+1)/maxEf) * maxEf)/maxEf;
                rate *= 3.0f;
                rot2.y = rot.y + rate + Random.Range(-16.0f, 16.0f);
                rot2.x = rot.x + Random.Range(-16.0f, 16.0f);
                rot2.z = rot.z + Random.Range(-16.0f, 16.0f);
                BulletManager.Create(GameParam.LAYER.L09_PLAYER, mBulletType, pos, rot2);
                ParticleManager.Create(ParticleManager.ID.WEAPON_FLASH_00, pos);
            }
            // The sound plays once for the whole burst, while each bullet gets its own flash.
            SoundManager.Play(mBulletSoundNo);
            break;
        case 3:
            rot.x += Random.Range(-1.0f, 1.0f);
            rot.y += Random.Range(-1.0f, 1.0f);
            rot.z += Random.Range(-1.0f, 1.0f);
            BulletManager.Create(GameParam.LAYER.L09_PLAYER, mBulletType, pos, rot);
            SoundManager.Play(mBulletSoundNo);
            ParticleManager.Create(ParticleManager.ID.WEAPON_FLASH_00, pos);
            break;
        case 4:
            BulletManager.Create(GameParam.LAYER.L09_PLAYER, mBulletType, pos, rot);
            SoundManager.Play(mBulletSoundNo);
            ParticleManager.Create(ParticleManager.ID.WEAPON_FLASH_01, pos);
            break;
        }
    }
}
