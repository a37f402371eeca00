using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script holding the hero models the menus show, one per hero in HeroType order (index =
/// hero type - 1), made from the hero prefabs (Prefabs/Hero/NAME) under this object and hidden
/// until CharacterManager shows one.
/// </summary>
public class RoleModel : MonoBehaviour
{
    public static RoleModel m_pIns = null;

    /// <summary>
    /// The flash played on the shown hero when a suit is tried on or the full level previewed.
    /// </summary>
    public GameObject SpecialEffect;

    private List<GameObject> heroModelLst = new List<GameObject>();
    public List<GameObject> HeroModelLst
    {
        get { return heroModelLst; }
    }

    private List<CharacterPanelRolePossAnim> heroPosAnimLst = new List<CharacterPanelRolePossAnim>();
    public List<CharacterPanelRolePossAnim> HeroPosAnimLst
    {
        get { return heroPosAnimLst; }
    }

    /// <summary>
    /// True while the character panel shows the models.
    /// </summary>
    public bool ActiveState { get; set; }

    void Awake()
    {
        m_pIns = this;
        for (int _type = HeroType.BHSon; HeroType.GetNameByType(_type) != null; _type++)
        {
            GameObject _model = (GameObject)Instantiate(Resources.Load("Prefabs/Hero/" + HeroType.GetNameByType(_type).ToUpper(), typeof(GameObject)));
            _model.transform.parent = this.transform;
            _model.transform.localPosition = Vector3.zero;
            _model.transform.localRotation = Quaternion.identity;

            Hero _hero = _model.GetComponent<Hero>();
            if (_hero == null)
            {
                _hero = _model.AddComponent<Hero>();
            }
            _hero.RoleType = _type;

            CharacterPanelRolePossAnim _posAnim = _model.GetComponent<CharacterPanelRolePossAnim>();
            if (_posAnim == null)
            {
                _posAnim = _model.AddComponent<CharacterPanelRolePossAnim>();
            }
            _posAnim.Init(_type, false);

            _model.SetActive(false);
            heroModelLst.Add(_model);
            heroPosAnimLst.Add(_posAnim);
        }
        SpecialEffect.SetActive(false);
    }

    /// <summary>
    /// Replays the flash while the character panel is shown.
    /// </summary>
    public void ShowSpecialEffect()
    {
        if (!ActiveState)
        {
            return;
        }
        SpecialEffect.SetActive(false);
        SpecialEffect.SetActive(true);
    }
}
