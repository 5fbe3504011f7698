/*
 * A localized line shown while cutscene time is in [StartTime, EndTime).
 */
using System;
using ElvaRen.Framework.Localization;

[Serializable]
public class CutsceneSubtitle
{
    public LocalizedString Subtitle;

    public float StartTime;

    public float EndTime;
}
