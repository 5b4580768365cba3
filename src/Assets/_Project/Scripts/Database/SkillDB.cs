/*
 * Looks up skill records in the combat component's list, by id or as a class's first tier-one
 * entry.
 */
using System.Linq;
using UnityEngine;

public partial class SkillDB : MonoBehaviour
{
    public Combat combat;
    private SkillData skillData;
    public SkillData GetDefaultClassSkill(int classID)
    {
        var items = combat.skillData.Where(x => x.classID == classID).Where(x => x.tier == 1).ToArray();
        // No tier-one match gives null.
        if (items.Length == 0) return null;
        return items[0];
    }
    public SkillData GetSkillData(int skillID)
    {
        return combat.skillData.Find(data => data.id == skillID);
    }
}
