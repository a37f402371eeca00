using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the Unity scene holds: a root object for each scene script the code reaches through its
/// static instance, and the scripts that untyped prefab paths carry.
/// </summary>
public static class Scene
{
    // Scene scripts, in the order the scene creates them.
    public static readonly Type[] RootScripts =
    {
        typeof(LocalInfoLogic),
        typeof(PGIOSManager),
        typeof(RolePropertyManager),
        typeof(UILogic),
        typeof(GameRunningData),
        typeof(TimeLimitActivityColdDown),
        typeof(TimeLimitView),
        typeof(FunnyRankPanel),
        typeof(ActivityView),
        typeof(ActivityLogic),
        typeof(ServerControl),
        typeof(MailAwardIconTools),
        typeof(RecordPanelLogic),
        typeof(UIDialogShow),
        typeof(SettingPanelLogic),
    };

    public static void Build()
    {
        foreach (Type script in RootScripts)
            new GameObject(script.Name).AddComponent(script);
    }
}
