using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts another texture on the hero model for a while (the dash look) and puts the model's own
/// textures back on Reset.
/// </summary>
public class SwitchRoleTextureLogic : MonoBehaviour
{
    public static SwitchRoleTextureLogic m_pIns = null;

    public const string DASH_TEX = "Textures/Role/Dash";

    private IDictionary<Renderer, Texture> oriTexMap = new Dictionary<Renderer, Texture>();

    void Awake()
    {
        m_pIns = this;
    }

    public void SwitchTexture(Texture _tex)
    {
        Renderer[] renderers = RoleRunLogic.m_pIns.ModelLogicObj.CurrentRenderer;
        if (renderers == null)
        {
            return;
        }
        for (int i = 0; i < renderers.Length; i++)
        {
            if (!oriTexMap.ContainsKey(renderers[i]))
            {
                oriTexMap.Add(renderers[i], renderers[i].material.mainTexture);
            }
            renderers[i].material.mainTexture = _tex;
        }
    }

    public void Reset()
    {
        foreach (KeyValuePair<Renderer, Texture> pair in oriTexMap)
        {
            if (pair.Key != null)
            {
                pair.Key.material.mainTexture = pair.Value;
            }
        }
        oriTexMap.Clear();
    }
}
