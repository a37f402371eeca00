/*
 * Switches the scene between visual presets, each setting fog colour and start distance, skybox,
 * water objects, sea effect objects, the snow object and the view camera's field of view and tilt.
 * Awake publishes the instance, keeps it across scene loads and subscribes to the start-scene
 * controller, whose road shape picks a preset through the handler. Every preset assigns
 * CurSceneType, the camera FOV and its rotation, so the last preset called fully decides those
 * values. Only the sea preset shows the water liquid and sea effects; the others hide them.
 */
using UnityEngine;

public class ConditionController : MonoBehaviour 
{
	public static ConditionController m_pIns;	

	public Material m_pSkyNormal;
	public Material m_pSkyProtal;
	public Material m_pSkySea;

    [HideInInspector]
    public GameObject m_pWaterRoot;
    [HideInInspector]
    public GameObject WaterLiquid;
	
    [SerializeField]
    private GameObject snowEff;
    private bool snowEffState = false;

	public GameObject[] SeaEffect;

    public Camera visCamera;

    public SceneType CurSceneType
    {
        get;
        private set;
    }

	void Awake()
	{
        m_pIns = this;
        DontDestroyOnLoad(gameObject);
        // Needs the ScenStartController singleton to be reachable during Awake; after that, each
        // start-scene change re-themes the scene.
        Singleton<ScenStartController>.Instance.OnStartSceneTypeChangeEvent += onStartSceneTypeChangeHandler;
	}

    private void onStartSceneTypeChangeHandler(RoadShapeType _curRoadShapeType)
    {
        // Road shapes without a case fall through and leave the current preset as it is.
        switch (_curRoadShapeType)
        {
            case RoadShapeType.ROAD_WALL: SetNormalCondition(); break;
            case RoadShapeType.ROAD_HIGH: SetSeaCondition(); break;
            case RoadShapeType.ROAD_LOW: SetBeachCondition(); break;
            case RoadShapeType.ROAD_SNOW: SetSnowCondition(); break;
        }
    }

    public void ResetAllCondition()
    {
        // Reapplies the preset for the current start type, then forces the sea effects off, so
        // even for ROAD_HIGH, whose sea preset has just turned them on, they end up hidden.
        onStartSceneTypeChangeHandler(Singleton<ScenStartController>.Instance.CurStartSceneType);
        for (int i = 0; i < SeaEffect.Length; i++)
        {
            SeaEffect[i].SetActive(false);
        }
    }

	public void SetPortalCondition()
	{
        CurSceneType = SceneType.OutSpace;
		//change snow effect
        showSnowEff(false);
		//change fog Color
		RenderSettings.fogColor = new Color(0, 0, 0);
		// Fog starts at 10 units here, nearer than the 40 used by every other preset.
		RenderSettings.fogStartDistance = 10;
		//change sky
		RenderSettings.skybox = m_pSkyProtal;
        hideWaterRoot();
        if (CameraFocus.m_pIns != null)
        {
            CameraFocus.m_pIns.ChangePortalQua();
        }

		//hide sea effect
		for(int i = 0; i < SeaEffect.Length; i++)
		{	
			SeaEffect[i].SetActive(false);
		}	

        // Each preset writes both FOV and rotation, which undoes the sea preset's 101 degrees and
        // 6-degree pitch.
        visCamera.fieldOfView = 65f;
        visCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
	}

	public void SetNormalCondition()
	{
        CurSceneType = SceneType.Normal;
		//change snow effect
        showSnowEff(false);
		//change fog Color
		RenderSettings.fogColor = new Color((141.0f / 255.0f), (255.0f / 255.0f), (137.0f / 255.0f));
		RenderSettings.fogStartDistance = 40;
		//change sky
		RenderSettings.skybox = m_pSkyNormal;		
        hideWaterRoot();
        if (CameraFocus.m_pIns != null)
        {
            CameraFocus.m_pIns.ChangeNormalQua();
        }

        visCamera.fieldOfView = 70f;
        visCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
	}

