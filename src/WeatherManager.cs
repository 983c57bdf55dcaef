using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Drives scene lighting toward per-time-of-day targets held in static state. Awake loads the
/// entries from a JSON resource and leaves the manager inactive. Setup must follow, capturing the
/// camera and light and taking their current values as the starting targets. While active, Update
/// eases light, background, fog and ambient colours toward the targets, and with auto change on it
/// advances to the next entry every CYCLE_TIME seconds. NextWeather only moves the targets, while
/// SetWeather also snaps most values at once.
/// </summary>
public class WeatherManager : MonoBehaviour
{
    /// <summary>
    /// These values index mWeatherData, so the data needs at least COUNT entries in this order.
    /// </summary>
    public enum ID : int
    {
        DAYTIME = 0,
        SUNSET,
        NIGHT,
        MORNING,
        COUNT,
    };

    public const float CHANGE_SPEED = 30.0f;
    public const float CYCLE_TIME = 180.0f;

    public static List<WeatherData> mWeatherData = new List<WeatherData>();
    private static int mId;
    private static float mSpeed;
    private static float mTimer;
    private static bool mIsActive = false;
    private static bool mIsAutoChange = false;
    private static WeatherData mData;

    private static float mLightIntensity = 0.1f;
    private static Color mLightColor = Color.white;
    private static Color mBackGroundColor = Color.white;

    private static Light mLight = null;
    private static Camera mCamera = null;

    public static void Setup(GameObject camera, GameObject light)
    {
        mCamera = camera.GetComponent<Camera>();
        mLight = light.GetComponent<Light>();

        mLightIntensity = mLight.intensity;
        mLightColor = mLight.color;
        mBackGroundColor = mCamera.backgroundColor;
        mIsActive = true;
    }

    private void Awake()
    {
        TextAsset json = Instantiate(Resources.Load("Editor/WeatherData")) as TextAsset;
        var datas = JsonReader.Deserialize<WeatherData[]>(json.text);
        mWeatherData.Clear();
        mWeatherData.AddRange(datas);

        mSpeed = WeatherManager.CHANGE_SPEED;
        mTimer = WeatherManager.CYCLE_TIME;
        mIsActive = false;
    }

    private void Update()
    {
        if (!mIsActive)
            return;
        // Each frame closes the fraction deltaTime / 30 of the remaining gap, an exponential
        // approach. At 60 fps that is about 0.06% per frame, so roughly 63% of a change is covered
        // in 30 seconds.
        float rate = Time.deltaTime / mSpeed;

        if (mLight.intensity != mLightIntensity)
        {
            mLight.intensity += (mLightIntensity - mLight.intensity) * rate;
        }

        if (mLight.color != mLightColor)
        {
            mLight.color += (mLightColor - mLight.color) * rate;
        }

        if (mCamera.backgroundColor != mBackGroundColor)
        {
            mCamera.backgroundColor += (mBackGroundColor - mCamera.backgroundColor) * rate;
        }

        if (RenderSettings.fogColor != mBackGroundColor)
        {
            RenderSettings.fogColor += (mBackGroundColor - RenderSettings.fogColor) * rate;
        }

        if (RenderSettings.ambientLight != mBackGroundColor)
        {
            RenderSettings.ambientLight += (mBackGroundColor - RenderSettings.ambientLight) * rate;
        }

        mTimer -= Time.deltaTime;
        // With auto change off the timer rests at zero, so turning auto change on advances the
        // weather on the next frame.
        if (mTimer <= 0)
        {
            mTimer = 0;
            if (mIsAutoChange)
            {
                NextWeather();
                mTimer = WeatherManager.CYCLE_TIME;
            }
        }
    }

    public static void SetAutoChange(bool autoChange)
    {
        mIsAutoChange = autoChange;
    }

    public static void NextWeather()
    {
        Debug.Log("next weather");
        // Wraps modulo COUNT, so MORNING (3) is followed by DAYTIME (0).
        mId = (mId + 1) % (int)ID.COUNT;
        mData = mWeatherData[mId];
        mLightIntensity = mData.mLightIntensity;
        mLightColor = new Color(mData.mLightColorR, mData.mLightColorG, mData.mLightColorB);
        mBackGroundColor = new Color(mData.mBackGroundColorR, mData.mBackGroundColorG, mData.mBackGroundColorB);
    }

    public static void SetWeather(WeatherManager.ID id)
    {
        mId = (int)id;
        mData = mWeatherData[mId];
        mLightIntensity = mData.mLightIntensity;
        mLightColor = new Color(mData.mLightColorR, mData.mLightColorG, mData.mLightColorB);
        mBackGroundColor = new Color(mData.mBackGroundColorR, mData.mBackGroundColorG, mData.mBackGroundColorB);
        mBackGroundColor = new Color(mData.mBackGroundColorR, mData.mBackGroundColorG, mData.mBackGroundColorB);
        // Light, camera background and fog are set directly, but ambient light is left for Update
        // to ease; this needs Setup to have run first.
        mLight.color = mLightColor;
        mLight.intensity = mData.mLightIntensity;
        mCamera.backgroundColor = mBackGroundColor;

        RenderSettings.fogColor = mBackGroundColor;
    }
};
