/*
 * Stores one loadout slot's skills as ids; AddSkillLoadoutToSlot clears the list, then copies the
 * hero's equipped skill ids in order, replacing any earlier snapshot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SkillLoadout
{
    public int loadoutSlot;
    public List<int> skillID = new List<int>();

    public SkillLoadout(int slot)
    {
        loadoutSlot = slot;
    }

    public SkillLoadout()
    {
    }

    public void AddSkillLoadoutToSlot(Hero hero)
    {
        skillID.Clear();
        foreach (Skill skill in hero.equippedSkills)
        {
            skillID.Add(skill.id);
        }
    }
}
