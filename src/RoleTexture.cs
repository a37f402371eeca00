using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The parts of a hero model that wear the body's texture (hands, hair, ...): a cloth change puts
/// the body's new texture on them too.
/// </summary>
public class RoleTexture : MonoBehaviour
{
    public List<Renderer> SharedRenderers = new List<Renderer>();

    public CLOTH_INDEX_TYPE CurClothIndex { get; private set; }

    public void SwitchCloth(HeroSuitManager _suit)
    {
        CurClothIndex = _suit.CurClothIndexType;
        Renderer body = _suit.HeroBody.GetComponentInChildren<Renderer>();
        if (body == null)
        {
            return;
        }
        for (int i = 0; i < SharedRenderers.Count; i++)
        {
            SharedRenderers[i].material.mainTexture = body.material.mainTexture;
        }
    }
}
