/*
 * Shows one hero as an avatar with an HP bar. LoadHero binds the hero and caches its maxHP stat.
 * UpdateSlot then refreshes the bar, switches to deadSprite while the hero's status is dead, and
 * reloads the avatar once it is not.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MiniHeroSlot : MonoBehaviour
{
    public Hero hero;
    public Image heroAvatar;
    public Stat heroHP;
    public Slider hpBar;
    public Sprite deadSprite;

    public void ClearHero()
    {
        hero = null;
        gameObject.SetActive(false);
    }

    public void LoadHero(Hero hero)
    {
        // A null hero leaves the slot exactly as it was; ClearHero is what hides it.
        if (hero == null)
        {
            return;
        }
        gameObject.SetActive(true);

        this.hero = hero;
        SetAvatar();
        heroHP = hero.GetStat(Stats.maxHP);
        UpdateSlot();
    }

    public void SetAvatar()
    {
        heroAvatar.sprite = Resources.Load<Sprite>("Avatars/" + hero.avatar.ToString());
    }

    public void UpdateSlot()
    {
        if (hero == null)
        {
            return;
        }
        hpBar.value = heroHP.CurrentPercentage();

        if (hero.status == CombatStatus.dead)
        {
            heroAvatar.sprite = deadSprite;
        }
        else if (heroAvatar.sprite == deadSprite)
        {
            heroAvatar.sprite = Resources.Load<Sprite>("Avatars/" + hero.avatar.ToString());
        }
    }
}
