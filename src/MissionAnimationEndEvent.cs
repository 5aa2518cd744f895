/*
 * Empty marker type; MissionController handles it by playing a flash and opening the reward popup.
 */
using UnityEngine;
public class MissionAnimationEndEvent
{
}
