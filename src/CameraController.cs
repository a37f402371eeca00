using UnityEngine;

/// <summary>
/// The main camera (this object, tagged MainCamera) and its two menu views: the run's view of the
/// hero (main panel) and the hero panel's close view. Set moves the camera to a view; Reset takes
/// it from that view back to where it was before.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController m_pIns = null;

    public Vector3 MainPanelRolePos = new Vector3(0f, 4f, -7f);
    public Vector3 MainPanelRoleEuler = new Vector3(15f, 0f, 0f);
    public Vector3 CharacterPanelRolePos = new Vector3(0f, 1.2f, 4f);
    public Vector3 CharacterPanelRoleEuler = new Vector3(5f, 180f, 0f);

    public Camera MainCamera { get; private set; }

    private enum VIEW { NONE, MAIN_PANEL, CHARACTER_PANEL }
    private VIEW curView = VIEW.NONE;
    private Vector3 lastPos;
    private Quaternion lastRot;

    void Awake()
    {
        m_pIns = this;
        gameObject.tag = "MainCamera";
        MainCamera = GetComponent<Camera>();
        if (MainCamera == null)
        {
            MainCamera = gameObject.AddComponent<Camera>();
        }
    }

    private void setView(VIEW _view, Vector3 _pos, Vector3 _euler)
    {
        if (curView == VIEW.NONE)
        {
            lastPos = transform.position;
            lastRot = transform.rotation;
        }
        curView = _view;
        transform.position = _pos;
        transform.rotation = Quaternion.Euler(_euler);
    }

    private void resetView(VIEW _view)
    {
        if (curView != _view)
        {
            return;
        }
        curView = VIEW.NONE;
        transform.position = lastPos;
        transform.rotation = lastRot;
    }

    public void MainPanelRoleSetCamera()
    {
        setView(VIEW.MAIN_PANEL, MainPanelRolePos, MainPanelRoleEuler);
    }

    public void MainPanelRoleResetCamera()
    {
        resetView(VIEW.MAIN_PANEL);
    }

    public void CharacterPanelRoleSetCamera()
    {
        setView(VIEW.CHARACTER_PANEL, CharacterPanelRolePos, CharacterPanelRoleEuler);
    }

    public void CharacterPanelRoleResetCamera()
    {
        resetView(VIEW.CHARACTER_PANEL);
    }
}
