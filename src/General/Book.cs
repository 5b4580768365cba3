/*
 * Tracks one book's study state: chapters finished and progress toward the next chapter.
 * MakeStudyProgress adds time scaled by library bonuses. When progress passes the requirement, it
 * calls CompleteChapter, which recomputes the requirement through SetRequired. DetermineBonus
 * converts the chapter count into the book's bonus, and each full pass through the chapters yields
 * less than the one before. BookData and the chapter requirement are not serialized, so after
 * loading, GetData and the requirement check in MakeStudyProgress rebuild them.
 */
using System;
using UnityEngine;

[Serializable]
public class Book
{
    public int id;
    public int chaptersComplete = 0;
    public double currentChapterProgress = 0;
    /// <summary>
    /// This field is not saved, so after a load it is 0 until SetRequired runs. MakeStudyProgress
    /// triggers that run.
    /// </summary>
    [NonSerialized] public double currentChapterRequired;
    public int hero_reader_id; // heroes assigned to each book, this is what is saved
    [NonSerialized] public BookData data;
    public const int militaOSTClear = 580; // the dive speed book

    public Book()
    {
     
    }
    public Book(int id)
    {
        this.id = id;
        data = BookDB.GetBookData(id);
        currentChapterRequired = data.baseTimePerChapter;
    }

    //Assignments
    public void CheckIn()
    {
        hero_reader_id = 0;
    }

    //Actions
    public void CompleteChapter(GameManager GM)
    {
        chaptersComplete++;
        currentChapterProgress = 0;
        GM.player.GainResource(ResourceType.particles, 1, GM, false, false);
        SetRequired(GM);
        if (GetData().type == BookType.account)
        {
            GM.UpdateFeatureBonuses(CustomFunctions.GetRequiredFeatureUpdate(GetData().bonusType));
        }
    }

    public double DetermineBonus(GameManager GM)
    {
        // Fills data so that the direct uses of the data field below are not null.
        GetData(); //setsdata if data is null
        double studyEffectTotal = GM.libraryMgr.globalStudyEffectBonus;
        double extraAdditive = 0;
        int currentChapterRunning;
        // With no chapters finished, the method returns a neutral value: 0 for flat bonuses and 1
        // for multipliers.
        if (chaptersComplete == 0)
        {
            if (data.modType == ModType.flat)
            {
                return 0;
            } else
            {
                return 1;
            }
        }

        // A study-effect book's own bonus is not scaled by the global study effect bonus.
        if (data.bonusType == GlobalModTypes.studyEffect)
        {
            studyEffectTotal = 1;
        }
        // Multiplier bonuses start from 1, so the result is 1 plus the sum of per-chapter gains.
        if (GetData().modType == ModType.mult)
        {
            extraAdditive = 1;
        }
        currentChapterRunning = chaptersComplete;
        double removeReductionOfBoost = 1;
        // Worked example with numChapters 10, bonusPerLevel 0.02, masteryEffBonus 2, 25 chapters
        // and a multiplier book: 1 + 10*0.02 + 10*0.01 + 5*0.005 = 1.325, then multiplied by the
        // study effect.
        while (currentChapterRunning > 0)
        {
            if (currentChapterRunning > data.numChapters)
            {
                extraAdditive += data.numChapters * (data.bonusPerLevel / removeReductionOfBoost);
                removeReductionOfBoost *= GM.libraryMgr.masteryEffBonus;
                currentChapterRunning -= data.numChapters;
            }
            else
            {
                extraAdditive += currentChapterRunning * (data.bonusPerLevel / removeReductionOfBoost);
                currentChapterRunning = 0;
            }
        } 

        //if mod is flat
        if (GetData().modType == ModType.flat)
        {
            // Flat bonuses are floored after scaling, so fractions round down.
            return Math.Floor(extraAdditive * studyEffectTotal);
        } else
        {
            return extraAdditive * studyEffectTotal;
        }
    }

    public int DetermineMasteryStars()
    {
        int currentStars = 0;
        int currentChapterCounter = chaptersComplete;
        // Counts whole passes through the chapter list. For example, 25 chapters of 10 gives 2
        // stars, and 60 chapters still gives 5 after the cap.
        while(currentChapterCounter >= GetData().numChapters)
        {
            currentStars++;
            currentChapterCounter -= GetData().numChapters;
        }
        if(currentStars > 5) // cap at 5 stars
        {
            currentStars = 5;
        }

        return currentStars;
    }

    public BookData GetData()
    {
        if (data == null)
        {
            data = BookDB.GetBookData(id);
        }

        return data;
    }
    public bool IsMaxed()
    {
        // Five stars means chaptersComplete >= numChapters*5, the same condition that stops
        // MakeStudyProgress.
        if (DetermineMasteryStars() < 5)
        {
            return false;
        }
        else
        {
            return true;
        }

    }

    public void MakeStudyProgress(float duration, Hero reader, GameManager GM)
    {
        // After five full passes, the method grants no more progress and no library XP.
        if (chaptersComplete >= GetData().numChapters * 5)
        {
            return;
        }
        //Process stuff
        double processAmount = duration * GM.libraryMgr.CalculateTotalStudyBonus(reader);

        // A five-star book never reaches this switch because of the early return, so cases 0 to 4
        // cover every value that can arrive here.
        switch (DetermineMasteryStars())
        {
            case 0:
                processAmount *= GM.libraryMgr.mastery0Bonus;
                break;
            case 1:
                processAmount *= GM.libraryMgr.mastery1Bonus;
                break;
            case 2:
                processAmount *= GM.libraryMgr.mastery2Bonus;
                break;
            case 3:
                processAmount *= GM.libraryMgr.mastery3Bonus;
                break;
            case 4:
                processAmount *= GM.libraryMgr.mastery4Bonus;
                break;

        }

        currentChapterProgress += processAmount;

        if (currentChapterRequired <= 0)
        {
            SetRequired(GM);
        }

        // At most one chapter completes per call, and the comparison is strict. The overflow is
        // saved before CompleteChapter resets progress to 0 and is restored afterwards, so a long
        // duration finishes further chapters on later calls.
        if (currentChapterProgress > currentChapterRequired)
        {
            double extra = currentChapterProgress - currentChapterRequired;
            CompleteChapter(GM);
            if (data.type == BookType.account)
            {
                GM.cheevMgr.CheckCheevProgress(10050);
            }
            currentChapterProgress = extra;
        }

        // XP uses processAmount after the mastery multipliers have been applied, divided by 600.
        GM.libraryMgr.libraryFeature.GainXP(processAmount * GM.libraryMgr.libXpBonus / 600, GM);
    }

    public void SetReader(int heroId)
    {
        hero_reader_id = heroId;
    }

    public void SetRequired(GameManager GM)
    {
        // The multiplier is ceil(chapters/numChapters), and chapterMasteryAdjust is reduced into
        // the range 1 to numChapters. For example, 25 of 10 gives base*1.625*masterySpeedBonus^3,
        // while 0 chapters gives just base.
        int masteryTimeMult = Convert.ToInt32(Math.Ceiling((double)chaptersComplete / (double)GetData().numChapters));
        int chapterMasteryAdjust = chaptersComplete;
        while (chapterMasteryAdjust > data.numChapters)
        {
            chapterMasteryAdjust -= data.numChapters;
        }
        currentChapterRequired = data.baseTimePerChapter * (1 + chapterMasteryAdjust/8.0) * Math.Pow(GM.libraryMgr.masterySpeedBonus, masteryTimeMult);
    }

}
