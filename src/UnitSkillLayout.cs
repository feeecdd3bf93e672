using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The selected unit's skill bar, one button per skill index. A button of a ButtonTab skill fires
/// it at once; any other button chooses its skill (Unit.CurrentSkillIndex) for the next field tap,
/// and a second tap on it lets it go again.
/// </summary>
public class UnitSkillLayout : MonoBehaviour
{
    public static UnitSkillLayout Instance;

    public List<UISprite> SkillButtonList = new List<UISprite>();

    Unit mUnit;

    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public void show(Transform unit)
    {
        InActive();
        mUnit = unit.GetComponent<Unit>();
        List<Skill> skills = mUnit.unitValue.SkillList;
        for (int i = 0; i < SkillButtonList.Count; i++) {
            bool hasSkill = i < skills.Count && skills[i].Index != Skill.SkillIndex.None;
            SkillButtonList[i].gameObject.SetActive(hasSkill);
            UIEventListener.Get(SkillButtonList[i].gameObject).onClick = onSkillButton;
            if (hasSkill) {
                SkillButtonList[i].spriteName = skills[i].DefaultSpriteName;
            }
        }
        gameObject.SetActive(true);
    }

    public void hide()
    {
        InActive();
        mUnit = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Lets the chosen skill go: the next field tap fires none.
    /// </summary>
    public void InActive()
    {
        if (mUnit == null || mUnit.CurrentSkillIndex < 0) {
            return;
        }
        SkillButtonList[mUnit.CurrentSkillIndex].spriteName = mUnit.unitValue.SkillList[mUnit.CurrentSkillIndex].DefaultSpriteName;
        mUnit.CurrentSkillIndex = -1;
    }

    void onSkillButton(GameObject button)
    {
        int index = SkillButtonList.FindIndex(b => b.gameObject == button);
        Skill skill = mUnit.unitValue.SkillList[index];
        bool wasChosen = mUnit.CurrentSkillIndex == index;
        InActive();
        if (skill.Method == Skill.SkillMethod.ButtonTab) {
            skill.run(mUnit.unitValue);
        } else if (!wasChosen) {
            mUnit.CurrentSkillIndex = index;
            SkillButtonList[index].spriteName = skill.OnSpriteName;
        }
    }
}