	public void SetSeaCondition()
	{
        CurSceneType = SceneType.Sea;
		//change snow effect
        showSnowEff(false);
		//change fog Color
		RenderSettings.fogColor = new Color((0.0f / 255.0f), (193.0f / 255.0f), (244.0f / 255.0f));
		RenderSettings.fogStartDistance = 40;
		//change sky
		RenderSettings.skybox = m_pSkySea;

        if (WaterLiquid == null)
        {
            // Created only on the first sea preset and reused after that; later presets just
            // toggle it.
            WaterLiquid = Instantiate(Resources.Load<GameObject>("Prefabs/WaterLiquid"));
        }
        WaterLiquid.SetActive(true);
        // The tiles of the sea road, chosen once the road is laid and the water has started.
        WaterLiquid.GetComponent<WaterBuild>().Invoke("ChangeWater", 0);
        if (CameraFocus.m_pIns != null)
        {
            CameraFocus.m_pIns.ChangeSeaQua();
        }

		//show sea effect
		for(int i = 0; i < SeaEffect.Length; i++)
		{	
			SeaEffect[i].SetActive(true);
		}
		// The widest view of all presets, tilted 6 degrees about the x axis.
		visCamera.fieldOfView = 101f;
		visCamera.transform.localEulerAngles = new Vector3(6, 0, 0);
	}

	public void SetSnowCondition()
	{
        // Snow and beach both report SceneType.Normal, so CurSceneType cannot tell them from the
        // normal preset.
        CurSceneType = SceneType.Normal;
		//change snow effect
        showSnowEff(true);
		//change fog Color
		RenderSettings.fogColor = new Color(1f, 1f, 1f);
		RenderSettings.fogStartDistance = 40;
		//change sky
		RenderSettings.skybox = m_pSkyNormal;
        hideWaterRoot();
        if (CameraFocus.m_pIns != null)
        {
            CameraFocus.m_pIns.ChangeNormalQua();
        }
		visCamera.fieldOfView = 70f;
		visCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
	}

	public void SetBeachCondition()
	{
        // Beach sets exactly the same values as SetNormalCondition.
        CurSceneType = SceneType.Normal;
		//change snow effect
        showSnowEff(false);
		//change fog Color
		RenderSettings.fogColor = new Color((141.0f / 255.0f), (255.0f / 255.0f), (137.0f / 255.0f));
		RenderSettings.fogStartDistance = 40;
		//change sky
		RenderSettings.skybox = m_pSkyNormal;
        hideWaterRoot();
        if (CameraFocus.m_pIns != null)
        {
            CameraFocus.m_pIns.ChangeNormalQua();
        }
		visCamera.fieldOfView = 70f;
		visCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
	}

    /// <summary>
    /// Both may be null: the root is assigned from outside and the liquid exists only after the
    /// first sea theme. The sea effects go with them.
    /// </summary>
    private void hideWaterRoot()
    {
        if (m_pWaterRoot != null)
        {
            m_pWaterRoot.SetActive(false);
        }
        if (WaterLiquid != null)
        {
            WaterLiquid.SetActive(false);
        }
        for (int i = 0; i < SeaEffect.Length; i++)
        {
            SeaEffect[i].SetActive(false);
        }
    }

    private void showSnowEff(bool _state)
    {
        // The flag is stored even when the snow stays hidden, so RefreshSnowEff can show it later.
        snowEffState = _state;
        // Visible only while the preset wants snow and the UI's current panel is the main panel.
        snowEff.SetActive(snowEffState && UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL);
    }

    public void RefreshSnowEff(bool _state = true)
    {
        // Combines the stored flag with the caller's condition: after a snow preset chosen while
        // on another panel, calling this with the default true shows the snow.
        snowEff.SetActive(snowEffState && _state);
    }
}
