/*
 * Asset describing one enemy kind: localized name and description, an icon and the prefab to
 * spawn, keyed by the asset's name.
 */
using System;
using UnityEngine;
using ElvaRen.Framework.Localization;

[Serializable]
public class EnemyType : ScriptableObject
{
    public LocalizedString nameStr;
    public LocalizedString descriptionStr;
    public Texture2D iconTexture;
    public BaseEnemy enemyPrefab;

    public string enemyKey
    {
        get
        {
            return base.name;
        }
    }

    public string Name
    {
        get
        {
            return nameStr.Text;
        }
    }

    public string Description
    {
        get
        {
            return descriptionStr.Text;
        }
    }
}
