/*
 * Tracks points earned during the level and derives score totals from the bank, the level timer
 * and the saved per-level scores in Profile. AddOnLevel adds points and refreshes the on-screen
 * number. GetScores dispatches on ScoresType, and the NewCalc types add up the basic types through
 * recursive calls. GetScoresOnThisLevel picks the timed or untimed sum from the saved game mode,
 * and the record checks compare it with a stored score.
 */
using UnityEngine;

public class Scores : MonoBehaviour
{
    public MGUINumberCollectionLine num;
    private int scoresOnLevel = 0;

    static private Scores _this;

    static private int SCORE_FASTGAME = 100;
    static private int SCORE_FULLTIME = 100;
    static private int SCORE_GOODS = 5;

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    static public void AddOnLevel(int scores)
    {
        _this.scoresOnLevel += scores;
        _this.num.SetNumber(_this.scoresOnLevel);
    }

    static public int GetScores(ScoresType t)
    {
        // With no Scores instance, the Level type matches no later branch and returns 0.
        if (_this != null && t == ScoresType.Level)
            return _this.scoresOnLevel;
        if (t == ScoresType.FreeGoods)
        {
            int c = 0;
            // Each unspent goods unit is worth 5 points: for example, 3 Cash and 4 of another
            // goods give 35.
            foreach (int g in Bank.GetList.Values)
                c += g * SCORE_GOODS;
            return c;
        }
        if (t == ScoresType.FastGame)
        {
            // The bonus is given only when the timer has not reached its red zone and the no-time
            // mode is off.
            if (!GUILevelTimer.GetRedZone() && !Profile.GetBool(Profile.Keys.GameModeNoTime))
                return SCORE_FASTGAME;
            else
                return 0;
        }
        if (t == ScoresType.FreeTime)
        {
            // For a GetFullTimeEnd of 0.25 this gives (int)(100 * 0.75) = 75; values above 1 give
            // a negative score.
            return (int)(SCORE_FULLTIME * (1 - GUILevelTimer.GetFullTimeEnd()));
        }
        if (t == ScoresType.Global)
        {
            int[] v = Profile.GetLineInt(Profile.Keys.LevelScores);
            int c = 0;
            foreach (int g in v)
                c += g;
            return c;
        }
        if (t == ScoresType.NewCalcLevel)
        {
            return GetScores(ScoresType.Level) + GetScores(ScoresType.FreeGoods) +
                   GetScores(ScoresType.FastGame) + GetScores(ScoresType.FreeTime);
        }
        if (t == ScoresType.NewCalcGlobal)
        {
            return GetScores(ScoresType.NewCalcLevel) +
                   GetScores(ScoresType.Global);
        }
        if (t == ScoresType.NewCalcLevelNoTime)
        {
            return GetScores(ScoresType.Level) + GetScores(ScoresType.FreeGoods);
        }
        if (t == ScoresType.NewCalcGlobalNoTime)
        {
            return GetScores(ScoresType.NewCalcLevelNoTime) +
                   GetScores(ScoresType.Global);
        }
        return 0;
    }

    static public int GetScoresOnThisLevel()
    {
        int s = 0;
        if (!Profile.GetBool(Profile.Keys.GameModeNoTime))
        {
            s = GetScores(ScoresType.NewCalcLevel);
        }
        else
        {
            s = GetScores(ScoresType.NewCalcLevelNoTime);
        }
        return s;
    }

    static public int GetGlobalScores()
    {
        return GetScores(ScoresType.Global);
    }

    static public int GetScoresOnLevel(int l)
    {
        // Levels are one-based: level 1 reads element 0 of the saved score line.
        return Profile.GetLineInt(Profile.Keys.LevelScores)[l - 1];
    }

    static public bool IsLevelRecord()
    {
        int oldS = GetScoresOnLevel(Scenes.GetNomberLevel());
        int newS = GetScoresOnThisLevel();
        // The new score must be strictly greater, so equalling the old score is not a record.
        return oldS < newS;
    }

    static public bool IsLevelRecord(int oldS)
    {
        int newS = GetScoresOnThisLevel();
        return oldS < newS;
    }
}
