/*
 * Serializable pairing of an integer id, defaulting to 0, with a Skill.
 */
using System;
using UnityEngine;

[Serializable]
public class EquippedSkillHolder
{
    public int id = 0;
    public Skill skill;
}
