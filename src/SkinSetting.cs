/*
 * Serializable data for one skin: id, display name, prefab, capture flag, availability and game
 * background.
 */
using System;
using UnityEngine;

[Serializable]
public class SkinSetting
{
    public int m_id;
    public string m_name;
    public GameObject m_prefab;
    public bool m_canCapture;
    public Availability m_availability;
    public GameSkin m_gameSkin;
}
