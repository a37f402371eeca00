using UnityEngine;

/// <summary>
/// How a suit looks: the texture on a model's renderers and the sprite of a suit's grade.
/// </summary>
public static class SuitLookExtensions
{
    /// <summary>
    /// Puts _tex on the material of every renderer of the object and its children.
    /// </summary>
    public static void ChangeTex(this GameObject _obj, Texture _tex)
    {
        Renderer[] renderers = _obj.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].material.mainTexture = _tex;
        }
    }

    /// <summary>
    /// Loads the texture at _texPath, puts it on the object's renderers and unloads the texture it
    /// replaces.
    /// </summary>
    public static void UnloadAndChangeTex(this GameObject _obj, string _texPath)
    {
        Texture _newTex = Resources.Load<Texture>(_texPath);
        Renderer[] renderers = _obj.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            Texture _oldTex = renderers[i].material.mainTexture;
            renderers[i].material.mainTexture = _newTex;
            if (_oldTex != null && _oldTex != _newTex)
            {
                Resources.UnloadAsset(_oldTex);
            }
        }
    }

    /// <summary>
    /// The sprite of a suit grade (the Cloth table's ClothStart: B, A, S), e.g. "Icon_S".
    /// </summary>
    public static string GetSuitRateSpr(this string _clothStart)
    {
        return "Icon_" + _clothStart.Trim();
    }
}
